using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Quadavex.LiveArc.ServiceModels
{
    /// <summary>
    /// A trainee's set of tests against one procedure, with counts and pass/fail lists built from
    /// each test's score.
    /// </summary>
    [DataContract(Name = "TestSet")]
    [Serializable]
    public class TestSet
    {
        public TestSet()
        {
            Tests = new List<Test>();
        }

        [DataMember(Name = "Id")]
        public int Id { get; set; }

        [DataMember(Name = "WpsId")]
        public int WpsId { get; set; }

        [DataMember(Name = "TestDate")]
        public DateTime TestDate { get; set; }
        
        [DataMember]
        public ICollection<Test> Tests { get; set; }

        /// <summary>
        /// Retrieve number of Passed Tests
        /// </summary>
        /// <param name="wpsLayerCount">Numbe rof Layers to check</param>
        /// <param name="targetScore">Target score for pass/fail check</param>
        /// <returns>The number of Tests that passed</returns>
        public int GetPassCount(int wpsLayerCount, int targetScore)
        {
            // With more than one layer a test is rated by its geometric mean; "---" means too many
            // incomplete layers, so the test is neither passed nor failed.
            if (wpsLayerCount > 1)
            {
                return Tests.Select(test => test.GetGeometricMean(wpsLayerCount))
                            .Where(score => score != "---")
                            .Count(score => int.Parse(score) >= targetScore);
            }
            else
            {
                // With a single layer only the first layer of each test counts, and it must be a
                // weld marked "Pass"; tests with no layers are skipped.
                return Tests.Select(test => test.TestLayers.FirstOrDefault())
                      .Where(layer => layer != null)
                      .Where(layer => layer.WeldMode == "Weld" && layer.PassFailIncomplete == "Pass")
                      .Count();
            }
        }

		/// <summary>
		/// Same rule as the multi-layer branch of GetPassCount, leaving out the test whose Id
		/// matches; there is no single-layer branch here.
		/// </summary>
		public int GetPassCountExcludeCurrentTest(
			int wpsLayerCount, 
			int targetScore, 
			int id)
		{
			int resul = Tests
				.Where(t => t.Id != id)
				.Select(test => test.GetGeometricMean(wpsLayerCount))
				.Where(score => score != "---")
				.Count(score => int.Parse(score) >= targetScore);

			return resul;
		}


        /// <summary>
        /// Retrieve number of Failed Tests
        /// </summary>
        /// <param name="wpsLayerCount">Numbe rof Layers to check</param>
        /// <param name="targetScore">Target score for pass/fail check</param>
        /// <returns>The number of Tests that Failed</returns>
        public int GetFailCount(int wpsLayerCount, int targetScore)
        {
            // Scores below the target count as failures; "---" results are left out, so pass plus
            // fail can be fewer than the number of tests.
            if (wpsLayerCount > 1)
            {
                return Tests.Select(test => test.GetGeometricMean(wpsLayerCount))
                            .Where(score => score != "---")
                            .Count(score => int.Parse(score) < targetScore);
            }
            else
            {
                // Any first-layer weld that is neither "Incomplete" nor "Pass" counts as a
                // failure, so an unexpected status text counts as failed.
                return Tests.Select(test => test.TestLayers.FirstOrDefault())
                            .Where(layer => layer != null)
                            .Where(layer => layer.WeldMode == "Weld" && layer.PassFailIncomplete != "Incomplete" && layer.PassFailIncomplete != "Pass")
                            .Count();
            }
        }

		/// <summary>
		/// Mirrors GetPassCountExcludeCurrentTest with the comparison reversed, so both counts
		/// together cover every scored test but the one left out.
		/// </summary>
		public int GetFailCountExcludeCurrentTest(
			int wpsLayerCount,
			int targetScore,
			int id)
		{
			int resul = Tests
				.Where(t => t.Id != id)
				.Select(test => test.GetGeometricMean(wpsLayerCount))
				.Where(score => score != "---")
				.Count(score => int.Parse(score) < targetScore);

			return resul;
		}

        /// <summary>
        /// Retrieves integers representing a list of passed and failed tests
        /// </summary>
        /// <param name="numberOfLayers">Number of layers</param>
        /// <param name="targetScore">Target score for pass/fail check</param>
        /// <returns>List of pass/fail scores as integers</returns>
        public List<int> GetPassFailList(int numberOfLayers, int targetScore)
        {
            // One entry per scored test, in the order of Tests: 1 for pass, 0 for fail, e.g.
            // scores 85, "---", 60 against target 70 give [1, 0].
            List<int> passFailList = new List<int>();
            // Select All Tests in this Set
            // Generate The Geometric mean for each Test
            // Exclude everything but Pass's and fails
            List<string> tests = Tests.Select(test => test.GetGeometricMean(numberOfLayers))
                                      .Where(testScore => testScore != "---")
                                      .Select(testScore => int.Parse(testScore) >= targetScore ? "Pass" : "Fail").ToList(); // Build a list of Pass and Fails only

            for (int i = 0; i < tests.Count; i++)
            {
                passFailList.Add(tests[i] == "Pass" ? 1 : 0);
            }

            return passFailList;
        }

        public List<int> GetPassFailListExcludeCurrentTest(
            int numberOfLayers,
            int targetScore,
            int id)
        {
            List<string> tests = Tests
                .Where(test => test.Id != id)
                .Select(test => test.GetGeometricMean(numberOfLayers))
                                      .Where(testScore => testScore != "---")
                                      .Select(testScore => int.Parse(testScore) >= targetScore ? "Pass" : "Fail").ToList(); // Build a list of Pass and Fails only

            return tests.Select(t => t == "Pass" ? 1 : 0).ToList(); ;
        }

        /// <summary>
        /// Every weld layer of every test is judged on its own TotalScore, not a mean, so one test
        /// can add several entries.
        /// </summary>
        public List<int> GetPassFailListForSinglePass(int targetScore)
        {
            List<string> tests = Tests.SelectMany(test => test.TestLayers, (test, testLayer) => new { test, testLayer })
                                      .Where(l => l.testLayer.WeldMode == "Weld" && l.testLayer.PassFailIncomplete != "Incomplete")
                                      .Select(l => l.testLayer.TotalScore >= targetScore ? "Pass" : "Fail").ToList(); // Build a list of Pass and Fails only

            return tests.Select(t => t == "Pass" ? 1 : 0).ToList(); ;
        }
    }
}
