/*
 * Holds one MIG test attempt and reduces its layer results to a single score. Both score methods
 * return -1 until some layer reads "Pass" or "Fail". They then score the first layer for a
 * one-layer WPS, or use GetGeometricMean for more layers. TestSet, its Wps and that Wps's layers
 * must be loaded before either method is called.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using log4net;

namespace Quadavex.LiveArc.DataAccess.Entities.Mig
{
    public class TestEntity
    {
        public TestEntity()
        {
            TestLayers = new List<TestLayerEntity>();
        }
        
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }
        public string WeldMode { get; set; }
        public double CalibrationLength { get; set; }

        public virtual ICollection<TestLayerEntity> TestLayers { get; set; }
        public virtual TestSetEntity TestSet { get; set; }


        /// <summary>
        /// Feeds TestSetEntity.GetHighScore; in the one-layer case the first layer in collection
        /// order counts, whatever its WeldMode.
        /// </summary>
        public int GetScore()
        {
            var noWelds = -1;
            if (!TestLayers.Any(tl => tl.PassFailIncomplete == "Pass" || tl.PassFailIncomplete == "Fail"))
            {
                return noWelds;
            }
            if (TestSet.Wps.WpsLayers.Count == 1)
            {
                noWelds = TestLayers.First().TotalScore;
            }
            else
            {
                noWelds = GetGeometricMean();
            }
            return noWelds;
        }

        /// <summary>
        /// Feeds TestSetEntity.HasPassed; it differs from GetScore only for a one-layer WPS, where
        /// it returns -1 unless the first layer's WeldMode is "Weld".
        /// </summary>
        public int GetWeldScore()
        {
            var noWelds = -1;
                if (!TestLayers.Any(tl => tl.PassFailIncomplete == "Pass" || tl.PassFailIncomplete == "Fail"))
            {
                return noWelds;
            }
            if (TestSet.Wps.WpsLayers.Count == 1)
            {
                var layer = TestLayers.First();
                if (layer.WeldMode == "Weld")
                {
                    noWelds = layer.TotalScore;
                }
            }
            else
            {
                noWelds = GetGeometricMean();
            }
            return noWelds;
        }

        /// <summary>
        /// Needs one "Weld" layer for each WPS layer, and allows at most one "Incomplete" weld
        /// layer, which is left out of the mean. Example: three WPS layers with weld layers scoring
        /// 64, 100 and one "Incomplete" give a product of 0.64 and a square root of 0.8, so the
        /// result is 80.
        /// </summary>
        public int GetGeometricMean()
        {
            var testLayersWithoutPartials = TestLayers.Count(x => x.WeldMode == "Weld");
            if (testLayersWithoutPartials < TestSet.Wps.WpsLayers.Count) return -1;

            var incompleteCount = TestLayers.Count(tl => tl.WeldMode == "Weld" && tl.PassFailIncomplete == "Incomplete");
            // A second "Incomplete" weld layer voids the score entirely.
            if (incompleteCount > 1)
                return -1;

            var weldAttempts = TestLayers.Where(weldAttempt => weldAttempt.WeldMode == "Weld" && weldAttempt.PassFailIncomplete != "Incomplete").ToList();
			var geometricMean = -1;
            if (weldAttempts.Count > 0)
            {
                // A score of 0 is taken as 1, so a zero layer does not sink the mean to 0.
                // Example: scores 80 and 90 give 0.72, square root about 0.8485, rounded to 85.
                var product = weldAttempts.Aggregate(1.0, (current, weldAttempt) => current*((weldAttempt.TotalScore==0?1:weldAttempt.TotalScore) / 100.0f));
                geometricMean = (int)Math.Round(Math.Pow(product,1.0f/weldAttempts.Count)*100);
			}
            return geometricMean;
        }
    }
}
