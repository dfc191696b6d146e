using System;

namespace NMotive
{
    /// <summary>
    /// A take loaded from its file.
    /// </summary>
    public class Take : IDisposable
    {
        private unsafe MoCapCore.cTake* mNativeTake;
        private string mName;

        /// <summary>
        /// Loads the take file; a file that cannot be loaded throws NMotiveException with the
        /// description of the native file result.
        /// </summary>
        public unsafe Take(string takeFile)
        {
            MoCapCore.cTake* nativeTake;
            MoCapCore.FileHelpers.eFileResult result = Module1.LoadTake(takeFile, &nativeTake);
            if (result != MoCapCore.FileHelpers.eFileResult.FileResult_OK)
                throw new NMotiveException(NMotiveUtils.StringForNativeFileResult(result));

            mNativeTake = nativeTake;
            mName = System.IO.Path.GetFileNameWithoutExtension(takeFile);
        }

        public string Name
        {
            get { return mName; }
        }

        internal unsafe MoCapCore.cTake* NativeImpl
        {
            get { return mNativeTake; }
        }

        public unsafe void Dispose()
        {
            Module1.ReleaseTake(mNativeTake);
            mNativeTake = null;
            GC.SuppressFinalize(this);
        }
    }
}
