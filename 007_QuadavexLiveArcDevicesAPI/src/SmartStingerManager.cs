/*
 * Manages a router-box connection and the stinger and TIG devices reported behind it, turning
 * typed network messages into properties and C# events. Initialize creates the connection,
 * registers it with the network layer, builds a FirmwareManager on it, and binds one sender or
 * handler per generic event ID. Public command methods push messages out through the senders.
 * Incoming updates reach the private handlers only while the connection is up, because
 * subscriptions are added on connect and removed on disconnect. On connect, an application
 * firmware image gets its outputs reset and its nested device states read back synchronously. The
 * last ten soft-button actions are kept as a text history.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using ConnectionStatusManager;
using ConnectionStatusManager.EventHandlers;
using ConnectionStatusManager.EventSenders;
using System.Runtime.InteropServices;
using CommonEventData.EventData;

namespace Quadavex.LiveArc.DevicesAPI
{
    /// <summary>
    /// One instance owns one router-box DeviceConnection. Every sender, handler and the
    /// FirmwareManager share that connection, so Initialize must run before any other public
    /// method.
    /// </summary>
    public class SmartStingerManager : IDeviceArcCharacteristicsStreamer
    {
        /// <summary>
        /// Null until Initialize runs, and IsRouterBoxConnected reports false in that case.
        /// </summary>
        private DeviceConnection _deviceConnection;
        /// <summary>
        /// Set by HookEvents. UnHookEvents only removes subscriptions once this is true, so a
        /// disconnect that comes before any connect leaves the handlers alone.
        /// </summary>
        private bool _eventsHooked;
        /// <summary>
        /// Caches the last indicator state that was actually sent. It starts at the enum's default
        /// (zero) value, so SetStatusIndicatorState skips any request equal to that value until a
        /// different state has been sent.
        /// </summary>
        private StatusIndicatorState_t _currentStatusIndicatorState;

        // EventSenders
        private ConnectionStatusManager.NetworkCommunications _networkCommunications;
        /// <summary>
        /// Outgoing channels. Each one is bound in InitializeHandlersAndSenders to the router-box
        /// connection with a single generic event ID, and each send is one message.
        /// </summary>
        private NetworkEventSender<IRLEDNetworkEventData> _irledNetworkEventSender;
        private NetworkEventSender<StatusIndicatorData> _statusIndicatorEventSender;
        private NetworkEventSender<TemperatureStatusUpdatesEnabledNetworkEventData> _temperatureStatusUpdatesEnabledNetworkEventSender;
        private NetworkEventSender<AccelerometerStatusUpdatesEnabledNetworkEventData> _accelerometerStatusUpdatesEnabledNetworkEventSender;
        private NetworkEventSender<SmartGunOperatingModeChangedNetworkEventData> _smartGunOperatingModeChangedNetworkEventSender;
        private NetworkEventSender<SmartGunArcCharacteristicsEnabledNetworkEventData> _arcCharacteristicsEnabledNetworkEventSender;
        private NetworkEventSender<SmartgunArcCharacteristicsCalibrationNetworkEventData> _arcCharacteristicsCalibrationNetworkEventSender;
        private NetworkEventSender<ContactorStatusNetworkEventData> _contactorStatusNetworkEventSender;
        private NetworkEventSender<SmartGuideHapticFeedbackStatusNetworkEventData> _guideHapticFeedbackNetworkEventSender;
        private NetworkEventSender<StickRouterBoxErrorHapticFeedbackTriggerEventData> _errorHapticFeedbackNetworkEventSender;
        private NetworkEventSender<StickRouterBoxDiagnosticTriggerEventData> _diagnosticsTriggerEventSender;
        #region EventHandlers
        /// <summary>
        /// Incoming channels, bound like the senders. Only the ones subscribed in HookEvents raise
        /// this class's events; the debug-log and calibration handlers are used only through
        /// synchronous Read calls.
        /// </summary>
        private NetworkEventHandler<ArcStatusNetworkEventData> _arcStatusNetworkEventHandler;
        private NetworkEventHandler<ContactorFailureStatusNetworkEventData> _contactorFailureStatusNetworkEventHandler;
        /// <summary>
        /// The three button handlers share one payload type and differ only in event ID. Each
        /// routes to its own switch, which raises that button's events.
        /// </summary>
        private NetworkEventHandler<SmartStingerButtonChangedNetworkEventData> _leftButtonChangedNetworkEventHandler;
        private NetworkEventHandler<SmartStingerButtonChangedNetworkEventData> _rightButtonChangedNetworkEventHandler;
        private NetworkEventHandler<SmartStingerButtonChangedNetworkEventData> _modeButtonChangedNetworkEventHandler;
        private NetworkEventHandler<TemperatureStatusNetworkEventData> _temperatureStatusNetworkEventHandler;
        private NetworkEventHandler<AccelerometerStatusNetworkEventData> _accelerometerStatusNetworkEventHandler;
        private NetworkEventHandler<SmartGuideActiveParameterUpdateNetworkEventData> _smartGuideActiveParameterUpdateNetworkEventHandler;
        private NetworkEventHandler<VibratorConfigurationNetworkEventData> _vibratorStatusNetworkEventHandler;
        private NetworkEventHandler<DebugEventLogNetworkEventData> _debugEventLogNetworkEventHandler;
        /// <summary>
        /// Uses the same event ID as the calibration sender: reads go through this handler and
        /// writes go through the sender.
        /// </summary>
        private NetworkEventHandler<SmartgunArcCharacteristicsCalibrationNetworkEventData> _archCharacteristicsCalibrationNetworkEventHandler;
        private NetworkEventHandler<SmartGunArcCharacteristicsUpdateNetworkEventData> _arcCharacteristicsUpdateNetworkEventHandler;
        private NetworkEventHandler<StickStuckStatusNetworkEventData> _stickStuckStatusNetworkEventHandler;
        private NetworkEventHandler<StickRouterBoxStatusData> _stickRouterBoxStatusNetworkEventHandler;
        /// <summary>
        /// The timeout message carries no payload, so only its arrival matters.
        /// </summary>
        private NetworkEventHandler<EmptyEventData> _contactorTimedOutNetworkEventHandler;
        #endregion

        #region DeviceEvents
        /// <summary>
        /// Every event except DeviceArcCharacteristicsUpdated starts with an empty delegate, so the
        /// handlers can invoke them directly even when nothing has subscribed.
        /// </summary>
        public event DeviceConnection.ConnectionChangedEventHandler RouterBoxConnected = () => { };
        public event DeviceConnection.ConnectionChangedEventHandler RouterBoxDisconnected = () => { };
        public event DeviceEventHandler ArcStarted = () => { };
        public event DeviceEventHandler ArcStopped = () => { };
        public event DeviceEventHandler StickStuck = () => { };
        public event DeviceEventHandler LeftButtonShortPress = () => { };
        public event DeviceEventHandler LeftButtonReleasedAfterShortPress = () => { };
        public event DeviceEventHandler LeftButtonLongPress = () => { };
        public event DeviceEventHandler LeftButtonReleasedAfterLongPress = () => { };
        public event DeviceEventHandler RightButtonShortPress = () => { };
        public event DeviceEventHandler RightButtonReleasedAfterShortPress = () => { };
        public event DeviceEventHandler RightButtonLongPress = () => { };
        public event DeviceEventHandler RightButtonReleasedAfterLongPress = () => { };
        public event DeviceEventHandler ModeButtonShortPress = () => { };
        public event DeviceEventHandler ModeButtonReleasedAfterShortPress = () => { };
        public event DeviceEventHandler ModeButtonLongPress = () => { };
        public event DeviceEventHandler ModeButtonReleasedAfterLongPress = () => { };
        public event DeviceEventHandler ContactorStateValid = () => { };
        public event DeviceEventHandler ContactorStateInvalid = () => { };
        public event DeviceEventHandler ContactorTimeout = () => { };
        public event NetworkEventHandler<TemperatureStatusNetworkEventData>.UpdatedEventDataHandler TemeratureStatusUpdated = (param0) => { };
        public event NetworkEventHandler<AccelerometerStatusNetworkEventData>.UpdatedEventDataHandler AccelerometerStatusUpdated = (param0) => { };
        /// <summary>
        /// Has no default delegate and stays null until someone subscribes, which is why its
        /// forwarder checks for null first.
        /// </summary>
        public event DeviceArcCharacteristicsUpdatedEventHandler DeviceArcCharacteristicsUpdated;
        public event DeviceEventHandler SmartStingerConnected = () => { };
        public event DeviceEventHandler SmartStingerDisconnected = () => { };
        public event DeviceEventHandler TIGConnected = () => { };
        public event DeviceEventHandler TIGDisconnected = () => { };
        #endregion

        public delegate void DeviceHapticFeedbackEventHandler(FeedbackStatus_t hapticFeedbackStatus);
        public delegate void DeviceOperationModeChangedEventHandler(OperatingMode_t operatingMode);
        /// <summary>
        /// The parameterless signature used by most of the device events above.
        /// </summary>
        public delegate void DeviceEventHandler();
        public delegate void SmartGunGuideParameterEventHandler(SmartGuideParameterName_t guideParameter);
        

        #region Properties

        /// <summary>
        /// Asks the connection directly, so it is false before Initialize and otherwise reflects
        /// the connection's own state.
        /// </summary>
        public bool IsRouterBoxConnected { get { return _deviceConnection != null ? _deviceConnection.IsConnected : false; } }
        /// <summary>
        /// Set from the router-box status read on connect and from later status updates. Status
        /// updates compare against this value, so setting it from outside changes which transitions
        /// raise events.
        /// </summary>
        public bool IsSmartStingerConnected { get; set; }
        public bool IsTIGConnected { get; set; }
        /// <summary>
        /// Holds the mode last requested through SetStickOperatingMode, not a mode confirmed by the
        /// device.
        /// </summary>
        public StickOperatingMode Mode { get; private set; }
        public bool IsWeldMode { get { return Mode == StickOperatingMode.Weld; } }
        public bool IsTriggerPulled { get; private set; }
        public FirmwareManager FirmwareManager { get; private set; }
        /// <summary>
        /// Tracks only what this class last commanded or was told. It becomes true only through
        /// SetContactorStatus(CONTACTOR_ON) and is cleared by turning off, a contactor timeout, a
        /// stick-stuck report, or detected ground current.
        /// </summary>
        public bool IsContactorOn { get; set; }
        /// <summary>
        /// Follows arc status events and is forced to false when an application image connects.
        /// </summary>
        public bool IsArcActive { get; private set; }
        /// <summary>
        /// Stays false until a connect reads the failure status; after that it follows contactor
        /// failure updates.
        /// </summary>
        public bool IsContactorStateValid { get; private set; }
        #endregion

        #region Public Methods

        /// <summary>
        /// The connect and disconnect callbacks are attached before the device is registered. The
        /// connected callback uses FirmwareManager and every handler and sender built here, so it
        /// must not run before this method returns.
        /// </summary>
        public void Initialize(ConnectionStatusManager.NetworkCommunications networkCommunications)
        {
            _networkCommunications = networkCommunications;
            _deviceConnection = new DeviceConnection(DEVICE_ID.DEV_ID_ROUTER_BOX);
            _deviceConnection.OnConnected += _deviceConnection_OnConnected;
            _deviceConnection.OnDisconnected += _deviceConnection_OnDisconnected;

            // Because the field is passed by ref, it ends up holding whatever reference
            // AssociateDevice leaves in it. FirmwareManager and all the senders and handlers are
            // then built on that reference.
            _networkCommunications.AssociateDevice(ref _deviceConnection);
            FirmwareManager = new FirmwareManager(_deviceConnection);

            InitializeHandlersAndSenders();
        }

        /// <summary>
        /// The device's temperature reports come back through the temperature handler. They are
        /// forwarded to TemeratureStatusUpdated, but only while events are hooked.
        /// </summary>
        public void EnableTemperatureUpdates(Boolean value)
        {
            _temperatureStatusUpdatesEnabledNetworkEventSender.Send(new TemperatureStatusUpdatesEnabledNetworkEventData() { AreTemperatureUpdatesEnabled = value });
        }

        /// <summary>
        /// Accelerometer reports come back through their handler and reach
        /// AccelerometerStatusUpdated while the connection is up.
        /// </summary>
        public void EnableAccelerometerUpdates(Boolean value)
        {
            _accelerometerStatusUpdatesEnabledNetworkEventSender.Send(new AccelerometerStatusUpdatesEnabledNetworkEventData() { AreAccelerometerUpdatesEnabled = value });
        }

        /// <summary>
        /// Mode is stored before sending, so it changes even if the send fails. Any value outside
        /// Setup, Weld and Off is sent as OPERATING_MODE_OFF while Mode keeps the value given; for
        /// example (StickOperatingMode)7 leaves Mode at 7 and sends OFF.
        /// </summary>
        public void SetStickOperatingMode(StickOperatingMode stickOperatingMode)
        {
            this.Mode = stickOperatingMode;

            switch (stickOperatingMode)
            {
                case StickOperatingMode.Setup:
                    _smartGunOperatingModeChangedNetworkEventSender.Send(new SmartGunOperatingModeChangedNetworkEventData() { Mode = OperatingMode_t.OPERATING_MODE_SETUP});
                    break;
                case StickOperatingMode.Weld:
                    _smartGunOperatingModeChangedNetworkEventSender.Send(new SmartGunOperatingModeChangedNetworkEventData() { Mode = OperatingMode_t.OPERATING_MODE_WELD });
                    break;
                case StickOperatingMode.Off:
                    _smartGunOperatingModeChangedNetworkEventSender.Send(new SmartGunOperatingModeChangedNetworkEventData() { Mode = OperatingMode_t.OPERATING_MODE_OFF });
                    break;
                default:
                    _smartGunOperatingModeChangedNetworkEventSender.Send(new SmartGunOperatingModeChangedNetworkEventData() { Mode = OperatingMode_t.OPERATING_MODE_OFF });
                    break;
            }
        }

        /// <summary>
        /// Both contactor methods go through SetContactorStatus, which sends first and then updates
        /// IsContactorOn.
        /// </summary>
        public void TurnContactorOn()
        {
            SetContactorStatus(ContactorStatus_t.CONTACTOR_ON);
        }

        public void TurnContactorOff()
        {
            SetContactorStatus(ContactorStatus_t.CONTACTOR_OFF);
        }

        /// <summary>
        /// Sent on every call, with no cache, unlike the status indicator.
        /// </summary>
        public void SetIRLEDState(IRLEDState_t irledState)
        {
            _irledNetworkEventSender.Send(new IRLEDNetworkEventData { IRLEDState = irledState });
        }

        /// <summary>
        /// Builds a request in which every field except Index is set to 1. Read is given the type's
        /// Size and this request, and the record it returns is handed back as is.
        /// </summary>
        public DebugEventLogNetworkEventData ReadDebugEventLog(byte index)
        {
            var eventDataToSend = new DebugEventLogNetworkEventData { TimeStamp_ms = 1, Line = 1, UNID = 1, Id = 1, Data = new Byte[] { 1, 1, 1, 1, 1, 1, 1, 1}, Index = index };
            var readEventData = _debugEventLogNetworkEventHandler.Read(CommonEventData.EventData.DebugEventLogNetworkEventData.Size, eventDataToSend);

            return readEventData;
        }

        /// <summary>
        /// Reads synchronously with the type's Size and no request payload. Writes to the same
        /// event ID go through SetArcCharacteristicsCalibration.
        /// </summary>
        public SmartgunArcCharacteristicsCalibrationNetworkEventData GetArcCharacteristicsCalibration()
        {
            SmartgunArcCharacteristicsCalibrationNetworkEventData calibrationData = _archCharacteristicsCalibrationNetworkEventHandler.Read(CommonEventData.EventData.SmartgunArcCharacteristicsCalibrationNetworkEventData.Size);

            return calibrationData;
        }

        /// <summary>
        /// The caller's record is sent unchanged; nothing is checked here.
        /// </summary>
        public void SetArcCharacteristicsCalibration(SmartgunArcCharacteristicsCalibrationNetworkEventData data)
        {
            _arcCharacteristicsCalibrationNetworkEventSender.Send(data);
        }

        /// <summary>
        /// Streamed updates arrive through the arc-characteristics update handler and reach
        /// DeviceArcCharacteristicsUpdated only while events are hooked.
        /// </summary>
        public void StartStreamingArcCharacteristicsData()
        {
            SmartGunArcCharacteristicsEnabledNetworkEventData data = new SmartGunArcCharacteristicsEnabledNetworkEventData() { IsArcCharacteristicsEnabled = true };
            _arcCharacteristicsEnabledNetworkEventSender.Send(data);
        }

        /// <summary>
        /// Sends the same message as the start method with the flag cleared.
        /// </summary>
        public void StopStreamingArcCharacteristicsData()
        {
            SmartGunArcCharacteristicsEnabledNetworkEventData data = new SmartGunArcCharacteristicsEnabledNetworkEventData() { IsArcCharacteristicsEnabled = false };
            _arcCharacteristicsEnabledNetworkEventSender.Send(data);
        }

        /// <summary>
        /// Each call sends one haptic status message. Nothing is stored locally.
        /// </summary>
        public void BuzzGuide(CommonEventData.EventData.FeedbackStatus_t buzzType)
        {
            _guideHapticFeedbackNetworkEventSender.Send(new SmartGuideHapticFeedbackStatusNetworkEventData { Status = buzzType });
        }

        /// <summary>
        /// Each call sends one error-feedback trigger. Nothing is stored locally.
        /// </summary>
        public void BuzzError(StickRouterBoxErrorHapticFeedbackTriggerStatus_t buzzType)
        {
            _errorHapticFeedbackNetworkEventSender.Send(new StickRouterBoxErrorHapticFeedbackTriggerEventData { Status = buzzType });
        }

        /// <summary>
        /// Repeated requests are dropped. Calling with state X twice sends once, and the cache is
        /// updated only after Send returns. The cache is not reset on disconnect, so the OFF
        /// request made on reconnect is skipped if OFF was the last state sent.
        /// </summary>
        public void SetStatusIndicatorState(StatusIndicatorState_t state)
        {
            if (_currentStatusIndicatorState != state)
            {
                _statusIndicatorEventSender.Send(new StatusIndicatorData { State = state });
                _currentStatusIndicatorState = state;
            }
        }

        /// <summary>
        /// Sends one trigger message per call, with no local state.
        /// </summary>
        public void SendDiagnosticsTrigger(StickRouterBoxDiagnosticTriggerID_t diagnosticTrigger)
        {
            _diagnosticsTriggerEventSender.Send(new StickRouterBoxDiagnosticTriggerEventData { DiagnosticTriggerID = diagnosticTrigger });
        }

        public void FinalizeSmartStinger()
        {}

        #endregion

        #region Private Functions

        /// <summary>
        /// Creates eleven senders and fifteen handlers, all on the same connection. The calibration
        /// sender and handler are deliberately given the same event ID.
        /// </summary>
        private void InitializeHandlersAndSenders()
        {
            _irledNetworkEventSender = new NetworkEventSender<IRLEDNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_IRLED);
            _statusIndicatorEventSender = new NetworkEventSender<StatusIndicatorData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_STATUS_INDICATOR);
            _temperatureStatusUpdatesEnabledNetworkEventSender = new NetworkEventSender<TemperatureStatusUpdatesEnabledNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_TEMPERATURE_STATE_UPDATES_ENABLED);
            _accelerometerStatusUpdatesEnabledNetworkEventSender = new NetworkEventSender<AccelerometerStatusUpdatesEnabledNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_ACCELEROMETER_STATE_UPDATES_ENABLED);
            _smartGunOperatingModeChangedNetworkEventSender = new NetworkEventSender<SmartGunOperatingModeChangedNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_SMART_GUN_OPERATING_MODE);
            _arcCharacteristicsEnabledNetworkEventSender = new NetworkEventSender<SmartGunArcCharacteristicsEnabledNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_SMART_GUN_ARC_CHARACTERSTICS_ENABLED);
            _arcCharacteristicsCalibrationNetworkEventSender = new NetworkEventSender<SmartgunArcCharacteristicsCalibrationNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_SMARTGUN_ARC_CHARACTERSTICS_CALIBRATION);
            _contactorStatusNetworkEventSender = new NetworkEventSender<ContactorStatusNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_CONTACTOR_STATUS);
            _guideHapticFeedbackNetworkEventSender = new NetworkEventSender<SmartGuideHapticFeedbackStatusNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_SMART_GUIDE_HAPTIC_FEEDBACK_STATUS);
            _errorHapticFeedbackNetworkEventSender = new NetworkEventSender<StickRouterBoxErrorHapticFeedbackTriggerEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_STICK_ROUTER_BOX_ERROR_HAPTIC_FEEDBACK_TRIGGER);
            _diagnosticsTriggerEventSender = new NetworkEventSender<StickRouterBoxDiagnosticTriggerEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_STICK_ROUTER_BOX_DIAGNOSTICS_TRIGGER);

            _arcStatusNetworkEventHandler = new NetworkEventHandler<ArcStatusNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_ARC_STATUS);
            _contactorFailureStatusNetworkEventHandler = new NetworkEventHandler<ContactorFailureStatusNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_CONTACTOR_FAILURE_STATUS);
            _leftButtonChangedNetworkEventHandler = new NetworkEventHandler<SmartStingerButtonChangedNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_SMARTGUN_LEFT_BUTTON_CHANGED);
            _rightButtonChangedNetworkEventHandler = new NetworkEventHandler<SmartStingerButtonChangedNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_SMARTGUN_RIGHT_BUTTON_CHANGED);
            _modeButtonChangedNetworkEventHandler = new NetworkEventHandler<SmartStingerButtonChangedNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_SMART_GUN_MODE_BUTTON_CHANGED);
            _temperatureStatusNetworkEventHandler = new NetworkEventHandler<TemperatureStatusNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_TEMPERATURE_STATE);
            _accelerometerStatusNetworkEventHandler = new NetworkEventHandler<AccelerometerStatusNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_ACCELEROMETER_STATE);
            _smartGuideActiveParameterUpdateNetworkEventHandler = new NetworkEventHandler<SmartGuideActiveParameterUpdateNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_SMART_GUIDE_ACTIVE_PARAMETER_UPDATE);
            _vibratorStatusNetworkEventHandler = new NetworkEventHandler<VibratorConfigurationNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_VIBRATOR_CONFIGURATION);
            _debugEventLogNetworkEventHandler = new NetworkEventHandler<DebugEventLogNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_DEBUG_EVENT_LOG);
            _arcCharacteristicsUpdateNetworkEventHandler = new NetworkEventHandler<SmartGunArcCharacteristicsUpdateNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_SMART_GUN_ARC_CHARACTERSTICS_UPDATE);
            _archCharacteristicsCalibrationNetworkEventHandler = new NetworkEventHandler<SmartgunArcCharacteristicsCalibrationNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_SMARTGUN_ARC_CHARACTERSTICS_CALIBRATION);
            _stickStuckStatusNetworkEventHandler = new NetworkEventHandler<StickStuckStatusNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_STICK_STUCK_STATUS);
            _stickRouterBoxStatusNetworkEventHandler = new NetworkEventHandler<StickRouterBoxStatusData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_STICK_ROUTER_BOX_STATUS);
            _contactorTimedOutNetworkEventHandler = new NetworkEventHandler<EmptyEventData>(_deviceConnection, GenericEventIDs.GENERIC_EVENT_ID_CONTACTOR_TIMEOUT);
        }

        /// <summary>
        /// Subscribes eleven handlers plus the network layer's ground-current event. It is called
        /// from the connect callback, and UnHookEvents removes the same twelve subscriptions.
        /// </summary>
        private void HookEvents()
        {
            _arcStatusNetworkEventHandler.OnUpdatedEventData += _arcStatusNetworkEventHandler_OnUpdatedEventData;
            _contactorFailureStatusNetworkEventHandler.OnUpdatedEventData += _contactorFailureStatusNetworkEventHandler_OnUpdatedEventData;
            _leftButtonChangedNetworkEventHandler.OnUpdatedEventData += _leftButtonChangedNetworkEventHandler_OnUpdatedEventData;
            _rightButtonChangedNetworkEventHandler.OnUpdatedEventData += _rightButtonChangedNetworkEventHandler_OnUpdatedEventData;
            _modeButtonChangedNetworkEventHandler.OnUpdatedEventData += _modeButtonChangedNetworkEventHandler_OnUpdatedEventData;
            _temperatureStatusNetworkEventHandler.OnUpdatedEventData += _temperatureStatusNetworkEventHandler_OnUpdatedEventData;
            _accelerometerStatusNetworkEventHandler.OnUpdatedEventData += _accelerometerStatusNetworkEventHandler_OnUpdatedEventData;
            _arcCharacteristicsUpdateNetworkEventHandler.OnUpdatedEventData += _arcCharacteristicsUpdateNetworkEventHandler_OnUpdatedEventData;
            _stickStuckStatusNetworkEventHandler.OnUpdatedEventData += _stickStuckStatusNetworkEventHandler_OnUpdatedEventData;
            _stickRouterBoxStatusNetworkEventHandler.OnUpdatedEventData += _stickRouterBoxStatusNetworkEventHandler_OnUpdatedEventData;
            _contactorTimedOutNetworkEventHandler.OnUpdatedEventData += _contactorTimedOutNetworkEventHandler_OnUpdatedEventData;
            _networkCommunications.GroundCurrentDetectedStatusChanged += _networkCommunications_GroundCurrentDetectedStatusChanged;
            _eventsHooked = true;
        }

        /// <summary>
        /// Mirrors HookEvents and is called from the disconnect callback.
        /// </summary>
        private void UnHookEvents()
        {
            if (_eventsHooked)
            {
                _arcStatusNetworkEventHandler.OnUpdatedEventData -= _arcStatusNetworkEventHandler_OnUpdatedEventData;
                _contactorFailureStatusNetworkEventHandler.OnUpdatedEventData -= _contactorFailureStatusNetworkEventHandler_OnUpdatedEventData;
                _leftButtonChangedNetworkEventHandler.OnUpdatedEventData -= _leftButtonChangedNetworkEventHandler_OnUpdatedEventData;
                _rightButtonChangedNetworkEventHandler.OnUpdatedEventData -= _rightButtonChangedNetworkEventHandler_OnUpdatedEventData;
                _modeButtonChangedNetworkEventHandler.OnUpdatedEventData -= _modeButtonChangedNetworkEventHandler_OnUpdatedEventData;
                _temperatureStatusNetworkEventHandler.OnUpdatedEventData -= _temperatureStatusNetworkEventHandler_OnUpdatedEventData;
                _accelerometerStatusNetworkEventHandler.OnUpdatedEventData -= _accelerometerStatusNetworkEventHandler_OnUpdatedEventData;
                _arcCharacteristicsUpdateNetworkEventHandler.OnUpdatedEventData -= _arcCharacteristicsUpdateNetworkEventHandler_OnUpdatedEventData;
                _stickStuckStatusNetworkEventHandler.OnUpdatedEventData -= _stickStuckStatusNetworkEventHandler_OnUpdatedEventData;
                _stickRouterBoxStatusNetworkEventHandler.OnUpdatedEventData -= _stickRouterBoxStatusNetworkEventHandler_OnUpdatedEventData;
                _contactorTimedOutNetworkEventHandler.OnUpdatedEventData -= _contactorTimedOutNetworkEventHandler_OnUpdatedEventData;
                _networkCommunications.GroundCurrentDetectedStatusChanged -= _networkCommunications_GroundCurrentDetectedStatusChanged;
            }
        }

        /// <summary>
        /// The message goes out before the flag is updated. Only CONTACTOR_ON sets IsContactorOn to
        /// true; every other status sets it to false.
        /// </summary>
        private void SetContactorStatus(ContactorStatus_t contactorStatus)
        {
            _contactorStatusNetworkEventSender.Send(new ContactorStatusNetworkEventData { ContactorStatus = contactorStatus });
            this.IsContactorOn = (contactorStatus == ContactorStatus_t.CONTACTOR_ON);
        }
    

        #region EventHandlers

        /// <summary>
        /// Hooks events first, so updates that arrive during the reads below are already routed.
        /// The reset and read block runs only for an application firmware image. Otherwise the
        /// state properties keep their earlier values, but RouterBoxConnected is still raised.
        /// </summary>
        private void _deviceConnection_OnConnected()
        {
            HookEvents();

            if (FirmwareManager.GetApplicationType() == FirmwareImageType_t.FIRMWARE_IMAGE_TYPE_APPLICATION)
            {
                // Puts mode, indicator, contactor and IR LED into a known off state before
                // anything else is read.
                SetStickOperatingMode(StickOperatingMode.Off);
                SetStatusIndicatorState(StatusIndicatorState_t.STATUS_INDICATOR_OFF);
                SetContactorStatus(ContactorStatus_t.CONTACTOR_OFF);
                SetIRLEDState(IRLEDState_t.IRLED_OFF);
                // The arc flag is cleared locally and no ArcStopped event is raised.
                IsArcActive = false;

                // Read the connected state of the nested devices.
                var stickRouterBoxStatusData = _stickRouterBoxStatusNetworkEventHandler.Read(Marshal.SizeOf(typeof(StickRouterBoxStatusData)));
                // The status record is read synchronously using the marshaled size of the struct,
                // and its two flags seed the properties. The update handler later compares against
                // these values.
                IsSmartStingerConnected = stickRouterBoxStatusData.IsWeldStingerConnected;
                IsTIGConnected = stickRouterBoxStatusData.IsTIGLoopbackConnected;

                // Only the IsContactorStateValid property is set here; ContactorStateValid and
                // ContactorStateInvalid are not raised on connect.
                var contactorFailureStatus = _contactorFailureStatusNetworkEventHandler.Read(System.Runtime.InteropServices.Marshal.SizeOf(typeof(ContactorFailureStatusNetworkEventData)));
                if (contactorFailureStatus.ContactorFailureStatus == ContactorFailureStatus_t.CONTACTOR_FAILURE_OCCURRED)
                {
                    IsContactorStateValid = false;
                }
                else
                {
                    IsContactorStateValid = true;
                }

                // Raises connected or disconnected from the fresh read without comparing to the
                // previous value, unlike the status update handler, which raises only on a change.
                if (IsSmartStingerConnected)
                {
                    SmartStingerConnected();
                }
                else
                {
                    SmartStingerDisconnected();
                }

                if (IsTIGConnected)
                {
                    TIGConnected();
                }
                else
                {
                    TIGDisconnected();
                }
            }

            // Raised last, after the stinger and TIG events.
            RouterBoxConnected();
        }

        /// <summary>
        /// Raises the stinger event, then RouterBoxDisconnected, then clears TIG. Subscribers to
        /// RouterBoxDisconnected can still see IsTIGConnected as true.
        /// </summary>
        private void _deviceConnection_OnDisconnected()
        {
            UnHookEvents();
            this.IsSmartStingerConnected = false;
            SmartStingerDisconnected();
            RouterBoxDisconnected();
            this.IsTIGConnected = false;
            TIGDisconnected();
        }

        /// <summary>
        /// The null check is needed because this event has no default delegate.
        /// </summary>
        private void _arcCharacteristicsUpdateNetworkEventHandler_OnUpdatedEventData(CommonEventData.EventData.SmartGunArcCharacteristicsUpdateNetworkEventData data)
        {
            if (DeviceArcCharacteristicsUpdated != null)
            {
                DeviceArcCharacteristicsUpdated(data);
            }
           
        }

        private void _temperatureStatusNetworkEventHandler_OnUpdatedEventData(TemperatureStatusNetworkEventData data)
        {
            TemeratureStatusUpdated(data);
        }

        private void _accelerometerStatusNetworkEventHandler_OnUpdatedEventData(AccelerometerStatusNetworkEventData data)
        {
            AccelerometerStatusUpdated(data);
        }

        /// <summary>
        /// Any status other than ARC_STATUS_ON counts as a stop. The event fires before the
        /// property is updated, so subscribers reading IsArcActive see the previous value.
        /// </summary>
        private void _arcStatusNetworkEventHandler_OnUpdatedEventData(ArcStatusNetworkEventData data)
        {
            if (data.ArcStatus == ArcStatus_t.ARC_STATUS_ON)
            {
                ArcStarted();
                IsArcActive = true;
            }
            else
            {
                ArcStopped();
                IsArcActive = false;
            }
        }

        /// <summary>
        /// The flag is cleared before the event fires, so subscribers already see the contactor as
        /// off.
        /// </summary>
        private void _contactorTimedOutNetworkEventHandler_OnUpdatedEventData(EmptyEventData data)
        {
            IsContactorOn = false;
            ContactorTimeout();
        }

        /// <summary>
        /// The event fires before the property changes, so ContactorStateInvalid subscribers still
        /// see the old IsContactorStateValid.
        /// </summary>
        private void _contactorFailureStatusNetworkEventHandler_OnUpdatedEventData(ContactorFailureStatusNetworkEventData data)
        {
            if (data.ContactorFailureStatus == ContactorFailureStatus_t.CONTACTOR_FAILURE_OCCURRED)
            {
                ContactorStateInvalid();
                IsContactorStateValid = false;
            }
            else
            {
                ContactorStateValid();
                IsContactorStateValid = true;
            }
        }
        /// <summary>
        /// Only STICK_STUCK_STATUS_STUCK is acted on; other statuses are ignored. This clears the
        /// local contactor flag only and sends no contactor command.
        /// </summary>
        private void _stickStuckStatusNetworkEventHandler_OnUpdatedEventData(StickStuckStatusNetworkEventData data)
        {
            if (data.StickStuckStatus == StickStuckStatus_t.STICK_STUCK_STATUS_STUCK)
            {
                this.IsContactorOn = false;
                StickStuck();
            }
        }

        /// <summary>
        /// Each of the four actions is logged before its event fires, so subscribers calling
        /// GetButtonEventHistory already see it. Any other action value is neither logged nor
        /// raised.
        /// </summary>
        private void _leftButtonChangedNetworkEventHandler_OnUpdatedEventData(SmartStingerButtonChangedNetworkEventData data)
        {
            switch (data.SoftButtonAction)
            {
                case SoftButtonAction_t.SOFT_BUTTON_ACTION_PRESS:
                    LogButtonEvent("LEFT_SOFT_BUTTON_PRESS");
                    LeftButtonShortPress();
                    break;

                case SoftButtonAction_t.SOFT_BUTTON_ACTION_SHORT_RELEASE:
                    LogButtonEvent("LEFT_SOFT_BUTTON_SHORT_RELEASE");
                    LeftButtonReleasedAfterShortPress();
                    break;

                case SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_PRESS:
                    LogButtonEvent("LEFT_SOFT_BUTTON_LONG_PRESS");
                    LeftButtonLongPress();
                    break;

                case SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_RELEASE:
                    LogButtonEvent("LEFT_SOFT_BUTTON_LONG_RELEASE");
                    LeftButtonReleasedAfterLongPress();
                    break;
            }
        }

        /// <summary>
        /// Same mapping as the left button, with RIGHT-prefixed history entries.
        /// </summary>
        private void _rightButtonChangedNetworkEventHandler_OnUpdatedEventData(SmartStingerButtonChangedNetworkEventData data)
        {
            switch (data.SoftButtonAction)
            {
                case SoftButtonAction_t.SOFT_BUTTON_ACTION_PRESS:
                    LogButtonEvent("RIGHT_SOFT_BUTTON_PRESS");
                    RightButtonShortPress();
                    break;

                case SoftButtonAction_t.SOFT_BUTTON_ACTION_SHORT_RELEASE:
                    LogButtonEvent("RIGHT_SOFT_BUTTON_SHORT_RELEASE");
                    RightButtonReleasedAfterShortPress();
                    break;

                case SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_PRESS:
                    LogButtonEvent("RIGHT_SOFT_BUTTON_LONG_PRESS");
                    RightButtonLongPress();
                    break;

                case SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_RELEASE:
                    LogButtonEvent("RIGHT_SOFT_BUTTON_LONG_RELEASE");
                    RightButtonReleasedAfterLongPress();
                    break;
            }
        }

        /// <summary>
        /// Same mapping as the left button, with MODE-prefixed history entries.
        /// </summary>
        private void _modeButtonChangedNetworkEventHandler_OnUpdatedEventData(SmartStingerButtonChangedNetworkEventData data)
        {
            switch (data.SoftButtonAction)
            {
                case SoftButtonAction_t.SOFT_BUTTON_ACTION_PRESS:
                    LogButtonEvent("MODE_SOFT_BUTTON_PRESS");
                    ModeButtonShortPress();
                    break;

                case SoftButtonAction_t.SOFT_BUTTON_ACTION_SHORT_RELEASE:
                    LogButtonEvent("MODE_SOFT_BUTTON_SHORT_RELEASE");
                    ModeButtonReleasedAfterShortPress();
                    break;

                case SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_PRESS:
                    LogButtonEvent("MODE_SOFT_BUTTON_LONG_PRESS");
                    ModeButtonLongPress();
                    break;

                case SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_RELEASE:
                    LogButtonEvent("MODE_SOFT_BUTTON_LONG_RELEASE");
                    ModeButtonReleasedAfterLongPress();
                    break;
            }
        }

        /// <summary>
        /// Raises events only on a change from the current properties. If the stinger was connected
        /// and data reports it absent, the property clears and SmartStingerDisconnected fires once;
        /// a repeat of the same data raises nothing.
        /// </summary>
        private void _stickRouterBoxStatusNetworkEventHandler_OnUpdatedEventData(StickRouterBoxStatusData data)
        {
            if (data.IsWeldStingerConnected && !IsSmartStingerConnected)
            {
                IsSmartStingerConnected = true;
                SmartStingerConnected();
            }
            else if (!data.IsWeldStingerConnected && IsSmartStingerConnected)
            {
                IsSmartStingerConnected = false;
                SmartStingerDisconnected();
            }
            
            // The TIG loopback flag is checked on its own, so one update can raise both a stinger
            // event and a TIG event.
            if(data.IsTIGLoopbackConnected && !IsTIGConnected)
            {
                IsTIGConnected = true;
                TIGConnected();
            }
            else if(!data.IsTIGLoopbackConnected && IsTIGConnected)
            {
                IsTIGConnected = false;
                TIGDisconnected();
            }
        }

        /// <summary>
        /// Only a true status acts, clearing the local contactor flag. A false status changes
        /// nothing and does not restore the flag.
        /// </summary>
        private void _networkCommunications_GroundCurrentDetectedStatusChanged(bool status)
        {
            if (status == true)
            {
                this.IsContactorOn = false;
            }
        }
        #endregion

        #region Button Event History
        /// <summary>
        /// Keeps at most ten entries by dropping the oldest before adding. The eleventh event
        /// removes the first one logged.
        /// </summary>
        private void LogButtonEvent(string buttonEvent)
        {
            if (_buttonEventHistoryQueue.Count == 10)
            {
                _buttonEventHistoryQueue.Dequeue();
            }
            this._buttonEventHistoryQueue.Enqueue(buttonEvent);
        }

        /// <summary>
        /// Returns entries newest first, each followed by a newline. With A, B, C logged in that
        /// order the result is C, B, A on separate lines; with nothing logged it is an empty
        /// string.
        /// </summary>
        public string GetButtonEventHistory()
        {
            List<string> buttonEventHistory = new List<string>();
            StringBuilder sb = new StringBuilder();
           
            foreach (string item in this._buttonEventHistoryQueue)
            {
                buttonEventHistory.Add(item);
            }
            
            buttonEventHistory.Reverse();
            
            foreach (string item in buttonEventHistory)
            {
                sb.AppendLine(item);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The ten passed here is only the starting capacity; the ten-entry limit is enforced by
        /// LogButtonEvent.
        /// </summary>
        private Queue<string> _buttonEventHistoryQueue = new Queue<string>(10);
        
        #endregion
        #endregion
    }
}
