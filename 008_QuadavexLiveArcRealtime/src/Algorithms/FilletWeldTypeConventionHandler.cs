/*
 * Applies fillet-weld conventions to the coordinator's results. Work angle comes from the torch
 * axis projections onto the work surface and its normal, and CTWD is the nearer of the two plane
 * distances. Signed aim comes from whichever plane the torch axis hits first. Every method reads
 * the coordinator's per-frame fields, so results are current only after those fields are updated
 * for the frame. Aim and work angle are reported mirrored when the tool axis has a positive
 * component along the work surface vector.
 */
using Quadavex.LiveArc.Mathematics;
using System;
using System.Linq;

namespace Quadavex.LiveArc.Realtime.Algorithms
{
    public class FilletWeldTypeConventionHandler : WeldTypeConventionHandler
    {
        public FilletWeldTypeConventionHandler(AlgorithmCoordinator algorithmCoordinator)
            : base(algorithmCoordinator)
        {
        }

        /// <summary>
        /// The argument is ignored. With u as the surface projection and w as the normal
        /// projection, w &gt; 0 gives 90 + |atan(w/u)|, between 90 and 180, and w &lt; 0 gives
        /// |atan(u/w)|, between 0 and 90. So u = 1, w = 1 gives 135, and u = -1, w = -1 gives 45.
        /// </summary>
        public override double CalculateWorkAngle(double workAngle) // Based on (projectionOfTorchAxisOntoSurfaceVector) and (projectionOfTorchAxisOntoSurfaceNormalVector)
        {
            float workAngleCalc = 0.0f;
            float undefinedVar = this._algorithmCoordinator._torchAxisProjectionOnToWorkSurfaceVector;
            float workVar = this._algorithmCoordinator._torchAxisProjectionOnToWorkSurfaceNormalVector;

            // When both projections are zero, this branch is taken and the result is 180.
            if (undefinedVar == 0 && workVar >= 0)
            {
                workAngleCalc = 180;
            }
            else if (undefinedVar == 0 && workVar < 0)
            {
                workAngleCalc = 0; // if this is the case, we're welding plate with no fillet, which is ambigious
            }
            else if (workVar == 0)
            {
                // Reached only when u is nonzero.
                workAngleCalc = 90;
            }
            else if (undefinedVar > 0 && workVar > 0)
            {
                workAngleCalc = 90 + System.Math.Abs(MathHelper.ToDegrees((float)System.Math.Atan(workVar / undefinedVar)));
            }
            else if (undefinedVar < 0 && workVar > 0)
            {
                workAngleCalc = 90 + System.Math.Abs(MathHelper.ToDegrees((float)System.Math.Atan(workVar / undefinedVar)));
            }
            else if (undefinedVar < 0 && workVar < 0)
            {
                workAngleCalc = System.Math.Abs(MathHelper.ToDegrees((float)System.Math.Atan(undefinedVar / workVar)));
            }
            else if (undefinedVar > 0 && workVar < 0)
            {
                workAngleCalc = System.Math.Abs(MathHelper.ToDegrees((float)System.Math.Atan(undefinedVar / workVar)));
            }

            return workAngleCalc;
        }

        public override double CalculateCTWD(double ctwdToWorkSurface, double ctwdToWorkSurfaceNormal)
        {
            // Uses the smaller absolute distance, so -12 and 8 give 8.
            return ((System.Math.Abs(ctwdToWorkSurface)) < System.Math.Abs(ctwdToWorkSurfaceNormal) ? System.Math.Abs(ctwdToWorkSurface) : System.Math.Abs(ctwdToWorkSurfaceNormal));
        }

