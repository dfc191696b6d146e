/*
 * Reply to UpdateUserStickPreferences, with Success and a ResponseStatus created in the
 * constructor.
 */
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class UpdateUserStickPreferencesResponse : IHasResponseStatus
    {
        public UpdateUserStickPreferencesResponse()
        {
            ResponseStatus = new ResponseStatus();
        } 

        public ResponseStatus ResponseStatus { get; set; }

        public bool Success { get; set; }
    }
}
