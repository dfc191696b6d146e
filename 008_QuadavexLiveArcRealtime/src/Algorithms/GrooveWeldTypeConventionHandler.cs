using Quadavex.LiveArc.Mathematics;
using System;
using System.Linq;

namespace Quadavex.LiveArc.Realtime.Algorithms
{
    public class GrooveWeldTypeConventionHandler : WeldTypeConventionHandler
    {
        public GrooveWeldTypeConventionHandler(AlgorithmCoordinator algorithmCoordinator)
            : base(algorithmCoordinator)
        {
        }

        /// <summary>
        /// Signed version of the fillet rule, ranging over -180 to 180. For example, -1 and 1 give
        /// -135, and -1 and -1 give -45, where fillet would give 135 and 45.
        /// </summary>
        public override double CalculateWorkAngle(double workAngle) // Will behave differently for Fillet and Groove. This significantly changes the resulting workAngle
        {
            float workAngleCalc = 0.0f;
            float undefinedVar = this._algorithmCoordinator._torchAxisProjectionOnToWorkSurfaceVector;
            float workVar = this._algorithmCoordinator._torchAxisProjectionOnToWorkSurfaceNormalVector;

            if (undefinedVar == 0 && workVar >= 0)
            {
                workAngleCalc = 180;
            }
            else if (undefinedVar == 0 && workVar < 0)
            {
                workAngleCalc = 0;
            }
            else if (undefinedVar >= 0 && workVar == 0)
            {
                workAngleCalc = 90;
            }
            else if (undefinedVar < 0 && workVar == 0)
            {
                workAngleCalc = -90;
            }
            else if (undefinedVar > 0 && workVar > 0)
            {
                workAngleCalc = 90 + System.Math.Abs(MathHelper.ToDegrees((float)System.Math.Atan(workVar / undefinedVar)));
            }
            else if (undefinedVar < 0 && workVar > 0)
            {
                workAngleCalc = -90 - System.Math.Abs(MathHelper.ToDegrees((float)System.Math.Atan(workVar / undefinedVar)));
            }
            else if (undefinedVar < 0 && workVar < 0)
            {
                workAngleCalc = -System.Math.Abs(MathHelper.ToDegrees((float)System.Math.Atan(undefinedVar / workVar)));
            }
            else if (undefinedVar > 0 && workVar < 0)
            {
                workAngleCalc = System.Math.Abs(MathHelper.ToDegrees((float)System.Math.Atan(undefinedVar / workVar)));
            }
            
            return workAngleCalc;
        }

        public override double CalculateCTWD(double ctwdToWorkSurface, double ctwdToWorkSurfaceNormal)
        {
            // Groove uses only the distance to the work surface; the normal-plate distance is
            // ignored.
            return System.Math.Abs(ctwdToWorkSurface);
        }

        public override void CalculateWeldSpecificAim(out double aim, out double distanceAlongWeld, bool isHittingWorkSurfaceNormalPlaneFirst, Vector3 aimPointOnWorkSurface, Vector3 aimPointOnWorkSurfaceNormal)
        {
            // Groove aim is always measured on the work surface, whichever plane the torch axis
            // would hit first.
            Vector3 toolAxisVectorFromCalibrationPointAToAimPoint = Vector3.Subtract(aimPointOnWorkSurface, this._algorithmCoordinator._calibrationPointA);  // a  vector from origin
            float toolAxisVectorFromCalibrationPointAToAimPointLength = toolAxisVectorFromCalibrationPointAToAimPoint.Length();// imporantly this length is the non projected length, ie the actual CTWD. We must use this for our math to be correct. In order to get the projected lengths we can just use Pythagorean theorem later for distanceFromDirectionalCalibrationPointToAimPoint and then once again to calculate aim
            distanceAlongWeld = Vector3.Dot(toolAxisVectorFromCalibrationPointAToAimPoint, this._algorithmCoordinator._weldJointVector);
            distanceAlongWeld = System.Math.Abs(distanceAlongWeld) > this._algorithmCoordinator._tinyNumberThreshold ? distanceAlongWeld : 0;
            toolAxisVectorFromCalibrationPointAToAimPointLength = toolAxisVectorFromCalibrationPointAToAimPointLength > this._algorithmCoordinator._tinyNumberThreshold ? toolAxisVectorFromCalibrationPointAToAimPointLength : 0;

            double aimLengthSquared = System.Math.Pow(toolAxisVectorFromCalibrationPointAToAimPointLength, 2) - System.Math.Pow(System.Math.Abs(distanceAlongWeld), 2); // using pythagorean
            aim = 0; // Vector3.Length() values are always positive.
            if (aimLengthSquared > 0)
            {
                aim = System.Math.Sqrt(aimLengthSquared);
                // The sign is the reverse of the offset's direction along the work-surface vector,
                // with no dependence on the torch axis.
                aim = aim * -(System.Math.Sign(Vector3.Dot(toolAxisVectorFromCalibrationPointAToAimPoint, this._algorithmCoordinator._workSurfaceVector))); // dot product of two vectors to determine if they point go in the same direction or not
            }
        }

        public override bool IsAimMirrored()
        {
            bool isAimMirrored = false;

            return isAimMirrored;
        }

        public override bool IsWorkAngleMirrored()
        {
            bool isWorkAngleMirrored = true;
            return isWorkAngleMirrored;

        }

        public override bool IsTravelAngleMirrored()
        {
            return false;
        }
    }
}
