/*
 * Status indicator states as bytes; FIRST and both OFF names share 0.
 */
namespace CommonEventData.EventData
{
    public enum StatusIndicatorState_t : byte
    {
        STATUS_INDICATOR_FIRST = 0,
        STATUS_INDICATOR_STATE_OFF = 0,
        STATUS_INDICATOR_OFF = 0,
        STATUS_INDICATOR_STATE_RED = 1,
        STATUS_INDICATOR_STATE_GREEN = 2,
        /// <summary>
        /// Count of states, one past green.
        /// </summary>
        STATUS_INDICATOR_NUM_STATES = 3
    }
}
