using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Lower limits, targets and upper limits of the smart guide.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SmartGuideParameterLimitsUpdateNetworkEventData
    {
        public SmartGuideParameters_t LowerLimits;
        public SmartGuideParameters_t Target;
        public SmartGuideParameters_t UpperLimits;
    }
}
