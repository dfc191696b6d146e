/*
 * Records stick welding practice results through Repository instances. A test set is created for a
 * user and WPS, tests are added to a set, and layers with their scores are added to a test, each
 * returning the new record's Id. The first test added to a set also raises the user's
 * StickSummaryInfoEntity attempt count for that WPS parent. Read handlers rebuild a test with all
 * its layers from one layer id, list a user's test sets for a WPS and its children, and return the
 * stored high score.
 */
using System;
using System.Linq;
using log4net;
using Quadavex.LiveArc.DataAccess.Entities.Stick;
using Quadavex.LiveArc.DataAccess.Repositories;
using Quadavex.LiveArc.ServiceModels.Stick.Mapping;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using ServiceStack.Common;
using ServiceStack.Common.Extensions;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface;

namespace Quadavex.LiveArc.Services {
    public class StickTestDataService : Service {
        private static readonly ILog Log = LogManager.GetLogger(typeof (WpsService));

        public StickTestSetResponse Get(CreateAndGetStickTestSet request) {
            var response = new StickTestSetResponse();

            // The WPS and user are looked up by id and attached to the new set as its related
            // entities.
            var stickWpsRepo = new Repository<StickWpsEntity>(true);
            var stickWps = stickWpsRepo.Find(request.StickWpsId);
            var userRepo = new Repository<DataAccess.Entities.UserEntity>(true);
            var user = userRepo.Find(request.UserId);

            var testSetsRepo = new Repository<StickTestSetEntity>(true);
            var newTestSet = new StickTestSetEntity {
                TestDate = DateTime.Now,
                User = user,
                StickWps = stickWps
            };

            testSetsRepo.Add(newTestSet);
            // The response is built after SaveChanges, from the entity's Id and TestDate as they
            // stand after the save.
            testSetsRepo.SaveChanges();

            response.StickTestSet = new ServiceModels.Stick.Models.StickTestSet {
                Id = newTestSet.Id,
                TestDate = newTestSet.TestDate
            };

            return response;
        }

        public StickTestResponse Get(CreateAndGetStickTest request) {
            var response = new StickTestResponse();
            var testSetRepo = new Repository<StickTestSetEntity>(true);
            var testSetEntity = testSetRepo.Find(request.TestSetId);

            var testEntity = new StickTestEntity {
                CalibrationLength = request.CalibrationLength
            };
            // Attempts are counted per test set: only the first test in a set touches the summary.
            // For example, a summary at 3 attempts goes to 4 when a new set gets its first test,
            // and a second test in that set leaves it at 4.
            if (!testSetEntity.StickTests.Any()) {
                // This is the first test in this set.
                var summaryRepo = new Repository<StickSummaryInfoEntity>(true);
                // Summaries are keyed by user and WpsParentId, not by the set's own WPS.
                var summaryEntity = summaryRepo.Query().FirstOrDefault(s => s.UserId == request.UserId && s.StickWpsId == request.WpsParentId);
                if (summaryEntity == null) {
                    summaryEntity = new StickSummaryInfoEntity {
                        NumberOfAttempts = 1,
                        LastTestDate = DateTime.Now,
                        HighScore = 0,
                        Passed = false,
                        UserId = request.UserId,
                        StickWpsId = request.WpsParentId
                    };
                    summaryRepo.Add(summaryEntity);
                }
                else {
                    summaryEntity.NumberOfAttempts += 1;
                    summaryRepo.Update(summaryEntity);
                }
                // The summary is saved before the test itself, so if saving the test fails
                // afterwards the attempt stays counted.
                summaryRepo.SaveChanges();
            }

            // The test is attached through the set's StickTests collection and saved by updating
            // the set, not through its own repository.
            testSetEntity.StickTests.Add(testEntity);

            testSetRepo.Update(testSetEntity);
            testSetRepo.SaveChanges();

            response.StickTest = new StickTest {
                Id = testEntity.Id,
                CalibrationLength = testEntity.CalibrationLength
            };

            return response;
        }

