global using EventData = CommonEventData.EventData;
global using CommonEventData.EventData;

namespace NetworkWrapper {
    using System;

    public partial class NetworkEventHandlerWrapper {

        /// <summary>
        /// onUpdated is called with (event ID, data, length) when the device sends this event; a
        /// sender passes none.
        /// </summary>
        public unsafe NetworkEventHandlerWrapper(EventData.GenericEventIDs eventID, IntPtr onUpdated) {
            this.m_eventID = eventID;
            this._networkEventHandler = Module1.NetworkEventHandler_create(eventID, onUpdated);
        }

        public NetworkEventHandlerWrapper(EventData.GenericEventIDs eventID) : this(eventID, IntPtr.Zero) {
        }

        public void read(ref byte[] data, byte length) {
            byte[] request = null;
            this.read(ref data, length, ref request, 0);
        }

        /// <summary>
        /// Reads the device's reply into data. A reply shorter than length leaves data with only
        /// the bytes that came.
        /// </summary>
        public unsafe void read(ref byte[] data, byte length, ref byte[] request, byte requestLength) {
            int received;
            fixed (byte* pData = data, pRequest = request) {
                received = Module1.NetworkEventHandler_read(this._networkEventHandler, pData, length, pRequest, requestLength);
            }
            if (received < length) {
                Array.Resize(ref data, received);
            }
        }

        public unsafe void send(byte[] data, byte length, bool isACKRequired, bool isBlocking) {
            fixed (byte* pData = data) {
                Module1.NetworkEventHandler_send(this._networkEventHandler, pData, length, isACKRequired, isBlocking);
            }
        }

        private void ReleaseManagedResources() {
        }
    }

    public partial class DeviceConnectionWrapper {

        public unsafe DeviceConnectionWrapper(IntPtr onConnected, IntPtr onDisconnected) {
            this.m_pDeviceConnection = Module1.DeviceConnection_create(onConnected, onDisconnected);
        }

        private void ReleaseManagedResources() {
        }

        private void ReleaseNativeResources() {
        }
    }

    public partial class NetworkCommunicationsWrapper {

        /// <summary>
        /// Creates the native link with the error callback and the four power board GPIO callbacks.
        /// </summary>
        public unsafe NetworkCommunicationsWrapper(IntPtr onError, IntPtr onScreenCoverClosed, IntPtr onPowerButtonPressed,
            IntPtr onGroundCurrentDetected, IntPtr onArmCurrentDetected) {
            m_pConnection = Module1.NetworkCommunications_create(onError, onScreenCoverClosed, onPowerButtonPressed,
                onGroundCurrentDetected, onArmCurrentDetected);
        }

        private void ReleaseManagedResources() {
        }

        private void ReleaseNativeResources() {
        }
    }
}
