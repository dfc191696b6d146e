using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Realtime.RigidBodies;
using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime.Utilities;
using log4net;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Windows.Media;
using System.Windows;
using Quadavex.LiveArc.Shared.Devices;

namespace Quadavex.LiveArc.Realtime.Algorithms
{
    /// <summary>
    /// Base for the realtime coordinators. Camera frames arrive through _camera_Update and feed
    /// Update(); items are built once per render tick in CompositionTarget_Rendering; Stop() scores
    /// what was collected while IsActiveMode was true.
    /// </summary>
    public abstract class AlgorithmCoordinator
    {
        #region Properties
        public float AngleHysteresisFactor { get; set; }

        /// <summary>
        /// Any change of mode, even to the same value, makes the next render tick rebase
        /// _elapsedTimeStamp on the current camera time.
        /// </summary>
        public bool IsActiveMode
        {
            get
            {
                return _isActiveMode;
            }
            set
            {
                _renormalizeElapsedTime = true;
                _isActiveMode = value;
            }
        }

        public WeldTypeConventionHandler WeldTypeConventionHandler { get; set; }

        public Vector3 LeftTorchAxisVector { get; set; }
        public Vector3 LeftContactTipPosition { get; set; }
        public Vector3 SideVectorForLeftRigidBody { get; set; }
        public Vector3 LeftLEDVectorForLeftRigidBody { get; set; }
        public Vector3 RightLEDVectorForLeftRigidBody { get; set; }
        public Vector3 TopLEDVectorForLeftRigidBody { get; set; }

        public Vector3 RightTorchAxisVector { get; set; }
        public Vector3 RightContactTipPosition { get; set; }
        public Vector3 SideVectorForRightRigidBody { get; set; }
        public Vector3 LeftLEDVectorForRightRigidBody { get; set; }
        public Vector3 RightLEDVectorForRightRigidBody { get; set; }
        public Vector3 TopLEDVectorForRightRigidBody { get; set; }

        public Vector3 TopTorchAxisVector { get; set; }
        public Vector3 TopContactTipPosition { get; set; }
        public Vector3 SideVectorForTopRigidBody { get; set; }
        public Vector3 LeftLEDVectorForTopRigidBody { get; set; }
        public Vector3 RightLEDVectorForTopRigidBody { get; set; }
        public Vector3 TopLEDVectorForTopRigidBody { get; set; }

        public Vector3 WorkSurfaceNormalVector { get; set; }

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

        public Vector3 CalibrationPointA { get; set; }
        public Vector3 CalibrationPointB { get; set; }
        public Vector3 CalibrationToolAxis { get; set; }

        public double PreScorePaddingValue { get; set; }
        public double PostScorePaddingValue { get; set; }

        public int FrameInterval { get; set; }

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

        public double FractionOfPreScorePaddingAtWhichTravelSpeedAveragersAreReset { get; set; }
        public long AmountOfTimeAfterLossTrackingBeforeTryingOtherSide { get; set; }
        public long AmountOfTimeAllowedToAcquireTracking { get; set; }
        public int NumberOfItemsToUseWhenResettingAveragers { get; set; }

        /// <summary>
        /// Guards SBDynamic, which the camera handler clears and the render handler reads.
        /// </summary>
        private object _lock = new object();
        private long _elapsedTimePrevious = 0;
        private int _frameCount = 0;
        private Stopwatch _stopWatch = new Stopwatch();
        internal long _elapsedTimeTotal = 0;
        /// <summary>
        /// Assumed spacing between camera samples, in milliseconds, used to derive a per-sample
        /// distance in Start().
        /// </summary>
        private long _estimatedDeltaTimeBetweenDataPoints = 8;
        private int _invalidWeldDurationThreshold = 5;
        /// <summary>
        /// Degrees. A jump in screen rotation larger than this restarts its averager instead of
        /// blending across the wrap.
        /// </summary>
        private float _largeScreenRotationThreshold = 160.0f;
        internal bool _isWorkSurfaceNormalAdjustedForTilt = false;
        #endregion

        public delegate void AlgorithmUpdateHandler(AlgorithmItem algorithmItem);
        public event AlgorithmUpdateHandler Updated;

        internal static readonly ILog log = LogManager.GetLogger(typeof(AlgorithmCoordinator));
        private bool _renormalizeElapsedTime = false;
        internal long _elapsedTimeStamp = 0;
        internal RigidBody _smartGunRigidBody;
        internal RigidBody _clampRigidBody;

        internal Vector3 _contactTipPositionInCameraSpace;
        internal Vector3 _weldJointVector;
        internal Vector3 _workSurfaceVector;
        internal Vector3 _workSurfaceNormalVector;
        internal Vector3 _calibrationPointA;
        internal Vector3 _calibrationPointB;
        internal Vector3 _calibrationToolAxis;
        internal Vector3 _torchAxisInCameraSpaceVector;
        internal Vector3 _sideVector;
        internal float _torchAxisProjectionOnToWeldJointVector;
        internal float _torchAxisProjectionOnToWorkSurfaceVector;
        internal float _torchAxisProjectionOnToWorkSurfaceNormalVector;

        // This MUST be set from derived class in the Start() function!
        internal bool _weldDirectionSet = false;

