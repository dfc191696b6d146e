namespace Quadavex.LiveArc.Mathematics
{
    /// <summary>
    /// A 4x4 matrix acting on column vectors: a point p becomes M * p, so the translation sits in
    /// the fourth column (M14, M24, M34) and A * B applies B first.
    /// </summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14;
        public float M21, M22, M23, M24;
        public float M31, M32, M33, M34;
        public float M41, M42, M43, M44;

        /// <summary>
        /// The elements in row order.
        /// </summary>
        public Matrix(float m11, float m12, float m13, float m14,
                      float m21, float m22, float m23, float m24,
                      float m31, float m32, float m33, float m34,
                      float m41, float m42, float m43, float m44)
        {
            M11 = m11; M12 = m12; M13 = m13; M14 = m14;
            M21 = m21; M22 = m22; M23 = m23; M24 = m24;
            M31 = m31; M32 = m32; M33 = m33; M34 = m34;
            M41 = m41; M42 = m42; M43 = m43; M44 = m44;
        }

        /// <summary>
        /// Right-handed rotation about the X axis: the Y axis turns toward Z.
        /// </summary>
        public static Matrix CreateRotationX(float radians)
        {
            float c = (float)System.Math.Cos(radians), s = (float)System.Math.Sin(radians);
            return new Matrix(1, 0, 0, 0, 0, c, -s, 0, 0, s, c, 0, 0, 0, 0, 1);
        }

        /// <summary>
        /// Right-handed rotation about the Y axis: the Z axis turns toward X.
        /// </summary>
        public static Matrix CreateRotationY(float radians)
        {
            float c = (float)System.Math.Cos(radians), s = (float)System.Math.Sin(radians);
            return new Matrix(c, 0, s, 0, 0, 1, 0, 0, -s, 0, c, 0, 0, 0, 0, 1);
        }

        /// <summary>
        /// Right-handed rotation about the Z axis: the X axis turns toward Y.
        /// </summary>
        public static Matrix CreateRotationZ(float radians)
        {
            float c = (float)System.Math.Cos(radians), s = (float)System.Math.Sin(radians);
            return new Matrix(c, -s, 0, 0, s, c, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1);
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            float[] x = a.ToArray(), y = b.ToArray(), r = new float[16];
            for (int row = 0; row < 4; row++)
                for (int col = 0; col < 4; col++)
                    for (int k = 0; k < 4; k++)
                        r[row * 4 + col] += x[row * 4 + k] * y[k * 4 + col];
            return FromArray(r);
        }

        /// <summary>
        /// General inverse by cofactors. A singular matrix gives non-finite elements.
        /// </summary>
        public static void Invert(ref Matrix matrix, out Matrix result)
        {
            float[] m = matrix.ToArray(), c = new float[16];
            for (int row = 0; row < 4; row++)
                for (int col = 0; col < 4; col++)
                    // The inverse is the transposed cofactor matrix over the determinant.
                    c[col * 4 + row] = ((row + col) % 2 == 0 ? 1 : -1) * Minor(m, row, col);
            float determinant = m[0] * c[0] + m[1] * c[4] + m[2] * c[8] + m[3] * c[12];
            for (int i = 0; i < 16; i++)
                c[i] /= determinant;
            result = FromArray(c);
        }

        /// <summary>
        /// Determinant of the 3x3 matrix left when the row and column are struck out.
        /// </summary>
        private static float Minor(float[] m, int row, int col)
        {
            float[] s = new float[9];
            int n = 0;
            for (int r = 0; r < 4; r++)
                for (int k = 0; k < 4; k++)
                    if (r != row && k != col)
                        s[n++] = m[r * 4 + k];
            return s[0] * (s[4] * s[8] - s[5] * s[7]) - s[1] * (s[3] * s[8] - s[5] * s[6]) + s[2] * (s[3] * s[7] - s[4] * s[6]);
        }

        private float[] ToArray()
        {
            return new[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }

        private static Matrix FromArray(float[] m)
        {
            return new Matrix(m[0], m[1], m[2], m[3], m[4], m[5], m[6], m[7], m[8], m[9], m[10], m[11], m[12], m[13], m[14], m[15]);
        }
    }
}
