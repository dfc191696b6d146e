namespace Quadavex.LiveArc.Shared.Framework
{
    /// <summary>
    /// A state of T, the object whose behaviour changes with it. The state machine registers the
    /// owner before entering the state.
    /// </summary>
    public abstract class State<T>
    {
        protected T _stateManager;

        public void RegisterState(T stateManager)
        {
            _stateManager = stateManager;
        }

        public abstract void Enter();

        public abstract void Exit();
    }
}
