// Stand-in for the C++ library helpers and globals of Motive's core that NMotive's Module1 pieces name
// but that no job of this project reaches (container copies, inserts, rotations and their globals).
// They are declared in their plainest form: the math helpers compute, the others throw.
using System;
using Core;
using MoCapCore;
using NativeCppStubs;
using SkeletonSolver;

namespace MotiveCore
{
    public unsafe partial class NativeModule
    {
        public static LockItem* globalLockItem;
        public static bool aiq, ekv, elv, emn;
        public static int* aiz;
        public static int* ekw;
        public static int* elw;
        public static int* emp;
        public static cAppCore* appCoreInstance;

        static NotSupportedException Missing() => new NotSupportedException("Not part of the stand-in for Motive's core.");

        public static float sinf(float x) => MathF.Sin(x);
        public static float atan2f(float y, float x) => MathF.Atan2(y, x);

        public static void* memmove(void* dest, void* src, ulong count)
        {
            Buffer.MemoryCopy(src, dest, count, count);
            return dest;
        }

        public static void jan(uint* first, uint* last) => new Span<uint>(first, (int)(last - first)).Sort();
        public static void jao(uint* first, uint* last, long unused) => jan(first, last);

        /// <summary>
        /// In the MSVC runtime this copies one exception_ptr into another; here it always throws
        /// NotSupportedException instead.
        /// </summary>
        public static void __ExceptionPtrCopy(void* dest, void* src) => throw Missing();
        public static void DisposeException(NativeCppStubs.exception* e) => throw Missing();
        public static void ReleaseLocaleFacet(locale.facet* facet) => throw Missing();
        public static void ResetAtomicLong(cAtomicLong* value) => throw Missing();
        public static cAppCore* GetAppCore(cAppCore* core) => throw Missing();
        public static PtrTagSelector* gci(PtrTagSelector* a, PtrTagSelector* right, ulong start, ulong count) => throw Missing();

