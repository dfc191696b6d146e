/*
 * Stores BVH export settings as plain fields behind get/set properties, on top of the frame range,
 * frame rate and scale inherited from Exporter. No constructor is declared, so every flag starts
 * false, SkeletonName starts null and Units starts at the enum's zero value until a caller sets
 * them. The properties do no validation or conversion.
 */
namespace NMotive
{
    public class BVHExporter : Exporter
    {
        #region private members

        private LengthUnits mUnits;
        private bool mSingleJointTorso;
        private bool mExcludeToes;
        private bool mExcludeFingers;
        private bool mHandsDownward;
        private bool mMotionBuilderNames;

        /// <summary>
        /// Stays null unless assigned through SkeletonName, since nothing here gives it a value.
        /// </summary>
        private string mSkeletonName;

        #endregion

        #region properties

        public LengthUnits Units
        {
            get { return mUnits; }
            set { mUnits = value; }
        }

        public bool SingleJointTorso
        {
            get { return mSingleJointTorso; }
            set { mSingleJointTorso = value; }
        }

        public bool ExcludeToes
        {
            get { return mExcludeToes; }
            set { mExcludeToes = value; }
        }

        public bool ExcludeFingers
        {
            get { return mExcludeFingers; }
            set { mExcludeFingers = value; }
        }

        public bool HandsDownward
        {
            get { return mHandsDownward; }
            set { mHandsDownward = value; }
        }

        public bool MotionBuilderNames
        {
            get { return mMotionBuilderNames; }
            set { mMotionBuilderNames = value; }
        }

        public string SkeletonName
        {
            get { return mSkeletonName; }
            set { mSkeletonName = value; }
        }

        #endregion
    }
}
