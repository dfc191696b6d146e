/*
 * Runs the arm-weld pipeline for each motion-capture frame on the camera thread. Update drops
 * frames in the transition window between active and low-exposure tracking, squares the work
 * surface normal against the weld line once, and takes the clamp from rigid-body slot 0.
 * FilterClamp then moves the clamp-local calibration points, tool axis and normal into the clamp's
 * current pose before the frame goes to the smart-gun state machine.
 * CalculateWeldTechniqueParameters feeds work angle, travel angle, CTWD, travel speed and aim into
 * first-stage averagers. PopulateAlgorithmItem reads the rolling averages back, fixes signs for
 * vertical welds and passive mode, checks each value against inclusive limits and resets the
 * per-frame debug tallies.
 */
using System;
using System.Linq;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.Algorithms.SmartGunStates;
using Quadavex.LiveArc.ServiceModels.Models;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.Smartgun;
using Quadavex.LiveArc.Realtime.RigidBodies;

namespace Quadavex.LiveArc.Realtime.Algorithms
{
    public class ArmWeldAlgorithmCoordinator : AlgorithmCoordinator
    {
        #region Debug
        private string _angleErrorDebug = "";
        private string _spatialErrorDebug = "";
        private string _isOutlierDebug = "";
        internal string _leftAngleDeug = "";
        internal string _rightAngleDebug = "";
        internal string _topAngleDebug = "";
        internal string _angleDiffDebug = "";
        private string _isClampTrackedDebug = "";
        internal string _smartGunStateDebug = "";
        private string _surfaceNormalDebug = "";
        private string _downVectorDebug = "";
        private string _angleBetweenSurfaceNormalAndDownVectorDebug = "";
        #endregion Debug

        #region Member data

        /// <summary>
        /// Created with this coordinator as its context and started in
        /// ArmTransitionToLeftLEDOnState; Update calls it last, after the clamp transforms for the
        /// frame are done.
        /// </summary>
        public Smartgun.SmartgunStateMachine<ArmWeldAlgorithmCoordinator> StateMachine { get; set; }

        /// <summary>
        /// Consulted only when FilterOutliers is true.
        /// </summary>
        private ClampFilter _clampFilter;
        /// <summary>
        /// Holds clamp marker positions from the last accepted filtered pose, for checking frames
        /// where the clamp body itself is not tracked.
        /// </summary>
        private ClampMarkerTracker _clampMarkerTracker;
        /// <summary>
        /// Recomputed on every FilterClamp call; true only when the clamp body is untracked and a
        /// loose marker lies near a remembered clamp marker.
        /// </summary>
        internal bool _atLeastOneClampMarkerVisible;

        /// <summary>
        /// Clamp height from the last accepted pose, used for the clamp up vector on vertical
        /// welds; it keeps its old value while the clamp is untracked or rejected.
        /// </summary>
        float _clampPositionY = 0;
        #endregion Member data

        public ArmWeldAlgorithmCoordinator(int frameInterval)
            : base(frameInterval)
        {
            _clampFilter = new ClampFilter();
            // Initialize builds the filter's rolling averagers, so it must run before Filter is
            // called.
            _clampFilter.Initialize();
            _clampMarkerTracker = new ClampMarkerTracker();
            // With filtering off, FilterClamp applies every tracked clamp pose directly.
            this.FilterOutliers = false;

            this.StateMachine = new SmartgunStateMachine<ArmWeldAlgorithmCoordinator>(this);
            this.StateMachine.SetState(new ArmTransitionToLeftLEDOnState());
        }

        public bool IsVertical { get; set; }

        public String VerticalProgressionTarget { get; set; }

        public bool IsClampTracking { get; private set; }

        public ClampUpDownCalculator ClampUpDownCalculator { get; set; }

        #region Dirty Flag
        public bool FilterOutliers { get; set; }

        /// <summary>
        /// A change of state resets the opposite counter, so each counter measures only the current
        /// run.
        /// </summary>
        bool trackingClamp = false;

