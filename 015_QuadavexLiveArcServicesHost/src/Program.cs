using System;
using System.Configuration;
using System.Threading;
using Quadavex.LiveArc.Services;
using ServiceStack.WebHost.Endpoints;

namespace Quadavex.LiveArc.ServicesHost
{
    /// <summary>
    /// Serves the LiveArc services on http://127.0.0.1:{Port}/ until the process is stopped.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var url = "http://127.0.0.1:" + ConfigurationManager.AppSettings["Port"] + "/";
            new AppHostHttpListenerBase("LiveArc Services", typeof(WpsService).Assembly).Start(url);
            Console.WriteLine("LiveArc services listening on " + url);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
