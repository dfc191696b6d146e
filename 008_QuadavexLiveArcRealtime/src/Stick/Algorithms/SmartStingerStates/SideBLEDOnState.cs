using System;
using log4net;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.Stick.SmartStinger;
using Quadavex.LiveArc.Realtime.Utilities;
using Quadavex.LiveArc.Shared;


namespace Quadavex.LiveArc.Realtime.Stick.Algorithms.SmartStingerStates
{
    /// <summary>
    /// State for when side B's LEDs are lit. Each frame it tracks side B's rigid body and either
    /// hands over to another side or computes the stick tip and axis from side B's calibration.
    /// </summary>
    public class SideBLEDOnState : SmartStingerState<StickAlgorithmCoordinator>
    {
        internal static readonly ILog log = LogManager.GetLogger(typeof(SideBLEDOnState));

        private TimeTracker _lossTrackingTimeTracker;
        private bool _previousActiveMode = false;

        public override void Enter()
        {
            // Captures the recording mode on entry. The untracked path compares against this value
            // so it re-arms camera tracking only when the mode changes while in this state.
            _previousActiveMode = _stateManager.IsRecording;
            // The timer only advances on frames where side B is untracked. A tracked, unclamped
            // frame resets it, so only a continuous loss lasting TriggerTime forces a side search.
            _lossTrackingTimeTracker = new TimeTracker { TriggerTime = _stateManager.AmountOfTimeAfterLossTrackingBeforeTryingOtherSide };

            
            log.Debug("SWITCHED TO LED SET: B");
            _stateManager.CurrentSideDebug = "B";
        }

