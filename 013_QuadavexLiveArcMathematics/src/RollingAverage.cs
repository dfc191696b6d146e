using System;
using System.Collections.Generic;
using System.Linq;

namespace Quadavex.LiveArc.Mathematics
{
    /// <summary>
    /// Mean and spread of the last Size values added.
    /// </summary>
    public class RollingAverage
    {
        private readonly Queue<double> _values = new Queue<double>();

        public int Size { get; private set; }

        public int Count { get { return _values.Count; } }

        public bool IsFilled { get { return _values.Count == Size; } }

        /// <summary>
        /// NaN while empty.
        /// </summary>
        public double Average { get { return _values.Count == 0 ? double.NaN : _values.Average(); } }

        /// <summary>
        /// Population standard deviation of the values held; NaN while empty.
        /// </summary>
        public double StandardDeviation
        {
            get
            {
                double average = Average;
                return Math.Sqrt(_values.Sum(v => (v - average) * (v - average)) / _values.Count);
            }
        }

        public RollingAverage(int size)
        {
            Size = size;
        }

        public void Add(double value)
        {
            _values.Enqueue(value);
            while (_values.Count > Size)
            {
                _values.Dequeue();
            }
        }

        public void Reset()
        {
            _values.Clear();
        }

        /// <summary>
        /// Fills the whole window with the value, so new values move the average from there.
        /// </summary>
        public void ResetAndPrime(double value)
        {
            Reset();
            for (int i = 0; i < Size; i++)
            {
                Add(value);
            }
        }
    }
}
