using Quadavex.LiveArc.Shared.Framework;

namespace Quadavex.LiveArc.Realtime.Utilities.StingerOutlierDetection
{
    /// <summary>
    /// A state of the outlier detector; Update tells whether the pair of angles is an outlier.
    /// </summary>
    public abstract class StingerOutlierState<T> : State<T>
    {
        public abstract bool Update(double angle1, double angle2);
    }

    public class StingerOutlierStateMachine<T> : StateMachine<T>
    {
        public StingerOutlierStateMachine(T owner) : base(owner)
        {
        }

        public bool Update(double angle1, double angle2)
        {
            return CurrentState != null && ((StingerOutlierState<T>)CurrentState).Update(angle1, angle2);
        }
    }
}
