/*
 * Flashes the bundled SmartGun hex file onto the connected gun through the shared FirmwareManager,
 * then hands over to the state given to its constructor. Enter starts UpgradeFirmware, which
 * attaches connect, disconnect and status handlers, waits five seconds and awaits the firmware
 * upgrade; progress then arrives as status events. On ProgrammingComplete the status handler
 * detaches itself. It moves on at once if the gun is connected, or otherwise waits for the next
 * connection first. Exit detaches every handler so none of them acts after the state has been
 * left, and test mode only waits five seconds and moves on.
 */
using Quadavex.LiveArc.DevicesAPI;
using Quadavex.LiveArc.Shared.Devices;
using Quadavex.LiveArc.Shared.Framework;
using Quadavex.LiveArc.Update.States;
using System.IO;
using System.Threading.Tasks;
using System.Diagnostics;
using log4net;
using System.Windows;
using System;

namespace Quadavex.LiveArc.Update.States
{
    public class UpgradeSmartGunToLatestVersionState : State<MainWindowViewModel>
    {
        #region properties

        private static readonly ILog _log = LogManager.GetLogger(typeof(UpgradeSmartGunToLatestVersionState));
        /// <summary>
        /// Captured in Enter outside test mode and used again in Exit to detach the status handler.
        /// </summary>
        FirmwareManager _activeFirmwareManager;
        /// <summary>
        /// The open hex file, passed to the upgrade and closed once the awaited upgrade returns.
        /// </summary>
        private StreamReader file;
        State<MainWindowViewModel> _nextState;
        bool _isConnected = true;
        /// <summary>
        /// Checked by Exit only in its test-mode branch, where true disconnects the communication
        /// manager.
        /// </summary>
        private bool _disconnectCommunicationManagerOnExit = false;

        #endregion

        #region constructor

        public UpgradeSmartGunToLatestVersionState(State<MainWindowViewModel> nextState, bool disconnectCommunicationManagerOnExit)
        {
            _nextState = nextState;
            _disconnectCommunicationManagerOnExit = disconnectCommunicationManagerOnExit;
        }

        #endregion

        #region overrides

        public override async void Enter()
        {
            Debug.WriteLine("ENTER UPGRADE GUN STATE");

            _stateManager.Message = ResourceManager.GetString("UpdatingSmartGunText");
            _stateManager.IsFirmwareUpgradeStatusVisible = true;

            if (_stateManager.IsTestMode)
            {
                _stateManager.FirmwareUpgradeStatus = string.Format("Faking SmartGun Upgrade...");
                await Task.Delay(5000);
                _stateManager.StateMachine.SetState(_nextState);
                return;
            }

            _activeFirmwareManager = Devices.CommunicationManager.SmartGunManager.FirmwareManager;
            string hexPath = AppDomain.CurrentDomain.BaseDirectory + "DevicesAPI\\HexFiles\\SmartGun_SmartGun.hex";
            UpgradeFirmware(hexPath);
        }

        public override void Exit()
        {
            if (_stateManager.IsTestMode)
            {
                if (_disconnectCommunicationManagerOnExit)
                {
                    Devices.CommunicationManager.Disconnect();
                }

                return;
            }

            Devices.CommunicationManager.SmartGunManager.Connected   -= Smartgun_Connected;
            // _activeFirmwareManager is set in every non-test Enter, so it is available once the
            // test-mode return is passed.
            _activeFirmwareManager.UpgradeStatus             -= _activeFirmwareManager_UpgradeStatus;
            Devices.CommunicationManager.SmartGunManager.Disconnected-= SmartGunManager_Disconnected;
            // Removes the post-update wait handler too, so a later reconnection cannot set
            // _nextState after this state is gone.
            Devices.CommunicationManager.SmartGunManager.Connected   -= SmartGunManager_ConnectedAfterUpdate;
            _stateManager.IsFirmwareUpgradeStatusVisible = false;
        }

        #endregion

        #region updates smartgun to latest version

