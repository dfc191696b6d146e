/*
 * Holds C3D export options as fields behind pass-through properties and fills them with defaults
 * when a native exporter pointer is wrapped. The constructor hands the pointer to Exporter, then
 * InitializeProperties sets every option and Scale. If that step throws, the base is disposed
 * before the exception continues, so a failed construction does not keep the base part alive.
 */
namespace NMotive
{
    public partial class C3DExporter : Exporter
    {
        #region private members

        private bool mUseZeroBasedFrameIndex;
        private bool mWriteUnlabeledMarkers;
        private bool mRenameUnlabeledMarkers;
        private bool mWriteFingerTipMarkers;
        private bool mUseTimeCode;
        private LengthUnits mUnits;
        private Axis mXAxis;
        private Axis mYAxis;
        private Axis mZAxis;

        #endregion

        #region properties

        public bool UseZeroBasedFrameIndex
        {
            get { return mUseZeroBasedFrameIndex; }
            set { mUseZeroBasedFrameIndex = value; }
        }

        public bool WriteUnlabeledMarkers
        {
            get { return mWriteUnlabeledMarkers; }
            set { mWriteUnlabeledMarkers = value; }
        }

        public bool RenameUnlabeledMarkers
        {
            get { return mRenameUnlabeledMarkers; }
            set { mRenameUnlabeledMarkers = value; }
        }

        public bool WriteFingerTipMarkers
        {
            get { return mWriteFingerTipMarkers; }
            set { mWriteFingerTipMarkers = value; }
        }

        public bool UseTimeCode
        {
            get { return mUseTimeCode; }
            set { mUseTimeCode = value; }
        }

        public LengthUnits Units
        {
            get { return mUnits; }
            set { mUnits = value; }
        }

        public Axis XAxis
        {
            get { return mXAxis; }
            set { mXAxis = value; }
        }

        public Axis YAxis
        {
            get { return mYAxis; }
            set { mYAxis = value; }
        }

        public Axis ZAxis
        {
            get { return mZAxis; }
            set { mZAxis = value; }
        }

        #endregion

        #region constructors
        /// <summary>
        /// Only code in this assembly can call this, since it takes a raw native exporter pointer
        /// and needs an unsafe context.
        /// </summary>
        internal unsafe C3DExporter(MoCapCore.cIExporter* nativeExporter)
            : base(nativeExporter)
        {
            try
            {
                InitializeProperties();
            }
            catch
            {
                // The bare throw that follows keeps the original exception and stack trace while
                // the base part is still disposed first.
                base.Dispose(true);
                throw;
            }
        }

        /// <summary>
        /// Defaults are time code, unlabeled markers and zero-based frame indices on, fingertip
        /// markers and renaming off, meters, and scale 1.
        /// </summary>
        private void InitializeProperties()
        {
            mUseTimeCode = true;
            mWriteUnlabeledMarkers = true;
            mWriteFingerTipMarkers = false;
            mRenameUnlabeledMarkers = false;
            mUseZeroBasedFrameIndex = true;
            mUnits = LengthUnits.Units_Meters;
            mXAxis = Axis.Axis_NegativeX;
            mYAxis = Axis.Axis_NegativeZ;
            mZAxis = Axis.Axis_PositiveY;
            Scale = 1.0f;

            // Runs last, after the three axis fields have their defaults, so any axis values it
            // assigns replace the lines above.
            SetAxisMotionBuilderCompatible();
        }
        #endregion
    }
}
