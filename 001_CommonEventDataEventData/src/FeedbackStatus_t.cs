namespace CommonEventData.EventData
{
    /// <summary>
    /// Haptic feedback strength, rising from 0 for off.
    /// </summary>
    public enum FeedbackStatus_t : byte
    {
        HAPTIC_FEEDBACK_BUZZ_OFF  = 0,
        HAPTIC_FEEDBACK_BUZZ_LOW  = 1,
        HAPTIC_FEEDBACK_BUZZ_HIGH = 2
    }
}
