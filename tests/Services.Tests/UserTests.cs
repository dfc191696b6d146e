/*
 * Registers users through the service and checks the account round trips. These cover refusing
 * duplicate names, storing stick preferences, login by password hash, instructor-only password
 * reset and login-as-student, and profile changes that need the current hash. Register is shared
 * with the stick tests so each test starts from a freshly named user. Register defaults to role
 * 100, and the tests give role 200 to the user who acts as instructor.
 */
using System.Linq;
using System.Net.Http;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.ServiceModels.Stick;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using Xunit;

namespace Services.Tests
{
    [Collection("Host")]
    public class UserTests
    {
        private readonly HostFixture _host;

        public UserTests(HostFixture host)
        {
            _host = host;
        }

        /// <summary>
        /// Posts the registration, then finds the new user by listing all users and picking the one
        /// with that name. Single throws if the name is missing or appears more than once, so each
        /// test needs a name no leftover user holds.
        /// </summary>
        public static User Register(HostFixture host, string username, string passwordHash, int role = 100)
        {
            var registration = new Registration { User = new User { Username = username, FirstName = username, Roles = { role } }, PasswordHash = passwordHash };
            Assert.True(host.Post<RegistrationResponse>(registration).Success);
            return host.Get<UserResponse>(new GetUsers()).Users.Single(u => u.Username == username);
        }

        [DatabaseFact]
        public void UsersAreRegisteredReadUpdatedAndDeleted()
        {
            var user = Register(_host, "ann", "hash-ann");
            // A second registration with the same username is refused with a message containing
            // "Duplicate".
            var duplicate = _host.Post<RegistrationResponse>(new Registration { User = new User { Username = "ann" }, PasswordHash = "other" });
            Assert.False(duplicate.Success);
            Assert.Contains("Duplicate", duplicate.ResponseStatus.Message);
            Assert.Equal(new[] { 100 }, user.Roles);

            var preferences = "{\"UserStickPreferences\":{\"Pos1F\":3,\"Pos2F\":1,\"Pos3F\":1,\"Pos4F\":1,\"Pos1G\":1,\"Pos2G\":1,\"Pos3G\":1,\"Pos4G\":2}}";
            // Preferences go as raw JSON to the route with the user id in its path, rather than as
            // a typed request.
            Assert.True(_host.Send<UpdateUserStickPreferencesResponse>(HttpMethod.Post, "UpdateUserStickPreferences/" + user.Id, preferences).Success);
            var read = _host.Get<UserResponse>(new GetUserById { Id = user.Id }).Users.Single();
            Assert.Equal("ann", read.Username);
            Assert.Equal(3, read.UserStickPreferences.Pos1F);
            Assert.Equal(2, read.UserStickPreferences.Pos4G);
            // Starting a test set leaves them as they are.
            var stickWps = _host.Get<GetStickAssignmentSummariesResponse>(new GetStickAssignmentSummaries { IncludeHiddenAssignments = true }).StickAssignmentSummaries.First();
            _host.Get<StickTestSetResponse>(new CreateAndGetStickTestSet { StickWpsId = stickWps.Id, UserId = user.Id });
            Assert.Equal(3, _host.Get<UserResponse>(new GetUserById { Id = user.Id }).Users.Single().UserStickPreferences.Pos1F);

            // After deletion the user is gone from the list, and a lookup by id fails.
            Assert.True(_host.Post<DeleteUserResponse>(new DeleteUsers { UserIds = { user.Id } }).Success);
            Assert.DoesNotContain(_host.Get<UserResponse>(new GetUsers()).Users, u => u.Username == "ann");
            Assert.False(_host.Get<UserResponse>(new GetUserById { Id = user.Id }).Success);
        }

