/*
 * Presents a handheld welding gun's live state as string properties for data binding, and drives
 * the gun through the static SmartGunCommunicationsLibrary. The constructor loads the library,
 * subscribes a handler to each device event, and seeds default limit strings. Each handler turns
 * its event into a property update, and each setter raises PropertyChanged. StartTest connects and
 * StartSmartGuide sends the guide limits, then optionally starts a 30 ms timer whose SendData
 * ticks sweep simulated readings between the Min and Max strings. StopSmartGuide and StopTest undo
 * this, and two static lock objects guard the optional log writers shared by the event handlers.
 */
using System;
using System.Threading;
using Quadavex.LiveArc.Update.SmartGun;
using static Quadavex.LiveArc.Update.SmartGun.SmartGunCommunicationsLibrary;
using System.ComponentModel;
using System.IO;

namespace Quadavex.LiveArc.Update
{
    public class SerialTest : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Created only by StartSmartGuide when it is not in one-shot mode; StopTest treats a
        /// non-null value as a sign that the periodic sweep is still running.
        /// </summary>
        private Timer _testTimer = null;

        /// <summary>
        /// Static, so one lock covers the accelerometer log of every instance; it is held only
        /// around writes to the file writer, never around the property updates.
        /// </summary>
        private static object LockingVar = new object();
        /// <summary>
        /// Accelerometer log; the data handler writes to it only while it is non-null, and StopTest
        /// closes it.
        /// </summary>
        private System.IO.StreamWriter file = null;

        /// <summary>
        /// Guards statusFile, which the trigger, connect and disconnect handlers all write to and
        /// StopTest closes.
        /// </summary>
        private static object ConnectionFileLockingVar = new object();
        /// <summary>
        /// Connection and trigger log; each write is followed by Flush so each line is on disk even
        /// if the process ends before StopTest.
        /// </summary>
        private System.IO.StreamWriter statusFile = null;

        private const sbyte _magnitudeIncrement = 1;

        /// <summary>
        /// Holds the ReadSendData delegate that the timer invokes every period.
        /// </summary>
        private TimerCallback _tcb;

        private string _connectionStatus;
        /// <summary>
        /// Set to "Connected" or "Disconnected" by the library's connection events, and to
        /// "Disconnected" at construction and by StopTest.
        /// </summary>
        public string connectionStatus
        {
            get { return _connectionStatus; }
            set
            {
                _connectionStatus = value;
                OnPropertyChanged("connectionStatus");
            }
        }

        private IRLEDState_t _IRLEDState;
        /// <summary>
        /// Chosen in the UI; it reaches the gun only when the parameterless UpdateIRLEDState is
        /// called.
        /// </summary>
        public IRLEDState_t IRLEDState
        {
            get { return _IRLEDState; }
            set
            {
                _IRLEDState = value;
                OnPropertyChanged("IRLEDState");
            }
        }

        private Workflows _Workflow;
        /// <summary>
        /// Together with FlatWorkflowStep this is what UpdateActiveWorkflowStep sends; only
        /// LIVEARC_MIG is accepted there.
        /// </summary>
        public Workflows Workflow
        {
            get { return _Workflow; }
            set
            {
                _Workflow = value;
                OnPropertyChanged("Workflow");
            }
        }

        private string _workflowAction;
        public string workflowAction
        {
            get { return _workflowAction; }
            set
            {
                _workflowAction = value;
                OnPropertyChanged("workflowAction");
            }
        }

        private string _arcCharacteristicsData;
        /// <summary>
        /// Summary line built by the arc data handler from the already formatted WeldVoltage and
        /// WeldCurrent strings.
        /// </summary>
        public string arcCharacteristicsData
        {
            get { return _arcCharacteristicsData; }
            set
            {
                _arcCharacteristicsData = value;
                OnPropertyChanged("arcCharacteristicsData");
            }
        }

        private string _weldCurrent;
        public string WeldCurrent
        {
            get { return _weldCurrent; }
            set
            {
                _weldCurrent = value;
                OnPropertyChanged("WeldCurrent");
            }
        }

        private string _weldVoltage;
        public string WeldVoltage
        {
            get { return _weldVoltage; }
            set
            {
                _weldVoltage = value;
                OnPropertyChanged("WeldVoltage");
            }
        }

        private MIGWorkflowSteps _FlatWorkflowStep;
        public MIGWorkflowSteps FlatWorkflowStep
        {
            get { return _FlatWorkflowStep; }
            set
            {
                _FlatWorkflowStep = value;
                OnPropertyChanged("FlatWorkflowStep");
            }
        }

        private GuideFeedbackConfigurationState_t _GuideFeedbackState;
        /// <summary>
        /// Filled from the device on connect when its firmware number passes the check in the
        /// Connected handler, and pushed back by UpdateGuideFeedbackState.
        /// </summary>
        public GuideFeedbackConfigurationState_t GuideFeedbackState
        {
            get { return _GuideFeedbackState; }
            set
            {
                _GuideFeedbackState = value;
                OnPropertyChanged("GuideFeedbackState");
            }
        }

        /// <summary>
        /// These limit strings are plain auto-properties that raise no PropertyChanged themselves,
        /// which is why the constructor raises it by hand after each default. LowerLimit, Target
        /// and UpperLimit are parsed once by StartSmartGuide; Min and Max are parsed again on every
        /// SendData tick.
        /// </summary>
        public string WorkAngleLowerLimit { get; set; }
        public string WorkAngleTarget { get; set; }
        public string WorkAngleUpperLimit { get; set; }

        /// <summary>
        /// Min and Max bound the simulated sweep only; they are not sent to the gun as limits.
        /// </summary>
        public string WorkAngleMax { get; set; }
        public string WorkAngleMin { get; set; }

        public string TravelAngleLowerLimit { get; set; }
        public string TravelAngleTarget { get; set; }
        public string TravelAngleUpperLimit { get; set; }

