namespace CommonEventData.EventData
{
    /// <summary>
    /// Byte-backed, so each mode travels as one byte; NOT_SET is 2 and the NUM_MODES count is 3,
    /// neither a real mode.
    /// </summary>
    public enum OperatingMode_t : byte
    {
        OPERATING_MODE_SIM = 0,
        OPERATING_MODE_LIVE_ARC,
        OPERATING_MODE_NOT_SET,
        OPERATING_MODE_NUM_MODES,

        Sim                      = OPERATING_MODE_SIM,
        OPERATING_MODE_SETUP     = OPERATING_MODE_SIM,       // the router box's names: setup has no arc,
        OPERATING_MODE_WELD      = OPERATING_MODE_LIVE_ARC,  // weld is live arc
        OPERATING_MODE_OFF       = OPERATING_MODE_NOT_SET    // and off sets no mode
    }
}
