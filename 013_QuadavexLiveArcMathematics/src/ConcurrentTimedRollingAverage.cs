using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Quadavex.LiveArc.Mathematics
{
    /// <summary> 
    /// A class that represents a single data value
    /// in a TimedRollingAverage. This is passed in 
    /// when calling TimedRollingAverage.Add.
    /// </summary>
    public class TimedRollingAverageItem
    {
        public double Value { get; set; }
        internal long TimeStamp { get; set; }
    }

    /// <summary>
    /// Rolling mean over a time window: an item leaves once the newest timestamp is more than
    /// Interval past it. NaN values mark idle periods.
    /// </summary>
    public class ConcurrentTimedRollingAverage
    {
        /// <summary>
        /// Width of the sliding window in milliseconds
        /// </summary>
        public int Interval { get; set; }

        public int PrimeDataDuration { get; set; }

        /// <summary>
        /// Number of items in the list.
        /// </summary>
        public int Count { get { return _queue.Count; } }

        public double IdealValue{ get; set; }

        /// <summary>
        /// Arithmetic mean of the items in the current window.
        /// </summary>
        public double Average
        {
            get
            {
                // Once any value has been averaged, an empty queue makes this 0/0, which gives
                // NaN; an idle averager with items still divides normally.
                if (!_isIdle || _count != 0) { return (_sum / _count); }
                return double.NaN;
                }
            
        }

        List<TimedRollingAverageItem> _holdingList;

        /// <summary>
        /// The backing data structure, a Queue.
        /// </summary>
        ConcurrentQueue<TimedRollingAverageItem> _queue;

        /// <summary>
        /// Backing variables
        /// </summary>
        double _sum;
        int _count;

        int _maxItemsInQueue;

        bool _isPrimed;
        bool _isPriming;
        bool _isIdle;

        long _primeDataStartedTimeStamp;
        

        /// <summary>
        /// Creates a new instance of TimedRollingAverage and
        ///  initializes the backing data structure.
        /// </summary>
        public ConcurrentTimedRollingAverage()
        {
            _queue = new ConcurrentQueue<TimedRollingAverageItem>();
            Interval = 0;
            IdealValue = 8.0;
            PrimeDataDuration = 0;
        }

        /// <summary>
        /// Add: Main function. Call this with a new value to add it
        /// to the array and affect the Average. If the item is out
        /// of bounds for the sliding window, then it will be removed
        /// when the function exits.
        /// </summary>
        /// <param name="item"></param>

        public void Add(TimedRollingAverageItem item)
        {


            if(!double.IsNaN(item.Value)) {

                _isIdle = false;
                

                // Priming starts on the first real value after construction, or after an idle
                // period that emptied the queue.
                if (!_isPrimed && !_isPriming && PrimeDataDuration > 0) {

                    _isPriming = true;
                    _primeDataStartedTimeStamp = item.TimeStamp;

                }


                if (_isPriming && PrimeDataDuration > 0)
                {
                    // During priming, real readings are replaced by IdealValue until the prime
                    // span is over; with PrimeDataDuration 500 and a start at t=1000, the value at
                    // t=1501 is the first one past it.
                    item.Value = IdealValue;
                    if((item.TimeStamp - _primeDataStartedTimeStamp) > PrimeDataDuration)
                    {
                        _isPriming = false;
                        _isPrimed = true;
                        _primeDataStartedTimeStamp = 0;
                    }
                }
                    

                    _queue.Enqueue(item);
                _count++;
                _sum += item.Value;

            } else {
                if (!_isIdle) {
                    // The next weld is primed with the last weld's mean, unless the queue was
                    // empty or priming was still in progress.
                    IdealValue = _queue.Count == 0 || _isPriming ? IdealValue : Average; //capture previous weld average as ideal value. If no data is available, continue as with prime data.
                    _isIdle = true;

                }
                // Only an idle period that empties the window forces priming again.
                if (_queue.Count == 0) { _isPrimed = false; }
                
            }

            
             // NaN items are never enqueued, but their timestamps still age old items out.
             Process(item.TimeStamp);
                    
        }
        public void Add(double value, long timeStamp)
        {
            Add(new TimedRollingAverageItem() { TimeStamp = timeStamp, Value = value });
        }

        /// <summary>
        /// Empties TimedRollingAverageItem list and resets backing variables.
        /// </summary>
        public void Reset()
        {
            _queue = new ConcurrentQueue<TimedRollingAverageItem>();
            _sum = 0;
            _count = 0;
        }
        /// <summary>
        /// Refills with count copies of the current mean at one timestamp; NaN input is skipped, so
        /// a NaN mean leaves the queue empty.
        /// </summary>
        public void ResetAndPrimeWithAverage(int count, long timeStamp)
        {
            double primeValue = Average;
            Reset();

            for (int x = 0; x < count; x++)
            {
                Add(primeValue, timeStamp);
            }
           
        }

        /// <summary>
        /// Processes the current data, removing any items that
        /// lay outside the window bounds.
        /// </summary>
        void Process(long timeStamp)
        {
            bool isLoopActive = true;

            while (_queue.Count > 0 && isLoopActive != false)
            {
                TimedRollingAverageItem item;
                if (_queue.TryPeek(out item))
                {
                    // Strict comparison: an item exactly Interval old stays, so a 200 window holds
                    // timestamps 0 to 200 inclusive.
                    if (timeStamp - item.TimeStamp > Interval)
                    {
                        double iVal = item.Value;
                        _count--;
                        _sum -= iVal;
                        _queue.TryDequeue(out item);
                    }
                    else
                    {
                        isLoopActive = false;
                    }
                }
                else
                {
                    isLoopActive = false;
                }
            }
        }
        public void Prime(double idealValue, int deltaTime)
        {
            _holdingList = new List<TimedRollingAverageItem>();
            _count = 0;
            _sum = 0;

            TimedRollingAverageItem item;

            while (_queue.Count > 0) {
                if (_queue.TryDequeue(out item)) { _holdingList.Add(item); }
            }

            // Integer division happens before the floor, so 200/30 gives 6; a deltaTime of 0
            // throws.
            int numberOfValuesToSet = (int) Math.Floor((double) (Interval / deltaTime));

            long firstTimeStamp = (_holdingList.Count > 0) ? _holdingList[0].TimeStamp : 0;
            // Synthetic points fill the full window before the oldest real item; with Interval 200
            // and deltaTime 50 that is five points at -200, -150, ..., 0 relative to the first
            // item.
            long firstPrimeTimeStamp = firstTimeStamp - Interval;

        
            for (int i = 0; i <= numberOfValuesToSet; i++)
            {
                Add(idealValue, firstPrimeTimeStamp + i * deltaTime);
            }

            // The old items are added back after the synthetic ones so timestamps stay in
            // ascending order, which the front-only trimming in Process needs.
            for (int i = 0; i < _holdingList.Count; i++)
            {
                Add(_holdingList[i]);
            }
          

        }
    }
}
