using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Operating mode, sent to a device and reported back by the gun.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SmartGunOperatingModeChangedNetworkEventData
    {
        public static readonly int Size = Marshal.SizeOf(typeof(SmartGunOperatingModeChangedNetworkEventData));

        public OperatingMode_t Mode;
    }
}
