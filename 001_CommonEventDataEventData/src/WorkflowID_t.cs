namespace CommonEventData.EventData
{
    /// <summary>
    /// LiveARC MIG has byte code 0; OFF_ON_X, code 1, shows the gun's test screens.
    /// </summary>
    public enum WorkflowID_t : byte
    {
        LIVEARC_MIG = 0,        // Active Workflow is LiveARC MIG
        OFF_ON_X = 1
    }
}
