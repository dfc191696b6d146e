/*
 * Supplies pointer-level helpers for native vector-like containers, plus a few lazily created
 * singletons. Each iterator block holds a single 64-bit address in its first 8 bytes. The helpers
 * set, read, advance and retreat that address in 8-byte steps, and they measure distances by
 * subtracting two addresses and shifting right by 3. Range insertion, copying, filling, rotation
 * and sorting are forwarded to other routines together with an iterator tag value. Many members
 * are identity functions, constant returns or empty bodies. The later members build a license
 * manager and camera startup settings on first request under double-checked locking, initialize
 * the lock items those getters use, and recompute boolean flags from stored integers.
 */
using System;
using System.Runtime.InteropServices;
using MoCapCore;
using NMotive;
using SkeletonSolver;

internal partial class Module1
{
  /// <summary>
  /// The body is empty, so the range is left untouched and nothing is released.
  /// </summary>
  internal static unsafe void DiscardRange(NativeCppStubs.UIntVectorBase* a, uint* i, uint* n)
  {
  }

  internal static unsafe NativeCppStubs.NativeBlockC* IdentityAllocPointer(NativeCppStubs.NativeBlockC* a) => a;

  internal static unsafe NativeCppStubs.NativeBlockE* IdentityIteratorPointer(NativeCppStubs.NativeBlockE* a) => a;

  /// <summary>
  /// Moves the stored address back by _Off slots of 8 bytes. For _Off = 2 the address drops by 16.
  /// A negative _Off moves it forward instead.
  /// </summary>
  internal static unsafe NativeCppStubs.SampleBlock* MoveIteratorBack(NativeCppStubs.SampleBlock* a, long _Off)
  {
    *(long*) a += _Off * -8L;
    return a;
  }

  /// <summary>
  /// Reinterprets the block's first 8 bytes as a ChannelNode address and returns it without
  /// checking for null.
  /// </summary>
  internal static unsafe ChannelNode* ReadNodePointer(NativeCppStubs.Block8_21* a) => (ChannelNode*) *(long*) a;

  /// <summary>
  /// Stores _Parg as the iterator's address. _Pvector is never read, so no link back to the
  /// container is recorded.
  /// </summary>
  internal static unsafe NativeCppStubs.Block8_48* InitFromPointer(NativeCppStubs.Block8_48* a, uint* _Parg, NativeCppStubs._Container_base0* _Pvector)
  {
    *(long*) a = (long) _Parg;
    return a;
  }

  internal static unsafe void ReleaseRange(NativeCppStubs.us* a, NativeCppStubs.ut* i, NativeCppStubs.ut* n)
  {
  }

  internal static unsafe void ReleaseStorage(NativeCppStubs.vk* a)
  {
  }

  /// <summary>
  /// Writes zero into the block, which leaves a null iterator that reads back as a null ChannelNode
  /// handle.
  /// </summary>
  internal static unsafe NativeCppStubs.Block8_10* ResetChannelIterator(NativeCppStubs.Block8_10* a)
  {
    *(long*) a = 0L;
    return a;
  }

  /// <summary>
  /// Same reset as ResetChannelIterator, applied to an observer iterator block.
  /// </summary>
  internal static unsafe NativeCppStubs.Block8_11* ResetObserverIterator(NativeCppStubs.Block8_11* a)
  {
    *(long*) a = 0L;
    return a;
  }

  /// <summary>
  /// Returns the stored address as a pointer to an IChannelObserver pointer slot. Advancing it with
  /// AdvanceObserverIterator steps one slot at a time.
  /// </summary>
  internal static unsafe IChannelObserver** ReadObserverPointer(NativeCppStubs.Block8_11* a) => (IChannelObserver**) *(long*) a;

  /// <summary>
  /// Moves forward by exactly one 8-byte slot, the width of one stored observer pointer, so a block
  /// at 0x2000 ends up at 0x2008.
  /// </summary>
  internal static unsafe NativeCppStubs.Block8_11* AdvanceObserverIterator(NativeCppStubs.Block8_11* a)
  {
    *(long*) a += 8L;
    return a;
  }

  internal static unsafe void ReleaseObserverRange(NativeCppStubs.SizeTraitsKa* a, IChannelObserver** i, IChannelObserver** n)
  {
  }

  internal static unsafe void ReleaseBuffer(NativeCppStubs.vp* a)
  {
  }

  internal static unsafe NativeCppStubs.Block8_21* MoveNodeIteratorBack(NativeCppStubs.Block8_21* a, long _Off)
  {
    *(long*) a += _Off * -8L;
    return a;
  }

  /// <summary>
  /// Returns the same fixed constant whatever a holds. MaxBlockCount returns the identical value.
  /// </summary>
  internal static unsafe ulong MaxAllocationCount(NativeCppStubs.us* a) => 1537228672809129301;

  internal static unsafe void DestroyRange(NativeCppStubs.us* a, NativeCppStubs.ut* _First, NativeCppStubs.ut* _Last)
  {
  }

  /// <summary>
  /// Frees _Ptr with delete. The element count passed as the third argument is ignored.
  /// </summary>
  internal static unsafe void FreeBlock(NativeCppStubs.NativeBlockG* a, NativeCppStubs.ut* _Ptr, ulong __unnamed001) => delete((void*) _Ptr);

  /// <summary>
  /// Same as InitFromPointer for IChannel slots: only _Parg is kept, and _Pvector is unused.
  /// </summary>
  internal static unsafe NativeCppStubs.Block8_10* InitChannelIteratorFrom(NativeCppStubs.Block8_10* a, IChannel** _Parg, NativeCppStubs._Container_base0* _Pvector)
  {
    *(long*) a = (long) _Parg;
    return a;
  }

  /// <summary>
  /// Clears the stored address to zero.
  /// </summary>
  internal static unsafe NativeCppStubs.ChannelIter* ResetBufferIterator(NativeCppStubs.ChannelIter* a)
  {
    *(long*) a = 0L;
    return a;
  }

  internal static unsafe NativeCppStubs.Block8_11* InitObserverIteratorFrom(NativeCppStubs.Block8_11* a, IChannelObserver** _Parg, NativeCppStubs._Container_base0* _Pvector)
  {
    *(long*) a = (long) _Parg;
    return a;
  }

  internal static unsafe void ReleaseChannelRange(NativeCppStubs.SizeTraitsJz* a, IChannel** i, IChannel** n)
  {
  }

  /// <summary>
  /// Element address = base address read from a + 4 bytes per index. With a base of 0x1000 and _Pos
  /// = 3 the result is 0x100C. There is no comparison against a size, so _Pos must already be in
  /// range.
  /// </summary>
  internal static unsafe uint* IndexAddress(NativeCppStubs.UIntVectorAlias* a, ulong _Pos) => (uint*) ((long) (_Pos * 4UL) + *(long*) a);

  /// <summary>
  /// Delegates the element-wise assignment to ivh and returns the left operand so calls can be
  /// chained.
  /// </summary>
  internal static unsafe NativeCppStubs.SampleVectorBase* AssignContainer(NativeCppStubs.SampleVectorBase* a, NativeCppStubs.SampleVectorBase* _Right)
  {
    ivh(a, _Right);
    return a;
  }

