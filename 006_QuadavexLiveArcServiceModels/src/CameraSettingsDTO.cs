/*
 * Defines the ServiceStack messages for reading and saving camera settings: GetCameraSettings at
 * /GetCameraSettings returns CameraSettingsResponse, and SaveCameraSettings at /SaveCameraSettings
 * carries a CameraSettings object and returns SaveCameraSettingsResponse.
 */
using ServiceStack.ServiceHost;
using ServiceStack.ServiceModel;
using ServiceStack.ServiceInterface.ServiceModel;
using Quadavex.LiveArc.ServiceModels.Models;

namespace Quadavex.LiveArc.ServiceModels
{
    [Route("/GetCameraSettings")]
    public class GetCameraSettings : IReturn<CameraSettingsResponse>
    { }

    [Route("/SaveCameraSettings")]
    public class SaveCameraSettings : IReturn<SaveCameraSettingsResponse>
    {
        public CameraSettings CameraSettings { get; set; }
    }

    public class CameraSettingsResponse : IHasResponseStatus
    {
        /// <summary>
        /// Both members start non-null, so a caller can read ResponseStatus and CameraSettings
        /// without null checks even when the handler sets neither.
        /// </summary>
        public CameraSettingsResponse()
        {
            ResponseStatus = new ResponseStatus();
            CameraSettings = new CameraSettings();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public CameraSettings CameraSettings { get; set; }
    }

    public class SaveCameraSettingsResponse : IHasResponseStatus
    {
        public SaveCameraSettingsResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }



}
