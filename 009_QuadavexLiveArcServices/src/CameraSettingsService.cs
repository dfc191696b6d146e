/*
 * Exposes the camera settings kept in CameraSettings.txt under Config as a ServiceStack GET that
 * reads them and a POST that overwrites them, both through ServicesIO. Each handler builds its
 * response first. Any exception is reported through Success false, a message and a log entry, and
 * the handler returns normally instead of throwing.
 */
using log4net;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface;

namespace Quadavex.LiveArc.Services {
    internal class CameraSettingsService : Service {
        private static readonly ILog log = LogManager.GetLogger(typeof(CameraSettingsService));

        /// <summary>
        /// Get the camera settings information
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public CameraSettingsResponse Get(GetCameraSettings request) {
            var response = new CameraSettingsResponse();
            try {
                var confi = new CameraSettings();
                // No field of the request is used here; a new CameraSettings is passed as Read's
                // third argument, and whatever Read returns becomes the payload.
                response.CameraSettings = Services.ServicesIO.Read(@"CameraSettings.txt", @"Config", confi);

                response.Success = true;
            }
            catch (System.Exception ex) {
                response.Success = false;
                response.ResponseStatus.Message = ex.Message;
                // The log records GetBaseException's message, which can differ from the outer
                // message placed in ResponseStatus.
                log.Error("Get: " + ex.GetBaseException().Message);
            }
            return response;
        }

        /// <summary>
        /// Save the camera settings
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public SaveCameraSettingsResponse Post(SaveCameraSettings request) {
            var response = new SaveCameraSettingsResponse();
            try {
                // The whole object from the request is written as it arrives, with no merge
                // against the stored values.
                Services.ServicesIO.Write(@"CameraSettings.txt", @"Config", request.CameraSettings);
                response.Success = true;
            }
            catch (System.Exception ex) {
                response.Success = false;
                response.ResponseStatus.Message = "An excepetion occured while trying to save camera settings data.  \nException Details: " + ex.Message;
                log.Error("An excepetion occured while trying to save camera settings data.: " + ex.GetBaseException().Message);
            }
            return response;
        }
    }
}
