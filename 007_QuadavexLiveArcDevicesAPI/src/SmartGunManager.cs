using System;
using System.Linq;
using CommonEventData.EventData;
using ConnectionStatusManager;
using ConnectionStatusManager.EventHandlers;
using ConnectionStatusManager.EventSenders;

namespace Quadavex.LiveArc.DevicesAPI
{
    /// <summary>
    /// Implements the API for the Smart Gun Device.
    /// </summary>
    public class SmartGunManager : IDeviceArcCharacteristicsStreamer
    {
        #region Events

        /// <summary>
        /// Defines the signature for all smart gun related events.
        /// </summary>
        public delegate void SmartGunEventHandler();

        /// <summary>
        /// Defines the signature for smart gun guide parameter updates
        /// </summary>
        /// <param name="guideParameter"></param>
        public delegate void SmartGunGuideParameterEventHandler(SmartGuideParameterName_t guideParameter);

        /// <summary>
        /// Defines the signature for smart gun haptic feedback updates
        /// </summary>
        /// <param name="hapticFeedbackStatus"></param>
        public delegate void SmartGunHapticFeedbackEventHandler(FeedbackStatus_t hapticFeedbackStatus);

        /// <summary>
        /// Defines the signature for smart gun operation mode changed updates
        /// </summary>
        /// <param name="operatingMode"></param>
        public delegate void SmartGunOperationModeChangedEventHandler(OperatingMode_t operatingMode);

        /// <summary>
        /// Event fired when Connection is Established with smart gun device.
        /// </summary>
        public event DeviceConnection.ConnectionChangedEventHandler Connected = delegate { };

        /// <summary>
        /// Event fired when Connection is dropped with smart gun device.
        /// </summary>
        public event DeviceConnection.ConnectionChangedEventHandler Disconnected = delegate { };

        /// <summary>
        /// Event fired when Smart Gun device sends a trigger pulled event.
        /// </summary>
        public event SmartGunEventHandler TriggerPulled = delegate { };

        /// <summary>
        /// Event fired when Smart Gun device sends a trigger released event.
        /// </summary>
        public event SmartGunEventHandler TriggerReleased = delegate { };

        /// <summary>
        /// Event fired when Smart Gun device sends a left button short press.
        /// </summary>
        public event SmartGunEventHandler LeftButtonShortPress = delegate { };

        /// <summary>
        /// Event fired when Smart Gun device sends a left button released after short press.
        /// </summary>
        public event SmartGunEventHandler LeftButtonReleasedAfterShortPress = delegate { };

        /// <summary>
        /// Event fired when Smart Gun device sends a left button long press.
        /// </summary>
        public event SmartGunEventHandler LeftButtonLongPress = delegate { };

        /// <summary>
        /// Event fired when Smart Gun device sends a left button released after long press.
        /// </summary>
        public event SmartGunEventHandler LeftButtonReleasedAfterLongPress = delegate { };

        /// <summary>
        /// Event fired when Smart Gun device sends a right button short press.
        /// </summary>
        public event SmartGunEventHandler RightButtonShortPress = delegate { };

        /// <summary>
        /// Event fired when Smart Gun device sends a right button released after short press.
        /// </summary>
        public event SmartGunEventHandler RightButtonReleasedAfterShortPress = delegate { };

        /// <summary>
        /// Event fired when Smart Gun device sends a right button long press.
        /// </summary>
        public event SmartGunEventHandler RightButtonLongPress = delegate { };

        /// <summary>
        /// Event fired when Smart Gun device sends a right button released after long press.
        /// </summary>
        public event SmartGunEventHandler RightButtonReleasedAfterLongPress = delegate { };

        /// <summary>
        /// Event fired when Smart Gun device sends a temperature event.
        /// </summary>
        public event NetworkEventHandler<TemperatureStatusNetworkEventData>.UpdatedEventDataHandler TemeratureStatusUpdated = delegate { };

        /// <summary>
        /// Event fired when Smart Gun device sends a accelerometer event.
        /// </summary>
        public event NetworkEventHandler<AccelerometerStatusNetworkEventData>.UpdatedEventDataHandler AccelerometerStatusUpdated = delegate { };

        /// <summary>
        /// Event fired when smart gun device sends a smart gun guide parameter update.
        /// </summary>
        public event SmartGunGuideParameterEventHandler ActiveGuideParameterChanged = delegate { };

        /// <summary>
        /// Event fired when smart gun device sends a smart gun haptic feedback update.
        /// </summary>
        public event SmartGunHapticFeedbackEventHandler HapticFeedbackUpdated = delegate { };

        /// <summary>
        /// Event fired when smart gun device sends a workflow update
        /// </summary>
        public event NetworkEventHandler<WorkflowActionNetworkEventData>.UpdatedEventDataHandler WorkflowUpdated = delegate { };

        /// <summary>
        /// Event fired when smart gun device sends a operating mode update
        /// </summary>
        public event SmartGunOperationModeChangedEventHandler OperatingModeChanged = delegate { };

        /// <summary>
        /// Event fired when smart gun device sends an arc characteristics update
        /// </summary>
        public event DeviceArcCharacteristicsUpdatedEventHandler DeviceArcCharacteristicsUpdated;

        #endregion Events

        #region private fields

        /// <summary>
        /// Connection with their device.
        /// </summary>
        private DeviceConnection _deviceConnection;

        /// <summary>
        /// indicates that the events are already hooked
        /// </summary>
        private bool _eventsHooked;

        #region Senders

