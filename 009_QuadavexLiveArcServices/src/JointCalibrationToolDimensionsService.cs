/*
 * Stores the joint calibration tool's dimensions in JointCalibrationToolDimensions.txt under
 * Config. GET reads them, handing Read an instance preset with fixed pointed and rounded
 * dimensions. POST either overwrites the whole record or, when the request asks to save only the
 * tip indicator, reads the stored record, changes HasPointedTip and writes it back. Errors in both
 * handlers become Success false with the message and a log entry.
 */
using log4net;
using Quadavex.LiveArc.ServiceModels;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface;

namespace Quadavex.LiveArc.Services {
    public class JointCalibrationToolDimensionsService : Service {
        private static readonly ILog log = LogManager.GetLogger(typeof(JointCalibrationToolDimensionsService));
        /// <summary>
        ///     Gets the joint calibration tool dimensions
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public JointCalibrationToolDimensionsResponse Get(GetJointCalibrationToolDimensions request) {
            var response = new JointCalibrationToolDimensionsResponse();
            try {
                // The preset uses tip 64.4, fixed 159.5 and spring 76.5 for both tip shapes, with
                // HasPointedTip false, and is passed to Read as its third argument.
                var confi = new JointCalibrationToolDimensions {PointedTipDistance = 64.4, PointedFixedDistance = 159.5, PointedSpringDistance = 76.5, RoundedTipDistance = 64.4, RoundedFixedDistance = 159.5, RoundedSpringDistance = 76.5, HasPointedTip = false};
                response.JointCalibrationToolDimensions = Services.ServicesIO.Read(@"JointCalibrationToolDimensions.txt", @"Config", confi);

                response.Success = true;
            }
            catch (System.Exception ex) {
                response.Success = false;
                response.ResponseStatus.Message = ex.Message;
                log.Error("Error getting JointCalibrationToolDimensions: " + ex.GetBaseException().Message);
            }

            return response;
        }

        /// <summary>
        ///     Saves the joint calibration tool dimensions.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public SaveJointCalibrationToolDimensionsResponse Post(SaveJointCalibrationToolDimensions request) {
            var response = new SaveJointCalibrationToolDimensionsResponse();
            try {
                // Read-modify-write path: only HasPointedTip changes, and every other dimension is
                // written back as it was read.
                if (request.OnlySaveTipIndicator) {
                    // The request's own dimensions object is Read's third argument here, and
                    // HasPointedTip is then copied from that same object onto the values read.
                    var currentValues = Services.ServicesIO.Read(@"JointCalibrationToolDimensions.txt", @"Config", request.JointCalibrationToolDimensions);
                    currentValues.HasPointedTip = request.JointCalibrationToolDimensions.HasPointedTip;
                    Services.ServicesIO.Write(@"JointCalibrationToolDimensions.txt", @"Config", currentValues);
                }
                else {
                    // Full replace: every dimension, including the tip indicator, comes from the
                    // request.
                    Services.ServicesIO.Write(@"JointCalibrationToolDimensions.txt", @"Config", request.JointCalibrationToolDimensions);
                }
                response.Success = true;
            }
            catch (System.Exception ex) {
                response.Success = false;
                response.ResponseStatus.Message = ex.Message;
                log.Error("Error Saving JointCalibrationToolDimensions: " + ex.GetBaseException().Message);
            }

            return response;
        }
    }
}
