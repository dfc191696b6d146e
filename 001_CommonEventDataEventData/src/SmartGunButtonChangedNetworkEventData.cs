using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Action of one gun button.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class SmartGunButtonChangedNetworkEventData
    {
        public SoftButtonID_t SoftButtonID;
        public SoftButtonAction_t SoftButtonAction;
    }
}
