using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Haptic feedback strength, reported by the gun or sent to the stinger.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SmartGuideHapticFeedbackStatusNetworkEventData
    {
        public FeedbackStatus_t Status;
    }
}