        /// <summary>
        /// The network event sender that is used to send IRLED sequence update to the smart gun device.
        /// </summary>
        private NetworkEventSender<IRLEDNetworkEventData> _irledNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send Soft Button update to the smart gun device.
        /// </summary>
        private NetworkEventSender<SmartGunButtonEventsEnabledNetworkEventData> _smartGunButtonEventsEnabledNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send workflow update to the smart gun device.
        /// </summary>
        private NetworkEventSender<WorkflowUpdateNetworkEventData> _workflowNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send temperature update to the smart gun device.
        /// </summary>
        private NetworkEventSender<TemperatureStatusUpdatesEnabledNetworkEventData> _temperatureStatusUpdatesEnabledNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send accelerometer update enablement to the smart gun device.
        /// </summary>
        private NetworkEventSender<AccelerometerStatusUpdatesEnabledNetworkEventData> _accelerometerStatusUpdatesEnabledNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send smart gun guide limits updates to the smart gun device.
        /// </summary>
        private NetworkEventSender<SmartGuideParameterLimitsUpdateNetworkEventData> _smartGuideParameterLimitsUpateNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send smart gun guide updates to the smart gun device.
        /// </summary>
        private NetworkEventSender<SmartGuideUpdateNetworkEventData> _smartGuideUpateNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send smartguide high and low feedback configuration to the smart gun device
        /// </summary>
        private NetworkEventSender<SmartGuideFeedbackConfigurationNetworkEventData> _smartguideFeedbackConfigurationNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send score info over to the smart gun device.
        /// </summary>
        private NetworkEventSender<ScoreCalculatedNetworkEventData> _scoreNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send weld pass information to the smart gun device.
        /// </summary>
        private NetworkEventSender<WeldPassInfoNetworkEventData> _weldPassNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send operating mode update to the smart gun device.
        /// </summary>
        private NetworkEventSender<SmartGunOperatingModeChangedNetworkEventData> _smartGunOperatingModeChangedNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send pc weld disable update to the smart gun device.
        /// </summary>
        private NetworkEventSender<SmartGunPCWeldDisableNetworkEventData> _smartGunPCWeldDisableNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send language update to the smart gun device.
        /// </summary>
        private NetworkEventSender<LanguagesNetworkEventData> _languagesNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send Vibrator Status update to the smart gun device.
        /// </summary>
        private NetworkEventSender<VibratorConfigurationNetworkEventData> _vibratortStatusNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to enable or disable arc characteristics streaming to the smart gun device.
        /// </summary>
        private NetworkEventSender<SmartGunArcCharacteristicsEnabledNetworkEventData> _arcCharacteristicsEnabledNetworkEventSender;

        /// <summary>
        /// The network event sender that is used to send arc characteristics calibration update to the smart gun device.
        /// </summary>
        private NetworkEventSender<SmartgunArcCharacteristicsCalibrationNetworkEventData> _arcCharacteristicsCalibrationNetworkEventSender;

        #endregion Senders

        #region Handlers

        /// <summary>
        /// The network event handler to listen for smart gun trigger events.
        /// </summary>
        private NetworkEventHandler<TriggerStatusNetworkEventData> _triggerStatusNetworkEventHandler;

        /// <summary>
        /// The network event handler to listen for smart gun button pressed events.
        /// </summary>
        private NetworkEventHandler<SmartGunButtonChangedNetworkEventData> _smartGunButtonChangedNetworkEventHandler;

        /// <summary>
        /// The network event handler to listen for smart gun temeperature events.
        /// </summary>
        private NetworkEventHandler<TemperatureStatusNetworkEventData> _temperatureStatusNetworkEventHandler;

        /// <summary>
        /// The network event handler to listen for smart gun accelerometer events.
        /// </summary>
        private NetworkEventHandler<AccelerometerStatusNetworkEventData> _accelerometerStatusNetworkEventHandler;

        /// <summary>
        /// The network event handler to listen for smart gun guide parameter updates.
        /// </summary>
        private NetworkEventHandler<SmartGuideActiveParameterUpdateNetworkEventData> _smartGuideActiveParameterUpdateNetworkEventHandler;

        /// <summary>
        /// The network event handler to listen for smart gun guide haptic feedback updates.
        /// </summary>
        private NetworkEventHandler<SmartGuideHapticFeedbackStatusNetworkEventData> _smartGuideHapticFeedbackStatusNetworkEventHandler;

        /// <summary>
        /// The network event handler to listen for smart gun workflow updates.
        /// </summary>
        private NetworkEventHandler<WorkflowActionNetworkEventData> _workflowNetworkEventHandler;

        /// <summary>
        /// The network event handler to listen for smart gun operating mode updates.
        /// </summary>
        private NetworkEventHandler<SmartGunOperatingModeChangedNetworkEventData> _smartGunOperatingModeChangedNetworkEventHandler;

        /// <summary>
        /// The network event handler to listen for smart gun language updates.
        /// </summary>
        private NetworkEventHandler<LanguagesNetworkEventData> _languagesNetworkEventHandler;

        /// <summary>
        /// The network event handler to listen for smart gun vibrator updates.
        /// </summary>
        private NetworkEventHandler<VibratorConfigurationNetworkEventData> _vibratorStatusNetworkEventHandler;

        /// <summary>
        /// The network event handler to listen for smart gun debug event log updates.
        /// </summary>
        private NetworkEventHandler<DebugEventLogNetworkEventData> _debugEventLogNetworkEventHandler;

        /// <summary>
        /// The network event handler to listen for smart gun arc characteristics calibration updates.
        /// </summary>
        private NetworkEventHandler<SmartgunArcCharacteristicsCalibrationNetworkEventData> _archCharacteristicsCalibrationNetworkEventHandler;

        /// <summary>
        /// The network event handler to listen for smart gun arc characteristics updates.
        /// </summary>
        private NetworkEventHandler<SmartGunArcCharacteristicsUpdateNetworkEventData> _arcCharacteristicsUpdateNetworkEventHandler;

        /// <summary>
        /// The network event handler to listen for smart gun firmware version updates.
        /// </summary>
        private NetworkEventHandler<FirmwareVersionEventData> _firmwareVersionNetworkEventHandler;

        #endregion Handlers

        #endregion private fields

        #region properties

        /// <summary>
        /// Indicates if the smart gun is already connected.
        /// </summary>
        public bool IsConnected
        {
            get
            {
                // False before Initialize has run, when no connection exists yet.
                return _deviceConnection != null && _deviceConnection.IsConnected;
            }
        }

        /// <summary>
        /// Indicates if the smart gun is in operating mode or calibration mode.
        /// </summary>
        public bool IsLiveArcMode { get; private set; }

        /// <summary>
        /// Indicates if the smart gun device is in the trigger pulled mode.
        /// </summary>
        public bool IsTriggerPulled { get; private set; }

        /// <summary>
        /// Null until Initialize runs, because it is created from the device connection.
        /// </summary>
        public FirmwareManager FirmwareManager { get; private set; }

        #endregion properties

        #region Constructors