        public async void UpgradeFirmware(string hexPath)
        {

            Debug.WriteLine("UPGADE FIRMWARE");

            _log.Debug("Begin upgrade firmware.");
           
            Devices.CommunicationManager.SmartGunManager.Disconnected   += SmartGunManager_Disconnected;
            Devices.CommunicationManager.SmartGunManager.Connected      += Smartgun_Connected;
            // Handlers are attached before the upgrade starts so its first status events reach
            // them.
            _activeFirmwareManager.UpgradeStatus                += _activeFirmwareManager_UpgradeStatus;
            file = new StreamReader(hexPath);
            await Task.Delay(5000);

            await _activeFirmwareManager.UpgradeFirmware(file, false);
            
            // Closed only after the awaited upgrade returns; the status events may already have
            // moved the state machine on by then.
            file.Close();
        }

        void Smartgun_Connected()
        {
            _log.Debug("SmartGun Connected");
            Debug.WriteLine("CONNECTED");
        }

        void SmartGunManager_Disconnected()
        {
            _log.Debug("SmartGun Disconnected");
            Debug.WriteLine("DISCONNECTED");
        }

        void _activeFirmwareManager_UpgradeStatus(object sender, FirmwareManager.FirmwareUpgradeStatus status, string info)
        {

            // Dispatcher.Invoke runs the body on the UI thread, where the state manager properties
            // and state changes are updated.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (status == FirmwareManager.FirmwareUpgradeStatus.ProgrammingCompleteJumpingToApplication)
                {
                    _log.Debug("Smartgun programming complete.");
                    // On ProgrammingCompleteJumpingToApplication only the connect and disconnect
                    // loggers are dropped; status events keep coming until ProgrammingComplete.
                    Devices.CommunicationManager.SmartGunManager.Disconnected -= SmartGunManager_Disconnected;
                    Devices.CommunicationManager.SmartGunManager.Connected -= Smartgun_Connected;
                }

                if (status == FirmwareManager.FirmwareUpgradeStatus.ProgrammingStartJumpingToBootloader)
                {
                    _log.Debug("Start programming... jumping to bootloader");
                }

                if (status == FirmwareManager.FirmwareUpgradeStatus.ResettingDevice)
                {
                    _log.Debug("Resetting SmartGun.");
                }

                if (status == FirmwareManager.FirmwareUpgradeStatus.ResetComplete)
                {
                    _log.Debug("SmartGun reset complete - " + info);
                }

                if (status == FirmwareManager.FirmwareUpgradeStatus.PostUpgradeResetFailed)
                {
                    _log.Debug("SmartGun post upgrade reset failed");
                }

                if (status == FirmwareManager.FirmwareUpgradeStatus.ProgrammingComplete)
                {
                    _log.Debug("SmartGun upgrade complete.");
                    Devices.CommunicationManager.SmartGunManager.Disconnected -= SmartGunManager_Disconnected;
                    Devices.CommunicationManager.SmartGunManager.Connected -= Smartgun_Connected;
                    // The handler detaches itself here, so statuses after ProgrammingComplete are
                    // not shown or logged by this state.
                    _activeFirmwareManager.UpgradeStatus -= _activeFirmwareManager_UpgradeStatus;

                    // If the gun has already reconnected, advance now; otherwise wait for its next
                    // Connected event.
                    if (Devices.CommunicationManager.SmartGunManager.IsConnected)
                    {
                        _stateManager.StateMachine.SetState(_nextState);
                    }
                    else
                    {
                        Devices.CommunicationManager.SmartGunManager.Connected += SmartGunManager_ConnectedAfterUpdate;
                    }
                }

                // Every status is shown and logged, e.g. "ResetComplete - info
                // text"; the suffix is left off when info is blank.
                string message = status.ToString();

                if (!string.IsNullOrWhiteSpace(info))
                {
                    message += " - " + info;
                }

                // Runs after the branches above, so even the ProgrammingComplete status is
                // displayed after the state change has been requested.
                _stateManager.FirmwareUpgradeStatus = message;

                _log.Debug(message);
            });

        }

        private async void SmartGunManager_ConnectedAfterUpdate()
        {
            // Setting _nextState here replaces the immediate transition that ProgrammingComplete
            // makes when the gun is already connected.
            await Task.Delay(2000);

            _log.Debug("Connected after SmartGun update.");
            _stateManager.StateMachine.SetState(_nextState);
        }

        #endregion

    }
}