        /// <summary>
        /// Length of the current run of frames with an active body tracked but no clamp; it drives
        /// the frame-discard window in Update.
        /// </summary>
        int clampNotTrackedCount = 0;

        int clampTrackedCount = 0;
        #endregion Dirty Flag

        /// <summary>
        /// Update() is called on the camera thread every time the cameras calculate new 3D mocap data.
        /// </summary>
        public override void Update(MocapFrame frame)
        {
            // The result is the first tracked body in slots 1 to 3, or -1 if none is tracked.
            int activeRigidBodyIndex = GetActiveRigidBodyIndex(frame);

            //--- Bracketing for really low exposure tracked area
            
            if (frame.RigidBodyList.Count > 0 && frame.RigidBodyList[0].Tracked && activeRigidBodyIndex > 0 && NPTrackingTools.TT_IsTrackableTracked(activeRigidBodyIndex)) // anything besides clamp is true and clamp is visible
            {
                // Frames with no tracked active body change neither counter.
                clampTrackedCount++;
                if (!trackingClamp)
                {
                    trackingClamp = true;
                    clampNotTrackedCount = 0;
                }
            }
            else if (activeRigidBodyIndex > 0 && NPTrackingTools.TT_IsTrackableTracked(activeRigidBodyIndex))
            {
                // An active body without the clamp starts or extends a not-tracked run.
                clampNotTrackedCount++;
                if (trackingClamp)
                {
                    trackingClamp = false;
                    clampTrackedCount = 0;
                }
                // With LowExposureFrameCountWhenAlternating at 3, frames 4 to 7 of a not-tracked
                // run are dropped and frames 1 to 3 and 8 onward go on. Neither FilterClamp nor
                // the state machine sees a dropped frame.
                if (clampNotTrackedCount >= Cameras.Camera.Instance.LowExposureFrameCountWhenAlternating + 1 && clampNotTrackedCount <= Cameras.Camera.Instance.LowExposureFrameCountWhenAlternating + 4)
                {
                    // Discard this frame.  We are on the transition frame between active and low
                    return;
                }
            }

            //--- Invert the Calibrated Work Surface or Weld Joint Normal Vector if it was defined by a smart tool that points in the wrong direction at the work surface.
            if (!this._isWorkSurfaceNormalAdjustedForTilt)
            {
                // Runs once. With v1 as the unit weld line and v2 = v1 cross N, v2 cross v1 is N
                // with its component along the weld line removed. For A=(0,0,0), B=(2,0,0) and
                // N=(1,1,0): v1=(1,0,0), v2=(0,0,1), and the new normal is (0,1,0).
                Vector3 v1 = Vector3.Subtract(this.CalibrationPointB, this.CalibrationPointA);
                v1 = Vector3.Normalize(v1);
                Vector3 v2 = Vector3.Cross(v1, this.WorkSurfaceNormalVector);
                this.WorkSurfaceNormalVector = Vector3.Cross(v2, v1);  // now we should have a vector that is orthogonal to weld joint and lined up with work surface normal
                this.WorkSurfaceNormalVector = Vector3.Normalize(this.WorkSurfaceNormalVector);

                // Seeds the per-frame normal with the squared-up value; FilterClamp overwrites it
                // whenever the clamp is tracked.
                this._workSurfaceNormalVector = this.WorkSurfaceNormalVector;

                this._isWorkSurfaceNormalAdjustedForTilt = true;
            }

            // This check comes after the one-time normal adjustment, so that adjustment also
            // happens on an empty frame.
            if (frame.RigidBodyList.Count == 0)
            {
                // This could mean that the Clamp hasn't been created yet in MotionAnalysis.
                log.Debug("The Mocap frame contained no rigid bodies in its rigid body list.");
                return;
            }

            // Slot 0 is taken as the clamp by position alone. If it is null, the frame ends
            // without updating transforms or the state machine.
            this._clampRigidBody = frame.RigidBodyList[0]; // Assume the clamp rigid body is in the Cameras frames rigid body list at slot 0.

            if (this._clampRigidBody == null)
            {
                log.Debug("AlgorithmCoordinator.Update(): Clamp rigid body rigid body not found in frame.RigidBodyList.");
                return; // can't calculate.
            }

            if (this._clampRigidBody.Tracked)
            {
                // One letter is added per frame until PopulateAlgorithmItem reads and clears the
                // string, so the report shows whether the clamp was tracked in any frame since the
                // last item.
                this._isClampTrackedDebug += "T";
                this._surfaceNormalDebug = this._workSurfaceNormalVector.ToString();
                // ClampUpDownCalculator must be assigned before the first frame with a tracked
                // clamp, since it is dereferenced here. The angle uses the per-frame normal, which
                // still holds the previous transform because FilterClamp runs afterward.
                Vector3 vector = this.ClampUpDownCalculator.GetClampDownVector(this._clampRigidBody.Position.Y);
                this._downVectorDebug = vector.ToString();
                this._angleBetweenSurfaceNormalAndDownVectorDebug = MathHelper.ToDegrees((float)Vector3.AngleBetween(this._workSurfaceNormalVector, vector)).ToString();
            }
            else
            {
                this._isClampTrackedDebug += "F";
            }

            // Transforms are updated before the state machine runs, so anything it reads from the
            // calibration fields reflects this frame's clamp pose.
            FilterClamp(frame);

            #region StateMachine
            StateMachine.Update(frame);
            #endregion StateMachine
        }

