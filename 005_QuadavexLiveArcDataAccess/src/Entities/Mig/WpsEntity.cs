/*
 * Describes a MIG welding procedure: approval data, joint, material, gas and technique details
 * kept mostly as free text, scoring and test-set settings, score padding and feedback options,
 * plus its layers and the test sets run against it. TestEntity and TestSetEntity read TargetScore,
 * TestSetRequiredToPass and the layer count when they score.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using log4net;


namespace Quadavex.LiveArc.DataAccess.Entities.Mig
{

    public class WpsEntity
    {
        /// <summary>
        /// Starts with empty layer and test-set lists and a dates object, so a new procedure can be
        /// filled without null checks. ObjDates, as a complex type, must also be non-null when the
        /// procedure is saved.
        /// </summary>
        public WpsEntity()
        {
            TestSets = new List<TestSetEntity>();
            WpsLayers = new List<WpsLayerEntity>();
            ObjDates = new CreateUpdateDates();
        }

        [Key]
        public int Id { get; set; }
        // Wps Approval
        public string AuthorizedBy { get; set; }
        public string LastEditedDate { get; set; }
        /// <summary>
        /// Nullable here, unlike the plain int Revision of StickWpsEntity, so a MIG procedure may
        /// have no revision.
        /// </summary>
        public int? Revision { get; set; }

        // WPS Notes
        public string GeneralComments { get; set; }

        // Score Settings
        public int TargetScore { get; set; }

        //test length info
        public string TestLength { get; set; }
        public string TestLengthUnits { get; set; }

        // NumberOf test to pass
        public int TestSetNumber { get; set; }
        /// <summary>
        /// Minimum number of tests in a set whose weld score must be strictly above TargetScore for
        /// TestSetEntity.HasPassed to return true.
        /// </summary>
        public int TestSetRequiredToPass { get; set; }


        // Joint and prep
        public string WpsName { get; set; }
        /// <summary>
        /// This and most of the following measurements are free-text strings, often paired with a
        /// separate units string, so no numeric check or conversion happens at this level.
        /// </summary>
        public string JointType { get; set; }
        public string WeldType { get; set; }
        public bool Backing { get; set; }
        public string BackingMaterial { get; set; }
        public string RootOpening { get; set; }
        public string RootOpeningUnits { get; set; }
        public string RootFaceDimension { get; set; }
        public string RootFaceDimensionUnits { get; set; }
        public string GrooveAngle { get; set; }

        // Materials
        public string MaterialSpec { get; set; }
        public string MetalType { get; set; }
        public string Thickness { get; set; }
        public string ThicknessUnits { get; set; }
        public string SecondaryThickness { get; set; }
        public string SecondaryThicknessUnits { get; set; }

        // Shielding gas 
        public string GasComposition { get; set; }
        public string FlowRate { get; set; }
        public string FlowRateUnits { get; set; }

        // Gas Cup/contact tip
        public string GasCupSize { get; set; }
        public string ContactTipSetback { get; set; }

        // Technique
        public string Groove { get; set; }
        public string Fillet { get; set; }
        public string TestLocation { get; set; }

        // Equipement
        public string PowerSource { get; set; }
        public string StringerOrWeave { get; set; }

        // Temperatures
        public string PreHeatTempMin { get; set; }

        //Misc
        public string WpsJointImageName { get; set; }

        public string DiameterUnits { get; set; }
        public string WireFeedSpeedUnits { get; set; }

        public string TravelSpeedUnits { get; set; }

        public string AimUnits { get; set; }

        public string CTWDUnits { get; set; }

        public string WeldSize { get; set; }

        public double PreScorePaddingWidth { get; set; }
        public double PostScorePaddingWidth { get; set; }
        public string ScorePaddingUnits { get; set; }

        /// <summary>
        /// The layer count decides scoring in TestEntity: a single layer scores the first test
        /// layer directly, while more layers use the geometric mean and need one "Weld" test layer
        /// per entry.
        /// </summary>
        public virtual ICollection<WpsLayerEntity> WpsLayers { get; set; }
        /// <summary>
        /// Mapped as the complex type CreateUpdateDates, so its two dates become columns of this
        /// table rather than a separate one.
        /// </summary>
        public virtual CreateUpdateDates ObjDates { get; set; }
        public virtual ICollection<TestSetEntity> TestSets { get; set; }

        public int ParentId { get; set; }
        public int SortOrder { get; set; }

        public bool IsVisibleToStudents { get; set; }

        public bool InformationComplete { get; set; }

        public string RealtimeGunFeedbackSim { get; set; }
        public string RealtimeGunFeedbackWeld { get; set; }
        
        public bool FailWhenArcNotDetected { get; set; }
    }
}
