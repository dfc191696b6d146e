/*
 * Carries events for one event ID from the native network layer into managed code. The constructor
 * wraps a lambda as a native callback, hands its function pointer and the ID to a new
 * NetworkEventHandlerWrapper, and each callback is then raised on the protected OnUpdated event
 * with the payload copied into a managed array. Derived classes subscribe to OnUpdated and call
 * Read to pull data through the same wrapper.
 */
using System;
using NetworkWrapper;
using CommonEventData;
using System.Runtime.InteropServices;

namespace ConnectionStatusManager.EventHandlers
{
    public class NetworkEventHandlerBase
    {
        //! \brief Delegate for the event triggered when data is received
        protected delegate void UpdatedEventHandler(int eventId, byte[] data, int dataLength);
        protected delegate void NativeUpdatedEventHandler(int eventId, IntPtr data, int dataLength);

        //! \brief Event that is dispatched when data is received from the standdown node
        protected event UpdatedEventHandler OnUpdated = delegate { };

        private NativeUpdatedEventHandler _onUpdatedDelegate;
        public NetworkEventHandlerWrapper NetworkEventHandlerWrapper;
        public GCHandle UpdatedHandle;

        //! \brief ID for this command/event
        public CommonEventData.EventData.GenericEventIDs ID { get; set; }

        //! \brief Constructor
        //! \param eventID The ID that will be linked to this handler
        public NetworkEventHandlerBase(CommonEventData.EventData.GenericEventIDs eventID)
        {
            ID = eventID;

            _onUpdatedDelegate = new NativeUpdatedEventHandler((id, data, dataLength) =>
            {
                // The native buffer is copied byte by byte before OnUpdated runs, so subscribers
                // get a managed array that doesn't depend on the native buffer; a dataLength of 0
                // yields an empty array.
                byte[] byteArray = new byte[dataLength];
                for (int index = 0; index < dataLength; index++)
                {
                    byteArray[index] = Marshal.ReadByte(data, index);
                }

                // OnUpdated starts with an empty delegate, so raising it with no subscribers does
                // not throw.
                OnUpdated(id, byteArray, dataLength);
            });

            // The handle keeps the delegate reachable by the garbage collector; without it the
            // function pointer given to native code could outlive the delegate.
            UpdatedHandle = GCHandle.Alloc(_onUpdatedDelegate);

            IntPtr onUpdatedPtrIntPtr = Marshal.GetFunctionPointerForDelegate(_onUpdatedDelegate);

            NetworkEventHandlerWrapper = new NetworkEventHandlerWrapper(ID, onUpdatedPtrIntPtr);
        }

        /// <summary>
        /// Allocates a buffer of the requested size and lets the wrapper fill it by reference; the
        /// wrapper receives the length as a byte.
        /// </summary>
        protected byte[] Read(int dataLength)
        {
            byte[] returnData = new byte[dataLength];
            NetworkEventHandlerWrapper.read(ref returnData, (byte)returnData.Length);
            return returnData;
        }

        /// <summary>
        /// Same as the one-argument Read, but also passes dataToGun and its length to the wrapper
        /// together with the read request.
        /// </summary>
        protected byte[] Read(int dataLength, byte[] dataToGun)
        {
            byte[] returnData = new byte[dataLength];
            NetworkEventHandlerWrapper.read(ref returnData, (byte)returnData.Length, ref dataToGun, (byte)dataToGun.Length);
            return returnData;
        }

        ~NetworkEventHandlerBase()
        {
        }
    }
}
