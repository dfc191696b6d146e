/*
 * A SmartStinger state that picks the side GetMinimumAngle returns and hands the state machine
 * straight to the LED-on transition state for that side. It also records the side's letter in
 * SideTransitioningTo on the shared coordinator. While the state stays active, each frame calls
 * HandleSmartgunLostTracking with false and then feeds the frame to the second-stage averagers, so
 * averaging continues during the switch.
 */
using System.Diagnostics.CodeAnalysis;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.Stick.SmartStinger;
using Quadavex.LiveArc.Shared;
using log4net;
using Quadavex.LiveArc.Realtime.Utilities;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms.SmartStingerStates
{
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class FindNextBestSideState : SmartStingerState<StickAlgorithmCoordinator>
    {
        internal static readonly ILog log =
            LogManager.GetLogger(typeof (TransitionToSideDLEDOnState));

        public override void Enter()
        {
            // If GetMinimumAngle returns anything other than the four sides, no case matches, so
            // neither the state nor SideTransitioningTo changes.
            switch (GetMinimumAngle())
            {
                case SmartStingerSide.SideA:
                    _stateManager.StateMachine.SetState(new TransitionToSideALEDOnState());
                    _stateManager.SideTransitioningTo = "A";
                    break;
                case SmartStingerSide.SideB:
                    _stateManager.StateMachine.SetState(new TransitionToSideBLEDOnState());
                    _stateManager.SideTransitioningTo = "B";
                    break;
                case SmartStingerSide.SideC:
                    _stateManager.StateMachine.SetState(new TransitionToSideCLEDOnState());
                    _stateManager.SideTransitioningTo = "C";
                    break;
                case SmartStingerSide.SideD:
                    _stateManager.StateMachine.SetState(new TransitionToSideDLEDOnState());
                    _stateManager.SideTransitioningTo = "D";
                    break;
            }
        }

        public override void Exit()
        {
        }

        public override void Update(MocapFrame frame)
        {
            // Lost-tracking handling runs before averaging on every frame this state sees.
            _stateManager.HandleSmartgunLostTracking(false);

            _stateManager.PopulateSecondStageAveragers(frame);
         }//update
    }
}
