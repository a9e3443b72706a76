/*
 * Exercises the frame's toolbar and drawing tools: activation by button, a cursor placed and moved
 * through real window messages, context menu swapping, and removal. ToolFrame shows y = x with X
 * from 0 to 10 and Y from 20 down to -20, puts pointer and cursor buttons on the bar at indexes 0
 * and 1, adds both tools and makes the pointer active. Send hands a message to
 * PreProcessControlMessage first and, if that does not consume it, to WndProc, which is how a
 * message loop would deliver it. The cursor test shows a form so handles and keyboard focus exist.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

using Xunit;

using DisplayInterfaces;
using Display2DControls;
using Display2DTools;

namespace Display2D.Tests
{
    /// <summary>
    /// The toolbar and the drawing tools through the frame, joined as the example joins them.
    /// </summary>
    public class FrameToolTests
    {
        /// <summary>
        /// y = x on [0, 10] shown in [0, 10] x [20, -20], with the pointer and cursor on the bar.
        /// </summary>
        private static Display2DFrame ToolFrame(out CurveControl Plot)
        {
            Display2DFrame frame = TestData.NewFrame();
            frame.AddDataVector(TestData.Line(new double[] { 0, 10 }, new double[] { 0, 10 }));
            // The Y range runs from 20 down to -20, a span of 40 that the cursor test converts
            // pixels with.
            frame.SetLimits(0, 10, 20, -20);
            frame.AddToolBarItem(DisplayToolTypes.ShowTools, 0, "Pointer");
            frame.AddToolBarItem(DisplayToolTypes.Cursor, 1, "Cursor");
            frame.AddToolControl(DisplayToolTypes.ShowTools);
            frame.AddToolControl(DisplayToolTypes.Cursor);
            // Starting on the pointer is why its button is checked before any click.
            frame.ActiveToolType = DisplayToolTypes.ShowTools;
            Plot = (CurveControl)TestData.Field(frame, "curveControl");
            return frame;
        }

        private static List<DisplayToolTypes> BarTypes(Display2DFrame Frame)
        {
            List<DisplayToolTypes> types = new List<DisplayToolTypes>();
            // Types come back in the bar's enumeration order, which the list comparison in the
            // removal test relies on.
            IEnumerator enumerator = Frame.GetToolTypeEnumerator();
            while (enumerator.MoveNext())
                types.Add((DisplayToolTypes)enumerator.Current);
            return types;
        }

        [Fact]
        public void ToolbarClick_ActivatesTool()
        {
            CurveControl plot;
            Display2DFrame frame = ToolFrame(out plot);
            // -1 marks that the event has not been raised yet.
            int raised = -1;
            frame.OnChangeActiveToolbarHandler += delegate(int ToolType) { raised = ToolType; };
            Control bar = (Control)TestData.Field(frame, "toolBarControl");
            CheckBox pointerButton = (CheckBox)bar.Controls[0];
            CheckBox cursorButton = (CheckBox)bar.Controls[1];
            Assert.True(pointerButton.Checked);

            // Control.OnClick is protected, so it is invoked by reflection to raise the checkbox's
            // Click as a user's click would.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(cursorButton, new object[] { System.EventArgs.Empty });
            Assert.Equal((int)DisplayToolTypes.Cursor, raised);
            Assert.Equal(DisplayToolTypes.Cursor, frame.ActiveToolType);
            Assert.True(frame.IsToolActive(DisplayToolTypes.Cursor));
            Assert.False(frame.IsToolActive(DisplayToolTypes.ShowTools));
            Assert.IsType<CursorTool>(frame.ActiveToolObject);
            Assert.True(cursorButton.Checked);
            Assert.False(pointerButton.Checked);
            // A second Cursor item at index 1 is refused: the call returns false.
            Assert.False(frame.AddToolBarItem(DisplayToolTypes.Cursor, 1));
        }

        /// <summary>
        /// A message to Target, as a shown form's message loop gives it: a key press at 0x100, a
        /// left button's press and release at 0x201 and 0x202 with the pixel in LParam.
        /// </summary>
        private static void Send(Control Target, int Msg, int WParam, int LParam)
        {
            // Reading Handle creates the window if it does not exist yet, so the message has a
            // real target.
            Message message = Message.Create(Target.Handle, Msg, (System.IntPtr)WParam, (System.IntPtr)LParam);
            if (Target.PreProcessControlMessage(ref message) != PreProcessControlState.MessageProcessed)
                typeof(Control).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Target, new object[] { message });
        }

        private static void Click(Control Target, int X, int Y)
        {
            // Y goes in the high word and X in the low word of LParam; for (20, 10) that is 10 <<
            // 16 | 20 = 0xA0014.
            Send(Target, 0x201, 1, Y << 16 | X);
            Send(Target, 0x202, 0, Y << 16 | X);
        }

        /// <summary>
        /// A key press, sent where Windows Forms under Mono sends it: to the control whose window
        /// has its keyboard focus (XplatUI.GetFocus).
        /// </summary>
        private static void PressKey(Keys Key)
        {
            MethodInfo getFocus = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("GetFocus", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
            // The focused window's handle is mapped back to its control so the key reaches
            // whatever took focus from the earlier clicks.
            Send(Control.FromHandle((System.IntPtr)getFocus.Invoke(null, null)), 0x100, (int)Key, 0);
        }

        [Fact]
        public void Cursor_PlacedMovedAndKeptInScale()
        {
            CurveControl plot;
            Display2DFrame frame = ToolFrame(out plot);
            Form form = new Form();
            form.Controls.Add(frame);
            form.Show();
            // Pixel 0 shows the first value and pixel Width - 1 the last, so the 10 units of X
            // span Width - 1 steps; Y's 40 units span Height - 1 steps.
            double xPerPixel = 10.0 / (plot.Width - 1);
            double yPerPixel = 40.0 / (plot.Height - 1);

            // The cursor's button, the title's button (it opens the list), then the plot.
            Click(((Control)TestData.Field(frame, "toolBarControl")).Controls[1], 5, 5);
            Click((Control)TestData.Field(plot, "m_TitleButton"), 5, 5);
            Assert.True(((Control)TestData.Field(plot, "m_CurveSelect")).Visible);
            // At pixel (20, 10), X is 20 * xPerPixel, and Y is counted down from the top value 20,
            // giving 20 - 10 * yPerPixel.
            Click(plot, 20, 10);
            CursorTool cursor = (CursorTool)frame.ActiveToolObject;
            Assert.Equal(20 * xPerPixel, cursor.XValue, 6);
            Assert.Equal(20 - 10 * yPerPixel, cursor.YValue, 6);

            // A key moves it one pixel; the frame repaints.
            PressKey(Keys.Right);
            PressKey(Keys.Down);
            Assert.Equal(21 * xPerPixel, cursor.XValue, 6);
            Assert.Equal(20 - 11 * yPerPixel, cursor.YValue, 6);

            // The data reaches 10 only, but the cursor's Y stays in view.
            frame.FullScaleCurves();
            // Full scale makes the curve's top the cursor's Y rather than the data's maximum of
            // 10, and its bottom the data's minimum of 0.
            Assert.Equal(20 - 11 * yPerPixel, TestData.CurveLimits(frame, 0)[2], 6);
            Assert.Equal(0, TestData.CurveLimits(frame, 0)[3]);
            frame.CommonDisplayCurves();
            Assert.Equal(20 - 11 * yPerPixel, TestData.CurveLimits(frame, 0)[2], 6);

            // Its menu takes it away, and the scale forgets it.
            cursor.ContextMenuStrip.Items[0].PerformClick();
            Assert.False(cursor.Placed);
            frame.FullScaleCurves();
            Assert.Equal(10, TestData.CurveLimits(frame, 0)[2]);
            form.Dispose();
        }

        [Fact]
        public void ContextMenu_SwappedForToolAndRestored()
        {
            CurveControl plot;
            Display2DFrame frame = ToolFrame(out plot);
            ContextMenuStrip own = new ContextMenuStrip();
            frame.ContextMenuStrip = own;

            frame.ActiveToolType = DisplayToolTypes.Cursor;
            // The menu swap happens on a press in the plot, not when ActiveToolType changes, so
            // each step presses before checking.
            TestData.Mouse(plot, "OnMouseDown", 5, 5);
            // Same checks reference identity: the frame must carry the tool's own menu object.
            Assert.Same(frame.ActiveToolObject.ContextMenuStrip, frame.ContextMenuStrip);

            frame.ActiveToolType = DisplayToolTypes.ShowTools;
            TestData.Mouse(plot, "OnMouseDown", 5, 5);
            Assert.Same(own, frame.ContextMenuStrip);
        }

        [Fact]
        public void RemoveAndClear_TakeToolsAndButtons()
        {
            CurveControl plot;
            Display2DFrame frame = ToolFrame(out plot);
            Control bar = (Control)TestData.Field(frame, "toolBarControl");

            // Removing the cursor takes its bar entry, its tool in the plot and its button in the
            // bar.
            Assert.True(frame.RemoveToolControl(DisplayToolTypes.Cursor));
            Assert.Equal(new List<DisplayToolTypes> { DisplayToolTypes.ShowTools }, BarTypes(frame));
            Assert.Single(plot.DisplayTools);
            Assert.Single(bar.Controls);

            frame.ActiveToolType = DisplayToolTypes.Cursor;
            // Asking for a tool that is no longer present leaves the active tool as it was.
            Assert.Equal(DisplayToolTypes.ShowTools, frame.ActiveToolType);

            frame.ClearToolBar();
            Assert.Empty(BarTypes(frame));
            Assert.Empty(plot.DisplayTools);
            Assert.Empty(bar.Controls);
            // Clearing the toolbar must leave the overview strip with a nonzero height.
            Assert.True(((Control)TestData.Field(frame, "xViewControl")).Height > 0);
        }
    }
}