        public void CalculateWeldTechniqueParameters(MocapFrame frame)
        {
            double workAngle = 0;
            double travelAngle = 0;
            double ctwd = 0;
            double travelSpeed = 0;
            double aim = 0;

            // Weld direction is set on the first call only; later calls reuse it.
            if (!this._weldDirectionSet)
            {
                this.SetWeldDirection(); // Loop through welding fixture if it hasn't been done yet. This has to be done during real time after the fixture, welding directive, and other information is set.
                this._weldDirectionSet = true;
            }

            // The midpoint uses the transformed calibration points, so it follows the clamp.
            this._midPoint = Vector3.MidPoint(this._calibrationPointA, this._calibrationPointB);

            // CalculateCommon runs before the convention handler, whose work-angle code reads the
            // coordinator's torch-axis projection fields.
            this.CalculateCommon();
            
            // The zero passed in is only a starting value; the handlers shown compute the angle
            // from the projections and ignore their argument.
            workAngle = this.WeldTypeConventionHandler.CalculateWorkAngle(workAngle);
            travelAngle = this.CalculateTravelAngle();
            this.CalculateCTWDAndAim(out ctwd, out travelSpeed, out aim);

            //Average them in
            this.PopulateFirstStageAveragers(frame, workAngle, travelAngle, ctwd, travelSpeed, aim);
        }

