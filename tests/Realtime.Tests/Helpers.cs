/*
 * Shared assertion helpers for the realtime tests: a polling wait with a timeout, and a position
 * check for rigid bodies.
 */
using System;
using System.Diagnostics;
using System.Threading;
using Quadavex.LiveArc.Realtime.RigidBodies;
using Xunit;

namespace Realtime.Tests
{
    static class Helpers
    {
        public static void Until(Func<bool> condition, string what, int timeout = 5000)
        {
            var clock = Stopwatch.StartNew();
            while (!condition())
            {
                // Polls every 10 ms and fails after timeout milliseconds.
                Assert.True(clock.ElapsedMilliseconds < timeout, "timed out waiting for " + what);
                Thread.Sleep(10);
            }
        }
    }

    static class RigidBodyAssert
    {
        public static void At(RigidBody body, float x, float y, float z)
        {
            // Each coordinate is compared after rounding to three decimal places.
            Assert.Equal(x, body.x, 3);
            Assert.Equal(y, body.y, 3);
            Assert.Equal(z, body.z, 3);
        }
    }
}
