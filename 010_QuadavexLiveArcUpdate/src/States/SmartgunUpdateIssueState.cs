/*
 * Tells the user that the smart gun update ran into a problem and then restarts the application
 * through RestartAppState.
 */
using Quadavex.LiveArc.Shared.Framework;
using System.Windows;
using log4net;

namespace Quadavex.LiveArc.Update.States
{
    public class SmartgunUpdateIssueState : State<MainWindowViewModel>
    {
        string _error = string.Empty;

        #region properties v

        private static readonly ILog _log = LogManager.GetLogger(typeof(RestartAppState));

        #endregion

        #region constructor

        public SmartgunUpdateIssueState() { }

        public SmartgunUpdateIssueState(string error)
        {
            _error = error;
        }

        #endregion

        #region overrides

        public override void Enter()
        {
            // Made visible here and hidden again in Exit.
            _stateManager.IsFirmwareUpgradeStatusVisible = true;
            _log.Debug("Something happened when trying to update the Smartgun.");
            // Message shows the restarting text while the dialog is open.
            _stateManager.Message = ResourceManager.GetString("RestartingApplicationText");
            // The dialog offers OK and Cancel but its result is not read, so either button leads
            // to the restart.
            MessageBox.Show(ResourceManager.GetString("SmartgunUpdateIssue"), "", MessageBoxButton.OKCancel);

            _stateManager.StateMachine.SetState(new RestartAppState());
        }

        public override void Exit()
        {
            _stateManager.IsFirmwareUpgradeStatusVisible = false;
        }

        #endregion
    }

}
