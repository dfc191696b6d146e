// Stand-in for the types of Motive's native core that NMotive wraps (namespaces MoCapCore, Core, Motive,
// SkeletonSolver and the C++ library helpers of NativeCppStubs). Types that a job reaches hold the
// stand-in's data; the others are names only.
using System;

namespace Core
{
    public struct cFrameRange { public int start; public int end; }
    public struct cFrameRangeSet { internal IntPtr ranges; }
    public struct cUID { public long high; public long low; }
    public struct QuaternionValue { }
    public struct cAtomicLong { }
    public struct cINode { }
    public enum eUnits { Units_Millimeters, Units_Centimeters, Units_Meters }
    public struct cINodeObserver { }
    public struct cTime { }
    public struct hm { }
}

namespace MoCapCore
{
    public struct cTake { internal IntPtr frames; }
    public struct cIDataStreamWarehouse { }
    public struct IChannel
    {
        public enum ChannelType { Unknown = 0, TranslationChannel = 1, RotationChannel = 2, ScaleChannel = 4, SizeChannel = 8 }
        public enum InterpolationType { Constant, Linear, Hermite, PatternBased, ModelBased }
    }
    public struct cIDataStream
    {
        internal IntPtr stream;
        public enum eStreamOpenMode { ReadOnly, WriteOnly, ReadWrite, Append }
    }
    public class FileHelpers
    {
        public enum eFileResult
        {
            FileResult_OK, FileResult_CannotOpenFile, FileResult_IncompleteFile, FileResult_BadFormat, FileResult_NotCompatible,
            FileResult_NoData, FileResult_OutOfMemory, FileResult_AlreadyLoaded, FileResult_NotLicensed
        }
    }
    public struct ChannelBase { }
    public static class FrameConstants { public const int Invalid = int.MinValue + 1, NegativeInfinity = int.MinValue, PositiveInfinity = int.MaxValue; }
    public struct ChannelBuffer { }
    public struct ChannelNode { }
    public struct ChannelSequence { }
    public struct FloatChannel { }
    public struct IChannelObserver { }
    public struct ISessionObserver { }
    public struct ITakeManagerObserver { }
    public struct ITimeManagerObserver { }
    public struct QuaternionChannel { }
    public struct Session { }
    public struct TakeManager { }
    public struct TimeManager { }
    public struct Vector3fChannel { }
    public struct VectorChannelBase { }
    public struct cIExporter { }
    public struct cINodeWarehouseObserver { }
    public struct cITakeObserver { }
    public struct cNodeWarehouse { }
}

namespace Motive
{
    public struct cIProjectObserver { }
    public struct cProject { }
    public struct cTrajectorizer { }
}

namespace SkeletonSolver
{
    public struct CSkeleton { }
    public struct CSkeletonSolver { }
    public struct cISkeletonSolverObserver { }
}