        public override AlgorithmItem PopulateAlgorithmItem()
        {
            bool workAngleIsWithinLimits = false;
            bool travelAngleIsWithinLimits = false;
            bool ctwdIsWithinLimits = false;
            bool aimIsWithinLimits = false;
            bool travelSpeedIsWithinLimits = false;
            bool isTracking = false;
            // 3 is reported when the averages are not tracking; 1 and 2 are set only while
            // tracking.
            int technique = 3;
            bool technqiueIsCorrect = false;
            int verticalDirection = 0;
            bool verticalDirectionIsCorrect = false;

            double workAngle = this._workAngleTimedRollingAverage.Average;
            double travelAngle = this._travelAngleTimedRollingAverage.Average;
            double ctwd = this._ctwdTimedRollingAverageStage2.Average;
            // Travel speeds are scaled by 60000 before the sign fixes and limit checks, so the
            // speed limits are compared in the scaled units.
            double travelSpeed = this._travelSpeedTimedRollingAverageStage2.Average * 60000;
            double aim = this._aimTimedRollingAverageStage2.Average;
            double distanceAlongWeld = this._distanceAlongWeldTimedRollingAverage.Average;
            double upDownTravelSpeed = this._upDownTravelSpeedRollingAverage.Average * 60000;

            // A NaN in any of these six averages marks the whole item as not tracking; the up/down
            // travel speed average is not part of this test.
            isTracking = !double.IsNaN(workAngle) && !double.IsNaN(travelAngle) && !double.IsNaN(ctwd) && !double.IsNaN(travelSpeed) && !double.IsNaN(aim) && !double.IsNaN(distanceAlongWeld);

            if (isTracking)
            {
                // A travel angle of exactly 0 counts as technique 2.
                technique = travelAngle > 0 ? 1 : 2;
                technqiueIsCorrect = this.DetermineIfTechniqueIsCorrect(technique, this.TravelAngleTarget);
            }

            if (IsVertical)
            {
                Vector3 clampUpVector = this.ClampUpDownCalculator.GetClampUpVector(this._clampPositionY);
                // Positive when the direction from A to B has a component along the clamp up
                // vector.
                float weldDirectionDotClampUp = Vector3.Dot(Vector3.Subtract(this._calibrationPointB, this._calibrationPointA), clampUpVector);
                // For an Up target, the speed keeps its sign when A to B runs upward and flips
                // otherwise. Any other target string, not only Down, takes the opposite rule: with
                // the dot at 5, a Down target and speed 12, the result is -12.
                if (VerticalProgressionTarget == "Up")
                {
                    travelSpeed = weldDirectionDotClampUp >= 0 ? travelSpeed : -travelSpeed;
                }
                else
                {
                    travelSpeed = weldDirectionDotClampUp >= 0 ? -travelSpeed : travelSpeed;
                }

                // Uses the averaged up/down speed; when not tracking, the direction is 0, which
                // neither target accepts.
                verticalDirection = isTracking ? this.CalculateVerticalDirection(clampUpVector, upDownTravelSpeed, this.IsActiveMode) : 0;
                // && binds tighter than ||, so this is true only for 1 with Up or -1 with Down.
                verticalDirectionIsCorrect = verticalDirection == 1 && VerticalProgressionTarget == "Up" || verticalDirection == -1 && VerticalProgressionTarget == "Down";
            }

            // Passive mode makes the speed non-negative after the vertical sign fix, so that fix
            // only shows in active mode.
            travelSpeed = this.IsActiveMode ? travelSpeed : System.Math.Abs(travelSpeed);

            // Every limit check includes both ends of its range.
            workAngleIsWithinLimits = MathHelper.IsBetweenInclusive<double>(workAngle, this.WorkAngleLowerLimit, this.WorkAngleUpperLimit);
            travelAngleIsWithinLimits = MathHelper.IsBetweenInclusive<double>(travelAngle, this.TravelAngleLowerLimit, this.TravelAngleUpperLimit);
            ctwdIsWithinLimits = MathHelper.IsBetweenInclusive<double>(ctwd, this.CTWDLowerLimit, this.CTWDUpperLimit);
            aimIsWithinLimits = MathHelper.IsBetweenInclusive<double>(aim, this.AimLowerLimit, this.AimUpperLimit);
            travelSpeedIsWithinLimits = MathHelper.IsBetweenInclusive<double>(travelSpeed, this.TravelSpeedLowerLimit, this.TravelSpeedUpperLimit);

            // NaN rotation becomes 0, and the cast to short drops any fraction, so 12.7 becomes
            // 12.
            double screenRotation = double.IsNaN(this._screenRotationTimedRollingAverage.Average) ? 0 : this._screenRotationTimedRollingAverage.Average;
            // In active mode, the direction is reported only after the travel-speed averagers have
            // been reset, and is 0 otherwise; VerticalDirectionIsCorrect still uses the unmasked
            // value.
            int reportedVerticalDirection = (this._travelSpeedAveragersReset || !this.IsActiveMode) ? verticalDirection : 0;

            AlgorithmItem algorithmItem = new AlgorithmItem()
            {
                WorkAngle = workAngle,
                TravelAngle = travelAngle,
                CTWD = ctwd,
                TravelSpeed = travelSpeed,
                Aim = aim,
                Technique = technique,
                TechniqueIsCorrect = technqiueIsCorrect,
                VerticalDirection = reportedVerticalDirection,
                VerticalDirectionIsCorrect = verticalDirectionIsCorrect,
                IsTracking = isTracking,
                ElapsedTime = this._elapsedTimeTotal - this._elapsedTimeStamp,
                WorkAngleIsWithinLimits = workAngleIsWithinLimits,
                TravelAngleIsWithinLimits = travelAngleIsWithinLimits,
                CTWDIsWithinLimits = ctwdIsWithinLimits,
                TravelSpeedIsWithinLimits = travelSpeedIsWithinLimits,
                AimIsWithinLimits = aimIsWithinLimits,
                DistanceAlongWeld = distanceAlongWeld,
                ScreenRotation = (short)screenRotation,
                IsAimMirrored = this.WeldTypeConventionHandler.IsAimMirrored(),
                IsWorkAngleMirrored = this.WeldTypeConventionHandler.IsWorkAngleMirrored(),
                IsTravelAngleMirrored = this.WeldTypeConventionHandler.IsTravelAngleMirrored(),
                DistanceTraveled = this._distanceTraveled
            };

            #region Debug
            this.AppendDebugLine("Smartgun State Is ", this._smartGunStateDebug);

            if (this.IsDebugEnabled)
            {
                // With debug on, the letters collapse to true if the clamp was tracked in any
                // frame since the last item.
                this._isClampTrackedDebug = this._isClampTrackedDebug.Contains("T") ? "true" : "false";
            }
            this.AppendDebugLine("Is Clamp Tracked", this._isClampTrackedDebug);
            // Cleared here so that the next item starts a fresh tally.
            this._isClampTrackedDebug = ""; // do this to accumulate
            this.AppendDebugLine("Left Angle", this._leftAngleDeug);
            this.AppendDebugLine("Right Angle", this._rightAngleDebug);
            this.AppendDebugLine("Top Angle", this._topAngleDebug);
            this.AppendDebugLine("Angle Diff", this._angleDiffDebug);

            this.AppendDebugLine("-----------------------------", "");

            this.AppendDebugLine("SurfaceNormal", this._surfaceNormalDebug);
            this.AppendDebugLine("DownVector", this._downVectorDebug);
            this.AppendDebugLine("Angle Between", this._angleBetweenSurfaceNormalAndDownVectorDebug);
            #endregion Debug

            return algorithmItem;
        }

