using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Quadavex.LiveArc.DevicesAPI.Firmware;

namespace Quadavex.LiveArc.Update.SmartGun
{
    /// <summary>
    /// Flashes a .hex image into a 2.x gun through the old communications library, sector by
    /// sector as FirmwareManager does for 3.x devices: each sector of the image's region is erased,
    /// then written in blocks of 124 bytes. Invalidating the old image and resetting the gun is
    /// left to the caller once ProgrammingComplete is reported.
    /// </summary>
    public class FirmwareUpgrader
    {
        public enum FirmwareUpgradeStatus
        {
            InputFileReadFailed,
            ProgrammingStartAppRunningVerifyFailed,
            ErasingAddress,
            ProgrammingAddress,
            ProgrammingComplete
        }

        public delegate void UpgradeStatusChanged(object sender, FirmwareUpgradeStatus status, string info);

        /// <summary>
        /// Flash regions, as in FlashContent: the bootloader's four 16 KB sectors and the
        /// application's three 128 KB sectors.
        /// </summary>
        private const uint BootloaderStart = 0x8000000, BootloaderSectorSize = 0x4000;
        private const uint ApplicationStart = 0x8020000, ApplicationSectorSize = 0x20000;
        private const int BlockSize = 124;

        private volatile bool _upgradeInProgress;

        /// <summary>
        /// Reads the file, then programs it on a pool thread; progress and the end are reported
        /// through statusChanged with sender as its sender. A bootloader is only written while the
        /// application runs, since the running image cannot rewrite itself.
        /// </summary>
        public void upgrade(object sender, UpgradeStatusChanged statusChanged, bool isBootloaderUpgrade, string hexPath)
        {
            uint start = isBootloaderUpgrade ? BootloaderStart : ApplicationStart;
            uint sectorSize = isBootloaderUpgrade ? BootloaderSectorSize : ApplicationSectorSize;
            int sectorCount = isBootloaderUpgrade ? 4 : 3;

            byte[] image = ReadImage(hexPath, start, sectorSize * (uint)sectorCount);
            if (image == null)
            {
                statusChanged(sender, FirmwareUpgradeStatus.InputFileReadFailed, "");
                return;
            }

            _upgradeInProgress = true;
            Task.Run(() =>
            {
                if (isBootloaderUpgrade && SmartGunCommunicationsLibrary.readImageType() != SmartGunCommunicationsLibrary.FirmwareImageType_t.FIRMWARE_APPLICATION_IMAGE)
                {
                    _upgradeInProgress = false;
                    statusChanged(sender, FirmwareUpgradeStatus.ProgrammingStartAppRunningVerifyFailed, "");
                    return;
                }

                for (uint sector = 0; _upgradeInProgress && sector < image.Length; sector += sectorSize)
                {
                    statusChanged(sender, FirmwareUpgradeStatus.ErasingAddress, "0x" + Convert.ToString(start + sector, 16));
                    SmartGunCommunicationsLibrary.eraseFlashSector(start + sector);

                    for (uint offset = sector; _upgradeInProgress && offset < sector + sectorSize; offset += BlockSize)
                    {
                        byte[] block = new byte[Math.Min(BlockSize, sector + sectorSize - offset)];
                        Array.Copy(image, offset, block, 0, block.Length);
                        // An erased flash already reads 0xFF.
                        if (block.Any(b => b != 0xFF))
                        {
                            statusChanged(sender, FirmwareUpgradeStatus.ProgrammingAddress, "0x" + Convert.ToString(start + offset, 16));
                            SmartGunCommunicationsLibrary.programFlashData(start + offset, block, (byte)block.Length);
                        }
                    }
                }

                if (_upgradeInProgress)
                {
                    _upgradeInProgress = false;
                    statusChanged(sender, FirmwareUpgradeStatus.ProgrammingComplete, "");
                }
            });
        }

        public void cancel()
        {
            _upgradeInProgress = false;
        }

        /// <summary>
        /// The region's bytes as the file sets them, 0xFF elsewhere; null when the file is not
        /// valid Intel hex or writes outside the region.
        /// </summary>
        private static byte[] ReadImage(string hexPath, uint start, uint length)
        {
            byte[] image = Enumerable.Repeat((byte)0xFF, (int)length).ToArray();
            bool isFirstRecord = true;

            foreach (string line in File.ReadLines(hexPath).Where(l => l.Length > 0))
            {
                HexRecordParser record = new HexRecordParser(line);
                if (isFirstRecord)
                {
                    // The extended address is kept between files; a new file starts from 0.
                    record.reset();
                    isFirstRecord = false;
                }

                if (!record.isValid())
                {
                    return null;
                }

                if (record.getRecordType() == HexRecordParser.RecordType.S4)
                {
                    new ExtendedLinearAddressRecord(line).process();
                }
                else if (record.getRecordType() == HexRecordParser.RecordType.S0)
                {
                    uint address = record.getAddress();
                    byte[] data = record.getData();
                    if (address < start || address + data.Length > start + length)
                    {
                        return null;
                    }
                    data.CopyTo(image, address - start);
                }
            }

            return image;
        }
    }
}