        /// <summary>
        /// Projections within this distance of plus or minus 1 are snapped to exactly plus or minus
        /// 1 before dividing by them.
        /// </summary>
        internal double _tinyNumberThreshold = 0.00001;

        internal TimedRollingAverage _screenRotationTimedRollingAverage;
        internal TimedRollingAverage _workAngleTimedRollingAverage;
        internal TimedRollingAverage _travelAngleTimedRollingAverage;
        internal TimedRollingAverage _ctwdTimedRollingAverage;
        internal TimedRollingAverage _ctwdTimedRollingAverageStage2;
        internal TimedRollingAverage _aimTimedRollingAverage;
        internal TimedRollingAverage _aimTimedRollingAverageStage2;
        internal TimedRollingAverage _distanceAlongWeldTimedRollingAverage;
        internal TimedRollingDelta _distanceAlongWeldTimedRollingDelta;
        internal TimedRollingAverage _travelSpeedTimedRollingAverage;
        internal TimedRollingAverage _travelSpeedTimedRollingAverageStage2;
        internal TimedRollingAverage _upDownTravelSpeedRollingAverage;

        public ArcCharacteristicsStreamer ArcCharacteristicsStreamer;

        public AlgorithmItems AlgorithmItems;

        public StringBuilder SBDynamic = new StringBuilder();
        internal Vector3 _midPoint = Vector3.Zero;
        private bool _isActiveMode = false;
        public bool IsDebugEnabled = true;

        internal double _distanceTraveled = 0.0;
        /// <summary>
        /// Double.MinValue marks that no start position has been taken since active welding began.
        /// </summary>
        private double _startPositionWhenIsActiveGoesTrue = Double.MinValue;

        /// <summary>
        /// Makes the travel speed reset in PopulateFirstStageAveragers happen at most once.
        /// </summary>
        internal bool _travelSpeedAveragersReset = false;

        #region Abstract Methods
        public abstract AlgorithmItem PopulateAlgorithmItem();

        public abstract void Update(MocapFrame frame);
        #endregion

        #region Constructor(s)        
        /// <summary>
        /// frameIntervalVal is stored in FrameInterval. The averagers are built here with no
        /// window; Start() sets their intervals.
        /// </summary>
        public AlgorithmCoordinator(int frameIntervalVal)
        {
            log.Debug("AlgorithmCoordinator Constructor()");

            FrameInterval = frameIntervalVal;

            AlgorithmItems = new AlgorithmItems();

            // Initialize averagers with values that we 
            // may want to reactively change as needed. 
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
		}        
        #endregion

        #region Public Methods
        public void ResetWeldDirection()
        {
            _weldDirectionSet = false;
        }

        public void Start()
        {
            log.Debug("AlgorithmCoordinator.Start()");

            // Items from an earlier run are dropped so scoring covers only this run.
            this.AlgorithmItems.Clear();
            
            // Builds a new streamer each start, so the window sizes must be set before Start() is
            // called.
            InitializeArcCharacteristics();

            // After the calibration page was set up, the calibration page triggered 
            // the parent panel's triggering of a focused event, which changed our
            // calibration points to be the sides of the screen. We need to change
            // this back.                                                   /<ISSUE #522>
            _calibrationPointA = this.CalibrationPointA;
            // Start() copies the public calibration values over the internal ones, undoing any
            // change made to the internal copies since.
            _calibrationPointB = this.CalibrationPointB;
            _calibrationToolAxis = this.CalibrationToolAxis;

            // Half the travel angle window, rounded by Convert.ToInt32 to the nearest even integer
            // on a tie. A window of 15 gives 7.5, which becomes 8.
            _screenRotationTimedRollingAverage.Interval = Convert.ToInt32(TravelAngleRollingAverageWindowSize * 0.5f); ;
            _workAngleTimedRollingAverage.Interval = this.WorkAngleRollingAverageWindowSize;
            _travelAngleTimedRollingAverage.Interval = this.TravelAngleRollingAverageWindowSize;
            _ctwdTimedRollingAverage.Interval = this.CtwdRollingAverageWindowSize;
            _ctwdTimedRollingAverageStage2.Interval = this.CtwdRollingAverageStage2WindowSize;
            _aimTimedRollingAverage.Interval = this.AimRollingAverageWindowSize;
            _aimTimedRollingAverageStage2.Interval = this.AimRollingAverageStage2WindowSize;
            _distanceAlongWeldTimedRollingAverage.Interval = this.DistanceAlongWeldTimedRollingAverageWindowSize;
            _distanceAlongWeldTimedRollingDelta.Interval = this.DistanceAlongWeldTimedRollingDeltaWindowSize;
            _travelSpeedTimedRollingAverage.Interval = this.TravelSpeedRollingAverageWindowSize;
            _travelSpeedTimedRollingAverageStage2.Interval = this.TravelSpeedRollingAverageStage2WindowSize;
            _upDownTravelSpeedRollingAverage.Interval = this.UpDownTravelSpeedRollingAverageWindowSize;

            // Converts a per-minute target speed to a per-millisecond distance. A target of 300
            // per minute gives 0.005 per ms, and 0.04 per 8 ms sample.
            double averageDistancePerData = this.TravelSpeedTarget * 0.0000166667;
            double polledDistancePerData = averageDistancePerData * (double)_estimatedDeltaTimeBetweenDataPoints;
            // The delta and speed averagers use their full window as the priming span, and start
            // from zero.
            _distanceAlongWeldTimedRollingDelta.PrimeDataDuration = this._distanceAlongWeldTimedRollingDelta.Interval;
            _distanceAlongWeldTimedRollingDelta.EstimatedDeltaValueDeltaTime = 0.0;
            _distanceAlongWeldTimedRollingDelta.RollingDeltaValueDeltaTime = 0.0;
            _travelSpeedTimedRollingAverage.PrimeDataDuration = this._travelSpeedTimedRollingAverage.Interval;
            _travelSpeedTimedRollingAverage.IdealValue = 0d;
            _upDownTravelSpeedRollingAverage.PrimeDataDuration = this._upDownTravelSpeedRollingAverage.Interval;
            _upDownTravelSpeedRollingAverage.IdealValue = 0d;

            log.Debug("Algorithm coordinator is starting camera");

            Camera.Instance.Start();
            // The camera is started before the handler is attached, so frames sent in between are
            // not handled.
            Camera.Instance.Update += new Camera.UpdateHandler(_camera_Update);

            // Forces the derived class to work out the weld direction again for this run.
            _weldDirectionSet = false;

            // If adding handler for this function, in the 
            // Algorithm Coordinator's Stop() function one 
            // must make sure the handler for this function
            // is off. Is one is doing continuous streaming
            // of the Arc Characteristics, they should 
            // not put the handler function in Start(),
            // or put the check in the handler function
            // that only makes these calls when 
            // IsActiveMode is true

            // Make sure to remove and add the handler in
            // Stop() here as handling in 
            // Abort()
            // Removing first keeps the handler attached only once, even if Start() runs twice
            // without Stop() or Abort().
            HookRendering(true);
        }

