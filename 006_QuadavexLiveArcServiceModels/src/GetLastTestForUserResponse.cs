/*
 * Response for GetLastTestForUser, shaped like the stick variant but carrying a Test. The padding
 * values are in millimetres, and ResponseStatus is created in the constructor.
 */
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class GetLastTestForUserResponse : IHasResponseStatus
    {
        public GetLastTestForUserResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }

        public Test Test { get; set; }

        public double PreScorePaddingValueAsMM { get; set; }

        public double PostScorePaddingValueAsMM { get; set; }
    }
}