        public StickTestLayerResponse Get(CreateAndGetStickTestLayer request) {
            var response = new StickTestLayerResponse();

            var testRepo = new Repository<StickTestEntity>(true);
            var testEntity = testRepo.Find(request.TestId);

            // TranslateTo copies the request layer's matching properties onto a new entity.
            var layerEntity = request.StickTestLayer.TranslateTo<StickTestLayerEntity>();
            testEntity.StickTestLayers.Add(layerEntity);

            testRepo.Update(testEntity);
            testRepo.SaveChanges();

            // The saved entity's Id is written back onto the request's layer object, and that same
            // object is returned to the caller.
            request.StickTestLayer.Id = layerEntity.Id;
            response.StickTestLayer = request.StickTestLayer;
            return response;
        }

        public StickTestResponse Get(GetStickTestByLayerId request) {
            var response = new StickTestResponse();
            try {
                var layerRepo = new Repository<StickTestLayerEntity>();
                // First throws when no layer has this id; the catch then returns Success false
                // with no StickTest assigned.
                var testEntity = layerRepo.Query().First(l => l.Id == request.LayerId).StickTest;

                var test = new StickTest {
                    Id = testEntity.Id,
                    CalibrationLength = testEntity.CalibrationLength
                };

                // Every layer of the owning test is returned, not only the one whose id was given.
                foreach (var entity in testEntity.StickTestLayers) {
                    test.StickTestLayers.Add(new StickTestLayer {
                        Id = entity.Id,
                        ArcLengthIndexScore = entity.ArcLengthIndexScore,
                        ArcLengthScore = entity.ArcLengthScore,
                        LayerNumber = entity.LayerNumber,
                        PassFailIncomplete = entity.PassFailIncomplete,
                        PostScoreInflectionPointIndex = entity.PostScoreInflectionPointIndex,
                        PostScoreInflectionPointTimeStamp = entity.PostScoreInflectionPointTimeStamp,
                        PreScoreInflectionPointIndex = entity.PreScoreInflectionPointIndex,
                        PreScoreInflectionPointTimeStamp = entity.PreScoreInflectionPointTimeStamp,
                        RunDate = entity.RunDate,
                        TravelAngleScore = entity.TravelAngleScore,
                        TotalScore = entity.TotalScore,
                        TravelSpeedScore = entity.TravelSpeedScore,
                        WeldMode = entity.WeldMode,
                        WorkAngleScore = entity.WorkAngleScore,
                        VoltageScore = entity.VoltageScore,
                        AmperageScore = entity.AmperageScore
                    });
                }

                response.StickTest = test;
                response.Success = true;
            }
            catch (Exception ex) {
                response.Success = false;
                Log.Error("Error Finding Wps with layerId" + request.LayerId + " : " + ex.Message);
            }
            return response;
        }

        public StickHistoryTestSetsResponse Get(GetStickHistoryTestSets request) {
            var response = new StickHistoryTestSetsResponse();

            var testSetRepo = new Repository<StickTestSetEntity>();
            var testSets =
                testSetRepo
                    .Query()
                    .SelectMany(x => x.StickWps.StickTestSets)
                    .Where(y => (y.StickWps.ParentId == request.WpsParentId || y.StickWps.Id == request.WpsParentId) && y.User.Id == request.UserId)
                    .Distinct()
                    .ToList();

            // With no matching sets, StickTestSets is left as the response created it.
            if (testSets.Any()) {
                response.StickTestSets = testSets
                    .Select(testSetEntity => StickTestDataMapping.MapToDto(testSetEntity))
                    .ToList();
            }

            return response;
        }

        public GetStickAssignmentHighScoreByUserResponse Get(GetStickAssignmentHighScoreByUserRequest request) {
            var response = new GetStickAssignmentHighScoreByUserResponse();

            var testSetRepo = new Repository<StickSummaryInfoEntity>();
            var summaryInfo =
                    testSetRepo
                        .Query()
                        .FirstOrDefault(s => s.StickWpsId == request.WpsParentId && s.UserId == request.UserId);

            // A user with no summary row for this WPS gets 0 instead of an error.
            response.HighScore = summaryInfo == null ? 0 : summaryInfo.HighScore;

            return response;
        }
    }
}
