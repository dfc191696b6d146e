/*
 * Base for exporters that write a take to a file. The path overload checks the target, opens a
 * write-only stream from the data stream warehouse and passes it to the stream overload of Export.
 * It then closes the stream through its owner and returns that overload's result. Problems found
 * while checking or opening come back as a failed Result with a message rather than as an
 * exception.
 */
using System;
using System.Runtime.InteropServices;
using MoCapCore;

namespace NMotive
{
    public partial class ExporterBase : IDisposable
    {
        protected unsafe MoCapCore.cIExporter* mNativeExporter;

        internal unsafe ExporterBase(MoCapCore.cIExporter* nativeExporter)
        {
            mNativeExporter = nativeExporter;
        }
        /// <summary>
        /// Leaves the native exporter null, for derived exporters built without a native
        /// counterpart.
        /// </summary>
        public unsafe ExporterBase()
        {
            mNativeExporter = null;
        }

        internal unsafe MoCapCore.cIExporter* NativeImpl{
            get{
                return mNativeExporter;
            }
        }

        public virtual unsafe Result Export(Take take, string filePath, [MarshalAs(UnmanagedType.U1)] bool overwrite)
        {
            //check the path given to see if we are going to overwrite and the path if valid
            string outputDirectory = System.IO.Path.GetFullPath(filePath);
            // outputDirectory holds the absolute file path, resolved against the working directory
            // if it was relative. Only its parent folder must exist, so out\take.csv fails when
            // the folder out is missing.
            if(System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(outputDirectory)))
            {
                // Goes ahead when overwriting is allowed or the file is absent. An existing file
                // with overwrite false goes to the error branch below.
                if(overwrite || !System.IO.File.Exists(outputDirectory))
                {
                    DataStream outputStream = DataStreamWarehouse.OpenFile(outputDirectory,DataStream.StreamOpenMode.WriteOnly, this.IsBinary);
                    // Both the wrapper and its native pointer must be non-null before exporting.
                    if(outputStream != null && outputStream.NativeImpl != null)
                    {
                        //now call the export function
                        Result exportResult = this.Export(take, outputStream);
                        //close the stream after we export to make sure we flush out all data
                        outputStream.Owner.CloseStream(outputStream);
                        return exportResult;
                    }
                    else
                    {
                        string errorMessage = "Could not create data output stream for file" + outputDirectory;
                        return new Result(false, errorMessage);
                    }
                }
                else
                {
                    string overwriteErrorMessage = String.Format("Output File {0} Already exists. No overwrite was specified.", outputDirectory);
                    return new Result(false, overwriteErrorMessage);
                }
            }
            else
            {
                string directoryErrorMessage = String.Format("Specified output directory: {0} does not exist",System.IO.Path.GetDirectoryName(outputDirectory));
                return new Result(false, directoryErrorMessage);
            }
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
        }
        
        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
