using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// When the smart guide gives feedback.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SmartGuideFeedbackConfigurationNetworkEventData
    {
        public GuideFeedbackConfigurationState_t Configuration;
    }
}
