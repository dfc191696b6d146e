namespace NMotive
{
    /// <summary>
    /// Static interface for controlling Motive's operation state.
    /// </summary>
    public class NMotiveRunMode
    {
        /// <summary>
        /// Enables EDIT MODE for the Motive application.
        /// </summary>
        public static unsafe void RunInEditMode()
        {
            // Both startup settings are applied to the same object returned by
            // GetCameraLibraryStartupSettings, so the flag is cleared before USB device selection
            // is widened to all devices.
            Module1.SetStartupFlag(Module1.GetCameraLibraryStartupSettings(), false);
            Module1.SetUsbDevices(Module1.GetCameraLibraryStartupSettings(), cCameraLibraryStartupSettings.eUSBDevices.EUSBDevices_All);
        }

        /// <summary>
        /// Enables version of Motive that only provides camera control and frame streaming.
        /// </summary>
        public static void RunInCameraMode()
        {
            // The return value of HasLicense is discarded; this method relies only on the call
            // being made.
            Module1.HasLicense();
        }
    }
}
