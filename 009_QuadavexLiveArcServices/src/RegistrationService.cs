/*
 * Registers a new user. It rejects the request if a user with the same username already exists;
 * otherwise it maps the request's user to a UserEntity, attaches the supplied password hash and
 * saves it through the repository. Any failure, the duplicate included, comes back as Success =
 * false with the innermost exception's message.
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
    internal class RegistrationService : Service
    {
        private static readonly ILog log = LogManager.GetLogger(typeof(RegistrationService));

        public RegistrationResponse Post(Registration request)
        {
            RegistrationResponse response = new RegistrationResponse();

            try
            {
                Repository<UserEntity> repo = new Repository<UserEntity>();
                UserEntity userEntity = repo.Query().FirstOrDefault(u => u.Username.Equals(request.User.Username));
                if (userEntity != null)
                    throw new ArgumentException("Duplicate User Name. Please choose a different user name.");

                userEntity = UserMapping.MapToUserEntity(request.User);
                // The hash is stored exactly as received; no hashing happens here.
                userEntity.PasswordHash = request.PasswordHash;

                repo.Add(userEntity);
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
