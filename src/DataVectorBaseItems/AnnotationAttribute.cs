using System.Drawing;

using DataVectorInterfaces;

namespace DataVectorBaseItems
{
    /// <summary>
    /// One annotation of a data vector, as a caller fills it.
    /// </summary>
    public class AnnotationAttribute : IAnnotationAttribute
    {
        private int m_AnnotationType = (int)AnnotationTypes.Rectangle;
        private int m_StyleClass = 0;
        private double m_UpperLeftX = 0;
        private double m_UpperLeftY = 0;
        private double m_Width = 0;
        private double m_Height = 0;
        private Color m_LineColor = Color.Black;
        private float m_LineThickness = 1F;
        private bool m_Visible = true;

        public int AnnotationType
        {
            get { return m_AnnotationType; }
            set { m_AnnotationType = value; }
        }

        public int StyleClass
        {
            get { return m_StyleClass; }
            set { m_StyleClass = value; }
        }

        public double UpperLeftX
        {
            get { return m_UpperLeftX; }
            set { m_UpperLeftX = value; }
        }

        public double UpperLeftY
        {
            get { return m_UpperLeftY; }
            set { m_UpperLeftY = value; }
        }

        public double Width
        {
            get { return m_Width; }
            set { m_Width = value; }
        }

        public double Height
        {
            get { return m_Height; }
            set { m_Height = value; }
        }

        public Color LineColor
        {
            get { return m_LineColor; }
            set { m_LineColor = value; }
        }

        public float LineThickness
        {
            get { return m_LineThickness; }
            set { m_LineThickness = value; }
        }

        public bool Visible
        {
            get { return m_Visible; }
            set { m_Visible = value; }
        }
    }
}
