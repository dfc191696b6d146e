using System;
using System.Linq;

namespace NMotive
{
  /// <summary>
  /// A three-component single-precision vector.
  /// </summary>
  public struct Vector3f : System.IEquatable<Vector3f>
  {
    /// <summary>
    /// The data that represents point coordinates.
    /// </summary>
    FloatTriplet mData;

    /// <summary>
    /// This constructor builds a Vector3f from an array of 3 floating point values.
    /// </summary>
    public Vector3f( float[] values ) : this()
    {
      this.mData[0] = values[0];
      this.mData[1] = values[1];
      this.mData[2] = values[2];
    }

    /// <summary>
    /// This constructor builds a Vector3f from x, y, z values.
    /// </summary>
    public Vector3f( float x, float y, float z ) : this()
    {
      this.mData[0] = x;
      this.mData[1] = y;
      this.mData[2] = z;
    }

    public float X
    {
      get { return mData[0]; }
      set { mData[0] = value; }
    }

    public float Y 
	{ 
		get { return mData[1]; }
		set { mData[1] = value; } 
	}

	public float Z
	{
		get { return mData[2]; }
		set { mData[2] = value; }
	}

	public float this[int i]
	{ 
		get { return mData[i]; }
		set { mData[i] = value; }
	}

    // operators

    /// <summary>
    /// Returns the component-wise difference of a scalar and a vector.
    /// </summary>
    public static Vector3f operator -(float s, Vector3f x)
    {
      // Gives s - x per component, which differs from x - s: 5 - (1,2,3) is (4,3,2).
      Vector3f ret = new Vector3f();
      ret.mData[0] = s - x.mData[0];
      ret.mData[1] = s - x.mData[1];
      ret.mData[2] = s - x.mData[2];
      return ret;
    }

    /// <summary>
    /// The subtraction operator (-) implements component-wise vector subtraction,
    /// and also implements subtract-with-assignment.
    /// </summary>
    public static Vector3f operator -(Vector3f x, float s)
    {
      // Reuses vector-plus-scalar with the sign flipped: (1,2,3) - 1 is (0,1,2).
      return x + (-s);
    }

    /// <summary>
    /// return the vector difference of x and y
    /// </summary>
    public static Vector3f operator -(Vector3f x, Vector3f y)
    {
      Vector3f ret = new Vector3f();
      ret.mData[0] = x.mData[0] - y.mData[0];
      ret.mData[1] = x.mData[1] - y.mData[1];
      ret.mData[2] = x.mData[2] - y.mData[2];
      return ret;
    }

    /// <summary>
    /// return the negated value of the vector v.
    /// </summary>
    unsafe public static Vector3f operator -(Vector3f x)
    {
      Vector3f ret = new Vector3f();
      ret.mData[0] = -x.mData[0];
      ret.mData[1] = -x.mData[1];
      ret.mData[2] = -x.mData[2];
      return ret;
    }

    /// <summary>
    /// The scalar addition operator (+) implements a componentwise vector 
    /// scalar addition, and also implements add-with-assignment.
    /// </summary>
    public static Vector3f operator +(float s, Vector3f x)
    {
      return x + s;
    }

    /// <summary>
    /// The scalar addition operator (+) implements a componentwise vector scalar
    /// addition, and also implements add-with-assignment.
    /// </summary>
    public static Vector3f operator +(Vector3f x, float s)
    {
      Vector3f ret = new Vector3f();
      ret.mData[0] = x.mData[0] + s;
      ret.mData[1] = x.mData[1] + s;
      ret.mData[2] = x.mData[2] + s;
      return ret;
    }

    /// <summary>
    /// The addition operator (+) implements vector addition, and also implements
    /// add-with-assignment.
    /// </summary>
    public static Vector3f operator +(Vector3f x, Vector3f y)
    {
      Vector3f ret = new Vector3f();
      ret.mData[0] = x.mData[0] + y.mData[0];
      ret.mData[1] = x.mData[1] + y.mData[1];
      ret.mData[2] = x.mData[2] + y.mData[2];
      return ret;
    }

    /// <summary>
    /// The scalar multiplication operator (scalar*) implements a componentwise vector
    /// multiplication by a scalar, and also implements scalar-multiply-with-assignment.
    /// </summary>
    public static Vector3f operator *(float s, Vector3f x)
    {
      return x * s;
    }

    /// <summary>
    /// The scalar multiplication operator (*) implements a componentwise vector 
    /// multiplication by a scalar, and also implements scalar-multiply-with-assignment.
    /// </summary>
    public static Vector3f operator *(Vector3f x, float s)
    {
      Vector3f ret = new Vector3f();
      ret.mData[0] = x.mData[0] * s;
      ret.mData[1] = x.mData[1] * s;
      ret.mData[2] = x.mData[2] * s;
      return ret;
    }

    /// <summary>
    /// return true if (v.x == w.x && v.y == w.y && v.z == w.z)
    /// </summary>
    public static bool operator ==(Vector3f v, Vector3f w)
    {
      // Uses exact float comparison, so values that differ only by rounding compare unequal.
      return v.Equals(w);
    }

