/*
 * Reads and writes the application settings file ConfigSettings.txt under Config. Unlike the
 * neighbouring services, these handlers never set a Success flag. GET swallows a failure after
 * logging it and returns the response with no settings assigned, while POST logs and rethrows so
 * the framework sees the error. POST copies each listed field of the incoming settings into a new
 * ConfigSettings before writing, so only those fields pass from client to file.
 */
using log4net;
using Quadavex.LiveArc.ServiceModels;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface;

namespace Quadavex.LiveArc.Services {
    public class ConfigSettingsService : Service {
        private static readonly ILog log = LogManager.GetLogger(typeof(ConfigSettingsService));

        /// <summary>
        /// Gets the config settings
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ConfigSettingsResponse Get(GetConfigSettings request) {
            var response = new ConfigSettingsResponse();
            try
            {
                // A new ConfigSettings is handed to Read as its third argument; the request's own
                // fields are not used.
                var confi = new ConfigSettings();
                response.ConfigSettings = Services.ServicesIO.Read(@"ConfigSettings.txt", @"Config", confi);
            }
            catch (System.Exception ex)
            {
                // There is no rethrow here, so a read failure reaches the caller only as a
                // response whose ConfigSettings was never assigned.
                log.Error("Problem retrieving Config Settings: " + ex.Message);
            }

            return response;
        }

        /// <summary>
        /// Saves the config settings
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public ConfigSettingsResponse Post(SaveConfigSettings request) {
            var response = new ConfigSettingsResponse();
            // If the request carries no ConfigSettings, the first property read below throws
            // inside the try and is rethrown after logging.
            var settings = request.ConfigSettings;
            try
            {
                // Copies the incoming values one property at a time into a fresh object; any
                // ConfigSettings property not named here is written with the value a newly
                // constructed instance starts with.
                var config = new ConfigSettings()
                                 {
                                     USBDriveLetter = settings.USBDriveLetter,
                                     PlaySounds = settings.PlaySounds,
                                     AllowTableCalibrationReset = settings.AllowTableCalibrationReset,
                                     CommentsVisible = settings.CommentsVisible,
                                     AreCameraSettingsEditable = settings.AreCameraSettingsEditable,
                                     CalibrationToolSpringTravelDistance = settings.CalibrationToolSpringTravelDistance,
                                     CalibrationToolBallTipDiameter = settings.CalibrationToolBallTipDiameter,
                                     CalibrationToolDistanceTolerance = settings.CalibrationToolDistanceTolerance,
                                     MinimumAllowedDeltaBetweenMinimumWeldLengthAndCalibrationPointSeparation = settings.MinimumAllowedDeltaBetweenMinimumWeldLengthAndCalibrationPointSeparation,
                                     TrackingPercentageRequiredForValidScore = settings.TrackingPercentageRequiredForValidScore,
                                     DistanceAtWhichNearWeldJoint = settings.DistanceAtWhichNearWeldJoint,
                                     DistanceAtWhichNearWeldJointHisteresisFactor = settings.DistanceAtWhichNearWeldJointHisteresisFactor,
                                     StickDistanceAtWhichNearWeldJointCTWDThreshold = settings.StickDistanceAtWhichNearWeldJointCTWDThreshold,
                                     StickDistanceAtWhichNearWeldJointAIMThreshold = settings.StickDistanceAtWhichNearWeldJointAIMThreshold,
                                     StickElectrodeMinimumLengthThreshold = settings.StickElectrodeMinimumLengthThreshold,
                                     StickDistanceAtWhichNearWeldJointHisteresisFactor = settings.StickDistanceAtWhichNearWeldJointHisteresisFactor,
                                     MigShortTestDurationThreshold = settings.MigShortTestDurationThreshold,
                                     StickShortTestDurationThreshold = settings.StickShortTestDurationThreshold,
                                     UserAgreedToEula = settings.UserAgreedToEula,
                                     IsDebug = settings.IsDebug,
                                     OneClickLoginEnabled = settings.OneClickLoginEnabled,
                                     CurrentCulture = settings.CurrentCulture
                                 };
                // Only the copied object is written, never the request's own instance.
                Services.ServicesIO.Write(@"ConfigSettings.txt", @"Config", config);
            }
            catch (System.Exception ex)
            {
                log.Error("Problem retrieving Config Settings: " + ex.Message);
                // A bare throw keeps the original stack trace and lets the exception leave the
                // handler, so no response object is returned on failure.
                throw;
            }

            // On success the returned response carries no settings; it only signals that the write
            // finished without an exception.
            return response;
        }
    }
}
