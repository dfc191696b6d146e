/*
 * Wraps a base network event handler so callers work with typed event data of type T instead of
 * raw bytes. Construction registers the handler with the device connection, then turns each raw
 * update into a T and raises OnUpdatedEventData on a thread-pool thread. The Read overloads call
 * the base byte reads and deserialize the reply into T.
 */
using System;
using System.Threading;
using ConnectionStatusManager.EventData;

namespace ConnectionStatusManager.EventHandlers
{
    /// <summary>
    /// Network Event Handler for the given type with event data.
    /// </summary>
    public class NetworkEventHandler<T>: NetworkEventHandlerBase where T : class
    {
        /// <summary>
        /// Starts with an empty delegate, so raising it works with no subscribers attached.
        /// </summary>
        public event UpdatedEventDataHandler OnUpdatedEventData = delegate { };
        public delegate void UpdatedEventDataHandler(T data);

        public NetworkEventHandler(DeviceConnection deviceConnection,CommonEventData.EventData.GenericEventIDs eventID): base(eventID)
        {
            deviceConnection.AssociateNetworkEventHandler(this);

            OnUpdated += delegate(Int32 eventId, Byte[] data, Int32 dataLength)
            {
                
                T eventData = NetworkEventDataSerializationUtility.Deserialize<T>(data);
                
                // Subscribers run on pool threads, so two quick updates may reach them out of
                // order.
                ThreadPool.QueueUserWorkItem(o => DoOnUpdatedEventData(eventData));
            };
        }

        void DoOnUpdatedEventData(T eventData)
        {
            if (OnUpdatedEventData != null)
            {
                OnUpdatedEventData(eventData);
            }
        }

        public T Read(Int32 dataLength)
        {
            Byte[] Output = base.Read(dataLength);

            T eventData = NetworkEventDataSerializationUtility.Deserialize<T>(Output);

            return eventData;
        }

        /// <summary>
        /// Serializes dataToGun and sends those bytes with the base read; the reply bytes come back
        /// as a T.
        /// </summary>
        public T Read(Int32 dataLength, T dataToGun)
        {
            Byte[] dataToGunB = NetworkEventDataSerializationUtility.Serialize(dataToGun);

            Byte[] Output = base.Read(dataLength, dataToGunB);

            T eventData = NetworkEventDataSerializationUtility.Deserialize<T>(Output);

            return eventData;
        }
    }
}
