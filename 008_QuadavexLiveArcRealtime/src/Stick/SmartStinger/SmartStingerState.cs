using Quadavex.LiveArc.Realtime.Cameras;
using Quadavex.LiveArc.Shared.Framework;

namespace Quadavex.LiveArc.Realtime.Stick.SmartStinger
{
    /// <summary>
    /// A state of the smart stinger's LED side tracking, driven frame by frame. The quality angle
    /// of each side is shared by all states of one owner type, so it survives the change of state.
    /// </summary>
    public abstract class SmartStingerState<T> : State<T>
    {
        public static double SideAAngle { get; set; }
        public static double SideBAngle { get; set; }
        public static double SideCAngle { get; set; }
        public static double SideDAngle { get; set; }

        public abstract void Update(MocapFrame frame);

        /// <summary>
        /// Clears the angles of the other sides, so that the side search tries them first.
        /// </summary>
        public static void ResetSidesBCD() { SideBAngle = SideCAngle = SideDAngle = 0; }
        public static void ResetSidesACD() { SideAAngle = SideCAngle = SideDAngle = 0; }
        public static void ResetSidesABD() { SideAAngle = SideBAngle = SideDAngle = 0; }
        public static void ResetSidesABC() { SideAAngle = SideBAngle = SideCAngle = 0; }

        /// <summary>
        /// The side with the smallest angle; on a tie the first of A, B, C, D.
        /// </summary>
        public static SmartStingerSide GetMinimumAngle()
        {
            SmartStingerSide side = SmartStingerSide.SideA;
            double minimum = SideAAngle;
            if (SideBAngle < minimum) { side = SmartStingerSide.SideB; minimum = SideBAngle; }
            if (SideCAngle < minimum) { side = SmartStingerSide.SideC; minimum = SideCAngle; }
            if (SideDAngle < minimum) { side = SmartStingerSide.SideD; }
            return side;
        }
    }

    public class SmartStingerStateMachine<T> : StateMachine<T>
    {
        public SmartStingerStateMachine(T owner) : base(owner)
        {
        }

        public void Update(MocapFrame frame)
        {
            if (CurrentState != null)
            {
                ((SmartStingerState<T>)CurrentState).Update(frame);
            }
        }
    }
}
