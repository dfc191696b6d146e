/*
 * Drives the gun and stinger arc-characteristics calibration screens through two-point
 * recalibration, cancelling and leaving the screen. The simulated devices supply whatever raw
 * readings the test sets. Each step is checked by reading the calibration the screen last sent to
 * the device, so the order of calls matters: starting a recalibration sends unity values, the raw
 * readings are taken, and finishing the upper point sends the fitted gain and offset. Calling the
 * same recalibration again cancels it and sends the saved values back.
 */
using Caliburn.Micro;
using CommonEventData.EventData;
using SerialTestApplication.ViewModels;
using Xunit;
using static CommonEventData.EventData.GenericEventIDs;
using Calibration = CommonEventData.EventData.SmartgunArcCharacteristicsCalibrationNetworkEventData;
using SharedDevices = Quadavex.LiveArc.Shared.Devices.CommunicationManager;

namespace SerialTestApplication.Tests
{
    public class ArcCalibrationTests : ScreenTest
    {
        [Fact]
        public void GunVoltageCalibrationFitsTwoPointsAndAmpsCancelRestores()
        {
            // The stored calibration is set before the screen opens, and the first assertion
            // expects the screen to show exactly these values.
            SharedDevices.SmartGunManager.SetArcCharacteristicsCalibration(new Calibration
                { WeldVoltageCalibrationGain = 1.1f, WeldVoltageCalibrationOffset = 0.2f, WeldCurrentCalibrationGain = 0.9f, WeldCurrentCalibrationOffset = 3 });
            Gun.ArcVoltage = 9;
            Gun.ArcCurrent = 100;
            var arc = Open<SmartGunArcCharacteristicsViewModel>();
            Assert.Equal((1.1f, 0.2f, 0.9f, 3f), (arc.VoltageGain, arc.VoltageOffset, arc.AmpsGain, arc.AmpsOffset));
            Assert.True(Gun.IsStreaming);

            // Unity gain while the two raw readings are taken: 9 V against 10, then 28 V against 30.
            arc.RecalibrateVoltage();
            // Until is given the condition and a description of the awaited value; the raw reading
            // must match before the reference value is entered.
            Until(() => arc.VoltageReading == 9, "the raw low reading");
            arc.LowVoltageValue = 10;
            arc.VoltageLowNext();
            Gun.ArcVoltage = 28;
            Until(() => arc.VoltageReading == 28, "the raw upper reading");
            arc.UpperVoltageValue = 30;
            arc.VoltageUpperDone();
            var calibration = Last<Calibration>(Gun, GENERIC_COMM_EVENT_ARC_CHARACT_CALIB_FROM_PC);
            // The fitted line runs through (9, 10) and (28, 30): gain is (30 − 10) / (28 − 9) =
            // 20/19 and offset is 10 − 9 × 20/19. The current gain and offset go out unchanged.
            Assert.Equal(20.0 / 19, calibration.WeldVoltageCalibrationGain, 5);
            Assert.Equal(10 - 9 * 20.0 / 19, calibration.WeldVoltageCalibrationOffset, 4);
            Assert.Equal((0.9f, 3f), (calibration.WeldCurrentCalibrationGain, calibration.WeldCurrentCalibrationOffset));

            arc.RecalibrateAmps();
            // The first call sends unity current gain. The second call cancels and restores 0.9
            // and 3, while the voltage gain fitted above stays in place.
            Assert.Equal(1f, Last<Calibration>(Gun, GENERIC_COMM_EVENT_ARC_CHARACT_CALIB_FROM_PC).WeldCurrentCalibrationGain);
            arc.RecalibrateAmps();
            calibration = Last<Calibration>(Gun, GENERIC_COMM_EVENT_ARC_CHARACT_CALIB_FROM_PC);
            Assert.Equal((0.9f, 3f, 20f / 19), (calibration.WeldCurrentCalibrationGain, calibration.WeldCurrentCalibrationOffset, calibration.WeldVoltageCalibrationGain));
        }

