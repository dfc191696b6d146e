using System;
using System.Threading.Tasks;
using System.IO;
using System.Linq;
using Quadavex.LiveArc.DevicesAPI.Utilities;
using Quadavex.LiveArc.DevicesAPI.Firmware;
using ConnectionStatusManager;
using ConnectionStatusManager.EventHandlers;
using ConnectionStatusManager.EventSenders;
using CommonEventData.EventData;

namespace Quadavex.LiveArc.DevicesAPI
{
    /// <summary>
    /// Reads version information and runs an application or bootloader upgrade from an Intel HEX
    /// file, reporting each step through UpgradeStatus.
    /// </summary>
    public class FirmwareManager
    {
        private FlashContent _flashContent;
        public string DeviceType
        {
            get { return _deviceConnection.DeviceID.ToString(); }
        }
        public enum FirmwareUpgradeStatus
        {
            InputFileReadFailed,
            ProgrammingStartJumpingToBootloader,
            ProgrammingStartAppRunningVerifyFailed,
            ErasingAddress,
            ProgrammingAddress,
            ProgrammingSectorComplete,
            ProgrammingCompleteJumpingToApplication,
            ProgrammingComplete,
            PostUpgradeResetFailed,
            ResettingDevice,
            InvalidatingAppImage,
            ResetComplete
        }

        public delegate void UpgradeStatusChanged(object sender, FirmwareUpgradeStatus status, string info);

        /// <summary>
        /// The empty default handler lets UpgradeStatus be raised without a null check.
        /// </summary>
        public event UpgradeStatusChanged UpgradeStatus = delegate { };

        /// <summary>
        /// Delays in milliseconds. Each pass of a reset loop waits about 15 to 16 seconds in total.
        /// </summary>
        private int _postResetDelay1 = 12000;
        private int _postResetDelay2 = 2000;
        private int _postInvalidateAppImageDelay = 1000;
        private int _postProgramDelay = 3000;

        private DeviceConnection _deviceConnection;

        private NetworkEventHandler<FirmwareVersionEventData> _firmwareVersionNetworkEventHandler;
        private NetworkEventSender<FlashProgramEraseData> _flashProgramEraseDataSender;
        private RawNetworkEventSender _invalidateAppImageSender;
        private RawNetworkEventSender _resetSender;
        private RawNetworkEventSender _programFlashDataSender;

        /// <summary>
        /// Volatile because Cancel clears this flag on another thread while Program runs on a
        /// thread-pool thread.
        /// </summary>
        private volatile bool _upgradeInProgress;
        private bool _isBootloaderUpgrade;

        public FirmwareManager(DeviceConnection deviceConnection)
        {
            _deviceConnection = deviceConnection;

            InitializeHandlersAndSenders();
        }

        public string GetFirmwareVersion()
        {
            // Each getter does its own Read, so calling all three means three separate reads.
            return _firmwareVersionNetworkEventHandler.Read(FirmwareVersionEventData.Size).revisionNumber.ToString();
        }

        public string GetHardwareVersion()
        {
            return _firmwareVersionNetworkEventHandler.Read(FirmwareVersionEventData.Size).hardwareRevisionNumber.ToString();
        }

        public FirmwareImageType_t GetApplicationType()
        {
            return _firmwareVersionNetworkEventHandler.Read(FirmwareVersionEventData.Size).type;
        }

        public void EraseFlashSector(uint address)
        {
            FlashProgramEraseData flashProgramEraseData = new FlashProgramEraseData
            {
                addressToErase = address
            };

            _flashProgramEraseDataSender.Send(flashProgramEraseData, false, true);
        }

        public void InvalidateAppImage()
        {
            _invalidateAppImageSender.Send(true , true);
        }

        public void ProgramFlashData(uint addressToWrite, byte[] programData)
        {
            // The payload is the 4-byte address in BitConverter byte order, followed by the data
            // bytes.
            byte[] eventData = BitConverter.GetBytes(addressToWrite);

            eventData = ByteArrayUtility.Combine(eventData, programData);

            _programFlashDataSender.Send(eventData, true, true);
        }

