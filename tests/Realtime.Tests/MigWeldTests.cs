/*
 * Runs the MIG weld algorithm coordinators end to end. Configure sets the calibration, rolling
 * window sizes and limits that both tests share. Weld feeds frames through WeldRig.Run at a chosen
 * arc voltage and then scores the result. AssertTechnique checks an item against the targets. The
 * arm test tracks the gun once the clamp leaves view, using a groove convention; the table test
 * follows tracking from the top side to the right side and checks the IR LED state sent to the
 * gun.
 */
using System.Collections.Generic;
using System.Linq;
using CommonEventData.EventData;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.Algorithms;
using Quadavex.LiveArc.ServiceModels.Models;
using Quadavex.LiveArc.Shared.Devices;
using RouterNetwork;
using Xunit;
using static Realtime.Tests.WeldRig;

namespace Realtime.Tests
{
    public class MigWeldTests
    {
        static void Configure(AlgorithmCoordinator c)
        {
            // The fillet handler is the default here; the arm test replaces it after calling
            // Configure.
            c.WeldTypeConventionHandler = new FilletWeldTypeConventionHandler(c);
            c.CalibrationPointA = A;
            c.CalibrationPointB = B;
            c.CalibrationToolAxis = new Vector3(0, -1, -1);
            c.WorkSurfaceNormalVector = Up;
            // All three sides share one torch axis, so whichever side is seen yields the same
            // technique values.
            c.LeftTorchAxisVector = c.RightTorchAxisVector = c.TopTorchAxisVector = TorchAxis;
            c.SideVectorForLeftRigidBody = c.SideVectorForRightRigidBody = c.SideVectorForTopRigidBody = new Vector3(0, 0, 1);
            // Each body's own LEDs face the camera (+z); the others face sideways.
            c.LeftLEDVectorForLeftRigidBody = c.RightLEDVectorForRightRigidBody = c.TopLEDVectorForTopRigidBody = new Vector3(0, 0, 1);
            c.RightLEDVectorForLeftRigidBody = c.LeftLEDVectorForRightRigidBody = c.LeftLEDVectorForTopRigidBody = new Vector3(1, 0, 0);
            c.TopLEDVectorForLeftRigidBody = c.TopLEDVectorForRightRigidBody = c.RightLEDVectorForTopRigidBody = new Vector3(-1, 0, 0);
            c.AngleHysteresisFactor = 0.1f;
            c.AmountOfTimeAllowedToAcquireTracking = 200;
            c.AmountOfTimeAfterLossTrackingBeforeTryingOtherSide = 100;
            c.WorkAngleRollingAverageWindowSize = c.TravelAngleRollingAverageWindowSize = 100;
            c.CtwdRollingAverageWindowSize = c.CtwdRollingAverageStage2WindowSize = c.AimRollingAverageWindowSize = c.AimRollingAverageStage2WindowSize = 100;
            c.TravelSpeedRollingAverageWindowSize = c.TravelSpeedRollingAverageStage2WindowSize = c.UpDownTravelSpeedRollingAverageWindowSize = 200;
            c.DistanceAlongWeldTimedRollingDeltaWindowSize = 200;
            c.DistanceAlongWeldTimedRollingAverageWindowSize = 50;
            c.VoltsRollingAverageWindowSize = c.AmpsRollingAverageWindowSize = 200;
            c.NumberOfItemsToUseWhenResettingAveragers = 5;
            c.FractionOfPreScorePaddingAtWhichTravelSpeedAveragersAreReset = 0.5;
            // Each target sits in the middle of its band, for example work angle 35 to 55 around
            // 45 and travel speed 250 to 350 around 300. Values asserted at target must therefore
            // also read as within limits.
            c.WorkAngleLowerLimit = 35; c.WorkAngleTarget = 45; c.WorkAngleUpperLimit = 55;
            c.TravelAngleLowerLimit = 0; c.TravelAngleTarget = 10; c.TravelAngleUpperLimit = 20;
            c.CTWDLowerLimit = 9; c.CTWDTarget = 12; c.CTWDUpperLimit = 15;
            c.AimLowerLimit = -3; c.AimTarget = 0; c.AimUpperLimit = 3;
            c.TravelSpeedLowerLimit = 250; c.TravelSpeedTarget = 300; c.TravelSpeedUpperLimit = 350;
            c.VoltsLowerLimit = 0; c.VoltsTarget = 20; c.VoltsUpperLimit = 40;
            c.AmpsLowerLimit = 0; c.AmpsTarget = 150; c.AmpsUpperLimit = 300;
            c.PreScorePaddingValue = c.PostScorePaddingValue = 3;
            c.IsActiveMode = true;
        }

        /// <summary>
        /// Welds with the gun's arc at the given voltage, as the program's screens do: items come
        /// through Updated once the arc stream is primed; Stop() scores them.
        /// </summary>
        static List<AlgorithmItem> Weld(AlgorithmCoordinator c, float volts, IEnumerable<string> frames)
        {
            // Set before the arc stream starts, so its averages reflect this voltage from the
            // first sample.
            RouterBox.SmartGun.ArcVoltage = volts;
            var shown = new List<AlgorithmItem>();
            // Collects each item as it is shown, so tests can pick items by their distance along
            // the weld.
            c.Updated += shown.Add;
            // The start actions, the primed check and the stop action are handed to WeldRig.Run
            // rather than called here. The stop action stops the coordinator before its arc
            // stream.
            Run(c.Start, c.StartArcCharacteristicsStream, () => c.ArcCharacteristicsStreamer.IsPrimed, () => { c.Stop(); c.StopArcCharacteristicsStream(); }, frames);
            // Averages and results are computed on the coordinator's own item collection, not on
            // the shown list.
            c.AlgorithmItems.CalculateAverageParameterValues("mm", "mm", "mmPerMin");
            c.AlgorithmItems.CalculateTestResults(70, 3, 75, true, true);
            return shown;
        }

