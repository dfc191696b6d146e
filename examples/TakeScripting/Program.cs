// Opens a take and runs a take processing script on it, the way the batch processor (003) does.
// Like Motive, it starts behind the licence check.
using System;
using NMotive;

namespace TakeScripting
{
    /// <summary>
    /// The script: trajectorizes the take and exports it into the working folder.
    /// </summary>
    class TrajectorizeAndExport : ITakeProcessingScript
    {
        /// <summary>
        /// Returns the trajectorizer's failure unchanged. Only a successful trajectorize reaches
        /// the FBX export, whose file name is the take name plus the exporter's extension.
        /// </summary>
        public Result ProcessTake(Take t, ProgressIndicator progress)
        {
            // The trajectorizer is disposed before the export starts.
            using (Trajectorizer trajectorizer = new Trajectorizer(progress))
            {
                Result result = trajectorizer.Process(t);
                if (!result.Success)
                    return result;
            }
            using (FBXExporter exporter = new FBXExporter())
                return exporter.Export(t, t.Name + "." + exporter.Extension, true);
        }
    }

    /// <summary>
    /// Writes each message to the console. Start sets progress back to 0, and a fraction is turned
    /// into a whole percent by truncation, so 0.429 becomes 42.
    /// </summary>
    class ConsoleProgress : ProgressIndicator
    {
        uint mProgress;
        string mMessage = "";

        public override string Message => mMessage;
        public override uint Progress => mProgress;
        public override void Start(string message, uint incrementCount) { mProgress = 0; SetMessage(message); }
        public override void SetMessage(string message) => Console.WriteLine(mMessage = message);
        public override void SetProgress(float progress) => SetProgress((uint)(100 * progress));
        public override void SetProgress(uint percent) => mProgress = percent;
        public override void IncrementProgress() => mProgress++;
        public override void Finish() => Console.WriteLine("Finished.");
    }

    static class Program
    {
        static int Main(string[] args)
        {
            // The run mode is chosen before any other NMotive call, the licence check included.
            NMotiveRunMode.RunInEditMode();
            if (!NMotiveUtils.IsLicensed)
            {
                Console.Error.WriteLine("Motive is not licensed.");
                return 1;
            }
            // Exit codes are 2 for wrong usage, 1 for no licence, a load failure or a failed
            // script, and 0 only on success.
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: TakeScripting <take file>");
                return 2;
            }

            try
            {
                // The take stays open until the result has been printed.
                using (Take take = new Take(args[0]))
                {
                    Result result = new TrajectorizeAndExport().ProcessTake(take, new ConsoleProgress());
                    Console.WriteLine("{0}: {1}", result.Success ? "Done" : "Failed", result.Message);
                    return result.Success ? 0 : 1;
                }
            }
            catch (NMotiveException e)
            {
                // Only NMotiveException is caught here; any other exception leaves Main uncaught.
                Console.Error.WriteLine("Take failed to load: " + e.Message);
                return 1;
            }
        }
    }
}
