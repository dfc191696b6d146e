/*
 * A per-update record of stick-welding technique values, their limit flags and tracking state,
 * such as the one PopulateAlgorithmItem in the table coordinator builds. Members without
 * IgnoreDataMember take part in data-contract serialization. Members with IgnoreDataMember are
 * left out of it and hold values for local calculation, mirroring and debug text. Two computed
 * properties combine the angle and speed limit flags.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using Quadavex.LiveArc.Mathematics;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
   public class StickAlgorithmItem
    {
        #region fields

        public double WorkAngle;
        public double TravelAngle;
        public double ArcLengthIndex;
        /// <summary>
        /// The table coordinator stores a per-minute value here: a per-millisecond average
        /// multiplied by 60000.
        /// </summary>
        public double TravelSpeed;
        public double Aim;
        /// <summary>
        /// The table coordinator sets 3 when not tracking, 1 when the travel angle is above zero
        /// and 2 otherwise.
        /// </summary>
        public int Technique;
        public double Volts;
        public double Amps;
        public double CTWD;
        public bool TechniqueIsCorrect;
        public int VerticalDirection;

        public bool VerticalDirectionIsCorrect;
        public bool IsTracking;
        /// <summary>
        /// Filled as the coordinator's total elapsed time minus its stored time stamp.
        /// </summary>
        public long ElapsedTime;

        public bool WorkAngleIsWithinLimits;
        public bool TravelAngleIsWithinLimits;
        public bool ArcLengthIndexIsWithinLimits;
        public bool TravelSpeedIsWithinLimits;
        public bool AimIsWithinLimits;
        public bool VoltsWithinLimits;
        public bool AmpsWithinLimits;

        public bool IsNearWeldJoint;
        public bool IsFarFromWeldJointAfterBeingNear;

        public double DistanceAlongWeld;

        // BELOW IS DATA USED ONLY WITHIN REALTIME'S CALCULATIONS. IT IS NOT TRANSMITTED TO SMARTGUN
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
        public bool IsRecorded;
        [IgnoreDataMember]
        public string DebugInfo;

        [IgnoreDataMember]
        public ParameterStatus WorkAngleStatus;
        [IgnoreDataMember]
        public ParameterStatus TravelAngleStatus;
        [IgnoreDataMember]
        public ParameterStatus ArcLengthIndexStatus;
        [IgnoreDataMember]
        public ParameterStatus TravelSpeedStatus;
        /// <summary>
        /// Set from the coordinator's IsStickTooShort check on the averaged CTWD.
        /// </summary>
        [IgnoreDataMember]
        public bool IsStickToShort;

        #endregion fields

        /// <summary>
        /// Aim, volts and amps flags are not part of this check; only the two angles, arc length
        /// index and travel speed are.
        /// </summary>
        public bool AllInLimits => (WorkAngleIsWithinLimits && TravelAngleIsWithinLimits &&
                                    ArcLengthIndexIsWithinLimits && TravelSpeedIsWithinLimits);

        [IgnoreDataMember]
        public bool WorkAngleAndTravelAngleInLimits => (WorkAngleIsWithinLimits && TravelAngleIsWithinLimits);
    }
}