        private int CalculateVerticalDirection(Vector3 clampUpVector, double travelSpeed, bool isActiveMode)
        {
            // Heights of A and B along the clamp up vector; comparing them tells whether B lies
            // above or below A.
            float pointADotProduct = Vector3.Dot(this._calibrationPointA, clampUpVector);
            float pointBDotProduct = Vector3.Dot(this._calibrationPointB, clampUpVector);

            int direction = 0;

            // In active mode, the sign of the up/down speed also enters; in passive mode only the
            // joint's orientation counts.
            if (isActiveMode)
            {
                // Positive speed gives 1 when B is higher and -1 when A is higher.
                if (travelSpeed > 0)
                {
                    if (pointADotProduct > pointBDotProduct)
                    {
                        direction = -1;
                    }
                    else if (pointADotProduct < pointBDotProduct)
                    {
                        direction = 1;
                    }
                }
                else if (travelSpeed < 0)
                {
                    // Negative speed reverses that: with A at 10, B at 30 and speed -5, the result
                    // is -1. A speed of exactly 0 leaves 0.
                    if (pointADotProduct > pointBDotProduct)
                    {
                        direction = 1;
                    }
                    else if (pointADotProduct < pointBDotProduct)
                    {
                        direction = -1;
                    }
                }
            }
            else
            {
                // Passive mode matches the positive-speed case; A and B at equal height give 0.
                if (pointADotProduct > pointBDotProduct)
                {
                    direction = -1;
                }
                else if (pointADotProduct < pointBDotProduct)
                {
                    direction = 1;
                }
            }

            return direction;
        }

