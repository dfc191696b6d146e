namespace NMotive
{
    /// <summary>
    /// The three double components of a Vector3d, indexed 0 to 2.
    /// </summary>
    internal struct ComponentArray
    {
        private double m0, m1, m2;

        public double this[int i]
        {
            get { return i == 0 ? m0 : i == 1 ? m1 : i == 2 ? m2 : throw new System.IndexOutOfRangeException(); }
            set { if (i == 0) m0 = value; else if (i == 1) m1 = value; else if (i == 2) m2 = value; else throw new System.IndexOutOfRangeException(); }
        }
    }

    /// <summary>
    /// The three float components of a Vector3f, indexed 0 to 2.
    /// </summary>
    internal struct FloatTriplet
    {
        private float m0, m1, m2;

        public float this[int i]
        {
            get { return i == 0 ? m0 : i == 1 ? m1 : i == 2 ? m2 : throw new System.IndexOutOfRangeException(); }
            set { if (i == 0) m0 = value; else if (i == 1) m1 = value; else if (i == 2) m2 = value; else throw new System.IndexOutOfRangeException(); }
        }
    }
}
