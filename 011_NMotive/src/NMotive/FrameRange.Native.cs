/*
 * Builds, compares and orders frame ranges held in native memory. The constructor allocates the
 * native range through Module1 and sets its bounds, and the operators read its start and end
 * fields directly.
 */
using System;

namespace NMotive
{
    public sealed partial class FrameRange
    {
        /// <summary>
        /// A new range from startIndex to endIndex, both included.
        /// </summary>
        public unsafe FrameRange(int startIndex, int endIndex)
        {
            mNativeFrameRange = (Core.cFrameRange*)Module1.@new(8ul);
            Module1.SetFrameRange(mNativeFrameRange, startIndex, endIndex);
        }

        /// <summary>
        /// Only the start is compared: for the range 2 to 9, range &lt; 5 is true and range &lt; 2
        /// is false.
        /// </summary>
        public static unsafe bool operator <(FrameRange lhs, int frameIndex)
        {
            return lhs.mNativeFrameRange->start < frameIndex;
        }

        /// <summary>
        /// Casting to object makes the null test a plain reference check, so a null other gives
        /// false.
        /// </summary>
        public unsafe bool Equals(FrameRange other)
        {
            return (object)other != null && mNativeFrameRange->start == other.mNativeFrameRange->start
                && mNativeFrameRange->end == other.mNativeFrameRange->end;
        }

        /// <summary>
        /// Orders by start, then by end.
        /// </summary>
        public unsafe int CompareTo(FrameRange other)
        {
            int result = mNativeFrameRange->start.CompareTo(other.mNativeFrameRange->start);
            return result != 0 ? result : mNativeFrameRange->end.CompareTo(other.mNativeFrameRange->end);
        }
    }
}
