/*
 * Eight integer stick preference values, numbered 1 to 4 with an F or G suffix. Each one defaults
 * to 0 when not set.
 */
namespace Quadavex.LiveArc.ServiceModels
{
    public class UserStickPreferences
    {
        public int Pos1F { get; set; }
        public int Pos2F { get; set; }
        public int Pos3F { get; set; }
        public int Pos4F { get; set; }
        public int Pos1G { get; set; }
        public int Pos2G { get; set; }
        public int Pos3G { get; set; }
        public int Pos4G { get; set; }
    }
}
