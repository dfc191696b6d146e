/*
 * Switches the SmartStinger to LED set A and waits for the camera to pick up the side A rigid body
 * before handing control to SideALEDOnState. Enter lights set A through the communication manager,
 * enables camera tracking only for side A's rigid body, and disables B, C and D. Each Update reads
 * side A's body from the frame. While that body is untracked, a timer runs, and once
 * AmountOfTimeAllowedToAcquireTracking passes the machine falls back to FindNextBestSideState.
 */
using log4net;
using Quadavex.LiveArc.Realtime.Stick.SmartStinger;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.Utilities;
using Quadavex.LiveArc.Shared;
using Quadavex.LiveArc.Shared.Devices;
using CommonEventData.EventData;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms.SmartStingerStates
{
    public class TransitionToSideALEDOnState : SmartStingerState<StickAlgorithmCoordinator>
    {
        internal static readonly ILog log = LogManager.GetLogger(typeof(TransitionToSideALEDOnState));
        /// <summary>
        /// Rebuilt in Enter, so the acquire timeout starts over on every entry to this state, and
        /// Update needs Enter to have run first.
        /// </summary>
        private TimeTracker _lossTrackingTimeTracker;

        public override void Enter()
        {
            _lossTrackingTimeTracker = new TimeTracker { TriggerTime = _stateManager.AmountOfTimeAllowedToAcquireTracking };
            CommunicationManager.SmartStingerManager.SetIRLEDState(IRLEDState_t.IR_LED_SET_A_ON);
            Camera.Instance.EnableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideA));
            Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideB));
            Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideC));
            Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideD));
            _stateManager.SideTransitioningTo = "A";
        }

        public override void Exit()
        {
            _stateManager.SideTransitioningTo = "-";
        }

        public override void Update(MocapFrame frame)
        {
            _stateManager.SmartStingerStateDebug = GetType().Name;

            int smartGunRigidBodyIndex = _stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideA);
            // If the frame has no entry at side A's index, the body is null and the frame is
            // skipped without advancing the timer.
            _stateManager.SmartStingerRigidBody = frame.RigidBodyList.Count > smartGunRigidBodyIndex ? frame.RigidBodyList[smartGunRigidBodyIndex] : null;

            if (_stateManager.SmartStingerRigidBody == null)
            {
                log.Debug("Smartgun rigid body not found in frame.RigidBodyList.");
                return;
            }

            if (_stateManager.SmartStingerRigidBody.Tracked == false)
            {
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);
                // Loss is reported with false while acquiring, unlike the clamp branch below,
                // which passes true.
                _stateManager.HandleSmartgunLostTracking(false);
                _stateManager.PopulateSecondStageAveragers(frame);

                if (_lossTrackingTimeTracker.TimeHasElapsed)
                {
                    _stateManager.StateMachine.SetState(new FindNextBestSideState());
                }
            }
            else // Smartgun RigidBody is tracking
            {
                // With the tracking clamp on, the state stays put and reports lost tracking even
                // though the body is tracked.
                if (!_stateManager.IsTrackingClamp)
                {
                    _lossTrackingTimeTracker.Reset();
                    _stateManager.StateMachine.SetState(new SideALEDOnState());
                }
                else 
                {
                    _stateManager.HandleSmartgunLostTracking(true);
                }
            }
        }
    }
}
