/*
 * Base class for one state of a calibration state machine over an owner of type T. Each button
 * handler does nothing unless a derived state overrides it, and every state must implement Enter
 * and Exit.
 */
namespace Quadavex.LiveArc.DevicesAPI.Utilities
{
    public abstract class ArcCharacteristicsCalibrationState<T>
    {
        /// <summary>
        /// Set by RegisterState, which the state machine calls before Enter.
        /// </summary>
        protected T _stateManager;

        public void RegisterState(T stateManager)
        {
            _stateManager = stateManager;
        }

        public virtual void RecalibrateVoltagePressed()
        {
            
        }

        public virtual void VoltageLowNextPressed()
        {
            
        }

        public virtual void VoltageUpperDonePressed()
        {
            
        }

        public virtual void RecalibrateAmpsPressed()
        {
            
        }

        public virtual void AmpsLowNextPressed()
        {
            
        }

        public virtual void AmpsUpperDonePressed()
        {
            
        }

        public abstract void Enter();

        public abstract void Exit();
    }
}
