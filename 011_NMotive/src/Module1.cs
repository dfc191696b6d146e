/*
 * Treats native container iterators as raw memory whose first 8 bytes hold the address of the
 * current element slot, where each element is itself a pointer. Construct helpers write that
 * address, Advance helpers add 8 to it in place, Equals helpers compare the two 64-bit values, and
 * Get*Ptr helpers return the stored address for the caller to dereference. To walk a range, build
 * begin and end iterators, loop until Equals reports true, read through Get*Ptr, then advance. The
 * GetMaxSize helpers return fixed limits. The UninitCopy helpers forward to tagged variants with a
 * default tag. AllocateLockItem builds a 16-byte lock item and publishes it in globalLockItem.
 */
using Core;
using Motive;
using MoCapCore;
using SkeletonSolver;
using NativeCppStubs;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{

	/// <summary>
	/// Reads the iterator's first 8 bytes as a slot address and adds 8, so it moves forward by
	/// exactly one pointer-sized element in place. For example, a stored 4096 becomes 4104. The
	/// same iterator pointer is returned so calls can be chained. Nothing here compares against an
	/// end iterator, so the caller must check with NodeWarehouseIterEquals before reading the
	/// element the iterator now points to.
	/// </summary>
	internal static unsafe NativeCppStubs.NodeWarehouseIter* AdvanceNodeWarehouseIter(NativeCppStubs.NodeWarehouseIter* a)
	{
		*(long*)a += 8L;
		return a;
	}

	/// <summary>
	/// Two iterators are equal exactly when their stored 64-bit slot addresses match; no other
	/// bytes are compared. The U1 marshalling returns the bool to native callers as a single byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NodeWarehouseIterEquals(NativeCppStubs.NodeWarehouseIter* a, NativeCppStubs.NodeWarehouseIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Returns the stored slot address, not the observer itself. The caller dereferences once more
	/// to get the cINodeWarehouseObserver pointer. No range check is made, so the iterator must not
	/// equal its end iterator when the result is read.
	/// </summary>
	internal static unsafe MoCapCore.cINodeWarehouseObserver** GetNodeWarehouseObserverPtr(NativeCppStubs.NodeWarehouseObserverIter* a)
	{
		return *(MoCapCore.cINodeWarehouseObserver***)a;
	}

	/// <summary>
	/// Steps the observer iterator forward one 8-byte slot in place: a stored 12288 becomes 12296.
	/// The same pointer is returned.
	/// </summary>
	internal static unsafe NativeCppStubs.NodeWarehouseObserverIter* AdvanceNodeWarehouseObserverIter(NativeCppStubs.NodeWarehouseObserverIter* a)
	{
		*(long*)a += 8L;
		return a;
	}

	/// <summary>
	/// Compares only the stored 64-bit slot addresses, so iterators over different containers are
	/// still reported equal if their addresses coincide.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool NodeWarehouseObserverIterEquals(NativeCppStubs.NodeWarehouseObserverIter* a, NativeCppStubs.NodeWarehouseObserverIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Returns the current slot as a cTake** by reinterpreting the iterator's first 8 bytes.
	/// Dereference it once to reach the cTake pointer itself.
	/// </summary>
	internal static unsafe MoCapCore.cTake** GetTakePtr(NativeCppStubs.TakeIter* a)
	{
		return *(MoCapCore.cTake***)a;
	}

	/// <summary>
	/// Adds 8 to the stored address so the iterator lands on the next cTake* slot. Starting at
	/// 16384, two calls give 16400.
	/// </summary>
	internal static unsafe NativeCppStubs.TakeIter* AdvanceTakeIter(NativeCppStubs.TakeIter* a)
	{
		*(long*)a += 8L;
		return a;
	}

	/// <summary>
	/// Equality of the stored addresses decides the result. An iterator built at 16384 and advanced
	/// twice equals one built at 16400, because 16384 + 8 + 8 = 16400.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TakeIterEquals(NativeCppStubs.TakeIter* a, NativeCppStubs.TakeIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Reinterprets the iterator's leading 8 bytes as the address of the current cITakeObserver*
	/// slot and returns it without reading the slot.
	/// </summary>
	internal static unsafe MoCapCore.cITakeObserver** GetTakeObserverPtr(NativeCppStubs.TakeObserverIter* a)
	{
		return *(MoCapCore.cITakeObserver***)a;
	}

	/// <summary>
	/// Moves forward one observer slot by adding 8 bytes in place. The returned pointer is the
	/// argument itself, not a new iterator.
	/// </summary>
	internal static unsafe NativeCppStubs.TakeObserverIter* AdvanceTakeObserverIter(NativeCppStubs.TakeObserverIter* a)
	{
		*(long*)a += 8L;
		return a;
	}

	/// <summary>
	/// True only when both stored slot addresses are identical. This is the stop condition when
	/// walking take observers from a begin iterator to an end iterator.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TakeObserverIterEquals(NativeCppStubs.TakeObserverIter* a, NativeCppStubs.TakeObserverIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Returns the stored address as a Session**. The Session pointer is obtained by one further
	/// dereference, which is valid only before the end of the range.
	/// </summary>
	internal static unsafe MoCapCore.Session** GetSessionPtr(NativeCppStubs.SessionIter* a)
	{
		return *(MoCapCore.Session***)a;
	}

	/// <summary>
	/// Advances the session iterator one element by adding 8 to its stored address. Walking from
	/// 20480 to an end iterator at 20504 takes three calls, so that range holds three sessions.
	/// </summary>
	internal static unsafe NativeCppStubs.SessionIter* AdvanceSessionIter(NativeCppStubs.SessionIter* a)
	{
		*(long*)a += 8L;
		return a;
	}

	/// <summary>
	/// Compares the two stored 64-bit addresses. Equal addresses mean the iteration has reached the
	/// other iterator's position.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SessionIterEquals(NativeCppStubs.SessionIter* a, NativeCppStubs.SessionIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Reads the iterator's first 8 bytes as the ISessionObserver** of the current slot. The
	/// iterator itself is left unchanged.
	/// </summary>
	internal static unsafe MoCapCore.ISessionObserver** GetSessionObserverPtr(NativeCppStubs.SessionObserverIter* a)
	{
		return *(MoCapCore.ISessionObserver***)a;
	}

	/// <summary>
	/// Adds 8 to the stored slot address in place and returns the same iterator, so a call can sit
	/// directly inside a loop condition or expression.
	/// </summary>
	internal static unsafe NativeCppStubs.SessionObserverIter* AdvanceSessionObserverIter(NativeCppStubs.SessionObserverIter* a)
	{
		*(long*)a += 8L;
		return a;
	}

	/// <summary>
	/// Iterator equality here is plain address equality of the stored 64-bit values.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool SessionObserverIterEquals(NativeCppStubs.SessionObserverIter* a, NativeCppStubs.SessionObserverIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Returns the current TakeManager* slot address held in the iterator's first 8 bytes. Nothing
	/// is checked before the pointer is returned.
	/// </summary>
	internal static unsafe MoCapCore.TakeManager** GetTakeManagerPtr(NativeCppStubs.TakeManagerIter* a)
	{
		return *(MoCapCore.TakeManager***)a;
	}

	/// <summary>
	/// Moves one TakeManager* slot forward by adding 8; for example 24576 becomes 24584. The
	/// iterator is modified in place.
	/// </summary>
	internal static unsafe NativeCppStubs.TakeManagerIter* AdvanceTakeManagerIter(NativeCppStubs.TakeManagerIter* a)
	{
		*(long*)a += 8L;
		return a;
	}

	/// <summary>
	/// True when both iterators store the same slot address, for example both 24584 after equal
	/// numbers of advances from the same start.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TakeManagerIterEquals(NativeCppStubs.TakeManagerIter* a, NativeCppStubs.TakeManagerIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Reinterprets the iterator's leading 8 bytes as an ITakeManagerObserver** and returns it.
	/// Dereference it once more to get the observer.
	/// </summary>
	internal static unsafe MoCapCore.ITakeManagerObserver** GetTakeManagerObserverPtr(NativeCppStubs.TakeManagerObserverIter* a)
	{
		return *(MoCapCore.ITakeManagerObserver***)a;
	}

	/// <summary>
	/// Steps forward one 8-byte slot in place and returns the argument.
	/// </summary>
	internal static unsafe NativeCppStubs.TakeManagerObserverIter* AdvanceTakeManagerObserverIter(NativeCppStubs.TakeManagerObserverIter* a)
	{
		*(long*)a += 8L;
		return a;
	}

	/// <summary>
	/// Compares only the stored 64-bit slot addresses of the two iterators.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool TakeManagerObserverIterEquals(NativeCppStubs.TakeManagerObserverIter* a, NativeCppStubs.TakeManagerObserverIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Returns the address of the current IChannel* slot stored at the start of the iterator.
	/// </summary>
	internal static unsafe MoCapCore.IChannel** GetChannelPtr(NativeCppStubs.ChannelIter* a)
	{
		return *(MoCapCore.IChannel***)a;
	}

	/// <summary>
	/// Adds 8 to the stored address, advancing one IChannel* element. The 8-byte step matches the
	/// size of the pointer elements.
	/// </summary>
	internal static unsafe NativeCppStubs.ChannelIter* AdvanceChannelIter(NativeCppStubs.ChannelIter* a)
	{
		*(long*)a += 8L;
		return a;
	}

	/// <summary>
	/// Two channel iterators are equal when their stored slot addresses match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ChannelIterEquals(NativeCppStubs.ChannelIter* a, NativeCppStubs.ChannelIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// The channel observer iterator is typed as BitVectorBase here but is read the same way as the
	/// others: its first 8 bytes are returned as the IChannelObserver** of the current slot.
	/// </summary>
	internal static unsafe MoCapCore.IChannelObserver** GetChannelObserverPtr(NativeCppStubs.BitVectorBase* a)
	{
		return *(MoCapCore.IChannelObserver***)a;
	}

	/// <summary>
	/// Adds 8 to the BitVectorBase-typed iterator's stored address, moving one IChannelObserver*
	/// slot forward in place.
	/// </summary>
	internal static unsafe NativeCppStubs.BitVectorBase* AdvanceChannelObserverIter(NativeCppStubs.BitVectorBase* a)
	{
		*(long*)a += 8L;
		return a;
	}

	/// <summary>
	/// Compares the first 8 bytes of both BitVectorBase-typed iterators as 64-bit values.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ChannelObserverIterEquals(NativeCppStubs.BitVectorBase* a, NativeCppStubs.BitVectorBase* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Returns the current cProject* slot address stored in the iterator's first 8 bytes.
	/// </summary>
	internal static unsafe Motive.cProject** GetProjectPtr(NativeCppStubs.ProjectIter* a)
	{
		return *(Motive.cProject***)a;
	}

	/// <summary>
	/// Advances one cProject* slot by adding 8 in place. For example, 28672 becomes 28680.
	/// </summary>
	internal static unsafe NativeCppStubs.ProjectIter* AdvanceProjectIter(NativeCppStubs.ProjectIter* a)
	{
		*(long*)a += 8L;
		return a;
	}

	/// <summary>
	/// Equal exactly when the two stored project slot addresses are the same 64-bit value.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ProjectIterEquals(NativeCppStubs.ProjectIter* a, NativeCppStubs.ProjectIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Reinterprets the iterator's leading 8 bytes as a cIProjectObserver** for the current slot.
	/// </summary>
	internal static unsafe Motive.cIProjectObserver** GetProjectObserverPtr(NativeCppStubs.ProjectObserverIter* a)
	{
		return *(Motive.cIProjectObserver***)a;
	}

	/// <summary>
	/// Moves the project observer iterator forward one 8-byte slot in place and returns it.
	/// </summary>
	internal static unsafe NativeCppStubs.ProjectObserverIter* AdvanceProjectObserverIter(NativeCppStubs.ProjectObserverIter* a)
	{
		*(long*)a += 8L;
		return a;
	}

	/// <summary>
	/// Plain 64-bit comparison of the two stored slot addresses.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ProjectObserverIterEquals(NativeCppStubs.ProjectObserverIter* a, NativeCppStubs.ProjectObserverIter* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Returns 9223372036854775807, which is long.MaxValue (2^63 − 1). The argument is never read,
	/// so any pointer, including null, gives the same result. This limit is larger than the 2^61 −
	/// 1 returned by the neighbouring GetMaxSize helpers.
	/// </summary>
	internal static unsafe ulong GetMaxSizeIo(NativeCppStubs.NativeCopyStub02* a)
	{
		return 9223372036854775807uL;
	}

	/// <summary>
	/// Returns 2305843009213693951, which is 2^61 − 1, without reading a. Multiplying a count up to
	/// this limit by 8 gives at most 2^64 − 8, so the product cannot overflow a ulong.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJe(NativeCppStubs.SizeTraitsJe* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Same fixed 2^61 − 1 limit as GetMaxSizeJe; the argument pointer is ignored.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJf(NativeCppStubs.SizeTraitsJf* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Fixed 2^61 − 1 result, independent of the argument.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJg(NativeCppStubs.SizeTraitsJg* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1 regardless of a.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJh(NativeCppStubs.SizeTraitsJh* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns the same constant 2^61 − 1 and never dereferences a.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJi(NativeCppStubs.SizeTraitsJi* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Constant 2^61 − 1; the argument plays no part.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJj(NativeCppStubs.SizeTraitsJj* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1 for any argument, including null.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJm(NativeCppStubs.SizeTraitsJm* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Fixed 2^61 − 1 limit, the argument unused.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJn(NativeCppStubs.SizeTraitsJn* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1 without touching a.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJp(NativeCppStubs.SizeTraitsJp* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Same 2^61 − 1 constant as the other SizeTraits helpers.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJq(NativeCppStubs.SizeTraitsJq* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Constant 2^61 − 1, independent of the argument.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJs(NativeCppStubs.SizeTraitsJs* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1; a is not read.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJt(NativeCppStubs.SizeTraitsJt* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Fixed 2^61 − 1 result for any argument.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJu(NativeCppStubs.SizeTraitsJu* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1 regardless of a.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJv(NativeCppStubs.SizeTraitsJv* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Constant 2^61 − 1; the argument is ignored.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJw(NativeCppStubs.SizeTraitsJw* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Same fixed 2^61 − 1 as the neighbouring helpers.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJx(NativeCppStubs.SizeTraitsJx* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1 without dereferencing a.
	/// </summary>
	internal static unsafe ulong GetMaxSizeJz(NativeCppStubs.SizeTraitsJz* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Fixed 2^61 − 1, the argument unused.
	/// </summary>
	internal static unsafe ulong GetMaxSizeKa(NativeCppStubs.SizeTraitsKa* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1 for any argument.
	/// </summary>
	internal static unsafe ulong GetMaxSizeKb(NativeCppStubs.SizeTraitsKb* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Same 2^61 − 1 limit; a is never read.
	/// </summary>
	internal static unsafe ulong GetMaxSizeKc(NativeCppStubs.SizeTraitsKc* a)
	{
		return 2305843009213693951uL;
	}

	internal static unsafe void AssignFrameRangeIter(NativeCppStubs.FrameRangeIterator* a, NativeCppStubs.FrameRangeIterator* i)
	{
	}

	/// <summary>
	/// Compares the first 8 bytes of the two CompareHelper-typed iterators as 64-bit values, the
	/// same rule used for every other iterator in this class.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool INodeRangeIterEquals(NativeCppStubs.CompareHelper* a, NativeCppStubs.CompareHelper* _Right)
	{
		return *(long*)a == *(long*)_Right;
	}

	/// <summary>
	/// Writes _Parg into the iterator's first 8 bytes and returns a for chaining. _Pvector is
	/// accepted but never read, so passing null for it is harmless. Only those 8 bytes are written;
	/// nothing else in the iterator changes.
	/// </summary>
	internal static unsafe NativeCppStubs.INodeIter* ConstructINodeIter(NativeCppStubs.INodeIter* a, Core.cINode** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(Core.cINode***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignINodeIter(NativeCppStubs.INodeIter* a, NativeCppStubs.INodeIter* i)
	{
	}

	/// <summary>
	/// Stores the observer slot address _Parg at the start of a and returns a. The container
	/// argument _Pvector is ignored.
	/// </summary>
	internal static unsafe NativeCppStubs.INodeObserverIter* ConstructINodeObserverIter(NativeCppStubs.INodeObserverIter* a, Core.cINodeObserver** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(Core.cINodeObserver***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignINodeObserverIter(NativeCppStubs.INodeObserverIter* a, NativeCppStubs.INodeObserverIter* i)
	{
	}

	/// <summary>
	/// Sets the iterator's stored address to _Parg, for example 32768. After one
	/// AdvanceTrackableEngineIter-style step of 8 bytes it would be 32776. _Pvector is not used.
	/// </summary>
	internal static unsafe NativeCppStubs.TrackableEngineIter* ConstructTrackableEngineIter(NativeCppStubs.TrackableEngineIter* a, cTrackableEngine** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(cTrackableEngine***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignTrackableEngineIter(NativeCppStubs.TrackableEngineIter* a, NativeCppStubs.TrackableEngineIter* i)
	{
	}

	/// <summary>
	/// Places _Parg in the iterator's leading 8 bytes and returns the same pointer. _Pvector plays
	/// no part.
	/// </summary>
	internal static unsafe NativeCppStubs.RigidBodySolverObserverIter* ConstructRigidBodySolverObserverIter(NativeCppStubs.RigidBodySolverObserverIter* a, cIRigidBodySolverObserver** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(cIRigidBodySolverObserver***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignRigidBodySolverObserverIter(NativeCppStubs.RigidBodySolverObserverIter* a, NativeCppStubs.RigidBodySolverObserverIter* i)
	{
	}

	/// <summary>
	/// Makes a point at the CSkeletonSolver* slot _Parg by storing that address; _Pvector is
	/// ignored.
	/// </summary>
	internal static unsafe NativeCppStubs.SkeletonSolverIter* ConstructSkeletonSolverIter(NativeCppStubs.SkeletonSolverIter* a, SkeletonSolver.CSkeletonSolver** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(SkeletonSolver.CSkeletonSolver***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignSkeletonSolverIter(NativeCppStubs.SkeletonSolverIter* a, NativeCppStubs.SkeletonSolverIter* i)
	{
	}

	/// <summary>
	/// Writes the observer slot address into a and returns it. The container pointer is unused.
	/// </summary>
	internal static unsafe NativeCppStubs.SkeletonSolverObserverIter* ConstructSkeletonSolverObserverIter(NativeCppStubs.SkeletonSolverObserverIter* a, cISkeletonSolverObserver** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(cISkeletonSolverObserver***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignSkeletonSolverObserverIter(NativeCppStubs.SkeletonSolverObserverIter* a, NativeCppStubs.SkeletonSolverObserverIter* i)
	{
	}

	/// <summary>
	/// Stores _Parg as the iterator's current slot so that later reads return exactly this
	/// TimeManager** address.
	/// </summary>
	internal static unsafe NativeCppStubs.TimeManagerIter* ConstructTimeManagerIter(NativeCppStubs.TimeManagerIter* a, MoCapCore.TimeManager** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(MoCapCore.TimeManager***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignTimeManagerIter(NativeCppStubs.TimeManagerIter* a, NativeCppStubs.TimeManagerIter* i)
	{
	}

	/// <summary>
	/// Initialises the iterator's stored address from _Parg and returns a, ignoring _Pvector.
	/// </summary>
	internal static unsafe NativeCppStubs.TimeManagerObserverIter* ConstructTimeManagerObserverIter(NativeCppStubs.TimeManagerObserverIter* a, ITimeManagerObserver** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(ITimeManagerObserver***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignTimeManagerObserverIter(NativeCppStubs.TimeManagerObserverIter* a, NativeCppStubs.TimeManagerObserverIter* i)
	{
	}

	/// <summary>
	/// Builds the iterator that AdvanceNodeWarehouseIter and NodeWarehouseIterEquals operate on by
	/// writing _Parg into its first 8 bytes.
	/// </summary>
	internal static unsafe NativeCppStubs.NodeWarehouseIter* ConstructNodeWarehouseIter(NativeCppStubs.NodeWarehouseIter* a, cNodeWarehouse** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(cNodeWarehouse***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignNodeWarehouseIter(NativeCppStubs.NodeWarehouseIter* a, NativeCppStubs.NodeWarehouseIter* i)
	{
	}

	/// <summary>
	/// Writes _Parg where GetNodeWarehouseObserverPtr later reads it, so that call returns this
	/// same address until the iterator is advanced.
	/// </summary>
	internal static unsafe NativeCppStubs.NodeWarehouseObserverIter* ConstructNodeWarehouseObserverIter(NativeCppStubs.NodeWarehouseObserverIter* a, cINodeWarehouseObserver** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(cINodeWarehouseObserver***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignNodeWarehouseObserverIter(NativeCppStubs.NodeWarehouseObserverIter* a, NativeCppStubs.NodeWarehouseObserverIter* i)
	{
	}

	/// <summary>
	/// Stores _Parg for GetTakePtr to return. Constructing begin at 16384 and end at 16400 yields a
	/// two-element range under TakeIterEquals.
	/// </summary>
	internal static unsafe NativeCppStubs.TakeIter* ConstructTakeIter(NativeCppStubs.TakeIter* a, cTake** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(cTake***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignTakeIter(NativeCppStubs.TakeIter* a, NativeCppStubs.TakeIter* i)
	{
	}

	/// <summary>
	/// Sets the iterator's stored address to _Parg, the value that GetTakeObserverPtr,
	/// AdvanceTakeObserverIter and TakeObserverIterEquals all use.
	/// </summary>
	internal static unsafe NativeCppStubs.TakeObserverIter* ConstructTakeObserverIter(NativeCppStubs.TakeObserverIter* a, cITakeObserver** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(cITakeObserver***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignTakeObserverIter(NativeCppStubs.TakeObserverIter* a, NativeCppStubs.TakeObserverIter* i)
	{
	}

	/// <summary>
	/// Writes the Session** slot address so the session helpers above can read, advance and compare
	/// it. _Pvector is ignored.
	/// </summary>
	internal static unsafe NativeCppStubs.SessionIter* ConstructSessionIter(NativeCppStubs.SessionIter* a, MoCapCore.Session** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(MoCapCore.Session***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignSessionIter(NativeCppStubs.SessionIter* a, NativeCppStubs.SessionIter* i)
	{
	}

	/// <summary>
	/// Stores _Parg at the start of the iterator and returns a; the container pointer is unused.
	/// </summary>
	internal static unsafe NativeCppStubs.SessionObserverIter* ConstructSessionObserverIter(NativeCppStubs.SessionObserverIter* a, ISessionObserver** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(ISessionObserver***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignSessionObserverIter(NativeCppStubs.SessionObserverIter* a, NativeCppStubs.SessionObserverIter* i)
	{
	}

	/// <summary>
	/// Initialises the TakeManager iterator from _Parg. Its 64-bit value is what
	/// TakeManagerIterEquals compares.
	/// </summary>
	internal static unsafe NativeCppStubs.TakeManagerIter* ConstructTakeManagerIter(NativeCppStubs.TakeManagerIter* a, MoCapCore.TakeManager** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(MoCapCore.TakeManager***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignTakeManagerIter(NativeCppStubs.TakeManagerIter* a, NativeCppStubs.TakeManagerIter* i)
	{
	}

	/// <summary>
	/// Writes the observer slot address into a for the TakeManagerObserver read, advance and
	/// compare helpers.
	/// </summary>
	internal static unsafe NativeCppStubs.TakeManagerObserverIter* ConstructTakeManagerObserverIter(NativeCppStubs.TakeManagerObserverIter* a, ITakeManagerObserver** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(ITakeManagerObserver***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignTakeManagerObserverIter(NativeCppStubs.TakeManagerObserverIter* a, NativeCppStubs.TakeManagerObserverIter* i)
	{
	}

	/// <summary>
	/// Stores _Parg so GetChannelPtr returns it and AdvanceChannelIter steps from it.
	/// </summary>
	internal static unsafe NativeCppStubs.ChannelIter* ConstructChannelIter(NativeCppStubs.ChannelIter* a, IChannel** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(IChannel***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignChannelIter(NativeCppStubs.ChannelIter* a, NativeCppStubs.ChannelIter* i)
	{
	}

	/// <summary>
	/// Writes _Parg into the first 8 bytes of the BitVectorBase-typed channel observer iterator,
	/// the same bytes its read, advance and compare helpers use.
	/// </summary>
	internal static unsafe NativeCppStubs.BitVectorBase* ConstructChannelObserverIter(NativeCppStubs.BitVectorBase* a, IChannelObserver** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(IChannelObserver***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignChannelObserverIter(NativeCppStubs.BitVectorBase* a, NativeCppStubs.BitVectorBase* i)
	{
	}

	/// <summary>
	/// Initialises the project iterator's stored slot address from _Parg and returns a.
	/// </summary>
	internal static unsafe NativeCppStubs.ProjectIter* ConstructProjectIter(NativeCppStubs.ProjectIter* a, cProject** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(cProject***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignProjectIter(NativeCppStubs.ProjectIter* a, NativeCppStubs.ProjectIter* i)
	{
	}

	/// <summary>
	/// Stores _Parg for the project observer helpers; _Pvector is not read.
	/// </summary>
	internal static unsafe NativeCppStubs.ProjectObserverIter* ConstructProjectObserverIter(NativeCppStubs.ProjectObserverIter* a, cIProjectObserver** _Parg, NativeCppStubs._Container_base0* _Pvector)
	{
		*(cIProjectObserver***)a = _Parg;
		return a;
	}

	internal static unsafe void AssignProjectObserverIter(NativeCppStubs.ProjectObserverIter* a, NativeCppStubs.ProjectObserverIter* i)
	{
	}

	/// <summary>
	/// Returns 2^61 − 1 without reading a, the same limit as the SizeTraits helpers above.
	/// </summary>
	internal static unsafe ulong GetMaxSizeINode(NativeCppStubs.NativeCopyStub07* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Fixed 2^61 − 1 result, independent of the argument.
	/// </summary>
	internal static unsafe ulong GetMaxSizeINodeObserver(NativeCppStubs.NativeCopyStub08* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1; a is never dereferenced.
	/// </summary>
	internal static unsafe ulong GetMaxSizeTrackableEngine(NativeCppStubs.NativeCopyStub09* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Constant 2^61 − 1 for any argument.
	/// </summary>
	internal static unsafe ulong GetMaxSizeRigidBodySolverObserver(NativeCppStubs.NativeCopyStub10* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1 regardless of a.
	/// </summary>
	internal static unsafe ulong GetMaxSizeSkeletonSolver(NativeCppStubs.NativeCopyStub11* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Same fixed 2^61 − 1 limit.
	/// </summary>
	internal static unsafe ulong GetMaxSizeSkeletonSolverObserver(NativeCppStubs.NativeCopyStub12* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1 without touching a.
	/// </summary>
	internal static unsafe ulong GetMaxSizeTimeManager(NativeCppStubs.NativeCopyStub13* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Constant 2^61 − 1; the argument is unused.
	/// </summary>
	internal static unsafe ulong GetMaxSizeTimeManagerObserver(NativeCppStubs.NativeCopyStub14* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1 for any argument, including null.
	/// </summary>
	internal static unsafe ulong GetMaxSizeNodeWarehouse(NativeCppStubs.NativeCopyStub15* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Fixed 2^61 − 1, a not read.
	/// </summary>
	internal static unsafe ulong GetMaxSizeNodeWarehouseObserver(NativeCppStubs.NativeCopyStub16* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1 regardless of a.
	/// </summary>
	internal static unsafe ulong GetMaxSizeTake(NativeCppStubs.NativeCopyStub17* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Same 2^61 − 1 constant.
	/// </summary>
	internal static unsafe ulong GetMaxSizeTakeObserver(NativeCppStubs.NativeCopyStub18* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1; the argument plays no part.
	/// </summary>
	internal static unsafe ulong GetMaxSizeSession(NativeCppStubs.NativeCopyStub19* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Fixed 2^61 − 1 for any argument.
	/// </summary>
	internal static unsafe ulong GetMaxSizeSessionObserver(NativeCppStubs.NativeCopyStub20* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1 without dereferencing a.
	/// </summary>
	internal static unsafe ulong GetMaxSizeTakeManager(NativeCppStubs.NativeCopyStub21* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Constant 2^61 − 1.
	/// </summary>
	internal static unsafe ulong GetMaxSizeTakeManagerObserver(NativeCppStubs.NativeCopyStub22* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1, independent of a.
	/// </summary>
	internal static unsafe ulong GetMaxSizeChannel(NativeCppStubs.NativeCopyStub23* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Same fixed 2^61 − 1 limit.
	/// </summary>
	internal static unsafe ulong GetMaxSizeChannelObserver(NativeCppStubs.NativeCopyStub24* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Returns 2^61 − 1; a is ignored.
	/// </summary>
	internal static unsafe ulong GetMaxSizeProject(NativeCppStubs.NativeCopyStub25* a)
	{
		return 2305843009213693951uL;
	}

	/// <summary>
	/// Constant 2^61 − 1 for any argument.
	/// </summary>
	internal static unsafe ulong GetMaxSizeProjectObserver(NativeCppStubs.NativeCopyStub26* a)
	{
		return 2305843009213693951uL;
	}

	internal static unsafe void AssignINodeRangeIter(NativeCppStubs.CompareHelper* a, NativeCppStubs.CompareHelper* i)
	{
	}

	/// <summary>
	/// Creates the lock item and publishes it in the static globalLockItem. A 16-byte block is
	/// allocated and handed to InitLockItem. If InitLockItem throws, the finally block releases the
	/// block and the exception propagates before globalLockItem is assigned, so its earlier value
	/// is kept.
	/// </summary>
	internal static unsafe void AllocateLockItem()
	{
		// Raw 16-byte allocation. At this point the memory is only cast to LockItem* and has not
		// been initialised.
		LockItem* ptr = (LockItem*)@new(16uL);
		// Records whether construction finished normally; the finally block uses it to tell
		// success from an exception.
		bool constructed = false;
		LockItem* p;
		try
		{
			// A null block skips InitLockItem entirely, so a null result ends with globalLockItem
			// set to null instead of initialising through a null pointer.
			if (ptr != null)
			{
				// The pointer returned by InitLockItem, not ptr, is what gets published.
				p = InitLockItem(ptr);
			}
			else
			{
				p = null;
			}
			// Reached only when InitLockItem returned, or was skipped for null. From here on the
			// finally block leaves the block allocated.
			constructed = true;
		}
		finally
		{
			// Frees the block only when an exception stopped construction. On success, the block
			// stays allocated and its pointer ends up in globalLockItem.
			if (!constructed)
			{
				delete(ptr);
			}
		}
		// Runs only after the try block completes normally, which is why p is definitely assigned
		// here.
		globalLockItem = p;
	}

	internal static unsafe void DeallocateFrameRanges(cFrameRange* _First, cFrameRange* _Last, NativeCppStubs.NativeCopyStub03* _Al)
	{
	}

	internal static unsafe void DeallocateINodes(cINode** _First, cINode** _Last, NativeCppStubs.NativeCopyStub05* _Al)
	{
	}

	internal static unsafe void DeallocateINodeIters(cINode** _First, cINode** _Last, NativeCppStubs.NativeCopyStub07* _Al)
	{
	}

	internal static unsafe void DeallocateINodeObservers(cINodeObserver** _First, cINodeObserver** _Last, NativeCppStubs.NativeCopyStub08* _Al)
	{
	}

	internal static unsafe void DeallocateTrackableEngines(cTrackableEngine** _First, cTrackableEngine** _Last, NativeCppStubs.NativeCopyStub09* _Al)
	{
	}

	internal static unsafe void DeallocateRigidBodySolverObservers(cIRigidBodySolverObserver** _First, cIRigidBodySolverObserver** _Last, NativeCppStubs.NativeCopyStub10* _Al)
	{
	}

	internal static unsafe void DeallocateSkeletonSolvers(SkeletonSolver.CSkeletonSolver** _First, SkeletonSolver.CSkeletonSolver** _Last, NativeCppStubs.NativeCopyStub11* _Al)
	{
	}

	internal static unsafe void DeallocateSkeletonSolverObservers(cISkeletonSolverObserver** _First, cISkeletonSolverObserver** _Last, NativeCppStubs.NativeCopyStub12* _Al)
	{
	}

	internal static unsafe void DeallocateTimeManagers(MoCapCore.TimeManager** _First, MoCapCore.TimeManager** _Last, NativeCppStubs.NativeCopyStub13* _Al)
	{
	}

	internal static unsafe void DeallocateTimeManagerObservers(ITimeManagerObserver** _First, ITimeManagerObserver** _Last, NativeCppStubs.NativeCopyStub14* _Al)
	{
	}

	internal static unsafe void DeallocateNodeWarehouses(cNodeWarehouse** _First, cNodeWarehouse** _Last, NativeCppStubs.NativeCopyStub15* _Al)
	{
	}

	internal static unsafe void DeallocateNodeWarehouseObservers(cINodeWarehouseObserver** _First, cINodeWarehouseObserver** _Last, NativeCppStubs.NativeCopyStub16* _Al)
	{
	}

	internal static unsafe void DeallocateTakes(cTake** _First, cTake** _Last, NativeCppStubs.NativeCopyStub17* _Al)
	{
	}

	internal static unsafe void DeallocateTakeObservers(cITakeObserver** _First, cITakeObserver** _Last, NativeCppStubs.NativeCopyStub18* _Al)
	{
	}

	internal static unsafe void DeallocateSessions(MoCapCore.Session** _First, MoCapCore.Session** _Last, NativeCppStubs.NativeCopyStub19* _Al)
	{
	}

	internal static unsafe void DeallocateSessionObservers(ISessionObserver** _First, ISessionObserver** _Last, NativeCppStubs.NativeCopyStub20* _Al)
	{
	}

	internal static unsafe void DeallocateTakeManagers(MoCapCore.TakeManager** _First, MoCapCore.TakeManager** _Last, NativeCppStubs.NativeCopyStub21* _Al)
	{
	}

	internal static unsafe void DeallocateTakeManagerObservers(ITakeManagerObserver** _First, ITakeManagerObserver** _Last, NativeCppStubs.NativeCopyStub22* _Al)
	{
	}

	internal static unsafe void DeallocateChannels(MoCapCore.IChannel** _First, MoCapCore.IChannel** _Last, NativeCppStubs.NativeCopyStub23* _Al)
	{
	}

	internal static unsafe void DeallocateChannelObservers(MoCapCore.IChannelObserver** _First, MoCapCore.IChannelObserver** _Last, NativeCppStubs.NativeCopyStub24* _Al)
	{
	}

	internal static unsafe void DeallocateProjects(cProject** _First, cProject** _Last, NativeCppStubs.NativeCopyStub25* _Al)
	{
	}

	internal static unsafe void DeallocateProjectObservers(cIProjectObserver** _First, cIProjectObserver** _Last, NativeCppStubs.NativeCopyStub26* _Al)
	{
	}

	/// <summary>
	/// Passes the frame range [_First_arg, _Last_arg), the destination and _Al to
	/// UninitCopyFrameRangesTagged, adding a default _Nonscalar_ptr_iterator_tag. The tagged
	/// helper's cFrameRange* result is returned unchanged. The iterators are struct values, so the
	/// tagged helper gets copies and the caller's iterators keep their positions.
	/// </summary>
	internal static unsafe cFrameRange* UninitCopyFrameRanges(NativeCppStubs.FrameRangeIterator _First_arg, NativeCppStubs.FrameRangeIterator _Last_arg, cFrameRange* _Dest, NativeCppStubs.NativeCopyStub03* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag _ = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyFrameRangesTagged(_First_arg, _Last_arg, _Dest, _Al, _);
	}

	/// <summary>
	/// Returns a default _Nonscalar_ptr_iterator_tag without reading _First or _Last. Null or empty
	/// ranges therefore give the same tag, and the tag depends only on which overload is called.
	/// </summary>
	internal static unsafe NativeCppStubs._Nonscalar_ptr_iterator_tag SelectNonscalarTagFrameRange(cFrameRange* _First, cFrameRange* _Last)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag result = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Forwards the CompareHelper-typed range to UninitCopyINodesTagged with a default
	/// _Nonscalar_ptr_iterator_tag and returns its cINode** result as is.
	/// </summary>
	internal static unsafe cINode** UninitCopyINodes(NativeCppStubs.CompareHelper _First_arg, NativeCppStubs.CompareHelper _Last_arg, cINode** _Dest, NativeCppStubs.NativeCopyStub05* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyINodesTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Returns a default _Scalar_ptr_iterator_tag and never reads the two pointers.
	/// </summary>
	internal static unsafe NativeCppStubs._Scalar_ptr_iterator_tag SelectScalarTagINode(cINode** _First, cINode** _Last)
	{
		NativeCppStubs._Scalar_ptr_iterator_tag result = default(NativeCppStubs._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void DeallocateFrameRangeRange(cFrameRange* _First, cFrameRange* _Last, NativeCppStubs.NativeCopyStub03* _Al, NativeCppStubs._Nonscalar_ptr_iterator_tag __unnamed003)
	{
	}

	internal static unsafe void DeallocateINodeRange(cINode** _First, cINode** _Last, NativeCppStubs.NativeCopyStub05* _Al, NativeCppStubs._Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Hands copies of both INodeIter values, the destination and _Al to UninitCopyINodeItersTagged
	/// with a default nonscalar tag, and returns its result.
	/// </summary>
	internal static unsafe cINode** UninitCopyINodeIters(NativeCppStubs.INodeIter _First_arg, NativeCppStubs.INodeIter _Last_arg, cINode** _Dest, NativeCppStubs.NativeCopyStub07* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyINodeItersTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Forwards to UninitCopyINodeObserversTagged with a default _Nonscalar_ptr_iterator_tag,
	/// passing the iterators by value.
	/// </summary>
	internal static unsafe cINodeObserver** UninitCopyINodeObservers(NativeCppStubs.INodeObserverIter _First_arg, NativeCppStubs.INodeObserverIter _Last_arg, cINodeObserver** _Dest, NativeCppStubs.NativeCopyStub08* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyINodeObserversTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Calls UninitCopyTrackableEnginesTagged with a default nonscalar tag and returns its
	/// cTrackableEngine** result unchanged.
	/// </summary>
	internal static unsafe cTrackableEngine** UninitCopyTrackableEngines(NativeCppStubs.TrackableEngineIter _First_arg, NativeCppStubs.TrackableEngineIter _Last_arg, cTrackableEngine** _Dest, NativeCppStubs.NativeCopyStub09* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyTrackableEnginesTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Forwards the observer range to UninitCopyRigidBodySolverObserversTagged with a default
	/// nonscalar tag.
	/// </summary>
	internal static unsafe cIRigidBodySolverObserver** UninitCopyRigidBodySolverObservers(NativeCppStubs.RigidBodySolverObserverIter _First_arg, NativeCppStubs.RigidBodySolverObserverIter _Last_arg, cIRigidBodySolverObserver** _Dest, NativeCppStubs.NativeCopyStub10* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyRigidBodySolverObserversTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Calls UninitCopySkeletonSolversTagged with copies of the iterators and a default tag,
	/// returning its result.
	/// </summary>
	internal static unsafe SkeletonSolver.CSkeletonSolver** UninitCopySkeletonSolvers(NativeCppStubs.SkeletonSolverIter _First_arg, NativeCppStubs.SkeletonSolverIter _Last_arg, SkeletonSolver.CSkeletonSolver** _Dest, NativeCppStubs.NativeCopyStub11* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopySkeletonSolversTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Forwards to UninitCopySkeletonSolverObserversTagged, adding a default nonscalar tag.
	/// </summary>
	internal static unsafe cISkeletonSolverObserver** UninitCopySkeletonSolverObservers(NativeCppStubs.SkeletonSolverObserverIter _First_arg, NativeCppStubs.SkeletonSolverObserverIter _Last_arg, cISkeletonSolverObserver** _Dest, NativeCppStubs.NativeCopyStub12* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopySkeletonSolverObserversTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Passes the TimeManager range to UninitCopyTimeManagersTagged with a default tag and returns
	/// its result.
	/// </summary>
	internal static unsafe MoCapCore.TimeManager** UninitCopyTimeManagers(NativeCppStubs.TimeManagerIter _First_arg, NativeCppStubs.TimeManagerIter _Last_arg, MoCapCore.TimeManager** _Dest, NativeCppStubs.NativeCopyStub13* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyTimeManagersTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Forwards to UninitCopyTimeManagerObserversTagged with a default nonscalar tag.
	/// </summary>
	internal static unsafe ITimeManagerObserver** UninitCopyTimeManagerObservers(NativeCppStubs.TimeManagerObserverIter _First_arg, NativeCppStubs.TimeManagerObserverIter _Last_arg, ITimeManagerObserver** _Dest, NativeCppStubs.NativeCopyStub14* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyTimeManagerObserversTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Returns a default _Nonscalar_ptr_iterator_tag; neither PtrTagSelector pointer is
	/// dereferenced, so null is accepted.
	/// </summary>
	internal static unsafe NativeCppStubs._Nonscalar_ptr_iterator_tag SelectNonscalarTagPtr(NativeCppStubs.PtrTagSelector* _First, NativeCppStubs.PtrTagSelector* _Last)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag result = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Calls UninitCopyNodeWarehousesTagged with a default nonscalar tag and returns its
	/// cNodeWarehouse** result.
	/// </summary>
	internal static unsafe cNodeWarehouse** UninitCopyNodeWarehouses(NativeCppStubs.NodeWarehouseIter _First_arg, NativeCppStubs.NodeWarehouseIter _Last_arg, cNodeWarehouse** _Dest, NativeCppStubs.NativeCopyStub15* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyNodeWarehousesTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Forwards the observer range to UninitCopyNodeWarehouseObserversTagged with a default tag.
	/// </summary>
	internal static unsafe cINodeWarehouseObserver** UninitCopyNodeWarehouseObservers(NativeCppStubs.NodeWarehouseObserverIter _First_arg, NativeCppStubs.NodeWarehouseObserverIter _Last_arg, cINodeWarehouseObserver** _Dest, NativeCppStubs.NativeCopyStub16* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyNodeWarehouseObserversTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Calls UninitCopyTakesTagged with copies of both TakeIter values and a default tag.
	/// </summary>
	internal static unsafe cTake** UninitCopyTakes(NativeCppStubs.TakeIter _First_arg, NativeCppStubs.TakeIter _Last_arg, cTake** _Dest, NativeCppStubs.NativeCopyStub17* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyTakesTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Forwards to UninitCopyTakeObserversTagged, adding a default nonscalar tag.
	/// </summary>
	internal static unsafe cITakeObserver** UninitCopyTakeObservers(NativeCppStubs.TakeObserverIter _First_arg, NativeCppStubs.TakeObserverIter _Last_arg, cITakeObserver** _Dest, NativeCppStubs.NativeCopyStub18* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyTakeObserversTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Passes the session range to UninitCopySessionsTagged with a default tag and returns its
	/// result.
	/// </summary>
	internal static unsafe MoCapCore.Session** UninitCopySessions(NativeCppStubs.SessionIter _First_arg, NativeCppStubs.SessionIter _Last_arg, MoCapCore.Session** _Dest, NativeCppStubs.NativeCopyStub19* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopySessionsTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Forwards to UninitCopySessionObserversTagged with a default nonscalar tag.
	/// </summary>
	internal static unsafe ISessionObserver** UninitCopySessionObservers(NativeCppStubs.SessionObserverIter _First_arg, NativeCppStubs.SessionObserverIter _Last_arg, ISessionObserver** _Dest, NativeCppStubs.NativeCopyStub20* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopySessionObserversTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Calls UninitCopyTakeManagersTagged with a default tag; the returned pointer is passed back
	/// unchanged.
	/// </summary>
	internal static unsafe MoCapCore.TakeManager** UninitCopyTakeManagers(NativeCppStubs.TakeManagerIter _First_arg, NativeCppStubs.TakeManagerIter _Last_arg, MoCapCore.TakeManager** _Dest, NativeCppStubs.NativeCopyStub21* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyTakeManagersTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Forwards to UninitCopyTakeManagerObserversTagged with a default nonscalar tag.
	/// </summary>
	internal static unsafe ITakeManagerObserver** UninitCopyTakeManagerObservers(NativeCppStubs.TakeManagerObserverIter _First_arg, NativeCppStubs.TakeManagerObserverIter _Last_arg, ITakeManagerObserver** _Dest, NativeCppStubs.NativeCopyStub22* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyTakeManagerObserversTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Calls UninitCopyChannelsTagged with copies of the channel iterators and a default tag.
	/// </summary>
	internal static unsafe MoCapCore.IChannel** UninitCopyChannels(NativeCppStubs.ChannelIter _First_arg, NativeCppStubs.ChannelIter _Last_arg, MoCapCore.IChannel** _Dest, NativeCppStubs.NativeCopyStub23* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyChannelsTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Forwards the BitVectorBase-typed range to UninitCopyChannelObserversTagged with a default
	/// nonscalar tag.
	/// </summary>
	internal static unsafe MoCapCore.IChannelObserver** UninitCopyChannelObservers(NativeCppStubs.BitVectorBase _First_arg, NativeCppStubs.BitVectorBase _Last_arg, MoCapCore.IChannelObserver** _Dest, NativeCppStubs.NativeCopyStub24* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyChannelObserversTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Calls UninitCopyProjectsTagged with a default tag and returns its cProject** result.
	/// </summary>
	internal static unsafe cProject** UninitCopyProjects(NativeCppStubs.ProjectIter _First_arg, NativeCppStubs.ProjectIter _Last_arg, cProject** _Dest, NativeCppStubs.NativeCopyStub25* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyProjectsTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Forwards to UninitCopyProjectObserversTagged with a default nonscalar tag.
	/// </summary>
	internal static unsafe cIProjectObserver** UninitCopyProjectObservers(NativeCppStubs.ProjectObserverIter _First_arg, NativeCppStubs.ProjectObserverIter _Last_arg, cIProjectObserver** _Dest, NativeCppStubs.NativeCopyStub26* _Al)
	{
		NativeCppStubs._Nonscalar_ptr_iterator_tag empty = default(NativeCppStubs._Nonscalar_ptr_iterator_tag);
		return UninitCopyProjectObserversTagged(_First_arg, _Last_arg, _Dest, _Al, empty);
	}

	/// <summary>
	/// Returns a default _Scalar_ptr_iterator_tag without reading the cINode** range.
	/// </summary>
	internal static unsafe NativeCppStubs._Scalar_ptr_iterator_tag SelectScalarTagPtrINode(cINode** _First, cINode** _Last)
	{
		NativeCppStubs._Scalar_ptr_iterator_tag result = default(NativeCppStubs._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void DeallocateINodeIterRange(cINode** _First, cINode** _Last, NativeCppStubs.NativeCopyStub07* _Al, NativeCppStubs._Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Default _Scalar_ptr_iterator_tag; the observer pointers are not read.
	/// </summary>
	internal static unsafe NativeCppStubs._Scalar_ptr_iterator_tag SelectScalarTagPtrINodeObserver(cINodeObserver** _First, cINodeObserver** _Last)
	{
		NativeCppStubs._Scalar_ptr_iterator_tag result = default(NativeCppStubs._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void DeallocateINodeObserverRange(cINodeObserver** _First, cINodeObserver** _Last, NativeCppStubs.NativeCopyStub08* _Al, NativeCppStubs._Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Returns a default scalar tag regardless of the range.
	/// </summary>
	internal static unsafe NativeCppStubs._Scalar_ptr_iterator_tag SelectScalarTagPtrTrackableEngine(cTrackableEngine** _First, cTrackableEngine** _Last)
	{
		NativeCppStubs._Scalar_ptr_iterator_tag result = default(NativeCppStubs._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void DeallocateTrackableEngineRange(cTrackableEngine** _First, cTrackableEngine** _Last, NativeCppStubs.NativeCopyStub09* _Al, NativeCppStubs._Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Default _Scalar_ptr_iterator_tag; neither pointer is dereferenced.
	/// </summary>
	internal static unsafe NativeCppStubs._Scalar_ptr_iterator_tag SelectScalarTagPtrRigidBodySolverObserver(cIRigidBodySolverObserver** _First, cIRigidBodySolverObserver** _Last)
	{
		NativeCppStubs._Scalar_ptr_iterator_tag result = default(NativeCppStubs._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void DeallocateRigidBodySolverObserverRange(cIRigidBodySolverObserver** _First, cIRigidBodySolverObserver** _Last, NativeCppStubs.NativeCopyStub10* _Al, NativeCppStubs._Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Returns a default scalar tag for the CSkeletonSolver* range without reading it.
	/// </summary>
	internal static unsafe NativeCppStubs._Scalar_ptr_iterator_tag SelectScalarTagPtrSkeletonSolver(SkeletonSolver.CSkeletonSolver** _First, SkeletonSolver.CSkeletonSolver** _Last)
	{
		NativeCppStubs._Scalar_ptr_iterator_tag result = default(NativeCppStubs._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void DeallocateSkeletonSolverRange(SkeletonSolver.CSkeletonSolver** _First, SkeletonSolver.CSkeletonSolver** _Last, NativeCppStubs.NativeCopyStub11* _Al, NativeCppStubs._Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Default scalar tag, independent of _First and _Last.
	/// </summary>
	internal static unsafe NativeCppStubs._Scalar_ptr_iterator_tag SelectScalarTagPtrSkeletonSolverObserver(cISkeletonSolverObserver** _First, cISkeletonSolverObserver** _Last)
	{
		NativeCppStubs._Scalar_ptr_iterator_tag result = default(NativeCppStubs._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void DeallocateSkeletonSolverObserverRange(cISkeletonSolverObserver** _First, cISkeletonSolverObserver** _Last, NativeCppStubs.NativeCopyStub12* _Al, NativeCppStubs._Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Returns a default _Scalar_ptr_iterator_tag; the TimeManager** pointers are unused.
	/// </summary>
	internal static unsafe NativeCppStubs._Scalar_ptr_iterator_tag SelectScalarTagPtrTimeManager(MoCapCore.TimeManager** _First, MoCapCore.TimeManager** _Last)
	{
		NativeCppStubs._Scalar_ptr_iterator_tag result = default(NativeCppStubs._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void DeallocateTimeManagerRange(MoCapCore.TimeManager** _First, MoCapCore.TimeManager** _Last, NativeCppStubs.NativeCopyStub13* _Al, NativeCppStubs._Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Default scalar tag for any input, including null pointers.
	/// </summary>
	internal static unsafe NativeCppStubs._Scalar_ptr_iterator_tag SelectScalarTagPtrTimeManagerObserver(ITimeManagerObserver** _First, ITimeManagerObserver** _Last)
	{
		NativeCppStubs._Scalar_ptr_iterator_tag result = default(NativeCppStubs._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void DeallocateTimeManagerObserverRange(ITimeManagerObserver** _First, ITimeManagerObserver** _Last, NativeCppStubs.NativeCopyStub14* _Al, NativeCppStubs._Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Returns a default scalar tag without touching the range.
	/// </summary>
	internal static unsafe NativeCppStubs._Scalar_ptr_iterator_tag SelectScalarTagPtrNodeWarehouse(cNodeWarehouse** _First, cNodeWarehouse** _Last)
	{
		NativeCppStubs._Scalar_ptr_iterator_tag result = default(NativeCppStubs._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void DeallocateNodeWarehouseRange(cNodeWarehouse** _First, cNodeWarehouse** _Last, NativeCppStubs.NativeCopyStub15* _Al, NativeCppStubs._Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Default _Scalar_ptr_iterator_tag; the pointers are not read.
	/// </summary>
	internal static unsafe NativeCppStubs._Scalar_ptr_iterator_tag SelectScalarTagPtrNodeWarehouseObserver(cINodeWarehouseObserver** _First, cINodeWarehouseObserver** _Last)
	{
		NativeCppStubs._Scalar_ptr_iterator_tag result = default(NativeCppStubs._Scalar_ptr_iterator_tag);
		return result;
	}

	internal static unsafe void DeallocateNodeWarehouseObserverRange(cINodeWarehouseObserver** _First, cINodeWarehouseObserver** _Last, NativeCppStubs.NativeCopyStub16* _Al, NativeCppStubs._Scalar_ptr_iterator_tag __unnamed003)
	{
	}

	/// <summary>
	/// Returns a default _Scalar_ptr_iterator_tag for the cTake** range without reading _First or
	/// _Last.
	/// </summary>
	internal static unsafe NativeCppStubs._Scalar_ptr_iterator_tag SelectScalarTagPtrTake(cTake** _First, cTake** _Last)
	{
		NativeCppStubs._Scalar_ptr_iterator_tag result = default(NativeCppStubs._Scalar_ptr_iterator_tag);
		return result;
	}
}
