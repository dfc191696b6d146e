/*
 * Request and response types for WPS retrieval, editing, ordering and deletion. They also cover
 * creating test sets, tests and layers, reading test-set history and reading a user's assignment
 * high score. Routed requests bind the placeholder names such as {WpsId}, {LayerId} and
 * {WpsParentId} from the path, with other fields supplied separately. The responses here have no
 * constructors or ResponseStatus, so their reference properties are null unless set.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    [Description("Wps Service")]
    [Route("/Wps/{WpsId}")]
    public class GetWpsById : IReturn<WpsResponse>
    {
        public int WpsId { get; set; }
    }

    [Description("Wps Service")]
    [Route("/LatestWps/{WpsId}")]
    public class GetLatestWpsRevisionById : IReturn<WpsResponse>
    {
        public int WpsId { get; set; }
    }

    /// <summary>
    /// Carries a whole Wps to save and returns WpsResponse. No route is declared.
    /// </summary>
    public class SaveWpsChanges : IReturn<WpsResponse>
    {
        public Wps Wps { get; set; }
    }

    public class GetWpsByTestSetId : IReturn<GetWpsByTestSetIdResponse>
    {
        public int TestSetId { get; set; }
    }

    public class WpsHasHistoryRequest : IReturn<WpsHasHistoryResponse>
    {
        public int WpsId { get; set; }
    }

    public class DeleteWpsFromList : IReturn<DeleteWpsResponse>
    {
        /// <summary>
        /// No constructor, so Ids is null when the caller omits it.
        /// </summary>
        public List<int> Ids { get; set; }
    }

    public class SaveSortOrderChanges : IReturn<WpsResponse>
    {
        /// <summary>
        /// One SortOrderObject per WPS, each carrying its new sort position and visibility.
        /// </summary>
        public IList<SortOrderObject> SortOrderObjects { get; set; }
    }

    public class SortOrderObject
    {
        public int Id { get; set; }
        public int SortOrder { get; set; }
        public bool IsVisibleToStudents { get; set; }
    }

    [Description("Wps Service")]
    [Route("/Wps/LastWps/{WpsId}")]
    public class GetLastWpsById : IReturn<WpsResponse>
    {
        /// <summary>
        /// Only WpsId comes from the path. UserId must be sent as an extra parameter.
        /// </summary>
        public int WpsId { get; set; }
        public int UserId { get; set; }
    }

    [Description("Wps Service")]
    [Route("/Wps/Layer/{LayerId}")]
    public class GetWpsByLayerId : IReturn<WpsResponse>
    {
        public int LayerId { get; set; }
        /// <summary>
        /// Flag sent alongside the path LayerId; its effect is decided by the handler.
        /// </summary>
        public bool FromSearch { get; set; }
    }

    [Description("Wps Service")]
    [Route("/Wps/Layer/{LayerId}/Test")]
    public class GetTestByLayerId : IReturn<TestResponse>
    {
        public int LayerId { get; set; }
    }

    /// <summary>
    /// WpsId comes from the path and UserId from the remaining request data. The reply wraps the
    /// created TestSet.
    /// </summary>
    [Route("/Wps/{WpsId}/NewTestSet")]
    public class CreateAndGetTestSet : IReturn<CreateAndGetTestSetResponse>
    {
        public int WpsId { get; set; }
        public int UserId { get; set; }
    }

    public class CreateAndGetTestSetResponse
    {
        public TestSet TestSet { get; set; }
    }    

    /// <summary>
    /// All five fields are non-route values. CalibrationLength is a double and WeldMode a free
    /// string.
    /// </summary>
    [Route("/Wps/TestSet/NewTest")]
    public class CreateAndGetTest : IReturn<CreateAndGetTestResponse>
    {
        public int TestSetId { get; set; }
        public string WeldMode { get; set; }
        public double CalibrationLength { get; set; }
        public int UserId { get; set; }
        public int WpsParentId { get; set; }        
    }

    public class CreateAndGetTestResponse
    {
        public Test Test { get; set; }
    }

    /// <summary>
    /// Carries the parent TestId and the layer to create. The reply returns a TestLayer.
    /// </summary>
    [Route("/Wps/TestSet/Test/NewTestLayer")]
    public class CreateAndGetTestLayer : IReturn<CreateAndGetTestLayerResponse>
    {
        public int TestId { get; set; }
        public TestLayer TestLayer { get; set; }
    }

    [Route("/Wps/{WpsParentId}/TestSets")]
    public class GetAllTestSets : IReturn<GetAllTestSetsResponse>
    {
        public int WpsParentId { get; set; }
        public int UserId { get; set; }
    }

    /// <summary>
    /// Same parameters as GetAllTestSets on a separate history route. It declares
    /// GetAllTestSetsResponse as its reply type.
    /// </summary>
    [Route("/Wps/{WpsParentId}/HistoryTestSets")]
    public class GetHistoryTestSets : IReturn<GetAllTestSetsResponse>
    {
        public int WpsParentId { get; set; }
        public int UserId { get; set; }
    }

    [Route("/Wps/{WpsParentId}/AssignmentHighScoreByUser")]
    public class GetAssignmentHighScoreByUserRequest : IReturn<GetAssignmentHighScoreByUserResponse>
    {
        public int WpsParentId { get; set; }
        public int UserId { get; set; }
    }

    public class GetAllTestSetsResponse
    {
        public System.Collections.Generic.ICollection<TestSet> TestSets { get; set; }
    }

    public class GetHistoryTestSetsResponse
    {
        public System.Collections.Generic.ICollection<TestSet> TestSets { get; set; }
    }

    public class GetAssignmentHighScoreByUserResponse
    {
        /// <summary>
        /// An int that defaults to 0 when unset.
        /// </summary>
        public int HighScore { get; set; }
    }

    public class CreateAndGetTestLayerResponse
    {
        public TestLayer TestLayer { get; set; }
    }
}
