/*
 * Smart guide parameter names as byte codes 0 to 5, with each measured value's unit noted beside
 * it.
 */
namespace CommonEventData.EventData
{
    public enum SmartGuideParameterName_t : byte
    {
        /// <summary>
        /// FIRST shares 0 with work angle, so a loop from the first name starts at work angle.
        /// </summary>
        SMART_GUIDE_PARAMETER_FIRST_AVAILABLE_PARAMETER_NAME   = 0,
        SMART_GUIDE_PARAMETER_WORK_ANGLE                       = 0,  // 0.1 of a degree
        SMART_GUIDE_PARAMETER_TRAVEL_ANGLE                     = 1,  // 0.1 of a degree
        SMART_GUIDE_PARAMETER_CTWD                             = 2,  // 0.01 of a mm
        SMART_GUIDE_PARAMETER_TRAVEL_SPEED                     = 3,  // 0.1 mm/s
        SMART_GUIDE_PARAMETER_AIM                              = 4,  // 0.01 of a mm
        SMART_GUIDE_PARAMETER_INACTIVE                         = 5,
        /// <summary>
        /// Both counts are 6, since INACTIVE at 5 is counted as a name.
        /// </summary>
        SMART_GUIDE_PARAMETER_NUM_AVAILABLE_PARAMETER_NAMES    = 6,
        SMART_GUIDE_PARAMETER_NUM_PARAMETER_NAMES              = 6
    }
}
