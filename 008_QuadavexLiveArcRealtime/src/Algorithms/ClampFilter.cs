/*
 * Rejects clamp poses that stray too far from a rolling history. Each sample's surface normal is
 * compared by angle with the normalized average normal, and its position by distance with the
 * average position. Only samples that pass both tests are added to the averages. Initialize must
 * run after the window size is set and before Filter, because it builds both averagers. AngleError
 * and SpatialError keep the last measured values for debug output.
 */
using System;
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.Realtime.Algorithms
{
    public class ClampFilter
    {
        public int WindowSizeToAverageOver { get; set; }
        public float ClampNormalAngleThreshold { get; set; }
        public float ClampDistanceThreshold { get; set; }

        VectorTimedRollingAverage _clampNormalRollingAverage;
        public Vector3 ClampSurfaceNormal
        {
            get { return _clampNormalRollingAverage.Average; }
        }

        VectorTimedRollingAverage _clampPositionRollingAverage;

        public double AngleError { get; private set; }
        public float SpatialError { get; private set; }

        public ClampFilter()
        {
            this.WindowSizeToAverageOver = 500;
            this.ClampNormalAngleThreshold = 4.0f; // degrees
            this.ClampDistanceThreshold = 50.0f; // mm
        }

        public void Initialize()
        {
            // The window size is read only here; changing WindowSizeToAverageOver later has no
            // effect on averagers that already exist.
            _clampNormalRollingAverage = new VectorTimedRollingAverage(WindowSizeToAverageOver);
            _clampPositionRollingAverage = new VectorTimedRollingAverage(WindowSizeToAverageOver);
        }

        public bool Filter(Vector3 clampSurfaceNormal, Vector3 clampPosition, long timeStamp)
        {
            bool isOutlier = IsOutlier(clampSurfaceNormal, clampPosition, timeStamp);

            if (!isOutlier)
            {
                // Rejected samples never enter the averages, so one bad frame cannot pull the
                // reference toward itself.
                _clampNormalRollingAverage.Add(clampSurfaceNormal, timeStamp);
                _clampPositionRollingAverage.Add(clampPosition, timeStamp);
            }

            return isOutlier;
        }

        public void UpdateAveragers(Vector3 clampSurfaceNormal, Vector3 clampPosition, long timeStamp)
        {
            // Adds a sample to both averages without any outlier test.
            _clampNormalRollingAverage.Add(clampSurfaceNormal, timeStamp);
            _clampPositionRollingAverage.Add(clampPosition, timeStamp);
        }


        private bool IsOutlier(Vector3 clampSurfaceNormal, Vector3 clampPosition, long timeStamp)
        {
            bool isClampSurfaceNormalOutlier = false;
            bool isClampPositionOutlier = false;

            // Clamp Surface Normal Filter
            if (_clampNormalRollingAverage.Count > 0)
            {
                // With no history yet, the sample passes this test, so the first sample always
                // seeds the averages.
                Vector3 averageSurfaceNormal = _clampNormalRollingAverage.Average;
                // An average of unit normals can be shorter than 1, so it is normalized before the
                // angle is measured.
                averageSurfaceNormal = Vector3.Normalize(averageSurfaceNormal);
                AngleError = Vector3.AngleBetween(clampSurfaceNormal, averageSurfaceNormal);
                // AngleError is in radians, so the 4 degree threshold becomes about 0.0698
                // radians.
                if (AngleError > MathHelper.ToRadians(this.ClampNormalAngleThreshold))
                {
                    isClampSurfaceNormalOutlier = true;
                }
            }

            // Clamp Position Filter
            if (_clampPositionRollingAverage.Count > 0)
            {
                Vector3 averageClampPosition = _clampPositionRollingAverage.Average;
                // Straight-line distance from the average position; any value above the threshold
                // of 50 rejects the pose.
                SpatialError = Vector3.Subtract(clampPosition, averageClampPosition).Length();
                if (SpatialError > this.ClampDistanceThreshold)
                {
                    isClampPositionOutlier = true;
                }
            }

            // Failing either test alone is enough to reject the sample.
            return isClampSurfaceNormalOutlier || isClampPositionOutlier;
        }



    }
}
