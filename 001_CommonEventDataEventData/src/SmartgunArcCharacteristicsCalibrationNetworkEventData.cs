using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Gain and offset the device applies to its raw arc voltage and current: value = raw * gain + offset.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SmartgunArcCharacteristicsCalibrationNetworkEventData
    {
        public static readonly int Size = Marshal.SizeOf(typeof(SmartgunArcCharacteristicsCalibrationNetworkEventData));

        public float WeldVoltageCalibrationGain;
        public float WeldVoltageCalibrationOffset;
        public float WeldCurrentCalibrationGain;
        public float WeldCurrentCalibrationOffset;
    }
}
