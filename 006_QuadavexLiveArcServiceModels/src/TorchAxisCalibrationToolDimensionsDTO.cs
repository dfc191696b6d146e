/*
 * Defines the torch axis calibration tool dimensions and the messages to read and save them.
 * TorchAxisCalibrationToolDimensions holds two distances as doubles.
 * GetTorchAxisCalibrationToolDimensions returns them in
 * TorchAxisCalibrationToolDimensionsResponse, and SaveTorchAxisCalibrationToolDimensions sends a
 * full set and gets back SaveTorchAxisCalibrationToolDimensionsResponse, which holds only a
 * success flag and a status.
 */
using System.ComponentModel;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceModel;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class TorchAxisCalibrationToolDimensionsResponse : IHasResponseStatus
    {
        /// <summary>
        /// Starts with a new dimensions object whose two distances are 0.0, so a response the
        /// handler never fills reports zeros rather than null.
        /// </summary>
        public TorchAxisCalibrationToolDimensionsResponse()
        {
            ResponseStatus = new ResponseStatus();
            this.TorchAxisCalibrationToolDimensions = new TorchAxisCalibrationToolDimensions();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public TorchAxisCalibrationToolDimensions TorchAxisCalibrationToolDimensions { get; set; }
    }

    public class SaveTorchAxisCalibrationToolDimensionsResponse : IHasResponseStatus
    {
        public SaveTorchAxisCalibrationToolDimensionsResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Has its own Route and Description attributes, so besides being nested inside the get and
    /// save messages it is also declared as a request type at /TorchAxisCalibrationToolDimensions.
    /// </summary>
    [Description("TorchAxisCalibrationToolDimensions Service")]
    [Route("/TorchAxisCalibrationToolDimensions")]
    public class TorchAxisCalibrationToolDimensions
    {
        /// <summary>
        /// Gets or sets the distance between markers.
        /// </summary>
        /// <value>
        /// The distance between markers.
        /// </value>
        public double DistanceBetweenMarkers { get; set; }

        /// <summary>
        /// Gets or sets the distance between markers and tip.
        /// </summary>
        /// <value>
        /// The distance between markers and tip.
        /// </value>
        public double DistanceBetweenMarkerAndTip { get; set; }
    }

    [Route("/GetTorchAxisCalibrationToolDimensions")]
    public class GetTorchAxisCalibrationToolDimensions : IReturn<TorchAxisCalibrationToolDimensionsResponse>
    { }

    [Route("/SaveTorchAxisCalibrationToolDimensions")]
    public class SaveTorchAxisCalibrationToolDimensions : IReturn<SaveTorchAxisCalibrationToolDimensionsResponse>
    {
        public TorchAxisCalibrationToolDimensions TorchAxisCalibrationToolDimensions { get; set; }
    }
}
