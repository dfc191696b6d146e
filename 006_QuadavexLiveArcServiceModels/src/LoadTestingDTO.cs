/*
 * Defines one ServiceStack request at /LoadTesting that sends a copy count and gets back a success
 * flag and a ResponseStatus.
 */
using ServiceStack.ServiceHost;
using ServiceStack.ServiceModel;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    [Route("/LoadTesting")]
    public class LoadTesting : IReturn<LoadTestingResponse>
    {
        public int NumberOfTimesToCopy { get; set; }
    }

    public class LoadTestingResponse : IHasResponseStatus
    {
        public LoadTestingResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

}
