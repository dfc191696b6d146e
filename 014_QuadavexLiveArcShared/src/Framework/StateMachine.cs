namespace Quadavex.LiveArc.Shared.Framework
{
    /// <summary>
    /// Holds the current state of its owner. SetState exits the old state, then registers and
    /// enters the new one; the new state is current before its Enter runs, so Enter may itself set
    /// the next state.
    /// </summary>
    public class StateMachine<T>
    {
        private readonly T _owner;

        protected State<T> CurrentState { get; private set; }

        public StateMachine(T owner)
        {
            _owner = owner;
        }

        public virtual void SetState(State<T> newState)
        {
            if (CurrentState != null)
            {
                CurrentState.Exit();
            }
            newState.RegisterState(_owner);
            CurrentState = newState;
            newState.Enter();
        }
    }
}
