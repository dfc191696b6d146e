/*
 * Represents a three-component double vector whose values live in a ComponentArray at indices 0, 1
 * and 2, with X, Y, Z and the indexer reading and writing those slots. Operators and static
 * helpers build their result in a fresh default vector and return it. The instance methods Scale,
 * Increment, Decrement, SetValues and Normalize change the vector they are called on. Length,
 * Angle and Distance are built from squared sums and from Dot.
 */
using System;
using System.Linq;

namespace NMotive
{
    /// <summary>
    /// Represents a vector with three double position coordinates
    /// </summary>
    public struct Vector3d
    {
        #region members

        private ComponentArray mData;

        #endregion

        #region properties

        public double X
        {
            get { return mData[0];}
            set { mData[0] = value;}
        }

        public double Y
        {
            get { return mData[1]; }
            set { mData[1] = value; }
        }

        public double Z
        {
            get { return mData[2]; }
            set { mData[2] = value; }
        }

        /// <summary>
        /// Passes the index straight to mData with no range check of its own, where 0, 1 and 2 are
        /// X, Y and Z.
        /// </summary>
        public double this[int i]
        {
            get { return mData[i]; }
            set { mData[i] = value; }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Reads only the first three entries of values, so extra entries are ignored and an array
        /// shorter than three throws when indexed.
        /// </summary>
        public Vector3d(double[] values) : this()
        {
            mData[0] = values[0];
            mData[1] = values[1];
            mData[2] = values[2];
        }

        public Vector3d(double x, double y, double z) : this()
        {
            mData[0] = x;
            mData[1] = y;
            mData[2] = z;
        }

        #endregion

        #region operators

        /// <summary>
        /// Subtracts each component from the scalar, so 10 - (1, 2, 3) gives (9, 8, 7), which
        /// differs from the vector-minus-scalar form below.
        /// </summary>
        public static Vector3d operator -(double s, Vector3d x)
        {
            Vector3d tempV = default(Vector3d);
            double t0 = s - x.mData[0];
            double t1 = s - x.mData[1];
            double t2 = s - x.mData[2];
            tempV.mData[0] = t0;
            tempV.mData[1] = t1;
            tempV.mData[2] = t2;
            return tempV;
        }

        /// <summary>
        /// Reuses the + operator with s negated: (1, 2, 3) - 10 becomes (1, 2, 3) + (-10), which is
        /// (-9, -8, -7).
        /// </summary>
        public static Vector3d operator -(Vector3d x, double s)
        {
            return x + (-s);
        }

        public static Vector3d operator -(Vector3d x, Vector3d y)
        {
            Vector3d tempV = default(Vector3d);
            double t0 = x.mData[0] - y.mData[0];
            double t1 = x.mData[1] - y.mData[1];
            double t2 = x.mData[2] - y.mData[2];

            tempV.mData[0] = t0;
            tempV.mData[1] = t1;
            tempV.mData[2] = t2;
            return tempV;
        }

        public static Vector3d operator -(Vector3d x)
        {
            Vector3d tempV = default(Vector3d);
            double t0 = -x.mData[0];
            double t1 = -x.mData[1];
            double t2 = -x.mData[2];

            tempV.mData[0] = t0;
            tempV.mData[1] = t1;
            tempV.mData[2] = t2;
            return tempV;
        }

        /// <summary>
        /// Scalar addition and multiplication commute, so the scalar-first forms forward to the
        /// vector-first ones.
        /// </summary>
        public static Vector3d operator +(double s, Vector3d x)
        {
            return x + s;
        }

        public static Vector3d operator +(Vector3d x, double s)
        {
            Vector3d tempV = default(Vector3d);
            double t0 = x.mData[0] + s;
            double t1 = x.mData[1] + s;
            double t2 = x.mData[2] + s;

            tempV.mData[0] = t0;
            tempV.mData[1] = t1;
            tempV.mData[2] = t2;
            return tempV;
        }

        public static Vector3d operator +(Vector3d x, Vector3d y)
        {
            Vector3d tempV = default(Vector3d);
            double t0 = x.mData[0] + y.mData[0];
            double t1 = x.mData[1] + y.mData[1];
            double t2 = x.mData[2] + y.mData[2];

            tempV.mData[0] = t0;
            tempV.mData[1] = t1;
            tempV.mData[2] = t2;
            return tempV;
        }

        public static Vector3d operator *(double s, Vector3d x)
        {
            return x*s;
        }

        public static Vector3d operator *(Vector3d x, double s)
        {
            Vector3d tempV = default(Vector3d);
            double t0 = x.mData[0] * s;
            double t1 = x.mData[1] * s;
            double t2 = x.mData[2] * s;

            tempV.mData[0] = t0;
            tempV.mData[1] = t1;
            tempV.mData[2] = t2;
            return tempV;
        }

        /// <summary>
        /// Equality is exact per component, so use Equals with a tolerance for computed values. A
        /// NaN component makes a vector unequal even to itself.
        /// </summary>
        public static bool operator ==(Vector3d v, Vector3d w)
        {
            return v.Equals(w);
        }

        public static bool operator !=(Vector3d v, Vector3d w)
        {
            return v.Equals(w) ? false : true;
        }

        #endregion

        #region public functions

        public bool Equals(Vector3d v)
        {
            return (mData[0] == v.mData[0] && mData[1] == v.mData[1] && mData[2] == v.mData[2]) ? true : false;
        }

        /// <summary>
        /// Each component difference must be strictly below tolerance. With tolerance 0.1,
        /// comparing (0, 0, 0) with (0.05, 0, 0) gives true and with (0.1, 0, 0) gives false, and
        /// any tolerance of 0 or less always gives false.
        /// </summary>
        public bool Equals(Vector3d v, double tolerance)
        {
            if( (Math.Abs(mData[0] - v.mData[0]) < tolerance)
                && (Math.Abs(mData[1] - v.mData[1]) < tolerance) 
                && (Math.Abs(mData[2] - v.mData[2]) < tolerance))
            {
                return true;
            }
            return false;
        }

        public void SetValues(double x, double y, double z)
        {
            mData[0] = x;
            mData[1] = y;
            mData[2] = z;
        }

        /// <summary>
        /// Multiplies in place, whereas operator * returns a new vector.
        /// </summary>
        public void Scale(double s)
        {
            mData[0] *= s;
            mData[1] *= s;
            mData[2] *= s;
        }

        public void Increment(Vector3d v)
        {
            mData[0] += v.mData[0];
            mData[1] += v.mData[1];
            mData[2] += v.mData[2];
        }

        public void Increment(double dx, double dy, double dz)
        {
            mData[0] += dx;
            mData[1] += dy;
            mData[2] += dz;
        }

        /// <summary>
        /// Adds the same amount to all three components, and Increment() is the case a = 1.
        /// </summary>
        public void Increment(double a)
        {
            mData[0] += a;
            mData[1] += a;
            mData[2] += a;
        }

        public void Increment()
        {
            mData[0]++;
            mData[1]++;
            mData[2]++;
        }

		/// <summary>
		/// Subtracts v component by component in place, so (5, 5, 5) minus (1, 2, 3) leaves (4, 3,
		/// 2).
		/// </summary>
		public void Decrement(Vector3d v)
		{
			double y  = v.mData[2];
			double x  = v.mData[1];
			mData[0] -= v.mData[0];
			mData[1] -= x;
			mData[2] -= y;
		}

		public void Decrement(double dx, double dy, double dz)
		{
			mData[0] -= dx;
			mData[1] -= dy;
			mData[2] -= dz;
		}

		public void Decrement()
		{
            mData[0]--;
            mData[1]--;
            mData[2]--;
		}

		/// <summary>
		/// Adds the negated amount, so Decrement(2) on (5, 5, 5) leaves (3, 3, 3).
		/// </summary>
		public void Decrement(double a)
		{
			double x  = -a;
			mData[0] += x;
			mData[1] += x;
			mData[2] += x;
		}

		/// <summary>
		/// Skips the square root, which is enough for comparing lengths: (3, 4, 0) gives 25 here
		/// and 5 from Length.
		/// </summary>
		public double LengthSquared()
		{
			double x  = mData[0];
			double y  = mData[1];
			double z  = mData[2];
			return x * x + y * y + z * z;
        }

        public double Length()
        {
            double tempDouble;
            double x = mData[0];
            double y = mData[1];
            double z = mData[2];
            tempDouble = (x * x + y * y + z * z);
            return Math.Sqrt(tempDouble);
        }

        /// <summary>
        /// Copies the components of x into a new default vector, normalizes that vector and returns
        /// it, so a zero vector comes back as zeros.
        /// </summary>
        public static Vector3d Normalize(Vector3d x)
        {
            Vector3d mNativeVector = default(Vector3d);
            double z = x.mData[2];
            double y = x.mData[1];
            mNativeVector.mData[0] = x.mData[0];
            mNativeVector.mData[1] = y;
            mNativeVector.mData[2] = z;
            mNativeVector.Normalize();
            return mNativeVector;
        }

        public void Normalize()
        {
            double a;
            double length = Length();
            // A zero-length vector is left unchanged so nothing divides by zero. Otherwise each
            // component is multiplied by 1/length, so (3, 4, 0) becomes (0.6, 0.8, 0).
            if (length > 0.0)
            {
                a = 1.0 / length;
                mData[0] = mData[0]  * a;
                mData[1] = mData[1]  * a;
                mData[2]= mData[2] * a;
            }
        }

        /// <summary>
        /// Sums the component products, so (1, 2, 3) and (4, 5, 6) give 32. Angle divides this by
        /// the product of the lengths.
        /// </summary>
        public static double Dot(Vector3d x, Vector3d y)
        {
            return x.mData[1] * y.mData[1] + x.mData[0]  * y.mData[0] + x.mData[2] * y.mData[2];
        }

        /// <summary>
        /// Component formula for the cross product: (1, 0, 0) and (0, 1, 0) give (0, 0, 1), and
        /// swapping the arguments negates the result.
        /// </summary>
        public static Vector3d Cross(Vector3d v, Vector3d w)
        {
            Vector3d vector = default(Vector3d);
            double vx = v.mData[0];
            double vy = v.mData[1];
            double vz = v.mData[2];
            double wx = w.mData[0];
            double wy = w.mData[1];
            double wz = w.mData[2];
            vector.mData[0] = ( vy * wz ) - ( wy * vz );
            vector.mData[1] = ( wx * vz ) - ( vx * wz );
            vector.mData[2] = ( wy * vx ) - ( vy * wx );
            return vector;
        }

        /// <summary>
        /// Returns the angle between v and w in radians as the acos of the dot product over the
        /// product of lengths, so (1, 0, 0) and (0, 1, 0) give pi/2.
        /// </summary>
        public static double Angle(Vector3d v, Vector3d w)
        {
            double v3;
            double v2;
            double a;
            double q;
            double n;
            double s;
            double t;
            double x;
            double y;
            double v1 = v.mData[1];
            y = v.mData[0];
            x = v.mData[2];
            n = ( y * ( y = y ) + v1 * ( v1 = v1 ) + x * (x = x) );
            t = w.mData[1];
            s = w.mData[0];
            q = w.mData[2];
            a = ( s * ( s = s ) + t * (t = t) + q * (q = q));
            // A squared length of v below double.Epsilon, or of w at or below it, counts as zero
            // and throws NMotiveException in place of a division by zero.
            if (!(n < double.Epsilon) && !(a <= double.Epsilon))
            {
                v2 = Math.Sqrt( a * n);
                v3 = Dot( v, w) / v2;
                // Rounding can push the cosine slightly outside [-1, 1], where Math.Acos returns
                // NaN. Clamping keeps parallel vectors at 0 or pi.
                v3 = Math.Min( 1.0, Math.Max(-1.0, v3 ));
                return Math.Acos(v3);
            }
            else
            {
                throw new NMotiveException("Vector of zero length found in Angle function.");
            }
        }

        /// <summary>
        /// Blends as v1*(1-t) + v2*t with t unclamped. With t = 0.25, going from (0, 0, 0) to (10,
        /// 20, 30) gives (2.5, 5, 7.5), and a t outside 0..1 extrapolates.
        /// </summary>
        public static Vector3d Lerp(Vector3d v1, Vector3d v2, double t)
        {
            double t2;
            double x = 1.0 - t;
            Vector3d tempVector = default(Vector3d);
            double t1 = v1.mData[1] * x + v2.mData[1] * t;
            t2 = v1.mData[2] * x + v2.mData[2] * t;
            tempVector.mData[0] = v1.mData[0] * x + v2.mData[0] * t;
            tempVector.mData[1] = t1;
            tempVector.mData[2] = t2;
            return tempVector;
        }

        /// <summary>
        /// Squared distance between the two points, without the square root that Distance applies.
        /// </summary>
        public static double DistanceSquared(Vector3d v, Vector3d w)
        {
            double t0 = v.mData[0] - w.mData[0];
            double t1 = v.mData[1] - w.mData[1];
            double t2 = v.mData[2] - w.mData[2];
            return ( t1 * t1 + t0 * t0 + t2 * t2 );
        }

        public static double Distance(Vector3d v, Vector3d w)
        {
            return Math.Sqrt(DistanceSquared(v, w));
        }

        #endregion
    }
}
