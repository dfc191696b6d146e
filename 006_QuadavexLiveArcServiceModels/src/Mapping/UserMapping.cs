/*
 * Maps users between the data-access entities and the service models. MapToUserEntity and
 * MapToUser rely on ServiceStack's TranslateTo for same-named properties, then copy the eight
 * stick position preferences and the roles explicitly. The two Manual methods list each copied
 * property instead, so a property added to both types is not carried over until it is added to
 * these lists. MapToUserManualWithTestSets also rebuilds the user's test sets and stick test sets,
 * with their tests and layers, as new service-model objects.
 */
using Quadavex.LiveArc.DataAccess.Entities;
using System.Linq;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using ServiceStack.Common;

namespace Quadavex.LiveArc.ServiceModels.Mapping
{
    public static class UserMapping
    {
        /// <summary>
        /// Turns a service-model user into a new entity; each role string becomes a RoleEntity
        /// wrapping it.
        /// </summary>
        public static UserEntity MapToUserEntity(this User user)
        {
            var uEntity = user.TranslateTo<UserEntity>();

            // The eight positions are assigned into the UserStickPreferences objects both sides
            // already hold, so both must be non-null after TranslateTo or these lines throw.
            uEntity.UserStickPreferences.Pos1F = user.UserStickPreferences.Pos1F;
            uEntity.UserStickPreferences.Pos2F = user.UserStickPreferences.Pos2F;
            uEntity.UserStickPreferences.Pos3F = user.UserStickPreferences.Pos3F;
            uEntity.UserStickPreferences.Pos4F = user.UserStickPreferences.Pos4F;
            uEntity.UserStickPreferences.Pos1G = user.UserStickPreferences.Pos1G;
            uEntity.UserStickPreferences.Pos2G = user.UserStickPreferences.Pos2G;
            uEntity.UserStickPreferences.Pos3G = user.UserStickPreferences.Pos3G;
            uEntity.UserStickPreferences.Pos4G = user.UserStickPreferences.Pos4G;
            // Add appends, so any roles already in uEntity.Roles after TranslateTo stay alongside
            // the new ones; a null user.Roles throws here.
            user.Roles.ForEach(r => uEntity.Roles.Add(new RoleEntity { Role = r }));
            return uEntity;
        }

        /// <summary>
        /// Reverse of MapToUserEntity: each RoleEntity is reduced back to its Role string.
        /// </summary>
        public static User MapToUser(this UserEntity userEntity)
        {
            var user = userEntity.TranslateTo<User>();
            // As in MapToUserEntity, the preferences are written into the object the new User
            // already holds rather than replacing it.
            user.UserStickPreferences.Pos1F = userEntity.UserStickPreferences.Pos1F;
            user.UserStickPreferences.Pos2F = userEntity.UserStickPreferences.Pos2F;
            user.UserStickPreferences.Pos3F = userEntity.UserStickPreferences.Pos3F;
            user.UserStickPreferences.Pos4F = userEntity.UserStickPreferences.Pos4F;
            user.UserStickPreferences.Pos1G = userEntity.UserStickPreferences.Pos1G;
            user.UserStickPreferences.Pos2G = userEntity.UserStickPreferences.Pos2G;
            user.UserStickPreferences.Pos3G = userEntity.UserStickPreferences.Pos3G;
            user.UserStickPreferences.Pos4G = userEntity.UserStickPreferences.Pos4G;
            // ToList copies the entity roles into a List so that List.ForEach can run over them;
            // the role strings are appended to user.Roles.
            userEntity.Roles.ToList().ForEach(x => user.Roles.Add(x.Role));

            return user;
        }

