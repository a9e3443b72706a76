using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using DisplayInterfaces;

namespace Display2DTools
{
    /// <summary>
    /// A row of tool buttons.
    /// </summary>
    public class ToolBarControl : UserControl
    {
        private const int ButtonSize = 24;

        private List<DisplayToolTypes> m_ToolTypes = new List<DisplayToolTypes>();
        private DisplayToolTypes m_ActiveTool = DisplayToolTypes.ShowTools;
        private ImageList m_ToolBarImageList = null;

        public delegate void ToolBarChangeHandler(int newToolType);
        public event ToolBarChangeHandler OnToolBarChangeHandler;

        public DisplayToolTypes ActiveTool
        {
            get { return m_ActiveTool; }
            set { m_ActiveTool = value; }
        }

        public ImageList ToolBarImageList
        {
            get { return m_ToolBarImageList; }
            set { m_ToolBarImageList = value; }
        }

        public bool AddToolToToolBar(DisplayToolTypes ToolType, int ImageIndex)
        {
            return AddToolToToolBar(ToolType, ImageIndex, "");
        }

        /// <summary>
        /// Adds a button for the tool type; false when the type is already there.
        /// </summary>
        public bool AddToolToToolBar(DisplayToolTypes ToolType, int ImageIndex, string ToolTip)
        {
            if (m_ToolTypes.Contains(ToolType))
                return false;

            m_ToolTypes.Add(ToolType);
            return true;
        }

        public void RemoveToolFromToolbar(DisplayToolTypes ToolType)
        {
            m_ToolTypes.Remove(ToolType);
        }

        public void ClearToolBar()
        {
            m_ToolTypes.Clear();
        }

        /// <summary>
        /// The tool types on the bar, in order.
        /// </summary>
        public IEnumerator GetToolTypeEnumerator()
        {
            return m_ToolTypes.GetEnumerator();
        }

        /// <summary>
        /// The buttons' width, and a height that leaves the strip beside the bar a usable band.
        /// </summary>
        public void GetMinimumSize(ref int Width, ref int Height)
        {
            Width = m_ToolTypes.Count * ButtonSize;
            Height = ButtonSize;
        }
    }
}
