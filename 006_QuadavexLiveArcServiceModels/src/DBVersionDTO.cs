/*
 * Defines messages for reading and saving the stored database version number and for asking the
 * server to initialize the database. DBVersion wraps a single integer, and GetDBVersion and
 * SaveDBVersion both declare DBVersionResponse as their reply. InitializeDatabaseRequest passes
 * the version held in the application settings, and its response reports the version found in the
 * database along with a success flag.
 */
using System.ComponentModel;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceModel;
using ServiceStack.ServiceInterface.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    [Description("DBVersion Service")]
    [Route("/DBVersion")]
    public class DBVersion
    {
        public int DatabaseVersionNumber { get; set; }
    }

    [Route("/GetDBVersion")]
    public class GetDBVersion : IReturn<DBVersionResponse>
    { }

    [Route("/SaveDBVersion")]
    public class SaveDBVersion : IReturn<DBVersionResponse>
    {
        public DBVersion DBVersion { get; set; }
    }

    public class DBVersionResponse : IHasResponseStatus
    {
        /// <summary>
        /// Starts with an empty DBVersion, whose number reads 0 until a handler sets it.
        /// </summary>
        public DBVersionResponse()
        {
           ResponseStatus = new ResponseStatus();
           this.DBVersion = new DBVersion();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public DBVersion DBVersion { get; set; }
    }

    public class SaveDBVersionResponse : IHasResponseStatus
    {
        public SaveDBVersionResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }

    /// <summary>
    /// Carries no Route attribute, unlike the get and save messages above.
    /// </summary>
    public class InitializeDatabaseRequest : IReturn<InitializeDatabaseResponse>
    {
        public int DBVersionFromApplicationSettings { get; set; }
    }

    public class InitializeDatabaseResponse : IHasResponseStatus
    {
        public InitializeDatabaseResponse()
        {
            ResponseStatus = new ResponseStatus();
        }

        public int CurrentDatabaseVersionInDB { get; set; }
        public bool Success { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
    }
}
