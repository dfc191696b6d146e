/*
 * A ServiceStack request DTO routed at /StickTrackingOptimizations keeps one
 * StickTrackingOptimization for each of seven joint position codes: 2F, 3F, 4F and 1G to 4G.
 * Position strings are mapped to those entries to fetch an entry or to choose between two project
 * file names by the entry's IsOptimizedForTracking flag. Each side-specific reset fans out to the
 * same side of all seven entries. An entry holds, per side, an aim error, a CTWD error and a
 * contact tip offset. SmartgunSides supplies the side names as string constants.
 */
using System;
using System.Linq;
using Quadavex.LiveArc.Mathematics;
using ServiceStack.ServiceHost;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.Serialization;

namespace Quadavex.LiveArc.ServiceModels.Models
{
    [Description("StickTrackingOptimizations Service")]
    [Route("/StickTrackingOptimizations")]
    public class StickTrackingOptimizations
    {
        /// <summary>
        /// Filling all seven entries here matters because the reset methods and
        /// GetProjectFileNameForPosition dereference every entry without checking, so each property
        /// must stay non-null.
        /// </summary>
        public StickTrackingOptimizations() 
        {
            TrackingOptimization2F = new StickTrackingOptimization();
            TrackingOptimization3F = new StickTrackingOptimization();
            TrackingOptimization4F = new StickTrackingOptimization();
            TrackingOptimization1G = new StickTrackingOptimization();
            TrackingOptimization2G = new StickTrackingOptimization();
            TrackingOptimization3G = new StickTrackingOptimization();
            TrackingOptimization4G = new StickTrackingOptimization();
        }

        public StickTrackingOptimization TrackingOptimization2F { get; set; }
        public StickTrackingOptimization TrackingOptimization3F { get; set; }
        public StickTrackingOptimization TrackingOptimization4F { get; set; }
        public StickTrackingOptimization TrackingOptimization1G { get; set; }
        public StickTrackingOptimization TrackingOptimization2G { get; set; }
        public StickTrackingOptimization TrackingOptimization3G { get; set; }
        public StickTrackingOptimization TrackingOptimization4G { get; set; }

        /// <summary>
        /// A null position throws on Contains. Codes containing "F" only search the F cases, so
        /// "1F" returns null. Codes without it search the G cases, so lowercase "2f" also ends up
        /// returning null.
        /// </summary>
        public StickTrackingOptimization GetTrackingOptimizationByJointType(string position ) 
        {
            StickTrackingOptimization trackingOptimization = null;
        
            if (position.Contains("F"))
            {
                switch (position)
                {
                    case "2F":
                        trackingOptimization = TrackingOptimization2F;
                        break;
                    
                    case "3F":
                        trackingOptimization = TrackingOptimization3F;
                        break;

                    case "4F":
                        trackingOptimization = TrackingOptimization4F;
                        break;
                }
            }
            else
            {
                switch (position)
                {
                    case "1G":
                        trackingOptimization = TrackingOptimization1G;
                        break;

                    case "2G":
                        trackingOptimization = TrackingOptimization2G;
                        break;

                    case "3G":
                        trackingOptimization = TrackingOptimization3G;
                        break;

                    case "4G":
                        trackingOptimization = TrackingOptimization4G;
                        break;
                }
            }
            
            return trackingOptimization;
        }

        /// <summary>
        /// An unknown code leaves the flag false, so for example "5G" yields
        /// accuracyOptimizedProjectFileName rather than null.
        /// </summary>
        public string GetProjectFileNameForPosition(string position, string trackingOptimizedProjectFileName, string accuracyOptimizedProjectFileName) 
        {
            string weldProjectFileName;
            bool isOptimizedForTracking = false;

            switch (position)
            {
                case "2F":
                    isOptimizedForTracking = TrackingOptimization2F.IsOptimizedForTracking;
                    break;

                case "3F":
                    isOptimizedForTracking = TrackingOptimization3F.IsOptimizedForTracking;
                    break;

                case "4F":
                    isOptimizedForTracking = TrackingOptimization4F.IsOptimizedForTracking;
                    break;
                case "1G":
                    isOptimizedForTracking = TrackingOptimization1G.IsOptimizedForTracking;
                    break;

                case "2G":
                    isOptimizedForTracking = TrackingOptimization2G.IsOptimizedForTracking;
                    break;

                case "3G":
                    isOptimizedForTracking = TrackingOptimization3G.IsOptimizedForTracking;
                    break;

                case "4G":
                    isOptimizedForTracking = TrackingOptimization4G.IsOptimizedForTracking;
                    break;
            }

            weldProjectFileName = isOptimizedForTracking ? trackingOptimizedProjectFileName : accuracyOptimizedProjectFileName;
            return weldProjectFileName;
        }

