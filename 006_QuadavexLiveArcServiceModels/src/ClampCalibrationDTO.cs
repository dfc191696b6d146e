/*
 * Defines the ServiceStack messages for reading and saving clamp calibration: GetClampCalibration
 * at /GetClampCalibration returns ClampCalibrationResponse, and SaveClampCalibration at
 * /SaveClampCalibration carries a ClampCalibration and returns SaveClampCalibrationResponse.
 */
using ServiceStack.ServiceHost;
using ServiceStack.ServiceModel;
using ServiceStack.ServiceInterface.ServiceModel;
using Quadavex.LiveArc.ServiceModels.Models;

namespace Quadavex.LiveArc.ServiceModels
{
    [Route("/GetClampCalibration")]
    public class GetClampCalibration : IReturn<ClampCalibrationResponse>
    { }

    [Route("/SaveClampCalibration")]
    public class SaveClampCalibration : IReturn<SaveClampCalibrationResponse>
    {
        public ClampCalibration ClampCalibration { get; set; }
    }

    public class ClampCalibrationResponse : IHasResponseStatus
    {
        /// <summary>
        /// Both members start as fresh instances, so a response the handler leaves unfilled still
        /// gives non-null ResponseStatus and ClampCalibration values.
        /// </summary>
        public ClampCalibrationResponse()
        {
            ResponseStatus = new ResponseStatus();
            ClampCalibration = new ClampCalibration();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public ClampCalibration ClampCalibration { get; set; }
    }

    public class SaveClampCalibrationResponse : IHasResponseStatus
    {
        public SaveClampCalibrationResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

}
