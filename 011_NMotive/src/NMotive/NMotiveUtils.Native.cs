namespace NMotive
{
    public sealed partial class NMotiveUtils
    {
        /// <summary>
        /// Asks the native licence manager and caches its answer in mLicensed.
        /// </summary>
        static void CheckLicense()
        {
            mLicensed = Module1.HasLicense() ? 1 : 0;
        }
    }
}
