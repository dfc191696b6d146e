/*
 * Forms one step of the update state machine and hands control to the state given at construction.
 * In real mode, Enter takes the SmartStinger firmware manager and calls UpgradeFirmware.
 * UpgradeFirmware attaches connection and status handlers and streams the hex file into the
 * manager. Each status event is marshalled to the UI thread and shown as status text, and some
 * statuses also detach handlers. On completion the state moves on at once if the box is connected,
 * or otherwise waits for its next connection. Exit detaches everything; outside test mode it also
 * disconnects the communication manager.
 */
namespace Quadavex.LiveArc.Update.States
{
    using log4net;
    using Quadavex.LiveArc.DevicesAPI;
    using Quadavex.LiveArc.Shared;
    using Quadavex.LiveArc.Shared.Framework;
    using System;
    using System.IO;
    using System.Threading.Tasks;
    using System.Windows;

    /// <summary>
    /// Flashes the router box firmware from the bundled hex file. It moves on only after
    /// ProgrammingComplete, once the router box is connected again. Test mode fakes the upgrade
    /// with a 5 s delay.
    /// </summary>
    public class UpgradeRouterBoxToLatestVersionState : State<MainWindowViewModel>
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(UpgradeRouterBoxToLatestVersionState));

        /// <summary>
        /// This is set only in the real-mode branch of Enter, so it stays null in test mode.
        /// </summary>
        private FirmwareManager _activeFirmwareManager;
        private bool _isConnected = true;
        private State<MainWindowViewModel> _nextState;
        private StreamReader file;
        private bool _disconnectCommunicationManagerOnExit = false;

       public UpgradeRouterBoxToLatestVersionState(State<MainWindowViewModel> nextState, bool disconnectCommunicationManagerOnExit)
        {
            _nextState = nextState;
            _disconnectCommunicationManagerOnExit = true;
        }

        public async override void Enter()
        {
            System.Diagnostics.Debug.WriteLine("ENTER ROUTER BOX UPGRADE STATE");
            _stateManager.Message = Resource_Manager.ResourceManager.GetString("UpdatingRouterBoxText");
            _stateManager.IsFirmwareUpgradeStatusVisible = true;

            // In test mode no handlers are attached and no device is touched. After the delay, the
            // state moves straight to the next state.
            if (_stateManager.IsTestMode)
            {
                _stateManager.FirmwareUpgradeStatus = "Faking Router Box Upgrade...";
                await Task.Delay(5000);
                _stateManager.StateMachine.SetState(_nextState);
            }
            else
            {
                _activeFirmwareManager = Devices.CommunicationManager.SmartStingerManager.FirmwareManager;
                // This is a fixed relative path under the application's base directory. A missing
                // file makes the StreamReader constructor throw.
                string hexPath = AppDomain.CurrentDomain.BaseDirectory 
                    + "DevicesAPI\\HexFiles\\StickRouterBox_StickRouterBox.hex";
                UpgradeFirmware(hexPath);
            }
        }

        public override void Exit()
        {
            // This split is needed because _activeFirmwareManager is null in test mode. Removing a
            // handler from its event there would throw a NullReferenceException.
            if (_stateManager.IsTestMode)
            {
                _stateManager.IsFirmwareUpgradeStatusVisible = false;
            }
            else
            {
                // All four handlers are removed again here, so none stays attached if the state is
                // left before ProgrammingComplete has removed them.
                Devices.CommunicationManager.SmartStingerManager.RouterBoxConnected -= SmartStingerManager_RouterBoxConnected;
                _activeFirmwareManager.UpgradeStatus -= _activeFirmwareManager_UpgradeStatus;
                Devices.CommunicationManager.SmartStingerManager.RouterBoxDisconnected -= SmartStingerManager_RouterBoxDisconnected;
                Devices.CommunicationManager.SmartStingerManager.RouterBoxConnected -= SmartStingerManager_RouterBoxConnectedAfterUpdate;
                _stateManager.IsFirmwareUpgradeStatusVisible = false;
                Devices.CommunicationManager.Disconnect();
            }
        }

        /// <summary>
        /// The handlers are attached before the upgrade starts, so status and connection events
        /// raised from its very first step are caught.
        /// </summary>
        public async void UpgradeFirmware(string hexPath)
        {
            System.Diagnostics.Debug.WriteLine("UPGADE FIRMWARE");
            _log.Debug("Begin upgrade firmware.");
            Devices.CommunicationManager.SmartStingerManager.RouterBoxDisconnected += SmartStingerManager_RouterBoxDisconnected;
            Devices.CommunicationManager.SmartStingerManager.RouterBoxConnected += SmartStingerManager_RouterBoxConnected;
            _activeFirmwareManager.UpgradeStatus += _activeFirmwareManager_UpgradeStatus;
            file = new System.IO.StreamReader(hexPath);

            // The reader is closed only after the manager finishes with it. False is passed to the
            // manager's UpgradeFirmware as its second argument.
            await _activeFirmwareManager.UpgradeFirmware(file,false);
            file.Close();

            
        }

        private void SmartStingerManager_RouterBoxConnected()
        {
            System.Diagnostics.Debug.WriteLine("CONNECTED");
            _log.Debug("Router Box Connected");
        }

        private void SmartStingerManager_RouterBoxDisconnected()
        {
            System.Diagnostics.Debug.WriteLine("DISCONNECTED");
            _log.Debug("Router Box Disconnected");
        }

        private void _activeFirmwareManager_UpgradeStatus(object sender, FirmwareManager.FirmwareUpgradeStatus status, string info)
        {
            // Invoke runs the block synchronously on the UI thread, whichever thread raised the
            // status event. The view model's state and properties are therefore changed only
            // there.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                // From this point the plain connect and disconnect log handlers are dropped, so
                // reconnects that follow the jump to the application are not logged by them.
                if (status == FirmwareManager.FirmwareUpgradeStatus.ProgrammingCompleteJumpingToApplication)
                {
                    _log.Debug("Router box programming complete.");
                    System.Diagnostics.Debug.WriteLine("PROGRAMMING COMPLETE JUMPING TO APP");
                    Devices.CommunicationManager.SmartStingerManager.RouterBoxDisconnected -= SmartStingerManager_RouterBoxDisconnected;
                    Devices.CommunicationManager.SmartStingerManager.RouterBoxConnected -= SmartStingerManager_RouterBoxConnected;
                }

                if (status == FirmwareManager.FirmwareUpgradeStatus.ProgrammingStartJumpingToBootloader)
                {
                    _log.Debug("Start programming... jumping to bootloader");
                }

                if (status == FirmwareManager.FirmwareUpgradeStatus.ResettingDevice)
                {
                    _log.Debug("Resetting router box.");
                }

                if (status == FirmwareManager.FirmwareUpgradeStatus.ResetComplete)
                {
                    _log.Debug("Router box reset complete - " + info);
                }

                if (status == FirmwareManager.FirmwareUpgradeStatus.PostUpgradeResetFailed)
                {
                    _log.Debug("Router box post upgrade reset failed");
                }

                if (status == FirmwareManager.FirmwareUpgradeStatus.ProgrammingComplete)
                {
                    _log.Debug("Router box upgrade complete.");
                    Devices.CommunicationManager.SmartStingerManager.RouterBoxDisconnected -= SmartStingerManager_RouterBoxDisconnected;
                    Devices.CommunicationManager.SmartStingerManager.RouterBoxConnected -= SmartStingerManager_RouterBoxConnected;
                    _activeFirmwareManager.UpgradeStatus -= _activeFirmwareManager_UpgradeStatus;
                    // If the box is already back, the state advances at once. If not,
                    // SmartStingerManager_RouterBoxConnectedAfterUpdate is attached to advance on
                    // the next connection.
                    if (Devices.CommunicationManager.SmartStingerManager.IsRouterBoxConnected)
                    {
                        _stateManager.StateMachine.SetState(_nextState);
                    }
                    else
                    {
                        Devices.CommunicationManager.SmartStingerManager.RouterBoxConnected += SmartStingerManager_RouterBoxConnectedAfterUpdate;
                    }
                }
                // The shown text is the enum member's name, with the info added after " - " when
                // that info is not blank. For example, ResetComplete with info "x" shows as
                // "ResetComplete - x". This runs for every status, including ProgrammingComplete
                // after its SetState call.
                string messageString = status.ToString();
                if(!String.IsNullOrWhiteSpace(info))
                {
                    messageString += " - " + info;
                }
                _stateManager.FirmwareUpgradeStatus = messageString;
            }));
        }

        /// <summary>
        /// This waits two seconds after the router box reconnects before moving to the next state.
        /// Exit removes this handler.
        /// </summary>
        private async void SmartStingerManager_RouterBoxConnectedAfterUpdate()
        {
            await Task.Delay(2000);
            _log.Debug("Connected after SmartStinger update.");
            _stateManager.StateMachine.SetState(_nextState);
            return;
        }
    }
}
