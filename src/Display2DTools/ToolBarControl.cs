using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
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
        private List<CheckBox> m_Buttons = new List<CheckBox>();
        private DisplayToolTypes m_ActiveTool = DisplayToolTypes.ShowTools;
        private ImageList m_ToolBarImageList = null;
        private ToolTip m_ToolTip = new ToolTip();

        public delegate void ToolBarChangeHandler(int newToolType);
        public event ToolBarChangeHandler OnToolBarChangeHandler;

        /// <summary>
        /// The active tool's button is shown pressed.
        /// </summary>
        public DisplayToolTypes ActiveTool
        {
            get { return m_ActiveTool; }
            set
            {
                m_ActiveTool = value;
                for (int i = 0; i < m_Buttons.Count; i++)
                    m_Buttons[i].Checked = m_ToolTypes[i] == value;
            }
        }

        public ImageList ToolBarImageList
        {
            get { return m_ToolBarImageList; }
            set
            {
                m_ToolBarImageList = value;
                foreach (CheckBox button in m_Buttons)
                    button.ImageList = value;
            }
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

            // A check box drawn as a button shows the pressed state; it is checked only through
            // ActiveTool.
            CheckBox button = new CheckBox();
            button.Appearance = Appearance.Button;
            button.AutoCheck = false;
            button.ImageList = m_ToolBarImageList;
            button.ImageIndex = ImageIndex;
            button.Size = new Size(ButtonSize, ButtonSize);
            button.Checked = ToolType == m_ActiveTool;
            button.Click += delegate(object sender, EventArgs e)
            {
                if (OnToolBarChangeHandler != null)
                    OnToolBarChangeHandler((int)ToolType);
            };
            m_ToolTip.SetToolTip(button, ToolTip);

            m_ToolTypes.Add(ToolType);
            m_Buttons.Add(button);
            Controls.Add(button);
            PlaceButtons();
            return true;
        }

        public void RemoveToolFromToolbar(DisplayToolTypes ToolType)
        {
            int index = m_ToolTypes.IndexOf(ToolType);
            if (index < 0)
                return;

            Controls.Remove(m_Buttons[index]);
            m_Buttons[index].Dispose();
            m_Buttons.RemoveAt(index);
            m_ToolTypes.RemoveAt(index);
            PlaceButtons();
        }

        public void ClearToolBar()
        {
            while (m_ToolTypes.Count > 0)
                RemoveToolFromToolbar(m_ToolTypes[0]);
        }

        /// <summary>
        /// The buttons stand in a row from the left, in the order they were added.
        /// </summary>
        private void PlaceButtons()
        {
            for (int i = 0; i < m_Buttons.Count; i++)
                m_Buttons[i].Location = new Point(i * ButtonSize, 0);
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
