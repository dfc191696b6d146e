/*
 * Three states that StingerOutlierDetector runs on two angles per update to spot sudden jumps.
 * DetectionDisabledState only feeds the main rolling averages. DetectionEnabledState compares each
 * angle with its average against AngleOutlierThreshold and moves to DetectedOutlierState when
 * either is off by more. DetectedOutlierState gathers off values in the outlier averages until
 * they settle, which re-seeds the main averages, or fall back in range. Update returns true only
 * while the current angles are treated as an outlier; switches into an enabled state re-run Update
 * so the same sample is judged there, while switches to DetectionDisabledState return false.
 */
using Quadavex.LiveArc.Shared;
using Quadavex.LiveArc.Mathematics;
using System;
using Quadavex.LiveArc.Shared.Framework;


namespace Quadavex.LiveArc.Realtime.Utilities.StingerOutlierDetection
{
    public class DetectionDisabledState : StingerOutlierState<StingerOutlierDetector>
    {
        public override void Enter()
        {
            //reset all averages. They will rebuild when we exit this state
            _stateManager.Angle1RollingAverage.Reset();
            // While disabled, Update keeps adding samples, so the main averages refill only from
            // samples seen after this reset.
            _stateManager.Angle2RollingAverage.Reset();
            _stateManager.Angle1OutlierRollingAverage.Reset();
            _stateManager.Angle2OutlierRollingAverage.Reset();
        }

        public override void Exit()
        {
            //nothing to do here
        }

        public override bool Update(double angle1, double angle2)
        {
            if (_stateManager.IsOutlierDetectionEnabled)
            {
                // The same sample then goes through DetectionEnabledState.Update and is compared
                // with the main averages as they stand, however few samples they hold.
                _stateManager.StateMachine.SetState(new DetectionEnabledState());
                return _stateManager.StateMachine.Update(angle1, angle2);
            }
            else
            {
                //update the averages
                _stateManager.Angle1RollingAverage.Add(angle1);
                _stateManager.Angle2RollingAverage.Add(angle2);
                // False means the sample is not treated as an outlier.
                return false;
            }
        }
    }

    public class DetectionEnabledState : StingerOutlierState<StingerOutlierDetector>
    {
        public override void Enter()
        {
            //reset the outlier measuring counters
            _stateManager.Angle1OutlierRollingAverage.Reset();
            _stateManager.Angle2OutlierRollingAverage.Reset();
        }

        public override void Exit()
        {
            //nothing to do here
        }

        public override bool Update(double angle1, double angle2)
        {
            // This check comes first, so turning detection off wins over any outlier test.
            if (!_stateManager.IsOutlierDetectionEnabled)
            {
                _stateManager.StateMachine.SetState(new DetectionDisabledState());
                return false;
            }
            else if (Math.Abs(angle1 - _stateManager.Angle1RollingAverage.Average) > _stateManager.AngleOutlierThreshold ||
                Math.Abs(angle2 - _stateManager.Angle2RollingAverage.Average) > _stateManager.AngleOutlierThreshold)
            {
                // Either angle alone is enough: with threshold 5 and average 30, an angle of 36 is
                // 6 away and switches state.
                _stateManager.StateMachine.SetState(new DetectedOutlierState());
                return _stateManager.StateMachine.Update(angle1, angle2);
            }
            else
            {
                //update the averages
                _stateManager.Angle1RollingAverage.Add(angle1);
                _stateManager.Angle2RollingAverage.Add(angle2);
                return false;
            }
        }
    }

    public class DetectedOutlierState : StingerOutlierState<StingerOutlierDetector>
    {

        public override void Enter()
        {
            //reset the outlier rolling averages. They will rebuild while the outlier persists
            _stateManager.Angle1OutlierRollingAverage.Reset();
            _stateManager.Angle2OutlierRollingAverage.Reset();
        }

        public override void Exit()
        {
            //nothing to do here
        }

        public override  bool Update(double angle1, double angle2)
        {
            if (!_stateManager.IsOutlierDetectionEnabled)
            {
                _stateManager.StateMachine.SetState(new DetectionDisabledState());
                return false;
            }

            // Same test as DetectionEnabledState, still against the main averages, which take no
            // samples while outliers arrive.
            if (Math.Abs(angle1 - _stateManager.Angle1RollingAverage.Average) > _stateManager.AngleOutlierThreshold ||
                Math.Abs(angle2 - _stateManager.Angle2RollingAverage.Average) > _stateManager.AngleOutlierThreshold)
            {
                _stateManager.Angle1OutlierRollingAverage.Add(angle1);
                _stateManager.Angle2OutlierRollingAverage.Add(angle2);

                //determine if we should accept the new angles
                if (_stateManager.Angle1OutlierRollingAverage.IsFilled && _stateManager.Angle2OutlierRollingAverage.IsFilled)
                {
                    // Once both outlier buffers are full, a standard deviation under half the
                    // threshold in both (under 2.5 for a threshold of 5) is taken as a steady new
                    // position. The main averages are re-primed with the outlier means and the
                    // state returns to enabled.
                    if (_stateManager.Angle1OutlierRollingAverage.StandardDeviation < _stateManager.AngleOutlierThreshold * 0.5f &&
                        _stateManager.Angle2OutlierRollingAverage.StandardDeviation < _stateManager.AngleOutlierThreshold * 0.5f)
                    {
                        _stateManager.Angle1RollingAverage.ResetAndPrime(_stateManager.Angle1OutlierRollingAverage.Average);
                        _stateManager.Angle2RollingAverage.ResetAndPrime(_stateManager.Angle2OutlierRollingAverage.Average);
                        _stateManager.StateMachine.SetState(new DetectionEnabledState());
                        // The re-run judges this sample against the re-primed averages.
                        return _stateManager.StateMachine.Update(angle1, angle2);
                    }
                    else
                    {
                        return true;    //still an outlier, suggest using rolling averge values
                    }
                }
                else
                {
                    return true;        //still an outlier, suggest using rolling averge values
                }
            }
            else
            {
                
                // A sample back within range ends the outlier run and is handled by
                // DetectionEnabledState like any in-range sample.
                _stateManager.StateMachine.SetState(new DetectionEnabledState());
                return _stateManager.StateMachine.Update(angle1, angle2);

            }
        }
    }
}