  internal static unsafe ulong MaxBlockCount(NativeCppStubs.NativeBlockG* a) => 1537228672809129301;

  internal static unsafe NativeCppStubs.Block8_02* InitBufferFromPointer(NativeCppStubs.Block8_02* a, NativeCppStubs.ut* _Parg, NativeCppStubs._Container_base0* _Pvector)
  {
    *(long*) a = (long) _Parg;
    return a;
  }

  /// <summary>
  /// Returns i unchanged; a is not consulted.
  /// </summary>
  internal static unsafe NativeCppStubs.sy* SelectIterator(NativeCppStubs.SampleVectorBase* a, NativeCppStubs.sy* i) => i;

  /// <summary>
  /// The random-access tag is converted to a forward tag and passed with the position and range to
  /// ixn. The tag only chooses the insertion path; the positions travel in the other arguments.
  /// </summary>
  internal static unsafe void InsertRangeAtPosition(NativeCppStubs.SampleVectorBase* a, NativeCppStubs.SampleBlock _Where, NativeCppStubs.Block8_21 _First, NativeCppStubs.Block8_21 _Last)
  {
    NativeCppStubs.forward_iterator_tag instance;
    NativeCppStubs.random_access_iterator_tag random_access_iterator_tag;
    instance = (NativeCppStubs.forward_iterator_tag) random_access_iterator_tag;
    ixn(a, _Where, _First, _Last, instance);
  }

  /// <summary>
  /// Appending uses an input iterator tag, unlike the insertion helpers, which build a forward tag
  /// from a random-access one.
  /// </summary>
  internal static unsafe void AppendRange(NativeCppStubs.SampleVectorBase* a, NativeCppStubs.SampleBlock _First, NativeCppStubs.SampleBlock _Last)
  {
    NativeCppStubs.input_iterator_tag instance;
    ixp(a, _First, _Last, instance);
  }

  internal static unsafe ChannelNode* IdentityNode(ChannelNode* _Val) => _Val;

  internal static unsafe Core.cFrameRange* IdentityFrameRange(Core.cFrameRange* _Val) => _Val;

  internal static unsafe NativeCppStubs.Block8_11* InsertObserverAt(NativeCppStubs.SizeTraitsKa* a, NativeCppStubs.Block8_11* i, NativeCppStubs.BitVectorBase _Where, IChannelObserver** _Val)
  {
    ixw(a, i, _Where, _Val);
    return i;
  }

  internal static unsafe uint* IdentityUintPointer(uint* _Val) => _Val;

  /// <summary>
  /// Copies one 4-byte value from _Src into _Pdest. A null destination skips the copy but still
  /// counts as success. Because flag is set on both branches, the delete in finally runs only if
  /// the copy itself throws before flag is set.
  /// </summary>
  internal static unsafe void ConstructIntElement(NativeCppStubs.NativeBlockC* _Alval, uint* _Pdest, uint* _Src)
  {
    uint* ptr = _Pdest;
    bool flag = false;
    try
    {
      if ((IntPtr) _Pdest == IntPtr.Zero)
      {
        flag = true;
      }
      else
      {
        *(int*) _Pdest = *(int*) _Src;
        flag = true;
      }
    }
    finally
    {
      // Undoes the placement only on the failure path described above. ptr and _Pdest hold the
      // same address at this point.
      if (!flag)
        delete((void*) ptr, (void*) _Pdest);
    }
  }

  internal static unsafe ChannelNode* IdentityNodePointer(ChannelNode* _Val) => _Val;

  internal static unsafe NativeCppStubs.ut* IdentityBytePointer(NativeCppStubs.ut* _Val) => _Val;

  internal static unsafe NativeCppStubs.ut* IdentityBytePointerArg(NativeCppStubs.ut* _Arg) => _Arg;

  internal static unsafe IChannelObserver** IdentityObserverPointer(IChannelObserver** _Val) => _Val;

  internal static unsafe IChannelObserver** IdentityObserverPointerArg(IChannelObserver** _Arg) => _Arg;

  /// <summary>
  /// Same pattern as ConstructIntElement, but an 8-byte observer pointer is copied instead of a
  /// 4-byte value.
  /// </summary>
  internal static unsafe void ConstructObserverPointer(NativeCppStubs.NativeCopyStub24* _Alval, IChannelObserver** _Pdest, IChannelObserver** _Src)
  {
    IChannelObserver** ptr = _Pdest;
    bool flag = false;
    try
    {
      if ((IntPtr) _Pdest == IntPtr.Zero)
      {
        flag = true;
      }
      else
      {
        *(long*) _Pdest = (long) *_Src;
        flag = true;
      }
    }
    finally
    {
      if (!flag)
        delete((void*) ptr, (void*) _Pdest);
    }
  }

  internal static unsafe NativeCppStubs.NativeBlockN* ReturnFirstArgument(NativeCppStubs.NativeBlockN* a, NativeCppStubs.NativeBlockA* i) => a;

  internal static unsafe IChannel** IdentityChannelPointer(IChannel** _Val) => _Val;

  internal static unsafe IChannel** IdentityChannelPointerArg(IChannel** _Arg) => _Arg;

  /// <summary>
  /// Placement copy of one IChannel pointer. A null _Pdest is a silent no-op.
  /// </summary>
  internal static unsafe void ConstructChannelPointer2(NativeCppStubs.NativeCopyStub23* _Alval, IChannel** _Pdest, IChannel** _Src)
  {
    IChannel** ptr = _Pdest;
    bool flag = false;
    try
    {
      if ((IntPtr) _Pdest == IntPtr.Zero)
      {
        flag = true;
      }
      else
      {
        *(long*) _Pdest = (long) *_Src;
        flag = true;
      }
    }
    finally
    {
      if (!flag)
        delete((void*) ptr, (void*) _Pdest);
    }
  }

  /// <summary>
  /// Always returns true whatever the inputs. NeverEqualIterators is its counterpart and always
  /// returns false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AlwaysEqualIterators(NativeCppStubs.sy* a, NativeCppStubs.sy* i) => true;

  /// <summary>
  /// Exchanges the two ChannelNode addresses through an 8-byte temporary. Passing the same slot
  /// twice leaves it unchanged.
  /// </summary>
  internal static unsafe void SwapNodePointers(ChannelNode** _Left, ChannelNode** _Right)
  {
    ChannelNode* sqPtr = (ChannelNode*) *(long*) _Left;
    *(long*) _Left = (long) *_Right;
    *(long*) _Right = (long) sqPtr;
  }

  internal static unsafe NativeCppStubs.SampleVectorBase* IdentityContainer(NativeCppStubs.SampleVectorBase* _Arg) => _Arg;

  /// <summary>
  /// Forwards to iym with a zero argument and a non-scalar pointer tag. The tag is copied from an
  /// uninitialized local and carries no data here.
  /// </summary>
  internal static unsafe void FillNodeRange(ChannelNode* _First, ulong _Count, ChannelNode* _Pval, NativeCppStubs.sy* _Al)
  {
    NativeCppStubs._Nonscalar_ptr_iterator_tag _Nonscalar_ptr_iterator_tag1;
    NativeCppStubs._Nonscalar_ptr_iterator_tag ptrIteratorTag = _Nonscalar_ptr_iterator_tag1;
    iym(_First, _Count, _Pval, _Al, 0L, ptrIteratorTag);
  }