        public override void CalculateWeldSpecificAim(out double aim, out double distanceAlongWeld, bool isHittingWorkSurfaceNormalPlaneFirst, Vector3 aimPointOnWorkSurface, Vector3 aimPointOnWorkSurfaceNormal)
        {
            Vector3 torchAxisProjectionOnToWorkSurface = Vector3.Dot(this._algorithmCoordinator._calibrationToolAxis, this._algorithmCoordinator._workSurfaceVector) * this._algorithmCoordinator._workSurfaceVector;
            Vector3 torchAxisProjectionOnToWorkSurfaceNormal = Vector3.Dot(this._algorithmCoordinator._calibrationToolAxis, this._algorithmCoordinator._workSurfaceNormalVector) * this._algorithmCoordinator._workSurfaceNormalVector;

            Vector3 aimPoint;
            int aimDirection;
            Vector3 toolAxisVectorFromCalibrationPointAToAimPoint;
            if (isHittingWorkSurfaceNormalPlaneFirst)
            {
                aimPoint = aimPointOnWorkSurfaceNormal;
                toolAxisVectorFromCalibrationPointAToAimPoint = Vector3.Subtract(aimPoint, this._algorithmCoordinator._calibrationPointA);  // a  vector from origin
                // A zero dot product gives an aimDirection of 0, which forces the aim to 0.
                aimDirection = -System.Math.Sign(Vector3.Dot(torchAxisProjectionOnToWorkSurfaceNormal, toolAxisVectorFromCalibrationPointAToAimPoint)); // dot product of two vectors to determine if they point go in the same direction or not
            }
            else
            {
                aimPoint = aimPointOnWorkSurface;
                toolAxisVectorFromCalibrationPointAToAimPoint = Vector3.Subtract(aimPoint, this._algorithmCoordinator._calibrationPointA);
                // On the surface plane the sign is not negated, unlike the normal-plane branch.
                aimDirection = System.Math.Sign(Vector3.Dot(torchAxisProjectionOnToWorkSurface, toolAxisVectorFromCalibrationPointAToAimPoint));
            }

            float hypotenuse = toolAxisVectorFromCalibrationPointAToAimPoint.Length(); // imporantly the hypotenuse is the non projected length, ie the actual CTWD. We must use this for our math to be correct. In order to get the projected lengths we can just use Pythagorean theorem later for distanceFromDirectionalCalibrationPointToAimPoint and then once again to calculate aim
            // Component of the A-to-aim-point vector along the weld joint vector; values no larger
            // in size than _tinyNumberThreshold become 0.
            distanceAlongWeld = Vector3.Dot(toolAxisVectorFromCalibrationPointAToAimPoint, this._algorithmCoordinator._weldJointVector);
            distanceAlongWeld = System.Math.Abs(distanceAlongWeld) > this._algorithmCoordinator._tinyNumberThreshold ? distanceAlongWeld : 0;
            hypotenuse = hypotenuse > this._algorithmCoordinator._tinyNumberThreshold ? hypotenuse : 0;

            // Aim is the remaining leg of the triangle: a hypotenuse of 5 and a distance along the
            // weld of 3 give 4. When the distance along the weld is at least the hypotenuse, the
            // square is not positive and aim stays 0, which also avoids a square root of a
            // negative.
            double aimLengthSquared = System.Math.Pow(hypotenuse, 2) - System.Math.Pow(System.Math.Abs(distanceAlongWeld), 2); // using pythagorean
            aim = 0; // Vector3.Length() values are always positive.
            if (aimLengthSquared > 0)
            {
                aim = System.Math.Sqrt(aimLengthSquared);
                aim = aim * aimDirection;
            }
        }

        public override bool IsAimMirrored()
        {
            float toolAxisVectorProjectedOntoWorkSurfaceVectorDotProduct = Vector3.Dot(this._algorithmCoordinator._calibrationToolAxis, this._algorithmCoordinator._workSurfaceVector);
            // Uses the same test as IsWorkAngleMirrored, so for fillets the two flags always
            // agree.
            bool isAimMirrored = toolAxisVectorProjectedOntoWorkSurfaceVectorDotProduct > 0;

            return isAimMirrored;
        }

        public override bool IsWorkAngleMirrored()
        {
            float toolAxisVectorProjectedOntoWorkSurfaceVectorDotProduct = Vector3.Dot(this._algorithmCoordinator._calibrationToolAxis, this._algorithmCoordinator._workSurfaceVector);
            bool isWorkAngleMirrored = toolAxisVectorProjectedOntoWorkSurfaceVectorDotProduct > 0;

            return isWorkAngleMirrored;
        }

        public override bool IsTravelAngleMirrored()
        {
            return false;
        }
    }
}
