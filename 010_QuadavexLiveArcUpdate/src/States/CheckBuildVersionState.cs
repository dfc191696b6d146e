/*
 * Compares the product version of the installed LiveArc executable with the one bundled beside
 * this updater, and uses the result to pick the next update step. When the bundled build is at
 * least as new, the flow goes to UpdateLiveArcAppState if an instructor key exists, and otherwise
 * to CheckIfUpgradingFromV2State. When the bundled build is older, the user must confirm a notice
 * before the app restarts.
 */
using System;
using System.Diagnostics;
using Quadavex.LiveArc.Shared.Framework;
using System.Windows;
using Quadavex.LiveArc.Update.States;
using Quadavex.LiveArc.Update;
using log4net;

namespace Quadavex.LiveArc.Update.States
{
    public class CheckBuildVersionState : State<MainWindowViewModel>
    {
        #region properties

        private static readonly ILog _log = LogManager.GetLogger(typeof(CheckBuildVersionState));

        #endregion

        #region constructor

        public CheckBuildVersionState(){}
        
        #endregion

        #region overrides

        public override void Enter()
        {
            // LiveArcExecutable is filled in by ReadUpdateParametersState, which sets this state
            // as its successor, so the path here is the one LiveArc passed over.
            Version installedBuildVersion = BuildVersion(_stateManager.LiveArcExecutable);
            Version updateBuildVersion = BuildVersion(AppDomain.CurrentDomain.BaseDirectory + @"Quadavex.LiveArc\Quadavex.LiveArc.UI.exe");

            _log.Debug("Existing build version is: " + installedBuildVersion);
            _log.Debug("New build version is: " + updateBuildVersion);

            // Equal versions also take the update branch, so reinstalling the same build still
            // runs the full update.
            if (installedBuildVersion <= updateBuildVersion)
            {
                _log.Debug("New build version is greater than existing version so update needs to happen.");
                if (_stateManager.InstructorKeyExists())
                {
                    _stateManager.StateMachine.SetState(new UpdateLiveArcAppState());
                }
                else
                {
                    _stateManager.StateMachine.SetState(new CheckIfUpgradingFromV2State());
                }
            }
            else
            {
                _log.Debug("New build version is less than existing version no update is required... informing user.");
                MessageBoxResult result = MessageBox.Show(ResourceManager.GetString("UpdateToOlderText"));

                // Only an OK result leads to RestartAppState; any other result sets no new state.
                if (result == MessageBoxResult.OK)
                {
                   _stateManager.StateMachine.SetState(new RestartAppState());
                }
            }
        }

        public override void Exit()
        {
        }

        #endregion

        /// <summary>
        /// The product version of an executable, compared part by part (3.10 is newer than 3.9).
        /// </summary>
        private static Version BuildVersion(string executable)
        {
            FileVersionInfo info = FileVersionInfo.GetVersionInfo(executable);
            return new Version(info.ProductMajorPart, info.ProductMinorPart, info.ProductBuildPart, info.ProductPrivatePart);
        }




    }
}