        /// <summary>
        /// Builds the User from an explicit property list instead of TranslateTo; properties not
        /// listed, such as the test sets, keep whatever the User constructor gives them.
        /// </summary>
        public static User MapToUserManual(this UserEntity userEntity)
        {
            var user = new User
            {
                Email = userEntity.Email,
                FirstName = userEntity.FirstName,
                LastName = userEntity.LastName,
                HasSeenAssignmentSelectionToast = userEntity.HasSeenAssignmentSelectionToast,
                HasSeenModeToggleToast = userEntity.HasSeenModeToggleToast,
                HasSeenSimFeedbackToast = userEntity.HasSeenSimFeedbackToast,
                HasSeenSmartGuideMessage = userEntity.HasSeenSmartGuideMessage,
                HasSeenSmartGunNavMessage = userEntity.HasSeenSmartGunNavMessage,
                HasSeenSmartStingerGuideMessage = userEntity.HasSeenSmartStingerGuideMessage,
                HasSeenSmartStingerNavMessage = userEntity.HasSeenSmartStingerNavMessage,
                HasSeenTackingTouchDoneToast = userEntity.HasSeenTackingTouchDoneToast,
                HasSeenWeldFeedbackToast = userEntity.HasSeenWeldFeedbackToast,
                RegistrationDate = userEntity.RegistrationDate,
                HasSeenWPSToast = userEntity.HasSeenWPSToast,
                IsLeftHanded = userEntity.IsLeftHanded,
                Id = userEntity.Id,
                UserId = userEntity.UserId,
                Username = userEntity.Username
            };

            // Stick preferences and roles follow the same steps as in MapToUser.
            user.UserStickPreferences.Pos1F = userEntity.UserStickPreferences.Pos1F;
            user.UserStickPreferences.Pos2F = userEntity.UserStickPreferences.Pos2F;
            user.UserStickPreferences.Pos3F = userEntity.UserStickPreferences.Pos3F;
            user.UserStickPreferences.Pos4F = userEntity.UserStickPreferences.Pos4F;
            user.UserStickPreferences.Pos1G = userEntity.UserStickPreferences.Pos1G;
            user.UserStickPreferences.Pos2G = userEntity.UserStickPreferences.Pos2G;
            user.UserStickPreferences.Pos3G = userEntity.UserStickPreferences.Pos3G;
            user.UserStickPreferences.Pos4G = userEntity.UserStickPreferences.Pos4G;
            userEntity.Roles.ToList().ForEach(x => user.Roles.Add(x.Role));

            return user;
        }

