/*
 * Splits firmware data into per-sector chunks and writes them to a device sector by sector. The
 * constructor picks one of three fixed address maps and creates a FlashSector for each range.
 * addData cuts each incoming block at sector boundaries and hands the pieces to the matching
 * sectors. sort must run before program, because each sector writes its chunks in list order and
 * rejects gaps. cancel and program share _currentFlashSector, the index of the sector being
 * written.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace Quadavex.LiveArc.DevicesAPI.Firmware
{
    public class FlashContent
    {
        public class FlashSectorMapEntry
        {
            public FlashSectorMapEntry(UInt32 startAddressIn, UInt32 endAddressIn)
            {
                startAddress = startAddressIn;
                endAddress = endAddressIn;
            }

            /// <summary>
            /// Properties
            /// </summary>
            public UInt32 startAddress { get; set; }
            public UInt32 endAddress { get; set; }
        }

        public enum UpgradeType
        {
            BootloaderData = 0,
            ApplicationData,
            ConfigurationData,
        };

        /// <summary>
        /// Member Variables
        /// </summary>
        private const UInt32 INVALID_ADDRESS = 0xFFFFFFFF;

        FlashSectorMapEntry[] _flashSectorMap;
        /// <summary>
        /// Moves past the last sector once every sector has been written or cancel has run.
        /// </summary>
        int _currentFlashSector = 0;
        /// <summary>
        /// Three contiguous 0x20000-byte ranges, so data running off the end of one continues at
        /// the start of the next.
        /// </summary>
        private static FlashSectorMapEntry[] _applicationFlashSectorMap = new FlashSectorMapEntry[]
        {
            new FlashSectorMapEntry(0x8020000, 0x803FFFF),
            new FlashSectorMapEntry(0x8040000, 0x805FFFF),
            new FlashSectorMapEntry(0x8060000, 0x807FFFF)
        };

        private static FlashSectorMapEntry[] _bootloaderFlashSectorMap = new FlashSectorMapEntry[]
        {
            new FlashSectorMapEntry(0x8000000, 0x8003FFF),
            new FlashSectorMapEntry(0x8004000, 0x8007FFF),
            new FlashSectorMapEntry(0x8008000, 0x800BFFF),
            new FlashSectorMapEntry(0x800C000, 0x800FFFF)
        };

        private static FlashSectorMapEntry[] _configurationFlashSectorMap = new FlashSectorMapEntry[]
        {
            new FlashSectorMapEntry(0x8001000, 0x8001FFF),
        };


        private List<FlashSector> _flashSectors = new List<FlashSector>();


        #region Public Methods

        public FlashContent(UpgradeType type)
        {
            switch (type)
            {
                case UpgradeType.BootloaderData:
                    this._flashSectorMap = _bootloaderFlashSectorMap;
                    break;
                case UpgradeType.ApplicationData:
                    this._flashSectorMap = _applicationFlashSectorMap;
                    break;
                case UpgradeType.ConfigurationData:
                // Any value outside the enum, such as a cast integer, also gets the configuration
                // map.
                default: // Default to configuration data
                    this._flashSectorMap = _configurationFlashSectorMap;
                    break;
            }

            for (int i = 0; i < this._flashSectorMap.Count(); i++)
            {
                this._flashSectors.Add(new FlashSector(_flashSectorMap[i].startAddress, _flashSectorMap[i].endAddress));
            }
        }

        /// <summary>
        /// Returns true only when every byte of dataIn lands in some sector; empty input stores
        /// nothing and returns true.
        /// </summary>
        public bool addData(UInt32 startAddressIn, byte[] dataIn)
        {
            UInt32 remainingData = 0;

            for (int i = 0; i < this._flashSectors.Count(); i++)
            {
                // Sectors are visited in ascending order and startAddressIn advances after each
                // slice, so a block crossing a boundary continues in the next sector. Example with
                // the application map: 32 bytes at 0x803FFF0 would end at 0x804000F, past
                // 0x803FFFF, so dataCount is clipped to 16 and the other 16 bytes go to 0x8040000.
                if (this._flashSectors[i].startAddress <= startAddressIn && this._flashSectors[i].endAddress >= startAddressIn && remainingData < dataIn.Count())
                {
                    UInt32 dataCount = (UInt32)dataIn.Count() - remainingData;

                    if (this._flashSectors[i].endAddress < (startAddressIn + dataCount - 1))
                    {
                        dataCount = this._flashSectors[i].endAddress - (startAddressIn) + 1;
                    }

                    byte[] data = new byte[dataCount];

                    Array.Copy(dataIn, remainingData, data, 0, dataCount);

                    this._flashSectors[i].addData(startAddressIn, data);

                    startAddressIn += dataCount;
                    remainingData += dataCount;
                }
            }

            // Bytes that start before or run past the mapped ranges leave the count short and give
            // false; slices already stored stay in their sectors.
            return remainingData >= dataIn.Count() ? true : false;
        }

        public void sort()
        {
            for (int i = 0; i < this._flashSectors.Count(); i++)
            {
                this._flashSectors[i].sort();
            }
        }

        /// <summary>
        /// Clears the current sector's in-progress flag, which ends its write loop, and moves the
        /// index past the end so program starts no further sector.
        /// </summary>
        public void cancel()
        {
            if (this._currentFlashSector < this._flashSectors.Count())
            {
                this._flashSectors[this._currentFlashSector].cancel();
                this._currentFlashSector = this._flashSectors.Count();
            }
        }

        /// <summary>
        /// Erases and writes every sector in map order, including sectors with no data; a sector's
        /// return value does not stop the loop.
        /// </summary>
        public void program(FirmwareManager firmwareManager, FirmwareManager.UpgradeStatusChanged statusChanged)
        {
            /* Program all of the ranges */
            this._currentFlashSector = 0;
            while (this._currentFlashSector < this._flashSectors.Count())
            {
                this._flashSectors[this._currentFlashSector].program(firmwareManager, statusChanged);
                this._currentFlashSector++;
            }
        }
        #endregion
    }
}
