/*
 * The two soft buttons as byte codes: left 0, right 1.
 */
namespace CommonEventData.EventData
{
    public enum SoftButtonID_t : byte
    {
        SOFT_BUTTON_LEFT = 0,
        SOFT_BUTTON_RIGHT
    }
}
