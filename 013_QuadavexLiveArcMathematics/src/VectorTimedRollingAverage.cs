using System.Collections.Generic;

namespace Quadavex.LiveArc.Mathematics
{
    /// <summary>
    /// Per-component mean of the vectors added in the last Interval milliseconds; a vector leaves
    /// once the newest timestamp is more than Interval past it.
    /// </summary>
    public class VectorTimedRollingAverage
    {
        private readonly Queue<KeyValuePair<long, Vector3>> _items = new Queue<KeyValuePair<long, Vector3>>();
        private Vector3 _sum = Vector3.Zero;

        public int Interval { get; set; }

        public int Count { get { return _items.Count; } }

        public Vector3 Average { get { return _sum / _items.Count; } }

        public VectorTimedRollingAverage(int interval)
        {
            Interval = interval;
        }

        public void Add(Vector3 value, long timeStamp)
        {
            _items.Enqueue(new KeyValuePair<long, Vector3>(timeStamp, value));
            _sum = _sum + value;
            while (timeStamp - _items.Peek().Key > Interval)
            {
                _sum = _sum - _items.Dequeue().Value;
            }
        }
    }
}
