using System;
using System.Collections.Generic;
using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceHost;
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.ServiceModels.Stick.Models
{
    /// <summary>
    /// Represents a Stick WPS (Welding Procedure Specification)
    /// </summary>
    public class StickWps : IReturn<StickWpsResponse>
    {
        /// <summary>
        /// Starts both collections empty so a new WPS has no test sets and no layers rather than
        /// nulls.
        /// </summary>
        public StickWps()
        {
            this.StickTestSets = new List<StickTestSet>();
            this.StickWpsLayers = new List<StickWpsLayer>();
        }

        /// <summary>
        /// Date this WPS was most recently exported
        /// </summary>
        public string ExportDate { get; set; }

        /// <summary>
        /// Flag to indicate that user visited the Procedure Page of a new WPS Add Wizard
        /// </summary>
        public bool ProcedurePageVisited { get; set; }

        /// <summary>
        /// StickWps Id
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// Name of the entity that authorized the sharing of the WPS
        /// </summary>
        public string AuthorizedBy { get; set; }

        /// <summary>
        /// Last Edited Data for this WPS
        /// </summary>
        public string LastEditedDate { get; set; }

        /// <summary>
        /// ID of the assignment that this WPS belongs to
        /// </summary>
        public Int32 ParentId { get; set; }

        /// <summary>
        /// Sort order of this WPS within the WPS list it belongs to
        /// </summary>
        public Int32 SortOrder { get; set; }

        /// <summary>
        /// Is this WPS visible to student (controls whether student can see and test with it)
        /// </summary>
        public bool IsVisibleToStudents { get; set; }

        /// <summary>
        /// Value that represents that all of the required information has been entered for this WPS
        /// </summary>
        public bool InformationComplete { get; set; }

        /// <summary>
        /// Stick Welding Procedure Specific Name in Stick Wps List view
        /// </summary>
        public string WpsName { get; set; }

        /// <summary>
        /// What kind of test joint will be welded?
        /// </summary>
        public string JointType { get; set; }

        /// <summary>
        /// What type of weld bead will be executed (ie. fillet, flat bead-on-plate, groove welds etc.)
        /// </summary>
        public string WeldType { get; set; }

        /// <summary>
        /// Is the test joint backed with Copper, Steel or Graphite?
        /// </summary>
        public bool Backing { get; set; }

        /// <summary>
        /// Steel, Copper, Graphite
        /// </summary>
        public string BackingMaterial { get; set; }

        /// <summary>
        /// Inches, mm
        /// </summary>
        public string RootOpening { get; set; }    

        /// <summary>
        /// Inches, Mm
        /// </summary>
        public string RootOpeningUnits { get; set; }
        /// <summary>
        /// Root face value and its units, kept as strings like the other dimensions.
        /// </summary>
        public string RootFaceDimension { get; set; }
        public string RootFaceDimensionUnits { get; set; }

        /// <summary>
        /// Angle between prepared joint faces which ISO 9606-1 defines as inclusive angle
        /// </summary>
        public string GrooveAngle { get; set; }

        /// <summary>
        /// Thickness is held as a string; its units are in ThicknessUnits.
        /// </summary>
        public string Thickness { get; set; }           // inches, mm

        /// <summary>
        /// Units of the Thickness value
        /// </summary>
        public string ThicknessUnits { get; set; }      // inches, mm

        /// <summary>
        /// Base metal type of the primary plate.
        /// </summary>
        public string MetalType { get; set; }           // steel, aluminum

        /// <summary>
        /// Applicable Specification (AS)
        /// </summary>
        public string MaterialSpec { get; set; }

        /// <summary>
        /// Thickness of the second plate; its units are in SecondaryThicknessUnits.
        /// </summary>
        public string SecondaryThickness { get; set; }      // inches, mm

        /// <summary>
        /// inches, mm
        /// </summary>
        public string SecondaryThicknessUnits { get; set; }

        /// <summary>
        /// steel, aluminum
        /// </summary>
        public string SecondaryMetalType { get; set; }      

        /// <summary>
        /// Test Joint specification of steel or aluminum
        /// </summary>
        public string SecondaryMaterialSpec { get; set; }

        /// <summary>
        /// Inches or Mm
        /// </summary>
        public string WeldSize { get; set; }

        /// <summary>
        /// Name of joint image
        /// </summary>
        public string WpsJointImageName { get; set; }

        /// <summary>
        /// Which position the test will be welded in
        /// </summary>
        public string Position { get; set; }

        /// <summary>
        /// Location the weld is taking place, for instance indoors (classroom) or outside
        /// </summary>
        public string TestLocation { get; set; }

        /// <summary>
        /// Free-text notes on preheat and interpass temperature.
        /// </summary>
        public string PreHeatInterpassTempNotes { get; set; }

        /// <summary>
        /// Free-text comments for the WPS.
        /// </summary>
        public string GeneralComments { get; set; }

        /// <summary>
        /// Minimum passing score for a single Stick Test or average of Stick tests in Stick Test Set
        /// </summary>
        public Int32 TargetScore { get; set; }

        /// <summary>
        /// If this value is greater than 1, then collection of stick tests is represented as a "Stick Test Set"
        /// </summary>
        public Int32 NumberOfTestsInTestSet { get; set; }

        /// <summary>
        /// Number of passing tests in a set that lead to a welder passing the test set
        /// </summary>
        public Int32 NumberOfTestsToPassTestSet { get; set; }

        /// <summary>
        /// Minimum length of stick weld test bead on a joint
        /// </summary>
        public string TestLength { get; set; }

        /// <summary>
        /// Measurement units assigned to minimum test length
        /// </summary>
        public string TestLengthUnits { get; set; }

        /// <summary>
        /// Amount of time in the beginning of the test bead that is not counted in the scoring or voltage, amperage, or arc calculations timeweighted averages.  
        /// This could be used preheat the metal, or allow weld gun to get up to speed.
        /// </summary>
        public double PreScorePaddingWidth { get; set; } 
        
        /// <summary>
        /// Amount of time at the end of the test bead where stick gun has been stopped, but the end of the weld will be ignored for scoring or VAA computations
        /// </summary>
        public double PostScorePaddingWidth { get; set; } 

        /// <summary>
        /// Units applied to both PreScorePaddingWidth and PostScorePaddingWidth.
        /// </summary>
        public string ScorePaddingUnits { get; set; }

        /// <summary>
        /// Are the ArmIT display screens enabled in Simulation Always, Never or only in specific layer numbers?
        /// </summary>
        public string RealtimeGunFeedbackSim { get; set; }

        /// <summary>
        /// Are the ArmIT display screens enabled in Weld Always, Never or only in specific layer numbers?
        /// </summary>
        public string RealtimeGunFeedbackWeld { get; set; }

        /// <summary>
        /// Collection of tests taken on this WPS
        /// </summary>
        public ICollection<StickTestSet> StickTestSets { get; set; }

        /// <summary>
        /// Layers associated with this Stick WPS
        /// </summary>
        public ICollection<StickWpsLayer> StickWpsLayers { get; set; }

        /// <summary>
        /// Computed Flat, Horizontal, Vertical, Overhead values used in lab activity Manage Student Stick Tests
        /// </summary>
        public string WeldLocation {
            // The digits are checked in order 1, 2, 3, 4 and the first one found wins. For
            // example, "2G" gives "Horizontal" and "3GU" gives "Vertical".
            get
            {
                var r = "";
                // A null Position gives an empty string instead of throwing.
                if (this.Position == null) return r;
                // Contains matches the digit anywhere in the code, so "1F" and "1G" both map to
                // Flat.
                if (this.Position.Contains("1"))
                {
                    r = "Flat";
                }
                else if (this.Position.Contains("2"))
                {
                    r = "Horizontal";
                }
                else if (this.Position.Contains("3"))
                {
                    r = "Vertical";
                }
                else if (this.Position.Contains("4"))
                {
                    r = "Overhead";
                }
                // A Position with none of these digits also gives an empty string.
                return r;
            }
        }

        /// <summary>
        /// Method used to determine what WeldLocation prefix to display on GUI in lab activity Manage StickTests
        /// </summary>
        public bool IsOutOfPosition()
        {
            // Vertical, overhead and horizontal groove ("2G") count as out of position, but "2F"
            // does not. This throws if Position is null, unlike WeldLocation.
            return this.IsVertical() || this.IsOverhead() || this.Position.Contains("2G");
        }

        /// <summary>
        /// Method used to determine what WeldLocation prefix to display on GUI in lab activity ManageStickTests
        /// </summary>
        public bool IsVertical()
        {
            // Throws if Position is null; any code containing "3" counts as vertical.
            return this.Position.Contains("3");
        }

        /// <summary>
        /// Method used to determine what WeldLocation prefix to display on GUI in lab activity Manage Stick tests
        /// </summary>
        public bool IsOverhead()
        {
            // Throws if Position is null; any code containing "4" counts as overhead.
            return this.Position.Contains("4");
        }
    
        /// <summary>
        /// These are the canned weld joints that we thought were important enough to create for our users out of the box
        /// </summary>
        /// <returns>true if this WPS has one of the known canned images</returns>
        public bool HasStockJointImage()
        {
            // The match is exact and case-sensitive, so any other file name, or null, gives false.
            return this.WpsJointImageName == "Butt-Joint-W-Backing-WPS.png" ||
                   this.WpsJointImageName == "Butt-Joint-WPS.png" ||
                   this.WpsJointImageName == "Lap-Joint-WPS.png" ||
                   this.WpsJointImageName == "T-Joint-WPS.png" ||
                   this.WpsJointImageName == "SingleVJointImage.png" ||
                   this.WpsJointImageName == "SingleBevelJointImage.png" || 
                   this.WpsJointImageName == "V3Pass.png" ||
                   this.WpsJointImageName == "V4Pass.png" ||
                   this.WpsJointImageName == "Bevel4Pass.png";
        }

        /// <summary>
        /// Method used to determine if the Root Opening is applicable and greater than 0
        /// </summary>
        public bool HasRootOpening()
        {
            // The exact text "N/A" means not applicable. Any other value is converted to a number,
            // and the root opening counts only when that number is above 0.
            return this.RootOpening != "N/A" && NumberConverter.StringToDouble(this.RootOpening) > 0;
        }

        /// <summary>
        /// Computed value for minumum test length used in amp estimation calcs
        /// </summary>
        public double MinimumTestLengthInMM
        {
            get
            {
                // Returns 0.0 when either the length or its units is missing.
                if ((this.TestLength != null) && (this.TestLengthUnits != null))
                {
                    // Converts the length from TestLengthUnits to millimetres.
                    return NumberConverter.ConvertToMetric(NumberConverter.StringToDouble(this.TestLength), this.TestLengthUnits, "mm");
                }
                return 0.0;
            }
        }
    }
}
