namespace NMotive
{
    /// <summary>
    /// A take processing script: processes one take, reporting through the progress indicator.
    /// </summary>
    public interface ITakeProcessingScript
    {
        Result ProcessTake(Take t, ProgressIndicator progress);
    }
}
