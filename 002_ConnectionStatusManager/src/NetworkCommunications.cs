/*
 * Tracks a network link and four power-board GPIO states through a NetworkCommunicationsWrapper.
 * The constructor builds five managed callbacks (error plus one per GPIO), keeps each alive with a
 * GCHandle, and passes their function pointers to the wrapper; when invoked, each callback updates
 * its Is... property and then raises the matching public event. Connect and Disconnect set
 * IsConnected themselves, and Connect also reads all four GPIOs once so the properties hold values
 * before any change callback. AssociateDevice and DisassociateDevice register a DeviceConnection's
 * wrapper and ID. The Set... methods only write through the wrapper; the properties change just
 * through callbacks or Connect.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using NetworkWrapper;
using CommonEventData;

namespace ConnectionStatusManager
{
    public class NetworkCommunications
    {
        //! \brief Delegate for the error event
        public delegate void OnErrorEventHandler(CommonEventData.EventData.ErrorEnum errorReturn);

        //! \brief Delegate for the power board gpio status changed events
        public delegate void NetworkCommunicationsStatusChangedEventHandler(bool status);

        //! \brief Event that is dispatched when an error occurs
        public event OnErrorEventHandler OnError = delegate { };

        //! \brief Event that is dispatched when the screenCoverClosed gpio changes state
        public event NetworkCommunicationsStatusChangedEventHandler ScreenCoverClosedStatusChanged = delegate { };

        //! \brief Event that is dispatched when the power button gpio changes state
        public event NetworkCommunicationsStatusChangedEventHandler PowerButtonPressedStatusChanged = delegate { };

        //! \brief Event that is dispatched when the ground detect current gpio changes state
        public event NetworkCommunicationsStatusChangedEventHandler GroundCurrentDetectedStatusChanged = delegate { };

        //! \brief Event that is dispatched when the arm current detect gpio changes state
        public event NetworkCommunicationsStatusChangedEventHandler ArmCurrentDetectedStatusChanged = delegate { };

        /// <summary>
        /// Each callback delegate is stored in a field next to its GCHandle so both stay referenced
        /// for the lifetime of this object.
        /// </summary>
        private OnErrorEventHandler _onErrorDelegate;
        private GCHandle _eventHandle;

        private NetworkCommunicationsStatusChangedEventHandler _screenCoverClosedStatusChanged;
        private GCHandle _screenCoverClosedStatusChangedEventHandle;

        private NetworkCommunicationsStatusChangedEventHandler _powerButtonPressedStatusChanged;
        private GCHandle _powerButtonPressedStatusChangedEventHandle;

        private NetworkCommunicationsStatusChangedEventHandler _groundCurrentDetectedStatusChanged;
        private GCHandle _groundCurrentDetectedStatusChangedEventHandle;

        private NetworkCommunicationsStatusChangedEventHandler _armCurrentDetectedStatusChanged;
        private GCHandle _armCurrentDetectedStatusChangedEventHandle;

        /// <summary>
        /// Every native call in this class goes through this one wrapper, which is created in the
        /// constructor.
        /// </summary>
        public NetworkCommunicationsWrapper myConnectionWrapper;

        /// <summary>
        /// Changed by Connect, Disconnect and the error callback; no other code in this class sets
        /// it.
        /// </summary>
        public bool IsConnected { get; private set; }
        public bool IsScreenCoverClosed { get; private set; }
        public bool IsPowerButtonPressed { get; private set; }
        public bool IsGroundCurrentDetected { get; private set; }
        public bool IsArmCurrentDetected { get; private set; }

        //! Constructor
        public NetworkCommunications()
        {

            // Only ERROR_DISCONNECT_FIRST clears IsConnected; every other error is forwarded
            // unchanged. The state is updated before OnError is raised, so handlers see the new
            // value.
            _onErrorDelegate = new OnErrorEventHandler((CommonEventData.EventData.ErrorEnum errorReturn) =>
            {
                if (errorReturn == CommonEventData.EventData.ErrorEnum.ERROR_DISCONNECT_FIRST)
                {
                    IsConnected = false;
                }
                OnError(errorReturn);
            });

            // Each GPIO callback stores the reported status before raising its event, so a
            // subscriber that reads IsScreenCoverClosed gets the value just reported; the other
            // three callbacks follow the same order.
            _screenCoverClosedStatusChanged = new NetworkCommunicationsStatusChangedEventHandler((bool status) =>
            {
                IsScreenCoverClosed = status;
                ScreenCoverClosedStatusChanged(status);
            });

            _powerButtonPressedStatusChanged = new NetworkCommunicationsStatusChangedEventHandler((bool status) =>
            {
                IsPowerButtonPressed = status;
                PowerButtonPressedStatusChanged(status);
            });

            _groundCurrentDetectedStatusChanged = new NetworkCommunicationsStatusChangedEventHandler((bool status) =>
            {
                IsGroundCurrentDetected = status;
                GroundCurrentDetectedStatusChanged(status);
            });

            _armCurrentDetectedStatusChanged = new NetworkCommunicationsStatusChangedEventHandler((bool status) =>
            {
                IsArmCurrentDetected = status;
                ArmCurrentDetectedStatusChanged(status);
            });

            // GCHandle.Alloc keeps the delegate from being collected while native code holds the
            // pointer returned by GetFunctionPointerForDelegate.
            _eventHandle = GCHandle.Alloc(_onErrorDelegate);
            IntPtr onErrorIntPtr = Marshal.GetFunctionPointerForDelegate(_onErrorDelegate);

            _screenCoverClosedStatusChangedEventHandle = GCHandle.Alloc(_screenCoverClosedStatusChanged);
            IntPtr screenCoverClosedStatusChangedIntPtr = Marshal.GetFunctionPointerForDelegate(_screenCoverClosedStatusChanged);

            _powerButtonPressedStatusChangedEventHandle = GCHandle.Alloc(_powerButtonPressedStatusChanged);
            IntPtr powerButtonPressedStatusChangedIntPtr = Marshal.GetFunctionPointerForDelegate(_powerButtonPressedStatusChanged);

            _groundCurrentDetectedStatusChangedEventHandle = GCHandle.Alloc(_groundCurrentDetectedStatusChanged);
            IntPtr groundCurrentDetectedStatusChangedIntPtr = Marshal.GetFunctionPointerForDelegate(_groundCurrentDetectedStatusChanged);

            _armCurrentDetectedStatusChangedEventHandle = GCHandle.Alloc(_armCurrentDetectedStatusChanged);
            IntPtr armCurrentDetectedStatusChangedIntPtr = Marshal.GetFunctionPointerForDelegate(_armCurrentDetectedStatusChanged);

            // The pointers are matched to callbacks by position: error, screen cover, power
            // button, ground current, arm current. Reordering them would route a native status to
            // the wrong property and event.
            myConnectionWrapper = new NetworkCommunicationsWrapper(
                onErrorIntPtr, 
                screenCoverClosedStatusChangedIntPtr,
                powerButtonPressedStatusChangedIntPtr,
                groundCurrentDetectedStatusChangedIntPtr,
                armCurrentDetectedStatusChangedIntPtr);

            // The link is reported as down until Connect is called.
            IsConnected = false;
        }

        ~NetworkCommunications()
        {
        }

        //! \brief Links a DeviceConnection with this Network Communications
        //! \param device Device to associate
        public void AssociateDevice(ref DeviceConnection device)
        {
            // Passes the device's wrapper and its ID; GetConnectionType returns the same ID as
            // DeviceID. The device reference is not reassigned despite ref.
            myConnectionWrapper.associateDevice(device.GetDeviceConnectionWrapper(), device.GetConnectionType());
        }

        //! \brief Unlinks a DeviceConnection with this Network Communications
        //! \param device Device to disassociate
        public void DisassociateDevice(ref DeviceConnection device)
        {
            myConnectionWrapper.disassociateDevice(device.GetDeviceConnectionWrapper(), device.GetConnectionType());
        }

        //! \brief Connects to the standdown node
        public void Connect()
        {
            // IsConnected is set before the wrapper's connect call runs.
            IsConnected = true;
            myConnectionWrapper.connect();
            // Reads each GPIO once after connecting, so the four properties hold current values
            // without waiting for a change callback; no events are raised for these initial reads.
            IsScreenCoverClosed = myConnectionWrapper.getPowerBoardGPIOIsActiveState(CommonEventData.EventData.PowerBoardGPIOIDs.SCREEN_COVER_CLOSED);
            IsPowerButtonPressed = myConnectionWrapper.getPowerBoardGPIOIsActiveState(CommonEventData.EventData.PowerBoardGPIOIDs.POWER_BUTTON_PRESSED);
            IsGroundCurrentDetected = myConnectionWrapper.getPowerBoardGPIOIsActiveState(CommonEventData.EventData.PowerBoardGPIOIDs.GROUND_CURRENT_DETECTED);
            IsArmCurrentDetected = myConnectionWrapper.getPowerBoardGPIOIsActiveState(CommonEventData.EventData.PowerBoardGPIOIDs.ARM_CURRENT_DETECTED);
        }

        //! \brief Disconnects from the standdown node
        public void Disconnect()
        {
            // The wrapper is told to disconnect first, and IsConnected is cleared afterwards.
            myConnectionWrapper.disconnect();
            IsConnected = false;
        }

        /// <summary>
        /// Writes the screen-cover GPIO through the wrapper; IsScreenCoverClosed itself is not
        /// changed here.
        /// </summary>
        public void SetScreenCoverStatusToClosed(bool value)
        {
            myConnectionWrapper.setPowerBoardGPIOState(CommonEventData.EventData.PowerBoardGPIOIDs.SCREEN_COVER_CLOSED, value);
        }

        /// <summary>
        /// Writes the power-button GPIO; IsPowerButtonPressed is left unchanged.
        /// </summary>
        public void SetPowerButtonPressedStatusToPressed(bool value)
        {
            myConnectionWrapper.setPowerBoardGPIOState(CommonEventData.EventData.PowerBoardGPIOIDs.POWER_BUTTON_PRESSED, value);
        }
        /// <summary>
        /// Writes the ground-current GPIO; IsGroundCurrentDetected is left unchanged.
        /// </summary>
        public void SetGroundCurrentDetectedStatusToDetected(bool value)
        {
            myConnectionWrapper.setPowerBoardGPIOState(CommonEventData.EventData.PowerBoardGPIOIDs.GROUND_CURRENT_DETECTED, value);
        }

        /// <summary>
        /// Writes the arm-current GPIO; IsArmCurrentDetected is left unchanged.
        /// </summary>
        public void SetArmCurrentDetectedStatusToDetected(bool value)
        {
            myConnectionWrapper.setPowerBoardGPIOState(CommonEventData.EventData.PowerBoardGPIOIDs.ARM_CURRENT_DETECTED, value);
        }
    }
}
