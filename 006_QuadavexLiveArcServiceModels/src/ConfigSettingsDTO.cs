/*
 * Carries the application configuration through ServiceStack. ConfigSettings is the settings
 * object together with its defaults. GetConfigSettings fetches it and SaveConfigSettings submits a
 * replacement, and both reply with ConfigSettingsResponse wrapping a ConfigSettings. The get
 * request has no fields, so the server side alone decides which settings come back.
 */
using System;
using System.ComponentModel;
using ServiceStack.ServiceHost;
using ServiceStack.ServiceModel;

namespace Quadavex.LiveArc.ServiceModels
{
    [Description("ConfigSettings Service")]
    [Route("/ConfigSettings")]
    public class ConfigSettings
    {
        /// <summary>
        /// Every new instance starts with these defaults, so a property that is never assigned
        /// afterwards keeps the value set here instead of null, false or zero.
        /// </summary>
        public ConfigSettings()
        {
            // The escaped literal is D: followed by a single backslash, the root of that drive.
            USBDriveLetter = "D:\\";
            PlaySounds = true;
            AllowTableCalibrationReset = false;
            CommentsVisible = false;
            AreCameraSettingsEditable = true;
            // The numeric settings from here down are held as strings such as "9.5" or "1500".
            // This class does no parsing or range checking, so any text assigned is carried
            // exactly as given.
            CalibrationToolSpringTravelDistance = "9.5";
            CalibrationToolBallTipDiameter = "6.35";
            CalibrationToolDistanceTolerance = "3";
            MinimumAllowedDeltaBetweenMinimumWeldLengthAndCalibrationPointSeparation = "25.4";
            TrackingPercentageRequiredForValidScore = "75";
            DistanceAtWhichNearWeldJoint = "50";
            DistanceAtWhichNearWeldJointHisteresisFactor = "1.1";
            StickDistanceAtWhichNearWeldJointCTWDThreshold = "432";
            StickDistanceAtWhichNearWeldJointAIMThreshold = "76";
            StickElectrodeMinimumLengthThreshold = "76";
            StickDistanceAtWhichNearWeldJointHisteresisFactor = "1.1";
            MigShortTestDurationThreshold = "1500";
            StickShortTestDurationThreshold = "3000";
            UserAgreedToEula = false;
            IsDebug = false;
            OneClickLoginEnabled = false;
            // Holds a culture name in language-region form and defaults to US English.
            CurrentCulture = "en-US";
        }

        public String USBDriveLetter { get; set; }
        public bool PlaySounds { get; set; }
        public bool AllowTableCalibrationReset { get; set; }
        public bool CommentsVisible { get; set; }
        public bool AreCameraSettingsEditable { get; set; }
        public string CalibrationToolSpringTravelDistance { get; set; }
        public string CalibrationToolBallTipDiameter { get; set; }
        public string CalibrationToolDistanceTolerance { get; set; }
        public string MinimumAllowedDeltaBetweenMinimumWeldLengthAndCalibrationPointSeparation { get; set; }
        public string TrackingPercentageRequiredForValidScore { get; set; }
        public string DistanceAtWhichNearWeldJoint { get; set; }
        public string DistanceAtWhichNearWeldJointHisteresisFactor { get; set; }
        public string StickDistanceAtWhichNearWeldJointCTWDThreshold { get; set; }
        public string StickDistanceAtWhichNearWeldJointAIMThreshold { get; set; }
        public string StickElectrodeMinimumLengthThreshold { get; set; }
        public string StickDistanceAtWhichNearWeldJointHisteresisFactor { get; set; }
        public string MigShortTestDurationThreshold { get; set; }
        public string StickShortTestDurationThreshold { get; set; }
        public bool UserAgreedToEula { get; set; }
        public bool IsDebug { get; set; }
        public bool OneClickLoginEnabled { get; set; }
        public string CurrentCulture { get; set; }
    }

    [Route("/GetConfigSettings")]
    public class GetConfigSettings : IReturn<ConfigSettingsResponse>
    { }

    [Route("/SaveConfigSettings")]
    public class SaveConfigSettings : IReturn<ConfigSettingsResponse>
    {
        public ConfigSettings ConfigSettings { get; set; }
    }

    /// <summary>
    /// Unlike most responses in these models it has no Success or ResponseStatus and no
    /// constructor, so ConfigSettings stays null unless the handler assigns it.
    /// </summary>
    public class ConfigSettingsResponse
    {
        public ConfigSettings ConfigSettings { get; set; }
    }
}
