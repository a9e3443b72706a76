using System.Drawing;

namespace DataVectorInterfaces
{
    /// <summary>
    /// One annotation of a data vector, placed in the curve's values.
    /// </summary>
    public interface IAnnotationAttribute
    {
        /// <summary>
        /// An AnnotationTypes value as an int.
        /// </summary>
        int AnnotationType { get; set; }
        int StyleClass { get; set; }
        double UpperLeftX { get; set; }
        double UpperLeftY { get; set; }
        double Width { get; set; }
        double Height { get; set; }
        Color LineColor { get; set; }
        float LineThickness { get; set; }
        bool Visible { get; set; }
    }
}
