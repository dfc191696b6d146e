/*
 * Holds one recorded weld sample: technique readings, volts and amps, a flag per reading for
 * whether it lies within its limits, the tracking state, elapsed time and distance along the weld.
 * AlgorithmItems scores and averages lists of these samples.
 */
using System.Runtime.Serialization;
namespace Quadavex.LiveArc.Realtime.Algorithms
{
    public class AlgorithmItem
    {
        public double WorkAngle;
        public double TravelAngle;
        public double CTWD;
        public double TravelSpeed; 
        public double Aim;
        public int Technique;
        public double Volts;
        public double Amps;
        public bool TechniqueIsCorrect;
        public int VerticalDirection;
        public bool VerticalDirectionIsCorrect;
        public bool IsTracking;
        public long ElapsedTime;
        public bool WorkAngleIsWithinLimits;
        public bool TravelAngleIsWithinLimits;
        public bool CTWDIsWithinLimits;
        public bool TravelSpeedIsWithinLimits;
        public bool AimIsWithinLimits;
        public bool VoltsWithinLimits;
        public bool AmpsWithinLimits;
        public double DistanceAlongWeld;

        /// <summary>
        /// Fields marked IgnoreDataMember are left out when the item goes through data contract
        /// serialization; the public fields above are included.
        /// </summary>
        [IgnoreDataMember]
        public double DistanceTraveled;
        [IgnoreDataMember]
        public short ScreenRotation;
        [IgnoreDataMember]
        public bool IsAimMirrored;
        [IgnoreDataMember]
        public bool IsWorkAngleMirrored;
        [IgnoreDataMember]
        public bool IsTravelAngleMirrored;
        [IgnoreDataMember]
        public string DebugInfo;

        /// <summary>
        /// True only when the five technique flags are all set; the volts, amps, technique and
        /// vertical-direction flags are not consulted.
        /// </summary>
        public bool AllInLimits
        {
            get
            {
                return WorkAngleIsWithinLimits
                    && TravelAngleIsWithinLimits
                    && CTWDIsWithinLimits
                    && TravelSpeedIsWithinLimits
                    && AimIsWithinLimits;
            }
        }
    }
}
