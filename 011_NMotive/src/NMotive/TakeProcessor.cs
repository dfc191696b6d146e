using System;
using System.Runtime.InteropServices;

namespace NMotive
{
    /// <summary>
    /// Base of the processors that run over the frames of a take.
    /// </summary>
    public class TakeProcessor : IDisposable
    {
        private ProgressIndicator mProgress;

        public TakeProcessor()
        {
        }

        public TakeProcessor(ProgressIndicator progress)
        {
            mProgress = progress;
        }

        public virtual Result Process(Take take)
        {
            return Process(take, DefaultFramesRangeSet(take));
        }

        /// <summary>
        /// Processes the frames of the take that lie in the given set. A cancelled progress
        /// indicator stops it before any frame is processed.
        /// </summary>
        public unsafe Result Process(Take take, FrameRangeSet frames)
        {
            if (mProgress != null)
            {
                if (mProgress.IsCancelled)
                    return new Result(false, "Processing cancelled.");
                mProgress.Start("Processing frames", 1);
            }

            int processed = Module1.ProcessTakeFrames(take.NativeImpl, frames.NativeImpl);

            if (mProgress != null)
            {
                mProgress.IncrementProgress();
                mProgress.Finish();
            }

            if (processed == 0)
                return new Result(false, String.Format("No frames of take {0} to process.", take.Name));
            return new Result(true, String.Format("Processed {0} frames of take {1}.", processed, take.Name));
        }

        /// <summary>
        /// The set holding every frame of the take.
        /// </summary>
        public unsafe FrameRangeSet DefaultFramesRangeSet(Take take)
        {
            return new FrameRangeSet(Module1.CreateTakeRangeSet(take.NativeImpl));
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
