/*
 * Xunit tests that drive the smart gun screens of the serial test application against the
 * simulated gun behind the router box. Each test opens a view model through the base class's Open,
 * which connects to a freshly reset router box. It then checks one of two things: the last event
 * the gun received under an ID after a property or method call on the screen, or the screen's
 * display strings after events are pushed from the gun. Outgoing checks read right after the call.
 * Incoming ones poll with Until, because pushed events are handled on another thread.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using Caliburn.Micro;
using CommonEventData.EventData;
using Quadavex.LiveArc.DevicesAPI;
using RouterNetwork;
using SerialTestApplication.ViewModels;
using Xunit;
using static CommonEventData.EventData.GenericEventIDs;
using SharedDevices = Quadavex.LiveArc.Shared.Devices.CommunicationManager;

namespace SerialTestApplication.Tests
{
    /// <summary>
    /// xunit makes a new instance for each test, so the base constructor connects anew every time
    /// and Dispose closes the opened screen and disconnects.
    /// </summary>
    public class GunScreenTests : ScreenTest
    {
        /// <summary>
        /// Collects the four status strings in a fixed order, so that one Assert.Equal can compare
        /// the whole board.
        /// </summary>
        static string[] Statuses(PowerDistributionBoardViewModel board)
        {
            return new[] { board.ScreenCoveredStatus, board.PowerButtonStatus, board.GroundCurrentStatus, board.ArmCurrentStatus };
        }

        [Fact]
        public void PowerBoardShowsItsInputsAndTheSimulateActionsChangeThem()
        {
            // Set before opening, so the first assertion shows that the board reads its inputs on
            // activation; the other three inputs still show their reset state.
            RouterBox.SetPowerBoardGPIO(PowerBoardGPIOIDs.POWER_BUTTON_PRESSED, true);
            var board = Open<PowerDistributionBoardViewModel>();
            Assert.Equal(new[] { "Screen Open", "Power Button Pressed", "Ground Current Not Detected", "Arm Current Not Detected" }, Statuses(board));

            // Each Simulate action flips one input. The assertion follows without Until, so the
            // statuses must be updated before these calls return.
            board.SimulateCloseScreenCover();
            board.SimulatePowerButtonNotPressed();
            board.SimulateGroundCurrentDetected();
            board.SimulateArmCurrentDetected();
            Assert.Equal(new[] { "Screen Closed", "Power Button Not Pressed", "Ground Current Detected", "Arm Current Detected" }, Statuses(board));

            // Going back to the starting values shows that each action works in both directions,
            // not only away from the reset state.
            board.SimulateOpenScreenCover();
            board.SimulatePowerButtonPressed();
            board.SimulateGroundCurrentNotDetected();
            board.SimulateArmCurrentNotDetected();
            Assert.Equal(new[] { "Screen Open", "Power Button Pressed", "Ground Current Not Detected", "Arm Current Not Detected" }, Statuses(board));
        }

        [Fact]
        public void SmartGunScreenShowsTheGunsReadingsAndSendsItsRequests()
        {
            // Opening the screen by itself enables soft button and accelerometer updates on the
            // gun.
            var gun = Open<SmartGunViewModel>();
            Assert.True(Last<SmartGunButtonEventsEnabledNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_PC_SOFT_BUTTON_HANDLING).AreSoftButtonUpdatesEnabled);
            Assert.True(Last<AccelerometerStatusUpdatesEnabledNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_ACCELEROMETER_STATUS_UPDATES_ENABLED).AreAccelerometerUpdatesEnabled);

            // These five events are handled asynchronously, so the screen's strings are polled as
            // one tuple rather than asserted one by one.
            Gun.Push(GENERIC_COMM_EVENT_ID_PC_TRIGGER_UPDATE, new TriggerStatusNetworkEventData { TriggerStatus = TriggerStatus_t.TRIGGER_STATUS_PULLED });
            Gun.Push(GENERIC_COMM_EVENT_ID_PC_SOFT_BUTTON_CHANGED, new SmartGunButtonChangedNetworkEventData { SoftButtonID = SoftButtonID_t.SOFT_BUTTON_LEFT, SoftButtonAction = SoftButtonAction_t.SOFT_BUTTON_ACTION_SHORT_PRESS });
            Gun.Push(GENERIC_COMM_EVENT_ID_PC_SOFT_BUTTON_CHANGED, new SmartGunButtonChangedNetworkEventData { SoftButtonID = SoftButtonID_t.SOFT_BUTTON_RIGHT, SoftButtonAction = SoftButtonAction_t.SOFT_BUTTON_ACTION_SHORT_PRESS_RELEASED });
            Gun.Push(GENERIC_COMM_EVENT_ID_DEVICE_TEMPERATURE_UPDATE, new TemperatureStatusNetworkEventData { Temperature = TempStatus_t.TEMP_STATUS_WARNING });
            Gun.Push(GENERIC_COMM_EVENT_ID_ACCELEROMETER_STATUS_UPDATE, new AccelerometerStatusNetworkEventData { X = 1, Y = -2, Z = 9.5f });
            // The pushed trigger status is shown as the TriggerStatus_t.PULLED name, while the
            // read at 151 shows TRIGGER_STATUS_PULLED. The temperature shows its full enum name,
            // and floats show in their shortest form, so 9.5f becomes "9.5".
            Until(() => (gun.TriggerStatus, gun.LeftButtonStatus, gun.RightButtonStatus, gun.BoardTemperatureValue, gun.AccelerometerZValue)
                == (TriggerStatus_t.PULLED.ToString(), "Pressed", "Released", "TEMP_STATUS_WARNING", "9.5"), "the readings");
            // X and Y arrive in the same event as Z, so once Z is seen they need no wait of their
            // own.
            Assert.Equal(new[] { "1", "-2", "9.5" }, new[] { gun.AccelerometerXValue, gun.AccelerometerYValue, gun.AccelerometerZValue });

            // Asserted right away, so ReadTriggerStatus returns only after the gun has answered.
            gun.ReadTriggerStatus();
            Assert.Equal(TriggerStatus_t.TRIGGER_STATUS_PULLED.ToString(), gun.TriggerReadStatus);
            // Setting the property sends the IR LED event at once; no method call is needed.
            gun.SelectedIRLEDState = IRLEDState_t.IR_LED_SET_C_ON;
            Assert.Equal(IRLEDState_t.IR_LED_SET_C_ON, Last<IRLEDNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_PC_IRLED).IRLEDState);

            // Pairs each Load method with the workflow step it must send. All five go out under
            // workflow OFF_ON_X.
            var screens = new (Action Load, MIGWorkflowSteps_t Step)[] { (gun.LoadIdleScreen, MIGWorkflowSteps_t.MAIN_DUMMY_STEP_IDLE_SCREEN_PREP),
                (gun.LoadTackingScreen, MIGWorkflowSteps_t.TACKING_DUMMY_QUESTION_SCREEN_PREP), (gun.LoadRedScreen, MIGWorkflowSteps_t.MAIN_DUMMY_ERROR_SCREEN_PREP),
                (gun.LoadGreenScreen, MIGWorkflowSteps_t.MAIN_DUMMY_INFO_SCREEN_10_SEC_PREP), (gun.LoadBlueScreen, MIGWorkflowSteps_t.MAIN_DUMMY_WARNING_STEP_RESET_ERROR_PREP) };
            foreach (var (load, step) in screens)
            {
                load();
                // Read after each load, so every assertion checks the event of that load and not
                // of an earlier one.
                var workflow = Last<WorkflowUpdateNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_ACTION_WORKFLOW_FROM_PC);
                Assert.Equal((WorkflowID_t.OFF_ON_X, (byte)step), (workflow.Workflow, workflow.WorkFlowStep));
            }

            // Opened again with the gun unplugged, the screen's three requests time out. The router box
            // reports each after the send returned, from its own thread, so the shell's OnError can
            // disconnect (which sends to the gun again) outside the send.
            ScreenExtensions.TryDeactivateAsync(gun, false).Wait();
            // Unplugged between deactivation and activation, so the requests the screen makes on
            // activation get no answer.
            Gun.IsAttached = false;
            // A concurrent queue, because the handler runs on the router box's thread while the
            // test reads it.
            var errorThreads = new ConcurrentQueue<int>();
            CommunicationManager.CommunicationManagerErrorEventHandler onError = e => errorThreads.Enqueue(Environment.CurrentManagedThreadId);
            SharedDevices.Instance.OnError += onError;
            ScreenExtensions.TryActivateAsync(gun).Wait();
            // One error is expected for each unanswered request.
            Until(() => errorThreads.Count == 3, "a timeout for each request");
            // Unsubscribed before the assertions, so a failure does not leave this handler on the
            // shared singleton for later tests.
            SharedDevices.Instance.OnError -= onError;
            // No error was raised on the test's thread, so none came from inside a send made
            // during activation.
            Assert.DoesNotContain(Environment.CurrentManagedThreadId, errorThreads);
            Assert.False(SharedDevices.SmartGunManager.IsConnected);
        }

        [Fact]
        public void DiagnosticsScreenSendsItsSettingsAndShowsTheGunsWorkflowAndMode()
        {
            var diagnostics = Open<SmartGunDiagnosticsViewModel>();
            // Opening this screen sends the language selection, which is English here.
            Assert.Equal(Languages_t.English, Last<LanguagesNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_LANGUAGE_SELECT_UPDATE_FROM_PC).Language);

            diagnostics.SelectedWorkflow = WorkflowID_t.LIVEARC_MIG;
            diagnostics.SelectedStep = MIGWorkflowSteps_t.TACKING_DUMMY_QUESTION_SCREEN_PREP;
            // The selected workflow and step go out together in one update, with the step carried
            // as a byte.
            diagnostics.UpdateActiveWorkflowAndStep();
            var workflow = Last<WorkflowUpdateNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_ACTION_WORKFLOW_FROM_PC);
            Assert.Equal((WorkflowID_t.LIVEARC_MIG, (byte)MIGWorkflowSteps_t.TACKING_DUMMY_QUESTION_SCREEN_PREP), (workflow.Workflow, workflow.WorkFlowStep));

            diagnostics.ScoreValue = 81;
            // A score of 81 goes out as a byte, flagged as passing.
            diagnostics.SetScore();
            var score = Last<ScoreCalculatedNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_ACTION_SCORE_FROM_PC);
            Assert.Equal((true, (byte)81), (score.IsPassing, score.Score));
            diagnostics.NumberOfWeldPassesValue = 3;
            diagnostics.WeldPassValue = 2;
            diagnostics.PassCompleteValue = true;
            // With pass 2 of 3 complete, the event still reports the weld as not complete.
            diagnostics.SetWeldPassInfo();
            var pass = Last<WeldPassInfoNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_PC_WELD_PASS_INFO);
            Assert.Equal(((byte)3, (byte)2, true, false), (pass.NumPass, pass.PresentPass, pass.IsPassComplete, pass.IsWeldComplete));

            diagnostics.ToggleDisableWeldMode();
            // After the first toggle the weld is disabled, and the label offers the opposite
            // action.
            Assert.True(Last<SmartGunPCWeldDisableNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_OPERALTING_MODE_CONFIG).IsPCWeldDisabled);
            Assert.Equal("Enable Weld", diagnostics.DisableWeldStatusText);
            // Another screen opened, then this one again: the label still follows the state.
            ScreenExtensions.TryDeactivateAsync(diagnostics, false).Wait();
            ScreenExtensions.TryActivateAsync(diagnostics).Wait();
            Assert.Equal("Enable Weld", diagnostics.DisableWeldStatusText);
            // A second toggle enables the weld again.
            diagnostics.ToggleDisableWeldMode();
            Assert.False(Last<SmartGunPCWeldDisableNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_OPERALTING_MODE_CONFIG).IsPCWeldDisabled);

            // The gun reports the mode it is set to, and its workflow actions.
            diagnostics.SetToSimMode();
            Gun.Push(GENERIC_COMM_EVENT_ID_PC_WORKFLOW_UPDATE, new WorkflowActionNetworkEventData { Workflow = WorkflowID_t.LIVEARC_MIG, WorkFlowStep = 4,
                WorkflowStepActionID = WorkflowStepActionID_t.WORKFLOW_ACTION_RIGHT_BUTTON_NAVIGATION_REQUEST });
            // Both values arrive asynchronously, so the test waits until neither is null before
            // comparing.
            Until(() => diagnostics.OperatingModeValue != null && diagnostics.ActiveWorkflowStatus != null, "the mode and workflow");
            Assert.Equal(OperatingMode_t.Sim.ToString(), diagnostics.OperatingModeValue);
            // The workflow status shows three lines: the workflow name, the step number and the
            // action name.
            Assert.Equal(new[] { "LIVEARC_MIG", "4", "WORKFLOW_ACTION_RIGHT_BUTTON_NAVIGATION_REQUEST" }, diagnostics.ActiveWorkflowStatus.Split(Environment.NewLine));
        }

        [Fact]
        public void GeneralScreenShowsVersionsWritesTheVibrationConfigurationAndReadsTheEventLog()
        {
            // Set before opening, so activation reads them. The revisions are shown as decimal
            // strings.
            Gun.FirmwareRevision = 12;
            Gun.HardwareRevision = 3;
            var general = Open<SmartGunGeneralViewModel>();
            Assert.Equal(("12", "3", FirmwareImageType_t.IMAGE_TYPE_APP.ToString()), (general.FirmwareVersion, general.HardwareVersion, general.ApplicationType));

            general.SelectedGuideHigh = VIBRATION_PATTERN_ID.VIBRATION_PATTERN_8_Hz;
            general.SelectedGuideButton = VIBRATION_PATTERN_ID.VIBRATION_PATTERN_4_Hz;
            general.OutOfRangeDetectPeriodValue = 500;
            general.MinimumPulsePeriodValue = 40;
            general.WriteVibrationConfiguration();
            // Changed locally after the write, so that the read-back proves the values come from
            // the gun and not from the untouched property.
            general.SelectedGuideHigh = VIBRATION_PATTERN_ID.VIBRATION_PATTERN_OFF;
            general.ReadVibrationConfiguration();
            Assert.Equal((VIBRATION_PATTERN_ID.VIBRATION_PATTERN_8_Hz, VIBRATION_PATTERN_ID.VIBRATION_PATTERN_4_Hz, (ushort)500, (ushort)40),
                (general.SelectedGuideHigh, general.SelectedGuideButton, general.OutOfRangeDetectPeriodValue, general.MinimumPulsePeriodValue));

            // The simulated gun logs every event it received: one line each.
            int received = Gun.Received.Count;
            // The count is taken before ReadEventLog, so the log requests themselves are not among
            // the lines expected.
            general.ReadEventLog();
            // RemoveEmptyEntries drops the empty piece left after the final newline.
            string[] lines = general.EventLog.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(received, lines.Length);
            // The vibration write from above is in the log, found by its event id as a byte.
            Assert.Contains(lines, l => l.Contains("id " + (byte)GENERIC_COMM_EVENT_ID_VIBRATOR_PATTER_FROM_PC + ", line 8"));
        }

        [Fact]
        public void GuidesScreenSendsTheLimitsThenSweepsTheParametersUntilTheTriggerIsReleased()
        {
            var guides = Open<SmartGunGuidesViewModel>();
            // These settings are made before ToggleRunSmartGuide, which starts the run by sending
            // the limits and then the sweeping updates.
            guides.IsTracking = true;
            guides.IsStopGuideOnTriggerReleaseEnabled = true;
            guides.OrientationAngle = 90;
            guides.ToggleRunSmartGuide();

            var limits = Last<SmartGuideParameterLimitsUpdateNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_ACTION_SMARTGUIDE_LIMITS_FROM_PC);
            // Work angle limits are 30 to 60 with target 45; the CTWD_x100 target is 50 and the
            // travel speed_x10 target is 200.
            Assert.Equal(new short[] { 30, 45, 60, 50, 200 }, new[] { limits.LowerLimits.workAngle, limits.Target.workAngle, limits.UpperLimits.workAngle,
                limits.Target.CTWD_x100, limits.Target.travelSpeed_x10 });
            // Work angle runs 40, 41, ... 50 and back.
            Until(() => Last<SmartGuideUpdateNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_ACTION_SMART_GUIDE_FROM_PC)?.Parameters.workAngle == 50, "the sweep to its max");
            // The sweep may already have moved past 50 here, so only the orientation and status of
            // the latest update are checked.
            var guide = Last<SmartGuideUpdateNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_ACTION_SMART_GUIDE_FROM_PC);
            Assert.Equal(((short)90, (byte)1), (guide.OrientationAngle, guide.Status));
            // Seeing 49 right after 50 shows that the sweep turns back rather than wrapping. No ?.
            // is needed, since an update already exists.
            Until(() => Last<SmartGuideUpdateNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_ACTION_SMART_GUIDE_FROM_PC).Parameters.workAngle == 49, "the sweep to turn");

            Gun.Push(GENERIC_COMM_EVENT_ID_PC_ACTIVE_PARAMETER_UPDATE, new SmartGuideActiveParameterUpdateNetworkEventData { ActiveParameter = SmartGuideParameterName_t.SMART_GUIDE_PARAMETER_AIM });
            Gun.Push(GENERIC_COMM_EVENT_ID_PC_HAPTIC_UPDATE, new SmartGuideHapticFeedbackStatusNetworkEventData { Status = FeedbackStatus_t.HAPTIC_FEEDBACK_BUZZ_LOW });
            // Releasing the trigger must stop the sweep, because stop on trigger release was
            // enabled above.
            Gun.Push(GENERIC_COMM_EVENT_ID_PC_TRIGGER_UPDATE, new TriggerStatusNetworkEventData { TriggerStatus = TriggerStatus_t.TRIGGER_STATUS_RELEASED });
            Until(() => (guides.TriggerStatus, guides.ActiveParameter, guides.HapticFeedbackState)
                == (TriggerStatus_t.NOT_PULLED.ToString(), "SMART_GUIDE_PARAMETER_AIM", "HAPTIC_FEEDBACK_BUZZ_LOW"), "the gun's events");
            // The first sleep lets any update already in flight land before counting. An equal
            // count after a second sleep means no more sweep updates were sent.
            System.Threading.Thread.Sleep(100);
            int sent = Gun.Received.Count(r => r.ID == GENERIC_COMM_EVENT_ID_ACTION_SMART_GUIDE_FROM_PC);
            System.Threading.Thread.Sleep(100);
            Assert.Equal(sent, Gun.Received.Count(r => r.ID == GENERIC_COMM_EVENT_ID_ACTION_SMART_GUIDE_FROM_PC));
        }
    }
}
