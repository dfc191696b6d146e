/*
 * Stores system settings through ServicesIO in the file "SystemSettings.txt" under "Config". The
 * Get handler passes a newly built SystemSettings as the default argument, then logs and swallows
 * any failure. The Post handler logs a failure and rethrows it.
 */
using log4net;
using Quadavex.LiveArc.ServiceModels;
using ServiceStack.ServiceInterface;
using System;

namespace Quadavex.LiveArc.Services
{
    public class SystemSettingsService : Service
    {

        private static readonly ILog log = LogManager.GetLogger(typeof(SystemSettingsService));

        public SystemSettingsResponse Get(GetSystemSettings request)
        {
            SystemSettingsResponse response = new SystemSettingsResponse();

            try
            {
                SystemSettings defaultSettings = new SystemSettings();
                response.SystemSettings = ServicesIO.Read<SystemSettings>("SystemSettings.txt", "Config", defaultSettings);
            }
            catch (Exception ex)
            {
                // The caller still gets a response object, but without settings assigned by this
                // method.
                log.Error("Problem retrieving System Settings: " + ex.Message);
            }

            return response;
        }

        public SystemSettingsResponse Post(SaveSystemSettings request)
        {
            SystemSettingsResponse response = new SystemSettingsResponse();

            try
            {

                ServicesIO.Write<SystemSettings>("SystemSettings.txt", "Config", request.SystemSettings);

            }
            catch (Exception ex)
            {
                log.Error("Problem retrieving System Settings from Database: " + ex.Message);
                // The rethrow keeps the original stack, so the caller gets the error instead of an
                // empty response.
                throw;
            }

            return response;
        }
    }
}
