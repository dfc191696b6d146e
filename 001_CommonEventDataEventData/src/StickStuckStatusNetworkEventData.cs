using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Stick stuck status reported by the router box.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class StickStuckStatusNetworkEventData
    {
        public StickStuckStatus_t StickStuckStatus;
    }
}
