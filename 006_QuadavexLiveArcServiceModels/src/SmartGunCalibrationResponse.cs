using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    /// <summary>
    /// SmartGun calibration response.
    /// </summary>
    public class SmartGunCalibrationResponse : IHasResponseStatus
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SmartGunCalibrationResponse" /> class.
        /// </summary>
        public SmartGunCalibrationResponse()
        {
            // Both nested objects are created so a reply built without data still serializes empty
            // objects rather than null.
            ResponseStatus = new ResponseStatus();
            SmartGunCalibration = new SmartGunCalibration();
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="SmartGunCalibrationResponse" /> is success.
        /// </summary>
        /// <value>
        ///   <c>true</c> if success; otherwise, <c>false</c>.
        /// </value>
        public bool Success { get; set; }

        /// <summary>
        /// Gets or sets the response status.
        /// </summary>
        /// <value>
        /// The response status.
        /// </value>
        public ResponseStatus ResponseStatus { get; set; }

        /// <summary>
        /// Gets or sets the SmartGun calibration.
        /// </summary>
        /// <value>
        /// SmartGun calibration.
        /// </value>
        public SmartGunCalibration SmartGunCalibration { get; set; }
    }
}
