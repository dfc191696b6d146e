/*
 * Keeps separate time-windowed rolling averages of voltage and current. The window widths are set
 * first, Initialize builds fresh averagers from them, and Update feeds each sample to both
 * averagers under one timestamp.
 */
namespace SerialTestApplication.Utilities
{
    public class ArcCharacteristicsAverager
    {
        private ConcurrentTimedRollingAverage _voltsRollingAverager = null;
        private ConcurrentTimedRollingAverage _ampsRollingAverager = null;

        public int VoltsAveragerWindow { get; set; }
        public int AmpsAveragerWindows { get; set; }

        /// <summary>
        /// Reads 0 only before Initialize; after it, an averager that has no samples yet divides
        /// zero by zero and gives NaN.
        /// </summary>
        public double VoltsAverage { get { return _voltsRollingAverager == null ? 0 : _voltsRollingAverager.Average; } }
        public double AmpsAverage { get { return _ampsRollingAverager == null ? 0 : _ampsRollingAverager.Average; } }

       

        public ArcCharacteristicsAverager()
        {
            VoltsAveragerWindow = 30;
            AmpsAveragerWindows = 30;
        }

        public void Initialize()
        {
            // Calling this again discards all earlier samples, and later changes to the window
            // widths take effect only here.
            _voltsRollingAverager = new ConcurrentTimedRollingAverage() { Interval = VoltsAveragerWindow };
            _ampsRollingAverager = new ConcurrentTimedRollingAverage() { Interval = AmpsAveragerWindows };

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
