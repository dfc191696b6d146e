/*
 * Checks a rigid body's pose: markers are rotated by yaw then pitch and shifted by the position,
 * the centroid averages them, and the inverse matrix maps them back. It also checks the unsigned
 * and signed angle helpers.
 */
using System;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.RigidBodies;
using Xunit;

namespace Realtime.Tests
{
    public class RigidBodyTests
    {
        [Fact]
        public void PoseMatrixMovesBodyMarkersToCameraSpaceAndItsInverseBack()
        {
            var body = new RigidBody { x = 10, y = 20, z = 30, Yaw = 90, Pitch = 90 };
            body.Markers.Add(new Vector3(1, 0, 0));
            body.Markers.Add(new Vector3(0, 1, 0));

            // Pitch turns about X after yaw about Y: X goes to -Z, then to Y; Y goes to Z.
            VectorAssert.Equal(new Vector3(10, 21, 30), body.MarkersInCameraSpace[0]);
            VectorAssert.Equal(new Vector3(10, 20, 31), body.MarkersInCameraSpace[1]);
            // The centroid is the mean of the two camera-space markers: (10, (21 + 20) / 2, (30 +
            // 31) / 2).
            VectorAssert.Equal(new Vector3(10, 20.5f, 30.5f), body.Centroid);
            VectorAssert.Equal(new Vector3(0, 1, 0), Vector3.Transform(body.MarkersInCameraSpace[1], body.MatrixInverse));

            // Only directions count, not lengths: 2X and 3Y still make a right angle.
            Assert.Equal(Math.PI / 2, Vector3.AngleBetween(new Vector3(2, 0, 0), new Vector3(0, 3, 0)), 6);
            // Turning from Y to X about +Z is clockwise, so the signed angle is negative.
            Assert.Equal(-Math.PI / 2, Vector3.AngleBetweenWithSign(new Vector3(0, 1, 0), new Vector3(1, 0, 0), new Vector3(0, 0, 1)), 6);
        }
    }

    static class VectorAssert
    {
        public static void Equal(Vector3 expected, Vector3 actual)
        {
            // Passes when the two vectors are within 1e-4 of each other; on failure the message
            // prints both.
            Assert.True(Vector3.Distance(expected, actual) < 1e-4, "expected " + expected + " but was " + actual);
        }
    }
}