    /// <summary>
    /// return true if (v.x != w.x || v.y != w.y || v.z != w.z)  
    /// </summary>
    public static bool operator !=(Vector3f v, Vector3f w)
    {
      return !v.Equals(w);
    }
    /// <summary>
    /// Returns true if this Vector3f is equal to a given Vector3f.  Does an exact comparison where a
    /// point must have EXACTLY the same float X, Y, Z.
    /// 
    /// This overriding sets this class to be compatible with LINQ functions like Contains, Distinct, Except, 
    /// GroupBy, Intersect, Join, Select, Union, Where, etc.
    /// </summary>
    public bool Equals(Vector3f v)
    {
      // Float ==, so NaN components make a vector unequal to itself, while 0 and -0 compare equal.
      return (mData[0] == v.mData[0] && mData[1] == v.mData[1] && mData[2] == v.mData[2]) ? true : false;
    }

    /// <summary>
    /// Returns true if a vector is within a certain distance of this point using a floating
    /// point tolerance argument.
    /// 
    /// This overload is a special overload, and does NOT implement IEquatable`1 so it can be
    /// explicitly called when there is an argument.
    /// </summary>
    public bool Equals(Vector3f v, float tolerance)
    {
      // Checks each axis on its own with a box-shaped test, not by Euclidean distance. With a
      // tolerance of 0.1, (0,0,0) and (0.1,0.1,0.1) count as equal although they are about 0.17
      // apart.
      return (System.Math.Abs(mData[0] - v.mData[0]) <= tolerance &&
        System.Math.Abs(mData[1] - v.mData[1]) <= tolerance &&
        System.Math.Abs(mData[2] - v.mData[2]) <= tolerance) ? true : false;
    }
    /// <summary>
    /// Returns a string version of this point, suitable for printing and easier debugging.
    /// </summary>
    public override string ToString()
    {
      return string.Format("({0}, {1}, {2})", mData[0], mData[1], mData[2]);
    }




    /// <summary>Sets this point to the the given vector. </summary>
    public void SetValues( float x, float y, float z )
    {
      this.mData[0] = x;
      this.mData[1] = y;
      this.mData[2] = z;
    }


    /// <summary>
    /// Scale this point by the value specified in the argument.
    /// </summary>
    public void Scale( float s )
    {
      this.mData[0] *= s;
      this.mData[1] *= s;
      this.mData[2] *= s;
    }

    /// <summary>
    /// Add the given point to this point.
    /// </summary>
    public void Increment( Vector3f v )
    {
      Increment( v.mData[0], v.mData[1], v.mData[2] );
    }

    /// <summary>
    /// Increment this point by the amounts specified in the arguments.
    /// </summary>
    public void Increment( float dx, float dy, float dz )
    {
      this.mData[0] += dx;
      // Same result as += dy; float addition is commutative.
      this.mData[1] = dy + this.mData[1];
      this.mData[2] += dz;
    }

    /// <summary>
    /// Increment this point by the amount specified (parallel to each axis).
    /// </summary>
    public void Increment( float a )
    {
      this.mData[0] += a;
      this.mData[1] = a + this.mData[1];
      this.mData[2] += a;
    }

    /// <summary>
    /// Increment all 3 axes by 1.
    /// </summary>
    public void Increment()
    {
      this.mData[0] += 1;
      this.mData[1] += 1;
      this.mData[2] += 1;
    }

    /// <summary>
    /// Decreament this point by the amounts contained in the given vector.
    /// </summary>
    public void Decrement( Vector3f v )
    {
      Decrement( v.mData[0], v.mData[1], v.mData[2] );
    }

    /// <summary>
    ///  Decrement this point by the amounts specified in the arguments.
    /// </summary>
    public void Decrement( float dx, float dy, float dz )
    {
      this.mData[0] -= dx;
      this.mData[1] -= dy;
      this.mData[2] -= dz;
    }

    /// <summary>
    /// Decrement all 3 axes by 1.
    /// </summary>
    public void Decrement()
    {
      this.mData[0] -= 1;
      this.mData[1] -= 1;
      this.mData[2] -= 1;
    }

    /// <summary>
    /// Decrement all 3 axes by the amount given.
    /// </summary>
    public void Decrement( float a )
    {
      // Negates a and increments, so Decrement(2) on (5,5,5) gives (3,3,3).
      this.Increment( -a );
    }

    /// <summary>
    /// return the sum of the squares of this point's components.
    /// </summary>
    public float NormSquared()
    {
      return mData[0] * mData[0] + mData[1] * mData[1] + mData[2] * mData[2];
    }

    /// <summary>
    /// return the square root of the sum of this points components squared.
    /// </summary>
    public float Norm()
    {
      // Same sum as NormSquared, computed inline before the square root.
      float normSquared = mData[0] * mData[0] + mData[1] * mData[1] + mData[2] * mData[2];
      return (float)System.Math.Sqrt( normSquared );
    }