        /// <summary>
        /// initializes a new instance of the SmartGunManager class and default values and delegates.
        /// </summary>
        public SmartGunManager()
        {
        }

        #endregion Constructors

        #region Public Apis

        /// <summary>
        /// Must be called before any other public method. Until then every sender and handler field
        /// is null, and the calls below would throw NullReferenceException.
        /// </summary>
        public void Initialize(NetworkCommunications networkCommunications)
        {
            // Connection callbacks are attached before the device is associated, so a connection
            // raised during association still reaches this class.
            _deviceConnection = new DeviceConnection(DEVICE_ID.DEVICE_ID_SPOOLUARC_SMARTGUN);
            _deviceConnection.OnConnected += _deviceConnection_OnConnected;
            _deviceConnection.OnDisconnected += _deviceConnection_OnDisconnected;
            // The connection is passed by ref, so the field may refer to a different instance
            // afterwards. Everything below is built from the field after this call.
            networkCommunications.AssociateDevice(ref _deviceConnection);

            // Created after association so it uses the same connection as the senders and
            // handlers.
            FirmwareManager = new FirmwareManager(_deviceConnection);

            // Senders and handlers are bound to the associated connection.
            InitializeHandlersAndSenders();
        }

        /// <summary>
        /// Sends the IRLED state to the smart gun device.
        /// </summary>
        /// <param name="irledState"></param>
        public void SetIRLEDState(IRLEDState_t irledState)
        {
            // Also sent by Finalize with the disconnected state.
            _irledNetworkEventSender.Send(new IRLEDNetworkEventData()
            {
                IRLEDState = irledState
            });
        }

        /// <summary>
        /// Sends the button enable state to the smart gun device.
        /// </summary>
        /// <param name="value"></param>
        public void EnableButtons(bool value)
        {
            // Controls whether the device reports the button events handled in this class.
            _smartGunButtonEventsEnabledNetworkEventSender.Send(new SmartGunButtonEventsEnabledNetworkEventData()
            {
                AreSoftButtonUpdatesEnabled = value
            });
        }

        /// <summary>
        /// Sends the workflow to the smart gun device.
        /// </summary>
        /// <param name="workflow"></param>
        /// <param name="step"></param>
        public void SetWorkflowAndStep(WorkflowID_t workflow, MIGWorkflowSteps_t step)
        {
            // The step enum is narrowed to a single byte for the message.
            _workflowNetworkEventSender.Send(new WorkflowUpdateNetworkEventData()
            {
                Workflow = workflow,
                WorkFlowStep = (byte)step
            });
        }

        /// <summary>
        /// Sends temeparture status updates enable to the smart gun device.
        /// </summary>
        /// <param name="value"></param>
        public void EnableTemperatureUpdates(bool value)
        {
            // Turning this off stops TemeratureStatusUpdated from being raised, because no updates
            // arrive.
            _temperatureStatusUpdatesEnabledNetworkEventSender.Send(new TemperatureStatusUpdatesEnabledNetworkEventData()
            {
                AreTemperatureUpdatesEnabled = value,
            });
        }

        /// <summary>
        /// Sends accelerometer status updates enable to the smart gun device.
        /// </summary>
        /// <param name="value"></param>
        public void EnableAccelerometerUpdates(bool value)
        {
            // Turning this off stops AccelerometerStatusUpdated from being raised in the same way.
            _accelerometerStatusUpdatesEnabledNetworkEventSender.Send(new AccelerometerStatusUpdatesEnabledNetworkEventData()
            {
                AreAccelerometerUpdatesEnabled = value
            });
        }

        /// <summary>
        /// Sets the guide limits on the smart gun device.
        /// </summary>
        /// <param name="workAngleLowerLimit"></param>
        /// <param name="travelAngleLowerLimit"></param>
        /// <param name="ctwdLowerLimit"></param>
        /// <param name="travelSpeedLowerLimit"></param>
        /// <param name="aimLowerLimit"></param>
        /// <param name="workAngleTarget"></param>
        /// <param name="travelAngleTarget"></param>
        /// <param name="ctwdTarget"></param>
        /// <param name="travelSpeedTarget"></param>
        /// <param name="aimTarget"></param>
        /// <param name="workAngleUpperLimit"></param>
        /// <param name="travelAngleUpperLimit"></param>
        /// <param name="ctwdUpperLimit"></param>
        /// <param name="travelSpeedUpperLimit"></param>
        /// <param name="aimUpperLimit"></param>
        public void SetSmartGuideParameterLimits(double workAngleLowerLimit, double travelAngleLowerLimit, double ctwdLowerLimit, double travelSpeedLowerLimit, double aimLowerLimit,
                                                 double workAngleTarget, double travelAngleTarget, double ctwdTarget, double travelSpeedTarget, double aimTarget,
                                                 double workAngleUpperLimit, double travelAngleUpperLimit, double ctwdUpperLimit, double travelSpeedUpperLimit, double aimUpperLimit)
        {
            // Aim and CTWD are scaled by 100 and travel speed by 10, then truncated by the short
            // cast. Angles go through Convert.ToInt16, which rounds half to even and throws
            // OverflowException outside -32768..32767. For example, aim 1.259 becomes 125, travel
            // speed 7.58 becomes 75, and a travel angle of 12.5 becomes 12 while 13.5 becomes 14.
            var lowerlimit = new SmartGuideParameters_t()
            {
                aim_x100 = (short)(aimLowerLimit * 100),
                CTWD_x100 = (short)(ctwdLowerLimit * 100),
                travelAngle = Convert.ToInt16(travelAngleLowerLimit),
                workAngle = Convert.ToInt16(workAngleLowerLimit),
                travelSpeed_x10 = (short)(travelSpeedLowerLimit * 10)
            };

            // The target uses the same scaling as the limits, so all three sets share one unit on
            // the device.
            var target = new SmartGuideParameters_t()
            {
                aim_x100 = (short)(aimTarget * 100),
                CTWD_x100 = (short)(ctwdTarget * 100),
                travelAngle = Convert.ToInt16(travelAngleTarget),
                workAngle = Convert.ToInt16(workAngleTarget),
                travelSpeed_x10 = (short)(travelSpeedTarget * 10)
            };

            var upperlimit = new SmartGuideParameters_t()
            {
                aim_x100 = (short)(aimUpperLimit * 100),
                CTWD_x100 = (short)(ctwdUpperLimit * 100),
                travelAngle = Convert.ToInt16(travelAngleUpperLimit),
                workAngle = Convert.ToInt16(workAngleUpperLimit),
                travelSpeed_x10 = (short)(travelSpeedUpperLimit * 10)
            };

            // The doubles are converted into the device structure first, then the structure
            // overload does the send.
            SetSmartGuideParameterLimits(lowerlimit, target, upperlimit);
        }

