/*
 * Abstract base for weld-type conventions. Subclasses turn raw work angle, CTWD and aim into the
 * convention's signs and report which outputs are mirrored. They read shared geometry through the
 * coordinator passed to the constructor.
 */
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.Realtime.Algorithms
{
    public abstract class WeldTypeConventionHandler
    {
        /// <summary>
        /// Set once by the constructor; subclasses read its calibration tool axis and work surface
        /// vector.
        /// </summary>
        protected AlgorithmCoordinator _algorithmCoordinator;

        public abstract double CalculateWorkAngle(double workAngle);
        public abstract double CalculateCTWD(double ctwdToWorkSurface, double ctwdToWorkSurfaceNormal);
        /// <summary>
        /// Every override must assign both out parameters, aim and distanceAlongWeld, before
        /// returning.
        /// </summary>
        public abstract void CalculateWeldSpecificAim(out double aim, out double distanceAlongWeld, bool isHittingWorkSurfaceNormalPlaneFirst, Vector3 aimPointOnWorkSurface, Vector3 aimPointOnWorkSurfaceNormal);
        public abstract bool IsAimMirrored();
        public abstract bool IsWorkAngleMirrored();
        public abstract bool IsTravelAngleMirrored();

        public WeldTypeConventionHandler(AlgorithmCoordinator algorithmCoordinator)
        {
            _algorithmCoordinator = algorithmCoordinator;
        }
    }
}
