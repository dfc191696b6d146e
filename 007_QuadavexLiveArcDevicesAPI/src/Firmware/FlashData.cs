/*
 * Holds one chunk of firmware bytes with its flash start address, plus the comparison that
 * FlashSector.sort uses to order chunks.
 */
using System;

namespace Quadavex.LiveArc.DevicesAPI.Firmware
{
    public class FlashData
    {
        public UInt32 startAddress { get; set; }
        public byte[] data { get; set; }

        /// <summary>
        /// Keeps the caller's array reference; FlashContent.addData passes a freshly copied array
        /// for each slice.
        /// </summary>
        public FlashData(UInt32 startAddressIn, byte[] dataIn)
        {
            this.data = dataIn;
            this.startAddress = startAddressIn;
        }

        /// <summary>
        /// Null chunks sort first and the rest ascend by startAddress; equal addresses give 0, and
        /// because List.Sort is unstable their order afterwards is unspecified.
        /// </summary>
        public static int CompareByStartAddress(FlashData left, FlashData right)
        {
            int result = 0;

            if (left == null)
            {
                if (right == null)
                {
                    result = 0;
                }
                else
                {
                    result = -1;
                }
            }
            else if (right == null)
            {
                result = 1;
            }
            else
            {
                if (left.startAddress > right.startAddress)
                {
                    result = 1;
                }
                else if (left.startAddress == right.startAddress)
                {
                    result = 0;
                }
                else
                {
                    result = -1;
                }
            }

            return result;
        }
    }
}
