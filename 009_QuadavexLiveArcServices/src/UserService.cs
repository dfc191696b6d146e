/*
 * Handles user requests for a ServiceStack service: listing users, finding one user by id or by a
 * test layer, finding a user's most recent test under a WPS parent, deleting users along with
 * their test data, and saving stick preferences. Each handler creates its own repositories, fills
 * a response and sets Success. On any exception it logs the message and returns Success false
 * instead of throwing. Standard tests and stick tests follow parallel entity chains: set, then
 * test, then layer.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Mapping;
using ServiceStack.ServiceInterface;
using log4net;

using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Entities.Mig;
using Quadavex.LiveArc.DataAccess.Entities.Stick;
using Quadavex.LiveArc.DataAccess.Repositories;

namespace Quadavex.LiveArc.Services
{
	public class UserService : Service
	{
		/// <summary>
		/// One logger is shared by all instances, so every handler's error messages go to the same
		/// UserService log.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger( typeof (UserService) );

		public UserResponse Get( GetUsers request )
		{
			var response = new UserResponse();
			try
			{
				var userRepository = new Repository<UserEntity>();
				foreach ( var userEntity in userRepository.Query() )
				{
					// The flag is re-checked for each user, so every entity in one response uses
					// the same mapping variant.
					if (request.IncludeTestSets)
					{
						response.Users.Add( UserMapping.MapToUserManualWithTestSets(userEntity) );
					}
					else
					{
						response.Users.Add( UserMapping.MapToUserManual( userEntity ) );
					}
				}
				// If the repository holds no users, the list stays empty and Success is still
				// true.
				response.Success = true;
			}
			catch ( Exception e )
			{
				response.Success = false;
				log.Error( "Problem getting users: " + e.Message );
			}
			return response;
		}

		public UserResponse Get( GetUserById request )
		{
			var response = new UserResponse();
			try
			{
				var userRep = new Repository<UserEntity>();
				var userEntity = userRep.Query().FirstOrDefault( u => u.Id.Equals( request.Id ) );
				// Throwing here sends a missing id to the catch block, so the caller gets an empty
				// Users list with Success false rather than a null entry.
				if ( userEntity == null ) throw new ArgumentException( "Cannot find user record." );
				response.Users.Add( UserMapping.MapToUser( userEntity ) );
				response.Success = true;
			}
			catch ( Exception e )
			{
				response.Success = false;
				log.Error( "Problem getting users: " + e.Message );
			}
			return response;
		}

		public UserResponse Get( GetUserByTestLayerId request )
		{
			var response = new UserResponse();
			try
			{
				var testLayerRep = new Repository<TestLayerEntity>();
				// First throws when no layer has the id, and a null Test, TestSet or User in the
				// chain also throws; both cases end in the catch with Success false.
				var testLayer = testLayerRep.Query().First( l => l.Id == request.TestLayerId );
				response.Users.Add( UserMapping.MapToUser( testLayer.Test.TestSet.User ) );
				response.Success = true;
			}
			catch ( Exception e )
			{
				response.Success = false;
				log.Error( "Error Finding User with test layer id and wps id: " + e.Message );
			}
			return response;


		}

		public GetLastTestForUserResponse Get(GetLastTestForUser request)
		{
			var response = new GetLastTestForUserResponse();

			try
			{
				var waddSetRepo = new Repository<TestSetEntity>();
				// ToList loads the filtered sets first, so the date sort runs in memory. OrderBy
				// is ascending and stable, so LastOrDefault gets the latest TestDate, and on a tie
				// the set that came last from the query.
				var orderedTestSetsList =
					waddSetRepo.Query()
						.Where(ts => ts.User.Id == request.UserId && ts.Wps.ParentId == request.WpsParentId)
						.ToList()
						.OrderBy(t => t.TestDate);

				var lastTestSet = orderedTestSetsList.LastOrDefault();

				if (lastTestSet != null)
				{
					//Get the last test entity
					var lastTest = lastTestSet.Tests.OrderBy(t => t.Id).LastOrDefault();
					// Within the chosen set, the test with the highest Id counts as the last one,
					// not the one with the latest date.
					response.Test = WpsMapping.MapToTest(lastTest);

					// The check is an exact, case-sensitive match on "mm". Any other unit string
					// is treated as inches and multiplied by about 25.4. For example, a width of
					// 0.5 becomes roughly 12.7 mm.
					if (lastTestSet.Wps.ScorePaddingUnits == "mm")
					{
						response.PreScorePaddingValueAsMM = lastTestSet.Wps.PreScorePaddingWidth;
						response.PostScorePaddingValueAsMM = lastTestSet.Wps.PostScorePaddingWidth;
				}
				else
					{
						response.PreScorePaddingValueAsMM = lastTestSet.Wps.PreScorePaddingWidth *
						                                    25.399999618530273;
						response.PostScorePaddingValueAsMM = lastTestSet.Wps.PostScorePaddingWidth *
						                                     25.399999618530273;
				}
				}
				else
				{
					// A user with no matching set returns a null Test with Success true, which
					// keeps "no previous test" separate from a failed lookup.
					response.Test = null;
				}

				response.Success = true;
			}
			catch (Exception e)
			{
				response.Test = null;
				response.Success = false;
				log.Error("Error Finding last user test" + request.WpsParentId + " : " + e.Message);
			}

			return response;
		}

		/// <summary>
		/// Mirrors the standard lookup but uses the stick chain: StickTestSet, StickWps,
		/// StickTests.
		/// </summary>
		public GetLastStickTestForUserResponse Get(GetLastStickTestForUser request)
		{
			var response = new GetLastStickTestForUserResponse();

			try
			{
				var waddSetRepo = new Repository<StickTestSetEntity>();
				var orderedTestSetsList =
					waddSetRepo.Query()
						.Where(ts => ts.User.Id == request.UserId && ts.StickWps.ParentId == request.WpsParentId)
						.ToList()
						.OrderBy(t => t.TestDate);

				var lastTestSet = orderedTestSetsList.LastOrDefault();

				if (lastTestSet != null)
				{
					//Get the last test entity
					var lastTest = lastTestSet.StickTests.OrderBy(t => t.Id).LastOrDefault();
					response.Test = ServiceModels.Stick.Mapping.StickWpsMapping.MapToStickTest(lastTest);

					// Uses the same unit rule as the standard path: only "mm" is copied unchanged,
					// and everything else is scaled by about 25.4.
					if (lastTestSet.StickWps.ScorePaddingUnits == "mm")
					{
						response.PreScorePaddingValueAsMM = lastTestSet.StickWps.PreScorePaddingWidth;
						response.PostScorePaddingValueAsMM = lastTestSet.StickWps.PostScorePaddingWidth;
					}
					else
					{
						response.PreScorePaddingValueAsMM = lastTestSet.StickWps.PreScorePaddingWidth *
															25.399999618530273;
						response.PostScorePaddingValueAsMM = lastTestSet.StickWps.PostScorePaddingWidth *
															 25.399999618530273;
					}
				}
				else
				{
					response.Test = null;
				}

				response.Success = true;
			}
			catch (Exception e)
			{
				response.Test = null;
				response.Success = false;
				log.Error("Error Finding last user test" + request.WpsParentId + " : " + e.Message);
			}

			return response;
		}

		public UserResponse Get(GetUserByStickTestLayerId request)
		{
			var response = new UserResponse();
			try
			{
				var testLayerRep = new Repository<StickTestLayerEntity>();
				// As in the standard layer lookup, a missing layer or a broken StickTest to
				// StickTestSet to User chain makes Success false.
				var testLayer = testLayerRep.Query().First(l => l.Id == request.StickTestLayerId);
				response.Users.Add(UserMapping.MapToUser(testLayer.StickTest.StickTestSet.User));
				response.Success = true;
			}
			catch (Exception e)
			{
				response.Success = false;
				log.Error("Error Finding User with test layer id and wps id: " + e.Message);
			}
			return response;
		}

		/// <summary>
		/// Deletes each requested user bottom-up. Roles go first, then each test set's layers,
		/// tests and set, then the stick equivalents, then preferences, and last the user.
		/// Requested ids that match no user are skipped.
		/// </summary>
		public DeleteUserResponse Post(DeleteUsers request)
		{
			var response = new DeleteUserResponse();
			var sw = new Stopwatch();
			sw.Start();
			try
			{
				var userIdsToDelete = request.UserIds;
				var userStickPreferencesRepo = new Repository<UserStickPreferencesEntity>(true);
				var userRepo = new Repository<UserEntity>(true);
				var wpsRepo = new Repository<WpsEntity>(true);
				var stickWpsRepo = new Repository<StickWpsEntity>(true);
				var wpsLayerRepo = new Repository<WpsLayerEntity>(true);
				var stickWpsLayerRepo = new Repository<StickWpsLayerEntity>(true);
				var testSetRepo = new Repository<TestSetEntity>(true);
				var stickTestSetRepo = new Repository<StickTestSetEntity>(true);
				var testRepo = new Repository<TestEntity>(true);
				var stickTestRepo = new Repository<StickTestEntity>(true);
				var testLayerRepo = new Repository<TestLayerEntity>(true);
				var stickTestLayerRepo = new Repository<StickTestLayerEntity>(true);
				var rolesRepo = new Repository<RoleEntity>(true);

				Debug.WriteLine(sw.ElapsedMilliseconds + " - Finding Users");
				// If a failure happens partway through, users handled earlier in this loop have
				// already been saved, even though the response reports Success false.
				var usersToDelete = userRepo.Query().Where((user) => userIdsToDelete.Contains(user.Id)).ToList();
				foreach (var user in usersToDelete)
				{
					// ToList takes a snapshot, so deleting roles does not change the collection
					// while it is being enumerated.
					foreach (var role in user.Roles.ToList())
					{
						rolesRepo.Delete(role);
					}
					foreach (var testset in user.TestSets.ToList())
					{
						// Each parent reference is cleared and the entity is updated before it is
						// deleted, at every level of the chain.
						testset.User = null;
						testset.Wps = null;
						foreach (var test in testset.Tests.ToList())
						{
							test.TestSet = null;
							foreach (var testLayer in test.TestLayers.ToList())
							{
								testLayer.Test = null;
								// Ids of deleted layers are collected so the caller learns which
								// layers were removed. The list can hold entries even when a later
								// step fails.
								response.LayerIds.Add(testLayer.Id);
								testLayerRepo.Update(testLayer);
								testLayerRepo.Delete(testLayer);
							}
							testRepo.Update(test);
							testRepo.Delete(test);
						}
						testSetRepo.Update(testset);
						testSetRepo.Delete(testset);
					}
					// Saves after the standard test data and again after the stick data, before
					// the user row itself is removed.
					userRepo.SaveChanges();

					foreach (var stickTestSet in user.StickTestSets.ToList())
					{
						stickTestSet.User = null;
						stickTestSet.StickWps = null;
						foreach (var stickTest in stickTestSet.StickTests.ToList())
						{
							stickTest.StickTestSet = null;
							foreach (var stickTestLayer in stickTest.StickTestLayers.ToList())
							{
								stickTestLayer.StickTest = null;
								response.StickLayerIds.Add(stickTestLayer.Id);
								stickTestLayerRepo.Update(stickTestLayer);
								stickTestLayerRepo.Delete(stickTestLayer);
							}
							stickTestRepo.Update(stickTest);
							stickTestRepo.Delete(stickTest);
						}
						stickTestSetRepo.Update(stickTestSet);
						stickTestSetRepo.Delete(stickTestSet);
					}
					userRepo.SaveChanges();

					// Not every user has stick preferences, so the delete runs only when a record
					// exists.
					if (user.UserStickPreferences != null)
					{
						userStickPreferencesRepo.Delete(user.UserStickPreferences);
					}

					userRepo.Delete(user);
					userRepo.SaveChanges();
				}
				// The elapsed times go only to debug output and do not affect the response.
				Debug.WriteLine(sw.ElapsedMilliseconds + " - Saving Changes");
				response.Success = true;
				Debug.WriteLine(sw.ElapsedMilliseconds + " - Finished");
				sw.Stop();
			}
			catch (Exception e)
			{
				response.Success = false;
				log.Error("Problem deleting users: " + e.Message);
				sw.Stop();
			}

			return response;
		}

		/// <summary>
		/// Works as an upsert keyed on UserId. A new record is created if none exists, and
		/// otherwise all eight positions are overwritten. A null UserStickPreferences in the
		/// request throws and ends with Success false.
		/// </summary>
		public UpdateUserStickPreferencesResponse Post(UpdateUserStickPreferences request)
		{
			var response = new UpdateUserStickPreferencesResponse();
			try
			{
				var userPrefsRepo = new Repository<UserStickPreferencesEntity>();

				var entity =
					userPrefsRepo.Query().FirstOrDefault(sp => sp.UserId == request.UserId);

				if (entity == null)
				{
					entity = new UserStickPreferencesEntity()
					{
						UserId = request.UserId,
						Pos1F = request.UserStickPreferences.Pos1F,
						Pos2F = request.UserStickPreferences.Pos2F,
						Pos3F = request.UserStickPreferences.Pos3F,
						Pos4F = request.UserStickPreferences.Pos4F,
						Pos1G = request.UserStickPreferences.Pos1G,
						Pos2G = request.UserStickPreferences.Pos2G,
						Pos3G = request.UserStickPreferences.Pos3G,
						Pos4G = request.UserStickPreferences.Pos4G
					};
					userPrefsRepo.Add(entity);
				}
				else
				{
					entity.Pos1F = request.UserStickPreferences.Pos1F;
					entity.Pos2F = request.UserStickPreferences.Pos2F;
					entity.Pos3F = request.UserStickPreferences.Pos3F;
					entity.Pos4F = request.UserStickPreferences.Pos4F;
					entity.Pos1G = request.UserStickPreferences.Pos1G;
					entity.Pos2G = request.UserStickPreferences.Pos2G;
					entity.Pos3G = request.UserStickPreferences.Pos3G;
					entity.Pos4G = request.UserStickPreferences.Pos4G;
					userPrefsRepo.Update(entity);
				}
				// One SaveChanges call persists either the added entity or the updated one.
				userPrefsRepo.SaveChanges();
				response.Success = true;
			}
			catch (Exception e)
			{
				response.Success = false;
				log.Error("Problem saving UserStickPreferences: " + e.Message);
			}
			return response;
		}
	}
}
