/*
 * Reads and stores the database version record through a Repository of DBVersionEntity, mapping
 * between entity and service models with DBVersionMapping. The table is treated as a single row:
 * GET takes the first one, and POST updates the first one or creates it when none exists. Both
 * handlers catch every exception into Success false with a message, and log the innermost cause.
 */
using System.Linq;
using log4net;
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Repositories;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Mapping;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface;


namespace Quadavex.LiveArc.Services {
    internal class DBVersionService : Service {
        private static readonly ILog log = LogManager.GetLogger(typeof(DBVersionService));

        /// <summary>
        /// Get the database version no.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public DBVersionResponse Get(GetDBVersion request) {
            var response = new DBVersionResponse();
            try {
                var repo = new Repository<DBVersionEntity>();
                // First throws on an empty table, so a database with no version row yields Success
                // false and the exception message rather than a default version.
                var dbVersionEntity = repo.Query().First();

                // The mapped object replaces the response created above, so Success has to be set
                // after this line to reach the caller.
                response = DBVersionMapping.MapToDBVersionResponse(dbVersionEntity);
                response.Success = true;
            }
            catch (System.Exception ex) {
                response.Success = false;
                response.ResponseStatus.Message = ex.Message;
                log.Error("Get: " + ex.GetBaseException().Message);
            }

            return response;
        }

        /// <summary>
        /// Save the database version no.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public SaveDBVersionResponse Post(SaveDBVersion request) {
            var response = new SaveDBVersionResponse();
            try {
                var repo = new Repository<DBVersionEntity>();
                // FirstOrDefault, unlike the read path, lets an empty table fall through to
                // creating the row.
                var dbVersionEntity = repo.Query().FirstOrDefault();
                if (dbVersionEntity == null) {
                    // A new row starts at version 0 before the request's values are mapped onto
                    // it.
                    dbVersionEntity = new DBVersionEntity {DatabaseVersionNumber = 0};
                    dbVersionEntity = DBVersionMapping.MapToDBVersionEntity(request.DBVersion, dbVersionEntity);
                    repo.Add(dbVersionEntity);
                }
                else {
                    dbVersionEntity = DBVersionMapping.MapToDBVersionEntity(request.DBVersion, dbVersionEntity);
                    repo.Update(dbVersionEntity);
                }
                // A single SaveChanges commits whichever of Add or Update ran above.
                repo.SaveChanges();
                response.Success = true;
            }
            catch (System.Exception ex) {
                response.Success = false;
                response.ResponseStatus.Message = "An excepetion occured while trying to save table normal offset data.  \nException Details: " + ex.Message;
                log.Error("An excepetion occured while trying to table normal offset data.: " + ex.GetBaseException().Message);
            }

            return response;
        }
    }
}
