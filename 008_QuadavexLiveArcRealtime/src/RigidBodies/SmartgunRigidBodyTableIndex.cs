/*
 * Zero-based Smartgun indices Left, Right, Top, with no clamp entry.
 */
namespace Quadavex.LiveArc.Realtime.RigidBodies
{
    public class SmartgunRigidBodyTableIndex
    {
        public const int Left = 0;
        public const int Right = 1;
        public const int Top = 2;
    }
}
