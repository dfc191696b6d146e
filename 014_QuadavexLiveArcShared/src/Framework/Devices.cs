namespace Quadavex.LiveArc.Shared.Framework
{
    /// <summary>
    /// The program's device connection (Shared.Devices.CommunicationManager) as the updater's
    /// states reach it: the connection itself, and whether its devices have been initialised.
    /// </summary>
    public static class Devices
    {
        public static bool Initialized
        {
            get { return Shared.Devices.CommunicationManager.Initialized; }
        }

        public static DevicesAPI.CommunicationManager CommunicationManager
        {
            get { return Shared.Devices.CommunicationManager.Instance; }
        }
    }
}
