namespace Quadavex.LiveArc.DevicesAPI
{
    /// <summary>
    /// Operational "mode" of the stick.
    /// </summary>
    public enum StickOperatingMode
    {
        /// <summary>
        /// Stick is "turned off".
        /// </summary>
        Off,

        /// <summary>
        /// Stick is being configured.
        /// </summary>
        Setup,

        /// <summary>
        /// Stick is actually in the process of welding.
        /// </summary>
        Weld
    }
}
