/*
 * Holds smart-stinger calibration state and the results of stick weld tests. A side calibration
 * stores vectors for four slots and four sides. It treats a vector equal to Vector3.Zero as not
 * yet calibrated, and it computes its status flags from those vectors on every read.
 * SmartStingerCalibration owns four side calibrations. It counts as calibrated only when all four
 * sides are calibrated and the marker distance is non-zero. StickTest reduces its layers to one
 * geometric-mean score, but first checks that there are enough weld layers and that at most one of
 * them lost tracking.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using Quadavex.LiveArc.Mathematics;
using System;

namespace Quadavex.LiveArc.ServiceModels.Stick.Models
{
    /// <summary>
    /// Calibration for one side of the stinger. Vector3.Zero is the "unset" marker for every
    /// vector, so the constructor and both reset methods write Zero to mark data as missing.
    /// </summary>
    public class SmartStingerSideCalibration
    {
        /// <summary>
        /// Origin and axis for slots 1 to 4. A slot counts as calibrated only when both its origin
        /// and its axis are non-zero, so an origin lying exactly at (0,0,0) reads as unset.
        /// </summary>
        public Vector3 Position1StickOrigin { get; set; }
        public Vector3 Position2StickOrigin { get; set; }
        public Vector3 Position3StickOrigin { get; set; }
        public Vector3 Position4StickOrigin { get; set; }
        public Vector3 Position1StickAxis { get; set; }
        public Vector3 Position2StickAxis { get; set; }
        public Vector3 Position3StickAxis { get; set; }
        public Vector3 Position4StickAxis { get; set; }
        /// <summary>
        /// These four LED vectors are what IsCalibrated requires beyond the slots. The centroids
        /// and RightVector are not part of any flag.
        /// </summary>
        public Vector3 SideALEDVector { get; set; }
        public Vector3 SideBLEDVector { get; set; }
        public Vector3 SideCLEDVector { get; set; }
        public Vector3 SideDLEDVector { get; set; }

        public Vector3 SideACentroid { get; set; }
        public Vector3 SideBCentroid { get; set; }
        public Vector3 SideCCentroid { get; set; }
        public Vector3 SideDCentroid { get; set; }

        public Vector3 RightVector { get; set; }

        /// <summary>
        /// True when all four slots have an origin and an axis. LED vectors are not consulted, so
        /// this can be true while IsCalibrated is false.
        /// </summary>
        [IgnoreDataMember]
        public bool AreSlotsCalibrated => IsSlot1Calibrated && IsSlot4Calibrated && IsSlot2Calibrated && IsSlot3Calibrated;

        /// <summary>
        /// Adds the four non-zero LED vectors to the four slot checks.
        /// </summary>
        [IgnoreDataMember]
        public bool IsCalibrated => IsSlot1Calibrated && IsSlot4Calibrated && IsSlot2Calibrated && IsSlot3Calibrated
            && SideALEDVector != Vector3.Zero && SideBLEDVector != Vector3.Zero && SideCLEDVector != Vector3.Zero && SideDLEDVector != Vector3.Zero;

        [IgnoreDataMember]
        public bool IsSlot1Calibrated => Position1StickOrigin != Vector3.Zero && Position1StickAxis != Vector3.Zero;

        [IgnoreDataMember]
        public bool IsSlot2Calibrated => Position2StickOrigin != Vector3.Zero && Position2StickAxis != Vector3.Zero;

        [IgnoreDataMember]
        public bool IsSlot3Calibrated => Position3StickOrigin != Vector3.Zero && Position3StickAxis != Vector3.Zero;

        [IgnoreDataMember]
        public bool IsSlot4Calibrated => Position4StickOrigin != Vector3.Zero && Position4StickAxis != Vector3.Zero;

        /// <summary>
        /// Starts every slot, LED and centroid vector at Zero, so a new instance reports every flag
        /// as false.
        /// </summary>
        public SmartStingerSideCalibration()
        {
            Position1StickOrigin = Vector3.Zero;
            Position2StickOrigin = Vector3.Zero;
            Position3StickOrigin = Vector3.Zero;
            Position4StickOrigin = Vector3.Zero;
            Position1StickAxis = Vector3.Zero;
            Position2StickAxis = Vector3.Zero;
            Position3StickAxis = Vector3.Zero;
            Position4StickAxis = Vector3.Zero;
            SideALEDVector = Vector3.Zero;
            SideBLEDVector = Vector3.Zero;
            SideCLEDVector = Vector3.Zero;
            SideDLEDVector = Vector3.Zero;
            SideACentroid = Vector3.Zero;
            SideBCentroid = Vector3.Zero;
            SideCCentroid = Vector3.Zero;
            SideDCentroid = Vector3.Zero;
        }

        /// <summary>
        /// Clears the slot data and then calls ResetLEDCalibration, so afterwards both
        /// AreSlotsCalibrated and IsCalibrated are false.
        /// </summary>
        public void Reset()
        {
            Position1StickOrigin = Vector3.Zero;
            Position2StickOrigin = Vector3.Zero;
            Position3StickOrigin = Vector3.Zero;
            Position4StickOrigin = Vector3.Zero;
            Position1StickAxis = Vector3.Zero;
            Position2StickAxis = Vector3.Zero;
            Position3StickAxis = Vector3.Zero;
            Position4StickAxis = Vector3.Zero;

            ResetLEDCalibration();
        }

        /// <summary>
        /// Clears the LED vectors, centroids and RightVector but leaves the slot origins and axes.
        /// AreSlotsCalibrated therefore keeps its value while IsCalibrated becomes false.
        /// </summary>
        public void ResetLEDCalibration()
        {
            SideALEDVector = Vector3.Zero;
            SideBLEDVector = Vector3.Zero;
            SideCLEDVector = Vector3.Zero;
            SideDLEDVector = Vector3.Zero;
            SideACentroid = Vector3.Zero;
            SideBCentroid = Vector3.Zero;
            SideCCentroid = Vector3.Zero;
            SideDCentroid = Vector3.Zero;

            RightVector = Vector3.Zero;
        }
    }

    public class SmartStingerCalibration
    {
        public double DistanceBetweenMarkerAndStickOrigin { get; set; }

        public SmartStingerSideCalibration SideACalibration { get; set; }
        public SmartStingerSideCalibration SideBCalibration { get; set; }
        public SmartStingerSideCalibration SideCCalibration { get; set; }
        public SmartStingerSideCalibration SideDCalibration { get; set; }

        /// <summary>
        /// A null side yields false instead of throwing. A zero marker distance also blocks
        /// calibration, but the constructor default of 75.0 satisfies this check.
        /// </summary>
        [IgnoreDataMember]
        public bool IsCalibrated => SideACalibration != null && SideACalibration.IsCalibrated
                                                             && SideBCalibration != null && SideBCalibration.IsCalibrated
                                                             && SideCCalibration != null && SideCCalibration.IsCalibrated
                                                             && SideDCalibration != null && SideDCalibration.IsCalibrated
                                                             && DistanceBetweenMarkerAndStickOrigin != 0;

        /// <summary>
        /// Each of these flags reads only the LED vector matching its own side, for example
        /// SideBCalibration.SideBLEDVector. The other three LED vectors held in that side object
        /// are ignored here.
        /// </summary>
        [IgnoreDataMember]
        public bool IsSideALEDVectorCalibrated => SideACalibration != null && SideACalibration.SideALEDVector != Vector3.Zero;
        [IgnoreDataMember]
        public bool IsSideBLEDVectorCalibrated => SideBCalibration != null && SideBCalibration.SideBLEDVector != Vector3.Zero;
        [IgnoreDataMember]
        public bool IsSideCLEDVectorCalibrated => SideCCalibration != null && SideCCalibration.SideCLEDVector != Vector3.Zero;
        [IgnoreDataMember]
        public bool IsSideDLEDVectorCalibrated => SideDCalibration != null && SideDCalibration.SideDLEDVector != Vector3.Zero;

        /// <summary>
        /// Creates four empty side calibrations, so a new instance is uncalibrated but never has
        /// null sides.
        /// </summary>
        public SmartStingerCalibration()
        {
            SideACalibration = new SmartStingerSideCalibration();
            SideBCalibration = new SmartStingerSideCalibration();
            SideCCalibration = new SmartStingerSideCalibration();
            SideDCalibration = new SmartStingerSideCalibration();
            DistanceBetweenMarkerAndStickOrigin = 75.0;
        }

        /// <summary>
        /// Resets each side by calling it directly, so all four sides must be non-null.
        /// DistanceBetweenMarkerAndStickOrigin keeps its current value.
        /// </summary>
        public void Reset()
        {
            SideACalibration.Reset();
            SideBCalibration.Reset();
            SideCCalibration.Reset();
            SideDCalibration.Reset();
        }
    }

    /// <summary>
    /// Only layers whose WeldMode is exactly "Weld" count toward scoring. A PassFailIncomplete
    /// value of "Incomplete" marks such a layer as lost tracking.
    /// </summary>
    public class StickTest
    {
        public int Id { get; set; }
        public double CalibrationLength { get; set; }

        public ICollection<StickTestLayer> StickTestLayers { get; set; }

        public StickTest()
        {
            // Starts with an empty list so the counting methods work on a freshly built instance.
            StickTestLayers = new List<StickTestLayer>();
        }

        /// <summary>
        /// Returns the score as text, with two sentinel results. "0" means fewer weld layers exist
        /// than wpsLayerCount requires, and "---" means more than one weld layer is incomplete. For
        /// example, wpsLayerCount 3 with two weld layers gives "0", and three weld layers with two
        /// incomplete give "---".
        /// </summary>
        public string GetGeometricMean(int wpsLayerCount)
        {
            var weldLayerCount = StickTestLayers.Count(x => x.WeldMode == "Weld");

            if (weldLayerCount < wpsLayerCount)
            {
                return "0";
            }

            var lostTrackingCount = StickTestLayers.Count(tl => tl.WeldMode == "Weld" && tl.PassFailIncomplete == "Incomplete");

            if (lostTrackingCount > 1)
            {
                return "---";
            }

            return GetGeometricMeanScore(weldLayerCount, lostTrackingCount).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The score is the geometric mean of the completed weld layers' TotalScore, taken as
        /// fractions of 100 and scaled back to 0..100. The root is the weld layer count less
        /// the incomplete layers, so one lost-tracking layer is left out instead of dragging the
        /// mean down. For example, scores 80 and 90 with weldLayerCount 2 give sqrt(0.8 * 0.9) =
        /// 0.8485, which rounds to 85.
        /// </summary>
        private int GetGeometricMeanScore(int weldLayerCount, int lostTrackingCount)
        {
            // A TotalScore of 0 is multiplied in as 1, that is 0.01, so one zero layer lowers the
            // mean without zeroing it. For example, scores 0 and 100 give sqrt(0.01 * 1.0) = 0.1,
            // which becomes 10.
            var product = StickTestLayers.Where(weldAttempt => weldAttempt.WeldMode == "Weld" && weldAttempt.PassFailIncomplete != "Incomplete").Aggregate(1.0, (current, weldAttempt) => current * ((weldAttempt.TotalScore == 0 ? 1 : weldAttempt.TotalScore) / 100.0f));

            // Guards the root when every weld layer is incomplete, for example a single weld layer
            // that lost tracking. The empty Aggregate has already left product at 1.0, but the
            // result returned is 0.
            if (weldLayerCount - lostTrackingCount == 0)
            {
                return 0;
            }

            return (int)Math.Round((Math.Pow(product, (1.0f / (weldLayerCount - lostTrackingCount))) * 100.0));
        }

        /// <summary>
        /// Applies the same checks and score as GetGeometricMean but returns a number. Both flags
        /// start true, and at most one becomes false, set by the first check that fails. This lets
        /// a caller tell a failed requirement apart from a genuine score of 0.
        /// </summary>
        public int GetGeometricMeanNumeric(int wpsLayerCount, out bool attemptRequirementMet, out bool lostTrackingRequirementMet)
        {
            attemptRequirementMet = true;
            lostTrackingRequirementMet = true;

            var weldLayerCount = StickTestLayers.Count(x => x.WeldMode == "Weld");

            if (weldLayerCount < wpsLayerCount)
            {
                attemptRequirementMet = false;
                return 0;
            }

            var lostTrackingCount = StickTestLayers.Count(tl => tl.WeldMode == "Weld" && tl.PassFailIncomplete == "Incomplete");

            if (lostTrackingCount > 1)
            {
                lostTrackingRequirementMet = false;
                return 0;
            }

            var score = GetGeometricMeanScore(weldLayerCount, lostTrackingCount);

            return score;
        }
    }

    /// <summary>
    /// StickTest compares WeldMode and PassFailIncomplete as exact, case-sensitive strings.
    /// </summary>
    public class StickTestLayer
    {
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
        public string PassFailIncomplete { get; set; }
        public int VoltageScore { get; set; }
        public int AmperageScore { get; set; }
    }
}
