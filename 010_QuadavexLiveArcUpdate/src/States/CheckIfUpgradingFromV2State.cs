/*
 * Routes the update by the kind of installation being replaced. A 2.x install, flagged by
 * ReadUpdateParametersState when LiveArc passed exactly two parameters, goes to the direct V2 gun
 * check; any other install goes to the stick license check.
 */
using Quadavex.LiveArc.Shared.ExtensionClasses;
using Quadavex.LiveArc.Shared.Framework;
using log4net;

namespace Quadavex.LiveArc.Update.States
{
    public class CheckIfUpgradingFromV2State : State<MainWindowViewModel>
    {
        #region properties v

        private static readonly ILog _log = LogManager.GetLogger(typeof(CheckIfUpgradingFromV2State));

        #endregion

        #region constructor

        public CheckIfUpgradingFromV2State(){}

        #endregion
        
        #region overrides

        public override void Enter()
        {
            if (_stateManager.IsUpgradingFromV2)
            {
                _log.Debug("Upgrading from version: 2.x");
                _stateManager.StateMachine.SetState(new CheckIfV2GunConnectedDirectlyState());
            }
            else
            {
                // PreviousVersion is null when LiveArc passed only three parameters.
                _log.Debug("Updgrading from version: " + _stateManager.PreviousVersion);
                _stateManager.StateMachine.SetState(new CheckForStickLicenseState());
            }

        }

        public override void Exit()
        {

        }

        #endregion

    }
}