        /// <summary>
        /// Sets the guide limits on the smart gun device using the built in structure.
        /// </summary>
        /// <param name="lowerLimits"></param>
        /// <param name="target"></param>
        /// <param name="upperLimits"></param>
        public void SetSmartGuideParameterLimits(SmartGuideParameters_t lowerLimits, SmartGuideParameters_t target, SmartGuideParameters_t upperLimits)
        {
            // Lower limits, target and upper limits always go out together in one message.
            _smartGuideParameterLimitsUpateNetworkEventSender.Send(new SmartGuideParameterLimitsUpdateNetworkEventData()
            {
                LowerLimits = lowerLimits,
                Target = target,
                UpperLimits = upperLimits
            });
        }

        /// <summary>
        /// Sets the guide parameters on the smart gun device.
        /// </summary>
        /// <param name="workAngle"></param>
        /// <param name="travelAngle"></param>
        /// <param name="ctwd"></param>
        /// <param name="travelSpeed"></param>
        /// <param name="aim"></param>
        /// <param name="orientationAngle"></param>
        /// <param name="isTracking"></param>
        /// <param name="isNearJoint"></param>
        /// <param name="isTravelAngleMirrored"></param>
        /// <param name="isWorkAngleMirrored"></param>
        /// <param name="isAimMirrored"></param>
        /// <param name="isTestInProgress"></param>
        public void SetSmartGuideParameters(double workAngle, double travelAngle, double ctwd, double travelSpeed, double aim, short orientationAngle,
            bool isTracking, bool isNearJoint, bool isTravelAngleMirrored, bool isWorkAngleMirrored, bool isAimMirrored, bool isTestInProgress)
        {
            // Any NaN input drops the whole update, so the device keeps its last guide values.
            // Only NaN is checked: infinities and out-of-range values still reach the casts below.
            if (double.IsNaN(workAngle) || double.IsNaN(travelAngle) || double.IsNaN(ctwd) || double.IsNaN(travelSpeed) || double.IsNaN(aim))
            {
                return;
            }

            // The casts truncate toward zero, while the limits overload rounds with
            // Convert.ToInt16. For example, workAngle 45.6 is sent as 45 here but 46 as a limit;
            // ctwd 1.237 becomes 123, travelSpeed 12.34 becomes 123, and aim -0.57 becomes -57.
            SetSmartGuideParameters((short)workAngle, (short)travelAngle, (short)(ctwd * 100), (short)(travelSpeed * 10), (short)(aim * 100),
                orientationAngle, isTracking, isNearJoint, isTravelAngleMirrored, isWorkAngleMirrored, isAimMirrored, isTestInProgress);
        }

        /// <summary>
        /// Sets the guide parameters on the smart gun device.
        /// </summary>
        /// <param name="workAngle"></param>
        /// <param name="travelAngle"></param>
        /// <param name="ctwd_x100"></param>
        /// <param name="travelSpeed_x10"></param>
        /// <param name="aim_x100"></param>
        /// <param name="orientationAngle"></param>
        /// <param name="isTracking"></param>
        /// <param name="isNearJoint"></param>
        /// <param name="isTravelAngleMirrored"></param>
        /// <param name="isWorkAngleMirrored"></param>
        /// <param name="isAimMirrored"></param>
        /// <param name="isTestInProgress"></param>
        public void SetSmartGuideParameters(short workAngle, short travelAngle, short ctwd_x100, short travelSpeed_x10, short aim_x100, short orientationAngle,
            bool isTracking, bool isNearJoint, bool isTravelAngleMirrored, bool isWorkAngleMirrored, bool isAimMirrored, bool isTestInProgress)
        {
            var parameters = new SmartGuideParameters_t()
            {
                aim_x100 = aim_x100,
                CTWD_x100 = ctwd_x100,
                travelAngle = travelAngle,
                workAngle = workAngle,
                travelSpeed_x10 = travelSpeed_x10
            };

            // The status byte is built from independent bits, so any combination of flags can be
            // set. For example, tracking plus near joint gives 0x03, and all six flags give 0x3F.
            GuideStatus status = GuideStatus.NONE;
            status |= isTracking ? GuideStatus.SMART_GUIDE_TRACKING_VALID : 0;
            status |= isNearJoint ? GuideStatus.SMART_GUIDE_CTWD_NEAR : 0;
            status |= isTravelAngleMirrored ? GuideStatus.SMART_GUIDE_IS_TRAVEL_ANGLE_MIRRORED : 0;
            status |= isWorkAngleMirrored ? GuideStatus.SMART_GUIDE_IS_WORK_ANGLE_MIRRORED : 0;
            status |= isAimMirrored ? GuideStatus.SMART_GUIDE_IS_AIM_MIRRORED : 0;
            status |= isTestInProgress ? GuideStatus.SMART_GUIDE_IS_TEST_IN_PROGRESS : 0;

            var data = new SmartGuideUpdateNetworkEventData()
            {
                Parameters = parameters,
                OrientationAngle = orientationAngle,
                Status = (byte)status
            };
            // Guide updates are sent without requesting an acknowledgement, unlike the other
            // senders in this class, which use the default Send.
            _smartGuideUpateNetworkEventSender.Send(data, isACKRequired: false);
        }

        /// <summary>
        /// Sets the smart guide feedback configuration
        /// </summary>
        /// <param name="configuration"></param>
        public void SetSmartGuideFeedbackConfiguration(GuideFeedbackConfigurationState_t configuration)
        {
            // The configuration is sent unchanged, wrapped in its message.
            _smartguideFeedbackConfigurationNetworkEventSender.Send(new SmartGuideFeedbackConfigurationNetworkEventData() { Configuration = configuration });
        }

