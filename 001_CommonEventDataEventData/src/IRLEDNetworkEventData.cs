using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// IR LED pattern sent to the gun or the router box.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class IRLEDNetworkEventData
    {
        public IRLEDState_t IRLEDState;
    }
}
