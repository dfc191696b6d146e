/*
 * Drives the database upgrade chain through the shared services host. It lowers the stored version
 * to 3 and checks that initialisation leaves it there. It then runs the 1→2 through 4→5
 * validate-and-seed steps, checking the stored version and the procedure count after them. The
 * chain ends back at version 5, the version the HostFixture initialised for the other tests of the
 * collection.
 */
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Stick;
using Xunit;

namespace Services.Tests
{
    [Collection("Host")]
    public class DatabaseTests
    {
        private readonly HostFixture _host;

        public DatabaseTests(HostFixture host)
        {
            _host = host;
        }

        private int Version()
        {
            return _host.Get<DBVersionResponse>(new GetDBVersion()).DBVersion.DatabaseVersionNumber;
        }

        [DatabaseFact]
        public void TheUpgradeChainRaisesTheStoredVersionOneStepAtATime()
        {
            // The fixture's initialisation with version 5 is expected to have left 5 stored.
            Assert.Equal(5, Version());
            // The procedure count is taken before the downgrade so that the rerun steps can be
            // checked not to add duplicates.
            var procedures = _host.Get<WpsSummaryResponse>(new GetWpsSummariesForAssignmentManagement()).WpsSummaries.Count;
            // Storing 3 directly stands for a database left part-way through the chain.
            Assert.True(_host.Post<SaveDBVersionResponse>(new SaveDBVersion { DBVersion = new DBVersion { DatabaseVersionNumber = 3 } }).Success);
            // A database that holds a version is not seeded again.
            Assert.Equal(3, _host.Get<InitializeDatabaseResponse>(new InitializeDatabaseRequest { DBVersionFromApplicationSettings = 5 }).CurrentDatabaseVersionInDB);

            // Each step is given 5 as the settings version, yet the stored version only rises to
            // the step's own end: the 1→2 and 2→3 steps leave it at 3, and from 3→4 on each step
            // raises it by one.
            Assert.True(_host.Get<ValidateAndSeedDatabase_1_To_2_Response>(new ValidateAndSeedDatabase_1_To_2 { DatabaseVersionNumber = 5 }).Success);
            Assert.True(_host.Get<ValidateAndSeedDatabase_2_To_3_Response>(new ValidateAndSeedDatabase_2_To_3 { DatabaseVersionNumber = 5 }).Success);
            Assert.Equal(3, Version());
            Assert.True(_host.Get<ValidateAndSeedDatabase_3_To_4_Response>(new ValidateAndSeedDatabase_3_To_4 { DatabaseVersionNumber = 5 }).Success);
            Assert.Equal(4, Version());
            Assert.True(_host.Get<ValidateAndSeedDatabase_4_To_5_Response>(new ValidateAndSeedDatabase_4_To_5 { DatabaseVersionNumber = 5 }).Success);
            Assert.Equal(5, Version());
            // The steps add only the procedures that the database lacks.
            Assert.Equal(procedures, _host.Get<WpsSummaryResponse>(new GetWpsSummariesForAssignmentManagement()).WpsSummaries.Count);
            // At least 8 stick assignments, hidden ones included, are expected after the chain.
            Assert.True(_host.Get<GetStickAssignmentSummariesResponse>(new GetStickAssignmentSummaries { IncludeHiddenAssignments = true }).StickAssignmentSummaries.Count >= 8);
        }
    }
}
