using Quadavex.LiveArc.Mathematics;
using System;
using log4net;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.Smartgun;
using Quadavex.LiveArc.Realtime.Utilities;

namespace Quadavex.LiveArc.Realtime.Algorithms.SmartGunStates
{
    /// <summary>
    /// State for the left marker set, rigid body index 1. It switches to another LED when that one
    /// has a clearly better quality angle, and after a timeout while lost it moves to the top-LED
    /// transition state.
    /// </summary>
    public class ArmLeftLEDOnState : SmartgunState<ArmWeldAlgorithmCoordinator>
    {
        internal static readonly ILog log = LogManager.GetLogger(typeof(ArmLeftLEDOnState));

        private bool _previousActiveMode = false;
        /// <summary>
        /// Counts time spent untracked; it is reset on any tracked frame, so only an unbroken loss
        /// reaches TriggerTime.
        /// </summary>
        private TimeTracker _lossTrackingTimeTracker;

        #region SmartgunState Brokerage

        public override void Enter()
        {
            _previousActiveMode = _stateManager.IsActiveMode;
            _lossTrackingTimeTracker = new TimeTracker
            {
                TriggerTime = _stateManager.AmountOfTimeAfterLossTrackingBeforeTryingOtherSide,
            };
        }

        public override void Exit()
        {
        }

        public override void Update(MocapFrame frame)
        {
            // Set the the rigid body in the algorithm coordinator based on current LED which was determined by the visibility of the prongs, or
            // rigid bodies.
            _stateManager._smartGunStateDebug = GetType().Name;
            // Index 1 is the left marker set; if the frame has too few bodies the reference is
            // null and the frame is skipped.
            _stateManager._smartGunRigidBody = (frame.RigidBodyList.Count > 1) ? frame.RigidBodyList[1] : null;

            if (_stateManager._smartGunRigidBody == null)
            {
                log.Debug("LeftLEDOnState.Update(): Smartgun rigid body not found in frame.RigidBodyList.");
                return;
            }
            
            if (!_stateManager._smartGunRigidBody.Tracked)
            {
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);
                _stateManager.HandleSmartgunLostTracking(true);

                // This is required to set up the next state's averagers in case we are lost the track for a while.
                _stateManager.PopulateSecondStageAveragers(frame);

                // This is a hacky way to allow the Joint Type and Side to change independently. the visibile RB changes based on joint type and side and we don't
                // want to lose tracking. We didn't want to add the overhead of adding states to pick which set of RB's to look for.
                if (_previousActiveMode != _stateManager.IsActiveMode)
                {
                    // Changing the active mode while lost reselects the left rigid body, since the
                    // visible body depends on joint type and side.
                    Camera.Instance.DisableRigidBodyTracking(2);
                    Camera.Instance.DisableRigidBodyTracking(3);
                    Camera.Instance.EnableRigidBodyTracking(1);
                    _previousActiveMode = _stateManager.IsActiveMode;
                }

                // After a long enough loss it tries the top LED next.
                if (_lossTrackingTimeTracker.TimeHasElapsed)
                {
                    _stateManager.StateMachine.SetState(new ArmTransitionToTopLEDOnState());
                }
            }
            else
            {
                _lossTrackingTimeTracker.Reset();

                // This is for optimizing the LED transition. Angles are calculated between viable transitional states and current.
                // If current angle is greater (bigger number) than hysteresis value, we cause a state change to the appropriate 
                // transitional state, where it runs the algorithm, and then changes the state to the appropriate LED visible state.
                double leftAngleInRadians = _stateManager.CalculateQualityAngle(_stateManager.LeftLEDVectorForLeftRigidBody, _stateManager._smartGunRigidBody);
                double rightAngleInRadians = _stateManager.CalculateQualityAngle(_stateManager.RightLEDVectorForLeftRigidBody, _stateManager._smartGunRigidBody);
                double topAngleInRadians = _stateManager.CalculateQualityAngle(_stateManager.TopLEDVectorForLeftRigidBody, _stateManager._smartGunRigidBody);

                _stateManager._leftAngleDeug = MathHelper.ToDegrees((float)leftAngleInRadians).ToString("f4");
                _stateManager._rightAngleDebug = MathHelper.ToDegrees((float)rightAngleInRadians).ToString("f4");
                _stateManager._topAngleDebug = MathHelper.ToDegrees((float)topAngleInRadians).ToString("f4");
                _stateManager._angleDiffDebug = MathHelper.ToDegrees(((float)leftAngleInRadians) - ((float)rightAngleInRadians)).ToString();

                // A switch needs the other angle to be smaller by more than AngleHysteresisFactor,
                // which stops the LEDs from swapping back and forth near a tie. Right is checked
                // before top.
                bool shouldTransitionToRightLEDVisible = (leftAngleInRadians - rightAngleInRadians > _stateManager.AngleHysteresisFactor);
                bool shouldTransitionToTopLEDVisible = (leftAngleInRadians - topAngleInRadians > _stateManager.AngleHysteresisFactor);

                if (shouldTransitionToRightLEDVisible)
                {
                    // Notice that there is a method/call to determine if CTWD is acceptable outside of this function that is separate.
                    _stateManager.HandleSmartgunLostTracking(false);

                    _stateManager.PopulateSecondStageAveragers(frame);

                    _stateManager.StateMachine.SetState(new ArmTransitionToRightLEDOnState());
                }
                else if (shouldTransitionToTopLEDVisible)
                {
                    _stateManager.HandleSmartgunLostTracking(false);

                    _stateManager.PopulateSecondStageAveragers(frame);

                    _stateManager.StateMachine.SetState(new ArmTransitionToTopLEDOnState());
                }
                else
                {
                    // Determine the position of the contact tip in camera space, we'll need this data later, after the
                    // smartgun transitions states.
                    _stateManager._contactTipPositionInCameraSpace = Vector3.Transform(_stateManager.LeftContactTipPosition, _stateManager._smartGunRigidBody.Matrix);

                    // Determine the torch axis vector in camera space.
                    _stateManager._torchAxisInCameraSpaceVector = Vector3.TransformNormal(_stateManager.LeftTorchAxisVector, _stateManager._smartGunRigidBody.Matrix);

                    // Determine the smartgun side vector in camera space.
                    _stateManager._sideVector = Vector3.TransformNormal(_stateManager.SideVectorForLeftRigidBody, _stateManager._smartGunRigidBody.Matrix);

                    // Any clamp that is seen is treated as lost tracking and no technique values
                    // are calculated or averaged for this frame.
                    if (_stateManager._clampRigidBody.Tracked || _stateManager._atLeastOneClampMarkerVisible)
                    {
                        _stateManager.HandleSmartgunLostTracking(true);
                        return;
                    }

                    _stateManager.CalculateWeldTechniqueParameters(frame);

                    _stateManager.PopulateSecondStageAveragers(frame);
                }
            }
        }

        #endregion
    }
}
