/*
 * Records the result of one stick layer run: the total score and per-parameter scores, including
 * arc length and arc length index, pre- and post-score inflection points as timestamp and index
 * pairs, the run date and the outcome text, with StickTest linking back to the owning test.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Quadavex.LiveArc.DataAccess.Entities.Stick
{
    public class StickTestLayerEntity
    {
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public int Id { get; set; }

        public int LayerNumber { get; set; }
        public string WeldMode { get; set; }
        public int TotalScore { get; set; }
        public int TravelAngleScore { get; set; }
        public int TravelSpeedScore { get; set; }
        public int WorkAngleScore { get; set; }        
        public int ArcLengthIndexScore { get; set; }
        public int ArcLengthScore { get; set; }

        public double PreScoreInflectionPointTimeStamp { get; set; }
        public double PostScoreInflectionPointTimeStamp { get; set; }
        public int PreScoreInflectionPointIndex { get; set; }
        public int PostScoreInflectionPointIndex { get; set; }        
        public DateTime RunDate { get; set; }

        /// <summary>
        /// Free text; nothing in this class limits it to particular values.
        /// </summary>
        public string PassFailIncomplete { get; set; }
        public int VoltageScore { get; set; }
        public int AmperageScore { get; set; }

        public virtual StickTestEntity StickTest { get; set; }
    }
}
