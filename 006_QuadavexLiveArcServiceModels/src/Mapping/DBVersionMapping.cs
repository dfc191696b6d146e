/*
 * Converts between the database-version entity and its service model. One direction builds a new
 * response through ServiceStack's TranslateTo property copy. The other writes into an entity that
 * the caller supplies.
 */
using Quadavex.LiveArc.DataAccess.Entities;
using ServiceStack.Common;

namespace Quadavex.LiveArc.ServiceModels.Mapping
{
    public static class DBVersionMapping
    {
        public static DBVersionResponse MapToDBVersionResponse(this DBVersionEntity dbVersionEntity)
        {
            var response = new DBVersionResponse();
            response.DBVersion = dbVersionEntity.TranslateTo<DBVersion>();
            return response;
        }

        /// <summary>
        /// Only DatabaseVersionNumber is written; the passed entity is changed in place and
        /// returned, so its other fields keep their values.
        /// </summary>
        public static DBVersionEntity MapToDBVersionEntity(this DBVersion dbVersion, DBVersionEntity dbVersionEntity)
        {
            dbVersionEntity.DatabaseVersionNumber = dbVersion.DatabaseVersionNumber;

            return dbVersionEntity;
        }
    }
}
