/*
 * Holds system-wide settings as one object and defines the get and save messages for it. Both
 * messages return SystemSettingsResponse wrapping a SystemSettings. The get request has no fields,
 * and the save request carries the full object to store.
 */
using System.ComponentModel;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    [Description("SystemSettings Service")]
    [Route("/SystemSettings")]
    public class SystemSettings
    {
        /// <summary>
        /// New instances start with these defaults. The three paths begin as empty strings rather
        /// than null, so string operations on a path that was never assigned do not throw.
        /// </summary>
        public SystemSettings()
        {
            ShowAdditionalLanguages = false;
            IsCursorVisible = false;
            RealtimeAudioFeedbackOn = false;
            PrinterEnabled = false;
            StudentsCanSaveToUSB = true;
            StudentsCanPowerDownWithButton = true;
            UnsuccessfulSoundEffectDisabled = false;
            ShowHelpMessagesToNewUsers = true;
            InstructorSavePath = string.Empty;
            InstructorSavePathWriteOnly = string.Empty;
            NetworkSavePath = string.Empty;
        }

        public bool ShowAdditionalLanguages { get; set; }
        public bool IsCursorVisible { get; set; }
        public bool RealtimeAudioFeedbackOn { get; set; }
        public bool StudentsCanSaveToUSB { get; set; }
        public bool StudentsCanPowerDownWithButton { get; set; }
        public bool PrinterEnabled { get; set; }
        public bool UnsuccessfulSoundEffectDisabled { get; set; }
        public bool ShowHelpMessagesToNewUsers { get; set; }
        public string InstructorSavePath { get; set; }
        public string InstructorSavePathWriteOnly { get; set; }
        public string NetworkSavePath { get; set; }
    }

    [Route("/GetSystemSettings")]
    public class GetSystemSettings : IReturn<SystemSettingsResponse>
    { }

    [Route("/SaveSystemSettings")]
    public class SaveSystemSettings : IReturn<SystemSettingsResponse>
    {
        public SystemSettings SystemSettings { get; set; }
    }

    /// <summary>
    /// Has no Success or ResponseStatus, and its SystemSettings is null until assigned, since no
    /// constructor creates one.
    /// </summary>
    public class SystemSettingsResponse
    {
        public SystemSettings SystemSettings { get; set; }
    }
}
