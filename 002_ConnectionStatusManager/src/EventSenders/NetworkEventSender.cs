/*
 * A typed sender bound to one event ID. It registers itself with the device connection when
 * constructed and sends each payload as its marshaled bytes.
 */
namespace ConnectionStatusManager.EventSenders
{
	public class NetworkEventSender<T> : NetworkEventSenderBase where T : class
	{
		public NetworkEventSender(DeviceConnection deviceConnection, CommonEventData.EventData.GenericEventIDs eventID)
			: base(eventID)
		{
			deviceConnection.AssociateNetworkEventSender(this);
		}

		/// <summary>
		/// By default the ACK flag is set and the blocking flag is not. Both pass unchanged to the
		/// base Send along with the serialized bytes.
		/// </summary>
		public void Send(T data, bool isACKRequired=true, bool isBlocking= false)
		{
			byte[] rawData = ConnectionStatusManager.EventData.NetworkEventDataSerializationUtility.Serialize<T>(data);
			base.Send(rawData, isACKRequired, isBlocking);
		}	
    }
}