        public string TravelAngleMax { get; set; }
        public string TravelAngleMin { get; set; }

        /// <summary>
        /// Proximity and CTWD strings are decimals that are multiplied by 100 before being sent, so
        /// "0.5" becomes 50.
        /// </summary>
        public string ProximityLowerLimit { get; set; }
        public string ProximityTarget { get; set; }
        public string ProximityUpperLimit { get; set; }

        public string ProximityMax { get; set; }
        public string ProximityMin { get; set; }

        public string CTWDLowerLimit { get; set; }
        public string CTWDTarget { get; set; }
        public string CTWDUpperLimit { get; set; }

        public string CTWDMax { get; set; }
        public string CTWDMin { get; set; }

        /// <summary>
        /// Travel speed strings are multiplied by 10 before being sent, so "20" becomes 200.
        /// </summary>
        public string TravelSpeedLowerLimit { get; set; }
        public string TravelSpeedTarget { get; set; }
        public string TravelSpeedUpperLimit { get; set; }

        public string TravelSpeedMax { get; set; }
        public string TravelSpeedMin { get; set; }

        /// <summary>
        /// Parsed with Convert.ToInt16 on every tick, so it must hold a whole number.
        /// </summary>
        public string OrientationAngle { get; set; }

        /// <summary>
        /// Only CancelUpgrade uses this instance.
        /// </summary>
        FirmwareUpgrader firmwareUpgrader = new FirmwareUpgrader();
        private string _upgradeInfo = "";
        public string upgradeInfo
        {
            get { return _upgradeInfo; }
            set
            {
                _upgradeInfo = value;
                OnPropertyChanged("upgradeInfo");
            }
        }

        /// <summary>
        /// Current simulated value in the units sent to the gun; it starts at 0, so the first
        /// SendData tick clamps it up to WorkAngleMin.
        /// </summary>
        private short WorkAngle
        {
            get;
            set;
        }

        /// <summary>
        /// Sweep direction for WorkAngle; it is flipped only when the value is clamped at Min or
        /// Max.
        /// </summary>
        private Boolean isWorkAngleIncrementing
        {
            get;
            set;
        }

        private short TravelAngle
        {
            get;
            set;
        }

        private Boolean isTravelAngleIncrementing
        {
            get;
            set;
        }

        /// <summary>
        /// Held in hundredths, so one step is 0.01 of the displayed proximity.
        /// </summary>
        private short Proximity
        {
            get;
            set;
        }

        private Boolean isProximityIncrementing
        {
            get;
            set;
        }

        /// <summary>
        /// Held in hundredths, like Proximity.
        /// </summary>
        private short CTWD
        {
            get;
            set;
        }

        private Boolean isCTWDIncrementing
        {
            get;
            set;
        }

        /// <summary>
        /// Held in tenths, so one step is 0.1 of the displayed travel speed.
        /// </summary>
        private short TravelSpeed
        {
            get;
            set;
        }

        private Boolean isTravelSpeedIncrementing
        {
            get;
            set;
        }

        /// <summary>
        /// Passed unchanged to the gun with every SendData tick, together with IsNearJoint and
        /// IsRightToLeft.
        /// </summary>
        public bool IsTracking
        {
            get;
            set;
        }

        public bool IsNearJoint
        {
            get;
            set;
        }

        public bool IsRightToLeft
        {
            get;
            set;
        }

        private bool _isTriggerPressed;
        /// <summary>
        /// Path used by device events; it raises the notification for triggerState, the string view
        /// of this flag.
        /// </summary>
        public void setIsTriggerPressed(bool value)
        {
            _isTriggerPressed = value;
            OnPropertyChanged("triggerState");
        }
        public string triggerState
        {
            get
            {
                if (_isTriggerPressed)
                {
                    return "Pulled";
                }
                else
                {
                    return "Released";
                }
            }
            // Any string other than "Pulled", including null, counts as released.
            set
            {
                if (value == "Pulled")
                {
                    _isTriggerPressed = true;
                }
                else
                {
                    _isTriggerPressed = false;
                }
                OnPropertyChanged("triggerState");
            }
        }

        private OperatingMode_t _operatingMode;
        /// <summary>
        /// Path used by device events and by the Connected handler; the UI sees the string view in
        /// operatingMode.
        /// </summary>
        public void setOperatingMode(OperatingMode_t value)
        {
            _operatingMode = value;
            OnPropertyChanged("operatingMode");
        }
        public string operatingMode
        {
            get
            {
                if (_operatingMode == OperatingMode_t.OPERATING_MODE_LIVE_ARC)
                {
                    return "Live Arc";
                }
                else
                {
                    return "Sim";
                }
            }
            // Any string other than "Live Arc" selects simulation mode.
            set
            {
                if (value == "Live Arc")
                {
                    _operatingMode = OperatingMode_t.OPERATING_MODE_LIVE_ARC;
                }
                else
                {
                    _operatingMode = OperatingMode_t.OPERATING_MODE_SIM;
                }
                OnPropertyChanged("operatingMode");
            }
        }

        private string _accelerometerX;
        public string accelerometerX
        {
            get { return _accelerometerX; }
            set
            {
                _accelerometerX = value;
                OnPropertyChanged("accelerometerX");
            }
        }

        private string _accelerometerY;
        public string accelerometerY
        {
            get { return _accelerometerY; }
            set
            {
                _accelerometerY = value;
                OnPropertyChanged("accelerometerY");
            }
        }

        private string _accelerometerZ;
        public string accelerometerZ
        {
            get { return _accelerometerZ; }
            set
            {
                _accelerometerZ = value;
                OnPropertyChanged("accelerometerZ");
            }
        }

        private string _boardTemp;
        public string boardTemp
        {
            get { return _boardTemp; }
            set
            {
                _boardTemp = value;
                OnPropertyChanged("boardTemp");
            }
        }

