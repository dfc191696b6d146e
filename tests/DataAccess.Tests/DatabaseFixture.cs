using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using Quadavex.LiveArc.DataAccess;
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Repositories;
using Xunit;

namespace DataAccess.Tests
{
    /// <summary>
    /// Points the local application data folder at a temporary folder that the tests own (so the
    /// App.config's AppDataFolderName lies under it), and makes the first use of the database
    /// there, as the program's first request does. The process keeps one database, so the
    /// tests that use it run one at a time.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "LiveArcDataAccessTests-" + Guid.NewGuid().ToString("N"));
        public readonly string DataFolder;
        public readonly string DatabaseFile;
        public readonly bool ExistedBeforeFirstUse;

        public DatabaseFixture()
        {
            // GetFolderPath gives an empty path for a folder that does not exist.
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
            DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ConfigurationManager.AppSettings["AppDataFolderName"]);
            DatabaseFile = Path.Combine(DataFolder, "Quadavex.LiveArc.Database.sdf");
            ExistedBeforeFirstUse = File.Exists(DatabaseFile);
            if (DatabaseFactAttribute.SqliteLoadError == null)
                new Repository<DBVersionEntity>();
        }

        /// <summary>
        /// Empties every table, dependents first.
        /// </summary>
        public void Clear()
        {
            var context = new LiveArcContext(DataFolder);
            foreach (var table in new[] { "TestLayerEntities", "TestEntities", "TestSetEntities", "SummaryInfoEntities", "WpsLayerEntities", "WpsEntities",
                "StickTestLayerEntities", "StickTestEntities", "StickTestSetEntities", "StickSummaryInfoEntities", "StickWpsLayerEntities", "StickWpsEntities",
                "RoleEntities", "UserEntities", "UserStickPreferencesEntities", "Students", "DBVersionEntities" })
                context.Database.ExecuteSqlCommand("DELETE FROM " + table);
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            Directory.Delete(Root, true);
        }
    }

    [CollectionDefinition("Database")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture>
    {
    }
}
