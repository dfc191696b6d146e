namespace CommonEventData.EventData
{
    /// <summary>
    /// OFF shares 0x00 with the FIRST marker, so the 3.5 Hz interval pattern is 1 and every later
    /// entry counts up by position.
    /// </summary>
    public enum VIBRATION_PATTERN_ID : byte    // DO NOT CHANGE!! These values are passed across
    {                                          //   process, so make changes carefully.  Order is
        VIBRATION_PATTERN_FIRST_PATTERN = 0x00,//   important.
        VIBRATION_PATTERN_OFF = 0x00,
        VIBRATION_PATTERN_3_5_Hz_Interval,  // Observer on 3.5Hz vibration pattern for very left/right position off track
        VIBRATION_PATTERN_3_5_Hz,           // TESTING ONLY
        VIBRATION_PATTERN_4_Hz_Interval,    // Observer must determine if this pattern is 4, 4.5, or 5Hz
        VIBRATION_PATTERN_4_Hz,             // TESTING ONLY
        VIBRATION_PATTERN_4_5_Hz_Interval,  // Observer must determine if this pattern is 4, 4.5, or 5Hz
        VIBRATION_PATTERN_4_5_Hz,           // TESTING ONLY
        VIBRATION_PATTERN_5_Hz,             // TESTING ONLY
        VIBRATION_PATTERN_5_5_Hz,
        VIBRATION_PATTERN_6_Hz,
        VIBRATION_PATTERN_6_5_Hz,
        VIBRATION_PATTERN_7_Hz,
        VIBRATION_PATTERN_7_5_Hz,
        VIBRATION_PATTERN_8_Hz,
        VIBRATION_PATTERN_8_5_Hz,
        VIBRATION_PATTERN_9_Hz,
        VIBRATION_PATTERN_9_5_Hz,
        VIBRATION_PATTERN_10_Hz,
        /// <summary>
        /// The alternate pattern is 19, after 10 Hz, so it leaves the earlier codes unchanged.
        /// </summary>
        VIBRATION_PATTERN_3_5_Hz_Interval_Alternate, // Observer on 3.5Hz vibration pattern for near very left/right position off track

        /// <summary>
        /// The duty-cycle variants take 20 to 25; new patterns go after them to keep these codes.
        /// </summary>
        VIBRATION_PATTERN_3_5_Hz_30DC,
        VIBRATION_PATTERN_3_5_Hz_35DC,
        VIBRATION_PATTERN_3_5_Hz_40DC,
        VIBRATION_PATTERN_3_5_Hz_60DC,
        VIBRATION_PATTERN_3_5_Hz_70DC,
        VIBRATION_PATTERN_3_5_Hz_75DC,

        /// <summary>
        /// NUM_PATTERNS is 26, since OFF counts as a pattern.
        /// </summary>
        VIBRATION_PATTERN_NUM_PATTERNS// Must be placed last, number of patterns including off
    }
}
