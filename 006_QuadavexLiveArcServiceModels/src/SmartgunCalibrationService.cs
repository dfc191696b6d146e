/*
 * Request pair for reading and storing smartgun calibration. The get request has no fields and
 * returns SmartGunCalibrationResponse. The save request carries a SmartGunCalibration object and
 * returns SaveSmartgunCalibrationResponse.
 */
using ServiceStack.ServiceHost;
using Quadavex.LiveArc.ServiceModels.Models;
using System.ComponentModel;

namespace Quadavex.LiveArc.ServiceModels
{
    [Description("Get smartgun calibration data")]
    [Route("/GetSmartgunCalibration")]
    public class GetSmartgunCalibration : IReturn<SmartGunCalibrationResponse>
    {
    }

    [Description("Save smartgun calibration data")]
    [Route("/SaveSmartgunCalibration")]
    public class SaveSmartgunCalibration : IReturn<SaveSmartgunCalibrationResponse>
    {
        public SmartGunCalibration SmartgunCalibration { get; set; }
    }
}
