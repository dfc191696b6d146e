/*
 * Exercises the stick router box manager against the simulated stinger. The first test sends each
 * command and reads back the last payload the simulated device holds for each event ID. It then
 * shows that repeating the same status indicator state sends nothing. The second test pushes
 * router box messages and waits for the recorded event names. It then checks state the manager
 * derives from them: button history, arc, connections, contactor validity, and the conditions that
 * turn the contactor off.
 */
using CommonEventData.EventData;
using Quadavex.LiveArc.DevicesAPI;
using RouterNetwork;
using Xunit;
using static CommonEventData.EventData.GenericEventIDs;

namespace DevicesAPI.Tests
{
    public class SmartStingerTests : DeviceTest
    {
        [Fact]
        public void CallsReachTheRouterBox()
        {
            var stinger = Manager.SmartStingerManager;
            stinger.SetStickOperatingMode(StickOperatingMode.Weld);
            // The stick mode travels in the gun operating mode message, so Weld arrives as
            // OPERATING_MODE_WELD.
            Assert.Equal(OperatingMode_t.OPERATING_MODE_WELD, Last<SmartGunOperatingModeChangedNetworkEventData>(Stinger, GENERIC_EVENT_ID_SMART_GUN_OPERATING_MODE).Mode);
            stinger.TurnContactorOn();
            Assert.Equal(ContactorStatus_t.CONTACTOR_ON, Last<ContactorStatusNetworkEventData>(Stinger, GENERIC_EVENT_ID_CONTACTOR_STATUS).ContactorStatus);
            stinger.SetIRLEDState(IRLEDState_t.IR_LED_SET_C_ON);
            stinger.BuzzGuide(FeedbackStatus_t.HAPTIC_FEEDBACK_BUZZ_LOW);
            stinger.BuzzError(StickRouterBoxErrorHapticFeedbackTriggerStatus_t.SRB_ERROR_HAPTIC_FEEDBACK_TRIGGER_ERROR);
            stinger.SetStatusIndicatorState(StatusIndicatorState_t.STATUS_INDICATOR_STATE_GREEN);
            stinger.SendDiagnosticsTrigger(StickRouterBoxDiagnosticTriggerID_t.STICK_ROUTER_BOX_DIAGNOSTIC_TRIGGER_STICK_STUCK);
            stinger.EnableTemperatureUpdates(true);

            // Both flags come from the manager's own state after the calls above, not from any
            // reply pushed by the device.
            Assert.True(stinger.IsWeldMode && stinger.IsContactorOn);
            Assert.Equal(IRLEDState_t.IR_LED_SET_C_ON, Last<IRLEDNetworkEventData>(Stinger, GENERIC_EVENT_ID_IRLED).IRLEDState);
            Assert.Equal(FeedbackStatus_t.HAPTIC_FEEDBACK_BUZZ_LOW, Last<SmartGuideHapticFeedbackStatusNetworkEventData>(Stinger, GENERIC_EVENT_ID_SMART_GUIDE_HAPTIC_FEEDBACK_STATUS).Status);
            Assert.Equal(StickRouterBoxErrorHapticFeedbackTriggerStatus_t.SRB_ERROR_HAPTIC_FEEDBACK_TRIGGER_ERROR,
                Last<StickRouterBoxErrorHapticFeedbackTriggerEventData>(Stinger, GENERIC_EVENT_ID_STICK_ROUTER_BOX_ERROR_HAPTIC_FEEDBACK_TRIGGER).Status);
            Assert.Equal(StatusIndicatorState_t.STATUS_INDICATOR_STATE_GREEN, Last<StatusIndicatorData>(Stinger, GENERIC_EVENT_ID_STATUS_INDICATOR).State);
            Assert.Equal(StickRouterBoxDiagnosticTriggerID_t.STICK_ROUTER_BOX_DIAGNOSTIC_TRIGGER_STICK_STUCK,
                Last<StickRouterBoxDiagnosticTriggerEventData>(Stinger, GENERIC_EVENT_ID_STICK_ROUTER_BOX_DIAGNOSTICS_TRIGGER).DiagnosticTriggerID);
            Assert.True(Last<TemperatureStatusUpdatesEnabledNetworkEventData>(Stinger, GENERIC_EVENT_ID_TEMPERATURE_STATE_UPDATES_ENABLED).AreTemperatureUpdatesEnabled);

            // The indicator is sent only when its state changes.
            Stinger.ClearReceived();
            stinger.SetStatusIndicatorState(StatusIndicatorState_t.STATUS_INDICATOR_STATE_GREEN);
            Assert.Empty(Stinger.Received);
        }

