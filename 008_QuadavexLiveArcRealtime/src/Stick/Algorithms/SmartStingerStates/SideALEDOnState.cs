/*
 * Runs once per mocap frame while side A's LEDs are the active set, reading side A's rigid body
 * from the frame and driving the shared coordinator in `_stateManager`. If the body is present but
 * untracked, a timer runs, and once it reaches the configured loss time the state hands off to
 * `FindNextBestSideState`. If the body is tracked and `IsTrackingClamp` is false, quality angles
 * for all four sides are computed. An outlier frame is dropped, and a side that beats A by more
 * than the hysteresis triggers a transition state. Otherwise the contact tip, stick axis, slot
 * index and side vector are written back to the coordinator and weld technique parameters are
 * calculated.
 */
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.HardwareIntegration;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.Stick.SmartStinger;
using Quadavex.LiveArc.Realtime.Utilities;
using Quadavex.LiveArc.Shared;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms.SmartStingerStates
{
    /// <summary>
    /// The smartgun has been placed in the camera's ROI and SideA is the best side to use for tracking
    /// </summary>
    public class SideALEDOnState : SmartStingerState<StickAlgorithmCoordinator>
    {
        internal static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SideALEDOnState));

        /// <summary>
        /// Measures how long side A has gone untracked. It is fed frame timestamps only on
        /// untracked frames and reset on frames that reach the angle checks; its trigger time comes
        /// from the coordinator.
        /// </summary>
        private TimeTracker _lossTrackingTimeTracker;
        /// <summary>
        /// Last recording flag seen, so a change in `IsRecording` while tracking is lost can
        /// re-apply the camera's rigid-body selection once.
        /// </summary>
        private bool _previousActiveMode = false;

        public override void Enter()
        {
            // Seeding with the current flag means the camera is only reconfigured after recording
            // actually changes during this state. `Enter` must run before `Update`, since the
            // timer used there is only created here.
            _previousActiveMode = _stateManager.IsRecording;
            _lossTrackingTimeTracker = new TimeTracker {TriggerTime = _stateManager.AmountOfTimeAfterLossTrackingBeforeTryingOtherSide};

            log.Debug("SWITCHED TO LED SET: A");
            _stateManager.CurrentSideDebug = "A";
        }

        public override void Exit()
        {
            // Debug text is reset to "-" only when debug is on, so stale side and angle values
            // don't linger after leaving this state.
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
            // Publishes the concrete state name each frame for debug display.
            _stateManager.SmartStingerStateDebug = GetType().Name;

            // If lost tracking
            var stingerRigidBodyIndex = _stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideA);
            // A side index at or past the end of the list yields null instead of throwing. For
            // example, index 2 with two bodies gives null.
            _stateManager.SmartStingerRigidBody = frame.RigidBodyList.Count > stingerRigidBodyIndex ? frame.RigidBodyList[stingerRigidBodyIndex] : null;
            if (_stateManager.SmartStingerRigidBody == null)
            {
                // A missing body is only logged: the loss timer does not advance, so frames
                // without the body never push the state toward switching sides.
                log.Debug("SmartStinger rigid body not found in frame.RigidBodyList.");
            }
            else if (_stateManager.SmartStingerRigidBody.Tracked == false)
            {
                // The timer advances only on untracked frames. Its reset happens on the tracked,
                // no-clamp path, so a brief dropout restarts the countdown from zero once tracking
                // returns.
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);
                _stateManager.HandleSmartgunLostTracking(true);
                _stateManager.PopulateSecondStageAveragers(frame);

                // If the WeldingEnableProcessSwitch was modified, we need set the correct camera frame mode.
                if (_previousActiveMode != _stateManager.IsRecording)
                {
                    // Re-selects side A as the only tracked rigid body and disables sides B, C and
                    // D whenever recording changed while lost.
                    Camera.Instance.EnableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideA));
                    Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideB));
                    Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideC));
                    Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.SideD));
                    _previousActiveMode = _stateManager.IsRecording;
                }

                if (_stateManager.IsDebugEnabled)
                {
                    // Angles are not recomputed while untracked, so these are the last computed
                    // values, marked "NS".
                    _stateManager.SideAAngleDeug = SideAAngle.ToString("f2") + "NS"; // NS = Not Seen
                    _stateManager.SideBAngleDebug = SideBAngle.ToString("f2") + "NS"; // NS = Not Seen
                    _stateManager.SideCAngleDebug = SideCAngle.ToString("f2") + "NS"; // NS = Not Seen
                    _stateManager.SideDAngleDebug = SideDAngle.ToString("f2") + "NS"; // NS = Not Seen
                    _stateManager.AveAngleA = _stateManager.StingerOutlierDetector.AverageAngle1Value.ToString("f2");
                    _stateManager.AveAngleB = _stateManager.StingerOutlierDetector.AverageAngle2Value.ToString("f2");

                    _stateManager.StingerAngle1OutlierCount = _stateManager.StingerOutlierDetector.Angle1OutlierCountDebug;
                    _stateManager.StingerAngle1OutlierAverage = _stateManager.StingerOutlierDetector.Angle1OutlierAverageDebug;
                    _stateManager.StingerAngle1OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle1OutlierStandardDeviationDebug;

                    _stateManager.StingerAngle2OutlierCount = _stateManager.StingerOutlierDetector.Angle2OutlierCountDebug;
                    _stateManager.StingerAngle2OutlierAverage = _stateManager.StingerOutlierDetector.Angle2OutlierAverageDebug;
                    _stateManager.StingerAngle2OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle2OutlierStandardDeviationDebug;
                }

                // After the loss has lasted the trigger time, the other sides are reset and a
                // search for a better side begins. This state is replaced from then on.
                if (_lossTrackingTimeTracker.TimeHasElapsed)
                {
                    ResetSidesBCD();
                    _stateManager.StateMachine.SetState(new FindNextBestSideState());
                }

            }
            else if (_stateManager.IsTrackingClamp == false)
            {
                // Tracking is good here, so any partial loss countdown is discarded.
                _lossTrackingTimeTracker.Reset();

                // All four angles use side A's calibration vectors and centroids against side A's
                // rigid body pose. They are therefore comparable, and a lower angle is treated as
                // better by the checks below.
                SideAAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideACalibration.SideALEDVector, _stateManager.SmartStingerCalibration.SideACalibration.SideACentroid, _stateManager.SmartStingerRigidBody);
                SideBAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideACalibration.SideBLEDVector, _stateManager.SmartStingerCalibration.SideACalibration.SideBCentroid, _stateManager.SmartStingerRigidBody);
                SideCAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideACalibration.SideCLEDVector, _stateManager.SmartStingerCalibration.SideACalibration.SideCCentroid, _stateManager.SmartStingerRigidBody);
                SideDAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideACalibration.SideDLEDVector, _stateManager.SmartStingerCalibration.SideACalibration.SideDCentroid, _stateManager.SmartStingerRigidBody);

                // The detector sees only the A and B angles. A true result rejects the whole
                // frame: it is flagged, shown with "*", reported as not lost, and the method
                // returns before any side switch or weld calculation.
                if (_stateManager.StingerOutlierDetector.Update(SideAAngle, SideBAngle))
                {
                    _stateManager.IsStingerOutlier = true;
                    if (_stateManager.IsDebugEnabled)
                    {
                        _stateManager.SideAAngleDeug = SideAAngle.ToString("f2") + "*";
                        _stateManager.SideBAngleDebug = SideBAngle.ToString("f2") + "*";
                        _stateManager.SideCAngleDebug = SideCAngle.ToString("f2") + "*";
                        _stateManager.SideDAngleDebug = SideDAngle.ToString("f2") + "*";
                        _stateManager.AveAngleA = _stateManager.StingerOutlierDetector.AverageAngle1Value.ToString("f2");
                        _stateManager.AveAngleB = _stateManager.StingerOutlierDetector.AverageAngle2Value.ToString("f2");

                        _stateManager.StingerAngle1OutlierCount = _stateManager.StingerOutlierDetector.Angle1OutlierCountDebug;
                        _stateManager.StingerAngle1OutlierAverage = _stateManager.StingerOutlierDetector.Angle1OutlierAverageDebug;
                        _stateManager.StingerAngle1OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle1OutlierStandardDeviationDebug;

                        _stateManager.StingerAngle2OutlierCount = _stateManager.StingerOutlierDetector.Angle2OutlierCountDebug;
                        _stateManager.StingerAngle2OutlierAverage = _stateManager.StingerOutlierDetector.Angle2OutlierAverageDebug;
                        _stateManager.StingerAngle2OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle2OutlierStandardDeviationDebug;
                    }

                    _stateManager.HandleSmartgunLostTracking(false);
                    return;
                }

                if (_stateManager.IsDebugEnabled)
                {
                    _stateManager.SideAAngleDeug = SideAAngle.ToString("f2");
                    _stateManager.SideBAngleDebug = SideBAngle.ToString("f2");
                    _stateManager.SideCAngleDebug = SideCAngle.ToString("f2");
                    _stateManager.SideDAngleDebug = SideDAngle.ToString("f2");
                    _stateManager.AveAngleA = _stateManager.StingerOutlierDetector.AverageAngle1Value.ToString("f2");
                    _stateManager.AveAngleB = _stateManager.StingerOutlierDetector.AverageAngle2Value.ToString("f2");

                    _stateManager.StingerAngle1OutlierCount = _stateManager.StingerOutlierDetector.Angle1OutlierCountDebug;
                    _stateManager.StingerAngle1OutlierAverage = _stateManager.StingerOutlierDetector.Angle1OutlierAverageDebug;
                    _stateManager.StingerAngle1OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle1OutlierStandardDeviationDebug;

                    _stateManager.StingerAngle2OutlierCount = _stateManager.StingerOutlierDetector.Angle2OutlierCountDebug;
                    _stateManager.StingerAngle2OutlierAverage = _stateManager.StingerOutlierDetector.Angle2OutlierAverageDebug;
                    _stateManager.StingerAngle2OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle2OutlierStandardDeviationDebug;
                }

                // A side wins only if A's angle exceeds it by more than the hysteresis factor.
                // With factor 3 and B at 25, an A of 30 exceeds 28 and qualifies, while an A of 27
                // does not, which prevents flicker between close sides.
                bool bfA = (SideAAngle > SideBAngle + _stateManager.AngleHysteresisFactor);
                bool bfC = (SideAAngle > SideCAngle + _stateManager.AngleHysteresisFactor);
                bool bfD = (SideAAngle > SideDAngle + _stateManager.AngleHysteresisFactor);

                if (bfA || bfC || bfD)
                {
                    _stateManager.HandleSmartgunLostTracking(false);
                    _stateManager.PopulateSecondStageAveragers(frame);

                    // Chooses the strictly smallest of B, C and D. Ties fall through to D; for
                    // example, B=C=10 and D=20 selects side D.
                    if (SideBAngle < SideCAngle && SideBAngle < SideDAngle)
                    {
                        _stateManager.StateMachine.SetState(new TransitionToSideBLEDOnState());
                    }
                    else if (SideCAngle < SideBAngle && SideCAngle < SideDAngle)
                    {
                        _stateManager.StateMachine.SetState(new TransitionToSideCLEDOnState());
                    }
                    else
                    {
                        _stateManager.StateMachine.SetState(new TransitionToSideDLEDOnState());
                    }

                }
                else // Good Tracking
                {
                    // The stick origin is computed in stinger space for side A's calibration and
                    // slot orientation, then moved into camera space by the rigid body's full
                    // transform.
                    var stickSlotOrigin = _stateManager.GetStickOrigin(_stateManager.SmartStingerCalibration.SideACalibration, _stateManager.StickSlotOrientation);
                    var tipPosition = Vector3.Transform(stickSlotOrigin, _stateManager.SmartStingerRigidBody.Matrix);
                    _stateManager._contactTipPositionInCameraSpace = tipPosition;

                    // Two candidate stick axes are examined: 1 and 4 when a marker sits directly
                    // above the slot, otherwise 2 and 3.
                    int axisA = 0;
                    int axisB = 0;
                    if (_stateManager.StickSlotOrientation == StickSlotMarkersOrientations.MarkerDirectlyAboveSlot)
                    {
                        axisA = 1;
                        axisB = 4;
                    }
                    else
                    {
                        axisA = 2;
                        axisB = 3;
                    }

                    var stickAxisInStingerSpaceA = _stateManager.GetStickAxis(_stateManager.SmartStingerCalibration.SideACalibration, axisA);
                    var stickAxisInStingerSpaceB = _stateManager.GetStickAxis(_stateManager.SmartStingerCalibration.SideACalibration, axisB);

                    // `TransformNormal` applies only rotation and scale, so the axes stay
                    // directions. Normalizing afterward keeps the 335-unit offsets below exact.
                    var stickAxisInCameraSpaceVectorA = Vector3.TransformNormal(stickAxisInStingerSpaceA, _stateManager.SmartStingerRigidBody.Matrix);
                    var stickAxisInCameraSpaceVectorB = Vector3.TransformNormal(stickAxisInStingerSpaceB, _stateManager.SmartStingerRigidBody.Matrix);

                    stickAxisInCameraSpaceVectorA = Vector3.Normalize(stickAxisInCameraSpaceVectorA);
                    stickAxisInCameraSpaceVectorB = Vector3.Normalize(stickAxisInCameraSpaceVectorB);

                    // Each candidate axis is extended 335 units from the tip. The one whose end
                    // lies nearer the midpoint of the two calibration points is taken as the real
                    // stick direction.
                    var stickAxisTipA = tipPosition + 335.0f * stickAxisInCameraSpaceVectorA;
                    var stickAxisTipB = tipPosition + 335.0f * stickAxisInCameraSpaceVectorB;

                    var midPoint = Vector3.MidPoint(_stateManager._calibrationPointA, _stateManager._calibrationPointB);
                    var distanceBetweenAAndMid = Vector3.Distance(stickAxisTipA, midPoint);
                    var distanceBetweenBAndMid = Vector3.Distance(stickAxisTipB, midPoint);

                    if (distanceBetweenAAndMid < distanceBetweenBAndMid)
                    {
                        _stateManager._stickAxisInCameraSpaceVector = stickAxisInCameraSpaceVectorA;
                        // The slot index records which candidate won and matches the axis number
                        // used for it: 1 or 4 above-slot, 2 or 3 otherwise.
                        _stateManager.StickSlotIndex = _stateManager.StickSlotOrientation == StickSlotMarkersOrientations.MarkerDirectlyAboveSlot ? 1 : 2;
                    }
                    else
                    {
                        _stateManager._stickAxisInCameraSpaceVector = stickAxisInCameraSpaceVectorB;
                        _stateManager.StickSlotIndex = _stateManager.StickSlotOrientation == StickSlotMarkersOrientations.MarkerDirectlyAboveSlot ? 4 : 3;
                    }

                    // Side A's LED direction is rotated into camera space for later use by the
                    // coordinator.
                    _stateManager._sideVector = Vector3.TransformNormal(_stateManager.SmartStingerCalibration.SideACalibration.SideALEDVector, _stateManager.SmartStingerRigidBody.Matrix);

                    // Even with good geometry, the coordinator may reject the data. The frame is
                    // then reported as lost and no weld parameters or averagers are updated.
                    if (_stateManager.DisregardStingerData())
                    {
                        _stateManager.HandleSmartgunLostTracking(true);
                        return;
                    }

                    // Weld parameters are calculated from the values just stored above, before the
                    // second-stage averagers are filled.
                    _stateManager.CalculateWeldTechniqueParameters(frame);
                    _stateManager.PopulateSecondStageAveragers(frame);
                }
            }
            else
            {
                // With `IsTrackingClamp` set, the last angles are shown with "TB" and the frame
                // counts as lost. The loss timer is neither advanced nor reset on this path.
                if (_stateManager.IsDebugEnabled)
                {
                    _stateManager.SideAAngleDeug = SideAAngle.ToString("f2") + "TB"; // TB = Tracking Bad
                    _stateManager.SideBAngleDebug = SideBAngle.ToString("f2") + "TB";
                    _stateManager.SideCAngleDebug = SideCAngle.ToString("f2") + "TB";
                    _stateManager.SideDAngleDebug = SideDAngle.ToString("f2") + "TB";
                    _stateManager.AveAngleA = _stateManager.StingerOutlierDetector.AverageAngle1Value.ToString("f2");
                    _stateManager.AveAngleB = _stateManager.StingerOutlierDetector.AverageAngle2Value.ToString("f2");

                    _stateManager.StingerAngle1OutlierCount = _stateManager.StingerOutlierDetector.Angle1OutlierCountDebug;
                    _stateManager.StingerAngle1OutlierAverage = _stateManager.StingerOutlierDetector.Angle1OutlierAverageDebug;
                    _stateManager.StingerAngle1OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle1OutlierStandardDeviationDebug;

                    _stateManager.StingerAngle2OutlierCount = _stateManager.StingerOutlierDetector.Angle2OutlierCountDebug;
                    _stateManager.StingerAngle2OutlierAverage = _stateManager.StingerOutlierDetector.Angle2OutlierAverageDebug;
                    _stateManager.StingerAngle2OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle2OutlierStandardDeviationDebug;
                }
                _stateManager.HandleSmartgunLostTracking(true);
            }
        }
    }
}
