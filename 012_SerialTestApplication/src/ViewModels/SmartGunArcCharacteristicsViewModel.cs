/*
 * Runs a two-point calibration of the gun's weld voltage and weld current readings, one quantity
 * at a time, and shows the live averaged readings while the tab is active. Button methods forward
 * to a state machine whose current nested state decides what a press does, and each state's Enter
 * sets the visibility, enabled and label properties the view binds to. Starting a calibration
 * saves the device's gain and offset and writes gain 1, offset 0. The low step records the
 * averaged reading, and the done step fits a line through two reading/target pairs and writes it.
 * Cancel, or leaving the tab mid-run, writes the saved values back.
 */
using System.Threading;
using System.Threading.Tasks;
using CommonEventData;
using Quadavex.LiveArc.DevicesAPI.Utilities;
using Caliburn.Micro;
using SerialTestApplication.Utilities;

namespace SerialTestApplication.ViewModels
{
    /// <summary>
    /// Tab view model that owns the state machine and is what the nested states reach as
    /// _stateManager; because the states are nested classes, they can read and write its private
    /// fields directly.
    /// </summary>
    public class SmartGunArcCharacteristicsViewModel : Screen,IScreenTabItem
    {
        /// <summary>
        /// Idle state: hides every calibration panel, enables both Recalibrate buttons and restores
        /// their labels. It is entered on activation, deactivation, cancel and completion, and it
        /// leaves any completion message visible.
        /// </summary>
        public class ViewVoltsAndAmpsState : ArcCharacteristicsCalibrationState<SmartGunArcCharacteristicsViewModel>
        {
            public override void Enter()
            {
                _stateManager.IsLowVoltageCalibrationVisible = false;
                _stateManager.IsUpperVoltageCalibrationVisible = false;

                _stateManager.IsLowAmpsCalibrationVisible = false;
                _stateManager.IsUpperAmpsCalibrationVisible = false;


                _stateManager.IsRecalibrateVoltageEnabled = true;
                _stateManager.IsRecalibrateAmpsEnabled = true;

                // Both labels are reset because the run that just ended showed the cancel text on
                // its own button.
                _stateManager.RecalibrateAmpsText = _stateManager._recalibrateText;
                _stateManager.RecalibrateVoltageText = _stateManager._recalibrateText;

            }

            public override void Exit()
            {               
            }

            public override void RecalibrateVoltagePressed()
            {
                // Clears an earlier completion message before a new voltage run starts.
                _stateManager.HideVoltageCalibrationMessage();
                _stateManager.StateMachine.SetState(new RecalibrateVoltsLowState());
            }


            public override void RecalibrateAmpsPressed()
            {
                _stateManager.HideAmpsCalibrationMessage();
                _stateManager.StateMachine.SetState(new RecalibrateAmpsLowState());
            }
        }
        /// <summary>
        /// First voltage step: the user applies a known low voltage, types it into LowVoltageValue
        /// and presses Next, while the Recalibrate button now acts as Cancel.
        /// </summary>
        public class RecalibrateVoltsLowState : ArcCharacteristicsCalibrationState<SmartGunArcCharacteristicsViewModel>
        {
            public override void Enter()
            {
                _stateManager.IsLowVoltageCalibrationVisible = true;
                _stateManager.IsUpperVoltageCalibrationVisible = false;


                _stateManager.IsLowAmpsCalibrationVisible = false;
                _stateManager.IsUpperAmpsCalibrationVisible = false;


                _stateManager.IsRecalibrateVoltageEnabled = true;
                // Amps recalibration is locked out so only one quantity is calibrated at a time.
                _stateManager.IsRecalibrateAmpsEnabled = false;

                // Both target entries start at zero for each new run.
                _stateManager.LowVoltageValue = 0f;
                _stateManager.UpperVoltageValue = 0f;

                _stateManager.IsVoltageLowNextEnabled = true;

                _stateManager.RecalibrateVoltageText = _stateManager._cancelText;


                // Saved before the identity write below; Cancel and deactivation restore from
                // these fields, so reversing the order would save 1 and 0 instead of the device's
                // values.
                _stateManager._originalVoltageGain = _stateManager.VoltageGain;
                _stateManager._originalVoltageOffset = _stateManager.VoltageOffset;

                // Gain 1 and offset 0 make y = mx + b give y = x, so the readings captured in the
                // later steps are the raw x values the fit needs.
                _stateManager.WriteVoltageGainAndOffsetToDevice(1f, 0f);
            }

