// Stand-in for the ServiceStack v3 service contract types (ServiceStack.ServiceHost), which no
// registry serves: the route attribute and the reply markers of the request DTOs.
using System;

namespace ServiceStack.ServiceHost
{
    /// <summary>
    /// A path that the request DTO it marks is served on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RouteAttribute : Attribute
    {
        public RouteAttribute(string path)
        {
            Path = path;
        }

        public string Path { get; set; }
    }

    public interface IReturn
    {
    }

    /// <summary>
    /// Marks a request DTO with the type of its reply.
    /// </summary>
    public interface IReturn<T> : IReturn
    {
    }
}
