using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Accelerometer reading reported by a device.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class AccelerometerStatusNetworkEventData
    {
        public float X;
        public float Y;
        public float Z;
    }
}
