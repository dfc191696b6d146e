/*
 * Handles three profile-update requests against stored user records. Each handler builds its own
 * Repository<UserEntity>, looks the user up by Id, copies request values onto the entity, stamps
 * ObjDates.Updated, and then calls Update followed by SaveChanges. No state is shared between
 * calls apart from the static logger. Every failure, including the ArgumentExceptions thrown by
 * the validation checks, is caught in the same handler. It comes back as Success = false with the
 * innermost exception message, so callers never receive an exception.
 */
using log4net;
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Repositories;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Mapping;
using Quadavex.LiveArc.ServiceModels.Models;
using ServiceStack.ServiceInterface;
using System;
using System.Linq;

namespace Quadavex.LiveArc.Services
{
    internal class ProfileService : Service
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(ProfileService));

        /// <summary>
        /// Changes only the four seen-message flags. A user not found is reported through the
        /// response with Success = false, not by throwing.
        /// </summary>
        public UpdateProfileMessagesResponse Post(UpdateProfileMessage request)
        {
            UpdateProfileMessagesResponse response = new UpdateProfileMessagesResponse();

            try
            {
                Repository<UserEntity> repo = new Repository<UserEntity>();
                UserEntity userEntity = repo.Query().FirstOrDefault(u => u.Id.Equals(request.UserId));
                if (userEntity != null)
                {
                    // The request's HasSeenSmartGunMessage value is the one written to the
                    // entity's HasSeenSmartGuideMessage.
                    userEntity.HasSeenSmartGuideMessage = request.HasSeenSmartGunMessage;
                    userEntity.HasSeenSmartGunNavMessage = request.HasSeenSmartGunNavMessage;
                    userEntity.HasSeenSmartStingerGuideMessage = request.HasSeenSmartStingerGuideMessage;
                    userEntity.HasSeenSmartStingerNavMessage = request.HasSeenSmartStingerNavMessage;
                    userEntity.ObjDates.Updated = DateTime.Now;

                    // Success is set only after both Update and SaveChanges return without
                    // throwing.
                    repo.Update(userEntity);
                    repo.SaveChanges();
                    response.Success = true;

                }
                else
                {
                    response.Success = false;
                    response.ResponseStatus.Message = "Could not find user";
                }
            }
            catch (Exception ex)
            {
                response.Success = false;
                // GetBaseException unwraps to the innermost exception, so the caller sees the root
                // cause rather than a wrapper's message.
                response.ResponseStatus.Message = ex.GetBaseException().Message;
                log.Error("Post: " + ex.GetBaseException().Message);
            }

            return response;
        }


        /// <summary>
        /// Runs its checks in a fixed order: the user exists, the username is unique, the roles are
        /// a subset of the current ones, and the current password is given and matches. The first
        /// failure throws, and the catch turns that message into the response, so nothing is
        /// changed or saved.
        /// </summary>
        public UpdateProfileResponse Post(UpdateProfile request)
        {
            UpdateProfileResponse response = new UpdateProfileResponse();

            try
            {
                Repository<UserEntity> repo = new Repository<UserEntity>();

                UserEntity userEntity = repo.Query().FirstOrDefault(u => u.Id.Equals(request.User.Id));
                if (userEntity == null)
                    throw new ArgumentException("Cannot find user record.");

                //make sure no duplicate user name
                UserEntity dupUser = repo.Query().FirstOrDefault(user => user.Username == request.User.Username && user.Id != request.User.Id);
                // The Id exclusion lets users keep their own name. For example, user 5 saving
                // "amy" passes, but if user 9 already holds "amy" the request is rejected.
                if (dupUser != null)
                    throw new ArgumentException("Duplicate User Name. Cannot rename user to this name.");

                // Every requested role must already be on the entity, so roles can be dropped but
                // not added. With stored {A, B}, a request for {A} passes and a request for {A, C}
                // throws.
                if (request.User.Roles.Any(r => !userEntity.Roles.Any(e => e.Role == r)))
                    throw new ArgumentException("Cannot add roles to this user.");

                if (request.NewPasswordHash != null && string.IsNullOrWhiteSpace(request.ExstingPasswordHash))
                    throw new ArgumentException("Current Password is incorrect.");

                // When an existing hash is supplied, it is checked even if no new password is
                // being set.
                if (!string.IsNullOrWhiteSpace(request.ExstingPasswordHash))
                {
                    UserEntity userWithEnteredPassword = repo.Query().FirstOrDefault(u => u.Id.Equals(request.User.Id) && u.PasswordHash.Equals(request.ExstingPasswordHash));
                    if (userWithEnteredPassword == null)
                        throw new ArgumentException("Current Password is incorrect.");
                }

                userEntity.UserId = request.User.UserId;
                userEntity.FirstName = request.User.FirstName;
                userEntity.LastName = request.User.LastName;
                userEntity.IsLeftHanded = request.User.IsLeftHanded;
                userEntity.HasSeenSmartGuideMessage = request.User.HasSeenSmartGuideMessage;
                userEntity.HasSeenSmartGunNavMessage = request.User.HasSeenSmartGunNavMessage;
                userEntity.HasSeenSmartStingerGuideMessage = request.User.HasSeenSmartStingerGuideMessage;
                userEntity.HasSeenSmartStingerNavMessage = request.User.HasSeenSmartStingerNavMessage;
                userEntity.Email = request.User.Email;
                userEntity.Username = request.User.Username;
                // Roles are replaced by clearing the collection and rebuilding it from the
                // request. Because of the subset check above, the result is the requested subset.
                userEntity.Roles.Clear();
                request.User.Roles.ForEach(r => userEntity.Roles.Add(new RoleEntity() { Role = r }));

                // Only a null NewPasswordHash leaves the stored hash unchanged.
                if (request.NewPasswordHash != null)
                {
                    userEntity.PasswordHash = request.NewPasswordHash;
                }

                userEntity.ObjDates.Updated = DateTime.Now;

                repo.Update(userEntity);
                repo.SaveChanges();

                response.Success = true;
                // The returned User is mapped from the entity as saved, so it reflects the values
                // just written.
                response.User = UserMapping.MapToUser(userEntity);
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ResponseStatus.Message = ex.GetBaseException().Message;
                log.Error("Post: " + ex.GetBaseException().Message);
            }

            return response;
        }


        /// <summary>
        /// Uses the same lookup and duplicate-username check as the UpdateProfile handler, then
        /// copies the same fields. It has no role-subset or current-password step, so the requested
        /// roles replace the stored ones outright, and a non-null NewPasswordHash is stored without
        /// any existing hash.
        /// </summary>
        public UpdateProfileResponse Post(InstructorUpdateStudentProfile request)
        {
            UpdateProfileResponse response = new UpdateProfileResponse();

            try
            {
                Repository<UserEntity> repo = new Repository<UserEntity>();

                UserEntity userEntity = repo.Query().FirstOrDefault(u => u.Id.Equals(request.User.Id));
                if (userEntity == null)
                    throw new ArgumentException("Cannot find user record.");

                UserEntity dupUser = repo.Query().FirstOrDefault(user => user.Username == request.User.Username && user.Id != request.User.Id);
                if (dupUser != null)
                    throw new ArgumentException("Duplicate User Name. Cannot rename user to this name.");

                userEntity.UserId = request.User.UserId;
                userEntity.FirstName = request.User.FirstName;
                userEntity.LastName = request.User.LastName;
                userEntity.IsLeftHanded = request.User.IsLeftHanded;
                userEntity.HasSeenSmartGuideMessage = request.User.HasSeenSmartGuideMessage;
                userEntity.HasSeenSmartGunNavMessage = request.User.HasSeenSmartGunNavMessage;
                userEntity.HasSeenSmartStingerGuideMessage = request.User.HasSeenSmartStingerGuideMessage;
                userEntity.HasSeenSmartStingerNavMessage = request.User.HasSeenSmartStingerNavMessage;
                userEntity.Email = request.User.Email;
                userEntity.Username = request.User.Username;
                userEntity.Roles.Clear();
                request.User.Roles.ForEach(r => userEntity.Roles.Add(new RoleEntity() { Role = r }));

                if (request.NewPasswordHash != null)
                {
                    userEntity.PasswordHash = request.NewPasswordHash;
                }

                userEntity.ObjDates.Updated = DateTime.Now;

                repo.Update(userEntity);
                repo.SaveChanges();

                response.Success = true;
                response.User = UserMapping.MapToUser(userEntity);
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ResponseStatus.Message = ex.GetBaseException().Message;
                log.Error("Post: " + ex.GetBaseException().Message);
            }

            return response;
        }

    }
}
