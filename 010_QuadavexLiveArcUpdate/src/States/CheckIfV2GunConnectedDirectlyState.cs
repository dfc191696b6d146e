/*
 * Detects a 2.x smart gun plugged straight into the PC, using the older communications library,
 * and moves on to the V2-to-V3 bootloader upgrade once one is seen. Enter subscribes to the
 * library's events, starts a connection and waits two seconds. The Connected handler, the
 * AssertFailure handler and the check after the wait can each choose the next state, and three
 * shared flags coordinate which of them acts. If no gun answers, the user is asked to connect it.
 * OK either proceeds or goes back through CheckIfRouterBoxConnectedState, which returns here;
 * cancel shuts the application down.
 */
using Quadavex.LiveArc.Shared.Framework;
using Quadavex.LiveArc.Update.SmartGun;
using System;
using System.Threading.Tasks;
using System.Windows;
using log4net;

namespace Quadavex.LiveArc.Update.States
{
    public class CheckIfV2GunConnectedDirectlyState : State<MainWindowViewModel>
    {
        #region properties

        private static readonly ILog _log = LogManager.GetLogger(typeof(CheckIfV2GunConnectedDirectlyState));
        /// <summary>
        /// Set by the Connected event and cleared by Disconnected, so it tells whether a gun is
        /// attached at the moment the prompt is closed.
        /// </summary>
        bool _hasGunConnectedEventFired = false;
        /// <summary>
        /// True while the connect prompt is open; the Connected handler then only records the
        /// connection and leaves the transition to the prompt's OK branch.
        /// </summary>
        bool _isMessageBoxVisible = false;
        /// <summary>
        /// Set when a handler has already moved the state machine on, so Enter stops after its two
        /// second wait instead of also choosing a state.
        /// </summary>
        bool _isGunCheckComplete = false;

        #endregion

        #region constructor

        public CheckIfV2GunConnectedDirectlyState(){}
        
        #endregion

        #region overrides

        public override async void Enter()
        {
            _stateManager.Message = ResourceManager.GetString("UpdatingSmartGunBootloaderText");
            _stateManager.IsFirmwareUpgradeStatusVisible = true;

            if (_stateManager.IsTestMode)
            {
                _stateManager.FirmwareUpgradeStatus = "Fake check if V2 gun connected.";
                await Task.Delay(4000);
                _stateManager.StateMachine.SetState(new UpgradeGunBootloaderFromV2ToV3State());
                return;
            }

            _log.Debug("Init SmartgunDLL: " + AppDomain.CurrentDomain.BaseDirectory + "SmartGunCommunicationsLibraryOLD.dll");
            SmartGunCommunicationsLibrary.Initialize(AppDomain.CurrentDomain.BaseDirectory + "SmartGunCommunicationsLibraryOLD.dll");

            // Handlers are attached before Connect so an event raised during the connection
            // attempt is not missed; Exit detaches all three.
            SmartGunCommunicationsLibrary.Connected     += SmartGunCommunicationsLibrary_Connected;
            SmartGunCommunicationsLibrary.Disconnected  += SmartGunCommunicationsLibrary_Disconnected;
            SmartGunCommunicationsLibrary.AssertFailure += SmartGunCommunicationsLibrary_AssertFailure;
            _log.Debug("Try connect to old smartgun (wait 2 seconds for the connection) ");
            SmartGunCommunicationsLibrary.SmartGunCommunicationsLibraryStatus_t connectionStatus = SmartGunCommunicationsLibrary.Connect();
            await Task.Delay(2000);

            //If the Smartgun Connect event is fired off, we're currently in a 2.0 or better update and we can just abort this part of the routine.
            if (_isGunCheckComplete)
            {
                _log.Debug("Smartgun connection event fired while waiting 2 seconds for connection, so skip the firmware version check.");
                return;
            }

            // Either a failed connect or a firmware version of zero counts as no V2 gun answering.
            if (connectionStatus != SmartGunCommunicationsLibrary.SmartGunCommunicationsLibraryStatus_t.SGCL_STATUS_OK || SmartGunCommunicationsLibrary.readFirmwareVersionNumber() == 0)
            {
                _log.Debug("Failed to connect to V2 Gun");
                _isMessageBoxVisible = true;
                MessageBoxResult result = MessageBox.Show(ResourceManager.GetString("SmartgunNotConnectedToLiveArc"), ResourceManager.GetString("ConnectSmartGunToLiveArc"), MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    _isMessageBoxVisible = false;

                    if (_hasGunConnectedEventFired)
                    {
                        _log.Debug("Message box no longer visible so go to UpgradeGunBootloaderFromV2ToV3State");
                        _stateManager.StateMachine.SetState(new UpgradeGunBootloaderFromV2ToV3State());
                    }
                    else
                    {
                        _log.Debug("Ok hit on message box so go to CheckIfRouterBoxConnectedState to recheck connection status");
                        // That state comes back here once the router box is unplugged, so this
                        // forms a retry loop.
                        _stateManager.StateMachine.SetState(new CheckIfRouterBoxConnectedState());
                    }
                }
                else
                {
                    MessageBox.Show(ResourceManager.GetString("UpdateCancelled"), ResourceManager.GetString("UpdateCancelled"));
                    Application.Current.Shutdown();
                }
            }
            else
            {
                // No state is set in this branch; leaving it happens through the Connected or
                // AssertFailure handlers.
                _log.Debug("Connection status is SGCL_STATUS_OK or Firmware version number is non-zero");
            }
        }

        void SmartGunCommunicationsLibrary_AssertFailure(UInt32 line, string file)
        {
            _log.Debug("A Smartgun failure occured with a V2 gun: Line: " + line.ToString() + " File: " + file.ToString());
            // Marking the check complete stops Enter from acting if the failure arrives during its
            // two second wait.
            _isGunCheckComplete = true;

            _stateManager.StateMachine.SetState(new SmartgunUpdateIssueState());
        }

        void SmartGunCommunicationsLibrary_Connected()
        {
            _log.Debug("Smartgun V2 connection event fired...");
            _hasGunConnectedEventFired = true;

            //One the message box is no longer displayed, continue with the v2 update.
            if (!_isMessageBoxVisible)
            {
                _isGunCheckComplete = true;
                _log.Debug("Message box not visible so go to UpgradeGunBootloaderFromV2ToV3State");
                _stateManager.StateMachine.SetState(new UpgradeGunBootloaderFromV2ToV3State());
            }
            else
            {
                _log.Debug("Message box currently visible so wait for it to be closed");
            }
        }

        void SmartGunCommunicationsLibrary_Disconnected()
        {
            _hasGunConnectedEventFired = false;
        }

        public override void Exit()
        {
            _stateManager.IsFirmwareUpgradeStatusVisible = false;

            // Test mode never attached the handlers, so there is nothing to detach.
            if (_stateManager.IsTestMode)
            {
                return;
            }

            _log.Debug("While exiting CheckIfV2GunConnectedDirectlyState, unhook from Connected and AssertFailure events. ");
             
            SmartGunCommunicationsLibrary.Connected     -= SmartGunCommunicationsLibrary_Connected;
            SmartGunCommunicationsLibrary.Disconnected  -= SmartGunCommunicationsLibrary_Disconnected;
            SmartGunCommunicationsLibrary.AssertFailure -= SmartGunCommunicationsLibrary_AssertFailure;
        }
        #endregion
    }

}