  internal static unsafe void DestroyByteRange(NativeCppStubs.ut* _First, NativeCppStubs.ut* _Last, NativeCppStubs.NativeBlockG* _Al)
  {
  }

  internal static unsafe NativeCppStubs.SampleVectorBase* IdentityContainerArg(NativeCppStubs.SampleVectorBase* _Arg) => _Arg;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool NeverEqualIterators(NativeCppStubs.sy* _Left, NativeCppStubs.sy* _Right) => false;

  /// <summary>
  /// Identical in effect to ConstructChannelPointer2. Kept as a separate entry point with _Ptr and
  /// _Val parameter names.
  /// </summary>
  internal static unsafe void ConstructChannelPointerSafe(NativeCppStubs.NativeCopyStub23* a, IChannel** _Ptr, IChannel** _Val)
  {
    IChannel** ptr = _Ptr;
    bool flag = false;
    try
    {
      if ((IntPtr) _Ptr == IntPtr.Zero)
      {
        flag = true;
      }
      else
      {
        *(long*) _Ptr = (long) *_Val;
        flag = true;
      }
    }
    finally
    {
      if (!flag)
        delete((void*) ptr, (void*) _Ptr);
    }
  }

  /// <summary>
  /// Identical in effect to ConstructObserverPointer.
  /// </summary>
  internal static unsafe void ConstructObserverPointerSafe(NativeCppStubs.NativeCopyStub24* a, IChannelObserver** _Ptr, IChannelObserver** _Val)
  {
    IChannelObserver** ptr = _Ptr;
    bool flag = false;
    try
    {
      if ((IntPtr) _Ptr == IntPtr.Zero)
      {
        flag = true;
      }
      else
      {
        *(long*) _Ptr = (long) *_Val;
        flag = true;
      }
    }
    finally
    {
      if (!flag)
        delete((void*) ptr, (void*) _Ptr);
    }
  }

  /// <summary>
  /// Returns whatever izh returns for the copy of [_First, _Last) into _Dest.
  /// </summary>
  internal static unsafe Core.cFrameRange* CopyFrameRanges(Core.cFrameRange* _First, Core.cFrameRange* _Last, Core.cFrameRange* _Dest, NativeCppStubs.NativeCopyStub03* _Al)
  {
    NativeCppStubs._Nonscalar_ptr_iterator_tag _Nonscalar_ptr_iterator_tag1;
    NativeCppStubs._Nonscalar_ptr_iterator_tag ptrIteratorTag = _Nonscalar_ptr_iterator_tag1;
    return izh(_First, _Last, _Dest, _Al, ptrIteratorTag);
  }

  /// <summary>
  /// Returns the tag pointer a; the iterator i only fixes which overload is chosen.
  /// </summary>
  internal static unsafe NativeCppStubs.random_access_iterator_tag* SelectRandomAccessTag(NativeCppStubs.random_access_iterator_tag* a, NativeCppStubs.Block8_21* i) => a;

  internal static unsafe NativeCppStubs.random_access_iterator_tag* SelectRandomAccessTagSk(NativeCppStubs.random_access_iterator_tag* a, NativeCppStubs.SampleBlock* i) => a;

  internal static unsafe ChannelNode* IdentityNodeArg(ChannelNode* _Arg) => _Arg;

  internal static unsafe ChannelNode* IdentityNodeArgAlt(ChannelNode* _Arg) => _Arg;

  /// <summary>
  /// Overwrites the observer iterator with _Right and returns the same block. A null _Right is
  /// stored as is.
  /// </summary>
  internal static unsafe NativeCppStubs.Block8_11* AssignObserverIterator(NativeCppStubs.Block8_11* _Iter, IChannelObserver** _Right)
  {
    *(long*) _Iter = (long) _Right;
    return _Iter;
  }

  internal static unsafe uint* IdentityUintArg(uint* _Arg) => _Arg;

  /// <summary>
  /// Same placement logic as ConstructIntElement.
  /// </summary>
  internal static unsafe void ConstructIntElementSafe(NativeCppStubs.NativeBlockC* a, uint* _Ptr, uint* _Val)
  {
    uint* ptr = _Ptr;
    bool flag = false;
    try
    {
      if ((IntPtr) _Ptr == IntPtr.Zero)
      {
        flag = true;
      }
      else
      {
        *(int*) _Ptr = *(int*) _Val;
        flag = true;
      }
    }
    finally
    {
      if (!flag)
        delete((void*) ptr, (void*) _Ptr);
    }
  }

  /// <summary>
  /// Ignores its argument and always returns a null pointer.
  /// </summary>
  internal static unsafe long* NullNodeIterator(NativeCppStubs.SampleBlock a) => (long*) IntPtr.Zero;

  /// <summary>
  /// Points the node iterator at _Right by storing its address in the first 8 bytes.
  /// </summary>
  internal static unsafe NativeCppStubs.SampleBlock* AssignNodeIterator(NativeCppStubs.SampleBlock* _Iter, ChannelNode* _Right)
  {
    *(long*) _Iter = (long) _Right;
    return _Iter;
  }

  /// <summary>
  /// Forwards the node copy to izw with a non-scalar tag and returns izw's result.
  /// </summary>
  internal static unsafe ChannelNode* CopyNodeRange(NativeCppStubs.SampleBlock _First, NativeCppStubs.SampleBlock _Last, ChannelNode* _Dest, NativeCppStubs.sy* _Al)
  {
    NativeCppStubs._Nonscalar_ptr_iterator_tag _Nonscalar_ptr_iterator_tag1;
    NativeCppStubs._Nonscalar_ptr_iterator_tag ptrIteratorTag = _Nonscalar_ptr_iterator_tag1;
    return izw(_First, _Last, _Dest, _Al, ptrIteratorTag);
  }

  internal static unsafe NativeCppStubs.Block8_10* AssignChannelIterator(NativeCppStubs.Block8_10* _Iter, IChannel** _Right)
  {
    *(long*) _Iter = (long) _Right;
    return _Iter;
  }

  /// <summary>
  /// iyi writes its result through a, which is then returned. The caller must supply a as writable
  /// storage.
  /// </summary>
  internal static unsafe NativeCppStubs.VectorIteratorBase* CopyRangeWithTag(NativeCppStubs.VectorIteratorBase* a, NativeCppStubs.VectorIteratorBase _First, NativeCppStubs.VectorIteratorBase _Last, NativeCppStubs.VectorIteratorBase _Dest)
  {
    NativeCppStubs._Nonscalar_ptr_iterator_tag _Nonscalar_ptr_iterator_tag1;
    NativeCppStubs._Nonscalar_ptr_iterator_tag ptrIteratorTag = _Nonscalar_ptr_iterator_tag1;
    iyi(a, _First, _Last, _Dest, ptrIteratorTag);
    return a;
  }

  internal static unsafe ChannelNode* IdentitySourceNode(ChannelNode* _Src) => _Src;

  internal static unsafe ChannelNode** IdentityNodeHandle(ChannelNode** _Arg) => _Arg;

