using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// One entry of a device's debug event log. A read request carries the Index of the entry wanted.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class DebugEventLogNetworkEventData
    {
        public static readonly int Size = Marshal.SizeOf(typeof(DebugEventLogNetworkEventData));

        public uint TimeStamp_ms;
        public ushort Line;
        public byte UNID;
        public byte Id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] Data;
        public byte Index;
    }
}
