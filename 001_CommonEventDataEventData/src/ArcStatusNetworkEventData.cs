using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Arc started or stopped, reported by the router box.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ArcStatusNetworkEventData
    {
        public ArcStatus_t ArcStatus;
    }
}
