/*
 * Reads and saves a single calibration record kept in the file SmartStingerCalibration.txt under
 * Config. Get and Post use the same file name and folder, so a saved calibration is what later
 * reads load. Each action catches every exception and reports it through Success and
 * ResponseStatus rather than throwing. The client receives the outer exception message, while the
 * log gets the innermost one.
 */
using ServiceStack.Common.Web;
using ServiceStack.ServiceInterface;
using System;
using log4net;
using System.Data.Entity;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using Quadavex.LiveArc.ServiceModels.Stick;


namespace Quadavex.LiveArc.Services.Stick
{
    class SmartStingerCalibrationService : Service
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SmartStingerCalibrationService)); 

        public SmartStingerCalibrationResponse Get(GetSmartStingerCalibration request)
        {
            SmartStingerCalibrationResponse response = new SmartStingerCalibrationResponse();

            try
            {
                // The default handed to ServicesIO.Read has all four sides (A to D) filled with
                // fresh side calibrations, so none of the sides starts out null.
                SmartStingerCalibration baseSmartStingerCalibration = new SmartStingerCalibration()
                {
                    SideACalibration = new SmartStingerSideCalibration(),
                    SideBCalibration = new SmartStingerSideCalibration(),
                    SideCCalibration = new SmartStingerSideCalibration(),
                    SideDCalibration = new SmartStingerSideCalibration()
                };

                response.SmartStingerCalibration = ServicesIO.Read<SmartStingerCalibration>("SmartStingerCalibration.txt", "Config", baseSmartStingerCalibration);

                // A null result from Read is replaced with the default, so a successful response
                // never carries a null calibration.
                response.SmartStingerCalibration = response.SmartStingerCalibration == null ? baseSmartStingerCalibration : response.SmartStingerCalibration;

                response.Success = true;

            }
            catch (Exception e)
            {
                response.Success = false;
                // Success is set to false before this line, so the failure flag is already in
                // place if this line throws.
                response.ResponseStatus.Message = e.Message;
                log.Error("Get: " + e.GetBaseException().Message);
            }
            return response;
        }

        public SaveSmartStingerCalibrationResponse Post(SaveSmartStingerCalibration request)
        {
            SaveSmartStingerCalibrationResponse response = new SaveSmartStingerCalibrationResponse();
            try
            {
                // The request's calibration is passed to Write as given, with no check or merge
                // against what is stored.
                ServicesIO.Write<SmartStingerCalibration>("SmartStingerCalibration.txt", "Config", request.SmartStingerCalibration);

                response.Success = true;
            }
            catch (Exception e)
            {
                response.Success = false;
                response.ResponseStatus.Message = "An excepetion occured while trying to save smartStinger calibration data.  \nException Details: " + e.Message;
                log.Error("An excepetion occured while trying to save smartStinger calibration data.: " + e.GetBaseException().Message);
            }
            return response;
        }

    }
}
