using System.Collections.Generic;

namespace DataVectorInterfaces
{
    /// <summary>
    /// A vector of X and Y values that the display shows as a curve.
    /// </summary>
    public interface IDataVector
    {
        string Title { get; set; }
        bool HasChanged { get; set; }
        double[] XValues { get; }
        double[] YValues { get; }
        List<IAnnotationAttribute> Annotations { get; }

        /// <summary>
        /// Finds the axis of the given dimension; false when the vector has none.
        /// </summary>
        bool GetAxisByType(DimensionTypes DimensionType, ref IVectorAxis Axis);
    }
}
