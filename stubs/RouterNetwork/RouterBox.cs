// Stand-in for the router box: the link the native network library keeps to it, the power board
// GPIOs, and the routing of each event to the simulated smart gun or router box (with its smart
// stinger). Tests and examples drive the devices through the public members (the test hook).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommonEventData.EventData;
using NetworkWrapper;

namespace RouterNetwork
{
    public static unsafe class RouterBox
    {
        static readonly object _lock = new object();
        static readonly List<IntPtr> _devices = new List<IntPtr>();
        static readonly List<IntPtr> _handlers = new List<IntPtr>();
        static readonly bool[] _gpios = new bool[4];
        static NetworkCommunications* _link;
        /// <summary>
        /// How long the link waits for a device's acknowledgement before it reports a timeout, in ms.
        /// </summary>
        const int CommandTimeoutTime = 100;

        public static SimulatedDevice SmartGun { get; private set; }
        public static SimulatedDevice SmartStinger { get; private set; }

        /// <summary>
        /// True while a NetworkCommunications is connected.
        /// </summary>
        public static bool IsConnected { get { return _link != null; } }

        static RouterBox()
        {
            Reset();
        }

        /// <summary>
        /// Powers the devices and the board up afresh: devices with valid applications, GPIOs low.
        /// Call it while disconnected.
        /// </summary>
        public static void Reset()
        {
            SmartGun?.StopStreaming();
            SmartStinger?.StopStreaming();
            SmartGun = new SimulatedDevice(DEVICE_ID.DEVICE_ID_SPOOLUARC_SMARTGUN,
                GenericEventIDs.GENERIC_COMM_EVENT_IS_ARC_CHARACT_FROM_PC, GenericEventIDs.GENERIC_COMM_EVENT_ARC_CHARACT_CALIB_FROM_PC,
                GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_ARC_CHARACT_UPDATE, GenericEventIDs.GENERIC_COMM_EVENT_DEBUG_EVENT_LOG_REQ_FROM_PC,
                GenericEventIDs.GENERIC_COMM_EVENT_ID_OPERATING_MODE_UPDATE_FROM_PC);
            SmartStinger = new SimulatedDevice(DEVICE_ID.DEV_ID_ROUTER_BOX,
                GenericEventIDs.GENERIC_EVENT_ID_SMART_GUN_ARC_CHARACTERSTICS_ENABLED, GenericEventIDs.GENERIC_EVENT_ID_SMARTGUN_ARC_CHARACTERSTICS_CALIBRATION,
                GenericEventIDs.GENERIC_EVENT_ID_SMART_GUN_ARC_CHARACTERSTICS_UPDATE, GenericEventIDs.GENERIC_EVENT_ID_DEBUG_EVENT_LOG);
            Array.Clear(_gpios, 0, _gpios.Length);
        }

        public static SimulatedDevice Device(DEVICE_ID deviceID)
        {
            return deviceID == SmartGun.DeviceID ? SmartGun : deviceID == SmartStinger.DeviceID ? SmartStinger : null;
        }

        public static bool GetPowerBoardGPIO(PowerBoardGPIOIDs gpio)
        {
            return _gpios[(int)gpio];
        }

        /// <summary>
        /// Sets a power board input and reports the change over the link, as the board does.
        /// </summary>
        public static void SetPowerBoardGPIO(PowerBoardGPIOIDs gpio, bool value)
        {
            _gpios[(int)gpio] = value;
            NetworkCommunications* link = _link;
            if (link == null)
                return;
            IntPtr callback = gpio switch
            {
                PowerBoardGPIOIDs.SCREEN_COVER_CLOSED => link->OnScreenCoverClosed,
                PowerBoardGPIOIDs.POWER_BUTTON_PRESSED => link->OnPowerButtonPressed,
                PowerBoardGPIOIDs.GROUND_CURRENT_DETECTED => link->OnGroundCurrentDetected,
                _ => link->OnArmCurrentDetected
            };
            // The managed side takes a 4-byte BOOL.
            ((delegate* unmanaged<int, void>)callback)(value ? 1 : 0);
        }

        /// <summary>
        /// Reports an error through the connected link's error callback.
        /// </summary>
        public static void RaiseError(ErrorEnum error)
        {
            NetworkCommunications* link = _link;
            if (link != null)
                ((delegate* unmanaged<ErrorEnum, void>)link->OnError)(error);
        }

