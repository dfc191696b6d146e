/*
 * Abstract base that turns camera motion-capture frames into stick-welding technique measurements:
 * work angle, travel angle, CTWD, aim, travel speed, volts and amps. Start starts the camera and
 * hooks its Update event to _camera_Update, which stamps the elapsed time and passes each frame to
 * the subclass's Update. The protected and public helpers here supply the geometry
 * (CalculateCommon, CalculateTravelAngle, CalculateCTWDAndAim) and the two-stage rolling
 * averagers. On each render tick, or after each camera update where WPF is missing,
 * CompositionTarget_Rendering builds an item through PopulateAlgorithmItem, adds volts, amps and
 * statuses, publishes it through Updated and keeps it while recording. Stop copies the limits into
 * StickAlgorithmItems and scores them; Abort clears them instead.
 */
using log4net;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.RigidBodies;
using Quadavex.LiveArc.Realtime.Stick.Algorithms.SmartStingerStates;
using Quadavex.LiveArc.Realtime.Stick.SmartStinger;
using Quadavex.LiveArc.Realtime.Utilities;
using Quadavex.LiveArc.Realtime.Utilities.StingerOutlierDetection;
using Quadavex.LiveArc.ServiceModels.Stick.Models;
using Quadavex.LiveArc.Shared;
using Quadavex.LiveArc.Shared.Devices;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Media;

namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    public abstract class StickAlgorithmCoordinator
    {
        /// <summary>
        /// Signature of the Updated event; it receives the item built on the latest render tick
        /// that saw new camera time.
        /// </summary>
        public delegate void AlgorithmUpdateHandler(StickAlgorithmItem algorithmItem);

        /// <summary>
        /// Raised from CompositionTarget_Rendering. Items are stored in StickAlgorithmItems only
        /// while this has at least one subscriber, because the Add sits inside the subscriber
        /// check.
        /// </summary>
        public event AlgorithmUpdateHandler Updated;

        public static readonly ILog log = LogManager.GetLogger(typeof(StickAlgorithmCoordinator));

        /// <summary>
        /// Guards SBDynamic, so that AppendDebugLine appends cannot interleave with the copy into
        /// DebugInfo and the Clear on the render tick.
        /// </summary>
        private object _lock = new object();

        /// <summary>
        /// Debug text fields are public so they can be shown directly. Only IsTrackingClampDebug,
        /// RawDistanceAlongWeldDebug and DistanceTraveledDebug are written by the code shown here.
        /// </summary>
        public string CurrentSideDebug = string.Empty;
        public string SideAAngleDeug = string.Empty;
        public string SideBAngleDebug = string.Empty;
        public string SideCAngleDebug = string.Empty;
        public string SideDAngleDebug = string.Empty;
        public string AveAngleA = string.Empty;
        public string AveAngleB = string.Empty;
        public string StingerAngle1OutlierCount = string.Empty;
        public string StingerAngle1OutlierAverage = string.Empty;
        public string StingerAngle1OutlierStandardDeviation = string.Empty;
        public string StingerAngle2OutlierCount = string.Empty;
        public string StingerAngle2OutlierAverage = string.Empty;
        public string StingerAngle2OutlierStandardDeviation = string.Empty;
        public string SideTransitioningTo = string.Empty;
        public string SmartStingerStateDebug = string.Empty;
        public string IsTrackingClampDebug = "----";
        public bool IsStingerOutlier = false;
        public bool IsTrackingClamp = false;
        public string RawDistanceAlongWeldDebug;
        public string DistanceTraveledDebug;

        /// <summary>
        /// Timestamp of the frame currently being processed. _camera_Update sets it from
        /// MocapFrame.NormalizedTimeStamp, and the first-stage averagers use it as their time key.
        /// </summary>
        public long _elapsedTimeTotal = 0;
        /// <summary>
        /// Assumed spacing between camera samples, 8 per the conversion comment in Start, so a
        /// per-millisecond speed times this value gives a per-sample distance.
        /// </summary>
        private long _estimatedDeltaTimeBetweenDataPoints = 8;
        public RigidBody _clampRigidBody;
        public bool _isWorkSurfaceNormalAdjustedForTilt = false;

        /// <summary>
        /// When set, the next processed frame copies its timestamp into _elapsedTimeStamp and
        /// clears the flag. IsRecording, RenormalizeElapsedTime and Stop all set it.
        /// </summary>
        private bool _renormalizeElapsedTime = false;
        /// <summary>
        /// Timestamp of the first frame after the last renormalize request, so elapsed time can be
        /// measured from that point.
        /// </summary>
        public long _elapsedTimeStamp = 0;

        /// <summary>
        /// Created fresh by InitializeArcCharacteristics on every Start, so it is null until Start
        /// has run once.
        /// </summary>
        public ArcCharacteristicsStreamer ArcCharacteristicsStreamer;

        /// <summary>
        /// Cleared by Start and ResetWeldDirection. The flag's meaning is left to derived code,
        /// which is expected to call SetWeldDirection when it is false.
        /// </summary>
        public bool _weldDirectionSet = false;

        /// <summary>
        /// Working geometry shared between the subclass and the helpers below. The subclass must
        /// set the contact tip, work surface normal, stick axis and side vector before calling
        /// CalculateCommon and the angle and distance methods.
        /// </summary>
        public Vector3 _contactTipPositionInCameraSpace;
        public Vector3 _weldJointVector;
        public Vector3 _workSurfaceVector;
        public Vector3 _workSurfaceNormalVector;
        public Vector3 _calibrationPointA;
        public Vector3 _calibrationPointB;
        public Vector3 _calibrationToolAxis;
        public Vector3 _stickAxisInCameraSpaceVector;
        public Vector3 _sideVector;
        /// <summary>
        /// Dot products of the stick axis with the three reference directions, written by
        /// CalculateCommon. If the stick axis is a unit vector, each one is the cosine of the angle
        /// to that direction.
        /// </summary>
        public float _torchAxisProjectionOnToWeldJointVector;
        public float _torchAxisProjectionOnToWorkSurfaceVector;
        public float _torchAxisProjectionOnToWorkSurfaceNormalVector;

        /// <summary>
        /// First-stage averagers take raw per-frame values. The Stage2 averagers take the first
        /// stage's current average, which smooths it a second time (see
        /// PopulateSecondStageAveragers).
        /// </summary>
        public TimedRollingAverage _screenRotationTimedRollingAverage;
        public TimedRollingAverage _workAngleTimedRollingAverage;
        public TimedRollingAverage _travelAngleTimedRollingAverage;
        public TimedRollingAverage _ctwdTimedRollingAverage;
        public TimedRollingAverage _ctwdTimedRollingAverageStage2;
        public TimedRollingAverage _aimTimedRollingAverage;
        public TimedRollingAverage _aimTimedRollingAverageStage2;
        public TimedRollingAverage _distanceAlongWeldTimedRollingAverage;
        /// <summary>
        /// Turns the smoothed distance along the weld into a rate over time. That rate is the raw
        /// travel speed fed to the travel speed averagers.
        /// </summary>
        public TimedRollingDelta _distanceAlongWeldTimedRollingDelta;
        public TimedRollingAverage _travelSpeedTimedRollingAverage;
        public TimedRollingAverage _travelSpeedTimedRollingAverageStage2;
        public TimedRollingAverage _upDownTravelSpeedRollingAverage;

        /// <summary>
        /// Holds the items recorded during a session plus the limits and scores copied in by Stop.
        /// Start and Abort clear it.
        /// </summary>
        public StickAlgorithmItems StickAlgorithmItems;
        /// <summary>
        /// Subclass builds the item for the current render tick from its current state. The result
        /// must not be null, because the volts/amps and status steps dereference it straight away.
        /// </summary>
        public abstract StickAlgorithmItem PopulateAlgorithmItem();
        public abstract void CalculateWeldTechniqueParameters(MocapFrame frame);
        public abstract bool DisregardStingerData();

        /// <summary>
        /// Created in the constructor with this coordinator as context and started in
        /// TransitionToSideCLEDOnState.
        /// </summary>
        public SmartStingerStateMachine<StickAlgorithmCoordinator> StateMachine { get; set; }
        public StickWeldTestLogger StickWeldTestLogger { get; set; }
        /// <summary>
        /// Maps a stinger side to the index of the rigid body tracked for that side; the mapping is
        /// up to the subclass.
        /// </summary>
        public abstract int GetSideRigidBodyIndex(SmartStingerSide side);
        public StingerOutlierDetector StingerOutlierDetector { get; set; }
        public RigidBody SmartStingerRigidBody { get; set; }

        /// <summary>
        /// Tolerance used by CalculateCTWDAndAim to snap projections that are within 0.00001 of ±1
        /// to exactly ±1.
        /// </summary>
        public double _tinyNumberThreshold = 0.00001;
        /// <summary>
        /// Reference point on the weld joint. Its plane intersections with the stick axis give CTWD
        /// and aim, and it stays at the origin until derived code sets it.
        /// </summary>
        public Vector3 _midPoint = Vector3.Zero;

        /// <summary>
        /// Distance moved along the weld since recording began, measured from
        /// _startPositionWhenIsActiveGoesTrue.
        /// </summary>
        public double _distanceTraveled = 0;
        /// <summary>
        /// Double.MinValue marks "start position not yet captured". The first recording frame fills
        /// it, and Stop puts the sentinel back.
        /// </summary>
        public double _startPositionWhenIsActiveGoesTrue = double.MinValue;

        /// <summary>
        /// Keeps the mid-padding travel speed reset to at most once per recording. Stop clears it.
        /// </summary>
        public bool _travelSpeedAveragersReset = false;

        /// <summary>
        /// Debug lines gathered during one render interval. They are copied into the item's
        /// DebugInfo and then cleared on each published tick.
        /// </summary>
        public StringBuilder SBDynamic = new StringBuilder();

        /// <summary>
        /// Not used in the computation here; Stop copies it into
        /// StickAlgorithmItems.StickLEDAngleHysteresisFactor.
        /// </summary>
        public float AngleHysteresisFactor { get; set; }

        /// <summary>
        /// Gates all debug string building and the SBDynamic buffer. It defaults to true.
        /// </summary>
        public bool IsDebugEnabled = true;

        /// <summary>
        /// Per-frame processing hook, called once for every frame in each camera batch, in order,
        /// after _elapsedTimeTotal has been set to that frame's timestamp.
        /// </summary>
        public abstract void Update(MocapFrame frame);

        /// <summary>
        /// Builds the logger, state machine, item collection and averagers. Averager window sizes
        /// are left unset here and are applied in Start from the configured properties.
        /// </summary>
        public StickAlgorithmCoordinator(Int32 frameIntervalVal)
        {
            log.Debug("AlgorithmCoordinator Constructor()");

            StickWeldTestLogger = new StickWeldTestLogger();
            StateMachine = new SmartStingerStateMachine<StickAlgorithmCoordinator>(this);
            StateMachine.SetState(new TransitionToSideCLEDOnState());

            FrameInterval = frameIntervalVal;

            this.StickAlgorithmItems = new StickAlgorithmItems();

            //initialize averagers
            _screenRotationTimedRollingAverage = new TimedRollingAverage();

            _workAngleTimedRollingAverage = new TimedRollingAverage();
            _travelAngleTimedRollingAverage = new TimedRollingAverage();
            _ctwdTimedRollingAverage = new TimedRollingAverage();
            _ctwdTimedRollingAverageStage2 = new TimedRollingAverage();
            _aimTimedRollingAverage = new TimedRollingAverage();
            _aimTimedRollingAverageStage2 = new TimedRollingAverage();
            _distanceAlongWeldTimedRollingAverage = new TimedRollingAverage();
            _distanceAlongWeldTimedRollingDelta = new TimedRollingDelta();
            _travelSpeedTimedRollingAverage = new TimedRollingAverage();
            _travelSpeedTimedRollingAverageStage2 = new TimedRollingAverage();

            _upDownTravelSpeedRollingAverage = new TimedRollingAverage();

            StingerOutlierDetector = new StingerOutlierDetector();
            // Outlier detection starts disabled. PopulateFirstStageAveragers turns
            // IsOutlierDetectionEnabled on once frames arrive while recording.
            StingerOutlierDetector.StateMachine.SetState(new Quadavex.LiveArc.Realtime.Utilities.StingerOutlierDetection.DetectionDisabledState());
        }

        //We use a property for IsRecording, because we want to be able to reset the elapsed time every time
        //we set it's value (complements of the view model)
        private bool _isRecording = false;

        /// <summary>
        /// Every assignment, including one that repeats the current value, asks the next frame to
        /// reset the elapsed-time base.
        /// </summary>
        public bool IsRecording
        {
            get
            {
                return _isRecording;
            }
            set
            {
                _renormalizeElapsedTime = true;

                _isRecording = value;
            }
        }

        /// <summary>
        /// Lets derived code run its weld direction detection again, typically through
        /// SetWeldDirection.
        /// </summary>
        public void ResetWeldDirection()
        {
            _weldDirectionSet = false;
        }

        /// <summary>
        /// Near-weld-joint thresholds used by IsNearWeldJoint and IsStickTooShort, in the same
        /// units as the CTWD and aim they are compared against.
        /// </summary>
        public double DistanceAtWhichNearWeldJointCTWDThreshold { get; set; }
        public double DistanceAtWhichNearWeldJointAIMThreshold { get; set; }
        public double DistanceAtWhichNearWeldJointHisteresisFactor { get; set; }
        public double StickElectrodeMinimumLengthThreshold { get; set; }

        public StickWeldTypeConventionHandler StickWeldTypeConventionHandler { get; set; }
        public StickWeldAxisConventionHandler StickWeldAxisConventionHandler { get; set; }

        public SmartStingerCalibration SmartStingerCalibration { get; set; }

        public int StickSlotOrientation { get; set; }
        public int StickSlotIndex { get; set; }

        public Vector3 WorkSurfaceNormalVector { get; set; }

        public Double WorkAngleLowerLimit { get; set; }
        public Double WorkAngleTarget { get; set; }
        public Double WorkAngleUpperLimit { get; set; }
        public Double TravelAngleLowerLimit { get; set; }
        public Double TravelAngleTarget { get; set; }
        public Double TravelAngleUpperLimit { get; set; }
        public Double ArcLengthIndexLowerLimit { get; set; }
        public Double ArcLengthIndexTarget { get; set; }
        public Double ArcLengthIndexUpperLimit { get; set; }

        public Double AimLowerLimit { get; set; }
        public Double AimTarget { get; set; }
        public Double AimUpperLimit { get; set; }

        public Double VoltsLowerLimit { get; set; }
        public Double VoltsUpperLimit { get; set; }
        public Double VoltsTarget { get; set; }

        public Double AmpsLowerLimit { get; set; }
        public Double AmpsUpperLimit { get; set; }
        public Double AmpsTarget { get; set; }

        public Double TravelSpeedLowerLimit { get; set; }
        public Double TravelSpeedUpperLimit { get; set; }
        public Double TravelSpeedTarget { get; set; }

        public Vector3 CalibrationPointA { get; set; }
        public Vector3 CalibrationPointB { get; set; }
        public Vector3 CalibrationToolAxis { get; set; }

        public Double PreScorePaddingValue { get; set; }
        public double PostScorePaddingValue { get; set; }

        public Int32 FrameInterval { get; set; }

        private long _elapsedTimePrevious = 0;

        /// <summary>
        /// Set only by SetWeldDirection: true when calibration point A lies at a larger camera X
        /// than point B after any swap.
        /// </summary>
        public bool IsRightToLeft { get; private set; }
        public int WorkAngleRollingAverageWindowSize { get; set; }
        public int TravelAngleRollingAverageWindowSize { get; set; }
        public int CtwdRollingAverageWindowSize { get; set; }
        public int CtwdRollingAverageStage2WindowSize { get; set; }
        public int AimRollingAverageWindowSize { get; set; }
        public int AimRollingAverageStage2WindowSize { get; set; }
        public int TravelSpeedRollingAverageWindowSize { get; set; }
        public int TravelSpeedRollingAverageStage2WindowSize { get; set; }
        public int DistanceAlongWeldTimedRollingDeltaWindowSize { get; set; }
        public int DistanceAlongWeldTimedRollingAverageWindowSize { get; set; }
        public int UpDownTravelSpeedRollingAverageWindowSize { get; set; }
        public int VoltsRollingAverageWindowSize { get; set; }
        public int AmpsRollingAverageWindowSize { get; set; }
        /// <summary>
        /// Fraction of PreScorePaddingValue after which the travel speed averagers are reset once.
        /// PopulateFirstStageAveragers enforces a floor of 2.54 on the resulting distance.
        /// </summary>
        public double FractionOfPreScorePaddingAtWhichTravelSpeedAveragersAreReset { get; set; }
        public long AmountOfTimeAfterLossTrackingBeforeTryingOtherSide { get; set; }
        public long AmountOfTimeAllowedToAcquireTracking { get; set; }
        public int NumberOfItemsToUseWhenResettingAveragers { get; set; }

        public bool IsAimMirrored { get; set; }
        public float ArcLengthIndexFactor { get; set; }

        #region "Input Related
        /// <summary>
        /// Configuration properties, including the volts and amps window sizes used by
        /// InitializeArcCharacteristics, must be set before this call, because the values are
        /// copied here rather than read live.
        /// </summary>
        public void Start()
        {
            log.Debug("AlgorithmCoordinator.Start()");

            // Discards items from any previous session, since Stop leaves them in place for
            // scoring.
            this.StickAlgorithmItems.Clear();
            InitializeArcCharacteristics();

            //need to do this here, because not all rigid bodies have calibration info, so we don't
            //have access to original calibration points unless point to an object
            _calibrationPointA = CalibrationPointA;
            // Working copies of the calibration points. The geometry uses these;
            // SwapCalibrationPoints keeps them and the public properties swapped together.
            _calibrationPointB = CalibrationPointB;
            _calibrationToolAxis = CalibrationToolAxis;

            //set the window size on each averager
            _screenRotationTimedRollingAverage.Interval = WorkAngleRollingAverageWindowSize;

            // Screen rotation reuses the work angle window size because there is no separate
            // setting for it.
            _workAngleTimedRollingAverage.Interval = WorkAngleRollingAverageWindowSize;
            _travelAngleTimedRollingAverage.Interval = TravelAngleRollingAverageWindowSize;
            _ctwdTimedRollingAverage.Interval = CtwdRollingAverageWindowSize;
            _ctwdTimedRollingAverageStage2.Interval = CtwdRollingAverageStage2WindowSize;
            _aimTimedRollingAverage.Interval = AimRollingAverageWindowSize;
            _aimTimedRollingAverageStage2.Interval = AimRollingAverageStage2WindowSize;
            _distanceAlongWeldTimedRollingAverage.Interval = DistanceAlongWeldTimedRollingAverageWindowSize;
            _distanceAlongWeldTimedRollingDelta.Interval = DistanceAlongWeldTimedRollingDeltaWindowSize;
            _travelSpeedTimedRollingAverage.Interval = TravelSpeedRollingAverageWindowSize;
            _travelSpeedTimedRollingAverageStage2.Interval = TravelSpeedRollingAverageStage2WindowSize;
            _upDownTravelSpeedRollingAverage.Interval = UpDownTravelSpeedRollingAverageWindowSize;

            //convert travel speed to distance per 8 ms
            double travelSpeedTargetConverted = TravelSpeedTarget * 0.0000166667;
            // Example: a TravelSpeedTarget of 12 becomes 12 × 0.0000166667 ≈ 0.0002 per
            // millisecond, and times 8 ≈ 0.0016 per sample.
            double normalizedTravelSpeedTarget = travelSpeedTargetConverted * _estimatedDeltaTimeBetweenDataPoints;

            // The delta and the travel speed averagers are primed for one full window length, with
            // an ideal speed of zero.
            _distanceAlongWeldTimedRollingDelta.PrimeDataDuration = _distanceAlongWeldTimedRollingDelta.Interval;
            _distanceAlongWeldTimedRollingDelta.EstimatedDeltaValueDeltaTime = 0;
            _distanceAlongWeldTimedRollingDelta.RollingDeltaValueDeltaTime = 0;

            _travelSpeedTimedRollingAverage.PrimeDataDuration = _travelSpeedTimedRollingAverage.Interval;
            _travelSpeedTimedRollingAverage.IdealValue = 0;

            _upDownTravelSpeedRollingAverage.PrimeDataDuration = _upDownTravelSpeedRollingAverage.Interval;
            _upDownTravelSpeedRollingAverage.IdealValue = 0;

            log.Debug("Algorithm coordinator is starting camera");

            // The camera is started before the frame handler is attached. Frames delivered in
            // between are not processed.
            Camera.Instance.Start();
            Camera.Instance.Update += new Camera.UpdateHandler(_camera_Update);

            _weldDirectionSet = false;

            // Attaches the render handler last, so the first render tick already finds the camera
            // hooked and the streamer created.
            HookRendering(true);
        }

        public void RenormalizeElapsedTime()
        {
            _renormalizeElapsedTime = true;
        }

        /// <summary>
        /// Ends the session without scoring: both handlers are detached and all recorded items are
        /// discarded. Averagers and recording state are left as they were.
        /// </summary>
        public void Abort()
        {
            log.Debug("Begin AlgorithmCoordinator.Abort()");

            Camera.Instance.Update -= _camera_Update;
            HookRendering(false);

            this.StickAlgorithmItems.Clear();

            Camera.Instance.Stop();

            log.Debug("End AlgorithmCoordinator.Abort()");
        }

        /// <summary>
        /// Detaches input before scoring, so no new frame or render tick can change
        /// StickAlgorithmItems while its scores are being calculated.
        /// </summary>
        public void Stop()
        {
            log.Debug("Begin AlgorithmCoordinator.Stop()");

            Camera.Instance.Update -= _camera_Update;
            HookRendering(false);

            Camera.Instance.Stop();

            //perform and store the final final score calculations
            this.StickAlgorithmItems.PreScorePaddingValue = this.PreScorePaddingValue;
            // Limits and padding are copied into the item collection so that
            // CalculateParameterScores can work from its own values.
            this.StickAlgorithmItems.PostScorePaddingValue = this.PostScorePaddingValue;

            this.StickAlgorithmItems.WorkAngleLowerLimit = this.WorkAngleLowerLimit;
            this.StickAlgorithmItems.WorkAngleTarget = this.WorkAngleTarget;
            this.StickAlgorithmItems.WorkAngleUpperLimit = this.WorkAngleUpperLimit;
            this.StickAlgorithmItems.TravelAngleLowerLimit = this.TravelAngleLowerLimit;
            this.StickAlgorithmItems.TravelAngleTarget = this.TravelAngleTarget;
            this.StickAlgorithmItems.TravelAngleUpperLimit = this.TravelAngleUpperLimit;
            this.StickAlgorithmItems.ArcLengthIndexLowerLimit = this.ArcLengthIndexLowerLimit;
            this.StickAlgorithmItems.ArcLengthIndexTarget = this.ArcLengthIndexTarget;
            this.StickAlgorithmItems.ArcLengthIndexUpperLimit = this.ArcLengthIndexUpperLimit;
            this.StickAlgorithmItems.VoltsLowerLimit = this.VoltsLowerLimit;
            this.StickAlgorithmItems.VoltsUpperLimit = this.VoltsUpperLimit;
            this.StickAlgorithmItems.VoltsTarget = this.VoltsTarget;
            this.StickAlgorithmItems.AmpsLowerLimit = this.AmpsLowerLimit;
            this.StickAlgorithmItems.AmpsUpperLimit = this.AmpsUpperLimit;
            this.StickAlgorithmItems.AmpsTarget = this.AmpsTarget;
            this.StickAlgorithmItems.TravelSpeedLowerLimit = this.TravelSpeedLowerLimit;
            this.StickAlgorithmItems.TravelSpeedUpperLimit = this.TravelSpeedUpperLimit;
            this.StickAlgorithmItems.TravelSpeedTarget = this.TravelSpeedTarget;

            this.StickAlgorithmItems.CalculateParameterScores();

            this.StickAlgorithmItems.StickLEDAngleHysteresisFactor = this.AngleHysteresisFactor;

            // Prepares for the next session: averagers emptied, start position back to its
            // sentinel, the one-time travel speed reset re-armed and the elapsed time zeroed.
            ResetAllAveragers();
            _startPositionWhenIsActiveGoesTrue = Double.MinValue;
            _travelSpeedAveragersReset = false;

            _renormalizeElapsedTime = true;

            _elapsedTimeTotal = 0;

            log.Debug("End AlgorithmCoordinator.Stop()");
        }

        /// <summary>
        /// Picks the calibrated stick axis for a side from 1 to 8; any other value gives
        /// Vector3.Zero. Sides 5 to 8 are the negated axes of positions 4, 2, 3 and 1 in that
        /// order, so side 8 points opposite side 1.
        /// </summary>
        public Vector3 GetStickAxis(SmartStingerSideCalibration sideCalibration, int side)
        {
            Vector3 stickAxis = Vector3.Zero;

            switch (side)
            {
                case 1:
                    stickAxis = sideCalibration.Position1StickAxis;
                    break;
                case 2:
                    stickAxis = sideCalibration.Position2StickAxis;
                    break;
                case 3:
                    stickAxis = sideCalibration.Position3StickAxis;
                    break;
                case 4:
                    stickAxis = sideCalibration.Position4StickAxis;
                    break;
                case 5:
                    stickAxis = -sideCalibration.Position4StickAxis;
                    break;
                case 6:
                    stickAxis = -sideCalibration.Position2StickAxis;
                    break;
                case 7:
                    stickAxis = -sideCalibration.Position3StickAxis;
                    break;
                case 8:
                    stickAxis = -sideCalibration.Position1StickAxis;
                    break;
            }

            return stickAxis;
        }

        /// <summary>
        /// Same side numbering as GetStickAxis, but the origins are not negated. Side 5 shares
        /// position 4's origin, 6 shares 2's, 7 shares 3's and 8 shares 1's, and any other side
        /// gives Vector3.Zero.
        /// </summary>
        public Vector3 GetStickOrigin(SmartStingerSideCalibration sideCalibration, int side)
        {
            Vector3 stickOrigin = Vector3.Zero;

            switch (side)
            {
                case 1:
                    stickOrigin = sideCalibration.Position1StickOrigin;
                    break;
                case 2:
                    stickOrigin = sideCalibration.Position2StickOrigin;
                    break;
                case 3:
                    stickOrigin = sideCalibration.Position3StickOrigin;
                    break;
                case 4:
                case 5:
                    stickOrigin = sideCalibration.Position4StickOrigin;
                    break;
                case 6:
                    stickOrigin = sideCalibration.Position2StickOrigin;
                    break;
                case 7:
                    stickOrigin = sideCalibration.Position3StickOrigin;
                    break;
                case 8:
                    stickOrigin = sideCalibration.Position1StickOrigin;
                    break;
            }

            return stickOrigin;
        }

        public void StartArcCharacteristicsStream()
        {
            // Requires Start to have run first, since ArcCharacteristicsStreamer is created there.
            this.ArcCharacteristicsStreamer.Start();
        }

        public void StopArcCharacteristicsStream()
        {
            this.ArcCharacteristicsStreamer.Stop();
        }

        /// <summary>
        /// Should run after PopulateFirstStageAveragers for the same frame so the second stage
        /// takes in the newly updated first-stage averages. Aim's second stage is added here at the
        /// same time.
        /// </summary>
        public void PopulateSecondStageAveragers(MocapFrame frame)
        {
            _ctwdTimedRollingAverageStage2.Add(_ctwdTimedRollingAverage.Average, frame.NormalizedTimeStamp);
            _aimTimedRollingAverageStage2.Add(_aimTimedRollingAverage.Average, frame.NormalizedTimeStamp);
            _travelSpeedTimedRollingAverageStage2.Add(_travelSpeedTimedRollingAverage.Average, frame.NormalizedTimeStamp);
        }

        /// <summary>
        /// Feeds one tracked frame's values into the first-stage averagers and derives travel speed
        /// from the smoothed distance along the weld. While recording it also tracks the distance
        /// travelled and may reset the travel speed averagers once.
        /// </summary>
        public void PopulateFirstStageAveragers(MocapFrame frame, double workAngle, double travelAngle, double ctwd, double aim, double distanceAlongWeld)
        {
            ////track the travel
            _distanceAlongWeldTimedRollingAverage.Add(distanceAlongWeld, _elapsedTimeTotal);

            // Recording-only work: enabling outlier detection, capturing the start position and
            // the one-time travel speed reset.
            if (IsRecording)
            {
                StingerOutlierDetector.IsOutlierDetectionEnabled = true;

                if (IsDebugEnabled)
                {
                    if (StickAlgorithmItems.StartRecordingDistance == "--")
                    {
                        StickAlgorithmItems.StartRecordingDistance = this._distanceAlongWeldTimedRollingAverage.Average.ToString("0.00");
                    }
                }

                // Captures the smoothed distance at the first recording frame; every later
                // _distanceTraveled is measured from here.
                if (_startPositionWhenIsActiveGoesTrue == Double.MinValue)
                {
                    _startPositionWhenIsActiveGoesTrue = this._distanceAlongWeldTimedRollingAverage.Average;
                }

                _distanceTraveled = this._distanceAlongWeldTimedRollingAverage.Average - _startPositionWhenIsActiveGoesTrue;

                if (IsDebugEnabled)
                {
                    this.DistanceTraveledDebug = _distanceTraveled.ToString("0.00");
                }

                if (!_travelSpeedAveragersReset)
                {
                    // Example: with a padding of 5 and a fraction of 0.5 the product is 2.5, so
                    // the 2.54 floor applies; with a padding of 10 the reset distance becomes 5.
                    double distanceAtWhichAveragersAreReset = Math.Max(PreScorePaddingValue * FractionOfPreScorePaddingAtWhichTravelSpeedAveragersAreReset, 2.54f);

                    if (_distanceTraveled > distanceAtWhichAveragersAreReset)
                    {
                        // The reset only happens while still inside the pre-score padding. Past
                        // it, the averagers are left alone and only a debug note records why.
                        if (_distanceTraveled < PreScorePaddingValue)
                        {
                            if (IsDebugEnabled)
                            {
                                this.StickAlgorithmItems.AveragesResetDistance = this._distanceAlongWeldTimedRollingAverage.Average.ToString("0.00");
                            }

                            // Each travel speed averager is restarted from its own recent data,
                            // NumberOfItemsToUseWhenResettingAveragers items, and the delta keeps
                            // that many samples, which drops speed data from the start of the
                            // weld.
                            _upDownTravelSpeedRollingAverage.ResetAndPrimeWithAverage(NumberOfItemsToUseWhenResettingAveragers, _elapsedTimeTotal);

                            _travelSpeedTimedRollingAverage.ResetAndPrimeWithAverage(NumberOfItemsToUseWhenResettingAveragers, _elapsedTimeTotal);
                            _travelSpeedTimedRollingAverageStage2.ResetAndPrimeWithAverage(NumberOfItemsToUseWhenResettingAveragers, _elapsedTimeTotal);
                            _distanceAlongWeldTimedRollingDelta.PurgeAllBut(NumberOfItemsToUseWhenResettingAveragers);
                        }
                        else
                        {
                            if (IsDebugEnabled)
                            {
                                this.StickAlgorithmItems.AveragesResetDistance = this._distanceAlongWeldTimedRollingAverage.Average.ToString("0.00") + " (No averagers reset because distance was greater than the pre-score padding)";
                            }
                        }

                        // Set on both branches, so the reset check runs at most once until Stop
                        // clears the flag.
                        _travelSpeedAveragersReset = true;
                    }
                }
            }

            //screen rotation
            double screenRotationAngle = this.StickWeldAxisConventionHandler.CalculateScreenRotationAngle();
            // The screen rotation comes from the axis convention handler, not from this class's
            // CalculateScreenRotationAngle.
            _screenRotationTimedRollingAverage.Add(screenRotationAngle, _elapsedTimeTotal);

            _workAngleTimedRollingAverage.Add(workAngle, _elapsedTimeTotal);
            _ctwdTimedRollingAverage.Add(ctwd, _elapsedTimeTotal);
            _travelAngleTimedRollingAverage.Add(travelAngle, _elapsedTimeTotal);
            _aimTimedRollingAverage.Add(aim, _elapsedTimeTotal);

            // Raw distance values are smoothed first and then differentiated, so travel speed is
            // the rate of change of the smoothed distance.
            _distanceAlongWeldTimedRollingDelta.Add(_distanceAlongWeldTimedRollingAverage.Average, frame.NormalizedTimeStamp, false);
            double travelSpeed = _distanceAlongWeldTimedRollingDelta.DeltaValueOverTime;
            _travelSpeedTimedRollingAverage.Add(travelSpeed, frame.NormalizedTimeStamp);
            _upDownTravelSpeedRollingAverage.Add(travelSpeed, frame.NormalizedTimeStamp);

            // Feeds the current average travel speed back into the delta as its rolling rate.
            _distanceAlongWeldTimedRollingDelta.RollingDeltaValueDeltaTime = _travelSpeedTimedRollingAverage.Average;
        }

        /// <summary>
        /// Keeps the averager timelines advancing while the stinger is not tracked by adding NaN to
        /// the first stages. The second stages take whatever the first-stage average is after that
        /// NaN.
        /// </summary>
        public void HandleSmartgunLostTracking(bool isClampTracking)
        {
            this._screenRotationTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);

            _workAngleTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);
            _travelAngleTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);
            _ctwdTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);

            _ctwdTimedRollingAverageStage2.Add(_ctwdTimedRollingAverage.Average, _elapsedTimeTotal);

            _aimTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);
            _aimTimedRollingAverageStage2.Add(_aimTimedRollingAverage.Average, _elapsedTimeTotal);

            _distanceAlongWeldTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);

            _travelSpeedTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);
            _travelSpeedTimedRollingAverageStage2.Add(_travelSpeedTimedRollingAverage.Average, _elapsedTimeTotal);
            _upDownTravelSpeedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);

            // The clamp tracking flag goes only to the distance delta.
            _distanceAlongWeldTimedRollingDelta.Add(Double.NaN, _elapsedTimeTotal, isClampTracking);
        }


        /// <summary>
        /// Must run after the subclass has set the calibration points, work surface normal and
        /// stick axis. CalculateTravelAngle, CalculateCTWDAndAim and CalculateScreenRotationAngle
        /// all read the vectors and projections it writes.
        /// </summary>
        public void CalculateCommon()
        {
            //calculate the weld joint from calibration point A to calibration point B
            _weldJointVector = Vector3.Subtract(_calibrationPointB, _calibrationPointA);
            // Direction runs from A to B, so a swap by SetWeldDirection reverses the weld joint
            // vector from the next call on.
            _weldJointVector = Vector3.Normalize(_weldJointVector);

            //the work surface vector is the weld joint vector crossed with the work surface normal
            _workSurfaceVector = Vector3.Cross(_weldJointVector, _workSurfaceNormalVector);
            // Crossing the weld joint with the work surface normal gives a direction perpendicular
            // to both. After normalizing, the three directions form a right-handed frame.
            _workSurfaceVector = Vector3.Normalize(_workSurfaceVector);

            _torchAxisProjectionOnToWeldJointVector = Vector3.Dot(_stickAxisInCameraSpaceVector, _weldJointVector);
            _torchAxisProjectionOnToWorkSurfaceVector = Vector3.Dot(_stickAxisInCameraSpaceVector, _workSurfaceVector);
            _torchAxisProjectionOnToWorkSurfaceNormalVector = Vector3.Dot(_stickAxisInCameraSpaceVector, _workSurfaceNormalVector);
        }

        /// <summary>
        /// Derives a signed travel angle in degrees from the stick axis's components along the weld
        /// joint (j) and the work surface normal (n). The sign follows the side of j, and the size
        /// grows from 0 (axis along +n) to ±180 (along -n).
        /// </summary>
        public double CalculateTravelAngle()
        {
            float travelAngle = 0.0f;
            float weldJointProjection = _torchAxisProjectionOnToWeldJointVector;
            float workSurfaceNormalProjection = _torchAxisProjectionOnToWorkSurfaceNormalVector;
            // Exact-zero cases come first so no atan below divides by zero. When both components
            // are 0, this first branch gives 0.
            if (weldJointProjection == 0f && workSurfaceNormalProjection >= 0f) //area 1
            {
                travelAngle = 0.0f;
            }
            else if (weldJointProjection == 0f && workSurfaceNormalProjection < 0f) //area 2/3
            {
                travelAngle = 180.0f;
            }
            else if (weldJointProjection >= 0f && workSurfaceNormalProjection == 0f) //area 4/5
            {
                travelAngle = 90.0f;
            }
            else if (weldJointProjection < 0f && workSurfaceNormalProjection == 0f)  //area 5/6
            {
                travelAngle = -90.0f;
            }
            else if (weldJointProjection > 0f && workSurfaceNormalProjection > 0f) //first area
            {
                // Example: j = 0.5 and n = 0.5 give atan(1) = 45, so 90 + 45 = 135.
                travelAngle = 90.0f + Math.Abs(MathHelper.ToDegrees((float)Math.Atan(workSurfaceNormalProjection / weldJointProjection)));
            }
            else if (weldJointProjection < 0f && workSurfaceNormalProjection > 0f) //second area
            {
                // Example: j = -0.5 and n = 0.5 give -90 - 45 = -135.
                travelAngle = -90.0f - Math.Abs(MathHelper.ToDegrees((float)Math.Atan(workSurfaceNormalProjection / weldJointProjection)));
            }
            else if (weldJointProjection < 0f && workSurfaceNormalProjection < 0f) // third area
            {
                // Example: j = -0.5 and n = -0.866 give atan(0.577) ≈ 30, so the result is ≈ -30.
                travelAngle = -Math.Abs(MathHelper.ToDegrees((float)Math.Atan(weldJointProjection / workSurfaceNormalProjection)));
            }
            else if (weldJointProjection > 0f && workSurfaceNormalProjection < 0f) // fourth area
            {
                // Example: j = 0.5 and n = -0.866 give ≈ +30, mirroring the third area.
                travelAngle = Math.Abs(MathHelper.ToDegrees((float)Math.Atan(weldJointProjection / workSurfaceNormalProjection)));
            }
            return travelAngle;
        }

        /// <summary>
        /// Casts a line from the contact tip along the stick axis and intersects it with two planes
        /// through _midPoint. One plane has the work surface normal as its normal; the other has
        /// the work surface vector, so it contains the weld joint. The two line parameters and the
        /// two intersection points go to the weld type convention handler for CTWD, aim and
        /// distance along the weld.
        /// </summary>
        public void CalculateCTWDAndAim(out double ctwd, out double aim, out double distanceAlongWeld)
        {
            try
            {
                Vector3 intersectionPointWorkSurface = Vector3.Zero;
                double chi = 0;
                double chj = 0;
                Vector3 intersectionPointWeldJointPlane = Vector3.Zero;
                Vector3 intersectionPointWorkSurfacePlane = Vector3.Zero;

                // Standard line–plane intersection: the line parameter is dot(mid − tip,
                // planeNormal) divided by dot(axis, planeNormal), with the divisor being the
                // stored projection.
                Vector3 contactTipToMidPoint = Vector3.Subtract(this._midPoint, this._contactTipPositionInCameraSpace);

                float n2 = Vector3.Dot(contactTipToMidPoint, this._workSurfaceNormalVector);
                // A projection within 0.00001 of ±1 is snapped to exactly ±1. This overwrites the
                // shared field, so later readers in the same frame see the snapped value.
                if (Math.Abs(Math.Abs(_torchAxisProjectionOnToWorkSurfaceNormalVector) - 1) < _tinyNumberThreshold)
                {
                    _torchAxisProjectionOnToWorkSurfaceNormalVector = (float)Math.Sign(_torchAxisProjectionOnToWorkSurfaceNormalVector);
                }
                // chi is the signed distance along the stick axis, in stick axis lengths, from the
                // contact tip to the work surface plane.
                chi = (n2 / (float)_torchAxisProjectionOnToWorkSurfaceNormalVector);

                float n3 = Vector3.Dot(contactTipToMidPoint, _workSurfaceVector);
                if (Math.Abs(Math.Abs(_torchAxisProjectionOnToWorkSurfaceVector) - 1) < _tinyNumberThreshold)
                {
                    _torchAxisProjectionOnToWorkSurfaceVector = (float)Math.Sign(_torchAxisProjectionOnToWorkSurfaceVector);
                }
                // chj is the matching parameter for the plane that contains the weld joint and the
                // work surface normal.
                chj = (n3 / (float)_torchAxisProjectionOnToWorkSurfaceVector);

                intersectionPointWeldJointPlane = Vector3.Multiply(_stickAxisInCameraSpaceVector, (float)chj) + _contactTipPositionInCameraSpace;
                intersectionPointWorkSurface = Vector3.Multiply(_stickAxisInCameraSpaceVector, (float)chi) + _contactTipPositionInCameraSpace;

                //create a line back from the contact tip so we can find the nearest intersection point when the work surface normal is aligned with the weld joint
                Vector3 pointBehindContactTip = _contactTipPositionInCameraSpace - _stickAxisInCameraSpaceVector * 1000f;
                // From a point 1000 units behind the tip, the intersection point that lies nearer
                // is the one the line reaches first when moving forward along the stick axis.
                Vector3 weldJointPlaneOffset = Vector3.Subtract(intersectionPointWeldJointPlane, pointBehindContactTip);
                Vector3 workSurfaceOffset = Vector3.Subtract(intersectionPointWorkSurface, pointBehindContactTip);
                float weldJointPlaneDistance = weldJointPlaneOffset.Length();
                float workSurfaceDistance = workSurfaceOffset.Length();
                // CTWD always uses chi and chj directly. Only aim and distance along the weld
                // depend on which plane is hit first.
                bool isWeldJointPlaneCloser = weldJointPlaneDistance < workSurfaceDistance;

                //the ctwd doesn't use the computation based on weld joint alignment
                ctwd = this.StickWeldTypeConventionHandler.CalculateCTWD(chi, chj);

                //isWeldJointPlaneCloser will only ever be true when the work surface normal is almost aligned exactly with the weld joint
                this.StickWeldTypeConventionHandler.CalculateWeldSpecificAim(out aim, out distanceAlongWeld, isWeldJointPlaneCloser, intersectionPointWorkSurface, intersectionPointWeldJointPlane);
            }
            catch (Exception ex)
            {
                // On any exception, all three outputs are zero, and the frame continues with those
                // values.
                ctwd = 0;
                aim = 0;
                distanceAlongWeld = 0;
                String innerExceptionMessage = "";
                if (ex.InnerException != null) { innerExceptionMessage = ex.InnerException.Message; }
            }
        }

        /// <summary>
        /// Depends on VoltsRollingAverageWindowSize and AmpsRollingAverageWindowSize already being
        /// set. The streamer reads from the shared SmartStingerManager device.
        /// </summary>
        private void InitializeArcCharacteristics()
        {
            this.ArcCharacteristicsStreamer = new ArcCharacteristicsStreamer();
            this.ArcCharacteristicsStreamer.DeviceArcCharacteristicsStreamer = CommunicationManager.SmartStingerManager;
            this.ArcCharacteristicsStreamer.VoltsAveragerWindow = this.VoltsRollingAverageWindowSize;
            this.ArcCharacteristicsStreamer.AmpsAveragerWindows = this.AmpsRollingAverageWindowSize;
            // Five reads must arrive before the streamer counts as primed. Until then,
            // CompositionTarget_Rendering publishes nothing while recording and streaming.
            this.ArcCharacteristicsStreamer.NumberOfReadsToPrime = 5;
            this.ArcCharacteristicsStreamer.Initialize();
        }

        #endregion

        private int _frameCount = 0;
        private Stopwatch _stopWatch = new Stopwatch();

        /// <summary>
        /// Divides distance by time in minutes: deltaTime × 0.0000166667 (1/60000) converts
        /// milliseconds to minutes. Example: 0.5 over 2500 ms gives 0.5 / 0.041667 ≈ 12 per minute.
        /// </summary>
        private double CalculateTravelSpeed(double deltaDistance, double deltaTime)
        {
            //the unit of travel speed is in ipm = 0.0166667 ips, which is 0.0000166667 ips/ms 
            //= 0.0000166667 in/ms
            double conversionFactorToMillisecond = 0.0000166667; //conversion factor: convert normalized time value to milliseconds
            return deltaDistance / (conversionFactorToMillisecond * deltaTime);
        }

        /// <summary>
        /// Decides the weld direction from where the stick starts. Example: with A and B 10 apart,
        /// a distance of 6 is past the halfway point of 5, so A and B are swapped and the start
        /// lies nearer to the new A.
        /// </summary>
        public void SetWeldDirection(double distanceAlongWeld)
        {
            //if the weld direction doesn't match, swap the calibration points
            if (distanceAlongWeld > (Vector3.Subtract(this._calibrationPointA, this._calibrationPointB).Length() / 2.0f))
            {
                SwapCalibrationPoints();
            }

            // Read after any swap, so it reflects the direction the weld is now taken to run.
            IsRightToLeft = this._calibrationPointA.X > _calibrationPointB.X ? true : false;
        }

        /// <summary>
        /// Angle in degrees between an LED's direction and the line from the rigid body's centroid
        /// back toward the coordinate origin, both moved into camera space by the rigid body
        /// matrix.
        /// </summary>
        public double CalculateQualityAngle(Vector3 ledVector, Vector3 centroidInRigidBodySpace, RigidBody smartgunRigidBody)
        {
            // TransformNormal applies only rotation and scale, so the LED direction is not shifted
            // by the body's translation, while the centroid below is moved as a point.
            Vector3 newLEDVector = Vector3.Normalize(Vector3.TransformNormal(ledVector, smartgunRigidBody.Matrix));
            Vector3 centroidInQualitySpace = Vector3.Transform(centroidInRigidBodySpace, smartgunRigidBody.Matrix);
            Vector3 qualityAngleReference = -Vector3.Normalize(centroidInQualitySpace);
            double angleValueInRadians = Vector3.AngleBetween(qualityAngleReference, newLEDVector);
            double angleValue = MathHelper.ToDegrees((float)angleValueInRadians);
            return angleValue;
        }

        public double CalculateScreenRotationAngle()
        {
            float sideProjectionOnWorkSurface = Vector3.Dot(_sideVector, _workSurfaceVector);
            float sideProjectionOnWeldJoint = Vector3.Dot(_sideVector, _weldJointVector);
            Vector3 sideVectorPlanarNormalized = Vector3.Normalize(new Vector3(sideProjectionOnWorkSurface, sideProjectionOnWeldJoint, 0));
            Vector3 screenNormalVector = new Vector3(sideVectorPlanarNormalized.Y, -sideVectorPlanarNormalized.X, 0);
            // Turns the side vector's components on the work surface and weld joint directions
            // into a planar angle. (x, y) is rotated to (y, -x), a quarter turn, to give the
            // screen normal, and atan2 returns a value from -180 to 180.
            float screenRotationAngle = MathHelper.ToDegrees((float)Math.Atan2(screenNormalVector.Y, screenNormalVector.X));
            //make the angle from 0 to 360
            screenRotationAngle = screenRotationAngle > 0 ? 360.0f - screenRotationAngle : -screenRotationAngle;
            // Maps the atan2 result into 0 up to 360 with the sense reversed: 30 becomes 330, -30
            // becomes 30, 0 stays 0 and 180 stays 180.
            return screenRotationAngle;
        }

        /// <summary>
        /// Swaps both the configured points and the working copies, so a later Start reads the
        /// swapped configured values.
        /// </summary>
        private void SwapCalibrationPoints()
        {
            //swap the user calibration points
            Vector3 userCalibrationPointATemp = this.CalibrationPointA;
            Vector3 calibrationPointATemp = this._calibrationPointA;

            this.CalibrationPointA = this.CalibrationPointB;
            this._calibrationPointA = this._calibrationPointB;

            this.CalibrationPointB = userCalibrationPointATemp;
            this._calibrationPointB = calibrationPointATemp;
        }

        /// <summary>
        /// Technique 1 is correct unless the target is negative, and technique 2 unless it is
        /// positive. A target of 0 counts as correct for both, and any other technique number gives
        /// false.
        /// </summary>
        public bool DetermineIfTechniqueIsCorrect(int technique, double travelAngleTarget)
        {
            bool technqiueIsCorrect = false;
            if (technique == 1) //dragging
            {
                if (travelAngleTarget < 0)
                {
                    technqiueIsCorrect = false;
                }
                else
                {
                    technqiueIsCorrect = true;
                }
            }
            else if (technique == 2) //pushing
            {
                if (travelAngleTarget > 0)
                {
                    technqiueIsCorrect = false;
                }
                else
                {
                    technqiueIsCorrect = true;
                }
            }

            return technqiueIsCorrect;
        }

        /// <summary>
        /// Empties every averager, the distance delta included. Stop calls this at the end of a
        /// session.
        /// </summary>
        private void ResetAllAveragers()
        {
            this._screenRotationTimedRollingAverage.Reset();
            this._workAngleTimedRollingAverage.Reset();
            this._travelAngleTimedRollingAverage.Reset();
            this._ctwdTimedRollingAverage.Reset();
            this._ctwdTimedRollingAverageStage2.Reset();
            this._aimTimedRollingAverage.Reset();
            this._aimTimedRollingAverageStage2.Reset();
            this._distanceAlongWeldTimedRollingAverage.Reset();
            this._distanceAlongWeldTimedRollingDelta.Reset();
            this._travelSpeedTimedRollingAverage.Reset();
            this._travelSpeedTimedRollingAverageStage2.Reset();
            this._upDownTravelSpeedRollingAverage.Reset();
        }

        /// <summary>
        /// Handles frames in batch order. Each frame's timestamp becomes the current time before
        /// the subclass's Update sees that frame.
        /// </summary>
        private void _camera_Update(List<MocapFrame> mocapFrameList)
        {
            for (int i = 0; i < mocapFrameList.Count; i++)
            {
                _elapsedTimeTotal = mocapFrameList[i].NormalizedTimeStamp;

                // A pending renormalize is applied to the first frame of the batch, so
                // _elapsedTimeStamp marks the start of the new timing period.
                if (_renormalizeElapsedTime)
                {
                    _elapsedTimeStamp = _elapsedTimeTotal;
                    _renormalizeElapsedTime = false;
                }

                // Per-frame debug and outlier flags go back to defaults so Update only has to set
                // them when they apply.
                IsStingerOutlier = false;
                this.RawDistanceAlongWeldDebug = "-";
                this.DistanceTraveledDebug = "-";

                Update(mocapFrameList[i]);
            }
        }

        /// <summary>
        /// Attaches the render handler, or only detaches it. Where WPF is not installed there is no
        /// render tick to attach to: the handler then runs once after each camera update instead.
        /// </summary>
        private void HookRendering(bool isAttached)
        {
            // The fallback path is also cleared before any re-add, so repeated calls leave at most
            // one such handler attached.
            try
            {
                AttachRenderingHandler(isAttached);
            }
            catch (System.IO.FileNotFoundException)
            {
                Camera.Instance.Update -= _camera_Rendering;
                if (isAttached)
                {
                    Camera.Instance.Update += _camera_Rendering;
                }
            }
        }

        /// <summary>
        /// Adapts a camera update to the rendering handler's signature; it runs once per batch, not
        /// once per frame.
        /// </summary>
        private void _camera_Rendering(List<MocapFrame> mocapFrameList)
        {
            CompositionTarget_Rendering(this, EventArgs.Empty);
        }

        /// <summary>
        /// Keeping CompositionTarget out of HookRendering's body means WPF is loaded only when this
        /// method is compiled. A missing assembly then surfaces as the FileNotFoundException caught
        /// in HookRendering.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AttachRenderingHandler(bool isAttached)
        {
            // Removing before adding keeps repeated Start calls from attaching the handler twice.
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
            if (isAttached)
            {
                CompositionTarget.Rendering += CompositionTarget_Rendering;
            }
        }

        /// <summary>
        /// Publishes at most one item per render tick, and only when camera time has moved on since
        /// the previous tick.
        /// </summary>
        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            //only start recording when the device says it is streaming and primed, we do this here because
            //we know that the composition target will update the view model with new data as fast as possible (which
            //is usually faster than the frame reads arrive).
            if (IsRecording && (this.ArcCharacteristicsStreamer.IsStreaming && !this.ArcCharacteristicsStreamer.IsPrimed))
            {
                return;
            }

            // On the first tick with a nonzero time this records that time, and the equality check
            // below then returns. The first item is published on the next tick after time
            // advances.
            if (_elapsedTimePrevious == 0)
            {
                _elapsedTimePrevious = _elapsedTimeTotal;
            }

            if (_elapsedTimePrevious == _elapsedTimeTotal)
            {
                return;
            }

            _elapsedTimePrevious = _elapsedTimeTotal;

            // Volts, amps and statuses are added after the subclass builds the item, so they
            // override any values PopulateAlgorithmItem set for those fields.
            StickAlgorithmItem stickAlgorithmItem = PopulateAlgorithmItem();

            PopulateAlgorithmItemWithVoltsAndAmps(stickAlgorithmItem);

            UpdateParameterStatuses(stickAlgorithmItem);

            if (IsDebugEnabled)
            {
                // The copy and the Clear further down are separate lock sections, so lines
                // appended between them are dropped without ever reaching an item.
                lock (_lock)
                {
                    if (SBDynamic.Length > 0)
                    {
                        if (stickAlgorithmItem != null)
                        {
                            stickAlgorithmItem.DebugInfo = SBDynamic.ToString();
                        }
                    }
                }
            }

            // Both storing and raising depend on a subscriber being attached.
            if (Updated != null)
            {
                if (_isRecording) //we track this because we don't want to store all the data
                {
                    this.StickAlgorithmItems.Add(stickAlgorithmItem);
                }

                Updated(stickAlgorithmItem);
            }

            if (IsDebugEnabled)
            {
                this.IsTrackingClampDebug = String.Empty;
            }

            if (IsDebugEnabled)
            {
                lock (_lock)
                {
                    this.SBDynamic.Clear();
                }
            }
        }

        /// <summary>
        /// A blank or whitespace-only title adds an empty line; otherwise the line is "title:
        /// text". Nothing is written when debug is off.
        /// </summary>
        public void AppendDebugLine(string title, string text)
        {
            if (!IsDebugEnabled) return;

            if (string.IsNullOrWhiteSpace(title))
            {
                lock (_lock)
                {
                    SBDynamic.AppendLine("");
                }
            }
            else
            {
                lock (_lock)
                {
                    SBDynamic.AppendLine(title + ": " + text);
                }
            }
        }
        /// <summary>
        /// NaN in either value gives false. Both absolute values must be strictly under their
        /// thresholds.
        /// </summary>
        protected bool IsNearWeldJoint(double ctwd, double aim)
        {
            bool isAtWeldJoint = !Double.IsNaN(ctwd) && !Double.IsNaN(aim) && Math.Abs(ctwd) < DistanceAtWhichNearWeldJointCTWDThreshold && Math.Abs(aim) < DistanceAtWhichNearWeldJointAIMThreshold;
            return isAtWeldJoint;
        }

        /// <summary>
        /// True only for a non-NaN CTWD whose absolute value is strictly below
        /// StickElectrodeMinimumLengthThreshold.
        /// </summary>
        protected bool IsStickTooShort(double ctwd)
        {
            bool isStickTooShort = !Double.IsNaN(ctwd) && Math.Abs(ctwd) < StickElectrodeMinimumLengthThreshold;
            return isStickTooShort;
        }

        /// <summary>
        /// The thresholds are passed in so callers can supply wider values than the "near"
        /// thresholds for hysteresis. NaN in either value gives false, so losing tracking alone
        /// does not count as moving away.
        /// </summary>
        protected bool IsFarFromWeldJointAfterBeingNear(double ctwd, double aim, double ctwdThreshold, double aimThreshold)
        {
            bool isFarFromWeldJointAfterBeingNear = !Double.IsNaN(ctwd) && !Double.IsNaN(aim) && (Math.Abs(ctwd) > ctwdThreshold || Math.Abs(aim) > aimThreshold);
            return isFarFromWeldJointAfterBeingNear;
        }

        /// <summary>
        /// Takes the streamer's averaged volts and amps as they stand when the tick runs, not as of
        /// the frame the item describes.
        /// </summary>
        private void PopulateAlgorithmItemWithVoltsAndAmps(StickAlgorithmItem stickAlgorithmItem)
        {
            double volts = ArcCharacteristicsStreamer.VoltsAverage;
            double amps = ArcCharacteristicsStreamer.AmpsAverage;
            stickAlgorithmItem.Volts = volts;
            stickAlgorithmItem.Amps = amps;
            // Example: an ArcLengthIndexFactor of 2 at 22 volts gives 44. When the stinger is not
            // tracked the index is NaN.
            stickAlgorithmItem.ArcLengthIndex = stickAlgorithmItem.IsTracking ? ArcLengthIndexFactor * volts : Double.NaN;
            // The limits check uses factor × volts even when the stored index is NaN, so it can
            // report within-limits for an item without tracking.
            stickAlgorithmItem.ArcLengthIndexIsWithinLimits = MathHelper.IsBetweenInclusive(ArcLengthIndexFactor * volts, ArcLengthIndexLowerLimit, ArcLengthIndexUpperLimit);
            stickAlgorithmItem.VoltsWithinLimits = MathHelper.IsBetweenInclusive(volts, VoltsLowerLimit, VoltsUpperLimit);
            stickAlgorithmItem.AmpsWithinLimits = MathHelper.IsBetweenInclusive(amps, AmpsLowerLimit, AmpsUpperLimit);
        }

        /// <summary>
        /// Sets the status for the four tracked parameters from the within-limits flags already on
        /// the item. Volts and amps get no status here.
        /// </summary>
        private void UpdateParameterStatuses(StickAlgorithmItem stickAlgorithmItem)
        {
            // Without tracking, the four statuses are Unknown no matter what the limits checks
            // say.
            if (!stickAlgorithmItem.IsTracking)
            {
                stickAlgorithmItem.WorkAngleStatus = ParameterStatus.Unknown;
                stickAlgorithmItem.TravelAngleStatus = ParameterStatus.Unknown;
                stickAlgorithmItem.ArcLengthIndexStatus = ParameterStatus.Unknown;
                stickAlgorithmItem.TravelSpeedStatus = ParameterStatus.Unknown;
            }
            else
            {
                if (stickAlgorithmItem.WorkAngleIsWithinLimits)
                {
                    stickAlgorithmItem.WorkAngleStatus = ParameterStatus.InLimits;
                }
                else
                {
                    // Any value that is out of limits and not strictly below the lower limit is
                    // reported as too high.
                    if (MathHelper.IsLessThanExclusive(stickAlgorithmItem.WorkAngle, WorkAngleLowerLimit))
                    {
                        stickAlgorithmItem.WorkAngleStatus = ParameterStatus.TooLow;
                    }
                    else
                    {
                        stickAlgorithmItem.WorkAngleStatus = ParameterStatus.TooHigh;
                    }
                }

                if (stickAlgorithmItem.TravelAngleIsWithinLimits)
                {
                    stickAlgorithmItem.TravelAngleStatus = ParameterStatus.InLimits;
                }
                else
                {
                    if (MathHelper.IsLessThanExclusive(stickAlgorithmItem.TravelAngle, TravelAngleLowerLimit))
                    {
                        stickAlgorithmItem.TravelAngleStatus = ParameterStatus.TooLow;
                    }
                    else
                    {
                        stickAlgorithmItem.TravelAngleStatus = ParameterStatus.TooHigh;
                    }
                }

                if (stickAlgorithmItem.ArcLengthIndexIsWithinLimits)
                {
                    stickAlgorithmItem.ArcLengthIndexStatus = ParameterStatus.InLimits;
                }
                else
                {
                    if (MathHelper.IsLessThanExclusive(stickAlgorithmItem.ArcLengthIndex, ArcLengthIndexLowerLimit))
                    {
                        stickAlgorithmItem.ArcLengthIndexStatus = ParameterStatus.TooLow;
                    }
                    else
                    {
                        stickAlgorithmItem.ArcLengthIndexStatus = ParameterStatus.TooHigh;
                    }
                }

                if (stickAlgorithmItem.TravelSpeedIsWithinLimits)
                {
                    stickAlgorithmItem.TravelSpeedStatus = ParameterStatus.InLimits;
                }
                else
                {
                    if (MathHelper.IsLessThanExclusive(stickAlgorithmItem.TravelSpeed, TravelSpeedLowerLimit))
                    {
                        stickAlgorithmItem.TravelSpeedStatus = ParameterStatus.TooLow;
                    }
                    else
                    {
                        stickAlgorithmItem.TravelSpeedStatus = ParameterStatus.TooHigh;
                    }
                }
            }
        }

        /// <summary>
        /// Counts calls and writes a frames-per-second figure to the debug output after more than
        /// 20 calls, then starts over.
        /// </summary>
        private void CalculateFrameRate()
        {
            //on first run, start the stopwatch
            if (_frameCount++ == 0)
            {
                // The stopwatch starts on the first call of each cycle, since Reset below also
                // stops it.
                _stopWatch.Start();
            }

            //measure every 20 frames
            if (_frameCount > 20)
            {
                //measure in frames per second
                double ratio = (double)_frameCount / _stopWatch.Elapsed.TotalSeconds;
                // Example: 21 calls over 0.175 seconds give 21 / 0.175 = 120 frames per second.
                if (ratio > 0)
                {
                    System.Diagnostics.Debug.WriteLine(ratio.ToString());
                }
                _frameCount = 0;
                _stopWatch.Reset();
            }
        }
    }
}
