/*
 * Handles the top rigid body. Enter sets the top-arm IR LED pattern and leaves only rigid body 3
 * enabled, and Update watches list index 3. A tracked frame sends control straight to
 * ArmTopLEDOnState, where technique parameters are computed. While the body is untracked, lost
 * tracking is reported and the second-stage averagers are filled each frame. On timeout it falls
 * back to ArmTransitionToRightLEDOnState, closing the left, top, right cycle among the three
 * transition states.
 */
using log4net;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.Smartgun;
using Quadavex.LiveArc.Realtime.Utilities;
using static Quadavex.LiveArc.Shared.Devices.CommunicationManager;

namespace Quadavex.LiveArc.Realtime.Algorithms.SmartGunStates
{
    public class ArmTransitionToTopLEDOnState : SmartgunState<ArmWeldAlgorithmCoordinator>
    {
        internal static readonly ILog log = LogManager.GetLogger(typeof(ArmTransitionToTopLEDOnState));

        private TimeTracker _lossTrackingTimeTracker;

        #region SmartgunState Brokerage

        public override void Enter()
        {
            // Uses the acquisition allowance rather than the
            // AmountOfTimeAfterLossTrackingBeforeTryingOtherSide value used by the LED-on states.
            _lossTrackingTimeTracker = new TimeTracker
            {
                TriggerTime = _stateManager.AmountOfTimeAllowedToAcquireTracking,
            };

            // use 'new' implementation of the SmartGunManager DLL
            SmartGunManager.SetIRLEDState(CommonEventData.EventData.IRLEDState_t.TopArmLEDActive);

            Camera.Instance.DisableRigidBodyTracking(1);
            Camera.Instance.DisableRigidBodyTracking(2);
            Camera.Instance.EnableRigidBodyTracking(3);
        }

        public override void Exit()
        {
        }

        public override void Update(MocapFrame frame)
        {
            _stateManager._smartGunStateDebug = GetType().Name;
            // Index 3 is the fourth entry, so Count > 3 is needed; with only three bodies the
            // result is null and nothing else runs.
            _stateManager._smartGunRigidBody = (frame.RigidBodyList.Count > 3) ? frame.RigidBodyList[3] : null;

            if (_stateManager._smartGunRigidBody == null)
            {
                log.Debug("TransitionToTopLEDOnState.Update(): Smartgun rigid body not found in frame.RigidBodyList.");
                return;
            }

            if (!_stateManager._smartGunRigidBody.Tracked)
            {
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);
                _stateManager.HandleSmartgunLostTracking(false);
                
                _stateManager.PopulateSecondStageAveragers(frame);

                if (_lossTrackingTimeTracker.TimeHasElapsed)
                {
                    // Fallback order across the transition states is left, then top, then right,
                    // then left again.
                    _stateManager.StateMachine.SetState(new ArmTransitionToRightLEDOnState());
                }
            }
            else
            {
                _lossTrackingTimeTracker.Reset();

                _stateManager.StateMachine.SetState(new ArmTopLEDOnState());
            }
        }

        #endregion
    }
}
