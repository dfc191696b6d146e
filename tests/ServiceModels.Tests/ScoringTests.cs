/*
 * Checks that the wire and stick model families score the same shared table in the same way. It
 * covers per-test geometric means as text and as numbers, and set-level pass and fail counts and
 * lists against a target of 70, with and without one test left out. WireSet and StickSet copy each
 * tuple into a Test or StickTest layer, so both test methods assert the same values.
 */
using System.Linq;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using Xunit;

namespace ServiceModels.Tests
{
    public class ScoringTests
    {
        // Each test: (id, layers as (mode, status, score)). Two-layer procedure, target 70:
        // test 1 scores sqrt(.8*.9) = 85 (pass), test 2 sqrt(.5*.6) = 55 (fail), test 3 has two
        // incomplete weld layers ("---", neither), test 4 has one incomplete layer, which drops
        // out of the mean and of the root.
        private static readonly (int Id, (string Mode, string Status, int Score)[] Layers)[] Tests =
        {
            (1, new[] { ("Weld", "Pass", 80), ("Weld", "Pass", 90) }),
            (2, new[] { ("Weld", "Fail", 50), ("Weld", "Fail", 60), ("Practice", "Pass", 100) }),
            (3, new[] { ("Weld", "Incomplete", 0), ("Weld", "Incomplete", 0) }),
            (4, new[] { ("Weld", "Incomplete", 0), ("Weld", "Pass", 90) }),
        };

        private static TestSet WireSet()
        {
            var set = new TestSet();
            foreach (var t in Tests)
            {
                var test = new Test { Id = t.Id };
                foreach (var l in t.Layers)
                    test.TestLayers.Add(new TestLayer { WeldMode = l.Mode, PassFailIncomplete = l.Status, TotalScore = l.Score });
                set.Tests.Add(test);
            }
            return set;
        }

        private static StickTestSet StickSet()
        {
            var set = new StickTestSet();
            foreach (var t in Tests)
            {
                var test = new StickTest { Id = t.Id };
                foreach (var l in t.Layers)
                    test.StickTestLayers.Add(new StickTestLayer { WeldMode = l.Mode, PassFailIncomplete = l.Status, TotalScore = l.Score });
                set.StickTests.Add(test);
            }
            return set;
        }

