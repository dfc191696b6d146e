/*
 * Flashes a bootloader hex file onto a SmartGun through FirmwareUpgrader. It then invalidates the
 * gun's application image, resets the gun and moves to PromptForStickUpgradeState. In test mode it
 * only shows fake status text for four seconds before the same transition. Otherwise Enter
 * subscribes to the communications library's connection events and starts the upgrade, whose
 * progress arrives in FirmwareUpgradeStatusUpdate. A disconnect mid-update unsubscribes, shows a
 * connection-lost message and goes to CheckIfV2GunConnectedDirectlyState. Exit hides the status
 * panel and, outside test mode, unsubscribes and disconnects.
 */
using Quadavex.LiveArc.Shared.Framework;
using Quadavex.LiveArc.Update.SmartGun;
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using log4net;
using System.Threading.Tasks;

namespace Quadavex.LiveArc.Update.States
{
    public class UpgradeGunBootloaderFromV2ToV3State : State<MainWindowViewModel>
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(UpgradeGunBootloaderFromV2ToV3State));
        public override async void Enter()
        {            
            // initial state
            _stateManager.IsFirmwareUpgradeStatusVisible = true;

            // Test mode never touches the gun library, which is why Exit returns early for it as
            // well.
            if (_stateManager.IsTestMode)
            {
                _stateManager.FirmwareUpgradeStatus = "Fake upgrade bootloader from V2 gun to V3";

                await Task.Delay(4000);

                _stateManager.StateMachine.SetState(new PromptForStickUpgradeState());
            }
            else
            {
                // first attach to the events
                _log.Debug("Hook to Smartgun V2 events: Connected, Disconnectd, AssertFaiure");
                // Handlers are attached before the upgrade starts so that a disconnect during
                // flashing is caught.
                SmartGunCommunicationsLibrary.Connected += SmartGunCommunicationsLibrary_Connected;
                SmartGunCommunicationsLibrary.Disconnected += SmartGunCommunicationsLibrary_Disconnected;
                SmartGunCommunicationsLibrary.AssertFailure += SmartGunCommunicationsLibrary_AssertFailure;

                UpdateGunFirmware();
            }
        }

        void SmartGunCommunicationsLibrary_AssertFailure(uint line, string file)
        {
        }

        /// <summary>
        /// A disconnect reported while still subscribed lands here; setting _isConnected to false
        /// makes every later status callback return early.
        /// </summary>
        void SmartGunCommunicationsLibrary_Disconnected()
        {
            _isConnected = false;

            // We got a disconnect event, reset smart gun state.
            SmartGunCommunicationsLibrary.Connected -= SmartGunCommunicationsLibrary_Connected;
            SmartGunCommunicationsLibrary.Disconnected -= SmartGunCommunicationsLibrary_Disconnected;
            SmartGunCommunicationsLibrary.AssertFailure -= SmartGunCommunicationsLibrary_AssertFailure;

            _log.Debug("SmartGun diconnected while updating... Go to check if v2 gun conneceted state.");

            // The status text is assigned through the dispatcher so it is set on the UI thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                _stateManager.FirmwareUpgradeStatus = ResourceManager.GetString("SmartGunConnectionLostDuringUpdate");
            });

            _stateManager.StateMachine.SetState(new CheckIfV2GunConnectedDirectlyState());
        }

        void SmartGunCommunicationsLibrary_Connected()
        {
            Debug.WriteLine("SmartGun connected");
        }

        public override void Exit()
        {
            _stateManager.IsFirmwareUpgradeStatusVisible = false;

            if (_stateManager.IsTestMode) return;

            // Removing a handler that is no longer attached is a no-op, so unsubscribing here is
            // harmless even after the Disconnected handler already did it.
            SmartGunCommunicationsLibrary.Connected -= SmartGunCommunicationsLibrary_Connected;
            SmartGunCommunicationsLibrary.Disconnected -= SmartGunCommunicationsLibrary_Disconnected;
            SmartGunCommunicationsLibrary.AssertFailure -= SmartGunCommunicationsLibrary_AssertFailure;

            SmartGunCommunicationsLibrary.Disconnect();
        }

        /// <summary>
        /// Starts true and is only cleared by the Disconnected handler; once false, upgrade status
        /// reports are dropped.
        /// </summary>
        private bool _isConnected = true;

        /// <summary>
        /// Callback given to FirmwareUpgrader.upgrade. Each report is marshalled to the UI thread,
        /// where ProgrammingComplete also drives the invalidate, reset and state change.
        /// </summary>
        public void FirmwareUpgradeStatusUpdate(object sender, FirmwareUpgrader.FirmwareUpgradeStatus status, string info)
        {
            if (!_isConnected) return;

            Application.Current.Dispatcher.Invoke(async () =>
            {
                if (status == FirmwareUpgrader.FirmwareUpgradeStatus.ProgrammingComplete)
                {
                    // Only Disconnected is detached so that the disconnect caused by the reset
                    // below does not send the machine to CheckIfV2GunConnectedDirectlyState.
                    SmartGunCommunicationsLibrary.Disconnected -= SmartGunCommunicationsLibrary_Disconnected;

                    _log.Debug("Invalidate SmartGun application image");

                    SmartGunCommunicationsLibrary.invalidateApplicationImage();

                    await Task.Delay(1000);

                    _log.Debug("Reset SmartGun");

                    _stateManager.FirmwareUpgradeStatus = "Resetting SmartGun";

                    // resetSmartGun runs on its own thread, so the UI-thread lambda can continue
                    // with its await instead of being held by the call.
                    var workerThread = new Thread(SmartGunCommunicationsLibrary.resetSmartGun);
                    workerThread.Start();
                    
                    // wait for smart gun to shut off & reboot, so we don't connect to it again and restart all the firmware upgrade steps
                    await Task.Delay(6000);
    
                    _stateManager.StateMachine.SetState(new PromptForStickUpgradeState());
                    
                }

                // Status text is the enum name alone, or name:info; for example,
                // ProgrammingComplete with info "done" gives "ProgrammingComplete:done". This also
                // runs after the completion branch once its awaits resume.
                if (info == "")
                {
                    _stateManager.FirmwareUpgradeStatus = status.ToString();
                }
                else
                {
                    _stateManager.FirmwareUpgradeStatus = status + ":" + info;
                }

            });
        }

        private void UpdateGunFirmware()
        {
            _log.Debug("Update V2 Firmware to V3");

            // The relative path is appended directly to BaseDirectory, so it depends on
            // BaseDirectory ending in a separator.
            string hexFile = AppDomain.CurrentDomain.BaseDirectory + @"Quadavex.LiveArc\DevicesAPI\HexFiles\SmartGunBootloader_SmartGunBootloader.hex";
            _log.Debug("Update V2 Firmware to V3. Hex file is: " + hexFile);

            FirmwareUpgrader fu = new FirmwareUpgrader();

            // This state is passed as the sender, and progress comes back through
            // FirmwareUpgradeStatusUpdate.
            fu.upgrade(this, FirmwareUpgradeStatusUpdate, true, hexFile);
        }
    }
}
