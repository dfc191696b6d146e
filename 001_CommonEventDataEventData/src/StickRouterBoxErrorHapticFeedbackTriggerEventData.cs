using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Error buzz of the stinger.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class StickRouterBoxErrorHapticFeedbackTriggerEventData
    {
        public StickRouterBoxErrorHapticFeedbackTriggerStatus_t Status;
    }
}
