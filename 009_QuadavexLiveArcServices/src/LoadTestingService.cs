/*
 * Accepts a LoadTesting POST and returns an empty response without reading the request or touching
 * storage.
 */
using Quadavex.LiveArc.ServiceModels;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface;

namespace Quadavex.LiveArc.Services {
    public class LoadTestingService : Service {
        public LoadTestingResponse Post(LoadTesting request) {
            var response = new LoadTestingResponse();
            return response;
        }
    }
}
