/*
 * Gives the program a single CommunicationManager, fetched lazily from the shared Instance on the
 * first read of the property and reused after that.
 */
using Quadavex.LiveArc.DevicesAPI;


namespace SerialTestApplication
{
    public class Devices
    {
        /// <summary>
        /// The program's one device connection (Quadavex.LiveArc.Shared.Devices.CommunicationManager),
        /// shared by every caller.
        /// </summary>
        private static CommunicationManager _communicationManager;
        public static CommunicationManager CommunicationManager
        {
            get
            {
                // Because the field is cached, later reads return this same object even if
                // Instance would later give a different one.
                if (_communicationManager == null) { _communicationManager = Quadavex.LiveArc.Shared.Devices.CommunicationManager.Instance; }
                return _communicationManager;
            }
        }

    }
}
