using System;

namespace NMotive
{
    public sealed partial class FrameRangeSet : IDisposable
    {
        /// <summary>
        /// Holds the native set exactly as passed to the constructor; this wrapper does not copy
        /// it.
        /// </summary>
        private unsafe Core.cFrameRangeSet* mNativeFrameRangeSet;

        /// <summary>
        /// Internal, so only code in this assembly can wrap an existing native pointer.
        /// </summary>
        internal unsafe FrameRangeSet(Core.cFrameRangeSet* native)
        {
            mNativeFrameRangeSet = native;
        }

        /// <summary>
        /// Get the number of frames in the ranges contained in this set.
        /// </summary>
        public unsafe int TotalFrames
        {
            // Asked of the native set on every read and never cached, so it reflects changes made
            // since the last read.
            get { return Module1.GetRangeSetCount(mNativeFrameRangeSet); }
        }

        /// <summary>
        /// Hands out the same pointer this instance uses, so native calls through it act on this
        /// set's contents.
        /// </summary>
        internal unsafe Core.cFrameRangeSet* NativeImpl
        {
            get
            {
                return mNativeFrameRangeSet;
            }
        }

        /// <summary>
        /// Add a range to the set. Ranges added to this container will be constolidated if they are either overlapped or if
        /// they are contiguous. For example, add(20,20) followed by add(30,15) will result in a single range covering 20-45.
        /// </summary>
        /// <param name="range">Range to add.</param>
        /// <returns>Was range added successfully</returns>
        public unsafe bool Add(FrameRange range)
        {
            return Module1.AddFrameRangeToSet(mNativeFrameRangeSet, range.NativeImpl);
        }

        /// <summary>
        /// Add a range to the set. Ranges added with AddNoMerge() will not be combined with existing ranges in the set.
        /// </summary>
        /// <param name="range">Range to add.</param>
        /// <returns>Was range added successfully</returns>
        public unsafe bool AddNoMerge(FrameRange range)
        {
            return Module1.AddFrameRangeToSetNoMerge(mNativeFrameRangeSet, range.NativeImpl);
        }

        /// <summary>
        /// Intersect the set with the given range
        /// </summary>
        /// <param name="range">Range to intersect with.</param>
        public unsafe void Intersect(FrameRange range)
        {
            Module1.IntersectRangeSet(mNativeFrameRangeSet, range.NativeImpl);
        }

        /// <summary>
        /// Does this intersect with another set
        /// </summary>
        /// <param name="set">Set to compare with</param>
        /// <returns>True if the sets intersect</returns>
        public unsafe bool Intersects(FrameRangeSet set)
        {
            // Reads the other set's field directly, so a null argument throws
            // NullReferenceException.
            return Module1.RangeSetIntersects(mNativeFrameRangeSet, set.mNativeFrameRangeSet);
        }

        /// <summary>
        /// Does this set intersect with a range
        /// </summary>
        /// <param name="range">Range to compare with</param>
        /// <returns>True of the set and range Intersect</returns>
        public unsafe bool Intersects(FrameRange range)
        {
            return Module1.RangeSetIntersects(mNativeFrameRangeSet, range.NativeImpl);
        }

        /// <summary>
        /// Get the valid ranges of the inverse of the set
        /// </summary>
        public unsafe void Invert()
        {
            Module1.InvertRangeSet(mNativeFrameRangeSet);
        }

        /// <summary>
        /// Does this set contain the given range (ie superset) (range also includes ranges that abut the sides of the set, ie length of the
        /// intersection of the set and the range is equal to the length of the range).
        /// </summary>
        /// <param name="range">Range to compare to.</param>
        /// <returns>True if range is nested in or equal to the set</returns>
        public unsafe bool Contains(FrameRange range)
        {
            return Module1.RangeSetContains(mNativeFrameRangeSet, range.NativeImpl);
        }

        /// <summary>
        /// Consolidate ranges gathered into this set using the AddNoMerge calls.
        /// </summary>
        public unsafe void ConsolidateRanges()
        {
            Module1.ConsolidateRangeSet(mNativeFrameRangeSet);
        }

        private unsafe void UpdateExtents(int which, FrameRange extents)
        {
            Module1.SetRangeAt(mNativeFrameRangeSet, which, extents.NativeImpl);
        }

        /// <summary>
        /// Both operands are dereferenced directly, so a null set on either side throws
        /// NullReferenceException rather than comparing as unequal.
        /// </summary>
        public static unsafe bool operator ==(FrameRangeSet lhs, FrameRange rhs)
        {
            return Module1.RangeSetEquals(lhs.mNativeFrameRangeSet, rhs.NativeImpl);
        }

        public static unsafe bool operator ==(FrameRangeSet lhs, FrameRangeSet rhs)
        {
            return Module1.RangeSetEquals(lhs.mNativeFrameRangeSet, rhs.mNativeFrameRangeSet);
        }

        public static unsafe bool operator !=(FrameRangeSet lhs, FrameRange rhs)
        {
            return !Module1.RangeSetEquals(lhs.mNativeFrameRangeSet, rhs.NativeImpl);
        }

        /// <summary>
        /// Each != is the negation of the same native equality call its == uses, so the two
        /// operators can never disagree for the same operands.
        /// </summary>
        public static unsafe bool operator !=(FrameRangeSet lhs, FrameRangeSet rhs)
        {
            return !Module1.RangeSetEquals(lhs.mNativeFrameRangeSet, rhs.mNativeFrameRangeSet);
        }

        /// <summary>
        /// The native set is released only when intentionally is true; a false call does nothing.
        /// </summary>
        protected void Dispose(bool intentionally)
        {
            if (intentionally)
                ReleaseNative();
        }


        public void Dispose()
        {
            Dispose(true);
            // Stops the runtime from finalizing this object once the native set has been released.
            GC.SuppressFinalize(this);
        }
    };
}
