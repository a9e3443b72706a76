using System.Drawing;
using System.Windows.Forms;

namespace DisplayInterfaces
{
    /// <summary>
    /// A drawing tool of the toolbar that works on the curve control.
    /// </summary>
    public interface IDrawingToolInterface
    {
        DisplayToolTypes ToolType { get; }
        bool ControlActive { get; set; }
        Control HostControl { get; set; }
        /// <summary>
        /// The tool's own menu; null when it has none.
        /// </summary>
        ContextMenuStrip ContextMenuStrip { get; }

        void KeyDownEvent(KeyEventArgs e, ref bool retValue, ref bool redrawFinal);
        /// <summary>
        /// Widens Top and Bottom so that the tool stays in view.
        /// </summary>
        void GetToolRangeForScale(double Left, double Right, ref double Top, ref double Bottom);
        /// <summary>
        /// Each mouse event returns true when the tool used it.
        /// </summary>
        bool MouseDownEvent(MouseEventArgs e);
        bool MouseMoveEvent(MouseEventArgs e);
        bool MouseUpEvent(MouseEventArgs e);
        void Draw(Graphics g);
    }
}