            public override void Exit()
            {
            }

            public override void RecalibrateVoltagePressed()
            {
                // Cancel: restores what Enter saved, then returns to the idle state.
                _stateManager.WriteVoltageGainAndOffsetToDevice(_stateManager._originalVoltageGain, _stateManager._originalVoltageOffset);
                _stateManager.StateMachine.SetState(new ViewVoltsAndAmpsState());
            }

            public override void VoltageLowNextPressed()
            {
                _stateManager.StateMachine.SetState(new RecalibrateVoltsUpperState());
            }
        }
        /// <summary>
        /// Second voltage step: the low point is fixed, and the user now applies a known upper
        /// voltage, enters UpperVoltageValue and presses Done.
        /// </summary>
        public class RecalibrateVoltsUpperState : ArcCharacteristicsCalibrationState<SmartGunArcCharacteristicsViewModel>
        {
            public override void Enter()
            {
                _stateManager.IsLowVoltageCalibrationVisible = true;
                _stateManager.IsUpperVoltageCalibrationVisible = true;


                _stateManager.IsLowAmpsCalibrationVisible = false;
                _stateManager.IsUpperAmpsCalibrationVisible = false;


                _stateManager.IsRecalibrateVoltageEnabled = true;
                // Next is disabled so the low reading taken on Enter cannot be replaced;
                // LowVoltageValue is not reset here and keeps what the user typed in the low step.
                _stateManager.IsVoltageLowNextEnabled = false;

                _stateManager.IsRecalibrateAmpsEnabled = false;

                _stateManager.RecalibrateVoltageText = _stateManager._cancelText;


                // Captures the averaged reading at the moment Next was pressed as the raw x of the
                // low point; the upper raw x is whatever VoltageReading holds when Done is
                // pressed.
                _stateManager._tempLowVoltageReading = _stateManager.VoltageReading;
            }


            public override void RecalibrateVoltagePressed()
            {
                _stateManager.WriteVoltageGainAndOffsetToDevice(_stateManager._originalVoltageGain, _stateManager._originalVoltageOffset);
                _stateManager.StateMachine.SetState(new ViewVoltsAndAmpsState());
            }

            public override void VoltageUpperDonePressed()
            {
                // Example: targets 10 and 30 with averaged raw readings 12 and 37 give gain
                // (30-10)/(37-12) = 0.8 and offset 10 - 0.8*12 = 0.4; check: 0.8*37 + 0.4 = 30.
                float gain = _stateManager.ComputeGain(_stateManager.UpperVoltageValue, _stateManager.LowVoltageValue, _stateManager.VoltageReading, _stateManager._tempLowVoltageReading);
                float offset = _stateManager.ComputeOffset(gain, _stateManager.LowVoltageValue, _stateManager._tempLowVoltageReading);

                // Replaces the identity values with the fitted ones; the saved originals are not
                // used after this, so the new fit stays on the device.
                _stateManager.WriteVoltageGainAndOffsetToDevice(gain, offset);
                _stateManager.ShowVoltageCalibrationMessage("Voltage calibration complete!");
                _stateManager.StateMachine.SetState(new ViewVoltsAndAmpsState());
            }

            public override void Exit()
            {
            }
        }
        /// <summary>
        /// First current step, the amps counterpart of the low voltage step: it saves the current
        /// gain and offset, writes gain 1 and offset 0, and waits for a known low current and Next.
        /// </summary>
        public class RecalibrateAmpsLowState : ArcCharacteristicsCalibrationState<SmartGunArcCharacteristicsViewModel>
        {
            public override void Enter()
            {
                _stateManager.IsLowVoltageCalibrationVisible = false;
                _stateManager.IsUpperVoltageCalibrationVisible = false;

                _stateManager.IsLowAmpsCalibrationVisible = true;
                _stateManager.IsUpperAmpsCalibrationVisible = false;


                _stateManager.IsRecalibrateVoltageEnabled = false;
                _stateManager.IsRecalibrateAmpsEnabled = true;

                _stateManager.LowAmpsValue = 0f;
                _stateManager.UpperAmpsValue = 0f;

                _stateManager.IsAmpsLowNextEnabled = true;

                _stateManager.RecalibrateAmpsText = _stateManager._cancelText;


                // Must come before the identity write below, for the same reason as on the voltage
                // side.
                _stateManager._originalAmpsGain = _stateManager.AmpsGain;
                _stateManager._originalAmpsOffset = _stateManager.AmpsOffset;

                _stateManager.WriteAmpsGainAndOffsetToDevice(1f, 0f);
            }

