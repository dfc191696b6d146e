/*
 * Two login requests that both return LoginResponse. One binds PasswordHash from the URL path with
 * Username supplied separately. The other carries only a Username.
 */
using System.ComponentModel;
using ServiceStack.ServiceHost;

namespace Quadavex.LiveArc.ServiceModels
{

    [Description("Login Service")]
    [Route("/Login/UserLogin/{PasswordHash}")]
    public class Login : IReturn<LoginResponse>
    {
        public string Username { get; set; }
        public string PasswordHash { get; set; }
    }

    [Route("/InstructorLoginAsStudent/{Username}")]
    public class InstructorLoginAsStudent : IReturn<LoginResponse>
    {
        public string Username { get; set; }
    }

}
