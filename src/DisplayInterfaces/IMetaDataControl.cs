using System.Drawing;
using System.Windows.Forms;

namespace DisplayInterfaces
{
    /// <summary>
    /// An object that draws and edits data beside the curves, such as their annotations.
    /// </summary>
    public interface IMetaDataControl
    {
        int ControlID { get; }
        Control HostControl { get; set; }

        void Draw(Graphics g);
        /// <summary>
        /// Each mouse event returns true when the object used it.
        /// </summary>
        bool MouseDownEvent(MouseEventArgs e);
        bool MouseMoveEvent(MouseEventArgs e);
        bool MouseUpEvent(MouseEventArgs e);
    }
}