            public override void Exit()
            {
            }

            public override void RecalibrateAmpsPressed()
            {
                _stateManager.WriteAmpsGainAndOffsetToDevice(_stateManager._originalAmpsGain, _stateManager._originalAmpsOffset);
                _stateManager.StateMachine.SetState(new ViewVoltsAndAmpsState());
            }

            public override void AmpsLowNextPressed()
            {
                _stateManager.StateMachine.SetState(new RecalibrateAmpsUpperState());
            }
        }
        /// <summary>
        /// Second current step: it records the low raw reading on Enter, and on Done it fits gain
        /// and offset from the two points.
        /// </summary>
        public class RecalibrateAmpsUpperState : ArcCharacteristicsCalibrationState<SmartGunArcCharacteristicsViewModel>
        {
            public override void Enter()
            {
                _stateManager.IsLowVoltageCalibrationVisible = false;
                _stateManager.IsUpperVoltageCalibrationVisible = false;


                _stateManager.IsLowAmpsCalibrationVisible = true;
                _stateManager.IsUpperAmpsCalibrationVisible = true;


                _stateManager.IsRecalibrateVoltageEnabled = false;
                _stateManager.IsAmpsLowNextEnabled = false;

                _stateManager.IsRecalibrateAmpsEnabled = true;

                _stateManager.RecalibrateAmpsText = _stateManager._cancelText;


                // The averaged current at the moment Next was pressed becomes the low raw x;
                // AmpsReading at Done is the upper one.
                _stateManager._tempLowAmpsReading = _stateManager.AmpsReading;
            }


            public override void RecalibrateAmpsPressed()
            {
                _stateManager.WriteAmpsGainAndOffsetToDevice(_stateManager._originalAmpsGain, _stateManager._originalAmpsOffset);
                _stateManager.StateMachine.SetState(new ViewVoltsAndAmpsState());
            }

            public override void AmpsUpperDonePressed()
            {
                // Uses the same two-point fit as voltage; if the two averaged readings are equal,
                // ComputeGain returns 1 and the offset becomes LowAmpsValue minus the low reading.
                float gain = _stateManager.ComputeGain(_stateManager.UpperAmpsValue, _stateManager.LowAmpsValue, _stateManager.AmpsReading, _stateManager._tempLowAmpsReading);
                float offset = _stateManager.ComputeOffset(gain, _stateManager.LowAmpsValue, _stateManager._tempLowAmpsReading);

                _stateManager.WriteAmpsGainAndOffsetToDevice(gain, offset);
                _stateManager.ShowAmpsCalibrationMessage("Amps calibration complete!");
                _stateManager.StateMachine.SetState(new ViewVoltsAndAmpsState());
            }

            public override void Exit()
            {
            }
        }
        /// <summary>
        /// Created in the constructor with this view model; it holds the current state and routes
        /// the button presses to it.
        /// </summary>
        public ArcCharacteristicsCalibrationStateMachine<SmartGunArcCharacteristicsViewModel> StateMachine { get; set; }


        /// <summary>
        /// Device gain and offset saved when a low step is entered; they are written back on Cancel
        /// and on deactivation during a run.
        /// </summary>
        private float _originalVoltageGain;
        private float _originalVoltageOffset;

        private float _originalAmpsGain;
        private float _originalAmpsOffset;        

        /// <summary>
        /// Averaged raw reading captured on entry to an upper step, used as the low x in the fit.
        /// </summary>
        protected float _tempLowVoltageReading;
        protected float _tempLowAmpsReading;

