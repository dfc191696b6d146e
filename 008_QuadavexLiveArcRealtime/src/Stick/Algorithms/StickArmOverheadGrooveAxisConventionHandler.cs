namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    /// <summary>
    /// Axis convention handler for overhead groove.
    /// </summary>
    public class StickArmOverheadGrooveAxisConventionHandler : StickWeldAxisConventionHandler
    {

        private StickArmWeldAlgorithmCoordinator _stickArmWeldAlgorithmCoordinator;

        public StickArmOverheadGrooveAxisConventionHandler(StickArmWeldAlgorithmCoordinator stickArmWeldAlgorithmCoordinator)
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
            // Overhead groove always uses an unrotated screen.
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
        /// <returns>Whether to mirror the work angle.</returns>
        public override bool IsWorkAngleMirrored()
        {
            // The work and travel angles use the same rule here, so they are always mirrored
            // together. This happens when the tool axis X and the work surface X share a sign.
            if (_stickArmWeldAlgorithmCoordinator._calibrationToolAxis.X < 0)
            {
                return _stickArmWeldAlgorithmCoordinator._workSurfaceVector.X < 0;
            }
            else
            {
                return _stickArmWeldAlgorithmCoordinator._workSurfaceVector.X > 0;
            }
        }

        /// <summary>
        /// Override the IsTravelAngleMirrored method.
        /// </summary>
        /// <returns>Whether to mirror the travel angle.</returns>
        public override bool IsTravelAngleMirrored()
        {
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
