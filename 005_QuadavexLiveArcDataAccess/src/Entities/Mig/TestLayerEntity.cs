/*
 * Records the result of one MIG layer run within a test: the total score and the per-parameter
 * scores, pre- and post-score inflection points as timestamp and index pairs, the run date and the
 * outcome text, with Test linking back to the owning attempt.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quadavex.LiveArc.DataAccess.Entities.Mig
{
    public class TestLayerEntity
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        public int LayerNumber { get; set; }
        public string WeldMode { get; set; }
        public int TotalScore { get; set; }
        public int AimScore { get; set; }
        public int CTWDScore { get; set; }
        public int TravelAngleScore { get; set; }
        public int TravelSpeedScore { get; set; }
        public int WorkAngleScore { get; set; }

        public double PreScoreInflectionPointTimeStamp { get; set; }
        public double PostScoreInflectionPointTimeStamp { get; set; }
        public int PreScoreInflectionPointIndex { get; set; }
        public int PostScoreInflectionPointIndex { get; set; }        
        public DateTime RunDate { get; set; }

        /// <summary>
        /// TestEntity compares this against "Pass", "Fail" and "Incomplete", and compares WeldMode
        /// against "Weld"; any other spelling or casing matches none of those cases.
        /// </summary>
        public string PassFailIncomplete { get; set; }
        public bool HasArcCharacteristics { get; set; }
        public int VoltageScore { get; set; }
        public int AmperageScore { get; set; }

        public virtual TestEntity Test { get; set; }
    }
}
