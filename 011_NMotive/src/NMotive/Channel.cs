namespace NMotive
{
    /// <summary>
    /// Managed mirror of the native channel kinds, with each kind's numeric value set explicitly.
    /// The nonzero values are distinct powers of two, so they could be combined as flags, though
    /// nothing here marks the enum as [Flags].
    /// </summary>
    public partial class Channel
    {
        /// <summary>
        /// An enumeration of all of the known channel types.
        /// </summary>
        public enum ChannelType
        {
            /// <summary>
            /// Such a channel has not been defined or is not known.
            /// </summary>
            Unknown = 0
            /// <summary>
            /// A channel that describes a set of translational values.
            /// </summary>
            ,TranslationChannel = 1
            /// <summary>
            /// A channel that describes a set of rotational values.
            /// </summary>
            ,RotationChannel = 2
            /// <summary>
            /// A channel that describes a set of scalar values.
            /// </summary>
            ,ScaleChannel = 4
            /// <summary>
            /// A channel that describes a geometric size.
            /// </summary>
            ,SizeChannel = 8
        }
    } // Channel
} // NMotive