        [Fact]
        public void EventsTheRouterBoxPushesRaiseTheManagersEvents()
        {
            var stinger = Manager.SmartStingerManager;
            stinger.ArcStarted += () => Record("arc started");
            stinger.StickStuck += () => Record("stick stuck");
            stinger.ContactorStateInvalid += () => Record("contactor invalid");
            stinger.ContactorStateValid += () => Record("contactor valid");
            stinger.ContactorTimeout += () => Record("contactor timeout");
            stinger.SmartStingerConnected += () => Record("stinger connected");
            stinger.TIGConnected += () => Record("tig connected");
            stinger.ModeButtonLongPress += () => Record("mode long");
            stinger.RightButtonShortPress += () => Record("right short");
            stinger.LeftButtonReleasedAfterShortPress += () => Record("left short released");

            Stinger.Push(GENERIC_EVENT_ID_ARC_STATUS, new ArcStatusNetworkEventData { ArcStatus = ArcStatus_t.ARC_STATUS_ON });
            Stinger.Push(GENERIC_EVENT_ID_CONTACTOR_FAILURE_STATUS, new ContactorFailureStatusNetworkEventData { ContactorFailureStatus = ContactorFailureStatus_t.CONTACTOR_FAILURE_OCCURRED });
            Stinger.Push(GENERIC_EVENT_ID_STICK_ROUTER_BOX_STATUS, new StickRouterBoxStatusData { IsWeldStingerConnected = true, IsTIGLoopbackConnected = true });
            // A plain right-button press is expected to raise the right short-press event.
            Stinger.Push(GENERIC_EVENT_ID_SMARTGUN_RIGHT_BUTTON_CHANGED, new SmartStingerButtonChangedNetworkEventData { SoftButtonAction = SoftButtonAction_t.SOFT_BUTTON_ACTION_PRESS });
            // The first four pushes are waited for together; the status push alone should raise
            // two events, stinger connected and TIG connected.
            WaitFor("arc started", "contactor invalid", "stinger connected", "tig connected", "right short");
            // Each remaining button push is waited for before the next one, so the history order
            // checked below is fixed.
            Stinger.Push(GENERIC_EVENT_ID_SMARTGUN_LEFT_BUTTON_CHANGED, new SmartStingerButtonChangedNetworkEventData { SoftButtonAction = SoftButtonAction_t.SOFT_BUTTON_ACTION_SHORT_RELEASE });
            WaitFor("left short released");
            Stinger.Push(GENERIC_EVENT_ID_SMART_GUN_MODE_BUTTON_CHANGED, new SmartStingerButtonChangedNetworkEventData { SoftButtonAction = SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_PRESS });
            WaitFor("mode long");
            // The history lists the newest event first, one per line. Carriage returns are
            // stripped so the check holds for either line ending.
            Assert.Equal("MODE_SOFT_BUTTON_LONG_PRESS\nLEFT_SOFT_BUTTON_SHORT_RELEASE\nRIGHT_SOFT_BUTTON_PRESS\n",
                stinger.GetButtonEventHistory().Replace("\r", ""));
            Assert.True(stinger.IsArcActive && stinger.IsSmartStingerConnected && stinger.IsTIGConnected);

            // A default-valued failure payload clears the earlier failure and should raise
            // ContactorStateValid.
            Stinger.Push(GENERIC_EVENT_ID_CONTACTOR_FAILURE_STATUS, new ContactorFailureStatusNetworkEventData());
            stinger.TurnContactorOn();
            // The timeout message carries an empty payload; the assertions after the wait show it
            // turns the contactor back off.
            Stinger.Push(GENERIC_EVENT_ID_CONTACTOR_TIMEOUT, new byte[0]);
            WaitFor("contactor valid", "contactor timeout");
            Assert.True(stinger.IsContactorStateValid);
            Assert.False(stinger.IsContactorOn);

            // A stuck stick and a ground current both take the contactor off.
            stinger.TurnContactorOn();
            Stinger.Push(GENERIC_EVENT_ID_STICK_STUCK_STATUS, new StickStuckStatusNetworkEventData { StickStuckStatus = StickStuckStatus_t.STICK_STUCK_STATUS_STUCK });
            WaitFor("stick stuck");
            Assert.False(stinger.IsContactorOn);
            stinger.TurnContactorOn();
            // No wait follows, so the ground-current GPIO is expected to have turned the contactor
            // off by the time SetPowerBoardGPIO returns.
            RouterBox.SetPowerBoardGPIO(PowerBoardGPIOIDs.GROUND_CURRENT_DETECTED, true);
            Assert.False(stinger.IsContactorOn);
        }
    }
}
