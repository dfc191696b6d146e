/*
 * Checks, on the shared fixture's temporary database, that first use created the file, the
 * migration history and every entity table. It also checks that a saved row survives running
 * initialization again, as a later start would.
 */
using System.IO;
using System.Linq;
using Quadavex.LiveArc.DataAccess;
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Repositories;
using Xunit;

namespace DataAccess.Tests
{
    [Collection("Database")]
    public class DatabaseTests
    {
        private readonly DatabaseFixture _db;

        public DatabaseTests(DatabaseFixture db)
        {
            _db = db;
        }

        [DatabaseFact]
        public void FirstUseCreatesTheDatabaseAndALaterStartKeepsIt()
        {
            // The fixture looked for the file before its first Repository use, so the file
            // existing now proves that use created it.
            Assert.False(_db.ExistedBeforeFirstUse);
            Assert.True(File.Exists(_db.DatabaseFile));
            var context = new LiveArcContext(_db.DataFolder);
            var tables = context.Database.SqlQuery<string>("SELECT name FROM sqlite_master WHERE type = 'table'").ToList();
            Assert.Contains("__MigrationHistory", tables);
            Assert.All(new[] { "DBVersionEntities", "Students", "UserEntities", "UserStickPreferencesEntities", "RoleEntities", "WpsEntities", "WpsLayerEntities",
                "TestSetEntities", "TestEntities", "TestLayerEntities", "SummaryInfoEntities", "StickWpsEntities", "StickWpsLayerEntities",
                "StickSummaryInfoEntities", "StickTestSetEntities", "StickTestEntities", "StickTestLayerEntities" }, t => Assert.Contains(t, tables));

            var students = new Repository<Student>();
            students.Add(new Student { FirstName = "kept" });
            students.SaveChanges();
            // A later start runs the migration again on the database it finds.
            new LiveArcContext(_db.DataFolder).Database.Initialize(true);
            // The row is read through a new Repository, not the one that saved it, so it is found
            // in the database that re-initialization kept.
            Assert.Contains("kept", new Repository<Student>().Query().Select(s => s.FirstName).ToList());
        }
    }
}
