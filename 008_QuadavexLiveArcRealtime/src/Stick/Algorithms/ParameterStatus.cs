/*
 * Result of checking a parameter against its limits, with an unknown case.
 */
namespace Quadavex.LiveArc.Realtime.Stick.Algorithms
{
    public enum ParameterStatus
    {
        InLimits,
        TooLow,
        TooHigh,
        Unknown,
    }
}
