/*
 * An attribute class with no members, so applying it attaches a marker and no data.
 */
using System;

namespace Quadavex.LiveArc.DataAccess.Repositories
{
    public class IncludeAttribute : Attribute
    {
        public IncludeAttribute()
        {
        }
    }
}