  /// <summary>
  /// Like CopyFrameRanges, but izy also receives a zero argument before the tag.
  /// </summary>
  internal static unsafe NativeCppStubs.ut* CopyByteRange(NativeCppStubs.ut* _First, NativeCppStubs.ut* _Last, NativeCppStubs.ut* _Dest, NativeCppStubs.NativeBlockG* _Al)
  {
    NativeCppStubs._Nonscalar_ptr_iterator_tag _Nonscalar_ptr_iterator_tag1;
    NativeCppStubs._Nonscalar_ptr_iterator_tag ptrIteratorTag = _Nonscalar_ptr_iterator_tag1;
    return izy(_First, _Last, _Dest, _Al, 0L, ptrIteratorTag);
  }

  /// <summary>
  /// The returned tag is an uninitialized empty struct. Only its type matters to callers; both
  /// arguments are ignored.
  /// </summary>
  internal static unsafe NativeCppStubs._Nonscalar_ptr_iterator_tag MakeNonScalarTag(NativeCppStubs.ut* a, NativeCppStubs.ut* i)
  {
    NativeCppStubs._Nonscalar_ptr_iterator_tag o;
    return o;
  }

  internal static unsafe void DestroyByteRangeWithTag(NativeCppStubs.ut* _First, NativeCppStubs.ut* _Last, NativeCppStubs.NativeBlockG* _Al, NativeCppStubs._Nonscalar_ptr_iterator_tag __unnamed003)
  {
  }

  /// <summary>
  /// Forwards the single-value insertion to isi.
  /// </summary>
  internal static unsafe void InsertObserverValue(NativeCppStubs.SizeTraitsKa* a, IChannelObserver** _Val) => isi(a, _Val);

  /// <summary>
  /// Same store as AssignNodeIterator, under a different entry point.
  /// </summary>
  internal static unsafe NativeCppStubs.SampleBlock* AssignNodeIteratorFrom(NativeCppStubs.SampleBlock* a, ChannelNode* _Right)
  {
    *(long*) a = (long) _Right;
    return a;
  }

  /// <summary>
  /// Reads back the address stored by AssignNodeIteratorFrom or AssignNodeIterator.
  /// </summary>
  internal static unsafe ChannelNode* ReadNodeIterator(NativeCppStubs.SampleBlock* a) => (ChannelNode*) *(long*) a;

  internal static unsafe NativeCppStubs.Block8_10* AssignChannelIteratorFrom(NativeCppStubs.Block8_10* a, IChannel** _Right)
  {
    *(long*) a = (long) _Right;
    return a;
  }

  internal static unsafe IChannel** ReadChannelIterator(NativeCppStubs.Block8_10* a) => (IChannel**) *(long*) a;

  internal static unsafe NativeCppStubs.Block8_11* AssignObserverIteratorFrom(NativeCppStubs.Block8_11* a, IChannelObserver** _Right)
  {
    *(long*) a = (long) _Right;
    return a;
  }

  internal static unsafe IChannelObserver** ReadObserverIterator(NativeCppStubs.Block8_11* a) => (IChannelObserver**) *(long*) a;

  /// <summary>
  /// Advances by _Off slots. _Off = 3 adds 24 bytes, and a negative _Off moves backward.
  /// </summary>
  internal static unsafe NativeCppStubs.Block8_11* AdvanceObserverIteratorBy(NativeCppStubs.Block8_11* a, long _Off)
  {
    *(long*) a += _Off * 8L;
    return a;
  }

  /// <summary>
  /// Mirror of AdvanceObserverIteratorBy: _Off = 3 subtracts 24 bytes.
  /// </summary>
  internal static unsafe NativeCppStubs.Block8_11* RetreatObserverIteratorBy(NativeCppStubs.Block8_11* a, long _Off)
  {
    *(long*) a += _Off * -8L;
    return a;
  }

  /// <summary>
  /// Advances a range cursor by _Off 8-byte slots.
  /// </summary>
  internal static unsafe NativeCppStubs.BitVectorBase* AdvanceObserverRange(NativeCppStubs.BitVectorBase* a, long _Off)
  {
    *(long*) a += _Off * 8L;
    return a;
  }

  /// <summary>
  /// SortUintRange and SortUintRangeDefault both hand [_First, _Last) to a sort routine. The second
  /// passes an extra zero argument.
  /// </summary>
  internal static unsafe void SortUintRange(uint* _First, uint* _Last) => jan(_First, _Last);

  internal static unsafe void SortUintRangeDefault(uint* _First, uint* _Last) => jao(_First, _Last, 0L);

  /// <summary>
  /// Same tag conversion as InsertRangeAtPosition, but the range is given as SampleBlock iterators
  /// and jav does the insertion.
  /// </summary>
  internal static unsafe void InsertRangeAtHead(NativeCppStubs.SampleVectorBase* a, NativeCppStubs.SampleBlock _Where, NativeCppStubs.SampleBlock _First, NativeCppStubs.SampleBlock _Last)
  {
    NativeCppStubs.forward_iterator_tag instance;
    NativeCppStubs.random_access_iterator_tag random_access_iterator_tag;
    instance = (NativeCppStubs.forward_iterator_tag) random_access_iterator_tag;
    jav(a, _Where, _First, _Last, instance);
  }

  internal static unsafe uint* NullUintPointer(uint* a) => (uint*) IntPtr.Zero;

  /// <summary>
  /// Moves the ChannelNode pointer stored at _Where, not _Where itself, by _Off slots of 8 bytes.
  /// </summary>
  internal static unsafe void AdvanceNodeHandle(ChannelNode** _Where, long _Off) => *(long*) _Where += _Off * 8L;

  internal static unsafe NativeCppStubs._Nonscalar_ptr_iterator_tag MakeNonScalarTagFromNode(NativeCppStubs.SampleBlock* a, ChannelNode** i)
  {
    NativeCppStubs._Nonscalar_ptr_iterator_tag o;
    return o;
  }

  /// <summary>
  /// Returns null whatever a is.
  /// </summary>
  internal static unsafe NativeCppStubs.ut* NullBytePointer(NativeCppStubs.ut* a) => (NativeCppStubs.ut*) IntPtr.Zero;

  internal static unsafe void ReleaseByteBlock(NativeCppStubs.NativeBlockG* _Alval, NativeCppStubs.ut* _Pdest)
  {
  }

  internal static unsafe IChannelObserver** NullObserverPointer(IChannelObserver** a) => (IChannelObserver**) IntPtr.Zero;

  internal static unsafe IChannel** NullChannelPointer(IChannel** a) => (IChannel**) IntPtr.Zero;

  internal static unsafe int* IdentityIntPointer(int* _Arg) => _Arg;

  internal static unsafe int* IdentityIntPointerAlt(int* _Arg) => _Arg;

  /// <summary>
  /// The body is empty, so _Ptr is not freed here, unlike FreeBlock, which calls delete.
  /// </summary>
  internal static unsafe void FreeByteBlock(NativeCppStubs.NativeBlockG* a, NativeCppStubs.ut* _Ptr)
  {
  }

