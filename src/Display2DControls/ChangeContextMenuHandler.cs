using System.Windows.Forms;

namespace Display2DControls
{
    /// <summary>
    /// Asks the frame to show NewContextMenu, or to take its own menu back when UseNewContextMenu is false.
    /// </summary>
    public delegate void ChangeContextMenuHandler(ContextMenuStrip NewContextMenu, bool UseNewContextMenu);
}
