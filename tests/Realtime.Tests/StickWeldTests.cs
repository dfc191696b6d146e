/*
 * Runs the stick weld coordinators end to end. Side builds a calibration for each stinger side,
 * and Configure applies the four sides along with the shared window sizes and limits. Weld feeds
 * frames through WeldRig.Run at 20 V. The table test follows tracking from side C to side A,
 * checks the scores, and checks that the raw-results log flags outlier angles. The arm test waits
 * out the clamp, then checks technique, arc length index and a passing result.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CommonEventData.EventData;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.Stick.Algorithms;
using Quadavex.LiveArc.ServiceModels.Models;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using Quadavex.LiveArc.Shared.Devices;
using RouterNetwork;
using Xunit;
using static Realtime.Tests.WeldRig;

namespace Realtime.Tests
{
    public class StickWeldTests
    {
        /// <summary>
        /// Seen from any side, the electrode runs along the torch axis from the body's origin (slot
        /// 1; slot 4 points away), that side's own LEDs face the camera and the others sideways.
        /// </summary>
        static SmartStingerSideCalibration Side(int own)
        {
            // Three sideways LED vectors sit in a fixed order, and the camera-facing one is
            // inserted at the side's own index. For own = 2 the list becomes (1,0,0), (-1,0,0),
            // (0,0,1), (0,1,0), so side C faces the camera.
            var leds = new List<Vector3> { new Vector3(1, 0, 0), new Vector3(-1, 0, 0), new Vector3(0, 1, 0) };
            leds.Insert(own, new Vector3(0, 0, 1));
            return new SmartStingerSideCalibration
            {
                Position1StickAxis = TorchAxis, Position4StickAxis = -TorchAxis, Position2StickAxis = TorchAxis, Position3StickAxis = -TorchAxis,
                SideALEDVector = leds[0], SideBLEDVector = leds[1], SideCLEDVector = leds[2], SideDLEDVector = leds[3]
            };
        }

        static void Configure(StickAlgorithmCoordinator c, StickWeldAxisConventionHandler axisConvention)
        {
            c.StickWeldTypeConventionHandler = new StickFilletWeldTypeConventionHandler(c);
            c.StickWeldAxisConventionHandler = axisConvention;
            // Side(n) makes side n face the camera, so whichever side is seen, its own LEDs point
            // at it.
            c.SmartStingerCalibration = new SmartStingerCalibration { SideACalibration = Side(0), SideBCalibration = Side(1), SideCCalibration = Side(2), SideDCalibration = Side(3) };
            // Slot 1 matches Position1StickAxis, which is the torch axis.
            c.StickSlotOrientation = 1;
            c.CalibrationPointA = A;
            c.CalibrationPointB = B;
            c.CalibrationToolAxis = new Vector3(0, -1, -1);
            c.WorkSurfaceNormalVector = Up;
            c.AngleHysteresisFactor = 5;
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
            c.WorkAngleLowerLimit = 35; c.WorkAngleTarget = 45; c.WorkAngleUpperLimit = 55;
            c.TravelAngleLowerLimit = 0; c.TravelAngleTarget = 10; c.TravelAngleUpperLimit = 20;
            c.TravelSpeedLowerLimit = 250; c.TravelSpeedTarget = 300; c.TravelSpeedUpperLimit = 350;
            // The volts band is 10 to 30 around 20, the voltage Weld sets; the arc length index
            // band is 0.5 to 1.5 around 1.
            c.VoltsLowerLimit = 10; c.VoltsTarget = 20; c.VoltsUpperLimit = 30;
            c.ArcLengthIndexFactor = 0.05f;
            c.ArcLengthIndexLowerLimit = 0.5; c.ArcLengthIndexTarget = 1; c.ArcLengthIndexUpperLimit = 1.5;
            c.DistanceAtWhichNearWeldJointCTWDThreshold = 20;
            c.DistanceAtWhichNearWeldJointAIMThreshold = 5;
            c.DistanceAtWhichNearWeldJointHisteresisFactor = 1.5;
            c.PreScorePaddingValue = c.PostScorePaddingValue = 3;
            c.IsRecording = true;
        }

        /// <summary>
        /// Welds with the stinger's arc at 20 V, as the program's screens do: items come through
        /// Updated once the arc stream is primed; Stop() scores them.
        /// </summary>
        static List<StickAlgorithmItem> Weld(StickAlgorithmCoordinator c, IEnumerable<string> frames)
        {
            // 20 V equals the volts target, so the arc stream reads on target from its first
            // sample.
            RouterBox.SmartStinger.ArcVoltage = 20;
            var shown = new List<StickAlgorithmItem>();
            c.Updated += shown.Add;
            // The stop action stops the coordinator before its arc stream.
            Run(c.Start, c.StartArcCharacteristicsStream, () => c.ArcCharacteristicsStreamer.IsPrimed, () => { c.Stop(); c.StopArcCharacteristicsStream(); }, frames);
            return shown;
        }

        static void AssertTechnique(StickAlgorithmItem item)
        {
            Assert.True(item.IsTracking);
            Assert.Equal(45, item.WorkAngle, 1);
            Assert.Equal(10, item.TravelAngle, 1);
            Assert.Equal(12, item.CTWD, 1);
            Assert.Equal(300, item.TravelSpeed, 0);
            // Every checked item must also be near the weld joint, judged against the 20 and 5
            // thresholds set in Configure.
            Assert.True(item.IsNearWeldJoint);
        }

        static IRLEDState_t StingerLEDs()
        {
            // Reads the last IR LED state the router box received.
            return RouterBox.SmartStinger.LastReceived<IRLEDNetworkEventData>(GenericEventIDs.GENERIC_EVENT_ID_IRLED).IRLEDState;
        }

        [Fact]
        public void TableWeldMeasuresTheStickDropsOutliersSwitchesSidesAndLogsTheTest()
        {
            Connect();
            try
            {
                // Frames refer to bodies by their place in this list, so 0 is side A and 2 is side
                // C.
                LoadTrackables("SmartStinger_A", "SmartStinger_B", "SmartStinger_C", "SmartStinger_D");
                var c = new StickTableWeldAlgorithmCoordinator(8);
                Configure(c, new StickTableFilletAxisConventionHandler(c));
                // A random folder under the temp path keeps separate runs from reading each
                // other's logs.
                string logFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                c.StickWeldTestLogger.IsEnabled = true;
                c.StickWeldTestLogger.SavePath = logFolder;
                // Side C is already selected before any frame arrives.
                Assert.Equal(IRLEDState_t.IR_LED_SET_C_ON, StingerLEDs());

                // Side C is seen, turned 20 degrees for frames 100 to 104; from frame 201 only side A is seen.
                var items = Weld(c, Enumerable.Range(1, 260).Select(i => Frame(i, i >= 100 && i < 105 ? 20 : 0, (i <= 200 ? 2 : 0, Tip(i)))));

                AssertTechnique(items.Last(i => i.DistanceAlongWeld < 67.5));
                // Losing side C after frame 200 moved the LED state to side A.
                Assert.Equal(IRLEDState_t.IR_LED_SET_A_ON, StingerLEDs());
                // The five turned frames still leave the work angle score at 100, since they are
                // dropped as outliers.
                Assert.Equal(100, c.StickAlgorithmItems.WorkAngleScore);
                // Travel speed only has to score between 90 and 100.
                Assert.InRange(c.StickAlgorithmItems.TravelSpeedScore, 90, 100);

                c.StickWeldTestLogger.Flush(c.StickAlgorithmItems);
                // The file name is joined with a backslash, so this path assumes Windows
                // separators.
                string log = File.ReadAllText(logFolder + "\\StickLastWeldTestRawResults.txt");
                // Each label is padded to 35 characters before its value.
                Assert.Contains("WorkAngleScore:".PadRight(35) + "100", log);
                // Angles of the turned frames are flagged as outliers (*).
                Assert.Matches(new Regex(@"\d\.\d\d\* "), log);
            }
            finally
            {
                CommunicationManager.Instance.Disconnect();
            }
        }

        [Fact]
        public void ArmWeldMeasuresTheStickOnceTheClampIsOutOfSight()
        {
            Connect();
            try
            {
                LoadTrackables("Clamp", "SmartStinger_A", "SmartStinger_B", "SmartStinger_C", "SmartStinger_D");
                var c = new StickArmWeldAlgorithmCoordinator(8)
                {
                    ClampUpDownCalculator = new ClampUpDownCalculator { ClampHighYPosition = 100, ClampLowUpVector = Up, ClampHighUpVector = Up }
                };
                Configure(c, new StickArmHorizontalGrooveAxisConventionHandler(c));

                // Index 3 is side C in this list. The clamp is seen alongside it for ten frames,
                // then side C alone.
                var items = Weld(c, Enumerable.Range(1, 400).Select(i => i <= 10 ? Frame(i, (0, Vector3.Zero), (3, Tip(i))) : Frame(i, (3, Tip(i)))));

                AssertTechnique(items.Last());
                // The arc length index must sit at its target of 1, to two decimal places.
                Assert.Equal(1, items.Last().ArcLengthIndex, 2);
                // Side C stays in view throughout, so the LED state never leaves it.
                Assert.Equal(IRLEDState_t.IR_LED_SET_C_ON, StingerLEDs());
                // Unlike the table test, this test computes averages and results itself before
                // reading TestResult.
                c.StickAlgorithmItems.CalculateAverageParameterValues("mmPerMin");
                c.StickAlgorithmItems.CalculateTestResults(70, 3, 75, true, true);
                Assert.Equal("Pass", c.StickAlgorithmItems.TestResult);
            }
            finally
            {
                CommunicationManager.Instance.Disconnect();
            }
        }
    }
}