        /// <summary>
        /// These bit values make up the status byte sent to the device, so they must match the
        /// device's bit positions. Renumbering them changes the meaning on the wire.
        /// </summary>
        [Flags]
        private enum GuideStatus
        {
            NONE = 0,
            SMART_GUIDE_TRACKING_VALID = 0x01,
            SMART_GUIDE_CTWD_NEAR = 0x02,
            SMART_GUIDE_IS_TRAVEL_ANGLE_MIRRORED = 0x04,
            SMART_GUIDE_IS_WORK_ANGLE_MIRRORED = 0x08,
            SMART_GUIDE_IS_AIM_MIRRORED = 0x10,
            SMART_GUIDE_IS_TEST_IN_PROGRESS = 0x20,
        };

        /// <summary>
        /// Sends the score to the smart gun device.
        /// </summary>
        /// <param name="isPassing"></param>
        /// <param name="score"></param>
        public void SendScore(bool isPassing, int score)
        {
            // In the default unchecked context, the byte cast keeps only the low 8 bits. A score
            // of 300 arrives as 44, and a score of -1 arrives as 255.
            var data = new ScoreCalculatedNetworkEventData()
            {
                IsPassing = isPassing,
                Score = (byte)score
            };
            _scoreNetworkEventSender.Send(data);
        }

        /// <summary>
        /// Sends the weld pass info to the smart gun device.
        /// </summary>
        /// <param name="numberOfPasses"></param>
        /// <param name="presentPass"></param>
        /// <param name="isPassComplete"></param>
        /// <param name="isTestComplete"></param>
        public void SendWeldPassInfo(int numberOfPasses, int presentPass, bool isPassComplete, bool isTestComplete)
        {
            // Both pass counts are narrowed to byte the same way, so values above 255 wrap. For
            // example, 256 passes arrive as 0.
            var data = new WeldPassInfoNetworkEventData()
            {
                NumPass = (byte)numberOfPasses,
                PresentPass = (byte)presentPass,
                IsPassComplete = isPassComplete,
                IsWeldComplete = isTestComplete
            };
            _weldPassNetworkEventSender.Send(data);
        }

        /// <summary>
        /// sends the operating mode (Live arc or Hyperspot) to the smart gun device.
        /// </summary>
        /// <param name="operatingMode"></param>
        public void SetOperatingMode(OperatingMode_t operatingMode)
        {
            // Only sends the mode. IsLiveArcMode changes when the device reports the mode back.
            _smartGunOperatingModeChangedNetworkEventSender.Send(new SmartGunOperatingModeChangedNetworkEventData()
            {
                Mode = operatingMode
            });
        }

        /// <summary>
        /// sends the pc weld disable to the smart gun device.
        /// </summary>
        /// <param name="value"></param>
        public void DisableWelding(bool value)
        {
            // True asks the device to disable welding from the host side, and false clears that
            // request.
            _smartGunPCWeldDisableNetworkEventSender.Send(new SmartGunPCWeldDisableNetworkEventData()
            {
                IsPCWeldDisabled = value
            });
        }

        /// <summary>
        /// Sets the current language to smart gun device. (http://en.wikipedia.org/wiki/ISO_639-1)
        /// </summary>
        /// <param name="language"></param>
        public void SetLanguage(Languages_t language)
        {
            // Sends the language enum value without waiting for a read-back.
            _languagesNetworkEventSender.Send(new LanguagesNetworkEventData()
            {
                Language = language
            });
        }

        /// <summary>
        /// Synchronously get the current language set on smart gun device. (http://en.wikipedia.org/wiki/ISO_639-1)
        /// </summary>
        /// <returns></returns>
        public Languages_t GetLanguage()
        {
            // A blocking read of one payload of the declared size; the call waits on the device.
            return _languagesNetworkEventHandler.Read(LanguagesNetworkEventData.Size).Language;
        }

        /// <summary>
        /// Synchronously get the current trigger status of the smart gun device.
        /// </summary>
        /// <returns></returns>
        public TriggerStatus_t GetTriggerStatus()
        {

            // Returns the device's current trigger state without updating IsTriggerPulled.
            var data = _triggerStatusNetworkEventHandler.Read(TriggerStatusNetworkEventData.Size);
            return data.TriggerStatus;
        }

        /// <summary>
        /// Synchronously get the current vibration status of the smart gun device.
        /// </summary>
        /// <returns></returns>
        public VibratorConfigurationNetworkEventData GetVibratortStatus()
        {
            // Returns the full configuration, not only the patterns.
            var data = _vibratorStatusNetworkEventHandler.Read(VibratorConfigurationNetworkEventData.Size);
            return data;
        }

        /// <summary>
        /// Sets the vibrator configuration to the specified pattern on smart gun device.
        /// </summary>
        /// <param name="guideHighPattern"></param>
        /// <param name="guideLowPattern"></param>
        /// <param name="errorPattern"></param>
        /// <param name="buttonPattern"></param>
        /// <param name="outOfRangeDetectPeriod"></param>
        /// <param name="minimumPulsePeriod"></param>
        public void SetVibratorStatus(VIBRATION_PATTERN_ID guideHighPattern, VIBRATION_PATTERN_ID guideLowPattern, VIBRATION_PATTERN_ID errorPattern, VIBRATION_PATTERN_ID buttonPattern, UInt16 outOfRangeDetectPeriod, UInt16 minimumPulsePeriod)
        {
            var data = new VibratorConfigurationNetworkEventData()
            {
                GuideTooHigh = guideHighPattern,
                GuideTooLow = guideLowPattern,
                ErrorAlert = errorPattern,
                ButtonPress = buttonPattern,
                OutOfRangeDetectPeriod = outOfRangeDetectPeriod,
                MinimumPulsePeriod = minimumPulsePeriod
            };

            // Both periods are sent as unsigned 16-bit values, so they cover the range 0..65535.
            _vibratortStatusNetworkEventSender.Send(data);
        }

        /// <summary>
        /// Reads the debug event log from the Device
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public DebugEventLogNetworkEventData ReadDebugEventLog(byte index)
        {
            // The request carries the requested index. The remaining fields are filled only so the
            // request has a complete payload of the expected size.
            var data = new DebugEventLogNetworkEventData
            {
                TimeStamp_ms = 1,
                Line = 1,
                UNID = 1,
                Id = 1,
                Data = new byte[] { 1, 1, 1, 1, 1, 1, 1, 1 },
                Index = index,
            };

            // A blocking read; the returned value is the device's reply, not the request object.
            var r = _debugEventLogNetworkEventHandler.Read(DebugEventLogNetworkEventData.Size, data);

            return r;
        }

