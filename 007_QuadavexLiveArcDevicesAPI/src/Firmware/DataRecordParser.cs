namespace Quadavex.LiveArc.DevicesAPI.Firmware
{
    public class DataRecordParser : HexRecordParser
    {
        public DataRecordParser(string fileLine)
            : base(fileLine)
        {
        }

        /// <summary>
        /// Process the line, adding its data to the supplied FlashContent
        /// </summary>
        public bool process(FlashContent flashContent)
        {
            byte[] data = getData();
            // Already includes the current extended linear offset. Whatever addData returns
            // decides whether the file is valid.
            uint address = getAddress();
            return flashContent.addData(address, data);
        }
    }
}
