using log4net;
using Quadavex.LiveArc.Mathematics;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    /// <summary>
    /// Class that holds all algorithm items of a stick weld.  Also performs calculations and scoring.
    /// <para><b>Please note:</b> this class has no built-in knowledge of distance units, does not care what the units are, and treats all angles as integers.
    /// This class attempts to run great with integers as small as possible, as read floats would be converted to integers, which does not make sense for distance units.. It also can not handle very big
    /// integers like 100000, but does run great with distance units in mm.  Maybe going into cm with angles would work, althouth it has not been tested :)</para>
    /// </summary>
    public class StickAlgorithmItems : List<StickAlgorithmItem>
    {
        public string DisabledCameraDebug = "";
        internal static readonly ILog log = LogManager.GetLogger(typeof(StickAlgorithmItems));


        #region Private Fields
        public string AveragesResetDistance = "--";
        public string StartRecordingDistance = "--";

        /// <summary>
        /// If the weld is shorter than this duration, it will be ignored as invalid and return zero for all scores and parameter values.
        /// </summary>
        readonly int _invalidWeldDurationThreshold = 5;

        /// <summary>
        /// The stick LED angles can flip back and forth and it would be desirable to not use those values since they are bad.
        /// </summary>
        public double StickLEDAngleHysteresisFactor;

        /// <summary>
        /// Don't use values until after this time stamp.  Also used to calculate averages, test length, tracked percentage, and so on.
        /// </summary>
        int _preScoreInflectionPointIndex;

        /// <summary>
        /// Don't use values after this time stamp.  Also used to calculate averages, test length, tracked percentage, and so on.
        /// </summary>
        int _postScoreInflectionPointIndex;

        /// <summary>
        /// This is an optimization for quick access to the pre score inflection point time stamp.
        /// </summary>
        private long _preScoreInflectionPointTimeStamp;

        /// <summary>
        /// This is an optimization for quick access to the post score inflection point time stamp.
        /// </summary>
        private long _postScoreInflectionPointTimeStamp;

        /// <summary>
        /// The length of the weld, which must be greater than the minimum length required or it will not matter what the final score is.
        /// </summary>
        double _testLength;

        /// <summary>
        /// This value can be used to verify that tracking was good enough to use the test results.  Bad tracking may cause issues with score, test length, and so on.
        /// </summary>
        double _trackedPercent;

        /// <summary>
        /// For caching and optimization reasons, can not access certain calculated values until after this method gets called.
        /// </summary>
        bool _isFinalized = false;
        #endregion


        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="StickAlgorithmItems"/> class.
        /// </summary>
        public StickAlgorithmItems()
        {
            TestResult = String.Empty;
        }

        /// <summary>
        /// Creates a StickAlgorithmItems colleciton from a list of StickAlgorithmItem objects.
        /// </summary>
        /// <param name="algorithmItems">The algorithm items.</param>
        public StickAlgorithmItems(List<StickAlgorithmItem> algorithmItems)
        {
            AddRange(algorithmItems);
        }

        #endregion


        /// <summary>
        /// The joint geometry lower limit for work angle. 
        /// </summary>
        public double WorkAngleLowerLimit { get; set; }

        /// <summary>
        /// The joint geometry target for work angle.
        /// </summary>
        public double WorkAngleTarget { get; set; }

        /// <summary>
        /// The joint geometry upper limit for work angle.
        /// </summary>
        public double WorkAngleUpperLimit { get; set; }

        /// <summary>
        /// The joint geometry lower limit for travel angle.
        /// </summary>
        public double TravelAngleLowerLimit { get; set; }

        /// <summary>
        /// The joint geometry target for travel angle.
        /// </summary>
        public double TravelAngleTarget { get; set; }

        /// <summary>
        /// The joint geometry upper limit for travel angle.
        /// </summary>
        public double TravelAngleUpperLimit { get; set; }

        /// <summary>
        /// The joint geometry lower limit for arc length.
        /// </summary>
        public double ArcLengthIndexLowerLimit { get; set; }

        /// <summary>
        /// The joint geometry target for arc length.
        /// </summary>
        public double ArcLengthIndexTarget { get; set; }

        /// <summary>
        /// The joint geometry upper limit for arc length.
        /// </summary>
        public double ArcLengthIndexUpperLimit { get; set; }

        /// <summary>
        /// The joint geometry lower limit for voltage.
        /// </summary>
        public double VoltsLowerLimit { get; set; }

        /// <summary>
        /// The joint geometry upper limit for voltage.
        /// </summary>
        public double VoltsUpperLimit { get; set; }

        /// <summary>
        /// The joint geometry target for voltage.
        /// </summary>
        public double VoltsTarget { get; set; }

        /// <summary>
        /// The joint geometry lower limit for amperage.
        /// </summary>
        public double AmpsLowerLimit { get; set; }

        /// <summary>
        /// The joint geometry upper limit for amperage.
        /// </summary>
        public double AmpsUpperLimit { get; set; }

        /// <summary>
        /// The joint geometry target for amperage.
        /// </summary>
        public double AmpsTarget { get; set; }

        /// <summary>
        /// The joint geometry lower limit for travel speed.
        /// </summary>
        public double TravelSpeedLowerLimit { get; set; }

        /// <summary>
        /// The joint geometry upper limit for travel speed.
        /// </summary>
        public double TravelSpeedUpperLimit { get; set; }

        /// <summary>
        /// The joint geometry target for travel speed.
        /// </summary>
        public double TravelSpeedTarget { get; set; }

        /// <summary>
        /// How long before we should take a pre weld average to factor into the final weld score.
        /// </summary>
        public double PreScorePaddingValue { get; set; }

        /// <summary>
        /// How long before we should take a post weld average to factor into the final weld score.
        /// </summary>
        public double PostScorePaddingValue { get; set; }

        /// <summary>
        /// How much each technique parameter should be adjusted up or down prior to rounding.
        /// </summary>
        public double ScorePreRoundingAdjustment { get; set; }

        /// <summary>
        /// Upon crater, it would be valid to ignore a certain amount of the weld when calculating the score.
        /// </summary>
        public long EndWeldDurationToDisregard { get; set; }


        #region Public Read Only Properties
        /// <summary>
        /// The timestamp of the point where score was first taken.
        /// </summary>
        public int PreScoreInflectionPointIndex { get { if (!_isFinalized) throw new ApplicationException("StickAlgorithmItems must be finalized prior to accessing this property."); ; return _preScoreInflectionPointIndex; } }

        /// <summary>
        /// The timestamp of the point where score was last taken.
        /// </summary>
        public int PostScoreInflectionPointIndex { get { if (!_isFinalized) throw new ApplicationException("StickAlgorithmItems must be finalized prior to accessing this property."); ; return _postScoreInflectionPointIndex; } }

        /// <summary>
        /// The time stamp of the point where score was first taken.
        /// </summary>
        public long PreScoreInflectionPointTimeStamp { get { if (!_isFinalized) throw new ApplicationException("StickAlgorithmItems must be finalized prior to accessing this property."); ; return _preScoreInflectionPointTimeStamp; } }

        /// <summary>
        /// The time stamp of the point where score was last taken.
        /// </summary>
        public long PostScoreInflectionPointTimeStamp { get { if (!_isFinalized) throw new ApplicationException("StickAlgorithmItems must be finalized prior to accessing this property."); ; return _postScoreInflectionPointTimeStamp; } }

        /// <summary>
        /// The length of the weld for test results.
        /// </summary>
        public double TestLength { get { if (!_isFinalized) throw new ApplicationException("StickAlgorithmItems must be finalized prior to accessing this property."); ; return _testLength; } }

        /// <summary>
        /// This value can be used to verify that tracking was good enough to use the test results.
        /// </summary>
        public double TrackedPercent { get { if (!_isFinalized) throw new ApplicationException("StickAlgorithmItems must be finalized prior to accessing this property."); ; return _trackedPercent; } }
        #endregion


        #region Public Scores
        /// <summary>
        /// The weld pass score for work angle.
        /// </summary>
        public int WorkAngleScore { get; private set; }

        /// <summary>
        /// The weld pass score for travel angle.
        /// </summary>
        public int TravelAngleScore { get; private set; }

        /// <summary>
        /// The weld pass score for arc length.
        /// </summary>
        public int ArcLengthIndexScore { get; private set; }

        /// <summary>
        /// The weld pass score for travel speed.
        /// </summary>
        public int TravelSpeedScore { get; private set; }

        /// <summary>
        /// The weld pass score for over all weld score.
        /// </summary>
        public int TotalScore { get; private set; }

        /// <summary>
        /// The weld pass score for volts.
        /// </summary>
        public int VoltsScore { get; private set; }

        /// <summary>
        /// The weld pass score for amperage.
        /// </summary>
        public int AmpsScore { get; private set; }
        #endregion


        #region Public Averages
        /// <summary>
        /// The weld pass average for work angle.
        /// </summary>
        public double WorkAngleAverage { get; private set; }

        /// <summary>
        /// The weld pass average for travel angle.
        /// </summary>
        public double TravelAngleAverage { get; private set; }

        /// <summary>
        /// The weld pass average for arc length.
        /// </summary>
        public double ArcLengthIndexAverage { get; private set; }

        /// <summary>
        /// The weld pass average for travel speed.
        /// </summary>
        public double TravelSpeedAverage { get; private set; }

        /// <summary>
        /// The weld pass average for total score.
        /// </summary>
        public double TotalAverage { get; private set; }

        /// <summary>
        /// The weld pass average for voltage.
        /// </summary>
        public double VoltsAverage { get; private set; }

        /// <summary>
        /// The weld pass average for amperage.
        /// </summary>
        public double AmpsAverage { get; private set; }
        #endregion


        #region Public Test Results
        /// <summary>
        /// Indicates whether the weld has satisfied the test length requirement.
        /// </summary>
        public bool HasSatisfiedTestLengthRequirement { get; private set; }

        /// <summary>
        /// Indicates whether the weld has satisfied the score requirement required to pass.
        /// </summary>
        public bool HasSatisfiedScoreRequirement { get; private set; }

        /// <summary>
        /// Indicates whether tracking is good enough over this pass to rely upon test results.
        /// </summary>
        public bool HasSatisfiedTrackingRequirement { get; private set; }

        /// <summary>
        /// Indicates whether the unit expexted to see an arc, but did not detect a voltage over the threshold value.
        /// </summary>
        public bool ArcExpectedButNotFound { get; private set; }

        /// <summary>
        /// Whether the overall result was a Pass, Fail, FailNoArc, Incomplete, or FailTooShort. Used primarily in simulator, but provided publically as well.
        /// </summary>
        public string TestResult { get; private set; }

        /// <summary>
        /// The score that goes with the overall test result.
        /// </summary>
        public int TestResultScore { get; private set; }
        #endregion


        #region Public Methods
        /// <summary>
        /// It will calculate scores for a fillet, groove, lap fillet, or butt bevel weld joint.  Use CalculateTestResults next, which will allow you to calculate custom attributes like minimum score to pass, and so on.
        /// </summary>
        public void CalculateParameterScores()
        {
            // Trimming has to happen first, because the inflection points, test length and tracked
            // percent all read the last remaining sample; changing this order would score the
            // trimmed tail.
            DisregardEndOfWeld(EndWeldDurationToDisregard);
            CalculatePreAndPostInflectionPoints();
            CalculateTestLength();
            CalculateTrackedPercent();
            CalculateScores();
            // The flag is set only after every cached value exists, so the read-only properties
            // below throw until the whole sequence has run.
            _isFinalized = true;
        }

        /// <summary>
        /// Can only be called after CalculateParameterScores.  This method solely deals with test results, such as incomplete, fail, pass, and so on.  A check for if the weld is too short is also inside this method.
        /// </summary>
        /// <param name="minimumScoreRequiredToPass">The minimum overall weld score to pass the weld.</param>
        /// <param name="minimumRequiredTestLengthInMM">The minimum length required for a pass in mm if it has an otherwise valid score.</param>
        /// <param name="trackingPercentageRequiredForValidScore">Tracking must be great enough that valid test results can be taken from the weld.</param>
        /// <param name="failWhenArcNotDetected">Whether the weld weill fail if it does not detect an arc.</param>
        /// <param name="isLiveArcMode">Whether the device is connected to a welding machine and supposed to be detecting an arc.</param>
        public void CalculateTestResults(int minimumScoreRequiredToPass, double minimumRequiredTestLengthInMM, double trackingPercentageRequiredForValidScore, bool failWhenArcNotDetected, bool isLiveArcMode)
        {
            // Every value read below comes from CalculateParameterScores, so calling this first is
            // a hard precondition.
            if (!_isFinalized) throw new ApplicationException("CalculateTestResults must be called after CalculateParameterScores");

            HasSatisfiedScoreRequirement = TotalScore >= minimumScoreRequiredToPass;
            // A NaN test length never satisfies the length requirement.
            HasSatisfiedTestLengthRequirement = !Double.IsNaN(TestLength) && TestLength >= minimumRequiredTestLengthInMM;
            HasSatisfiedTrackingRequirement = TrackedPercent >= trackingPercentageRequiredForValidScore;
            // The no-arc check only applies when both flags are true, and it is driven by the
            // volts average rather than any volts score.
            ArcExpectedButNotFound = failWhenArcNotDetected && isLiveArcMode && VoltsAverage < 10; // MAGIC NUMBER.  Means lower than 10 volts may indicate an arc out error.


            // Pass and Fail need both length and tracking; a missing arc then overrides either one
            // to FailNoArc with a score of zero.
            if (HasSatisfiedScoreRequirement && HasSatisfiedTestLengthRequirement && HasSatisfiedTrackingRequirement)
            {
                TestResult = "Pass";
                TestResultScore = TotalScore;

                if (ArcExpectedButNotFound)
                {
                    TestResult = "FailNoArc";
                    TestResultScore = 0;
                }
            }
            else if (HasSatisfiedScoreRequirement == false && HasSatisfiedTestLengthRequirement && HasSatisfiedTrackingRequirement)
            {
                TestResult = "Fail";
                TestResultScore = TotalScore;

                if (ArcExpectedButNotFound)
                {
                    TestResult = "FailNoArc";
                    TestResultScore = 0;
                }
            }
            else if (HasSatisfiedTestLengthRequirement == false && HasSatisfiedTrackingRequirement == true)
            {
                TestResult = "FailTooShort";
                TestResultScore = 0;
            }
            else
            {
                TestResult = "Incomplete"; // Failed due to tracking issues, or something else weird.
                TestResultScore = 0;
            }
        }

        /// <summary>
        /// This will calculate all technique parameter averages, but not scores.  It should be used if you need average values for post analysis or logging purposes.
        /// </summary>
        /// <param name="travelSpeedBaseUnits">If you are using speed instead of actual units.</param>
        public void CalculateAverageParameterValues(string travelSpeedBaseUnits)
        {
            // The flag is set before the inflection points are found so the timestamp properties
            // used in the filters below do not throw. This path never computes test length,
            // tracked percent or scores.
            _isFinalized = true;
            CalculatePreAndPostInflectionPoints();

            // If every sample is NaN the average is forced to zero; otherwise NaN samples are
            // skipped and only samples between the two inflection timestamps, inclusive, are
            // averaged.
            if (this.All(a => Double.IsNaN(a.Volts)))
            {
                VoltsAverage = 0;
                AmpsAverage = 0;
            }
            else
            {
                VoltsAverage = this.Where(a => !Double.IsNaN(a.Volts) && a.ElapsedTime >= PreScoreInflectionPointTimeStamp && a.ElapsedTime <= PostScoreInflectionPointTimeStamp).Select(a => a.Volts).DefaultIfEmpty(0).Average();
                // Amps has its own NaN filter, so volts and amps can be averaged over different
                // sample sets.
                AmpsAverage = this.Where(a => !Double.IsNaN(a.Amps) && a.ElapsedTime >= PreScoreInflectionPointTimeStamp && a.ElapsedTime <= PostScoreInflectionPointTimeStamp).Select(a => a.Amps).DefaultIfEmpty(0).Average();
            }

            if (this.All(a => Double.IsNaN(a.WorkAngle)))
            {
                WorkAngleAverage = 0;
            }
            else
            {
                WorkAngleAverage = this.Where(a => !Double.IsNaN(a.WorkAngle) && a.ElapsedTime >= PreScoreInflectionPointTimeStamp && a.ElapsedTime <= PostScoreInflectionPointTimeStamp).Select(a => a.WorkAngle).DefaultIfEmpty(0).Average();
            }

            if (this.All(a => Double.IsNaN(a.TravelAngle)))
            {
                TravelAngleAverage = 0;
            }
            else
            {
                TravelAngleAverage = this.Where(a => !Double.IsNaN(a.TravelAngle) && a.ElapsedTime >= PreScoreInflectionPointTimeStamp && a.ElapsedTime <= PostScoreInflectionPointTimeStamp).Select(a => a.TravelAngle).DefaultIfEmpty(0).Average();
            }

            if (this.All(a => Double.IsNaN(a.ArcLengthIndex)))
            {
                ArcLengthIndexAverage = 0;
            }
            else
            {
                ArcLengthIndexAverage = this.Where(a => !Double.IsNaN(a.ArcLengthIndex) && a.ElapsedTime >= PreScoreInflectionPointTimeStamp && a.ElapsedTime <= PostScoreInflectionPointTimeStamp).Select(a => a.ArcLengthIndex).DefaultIfEmpty(0).Average();
            }

            if (this.All(a => Double.IsNaN(a.TravelSpeed)))
            {
                TravelSpeedAverage = 0;
            }
            else
            {
                // Each speed is converted to mm per minute before averaging, so this average is in
                // standard units whatever the base units are.
                TravelSpeedAverage = this.Where(a => !Double.IsNaN(a.TravelSpeed) && a.ElapsedTime >= PreScoreInflectionPointTimeStamp && a.ElapsedTime <= PostScoreInflectionPointTimeStamp).Select(a => NumberConverter.ConvertToStandardUnits(a.TravelSpeed, travelSpeedBaseUnits, "mmPerMin")).DefaultIfEmpty(0).Average();
            }
        }
        #endregion


        /// <summary>
        /// Removes any values near the end of the weld and all post processing.  Very important if arc out does not get reported or moves too slow at the end eg crater fill.  This calculates for those weird cases and will give you a better score result.
        /// </summary>
        void DisregardEndOfWeld(long duration)
        {
            // An empty collection is left as it is.
            if (Count > 0)
            {
                var timestamp = this[this.Count - 1].ElapsedTime;
                var disregardWeldTimeStamp = timestamp - duration;
                // The removal is relative to the last sample's time. For example, a last
                // ElapsedTime of 12000 and a duration of 500 removes every sample after 11500. A
                // duration of zero removes nothing, because the comparison is strict.
                RemoveAll(p => p.ElapsedTime > disregardWeldTimeStamp);
            }
        }


        #region Private Methods
        /// <summary>
        /// This should only get called once 
        /// </summary>
        void CalculateScores()
        {
            log.Debug("Begin CalculateScores()");
            double workAngleScore = 0.0;
            double totalWorkAngleScore = 0.0;
            double travelAngleScore = 0.0;
            double totalTravelAngleScore = 0.0;
            double arcLengthScore = 0.0;
            double totalArcLengthScore = 0.0;
            double travelSpeedScore = 0.0;
            double totalTravelSpeedScore = 0.0;
            double voltsScore = 0.0;
            double totalVoltsScore = 0.0;
            double ampsScore = 0.0;
            double totalAmpsScore = 0.0;
            double x1Difference = 0.0;
            double runningTotal = 0.0;

            // Set initial score values.
            TotalScore = 0;
            WorkAngleScore = 0;
            TravelAngleScore = 0;
            ArcLengthIndexScore = 0;
            TravelSpeedScore = 0;
            VoltsScore = 0;
            AmpsScore = 0;

            // Fewer samples than the threshold leave every score at zero.
            if (Count < _invalidWeldDurationThreshold)
            {
                return;
            }

            // Each step scores the segment from i-1 to i using the values at i. Only segments with
            // both ends tracking count, and each score is weighted by the distance the segment
            // covers.
            for (int i = _preScoreInflectionPointIndex + 1; i < _postScoreInflectionPointIndex; i++)
            {
                var prePoint = this[i - 1];
                var point = this[i];

                if (prePoint.IsTracking && point.IsTracking)
                {
                    // The absolute value keeps a backward step from subtracting weight. For
                    // example, segments of 2 mm scoring 1.0 and 3 mm scoring 0.5 give (2 + 1.5) /
                    // 5 = 70%.
                    x1Difference = Math.Abs(point.DistanceAlongWeld - prePoint.DistanceAlongWeld);
                    runningTotal += x1Difference;

                    // Prevent a division by zero on work angle limit determination.
                    if (point.WorkAngle == WorkAngleTarget)
                    {
                        workAngleScore = 1;
                    }
                    else
                    {
                        // The limit is chosen by which side of the target the sample is on, so the
                        // upper and lower tolerances can differ.
                        double workAngleLimit = point.WorkAngle > WorkAngleTarget ? WorkAngleUpperLimit : WorkAngleLowerLimit;
                        workAngleScore = CalculateGradientScore(WorkAngleTarget, ScoreAlgorithmVariableA, ScoreAlgorithmExponent1, ScoreAlgorithmExponent2, point.WorkAngle, workAngleLimit);
                    }
                    totalWorkAngleScore += workAngleScore * x1Difference;

                    // Prevent a division by zero on travel angle limit determination.
                    if (point.TravelAngle == TravelAngleTarget)
                    {
                        travelAngleScore = 1;
                    }
                    else
                    {
                        double travelAngleLimit = point.TravelAngle > TravelAngleTarget ? TravelAngleUpperLimit : TravelAngleLowerLimit;
                        travelAngleScore = CalculateGradientScore(TravelAngleTarget, ScoreAlgorithmVariableA, ScoreAlgorithmExponent1, ScoreAlgorithmExponent2, point.TravelAngle, travelAngleLimit);
                    }
                    totalTravelAngleScore += travelAngleScore * x1Difference;

                    // Prevent a division by zero on arc length limit determination.
                    if (point.ArcLengthIndex == ArcLengthIndexTarget)
                    {
                        arcLengthScore = 1;
                    }
                    else
                    {
                        double arcLengthLimit = point.ArcLengthIndex > ArcLengthIndexTarget ? ArcLengthIndexUpperLimit : ArcLengthIndexLowerLimit;
                        arcLengthScore = CalculateGradientScore(ArcLengthIndexTarget, ScoreAlgorithmVariableA, ScoreAlgorithmExponent1, ScoreAlgorithmExponent2, point.ArcLengthIndex, arcLengthLimit);
                    }
                    totalArcLengthScore += arcLengthScore * x1Difference;

                    // Prevent a division by zero on travel speed limit determination.
                    if (point.TravelSpeed == TravelSpeedTarget)
                    {
                        travelSpeedScore = 1;
                    }
                    else
                    {
                        double travelSpeedLimit = point.TravelSpeed > TravelSpeedTarget ? TravelSpeedUpperLimit : TravelSpeedLowerLimit;
                        travelSpeedScore = CalculateGradientScore(TravelSpeedTarget, ScoreAlgorithmVariableA, ScoreAlgorithmExponent1, ScoreAlgorithmExponent2, point.TravelSpeed, travelSpeedLimit);
                    }
                    totalTravelSpeedScore += travelSpeedScore * x1Difference;

                    // Prevent a division by zero on volts limit determination.
                    if (point.Volts == VoltsTarget)
                    {
                        voltsScore = 1;
                    }
                    else
                    {
                        double voltsLimit = point.Volts > VoltsTarget ? VoltsUpperLimit : VoltsLowerLimit;
                        voltsScore = CalculateGradientScore(VoltsTarget, ScoreAlgorithmVariableA, ScoreAlgorithmExponent1, ScoreAlgorithmExponent2, point.Volts, voltsLimit);
                    }
                    totalVoltsScore += voltsScore * x1Difference;

                    // Prevent a division by zero on amps limit determination.
                    if (point.Amps == AmpsTarget)
                    {
                        ampsScore = 1;
                    }
                    else
                    {
                        double ampsLimit = point.Amps > AmpsTarget ? AmpsUpperLimit : AmpsLowerLimit;
                        ampsScore = CalculateGradientScore(AmpsTarget, ScoreAlgorithmVariableA, ScoreAlgorithmExponent1, ScoreAlgorithmExponent2, point.Amps, ampsLimit);
                    }
                    totalAmpsScore += ampsScore * x1Difference;
                }
            }

            try
            {
                // With no tracked distance every weighted total is also zero, so the tiny divisor
                // only turns a division by zero into scores of zero.
                if (runningTotal == 0)
                {
                    runningTotal = 0.0000001f; // Avoid division by zero errors.
                }
                double totalWorkAngleScoreValue = 100 * totalWorkAngleScore / runningTotal;
                double totalTravelAngleScoreValue = 100 * totalTravelAngleScore / runningTotal;
                double totalArcLengthScoreValue = 100 * totalArcLengthScore / runningTotal;
                double totalTravelSpeedValue = 100 * totalTravelSpeedScore / runningTotal;
                double totalVoltsScoreValue = 100 * totalVoltsScore / runningTotal;
                double totalAmpsScoreValue = 100 * totalAmpsScore / runningTotal;

                // The adjustment is subtracted before rounding. For example, 96.4 with an
                // adjustment of 0.5 gives 95.9, which rounds to 96. Math.Round rounds halves to
                // even by default, so 94.5 becomes 94.
                WorkAngleScore = (int)Math.Round(totalWorkAngleScoreValue - ScorePreRoundingAdjustment);
                TravelAngleScore = (int)Math.Round(totalTravelAngleScoreValue - ScorePreRoundingAdjustment);
                ArcLengthIndexScore = (int)Math.Round(totalArcLengthScoreValue - ScorePreRoundingAdjustment);
                TravelSpeedScore = (int)Math.Round(totalTravelSpeedValue - ScorePreRoundingAdjustment);
                VoltsScore = (int)Math.Round(totalVoltsScoreValue - ScorePreRoundingAdjustment);
                AmpsScore = (int)Math.Round(totalAmpsScoreValue - ScorePreRoundingAdjustment);

                // This technique has the option to set a lower score requirement to pass, such as 80.  We multiply all four together to make sure that a final score below 100 does not get fixed to an over all 100.
                var workAngleScoreValue = WorkAngleScore == 0 ? 1 : WorkAngleScore;
                var travelAngleScoreValue = TravelAngleScore == 0 ? 1 : TravelAngleScore;
                var arcLengthValue = ArcLengthIndexScore == 0 ? 1 : ArcLengthIndexScore;
                var travelSpeedValue = TravelSpeedScore == 0 ? 1 : TravelSpeedScore;

                var weldNumber = CombinedScoreAlgorithmExponent;
                // The total is the product of the four fractions raised to the configured
                // exponent. For example, four scores of 90 with an exponent of 1 give 100 × 0.9^4
                // = 65.61, which rounds to 66.
                TotalScore = (int)Math.Round(100 * Math.Pow((workAngleScoreValue * 0.01 * travelAngleScoreValue * 0.01 * arcLengthValue * 0.01 * travelSpeedValue * 0.01), weldNumber));

                // Rounding can lift a product just under 1 up to 100. When any of the four is
                // below 100, the total is capped at 99 so an imperfect weld never shows a perfect
                // score.
                if (TotalScore == 100 && (workAngleScoreValue + travelAngleScoreValue + arcLengthValue + travelSpeedValue) < 400)
                {
                    TotalScore = 99;
                }
            }
            catch (Exception e)
            {
                // Any failure here is only logged; whatever scores were already assigned remain.
                log.Debug("Exception while trying to calculate score: " + e.ToString());
            }
            log.Debug("End CalculateScores()");
        }

        /// <summary>
        /// The defaults A = 0 and both exponents = 1 make the gradient score linear: 1 at the
        /// target and 0 at a limit.
        /// </summary>
        public double ScoreAlgorithmVariableA = 0.0;
        public double ScoreAlgorithmExponent1 = 1.0;
        public double ScoreAlgorithmExponent2 = 1.0;
        public double CombinedScoreAlgorithmExponent = 1.0;

        /// <summary>
        /// Calculates a gradient score given certain parameters.
        /// </summary>
        /// <param name="target">The target point on the scoring curve.</param>
        /// <param name="scoreVariableA">Passed down, configured at the machine level for different scoring strategies.</param>
        /// <param name="scoreAlgorithmExponent1">Passed down, configured at the machine level for different scoring strategies.</param>
        /// <param name="scoreAlgorithmExponent2">Passed down, configured at the machine level for different scoring strategies.</param>
        /// <param name="rawValue">The current value of the technique parameter.</param>
        /// <param name="limit">One of many limits on the given technique attribute to score against, such as work angle upper limit, minimum travel speed, and so on.</param>
        /// <returns>A double value that represents a gradient score.</returns>
        double CalculateGradientScore(double target, double scoreVariableA, double scoreAlgorithmExponent1, double scoreAlgorithmExponent2, double rawValue, double limit)
        {
            // A limit equal to the target would divide by zero below, so this configuration is
            // rejected outright.
            if (limit == target) throw new ApplicationException("The target value for a weld tecnique can not equal a limit.");

            // The value is normalised so the target maps to 0 and the chosen limit maps to 1. For
            // example, with a target of 10, a limit of 20 and a raw value of 15, the normalised
            // value is 0.5.
            var scoreNumerator = Math.Pow((rawValue - target) / (limit - target), scoreAlgorithmExponent1);
            var scoreDenominator = Math.Pow((rawValue - target) / (limit - target), scoreAlgorithmExponent2);
            // At the limit both powers are 1, so the score equals A. With A = 0 and both exponents
            // at 1, the raw value of 15 scores 1 - 0.5 × (0.5 + 0.5) = 0.5.
            var parameterScore = (1 - (0.5 * (1 - scoreVariableA) * (scoreNumerator + scoreDenominator)));
            // Values beyond a limit can push the score below zero, so it is floored at zero. There
            // is no upper clamp.
            var retVal = Math.Max(parameterScore, 0);

            return retVal;
        }


        /// <summary>
        /// This is required to find valid averages and scores.  Please note that DistanceAlongWeld can be negative or NaN with a lost gps signal.  Also note that the inflection point search returns 0 if there is no valid item, which the algorithms must account for.
        /// </summary>
        void CalculatePreAndPostInflectionPoints()
        {
            log.Debug("Begin CalculatePreAndPostInflectionPoints()");

            // Below the threshold the indices keep their previous values, which are zero for a new
            // instance.
            if (Count < _invalidWeldDurationThreshold) return;

            // The start is found by searching forward from the first sample's distance plus the
            // padding. The end is found by searching backward from the last sample's distance
            // minus the padding.
            _preScoreInflectionPointIndex = FindInflectionPoint(this[0].DistanceAlongWeld + PreScorePaddingValue, false);
            _postScoreInflectionPointIndex = FindInflectionPoint(this[this.Count - 1].DistanceAlongWeld - PostScorePaddingValue, true);

            // If the end lands before the start, for example because the padding exceeds the weld
            // length, the end falls back to the last sample.
            if (_postScoreInflectionPointIndex < _preScoreInflectionPointIndex)
            {
                _postScoreInflectionPointIndex = this.Count - 1;
            }

            _preScoreInflectionPointTimeStamp = this[_preScoreInflectionPointIndex].ElapsedTime;
            _postScoreInflectionPointTimeStamp = this[_postScoreInflectionPointIndex].ElapsedTime;

            log.Debug("End CalculatePreAndPostInflectionPoints()");
        }

        /// <summary>
        /// Must be called after CalculatePreAndPostInflectionPoints.  Returns the length of the weld after it has been trimmed by DisregardEndOfWeld.
        /// </summary>
        void CalculateTestLength()
        {
            log.Debug("Begin CalculateTestLength()");
            if (Count >= _invalidWeldDurationThreshold)
            {
                var distanceAlongWeldIgnoringInvalidValues = FindDistanceAlongWeldOfLastTrackedPoint();
                // The length runs from the first non-NaN distance to the distance of the last
                // tracking sample, not only over the scored window. If no later sample is
                // tracking, the end distance is 0.0.
                _testLength = distanceAlongWeldIgnoringInvalidValues - GetFirstValidDistanceAlongWeld(distanceAlongWeldIgnoringInvalidValues);

                log.Debug("End CalculateTestLength()");
            }
            else
            {
                _testLength = 0;
            }
        }

        /// <summary>
        /// Can return a percentage between 0.0 and 100.0, and is the percentage of time that the unit spent locating itself in space.
        /// </summary>
        void CalculateTrackedPercent()
        {
            log.Debug("Begin CalculateTrackedPercent()");

            if (Count >= _invalidWeldDurationThreshold)
            {
                double duration = 0;
                double totalDuration = 0;

                // Each interval is credited to its starting sample. For example, samples at 0, 10
                // and 30 ms, where only the first is tracking, give 10 / 30 ≈ 33.3%.
                for (int i = _preScoreInflectionPointIndex; i < _postScoreInflectionPointIndex; i++)
                {
                    if (this[i].IsTracking)
                    {
                        duration += this[i + 1].ElapsedTime - this[i].ElapsedTime;
                    }
                }

                totalDuration = (this[_postScoreInflectionPointIndex].ElapsedTime - this[_preScoreInflectionPointIndex].ElapsedTime);
                // A window of zero duration reports 0% rather than dividing by zero.
                _trackedPercent = totalDuration == 0 ? 0 : ((100 * duration) / totalDuration);

                log.Debug("End CalculateTrackedPercent()");
            }
            else
            {
                _trackedPercent = 0;
            }
        }


        /// <summary>
        /// This forward iterates the collection until it finds the first valid element that has a usable DistanceAlongWeld property.
        /// </summary>
        /// <returns>A valid distance along the weld in mm.</returns>
        public double GetFirstValidDistanceAlongWeld(double distanceAlongWeldOfLastTrackedPoint)
        {
            // If every distance is NaN, the argument is returned, which makes the test length
            // zero.
            var returnValue = distanceAlongWeldOfLastTrackedPoint;

            foreach (var point in this)
            {
                if (!double.IsNaN(point.DistanceAlongWeld))
                {
                    returnValue = point.DistanceAlongWeld;
                    break;
                }
            }

            return returnValue;
        }

        /// <summary>
        /// This finds the point where score should first be taken.  It searches either forward or backward for the first valid element.
        /// </summary>
        /// <param name="position">The value for which to search for to get the index of.  Basically handled like an upper or lower bound for binary searching.</param>
        /// <param name="reverse">Whether to search backward or forward.</param>
        /// <returns>The index in the collection of the start of the area where scores should be taken.</returns>
        /// <remarks>Based upon DistanceAlongWeld which may be either negative or NaN with bad GPS signal</remarks>
        int FindInflectionPoint(double position, bool reverse)
        {
            if (!reverse)
            {
                // The forward search returns the first index whose segment from i-1 to i contains
                // the position. It never returns the last index, and returns 0 when no segment
                // matches.
                for (int i = 1; i < Count - 1; i++)
                {
                    if (MathHelper.IsBetweenInclusive(position, this[i-1].DistanceAlongWeld, this[i].DistanceAlongWeld))
                    {
                        return i;
                    }
                }

                return 0;
            }
            else
            {
                // The backward search stops at index 2 and returns the last index when no segment
                // matches.
                for (int i = Count - 1; i > 1; i--)
                {
                    if (MathHelper.IsBetweenInclusive(position, this[i].DistanceAlongWeld, this[i - 1].DistanceAlongWeld))
                    {
                        return i;
                    }
                }

                return Count - 1;
            }
        }

        /// <summary>
        /// This returns 0.0 if there is no valid value
        /// </summary>
        public double FindDistanceAlongWeldOfLastTrackedPoint()
        {
            var retVal = 0.0;

            // Index 0 is never checked, so a weld whose only tracking sample is the first one
            // still returns 0.0.
            for (int i = Count - 1; i > 0; i--)
            {
                if (this[i].IsTracking)
                {
                    retVal = this[i].DistanceAlongWeld;
                    break;
                }
            }

            return retVal;
        }
        #endregion
    }
}
