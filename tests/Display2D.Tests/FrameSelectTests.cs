/*
 * Drives the plot control of Display2DFrame with synthesized mouse and key events to check click
 * selection, the title line, the checkable curve list and the position readout. CrossFrame lays
 * two crossing lines over a 10 by 10 value square, so a value pair picks a curve: at x = 2 the
 * rising line is at y = 2 and the falling line at y = 8. Click turns values into plot pixels and
 * sends a press and a release, and Selection reads each curve's Selected flag through
 * ICurveDisplayInterface.
 */
using System.Reflection;
using System.Windows.Forms;

using Xunit;

using DataVectorInterfaces;
using DisplayInterfaces;
using Display2DControls;

namespace Display2D.Tests
{
    /// <summary>
    /// The title line, selection with the mouse and the position readout through the frame.
    /// </summary>
    public class FrameSelectTests
    {
        /// <summary>
        /// "Rising" y = x and "Falling" y = 10 - x, both shown in [0, 10] x [10, 0].
        /// </summary>
        private static Display2DFrame CrossFrame(out CurveControl Plot)
        {
            Display2DFrame frame = TestData.NewFrame();
            frame.AddDataVector(TestData.Line(new double[] { 0, 10 }, new double[] { 0, 10 }));
            frame.AddDataVector(TestData.Line(new double[] { 0, 10 }, new double[] { 10, 0 }));
            frame.AllDataVectors[0].Title = "Rising";
            frame.AllDataVectors[1].Title = "Falling";
            frame.SetLimits(0, 10, 10, 0);
            Plot = (CurveControl)TestData.Field(frame, "curveControl");
            return frame;
        }

        /// <summary>
        /// A click at the values (X, Y) of the plot.
        /// </summary>
        private static void Click(CurveControl Plot, double X, double Y)
        {
            // Rows grow downwards, so Y is flipped: with a height of 201, Y = 8 gives row (10 - 8)
            // · 200 / 10 = 40.
            TestData.Mouse(Plot, "OnMouseDown", (float)(X * (Plot.Width - 1) / 10), (float)((10 - Y) * (Plot.Height - 1) / 10));
            TestData.Mouse(Plot, "OnMouseUp", 0, 0);
        }

        private static bool[] Selection(Display2DFrame Frame)
        {
            return new bool[] { ((ICurveDisplayInterface)Frame.AllCurves[0]).Selected, ((ICurveDisplayInterface)Frame.AllCurves[1]).Selected };
        }

        [Fact]
        public void MouseClick_SelectsCurves()
        {
            CurveControl plot;
            Display2DFrame frame = CrossFrame(out plot);
            IDataVector told = null;
            frame.OnChangeSelectedHandler += delegate(IDataVector DataVector) { told = DataVector; };

            // (2, 2) lies on the rising line only.
            Click(plot, 2, 2);
            Assert.Equal(new[] { true, false }, Selection(frame));
            Assert.Same(frame.AllDataVectors[0], told);
            // The x view control is handed the same vector.
            Assert.Same(told, TestData.Field(TestData.Field(frame, "xViewControl"), "m_DataVector"));
            Click(plot, 2, 8);
            Assert.Equal(new[] { false, true }, Selection(frame));

            // (8, 5) lies on neither line, so the click clears the selection and the handler
            // reports null.
            Click(plot, 8, 5);
            Assert.Equal(new[] { false, false }, Selection(frame));
            Assert.Null(told);

            // Ctrl adds and toggles; SingleSelectMode refuses it.
            typeof(Control).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plot, new object[] { new KeyEventArgs(Keys.ControlKey | Keys.Control) });
            Click(plot, 2, 2);
            Click(plot, 2, 8);
            Assert.Equal(new[] { true, true }, Selection(frame));
            // Another Ctrl click on a selected curve deselects it.
            Click(plot, 2, 2);
            Assert.Equal(new[] { false, true }, Selection(frame));
            // SingleSelectMode overrides Ctrl: the click replaces the selection.
            frame.SingleSelectMode = true;
            Click(plot, 2, 2);
            Assert.Equal(new[] { true, false }, Selection(frame));
        }

