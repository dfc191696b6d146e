/*
 * Runs the stick-weld algorithm for the table fixture. Each Update first makes a one-time tilt
 * correction of the table normal. It then either logs an empty frame or advances the SmartStinger
 * state machine, and when debug is on it appends a test-log row while recording.
 * CalculateWeldTechniqueParameters turns calibration data into raw work angle, travel angle, CTWD,
 * aim and distance along the weld. It uses the first sample to set the weld direction and feeds
 * later samples to the first-stage averagers. PopulateAlgorithmItem reads the averaged values back
 * into a StickAlgorithmItem, adding tracking, technique, limit, near-joint and mirroring flags
 * from the axis convention handler.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.Stick.SmartStinger;
using Quadavex.LiveArc.Shared;
using Quadavex.LiveArc.Realtime.Utilities;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    public class StickTableWeldAlgorithmCoordinator : StickAlgorithmCoordinator
    {
        /// <summary>
        /// Converts per-millisecond averages to per-minute values, e.g. 0.005 per ms becomes 300
        /// per minute.
        /// </summary>
        private const int MillisecondsInMinute = 60000;

        public StickTableWeldAlgorithmCoordinator(int frameIntervalVal)
            : base(frameIntervalVal)
        {
        }

        public override void Update(MocapFrame frame)
        {
            // Runs before the rigid-body check, so the normal is corrected even on the first empty
            // frame.
            AdjustTableNormalForTilt();

            // Frames with no rigid bodies are only logged; the state machine does not advance for
            // them.
            if (frame.RigidBodyList.Count == 0)
            {
                log.Debug("The Mocap frame contained no rigid bodies in its rigid body list.");
            }
            else
            {
                StateMachine.Update(frame);

                if (IsDebugEnabled)
                {
                    LogFrameData(frame);
                }
            }
        }

        /// <summary>"Table Row Type SmartStinger Weld Welding Equations"</summary>
        public override void CalculateWeldTechniqueParameters(MocapFrame frame)
        {
            double workAngle = 0.0;
            double travelAngle = 0.0;
            double ctwd = 0.0;
            double aim = 0.0;
            double distanceAlongWeld = 0.0;

            // Recomputed from the calibration points on every call, ahead of the calculations that
            // depend on it.
            _midPoint = Vector3.MidPoint(_calibrationPointA, _calibrationPointB);//used just below, for weld angle calculations

            CalculateCommon();

            // The handler receives the zero starting value and returns the work angle for this
            // weld type.
            workAngle = StickWeldTypeConventionHandler.CalculateWorkAngle(workAngle);

            travelAngle = CalculateTravelAngle();

            // All three outputs come back together from one call.
            CalculateCTWDAndAim(out ctwd, out aim, out distanceAlongWeld);

            if (IsDebugEnabled)
            {
                RawDistanceAlongWeldDebug = distanceAlongWeld.ToString("0.00");
            }

            // The first sample after the flag is cleared only fixes the weld direction; that
            // frame's values never reach the averagers.
            if (_weldDirectionSet == false)
            {
                SetWeldDirection(distanceAlongWeld);
                _weldDirectionSet = true;
            }
            else
            {
                PopulateFirstStageAveragers(frame, workAngle, travelAngle, ctwd, aim, distanceAlongWeld);
            }
        }

        public override bool DisregardStingerData()
        {
            return false;
        }

        /// <summary>
        /// Maps SideA to SideD onto rigid-body slots 0 to 3; any other value gives -1, which
        /// callers must treat as no body.
        /// </summary>
        public override int GetSideRigidBodyIndex(SmartStingerSide side)
        {
            // this order is specific for the table style weld since the sides are always facing us in this configuration
            int rigidBodyIndex; // the index in the Mocap.NET data array of rigid bodies used for this device
            switch (side)
            {
                case SmartStingerSide.SideA:
                    rigidBodyIndex = 0;
                    break;
                case SmartStingerSide.SideB:
                    rigidBodyIndex = 1;
                    break;
                case SmartStingerSide.SideC:
                    rigidBodyIndex = 2;
                    break;
                case SmartStingerSide.SideD:
                    rigidBodyIndex = 3;
                    break;
                default:
                    rigidBodyIndex = -1;
                    break;
            }

            return rigidBodyIndex;
        }

        /// <summary>
        /// If IsTracking is false, the other time-sensative values (i.e. average's) will be bogus.
        /// For those, we count on IsTracking to let the client code know not to record them. 
        /// We keep sending the other data anyway, because isTracking alone is useful data for sending that info back to smartgun.
        /// </summary>
        [SuppressMessage("ReSharper", "CompareOfFloatsByEqualityOperator")]
        [SuppressMessage("ReSharper", "RedundantCast")]
        public override StickAlgorithmItem PopulateAlgorithmItem()
        {
            // Every flag starts false and technique starts at 3, which are the values reported
            // when not tracking.
            bool workAngleWithinLimits = false, travelAngleWithinLimits = false, aimWithinLimits = false, travelSpeedWithinLimits = false;

            bool isTracking = false;
            int technique = 3;
            bool techniqueIsCorrect = false;
            double workAngle = _workAngleTimedRollingAverage.Average;
            double travelAngle = _travelAngleTimedRollingAverage.Average;
            double ctwd = _ctwdTimedRollingAverageStage2.Average;
            // Averages scaled to per minute; NaN stays NaN through the multiplication.
            double travelSpeed = _travelSpeedTimedRollingAverageStage2.Average * MillisecondsInMinute;
            double aim = _aimTimedRollingAverageStage2.Average;
            double distanceAlongWeld = _distanceAlongWeldTimedRollingAverage.Average;
            double upDownTravelSpeed = _upDownTravelSpeedRollingAverage.Average * MillisecondsInMinute;

            // If any of the six averages is NaN the item reports not tracking.
            isTracking = (Double.IsNaN(workAngle) == false && Double.IsNaN(travelAngle) == false &&
                          Double.IsNaN(ctwd) == false && Double.IsNaN(travelSpeed) == false &&
                          Double.IsNaN(aim) == false && Double.IsNaN(distanceAlongWeld) == false);

            if (isTracking)
            {
                // A travel angle of exactly zero is classed as technique 2.
                technique = (travelAngle > 0) ? 1 : 2;

                techniqueIsCorrect = DetermineIfTechniqueIsCorrect(technique, TravelAngleTarget);
            }

            // These are evaluated whether or not tracking holds, so consumers must check
            // IsTracking before trusting them.
            workAngleWithinLimits = MathHelper.IsBetweenInclusive(workAngle, WorkAngleLowerLimit, WorkAngleUpperLimit);
            travelAngleWithinLimits = MathHelper.IsBetweenInclusive(travelAngle, TravelAngleLowerLimit, TravelAngleUpperLimit);
            aimWithinLimits = MathHelper.IsBetweenInclusive(aim, AimLowerLimit, AimUpperLimit);
            travelSpeedWithinLimits = MathHelper.IsBetweenInclusive(travelSpeed, TravelSpeedLowerLimit, TravelSpeedUpperLimit);

            // A NaN average falls back to 0 rotation; otherwise the short cast below drops the
            // fraction, e.g. 37.9 becomes 37.
            var screenRotation = double.IsNaN(_screenRotationTimedRollingAverage.Average) ? 0 : _screenRotationTimedRollingAverage.Average;
            // The release distances are the near-joint thresholds scaled by the hysteresis factor,
            // e.g. 20 × 1.5 = 30. A reading therefore has to move beyond the larger distance
            // before it counts as far after being near.
            var DISTANCE_AT_WHICH_NEAR_WELD_JOINT_CTWD_THRESHOLD_HISERESIS = DistanceAtWhichNearWeldJointCTWDThreshold * DistanceAtWhichNearWeldJointHisteresisFactor;
            var DISTANCE_AT_WHICH_NEAR_WELD_JOINT_AIM_THRESHOLD_HISERESIS = DistanceAtWhichNearWeldJointAIMThreshold * DistanceAtWhichNearWeldJointHisteresisFactor;

            // ArcLengthIndex, Volts, Amps and their limit flags are not set here, so they keep
            // default values, and AllInLimits is false for every item built by this method.
            StickAlgorithmItem item = new StickAlgorithmItem
            {
                WorkAngle = workAngle,
                TravelAngle = travelAngle,
                TravelSpeed = travelSpeed,
                Aim = aim,
                CTWD = ctwd,
                Technique = technique,
                TechniqueIsCorrect = techniqueIsCorrect,
                VerticalDirection = 0, // stub until further analysis may show we need direction in this type of weld cell
                VerticalDirectionIsCorrect = true, // stub until further analysis may show we need direction in this type of weld cell
                IsTracking = isTracking,
                ElapsedTime = _elapsedTimeTotal - _elapsedTimeStamp,
                WorkAngleIsWithinLimits = workAngleWithinLimits,
                TravelAngleIsWithinLimits = travelAngleWithinLimits,
                TravelSpeedIsWithinLimits = travelSpeedWithinLimits,
                AimIsWithinLimits = aimWithinLimits,
                DistanceAlongWeld = distanceAlongWeld,
                ScreenRotation = (short)screenRotation,
                IsAimMirrored = StickWeldAxisConventionHandler.IsAimMirrored(),
                IsWorkAngleMirrored = StickWeldAxisConventionHandler.IsWorkAngleMirrored(),
                IsTravelAngleMirrored = StickWeldAxisConventionHandler.IsTravelAngleMirrored(),
                DistanceTraveled = _distanceTraveled,
                IsNearWeldJoint = IsNearWeldJoint(ctwd, aim),
                IsFarFromWeldJointAfterBeingNear = IsFarFromWeldJointAfterBeingNear(ctwd, aim, DISTANCE_AT_WHICH_NEAR_WELD_JOINT_CTWD_THRESHOLD_HISERESIS, DISTANCE_AT_WHICH_NEAR_WELD_JOINT_AIM_THRESHOLD_HISERESIS),
                IsStickToShort = IsStickTooShort(ctwd),
                IsRecorded = IsRecording,
            };
            // Keeps the coordinator's own mirroring flag in step with the item just built.
            this.IsAimMirrored = item.IsAimMirrored;

            // Debug text is appended on each call; the empty pair separates the LED side block
            // from the technique values.
            AppendDebugLine("LED State Is", SmartStingerStateDebug);
            AppendDebugLine("Active Side", CurrentSideDebug);
            AppendDebugLine("SideA Angle", SideAAngleDeug);
            AppendDebugLine("SideB Angle", SideBAngleDebug);
            AppendDebugLine("SideC Angle", SideCAngleDebug);
            AppendDebugLine("SideD Angle", SideDAngleDebug);
            AppendDebugLine("", "");

            AppendDebugLine("WORK ANGLE", workAngle.ToString("f2"));
            AppendDebugLine("TRAVEL ANGLE", travelAngle.ToString("f2"));
            AppendDebugLine("TRAVEL SPEED", travelSpeed.ToString("f2"));
            AppendDebugLine("CTWD", ctwd.ToString("f2"));
            AppendDebugLine("AIM", aim.ToString("f2"));
            AppendDebugLine("WorkSurfaceNormal", _workSurfaceNormalVector.ToString());
            AppendDebugLine("DistAlongWeld", distanceAlongWeld.ToString());

            return item;
        }

        /// <summary>
        /// A Gram-Schmidt-style step: with X along A to B, the normal is rebuilt to be
        /// perpendicular to the seam while keeping its tilt across the seam. For example, seam
        /// (1,0,0) and normal (0.1,1,0) give Z = (0,0,1) and a new normal of (0,1,0).
        /// </summary>
        private void AdjustTableNormalForTilt()
        {
            if (!_isWorkSurfaceNormalAdjustedForTilt)
            {
                Vector3 XAxis = Vector3.Subtract(CalibrationPointB, CalibrationPointA);

                XAxis = Vector3.Normalize(XAxis);

                Vector3 ZAxis = Vector3.Cross(XAxis, WorkSurfaceNormalVector);
                WorkSurfaceNormalVector = Vector3.Cross(ZAxis, XAxis);

                WorkSurfaceNormalVector = Vector3.Normalize(WorkSurfaceNormalVector);
                // Both the property and the field get the corrected value, so readers of either
                // see the same normal.
                _workSurfaceNormalVector = WorkSurfaceNormalVector;

                // Later updates skip this block until the flag is cleared.
                _isWorkSurfaceNormalAdjustedForTilt = true;
            }
        }

        /// <summary>
        /// Called only with debug enabled, and it writes nothing unless recording is on.
        /// </summary>
        private void LogFrameData(MocapFrame frame)
        {
            if (IsRecording)
            {
                double workAngle = _workAngleTimedRollingAverage.Average;
                double travelAngle = _travelAngleTimedRollingAverage.Average;
                double ctwd = _ctwdTimedRollingAverageStage2.Average;
                double travelSpeed = _travelSpeedTimedRollingAverageStage2.Average * MillisecondsInMinute;
                double aim = _aimTimedRollingAverageStage2.Average;
                double aveDistAlongWeld = _distanceAlongWeldTimedRollingAverage.Average;
                double upDownTravelSpeed = _upDownTravelSpeedRollingAverage.Average * MillisecondsInMinute;

                // Uses the same NaN rule as PopulateAlgorithmItem, so the log and the item agree
                // on tracking.
                bool isTracking = ((Double.IsNaN(workAngle) == false) && (Double.IsNaN(travelAngle) == false) && (Double.IsNaN(ctwd) == false)
                                   && (Double.IsNaN(travelSpeed) == false) && (Double.IsNaN(aim) == false) && (Double.IsNaN(aveDistAlongWeld) == false));

                // Arc length index is logged only while tracking (factor times average volts) and
                // NaN otherwise; the clamp outlier flag is always written as "false".
                StickWeldTestLogItem item = new StickWeldTestLogItem
                {
                    ElapsedTime = _elapsedTimeTotal - _elapsedTimeStamp,
                    IsTracking = isTracking,
                    IsTrackingStinger = SmartStingerRigidBody.Tracked,
                    IsTrackingClamp = IsTrackingClamp,
                    AveDistAlongWeld = aveDistAlongWeld,
                    DistanceTraveled = DistanceTraveledDebug,
                    WorkAngle = workAngle,
                    TravelAngle = travelAngle,
                    ArcLengthIdx = (isTracking ? ArcLengthIndexFactor * ArcCharacteristicsStreamer.VoltsAverage : Double.NaN),
                    CTWD = ctwd,
                    Aim = aim,
                    AveTravelSpeed = travelSpeed,
                    RawTravelSpeed = _distanceAlongWeldTimedRollingDelta.DeltaValueOverTime * MillisecondsInMinute,
                    IsRawTravelSpeedIdle = _distanceAlongWeldTimedRollingDelta.IsIdle,
                    IsRawTravelSpeedPriming = _distanceAlongWeldTimedRollingDelta.IsPriming,
                    RawTravelSpeedCount = _distanceAlongWeldTimedRollingDelta.Count,
                    LEDSide = CurrentSideDebug,
                    TransitioningToLEDSide = SideTransitioningTo,
                    AveAngleA = AveAngleA,
                    AngleA = SideAAngleDeug,
                    AveAngleB = AveAngleB,
                    AngleB = SideBAngleDebug,
                    AngleC = SideCAngleDebug,
                    AngleD = SideDAngleDebug,
                    WeldNormal = _workSurfaceNormalVector.ToString(),
                    IsStingerOutlier = IsStingerOutlier.ToString(),
                    Angle1OutlierCount = StingerAngle1OutlierCount,
                    Angle1OutlierAverage = StingerAngle1OutlierAverage,
                    Angle1OutlierStandardDeviation = StingerAngle1OutlierStandardDeviation,
                    Angle2OutlierCount = StingerAngle2OutlierCount,
                    Angle2OutlierAverage = StingerAngle2OutlierAverage,
                    Angle2OutlierStandardDeviation = StingerAngle2OutlierStandardDeviation,
                    IsClampOutlier = "false",
                    RigidBody = frame.RigidBodyList.ToString()
                };
                StickWeldTestLogger.Add(item);
            }
        }
    }
}
