/*
 * Zero-based SmartStinger side indices A to D, with no clamp entry.
 */
namespace Quadavex.LiveArc.Realtime.RigidBodies
{
    public class SmartStingerRigidBodyTableIndex
    {
        public const int SideA = 0;
        public const int SideB = 1;
        public const int SideC = 2;
        public const int SideD = 3;
    }
}