namespace NativeCppStubs
{
    public struct BitVector { }
    public struct BitVectorBase { }
    public struct Block32_01 { }
    public struct Block32_02 { }
    public struct Block32_03 { }
    public struct Block32_04 { }
    public struct Block32_06 { }
    public struct Block32_07 { }
    public struct Block32_11 { }
    public struct Block32_12 { }
    public struct Block32_13 { }
    public struct Block32_20 { }
    public struct Block32_21 { }
    public struct Block32_22 { }
    public struct Block32_24 { }
    public struct Block32_27 { }
    public struct Block32_29 { }
    public struct Block32_32 { }
    public struct Block32_33 { }
    public struct Block32_34 { }
    public struct Block32_35 { }
    public struct Block32_36 { }
    public struct Block32_37 { }
    public struct Block32_38 { }
    public struct Block32_40 { }
    public struct Block8_01 { }
    public struct Block8_02 { }
    public struct Block8_03 { }
    public struct Block8_04 { }
    public struct Block8_05 { }
    public struct Block8_10 { }
    public struct Block8_11 { }
    public struct Block8_19 { }
    public struct Block8_20 { }
    public struct Block8_21 { }
    public struct Block8_38 { }
    public struct Block8_45 { }
    public struct Block8_47 { }
    public struct Block8_48 { }
    public struct ChannelHost { }
    public struct ChannelImpl { }
    public struct ChannelIter { }
    public struct ChannelTraits { }
    public struct CompareHelper { }
    public struct FrameRangeIterator { }
    public struct FrameRangeVector { }
    public struct INodeIter { }
    public struct INodeObserverIter { }
    public struct IntVectorBase { }
    public struct IteratorBase { }
    public struct KeyframeAllocator { }
    public struct KeyframeConstIterator { }
    public struct KeyframeTraits { }
    public struct KeyframeVector { }
    public struct NativeBlockA { }
    public struct NativeBlockC { }
    public struct NativeBlockE { }
    public struct NativeBlockG { }
    public struct NativeBlockN { }
    public struct NativeBlockS { }
    public struct NativeCopyStub01 { }
    public struct NativeCopyStub02 { }
    public struct NativeCopyStub03 { }
    public struct NativeCopyStub04 { }
    public struct NativeCopyStub05 { }
    public struct NativeCopyStub06 { }
    public struct NativeCopyStub07 { }
    public struct NativeCopyStub08 { }
    public struct NativeCopyStub09 { }
    public struct NativeCopyStub10 { }
    public struct NativeCopyStub11 { }
    public struct NativeCopyStub12 { }
    public struct NativeCopyStub13 { }
    public struct NativeCopyStub14 { }
    public struct NativeCopyStub15 { }
    public struct NativeCopyStub16 { }
    public struct NativeCopyStub17 { }
    public struct NativeCopyStub18 { }
    public struct NativeCopyStub19 { }
    public struct NativeCopyStub20 { }
    public struct NativeCopyStub21 { }
    public struct NativeCopyStub22 { }
    public struct NativeCopyStub23 { }
    public struct NativeCopyStub24 { }
    public struct NativeCopyStub25 { }
    public struct NativeCopyStub26 { }
    public struct NodeValueSource { }
    public struct NodeWarehouseIter { }
    public struct NodeWarehouseObserverIter { }
    public struct ProjectIter { }
    public struct ProjectObserverIter { }
    public struct PtrTagSelector { }
    public struct RangeAllocator { }
    public struct RigidBodySolverObserverIter { }
    public struct SampleAllocator { }
    public struct SampleBlock { }
    public struct SampleBlockBase { }
    public struct SampleConstIterator { }
    public struct SampleTraits { }
    public struct SampleVector { }
    public struct SampleVectorBase { }
    public struct SessionIter { }
    public struct SessionObserverIter { }
    public struct SizeTraitsJe { }
    public struct SizeTraitsJf { }
    public struct SizeTraitsJg { }
    public struct SizeTraitsJh { }
    public struct SizeTraitsJi { }
    public struct SizeTraitsJj { }
    public struct SizeTraitsJm { }
    public struct SizeTraitsJn { }
    public struct SizeTraitsJp { }
    public struct SizeTraitsJq { }
    public struct SizeTraitsJs { }
    public struct SizeTraitsJt { }
    public struct SizeTraitsJu { }
    public struct SizeTraitsJv { }
    public struct SizeTraitsJw { }
    public struct SizeTraitsJx { }
    public struct SizeTraitsJz { }
    public struct SizeTraitsKa { }
    public struct SizeTraitsKb { }
    public struct SizeTraitsKc { }
    public struct SkeletonSolverIter { }
    public struct SkeletonSolverObserverIter { }
    public struct TakeIter { }
    public struct TakeManagerIter { }
    public struct TakeManagerObserverIter { }
    public struct TakeObserverIter { }
    public struct TimeManagerIter { }
    public struct TimeManagerObserverIter { }
    public struct TrackableEngineIter { }
    public struct UIntVectorAlias { }
    public struct UIntVectorBase { }
    public struct UIntVectorIterator { }
    public struct VectorIteratorBase { }
    public struct _Container_base0 { }
    public struct _Container_base12 { }
    public struct _Exception_ptr { }
    public struct _Int_iterator_tag { }
    public struct _Iterator_base0 { }
    public struct _Iterator_base12 { }
    public struct _Nonscalar_ptr_iterator_tag { }
    public struct _Scalar_ptr_iterator_tag { }
    public struct cAppCore { }
    public struct cIRigidBodySolverObserver { }
    public struct cTrackableEngine { }
    public struct es { }
    /// <summary>
    /// In the C++ standard library exception is the base of logic_error, runtime_error and their
    /// kin, with out_of_range deriving from logic_error, system_error from runtime_error, and
    /// ios_base::failure from system_error; in this stub all of these are unrelated empty structs
    /// with no conversions between them and no message.
    /// </summary>
    public struct exception { }
    public struct forward_iterator_tag { }
    public struct input_iterator_tag { }
    public struct ios_base { public struct failure { } }
    public struct ja { }
    public struct jd { }
    public struct jo { }
    public struct locale { public struct facet { } }
    public struct logic_error { }
    public struct out_of_range { }
    /// <summary>
    /// In the C++ standard library random_access_iterator_tag derives through
    /// bidirectional_iterator_tag from forward_iterator_tag and input_iterator_tag; this stub
    /// converts only to forward_iterator_tag, gives no conversion to input_iterator_tag, and has no
    /// bidirectional tag.
    /// </summary>
    public struct random_access_iterator_tag { public static implicit operator forward_iterator_tag(random_access_iterator_tag tag) => default; }
    public struct runtime_error { }
    public struct sy { }
    public struct system_error { }
    public struct us { }
    public struct ut { }
    public struct vk { }
    public struct vp { }
}

public struct cCameraLibraryStartupSettings
{
    public bool startupFlag;
    public eUSBDevices usbDevices;
    public enum eUSBDevices { EUSBDevices_None, EUSBDevices_All }
}
public struct cLicenseManager { }
public struct LockItem { internal int taken; }
