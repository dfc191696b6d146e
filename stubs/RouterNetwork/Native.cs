// Stand-in for the native router-box network library that the C++/CLI NetworkWrapper linked in:
// its three native objects and the entry points that the wrapper classes call. The work is done
// by the simulated router box in RouterBox.cs.
using System;
using System.Runtime.InteropServices;
using CommonEventData.EventData;
using RouterNetwork;

namespace NetworkWrapper
{
    /// <summary>
    /// The link to the router box, with the error and power board GPIO callbacks.
    /// </summary>
    public struct NetworkCommunications
    {
        internal IntPtr OnError;
        internal IntPtr OnScreenCoverClosed;
        internal IntPtr OnPowerButtonPressed;
        internal IntPtr OnGroundCurrentDetected;
        internal IntPtr OnArmCurrentDetected;
    }

    /// <summary>
    /// One device on the link; Link is set while the device is associated.
    /// </summary>
    public unsafe struct DeviceConnection
    {
        internal IntPtr OnConnected;
        internal IntPtr OnDisconnected;
        internal NetworkCommunications* Link;
        internal DEVICE_ID DeviceID;
    }

    /// <summary>
    /// One event ID of one device; OnUpdated is zero for a sender.
    /// </summary>
    public unsafe struct NetworkEventHandler
    {
        internal IntPtr OnUpdated;
        internal DeviceConnection* Device;
        internal GenericEventIDs EventID;
    }

    public static unsafe class Module1
    {
        static T* Create<T>() where T : unmanaged
        {
            // Native objects live as long as the process, as the wrapper never frees them.
            return (T*)NativeMemory.AllocZeroed((nuint)sizeof(T));
        }

        public static NetworkCommunications* NetworkCommunications_create(IntPtr onError, IntPtr onScreenCoverClosed,
            IntPtr onPowerButtonPressed, IntPtr onGroundCurrentDetected, IntPtr onArmCurrentDetected)
        {
            NetworkCommunications* link = Create<NetworkCommunications>();
            link->OnError = onError;
            link->OnScreenCoverClosed = onScreenCoverClosed;
            link->OnPowerButtonPressed = onPowerButtonPressed;
            link->OnGroundCurrentDetected = onGroundCurrentDetected;
            link->OnArmCurrentDetected = onArmCurrentDetected;
            return link;
        }

        public static void NetworkCommunications_connect(NetworkCommunications* link)
        {
            RouterBox.Connect(link);
        }

        public static void NetworkCommunications_disconnect(NetworkCommunications* link)
        {
            RouterBox.Disconnect(link);
        }

        public static bool NetworkCommunications_getPowerBoardGPIOIsActiveState(NetworkCommunications* link, PowerBoardGPIOIDs gpio)
        {
            return RouterBox.GetPowerBoardGPIO(gpio);
        }

        public static void NetworkCommunications_setPowerBoardGPIOState(NetworkCommunications* link, PowerBoardGPIOIDs gpio, bool value)
        {
            RouterBox.SetPowerBoardGPIO(gpio, value);
        }

        public static void NetworkCommunications_associateDevice(NetworkCommunications* link, DeviceConnection* device, DEVICE_ID deviceID)
        {
            device->Link = link;
            device->DeviceID = deviceID;
        }

        public static void NetworkCommunications_disassociateDevice(NetworkCommunications* link, DeviceConnection* device, DEVICE_ID deviceID)
        {
            if (device->Link == link)
                device->Link = null;
        }

        public static DeviceConnection* DeviceConnection_create(IntPtr onConnected, IntPtr onDisconnected)
        {
            DeviceConnection* device = Create<DeviceConnection>();
            device->OnConnected = onConnected;
            device->OnDisconnected = onDisconnected;
            RouterBox.Add(device);
            return device;
        }

        public static void DeviceConnection_associateEvent(DeviceConnection* device, NetworkEventHandler* handler)
        {
            handler->Device = device;
        }

        public static NetworkEventHandler* NetworkEventHandler_create(GenericEventIDs eventID, IntPtr onUpdated)
        {
            NetworkEventHandler* handler = Create<NetworkEventHandler>();
            handler->EventID = eventID;
            handler->OnUpdated = onUpdated;
            RouterBox.Add(handler);
            return handler;
        }

        public static void NetworkEventHandler_send(NetworkEventHandler* handler, byte* data, byte length, bool isACKRequired, bool isBlocking)
        {
            RouterBox.Send(handler, new ReadOnlySpan<byte>(data, data == null ? 0 : length).ToArray(), isBlocking);
        }

        /// <summary>
        /// Fills data with the device's reply, at most length bytes, and returns how many came.
        /// </summary>
        public static int NetworkEventHandler_read(NetworkEventHandler* handler, byte* data, byte length, byte* request, byte requestLength)
        {
            byte[] reply = RouterBox.Read(handler, length, request == null ? null : new ReadOnlySpan<byte>(request, requestLength).ToArray());
            int count = Math.Min(reply.Length, length);
            reply.AsSpan(0, count).CopyTo(new Span<byte>(data, length));
            return count;
        }
    }
}
