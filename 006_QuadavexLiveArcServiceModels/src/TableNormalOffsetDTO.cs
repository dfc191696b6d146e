/*
 * Declares the messages for fetching and saving table normal offset data. GetTableNormalOffset
 * selects a record by PositionIndicator, and SaveTableNormalOffset carries a TableNormalOffset.
 * Both declare TableNormalOffsetResponse as their reply, which returns the offset with Success and
 * ResponseStatus.
 */
using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface.ServiceModel;
using System.ComponentModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class TableNormalOffsetResponse : IHasResponseStatus
    {
        /// <summary>
        /// The offset starts as an empty instance, so a response the handler leaves unfilled still
        /// holds a non-null object.
        /// </summary>
        public TableNormalOffsetResponse()
        {
            ResponseStatus = new ResponseStatus();
            TableNormalOffset = new TableNormalOffset();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public TableNormalOffset TableNormalOffset { get; set; }
    }

    public class SaveTableNormalOffsetResponse : IHasResponseStatus
    {
        public SaveTableNormalOffsetResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// ServiceStack service for getting table normal offset data.
    /// </summary>
    [Description("Get table normal offset data")]
    [Route("/GetTableNormalOffet")]
    public class GetTableNormalOffset : IReturn<TableNormalOffsetResponse>
    {
        /// <summary>
        /// Integer key for which stored offset to fetch; it reads 0 when the caller does not set
        /// it.
        /// </summary>
        public int PositionIndicator { get; set; }
    }

    /// <summary>
    /// ServiceStack service for saving table normal offset data.
    /// </summary>
    [Description("Save table normal offset data")]
    [Route("/SaveTableNormalOffset")]
    public class SaveTableNormalOffset : IReturn<TableNormalOffsetResponse>
    {
        public TableNormalOffset TableNormalOffset { get; set; }
    }
}
