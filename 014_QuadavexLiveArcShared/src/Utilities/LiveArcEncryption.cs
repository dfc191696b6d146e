namespace Quadavex.LiveArc.Shared.Utilities
{
    /// <summary>
    /// Stand-in for the licence service that makes the stick licence key. It always refuses: it
    /// returns false and writes no key, so the stick licence stays unlicensed.
    /// </summary>
    public static class LiveArcEncryption
    {
        public static bool GenerateStickKey()
        {
            return false;
        }
    }
}
