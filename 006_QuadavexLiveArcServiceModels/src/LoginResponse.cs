/*
 * Login reply whose constructor pre-builds both ResponseStatus and an empty User. User is
 * therefore non-null even when Success is false.
 */
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class LoginResponse : IHasResponseStatus
    {
        public LoginResponse()
        {
            ResponseStatus = new ResponseStatus();
            User = new User();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public User User { get; set; } 
    }
}