        private SmartGuideParameterName_t _activeSmartGuideParameter;
        /// <summary>
        /// Path used by device events; it raises the notification for the string view below.
        /// </summary>
        public void setActiveSmartGuideParameter(SmartGuideParameterName_t value)
        {
            _activeSmartGuideParameter = value;
            OnPropertyChanged("activeSmartGuideParameter");
        }
        public string activeSmartGuideParameter
        {
            get
            {
                return _activeSmartGuideParameter.ToString();
            }
            // Enum.Parse accepts a member name or a numeric string; an unknown name or null raises
            // an ArgumentException subtype, which keeps the old value, and PropertyChanged is
            // still raised so a bound control reads back the value in use.
            set
            {
                try
                {
                    SmartGuideParameterName_t enumResult = (SmartGuideParameterName_t)(Enum.Parse(typeof(SmartGuideParameterName_t), value));
                    _activeSmartGuideParameter = enumResult;
                }
                catch (System.ArgumentException e)
                { /* do nothing - leave as previous value */  }
                OnPropertyChanged("activeSmartGuideParameter");
            }
        }

        private FeedbackStatus_t _hapticFeedbackState;
        /// <summary>
        /// Every status change also stamps hapticFeedbackTime, e.g. "14:03:07:250" with
        /// milliseconds after the last colon.
        /// </summary>
        public void setHapticFeedbackState(FeedbackStatus_t value)
        {
            _hapticFeedbackState = value;
            OnPropertyChanged("hapticFeedbackState");
            hapticFeedbackTime = DateTime.Now.ToString("HH:mm:ss:fff");
        }
        public string hapticFeedbackState
        {
            get
            {
                return _hapticFeedbackState.ToString();
            }
            // Same parsing rules as activeSmartGuideParameter; the timestamp is refreshed even
            // when the string could not be parsed.
            set
            {
                try
                {
                    FeedbackStatus_t enumResult = (FeedbackStatus_t)(Enum.Parse(typeof(FeedbackStatus_t), value));
                    _hapticFeedbackState = enumResult;
                }
                catch (System.ArgumentException e)
                { /* do nothing - leave as previous value */  }
                OnPropertyChanged("hapticFeedbackState");
                hapticFeedbackTime = DateTime.Now.ToString("HH:mm:ss:fff");
            }
        }

        private string _hapticFeedbackTime;
        public string hapticFeedbackTime
        {
            get
            {
                return _hapticFeedbackTime;
            }
            set
            {
                try
                {
                    _hapticFeedbackTime = value;
                }
                catch (System.ArgumentException e)
                { /* do nothing - leave as previous value */  }
                OnPropertyChanged("hapticFeedbackTime");
            }
        }

        private Boolean _isScreenCovered;
        /// <summary>
        /// Path used by the ScreenCovered and ScreenExposed events.
        /// </summary>
        public void setIsScreenCovered(Boolean isCovered)
        {
            _isScreenCovered = isCovered;
            OnPropertyChanged("screenCoverStatus");
        }
        public string screenCoverStatus
        {
            get
            {
                if (_isScreenCovered)
                {
                    return "Screen Covered";
                }
                else
                {
                    return "Screen Exposed";
                }
            }
            // Any string other than "Screen Covered" counts as exposed.
            set
            {
                if (value == "Screen Covered")
                {
                    _isScreenCovered = true;
                }
                else
                {
                    _isScreenCovered = false;
                }
                OnPropertyChanged("screenCoverStatus");
            }
        }

        private Boolean _isPowerButtonPressed;
        /// <summary>
        /// Path used by the power button events.
        /// </summary>
        public void setIsPowerButtonPressed(Boolean isPowerButtonPressed)
        {
            _isPowerButtonPressed = isPowerButtonPressed;
            OnPropertyChanged("powerButtonPressedStatus");
        }
        public string powerButtonPressedStatus
        {
            get
            {
                if (_isPowerButtonPressed)
                {
                    return "Pressed";
                }
                else
                {
                    return "Released";
                }
            }
            // Any string other than "Pressed" counts as released.
            set
            {
                if (value == "Pressed")
                {
                    _isPowerButtonPressed = true;
                }
                else
                {
                    _isPowerButtonPressed = false;
                }
                OnPropertyChanged("powerButtonPressedStatus");
            }
        }

        /// <summary>
        /// TimeSpan's default format gives hours, minutes, seconds and seven fractional digits,
        /// e.g. "14:03:07.2501234".
        /// </summary>
        public void SetLastDisconnectedWorkClampTime()
        {
            lastDisconnectedWorkClampTime = DateTime.Now.TimeOfDay.ToString();
        }

        private string _lastDisconnectedWorkClampTime;
        public string lastDisconnectedWorkClampTime
        {
            get
            {
                return _lastDisconnectedWorkClampTime;
            }
            set
            {
                _lastDisconnectedWorkClampTime = value;
                OnPropertyChanged("lastDisconnectedWorkClampTime");
            }
        }

        private string _assertInfo;
        /// <summary>
        /// Shared message slot written by library assert failures, failed connection status events,
        /// and by StartTest and StopTest.
        /// </summary>
        public string assertInfo
        {
            get
            {
                return _assertInfo;
            }
            set
            {
                _assertInfo = value;
                OnPropertyChanged("assertInfo");
            }
        }

        private string _leftButtonState;
        /// <summary>
        /// An empty string means no press or release has arrived since enableSoftButtonUpdates last
        /// reset it.
        /// </summary>
        public string leftButtonState
        {
            get
            {
                return _leftButtonState;
            }
            set
            {
                _leftButtonState = value;
                OnPropertyChanged("leftButtonState");
            }
        }

        private string _rightButtonState;
        public string rightButtonState
        {
            get
            {
                return _rightButtonState;
            }
            set
            {
                _rightButtonState = value;
                OnPropertyChanged("rightButtonState");
            }
        }

        /// <summary>
        /// Gates both the sound and the status file line on trigger pull; the trigger state itself
        /// is updated either way.
        /// </summary>
        public bool PlayToneOnTriggerPull { get; set; }       

