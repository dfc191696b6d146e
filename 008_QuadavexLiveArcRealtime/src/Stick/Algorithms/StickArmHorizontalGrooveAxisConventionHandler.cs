/*
 * Axis conventions for a horizontal groove on the arm fixture. The screen rotation is the signed
 * angle between the calibration seam and the clamp's up vector, with both projected onto the YZ
 * plane. The aim and work-angle mirroring flags are fixed, and travel-angle mirroring follows the
 * work surface vector. Each call reads the coordinator's current fields, so it reflects whatever
 * calibration the coordinator holds at that moment.
 */
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    public class StickArmHorizontalGrooveAxisConventionHandler : StickWeldAxisConventionHandler
    {
        #region fields
        private StickArmWeldAlgorithmCoordinator _stickArmWeldAlgorithmCoordinator;
        #endregion fields

        #region constructor
        public StickArmHorizontalGrooveAxisConventionHandler(StickArmWeldAlgorithmCoordinator stickArmWeldAlgorithmCoordinator)
        {
            _stickArmWeldAlgorithmCoordinator = stickArmWeldAlgorithmCoordinator;
        }
        #endregion constructor

        #region StickWeldAxisConventionHandler Implementation

        public override double CalculateScreenRotationAngle()
        {
            Vector3 pos;

            // we need to get the clamp up axis to figure out the screen roation for a horizontal groove (6G 2F)
            var clampUpVector = _stickArmWeldAlgorithmCoordinator.ClampUpDownCalculator.GetClampUpVector(
                _stickArmWeldAlgorithmCoordinator._clampPositionY +
                _stickArmWeldAlgorithmCoordinator.ClampUpDownYOffsetForVerticalAndHorizontal);
            clampUpVector = Vector3.Normalize(clampUpVector);

            // Orients the seam from the lower calibration point to the higher one in Y, so
            // swapping A and B gives the same vector. With equal Y the else branch gives B minus
            // A.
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
            // Zeroing X projects both vectors onto the YZ plane, and renormalising restores unit
            // length after the projection.
            pos.X = 0.0f;
            clampUpVector.X = 0.0f;
            pos = Vector3.Normalize(pos);
            clampUpVector = Vector3.Normalize(clampUpVector);
            // The signed angle about the work surface normal is converted to degrees and shifted
            // by 90. For example, -0.5 rad (about -28.6°) gives about 61.4, and a seam parallel to
            // the clamp up vector gives 90.
            var screenAngle = Vector3.AngleBetweenWithSign(pos, clampUpVector,
                _stickArmWeldAlgorithmCoordinator._workSurfaceNormalVector);
            var screenRotationAngle = 90.0f + MathHelper.ToDegrees((float)screenAngle);
            return screenRotationAngle;
        }

        public override bool IsAimMirrored()
        {
            return false;
        }

        public override bool IsWorkAngleMirrored()
        {
            return true;
        }

        public override bool IsTravelAngleMirrored()
        {
            // Mirrored only when the work surface vector points toward negative Y; zero counts as
            // not mirrored.
            return _stickArmWeldAlgorithmCoordinator._workSurfaceVector.Y < 0.0f;
        }

        #endregion StickWeldAxisConventionHandler Implementation
    }
}
