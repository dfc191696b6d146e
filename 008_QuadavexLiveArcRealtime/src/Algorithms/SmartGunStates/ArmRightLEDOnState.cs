using System;
using Quadavex.LiveArc.Mathematics;
using log4net;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.Smartgun;
using Quadavex.LiveArc.Realtime.Utilities;

namespace Quadavex.LiveArc.Realtime.Algorithms.SmartGunStates
{
    /// <summary>
    /// State for the right marker set, rigid body index 2; it mirrors the left state but after a
    /// timeout while lost it goes to the left-LED transition state.
    /// </summary>
    public class ArmRightLEDOnState : SmartgunState<ArmWeldAlgorithmCoordinator>
    {
        internal static readonly ILog log = LogManager.GetLogger(typeof(ArmRightLEDOnState));

        private bool _previousActiveMode = false;
        private TimeTracker _lossTrackingTimeTracker;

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
            // Index 2 is the right marker set; with fewer bodies the frame is skipped.
            _stateManager._smartGunRigidBody = (frame.RigidBodyList.Count > 2) ? frame.RigidBodyList[2] : null;

            if (_stateManager._smartGunRigidBody == null)
            {
                log.Debug("RightLEDOnState.Update(): Smartgun rigid body not found in frame.RigidBodyList.");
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
                    // Changing the mode while lost reselects only the right rigid body.
                    Camera.Instance.DisableRigidBodyTracking(1);
                    Camera.Instance.DisableRigidBodyTracking(3);
                    Camera.Instance.EnableRigidBodyTracking(2);
                    _previousActiveMode = _stateManager.IsActiveMode;
                }

                if (_lossTrackingTimeTracker.TimeHasElapsed)
                {
                    // When tracking stays lost, left is tried next.
                    _stateManager.StateMachine.SetState(new ArmTransitionToLeftLEDOnState());
                }
            }
            else
            {
                _lossTrackingTimeTracker.Reset();

                // This is for optimizing the LED transition. Angles are calculated between viable transitional states and current.
                // If current angle is greater (bigger number) than hysteresis value, we cause a state change to the appropriate 
                // transitional state, where it runs the algorithm, and then changes the state to the appropriate LED visible state.
                double leftAngleInRadians = _stateManager.CalculateQualityAngle(_stateManager.LeftLEDVectorForRightRigidBody, _stateManager._smartGunRigidBody);
                double rightAngleInRadians = _stateManager.CalculateQualityAngle(_stateManager.RightLEDVectorForRightRigidBody, _stateManager._smartGunRigidBody);
                double topAngleInRadians = _stateManager.CalculateQualityAngle(_stateManager.TopLEDVectorForRightRigidBody, _stateManager._smartGunRigidBody);

                _stateManager._leftAngleDeug = MathHelper.ToDegrees((float)leftAngleInRadians).ToString("f4");
                _stateManager._rightAngleDebug = MathHelper.ToDegrees((float)rightAngleInRadians).ToString("f4");
                _stateManager._topAngleDebug = MathHelper.ToDegrees((float)topAngleInRadians).ToString("f4");
                _stateManager._angleDiffDebug = MathHelper.ToDegrees(((float)leftAngleInRadians) - ((float)rightAngleInRadians)).ToString();

                // Current minus candidate must be more than the hysteresis, so a switch happens
                // only when the candidate is clearly better; left wins over top.
                bool shouldTransitionToLeftLEDVisible = (rightAngleInRadians - leftAngleInRadians > _stateManager.AngleHysteresisFactor);
                bool shouldTransitionToTopLEDVisible = (rightAngleInRadians - topAngleInRadians > _stateManager.AngleHysteresisFactor);

                if (shouldTransitionToLeftLEDVisible)
                {
                    _stateManager.HandleSmartgunLostTracking(false);

                    _stateManager.PopulateSecondStageAveragers(frame);

                    _stateManager.StateMachine.SetState(new ArmTransitionToLeftLEDOnState());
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
                    _stateManager._contactTipPositionInCameraSpace = Vector3.Transform(_stateManager.RightContactTipPosition, _stateManager._smartGunRigidBody.Matrix);

                    // Determine the torch axis vector in camera space.
                    _stateManager._torchAxisInCameraSpaceVector = Vector3.TransformNormal(_stateManager.RightTorchAxisVector, _stateManager._smartGunRigidBody.Matrix);

                    // Determine the smartgun side vector in camera space.
                    _stateManager._sideVector = Vector3.TransformNormal(_stateManager.SideVectorForRightRigidBody, _stateManager._smartGunRigidBody.Matrix);

                    // We still want to check this otherwise when welding and dahflashing at the same time the clamps will throw the adjusted normal off.
                    if (_stateManager._clampRigidBody.Tracked || _stateManager._atLeastOneClampMarkerVisible)
                    {
                        _stateManager.HandleSmartgunLostTracking(true);

                        return;
                    }

                    // Technique values are calculated only when no switch is due and no clamp is
                    // seen.
                    _stateManager.CalculateWeldTechniqueParameters(frame);

                    _stateManager.PopulateSecondStageAveragers(frame);
                }
            }
        }
    }
}
