namespace Quadavex.LiveArc.Update.States
{
    using log4net;
    using Quadavex.LiveArc.Shared;
    using Quadavex.LiveArc.Shared.Utilities;
    using System;
    using System.Threading.Tasks;

    using Quadavex.LiveArc.Shared.Framework;



    /// <summary>
    /// Generates the stick license key, then starts the device upgrade chain.
    /// </summary>
    public class GenerateStickLicenseState : State<MainWindowViewModel>
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(GenerateStickLicenseState));

        public async override void Enter()
        {
            _log.Debug("Generate Stick License!");
            _stateManager.Message = Resource_Manager.ResourceManager.GetString("GeneratingStickLicense");
            await Task.Delay(2000); // give some time to be fancy

            bool result = LiveArcEncryption.GenerateStickKey();
            // If key generation fails, no transition is made and the state machine stays here.
            if (result)
            {
                // The chain is built in reverse, because each state needs its successor: router
                // box check, router box upgrade, gun check, gun upgrade, app update. Cancel in
                // either check goes to restart.
                UpgradeSmartGunToLatestVersionState upgradeSmartGunState = new UpgradeSmartGunToLatestVersionState(new UpdateLiveArcAppState(), true);

                // Upgrade Gun only - No Router Box in play, checking for if the Smart Gun is connected.
                CheckIfRouterBoxAndOrGunConnectedState checkIfSmartGunConnectedState =
                    new CheckIfRouterBoxAndOrGunConnectedState(false, upgradeSmartGunState,
                        new RestartAppState(), true, false, false);

                // Upgrade router box state requires checking if smart gun connected before and after up date, pass in smart gun connected state.
                UpgradeRouterBoxToLatestVersionState upgradeRouterBoxState = new UpgradeRouterBoxToLatestVersionState(
                    checkIfSmartGunConnectedState, false);

                // Check if the router box is connected.  If not, display popup message telling
                //      user to check connections.  If connected - go to the router box upgrade state.
                CheckIfRouterBoxAndOrGunConnectedState checkIfRouterBoxConnectedState =
                    new CheckIfRouterBoxAndOrGunConnectedState(false, upgradeRouterBoxState,
                        new RestartAppState(), false, true, false);

                _stateManager.StateMachine.SetState(checkIfRouterBoxConnectedState);
            }
        }

        public override void Exit()
        {

        }
    }
}
