namespace CommonEventData.EventData
{
    /// <summary>
    /// A long press gives LONG_PRESS while held and then LONG_RELEASE; a short one ends with
    /// SHORT_RELEASE.
    /// </summary>
    public enum SoftButtonAction_t : byte
    {
        SOFT_BUTTON_PRESS        = 0x00,  //  Pressed, unknown duration
        SOFT_BUTTON_SHORT_RELEASE= 0x01,  //  Released, short press
        SOFT_BUTTON_LONG_PRESS   = 0x02,  //  Pressed long duration, hasn't been released yet
        SOFT_BUTTON_LONG_RELEASE = 0x03,  //  Released, long press

        SOFT_BUTTON_ACTION_PRESS                = 0x00,  // the stinger's names
        SOFT_BUTTON_ACTION_SHORT_RELEASE        = 0x01,
        SOFT_BUTTON_ACTION_LONG_PRESS           = 0x02,
        SOFT_BUTTON_ACTION_LONG_RELEASE         = 0x03,
        SOFT_BUTTON_ACTION_SHORT_PRESS          = 0x00,  // the gun's names
        SOFT_BUTTON_ACTION_SHORT_PRESS_RELEASED = 0x01,
        SOFT_BUTTON_ACTION_LONG_PRESS_RELEASED  = 0x03
    };
}
