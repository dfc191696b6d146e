using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Switches the router box's weld contactor.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class ContactorStatusNetworkEventData
    {
        public ContactorStatus_t ContactorStatus;
    }
}
