// Stand-in for the ServiceStack v3 service base and error status types
// (ServiceStack.ServiceInterface, ServiceStack.ServiceInterface.ServiceModel).
namespace ServiceStack.ServiceInterface
{
    /// <summary>
    /// Base of the services; a host creates one per request and calls its Get/Post/Any method
    /// for the request DTO.
    /// </summary>
    public class Service
    {
    }
}

namespace ServiceStack.ServiceInterface.ServiceModel
{
    /// <summary>
    /// Error status of a reply; empty when the request succeeded.
    /// </summary>
    public class ResponseStatus
    {
        public string ErrorCode { get; set; }

        public string Message { get; set; }
    }

    /// <summary>
    /// The reply of a request that failed with an exception or found no handler.
    /// </summary>
    public class ErrorResponse : IHasResponseStatus
    {
        public ResponseStatus ResponseStatus { get; set; }
    }

    public interface IHasResponseStatus
    {
        ResponseStatus ResponseStatus { get; set; }
    }
}