        public void RenormalizeElapsedTime()
        {
            _renormalizeElapsedTime = true;
        }

        /// <summary>
        /// Stops the algorithm coordinator and clears the algorithm items collection,
        /// whereas Stop() keeps the collection and scores it.
        /// </summary>
        public void Abort()
        {
            log.Debug("Begin AlgorithmCoordinator.Abort()");

            // Remove the handler
            Camera.Instance.Update -= new Camera.UpdateHandler(_camera_Update);
            HookRendering(false);

            this.AlgorithmItems.Clear();

            Camera.Instance.Stop();

            log.Debug("End AlgorithmCoordinator.Abort()");
        }
        /// <summary>
        /// Stops waiting for delegate event to return, therefore freezing the last values in the dataset to the UI
        /// </summary>
        public void Stop()
        {            
            log.Debug("Begin AlgorithmCoordinator.Stop()");
            
            // Remove the handler
            Camera.Instance.Update -= new Camera.UpdateHandler(_camera_Update);
            HookRendering(false);

            Camera.Instance.Stop();

            // Calculate the scores. The duration of the tracking is not adequate. Setting
            // the values in the algorithm item is only the values as of the current algorithm item
            // when we stopped the arc. 
            this.AlgorithmItems.PreScorePaddingValue = this.PreScorePaddingValue;
            this.AlgorithmItems.PostScorePaddingValue = this.PostScorePaddingValue;
            this.AlgorithmItems.WorkAngleLowerLimit = this.WorkAngleLowerLimit;            
            this.AlgorithmItems.WorkAngleTarget = this.WorkAngleTarget;
            this.AlgorithmItems.WorkAngleUpperLimit = this.WorkAngleUpperLimit;
            this.AlgorithmItems.TravelAngleLowerLimit = this.TravelAngleLowerLimit;            
            this.AlgorithmItems.TravelAngleTarget = this.TravelAngleTarget;
            this.AlgorithmItems.TravelAngleUpperLimit = this.TravelAngleUpperLimit;
            this.AlgorithmItems.CTWDLowerLimit = this.CTWDLowerLimit;            
            this.AlgorithmItems.CTWDTarget = this.CTWDTarget;
            this.AlgorithmItems.CTWDUpperLimit = this.CTWDUpperLimit;
            this.AlgorithmItems.AimLowerLimit = this.AimLowerLimit;           
            this.AlgorithmItems.AimTarget = this.AimTarget;
            this.AlgorithmItems.AimUpperLimit = this.AimUpperLimit;
            this.AlgorithmItems.VoltsLowerLimit = this.VoltsLowerLimit;            
            this.AlgorithmItems.VoltsUpperLimit = this.VoltsUpperLimit;
            this.AlgorithmItems.VoltsTarget = this.VoltsTarget;
            this.AlgorithmItems.AmpsLowerLimit = this.AmpsLowerLimit;            
            this.AlgorithmItems.AmpsUpperLimit = this.AmpsUpperLimit;
            this.AlgorithmItems.AmpsTarget = this.AmpsTarget;
            this.AlgorithmItems.TravelSpeedLowerLimit = this.TravelSpeedLowerLimit;            
            this.AlgorithmItems.TravelSpeedUpperLimit = this.TravelSpeedUpperLimit;
            this.AlgorithmItems.TravelSpeedTarget = this.TravelSpeedTarget;

            // Scoring must follow the copying of the limits and come before any clearing of
            // AlgorithmItems.
            this.AlgorithmItems.CalculateParameterScores();

            // Clear the averagers so they are available to be reused the next time we start. 
            ResetAllAveragers();
            _startPositionWhenIsActiveGoesTrue = Double.MinValue;
            _travelSpeedAveragersReset = false;
            _renormalizeElapsedTime = true;
            _elapsedTimeTotal = 0;

            log.Debug("End AlgorithmCoordinator.Stop()");
        }

