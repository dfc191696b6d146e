namespace NMotive
{
    public partial class Node
    {
        /// <summary>
        /// Frees the native node when this wrapper owns it.
        /// </summary>
        private unsafe void ReleaseNative()
        {
            if (mOwnsImpl)
                Module1.delete(mNativeImpl);
            mNativeImpl = null;
        }
    }
}
