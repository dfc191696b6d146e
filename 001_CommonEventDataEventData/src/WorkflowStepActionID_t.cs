namespace CommonEventData.EventData
{
    /// <summary>
    /// NUM_ACTIONS is 4, one past the last real action, and serves as a count.
    /// </summary>
    public enum WorkflowStepActionID_t : byte
    {
        WORKFLOW_ACTION_STARTED                 = 0, // Workflow was started
        WORKFLOW_ACTION_AUTOMATIC_NAVIGATION    = 1, // Automatic navigation due to arc started/stopped
        WORKFLOW_ACTION_LEFT_BUTTON_NAVIGATION_REQUEST = 2, // Left soft button nav request
        WORKFLOW_ACTION_RIGHT_BUTTON_NAVIGATION_REQUEST = 3, // Right soft button nav request
        WORKFLOW_ACTION_NUM_ACTIONS = 4
    }
}
