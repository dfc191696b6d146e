/*
 * Defines the message by which an instructor resets a student's password, and the reply that
 * reports success and a ResponseStatus. The request sends the instructor's username and password
 * hash together with the student's username and new password hash. No field on it holds a
 * plain-text password.
 */
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    /// <summary>
    /// ServiceStack service for Reset Password.
    /// </summary>
    public class ResetPassword : IReturn<ResetPasswordResponse>
    {
        public string InstructorUsername { get; set; }
        public string InstructorPasswordHash { get; set; }

        public string StudentUsername { get; set; }
        public string StudentNewPasswordHash { get; set; }

    }

    public class ResetPasswordResponse : IHasResponseStatus
    {
        public ResetPasswordResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

}
