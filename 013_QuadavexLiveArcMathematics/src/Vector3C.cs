namespace Quadavex.LiveArc.Mathematics
{
    /// <summary>
    /// Class form of Vector3 for stored settings: its components are properties, so serializers
    /// write and read them by name.
    /// </summary>
    public class Vector3C
    {
        public Vector3C(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }

        /// <summary>
        /// A new instance on each call, so properties set to it never share one object.
        /// </summary>
        public static Vector3C Zero
        {
            get { return new Vector3C(0f, 0f, 0f); }
        }

        public Vector3 ToVector3()
        {
            return new Vector3(X, Y, Z);
        }

        public override string ToString()
        {
            return ToVector3().ToString();
        }
    }
}
