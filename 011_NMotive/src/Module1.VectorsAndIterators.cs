/*
 * Lets native-style containers of uint, int, bool, cFrameRange, ChannelSequence and ChannelBuffer
 * elements be walked and managed from C# through raw pointers. Most iterator, vector and block
 * handles here are read as a struct whose first pointer-sized slot holds an element address. Init
 * methods null that slot, dereference and current methods read it, increment, decrement and
 * advance methods move it by whole elements, and distance methods subtract two slots to count the
 * elements between them. Insert, copy, fill and rotate wrappers build a tag value and forward to
 * Impl methods of this partial class, returning the caller's slot so calls can chain. Small value
 * helpers sit alongside: cTime arithmetic on a leading double, float interpolation, and fixed size
 * limits.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Core;
using MoCapCore;
using NativeCppStubs;

internal partial class Module1
{
	/// <summary>
	/// Inverts KeyframeEqual, so the two comparisons always agree. The U1 marshalling hands the
	/// bool to native callers as a single byte.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool KeyframeNotEqual(ChannelBuffer* self, ChannelBuffer* rhs)
	{
		return !KeyframeEqual(self, rhs);
	}

	/// <summary>
	/// Reads the iterator's only meaningful slot and returns it with no bounds or null check, so an
	/// iterator that was never given an address yields null.
	/// </summary>
	internal unsafe static uint* UIntIteratorDereference(Block8_04* self)
	{
		return *(uint**)self;
	}

	/// <summary>
	/// Moves the stored pointer forward one 4-byte element. It is read as int*, but int and uint
	/// have the same size, so the stride matches uint elements. The same iterator comes back so the
	/// call can chain like a prefix increment.
	/// </summary>
	internal unsafe static Block8_04* UIntIteratorIncrement(Block8_04* self)
	{
		*(int**)self = *(int**)self + 1;
		return self;
	}

	/// <summary>
	/// Compares stored addresses only, so two iterators are equal exactly when they point at the
	/// same memory, whatever vector they came from.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool UIntIteratorNotEqual(Block8_04* self, Block8_04* _Right)
	{
		return *(int**)self != *(int**)_Right;
	}

	/// <summary>
	/// Sets the slot to null; dereferencing before a real address is assigned returns null rather
	/// than failing here.
	/// </summary>
	internal unsafe static Block8_19* SampleIteratorInit(Block8_19* self)
	{
		*(ChannelSequence**)self = null;
		return self;
	}

	/// <summary>
	/// Returns the stored ChannelSequence address unchanged.
	/// </summary>
	internal unsafe static ChannelSequence* SampleIteratorDereference(Block8_19* self)
	{
		return *(ChannelSequence**)self;
	}

	/// <summary>
	/// Pointer arithmetic on ChannelSequence* advances by sizeof(ChannelSequence) bytes, which is
	/// one whole element.
	/// </summary>
	internal unsafe static Block8_19* SampleIteratorIncrement(Block8_19* self)
	{
		*(ChannelSequence**)self = *(ChannelSequence**)self + 1;
		return self;
	}

	/// <summary>
	/// Same null initialization as the non-const sample iterator, on the const variant.
	/// </summary>
	internal unsafe static SampleConstIterator* SampleConstIteratorInit(SampleConstIterator* self)
	{
		*(ChannelSequence**)self = null;
		return self;
	}

	internal unsafe static ChannelSequence* SampleConstIteratorDereference(SampleConstIterator* self)
	{
		return *(ChannelSequence**)self;
	}

	/// <summary>
	/// Reads the same slot as SampleConstIteratorDereference, so both return the identical pointer.
	/// </summary>
	internal unsafe static ChannelSequence* SampleConstIteratorCurrent(SampleConstIterator* self)
	{
		return *(ChannelSequence**)self;
	}

	/// <summary>
	/// Steps forward one ChannelSequence element and returns the same iterator for chaining.
	/// </summary>
	internal unsafe static SampleConstIterator* SampleConstIteratorIncrement(SampleConstIterator* self)
	{
		*(ChannelSequence**)self = *(ChannelSequence**)self + 1;
		return self;
	}

	/// <summary>
	/// Steps back one element. Nothing stops the pointer from moving before the first element.
	/// </summary>
	internal unsafe static SampleConstIterator* SampleConstIteratorDecrement(SampleConstIterator* self)
	{
		*(ChannelSequence**)self = *(ChannelSequence**)self - 1;
		return self;
	}

	/// <summary>
	/// C# pointer subtraction divides the byte gap by the element size, so the result is an element
	/// count. An iterator three ChannelSequence elements ahead of _Right gives 3; swapping the
	/// arguments gives -3.
	/// </summary>
	internal unsafe static long SampleConstIteratorDistance(SampleConstIterator* self, SampleConstIterator* _Right)
	{
		return *(ChannelSequence**)self - *(ChannelSequence**)_Right;
	}

	/// <summary>
	/// Returns the constant 28 without reading self.
	/// </summary>
	internal unsafe static uint SampleTraitsSize(SampleTraits* self)
	{
		return 28u;
	}

	/// <summary>
	/// Nulls the keyframe iterator's ChannelBuffer slot.
	/// </summary>
	internal unsafe static Block8_20* KeyframeIteratorInit(Block8_20* self)
	{
		*(ChannelBuffer**)self = null;
		return self;
	}

	internal unsafe static ChannelBuffer* KeyframeIteratorDereference(Block8_20* self)
	{
		return *(ChannelBuffer**)self;
	}

	/// <summary>
	/// Advances by sizeof(ChannelBuffer) bytes, one element.
	/// </summary>
	internal unsafe static Block8_20* KeyframeIteratorIncrement(Block8_20* self)
	{
		*(ChannelBuffer**)self = *(ChannelBuffer**)self + 1;
		return self;
	}

	internal unsafe static KeyframeConstIterator* KeyframeConstIteratorInit(KeyframeConstIterator* self)
	{
		*(ChannelBuffer**)self = null;
		return self;
	}

	internal unsafe static ChannelBuffer* KeyframeConstIteratorDereference(KeyframeConstIterator* self)
	{
		return *(ChannelBuffer**)self;
	}

	/// <summary>
	/// Returns the same slot as KeyframeConstIteratorDereference.
	/// </summary>
	internal unsafe static ChannelBuffer* KeyframeConstIteratorCurrent(KeyframeConstIterator* self)
	{
		return *(ChannelBuffer**)self;
	}

	internal unsafe static KeyframeConstIterator* KeyframeConstIteratorIncrement(KeyframeConstIterator* self)
	{
		*(ChannelBuffer**)self = *(ChannelBuffer**)self + 1;
		return self;
	}

	/// <summary>
	/// Moves back one ChannelBuffer element with no lower bound check.
	/// </summary>
	internal unsafe static KeyframeConstIterator* KeyframeConstIteratorDecrement(KeyframeConstIterator* self)
	{
		*(ChannelBuffer**)self = *(ChannelBuffer**)self - 1;
		return self;
	}

	/// <summary>
	/// Element count between two keyframe iterators. It is negative when self is behind _Right.
	/// </summary>
	internal unsafe static long KeyframeConstIteratorDistance(KeyframeConstIterator* self, KeyframeConstIterator* _Right)
	{
		return *(ChannelBuffer**)self - *(ChannelBuffer**)_Right;
	}

	/// <summary>
	/// Returns the constant 24 without reading self.
	/// </summary>
	internal unsafe static uint KeyframeTraitsSize(KeyframeTraits* self)
	{
		return 24u;
	}

	/// <summary>
	/// Takes the vector's first pointer-sized field as the address of its first cFrameRange
	/// element.
	/// </summary>
	internal unsafe static cFrameRange* FrameRangeVectorBegin(FrameRangeVector* self)
	{
		return *(cFrameRange**)self;
	}

	internal unsafe static void FrameRangeVectorReallocate(FrameRangeVector* self, cFrameRange* first, cFrameRange* last)
	{
	}

	/// <summary>
	/// Returns self without reading other, so this assignment copies no allocator state.
	/// </summary>
	[SpecialName]
	internal unsafe static NativeBlockA* AllocatorAssign(NativeBlockA* self, NativeBlockA* other)
	{
		return self;
	}

	/// <summary>
	/// Copies the vector's first field, its start pointer, into the caller-supplied result iterator
	/// and returns that slot. The begin position therefore lands in storage the caller owns.
	/// </summary>
	internal unsafe static Block8_04* UIntVectorBeginIterator(UIntVectorBase* self, Block8_04* result)
	{
		*(int**)result = *(int**)self;
		return result;
	}

	/// <summary>
	/// Returns 4611686018427387903, which is 2^62 - 1, equal to ulong.MaxValue / 4 with the
	/// remainder dropped. The value does not depend on the vector's contents.
	/// </summary>
	internal unsafe static ulong UIntVectorMaxSize(UIntVectorBase* self)
	{
		return 4611686018427387903uL;
	}

	internal unsafe static void UIntVectorDestroyRange(UIntVectorBase* self, uint* _First, uint* _Last)
	{
	}

	[SpecialName]
	internal unsafe static NativeBlockC* UIntAllocatorAssign(NativeBlockC* self, NativeBlockC* other)
	{
		return self;
	}

	/// <summary>
	/// Passes the pointer to delete. count is not used, so the whole block goes in one call
	/// whatever length is given.
	/// </summary>
	internal unsafe static void UIntAllocatorDeallocate(NativeBlockC* self, uint* _Ptr, ulong count)
	{
		delete(_Ptr);
	}

	internal unsafe static void IntVectorDestroyRange(IntVectorBase* self, int* _First, int* _Last)
	{
	}

	[SpecialName]
	internal unsafe static NativeBlockE* IntAllocatorAssign(NativeBlockE* self, NativeBlockE* other)
	{
		return self;
	}

	/// <summary>
	/// Same release path as the uint allocator: the pointer goes to delete and count is ignored.
	/// </summary>
	internal unsafe static void IntAllocatorDeallocate(NativeBlockE* self, int* _Ptr, ulong count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Nulls the frame-range pointer slot.
	/// </summary>
	internal unsafe static Block8_05* FrameRangePtrInit(Block8_05* self)
	{
		*(cFrameRange**)self = null;
		return self;
	}

	/// <summary>
	/// Stores _Parg. _Pvector is accepted but not recorded, so the iterator keeps no link back to
	/// its container.
	/// </summary>
	internal unsafe static Block8_05* FrameRangePtrInitWithValue(Block8_05* self, cFrameRange* _Parg, _Container_base0* _Pvector)
	{
		*(cFrameRange**)self = _Parg;
		return self;
	}

	/// <summary>
	/// Advances one cFrameRange element.
	/// </summary>
	internal unsafe static Block8_05* FrameRangePtrIncrement(Block8_05* self)
	{
		*(cFrameRange**)self = *(cFrameRange**)self + 1;
		return self;
	}

	internal unsafe static void SampleVectorDestroyRange(SampleVector* self, ChannelSequence* first, ChannelSequence* last)
	{
	}

	internal unsafe static void KeyframeVectorDestroyRange(KeyframeVector* self, ChannelBuffer* first, ChannelBuffer* last)
	{
	}

	/// <summary>
	/// Reads the first slot as a uint pointer and returns it.
	/// </summary>
	internal unsafe static uint* UIntVectorIteratorDereference(UIntVectorIterator* self)
	{
		return *(uint**)self;
	}

	/// <summary>
	/// Exact counterpart of UIntIteratorNotEqual: an address equality test on the first slots.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool UIntIteratorEqual(Block8_04* self, Block8_04* _Right)
	{
		return *(int**)self == *(int**)_Right;
	}

	/// <summary>
	/// Reinterprets self as IteratorBase* and lets IteratorBaseAdvance move it by _Off. It then
	/// returns the same handle, so the advance happens in place.
	/// </summary>
	internal unsafe static VectorIteratorBase* VectorIteratorAdvance(VectorIteratorBase* self, long _Off)
	{
		IteratorBaseAdvance((IteratorBase*)self, _Off);
		return self;
	}

	/// <summary>
	/// Returns the stored ChannelSequence pointer, the same value SampleIteratorDereference gives.
	/// </summary>
	internal unsafe static ChannelSequence* SampleIteratorCurrent(Block8_19* self)
	{
		return *(ChannelSequence**)self;
	}

	internal unsafe static SampleConstIterator* SampleConstIteratorAdvance(SampleConstIterator* self, long _Off)
	{
		*(ChannelSequence**)self = *(ChannelSequence**)self - _Off;
		return self;
	}

	/// <summary>
	/// Returns self without reading other, so no iterator state is copied.
	/// </summary>
	[SpecialName]
	internal unsafe static NativeBlockG* IteratorBaseAssign(NativeBlockG* self, NativeBlockG* other)
	{
		return self;
	}

	internal unsafe static ChannelBuffer* KeyframeIteratorCurrent(Block8_20* self)
	{
		return *(ChannelBuffer**)self;
	}

	internal unsafe static KeyframeConstIterator* KeyframeConstIteratorAdvance(KeyframeConstIterator* self, long _Off)
	{
		*(ChannelBuffer**)self = *(ChannelBuffer**)self - _Off;
		return self;
	}

	/// <summary>
	/// Nulls the first slot, read here as a bool pointer.
	/// </summary>
	internal unsafe static BitVectorBase* BitVectorBaseInit(BitVectorBase* self)
	{
		*(bool**)self = null;
		return self;
	}

	/// <summary>
	/// Forwards every argument unchanged to BitVectorInsertFill. _Where is a by-value copy, so the
	/// caller's iterator is not moved.
	/// </summary>
	internal unsafe static void BitVectorFill(BitVector* self, IteratorBase _Where, ulong _Count, [MarshalAs(UnmanagedType.U1)] bool _Val)
	{
		BitVectorInsertFill(self, _Where, _Count, _Val);
	}

	/// <summary>
	/// Rounds a bit count up to whole 32-bit words. 0 bits give 0 words, 32 give 1, and 33 give (33
	/// + 31) / 32 = 2.
	/// </summary>
	internal static ulong BitVectorWordCount(ulong _Count)
	{
		return (_Count + 31uL) / 32uL;
	}

	/// <summary>
	/// Same fixed limit as UIntVectorMaxSize, 2^62 - 1.
	/// </summary>
	internal unsafe static ulong UIntAllocatorMaxSize(NativeBlockC* self)
	{
		return 4611686018427387903uL;
	}

	/// <summary>
	/// Copies the int vector's start pointer into result and returns result.
	/// </summary>
	internal unsafe static Block8_45* IntVectorBeginIterator(IntVectorBase* self, Block8_45* result)
	{
		*(int**)result = *(int**)self;
		return result;
	}

	internal unsafe static cFrameRange* FrameRangePtrCurrent(Block8_05* self)
	{
		return *(cFrameRange**)self;
	}

	/// <summary>
	/// Stores _Parg in the iterator. _Pvector is ignored, as in FrameRangePtrInitWithValue.
	/// </summary>
	internal unsafe static Block8_04* UIntIteratorInit(Block8_04* self, uint* _Parg, _Container_base0* _Pvector)
	{
		*(uint**)self = _Parg;
		return self;
	}

	internal unsafe static void UIntIteratorAssign(Block8_04* self, Block8_04* other)
	{
	}

	internal unsafe static void IteratorBaseAssignPtr(IteratorBase* self, IteratorBase* other)
	{
	}

	internal unsafe static Block8_19* SampleIteratorAdvance(Block8_19* self, long _Off)
	{
		*(ChannelSequence**)self = *(ChannelSequence**)self - _Off;
		return self;
	}

	internal unsafe static Block8_20* KeyframeIteratorAdvance(Block8_20* self, long _Off)
	{
		*(ChannelBuffer**)self = *(ChannelBuffer**)self - _Off;
		return self;
	}

	/// <summary>
	/// Returns ulong.MaxValue, unlike the 2^62 - 1 limits used for the uint and int containers.
	/// </summary>
	internal unsafe static ulong BitVectorMaxSize(BitVector* self)
	{
		return 18446744073709551615uL;
	}

	[SpecialName]
	internal unsafe static NativeBlockN* UIntAllocatorCopyAssign(NativeBlockN* self, NativeBlockN* other)
	{
		return self;
	}

	/// <summary>
	/// Releases _Ptr through delete. count is not used.
	/// </summary>
	internal unsafe static void UIntAllocatorFree(NativeBlockN* self, uint* _Ptr, ulong count)
	{
		delete(_Ptr);
	}

	/// <summary>
	/// Copies the alias vector's first field into result, giving a begin pointer held in caller
	/// storage.
	/// </summary>
	internal unsafe static Block8_47* UIntVectorBeginPtr(UIntVectorAlias* self, Block8_47* result)
	{
		*(int**)result = *(int**)self;
		return result;
	}

	internal unsafe static void UIntVectorDestroyElements(UIntVectorAlias* self, uint* _First, uint* _Last)
	{
	}

	/// <summary>
	/// Subtracts _Off whole cFrameRange elements, so a negative _Off moves forward.
	/// </summary>
	internal unsafe static Block8_05* FrameRangePtrRetreat(Block8_05* self, long _Off)
	{
		*(cFrameRange**)self = *(cFrameRange**)self - _Off;
		return self;
	}

	/// <summary>
	/// Stores the int address; the container argument is not kept.
	/// </summary>
	internal unsafe static Block8_45* IntIteratorInit(Block8_45* self, int* _Parg, _Container_base0* _Pvector)
	{
		*(int**)self = _Parg;
		return self;
	}

	/// <summary>
	/// Adds _Off elements of 4 bytes each. Advancing by 5 from address A yields A + 20.
	/// </summary>
	internal unsafe static Block8_45* IntIteratorAdvance(Block8_45* self, long _Off)
	{
		*(int**)self = *(int**)self + _Off;
		return self;
	}

	/// <summary>
	/// Mirror of IntIteratorAdvance. Retreating by 5 from A yields A - 20.
	/// </summary>
	internal unsafe static Block8_45* IntIteratorRetreat(Block8_45* self, long _Off)
	{
		*(int**)self = *(int**)self - _Off;
		return self;
	}

	/// <summary>
	/// Compares the first slots of two int iterators by address.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IntIteratorNotEqual(Block8_01* self, Block8_01* _Right)
	{
		return *(int**)self != *(int**)_Right;
	}

	internal unsafe static ulong UIntVectorMaxSize(UIntVectorAlias* self)
	{
		return 4611686018427387903uL;
	}

	/// <summary>
	/// Moves forward _Off cFrameRange elements; negative values move backward.
	/// </summary>
	internal unsafe static Block8_05* FrameRangePtrAdvance(Block8_05* self, long _Off)
	{
		*(cFrameRange**)self = *(cFrameRange**)self + _Off;
		return self;
	}

	/// <summary>
	/// Stores the int address, ignoring _Pvector.
	/// </summary>
	internal unsafe static Block8_01* IntIteratorAliasInit(Block8_01* self, int* _Parg, _Container_base0* _Pvector)
	{
		*(int**)self = _Parg;
		return self;
	}

	/// <summary>
	/// Adds _Off int elements to the stored pointer.
	/// </summary>
	internal unsafe static Block8_01* IntIteratorAliasAdvance(Block8_01* self, long _Off)
	{
		*(int**)self = *(int**)self + _Off;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IntIteratorAliasEqual(Block8_01* self, Block8_01* _Right)
	{
		return *(int**)self == *(int**)_Right;
	}

	/// <summary>
	/// Stores the uint address in the alias iterator, ignoring _Pvector.
	/// </summary>
	internal unsafe static Block8_47* UIntIteratorAliasInit(Block8_47* self, uint* _Parg, _Container_base0* _Pvector)
	{
		*(uint**)self = _Parg;
		return self;
	}

	/// <summary>
	/// Moves the alias iterator _Off uint elements, 4 bytes each.
	/// </summary>
	internal unsafe static Block8_47* UIntIteratorAliasAdvance(Block8_47* self, long _Off)
	{
		*(uint**)self = *(uint**)self + _Off;
		return self;
	}

	/// <summary>
	/// Compares only the first slot, which holds a uint word pointer.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool BoolIteratorNotEqual(Block8_03* self, Block8_03* _Right)
	{
		return *(uint**)self != *(uint**)_Right;
	}

	/// <summary>
	/// Returns the same fixed 2^62 - 1 as the other uint limits and does not read self.
	/// </summary>
	internal unsafe static ulong UIntAllocatorSize(NativeBlockN* self)
	{
		return 4611686018427387903uL;
	}

	internal unsafe static void UIntVectorFree(UIntVectorAlias* self, uint* first, uint* last)
	{
	}

	/// <summary>
	/// Advances the stored cFrameRange pointer by _Off elements.
	/// </summary>
	internal unsafe static FrameRangeIterator* FrameRangeIteratorAdvance(FrameRangeIterator* self, long _Off)
	{
		*(cFrameRange**)self = *(cFrameRange**)self + _Off;
		return self;
	}

	internal unsafe static void IntIteratorAssign(Block8_01* self, Block8_01* other)
	{
	}

	/// <summary>
	/// The bool iterator stores a uint word pointer rather than a bool pointer; _Pvector is not
	/// kept.
	/// </summary>
	internal unsafe static Block8_03* BoolIteratorInit(Block8_03* self, uint* _Parg, _Container_base0* _Pvector)
	{
		*(uint**)self = _Parg;
		return self;
	}

	/// <summary>
	/// Steps by whole uint words, so _Off of 2 moves the pointer 8 bytes.
	/// </summary>
	internal unsafe static Block8_03* BoolIteratorAdvance(Block8_03* self, long _Off)
	{
		*(uint**)self = *(uint**)self + _Off;
		return self;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool BoolIteratorEqual(Block8_03* self, Block8_03* _Right)
	{
		return *(uint**)self == *(uint**)_Right;
	}

	internal unsafe static void BoolIteratorAssign(Block8_03* self, Block8_03* other)
	{
	}

	/// <summary>
	/// Copies _Last into a local and hands that copy, with _First and _Val, to
	/// VectorIteratorFillRange.
	/// </summary>
	internal unsafe static void VectorIteratorFill(VectorIteratorBase _First, VectorIteratorBase _Last, bool* _Val)
	{
		VectorIteratorBase last = _Last;
		VectorIteratorFillRange(_First, last, _Val);
	}

	/// <summary>
	/// Copies four bytes from _Src to _Pdest through int*, which is bit-for-bit the same as a uint
	/// copy. A null destination skips the write but still counts as constructed. If the read or
	/// write throws before the flag is set, the finally block hands the destination to delete and
	/// the exception keeps propagating.
	/// </summary>
	internal unsafe static void UIntAllocatorConstructCopy(NativeBlockC* _Alval, uint* _Pdest, uint* _Src)
	{
		uint* ptr = _Pdest;
		void* p = _Pdest;
		bool constructed = false;
		try
		{
			if (_Pdest != null)
			{
				*(int*)_Pdest = *(int*)_Src;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(ptr, p);
			}
		}
	}

	/// <summary>
	/// FrameRangeVectorInsertImpl writes the resulting position into result. The same pointer is
	/// then returned so the caller can use it directly.
	/// </summary>
	internal unsafe static Block8_05* FrameRangeVectorInsert(FrameRangeVector* self, Block8_05* result, FrameRangeIterator _Where, cFrameRange* _Val)
	{
		FrameRangeVectorInsertImpl(self, result, _Where, _Val);
		return result;
	}

	/// <summary>
	/// Same forwarding shape as FrameRangeVectorInsert, but through
	/// FrameRangeVectorInsertCountImpl.
	/// </summary>
	internal unsafe static Block8_05* FrameRangeVectorInsertCount(FrameRangeVector* self, Block8_05* result, FrameRangeIterator _Where, cFrameRange* _Val)
	{
		FrameRangeVectorInsertCountImpl(self, result, _Where, _Val);
		return result;
	}

	/// <summary>
	/// Builds a fresh forward_iterator_tag and passes it last to SampleVectorInsertRangeImpl.
	/// _First and _Last arrive as by-value copies.
	/// </summary>
	internal unsafe static void SampleVectorInsertRange(SampleVector* self, SampleConstIterator _Where, Block8_19 _First, Block8_19 _Last)
	{
		forward_iterator_tag forward_iterator_tag = new forward_iterator_tag();
		SampleVectorInsertRangeImpl(self, _Where, _First, _Last, forward_iterator_tag);
	}

	/// <summary>
	/// Returns its argument unchanged; the const variant below does the same.
	/// </summary>
	internal unsafe static ChannelSequence* SampleAddressOf(ChannelSequence* _Val)
	{
		return _Val;
	}

	internal unsafe static ChannelSequence* SampleAddressOfConst(ChannelSequence* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Keyframe counterpart of SampleVectorInsertRange, with a forward_iterator_tag passed to
	/// KeyframeVectorInsertRangeImpl.
	/// </summary>
	internal unsafe static void KeyframeVectorInsertRange(KeyframeVector* self, KeyframeConstIterator _Where, Block8_20 _First, Block8_20 _Last)
	{
		forward_iterator_tag forward_iterator_tag = new forward_iterator_tag();
		KeyframeVectorInsertRangeImpl(self, _Where, _First, _Last, forward_iterator_tag);
	}

	internal unsafe static ChannelBuffer* KeyframeAddressOf(ChannelBuffer* _Val)
	{
		return _Val;
	}

	internal unsafe static ChannelBuffer* KeyframeAddressOfConst(ChannelBuffer* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Returns the cFrameRange pointer it is given.
	/// </summary>
	internal unsafe static cFrameRange* FrameRangeAddressOf(cFrameRange* _Val)
	{
		return _Val;
	}

	internal unsafe static cFrameRange* FrameRangeAddressOfConst(cFrameRange* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void UIntUninitializedFill(uint* _First, uint* _Last, NativeBlockC* _Al)
	{
	}

	internal unsafe static void IntUninitializedFill(int* _First, int* _Last, NativeBlockE* _Al)
	{
	}

	internal unsafe static uint* UIntAddressOf(uint* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Forwards with null as the fifth argument and a default-constructed
	/// _Nonscalar_ptr_iterator_tag as the sixth.
	/// </summary>
	internal unsafe static void SampleUninitializedFillN(ChannelSequence* _First, ulong _Count, ChannelSequence* _Pval, SampleAllocator* _Al)
	{
		_Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = new _Nonscalar_ptr_iterator_tag();
		SampleUninitializedFillNImpl(_First, _Count, _Pval, _Al, null, nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Same forwarding pattern as SampleUninitializedFillN, for ChannelBuffer elements.
	/// </summary>
	internal unsafe static void KeyframeUninitializedFillN(ChannelBuffer* _First, ulong _Count, ChannelBuffer* _Pval, KeyframeAllocator* _Al)
	{
		_Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = new _Nonscalar_ptr_iterator_tag();
		KeyframeUninitializedFillNImpl(_First, _Count, _Pval, _Al, null, nonscalar_ptr_iterator_tag);
	}

	internal unsafe static void UIntUninitializedFillAlt(uint* _First, uint* _Last, NativeBlockN* _Al)
	{
	}

	internal unsafe static uint* UIntAddressOfConst(uint* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Same guarded four-byte copy as UIntAllocatorConstructCopy. delete runs only if the copy
	/// throws before constructed becomes true.
	/// </summary>
	internal unsafe static void UIntAllocatorConstructValue(NativeBlockC* self, uint* _Ptr, uint* _Val)
	{
		uint* ptr = _Ptr;
		void* p = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*(int*)_Ptr = *(int*)_Val;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(ptr, p);
			}
		}
	}

	/// <summary>
	/// Returns _Arg unchanged.
	/// </summary>
	internal unsafe static uint* UIntPointerIdentity(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns self and does not use iterator, so nothing is advanced.
	/// </summary>
	internal unsafe static random_access_iterator_tag* RandomAccessIteratorAdvanceSample(random_access_iterator_tag* self, Block8_19* iterator)
	{
		return self;
	}

	internal unsafe static cFrameRange* FrameRangePointerIdentity(cFrameRange* _Arg)
	{
		return _Arg;
	}

	internal unsafe static random_access_iterator_tag* RandomAccessIteratorAdvanceKeyframe(random_access_iterator_tag* self, Block8_20* iterator)
	{
		return self;
	}

	/// <summary>
	/// Supplies a _Nonscalar_ptr_iterator_tag and returns whatever UIntCopyRangeImpl returns.
	/// </summary>
	internal unsafe static uint* UIntCopyRange(Block8_04 _First, Block8_04 _Last, uint* _Dest, NativeBlockC* _Al)
	{
		_Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = new _Nonscalar_ptr_iterator_tag();
		return UIntCopyRangeImpl(_First, _Last, _Dest, _Al, nonscalar_ptr_iterator_tag);
	}

	internal unsafe static uint* UIntPointerIdentityAlt(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns a default tag; first and last are not read.
	/// </summary>
	internal unsafe static _Scalar_ptr_iterator_tag ScalarPtrIteratorTag(uint* first, uint* last)
	{
		_Scalar_ptr_iterator_tag result = default(_Scalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Returns null whatever iterator holds.
	/// </summary>
	internal unsafe static long* SampleConstIteratorNull(SampleConstIterator iterator)
	{
		return null;
	}

	/// <summary>
	/// Points _Iter at _Right and returns _Iter, so the assignment can chain.
	/// </summary>
	internal unsafe static SampleConstIterator* SampleConstIteratorAssign(SampleConstIterator* _Iter, ChannelSequence* _Right)
	{
		*(ChannelSequence**)_Iter = _Right;
		return _Iter;
	}

	internal unsafe static ChannelSequence* SamplePointerIdentity(ChannelSequence* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ChannelSequence* SamplePointerIdentityConst(ChannelSequence* _Arg)
	{
		return _Arg;
	}

	internal unsafe static long* KeyframeConstIteratorNull(KeyframeConstIterator iterator)
	{
		return null;
	}

	/// <summary>
	/// Stores _Right in the keyframe const iterator and returns it.
	/// </summary>
	internal unsafe static KeyframeConstIterator* KeyframeConstIteratorAssign(KeyframeConstIterator* _Iter, ChannelBuffer* _Right)
	{
		*(ChannelBuffer**)_Iter = _Right;
		return _Iter;
	}

	internal unsafe static ChannelBuffer* KeyframePointerIdentity(ChannelBuffer* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ChannelBuffer* KeyframePointerIdentityConst(ChannelBuffer* _Arg)
	{
		return _Arg;
	}

	internal unsafe static void UIntUninitializedFillTagged(uint* _First, uint* _Last, NativeBlockC* _Al, _Scalar_ptr_iterator_tag tag)
	{
	}

	internal unsafe static _Scalar_ptr_iterator_tag IntScalarPtrIteratorTag(int* first, int* last)
	{
		_Scalar_ptr_iterator_tag result = default(_Scalar_ptr_iterator_tag);
		return result;
	}

	internal unsafe static void IntUninitializedFillTagged(int* _First, int* _Last, NativeBlockE* _Al, _Scalar_ptr_iterator_tag tag)
	{
	}

	/// <summary>
	/// Returns a default _Int_iterator_tag; pointer is not read.
	/// </summary>
	internal unsafe static _Int_iterator_tag IntIteratorTag(int* pointer)
	{
		_Int_iterator_tag result = default(_Int_iterator_tag);
		return result;
	}

	/// <summary>
	/// Passes the two const iterators by value with a nonscalar tag and returns the Impl's result
	/// pointer.
	/// </summary>
	internal unsafe static ChannelSequence* SampleCopyRange(SampleConstIterator _First, SampleConstIterator _Last, ChannelSequence* _Dest, SampleAllocator* _Al)
	{
		_Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = new _Nonscalar_ptr_iterator_tag();
		return SampleCopyRangeImpl(_First, _Last, _Dest, _Al, nonscalar_ptr_iterator_tag);
	}

	internal unsafe static ChannelSequence* SampleSourcePointer(ChannelSequence* _Src)
	{
		return _Src;
	}

	/// <summary>
	/// Keyframe version of SampleCopyRange.
	/// </summary>
	internal unsafe static ChannelBuffer* KeyframeCopyRange(KeyframeConstIterator _First, KeyframeConstIterator _Last, ChannelBuffer* _Dest, KeyframeAllocator* _Al)
	{
		_Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = new _Nonscalar_ptr_iterator_tag();
		return KeyframeCopyRangeImpl(_First, _Last, _Dest, _Al, nonscalar_ptr_iterator_tag);
	}

	internal unsafe static ChannelBuffer* KeyframeSourcePointer(ChannelBuffer* _Src)
	{
		return _Src;
	}

	/// <summary>
	/// Passes null as the fifth argument plus a nonscalar tag, and returns the Impl's result.
	/// </summary>
	internal unsafe static cFrameRange* FrameRangeCopyRange(cFrameRange* _First, cFrameRange* _Last, cFrameRange* _Dest, NativeCopyStub03* _Al)
	{
		_Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = new _Nonscalar_ptr_iterator_tag();
		return FrameRangeCopyRangeImpl(_First, _Last, _Dest, _Al, null, nonscalar_ptr_iterator_tag);
	}

	/// <summary>
	/// Calls the five-argument VectorIteratorCopyRange overload with a nonscalar tag, then returns
	/// self. The value handed back is whatever that overload left in self.
	/// </summary>
	internal unsafe static VectorIteratorBase* VectorIteratorCopyRange(VectorIteratorBase* self, VectorIteratorBase _First, VectorIteratorBase _Last, VectorIteratorBase _Dest)
	{
		_Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = new _Nonscalar_ptr_iterator_tag();
		VectorIteratorCopyRange(self, _First, _Last, _Dest, nonscalar_ptr_iterator_tag);
		return self;
	}

	internal unsafe static _Scalar_ptr_iterator_tag UIntScalarPtrIteratorTag(uint* first, uint* last)
	{
		_Scalar_ptr_iterator_tag result = default(_Scalar_ptr_iterator_tag);
		return result;
	}

	internal unsafe static void UIntUninitializedFillAltTagged(uint* _First, uint* _Last, NativeBlockN* _Al, _Scalar_ptr_iterator_tag tag)
	{
	}

	internal unsafe static uint* UIntSourcePointer(uint* _Src)
	{
		return _Src;
	}

	/// <summary>
	/// Returns null regardless of pointer.
	/// </summary>
	internal unsafe static uint* UIntNullPointer(uint* pointer)
	{
		return null;
	}

	internal unsafe static uint* UIntPointerIdentityThird(uint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Same guarded four-byte copy as UIntAllocatorConstructValue, without an allocator parameter.
	/// </summary>
	internal unsafe static void UIntAllocatorAssignValue(uint* _Ptr, uint* _Val)
	{
		uint* ptr = _Ptr;
		void* p = _Ptr;
		bool constructed = false;
		try
		{
			if (_Ptr != null)
			{
				*(int*)_Ptr = *(int*)_Val;
			}
			constructed = true;
		}
		finally
		{
			if (!constructed)
			{
				delete(ptr, p);
			}
		}
	}

	/// <summary>
	/// Forwards directly to FrameRangeVectorPushBackImpl.
	/// </summary>
	internal unsafe static void FrameRangeVectorPushBack(FrameRangeVector* self, cFrameRange* _Val)
	{
		FrameRangeVectorPushBackImpl(self, _Val);
	}

	/// <summary>
	/// Stores _Right and returns self, like SampleConstIteratorAssign.
	/// </summary>
	internal unsafe static SampleConstIterator* SampleConstIteratorSet(SampleConstIterator* self, ChannelSequence* _Right)
	{
		*(ChannelSequence**)self = _Right;
		return self;
	}

	/// <summary>
	/// Returns the stored ChannelSequence pointer.
	/// </summary>
	internal unsafe static ChannelSequence* SampleConstIteratorGet(SampleConstIterator* self)
	{
		return *(ChannelSequence**)self;
	}

	internal unsafe static KeyframeConstIterator* KeyframeConstIteratorSet(KeyframeConstIterator* self, ChannelBuffer* _Right)
	{
		*(ChannelBuffer**)self = _Right;
		return self;
	}

	internal unsafe static ChannelBuffer* KeyframeConstIteratorGet(KeyframeConstIterator* self)
	{
		return *(ChannelBuffer**)self;
	}

	/// <summary>
	/// Fixed 2^62 - 1, the same limit as the uint vectors.
	/// </summary>
	internal unsafe static ulong IntVectorMaxSize(IntVectorBase* self)
	{
		return 4611686018427387903uL;
	}

	internal unsafe static void IntVectorDestroyElements(IntVectorBase* self, int* first, int* last)
	{
	}

	internal unsafe static ulong IntAllocatorMaxSize(NativeBlockE* self)
	{
		return 4611686018427387903uL;
	}

	internal unsafe static cFrameRange* FrameRangePointerIdentityAlt(cFrameRange* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Returns a default nonscalar tag; neither argument is read.
	/// </summary>
	internal unsafe static _Nonscalar_ptr_iterator_tag UIntIteratorTag(Block8_04* iterator, uint** pointer)
	{
		_Nonscalar_ptr_iterator_tag result = default(_Nonscalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Writes the advanced pointer back through _Where, so the caller's own variable moves by _Off
	/// elements.
	/// </summary>
	internal unsafe static void SamplePointerAdvance(ChannelSequence** _Where, long _Off)
	{
		*(ChannelSequence**)_Where = *(ChannelSequence**)_Where + _Off;
	}

	/// <summary>
	/// Moves the caller's ChannelBuffer pointer in place by _Off elements.
	/// </summary>
	internal unsafe static void KeyframePointerAdvance(ChannelBuffer** _Where, long _Off)
	{
		*(ChannelBuffer**)_Where = *(ChannelBuffer**)_Where + _Off;
	}

	internal unsafe static _Nonscalar_ptr_iterator_tag VectorIteratorTag(VectorIteratorBase* iterator, VectorIteratorBase* other)
	{
		_Nonscalar_ptr_iterator_tag result = default(_Nonscalar_ptr_iterator_tag);
		return result;
	}

	internal unsafe static _Nonscalar_ptr_iterator_tag SampleIteratorTag(SampleConstIterator* iterator, ChannelSequence** pointer)
	{
		_Nonscalar_ptr_iterator_tag result = default(_Nonscalar_ptr_iterator_tag);
		return result;
	}

	internal unsafe static _Nonscalar_ptr_iterator_tag KeyframeIteratorTag(KeyframeConstIterator* iterator, ChannelBuffer** pointer)
	{
		_Nonscalar_ptr_iterator_tag result = default(_Nonscalar_ptr_iterator_tag);
		return result;
	}

	/// <summary>
	/// Returns null; the argument is not read.
	/// </summary>
	internal unsafe static cFrameRange* FrameRangeNullPointer(cFrameRange* pointer)
	{
		return null;
	}

	internal unsafe static int* IntPointerIdentity(int* _Val)
	{
		return _Val;
	}

	internal unsafe static int* IntPointerIdentityAlt(int* _Val)
	{
		return _Val;
	}

	internal unsafe static void UIntAllocatorDestroy(NativeBlockC* _Alval, uint* _Pdest)
	{
	}

	/// <summary>
	/// Returns self; iterator is not used.
	/// </summary>
	internal unsafe static random_access_iterator_tag* RandomAccessIteratorAdvanceFrameRange(random_access_iterator_tag* self, Block8_05* iterator)
	{
		return self;
	}

	/// <summary>
	/// tag is not used. The call reaches FrameRangeRotateImpl with null for its last two arguments.
	/// </summary>
	internal unsafe static void FrameRangeRotate(cFrameRange* _First, cFrameRange* _Mid, cFrameRange* _Last, random_access_iterator_tag tag)
	{
		FrameRangeRotateImpl(_First, _Mid, _Last, null, null);
	}

	/// <summary>
	/// Moves the pointer held in _Where by _Off cFrameRange elements.
	/// </summary>
	internal unsafe static void FrameRangePtrOffset(Block8_05* _Where, long _Off)
	{
		*(cFrameRange**)_Where = *(cFrameRange**)_Where + _Off;
	}

	internal unsafe static random_access_iterator_tag* RandomAccessIteratorAdvanceSamplePtr(random_access_iterator_tag* self, ChannelSequence** pointer)
	{
		return self;
	}

	/// <summary>
	/// Same in-place move as SamplePointerAdvance; tag is not read.
	/// </summary>
	internal unsafe static void SamplePointerOffsetTagged(ChannelSequence** _Where, long _Off, random_access_iterator_tag tag)
	{
		*(ChannelSequence**)_Where = *(ChannelSequence**)_Where + _Off;
	}

	/// <summary>
	/// Copies between two mutable sample iterators passed by value, with a nonscalar tag, and
	/// returns the Impl's result.
	/// </summary>
	internal unsafe static ChannelSequence* SampleCopyRangeAlt(Block8_19 _First, Block8_19 _Last, ChannelSequence* _Dest, SampleAllocator* _Al)
	{
		_Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = new _Nonscalar_ptr_iterator_tag();
		return SampleCopyRangeAltImpl(_First, _Last, _Dest, _Al, nonscalar_ptr_iterator_tag);
	}

	internal unsafe static random_access_iterator_tag* RandomAccessIteratorAdvanceSamplePtrAlt(random_access_iterator_tag* self, ChannelSequence** pointer)
	{
		return self;
	}

	/// <summary>
	/// Ignores tag and passes null for both trailing arguments of SampleRotateImpl.
	/// </summary>
	internal unsafe static void SampleRotate(ChannelSequence* _First, ChannelSequence* _Mid, ChannelSequence* _Last, random_access_iterator_tag tag)
	{
		SampleRotateImpl(_First, _Mid, _Last, null, null);
	}

	internal unsafe static void SamplePointerOffset(ChannelSequence** _Where, long _Off)
	{
		*(ChannelSequence**)_Where = *(ChannelSequence**)_Where + _Off;
	}

	internal unsafe static random_access_iterator_tag* RandomAccessIteratorAdvanceKeyframePtr(random_access_iterator_tag* self, ChannelBuffer** pointer)
	{
		return self;
	}

	internal unsafe static void KeyframePointerOffsetTagged(ChannelBuffer** _Where, long _Off, random_access_iterator_tag tag)
	{
		*(ChannelBuffer**)_Where = *(ChannelBuffer**)_Where + _Off;
	}

	/// <summary>
	/// Keyframe counterpart of SampleCopyRangeAlt.
	/// </summary>
	internal unsafe static ChannelBuffer* KeyframeCopyRangeAlt(Block8_20 _First, Block8_20 _Last, ChannelBuffer* _Dest, KeyframeAllocator* _Al)
	{
		_Nonscalar_ptr_iterator_tag nonscalar_ptr_iterator_tag = new _Nonscalar_ptr_iterator_tag();
		return KeyframeCopyRangeAltImpl(_First, _Last, _Dest, _Al, nonscalar_ptr_iterator_tag);
	}

	internal unsafe static random_access_iterator_tag* RandomAccessIteratorAdvanceKeyframePtrAlt(random_access_iterator_tag* self, ChannelBuffer** pointer)
	{
		return self;
	}

	/// <summary>
	/// Ignores tag and calls KeyframeRotateImpl with two null trailing arguments.
	/// </summary>
	internal unsafe static void KeyframeRotate(ChannelBuffer* _First, ChannelBuffer* _Mid, ChannelBuffer* _Last, random_access_iterator_tag tag)
	{
		KeyframeRotateImpl(_First, _Mid, _Last, null, null);
	}

	internal unsafe static void KeyframePointerOffset(ChannelBuffer** _Where, long _Off)
	{
		*(ChannelBuffer**)_Where = *(ChannelBuffer**)_Where + _Off;
	}

	internal unsafe static int* IntSourcePointer(int* _Src)
	{
		return _Src;
	}

	internal unsafe static int* IntNullPointer(int* pointer)
	{
		return null;
	}

	internal unsafe static void UIntAllocatorDeallocateAlt(NativeBlockC* self, uint* _Ptr)
	{
	}

	/// <summary>
	/// Returns the stored cFrameRange pointer.
	/// </summary>
	internal unsafe static cFrameRange* FrameRangePtrDereference(Block8_05* self)
	{
		return *(cFrameRange**)self;
	}

	/// <summary>
	/// Subtracts a const iterator from a mutable one. Both hold ChannelSequence pointers, so the
	/// result counts elements, negative when self is behind.
	/// </summary>
	internal unsafe static long SampleIteratorDistance(Block8_19* self, SampleConstIterator* _Right)
	{
		return *(ChannelSequence**)self - *(ChannelSequence**)_Right;
	}

	/// <summary>
	/// Keyframe version of the mixed mutable and const distance.
	/// </summary>
	internal unsafe static long KeyframeIteratorDistance(Block8_20* self, KeyframeConstIterator* _Right)
	{
		return *(ChannelBuffer**)self - *(ChannelBuffer**)_Right;
	}

	internal unsafe static long* FrameRangeNullPointerAlt(cFrameRange* pointer)
	{
		return null;
	}

	/// <summary>
	/// Moves the stored cFrameRange pointer by _Off elements in place; tag is not read.
	/// </summary>
	internal unsafe static void FrameRangePtrOffsetTagged(Block8_05* _Where, long _Off, random_access_iterator_tag tag)
	{
		*(cFrameRange**)_Where = *(cFrameRange**)_Where + _Off;
	}

	internal unsafe static _Nonscalar_ptr_iterator_tag SampleIteratorTagAlt(Block8_19* iterator, ChannelSequence** pointer)
	{
		_Nonscalar_ptr_iterator_tag result = default(_Nonscalar_ptr_iterator_tag);
		return result;
	}

	internal unsafe static long* SampleNullPointer(ChannelSequence* pointer)
	{
		return null;
	}

	internal unsafe static void SamplePointerOffsetTaggedAlt(ChannelSequence** _Where, long _Off, random_access_iterator_tag tag)
	{
		*(ChannelSequence**)_Where = *(ChannelSequence**)_Where + _Off;
	}

	internal unsafe static _Nonscalar_ptr_iterator_tag KeyframeIteratorTagAlt(Block8_20* iterator, ChannelBuffer** pointer)
	{
		_Nonscalar_ptr_iterator_tag result = default(_Nonscalar_ptr_iterator_tag);
		return result;
	}

	internal unsafe static long* KeyframeNullPointer(ChannelBuffer* pointer)
	{
		return null;
	}

	internal unsafe static void KeyframePointerOffsetTaggedAlt(ChannelBuffer** _Where, long _Off, random_access_iterator_tag tag)
	{
		*(ChannelBuffer**)_Where = *(ChannelBuffer**)_Where + _Off;
	}

	internal unsafe static void UIntDeallocate(uint* _Ptr)
	{
	}

	/// <summary>
	/// Element count from _Right to self; both slots hold cFrameRange pointers.
	/// </summary>
	internal unsafe static long FrameRangePtrDistance(Block8_05* self, FrameRangeIterator* _Right)
	{
		return *(cFrameRange**)self - *(cFrameRange**)_Right;
	}

	internal unsafe static long FrameRangeIteratorDistance(FrameRangeIterator* self, FrameRangeIterator* _Right)
	{
		return *(cFrameRange**)self - *(cFrameRange**)_Right;
	}

	internal unsafe static cFrameRange* FrameRangePointerIdentityThird(cFrameRange* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ChannelSequence* SamplePointerIdentityThird(ChannelSequence* _Arg)
	{
		return _Arg;
	}

	internal unsafe static ChannelBuffer* KeyframePointerIdentityThird(ChannelBuffer* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Reads the leading double of each cTime and stores the difference in result. Both operands
	/// are read before the write, so result may alias self or rhs. For example, 5.0 - 1.5 stores
	/// 3.5.
	/// </summary>
	internal unsafe static cTime* TimeSubtract(cTime* self, cTime* result, cTime* rhs)
	{
		*(double*)result = *(double*)self - *(double*)rhs;
		return result;
	}

	/// <summary>
	/// Plain double division. An rhs of zero yields infinity or NaN under IEEE rules rather than
	/// throwing.
	/// </summary>
	internal unsafe static cTime* TimeDivide(cTime* self, cTime* result, cTime* rhs)
	{
		*(double*)result = *(double*)self / *(double*)rhs;
		return result;
	}

	/// <summary>
	/// Weights left by 1 - t and right by t, narrowing each weight to float before the multiply.
	/// With t = 0.25, left 2 and right 6: 0.75 * 2 + 0.25 * 6 = 3. t = 0 returns left and t = 1
	/// returns right; values outside 0 to 1 extrapolate.
	/// </summary>
	internal unsafe static float FloatChannelLerp(FloatChannel* self, float* left, float* right, double t)
	{
		return (float)((float)(1.0 - t) * (double)(*left) + (float)t * (double)(*right));
	}

	/// <summary>
	/// Always returns 1 for a float channel.
	/// </summary>
	internal unsafe static uint FloatChannelCount(FloatChannel* self)
	{
		return 1u;
	}

	internal unsafe static void FloatChannelReset(FloatChannel* self)
	{
		// Treats self as a ChannelImpl* and resets it through ChannelImplReset.
		ChannelImplReset((ChannelImpl*)self);
	}

	internal unsafe static void ChannelHostAddObserver(ChannelHost* self, IChannelObserver* observer)
	{
	}

	internal unsafe static void ChannelHostRemoveObserver(ChannelHost* self, IChannelObserver* observer)
	{
	}

	/// <summary>
	/// Returns 0 and does not read range or onOff.
	/// </summary>
	internal unsafe static uint ChannelImplSetRange(ChannelImpl* self, cFrameRange* range, [MarshalAs(UnmanagedType.U1)] bool onOff)
	{
		return 0u;
	}

	/// <summary>
	/// Nulls the block's first slot.
	/// </summary>
	internal unsafe static SampleBlock* SampleBlockInit(SampleBlock* self)
	{
		*(long**)self = null;
		return self;
	}

	/// <summary>
	/// Reads the first slot as a ChannelNode pointer.
	/// </summary>
	internal unsafe static ChannelNode* SampleBlockBegin(SampleBlock* self)
	{
		return *(ChannelNode**)self;
	}

	/// <summary>
	/// Advances through a long*, so each step is 8 bytes, matching the 8-byte stride used by
	/// SampleVectorAt.
	/// </summary>
	internal unsafe static SampleBlock* SampleBlockIncrement(SampleBlock* self)
	{
		*(long**)self = *(long**)self + 1;
		return self;
	}

	/// <summary>
	/// Copies the vector's first field into result as a long pointer and returns result.
	/// </summary>
	internal unsafe static Block8_48* UIntVectorBeginAlias(UIntVectorBase* self, Block8_48* result)
	{
		*(long**)result = *(long**)self;
		return result;
	}

	internal unsafe static void SampleBlockBaseReset(SampleBlockBase* self)
	{
	}

	/// <summary>
	/// Copies the sample vector's start pointer into the caller's block slot.
	/// </summary>
	internal unsafe static SampleBlock* SampleVectorBeginBlock(SampleVectorBase* self, SampleBlock* result)
	{
		*(long**)result = *(long**)self;
		return result;
	}

	/// <summary>
	/// Adds _Pos * 8 bytes to the start address held in self. Position 3 from base B gives B + 24.
	/// There is no bounds check.
	/// </summary>
	internal unsafe static ChannelNode* SampleVectorAt(SampleVectorBase* self, ulong _Pos)
	{
		return (ChannelNode*)((long)(_Pos * 8uL) + *(long*)self);
	}

	/// <summary>
	/// Returns the start address; SampleVectorDataAlt below returns the same value.
	/// </summary>
	internal unsafe static ChannelNode* SampleVectorData(SampleVectorBase* self)
	{
		return *(ChannelNode**)self;
	}

	internal unsafe static ChannelNode* SampleVectorDataAlt(SampleVectorBase* self)
	{
		return *(ChannelNode**)self;
	}

	internal unsafe static void SampleVectorDestroyPtrRange(SampleVectorBase* self, ChannelNode* first, ChannelNode* last)
	{
	}

	internal unsafe static ChannelNode* SamplePtrBegin(SampleBlock* self)
	{
		return *(ChannelNode**)self;
	}

	/// <summary>
	/// Moves back one 8-byte slot.
	/// </summary>
	internal unsafe static SampleBlock* SampleBlockDecrement(SampleBlock* self)
	{
		*(long**)self = *(long**)self - 1;
		return self;
	}

	/// <summary>
	/// Subtraction on long* divides by 8, so the result counts 8-byte slots between the two blocks.
	/// </summary>
	internal unsafe static long SampleBlockDistance(SampleBlock* self, SampleBlock* _Right)
	{
		return *(long**)self - *(long**)_Right;
	}

	/// <summary>
	/// Nulls the keyframe block slot.
	/// </summary>
	internal unsafe static Block8_21* KeyframeBlockInit(Block8_21* self)
	{
		*(long**)self = null;
		return self;
	}

	internal unsafe static ChannelNode* KeyframePtrBegin(Block8_21* self)
	{
		return *(ChannelNode**)self;
	}

	/// <summary>
	/// Steps one 8-byte slot forward, like SampleBlockIncrement.
	/// </summary>
	internal unsafe static Block8_21* KeyframeBlockIncrement(Block8_21* self)
	{
		*(long**)self = *(long**)self + 1;
		return self;
	}

	/// <summary>
	/// Returns the constant 16 without reading self.
	/// </summary>
	internal unsafe static uint ChannelTraitsSize(ChannelTraits* self)
	{
		return 16u;
	}

	/// <summary>
	/// Copies an 8-byte value from self into result as a long rather than as a typed pointer.
	/// </summary>
	internal unsafe static Block8_10* ValueVectorBeginIterator(SizeTraitsJz* self, Block8_10* result)
	{
		*(long*)result = *(long*)self;
		return result;
	}

	/// <summary>
	/// Same 8-byte copy into a different result type.
	/// </summary>
	internal unsafe static Block8_11* ValueVectorBeginPtr(SizeTraitsKa* self, Block8_11* result)
	{
		*(long*)result = *(long*)self;
		return result;
	}

	/// <summary>
	/// Returns self unchanged.
	/// </summary>
	internal unsafe static NativeCopyStub24* ValueRangeIdentity(NativeCopyStub24* self)
	{
		return self;
	}

	/// <summary>
	/// Returns the allocator pointer it is given.
	/// </summary>
	internal unsafe static NativeBlockA* AllocatorSelf(NativeBlockA* self)
	{
		return self;
	}
}
