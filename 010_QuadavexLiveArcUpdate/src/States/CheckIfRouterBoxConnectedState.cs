/*
 * Makes sure the router box is not connected before the directly connected V2 gun is checked.
 * While the router box is still detected, the user is asked to unplug the gun from it. OK
 * re-enters a fresh instance of this same state, so the check repeats until the router box is
 * gone; cancel shows a notice and sets no next state. Test mode skips the device check after a
 * four second pause.
 */
using Quadavex.LiveArc.Shared.Framework;
using Quadavex.LiveArc.Update.SmartStinger;
using System;
using System.Threading.Tasks;
using System.Windows;
using Quadavex.LiveArc.Shared.Devices;
using System.Diagnostics;
using log4net;

namespace Quadavex.LiveArc.Update.States
{
    public class CheckIfRouterBoxConnectedState : State<MainWindowViewModel>
    {
        #region properties v

        private static readonly ILog _log = LogManager.GetLogger(typeof(CheckIfRouterBoxConnectedState));

        #endregion

        #region constructor

        public CheckIfRouterBoxConnectedState()
        {
        }

        #endregion
        
        #region overrides

        public override async void Enter()
        {
            // Shown on entry and hidden again in Exit.
            _stateManager.IsFirmwareUpgradeStatusVisible = true;

            if (_stateManager.IsTestMode)
            {
                _stateManager.FirmwareUpgradeStatus = "Fake check if router box connected.";
                await Task.Delay(4000);
                _stateManager.StateMachine.SetState(new CheckIfV2GunConnectedDirectlyState());
                return;
            }

            if (CommunicationManager.SmartStingerManager.IsRouterBoxConnected)
            {
                _log.Debug(ResourceManager.GetString("UnplugGunFromRouterBox"));
                MessageBoxResult result = MessageBox.Show(ResourceManager.GetString("UnplugGunFromRouterBox"), ResourceManager.GetString("ConnectSmartGunToLiveArc"), MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    // A new instance is set rather than calling Enter again, so the re-check goes
                    // through the state machine like any other transition.
                    _stateManager.StateMachine.SetState(new CheckIfRouterBoxConnectedState());
                }
                else
                {
                    MessageBox.Show("TODO: Handle the cancel case for router box connection check...");
                }

            }
            else
            {
                _log.Debug("Smartgun is connected to router box is not connected. (This is what we want.)");
                _stateManager.StateMachine.SetState(new CheckIfV2GunConnectedDirectlyState());
            }
        }

        public override void Exit()
        {
            _stateManager.IsFirmwareUpgradeStatusVisible = false;
        }

        #endregion
    }

}
