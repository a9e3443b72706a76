using System.Drawing;
using System.Windows.Forms;

using DisplayInterfaces;

namespace Display2DTools
{
    /// <summary>
    /// The pointer of the toolbar: no drawing tool. It uses no mouse event, so while it is active
    /// the curve control selects curves and edits annotations.
    /// </summary>
    public class PointerTool : IDrawingToolInterface
    {
        private bool m_ControlActive = false;
        private Control m_HostControl = null;

        #region Properties

        public DisplayToolTypes ToolType
        {
            get { return DisplayToolTypes.ShowTools; }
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
            get { return null; }
        }

        #endregion

        #region Events and drawing

        public void KeyDownEvent(KeyEventArgs e, ref bool retValue, ref bool redrawFinal)
        { }

        public void GetToolRangeForScale(double Left, double Right, ref double Top, ref double Bottom)
        { }

        public bool MouseDownEvent(MouseEventArgs e)
        {
            return false;
        }

        public bool MouseMoveEvent(MouseEventArgs e)
        {
            return false;
        }

        public bool MouseUpEvent(MouseEventArgs e)
        {
            return false;
        }

        public void Draw(Graphics g)
        { }

        #endregion
    }
}
