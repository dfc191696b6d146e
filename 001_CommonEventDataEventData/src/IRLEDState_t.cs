namespace CommonEventData.EventData
{
    /// <summary>
    /// IR LED pattern of the tracked device. The gun names its sides (left 1, right 2, top 4) once
    /// per caller; the stinger calls the same codes LED sets A to D.
    /// </summary>
    public enum IRLEDState_t : byte
    {
        IRLED_OFF                    = 0,
        eIRLEDStateLeft              = 1,
        LeftArmLEDActive             = 1,
        IR_LED_SET_A_ON              = 1,
        eIRLEDStateRight             = 2,
        RightArmLEDActive            = 2,
        IR_LED_SET_B_ON              = 2,
        IR_LED_SET_C_ON              = 3,
        eIRLEDStateTop               = 4,
        TopArmLEDActive              = 4,
        IR_LED_SET_D_ON              = 4,
        IRLED_STATE_OFF_DISCONNECTED = 5   // off; sent when the PC lets go of the device
    }
}
