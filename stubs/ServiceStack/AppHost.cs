// Stand-in for the ServiceStack v3 self-host (ServiceStack.WebHost.Endpoints.AppHostHttpListenerBase),
// which no registry serves: it finds the services of an assembly and serves their request DTOs as
// JSON (ServiceStack.Text) over HttpListener, on the DTOs' [Route] paths and on /json/reply/{Dto}.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceInterface;
using ServiceStack.ServiceInterface.ServiceModel;
using ServiceStack.Text;

namespace ServiceStack.WebHost.Endpoints
{
    /// <summary>
    /// The constructor scans the given assemblies for concrete Service subclasses and registers
    /// their public one-parameter Get, Post and Any methods by request DTO type and upper-cased
    /// verb. It then orders the DTOs' Route paths so routes with more fixed segments come first.
    /// Start runs Listen on a background thread, which hands each request to Handle until Stop
    /// closes the listener and joins that thread. Execute finds the DTO type from
    /// /json/reply/{Name} or a route, and falls back to the Any handler when no handler matches the
    /// verb. It builds the DTO from the JSON body, overwrites properties with route values and then
    /// query values, and invokes the handler on a new service instance. A missing type gives 404, a
    /// missing handler 405, and an exception 500, each as an ErrorResponse.
    /// </summary>
    public class AppHostHttpListenerBase : IDisposable
    {
        private static readonly string[] Verbs = { "Get", "Post", "Any" };

        // Request DTO type name -> its type; (DTO type, verb) -> handler method.
        private readonly Dictionary<string, Type> _requestTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<(Type, string), MethodInfo> _handlers = new Dictionary<(Type, string), MethodInfo>();
        private readonly List<(string[] Segments, Type RequestType)> _routes = new List<(string[], Type)>();
        private HttpListener _listener;
        private Thread _thread;

        public AppHostHttpListenerBase(string serviceName, params Assembly[] assembliesWithServices)
        {
            ServiceName = serviceName;
            foreach (var serviceType in assembliesWithServices.SelectMany(a => a.GetTypes())
                         .Where(t => typeof(Service).IsAssignableFrom(t) && !t.IsAbstract))
            {
                foreach (var method in serviceType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                             .Where(m => Verbs.Contains(m.Name) && m.GetParameters().Length == 1))
                {
                    var requestType = method.GetParameters()[0].ParameterType;
                    _handlers[(requestType, method.Name.ToUpperInvariant())] = method;
                    _requestTypes[requestType.Name] = requestType;
                }
            }
            foreach (var requestType in _requestTypes.Values)
                foreach (RouteAttribute route in requestType.GetCustomAttributes(typeof(RouteAttribute), true))
                    _routes.Add((route.Path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries), requestType));
            // A path that matches two routes goes to the one with more fixed segments.
            _routes.Sort((a, b) => b.Segments.Count(s => !s.StartsWith("{")).CompareTo(a.Segments.Count(s => !s.StartsWith("{"))));
        }

        public string ServiceName { get; private set; }

        /// <summary>
        /// Listens on urlBase (e.g. "http://127.0.0.1:8088/") and answers one request at a time on a
        /// thread of its own until Stop.
        /// </summary>
        public void Start(string urlBase)
        {
            _listener = new HttpListener();
            _listener.Prefixes.Add(urlBase);
            _listener.Start();
            _thread = new Thread(Listen) { IsBackground = true, Name = ServiceName };
            _thread.Start();
        }

        public void Stop()
        {
            if (_listener == null)
                return;
            _listener.Close();
            _thread.Join();
            _listener = null;
        }

        public void Dispose()
        {
            Stop();
        }

        private void Listen()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = _listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                try
                {
                    Handle(context);
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is IOException)
                {
                    // The connection was closed before the reply was written.
                }
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var response = context.Response;
            object result;
            try
            {
                result = Execute(context.Request, out var statusCode);
                response.StatusCode = statusCode;
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                    e = e.InnerException;
                response.StatusCode = 500;
                result = new ErrorResponse { ResponseStatus = new ResponseStatus { ErrorCode = e.GetType().Name, Message = e.Message } };
            }
            var body = System.Text.Encoding.UTF8.GetBytes(JsonSerializer.SerializeToString(result, result.GetType()));
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body, 0, body.Length);
            response.Close();
        }

        private object Execute(HttpListenerRequest request, out int statusCode)
        {
            var values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            var requestType = FindRequestType(request.Url.AbsolutePath, values);
            var verb = request.HttpMethod.ToUpperInvariant();
            MethodInfo handler = null;
            if (requestType == null || !_handlers.TryGetValue((requestType, verb), out handler) && !_handlers.TryGetValue((requestType, "ANY"), out handler))
            {
                statusCode = requestType == null ? 404 : 405;
                var message = requestType == null ? "Handler for request not found: " + request.Url.AbsolutePath : "No " + verb + " or Any handler for " + requestType.Name;
                return new ErrorResponse { ResponseStatus = new ResponseStatus { ErrorCode = "NotImplementedException", Message = message } };
            }

            // The DTO comes from the JSON body, then the route's and the query string's values.
            string json;
            using (var reader = new StreamReader(request.InputStream, request.ContentEncoding))
                json = reader.ReadToEnd();
            var dto = string.IsNullOrWhiteSpace(json) ? Activator.CreateInstance(requestType) : JsonSerializer.DeserializeFromString(json, requestType);
            foreach (var key in request.QueryString.AllKeys.Where(k => k != null))
                values[key] = request.QueryString[key];
            foreach (var pair in values)
            {
                var property = requestType.GetProperty(pair.Key, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property != null && property.CanWrite)
                    property.SetValue(dto, property.PropertyType == typeof(string) ? pair.Value : TypeSerializer.DeserializeFromString(pair.Value, property.PropertyType));
            }

            // A new service for each request, as v3 made.
            var service = Activator.CreateInstance(handler.DeclaringType, true);
            statusCode = 200;
            return handler.Invoke(service, new[] { dto });
        }

        private Type FindRequestType(string path, Dictionary<string, string> values)
        {
            var segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
            if (segments.Length == 3 && segments[0].Equals("json", StringComparison.OrdinalIgnoreCase) && segments[1].Equals("reply", StringComparison.OrdinalIgnoreCase))
                return _requestTypes.TryGetValue(segments[2], out var type) ? type : null;
            foreach (var route in _routes.Where(r => r.Segments.Length == segments.Length))
            {
                if (route.Segments.Where((s, i) => !s.StartsWith("{") && !s.Equals(segments[i], StringComparison.OrdinalIgnoreCase)).Any())
                    continue;
                for (var i = 0; i < segments.Length; i++)
                    if (route.Segments[i].StartsWith("{"))
                        values[route.Segments[i].Trim('{', '}')] = segments[i];
                return route.RequestType;
            }
            return null;
        }
    }
}
