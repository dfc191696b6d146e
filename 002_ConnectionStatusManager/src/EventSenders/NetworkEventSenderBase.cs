using NetworkWrapper;
using CommonEventData;
namespace ConnectionStatusManager.EventSenders
{
    /// <summary>
    /// Base class for outgoing commands. It registers with only its ID and no callback, unlike
    /// NetworkEventHandlerBase.
    /// </summary>
    public class NetworkEventSenderBase
    {
        public NetworkEventHandlerWrapper NetworkEventHandlerWrapper;

        //! \brief ID for this command/event
        public CommonEventData.EventData.GenericEventIDs ID { get; set; }

        //! \brief Constructor
        //! \param eventID The ID that will be linked to this handler
        public NetworkEventSenderBase(CommonEventData.EventData.GenericEventIDs eventID)
        {
            ID = eventID;

            NetworkEventHandlerWrapper = new NetworkEventHandlerWrapper(ID);
        }

        ///////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Sends data with the payload from this class.
        /// <param name="isACKRequired"> Set TRUE if waiting for ACK packet from remote side</param>
        /// <param name="isBlocking"> Set TRUE if send() will block until receiving an ACK </param>
        /// </summary>
        ///////////////////////////////////////////////////////////////////////
        public void Send(byte[] data, bool isACKRequired = true, bool isBlocking = false)
        {
            // data.Length is cast to byte, so payloads longer than 255 bytes arrive with a wrapped
            // length. A null data throws before the native call.
            NetworkEventHandlerWrapper.send(data, (byte)data.Length, isACKRequired, isBlocking);
        }

        ///////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Sends data with the payload from this class.
        /// <param name="isACKRequired"> Set TRUE if waiting for ACK packet from remote side</param>
        /// <param name="isBlocking"> Set TRUE if send() will block until receiving an ACK </param>
        /// </summary>
        ///////////////////////////////////////////////////////////////////////
        public void Send(bool isACKRequired = true, bool isBlocking = false)
        {
            // With no payload, null and a length of 0 are passed.
            NetworkEventHandlerWrapper.send(null, 0, isACKRequired, isBlocking);
        }
        ~NetworkEventSenderBase()
        {
        }
    }
}
