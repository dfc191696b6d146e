using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// One arc sample: calibrated weld voltage (V) and current (A) with the device's time stamp.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SmartGunArcCharacteristicsUpdateNetworkEventData
    {
        public float WeldVoltage;
        public float WeldCurrent;
        public uint TimeStamp_ms;
    }
}