        static void AssertTechnique(AlgorithmItem item, double workAngle = 45)
        {
            Assert.True(item.IsTracking);
            // The work angle is a parameter because the groove convention signs it; the arm test
            // passes -45.
            Assert.Equal(workAngle, item.WorkAngle, 1);
            Assert.Equal(10, item.TravelAngle, 1);
            Assert.Equal(12, item.CTWD, 1);
            Assert.Equal(0, item.Aim, 1);
            // Angles, CTWD and aim are compared to one decimal place, travel speed to whole
            // numbers.
            Assert.Equal(300, item.TravelSpeed, 0);
            Assert.Equal(1, item.Technique);
            Assert.True(item.WorkAngleIsWithinLimits && item.TravelAngleIsWithinLimits && item.CTWDIsWithinLimits && item.AimIsWithinLimits && item.TravelSpeedIsWithinLimits);
        }

        [Fact]
        public void ArmWeldMeasuresTheTechniqueFromTheGunSeenAfterTheClamp()
        {
            Connect();
            try
            {
                // Frames name bodies by their position in this list, so 0 is the clamp and 1 is
                // the gun's left side.
                LoadTrackables("Clamp", "Smartgun_Left", "Smartgun_Right", "Smartgun_Top");
                // The clamp's high and low up vectors are both Up, so either clamp position yields
                // the same up direction.
                var c = new ArmWeldAlgorithmCoordinator(8)
                {
                    ClampUpDownCalculator = new ClampUpDownCalculator { ClampHighYPosition = 100, ClampLowUpVector = Up, ClampHighUpVector = Up }
                };
                Configure(c);
                // A groove's work angle is signed by the side the torch leans to.
                c.WeldTypeConventionHandler = new GrooveWeldTypeConventionHandler(c);
                // The band mirrors the fillet band around -45, so the signed angle still reads as
                // within limits.
                c.WorkAngleLowerLimit = -55; c.WorkAngleTarget = -45; c.WorkAngleUpperLimit = -35;
                // The coordinator has sent the left-arm LED state before any frame arrives,
                // matching the side the frames show.
                Assert.Equal(IRLEDState_t.LeftArmLEDActive, RouterBox.SmartGun.LastReceived<IRLEDNetworkEventData>(GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_IRLED).IRLEDState);

                // The clamp is seen for ten frames, then only the left side of the gun.
                var items = Weld(c, 0, Enumerable.Range(1, 200).Select(i => i <= 10 ? Frame(i, (0, Vector3.Zero), (1, Tip(i))) : Frame(i, (1, Tip(i)))));

                AssertTechnique(items.Last(), -45);
                // At 0 V there is no arc, yet technique and distance along the weld are still
                // measured.
                Assert.Equal(68, items.Last().DistanceAlongWeld, 0);
                // The arc was off.
                Assert.Equal("FailNoArc", c.AlgorithmItems.TestResult);
            }
            finally
            {
                CommunicationManager.Instance.Disconnect();
            }
        }

        [Fact]
        public void TableWeldMeasuresTheTechniqueAndTurnsToTheSideStillSeen()
        {
            Connect();
            try
            {
                // With only the three gun sides loaded, index 2 is the top side and 1 is the right
                // side.
                LoadTrackables("Smartgun_Left", "Smartgun_Right", "Smartgun_Top");
                var c = new TableWeldAlgorithmCoordinator(8) { TopAngleThreshold = 0.5f };
                Configure(c);
                // Tracking starts on the top side, so the top-arm LED state is sent first.
                Assert.Equal(IRLEDState_t.TopArmLEDActive, RouterBox.SmartGun.LastReceived<IRLEDNetworkEventData>(GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_IRLED).IRLEDState);

                // The top side is seen for 200 frames, then only the right side.
                var items = Weld(c, 22, Enumerable.Range(1, 240).Select(i => Frame(i, (i <= 200 ? 2 : 1, Tip(i)))));

                // Technique is checked only on items before 67.5 mm along the weld; for the last
                // item, after the switch of sides, only tracking is required.
                AssertTechnique(items.Last(i => i.DistanceAlongWeld < 67.5));
                Assert.True(items.Last().IsTracking);
                // 22 V lies inside the 0 to 40 V band, which the passing result below depends on.
                Assert.Equal(22, items.Last().Volts, 1);
                // Losing the top side after frame 200 moved the LED state to the right arm.
                Assert.Equal(IRLEDState_t.RightArmLEDActive, RouterBox.SmartGun.LastReceived<IRLEDNetworkEventData>(GenericEventIDs.GENERIC_COMM_EVENT_ID_PC_IRLED).IRLEDState);
                Assert.Equal(100, c.AlgorithmItems.TotalScore);
                Assert.Equal("Pass", c.AlgorithmItems.TestResult);
            }
            finally
            {
                CommunicationManager.Instance.Disconnect();
            }
        }
    }
}
