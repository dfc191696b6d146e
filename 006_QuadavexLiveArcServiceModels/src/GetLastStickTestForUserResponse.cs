/*
 * Response for GetLastStickTestForUser: the stick test plus two padding values in millimetres.
 * Success and a constructor-built ResponseStatus are included, and Test stays null until a handler
 * assigns it.
 */
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class GetLastStickTestForUserResponse : IHasResponseStatus
    {
        public GetLastStickTestForUserResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }

        public StickTest Test { get; set; }

        public double PreScorePaddingValueAsMM { get; set; }

        public double PostScorePaddingValueAsMM { get; set; }
    }
}
