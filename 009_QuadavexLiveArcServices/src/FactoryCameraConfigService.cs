/*
 * Serves the factory camera configuration as a GET/POST pair over a JSON file named
 * TableEdgeLengths.txt in the Config data folder, through ServicesIO. Get reads that file,
 * creating it from a default-constructed object the first time, and Post overwrites it with the
 * request's object. Both report failure as Success = false with a message instead of throwing.
 */
using log4net;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceInterface;
using System;

namespace Quadavex.LiveArc.Services
{
    internal class FactoryCameraConfigService : Service
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(FactoryCameraConfigService));

        public FactoryCameraConfigResponse Get(GetFactoryCameraConfig request)
        {
            FactoryCameraConfigResponse response = new FactoryCameraConfigResponse();

            try
            {
                // This default is written only when the file does not exist yet; otherwise the
                // stored JSON is returned and this object is discarded.
                FactoryCameraConfig defaultConfig = new FactoryCameraConfig();
                response.FactoryCameraConfig = ServicesIO.Read<FactoryCameraConfig>("TableEdgeLengths.txt", "Config", defaultConfig);
                    response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ResponseStatus.Message = ex.Message;
                log.Error("Get: " + ex.GetBaseException().Message);
            }

            return response;
        }

        public SaveFactoryCameraConfigResponse Post(SaveFactoryCameraConfig request)
        {
            SaveFactoryCameraConfigResponse response = new SaveFactoryCameraConfigResponse();

            try
            {
                // Replaces the whole file, and Get uses the same file and folder names, so the
                // next Get returns this object.
                ServicesIO.Write<ServiceModels.Models.FactoryCameraConfig>("TableEdgeLengths.txt", "Config", request.FactoryCameraConfig);
                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ResponseStatus.Message = "An excepetion occured while trying to save table edge length data.  \nException Details: " + ex.Message;
                log.Error("An excepetion occured while trying to table edge length data.: " + ex.GetBaseException().Message);
            }

            return response;
        }

    }
}
