using System;
using System.Drawing;
using System.Windows.Forms;

using DisplayInterfaces;
using Display2DControls;

namespace Display2DTools
{
    /// <summary>
    /// A crosshair cursor on the plot: a click places it at the values under the pointer, a drag
    /// and the arrow keys move it.
    /// </summary>
    public class CursorTool : IDrawingToolInterface
    {
        private bool m_ControlActive = false;
        private Control m_HostControl = null;
        private ContextMenuStrip m_ContextMenuStrip = new ContextMenuStrip();

        private bool m_Placed = false;
        private bool m_Dragging = false;
        private double m_XValue = 0;
        private double m_YValue = 0;
        private Color m_CursorColor = Color.Black;

        /// <summary>
        /// Where the reversible lines stand on the screen; empty when none are shown.
        /// </summary>
        private Point m_ReversiblePoint = Point.Empty;
        private bool m_ReversibleShown = false;

        public CursorTool()
        {
            m_ContextMenuStrip.Items.Add("Remove cursor", null, delegate(object sender, EventArgs e) { RemoveCursor(); });
        }

        #region Properties

        public DisplayToolTypes ToolType
        {
            get { return DisplayToolTypes.Cursor; }
        }

        public bool ControlActive
        {
            get { return m_ControlActive; }
            set { m_ControlActive = value; }
        }

        public Control HostControl
        {
            get { return m_HostControl; }
            set { m_HostControl = value; }
        }

        public ContextMenuStrip ContextMenuStrip
        {
            get { return m_ContextMenuStrip; }
        }

        /// <summary>
        /// True once the cursor stands on the plot.
        /// </summary>
        public bool Placed
        {
            get { return m_Placed; }
        }

        public double XValue
        {
            get { return m_XValue; }
        }

        public double YValue
        {
            get { return m_YValue; }
        }

        #endregion

        #region Events

        /// <summary>
        /// The arrow keys move the cursor by one pixel of the plot.
        /// </summary>
        public void KeyDownEvent(KeyEventArgs e, ref bool retValue, ref bool redrawFinal)
        {
            CurveControl host = m_HostControl as CurveControl;
            float x = 0;
            float y = 0;

            if (!m_Placed || host == null || !host.ValuesToPixel(m_XValue, m_YValue, ref x, ref y))
                return;

            switch (e.KeyCode)
            {
                case Keys.Left: x -= 1; break;
                case Keys.Right: x += 1; break;
                case Keys.Up: y -= 1; break;
                case Keys.Down: y += 1; break;
                default: return;
            }

            // Only the moved coordinate is mapped back, so the other keeps its exact value.
            double xValue = m_XValue;
            double yValue = m_YValue;
            host.PixelToValues(x, y, ref xValue, ref yValue);
            if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
                m_XValue = xValue;
            else
                m_YValue = yValue;

            ShowReversible();
            e.Handled = true;
            retValue = true;
        }

        /// <summary>
        /// Widens Top and Bottom, in their direction, so that a cursor between Left and Right
        /// stays in view.
        /// </summary>
        public void GetToolRangeForScale(double Left, double Right, ref double Top, ref double Bottom)
        {
            if (!m_Placed || m_XValue < Math.Min(Left, Right) || m_XValue > Math.Max(Left, Right))
                return;

            if (Top >= Bottom)
            {
                Top = Math.Max(Top, m_YValue);
                Bottom = Math.Min(Bottom, m_YValue);
            }
            else
            {
                Top = Math.Min(Top, m_YValue);
                Bottom = Math.Max(Bottom, m_YValue);
            }
        }

        public bool MouseDownEvent(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !MoveTo(e.X, e.Y))
                return false;

            m_Dragging = true;
            return true;
        }

        public bool MouseMoveEvent(MouseEventArgs e)
        {
            return m_Dragging && MoveTo(e.X, e.Y);
        }

        public bool MouseUpEvent(MouseEventArgs e)
        {
            bool used = m_Dragging;
            m_Dragging = false;
            return used;
        }

        /// <summary>
        /// Places the cursor at the values under the pixel.
        /// </summary>
        private bool MoveTo(int X, int Y)
        {
            CurveControl host = m_HostControl as CurveControl;

            if (host == null || !host.PixelToValues(X, Y, ref m_XValue, ref m_YValue))
                return false;

            m_Placed = true;
            ShowReversible();
            return true;
        }

        private void RemoveCursor()
        {
            m_Placed = false;
            ShowReversible();
        }

        #endregion

        #region Drawing

        /// <summary>
        /// With DrawReversible the lines are drawn on the screen at once, the old ones taken away
        /// first; otherwise the host is repainted and Draw paints them.
        /// </summary>
        private void ShowReversible()
        {
            CurveControl host = m_HostControl as CurveControl;
            if (host == null)
                return;

            if (!host.DrawReversible)
            {
                host.Invalidate();
                return;
            }

            if (m_ReversibleShown)
                DrawReversibleLines(host, m_ReversiblePoint);
            m_ReversibleShown = false;

            float x = 0;
            float y = 0;
            if (m_Placed && host.ValuesToPixel(m_XValue, m_YValue, ref x, ref y))
            {
                m_ReversiblePoint = new Point((int)x, (int)y);
                DrawReversibleLines(host, m_ReversiblePoint);
                m_ReversibleShown = true;
            }
        }

        private void DrawReversibleLines(Control Host, Point Location)
        {
            ControlPaint.DrawReversibleLine(Host.PointToScreen(new Point(Location.X, 0)), Host.PointToScreen(new Point(Location.X, Host.Height - 1)), m_CursorColor);
            ControlPaint.DrawReversibleLine(Host.PointToScreen(new Point(0, Location.Y)), Host.PointToScreen(new Point(Host.Width - 1, Location.Y)), m_CursorColor);
        }

        /// <summary>
        /// Paints the crosshair unless it is drawn reversibly; a repaint wipes reversible lines.
        /// </summary>
        public void Draw(Graphics g)
        {
            CurveControl host = m_HostControl as CurveControl;
            float x = 0;
            float y = 0;

            if (host != null && host.DrawReversible)
            {
                m_ReversibleShown = false;
                return;
            }

            if (!m_Placed || host == null || !host.ValuesToPixel(m_XValue, m_YValue, ref x, ref y))
                return;

            using (Pen pen = new Pen(m_CursorColor))
            {
                g.DrawLine(pen, x, 0, x, host.Height - 1);
                g.DrawLine(pen, 0, y, host.Width - 1, y);
            }
        }

        #endregion
    }
}