        /// <summary>
        /// Called from derived class (e.g. welding coordinator, calibration coordinator)
        /// </summary>
        public void StartArcCharacteristicsStream()
        {
            this.ArcCharacteristicsStreamer.Start();
        }

        public void StopArcCharacteristicsStream()
        {
            this.ArcCharacteristicsStreamer.Stop();
        }
  
        /// <summary>
        /// Feeds one tracked frame into the first-stage averagers. Distance along the weld is
        /// averaged first, and travel speed is taken from the change of that average over time.
        /// </summary>
        public void PopulateFirstStageAveragers(
                                    MocapFrame frame,
                                    double workAngle,
                                    double travelAngle,
                                    double ctwd,
                                    double aim, 
                                    double distanceAlongWeld)
        {
            // Populate the distance traveled before we populate the average.
            if (IsActiveMode)
            {
                // If this extension is lazy initialized for the first time 
                // we got inside the actively welding branch then take a 
                // snapshot of where we were. This is because we need to find 
                // out how far away from the start of active welding we are, 
                // with positive meaning that we have went further than where 
                // we are now. We can't use absolute distance because the start
                // position of the clamp altered the absolute distance and thus
                // the meaning of the distance traveled. 
                if (_startPositionWhenIsActiveGoesTrue == Double.MinValue)
                {
                    _startPositionWhenIsActiveGoesTrue = _distanceAlongWeldTimedRollingAverage.Average;
                }
                // Distance is measured from where active welding began, not from an absolute
                // position.
                _distanceTraveled = this._distanceAlongWeldTimedRollingAverage.Average - _startPositionWhenIsActiveGoesTrue;

                if (!_travelSpeedAveragersReset)
                {
                    // Reset average with priming check.
                    if (_distanceTraveled
                        > Math.Max(
                           this.PreScorePaddingValue * this.FractionOfPreScorePaddingAtWhichTravelSpeedAveragersAreReset,
                           0.1f * 25.4f))
                    {
                        // Don't reset values after at back-out / end weld.
                        if (_distanceTraveled < this.PreScorePaddingValue)
                        {
                            // Each averager keeps NumberOfItemsToUseWhenResettingAveragers
                            // samples, so speeds gathered before active welding carry less weight.
                            _upDownTravelSpeedRollingAverage.ResetAndPrimeWithAverage(
                                this.NumberOfItemsToUseWhenResettingAveragers, 
                                _elapsedTimeTotal);

                            _travelSpeedTimedRollingAverage.ResetAndPrimeWithAverage(
                                this.NumberOfItemsToUseWhenResettingAveragers, 
                                _elapsedTimeTotal);

							_travelSpeedTimedRollingAverageStage2.ResetAndPrimeWithAverage(
								this.NumberOfItemsToUseWhenResettingAveragers,
								_elapsedTimeTotal);

							_distanceAlongWeldTimedRollingDelta.PurgeAllBut(this.NumberOfItemsToUseWhenResettingAveragers);
                        }

                        _travelSpeedAveragersReset = true;
                    }
                }
            }

            // Add distanceAlongWeld to common averager and populate the delta average and travel speed.
            _distanceAlongWeldTimedRollingAverage.Add(distanceAlongWeld, _elapsedTimeTotal);

            // Calculate the arm as seen by the camera system
            double screenRotationAngle = CalculateScreenRotationAngle();
            // Compares against the running average. Values of 359 and 1 would otherwise average
            // near 180.
            if (this._screenRotationTimedRollingAverage.Count > 0
                && (Math.Abs(this._screenRotationTimedRollingAverage.Average - screenRotationAngle) 
                    > this._largeScreenRotationThreshold))
            {
                this._screenRotationTimedRollingAverage.Reset();
            }
            _screenRotationTimedRollingAverage.Add(screenRotationAngle, _elapsedTimeTotal);
            
            _workAngleTimedRollingAverage.Add(workAngle, _elapsedTimeTotal);
            _ctwdTimedRollingAverage.Add(ctwd, _elapsedTimeTotal);            
            _travelAngleTimedRollingAverage.Add(travelAngle, _elapsedTimeTotal);
            _aimTimedRollingAverage.Add(aim, _elapsedTimeTotal);

            // distanceAlongWeld gets handled differently than other parameters
            _distanceAlongWeldTimedRollingDelta.Add(
                _distanceAlongWeldTimedRollingAverage.Average,
                frame.NormalizedTimeStamp,
                false);
            double travelSpeed = _distanceAlongWeldTimedRollingDelta.DeltaValueOverTime;

            // Feed data into travel speed averagers 
            _travelSpeedTimedRollingAverage.Add(travelSpeed, frame.NormalizedTimeStamp);
            _upDownTravelSpeedRollingAverage.Add(travelSpeed, frame.NormalizedTimeStamp);

            // Short-circuit TS1 and TS2
            _distanceAlongWeldTimedRollingDelta.RollingDeltaValueDeltaTime =
                _travelSpeedTimedRollingAverage.Average;

        }
        /// <summary>
        /// Second stage smooths the first-stage averages again. It must run after
        /// PopulateFirstStageAveragers for the same frame.
        /// </summary>
        public void PopulateSecondStageAveragers(MocapFrame frame)
        {
            _ctwdTimedRollingAverageStage2.Add(_ctwdTimedRollingAverage.Average, frame.NormalizedTimeStamp);
            _aimTimedRollingAverageStage2.Add(_aimTimedRollingAverage.Average, frame.NormalizedTimeStamp);
            _travelSpeedTimedRollingAverageStage2.Add(
                _travelSpeedTimedRollingAverage.Average,
                frame.NormalizedTimeStamp);
        }

