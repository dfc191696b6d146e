/*
 * Byte codes for stick router box diagnostic triggers: arc start and stop at 0 and 1, stick stuck
 * and unstuck at 2 and 3.
 */
namespace CommonEventData.EventData
{
    public enum StickRouterBoxDiagnosticTriggerID_t : byte
    {
        STICK_ROUTER_BOX_DIAGNOSTIC_TRIGGER_ARC_STARTED	        = 0,
        STICK_ROUTER_BOX_DIAGNOSTIC_TRIGGER_ARC_STOPPED         = 1,
        STICK_ROUTER_BOX_DIAGNOSTIC_TRIGGER_STICK_STUCK         = 2,
        STICK_ROUTER_BOX_DIAGNOSTIC_TRIGGER_STICK_UNSTUCK       = 3
    }
}
