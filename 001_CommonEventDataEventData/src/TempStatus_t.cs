/*
 * Temperature status as a byte: normal 0, warning 1.
 */
namespace CommonEventData.EventData
{
    public enum TempStatus_t : byte
    {
        TEMP_STATUS_NORMAL  = 0,
        TEMP_STATUS_WARNING = 1
    };
}
