/*
 * Wraps a native data stream and keeps a reference to the warehouse that opened it; __dtor
 * releases the native stream and clears the pointer.
 */
namespace NMotive
{
    public partial class DataStream
    {
        internal unsafe DataStream(MoCapCore.cIDataStream* nativeStream, DataStreamWarehouse owner)
        {
            mNativeStream = nativeStream;
            mOwner = owner;
        }

        private unsafe void __dtor()
        {
            Module1.ReleaseDataStream(mNativeStream);
            mNativeStream = null;
        }
    }
}
