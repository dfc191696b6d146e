/*
 * Drives per-frame stick-weld measurement for a setup where the clamp rigid body sits at index 0
 * of each motion-capture frame and the stinger sides sit at indices 1 to 4. Update first decides
 * whether the clamp is being tracked, and it skips a short window of frames after tracking is
 * lost. It then re-orients the work surface normal once, moves the calibration points, tool axis
 * and normal into the clamp's current pose in FilterClamp, and hands the frame to the state
 * machine. CalculateWeldTechniqueParameters turns those transformed points into per-frame values.
 * PopulateAlgorithmItem reads the rolling averages to build the result item, adding up/down checks
 * when IsVertical is set. The weld-type convention handlers read the transformed calibration
 * fields straight from the coordinator.
 */
using System;
using Quadavex.LiveArc.Realtime.Algorithms;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.Utilities;
using Quadavex.LiveArc.ServiceModels.Models;
using Quadavex.LiveArc.Shared;
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    public class StickArmWeldAlgorithmCoordinator : StickAlgorithmCoordinator
    {
        #region Fields

        /// <summary>
        /// When FilterOutliers is on, this filter decides per frame whether a clamp pose is
        /// rejected and supplies the surface normal. Otherwise its averagers are only fed with each
        /// tracked pose.
        /// </summary>
        private ClampFilter _clampFilter;
        /// <summary>
        /// Updated from the clamp rigid body on accepted tracked frames. Queried with the frame's
        /// loose marker list when the clamp rigid body is not tracked.
        /// </summary>
        private ClampMarkerTracker _clampMarkerTracker;
        /// <summary>
        /// Set to true only in FilterClamp's untracked branch. DisregardStingerData reads it, so a
        /// visible clamp marker counts like a tracked clamp.
        /// </summary>
        private bool _atLeastOneClampMarkerVisible;
        /// <summary>
        /// The clamp's y position from the last accepted clamp pose. PopulateAlgorithmItem passes
        /// it to ClampUpDownCalculator to get the up vector.
        /// </summary>
        public float _clampPositionY = 0.0f;
        /// <summary>
        /// Cleared before each processed frame and set only through the clamp filter while
        /// FilterOutliers is on. The test log writes it as text.
        /// </summary>
        public bool IsClampOutlier = false;
        /// <summary>
        /// Counts frames where a stinger side is tracked but the clamp is not. It is reset to zero
        /// each time clamp tracking resumes, so every loss starts a fresh skip window.
        /// </summary>
        private int clampNotTrackedCount = 0;
        /// <summary>
        /// Counts frames with both the clamp and a stinger side tracked. It is reset to zero when
        /// clamp tracking is lost.
        /// </summary>
        private int clampTrackedCount = 0;

        #endregion

        #region Properties

        /// <summary>
        /// When true, PopulateAlgorithmItem signs the travel speed by the joint's up/down
        /// orientation and computes the vertical direction.
        /// </summary>
        public bool IsVertical { get; set; }
        /// <summary>
        /// Compared against the exact strings "Up" and "Down". Any other value means the vertical
        /// direction is never marked correct, and any value other than "Up" uses the down sign rule
        /// for travel speed.
        /// </summary>
        public string VerticalProgressionTarget { get; set; }
        public bool IsClampTracking { get; private set; }
        /// <summary>
        /// Must be set before PopulateAlgorithmItem runs with IsVertical or debug enabled, because
        /// both paths call GetClampUpVector on it.
        /// </summary>
        public ClampUpDownCalculator ClampUpDownCalculator { get; set; }
        /// <summary>
        /// Chooses FilterClamp's branch: reject outlier clamp poses through the clamp filter, or
        /// use every tracked pose directly. The constructor sets it to false.
        /// </summary>
        public bool FilterOutliers { get; set; }
        public float ClampUpDownYOffsetForVerticalAndHorizontal { get; set; }
        
        #endregion
        
        #region Constructors

        /// <summary>
        /// frameInterval goes to the base coordinator. The clamp filter is initialized here once,
        /// before any frame reaches FilterClamp.
        /// </summary>
        public StickArmWeldAlgorithmCoordinator(int frameInterval)
            :base(frameInterval)
        {
            _clampFilter = new ClampFilter();
            _clampFilter.Initialize();
            _clampMarkerTracker = new ClampMarkerTracker();
            FilterOutliers = false;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Runs once per motion-capture frame. An early return inside the skip window means that
        /// frame reaches neither the clamp filter nor the state machine, and no debug letter is
        /// added.
        /// </summary>
        public override void Update(MocapFrame frame)
        {
            var activeRigidBodyIndex = GetActiveRigidBodyIndex(frame);
            var isClampTracked = Camera.Instance.IsRigidBodyEnabled(0);

            // The clamp counts as tracked only when rigid body 0 is tracked and a stinger side is
            // tracked both in the frame and in the tracking library. GetActiveRigidBodyIndex
            // returns -1 when no side is tracked, so the > 0 test also excludes that case.
            if (frame.RigidBodyList.Count > 0 && frame.RigidBodyList[0].Tracked && activeRigidBodyIndex > 0 && NPTrackingTools.TT_IsTrackableTracked(activeRigidBodyIndex))
            {
                clampTrackedCount++;
                // Only the switch into clamp tracking clears the not-tracked counter; staying
                // tracked leaves it alone.
                if (IsTrackingClamp == false)
                {
                    IsTrackingClamp = true;
                    clampNotTrackedCount = 0;
                }
            }

            //Have to check to ensure that tracking was lost because another clamp marker became visible, not because we turned off clamp tracking!
            //Clamp tracking is pre-empted by Cycling as cycling takes priority.  So in this case, TT_IsTrackableTracked(activeRigidBodyIndex) will return false because 
            // clamp tracking is off, and we set value of IsTrackingClamp to false, which is fine.
            else if (activeRigidBodyIndex > 0 && NPTrackingTools.TT_IsTrackableTracked(activeRigidBodyIndex))
            {
                //Bad frames could make us lose track of the clamp while actually tracking another marker, so the flags are checked again here.
                clampNotTrackedCount++;
                // Example: with LowExposureFrameCountWhenAlternating = 2, lost frames 1 and 2 are
                // still processed, frames 3 to 6 return early, and from frame 7 on processing
                // resumes with IsTrackingClamp false. Frames with no tracked stinger side leave
                // both counters unchanged.
                if (IsTrackingClamp == true)
                {
                    IsTrackingClamp = false;
                    clampTrackedCount = 0;
                }

                //Occasional frames with higher exposures may contain the other clamp marker, so these frames are skipped before dropping out of the tracking state.
                if (clampNotTrackedCount >= Camera.Instance.LowExposureFrameCountWhenAlternating + 1  && clampNotTrackedCount <= Camera.Instance.LowExposureFrameCountWhenAlternating + 4)
                    return;  //we can exit early since the current frame is not tracked ("Cycling" state)

            }

            // The debug string grows by one letter per processed frame: T while tracking the
            // clamp, F otherwise.
            if(IsDebugEnabled && IsTrackingClamp == true)
            {
                IsTrackingClampDebug = IsTrackingClampDebug + "T";
            }
            else if(IsDebugEnabled)
            {
                IsTrackingClampDebug = IsTrackingClampDebug + "F";
            }

            // Runs only while _isWorkSurfaceNormalAdjustedForTilt is false, and this block then
            // sets it. Crossing twice removes the normal's component along the A-to-B joint
            // direction. Example: joint (1,0,0) and normal (0.1,1,0) give (0,0,1) after the first
            // cross and (0,1,0) after the second. A normal parallel to the joint gives a zero
            // cross product.
            if (!_isWorkSurfaceNormalAdjustedForTilt)
            {  //START ADJUST NORMAL FOR GUN AXIS TILT
                var weldJointVectorA = Vector3.Subtract(CalibrationPointB, CalibrationPointA);
                weldJointVectorA = Vector3.Normalize(weldJointVectorA);
                var torchAxisProjectOnPlaneIntersectionVector = Vector3.Cross(weldJointVectorA, WorkSurfaceNormalVector);
                WorkSurfaceNormalVector = Vector3.Cross(torchAxisProjectOnPlaneIntersectionVector, weldJointVectorA);
                WorkSurfaceNormalVector = Vector3.Normalize(WorkSurfaceNormalVector);
                // The adjusted, unposed normal is also copied to the working field, which
                // FilterClamp overwrites with a clamp-posed normal on tracked frames.
                _workSurfaceNormalVector = WorkSurfaceNormalVector;
                _isWorkSurfaceNormalAdjustedForTilt = true;
            }  //END ADJUST NORMAL FOR GUN AXIS TILT

            // With no rigid bodies, neither the clamp filter nor the state machine runs for this
            // frame.
            if (frame.RigidBodyList.Count == 0)
                log.Debug("The Mocap frame contained no rigid bodies in its rigid body list.");
            else
            {
                //-need to be sure we have latest rigid body info on STICK
                _clampRigidBody = frame.RigidBodyList[0];
                if (_clampRigidBody == null)
                    log.Debug("AlgorithmCoordinator.Update(): Clamp rigid body rigid body not found in frame.RigidBodyList.");
                else
                {
                    // Cleared every frame so that a flag from an earlier outlier frame does not
                    // carry over when FilterOutliers is off or the clamp is untracked.
                    IsClampOutlier = false;
                    // FilterClamp runs before the state machine, so the state machine sees this
                    // frame's clamp-posed calibration points.
                    FilterClamp(frame);
                    StateMachine.Update(frame);

                    // LogFrameData itself returns at once unless recording.
                    if (IsDebugEnabled)
                        LogFrameData(frame);
                    
                }
            }
        }

        /// <summary>
        /// Returns the first tracked stinger side, checked in the fixed order 1, 2, 3, 4, or -1
        /// when none is tracked.
        /// </summary>
        private int GetActiveRigidBodyIndex(MocapFrame frame)
        {
            var index = -1;
            // Each count check guards the list index. A frame holding only the clamp body
            // therefore returns -1.
            if (frame.RigidBodyList.Count > 1 && frame.RigidBodyList[1].Tracked)
                return 1;
            if (frame.RigidBodyList.Count > 2 && frame.RigidBodyList[2].Tracked)
                return 2;
            if (frame.RigidBodyList.Count > 3 && frame.RigidBodyList[3].Tracked)
                return 3;
            if (frame.RigidBodyList.Count > 4 && frame.RigidBodyList[4].Tracked)
                return 4;
            return index;
        }

        /// <summary>
        /// Moves the calibration points, tool axis and surface normal from clamp space into the
        /// clamp's current pose. With FilterOutliers on, an outlier pose leaves the previous
        /// points, clamp y and marker tracker untouched, although the filter's normal is still
        /// taken. With it off, every tracked pose is used and the filter only has its averagers
        /// fed. When the clamp is untracked, nothing is transformed and only marker visibility is
        /// checked.
        /// </summary>
        private void FilterClamp(MocapFrame frame)
        {
            _atLeastOneClampMarkerVisible = false;

            if (_clampRigidBody != null && _clampRigidBody.Tracked)
            {
                _atLeastOneClampMarkerVisible = false;

                var newClampSurfaceNormal = Vector3.TransformNormal(WorkSurfaceNormalVector, _clampRigidBody.Matrix);
                if (FilterOutliers)
                {
                    IsClampOutlier = _clampFilter.Filter(newClampSurfaceNormal, _clampRigidBody.Position, frame.NormalizedTimeStamp);
                    // The surface normal comes from the filter even on frames it flags as
                    // outliers.
                    _workSurfaceNormalVector = _clampFilter.ClampSurfaceNormal;
                    if (!IsClampOutlier)
                    {
                        _clampPositionY = _clampRigidBody.y;
                        _calibrationPointA = Vector3.Transform(CalibrationPointA, _clampRigidBody.Matrix);
                        _calibrationPointB = Vector3.Transform(CalibrationPointB, _clampRigidBody.Matrix);
                        _calibrationToolAxis = Vector3.TransformNormal(CalibrationToolAxis, _clampRigidBody.Matrix);

                        _clampMarkerTracker.UpdateMarkers(_clampRigidBody);
                    }

                }
                else
                {
                    _clampPositionY = _clampRigidBody.y;
                    _workSurfaceNormalVector = Vector3.TransformNormal(WorkSurfaceNormalVector, _clampRigidBody.Matrix);
                    _calibrationPointA = Vector3.Transform(CalibrationPointA, _clampRigidBody.Matrix);
                    _calibrationPointB = Vector3.Transform(CalibrationPointB, _clampRigidBody.Matrix);
                    _calibrationToolAxis = Vector3.TransformNormal(CalibrationToolAxis, _clampRigidBody.Matrix);
                    // Keeps the filter's averagers fed with every tracked pose while filtering is
                    // off.
                    _clampFilter.UpdateAveragers(newClampSurfaceNormal, _clampRigidBody.Position, frame.NormalizedTimeStamp);
                }
            }
            else
            {
                // The last transformed points stay in place. Only marker visibility is refreshed
                // for DisregardStingerData.
                _atLeastOneClampMarkerVisible = _clampMarkerTracker.IsAtLeastOneClampMarkerVisible(frame.MarkerList);
            }
        }
        
        /// <summary>
        /// On the first call the raw distance along the weld only sets the weld direction, and no
        /// averagers are populated. Every later call passes the per-frame work angle, travel angle,
        /// CTWD, aim and distance to PopulateFirstStageAveragers.
        /// </summary>
        public override void CalculateWeldTechniqueParameters(MocapFrame frame)
        {
            var workAngle = 0.0;
            var travelAngle = 0.0;
            var ctwd = 0.0;
            var aim = 0.0;
            var distanceAlongWeld = 0.0;

            _midPoint = Vector3.MidPoint(_calibrationPointA, _calibrationPointB);

            CalculateCommon();
            // Both handlers here compute the work angle from the coordinator's torch-axis
            // projection fields, not from the 0.0 passed in.
            workAngle = StickWeldTypeConventionHandler.CalculateWorkAngle(workAngle);
            travelAngle = CalculateTravelAngle();
            CalculateCTWDAndAim(out ctwd, out aim, out distanceAlongWeld);
            // The raw distance is kept as text for the test log's RawDistAlongWeld column.
            if (IsDebugEnabled)
                RawDistanceAlongWeldDebug = distanceAlongWeld.ToString("0.00");
            if (!_weldDirectionSet)
            {
                SetWeldDirection(distanceAlongWeld);
                _weldDirectionSet = true;
            }
            else
            {
                PopulateFirstStageAveragers(frame, workAngle, travelAngle, ctwd, aim, distanceAlongWeld);
            }
        }

        /// <summary>
        /// Returns true whenever the clamp rigid body is tracked or FilterClamp last saw at least
        /// one clamp marker.
        /// </summary>
        public override bool DisregardStingerData()
        {
            var isClampTracking = (_clampRigidBody.Tracked || _atLeastOneClampMarkerVisible);
            return isClampTracking;
        }
        
        /// <summary>
        /// Maps sides A to D onto rigid body indices 1 to 4, the same slots GetActiveRigidBodyIndex
        /// scans. Any other side gives -1.
        /// </summary>
        public override int GetSideRigidBodyIndex(SmartStingerSide side)
        {
            var index = -1;
            switch (side)
            {
                case SmartStingerSide.SideA:
                    index = 1;
                    break;
                case SmartStingerSide.SideB:
                    index = 2;
                    break;
                case SmartStingerSide.SideC:
                    index = 3;
                    break;
                case SmartStingerSide.SideD:
                    index = 4;
                    break;

            }

            return index;
        }
        /// <summary>
        /// Builds the result from the rolling averages rather than the latest frame. The travel
        /// speeds are scaled by 60000. Example: a stage-2 average of 0.005 becomes 300.
        /// </summary>
        public override StickAlgorithmItem PopulateAlgorithmItem()
        {
            // The technique stays 3 when any average is NaN. Otherwise it is 1 for a positive
            // travel angle and 2 for zero or negative.
            const int techniqueUnknown = 3;
            var isWorkAngleWithinLimits = false;
            var isTravelAngleWithinLimits = false;
            var isAimWithinLimits = false;
            var isTravelSpeedWithinLimits = false;
            var isTechniqueCorrect = false;
            var isValidData = false;

            var technique = techniqueUnknown;
            var isTechniqueDataValid = false;
            var verticalDirection = 0;
            var verticalDirectionIsCorrect = false;
            var workAngle = _workAngleTimedRollingAverage.Average;
            var travelAngle = _travelAngleTimedRollingAverage.Average;
            var ctwd = _ctwdTimedRollingAverageStage2.Average;
            var travelSpeed = _travelSpeedTimedRollingAverageStage2.Average * 60000;
            var aim = _aimTimedRollingAverageStage2.Average;
            var distanceAlongWeld = _distanceAlongWeldTimedRollingAverage.Average;
            var upDownTravelSpeed = _upDownTravelSpeedRollingAverage.Average * 60000;

            // The up/down travel speed is not part of this NaN test.
            isValidData = !(double.IsNaN(workAngle) || double.IsNaN(travelAngle) || double.IsNaN(ctwd) || double.IsNaN(travelSpeed) || double.IsNaN(aim) ||
                double.IsNaN(distanceAlongWeld));

            if(isValidData)
            {
                technique = travelAngle > 0 ? 1 : 2;
                // Skipped on invalid data, which leaves isTechniqueCorrect false.
                isTechniqueCorrect = DetermineIfTechniqueIsCorrect(technique, TravelAngleTarget);
            }

            if (IsVertical)
            {  
                var clampUpVector = ClampUpDownCalculator.GetClampUpVector(_clampPositionY);
                // c is the A-to-B joint vector projected on the clamp up vector. Example: target
                // Up, averaged speed 12 and c = -3 give -12; target Down with the same values
                // gives 12. A value of c = 0 counts as non-negative.
                var c = Vector3.Dot(Vector3.Subtract(_calibrationPointB, _calibrationPointA), clampUpVector);
                if (VerticalProgressionTarget == "Up")
                    travelSpeed = c >= 0 ? travelSpeed : -travelSpeed;
                else
                    travelSpeed = c >= 0 ? -travelSpeed : travelSpeed;

                // The direction is 0 whenever the data is invalid. Correctness needs 1 with target
                // Up or -1 with target Down.
                verticalDirection = isValidData ? CalculateVerticalDirection(clampUpVector, upDownTravelSpeed, IsRecording) : 0;
                if (verticalDirection == 1 && VerticalProgressionTarget == "Up")
                    verticalDirectionIsCorrect = true;
                else if (verticalDirection == -1 && VerticalProgressionTarget == "Down")
                    verticalDirectionIsCorrect = true;
                else
                    verticalDirectionIsCorrect = false;
            }

            // Outside recording, the speed is reported unsigned, which undoes the vertical sign
            // above.
            if (!IsRecording)
                travelSpeed = Math.Abs(travelSpeed);

            isWorkAngleWithinLimits = MathHelper.IsBetweenInclusive(workAngle, WorkAngleLowerLimit, WorkAngleUpperLimit);
            isTravelAngleWithinLimits = MathHelper.IsBetweenInclusive(travelAngle, TravelAngleLowerLimit, TravelAngleUpperLimit);
            isAimWithinLimits = MathHelper.IsBetweenInclusive(aim, AimLowerLimit, AimUpperLimit);
            isTravelSpeedWithinLimits = MathHelper.IsBetweenInclusive(travelSpeed, TravelSpeedLowerLimit, TravelSpeedUpperLimit);
            // All four inclusive limit checks must pass for the technique data to count as valid.
            isTechniqueDataValid = isWorkAngleWithinLimits && isTravelAngleWithinLimits && isAimWithinLimits && isTravelSpeedWithinLimits;

            // A NaN rotation becomes 0 before the cast to short, and the cast drops the fraction.
            var screenRotation = double.IsNaN(_screenRotationTimedRollingAverage.Average) ? 0 : _screenRotationTimedRollingAverage.Average;

            // While recording, the vertical direction is reported only once
            // _travelSpeedAveragersReset is set, and 0 before that. VerticalDirectionIsCorrect
            // still uses the uncorrected direction.
            var correctVerticalDirection = _travelSpeedAveragersReset || !IsRecording ? verticalDirection : 0;

            // Example: threshold 10 with factor 1.5 gives 15. These widened thresholds go only to
            // IsFarFromWeldJointAfterBeingNear, while IsNearWeldJoint gets just ctwd and aim.
            var nearJointCTWDThresholdWithHysterisis = DistanceAtWhichNearWeldJointCTWDThreshold * DistanceAtWhichNearWeldJointHisteresisFactor;
            var nearJointAimThresholdWithHysterisis = DistanceAtWhichNearWeldJointAIMThreshold * DistanceAtWhichNearWeldJointHisteresisFactor;

            // IsTracking reflects only the NaN test, not the limit checks.
            var stickAlgorithmItem = new StickAlgorithmItem
                {
                    WorkAngle = workAngle,
                    TravelAngle = travelAngle,
                    CTWD = ctwd,
                    TravelSpeed = travelSpeed,
                    Aim = aim,
                    Technique = technique,
                    TechniqueIsCorrect = isTechniqueCorrect,
                    VerticalDirection = correctVerticalDirection,
                    VerticalDirectionIsCorrect = verticalDirectionIsCorrect,
                    IsTracking = isValidData,
                    ElapsedTime = _elapsedTimeTotal - _elapsedTimeStamp,
                    WorkAngleIsWithinLimits = isWorkAngleWithinLimits,
                    TravelAngleIsWithinLimits = isTravelAngleWithinLimits,
                    TravelSpeedIsWithinLimits = isTravelSpeedWithinLimits,
                    AimIsWithinLimits = isAimWithinLimits,
                    DistanceAlongWeld = distanceAlongWeld,
                    ScreenRotation = (short)screenRotation,
                    IsAimMirrored = StickWeldAxisConventionHandler.IsAimMirrored(),
                    IsWorkAngleMirrored = StickWeldAxisConventionHandler.IsWorkAngleMirrored(),
                    IsTravelAngleMirrored = StickWeldAxisConventionHandler.IsTravelAngleMirrored(),
                    DistanceTraveled = _distanceTraveled,
                    IsNearWeldJoint = IsNearWeldJoint(ctwd, aim),
                    IsFarFromWeldJointAfterBeingNear = IsFarFromWeldJointAfterBeingNear(ctwd, aim, nearJointCTWDThresholdWithHysterisis, nearJointAimThresholdWithHysterisis),
                    IsStickToShort = IsStickTooShort(ctwd),
                };

            if (IsDebugEnabled)
            {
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
                AppendDebugLine("IsTrackingClamp", IsTrackingClampDebug);
                AppendDebugLine("DistAlongWeld", distanceAlongWeld.ToString());

                string upVector = ClampUpDownCalculator.GetClampUpVector(_clampPositionY).ToString();
                Vector3 jointVector = Vector3.Zero;
                // Orients the debug joint vector toward the higher calibration point in Y. When
                // both points have equal Y, it points from A to B.
                if (_calibrationPointA.Y > _calibrationPointB.Y)
                {
                    jointVector = Vector3.Subtract(_calibrationPointA, _calibrationPointB);
                }
                else
                {
                    jointVector = Vector3.Subtract(_calibrationPointB, _calibrationPointA);
                }
                jointVector = Vector3.Normalize(jointVector);
                AppendDebugLine("UpVector", upVector.ToString());
                AppendDebugLine("JointVector", jointVector.ToString());
            }


            return stickAlgorithmItem;
        }

        /// <summary>
        /// Returns 1 or -1 by comparing A and B along the up vector, and 0 when they are level.
        /// Example while recording: A at 5 and B at 2 with speed 0.3 gives -1, and with speed -0.3
        /// gives 1. A zero speed gives 0. When not recording, only the heights count, as if the
        /// speed were positive.
        /// </summary>
        private int CalculateVerticalDirection(Vector3 clampUpVector, double travelSpeed, bool isActiveMode)
        {
            var calibrationAPostionInClampUpDownDirection = Vector3.Dot(_calibrationPointA, clampUpVector);
            var calibrationBPositionInClampUpDownDirection = Vector3.Dot(_calibrationPointB, clampUpVector);

            if (IsDebugEnabled)
            {
                var jointVector = Vector3.Subtract(CalibrationPointB, CalibrationPointA);
                jointVector = Vector3.Normalize(jointVector);
                clampUpVector = Vector3.Normalize(clampUpVector);
                var jointAngleFromUpVector = Vector3.AngleBetween(jointVector, clampUpVector);
            }
            var verticalDirection = 0;
            if (isActiveMode)
            {
                if (travelSpeed > 0.0)
                {
                    if (calibrationAPostionInClampUpDownDirection > calibrationBPositionInClampUpDownDirection)
                        verticalDirection = -1;
                    else if (calibrationAPostionInClampUpDownDirection < calibrationBPositionInClampUpDownDirection)
                        verticalDirection = 1;
                }
                else if (travelSpeed < 0.0)
                {
                    if (calibrationAPostionInClampUpDownDirection > calibrationBPositionInClampUpDownDirection)
                        verticalDirection = 1;
                    else if (calibrationAPostionInClampUpDownDirection < calibrationBPositionInClampUpDownDirection)
                        verticalDirection = -1;
                }
            }
            else
            {
                if (calibrationAPostionInClampUpDownDirection > calibrationBPositionInClampUpDownDirection)
                    verticalDirection = -1;
                else if (calibrationAPostionInClampUpDownDirection < calibrationBPositionInClampUpDownDirection)
                    verticalDirection = 1;
            }

            return verticalDirection;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Uses the same averages, 60000 scaling and NaN test as PopulateAlgorithmItem, but without
        /// the vertical sign handling or Math.Abs. It adds one row per processed frame to
        /// StickWeldTestLogger.
        /// </summary>
        private void LogFrameData(MocapFrame frame)
        {
            if (!IsRecording)
                return;

            var workAngle = _workAngleTimedRollingAverage.Average;
            var travelAngle = _travelAngleTimedRollingAverage.Average;
            var ctwd = _ctwdTimedRollingAverageStage2.Average;
            var travelSpeed = _travelSpeedTimedRollingAverageStage2.Average * 60000;
            var aim = _aimTimedRollingAverageStage2.Average;
            var distanceAlongWeld = _distanceAlongWeldTimedRollingAverage.Average;
            var upDownTravelSpeed = _upDownTravelSpeedRollingAverage.Average * 60000;
            var isValidData = !(double.IsNaN(workAngle) || double.IsNaN(travelAngle) || double.IsNaN(ctwd) || double.IsNaN(travelSpeed) || double.IsNaN(aim) ||
                double.IsNaN(distanceAlongWeld));

            var stickWeldTestLogItem = new StickWeldTestLogItem
            {
                ElapsedTime = _elapsedTimeTotal - _elapsedTimeStamp,
                IsTracking = isValidData,
                IsTrackingStinger = SmartStingerRigidBody.Tracked,
                IsTrackingClamp = IsTrackingClamp,

                AveDistAlongWeld = distanceAlongWeld,
                RawDistAlongWeld = RawDistanceAlongWeldDebug,
                DistanceTraveled = DistanceTraveledDebug,

                WorkAngle = workAngle,
                TravelAngle = travelAngle,
                ArcLengthIdx = isValidData ? ArcLengthIndexFactor * ArcCharacteristicsStreamer.VoltsAverage : double.NaN,
                CTWD = ctwd,
                Aim = aim,
                AveTravelSpeed = travelSpeed,
                RawTravelSpeed = _distanceAlongWeldTimedRollingDelta.DeltaValueOverTime * 60000,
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
                IsClampOutlier = IsClampOutlier.ToString(),
                RigidBody = frame.RigidBodyList.ToString()
            };

            StickWeldTestLogger.Add(stickWeldTestLogItem);



        }
        #endregion
    }
}
