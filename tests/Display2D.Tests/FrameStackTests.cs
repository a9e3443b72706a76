/*
 * Checks the stacked layout of Display2DFrame by drawing its plot control into a bitmap and
 * finding the row where a curve colour crosses the middle column. FlatFrame gives every curve the
 * same horizontal line at half height, so unstacked curves overlap at the middle row, and stacked
 * ones should each sit at the middle of their own band. Synthesized mouse presses drive band
 * selection and the lock glyph, and the stack scroll bar is moved by data vector.
 */
using System.Drawing;
using System.Windows.Forms;

using Xunit;

using DisplayInterfaces;
using Display2DControls;

namespace Display2D.Tests
{
    /// <summary>
    /// The stacked display through the frame.
    /// </summary>
    public class FrameStackTests
    {
        /// <summary>
        /// Count flat lines y = 0.5 on [0, 10], shown in [0, 10] x [1, 0].
        /// </summary>
        private static Display2DFrame FlatFrame(int Count, out CurveControl Plot)
        {
            Display2DFrame frame = TestData.NewFrame();
            for (int i = 0; i < Count; i++)
                frame.AddDataVector(TestData.Line(new double[] { 0, 10 }, new double[] { 0.5, 0.5 }));
            frame.SetLimits(0, 10, 1, 0);
            Plot = (CurveControl)TestData.Field(frame, "curveControl");
            return frame;
        }

        /// <summary>
        /// The row of the plot's middle column that the curve colour is drawn in, or -1.
        /// </summary>
        private static int RowOf(CurveControl Plot, Color CurveColor)
        {
            // Draws only the plot at its own size, so the result is a plot row; the first match
            // from the top is returned.
            using (Bitmap bitmap = new Bitmap(Plot.Width, Plot.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    Plot.Draw(g, true, false);
                for (int y = 0; y < Plot.Height; y++)
                    if (bitmap.GetPixel(Plot.Width / 2, y).ToArgb() == CurveColor.ToArgb())
                        return y;
            }
            return -1;
        }

        [Fact]
        public void StackCurves_DrawsEachCurveInItsBand()
        {
            CurveControl plot;
            Display2DFrame frame = FlatFrame(2, out plot);
            AxisControl yAxis = (AxisControl)TestData.Field(frame, "axisControlY");
            int middle = (plot.Height - 1) / 2;
            // Unstacked, both lines share the middle row, and green shows on top there.
            Assert.Equal(middle, RowOf(plot, Color.Green));

            frame.StackCurves = true;
            // The band size follows (Height - 4) / 2, with the second band starting at band + 4;
            // for a height of 204, the bands are 100 rows each and the lines fall near rows 50 and
            // 154.
            int band = (plot.Height - 4) / 2;
            Assert.InRange(RowOf(plot, Color.Blue), band / 2 - 1, band / 2 + 1);
            Assert.InRange(RowOf(plot, Color.Green), band + 4 + band / 2 - 1, band + 4 + band / 2 + 1);
            Assert.Equal(2, yAxis.StackCount);

            // A click on the bottom band's line selects that band's curve.
            TestData.Mouse(plot, "OnMouseDown", plot.Width / 2, plot.Height - band / 2 - 1);
            Assert.True(((ICurveDisplayInterface)frame.AllCurves[1]).Selected);

            // Back at the middle row the line is red, because curve 1 is still selected and drawn
            // on top.
            frame.StackCurves = false;
            Assert.Equal(middle, RowOf(plot, Color.Red));
            Assert.Equal(1, yAxis.StackCount);
        }

        [Fact]
        public void StackScrollAndLocks()
        {
            CurveControl plot;
            Display2DFrame frame = FlatFrame(4, out plot);
            // Showing two of four curves brings up the scroll bar, and AllowScrollBarSpace indents
            // the curves by its width.
            frame.AllowScrollBarSpace = true;
            frame.NumShowStackCurves = 2;
            frame.StackCurves = true;
            VScrollBar scrollBar = (VScrollBar)TestData.Field(plot, "m_StackScrollBar");
            Assert.True(scrollBar.Visible);
            Assert.Equal(scrollBar.Width, plot.CurveIndent);

            // Scrolling to the fourth curve sets the value to 2, and the blue curve is no longer
            // drawn.
            frame.SetStackPositionByDataVector(frame.AllDataVectors[3]);
            Assert.Equal(2, scrollBar.Value);
            Assert.Equal(-1, RowOf(plot, Color.Blue));
            frame.SetStackPositionByDataVector(frame.AllDataVectors[0]);
            Assert.Equal(0, scrollBar.Value);

            // The top band's lock glyph locks the first curve; scaling leaves it as it is.
            TestData.Mouse(plot, "OnMouseDown", plot.Width - plot.CurveIndent - 7, 7);
            Assert.True(((ICurveDisplayInterface)frame.AllCurves[0]).Locked);
            // The locked curve 0 keeps its limits, while curve 1 is fitted to its flat data, 0.5
            // to 0.5, and takes the new X.
            frame.FullScaleCurves();
            frame.SetXLimits(2, 4);
            Assert.Equal(new double[] { 0, 10, 1, 0 }, TestData.CurveLimits(frame, 0));
            Assert.Equal(new double[] { 2, 4, 0.5, 0.5 }, TestData.CurveLimits(frame, 1));

            frame.StackCurves = false;
            Assert.False(scrollBar.Visible);
        }
    }
}