        [DatabaseFact]
        public void UsersLogInAndAnInstructorResetsAStudentsPassword()
        {
            Register(_host, "fay", "hash-fay");
            // ivy gets role 200 and acts as instructor below, while fay keeps the default 100.
            Register(_host, "ivy", "hash-ivy", 200);
            // This route form puts the password hash in the path and the username in the query
            // string.
            var login = _host.Send<LoginResponse>(HttpMethod.Get, "Login/UserLogin/hash-fay?Username=fay", null);
            Assert.True(login.Success);
            Assert.Equal("fay", login.User.Username);
            var wrong = _host.Get<LoginResponse>(new Login { Username = "fay", PasswordHash = "hash-ivy" });
            Assert.False(wrong.Success);
            // A valid user name with another user's hash is refused with the generic message.
            Assert.Equal("Invalid user name or password.", wrong.ResponseStatus.Message);

            Assert.Equal("fay", _host.Send<LoginResponse>(HttpMethod.Get, "InstructorLoginAsStudent/fay", null).User.Username);
            // Logging in as a student works for fay but not for ivy, who holds role 200.
            Assert.False(_host.Send<LoginResponse>(HttpMethod.Get, "InstructorLoginAsStudent/ivy", null).Success);

            // The reset fails when the instructor is fay, who has role 100, and when ivy's hash is
            // wrong. Only the right instructor hash changes fay's hash, after which the old hash
            // no longer logs in.
            Assert.False(_host.Post<ResetPasswordResponse>(new ResetPassword { InstructorUsername = "fay", InstructorPasswordHash = "hash-fay", StudentUsername = "fay", StudentNewPasswordHash = "x" }).Success);
            Assert.False(_host.Post<ResetPasswordResponse>(new ResetPassword { InstructorUsername = "ivy", InstructorPasswordHash = "wrong", StudentUsername = "fay", StudentNewPasswordHash = "x" }).Success);
            Assert.True(_host.Post<ResetPasswordResponse>(new ResetPassword { InstructorUsername = "ivy", InstructorPasswordHash = "hash-ivy", StudentUsername = "fay", StudentNewPasswordHash = "hash-fay-2" }).Success);
            Assert.False(_host.Get<LoginResponse>(new Login { Username = "fay", PasswordHash = "hash-fay" }).Success);
            Assert.True(_host.Get<LoginResponse>(new Login { Username = "fay", PasswordHash = "hash-fay-2" }).Success);
        }

        [DatabaseFact]
        public void AProfileChangesOnlyWithTheCurrentPasswordUnlessAnInstructorChangesIt()
        {
            var user = Register(_host, "ben", "hash-ben");
            user.FirstName = "Benjamin";
            var wrong = _host.Post<UpdateProfileResponse>(new UpdateProfile { User = user, ExstingPasswordHash = "wrong", NewPasswordHash = "hash-new" });
            Assert.False(wrong.Success);
            Assert.Equal("Current Password is incorrect.", wrong.ResponseStatus.Message);
            // Leaving out the current hash also fails, and neither failed update changes the
            // stored first name.
            Assert.False(_host.Post<UpdateProfileResponse>(new UpdateProfile { User = user, NewPasswordHash = "hash-new" }).Success);
            Assert.Equal("ben", _host.Get<UserResponse>(new GetUserById { Id = user.Id }).Users.Single().FirstName);

            var changed = _host.Post<UpdateProfileResponse>(new UpdateProfile { User = user, ExstingPasswordHash = "hash-ben", NewPasswordHash = "hash-new" });
            Assert.True(changed.Success);
            Assert.Equal("Benjamin", changed.User.FirstName);
            // A successful update keeps the user's role and makes the new hash the one that logs
            // in.
            Assert.Equal(new[] { 100 }, changed.User.Roles);
            Assert.True(_host.Get<LoginResponse>(new Login { Username = "ben", PasswordHash = "hash-new" }).Success);

            // HasSeenSmartGunMessage on the request is expected to read back as
            // HasSeenSmartGuideMessage. HasSeenSmartGunNavMessage, which is not sent, stays false.
            Assert.True(_host.Post<UpdateProfileMessagesResponse>(new UpdateProfileMessage { UserId = user.Id, HasSeenSmartGunMessage = true, HasSeenSmartStingerNavMessage = true }).Success);
            var read = _host.Get<UserResponse>(new GetUserById { Id = user.Id }).Users.Single();
            Assert.True(read.HasSeenSmartGuideMessage);
            Assert.True(read.HasSeenSmartStingerNavMessage);
            Assert.False(read.HasSeenSmartGunNavMessage);

            read.LastName = "Student";
            read.Roles = new System.Collections.Generic.List<int> { 200 };
            // The instructor update needs no password and changes both the last name and the
            // roles.
            var byInstructor = _host.Post<UpdateProfileResponse>(new InstructorUpdateStudentProfile { User = read });
            Assert.True(byInstructor.Success);
            Assert.Equal("Student", byInstructor.User.LastName);
            Assert.Equal(new[] { 200 }, byInstructor.User.Roles);
        }
    }
}
