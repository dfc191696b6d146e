/*
 * Serves the dimensions of the torch axis calibration tool, stored as
 * TorchAxisCalibrationToolDimensions.txt in the Config data folder through ServicesIO. Get returns
 * the saved dimensions, first writing built-in defaults when the file does not exist. Post
 * replaces the file with the request's dimensions. Both methods catch every exception and report
 * it through Success = false and a message.
 */
using log4net;
using Quadavex.LiveArc.ServiceModels;
using ServiceStack.ServiceInterface;
using System;

namespace Quadavex.LiveArc.Services
{
    internal class TorchAxisCalibrationToolDimensionsService : Service
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(TorchAxisCalibrationToolDimensionsService));

        public TorchAxisCalibrationToolDimensionsResponse Get(GetTorchAxisCalibrationToolDimensions request)
        {
            TorchAxisCalibrationToolDimensionsResponse response = new TorchAxisCalibrationToolDimensionsResponse();

            try
            {
                // The defaults, 10.7 between marker and tip and 119.0 between markers, apply only
                // while no file exists. An existing file or a later Post overrides them.
                TorchAxisCalibrationToolDimensions defaultDims = new TorchAxisCalibrationToolDimensions()
                {
                    DistanceBetweenMarkerAndTip = 10.7,
                    DistanceBetweenMarkers = 119.0
                };
                response.TorchAxisCalibrationToolDimensions = ServicesIO.Read<TorchAxisCalibrationToolDimensions>("TorchAxisCalibrationToolDimensions.txt", "Config", defaultDims);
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


        public SaveTorchAxisCalibrationToolDimensionsResponse Post(SaveTorchAxisCalibrationToolDimensions request)
        {
            SaveTorchAxisCalibrationToolDimensionsResponse response = new SaveTorchAxisCalibrationToolDimensionsResponse();

            try
            {
                ServicesIO.Write<ServiceModels.TorchAxisCalibrationToolDimensions>("TorchAxisCalibrationToolDimensions.txt", "Config", request.TorchAxisCalibrationToolDimensions);
                // Set only after Write returns, so any I/O or serialization failure skips it and
                // lands in the catch.
                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                // The client message names the failed save and appends the outer exception's
                // message; the log gets the innermost message.
                response.ResponseStatus.Message = "An excepetion occured while trying to save torch axis dimensions data.  \nException Details: " + ex.Message;
                log.Error("An excepetion occured while trying to save torch axis dimensions data.: " + ex.GetBaseException().Message);
            }

            return response;
        }

    }
}