        [Fact]
        public void WireTestSetScoresCountsAndLists()
        {
            var set = WireSet();
            var tests = set.Tests.ToList();

            // 85 and 55 are the rounded roots sqrt(0.72) ≈ 0.849 and sqrt(0.30) ≈ 0.548. Test 2's
            // Practice layer is left out of the product.
            Assert.Equal(new[] { "85", "55", "---", "90" }, tests.Select(t => t.GetGeometricMean(2)));
            // Asking for three layers when test 1 has only two gives "0", and the numeric form
            // reports no attempts. Test 3 is different: its incomplete layers still count as
            // attempts.
            Assert.Equal("0", tests[0].GetGeometricMean(3));
            bool attempts, tracking;
            Assert.Equal(0, tests[0].GetGeometricMeanNumeric(3, out attempts, out tracking));
            Assert.False(attempts);
            Assert.Equal(0, tests[2].GetGeometricMeanNumeric(2, out attempts, out tracking));
            Assert.True(attempts);
            Assert.False(tracking);
            Assert.Equal(85, tests[0].GetGeometricMeanNumeric(2, out attempts, out tracking));

            // Tests 1 (85) and 4 (90) reach 70, test 2 (55) falls short, and test 3 ("---") counts
            // as neither.
            Assert.Equal(2, set.GetPassCount(2, 70));
            Assert.Equal(1, set.GetFailCount(2, 70));
            // Leaving out id 1 keeps only test 4 as a pass; leaving out id 2 removes the only
            // fail.
            Assert.Equal(1, set.GetPassCountExcludeCurrentTest(2, 70, 1));
            Assert.Equal(0, set.GetFailCountExcludeCurrentTest(2, 70, 2));
            // The list has one entry per scored test, in order, with 1 for a pass: tests 1, 2 and
            // 4, while test 3 gets no entry. Leaving out id 1 then leaves 0 and 1.
            Assert.Equal(new[] { 1, 0, 1 }, set.GetPassFailList(2, 70));
            Assert.Equal(new[] { 0, 1 }, set.GetPassFailListExcludeCurrentTest(2, 70, 1));
            // The list has one entry per completed weld layer: Pass and Pass from test 1, Fail and
            // Fail from test 2, and Pass from test 4. The Practice layer and the incomplete layers
            // are skipped.
            Assert.Equal(new[] { 1, 1, 0, 0, 1 }, set.GetPassFailListForSinglePass(70));
            // One layer: only each test's first layer counts, by its status.
            Assert.Equal(1, set.GetPassCount(1, 70));
            // The first layers read Pass, Fail, Incomplete and Incomplete, so there is one pass
            // and one fail.
            Assert.Equal(1, set.GetFailCount(1, 70));
            // A test whose only weld layer is incomplete has nothing to score.
            var lone = new Test();
            lone.TestLayers.Add(new TestLayer { WeldMode = "Weld", PassFailIncomplete = "Incomplete" });
            // A lone incomplete layer yields "0", not the "---" that test 3 gets.
            Assert.Equal("0", lone.GetGeometricMean(1));
            // More weld layers than the procedure has: the mean is taken over all of them.
            var extra = new Test();
            foreach (int score in new[] { 80, 90, 100 })
                extra.TestLayers.Add(new TestLayer { WeldMode = "Weld", PassFailIncomplete = "Pass", TotalScore = score });
            // The cube root of 0.8 × 0.9 × 1.0 = 0.72 is about 0.896, which shows as 90.
            Assert.Equal("90", extra.GetGeometricMean(2));
        }

        [Fact]
        public void StickTestSetScoresCountsAndLists()
        {
            var set = StickSet();
            var tests = set.StickTests.ToList();

            // The stick family must give the same figures for the same table as the wire family
            // above.
            Assert.Equal(new[] { "85", "55", "---", "90" }, tests.Select(t => t.GetGeometricMean(2)));
            Assert.Equal("0", tests[0].GetGeometricMean(3));
            bool attempts, tracking;
            Assert.Equal(0, tests[2].GetGeometricMeanNumeric(2, out attempts, out tracking));
            Assert.False(tracking);

            Assert.Equal(2, set.GetPassCount(2, 70));
            Assert.Equal(1, set.GetFailCount(2, 70));
            Assert.Equal(1, set.GetPassCountExcludeCurrentTest(2, 70, 1));
            Assert.Equal(0, set.GetFailCountExcludeCurrentTest(2, 70, 2));
            Assert.Equal(new[] { 1, 0, 1 }, set.GetPassFailList(2, 70));
            Assert.Equal(new[] { 0, 1 }, set.GetPassFailListExcludeCurrentTest(2, 70, 1));
            Assert.Equal(new[] { 1, 1, 0, 0, 1 }, set.GetPassFailListForSinglePass(70));
            Assert.Equal(1, set.GetPassCount(1, 70));
            Assert.Equal(1, set.GetFailCount(1, 70));
            var lone = new StickTest();
            lone.StickTestLayers.Add(new StickTestLayer { WeldMode = "Weld", PassFailIncomplete = "Incomplete" });
            Assert.Equal("0", lone.GetGeometricMean(1));
            var extra = new StickTest();
            foreach (int score in new[] { 80, 90, 100 })
                extra.StickTestLayers.Add(new StickTestLayer { WeldMode = "Weld", PassFailIncomplete = "Pass", TotalScore = score });
            Assert.Equal("90", extra.GetGeometricMean(2));
        }
    }
}
