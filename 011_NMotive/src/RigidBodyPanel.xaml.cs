/*
 * Static helpers that work directly on raw native memory for a shared partial class:
 * wide-character moves, exception and locale assignment, small field readers, a lazily built
 * process-wide cAppCore, and iterators over arrays of 8-byte element pointers. Each iterator
 * helper reads or writes only the iterator's first 8-byte word, which holds the current slot
 * address. The Construct helpers seed that word from a container's first word or from a given
 * address, the Advance helpers step it by 8 bytes, and the Equal and NotEqual helpers compare just
 * that word. The Deallocate helpers pass only the block pointer on to delete. GetAppCoreInstance
 * is the one method with shared state: appCoreLock and appCoreInstance, guarded first by
 * lockItemInitGuard and then by the lock item.
 */
using System.Runtime.InteropServices;

using NativeCppStubs;

internal partial class Module1
{
	/// <summary>
	/// Hands the target and source addresses to __ExceptionPtrCopy, then returns a so the result
	/// can feed a chained assignment.
	/// </summary>
	internal static unsafe _Exception_ptr* ExceptionPtrAssign(_Exception_ptr* a, _Exception_ptr* _Rhs)
	{
		__ExceptionPtrCopy((void*)a, (void*)_Rhs);
		return a;
	}

	/// <summary>
	/// Performs no allocation: the size argument is ignored and _Where comes back as is, so the
	/// caller owns that storage and must have sized it.
	/// </summary>
	internal static unsafe void* PlacementNew(ulong __unnamed000, void* _Where)
	{
		return _Where;
	}

	internal static unsafe void delete(void* a, void* i)
	{
	}

	/// <summary>
	/// _N counts 2-byte wide characters, so it is doubled into a byte count for memmove; for
	/// example, 5 characters move 10 bytes. memmove copes with overlapping source and destination,
	/// and the destination pointer is returned.
	/// </summary>
	internal static unsafe char* wmemmove(char* _S1, char* _S2, ulong _N)
	{
		return (char*)memmove((void*)_S1, (void*)_S2, _N * 2);
	}

	/// <summary>
	/// Uses the same byte math as wmemmove, so 3 characters are 6 bytes, and also goes through
	/// memmove, so overlapping ranges are handled here too.
	/// </summary>
	internal static unsafe char* WideMemCopy(char* _First1, char* _First2, ulong _Count)
	{
		return (char*)memmove((void*)_First1, (void*)_First2, _Count * 2);
	}

	/// <summary>
	/// Copies exactly one 16-bit unit from _Right to _Left through ushort pointers. Both pointers
	/// must be valid, and nothing past that single unit is touched.
	/// </summary>
	internal static unsafe void WideCharAssign(char* _Left, char* _Right)
	{
		*(ushort*)_Left = *(ushort*)_Right;
	}

	internal static unsafe void ReleaseIteratorBase(_Iterator_base0* a, void* i)
	{
	}

	/// <summary>
	/// Copies the first 8-byte word of the parent container into the iterator's first word. A null
	/// parent leaves the iterator unchanged rather than clearing it.
	/// </summary>
	internal static unsafe void AssignIteratorParent(_Iterator_base12* a, _Container_base12* _Parent)
	{
		if (_Parent != null)
		{
			*(long*)a = *(long*)_Parent;
		}
	}

	internal static unsafe es* AssignEsState(es* a, es* i)
	{
		return a;
	}

	/// <summary>
	/// Reinterprets the runtime_error address as exception* and runs the shared DisposeException
	/// teardown on that same address. DisposeSystemError and DisposeIosFailure below do the same
	/// for their types.
	/// </summary>
	internal static unsafe void DisposeRuntimeError(runtime_error* a)
	{
		DisposeException((exception*)a);
	}

	/// <summary>
	/// Copies the first 8-byte word of _Right into a, then passes that same word, viewed as a facet
	/// pointer, to ReleaseLocaleFacet. It returns a for chaining.
	/// </summary>
	internal static unsafe locale* AssignLocale(locale* a, locale* _Right)
	{
		long num = *(long*)_Right;
		*(long*)a = num;
		ReleaseLocaleFacet((locale.facet*)num);
		return a;
	}

