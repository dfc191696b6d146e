/*
 * Xunit tests of service-model calculations with no devices involved: clamp up and down vectors
 * interpolated by height, the aim offset calculator for each joint position, and contact tip
 * positions moved by an offset. Expected vectors are compared to three decimals.
 */
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.ServiceModels.Models;
using Xunit;

namespace ServiceModels.Tests
{
    public class CalibrationTests
    {
        private static void Near(float x, float y, float z, Vector3 actual)
        {
            // Each component is compared to three decimal places.
            Assert.Equal(x, actual.X, 3);
            Assert.Equal(y, actual.Y, 3);
            Assert.Equal(z, actual.Z, 3);
        }

        [Fact]
        public void ClampUpVectorInterpolatesByHeightWithoutClampingAndDownIsItsNegation()
        {
            // Low point y = 10 with up (0,1,0), high point y = 30 with up (1,0,0).
            var calculator = new ClampUpDownCalculator
            {
                ClampLowYPosition = 10, ClampLowUpVector = new Vector3(0, 1, 0),
                ClampHighYPosition = 30, ClampHighUpVector = new Vector3(1, 0, 0)
            };

            // y = 20 is halfway, so the lerp gives (0.5, 0.5, 0), which normalizes to about 0.7071
            // in X and Y.
            Near(0.7071f, 0.7071f, 0, calculator.GetClampUpVector(20));
            Near(-0.7071f, -0.7071f, 0, calculator.GetClampDownVector(20));
            // y = 40 is past the high point: the lerp goes on to (1.5, -0.5, 0) before normalizing.
            Near(0.9487f, -0.3162f, 0, calculator.GetClampUpVector(40));
        }

        [Theory]
        [InlineData(typeof(TrackingOptimizationOffsetCalculator4G), "4G", 3, -2, 1, -2, 5, 1, 3, 2, 1)]
        [InlineData(typeof(TrackingOptimizationOffsetCalculator3G), "3G", -2, 5, 1, 3, -2, 1, -2, 5, 1)]
        [InlineData(typeof(TrackingOptimizationOffsetCalculator2G), "2G", 3, -2, 1, 2, 5, 1, 3, -2, 1)]
        [InlineData(typeof(TrackingOptimizationOffsetCalculator1G), "1G", -2, 5, 1, 3, 2, 1, 2, 5, 1)]
        [InlineData(typeof(TrackingOptimizationOffsetCalculator4F), "4F", 3, 1.414f, 1, 3, 1.414f, 1, 3, 1.414f, 1)]
        [InlineData(typeof(TrackingOptimizationOffsetCalculator3F), "3F", -1.414f, 5, 1, 3, 1.414f, 1, 1.414f, 5, 1)]
        [InlineData(typeof(TrackingOptimizationOffsetCalculator2F), "2F", 1.414f, 5, 1, 3, -1.414f, 1, -1.414f, 5, 1)]
        public void AimOffsetsKeepOneAxisAndPutAimAndCtwdOnTheOthers(System.Type calculator, string position,
            float lx, float ly, float lz, float tx, float ty, float tz, float rx, float ry, float rz)
        {
            var optimizations = new TrackingOptimizations();
            // F positions pass the position as the joint type; the others pass "N/A".
            var optimization = optimizations.GetTrackingOptimizationByJointType(position.EndsWith("F") ? position : "N/A", position);
            // The calculator under test is created from the row's type and swapped into the
            // optimization.
            optimization.TrackingOptimizationOffsetCalculator = (ITrackingOptimizationOffsetCalculator)System.Activator.CreateInstance(calculator);
            // Worked row 4G, left (3, -2, 1): existing X = 3 is kept, Y becomes -2 from aim error
            // 2, and Z becomes 1 from CTWD error 1. The ±1.414 in the F rows equals 2 × 0.7071.
            var existing = new Vector3(3, 5, 7);
            optimization.LeftContactTipOffset = optimization.TopContactTipOffset = optimization.RightContactTipOffset = existing;
            optimization.LeftAimErrorForOffsetCalculation = optimization.TopAimErrorForOffsetCalculation = optimization.RightAimErrorForOffsetCalculation = 2;
            optimization.LeftCTWDErrorForOffsetCalculation = optimization.TopCTWDErrorForOffsetCalculation = optimization.RightCTWDErrorForOffsetCalculation = 1;

            Near(lx, ly, lz, optimization.CalculateLeftAimOffset());
            Near(tx, ty, tz, optimization.CalculateTopAimOffset());
            Near(rx, ry, rz, optimization.CalculateRightAimOffset());

            // ResetLeft on the collection affects this same optimization object, whose left offset
            // then calculates to zero.
            optimizations.ResetLeft();
            Assert.Equal(Vector3.Zero, optimization.CalculateLeftAimOffset());
        }

        [Fact]
        public void ContactTipOffsetMovesAlongSideTorchAndTheirCrossInMillimetres()
        {
            var calibration = new SmartGunCalibration
            {
                SideVectorForLeftRigidBody = new Vector3C(1, 0, 0),
                LeftTorchAxisVector = new Vector3C(0, 0, 1),
                LeftContactTipPosition = new Vector3C(10, 20, 30)
            };
            // The tip moves 25.4 times each component: 12.7 along side, 25.4 along the cross and
            // 50.8 along torch, which gives (22.7, -5.4, 80.8).
            var offset = new Vector3(0.5f, 1, 2);

            // side x torch = (1,0,0) x (0,0,1) = (0,-1,0), so +Y offset moves the tip down in Y.
            var adjusted = calibration.GetContactTipPositionAdjustedByOffset(SmartgunSides.LeftSide, offset);
            Near(22.7f, -5.4f, 80.8f, adjusted);
            // The left-only method gives the same result as the side-selecting one.
            Assert.Equal(adjusted, calibration.CalculateOffsetLeftContactTipPosition(offset));
            // The top side has no vectors or tip set here, so its adjusted position is zero.
            Assert.Equal(new Vector3(0, 0, 0), calibration.GetContactTipPositionAdjustedByOffset(SmartgunSides.TopSide, offset));
        }
    }
}
