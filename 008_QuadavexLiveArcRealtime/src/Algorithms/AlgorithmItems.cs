/*
 * Scores a recorded weld pass held as an ordered list of AlgorithmItem samples and turns the
 * scores into a test result. CalculateParameterScores trims the tail of the recording by elapsed
 * time, picks a scoring window from distance padding at each end, measures test length and tracked
 * percentage, then computes distance-weighted percentage scores per parameter and a combined
 * total, and finally marks the list finalized. CalculateAverageParameterValues averages each
 * channel between the window's timestamps. CalculateTestResults requires the finalized flag and
 * compares the totals with the caller's thresholds. The window indexes and timestamps, the
 * finalized flag and the limit, target and padding properties are state shared by these steps, so
 * the properties must be set before any calculation runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quadavex.LiveArc.Mathematics;

using log4net;

namespace Quadavex.LiveArc.Realtime.Algorithms
{
    public class AlgorithmItems : List<AlgorithmItem>
    {
        /// <summary>
        /// Logger shared by all instances; the calculation steps write begin and end markers and
        /// caught scoring exceptions at Debug level.
        /// </summary>
        internal static readonly ILog log = LogManager.GetLogger(typeof(AlgorithmItems));

        #region Internal Variables

        /// <summary>
        /// Sample indexes bounding the scoring window and their ElapsedTime values. Only
        /// CalculatePreAndPostInflectionPoints writes them, and it leaves their previous values in
        /// place (0 on a new list) when the list has fewer samples than the threshold count.
        /// </summary>
        private int _preScoreInflectionPointIndex;
        private int _postScoreInflectionPointIndex;
        private long _preScoreInflectionPointTimeStamp;
        private long _postScoreInflectionPointTimeStamp;
        /// <summary>
        /// Results of CalculateTestLength and CalculateTrackedPercent; both are set to 0 when there
        /// are too few samples.
        /// </summary>
        private double _testLength;
        private double _trackedPercent;

        int _invalidWeldDurationThreshold = 5; //don't allow less than 5 weld samples
        /// <summary>
        /// Set by CalculateParameterScores and by CalculateAverageParameterValues and never
        /// cleared; it gates the six window, length and tracking getters and CalculateTestResults.
        /// </summary>
        bool _isFinalized = false;

        #endregion Internal Variables

        #region Public Properties

        /// <summary>
        /// Each parameter has a lower limit, target and upper limit. CalculateScores uses the upper
        /// limit for values above the target and the lower limit for values below it, and a limit
        /// equal to its target makes CalculateGradientScore throw.
        /// </summary>
        public double WorkAngleLowerLimit { get; set; }
        public double WorkAngleTarget { get; set; }
        public double WorkAngleUpperLimit { get; set; }

        public double TravelAngleLowerLimit { get; set; }
        public double TravelAngleTarget { get; set; }
        public double TravelAngleUpperLimit { get; set; }

        public double CTWDLowerLimit { get; set; }
        public double CTWDTarget { get; set; }
        public double CTWDUpperLimit { get; set; }

        public double AimLowerLimit { get; set; }
        public double AimTarget { get; set; }
        public double AimUpperLimit { get; set; }

        public double VoltsLowerLimit { get; set; }
        public double VoltsUpperLimit { get; set; }
        public double VoltsTarget { get; set; }

        public double AmpsLowerLimit { get; set; }
        public double AmpsUpperLimit { get; set; }
        public double AmpsTarget { get; set; }

        public double TravelSpeedLowerLimit { get; set; }
        public double TravelSpeedUpperLimit { get; set; }
        public double TravelSpeedTarget { get; set; }

        /// <summary>
        /// Distances added to the first sample's DistanceAlongWeld and subtracted from the last
        /// sample's to give the positions where scoring starts and stops. For example, a first
        /// distance of 0, a last of 200 and paddings of 10 and 15 give search positions 10 and 185.
        /// </summary>
        public double PreScorePaddingValue { get; set; }
        public double PostScorePaddingValue { get; set; }
        /// <summary>
        /// ScorePreRoundingAdjustment is subtracted from each per-parameter percentage before
        /// rounding, not from the combined total; EndWeldDurationToDisregard is in the same units
        /// as ElapsedTime.
        /// </summary>
        public double ScorePreRoundingAdjustment { get; set; }
        public long EndWeldDurationToDisregard { get; set; }
        /// <summary>
        /// Shape constants for CalculateGradientScore. VariableA is the score a value earns exactly
        /// at a limit, the two exponents shape the curve between target and limit, and
        /// CombinedScoreAlgorithmExponent is applied to the product of the five technique scores.
        /// </summary>
        public double ScoreAlgorithmVariableA = 0.0;
        public double ScoreAlgorithmExponent1 = 1.0;
        public double ScoreAlgorithmExponent2 = 1.0;
        public double CombinedScoreAlgorithmExponent = 1.0;

        /// <summary>
        /// This getter and the five after it throw ApplicationException until _isFinalized is set,
        /// so they cannot be read before one of the calculation methods has run.
        /// </summary>
        public int PreScoreInflectionPointIndex
        {
            get
            {
                if (!_isFinalized) throw new ApplicationException("AlgorithmItems must be finalized prior to accessing this property.");

                return _preScoreInflectionPointIndex;
            }
        }

        public int PostScoreInflectionPointIndex
        {
            get
            {
                if (!_isFinalized) throw new ApplicationException("AlgorithmItems must be finalized prior to accessing this property.");

                return _postScoreInflectionPointIndex;
            }
        }

        public long PreScoreInflectionPointTimeStamp
        {
            get
            {
                if (!_isFinalized) throw new ApplicationException("AlgorithmItems must be finalized prior to accessing this property.");

                return _preScoreInflectionPointTimeStamp;
            }
        }

        public long PostScoreInflectionPointTimeStamp
        {
            get
            {
                if (!_isFinalized) throw new ApplicationException("AlgorithmItems must be finalized prior to accessing this property.");

                return _postScoreInflectionPointTimeStamp;
            }
        }

        public double TestLength
        {
            get
            {
                if (!_isFinalized) throw new ApplicationException("AlgorithmItems must be finalized prior to accessing this property.");

                return _testLength;
            }
        }

        public double TrackedPercent
        {
            get
            {
                if (!_isFinalized) throw new ApplicationException("AlgorithmItems must be finalized prior to accessing this property.");

                return _trackedPercent;
            }
        }

        /// <summary>
        /// Integer percentages written by CalculateScores and reset to 0 at its start; VoltsScore
        /// and AmpsScore are computed the same way but do not enter TotalScore.
        /// </summary>
        public int WorkAngleScore { get; private set; }
        public int TravelAngleScore { get; private set; }
        public int CTWDScore { get; private set; }
        public int TravelSpeedScore { get; private set; }
        public int AimScore { get; private set; }
        public int TotalScore { get; private set; }
        public int VoltsScore { get; private set; }
        public int AmpsScore { get; private set; }

        /// <summary>
        /// Channel averages written by CalculateAverageParameterValues; CTWD, travel speed and aim
        /// are stored after unit conversion, while angles, volts and amps are stored as recorded.
        /// </summary>
        public double WorkAngleAverage { get; private set; }
        public double TravelAngleAverage { get; private set; }
        public double CTWDAverage { get; private set; }
        public double TravelSpeedAverage { get; private set; }
        public double AimAverage { get; private set; }
        public double TotalAverage { get; private set; }
        public double VoltsAverage { get; private set; }
        public double AmpsAverage { get; private set; }

        /// <summary>
        /// Outcome flags and result written by CalculateTestResults; TestResult stays null until
        /// that method runs.
        /// </summary>
        public bool HasSatisfiedTestLengthRequirement { get; private set; }
        public bool HasSatisfiedScoreRequirement { get; private set; }
        public bool HasSatisfiedTrackingRequirement { get; private set; }
        public bool ArcExpectedButNotFound { get; private set; }

        public string TestResult { get; private set; }
        public int TestResultScore { get; private set; }

        #endregion Public Properties

        #region Constructors

        public AlgorithmItems()
        {
        }

        /// <summary>
        /// Copies the given samples in order; List.AddRange throws ArgumentNullException when given
        /// null.
        /// </summary>
        public AlgorithmItems(List<AlgorithmItem> algorithmItems)
        {
            this.AddRange(algorithmItems);
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// The order matters. The tail trim comes first because the window, length and tracking
        /// steps all index into the trimmed list, and CalculateScores loops over the window indexes
        /// found just before it. The trim removes items from this list itself, so a second call
        /// trims another EndWeldDurationToDisregard from the new last sample. If
        /// CalculateGradientScore throws, the flag below is never set.
        /// </summary>
        public void CalculateParameterScores()
        {
            DisregardEndOfWeld(this.EndWeldDurationToDisregard);
            CalculatePreAndPostInflectionPoints();
            CalculateTestLength();
            CalculateTrackedPercent();

            CalculateScores();

            _isFinalized = true;
        }

        public void CalculateTestResults(int minimumScoreRequiredToPass, double minimumRequiredTestLengthInMM, double trackingPercentageRequiredForValidScore, bool failWhenArcNotDetected, bool isLiveArcMode)
        {
            // Only _isFinalized is checked, and either calculation method sets it.
            // ArcExpectedButNotFound reads VoltsAverage, which only
            // CalculateAverageParameterValues writes, so the arc check sees 0 volts if that method
            // has not run.
            if (!_isFinalized) throw new ApplicationException("CalculateTestResults must be called after CalculateParameterScores and CalculateAverages in that order.");

            // TotalScore combines only the five technique parameters, so volts and amps scores
            // never affect pass or fail.
            this.HasSatisfiedScoreRequirement = this.TotalScore >= minimumScoreRequiredToPass;
            this.HasSatisfiedTestLengthRequirement = !double.IsNaN(this.TestLength) && this.TestLength >= minimumRequiredTestLengthInMM;
            this.HasSatisfiedTrackingRequirement = this.TrackedPercent >= trackingPercentageRequiredForValidScore;
            // The arc counts as absent when the window's average voltage is below 10. This only
            // overrides a Pass or a Fail, never FailTooShort or Incomplete.
            this.ArcExpectedButNotFound = failWhenArcNotDetected && isLiveArcMode && this.VoltsAverage < 10;

            // Example: score 85 against a minimum of 70, length 150 against 100 and tracking 95
            // against 90 give Pass with 85. With a score of 60 and the rest unchanged the result
            // is Fail, which still reports 60.
            if (this.HasSatisfiedScoreRequirement && this.HasSatisfiedTestLengthRequirement && this.HasSatisfiedTrackingRequirement)
            {
                this.TestResult = "Pass";
                this.TestResultScore = this.TotalScore;

                if (this.ArcExpectedButNotFound)
                {
                    this.TestResult = "FailNoArc";
                    this.TestResultScore = 0;
                }
            }
            else if (!this.HasSatisfiedScoreRequirement && this.HasSatisfiedTestLengthRequirement && this.HasSatisfiedTrackingRequirement)
            {
                this.TestResult = "Fail";
                this.TestResultScore = this.TotalScore;

                if (this.ArcExpectedButNotFound)
                {
                    this.TestResult = "FailNoArc";
                    this.TestResultScore = 0;
                }
            }
            else if (!this.HasSatisfiedTestLengthRequirement && this.HasSatisfiedTrackingRequirement)
            {
                // Reached when the length falls short but tracking passes, whatever the score.
                this.TestResult = "FailTooShort";
                this.TestResultScore = 0;
            }
            else
            {
                // Any tracking shortfall ends here, even when score and length pass.
                this.TestResult = "Incomplete";
                this.TestResultScore = 0;
            }
        }

        /// <summary>
        /// Averages each channel over the samples whose ElapsedTime lies between the window
        /// timestamps, both ends included, skipping NaN values and ignoring IsTracking. The window
        /// is recomputed on the current list, so after CalculateParameterScores it matches the
        /// trimmed list the scores used.
        /// </summary>
        public void CalculateAverageParameterValues(string ctwdBaseUnits, string aimBaseUnits, string travelSpeedBaseUnits)
        {
            // This must come first because the filters below read the
            // Pre/PostScoreInflectionPointTimeStamp properties, whose getters throw until the flag
            // is set. It also lets CalculateTestResults run when CalculateParameterScores never
            // has, with every score still 0.
            _isFinalized = true;

            // With fewer samples than the threshold count this leaves the earlier window
            // timestamps in place (0 and 0 on a new list), so only samples at those exact times
            // are averaged.
            CalculatePreAndPostInflectionPoints();

            // A channel with no numeric samples at all, or none between the inflection timestamps,
            // averages to 0.
            if (this.All(a => double.IsNaN(a.Volts)))
            {
                this.VoltsAverage = 0;
                this.AmpsAverage = 0;
            }
            else
            {
                // Amps is averaged only when some Volts are numeric.
                this.VoltsAverage = this.Where(a => !double.IsNaN(a.Volts) && a.ElapsedTime >= this.PreScoreInflectionPointTimeStamp && a.ElapsedTime <= this.PostScoreInflectionPointTimeStamp).Select(a => a.Volts).DefaultIfEmpty(0).Average();
                this.AmpsAverage = this.Where(a => !double.IsNaN(a.Amps) && a.ElapsedTime >= this.PreScoreInflectionPointTimeStamp && a.ElapsedTime <= this.PostScoreInflectionPointTimeStamp).Select(a => a.Amps).DefaultIfEmpty(0).Average();
            }

            // An empty list also takes the 0 branch, because All is true for no elements.
            if (this.All(a => double.IsNaN(a.WorkAngle)))
            {
                this.WorkAngleAverage = 0;
            }
            else
            {
                this.WorkAngleAverage = this.Where(a => !double.IsNaN(a.WorkAngle) && a.ElapsedTime >= this.PreScoreInflectionPointTimeStamp && a.ElapsedTime <= this.PostScoreInflectionPointTimeStamp).Select(a => a.WorkAngle).DefaultIfEmpty(0).Average();
            }

            if (this.All(a => double.IsNaN(a.TravelAngle)))
            {
                this.TravelAngleAverage = 0;
            }
            else
            {
                this.TravelAngleAverage = this.Where(a => !double.IsNaN(a.TravelAngle) && a.ElapsedTime >= this.PreScoreInflectionPointTimeStamp && a.ElapsedTime <= this.PostScoreInflectionPointTimeStamp).Select(a => a.TravelAngle).DefaultIfEmpty(0).Average();
            }

            if (this.All(a => double.IsNaN(a.CTWD)))
            {
                this.CTWDAverage = 0;
            }
            else
            {
                // CTWD, travel speed and aim are converted per sample with
                // NumberConverter.ConvertToStandardUnits, from the caller's base unit name to the
                // unit name given by nameof(LengthUnit.mm) or nameof(LinearVelocityUnit.mmPerMin),
                // before they are averaged.
                this.CTWDAverage = this.Where(a => !double.IsNaN(a.CTWD) && a.ElapsedTime >= this.PreScoreInflectionPointTimeStamp && a.ElapsedTime <= this.PostScoreInflectionPointTimeStamp).Select(a => NumberConverter.ConvertToStandardUnits(a.CTWD, ctwdBaseUnits, nameof(LengthUnit.mm))).DefaultIfEmpty(0).Average();
            }

            if (this.All(a => double.IsNaN(a.TravelSpeed))) //This is a one-off hack for TIG welding, which does not use travel speed
            {
                this.TravelSpeedAverage = 0;
            }
            else
            {
                this.TravelSpeedAverage = this.Where(a => !double.IsNaN(a.TravelSpeed) && a.ElapsedTime >= this.PreScoreInflectionPointTimeStamp && a.ElapsedTime <= this.PostScoreInflectionPointTimeStamp).Select(a => NumberConverter.ConvertToStandardUnits(a.TravelSpeed, travelSpeedBaseUnits, nameof(LinearVelocityUnit.mmPerMin))).DefaultIfEmpty(0).Average();
            }

            if (this.All(a => double.IsNaN(a.Aim))) //This is a one-off hack for welding methods that do not use "Aim"
            {
                this.AimAverage = 0;
            }
            else
            {
                this.AimAverage = this.Where(a => !double.IsNaN(a.Aim) && a.ElapsedTime >= this.PreScoreInflectionPointTimeStamp && a.ElapsedTime <= this.PostScoreInflectionPointTimeStamp).Select(a => NumberConverter.ConvertToStandardUnits(a.Aim, aimBaseUnits, nameof(LengthUnit.mm))).DefaultIfEmpty(0).Average();
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Removes every sample whose ElapsedTime is later than the last item's time minus
        /// duration. For example, a last sample at 12000 with duration 500 drops everything after
        /// 11500, and a duration of 0 drops nothing. The end time is taken from the last item in
        /// the list, not from the largest ElapsedTime.
        /// </summary>
        private void DisregardEndOfWeld(long duration)
        {
            if(this.Count > 0)
            {
                long timeOfLastPoint = this[this.Count - 1].ElapsedTime;
                long disregardWeldTimeStamp = timeOfLastPoint - duration;
                this.RemoveAll(p => p.ElapsedTime > disregardWeldTimeStamp);
            }
        }

        /// <summary>
        /// Each sample's scores are weighted by the distance moved since the previous sample, so a
        /// parameter score is the distance-weighted mean of its per-sample scores, expressed as a
        /// percentage.
        /// </summary>
        private void CalculateScores()
        {
            log.Debug("Begin CalculateScores()");

            double workAngleParameterScore = 0.0;
            double totalWorkAngleParameterScore = 0.0;
            double travelAngleParameterScore = 0.0;
            double totalTravelAngleParameterScore = 0.0;
            double ctwdParameterScore = 0.0;
            double totalCtwdParameterScore = 0.0;
            double travelSpeedParameterScore = 0.0;
            double totalTravelSpeedParameterScore = 0.0;
            double aimParameterScore = 0.0;
            double totalAimParameterScore = 0.0;
            double totalScore = 0.0;
            double totalTotalScore = 0.0;
            double voltsParameterScore = 0.0;
            double totalVoltsParameterScore = 0.0;
            double ampsParameterScore = 0.0;
            double totalAmpsParameterScore = 0.0;
            double sampleDistanceTraveled = 0.0;
            double scoreMultiplicationFactor = 100.0;

            this.TotalScore = 0;
            this.WorkAngleScore = 0;
            this.TravelAngleScore = 0;
            this.CTWDScore = 0;
            this.TravelSpeedScore = 0;
            this.AimScore = 0;
            this.VoltsScore = 0;
            this.AmpsScore = 0;

            // Below the threshold count every score keeps the 0 set just above.
            if (this.Count < _invalidWeldDurationThreshold)
            {
                return;
            }

            // Pairs each index from pre+1 up to, but not including, the post index with its
            // predecessor, so the sample at the post index is never scored.
            for (int i = _preScoreInflectionPointIndex + 1; i < _postScoreInflectionPointIndex; ++i)
            {
                var prevAlgItem = this[i - 1];
                var algItem = this[i];

                // only score data points that are in the tracking state
                if (prevAlgItem.IsTracking && algItem.IsTracking)
                {
                    // The weight is the absolute change in DistanceAlongWeld. totalScore
                    // accumulates distance, not score, and later becomes the divisor, so a pair
                    // that did not move adds nothing.
                    sampleDistanceTraveled = Math.Abs(algItem.DistanceAlongWeld - prevAlgItem.DistanceAlongWeld);
                    totalScore += sampleDistanceTraveled;

                    // An exact hit on the target scores 1; otherwise the limit on the same side as
                    // the value feeds the gradient. The local named rawValue holds that limit and
                    // is passed as the limit argument, while the sample's own value goes in as
                    // rawValue.
                    if (algItem.WorkAngle == this.WorkAngleTarget)
                    {
                        workAngleParameterScore = 1;
                    }
                    else
                    {
                        double rawValue = algItem.WorkAngle > this.WorkAngleTarget ? this.WorkAngleUpperLimit : this.WorkAngleLowerLimit;
                        workAngleParameterScore = CalculateGradientScore(this.WorkAngleTarget, ScoreAlgorithmVariableA, ScoreAlgorithmExponent1, ScoreAlgorithmExponent2, algItem.WorkAngle, rawValue);
                    }
                    totalWorkAngleParameterScore += workAngleParameterScore * sampleDistanceTraveled;

                    if (algItem.TravelAngle == this.TravelAngleTarget)
                    {
                        travelAngleParameterScore = 1;
                    }
                    else
                    {
                        double rawValue = algItem.TravelAngle > this.TravelAngleTarget ? this.TravelAngleUpperLimit : this.TravelAngleLowerLimit;
                        travelAngleParameterScore = CalculateGradientScore(this.TravelAngleTarget, ScoreAlgorithmVariableA, ScoreAlgorithmExponent1, ScoreAlgorithmExponent2, algItem.TravelAngle, rawValue);
                    }
                    totalTravelAngleParameterScore += travelAngleParameterScore * sampleDistanceTraveled;

                    if (algItem.CTWD == this.CTWDTarget)
                    {
                        ctwdParameterScore = 1;
                    }
                    else
                    {
                        double rawValue = algItem.CTWD > this.CTWDTarget ? this.CTWDUpperLimit : this.CTWDLowerLimit;
                        ctwdParameterScore = CalculateGradientScore(this.CTWDTarget, ScoreAlgorithmVariableA, ScoreAlgorithmExponent1, ScoreAlgorithmExponent2, algItem.CTWD, rawValue);
                    }
                    totalCtwdParameterScore += ctwdParameterScore * sampleDistanceTraveled;

                    // A NaN travel speed or aim counts as a perfect 1, so a recording without
                    // these channels is not pulled down by them.
                    if (algItem.TravelSpeed == this.TravelSpeedTarget || double.IsNaN(algItem.TravelSpeed))
                    {
                        travelSpeedParameterScore = 1;
                    }
                    else
                    {
                        double rawValue = algItem.TravelSpeed > this.TravelSpeedTarget ? this.TravelSpeedUpperLimit : this.TravelSpeedLowerLimit;
                        travelSpeedParameterScore = CalculateGradientScore(this.TravelSpeedTarget, ScoreAlgorithmVariableA, ScoreAlgorithmExponent1, ScoreAlgorithmExponent2, algItem.TravelSpeed, rawValue);
                    }
                    totalTravelSpeedParameterScore += travelSpeedParameterScore * sampleDistanceTraveled;

                    if (algItem.Aim == this.AimTarget || double.IsNaN(algItem.Aim))
                    {
                        aimParameterScore = 1;
                    }
                    else
                    {
                        double rawValue = algItem.Aim > this.AimTarget ? this.AimUpperLimit : this.AimLowerLimit;
                        aimParameterScore = CalculateGradientScore(this.AimTarget,ScoreAlgorithmVariableA, ScoreAlgorithmExponent1, ScoreAlgorithmExponent2, algItem.Aim, rawValue);
                    }
                    totalAimParameterScore += aimParameterScore * sampleDistanceTraveled;

                    double currentTotalScore = Math.Pow(workAngleParameterScore * travelAngleParameterScore * ctwdParameterScore * travelSpeedParameterScore * aimParameterScore, CombinedScoreAlgorithmExponent);
                    totalTotalScore += currentTotalScore * sampleDistanceTraveled;

                    // Volts and amps use the same target-and-limit rule but are kept out of the
                    // combined product above.
                    if (algItem.Volts == this.VoltsTarget)
                    {
                        voltsParameterScore = 1;
                    }
                    else
                    {
                        double rawValue = algItem.Volts > this.VoltsTarget ? this.VoltsUpperLimit : this.VoltsLowerLimit;
                        voltsParameterScore = CalculateGradientScore(this.VoltsTarget, ScoreAlgorithmVariableA, ScoreAlgorithmExponent1, ScoreAlgorithmExponent2, algItem.Volts, rawValue);
                    }
                    totalVoltsParameterScore += voltsParameterScore * sampleDistanceTraveled;

                    if (algItem.Amps == this.AmpsTarget)
                    {
                        ampsParameterScore = 1;
                    }
                    else
                    {
                        double rawValue = algItem.Amps > this.AmpsTarget ? this.AmpsUpperLimit : this.AmpsLowerLimit;
                        ampsParameterScore = CalculateGradientScore(this.AmpsTarget, ScoreAlgorithmVariableA, ScoreAlgorithmExponent1, ScoreAlgorithmExponent2, algItem.Amps, rawValue);
                    }
                    totalAmpsParameterScore += ampsParameterScore * sampleDistanceTraveled;
                }
            }

            // The catch only logs at Debug level, so any score not yet assigned stays 0. An
            // exception from CalculateGradientScore is raised in the loop above, outside this try,
            // and reaches the caller.
            try
            {
                // Prevents a division by zero when no tracked pair moved; the weighted sums are
                // then 0 too, so every score comes out as 0 before the adjustment.
                if (totalScore == 0) totalScore = 0.0000001f;

                double workAngleScorePreRound = scoreMultiplicationFactor * (totalWorkAngleParameterScore / totalScore);
                double travelAngleScorePreRound = scoreMultiplicationFactor * (totalTravelAngleParameterScore / totalScore);
                double ctwdScorePreRound = scoreMultiplicationFactor * (totalCtwdParameterScore / totalScore);
                double travelSpeedScorePreRound = scoreMultiplicationFactor * (totalTravelSpeedParameterScore / totalScore);
                double aimScorePreRound = scoreMultiplicationFactor * (totalAimParameterScore / totalScore);
                double voltsScorePreRound = scoreMultiplicationFactor * (totalVoltsParameterScore / totalScore);
                double ampsScorePreRound = scoreMultiplicationFactor * (totalAmpsParameterScore / totalScore);

                // Math.Round uses round-half-to-even here, so 72.5 becomes 72 and 73.5 becomes 74.
                this.WorkAngleScore = (int)Math.Round(workAngleScorePreRound - ScorePreRoundingAdjustment);
                this.TravelAngleScore = (int)Math.Round(travelAngleScorePreRound - ScorePreRoundingAdjustment);
                this.CTWDScore = (int)Math.Round(ctwdScorePreRound - ScorePreRoundingAdjustment);
                this.TravelSpeedScore = (int)Math.Round(travelSpeedScorePreRound - ScorePreRoundingAdjustment);
                this.AimScore = (int)Math.Round(aimScorePreRound - ScorePreRoundingAdjustment);
                this.VoltsScore = (int)Math.Round(voltsScorePreRound - ScorePreRoundingAdjustment);
                this.AmpsScore = (int)Math.Round(ampsScorePreRound - ScorePreRoundingAdjustment);

                // A zero score is replaced by 1 only inside the product, so one parameter at 0
                // leaves the total small rather than exactly 0. For example, scores of 0, 100,
                // 100, 100 and 100 give 100 * 0.01 = 1.
                int workAngleScore = this.WorkAngleScore == 0 ? 1 : this.WorkAngleScore;
                int travelAngleScore = this.TravelAngleScore == 0 ? 1 : this.TravelAngleScore;
                int ctwdScore = this.CTWDScore == 0 ? 1 : this.CTWDScore;
                int travelSpeedScore = this.TravelSpeedScore == 0 ? 1 : this.TravelSpeedScore;
                int aimScore = this.AimScore == 0 ? 1 : this.AimScore;

                // Example with an exponent of 1: scores of 90, 80, 100, 100 and 100 give 100 * 0.9
                // * 0.8 = 72.
                double totalScorePreRound = scoreMultiplicationFactor * Math.Pow(((double)workAngleScore / 100.0) * ((double)travelAngleScore / 100.0) * ((double)ctwdScore / 100.0) * ((double)travelSpeedScore / 100.0) * ((double)aimScore / 100.0), CombinedScoreAlgorithmExponent);
                this.TotalScore = (int)Math.Round(totalScorePreRound);

                // Example: an exponent of 0.1 with one score of 99 gives 100 * 0.99^0.1 ≈ 99.9,
                // which rounds to 100. A total of 100 is kept only when the five scores sum to at
                // least 500.
                if (this.TotalScore == 100 && (workAngleScore + travelAngleScore + ctwdScore + travelSpeedScore + aimScore < (5 * 100)))
                {
                    this.TotalScore = 99; //individual scores were calculated above as 100 because of score rounding, so the actual score should be less than 100
                }
            }
            catch (Exception e)
            {
                log.Debug("Exception while trying to calculate score: " + e.ToString());
            }

            log.Debug("End CalculateScores()");
        }

        /// <summary>
        /// Returns 1 - 0.5*(1-A)*(r^e1 + r^e2), floored at 0, where r = (rawValue - target)/(limit
        /// - target). Example: target 45, limit 55, value 50, A 0 and both exponents 1 give r = 0.5
        /// and a score of 0.5. At the limit r = 1 and the score equals A. When the limit lies on
        /// the same side of the target as the value, r is positive.
        /// </summary>
        private double CalculateGradientScore(double target, double scoreVariableA, double scoreAlgorithmExponent1, double scoreAlgorithmExponent2, double rawValue, double limit)
        {
            // A limit equal to the target would make the divisor zero, so it is rejected before
            // any division.
            if (limit == target) throw new ApplicationException("The target value for a weld tecnique can not equal a limit.");

            double valOne = Math.Pow((rawValue - target) / (limit - target), scoreAlgorithmExponent1);
            double valTwo = Math.Pow((rawValue - target) / (limit - target), scoreAlgorithmExponent2);
            double returnVal = 1 - (0.5 * (1 - scoreVariableA) * (valOne + valTwo));

            return Math.Max(returnVal, 0.0);
        }

        /// <summary>
        /// Searches by distance, not time. The start index is where the first sample's distance
        /// plus PreScorePaddingValue falls between two consecutive samples. The end index is where
        /// the last sample's distance minus PostScorePaddingValue does, searched from the end of
        /// the list.
        /// </summary>
        private void CalculatePreAndPostInflectionPoints()
        {
            log.Debug("Begin CalculatePreAndPostInflectionPoints()");

            if (this.Count < _invalidWeldDurationThreshold)
            {
                return;
            }

            // Example: distances 0, 1, 2, … 10 with both paddings at 1.5 give positions 1.5 and
            // 8.5. If IsBetweenInclusive reports them between samples 1–2 and 9–8, the start index
            // is 2 and the end index is 9.
            _preScoreInflectionPointIndex = FindInflectionPoint(this[0].DistanceAlongWeld + this.PreScorePaddingValue, false);
            _postScoreInflectionPointIndex = FindInflectionPoint(this[this.Count - 1].DistanceAlongWeld - this.PostScorePaddingValue, true);

            // Padding larger than the recorded distance can put the end before the start; the end
            // then moves to the last sample so the window is never reversed.
            if (_postScoreInflectionPointIndex < _preScoreInflectionPointIndex)
            {
                _postScoreInflectionPointIndex = this.Count - 1;
            }
            _preScoreInflectionPointTimeStamp = this[_preScoreInflectionPointIndex].ElapsedTime;
            _postScoreInflectionPointTimeStamp = this[_postScoreInflectionPointIndex].ElapsedTime;

            log.Debug("End CalculatePreAndPostInflectionPoints()");
        }

        /// <summary>
        /// Test Length = (DistanceAlongWeld of the last Tracked point) - (DistanceAlongWeld of first valid point)
        /// </summary>
        private void CalculateTestLength()
        {
            log.Debug("Begin CalculateTestLength()");
            if (this.Count < _invalidWeldDurationThreshold)
            {
                _testLength = 0;
                return;
            }
            // Example: a first numeric distance of 12 and a last tracked sample at 162 give 150.
            // With no tracked sample the last distance is 0, so the length is 0 minus the first
            // distance. A NaN distance on the last tracked sample makes the length NaN, which
            // CalculateTestResults treats as too short.
            double distanceAlongWeldOfLastTrackedPoint = FindDistanceAlongWeldOfLastTrackedPoint();
            this._testLength = distanceAlongWeldOfLastTrackedPoint - GetFirstValidDistanceAlongWeld(distanceAlongWeldOfLastTrackedPoint);
            log.Debug("End CalculateTestLength()");
        }

        /// <summary>
        /// Tracked Percentage = 100 * (time spent tracking between the inflection points) / (PostScoreInflectionPoint.ElapsedTime - PreScoreInflectionPoint.ElapsedTime)
        /// </summary>
        private void CalculateTrackedPercent()
        {
            log.Debug("Begin CalculateTrackedPercent()");

            if (this.Count < _invalidWeldDurationThreshold)
            {
                _trackedPercent = 0;
                return;
            }

            double trackedTime = 0;
            double postMinusPreScoringTime = 0;
            // Each tracked sample i is credited with the time until sample i+1. Example: times 0,
            // 100, 200 and 300 across the window, with samples 0 and 2 tracking, give 200 of 300,
            // i.e. 66.7%.
            for (int i = _preScoreInflectionPointIndex; i < _postScoreInflectionPointIndex; ++i)
            {
                if (this[i].IsTracking)
                {
                    trackedTime += this[i + 1].ElapsedTime - this[i].ElapsedTime;
                }
            }

            postMinusPreScoringTime = this[_postScoreInflectionPointIndex].ElapsedTime - this[_preScoreInflectionPointIndex].ElapsedTime;
            // A window spanning zero time yields 0% instead of dividing by zero.
            _trackedPercent = postMinusPreScoringTime == 0 ? 0 : 100 * trackedTime / postMinusPreScoringTime;

            log.Debug("End CalculateTrackedPercent()");
        }

        /// <summary>
        /// Returns the DistanceAlongWeld of the first sample whose distance is a number; if every
        /// distance is NaN it returns the value passed in, which makes the test length 0.
        /// </summary>
        private double GetFirstValidDistanceAlongWeld(double distanceAlongWeldOfLastTrackedPoint)
        {
            double firstValidDistanceAlongWeld = distanceAlongWeldOfLastTrackedPoint;

            foreach (var item in this)
            {
                if (!double.IsNaN(item.DistanceAlongWeld))
                {
                    firstValidDistanceAlongWeld = item.DistanceAlongWeld;
                    break;
                }
            }
            return firstValidDistanceAlongWeld;
        }

        /// <summary>
        /// The forward search tests the pairs (i-1, i) for i from 1 to Count-2 and returns 0 when
        /// none match. The reverse search tests (i, i-1) from Count-1 down to 2 and returns Count-1
        /// when none match. A forward hit therefore never returns the last index, and a reverse hit
        /// never returns 1.
        /// </summary>
        private int FindInflectionPoint(double position, bool reverse)
        {
            if (!reverse)
            {
                for (int i = 1; i < this.Count - 1; ++i)
                {
                    if (MathHelper.IsBetweenInclusive(position, this[i - 1].DistanceAlongWeld, this[i].DistanceAlongWeld))
                    {
                        return i;
                    }
                }
                return 0;
            }
            else
            {
                for (int i = this.Count - 1; i > 1; --i)
                {
                    if (MathHelper.IsBetweenInclusive(position, this[i].DistanceAlongWeld, this[i - 1].DistanceAlongWeld))
                    {
                        return i;
                    }
                }
                return this.Count - 1;
            }
        }

        /// <summary>
        /// Scans back from the last sample to index 1 for the first sample with IsTracking set;
        /// index 0 is never examined, and 0 is returned when no sample is tracking.
        /// </summary>
        private double FindDistanceAlongWeldOfLastTrackedPoint()
        {
            double distanceAlongWeldOfLastTrackedPoint = 0;
            for (int i = this.Count - 1; i > 0; --i)
            {
                if (this[i].IsTracking)
                {
                    distanceAlongWeldOfLastTrackedPoint = this[i].DistanceAlongWeld;
                    break;
                }
            }
            return distanceAlongWeldOfLastTrackedPoint;
        }

        #endregion Private Methods

        #region Debugging Helpers

        /// <summary>
        /// Reads the finalized-only getters and dereferences TestResult, so it throws until a
        /// calculation method has set the flag and CalculateTestResults has run. It also indexes
        /// the window samples, so the list must not be empty.
        /// </summary>
        public override string ToString()
        {
            var debugInfo = new StringBuilder();

            debugInfo.AppendLine(("WorkAngleScore: ").PadRight(35) + WorkAngleScore.ToString());
            debugInfo.AppendLine(("TravelAngleScore: ").PadRight(35) + TravelAngleScore.ToString());
            debugInfo.AppendLine(("CTWDScore: ").PadRight(35) + CTWDScore.ToString());
            debugInfo.AppendLine(("TravelSpeedScore: ").PadRight(35) + TravelSpeedScore.ToString());
            debugInfo.AppendLine(("AimScore: ").PadRight(35) + AimScore.ToString());

            debugInfo.AppendLine(("HasSatisfedTestLengthReq: ").PadRight(35) + HasSatisfiedTestLengthRequirement.ToString());
            debugInfo.AppendLine(("HasSatisfiedScoreReq: ").PadRight(35) + HasSatisfiedScoreRequirement.ToString());
            debugInfo.AppendLine(("HasSatisfiedTrackReq: ").PadRight(35) + HasSatisfiedTrackingRequirement.ToString());
            debugInfo.AppendLine(("ArcExpectedButNotFound: ").PadRight(35) + ArcExpectedButNotFound.ToString());
            debugInfo.AppendLine(("TestResultScore: ").PadRight(35) + TestResultScore.ToString());
            debugInfo.AppendLine(("TestResult: ").PadRight(35) + TestResult.ToString());

            debugInfo.AppendLine("");

            debugInfo.AppendLine(("WorkAngleAve: ").PadRight(35) + WorkAngleAverage.ToString("0.00"));
            debugInfo.AppendLine(("TravelAngleAve: ").PadRight(35) + TravelAngleAverage.ToString("0.00"));
            debugInfo.AppendLine(("CTWDAve: ").PadRight(35) + CTWDAverage.ToString("0.00"));
            debugInfo.AppendLine(("TravelSpeedAve: ").PadRight(35) + TravelSpeedAverage.ToString("0.00"));
            debugInfo.AppendLine(("AimAve: ").PadRight(35) + AimAverage.ToString("0.00"));

            debugInfo.AppendLine(("Tracked Percentage: ").PadRight(35) + _trackedPercent.ToString("0.00"));
            debugInfo.AppendLine(("Test Length: ").PadRight(35) + _testLength.ToString("0.00"));

            debugInfo.AppendLine("");
            debugInfo.AppendLine(("PreScorePadding (mm): ").PadRight(35) + PreScorePaddingValue.ToString());
            debugInfo.AppendLine(("PostScorePadding (mm): ").PadRight(35) + PostScorePaddingValue.ToString());
            debugInfo.AppendLine(("PreScoreInflectionPointIdx: ").PadRight(35) + PreScoreInflectionPointIndex.ToString());
            debugInfo.AppendLine(("PostScoreInflectionPointIdx: ").PadRight(35) + PostScoreInflectionPointIndex.ToString());

            debugInfo.AppendLine(("PositionOfScoringStart: ").PadRight(35) + this[PreScoreInflectionPointIndex].DistanceAlongWeld.ToString("0.00"));
            debugInfo.AppendLine(("PositionOfScoringStop: ").PadRight(35) + this[PostScoreInflectionPointIndex].DistanceAlongWeld.ToString("0.00"));

            double distanceAlongWeldOfLastTrackedPoint = FindDistanceAlongWeldOfLastTrackedPoint();
            debugInfo.AppendLine(("FirstValidDistAlongWeld: ").PadRight(35) + this.GetFirstValidDistanceAlongWeld(distanceAlongWeldOfLastTrackedPoint));
            debugInfo.AppendLine(("DistAlongWeldOfLastTracked: ").PadRight(35) + distanceAlongWeldOfLastTrackedPoint);

            debugInfo.AppendLine("");
            debugInfo.AppendLine(String.Format("{0} \t {1} \t {2} \t {3} \t {4} \t {5} \t {6} \t {7} \t {8}",
                    "Idx   ", "time  ", "distance", "w angle", "t angle", "CTWD  ", "speed ", "aim   ", "state"));
            debugInfo.AppendLine(String.Format("{0} \t {1} \t {2} \t {3} \t {4} \t {5} \t {6} \t {7} \t {8}",
                    "------", "------", "--------", "-------", "-------", "-------", "------", "------", "-----"));
            for (int i = 0; i < this.Count; ++i)
            {
                // State column: -1 before the window start, 1 after the window end, and 0 inside
                // the window, both ends included.
                int recordState = 0;
                if (i < this.PreScoreInflectionPointIndex)
                {
                    recordState = -1;
                }
                if (i > this.PostScoreInflectionPointIndex)
                {
                    recordState = 1;
                }
                debugInfo.AppendLine(String.Format("{0} \t {1} \t {2} \t {3} \t {4} \t {5} \t {6} \t {7} \t {8}",
                    i.ToString().PadRight(6), this[i].ElapsedTime.ToString("0").PadRight(6), this[i].DistanceAlongWeld.ToString("0.00").PadRight(6),
                    this[i].WorkAngle.ToString("0.00").PadRight(6), this[i].TravelAngle.ToString("0.00").PadRight(6), this[i].CTWD.ToString("0.00").PadRight(6),
                    this[i].TravelSpeed.ToString("0.00").PadRight(6), this[i].Aim.ToString("0.00").PadRight(6), recordState.ToString().PadRight(6)));
            }

            return debugInfo.ToString();
        }

        #endregion Debugging Helpers
    }
}
