/*
 * Measures the time passed since the first Update after construction or Reset, using long.MinValue
 * to mean that no start has been taken yet. It latches TimeHasElapsed once that span exceeds
 * TriggerTime, and the flag stays true until Reset or ResetToPreviousTime.
 */
namespace Quadavex.LiveArc.Realtime.Utilities
{
    public class TimeTracker
    {
        public long TriggerTime { get; set; }
        public bool TimeHasElapsed { get; private set; }
        public long ElapsedTime
        {
            get
            {
                return _elapsedTime;
            }
        }

        private long _startTime = long.MinValue;
        private long _elapsedTime = 0;
        private long _previuosTime = 0; 

        public void Update(long time)
        {
            if(_startTime == long.MinValue)
            {
                _startTime = time; 
            }

            // With TriggerTime 100, Update(1000) sets the start and gives 0, and Update(1150)
            // gives 150, which sets TimeHasElapsed.
            _elapsedTime = time - _startTime;

            if(_elapsedTime > TriggerTime)
            {
                TimeHasElapsed = true; 
            }

            _previuosTime = time;

        }

        public void Reset()
        {
            _startTime = long.MinValue;
            _elapsedTime = 0;
            TimeHasElapsed = false; 
        }

        /// <summary>
        /// Restarts from the time of the most recent Update rather than waiting for the next one;
        /// before any Update, that time is 0.
        /// </summary>
        public void ResetToPreviousTime()
        {
            _startTime = _previuosTime;
            _elapsedTime = 0;
            TimeHasElapsed = false;
        }

        
    }
}
