/*
 * An untyped sender bound to one event ID. It does no payload conversion and only registers itself
 * with the given device connection.
 */
using ConnectionStatusManager.EventData;
using CommonEventData;

namespace ConnectionStatusManager.EventSenders
{
    public class RawNetworkEventSender : NetworkEventSenderBase
    {
        public RawNetworkEventSender(DeviceConnection deviceConnection, CommonEventData.EventData.GenericEventIDs eventID)
            : base(eventID)
        {
            deviceConnection.AssociateNetworkEventSender(this);
        }
    }
}
