namespace Quadavex.LiveArc.Realtime.Stick.Algorithms.SmartStingerStates
{
    using Quadavex.LiveArc.Realtime.Cameras;
    using Quadavex.LiveArc.Realtime.Stick.SmartStinger;
    using Quadavex.LiveArc.Realtime.Utilities;
    using System;
    using Quadavex.LiveArc.Mathematics;
    using Quadavex.LiveArc.Shared;

    /// <summary>
    ///     State indicating Side C LED set is active
    /// </summary>
    public class SideCLEDOnState : SmartStingerState<StickAlgorithmCoordinator>
    {
        /// <summary>
        ///     Instance logger
        /// </summary>
        internal static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(SideCLEDOnState));

        /// <summary>
        ///     Records the previous mode
        /// </summary>
        private bool _previousActiveMode = false;

        /// <summary>
        ///     Reference to TimeTracker object
        /// </summary>
        private TimeTracker _lossTrackingTimeTracker;

        /// <summary>
        ///     Enters this instance.
        /// </summary>
        public override void Enter()
        {
            // The recording mode is captured on entry, so the first mode change seen during lost
            // tracking re-enables side C tracking.
            this._previousActiveMode = _stateManager.IsRecording;
            this._lossTrackingTimeTracker = new TimeTracker
            {
                TriggerTime = _stateManager.AmountOfTimeAfterLossTrackingBeforeTryingOtherSide
            };

            log.Debug("SWITCHED TO LED SET: C");
            _stateManager.CurrentSideDebug = "C";
        }

        /// <summary>
        ///     Exits this instance.
        /// </summary>
        public override void Exit()
        {
            // The debug strings are cleared only when debug is enabled, because only then does
            // UpdateDebugInformation write them.
            if (_stateManager.IsDebugEnabled)
            {
                // Resetting debug values
                _stateManager.CurrentSideDebug = "-";
                _stateManager.SideAAngleDeug = "-";
                _stateManager.SideBAngleDebug = "-";
                _stateManager.SideCAngleDebug = "-";
                _stateManager.SideDAngleDebug = "-";
            }
        }

        /// <summary>
        ///     Updates the specified frame.
        /// </summary>
        /// <param name="frame">The frame.</param>
        public override void Update(MocapFrame frame)
        {
            // Updating state debug string - if neccessary
            _stateManager.SmartStingerStateDebug = this.GetType().Name;

            // Find this frame's smartgun RigidBody
            int bodyIndex = _stateManager.GetSideRigidBodyIndex(SmartStingerSide.LEDSideC);
            // A body index outside the frame's rigid body list gives null, and nothing else is
            // processed for that frame.
            _stateManager.SmartStingerRigidBody = frame.RigidBodyList.Count > bodyIndex ? frame.RigidBodyList[bodyIndex] : null;

            if (_stateManager.SmartStingerRigidBody == null)
            {
                // The message names TopLEDOnState even though this is the side C state.
                log.Debug("TopLEDOnState.Update(): Smartgun rigid body not found in frame.RigidBodyList.");
            }
            else if (this.IsTrackingLost())
            {
                // The order of these checks matters. Tracking loss is checked before the clamp
                // flag, so a lost body always goes through the loss timer even while the clamp is
                // tracked.
                this.HandleLostTracking(frame);
            }
            else if (!_stateManager.IsTrackingClamp)
            {
                this.HandleTrackingNormally(frame);
            }
            else
            {
                // The "TB" suffix marks angles shown while the clamp is being tracked. The angles
                // themselves are not recomputed on this path, so they keep their last values.
                this.UpdateDebugInformation("TB");
                _stateManager.HandleSmartgunLostTracking(true);
            }
        }

        /// <summary>
        /// Determines whether tracking is lost by checking the {SmartStingerStateManager}'s
        /// {SmartStingerRigidBody} for the {Tracked} state.
        /// Return true if the state of the smart stinger rigid body is lost.
        /// </summary>
        /// <returns>bool</returns>
        private bool IsTrackingLost()
        {
            return !_stateManager.SmartStingerRigidBody.Tracked;
        }

        /// <summary>
        /// All four angles use the side C calibration vectors and centroids, so they are measured
        /// from the current side's frame.
        /// </summary>
        private void UpdateAngles()
        {
            // Calculate each LED set angle
            SmartStingerState<StickAlgorithmCoordinator>.SideAAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideCCalibration.SideALEDVector,
                _stateManager.SmartStingerCalibration.SideCCalibration.SideACentroid,
                _stateManager.SmartStingerRigidBody);

