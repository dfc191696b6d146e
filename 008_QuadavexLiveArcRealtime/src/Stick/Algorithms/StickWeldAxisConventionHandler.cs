/*
 * An abstract contract for per-weld-type screen rotation and for aim, work-angle and travel-angle
 * mirroring flags.
 */
namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    public abstract class StickWeldAxisConventionHandler
    {
        #region methods

        public abstract double CalculateScreenRotationAngle();

        public abstract bool IsAimMirrored();

        public abstract bool IsWorkAngleMirrored();

        public abstract bool IsTravelAngleMirrored();

        #endregion methods

    }
}
