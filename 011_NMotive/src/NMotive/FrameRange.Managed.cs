/*
 * Managed wrapper around a native frame range pointer. Start is read straight from the native
 * struct, while the setters, length, center, containment, overlap and intersection are delegated
 * to Module1 functions. Intersect and Expand act on this object's own native range, whereas
 * Intersection allocates a new native range and returns it in a new wrapper. Dispose deletes the
 * wrapped pointer, so each wrapper owns its native range.
 */
using System;
using System.Runtime.InteropServices;
using Core;

namespace NMotive
{
    public sealed partial class FrameRange: IEquatable<FrameRange>, IComparable<FrameRange>, IDisposable
    {
        // Initialises accessor objects of singleton static members
        public static FrameRange Empty = new FrameRange(Int32.MaxValue, Int32.MinValue);
        /// <summary>
        /// Empty puts start above end (MaxValue, MinValue), so it holds no frame; Forever spans
        /// every int frame index.
        /// </summary>
        public static FrameRange Forever = new FrameRange(Int32.MinValue, Int32.MaxValue);

        //the c pointer
        private unsafe Core.cFrameRange* mNativeFrameRange;

        /// <summary>
        /// Takes ownership of the given pointer, which Dispose will later delete.
        /// </summary>
        public unsafe FrameRange(cFrameRange* nativeRange){
            mNativeFrameRange = nativeRange;
        }

        public unsafe int Start
        {
            get
            {
                return mNativeFrameRange->start;
            }
            set
            {
                Module1.SetFrameRangeStart(mNativeFrameRange, value);
            }
        }
  
        public unsafe int End
        {   
            set
            {
                Module1.SetFrameRangeEnd(mNativeFrameRange, value);
            }
        }
  
        public unsafe int Length           //the length of the range in frames
        {
            get
            {
                return Module1.GetFrameRangeLength(mNativeFrameRange);
            }
        }
  
        public unsafe int Center           //get the center of the frame range (start + end / 2)
        {
            get
            {
                return Module1.GetFrameRangeCenter(mNativeFrameRange);
            }
        }

        internal unsafe cFrameRange* NativeImpl
        {
            get
            {
                return mNativeFrameRange;
            }
        }
  
        public unsafe void SetExtents(int startIndex, int endIndex)
        {
            Module1.SetFrameRange(mNativeFrameRange, startIndex, endIndex);
        }
  
        /// <summary>
        /// Works on this object's native range in place through Module1.
        /// </summary>
        public unsafe void Intersect(FrameRange range)    //cropping the range
        {
            Module1.IntersectFrameRange(mNativeFrameRange, range.mNativeFrameRange);
        }
  
        public unsafe void Expand(int increment)         //expand / contract the range
        {
            Module1.ExpandFrameRange(mNativeFrameRange, increment);
        }
  
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Contains(FrameRange range)           //does this FrameRange contain another FrameRange
        {
            return Module1.FrameRangeContains(mNativeFrameRange, range.mNativeFrameRange);
        }
  
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool Intersects(FrameRange range)         //return whether or not the frame range instersects another
        {
            return Module1.FrameRangeOverlaps(mNativeFrameRange, range.mNativeFrameRange);
        }
  
        public unsafe FrameRange Intersection(FrameRange range)    //Get the intersection of the two ranges
        {
            
            // Allocates 8 bytes of native memory to receive the clamped result; the returned
            // wrapper takes ownership of the pointer that ClampFrameRange hands back.
            cFrameRange* procRange = (cFrameRange*)Module1.@new(8ul);
            cFrameRange* resultPointer = null;
            try
            {
                if(procRange != null)
                {
                    resultPointer = Module1.ClampFrameRange(mNativeFrameRange, procRange, range.mNativeFrameRange);//intersect
                }
            }
            catch
            {
                // If clamping throws, the new allocation is freed before the exception is
                // rethrown, because no wrapper owns it yet.
                Module1.delete(procRange);
                throw;
            }
            return new FrameRange(resultPointer);
        }

        /// <summary>
        /// True when the range starts after frameIndex; for example, a range starting at 10 gives
        /// true for 9 and false for 10.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public static unsafe bool operator >(FrameRange lhs, int frameIndex)
        {
            return (lhs.mNativeFrameRange->start > frameIndex);
        }

        /// <summary>
        /// Frees the native range with Module1.delete; it is called only from the disposing path.
        /// </summary>
        private unsafe void __dtor()
        {
            Module1.delete(mNativeFrameRange);
        }
        
        protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if(disposing){
                this.__dtor();
            }
        }

        /// <summary>
        /// Deletes the native range and suppresses finalization; the wrapper must not be used
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
