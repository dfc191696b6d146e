using Quadavex.LiveArc.Mathematics;
using System;

namespace Quadavex.LiveArc.Realtime.Algorithms
{
    /// <summary>
    /// Groove-weld convention whose work angle and aim flip sign with which side of the work
    /// surface the torch axis points to, so left and right approaches read the same way.
    /// </summary>
    public class SingleBevelVAngledGrooveWeldTypeConventionHandler : GrooveWeldTypeConventionHandler
    {
        public SingleBevelVAngledGrooveWeldTypeConventionHandler(AlgorithmCoordinator algorithmCoordinator)
            : base(algorithmCoordinator)
        {
            
        }

        public override double CalculateWorkAngle(double workAngle)
        {
            // Need to mirror the work angle if the torch axis is in the opposite
            // general direction of the work surface normal.
            double result = base.CalculateWorkAngle(workAngle);
            // The sign flips only when the torch axis points away from the work surface vector;
            // otherwise the base result passes through unchanged.
            result = Vector3.PointInSameGeneralDirection(_algorithmCoordinator._calibrationToolAxis, _algorithmCoordinator._workSurfaceVector) ? result : -result;
            
            return result;
        }

        /// <summary>
        /// Only the work-surface distance counts here; the normal-plane distance is ignored and the
        /// sign is dropped, so the result is never negative.
        /// </summary>
        public override double CalculateCTWD(double ctwdToWorkSurface, double ctwdToWorkSurfaceNormal)
        {
            // We want the work surface CTWD, so therefore we return the value of ctwdToWorkSurface no matter what direction the 
            // operator is pointing.
            return Math.Abs(ctwdToWorkSurface);
        }

        public override void CalculateWeldSpecificAim(out double aim, out double distanceAlongWeld, bool isHittingWorkSurfaceNormalPlaneFirst, Vector3 aimPointOnWorkSurface, Vector3 aimPointOnWorkSurfaceNormal)
        {
            // We don't want to mirror the distanceAlongWeld, only the aim if we are canting the torch in a weird direction.
            base.CalculateWeldSpecificAim(out aim, out distanceAlongWeld, isHittingWorkSurfaceNormalPlaneFirst, aimPointOnWorkSurface, aimPointOnWorkSurfaceNormal);

            // See if the general direction of the torch axis is the same as the table normal. If so, then the travel angle
            // aim needs to be mirrored otherwise approaching the weld from the left side would yield positive aim values instead
            // of negative aim values.
            bool isTorchAxisInSameGeneralDirectionAsWorkSurfaceNormalVector = Vector3.PointInSameGeneralDirection(_algorithmCoordinator._calibrationToolAxis, _algorithmCoordinator._workSurfaceVector);
            // Only aim is negated; distanceAlongWeld from the base call is left as computed.
            aim = isTorchAxisInSameGeneralDirectionAsWorkSurfaceNormalVector ? -aim : aim;
        }

        public override bool IsAimMirrored()
        {
            // Must use the same direction test as the aim negation so the reported flag always
            // matches whether aim was flipped.
            bool result = Vector3.PointInSameGeneralDirection(_algorithmCoordinator._calibrationToolAxis, _algorithmCoordinator._workSurfaceVector);
            return result;

        }
        public override bool IsWorkAngleMirrored()
        {
            // Since this convention is mirrored, we need to still tell the UI that the work angle is NOT
            // mirrored. In other words, even though we invert it when we calculate WA (if the general direction
            // of the torch axis is in the opposite direction as the surface normal), we want the outputs to be
            // consistent when approaching the weld either from the left or the right.
            bool result = Vector3.PointInSameGeneralDirection(_algorithmCoordinator._calibrationToolAxis, _algorithmCoordinator._workSurfaceVector);
            // Returns true exactly when the torch points with the work surface vector, which is
            // the case in which CalculateWorkAngle did not negate.
            return result;
        }
        public override bool IsTravelAngleMirrored()
        {
            // Travel angle never changes sign under this convention.
            return false;
        }
    }
}
