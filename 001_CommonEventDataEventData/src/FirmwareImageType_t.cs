namespace CommonEventData.EventData
{
    /// <summary>
    /// The image a device is running. A zeroed byte reads as the application.
    /// </summary>
    public enum FirmwareImageType_t : byte
    {
        FirmwareImageTypeApplication    = 0,
        FIRMWARE_IMAGE_TYPE_APPLICATION = 0,
        IMAGE_TYPE_APP                  = 0,
        FirmwareImageTypeBootloader     = 1
    }
}
