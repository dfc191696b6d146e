/*
 * Connects a test screen to the stick router box manager. List selections and contactor checkboxes
 * are pushed to the box from their property setters, and device events are turned into status
 * text. On each activation the screen reads the firmware, hardware and application type through
 * the manager's FirmwareManager, and the current button history. It then subscribes to the
 * contactor and button events, and deactivation removes the same subscriptions. Short and long
 * presses of each button share one handler, and every button handler reloads the history from the
 * manager.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using CommonEventData.EventData;
using Quadavex.LiveArc.DevicesAPI;
using Quadavex.LiveArc.DevicesAPI.Utilities;
using SerialTestApplication.Utilities;

namespace SerialTestApplication.ViewModels
{
    /// <summary>
    /// Screen for the stick router box and its stinger: versions, operating mode, IR LEDs, status
    /// indicator, buzzes, contactor and buttons. Each choice in a list is sent to the box at once.
    /// </summary>
    public class SmartStingerViewModel : Screen, IScreenTabItem
    {
        /// <summary>
        /// Set in OnActivatedAsync and nowhere else in this class, so it shows what the box
        /// reported at the latest activation.
        /// </summary>
        private string _firmwareVersion;
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set
            {
                _firmwareVersion = value;
                NotifyOfPropertyChange(() => FirmwareVersion);
            }
        }

        private string _hardwareVersion;
        public string HardwareVersion
        {
            get { return _hardwareVersion; }
            set
            {
                _hardwareVersion = value;
                NotifyOfPropertyChange(() => HardwareVersion);
            }
        }

        private string _applicationType;
        public string ApplicationType
        {
            get { return _applicationType; }
            set
            {
                _applicationType = value;
                NotifyOfPropertyChange(() => ApplicationType);
            }
        }

        /// <summary>
        /// Items for the mode list. The setter below sends the mode on every set, including a set
        /// to the value already held, because it does not compare first.
        /// </summary>
        public IEnumerable<object> StickOperatingModes => EnumUtility.GetEnum<StickOperatingMode>();
        private StickOperatingMode _selectedStickOperatingMode;
        public StickOperatingMode SelectedStickOperatingMode
        {
            get { return _selectedStickOperatingMode; }
            set
            {
                _selectedStickOperatingMode = value;
                NotifyOfPropertyChange(() => SelectedStickOperatingMode);
                Devices.CommunicationManager.SmartStingerManager.SetStickOperatingMode(value);
            }
        }

        public IEnumerable<object> IRLEDStates => EnumUtility.GetEnum<IRLEDState_t>();
        private IRLEDState_t _selectedIRLEDState;
        public IRLEDState_t SelectedIRLEDState
        {
            get { return _selectedIRLEDState; }
            set
            {
                _selectedIRLEDState = value;
                NotifyOfPropertyChange(() => SelectedIRLEDState);
                // Same pattern as the operating mode: store, notify the view, then send to the
                // box.
                Devices.CommunicationManager.SmartStingerManager.SetIRLEDState(value);
            }
        }

        public IEnumerable<object> StatusIndicatorStates => EnumUtility.GetEnum<StatusIndicatorState_t>();
        private StatusIndicatorState_t _selectedStatusIndicatorState;
        public StatusIndicatorState_t SelectedStatusIndicatorState
        {
            get { return _selectedStatusIndicatorState; }
            set
            {
                _selectedStatusIndicatorState = value;
                NotifyOfPropertyChange(() => SelectedStatusIndicatorState);
                Devices.CommunicationManager.SmartStingerManager.SetStatusIndicatorState(value);
            }
        }

        /// <summary>
        /// Buzz types come from FeedbackStatus_t, the enum the gun screen shows for haptic
        /// feedback; each selection sends one guide buzz to the stinger.
        /// </summary>
        public IEnumerable<object> StickGuideBuzzTypes => EnumUtility.GetEnum<FeedbackStatus_t>();
        private FeedbackStatus_t _selectedStickGuideBuzzType;
        public FeedbackStatus_t SelectedStickGuideBuzzType
        {
            get { return _selectedStickGuideBuzzType; }
            set
            {
                _selectedStickGuideBuzzType = value;
                NotifyOfPropertyChange(() => SelectedStickGuideBuzzType);
                Devices.CommunicationManager.SmartStingerManager.BuzzGuide(value);
            }
        }

        /// <summary>
        /// Error buzzes use their own enum and go through BuzzError rather than BuzzGuide.
        /// </summary>
        public IEnumerable<object> StickErrorBuzzTypes => EnumUtility.GetEnum<StickRouterBoxErrorHapticFeedbackTriggerStatus_t>();
        private StickRouterBoxErrorHapticFeedbackTriggerStatus_t _selectedStickErrorBuzzType;
        public StickRouterBoxErrorHapticFeedbackTriggerStatus_t SelectedStickErrorBuzzType
        {
            get { return _selectedStickErrorBuzzType; }
            set
            {
                _selectedStickErrorBuzzType = value;
                NotifyOfPropertyChange(() => SelectedStickErrorBuzzType);
                Devices.CommunicationManager.SmartStingerManager.BuzzError(value);
            }
        }

        /// <summary>
        /// Checking either contactor button turns the contactor on or off.
        /// </summary>
        private bool _isContactorOnChecked;
        /// <summary>
        /// Only a true value sends a command; setting false just updates the flag. This class keeps
        /// the on and off flags independent, so clearing the other box is left to the view.
        /// </summary>
        public bool IsContactorOnChecked
        {
            get { return _isContactorOnChecked; }
            set
            {
                _isContactorOnChecked = value;
                NotifyOfPropertyChange(() => IsContactorOnChecked);
                if (value)
                {
                    Devices.CommunicationManager.SmartStingerManager.TurnContactorOn();
                }
            }
        }

        private bool _isContactorOffChecked;
        /// <summary>
        /// Mirror of IsContactorOnChecked, calling TurnContactorOff when set to true.
        /// </summary>
        public bool IsContactorOffChecked
        {
            get { return _isContactorOffChecked; }
            set
            {
                _isContactorOffChecked = value;
                NotifyOfPropertyChange(() => IsContactorOffChecked);
                if (value)
                {
                    Devices.CommunicationManager.SmartStingerManager.TurnContactorOff();
                }
            }
        }

        /// <summary>
        /// Holds the text of the latest contactor event only; a valid report replaces an earlier
        /// invalid or timeout message.
        /// </summary>
        private string _contactorFailureStatus;
        public string ContactorFailureStatus
        {
            get { return _contactorFailureStatus; }
            set
            {
                _contactorFailureStatus = value;
                NotifyOfPropertyChange(() => ContactorFailureStatus);
            }
        }

        /// <summary>
        /// Shows Pressed or Released for the latest left-button event; long presses show the same
        /// words as short ones because they share handlers.
        /// </summary>
        private string _leftButtonStatus;
        public string LeftButtonStatus
        {
            get { return _leftButtonStatus; }
            set
            {
                _leftButtonStatus = value;
                NotifyOfPropertyChange(() => LeftButtonStatus);
            }
        }

        private string _rightButtonStatus;
        public string RightButtonStatus
        {
            get { return _rightButtonStatus; }
            set
            {
                _rightButtonStatus = value;
                NotifyOfPropertyChange(() => RightButtonStatus);
            }
        }

        private string _modeButtonStatus;
        public string ModeButtonStatus
        {
            get { return _modeButtonStatus; }
            set
            {
                _modeButtonStatus = value;
                NotifyOfPropertyChange(() => ModeButtonStatus);
            }
        }

        /// <summary>
        /// Replaced in full by each call to GetButtonEventHistory; the screen keeps no history of
        /// its own.
        /// </summary>
        private string _buttonEventHistory;
        public string ButtonEventHistory
        {
            get { return _buttonEventHistory; }
            set
            {
                _buttonEventHistory = value;
                NotifyOfPropertyChange(() => ButtonEventHistory);
            }
        }

        /// <summary>
        /// Stays empty until ReadEventLog runs and is not refreshed on activation.
        /// </summary>
        private string _eventLog;
        public string EventLog
        {
            get { return _eventLog; }
            set
            {
                _eventLog = value;
                NotifyOfPropertyChange(() => EventLog);
            }
        }

        public SmartStingerViewModel()
        {
            DisplayName = "SmartStinger";
        }

        /// <summary>
        /// The versions are read from the router box on each activation; the button and contactor
        /// events reach this screen only while it is active.
        /// </summary>
        protected override async Task OnActivatedAsync(CancellationToken cancellationToken)
        {
            await base.OnActivatedAsync(cancellationToken);
            // All four reads run before HookEvents, so the displayed history is the state at
            // activation; later button events reload it.
            var firmwareManager = Devices.CommunicationManager.SmartStingerManager.FirmwareManager;
            FirmwareVersion = firmwareManager.GetFirmwareVersion();
            HardwareVersion = firmwareManager.GetHardwareVersion();
            ApplicationType = firmwareManager.GetApplicationType().ToString();
            ButtonEventHistory = Devices.CommunicationManager.SmartStingerManager.GetButtonEventHistory();
            HookEvents();
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);
            // Unhooking on every deactivation balances HookEvents. Without it, a second activation
            // would attach each handler twice and every event would run it twice.
            UnhookEvents();
        }

        public void ReadEventLog()
        {
            // Passes the manager's ReadDebugEventLog method itself, not its result, to
            // DebugEventLog.Read, whose returned text becomes EventLog.
            EventLog = DebugEventLog.Read(Devices.CommunicationManager.SmartStingerManager.ReadDebugEventLog);
        }

        private void HookEvents()
        {
            // Fifteen subscriptions: three contactor events, plus four events for each of the
            // left, right and mode buttons (short press, release after short, long press, release
            // after long).
            var stinger = Devices.CommunicationManager.SmartStingerManager;
            stinger.ContactorStateValid += SmartStingerManager_ContactorStateValid;
            stinger.ContactorStateInvalid += SmartStingerManager_ContactorStateInvalid;
            stinger.ContactorTimeout += SmartStingerManager_ContactorTimeout;
            stinger.LeftButtonShortPress += SmartStingerManager_LeftButtonShortPress;
            stinger.LeftButtonReleasedAfterShortPress += SmartStingerManager_LeftButtonReleasedAfterShortPress;
            // Long press is routed to the short-press handler and its release to the short-release
            // handler, so the screen cannot tell the two press lengths apart.
            stinger.LeftButtonLongPress += SmartStingerManager_LeftButtonShortPress;
            stinger.LeftButtonReleasedAfterLongPress += SmartStingerManager_LeftButtonReleasedAfterShortPress;
            stinger.RightButtonShortPress += SmartStingerManager_RightButtonShortPress;
            stinger.RightButtonReleasedAfterShortPress += SmartStingerManager_RightButtonReleasedAfterShortPress;
            stinger.RightButtonLongPress += SmartStingerManager_RightButtonShortPress;
            stinger.RightButtonReleasedAfterLongPress += SmartStingerManager_RightButtonReleasedAfterShortPress;
            stinger.ModeButtonShortPress += SmartStingerManager_ModeButtonShortPress;
            stinger.ModeButtonReleasedAfterShortPress += SmartStingerManager_ModeButtonReleasedAfterShortPress;
            stinger.ModeButtonLongPress += SmartStingerManager_ModeButtonShortPress;
            stinger.ModeButtonReleasedAfterLongPress += SmartStingerManager_ModeButtonReleasedAfterShortPress;
        }

        private void UnhookEvents()
        {
            // Must list exactly the same event and handler pairs as HookEvents. A pair left out
            // here stays attached after the screen is left and is added again on the next
            // activation.
            var stinger = Devices.CommunicationManager.SmartStingerManager;
            stinger.ContactorStateValid -= SmartStingerManager_ContactorStateValid;
            stinger.ContactorStateInvalid -= SmartStingerManager_ContactorStateInvalid;
            stinger.ContactorTimeout -= SmartStingerManager_ContactorTimeout;
            stinger.LeftButtonShortPress -= SmartStingerManager_LeftButtonShortPress;
            stinger.LeftButtonReleasedAfterShortPress -= SmartStingerManager_LeftButtonReleasedAfterShortPress;
            stinger.LeftButtonLongPress -= SmartStingerManager_LeftButtonShortPress;
            stinger.LeftButtonReleasedAfterLongPress -= SmartStingerManager_LeftButtonReleasedAfterShortPress;
            stinger.RightButtonShortPress -= SmartStingerManager_RightButtonShortPress;
            stinger.RightButtonReleasedAfterShortPress -= SmartStingerManager_RightButtonReleasedAfterShortPress;
            stinger.RightButtonLongPress -= SmartStingerManager_RightButtonShortPress;
            stinger.RightButtonReleasedAfterLongPress -= SmartStingerManager_RightButtonReleasedAfterShortPress;
            stinger.ModeButtonShortPress -= SmartStingerManager_ModeButtonShortPress;
            stinger.ModeButtonReleasedAfterShortPress -= SmartStingerManager_ModeButtonReleasedAfterShortPress;
            stinger.ModeButtonLongPress -= SmartStingerManager_ModeButtonShortPress;
            stinger.ModeButtonReleasedAfterLongPress -= SmartStingerManager_ModeButtonReleasedAfterShortPress;
        }

        /// <summary>
        /// Each contactor handler overwrites the one status string, so only the most recent
        /// contactor event is visible.
        /// </summary>
        private void SmartStingerManager_ContactorStateValid()
        {
            ContactorFailureStatus = "Contactor State Valid";
        }

        private void SmartStingerManager_ContactorStateInvalid()
        {
            ContactorFailureStatus = "Contactor State Invalid";
        }

        private void SmartStingerManager_ContactorTimeout()
        {
            ContactorFailureStatus = "Contactor Timeout";
        }

        /// <summary>
        /// Each button event, short or long, also refreshes the history of the last ten that the
        /// manager keeps.
        /// </summary>
        private void SmartStingerManager_LeftButtonShortPress()
        {
            LeftButtonStatus = "Pressed";
            ButtonEventHistory = Devices.CommunicationManager.SmartStingerManager.GetButtonEventHistory();
        }

        private void SmartStingerManager_LeftButtonReleasedAfterShortPress()
        {
            // Also reached from LeftButtonReleasedAfterLongPress.
            LeftButtonStatus = "Released";
            ButtonEventHistory = Devices.CommunicationManager.SmartStingerManager.GetButtonEventHistory();
        }

        private void SmartStingerManager_RightButtonShortPress()
        {
            // Also runs for RightButtonLongPress.
            RightButtonStatus = "Pressed";
            ButtonEventHistory = Devices.CommunicationManager.SmartStingerManager.GetButtonEventHistory();
        }

        private void SmartStingerManager_RightButtonReleasedAfterShortPress()
        {
            // Also runs for RightButtonReleasedAfterLongPress.
            RightButtonStatus = "Released";
            ButtonEventHistory = Devices.CommunicationManager.SmartStingerManager.GetButtonEventHistory();
        }

        private void SmartStingerManager_ModeButtonShortPress()
        {
            // Also runs for ModeButtonLongPress.
            ModeButtonStatus = "Pressed";
            ButtonEventHistory = Devices.CommunicationManager.SmartStingerManager.GetButtonEventHistory();
        }

        private void SmartStingerManager_ModeButtonReleasedAfterShortPress()
        {
            // Also runs for ModeButtonReleasedAfterLongPress.
            ModeButtonStatus = "Released";
            ButtonEventHistory = Devices.CommunicationManager.SmartStingerManager.GetButtonEventHistory();
        }
    }
}
