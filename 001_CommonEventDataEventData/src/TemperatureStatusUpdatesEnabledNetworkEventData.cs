using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Turns the device's temperature events on or off.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class TemperatureStatusUpdatesEnabledNetworkEventData
    {
        [MarshalAs(UnmanagedType.U1)] public bool AreTemperatureUpdatesEnabled;
    }
}
