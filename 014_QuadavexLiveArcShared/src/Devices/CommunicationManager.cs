using System;
using Quadavex.LiveArc.DevicesAPI;

namespace Quadavex.LiveArc.Shared.Devices
{
    /// <summary>
    /// The program's one connection to the router box and its devices, created on first use and
    /// shared by every part of the program. SmartGunManager and SmartStingerManager hand out the
    /// managers of that connection, initialised on first use.
    /// </summary>
    public static class CommunicationManager
    {
        private static readonly Lazy<DevicesAPI.CommunicationManager> _instance =
            new Lazy<DevicesAPI.CommunicationManager>(() => new DevicesAPI.CommunicationManager());

        public static DevicesAPI.CommunicationManager Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>
        /// True once the devices of the connection have been initialised (their firmware managers
        /// exist from then on).
        /// </summary>
        public static bool Initialized
        {
            get { return _instance.IsValueCreated && Instance.SmartGunManager.FirmwareManager != null; }
        }

        public static SmartGunManager SmartGunManager
        {
            get { return InitializedInstance.SmartGunManager; }
        }

        public static SmartStingerManager SmartStingerManager
        {
            get { return InitializedInstance.SmartStingerManager; }
        }

        private static DevicesAPI.CommunicationManager InitializedInstance
        {
            get
            {
                lock (_instance)
                {
                    if (!Initialized)
                    {
                        Instance.InitializeDevices();
                    }
                }
                return Instance;
            }
        }
    }
}
