/*
 * Wraps one NetworkCommunications instance that the constructor creates and owns, and exposes its
 * screen cover, power button and current detection flags read live from it. The constructor
 * subscribes to its errors and passes each one on through OnError. It also creates a
 * SmartGunManager and a SmartStingerManager. InitializeDevices hands both of them the shared
 * connection. Disconnect finalizes both devices before closing the connection.
 */
using ConnectionStatusManager;

namespace Quadavex.LiveArc.DevicesAPI
{
    public class CommunicationManager
    {
        public NetworkCommunications NetworkCommunications;

        public delegate void CommunicationManagerErrorEventHandler(CommonEventData.EventData.ErrorEnum error);

        /// <summary>
        /// Starts with an empty delegate, so raising the event with no subscribers does not throw.
        /// </summary>
        public event CommunicationManagerErrorEventHandler OnError = delegate { };

        public SmartGunManager SmartGunManager { get; private set; }
        public SmartStingerManager SmartStingerManager { get; private set; }

        public bool IsScreenCoverOpened
        {
            // The underlying flag reports the cover closed, so it is inverted here.
            get { return (!NetworkCommunications.IsScreenCoverClosed); }
        }

        public bool IsPowerButtonPressed
        {
            get { return (NetworkCommunications.IsPowerButtonPressed); }
        }

        public bool IsGroundCurrentDetected
        {
            get { return NetworkCommunications.IsGroundCurrentDetected; }
        }

        public bool IsArmCurrentDetected
        {
            get { return NetworkCommunications.IsArmCurrentDetected; }
        }

        public void InitializeDevices()
        {
            SmartGunManager.Initialize(NetworkCommunications);
            SmartStingerManager.Initialize(NetworkCommunications);
        }

        public void Connect()
        {
            NetworkCommunications.Connect();
        }

        public void Disconnect()
        {
            if (SmartStingerManager != null)
                SmartStingerManager.FinalizeSmartStinger();

            if (SmartGunManager != null)
                SmartGunManager.Finalize();

            // The connection is closed only after both device managers have been finalized.
            NetworkCommunications.Disconnect();
        }

        public CommunicationManager()
        {
            NetworkCommunications = new NetworkCommunications();
            NetworkCommunications.OnError += NetworkCommunications_OnError;
            SmartGunManager = new SmartGunManager();
            SmartStingerManager = new SmartStingerManager();
        }

        /// <summary>
        /// Unsubscribes from the connection's error event when this object is finalized.
        /// </summary>
        ~CommunicationManager()
        {
            NetworkCommunications.OnError -= NetworkCommunications_OnError;
        }

        /// <summary>
        /// Relays each connection error unchanged to this class's OnError subscribers.
        /// </summary>
        private void NetworkCommunications_OnError(CommonEventData.EventData.ErrorEnum errorReturn)
        {
            OnError(errorReturn);
        }
    }
}
