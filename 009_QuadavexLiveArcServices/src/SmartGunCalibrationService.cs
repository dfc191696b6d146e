/*
 * Reads and saves the smart gun calibration as SmartGunCalibration.txt in the Config data folder
 * through ServicesIO. Get supplies an all-zero default, which is written to the file only when the
 * file is missing, and then returns whatever the file holds. Post overwrites the file with the
 * request's calibration. Errors are caught and returned as Success = false with a message.
 */
using log4net;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceInterface;
using System;

namespace Quadavex.LiveArc.Services
{
    internal class SmartGunCalibrationService : Service
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SmartGunCalibrationService));

        public SmartGunCalibrationResponse Get(GetSmartgunCalibration request)
        {
            SmartGunCalibrationResponse response = new SmartGunCalibrationResponse();

            try
            {

                // Every one of the fifteen vectors set here, five each for the left, right and top
                // sets, starts at (0, 0, 0). A newly created file therefore holds explicit zero
                // vectors for all three sets.
                SmartGunCalibration defaultConfig = new SmartGunCalibration()
                {
                    LeftContactTipPosition = new Vector3C(0, 0, 0),
                    LeftTorchAxisVector = new Vector3C(0, 0, 0),
                    LeftLEDVectorForLeftRigidBody = new Vector3C(0, 0, 0),
                    RightLEDVectorForLeftRigidBody = new Vector3C(0, 0, 0),
                    SideVectorForLeftRigidBody = new Vector3C(0, 0, 0),
                    RightContactTipPosition = new Vector3C(0, 0, 0),
                    RightTorchAxisVector = new Vector3C(0, 0, 0),
                    LeftLEDVectorForRightRigidBody = new Vector3C(0, 0, 0),
                    RightLEDVectorForRightRigidBody = new Vector3C(0, 0, 0),
                    SideVectorForRightRigidBody = new Vector3C(0, 0, 0),
                    TopContactTipPosition = new Vector3C(0, 0, 0),
                    TopTorchAxisVector = new Vector3C(0, 0, 0),
                    LeftLEDVectorForTopRigidBody = new Vector3C(0, 0, 0),
                    RightLEDVectorForTopRigidBody = new Vector3C(0, 0, 0),
                    SideVectorForTopRigidBody = new Vector3C(0, 0, 0),
                };
                response.SmartGunCalibration = ServicesIO.Read<SmartGunCalibration>("SmartGunCalibration.txt", "Config", defaultConfig);
                response.Success = true;
                
            }
            catch (Exception ex)
            {
                response.Success = false;
                // The client gets the outer exception's message while the log records the
                // innermost one. The two differ only when the exception wraps another.
                response.ResponseStatus.Message = ex.Message;
                log.Error("Get: " + ex.GetBaseException().Message);
            }

            return response;
        }


        public SaveSmartgunCalibrationResponse Post(SaveSmartgunCalibration request)
        {
            SaveSmartgunCalibrationResponse response = new SaveSmartgunCalibrationResponse();

            try
            {
                // Replaces the entire file, so every vector that Get returns afterwards comes from
                // this request object.
                ServicesIO.Write<SmartGunCalibration>("SmartGunCalibration.txt", "Config", request.SmartgunCalibration);
                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ResponseStatus.Message = "An excepetion occured while trying to save smartgun calibration data.  \nException Details: " + ex.Message;
                log.Error("An excepetion occured while trying to save smartgun calibration data.: " + ex.GetBaseException().Message);
            }

            return response;
        }

    }
}
