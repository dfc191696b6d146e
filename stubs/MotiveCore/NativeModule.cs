// Stand-in for the native functions and globals of Motive's core that NMotive's Module1 calls. NMotive's
// Module1 derives from this class, so they are reached as Module1.Name. Takes, frame range sets, data
// streams, run mode settings and locks do their work on the stand-in's own data; the licence answer is
// always "not licensed". Takes are read from the stand-in's own plain text format: one frame a line,
// its values separated by commas or spaces. Helpers are named as NMotive calls them and do what the
// calling member means.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using Core;
using MoCapCore;
using Motive;

namespace MotiveCore
{
    public unsafe partial class NativeModule
    {
        public static cCameraLibraryStartupSettings* elp;
        public static LockItem* ekq;
        public static LockItem* ekt;
        public static cLicenseManager* elq;
        public static LockItem* appCoreLock;
        static cIDataStreamWarehouse* sWarehouse;

        public static void* @new(ulong size) => NativeMemory.AllocZeroed((nuint)size);

        public static void delete(void* p) => NativeMemory.Free(p);

        static T Target<T>(IntPtr handle) => (T)GCHandle.FromIntPtr(handle).Target;

        static void FreeHandle(ref IntPtr handle)
        {
            if (handle != IntPtr.Zero)
                GCHandle.FromIntPtr(handle).Free();
            handle = IntPtr.Zero;
        }

        // Locks and run mode settings

        public static LockItem* InitLockItem(LockItem* item)
        {
            item->taken = 0;
            return item;
        }

        public static void LockItemEnter(LockItem* item)
        {
            while (Interlocked.CompareExchange(ref item->taken, 1, 0) != 0)
                Thread.Yield();
        }

        public static void LockItemExit(LockItem* item) => Volatile.Write(ref item->taken, 0);

        public static cCameraLibraryStartupSettings* CreateStartupSettings(cCameraLibraryStartupSettings* settings)
        {
            settings->startupFlag = true;
            settings->usbDevices = cCameraLibraryStartupSettings.eUSBDevices.EUSBDevices_None;
            return settings;
        }

        public static void SetStartupFlag(cCameraLibraryStartupSettings* settings, bool flag) => settings->startupFlag = flag;

        public static void SetUsbDevices(cCameraLibraryStartupSettings* settings, cCameraLibraryStartupSettings.eUSBDevices devices) => settings->usbDevices = devices;

        // Licence: this stand-in holds no licence.

        public static cLicenseManager* CreateLicenseManager(cLicenseManager* manager) => manager;

        public static bool HasLicense() => false;

        // Takes

