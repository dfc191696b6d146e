/*
 * Feeds short, evenly spaced runs of samples into the wire and stick scoring collections and
 * checks the figures their calculations leave behind. Each collection is driven in a fixed order:
 * parameter scores first, then averages, then the test result. The assertions then read those
 * results back as properties of the same collection. The last test shows that samples holding NaN,
 * and a run too short to score, still give finite figures.
 */
using Quadavex.LiveArc.Realtime.Algorithms;
using Quadavex.LiveArc.Realtime.Stick.Algorithms;
using Quadavex.LiveArc.Realtime.Utilities;
using Xunit;

namespace Realtime.Tests
{
    public class ScoringTests
    {
        [Fact]
        public void MigScoresWeighTheDistanceBetweenThePaddingsAndDecideTheResult()
        {
            // Every limit pair sits symmetrically about its target, so a reading halfway from
            // target to limit gives a clean half score to check against.
            var items = new AlgorithmItems
            {
                WorkAngleLowerLimit = 35, WorkAngleTarget = 45, WorkAngleUpperLimit = 55,
                TravelAngleLowerLimit = 0, TravelAngleTarget = 10, TravelAngleUpperLimit = 20,
                CTWDLowerLimit = 9, CTWDTarget = 12, CTWDUpperLimit = 15,
                AimLowerLimit = -3, AimTarget = 0, AimUpperLimit = 3,
                TravelSpeedLowerLimit = 10, TravelSpeedTarget = 12, TravelSpeedUpperLimit = 14,
                VoltsLowerLimit = 10, VoltsTarget = 20, VoltsUpperLimit = 30,
                PreScorePaddingValue = 0, PostScorePaddingValue = 2
            };
            // 1 mm a sample; the work angle is halfway to its upper limit, then at the limit inside
            // the post-score padding.
            for (int i = 0; i <= 10; i++)
                items.Add(new AlgorithmItem { DistanceAlongWeld = i, ElapsedTime = i * 100, IsTracking = true, WorkAngle = i < 9 ? 50 : 55, TravelAngle = 10, CTWD = 13.5, Aim = 0, TravelSpeed = 12, Volts = 20 });

            items.CalculateParameterScores();
            items.CalculateAverageParameterValues("inch", "mm", "inchPerMin");

            // Work angle 50 lies halfway between the target 45 and the upper limit 55. The
            // expected 50 therefore shows that the 55 readings at 9 and 10 mm leave the score
            // unchanged.
            Assert.Equal(50, items.WorkAngleScore);
            // CTWD 13.5 likewise lies halfway from the target 12 to the upper limit 15.
            Assert.Equal(50, items.CTWDScore);
            // The expected total of 25 equals 50 × 50 / 100.
            Assert.Equal(25, items.TotalScore);
            // Samples run from distance 0 to 10, so the length is 10, and every sample tracks,
            // giving 100 percent.
            Assert.Equal(10, items.TestLength);
            Assert.Equal(100, items.TrackedPercent);
            // 342.9 is 13.5 × 25.4 and 304.8 is 12 × 25.4: the inch-to-mm factor applied to the
            // averages under the unit arguments passed above.
            Assert.Equal(342.9, items.CTWDAverage, 6);
            Assert.Equal(304.8, items.TravelSpeedAverage, 6);
            items.CalculateTestResults(25, 8, 90, true, true);
            Assert.Equal("Pass", items.TestResult);
            // Only the second argument changes, from 8 to 12, and against the weld of length 10
            // the result turns from Pass to FailTooShort.
            items.CalculateTestResults(25, 12, 90, true, true);
            Assert.Equal("FailTooShort", items.TestResult);
        }

        [Fact]
        public void StickTestFailsWithoutAnArcAndGaugesGiveTheirThickness()
        {
            var items = new StickAlgorithmItems
            {
                WorkAngleLowerLimit = 35, WorkAngleTarget = 45, WorkAngleUpperLimit = 55,
                TravelAngleLowerLimit = 0, TravelAngleTarget = 10, TravelAngleUpperLimit = 20,
                ArcLengthIndexLowerLimit = -1, ArcLengthIndexTarget = 0, ArcLengthIndexUpperLimit = 1,
                TravelSpeedLowerLimit = 10, TravelSpeedTarget = 12, TravelSpeedUpperLimit = 14,
                VoltsLowerLimit = 10, VoltsTarget = 20, VoltsUpperLimit = 30
            };
            // Tracking stops after distance 7, and every sample reads 5 V, half the 10 V lower
            // limit.
            for (int i = 0; i <= 10; i++)
                items.Add(new StickAlgorithmItem { DistanceAlongWeld = i, ElapsedTime = i * 100, IsTracking = i < 8, WorkAngle = 45, TravelAngle = 10, ArcLengthIndex = 0, TravelSpeed = 12, Volts = 5 });

            items.CalculateParameterScores();
            items.CalculateAverageParameterValues("inchPerMin");
            items.CalculateTestResults(80, 5, 50, true, true);

            // The expected total stays 100 although the volts lie below their lower limit.
            Assert.Equal(100, items.TotalScore);
            // The last tracked point is the sample at distance 7, the last one with i below 8.
            Assert.Equal(7, items.FindDistanceAlongWeldOfLastTrackedPoint());
            Assert.Equal(304.8, items.TravelSpeedAverage, 6);
            // With every sample at 5 V, the expected result is FailNoArc.
            Assert.Equal("FailNoArc", items.TestResult);
            Assert.Equal(1.51892, GaugeManager.GetMMFromGauge("16", "Steel"));
        }

        [Fact]
        public void UnrecordedChannelsAndAnEmptyScoringWindowDoNotSpoilTheResult()
        {
            // Travel speed and aim not recorded (as for TIG): they do not pull the score down.
            var items = new AlgorithmItems
            {
                WorkAngleLowerLimit = 35, WorkAngleTarget = 45, WorkAngleUpperLimit = 55,
                TravelAngleLowerLimit = 0, TravelAngleTarget = 10, TravelAngleUpperLimit = 20,
                CTWDLowerLimit = 9, CTWDTarget = 12, CTWDUpperLimit = 15,
                AimLowerLimit = -3, AimTarget = 0, AimUpperLimit = 3,
                TravelSpeedLowerLimit = 10, TravelSpeedTarget = 12, TravelSpeedUpperLimit = 14,
                VoltsLowerLimit = 10, VoltsTarget = 20, VoltsUpperLimit = 30
            };
            for (int i = 0; i <= 10; i++)
                items.Add(new AlgorithmItem { DistanceAlongWeld = i, ElapsedTime = i * 100, IsTracking = true, WorkAngle = 45, TravelAngle = 10, CTWD = 12, Aim = double.NaN, TravelSpeed = double.NaN, Volts = 20 });
            items.CalculateParameterScores();
            Assert.Equal(100, items.TotalScore);

            // A stick weld too short to score, whose first sample has no arc reading yet.
            var stick = new StickAlgorithmItems();
            for (int i = 0; i < 3; i++)
                stick.Add(new StickAlgorithmItem { DistanceAlongWeld = i, ElapsedTime = i * 100, IsTracking = true, WorkAngle = 45, TravelAngle = 10, ArcLengthIndex = 0, TravelSpeed = 12, Volts = i == 0 ? double.NaN : 20, Amps = i == 0 ? double.NaN : 90 });
            stick.CalculateAverageParameterValues("mmPerMin");
            // The expected volts average is 0 rather than NaN, while work angle, which reads on
            // every sample, still averages to 45.
            Assert.Equal(0, stick.VoltsAverage);
            Assert.Equal(45, stick.WorkAngleAverage);
        }
    }
}
