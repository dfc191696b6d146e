/*
 * Updates the application files through the view model's UpdateLiveArc. It then moves to
 * RestartAppState, whatever that update did, once the awaited task completes.
 */
namespace Quadavex.LiveArc.Update.States
{
    using log4net;
    using Quadavex.LiveArc.Shared.Framework;
    using Quadavex.LiveArc.Shared.Utilities;
    using System;

    public class UpdateLiveArcAppState : State<MainWindowViewModel>
    {
        private static readonly ILog _log = LogManager.GetLogger(typeof(UpdateLiveArcAppState));

        public async override void Enter()
        {
            _stateManager.Message = Resource_Manager.ResourceManager.GetString("UpdatingApplicationText");
            await _stateManager.UpdateLiveArc();
            _stateManager.StateMachine.SetState(new RestartAppState());
        }

        public override void Exit()
        {

        }
    }
}