  /// <summary>
  /// Exchanges two 4-byte values through a temporary.
  /// </summary>
  internal static unsafe void SwapUintValues(uint* _Left, uint* _Right)
  {
    uint num = *_Left;
    *_Left = *_Right;
    *_Right = num;
  }

  internal static unsafe uint* IdentityUintSource(uint* _Src) => _Src;

  internal static unsafe long* NullUintAsLong(uint* a) => (long*) IntPtr.Zero;

  /// <summary>
  /// Copies a node range given by Block8_21 iterators through jbn and returns its result.
  /// </summary>
  internal static unsafe ChannelNode* CopyNodeRangeFrom(NativeCppStubs.Block8_21 _First, NativeCppStubs.Block8_21 _Last, ChannelNode* _Dest, NativeCppStubs.sy* _Al)
  {
    NativeCppStubs._Nonscalar_ptr_iterator_tag _Nonscalar_ptr_iterator_tag1;
    NativeCppStubs._Nonscalar_ptr_iterator_tag ptrIteratorTag = _Nonscalar_ptr_iterator_tag1;
    return jbn(_First, _Last, _Dest, _Al, ptrIteratorTag);
  }

  internal static unsafe NativeCppStubs.random_access_iterator_tag* SelectRandomAccessTagNode(NativeCppStubs.random_access_iterator_tag* a, ChannelNode** i) => a;

  /// <summary>
  /// Rotation is delegated to jbp with two trailing zero arguments; the random-access tag parameter
  /// is not forwarded.
  /// </summary>
  internal static unsafe void RotateNodeRange(ChannelNode* _First, ChannelNode* _Mid, ChannelNode* _Last, NativeCppStubs.random_access_iterator_tag __unnamed003) => jbp(_First, _Mid, _Last, 0L, 0L);

  internal static unsafe void AdvanceNodeHandleBy(ChannelNode** _Where, long _Off) => *(long*) _Where += _Off * 8L;

  internal static unsafe NativeCppStubs.random_access_iterator_tag* SelectRandomAccessTagObserver(NativeCppStubs.random_access_iterator_tag* a, NativeCppStubs.Block8_11* i) => a;

  /// <summary>
  /// Observer counterpart of RotateNodeRange, delegated to jbu.
  /// </summary>
  internal static unsafe void RotateObserverRange(IChannelObserver** _First, IChannelObserver** _Mid, IChannelObserver** _Last, NativeCppStubs.random_access_iterator_tag __unnamed003) => jbu(_First, _Mid, _Last, 0L, 0L);

  internal static unsafe void AdvanceObserverIteratorRaw(NativeCppStubs.Block8_11* _Where, long _Off) => *(long*) _Where += _Off * 8L;

  internal static unsafe NativeCppStubs.random_access_iterator_tag* SelectRandomAccessTagNodeAlt(NativeCppStubs.random_access_iterator_tag* a, ChannelNode** i) => a;

  /// <summary>
  /// Same arithmetic as AdvanceNodeHandle; the tag parameter is ignored.
  /// </summary>
  internal static unsafe void AdvanceNodeHandleTagged(ChannelNode** _Where, long _Off, NativeCppStubs.random_access_iterator_tag __unnamed002) => *(long*) _Where += _Off * 8L;

  internal static unsafe void ReleaseByteStorage(NativeCppStubs.ut* _Ptr)
  {
  }

  /// <summary>
  /// Subtraction binds tighter than the shift, so this is (a - _Right) &gt;&gt; 3, the number of
  /// 8-byte slots between them. For 0x1040 and 0x1000 the result is 64 &gt;&gt; 3 = 8. The
  /// arithmetic shift keeps the sign, so an earlier a gives a negative count.
  /// </summary>
  internal static unsafe long NodeDistance(NativeCppStubs.Block8_21* a, NativeCppStubs.SampleBlock* _Right) => *(long*) a - *(long*) _Right >> 3;

  /// <summary>
  /// Three compare-and-swap steps on the pairs (First, Mid), (Mid, Last) and (First, Mid) always
  /// leave *_First &lt;= *_Mid &lt;= *_Last. Trace for 5, 1, 3: the first swap gives 1, 5, 3, the
  /// second gives 1, 3, 5, and the third check returns early because 3 &gt;= 1.
  /// </summary>
  internal static unsafe void MedianOfThreeUint(uint* _First, uint* _Mid, uint* _Last)
  {
    uint num1 = *_Mid;
    uint num2 = *_First;
    if (num1 < num2)
    {
      uint num3 = num1;
      *_Mid = num2;
      *_First = num3;
    }
    // After the first step, the larger of the original first two values is compared with *_Last,
    // which pushes the maximum into _Last.
    uint num4 = *_Last;
    uint num5 = *_Mid;
    if (num4 < num5)
    {
      uint num6 = num4;
      *_Last = num5;
      *_Mid = num6;
    }
    // The final check repairs the case where the value moved into _Mid is smaller than _First.
    uint num7 = *_Mid;
    uint num8 = *_First;
    if (num7 >= num8)
      return;
    uint num9 = num7;
    *_Mid = num8;
    *_First = num9;
  }

  internal static unsafe void SwapUintPair(uint* _Left, uint* _Right)
  {
    uint num = *_Left;
    *_Left = *_Right;
    *_Right = num;
  }

  internal static unsafe uint** IdentityUintHandle(uint** _Arg) => _Arg;

  internal static unsafe uint* IdentityUintAlt(uint* _Arg) => _Arg;

  internal static unsafe NativeCppStubs._Nonscalar_ptr_iterator_tag MakeNodeNonScalarTag(NativeCppStubs.Block8_21* a, ChannelNode** i)
  {
    NativeCppStubs._Nonscalar_ptr_iterator_tag o;
    return o;
  }

  internal static unsafe long* NullNodeAsLong(ChannelNode* a) => (long*) IntPtr.Zero;

  internal static unsafe void AdvanceNodeHandleRaw(ChannelNode** _Where, long _Off, NativeCppStubs.random_access_iterator_tag __unnamed002) => *(long*) _Where += _Off * 8L;

  internal static unsafe long* NullObserverAsLong(IChannelObserver** a) => (long*) IntPtr.Zero;

  internal static unsafe void AdvanceObserverIteratorTagged(NativeCppStubs.Block8_11* _Where, long _Off, NativeCppStubs.random_access_iterator_tag __unnamed002) => *(long*) _Where += _Off * 8L;

  /// <summary>
  /// Same (a - _Right) &gt;&gt; 3 slot count as NodeDistance, for observer iterators.
  /// ObserverRangeDistance applies it to two range cursors.
  /// </summary>
  internal static unsafe long ObserverDistance(NativeCppStubs.Block8_11* a, NativeCppStubs.BitVectorBase* _Right) => *(long*) a - *(long*) _Right >> 3;

  internal static unsafe long ObserverRangeDistance(NativeCppStubs.BitVectorBase* a, NativeCppStubs.BitVectorBase* _Right) => *(long*) a - *(long*) _Right >> 3;

  /// <summary>
  /// Swaps two observer pointers; SwapObserverPointersAlt does exactly the same.
  /// </summary>
  internal static unsafe void SwapObserverPointers(IChannelObserver** _Left, IChannelObserver** _Right)
  {
    IChannelObserver* channelObserverPtr = (IChannelObserver*) *(long*) _Left;
    *(long*) _Left = (long) *_Right;
    *(long*) _Right = (long) channelObserverPtr;
  }

