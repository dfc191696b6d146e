using System;
using System.Collections.Generic;
using System.Globalization;

namespace Quadavex.LiveArc.Mathematics
{
    /// <summary>
    /// A position or direction in 3D space. Two vectors are equal when their components are
    /// exactly equal. ToString and Parse use the same invariant text form, so a vector saved as
    /// text reads back unchanged.
    /// </summary>
    public struct Vector3 : IEquatable<Vector3>
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Zero
        {
            get { return new Vector3(0f, 0f, 0f); }
        }

        public float Length()
        {
            return (float)Math.Sqrt(X * X + Y * Y + Z * Z);
        }

        public static Vector3 Subtract(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        /// <summary>
        /// Right-handed: Cross(X axis, Y axis) is the Z axis.
        /// </summary>
        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        /// <summary>
        /// a + (b - a) * t; t is not clamped, so values outside 0..1 extrapolate.
        /// </summary>
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            return new Vector3(a.X + (b.X - a.X) * t, a.Y + (b.Y - a.Y) * t, a.Z + (b.Z - a.Z) * t);
        }

        public static Vector3 Normalize(Vector3 v)
        {
            return (1f / v.Length()) * v;
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return Subtract(a, b).Length();
        }

        public static Vector3 Multiply(Vector3 v, float s)
        {
            return s * v;
        }

        public static Vector3 MidPoint(Vector3 a, Vector3 b)
        {
            return 0.5f * (a + b);
        }

        /// <summary>
        /// Mean of the points.
        /// </summary>
        public static Vector3 GetCentroid(List<Vector3> points)
        {
            Vector3 sum = Zero;
            foreach (Vector3 point in points)
            {
                sum = sum + point;
            }
            return sum / points.Count;
        }

        /// <summary>
        /// Unsigned angle in radians, 0 to pi.
        /// </summary>
        public static double AngleBetween(Vector3 a, Vector3 b)
        {
            double cosine = Dot(a, b) / ((double)a.Length() * b.Length());
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cosine)));
        }

        /// <summary>
        /// Angle in radians from a to b, negative when Cross(a, b) points away from the reference
        /// normal.
        /// </summary>
        public static double AngleBetweenWithSign(Vector3 a, Vector3 b, Vector3 normal)
        {
            double angle = AngleBetween(a, b);
            return Dot(Cross(a, b), normal) < 0 ? -angle : angle;
        }

        /// <summary>
        /// True when the vectors are less than 90 degrees apart.
        /// </summary>
        public static bool PointInSameGeneralDirection(Vector3 a, Vector3 b)
        {
            return Dot(a, b) > 0;
        }

        /// <summary>
        /// Multiplies the point as a column vector: the translation is read from M14, M24, M34.
        /// </summary>
        public static Vector3 Transform(Vector3 v, Matrix m)
        {
            return TransformNormal(v, m) + new Vector3(m.M14, m.M24, m.M34);
        }

        /// <summary>
        /// Rotates (and scales) a direction by the matrix, without its translation.
        /// </summary>
        public static Vector3 TransformNormal(Vector3 v, Matrix m)
        {
            return new Vector3(m.M11 * v.X + m.M12 * v.Y + m.M13 * v.Z,
                               m.M21 * v.X + m.M22 * v.Y + m.M23 * v.Z,
                               m.M31 * v.X + m.M32 * v.Y + m.M33 * v.Z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return Subtract(a, b);
        }

        public static Vector3 operator *(Vector3 v, float s)
        {
            return s * v;
        }

        public static Vector3 operator /(Vector3 v, float s)
        {
            return new Vector3(v.X / s, v.Y / s, v.Z / s);
        }

        public static Vector3 operator -(Vector3 v)
        {
            return new Vector3(-v.X, -v.Y, -v.Z);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static Vector3 operator *(float s, Vector3 v)
        {
            return new Vector3(s * v.X, s * v.Y, s * v.Z);
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return a.X == b.X && a.Y == b.Y && a.Z == b.Z;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        public bool Equals(Vector3 other)
        {
            return this == other;
        }

        public override bool Equals(object obj)
        {
            return obj is Vector3 && this == (Vector3)obj;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(X, Y, Z);
        }

        /// <summary>
        /// "X,Y,Z" in the invariant culture, each component written so that it reads back exactly.
        /// </summary>
        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
        }

        /// <summary>
        /// Reads the text written by ToString.
        /// </summary>
        public static Vector3 Parse(string text)
        {
            var parts = text.Split(',');
            return new Vector3(float.Parse(parts[0], CultureInfo.InvariantCulture),
                               float.Parse(parts[1], CultureInfo.InvariantCulture),
                               float.Parse(parts[2], CultureInfo.InvariantCulture));
        }
    }
}
