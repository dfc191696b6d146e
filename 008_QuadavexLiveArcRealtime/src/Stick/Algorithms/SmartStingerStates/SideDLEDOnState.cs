using System;
using log4net;
using Quadavex.LiveArc.Realtime.Stick.SmartStinger;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.Utilities;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Shared;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms.SmartStingerStates
{
    /// <summary>
    /// Active-side state for LED set D. Each frame it either computes weld technique from side D or
    /// hands off to a better-facing side, and falls back to searching when tracking stays lost too
    /// long.
    /// </summary>
    public class SideDLEDOnState : SmartStingerState<StickAlgorithmCoordinator>
    {
        internal static readonly ILog log = LogManager.GetLogger(typeof(SideDLEDOnState));
        
        private bool _previousActiveMode = false;
        private TimeTracker _lossTrackingTimeTracker;

        public override void Enter()
        {
            // Remembers the recording mode at entry so Update can notice a mode change while this
            // state stays current.
            _previousActiveMode = _stateManager.IsRecording;

            // The timer starts fresh on every entry, so loss time spent in an earlier state never
            // counts toward this one.
            _lossTrackingTimeTracker = new TimeTracker { TriggerTime = _stateManager.AmountOfTimeAfterLossTrackingBeforeTryingOtherSide };

            log.Debug("SWITCHED TO LED SET: D");
            _stateManager.CurrentSideDebug = "D";
        }

        public override void Exit()
        {
            // Debug fields are reset to "-" only when debug is on, so stale values from this side
            // don't linger in the display after the state leaves.
            if (_stateManager.IsDebugEnabled)
            {
                _stateManager.CurrentSideDebug = "-";
                _stateManager.SideAAngleDeug = "-";
                _stateManager.SideBAngleDebug = "-";
                _stateManager.SideCAngleDebug = "-";
                _stateManager.SideDAngleDebug = "-";
            }
        }

        public override void Update(MocapFrame frame)
        {
            _stateManager.SmartStingerStateDebug = GetType().Name;

            // Only the side D rigid body is read here; the other sides are disabled for tracking
            // while D is active.
            int smartGunRigidBodyIndex = _stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideD);
            // A frame whose list is too short for this index yields null instead of throwing an
            // out-of-range error.
            _stateManager.SmartStingerRigidBody = frame.RigidBodyList.Count > smartGunRigidBodyIndex ? frame.RigidBodyList[smartGunRigidBodyIndex] : null;

            // With no rigid body the frame is skipped outright: the loss timer isn't advanced and
            // the averagers aren't fed.
            if (_stateManager.SmartStingerRigidBody == null)
            {
                log.Debug("TopLEDOnState.Update(): Smartgun rigid body not found in frame.RigidBodyList.");
                return;
            }

            if (_stateManager.SmartStingerRigidBody.Tracked == false)
            {
                // Loss time builds up only across untracked frames; a tracked frame with the clamp
                // off resets it.
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);
                _stateManager.HandleSmartgunLostTracking(true);
                _stateManager.PopulateSecondStageAveragers(frame);

                // It's possible we stayed in this state but changed to recorder
                if (_previousActiveMode != _stateManager.IsRecording)
                {
                    // The other sides are disabled again and D re-enabled whenever the recording
                    // mode flips, so D stays the only side tracked in the new mode.
                    Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideA));
                    Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideB));
                    Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideC));
                    Camera.Instance.EnableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideD));

                    _previousActiveMode = _stateManager.IsRecording;
                }

                if (_stateManager.IsDebugEnabled)
                {
                    // The "NS" suffix marks angles left over from the last tracked frame, since
                    // the statics aren't recomputed while untracked.
                    _stateManager.SideAAngleDeug = SideAAngle.ToString("f2") + "NS";
                    _stateManager.SideBAngleDebug = SideBAngle.ToString("f2") + "NS";
                    _stateManager.SideCAngleDebug = SideCAngle.ToString("f2") + "NS";
                    _stateManager.SideDAngleDebug = SideDAngle.ToString("f2") + "NS";
                    _stateManager.AveAngleA = _stateManager.StingerOutlierDetector.AverageAngle1Value.ToString("f2");
                    _stateManager.AveAngleB = _stateManager.StingerOutlierDetector.AverageAngle2Value.ToString("f2");

                    // Populate Debug variables
                    _stateManager.StingerAngle1OutlierCount = _stateManager.StingerOutlierDetector.Angle1OutlierCountDebug;
                    _stateManager.StingerAngle1OutlierAverage = _stateManager.StingerOutlierDetector.Angle1OutlierAverageDebug;
                    _stateManager.StingerAngle1OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle1OutlierStandardDeviationDebug;
                }

                // Once loss has lasted AmountOfTimeAfterLossTrackingBeforeTryingOtherSide, the
                // side angles are cleared and the search state takes over.
                if (_lossTrackingTimeTracker.TimeHasElapsed)
                {
                    SmartStingerState<StickAlgorithmCoordinator>.ResetSidesABC();
                    _stateManager.StateMachine.SetState(new FindNextBestSideState());
                }
            }
            else // Smartgun RigidBody is tracking
            {
                // Used as a safeguard in-case the tracking clamp is on and the LEDs are forced on.
                // If we are switching from this state to another state after this check, this will allow us to continue on.
                if (!_stateManager.IsTrackingClamp)
                {
                    // Only a tracked frame with the clamp off counts as regained tracking, so only
                    // it restarts the loss timer.
                    _lossTrackingTimeTracker.Reset();

                    // Update all 4 sides quality angles, we are flying high on D so this will tell us if we need to change sides to a new best side,
                    // or stay with side D.
                    SmartStingerState<StickAlgorithmCoordinator>.SideAAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideDCalibration.SideALEDVector,
                        _stateManager.SmartStingerCalibration.SideDCalibration.SideACentroid, _stateManager.SmartStingerRigidBody);
                    // Every angle is measured against side D's calibration because the rigid body
                    // pose comes from side D. A lower angle means that side faces the camera more
                    // squarely.
                    SmartStingerState<StickAlgorithmCoordinator>.SideBAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideDCalibration.SideBLEDVector,
                        _stateManager.SmartStingerCalibration.SideDCalibration.SideBCentroid, _stateManager.SmartStingerRigidBody);
                    SmartStingerState<StickAlgorithmCoordinator>.SideCAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideDCalibration.SideCLEDVector,
                        _stateManager.SmartStingerCalibration.SideDCalibration.SideCCentroid, _stateManager.SmartStingerRigidBody);
                    SmartStingerState<StickAlgorithmCoordinator>.SideDAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideDCalibration.SideDLEDVector,
                        _stateManager.SmartStingerCalibration.SideDCalibration.SideDCentroid, _stateManager.SmartStingerRigidBody);

                    // Stinger Outlier Check for Side A and Side B axis angles.
                    if (_stateManager.StingerOutlierDetector.Update(SideAAngle, SideBAngle))
                    {
                        // An outlier frame is reported as lost tracking and doesn't recompute weld
                        // parameters, but the state stays on side D.
                        _stateManager.IsStingerOutlier = true;

                        if (_stateManager.IsDebugEnabled)
                        {
                            // The "*" suffix marks these angles as outlier frames in the debug
                            // display.
                            _stateManager.SideAAngleDeug = SideAAngle.ToString("f2") + "*";
                            _stateManager.SideBAngleDebug = SideBAngle.ToString("f2") + "*";
                            _stateManager.SideCAngleDebug = SideCAngle.ToString("f2") + "*";
                            _stateManager.SideDAngleDebug = SideDAngle.ToString("f2") + "*";
                            _stateManager.AveAngleA = _stateManager.StingerOutlierDetector.AverageAngle1Value.ToString("f2");
                            _stateManager.AveAngleB = _stateManager.StingerOutlierDetector.AverageAngle2Value.ToString("f2");

                            // Populate Debug variables

                            _stateManager.StingerAngle1OutlierCount = _stateManager.StingerOutlierDetector.Angle1OutlierCountDebug;
                            _stateManager.StingerAngle1OutlierAverage = _stateManager.StingerOutlierDetector.Angle1OutlierAverageDebug;
                            _stateManager.StingerAngle1OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle1OutlierStandardDeviationDebug;
                            _stateManager.StingerAngle2OutlierCount = _stateManager.StingerOutlierDetector.Angle2OutlierCountDebug;
                            _stateManager.StingerAngle2OutlierAverage = _stateManager.StingerOutlierDetector.Angle2OutlierAverageDebug;
                            _stateManager.StingerAngle2OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle2OutlierStandardDeviationDebug;
                        }

                        _stateManager.HandleSmartgunLostTracking(false);
                    }
                    else // No Stinger Outlier
                    {
                        if (_stateManager.IsDebugEnabled)
                        {
                            _stateManager.SideAAngleDeug = SideAAngle.ToString("f2");
                            _stateManager.SideBAngleDebug = SideBAngle.ToString("f2");
                            _stateManager.SideCAngleDebug = SideCAngle.ToString("f2");
                            _stateManager.SideDAngleDebug = SideDAngle.ToString("f2");
                            _stateManager.AveAngleA = _stateManager.StingerOutlierDetector.AverageAngle1Value.ToString("f2");
                            _stateManager.AveAngleB = _stateManager.StingerOutlierDetector.AverageAngle2Value.ToString("f2");

                            // Populate Debug variables

                            _stateManager.StingerAngle1OutlierCount = _stateManager.StingerOutlierDetector.Angle1OutlierCountDebug;
                            _stateManager.StingerAngle1OutlierAverage = _stateManager.StingerOutlierDetector.Angle1OutlierAverageDebug;
                            _stateManager.StingerAngle1OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle1OutlierStandardDeviationDebug;
                            _stateManager.StingerAngle2OutlierCount = _stateManager.StingerOutlierDetector.Angle2OutlierCountDebug;
                            _stateManager.StingerAngle2OutlierAverage = _stateManager.StingerOutlierDetector.Angle2OutlierAverageDebug;
                            _stateManager.StingerAngle2OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle2OutlierStandardDeviationDebug;
                        }

                        // Check Side A
                        bool SideAChangeRequired = (SideDAngle > SideAAngle + _stateManager.AngleHysteresisFactor);
                        // Check Side B                        
                        bool SideBChangeRequired = (SideDAngle > SideBAngle + _stateManager.AngleHysteresisFactor);
                        // Check Side C
                        bool SideCChangeRequired = (SideDAngle > SideCAngle + _stateManager.AngleHysteresisFactor);

                        // We are not flying high on Side D, one of our other sides is better in quality based on the normal vector angle comparison.
                        // Transition to a different LED set.
                        if (SideAChangeRequired || SideBChangeRequired || SideCChangeRequired)
                        {
                            // The frame is still reported and the averagers fed before leaving, so
                            // the switch leaves no gap in their input.
                            _stateManager.HandleSmartgunLostTracking(false);
                            _stateManager.PopulateSecondStageAveragers(frame);

                            // Move to the side that has the lowest angle, meaning it is more facing the camera, therefore better tracking
                            if (SideAAngle < SideBAngle && SideAAngle < SideCAngle)
                            {
                                _stateManager.StateMachine.SetState(new TransitionToSideALEDOnState());
                            }
                            else if (SideBAngle < SideAAngle && SideBAngle < SideCAngle)
                            {
                                _stateManager.StateMachine.SetState(new TransitionToSideBLEDOnState());
                            }
                            else
                            {
                                _stateManager.StateMachine.SetState(new TransitionToSideCLEDOnState());
                            }
                        }
                        else // Calculate Weld Parameters, remain on Side D
                        {
                            // First calculate the weld gun contact point in Camera Space.
                            Vector3 contactTipPositionInCameraSpace = _stateManager.GetStickOrigin(_stateManager.SmartStingerCalibration.SideDCalibration, _stateManager.StickSlotOrientation);

                            // Transform the origin from RigidBody space to Camera Space using the RigidBody matrix.
                            contactTipPositionInCameraSpace = Vector3.Transform(contactTipPositionInCameraSpace, _stateManager.SmartStingerRigidBody.Matrix);
                            // Kept on the state manager because CalculateWeldTechniqueParameters
                            // reads these shared fields rather than taking arguments.
                            _stateManager._contactTipPositionInCameraSpace = contactTipPositionInCameraSpace;

                            // Get the calibration stick axes CameraSpace as a vector.
                            // This is the "stick axis" vector we need for making our calculations.

                            int slotIndexA = 0;
                            int slotIndexB = 0;

                            // Determine which axes make up the plane the stick lies in.
                            if (_stateManager.StickSlotOrientation == StickSlotOrientation.Vertical)
                            {
                                slotIndexA = 1;
                                slotIndexB = 4;
                            }
                            else
                            {
                                slotIndexA = 2;
                                slotIndexB = 3;
                            }

                            // Get the calibration stick end points in RigidBody space.
                            Vector3 calibrationStickEndPointAInRigidBodySpace = _stateManager.GetStickAxis(_stateManager.SmartStingerCalibration.SideDCalibration, slotIndexA);
                            Vector3 calibrationStickEndPointBInRigidBodySpace = _stateManager.GetStickAxis(_stateManager.SmartStingerCalibration.SideDCalibration, slotIndexB);                            

                            // Transform both stick axes into CameraSpace using the RigidBody matrix.
                            calibrationStickEndPointAInRigidBodySpace = Vector3.TransformNormal(calibrationStickEndPointAInRigidBodySpace, _stateManager.SmartStingerRigidBody.Matrix);
                            calibrationStickEndPointBInRigidBodySpace = Vector3.TransformNormal(calibrationStickEndPointBInRigidBodySpace, _stateManager.SmartStingerRigidBody.Matrix);

                            // Normalize the vectors
                            calibrationStickEndPointAInRigidBodySpace = Vector3.Normalize(calibrationStickEndPointAInRigidBodySpace);
                            calibrationStickEndPointBInRigidBodySpace = Vector3.Normalize(calibrationStickEndPointBInRigidBodySpace);

                            // Create two points that are 335mm along the vectors from the CameraSpace stick axes.
                            // These two points are used to evaluate which vector we need to make our calculations from, stick A or stick B.
                            Vector3 stickEndPointA = contactTipPositionInCameraSpace + 335 * calibrationStickEndPointAInRigidBodySpace;
                            Vector3 stickEndPointB = contactTipPositionInCameraSpace + 335 * calibrationStickEndPointBInRigidBodySpace;

                            // Calculate the original starting point from when calibration was performed.
                            Vector3 calibrationStickOrigin = Vector3.MidPoint(_stateManager._calibrationPointA, _stateManager._calibrationPointB);

                            // Find the closest stick axis based on the calibration stick origin.
                            float stickEndPointADistanceToWeldPlane = Vector3.Distance(stickEndPointA, calibrationStickOrigin);
                            float stickEndPointBDistanceToWeldPlane = Vector3.Distance(stickEndPointB, calibrationStickOrigin);

                            // On equal distances the B axis is chosen.
                            if (stickEndPointADistanceToWeldPlane < stickEndPointBDistanceToWeldPlane)
                            {
                                _stateManager._stickAxisInCameraSpaceVector = calibrationStickEndPointAInRigidBodySpace;
                                // StickSlotIndex records which candidate won, using the same
                                // numbering as slotIndexA/slotIndexB above.
                                _stateManager.StickSlotIndex = _stateManager.StickSlotOrientation == StickSlotOrientation.Vertical ? 1 : 2;
                            }
                            else
                            {
                                _stateManager._stickAxisInCameraSpaceVector = calibrationStickEndPointBInRigidBodySpace;
                                _stateManager.StickSlotIndex = _stateManager.StickSlotOrientation == StickSlotOrientation.Vertical ? 4 : 3;
                            }

                            // Now that a stick vector has been chosen, rotate the side D calibrated LED set vector using the RigidBody matrix.
                            // This vector will represent the normal from the Camera to the weld plane.
                            // We will use the vector created from the center of the LEDs and the vector for the stick to form the weld gun plane.
                            // The side vector normal and the stick vector create a plane that we can then use to form an angle between the perpendicular axes
                            // created from the up vector, and right vector.  The angle between these vectors is what we need for the weld technique.
                            _stateManager._sideVector = Vector3.TransformNormal(_stateManager.SmartStingerCalibration.SideDCalibration.SideDLEDVector, _stateManager.SmartStingerRigidBody.Matrix);

                            if (_stateManager.DisregardStingerData()) //Disregard Stinger data if the side normal is too far off the plane of the weldgun axis. 
                            {
                                // Rejected frames are reported as lost tracking, and the averagers
                                // are not fed from this frame.
                                _stateManager.HandleSmartgunLostTracking(true);
                            }
                            else
                            {
                                _stateManager.CalculateWeldTechniqueParameters(frame);           
                                _stateManager.PopulateSecondStageAveragers(frame);
                            }
                        }
                    }
                }
                else
                {
                    // The "TB" suffix marks frames taken while the tracking clamp is on; the
                    // angles shown are from the last unclamped frame.
                    if (_stateManager.IsDebugEnabled)
                    {
                        _stateManager.SideAAngleDeug = SideAAngle.ToString("f2") + "TB";
                        _stateManager.SideBAngleDebug = SideBAngle.ToString("f2") + "TB";
                        _stateManager.SideCAngleDebug = SideCAngle.ToString("f2") + "TB";
                        _stateManager.SideDAngleDebug = SideDAngle.ToString("f2") + "TB";
                        _stateManager.AveAngleA = _stateManager.StingerOutlierDetector.AverageAngle1Value.ToString("f2");
                        _stateManager.AveAngleB = _stateManager.StingerOutlierDetector.AverageAngle2Value.ToString("f2");

                        // Populate Debug variables

                        _stateManager.StingerAngle1OutlierCount = _stateManager.StingerOutlierDetector.Angle1OutlierCountDebug;
                        _stateManager.StingerAngle1OutlierAverage = _stateManager.StingerOutlierDetector.Angle1OutlierAverageDebug;
                        _stateManager.StingerAngle1OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle1OutlierStandardDeviationDebug;
                        _stateManager.StingerAngle2OutlierCount = _stateManager.StingerOutlierDetector.Angle2OutlierCountDebug;
                        _stateManager.StingerAngle2OutlierAverage = _stateManager.StingerOutlierDetector.Angle2OutlierAverageDebug;
                        _stateManager.StingerAngle2OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle2OutlierStandardDeviationDebug;
                    }

                    // While clamped, every tracked frame is treated as lost, and the loss timer is
                    // neither reset nor advanced.
                    _stateManager.HandleSmartgunLostTracking(true);
                }
            }
        }
    }
}
