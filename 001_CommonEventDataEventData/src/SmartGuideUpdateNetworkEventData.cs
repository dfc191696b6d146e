using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Live smart guide values with the guide status bits.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SmartGuideUpdateNetworkEventData
    {
        public SmartGuideParameters_t Parameters;
        public short OrientationAngle;
        public byte Status;
    }
}
