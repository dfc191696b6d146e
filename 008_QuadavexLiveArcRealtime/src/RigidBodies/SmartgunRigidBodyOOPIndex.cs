/*
 * Smartgun rigid body indices: Clamp at 0, then Left, Right, Top.
 */
namespace Quadavex.LiveArc.Realtime.RigidBodies
{
    public class SmartgunRigidBodyOOPIndex
    {
        public const int Clamp = 0;
        public const int Left = 1;
        public const int Right = 2;
        public const int Top = 3;
    }
}
