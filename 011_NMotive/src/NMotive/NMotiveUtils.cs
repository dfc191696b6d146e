/*
 * Holds shared static helpers: machine epsilons for double and float, measured once when the class
 * is first used, a lazily checked license flag, and switch tables that turn native enums into
 * their managed counterparts. The two mapping methods throw on values they don't list, while
 * StringForNativeFileResult falls back to a generic message. A caller can therefore turn one
 * native file result into both a FileResult and readable text.
 */
using System;

namespace NMotive
{
    /// <summary>
    /// Provides static types and methods used by various classes.
    /// </summary>
    public sealed partial class NMotiveUtils
    {
        /// <summary>
        /// Cached license state: a negative value means not yet checked, 1 means licensed, and any
        /// other value means not licensed.
        /// </summary>
        static int mLicensed = -1;
        public static double mMachineDoubleEpsilon;
        public static float mMachineSingleEpsilon;

        /// <summary>
        /// Each loop halves from 1.0 until adding the value to 1.0 no longer changes the sum. For
        /// IEEE double this stops at 2^-53: 1.0 + 2^-52 still differs from 1.0, but 1.0 + 2^-53
        /// rounds back to 1.0.
        /// </summary>
        static NMotiveUtils()
        {
            mMachineDoubleEpsilon = 1.0;
            while (mMachineDoubleEpsilon + 1.0 != 1.0)
                mMachineDoubleEpsilon *= 0.5;

            mMachineSingleEpsilon = 1.0f;
            // The cast rounds the sum to single precision before the comparison, so the loop
            // measures float spacing and not that of a wider intermediate; it ends at 2^-24.
            while ((float)(mMachineSingleEpsilon + 1.0f) != 1.0f)
                mMachineSingleEpsilon *= 0.5f;
        }

        public static double MachineDoubleEpsilon
        {
            get
            {
                return mMachineDoubleEpsilon;
            }
        }

        public static float MachineSingleEpsilon
        {
            get
            {
                return mMachineSingleEpsilon;
            }
        }

        public static bool IsLicensed
        {
            get
            {
                // CheckLicense is called only while the cache still holds a negative value;
                // otherwise the stored value is reused, and only exactly 1 reads as licensed.
                if (mLicensed < 0)
                    CheckLicense();

                return mLicensed == 1;
            }
        }

        // Convert from API InterpolationType into core IChannel.InterpolationType
        public static MoCapCore.IChannel.InterpolationType NativeInterpType(InterpolationType nInterpType)
        {
            switch (nInterpType)
            {
                case InterpolationType.Constant:
                    return MoCapCore.IChannel.InterpolationType.Constant;
                case InterpolationType.Linear:
                    return MoCapCore.IChannel.InterpolationType.Linear;
                case InterpolationType.Hermite:
                    return MoCapCore.IChannel.InterpolationType.Hermite;
                case InterpolationType.PatternBased:
                    return MoCapCore.IChannel.InterpolationType.PatternBased;
                case InterpolationType.ModelBased:
                    return MoCapCore.IChannel.InterpolationType.ModelBased;
                // Any value outside the five listed members, such as an arbitrary integer cast to
                // InterpolationType, is rejected here and not mapped.
                default:
                    throw new System.ArgumentException(string.Format("Unknow interpolation type {0}", nInterpType));
            }
        }

        public static FileResult NativeToManaged(MoCapCore.FileHelpers.eFileResult nativeFileResult)
        {
            switch (nativeFileResult)
            {
                case MoCapCore.FileHelpers.eFileResult.FileResult_OK:
                    return FileResult.ResultOK;
                case MoCapCore.FileHelpers.eFileResult.FileResult_CannotOpenFile:
                    return FileResult.CannotOpenFile;
                case MoCapCore.FileHelpers.eFileResult.FileResult_IncompleteFile:
                    return FileResult.IncompleteFile;
                case MoCapCore.FileHelpers.eFileResult.FileResult_BadFormat:
                    return FileResult.BadFormat;
                case MoCapCore.FileHelpers.eFileResult.FileResult_NotCompatible:
                    return FileResult.NotCompatible;
                case MoCapCore.FileHelpers.eFileResult.FileResult_NoData:
                    return FileResult.NoData;
                case MoCapCore.FileHelpers.eFileResult.FileResult_OutOfMemory:
                    return FileResult.OutOfMemory;
                case MoCapCore.FileHelpers.eFileResult.FileResult_AlreadyLoaded:
                    return FileResult.AlreadyLoaded;
                case MoCapCore.FileHelpers.eFileResult.FileResult_NotLicensed:
                    return FileResult.NotLicensed;
            }

            // Reached only when the native value matches none of the cases above, since every case
            // returns.
            throw new NMotiveException("Unknown file result value");
        }

        public static string StringForNativeFileResult(MoCapCore.FileHelpers.eFileResult nativeFileResult)
        {
            switch (nativeFileResult)
            {
                case MoCapCore.FileHelpers.eFileResult.FileResult_CannotOpenFile:
                    return "File did not exist, could not be read, or could not be written to. It may be in use by another application.";
                case MoCapCore.FileHelpers.eFileResult.FileResult_IncompleteFile:
                    return "File did not contain all expected data fields.";
                case MoCapCore.FileHelpers.eFileResult.FileResult_BadFormat:
                    return "File contained unexpected contents.";
                case MoCapCore.FileHelpers.eFileResult.FileResult_NotCompatible:
                    return "The file was written by a newer version of the application, or is not otherwise compatible.";
                case MoCapCore.FileHelpers.eFileResult.FileResult_NoData:
                    return "There was no data to write.";
                case MoCapCore.FileHelpers.eFileResult.FileResult_OutOfMemory:
                    return "Insufficient memory for the operation.";
                case MoCapCore.FileHelpers.eFileResult.FileResult_AlreadyLoaded:
                    return "File is already loaded into the project.";
                case MoCapCore.FileHelpers.eFileResult.FileResult_NotLicensed:
                    return "Attempted to load a file that contained elements that are not licensed for use in this instance.";
                // Any value not listed above gets this generic text instead of an exception,
                // unlike NativeToManaged.
                default:
                    return "Unknown error.";
            }
        }
    }
}