        /// <summary>
        /// Smooths the streamed samples; its averages feed VoltageReading and AmpsReading.
        /// </summary>
        private ArcCharacteristicsAverager _arcCharacteristicsAverager;

        /// <summary>
        /// True in both voltage steps, so OnDeactivateAsync uses it to tell that a voltage run is
        /// in progress.
        /// </summary>
        public bool IsLowVoltageCalibrationVisible
        {
            get { return _isLowVoltageCalibrationVisible; }
            set
            {
                _isLowVoltageCalibrationVisible = value;
                NotifyOfPropertyChange(() => IsLowVoltageCalibrationVisible);
            }
        }

        private bool _isLowVoltageCalibrationVisible;

        public bool IsUpperVoltageCalibrationVisible
        {
            get { return _isUpperVoltageCalibrationVisible; }
            set
            {
                _isUpperVoltageCalibrationVisible = value;
                NotifyOfPropertyChange(() => IsUpperVoltageCalibrationVisible);
            }
        }

        private bool _isUpperVoltageCalibrationVisible;

        /// <summary>
        /// True in both current steps, so OnDeactivateAsync uses it to tell that an amps run is in
        /// progress.
        /// </summary>
        public bool IsLowAmpsCalibrationVisible
        {
            get { return _isLowAmpsCalibrationVisible; }
            set
            {
                _isLowAmpsCalibrationVisible = value;
                NotifyOfPropertyChange(() => IsLowAmpsCalibrationVisible);
            }
        }

        private bool _isLowAmpsCalibrationVisible;

        public bool IsUpperAmpsCalibrationVisible
        {
            get { return _isUpperAmpsCalibrationVisible; }
            set
            {
                _isUpperAmpsCalibrationVisible = value;
                NotifyOfPropertyChange(() => IsUpperAmpsCalibrationVisible);
            }
        }

        private bool _isUpperAmpsCalibrationVisible;

        /// <summary>
        /// Kept apart from the step panels; only the Show and Hide message methods change it.
        /// </summary>
        public bool IsVoltageCalibrationMessageVisible
        {
            get { return _isVoltageCalibrationMessageVisible; }
            set
            {
                _isVoltageCalibrationMessageVisible = value;
                NotifyOfPropertyChange(() => IsVoltageCalibrationMessageVisible);
            }
        }

        private bool _isVoltageCalibrationMessageVisible;

        public bool IsAmpsCalibrationMessageVisible
        {
            get { return _isAmpsCalibrationMessageVisible; }
            set
            {
                _isAmpsCalibrationMessageVisible = value;
                NotifyOfPropertyChange(() => IsAmpsCalibrationMessageVisible);
            }
        }

        private bool _isAmpsCalibrationMessageVisible;

        public string VoltageCalibrationMessage
        {
            get { return _voltageCalibrationMessage; }
            set
            {
                _voltageCalibrationMessage = value;
                NotifyOfPropertyChange(() => VoltageCalibrationMessage);
            }
        }

        private string _voltageCalibrationMessage;

        public string AmpsCalibrationMessage
        {
            get { return _ampsCalibrationMessage; }
            set
            {
                _ampsCalibrationMessage = value;
                NotifyOfPropertyChange(() => AmpsCalibrationMessage);
            }
        }

        private string _ampsCalibrationMessage;

        /// <summary>
        /// Set by each state's Enter; during a voltage run this button also serves as Cancel.
        /// </summary>
        public bool IsRecalibrateVoltageEnabled
        {
            get { return _isRecalibrateVoltageEnabled; }
            set
            {
                _isRecalibrateVoltageEnabled = value;
                NotifyOfPropertyChange(() => IsRecalibrateVoltageEnabled);
            }
        }

        private bool _isRecalibrateVoltageEnabled;

        public bool IsVoltageLowNextEnabled
        {
            get { return _isVoltageLowNextEnabled; }
            set
            {
                _isVoltageLowNextEnabled = value;
                NotifyOfPropertyChange(() => IsVoltageLowNextEnabled);
            }
        }

        private bool _isVoltageLowNextEnabled;

