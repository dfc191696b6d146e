/*
 * Keeps a time-windowed average of incoming values and, when detection is enabled, flags any value
 * more than the threshold away from that average as an outlier instead of adding it. Outliers go
 * into a separate RollingAverage constructed with 20, which any accepted value empties, so only an
 * unbroken run of outliers builds up. If that run fills and its standard deviation is under the
 * threshold, the outliers agree with each other. The timed average is then reset and primed with
 * their mean, so later values near it are accepted again.
 */
using System;
using System.Linq;
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.Realtime.Utilities
{
    public class StingerOutlierDetectorTIMED
    {
        private TimedRollingAverage _currentAngleTimedRollingAverage;
        private RollingAverage _outlierRollingAverage;

        public bool IsOutlierDetectionEnabled { get; set; }
        
        public double AverageValue
        {
            get
            {
                return _currentAngleTimedRollingAverage.Average;
            }
        }

        private int _currentAngleTimedRollingAverageDuration = 500; //ms
        private float _angleOutlierThreshold = 5.0f;

        private bool _previousWasValueWasOutlier = false;

        public StingerOutlierDetectorTIMED()
        {
            _currentAngleTimedRollingAverage = new TimedRollingAverage
            {
                Interval = _currentAngleTimedRollingAverageDuration
            };

            _outlierRollingAverage = new RollingAverage(20);
        }

        /// <summary>
        /// Returns true when the value was treated as an outlier and kept out of the timed average;
        /// with the average at 30 and the threshold of 5, a value of 40 is an outlier and 33 is
        /// accepted.
        /// </summary>
        public bool Update(double value, long timeStamp)
        {
            if (IsOutlierDetectionEnabled)
            {
                //outlier detect
                if (Math.Abs(value - _currentAngleTimedRollingAverage.Average) > _angleOutlierThreshold)
                {
                    _outlierRollingAverage.Add(value);

                    if (_outlierRollingAverage.IsFilled)
                    {
                        if (_outlierRollingAverage.StandardDeviation < _angleOutlierThreshold)
                        {
                            //invalid data, re-initialize AngleTimedRollingAverage
                            _currentAngleTimedRollingAverage.Reset();
                            _currentAngleTimedRollingAverage.Prime(_outlierRollingAverage.Average, 8);
                        }
                    }

                    return true;
                }
                else
                {
                    //the current element was a valid input
                    _outlierRollingAverage.Reset();
                    _currentAngleTimedRollingAverage.Add(value, timeStamp);
                    return false;
                } 
            }
            else
            {
                // With detection off, every value is accepted and the outlier history is cleared.
                _outlierRollingAverage.Reset();
                _currentAngleTimedRollingAverage.Add(value, timeStamp);
                return false; 
            }

        }
    }
}
