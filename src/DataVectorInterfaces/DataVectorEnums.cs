namespace DataVectorInterfaces
{
    /// <summary>
    /// The kind of a vector axis: ddtContinuous for the X axis, ddtNormal for the values.
    /// </summary>
    public enum DimensionTypes
    {
        ddtContinuous,
        ddtNormal,
    }

    /// <summary>
    /// The unit of a vector axis; the key of the display's scale ranges.
    /// </summary>
    public enum AxisTypes
    {
        Unknown,
        Angle,
        Amplitude,
    }

    /// <summary>
    /// The shapes an annotation can take.
    /// </summary>
    public enum AnnotationTypes
    {
        Rectangle,
        Segments,
    }
}
