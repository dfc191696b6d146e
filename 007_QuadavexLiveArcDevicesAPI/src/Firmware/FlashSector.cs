/*
 * Writes the chunks that fall in one flash sector to the device through a FirmwareManager. program
 * reports status, erases the sector, then packs chunk bytes into 124-byte blocks starting at the
 * sector start and sends each block, skipping any block that is all 0xFF. Chunks are read from the
 * front of the list and removed as they finish, so the list must be sorted and free of gaps. A
 * volatile flag, set by program and cleared by cancel, lets the loops stop early.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

namespace Quadavex.LiveArc.DevicesAPI.Firmware
{
    public class FlashSector
    {
        private static Stopwatch stopwatch = new Stopwatch();
        private static bool stopwatchStarted = false;

        /// <summary>
        /// Properties
        /// </summary>
        public UInt32 startAddress { get; set; }
        public UInt32 endAddress { get; set; }

        /// <summary>
        /// Member Variables
        /// </summary>
        List<FlashData> _data = new List<FlashData>();
        /// <summary>
        /// Volatile so that a clear made by cancel from another thread is seen by the running
        /// loops.
        /// </summary>
        private volatile bool _upgradeInProgress = false;

        private class debugInfo
        {
            public long timestamp;
            public UInt32 address;

            public debugInfo(long timestampIn, UInt32 addressIn)
            {
                this.timestamp = timestampIn;
                this.address = addressIn;
            }
        };

        #region Public Methods

        public FlashSector(UInt32 startAddressIn, UInt32 endAddressIn)
        {
            this.startAddress = startAddressIn;
            this.endAddress = endAddressIn;
        }

        public void addData(UInt32 startAddressIn, byte[] dataIn)
        {
            FlashData newData = new FlashData(startAddressIn, dataIn);
            this._data.Add(newData);
        }

        public void reset()
        {
            this._data = new List<FlashData>();
        }

        public void sort()
        {
            this._data.Sort(FlashData.CompareByStartAddress);
        }

        /// <summary>
        /// A call made before program has no lasting effect, because program sets the flag again.
        /// </summary>
        public void cancel()
        {
            this._upgradeInProgress = false;
        }

        /// <summary>
        /// Returns false if the first chunk does not start at startAddress, if chunks leave a gap,
        /// if a block address is not 4-byte aligned, or if the write was cancelled. A sector with
        /// no chunks is only erased and returns true.
        /// </summary>
        public bool program(FirmwareManager firmwareManager, FirmwareManager.UpgradeStatusChanged statusChanged)
        {
            if (!FlashSector.stopwatchStarted)
            {
                FlashSector.stopwatchStarted = true;

                FlashSector.stopwatch.Start();
            }

            bool result = true;

            /* Update the status */
            this._upgradeInProgress = true;
            if (statusChanged != null)
            {
                statusChanged(firmwareManager, FirmwareManager.FirmwareUpgradeStatus.ErasingAddress, "0x" + Convert.ToString(startAddress, 16));
            }

            /* Erase flash */
            firmwareManager.EraseFlashSector(startAddress);

            /* Build buffer */
            byte[] flashBuffer = new byte[124];
            byte count = 0;

            /* Program the data */
            UInt32 currentAddress = startAddress;
            UInt32 index = 0;
            FlashData data = null;
                        
            if (this._data.Count() > 0)
            {
                data = this._data.First();
            }

            if (data != null)
            {
                /* Verify that that start address of the first data is the start address of the sector */
                if (currentAddress != data.startAddress)
                    result = false;
            }


            // The endAddress + 1 bound lets the sector's last byte be written. Each pass sends one
            // block: 300 bytes at the sector start go out as 124, 124 and 52 bytes at offsets 0,
            // 0x7C and 0xF8.
            while (result == true && currentAddress < endAddress + 1 &&this._upgradeInProgress == true)
            {
                count = 0;

                /* Address must be 4 byte aligned */
                if ((currentAddress % 4 != 0) == true)
                {
                    result = false;
                    break;
                }

                /* Build the buffer */
                while (this._upgradeInProgress == true && count < 124 && data != null && result == true)
                {
                    if (index < data.data.Count()) /* Still more data to flash */
                    {
                        flashBuffer[count] = data.data[index];
                        index++;
                        count++;
                    }
                    else /* Move onto the next data packet */
                    {
                        // A used-up chunk is removed, and the next one must start at
                        // currentAddress + count, where its first byte lands, so two chunks can
                        // share one block.
                        this._data.Remove(data);

                        if (this._data.Count() > 0)
                        {
                            data = this._data.First();
                            index = 0;

                            /* Check for non-contiguous data */
                            if ((currentAddress + count) != data.startAddress)
                            {
                                // Bytes packed before the gap are still programmed below before
                                // the loop ends.
                                result = false;
                            }
                        }
                        else
                        {
                            // data still refers to the finished chunk, so no further bytes are
                            // packed and the loop ends.
                            break;
                        }
                    }
                }

                /* Program the buffer */
                if (count > 0)
                {
                    if (statusChanged != null)
                    {
                        statusChanged(firmwareManager, FirmwareManager.FirmwareUpgradeStatus.ProgrammingAddress, "0x" + Convert.ToString(currentAddress, 16));
                    }

                    /* Avoid programming the flash with all FFs since it is already erases and has the same affect */
                    bool dataUnchanged = true;

                    for (int i = 0; i < count; i++)
                    {
                        if (flashBuffer[i] != 0xFF)
                        {
                            dataUnchanged = false;
                            break;
                        }
                    }

                    if (!dataUnchanged)
                    {
                        // Only the count bytes built for this block: the rest of the buffer still
                        // holds the previous block.
                        firmwareManager.ProgramFlashData(currentAddress, flashBuffer.Take(count).ToArray());
                    }

                    // Advances even when the write was skipped, keeping the next block at its true
                    // address.
                    currentAddress += count;
                }
                else
                {
                    /* No more data for this sector */
                    break;
                }
            }

            /* Remove the last data if it needs to be */
            if (data != null)
            {
                // Drops the chunk being read when the loop stopped, even if only part of it was
                // written; later chunks stay in the list.
                this._data.Remove(data);
            }

            if (this._upgradeInProgress == false)
            {
                result = false;
            }

            return result;
        }

        #endregion

    }
}
