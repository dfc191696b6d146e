/*
 * A Caliburn.Micro tab screen for a SmartStinger device that shows arc status and stick-stuck
 * alerts, displays live weld voltage and current, and runs a two-point gain/offset calibration for
 * each of them. Activation subscribes to device events, creates the rolling averagers fed by
 * streamed samples, reads the stored gain and offset, starts device streaming and enters the
 * viewing state. Button actions are forwarded to StateMachine, whose nested state classes toggle
 * the bound visibility and enable flags and write gain and offset to the device through this view
 * model. Deactivation unsubscribes, writes the saved values back if a calibration was left open,
 * resets the state and stops streaming.
 */
using Caliburn.Micro;
using CommonEventData.EventData;
using Quadavex.LiveArc.DevicesAPI;
using Quadavex.LiveArc.DevicesAPI.Utilities;
using SerialTestApplication.Utilities;
using SerialTestApplication.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace SerialTestApplication.ViewModels
{
    /// <summary>
    /// Fields declared private here are still reachable from the nested state classes, which reach
    /// into this instance through _stateManager to drive the UI flags and the saved calibration
    /// values.
    /// </summary>
    public class SmartStingerArcCharacteristicsViewModel: Screen, IScreenTabItem
    {
        /// <summary>
        /// Built in the constructor with this instance as its owner; every calibration button
        /// method delegates to it, so the meaning of a press depends on the state last set.
        /// </summary>
        public ArcCharacteristicsCalibrationStateMachine<SmartStingerArcCharacteristicsViewModel> StateMachine { get; set; }

        #region Properties

        //--------------------------------------------------------------------------
        // Arc Status
        //--------------------------------------------------------------------------

        public IEnumerable<Object> StickDiagnosticTriggers
        {
            get
            {
                // Yields every value of the trigger enum so the view can offer them all as
                // choices.
                return EnumUtility.GetEnum<StickRouterBoxDiagnosticTriggerID_t>();
            }
        }

        /// <summary>
        /// Only changed through the property setter; SendStickDiagnosticsTrigger sends whichever
        /// value is held here.
        /// </summary>
        private StickRouterBoxDiagnosticTriggerID_t _selectedStickDiagnosticTrigger;
        public StickRouterBoxDiagnosticTriggerID_t SelectedStickDiagnosticTrigger
        {
            get
            {
                return _selectedStickDiagnosticTrigger;
            }
            set
            {
                _selectedStickDiagnosticTrigger = value;
                NotifyOfPropertyChange(() => SelectedStickDiagnosticTrigger);
            }
        }

        private string _arcStatus;
        /// <summary>
        /// Holds either _started or _stopped; set once on activation from the manager's IsArcActive
        /// and afterwards by the ArcStarted and ArcStopped handlers.
        /// </summary>
        public string ArcStatus
        {
            get
            {
                return _arcStatus;
            }
            set
            {
                _arcStatus = value;
                NotifyOfPropertyChange(() => ArcStatus);
            }
        }

        private string _stickStuckStatus;
        /// <summary>
        /// Holds _stuck for about one second after a StickStuck event, then the timer in
        /// SmartStingerManager_StickStuck puts back _notStuck.
        /// </summary>
        public string StickStuckStatus
        {
            get
            {
                return _stickStuckStatus;
            }
            set
            {
                _stickStuckStatus = value;
                NotifyOfPropertyChange(() => StickStuckStatus);
            }
        }


        //--------------------------------------------------------------------------
        // Voltage and Amps Adjustment State
        //--------------------------------------------------------------------------

        private bool _isLowVoltageCalibrationVisible;
        /// <summary>
        /// The low flag of a quantity stays true through both its low and upper steps, so
        /// OnDeactivateAsync uses it alone to detect any unfinished calibration of that quantity.
        /// </summary>
        public bool IsLowVoltageCalibrationVisible
        {
            get
            {
                return _isLowVoltageCalibrationVisible;
            }
            set
            {
                _isLowVoltageCalibrationVisible = value;
                NotifyOfPropertyChange(() => IsLowVoltageCalibrationVisible);
            }
        }

        private bool _isUpperVoltageCalibrationVisible;
        public bool IsUpperVoltageCalibrationVisible
        {
            get
            {
                return _isUpperVoltageCalibrationVisible;
            }
            set
            {
                _isUpperVoltageCalibrationVisible = value;
                NotifyOfPropertyChange(() => IsUpperVoltageCalibrationVisible);
            }
        }

        private bool _isLowAmpsCalibrationVisible;
        public bool IsLowAmpsCalibrationVisible
        {
            get
            {
                return _isLowAmpsCalibrationVisible;
            }
            set
            {
                _isLowAmpsCalibrationVisible = value;
                NotifyOfPropertyChange(() => IsLowAmpsCalibrationVisible);
            }
        }

        private bool _isUpperAmpsCalibrationVisible;
        public bool IsUpperAmpsCalibrationVisible
        {
            get
            {
                return _isUpperAmpsCalibrationVisible;
            }
            set
            {
                _isUpperAmpsCalibrationVisible = value;
                NotifyOfPropertyChange(() => IsUpperAmpsCalibrationVisible);
            }
        }

        private bool _isVoltageCalibrationMessageVisible;
        /// <summary>
        /// Shown with the completion text after a finished calibration, and hidden when the view is
        /// activated or a new voltage recalibration begins.
        /// </summary>
        public bool IsVoltageCalibrationMessageVisible
        {
            get
            {
                return _isVoltageCalibrationMessageVisible;
            }
            set
            {
                _isVoltageCalibrationMessageVisible = value;
                NotifyOfPropertyChange(() => IsVoltageCalibrationMessageVisible);
            }
        }

        private bool _isAmpsCalibrationMessageVisible;
        public bool IsAmpsCalibrationMessageVisible
        {
            get
            {
                return _isAmpsCalibrationMessageVisible;
            }
            set
            {
                _isAmpsCalibrationMessageVisible = value;
                NotifyOfPropertyChange(() => IsAmpsCalibrationMessageVisible);
            }
        }

        private string _voltageCalibrationMessage;
        public string VoltageCalibrationMessage
        {
            get
            {
                return _voltageCalibrationMessage;
            }
            set
            {
                _voltageCalibrationMessage = value;
                NotifyOfPropertyChange(() => VoltageCalibrationMessage);
            }
        }

        private string _ampsCalibrationMessage;
        public string AmpsCalibrationMessage
        {
            get
            {
                return _ampsCalibrationMessage;
            }
            set
            {
                _ampsCalibrationMessage = value;
                NotifyOfPropertyChange(() => AmpsCalibrationMessage);
            }
        }

        private bool _isRecalibrateVoltageEnabled;
        /// <summary>
        /// True in the viewing state and both voltage steps, false during amps calibration, so only
        /// one quantity can be calibrated at a time; the amps flag mirrors this.
        /// </summary>
        public bool IsRecalibrateVoltageEnabled
        {
            get
            {
                return _isRecalibrateVoltageEnabled;
            }
            set
            {
                _isRecalibrateVoltageEnabled = value;
                NotifyOfPropertyChange(() => IsRecalibrateVoltageEnabled);
            }
        }

        private bool _isVoltageLowNextEnabled;
        /// <summary>
        /// True only in the low voltage step; the upper step turns it off so the low reading cannot
        /// be taken twice.
        /// </summary>
        public bool IsVoltageLowNextEnabled
        {
            get
            {
                return _isVoltageLowNextEnabled;
            }
            set
            {
                _isVoltageLowNextEnabled = value;
                NotifyOfPropertyChange(() => IsVoltageLowNextEnabled);
            }
        }

        private bool _isRecalibrateAmpsEnabled;
        public bool IsRecalibrateAmpsEnabled
        {
            get
            {
                return _isRecalibrateAmpsEnabled;
            }
            set
            {
                _isRecalibrateAmpsEnabled = value;
                NotifyOfPropertyChange(() => IsRecalibrateAmpsEnabled);
            }
        }

        private bool _isAmpsLowNextEnabled;
        public bool IsAmpsLowNextEnabled
        {
            get
            {
                return _isAmpsLowNextEnabled;
            }
            set
            {
                _isAmpsLowNextEnabled = value;
                NotifyOfPropertyChange(() => IsAmpsLowNextEnabled);
            }
        }

        private string _recalibrateVoltageText;
        /// <summary>
        /// Switches between _recalibrateText and _cancelText, because the same button starts a
        /// calibration and, once one is running, cancels it.
        /// </summary>
        public string RecalibrateVoltageText
        {
            get
            {
                return _recalibrateVoltageText;
            }
            set
            {
                _recalibrateVoltageText = value;
                NotifyOfPropertyChange(() => RecalibrateVoltageText);
            }
        }

        private string _recalibrateAmpsText;
        public string RecalibrateAmpsText
        {
            get
            {
                return _recalibrateAmpsText;
            }
            set
            {
                _recalibrateAmpsText = value;
                NotifyOfPropertyChange(() => RecalibrateAmpsText);
            }
        }

        private float _voltageGain;
        /// <summary>
        /// Mirrors the gain now on the device; refreshed by ReadGainAndOffsetFromDevice on
        /// activation and by every WriteVoltageGainAndOffsetToDevice call.
        /// </summary>
        public float VoltageGain
        {
            get
            {
                return _voltageGain;
            }
            set
            {
                _voltageGain = value;
                NotifyOfPropertyChange(() => VoltageGain);
            }
        }

        private float _voltageOffset;
        public float VoltageOffset
        {
            get
            {
                return _voltageOffset;
            }
            set
            {
                _voltageOffset = value;
                NotifyOfPropertyChange(() => VoltageOffset);
            }
        }

        private float _voltageReading;
        /// <summary>
        /// A rolling average from _voltsRollingAverager rather than a single sample; the
        /// calibration steps read it as the measured voltage.
        /// </summary>
        public float VoltageReading
        {
            get
            {
                return _voltageReading;
            }
            set
            {
                _voltageReading = value;
                NotifyOfPropertyChange(() => VoltageReading);
            }
        }

        private float _ampsGain;
        public float AmpsGain
        {
            get
            {
                return _ampsGain;
            }
            set
            {
                _ampsGain = value;
                NotifyOfPropertyChange(() => AmpsGain);
            }
        }

        private float _ampsOffset;
        public float AmpsOffset
        {
            get
            {
                return _ampsOffset;
            }
            set
            {
                _ampsOffset = value;
                NotifyOfPropertyChange(() => AmpsOffset);
            }
        }

        private float _ampsReading;
        public float AmpsReading
        {
            get
            {
                return _ampsReading;
            }
            set
            {
                _ampsReading = value;
                NotifyOfPropertyChange(() => AmpsReading);
            }
        }

        private float _lowVoltageValue;
        /// <summary>
        /// Target voltage for the low point, zeroed on entering the low step; ComputeGain and
        /// ComputeOffset use it and UpperVoltageValue as the wanted outputs.
        /// </summary>
        public float LowVoltageValue
        {
            get
            {
                return _lowVoltageValue;
            }
            set
            {
                _lowVoltageValue = value;
                NotifyOfPropertyChange(() => LowVoltageValue);
            }
        }

        private float _upperVoltageValue;
        public float UpperVoltageValue
        {
            get
            {
                return _upperVoltageValue;
            }
            set
            {
                _upperVoltageValue = value;
                NotifyOfPropertyChange(() => UpperVoltageValue);
            }
        }

        private float _lowAmpsValue;
        public float LowAmpsValue
        {
            get
            {
                return _lowAmpsValue;
            }
            set
            {
                _lowAmpsValue = value;
                NotifyOfPropertyChange(() => LowAmpsValue);
            }
        }

        private float _upperAmpsValue;
        public float UpperAmpsValue
        {
            get
            {
                return _upperAmpsValue;
            }
            set
            {
                _upperAmpsValue = value;
                NotifyOfPropertyChange(() => UpperAmpsValue);
            }
        }

        private double _averageAmps;
        /// <summary>
        /// Filled only by the separate streamer started in StartStreaming, and reset to zero when
        /// that streamer stops.
        /// </summary>
        public double AverageAmps
        {
            get
            {
                return _averageAmps;
            }
            set
            {
                _averageAmps = value;
                NotifyOfPropertyChange(() => AverageAmps);
            }
        }

        private double _averageVolts;
        public double AverageVolts
        {
            get
            {
                return _averageVolts;
            }
            set
            {
                _averageVolts = value;
                NotifyOfPropertyChange(() => AverageVolts);
            }
        }

        /// <summary>
        /// Captured when a low calibration step is entered and written back to the device on cancel
        /// or on deactivation mid-calibration.
        /// </summary>
        private float _originalVoltageGain;
        private float _originalVoltageOffset;

        private float _originalAmpsGain;
        private float _originalAmpsOffset;

        /// <summary>
        /// Created anew on each StartStreaming call; StopStreaming works on whichever instance was
        /// created last.
        /// </summary>
        private ArcCharacteristicsStreamer _arcCharacteristicsStreamer;
        /// <summary>
        /// The averaged low-point reading, captured at the moment the upper step is entered and
        /// used as the lower measured value in the gain and offset calculation.
        /// </summary>
        protected float _tempLowVoltageReading;
        protected float _tempLowAmpsReading;

        #endregion Properties


        /// <summary>
        /// The state machine needs this instance so its states can set the bound properties; the
        /// initial state is set on activation, not here.
        /// </summary>
        public SmartStingerArcCharacteristicsViewModel()
        {
            DisplayName = "SmartStinger - Arc Characteristics";

            StateMachine = new ArcCharacteristicsCalibrationStateMachine<SmartStingerArcCharacteristicsViewModel>(this);
        }

        /// <summary>
        /// Recreated on every activation, so averages from an earlier visit to the tab do not carry
        /// over.
        /// </summary>
        private ConcurrentTimedRollingAverage _voltsRollingAverager;
        private ConcurrentTimedRollingAverage _ampsRollingAverager;

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            await base.OnActivateAsync(cancellationToken);

            // Seeds the status from the manager because ArcStarted or ArcStopped may have fired
            // while this screen was not subscribed.
            ArcStatus = Devices.CommunicationManager.SmartStingerManager.IsArcActive ? _started : _stopped;

            HookEvents();

            // Both averagers must exist before the update event is hooked, since the handler adds
            // to them on the first sample.
            _voltsRollingAverager = new ConcurrentTimedRollingAverage
            {
                Interval = 500
            };
            _ampsRollingAverager = new ConcurrentTimedRollingAverage
            {
                Interval = 500
            };

            // Hooked after the averagers are built; subscribing earlier could deliver a sample to
            // a handler whose averager is still null.
            HookArcCharacteristicsUpdateEvent();

            // Query all the gain and offset params
            ReadGainAndOffsetFromDevice();

            // Gain and offset are read before streaming starts, so the displayed calibration is in
            // place before readings arrive.
            Devices.CommunicationManager.SmartStingerManager.StartStreamingArcCharacteristicsData();
            
            HideAmpsCalibrationMessage();
            HideVoltageCalibrationMessage();

            // Entering the viewing state hides all calibration panels and re-enables both
            // Recalibrate buttons with their normal text.
            StateMachine.SetState(new ViewVoltsAndAmpsState());
        }

        /// <summary>
        /// Unsubscribes first so no more samples or status events reach this screen, then undoes
        /// any open calibration before resetting the state.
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
            // Must come after the two checks above, because the viewing state clears the low
            // visibility flags those checks depend on.
            StateMachine.SetState(new ViewVoltsAndAmpsState());

            // Stopping the device stream here pairs with the start in OnActivateAsync, so
            // streaming runs only while the tab is active.
            Devices.CommunicationManager.SmartStingerManager.StopStreamingArcCharacteristicsData();
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
        }

        /// <summary>
        /// Sets visibility before the text; the completion message stays until a new recalibration
        /// of the same quantity or the next activation hides it.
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
        /// The same button means start in the viewing state and cancel in either voltage step, as
        /// decided by the current state.
        /// </summary>
        public void RecalibrateVoltage()
        {
            StateMachine.RecalibrateVoltagePressed();
        }

        /// <summary>
        /// Moves from the low to the upper step; the low reading is captured when the upper state
        /// is entered.
        /// </summary>
        public void VoltageLowNext()
        {
            StateMachine.VoltageLowNextPressed();
        }

        /// <summary>
        /// Finishes the voltage calibration by computing and writing gain and offset from the two
        /// captured points.
        /// </summary>
        public void VoltageUpperDone()
        {
            StateMachine.VoltageUpperDonePressed();
        }

        /// <summary>
        /// Start or cancel for amps, depending on the current state, the same as
        /// RecalibrateVoltage.
        /// </summary>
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
        /// Reads the whole calibration record, changes only the voltage fields and writes it back,
        /// so the current gain and offset on the device keep their values; the bound properties are
        /// updated afterwards to match.
        /// </summary>
        public void WriteVoltageGainAndOffsetToDevice(float gain, float offset)
        {
            var data = Devices.CommunicationManager.SmartStingerManager.GetArcCharacteristicsCalibration();
            data.WeldVoltageCalibrationGain = gain;
            data.WeldVoltageCalibrationOffset = offset;

            Devices.CommunicationManager.SmartStingerManager.SetArcCharacteristicsCalibration(data);

            VoltageGain = gain;
            VoltageOffset = offset;
        }

        /// <summary>
        /// Same read-modify-write as the voltage method but touching only the current fields,
        /// leaving the voltage calibration as read from the device.
        /// </summary>
        public void WriteAmpsGainAndOffsetToDevice(float gain, float offset)
        {
            var data = Devices.CommunicationManager.SmartStingerManager.GetArcCharacteristicsCalibration();
            data.WeldCurrentCalibrationGain = gain;
            data.WeldCurrentCalibrationOffset = offset;

            Devices.CommunicationManager.SmartStingerManager.SetArcCharacteristicsCalibration(data);

            AmpsGain = gain;
            AmpsOffset = offset;
        }

        /// <summary>
        /// Sends the trigger now held in the backing field, that is, the last value set through
        /// SelectedStickDiagnosticTrigger.
        /// </summary>
        public void SendStickDiagnosticsTrigger()
        {
            Devices.CommunicationManager.SmartStingerManager.SendDiagnosticsTrigger(_selectedStickDiagnosticTrigger);
        }

        /// <summary>
        /// Builds a separate averaging streamer on the same manager, independent of the per-sample
        /// rolling averagers that feed VoltageReading and AmpsReading.
        /// </summary>
        public void StartStreaming()
        {
            _arcCharacteristicsStreamer = new ArcCharacteristicsStreamer();
            _arcCharacteristicsStreamer.DeviceArcCharacteristicsStreamer = Devices.CommunicationManager.SmartStingerManager;
            _arcCharacteristicsStreamer.VoltsAveragerWindow = 1000;
            _arcCharacteristicsStreamer.AmpsAveragerWindows = 1000;
            // The streamer is configured fully before Initialize and Start, so these settings take
            // effect for the first reads.
            _arcCharacteristicsStreamer.NumberOfReadsToPrime = 5;
            _arcCharacteristicsStreamer.Initialize();
            // Subscribing before Start means an update raised as streaming begins still reaches
            // the handler.
            _arcCharacteristicsStreamer.Updated += _arcCharacteristicsStreamer_Updated;
            _arcCharacteristicsStreamer.Start();
        }

        /// <summary>
        /// Unsubscribes before stopping so no late update overwrites the zeroed averages set just
        /// after.
        /// </summary>
        public void StopStreaming()
        {
            _arcCharacteristicsStreamer.Updated -= _arcCharacteristicsStreamer_Updated;
            _arcCharacteristicsStreamer.Stop();
            AverageVolts = 0;
            AverageAmps = 0;
        }

        /// <summary>
        /// Copies the streamer's latest averages into the bound properties each time it reports an
        /// update.
        /// </summary>
        private void _arcCharacteristicsStreamer_Updated(object sender, EventArgs e)
        {
            AverageAmps = _arcCharacteristicsStreamer.AmpsAverage;
            AverageVolts = _arcCharacteristicsStreamer.VoltsAverage;
        }

        /// <summary>
        /// Two-point slope: wanted span divided by measured span. Example: targets 20 and 10,
        /// measured 21 and 11, gives (20 - 10) / (21 - 11) = 1.
        /// </summary>
        private float ComputeGain(float upperTarget, float lowerTarget, float upperActual, float lowerActual)
        {
            // Handle divide by zero first
            if (upperActual == lowerActual)
            {
                // Equal measured points would divide by zero, so a gain of 1 is returned; the
                // offset then becomes lowTarget minus lowActual.
                return 1;
            }

            var gain = (upperTarget - lowerTarget) / (upperActual - lowerActual);
            return gain;
        }

        /// <summary>
        /// Chooses the offset so the low point maps exactly onto its target. Example: gain 1,
        /// target 10, actual 11 gives 10 - 11 = -1, and 21 * 1 - 1 = 20 checks the upper point.
        /// </summary>
        private float ComputeOffset(float gain, float target, float actual)
        {
            var offset = target - (gain * actual);
            return offset;
        }


        /// <summary>
        /// Paired with UnhookEvents in deactivation, so each activation adds exactly one
        /// subscription per event and repeated visits do not stack handlers.
        /// </summary>
        private void HookEvents()
        {
            Devices.CommunicationManager.SmartStingerManager.ArcStarted += SmartStingerManager_ArcStarted;
            Devices.CommunicationManager.SmartStingerManager.ArcStopped += SmartStingerManager_ArcStopped;
            Devices.CommunicationManager.SmartStingerManager.StickStuck += SmartStingerManager_StickStuck;           
        }
        private void UnhookEvents()
        {
            Devices.CommunicationManager.SmartStingerManager.ArcStarted -= SmartStingerManager_ArcStarted;
            Devices.CommunicationManager.SmartStingerManager.ArcStopped -= SmartStingerManager_ArcStopped;
            Devices.CommunicationManager.SmartStingerManager.StickStuck -= SmartStingerManager_StickStuck;
        }


        /// <summary>
        /// Loads both voltage and current gain and offset from one calibration record into the
        /// bound properties.
        /// </summary>
        private void ReadGainAndOffsetFromDevice()
        {
            var data = Devices.CommunicationManager.SmartStingerManager.GetArcCharacteristicsCalibration();
            VoltageGain = data.WeldVoltageCalibrationGain;
            VoltageOffset = data.WeldVoltageCalibrationOffset;

            AmpsGain = data.WeldCurrentCalibrationGain;
            AmpsOffset = data.WeldCurrentCalibrationOffset;
        }

        /// <summary>
        /// Kept apart from HookEvents so OnActivateAsync can hook it only after the rolling
        /// averagers exist.
        /// </summary>
        private void HookArcCharacteristicsUpdateEvent()
        {
            Devices.CommunicationManager.SmartStingerManager.DeviceArcCharacteristicsUpdated += SmartStingerManager_DeviceArcCharacteristicsUpdated;
        }

        private void UnHookArcCharacteristicsUpdateEvent()
        {
            Devices.CommunicationManager.SmartStingerManager.DeviceArcCharacteristicsUpdated -= SmartStingerManager_DeviceArcCharacteristicsUpdated;
        }

        /// <summary>
        /// Each sample goes into a timed averager with its device timestamp, and the readings shown
        /// are the averages, not the raw sample, which smooths the values captured for calibration.
        /// </summary>
        private void SmartStingerManager_DeviceArcCharacteristicsUpdated(SmartGunArcCharacteristicsUpdateNetworkEventData data)
        {
            // The millisecond timestamp is cast to long to match the averager's time parameter.
            _voltsRollingAverager.Add(data.WeldVoltage, (long)data.TimeStamp_ms);
            _ampsRollingAverager.Add(data.WeldCurrent, (long)data.TimeStamp_ms);
            VoltageReading = (float)_voltsRollingAverager.Average;
            AmpsReading = (float)_ampsRollingAverager.Average;
        }

        /// <summary>
        /// Shows the stuck text at once and schedules its clearing, so the alert is a brief flash
        /// rather than a lasting state.
        /// </summary>
        private void SmartStingerManager_StickStuck()
        {
            StickStuckStatus = _stuck;
            // Declared null first so the callback lambda can capture the variable and dispose the
            // same timer it runs on.
            Timer timer = null;
            // System.Threading.Timer with a 1000 ms due time and infinite period fires once; the
            // callback clears the text and releases the timer.
            timer = new Timer(new TimerCallback((obj) =>
                {
                    StickStuckStatus = _notStuck;
                    timer.Dispose();
                }), null, 1000, Timeout.Infinite);  
        }

        /// <summary>
        /// Display texts for the status properties and the shared Recalibrate/Cancel button; the
        /// two protected ones are read by the nested states.
        /// </summary>
        private string _notStuck = "";
        private string _stuck = "Stick Stuck Detected";
        protected string _recalibrateText = "Recalibrate";
        protected string _cancelText = "Cancel";
        private string _started = "Started";
        private string _stopped = "Stopped";


        /// <summary>
        /// Mirrors the device's arc events into ArcStatus while the screen is active.
        /// </summary>
        private void SmartStingerManager_ArcStopped()
        {
            ArcStatus = _stopped;
        }

        private void SmartStingerManager_ArcStarted()
        {
            ArcStatus = _started;
        }

        #region STATE MACHINE CLASSES

        /// <summary>
        /// Idle state: all calibration panels hidden and both Recalibrate buttons active, so either
        /// quantity can start calibrating.
        /// </summary>
        public class ViewVoltsAndAmpsState : ArcCharacteristicsCalibrationState<SmartStingerArcCharacteristicsViewModel>
        {
            public override void Enter()
            {
                _stateManager.IsLowVoltageCalibrationVisible = false;
                _stateManager.IsUpperVoltageCalibrationVisible = false;
                _stateManager.IsLowAmpsCalibrationVisible = false;
                _stateManager.IsUpperAmpsCalibrationVisible = false;

                _stateManager.IsRecalibrateVoltageEnabled = true;
                _stateManager.IsRecalibrateAmpsEnabled = true;

                // Restores the button labels that a calibration step may have set to _cancelText.
                _stateManager.RecalibrateAmpsText = _stateManager._recalibrateText;
                _stateManager.RecalibrateVoltageText = _stateManager._recalibrateText;
            }

            public override void Exit()
            {
            }

            /// <summary>
            /// Clears any earlier completion message before starting a new voltage calibration.
            /// </summary>
            public override void RecalibrateVoltagePressed()
            {
                _stateManager.HideVoltageCalibrationMessage();

                _stateManager.StateMachine.SetState(new RecalibrateVoltsLowState());
            }

            /// <summary>
            /// Same start path for amps, hiding only the amps message.
            /// </summary>
            public override void RecalibrateAmpsPressed()
            {
                _stateManager.HideAmpsCalibrationMessage();

                _stateManager.StateMachine.SetState(new RecalibrateAmpsLowState());
            }
        }

        /// <summary>
        /// First voltage step: saves the current calibration, writes identity gain 1 and offset 0,
        /// and waits for the user to set the low point.
        /// </summary>
        public class RecalibrateVoltsLowState : ArcCharacteristicsCalibrationState<SmartStingerArcCharacteristicsViewModel>
        {
            public override void Enter()
            {
                _stateManager.IsLowVoltageCalibrationVisible = true;
                _stateManager.IsUpperVoltageCalibrationVisible = false;
                _stateManager.IsLowAmpsCalibrationVisible = false;
                _stateManager.IsUpperAmpsCalibrationVisible = false;

                _stateManager.IsRecalibrateVoltageEnabled = true;
                _stateManager.IsRecalibrateAmpsEnabled = false;

                // Clears both targets so values entered in an earlier calibration are not reused.
                _stateManager.LowVoltageValue = 0;
                _stateManager.UpperVoltageValue = 0;
                _stateManager.IsVoltageLowNextEnabled = true;
                
                _stateManager.RecalibrateVoltageText = _stateManager._cancelText;

                // Must run before the identity write below; in reverse order the saved originals
                // would be 1 and 0.
                _stateManager._originalVoltageGain = _stateManager.VoltageGain;
                _stateManager._originalVoltageOffset = _stateManager.VoltageOffset;

                // With gain 1 and offset 0 on the device, the two-point fit is taken against
                // readings made under an identity calibration.
                _stateManager.WriteVoltageGainAndOffsetToDevice(1, 0);
            }

            public override void Exit()
            {
            }

            /// <summary>
            /// Cancel: writes the saved originals back and returns to idle.
            /// </summary>
            public override void RecalibrateVoltagePressed()
            {
                _stateManager.WriteVoltageGainAndOffsetToDevice(_stateManager._originalVoltageGain, _stateManager._originalVoltageOffset);

                _stateManager.StateMachine.SetState(new ViewVoltsAndAmpsState());
            }

            /// <summary>
            /// Moving on triggers the low-reading capture in the upper state's Enter.
            /// </summary>
            public override void VoltageLowNextPressed()
            {
                _stateManager.StateMachine.SetState(new RecalibrateVoltsUpperState());
            }
        }

        /// <summary>
        /// Second voltage step: keeps the low panel shown, disables Next, and freezes the averaged
        /// low reading as its Enter runs.
        /// </summary>
        public class RecalibrateVoltsUpperState : ArcCharacteristicsCalibrationState<SmartStingerArcCharacteristicsViewModel>
        {
            public override void Enter()
            {
                _stateManager.IsLowVoltageCalibrationVisible = true;
                _stateManager.IsUpperVoltageCalibrationVisible = true;
                _stateManager.IsLowAmpsCalibrationVisible = false;
                _stateManager.IsUpperAmpsCalibrationVisible = false;

                _stateManager.IsRecalibrateVoltageEnabled = true;
                _stateManager.IsVoltageLowNextEnabled = false;

                _stateManager.IsRecalibrateAmpsEnabled = false;

                _stateManager.RecalibrateVoltageText = _stateManager._cancelText;

                // The low measured point is whatever VoltageReading averages to when Next is
                // pressed; later samples do not change it.
                _stateManager._tempLowVoltageReading = _stateManager.VoltageReading;               
            }

            /// <summary>
            /// Cancel from the upper step restores the same originals saved in the low step.
            /// </summary>
            public override void RecalibrateVoltagePressed()
            {
                _stateManager.WriteVoltageGainAndOffsetToDevice(_stateManager._originalVoltageGain, _stateManager._originalVoltageOffset);

                _stateManager.StateMachine.SetState(new ViewVoltsAndAmpsState());
            }

            /// <summary>
            /// Fits the line through (low reading, low target) and (current reading, upper target).
            /// Example: low 11→10, upper 21→20 gives gain 1 and offset -1, written to the device.
            /// </summary>
            public override void VoltageUpperDonePressed()
            {
                var gain = _stateManager.ComputeGain(_stateManager.UpperVoltageValue, _stateManager.LowVoltageValue, _stateManager.VoltageReading, _stateManager._tempLowVoltageReading);
                var offset = _stateManager.ComputeOffset(gain, _stateManager.LowVoltageValue, _stateManager._tempLowVoltageReading);
                _stateManager.WriteVoltageGainAndOffsetToDevice(gain, offset);

                // The message stays visible after returning to idle, until the next voltage
                // recalibration or activation hides it.
                _stateManager.ShowVoltageCalibrationMessage("Voltage calibration complete!");

                _stateManager.StateMachine.SetState(new ViewVoltsAndAmpsState());
            }

            public override void Exit()
            {
            }
        }

        /// <summary>
        /// First amps step, parallel to the voltage low step: save current gain and offset, write
        /// identity values, clear targets.
        /// </summary>
        public class RecalibrateAmpsLowState : ArcCharacteristicsCalibrationState<SmartStingerArcCharacteristicsViewModel>
        {
            public override void Enter()
            {
                _stateManager.IsLowVoltageCalibrationVisible = false;
                _stateManager.IsUpperVoltageCalibrationVisible = false;
                _stateManager.IsLowAmpsCalibrationVisible = true;
                _stateManager.IsUpperAmpsCalibrationVisible = false;

                _stateManager.IsRecalibrateVoltageEnabled = false;
                _stateManager.IsRecalibrateAmpsEnabled = true;

                _stateManager.LowAmpsValue = 0;
                _stateManager.UpperAmpsValue = 0;
                _stateManager.IsAmpsLowNextEnabled = true;

                _stateManager.RecalibrateAmpsText = _stateManager._cancelText;

                // Saved before the identity write below so cancel and deactivation can restore the
                // real values.
                _stateManager._originalAmpsGain = _stateManager.AmpsGain;
                _stateManager._originalAmpsOffset = _stateManager.AmpsOffset;

                _stateManager.WriteAmpsGainAndOffsetToDevice(1, 0);
            }

            public override void Exit()
            {
            }

            /// <summary>
            /// Cancel: puts back the saved amps gain and offset and returns to idle.
            /// </summary>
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
        /// Second amps step: shows both amps panels and freezes the averaged low current reading on
        /// entry.
        /// </summary>
        public class RecalibrateAmpsUpperState : ArcCharacteristicsCalibrationState<SmartStingerArcCharacteristicsViewModel>
        {
            public override void Enter()
            {
                _stateManager.IsLowVoltageCalibrationVisible = false;
                _stateManager.IsUpperVoltageCalibrationVisible = false;
                _stateManager.IsLowAmpsCalibrationVisible = true;
                _stateManager.IsUpperAmpsCalibrationVisible = true;

                _stateManager.IsRecalibrateVoltageEnabled = false;
                _stateManager.IsVoltageLowNextEnabled = false;

                _stateManager.IsRecalibrateAmpsEnabled = true;

                _stateManager.RecalibrateAmpsText = _stateManager._cancelText;

                // Captured when AmpsLowNext is pressed, the lower measured value for the amps fit.
                _stateManager._tempLowAmpsReading = _stateManager.AmpsReading;
            }

            public override void RecalibrateAmpsPressed()
            {
                _stateManager.WriteAmpsGainAndOffsetToDevice(_stateManager._originalAmpsGain, _stateManager._originalAmpsOffset);

                _stateManager.StateMachine.SetState(new ViewVoltsAndAmpsState());
            }

            /// <summary>
            /// Same two-point fit as voltage, using the amps targets, the frozen low reading and
            /// the current AmpsReading as the upper point.
            /// </summary>
            public override void AmpsUpperDonePressed()
            {
                var gain = _stateManager.ComputeGain(_stateManager.UpperAmpsValue, _stateManager.LowAmpsValue, _stateManager.AmpsReading, _stateManager._tempLowAmpsReading);
                var offset = _stateManager.ComputeOffset(gain, _stateManager.LowAmpsValue, _stateManager._tempLowAmpsReading);
                _stateManager.WriteAmpsGainAndOffsetToDevice(gain, offset);

                _stateManager.ShowAmpsCalibrationMessage("Amps calibration complete!");

                _stateManager.StateMachine.SetState(new ViewVoltsAndAmpsState());
            }

            public override void Exit()
            {
            }
        }
        #endregion STATE MACHINE CLASSES
    }
}
