namespace Quadavex.LiveArc.Realtime.Stick
{
    /// <summary>
    /// The four LED sides of the smart stinger; A to D, LEDSideA to LEDSideD and SideA to SideD
    /// name the same sides.
    /// </summary>
    public enum SmartStingerSide
    {
        SideA = 0,
        SideB = 1,
        SideC = 2,
        SideD = 3,
        A = SideA,
        B = SideB,
        C = SideC,
        D = SideD,
        LEDSideA = SideA,
        LEDSideB = SideB,
        LEDSideC = SideC,
        LEDSideD = SideD
    }

    /// <summary>
    /// Values of the coordinator's StickSlotOrientation.
    /// </summary>
    public static class StickSlotOrientation
    {
        public const int Vertical = 1;
    }
}

namespace Quadavex.LiveArc.Realtime.HardwareIntegration
{
    /// <summary>
    /// The same slot orientation value, named by where the markers sit: 1 is the marker directly
    /// above the slot (vertical).
    /// </summary>
    public static class StickSlotMarkersOrientations
    {
        public const int MarkerDirectlyAboveSlot = 1;
    }
}