        public bool IsRecalibrateAmpsEnabled
        {
            get { return _isRecalibrateAmpsEnabled; }
            set
            {
                _isRecalibrateAmpsEnabled = value;
                NotifyOfPropertyChange(() => IsRecalibrateAmpsEnabled);
            }
        }

        private bool _isRecalibrateAmpsEnabled;

        public bool IsAmpsLowNextEnabled
        {
            get { return _isAmpsLowNextEnabled; }
            set
            {
                _isAmpsLowNextEnabled = value;
                NotifyOfPropertyChange(() => IsAmpsLowNextEnabled);
            }
        }

        private bool _isAmpsLowNextEnabled;

        /// <summary>
        /// Bound label that switches between _recalibrateText and _cancelText as the states change.
        /// </summary>
        public string RecalibrateVoltageText
        {
            get { return _recalibrateVoltageText; }
            set
            {
                _recalibrateVoltageText = value;
                NotifyOfPropertyChange(() => RecalibrateVoltageText);
            }
        }
        /// <summary>
        /// Label strings the states copy into the two button texts.
        /// </summary>
        protected string _recalibrateText = "Recalibrate";
        protected string _cancelText = "Cancel";
        private string _recalibrateVoltageText;

        public string RecalibrateAmpsText
        {
            get { return _recalibrateAmpsText; }
            set
            {
                _recalibrateAmpsText = value;
                NotifyOfPropertyChange(() => RecalibrateAmpsText);
            }
        }
        private string _recalibrateAmpsText;

        /// <summary>
        /// Mirrors what was last read from or written to the device; both Write methods and
        /// ReadGainAndOffsetFromDevice set it, and a low step saves it as the original.
        /// </summary>
        public float VoltageGain
        {
            get { return _voltageGain; }
            set
            {
                _voltageGain = value;
                NotifyOfPropertyChange(() => VoltageGain);
            }
        }
        private float _voltageGain;

        public float VoltageOffset
        {
            get { return _voltageOffset; }
            set
            {
                _voltageOffset = value;
                NotifyOfPropertyChange(() => VoltageOffset);
            }
        }
        private float _voltageOffset;

        /// <summary>
        /// Latest averaged voltage, set by the update handler on each streamed sample; the
        /// calibration steps read it at the moment a button is pressed.
        /// </summary>
        public float VoltageReading
        {
            get { return _voltageReading; }
            set
            {
                _voltageReading = value;
                NotifyOfPropertyChange(() => VoltageReading);
            }
        }
        private float _voltageReading;

        public float AmpsGain
        {
            get { return _ampsGain; }
            set
            {
                _ampsGain = value;
                NotifyOfPropertyChange(() => AmpsGain);
            }
        }
        private float _ampsGain;

        public float AmpsOffset
        {
            get { return _ampsOffset; }
            set
            {
                _ampsOffset = value;
                NotifyOfPropertyChange(() => AmpsOffset);
            }
        }
        private float _ampsOffset;

        public float AmpsReading
        {
            get { return _ampsReading; }
            set
            {
                _ampsReading = value;
                NotifyOfPropertyChange(() => AmpsReading);
            }
        }
        private float _ampsReading;


        /// <summary>
        /// Known target values typed by the user; these are the y values of the two calibration
        /// points.
        /// </summary>
        public float LowVoltageValue
        {
            get { return _lowVoltageValue; }
            set
            {
                _lowVoltageValue = value;
                NotifyOfPropertyChange(() => LowVoltageValue);
            }
        }
        private float _lowVoltageValue;

        public float UpperVoltageValue
        {
            get { return _upperVoltageValue; }
            set
            {
                _upperVoltageValue = value;
                NotifyOfPropertyChange(() => UpperVoltageValue);
            }
        }
        private float _upperVoltageValue;

        public float LowAmpsValue
        {
            get { return _lowAmpsValue; }
            set
            {
                _lowAmpsValue = value;
                NotifyOfPropertyChange(() => LowAmpsValue);
            }
        }
        private float _lowAmpsValue;

        public float UpperAmpsValue
        {
            get { return _upperAmpsValue; }
            set
            {
                _upperAmpsValue = value;
                NotifyOfPropertyChange(() => UpperAmpsValue);
            }
        }
        private float _upperAmpsValue;
        
