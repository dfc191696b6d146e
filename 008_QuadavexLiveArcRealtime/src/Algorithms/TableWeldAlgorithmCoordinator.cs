using System;
using log4net;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.Algorithms.SmartGunStates;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.Services;
using Quadavex.LiveArc.Realtime.Smartgun;

namespace Quadavex.LiveArc.Realtime.Algorithms
{
    /// <summary>
    /// Coordinator for table welds; it corrects the table normal for tilt once, then hands each
    /// frame with rigid bodies to the smartgun state machine.
    /// </summary>
    public class TableWeldAlgorithmCoordinator : AlgorithmCoordinator
    {
        internal string _leftAngleDeug;
        internal string _rightAngleDebug;
        internal string _topAngleDebug;
        internal string _angleDiffDebug;
        
        #region Properties

        /// <summary>
        /// Drives which LED marker set is read each frame; created in the constructor and starting
        /// in the top-LED transition state.
        /// </summary>
        public SmartgunStateMachine<TableWeldAlgorithmCoordinator> StateMachine { get; set; }

        public float TopAngleThreshold { get; set; }

        #endregion

        public TableWeldAlgorithmCoordinator(int frameIntervalVal) : base(frameIntervalVal)
        {
            // The state machine must exist before SetState is called on it.
            StateMachine = new SmartgunStateMachine<TableWeldAlgorithmCoordinator>(this);
            // Go ahead and set the initial state to transitioning to the top LED.
            this.StateMachine.SetState(new TableTransitionToTopLEDOnState());
        }

        #region AlgorithmCoordinator Brokerage

        /// <summary>
        /// Will be called called whenever new frame data from a mocap device is available.
        /// </summary>
        /// <param name="frame">The most recent mocap frame to be input into the algorithm chain for processing.</param>
        public override void Update(MocapFrame frame)
        {
            // Need to adjust the table normal according to the rotation angle about the axis formed from point A and B of the calibration process 
            // which take place BEFORE the technique is chosen. TopAngle is the average rotation angle into that plane.  Note that if the user is
            // running the old calibration tool and not the calibration frame tool, this method will basically do nothing.
            AdjustTableNormalForTilt();

            // Frames with no rigid bodies are dropped before the state machine sees them, so
            // states need not handle an empty list. The tilt correction above still runs for such
            // frames.
            if (frame.RigidBodyList.Count == 0)
            {
                AlgorithmCoordinator.log.Debug("The Mocap frame contained no rigid bodies in its rigid body list.");
                return;
            }

            StateMachine.Update(frame);
        }

        /// <summary>
        /// Called AFTER Put message into the queue. 
        /// </summary>
        /// <returns></returns>
        public void CalculateWeldTechniqueParameters(MocapFrame frame)
        {
            double workAngle = 0.0;
            double travelAngle = 0.0;
            double ctwdToIntersectionPoint = 0.0;
            double aim = 0.0;
            double distanceAlongWeld = 0.0;

            // We only do this in CalculateWeldTechniqueParameters because we know we are not active yet.
            if (!_weldDirectionSet)
            {
                // The weld direction is set once on the first calculated frame and then reused;
                // the flag keeps later frames from resetting it.
                SetWeldDirection();
                _weldDirectionSet = true;
            }
            // The midpoint of calibration points A and B is recomputed on every frame, so it
            // follows any change to those points.
            _midPoint = Vector3.MidPoint(_calibrationPointA, _calibrationPointB);

            // We are only concerned about X, Y, and Z when calculating all of the technique data, we don't need any rotational
            // data yet.
            CalculateCommon();

            // Calculate the work angle.
            workAngle = WeldTypeConventionHandler.CalculateWorkAngle(workAngle);

            // Calculate the travel angle
            travelAngle = CalculateTravelAngle();

            // Calculate the CTWD and aim
            CalculateCTWDAndAim(out ctwdToIntersectionPoint, out aim, out distanceAlongWeld);

            // Push the values to the appropriate buffers.
            PopulateFirstStageAveragers(frame, workAngle, travelAngle, ctwdToIntersectionPoint, aim, distanceAlongWeld);
        }

