/*
 * Exercises the gun manager against the simulated gun in both directions. The first test issues
 * each outgoing call, then reads back the last payload the simulated gun received for that event
 * ID, and checks how values were scaled, truncated and packed. The second test subscribes to the
 * manager's events and pushes messages from the simulated gun. It waits for the recorded names,
 * then checks the state properties the manager keeps from those messages.
 */
using CommonEventData.EventData;
using Xunit;
using static CommonEventData.EventData.GenericEventIDs;

namespace DevicesAPI.Tests
{
    public class SmartGunTests : DeviceTest
    {
        [Fact]
        public void CallsReachTheGunWithTheirPayload()
        {
            var gun = Manager.SmartGunManager;
            gun.SetIRLEDState(IRLEDState_t.TopArmLEDActive);
            gun.EnableButtons(true);
            gun.SetWorkflowAndStep(WorkflowID_t.OFF_ON_X, MIGWorkflowSteps_t.MAIN_DUMMY_ERROR_SCREEN_PREP);
            gun.EnableTemperatureUpdates(true);
            gun.EnableAccelerometerUpdates(true);
            // The values come in three groups of five: lower limits, then target, then upper
            // limits. Each group is ordered work angle, travel angle, CTWD, travel speed, aim. The
            // checks below pick fields from all three groups.
            gun.SetSmartGuideParameterLimits(40, 10, 1.5, 7.5, -0.5, 45, 15, 1.6, 8, 0, 50, 20, 1.7, 8.5, 0.5);
            gun.SetSmartGuideParameters(45.6, 12.2, 1.237, 12.34, -0.25, 90, true, true, false, false, false, true);
            gun.SetSmartGuideFeedbackConfiguration(GuideFeedbackConfigurationState_t.GUIDE_FEEDBACK_PRETEST_ONLY);
            gun.SendScore(true, 81);
            gun.SendWeldPassInfo(3, 2, true, false);
            gun.DisableWelding(true);

            // The assertions follow the calls with no wait, so each call is expected to have
            // reached the simulated gun by the time it returns.
            Assert.Equal(IRLEDState_t.TopArmLEDActive, Last<IRLEDNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_PC_IRLED).IRLEDState);
            Assert.True(Last<SmartGunButtonEventsEnabledNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_PC_SOFT_BUTTON_HANDLING).AreSoftButtonUpdatesEnabled);
            var workflow = Last<WorkflowUpdateNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_ACTION_WORKFLOW_FROM_PC);
            // The step travels as a byte, so the enum is cast for the tuple comparison.
            Assert.Equal((WorkflowID_t.OFF_ON_X, (byte)MIGWorkflowSteps_t.MAIN_DUMMY_ERROR_SCREEN_PREP), (workflow.Workflow, workflow.WorkFlowStep));
            Assert.True(Last<TemperatureStatusUpdatesEnabledNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_TEMPERATURE_UPDATES_ENABLED).AreTemperatureUpdatesEnabled);
            Assert.True(Last<AccelerometerStatusUpdatesEnabledNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_ACCELEROMETER_STATUS_UPDATES_ENABLED).AreAccelerometerUpdatesEnabled);
            var limits = Last<SmartGuideParameterLimitsUpdateNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_ACTION_SMARTGUIDE_LIMITS_FROM_PC);
            // Each scaled field holds the value multiplied by its suffix. Lower CTWD 1.5 × 100 =
            // 150, lower travel speed 7.5 × 10 = 75 and lower aim -0.5 × 100 = -50. Target CTWD
            // 1.6 × 100 = 160 and upper aim 0.5 × 100 = 50.
            Assert.Equal(new short[] { 40, 150, 75, -50, 15, 160, 50 }, new[] { limits.LowerLimits.workAngle, limits.LowerLimits.CTWD_x100,
                limits.LowerLimits.travelSpeed_x10, limits.LowerLimits.aim_x100, limits.Target.travelAngle, limits.Target.CTWD_x100, limits.UpperLimits.aim_x100 });
            var guide = Last<SmartGuideUpdateNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_ACTION_SMART_GUIDE_FROM_PC);
            // Fractions are dropped, not rounded: 45.6 becomes 45, 1.237 × 100 = 123.7 becomes
            // 123, and 12.34 × 10 = 123.4 becomes 123. The six flags pack into Status bit by bit
            // in call order. So true, true, false, false, false, true sets bits 0, 1 and 5, which
            // is 0x23.
            Assert.Equal(new short[] { 45, 12, 123, 123, -25, 90, 0x23 }, new short[] { guide.Parameters.workAngle, guide.Parameters.travelAngle,
                guide.Parameters.CTWD_x100, guide.Parameters.travelSpeed_x10, guide.Parameters.aim_x100, guide.OrientationAngle, guide.Status });
            Assert.Equal(GuideFeedbackConfigurationState_t.GUIDE_FEEDBACK_PRETEST_ONLY, Last<SmartGuideFeedbackConfigurationNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_PC_SMART_GUIDE_CONFIGURATION).Configuration);
            var score = Last<ScoreCalculatedNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_ACTION_SCORE_FROM_PC);
            Assert.Equal((true, (byte)81), (score.IsPassing, score.Score));
            var pass = Last<WeldPassInfoNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_PC_WELD_PASS_INFO);
            Assert.Equal((3, 2, true, false), ((int)pass.NumPass, (int)pass.PresentPass, pass.IsPassComplete, pass.IsWeldComplete));
            Assert.True(Last<SmartGunPCWeldDisableNetworkEventData>(Gun, GENERIC_COMM_EVENT_ID_OPERALTING_MODE_CONFIG).IsPCWeldDisabled);
        }

        [Fact]
        public void EventsTheGunPushesRaiseTheManagersEvents()
        {
            var gun = Manager.SmartGunManager;
            gun.TriggerPulled += () => Record("trigger pulled");
            gun.TriggerReleased += () => Record("trigger released");
            gun.LeftButtonShortPress += () => Record("left short");
            gun.LeftButtonReleasedAfterLongPress += () => Record("left long released");
            gun.RightButtonLongPress += () => Record("right long");
            gun.RightButtonReleasedAfterShortPress += () => Record("right short released");
            // Enum values are recorded by their member names, which is why the expected strings
            // below spell out names such as TEMP_STATUS_WARNING.
            gun.TemeratureStatusUpdated += d => Record("temperature " + d.Temperature);
            gun.AccelerometerStatusUpdated += d => Record("accelerometer " + d.Z);
            gun.ActiveGuideParameterChanged += p => Record("parameter " + p);
            gun.HapticFeedbackUpdated += s => Record("haptic " + s);
            gun.WorkflowUpdated += d => Record("workflow " + d.WorkflowStepActionID);
            gun.OperatingModeChanged += m => Record("mode " + m);

            Gun.Push(GENERIC_COMM_EVENT_ID_PC_TRIGGER_UPDATE, new TriggerStatusNetworkEventData { TriggerStatus = TriggerStatus_t.TRIGGER_STATUS_PULLED });
            // The push is handled on another thread, so the test waits for the event before
            // reading IsTriggerPulled.
            WaitFor("trigger pulled");
            Assert.True(gun.IsTriggerPulled);
            // The release is only waited for at the end, which is also where the pulled flag is
            // checked to have cleared.
            Gun.Push(GENERIC_COMM_EVENT_ID_PC_TRIGGER_UPDATE, new TriggerStatusNetworkEventData { TriggerStatus = TriggerStatus_t.TRIGGER_STATUS_RELEASED });
            // Each button and action pair should raise its own manager event. The pairs are left
            // short press, left release after long press, right long press and right release after
            // short press.
            foreach (var (button, action) in new[] { (SoftButtonID_t.SOFT_BUTTON_LEFT, SoftButtonAction_t.SOFT_BUTTON_ACTION_SHORT_PRESS),
                (SoftButtonID_t.SOFT_BUTTON_LEFT, SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_PRESS_RELEASED),
                (SoftButtonID_t.SOFT_BUTTON_RIGHT, SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_PRESS),
                (SoftButtonID_t.SOFT_BUTTON_RIGHT, SoftButtonAction_t.SOFT_BUTTON_ACTION_SHORT_PRESS_RELEASED) })
                Gun.Push(GENERIC_COMM_EVENT_ID_PC_SOFT_BUTTON_CHANGED, new SmartGunButtonChangedNetworkEventData { SoftButtonID = button, SoftButtonAction = action });
            Gun.Push(GENERIC_COMM_EVENT_ID_DEVICE_TEMPERATURE_UPDATE, new TemperatureStatusNetworkEventData { Temperature = TempStatus_t.TEMP_STATUS_WARNING });
            Gun.Push(GENERIC_COMM_EVENT_ID_ACCELEROMETER_STATUS_UPDATE, new AccelerometerStatusNetworkEventData { Z = 9.5f });
            Gun.Push(GENERIC_COMM_EVENT_ID_PC_ACTIVE_PARAMETER_UPDATE, new SmartGuideActiveParameterUpdateNetworkEventData { ActiveParameter = SmartGuideParameterName_t.SMART_GUIDE_PARAMETER_CTWD });
            Gun.Push(GENERIC_COMM_EVENT_ID_PC_HAPTIC_UPDATE, new SmartGuideHapticFeedbackStatusNetworkEventData { Status = FeedbackStatus_t.HAPTIC_FEEDBACK_BUZZ_HIGH });
            Gun.Push(GENERIC_COMM_EVENT_ID_PC_WORKFLOW_UPDATE, new WorkflowActionNetworkEventData { WorkflowStepActionID = WorkflowStepActionID_t.WORKFLOW_ACTION_LEFT_BUTTON_NAVIGATION_REQUEST });
            // The gun reports a mode the PC sets back as a mode change.
            gun.SetOperatingMode(OperatingMode_t.OPERATING_MODE_LIVE_ARC);

            // One wait covers every push above plus the mode reply; the order in which they arrive
            // is not checked.
            WaitFor("trigger released", "left short", "left long released", "right long", "right short released",
                "temperature TEMP_STATUS_WARNING", "accelerometer 9.5", "parameter SMART_GUIDE_PARAMETER_CTWD", "haptic HAPTIC_FEEDBACK_BUZZ_HIGH",
                "workflow WORKFLOW_ACTION_LEFT_BUTTON_NAVIGATION_REQUEST", "mode OPERATING_MODE_LIVE_ARC");
            // Set from the mode the gun reported back after SetOperatingMode.
            Assert.True(gun.IsLiveArcMode);
            Assert.False(gun.IsTriggerPulled);
        }
    }
}