        public SmartGunArcCharacteristicsViewModel()
        {
            DisplayName = "SmartGun - Production  Line";

            StateMachine = new ArcCharacteristicsCalibrationStateMachine<SmartGunArcCharacteristicsViewModel>(this);

            // Both averaging windows are set to 500 before Initialize is called.
            _arcCharacteristicsAverager = new ArcCharacteristicsAverager {VoltsAveragerWindow = 500, AmpsAveragerWindows = 500 };
            _arcCharacteristicsAverager.Initialize();
        }


        /// <summary>
        /// The handler is attached and the stored calibration is read before streaming starts; the
        /// idle state is set last.
        /// </summary>
        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            await base.OnActivateAsync(cancellationToken);

            HookEvents();

            HookArcCharacteristicsUpdateEvent();

            // Fills the four gain and offset properties, which a later low step saves as the
            // originals to restore on cancel.
            ReadGainAndOffsetFromDevice();

            Devices.CommunicationManager.SmartGunManager.StartStreamingArcCharacteristicsData();

            // Messages from a previous visit are cleared.
            HideAmpsCalibrationMessage();
            HideVoltageCalibrationMessage();

            StateMachine.SetState(new ViewVoltsAndAmpsState());
        }

        /// <summary>
        /// Undoes activation; a half-finished run must be rolled back before the state change below
        /// resets the visibility flags it checks.
        /// </summary>
        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);

            UnhookEvents();

            UnHookArcCharacteristicsUpdateEvent();

            // A calibration step left unfinished puts the saved gain and offset back on the device.
            if (IsLowVoltageCalibrationVisible)
            {
                WriteVoltageGainAndOffsetToDevice(_originalVoltageGain, _originalVoltageOffset);
            }
            if (IsLowAmpsCalibrationVisible)
            {
                WriteAmpsGainAndOffsetToDevice(_originalAmpsGain, _originalAmpsOffset);
            }
            // Must follow the restores: the idle state's Enter sets both low-panel flags false,
            // after which the checks above would find nothing to roll back.
            StateMachine.SetState(new ViewVoltsAndAmpsState());

            Devices.CommunicationManager.SmartGunManager.StopStreamingArcCharacteristicsData();
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
        }


        /// <summary>
        /// The message stays visible until HideVoltageCalibrationMessage runs on the next
        /// Recalibrate or activation.
        /// </summary>
        public void ShowVoltageCalibrationMessage(string message)
        {
            IsVoltageCalibrationMessageVisible = true;
            VoltageCalibrationMessage = message;
        }

        public void HideVoltageCalibrationMessage()
        {
            IsVoltageCalibrationMessageVisible = false;
        }

        public void ShowAmpsCalibrationMessage(string message)
        {
            IsAmpsCalibrationMessageVisible = true;
            AmpsCalibrationMessage = message;
        }

        public void HideAmpsCalibrationMessage()
        {
            IsAmpsCalibrationMessageVisible = false;
        }

        /// <summary>
        /// Button actions bound by the view; each forwards to the state machine, so what a press
        /// does depends on the current state.
        /// </summary>
        public void RecalibrateVoltage()
        {
            StateMachine.RecalibrateVoltagePressed();
        }

        public void VoltageLowNext()
        {
            StateMachine.VoltageLowNextPressed();
        }

        public void VoltageUpperDone()
        {
            StateMachine.VoltageUpperDonePressed();
        }

        public void RecalibrateAmps()
        {
            StateMachine.RecalibrateAmpsPressed();
        }

        public void AmpsLowNext()
        {
            StateMachine.AmpsLowNextPressed();
        }

        public void AmpsUpperDone()
        {
            StateMachine.AmpsUpperDonePressed();
        }




        /// <summary>
        /// Read-modify-write of the whole calibration record: only the voltage fields change, and
        /// the current gain and offset read from the device are written back with them. The
        /// properties are updated afterwards so the screen shows what was sent.
        /// </summary>
        public void WriteVoltageGainAndOffsetToDevice(float gain, float offset)
        {
            // get the current calibration from the device
            var calibrationData = Devices.CommunicationManager.SmartGunManager.GetArcCharacteristicsCalibration();

            // update the voltage calibration portions
            calibrationData.WeldVoltageCalibrationGain = gain;
            calibrationData.WeldVoltageCalibrationOffset = offset;

            // write it back to the device
            Devices.CommunicationManager.SmartGunManager.SetArcCharacteristicsCalibration(calibrationData);

            // update properties
            VoltageGain = gain;
            VoltageOffset = offset;
        }


        /// <summary>
        /// Same read-modify-write as the voltage method, changing only the current gain and offset.
        /// </summary>
        public void WriteAmpsGainAndOffsetToDevice(float gain, float offset)
        {
            // get the current calibration from the device
            var calibrationData = Devices.CommunicationManager.SmartGunManager.GetArcCharacteristicsCalibration();

            // update the current calibration portions
            calibrationData.WeldCurrentCalibrationGain = gain;
            calibrationData.WeldCurrentCalibrationOffset = offset;

            // write it back to the device
            Devices.CommunicationManager.SmartGunManager.SetArcCharacteristicsCalibration(calibrationData);

            // update properties
            AmpsGain = gain;
            AmpsOffset = offset;
        }


        /// <summary>
        /// Slope of the line through (lowerActual, lowerTarget) and (upperActual, upperTarget).
        /// Equal readings would divide by zero, so gain 1 is returned instead. The test is exact
        /// float equality, so readings that differ only slightly still take the division. Equal
        /// targets with different readings give gain 0.
        /// </summary>
        private float ComputeGain(float upperTarget, float lowerTarget, float upperActual, float lowerActual)
        {
            // finds the gain for the equation y=mx+b where y is the output data, x is the input data
            if (upperActual == lowerActual)
            {
                // no change
                return 1;
            }

            var ratio = ((upperTarget - lowerTarget)/(upperActual - lowerActual));
            return ratio;
        }

        /// <summary>
        /// Intercept chosen so the low point maps exactly: target = gain * actual + offset.
        /// Example: gain 0.8, target 10 and actual 12 give 0.4.
        /// </summary>
        private float ComputeOffset(float gain, float target, float actual)
        {
            // calculates the offset for our y equation
            var offset = target - (gain * actual);
            return offset;
        }

        private void HookEvents()
        {
            
        }

        private void UnhookEvents()
        {
            
        }

        /// <summary>
        /// Loads the four values shown on screen from the device's stored calibration without
        /// changing it.
        /// </summary>
        private void ReadGainAndOffsetFromDevice()
        {
            // get the current calibration
            var calibrationData = Devices.CommunicationManager.SmartGunManager.GetArcCharacteristicsCalibration();

            // update properties
            VoltageGain = calibrationData.WeldVoltageCalibrationGain;
            VoltageOffset = calibrationData.WeldVoltageCalibrationOffset;
            AmpsGain = calibrationData.WeldCurrentCalibrationGain;
            AmpsOffset = calibrationData.WeldCurrentCalibrationOffset;
        }

        /// <summary>
        /// Attached on activation and detached on deactivation, so the averager and readings update
        /// only while this tab is active.
        /// </summary>
        private void HookArcCharacteristicsUpdateEvent()
        {
            Devices.CommunicationManager.SmartGunManager.DeviceArcCharacteristicsUpdated += SmartGunManager_DeviceArcCharacteristicsUpdated;
        }

        private void UnHookArcCharacteristicsUpdateEvent()
        {
            Devices.CommunicationManager.SmartGunManager.DeviceArcCharacteristicsUpdated -= SmartGunManager_DeviceArcCharacteristicsUpdated;
        }

        /// <summary>
        /// Feeds each streamed voltage, current and millisecond timestamp into the averager, then
        /// publishes the running averages, cast to float, as the readings the calibration steps
        /// capture.
        /// </summary>
        private void SmartGunManager_DeviceArcCharacteristicsUpdated(EventData.SmartGunArcCharacteristicsUpdateNetworkEventData data)
        {
            _arcCharacteristicsAverager.Update(data.WeldVoltage, data.WeldCurrent, data.TimeStamp_ms);

            VoltageReading = (float)_arcCharacteristicsAverager.VoltsAverage;
            AmpsReading = (float)_arcCharacteristicsAverager.AmpsAverage;
        }
    }
}
