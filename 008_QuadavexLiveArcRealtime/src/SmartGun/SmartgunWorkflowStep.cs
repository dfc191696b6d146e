namespace Quadavex.LiveArc.Realtime.SmartGun
{
    /// <summary>
    /// Represents a step in a workflow of the Smartgun that involves a process with the IR LEDs.
    /// Such as, getting in calibration mode from the OLED.
    /// </summary>
    public class SmartgunWorkflowStep
    {
        /// <summary>
        /// Workflow and Step are plain integers with no range checks here.
        /// </summary>
        public int Workflow { get; set; }
        public int Step { get; set; }
    }
}
