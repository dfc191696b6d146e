/*
 * Keeps separate rolling averages of arc voltage and current, fed one timestamped sample pair at a
 * time. The two averagers are created only by Initialize, which uses the window properties as
 * their Interval. Until then, Update does nothing and both averages read 0.0. Calling Initialize
 * again discards the samples collected so far and starts both averages afresh, which is how the
 * streamer resets it on each Start.
 */
using System.Diagnostics;
using log4net;
using Quadavex.LiveArc.Mathematics;
namespace Quadavex.LiveArc.Realtime.Utilities
{
    public class ArcCharacteristicsAverager
    {
        internal static readonly ILog log = LogManager.GetLogger(typeof(ArcCharacteristicsAverager));

        private ConcurrentTimedRollingAverage _voltsRollingAverager;
        private ConcurrentTimedRollingAverage _ampsRollingAverager;

        /// <summary>
        /// Read only by Initialize, so changing a window afterwards has no effect until Initialize
        /// runs again.
        /// </summary>
        public int VoltsAveragerWindow { get; set; }
        public int AmpsAveragerWindows { get; set; }

        public double VoltsAverage
        {
            get
            {
                return _voltsRollingAverager != null ? _voltsRollingAverager.Average : 0.0;
            }
        }

        public double AmpsAverage
        {
            get
            {
                return _ampsRollingAverager != null ? _ampsRollingAverager.Average : 0.0;
            }
        }

        /// <summary>
        /// Both windows default to 30 here, though the streamer overwrites them with its own values
        /// before calling Initialize.
        /// </summary>
        public ArcCharacteristicsAverager()
        {
            VoltsAveragerWindow = 30;
            AmpsAveragerWindows = 30;
        }

        public void Initialize()
        {
            log.Debug("ArcCharactersisticsAverager.Initialize()");
            _voltsRollingAverager = new ConcurrentTimedRollingAverage
            {
                Interval = VoltsAveragerWindow
            };
            _ampsRollingAverager = new ConcurrentTimedRollingAverage
            {
                Interval = AmpsAveragerWindows
            };
        }

        public void Update(float voltage, float amps, long timestamp)
        {
            if (_voltsRollingAverager != null)
            {
                _voltsRollingAverager.Add(voltage, timestamp);
            }

            if (_ampsRollingAverager != null)
            {
                _ampsRollingAverager.Add(amps, timestamp);
            }
        }


    }
}
