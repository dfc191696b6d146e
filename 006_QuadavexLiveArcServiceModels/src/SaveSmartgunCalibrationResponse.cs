/*
 * Reply to SaveSmartgunCalibration, with a Success flag and a ResponseStatus created in the
 * constructor.
 */
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class SaveSmartgunCalibrationResponse : IHasResponseStatus
    {
        public SaveSmartgunCalibrationResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