        [Fact]
        public void Title_NamesSelectedCurveAndChange()
        {
            CurveControl plot;
            Display2DFrame frame = CrossFrame(out plot);
            // Rising is marked unchanged, so its title carries no mark, while Falling's carries "
            // *".
            frame.AllDataVectors[0].HasChanged = false;
            frame.ChangedDataText = "unsigned";
            Assert.True(plot.m_TitleControl.Visible);
            // With nothing selected, the title names the first curve.
            Assert.Equal("Rising", plot.m_TitleControl.Text);

            frame.SetSelectedCurve(frame.AllDataVectors[1], true);
            Assert.Equal("Falling *", plot.m_TitleControl.Text);
            // Without the save glyph and with security attributes shown, ChangedDataText takes the
            // asterisk's place.
            frame.ShowSaveGlyph = false;
            frame.ShowSecurityAttributes = true;
            Assert.Equal("Falling unsigned", plot.m_TitleControl.Text);

            frame.ShowTitle = false;
            Assert.False(plot.m_TitleControl.Visible);
        }

        [Fact]
        public void CurveSelect_SelectsCheckedCurves()
        {
            CurveControl plot;
            Display2DFrame frame = CrossFrame(out plot);
            frame.ButtonToolTipOpen = "Open";
            frame.ButtonToolTipClose = "Close";
            // The button, the list and the tooltip are private fields of the plot.
            Button button = (Button)TestData.Field(plot, "m_TitleButton");
            ListView list = (ListView)TestData.Field(plot, "m_CurveSelect");
            ToolTip toolTip = (ToolTip)TestData.Field(plot, "m_ToolTip");
            Assert.Equal("Open", toolTip.GetToolTip(button));

            // The button toggles the list, and the tooltip switches between the Open and Close
            // texts.
            button.PerformClick();
            Assert.True(list.Visible);
            Assert.Equal("Close", toolTip.GetToolTip(button));
            // Checking an item selects its curve, and unchecking deselects it.
            list.Items[0].Checked = true;
            list.Items[1].Checked = true;
            Assert.Equal(new[] { true, true }, Selection(frame));
            list.Items[0].Checked = false;
            Assert.Equal(new[] { false, true }, Selection(frame));

            frame.SingleSelectMode = true;
            // In single select mode, checking one item deselects and unchecks the other.
            list.Items[0].Checked = true;
            Assert.Equal(new[] { true, false }, Selection(frame));
            Assert.False(list.Items[1].Checked);

            button.PerformClick();
            Assert.False(list.Visible);
        }

        [Fact]
        public void MouseMove_TellsPositionAndCurve()
        {
            CurveControl plot;
            Display2DFrame frame = CrossFrame(out plot);
            double x = -1, y = -1;
            // The readout starts at -1 so that a missing event would show.
            frame.OnCurrentPositionHandler += delegate(double X, double Y) { x = X; y = Y; };
            new Form().Controls.Add(frame);

            // The top right pixel maps to the values (10, 10).
            TestData.Mouse(plot, "OnMouseMove", plot.Width - 1, 0);
            Assert.Equal(new double[] { 10, 10 }, new double[] { x, y });
            // Two spaces separate the name and each coordinate.
            Assert.Equal("Rising  X: 10  Y: 10", TestData.Field(plot, "m_ToolTipText"));

            // The readout moves onto a new title line and the tooltip text empties; at (0, 10) the
            // falling line is the one named.
            frame.ShowTooltipAsExtraLine = true;
            TestData.Mouse(plot, "OnMouseMove", 0, 0);
            Assert.Equal("Rising *\nFalling  X: 0  Y: 10", plot.m_TitleControl.Text);
            Assert.Equal("", TestData.Field(plot, "m_ToolTipText"));
        }
    }
}
