/*
 * Welding procedure record that also serves as the /Wps request returning WpsResponse. Most
 * dimensions are stored as strings beside a separate units string. The helper methods read those
 * strings: Groove and Fillet give position checks, RootOpening gives a root-opening test, and
 * WpsJointImageName gives a stock-image check. The constructor fills TestSets and WpsLayers, so
 * both collections are non-null on a new instance.
 */
using System;
using System.Collections.Generic;
using ServiceStack.ServiceHost;
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.ServiceModels
{
    [Route("/Wps")]
    public class Wps : IReturn<WpsResponse>
    {
        #region Constructors
        public Wps()
        {
            TestSets = new List<TestSet>();
            WpsLayers = new List<WpsLayer>();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Exact, case-sensitive match against nine built-in image names. Any other name, including
        /// null, returns false.
        /// </summary>
        public bool HasStockJointImage()
        {
            if (WpsJointImageName == "Butt-Joint-W-Backing-WPS.png" ||
                WpsJointImageName == "Butt-Joint-WPS.png" ||
                WpsJointImageName == "Lap-Joint-WPS.png" ||
                WpsJointImageName == "T-Joint-WPS.png" ||
                WpsJointImageName == "SingleVJointImage.png" ||
                WpsJointImageName == "SingleBevelJointImage.png" ||
                WpsJointImageName == "V3Pass.png" ||
                WpsJointImageName == "V4Pass.png"  ||
                WpsJointImageName == "Bevel4Pass.png") 
            {
                return true;
            }

            return false;
        }

        public string ExportDate { get; set; }

        public bool IsSyncCall { get; set; }

        public bool ProcedurePageVisited { get; set; }

        public string AuthorizedBy { get; set; }

        public string LastEditedDate { get; set; }

        public string GeneralComments { get; set; }

        /// <summary>
        /// The "N/A" check short-circuits before numeric conversion. "0.125" gives true if the
        /// converter returns 0.125, while "0" gives false.
        /// </summary>
        public bool HasRootOpening()
        {
            return RootOpening != "N/A" && NumberConverter.StringToDouble(RootOpening) > 0;
        }

        /// <summary>
        /// Vertical or overhead always counts. A "2" is tested only in Groove, so Groove "2G"
        /// returns true, while Fillet "2F" with Groove "N/A" returns false.
        /// </summary>
        public bool IsOutOfPosition()
        {
            return IsVertical() || IsOverhead() || Groove.Contains("2");
        }

        /// <summary>
        /// Substring test on both fields. Groove "3G" or Fillet "3F" returns true. Neither field
        /// may be null, because Contains is called on each.
        /// </summary>
        public bool IsVertical()
        {
            return Groove.Contains("3") || Fillet.Contains("3");
        }

        /// <summary>
        /// Same pattern as IsVertical with "4". Groove "N/A" with Fillet "4F" returns true.
        /// </summary>
        public bool IsOverhead()
        {
            return Groove.Contains("4") || Fillet.Contains("4");
        }

        /// <summary>
        /// Prefers Fillet unless it is exactly "N/A". Fillet "N/A" with Groove "1G" yields "1G",
        /// and a null Fillet yields null.
        /// </summary>
        public string Position
        {
            get
            {
                return Fillet != "N/A" ? Fillet : Groove;
            }
        }

        public int Id { get; set; }

        /// <summary>
        /// Nullable, so a record can have no revision number.
        /// </summary>
        public int? Revision { get; set; }

        public string WpsName { get; set; }

        public int TargetScore { get; set; }

        public string TestLength { get; set; }

        public string TestLengthUnits { get; set; }

        public int TestSetNumber { get; set; }

        public int TestSetRequiredToPass { get; set; }

        public string WeldLocation { get; set; }

        public string JointType { get; set; }

        public string WeldType { get; set; }

        public bool Backing { get; set; }

        public string BackingMaterial { get; set; }

        public string RootOpening { get; set; }

        public string RootOpeningUnits { get; set; }

        public string RootFaceDimension { get; set; }

        public string RootFaceDimensionUnits { get; set; }

        public string GrooveAngle { get; set; }

        public string MaterialSpec { get; set; }

        public string MetalType { get; set; }

        public string Thickness { get; set; }

        public string ThicknessUnits { get; set; }

        public string SecondaryThickness { get; set; }

        public string SecondaryThicknessUnits { get; set; }

        public string GasComposition { get; set; }

        public string FlowRate { get; set; }

        public string FlowRateUnits { get; set; }

        public string GasCupSize { get; set; }

        public string ContactTipSetback { get; set; }

        public string Groove { get; set; }

        public string Fillet { get; set; }

        public string VerticalProgression { get; set; }

        public string TestLocation { get; set; }

        public string PowerSource { get; set; }

        public string StringerOrWeave { get; set; }

        public string MultiOrSinglePass { get; set; }

        public string PreHeatTempMin { get; set; }

        public string WpsJointImageName { get; set; }

        public byte[] WpsJointImageArray { get; set; }

        public string DiameterUnits { get; set; }

        public string WireFeedSpeedUnits { get; set; }

        public string TravelSpeedUnits { get; set; }

        public string AimUnits { get; set; }

        public string CTWDUnits { get; set; }

        public string WeldSize { get; set; }

        /// <summary>
        /// Padding widths are stored without units. ScorePaddingUnits says how to read them.
        /// </summary>
        public double PreScorePaddingWidth { get; set; }

        public double PostScorePaddingWidth { get; set; }

        public string ScorePaddingUnits { get; set; }

        public DateTime CreateDate { get; set; }

        /// <summary>
        /// Declared as interfaces, and the constructor assigns List instances.
        /// </summary>
        public System.Collections.Generic.ICollection<WpsLayer> WpsLayers { get; set; }
        public System.Collections.Generic.ICollection<TestSet> TestSets { get; set; }

        /// <summary>
        /// ParentId, SortOrder and IsVisibleToStudents match the fields that SaveSortOrderChanges
        /// sends per entry.
        /// </summary>
        public int ParentId { get; set; }
        public int SortOrder { get; set; }
        public bool IsVisibleToStudents { get; set; }

        public bool InformationComplete { get; set; }

        public string RealtimeGunFeedbackSim { get; set; }
        public string RealtimeGunFeedbackWeld { get; set; }

        public bool FailWhenArcNotDetected { get; set; }
        #endregion
    }
}
