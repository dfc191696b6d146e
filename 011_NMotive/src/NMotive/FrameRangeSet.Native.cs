/*
 * Releases the native range set through Module1, then clears the pointer.
 */
namespace NMotive
{
    public sealed partial class FrameRangeSet
    {
        private unsafe void ReleaseNative()
        {
            Module1.ReleaseRangeSet(mNativeFrameRangeSet);
            mNativeFrameRangeSet = null;
        }
    }
}
