using Quadavex.LiveArc.Mathematics;
using System;

namespace Quadavex.LiveArc.Realtime.Algorithms
{
    /// <summary>
    /// Groove rules whose work angle and aim are negated, and whose mirror flags are inverted, when
    /// the work-surface vector points up in Y.
    /// </summary>
    public class HorizontalGrooveWeldTypeConventionHandler : GrooveWeldTypeConventionHandler
    {
        public HorizontalGrooveWeldTypeConventionHandler(AlgorithmCoordinator algorithmCoordinator)
            : base(algorithmCoordinator)
        {
        }

        public override double CalculateWorkAngle(double workAngle)
        {
            double hgWorkAngle = base.CalculateWorkAngle(workAngle);
            // The Y test uses world Y, so the sign flips as the clamp is turned past horizontal.
            if (this._algorithmCoordinator._workSurfaceVector.Y > 0) // if welding uphill eg. the calibration points are oriented positive y then we have to invert our workAngle
            {
                hgWorkAngle = -hgWorkAngle;
            }

            return hgWorkAngle;
        }

        public override double CalculateCTWD(double ctwdToWorkSurface, double ctwdToWorkSurfaceNormal)
        {
            return System.Math.Abs(ctwdToWorkSurface);
        }

        public override void CalculateWeldSpecificAim(out double aim, out double distanceAlongWeld, bool isHittingWorkSurfaceNormalPlaneFirst, Vector3 aimPointOnWorkSurface, Vector3 aimPointOnWorkSurfaceNormal)
        {
            base.CalculateWeldSpecificAim(out aim, out distanceAlongWeld, isHittingWorkSurfaceNormalPlaneFirst, aimPointOnWorkSurface, aimPointOnWorkSurfaceNormal);

            if (this._algorithmCoordinator._workSurfaceVector.Y > 0) // if welding upwards eg. the calibration points are oriented positive y then we have to flip negate and invert our aim. otherwise, keep it the same.
            {
                aim = -aim;
            }
        }

        public override bool IsAimMirrored()
        {
            bool isAimMirrored = false;
            if (this._algorithmCoordinator._workSurfaceVector.Y > 0) // if welding upwards eg. the calibration points are oriented positive y then we have to flip negate and invert our aim. otherwise, keep it the same.
            {
                isAimMirrored = true;
            }

            return isAimMirrored;
        }

        /// <summary>
        /// The flag follows the same Y test that negates the work angle, so the display stays
        /// consistent with the sign.
        /// </summary>
        public override bool IsWorkAngleMirrored()
        {
            bool isWorkAngleMirrored = true;
            if (this._algorithmCoordinator._workSurfaceVector.Y > 0) // if welding upwards eg. the calibration points are oriented positive y then we have to flip negate and invert our aim. otherwise, keep it the same.
            {
                isWorkAngleMirrored = false;
            }
            return isWorkAngleMirrored;

        }

        public override bool IsTravelAngleMirrored()
        {
            return false;
        }
    }
}