        /// <summary>
        /// Copies the same user fields as MapToUserManual, plus a deep rebuild of both test-set
        /// trees: each entity set, test and layer becomes a new service-model object added to the
        /// matching collection.
        /// </summary>
        public static User MapToUserManualWithTestSets(this UserEntity userEntity)
        {
            var user = new User
            {
                Email = userEntity.Email,
                FirstName = userEntity.FirstName,
                LastName = userEntity.LastName,
                HasSeenAssignmentSelectionToast = userEntity.HasSeenAssignmentSelectionToast,
                HasSeenModeToggleToast = userEntity.HasSeenModeToggleToast,
                HasSeenSimFeedbackToast = userEntity.HasSeenSimFeedbackToast,
                HasSeenSmartGuideMessage = userEntity.HasSeenSmartGuideMessage,
                HasSeenSmartGunNavMessage = userEntity.HasSeenSmartGunNavMessage,
                HasSeenSmartStingerGuideMessage = userEntity.HasSeenSmartStingerGuideMessage,
                HasSeenSmartStingerNavMessage = userEntity.HasSeenSmartStingerNavMessage,
                HasSeenTackingTouchDoneToast = userEntity.HasSeenTackingTouchDoneToast,
                HasSeenWeldFeedbackToast = userEntity.HasSeenWeldFeedbackToast,
                RegistrationDate = userEntity.RegistrationDate,
                HasSeenWPSToast = userEntity.HasSeenWPSToast,
                IsLeftHanded = userEntity.IsLeftHanded,
                Id = userEntity.Id,
                UserId = userEntity.UserId,
                Username = userEntity.Username
            };

            user.UserStickPreferences.Pos1F = userEntity.UserStickPreferences.Pos1F;
            user.UserStickPreferences.Pos2F = userEntity.UserStickPreferences.Pos2F;
            user.UserStickPreferences.Pos3F = userEntity.UserStickPreferences.Pos3F;
            user.UserStickPreferences.Pos4F = userEntity.UserStickPreferences.Pos4F;
            user.UserStickPreferences.Pos1G = userEntity.UserStickPreferences.Pos1G;
            user.UserStickPreferences.Pos2G = userEntity.UserStickPreferences.Pos2G;
            user.UserStickPreferences.Pos3G = userEntity.UserStickPreferences.Pos3G;
            user.UserStickPreferences.Pos4G = userEntity.UserStickPreferences.Pos4G;
            userEntity.Roles.ToList().ForEach(x => user.Roles.Add(x.Role));

            // Each set reads t.Wps.Id, so every test set entity needs its Wps loaded; a null Wps
            // throws.
            foreach (var t in userEntity.TestSets)
            {
                var testSet = new TestSet
                                     {
                                         TestDate = t.TestDate,
                                         Id = t.Id,
                                         WpsId = t.Wps.Id
                                     };
                // Order follows the entity collections, and nothing is filtered or sorted, so
                // incomplete and non-weld layers are copied too.
                foreach (var t1 in t.Tests)
                {
                    // Only CalibrationLength, Id and WeldMode are copied onto the test; its layers
                    // are added below.
                    var test = new Test
                    {
                        CalibrationLength = t1.CalibrationLength,
                        Id = t1.Id,
                        WeldMode = t1.WeldMode
                    };

                    foreach (var t2 in t1.TestLayers)
                    {
                        // The score fields, the inflection point indexes and timestamps, the
                        // status string and the run date are copied as is, so Test's mean later
                        // sees the same values the entity stored.
                        var testLayer = new TestLayer
                            {
                                AimScore = t2.AimScore,
                                AmperageScore = t2.AmperageScore,
                                CTWDScore = t2.CTWDScore,
                                HasArcCharacteristics = t2.HasArcCharacteristics,
                                Id = t2.Id,
                                LayerNumber = t2.LayerNumber,
                                PassFailIncomplete = t2.PassFailIncomplete,
                                PreScoreInflectionPointIndex = t2.PreScoreInflectionPointIndex,
                                PreScoreInflectionPointTimeStamp = t2.PreScoreInflectionPointTimeStamp,
                                PostScoreInflectionPointIndex = t2.PostScoreInflectionPointIndex,
                                PostScoreInflectionPointTimeStamp = t2.PostScoreInflectionPointTimeStamp,
                                TravelAngleScore = t2.TravelAngleScore,
                                TotalScore = t2.TotalScore,
                                TravelSpeedScore = t2.TravelSpeedScore,
                                WorkAngleScore = t2.WorkAngleScore,
                                RunDate = t2.RunDate,
                                WeldMode = t2.WeldMode,
                                VoltageScore = t2.VoltageScore
                            };
                        test.TestLayers.Add(testLayer);
                    }
                    testSet.Tests.Add(test);
                }
                user.TestSets.Add(testSet);
            }

            // Stick sets get the same three-level rebuild, using the stick-specific types.
            foreach (var t in userEntity.StickTestSets)
            {
                // As with WpsId, StickWps must be loaded for every stick test set.
                var testSet = new StickTestSet
                {
                    TestDate = t.TestDate,
                    Id = t.Id,
                    StickWpsId = t.StickWps.Id
                };
                foreach (var t1 in t.StickTests)
                {
                    // Only CalibrationLength and Id are copied here, while the plain test copy
                    // above also takes WeldMode.
                    var test = new StickTest
                    {
                        CalibrationLength = t1.CalibrationLength,
                        Id = t1.Id,
                    };

                    foreach (var t2 in t1.StickTestLayers)
                    {
                        // Stick layers copy the arc-length scores (ArcLengthIndexScore,
                        // ArcLengthScore) in place of the aim and CTWD scores copied for plain
                        // layers, and they have no HasArcCharacteristics.
                        var testLayer = new StickTestLayer
                        {
                            AmperageScore = t2.AmperageScore,
                            ArcLengthIndexScore = t2.ArcLengthIndexScore,
                            Id = t2.Id,
                            LayerNumber = t2.LayerNumber,
                            PassFailIncomplete = t2.PassFailIncomplete,
                            PreScoreInflectionPointIndex = t2.PreScoreInflectionPointIndex,
                            PreScoreInflectionPointTimeStamp = t2.PreScoreInflectionPointTimeStamp,
                            PostScoreInflectionPointIndex = t2.PostScoreInflectionPointIndex,
                            PostScoreInflectionPointTimeStamp = t2.PostScoreInflectionPointTimeStamp,
                            TravelAngleScore = t2.TravelAngleScore,
                            TotalScore = t2.TotalScore,
                            TravelSpeedScore = t2.TravelSpeedScore,
                            WorkAngleScore = t2.WorkAngleScore,
                            RunDate = t2.RunDate,
                            WeldMode = t2.WeldMode,
                            VoltageScore = t2.VoltageScore,
                            ArcLengthScore = t2.ArcLengthScore
                        };
                        test.StickTestLayers.Add(testLayer);
                    }
                    testSet.StickTests.Add(test);
                }
                user.StickTestSets.Add(testSet);
            }

            // The returned User holds new set, test and layer objects, so changing them does not
            // touch the entity graph.
            return user;
        }
    }
}