    /// <summary>
    /// return the unit vector (normal) corresponding to the vector parameter x.
    /// </summary>
    public static Vector3f Normalize( Vector3f x )
    {
      Vector3f ret = new Vector3f();
      ret.mData[0] = x.mData[0];
      ret.mData[1] = x.mData[1];
      ret.mData[2] = x.mData[2];

      // A zero vector has norm 0 and is returned unchanged rather than divided by zero.
      float norm = ret.Norm();
      if( norm > 0.0f )
      {
        // The reciprocal is kept in double, and each product is rounded back to float once.
        double mult = (1.0 / norm);

        ret.mData[0] = (float)(ret.mData[0] * mult);
        ret.mData[1] = (float)(ret.mData[1] * mult);
        ret.mData[2] = (float)(ret.mData[2] * mult);
      }

      return ret;
    }

    /// <summary>
    /// Normalize the current point, so its length is one.
    /// </summary>
    public void Normalize()
    {
      float norm = this.Norm();
      // A zero vector is left as it is, so after this call the length is 1 or 0.
      if( norm > 0.0f )
      {
        this.Scale( (float)(1.0 / norm) );
      }
    }


    /// <summary>
    /// Dot is the algebraic dot product, 'v' dot 'w'.
    /// </summary>
    public static float Dot( Vector3f x, Vector3f y )
    {
      return x.mData[0] * y.mData[0] + x.mData[1] * y.mData[1] + x.mData[2] * y.mData[2];
    }

    /// <summary>
    /// return the cross product of vectors v and w. assumes a right-handed coordinate system.
    /// </summary>
    public static Vector3f Cross( Vector3f v, Vector3f w )
    {
      Vector3f ret = new Vector3f();
      // Right-handed: Cross((1,0,0),(0,1,0)) is (0,0,1); swapping the arguments flips the sign.
      ret.mData[0] = v.mData[1] * w.mData[2] - w.mData[1] * v.mData[2];
      ret.mData[1] = w.mData[0] * v.mData[2] - v.mData[0] * w.mData[2];
      ret.mData[2] = v.mData[0] * w.mData[1] - w.mData[0] * v.mData[1];
      return ret;
    }

    /// <summary>
    /// Angle returns the angle between vectors v and w. Neither v nor w need be
    /// unit vectors.
    /// </summary>
    public static float Angle( Vector3f v, Vector3f w )
    {
      float cos;

      // Products are computed in float and then widened to double, so they are not more precise
      // than float.
      double vNormSquared = v.mData[0] * v.mData[0] + v.mData[1] * v.mData[1] + v.mData[2] * v.mData[2];
      double wNormSquared = w.mData[0] * w.mData[0] + w.mData[1] * w.mData[1] + w.mData[2] * w.mData[2];

      // Throws if either vector's squared length is at or below float.Epsilon, the smallest
      // positive float. For v the test is >=, so a squared length exactly equal to Epsilon still
      // passes for v but fails for w.
      if( vNormSquared >= float.Epsilon && wNormSquared > float.Epsilon )
      {
        float denominator = (float)System.Math.Sqrt( wNormSquared * vNormSquared );

        cos = Vector3f.Dot( v, w ) / denominator;
        // Rounding can push the ratio slightly past ±1, where Acos returns NaN, so it is clamped.
        cos = System.Math.Min( 1.0f, System.Math.Max( -1.0f, cos ) ); // make sure cos is bounded between -1 and 1

        // The result is in radians, from 0 to pi: perpendicular vectors give about 1.5708.
        return (float)System.Math.Acos( cos );
      }
      else
      {
        throw new NMotiveException( "Vector of zero length found in Angle function." );
      }
    }

    /// <summary>
    /// linearly interpolates between two vectors according to plug values from 0 to 1
    /// </summary>
    public static Vector3f Lerp( Vector3f v1, Vector3f v2, float t )
    {
      // t is not clamped, so values outside 0 to 1 extrapolate: t = 2 between 0 and 10 gives 20.
      float oneMinusT = (float)(1.0 - t);
      Vector3f ret = new Vector3f();
      // Each component is computed in double and rounded to float once, so t = 0 returns v1 and t
      // = 1 returns v2.
      ret.mData[0] = (float)((v1.mData[0]) * oneMinusT + (double)(v2.mData[0]) * t);
      ret.mData[1] = (float)((v1.mData[1]) * oneMinusT + (double)(v2.mData[1]) * t);
      ret.mData[2] = (float)((v1.mData[2]) * oneMinusT + (double)(v2.mData[2]) * t);

      return ret;
    }

    /// <summary>
    /// return the squared distance between x and y.  Omits the final square root as a
    /// performance optimization.
    /// </summary>
    public static float DistanceSquared( Vector3f v, Vector3f w )
    {
      float distX = v.mData[0] - w.mData[0];
      float distY = v.mData[1] - w.mData[1];
      float distZ = v.mData[2] - w.mData[2];

      return distX * distX + distY * distY + distZ * distZ;
    }

    /// <summary>
    /// return the distance between x and y.
    /// </summary>
    public static float Distance( Vector3f v, Vector3f w )
    {
      // Squared distance from (0,0,0) to (3,4,0) is 25, so the distance is 5.
      float sum = Vector3f.DistanceSquared( v, w );
      return (float)System.Math.Sqrt( sum );
    }
  }
}
