/*
 * Index constants for SmartStinger rigid bodies: Clamp at 0, then sides A to D.
 */
namespace Quadavex.LiveArc.Realtime.RigidBodies
{
    public class SmartStingerRigidBodyOOPIndex
    {
        public const int Clamp = 0;
        public const int SideA = 1;
        public const int SideB = 2;
        public const int SideC = 3;
        public const int SideD = 4;
    }
}
