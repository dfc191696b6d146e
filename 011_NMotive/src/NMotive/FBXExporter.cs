using System.Collections.Generic;

namespace NMotive
{
    /// <summary>
    /// Provides access to an exporter that produces .fbx compatible files from takes stored on disk.
    /// </summary>
    public class FBXExporter : Exporter
    {
        #region public enums

        public enum SkeletonWriteOptions
        {
            /// <summary>
            /// Export all skeletons in the calibration
            /// </summary>
            All = 0,
            /// <summary>
            /// Don't export any skeletons. Only rigid body and marker information will be recorded.
            /// </summary>
            None,
            /// <summary>
            /// Export only the specifically named skeletons in the calibration.
            /// </summary>
            Named,
            /// <summary>
            /// Export only the currently active skeleton in the camera system.
            /// </summary>
            Active
        };
       
        #endregion

        #region private members

        // Properties
        private SkeletonWriteOptions mWriteSkeletons;
        private LengthUnits mUnits;

        /// <summary>
        /// Used when WriteSkeletons is Named; the list is handed out by SkeletonNames, so callers
        /// add and remove names on it directly.
        /// </summary>
        protected List<string> mNamedSkeletons;

        /// <summary>
        /// Nothing in the code shown sets this, so IsBusy returns false unless a subclass sets it.
        /// </summary>
        protected bool isBusy;
        
        #endregion

        #region constructors

        public FBXExporter()
        {
            try
            {
                Scale = 1.0f;
                // Skeletons are not written by default; only rigid bodies and markers are written
                // until this is changed.
                mWriteSkeletons = SkeletonWriteOptions.None;
                mNamedSkeletons = new List<string>();
                mUnits = LengthUnits.Units_Centimeters;
            }
            catch
            {
                base.Dispose(true);
                throw;
            }
        }

        #endregion

        #region Native-Managed Synchronizing Members

        /// <summary>
        /// Any value not matched, including undefined enum values, maps to centimeters, the same as
        /// this exporter's default.
        /// </summary>
        internal static Core.eUnits ManagedToNative(LengthUnits managedUnits)
        {
            switch (managedUnits)
            {
                case LengthUnits.Units_Millimeters:
                    return Core.eUnits.Units_Millimeters;
                case LengthUnits.Units_Meters:
                    return Core.eUnits.Units_Meters;
                case LengthUnits.Units_Centimeters:
                default:
                    return Core.eUnits.Units_Centimeters;
            }
        }
        #endregion

        #region properties
        /// <summary>
        /// A static identifier for the type of exporter
        /// </summary>
        public override string Extension
        {
            get { return "fbx"; }
        }

        public override bool IsBusy
        {
            get
            {
                return isBusy;
            }

        }

        /// <summary>
        /// Returns the live list rather than a copy, so changes through it take effect in the
        /// exporter.
        /// </summary>
        public IList<string> SkeletonNames
        {
            get
            {
                return mNamedSkeletons;
            }
        }

        public SkeletonWriteOptions WriteSkeletons
        {
            get { return mWriteSkeletons; }
            set { mWriteSkeletons = value; }
        }

        public LengthUnits Units
        {
            get { return mUnits; }
            set { mUnits = value; }
        }

        #endregion
    }
}
