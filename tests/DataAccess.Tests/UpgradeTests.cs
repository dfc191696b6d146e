/*
 * Builds a database in its version 1 form and then runs every upgrade step on it, in order: 1 to
 * 2, 2 to 3, 3 to 4, and then the stick seeding. After each step the test asserts names, values,
 * counts and summaries. The de-DE culture and a log4net memory appender are in place for the whole
 * run, and the test ends by requiring that no error was logged.
 */
using System;
using System.Globalization;
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using Quadavex.LiveArc.DataAccess;
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Entities.Mig;
using Quadavex.LiveArc.DataAccess.Entities.Stick;
using Quadavex.LiveArc.DataAccess.Repositories;
using Xunit;

namespace DataAccess.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another and shares one DatabaseFixture
    /// between them, which matters because each test clears that database.
    /// </summary>
    [Collection("Database")]
    public class UpgradeTests
    {
        private readonly DatabaseFixture _db;

        public UpgradeTests(DatabaseFixture db)
        {
            _db = db;
        }

        private static WpsEntity Procedure(string name)
        {
            // Single throws if no procedure or more than one procedure has the name, so a lost
            // rename or a duplicate fails the test at this call.
            return new Repository<WpsEntity>().Query().Single(w => w.WpsName == name);
        }

        /// <summary>
        /// A version 1 database: ten of the eleven first procedures under their version 1 names, with
        /// the two transfer mode columns that version 1 held; one user's test set with a passing
        /// single-layer test on the first of them, and another's test of layers 80, 90 and one
        /// Incomplete on a two-layer procedure.
        /// </summary>
        private void CreateVersion1Database()
        {
            _db.Clear();
            var context = new LiveArcContext(_db.DataFolder);
            // These columns are added with SQL rather than through the entities, so every row
            // inserted below leaves them null.
            context.Database.ExecuteSqlCommand("ALTER TABLE WpsEntities ADD COLUMN TransferMode nvarchar(4000)");
            context.Database.ExecuteSqlCommand("ALTER TABLE WpsEntities ADD COLUMN TransferModeTwo nvarchar(4000)");
            context.DBVersionEntity.Add(new DBVersionEntity { DatabaseVersionNumber = 1 });
            foreach (var name in new[] { "1/8TF-2ST-GS-035(DRAG)", "1/8TF-2ST-GS-035(PUSH)", "1/8LF-2ST-GS-035(DRAG)",
                "1/8BS-1ST-GS-035(PUSH)", "3/16TF-2ST-GS-035(DRAG)", "3/16TF-2ST-GS-035(PUSH)", "3/16LF-2ST-G-035(PUSH)", "3/16TF-2ST-G-045(PUSH)",
                "3/16TF-2ST-FG-052(DRAG)", "3/16LF-2ST-FG-052(DRAG)" })
            {
                // All ten procedures are the same apart from the name: one layer each, target
                // score 70 and one test set required to pass.
                var wps = new WpsEntity { WpsName = name, Fillet = "2F", Groove = "N/A", StringerOrWeave = "Stringer", TargetScore = 70, TestSetRequiredToPass = 1 };
                wps.WpsLayers.Add(new WpsLayerEntity());
                context.WPS.Add(wps);
            }
            // A query on context.WPS goes to the database and does not see entities that are only
            // added, so this save must come before the lookup that follows.
            context.SaveChanges();
            var twoLayers = context.WPS.Single(w => w.WpsName == "3/16TF-2ST-G-045(PUSH)");
            twoLayers.WpsLayers.Add(new WpsLayerEntity());
            var multilayer = new TestEntity { WeldMode = "Weld" };
            multilayer.TestLayers.Add(new TestLayerEntity { PassFailIncomplete = "Pass", TotalScore = 80 });
            multilayer.TestLayers.Add(new TestLayerEntity { PassFailIncomplete = "Pass", TotalScore = 90 });
            // The Incomplete layer has no score set, so it keeps the default TotalScore.
            multilayer.TestLayers.Add(new TestLayerEntity { PassFailIncomplete = "Incomplete" });
            // Each test set has its own user, so each gives its own summary; this is why two
            // summaries are expected after the first step.
            var multilayerSet = new TestSetEntity { TestDate = new DateTime(2019, 1, 3), User = new UserEntity { Username = "welder", PasswordHash = "h" }, Wps = twoLayers };
            multilayerSet.Tests.Add(multilayer);
            context.TestSetEntity.Add(multilayerSet);
            var test = new TestEntity { WeldMode = "Weld" };
            test.TestLayers.Add(new TestLayerEntity { PassFailIncomplete = "Pass", TotalScore = 88 });
            var testSet = new TestSetEntity { TestDate = new DateTime(2019, 1, 2), User = new UserEntity { Username = "student", PasswordHash = "h" },
                Wps = context.WPS.Single(w => w.WpsName == "1/8TF-2ST-GS-035(DRAG)") };
            testSet.Tests.Add(test);
            context.TestSetEntity.Add(testSet);
            context.SaveChanges();
        }

        [DatabaseFact]
        public void EachUpgradeStepFromVersion1LeavesTheDataItNames()
        {
            CreateVersion1Database();
            // On a machine that writes decimals with a comma.
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE, 17.2 is written as "17,2", so any upgrade step that parses or formats
            // numbers with the current culture would give wrong values here.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            var log = new MemoryAppender();
            // Attaches the appender to the log4net repository of the assembly that holds the
            // upgrade steps, so the errors they log are kept for the check at the end.
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(SeedFromVersion1To2).Assembly), log);

            // 1 to 2, in the order of the service that runs it.
            LiveArcContextSeedInitializer.SeedMissingQuadavexAssignments();
            LiveArcContextSeedInitializer.SeedMultipassQuadavexAssignments();
            LiveArcContextSeedInitializer.SeedOutOfPositionQuadavexAssignments();
            SeedFromVersion1To2.Seed();
            LiveArcContextSeedInitializer.SeedSummaryInfo();

            var names = new Repository<WpsEntity>().Query().Select(w => w.WpsName).ToList();
            Assert.Equal(18, names.Count);
            // The Distinct count catches a renamed version 1 procedure that collides with a newly
            // seeded name.
            Assert.Equal(18, names.Distinct().Count());
            Assert.Contains("3/16Lap-2F(D)-FCAWG-1", names);
            Assert.Contains("1/8Lap-2F(P)-GMAWS-1", names);
            Assert.Contains("1/8T-2F(P)-GMAWS-3", names);
            Assert.Contains("1/8Butt-4G(P)-GMAWS-1", names);
            // This is the new name of "1/8TF-2ST-GS-035(DRAG)". Its summary is found below through
            // this row's Id, which shows that the rename kept the row that the test set points to.
            var first = Procedure("1/8T-2F(D)-GMAWS-1");
            Assert.Equal("1/8", first.Thickness);
            Assert.Equal(17.2, first.WpsLayers.Single().Volts.LowValue);
            Assert.All(new Repository<WpsLayerEntity>().Query().ToList(), l => Assert.NotNull(l.StringerOrWeave));
            // Every test layer ends with layer number 1 and mode "Weld", including all three
            // layers of the two-layer test.
            Assert.All(new Repository<TestLayerEntity>().Query().ToList(), layer => Assert.Equal((1, "Weld"), (layer.LayerNumber, layer.WeldMode)));
            var summaries = new Repository<SummaryInfoEntity>().Query().ToList();
            Assert.Equal(2, summaries.Count);
            var summary = summaries.Single(s => s.WpsId == first.Id);
            Assert.Equal(1, summary.NumberOfAttempts);
            Assert.Equal(88, summary.HighScore);
            Assert.True(summary.Passed);
            // "3/16TF-2ST-G-045(PUSH)" is now named "3/16T-2F(P)-GMAW-1". The expected 85 is the
            // mean of the passing layers, (80 + 90) / 2. If the Incomplete layer were counted with
            // a score of zero, the mean would be about 56.7 instead.
            Assert.Equal(85, summaries.Single(s => s.WpsId == Procedure("3/16T-2F(P)-GMAW-1").Id).HighScore);

            SeedFromVersion2To3.Seed();
            Assert.All(new Repository<WpsEntity>().Query().ToList(), w => Assert.True(w.FailWhenArcNotDetected));
            var firstLayer = Procedure("1/8T-2F(D)-GMAWS-1").WpsLayers.Single();
            // Step 2 to 3 replaces the layer values that step 1 to 2 set: the volts low value goes
            // from 17.2 to 16.7.
            Assert.Equal(112, firstLayer.Amps.LowValue);
            Assert.Equal(16.7, firstLayer.Volts.LowValue);

            LiveArcContextSeedInitializer.SeedMultipassGrooveQuadavexAssignments();
            SeedFromVersion3To4.Seed();
            // 21 is the 18 procedures of step 1 to 2 plus 3 more from the groove assignments and
            // step 3 to 4.
            Assert.Equal(21, new Repository<WpsEntity>().Query().Count());
            Assert.All(new Repository<WpsEntity>().Query().ToList(), w => Assert.Equal(0.25, w.PreScorePaddingWidth));
            Assert.Equal("3.0", Procedure("3/8V-3G(P)-GMAWS-3").TestLength);

            LiveArcContextSeedInitializer.SeedStickAssignments();
            // The stick seeding runs twice, and the count of 8 shows that the second run adds no
            // duplicates.
            LiveArcContextSeedInitializer.SeedStickAssignments();
            Assert.Equal(8, new Repository<StickWpsEntity>().Query().Count());

            // Selecting the messages makes a failing check print the logged errors.
            Assert.Empty(log.GetEvents().Where(e => e.Level >= Level.Error).Select(e => e.RenderedMessage));
            CultureInfo.CurrentCulture = culture;
        }
    }
}
