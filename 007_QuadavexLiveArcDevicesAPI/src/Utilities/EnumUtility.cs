/*
 * Lists an enum's members as anonymous objects with Name and Value, sorted by name rather than by
 * numeric value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quadavex.LiveArc.DevicesAPI.Utilities
{
    public static class EnumUtility
    {
        public static IEnumerable<object> GetEnum<T>()
        {
            var enumType = typeof(T);

            var enumNames = Enum.GetNames(enumType);
            var enumValues = Enum.GetValues(enumType);
            // Index i pairs correctly because GetNames and GetValues return members in the same
            // order.
            var enumPairs = System.Linq.Enumerable.Range(0, enumNames.Length).Select(i => new
            {
                Name = enumNames.GetValue(i),
                Value = enumValues.GetValue(i)
            });
            var enumOrderedPair = enumPairs.OrderBy(pair => pair.Name);

            return enumOrderedPair;
        }
    }
}
