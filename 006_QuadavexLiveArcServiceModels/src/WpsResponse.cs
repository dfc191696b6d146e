/*
 * Reply DTO wrapping one Wps; the constructor creates both the Wps and the ResponseStatus, so
 * neither starts null.
 */
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    public class WpsResponse : IHasResponseStatus
    {
        public WpsResponse()
        {
            ResponseStatus = new ResponseStatus();
            Wps = new Wps();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public Wps Wps { get; set; }
    }
}
