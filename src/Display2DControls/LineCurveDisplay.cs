using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using NorleriaDefines;
using DataVectorInterfaces;
using DisplayInterfaces;

namespace Display2DControls
{
    /// <summary>
    /// A curve drawn as a line through the points of its data vector, within its own limits.
    /// </summary>
    public class LineCurveDisplay : ICurveDisplayInterface
    {
        private IDataVector m_DataVector = null;
        private IDataHolder m_DataHolder = null;
        private double m_Left = 0;
        private double m_Right = 1;
        private double m_Top = 1;
        private double m_Bottom = 0;
        private Color m_CurveColor = Color.Blue;
        private bool m_Selected = false;
        private bool m_Hidden = false;
        private bool m_Faded = false;
        private bool m_Locked = false;

        #region Properties

        public Color CurveColor
        {
            get { return m_CurveColor; }
            set { m_CurveColor = value; }
        }

        public bool Selected
        {
            get { return m_Selected; }
            set { m_Selected = value; }
        }

        public bool Hidden
        {
            get { return m_Hidden; }
            set { m_Hidden = value; }
        }

        public bool Faded
        {
            get { return m_Faded; }
            set { m_Faded = value; }
        }

        public bool Locked
        {
            get { return m_Locked; }
            set { m_Locked = value; }
        }

        public IDataVector DataVector
        {
            get
            {
                if (m_DataHolder != null)
                    return m_DataHolder.Data as IDataVector;
                return m_DataVector;
            }
            set
            {
                m_DataVector = value;
                m_DataHolder = null;
            }
        }

        public IDataHolder DataHolder
        {
            get { return m_DataHolder; }
            set
            {
                m_DataHolder = value;
                m_DataVector = null;
            }
        }

        #endregion

        #region Limits

        public bool GetFullDisplayLimits(ref double Left, ref double Right, ref double Top, ref double Bottom)
        {
            double xMin = 0, xMax = 0, yMin = 0, yMax = 0;

            if (!GetExtent(double.NegativeInfinity, double.PositiveInfinity, ref xMin, ref xMax, ref yMin, ref yMax))
                return false;

            // The extent keeps the direction of the current limits.
            Left = m_Left <= m_Right ? xMin : xMax;
            Right = m_Left <= m_Right ? xMax : xMin;
            Top = m_Top >= m_Bottom ? yMax : yMin;
            Bottom = m_Top >= m_Bottom ? yMin : yMax;
            return true;
        }

        public bool GetMinMaxInRange(ref double Top, ref double Bottom)
        {
            double xMin = 0, xMax = 0, yMin = 0, yMax = 0;

            if (!GetExtent(Math.Min(m_Left, m_Right), Math.Max(m_Left, m_Right), ref xMin, ref xMax, ref yMin, ref yMax))
                return false;

            Top = m_Top >= m_Bottom ? yMax : yMin;
            Bottom = m_Top >= m_Bottom ? yMin : yMax;
            return true;
        }

        public bool SetXLimits(double Left, double Right)
        {
            if (m_Locked)
                return false;

            m_Left = Left;
            m_Right = Right;
            return true;
        }

        public bool SetLimits(double Left, double Right, double Top, double Bottom)
        {
            if (m_Locked)
                return false;

            m_Left = Left;
            m_Right = Right;
            m_Top = Top;
            m_Bottom = Bottom;
            return true;
        }

        public bool GetLimits(ref double Left, ref double Right, ref double Top, ref double Bottom)
        {
            Left = m_Left;
            Right = m_Right;
            Top = m_Top;
            Bottom = m_Bottom;
            return true;
        }

        /// <summary>
        /// The extent of the points whose X lies in [XFrom, XTo]; false when there are none.
        /// </summary>
        private bool GetExtent(double XFrom, double XTo, ref double xMin, ref double xMax, ref double yMin, ref double yMax)
        {
            IDataVector vector = DataVector;
            if (vector == null || vector.XValues == null || vector.YValues == null)
                return false;

            bool found = false;
            int count = Math.Min(vector.XValues.Length, vector.YValues.Length);

            for (int i = 0; i < count; i++)
            {
                double x = vector.XValues[i];
                double y = vector.YValues[i];

                if (x < XFrom || x > XTo || double.IsNaN(y))
                    continue;

                if (!found)
                {
                    xMin = xMax = x;
                    yMin = yMax = y;
                    found = true;
                }
                xMin = Math.Min(xMin, x);
                xMax = Math.Max(xMax, x);
                yMin = Math.Min(yMin, y);
                yMax = Math.Max(yMax, y);
            }
            return found;
        }

        #endregion

        #region Drawing

        public void Draw(Graphics g, Rectangle DrawArea, Color DrawColor, float LineThickness, bool DrawLeftToRight, bool PeaksUp, bool ColorWash)
        {
            IDataVector vector = DataVector;
            if (vector == null || vector.XValues == null || vector.YValues == null)
                return;

            int count = Math.Min(vector.XValues.Length, vector.YValues.Length);
            if (count < 2)
                return;

            PointF[] points = new PointF[count];
            for (int i = 0; i < count; i++)
            {
                points[i].X = CurveControl.ValueToPixel(vector.XValues[i], m_Left, m_Right, DrawArea.Left, DrawArea.Right - 1, !DrawLeftToRight);
                points[i].Y = CurveControl.ValueToPixel(vector.YValues[i], m_Top, m_Bottom, DrawArea.Top, DrawArea.Bottom - 1, !PeaksUp);
            }

            // A faded curve is drawn two thirds of the way to white.
            if (m_Faded)
                DrawColor = Color.FromArgb(DrawColor.R + (255 - DrawColor.R) * 2 / 3, DrawColor.G + (255 - DrawColor.G) * 2 / 3, DrawColor.B + (255 - DrawColor.B) * 2 / 3);

            GraphicsState state = g.Save();
            g.SetClip(DrawArea, CombineMode.Intersect);

            if (ColorWash)
            {
                // The wash fills from the line down to the plot's bottom edge.
                PointF[] wash = new PointF[count + 2];
                points.CopyTo(wash, 0);
                wash[count] = new PointF(points[count - 1].X, DrawArea.Bottom);
                wash[count + 1] = new PointF(points[0].X, DrawArea.Bottom);

                using (Brush washBrush = new SolidBrush(Color.FromArgb(64, DrawColor)))
                    g.FillPolygon(washBrush, wash);
            }

            using (Pen pen = new Pen(DrawColor, LineThickness))
                g.DrawLines(pen, points);

            g.Restore(state);
        }

        #endregion
    }
}