	internal static unsafe void DisposeSystemError(system_error* a)
	{
		DisposeException((exception*)a);
	}

	internal static unsafe void DisposeIosFailure(ios_base.failure* a)
	{
		DisposeException((exception*)a);
	}

	/// <summary>
	/// Reads the first 8 bytes of the cUID as an unsigned 64-bit value; no other part is consulted.
	/// </summary>
	internal static unsafe ulong GetUidValue(Core.cUID* a)
	{
		return *(ulong*)a;
	}

	/// <summary>
	/// aiq becomes false only when the int at aiz is exactly 1; 0, 2 or any other value sets it
	/// true. aiz must already point to readable memory.
	/// </summary>
	internal static unsafe void SetAiqFromAiz()
	{
		aiq = *aiz != 1;
	}

	/// <summary>
	/// Interprets the first 8 bytes of the cTime as a double.
	/// </summary>
	internal static unsafe double GetTimeValue(Core.cTime* a)
	{
		return *(double*)a;
	}

	/// <summary>
	/// Returns the int at offset 0 of the frame range, the same field that FrameRangeStartAfter
	/// compares.
	/// </summary>
	internal static unsafe int GetFrameRangeStart(Core.cFrameRange* a)
	{
		return *(int*)a;
	}

	/// <summary>
	/// The U1 attribute makes the bool cross to native callers as a single byte, as on every
	/// comparison helper below. The test is strict: a start of 10 against rhs 10 gives false, and
	/// against 9 gives true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool FrameRangeStartAfter(Core.cFrameRange* a, int* rhs)
	{
		return *(int*)a > *rhs;
	}

	/// <summary>
	/// Uses double-checked lazy creation. The unlocked null test lets later calls return without
	/// touching any lock. The second test inside the lock keeps two racing first callers from both
	/// building a core.
	/// </summary>
	internal static unsafe cAppCore* GetAppCoreInstance()
	{
		if (appCoreInstance == null)
		{
			// The lock item is itself created lazily under a managed guard, so only one first
			// caller allocates it and every caller enters the same lock item.
			lock (lockItemInitGuard)
			{
				if (appCoreLock == null)
				{
					// The lock item takes a 16-byte raw block. A null block yields a null lockItem
					// instead of a call to InitLockItem.
					LockItem* ptr = (LockItem*)@new(16ul);
					LockItem* lockItem;
					try
					{
						// InitLockItem builds the lock inside ptr, and its return value, not ptr
						// itself, is what gets kept.
						lockItem = (ptr == null) ? null : InitLockItem(ptr);
					}
					catch
					{
						// If the lock's initializer throws, the raw block is released before
						// rethrowing so a half-built lock item is never stored in appCoreLock.
						delete((void*)ptr);
						throw;
					}
					// The lock item is published only after InitLockItem returns, so threads
					// passing the guard later never see one that was not initialized.
					appCoreLock = lockItem;
				}
			}
			// Everything from here to the exit runs under the lock; the exit call is reached even
			// when core construction throws.
			LockItemEnter(appCoreLock);
			try
			{
				// Rechecked under the lock: a thread that waited while another built the core
				// finds it set here and skips construction.
				if (appCoreInstance == null)
				{
					// The core needs an 11976-byte raw block, which GetAppCore initializes in
					// place. A null block leaves appCoreInstance null, so the next call repeats
					// the whole attempt.
					cAppCore* ptr2 = (cAppCore*)@new(11976ul);
					cAppCore* appCore;
					try
					{
						appCore = (ptr2 == null) ? null : GetAppCore(ptr2);
					}
					catch
					{
						// A failing core initializer frees the block and rethrows, leaving appCoreInstance null so
						// a later call tries again.
						delete((void*)ptr2);
						throw;
					}
					appCoreInstance = appCore;
				}
			}
			finally
			{
				LockItemExit(appCoreLock);
			}
		}
		// Returns null when no core could be built, so callers must handle a null result.
		return appCoreInstance;
	}

	/// <summary>
	/// A managed monitor used only to serialize the creation of appCoreLock; the core itself is
	/// built under that native lock item instead.
	/// </summary>
	private static readonly object lockItemInitGuard = new object();

	internal static unsafe NativeCopyStub01* AssignIl(NativeCopyStub01* a, NativeCopyStub01* i)
	{
		return a;
	}

