using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// An event with no data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class EmptyEventData
    {
    }
}
