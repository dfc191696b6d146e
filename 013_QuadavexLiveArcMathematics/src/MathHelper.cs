using System;

namespace Quadavex.LiveArc.Mathematics
{
    public static class MathHelper
    {
        public static float ToDegrees(float radians)
        {
            return (float)(radians * 180.0 / Math.PI);
        }

        public static float ToRadians(float degrees)
        {
            return (float)(degrees * Math.PI / 180.0);
        }

        /// <summary>
        /// True when the value lies between the two bounds or on one, in whichever order the
        /// bounds come. A NaN value is never between.
        /// </summary>
        public static bool IsBetweenInclusive<T>(T value, T bound1, T bound2) where T : IComparable<T>
        {
            bool isOrdered = bound1.CompareTo(bound2) <= 0;
            T lower = isOrdered ? bound1 : bound2, upper = isOrdered ? bound2 : bound1;
            return value.CompareTo(lower) >= 0 && value.CompareTo(upper) <= 0
                && !(value is double d && double.IsNaN(d));
        }

        public static bool IsLessThanExclusive(double value, double limit)
        {
            return value < limit;
        }
    }
}
