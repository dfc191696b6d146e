namespace CommonEventData.EventData
{
    /// <summary>
    /// A zeroed byte reads as OFF.
    /// </summary>
    public enum ContactorStatus_t : byte
    {
        CONTACTOR_OFF = 0,
        CONTACTOR_ON  = 1
    }
}
