/*
 * Wraps a native float channel pointer as a Channel, passing it to the base as an IChannel pointer
 * together with false.
 */
namespace NMotive
{
    public class FloatChannel : Channel
    {
        #region private members

        private unsafe MoCapCore.FloatChannel* mNativeChannelImpl;

        #endregion

        #region constructors

        internal unsafe FloatChannel(MoCapCore.FloatChannel* nativeImpl) : base((MoCapCore.IChannel*)nativeImpl, false)
        {
            
        }



        #endregion
    }

}
