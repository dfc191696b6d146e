/*
 * Reply DTO with HasHistory and Success flags, plus a ResponseStatus that the constructor creates
 * so it is non-null on a new instance.
 */
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class WpsHasHistoryResponse : IHasResponseStatus
    {
        public WpsHasHistoryResponse()
        {
            ResponseStatus = new ResponseStatus();
        }
        public bool HasHistory { get; set; }
        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
