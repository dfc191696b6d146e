/*
 * Stick router box error haptic feedback levels as bytes: off 0, alert 1, error 2, repeated error
 * 3.
 */
namespace CommonEventData.EventData
{
    public enum StickRouterBoxErrorHapticFeedbackTriggerStatus_t : byte
    {
        SRB_ERROR_HAPTIC_FEEDBACK_TRIGGER_OFF                   = 0,
        SRB_ERROR_HAPTIC_FEEDBACK_TRIGGER_ALERT                 = 1,
        SRB_ERROR_HAPTIC_FEEDBACK_TRIGGER_ERROR                 = 2,
        SRB_ERROR_HAPTIC_FEEDBACK_TRIGGER_ERROR_REPEATED        = 3
    }
}
