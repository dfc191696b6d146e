using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Action of one stinger button; the event ID tells which button.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SmartStingerButtonChangedNetworkEventData
    {
        public SoftButtonAction_t SoftButtonAction;
    }
}
