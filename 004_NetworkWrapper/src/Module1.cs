/*
 * Puts managed classes around three native network objects, and each method forwards its call to a
 * Module1 function with the stored native pointer as the first argument. The classes link up
 * through their pointer getters. A DeviceConnectionWrapper passes its pointer to
 * NetworkCommunicationsWrapper.associateDevice or disassociateDevice, and associateEvent takes the
 * pointer from a NetworkEventHandlerWrapper. Each class follows the Dispose(bool) pattern: the
 * public Dispose passes true and then suppresses finalization.
 */
namespace NetworkWrapper {
    using CommonEventData;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.ExceptionServices;
    
    public partial class NetworkEventHandlerWrapper : IDisposable {
        
        public EventData.GenericEventIDs m_eventID;
        
        /// <summary>
        /// Raw native handler, handed out by getNetworkEventHandlerWrapper so that
        /// DeviceConnectionWrapper.associateEvent can pass it to native code.
        /// </summary>
        private unsafe NetworkEventHandler* _networkEventHandler;
        
        private void ReleaseNativeResources() {
        }
        
        public unsafe NetworkEventHandler* getNetworkEventHandlerWrapper() {
            return this._networkEventHandler;
        }
        
        /// <summary>
        /// A true argument releases only managed resources and returns early, so
        /// ReleaseNativeResources runs only when this is called with false.
        /// </summary>
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                this.ReleaseManagedResources();
                return;
            }
            this.ReleaseNativeResources();
        }
        
        public void Dispose() {
            this.Dispose(true);
            // Suppressing finalization after Dispose(true) stops the garbage collector from later
            // running a finalizer on this object.
            System.GC.SuppressFinalize(this);
        }
    }
    
    public partial class DeviceConnectionWrapper : IDisposable {
        
        public EventData.DEVICE_ID m_connectionID;
        
        private unsafe DeviceConnection* m_pDeviceConnection;
        
        public unsafe DeviceConnection* getDeviceConnection() {
            return this.m_pDeviceConnection;
        }
        
        public unsafe void associateEvent(NetworkEventHandlerWrapper networkEventHanlderWrapper) {
            // The handler's pointer is read when this is called, so the native link uses whatever
            // pointer that wrapper holds at that moment.
            Module1.DeviceConnection_associateEvent(this.m_pDeviceConnection, networkEventHanlderWrapper.getNetworkEventHandlerWrapper());
        }
        
        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            if (disposing) {
                this.ReleaseManagedResources();
                return;
            }
            this.ReleaseNativeResources();
        }
        
        public void Dispose() {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
}

    public partial class NetworkCommunicationsWrapper : IDisposable {

        public DEVICE_ID m_connectionID;

        /// <summary>
        /// This field is static, so every NetworkCommunicationsWrapper instance drives the same
        /// native connection, and connect, disconnect and the GPIO calls on any instance act on
        /// that one object.
        /// </summary>
        private unsafe static NetworkCommunications* m_pConnection;

        public unsafe void connect() {
            Module1.NetworkCommunications_connect(m_pConnection);
        }

        public unsafe void disconnect() {
            Module1.NetworkCommunications_disconnect(m_pConnection);
        }

        /// <summary>
        /// UnmanagedType.U1 marshals the native boolean result as a single byte, and
        /// setPowerBoardGPIOState marshals its value argument the same way.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool getPowerBoardGPIOIsActiveState(EventData.PowerBoardGPIOIDs powerBoard) {
            return Module1.NetworkCommunications_getPowerBoardGPIOIsActiveState(m_pConnection, powerBoard);
        }

        public unsafe void setPowerBoardGPIOState(EventData.PowerBoardGPIOIDs powerBoard, [MarshalAs(UnmanagedType.U1)] bool value) {
            Module1.NetworkCommunications_setPowerBoardGPIOState(m_pConnection, powerBoard, value);
        }

        /// <summary>
        /// Hands the device's native pointer and deviceType to the shared connection, and
        /// disassociateDevice takes the same pair of arguments.
        /// </summary>
        public unsafe void associateDevice(DeviceConnectionWrapper deviceConnectionWrapper, EventData.DEVICE_ID deviceType) {
            Module1.NetworkCommunications_associateDevice(m_pConnection, deviceConnectionWrapper.getDeviceConnection(), deviceType);
        }

        public unsafe void disassociateDevice(DeviceConnectionWrapper deviceConnectionWrapper, EventData.DEVICE_ID deviceType) {
            Module1.NetworkCommunications_disassociateDevice(m_pConnection, deviceConnectionWrapper.getDeviceConnection(), deviceType);
        }

        [HandleProcessCorruptedStateExceptions()]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing) {
            // Unlike the other two classes, this version uses if/else rather than an early return,
            // but the outcome is the same: only one release method runs per call.
            if (disposing) {
                this.ReleaseManagedResources();
            } else {
                this.ReleaseNativeResources();
            }
        }

        public void Dispose() {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
