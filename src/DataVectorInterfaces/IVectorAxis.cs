namespace DataVectorInterfaces
{
    /// <summary>
    /// One axis of a data vector.
    /// </summary>
    public interface IVectorAxis
    {
        DimensionTypes DimensionType { get; set; }
        AxisTypes AxisUnit { get; set; }
    }
}
