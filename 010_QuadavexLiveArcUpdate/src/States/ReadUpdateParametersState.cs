/*
 * Reads the list of strings LiveArc left in the parameter file, deletes the file, and stores the
 * entries on the state manager before moving to CheckBuildVersionState. The entry count decides
 * the layout: two entries mean a 2.x install with only path and executable. Three entries add the
 * app data path, and four also carry the previous version; any other count shows an error and
 * shuts the application down.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quadavex.LiveArc.Shared.Framework;
using System.Windows;
using System.Xml.Serialization;
using log4net;

namespace Quadavex.LiveArc.Update.States
{
    public class ReadUpdateParametersState : State<MainWindowViewModel>
    {
        #region properties

        private static readonly ILog _log = LogManager.GetLogger(typeof(ReadUpdateParametersState));

        #endregion

        #region constructor 

        public ReadUpdateParametersState(){}
        #endregion

        #region overrides

        public override void Enter()
        {
            _log.Debug("Extract the parameters data passed over from LiveArc.");

            List<String> parameters = new List<String>();
            XmlSerializer serializer = new XmlSerializer(parameters.GetType());
            // The file holds an XML-serialized List<string>, the same type the serializer was
            // built from.
            FileStream fStream = System.IO.File.Open(_stateManager.ParameterFile, FileMode.OpenOrCreate);
            parameters = (List<string>)serializer.Deserialize(fStream);
            fStream.Close();

            int numUpdateParameters = parameters.Count;
            // Set from the raw count before validation; it is true for exactly two entries.
            _stateManager.IsUpgradingFromV2 = (numUpdateParameters == 2);

            //Delete the the parameters.txt file.
            _log.Debug("Delete the temporary parameters.txt file.");
            // The file is deleted before the count is checked, so a rejected run also leaves no
            // parameter file behind.
            System.IO.File.Delete(_stateManager.ParameterFile);

            //Make sure the correct amount of params are received.
            if (numUpdateParameters < 2)
            {
                _log.Debug("Less than 2 parameters were found in the parameters.txt file.  This is an error!");
                MessageBox.Show(ResourceManager.GetString("UpdateFailedText") + Environment.NewLine + "Error Detail: " + Environment.NewLine + "Update parameters was < 2");
                Application.Current.Shutdown();
                return;
            }
            else if (numUpdateParameters > 4)
            {
                _log.Debug("More than 4 parameters were found in the parameters.txt file.  This is an error!");
                MessageBox.Show(ResourceManager.GetString("UpdateFailedText") + Environment.NewLine + "Error Detail: " + Environment.NewLine + "Update parameters was > 4");
                Application.Current.Shutdown();
                return;
            }
            
            //Capture the Data Received...
            _stateManager.LiveArcPath = parameters.First();
            // The update goes into the installed LiveArc, which is also where it restarts from.
            _stateManager.InstallDirectory = _stateManager.LiveArcPath;
            // Entries are consumed from the front, so each First call reads the next entry: for
            // four entries the order is path, executable, app data path, previous version.
            parameters.RemoveAt(0);
            _stateManager.LiveArcExecutable = parameters.First();
            parameters.RemoveAt(0);

            _log.Debug("LiveArcPath is: " + _stateManager.LiveArcPath);
            _log.Debug("LiveArcExecutable is: " + _stateManager.LiveArcExecutable);

            if (!_stateManager.IsUpgradingFromV2)
            {
                // Reached with three or four entries; after this removal PreviousVersion reads the
                // fourth entry, or null when only three were given.
                _stateManager.AppDataPath = parameters.First();
                parameters.RemoveAt(0);

                // A list of three holds no previous version.
                _stateManager.PreviousVersion = parameters.FirstOrDefault();

                _log.Debug("AppDataPath is: " + _stateManager.AppDataPath);
            }

            _stateManager.StateMachine.SetState(new CheckBuildVersionState());
        }

        public override void Exit()
        {
        }

        #endregion

    }

}
