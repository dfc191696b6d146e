/*
 * Checks, through DeviceTest's simulated gun and stinger, that each device manager stores its own
 * arc calibration and streams samples corrected by it. It also checks that the calibration state
 * machine exits one state before entering the next.
 */
using System.Collections.Generic;
using CommonEventData.EventData;
using Quadavex.LiveArc.DevicesAPI;
using Quadavex.LiveArc.DevicesAPI.Utilities;
using RouterNetwork;
using Xunit;

namespace DevicesAPI.Tests
{
    public class ArcCharacteristicsTests : DeviceTest
    {
        [Fact]
        public void BothDevicesStreamSamplesWithTheirStoredCalibration()
        {
            var devices = new (IDeviceArcCharacteristicsStreamer Streamer, SimulatedDevice Device)[]
                { (Manager.SmartGunManager, Gun), (Manager.SmartStingerManager, Stinger) };
            // The two managers get different gains and offsets, so the samples below show which
            // calibration each device used.
            Manager.SmartGunManager.SetArcCharacteristicsCalibration(new SmartgunArcCharacteristicsCalibrationNetworkEventData
                { WeldVoltageCalibrationGain = 2, WeldVoltageCalibrationOffset = 1, WeldCurrentCalibrationGain = 0.5f, WeldCurrentCalibrationOffset = -3 });
            Manager.SmartStingerManager.SetArcCharacteristicsCalibration(new SmartgunArcCharacteristicsCalibrationNetworkEventData
                { WeldVoltageCalibrationGain = 1, WeldVoltageCalibrationOffset = 0.5f, WeldCurrentCalibrationGain = 1, WeldCurrentCalibrationOffset = 0 });
            Assert.Equal(-3f, Manager.SmartGunManager.GetArcCharacteristicsCalibration().WeldCurrentCalibrationOffset);
            Assert.Equal(0.5f, Manager.SmartStingerManager.GetArcCharacteristicsCalibration().WeldVoltageCalibrationOffset);

            var samples = new List<string>();
            foreach (var (streamer, device) in devices)
            {
                device.ArcVoltage = 20;
                device.ArcCurrent = 150;
                streamer.DeviceArcCharacteristicsUpdated += d => { lock (samples) samples.Add(device.DeviceID + " " + d.WeldVoltage + " V " + d.WeldCurrent + " A"); };
                streamer.StartStreamingArcCharacteristicsData();
            }
            // Worked values: the gun gives 20 × 2 + 1 = 41 V and 150 × 0.5 − 3 = 72 A, and the
            // stinger gives 20 × 1 + 0.5 = 20.5 V and 150 × 1 + 0 = 150 A. So each device's
            // samples use its own calibration, applied as gain then offset. The list is locked
            // because the handlers and this check may run on different threads.
            Until(() => { lock (samples) return samples.Contains("DEVICE_ID_SPOOLUARC_SMARTGUN 41 V 72 A") && samples.Contains("DEV_ID_ROUTER_BOX 20.5 V 150 A"); }, "samples");

            foreach (var (streamer, device) in devices)
            {
                streamer.StopStreamingArcCharacteristicsData();
                // Stopping the stream through the manager also stops the simulated device.
                Assert.False(device.IsStreaming);
            }
        }

        class Owner
        {
            public List<string> Calls = new List<string>();
        }

        /// <summary>
        /// Overrides only Enter, Exit and VoltageLowNextPressed, recording each call in the owner,
        /// which the base class holds as _stateManager.
        /// </summary>
        class NamedState : ArcCharacteristicsCalibrationState<Owner>
        {
            readonly string _name;
            public NamedState(string name) { _name = name; }
            public override void Enter() { _stateManager.Calls.Add(_name + " enter"); }
            public override void Exit() { _stateManager.Calls.Add(_name + " exit"); }
            public override void VoltageLowNextPressed() { _stateManager.Calls.Add(_name + " voltage low next"); }
        }

        [Fact]
        public void CalibrationStateMachineExitsTheOldStateBeforeEnteringTheNew()
        {
            var owner = new Owner();
            var machine = new ArcCharacteristicsCalibrationStateMachine<Owner>(owner);
            machine.SetState(new NamedState("low"));
            machine.VoltageLowNextPressed();
            // NamedState does not override this handler, so the call adds nothing to Calls.
            machine.AmpsUpperDonePressed();
            machine.SetState(new NamedState("upper"));
            // Null exits the current state and enters none, so "upper exit" is the last call
            // recorded.
            machine.SetState(null);

            Assert.Equal(new[] { "low enter", "low voltage low next", "low exit", "upper enter", "upper exit" }, owner.Calls);
        }
    }
}
