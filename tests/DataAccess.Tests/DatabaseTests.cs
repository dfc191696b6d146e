using System;
using System.IO;
using System.Linq;
using Quadavex.LiveArc.DataAccess;
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Entities.Mig;
using Quadavex.LiveArc.DataAccess.Entities.Stick;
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
            Assert.Contains("kept", new Repository<Student>().Query().Select(s => s.FirstName).ToList());
        }
        [DatabaseFact]
        public void SeedDataGivesTheVersionRowAndTheStandardProcedures()
        {
            _db.Clear();

            LiveArcContextSeedInitializer.SeedData(5);

            Assert.Equal(5, new Repository<DBVersionEntity>().Query().Single().DatabaseVersionNumber);
            var procedures = new Repository<WpsEntity>().Query().ToList();
            Assert.Equal(21, procedures.Count);
            Assert.Equal(4, procedures.Single(w => w.WpsName == "3/8V-1G(P)-GMAWS-4").WpsLayers.Count);
            Assert.Equal(8, new Repository<StickWpsEntity>().Query().Count());
        }

        [DatabaseFact]
        public void RepositoryAddsFindsQueriesUpdatesAndDeletes()
        {
            var summaries = new Repository<SummaryInfoEntity>();
            var summary = new SummaryInfoEntity { UserId = 77, WpsId = 3, HighScore = 81, LastTestDate = new DateTime(2020, 5, 6, 7, 8, 9) };
            summaries.Add(summary);
            summaries.SaveChanges();

            var found = new Repository<SummaryInfoEntity>().Find(summary.Id);
            Assert.Equal(81, found.HighScore);
            Assert.Equal(new DateTime(2020, 5, 6, 7, 8, 9), found.LastTestDate);

            var updater = new Repository<SummaryInfoEntity>();
            var queried = updater.Query().Single(s => s.UserId == 77);
            queried.Passed = true;
            updater.Update(queried);
            updater.SaveChanges();
            Assert.True(new Repository<SummaryInfoEntity>().Single(s => s.UserId == 77).Passed);

            var deleter = new Repository<SummaryInfoEntity>();
            deleter.Delete(summary.Id);
            deleter.SaveChanges();
            Assert.False(new Repository<SummaryInfoEntity>().Query().Any(s => s.UserId == 77));
        }
    }
}
