using System.Drawing;
using System.Windows.Forms;

using DisplayInterfaces;

namespace Display2DControls
{
    /// <summary>
    /// Draws the annotations of the shown curves, and lets the pointer move them when AllowEdit.
    /// </summary>
    public class AnnotationDrawObjects : IMetaDataControl
    {
        private int m_ControlID = 1;
        private Control m_HostControl = null;
        private bool m_AllowEdit = false;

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

        public void Draw(Graphics g)
        {
        }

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
    }
}
