/*
 * Response types for user queries and user deletion. UserResponse and DeleteUserResponse build all
 * their lists in their constructors. UserTestsResponse leaves TestSets null until set. Every type
 * carries Success and a ResponseStatus.
 */
using System.Collections.Generic;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class UserResponse : IHasResponseStatus
    {
        public UserResponse()
        {
            ResponseStatus = new ResponseStatus();
            Users = new List<User>();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public List<User> Users { get; set; } 
    }

    public class UserTestsResponse : IHasResponseStatus
    {
        public UserTestsResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        /// <summary>
        /// Not initialised by the constructor, so it is null unless a handler assigns it.
        /// </summary>
        public System.Collections.Generic.IList<TestSet> TestSets { get; set; } 
    }

    public class DeleteUserResponse : IHasResponseStatus
    {
        public DeleteUserResponse()
        {
            // Deletion reports the ids of the removed test layers and stick test layers in two
            // separate lists. The lists start empty, so a delete with nothing removed returns
            // empty lists rather than null.
            LayerIds = new List<int>();
            StickLayerIds = new List<int>();
            ResponseStatus = new ResponseStatus();
        }

        public List<int> LayerIds { get; set; }
        public List<int> StickLayerIds { get; set; }
        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