        /// <summary>
        /// Called AFTER Put message into the queue.  At this point we know that algorithm has started, and that we are 
        /// producing valid technique values. At this point we need to check to see if any of the values are out of range 
        /// and set DataGood appropiately.
        /// </summary>
        /// <returns></returns>
        public override AlgorithmItem PopulateAlgorithmItem()
        {
            // Every flag starts false and technique starts at 3, so a frame that is not tracking
            // reports technique 3 with TechniqueIsCorrect false.
            bool workAngleIsWithinLimits = false;
            bool travelAngleIsWithinLimits = false;
            bool ctwdIsWithinLimits = false;
            bool travelSpeedIsWithinLimits = false;
            bool aimIsWithinLimits = false;
            bool isTracking = false;
            int technique = 3;
            bool techniqueIsCorrect = false;

            double workAngleAve = _workAngleTimedRollingAverage.Average;
            double travelAngleAve = _travelAngleTimedRollingAverage.Average;
            double ctwdAve = _ctwdTimedRollingAverageStage2.Average;
            // Speed averages are multiplied by 60000; for example 0.005 per millisecond becomes
            // 300 per minute, assuming the averagers run in per-millisecond units.
            double travelSpeedAve = _travelSpeedTimedRollingAverageStage2.Average * 60000.0f;
            double aimAve = _aimTimedRollingAverageStage2.Average;
            double distanceAlongWeld = _distanceAlongWeldTimedRollingAverage.Average;
            // The up-down speed is computed here but is not put into the item.
            double upDownTravelSpeed = _upDownTravelSpeedRollingAverage.Average * 60000.0f;
            
            // Set the trackng flag if all of the values are not Not a Number.
            isTracking = !double.IsNaN(workAngleAve)
                        && !double.IsNaN(travelAngleAve)
                        && !double.IsNaN(ctwdAve)
                        && !double.IsNaN(travelSpeedAve)
                        && !double.IsNaN(aimAve)
                        && !double.IsNaN(distanceAlongWeld);

            // Determine the process mode the user has assumed prior to calculating all of the is IN RANGE flags .
            if (isTracking)
            {
                // Determine the process mode the user has assumed based on what value the travel angle is.
                technique = travelAngleAve > 0 ? 1 : 2;

                // Now see if the chosen technique is correct
                techniqueIsCorrect = DetermineIfTechniqueIsCorrect(technique, TravelAngleTarget);
            }

            // A NaN average makes IsBetweenInclusive false by ordinary comparison rules, so lost
            // tracking also clears the limit flags.
            workAngleIsWithinLimits = MathHelper.IsBetweenInclusive(workAngleAve, WorkAngleLowerLimit, WorkAngleUpperLimit);
            travelAngleIsWithinLimits = MathHelper.IsBetweenInclusive(travelAngleAve, TravelAngleLowerLimit, TravelAngleUpperLimit);
            ctwdIsWithinLimits = MathHelper.IsBetweenInclusive(ctwdAve, CTWDLowerLimit, CTWDUpperLimit);
            aimIsWithinLimits = MathHelper.IsBetweenInclusive(aimAve, AimLowerLimit, AimUpperLimit);
            travelSpeedIsWithinLimits = MathHelper.IsBetweenInclusive(travelSpeedAve, TravelSpeedLowerLimit, TravelSpeedUpperLimit);

            // DataGood needs all five values to be within limits; technique correctness plays no
            // part in it.
            bool dataGood = workAngleIsWithinLimits
                        && travelAngleIsWithinLimits
                        && ctwdIsWithinLimits
                        && aimIsWithinLimits
                        && travelSpeedIsWithinLimits;
            // A NaN screen rotation is sent as 0. Other values are cast to short, so any
            // fractional part is dropped.
            double normalizedScreenRotation = (double.IsNaN(_screenRotationTimedRollingAverage.Average)) ? 0 : _screenRotationTimedRollingAverage.Average;
            // Outside active mode only the magnitude of speed is reported; in active mode its sign
            // is kept.
            travelSpeedAve = IsActiveMode ? travelSpeedAve : Math.Abs(travelSpeedAve);

            // These values need to match order with those in AlgorithmItem. The values outside of AlgorithmItem are sent to the machine in the same order as well.
            AlgorithmItem item = new AlgorithmItem()
            {
                WorkAngle = workAngleAve,
                TravelAngle = travelAngleAve,
                CTWD = ctwdAve,
                TravelSpeed = travelSpeedAve,
                Aim = aimAve,
                Technique = technique,
                TechniqueIsCorrect = techniqueIsCorrect,
                VerticalDirection = 0,
                VerticalDirectionIsCorrect = true,
                IsTracking = isTracking,
                ElapsedTime = _elapsedTimeTotal - _elapsedTimeStamp,
                WorkAngleIsWithinLimits = workAngleIsWithinLimits,
                TravelAngleIsWithinLimits = travelAngleIsWithinLimits,
                CTWDIsWithinLimits = ctwdIsWithinLimits,
                TravelSpeedIsWithinLimits = travelSpeedIsWithinLimits,
                AimIsWithinLimits = aimIsWithinLimits,
                DistanceAlongWeld = distanceAlongWeld,
                ScreenRotation = (short)normalizedScreenRotation,
                IsAimMirrored = WeldTypeConventionHandler.IsAimMirrored(),
                IsWorkAngleMirrored = WeldTypeConventionHandler.IsWorkAngleMirrored(),
                IsTravelAngleMirrored = WeldTypeConventionHandler.IsTravelAngleMirrored(),
                DistanceTraveled = _distanceTraveled,
            };

            // The debug angles are whatever the last LED state wrote to these fields; they may be
            // null or out of date.
            AppendDebugLine("Left Angle", _leftAngleDeug);
            AppendDebugLine("Right Angle", _rightAngleDebug);
            AppendDebugLine("Top Angle", _topAngleDebug);
            AppendDebugLine("Angle Diff", _angleDiffDebug);

            return item;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Rebuilds the work surface normal so it is perpendicular to the A-to-B calibration axis
        /// while keeping its side, which removes any part of it that lies along that axis.
        /// </summary>
        private void AdjustTableNormalForTilt()
        {
            // Only do this on the first go-around since our 'top angle' calculation should be depicting how many degrees the 
            // center axis (direction of our tilt) is rotated from the vertical axis.
            if (!_isWorkSurfaceNormalAdjustedForTilt)
            {
                // Tilt of table is the 'angle between normal and vertical'. Work with a vector made up of point A to point B.
                Vector3 abVector = Vector3.Subtract(CalibrationPointB, CalibrationPointA);

                // Normalize this vector so it becomes a unit vector
                abVector = Vector3.Normalize(abVector);

                // Take cross product of A->B and the work surface normal unit vector to get the resultant 'northward' vector.
                Vector3 northwardFacingResultantVector = Vector3.Cross(abVector, WorkSurfaceNormalVector);

                // Take the cross product of the 'northward' vector and the A->B 'westward' vector to get the normal for the tilted table.
                WorkSurfaceNormalVector = Vector3.Cross(northwardFacingResultantVector, abVector);
                // The first cross product is only unit length when the old normal is perpendicular
                // to A-to-B, so the result is normalized again here. If A equals B the vectors are
                // degenerate.
                WorkSurfaceNormalVector = Vector3.Normalize(WorkSurfaceNormalVector);

                // Now set _worksurfaceNormal to the new tilt adjusted normal.
                _workSurfaceNormalVector = WorkSurfaceNormalVector;

                // Finally, flag that we've performed this calculation so that we don't keep rotating this normal, because we want
                // the same rotation to be applied to every subsequent frame.
                _isWorkSurfaceNormalAdjustedForTilt = true;
            }
        }

        #endregion
    }
}
