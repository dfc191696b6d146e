/*
 * WPS summary row that also implements IReturn<WpsSummaryResponse>. WpsSummaryResponse holds a
 * list of these rows, so the same type is both a request and a list element. It combines WPS
 * fields with a user's attempt data: HasPassed, HasAttempted, HighScore, NumberOfAttempts and
 * LastTestDate. There is no constructor, so WeldProcess and TestSets are null unless assigned, and
 * LastTestDate is DateTime.MinValue when unset.
 */
using System;
using System.Collections.Generic;
using ServiceStack.ServiceHost;

namespace Quadavex.LiveArc.ServiceModels
{
    public class WpsSummary : IReturn<WpsSummaryResponse>
    {
        public int WpsId { get; set; }
        public string WpsName { get; set; }
        /// <summary>
        /// A list, whereas the search request takes WeldProcess as a single string.
        /// </summary>
        public List<string> WeldProcess { get; set; }
        public string JointType { get; set; }
        public string WeldType { get; set; }
        public string Position { get; set; }
        public string BaseMetal { get; set; }
        public string MaterialThickness { get; set; }
        public string MaterialThicknessUnits { get; set; }
        public string SecondaryMaterialThickness { get; set; }
        public string SecondaryMaterialThicknessUnits { get; set; }
        public bool HasPassed { get; set; }
        public bool HasAttempted { get; set; }
        public int HighScore { get; set; }
        public int NumberOfAttempts { get; set; }
        public DateTime LastTestDate { get; set; }
        public List<TestSet> TestSets { get; set; }

        public string AuthorizedBy { get; set; }
        public string LastEditedDate { get; set; }
        public bool InformationComplete { get; set; }

        public bool IsVisibleToStudents { get; set; }

        public int SortOrder { get; set; }

        public string TestLocation { get; set; }
    }

}
