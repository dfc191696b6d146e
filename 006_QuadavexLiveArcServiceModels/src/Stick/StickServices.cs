/*
 * Declares the ServiceStack request and response types for the stick feature. They cover
 * smart-stinger calibration get and save, welding procedure specification lookups and edits,
 * assignment summaries, and test set, test and layer creation and history. Each request names its
 * response type through IReturn<T>, so typed clients know which type to deserialize. Responses
 * that implement IHasResponseStatus carry a ResponseStatus, which ServiceStack fills with error
 * details when a service throws. Their constructors pre-create it, and most also pre-create the
 * payload object, so a fresh response has no null members.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface.ServiceModel;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.ServiceModels.Stick
{
    #region SmartStinger

    /// <summary>
    /// Carries no fields, and its route has no placeholders.
    /// </summary>
    [Description("Get smartStinger calibration data")]
    [Route("/GetSmartStingerCalibration")]
    public class GetSmartStingerCalibration : IReturn<SmartStingerCalibrationResponse>
    {
        public GetSmartStingerCalibration() { }
    }

    [Description("Save smartStinger calibration data")]
    [Route("/SaveSmartStingerCalibration")]
    public class SaveSmartStingerCalibration : IReturn<SaveSmartStingerCalibrationResponse>
    {
        /// <summary>
        /// The whole calibration travels in one object. Its status flags are computed on read from
        /// the stored vectors and distance, so after deserialization they match whatever values
        /// were sent.
        /// </summary>
        public SmartStingerCalibration SmartStingerCalibration { get; set; }
    }

    public class SmartStingerCalibrationResponse : IHasResponseStatus
    {
        /// <summary>
        /// Starts with a default SmartStingerCalibration. Its four empty sides and 75.0 distance
        /// make IsCalibrated read false until the payload is replaced.
        /// </summary>
        public SmartStingerCalibrationResponse()
        {
            ResponseStatus = new ResponseStatus();
            SmartStingerCalibration = new SmartStingerCalibration();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public SmartStingerCalibration SmartStingerCalibration { get; set; }
    }

    public class SaveSmartStingerCalibrationResponse : IHasResponseStatus
    {
        public SaveSmartStingerCalibrationResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    #endregion

    #region Welding Procedure Specification [WPS]

    /// <summary>
    /// StickWpsId is bound from the {StickWpsId} route segment, so /LatestStickWps/42 sets it to
    /// 42.
    /// </summary>
    [Description("Get latest revision of selected assignment.")]
    [Route("/LatestStickWps/{StickWpsId}")]
    public class GetLatestStickWpsRevisionById : IReturn<GetLatestStickWpsRevisionByIdResponse>
    {
        public int StickWpsId { get; set; }
    }

    public class StickSaveSortOrderChanges : IReturn<GetLatestStickWpsRevisionByIdResponse>
    {
        public IList<SortOrderObject> SortOrderObjects { get; set; }
    }

    // Saves all changes while in Course Design [editor], for the Welding Procedure Specification [WPS] that was selected.
    public class SaveStickWpsChanges : IReturn<StickWpsResponse>
    {
        public StickWps StickWps { get; set; }
    }

    // Get a Welding Procedure Specification [WPS] by id
    public class GetStickWpsById : IReturn<StickWpsResponse>
    {
        public int StickWpsId { get; set; }
    }

    // Deletes the listed Welding Procedure Specifications in database [via Id]
    public class DeleteStickWpsFromList : IReturn<DeleteStickWpsResponse>
    {
        public List<int> Ids { get; set; }
    }

    public class GetStickWpsByLayerId : IReturn<StickWpsResponse>
    {
        public int LayerId { get; set; }
        public bool FromSearch { get; set; }
    }

    public class GetStickWpsByTestSetId : IReturn<StickWpsResponse>
    {
        public int TestSetId { get; set; }
    }

    public class GetLatestStickWpsRevisionByIdAndUserId : IReturn<StickWpsResponse>
    {
        public int StickWpsId { get; set; }
        public int UserId { get; set; }
    }

    // Response used by all services to get a latest revision of a Welding Procedure Specification.
    public class GetLatestStickWpsRevisionByIdResponse : IHasResponseStatus
    {
        /// <summary>
        /// Pre-creates an empty StickWps, so even an unfilled response carries a non-null object.
        /// Success, not a null check, tells whether the lookup worked.
        /// </summary>
        public GetLatestStickWpsRevisionByIdResponse()
        {
            ResponseStatus = new ResponseStatus();
            StickWps = new StickWps();
        }
        public bool Success { get; set; }
        public StickWps StickWps { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    public class StickSaveSortOrderChangesResponse : IHasResponseStatus
    {
        public StickSaveSortOrderChangesResponse()
        {
            ResponseStatus = new ResponseStatus();
        }
        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    // Response used by all services getting a Welding Procedure Specification.
    public class StickWpsResponse : IHasResponseStatus
    {
        /// <summary>
        /// Same pattern as the latest-revision response: a non-null ResponseStatus and an empty
        /// StickWps from the start.
        /// </summary>
        public StickWpsResponse(){
            ResponseStatus = new ResponseStatus();
            StickWps = new StickWps();
        }
        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public StickWps StickWps { get; set; }
    }

    // Response used to return a list of the layer ids that were deleted.
    public class DeleteStickWpsResponse : IHasResponseStatus
    {
        /// <summary>
        /// A freshly built response holds an empty list rather than null.
        /// </summary>
        public DeleteStickWpsResponse()
        {
            ResponseStatus = new ResponseStatus();
            LayerIdsToDelete = new List<int>();
        }
        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public List<int> LayerIdsToDelete { get; set; }
    }

    #endregion

    #region QuickCheck Service

    public class GetStickAssignmentSummaries : IReturn<GetStickAssignmentSummariesResponse>
    {
        public int UserId { get; set; }
        public bool IncludeHiddenAssignments { get; set; }
    }

    /// <summary>
    /// Carries the pass state and high score for one user on the assignment identified by
    /// WpsParentId.
    /// </summary>
    public class UpdateStickSummaryInfo : IReturn<UpdateStickSummaryInfoResponse>
    {
        public int UserId { get; set; }
        public int WpsParentId { get; set; }
        public bool Passed { get; set; }
        public int HighScore { get; set; }
    }

    public class GetStickAssignmentSummariesResponse : IHasResponseStatus
    {
        public GetStickAssignmentSummariesResponse()
        {
            ResponseStatus = new ResponseStatus();
            // Starts with an empty list so an unfilled response serializes as an empty collection.
            StickAssignmentSummaries = new List<StickWpsSummary>();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }

        public List<StickWpsSummary> StickAssignmentSummaries { get; set; }
    }

    public class UpdateStickSummaryInfoResponse : IHasResponseStatus
    {
        public UpdateStickSummaryInfoResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    #endregion
}

namespace Quadavex.LiveArc.ServiceModels.Stick.Models
{
    #region StickTestSet / StickTest / StickTestLayer

    /// <summary>
    /// These test-flow requests and responses are declared in the Models namespace, not in the
    /// Stick namespace used above, so callers must import that namespace.
    /// </summary>
    public class CreateAndGetStickTestSet : IReturn<StickTestSetResponse>
    {
        public int StickWpsId { get; set; }
        public int UserId { get; set; }
    }

    public class CreateAndGetStickTest : IReturn<StickTestResponse>
    {
        public int TestSetId { get; set; }
        public double CalibrationLength { get; set; }
        public int UserId { get; set; }
        public int WpsParentId { get; set; }
    }

    /// <summary>
    /// Sends a complete StickTestLayer together with the TestId it belongs to.
    /// </summary>
    public class CreateAndGetStickTestLayer : IReturn<StickTestLayerResponse>
    {
        public int TestId { get; set; }
        public StickTestLayer StickTestLayer { get; set; }
    }

    public class GetStickTestByLayerId : IReturn<StickTestResponse>
    {
        public int LayerId { get; set; }
    }

    public class GetStickHistoryTestSets : IReturn<StickHistoryTestSetsResponse>
    {
        public int WpsParentId { get; set; }
        public int UserId { get; set; }
    }

    public class GetStickAssignmentHighScoreByUserRequest : IReturn<GetStickAssignmentHighScoreByUserResponse>
    {
        public int WpsParentId { get; set; }
        public int UserId { get; set; }
    }

    // responses

    public class StickTestSetResponse
    {
        /// <summary>
        /// This response, StickTestLayerResponse, StickHistoryTestSetsResponse and
        /// GetStickAssignmentHighScoreByUserResponse carry only their payload. None of them has a
        /// Success flag or a ResponseStatus.
        /// </summary>
        public StickTestSet StickTestSet { get; set; }
    }

    public class StickTestResponse : IHasResponseStatus
    {
        /// <summary>
        /// Creates only ResponseStatus. StickTest stays null until it is set, unlike the WPS
        /// responses, which pre-create their payload.
        /// </summary>
        public StickTestResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public StickTest StickTest { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public bool Success { get; set; }
    }

    public class StickTestLayerResponse
    {
        public StickTestLayer StickTestLayer { get; set; }
    }

    public class StickHistoryTestSetsResponse
    {
        public StickHistoryTestSetsResponse()
        {
            // Starts with an empty list so an unfilled response holds no test sets rather than
            // null.
            StickTestSets = new List<StickTestSet>();
        }

        public List<StickTestSet> StickTestSets { get; set; }
    }

    public class GetStickAssignmentHighScoreByUserResponse
    {
        /// <summary>
        /// An int that reads 0 when no score has been set, the same value as a real score of 0.
        /// </summary>
        public int HighScore { get; set; }
    }

    #endregion
}
