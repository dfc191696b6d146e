/*
 * Moves the SmartStinger onto LED set C and waits for the camera to acquire side C's rigid body
 * before switching to SideCLEDOnState. On Enter, set C is turned on, camera tracking is enabled
 * for side C alone, and sides A, B and D are disabled. Each frame, side C's body is looked up.
 * While it is untracked, a timer counts toward AmountOfTimeAllowedToAcquireTracking, and when that
 * passes the state machine tries FindNextBestSideState instead.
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
    public class TransitionToSideCLEDOnState : SmartStingerState<StickAlgorithmCoordinator>
    {
        internal static readonly ILog log = LogManager.GetLogger(typeof(TransitionToSideCLEDOnState));
        
        /// <summary>
        /// Set up in Enter, not at construction, so it exists only after Enter and restarts with
        /// every entry.
        /// </summary>
        private TimeTracker _lossTrackingTimeTracker;

        public override void Enter()
        {
            _lossTrackingTimeTracker = new TimeTracker { TriggerTime = _stateManager.AmountOfTimeAllowedToAcquireTracking };
            CommunicationManager.SmartStingerManager.SetIRLEDState(IRLEDState_t.IR_LED_SET_C_ON);
            Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideA));
            Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideB));
            Camera.Instance.EnableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideC));
            Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideD));
            _stateManager.SideTransitioningTo = "C";
        }

        public override void Exit()
        {
            // Clears the side label set in Enter, so it shows "-" once this transition ends either
            // way.
            _stateManager.SideTransitioningTo = "-";
        }

        public override void Update(MocapFrame frame)
        {
            _stateManager.SmartStingerStateDebug = GetType().Name;

            int smartGunRigidBodyIndex = _stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideC);
            // When side C's index is past the end of the frame's rigid body list, this gives null
            // and the frame is skipped.
            _stateManager.SmartStingerRigidBody = frame.RigidBodyList.Count > smartGunRigidBodyIndex ? frame.RigidBodyList[smartGunRigidBodyIndex] : null;

            if (_stateManager.SmartStingerRigidBody == null)
            {
                log.Debug("Smartgun rigid body not found in frame.RigidBodyList.");
                return;
            }

            if (_stateManager.SmartStingerRigidBody.Tracked == false)
            {
                // The timer advances only on untracked frames, so the timeout measures time spent
                // without tracking.
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);
                _stateManager.HandleSmartgunLostTracking(false);
                _stateManager.PopulateSecondStageAveragers(frame);

                if (_lossTrackingTimeTracker.TimeHasElapsed)
                {
                    _stateManager.StateMachine.SetState(new FindNextBestSideState());
                }
            }
            else // Smartgun RigidBody is tracking
            {
                // A clamped body is not accepted as acquired; the state reports loss and stays
                // here.
                if (!_stateManager.IsTrackingClamp)
                {
                    _lossTrackingTimeTracker.Reset();
                    _stateManager.StateMachine.SetState(new SideCLEDOnState());
                }
                else
                {
                    _stateManager.HandleSmartgunLostTracking(true);
                }
            }
        }
    }
}
