// Stand-in for MicroLibrary.MicroTimer, the microsecond timer that 008's Camera polls the tracking
// cameras with: a periodic timer on its own background thread, timed with a Stopwatch. Abort ends
// the thread after the running callback instead of Thread.Abort, which .NET no longer supports.
using System;
using System.Diagnostics;
using System.Threading;

namespace MicroLibrary
{
    public class MicroTimerEventArgs : EventArgs
    {
    }

    public class MicroTimer
    {
        public delegate void MicroTimerElapsedEventHandler(object sender, MicroTimerEventArgs timerEventArgs);

        public event MicroTimerElapsedEventHandler MicroTimerElapsed;

        private readonly long _intervalMicroseconds;
        private volatile bool _stopRequested;
        private Thread _thread;

        /// <summary>
        /// A tick that comes due more than this many microseconds late is skipped.
        /// </summary>
        public long IgnoreEventIfLateBy { get; set; } = long.MaxValue;

        public MicroTimer(long intervalMicroseconds)
        {
            _intervalMicroseconds = intervalMicroseconds;
        }

        public bool Enabled
        {
            get { return _thread != null && _thread.IsAlive && !_stopRequested; }
            set
            {
                if (value) Start();
                else _stopRequested = true;
            }
        }

        public void Start()
        {
            if (Enabled) return;
            _stopRequested = false;
            _thread = new Thread(Run) { IsBackground = true, Priority = ThreadPriority.Highest };
            _thread.Start();
        }

        /// <summary>
        /// Stops the timer and waits up to the timeout for a running callback to end; false if it
        /// did not. Called from the timer's own callback it does not wait.
        /// </summary>
        public bool StopAndWait(int timeoutInMilliseconds)
        {
            _stopRequested = true;
            return _thread == null || _thread == Thread.CurrentThread || _thread.Join(timeoutInMilliseconds);
        }

        public void Abort()
        {
            _stopRequested = true;
        }

        private void Run()
        {
            var clock = Stopwatch.StartNew();
            long next = _intervalMicroseconds;
            while (!_stopRequested)
            {
                long now = clock.ElapsedTicks * 1000000 / Stopwatch.Frequency;
                if (now < next)
                {
                    if (next - now > 1500) Thread.Sleep(1);
                    else Thread.Yield();
                    continue;
                }
                if (now - next <= IgnoreEventIfLateBy)
                {
                    MicroTimerElapsed?.Invoke(this, new MicroTimerEventArgs());
                }
                next += _intervalMicroseconds;
            }
        }
    }
}
