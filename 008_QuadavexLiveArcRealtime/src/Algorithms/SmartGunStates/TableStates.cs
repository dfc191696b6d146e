/*
 * Runs a six-state machine that picks which IR LED side of the smart gun (left, right or top) is
 * lit and which camera rigid body index (0, 1 or 2) is tracked, with all shared results written
 * onto the TableWeldAlgorithmCoordinator held in _stateManager. Each transition state lights its
 * LED and enables only its own rigid body in Enter. On its first tracked frame it switches to the
 * matching steady state, or on timeout it moves to another transition in the cycle
 * left→top→right→left. Steady states compare per-side quality angles every frame and hand over to
 * another side's transition when hysteresis rules fire. Otherwise they compute camera-space tip,
 * torch axis and side vectors for CalculateWeldTechniqueParameters.
 */
using System.Diagnostics;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Shared.Devices;
using CommonEventData.EventData;
using Quadavex.LiveArc.Realtime.Smartgun;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.DataTransferObjects;
using log4net;

namespace Quadavex.LiveArc.Realtime.Algorithms.SmartGunStates
{
    /// <summary>
    /// Steady state for the left LED side; reads rigid body index 0 and leaves for the right or top
    /// transition when the angle rules below fire.
    /// </summary>
    public class TableLeftLEDOnState : SmartgunState<TableWeldAlgorithmCoordinator>
    {
        internal static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TableLeftLEDOnState));
        /// <summary>
        /// Snapshot of IsActiveMode from Enter; while tracking is lost, a change in the mode makes
        /// Update reissue the camera rigid-body selection once and then store the new value.
        /// </summary>
        bool _previousActiveMode = false;

        /// <summary>
        /// Created fresh in each Enter with TriggerTime set to
        /// AmountOfTimeAfterLossTrackingBeforeTryingOtherSide; fed timestamps only on untracked
        /// frames and reset on every tracked frame.
        /// </summary>
        Utilities.TimeTracker _lossTrackingTimeTracker;

        /// <summary>
        /// Update dereferences the tracker built here, so it relies on Enter having run first for
        /// this instance.
        /// </summary>
        public override void Enter()
        {
            _previousActiveMode = _stateManager.IsActiveMode;

            _lossTrackingTimeTracker = new Utilities.TimeTracker { TriggerTime = _stateManager.AmountOfTimeAfterLossTrackingBeforeTryingOtherSide };
        }

        public override void Exit()
        {
        }

        public override void Update(MocapFrame frame)
        {
            _stateManager.AppendDebugLine("Smartgun State Is", GetType().Name);

            // Index 0 is the left-side rigid body; an empty list yields null rather than an index
            // exception.
            _stateManager._smartGunRigidBody = frame.RigidBodyList.Count > 0 ? frame.RigidBodyList[0] : null;

            // Bail out if we don't have a rigid body.
            if (_stateManager._smartGunRigidBody == null) 
            {
                // A missing rigid body returns before the tracker, lost-tracking handling or
                // averagers run, so such frames do not count toward the timeout.
                log.Debug("LeftLEDOnState.Update(): Smartgun rigid body not found in frame.RigidBodyList.");
                return;
            }

            // Lost tracking.
            if (_stateManager._smartGunRigidBody.Tracked == false)
            {
                // Untracked frames feed the frame's normalized timestamp into the tracker, which
                // drives the TimeHasElapsed check below.
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);

                // Lost-tracking handling and the second-stage averagers still run on untracked
                // frames, so the averagers get one call per frame with a body present.
                _stateManager.HandleSmartgunLostTracking(false);

                _stateManager.PopulateSecondStageAveragers(frame);

                // If the active mode changed while tracking is lost, the camera selection is
                // reapplied so only rigid body 0 stays enabled.
                if (_previousActiveMode != _stateManager.IsActiveMode)
                {
                    // Re-enable tracking on other side.
                    Camera.Instance.DisableRigidBodyTracking(1);
                    Camera.Instance.DisableRigidBodyTracking(2);
                    Camera.Instance.EnableRigidBodyTracking(0);

                    _previousActiveMode = _stateManager.IsActiveMode;
                }

                // After the loss time passes without a tracked frame, the machine tries the top
                // side next.
                if (_lossTrackingTimeTracker.TimeHasElapsed == true)
                {
                    _stateManager.StateMachine.SetState(new TableTransitionToTopLEDOnState());
                }
            }
            else
            {
                // Any tracked frame restarts the loss timer.
                _lossTrackingTimeTracker.Reset();

                // Get the quality angles.
                double leftQualityAngle = _stateManager.CalculateQualityAngle(_stateManager.LeftLEDVectorForLeftRigidBody, _stateManager._smartGunRigidBody);
                // All three angles are measured on the same left rigid body, each against that
                // body's own vector for one LED side.
                double rightQualityAngle = _stateManager.CalculateQualityAngle(_stateManager.RightLEDVectorForLeftRigidBody, _stateManager._smartGunRigidBody);
                double topQualityAngle = _stateManager.CalculateQualityAngle(_stateManager.TopLEDVectorForLeftRigidBody, _stateManager._smartGunRigidBody);

                // Debug strings hold the angles in degrees to four decimals; the difference is
                // left minus right, for example 0.5 rad minus 0.3 rad gives about 11.459 degrees.
                _stateManager._leftAngleDeug = MathHelper.ToDegrees((float)leftQualityAngle).ToString("f4");
                _stateManager._rightAngleDebug = MathHelper.ToDegrees((float)rightQualityAngle).ToString("f4");
                _stateManager._topAngleDebug = MathHelper.ToDegrees((float)topQualityAngle).ToString("f4");
                _stateManager._angleDiffDebug = MathHelper.ToDegrees((float)leftQualityAngle - (float)rightQualityAngle).ToString();

                // Check left against right.
                bool leftTopRight = (leftQualityAngle - rightQualityAngle) > _stateManager.AngleHysteresisFactor;
                // Check left against top.
                bool leftRightTop = (leftQualityAngle - topQualityAngle) > _stateManager.AngleHysteresisFactor;
                // Check top angle threshold.
                bool outsideTop = topQualityAngle < (_stateManager.TopAngleThreshold - _stateManager.AngleHysteresisFactor);

                // The top-threshold test wins over the pairwise tests. With TopAngleThreshold 0.5
                // and hysteresis 0.1, a top angle of 0.35 is below 0.4 and forces the top
                // transition whatever left and right are.
                if (outsideTop == true)
                {
                    // Every hand-over runs lost-tracking handling and the averagers before
                    // SetState and then returns, so that frame gets no weld technique calculation.
                    _stateManager.HandleSmartgunLostTracking(false);
                    _stateManager.PopulateSecondStageAveragers(frame);
                    _stateManager.StateMachine.SetState(new TableTransitionToTopLEDOnState());
                    return;
                }
                else if (leftRightTop == true && leftTopRight == false)
                {
                    _stateManager.HandleSmartgunLostTracking(false);
                    _stateManager.PopulateSecondStageAveragers(frame);
                    _stateManager.StateMachine.SetState(new TableTransitionToTopLEDOnState());
                    return;
                }
                else if (leftTopRight == true && leftRightTop == false)
                {
                    _stateManager.HandleSmartgunLostTracking(false);
                    _stateManager.PopulateSecondStageAveragers(frame);
                    _stateManager.StateMachine.SetState(new TableTransitionToRightLEDOnState());
                    return;
                }
                else if (leftRightTop == true && leftTopRight == true)
                {
                    // When left exceeds both, the smaller of top and right is chosen; a tie goes
                    // to top.
                    if (topQualityAngle <= rightQualityAngle)
                    {
                        _stateManager.HandleSmartgunLostTracking(false);
                        _stateManager.PopulateSecondStageAveragers(frame);
                        _stateManager.StateMachine.SetState(new TableTransitionToTopLEDOnState());
                        return;
                    }
                    else
                    {
                        _stateManager.HandleSmartgunLostTracking(false);
                        _stateManager.PopulateSecondStageAveragers(frame);
                        _stateManager.StateMachine.SetState(new TableTransitionToRightLEDOnState());
                        return;
                    }
                }
                else
                {
                    // No hand-over: the contact tip is transformed as a point, including the rigid
                    // body's translation, while the torch axis and side vector use
                    // TransformNormal, which applies only the rotation part.
                    _stateManager._contactTipPositionInCameraSpace = Vector3.Transform(_stateManager.LeftContactTipPosition, _stateManager._smartGunRigidBody.Matrix);
                    //Transform by rigid body.
                    _stateManager._torchAxisInCameraSpaceVector = Vector3.TransformNormal(_stateManager.LeftTorchAxisVector, _stateManager._smartGunRigidBody.Matrix);
                    _stateManager._sideVector = Vector3.TransformNormal(_stateManager.SideVectorForLeftRigidBody, _stateManager._smartGunRigidBody.Matrix);

                    // The three camera-space fields are assigned just above, before this call.
                    _stateManager.CalculateWeldTechniqueParameters(frame);

                    _stateManager.PopulateSecondStageAveragers(frame);
                }
            }
        }
    }

    /// <summary>
    /// Steady state for the right LED side; mirrors the left state with rigid body index 1 and
    /// sends timeouts and right-to-left hand-overs to the left transition.
    /// </summary>
    public class TableRightLEDOnState : SmartgunState<TableWeldAlgorithmCoordinator>
    {
        internal static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TableRightLEDOnState));
        bool _previousActiveMode = false;

        Utilities.TimeTracker _lossTrackingTimeTracker;

        public override void Enter()
        {
            _previousActiveMode = _stateManager.IsActiveMode;

            _lossTrackingTimeTracker = new Utilities.TimeTracker { TriggerTime = _stateManager.AmountOfTimeAfterLossTrackingBeforeTryingOtherSide };
        }

        public override void Exit()
        {
        }

        public override void Update(MocapFrame frame)
        {
            _stateManager.AppendDebugLine("Smartgun State Is", GetType().Name);

            // Index 1 needs at least two list entries; a shorter list yields null and the early
            // return below.
            _stateManager._smartGunRigidBody = frame.RigidBodyList.Count > 1 ? frame.RigidBodyList[1] : null;

            if (_stateManager._smartGunRigidBody == null)
            {
                log.Debug("RightLEDOnState.Update(): Smartgun rigid body not found in frame.RigidBodyList.");
                return;
            }

            // Lost tracking.
            if (_stateManager._smartGunRigidBody.Tracked == false)
            {
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);

                _stateManager.HandleSmartgunLostTracking(false);

                _stateManager.PopulateSecondStageAveragers(frame);

                // A mode change while lost reapplies the selection so only rigid body 1 stays
                // enabled.
                if (_previousActiveMode != _stateManager.IsActiveMode)
                {
                    // Re-enable tracking on other side.
                    Camera.Instance.DisableRigidBodyTracking(0);
                    Camera.Instance.DisableRigidBodyTracking(2);
                    Camera.Instance.EnableRigidBodyTracking(1);

                    _previousActiveMode = _stateManager.IsActiveMode;
                }

                // The loss timeout here tries the left side next.
                if (_lossTrackingTimeTracker.TimeHasElapsed == true)
                {
                    _stateManager.StateMachine.SetState(new TableTransitionToLeftLEDOnState());
                }
            }
            else
            {
                _lossTrackingTimeTracker.Reset();

                // Get the quality angles.
                double leftQualityAngle = _stateManager.CalculateQualityAngle(_stateManager.LeftLEDVectorForRightRigidBody, _stateManager._smartGunRigidBody);
                // Angles use the right rigid body's per-LED vectors; right is the reference side
                // in the comparisons below.
                double rightQualityAngle = _stateManager.CalculateQualityAngle(_stateManager.RightLEDVectorForRightRigidBody, _stateManager._smartGunRigidBody);
                double topQualityAngle = _stateManager.CalculateQualityAngle(_stateManager.TopLEDVectorForRightRigidBody, _stateManager._smartGunRigidBody);

                _stateManager._leftAngleDeug = MathHelper.ToDegrees((float)leftQualityAngle).ToString("f4");
                _stateManager._rightAngleDebug = MathHelper.ToDegrees((float)rightQualityAngle).ToString("f4");
                _stateManager._topAngleDebug = MathHelper.ToDegrees((float)topQualityAngle).ToString("f4");
                _stateManager._angleDiffDebug = MathHelper.ToDegrees((float)leftQualityAngle - (float)rightQualityAngle).ToString();

                // Check right against left
                bool rightTopLeft = (rightQualityAngle - leftQualityAngle) > _stateManager.AngleHysteresisFactor;
                //// Check right against top
                bool rightLeftTop = (rightQualityAngle - topQualityAngle) > _stateManager.AngleHysteresisFactor;
                //// Check top angle threshold.
                bool outsideTop = topQualityAngle < (_stateManager.TopAngleThreshold - _stateManager.AngleHysteresisFactor);

                // Same order as the left state: the top-threshold test, then right exceeding only
                // top, then right exceeding only left, then both.
                if (outsideTop == true)
                {
                    _stateManager.HandleSmartgunLostTracking(false);
                    _stateManager.PopulateSecondStageAveragers(frame);
                    _stateManager.StateMachine.SetState(new TableTransitionToTopLEDOnState());
                    return;
                }
                else if (rightLeftTop == true && rightTopLeft == false)
                {
                    _stateManager.HandleSmartgunLostTracking(false);
                    _stateManager.PopulateSecondStageAveragers(frame);
                    _stateManager.StateMachine.SetState(new TableTransitionToTopLEDOnState());
                    return;
                }
                else if (rightTopLeft == true && rightLeftTop == false)
                {
                    _stateManager.HandleSmartgunLostTracking(false);
                    _stateManager.PopulateSecondStageAveragers(frame);
                    _stateManager.StateMachine.SetState(new TableTransitionToLeftLEDOnState());
                    return;
                }
                else if (rightLeftTop == true && rightTopLeft == true)
                {
                    // When right exceeds both by the hysteresis, the smaller of top and left wins;
                    // a tie goes to top.
                    if (topQualityAngle <= leftQualityAngle)
                    {
                        _stateManager.HandleSmartgunLostTracking(false);
                        _stateManager.PopulateSecondStageAveragers(frame);
                        _stateManager.StateMachine.SetState(new TableTransitionToTopLEDOnState());
                        return;
                    }
                    else
                    {
                        _stateManager.HandleSmartgunLostTracking(false);
                        _stateManager.PopulateSecondStageAveragers(frame);
                        _stateManager.StateMachine.SetState(new TableTransitionToLeftLEDOnState());
                        return;
                    }
                }
                else
                {
                    // The right-side tip, torch axis and side vectors feed the same coordinator
                    // fields that the left and top states write.
                    _stateManager._contactTipPositionInCameraSpace = Vector3.Transform(_stateManager.RightContactTipPosition, _stateManager._smartGunRigidBody.Matrix);

                    // Transform by rigid body.
                    _stateManager._torchAxisInCameraSpaceVector = Vector3.TransformNormal(_stateManager.RightTorchAxisVector, _stateManager._smartGunRigidBody.Matrix);
                    _stateManager._sideVector = Vector3.TransformNormal(_stateManager.SideVectorForRightRigidBody, _stateManager._smartGunRigidBody.Matrix);

                    _stateManager.CalculateWeldTechniqueParameters(frame);

                    _stateManager.PopulateSecondStageAveragers(frame);
                }
            }
        }
    }

    /// <summary>
    /// Steady state for the top LED side using rigid body index 2; lost tracking times out to the
    /// right transition, and leaving it needs the top angle at or above TopAngleThreshold.
    /// </summary>
    public class TableTopLEDOnState : SmartgunState<TableWeldAlgorithmCoordinator>
    {
        internal static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TableTopLEDOnState));
        bool _previousActiveMode = false;

        Utilities.TimeTracker _lossTrackingTimeTracker;

        public override void Enter()
        {
            _previousActiveMode = _stateManager.IsActiveMode;

            _lossTrackingTimeTracker = new Utilities.TimeTracker { TriggerTime = _stateManager.AmountOfTimeAfterLossTrackingBeforeTryingOtherSide };
        }

        public override void Exit()
        {
        }

        public override void Update(MocapFrame frame)
        {
            _stateManager.AppendDebugLine("Smartgun State Is", GetType().Name);

            // Index 2 needs at least three list entries; fewer yields null.
            _stateManager._smartGunRigidBody = frame.RigidBodyList.Count > 2 ? frame.RigidBodyList[2] : null;

            // Lost tracking.
            if (_stateManager._smartGunRigidBody == null)
            {
                log.Debug("TopLEDOnState.Update(): Smartgun rigid body not found in frame.RigidBodyList.");
                return;
            }

            // Unlike the side states, this lost-tracking branch ends with an explicit return.
            if (_stateManager._smartGunRigidBody.Tracked == false)
            {
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);

                _stateManager.HandleSmartgunLostTracking(false);

                _stateManager.PopulateSecondStageAveragers(frame);

                if (_previousActiveMode != _stateManager.IsActiveMode)
                {
                    // Re-enable tracking on other side.
                    Camera.Instance.DisableRigidBodyTracking(0);
                    Camera.Instance.DisableRigidBodyTracking(1);
                    // Only rigid body 2 stays enabled after a mode change while lost.
                    Camera.Instance.EnableRigidBodyTracking(2);

                    _previousActiveMode = _stateManager.IsActiveMode;
                }

                if (_lossTrackingTimeTracker.TimeHasElapsed == true)
                {
                    // The top side's loss timeout moves on to the right side.
                    _stateManager.StateMachine.SetState(new TableTransitionToRightLEDOnState());
                }

                return;
            }
            else
            {
                _lossTrackingTimeTracker.Reset();

                // Get the quality angles.
                double leftQualityAngle = _stateManager.CalculateQualityAngle(_stateManager.LeftLEDVectorForTopRigidBody, _stateManager._smartGunRigidBody);
                double rightQualityAngle = _stateManager.CalculateQualityAngle(_stateManager.RightLEDVectorForTopRigidBody, _stateManager._smartGunRigidBody);
                // Angles come from the top rigid body's per-LED vectors.
                double topQualityAngle = _stateManager.CalculateQualityAngle(_stateManager.TopLEDVectorForTopRigidBody, _stateManager._smartGunRigidBody);

                _stateManager._leftAngleDeug = MathHelper.ToDegrees((float)leftQualityAngle).ToString("f4");
                _stateManager._rightAngleDebug = MathHelper.ToDegrees((float)rightQualityAngle).ToString("f4");
                _stateManager._topAngleDebug = MathHelper.ToDegrees((float)topQualityAngle).ToString("f4");
                _stateManager._angleDiffDebug = MathHelper.ToDegrees((float)leftQualityAngle - (float)rightQualityAngle).ToString();

                // Each flag is true when top exceeds that side's angle by more than
                // AngleHysteresisFactor.
                bool topLeftPastHysteresis = (topQualityAngle - leftQualityAngle) > _stateManager.AngleHysteresisFactor;
                bool topRightPastHysteresis = (topQualityAngle - rightQualityAngle) > _stateManager.AngleHysteresisFactor;

                // Side states enter top below TopAngleThreshold minus hysteresis, while this state
                // leaves only at or above TopAngleThreshold, leaving a band of one hysteresis
                // width. Example with threshold 0.5 and hysteresis 0.1: top 0.7, left 0.65, right
                // 0.3 gives only the right flag, so the right side is chosen.
                if (topQualityAngle >= _stateManager.TopAngleThreshold && (topLeftPastHysteresis || topRightPastHysteresis))
                {
                    // Left is preferred whenever its flag holds, even if the right angle is
                    // smaller.
                    if (topLeftPastHysteresis)
                    {
                        _stateManager.HandleSmartgunLostTracking(false);
                        _stateManager.PopulateSecondStageAveragers(frame);
                        _stateManager.StateMachine.SetState(new TableTransitionToLeftLEDOnState());
                        return;
                    }
                    else
                    {
                        _stateManager.HandleSmartgunLostTracking(false);
                        _stateManager.PopulateSecondStageAveragers(frame);
                        _stateManager.StateMachine.SetState(new TableTransitionToRightLEDOnState());
                        return;
                    }
                }
                else
                {
                    // The top-side tip, torch axis and side vectors are computed as in the side
                    // states before the weld calculation and averagers.
                    _stateManager._contactTipPositionInCameraSpace = Vector3.Transform(_stateManager.TopContactTipPosition, _stateManager._smartGunRigidBody.Matrix);
                    // Transform by rigid body.
                    _stateManager._torchAxisInCameraSpaceVector = Vector3.TransformNormal(_stateManager.TopTorchAxisVector, _stateManager._smartGunRigidBody.Matrix);
                    _stateManager._sideVector = Vector3.TransformNormal(_stateManager.SideVectorForTopRigidBody, _stateManager._smartGunRigidBody.Matrix);

                    _stateManager.CalculateWeldTechniqueParameters(frame);

                    _stateManager.PopulateSecondStageAveragers(frame);
                }
            }
        }
    }

    /// <summary>
    /// Transition that lights the left LED and waits for rigid body 0 to be tracked; its timer uses
    /// AmountOfTimeAllowedToAcquireTracking rather than the steady states' loss time.
    /// </summary>
    public class TableTransitionToLeftLEDOnState : SmartgunState<TableWeldAlgorithmCoordinator>
    {
        internal static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TableTransitionToLeftLEDOnState));
        Utilities.TimeTracker _lossTrackingTimeTracker;

        public override void Enter()
        {
            _lossTrackingTimeTracker = new Utilities.TimeTracker { TriggerTime = _stateManager.AmountOfTimeAllowedToAcquireTracking };

            // The LED command is sent before the camera is switched to rigid body 0.
            CommunicationManager.SmartGunManager.SetIRLEDState(CommonEventData.EventData.IRLEDState_t.eIRLEDStateLeft);

            Camera.Instance.DisableRigidBodyTracking(1);
            Camera.Instance.DisableRigidBodyTracking(2);
            Camera.Instance.EnableRigidBodyTracking(0);
        }

        public override void Exit()
        {
        }

        public override void Update(MocapFrame frame)
        {
            _stateManager.AppendDebugLine("Smartgun State Is", GetType().Name);

            // Same index-0 lookup as the left steady state, so both states read the same rigid
            // body.
            _stateManager._smartGunRigidBody = frame.RigidBodyList.Count > 0 ? frame.RigidBodyList[0] : null;

            if (_stateManager._smartGunRigidBody == null)
            {
                log.Debug("TransitionToLeftLEDOnState.Update(): Smartgun rigid body not found in frame.RigidBodyList.");
                return;
            }

            // This branch has no active-mode check; the camera selection is set only once, in
            // Enter.
            if (_stateManager._smartGunRigidBody.Tracked == false)
            {
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);

                _stateManager.HandleSmartgunLostTracking(false);

                _stateManager.PopulateSecondStageAveragers(frame);

                // Failing to acquire left tracking in time moves on to the top transition.
                if (_lossTrackingTimeTracker.TimeHasElapsed == true)
                {
                    _stateManager.StateMachine.SetState(new TableTransitionToTopLEDOnState());
                }
            }
            else
            {
                _lossTrackingTimeTracker.Reset();

                // The first tracked frame goes straight to the steady state, whose Enter builds
                // its own loss timer.
                _stateManager.StateMachine.SetState(new TableLeftLEDOnState());
            }
        }
    }

    /// <summary>
    /// Transition for the right side: right LED, rigid body 1, timeout to the left transition.
    /// </summary>
    public class TableTransitionToRightLEDOnState : SmartgunState<TableWeldAlgorithmCoordinator>
    {
        internal static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TableTransitionToRightLEDOnState));
        Utilities.TimeTracker _lossTrackingTimeTracker;

        public override void Enter()
        {
            _lossTrackingTimeTracker = new Utilities.TimeTracker { TriggerTime = _stateManager.AmountOfTimeAllowedToAcquireTracking };

            CommunicationManager.SmartGunManager.SetIRLEDState(CommonEventData.EventData.IRLEDState_t.eIRLEDStateRight);

            Camera.Instance.DisableRigidBodyTracking(0);
            Camera.Instance.DisableRigidBodyTracking(2);
            Camera.Instance.EnableRigidBodyTracking(1);
        }

        public override void Exit()
        {
        }

        public override void Update(MocapFrame frame)
        {
            _stateManager.AppendDebugLine("Smartgun State Is", GetType().Name);

            // Index 1 needs at least two entries, as in the right steady state.
            _stateManager._smartGunRigidBody = frame.RigidBodyList.Count > 1 ? frame.RigidBodyList[1] : null;

            if (_stateManager._smartGunRigidBody == null) 
            {
                log.Debug("TransitionToRightLEDOnState.Update(): Smartgun rigid body not found in frame.RigidBodyList.");
                return;
            }

            if (_stateManager._smartGunRigidBody.Tracked == false)
            {
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);

                _stateManager.HandleSmartgunLostTracking(false);

                _stateManager.PopulateSecondStageAveragers(frame);

                if (_lossTrackingTimeTracker.TimeHasElapsed == true)
                {
                    // Failing to acquire right tracking in time moves on to the left transition.
                    _stateManager.StateMachine.SetState(new TableTransitionToLeftLEDOnState());
                }
            }
            else
            {
                _lossTrackingTimeTracker.Reset();

                // The first tracked frame hands over to the right steady state.
                _stateManager.StateMachine.SetState(new TableRightLEDOnState());
            }
        }
    }

    /// <summary>
    /// Transition for the top side: top LED, rigid body 2, timeout to the right transition.
    /// </summary>
    public class TableTransitionToTopLEDOnState : SmartgunState<TableWeldAlgorithmCoordinator>
    {
        internal static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(TableTransitionToTopLEDOnState));
        Utilities.TimeTracker _lossTrackingTimeTracker;

        public override void Enter()
        {
            _lossTrackingTimeTracker = new Utilities.TimeTracker { TriggerTime = _stateManager.AmountOfTimeAllowedToAcquireTracking };

            CommunicationManager.SmartGunManager.SetIRLEDState(CommonEventData.EventData.IRLEDState_t.eIRLEDStateTop);

            Camera.Instance.DisableRigidBodyTracking(0);
            Camera.Instance.DisableRigidBodyTracking(1);
            Camera.Instance.EnableRigidBodyTracking(2);
        }

        public override void Exit()
        {
        }

        public override void Update(MocapFrame frame)
        {
            _stateManager.AppendDebugLine("Smartgun State Is", GetType().Name);

            // Index 2 needs at least three entries.
            _stateManager._smartGunRigidBody = frame.RigidBodyList.Count > 2 ? frame.RigidBodyList[2] : null;

            if (_stateManager._smartGunRigidBody == null)
            {
                log.Debug("TransitionToTopLEDOnState.Update(): Smartgun rigid body not found in frame.RigidBodyList.");
                return;
            }

            if (_stateManager._smartGunRigidBody.Tracked == false)
            {
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);

                _stateManager.HandleSmartgunLostTracking(false);

                _stateManager.PopulateSecondStageAveragers(frame);

                if (_lossTrackingTimeTracker.TimeHasElapsed == true)
                {
                    // Failing to acquire top tracking in time moves on to the right transition,
                    // closing the cycle left→top→right→left.
                    _stateManager.StateMachine.SetState(new TableTransitionToRightLEDOnState());
                }
            }
            else
            {
                _lossTrackingTimeTracker.Reset();

                // The first tracked frame hands over to the top steady state.
                _stateManager.StateMachine.SetState(new TableTopLEDOnState());
            }
        }
    }
}
