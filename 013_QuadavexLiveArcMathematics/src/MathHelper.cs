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
        /// lower &lt;= value &lt;= upper. A NaN value is never between.
        /// </summary>
        public static bool IsBetweenInclusive<T>(T value, T lower, T upper) where T : IComparable<T>
        {
            return value.CompareTo(lower) >= 0 && value.CompareTo(upper) <= 0
                && !(value is double d && double.IsNaN(d));
        }

        public static bool IsLessThanExclusive(double value, double limit)
        {
            return value < limit;
        }
    }
}
