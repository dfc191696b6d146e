namespace NMotive
{
    /// <summary>
    /// Receives the progress and messages of a take processing step. Setting IsCancelled asks the
    /// processing to stop.
    /// </summary>
    public abstract class ProgressIndicator
    {
        public bool IsCancelled { get; set; }

        public abstract string Message { get; }

        public abstract uint Progress { get; }

        public abstract void Start(string message, uint incrementCount);

        public abstract void SetMessage(string message);

        public abstract void SetProgress(float progress);

        public abstract void SetProgress(uint percent);

        public abstract void IncrementProgress();

        public abstract void Finish();
    }
}
