using System.Collections.Generic;
using System.Linq;

namespace Quadavex.LiveArc.Mathematics
{
    /// <summary>
    /// Rate of change of a value over a time window: (newest - oldest) / (their time apart), in
    /// value units per millisecond. A value leaves once the newest timestamp is more than Interval
    /// past it. NaN marks an idle period, during which RollingDeltaValueDeltaTime is reported; for
    /// PrimeDataDuration ms after values start again (on an empty window) EstimatedDeltaValueDeltaTime
    /// is reported.
    /// </summary>
    public class TimedRollingDelta
    {
        private List<KeyValuePair<long, double>> _items = new List<KeyValuePair<long, double>>();
        private long _primeStartedTimeStamp;

        public int Interval { get; set; }
        public int PrimeDataDuration { get; set; }
        public double EstimatedDeltaValueDeltaTime { get; set; }
        public double RollingDeltaValueDeltaTime { get; set; }

        public bool IsIdle { get; private set; }
        public bool IsPriming { get; private set; }
        public int Count { get { return _items.Count; } }

        public double DeltaValueOverTime
        {
            get
            {
                if (IsIdle) return RollingDeltaValueDeltaTime;
                if (IsPriming) return EstimatedDeltaValueDeltaTime;
                if (_items.Count < 2 || _items[0].Key == _items[_items.Count - 1].Key) return RollingDeltaValueDeltaTime;
                KeyValuePair<long, double> oldest = _items[0], newest = _items[_items.Count - 1];
                return (newest.Value - oldest.Value) / (newest.Key - oldest.Key);
            }
        }

        /// <summary>
        /// isClampTracking tells whether the clamp is still seen while the value is lost; the window
        /// is aged the same way in both cases.
        /// </summary>
        public void Add(double value, long timeStamp, bool isClampTracking)
        {
            if (double.IsNaN(value))
            {
                IsIdle = true;
            }
            else
            {
                if (_items.Count == 0 && PrimeDataDuration > 0)
                {
                    IsPriming = true;
                    _primeStartedTimeStamp = timeStamp;
                }
                if (IsPriming && timeStamp - _primeStartedTimeStamp > PrimeDataDuration)
                {
                    IsPriming = false;
                }
                IsIdle = false;
                _items.Add(new KeyValuePair<long, double>(timeStamp, value));
            }
            _items.RemoveAll(item => timeStamp - item.Key > Interval);
        }

        /// <summary>
        /// Keeps only the newest count values.
        /// </summary>
        public void PurgeAllBut(int count)
        {
            _items = _items.Skip(_items.Count - count).ToList();
        }

        public void Reset()
        {
            _items.Clear();
            IsIdle = false;
            IsPriming = false;
        }
    }
}
