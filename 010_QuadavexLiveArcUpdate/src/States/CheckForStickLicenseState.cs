/*
 * When a stick license key is present, builds a chain of states and hands it to the state machine;
 * otherwise it asks the user whether this is a stick upgrade. The chain runs a connection check,
 * then the router box upgrade, then a second connection check, then the gun upgrade, and finally
 * the LiveArc app update. Each state in the chain receives its successor through its constructor.
 * For that reason the chain is built from the last step backwards, and only its head is passed to
 * SetState.
 */
using Quadavex.LiveArc.Shared.ExtensionClasses;
using Quadavex.LiveArc.Shared.Framework;
using log4net;

namespace Quadavex.LiveArc.Update.States
{
    public class CheckForStickLicenseState : State<MainWindowViewModel>
    {
        #region properties v

        private static readonly ILog _log = LogManager.GetLogger(typeof(CheckForStickLicenseState));

        #endregion

        #region constructor

        public CheckForStickLicenseState(){}

        #endregion
        
        #region overrides

        public override void Enter()
        {
            if (_stateManager.HasStickKey)
            {
                _log.Debug("Stick key was found.");
                // The last device step: the gun upgrade is passed true for
                // disconnectCommunicationManagerOnExit and then hands over to the app update.
                State<MainWindowViewModel> secondState       = new UpgradeSmartGunToLatestVersionState(new UpdateLiveArcAppState(), true);
                State<MainWindowViewModel> nextState         = new CheckIfRouterBoxAndOrGunConnectedState(false, //Only look for the gun...
                                                                                                           secondState,
                                                                                                           new RestartAppState(),
                                                                                                           true, //ask to connect smartstick, since a license stick is found.
                                                                                                           false,
                                                                                                           false);
                State<MainWindowViewModel> finalState        = new UpgradeRouterBoxToLatestVersionState(nextState, false); //Do not disconnect when finished.
                // Built last but run first; both connection checks are given RestartAppState as
                // the alternative to the state they continue with.
                State<MainWindowViewModel> checkRouterstate  = new CheckIfRouterBoxAndOrGunConnectedState(true,  //Only look for the router.
                                                                                                          finalState,
                                                                                                          new RestartAppState(),
                                                                                                          false, //don't ask to connect smartstick, since we did this before up top.
                                                                                                          true,
                                                                                                          false);
           

                _stateManager.StateMachine.SetState(checkRouterstate);
            }
            else
            {
                _log.Debug("No stick key was found.");
                _stateManager.StateMachine.SetState(new PromptForStickUpgradeState());
            }
        }

        public override void Exit()
        {

        }

        #endregion

    }
}