        public void Reset()
        {
            _resetSender.Send(false, false);
        }

        private void InitializeHandlersAndSenders()
        {
            _firmwareVersionNetworkEventHandler = new NetworkEventHandler<FirmwareVersionEventData>(_deviceConnection, GenericEventIDs.FirmwareVersionID);
            _flashProgramEraseDataSender = new NetworkEventSender<FlashProgramEraseData>(_deviceConnection, GenericEventIDs.FlashProgramEraseDataID);
            _invalidateAppImageSender = new RawNetworkEventSender(_deviceConnection, GenericEventIDs.InvalidateAppImageID);
            _resetSender = new RawNetworkEventSender(_deviceConnection, GenericEventIDs.ResetCommandID);
            _programFlashDataSender = new RawNetworkEventSender(_deviceConnection, GenericEventIDs.FlashProgramDataID);
        }

        /// <summary>
        /// Clearing the flag makes Program skip its remaining guarded steps. The final reset loop
        /// still runs once.
        /// </summary>
        public void Cancel()
        {
            if (_upgradeInProgress)
            {
                _flashContent.cancel();
                _upgradeInProgress = false;
            }
        }

        /// <summary>
        /// Upgrade the AVR MCU firmware image from a .hex file
        /// </summary>
        public async Task UpgradeFirmware(StreamReader file, bool isBootloaderUpgrade)
        {
            // Must be set before parseFile, which chooses the FlashContent upgrade type from it.
            _isBootloaderUpgrade = isBootloaderUpgrade;
            if (parseFile(file))
            {
                _upgradeInProgress = true;
                // This await ends when Program has finished the upgrade, and any exception it
                // throws is passed on to the caller.
                await Task.Run(() => Program());
            }
            else
            {
                // Nothing has been sent to the device at this point.
                UpgradeStatus(this, FirmwareUpgradeStatus.InputFileReadFailed, "");
            }
        }

        /// <summary>
        /// Parse the hex file content to a per-sector representation that may
        /// be efficiently programmed using the bootloader
        /// </summary> 
        private bool parseFile(StreamReader file)
        {
            string currentLine;
            bool isLoadDataValid = true;
            bool eofRecordSeen = false;

            _flashContent = new FlashContent((_isBootloaderUpgrade ? 
                FlashContent.UpgradeType.BootloaderData : FlashContent.UpgradeType.ApplicationData));
            while ((currentLine = file.ReadLine()) != null)
            {
                HexRecordParser hrp = new HexRecordParser(currentLine);
                // One bad record fails the whole file, but reading continues to the end.
                if (!hrp.isValid() || eofRecordSeen)
                {
                    isLoadDataValid = false;
                    continue;
                }

                HexRecordParser.RecordType lineRecordType = hrp.getRecordType();
                // Only data records (type 0) and extended linear address records (type 4) are
                // acted on. Types 1 and 5 pass validation and are ignored.
                if (lineRecordType == HexRecordParser.RecordType.S0)
                {
                    DataRecordParser dataRecord = new DataRecordParser(currentLine);
                    if (!dataRecord.process(_flashContent))
                    {
                        isLoadDataValid = false;
                    }
                }
                else if (lineRecordType == HexRecordParser.RecordType.S4)
                {
                    ExtendedLinearAddressRecord extendedLinearAddressRecord = new ExtendedLinearAddressRecord(currentLine);
                    // Sets the static offset that every later data record adds to its address.
                    extendedLinearAddressRecord.process();
                }
            }

            return isLoadDataValid;
        }

