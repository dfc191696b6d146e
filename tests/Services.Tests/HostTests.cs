using System.IO;
using System.Net;
using System.Net.Http;
using Quadavex.LiveArc.ServiceModels;
using ServiceStack.ServiceInterface.ServiceModel;
using Xunit;

namespace Services.Tests
{
    [Collection("Host")]
    public class HostTests
    {
        private readonly HostFixture _host;

        public HostTests(HostFixture host)
        {
            _host = host;
        }

        [Fact]
        public void AnUnknownPathIsNotFoundAndAMissingVerbIsNotAllowed()
        {
            var notFound = _host.Send<ErrorResponse>(HttpMethod.Get, "NoSuchService", null, HttpStatusCode.NotFound);
            Assert.Contains("/NoSuchService", notFound.ResponseStatus.Message);
            var notAllowed = _host.Send<ErrorResponse>(HttpMethod.Post, "GetDBVersion", "{}", HttpStatusCode.MethodNotAllowed);
            Assert.Contains("GetDBVersion", notAllowed.ResponseStatus.Message);
        }

        [DatabaseFact]
        public void AHandlerThatThrowsAnswersWithItsStatusAndServerError()
        {
            var error = _host.Send<ErrorResponse>(HttpMethod.Get, "json/reply/CreateAndGetStickTest?TestSetId=987654", null, HttpStatusCode.InternalServerError);
            Assert.Equal("NullReferenceException", error.ResponseStatus.ErrorCode);
            Assert.False(string.IsNullOrEmpty(error.ResponseStatus.Message));
            // The host answers the next request as before.
            Assert.True(_host.Get<DBVersionResponse>(new GetDBVersion()).Success);
        }

        [Fact]
        public void LoadTestingAnswersOnItsRoute()
        {
            Assert.NotNull(_host.Send<LoadTestingResponse>(HttpMethod.Post, "LoadTesting", "{}"));
        }
    }
}
