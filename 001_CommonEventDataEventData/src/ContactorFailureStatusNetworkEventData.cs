using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Whether the router box has seen its contactor fail.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ContactorFailureStatusNetworkEventData
    {
        public ContactorFailureStatus_t ContactorFailureStatus;
    }
}
