/*
 * Axis conventions for a vertical groove on the arm fixture. The screen rotation math matches the
 * horizontal groove: the seam and the clamp's up vector are projected onto the YZ plane, their
 * signed angle is taken and 90 is added. The work-angle and travel-angle mirroring flags share one
 * rule. That rule depends on which way the calibrated tool axis points in X and on the sign of the
 * work surface vector's Z.
 */
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    public class StickArmVerticalGrooveAxisConventionHandler : StickWeldAxisConventionHandler
    {
        #region fields
        private StickArmWeldAlgorithmCoordinator _stickArmWeldAlgorithmCoordinator;
        #endregion fields

        #region constructor
        public StickArmVerticalGrooveAxisConventionHandler(StickArmWeldAlgorithmCoordinator stickArmWeldAlgorithmCoordinator)
        {
            _stickArmWeldAlgorithmCoordinator = stickArmWeldAlgorithmCoordinator;
        }
        #endregion constructor

        #region StickWeldAxisConventionHandler Implementation

        public override double CalculateScreenRotationAngle()
        {
            Vector3 pos;

            // we need to get the clamp up axis to figure out the screen roation for a vertical groove (5F 5G 6F)
            var clampUpVector = _stickArmWeldAlgorithmCoordinator.ClampUpDownCalculator.GetClampUpVector(
                _stickArmWeldAlgorithmCoordinator._clampPositionY +
                _stickArmWeldAlgorithmCoordinator.ClampUpDownYOffsetForVerticalAndHorizontal);
            clampUpVector = Vector3.Normalize(clampUpVector);

            // Orients the seam from the lower to the higher calibration point in Y, so the point
            // order does not flip the angle. With equal Y the else branch gives B minus A.
            if (_stickArmWeldAlgorithmCoordinator._calibrationPointA.Y > _stickArmWeldAlgorithmCoordinator._calibrationPointB.Y)
            {
                pos = Vector3.Subtract(_stickArmWeldAlgorithmCoordinator._calibrationPointA,
                    _stickArmWeldAlgorithmCoordinator._calibrationPointB);
            }
            else
            {
                pos = Vector3.Subtract(_stickArmWeldAlgorithmCoordinator._calibrationPointB,
                    _stickArmWeldAlgorithmCoordinator._calibrationPointA);
            }
            // Both vectors lose their X component before renormalising, so only their YZ
            // directions enter the angle.
            pos.X = 0.0f;
            clampUpVector.X = 0.0f;
            pos = Vector3.Normalize(pos);
            clampUpVector = Vector3.Normalize(clampUpVector);
            var screenAngle = Vector3.AngleBetweenWithSign(pos, clampUpVector,
                _stickArmWeldAlgorithmCoordinator._workSurfaceNormalVector);
            // A seam parallel to the clamp up vector gives 90; a signed angle of 0.5 rad (about
            // 28.6°) gives about 118.6.
            var screenRotationAngle = 90.0f + MathHelper.ToDegrees((float)screenAngle);
            return screenRotationAngle;
        }

        public override bool IsAimMirrored()
        {
            return false;
        }

        /// <summary>
        /// With tool axis X = -0.3 and work surface Z = 0.2 this returns true; with tool axis X =
        /// 0.3 and the same Z it returns false. A tool axis X of exactly zero takes the Right
        /// branch, and a Z of exactly zero returns false either way.
        /// </summary>
        public override bool IsWorkAngleMirrored()
        {
            // for weldPathDirection == ToolAxis.Left cases
            if (_stickArmWeldAlgorithmCoordinator._calibrationToolAxis.X < 0.0f)
            {
                return _stickArmWeldAlgorithmCoordinator._workSurfaceVector.Z > 0.0f;
            }
            // for weldPathDirection == ToolAxis.Right cases
            return _stickArmWeldAlgorithmCoordinator._workSurfaceVector.Z < 0.0f;
        }

        /// <summary>
        /// Uses the same rule as IsWorkAngleMirrored, so the two flags always agree for this weld
        /// type.
        /// </summary>
        public override bool IsTravelAngleMirrored()
        {
            // for weldPathDirection == ToolAxis.Left cases
            if (_stickArmWeldAlgorithmCoordinator._calibrationToolAxis.X < 0.0f)
            {
                return _stickArmWeldAlgorithmCoordinator._workSurfaceVector.Z > 0.0f;
            }
            // for weldPathDirection == ToolAxis.Right cases
            return _stickArmWeldAlgorithmCoordinator._workSurfaceVector.Z < 0.0f;
        }

        #endregion StickWeldAxisConventionHandler Implementation
    }
}
