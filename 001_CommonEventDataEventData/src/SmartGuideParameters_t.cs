using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Five shorts at fixed offsets fill exactly 10 bytes; moving an offset breaks the shared byte
    /// layout.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 10)]  // Size is the number of bytes
    public struct SmartGuideParameters_t
    {
        [FieldOffset(0)]
        public short aim_x100;  // mm (2 Bytes)
        [FieldOffset(2)]
        public short CTWD_x100;  // mm (2 Bytes)
        [FieldOffset(4)]
        public short travelAngle;  // 0.1 degree (2 Bytes)
        [FieldOffset(6)]
        public short workAngle;  // 0.1 degree (2 Bytes)
        /// <summary>
        /// Example: 4.2 mm/s is stored as 42.
        /// </summary>
        [FieldOffset(8)]
        public short travelSpeed_x10;  // mm/s (2 Bytes)
    };
}
