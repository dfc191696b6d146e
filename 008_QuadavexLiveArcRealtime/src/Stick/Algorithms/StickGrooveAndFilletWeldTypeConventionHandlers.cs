/*
 * Provides two weld-type strategies that the stick coordinator delegates to. They turn its
 * torch-axis projections, the distances to the work surface and its normal plane, and the aim
 * points into a work angle, a CTWD value, an aim and a distance along the weld. Both read the
 * coordinator's per-frame fields directly, so their results depend on the coordinator having posed
 * the calibration points and axes first. The groove handler works only from the work surface plane
 * and reports a signed work angle. The fillet handler takes the nearer plane for CTWD, picks the
 * aim point by which plane is hit first, and folds the work angle into 0 to 180.
 */
using System;
using Quadavex.LiveArc.Shared;
using System.Linq;
using Quadavex.LiveArc.DataTransferObjects;
using Quadavex.LiveArc.Mathematics;
using RealtimeSharedObjects;
using Quadavex.LiveArc.DevicesAPI;
using Quadavex.LiveArc.ServiceModels.Models;
namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    public class StickGrooveWeldTypeConventionHandler : StickWeldTypeConventionHandler
    {
        public StickGrooveWeldTypeConventionHandler(StickAlgorithmCoordinator stickAlgorithmCoordinator)
            :base(stickAlgorithmCoordinator)
        {}

        /// <summary>
        /// Maps the torch projections x (along the work surface) and y (along its normal) to a
        /// signed angle between -180 and 180 by quadrant. Example: x = 1, y = 1 gives 135; x = -1,
        /// y = 1 gives -135; x = 1, y = -1 gives 45; x = -1, y = -1 gives -45.
        /// </summary>
        public override double CalculateWorkAngle(double workAngle)
        {
            double workAngleRelativeToMachine = 0;
            float torchProjectedAxisInToXDirection = _stickAlgorithmCoordinator._torchAxisProjectionOnToWorkSurfaceVector;
            float torchProjectedAxisInToYDirectionForWorkAngle = _stickAlgorithmCoordinator._torchAxisProjectionOnToWorkSurfaceNormalVector;

            // The exact-zero cases come first, so the atan divisions below never divide by zero.
            // Both projections at zero give 180.
            if (torchProjectedAxisInToXDirection == 0 && torchProjectedAxisInToYDirectionForWorkAngle >= 0)
            { //between 90 and 180
                workAngleRelativeToMachine = 180;
            }
            else if (torchProjectedAxisInToXDirection == 0 && torchProjectedAxisInToYDirectionForWorkAngle < 0)
            { //between 0 and 180
                workAngleRelativeToMachine = 0;
            }
            else if (torchProjectedAxisInToXDirection >= 0 && torchProjectedAxisInToYDirectionForWorkAngle == 0)
            { //between 0 and 180.
                workAngleRelativeToMachine = 90;
            }
            else if (torchProjectedAxisInToXDirection < 0 && torchProjectedAxisInToYDirectionForWorkAngle == 0)
            { // between 0 and -180
                workAngleRelativeToMachine = -90;
            }
            else if (torchProjectedAxisInToXDirection > 0 && torchProjectedAxisInToYDirectionForWorkAngle > 0)
            { //between 90 and 180
                workAngleRelativeToMachine = 90 + Math.Abs(MathHelper.ToDegrees((float)Math.Atan(torchProjectedAxisInToYDirectionForWorkAngle / torchProjectedAxisInToXDirection)));
            }
            else if (torchProjectedAxisInToXDirection < 0 && torchProjectedAxisInToYDirectionForWorkAngle > 0)
            { //between -90 and -180
                workAngleRelativeToMachine = -90 - Math.Abs(MathHelper.ToDegrees((float)Math.Atan(torchProjectedAxisInToYDirectionForWorkAngle / torchProjectedAxisInToXDirection)));
            }
            else if (torchProjectedAxisInToXDirection < 0 && torchProjectedAxisInToYDirectionForWorkAngle < 0)
            { //between -90 and 0
                // For negative y the ratio is inverted to x over y, so the angle is measured from
                // the normal axis. Example: x = -1, y = -3 gives about -18.4.
                workAngleRelativeToMachine = -Math.Abs(MathHelper.ToDegrees((float)Math.Atan(torchProjectedAxisInToXDirection / torchProjectedAxisInToYDirectionForWorkAngle)));
            }
            else if (torchProjectedAxisInToXDirection > 0 && torchProjectedAxisInToYDirectionForWorkAngle < 0)
            { //between 0 and 90
                workAngleRelativeToMachine = Math.Abs(MathHelper.ToDegrees((float)Math.Atan(torchProjectedAxisInToXDirection / torchProjectedAxisInToYDirectionForWorkAngle)));
            }

            return workAngleRelativeToMachine;
        }

        /// <summary>
        /// Uses only the distance to the work surface, as a magnitude. The normal-plane distance is
        /// not used.
        /// </summary>
        public override double CalculateCTWD(double ctwdToWorkSurface, double ctwdToWorkSurfaceNormal)
        {
            var ctwd = Math.Abs(ctwdToWorkSurface);

            return ctwd;
        }
  
        /// <summary>
        /// Always aims at the work-surface hit point. The distance along the weld is the A-to-aim
        /// vector projected on the joint vector, and the aim is the remaining perpendicular part by
        /// Pythagoras. Example: a vector of length 5 with 3 along the joint gives isd 16 and an aim
        /// of 4. That is negated when the vector points along _workSurfaceVector, and becomes 0
        /// when it is perpendicular to it.
        /// </summary>
        public override void CalculateWeldSpecificAim(out double aim, out double distanceAlongWeld, bool isHittingWorkSurfaceNormalPlaneFirst, 
                Vector3 aimPointOnWorkSurface, Vector3 aimPointOnWorkSurfaceNormal)
        {
            var aimPoint = aimPointOnWorkSurface;
            var aimVectorRelativeToWeldJointVector = Vector3.Subtract(aimPoint, _stickAlgorithmCoordinator._calibrationPointA);
            float aimVectorFromPointALength = aimVectorRelativeToWeldJointVector.Length();

            distanceAlongWeld = Vector3.Dot(aimVectorRelativeToWeldJointVector, _stickAlgorithmCoordinator._weldJointVector);
            // Magnitudes at or below _tinyNumberThreshold snap to zero.
            distanceAlongWeld = Math.Abs(distanceAlongWeld) > _stickAlgorithmCoordinator._tinyNumberThreshold ? distanceAlongWeld : 0.0;
             
            aimVectorFromPointALength = aimVectorFromPointALength > _stickAlgorithmCoordinator._tinyNumberThreshold ? aimVectorFromPointALength : 0;
            var isd = Math.Pow(aimVectorFromPointALength, 2) - Math.Pow(Math.Abs(distanceAlongWeld), 2);

            aim = 0.0;
            // When isd is zero or negative, for example after rounding with the aim point on the
            // joint line, aim stays 0 instead of becoming a NaN square root.
            if (isd > 0)
            {
                aim = Math.Sqrt(isd);

                //The sign of the aim is taken from the projection of the aim vector onto the Work Surface vector.
                aim = aim * -Math.Sign(Vector3.Dot(aimVectorRelativeToWeldJointVector, _stickAlgorithmCoordinator._workSurfaceVector));
            }
        }
    }

    public class StickFilletWeldTypeConventionHandler : StickWeldTypeConventionHandler
    {
        public StickFilletWeldTypeConventionHandler(StickAlgorithmCoordinator algorithmCoordinator)
            : base(algorithmCoordinator)
        { }

        /// <summary>
        /// Unlike the groove version, both sides of the normal fold into one unsigned range from 0
        /// to 180. Example: x = 1, y = 1 and x = -1, y = 1 both give 135; x = -1, y = -1 and x = 1,
        /// y = -1 both give 45. A zero y with any nonzero x gives 90.
        /// </summary>
        public override double CalculateWorkAngle(double workAngle)
        {
            double workAngleRelativeToMachine = 0;
            float torchProjectedAxisInToXDirection = _stickAlgorithmCoordinator._torchAxisProjectionOnToWorkSurfaceVector;
            float torchProjectedAxisInToYDirectionForWorkAngle = _stickAlgorithmCoordinator._torchAxisProjectionOnToWorkSurfaceNormalVector;

            if (torchProjectedAxisInToXDirection == 0 && torchProjectedAxisInToYDirectionForWorkAngle >= 0)
            { //between 90 and 180
                workAngleRelativeToMachine = 180;
            }
            else if (torchProjectedAxisInToXDirection == 0 && torchProjectedAxisInToYDirectionForWorkAngle < 0)
            { //between 0 and 180
                workAngleRelativeToMachine = 0;
            }
            else if (torchProjectedAxisInToYDirectionForWorkAngle == 0)
            { //between 0 and 180.
                workAngleRelativeToMachine = 90;
            }
            else if (torchProjectedAxisInToXDirection > 0 && torchProjectedAxisInToYDirectionForWorkAngle > 0)
            { //between 90 and 180
                workAngleRelativeToMachine = 90 + Math.Abs(MathHelper.ToDegrees((float)Math.Atan(torchProjectedAxisInToYDirectionForWorkAngle / torchProjectedAxisInToXDirection)));
            }
            else if (torchProjectedAxisInToXDirection < 0 && torchProjectedAxisInToYDirectionForWorkAngle > 0)
            { //between 90 and 180
                workAngleRelativeToMachine = 90 + Math.Abs(MathHelper.ToDegrees((float)Math.Atan(torchProjectedAxisInToYDirectionForWorkAngle / torchProjectedAxisInToXDirection)));
            }
            else if (torchProjectedAxisInToXDirection < 0 && torchProjectedAxisInToYDirectionForWorkAngle < 0)
            { //between 0 and 90
                workAngleRelativeToMachine = Math.Abs(MathHelper.ToDegrees((float)Math.Atan(torchProjectedAxisInToXDirection / torchProjectedAxisInToYDirectionForWorkAngle)));
            }
            else if (torchProjectedAxisInToXDirection > 0 && torchProjectedAxisInToYDirectionForWorkAngle < 0)
            { //between 0 and 90
                workAngleRelativeToMachine = Math.Abs(MathHelper.ToDegrees((float)Math.Atan(torchProjectedAxisInToXDirection / torchProjectedAxisInToYDirectionForWorkAngle)));
            }

            return workAngleRelativeToMachine;
        }

        /// <summary>
        /// Takes the smaller magnitude of the two plane distances. Example: -8 and 5 give 5.
        /// </summary>
        public override double CalculateCTWD(double ctwdToWorkSurface, double ctwdToWorkSurfaceNormal)
        {
            var ctwd = Math.Abs(ctwdToWorkSurface) < Math.Abs(ctwdToWorkSurfaceNormal) ? Math.Abs(ctwdToWorkSurface) : Math.Abs(ctwdToWorkSurfaceNormal);

            return ctwd;
        }

        /// <summary>
        /// Chooses the aim point on whichever plane is reported as hit first. It then signs the aim
        /// by the tool axis component within that plane. The distance along the weld and the aim
        /// magnitude follow the same projection and Pythagoras steps as the groove handler.
        /// </summary>
        public override void CalculateWeldSpecificAim(out double aim, out double distanceAlongWeld, bool isHittingWorkSurfaceNormalPlaneFirst,
                Vector3 aimPointOnWorkSurface, Vector3 aimPointOnWorkSurfaceNormal)
        {
            Vector3 aimPoint;

            // Each value is the tool axis's scalar component along the given coordinator axis,
            // multiplied back onto that axis.
            var torchAxisProjectionOnillumination = Vector3.Dot(_stickAlgorithmCoordinator._calibrationToolAxis, _stickAlgorithmCoordinator._workSurfaceVector) * _stickAlgorithmCoordinator._workSurfaceVector;
            var torchAxisProjectionOnillumination2 = Vector3.Dot(_stickAlgorithmCoordinator._calibrationToolAxis, _stickAlgorithmCoordinator._workSurfaceNormalVector) * _stickAlgorithmCoordinator._workSurfaceNormalVector;

            int aimDirection;

            if (isHittingWorkSurfaceNormalPlaneFirst)
            {
                aimPoint = aimPointOnWorkSurfaceNormal;
                var aimVectorRelativeToActiveSidePoint = Vector3.Subtract(aimPoint, _stickAlgorithmCoordinator._calibrationPointA);
                // The normal-plane branch negates its sign, while the work-surface branch does
                // not. A perpendicular aim vector gives 0, and the aim is then 0 as well.
                aimDirection = -Math.Sign(Vector3.Dot(torchAxisProjectionOnillumination2, aimVectorRelativeToActiveSidePoint));
            }
            else
            {
                aimPoint = aimPointOnWorkSurface;
                var aimVectorRelativeToActiveSidePoint = Vector3.Subtract(aimPoint, _stickAlgorithmCoordinator._calibrationPointA);
                aimDirection = Math.Sign(Vector3.Dot(torchAxisProjectionOnillumination, aimVectorRelativeToActiveSidePoint));
            }

            var aimVectorRelativeToPointA = Vector3.Subtract(aimPoint, _stickAlgorithmCoordinator._calibrationPointA);
            var aimVectorFromPointALength = aimVectorRelativeToPointA.Length();

            distanceAlongWeld = Vector3.Dot(aimVectorRelativeToPointA, _stickAlgorithmCoordinator._weldJointVector);
            distanceAlongWeld = Math.Abs(distanceAlongWeld) > _stickAlgorithmCoordinator._tinyNumberThreshold ? distanceAlongWeld : 0.0;
           
            aimVectorFromPointALength = aimVectorFromPointALength > _stickAlgorithmCoordinator._tinyNumberThreshold ? aimVectorFromPointALength : 0;
            var isd = Math.Pow(aimVectorFromPointALength, 2) - Math.Pow(Math.Abs(distanceAlongWeld), 2);

            aim = 0.0;
            if (isd > 0)
            {
                aim = Math.Sqrt(isd);

                aim = aim * aimDirection;
            }
        }
    }
}