        private int GetActiveRigidBodyIndex(MocapFrame frame)
        {
            int activeRigidBodyIndex = -1;
            // Slot 0 is skipped because Update treats it as the clamp. Lower slots win, so with
            // slots 1 and 3 tracked the result is 1.
            if (frame.RigidBodyList.Count > 1 && frame.RigidBodyList[1].Tracked)
            {
                activeRigidBodyIndex = 1;
            }
            else if (frame.RigidBodyList.Count > 2 && frame.RigidBodyList[2].Tracked)
            {
                activeRigidBodyIndex = 2;
            }
            else if (frame.RigidBodyList.Count > 3 && frame.RigidBodyList[3].Tracked)
            {
                activeRigidBodyIndex = 3;
            }
            return activeRigidBodyIndex;
        }

        /// <summary>
        /// Do any necessary filtering on the clamp data and apply to the calculations and averagers
        /// </summary>
        /// <param name="frame"></param>
        private void FilterClamp(MocapFrame frame)
        {
            // Reset each frame so that an earlier true cannot carry over.
            _atLeastOneClampMarkerVisible = false;

            if (_clampRigidBody != null && _clampRigidBody.Tracked)
            {
                _atLeastOneClampMarkerVisible = false;
                
                if (this.FilterOutliers)
                {
                    // The clamp-local normal is carried into the current pose so it can be
                    // compared with the averaged world-space normals.
                    Vector3 rbSurfaceNormal = Vector3.TransformNormal(WorkSurfaceNormalVector, _clampRigidBody.Matrix);
                    bool isClampOutlier = this._clampFilter.Filter(rbSurfaceNormal, _clampRigidBody.Position, frame.NormalizedTimeStamp);
                    // The per-frame normal takes the rolling average even when this sample is
                    // rejected, so it smooths over single-frame noise.
                    _workSurfaceNormalVector = this._clampFilter.ClampSurfaceNormal;

                    if (this.IsDebugEnabled)
                    {
                        _angleErrorDebug = MathHelper.ToDegrees((float)_clampFilter.AngleError).ToString("f6");
                        _spatialErrorDebug = _clampFilter.SpatialError.ToString("f6");
                        _isOutlierDebug = isClampOutlier.ToString();
                    }

                    // On a rejected pose, the calibration points, tool axis, clamp height and
                    // markers keep their previous values.
                    if (!isClampOutlier)
                    {
                        _clampPositionY = _clampRigidBody.y;

                        _calibrationPointA = Vector3.Transform(this.CalibrationPointA, _clampRigidBody.Matrix);
                        _calibrationPointB = Vector3.Transform(this.CalibrationPointB, _clampRigidBody.Matrix);
                        _calibrationToolAxis = Vector3.TransformNormal(CalibrationToolAxis, _clampRigidBody.Matrix);
                        // Markers are refreshed only here, on the filtering path.
                        _clampMarkerTracker.UpdateMarkers(_clampRigidBody);
                    }
                }
                else
                {
                    _clampPositionY = _clampRigidBody.y;

                    // Each frame transforms the clamp-local properties into the underscore fields.
                    // The clamp-local values are never overwritten, so transforms do not compound
                    // across frames.
                    _workSurfaceNormalVector = Vector3.TransformNormal(this.WorkSurfaceNormalVector, _clampRigidBody.Matrix);
                    _calibrationPointA = Vector3.Transform(this.CalibrationPointA, _clampRigidBody.Matrix);
                    _calibrationPointB = Vector3.Transform(this.CalibrationPointB, _clampRigidBody.Matrix);
                    _calibrationToolAxis = Vector3.TransformNormal(CalibrationToolAxis, _clampRigidBody.Matrix);
                }
            }
            else
            {
                // With the clamp body lost, this checks whether loose markers still sit at
                // remembered clamp marker positions.
                _atLeastOneClampMarkerVisible = _clampMarkerTracker.IsAtLeastOneClampMarkerVisible(frame.MarkerList);
            }
        }
    }
}
