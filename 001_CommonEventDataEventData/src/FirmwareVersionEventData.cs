using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Version packet of a device and the image it is running.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class FirmwareVersionEventData
    {
        public static readonly int Size = Marshal.SizeOf(typeof(FirmwareVersionEventData));

        public uint revisionNumber;
        public uint hardwareRevisionNumber;
        public FirmwareImageType_t type;
    }
}
