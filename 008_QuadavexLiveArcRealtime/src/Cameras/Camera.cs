/*
 * Drives a three-camera optical tracking system through NPTrackingTools as a process-wide
 * singleton. It initializes the native API, polls it from a MicroTimer, turns each successful
 * update into a MocapFrame of rigid bodies and markers in millimeters, and hands batches of frames
 * to Update subscribers. While streaming, every configuration call (project and trackable files,
 * exposure, IR, trackable settings) is queued as an Action and executed on the timer thread after
 * that tick's frame work; when stopped, the same calls run at once on the caller's thread. Stop
 * drains queued actions, removes subscribers, resets exposure and halts the timer. Public camera
 * numbers 1, 2 and 3 map to native indices 1, 0 and 2.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Text;
using System.Runtime;
using System.Runtime.ExceptionServices;

using System.IO;
using System.Threading;

using MicroLibrary;

using Quadavex.LiveArc.Mathematics;
using Quadavex.LiveArc.Realtime;
using Quadavex.LiveArc.Realtime.RigidBodies;
using Quadavex.LiveArc.Realtime.Utilities;
using Quadavex.LiveArc.Shared;
using Quadavex.LiveArc.Shared.Utilities;
using Quadavex.LiveArc.Shared.Types;
using Quadavex.LiveArc.DataTransferObjects;

namespace Quadavex.LiveArc.Realtime.Cameras
{
    /// <summary>
    /// Only one instance exists, reached through Instance, since the constructor is private. State
    /// is shared between callers and the timer thread: callers enqueue work on _actionQueue and set
    /// the public flags, while the timer thread builds frames, runs the queued actions and raises
    /// Update.
    /// </summary>
    public class Camera
    {
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Camera));

        /// <summary>
        /// Created lazily by the Instance getter on first access.
        /// </summary>
        private static Camera _instance;

        /// <summary>
        /// Configuration work posted while streaming. The timer handler drains it in FIFO order
        /// after each tick's frame work, and Stop discards whatever is left.
        /// </summary>
        private ConcurrentQueue<Action> _actionQueue = new ConcurrentQueue<Action>();        
        /// <summary>
        /// Frames built by the timer handler wait here until Dequeue moves them into
        /// _mocapFrameList. A fresh queue is created in Initialize and on every Start.
        /// </summary>
        private ConcurrentQueue<MocapFrame> _mocapFrameQueue;
        /// <summary>
        /// Each thread has its own copy of this flag. It is set only inside the action queued by
        /// SetProjectSettings, which runs on the timer thread, so the nested call made there takes
        /// the direct path instead of enqueuing itself again without end.
        /// </summary>
        [ThreadStatic]
        private static bool _isRunningQueuedProjectSettings;
        /// <summary>
        /// Fires the polling handler; its interval and lateness values are in microseconds.
        /// </summary>
        private MicroTimer _enqueueTimer;

        /// <summary>
        /// True until Start and again after Stop. Every public wrapper reads it to choose between
        /// queuing its work and running it directly.
        /// </summary>
        private bool _isStopped = true;
        /// <summary>
        /// The same list instance is passed to every Update event. Dequeue clears and refills it,
        /// so a subscriber that keeps the list past the call will see it emptied and refilled by
        /// the next batch.
        /// </summary>
        private List<MocapFrame> _mocapFrameList = new List<MocapFrame>();
        private MocapMarkerSet _mocapMarkerSet;

        /// <summary>
        /// The native API reports positions in meters; multiplying by this gives the millimeters
        /// stored in RigidBody and marker values. DoCreateTrackable and
        /// DoNormalizeTrackableCentroid scale by 0.001 in the other direction.
        /// </summary>
        private float _metersToMillimetersFactor = 1000.0f;

        private long _enqueueRate = 6; //6 ms = ~1.6 ms longer than requested ~166 frames per sec
        /// <summary>
        /// Becomes TriggerTime of _dequeTimeTracker in Start. The tracker is fed normalized camera
        /// timestamps in milliseconds, so this interval is measured in camera time rather than
        /// wall-clock time.
        /// </summary>
        private long _dequeueRate = 30; //30ms = ~0.3ms longer than requested 33.3 ms for ~30 frames per second

        /// <summary>
        /// All timestamps are whole milliseconds. _firstTimeStamp stays 0 until the frame interval
        /// has stabilized, and normalized time is measured from it, so the first accepted frame has
        /// normalized time 0.
        /// </summary>
        private long _normalizedTimeStamp = 0;
        private long _deltaTime = 0;
        private long _timeStamp = 0;
        private long _firstTimeStamp = 0;
        private long _previousTimeStamp = 0;
        /// <summary>
        /// Largest interval in milliseconds accepted before the first timestamp is fixed. Example:
        /// with the previous stamp at 0 and a first frame at 5000 ms, the delta of 5000 exceeds 12
        /// and the frame is skipped; a next frame at 5006 ms gives delta 6 and becomes the zero
        /// point.
        /// </summary>
        private long _deltaTimeIsStabalizedThreshold = 12;
        /// <summary>
        /// Running frame number, incremented before each MocapFrame is built and reset to 0 in
        /// Initialize and Stop, so the first frame after a reset is number 1.
        /// </summary>
        private int _frameCount;

        /// <summary>
        /// Created fresh by Start; it decides when the timer handler calls Dequeue.
        /// </summary>
        private TimeTracker _dequeTimeTracker;
        private StringBuilder _sbLog = new StringBuilder();

        /// <summary>
        /// Subscribers receive the shared _mocapFrameList; see Dequeue for how it is filled.
        /// </summary>
        public delegate void UpdateHandler(List<MocapFrame> mocapFrameList);
        public event UpdateHandler Update;

        /// <summary>
        /// Video type codes passed to TT_SetCameraSettings: _videoTypeForMPEG for a camera flagged
        /// as disabled or off, _videoTypeForTracking otherwise.
        /// </summary>
        private int _videoTypeForTracking = 4;
        private int _videoTypeForMPEG = 6;

        /// <summary>
        /// Threshold sent with every TT_SetCameraSettings call in this class.
        /// </summary>
        private int _threshold = 200;


        //--- Dynamic Exposure settings ---//
        private bool _isLowExposure = false;
        /// <summary>
        /// Ticks spent in the current exposure phase while AlternateExposure is on. Neither this
        /// nor _isLowExposure is reset by Start or Stop, so a new alternation continues from the
        /// old phase and count. Inside the frame-building blocks of the timer handler, a local
        /// named count hides this field.
        /// </summary>
        private int count = 0;

        /// <summary>
        /// When true, the timer handler switches all cameras between the three HighExposureCamera
        /// values and LowExposure, holding each phase for its frame count; the
        /// IsCameraNDisabledWhenAlternatingExposure flags pick each camera's video type at every
        /// switch. Stop sets these flags back to false.
        /// </summary>
        public bool AlternateExposure { get; set; }
        public int HighExposureCamera1 { get; set; }
        public int HighExposureCamera2 { get; set; }
        public int HighExposureCamera3 { get; set; }
        public int LowExposure { get; set; }
        public int LowExposureFrameCountWhenAlternating { get; set; }
        public int HighExposureFrameCountWhenAlternating { get; set; }
        public bool IsCamera1DisabledWhenAlternatingExposure { get; set; }
        public bool IsCamera2DisabledWhenAlternatingExposure { get; set; }
        public bool IsCamera3DisabledWhenAlternatingExposure { get; set; }

        /// <summary>
        /// Creates the singleton on first access with rigid bodies as the only included data and
        /// LowExposure set to 1, then calls Initialize, so the native API is initialized inside
        /// this getter and an API error from Initialize propagates out of it.
        /// </summary>
        public static Camera Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Camera();
                    
                    //NOTE: We will need a separate low exposure setting when we implement dynamic exposure shading with IR
                    _instance.LowExposure = 1;

                    _instance.IncludeRigidBodies = true;
                    _instance.IncludeRigidBodyMarkers = false;
                    _instance.IncludeOtherMarkers = false;
                    _instance.Initialize();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Select what the timer handler copies into each MocapFrame. Rigid-body markers are read
        /// only when IncludeRigidBodies is also true, because that read is nested inside the
        /// rigid-body loop.
        /// </summary>
        public bool IncludeRigidBodies { get; set; }
        public bool IncludeRigidBodyMarkers { get; set; }
        public bool IncludeOtherMarkers { get; set; }


        private Camera()
        {
            _mocapMarkerSet = new MocapMarkerSet();
        }

        /// <summary>
        /// Runs once, from Instance. A nonzero TT_Initialize result throws through
        /// HandleReturnValues. The timer is created and wired to the handler here but not started;
        /// Start does that. Its interval is _enqueueRate times 1000 because MicroTimer counts
        /// microseconds, so 6 becomes 6000.
        /// </summary>
        private void Initialize()
        {
            log.Debug("Initialize Camera");
            HandleReturnValues(NPTrackingTools.TT_Initialize());
            NPTrackingTools.TT_SetFrameIDBasedTiming(false);
            NPTrackingTools.TT_SetSuppressOutOfOrder(false);
            
            _frameCount = 0;
            _mocapFrameQueue = new ConcurrentQueue<MocapFrame>();
            
            _enqueueTimer = new MicroTimer(_enqueueRate * 1000); // 6 ms = ~1.6ms slower than requested ~166 frames per sec
            // Also in microseconds, so 16000 is 16 ms.
            _enqueueTimer.IgnoreEventIfLateBy = 16000;

            _enqueueTimer.MicroTimerElapsed +=
                new MicroTimer.MicroTimerElapsedEventHandler(_enqueueTimer_MicroTimerElapsed);
        }


        /// <summary>
        /// Does nothing if already streaming. Resets the timestamps so the stabilization check in
        /// the timer handler starts over, replaces the frame queue so no stale frames are
        /// delivered, and starts the timer; from then on the wrapper methods queue their work
        /// instead of running it.
        /// </summary>
        public void Start()
        {
            log.Debug("Start Camera Streaming");
            if (_isStopped == false)
            {
                return;
            }
            _isStopped = false;
            _mocapFrameQueue = new ConcurrentQueue<MocapFrame>();

            _normalizedTimeStamp = 0;
            _deltaTime = 0;
            _timeStamp = 0;
            _firstTimeStamp = 0;
            _previousTimeStamp = 0;

            // A fresh tracker for each Start, clocked by normalized camera time rather than the
            // system clock.
            _dequeTimeTracker = new TimeTracker();
            _dequeTimeTracker.TriggerTime = _dequeueRate;

            _enqueueTimer.Start();

            _sbLog.Clear();
            _sbLog.AppendLine("Start");
        }

        /// <summary>
        /// Drains _actionQueue and removes all Update subscribers before checking _isStopped, so
        /// both happen even when already stopped. When streaming, it then clears the
        /// alternating-exposure flags, sets exposure 1 with LEDs off directly on the calling
        /// thread, waits up to 500 ms for the timer and aborts it otherwise, and empties the frame
        /// queue and list.
        /// </summary>
        public void Stop()
        {
            log.Debug("Stop Camera Streaming");
            
            //empty the action queue
            while (!_actionQueue.IsEmpty)
            {
                Action action;
                _actionQueue.TryDequeue(out action);
            }
            
            //remove the update event handler
            Update = null;

            if (_isStopped == true)
            {
                return;
            }

            _isStopped = true;           

            // Cleared first so that any tick still running after this point skips the exposure
            // alternation.
            AlternateExposure = false;
            IsCamera1DisabledWhenAlternatingExposure = false;
            IsCamera2DisabledWhenAlternatingExposure = false;
            IsCamera3DisabledWhenAlternatingExposure = false;

            //reset the exposure
            SetExposureAndLEDs(1, false);

            // StopAndWait returns false if the timer thread has not ended within 500 ms; Abort
            // then forces it to stop.
            if (_enqueueTimer.StopAndWait(500) == false)
            {
                log.Debug("Aborting camera after waiting 500ms.");
                _enqueueTimer.Abort();
            }
            _enqueueTimer.Enabled = false;
            // Runs after the timer has been stopped, so no new frame is enqueued behind the
            // clearing.
            Clear();
            _frameCount = 0;

            _sbLog.AppendLine("Stop");
        }

        /// <summary>
        /// Call this at the end of the program to clean camera memory
        /// </summary>
        public void FinalCleanup()
        {
            // Shuts the native API down. Nothing in this class initializes it again, because
            // Initialize only runs when Instance first creates the singleton.
            NPTrackingTools.TT_Shutdown();
            NPTrackingTools.TT_FinalCleanup();
        }

        /// <summary>
        /// Empties the frame queue and the shared frame list; Stop calls it too. Frames removed
        /// here never reach Update.
        /// </summary>
        public void Clear()
        {
            log.Debug("Clear Camera");
            if (_mocapFrameQueue != null)
            {
                MocapFrame frame = new MocapFrame();
                while(_mocapFrameQueue.Count > 0) 
                {
                    _mocapFrameQueue.TryDequeue(out frame);
                }
            }
            if (_mocapFrameList != null)
                _mocapFrameList.Clear();
        }


        /// <summary>
        /// Same pattern as every wrapper below: while streaming, the Do method is captured in a
        /// closure and runs later on the timer thread in call order, after that tick's frame work;
        /// when stopped it runs now on the caller's thread and API errors throw to the caller.
        /// Errors from queued work are only logged by the timer handler, and queued work is dropped
        /// if Stop runs first.
        /// </summary>
        public void ClearTrackableList()
        {            
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoClearTrackableList(); });  
            }            
            else
            {
                DoClearTrackableList();
            }
        }

        /// <summary>
        /// Loading clears the trackable list before the project is read; see DoLoadProjectFile.
        /// </summary>
        public void LoadProjectFile(string path)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoLoadProjectFile(path); }); 
            }
            else
            {
                DoLoadProjectFile(path);
            }
        }

        /// <summary>
        /// Saving project file stores all of the trackable information,
        /// which is why project files are loaded AFTER trackable files.
        /// </summary>
        /// <param name="path"></param>
        public void SaveProjectFile(string path)
        {
            // While streaming, the save happens on a later tick, so it captures whatever settings
            // were in place when it runs, including any queued changes made before it.
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoSaveProjectFile(path); }); 
            }
            else
            {
                DoSaveProjectFile(path);
            }
        }

        /// <summary>
        /// Load trackable definitions. (file extension *.tra)
        /// </summary>
        /// <param name="trackableDefinition"></param>
        public void LoadTrackablesFile(string trackableDefinition)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoLoadTrackablesFile(trackableDefinition); }); 
            }
            else
            {
                DoLoadTrackablesFile(trackableDefinition);
            }        
        }

        /// <summary>
        /// Save trackable definitions. (file extension *.tra)
        /// </summary>
        /// <param name="trackableDefinition"></param>
        public void SaveTrackablesFile(string trackableDefinition)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoSaveTrackablesFile(trackableDefinition); }); 
            }
            else
            {
                DoSaveTrackablesFile(trackableDefinition);
            }  
        }

        /// <summary>
        /// Add trackable definitions. (file extension *.tra)
        /// </summary>
        /// <param name="trackableDefinition"></param>
        public void AddTrackablesFile(string trackableDefinition)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoAddTrackablesFile(trackableDefinition); }); 
            }
            else
            {
                DoAddTrackablesFile(trackableDefinition);
            }  
        }

        /// <summary>
        /// Applies one exposure to all three cameras. It runs immediately on the calling thread
        /// even while streaming, unlike SetExposureAndLEDsWhileStreaming; the timer handler uses it
        /// for alternating exposure and Stop uses it to reset.
        /// </summary>
        public bool SetExposureAndLEDs(int exposure, bool turnLedsOn, bool isCamera1Disabled=false, bool isCamera2Disabled=false, bool isCamera3Disabled=false)
        {
            return SetExposureAndLEDs(exposure, exposure, exposure, turnLedsOn, isCamera1Disabled, isCamera2Disabled, isCamera3Disabled);
        }


        /// <summary>
        /// LED intensity is 0 or 15 depending on turnLedsOn. AdjustCameraSettings writes all three
        /// cameras and returns false if any write failed. Example: exposure1 of 20 with LEDs on
        /// writes native camera 1 with exposure 20, threshold 200 and intensity 15.
        /// </summary>
        public bool SetExposureAndLEDs(int exposure1, int exposure2, int exposure3, bool turnLedsOn, bool isCamera1Disabled=false, bool isCamera2Disabled=false, bool isCamera3Disabled=false)
        {
            bool result = true;
            int intensity = 0;

            if (turnLedsOn)
            {
                intensity = 15;
            }

            result = AdjustCameraSettings(exposure1, exposure2, exposure3, _threshold, intensity, isCamera1Disabled, isCamera2Disabled, isCamera3Disabled);
            return result;
        }

        /// <summary>
        /// Queues while streaming and runs immediately when stopped, like the other wrappers; the
        /// work is the same as SetExposureAndLEDs, but its bool result is discarded.
        /// </summary>
        public void SetExposureAndLEDsWhileStreaming(int exposureValue, bool turnLedsOn, bool isCamera1Disabled = false, bool isCamera2Disabled = false, bool isCamera3Disabled = false)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoSetExposureAndLEDsWhileStreaming(exposureValue, turnLedsOn, isCamera1Disabled, isCamera2Disabled, isCamera3Disabled); });
            }
            else
            {
                DoSetExposureAndLEDsWhileStreaming(exposureValue, turnLedsOn, isCamera1Disabled, isCamera2Disabled, isCamera3Disabled);
            }
        }

        public void SetExposureAndLEDsWhileStreaming(int exposure1, int exposure2, int exposure3, bool turnLedsOn, bool isCamera1Disabled = false, bool isCamera2Disabled = false, bool isCamera3Disabled = false)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoSetExposureAndLEDsWhileStreaming(exposure1, exposure2, exposure3, turnLedsOn, isCamera1Disabled, isCamera2Disabled, isCamera3Disabled); });
            }
            else
            {
                DoSetExposureAndLEDsWhileStreaming(exposure1, exposure2, exposure3, turnLedsOn, isCamera1Disabled, isCamera2Disabled, isCamera3Disabled);
            }
        }

        /// <summary>
        /// Force camera exposure update
        /// </summary>
        /// <param name="projectPath"></param>
        /// <param name="exposure"></param>
        /// <param name="turnLedsOn"></param>
        /// <param name="isContinuousIR"></param>
        public void SetProjectSettings(string projectPath, int exposure, bool turnLedsOn, bool isContinuousIR)
        {
            // Same exposure for all cameras, no camera off and no forced write.
            SetProjectSettings(projectPath, exposure, exposure, exposure, turnLedsOn, isContinuousIR, false, false, false, false);
        }

        /// <summary>
        /// Force camera exposure update
        /// </summary>
        /// <param name="projectPath"></param>
        /// <param name="exposure1"></param>
        /// <param name="exposure2"></param>
        /// <param name="exposure3"></param>
        /// <param name="turnLedsOn"></param>
        /// <param name="isContinuousIR"></param>
        /// <param name="camera1Off"></param>
        /// <param name="camera2Off"></param>
        /// <param name="camera3Off"></param>
        public void SetProjectSettings(string projectPath, int exposure1, int exposure2, int exposure3, bool turnLedsOn, bool isContinuousIR, bool camera1Off = false, bool camera2Off = false, bool camera3Off = false, bool forceUpdate = false)
        {
            // If streaming is running, the whole update is queued to run on the timer thread, so
            // the load, IR change, exposure writes and save happen in order.
            if (_isStopped == false && _isRunningQueuedProjectSettings == false)
            {
                // The action sets the thread-static flag around the nested call so that, on the
                // timer thread, the call skips this branch and does the work. The finally block
                // clears the flag even if the work throws, and the timer handler then logs the
                // exception.
                _actionQueue.Enqueue(() =>
                {
                    _isRunningQueuedProjectSettings = true;
                    try
                    {
                        SetProjectSettings(projectPath, exposure1, exposure2, exposure3, turnLedsOn, isContinuousIR, camera1Off, camera2Off, camera3Off, forceUpdate);
                    }
                    finally
                    {
                        _isRunningQueuedProjectSettings = false;
                    }
                });
                return;
            }
            // Direct path, reached when stopped or from the queued action: load the project, set
            // continuous IR, write each camera only if its exposure or LED intensity differs from
            // the target or forceUpdate is set, then save the project so the new values are stored
            // in the file.
            log.Debug(LogFormatter.Header3("Set project settings: " + Path.GetFileName(projectPath)));

            int intensity = 0;

            try
            {
                DoLoadProjectFile(projectPath);
                
                //NOTE: threshold probabaly should be set (call without threshold parameter, default will get used)
                DoSetContinuousIR(isContinuousIR);

                if (turnLedsOn)
                {
                    intensity = 15;
                }

                bool result = true;
                // Public camera 1 is native index 1; camera 2 below reads index 0 and camera 3
                // index 2, matching AdjustCameraSettings. Example: current exposure 10 and
                // intensity 15 against a target of 10 with LEDs on leaves camera 1 untouched,
                // while a target of 12 writes it.
                int currentExp = this.GetExposure(1);
                int currentIntensity = this.GetIntensity(1);
                log.DebugFormat("Camera 1: Current Exp is {0} Target Exp is {1}", currentExp.ToString(), exposure1.ToString());

                //exposure adjustment
                if ((currentExp != exposure1 || currentIntensity != intensity) || forceUpdate)
                {
                    // The video type is only written when the camera is updated, so switching a
                    // camera to _videoTypeForMPEG while its exposure and intensity are unchanged
                    // needs forceUpdate.
                    int videoType = (camera1Off) ? _videoTypeForMPEG : _videoTypeForTracking;

                    if (forceUpdate)
                    {
                        log.DebugFormat("Force camera exposure update (force update required to set vid type to MPEG): " + exposure1.ToString());
                    }
                    else
                    {
                        log.DebugFormat("Current exp != Target exp so setting exposure to " + exposure1.ToString());
                    }                    

                    // A false return throws, which skips the remaining cameras and the project
                    // save; the catch below logs and rethrows.
                    result = NPTrackingTools.TT_SetCameraSettings(1, videoType, exposure1, _threshold, intensity);
                    if (result == false)
                    {
                        string msg = "The call to Camera.TT_SetCameraSettings() returned false while trying to update the motive project: " + projectPath.ToString();
                        log.Debug(msg);
                        throw new ApplicationException(msg);
                    }
                }

                currentExp = this.GetExposure(0);
                currentIntensity = this.GetIntensity(0);
                log.DebugFormat("Camera 2: Current Exp is {0} Target Exp is {1}", currentExp.ToString(), exposure2.ToString());
                //exposure adjustment
                if ((currentExp != exposure2 || currentIntensity != intensity) || forceUpdate)
                {
                    int videoType = (camera2Off) ? _videoTypeForMPEG : _videoTypeForTracking;

                    if (forceUpdate)
                    {
                        log.DebugFormat("Force camera exposure update (force update required to set vid type to MPEG): " + exposure2.ToString());
                    }
                    else
                    {
                        log.DebugFormat("Current exp != Target exp so setting exposure to " + exposure2.ToString());
                    }

                    result = NPTrackingTools.TT_SetCameraSettings(0, videoType, exposure2, _threshold, intensity);
                    if (result == false)
                    {
                        string msg = "The call to Camera.TT_SetCameraSettings() returned false while trying to update the motive project: " + projectPath.ToString();
                        log.Debug(msg);
                        throw new ApplicationException(msg);
                    }
                }

                currentExp = this.GetExposure(2);
                currentIntensity = this.GetIntensity(2);
                log.DebugFormat("Camera 3: Current Exp is {0} Target Exp is {1}", currentExp.ToString(), exposure3.ToString());
                //exposure adjustment
                if ((currentExp != exposure3 || currentIntensity != intensity) || forceUpdate)
                {
                    int videoType = (camera3Off) ? _videoTypeForMPEG : _videoTypeForTracking;

                    if (forceUpdate)
                    {
                        log.DebugFormat("Force camera exposure update (force update required to set vid type to MPEG): " + exposure3.ToString());
                    }
                    else
                    {
                        log.DebugFormat("Current exp != Target exp so setting exposure to " + exposure3.ToString());
                    }

                    result = NPTrackingTools.TT_SetCameraSettings(2, videoType, exposure3, _threshold, intensity);
                    if (result == false)
                    {
                        string msg = "The call to Camera.TT_SetCameraSettings() returned false while trying to update the motive project: " + projectPath.ToString();
                        log.Debug(msg);
                        throw new ApplicationException(msg);
                    }
                }

                DoSaveProjectFile(projectPath);
            }
            catch (Exception e)
            {
                // Logs the project path and rethrows to the caller or, for a queued call, to the
                // timer handler's action loop, which logs it.
                log.Debug("There was a problems setting Exposure, led state, and continuousIR state. Project path was: " + projectPath.ToString());
                throw e;
            }
        }

        /// <summary>
        /// Set to true or false to sync to external timecode signal
        /// If you turn on the LEDs but your strobes don't sync, 
        /// you can temporarily turn this on so the cameras strobe their LEDs 
        /// separate from the MTC board 
        /// </summary>
        /// <param name="value"></param>
        public void SetContinuousIR(bool value)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoSetContinuousIR(value); });
            }
            else
            {
                DoSetContinuousIR(value);
            }
        }

        /// <summary>
        /// True only if each of the three cameras, native indices 0 to 2, reports continuous IR on;
        /// a single false makes the result false. Read directly from the API, never queued.
        /// </summary>
        public bool GetContinuousIR()
        {
            bool result = true;
            int cameraCount = 3;
            for (int i = 0; i < cameraCount; i++)
            {
                bool value = NPTrackingTools.TT_ContinuousIR(i);

                if (value == false)
                {
                    result = false;
                }
            }
            return result;
        }

        /// <summary>
        /// Takes native indices: 0 is camera 2, 1 is camera 1 and 2 is camera 3 in
        /// SetProjectSettings' numbering. Reads the API directly on the calling thread, even while
        /// streaming.
        /// </summary>
        public int GetExposure(int cameraIndex)
        {
            int exposure = NPTrackingTools.TT_CameraExposure(cameraIndex);
            return exposure;
        }

        /// <summary>
        /// Returns the camera's LED intensity; SetProjectSettings compares it with 0 or 15.
        /// </summary>
        public int GetIntensity(int cameraIndex)
        {
            int exposure = NPTrackingTools.TT_CameraIntensity(cameraIndex);
            return exposure;
        }


        /// <summary>
        /// Edits one setting of the trackable at trackableIndex, keeping its other settings; see
        /// DoSetMinimumMarkerCount.
        /// </summary>
        public void SetMinimumMarkerCount(int trackableIndex, int minMarkerCount)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoSetMinimumMarkerCount(trackableIndex, minMarkerCount); });
            }
            else
            {
                DoSetMinimumMarkerCount(trackableIndex, minMarkerCount);
            }
        }

        /// <summary>
        /// The integer is divided by 1000 in DoSetMaximumMarkerDeflection before it is sent.
        /// </summary>
        public void SetMaximumMarkerDeflection(int trackableIndex, int maximumMarkerDeflection)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoSetMaximumMarkerDeflection(trackableIndex, maximumMarkerDeflection); });
            }
            else
            {
                DoSetMaximumMarkerDeflection(trackableIndex, maximumMarkerDeflection);
            }
        }

        public void SetUseUntrackedRays(int trackableIndex, bool useUntrackedRays)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoSetUseUntrackedRays(trackableIndex, useUntrackedRays); });
            }
            else
            {
                DoSetUseUntrackedRays(trackableIndex, useUntrackedRays);
            }
        }

        /// <summary>
        /// markers are in world millimeters; DoCreateTrackable recenters and converts them. The
        /// queued closure captures the list reference, so changing the list before the tick runs
        /// changes what is created.
        /// </summary>
        public void CreateTrackable(string name, int id, List<Vector3> markers)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoCreateTrackable(name, id, markers); });
            }
            else
            {
                DoCreateTrackable(name, id, markers);
            }
        }

        /// <summary>
        /// The queued action reads Centroid, Position and MatrixInverse from the passed RigidBody
        /// when it runs, not when this method is called.
        /// </summary>
        public void NormalizeTrackableCentroid(RigidBody rigidBody)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoNormalizeTrackableCentroid(rigidBody); });
            }
            else
            {
                DoNormalizeTrackableCentroid(rigidBody);
            }
        }

        public void EnableRigidBodyTracking(int rigidBodyIndex)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoEnableRigidBodyTracking(rigidBodyIndex); });
            }
            else
            {
                DoEnableRigidBodyTracking(rigidBodyIndex);
            }
        }

        public void DisableRigidBodyTracking(int rigidBodyIndex)
        {
            if (_isStopped == false)
            {
                _actionQueue.Enqueue(() => { DoDisableRigidBodyTracking(rigidBodyIndex); });
            }
            else
            {
                DoDisableRigidBodyTracking(rigidBodyIndex);
            }
        }

        /// <summary>
        /// Direct native read, not queued.
        /// </summary>
        public bool IsRigidBodyEnabled(int rigidBodyIndex)
        {
            return NPTrackingTools.TT_TrackableEnabled(rigidBodyIndex);
        }


        /// <summary>
        /// Dimensions come from native camera index 0 only and are used for every camera's mask in
        /// GetCameraMask. The ref arguments are overwritten with the values the API returns.
        /// </summary>
        public bool GetCameraMaskInfo(ref int blockingMaskWidth, ref int blockingMaskHeight, ref int blockingMaskGrid)
        {            
            bool result = NPTrackingTools.TT_CameraMaskInfo(0, out blockingMaskWidth, out blockingMaskHeight, out blockingMaskGrid);

            return result;                        
        }

        /// <summary>
        /// Allocates a new buffer of width times height bytes; a 40 by 30 mask gives 1200 bytes. If
        /// the info call fails, buffer is left as passed in and false is returned.
        /// </summary>
        public bool GetCameraMask(int cameraIndex, ref byte[] buffer)
        {
            int blockingMaskWidth = 0;
            int blockingMaskHeight = 0;
            int blockingMaskGrid = 0;
            int length = 0;

            bool result = GetCameraMaskInfo(ref blockingMaskWidth, ref blockingMaskHeight, ref blockingMaskGrid);
            if (result)
            {
                length = blockingMaskWidth * blockingMaskHeight;
                buffer = new byte[length];
                for (int i = 0; i < length; i++)
                {
                    buffer[i] = 0;
                }
                result = NPTrackingTools.TT_CameraMask(cameraIndex, buffer, length);                
            }
            return result;
        }

        /// <summary>
        /// Writes buffer.Length bytes, so the buffer should have the size GetCameraMask gives it; a
        /// null buffer throws NullReferenceException before the native call. Runs directly, even
        /// while streaming.
        /// </summary>
        public bool SetCameraMask(int cameraIndex, byte[] buffer)
        {
            log.Debug("Set camera mask. Index=" + cameraIndex.ToString());
            bool result = NPTrackingTools.TT_SetCameraMask(cameraIndex, buffer, buffer.Length);
            return result;            
        }



        
        /// <summary>
        /// Converts an int result code from NPTrackingTools: 0 returns, anything else is turned
        /// into text by TT_GetResultString, logged and thrown as ApplicationException. The
        /// bool-returning camera-settings calls are checked separately.
        /// </summary>
        private void HandleReturnValues(int returnVal)
        {
            if (returnVal == 0)
            {
                return;
            }
            else
            {
                string message = NPTrackingTools.TT_GetResultString(returnVal);
                log.Debug("Camera API Error: " + message);
                throw new ApplicationException("Camera API Error: " + message);
            }
        }

        /// <summary>
        /// Public and not queued; ClearTrackableList is the wrapper that queues it while streaming.
        /// </summary>
        public void DoClearTrackableList()
        {
            log.Debug("Clear camera trackable list.");
            NPTrackingTools.TT_ClearTrackableList();
        }

        /// <summary>
        /// Load project files. (file extension *.ttp)
        /// </summary>
        /// <param name="path"></param>
        private void DoLoadProjectFile(string path)
        {
            log.DebugFormat("Load camera project {0}", Path.GetFileName(path));
            NPTrackingTools.TT_ClearTrackableList();
            // A nonzero load result throws before the 20 ms sleep below.
            HandleReturnValues(NPTrackingTools.TT_LoadProject(path));

            //Camera api has bugs.  PLEASE DO NOT MODIFY THE FOLLOWING
            //The following are required in order for the project file's  
            //modified values to take effect. Calling Continuous IR and 
            //ClearTrackableList AFTER loading a projet does not work.
            //Adding in a short sleep between loading emulates an useleep
            Thread.Sleep(20);
        }


        /// <summary>
        /// Load trackable definitions. (file extension *.tra)
        /// </summary>
        /// <param name="trackableDefinition"></param>
        public void DoLoadTrackablesFile(string trackableDefinition)
        {
            log.DebugFormat("Load camera trackable {0}", Path.GetFileName(trackableDefinition));
            // Public, like DoSaveTrackablesFile and DoCreateTrackable, so calling it directly
            // skips the queue even while streaming.
            HandleReturnValues(NPTrackingTools.TT_LoadTrackables(trackableDefinition));
        }

        /// <summary>
        /// Save project files. (file extension *.ttp)
        /// </summary>
        /// <param name="path"></param>
        private void DoSaveProjectFile(string path)
        {
            log.DebugFormat("Save camera project {0}", Path.GetFileName(path));

            HandleReturnValues(NPTrackingTools.TT_SaveProject(path));

            //Camera api has bugs.  PLEASE DO NOT MODIFY THE FOLLOWING
            //The following are required in order for the project file's  
            //modified values to take effect. Calling Continuous IR and 
            //ClearTrackableList AFTER loading a projet does not work.
            //Adding in a short sleep between loading and saving emulates 
            //and useleep
            Thread.Sleep(20);

        }

        /// <summary>
        /// Save trackable definitions. (file extension *.tra)
        /// </summary>
        /// <param name="trackableDefinition"></param>
        public void DoSaveTrackablesFile(string trackableDefinition)
        {
            log.DebugFormat("Save camera trackable {0}", Path.GetFileName(trackableDefinition));
            HandleReturnValues(NPTrackingTools.TT_SaveTrackables(trackableDefinition));
        }

        /// <summary>
        /// Add trackable definitions. (file extension *.tra)
        /// </summary>
        /// <param name="trackableDefinition"></param>
        private void DoAddTrackablesFile(string trackableDefinition)
        {
            log.DebugFormat("Add camera trackable {0}", Path.GetFileName(trackableDefinition));
            HandleReturnValues(NPTrackingTools.TT_AddTrackables(trackableDefinition));
        }


        /// <summary>
        /// Sets cameras 0 to 2 in turn. An exception from one camera is swallowed so the others are
        /// still set, and the returned bool is false if any threw; callers in this class discard
        /// it.
        /// </summary>
        private bool DoSetContinuousIR(bool value)
        {
            log.Debug("Set continuous IR: " + value.ToString());
            bool result = true;
            int cameraCount = 3;

            for (int i = 0; i < cameraCount; i++)
            {
                try
                {
                    NPTrackingTools.TT_SetContinuousIR(i, value);
                }
                catch (Exception)
                {
                    result = false;
                }
            }
            return result;
        }

        private bool DoSetExposureAndLEDsWhileStreaming(
            int exposure, 
            bool turnLedsOn, 
            bool isCamera1Disabled = false, 
            bool isCamera2Disabled = false, 
            bool isCamera3Disabled = false)
        {
            return DoSetExposureAndLEDsWhileStreaming(exposure, exposure, exposure, turnLedsOn, isCamera1Disabled, isCamera2Disabled, isCamera3Disabled);
        }

        /// <summary>
        /// Same work as SetExposureAndLEDs with the same 0 or 15 intensity rule; this is what the
        /// queued lambdas call.
        /// </summary>
        private bool DoSetExposureAndLEDsWhileStreaming(
            int exposure1, 
            int exposure2, 
            int exposure3, 
            bool turnLedsOn, 
            bool isCamera1Disabled = false, 
            bool isCamera2Disabled = false, 
            bool isCamera3Disabled = false)
        {
            bool result = true;
            int intensity = 0;

            if (turnLedsOn)
            {
                intensity = 15;
            }

            result = AdjustCameraSettings(exposure1, exposure2, exposure3, _threshold, intensity, isCamera1Disabled, isCamera2Disabled, isCamera3Disabled);
            return result;
        }


        private void DoSetMinimumMarkerCount(int trackableIndex, int minMarkerCount)
        {
            log.DebugFormat(
                "Set camera min marker count: index={0}, minMarkerCount={1}", 
                trackableIndex.ToString(), 
                minMarkerCount.ToString());
            
            // Read-modify-write: the current settings are read into the object, one field is
            // changed, and the whole object is written back so the other settings keep their
            // values. Only the write's result goes through HandleReturnValues.
            CTrackableSettings trackableSettings = new CTrackableSettings();
            NPTrackingTools.TT_TrackableSettings(trackableIndex, trackableSettings);

            trackableSettings.MinimumMarkerCount = minMarkerCount;

            HandleReturnValues(NPTrackingTools.TT_SetTrackableSettings(trackableIndex, trackableSettings));
        }

        /// <summary>
        /// Divides in floating point because of the cast: 4 becomes 0.004f, where integer division
        /// would give 0. Uses the same read-modify-write as DoSetMinimumMarkerCount.
        /// </summary>
        private void DoSetMaximumMarkerDeflection(int trackableIndex, int maximumMarkerDeflection)
        {
            log.DebugFormat(
                "Set camera max marker deflection: index={0}, maximumMarkerDeflection={1}",
                trackableIndex.ToString(),
                maximumMarkerDeflection.ToString());

            CTrackableSettings trackableSettings = new CTrackableSettings();
            NPTrackingTools.TT_TrackableSettings(trackableIndex, trackableSettings);

            //The NPTracking tools api treats marker deflection
            //differently than the display labels used be motive
            trackableSettings.MaxMarkerDeflection = ((float)maximumMarkerDeflection / 1000);

            HandleReturnValues(NPTrackingTools.TT_SetTrackableSettings(trackableIndex, trackableSettings));
        }

        /// <summary>
        /// Same read-modify-write, changing only UseUntrackedRays.
        /// </summary>
        private void DoSetUseUntrackedRays(int trackableIndex, bool useUntrackedRays)
        {
            log.DebugFormat(
                "Set camera use untracked rays : index={0}, useUntrackedRays={1}",
                trackableIndex.ToString(),
                useUntrackedRays.ToString());

            CTrackableSettings trackableSettings = new CTrackableSettings();
            NPTrackingTools.TT_TrackableSettings(trackableIndex, trackableSettings);

            trackableSettings.UseUntrackedRays = useUntrackedRays;

            HandleReturnValues(NPTrackingTools.TT_SetTrackableSettings(trackableIndex, trackableSettings));
        }

        /// <summary>
        /// Expresses the markers relative to their centroid, then converts millimeters to meters
        /// and negates X. Example: markers (0,0,0) and (100,0,0) have centroid (50,0,0), giving
        /// offsets (-50,0,0) and (50,0,0) and the array 0.05, 0, 0, -0.05, 0, 0.
        /// </summary>
        public void DoCreateTrackable(string name, int id, List<Vector3> markers)
        {
            List<Vector3> markersRelativeToCenter = new List<Vector3>();
            Vector3 markerCenter = Vector3.GetCentroid(markers);

            foreach (Vector3 markerWS in markers)
            {
                markersRelativeToCenter.Add(Vector3.Subtract(markerWS, markerCenter));
            }

            float[] markerArray = new float[markersRelativeToCenter.Count * 3];

            int index = 0;
            foreach (Vector3 markerRelativeToCenter in markersRelativeToCenter)
            {
                markerArray[index] = -1 * markerRelativeToCenter.X * 0.001f; //Note that we are reversing the X axis here
                markerArray[index + 1] = markerRelativeToCenter.Y * 0.001f;
                markerArray[index + 2] = markerRelativeToCenter.Z * 0.001f;
                index += 3;
            }

            int length = markerArray.Length;

            // length is always a multiple of 3, so the float division and Convert.ToInt32 give the
            // exact marker count; the example above passes 2.
            HandleReturnValues(NPTrackingTools.TT_CreateTrackable(name, id, Convert.ToInt32(length / 3.0f), markerArray));
        }


        /// <summary>
        /// Takes the centroid's offset from the tracked position in world millimeters, scales it to
        /// meters and applies TransformNormal with the body's inverse matrix before asking the API
        /// to move the trackable's pivot by it. Example: centroid (10,0,0) and position (0,0,0)
        /// give (0.01,0,0) before the transform.
        /// </summary>
        private void DoNormalizeTrackableCentroid(RigidBody rigidBody)
        {
            Vector3 centroidWS = rigidBody.Centroid;
            Vector3 positionWS = rigidBody.Position;
            Vector3 pivotOffset = centroidWS - positionWS;
            pivotOffset *= .001f;
            pivotOffset = Vector3.TransformNormal(pivotOffset, rigidBody.MatrixInverse);

            HandleReturnValues(NPTrackingTools.TT_TrackableTranslatePivot(rigidBody.Index, pivotOffset.X, pivotOffset.Y, pivotOffset.Z));       
        }

        /// <summary>
        /// Private; reached through EnableRigidBodyTracking, which queues it while streaming.
        /// </summary>
        private void DoEnableRigidBodyTracking(int rigidBodyIndex)
        {
            NPTrackingTools.TT_SetTrackableEnabled(rigidBodyIndex, true);
        }

        private void DoDisableRigidBodyTracking(int rigidBodyIndex)
        {
            NPTrackingTools.TT_SetTrackableEnabled(rigidBodyIndex, false);
        }

        /// <summary>
        /// Writes native index 0 with exposure2, index 1 with exposure1 and index 2 with exposure3,
        /// matching the public numbering used elsewhere. Each write is tried even if an earlier one
        /// failed, and the result is false if any failed; unlike SetProjectSettings, nothing is
        /// thrown.
        /// </summary>
        private bool AdjustCameraSettings(int exposure1, int exposure2, int exposure3, int threshold, int intensity, bool isCamera1Disabled = false, bool isCamera2Disabled = false, bool isCamera3Disabled = false)
        {
            bool result = true;
            bool isSuccessful = true;

            int videoType = (isCamera2Disabled) ? _videoTypeForMPEG : _videoTypeForTracking;
            isSuccessful = NPTrackingTools.TT_SetCameraSettings(0, videoType, exposure2, threshold, intensity);
            if (isSuccessful == false)
            {
                result = false;
            }

            videoType = (isCamera1Disabled) ? _videoTypeForMPEG : _videoTypeForTracking;
            isSuccessful = NPTrackingTools.TT_SetCameraSettings(1, videoType, exposure1, threshold, intensity);
            if (isSuccessful == false)
            {
                result = false;
            }   

            videoType = (isCamera3Disabled) ? _videoTypeForMPEG : _videoTypeForTracking;
            isSuccessful = NPTrackingTools.TT_SetCameraSettings(2, videoType, exposure3, threshold, intensity);
            if (isSuccessful == false)
            {
                result = false;
            }
                     
            return result;
        }
        

        /// <summary>
        /// HandleProcessCorruptedStateExceptions lets the catch below also receive corrupted-state
        /// exceptions, such as access violations raised in native code, which .NET Framework
        /// otherwise does not deliver to managed catch blocks. Each tick runs on the MicroTimer
        /// thread: update the API, build and batch a frame if the update succeeds and someone
        /// listens, then run queued actions.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        void _enqueueTimer_MicroTimerElapsed(object sender, MicroTimerEventArgs timerEventArgs)
        {
            // A tick that starts after Stop has set the flag does nothing.
            if (_isStopped)
                return;

            int result=0;

            try
            {
                // Only a 0 result builds a frame; with any other code the tick skips to the queued
                // actions below.
                result = NPTrackingTools.TT_Update();
                if (result == 0)
                {
                    /*
                     * Normal update
                     */
                    //--- Dynamic Exposure ---//
                    // set high exposure if alternating exposure and at z clip
                    if (AlternateExposure)
                    {
                        // A phase lasts its frame count in ticks. Example with
                        // LowExposureFrameCountWhenAlternating of 3: count goes 0, 1, 2 across
                        // three low ticks, and on the third 2 >= 2 switches to high and resets
                        // count. A frame count of 0 or 1 switches on the very next tick.
                        if ((_isLowExposure) && (count >= (LowExposureFrameCountWhenAlternating - 1)))
                        {
                            // Called directly rather than queued because this code already runs on
                            // the timer thread, so the write happens within this tick.
                            this.SetExposureAndLEDs(HighExposureCamera1, HighExposureCamera2, HighExposureCamera3, true, IsCamera1DisabledWhenAlternatingExposure, IsCamera2DisabledWhenAlternatingExposure, IsCamera3DisabledWhenAlternatingExposure);
                            _isLowExposure = false;
                            count = 0;
                        }
                        else if ((!_isLowExposure) && (count >= (HighExposureFrameCountWhenAlternating - 1)))
                        {
                            // The low phase uses the single LowExposure value for all three
                            // cameras.
                            this.SetExposureAndLEDs(LowExposure, true, IsCamera1DisabledWhenAlternatingExposure, IsCamera2DisabledWhenAlternatingExposure, IsCamera3DisabledWhenAlternatingExposure);
                            _isLowExposure = true;
                            count = 0;
                        }
                        else
                        {
                            count++;
                        }
                    }

                    _previousTimeStamp = _timeStamp;
                    // The frame timestamp is multiplied by 1000 and rounded to an int; a value of
                    // 12.3456 becomes 12346.
                    _timeStamp = Convert.ToInt32((NPTrackingTools.TT_FrameTimeStamp()) * 1000);
                    _deltaTime = _timeStamp - _previousTimeStamp;

                    // Until the first timestamp is fixed, frames are dropped while the interval is
                    // 0 or larger than the threshold. This return also skips the action queue for
                    // the tick, so queued work waits until timestamps stabilize.
                    if (_firstTimeStamp == 0 && (_deltaTime == 0 || _deltaTime > _deltaTimeIsStabalizedThreshold))
                        return;

                    if (_firstTimeStamp == 0)
                    {
                        _firstTimeStamp = _timeStamp;
                    }
                    
                    // Normalized time starts at 0 on the first accepted frame and is the clock fed
                    // to _dequeTimeTracker.
                    _normalizedTimeStamp = _timeStamp - _firstTimeStamp;

                    //---- Dequeue stuff that we don't want covered by timers ---//
                    if(Update != null)
                    {
                        // Frames are only built while someone is subscribed; with no subscriber
                        // the else branch empties the queue and _frameCount does not advance.
                        _dequeTimeTracker.Update(_normalizedTimeStamp);
                        /*
                         *  Save Frame Data
                         */
                        {
                            _frameCount++;
                            // Each frame records which include flags were set when it was built,
                            // along with raw, normalized and delta times in milliseconds.
                            MocapFrame mocapFrame = new MocapFrame(_frameCount);

                            mocapFrame.IncludesRigidBodies = IncludeRigidBodies;
                            mocapFrame.IncludesRigidBodyMarkers = IncludeRigidBodyMarkers;
                            mocapFrame.IncludesOtherMarkers = IncludeOtherMarkers;

                            mocapFrame.TimeStamp = _timeStamp;
                            mocapFrame.NormalizedTimeStamp = _normalizedTimeStamp;
                            mocapFrame.DeltaTime = _deltaTime;

                            if (IncludeRigidBodies)
                            {
                                // This count is a local that hides the exposure count field.
                                int count = NPTrackingTools.TT_TrackableCount();
                                for (int i = 0; i < count; i++)
                                {
                                    float x = 0.0f, y = 0.0f, z = 0.0f;
                                    float qx = 0.0f, qy = 0.0f, qz = 0.0f, qw = 0.0f;
                                    float yaw = 0.0f, pitch = 0.0f, roll = 0.0f;

                                    // A failure reading one location is logged and swallowed; the
                                    // body is still added with whatever values the call left,
                                    // starting from zeros.
                                    try
                                    {
                                        NPTrackingTools.TT_TrackableLocation(i, ref x, ref y, ref z, ref qx, ref qy, ref qz, ref qw, ref yaw, ref pitch, ref roll);
                                    }
                                    catch (Exception)
                                    {
                                        log.Debug("Unexpected external error when calling: NPTrackingTools.TT_TrackableLocation");                                        
                                        //ignore
                                    }

                                    // Position is converted from meters to millimeters; the angles
                                    // and quaternion are copied unchanged.
                                    RigidBody rigidBody = new RigidBody
                                    {
                                        Index = i,
                                        Name = NPTrackingTools.TT_TrackableName(i),
                                        Id = NPTrackingTools.TT_TrackableUserData(i),
                                        Tracked = NPTrackingTools.TT_IsTrackableTracked(i),
                                        // assign raw
                                        x = x * _metersToMillimetersFactor,
                                        y = y * _metersToMillimetersFactor,
                                        z = z * _metersToMillimetersFactor,
                                        Yaw = yaw,
                                        Pitch = pitch,
                                        Roll = roll,
                                        qw = qw,
                                        qx = qx,
                                        qy = qy,
                                        qz = qz
                                    };

                                    if (IncludeRigidBodyMarkers)
                                    {
                                        // Per-body marker positions, also converted to millimeters
                                        // and appended to the body's Markers.
                                        int markerCount = NPTrackingTools.TT_TrackableMarkerCount(i);        
                                        float xPos = 0.0f;
                                        float yPos = 0.0f;
                                        float zPos = 0.0f;

                                        for (int j = 0; j < markerCount; j++)
                                        {
                                            NPTrackingTools.TT_TrackableMarker(i, j, ref xPos, ref yPos, ref zPos);
                                            rigidBody.Markers.Add(new Vector3(xPos * _metersToMillimetersFactor, yPos * _metersToMillimetersFactor, zPos * _metersToMillimetersFactor));
                                        }
                                    }
                                    mocapFrame.RigidBodyList.Add(rigidBody);
                                }
                                
                            }

                            if(IncludeOtherMarkers)
                            {                                
                                // All frame markers, independent of rigid bodies, converted to
                                // millimeters.
                                int count = NPTrackingTools.TT_FrameMarkerCount();
                                for (int i = 0; i < count; i++)
                                {
                                    Vector3 vector3 = new Vector3(
                                            NPTrackingTools.TT_FrameMarkerX(i) * _metersToMillimetersFactor,
                                            NPTrackingTools.TT_FrameMarkerY(i) * _metersToMillimetersFactor,
                                            NPTrackingTools.TT_FrameMarkerZ(i) * _metersToMillimetersFactor);

                                    mocapFrame.MarkerList.Add(vector3);
                                }
                            }
                        
                            _mocapFrameQueue.Enqueue(mocapFrame);                        
                        }
                       
                        // Frames accumulate in the queue across ticks and are handed out together
                        // when the tracker reports TimeHasElapsed; the tracker is reset before
                        // Dequeue runs.
                        if (_dequeTimeTracker.TimeHasElapsed)
                        {
                            _dequeTimeTracker.ResetToPreviousTime();
                            Dequeue();
                        }
                    }
                    else
                    {
                        //clear the queue to avoid memory problems
                        while (_mocapFrameQueue.Count > 0) 
                        { 
                            MocapFrame mocapFrame;
                            _mocapFrameQueue.TryDequeue(out mocapFrame);
                        }
                    }
                }

                // Runs queued actions in FIFO order after the frame work, stopping early once Stop
                // sets _isStopped; Stop then discards what is left. Each action's exception is
                // logged and swallowed so later actions and frames go on.
                while (_actionQueue.IsEmpty == false && _isStopped == false)
                {
                    Action action;
                    bool isSuccessful = _actionQueue.TryDequeue(out action);
                    if (isSuccessful)
                    {
                        try
                        {
                            action.Invoke();
                        }
                        catch (Exception actionException)
                        {
                            log.Debug("Queued camera action failed: " + actionException.Message);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any other exception in the tick, including one from TT_Update, frame building or
                // an Update subscriber called by Dequeue, is fatal: the message and stack traces,
                // with the inner exception's, are logged and then shown before the process exits.
                StringBuilder sb = new StringBuilder();
                sb.AppendLine();
                sb.AppendLine("Exception:");
                sb.AppendLine("-----------");
                sb.AppendLine(ex.Message);
                sb.AppendLine();
                sb.AppendLine("Exception StackTrace:");
                sb.AppendLine("----------------------");
                sb.AppendLine(ex.StackTrace);

                if (ex.InnerException != null)
                {
                    sb.AppendLine();
                    sb.AppendLine();
                    sb.AppendLine("InnerException:");
                    sb.AppendLine("----------------");
                    sb.AppendLine(ex.InnerException.Message);
                    sb.AppendLine();
                    sb.AppendLine("Exception StackTrace:");
                    sb.AppendLine("----------------------");
                    sb.AppendLine(ex.InnerException.StackTrace);
                }

                sb.AppendLine();
                sb.AppendLine();
                sb.AppendLine("This exception has been logged.");
                sb.AppendLine("Sorry for the inconvenience. Live Arc will be shutdown");

                log.Debug(sb.ToString());

                ShowErrorAndExit(sb.ToString());
            }
        }

        /// <summary>
        /// Kept out of the timer handler, so that the handler also runs where WPF is not installed.
        /// </summary>
        private static void ShowErrorAndExit(string message)
        {
            // Blocks the timer thread until the box is dismissed; Environment.Exit then ends the
            // whole process with exit code 0.
            System.Windows.MessageBox.Show(message, "Unexpected System Error");
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Runs on the timer thread. Moves every queued frame, in arrival order, into the reused
        /// _mocapFrameList and raises Update with it only if at least one frame was moved.
        /// Subscribers run synchronously on this thread, and an exception from one reaches the
        /// timer handler's fatal catch.
        /// </summary>
        private void Dequeue()
        {
            if (Update != null)
            {
                _mocapFrameList.Clear();

                /*
                 *  Dequeue all of the saved mocap frames
                 */
                MocapFrame mocapFrame;
                while (_mocapFrameQueue.TryDequeue(out mocapFrame))
                {
                    _mocapFrameList.Add(mocapFrame);
                }

                if (_mocapFrameList.Count > 0)
                {
                    /*
                    *  Trigger the Update event with all of the dequeued frames
                    */
                    if (Update != null)
                    {
                        // Update is checked again right before the call because Stop can set it to
                        // null from another thread.
                        Update(_mocapFrameList);
                    }
                }
            }



        }

    }
}
