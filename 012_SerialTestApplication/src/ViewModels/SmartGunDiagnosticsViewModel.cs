/*
 * Backs a diagnostics tab that lets a user push test values to the SmartGun manager reached
 * through Devices.CommunicationManager and watch what it reports back. Bound properties hold the
 * user's choices, and public action methods read them and forward them to the manager. The
 * language is the exception: its setter sends the value immediately. While the screen is active it
 * subscribes to the manager's workflow and operating-mode events and turns their data into display
 * strings, and deactivation removes those subscriptions. The weld-disable state lives in a private
 * flag that only the toggle method flips, so the button label and the device call change together.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Caliburn.Micro;
using CommonEventData.EventData;
using ConnectionStatusManager.EventHandlers;
using Quadavex.LiveArc.DevicesAPI.Utilities;
using System;

namespace SerialTestApplication.ViewModels
{
    public class SmartGunDiagnosticsViewModel : Screen, IScreenTabItem
    {
        /// <summary>
        /// Each option list calls EnumUtility.GetEnum on every read, while the user's choice is
        /// stored separately in the matching field.
        /// </summary>
        public IEnumerable<object> Languages => EnumUtility.GetEnum<Languages_t>();
        private Languages_t _selectedLanguage;
        public Languages_t SelectedLanguage
        {
            get { return _selectedLanguage; }
            set
            {
                _selectedLanguage = value;
                NotifyOfPropertyChange(() => SelectedLanguage);
                // Unlike the workflow and step setters, this one forwards the value to the device
                // at once. Every assignment reaches the manager, including the English default set
                // on each activation.
                Devices.CommunicationManager.SmartGunManager.SetLanguage(value);
            }
        }
        public IEnumerable<object> Workflows => EnumUtility.GetEnum<WorkflowID_t>();
        private WorkflowID_t _selectedWorkflow;
        /// <summary>
        /// The workflow is only stored here. It reaches the device together with the step only when
        /// UpdateActiveWorkflowAndStep runs.
        /// </summary>
        public WorkflowID_t SelectedWorkflow
        {
            get { return _selectedWorkflow; }
            set
            {
                _selectedWorkflow = value;
                NotifyOfPropertyChange(() => SelectedWorkflow);
            }
        }
        public IEnumerable<object> Steps => EnumUtility.GetEnum<MIGWorkflowSteps_t>();
        private MIGWorkflowSteps_t _selectedStep;
        public MIGWorkflowSteps_t SelectedStep
        {
            get { return _selectedStep; }
            set
            {
                _selectedStep = value;
                NotifyOfPropertyChange(() => SelectedStep);
            }
        }
        private string _activeWorkflowStatus;
        public string ActiveWorkflowStatus
        {
            get { return _activeWorkflowStatus; }
            set
            {
                _activeWorkflowStatus = value;
                NotifyOfPropertyChange(() => ActiveWorkflowStatus);
            }
        }
        private string _operatingModeValue;
        public string OperatingModeValue
        {
            get { return _operatingModeValue; }
            set
            {
                _operatingModeValue = value;
                NotifyOfPropertyChange(() => OperatingModeValue);
            }
        }
        private string _disableWeldStatusText;
        public string DisableWeldStatusText
        {
            get { return _disableWeldStatusText; }
            set
            {
                _disableWeldStatusText = value;
                NotifyOfPropertyChange(() => DisableWeldStatusText);
            }
        }
        private string _weldToggleButtonText;

        public string WeldToggleButtonText
        {
            get { return _weldToggleButtonText; }
            set
            {
                _weldToggleButtonText = value;
                NotifyOfPropertyChange(() => WeldToggleButtonText);
            }
        }

        private int _scoreValue;
        public int ScoreValue
        {
            get { return _scoreValue; }
            set
            {
                _scoreValue = value;
                NotifyOfPropertyChange(() => ScoreValue);
            }
        }

        private bool _passCompleteValue;
        public bool PassCompleteValue
        {
            get { return _passCompleteValue; }
            set
            {
                _passCompleteValue = value;
                NotifyOfPropertyChange(() => PassCompleteValue);
            }
        }

        private int _weldPassValue;
        public int WeldPassValue
        {
            get { return _weldPassValue; }
            set
            {
                _weldPassValue = value;
                NotifyOfPropertyChange(() => WeldPassValue);
            }
        }
        private bool _weldCompleteValue;
        public bool WeldCompleteValue
        {
            get { return _weldCompleteValue; }
            set
            {
                _weldCompleteValue = value;
                NotifyOfPropertyChange(() => WeldCompleteValue);
            }
        }

        private int _numberOfWeldPassesValue;
        public int NumberOfWeldPassesValue
        {
            get { return _numberOfWeldPassesValue; }
            set
            {
                _numberOfWeldPassesValue = value;
                NotifyOfPropertyChange(() => NumberOfWeldPassesValue);
            }
        }

        /// <summary>
        /// True while welding has been turned off through ToggleDisableWeldMode. It is an instance
        /// field, so it keeps its value across deactivation and reactivation of this screen.
        /// </summary>
        private bool _isWeldDisabled;

        public SmartGunDiagnosticsViewModel()
        {
            DisplayName = "SmartGun - Diagnostics";
        }

        protected override async Task OnActivateAsync(CancellationToken cancellationToken)
        {
            await base.OnActivateAsync(cancellationToken);
            // The label names the action the button will take next, so a disabled state shows
            // "Enable Weld". Recomputing it here keeps the label in line with the flag after
            // reactivation.
            DisableWeldStatusText = _isWeldDisabled ? "Enable Weld" : "Disable Weld";
            HookEvents();
            // Resets the language to English on every activation, and the setter also sends that
            // choice to the device.
            SelectedLanguage = Languages_t.English;
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            await base.OnDeactivateAsync(close, cancellationToken);
            // Removing the handlers stops event updates to this screen while it is inactive.
            // Because each subscribed delegate references this instance, unhooking also stops the
            // manager's events from holding on to it.
            UnhookEvents();
        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
        }

        public void UpdateActiveWorkflowAndStep()
        {
            // Sends the values last chosen through the two selection properties as one pair.
            Devices.CommunicationManager.SmartGunManager.SetWorkflowAndStep(_selectedWorkflow, _selectedStep);
        }

        public void SetScore()
        {
            // The pass flag is derived from the score with a strict comparison: a score of 80
            // sends false with 80, while 81 sends true with 81.
            Devices.CommunicationManager.SmartGunManager.SendScore(ScoreValue > 80, ScoreValue);
        }

        public void SetWeldPassInfo()
        {
            // Passes the four bound values in the order count of passes, current pass, pass
            // complete, weld complete.
            Devices.CommunicationManager.SmartGunManager.SendWeldPassInfo(NumberOfWeldPassesValue, WeldPassValue, PassCompleteValue, WeldCompleteValue);
        }

        public void ToggleDisableWeldMode()
        {
            // Each branch updates the label, the flag and the device together, with the label
            // naming the opposite of the new state. For example, disabling sets "Enable Weld" and
            // calls DisableWelding(true).
            if (_isWeldDisabled)
            {
                DisableWeldStatusText = "Disable Weld";
                _isWeldDisabled = false;
                Devices.CommunicationManager.SmartGunManager.DisableWelding(false);
            }
            else
            {
                DisableWeldStatusText = "Enable Weld";
                _isWeldDisabled = true;
                Devices.CommunicationManager.SmartGunManager.DisableWelding(true);
            }
        }

        public void SetToSimMode()
        {
            Devices.CommunicationManager.SmartGunManager.SetOperatingMode(OperatingMode_t.Sim);
        }

        public void ToggleWeldState()
        {

        }

        private void HookEvents()
        {
            Devices.CommunicationManager.SmartGunManager.WorkflowUpdated += SmartGunManager_WorkflowUpdated;
            Devices.CommunicationManager.SmartGunManager.OperatingModeChanged += SmartGunManager_OperatingModeChanged;
        }

        private void UnhookEvents()
        {
            Devices.CommunicationManager.SmartGunManager.WorkflowUpdated -= SmartGunManager_WorkflowUpdated;
            Devices.CommunicationManager.SmartGunManager.OperatingModeChanged -= SmartGunManager_OperatingModeChanged;
        }

        private void SmartGunManager_WorkflowUpdated(WorkflowActionNetworkEventData data)
        {
            // Builds a three-line status text of workflow, step and action ID, each converted to
            // text by string concatenation.
            ActiveWorkflowStatus = data.Workflow + Environment.NewLine + data.WorkFlowStep + Environment.NewLine + data.WorkflowStepActionID;
        }

        private void SmartGunManager_OperatingModeChanged(OperatingMode_t operatingMode)
        {
            // Shows the reported mode as its enum name, so a switch made by SetToSimMode appears
            // here only once the manager raises the event.
            OperatingModeValue = operatingMode.ToString();
        }
    }
}