        /// <summary>
        /// Synchronously get the current arc characteristics calibrations status of the smart gun device.
        /// </summary>
        /// <returns></returns>
        public SmartgunArcCharacteristicsCalibrationNetworkEventData GetArcCharacteristicsCalibration()
        {
            // A blocking read through the handler that shares its event ID with the calibration
            // sender.
            var data = _archCharacteristicsCalibrationNetworkEventHandler.Read(SmartgunArcCharacteristicsCalibrationNetworkEventData.Size);
            return data;
        }

        /// <summary>
        /// Sets the arc characterisitcs calibration setting to the specified data on smart gun device.
        /// </summary>
        /// <param name="data"></param>
        public void SetArcCharacteristicsCalibration(SmartgunArcCharacteristicsCalibrationNetworkEventData data)
        {
            // The caller supplies the whole calibration payload, which is sent unchanged.
            _arcCharacteristicsCalibrationNetworkEventSender.Send(data);
        }

        /// <summary>
        /// Enables to arc characterisitcs streaming from smart gun device.
        /// </summary>
        public void StartStreamingArcCharacteristicsData()
        {
            var data = new SmartGunArcCharacteristicsEnabledNetworkEventData
            {
                IsArcCharacteristicsEnabled = true
            };

            // Arc data arrives afterwards through DeviceArcCharacteristicsUpdated, once the events
            // are hooked.
            _arcCharacteristicsEnabledNetworkEventSender.Send(data);
        }

        /// <summary>
        /// Disables to arc characterisitcs streaming from smart gun device.
        /// </summary>
        public void StopStreamingArcCharacteristicsData()
        {
            var data = new SmartGunArcCharacteristicsEnabledNetworkEventData
            {
                IsArcCharacteristicsEnabled = false
            };

            // Also called from Finalize when the device is shut down.
            _arcCharacteristicsEnabledNetworkEventSender.Send(data);
        }

        /// <summary>
        /// Synchronously gets the current guide parameter active on smart gun device.
        /// </summary>
        /// <returns></returns>
        public SmartGuideParameterName_t GetSmartGuideActiveParameter()
        {
            // Reads the current value directly and does not raise ActiveGuideParameterChanged.
            return _smartGuideActiveParameterUpdateNetworkEventHandler.Read(SmartGuideActiveParameterUpdateNetworkEventData.Size).ActiveParameter;
        }

        public string GetFirmwareVersion()
        {
            // Each version getter performs its own blocking read of the version packet.
            return _firmwareVersionNetworkEventHandler.Read(FirmwareVersionEventData.Size).revisionNumber.ToString();
        }

        public string GetHardwareVersion()
        {
            // The same packet as the firmware version, so two calls mean two reads.
            return _firmwareVersionNetworkEventHandler.Read(FirmwareVersionEventData.Size).hardwareRevisionNumber.ToString();
        }

        /// <summary>
        /// The lamp is switched to its disconnected state first, then arc streaming is stopped.
        /// Both sends need Initialize to have run.
        /// </summary>
        public void Finalize()
        {
            SetIRLEDState(IRLEDState_t.IRLED_STATE_OFF_DISCONNECTED);
            StopStreamingArcCharacteristicsData();
        }

        public string GetApplicationType()
        {
            // Reads the type field from the same version packet as the revision getters.
            return _firmwareVersionNetworkEventHandler.Read(FirmwareVersionEventData.Size).type.ToString();
        }

        #endregion Public Apis

        #region private methods

