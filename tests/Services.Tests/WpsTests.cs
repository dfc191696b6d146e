/*
 * Integration tests that drive the procedure (Wps) service through a shared host fixture, using
 * raw HTTP routes and typed requests and checking what comes back. Small helpers read a procedure
 * or its latest revision and record a test set holding one test with one scored layer, and both
 * tests build on them. The first follows a new procedure through creation, revision, reordering
 * and deletion. The second records a test on a procedure that must already exist and follows it
 * into history, high scores, the report and user deletion.
 */
using System;
using System.Linq;
using System.Net.Http;
using Quadavex.LiveArc.ServiceModels;
using ServiceStack.Text;
using Xunit;

namespace Services.Tests
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, not in parallel, which these need
    /// because they share one database and count rows in it.
    /// </summary>
    [Collection("Host")]
    public class WpsTests
    {
        private readonly HostFixture _host;

        public WpsTests(HostFixture host)
        {
            _host = host;
        }

        private Wps Read(int id)
        {
            return _host.Send<WpsResponse>(HttpMethod.Get, "Wps/" + id, null).Wps;
        }

        /// <summary>
        /// The first test shows what this returns: the revision whose ParentId is the id passed,
        /// with the highest Revision number.
        /// </summary>
        private Wps LatestRevision(int id)
        {
            return _host.Send<WpsResponse>(HttpMethod.Get, "LatestWps/" + id, null).Wps;
        }

        /// <summary>
        /// Single throws unless exactly one summary carries the name, so procedure names must be
        /// unique.
        /// </summary>
        private int ProcedureId(string name)
        {
            return _host.Get<WpsSummaryResponse>(new GetWpsSummariesForAssignmentManagement()).WpsSummaries.Single(s => s.WpsName == name).WpsId;
        }

        /// <summary>
        /// A test set on the procedure wpsId, with one test of one weld layer scoring score.
        /// </summary>
        private (int Set, int Test, int Layer) RecordTest(int wpsId, int parentId, int userId, int score)
        {
            // The set hangs off the revision id in wpsId, while the test below is tied to the root
            // procedure through parentId.
            var set = _host.Send<CreateAndGetTestSetResponse>(HttpMethod.Get, "Wps/" + wpsId + "/NewTestSet?UserId=" + userId, null).TestSet;
            var test = _host.Get<CreateAndGetTestResponse>(new CreateAndGetTest { TestSetId = set.Id, WeldMode = "Weld", CalibrationLength = 3.5, UserId = userId, WpsParentId = parentId }).Test;
            var layer = new TestLayer { LayerNumber = 1, WeldMode = "Weld", TotalScore = score, PassFailIncomplete = "Pass", RunDate = DateTime.Now };
            // The saved layer is taken from the response, because only that copy carries the Id
            // the server assigned.
            layer = _host.Get<CreateAndGetTestLayerResponse>(new CreateAndGetTestLayer { TestId = test.Id, TestLayer = layer }).TestLayer;
            return (set.Id, test.Id, layer.Id);
        }

        [DatabaseFact]
        public void AProcedureIsCreatedRevisedReadReorderedAndDeleted()
        {
            var user = UserTests.Register(_host, "dan", "hash-dan");
            // Snapshot used later to check that the others shift down by one and that the count
            // returns to it after deletion.
            var before = _host.Get<WpsSummaryResponse>(new GetWpsSummariesForAssignmentManagement()).WpsSummaries;
            // WeldLocation is left unset, and the read below expects the service to fill it in as
            // Horizontal.
            var wps = new Wps { WpsName = "3/16T-2F test", JointType = "Tee", Fillet = "2F", Groove = "N/A", InformationComplete = true, TargetScore = 70, TestSetRequiredToPass = 1 };
            wps.WpsLayers.Add(new WpsLayer { LayerNumber = 1, Process = "GMAW-S", Volts = { LowValue = 17, PreferredValue = 18, HighValue = 19 } });
            // Posted as a raw JSON body built with ServiceStack's serializer rather than as a
            // typed request.
            var created = _host.Send<WpsResponse>(HttpMethod.Post, "Wps", JsonSerializer.SerializeToString(wps));
            Assert.True(created.Success, created.ResponseStatus.Message);
            var id = created.Wps.Id;
            // The others move down one place.
            Assert.All(before, b => Assert.Equal(b.SortOrder + 1, Read(b.WpsId).SortOrder));

            var read = Read(id);
            Assert.Equal("3/16T-2F test", read.WpsName);
            Assert.Equal("Horizontal", read.WeldLocation);
            Assert.Equal(18, read.WpsLayers.Single().Volts.PreferredValue);
            // Creating a procedure also creates revision 1, whose ParentId is the new procedure's
            // id.
            var revision = LatestRevision(id);
            Assert.Equal(id, revision.ParentId);
            Assert.Equal(1, revision.Revision);

            var recorded = RecordTest(revision.Id, id, user.Id, 88);
            Assert.Equal(1, _host.Get<GetWpsByTestSetIdResponse>(new GetWpsByTestSetId { TestSetId = recorded.Set }).NumberOfLayers);
            var byLayer = _host.Send<WpsResponse>(HttpMethod.Get, "Wps/Layer/" + recorded.Layer, null).Wps;
            Assert.Equal(revision.Id, byLayer.Id);
            Assert.Equal(recorded.Set, byLayer.TestSets.Single().Id);
            // HasHistory is asked of the root id but turns true from a test recorded on its
            // revision.
            Assert.True(_host.Get<WpsHasHistoryResponse>(new WpsHasHistoryRequest { WpsId = id }).HasHistory);

            // Revision 1 holds a test, so the changes go to a revision 2.
            read.WpsName = "3/16T-2F test, revised";
            read.WpsLayers.Add(new WpsLayer { LayerNumber = 2, Process = "GMAW-S" });
            // The root is updated as well: reading id afterwards also shows two layers.
            var saved = _host.Post<WpsResponse>(new SaveWpsChanges { Wps = read });
            Assert.True(saved.Success, saved.ResponseStatus.Message);
            var latest = LatestRevision(id);
            Assert.Equal(saved.Wps.Id, latest.Id);
            Assert.NotEqual(revision.Id, latest.Id);
            Assert.Equal(2, latest.Revision);
            Assert.Equal("3/16T-2F test, revised", latest.WpsName);
            Assert.Equal(2, latest.WpsLayers.Count);
            Assert.Equal(2, Read(id).WpsLayers.Count);
            // The user's last procedure is still revision 1 with the old name, because that is
            // where their test was recorded, not the newer revision 2.
            var usersLast = _host.Send<WpsResponse>(HttpMethod.Get, "Wps/LastWps/" + id + "?UserId=" + user.Id, null).Wps;
            Assert.Equal(revision.Id, usersLast.Id);
            Assert.Equal("3/16T-2F test", usersLast.WpsName);

            // Sort order and student visibility are saved together in one batch entry.
            var order = new SaveSortOrderChanges { SortOrderObjects = new[] { new SortOrderObject { Id = id, SortOrder = 40, IsVisibleToStudents = true } } };
            Assert.True(_host.Post<WpsResponse>(order).Success);
            Assert.Equal(40, Read(id).SortOrder);
            Assert.True(Read(id).IsVisibleToStudents);

            // The response names the test layers that belonged to the deleted procedure, here only
            // the one recorded above. Afterwards neither the root id nor revision 2 resolves.
            var deleted = _host.Post<DeleteWpsResponse>(new DeleteWpsFromList { Ids = new System.Collections.Generic.List<int> { id } });
            Assert.True(deleted.Success, deleted.ResponseStatus.Message);
            Assert.Equal(new[] { recorded.Layer }, deleted.LayerIdsToDelete);
            Assert.False(_host.Send<WpsResponse>(HttpMethod.Get, "Wps/" + id, null).Success);
            Assert.False(_host.Get<WpsResponse>(new GetWpsById { WpsId = latest.Id }).Success);
            Assert.Equal(before.Count, _host.Get<WpsSummaryResponse>(new GetWpsSummariesForAssignmentManagement()).WpsSummaries.Count);
        }

        [DatabaseFact]
        public void ATestIsRecordedAndShowsInHistoryHighScoreReportAndTheUser()
        {
            var user = UserTests.Register(_host, "eve", "hash-eve");
            var parent = ProcedureId("1/8T-2F(P)-GMAWS-1");
            var revision = LatestRevision(parent);
            var recorded = RecordTest(revision.Id, parent, user.Id, 88);

            // This route walks from a layer up to the test that holds it.
            var test = _host.Send<TestResponse>(HttpMethod.Get, "Wps/Layer/" + recorded.Layer + "/Test", null).Test;
            Assert.Equal(recorded.Test, test.Id);
            Assert.Equal(3.5, test.CalibrationLength);
            Assert.Equal(88, test.TestLayers.Single().TotalScore);
            Assert.Equal("eve", _host.Get<UserResponse>(new GetUserByTestLayerId { TestLayerId = recorded.Layer }).Users.Single().Username);
            Assert.Equal(recorded.Test, _host.Get<GetLastTestForUserResponse>(new GetLastTestForUser { UserId = user.Id, WpsParentId = parent }).Test.Id);

            // A second set that holds no test yet.
            _host.Get<CreateAndGetTestSetResponse>(new CreateAndGetTestSet { WpsId = revision.Id, UserId = user.Id });
            // Both sets count here, but only the one holding a test shows in the history below.
            Assert.Equal(2, _host.Send<GetAllTestSetsResponse>(HttpMethod.Get, "Wps/" + parent + "/TestSets?UserId=" + user.Id, null).TestSets.Count);
            var history = _host.Send<GetHistoryTestSetsResponse>(HttpMethod.Get, "Wps/" + parent + "/HistoryTestSets?UserId=" + user.Id, null).TestSets;
            Assert.Equal(recorded.Set, history.Single().Id);

            var highScore = "Wps/" + parent + "/AssignmentHighScoreByUser?UserId=" + user.Id;
            // The high score reads 0 even though a layer scored 88, because it comes from the
            // summary info posted next, not from recorded layers.
            Assert.Equal(0, _host.Send<GetAssignmentHighScoreByUserResponse>(HttpMethod.Get, highScore, null).HighScore);
            Assert.True(_host.Post<UpdateSummaryInfoResponse>(new UpdateSummaryInfoRequest { UserId = user.Id, WpsParentId = parent, HighScore = 88, Passed = true }).Success);
            Assert.Equal(88, _host.Send<GetAssignmentHighScoreByUserResponse>(HttpMethod.Get, highScore, null).HighScore);

            var report = _host.Get<WpsSummaryResponse>(new GetSummariesForReport { UserId = user.Id });
            Assert.True(report.Success);
            var summary = report.WpsSummaries.Single(s => s.WpsId == parent);
            // One attempt is counted although the report lists two sets for this procedure, one of
            // them still empty.
            Assert.Equal(1, summary.NumberOfAttempts);
            Assert.True(summary.HasPassed);
            Assert.Equal(2, summary.TestSets.Count);
            Assert.Equal(88, summary.TestSets.SelectMany(s => s.Tests).Single().TestLayers.Single().TotalScore);
            // Every other procedure must show no sets for this user.
            Assert.All(report.WpsSummaries.Where(s => s.WpsId != parent), s => Assert.Empty(s.TestSets));
            Assert.Equal("1/8T-2F(P)-GMAWS-1", _host.Get<WpsSummaryResponse>(new WpsSummary { WpsId = parent }).WpsSummaries.Single().WpsName);

            var deleted = _host.Post<DeleteUserResponse>(new DeleteUsers { UserIds = { user.Id } });
            // Deleting the user returns the ids of their test layers. History then turns false, so
            // no other user's test may exist on this procedure.
            Assert.Equal(new[] { recorded.Layer }, deleted.LayerIds);
            Assert.False(_host.Get<WpsHasHistoryResponse>(new WpsHasHistoryRequest { WpsId = parent }).HasHistory);
        }
    }
}
