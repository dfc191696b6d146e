using System;
using System.Text;
using CommonEventData.EventData;

namespace SerialTestApplication.Utilities
{
    /// <summary>
    /// Reads a device's debug event log entry by entry, from index 0 up to the first empty entry,
    /// one line per entry.
    /// </summary>
    public static class DebugEventLog
    {
        public static string Read(Func<byte, DebugEventLogNetworkEventData> readEntry)
        {
            var sb = new StringBuilder();
            for (int index = 0; index <= byte.MaxValue; index++)
            {
                var entry = readEntry((byte)index);
                if (entry.TimeStamp_ms == 0 && entry.Id == 0 && entry.Line == 0)
                {
                    break;
                }
                sb.AppendLine(String.Format("{0}: {1} ms, id {2}, line {3}, unit {4}, data {5}",
                    entry.Index, entry.TimeStamp_ms, entry.Id, entry.Line, entry.UNID, BitConverter.ToString(entry.Data)));
            }
            return sb.ToString();
        }
    }
}
