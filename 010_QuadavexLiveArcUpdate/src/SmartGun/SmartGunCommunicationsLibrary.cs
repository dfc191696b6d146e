/*
 * Wraps a native smart-gun communications library behind one static class. Its native imports send
 * settings to the device and read state from it, and the hardware is connected and disconnected
 * through guarded wrappers that track a single connected flag. Initialize loads the library from a
 * caller-supplied path and registers one managed handler per native callback, keeping each
 * delegate in a static field. Every handler turns a native callback into a .NET event raised on a
 * thread-pool thread, so subscribers never run on the native caller's thread. Call Initialize
 * before Connect so that no callback arrives before its handler is registered.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace Quadavex.LiveArc.Update.SmartGun
{
    /// <summary>
    /// All members are static, so the connection flag, callback delegates and event subscriber
    /// lists are shared process-wide. There is one logical device connection per process.
    /// </summary>
    public class SmartGunCommunicationsLibrary
    {
        /// <summary>
        /// Changed only by Connect, ForceConnect, Disconnect and ForceDisconnect. The native
        /// Connected and Disconnected callbacks do not touch it, so it records the result of the
        /// last wrapper call, not the live link state.
        /// </summary>
        private static bool _isConnected = false;

		/* Callbacks */
		private static TriggerStateCallback m_triggerStateCallbackInstance;
		/// <summary>
		/// Each field holds the delegate instance whose function pointer is handed to the native
		/// side. Native code keeps calling that pointer after registration, and the marshaller does
		/// not keep the delegate alive, so a static reference is what stops the garbage collector
		/// from reclaiming it. Passing a temporary delegate instead could leave the native side
		/// calling a collected delegate.
		/// </summary>
		private static SoftButtonUpdateCallback m_softButtonActionCallbackInstance;
		private static OperatingModeCallback m_operatingModeCallbackInstance;
		private static SmartGuideActiveParameterCallback m_smartGuideActiveParameterCallbackInstance;
		private static HapticFeedbackUpdateCallback m_hapticFeedbackUpdateCallbackInstance;
		private static AssertFailureCallback m_assertFailureCallbackInstance;
		private static AccelerometerReadingCallback m_accelerometerReadingCallbackInstance;
		private static NewBoardTempReadingCallback m_boardTempReadingCallbackInstance;
		private static ArcCharacteristicsReadingCallback m_arcCharacteristicsReadingCallbackInstance;
		private static WorkflowStepActionCallback m_workflowStepActionCallbackInstance;
		private static ScreenProtectorClosedChangeCallback m_screenProtectorClosedChangeCallbackInstance;
		private static PowerButtonPressedStateChangeCallback m_powerButtonPressedStateChangeCallbackInstance;
		private static GroundWireCurrentStateChangeCallback m_groundWireCurrentStateChangeCallbackInstance;
		private static ArmWorkWireCurrentStateChangeCallback m_armWorkWireCurrentStateChangeCallbackInstance;
		private static ConnectionStatusCallback m_connectionStatusCallbackInstance;
		private static GroundWireDisconnectCallback m_groundWireDisconnectCallbackInstance;
		private static DisconnectedCallback m_disconnectedCallbackInstance;
		private static ConnectedCallback m_connectedCallbackInstance;

		/* Set Handlers */
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setTriggerStateChangeHandler(TriggerStateCallback fn);
		/// <summary>
		/// Each setter stores one function pointer on the native side. Initialize calls every one
		/// of them exactly once per run, pairing each with the matching field above.
		/// </summary>
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setButtonStateChangeHandler(SoftButtonUpdateCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setOperatingModeChangeHandler(OperatingModeCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setActiveGuideParameterChangeHandler(SmartGuideActiveParameterCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setHapticFeedbackUpdateHandler(HapticFeedbackUpdateCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setAssertFailureHandler(AssertFailureCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setAccelerometerReadingCallback(AccelerometerReadingCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setTempReadingCallback(NewBoardTempReadingCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setArcCharacteristicsReadingCallback(ArcCharacteristicsReadingCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setWorkflowStepActionCallback(WorkflowStepActionCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setScreenProtectorClosedChangeHandler(ScreenProtectorClosedChangeCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setPowerButtonPressedStateChangeHandler(PowerButtonPressedStateChangeCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setDisconnectedCallbackHandler(DisconnectedCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setConnectedCallbackHandler(ConnectedCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setConnectionStatusHandler(ConnectionStatusCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setGroundWireDisconnectHandler(GroundWireDisconnectCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setGroundWireCurrentDetectedStateChangeHandler(GroundWireCurrentStateChangeCallback fn);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		private static extern void setArmWorkWireCurrentDetectedStateChangeHandler(ArmWorkWireCurrentStateChangeCallback fn);

        /* Read Functions */
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern TriggerStatus_t readTriggerState();
		/// <summary>
		/// The read and send imports are public and call straight into native code. They do not
		/// check the connected flag, so calling them before Connect succeeds is left to the native
		/// library's own handling.
		/// </summary>
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern OperatingMode_t readOperatingMode();
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern SmartGuideParameterName_t readActiveSmartGuideParameter();
		/// <summary>
		/// The four out parameters come back in the same order that
		/// setArcCharacteristicsCalibration takes them: current gain, current offset, voltage gain,
		/// voltage offset. That lets a caller read, adjust and write back without reordering.
		/// </summary>
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void readArcCharacteristicsCalibration(out float weldCurrentCalibrationGain, out float weldCurrentCalibrationOffset, out float weldVoltageCalibrationGain, out float weldVoltageCalibrationOffset);
		/// <summary>
		/// These bool returns use the default P/Invoke bool marshalling, a 4-byte Win32 BOOL where
		/// any nonzero value reads as true.
		/// </summary>
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern bool readIsScreenProtectorClosedStatus();
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern bool readIsPowerButtonPressedStatus();
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern bool readIsGroundCurrentDetected();
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern bool readIsArmWorkWireCurrentDetected();
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
        public static extern GuideFeedbackConfigurationState_t readGuideFeedbackConfigurationState();
		/// <summary>
		/// The data array's length is not passed to native code, so how many bytes are written into
		/// it is decided on the native side. The caller must allocate an array large enough for one
		/// entry before calling.
		/// </summary>
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void readDebugEventLogEntry(out uint timestamp_ms, out ushort id, out ushort line, out byte UNID, out byte index, byte[] data);
		/// <summary>
		/// Mirrors setVibrationPatternConfiguration argument for argument: four pattern IDs, then
		/// two millisecond periods as 16-bit values. Each period is therefore limited to 0–65535
		/// ms.
		/// </summary>
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void readVibrationPatternConfiguration(out VIBRATION_PATTERN_ID vibrationPatternIDGuideTooHigh, out VIBRATION_PATTERN_ID vibrationPatternIDGuideTooLow, out VIBRATION_PATTERN_ID vibrationPatternIDErrorAlert, out VIBRATION_PATTERN_ID vibrationPatternIDButtonPress, out ushort hapticFeedbackOutOfRangeDetectPeriod_ms, out ushort hapticFeedbackMinimumPulsePeriod_ms);

		/* Set Functions */
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void sendSmartGuideUpdate(SmartGuideParameters_t smartGuideParameters, short orientationAngle, bool isTrackingValid, bool isCTWDNear, bool isTravelAngleMirrored, bool isWorkAngleMirrored, bool isAimMirrored, bool isTestInProgress);
		/// <summary>
		/// Passes three SmartGuideParameters_t structs by value, so their field order and short
		/// sizes define the bytes the native side receives for lower limits, targets and upper
		/// limits.
		/// </summary>
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void sendSmartGuideParameterLimitsUpdate(SmartGuideParameters_t lowerLimits, SmartGuideParameters_t targets, SmartGuideParameters_t upperLimits);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void sendArcCharacteristicsEnableUpdate(bool isEnabled);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void sendPCWeldDisable(bool isWeldingDisabled);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void sendScoreCalculated(byte score, bool isPassing);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void sendWorkClampDetectTime(ushort workClampDetectTime);
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void sendWorkflowStepUpdate(Workflows workflow, byte step);
		/// <summary>
		/// Takes the same four values, in the same order, that readArcCharacteristicsCalibration
		/// returns.
		/// </summary>
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void setArcCharacteristicsCalibration(float weldCurrentCalibrationGain, float weldCurrentCalibrationOffset, float weldVoltageCalibrationGain, float weldVoltageCalibrationOffset);
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
        public static extern void setGuideFeedbackConfigurationState(GuideFeedbackConfigurationState_t state);
		/// <summary>
		/// Each pattern argument must be one of the explicit VIBRATION_PATTERN_ID values, because
		/// the enum crosses to native code as its integer.
		/// </summary>
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void setVibrationPatternConfiguration(VIBRATION_PATTERN_ID vibrationPatternIDGuideTooHigh, VIBRATION_PATTERN_ID vibrationPatternIDGuideTooLow, VIBRATION_PATTERN_ID vibrationPatternIDErrorAlert, VIBRATION_PATTERN_ID vibrationPatternIDButtonPress, ushort hapticFeedbackOutOfRangeDetectPeriod_ms, ushort hapticFeedbackMinimumPulsePeriod_ms);
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
        public static extern void setIRLEDState(IRLEDState_t state);
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
        public static extern void setActiveScreen(ScreenID_t ID);

		/* Other Public Function */
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void selectSimulationOperatingMode();
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
        public static extern void confirmLiveArcEntry();
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
        public static extern uint readFirmwareVersionNumber();
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
        public static extern uint readHardwareVersionNumber();
        /// <summary>
        /// Kept private so callers go through Connect and Disconnect, which keep _isConnected in
        /// step with the native calls.
        /// </summary>
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
        private static extern SmartGunCommunicationsLibraryStatus_t connect();
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
        private static extern SmartGunCommunicationsLibraryStatus_t disconnect();
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void enableSoftButtonUpdates(bool areSoftButtonUpdatesEnabled);
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void enableAccelerometerUpdates(bool areAccelerometerUpdatesEnabled);
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void enableTempUpdates(bool areTempUpdatesEnabled);
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern FirmwareImageType_t readImageType();
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void resetSmartGun();
        /// <summary>
        /// Length is a byte, so a single call programs at most 255 bytes. A 1000-byte image needs
        /// at least four calls, with address advanced by the bytes already written each time.
        /// </summary>
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void programFlashData(uint address, byte[] dataToProgram, byte length);
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void invalidateApplicationImage();
        [DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void eraseFlashSector(uint address);
		/// <summary>
		/// The four debug toggles take no arguments. Any resulting state change arrives through the
		/// matching registered callback, not as a return value.
		/// </summary>
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void debugToggleScreenCoverState();
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void debugTogglePowerButtonPressedState();
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void debugToggleGroundWireCurrentSensedState();
		[DllImport((@"SmartGunCommunicationsLibraryOLD.dll"), CharSet = CharSet.Ansi)]
		public static extern void debugToggleArmWorkWireCurrentSensedState();

        /// <summary>
        /// Used only by Initialize, to load the native module from an explicit path before any of
        /// the DllImport calls above run.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern IntPtr LoadLibrary(string lpFileName);

        /// <summary>
        /// One parameterless delegate type serves both trigger events. Which one fires is chosen by
        /// TriggerStateChangeHandler from the native status.
        /// </summary>
        public delegate void TriggerChanged();
        public static event TriggerChanged TriggerPulled;
        public static event TriggerChanged TriggerReleased;

        /// <summary>
        /// This delegate type does double duty: it marshals the native soft-button callback and it
        /// types the public SoftButtonAction event. Subscribers therefore receive the native id and
        /// action values unchanged.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void SoftButtonUpdateCallback(SoftButtonID_t id, SoftButtonAction_t action);
        public static event SoftButtonUpdateCallback SoftButtonAction;

        public delegate void OperatingModeChanged();
        public static event OperatingModeChanged EnteredLiveArcMode;
        public static event OperatingModeChanged EnteredSimMode;

        public delegate void SmartGuideActiveParameterChanged(SmartGuideParameterName_t status);
        public static event SmartGuideActiveParameterChanged UpdatedSmartGuideActiveParameter;

        public delegate void HapticFeedbackStatusChanged(FeedbackStatus_t status);
        public static event HapticFeedbackStatusChanged UpdatedHapticFeedbackStatus;

        public delegate void AssertFailureIndicated(uint line, string file);
        public static event AssertFailureIndicated AssertFailure;

        public delegate void AccelerometerReading(float x, float y, float z);
        public static event AccelerometerReading NewAccelerometerData;

        /// <summary>
        /// The event reuses the native callback delegate type, so subscribers see the same char
        /// parameter the native callback delivers.
        /// </summary>
        public static event NewBoardTempReadingCallback NewBoardTempReading;

        public delegate void ArcCharacteristicsReading(float weldVoltage, float weldCurrent, uint timestamp_ms);
        public static event ArcCharacteristicsReading NewArcCharacteristicsData;

        public delegate void WorkflowStepAction(Workflows workflow, byte step, WorkflowStepActions action);
        public static event WorkflowStepAction NewWorkflowStepAction;

        /// <summary>
        /// This delegate type is shared by four events: ScreenCovered and ScreenExposed, and also
        /// PowerButtonPressed and PowerButtonReleased. Its name only matches the screen pair.
        /// </summary>
        public delegate void ScreenCoveredStateChanged();
        public static event ScreenCoveredStateChanged ScreenCovered;
        public static event ScreenCoveredStateChanged ScreenExposed;
        public static event ScreenCoveredStateChanged PowerButtonPressed;
        public static event ScreenCoveredStateChanged PowerButtonReleased;

        /// <summary>
        /// These events are typed with the public native callback delegates, so the event signature
        /// and the native callback signature stay identical.
        /// </summary>
        public static event GroundWireCurrentStateChangeCallback GroundWireCurrentStateChange;
        public static event ArmWorkWireCurrentStateChangeCallback ArmWorkWireCurrentStateChange;
        public static event ConnectionStatusChanged ConnectionStatus;
        public static event GroundWireDisconnectCallback GroundWireDisconnect;
        public delegate void DisconnectedEvent();
        public static event DisconnectedEvent Disconnected;
        public delegate void ConnectedEvent();
        public static event ConnectedEvent Connected;

		/// <summary>
		/// Call once before Connect. Later calls reload the path and re-register fresh delegates,
		/// replacing the stored ones, which the native side should then no longer reference.
		/// </summary>
		public static void Initialize(string smartGunCommunicationLibraryPath)
		{
            // Loading the module from the given path first lets the later DllImport calls bind to
            // that already-loaded copy, provided its file name matches the import name. The
            // returned handle is not kept.
            LoadLibrary(smartGunCommunicationLibraryPath);

			/* Setup callbacks */
			m_triggerStateCallbackInstance = new TriggerStateCallback(TriggerStateChangeHandler);
			// Each delegate is stored in its field before its pointer is passed to native code, so
			// the delegate is already rooted by the time a callback can arrive.
			setTriggerStateChangeHandler(m_triggerStateCallbackInstance);

			m_softButtonActionCallbackInstance = new SoftButtonUpdateCallback(SoftButtonActionHandler);
			setButtonStateChangeHandler(m_softButtonActionCallbackInstance);

			m_operatingModeCallbackInstance = new OperatingModeCallback(OperatingModeChangeHandler);
			setOperatingModeChangeHandler(m_operatingModeCallbackInstance);

			m_smartGuideActiveParameterCallbackInstance = new SmartGuideActiveParameterCallback(SmartGuideActiveParameterChangeHandler);
			setActiveGuideParameterChangeHandler(m_smartGuideActiveParameterCallbackInstance);

			m_hapticFeedbackUpdateCallbackInstance = new HapticFeedbackUpdateCallback(HapticFeedbackUpdateHandler);
			setHapticFeedbackUpdateHandler(m_hapticFeedbackUpdateCallbackInstance);

			m_assertFailureCallbackInstance = new AssertFailureCallback(AssertFailureCallbackHandler);
			setAssertFailureHandler(m_assertFailureCallbackInstance);

			m_accelerometerReadingCallbackInstance = new AccelerometerReadingCallback(AccelerometerReadingCallbackHandler);
			setAccelerometerReadingCallback(m_accelerometerReadingCallbackInstance);

            m_boardTempReadingCallbackInstance = new NewBoardTempReadingCallback(TempReadingCallbackHandler);
            setTempReadingCallback(m_boardTempReadingCallbackInstance);

			m_arcCharacteristicsReadingCallbackInstance = new ArcCharacteristicsReadingCallback(ArcCharacteristicsReadingCallbackHandler);
			setArcCharacteristicsReadingCallback(m_arcCharacteristicsReadingCallbackInstance);

			m_workflowStepActionCallbackInstance = new WorkflowStepActionCallback(WorkflowStepActionCallbackHandler);
			setWorkflowStepActionCallback(m_workflowStepActionCallbackInstance);

			m_screenProtectorClosedChangeCallbackInstance = new ScreenProtectorClosedChangeCallback(CoveredStateChangeHandler);
			setScreenProtectorClosedChangeHandler(m_screenProtectorClosedChangeCallbackInstance);

			m_powerButtonPressedStateChangeCallbackInstance = new PowerButtonPressedStateChangeCallback(PowerButtonPressedStateChangeHandler);
			setPowerButtonPressedStateChangeHandler(m_powerButtonPressedStateChangeCallbackInstance);

			m_connectionStatusCallbackInstance = new ConnectionStatusCallback(ConnectionStatusChangedHandler);
			setConnectionStatusHandler(m_connectionStatusCallbackInstance);

			m_disconnectedCallbackInstance = new DisconnectedCallback(DisconnectedHandler);
			setDisconnectedCallbackHandler(m_disconnectedCallbackInstance);

			m_connectedCallbackInstance = new ConnectedCallback(ConnectedHandler);
			setConnectedCallbackHandler(m_connectedCallbackInstance);

			m_groundWireDisconnectCallbackInstance = new GroundWireDisconnectCallback(GroundClampDisconnectedHandler);
			setGroundWireDisconnectHandler(m_groundWireDisconnectCallbackInstance);

			m_groundWireCurrentStateChangeCallbackInstance = new GroundWireCurrentStateChangeCallback(GroundWireCurrentStateChangeHandler);
			setGroundWireCurrentDetectedStateChangeHandler(m_groundWireCurrentStateChangeCallbackInstance);

			m_armWorkWireCurrentStateChangeCallbackInstance = new ArmWorkWireCurrentStateChangeCallback(ArmWorkWireCurrentStateChangeHandler);
			setArmWorkWireCurrentDetectedStateChangeHandler(m_armWorkWireCurrentStateChangeCallbackInstance);
		}

		/// <summary>
		/// Maps the two-valued native trigger status onto two parameterless events.
		/// TRIGGER_STATUS_NUM_VALUES, or any unlisted value, matches no case and raises nothing.
		/// </summary>
		public static void TriggerStateChangeHandler(TriggerStatus_t status)
		{
			switch (status)
			{
				case TriggerStatus_t.TRIGGER_STATUS_RELEASED:
					if (TriggerReleased != null)
					{
                        // The null check skips queuing when nobody has subscribed. The ?.Invoke
                        // inside the work item re-reads the event because subscribers can change
                        // between queuing and execution. Queuing returns the native thread at
                        // once, but the pool does not guarantee that work items run in order. For
                        // example, a quick pull and release may reach subscribers as released then
                        // pulled.
                        ThreadPool.QueueUserWorkItem(o => TriggerReleased?.Invoke());
					}
					break;
				case TriggerStatus_t.TRIGGER_STATUS_PULLED:
					if (TriggerPulled != null)
					{
                        ThreadPool.QueueUserWorkItem(o => TriggerPulled?.Invoke());
					}
					break;
			}
		}

		/// <summary>
		/// The id and action are captured by value in the closure, so later callbacks cannot change
		/// what an earlier queued work item delivers.
		/// </summary>
		public static void SoftButtonActionHandler(SoftButtonID_t id, SoftButtonAction_t action)
		{
			if (SoftButtonAction != null)
			{
                ThreadPool.QueueUserWorkItem(o => SoftButtonAction?.Invoke(id, action));
			}
		}

		/// <summary>
		/// Only SIM and LIVE_ARC raise events. OPERATING_MODE_NUM_MODES is a count value and falls
		/// through without raising anything.
		/// </summary>
		public static void OperatingModeChangeHandler(OperatingMode_t mode)
		{
			switch (mode)
			{
				case OperatingMode_t.OPERATING_MODE_SIM:
					if (EnteredSimMode != null)
					{
                        ThreadPool.QueueUserWorkItem(o => EnteredSimMode?.Invoke());
					}
					break;
				case OperatingMode_t.OPERATING_MODE_LIVE_ARC:
					if (EnteredLiveArcMode != null)
					{
                        ThreadPool.QueueUserWorkItem(o => EnteredLiveArcMode?.Invoke());
					}
					break;
			}
		}

		public static void SmartGuideActiveParameterChangeHandler(SmartGuideParameterName_t activeParameter)
		{
			if (UpdatedSmartGuideActiveParameter != null)
			{
                ThreadPool.QueueUserWorkItem(o => UpdatedSmartGuideActiveParameter?.Invoke(activeParameter));
			}
		}

		public static void HapticFeedbackUpdateHandler(FeedbackStatus_t status)
		{
			if (UpdatedHapticFeedbackStatus != null)
			{
                ThreadPool.QueueUserWorkItem(o => UpdatedHapticFeedbackStatus?.Invoke(status));
			}
		}

		/// <summary>
		/// Receives a file name as a length-prefixed byte run rather than a null-terminated string.
		/// The name is built in full before queuing so the work item captures a managed string, not
		/// the native pointer, which is read only while this callback is running.
		/// </summary>
		public static void AssertFailureCallbackHandler(uint line, IntPtr data, uint dataLength)
		{
			byte[] buffer = new byte[dataLength];
			String fileName = "";
			// Each byte becomes the char with the same code (0–255), so no text encoding is
			// applied. For example, bytes 97 and 46 give "a.". With dataLength 0 the loop does not
			// run and the name is an empty string.
			for (int i = 0; i < dataLength; i++)
			{
				buffer[i] = Marshal.ReadByte(data, i);
				fileName = fileName + Convert.ToChar(Marshal.ReadByte(data, i));
			}
			// The native line number is passed through unchanged alongside the rebuilt name.
			if (AssertFailure != null)
			{
                ThreadPool.QueueUserWorkItem(o => AssertFailure?.Invoke(line, fileName));
			}
		}

		public static void AccelerometerReadingCallbackHandler(float x, float y, float z)
		{
			if (NewAccelerometerData != null)
			{
                ThreadPool.QueueUserWorkItem(o => NewAccelerometerData?.Invoke(x, y, z));
			}
		}

		/// <summary>
		/// Forwards the native char value as received, with no conversion to a numeric temperature.
		/// </summary>
		public static void TempReadingCallbackHandler(char temperature)
		{
			if (NewBoardTempReading != null)
			{
                ThreadPool.QueueUserWorkItem(o => NewBoardTempReading?.Invoke(temperature));
			}
		}

		public static void ArcCharacteristicsReadingCallbackHandler(float weldVoltage, float weldCurrent, uint timestamp_ms)
		{
			if (NewArcCharacteristicsData != null)
			{
                ThreadPool.QueueUserWorkItem(o => NewArcCharacteristicsData?.Invoke(weldVoltage, weldCurrent, timestamp_ms));
			}
		}

		public static void WorkflowStepActionCallbackHandler(Workflows workflow, byte step, WorkflowStepActions action)
		{
			if (NewWorkflowStepAction != null)
			{
                ThreadPool.QueueUserWorkItem(o => NewWorkflowStepAction?.Invoke(workflow, step, action));
			}
		}

		/// <summary>
		/// A single bool from native code is split into two events: true raises ScreenCovered and
		/// false raises ScreenExposed.
		/// </summary>
		public static void CoveredStateChangeHandler(bool isCovered)
		{
			if (isCovered)
			{
				if (ScreenCovered != null)
				{
                    ThreadPool.QueueUserWorkItem(o => ScreenCovered?.Invoke());
				}
			}
			else
			{
				if (ScreenExposed != null)
				{
                    ThreadPool.QueueUserWorkItem(o => ScreenExposed?.Invoke());
				}
			}
		}

		/// <summary>
		/// Same split as the screen handler: true raises PowerButtonPressed and false raises
		/// PowerButtonReleased, both with the shared parameterless delegate.
		/// </summary>
		public static void PowerButtonPressedStateChangeHandler(bool isPowerButtonPressed)
		{
			if (isPowerButtonPressed)
			{
				if (PowerButtonPressed != null)
				{
                    ThreadPool.QueueUserWorkItem(o => PowerButtonPressed?.Invoke());
				}
			}
			else
			{
				if (PowerButtonReleased != null)
				{
                    ThreadPool.QueueUserWorkItem(o => PowerButtonReleased?.Invoke());
				}
			}
		}

		/// <summary>
		/// Forwards every status value, including SGCL_STATUS_OK, so subscribers must check the
		/// value themselves.
		/// </summary>
		public static void ConnectionStatusChangedHandler(SmartGunCommunicationsLibraryStatus_t status)
		{
			if (ConnectionStatus != null)
			{
                ThreadPool.QueueUserWorkItem(o => ConnectionStatus?.Invoke(status));
			}
		}

		/// <summary>
		/// Raises the event only. It does not clear _isConnected, so Connect after a device-side
		/// disconnect returns OK without reconnecting unless ForceConnect is used.
		/// </summary>
		public static void DisconnectedHandler()
		{
			if (Disconnected != null)
			{
                ThreadPool.QueueUserWorkItem(o => Disconnected?.Invoke());
			}
		}

		public static void ConnectedHandler()
		{
			if (Connected != null)
			{
                ThreadPool.QueueUserWorkItem(o => Connected?.Invoke());
			}
		}

		/// <summary>
		/// The method name says clamp, but it raises the GroundWireDisconnect event registered
		/// through setGroundWireDisconnectHandler.
		/// </summary>
		public static void GroundClampDisconnectedHandler()
		{
			if (GroundWireDisconnect != null)
			{
                ThreadPool.QueueUserWorkItem(o => GroundWireDisconnect?.Invoke());
			}
		}

		public static void GroundWireCurrentStateChangeHandler(bool isGroundWireCurrentDetected)
		{
			if (GroundWireCurrentStateChange != null)
			{
                ThreadPool.QueueUserWorkItem(o => GroundWireCurrentStateChange?.Invoke(isGroundWireCurrentDetected));
			}
		}

		public static void ArmWorkWireCurrentStateChangeHandler(bool isArmWorkWireCurrentDetected)
		{
			if (ArmWorkWireCurrentStateChange != null)
			{
                ThreadPool.QueueUserWorkItem(o => ArmWorkWireCurrentStateChange?.Invoke(isArmWorkWireCurrentDetected));
			}
		}

        /// <summary>
        /// Guards against reconnecting: native connect runs only while the flag is false. For
        /// example, the first call returns the native status, and if that was OK, a second call
        /// returns SGCL_STATUS_OK without touching native code.
        /// </summary>
        public static SmartGunCommunicationsLibraryStatus_t Connect()
        {
            SmartGunCommunicationsLibraryStatus_t status = SmartGunCommunicationsLibraryStatus_t.SGCL_STATUS_OK;
            if (!_isConnected)
            {
                status = connect();
                // The flag is set only on SGCL_STATUS_OK, so after a failure such as code 102 it
                // stays false and the next Connect tries again.
                _isConnected = status == SmartGunCommunicationsLibraryStatus_t.SGCL_STATUS_OK;
            }

            return status;
        }

        /// <summary>
        /// Clears the flag so that Connect always calls native connect, even when the wrapper
        /// believes it is already connected.
        /// </summary>
        public static SmartGunCommunicationsLibraryStatus_t ForceConnect()
        {
            _isConnected = false;
            return Connect();
        }

        /// <summary>
        /// Calls native disconnect only while the flag is true. When not connected it returns
        /// SGCL_STATUS_OK without a native call.
        /// </summary>
        public static SmartGunCommunicationsLibraryStatus_t Disconnect()
        {
            SmartGunCommunicationsLibraryStatus_t status = SmartGunCommunicationsLibraryStatus_t.SGCL_STATUS_OK;
            if (_isConnected)
            {
                status = disconnect();
                // A failed disconnect leaves the flag true, so a later Disconnect call retries the
                // native disconnect.
                if (status == SmartGunCommunicationsLibraryStatus_t.SGCL_STATUS_OK)
                {
                    _isConnected = false;
                }
            }

            return status;
        }

        /// <summary>
        /// Sets the flag so that Disconnect always reaches native disconnect. On a non-OK result
        /// the flag is left true.
        /// </summary>
        public static SmartGunCommunicationsLibraryStatus_t ForceDisconnect()
        {
            _isConnected = true;
            return Disconnect();
        }

        /* Native callback delegates */
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void AccelerometerReadingCallback(float x, float y, float z);

        /// <summary>
        /// Every native callback type uses StdCall, which must match the convention the native
        /// library calls with. A mismatch would corrupt the stack on each callback.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void ArcCharacteristicsReadingCallback(float weldVoltage, float weldCurrent, uint timestamp_ms);

        /// <summary>
        /// Public because it also types the ArmWorkWireCurrentStateChange event. Its bool parameter
        /// uses default marshalling, a 4-byte BOOL.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void ArmWorkWireCurrentStateChangeCallback(bool isArmWorkWireCurrentDetected);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void AssertFailureCallback(uint line, IntPtr data, uint dataLength);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void ConnectedCallback();

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void ConnectionStatusCallback(SmartGunCommunicationsLibraryStatus_t status);

        /// <summary>
        /// Public twin of the private ConnectionStatusCallback: same parameter, but used only as an
        /// event type, so it carries no unmanaged attribute.
        /// </summary>
        public delegate void ConnectionStatusChanged(SmartGunCommunicationsLibraryStatus_t status);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void DisconnectedCallback();

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void GroundWireCurrentStateChangeCallback(bool isGroundWireCurrentDetected);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void GroundWireDisconnectCallback();

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void HapticFeedbackUpdateCallback(FeedbackStatus_t status);

        /// <summary>
        /// Public because the NewBoardTempReading event is declared with it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate void NewBoardTempReadingCallback(char temperature);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void OperatingModeCallback(OperatingMode_t status);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void PowerButtonPressedStateChangeCallback(bool isPowerButtonPressed);

        public delegate void PowerButtonPressedStateChanged();

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void ScreenProtectorClosedChangeCallback(bool isCovered);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void SmartGuideActiveParameterCallback(SmartGuideParameterName_t status);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void TriggerStateCallback(TriggerStatus_t status);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate void WorkflowStepActionCallback(Workflows workflow, byte step, WorkflowStepActions action);

        /* Native types */
        public enum FeedbackStatus_t
        {
            /// <summary>
            /// Every enum here carries explicit integer values because it crosses to native code as
            /// a plain integer. Renumbering or reordering members would change the meaning of
            /// values already exchanged with the device.
            /// </summary>
            HAPTIC_FEEDBACK_BUZZ_OFF = 0,
            HAPTIC_FEEDBACK_BUZZ_LOW = 1,
            HAPTIC_FEEDBACK_BUZZ_HIGH = 2,
        }

        public enum FirmwareImageType_t
        {
            FIRMWARE_APPLICATION_IMAGE = 0,
            FIRMWARE_BOOTLOADER_IMAGE = 1,
        }

        public enum GuideFeedbackConfigurationState_t
        {
            GUIDE_FEEDBACK_ENABLED = 0,
            GUIDE_FEEDBACK_PRETEST_ONLY = 1,
            GUIDE_FEEDBACK_DISABLED = 2,
            GUIDE_FEEDBACK_SIM_ALWAYS_ENABLED = 3,
        }

        public enum IRLEDState_t
        {
            IRLED_STATE_OFF = 0,
            IRLED_STATE_LEFT = 1,
            IRLED_STATE_RIGHT = 2,
            IRLED_STATE_BOTH = 3,
            IRLED_STATE_TOP = 4,
        }

        public enum MIGWorkflowSteps
        {
            /// <summary>
            /// sendWorkflowStepUpdate takes the step as a byte, so these values, 0 through 21, are
            /// cast to byte when sent.
            /// </summary>
            MIG_HOME = 0,
            MIG_ASSIGNMENT_SELECTION = 1,
            MIG_WPS_REVIEW = 2,
            MIG_TABLE_CALIBRATION = 3,
            MIG_FLAT_WELD_TACKING_ENABLE = 4,
            MIG_JOINT_CALIBRATION = 5,
            MIG_SMART_GUIDE = 6,
            MIG_FEEDBACK = 7,
            MIG_TACKING = 8,
            MIG_HISTORICAL_WPS_REVIEW = 9,
            MIG_TEST_HISTORY_REVIEW = 10,
            MIG_SCREEN_DIAG_RED = 11,
            MIG_SCREEN_DIAG_GREEN = 12,
            MIG_SCREEN_DIAG_BLUE = 13,
            MIG_ARM_REMOVE_AND_TACKING_ENABLE = 14,
            MIG_ARM_TACKING_ENABLE = 15,
            MIG_ARM_SETUP_ARM = 16,
            MIG_ARM_CLAMP_AND_ADJUST = 17,
            MIG_ARM_CLAMP_CALIBRATION = 18,
            MIG_ARM_MOVED_RECALIBRATE = 19,
            MIG_ARM_ROTATE_CLAMP = 20,
            MIG_ARM_RESET_CLAMP = 21,
        }

        public enum OperatingMode_t
        {
            OPERATING_MODE_SIM = 0,
            OPERATING_MODE_LIVE_ARC = 1,
            /// <summary>
            /// A count of modes rather than a mode. OperatingModeChangeHandler raises no event for
            /// it.
            /// </summary>
            OPERATING_MODE_NUM_MODES = 2,
        }

        public enum ScreenID_t
        {
            SCREEN_IDLE = 0,
            SCREEN_SMART_GUIDE = 1,
            SCREEN_NUM_SCREENS = 2,
        }

        public enum SmartGuideParameterName_t
        {
            SMART_GUIDE_PARAMETER_WORK_ANGLE = 0,
            SMART_GUIDE_PARAMETER_TRAVEL_ANGLE = 1,
            SMART_GUIDE_PARAMETER_CTWD = 2,
            SMART_GUIDE_PARAMETER_TRAVEL_SPEED = 3,
            SMART_GUIDE_PARAMETER_AIM = 4,
            SMART_GUIDE_PARAMETER_INACTIVE = 5,
        }

        /// <summary>
        /// No StructLayout attribute is applied, so the C# default of sequential layout for structs
        /// decides the bytes sent. The five shorts are laid out in declaration order, and
        /// reordering them changes what the native side reads.
        /// </summary>
        public struct SmartGuideParameters_t
        {
            /// <summary>
            /// Every field is a 16-bit signed integer, so each value the native side receives lies
            /// between -32768 and 32767.
            /// </summary>
            public short aim_x100;
            public short CTWD_x100;
            public short travelAngle;
            public short workAngle;
            public short travelSpeed_x10;
        }

        public enum SmartGunCommunicationsLibraryStatus_t
        {
            /// <summary>
            /// Zero is the only success value. Connect and Disconnect compare against it to decide
            /// whether to change _isConnected.
            /// </summary>
            SGCL_STATUS_OK = 0,
            SGCL_STATUS_FTDI_CONNECTION_OPEN_FAILURE_0 = 1,
            SGCL_STATUS_FTDI_CONNECTION_OPEN_FAILURE_1 = 2,
            SGCL_STATUS_FTDI_CONNECTION_OPEN_FAILURE_2 = 3,
            SGCL_STATUS_FTDI_CONNECTION_OPEN_FAILURE_3 = 4,
            SGCL_STATUS_FTDI_CONNECTION_OPEN_FAILURE_5 = 5,
            SGCL_STATUS_FTDI_CONNECTION_OPEN_FAILURE_6 = 6,
            SGCL_STATUS_FTDI_CONNECTION_OPEN_FAILURE_7 = 7,
            SGCL_STATUS_FTDI_CONNECTION_OPEN_FAILURE_8 = 8,
            SGCL_STATUS_FTDI_CONNECTION_OPEN_FAILURE_9 = 9,
            SGCL_STATUS_FTDI_SERIAL_CONFIGURATION_FAILURE = 10,
            SGCL_STATUS_FTDI_DISCONNECT_FAILURE = 11,
            /// <summary>
            /// Codes from 100 upward form a separate range from the open and configuration failures
            /// at 1–11.
            /// </summary>
            SGCL_STATUS_FTDI_ERROR = 100,
            SGCL_STATUS_FTDI_ERROR_FT_INVALID_HANDLE = 101,
            SGCL_STATUS_FTDI_ERROR_FT_DEVICE_NOT_FOUND = 102,
            SGCL_STATUS_FTDI_ERROR_FT_DEVICE_NOT_OPENED = 103,
            SGCL_STATUS_FTDI_ERROR_FT_IO_ERROR = 104,
            SGCL_STATUS_FTDI_ERROR_FT_INSUFFICIENT_RESOURCES = 105,
            SGCL_STATUS_FTDI_ERROR_FT_INVALID_PARAMETER = 106,
            SGCL_STATUS_FTDI_ERROR_FT_INVALID_BAUD_RATE = 107,
            SGCL_STATUS_FTDI_ERROR_FT_DEVICE_NOT_OPENED_FOR_ERASE = 108,
            SGCL_STATUS_FTDI_ERROR_FT_DEVICE_NOT_OPENED_FOR_WRITE = 109,
            SGCL_STATUS_FTDI_ERROR_FT_FAILED_TO_WRITE_DEVICE = 110,
            SGCL_STATUS_FTDI_ERROR_FT_EEPROM_READ_FAILED = 111,
            SGCL_STATUS_FTDI_ERROR_FT_EEPROM_WRITE_FAILED = 112,
            SGCL_STATUS_FTDI_ERROR_FT_EEPROM_ERASE_FAILED = 113,
            SGCL_STATUS_FTDI_ERROR_FT_EEPROM_NOT_PRESENT = 114,
            SGCL_STATUS_FTDI_ERROR_FT_EEPROM_NOT_PROGRAMMED = 115,
            SGCL_STATUS_FTDI_ERROR_FT_INVALID_ARGS = 116,
            SGCL_STATUS_FTDI_ERROR_FT_NOT_SUPPORTED = 117,
            SGCL_STATUS_FTDI_ERROR_FT_OTHER_ERROR = 118,
            SGCL_STATUS_FTDI_ERROR_FT_DEVICE_LIST_NOT_READY = 119,
        }

        public enum SoftButtonAction_t
        {
            SOFT_BUTTON_PRESS = 0,
            SOFT_BUTTON_SHORT_RELEASE = 1,
            SOFT_BUTTON_LONG_PRESS = 2,
            SOFT_BUTTON_LONG_RELEASE = 3,
        }

        public enum SoftButtonID_t
        {
            SOFT_BUTTON_LEFT = 0,
            SOFT_BUTTON_RIGHT = 1,
        }

        public enum TriggerStatus_t
        {
            TRIGGER_STATUS_RELEASED = 0,
            TRIGGER_STATUS_PULLED = 1,
            /// <summary>
            /// Count of trigger states, not a state. TriggerStateChangeHandler ignores it.
            /// </summary>
            TRIGGER_STATUS_NUM_VALUES = 2,
        }

        public enum VIBRATION_PATTERN_ID
        {
            VIBRATION_PATTERN_OFF = 0,
            /// <summary>
            /// These IDs travel as integers in the vibration configuration calls, so the numbering
            /// here must match the device's table.
            /// </summary>
            VIBRATION_PATTERN_3_5_Hz_Interval = 1,
            VIBRATION_PATTERN_3_5_Hz = 2,
            VIBRATION_PATTERN_4_Hz_Interval = 3,
            VIBRATION_PATTERN_4_Hz = 4,
            VIBRATION_PATTERN_4_5_Hz_Interval = 5,
            VIBRATION_PATTERN_4_5_Hz = 6,
            VIBRATION_PATTERN_5_Hz = 7,
            VIBRATION_PATTERN_5_5_Hz = 8,
            VIBRATION_PATTERN_6_Hz = 9,
            VIBRATION_PATTERN_6_5_Hz = 10,
            VIBRATION_PATTERN_7_Hz = 11,
            VIBRATION_PATTERN_7_5_Hz = 12,
            VIBRATION_PATTERN_8_Hz = 13,
            VIBRATION_PATTERN_8_5_Hz = 14,
            VIBRATION_PATTERN_9_Hz = 15,
            VIBRATION_PATTERN_9_5_Hz = 16,
            VIBRATION_PATTERN_10_Hz = 17,
            VIBRATION_PATTERN_3_5_Hz_Interval_Alternate = 18,
            VIBRATION_PATTERN_3_5_Hz_30DC = 19,
            VIBRATION_PATTERN_3_5_Hz_35DC = 20,
            VIBRATION_PATTERN_3_5_Hz_40DC = 21,
            VIBRATION_PATTERN_3_5_Hz_60DC = 22,
            VIBRATION_PATTERN_3_5_Hz_70DC = 23,
            VIBRATION_PATTERN_3_5_Hz_75DC = 24,
        }

        public enum WorkflowStepActions
        {
            WORKFLOW_ACTION_STARTED = 0,
            WORKFLOW_ACTION_AUTOMATIC_NAVIGATION = 1,
            WORKFLOW_ACTION_LEFT_BUTTON_NAVIGATION_REQUEST = 2,
            WORKFLOW_ACTION_RIGHT_BUTTON_NAVIGATION_REQUEST = 3,
            /// <summary>
            /// Count of actions, not an action that a workflow callback is expected to act on.
            /// </summary>
            WORKFLOW_ACTION_NUM_ACTIONS = 4,
        }

        public enum Workflows
        {
            /// <summary>
            /// The only workflow defined. The Workflows parameters of sendWorkflowStepUpdate and
            /// the workflow-step callback carry this value as integer 0.
            /// </summary>
            LIVEARC_MIG = 0,
        }
    }
}