            SmartStingerState<StickAlgorithmCoordinator>.SideBAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideCCalibration.SideBLEDVector,
                _stateManager.SmartStingerCalibration.SideCCalibration.SideBCentroid,
                _stateManager.SmartStingerRigidBody);

            SmartStingerState<StickAlgorithmCoordinator>.SideCAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideCCalibration.SideCLEDVector,
                _stateManager.SmartStingerCalibration.SideCCalibration.SideCCentroid,
                _stateManager.SmartStingerRigidBody);

            SmartStingerState<StickAlgorithmCoordinator>.SideDAngle = _stateManager.CalculateQualityAngle(_stateManager.SmartStingerCalibration.SideCCalibration.SideDLEDVector,
                _stateManager.SmartStingerCalibration.SideCCalibration.SideDCentroid,
                _stateManager.SmartStingerRigidBody);
        }

        /// <summary>
        /// The suffix tags why the angles were shown: "NS" for no signal, "*" for an outlier, "TB"
        /// for the clamp, and empty for normal tracking. Angles are formatted with two decimals.
        /// </summary>
        private void UpdateDebugInformation(string suffix)
        {
            // Check if user wants debug information
            if (_stateManager.IsDebugEnabled)
            {
                // Updating stinger angle debug string for UI
                _stateManager.SideAAngleDeug = SmartStingerState<StickAlgorithmCoordinator>.SideAAngle.ToString("f2") + suffix;
                _stateManager.SideBAngleDebug = SmartStingerState<StickAlgorithmCoordinator>.SideBAngle.ToString("f2") + suffix;
                _stateManager.SideCAngleDebug = SmartStingerState<StickAlgorithmCoordinator>.SideCAngle.ToString("f2") + suffix;
                _stateManager.SideDAngleDebug = SmartStingerState<StickAlgorithmCoordinator>.SideDAngle.ToString("f2") + suffix;

                _stateManager.AveAngleA = _stateManager.StingerOutlierDetector.AverageAngle1Value.ToString("f2");
                _stateManager.AveAngleB = _stateManager.StingerOutlierDetector.AverageAngle2Value.ToString("f2");
                _stateManager.StingerAngle1OutlierCount = _stateManager.StingerOutlierDetector.Angle1OutlierCountDebug;
                _stateManager.StingerAngle1OutlierAverage = _stateManager.StingerOutlierDetector.Angle1OutlierAverageDebug;
                _stateManager.StingerAngle1OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle1OutlierStandardDeviationDebug;
                _stateManager.StingerAngle2OutlierCount = _stateManager.StingerOutlierDetector.Angle2OutlierCountDebug;
                _stateManager.StingerAngle2OutlierAverage = _stateManager.StingerOutlierDetector.Angle2OutlierAverageDebug;
                _stateManager.StingerAngle2OutlierStandardDeviation = _stateManager.StingerOutlierDetector.Angle2OutlierStandardDeviationDebug;
            }
        }

        /// <summary>
        /// Determines whether the current side's angle is an outlier by passing in each angle to the {StingerOutlierDetector}.
        /// Return true if the angle is an outlier or false otherwise.
        /// </summary>
        /// <returns>bool</returns>
        private bool IsStingerAngleOutlier()
        {
            // Only the A and B angles go to the outlier detector, as its angle-1 and angle-2
            // inputs. The C and D angles are not checked here.
            if (_stateManager.StingerOutlierDetector.Update(SmartStingerState<StickAlgorithmCoordinator>.SideAAngle, SmartStingerState<StickAlgorithmCoordinator>.SideBAngle))
            {
                _stateManager.IsStingerOutlier = true;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether the current side's angle exceeds any other side's angle
        /// by more than the hysteresis factor.
        /// Return true if so, false otherwise.
        /// </summary>
        /// <returns>bool</returns>
        private bool DataBecameInvalid()
        {
            // Side C is given up only when its angle beats another side's by more than
            // AngleHysteresisFactor. With a factor of 5, C at 30 and A at 26 stays on C, while A
            // at 24 forces a switch. This margin stops the torch from flickering between sides
            // whose angles are nearly equal.
            return SmartStingerState<StickAlgorithmCoordinator>.SideCAngle > SmartStingerState<StickAlgorithmCoordinator>.SideAAngle + _stateManager.AngleHysteresisFactor ||
                          SmartStingerState<StickAlgorithmCoordinator>.SideCAngle > SmartStingerState<StickAlgorithmCoordinator>.SideBAngle + _stateManager.AngleHysteresisFactor ||
                          SmartStingerState<StickAlgorithmCoordinator>.SideCAngle > SmartStingerState<StickAlgorithmCoordinator>.SideDAngle + _stateManager.AngleHysteresisFactor;
        }

        /// <summary>
        /// Compares the angles of the other sides and transitions to the side with the smallest angle.
        /// </summary>
        private void TransitionToWorstQualitySide()
        {
            // Despite the name, this picks the side with the smallest angle among A, B and D. When
            // neither A nor B is strictly smaller than both others, for example on ties, it falls
            // through to side D.
            if (SmartStingerState<StickAlgorithmCoordinator>.SideAAngle < SmartStingerState<StickAlgorithmCoordinator>.SideBAngle &&
                            SmartStingerState<StickAlgorithmCoordinator>.SideAAngle < SmartStingerState<StickAlgorithmCoordinator>.SideDAngle)
            {
                _stateManager.StateMachine.SetState(new TransitionToSideALEDOnState());
            }
            else if (SmartStingerState<StickAlgorithmCoordinator>.SideBAngle < SmartStingerState<StickAlgorithmCoordinator>.SideAAngle &&
                     SmartStingerState<StickAlgorithmCoordinator>.SideBAngle < SmartStingerState<StickAlgorithmCoordinator>.SideDAngle)
            {
                _stateManager.StateMachine.SetState(new TransitionToSideBLEDOnState());
            }
            else
            {
                _stateManager.StateMachine.SetState(new TransitionToSideDLEDOnState());
            }
        }

        /// <summary>
        /// Updates the {SmartStingerStateManager}'s contact tip position, stick axis vector and side vector.
        /// </summary>
        private void GetContactTipPositionAndStickAxis()
        {
            // Get this side's position in world space
            Vector3 stickOrigin = _stateManager.GetStickOrigin(_stateManager.SmartStingerCalibration.SideCCalibration, _stateManager.StickSlotOrientation);
            Vector3 stickOriginInCameraSpace = Vector3.Transform(stickOrigin, _stateManager.SmartStingerRigidBody.Matrix);

            // Also, record it for the transformation of everything else
            _stateManager._contactTipPositionInCameraSpace = stickOriginInCameraSpace;

            // Detect the nearest slot position, which will dictate the direction we draw the line for axis for this side
            int solAxis0IndexSide1 = 0;
            int solAxis0IndexSide2 = 0;

            // Slot orientation 1 selects candidate axes 1 and 4. Any other value selects 2 and 3.
            // Only one of each pair is kept, chosen further down.
            if (_stateManager.StickSlotOrientation == 1)
            {
                solAxis0IndexSide1 = 1;
                solAxis0IndexSide2 = 4;
            }
            else
            {
                solAxis0IndexSide1 = 2;
                solAxis0IndexSide2 = 3;
            }

            Vector3 SOL_AXIS0_SIDE1 = _stateManager.GetStickAxis(_stateManager.SmartStingerCalibration.SideCCalibration, solAxis0IndexSide1);
            Vector3 SOL_AXIS0_SIDE2 = _stateManager.GetStickAxis(_stateManager.SmartStingerCalibration.SideCCalibration, solAxis0IndexSide2);

            // TransformNormal applies only the rotation part of the rigid body matrix, so the axes
            // are directions and are normalized afterwards.
            SOL_AXIS0_SIDE1 = Vector3.TransformNormal(SOL_AXIS0_SIDE1, _stateManager.SmartStingerRigidBody.Matrix);
            SOL_AXIS0_SIDE2 = Vector3.TransformNormal(SOL_AXIS0_SIDE2, _stateManager.SmartStingerRigidBody.Matrix);

            SOL_AXIS0_SIDE1 = Vector3.Normalize(SOL_AXIS0_SIDE1);
            SOL_AXIS0_SIDE2 = Vector3.Normalize(SOL_AXIS0_SIDE2);

            // Draw stick line at decided LED side and slot
            Vector3 tmpA = stickOriginInCameraSpace + 335f * SOL_AXIS0_SIDE1;
            Vector3 tmpB = stickOriginInCameraSpace + 335f * SOL_AXIS0_SIDE2;

            Vector3 semiCenter = Vector3.MidPoint(_stateManager._calibrationPointA, _stateManager._calibrationPointB);

            float length1 = Vector3.Distance(tmpA, semiCenter);
            float length2 = Vector3.Distance(tmpB, semiCenter);

            // Set vector and slot index
            if (length1 < length2)
            {
                _stateManager._stickAxisInCameraSpaceVector = SOL_AXIS0_SIDE1;
                // The slot index matches the axis index that was kept, so it stays consistent with
                // solAxis0IndexSide1/Side2.
                _stateManager.StickSlotIndex = _stateManager.StickSlotOrientation == 1 ? 1 : 2;
            }
            else
            {
                _stateManager._stickAxisInCameraSpaceVector = SOL_AXIS0_SIDE2;
                _stateManager.StickSlotIndex = _stateManager.StickSlotOrientation == 1 ? 4 : 3;
            }

            // Transform, and store data for other calculations
            _stateManager._sideVector = Vector3.TransformNormal(_stateManager.SmartStingerCalibration.SideCCalibration.SideCLEDVector, _stateManager.SmartStingerRigidBody.Matrix);
        }

        /// <summary>
        ///     Handles the lost tracking.
        /// </summary>
        /// <param name="frame">The frame.</param>
        private void HandleLostTracking(MocapFrame frame)
        {
            // The timer advances on the frame's normalized timestamp, not on wall-clock time.
            this._lossTrackingTimeTracker.Update(frame.NormalizedTimeStamp);
            _stateManager.HandleSmartgunLostTracking(true);

            _stateManager.PopulateSecondStageAveragers(frame);

            // The recording mode differs from the one last seen, so the camera tracking is set
            // again: only the side C rigid body is enabled. The new mode is then stored, so this
            // runs once for each change.
            if (this._previousActiveMode != _stateManager.IsRecording)
            {
                Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.LEDSideA));
                Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.LEDSideB));
                Camera.Instance.EnableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.LEDSideC));
                Camera.Instance.DisableRigidBodyTracking(_stateManager.GetSideRigidBodyIndex(SmartStingerSide.LEDSideD));
                this._previousActiveMode = _stateManager.IsRecording;
            }

            this.UpdateDebugInformation("NS");

            // After AmountOfTimeAfterLossTrackingBeforeTryingOtherSide has passed without
            // tracking, the other sides' angles are cleared and the side search starts again.
            if (this._lossTrackingTimeTracker.TimeHasElapsed)
            {
                SmartStingerState<StickAlgorithmCoordinator>.ResetSidesABD();
                _stateManager.StateMachine.SetState(new FindNextBestSideState());
            }
        }

        /// <summary>
        /// Handle the side when active and tracking normally.
        /// The side stays in this if conditions are met. Updates the {SmartStingerStateManager} till no longer valid.
        /// </summary>
        /// <param name="frame">The frame.</param>
        private void HandleTrackingNormally(MocapFrame frame)
        {
            // Any tracked frame restarts the loss timer, so only an unbroken run of lost frames
            // can reach the trigger time.
            this._lossTrackingTimeTracker.Reset();

            this.UpdateAngles();

            // An outlier frame is dropped before the side comparison, so a single bad pose cannot
            // trigger a side switch. HandleSmartgunLostTracking is passed false on this path,
            // while the lost-tracking and clamp paths pass true.
            if (this.IsStingerAngleOutlier())
            {
                this.UpdateDebugInformation("*");
                _stateManager.HandleSmartgunLostTracking(false);
                return;
            }

            this.UpdateDebugInformation(string.Empty);

            if (this.DataBecameInvalid())
            {
                _stateManager.HandleSmartgunLostTracking(false);
                // The averagers are still fed before the state change, so the averaging goes on
                // across the switch.
                _stateManager.PopulateSecondStageAveragers(frame);
                this.TransitionToWorstQualitySide();
                return;
            }

            // The contact tip and axis are computed only once the side has been kept. This avoids
            // computing them from a side that is about to be abandoned.
            this.GetContactTipPositionAndStickAxis();

            // The stinger data is checked after the tip and axis are updated, so that check can
            // see the new values. When it disregards the data, the technique values are not
            // updated and the frame counts as lost.
            if (!_stateManager.DisregardStingerData())
            {
                // Applying WeldSeam Tecnheque RULES ***************************************
                _stateManager.CalculateWeldTechniqueParameters(frame);
                _stateManager.PopulateSecondStageAveragers(frame);
                // *************************************************************************
            }
            else
            {
                _stateManager.HandleSmartgunLostTracking(true);
            }
        }
    }
}
