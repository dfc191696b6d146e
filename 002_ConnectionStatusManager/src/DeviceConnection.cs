using System;
using NetworkWrapper;
using ConnectionStatusManager.EventHandlers;
using CommonEventData;
using System.Runtime.InteropServices;
using System.Threading;
using ConnectionStatusManager.EventSenders;

namespace ConnectionStatusManager
{
    /// <summary>
    /// One device's link to the native library. The library calls back on connect and disconnect,
    /// and those callbacks update IsConnected and raise OnConnected or OnDisconnected.
    /// </summary>
    public class DeviceConnection
    {
        //! Delegate for the connection and disconnection events
        public delegate void ConnectionChangedEventHandler();

        //! \brief Event that is dispatched when a device is connected
        public event ConnectionChangedEventHandler OnConnected = delegate { };

        //! \brief Event that is dispatched when a device is disconnected
        public event ConnectionChangedEventHandler OnDisconnected = delegate { };

        /// <summary>
        /// The delegates are kept in fields and held by GCHandles because a function pointer from
        /// GetFunctionPointerForDelegate does not keep its delegate alive.
        /// </summary>
        private ConnectionChangedEventHandler _onConnectedDelegate;
        private ConnectionChangedEventHandler _onDisconnectedDelegate;

        private CommonEventData.EventData.DEVICE_ID _deviceID;

        public GCHandle m_ConnectHandle;
        public GCHandle m_DisconnectHandle;

        //! \brief Holds the pointer to wichever object is linked to a device, either a
        //! command sender or an event handler
        public DeviceConnectionWrapper DeviceConnectionWrapper { get; private set; }

        //! \brief Returns the ID for this device
        public CommonEventData.EventData.DEVICE_ID DeviceID { get { return _deviceID; } }

        //! \brief True if the device is connected
        public bool IsConnected {get; set;}

        public DeviceConnection(CommonEventData.EventData.DEVICE_ID deviceID)
        {
            IsConnected = false;

            // IsConnected is set on the native callback thread before the event is queued, so
            // handlers start with the new value unless another change has arrived since.
            _onConnectedDelegate = new ConnectionChangedEventHandler(() =>
            {
                IsConnected = true;
                // The event is raised on a pool thread, so the native callback returns without
                // waiting for subscribers.
                ThreadPool.QueueUserWorkItem(o => { OnConnected(); });
            });

            m_ConnectHandle = GCHandle.Alloc(_onConnectedDelegate);
                    
            IntPtr onConnectedFunctionPtr = Marshal.GetFunctionPointerForDelegate(_onConnectedDelegate);

            _onDisconnectedDelegate = new ConnectionChangedEventHandler(() =>
            {
                IsConnected = false;
                ThreadPool.QueueUserWorkItem(o => { OnDisconnected(); });
            });

            m_DisconnectHandle = GCHandle.Alloc(_onDisconnectedDelegate);

            IntPtr onDisconnectedFunctionPtr = Marshal.GetFunctionPointerForDelegate(_onDisconnectedDelegate);

            // The wrapper is created only once both callback pointers exist, and it receives both
            // together.
            DeviceConnectionWrapper = new DeviceConnectionWrapper(onConnectedFunctionPtr, onDisconnectedFunctionPtr);
            _deviceID = deviceID;
        }

        //! \brief Destructor
        ~DeviceConnection()
        {

        }

        //! \brief Links an NetworkEventHandler with this device
        //! \param networkEventHandlerBase Object to associate
        public void AssociateNetworkEventHandler(NetworkEventHandlerBase networkEventHandlerBase)
        {
            // Handlers and senders both link through the same associateEvent call, each passing
            // its own NetworkEventHandlerWrapper.
            DeviceConnectionWrapper.associateEvent(networkEventHandlerBase.NetworkEventHandlerWrapper);
        }

        //! \brief Links an NetworkEventSender with this device
        //! \param networkEventSender Object to associate
        public void AssociateNetworkEventSender(NetworkEventSenderBase networkEventSender)
        {
            DeviceConnectionWrapper.associateEvent(networkEventSender.NetworkEventHandlerWrapper);
        }

        //! \brief Returns the ID for this device
        //! \return Device ID for this device
        public CommonEventData.EventData.DEVICE_ID GetConnectionType()
        {
            return _deviceID;
        }

        //! \brief Returns the base object associated with this device
        //! \return Object to return
        public DeviceConnectionWrapper GetDeviceConnectionWrapper()
        {
            return DeviceConnectionWrapper;
        }

    }
}
