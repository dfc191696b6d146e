using System.Collections.Generic;
using Quadavex.LiveArc.Realtime.RigidBodies;
using log4net.Config;
using log4net;

namespace Quadavex.LiveArc.Realtime.Cameras
{
    /// <summary>
    /// An abstract class to define the state of an object when driven by a camera.  Implements
    /// a Camera State Pattern.  Inspired by: http://www.dofactory.com/Patterns/PatternState.aspx
    /// </summary>
    public abstract class CameraDrivenState<T>
    {
        #region Members
        /// <summary>
        /// Set by RegisterState, so it stays default until the state machine registers this state.
        /// </summary>
        protected T _stateManager;
        protected bool _hasExited = false;
        #endregion
        #region Methods

        /// <summary>
        /// Called when the state is entered.
        /// </summary>
        public abstract void Enter();
        /// <summary>
        /// Called each time the the camera computes a single frame of mocap data.
        /// </summary>
        /// <param name="mocapFrameList"></param>
        public abstract void Update(List<MocapFrame> mocapFrameList);
        /// <summary>
        /// Registers the state machine for the state.
        /// </summary>
        /// <param name="stateManager"></param>
        public void RegisterState(T stateManager)
        {
            // SetState calls this before Enter, so Enter and Update can rely on _stateManager
            // being set.
            _stateManager = stateManager;
        }
        /// <summary>
        /// Called when the this state is exited.
        /// </summary>
        public virtual void Exit()
        {
            // Overrides should call this base method so that _hasExited becomes true.
            _hasExited = true;
        }     
        #endregion
    }
}