        internal static void Add(DeviceConnection* device)
        {
            lock (_lock) _devices.Add((IntPtr)device);
        }

        internal static void Add(NetworkEventHandler* handler)
        {
            lock (_lock) _handlers.Add((IntPtr)handler);
        }

        internal static void Connect(NetworkCommunications* link)
        {
            _link = link;
            foreach (SimulatedDevice device in new[] { SmartGun, SmartStinger })
                if (device.IsOnline)
                    DeviceOnlineChanged(device, true);
        }

        internal static void Disconnect(NetworkCommunications* link)
        {
            if (_link != link)
                return;
            SimulatedDevice[] online = new[] { SmartGun, SmartStinger }.Where(d => d.IsOnline).ToArray();
            List<IntPtr> connections = online.SelectMany(ConnectionsTo).ToList();
            _link = null;
            foreach (SimulatedDevice device in online)
                device.StopStreaming();
            Call(connections, false);
        }

        /// <summary>
        /// Calls the connected or disconnected callback of each connection to the device.
        /// </summary>
        internal static void DeviceOnlineChanged(SimulatedDevice device, bool online)
        {
            Call(ConnectionsTo(device), online);
        }

        /// <summary>
        /// Callbacks are made outside the lock, since their handlers read from the devices.
        /// </summary>
        static void Call(List<IntPtr> connections, bool online)
        {
            foreach (IntPtr connection in connections)
            {
                DeviceConnection* d = (DeviceConnection*)connection;
                ((delegate* unmanaged<void>)(online ? d->OnConnected : d->OnDisconnected))();
            }
        }

        /// <summary>
        /// Hands an event that the device pushes to every handler of that ID on its connections.
        /// </summary>
        internal static void Deliver(SimulatedDevice device, GenericEventIDs eventID, byte[] data)
        {
            if (!device.IsOnline)
                return;
            List<IntPtr> connections = ConnectionsTo(device);
            List<IntPtr> handlers;
            lock (_lock)
                handlers = _handlers.Where(h => ((NetworkEventHandler*)h)->OnUpdated != IntPtr.Zero
                    && ((NetworkEventHandler*)h)->EventID == eventID
                    && connections.Contains((IntPtr)((NetworkEventHandler*)h)->Device)).ToList();
            foreach (IntPtr h in handlers)
            {
                fixed (byte* p = data)
                    ((delegate* unmanaged<int, IntPtr, int, void>)((NetworkEventHandler*)h)->OnUpdated)((int)eventID, (IntPtr)p, data.Length);
            }
        }

        internal static void Send(NetworkEventHandler* handler, byte[] data, bool isBlocking)
        {
            SimulatedDevice device = Target(handler, isBlocking);
            if (device != null)
                device.Receive(handler->EventID, data);
        }

        internal static byte[] Read(NetworkEventHandler* handler, int length, byte[] request)
        {
            SimulatedDevice device = Target(handler);
            return device == null ? new byte[0] : device.Answer(handler->EventID, length, request);
        }

        /// <summary>
        /// The device a handler's event goes to. An event for a device that is not on the link
        /// times out: the error callback gets CommandTimeout and no device sees it. A read or a
        /// blocking send reports it before it returns; a non-blocking send has returned by then, and
        /// the link reports it from its own thread.
        /// </summary>
        static SimulatedDevice Target(NetworkEventHandler* handler, bool isBlocking = true)
        {
            DeviceConnection* connection = handler->Device;
            SimulatedDevice device = connection == null || connection->Link != _link ? null : Device(connection->DeviceID);
            if (device == null || !device.IsOnline)
            {
                IntPtr link = (IntPtr)_link;
                if (isBlocking)
                    RaiseError(ErrorEnum.CommandTimeout);
                else
                    Task.Delay(CommandTimeoutTime).ContinueWith(t =>
                    {
                        if ((IntPtr)_link == link)
                            RaiseError(ErrorEnum.CommandTimeout);
                    });
                return null;
            }
            return device;
        }

        static List<IntPtr> ConnectionsTo(SimulatedDevice device)
        {
            IntPtr link = (IntPtr)_link;
            lock (_lock)
                return _devices.Where(c => link != IntPtr.Zero && (IntPtr)((DeviceConnection*)c)->Link == link
                    && ((DeviceConnection*)c)->DeviceID == device.DeviceID).ToList();
        }
    }
}
