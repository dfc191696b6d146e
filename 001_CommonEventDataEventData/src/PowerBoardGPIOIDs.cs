/*
 * Numbers the four power board GPIO inputs 0 to 3 as int-backed IDs.
 */
namespace CommonEventData.EventData
{
    public enum PowerBoardGPIOIDs
    {
        GPIO_SCREEN_COVER_IS_CLOSED = 0,
        GPIO_POWER_BUTTON_IS_PRESSED,
        GPIO_GROUND_WIRE_CURRENT_IS_DETECTED,
        GPIO_ARM_CURRENT_IS_DETECTED,

        /// <summary>
        /// Each short name aliases the GPIO name above it, so both spellings compare equal.
        /// </summary>
        SCREEN_COVER_CLOSED = GPIO_SCREEN_COVER_IS_CLOSED,
        POWER_BUTTON_PRESSED = GPIO_POWER_BUTTON_IS_PRESSED,
        GROUND_CURRENT_DETECTED = GPIO_GROUND_WIRE_CURRENT_IS_DETECTED,
        ARM_CURRENT_DETECTED = GPIO_ARM_CURRENT_IS_DETECTED,
    }
}
