/*
 * Enumerates the one-byte event IDs that NetworkEventHandlerWrapper passes to
 * NetworkEventHandler_create, so each native handler sends and reads under a single ID. Because
 * the base type is byte, any received byte casts to this enum whether or not a member holds that
 * value, and Enum.IsDefined tells the two apart. A member above 0xFF will not compile.
 */
namespace CommonEventData.EventData
{
    /// <summary>
    /// Event IDs of the router-box protocol, one byte on the wire. The smart gun family starts at
    /// 0x01, the router box family at 0x40 and the firmware commands, which both devices serve, at
    /// 0xF0. A sender and a handler that share an ID write and read the same value.
    /// </summary>
    public enum GenericEventIDs : byte
    {
        /// <summary>
        /// Members 0x01 to 0x19 run without a gap, 25 IDs in all, so the next free value in this
        /// family is 0x1A, and 0x1A to 0x3F hold no member.
        /// </summary>
        GENERIC_COMM_EVENT_ID_PC_IRLED                              = 0x01,
        GENERIC_COMM_EVENT_ID_PC_SOFT_BUTTON_HANDLING               = 0x02,
        GENERIC_COMM_EVENT_ID_ACTION_WORKFLOW_FROM_PC               = 0x03,
        GENERIC_COMM_EVENT_ID_TEMPERATURE_UPDATES_ENABLED           = 0x04,
        /// <summary>
        /// 0x04 and 0x05 turn the gun's temperature and accelerometer events on or off. The router
        /// box family has its own pair at 0x42 and 0x43, and the readings themselves come under
        /// 0x13, 0x14 and 0x50, 0x51.
        /// </summary>
        GENERIC_COMM_EVENT_ID_ACCELEROMETER_STATUS_UPDATES_ENABLED  = 0x05,
        GENERIC_COMM_EVENT_ID_ACTION_SMARTGUIDE_LIMITS_FROM_PC      = 0x06,
        GENERIC_COMM_EVENT_ID_ACTION_SMART_GUIDE_FROM_PC            = 0x07,
        GENERIC_COMM_EVENT_ID_PC_SMART_GUIDE_CONFIGURATION          = 0x08,
        GENERIC_COMM_EVENT_ID_ACTION_SCORE_FROM_PC                  = 0x09,
        GENERIC_COMM_EVENT_ID_PC_WELD_PASS_INFO                     = 0x0A,
        GENERIC_COMM_EVENT_ID_OPERALTING_MODE_CONFIG                = 0x0B,
        GENERIC_COMM_EVENT_ID_OPERATING_MODE_UPDATE_FROM_PC         = 0x0C,
        GENERIC_COMM_EVENT_ID_LANGUAGE_SELECT_UPDATE_FROM_PC        = 0x0D,
        GENERIC_COMM_EVENT_ID_VIBRATOR_PATTER_FROM_PC               = 0x0E,
        GENERIC_COMM_EVENT_IS_ARC_CHARACT_FROM_PC                   = 0x0F,
        GENERIC_COMM_EVENT_ARC_CHARACT_CALIB_FROM_PC                = 0x10,
        GENERIC_COMM_EVENT_ID_PC_TRIGGER_UPDATE                     = 0x11,
        GENERIC_COMM_EVENT_ID_PC_SOFT_BUTTON_CHANGED                = 0x12,
        GENERIC_COMM_EVENT_ID_DEVICE_TEMPERATURE_UPDATE             = 0x13,
        GENERIC_COMM_EVENT_ID_ACCELEROMETER_STATUS_UPDATE           = 0x14,
        GENERIC_COMM_EVENT_ID_PC_ACTIVE_PARAMETER_UPDATE            = 0x15,
        GENERIC_COMM_EVENT_ID_PC_HAPTIC_UPDATE                      = 0x16,
        GENERIC_COMM_EVENT_ID_PC_WORKFLOW_UPDATE                    = 0x17,
        GENERIC_COMM_EVENT_DEBUG_EVENT_LOG_REQ_FROM_PC              = 0x18,
        GENERIC_COMM_EVENT_ID_PC_ARC_CHARACT_UPDATE                 = 0x19,