        /// <summary>
        /// Only the left-side fields of each entry are cleared; IsOptimizedForTracking and Notes
        /// stay as they were.
        /// </summary>
        public void ResetLeft() 
        {
            TrackingOptimization2F.ResetLeft();
            TrackingOptimization3F.ResetLeft();
            TrackingOptimization4F.ResetLeft();
            TrackingOptimization1G.ResetLeft();
            TrackingOptimization2G.ResetLeft();
            TrackingOptimization3G.ResetLeft();
            TrackingOptimization4G.ResetLeft();
        }

        /// <summary>
        /// Same fan-out as ResetLeft, for the top-side fields.
        /// </summary>
        public void ResetTop()
        {
            TrackingOptimization2F.ResetTop();
            TrackingOptimization3F.ResetTop();
            TrackingOptimization4F.ResetTop();
            TrackingOptimization1G.ResetTop();
            TrackingOptimization2G.ResetTop();
            TrackingOptimization3G.ResetTop();
            TrackingOptimization4G.ResetTop();
        }

        /// <summary>
        /// Same fan-out as ResetLeft, for the right-side fields.
        /// </summary>
        public void ResetRight()
        {
            TrackingOptimization2F.ResetRight();
            TrackingOptimization3F.ResetRight();
            TrackingOptimization4F.ResetRight();
            TrackingOptimization1G.ResetRight();
            TrackingOptimization2G.ResetRight();
            TrackingOptimization3G.ResetRight();
            TrackingOptimization4G.ResetRight();
        }
    }

    /// <summary>
    /// Tracking state for one joint position: a tracking-or-accuracy flag plus, for each side, two
    /// error values and the contact tip offset.
    /// </summary>
    public class StickTrackingOptimization
    {
        public bool IsOptimizedForTracking { get; set; }

        /// <summary>
        /// This and the left CTWD error are zeroed together with LeftContactTipOffset by ResetLeft;
        /// the Top and Right triples follow the same pattern.
        /// </summary>
        public double LeftAimErrorForOffsetCalculation { get; set; }

        public double LeftCTWDErrorForOffsetCalculation { get; set; }

        public Vector3 LeftContactTipOffset { get; set; }

        public double TopAimErrorForOffsetCalculation { get; set; }

        public double TopCTWDErrorForOffsetCalculation { get; set; }

        public Vector3 TopContactTipOffset { get; set; }

        public double RightAimErrorForOffsetCalculation { get; set; }

        public double RightCTWDErrorForOffsetCalculation { get; set; }

        public Vector3 RightContactTipOffset { get; set; }

        /// <summary>
        /// Serializers that honour IgnoreDataMember leave this out, so it does not travel with the
        /// DTO.
        /// </summary>
        [IgnoreDataMember] 
        public string Notes { get; set; }

        /// <summary>
        /// Also excluded from serialization and never assigned here, so a deserialized instance has
        /// this unset until code sets it.
        /// </summary>
        [IgnoreDataMember] 
        public ITrackingOptimizationOffsetCalculator TrackingOptimizationOffsetCalculator { get; set; }

        /// <summary>
        /// Resetting one side leaves the other two sides, the flag and the calculator untouched.
        /// </summary>
        public void ResetLeft() 
        {
            LeftAimErrorForOffsetCalculation = 0;
            LeftCTWDErrorForOffsetCalculation = 0;
            LeftContactTipOffset = Vector3.Zero;
        }

        public void ResetTop()
        {
            TopAimErrorForOffsetCalculation = 0;
            TopCTWDErrorForOffsetCalculation = 0;
            TopContactTipOffset = Vector3.Zero;
        }

        public void ResetRight()
        {
            RightAimErrorForOffsetCalculation = 0;
            RightCTWDErrorForOffsetCalculation = 0;
            RightContactTipOffset = Vector3.Zero;
        }
    }

    /// <summary>
    /// Each method takes one side's current offset with its aim and CTWD errors and returns a
    /// Vector3 offset for that side.
    /// </summary>
    public interface ITrackingOptimizationOffsetCalculator
    {
        Vector3 CalculateLeftAimOffset(Vector3 existingOffset, double aimError, double ctwdError);

        Vector3 CalculateTopAimOffset(Vector3 existingOffset, double aimError, double ctwdError);

        Vector3 CalculateRightAimOffset(Vector3 existingOffset, double aimError, double ctwdError);
    }
}

/// <summary>
/// Declared outside any namespace, so these constants live in the global namespace; the offset
/// switch in SmartGunCalibration matches them exactly.
/// </summary>
public struct SmartgunSides 
{
    public const string LeftSide="LeftSide";
    public const string RightSide = "RightSide";
    public const string TopSide="TopSide";
}
