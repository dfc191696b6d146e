namespace CommonEventData.EventData
{
    /// <summary>
    /// Steps of the gun's screen workflow; the step travels as one byte beside its workflow.
    /// </summary>
    public enum MIGWorkflowSteps_t : byte
    {
        MAIN_DUMMY_STEP_IDLE_SCREEN_PREP         = 0,
        TACKING_DUMMY_QUESTION_SCREEN_PREP       = 1,
        MAIN_DUMMY_ERROR_SCREEN_PREP             = 2,
        MAIN_DUMMY_INFO_SCREEN_10_SEC_PREP       = 3,
        MAIN_DUMMY_WARNING_STEP_RESET_ERROR_PREP = 4
    }
}
