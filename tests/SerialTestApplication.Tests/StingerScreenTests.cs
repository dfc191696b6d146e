/*
 * Xunit tests for the smart stinger and firmware update screens against the simulated stinger,
 * using the same open, act and check pattern as the gun screen tests. The stinger test checks the
 * event each setting sends and how pushed button events build the newest-first button history. The
 * firmware test upgrades the checked device from a temporary hex file, then compares the stinger's
 * flash. It also checks that the gun got no flash data, and that a reset makes the router box
 * connect again.
 */
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CommonEventData.EventData;
using Quadavex.LiveArc.DevicesAPI;
using SerialTestApplication.ViewModels;
using Xunit;
using static CommonEventData.EventData.GenericEventIDs;

namespace SerialTestApplication.Tests
{
    public class StingerScreenTests : ScreenTest
    {
        [Fact]
        public void StingerScreenSendsEachChoiceAndShowsContactorAndButtons()
        {
            // Each setter below sends its own event. The assertions come after all of them, since
            // each reads the last event of a different ID.
            var stinger = Open<SmartStingerViewModel>();

            stinger.SelectedStickOperatingMode = StickOperatingMode.Weld;
            stinger.SelectedIRLEDState = IRLEDState_t.IR_LED_SET_B_ON;
            stinger.SelectedStatusIndicatorState = StatusIndicatorState_t.STATUS_INDICATOR_STATE_GREEN;
            stinger.SelectedStickGuideBuzzType = FeedbackStatus_t.HAPTIC_FEEDBACK_BUZZ_HIGH;
            stinger.SelectedStickErrorBuzzType = StickRouterBoxErrorHapticFeedbackTriggerStatus_t.SRB_ERROR_HAPTIC_FEEDBACK_TRIGGER_ALERT;
            stinger.IsContactorOnChecked = true;
            // The on and off checkboxes send under the same ID, so Last shows only the later OFF
            // after 385.
            Assert.Equal(ContactorStatus_t.CONTACTOR_ON, Last<ContactorStatusNetworkEventData>(Stinger, GENERIC_EVENT_ID_CONTACTOR_STATUS).ContactorStatus);
            stinger.IsContactorOffChecked = true;
            Assert.Equal(ContactorStatus_t.CONTACTOR_OFF, Last<ContactorStatusNetworkEventData>(Stinger, GENERIC_EVENT_ID_CONTACTOR_STATUS).ContactorStatus);
            // Weld stick mode goes out as OPERATING_MODE_WELD in the smart gun operating mode
            // event.
            Assert.Equal(OperatingMode_t.OPERATING_MODE_WELD, Last<SmartGunOperatingModeChangedNetworkEventData>(Stinger, GENERIC_EVENT_ID_SMART_GUN_OPERATING_MODE).Mode);
            Assert.Equal(IRLEDState_t.IR_LED_SET_B_ON, Last<IRLEDNetworkEventData>(Stinger, GENERIC_EVENT_ID_IRLED).IRLEDState);
            Assert.Equal(StatusIndicatorState_t.STATUS_INDICATOR_STATE_GREEN, Last<StatusIndicatorData>(Stinger, GENERIC_EVENT_ID_STATUS_INDICATOR).State);
            Assert.Equal(FeedbackStatus_t.HAPTIC_FEEDBACK_BUZZ_HIGH, Last<SmartGuideHapticFeedbackStatusNetworkEventData>(Stinger, GENERIC_EVENT_ID_SMART_GUIDE_HAPTIC_FEEDBACK_STATUS).Status);
            Assert.Equal(StickRouterBoxErrorHapticFeedbackTriggerStatus_t.SRB_ERROR_HAPTIC_FEEDBACK_TRIGGER_ALERT,
                Last<StickRouterBoxErrorHapticFeedbackTriggerEventData>(Stinger, GENERIC_EVENT_ID_STICK_ROUTER_BOX_ERROR_HAPTIC_FEEDBACK_TRIGGER).Status);

            // A contactor timeout is signalled by the ID alone, with an empty payload.
            Stinger.Push(GENERIC_EVENT_ID_CONTACTOR_TIMEOUT, new byte[0]);
            Stinger.Push(GENERIC_EVENT_ID_SMARTGUN_LEFT_BUTTON_CHANGED, new SmartStingerButtonChangedNetworkEventData { SoftButtonAction = SoftButtonAction_t.SOFT_BUTTON_ACTION_PRESS });
            // Waiting for the left button before pushing the mode event fixes the order of the
            // history checked at 400.
            Until(() => stinger.LeftButtonStatus != null, "the left button");
            Stinger.Push(GENERIC_EVENT_ID_SMART_GUN_MODE_BUTTON_CHANGED, new SmartStingerButtonChangedNetworkEventData { SoftButtonAction = SoftButtonAction_t.SOFT_BUTTON_ACTION_SHORT_RELEASE });
            Until(() => stinger.ContactorFailureStatus != null && stinger.ModeButtonStatus != null, "the router box's events");
            Assert.Equal(("Contactor Timeout", "Pressed", "Released"), (stinger.ContactorFailureStatus, stinger.LeftButtonStatus, stinger.ModeButtonStatus));
            // Newest entries come first. Carriage returns are stripped, so the comparison does not
            // depend on the line ending.
            Assert.Equal("MODE_SOFT_BUTTON_SHORT_RELEASE\nLEFT_SOFT_BUTTON_PRESS\n", stinger.ButtonEventHistory.Replace("\r", ""));
            Stinger.Push(GENERIC_EVENT_ID_SMART_GUN_MODE_BUTTON_CHANGED, new SmartStingerButtonChangedNetworkEventData { SoftButtonAction = SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_PRESS });
            // Polled with StartsWith because the newest entry is on top. A long press also shows
            // "Pressed", and a long release "Released".
            Until(() => stinger.ButtonEventHistory.StartsWith("MODE_SOFT_BUTTON_LONG_PRESS"), "the long press");
            Assert.Equal("Pressed", stinger.ModeButtonStatus);
            Stinger.Push(GENERIC_EVENT_ID_SMART_GUN_MODE_BUTTON_CHANGED, new SmartStingerButtonChangedNetworkEventData { SoftButtonAction = SoftButtonAction_t.SOFT_BUTTON_ACTION_LONG_RELEASE });
            Until(() => stinger.ButtonEventHistory.StartsWith("MODE_SOFT_BUTTON_LONG_RELEASE"), "the long release");
            Assert.Equal("Released", stinger.ModeButtonStatus);

            stinger.ReadEventLog();
            Assert.Contains("id " + (byte)GENERIC_EVENT_ID_CONTACTOR_STATUS + ", line 1", stinger.EventLog);
        }

