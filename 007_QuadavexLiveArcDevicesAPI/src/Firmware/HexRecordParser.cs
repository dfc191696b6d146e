/*
 * Parses one Intel HEX text line into its address, record type and data bytes after checking its
 * checksum. To the address it reports, it adds an extended linear address offset held in a static
 * field shared by every instance. FirmwareManager first reads each line through a plain instance
 * to learn its type, then reparses it as a subclass to act on it. So an offset record changes the
 * addresses of all data lines read after it.
 */
using System;

namespace Quadavex.LiveArc.DevicesAPI.Firmware
{
    public class HexRecordParser
    {
        /// <summary>
        /// Values match the Intel HEX record type byte: 0 data, 1 end of file, 4 extended linear
        /// address, 5 start linear address.
        /// </summary>
        public enum RecordType
        {
            S0 = 0,
            S1 = 1,
            S4 = 4,
            S5 = 5
        };

        private RecordType _recordType;
        private byte[] _data;

        private bool _isValid;

        private uint _address;
        /// <summary>
        /// Static, so one offset is shared by all instances until reset() clears it.
        /// </summary>
        protected static uint _extendedLinearAddressOffset;

        public RecordType getRecordType()
        {
            return _recordType;
        }

        public byte[] getData()
        {
            return _data;
        }

        // this is the linear address as a result of the current Extended Linear Address offset or 0 if none
        public uint getAddress()
        {
            // With offset 0x00010000 and record address 0x1234 this returns 0x00011234.
            return _address + _extendedLinearAddressOffset;
        }

        public bool isValid()
        {
            // True only when the checksum passed and the type byte is one of the four enum values;
            // types 2 and 3 are rejected.
            return _isValid && (_recordType == RecordType.S0 || _recordType == RecordType.S1 ||
                _recordType == RecordType.S4 || _recordType == RecordType.S5);
        }

        public HexRecordParser(string fileLine)
        {
            load(fileLine);
        }

        public void reset()
        {
            // Clears the shared offset for every instance, so later addresses start from zero
            // again.
            _extendedLinearAddressOffset = 0;
        }

        /// <summary>
        /// Load a intel hex record.  See:
        /// https://en.wikipedia.org/wiki/Intel_HEX
        /// </summary>
        public void load(string fileLine)
        {
            // A line not starting with ':' leaves _isValid false, so isValid() rejects it.
            if (fileLine[0] == ':')
            {
                byte[] hexRecord = StringToByteArray(fileLine.Substring(1));

                _isValid = VerifyChecksum(hexRecord);
                if (_isValid)
                {
                    // Byte 0 is the data length, bytes 1-2 the big-endian address (0x12,0x34 gives
                    // 0x1234), byte 3 the type and the last byte the checksum.
                    _address = ((uint)hexRecord[1] << 8) + (uint)hexRecord[2];
                    // Five bytes are not data, so a 21-byte record holds 16 data bytes.
                    _data = new byte[hexRecord.Length - 5];
                    // fill the data array
                    Array.Copy(hexRecord, 4, _data, 0, (hexRecord.Length - 5));
                    _recordType = (RecordType)hexRecord[3];
                }
                else
                {
                    _address = 0;
                    // An invalid record gets a single zero byte rather than a null array.
                    _data = new byte[1];
                    _data[0] = 0;
                }
            }
        }

        private static byte[] StringToByteArray(string hexString)
        {
            // Each byte needs two hex digits, so an odd count cannot be split and throws.
            if (((hexString.Length) % 2) == 1)
            {
                throw new Exception("Invalid Record Format");
            }

            byte[] hexBytes = new byte[hexString.Length / 2];
            for (int i = 0; i < hexString.Length / 2; ++i)
            {
                hexBytes[i] = (byte)((GetHexVal(hexString[(i * 2)]) << 4) +
                    (GetHexVal(hexString[((i * 2) + 1)])));
            }

            return hexBytes;
        }

        private static int GetHexVal(char hexChar)
        {
            int val = (int)hexChar;
            // ASCII '0'-'9' (48-57) subtract 48; higher codes subtract 55, so uppercase 'A' (65)
            // gives 10 and 'F' gives 15.
            return val - (val < 58 ? 48 : 55);
        }

        private bool VerifyChecksum(byte[] data)
        {
            uint sum = 0;
            for (int i = 0; i < data.Length; ++i)
            {
                sum += data[i];
            }

            // The checksum byte makes the whole record sum to a multiple of 256, e.g. 0x01 and
            // 0xFF sum to 0x100.
            _isValid = ((sum & 0xFF) == 0);

            return _isValid;
        }
    }
}
