using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Flash sector to erase, by its start address.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class FlashProgramEraseData
    {
        public uint addressToErase;
    }
}