        [Fact]
        public void StingerAmpsCalibrationFitsTwoPointsVoltageCancelRestoresAndItStreamsAndTriggers()
        {
            SharedDevices.SmartStingerManager.SetArcCharacteristicsCalibration(new Calibration
                { WeldVoltageCalibrationGain = 1, WeldVoltageCalibrationOffset = 0.5f, WeldCurrentCalibrationGain = 1.2f, WeldCurrentCalibrationOffset = -2 });
            Stinger.ArcVoltage = 20;
            Stinger.ArcCurrent = 90;
            var arc = Open<SmartStingerArcCharacteristicsViewModel>();

            arc.SelectedStickDiagnosticTrigger = StickRouterBoxDiagnosticTriggerID_t.STICK_ROUTER_BOX_DIAGNOSTIC_TRIGGER_STICK_STUCK;
            // The chosen stick diagnostic trigger is expected to go out as its own event carrying
            // that trigger ID.
            arc.SendStickDiagnosticsTrigger();
            Assert.Equal(StickRouterBoxDiagnosticTriggerID_t.STICK_ROUTER_BOX_DIAGNOSTIC_TRIGGER_STICK_STUCK,
                Last<StickRouterBoxDiagnosticTriggerEventData>(Stinger, GENERIC_EVENT_ID_STICK_ROUTER_BOX_DIAGNOSTICS_TRIGGER).DiagnosticTriggerID);

            // Raw 90 A against 100, then 180 A against 200: gain 10/9, offset 0.
            arc.RecalibrateAmps();
            Until(() => arc.AmpsReading == 90, "the raw low reading");
            arc.LowAmpsValue = 100;
            arc.AmpsLowNext();
            Stinger.ArcCurrent = 180;
            Until(() => arc.AmpsReading == 180, "the raw upper reading");
            arc.UpperAmpsValue = 200;
            arc.AmpsUpperDone();
            // The stinger's calibration is read back under a different event ID from the gun's.
            var calibration = Last<Calibration>(Stinger, GENERIC_EVENT_ID_SMARTGUN_ARC_CHARACTERSTICS_CALIBRATION);
            Assert.Equal(10.0 / 9, calibration.WeldCurrentCalibrationGain, 5);
            // The fitted line runs through (90, 100) and (180, 200): gain is 100/90 = 10/9 and
            // offset is 100 − 90 × 10/9 = 0.
            Assert.Equal(0, calibration.WeldCurrentCalibrationOffset, 3);

            arc.RecalibrateVoltage();
            // Starting voltage recalibration sends offset 0, and a second call restores the saved
            // 0.5.
            Assert.Equal(0f, Last<Calibration>(Stinger, GENERIC_EVENT_ID_SMARTGUN_ARC_CHARACTERSTICS_CALIBRATION).WeldVoltageCalibrationOffset);
            arc.RecalibrateVoltage();
            Assert.Equal(0.5f, Last<Calibration>(Stinger, GENERIC_EVENT_ID_SMARTGUN_ARC_CHARACTERSTICS_CALIBRATION).WeldVoltageCalibrationOffset);
            // Leaving the screen during a step puts the saved values back too.
            arc.RecalibrateVoltage();
            ScreenExtensions.TryDeactivateAsync(arc, false).Wait();
            Assert.Equal(0.5f, Last<Calibration>(Stinger, GENERIC_EVENT_ID_SMARTGUN_ARC_CHARACTERSTICS_CALIBRATION).WeldVoltageCalibrationOffset);
            // The screen is activated again before streaming so it is live for the averages below.
            ScreenExtensions.TryActivateAsync(arc).Wait();

            arc.StartStreaming();
            // 20.5 is the raw 20 V × gain 1 + offset 0.5, and 200 is the raw 180 A × 10/9: the
            // values the stored calibration gives for the current raw readings.
            Until(() => arc.AverageVolts == 20.5 && arc.AverageAmps == 200, "the streamed averages");
            arc.StopStreaming();
            // Stopping the stream is expected to reset both averages to zero.
            Assert.Equal((0.0, 0.0), (arc.AverageVolts, arc.AverageAmps));
        }
    }
}
