/*
 * Reply DTO for the WPS delete call: a success flag, a ServiceStack ResponseStatus and a list of
 * layer ids, each serialized under the DataContract name given.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    [DataContract(Name = "DeleteWpsResponse")]
    public class DeleteWpsResponse : IHasResponseStatus
    {
        /// <summary>
        /// Both reference members start non-null, so callers can add layer ids or read the status
        /// without a null check.
        /// </summary>
        public DeleteWpsResponse()
        {
            ResponseStatus = new ResponseStatus();
            LayerIdsToDelete = new List<int>();
        }

        [DataMember(Name = "Success")]
        public bool Success { get; set; }

        [DataMember(Name = "ResponseStatus")]
        public ResponseStatus ResponseStatus { get; set; }

        [DataMember(Name = "LayerIdsToDelete")]
        public List<int> LayerIdsToDelete { get; set; }
    }
}
