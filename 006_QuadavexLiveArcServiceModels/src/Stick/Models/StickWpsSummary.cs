using System;
using System.Collections.Generic;
using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceHost;

namespace Quadavex.LiveArc.ServiceModels.Stick.Models
{
    /// <summary>
    /// WPS summary that shows Passing Status and High score - used to show StickWps Summary to student test takers viewing their progress on a given WPS, and to teacher to see the summary of EVERY WPS that student took
    /// </summary>
    public class StickWpsSummary
    {
        /// <summary>
        /// Starts ElectrodeClasses empty so electrode classes can be added without a null check.
        /// </summary>
        public StickWpsSummary()
        {
            this.ElectrodeClasses = new List<string>();
        }

        /// <summary>
        /// StickWps Id
        /// </summary>
        public Int32 Id { get; set; }

        /// <summary>
        /// Relative sorting order of WPS within Assignment list or Summary list
        /// </summary>
        public Int32 SortOrder { get; set; }

        /// <summary>
        /// Welding Procedure Specification Name
        /// </summary>
        public string AssignmentName { get; set; }

        /// <summary>
        /// Electrodes used in weld - including inner and outer laypass electrode if more than one pass
        /// </summary>
        public List<string> ElectrodeClasses { get; set; }

        /// <summary>
        /// Butt Joint, T-Joint, Lap Joint etc
        /// </summary>
        public string JointType { get; set; }            // Butt Joint, T-Joint, etc.

        /// <summary>
        /// Fillet weld, groove weld bevel, V, beadonplate etc
        /// </summary>
        public string WeldType { get; set; }             // fillet weld, groove weld (bevel or V), beadonplate, etc.

        /// <summary>
        /// Flat, Horizontal, Vertical Up, Vertical Down, Overhead
        /// </summary>
        public string Position { get; set; }             // 1F, 2F, 1G, 2G, 4G, 3GU, 3GD, etc.

        /// <summary>
        /// Steel, Aluminum, Stainless Steel etc
        /// </summary>
        public string MetalType { get; set; }            // steel, aluminum

        /// <summary>
        /// Thickness of the base material plate
        /// </summary>
        public string Thickness { get; set; }            // inches, mm

        /// <summary>
        /// Units used to define the Thickness of base material plate - in or mm
        /// </summary>
        public string ThicknessUnits { get; set; }       // in or mm

        /// <summary>
        /// Metal type of the Secondary (or base) material in T-Joint, Lap-Joint or Butt-Joint - Steel, Aluminum or Stainless
        /// </summary>
        public string SecondaryMetalType { get; set; }   // steel, aluminum

        /// <summary>
        /// Thickness value of the second material in T-Joint, Lap-Joint, Butt-Joint - not used in Single V, Single Bevel Butt Joint - inch or mm
        /// </summary>
        public string SecondaryThickness { get; set; }   // inches, mm

        /// <summary>
        /// Units of measure of the SecondaryThickness
        /// </summary>
        public string SecondaryThicknessUnits { get; set; }  // in, mm

        /// <summary>
        /// Flag used to indicate whether student has passed the WPS or not
        /// </summary>
        public bool Passed { get; set; }   

        /// <summary>
        /// Date Time object indicating the date of the most recent attempted tests on WPS
        /// </summary>
        public DateTime LastTestDate { get; set; } 

        /// <summary>
        /// Total number of test attempted with WPS 
        /// </summary>
        public Int32 NumberOfAttempts { get; set; } 

        /// <summary>
        /// Highest score achieved by student
        /// </summary>
        public Int32 HighScore { get; set; }

        /// <summary>
        /// Indoor or Outdoor - where student has taken test with the WPS
        /// </summary>
        public string TestLocation { get; set; }

        /// <summary>
        /// Flag used to indicate whether the WPS has been completely defined
        /// </summary>
        public bool InformationComplete { get; set; }

        /// <summary>
        /// Flag to indicate whether the WPS is visible to students allowing them to take tests with it
        /// </summary>
        public bool IsVisibleToStudents { get; set; }         

        /// <summary>
        /// Last Edited Data for this WPS
        /// </summary>
        public string LastEditedDate { get; set; }    

        /// <summary>
        /// Name of the entity that authorized the sharing of the WPS
        /// </summary>
        public string AuthorizedBy { get; set; }      

        /// <summary>
        /// Flag used to indicate that student has taken tests on the WPS 
        /// </summary>
        public bool Attempted { get { return this.NumberOfAttempts > 0; } }

    }
}