        /// <summary>
        /// This family also runs without a gap, from 0x40 to 0x58, 25 IDs in all, so 0x59 up to
        /// 0xEF hold no member.
        /// </summary>
        GENERIC_EVENT_ID_IRLED                                      = 0x40,
        GENERIC_EVENT_ID_STATUS_INDICATOR                           = 0x41,
        GENERIC_EVENT_ID_TEMPERATURE_STATE_UPDATES_ENABLED          = 0x42,
        GENERIC_EVENT_ID_ACCELEROMETER_STATE_UPDATES_ENABLED        = 0x43,
        GENERIC_EVENT_ID_SMART_GUN_OPERATING_MODE                   = 0x44,
        GENERIC_EVENT_ID_SMART_GUN_ARC_CHARACTERSTICS_ENABLED       = 0x45,
        GENERIC_EVENT_ID_SMARTGUN_ARC_CHARACTERSTICS_CALIBRATION    = 0x46,
        GENERIC_EVENT_ID_CONTACTOR_STATUS                           = 0x47,
        GENERIC_EVENT_ID_SMART_GUIDE_HAPTIC_FEEDBACK_STATUS         = 0x48,
        GENERIC_EVENT_ID_STICK_ROUTER_BOX_ERROR_HAPTIC_FEEDBACK_TRIGGER = 0x49,
        GENERIC_EVENT_ID_STICK_ROUTER_BOX_DIAGNOSTICS_TRIGGER       = 0x4A,
        GENERIC_EVENT_ID_ARC_STATUS                                 = 0x4B,
        GENERIC_EVENT_ID_CONTACTOR_FAILURE_STATUS                   = 0x4C,
        GENERIC_EVENT_ID_SMARTGUN_LEFT_BUTTON_CHANGED               = 0x4D,
        GENERIC_EVENT_ID_SMARTGUN_RIGHT_BUTTON_CHANGED              = 0x4E,
        GENERIC_EVENT_ID_SMART_GUN_MODE_BUTTON_CHANGED              = 0x4F,
        GENERIC_EVENT_ID_TEMPERATURE_STATE                          = 0x50,
        GENERIC_EVENT_ID_ACCELEROMETER_STATE                        = 0x51,
        GENERIC_EVENT_ID_SMART_GUIDE_ACTIVE_PARAMETER_UPDATE        = 0x52,
        GENERIC_EVENT_ID_VIBRATOR_CONFIGURATION                     = 0x53,
        GENERIC_EVENT_ID_DEBUG_EVENT_LOG                            = 0x54,
        GENERIC_EVENT_ID_SMART_GUN_ARC_CHARACTERSTICS_UPDATE        = 0x55,
        GENERIC_EVENT_ID_STICK_STUCK_STATUS                         = 0x56,
        GENERIC_EVENT_ID_STICK_ROUTER_BOX_STATUS                    = 0x57,
        GENERIC_EVENT_ID_CONTACTOR_TIMEOUT                          = 0x58,

        /// <summary>
        /// FirmwareVersionID and the next member share 0xF0, so both names write the same byte.
        /// Enum.ToString and Enum.GetName on 0xF0 may return either name, so code that logs or
        /// parses these names cannot rely on one of them.
        /// </summary>
        FirmwareVersionID                                           = 0xF0,
        GENERIC_COMM_EVENT_VERSION_PACKET_FROM_PC                   = 0xF0,  // same version packet
        /// <summary>
        /// 0xF1 to 0xF4 follow in sequence, and FlashProgramDataID at 0xF4 is the highest member,
        /// leaving 0xF5 to 0xFF free.
        /// </summary>
        FlashProgramEraseDataID                                     = 0xF1,
        InvalidateAppImageID                                        = 0xF2,
        ResetCommandID                                              = 0xF3,
        FlashProgramDataID                                          = 0xF4
    }
}
