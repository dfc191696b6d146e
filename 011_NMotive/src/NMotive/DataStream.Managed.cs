/*
 * Wraps a native data stream pointer for managed callers and keeps the warehouse that owns it, so
 * the stream can be handed back to that owner to close. Disposal releases the native side through
 * the class's destructor helper.
 */
using System;
using System.Runtime.InteropServices;
using MoCapCore;

namespace NMotive
{
    public partial class DataStream : IDisposable
    {
        public enum StreamOpenMode : int { 
            ReadOnly    = 0, 
            WriteOnly   = 1, 
            ReadWrite   = 2, 
            Append      = 3
        }

        public enum StreamAttribute : int
        { 
            Writeable   = 1, 
            Encrypted   = 2, 
            Compressed  = 4
        }
        private unsafe MoCapCore.cIDataStream* mNativeStream;
        private DataStreamWarehouse mOwner;
        public DataStreamWarehouse Owner
        {
            get
            {
                return mOwner;
            }
        }
        internal unsafe MoCapCore.cIDataStream* NativeImpl{
            get{
                return mNativeStream;
            }
        }
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if(disposing)
            {
                this.__dtor();
            }
        }
        /// <summary>
        /// Runs the disposing path, then suppresses finalization because cleanup has already
        /// happened.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
