namespace NMotive
{
    public partial class C3DExporter
    {
        /// <summary>
        /// Keeps the application's axes, as MotionBuilder uses the same Y-up frame.
        /// </summary>
        public void SetAxisMotionBuilderCompatible()
        {
            mXAxis = Axis.Axis_PositiveX;
            mYAxis = Axis.Axis_PositiveY;
            mZAxis = Axis.Axis_PositiveZ;
        }
    }
}
