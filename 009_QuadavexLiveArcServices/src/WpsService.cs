/*
 * Serves WPS procedures, which are parent rows and numbered revision rows, together with the test
 * sets, tests, layers and per-user summaries recorded against them. Reads select a revision by
 * number or by a user's test history. Writes keep a parent and its newest revision in step, create
 * revision 1 when a parent has none, and start a new revision once test sets point at the current
 * one. Each handler creates its own repositories. The WPS handlers and GetTestByLayerId catch
 * exceptions into Success false, while the create and list handlers for test data have no catch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Entities.Mig;
using Quadavex.LiveArc.DataAccess.Repositories;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Mapping;
using ServiceStack.ServiceInterface;

namespace Quadavex.LiveArc.Services {
    /// <summary>
    /// Serves wire-feed WPS records and their test sets, tests and layers, as StickWpsService and
    /// StickTestDataService do for stick. A parent row has ParentId 0, and each revision row points
    /// back to its parent through ParentId with Revision starting at 1.
    /// </summary>
    public class WpsService : Service {
        private static readonly ILog Log = LogManager.GetLogger(typeof(WpsService));

        #region Get

        public WpsResponse Get(GetWpsById request) {
            var response = new WpsResponse();
            try {
                var wpsRepo = new Repository<WpsEntity>();
                // First throws when no row has this id, and the catch turns that into the "Error
                // Finding Wps" message; the row found may be a parent or a revision.
                response = (from w in wpsRepo.Query() where w.Id == request.WpsId select w).First().MapToWpsResponse();
                response.Success = true;
            }
            catch (Exception e) {
                response.Success = false;
                response.ResponseStatus.Message = "Error Finding Wps " + request.WpsId + ": \n" + e.Message;
            }
            return response;
        }

        public WpsResponse Get(GetLatestWpsRevisionById request) {
            var response = new WpsResponse();
            try {
                var wpsRepo = new Repository<WpsEntity>();
                // The revision rows of this parent are read into a list, so the new revision can
                // be appended below without querying again.
                var wpsRevisions = (from w in wpsRepo.Query() where w.ParentId == request.WpsId && w.Revision > 0 select w).ToList();

                //Maybe first time, create revisions
                if (!wpsRevisions.Any()) {
                    // Revision is set to 1 on the parent before MapRevision copies it, and
                    // SaveChanges stores the new revision row.
                    var wps = (from w in wpsRepo.Query() where w.Id == request.WpsId select w).First();
                    wps.Revision = 1;
                    var newRevision = wps.MapRevision();
                    wpsRepo.Add(newRevision);
                    wpsRepo.SaveChanges();
                    wpsRevisions.Add(newRevision);
                }

                // Max and then First pick the highest number; for example, revisions 1, 2 and 3
                // return revision 3.
                var lastRevision = wpsRevisions.Max(r => r.Revision);
                response = wpsRevisions.First(r => r.Revision == lastRevision).MapToWpsResponse();
                response.Success = true;
            }
            catch (Exception e) {
                response.Success = false;
                response.ResponseStatus.Message = e.Message;
                Log.Error("Get: " + e.GetBaseException().Message);
            }
            return response;
        }

        /// <summary>
        /// The newest revision that the user has test sets on; without one, the newest revision.
        /// </summary>
        public WpsResponse Get(GetLastWpsById request) {
            var response = new WpsResponse();
            try {
                var wpsRepo = new Repository<WpsEntity>();
                // Newest first among the revisions that hold a test set by this user; for example,
                // with revisions 1 to 4 and this user's tests on 1 and 3, revision 3 is returned
                // even though 4 is newer.
                var lastRevision = (from w in wpsRepo.Query()
                                    where w.ParentId == request.WpsId && w.Revision > 0 && w.TestSets.Any(ts => ts.User.Id == request.UserId)
                                    orderby w.Revision descending
                                    select w).FirstOrDefault();
                if (lastRevision == null)
                    return Get(new GetLatestWpsRevisionById { WpsId = request.WpsId });

                response = lastRevision.MapToWpsResponse();
                response.Success = true;
            }
            catch (Exception e) {
                response.Success = false;
                response.ResponseStatus.Message = e.Message;
                Log.Error("Get: " + e.GetBaseException().Message);
            }
            return response;
        }

        public WpsResponse Get(GetWpsByLayerId request) {
            var response = new WpsResponse();
            try {
                var wpsRepo = new Repository<WpsEntity>();
                // First throws for an unknown layer id, and the catch handles it.
                var layer = (from l in new Repository<TestLayerEntity>().Query() where l.Id == request.LayerId select l).First();
                var test = layer.Test;
                // This stays 0 when a search hit is not the earliest layer of a test with weld
                // data, and then no WPS is returned.
                int wpsId = 0;
                //If coming from a global search, only the first weld layer of a test leads to its wps
                if (!request.FromSearch || (test.TestLayers.Any(tl => tl.WeldMode == "Weld") && layer == test.TestLayers.OrderBy(tl => tl.RunDate).First())) {
                    // Only on this path is the test set's WPS looked up; that row may be a
                    // revision rather than a parent.
                    wpsId = test.TestSet.Wps.Id;
                }
                var wps = (from w in wpsRepo.Query() where w.Id == wpsId select w).FirstOrDefault();
                if (wps != null) {
                    response = wps.MapToWpsResponse();
                }
                // Success is true even when no WPS matched, so callers must check the returned
                // fields and not only Success.
                response.Success = true;
            }
            catch (Exception e) {
                response.Success = false;
                // Only the log gets the message; ResponseStatus.Message is not set here.
                Log.Error("Error Finding Wps with layerId" + request.LayerId + " : " + e.Message);
            }
            return response;
        }

        public GetWpsByTestSetIdResponse Get(GetWpsByTestSetId request) {
            var response = new GetWpsByTestSetIdResponse();
            try {
                var testSetRepository = new Repository<TestSetEntity>(true);
                // The layers of the WPS linked to the test set are counted; a missing test set or
                // WPS throws and is reported as a failure.
                response.NumberOfLayers = testSetRepository.Query().First(ts => ts.Id == request.TestSetId).Wps.WpsLayers.Count;
                response.Success = true;
            }
            catch (Exception e) {
                response.ResponseStatus.Message = "Error Finding Wps By TestsetId: " + e.Message;
                response.Success = false;
            }
            return response;
        }

        /// <summary>
        /// True when the procedure or one of its revisions has a test set.
        /// </summary>
        public WpsHasHistoryResponse Get(WpsHasHistoryRequest request) {
            var response = new WpsHasHistoryResponse();
            try {
                var wpsRepo = new Repository<WpsEntity>();
                // One query covers the row itself and each revision pointing at it, and gives
                // false for an id that has no rows.
                response.HasHistory = wpsRepo.Query().Any(w => (w.Id == request.WpsId || w.ParentId == request.WpsId) && w.TestSets.Any());
                response.Success = true;
            }
            catch (Exception e) {
                response.Success = false;
                response.ResponseStatus.Message = e.Message;
                Log.Error("Get: " + e.GetBaseException().Message);
            }
            return response;
        }

        #endregion

        #region PUT

        public WpsResponse Post(Wps request) {
            var response = new WpsResponse();
            try {
                var wpsRepo = new Repository<WpsEntity>();
                //Inserting new Wps. Change everybody else's sort order and revision is new to 0
                foreach (var innerWps in (from w in wpsRepo.Query() where w.ParentId == 0 select w).ToList()) {
                    innerWps.SortOrder++;
                    //Make sure a revision 1 exists
                    var wpsRevisions = (from w in wpsRepo.Query() where w.ParentId == innerWps.Id select w).ToList();
                    if (!wpsRevisions.Any()) {
                        innerWps.Revision = 1;
                        wpsRepo.Add(innerWps.MapRevision());
                        wpsRepo.SaveChanges();
                        // The list is read again after revision 1 is written, so the Max below
                        // never runs on an empty list, which would throw.
                        wpsRevisions = (from w in wpsRepo.Query() where w.ParentId == innerWps.Id select w).ToList();
                    }
                    var maxRevision = wpsRevisions.Max(r => r.Revision);
                    // The newest revision is fetched by number, so its SortOrder can be raised
                    // along with the parent's.
                    var wps = (from l in wpsRepo.Query() where l.ParentId == innerWps.Id && l.Revision == maxRevision select l).FirstOrDefault();
                    if (wps != null) wps.SortOrder++;
                }
                var newWpsEntity = request.MapToWpsEntity();
                newWpsEntity.Revision = 1;
                // The new parent is saved first so that its database Id is known before
                // MapRevision builds revision 1 from it; a second SaveChanges stores that
                // revision.
                wpsRepo.Add(newWpsEntity);
                wpsRepo.SaveChanges();

                wpsRepo.Add(newWpsEntity.MapRevision());
                wpsRepo.SaveChanges();
                response = newWpsEntity.MapToWpsResponse();
                response.Success = true;
            }
            catch (Exception e) {
                response.Success = false;
                response.ResponseStatus.Message = "Error Saving Wps " + request.Id + ": \n" + e.Message;
            }
            return response;
        }

        /// <summary>
        /// Writes the procedure onto its parent and onto its current revision; a revision that has
        /// test sets is kept as it is and the changes go to a new revision.
        /// </summary>
        public WpsResponse Post(SaveWpsChanges request) {
            var response = new WpsResponse();
            try {
                var wpsRepo = new Repository<WpsEntity>();
                // The request may carry the parent or one of its revisions, and either way the
                // parent row is loaded.
                var parentId = request.Wps.ParentId == 0 ? request.Wps.Id : request.Wps.ParentId;
                var parent = (from w in wpsRepo.Query() where w.Id == parentId select w).First();
                // The current revision is the child whose number equals the parent's Revision; it
                // is null for a parent that has no such child.
                var lastRevision = (from w in wpsRepo.Query() where w.ParentId == parent.Id && w.Revision == parent.Revision select w).FirstOrDefault();
                var lastRevisionId = lastRevision == null ? 0 : lastRevision.Id;
                // A revision that tests were run against is kept; the changes then go to a new one.
                var isNewRevisionRequired = lastRevision != null && new Repository<TestSetEntity>().Query().Any(ts => ts.Wps.Id == lastRevisionId);

                var edited = request.Wps.MapToWpsEntityManual();
                // UpdateRevision points ParentId at the source's Id, so the parent stays a parent.
                edited.Id = 0;
                // For example, a parent at revision 2 with test sets on revision 2 becomes 3, and
                // without them stays 2; a null Revision counts as 1.
                edited.Revision = (parent.Revision ?? 1) + (isNewRevisionRequired ? 1 : 0);
                // The parent's dates are carried over, so the edit does not replace them with the
                // request's dates.
                edited.ObjDates = parent.ObjDates;
                parent.UpdateRevision(edited);

                // The copy is made after UpdateRevision, so a new revision carries the edited
                // values; a reused revision is refreshed from the updated parent instead.
                var revision = isNewRevisionRequired || lastRevision == null ? parent.MapRevision() : lastRevision;
                if (revision == lastRevision) {
                    revision.UpdateRevision(parent);
                }
                // Layers are numbered 1 to n; those beyond the incoming count are removed.
                foreach (var wps in new[] { parent, revision }) {
                    // For example, with 3 incoming layers, layers 4 and 5 are removed from both
                    // rows; ToList takes a snapshot because the collection is changed inside the
                    // loop.
                    foreach (var layer in wps.WpsLayers.Where(l => l.LayerNumber > request.Wps.WpsLayers.Count).ToList()) {
                        wps.WpsLayers.Remove(layer);
                    }
                }
                // The reused revision is updated and a new one is added, and one SaveChanges then
                // writes the parent and the revision together.
                wpsRepo.Update(parent);
                if (revision == lastRevision) {
                    wpsRepo.Update(revision);
                }
                else {
                    wpsRepo.Add(revision);
                }
                wpsRepo.SaveChanges();
                // The response describes the revision, not the parent.
                response = revision.MapToWpsResponse();
                response.Success = true;
            }
            catch (Exception e) {
                response.Success = false;
                response.ResponseStatus.Message = "Error Saving Wps Changes #" + request.Wps.Id + ": \n" + e.Message;
                Log.Error("Saving WPS Changes #: " + request.Wps.Id + " " + e.GetBaseException().Message);
            }
            return response;
        }

        /// <summary>
        /// Deletes each procedure with its revisions, layers, test data and summaries.
        /// </summary>
        public DeleteWpsResponse Post(DeleteWpsFromList request) {
            var response = new DeleteWpsResponse();
            try {
                var wpsRepository = new Repository<WpsEntity>(true);
                var wpsLayerRepository = new Repository<WpsLayerEntity>(true);
                var testSetRepository = new Repository<TestSetEntity>(true);
                var testRepository = new Repository<TestEntity>(true);
                var testLayerRepository = new Repository<TestLayerEntity>(true);
                var summaryInfoRepository = new Repository<SummaryInfoEntity>(true);

                // Each requested id becomes that row plus every row whose ParentId is that id, all
                // read before anything is deleted.
                var wpsToDelete = request.Ids.SelectMany(id => (from x in wpsRepository.Query() where x.Id == id || x.ParentId == id select x)).ToList();
                foreach (var wpsEntity in wpsToDelete) {
                    var wpsId = wpsEntity.Id;
                    // Summaries are keyed by WpsId, so each row's summaries are deleted along with
                    // it.
                    foreach (var summaryInfo in (from si in summaryInfoRepository.Query() where si.WpsId == wpsId select si).ToList()) {
                        summaryInfoRepository.Delete(summaryInfo);
                    }
                    foreach (var wpsLayer in wpsEntity.WpsLayers.ToList()) {
                        wpsLayerRepository.Delete(wpsLayer);
                    }
                    foreach (var testSet in wpsEntity.TestSets.ToList()) {
                        // Links are cleared before each Delete, and children go before parents:
                        // layers, then tests, then test sets, then the WPS.
                        testSet.User = null;
                        testSet.Wps = null;
                        foreach (var test in testSet.Tests.ToList()) {
                            test.TestSet = null;
                            foreach (var testLayer in test.TestLayers.ToList()) {
                                testLayer.Test = null;
                                // The deleted layer ids are returned to the caller in
                                // LayerIdsToDelete.
                                response.LayerIdsToDelete.Add(testLayer.Id);
                                testLayerRepository.Delete(testLayer);
                            }
                            testRepository.Delete(test);
                        }
                        testSetRepository.Delete(testSet);
                    }
                    wpsRepository.Delete(wpsEntity);
                }
                wpsRepository.SaveChanges();
                response.Success = true;
            }
            catch (Exception e) {
                Log.Error(e.Message);
                response.Success = false;
                response.ResponseStatus.Message = "Error deleting Wps: " + e.Message;
            }
            return response;
        }

        public WpsResponse Post(SaveSortOrderChanges request) {
            var response = new WpsResponse();
            try {
                var wpsRepo = new Repository<WpsEntity>();
                foreach (var sortOrderObject in request.SortOrderObjects) {
                    // Ids that match no row are skipped without error.
                    var wps = (from x in wpsRepo.Query() where x.Id == sortOrderObject.Id select x).FirstOrDefault();
                    if (wps != null) {
                        wps.SortOrder = sortOrderObject.SortOrder;
                        // A WPS can only be visible to students once its information is complete.
                        wps.IsVisibleToStudents = wps.InformationComplete && sortOrderObject.IsVisibleToStudents;
                        // For example, an incomplete WPS sent as visible is saved as hidden.
                        wpsRepo.Update(wps);
                    }
                }
                wpsRepo.SaveChanges();
                response.Success = true;
            }
            catch (Exception e) {
                response.Success = false;
                response.ResponseStatus.Message = "Error saving sort order: " + e.Message;
                Log.Error("Get: " + e.GetBaseException().Message);
            }
            return response;
        }

        #endregion

        #region Test data

        public TestResponse Get(GetTestByLayerId request) {
            var response = new TestResponse();
            try {
                var layerRepo = new Repository<TestLayerEntity>();
                // The test is reached through the layer. An unknown layer id is only logged, with
                // no message put in ResponseStatus.
                response.Test = layerRepo.Query().First(l => l.Id == request.LayerId).Test.MapToTest();
                response.Success = true;
            }
            catch (Exception ex) {
                response.Success = false;
                Log.Error("Error Finding Wps with layerId" + request.LayerId + " : " + ex.Message);
            }
            return response;
        }

        /// <summary>
        /// Although exposed as a GET, this inserts a new test set dated now for the given user and
        /// WPS and returns it.
        /// </summary>
        public CreateAndGetTestSetResponse Get(CreateAndGetTestSet request) {
            var newTestSet = new TestSetEntity {
                TestDate = DateTime.Now,
                User = new Repository<UserEntity>(true).Find(request.UserId),
                Wps = new Repository<WpsEntity>(true).Find(request.WpsId)
            };
            var testSetsRepo = new Repository<TestSetEntity>(true);
            testSetsRepo.Add(newTestSet);
            // There is no catch here, so a database failure reaches the caller as an exception.
            testSetsRepo.SaveChanges();
            return new CreateAndGetTestSetResponse { TestSet = newTestSet.MapToTestSet() };
        }

        public CreateAndGetTestResponse Get(CreateAndGetTest request) {
            var testSetRepo = new Repository<TestSetEntity>(true);
            var testSetEntity = testSetRepo.Find(request.TestSetId);
            var testEntity = new TestEntity {
                WeldMode = request.WeldMode,
                CalibrationLength = request.CalibrationLength
            };
            // Only the first test of a set counts as an attempt on the parent WPS; for example,
            // the third set a user starts gives NumberOfAttempts 3, and the first creates the
            // summary with 1.
            if (!testSetEntity.Tests.Any()) {
                var summaryRepo = new Repository<SummaryInfoEntity>(true);
                var summaryEntity = summaryRepo.Query().FirstOrDefault(s => s.UserId == request.UserId && s.WpsId == request.WpsParentId);
                if (summaryEntity == null) {
                    summaryRepo.Add(new SummaryInfoEntity {
                        NumberOfAttempts = 1,
                        LastTestDate = DateTime.Now,
                        UserId = request.UserId,
                        WpsId = request.WpsParentId
                    });
                }
                else {
                    summaryEntity.NumberOfAttempts += 1;
                    summaryRepo.Update(summaryEntity);
                }
                // The summary is saved on its own, before the test, so the count is kept even if
                // saving the test then fails.
                summaryRepo.SaveChanges();
            }
            testSetEntity.Tests.Add(testEntity);
            testSetRepo.Update(testSetEntity);
            testSetRepo.SaveChanges();
            return new CreateAndGetTestResponse { Test = testEntity.MapToTest() };
        }

        public CreateAndGetTestLayerResponse Get(CreateAndGetTestLayer request) {
            var testRepo = new Repository<TestEntity>(true);
            var testEntity = testRepo.Find(request.TestId);
            var layerEntity = request.TestLayer.MapToTestLayerEntity();
            // The layer is written through the test's collection. After SaveChanges the database
            // assigns its Id, which is copied back onto the request's layer, and that layer is
            // returned.
            testEntity.TestLayers.Add(layerEntity);
            testRepo.Update(testEntity);
            testRepo.SaveChanges();
            request.TestLayer.Id = layerEntity.Id;
            return new CreateAndGetTestLayerResponse { TestLayer = request.TestLayer };
        }

        /// <summary>
        /// Every set by the user for the given WPS or any WPS whose parent is that id.
        /// </summary>
        public GetAllTestSetsResponse Get(GetAllTestSets request) {
            // The sets come back oldest first, in the order of UserTestSets.
            return new GetAllTestSetsResponse { TestSets = UserTestSets(request.WpsParentId, request.UserId).Select(ts => ts.MapToTestSet()).ToList() };
        }

        /// <summary>
        /// As GetAllTestSets, only the sets that hold a test.
        /// </summary>
        public GetHistoryTestSetsResponse Get(GetHistoryTestSets request) {
            // The filter runs in memory on the list UserTestSets has already read.
            return new GetHistoryTestSetsResponse { TestSets = UserTestSets(request.WpsParentId, request.UserId).Where(ts => ts.Tests.Any()).Select(ts => ts.MapToTestSet()).ToList() };
        }

        public GetAssignmentHighScoreByUserResponse Get(GetAssignmentHighScoreByUserRequest request) {
            // HighScore is 0 when the user has no summary for this WPS.
            var summaryInfo = new Repository<SummaryInfoEntity>().Query().FirstOrDefault(s => s.WpsId == request.WpsParentId && s.UserId == request.UserId);
            return new GetAssignmentHighScoreByUserResponse { HighScore = summaryInfo == null ? 0 : summaryInfo.HighScore };
        }

        private static List<TestSetEntity> UserTestSets(int wpsParentId, int userId) {
            // Sets on the parent itself or on any of its revisions are matched, oldest TestDate
            // first, and read in full before callers filter or map them.
            return new Repository<TestSetEntity>().Query()
                .Where(ts => (ts.Wps.ParentId == wpsParentId || ts.Wps.Id == wpsParentId) && ts.User.Id == userId)
                .OrderBy(ts => ts.TestDate)
                .ToList();
        }

        #endregion
    }
}
