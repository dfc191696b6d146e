// Stand-in for the ServiceStack v3 object translation (ServiceStack.Common TranslateTo) and the
// namespaces that the project's files import without using a member of them.
using System.Reflection;

namespace ServiceStack.Common
{
    public static class ReflectionExtensions
    {
        /// <summary>
        /// A new To with each public property of from copied to the same-named writable property of
        /// To that takes its type (references as they are). Every other member, collections of
        /// another element type among them, is skipped and left as To's constructor set it.
        /// </summary>
        public static To TranslateTo<To>(this object from) where To : new()
        {
            var to = new To();
            foreach (var source in from.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                var target = typeof(To).GetProperty(source.Name, BindingFlags.Public | BindingFlags.Instance);
                if (target != null && target.CanWrite && source.CanRead && source.GetIndexParameters().Length == 0
                    && target.PropertyType.IsAssignableFrom(source.PropertyType))
                {
                    target.SetValue(to, source.GetValue(from));
                }
            }
            return to;
        }
    }
}

namespace ServiceStack.Common.Extensions
{
    /// <summary>Placeholder: the namespace is imported, none of its members is used.</summary>
    public static class Placeholder
    {
    }
}

namespace ServiceStack.Common.Web
{
    /// <summary>Placeholder: the namespace is imported, none of its members is used.</summary>
    public static class Placeholder
    {
    }
}

namespace ServiceStack.ServiceModel
{
    /// <summary>Placeholder: the namespace is imported, none of its members is used.</summary>
    public static class Placeholder
    {
    }
}
