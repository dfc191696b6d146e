namespace CommonEventData.EventData
{
    /// <summary>
    /// Only one workflow exists, with byte code 0.
    /// </summary>
    public enum WorkflowID_t : byte
    {
        LIVEARC_MIG = 0         // Active Workflow is LiveARC MIG
    }
}
