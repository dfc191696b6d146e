namespace CommonEventData.EventData
{
    /// <summary>
    /// NUM_VALUES is 2, a count of the real states and not a trigger state.
    /// </summary>
    public enum TriggerStatus_t : byte
    {
        TRIGGER_STATUS_RELEASED   = 0,
        TRIGGER_STATUS_PULLED     = 1,  // Meaning fully pulled, depressed, or in a hard stop position
        TRIGGER_STATUS_NUM_VALUES = 2,
        NOT_PULLED                = 0,
        PULLED                    = 1
    };
}
