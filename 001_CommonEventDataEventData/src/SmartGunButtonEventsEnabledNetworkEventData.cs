using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Turns the gun's soft button events on or off.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SmartGunButtonEventsEnabledNetworkEventData
    {
        [MarshalAs(UnmanagedType.U1)] public bool AreSoftButtonUpdatesEnabled;
    }
}