  internal static unsafe void SwapObserverPointersAlt(IChannelObserver** _Left, IChannelObserver** _Right)
  {
    IChannelObserver* channelObserverPtr = (IChannelObserver*) *(long*) _Left;
    *(long*) _Left = (long) *_Right;
    *(long*) _Right = (long) channelObserverPtr;
  }

  internal static unsafe ChannelNode* IdentityNodeSource(ChannelNode* _Arg) => _Arg;

  internal static unsafe IChannelObserver** IdentityObserverSource(IChannelObserver** _Arg) => _Arg;

  /// <summary>
  /// Single-precision overload that forwards to atan2f, keeping the (_Y, _X) argument order.
  /// </summary>
  internal static float atan2(float _Y, float _X) => atan2f(_Y, _X);

  internal static float SinSingle(float _X) => sinf(_X);

  /// <summary>
  /// Both helpers cast to the base exception type and pass it to DisposeException. No exception is
  /// thrown from here.
  /// </summary>
  internal static unsafe void RaiseLogicError(NativeCppStubs.logic_error* a) => DisposeException((NativeCppStubs.exception*) a);

  internal static unsafe void RaiseOutOfRange(NativeCppStubs.out_of_range* a) => DisposeException((NativeCppStubs.exception*) a);

  /// <summary>
  /// Narrows t from double to float before jeg writes the blended value into i. The channel a is
  /// not used. The result pointer i is returned so it can be used directly.
  /// </summary>
  internal static unsafe Core.QuaternionValue* InterpolateQuaternion(QuaternionChannel* a, Core.QuaternionValue* i, Core.QuaternionValue* left, Core.QuaternionValue* right, double t)
  {
    jeg(i, left, right, (float) t);
    return i;
  }

  /// <summary>
  /// Reports four components for a quaternion channel, against three for Vector3ComponentCount.
  /// </summary>
  internal static unsafe uint QuaternionComponentCount(QuaternionChannel* a) => 4U;

  /// <summary>
  /// Resets through the ChannelBase view of the quaternion channel.
  /// </summary>
  internal static unsafe void ResetQuaternionChannel(QuaternionChannel* a) => jct((ChannelBase*) a);

  /// <summary>
  /// Returns 0 without reading range or onOff, so the channel is not changed. ApplyVectorRangeFlag
  /// behaves the same way.
  /// </summary>
  internal static unsafe uint ApplyFrameRangeFlag(ChannelBase* a, Core.cFrameRange* range, [MarshalAs(UnmanagedType.U1)] bool onOff) => 0;

  /// <summary>
  /// Assignment delegated to jez; returns a for chaining.
  /// </summary>
  internal static unsafe NativeCppStubs.SampleVector* AssignSequence(NativeCppStubs.SampleVector* a, NativeCppStubs.SampleVector* _Right)
  {
    jez(a, _Right);
    return a;
  }

  internal static unsafe NativeCppStubs.SampleAllocator* SelectSuIterator(NativeCppStubs.SampleVector* a, NativeCppStubs.SampleAllocator* i) => i;

