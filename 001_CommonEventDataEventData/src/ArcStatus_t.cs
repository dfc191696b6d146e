namespace CommonEventData.EventData
{
    /// <summary>
    /// A zeroed byte reads as no arc.
    /// </summary>
    public enum ArcStatus_t : byte
    {
        ARC_STATUS_OFF = 0,
        ARC_STATUS_ON  = 1
    }
}
