using System;
using System.Collections.Generic;
using System.Linq;

namespace Quadavex.LiveArc.ServiceModels.Stick.Models
{
    /// <summary>
    /// Data Transfer Object that has a list of StickTests
    /// </summary>
    public class StickTestSet
    {
        /// <summary>
        /// Starts StickTests as an empty list so the counting and list methods can run on a new set
        /// without a null check.
        /// </summary>
        public StickTestSet()
        {
            StickTests=new List<StickTest>();
        }

        /// <summary>
        /// StickTestSet Id
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// Id of the StickWps that StickTestSet applies to
        /// </summary>
        public Int32 StickWpsId { get; set; }

        /// <summary>
        /// Test Set Date
        /// </summary>
        public DateTime TestDate { get; set; }

        /// <summary>
        /// List of individual Stick Tests for this Stick Test Set
        /// </summary>
        public ICollection<StickTest> StickTests { get; set; }

        /// <summary>
        /// Gets a count of how many tests have a score greater than or equal to the targetScore taking into account the number of layers in the Wps
        /// </summary>
        public int GetPassCount(int wpsLayerCount, int targetScore)
        {
            // With more than one layer a test is judged by its GetGeometricMean result; "---"
            // marks a test with no usable mean and is skipped. Int32.Parse throws if any other
            // non-numeric string comes back.
            if (wpsLayerCount > 1)
            {
                return
                    this.StickTests.Select(test => test.GetGeometricMean(wpsLayerCount))
                        .Where(score => score != "---")
                        .Count(score => Int32.Parse(score) >= targetScore);
            }
            // For a single-layer WPS only the first layer of each test counts, and only when it
            // was run in "Weld" mode and marked "Pass"; targetScore is not used here. Tests with
            // no layers are skipped.
            return this.StickTests.Select(test => test.StickTestLayers.FirstOrDefault()).Where(layer => layer != null).Count(layer => (layer.WeldMode=="Weld" && layer.PassFailIncomplete=="Pass"));
        }

        /// <summary>
        /// Always uses the geometric mean, even when wpsLayerCount is 1, unlike GetPassCount. Every
        /// test whose Id equals id is left out.
        /// </summary>
        public int GetPassCountExcludeCurrentTest(int wpsLayerCount, int targetScore, int id)
        {
            return
                this.StickTests.Where(t => t.Id != id).Select(test => test.GetGeometricMean(wpsLayerCount))
                    .Where(score => score != "---")
                    .Count(score => Int32.Parse(score) >= targetScore);
        }

        /// <summary>
        /// Gets a count of how many tests have a score less than the targetScore taking into account the number of layers in the Wps
        /// </summary>
        public int GetFailCount(int wpsLayerCount, int targetScore)
        {
            // A test counts as failed here only when its mean is a number below targetScore; "---"
            // results count as neither pass nor fail.
            if (wpsLayerCount > 1)
            {
                return this.StickTests.Select(test => test.GetGeometricMean(wpsLayerCount)).Where(score => score != "---").Count(score => Int32.Parse(score) < targetScore);
            }
            // Any Weld-mode first layer that is neither "Pass" nor "Incomplete" counts as a fail,
            // so a null or unexpected status also lands here. Simulation layers are never counted.
            return this.StickTests.Select(test => test.StickTestLayers.FirstOrDefault()).Where(layer => layer != null).Count(layer => (layer.WeldMode == "Weld" && layer.PassFailIncomplete != "Incomplete" && layer.PassFailIncomplete != "Pass"));
        }

        /// <summary>
        /// Mirrors GetPassCountExcludeCurrentTest, so for a given id the pass and fail counts
        /// together cover every test with a numeric mean.
        /// </summary>
        public int GetFailCountExcludeCurrentTest(int wpsLayerCount, int targetScore, int id)
        {
            return this.StickTests.Where(t => t.Id != id).Select(test => test.GetGeometricMean(wpsLayerCount)).Where(score => score != "---").Count(score => Int32.Parse(score) < targetScore);
        }

        /// <summary>
        /// Returns one entry per test with a numeric mean, in StickTests order, with 1 for a pass
        /// and 0 for a fail. For example, means "80", "---" and "60" with a target of 70 give [1,
        /// 0].
        /// </summary>
        public List<Int32> GetPassFailList(int numberOfLayers, int targetScore)
        {
            var r= this.StickTests.Select(test => test.GetGeometricMean(numberOfLayers)).Where(testScore => testScore != "---").Select(testScore => Int32.Parse(testScore) >= targetScore ? "Pass" : "Fail").ToList();
            return r.Select(t => t=="Pass" ? 1 : 0).ToList();
        }

        /// <summary>
        /// Works layer by layer, not test by test: every Weld-mode layer not marked "Incomplete"
        /// adds an entry, judged by its own TotalScore against targetScore.
        /// </summary>
        public List<Int32> GetPassFailListForSinglePass(int targetScore)
        {
            var r= this.StickTests.SelectMany(stickTest => stickTest.StickTestLayers,
                    (stickTest, stickTestLayer) => new { stickTest, stickTestLayer }).Where(l=> l.stickTestLayer.WeldMode == "Weld" && l.stickTestLayer.PassFailIncomplete != "Incomplete").Select(l => l.stickTestLayer.TotalScore >= targetScore ? "Pass" : "Fail").ToList();
            return r.Select(t => t=="Pass" ? 1 : 0).ToList();
        }

        /// <summary>
        /// Same as GetPassFailList, but every test whose Id equals id is left out.
        /// </summary>
        public List<Int32> GetPassFailListExcludeCurrentTest(int numberOfLayers, int targetScore, int id)
        {
            var r= this.StickTests.Where(test => test.Id != id).Select(test => test.GetGeometricMean(numberOfLayers)).Where(testScore => testScore != "---").Select(testScore => Int32.Parse(testScore) >= targetScore ? "Pass" : "Fail").ToList();
            return r.Select(t => t=="Pass" ? 1 : 0).ToList();
        }
    }
}
