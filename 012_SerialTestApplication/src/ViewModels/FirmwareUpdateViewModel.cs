/*
 * Caliburn.Micro screen that reads the version data of one device and runs, cancels or resets its
 * firmware upgrade. Every read, upgrade, cancel and reset goes through the FirmwareManager
 * property, which picks a device at the moment of the call. The bound properties raise change
 * notifications so the view refreshes after each read. While the screen is active, it listens to
 * the status events of both devices and writes each event, prefixed with the sending device's
 * type, into FirmwareUpdateStatus.
 */
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Quadavex.LiveArc.DevicesAPI;

namespace SerialTestApplication.ViewModels
{
    /// <summary>
    /// Screen for the firmware of the smart gun or the smart stinger's router box, whichever is
    /// checked: its versions, an upgrade from an Intel hex file, cancel and reset. The upgrade's
    /// progress is shown as its last status.
    /// </summary>
    public class FirmwareUpdateViewModel : Screen, IScreenTabItem
    {
        /// <summary>
        /// Starts true so the gun shows as chosen when the screen opens; setting this flag never
        /// clears the stinger flag, and the stinger flag never clears this one.
        /// </summary>
        private bool _isSmartgunChecked = true;
        public bool IsSmartgunChecked
        {
            get { return _isSmartgunChecked; }
            set
            {
                _isSmartgunChecked = value;
                NotifyOfPropertyChange(() => IsSmartgunChecked);
            }
        }

        private bool _isSmartStingerChecked;
        public bool IsSmartStingerChecked
        {
            get { return _isSmartStingerChecked; }
            set
            {
                _isSmartStingerChecked = value;
                NotifyOfPropertyChange(() => IsSmartStingerChecked);
            }
        }

        private string _firmwareVersion;
        public string FirmwareVersion
        {
            get { return _firmwareVersion; }
            set
            {
                _firmwareVersion = value;
                NotifyOfPropertyChange(() => FirmwareVersion);
            }
        }

        private string _hardwareVersion;
        public string HardwareVersion
        {
            get { return _hardwareVersion; }
            set
            {
                _hardwareVersion = value;
                NotifyOfPropertyChange(() => HardwareVersion);
            }
        }

        private string _applicationType;
        public string ApplicationType
        {
            get { return _applicationType; }
            set
            {
                _applicationType = value;
                NotifyOfPropertyChange(() => ApplicationType);
            }
        }

        /// <summary>
        /// A plain auto-property without a change notification: code that sets it will not refresh
        /// the view. Its value is handed to FirmwareManager.UpgradeFirmware as the boot loader
        /// flag.
        /// </summary>
        public bool IsBootLoaderUpgrade { get; set; }

        /// <summary>
        /// The Intel hex file that UpgradeFirmware programs.
        /// </summary>
        public string FirmwareFilePath { get; set; }

        private string _firmwareUpdateStatus;
        public string FirmwareUpdateStatus
        {
            get { return _firmwareUpdateStatus; }
            set
            {
                _firmwareUpdateStatus = value;
                NotifyOfPropertyChange(() => FirmwareUpdateStatus);
            }
        }

        /// <summary>
        /// Only the stinger flag is read: true gives the router box's manager and false gives the
        /// gun's. With both boxes checked the stinger is used, and with neither the gun is used.
        /// The choice is made again on every access, so if the boxes change during an upgrade,
        /// Cancel and Reset go to the newly chosen device.
        /// </summary>
        private FirmwareManager FirmwareManager
        {
            get
            {
                return IsSmartStingerChecked
                    ? Devices.CommunicationManager.SmartStingerManager.FirmwareManager
                    : Devices.CommunicationManager.SmartGunManager.FirmwareManager;
            }
        }

        public FirmwareUpdateViewModel()
        {
            DisplayName = "Firmware Update";
        }

        /// <summary>
        /// Statuses of both devices are shown while the screen is active.
        /// </summary>
        protected override async Task OnActivatedAsync(CancellationToken cancellationToken)
        {
            // Both managers are subscribed whatever box is checked, so a status from either device
            // shows; the prefix written in the handler tells them apart.
            await base.OnActivatedAsync(cancellationToken);
            Devices.CommunicationManager.SmartGunManager.FirmwareManager.UpgradeStatus += FirmwareManager_UpgradeStatus;
            Devices.CommunicationManager.SmartStingerManager.FirmwareManager.UpgradeStatus += FirmwareManager_UpgradeStatus;
        }

        protected override async Task OnDeactivateAsync(bool close, CancellationToken cancellationToken)
        {
            // Each unsubscribe must match a subscribe in OnActivatedAsync. C# events keep
            // duplicate delegates, so a subscription left in place would deliver every status
            // twice after the next activation.
            await base.OnDeactivateAsync(close, cancellationToken);
            Devices.CommunicationManager.SmartGunManager.FirmwareManager.UpgradeStatus -= FirmwareManager_UpgradeStatus;
            Devices.CommunicationManager.SmartStingerManager.FirmwareManager.UpgradeStatus -= FirmwareManager_UpgradeStatus;
        }

        public void ReadFirmwareVersion()
        {
            FirmwareVersion = FirmwareManager.GetFirmwareVersion();
        }

        public void ReadHardwareVersion()
        {
            HardwareVersion = FirmwareManager.GetHardwareVersion();
        }

        public void ReadApplicationType()
        {
            // ToString on the application type enum shows the member's name.
            ApplicationType = FirmwareManager.GetApplicationType().ToString();
        }

        /// <summary>
        /// The file is read whole before programming starts; the await ends when the upgrade has
        /// finished, and its statuses report the progress.
        /// </summary>
        public async Task UpgradeFirmware()
        {
            // A null or missing path throws in the StreamReader constructor, before any command
            // reaches the device. The using block disposes the reader only after the awaited
            // upgrade has returned, so the reader stays open for the whole upgrade.
            using (var file = new StreamReader(FirmwareFilePath))
            {
                await FirmwareManager.UpgradeFirmware(file, IsBootLoaderUpgrade);
            }
        }

        public void CancelUpgrade()
        {
            FirmwareManager.Cancel();
        }

        public void Reset()
        {
            FirmwareManager.Reset();
        }

        private void FirmwareManager_UpgradeStatus(object sender, FirmwareManager.FirmwareUpgradeStatus status, string info)
        {
            // Requires the event's sender to be a FirmwareManager, or the cast throws
            // InvalidCastException. With status ProgrammingComplete and an empty info, the text is
            // the device type, ": ProgrammingComplete" and a trailing space.
            FirmwareUpdateStatus = ((FirmwareManager)sender).DeviceType + ": " + status + " " + info;
        }
    }
}
