/*
 * Runs a smart-guide test on the gun. The limit and target values are sent once when the guide
 * starts. After that, a System.Threading.Timer pushes the five live parameter values every 30 ms,
 * together with the orientation angle and status flags. The sweep state lives in _values and
 * _isIncrementing: ToggleRunSmartGuide resets it and the timer callback advances it, moving each
 * parameter between its Min and Max property. _guideTimer doubles as the running flag, and
 * StopSmartGuide clears it; the toggle, deactivation and trigger release all reach StopSmartGuide.
 * Trigger, active-parameter and haptic events from the gun manager are shown as text only while
 * the screen is active.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using CommonEventData.EventData;
using Quadavex.LiveArc.DevicesAPI.Utilities;

namespace SerialTestApplication.ViewModels
{
    /// <summary>
    /// Screen for testing the gun's smart guides. Starting the guide sends the lower limits, targets
    /// and upper limits of the five parameters; then every 30 ms the parameters go out with the
    /// orientation angle and the status flags, each parameter swept back and forth between its min
    /// and max value one device step at a time. The guide stops when toggled again, when the screen
    /// is left, or on a trigger release where that is enabled.
    /// </summary>
    public class SmartGunGuidesViewModel : Screen, IScreenTabItem
    {
        // Angles in degrees, CTWD and aim in mm, travel speed in mm/s.
        public double WorkAngleUpperLimit { get; set; } = 60;
        public double WorkAngleTarget { get; set; } = 45;
        public double WorkAngleLowerLimit { get; set; } = 30;
        /// <summary>
        /// Max and Min bound the sweep and are separate from the limits sent to the gun. The aim
        /// defaults (0.05 to 0.9) run past both aim limits and CTWD (0.2 to 0.7) dips under its
        /// lower limit, while the angle and speed sweeps stay inside theirs.
        /// </summary>
        public double WorkAngleMaxValue { get; set; } = 50;
        public double WorkAngleMinValue { get; set; } = 40;

        public double TravelAngleUpperLimit { get; set; } = 30;
        public double TravelAngleTarget { get; set; } = 15;
        public double TravelAngleLowerLimit { get; set; } = 0;
        public double TravelAngleMaxValue { get; set; } = 20;
        public double TravelAngleMinValue { get; set; } = 10;

        public double AimUpperLimit { get; set; } = 0.75;
        public double AimTarget { get; set; } = 0.5;
        public double AimLowerLimit { get; set; } = 0.25;
        public double AimMaxValue { get; set; } = 0.9;
        public double AimMinValue { get; set; } = 0.05;

        public double CTWDUpperLimit { get; set; } = 0.75;
        public double CTWDTarget { get; set; } = 0.5;
        public double CTWDLowerLimit { get; set; } = 0.25;
        public double CTWDMaxValue { get; set; } = 0.7;
        public double CTWDMinValue { get; set; } = 0.2;

        public double TravelSpeedUpperLimit { get; set; } = 30;
        public double TravelSpeedTarget { get; set; } = 20;
        public double TravelSpeedLowerLimit { get; set; } = 10;
        public double TravelSpeedMaxValue { get; set; } = 25;
        public double TravelSpeedMinValue { get; set; } = 15;

        /// <summary>
        /// These auto-properties raise no change notification; the timer reads OrientationAngle and
        /// the flags on each tick, so a changed value goes out on the next send.
        /// </summary>
        public short OrientationAngle { get; set; }
        public bool IsTracking { get; set; }
        public bool IsNearJoint { get; set; }
        public bool IsTravelAngleMirrored { get; set; }
        public bool IsWorkAngleMirrored { get; set; }
        public bool IsAimMirrored { get; set; }
        public bool IsStopGuideOnTriggerReleaseEnabled { get; set; }
        public bool IsTestInProgress { get; set; }

        private string _triggerStatus;
        public string TriggerStatus
        {
            get { return _triggerStatus; }
            set
            {
                _triggerStatus = value;
                NotifyOfPropertyChange(() => TriggerStatus);
            }
        }

        private string _activeParameter;
        public string ActiveParameter
        {
            get { return _activeParameter; }
            set
            {
                _activeParameter = value;
                NotifyOfPropertyChange(() => ActiveParameter);
            }
        }

        private string _hapticFeedbackState;
        public string HapticFeedbackState
        {
            get { return _hapticFeedbackState; }
            set
            {
                _hapticFeedbackState = value;
                NotifyOfPropertyChange(() => HapticFeedbackState);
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
                // The state is sent to the gun on every set, whether or not a guide is running,
                // and without comparing against the value already held.
                Devices.CommunicationManager.SmartGunManager.SetIRLEDState(value);
            }
        }

        /// <summary>
        /// Sweep state, in the order the gun takes the parameters: work angle, travel angle, CTWD,
        /// travel speed, aim. A step is the device's resolution of each.
        /// </summary>
        private static readonly double[] _steps = { 1, 1, 0.01, 0.1, 0.01 };
        /// <summary>
        /// Created by MinValues on each start and changed in place by the timer callback;
        /// _isIncrementing holds one direction per parameter at the same index.
        /// </summary>
        private double[] _values;
        private bool[] _isIncrementing;
        /// <summary>
        /// Non-null only while a guide runs; ToggleRunSmartGuide reads it as the on/off state.
        /// </summary>
        private Timer _guideTimer;

        public SmartGunGuidesViewModel()
        {
            DisplayName = "SmartGun - Guides";
        }

        protected override async Task OnActivatedAsync(CancellationToken cancellationToken)
        {
            await base.OnActivatedAsync(cancellationToken);
            // Handlers are added on every activation and removed on every deactivation, so each
            // stays attached once per visit; without the removal a second visit would run every
            // handler twice per event.
            Devices.CommunicationManager.SmartGunManager.TriggerPulled += SmartGunManager_TriggerPulled;
            Devices.CommunicationManager.SmartGunManager.TriggerReleased += SmartGunManager_TriggerReleased;
            Devices.CommunicationManager.SmartGunManager.ActiveGuideParameterChanged += SmartGunManager_ActiveGuideParameterChanged;
            Devices.CommunicationManager.SmartGunManager.HapticFeedbackUpdated += SmartGunManager_HapticFeedbackUpdated;
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);
            // Stopping before the unhook ends the 30 ms sends when the screen is left, instead of
            // letting the sweep continue in the background.
            StopSmartGuide();
            Devices.CommunicationManager.SmartGunManager.TriggerPulled -= SmartGunManager_TriggerPulled;
            Devices.CommunicationManager.SmartGunManager.TriggerReleased -= SmartGunManager_TriggerReleased;
            Devices.CommunicationManager.SmartGunManager.ActiveGuideParameterChanged -= SmartGunManager_ActiveGuideParameterChanged;
            Devices.CommunicationManager.SmartGunManager.HapticFeedbackUpdated -= SmartGunManager_HapticFeedbackUpdated;
        }

        public void ToggleRunSmartGuide()
        {
            // A call while running stops the guide instead of starting one; a later call starts
            // over from the min values.
            if (_guideTimer != null)
            {
                StopSmartGuide();
                return;
            }

            // Lower limits, then targets, then upper limits, each group as work angle, travel
            // angle, CTWD, travel speed, aim; this is the same order as _steps and MinValues.
            Devices.CommunicationManager.SmartGunManager.SetSmartGuideParameterLimits(
                WorkAngleLowerLimit, TravelAngleLowerLimit, CTWDLowerLimit, TravelSpeedLowerLimit, AimLowerLimit,
                WorkAngleTarget, TravelAngleTarget, CTWDTarget, TravelSpeedTarget, AimTarget,
                WorkAngleUpperLimit, TravelAngleUpperLimit, CTWDUpperLimit, TravelSpeedUpperLimit, AimUpperLimit);
            _values = MinValues();
            // Every parameter begins at its minimum heading upward.
            _isIncrementing = new[] { true, true, true, true, true };
            // Due time 0 sends the first values at once; the callback then repeats every 30 ms on
            // a thread-pool thread.
            _guideTimer = new Timer(SendSmartGuideParameters, null, 0, 30);
        }

        private void StopSmartGuide()
        {
            // Null-conditional, so a stop with no guide running, as on deactivation or a trigger
            // release, does nothing.
            _guideTimer?.Dispose();
            _guideTimer = null;
        }

        private double[] MinValues()
        {
            return new[] { WorkAngleMinValue, TravelAngleMinValue, CTWDMinValue, TravelSpeedMinValue, AimMinValue };
        }

        private double[] MaxValues()
        {
            return new[] { WorkAngleMaxValue, TravelAngleMaxValue, CTWDMaxValue, TravelSpeedMaxValue, AimMaxValue };
        }

        /// <summary>
        /// Sends the current values, then moves each one step on and turns it at either bound. The
        /// bounds are read on every tick, so edits apply at once.
        /// </summary>
        private void SendSmartGuideParameters(object state)
        {
            // values refers to the same array as _values, so the changes below carry over to the
            // next tick.
            double[] values = _values;
            Devices.CommunicationManager.SmartGunManager.SetSmartGuideParameters(values[0], values[1], values[2], values[3], values[4], OrientationAngle,
                IsTracking, IsNearJoint, IsTravelAngleMirrored, IsWorkAngleMirrored, IsAimMirrored, IsTestInProgress);

            double[] min = MinValues();
            double[] max = MaxValues();
            for (int i = 0; i < values.Length; i++)
            {
                // Work angle at defaults is sent as 40, 41 and so on up to 49. Then 49 + 1 reaches
                // 50, is clamped and turns, so 50 is sent once before 49 down to 40. A full cycle
                // is 20 ticks, or 600 ms; CTWD at 0.01 per step needs about 50 ticks each way.
                values[i] += _isIncrementing[i] ? _steps[i] : -_steps[i];
                // Clamping to the bound stops 0.01 steps, which do not add exactly in double, from
                // drifting past it. If Max is lowered below a rising value, the next step clamps
                // to the new Max and turns down. With Min equal to Max the value stays put.
                if (values[i] >= max[i])
                {
                    values[i] = max[i];
                    _isIncrementing[i] = false;
                }
                else if (values[i] <= min[i])
                {
                    values[i] = min[i];
                    _isIncrementing[i] = true;
                }
            }
        }

        private void SmartGunManager_TriggerPulled()
        {
            TriggerStatus = TriggerStatus_t.PULLED.ToString();
        }

        private void SmartGunManager_TriggerReleased()
        {
            TriggerStatus = TriggerStatus_t.NOT_PULLED.ToString();
            // The status text changes on every release; the guide stops only when the option is
            // set.
            if (IsStopGuideOnTriggerReleaseEnabled)
            {
                StopSmartGuide();
            }
        }

        private void SmartGunManager_ActiveGuideParameterChanged(SmartGuideParameterName_t guideParameter)
        {
            ActiveParameter = guideParameter.ToString();
        }

        private void SmartGunManager_HapticFeedbackUpdated(FeedbackStatus_t hapticFeedbackStatus)
        {
            HapticFeedbackState = hapticFeedbackStatus.ToString();
        }
    }
}
