/*
 * Carries the gun's trigger state as a packed payload. Size, measured once by Marshal.SizeOf, is
 * the marshalled width of TriggerStatus_t.
 */
using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Trigger state of the gun.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class TriggerStatusNetworkEventData
    {
        public static readonly int Size = Marshal.SizeOf(typeof(TriggerStatusNetworkEventData));

        public TriggerStatus_t TriggerStatus;
    }
}
