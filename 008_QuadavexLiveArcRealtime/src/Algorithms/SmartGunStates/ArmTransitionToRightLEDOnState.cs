/*
 * Does the same for the right rigid body. Enter selects the right-arm IR LED pattern and enables
 * only rigid body 2, disabling 1 and 3. Each frame it reads list index 2 and moves to
 * ArmRightLEDOnState as soon as that body is tracked. While the body is untracked it keeps feeding
 * the second-stage averagers. After AmountOfTimeAllowedToAcquireTracking it tries the left side
 * through ArmTransitionToLeftLEDOnState.
 */
using log4net;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.Smartgun;
using Quadavex.LiveArc.Realtime.Utilities;
using static Quadavex.LiveArc.Shared.Devices.CommunicationManager;

namespace Quadavex.LiveArc.Realtime.Algorithms.SmartGunStates
{
    public class ArmTransitionToRightLEDOnState : SmartgunState<ArmWeldAlgorithmCoordinator>
    {
        internal static readonly ILog log = LogManager.GetLogger(typeof(ArmTransitionToRightLEDOnState));

        private TimeTracker _lossTrackingTimeTracker;


        #region SmartgunState Brokerage

        public override void Enter()
        {
            _lossTrackingTimeTracker = new TimeTracker
            {
                TriggerTime = _stateManager.AmountOfTimeAllowedToAcquireTracking,
            };
            
            // use 'new' implementation of the SmartGunManager DLL
            SmartGunManager.SetIRLEDState(CommonEventData.EventData.IRLEDState_t.RightArmLEDActive);
            
            // Only one of the three bodies is left enabled, so the index read in Update matches
            // the single body the camera is tracking.
            Camera.Instance.DisableRigidBodyTracking(1);
            Camera.Instance.DisableRigidBodyTracking(3);
            Camera.Instance.EnableRigidBodyTracking(2);
        }

        public override void Exit()
        {
        }

        public override void Update(MocapFrame frame)
        {
            _stateManager._smartGunStateDebug = GetType().Name;
            // With fewer than three rigid bodies in the frame this gives null, and Update returns
            // before the tracker is touched.
            _stateManager._smartGunRigidBody = (frame.RigidBodyList.Count > 2) ? frame.RigidBodyList[2] : null;

            if (_stateManager._smartGunRigidBody == null)
            {
                log.Debug("TransitionToRightLEDOnState.Update(): Smartgun rigid body not found in frame.RigidBodyList.");
                return;
            }
            
            if (!_stateManager._smartGunRigidBody.Tracked)
            {
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);
                _stateManager.HandleSmartgunLostTracking(false);
                
                // Averagers are still filled while the body is lost, so whichever state follows
                // starts with populated buffers.
                _stateManager.PopulateSecondStageAveragers(frame);

                if (_lossTrackingTimeTracker.TimeHasElapsed)
                {
                    _stateManager.StateMachine.SetState(new ArmTransitionToLeftLEDOnState());
                }
            }
            else
            {
                _lossTrackingTimeTracker.Reset();

                // Switches on the first tracked frame; choosing between LEDs by angle and
                // hysteresis happens only in the LED-on state.
                _stateManager.StateMachine.SetState(new ArmRightLEDOnState());
            }
        }

        #endregion
    }
}
