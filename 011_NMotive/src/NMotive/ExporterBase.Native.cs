namespace NMotive
{
    public partial class ExporterBase
    {
        /// <summary>
        /// Whether the exporter writes a binary file.
        /// </summary>
        public virtual bool IsBinary
        {
            get { return false; }
        }

        /// <summary>
        /// The extension of the files the exporter writes.
        /// </summary>
        public virtual string Extension
        {
            get { return ""; }
        }

        public virtual bool IsBusy
        {
            get { return false; }
        }

        /// <summary>
        /// Writes the take to the open stream through the native exporter.
        /// </summary>
        public virtual unsafe Result Export(Take take, DataStream stream)
        {
            int frames = Module1.ExportTake(mNativeExporter, take.NativeImpl, stream.NativeImpl);
            if (frames < 0)
                return new Result(false, "Could not write take " + take.Name);
            return new Result(true, string.Format("Exported {0} frames of take {1}.", frames, take.Name));
        }
    }
}
