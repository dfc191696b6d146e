/*
 * Exercises the stick procedure and stick test services end to end against a database through the
 * shared host fixture. The first test creates a procedure, revises it, shows it to students by
 * sort order and deletes it. The second registers a user and records a test set, test and layer
 * against the latest revision of an existing procedure. It follows that record through each lookup
 * until deleting the user removes it. Both classes share the "Host" collection, which xUnit runs
 * one test at a time, because the tests change rows that other tests read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Stick;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using Xunit;

namespace Services.Tests
{
    [Collection("Host")]
    public class StickTests
    {
        private readonly HostFixture _host;

        public StickTests(HostFixture host)
        {
            _host = host;
        }

        /// <summary>
        /// Lists stick procedure summaries. includeHidden decides whether procedures hidden from
        /// students appear, and userId is passed so the second test can read one user's attempts
        /// and pass.
        /// </summary>
        private List<StickWpsSummary> Summaries(bool includeHidden, int userId = 0)
        {
            return _host.Get<GetStickAssignmentSummariesResponse>(new GetStickAssignmentSummaries { IncludeHiddenAssignments = includeHidden, UserId = userId }).StickAssignmentSummaries;
        }

        [DatabaseFact]
        public void AStickProcedureIsCreatedRevisedReorderedAndDeleted()
        {
            // Captured before the insert so each existing procedure's sort order can be compared
            // with its order afterwards.
            var before = Summaries(true);
            // SortOrder 0 puts the new procedure first, ahead of every existing one.
            var wps = new StickWps { WpsName = "E7018 tee", Position = "2F", JointType = "Tee", InformationComplete = true, SortOrder = 0 };
            wps.StickWpsLayers.Add(new StickWpsLayer { LayerNumber = 1, ElectrodeClass = "E7018" });
            var created = _host.Post<StickWpsResponse>(wps);
            Assert.True(created.Success, created.ResponseStatus.Message);
            var id = created.StickWps.Id;
            var summary = Summaries(true).Single(s => s.Id == id);
            // The stored position "2F" is expected to come back as "Horizontal" in the summary.
            Assert.Equal("Horizontal", summary.Position);
            Assert.Equal(new[] { "E7018" }, summary.ElectrodeClasses);
            // The others move down one place.
            Assert.All(before, b => Assert.Equal(b.SortOrder + 1, Summaries(true).Single(s => s.Id == b.Id).SortOrder));

            var read = _host.Get<StickWpsResponse>(new GetStickWpsById { StickWpsId = id }).StickWps;
            Assert.Equal("E7018 tee", read.WpsName);
            read.WpsName = "E7018 tee, revised";
            read.StickWpsLayers.Add(new StickWpsLayer { LayerNumber = 2, ElectrodeClass = "E6010" });
            // Saving changes makes a new revision rather than overwriting the procedure. The
            // latest revision holds the edited name and both layers, and its parent is the first
            // procedure's id.
            Assert.True(_host.Post<StickWpsResponse>(new SaveStickWpsChanges { StickWps = read }).Success);
            var latest = _host.Get<GetLatestStickWpsRevisionByIdResponse>(new GetLatestStickWpsRevisionById { StickWpsId = id }).StickWps;
            Assert.Equal("E7018 tee, revised", latest.WpsName);
            Assert.Equal(id, latest.ParentId);
            Assert.Equal(2, latest.StickWpsLayers.Count);
            // A user with no tests on it gets the latest revision; no new one is made.
            var usersLatest = _host.Get<StickWpsResponse>(new GetLatestStickWpsRevisionByIdAndUserId { StickWpsId = id, UserId = 1 }).StickWps;
            Assert.Equal("E7018 tee, revised", usersLatest.WpsName);
            Assert.Equal(latest.Id, usersLatest.Id);

            // The procedure was created without student visibility, so it is missing from the
            // visible list until the sort order change below sets IsVisibleToStudents.
            Assert.DoesNotContain(Summaries(false), s => s.Id == id);
            var order = new StickSaveSortOrderChanges { SortOrderObjects = new List<SortOrderObject> { new SortOrderObject { Id = id, SortOrder = 7, IsVisibleToStudents = true } } };
            Assert.True(_host.Post<StickSaveSortOrderChangesResponse>(order).Success);
            Assert.Equal(7, Summaries(false).Single(s => s.Id == id).SortOrder);

            Assert.True(_host.Post<DeleteStickWpsResponse>(new DeleteStickWpsFromList { Ids = new List<int> { id } }).Success);
            Assert.DoesNotContain(Summaries(true), s => s.Id == id);
            // After deletion, a lookup by id reports failure rather than returning a record.
            Assert.False(_host.Get<StickWpsResponse>(new GetStickWpsById { StickWpsId = id }).Success);
        }

        [DatabaseFact]
        public void AStickTestIsRecordedAndShowsInHistoryHighScoreAndTheUser()
        {
            var user = UserTests.Register(_host, "cal", "hash-cal");
            // First throws when no stick procedure exists, so the database must already hold at
            // least one.
            var parent = Summaries(true).First();
            var revision = _host.Get<GetLatestStickWpsRevisionByIdResponse>(new GetLatestStickWpsRevisionById { StickWpsId = parent.Id }).StickWps;

            // The test set is made against the revision id, while the test, history, high score
            // and summary calls use the parent id.
            var set = _host.Get<StickTestSetResponse>(new CreateAndGetStickTestSet { StickWpsId = revision.Id, UserId = user.Id }).StickTestSet;
            var test = _host.Get<StickTestResponse>(new CreateAndGetStickTest { TestSetId = set.Id, CalibrationLength = 2.5, UserId = user.Id, WpsParentId = parent.Id }).StickTest;
            var layer = new StickTestLayer { LayerNumber = 1, WeldMode = "Weld", TotalScore = 91, PassFailIncomplete = "Pass", RunDate = new DateTime(2024, 3, 4, 5, 6, 7) };
            layer = _host.Get<StickTestLayerResponse>(new CreateAndGetStickTestLayer { TestId = test.Id, StickTestLayer = layer }).StickTestLayer;
            Assert.NotEqual(0, layer.Id);

            // A lookup by layer id brings back the test with the calibration length given at
            // creation and the single layer's score.
            var byLayer = _host.Get<StickTestResponse>(new GetStickTestByLayerId { LayerId = layer.Id }).StickTest;
            Assert.Equal(2.5, byLayer.CalibrationLength);
            Assert.Equal(91, byLayer.StickTestLayers.Single().TotalScore);
            Assert.Equal(set.Id, _host.Get<StickHistoryTestSetsResponse>(new GetStickHistoryTestSets { WpsParentId = parent.Id, UserId = user.Id }).StickTestSets.Single().Id);
            Assert.Equal(revision.Id, _host.Get<StickWpsResponse>(new GetStickWpsByTestSetId { TestSetId = set.Id }).StickWps.Id);
            Assert.Equal(revision.Id, _host.Get<StickWpsResponse>(new GetStickWpsByLayerId { LayerId = layer.Id }).StickWps.Id);
            Assert.Equal("cal", _host.Get<UserResponse>(new GetUserByStickTestLayerId { StickTestLayerId = layer.Id }).Users.Single().Username);
            var last = _host.Get<GetLastStickTestForUserResponse>(new GetLastStickTestForUser { UserId = user.Id, WpsParentId = parent.Id });
            Assert.Equal(test.Id, last.Test.Id);

            // A new user's high score starts at 0 and changes only once the summary info is
            // posted.
            Assert.Equal(0, _host.Get<GetStickAssignmentHighScoreByUserResponse>(new GetStickAssignmentHighScoreByUserRequest { WpsParentId = parent.Id, UserId = user.Id }).HighScore);
            Assert.True(_host.Post<UpdateStickSummaryInfoResponse>(new UpdateStickSummaryInfo { UserId = user.Id, WpsParentId = parent.Id, HighScore = 91, Passed = true }).Success);
            Assert.Equal(91, _host.Get<GetStickAssignmentHighScoreByUserResponse>(new GetStickAssignmentHighScoreByUserRequest { WpsParentId = parent.Id, UserId = user.Id }).HighScore);
            var summary = Summaries(true, user.Id).Single(s => s.Id == parent.Id);
            // The posted summary info and the one recorded test show up as one attempt, passed, in
            // this user's summary.
            Assert.Equal(1, summary.NumberOfAttempts);
            Assert.True(summary.Passed);

            // Deleting the user reports the ids of the stick layers removed with it, after which
            // no test can be found by that layer.
            var deleted = _host.Post<DeleteUserResponse>(new DeleteUsers { UserIds = { user.Id } });
            Assert.True(deleted.Success);
            Assert.Equal(new[] { layer.Id }, deleted.StickLayerIds);
            Assert.False(_host.Get<StickTestResponse>(new GetStickTestByLayerId { LayerId = layer.Id }).Success);
        }
    }
}
