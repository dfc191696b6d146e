using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Which welding devices are plugged into the router box.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class StickRouterBoxStatusData
    {
        [MarshalAs(UnmanagedType.U1)] public bool IsWeldStingerConnected;
        [MarshalAs(UnmanagedType.U1)] public bool IsTIGLoopbackConnected;
    }
}
