/*
 * Carries the active guide parameter as a packed payload. Size is measured once by Marshal.SizeOf
 * and equals the marshalled width of SmartGuideParameterName_t, since Pack 1 adds no padding.
 */
using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Guide parameter the gun is showing.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SmartGuideActiveParameterUpdateNetworkEventData
    {
        public static readonly int Size = Marshal.SizeOf(typeof(SmartGuideActiveParameterUpdateNetworkEventData));

        public SmartGuideParameterName_t ActiveParameter;
    }
}
