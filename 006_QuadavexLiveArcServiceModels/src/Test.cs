/*
 * Holds one test run's layers and reduces them to one score: the geometric mean of the TotalScore
 * of its "Weld" layers. Both public methods apply the same gates before scoring. Having too few
 * weld layers for the WPS layer count gives zero, and more than one "Incomplete" weld layer
 * disqualifies the test. After the gates, both call GetGeometricMeanScore; the string form signals
 * disqualification as "---", while the numeric form returns 0 and reports the failed gate through
 * its out flags.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;

namespace Quadavex.LiveArc.ServiceModels
{
    [DataContract(Name = "Test")]
    public class Test
    {
        public Test()
        {
            TestLayers = new List<TestLayer>();
        }

        [DataMember(Name = "Id")]
        public int Id { get; set; }

        [DataMember(Name = "WeldMode")]
        public string WeldMode { get; set; }

        [DataMember(Name = "CalibrationLength")]
        public double CalibrationLength { get; set; }

        [DataMember]
        public ICollection<TestLayer> TestLayers { get; set; }

        public string GetGeometricMean(int wpsLayerCount)
        {
            // Only layers whose WeldMode is exactly "Weld" count; e.g. with wpsLayerCount 3 and
            // two weld layers, the result is "0".
            int weldCount = TestLayers.Count(x => x.WeldMode == "Weld");
            if (weldCount < wpsLayerCount)
            {
                return "0";
            }

            var _lostTrackingCount = TestLayers.Count(tl => tl.WeldMode == "Weld" && tl.PassFailIncomplete == "Incomplete");
            // One incomplete weld layer is tolerated and simply left out of the mean; two or more
            // give "---".
            if (_lostTrackingCount > 1)
            {
                return "---";
            }
            else
            {
                var score = GetGeometricMeanScore(weldCount, _lostTrackingCount);
                // InvariantCulture keeps the text independent of the current culture, so callers
                // can int.Parse it back.
                return score.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Both out flags start true, and at most one is set false, naming the gate that stopped
        /// scoring; a 0 return with both true means the mean rounded to 0 or no scorable layers
        /// remained.
        /// </summary>
        public int GetGeometricMeanNumeric(int wpsLayerCount, out bool attemptRequirementMet, out bool lostTrackingRequirementMet)
        {
            attemptRequirementMet = true;
            lostTrackingRequirementMet = true;

            int weldCount = TestLayers.Count(x => x.WeldMode == "Weld");
            if (weldCount < wpsLayerCount)
            {
                attemptRequirementMet = false;
                return 0;
            }

            var _lostTrackingCount = TestLayers.Count(tl => tl.WeldMode == "Weld" && tl.PassFailIncomplete == "Incomplete");
            if (_lostTrackingCount > 1)
            {
                lostTrackingRequirementMet = false;
                return 0;
            }
            else
            {
                int score = GetGeometricMeanScore(weldCount, _lostTrackingCount);
                return score;
            }
        }

        private int GetGeometricMeanScore(int weldCount, int lostTrackingCount)
        {
            // Incomplete weld layers are skipped, and each remaining layer contributes
            // TotalScore/100, with a score of 0 counted as 1; so a zero gives 0.01 instead of
            // zeroing the product.
            var product = TestLayers.Where(weldAttempt => weldAttempt.WeldMode == "Weld" && weldAttempt.PassFailIncomplete != "Incomplete")
                .Aggregate<TestLayer, double>(1, (current, weldAttempt) => current * ((weldAttempt.TotalScore==0?1:weldAttempt.TotalScore)/100F));
            // Keeps the root exponent from dividing by zero, e.g. when there are no layers and
            // wpsLayerCount is 0.
            if (weldCount - lostTrackingCount == 0)
            {
                return 0;
            }

            // Root is taken over the weld layer count less the one incomplete layer, e.g. scores 80 and
            // 90 over 2 layers: sqrt(0.8 * 0.9) * 100 = 84.85, rounded to 85.
            return (int)Math.Round(Math.Pow(product, 1f / (weldCount - lostTrackingCount)) * 100);
        }
    }
}
