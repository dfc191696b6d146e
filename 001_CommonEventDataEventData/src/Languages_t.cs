namespace CommonEventData.EventData
{
    /// <summary>
    /// Language of the gun's display (http://en.wikipedia.org/wiki/ISO_639-1).
    /// </summary>
    public enum Languages_t : byte
    {
        English = 0
    }
}
