/*
 * Asks whether this is a stick upgrade, then starts a connection check whose successor depends on
 * the answer. Yes continues to generating a stick license. No continues to the gun upgrade, which
 * is passed false for disconnecting on exit and then updates the app. In both cases the
 * alternative next state is a fresh copy of this prompt, so the question is asked again.
 */
using System.Windows;
using Quadavex.LiveArc.Shared.Framework;
using log4net;

namespace Quadavex.LiveArc.Update.States
{
    public class PromptForStickUpgradeState : State<MainWindowViewModel>
    {
        #region properties v

        private static readonly ILog _log = LogManager.GetLogger(typeof(PromptForStickUpgradeState));

        #endregion

        #region constructor

        public PromptForStickUpgradeState(){}

        #endregion
        
        #region overrides

        public override void Enter()
        {
            _log.Debug("Prompt to ask if this is a stick upgrade.");

            MessageBoxResult result = MessageBox.Show(ResourceManager.GetString("IsThisAStickUpgrade"), ResourceManager.GetString("IsThisAStickUpgrade"), MessageBoxButton.YesNo);
         
            if (result == MessageBoxResult.Yes)
            {
                _log.Debug("Yes, this is a stick upgrade.");
                _stateManager.StateMachine.SetState(new CheckIfRouterBoxAndOrGunConnectedState(true, new GenerateStickLicenseState(), new PromptForStickUpgradeState(), false, true, false));
            }
            else
            {
                _log.Debug("No, this is not a stick upgrade.");
                _stateManager.StateMachine.SetState(new CheckIfRouterBoxAndOrGunConnectedState(true, new UpgradeSmartGunToLatestVersionState(new UpdateLiveArcAppState(), false), new PromptForStickUpgradeState(), true, false, true));
            }
        }

        public override void Exit()
        {
        }

        #endregion

    }
}
