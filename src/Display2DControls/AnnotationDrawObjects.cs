using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using DataVectorInterfaces;
using DisplayInterfaces;

namespace Display2DControls
{
    /// <summary>
    /// Draws the annotations of the shown curves, and lets the pointer move them when AllowEdit.
    /// </summary>
    public class AnnotationDrawObjects : IMetaDataControl
    {
        /// <summary>
        /// One drawn annotation: its curve, the curve's area and where it stands in pixels.
        /// </summary>
        private class ShownAnnotation
        {
            public ICurveDisplayInterface Curve;
            public Rectangle Area;
            public IAnnotationAttribute Annotation;
            public RectangleF Bounds;
        }

        /// <summary>
        /// How far outside an annotation, in pixels, a press still grabs it.
        /// </summary>
        private const int GrabDistance = 3;

        private int m_ControlID = 1;
        private Control m_HostControl = null;
        private bool m_AllowEdit = false;

        private ShownAnnotation m_Dragged = null;
        private double m_DragX = 0;
        private double m_DragY = 0;
        private double m_StartX = 0;
        private double m_StartY = 0;

        public int ControlID
        {
            get { return m_ControlID; }
        }

        public Control HostControl
        {
            get { return m_HostControl; }
            set { m_HostControl = value; }
        }

        public bool AllowEdit
        {
            get { return m_AllowEdit; }
            set { m_AllowEdit = value; }
        }

        /// <summary>
        /// The annotations to draw, in drawing order: a Rectangle spans its values, a Segments
        /// band spans the curve's height from UpperLeftX for Width.
        /// </summary>
        private List<ShownAnnotation> ShownAnnotations()
        {
            List<ShownAnnotation> shown = new List<ShownAnnotation>();
            CurveControl host = m_HostControl as CurveControl;

            if (host == null || !host.ShowAnnotation)
                return shown;

            foreach (ICurveDisplayInterface curve in host.AnnotatedCurves)
            {
                Rectangle area = host.CurveArea(curve);
                if (curve.DataVector == null || curve.DataVector.Annotations == null || area.IsEmpty)
                    continue;

                foreach (IAnnotationAttribute annotation in curve.DataVector.Annotations)
                {
                    if (!host.IsAnnotationShown(annotation))
                        continue;

                    ShownAnnotation item = new ShownAnnotation();
                    item.Curve = curve;
                    item.Area = area;
                    item.Annotation = annotation;
                    item.Bounds = host.ValuesToRectangle(curve, annotation.UpperLeftX, annotation.UpperLeftY, annotation.UpperLeftX + annotation.Width, annotation.UpperLeftY - annotation.Height);
                    if ((AnnotationTypes)annotation.AnnotationType == AnnotationTypes.Segments)
                        item.Bounds = RectangleF.FromLTRB(item.Bounds.Left, area.Top, item.Bounds.Right, area.Bottom - 1);
                    shown.Add(item);
                }
            }
            return shown;
        }

        public void Draw(Graphics g)
        {
            foreach (ShownAnnotation item in ShownAnnotations())
            {
                IAnnotationAttribute annotation = item.Annotation;
                RectangleF bounds = item.Bounds;
                GraphicsState state = g.Save();

                g.SetClip(item.Area, CombineMode.Intersect);
                if ((AnnotationTypes)annotation.AnnotationType == AnnotationTypes.Segments)
                {
                    using (Brush brush = new SolidBrush(Color.FromArgb(48, annotation.LineColor)))
                        g.FillRectangle(brush, bounds);
                }
                using (Pen pen = new Pen(annotation.LineColor, annotation.LineThickness))
                    g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width, bounds.Height);
                g.Restore(state);
            }
        }

        /// <summary>
        /// A press on an annotation that may be edited grabs it; the last drawn is on top.
        /// </summary>
        public bool MouseDownEvent(MouseEventArgs e)
        {
            CurveControl host = m_HostControl as CurveControl;

            m_Dragged = null;
            if (!m_AllowEdit || host == null)
                return false;

            List<ShownAnnotation> shown = ShownAnnotations();
            for (int i = shown.Count - 1; i >= 0 && m_Dragged == null; i--)
            {
                RectangleF bounds = shown[i].Bounds;
                bounds.Inflate(GrabDistance, GrabDistance);
                if (bounds.Contains(e.Location) && host.IsAnnotationEnabled(shown[i].Annotation) && host.PixelToCurveValues(shown[i].Curve, e.X, e.Y, ref m_DragX, ref m_DragY))
                    m_Dragged = shown[i];
            }

            if (m_Dragged == null)
                return false;

            m_StartX = m_Dragged.Annotation.UpperLeftX;
            m_StartY = m_Dragged.Annotation.UpperLeftY;
            return true;
        }

        /// <summary>
        /// Moves the grabbed annotation by the pointer's way in its curve's values; a Segments
        /// band moves along X only. Its vector is then changed.
        /// </summary>
        public bool MouseMoveEvent(MouseEventArgs e)
        {
            CurveControl host = m_HostControl as CurveControl;
            double x = 0, y = 0;

            if (m_Dragged == null || !host.PixelToCurveValues(m_Dragged.Curve, e.X, e.Y, ref x, ref y))
                return false;

            m_Dragged.Annotation.UpperLeftX = m_StartX + x - m_DragX;
            if ((AnnotationTypes)m_Dragged.Annotation.AnnotationType != AnnotationTypes.Segments)
                m_Dragged.Annotation.UpperLeftY = m_StartY + y - m_DragY;
            m_Dragged.Curve.DataVector.HasChanged = true;
            host.AnnotationsChanged();
            return true;
        }

        public bool MouseUpEvent(MouseEventArgs e)
        {
            bool used = m_Dragged != null;
            m_Dragged = null;
            return used;
        }
    }
}
