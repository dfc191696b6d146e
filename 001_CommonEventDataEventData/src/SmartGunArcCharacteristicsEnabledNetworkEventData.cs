using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Starts or stops the stream of arc samples.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SmartGunArcCharacteristicsEnabledNetworkEventData
    {
        [MarshalAs(UnmanagedType.U1)] public bool IsArcCharacteristicsEnabled;
    }
}
