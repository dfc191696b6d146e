/*
 * Stick stuck status as a byte: stuck is 0 under two spellings, not stuck is 1.
 */
namespace CommonEventData.EventData
{
    public enum StickStuckStatus_t : byte
    {
        STICKSTUCK_STATUS_STUCK     = 0,
        STICK_STUCK_STATUS_STUCK    = 0,
        STICKSTUCK_STATUS_NOT_STUCK = 1
    };
}
