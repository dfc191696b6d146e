using Quadavex.LiveArc.DevicesAPI;


namespace SerialTestApplication
{
    public class Devices
    {
        /// <summary>
        /// Created lazily on first access and then shared by every caller; the getter has no lock.
        /// </summary>
        private static CommunicationManager _communicationManager;
        public static CommunicationManager CommunicationManager
        {
            get
            {
                // Two threads reaching this at once could each build a manager, with one of them
                // lost.
                if (_communicationManager == null) { _communicationManager = new CommunicationManager(); }
                return _communicationManager;
            }
        }

    }
}
