/*
 * Handles three requests against the user table: a login that matches user name and password hash,
 * an instructor opening a student's record by user name alone, and an instructor or system
 * administrator setting another user's password hash. Each handler creates its own
 * Repository<UserEntity> and raises an ArgumentException when no matching row is found. Its catch
 * then sets Success to false, puts the innermost exception's message in ResponseStatus.Message and
 * logs it, so a failure comes back inside the response instead of being thrown.
 */
using log4net;
using Quadavex.LiveArc.DataAccess.Entities;
using Quadavex.LiveArc.DataAccess.Repositories;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Mapping;
using ServiceStack.ServiceInterface;
using System;
using System.Linq;

namespace Quadavex.LiveArc.Services
{
    /// <summary>
    /// Logs users in against the user name and password hash that RegistrationService stores.
    /// </summary>
    internal class LoginService : Service
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(LoginService));

        public LoginResponse Get(Login request)
        {
            LoginResponse response = new LoginResponse();

            try
            {
                Repository<UserEntity> repo = new Repository<UserEntity>();
                // The hash is compared exactly as sent, so the client must hash the password the
                // same way it was hashed when stored.
                UserEntity userEntity = repo.Query().FirstOrDefault(u => u.Username == request.Username && u.PasswordHash == request.PasswordHash);
                // A wrong name and a wrong hash give the same message.
                if (userEntity == null)
                    throw new ArgumentException("Invalid user name or password.");

                response.User = UserMapping.MapToUser(userEntity);
                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                // GetBaseException follows InnerException to the end, so a wrapped database error
                // reports its root message.
                response.ResponseStatus.Message = ex.GetBaseException().Message;
                log.Error("Get: " + ex.GetBaseException().Message);
            }

            return response;
        }

        /// <summary>
        /// An instructor, already logged in, opens a student's session without the student's password.
        /// </summary>
        public LoginResponse Get(InstructorLoginAsStudent request)
        {
            LoginResponse response = new LoginResponse();

            try
            {
                Repository<UserEntity> repo = new Repository<UserEntity>();
                // Only users holding the Student role match, so an existing non-student name fails
                // with "Cannot find student record."
                UserEntity userEntity = repo.Query().FirstOrDefault(u => u.Username == request.Username && u.Roles.Any(r => r.Role == UserRoles.Student));
                if (userEntity == null)
                    throw new ArgumentException("Cannot find student record.");

                response.User = UserMapping.MapToUser(userEntity);
                response.Success = true;
            }
            catch (Exception ex)
            {
                response.Success = false;
                response.ResponseStatus.Message = ex.GetBaseException().Message;
                log.Error("Get: " + ex.GetBaseException().Message);
            }

            return response;
        }

        /// <summary>
        /// An instructor or system administrator, by user name and password hash, gives a user a new
        /// password hash.
        /// </summary>
        public ResetPasswordResponse Post(ResetPassword request)
        {
            ResetPasswordResponse response = new ResetPasswordResponse();

            try
            {
                Repository<UserEntity> repo = new Repository<UserEntity>();
                // The caller's own name and hash are checked first, and either role is enough.
                UserEntity instructor = repo.Query().FirstOrDefault(u => u.Username == request.InstructorUsername && u.PasswordHash == request.InstructorPasswordHash
                    && u.Roles.Any(r => r.Role == UserRoles.Instructor || r.Role == UserRoles.SystemAdmin));
                if (instructor == null)
                    throw new ArgumentException("Invalid instructor user name or password.");

                // The target is matched by name only, so it can be any user.
                UserEntity userEntity = repo.Query().FirstOrDefault(u => u.Username == request.StudentUsername);
                if (userEntity == null)
                    throw new ArgumentException("Cannot find user record.");

                userEntity.PasswordHash = request.StudentNewPasswordHash;
                userEntity.ObjDates.Updated = DateTime.Now;
                repo.Update(userEntity);
                // Update marks the changed entity, and SaveChanges writes the new hash and the
                // Updated date.
                repo.SaveChanges();

                response.Success = true;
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
