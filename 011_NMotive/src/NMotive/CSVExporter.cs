/*
 * Carries the CSV export options, covering which parts of a take to write and in what form, as
 * fields behind pass-through properties. Wrapping a native exporter pointer passes it to Exporter
 * first. IntializeProperties then turns every output category on, picks meters, quaternion
 * rotation and a header row, and sets Scale to 1. A failure during that setup disposes the base
 * and rethrows the same exception.
 */
namespace NMotive
{
    public class CSVExporter : Exporter
    {
        #region private members

        private LengthUnits mUnits;

        private bool mUseWorldSpaceCoordinates;
        private bool mWriteMarkers;
        private bool mWriteRigidBodies;
        private bool mWriteRigidBodyMarkers;
        private bool mWriteBones;
        private bool mWriteBoneMarkers;
        private bool mWriteQualityStats;

        /// <summary>
        /// Chooses the rotation format written out and starts as Rotation.QuaternionFormat.
        /// </summary>
        private Rotation mRotation;

        private bool mWriteHeader;

        #endregion

        #region properties

        public LengthUnits Units
        {
            get { return mUnits; }
            set { mUnits = value; }
        }

        public bool UseWorldSapceCoordinates
        {
            get { return mUseWorldSpaceCoordinates; }
            set { mUseWorldSpaceCoordinates = value; }
        }

        public bool WriteMarkers
        {
            get { return mWriteMarkers; }
            set { mWriteMarkers = value; }
        }

        public bool WriteRigidBodies
        {
            get { return mWriteRigidBodies; }
            set { mWriteRigidBodies = value; }
        }

        public bool WriteRigidBodyMarkers
        {
            get { return mWriteRigidBodyMarkers; }
            set { mWriteRigidBodyMarkers = value; }
        }

        public bool WriteBones
        {
            get { return mWriteBones; }
            set { mWriteBones = value; }
        }

        public bool WriteBoneMarkers
        {
            get { return mWriteBoneMarkers; }
            set { mWriteBoneMarkers = value; }
        }

        public bool WriteQualityStats
        {
            get { return mWriteQualityStats; }
            set { mWriteQualityStats = value; }
        }

        public Rotation RotationType
        {
            get { return mRotation; }
            set { mRotation = value; }
        }

        public bool WriteHeader
        {
            get { return mWriteHeader; }
            set { mWriteHeader = value; }
        }

        #endregion

        #region constructors
        /// <summary>
        /// Base construction runs first with the native pointer, so IntializeProperties only fills
        /// managed fields on an exporter that is already wrapped.
        /// </summary>
        internal unsafe CSVExporter(MoCapCore.cIExporter* nativeExporter)
            : base(nativeExporter)
        {
            try
            {
                IntializeProperties();
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Every Write flag starts true, so a default CSV export includes markers, rigid bodies and
        /// their markers, bones and their markers, and quality stats. Callers switch off the
        /// categories they don't need.
        /// </summary>
        private void IntializeProperties()
        {
            mUnits = LengthUnits.Units_Meters;
            mUseWorldSpaceCoordinates = true;
            mWriteMarkers = true;
            mWriteRigidBodies = true;
            mWriteRigidBodyMarkers = true;
            mWriteBones = true;
            mWriteBoneMarkers = true;
            mWriteQualityStats = true;
            mRotation = Rotation.QuaternionFormat;
            mWriteHeader = true;
            // Scale is declared in Exporter, whose constructors never set it, so this line gives
            // it 1 in place of the field default of 0.
            Scale = 1.0f;
        }
        #endregion
    }
}
