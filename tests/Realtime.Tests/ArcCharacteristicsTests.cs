/*
 * Checks that the arc streamer averages the simulated gun's voltage and current, follows a voltage
 * change through its window, and ends the gun's stream when stopped.
 */
using Quadavex.LiveArc.Realtime.Utilities;
using Quadavex.LiveArc.Shared.Devices;
using RouterNetwork;
using Xunit;

namespace Realtime.Tests
{
    public class ArcCharacteristicsTests
    {
        [Fact]
        public void StreamerAveragesTheGunsVoltsAndAmpsOverItsWindow()
        {
            WeldRig.Connect();
            try
            {
                // Set before Start so the first window holds only 20 V and 150 A samples.
                RouterBox.SmartGun.ArcVoltage = 20;
                RouterBox.SmartGun.ArcCurrent = 150;
                var streamer = new ArcCharacteristicsStreamer { DeviceArcCharacteristicsStreamer = CommunicationManager.SmartGunManager };
                streamer.Initialize();
                streamer.Start();
                Helpers.Until(() => streamer.IsPrimed && streamer.VoltsAverage == 20 && streamer.AmpsAverage == 150, "averages");

                RouterBox.SmartGun.ArcVoltage = 30;
                // After the switch to 30 V, the average first lies strictly between 20 and 30,
                // then reaches 30 once the window holds only new samples.
                Helpers.Until(() => streamer.VoltsAverage > 20 && streamer.VoltsAverage < 30, "a mixed window");
                Helpers.Until(() => streamer.VoltsAverage == 30, "the new voltage");

                streamer.Stop();
                Assert.False(RouterBox.SmartGun.IsStreaming);
            }
            finally
            {
                // Disconnects the shared instance even when an assertion fails, so later tests
                // start unconnected.
                CommunicationManager.Instance.Disconnect();
            }
        }
    }
}
