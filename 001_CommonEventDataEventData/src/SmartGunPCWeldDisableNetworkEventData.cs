using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Lets the PC disable welding.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SmartGunPCWeldDisableNetworkEventData
    {
        [MarshalAs(UnmanagedType.U1)] public bool IsPCWeldDisabled;
    }
}
