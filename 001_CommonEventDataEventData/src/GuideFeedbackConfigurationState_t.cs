namespace CommonEventData.EventData
{
    /// <summary>
    /// When the smart guide gives feedback; a zeroed byte reads as always enabled.
    /// </summary>
    public enum GuideFeedbackConfigurationState_t : byte
    {
        GUIDE_FEEDBACK_ENABLED            = 0,
        GUIDE_FEEDBACK_PRETEST_ONLY       = 1,
        GUIDE_FEEDBACK_DISABLED           = 2,
        GUIDE_FEEDBACK_SIM_ALWAYS_ENABLED = 3
    }
}
