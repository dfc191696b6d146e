/*
 * Reply DTO holding a success flag, a layer count and a ResponseStatus that the constructor
 * creates empty.
 */
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class GetWpsByTestSetIdResponse : IHasResponseStatus
    {
        public GetWpsByTestSetIdResponse()
        {
            ResponseStatus = new ResponseStatus();
        }
        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public int NumberOfLayers { get; set; }
    }
}