        public override void Exit()
        {
            // Clean up some values used only for the algorithm view debug window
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
            // Written every frame so the debug view always shows the active state, including right
            // after a transition.
            _stateManager.SmartStingerStateDebug = GetType().Name;
            // Try to get new rigid body for the SmartStinger
            int sideRigidBodyIndex = _stateManager.GetSideRigidBodyIndex(SmartStingerSide.B);
            // An index past the end of the frame's list yields null instead of an exception. The
            // frame is then skipped without touching the loss timer.
            _stateManager.SmartStingerRigidBody =
                (sideRigidBodyIndex < frame.RigidBodyList.Count) ? frame.RigidBodyList[sideRigidBodyIndex] : null;

            if (_stateManager.SmartStingerRigidBody == null)
            {
                log.Debug("SmartStinger rigid body not found in frame.RigidBodyList.");
                return;
            }

            // Hand over tracking if the new rigid body isn't found
            if (!_stateManager.SmartStingerRigidBody.Tracked)
            {
                // Advances the loss timer using the frame's own timestamp, not wall-clock time.
                _lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);
                _stateManager.HandleSmartgunLostTracking(true);

                // The second level of filtering is constantly averaging the calculated stick contact tip position until all five sides have been seen
                _stateManager.PopulateSecondStageAveragers(frame);

                // If the active side has changed, then we need to disable and re-enable rigid body tracking
                if (_previousActiveMode != _stateManager.IsRecording)
                {
                    // Only side B stays enabled, so the camera keeps reporting this side's rigid
                    // body at the index read above.
                    Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.A));
                    Camera.Instance.EnableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.B));
                    Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.C));
                    Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.D));
                    _previousActiveMode = _stateManager.IsRecording;
                }

                // Fill in angle debug properties
                if (_stateManager.IsDebugEnabled)
                {
                    // The angles here are the values from the last tracked frame, since nothing
                    // recomputes them on this path. The suffix marks them as stale in the debug
                    // view.
                    _stateManager.SideAAngleDeug = SideAAngle.ToString("f2") + "NS";
                    _stateManager.SideBAngleDebug = SideBAngle.ToString("f2") + "NS";
                    _stateManager.SideCAngleDebug = SideCAngle.ToString("f2") + "NS";
                    _stateManager.SideDAngleDebug = SideDAngle.ToString("f2") + "NS";

                    _stateManager.AveAngleA = _stateManager.StingerOutlierDetector.AverageAngle1Value.ToString("f2");
                    _stateManager.AveAngleB = _stateManager.StingerOutlierDetector.AverageAngle2Value.ToString("f2");

                    _stateManager.StingerAngle1OutlierCount = _stateManager.StingerOutlierDetector.Angle1OutlierCountDebug;
                    _stateManager.StingerAngle1OutlierAverage = _stateManager.StingerOutlierDetector.Angle1OutlierAverageDebug;
                    _stateManager.StingerAngle1OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle1OutlierStandardDeviationDebug;

                    _stateManager.StingerAngle2OutlierCount = _stateManager.StingerOutlierDetector.Angle2OutlierCountDebug;
                    _stateManager.StingerAngle2OutlierAverage = _stateManager.StingerOutlierDetector.Angle2OutlierAverageDebug;
                    _stateManager.StingerAngle2OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle2OutlierStandardDeviationDebug;
                }


                // After continuous loss reaches TriggerTime, sides A, C and D are reset and a full
                // search picks the next side.
                if (_lossTrackingTimeTracker.TimeHasElapsed)
                {
                    ResetSidesACD();
                    _stateManager.StateMachine.SetState(new FindNextBestSideState());
                }
                return;
            }

            // If the gun trigger is pulled, quality measure is locked so don't change states from this one
            if (_stateManager.IsTrackingClamp)
            {
                // While clamped, a tracked frame is still reported as lost and nothing is
                // recomputed. The loss timer is also not reset here, so it keeps whatever time it
                // had gathered.
                if (_stateManager.IsDebugEnabled)
                {
                    _stateManager.SideAAngleDeug = SideAAngle.ToString("f2") + "TB";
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
                return;
            }

            // Reset the timer for the time before looking at other sides
            _lossTrackingTimeTracker.Reset();

            // Calculate stick position angle from calibrated SmartStinger side
            SideAAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideBCalibration.SideALEDVector, _stateManager.SmartStingerCalibration.SideBCalibration.SideACentroid, _stateManager.SmartStingerRigidBody);
            // All four angles use side B's calibration, because only side B's rigid body pose is
            // known in this state.
            SideBAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideBCalibration.SideBLEDVector, _stateManager.SmartStingerCalibration.SideBCalibration.SideBCentroid, _stateManager.SmartStingerRigidBody);
            SideCAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideBCalibration.SideCLEDVector, _stateManager.SmartStingerCalibration.SideBCalibration.SideCCentroid, _stateManager.SmartStingerRigidBody);
            SideDAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideBCalibration.SideDLEDVector, _stateManager.SmartStingerCalibration.SideBCalibration.SideDCentroid, _stateManager.SmartStingerRigidBody);

            // Only the A and B angles feed the outlier check. An outlier frame is flagged,
            // reported as not lost, and skips both the side switch and the tip calculation.
            if (_stateManager.StingerOutlierDetector.Update(SideAAngle, SideBAngle))
            {
                _stateManager.IsStingerOutlier = true;


                // Fill in angle debug properties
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

            // Fill in angle debug properties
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

            // See if any of the other sides are better candidates based on the hysteresis factor - not this isn't well-protected but there's safety in the FindNextBestSideState
            bool isBetterSideA = SideBAngle > SideAAngle + _stateManager.AngleHysteresisFactor;
            bool isBetterSideC = SideBAngle > SideCAngle + _stateManager.AngleHysteresisFactor;
            bool isBetterSideD = SideBAngle > SideDAngle + _stateManager.AngleHysteresisFactor;

            if (isBetterSideA || isBetterSideC || isBetterSideD)
            {
                _stateManager.HandleSmartgunLostTracking(false);

                // The second level of filtering is constantly averaging the calculated stick contact tip position until all five sides have been seen
                _stateManager.PopulateSecondStageAveragers(frame);

                // Transition to new LED set state - check all of the new angles, and pick the next best based on an interesting hysteresis scheme that was originally intended to address
                // the pain of passive marker swap
                if (SideAAngle < SideCAngle && SideAAngle < SideDAngle)
                {
                    _stateManager.StateMachine.SetState(new TransitionToSideALEDOnState());
                    return;
                }
                if (SideCAngle < SideAAngle && SideCAngle < SideDAngle)
                {
                    _stateManager.StateMachine.SetState(new TransitionToSideCLEDOnState());
                    return;
                }
                // It would mean that side D is the one if it gets to this part of the code because side B is tracked
                _stateManager.StateMachine.SetState(new TransitionToSideDLEDOnState());
            }
            else
            {
                #region Line Calculation
                // The contact tip is stored before the disregard check, so it stays current even
                // on frames whose scoring is skipped.
                Vector3 originLocalSpace = _stateManager.GetStickOrigin(_stateManager.SmartStingerCalibration.SideBCalibration, _stateManager.StickSlotOrientation);
                Vector3 originCameraSpace = Vector3.Transform(originLocalSpace, _stateManager.SmartStingerRigidBody.Matrix);
                _stateManager._contactTipPositionInCameraSpace = originCameraSpace;

                int axisSlotIndexA = 0;
                int axisSlotIndexB = 0;
                // Orientation 1 uses slots 1 and 4. Every other value uses slots 2 and 3.
                if (_stateManager.StickSlotOrientation == 1)
                {
                    axisSlotIndexA = 1;
                    axisSlotIndexB = 4;
                }
                else // (_stickSlotOrientation == -1)
                {
                    axisSlotIndexA = 2;
                    axisSlotIndexB = 3;
                }
                Vector3 axisA = _stateManager.GetStickAxis(_stateManager.SmartStingerCalibration.SideBCalibration, axisSlotIndexA);
                Vector3 axisB = _stateManager.GetStickAxis(_stateManager.SmartStingerCalibration.SideBCalibration, axisSlotIndexB);

                // Get the stick axis vectors in camera space
                axisA = Vector3.TransformNormal(axisA, _stateManager.SmartStingerRigidBody.Matrix);
                axisB = Vector3.TransformNormal(axisB, _stateManager.SmartStingerRigidBody.Matrix);

                // Give axis vectors unit length
                axisA = Vector3.Normalize(axisA);
                axisB = Vector3.Normalize(axisB);

                // Determine which axis points down centroid A <- centroid B in the stick slot
                Vector3 point = originCameraSpace + 335.0f * axisA;
                Vector3 point2 = originCameraSpace + 335.0f * axisB;

                Vector3 referencePointCenter = Vector3.MidPoint(_stateManager._calibrationPointA, _stateManager._calibrationPointB);
                float distancePointAAxisA = Vector3.Distance(point, referencePointCenter);
                float distancePointBAxisB = Vector3.Distance(point2, referencePointCenter);

                // Axis A is in the stick frame, so set the stick axis vector to AxisA and the stick slot index to the one that corresponds with axis A
                if (distancePointAAxisA < distancePointBAxisB)
                {
                    _stateManager._stickAxisInCameraSpaceVector = axisA;
                    // The slot index must match the chosen axis: 1 or 4 for orientation 1, and 2
                    // or 3 otherwise, mirroring the pairs above.
                    _stateManager.StickSlotIndex = (_stateManager.StickSlotOrientation == 1 ? 1 : 2);
                }
                else  // Axis B is in the stick frame, so set the stick axis vector to AxisB and the stick slot index to the one that corresponds with axis B
                {
                    _stateManager._stickAxisInCameraSpaceVector = axisB;
                    _stateManager.StickSlotIndex = (_stateManager.StickSlotOrientation == 1 ? 4 : 3);
                }

                // Assign the camera space side vectors using the current value of side B
                _stateManager._sideVector = Vector3.TransformNormal(_stateManager.SmartStingerCalibration.SideBCalibration.SideBLEDVector, _stateManager.SmartStingerRigidBody.Matrix);
                #endregion


                // If we're still in this state after some time (all four angles are greater than some set max value), then we're looking in a bad angle and should disregard
                if (_stateManager.DisregardStingerData())
                {
                    _stateManager.HandleSmartgunLostTracking(true);
                    return;
                }

                // Use axes and origin to get the world space position of the stick
                _stateManager.CalculateWeldTechniqueParameters(frame);

                // The second level of filtering is constantly averaging the calculated stick contact tip position until all five sides have been seen
                _stateManager.PopulateSecondStageAveragers(frame);
            }
        }
    }
}
