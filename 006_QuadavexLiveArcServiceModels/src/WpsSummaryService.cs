/*
 * Response and request types for WPS summaries. WpsSummaryResponse builds its status and an empty
 * WpsSummaries list in the constructor, so a result with no matches serializes as an empty list.
 * SearchForWpsSummary binds WpsId from the path and takes UserId and four text filters as extra
 * values. UpdateSummaryInfoRequest sends a user's pass flag and high score for one WPS parent.
 * GetSummaries, GetSummariesForReport and GetWpsSummariesForAssignmentManagement all return the
 * same response type; the first two take only a UserId and the last takes nothing.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class WpsSummaryResponse : IHasResponseStatus
    {
        public WpsSummaryResponse()
        {
            ResponseStatus = new ResponseStatus();
            WpsSummaries = new List<WpsSummary>();
        }

        public bool Success { get; set; }

        public List<WpsSummary> WpsSummaries { get; set; }

        public ResponseStatus ResponseStatus { get; set; }
    }

    [Description("Wps Summary Service")]
    [Route("/WpsSummary/{WpsId}")]
    public class SearchForWpsSummary : IReturn<WpsSummaryResponse>
    {
        public int WpsId { get; set; }
        public int UserId { get; set; }
        public string WeldProcess { get; set; }
        public string JointType { get; set; }
        public string Position { get; set; }
        /// <summary>
        /// Keep the property name exactly as it is, since serialized requests match on it.
        /// </summary>
        public string BaseMeta { get; set; }
    }

    public class UpdateSummaryInfoRequest : IReturn<UpdateSummaryInfoResponse>
    {
        public int UserId { get; set; }
        public int WpsParentId { get; set; }
        public bool Passed { get; set; }
        /// <summary>
        /// Sent with Passed for the user and WpsParentId pair given above.
        /// </summary>
        public int HighScore { get; set; }
    }

    public class UpdateSummaryInfoResponse : IHasResponseStatus
    {
        public UpdateSummaryInfoResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    public class GetSummaries : IReturn<WpsSummaryResponse>
    {
        public int UserId { get; set; }
    }

    public class GetSummariesForReport : IReturn<WpsSummaryResponse>
    {
        public int UserId { get; set; }
    }

    /// <summary>
    /// Has no fields, so any request for it is identical.
    /// </summary>
    public class GetWpsSummariesForAssignmentManagement : IReturn<WpsSummaryResponse>
    {
    }
}