        /// <summary>
        /// NaN is added to each averager so frames without tracking are kept as gaps and not filled
        /// with old values. isClampTracking is passed only to the delta averager.
        /// </summary>
        public void HandleSmartgunLostTracking(bool isClampTracking)
        {
            _screenRotationTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);
            _workAngleTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);
            _travelAngleTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);
            _ctwdTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);
            _aimTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);
            _distanceAlongWeldTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);
            _travelSpeedTimedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);
            _upDownTravelSpeedRollingAverage.Add(Double.NaN, _elapsedTimeTotal);

            // distanceAlongWeld gets handled differently than other parameters
            _distanceAlongWeldTimedRollingDelta.Add(double.NaN, _elapsedTimeTotal, isClampTracking);
        }

        /// <summary>
        /// Builds a frame from the calibration points and the surface normal. The weld joint runs
        /// from A to B, and the work surface vector lies in the surface across the joint. The torch
        /// axis is then projected onto all three.
        /// </summary>
        public void CalculateCommon()
        {
            // Weld joint vector
            _weldJointVector = Vector3.Subtract(_calibrationPointB, _calibrationPointA);
            _weldJointVector = Vector3.Normalize(_weldJointVector);

            // Work surface vector
            _workSurfaceVector = Vector3.Cross(_weldJointVector, _workSurfaceNormalVector);
            _workSurfaceVector = Vector3.Normalize(_workSurfaceVector);

            // Calculate torch axis projections on to our calculated axes
            _torchAxisProjectionOnToWeldJointVector =
                Vector3.Dot(_torchAxisInCameraSpaceVector, _weldJointVector);
            _torchAxisProjectionOnToWorkSurfaceVector =
                Vector3.Dot(_torchAxisInCameraSpaceVector, _workSurfaceVector);
            _torchAxisProjectionOnToWorkSurfaceNormalVector =
                Vector3.Dot(_torchAxisInCameraSpaceVector, _workSurfaceNormalVector);
        }

        /// <summary>
        /// Angle of the torch in the plane of the joint and the surface normal. x is the part along
        /// the joint and y the part along the normal. Both zero gives 0.
        /// </summary>
        public double CalculateTravelAngle()
        {
            float travelAngle = 0.0f;
            float x = _torchAxisProjectionOnToWeldJointVector;
            float y = _torchAxisProjectionOnToWorkSurfaceNormalVector;

            if (x == 0.0f && y >= 0.0f)
            {
                travelAngle = 0.0f;
            }
            else if (x == 0.0f && y < 0.0f)
            {
                travelAngle = 180.0f;
            }
            else if (x >= 0.0f && y == 0.0f)
            {
                travelAngle = 90.0f;
            }
            else if (x < 0.0f && y == 0.0f)
            {
                travelAngle = -90.0f;
            }

            // First quadrant
            if (x > 0.0f && y > 0.0f)
            {
                // x=1 and y=1 gives 90+45 = 135.
                travelAngle = 90.0f + Math.Abs(MathHelper.ToDegrees((float)Math.Atan(y / x)));
            }

            // Second quadrant
            if (x < 0.0f && y > 0.0f)
            {
                travelAngle = -90.0f - Math.Abs(MathHelper.ToDegrees((float)Math.Atan(y / x)));
            }

            // Third quadrant
            if (x < 0.0f && y < 0.0f)
            {
                // x=-1 and y=-1 gives -45. Here the ratio is x/y, so the angle is measured from
                // the normal, not from the joint.
                travelAngle = -Math.Abs(MathHelper.ToDegrees((float)Math.Atan(x / y)));
            }

            // Fourth quadrant
            if (x > 0.0f && y < 0.0f)
            {
                // x=1 and y=-1 gives 45.
                travelAngle = Math.Abs(MathHelper.ToDegrees((float)Math.Atan(x / y))); ;
            }
            return travelAngle;
        }

        /// <summary>
        /// Intersects the torch axis with the work surface plane and with the plane through the
        /// joint. The results are passed to WeldTypeConventionHandler. On any exception all three
        /// outputs are zero.
        /// </summary>
        public void CalculateCTWDAndAim(out double ctwd, out double aim, out double distanceAlongWeld)
        {
            try
            {
                Vector3 contactTip = Vector3.Zero;

                double distanceFromCameraToWorkSurfacePlane = 0;
                double distanceFromCameraToEndOfGunProjection = 0;
                Vector3 closestPointToIntersection = Vector3.Zero;
                Vector3 endOfGunProjectionPoint = Vector3.Zero;

                Vector3 torchAxis = Vector3.Subtract(_midPoint,  _contactTipPositionInCameraSpace);
                float correctedTorchAxis = Vector3.Dot(torchAxis, _workSurfaceNormalVector);
                // Scale the axis of the torch that lies in the camera space by so its full magnitude
                if (Math.Abs(Math.Abs(_torchAxisProjectionOnToWorkSurfaceNormalVector) - 1.0f) < this._tinyNumberThreshold)
                {
                    _torchAxisProjectionOnToWorkSurfaceNormalVector = (float)Math.Sign(_torchAxisProjectionOnToWorkSurfaceNormalVector);
                }
                // A projection of zero gives infinity here, since the arithmetic is in float and
                // double, not integers.
                distanceFromCameraToWorkSurfacePlane = correctedTorchAxis / _torchAxisProjectionOnToWorkSurfaceNormalVector;

                // Do work normals
                float correctedDistanceAlong = Vector3.Dot(torchAxis, _workSurfaceVector);
                // Scale the axis of the torch that lies in the camera space by so its full magnitude
                if (Math.Abs(Math.Abs(_torchAxisProjectionOnToWorkSurfaceVector) - 1.0f) < this._tinyNumberThreshold)
                {
                    _torchAxisProjectionOnToWorkSurfaceVector = (float)Math.Sign(_torchAxisProjectionOnToWorkSurfaceVector);
                }
                distanceFromCameraToEndOfGunProjection = correctedDistanceAlong / _torchAxisProjectionOnToWorkSurfaceVector;

                // Apply calculated scale to the axis of the torch
                closestPointToIntersection = (_torchAxisInCameraSpaceVector * (float)distanceFromCameraToEndOfGunProjection) + _contactTipPositionInCameraSpace;
                endOfGunProjectionPoint = (_torchAxisInCameraSpaceVector * (float)distanceFromCameraToWorkSurfacePlane) + _contactTipPositionInCameraSpace;

                // Without this, CTWD goes to zero as _torchAxisProjectionOnToWeldJointVector 
                //    goes to zero, which happens when the tilt brings the torch to the neutral
                //    perpendicularly to the joint, yet actually in a tilted way in absolute space
                Vector3 epsilonGroundTarget = _contactTipPositionInCameraSpace - (_torchAxisInCameraSpaceVector * 1000.0f);

                // Calculate the difference between our two projections. 
                Vector3 distanceToSmartgun = Vector3.Subtract(closestPointToIntersection, epsilonGroundTarget);
                Vector3 distanceToTable = Vector3.Subtract(endOfGunProjectionPoint, epsilonGroundTarget);

                float magnitudeToSmartgun = distanceToSmartgun.Length();
                float magnitudeToWorkSurface = distanceToTable.Length();

                // The projection closer to the reference point tells which plane the torch meets
                // first along its axis.
                bool isGunBehindWorkSurface = (magnitudeToSmartgun < magnitudeToWorkSurface);

                ctwd = WeldTypeConventionHandler.CalculateCTWD(distanceFromCameraToWorkSurfacePlane, distanceFromCameraToEndOfGunProjection);

                WeldTypeConventionHandler.CalculateWeldSpecificAim(
                    out aim,
                    out distanceAlongWeld,
                    isGunBehindWorkSurface,
                    endOfGunProjectionPoint,
                    closestPointToIntersection);
            }
            catch (Exception e)
            {
                ctwd = 0.0;
                aim = 0.0;
                distanceAlongWeld = 0.0;

                string innerError = "";
                if (e.InnerException != null)
                {
                    innerError = e.InnerException.Message;
                }
            }
        }

        /// <summary>
        /// Must run after _contactTipPositionInCameraSpace is set. It orders A and B so A is the
        /// point nearer the tip.
        /// </summary>
        public void SetWeldDirection()
        {
            // Make sure that the clamp was homeward of the touch off. (closer to calibration point A
            // Than calibration point B.
            if (Vector3.Distance(_contactTipPositionInCameraSpace, _calibrationPointA)
              > Vector3.Distance(_contactTipPositionInCameraSpace, _calibrationPointB))
            {
                // Swap, as the user calibrated the work piece in the opposite direction. 
                SwapCalibrationPoints();
            }

            // Direction is read only from the X of the ordered points. Equal X counts as left to
            // right.
            this.IsRightToLeft = _calibrationPointA.X > _calibrationPointB.X;

        }
        /// <summary>
        /// Angle between an LED direction on the gun and the direction from the gun back to the
        /// camera-space origin.
        /// </summary>
        public double CalculateQualityAngle(Vector3 ledVector, RigidBody smartgunRigidBody)
        {          
            // Get the led vector, in camera space
            Vector3 worldSpaceLEDVector = Vector3.Normalize(Vector3.TransformNormal(ledVector, smartgunRigidBody.Matrix));

            // Negative of rigidBody's position in head space
            Vector3 worldSpaceEulerOffset = -Vector3.Normalize(smartgunRigidBody.Position);
            
            // Get angle between the two vectors
            double qualityAngle = Vector3.AngleBetween(worldSpaceEulerOffset, worldSpaceLEDVector);

            return qualityAngle;
        }

        /// <summary>
        /// Direction of the side vector in the plane of the work surface and joint vectors, in
        /// degrees from 0 up to 360.
        /// </summary>
        public double CalculateScreenRotationAngle()
        {
            // Arm rotation angle, we need slightly different arm rotation values for this
            // since weldJointVector is definitely along x or y axes in screen space, we need to use workSurfaceVector in lieu of sideVector given
            // the former is not so restricted in its allowable directions to maximize "rotation range"
            float x = Vector3.Dot(_sideVector, _workSurfaceVector);
            float y = Vector3.Dot(_sideVector, _weldJointVector);
            Vector3 normalizedVector = Vector3.Normalize(new Vector3(x, y, 0.0f));
            // Turned a quarter turn. A side vector of (1, 0) becomes (0, -1), giving atan2 of -90,
            // which maps to 90.
            Vector3 normalizedPerpCCW = new Vector3(normalizedVector.Y, -normalizedVector.X, 0.0f);
            float angle = 0.0f;

            angle = MathHelper.ToDegrees((float)Math.Atan2(normalizedPerpCCW.Y, normalizedPerpCCW.X));
            // Maps atan2's range to 0 up to 360, measured the other way round.
            angle = angle > 0.0f ? 360.0f - angle : -angle;

            return angle;
        }

        /// <summary>
        /// Technique 1 needs a target of zero or more, and technique 2 a target of zero or less.
        /// Zero passes both, and any other technique number returns false.
        /// </summary>
        public bool DetermineIfTechniqueIsCorrect(int technique, double travelAngleTarget)
        {
            bool isTechniqueCorrect = false;
            if (technique == 1)
            {
                if (travelAngleTarget < 0)
                {
                    isTechniqueCorrect = false;
                }
                else
                {
                    isTechniqueCorrect = true;
                }
            }
            else if (technique == 2)
            {
                if (travelAngleTarget > 0)
                {
                    isTechniqueCorrect = false;
                }
                else
                {
                    isTechniqueCorrect = true;
                }
            }
            return isTechniqueCorrect;
        }
        
        public void AppendDebugLine(string title, string text)
        {
            // Nothing is recorded while debugging is off, so DebugInfo stays unset.
            if (!IsDebugEnabled) return;

            lock (_lock)
            {
                SBDynamic.AppendLine(title + ": " + text);
            }
        }
        #endregion

        #region Private Methods
        private void InitializeArcCharacteristics()
        {
            ArcCharacteristicsStreamer = new ArcCharacteristicsStreamer();
            ArcCharacteristicsStreamer.DeviceArcCharacteristicsStreamer = CommunicationManager.SmartGunManager;
            ArcCharacteristicsStreamer.VoltsAveragerWindow = VoltsRollingAverageWindowSize;
			ArcCharacteristicsStreamer.AmpsAveragerWindows = AmpsRollingAverageWindowSize;

            // The streamer must read this many times before IsPrimed holds. Until then, the render
            // handler skips active-mode frames.
            ArcCharacteristicsStreamer.NumberOfReadsToPrime = 5;  // 5 equivalent to what we were doing when ratetest utility was last run.

            ArcCharacteristicsStreamer.Initialize();
        }
        /// <summary>
        /// Distance per millisecond to distance per minute. 10 over 1000 ms gives 600 per minute.
        /// </summary>
        private double CalculateTravelSpeed(double deltaDistance, double deltaTime)
        {
			return deltaDistance / (1.66667E-5 * deltaTime);
        }

        // End of an algo item itself cannot be adequately disregarded, given its averager could be a mess. 
        private void DisregardEndOfWeld(long duration)
        {
            if (AlgorithmItems.Count > 0)
            {
                long workEndTimeStamp = AlgorithmItems[AlgorithmItems.Count - 1].ElapsedTime;
                long disregardWeldTimeStamp = workEndTimeStamp - duration;
                AlgorithmItems.RemoveAll(p => p.ElapsedTime > disregardWeldTimeStamp);
            }
        }

        /// <summary>
        /// Swaps the public and internal copies together, so a later Start() does not undo the
        /// swap.
        /// </summary>
        private void SwapCalibrationPoints()
        {
            Vector3 temp = this.CalibrationPointA;
            Vector3 temp1 = _calibrationPointA;
            this.CalibrationPointA = this.CalibrationPointB;
            _calibrationPointA = _calibrationPointB;
            this.CalibrationPointB = temp;
            _calibrationPointB = temp1;
        }

        private void ResetAllAveragers()
        {
            _screenRotationTimedRollingAverage.Reset();
            _workAngleTimedRollingAverage.Reset();
            _travelAngleTimedRollingAverage.Reset();
            _ctwdTimedRollingAverage.Reset();
            _ctwdTimedRollingAverageStage2.Reset();
            _aimTimedRollingAverage.Reset();
            _aimTimedRollingAverageStage2.Reset();
            _distanceAlongWeldTimedRollingAverage.Reset();
            _distanceAlongWeldTimedRollingDelta.Reset();
            _travelSpeedTimedRollingAverage.Reset();
            _travelSpeedTimedRollingAverageStage2.Reset();
            _upDownTravelSpeedRollingAverage.Reset();            
        }
        #endregion

        #region Event handlers
        /// <summary>
        /// A batch may hold several frames. Each updates _elapsedTimeTotal before Update() runs,
        /// and the debug text is cleared so it holds only the latest frame.
        /// </summary>
        private void _camera_Update(List<MocapFrame> mocapFrameList)
        {
            for (int i = 0; i < mocapFrameList.Count; i++)
            {
                // Total elapsed time
                _elapsedTimeTotal = mocapFrameList[i].NormalizedTimeStamp;

                // Erase the debug string before the next frame so that it doesn't continually
                // append itself.                
                if (IsDebugEnabled)
                {
                    lock (_lock)
                    {
                        SBDynamic.Clear();
                    }
                }
                Update(mocapFrameList[i]);
            }
        }
        /// <summary>
        /// Attaches the render handler, or only detaches it. Where WPF is not installed there is no
        /// render tick to attach to: the handler then runs once after each camera update instead.
        /// </summary>
        private void HookRendering(bool isAttached)
        {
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

        private void _camera_Rendering(List<MocapFrame> mocapFrameList)
        {
            CompositionTarget_Rendering(this, EventArgs.Empty);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void AttachRenderingHandler(bool isAttached)
        {
            CompositionTarget.Rendering -= CompositionTarget_Rendering;
            if (isAttached)
            {
                CompositionTarget.Rendering += CompositionTarget_Rendering;
            }
        }

        /// <summary>
        /// Runs once per WPF render pass, so items are made at display rate, not camera rate.
        /// </summary>
        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (IsActiveMode == true
                && ArcCharacteristicsStreamer.IsStreaming
                && !ArcCharacteristicsStreamer.IsPrimed)
            {
                // Not ready yet, so allow arc to flicker on the monitor. Can for now be 
                // tested simply as a side effect of shortly after cycling the spoof light 
                // switch, or when it's first turned on. We are currently not trying to 
                // avoid this.
                return;
            }

            // Check to see if we need to rebase the elapsed time.
            if (_renormalizeElapsedTime)
            {
                // Rebasing happens here rather than in the setter, so it uses the latest camera
                // time.
                _elapsedTimeStamp = _elapsedTimeTotal;
                _renormalizeElapsedTime = false;
            }

            // If we haven't happened to capture any data because we don't have any tracking, then
            // continue looping until the fram rate times out or we have tracking. 
            if (_elapsedTimePrevious == 0)
            {
                _elapsedTimePrevious = _elapsedTimeTotal;
            }

             //If we are still on the same frame as whatever we got last time, continue looping until
             //we get a new frame or the frame rate times out.
            if (_elapsedTimePrevious == _elapsedTimeTotal)
            {
                return;
            }

            _elapsedTimePrevious = _elapsedTimeTotal;

            AlgorithmItem item = PopulateAlgorithmItem();

            // Volts/amps
            PopulateAlgorithmItemWithVoltsAndAmps(item);

            if (IsDebugEnabled)
            {
                lock (_lock)
                {
                    if (SBDynamic.Length > 0)
                    {                                         
                        if (item != null)
                        {
                            item.DebugInfo = SBDynamic.ToString();
                        }
                    }
                }
            }

            // With no subscriber to Updated, nothing is collected, even in active mode.
            if (Updated != null)
            {
                // Items are kept only in active mode, but subscribers get every item.
                if (_isActiveMode)
                {
                    AlgorithmItems.Add(item);
                }
                this.Updated.Invoke(item);
            }
        }

        private void PopulateAlgorithmItemWithVoltsAndAmps(AlgorithmItem algorithmItem)
        {
            // Volts/amps
            double volts = this.ArcCharacteristicsStreamer.VoltsAverage;
            double amps = this.ArcCharacteristicsStreamer.AmpsAverage;
            algorithmItem.Volts = volts;
            algorithmItem.Amps = amps;
            // Both limits count as within range.
            algorithmItem.VoltsWithinLimits = MathHelper.IsBetweenInclusive<double>(
                                                    volts,
                                                    VoltsLowerLimit,VoltsUpperLimit);
            algorithmItem.AmpsWithinLimits = MathHelper.IsBetweenInclusive<double>(
                                                amps,
                                                AmpsLowerLimit, AmpsUpperLimit);
        }

        /// <summary>
        /// Logs frames per second after 21 frames, then starts counting again.
        /// </summary>
        private void CalculateFrameRate()
        {
            // Simple frame-rate calculation
            if (this._frameCount++ == 0)
            {
                _stopWatch.Start();
            }
            if (_frameCount > 20)
            {
                double fps = (long)_frameCount / _stopWatch.Elapsed.TotalSeconds;
                if (fps > 0)
                {
                    Debug.WriteLine(fps.ToString());
                }
                _frameCount = 0;
                _stopWatch.Reset();
            }
        }
        #endregion
    }
}