        /// <summary>
        /// Program the content
        /// The target device should already be in programming mode from a reset
        /// </summary>
        private async Task Program()
        {
            // Holds the image type that is running before anything is sent to the device.
            string endingAppType = GetApplicationType().ToString();
            UpgradeStatus(this, FirmwareUpgradeStatus.ProgrammingStartJumpingToBootloader, "");
            if (_isBootloaderUpgrade)
            {
                // a bootloader upgrade is only started while the application is running
                if (endingAppType != FirmwareImageType_t.FirmwareImageTypeApplication.ToString())
                {
                    _upgradeInProgress = false;
                    UpgradeStatus(this, FirmwareUpgradeStatus.ProgrammingStartAppRunningVerifyFailed, "");
                }
            }
            else
            {
                // when programming the application we cannot have a valid bootloader jump vector at the same time so we invalidate it
                // then after programming the app image we switch back to bootloader and reset/revert to bootloader
                // because the sequence for programming is from the bootloader
                // loop until we are in the bootloader for the upgrade
                while (_upgradeInProgress && endingAppType != FirmwareImageType_t.FirmwareImageTypeBootloader.ToString())
                {
                    UpgradeStatus(this, FirmwareUpgradeStatus.InvalidatingAppImage, "");
                    InvalidateAppImage();
                    await Task.Delay(_postInvalidateAppImageDelay);

                    // reset from the application or bootloader to bootloader so we can program or 
                    // program and then reset from application to bootloader if we are in application
                    // this is all of the hard wait time required for programming
                    UpgradeStatus(this, FirmwareUpgradeStatus.ResettingDevice, "");
                    Reset();
                    await Task.Delay(_postResetDelay1);
                    endingAppType = GetApplicationType().ToString();
                    UpgradeStatus(this, FirmwareUpgradeStatus.ResetComplete, endingAppType);
                    await Task.Delay(_postResetDelay2);
                }
            }

            // Each step is checked separately so that a Cancel made in between skips the rest.
            if (_upgradeInProgress)
            {
                _flashContent.sort();
            }

            if (_upgradeInProgress)
            {
                // FlashContent reports per-sector progress itself through the event it is passed.
                _flashContent.program(this, UpgradeStatus);
            }

            if (_upgradeInProgress)
            {
                UpgradeStatus(this, FirmwareUpgradeStatus.ProgrammingCompleteJumpingToApplication, "");
            }

            // after programming wait for the watchdog timeout and then check the image type
            await Task.Delay(_postProgramDelay);

            // loop until we are back in the original application type or we have timed out 5 times
            int loopCount = 0;
            // The body always runs at least once, so the device is reset even after a failed start
            // check or a Cancel.
            do
            {
                loopCount++;
                // On the sixth pass failure is reported and the flag cleared, but that pass still
                // completes before the loop exits.
                if (loopCount > 5)
                {
                    UpgradeStatus(this, FirmwareUpgradeStatus.PostUpgradeResetFailed, "");
                    _upgradeInProgress = false;
                }

                // if this is a bootloader upgrade after we finished programming we will be in the new bootloader
                // after the watchdog times out.  We need to detect the timeout and reset the device immediately to determine if
                // the upgrade succeeded and we are still running or if the bootloader failed and we are now running in the
                // original bootloader
                UpgradeStatus(this, FirmwareUpgradeStatus.ResettingDevice, "");
                await Task.Delay(_postResetDelay1);
                Reset();
                await Task.Delay(2000);
                endingAppType = GetApplicationType().ToString();
                UpgradeStatus(this, FirmwareUpgradeStatus.ResetComplete, endingAppType);
                await Task.Delay(_postResetDelay2);

            } while (_upgradeInProgress && endingAppType != FirmwareImageType_t.FirmwareImageTypeApplication.ToString());

            if (_upgradeInProgress)
            {
                // success

                // in some cases this may not be needed but doesn't hurt
                UpgradeStatus(this, FirmwareUpgradeStatus.ProgrammingComplete, "");
                await Task.Delay(1000);
            }

            // Cleared on every path, so a later Cancel does nothing.
            _upgradeInProgress = false;
        }
    }
}