        public static void BitVectorInsertFill(BitVector* self, IteratorBase where, ulong count, bool val) => throw Missing();
        public static void IteratorBaseAdvance(IteratorBase* self, long offset) => throw Missing();
        public static void VectorIteratorFillRange(VectorIteratorBase first, VectorIteratorBase last, bool* val) => throw Missing();
        public static VectorIteratorBase* VectorIteratorCopyRange(VectorIteratorBase* self, VectorIteratorBase first, VectorIteratorBase last, VectorIteratorBase dest, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static uint* UIntCopyRangeImpl(Block8_04 first, Block8_04 last, uint* dest, NativeBlockC* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();

        public static void ChannelImplReset(ChannelImpl* self) => throw Missing();
        public static void jct(ChannelBase* channel) => throw Missing();
        public static void jgb(VectorChannelBase* channel) => throw Missing();
        public static void jeg(QuaternionValue* result, QuaternionValue* left, QuaternionValue* right, float t) => throw Missing();

        public static cFrameRange* FrameRangeCopyRangeImpl(cFrameRange* first, cFrameRange* last, cFrameRange* dest, NativeCopyStub03* al, void* unused, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static void FrameRangeRotateImpl(cFrameRange* first, cFrameRange* mid, cFrameRange* last, void* diff, void* value) => throw Missing();
        public static void FrameRangeVectorInsertImpl(FrameRangeVector* self, Block8_05* result, FrameRangeIterator where, cFrameRange* val) => throw Missing();
        public static void FrameRangeVectorInsertCountImpl(FrameRangeVector* self, Block8_05* result, FrameRangeIterator where, cFrameRange* val) => throw Missing();
        public static void FrameRangeVectorPushBackImpl(FrameRangeVector* self, cFrameRange* val) => throw Missing();
        public static cFrameRange* izh(cFrameRange* first, cFrameRange* last, cFrameRange* dest, NativeCopyStub03* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();

        public static bool KeyframeEqual(ChannelBuffer* self, ChannelBuffer* rhs) => throw Missing();
        public static ChannelBuffer* KeyframeCopyRangeImpl(KeyframeConstIterator first, KeyframeConstIterator last, ChannelBuffer* dest, KeyframeAllocator* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static ChannelBuffer* KeyframeCopyRangeAltImpl(Block8_20 first, Block8_20 last, ChannelBuffer* dest, KeyframeAllocator* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static void KeyframeRotateImpl(ChannelBuffer* first, ChannelBuffer* mid, ChannelBuffer* last, void* diff, void* value) => throw Missing();
        public static void KeyframeUninitializedFillNImpl(ChannelBuffer* first, ulong count, ChannelBuffer* val, KeyframeAllocator* al, void* unused, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static void KeyframeVectorInsertRangeImpl(KeyframeVector* self, KeyframeConstIterator where, Block8_20 first, Block8_20 last, forward_iterator_tag tag) => throw Missing();
        public static void jik(KeyframeVector* a, KeyframeVector* right) => throw Missing();
        public static void jiy(KeyframeVector* a, KeyframeConstIterator first, KeyframeConstIterator last, input_iterator_tag tag) => throw Missing();
        public static void jjb(KeyframeVector* a, KeyframeConstIterator where, KeyframeConstIterator first, KeyframeConstIterator last, forward_iterator_tag tag) => throw Missing();

        public static ChannelSequence* SampleCopyRangeImpl(SampleConstIterator first, SampleConstIterator last, ChannelSequence* dest, SampleAllocator* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static ChannelSequence* SampleCopyRangeAltImpl(Block8_19 first, Block8_19 last, ChannelSequence* dest, SampleAllocator* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static void SampleRotateImpl(ChannelSequence* first, ChannelSequence* mid, ChannelSequence* last, void* diff, void* value) => throw Missing();
        public static void SampleUninitializedFillNImpl(ChannelSequence* first, ulong count, ChannelSequence* val, SampleAllocator* al, void* unused, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static void SampleVectorInsertRangeImpl(SampleVector* self, SampleConstIterator where, Block8_19 first, Block8_19 last, forward_iterator_tag tag) => throw Missing();
        public static void jez(SampleVector* a, SampleVector* right) => throw Missing();
        public static void jfn(SampleVector* a, SampleConstIterator first, SampleConstIterator last, input_iterator_tag tag) => throw Missing();
        public static void jfq(SampleVector* a, SampleConstIterator where, SampleConstIterator first, SampleConstIterator last, forward_iterator_tag tag) => throw Missing();
        public static void ivh(SampleVectorBase* a, SampleVectorBase* right) => throw Missing();
        public static void ixn(SampleVectorBase* a, SampleBlock where, Block8_21 first, Block8_21 last, forward_iterator_tag tag) => throw Missing();
        public static void ixp(SampleVectorBase* a, SampleBlock first, SampleBlock last, input_iterator_tag tag) => throw Missing();
        public static void jav(SampleVectorBase* a, SampleBlock where, SampleBlock first, SampleBlock last, forward_iterator_tag tag) => throw Missing();

        public static void isi(SizeTraitsKa* a, IChannelObserver** val) => throw Missing();
        public static void ixw(SizeTraitsKa* a, Block8_11* i, BitVectorBase where, IChannelObserver** val) => throw Missing();
        public static void iyi(VectorIteratorBase* a, VectorIteratorBase first, VectorIteratorBase last, VectorIteratorBase dest, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static void iym(ChannelNode* first, ulong count, ChannelNode* val, sy* al, long unused, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static ChannelNode* izw(SampleBlock first, SampleBlock last, ChannelNode* dest, sy* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static ChannelNode* jbn(Block8_21 first, Block8_21 last, ChannelNode* dest, sy* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static ut* izy(ut* first, ut* last, ut* dest, NativeBlockG* al, long unused, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static void jbp(ChannelNode* first, ChannelNode* mid, ChannelNode* last, long diff, long value) => throw Missing();
        public static void jbu(IChannelObserver** first, IChannelObserver** mid, IChannelObserver** last, long diff, long value) => throw Missing();

        public static cFrameRange* UninitCopyFrameRangesTagged(FrameRangeIterator first, FrameRangeIterator last, cFrameRange* dest, NativeCopyStub03* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static cINode** UninitCopyINodesTagged(CompareHelper first, CompareHelper last, cINode** dest, NativeCopyStub05* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static cINode** UninitCopyINodeItersTagged(INodeIter first, INodeIter last, cINode** dest, NativeCopyStub07* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static cINodeObserver** UninitCopyINodeObserversTagged(INodeObserverIter first, INodeObserverIter last, cINodeObserver** dest, NativeCopyStub08* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static cTrackableEngine** UninitCopyTrackableEnginesTagged(TrackableEngineIter first, TrackableEngineIter last, cTrackableEngine** dest, NativeCopyStub09* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static cIRigidBodySolverObserver** UninitCopyRigidBodySolverObserversTagged(RigidBodySolverObserverIter first, RigidBodySolverObserverIter last, cIRigidBodySolverObserver** dest, NativeCopyStub10* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static CSkeletonSolver** UninitCopySkeletonSolversTagged(SkeletonSolverIter first, SkeletonSolverIter last, CSkeletonSolver** dest, NativeCopyStub11* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static cISkeletonSolverObserver** UninitCopySkeletonSolverObserversTagged(SkeletonSolverObserverIter first, SkeletonSolverObserverIter last, cISkeletonSolverObserver** dest, NativeCopyStub12* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static TimeManager** UninitCopyTimeManagersTagged(TimeManagerIter first, TimeManagerIter last, TimeManager** dest, NativeCopyStub13* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static ITimeManagerObserver** UninitCopyTimeManagerObserversTagged(TimeManagerObserverIter first, TimeManagerObserverIter last, ITimeManagerObserver** dest, NativeCopyStub14* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static cNodeWarehouse** UninitCopyNodeWarehousesTagged(NodeWarehouseIter first, NodeWarehouseIter last, cNodeWarehouse** dest, NativeCopyStub15* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static cINodeWarehouseObserver** UninitCopyNodeWarehouseObserversTagged(NodeWarehouseObserverIter first, NodeWarehouseObserverIter last, cINodeWarehouseObserver** dest, NativeCopyStub16* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static cTake** UninitCopyTakesTagged(TakeIter first, TakeIter last, cTake** dest, NativeCopyStub17* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static cITakeObserver** UninitCopyTakeObserversTagged(TakeObserverIter first, TakeObserverIter last, cITakeObserver** dest, NativeCopyStub18* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static Session** UninitCopySessionsTagged(SessionIter first, SessionIter last, Session** dest, NativeCopyStub19* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static ISessionObserver** UninitCopySessionObserversTagged(SessionObserverIter first, SessionObserverIter last, ISessionObserver** dest, NativeCopyStub20* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static TakeManager** UninitCopyTakeManagersTagged(TakeManagerIter first, TakeManagerIter last, TakeManager** dest, NativeCopyStub21* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static ITakeManagerObserver** UninitCopyTakeManagerObserversTagged(TakeManagerObserverIter first, TakeManagerObserverIter last, ITakeManagerObserver** dest, NativeCopyStub22* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static IChannel** UninitCopyChannelsTagged(ChannelIter first, ChannelIter last, IChannel** dest, NativeCopyStub23* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static IChannelObserver** UninitCopyChannelObserversTagged(BitVectorBase first, BitVectorBase last, IChannelObserver** dest, NativeCopyStub24* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static Motive.cProject** UninitCopyProjectsTagged(ProjectIter first, ProjectIter last, Motive.cProject** dest, NativeCopyStub25* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
        public static Motive.cIProjectObserver** UninitCopyProjectObserversTagged(ProjectObserverIter first, ProjectObserverIter last, Motive.cIProjectObserver** dest, NativeCopyStub26* al, _Nonscalar_ptr_iterator_tag tag) => throw Missing();
    }
}