        public static FileHelpers.eFileResult LoadTake(string path, cTake** take)
        {
            *take = null;
            string[] lines;
            try
            {
                lines = File.ReadAllLines(path);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
            {
                return FileHelpers.eFileResult.FileResult_CannotOpenFile;
            }

            List<float[]> frames = new List<float[]>();
            foreach (string line in lines.Where(l => l.Trim().Length > 0))
            {
                string[] fields = line.Split(new[] { ',', ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                float[] values = new float[fields.Length];
                for (int i = 0; i < fields.Length; i++)
                    if (!float.TryParse(fields[i], NumberStyles.Float, CultureInfo.InvariantCulture, out values[i]))
                        return FileHelpers.eFileResult.FileResult_BadFormat;
                frames.Add(values);
            }

            *take = (cTake*)@new((ulong)sizeof(cTake));
            (*take)->frames = GCHandle.ToIntPtr(GCHandle.Alloc(frames));
            return FileHelpers.eFileResult.FileResult_OK;
        }

        public static void ReleaseTake(cTake* take)
        {
            if (take == null)
                return;
            FreeHandle(ref take->frames);
            delete(take);
        }

        static List<float[]> Frames(cTake* take) => Target<List<float[]>>(take->frames);

        public static cFrameRangeSet* CreateTakeRangeSet(cTake* take)
        {
            cFrameRangeSet* set = (cFrameRangeSet*)@new((ulong)sizeof(cFrameRangeSet));
            List<cFrameRange> ranges = new List<cFrameRange>();
            if (Frames(take).Count > 0)
                ranges.Add(new cFrameRange { start = 0, end = Frames(take).Count - 1 });
            set->ranges = GCHandle.ToIntPtr(GCHandle.Alloc(ranges));
            return set;
        }

        /// <summary>
        /// Runs a processor over the frames of the take in the set; returns how many it processed.
        /// </summary>
        public static int ProcessTakeFrames(cTake* take, cFrameRangeSet* set)
        {
            int count = Frames(take).Count;
            return Merged(set).Sum(r => Math.Max(0, Math.Min(r.end, count - 1) - Math.Max(r.start, 0) + 1));
        }

        public static cTrajectorizer* CreateTrajectorizer(cTrajectorizer* trajectorizer) => trajectorizer;

        public static void DestroyTrajectorizer(cTrajectorizer* trajectorizer)
        {
        }

        // Data streams and export

        public static cIDataStreamWarehouse* GetDataStreamWarehouse()
        {
            if (sWarehouse == null)
                sWarehouse = (cIDataStreamWarehouse*)@new((ulong)sizeof(cIDataStreamWarehouse));
            return sWarehouse;
        }

        public static cIDataStream* OpenDataStream(cIDataStreamWarehouse* warehouse, string path, cIDataStream.eStreamOpenMode mode, bool binary)
        {
            FileStream file;
            try
            {
                switch (mode)
                {
                    case cIDataStream.eStreamOpenMode.ReadOnly: file = new FileStream(path, FileMode.Open, FileAccess.Read); break;
                    case cIDataStream.eStreamOpenMode.WriteOnly: file = new FileStream(path, FileMode.Create, FileAccess.Write); break;
                    case cIDataStream.eStreamOpenMode.ReadWrite: file = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite); break;
                    default: file = new FileStream(path, FileMode.Append, FileAccess.Write); break;
                }
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return null;
            }
            cIDataStream* stream = (cIDataStream*)@new((ulong)sizeof(cIDataStream));
            stream->stream = GCHandle.ToIntPtr(GCHandle.Alloc(file));
            return stream;
        }

        public static void CloseDataStream(cIDataStreamWarehouse* warehouse, cIDataStream* stream)
        {
            if (stream->stream != IntPtr.Zero)
                Target<FileStream>(stream->stream).Dispose();
            FreeHandle(ref stream->stream);
        }

        public static void ReleaseDataStream(cIDataStream* stream)
        {
            if (stream == null)
                return;
            CloseDataStream(null, stream);
            delete(stream);
        }

        /// <summary>
        /// Writes the take's frames to the stream in the take format; returns the number of frames
        /// written, or -1 when the stream cannot be written.
        /// </summary>
        public static int ExportTake(cIExporter* exporter, cTake* take, cIDataStream* stream)
        {
            if (stream->stream == IntPtr.Zero || !Target<FileStream>(stream->stream).CanWrite)
                return -1;
            StreamWriter writer = new StreamWriter(Target<FileStream>(stream->stream));
            foreach (float[] frame in Frames(take))
                writer.WriteLine(string.Join(",", frame.Select(v => v.ToString(CultureInfo.InvariantCulture))));
            writer.Flush();
            return Frames(take).Count;
        }

        // Frame ranges: start and end are both included; a range whose start lies after its end is empty.

        public static void SetFrameRangeStart(cFrameRange* range, int start) => range->start = start;

        public static void SetFrameRangeEnd(cFrameRange* range, int end) => range->end = end;

        public static void SetFrameRange(cFrameRange* range, int start, int end)
        {
            range->start = start;
            range->end = end;
        }

        /// <summary>The length of the range in frames.</summary>
        public static int GetFrameRangeLength(cFrameRange* range) => Length(*range);

        static int Length(cFrameRange r) => (int)Math.Clamp((long)r.end - r.start + 1, 0, int.MaxValue);

        /// <summary>The center of the range.</summary>
        public static int GetFrameRangeCenter(cFrameRange* range) => (int)(((long)range->start + range->end) / 2);

        static cFrameRange Intersection(cFrameRange a, cFrameRange b) =>
            new cFrameRange { start = Math.Max(a.start, b.start), end = Math.Min(a.end, b.end) };

        /// <summary>Crops the range to the other one.</summary>
        public static void IntersectFrameRange(cFrameRange* range, cFrameRange* other) => *range = Intersection(*range, *other);

        /// <summary>Moves both ends outwards by the increment (inwards when negative).</summary>
        public static void ExpandFrameRange(cFrameRange* range, int increment)
        {
            range->start -= increment;
            range->end += increment;
        }

        /// <summary>Whether the range contains the other one.</summary>
        public static bool FrameRangeContains(cFrameRange* range, cFrameRange* other) =>
            range->start <= other->start && other->end <= range->end;

        public static bool FrameRangeOverlaps(cFrameRange* range, cFrameRange* other) => Length(Intersection(*range, *other)) > 0;

        /// <summary>Writes the intersection of the two ranges to result.</summary>
        public static cFrameRange* ClampFrameRange(cFrameRange* range, cFrameRange* result, cFrameRange* other)
        {
            *result = Intersection(*range, *other);
            return result;
        }

        // Frame range sets

        static List<cFrameRange> Ranges(cFrameRangeSet* set) => Target<List<cFrameRange>>(set->ranges);

        /// <summary>The ranges ordered, with overlapping and contiguous ones joined and empty ones left out.</summary>
        static List<cFrameRange> Merged(cFrameRangeSet* set)
        {
            List<cFrameRange> merged = new List<cFrameRange>();
            foreach (cFrameRange r in Ranges(set).Where(r => Length(r) > 0).OrderBy(r => r.start))
            {
                if (merged.Count > 0 && (long)r.start <= (long)merged[merged.Count - 1].end + 1)
                    merged[merged.Count - 1] = new cFrameRange { start = merged[merged.Count - 1].start, end = Math.Max(r.end, merged[merged.Count - 1].end) };
                else
                    merged.Add(r);
            }
            return merged;
        }

        static void Replace(cFrameRangeSet* set, List<cFrameRange> ranges)
        {
            Ranges(set).Clear();
            Ranges(set).AddRange(ranges);
        }

        /// <summary>The number of frames in the set's ranges.</summary>
        public static int GetRangeSetCount(cFrameRangeSet* set) => (int)Math.Min(int.MaxValue, Merged(set).Sum(r => (long)Length(r)));

        /// <summary>Adds the range, joined with the ranges it overlaps or touches.</summary>
        public static bool AddFrameRangeToSet(cFrameRangeSet* set, cFrameRange* range)
        {
            if (!AddFrameRangeToSetNoMerge(set, range))
                return false;
            Replace(set, Merged(set));
            return true;
        }

        /// <summary>Adds the range as it is; an empty range is not added.</summary>
        public static bool AddFrameRangeToSetNoMerge(cFrameRangeSet* set, cFrameRange* range)
        {
            if (Length(*range) == 0)
                return false;
            Ranges(set).Add(*range);
            return true;
        }

        /// <summary>Crops the set to the range.</summary>
        public static void IntersectRangeSet(cFrameRangeSet* set, cFrameRange* range) =>
            Replace(set, Ranges(set).Select(r => Intersection(r, *range)).Where(r => Length(r) > 0).ToList());

        public static bool RangeSetIntersects(cFrameRangeSet* set, cFrameRangeSet* other) =>
            Ranges(other).Any(r => RangeSetIntersects(set, &r));

        public static bool RangeSetIntersects(cFrameRangeSet* set, cFrameRange* range)
        {
            cFrameRange other = *range;
            return Ranges(set).Any(r => Length(Intersection(r, other)) > 0);
        }

        /// <summary>Replaces the set with its inverse over all frame indices.</summary>
        public static void InvertRangeSet(cFrameRangeSet* set)
        {
            List<cFrameRange> inverse = new List<cFrameRange>();
            long next = int.MinValue;
            foreach (cFrameRange r in Merged(set))
            {
                if (r.start > next)
                    inverse.Add(new cFrameRange { start = (int)next, end = r.start - 1 });
                next = (long)r.end + 1;
            }
            if (next <= int.MaxValue)
                inverse.Add(new cFrameRange { start = (int)next, end = int.MaxValue });
            Replace(set, inverse);
        }

        /// <summary>Whether every frame of the range is in the set.</summary>
        public static bool RangeSetContains(cFrameRangeSet* set, cFrameRange* range)
        {
            cFrameRange other = *range;
            return Merged(set).Sum(r => (long)Length(Intersection(r, other))) == Length(other);
        }

        /// <summary>Joins the ranges that overlap or touch.</summary>
        public static void ConsolidateRangeSet(cFrameRangeSet* set) => Replace(set, Merged(set));

        public static void SetRangeAt(cFrameRangeSet* set, int which, cFrameRange* range) => Ranges(set)[which] = *range;

        /// <summary>Whether the set holds exactly the frames of the range.</summary>
        public static bool RangeSetEquals(cFrameRangeSet* set, cFrameRange* range)
        {
            List<cFrameRange> merged = Merged(set);
            return Length(*range) == 0 ? merged.Count == 0
                : merged.Count == 1 && merged[0].start == range->start && merged[0].end == range->end;
        }

        /// <summary>Whether the two sets hold the same frames.</summary>
        public static bool RangeSetEquals(cFrameRangeSet* set, cFrameRangeSet* other) => Merged(set).SequenceEqual(Merged(other));

        public static void ReleaseRangeSet(cFrameRangeSet* set)
        {
            if (set == null)
                return;
            FreeHandle(ref set->ranges);
            delete(set);
        }

        // UIDs

        public static bool UidGreaterThan(cUID* lhs, cUID* rhs) =>
            lhs->high != rhs->high ? (ulong)lhs->high > (ulong)rhs->high : (ulong)lhs->low > (ulong)rhs->low;
    }
}
