/*
 * Declares a nested enum of two calibration-apply options, numbered from zero.
 */
namespace NMotive
{
    public class Settings
    {
        #region enums
        public enum ApplyCalibrationOptions
        {
            ApplyCalibration_Normal = 0,
            ApplyCalibration_CameraPoseOnly
        }
        #endregion
    }
}
