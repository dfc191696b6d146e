using System.Runtime.InteropServices;

namespace Multimedia
{
    using System.Security;
    using System.Threading;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Sequential layout keeps the field order as declared, for use in native interop.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct TimerCaps
    {
        /// <summary>
        /// The two ints give the minimum and maximum timer periods, in milliseconds.
        /// </summary>
        public int periodMin;
        public int periodMax;
    }

    /// <summary>
    /// Chooses whether a timer fires once or repeats.
    /// </summary>
    public enum TimerMode
    {
        OneShot,// Event type - Timeout event occurs once, after fuDelay milliseconds. 
        // The timer stops after the event.

        Periodic,// Event type - Timeout event occurs periodically, every fuDelay milliseconds.
        // The timer continues until timeKillEvent is called.
    }
}
