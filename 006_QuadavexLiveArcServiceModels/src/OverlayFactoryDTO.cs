/*
 * Declares the messages for reading and saving factory camera configuration.
 * GetFactoryCameraConfig sends a PositionIndicator integer and returns FactoryCameraConfigResponse
 * holding a FactoryCameraConfig. SaveFactoryCameraConfig sends a FactoryCameraConfig and also
 * declares FactoryCameraConfigResponse as its return type.
 */
using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface.ServiceModel;
using System.ComponentModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class FactoryCameraConfigResponse : IHasResponseStatus
    {
        /// <summary>
        /// The config starts as an empty instance, so a response whose handler found nothing still
        /// carries a non-null object.
        /// </summary>
        public FactoryCameraConfigResponse()
        {
            ResponseStatus = new ResponseStatus();
            FactoryCameraConfig = new FactoryCameraConfig();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public FactoryCameraConfig FactoryCameraConfig { get; set; }
    }

    public class SaveFactoryCameraConfigResponse : IHasResponseStatus
    {
        public SaveFactoryCameraConfigResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// ServiceStack service for getting factory camera config data.
    /// </summary>
    [Description("Get factory camera config data")]
    [Route("/GetFactoryCameraConfig")]
    public class GetFactoryCameraConfig : IReturn<FactoryCameraConfigResponse>
    {
        /// <summary>
        /// Integer key that selects which stored configuration to fetch; it is 0 when the caller
        /// leaves it unset.
        /// </summary>
        public int PositionIndicator { get; set; }
    }

    /// <summary>
    /// ServiceStack service for saving factory camera config data.
    /// </summary>
    [Description("Save table edge length data")]
    [Route("/SaveTableEdgeLengths")]
    public class SaveFactoryCameraConfig : IReturn<FactoryCameraConfigResponse>
    {
        public FactoryCameraConfig FactoryCameraConfig { get; set; }
    }

}
