using log4net;
using ServiceStack.ServiceInterface;

namespace Quadavex.LiveArc.Services {
    /// <summary>
    /// Serves wire-feed WPS records and their test sets, tests and layers.
    /// </summary>
    public class WpsService : Service {
        private static readonly ILog Log = LogManager.GetLogger(typeof(WpsService));
    }
}
