using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Pass count and progress of a test.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class WeldPassInfoNetworkEventData
    {
        public byte NumPass;
        public byte PresentPass;
        [MarshalAs(UnmanagedType.U1)] public bool IsPassComplete;
        [MarshalAs(UnmanagedType.U1)] public bool IsWeldComplete;
    }
}
