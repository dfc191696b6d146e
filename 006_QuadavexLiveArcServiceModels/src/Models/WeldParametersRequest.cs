/*
 * Defines string constants for weld types, joint types and weld locations. SingleV and SingleBevel
 * store hyphenated text ("Single-V", "Single-Bevel") that differs from their member names, so
 * callers should compare against these constants rather than member names.
 */
using System;
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.ServiceModels.Models
{
    public class WeldTypes
    {
        public const string Fillet = "Fillet";
        public const string SquareGroove = "SquareGroove";
        public const string SingleV = "Single-V";
        public const string SingleBevel = "Single-Bevel";
    }

    public class JointTypes
    {
        public const string Tee = "Tee";
        public const string Lap = "Lap";
        public const string Butt = "Butt";
    }

    public class WeldLocations
    {
        public const string None = "";
        public const string Flat = "Flat";
        public const string Horizontal = "Horizontal";
        public const string Vertical = "Vertical";
        public const string Overhead = "Overhead";
    }
}