  /// <summary>
  /// Appends [_First, _Last) using an input iterator tag, like AppendRange.
  /// </summary>
  internal static unsafe void AppendSequenceRange(NativeCppStubs.SampleVector* a, NativeCppStubs.SampleConstIterator _First, NativeCppStubs.SampleConstIterator _Last)
  {
    NativeCppStubs.input_iterator_tag instance;
    jfn(a, _First, _Last, instance);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AlwaysEqualSequenceIterators(NativeCppStubs.SampleAllocator* a, NativeCppStubs.SampleAllocator* i) => true;

  /// <summary>
  /// Exchanges two ChannelSequence addresses.
  /// </summary>
  internal static unsafe void SwapSvPointers(ChannelSequence** _Left, ChannelSequence** _Right)
  {
    ChannelSequence* svPtr = (ChannelSequence*) *(long*) _Left;
    *(long*) _Left = (long) *_Right;
    *(long*) _Right = (long) svPtr;
  }

  internal static unsafe NativeCppStubs.SampleVector* IdentitySequence(NativeCppStubs.SampleVector* _Arg) => _Arg;

  internal static unsafe NativeCppStubs.SampleVector* IdentitySequenceAlt(NativeCppStubs.SampleVector* _Arg) => _Arg;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool NeverEqualSequenceIterators(NativeCppStubs.SampleAllocator* _Left, NativeCppStubs.SampleAllocator* _Right) => false;

  internal static unsafe NativeCppStubs.random_access_iterator_tag* SelectRandomAccessTagSequence(NativeCppStubs.random_access_iterator_tag* a, NativeCppStubs.SampleConstIterator* i) => a;

  internal static unsafe ChannelSequence** IdentitySvHandle(ChannelSequence** _Arg) => _Arg;

  /// <summary>
  /// Uses the same forward-from-random-access tag conversion as the other insertion helpers,
  /// dispatched to jfq.
  /// </summary>
  internal static unsafe void InsertSequenceRange(NativeCppStubs.SampleVector* a, NativeCppStubs.SampleConstIterator _Where, NativeCppStubs.SampleConstIterator _First, NativeCppStubs.SampleConstIterator _Last)
  {
    NativeCppStubs.forward_iterator_tag instance;
    NativeCppStubs.random_access_iterator_tag random_access_iterator_tag;
    instance = (NativeCppStubs.forward_iterator_tag) random_access_iterator_tag;
    jfq(a, _Where, _First, _Last, instance);
  }

  internal static unsafe uint Vector3ComponentCount(Vector3fChannel* a) => 3;

  /// <summary>
  /// Resets through the VectorChannelBase view.
  /// </summary>
  internal static unsafe void ResetVector3Channel(Vector3fChannel* a) => jgb((VectorChannelBase*) a);

  internal static unsafe uint ApplyVectorRangeFlag(VectorChannelBase* a, Core.cFrameRange* range, [MarshalAs(UnmanagedType.U1)] bool onOff) => 0;

  /// <summary>
  /// Keyframe vector assignment delegated to jik; a is returned.
  /// </summary>
  internal static unsafe NativeCppStubs.KeyframeVector* AssignSs(NativeCppStubs.KeyframeVector* a, NativeCppStubs.KeyframeVector* _Right)
  {
    jik(a, _Right);
    return a;
  }

  internal static unsafe NativeCppStubs.KeyframeAllocator* SelectSsIterator(NativeCppStubs.KeyframeVector* a, NativeCppStubs.KeyframeAllocator* i) => i;

  /// <summary>
  /// Keyframe append via jiy with an input iterator tag.
  /// </summary>
  internal static unsafe void AppendSsRange(NativeCppStubs.KeyframeVector* a, NativeCppStubs.KeyframeConstIterator _First, NativeCppStubs.KeyframeConstIterator _Last)
  {
    NativeCppStubs.input_iterator_tag instance;
    jiy(a, _First, _Last, instance);
  }

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool AlwaysEqualSsIterators(NativeCppStubs.KeyframeAllocator* a, NativeCppStubs.KeyframeAllocator* i) => true;

  /// <summary>
  /// Exchanges two ChannelBuffer addresses.
  /// </summary>
  internal static unsafe void SwapStPointers(ChannelBuffer** _Left, ChannelBuffer** _Right)
  {
    ChannelBuffer* stPtr = (ChannelBuffer*) *(long*) _Left;
    *(long*) _Left = (long) *_Right;
    *(long*) _Right = (long) stPtr;
  }

  internal static unsafe NativeCppStubs.KeyframeVector* IdentitySs(NativeCppStubs.KeyframeVector* _Arg) => _Arg;

  internal static unsafe NativeCppStubs.KeyframeVector* IdentitySsAlt(NativeCppStubs.KeyframeVector* _Arg) => _Arg;

  [return: MarshalAs(UnmanagedType.U1)]
  internal static unsafe bool NeverEqualSsIterators(NativeCppStubs.KeyframeAllocator* _Left, NativeCppStubs.KeyframeAllocator* _Right) => false;

  internal static unsafe NativeCppStubs.random_access_iterator_tag* SelectRandomAccessTagSs(NativeCppStubs.random_access_iterator_tag* a, NativeCppStubs.KeyframeConstIterator* i) => a;

  internal static unsafe ChannelBuffer** IdentityStHandle(ChannelBuffer** _Arg) => _Arg;

  /// <summary>
  /// Keyframe insertion through jjb with the converted forward tag.
  /// </summary>
  internal static unsafe void InsertSsRange(NativeCppStubs.KeyframeVector* a, NativeCppStubs.KeyframeConstIterator _Where, NativeCppStubs.KeyframeConstIterator _First, NativeCppStubs.KeyframeConstIterator _Last)
  {
    NativeCppStubs.forward_iterator_tag instance;
    NativeCppStubs.random_access_iterator_tag random_access_iterator_tag;
    instance = (NativeCppStubs.forward_iterator_tag) random_access_iterator_tag;
    jjb(a, _Where, _First, _Last, instance);
  }

  /// <summary>
  /// Each sentinel is tested in order before falling back to decimal text, so 42 becomes "42" and
  /// -7 becomes "-7". If two sentinels shared a value, the earlier name would win.
  /// </summary>
  internal static string FormatFrameEndpoint(int endpoint)
  {
    if (endpoint == FrameConstants.Invalid)
      return "Invalid";
    if (endpoint == FrameConstants.NegativeInfinity)
      return "NegativeInfinity";
    if (endpoint == FrameConstants.PositiveInfinity)
      return "PositiveInfinity";
    return endpoint.ToString();
  }

  /// <summary>
  /// ekv is set to true unless the integer at ekw equals 1: 0 gives true, 1 gives false. ekw must
  /// point to readable memory.
  /// </summary>
  internal static unsafe void RefreshEkvFlag()
  {
    int num;
    if (*ekw == 1)
    {
      num = 0;
    }
    else
    {
      num = 1;
    }
    ekv = num != 0;
  }

  /// <summary>
  /// Returns the shared license manager, creating it on first use with double-checked locking. The
  /// fast path returns elq without locking once it is set. If either allocation yields null, elq
  /// stays null and the next call repeats the whole path.
  /// </summary>
  internal static unsafe cLicenseManager* GetLicenseManager()
  {
    if (elq == null)
    {
      // The lock item ekt is created on demand here, before any lock is held.
      // InitializeLockHandleEkt can also set it.
      if (ekt == null)
      {
        LockItem* pVal;
        // A 16-byte block is allocated for the lock item and constructed in place by InitLockItem.
        LockItem* lockItemPtr = (LockItem*) @new(16UL);
        bool flag = false;
        try
        {
          if ((IntPtr) lockItemPtr != IntPtr.Zero)
          {
            pVal = InitLockItem(lockItemPtr);
            flag = true;
          }
          else
          {
            pVal = (LockItem*) IntPtr.Zero;
            flag = true;
          }
        }
        finally
        {
          // flag is set on both branches, so the raw block is released only if InitLockItem
          // throws.
          if (!flag)
            delete((void*) lockItemPtr);
        }
        ekt = pVal;
      }
      // Taking the lock before the second null test ensures that one caller constructs the manager
      // while the others wait and then see it set.
      LockItemEnter(ekt);
      if (elq == null)
      {
        cLicenseManager* pVal;
        // A 1672-byte block is allocated and constructed in place by CreateLicenseManager. The
        // same finally pattern frees it only if construction throws.
        cLicenseManager* cLicenseManagerPtr = (cLicenseManager*) @new(1672UL);
        bool flag = false;
        try
        {
          if ((IntPtr) cLicenseManagerPtr != IntPtr.Zero)
          {
            pVal = CreateLicenseManager(cLicenseManagerPtr);
            flag = true;
          }
          else
          {
            pVal = (cLicenseManager*) IntPtr.Zero;
            flag = true;
          }
        }
        finally
        {
          if (!flag)
            delete((void*) cLicenseManagerPtr);
        }
        // elq is published while the lock is still held, and the lock is released right after.
        elq = pVal;
      }
      LockItemExit(ekt);
    }
    return elq;
  }

  /// <summary>
  /// Same double-checked pattern as GetLicenseManager, using ekq as the lock and elp as the cached
  /// 24-byte settings object built by CreateStartupSettings.
  /// </summary>
  internal static unsafe cCameraLibraryStartupSettings* GetCameraLibraryStartupSettings()
  {
    if (elp == null)
    {
      if (ekq == null)
      {
        LockItem* pVal;
        LockItem* lockItemPtr = (LockItem*) @new(16UL);
        bool flag = false;
        try
        {
          if ((IntPtr) lockItemPtr != IntPtr.Zero)
          {
            pVal = InitLockItem(lockItemPtr);
            flag = true;
          }
          else
          {
            pVal = (LockItem*) IntPtr.Zero;
            flag = true;
          }
        }
        finally
        {
          if (!flag)
            delete((void*) lockItemPtr);
        }
        ekq = pVal;
      }
      // The second null check below runs under ekq, so concurrent first calls build the settings
      // only once.
      LockItemEnter(ekq);
      if (elp == null)
      {
        cCameraLibraryStartupSettings* pVal;
        cCameraLibraryStartupSettings* settingsPtr = (cCameraLibraryStartupSettings*) @new(24UL);
        bool flag = false;
        try
        {
          if ((IntPtr) settingsPtr != IntPtr.Zero)
          {
            pVal = CreateStartupSettings(settingsPtr);
            flag = true;
          }
          else
          {
            pVal = (cCameraLibraryStartupSettings*) IntPtr.Zero;
            flag = true;
          }
        }
        finally
        {
          if (!flag)
            delete((void*) settingsPtr);
        }
        elp = pVal;
      }
      LockItemExit(ekq);
    }
    return elp;
  }

  /// <summary>
  /// Creates a fresh lock item and stores it in appCoreLock unconditionally, replacing any earlier
  /// value. InitializeAppCoreLockAlt does the same.
  /// </summary>
  internal static unsafe void InitializeAppCoreLock()
  {
    LockItem* pVal;
    LockItem* lockItemPtr = (LockItem*) @new(16UL);
    bool flag = false;
    try
    {
      if ((IntPtr) lockItemPtr != IntPtr.Zero)
      {
        pVal = InitLockItem(lockItemPtr);
        flag = true;
      }
      else
      {
        pVal = (LockItem*) IntPtr.Zero;
        flag = true;
      }
    }
    finally
    {
      if (!flag)
        delete((void*) lockItemPtr);
    }
    appCoreLock = pVal;
  }

  /// <summary>
  /// Sets ekt, the lock used by GetLicenseManager. Calling this after the getter has created its
  /// own lock replaces that lock item.
  /// </summary>
  internal static unsafe void InitializeLockHandleEkt()
  {
    LockItem* pVal;
    LockItem* lockItemPtr = (LockItem*) @new(16UL);
    bool flag = false;
    try
    {
      if ((IntPtr) lockItemPtr != IntPtr.Zero)
      {
        pVal = InitLockItem(lockItemPtr);
        flag = true;
      }
      else
      {
        pVal = (LockItem*) IntPtr.Zero;
        flag = true;
      }
    }
    finally
    {
      if (!flag)
        delete((void*) lockItemPtr);
    }
    ekt = pVal;
  }

  /// <summary>
  /// Sets ekq, the lock used by GetCameraLibraryStartupSettings. Replacing it has the same effect
  /// as replacing ekt.
  /// </summary>
  internal static unsafe void InitializeLockHandleEkq()
  {
    LockItem* pVal;
    LockItem* lockItemPtr = (LockItem*) @new(16UL);
    bool flag = false;
    try
    {
      if ((IntPtr) lockItemPtr != IntPtr.Zero)
      {
        pVal = InitLockItem(lockItemPtr);
        flag = true;
      }
      else
      {
        pVal = (LockItem*) IntPtr.Zero;
        flag = true;
      }
    }
    finally
    {
      if (!flag)
        delete((void*) lockItemPtr);
    }
    ekq = pVal;
  }

  /// <summary>
  /// Same rule as RefreshEkvFlag: elv is true unless *elw equals 1.
  /// </summary>
  internal static unsafe void RefreshElvFlag()
  {
    int num;
    if (*elw == 1)
    {
      num = 0;
    }
    else
    {
      num = 1;
    }
    elv = num != 0;
  }

  internal static unsafe void InitializeAppCoreLockAlt()
  {
    LockItem* pVal;
    LockItem* lockItemPtr = (LockItem*) @new(16UL);
    bool flag = false;
    try
    {
      if ((IntPtr) lockItemPtr != IntPtr.Zero)
      {
        pVal = InitLockItem(lockItemPtr);
        flag = true;
      }
      else
      {
        pVal = (LockItem*) IntPtr.Zero;
        flag = true;
      }
    }
    finally
    {
      if (!flag)
        delete((void*) lockItemPtr);
    }
    appCoreLock = pVal;
  }

  /// <summary>
  /// Uses memmove, so overlapping source and destination ranges are copied correctly. _Count is in
  /// bytes, and the destination pointer is returned.
  /// </summary>
  internal static unsafe sbyte* MoveBytes(sbyte* _First1, sbyte* _First2, ulong _Count) => (sbyte*) memmove((void*) _First1, (void*) _First2, _Count);

  internal static unsafe void CopyByte(sbyte* _Left, sbyte* _Right) => *_Left = *_Right;

  /// <summary>
  /// emn becomes true unless *emp equals 1.
  /// </summary>
  internal static unsafe void RefreshEmnFlag()
  {
    int num;
    if (*emp == 1)
    {
      num = 0;
    }
    else
    {
      num = 1;
    }
    emn = num != 0;
  }

  /// <summary>
  /// Calls gci with 0 and ulong.MaxValue as the start and count arguments. CopyBrWholeRange makes
  /// the identical call.
  /// </summary>
  internal static unsafe NativeCppStubs.PtrTagSelector* CopyBrRange(NativeCppStubs.PtrTagSelector* a, NativeCppStubs.PtrTagSelector* _Right) => gci(a, _Right, 0UL, ulong.MaxValue);

  /// <summary>
  /// Reads the allocator block's first 8 bytes as a CSkeleton pointer array.
  /// </summary>
  internal static unsafe CSkeleton** ReadSkeletonHandle(NativeCppStubs.RangeAllocator* a) => (CSkeleton**) *(long*) a;

  internal static unsafe NativeCppStubs.ja* IdentityJaWithAlloc(NativeCppStubs.ja* a, NativeCppStubs.NativeCopyStub01* _Al) => a;

  internal static unsafe void ReleaseJa(NativeCppStubs.ja* a)
  {
  }

  internal static unsafe NativeCppStubs.NativeCopyStub01* IdentityAllocatorRef(NativeCppStubs.NativeCopyStub01* a) => a;

  internal static unsafe NativeCppStubs.PtrTagSelector* CopyBrWholeRange(NativeCppStubs.PtrTagSelector* a, NativeCppStubs.PtrTagSelector* _Right) => gci(a, _Right, 0UL, ulong.MaxValue);

  /// <summary>
  /// Copies the stored 8-byte address from a into i and returns i.
  /// </summary>
  internal static unsafe NativeCppStubs.Block8_38* CopyXrToXu(NativeCppStubs.RangeAllocator* a, NativeCppStubs.Block8_38* i)
  {
    *(long*) i = *(long*) a;
    return i;
  }

  internal static unsafe void ReleaseXv(NativeCppStubs.Block32_35* a)
  {
  }

  internal static unsafe NativeCppStubs.NativeBlockS* IdentityXs(NativeCppStubs.NativeBlockS* a) => a;

  /// <summary>
  /// Returns a without reading i, so nothing is copied from i.
  /// </summary>
  internal static unsafe NativeCppStubs.NativeBlockS* AssignXs(NativeCppStubs.NativeBlockS* a, NativeCppStubs.NativeBlockS* i) => a;

  internal static unsafe CSkeleton** ReadSkeletonArrayHandle(NativeCppStubs.Block8_38* a) => (CSkeleton**) *(long*) a;

  /// <summary>
  /// Releases _Ptr with delete; the size argument is ignored.
  /// </summary>
  internal static unsafe void FreeAllocatorBlock(NativeCppStubs.NativeCopyStub01* a, sbyte* _Ptr, ulong __unnamed001) => delete((void*) _Ptr);

  internal static unsafe void ReleaseSkeletonRange(NativeCppStubs.RangeAllocator* a, CSkeleton** _First, CSkeleton** _Last)
  {
  }

  /// <summary>
  /// Frees a skeleton pointer array with delete; the element count is ignored.
  /// </summary>
  internal static unsafe void FreeSkeletonBlock(NativeCppStubs.NativeBlockS* a, CSkeleton** _Ptr, ulong __unnamed001) => delete((void*) _Ptr);

  /// <summary>
  /// Stores _Parg as the skeleton handle's address; _Pvector is not used.
  /// </summary>
  internal static unsafe NativeCppStubs.Block8_38* InitSkeletonHandleFrom(NativeCppStubs.Block8_38* a, CSkeleton** _Parg, NativeCppStubs._Container_base0* _Pvector)
  {
    *(long*) a = (long) _Parg;
    return a;
  }
}
