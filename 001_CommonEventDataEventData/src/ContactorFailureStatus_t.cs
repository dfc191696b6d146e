namespace CommonEventData.EventData
{
    /// <summary>
    /// A zeroed byte reads as no failure.
    /// </summary>
    public enum ContactorFailureStatus_t : byte
    {
        CONTACTOR_FAILURE_NONE     = 0,
        CONTACTOR_FAILURE_OCCURRED = 1
    }
}
