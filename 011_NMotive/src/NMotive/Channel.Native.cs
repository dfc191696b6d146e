using System.Runtime.InteropServices;

namespace NMotive
{
    public partial class Channel
    {
        /// <summary>
        /// Orders channels by their native objects.
        /// </summary>
        public unsafe int CompareTo(Channel other)
        {
            return ((ulong)mNativeImpl).CompareTo((ulong)other.mNativeImpl);
        }

        /// <summary>
        /// Frees the native channel when this wrapper owns it.
        /// </summary>
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing && mOwnImpl)
                Module1.delete(mNativeImpl);
            mNativeImpl = null;
        }
    }
}
