namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    /// <summary>
    /// Axis convention handler for overhead fillet for stick/arm.
    /// </summary>
    public class StickArmOverheadFilletAxisConventionHandler : StickWeldAxisConventionHandler
    {

        private StickArmWeldAlgorithmCoordinator _stickArmWeldAlgorithmCoordinator;

        public StickArmOverheadFilletAxisConventionHandler(StickArmWeldAlgorithmCoordinator stickArmWeldAlgorithmCoordinator)
        {
            _stickArmWeldAlgorithmCoordinator = stickArmWeldAlgorithmCoordinator;
        }

        /// <summary>
        /// Calculate the screen rotation angle.
        /// </summary>
        /// <returns>Determines the screen rotation angle based on the clamp location.</returns>
        /// <remarks>In the case of overhead, keep the screen at zero always so the user can enjoy the carousel of the coolest diagram ever conceived by man.</remarks>
        public override double CalculateScreenRotationAngle()
        {
            // Overhead fillet always uses an unrotated screen, whatever the clamp position.
            return 0;
        }

        /// <summary>
        /// Override the IsAimMirrored method.
        /// </summary>
        /// <returns>Returns false since aim never mirrors.</returns>
        public override bool IsAimMirrored()
        {
            return false;
        }

        /// <summary>
        /// Override the IsWorkAngleMirrored method.
        /// </summary>
        /// <returns>Mirrored overhead dual arcs always going both directions.</returns>
        public override bool IsWorkAngleMirrored()
        {
            // Work angle is mirrored for every overhead fillet, regardless of calibration.
            return true;
        }

        /// <summary>
        /// Override the IsTravelAngleMirrored method.
        /// </summary>
        /// <returns>Whether to mirror the travel angle.</returns>
        public override bool IsTravelAngleMirrored()
        {
            // The travel angle is mirrored when the tool axis X and the work surface X share a
            // sign. A work surface X of exactly zero is never mirrored.
            if (_stickArmWeldAlgorithmCoordinator._calibrationToolAxis.X < 0)
            {
                return _stickArmWeldAlgorithmCoordinator._workSurfaceVector.X < 0;
            }
            else
            {
                return _stickArmWeldAlgorithmCoordinator._workSurfaceVector.X > 0;
            }
        }
    }
}
