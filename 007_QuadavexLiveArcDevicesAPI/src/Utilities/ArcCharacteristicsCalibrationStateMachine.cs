/*
 * Holds the current calibration state for an owner of type T and forwards each button press to it,
 * so the active state decides what the press does. SetState runs the Exit and Enter handoff
 * between states.
 */
namespace Quadavex.LiveArc.DevicesAPI.Utilities
{
    public class ArcCharacteristicsCalibrationStateMachine<T>
    {
        private T _owner;
        private ArcCharacteristicsCalibrationState<T> _currentState;

        public ArcCharacteristicsCalibrationStateMachine(T owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// Exits the old state, hands the owner to the new one, then enters it. A null NewState
        /// leaves no state active.
        /// </summary>
        public void SetState(ArcCharacteristicsCalibrationState<T> NewState)
        {
            if (_currentState != null)
            {
                _currentState.Exit();
            }

            if (NewState != null)
            {
                NewState.RegisterState(_owner);
            }
            _currentState = NewState;

            if (_currentState != null)
            {
                _currentState.Enter();
            }
        }

        /// <summary>
        /// Each forwarder needs a state to have been set first, because _currentState is not
        /// null-checked here.
        /// </summary>
        public void RecalibrateVoltagePressed()
        {
            _currentState.RecalibrateVoltagePressed();
        }

        public void VoltageLowNextPressed()
        {
            _currentState.VoltageLowNextPressed();
        }

        public void VoltageUpperDonePressed()
        {
            _currentState.VoltageUpperDonePressed();
        }

        public void RecalibrateAmpsPressed()
        {
            _currentState.RecalibrateAmpsPressed();
        }

        public void AmpsLowNextPressed()
        {
            _currentState.AmpsLowNextPressed();
        }

        public void AmpsUpperDonePressed()
        {
            _currentState.AmpsUpperDonePressed();
        }
    }
}
