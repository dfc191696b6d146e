using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Temperature status reported by a device.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class TemperatureStatusNetworkEventData
    {
        public TempStatus_t Temperature;
    }
}