        /// <summary>
        /// Every sender and handler is bound to the connection held at this point, so the method
        /// must run after AssociateDevice.
        /// </summary>
        private void InitializeHandlersAndSenders()
        {
            //senders
            _irledNetworkEventSender = new NetworkEventSender<IRLEDNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_IRLED);
            _smartGunButtonEventsEnabledNetworkEventSender = new NetworkEventSender<SmartGunButtonEventsEnabledNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_SOFT_BUTTON_HANDLING);
            _workflowNetworkEventSender = new NetworkEventSender<WorkflowUpdateNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_ACTION_WORKFLOW_FROM_PC);
            _temperatureStatusUpdatesEnabledNetworkEventSender = new NetworkEventSender<TemperatureStatusUpdatesEnabledNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_TEMPERATURE_UPDATES_ENABLED);
            _accelerometerStatusUpdatesEnabledNetworkEventSender = new NetworkEventSender<AccelerometerStatusUpdatesEnabledNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_ACCELEROMETER_STATUS_UPDATES_ENABLED);
            _smartGuideParameterLimitsUpateNetworkEventSender = new NetworkEventSender<SmartGuideParameterLimitsUpdateNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_ACTION_SMARTGUIDE_LIMITS_FROM_PC);
            _smartGuideUpateNetworkEventSender = new NetworkEventSender<SmartGuideUpdateNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_ACTION_SMART_GUIDE_FROM_PC);
            _smartguideFeedbackConfigurationNetworkEventSender = new NetworkEventSender<SmartGuideFeedbackConfigurationNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_SMART_GUIDE_CONFIGURATION);
            _scoreNetworkEventSender = new NetworkEventSender<ScoreCalculatedNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_ACTION_SCORE_FROM_PC);
            _weldPassNetworkEventSender = new NetworkEventSender<WeldPassInfoNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_WELD_PASS_INFO);
            // The weld-disable message uses the operating mode configuration ID, not the operating
            // mode update ID.
            _smartGunPCWeldDisableNetworkEventSender = new NetworkEventSender<SmartGunPCWeldDisableNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_OPERALTING_MODE_CONFIG);
            // This ID is also used by the operating mode handler below, which lets the mode be
            // read back and reported.
            _smartGunOperatingModeChangedNetworkEventSender = new NetworkEventSender<SmartGunOperatingModeChangedNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_OPERATING_MODE_UPDATE_FROM_PC);
            // Shares its event ID with the language handler, so GetLanguage reads back what
            // SetLanguage sends.
            _languagesNetworkEventSender = new NetworkEventSender<LanguagesNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_LANGUAGE_SELECT_UPDATE_FROM_PC);
            // Shares its event ID with the vibrator handler used by GetVibratortStatus.
            _vibratortStatusNetworkEventSender = new NetworkEventSender<VibratorConfigurationNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_VIBRATOR_PATTER_FROM_PC);
            _arcCharacteristicsEnabledNetworkEventSender = new NetworkEventSender<SmartGunArcCharacteristicsEnabledNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_IS_ARC_CHARACT_FROM_PC);
            // Shares its event ID with the calibration handler used by
            // GetArcCharacteristicsCalibration.
            _arcCharacteristicsCalibrationNetworkEventSender = new NetworkEventSender<SmartgunArcCharacteristicsCalibrationNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ARC_CHARACT_CALIB_FROM_PC);

            //handlers
            _triggerStatusNetworkEventHandler = new NetworkEventHandler<TriggerStatusNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_TRIGGER_UPDATE);
            _smartGunButtonChangedNetworkEventHandler = new NetworkEventHandler<SmartGunButtonChangedNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_SOFT_BUTTON_CHANGED);
            _temperatureStatusNetworkEventHandler = new NetworkEventHandler<TemperatureStatusNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_DEVICE_TEMPERATURE_UPDATE);
            _accelerometerStatusNetworkEventHandler = new NetworkEventHandler<AccelerometerStatusNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_ACCELEROMETER_STATUS_UPDATE);
            _smartGuideActiveParameterUpdateNetworkEventHandler = new NetworkEventHandler<SmartGuideActiveParameterUpdateNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_ACTIVE_PARAMETER_UPDATE);
            _smartGuideHapticFeedbackStatusNetworkEventHandler = new NetworkEventHandler<SmartGuideHapticFeedbackStatusNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_HAPTIC_UPDATE);
            _workflowNetworkEventHandler = new NetworkEventHandler<WorkflowActionNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_WORKFLOW_UPDATE);
            _smartGunOperatingModeChangedNetworkEventHandler = new NetworkEventHandler<SmartGunOperatingModeChangedNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_OPERATING_MODE_UPDATE_FROM_PC);
            _languagesNetworkEventHandler = new NetworkEventHandler<LanguagesNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_LANGUAGE_SELECT_UPDATE_FROM_PC);
            _vibratorStatusNetworkEventHandler = new NetworkEventHandler<VibratorConfigurationNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_VIBRATOR_PATTER_FROM_PC);
            // Used only through Read, which carries the requested index in its payload.
            _debugEventLogNetworkEventHandler = new NetworkEventHandler<DebugEventLogNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_DEBUG_EVENT_LOG_REQ_FROM_PC);
            _arcCharacteristicsUpdateNetworkEventHandler = new NetworkEventHandler<SmartGunArcCharacteristicsUpdateNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_ARC_CHARACT_UPDATE);
            _archCharacteristicsCalibrationNetworkEventHandler = new NetworkEventHandler<SmartgunArcCharacteristicsCalibrationNetworkEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_ARC_CHARACT_CALIB_FROM_PC);
            // Serves the firmware, hardware and application-type getters.
            _firmwareVersionNetworkEventHandler = new NetworkEventHandler<FirmwareVersionEventData>(_deviceConnection, GenericEventIDs.GENERIC_COMM_EVENT_VERSION_PACKET_FROM_PC);
        }

        /// <summary>
        /// The debug log, vibrator, language, calibration and firmware handlers are not hooked
        /// here. They are used only through synchronous Read calls.
        /// </summary>
        private void HookEvents()
        {
            _triggerStatusNetworkEventHandler.OnUpdatedEventData += TriggerStatusNetworkEventHandler_OnUpdatedEventData;
            _smartGunButtonChangedNetworkEventHandler.OnUpdatedEventData += SmartGunButtonChangedNetworkEventHandler_OnUpdatedEventData;
            _temperatureStatusNetworkEventHandler.OnUpdatedEventData += _temperatureStatusNetworkEventHandler_OnUpdatedEventData;
            _accelerometerStatusNetworkEventHandler.OnUpdatedEventData += _accelerometerStatusNetworkEventHandler_OnUpdatedEventData;
            _smartGuideActiveParameterUpdateNetworkEventHandler.OnUpdatedEventData += _smartGuideActiveParameterUpdateNetworkEventHandler_OnUpdatedEventData;
            _smartGuideHapticFeedbackStatusNetworkEventHandler.OnUpdatedEventData += _smartGuideHapticFeedbackStatusNetworkEventHandler_OnUpdatedEventData;
            _workflowNetworkEventHandler.OnUpdatedEventData += _workflowNetworkEventHandler_OnUpdatedEventData;
            _smartGunOperatingModeChangedNetworkEventHandler.OnUpdatedEventData += _smartGunOperatingModeChangedNetworkEventHandler_OnUpdatedEventData;
            _arcCharacteristicsUpdateNetworkEventHandler.OnUpdatedEventData += _arcCharacteristicsUpdateNetworkEventHandler_OnUpdatedEventData;
            // Set only after all nine subscriptions, and UnHookEvents relies on it.
            _eventsHooked = true;
        }

        private void UnHookEvents()
        {
            // The guard prevents removing handlers that were never added, for example when a
            // disconnect comes before any connect.
            if (_eventsHooked)
            {
                _triggerStatusNetworkEventHandler.OnUpdatedEventData -= TriggerStatusNetworkEventHandler_OnUpdatedEventData;
                _smartGunButtonChangedNetworkEventHandler.OnUpdatedEventData -= SmartGunButtonChangedNetworkEventHandler_OnUpdatedEventData;
                _temperatureStatusNetworkEventHandler.OnUpdatedEventData -= _temperatureStatusNetworkEventHandler_OnUpdatedEventData;
                _accelerometerStatusNetworkEventHandler.OnUpdatedEventData -= _accelerometerStatusNetworkEventHandler_OnUpdatedEventData;
                _smartGuideActiveParameterUpdateNetworkEventHandler.OnUpdatedEventData -= _smartGuideActiveParameterUpdateNetworkEventHandler_OnUpdatedEventData;
                _smartGuideHapticFeedbackStatusNetworkEventHandler.OnUpdatedEventData -= _smartGuideHapticFeedbackStatusNetworkEventHandler_OnUpdatedEventData;
                _workflowNetworkEventHandler.OnUpdatedEventData -= _workflowNetworkEventHandler_OnUpdatedEventData;
                _smartGunOperatingModeChangedNetworkEventHandler.OnUpdatedEventData -= _smartGunOperatingModeChangedNetworkEventHandler_OnUpdatedEventData;
                _arcCharacteristicsUpdateNetworkEventHandler.OnUpdatedEventData -= _arcCharacteristicsUpdateNetworkEventHandler_OnUpdatedEventData;
            }
        }

        /// <summary>
        /// Device events are hooked before the synchronous reads, so updates arriving during or
        /// after the reads are not lost.
        /// </summary>
        private void _deviceConnection_OnConnected()
        {
            HookEvents();

            // State is read back only when the device reports the application image. Otherwise
            // IsLiveArcMode and IsTriggerPulled keep whatever values they had before.
            if (FirmwareManager.GetApplicationType() == FirmwareImageType_t.IMAGE_TYPE_APP)
            {
                var operatingMode = _smartGunOperatingModeChangedNetworkEventHandler.Read(SmartGunOperatingModeChangedNetworkEventData.Size);
                IsLiveArcMode = (operatingMode.Mode == OperatingMode_t.OPERATING_MODE_LIVE_ARC);

                var triggerStatus = _triggerStatusNetworkEventHandler.Read(TriggerStatusNetworkEventData.Size);
                IsTriggerPulled = (triggerStatus.TriggerStatus == TriggerStatus_t.TRIGGER_STATUS_PULLED);
            }

            // Raised last, so subscribers see the refreshed mode and trigger state.
            Connected();
        }

        private void _deviceConnection_OnDisconnected()
        {
            // Handlers are detached first, so no device events are forwarded after Disconnected is
            // raised.
            UnHookEvents();

            Disconnected();
        }

        private void _arcCharacteristicsUpdateNetworkEventHandler_OnUpdatedEventData(SmartGunArcCharacteristicsUpdateNetworkEventData data)
        {
            // Unlike the other events, this one has no empty default delegate, so it is null when
            // there are no subscribers and must be checked before invoking.
            if (DeviceArcCharacteristicsUpdated != null)
            {
                DeviceArcCharacteristicsUpdated(data);
            }
        }

        private void _temperatureStatusNetworkEventHandler_OnUpdatedEventData(TemperatureStatusNetworkEventData data)
        {
            // Safe to invoke without a null check, because the event starts with an empty
            // delegate.
            TemeratureStatusUpdated(data);
        }

        private void _accelerometerStatusNetworkEventHandler_OnUpdatedEventData(AccelerometerStatusNetworkEventData data)
        {
            AccelerometerStatusUpdated(data);
        }

        private void _smartGuideActiveParameterUpdateNetworkEventHandler_OnUpdatedEventData(SmartGuideActiveParameterUpdateNetworkEventData data)
        {
            ActiveGuideParameterChanged(data.ActiveParameter);
        }

        private void _smartGuideHapticFeedbackStatusNetworkEventHandler_OnUpdatedEventData(SmartGuideHapticFeedbackStatusNetworkEventData data)
        {
            HapticFeedbackUpdated(data.Status);
        }

        private void _workflowNetworkEventHandler_OnUpdatedEventData(WorkflowActionNetworkEventData data)
        {
            WorkflowUpdated(data);
        }

        private void _smartGunOperatingModeChangedNetworkEventHandler_OnUpdatedEventData(SmartGunOperatingModeChangedNetworkEventData data)
        {
            // The property is updated before the event is raised, so handlers that read
            // IsLiveArcMode see the new mode.
            IsLiveArcMode = (data.Mode == OperatingMode_t.OPERATING_MODE_LIVE_ARC);
            OperatingModeChanged(data.Mode);
        }

        private void TriggerStatusNetworkEventHandler_OnUpdatedEventData(TriggerStatusNetworkEventData data)
        {
            // The state is set before either event is raised. Any status other than pulled sets it
            // to false, but only the released status raises TriggerReleased.
            IsTriggerPulled = data.TriggerStatus == TriggerStatus_t.TRIGGER_STATUS_PULLED;

            // Statuses other than pulled and released change IsTriggerPulled but raise no event.
            if (data.TriggerStatus == TriggerStatus_t.TRIGGER_STATUS_PULLED)
            {
                TriggerPulled();
            }
            else if (data.TriggerStatus == TriggerStatus_t.TRIGGER_STATUS_RELEASED)
            {
                TriggerReleased();
            }
        }

        /// <summary>
        /// Button IDs other than left and right, and actions outside the four listed, are ignored
        /// with no event raised.
        /// </summary>
        private void SmartGunButtonChangedNetworkEventHandler_OnUpdatedEventData(SmartGunButtonChangedNetworkEventData data)
        {
            if (data.SoftButtonID == SoftButtonID_t.SOFT_BUTTON_LEFT)
            {
                if (data.SoftButtonAction == SoftButtonAction_t.SOFT_BUTTON_ACTION_SHORT_PRESS)
                {
                    LeftButtonShortPress();
                }
                else if (data.SoftButtonAction == SoftButtonAction_t.SOFT_BUTTON_ACTION_SHORT_PRESS_RELEASED)
                {
                    LeftButtonReleasedAfterShortPress();
                }
                else if (data.SoftButtonAction == SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_PRESS)
                {
                    LeftButtonLongPress();
                }
                else if (data.SoftButtonAction == SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_PRESS_RELEASED)
                {
                    LeftButtonReleasedAfterLongPress();
                }
            }
            else if (data.SoftButtonID == SoftButtonID_t.SOFT_BUTTON_RIGHT)
            {
                if (data.SoftButtonAction == SoftButtonAction_t.SOFT_BUTTON_ACTION_SHORT_PRESS)
                {
                    RightButtonShortPress();
                }
                else if (data.SoftButtonAction == SoftButtonAction_t.SOFT_BUTTON_ACTION_SHORT_PRESS_RELEASED)
                {
                    RightButtonReleasedAfterShortPress();
                }
                else if (data.SoftButtonAction == SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_PRESS)
                {
                    RightButtonLongPress();
                }
                else if (data.SoftButtonAction == SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_PRESS_RELEASED)
                {
                    RightButtonReleasedAfterLongPress();
                }
            }
        }
        #endregion private methods
    }
}
