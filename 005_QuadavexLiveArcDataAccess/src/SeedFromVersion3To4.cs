/*
 * Sets PreScorePaddingWidth and PostScorePaddingWidth to 0.25 and TestLength to 3.0 on every
 * WpsEntities row selected by the query. It builds the data directory from the AppDataFolderName
 * setting under the local application data folder and opens a context there. It then finds
 * candidate rows through a repository and issues three raw UPDATE statements per row, keyed by Id.
 */
using System;
using System.Linq;
using log4net;
using System.Data.Entity;
using System.Configuration;
using System.ComponentModel.DataAnnotations;
using System.IO;
using Quadavex.LiveArc.DataAccess.Entities.Mig;
using Quadavex.LiveArc.DataAccess.Repositories;

namespace Quadavex.LiveArc.DataAccess
{
    public static class SeedFromVersion3To4
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(SeedFromVersion2To3));

        public static void Seed()
        {
            try
            {
                string appDataFolderName = ConfigurationManager.AppSettings["AppDataFolderName"];
                string appDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), appDataFolderName);
                LiveArcContext context = new LiveArcContext(appDirectory);

                Repository<WpsEntity> repo = new Repository<WpsEntity>(true);
                // Rows qualify when AuthorizedBy is null or empty and ParentId is zero.
                IQueryable<WpsEntity> wpss = repo.Query().Where(w => string.IsNullOrEmpty(w.AuthorizedBy) && w.ParentId == 0);

                foreach (var w in wpss)
                {
                    context.Database.ExecuteSqlCommand("UPDATE WpsEntities SET PreScorePaddingWidth='0.25' WHERE Id=" + w.Id);
                    context.Database.ExecuteSqlCommand("UPDATE WpsEntities SET PostScorePaddingWidth='0.25' WHERE Id=" + w.Id);
                    context.Database.ExecuteSqlCommand("UPDATE WpsEntities SET TestLength='3.0' WHERE Id=" + w.Id);
                }
            }
            catch (Exception)
            {
                // The rethrow keeps the original stack trace; the catch adds no handling.
                throw;
            }
        }

    }
}
