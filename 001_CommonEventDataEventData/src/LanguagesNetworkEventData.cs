/*
 * Holds the display language as a packed one-byte payload. Size, measured once by Marshal.SizeOf,
 * comes to 1.
 */
using System.Runtime.InteropServices;

namespace CommonEventData.EventData
{
    /// <summary>
    /// Language of the gun's display.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class LanguagesNetworkEventData
    {
        public static readonly int Size = Marshal.SizeOf(typeof(LanguagesNetworkEventData));

        public Languages_t Language;
    }
}
