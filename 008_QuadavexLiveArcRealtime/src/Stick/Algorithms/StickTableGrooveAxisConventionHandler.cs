/*
 * Axis conventions for a groove weld on the table fixture. The screen rotation is computed the
 * same way as for the table fillet: the signed angle between the seam, oriented toward negative X,
 * and the negative X axis, in degrees about the table normal. Aim is never mirrored. Work angle
 * and travel angle are both mirrored when the work surface vector's Z is positive, which is where
 * this handler differs from the fillet one.
 */
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    public class StickTableGrooveAxisConventionHandler : StickWeldAxisConventionHandler
    {
        #region fields
        private StickTableWeldAlgorithmCoordinator _stickTableWeldAlgorithmCoordinator;
        #endregion fields

        #region constructor
        public StickTableGrooveAxisConventionHandler(StickTableWeldAlgorithmCoordinator stickTableWeldAlgorithmCoordinator)
        {
            _stickTableWeldAlgorithmCoordinator = stickTableWeldAlgorithmCoordinator;
        }
        #endregion constructor

        #region StickWeldAxisConventionHandler Implementation
        public override double CalculateScreenRotationAngle()
        {
            Vector3 pos;
            // Either branch subtracts the larger-X point from the smaller-X one, so the seam
            // points toward negative X whatever the calibration order.
            if (_stickTableWeldAlgorithmCoordinator.CalibrationPointA.X < _stickTableWeldAlgorithmCoordinator.CalibrationPointB.X)
            {
                pos = Vector3.Subtract(_stickTableWeldAlgorithmCoordinator.CalibrationPointA, _stickTableWeldAlgorithmCoordinator.CalibrationPointB);
            }
            else
            {
                pos = Vector3.Subtract(_stickTableWeldAlgorithmCoordinator.CalibrationPointB, _stickTableWeldAlgorithmCoordinator.CalibrationPointA);
            }

            // The seam is compared with negative X, so a seam exactly along it gives 0 degrees.
            var screenAngle = Vector3.AngleBetweenWithSign(Vector3.Normalize(pos), new Vector3(-1.0f, 0, 0), _stickTableWeldAlgorithmCoordinator.WorkSurfaceNormalVector);
            var screenRotationAngle = MathHelper.ToDegrees((float)screenAngle);
            return screenRotationAngle;
        }

        public override bool IsAimMirrored()
        {
            return false;
        }

        public override bool IsWorkAngleMirrored()
        {
            // Z of exactly zero returns false here and in IsTravelAngleMirrored.
            return _stickTableWeldAlgorithmCoordinator._workSurfaceVector.Z > 0.0f;
        }

        public override bool IsTravelAngleMirrored()
        {
            return _stickTableWeldAlgorithmCoordinator._workSurfaceVector.Z > 0.0f;
        }
        #endregion StickWeldAxisConventionHandler Implementation
    }
}
