using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// State of the router box's status indicator.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class StatusIndicatorData
    {
        public StatusIndicatorState_t State;
    }
}
