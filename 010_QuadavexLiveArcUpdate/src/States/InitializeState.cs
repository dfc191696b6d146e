/*
 * Decides at startup whether the updater is doing an upgrade or a first instructor-PC install. It
 * checks culture and shows a progress message. Outside test mode it then pauses twelve seconds.
 * Next it records on the shared view model whether the base, stick and instructor keys and the
 * AppData folder exist. Only when AppData exists and a Parameters.txt file is found in the temp
 * folder does it move on to ReadUpdateParametersState. Every other path leaves it in this state,
 * flagged as a first install with an empty message.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Quadavex.LiveArc.Shared.Framework;
using log4net;
using Quadavex.LiveArc.Shared;
using Microsoft.Win32;
using System.Diagnostics;
using System.Windows;
using System.Security.Principal;
using CommonEventData.LiveArc.Time;
using CommonEventData.LiveArc.CommunicationsMessages;
using System.Windows.Resources;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Quadavex.LiveArc.Update.States
{
    public class InitializeState : State<MainWindowViewModel>
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(InitializeState));

        public override async void Enter()
        {
            _log.Debug("Check for culture");
            _stateManager.CheckForCulture();

            _stateManager.IsProgressVisible = true;
            _stateManager.Message = ResourceManager.GetString("GettingThingsReady");

            // Test mode skips the 12-second wait so the checks below run at once.
            if (!_stateManager.IsTestMode)
            {
                await Task.Delay(12000);
            }

            // Each flag is stored on the shared view model; the key checks are only logged here
            // and do not affect which path this method takes.
            _stateManager.HasBaseKey = _stateManager.BaseKeyExists();
            _log.Debug(_stateManager.HasBaseKey ? "Base key found." : "Base key NOT found.");

            _stateManager.HasStickKey = _stateManager.StickKeyExists();
            _log.Debug(_stateManager.HasStickKey ? "Stick key found." : "Stick key NOT found.");

            _stateManager.HasInstructcorKey = _stateManager.InstructorKeyExists();
            _log.Debug(_stateManager.HasInstructcorKey ? "Instructor key found." : "Instructor key NOT found.");

            _stateManager.AppDataExists = _stateManager.CheckForAppData();
            _log.Debug(_stateManager.AppDataExists ? "AppData folder found so assume app exists." : "AppData folder NOT found so assume app does not already exist.");

            // An existing AppData folder is treated as the sign of a prior install; without it the
            // method goes straight to the first-install branch below.
            if (_stateManager.AppDataExists)
            {
                _stateManager.IsProgressVisible = true;

                // assume not a first install but that might change if the parameter file does not exist
                _stateManager.IsFirstInstructorInstall = false;
                _stateManager.Message = ResourceManager.GetString("StartingInstallation");

                // GetTempPath ends with a separator and this adds a trailing backslash, so the
                // file resolves to <temp>\LiveArcUpdateParameters\Parameters.txt.
                var tempDirectory = Path.Combine(Path.GetTempPath(), @"LiveArcUpdateParameters\");

                // AppData folder already exists (is this an upgrade, or the first time?)
                // Check for a parameters text file so we know what version we are updating from 
                _stateManager.ParameterFile = Path.Combine(tempDirectory, "Parameters.txt");

                // A missing file flips the earlier false back to true, and no SetState call is
                // made, so the machine stays in this state.
                if (!File.Exists(_stateManager.ParameterFile))
                {
                    _log.Debug("AppData folder already exists, but no Parameters.txt file was found. Assume this is a new, instructor PC, install.");
                    _stateManager.IsFirstInstructorInstall = true;
                    _stateManager.Message = string.Empty;
                }
                else
                {
                    // ParameterFile is assigned before this transition, so it is already on the
                    // view model when the next state starts.
                    _stateManager.StateMachine.SetState(new ReadUpdateParametersState());
                }
            }
            else
            {
                // Clearing Message replaces the GettingThingsReady text that was shown during the
                // wait.
                _stateManager.IsFirstInstructorInstall = true;
                _stateManager.Message = string.Empty;
            }
        }

        public override void Exit()
        {
        }
    }
}
