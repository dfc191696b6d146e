namespace CommonEventData.EventData
{
    /// <summary>
    /// Errors the network library reports through its error callback. ERROR_DISCONNECT_FIRST means
    /// the link to the router box is down.
    /// </summary>
    public enum ErrorEnum : byte
    {
        ERROR_DISCONNECT_FIRST = 1,
        CommandTimeout         = 2,
        Cancelled              = 3
    }
}
