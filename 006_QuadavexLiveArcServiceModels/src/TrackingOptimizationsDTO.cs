/*
 * Defines the messages for reading, saving and clearing tracking optimizations. The get request
 * has no fields and returns TrackingOptimizationsResponse with the current TrackingOptimizations.
 * The save request carries a full TrackingOptimizations, and the clear request names a Side as
 * free text. The save and clear replies hold only Success and ResponseStatus.
 */
using ServiceStack.ServiceHost;
using ServiceStack.ServiceModel;
using ServiceStack.ServiceInterface.ServiceModel;
using Quadavex.LiveArc.ServiceModels.Models;

namespace Quadavex.LiveArc.ServiceModels
{
    public class TrackingOptimizationsResponse : IHasResponseStatus
    {
        /// <summary>
        /// The optimizations object starts non-null, so a reader need not check for null before
        /// using it.
        /// </summary>
        public TrackingOptimizationsResponse()
        {
            ResponseStatus = new ResponseStatus();
            TrackingOptimizations = new TrackingOptimizations();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public TrackingOptimizations TrackingOptimizations { get; set; }
    }

    public class SaveTrackingOptimizationsResponse : IHasResponseStatus
    {
        public SaveTrackingOptimizationsResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    public class ClearTrackingOptimizationResponse : IHasResponseStatus
    {
        public ClearTrackingOptimizationResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    [Route("/GetTrackingOptimizations")]
    public class GetTrackingOptimizations : IReturn<TrackingOptimizationsResponse>
    { }

    [Route("/SaveTrackingOptimizations")]
    public class SaveTrackingOptimizations : IReturn<SaveTrackingOptimizationsResponse>
    {
        public TrackingOptimizations TrackingOptimizations { get; set; }
    }

    [Route("/ClearTrackingOptimization")]
    public class ClearTrackingOptimization : IReturn<ClearTrackingOptimizationResponse>
    {
        /// <summary>
        /// A plain string with no checking in this class, so any value, including null or empty,
        /// reaches the handler as sent.
        /// </summary>
        public string Side { get; set; }
    }
}
