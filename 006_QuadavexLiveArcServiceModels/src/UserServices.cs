/*
 * Request types for reading, deleting and last-test lookups of users. Four requests declare
 * routes. GetUserByStickTestLayerId, GetLastTestForUser and GetLastStickTestForUser declare none.
 * The lookups by id, test layer id and stick test layer id all return UserResponse, whose Users
 * list holds any matches.
 */
using ServiceStack.ServiceHost;

namespace Quadavex.LiveArc.ServiceModels
{
    [Route("/GetUsers")]
    public class GetUsers : IReturn<UserResponse>
    {
        public bool IncludeTestSets { get; set; }
    }

    [Route("/GetUserById")]
    public class GetUserById : IReturn<UserResponse>
    {
        public int Id { get; set; }
    }

    [Route("/GetUserByTestLayerId")]
    public class GetUserByTestLayerId : IReturn<UserResponse>
    {
        public int TestLayerId { get; set; }
    }

    public class GetUserByStickTestLayerId : IReturn<UserResponse>
    {
        public int StickTestLayerId { get; set; }
    }

    [Route("/DeleteUsers")]
    public class DeleteUsers : IReturn<DeleteUserResponse>
    {
        public DeleteUsers()
        {
            // Starts as an empty list, so a request with no ids sent has zero entries rather than
            // null.
            UserIds = new System.Collections.Generic.List<int>();
        }
        public System.Collections.Generic.List<int> UserIds { get; set; }
    }

    public class GetLastTestForUser : IReturn<GetLastTestForUserResponse>
    {
        public int UserId { get; set; }
        /// <summary>
        /// The last-test lookups are scoped by user and by the parent WPS id.
        /// </summary>
        public int WpsParentId { get; set; }
    }

    public class GetLastStickTestForUser : IReturn<GetLastStickTestForUserResponse>
    {
        public int UserId { get; set; }
        public int WpsParentId { get; set; }
    }
}
