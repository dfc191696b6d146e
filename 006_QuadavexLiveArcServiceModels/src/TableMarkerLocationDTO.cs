/*
 * Declares the messages for fetching and saving table marker location data. GetTableMarkerLocation
 * selects a record by PositionIndicator, and SaveTableMarkerLocation carries a
 * TableMarkerLocation. Both declare TableMarkerLocationResponse as their reply, which returns the
 * location along with Success and ResponseStatus.
 */
using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface.ServiceModel;
using System.ComponentModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class TableMarkerLocationResponse : IHasResponseStatus
    {
        /// <summary>
        /// The location starts as an empty instance, so readers of a response never find null there
        /// unless a handler assigns it.
        /// </summary>
        public TableMarkerLocationResponse()
        {
            ResponseStatus = new ResponseStatus();
            TableMarkerLocation = new TableMarkerLocation();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public TableMarkerLocation TableMarkerLocation { get; set; }
    }

    public class SaveTableMarkerLocationResponse : IHasResponseStatus
    {
        public SaveTableMarkerLocationResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// ServiceStack service for getting table marker location data.
    /// </summary>
    [Description("Get table marker location data")]
    [Route("/GetTableMarkerLocation")]
    public class GetTableMarkerLocation : IReturn<TableMarkerLocationResponse>
    {
        /// <summary>
        /// Integer key for which stored location to return; left unset it is 0.
        /// </summary>
        public int PositionIndicator { get; set; }
    }

    /// <summary>
    /// ServiceStack service for saving table marker location data.
    /// </summary>
    [Description("Save table marker location data")]
    [Route("/SaveTableMarkerLocation")]
    public class SaveTableMarkerLocation : IReturn<TableMarkerLocationResponse>
    {
        public TableMarkerLocation TableMarkerLocation { get; set; }
    }
}