	internal static unsafe jd* ConstructJdFromAllocator(jd* a, NativeCopyStub02* _Al)
	{
		return a;
	}

	internal static unsafe void DisposeJd(jd* a)
	{
	}

	internal static unsafe NativeCopyStub02* GetIoSelf(NativeCopyStub02* a)
	{
		return a;
	}

	internal static unsafe NativeCopyStub02* AssignIo(NativeCopyStub02* a, NativeCopyStub02* i)
	{
		return a;
	}

	/// <summary>
	/// Copies the vector's first 8-byte word into the iterator, so the iterator is positioned at
	/// whatever address that word holds, and returns i.
	/// </summary>
	internal static unsafe FrameRangeIterator* CopyHfToCb(FrameRangeVector* a, FrameRangeIterator* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseHfRange(FrameRangeVector* a, Core.cFrameRange* _First, Core.cFrameRange* _Last)
	{
	}

	internal static unsafe void DisposeJl(Block32_01* a)
	{
	}

	internal static unsafe NativeCopyStub03* AssignIq(NativeCopyStub03* a, NativeCopyStub03* i)
	{
		return a;
	}

	/// <summary>
	/// Only the pointer reaches delete; the element count in the third argument is ignored, as in
	/// each Deallocate helper in this class.
	/// </summary>
	internal static unsafe void DeallocateIqRange(NativeCopyStub03* a, Core.cFrameRange* _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe void DisposeJo(jo* a)
	{
	}

	internal static unsafe NativeCopyStub04* AssignIt(NativeCopyStub04* a, NativeCopyStub04* i)
	{
		return a;
	}

	/// <summary>
	/// Performs the same word copy as CopyHfToCb, here seeding a CompareHelper from a
	/// NodeValueSource.
	/// </summary>
	internal static unsafe CompareHelper* CopyHlToCc(NodeValueSource* a, CompareHelper* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseHlNodeRange(NodeValueSource* a, Core.cINode** _First, Core.cINode** _Last)
	{
	}

	internal static unsafe void DisposeJr(Block32_02* a)
	{
	}

	internal static unsafe NativeCopyStub05* AssignIv(NativeCopyStub05* a, NativeCopyStub05* i)
	{
		return a;
	}

	internal static unsafe void DeallocateIvNodes(NativeCopyStub05* a, Core.cINode** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Reads the first word of the hm as a cAtomicLong pointer and hands it to ResetAtomicLong; no
	/// other part of the hm is touched here.
	/// </summary>
	internal static unsafe void ReleaseHm(Core.hm* a)
	{
		ResetAtomicLong(*(Core.cAtomicLong**)a);
	}

	internal static unsafe NativeCopyStub06* AssignIx(NativeCopyStub06* a, NativeCopyStub06* i)
	{
		return a;
	}

	internal static unsafe void DeallocateIoChars(NativeCopyStub02* a, char* _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe void DisposeKd(Block32_03* a)
	{
	}

	internal static unsafe void DisposeKe(Block32_04* a)
	{
	}

	internal static unsafe void DisposeKf(Block32_40* a)
	{
	}

	internal static unsafe void DisposeKg(Block32_38* a)
	{
	}

	internal static unsafe void DisposeKh(Block32_36* a)
	{
	}

	internal static unsafe void DisposeKi(Block32_37* a)
	{
	}

	/// <summary>
	/// Returns a fixed constant without reading the vector. GetHlMaxSize, GetIqMaxSize and
	/// GetIvMaxSize return the same value.
	/// </summary>
	internal static unsafe ulong GetHfMaxSize(FrameRangeVector* a)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe void DisposeKj(Block32_22* a)
	{
	}

	internal static unsafe void DisposeKk(Block32_13* a)
	{
	}

	internal static unsafe void DeallocateItBlocks(NativeCopyStub04* a, PtrTagSelector* _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe void DisposeKl(Block32_29* a)
	{
	}

	internal static unsafe void DisposeKm(Block32_24* a)
	{
	}

	internal static unsafe ulong GetHlMaxSize(NodeValueSource* a)
	{
		return 2305843009213693951ul;
	}

	internal static unsafe void DisposeKo(Block32_32* a)
	{
	}

	internal static unsafe void DisposeKp(Block32_27* a)
	{
	}

	internal static unsafe void DisposeKq(Block32_20* a)
	{
	}

	internal static unsafe void DisposeKr(Block32_11* a)
	{
	}

	internal static unsafe void DisposeKs(Block32_21* a)
	{
	}

	internal static unsafe void DisposeKt(Block32_12* a)
	{
	}

	internal static unsafe void DisposeKu(Block32_06* a)
	{
	}

	internal static unsafe void DisposeKv(Block32_07* a)
	{
	}

	internal static unsafe void DisposeKw(Block32_34* a)
	{
	}

	internal static unsafe void DisposeKx(Block32_33* a)
	{
	}

	/// <summary>
	/// Stores _Parg as the iterator's position. _Pvector is not read, so the iterator keeps no link
	/// to its container.
	/// </summary>
	internal static unsafe FrameRangeIterator* ConstructCbAtRange(FrameRangeIterator* a, Core.cFrameRange* _Parg, _Container_base0* _Pvector)
	{
		*(Core.cFrameRange**)a = _Parg;
		return a;
	}

	/// <summary>
	/// Equality depends on the 8-byte position word alone, so two iterators at the same address
	/// compare equal even if they were built from different containers. Every Equal and NotEqual
	/// helper here uses this same test.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CbNotEqual(FrameRangeIterator* a, FrameRangeIterator* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	/// <summary>
	/// Stores the node-slot address as the helper's position word and ignores _Pvector, like
	/// ConstructCbAtRange.
	/// </summary>
	internal static unsafe CompareHelper* ConstructCcAtNodes(CompareHelper* a, Core.cINode** _Parg, _Container_base0* _Pvector)
	{
		*(Core.cINode***)a = _Parg;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CfNotEqual(INodeIter* a, INodeIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ChNotEqual(INodeObserverIter* a, INodeObserverIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CjNotEqual(TrackableEngineIter* a, TrackableEngineIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ClNotEqual(RigidBodySolverObserverIter* a, RigidBodySolverObserverIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CnNotEqual(SkeletonSolverIter* a, SkeletonSolverIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CpNotEqual(SkeletonSolverObserverIter* a, SkeletonSolverObserverIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CsNotEqual(TimeManagerIter* a, TimeManagerIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CvNotEqual(TimeManagerObserverIter* a, TimeManagerObserverIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CxNotEqual(NodeWarehouseIter* a, NodeWarehouseIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CzNotEqual(NodeWarehouseObserverIter* a, NodeWarehouseObserverIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DbNotEqual(TakeIter* a, TakeIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DdNotEqual(TakeObserverIter* a, TakeObserverIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DfNotEqual(SessionIter* a, SessionIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DhNotEqual(SessionObserverIter* a, SessionObserverIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DjNotEqual(TakeManagerIter* a, TakeManagerIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DlNotEqual(TakeManagerObserverIter* a, TakeManagerObserverIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DnNotEqual(ChannelIter* a, ChannelIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DqNotEqual(BitVectorBase* a, BitVectorBase* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DsNotEqual(ProjectIter* a, ProjectIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool DuNotEqual(ProjectObserverIter* a, ProjectObserverIter* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	/// <summary>
	/// Returns a fixed bound that differs from the vector helpers' bound; the argument is not read.
	/// </summary>
	internal static unsafe ulong GetBrMaxSize(PtrTagSelector* a)
	{
		return 9223372036854775806ul;
	}

	/// <summary>
	/// Seeds an INodeIter with the first 8-byte word of the SizeTraitsJe. Each Construct helper
	/// that follows, down to ConstructDuFromKc, does the same for its own pair of types.
	/// </summary>
	internal static unsafe INodeIter* ConstructCfFromJe(SizeTraitsJe* a, INodeIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJeNodeRange(SizeTraitsJe* a, Core.cINode** _First, Core.cINode** _Last)
	{
	}

	internal static unsafe NativeCopyStub07* AssignKy(NativeCopyStub07* a, NativeCopyStub07* i)
	{
		return a;
	}

	/// <summary>
	/// Passes the node array to delete; the count argument is unused.
	/// </summary>
	internal static unsafe void DeallocateKyNodes(NativeCopyStub07* a, Core.cINode** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe INodeObserverIter* ConstructChFromJf(SizeTraitsJf* a, INodeObserverIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJfObserverRange(SizeTraitsJf* a, Core.cINodeObserver** _First, Core.cINodeObserver** _Last)
	{
	}

	internal static unsafe NativeCopyStub08* AssignLa(NativeCopyStub08* a, NativeCopyStub08* i)
	{
		return a;
	}

	internal static unsafe void DeallocateLaObservers(NativeCopyStub08* a, Core.cINodeObserver** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe TrackableEngineIter* ConstructCjFromJg(SizeTraitsJg* a, TrackableEngineIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJgEngineRange(SizeTraitsJg* a, cTrackableEngine** _First, cTrackableEngine** _Last)
	{
	}

	internal static unsafe NativeCopyStub09* AssignLc(NativeCopyStub09* a, NativeCopyStub09* i)
	{
		return a;
	}

	internal static unsafe void DeallocateLcEngines(NativeCopyStub09* a, cTrackableEngine** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Uses the same one-word seeding for an iterator over rigid-body solver observer pointers.
	/// </summary>
	internal static unsafe RigidBodySolverObserverIter* ConstructClFromJh(SizeTraitsJh* a, RigidBodySolverObserverIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJhObserverRange(SizeTraitsJh* a, cIRigidBodySolverObserver** _First, cIRigidBodySolverObserver** _Last)
	{
	}

	internal static unsafe NativeCopyStub10* AssignLe(NativeCopyStub10* a, NativeCopyStub10* i)
	{
		return a;
	}

	internal static unsafe void DeallocateLeObservers(NativeCopyStub10* a, cIRigidBodySolverObserver** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Uses the same one-word seeding for an iterator over skeleton solver pointers.
	/// </summary>
	internal static unsafe SkeletonSolverIter* ConstructCnFromJi(SizeTraitsJi* a, SkeletonSolverIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJiSolverRange(SizeTraitsJi* a, SkeletonSolver.CSkeletonSolver** _First, SkeletonSolver.CSkeletonSolver** _Last)
	{
	}

	internal static unsafe NativeCopyStub11* AssignLg(NativeCopyStub11* a, NativeCopyStub11* i)
	{
		return a;
	}

	internal static unsafe void DeallocateLgSolvers(NativeCopyStub11* a, SkeletonSolver.CSkeletonSolver** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe SkeletonSolverObserverIter* ConstructCpFromJj(SizeTraitsJj* a, SkeletonSolverObserverIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJjObserverRange(SizeTraitsJj* a, SkeletonSolver.cISkeletonSolverObserver** _First, SkeletonSolver.cISkeletonSolverObserver** _Last)
	{
	}

	internal static unsafe NativeCopyStub12* AssignLi(NativeCopyStub12* a, NativeCopyStub12* i)
	{
		return a;
	}

	internal static unsafe void DeallocateLiObservers(NativeCopyStub12* a, SkeletonSolver.cISkeletonSolverObserver** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe ulong GetIqMaxSize(NativeCopyStub03* a)
	{
		return 2305843009213693951ul;
	}

	/// <summary>
	/// Uses the same one-word seeding for an iterator over time manager pointers.
	/// </summary>
	internal static unsafe TimeManagerIter* ConstructCsFromJm(SizeTraitsJm* a, TimeManagerIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJmManagerRange(SizeTraitsJm* a, MoCapCore.TimeManager** _First, MoCapCore.TimeManager** _Last)
	{
	}

	internal static unsafe NativeCopyStub13* AssignLk(NativeCopyStub13* a, NativeCopyStub13* i)
	{
		return a;
	}

	internal static unsafe void DeallocateLkManagers(NativeCopyStub13* a, MoCapCore.TimeManager** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe TimeManagerObserverIter* ConstructCvFromJn(SizeTraitsJn* a, TimeManagerObserverIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJnObserverRange(SizeTraitsJn* a, MoCapCore.ITimeManagerObserver** _First, MoCapCore.ITimeManagerObserver** _Last)
	{
	}

	internal static unsafe NativeCopyStub14* AssignLm(NativeCopyStub14* a, NativeCopyStub14* i)
	{
		return a;
	}

	internal static unsafe void DeallocateLmObservers(NativeCopyStub14* a, MoCapCore.ITimeManagerObserver** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe NodeWarehouseIter* ConstructCxFromJp(SizeTraitsJp* a, NodeWarehouseIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJpWarehouseRange(SizeTraitsJp* a, MoCapCore.cNodeWarehouse** _First, MoCapCore.cNodeWarehouse** _Last)
	{
	}

	internal static unsafe NativeCopyStub15* AssignLo(NativeCopyStub15* a, NativeCopyStub15* i)
	{
		return a;
	}

	internal static unsafe void DeallocateLoWarehouses(NativeCopyStub15* a, MoCapCore.cNodeWarehouse** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe NodeWarehouseObserverIter* ConstructCzFromJq(SizeTraitsJq* a, NodeWarehouseObserverIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJqObserverRange(SizeTraitsJq* a, MoCapCore.cINodeWarehouseObserver** _First, MoCapCore.cINodeWarehouseObserver** _Last)
	{
	}

	internal static unsafe NativeCopyStub16* AssignLq(NativeCopyStub16* a, NativeCopyStub16* i)
	{
		return a;
	}

	internal static unsafe void DeallocateLqObservers(NativeCopyStub16* a, MoCapCore.cINodeWarehouseObserver** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe ulong GetIvMaxSize(NativeCopyStub05* a)
	{
		return 2305843009213693951ul;
	}

	/// <summary>
	/// Uses the same one-word seeding for an iterator over take pointers.
	/// </summary>
	internal static unsafe TakeIter* ConstructDbFromJs(SizeTraitsJs* a, TakeIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJsTakeRange(SizeTraitsJs* a, MoCapCore.cTake** _First, MoCapCore.cTake** _Last)
	{
	}

	internal static unsafe NativeCopyStub17* AssignLs(NativeCopyStub17* a, NativeCopyStub17* i)
	{
		return a;
	}

	internal static unsafe void DeallocateLsTakes(NativeCopyStub17* a, MoCapCore.cTake** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe TakeObserverIter* ConstructDdFromJt(SizeTraitsJt* a, TakeObserverIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJtObserverRange(SizeTraitsJt* a, MoCapCore.cITakeObserver** _First, MoCapCore.cITakeObserver** _Last)
	{
	}

	internal static unsafe NativeCopyStub18* AssignLu(NativeCopyStub18* a, NativeCopyStub18* i)
	{
		return a;
	}

	internal static unsafe void DeallocateLuObservers(NativeCopyStub18* a, MoCapCore.cITakeObserver** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Uses the same one-word seeding for an iterator over session pointers.
	/// </summary>
	internal static unsafe SessionIter* ConstructDfFromJu(SizeTraitsJu* a, SessionIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJuSessionRange(SizeTraitsJu* a, MoCapCore.Session** _First, MoCapCore.Session** _Last)
	{
	}

	internal static unsafe NativeCopyStub19* AssignLw(NativeCopyStub19* a, NativeCopyStub19* i)
	{
		return a;
	}

	internal static unsafe void DeallocateLwSessions(NativeCopyStub19* a, MoCapCore.Session** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe SessionObserverIter* ConstructDhFromJv(SizeTraitsJv* a, SessionObserverIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJvObserverRange(SizeTraitsJv* a, MoCapCore.ISessionObserver** _First, MoCapCore.ISessionObserver** _Last)
	{
	}

	internal static unsafe NativeCopyStub20* AssignLy(NativeCopyStub20* a, NativeCopyStub20* i)
	{
		return a;
	}

	internal static unsafe void DeallocateLyObservers(NativeCopyStub20* a, MoCapCore.ISessionObserver** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe TakeManagerIter* ConstructDjFromJw(SizeTraitsJw* a, TakeManagerIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJwManagerRange(SizeTraitsJw* a, MoCapCore.TakeManager** _First, MoCapCore.TakeManager** _Last)
	{
	}

	internal static unsafe NativeCopyStub21* AssignMa(NativeCopyStub21* a, NativeCopyStub21* i)
	{
		return a;
	}

	/// <summary>
	/// Passes the manager array to delete and drops the count, as the other Deallocate helpers do.
	/// </summary>
	internal static unsafe void DeallocateMaManagers(NativeCopyStub21* a, MoCapCore.TakeManager** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe TakeManagerObserverIter* ConstructDlFromJx(SizeTraitsJx* a, TakeManagerObserverIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJxObserverRange(SizeTraitsJx* a, MoCapCore.ITakeManagerObserver** _First, MoCapCore.ITakeManagerObserver** _Last)
	{
	}

	internal static unsafe NativeCopyStub22* AssignMc(NativeCopyStub22* a, NativeCopyStub22* i)
	{
		return a;
	}

	internal static unsafe void DeallocateMcObservers(NativeCopyStub22* a, MoCapCore.ITakeManagerObserver** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Uses the same one-word seeding for an iterator over channel pointers.
	/// </summary>
	internal static unsafe ChannelIter* ConstructDnFromJz(SizeTraitsJz* a, ChannelIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseJzChannelRange(SizeTraitsJz* a, MoCapCore.IChannel** _First, MoCapCore.IChannel** _Last)
	{
	}

	internal static unsafe NativeCopyStub23* AssignMe(NativeCopyStub23* a, NativeCopyStub23* i)
	{
		return a;
	}

	internal static unsafe void DeallocateMeChannels(NativeCopyStub23* a, MoCapCore.IChannel** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe BitVectorBase* ConstructDqFromKa(SizeTraitsKa* a, BitVectorBase* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseKaObserverRange(SizeTraitsKa* a, MoCapCore.IChannelObserver** _First, MoCapCore.IChannelObserver** _Last)
	{
	}

	internal static unsafe NativeCopyStub24* AssignMg(NativeCopyStub24* a, NativeCopyStub24* i)
	{
		return a;
	}

	internal static unsafe void DeallocateMgObservers(NativeCopyStub24* a, MoCapCore.IChannelObserver** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Uses the same one-word seeding for an iterator over project pointers.
	/// </summary>
	internal static unsafe ProjectIter* ConstructDsFromKb(SizeTraitsKb* a, ProjectIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseKbProjectRange(SizeTraitsKb* a, Motive.cProject** _First, Motive.cProject** _Last)
	{
	}

	internal static unsafe NativeCopyStub25* AssignMi(NativeCopyStub25* a, NativeCopyStub25* i)
	{
		return a;
	}

	internal static unsafe void DeallocateMiProjects(NativeCopyStub25* a, Motive.cProject** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	internal static unsafe ProjectObserverIter* ConstructDuFromKc(SizeTraitsKc* a, ProjectObserverIter* i)
	{
		*(long*)i = *(long*)a;
		return i;
	}

	internal static unsafe void ReleaseKcObserverRange(SizeTraitsKc* a, Motive.cIProjectObserver** _First, Motive.cIProjectObserver** _Last)
	{
	}

	internal static unsafe NativeCopyStub26* AssignMk(NativeCopyStub26* a, NativeCopyStub26* i)
	{
		return a;
	}

	internal static unsafe void DeallocateMkObservers(NativeCopyStub26* a, Motive.cIProjectObserver** _Ptr, ulong __unnamed001)
	{
		delete((void*)_Ptr);
	}

	/// <summary>
	/// Is the exact complement of CbNotEqual: it returns true only when both position words match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CbEqual(FrameRangeIterator* a, FrameRangeIterator* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CcNotEqual(CompareHelper* a, CompareHelper* _Right)
	{
		return *(long*)a != *(long*)_Right;
	}

	/// <summary>
	/// Returns the position word itself, which is the address of the current slot and not the
	/// cINode* stored there. The caller dereferences it and must first check it against the end
	/// iterator.
	/// </summary>
	internal static unsafe Core.cINode** GetCfCurrent(INodeIter* a)
	{
		return *(Core.cINode***)a;
	}

	/// <summary>
	/// Moves forward by one 8-byte pointer slot, so a position word of 4096 becomes 4104. There is
	/// no bound check, so advancing an iterator already equal to the end moves it past the array.
	/// </summary>
	internal static unsafe INodeIter* AdvanceCf(INodeIter* a)
	{
		*(long*)a = *(long*)a + 8;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CfEqual(INodeIter* a, INodeIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Returns the current observer slot's address from the position word, with no end check.
	/// </summary>
	internal static unsafe Core.cINodeObserver** GetChCurrent(INodeObserverIter* a)
	{
		return *(Core.cINodeObserver***)a;
	}

	/// <summary>
	/// Applies the same 8-byte step as AdvanceCf to an array of observer pointers.
	/// </summary>
	internal static unsafe INodeObserverIter* AdvanceCh(INodeObserverIter* a)
	{
		*(long*)a = *(long*)a + 8;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ChEqual(INodeObserverIter* a, INodeObserverIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Returns the current engine slot's address; dereference it only while the iterator differs
	/// from the end iterator.
	/// </summary>
	internal static unsafe cTrackableEngine** GetCjCurrent(TrackableEngineIter* a)
	{
		return *(cTrackableEngine***)a;
	}

	/// <summary>
	/// Applies the same 8-byte step, so a position of 8000 becomes 8008 after one call.
	/// </summary>
	internal static unsafe TrackableEngineIter* AdvanceCj(TrackableEngineIter* a)
	{
		*(long*)a = *(long*)a + 8;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CjEqual(TrackableEngineIter* a, TrackableEngineIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	internal static unsafe cIRigidBodySolverObserver** GetClCurrent(RigidBodySolverObserverIter* a)
	{
		return *(cIRigidBodySolverObserver***)a;
	}

	internal static unsafe RigidBodySolverObserverIter* AdvanceCl(RigidBodySolverObserverIter* a)
	{
		*(long*)a = *(long*)a + 8;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ClEqual(RigidBodySolverObserverIter* a, RigidBodySolverObserverIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	internal static unsafe SkeletonSolver.CSkeletonSolver** GetCnCurrent(SkeletonSolverIter* a)
	{
		return *(SkeletonSolver.CSkeletonSolver***)a;
	}

	/// <summary>
	/// Applies the same 8-byte step over the skeleton solver pointer array, also without a bound
	/// check.
	/// </summary>
	internal static unsafe SkeletonSolverIter* AdvanceCn(SkeletonSolverIter* a)
	{
		*(long*)a = *(long*)a + 8;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CnEqual(SkeletonSolverIter* a, SkeletonSolverIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	internal static unsafe SkeletonSolver.cISkeletonSolverObserver** GetCpCurrent(SkeletonSolverObserverIter* a)
	{
		return *(SkeletonSolver.cISkeletonSolverObserver***)a;
	}

	/// <summary>
	/// Applies the same 8-byte step for skeleton solver observer slots.
	/// </summary>
	internal static unsafe SkeletonSolverObserverIter* AdvanceCp(SkeletonSolverObserverIter* a)
	{
		*(long*)a = *(long*)a + 8;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CpEqual(SkeletonSolverObserverIter* a, SkeletonSolverObserverIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Returns the current time manager slot's address straight from the position word.
	/// </summary>
	internal static unsafe MoCapCore.TimeManager** GetCsCurrent(TimeManagerIter* a)
	{
		return *(MoCapCore.TimeManager***)a;
	}

	/// <summary>
	/// Applies the same 8-byte step over the time manager pointer array.
	/// </summary>
	internal static unsafe TimeManagerIter* AdvanceCs(TimeManagerIter* a)
	{
		*(long*)a = *(long*)a + 8;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CsEqual(TimeManagerIter* a, TimeManagerIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	internal static unsafe MoCapCore.ITimeManagerObserver** GetCvCurrent(TimeManagerObserverIter* a)
	{
		return *(MoCapCore.ITimeManagerObserver***)a;
	}

	/// <summary>
	/// Applies the same 8-byte step for time manager observer slots.
	/// </summary>
	internal static unsafe TimeManagerObserverIter* AdvanceCv(TimeManagerObserverIter* a)
	{
		*(long*)a = *(long*)a + 8;
		return a;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool CvEqual(TimeManagerObserverIter* a, TimeManagerObserverIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Returns the slot address of the current warehouse pointer, read from the iterator's position
	/// word, with no end check.
	/// </summary>
	internal static unsafe MoCapCore.cNodeWarehouse** GetCxCurrent(NodeWarehouseIter* a)
	{
		return *(MoCapCore.cNodeWarehouse***)a;
	}
}
