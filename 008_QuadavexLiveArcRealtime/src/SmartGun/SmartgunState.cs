using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Shared.Framework;

namespace Quadavex.LiveArc.Realtime.Smartgun
{
    /// <summary>
    /// A state of the smart gun's LED tracking, driven frame by frame.
    /// </summary>
    public abstract class SmartgunState<T> : State<T>
    {
        public abstract void Update(MocapFrame frame);
    }

    public class SmartgunStateMachine<T> : StateMachine<T>
    {
        public SmartgunStateMachine(T owner) : base(owner)
        {
        }

        public void Update(MocapFrame frame)
        {
            if (CurrentState != null)
            {
                ((SmartgunState<T>)CurrentState).Update(frame);
            }
        }
    }
}
