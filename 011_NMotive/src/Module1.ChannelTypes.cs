internal partial class Module1
{
    /// <summary>
    /// Translates a native channel type into the managed channel type.
    /// </summary>
    /// <exception cref="NMotive.NMotiveException">the native channel type is not known</exception>
    internal static NMotive.Channel.ChannelType NativeToManaged(MoCapCore.IChannel.ChannelType ct)
    {
        // Each known native value is mapped by an explicit case rather than by a cast, so the
        // managed values 0, 1, 2, 4 and 8 need not match the native numbering.
        switch (ct)
        {
            case MoCapCore.IChannel.ChannelType.Unknown:
                return NMotive.Channel.ChannelType.Unknown;
            case MoCapCore.IChannel.ChannelType.TranslationChannel:
                return NMotive.Channel.ChannelType.TranslationChannel;
            case MoCapCore.IChannel.ChannelType.RotationChannel:
                return NMotive.Channel.ChannelType.RotationChannel;
            case MoCapCore.IChannel.ChannelType.ScaleChannel:
                return NMotive.Channel.ChannelType.ScaleChannel;
            case MoCapCore.IChannel.ChannelType.SizeChannel:
                return NMotive.Channel.ChannelType.SizeChannel;
        }

        // A value outside the five cases, such as an out-of-range integer cast to the native enum,
        // falls through the switch to here, and the message gives its integer form, for example
        // "Unknown channel type 16.".
        throw new NMotive.NMotiveException(string.Format("Unknown channel type {0}.", (int)ct));
    }
}
