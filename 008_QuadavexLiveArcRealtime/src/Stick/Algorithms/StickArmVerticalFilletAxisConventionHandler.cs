using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    /// <summary>
    /// Axis convention handler for vertical fillet for stick/arm.
    /// </summary>
    public class StickArmVerticalFilletAxisConventionHandler : StickWeldAxisConventionHandler
    {

        private StickArmWeldAlgorithmCoordinator _stickArmWeldAlgorithmCoordinator;

        public StickArmVerticalFilletAxisConventionHandler(StickArmWeldAlgorithmCoordinator stickArmWeldAlgorithmCoordinator)
        {
            _stickArmWeldAlgorithmCoordinator = stickArmWeldAlgorithmCoordinator;
        }

        /// <summary>
        /// Calculate the screen rotation angle.
        /// </summary>
        /// <returns>Determines the screen rotation angle based on the clamp location.</returns>
        public override double CalculateScreenRotationAngle()
        {
            Vector3 clampUpVector;
            // The clamp Y is offset by the vertical/horizontal adjustment before the up vector is
            // looked up.
            Vector3 pointVector = _stickArmWeldAlgorithmCoordinator.ClampUpDownCalculator.GetClampUpVector(_stickArmWeldAlgorithmCoordinator._clampPositionY + _stickArmWeldAlgorithmCoordinator.ClampUpDownYOffsetForVerticalAndHorizontal);
            pointVector = Vector3.Normalize(pointVector);

            // Calculate the vector between the calibration points: A minus B if A has a higher Y, B minus A otherwise.
            if (_stickArmWeldAlgorithmCoordinator._calibrationPointA.Y > _stickArmWeldAlgorithmCoordinator._calibrationPointB.Y)
            {
                clampUpVector = Vector3.Subtract(_stickArmWeldAlgorithmCoordinator._calibrationPointA, _stickArmWeldAlgorithmCoordinator._calibrationPointB);
            }
            else
            {
                clampUpVector = Vector3.Subtract(_stickArmWeldAlgorithmCoordinator._calibrationPointB, _stickArmWeldAlgorithmCoordinator._calibrationPointA);
            }
            // Dropping X compares the two directions only in the Y-Z plane. Both vectors are
            // normalised again because zeroing X changes their length.
            clampUpVector.X = 0;
            pointVector.X = 0;

            clampUpVector = Vector3.Normalize(clampUpVector);
            pointVector = Vector3.Normalize(pointVector);

            // Calculate rotation angle
            var signedAngleBetween = Vector3.AngleBetweenWithSign(clampUpVector, pointVector, _stickArmWeldAlgorithmCoordinator._workSurfaceNormalVector);
            // The -90 offset means vectors that are already aligned give a screen rotation of -90
            // degrees.
            var screenRotationAngle = -90 + MathHelper.ToDegrees((float)signedAngleBetween);

            // Return the rotation angle.
            return screenRotationAngle;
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
            // Here the work angle is mirrored only when the tool axis X is zero or positive.
            if (_stickArmWeldAlgorithmCoordinator._calibrationToolAxis.X < 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Override the IsTravelAngleMirrored method.
        /// </summary>
        /// <returns>Whether to mirror the travel angle.</returns>
        public override bool IsTravelAngleMirrored()
        {
            // Vertical fillet tests the Z of the work surface vector, whereas the overhead
            // handlers test X; it is mirrored when that Z shares the sign of the tool axis X.
            if (_stickArmWeldAlgorithmCoordinator._calibrationToolAxis.X < 0)
            {
                return _stickArmWeldAlgorithmCoordinator._workSurfaceVector.Z < 0;
            }
            else
            {
                return _stickArmWeldAlgorithmCoordinator._workSurfaceVector.Z > 0;
            }
        }
    }
}
