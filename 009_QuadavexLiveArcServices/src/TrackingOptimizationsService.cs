/*
 * Keeps tracking optimization data in TrackingOptimizations.txt under Config, with handlers to
 * read it, overwrite it from the request, and clear one side of it. Clearing is a
 * read-modify-write: the stored object is read, one side is reset through its own Reset method,
 * and the whole object is written back. Every handler catches exceptions into Success false with a
 * message, and logs the innermost cause.
 */
using log4net;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface;

namespace Quadavex.LiveArc.Services {
    internal class TrackingOptimizationsService : Service {
        private static readonly log4net.ILog log = LogManager.GetLogger(typeof(TrackingOptimizationsService));

        /// <summary>
        /// Get the tracking optimization information
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public TrackingOptimizationsResponse Get(GetTrackingOptimizations request) {
            var response = new TrackingOptimizationsResponse();
            try {
                var confi = new TrackingOptimizations();
                // A new TrackingOptimizations is passed as Read's third argument; the request's
                // fields are not used.
                response.TrackingOptimizations = Services.ServicesIO.Read(@"TrackingOptimizations.txt", @"Config", confi);

                response.Success = true;
            }
            catch (System.Exception ex) {
                response.Success = false;
                response.ResponseStatus.Message = ex.Message;
                log.Error("Get: " + ex.GetBaseException().Message);
            }
            return response;
        }

        /// <summary>
        /// Save the tracking optimization settings
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public SaveTrackingOptimizationsResponse Post(SaveTrackingOptimizations request) {
            var response = new SaveTrackingOptimizationsResponse();
            try {
                // Overwrites the stored values for every side at once with the request's object.
                Services.ServicesIO.Write(@"TrackingOptimizations.txt", @"Config", request.TrackingOptimizations);
                response.Success = true;
            }
            catch (System.Exception ex) {
                response.Success = false;
                response.ResponseStatus.Message = "An excepetion occured while trying to tracking optimizations.  \nException Details: " + ex.Message;
                log.Error("An excepetion occured while trying to save tracking optimizations data.: " + ex.GetBaseException().Message);
            }
            return response;
        }

        /// <summary>
        /// Clear tracking optimization settings
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ClearTrackingOptimizationResponse Post(ClearTrackingOptimization request) {
            var response = new ClearTrackingOptimizationResponse();
            try {
                var empty = new TrackingOptimizations();

                // The current values are read first so that resetting one side leaves the other
                // sides as stored.
                var opt = Services.ServicesIO.Read(@"TrackingOptimizations.txt", @"Config", empty);

                // Side is compared as an exact, case-sensitive string. Any other value matches no
                // case, and the settings are then written back unchanged.
                switch (request.Side) {
                    case "LeftSide":
                        opt.ResetLeft();
                        break;
                    case "TopSide":
                        opt.ResetTop();
                        break;
                    case "RightSide":
                        opt.ResetRight();
                        break;
                }

                // The whole object is written, including the sides that were not reset.
                Services.ServicesIO.Write(@"TrackingOptimizations.txt", @"Config", opt);

                response.Success = true;
            }
            catch (System.Exception ex) {
                response.Success = false;
                response.ResponseStatus.Message = "An excepetion occured while trying to tracking optimizations.  \nException Details: " + ex.Message;
                log.Error("An excepetion occured while trying to save tracking optimizations data.: " + ex.GetBaseException().Message);
            }
            return response;
        }
    }
}
