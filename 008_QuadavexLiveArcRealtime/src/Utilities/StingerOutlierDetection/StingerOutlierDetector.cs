using System.Runtime.CompilerServices;
using Quadavex.LiveArc.Shared;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Shared.Framework;


namespace Quadavex.LiveArc.Realtime.Utilities.StingerOutlierDetection
{
    /// <summary>
    /// Detects angle outliers. If the current angle differs from a rolling average by more that X
    /// it is considered an outlier.
    /// This class owns the state machine and the angle rolling averages. 
    /// It uses the run state to indicate he is tracking the angle. 
    /// Values are stored in Angle1 and Angle2, which could hold the angle of any vector.
    /// </summary>
    public class StingerOutlierDetector
    {
        /// <summary>
        /// Holds the current detection state; the state classes read and reset the rolling averages
        /// below through this detector.
        /// </summary>
        public StingerOutlierStateMachine<StingerOutlierDetector> StateMachine;
        public RollingAverage Angle1RollingAverage;
        public RollingAverage Angle2RollingAverage;
        public RollingAverage Angle1OutlierRollingAverage;
        public RollingAverage Angle2OutlierRollingAverage;


        #region Settable Parameters
        /// <summary>
        /// Sizes are read only in the constructor, so changing them afterwards has no effect on the
        /// averages already created.
        /// </summary>
        private int _angleRollingAverageSize = 50;
        private int _outlierRollingAverageSize = 50;
        /// <summary>
        /// Difference in angle units from the rolling average above which a sample counts as an
        /// outlier; half of this value is also the spread limit for accepting a new steady angle.
        /// </summary>
        public float AngleOutlierThreshold= 5.0f;       

        #endregion

        #region Accessors

        public bool IsOutlierDetectionEnabled { get; set; }

        /// <summary>
        /// Debug strings format with "f2", so a count of 3 shows as "3.00".
        /// </summary>
        public string Angle1OutlierAverageDebug { get { return Angle1OutlierRollingAverage.Average.ToString("f2"); } }
        public string Angle1OutlierStandardDeviationDebug { get { return Angle1OutlierRollingAverage.StandardDeviation.ToString("f2"); } }
        public string Angle1OutlierCountDebug { get { return Angle1OutlierRollingAverage.Count.ToString("f2"); } }

        public string Angle2OutlierAverageDebug { get { return Angle2OutlierRollingAverage.Average.ToString("f2"); } }
        public string Angle2OutlierStandardDeviationDebug { get { return Angle2OutlierRollingAverage.StandardDeviation.ToString("f2"); } }
        public string Angle2OutlierCountDebug { get { return Angle2OutlierRollingAverage.Count.ToString("f2"); } }


        public double Angle1OutlierAverage { get { return Angle1OutlierRollingAverage.Average; } }
        public double Angle1OutlierStandardDeviation { get { return Angle1OutlierRollingAverage.StandardDeviation; } }
        public double Angle1OutlierCount { get { return Angle1OutlierRollingAverage.Count; } }

        public double Angle2OutlierAverage { get { return Angle2OutlierRollingAverage.Average; } }
        public double Angle2OutlierStandardDeviation { get { return Angle2OutlierRollingAverage.StandardDeviation; } }
        public double Angle2OutlierCount { get { return Angle2OutlierRollingAverage.Count; } }

        public double AverageAngle1Value { get { return Angle1RollingAverage.Average; } }
        public double AverageAngle2Value { get { return Angle2RollingAverage.Average; } }

        #endregion //Accessors

        #region Constructor

        /// <summary>
        /// The state machine is created before the averages, so it must not touch them while being
        /// built.
        /// </summary>
        public StingerOutlierDetector()
        {
            StateMachine = new StingerOutlierStateMachine<StingerOutlierDetector>(this);
            Angle1RollingAverage = new RollingAverage(_angleRollingAverageSize);
            Angle2RollingAverage = new RollingAverage(_angleRollingAverageSize);
            Angle1OutlierRollingAverage = new RollingAverage(_outlierRollingAverageSize);
            Angle2OutlierRollingAverage = new RollingAverage(_outlierRollingAverageSize);
        }

        #endregion //Constructor

        #region Public Methods

        /// <summary>
        /// Detects angle outliers by comparing the agove that are measured with a rolling average.
        /// If the absolute agove difference is greater than the AngleOutlierThreshold, the agove
        /// is considered an outlier.
        /// </summary>
        /// <returns>returns true if the angle is currently considered an outlier</returns>
        public bool Update(double angle1, double angle2)
        {
            // Returns true while the current sample is treated as an outlier, meaning the caller
            // may use the rolling averages instead.
            return StateMachine.Update(angle1, angle2);
        }

        #endregion //Public Methods
    }
}
