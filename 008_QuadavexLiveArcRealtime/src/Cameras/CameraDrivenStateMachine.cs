/*
 * Holds one current state for an owner and forwards each camera frame to it. SetState exits the
 * previous state, registers the owner with the new one and then enters it. StartCamera hooks
 * Camera_Update to the shared Camera.Instance and starts it, and StopCamera detaches it and stops
 * the camera. States receive frames only between StartCamera and StopCamera, and only once
 * SetState has been called.
 */
using System.Collections.Generic;
using System.Windows;
using log4net;
using Quadavex.LiveArc.Realtime.RigidBodies;

namespace Quadavex.LiveArc.Realtime.Cameras
{
    /// <summary>
    /// Contains the logic and rules used to determine when a state needs to be changed.  Implements
    /// the Camera based State Pattern. 
    /// </summary>
    public class CameraDrivenStateMachine<T>
    {
        #region Members

        /// <summary>
        /// The logger is static, so every machine logs its state transitions under the name
        /// StateMachine.
        /// </summary>
        internal static readonly ILog log = LogManager.GetLogger("StateMachine");

        /// <summary>
        /// The owner is handed to each new state through RegisterState, so states can reach back
        /// into it.
        /// </summary>
        private T _owner;
        private CameraDrivenState<T> _currentState;
        #endregion

        #region Methods
        public CameraDrivenStateMachine(T owner)
        {           
            _owner = owner;
        }

        /// <summary>
        /// Sets the state to the new state.
        /// </summary>
        /// <param name="NewState"></param>
        public void SetState(CameraDrivenState<T> NewState)
        {

            if (_currentState != null)
            {
                log.Debug("Exiting state: " + _owner.GetType().Name + "." + _currentState.GetType().Name );
                System.Diagnostics.Debug.WriteLine("Exiting state: " + _owner.GetType().Name + "." + _currentState.GetType().Name );
                // The old state is exited before the new one is registered or entered, so the two
                // never run Enter and Exit out of order.
                _currentState.Exit();    
            }

            //Register the new state with this 
            NewState.RegisterState(_owner);
            _currentState = NewState;

            if (_currentState != null)
            {
                log.Debug("Enter state: " + _owner.GetType().Name + "." + _currentState.GetType().Name);
                System.Diagnostics.Debug.WriteLine("Enter state: " + _owner.GetType().Name + "." + _currentState.GetType().Name);
                _currentState.Enter();
            }           
        }

        public void StartCamera()
        {
            Camera.Instance.Update += new Camera.UpdateHandler(Camera_Update);
            Camera.Instance.Start();
        }

        public void StopCamera()
        {
            // Removing a freshly created delegate still detaches the handler added in StartCamera,
            // because delegates compare equal by target and method.
            Camera.Instance.Update -= new Camera.UpdateHandler(Camera_Update);
            Camera.Instance.Stop();
        }

        public void Camera_Update(List<MocapFrame> mocapFrameList)
        {
            
            // Frames that arrive before any state has been set are dropped.
            if (_currentState != null)
            {
                _currentState.Update(mocapFrameList);
            }

        }

        #endregion
    }
}
