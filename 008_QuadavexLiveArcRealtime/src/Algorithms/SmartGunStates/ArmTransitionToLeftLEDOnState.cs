/*
 * Steers the arm smartgun onto its left rigid body. On entry it switches the IR LEDs to the
 * left-arm pattern and leaves camera tracking on for rigid body 1 only. Each frame it waits for
 * that body to be tracked, then hands off to ArmLeftLEDOnState. If tracking is not acquired within
 * AmountOfTimeAllowedToAcquireTracking, it falls back to the top transition state.
 */
using log4net;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.Smartgun;
using Quadavex.LiveArc.Realtime.Utilities;
using static Quadavex.LiveArc.Shared.Devices.CommunicationManager;

namespace Quadavex.LiveArc.Realtime.Algorithms.SmartGunStates
{
    public class ArmTransitionToLeftLEDOnState : SmartgunState<ArmWeldAlgorithmCoordinator>
    {
        internal static readonly ILog log = LogManager.GetLogger(typeof(ArmTransitionToLeftLEDOnState));

        private TimeTracker _lossTrackingTimeTracker;

        #region SmartgunState Brokerage

        public override void Enter()
        {
            // A new tracker is made on each entry, so the acquisition timeout starts again every
            // time this state is entered.
            _lossTrackingTimeTracker = new TimeTracker
            {
                TriggerTime = _stateManager.AmountOfTimeAllowedToAcquireTracking,
            };
            
            SmartGunManager.SetIRLEDState(CommonEventData.EventData.IRLEDState_t.LeftArmLEDActive);

            Camera.Instance.DisableRigidBodyTracking(2);
            Camera.Instance.DisableRigidBodyTracking(3);
            Camera.Instance.EnableRigidBodyTracking(1);
        }

        public override void Exit()
        {
        }

        public override void Update(MocapFrame frame)
        {
            _stateManager._smartGunStateDebug = GetType().Name;
            // Reads list index 1, the same body enabled in Enter; a frame holding only one rigid
            // body gives null and the frame is skipped.
            _stateManager._smartGunRigidBody = (frame.RigidBodyList.Count > 1) ? frame.RigidBodyList[1] : null;

            if (_stateManager._smartGunRigidBody == null)
            {
                log.Debug("TransitionToLeftLEDOnState.Update(): Smartgun rigid body not found in frame.RigidBodyList.");
                return;
            }
            
            if (!_stateManager._smartGunRigidBody.Tracked)
            {
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);
                // Passes false, unlike the steady LED-on states, which pass true when their body
                // is lost.
                _stateManager.HandleSmartgunLostTracking(false);

                _stateManager.PopulateSecondStageAveragers(frame);

                if (_lossTrackingTimeTracker.TimeHasElapsed)
                {
                    _stateManager.StateMachine.SetState(new ArmTransitionToTopLEDOnState());
                }
            }
            else
            {
                _lossTrackingTimeTracker.Reset();

                _stateManager.StateMachine.SetState(new ArmLeftLEDOnState());
            }
        }

        #endregion
    }
}
