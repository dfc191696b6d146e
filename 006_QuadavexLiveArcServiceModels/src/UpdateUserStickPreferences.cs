/*
 * Request that binds UserId from the route path and carries the new preference values in
 * UserStickPreferences.
 */
using ServiceStack.ServiceHost;

namespace Quadavex.LiveArc.ServiceModels
{
    [Route("/UpdateUserStickPreferences/{UserId}")]
    public class UpdateUserStickPreferences : IReturn<UpdateUserStickPreferencesResponse>
    {
        public int UserId { get; set; }
        public UserStickPreferences UserStickPreferences { get; set; }
    }
}
