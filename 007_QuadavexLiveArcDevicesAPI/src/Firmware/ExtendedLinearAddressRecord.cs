/*
 * Turns the record's two data bytes into the upper 16 bits of the shared address offset, e.g.
 * 0x00,0x01 gives 0x00010000.
 */
namespace Quadavex.LiveArc.DevicesAPI.Firmware
{
    public class ExtendedLinearAddressRecord : HexRecordParser
    {
        public ExtendedLinearAddressRecord(string fileLine)
            : base(fileLine)
        {
        }

        public void process()
        {
            byte[] data = getData();
            _extendedLinearAddressOffset = (((uint)data[0] << 24) + ((uint)data[1] << 16));
        }
    }
}
