/*
 * Binds the gun's screen to SmartGunManager calls. Activation fills the version texts and the six
 * vibration fields from the gun, and each setter raises a change notice so the bound view
 * refreshes. The setters never talk to the gun. Only WriteVibrationConfiguration sends the six
 * values, in one call. ReadEventLog passes SmartGunManager.ReadDebugEventLog to
 * DebugEventLog.Read, which calls it once per index.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using CommonEventData.EventData;
using Quadavex.LiveArc.DevicesAPI.Utilities;
using SerialTestApplication.Utilities;

namespace SerialTestApplication.ViewModels
{
    /// <summary>
    /// Screen for the gun's versions, its vibration configuration (read and written as a whole) and
    /// its debug event log.
    /// </summary>
    public class SmartGunGeneralViewModel : Screen, IScreenTabItem
    {
        /// <summary>
        /// Filled on each activation from GetFirmwareVersion. The setter's notice is what refreshes
        /// the bound text.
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
        /// The four lists offer every vibration pattern.
        /// </summary>
        public IEnumerable<object> GuideHigh => EnumUtility.GetEnum<VIBRATION_PATTERN_ID>();
        /// <summary>
        /// Each getter call builds a new sequence from EnumUtility rather than keeping a shared
        /// list.
        /// </summary>
        public IEnumerable<object> GuideLow => EnumUtility.GetEnum<VIBRATION_PATTERN_ID>();
        public IEnumerable<object> GuideError => EnumUtility.GetEnum<VIBRATION_PATTERN_ID>();
        public IEnumerable<object> GuideButton => EnumUtility.GetEnum<VIBRATION_PATTERN_ID>();

        /// <summary>
        /// Holds the pattern last read from GuideTooHigh or last chosen by the user. It is sent as
        /// the first argument of SetVibratorStatus.
        /// </summary>
        private VIBRATION_PATTERN_ID _selectedGuideHigh;
        public VIBRATION_PATTERN_ID SelectedGuideHigh
        {
            get { return _selectedGuideHigh; }
            set
            {
                _selectedGuideHigh = value;
                NotifyOfPropertyChange(() => SelectedGuideHigh);
            }
        }

        private VIBRATION_PATTERN_ID _selectedGuideLow;
        public VIBRATION_PATTERN_ID SelectedGuideLow
        {
            get { return _selectedGuideLow; }
            set
            {
                _selectedGuideLow = value;
                NotifyOfPropertyChange(() => SelectedGuideLow);
            }
        }

        private VIBRATION_PATTERN_ID _selectedGuideError;
        public VIBRATION_PATTERN_ID SelectedGuideError
        {
            get { return _selectedGuideError; }
            set
            {
                _selectedGuideError = value;
                NotifyOfPropertyChange(() => SelectedGuideError);
            }
        }

        private VIBRATION_PATTERN_ID _selectedGuideButton;
        public VIBRATION_PATTERN_ID SelectedGuideButton
        {
            get { return _selectedGuideButton; }
            set
            {
                _selectedGuideButton = value;
                NotifyOfPropertyChange(() => SelectedGuideButton);
            }
        }

        /// <summary>
        /// Read from OutOfRangeDetectPeriod. Being a ushort, it holds only 0 to 65535.
        /// </summary>
        private ushort _outOfRangeDetectPeriodValue;
        public ushort OutOfRangeDetectPeriodValue
        {
            get { return _outOfRangeDetectPeriodValue; }
            set
            {
                _outOfRangeDetectPeriodValue = value;
                NotifyOfPropertyChange(() => OutOfRangeDetectPeriodValue);
            }
        }

        /// <summary>
        /// Read from MinimumPulsePeriod and sent as the last argument of SetVibratorStatus.
        /// </summary>
        private ushort _minimumPulsePeriodValue;
        public ushort MinimumPulsePeriodValue
        {
            get { return _minimumPulsePeriodValue; }
            set
            {
                _minimumPulsePeriodValue = value;
                NotifyOfPropertyChange(() => MinimumPulsePeriodValue);
            }
        }

        /// <summary>
        /// Text built by DebugEventLog.Read, one line per entry. It stays null until ReadEventLog
        /// first runs.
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

        /// <summary>
        /// DisplayName is the title that the Caliburn.Micro screen exposes.
        /// </summary>
        public SmartGunGeneralViewModel()
        {
            DisplayName = "SmartGun - General";
        }

        /// <summary>
        /// The versions and the vibration configuration are read from the gun on each activation.
        /// </summary>
        protected override async Task OnActivatedAsync(CancellationToken cancellationToken)
        {
            // The base activation is awaited first. The four gun reads after it run one after
            // another on this call.
            await base.OnActivatedAsync(cancellationToken);
            FirmwareVersion = Devices.CommunicationManager.SmartGunManager.GetFirmwareVersion();
            HardwareVersion = Devices.CommunicationManager.SmartGunManager.GetHardwareVersion();
            ApplicationType = Devices.CommunicationManager.SmartGunManager.GetApplicationType();
            ReadVibrationConfiguration();
        }

        public void ReadVibrationConfiguration()
        {
            // A single status read supplies all six fields, so the screen shows values from one
            // request.
            var data = Devices.CommunicationManager.SmartGunManager.GetVibratortStatus();
            SelectedGuideHigh = data.GuideTooHigh;
            SelectedGuideLow = data.GuideTooLow;
            SelectedGuideError = data.ErrorAlert;
            SelectedGuideButton = data.ButtonPress;
            OutOfRangeDetectPeriodValue = data.OutOfRangeDetectPeriod;
            MinimumPulsePeriodValue = data.MinimumPulsePeriod;
        }

        public void WriteVibrationConfiguration()
        {
            // Sends the current values in this order: high, low, error, button, out-of-range
            // period, minimum pulse period. Any field never read or set still holds its type's
            // default.
            Devices.CommunicationManager.SmartGunManager.SetVibratorStatus(SelectedGuideHigh, SelectedGuideLow, SelectedGuideError, SelectedGuideButton,
                OutOfRangeDetectPeriodValue, MinimumPulsePeriodValue);
        }

        public void ReadEventLog()
        {
            // The method group serves as the per-index reader. Entries are fetched from index 0 up
            // to at most 256, stopping at one whose time stamp, id and line are all zero. The
            // finished text then replaces EventLog in one assignment.
            EventLog = DebugEventLog.Read(Devices.CommunicationManager.SmartGunManager.ReadDebugEventLog);
        }
    }
}