        /// <summary>
        /// The firmware manager's own waits make a boot loader upgrade last about 20 s.
        /// </summary>
        [Fact]
        public async Task FirmwareScreenReadsVersionsUpgradesTheCheckedDeviceFromAHexFileAndResetsIt()
        {
            Stinger.FirmwareRevision = 4;
            Stinger.HardwareRevision = 2;
            var firmware = Open<FirmwareUpdateViewModel>();
            // Only the stinger is checked, which the assertion at 442 relies on.
            firmware.IsSmartgunChecked = false;
            firmware.IsSmartStingerChecked = true;
            firmware.ReadFirmwareVersion();
            firmware.ReadHardwareVersion();
            firmware.ReadApplicationType();
            Assert.Equal(("4", "2", FirmwareImageType_t.IMAGE_TYPE_APP.ToString()), (firmware.FirmwareVersion, firmware.HardwareVersion, firmware.ApplicationType));

            string hexFile = Path.GetTempFileName();
            try
            {
                // After the upgrade, the assertion at 441 expects flash at 0x08000000 to hold
                // bytes 0 through 15 from this file.
                File.WriteAllText(hexFile, ":020000040800F2\n:10000000000102030405060708090A0B0C0D0E0F78\n:00000001FF\n");
                firmware.FirmwareFilePath = hexFile;
                firmware.IsBootLoaderUpgrade = true;
                // Completion is polled after the await, with 40 s allowed for an upgrade of about
                // 20 s.
                await firmware.UpgradeFirmware();
                Until(() => firmware.FirmwareUpdateStatus.EndsWith(": ProgrammingComplete "), "the upgrade to complete", 40000);
            }
            finally
            {
                // The temporary file is deleted even when the wait times out.
                File.Delete(hexFile);
            }
            Assert.Equal(Enumerable.Range(0, 16).Select(i => (byte)i), Stinger.ReadFlash(0x08000000, 16));
            // The unchecked gun received no flash program data.
            Assert.DoesNotContain(Gun.Received, r => r.ID == FlashProgramDataID);

            // Cleared so the next assertion sees only what the reset sends; the connect count is
            // saved for the same reason.
            Stinger.ClearReceived();
            int connects = RouterBoxConnects;
            firmware.Reset();
            // Reset sends exactly one command to the stinger.
            Assert.Equal(new[] { ResetCommandID }, Stinger.Received.Select(r => r.ID));
            // The base class's handler counts the reconnect after the reset.
            Until(() => RouterBoxConnects > connects, "the router box to come back");
        }
    }
}
