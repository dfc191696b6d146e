using System;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Quadavex.LiveArc.ServiceModels;
using Quadavex.LiveArc.Services;
using ServiceStack;
using ServiceStack.Text;
using ServiceStack.WebHost.Endpoints;
using Xunit;

namespace Services.Tests
{
    /// <summary>
    /// The services host as 015 starts it (an AppHost over 009, settings from App.config) on a free
    /// loopback port, with the local application data folder in a temporary folder that the tests
    /// own, and the database initialised as the program's first request does. Its calls are those
    /// of a ServiceStack client: a GET sends the request DTO as query string, a POST as JSON.
    /// </summary>
    public class HostFixture : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "LiveArcServicesTests-" + Guid.NewGuid().ToString("N"));
        public readonly string ConfigFolder;
        private readonly AppHostHttpListenerBase _host;
        private readonly HttpClient _client = new HttpClient();

        public HostFixture()
        {
            Directory.CreateDirectory(Root);
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Root);
            ConfigFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), ConfigurationManager.AppSettings["AppDataFolderName"], "Config");
            var port = new TcpListener(IPAddress.Loopback, 0);
            port.Start();
            _client.BaseAddress = new Uri("http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/");
            port.Stop();
            _host = new AppHostHttpListenerBase("LiveArc Services", typeof(WpsService).Assembly);
            _host.Start(_client.BaseAddress.ToString());
            if (DatabaseFactAttribute.SqliteLoadError == null)
                Assert.True(Get<InitializeDatabaseResponse>(new InitializeDatabaseRequest { DBVersionFromApplicationSettings = 5 }).Success);
        }

        public T Get<T>(object request)
        {
            return Send<T>(HttpMethod.Get, "json/reply/" + request.GetType().Name + "?" + QueryStringSerializer.SerializeToString(request), null);
        }

        public T Post<T>(object request)
        {
            return Send<T>(HttpMethod.Post, "json/reply/" + request.GetType().Name, JsonSerializer.SerializeToString(request, request.GetType()));
        }

        public T Send<T>(HttpMethod method, string path, string json)
        {
            var message = new HttpRequestMessage(method, path);
            if (json != null)
                message.Content = new StringContent(json, Encoding.UTF8, "application/json");
            var response = _client.Send(message);
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.IsSuccessStatusCode, response.StatusCode + " " + body);
            return typeof(T) == typeof(string) ? (T)(object)body : JsonSerializer.DeserializeFromString<T>(body);
        }

        public void Dispose()
        {
            _host.Stop();
            SQLiteConnection.ClearAllPools();
            Directory.Delete(Root, true);
        }
    }

    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<HostFixture>
    {
    }
}
