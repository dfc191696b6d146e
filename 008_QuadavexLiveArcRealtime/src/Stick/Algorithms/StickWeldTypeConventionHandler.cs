/*
 * Defines the contract every weld-type convention handler fulfils: work angle, CTWD, and aim with
 * distance along the weld. Each handler keeps the coordinator given to its constructor and reads
 * that coordinator's per-frame fields rather than receiving them as arguments.
 */
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    public abstract class StickWeldTypeConventionHandler
    {
        #region fields

        protected StickAlgorithmCoordinator _stickAlgorithmCoordinator;

        #endregion fields

        public StickWeldTypeConventionHandler(StickAlgorithmCoordinator stickAlgorithmCoordinator)
        {
            _stickAlgorithmCoordinator = stickAlgorithmCoordinator;
        }

        public abstract double CalculateWorkAngle(double workAngle);

        public abstract double CalculateCTWD(double ctwdToWorkSurface, double ctwdToWorkSurfaceNormal);

        public abstract void CalculateWeldSpecificAim(out double aim, out double distanceAlongWeld,
            bool isHittingWorkSurfaceNormalPlaneFirst, Vector3 aimPointOnWorkSurface,
            Vector3 aimPointOnWorkSurfaceNormal);
    }
}