        /// <summary>
        /// Loads the library before anything else because every subscription and call below goes
        /// through it; the handlers are attached before any connection is made, so no early event
        /// is missed.
        /// </summary>
        public SerialTest()
        {
            SmartGunCommunicationsLibrary.Initialize(AppDomain.CurrentDomain.BaseDirectory + "Quadavex.LiveArc\\AppReferences\\SmartGun\\SmartGunCommunicationsLibraryOLD.dll");

            // The sound and the log line depend on PlayToneOnTriggerPull, but setIsTriggerPressed
            // runs on every pull.
            SmartGunCommunicationsLibrary.TriggerPulled += () =>
            {
                if (PlayToneOnTriggerPull)
                {
                    SoundManager.Instance.Play("\\Windows Ding.wav");

                    // If logging SmartGun timing and status, log trigger pull 
                    lock (ConnectionFileLockingVar)
                    {
                        if (statusFile != null)
                        {
                            // Each status line is the event name, the date as MM/dd/yyyy and the
                            // time of day, separated by commas.
                            statusFile.WriteLine("Trigger Pulled, " + DateTime.Now.Date.ToString("MM/dd/yyyy") + ", " + DateTime.Now.TimeOfDay.ToString());
                            statusFile.Flush();
                        }
                    }
                }
                setIsTriggerPressed(true);
            };
            SmartGunCommunicationsLibrary.TriggerReleased += () =>
            {
                setIsTriggerPressed(false);
            };
            // Both a short and a long press count as pressed, and every other action as released;
            // any button id other than the left one updates the right button state.
            SmartGunCommunicationsLibrary.SoftButtonAction += (SoftButtonID_t id, SoftButtonAction_t action) =>
            {
                String state;
                if((action == SoftButtonAction_t.SOFT_BUTTON_LONG_PRESS) ||
                    (action == SoftButtonAction_t.SOFT_BUTTON_PRESS))
                {
                    state = "Pressed";
                }
                else
                {
                    state = "Released";
                }
                if(id == SoftButtonID_t.SOFT_BUTTON_LEFT)
                {
                    leftButtonState = state;
                }
                else
                {
                    rightButtonState = state;
                }
            };
            SmartGunCommunicationsLibrary.ScreenCovered += () =>
            {
                setIsScreenCovered(true);
            };
            SmartGunCommunicationsLibrary.ScreenExposed += () =>
            {
                setIsScreenCovered(false);
            };
            SmartGunCommunicationsLibrary.PowerButtonPressed += () =>
            {
                setIsPowerButtonPressed(true);
            };
            SmartGunCommunicationsLibrary.PowerButtonReleased += () =>
            {
                setIsPowerButtonPressed(false);
            };
            SmartGunCommunicationsLibrary.EnteredLiveArcMode += () =>
            {
                setOperatingMode(OperatingMode_t.OPERATING_MODE_LIVE_ARC);
            };
            SmartGunCommunicationsLibrary.EnteredSimMode += () =>
            {
                setOperatingMode(OperatingMode_t.OPERATING_MODE_SIM);
            };
            SmartGunCommunicationsLibrary.UpdatedSmartGuideActiveParameter += (SmartGuideParameterName_t activeParameterName) =>
            {
                setActiveSmartGuideParameter(activeParameterName);
            };
            SmartGunCommunicationsLibrary.UpdatedHapticFeedbackStatus += (FeedbackStatus_t status) =>
            {
                setHapticFeedbackState(status);
            };
            SmartGunCommunicationsLibrary.GroundWireDisconnect += () =>
            {
                SetLastDisconnectedWorkClampTime();
            };
            SmartGunCommunicationsLibrary.AssertFailure += (uint line, String file) =>
            {
                assertInfo = line.ToString() + " - " + file;
            };
            // For LIVEARC_MIG the raw step byte is shown as its MIGWorkflowSteps name, followed by
            // the action and the time of day; any other workflow throws before workflowAction is
            // assigned.
            SmartGunCommunicationsLibrary.NewWorkflowStepAction += (Workflows workflow, byte step, WorkflowStepActions action) =>
            {
                String display = workflow.ToString();
                if(workflow == Workflows.LIVEARC_MIG)
                {
                    display += " " + (MIGWorkflowSteps)step + " " + action.ToString();
                }
                else
                {
                    throw new Exception("Invalid workflow - not yet implemented");
                }
                display += " " + DateTime.Now.TimeOfDay.ToString();
                workflowAction = display;
            };
           
            // The log gets each axis truncated toward zero while the UI gets it rounded, so x =
            // 12.7 is logged as "12" and shown as "13".
            SmartGunCommunicationsLibrary.NewAccelerometerData += (float x, float y, float z) =>
            {
                lock (LockingVar)
                {
                    if (file != null)
                    {
                        file.WriteLine(((int)x).ToString() + ", " + ((int)y).ToString() + ", " + ((int)z).ToString());
                    }
                }
                accelerometerX = x.ToString("0");
                accelerometerY = y.ToString("0");
                accelerometerZ = z.ToString("0");
            };
            // The char is widened to its numeric code, so a char with value 35 shows as "35".
            SmartGunCommunicationsLibrary.NewBoardTempReading += (char temperature) =>
            {
                int temperatureConvertedToInt = temperature;
                boardTemp = temperatureConvertedToInt.ToString("0");
            };
            // WeldVoltage and WeldCurrent are assigned first because the summary string below
            // reads them back; both use two decimals, e.g. 21.456 becomes "21.46".
            SmartGunCommunicationsLibrary.NewArcCharacteristicsData += (float weldVoltage, float weldCurrent, uint timestamp_ms) =>
            {
                WeldVoltage = weldVoltage.ToString("0.00");
                WeldCurrent = weldCurrent.ToString("0.00");
                arcCharacteristicsData = "Arc Characterstics: " + WeldVoltage + "V   -  " + WeldCurrent + "A - " + timestamp_ms.ToString();
            };
            // Only non-OK statuses are reported; an OK status leaves any earlier message in
            // assertInfo.
            SmartGunCommunicationsLibrary.ConnectionStatus += (SmartGunCommunicationsLibraryStatus_t status) =>
            {
                if (status != SmartGunCommunicationsLibraryStatus_t.SGCL_STATUS_OK)
                {
                    assertInfo = "Connection Failure!!! Status = " + status.ToString();
                }
            };
            SmartGunCommunicationsLibrary.Disconnected += () =>
            {
                connectionStatus = "Disconnected";
                // If logging SmartGun timing and status, log connection 
                lock (ConnectionFileLockingVar)
                {
                    if (statusFile != null)
                    {
                        statusFile.WriteLine("Disconnected, " + DateTime.Now.Date.ToString("MM/dd/yyyy") + ", " + DateTime.Now.TimeOfDay.ToString());
                        statusFile.Flush();
                    }
                }
            };
            // The device is queried only when it is running the application image; otherwise only
            // connectionStatus and the log line change.
            SmartGunCommunicationsLibrary.Connected += () =>
            {
                connectionStatus = "Connected";
                if (readImageType() == FirmwareImageType_t.FIRMWARE_APPLICATION_IMAGE)
                {
                    // Connected to valid application - update the control states to match the connected device
                    setIsTriggerPressed(readTriggerState() == TriggerStatus_t.TRIGGER_STATUS_PULLED);
                    setOperatingMode(readOperatingMode());
                    setActiveSmartGuideParameter(readActiveSmartGuideParameter());

                    uint firmwareVersionNumber = readFirmwareVersionNumber();
                    // A number above 1000000000 has that amount removed before the comparison, so
                    // 1000018700 becomes 18700, which passes the check and reads the guide
                    // feedback state; 18691 or below skips that read.
                    if (firmwareVersionNumber > 1000000000u) { firmwareVersionNumber -= 1000000000u; }
                    if (firmwareVersionNumber > 18691u)
                    {
                        GuideFeedbackState = readGuideFeedbackConfigurationState();
                    }
                }

                // If logging SmartGun timing and status, log connection 
                lock (ConnectionFileLockingVar)
                {
                    if (statusFile != null)
                    {
                        statusFile.WriteLine("Connected, " + DateTime.Now.Date.ToString("MM/dd/yyyy") + ", " + DateTime.Now.TimeOfDay.ToString());
                        statusFile.Flush();
                    }
                }
            };

            // Default limits nest as LowerLimit, Min, Target, Max, UpperLimit for work angle (30,
            // 40, 45, 50, 60), travel angle and travel speed, so those sweeps stay inside the
            // limits; the proximity sweep (0.05 to 0.90) and CTWD Min (0.20) reach past their
            // limits.
            connectionStatus = "Disconnected";
            WorkAngleUpperLimit = "60";
            OnPropertyChanged("WorkAngleUpperLimit");
            WorkAngleTarget = "45";
            OnPropertyChanged("WorkAngleTarget");
            WorkAngleLowerLimit = "30";
            OnPropertyChanged("WorkAngleLowerLimit");
            WorkAngleMax = "50";
            OnPropertyChanged("WorkAngleMax");
            WorkAngleMin = "40";
            OnPropertyChanged("WorkAngleMin");

            TravelAngleUpperLimit = "30";
            OnPropertyChanged("TravelAngleUpperLimit");
            TravelAngleTarget = "15";
            OnPropertyChanged("TravelAngleTarget");
            TravelAngleLowerLimit = "0";
            OnPropertyChanged("TravelAngleLowerLimit");
            TravelAngleMax = "20";
            OnPropertyChanged("TravelAngleMax");
            TravelAngleMin = "10";
            OnPropertyChanged("TravelAngleMin");

            ProximityUpperLimit = "0.75";
            OnPropertyChanged("ProximityUpperLimit");
            ProximityTarget = "0.5";
            OnPropertyChanged("ProximityTarget");
            ProximityLowerLimit = "0.25";
            OnPropertyChanged("ProximityLowerLimit");
            ProximityMax = "0.90";
            OnPropertyChanged("ProximityMax");
            ProximityMin = "0.05";
            OnPropertyChanged("ProximityMin");     

            CTWDUpperLimit = "0.75";
            OnPropertyChanged("CTWDUpperLimit");
            CTWDTarget = "0.5";
            OnPropertyChanged("CTWDTarget");
            CTWDLowerLimit = "0.25";
            OnPropertyChanged("CTWDLowerLimit");
            CTWDMax = "0.70";
            OnPropertyChanged("CTWDMax");
            CTWDMin = "0.20";
            OnPropertyChanged("CTWDMin");

            TravelSpeedUpperLimit = "30";
            OnPropertyChanged("TravelSpeedUpperLimit");
            TravelSpeedTarget = "20";
            OnPropertyChanged("TravelSpeedTarget");
            TravelSpeedLowerLimit = "10";
            OnPropertyChanged("TravelSpeedLowerLimit");
            TravelSpeedMax = "25";
            OnPropertyChanged("TravelSpeedMax");
            TravelSpeedMin = "15";
            OnPropertyChanged("TravelSpeedMin");

            OrientationAngle = "0";
            OnPropertyChanged("OrientationAngle");

            // "N/A" stands until the first reading arrives, and is restored when the matching
            // updates are disabled.
            accelerometerX = "N/A";
            accelerometerY = "N/A";
            accelerometerZ = "N/A";
            boardTemp = "N/A";
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// With no subscriber the notification is simply skipped.
        /// </summary>
        void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Clearing first means only events that arrive after this call are shown.
        /// </summary>
        public void enableSoftButtonUpdates(Boolean areSoftButtonUpdatesEnabled)
        {
            /* reset the states to prevent getting stale data in the UI */
            rightButtonState = "";
            leftButtonState = "";
            SmartGunCommunicationsLibrary.enableSoftButtonUpdates(areSoftButtonUpdatesEnabled);
        }

        /// <summary>
        /// The library call comes first; the placeholders are set only when disabling, so enabling
        /// keeps the last values until new data arrives.
        /// </summary>
        public void SendEnableAccelerometerUpdates(Boolean areAccelerometerUpdatesEnabled)
        {
            SmartGunCommunicationsLibrary.enableAccelerometerUpdates(areAccelerometerUpdatesEnabled);
            if (!areAccelerometerUpdatesEnabled)
            {
                /* reset the accelerometer values since the data is not being written anymore */
                accelerometerX = "N/A";
                accelerometerY = "N/A";
                accelerometerZ = "N/A";
            }
        }

        public void SendEnableTempUpdates(Boolean areTempUpdatesEnabled)
        {
            SmartGunCommunicationsLibrary.enableTempUpdates(areTempUpdatesEnabled);
            if (!areTempUpdatesEnabled)
            {
                /* reset the temperature since the data is not being written anymore */
                boardTemp = "N/A";
            }
        }

        public void StartTest()
        {
            // A failed connect is reported in assertInfo, while a successful one clears any
            // earlier message.
            SmartGunCommunicationsLibraryStatus_t status = SmartGunCommunicationsLibrary.Connect();
            if (status != SmartGunCommunicationsLibraryStatus_t.SGCL_STATUS_OK)
            {
                assertInfo = "Connect Failure!!! Status = " + status.ToString();
            }
            else
            {
                assertInfo = "";
            }

            // These reads run whatever the connect status was, and they write the backing fields
            // directly, so no PropertyChanged is raised for them here.
            _isScreenCovered = SmartGunCommunicationsLibrary.readIsScreenProtectorClosedStatus();
            _isPowerButtonPressed = SmartGunCommunicationsLibrary.readIsPowerButtonPressedStatus();
        }

        public void StopTest()
        {
            // The sweep is stopped before Disconnect so the timer no longer sends updates once the
            // connection is closed.
            connectionStatus = "Disconnected";
            if (_testTimer != null)
            {
                StopSmartGuide();
            }
            // A failed disconnect is appended to the existing assertInfo rather than replacing it.
            SmartGunCommunicationsLibraryStatus_t status = SmartGunCommunicationsLibrary.Disconnect();
            if (status != SmartGunCommunicationsLibraryStatus_t.SGCL_STATUS_OK)
            {
                assertInfo = assertInfo + " - !!DISCONNECT FAILED!!";
            }

            if (file != null)
            {
                file.Close();
            }
            if (statusFile != null)
            {
                statusFile.Close();
            }
        }

        /// <summary>
        /// When true, no timer is created and StopSmartGuide does nothing, so any SendData call is
        /// left to the caller.
        /// </summary>
        private bool _onlyOnce;
        /// <summary>
        /// Converts the three limit sets from strings into the gun's fixed point units and sends
        /// them in one call before any sweep update. Angles must be whole numbers for
        /// Convert.ToInt16, while the other values are parsed as doubles, scaled, then cast to
        /// short, which drops the fraction, so "0.5" proximity becomes 50 and "20" travel speed
        /// becomes 200.
        /// </summary>
        public void StartSmartGuide(bool onlyOnce)
        {
            _onlyOnce = onlyOnce;

            SmartGuideParameters_t paramMinimumValues;
            paramMinimumValues.aim_x100 = (short)(Convert.ToDouble(ProximityLowerLimit) * 100);
            paramMinimumValues.CTWD_x100 = (short)(Convert.ToDouble(CTWDLowerLimit) * 100);
            paramMinimumValues.travelAngle = Convert.ToInt16(TravelAngleLowerLimit);
            paramMinimumValues.workAngle = Convert.ToInt16(WorkAngleLowerLimit);
            paramMinimumValues.travelSpeed_x10 = (short)(Convert.ToDouble(TravelSpeedLowerLimit) * 10);

            SmartGuideParameters_t paramTargetValues; 
            paramTargetValues.aim_x100 = (short)(Convert.ToDouble(ProximityTarget) * 100);
            paramTargetValues.CTWD_x100 = (short)(Convert.ToDouble(CTWDTarget) * 100);
            paramTargetValues.travelAngle = Convert.ToInt16(TravelAngleTarget);
            paramTargetValues.workAngle = Convert.ToInt16(WorkAngleTarget);
            paramTargetValues.travelSpeed_x10 = (short)(Convert.ToDouble(TravelSpeedTarget) * 10);

            SmartGuideParameters_t paramMaximumValues;
            paramMaximumValues.aim_x100 = (short)(Convert.ToDouble(ProximityUpperLimit) * 100);
            paramMaximumValues.CTWD_x100 = (short)(Convert.ToDouble(CTWDUpperLimit) * 100);
            paramMaximumValues.travelAngle = Convert.ToInt16(TravelAngleUpperLimit);
            paramMaximumValues.workAngle = Convert.ToInt16(WorkAngleUpperLimit);
            paramMaximumValues.travelSpeed_x10 = (short)(Convert.ToDouble(TravelSpeedUpperLimit) * 10);

            // The minimum, target and maximum sets are sent together, so every field of all three
            // must parse before anything reaches the gun.
            SmartGunCommunicationsLibrary.sendSmartGuideParameterLimitsUpdate(paramMinimumValues, paramTargetValues, paramMaximumValues);
            
            _tcb = new TimerCallback(ReadSendData);
            if (!_onlyOnce)
            {
                // The first tick comes 30 ms after start and then every 30 ms on a thread pool
                // thread, about 33 updates per second.
                _testTimer = new Timer(_tcb, null, 30, 30);  // 30ms send period
            }
        }

        /// <summary>
        /// Must follow a StartSmartGuide call with onlyOnce false, since it disposes the timer that
        /// call created.
        /// </summary>
        public void StopSmartGuide()
        {
            if (!_onlyOnce)
            {
                _testTimer.Dispose();
                _testTimer = null;
            }
        }

        /// <summary>
        /// Adapter with the TimerCallback signature; the state argument is ignored.
        /// </summary>
        public void ReadSendData(object stateInfo)
        {
            SendData();
        }

        /// <summary>
        /// Sends the simulated readings to the gun, then advances each one step along a
        /// back-and-forth sweep between its Min and Max strings. The bounds are re-parsed on every
        /// tick, so edits in the UI apply on the next tick. Proximity and CTWD are in hundredths and travel speed in tenths, so one step
        /// is 0.01 or 0.1 of the displayed unit.
        /// </summary>
        public void SendData()
        {
            // Tracing work angle with the defaults: from 0 the first tick clamps to 40 and sends
            // 40, then the step makes 41; the ticks send 40 to 50, then 51 is clamped back to 50
            // and sent again with the direction reversed. Each end is therefore sent twice, and a
            // full cycle is 22 ticks, about 660 ms at the 30 ms period.
            try
            {
                if (WorkAngle < Convert.ToInt16(WorkAngleMin))
                {
                    WorkAngle = Convert.ToInt16(WorkAngleMin);
                    isWorkAngleIncrementing = true;
                }
                else if (WorkAngle > Convert.ToInt16(WorkAngleMax))
                {
                    WorkAngle = Convert.ToInt16(WorkAngleMax);
                    isWorkAngleIncrementing = false;
                }

                if (TravelAngle < Convert.ToInt16(TravelAngleMin))
                {
                    TravelAngle = Convert.ToInt16(TravelAngleMin);
                    isTravelAngleIncrementing = true;
                }
                else if (TravelAngle > Convert.ToInt16(TravelAngleMax))
                {
                    TravelAngle = Convert.ToInt16(TravelAngleMax);
                    isTravelAngleIncrementing = false;
                }

                // Min and Max are scaled the same way as in StartSmartGuide, so the default
                // proximity range 0.05 to 0.90 becomes 5 to 90 hundredths, a cycle of 172 ticks or
                // about 5.2 s.
                if (Proximity < (short)(Convert.ToDouble(ProximityMin) * 100))
                {
                    Proximity = (short)(Convert.ToDouble(ProximityMin) * 100);
                    isProximityIncrementing = true;
                }
                else if (Proximity > (short)(Convert.ToDouble(ProximityMax) * 100))
                {
                    Proximity = (short)(Convert.ToDouble(ProximityMax) * 100);
                    isProximityIncrementing = false;
                }

                if (CTWD < (short)(Convert.ToDouble(CTWDMin) * 100))
                {
                    CTWD = (short)(Convert.ToDouble(CTWDMin) * 100);
                    isCTWDIncrementing = true;
                }
                else if (CTWD > (short)(Convert.ToDouble(CTWDMax) * 100))
                {
                    CTWD = (short)(Convert.ToDouble(CTWDMax) * 100);
                    isCTWDIncrementing = false;
                }

                if (TravelSpeed < (short)(Convert.ToDouble(TravelSpeedMin) * 10))
                {
                    TravelSpeed = (short)(Convert.ToDouble(TravelSpeedMin) * 10);
                    isTravelSpeedIncrementing = true;
                }
                else if (TravelSpeed > (short)(Convert.ToDouble(TravelSpeedMax) * 10))
                {
                    TravelSpeed = (short)(Convert.ToDouble(TravelSpeedMax) * 10);
                    isTravelSpeedIncrementing = false;
                }

                // The clamped values are sent to the gun before the step below, so the step only
                // affects the next tick.
                SmartGuideParameters_t parameters;
                parameters.aim_x100 = Proximity;
                parameters.CTWD_x100 = CTWD;
                parameters.travelAngle = TravelAngle;
                parameters.workAngle = WorkAngle;
                parameters.travelSpeed_x10 = TravelSpeed;
                // OrientationAngle is parsed anew on each tick, so a UI edit takes effect on the
                // next update.
                SmartGunCommunicationsLibrary.sendSmartGuideUpdate(parameters, Convert.ToInt16(OrientationAngle), IsTracking, IsNearJoint, IsRightToLeft, false, false, false);

                if (isWorkAngleIncrementing)
                {
                    WorkAngle += 1;  
                }
                else //decrementing
                {
                    WorkAngle -= 1;  
                }

                if (isTravelAngleIncrementing)
                {
                    TravelAngle += 1;  
                }
                else //decrementing
                {
                    TravelAngle -= 1; 
                }

                if (isProximityIncrementing)
                {
                    Proximity += 1;  
                }
                else //decrementing
                {
                    Proximity -= 1; 
                }

                if (isCTWDIncrementing)
                {
                    CTWD += 1;  
                }
                else //decrementing
                {
                    CTWD -= 1; 
                }

                if (isTravelSpeedIncrementing)
                {
                    TravelSpeed += 1;  
                }
                else //decrementing
                {
                    TravelSpeed -= 1; 
                }
            }
            catch (InvalidOperationException ex)
            {
            }
        }

        public void UpdateIRLEDState()
        {
            SmartGunCommunicationsLibrary.setIRLEDState(IRLEDState);
        }

        public void UpdateIRLEDState(IRLEDState_t state)
        {
            SmartGunCommunicationsLibrary.setIRLEDState(state);
        }

        public void UpdateActiveScreen(ScreenID_t ID)
        {
            SmartGunCommunicationsLibrary.setActiveScreen(ID);
        }

        public void ToggleScreenCoverState()
        {
            SmartGunCommunicationsLibrary.debugToggleScreenCoverState();
        }
        public void TogglePowerButtonPressedState()
        {
            SmartGunCommunicationsLibrary.debugTogglePowerButtonPressedState();
        }

        public void ToggleGroundWireCurrentSensedState()
        {
            SmartGunCommunicationsLibrary.debugToggleGroundWireCurrentSensedState();
        }

        public void EnableArcCharacteristics(Boolean isEnabled)
        {
            SmartGunCommunicationsLibrary.sendArcCharacteristicsEnableUpdate(isEnabled);
        }

        public void SendPCWeldDisable(Boolean isWeldingDisabled)
        {
            SmartGunCommunicationsLibrary.sendPCWeldDisable(isWeldingDisabled);
        }

        /// <summary>
        /// The flag sent with the score is true at 80 and above, so 80 gives true and 79 gives
        /// false.
        /// </summary>
        public void sendComputedScore(Byte score)
        {
            SmartGunCommunicationsLibrary.sendScoreCalculated(score, score >= 80);
        }

        public void selectSimMode()
        {
            SmartGunCommunicationsLibrary.selectSimulationOperatingMode();
        }

        public void sendWorkClampDetectTime(UInt16 workClampDetectTime)
        {
            SmartGunCommunicationsLibrary.sendWorkClampDetectTime(workClampDetectTime);
        }




        /// <summary>
        /// The step enum is cast to its byte value for the wire; a workflow other than LIVEARC_MIG
        /// throws before anything is sent.
        /// </summary>
        public void UpdateActiveWorkflowStep()
        {
            Byte numericWorkflowStep = 0;

            if(Workflow == Workflows.LIVEARC_MIG)
            {
                numericWorkflowStep = (Byte)FlatWorkflowStep;
            }
            else
            {
                throw new Exception("Invalid workflow - not yet implemented");
            }
            
            SmartGunCommunicationsLibrary.sendWorkflowStepUpdate(Workflow, numericWorkflowStep);
        }

        /// <summary>
        /// Sends the backing field, which is the value the GuideFeedbackState property returns.
        /// </summary>
        public void UpdateGuideFeedbackState()
        {
            SmartGunCommunicationsLibrary.setGuideFeedbackConfigurationState(_GuideFeedbackState);
        }

        /// <summary>
        /// Returns the raw number read from the gun behind a fixed label, without the adjustment
        /// the Connected handler applies before its version check.
        /// </summary>
        public string ReadFirmwareVersionInfo()
        {
            string returnVal = "Perforce Version: " + SmartGunCommunicationsLibrary.readFirmwareVersionNumber().ToString();
            return returnVal;
        }

        public void ResetSmartGun()
        {
            SmartGunCommunicationsLibrary.resetSmartGun();
        }

        /// <summary>
        /// Pass-through that fills the four out values straight from the library.
        /// </summary>
        public void ReadArcCharacteristicsCalibration(out float weldCurrentCalibrationGain, out float weldCurrentCalibrationOffset, out float weldVoltageCalibrationGain, out float weldVoltageCalibrationOffset)
        {
            SmartGunCommunicationsLibrary.readArcCharacteristicsCalibration(out weldCurrentCalibrationGain, out weldCurrentCalibrationOffset, out weldVoltageCalibrationGain, out weldVoltageCalibrationOffset);
        }

        public void setArcCharacteristicsCalibration(float weldCurrentCalibrationGain, float weldCurrentCalibrationOffset, float weldVoltageCalibrationGain, float weldVoltageCalibrationOffset)
        {
            SmartGunCommunicationsLibrary.setArcCharacteristicsCalibration(weldCurrentCalibrationGain, weldCurrentCalibrationOffset, weldVoltageCalibrationGain, weldVoltageCalibrationOffset);
        }

        /// <summary>
        /// Pass-through read of the four vibration pattern ids and two timing values in
        /// milliseconds.
        /// </summary>
        public void readVibrationPatternConfiguration(out VIBRATION_PATTERN_ID GuideHighVibrationPattern, out VIBRATION_PATTERN_ID GuideLowVibrationPattern, out VIBRATION_PATTERN_ID ErrorVibrationPattern, out VIBRATION_PATTERN_ID ButtonPressVibrationPattern, out ushort hapticFeedbackOutOfRangeDetectPeriod_ms, out ushort hapticFeedbackMinimumPulsePeriod_ms)
        {
            SmartGunCommunicationsLibrary.readVibrationPatternConfiguration(out GuideHighVibrationPattern, out GuideLowVibrationPattern, out ErrorVibrationPattern, out ButtonPressVibrationPattern, out hapticFeedbackOutOfRangeDetectPeriod_ms, out hapticFeedbackMinimumPulsePeriod_ms);
        }

        public void setVibrationPatternConfiguration(VIBRATION_PATTERN_ID GuideHighVibrationPattern, VIBRATION_PATTERN_ID GuideLowVibrationPattern, VIBRATION_PATTERN_ID ErrorVibrationPattern, VIBRATION_PATTERN_ID ButtonPressVibrationPattern, ushort hapticFeedbackOutOfRangeDetectPeriod_ms, ushort hapticFeedbackMinimumPulsePeriod_ms)
        {
            SmartGunCommunicationsLibrary.setVibrationPatternConfiguration(GuideHighVibrationPattern, GuideLowVibrationPattern, ErrorVibrationPattern, ButtonPressVibrationPattern, hapticFeedbackOutOfRangeDetectPeriod_ms, hapticFeedbackMinimumPulsePeriod_ms);
        }

        public void UpgradeFirmware(bool isBootloaderUpgrade)
        {
        }

        public void CancelUpgrade()
        {
            firmwareUpgrader.cancel();
        }

        /// <summary>
        /// Static so it can be used as a delegate without an instance; the sender must be a
        /// SerialTest or the cast throws. An empty info gives just the status name, and any other
        /// info, including null, gives "status:info", where a null info leaves only the colon.
        /// </summary>
        public static void FirmwareUpgradeStatusUpdate(object sender, FirmwareUpgrader.FirmwareUpgradeStatus status, string info)
        {
            SerialTest me = (SerialTest)sender;
            if (info == "")
            {
                me.upgradeInfo = status.ToString();
            }
            else
            {
                me.upgradeInfo = status.ToString() + ":" + info;
            }
        }
    }
}
