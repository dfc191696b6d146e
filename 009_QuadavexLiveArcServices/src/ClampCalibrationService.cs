/*
 * Serves clamp calibration data stored in ClampCalibration.txt under Config: GET returns what
 * ServicesIO reads, and POST writes the request's object over it. Failures in either handler are
 * caught and turned into Success false with the exception message. They are also logged with the
 * innermost exception's message, so the caller gets a response object instead of an exception.
 */
using log4net;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface;

namespace Quadavex.LiveArc.Services {
    internal class ClampCalibrationService : Service {
        private static readonly ILog log = LogManager.GetLogger(typeof(ClampCalibrationService));

        /// <summary>
        /// Get the clamp calibration information
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ClampCalibrationResponse Get(GetClampCalibration request) {
            var response = new ClampCalibrationResponse();
            try {
                var confi = new ClampCalibration();
                // Read gets a fresh ClampCalibration as its third argument; the request object
                // itself is not consulted.
                response.ClampCalibration = Services.ServicesIO.Read(@"ClampCalibration.txt", @"Config", confi);

                response.Success = true;
            }
            catch (System.Exception ex) {
                response.Success = false;
                response.ResponseStatus.Message = ex.Message;
                // GetBaseException is logged, while the client sees the outer exception's message,
                // so the two can differ.
                log.Error("Get: " + ex.GetBaseException().Message);
            }
            return response;
        }

        /// <summary>
        /// Save the clamp calibration
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public SaveClampCalibrationResponse Post(SaveClampCalibration request) {
            var response = new SaveClampCalibrationResponse();
            try {
                // Replaces the stored calibration with exactly what the client sent; fields the
                // client left unset are written as they arrive.
                Services.ServicesIO.Write(@"ClampCalibration.txt", @"Config", request.ClampCalibration);
                response.Success = true;
            }
            catch (System.Exception ex) {
                response.Success = false;
                response.ResponseStatus.Message = "An excepetion occured while trying to save clamp calibration data.  \nException Details: " + ex.Message;
                log.Error("An excepetion occured while trying to save clamp calibration data.: " + ex.GetBaseException().Message);
            }
            return response;
        }
    }
}
