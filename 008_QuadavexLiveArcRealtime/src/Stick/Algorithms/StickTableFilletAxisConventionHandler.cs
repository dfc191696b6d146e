/*
 * Axis conventions for a fillet weld on the table fixture. The screen rotation is the signed
 * angle, in degrees, between the calibration seam and the negative X axis, measured about the
 * table normal. There is no 90° offset here. Aim and work angle are never mirrored, and travel
 * angle is mirrored when the work surface vector's Z is positive.
 */
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    public class StickTableFilletAxisConventionHandler : StickWeldAxisConventionHandler
    {
        #region fields
        private StickTableWeldAlgorithmCoordinator _stickTableWeldAlgorithmCoordinator;
        #endregion fields

        #region constructor
        public StickTableFilletAxisConventionHandler(StickTableWeldAlgorithmCoordinator stickTableWeldAlgorithmCoordinator)
        {
            _stickTableWeldAlgorithmCoordinator = stickTableWeldAlgorithmCoordinator;
        }
        #endregion constructor

        #region StickWeldAxisConventionHandler Implementation
        public override double CalculateScreenRotationAngle()
        {
            Vector3 pos;
            // Both branches subtract the point with larger X from the one with smaller X, so the
            // seam vector always has a non-positive X component.
            if (_stickTableWeldAlgorithmCoordinator.CalibrationPointA.X < _stickTableWeldAlgorithmCoordinator.CalibrationPointB.X)
            {
                pos = Vector3.Subtract(_stickTableWeldAlgorithmCoordinator.CalibrationPointA, _stickTableWeldAlgorithmCoordinator.CalibrationPointB);
            }
            else
            {
                pos = Vector3.Subtract(_stickTableWeldAlgorithmCoordinator.CalibrationPointB, _stickTableWeldAlgorithmCoordinator.CalibrationPointA);
            }

            // A seam lying exactly along negative X gives 0; a seam turned 0.1 rad about the
            // normal gives about 5.7 degrees, with the sign set by the normal.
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
            return false;
        }

        public override bool IsTravelAngleMirrored()
        {
            // A Z of exactly zero is not mirrored.
            return _stickTableWeldAlgorithmCoordinator._workSurfaceVector.Z > 0.0f;
        }
        #endregion StickWeldAxisConventionHandler Implementation
    }
}
