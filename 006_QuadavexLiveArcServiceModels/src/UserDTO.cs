/*
 * Defines the account messages built around User: updating one's own profile, marking profile
 * messages as seen, an instructor updating a student's profile, and registration. Passwords travel
 * only as hashes. UpdateProfile and InstructorUpdateStudentProfile both reply with
 * UpdateProfileResponse, which returns a User. UpdateProfileMessage replies with
 * UpdateProfileMessagesResponse, and Registration replies with RegistrationResponse, which holds
 * only a flag and a status.
 */
using ServiceStack.ServiceHost;
using ServiceStack.ServiceModel;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class UpdateProfileResponse : IHasResponseStatus
    {
        public UpdateProfileResponse()
        {
            ResponseStatus = new ResponseStatus();
            this.User = new User();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public User User { get; set; }
    }

    public class UpdateProfileMessagesResponse : IHasResponseStatus
    {
        public UpdateProfileMessagesResponse()
        {
            ResponseStatus = new ResponseStatus();
            this.User = new User();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public User User { get; set; }
    }

    /// <summary>
    /// The constructor creates an empty User so the request can be filled in field by field;
    /// ExstingPasswordHash and NewPasswordHash stay null unless set.
    /// </summary>
    public class UpdateProfile : IReturn<UpdateProfileResponse>
    {
        public UpdateProfile()
        {
            this.User = new User();
        }

        public User User { get; set; }
        public string ExstingPasswordHash { get; set; }
        public string NewPasswordHash { get; set; }
    }

    /// <summary>
    /// Identifies the user by UserId alone and sets four seen flags, each false unless assigned.
    /// </summary>
    public class UpdateProfileMessage : IReturn<UpdateProfileMessagesResponse>
    {
        public int UserId { get; set; }
        public bool HasSeenSmartGunMessage { get; set; }
        public bool HasSeenSmartGunNavMessage { get; set; }
        public bool HasSeenSmartStingerGuideMessage { get; set; }
        public bool HasSeenSmartStingerNavMessage { get; set; }
    }

    /// <summary>
    /// Unlike UpdateProfile it carries no existing-password hash, only the student's User and a new
    /// hash.
    /// </summary>
    public class InstructorUpdateStudentProfile : IReturn<UpdateProfileResponse>
    {
        public InstructorUpdateStudentProfile()
        {
            this.User = new User();
        }

        public User User { get; set; }
        public string NewPasswordHash { get; set; }
    }

    public class Registration : IReturn<RegistrationResponse>
    {
        public Registration()
        {
            this.User = new User();
        }
        public User User { get; set; }
        public string PasswordHash { get; set; }
    }

    public class RegistrationResponse : IHasResponseStatus
    {
        public RegistrationResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }  
}
