using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Score of a weld and whether it passes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ScoreCalculatedNetworkEventData
    {
        [MarshalAs(UnmanagedType.U1)] public bool IsPassing;
        public byte Score;
    }
}
