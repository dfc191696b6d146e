/*
 * Data contract for one scored layer of a test. Test's mean reads WeldMode, PassFailIncomplete and
 * TotalScore, while the other scores, timestamps and indexes are carried through as recorded
 * values.
 */
using System;
using System.Runtime.Serialization;

namespace Quadavex.LiveArc.ServiceModels
{
    [DataContract(Name = "TestLayer")]
    [Serializable]
    public class TestLayer
    {
        [DataMember(Name = "Id")]
        public int Id { get; set; }

        [DataMember(Name = "LayerNumber")]
        public int LayerNumber { get; set; }

        /// <summary>
        /// Compared against the exact string "Weld"; any other value keeps the layer out of Test's
        /// counts and mean.
        /// </summary>
        [DataMember(Name = "WeldMode")]
        public string WeldMode { get; set; }

        /// <summary>
        /// Read by Test as a percentage (divided by 100), with 0 treated as 1.
        /// </summary>
        [DataMember(Name = "TotalScore")]
        public int TotalScore { get; set; }

        [DataMember(Name = "AimScore")]
        public int AimScore { get; set; }

        [DataMember(Name = "CTWDScore")]
        public int CTWDScore { get; set; }

        [DataMember(Name = "TravelAngleScore")]
        public int TravelAngleScore { get; set; }

        [DataMember(Name = "TravelSpeedScore")]
        public int TravelSpeedScore { get; set; }

        [DataMember(Name = "WorkAngleScore")]
        public int WorkAngleScore { get; set; }

        [DataMember(Name = "PreScoreInflectionPointTimeStamp")]
        public double PreScoreInflectionPointTimeStamp { get; set; }

        [DataMember(Name = "PostScoreInflectionPointTimeStamp")]
        public double PostScoreInflectionPointTimeStamp { get; set; }

        [DataMember(Name = "PreScoreInflectionPointIndex")]
        public int PreScoreInflectionPointIndex { get; set; }

        [DataMember(Name = "PostScoreInflectionPointIndex")]
        public int PostScoreInflectionPointIndex { get; set; }

        [DataMember]
        public DateTime RunDate { get; set; }

        /// <summary>
        /// Test treats the value "Incomplete" as lost tracking; any other value lets a weld layer
        /// into the mean.
        /// </summary>
        [DataMember]
        public string PassFailIncomplete { get; set; }

        [DataMember]
        public bool HasArcCharacteristics { get; set; }

        [DataMember]
        public int VoltageScore { get; set; }

        [DataMember]
        public int AmperageScore { get; set; }
    }
}
