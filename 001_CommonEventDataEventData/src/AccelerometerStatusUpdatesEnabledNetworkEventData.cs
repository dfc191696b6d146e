using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Turns the device's accelerometer events on or off.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class AccelerometerStatusUpdatesEnabledNetworkEventData
    {
        [MarshalAs(UnmanagedType.U1)] public bool AreAccelerometerUpdatesEnabled;
    }
}
