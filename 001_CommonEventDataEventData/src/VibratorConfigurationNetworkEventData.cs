using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Vibration patterns of the gun and the periods (ms) that drive them.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class VibratorConfigurationNetworkEventData
    {
        public static readonly int Size = Marshal.SizeOf(typeof(VibratorConfigurationNetworkEventData));

        public VIBRATION_PATTERN_ID GuideTooHigh;
        public VIBRATION_PATTERN_ID GuideTooLow;
        public VIBRATION_PATTERN_ID ErrorAlert;
        public VIBRATION_PATTERN_ID ButtonPress;
        public ushort OutOfRangeDetectPeriod;
        public ushort MinimumPulsePeriod;
    }
}
