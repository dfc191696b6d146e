namespace NMotive
{
    /// <summary>
    /// How channel values are interpolated between keys.
    /// </summary>
    public enum InterpolationType
    {
        Constant,
        Linear,
        Hermite,
        PatternBased,
        ModelBased
    }

    /// <summary>
    /// Outcome of reading or writing a file.
    /// </summary>
    public enum FileResult
    {
        ResultOK,
        CannotOpenFile,
        IncompleteFile,
        BadFormat,
        NotCompatible,
        NoData,
        OutOfMemory,
        AlreadyLoaded,
        NotLicensed
    }

    /// <summary>
    /// Length units of exported values.
    /// </summary>
    public enum LengthUnits
    {
        Units_Millimeters,
        Units_Centimeters,
        Units_Meters
    }

    /// <summary>
    /// Axis of the exported coordinate system that an application axis maps to.
    /// </summary>
    public enum Axis
    {
        Axis_PositiveX,
        Axis_PositiveY,
        Axis_PositiveZ,
        Axis_NegativeX,
        Axis_NegativeY,
        Axis_NegativeZ
    }

    /// <summary>
    /// Format of exported rotations.
    /// </summary>
    public enum Rotation
    {
        QuaternionFormat
    }
}
