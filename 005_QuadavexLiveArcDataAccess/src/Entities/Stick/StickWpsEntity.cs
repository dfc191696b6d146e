/*
 * Describes a stick welding procedure: approval data, joint and material details kept mostly as
 * free-text strings with separate unit strings, scoring and test-set settings, score padding and
 * feedback options, plus its layers and the test sets run against it. The constructor starts both
 * collections empty, so a new procedure can take layers and sets without null checks.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Quadavex.LiveArc.DataAccess.Entities.Stick
{

    public class StickWpsEntity
    {
        public StickWpsEntity()
        {
            StickWpsLayers = new List<StickWpsLayerEntity>();
            StickTestSets= new List<StickTestSetEntity>();
        }

        [Key]
        public int Id { get; set; }
        // Wps Approval
        public string AuthorizedBy { get; set; }
        public string LastEditedDate { get; set; }
        /// <summary>
        /// A plain int, so every stick procedure has a revision, defaulting to 0, unlike the
        /// nullable Revision of WpsEntity.
        /// </summary>
        public int Revision { get; set; }

        public int ParentId { get; set; }
        public int SortOrder { get; set; }

        public bool IsVisibleToStudents { get; set; }

        public bool InformationComplete { get; set; }

        public string WpsName { get; set; }
        public string JointType { get; set; }
        public string WeldType { get; set; }
        public bool Backing { get; set; }
        public string BackingMaterial { get; set; }
        public string RootOpening { get; set; }
        public string RootOpeningUnits { get; set; }
        public string RootFaceDimension { get; set; }
        public string RootFaceDimensionUnits { get; set; }
        public string GrooveAngle { get; set; }

        public string Thickness { get; set; }
        public string ThicknessUnits { get; set; }
        public string MetalType { get; set; }
        public string MaterialSpec { get; set; }
        public string SecondaryThickness { get; set; }
        public string SecondaryThicknessUnits { get; set; }
        /// <summary>
        /// Besides SecondaryThickness, this procedure also stores a secondary metal type and
        /// material spec, which WpsEntity does not have.
        /// </summary>
        public string SecondaryMetalType { get; set; }
        public string SecondaryMaterialSpec { get; set; }

        public string WeldSize { get; set; }

        public string WpsJointImageName { get; set; }
        public string Position { get; set; }
        public string TestLocation { get; set; }
        public string PreHeatInterpassTempNotes { get; set; }

        public string GeneralComments { get; set; }
        /// <summary>
        /// Stored only: unlike the MIG target score, no method on the stick test entities reads
        /// TargetScore or the two test-set counts.
        /// </summary>
        public int TargetScore { get; set; }
        public int NumberOfTestsInTestSet { get; set; }
        public int NumberOfTestsToPassTestSet { get; set; }

        public string TestLength { get; set; }
        public string TestLengthUnits { get; set; }

        public double PreScorePaddingWidth { get; set; }
        public double PostScorePaddingWidth { get; set; }
        public string ScorePaddingUnits { get; set; }

        public string RealtimeGunFeedbackSim { get; set; }
        public string RealtimeGunFeedbackWeld { get; set; }

        /// <summary>
        /// Layers are StickWpsLayerEntity rows, and unlike WpsEntity this procedure has no ObjDates
        /// object.
        /// </summary>
        public virtual ICollection<StickWpsLayerEntity> StickWpsLayers { get; set; }
        public virtual ICollection<StickTestSetEntity> StickTestSets { get; set; }
    }
}
