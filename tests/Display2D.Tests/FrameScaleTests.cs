/*
 * Checks how Display2DFrame sets each curve's X and Y limits: directly, through ScaleRanges
 * clamps, through each DisplayScaleMode, with a reversed X, without data, with AutoFullScale and
 * by wheel and region zoom. Most tests start from the two lines of TwoLines, whose known extremes
 * make each expected limit a small hand calculation. Results are read back as [left, right, top,
 * bottom], from TestData.CurveLimits for one curve and from TestData.StripWindow for the strip.
 * Several steps depend on order, because a mode set later starts from the limits the earlier steps
 * left.
 */
using System;
using System.Windows.Forms;

using Xunit;

using DataVectorBaseItems;
using DataVectorInterfaces;
using NorleriaDefines;
using ParamObj;

namespace Display2D.Tests
{
    /// <summary>
    /// Limits, scale modes and scale ranges through the frame.
    /// </summary>
    public class FrameScaleTests
    {
        /// <summary>
        /// Two curves: y = x on [0, 4] and y = -2x on [1, 3].
        /// </summary>
        private static Display2DFrame TwoLines()
        {
            Display2DFrame frame = TestData.NewFrame();
            frame.AddDataVector(TestData.Line(new double[] { 0, 1, 2, 3, 4 }, new double[] { 0, 1, 2, 3, 4 }));
            // The second line covers only x from 1 to 3 and lies below zero, so unions and
            // per-curve fits differ from the first line's.
            frame.AddDataVector(TestData.Line(new double[] { 1, 2, 3 }, new double[] { -2, -4, -6 }));
            return frame;
        }

        [Fact]
        public void SetLimits_KeepStripInStep()
        {
            Display2DFrame frame = TwoLines();
            double left, right, top, bottom;

            // Starting in CommonScale shows that an explicit SetLimits switches the mode to
            // Manual.
            frame.DisplayScaleMode = DisplayScaleModes.CommonScale;
            Assert.True(frame.SetLimits(1, 3, 2, -2));
            Assert.True(frame.GetLimits(out left, out right, out top, out bottom));
            Assert.Equal(new double[] { 1, 3, 2, -2 }, new double[] { left, right, top, bottom });
            Assert.Equal(new double[] { 1, 3, 2, -2 }, TestData.StripWindow(frame));
            Assert.Equal(DisplayScaleModes.Manual, frame.DisplayScaleMode);
            Display2DControls.AxisControl xAxis = (Display2DControls.AxisControl)TestData.Field(frame, "axisControlX");
            Display2DControls.AxisControl yAxis = (Display2DControls.AxisControl)TestData.Field(frame, "axisControlY");
            // The axis controls hold Y low to high, -2 to 2, while the limits give top first.
            Assert.Equal(new double[] { 1, 3, -2, 2 }, new double[] { xAxis.First, xAxis.Last, yAxis.First, yAxis.Last });

            // Only X changes, for the strip and each curve; Y stays 2 to -2.
            frame.SetXLimits(2, 4);
            Assert.Equal(new double[] { 2, 4, 2, -2 }, TestData.StripWindow(frame));
            Assert.Equal(new double[] { 2, 4, 2, -2 }, TestData.CurveLimits(frame, 1));

            // Without a vector the new Y reaches the strip and curve 0; with a vector only that
            // curve's Y changes.
            frame.SetYLimits(5, 1);
            Assert.Equal(new double[] { 2, 4, 5, 1 }, TestData.StripWindow(frame));
            frame.SetYLimits(frame.AllDataVectors[1], 0, -1);
            Assert.Equal(new double[] { 2, 4, 5, 1 }, TestData.CurveLimits(frame, 0));
            Assert.Equal(new double[] { 2, 4, 0, -1 }, TestData.CurveLimits(frame, 1));

            // The selected curve's limits are the display's.
            frame.SetSelectedCurve(frame.AllDataVectors[1], true);
            Assert.True(frame.GetLimits(out left, out right, out top, out bottom));
            Assert.Equal(new double[] { 0, -1 }, new double[] { top, bottom });
        }

        [Fact]
        public void ScaleRange_ClampsEveryYLimit()
        {
            Display2DFrame frame = TwoLines();
            // A range under AxisTypes.Unknown clamps the Y limits of these curves to [-3, 3].
            frame.ScaleRanges[AxisTypes.Unknown] = new ScaleRange(-3, 3);

            // A request for 10 to -10 comes out as 3 to -3, for the strip and for curve 1.
            frame.SetYLimits(10, -10);
            Assert.Equal(new double[] { 3, -3 }, new double[] { TestData.StripWindow(frame)[2], TestData.StripWindow(frame)[3] });
            Assert.Equal(new double[] { 0, 4, 3, -3 }, TestData.CurveLimits(frame, 1));

            // The fit is clamped: y = x on [0, 4] fits 4 to 0 and becomes 3 to 0; y = -2x fits -2
            // to -6 and becomes -2 to -3.
            frame.FullScaleCurves();
            Assert.Equal(new double[] { 0, 4, 3, 0 }, TestData.CurveLimits(frame, 0));
            Assert.Equal(new double[] { 0, 4, -2, -3 }, TestData.CurveLimits(frame, 1));

            // A unit without a range passes through.
            IVectorAxis axis = null;
            frame.AllDataVectors[0].GetAxisByType(DimensionTypes.ddtNormal, ref axis);
            // Once the first curve's Y axis is Amplitude, no range applies to it, so it keeps 10
            // to -10 while curve 1 is still clamped.
            axis.AxisUnit = AxisTypes.Amplitude;
            frame.SetLimits(0, 4, 10, -10);
            Assert.Equal(new double[] { 0, 4, 10, -10 }, TestData.CurveLimits(frame, 0));
            Assert.Equal(new double[] { 0, 4, 3, -3 }, TestData.CurveLimits(frame, 1));
        }

        [Fact]
        public void DisplayScaleMode_AppliesEachMode()
        {
            Display2DFrame frame = TwoLines();

            // FitDisplay: the union of X, each curve fitted to its own data.
            frame.SetXLimits(2, 3);
            // The earlier 2 to 3 window is dropped: X becomes the union 0 to 4, and each Y spans
            // its curve's full data.
            frame.DisplayScaleMode = DisplayScaleModes.FitDisplay;
            Assert.Equal(new double[] { 0, 4, 4, 0 }, TestData.CurveLimits(frame, 0));
            Assert.Equal(new double[] { 0, 4, -2, -6 }, TestData.CurveLimits(frame, 1));
            Assert.Equal(DisplayScaleModes.FitDisplay, frame.DisplayScaleMode);

            // FitAll: X kept, each curve fitted to its data in range.
            frame.SetXLimits(0, 2);
            // X stays 0 to 2; curve 1 has points only at x 1 and 2, so its Y is -2 to -4.
            frame.DisplayScaleMode = DisplayScaleModes.FitAll;
            Assert.Equal(new double[] { 0, 2, 2, 0 }, TestData.CurveLimits(frame, 0));
            Assert.Equal(new double[] { 0, 2, -2, -4 }, TestData.CurveLimits(frame, 1));

            // CommonScale: X kept, one Y range for all.
            frame.DisplayScaleMode = DisplayScaleModes.CommonScale;
            Assert.Equal(new double[] { 0, 2, 2, -4 }, TestData.CurveLimits(frame, 0));
            Assert.Equal(new double[] { 0, 2, 2, -4 }, TestData.CurveLimits(frame, 1));

            // CommonDisplay: the union of X and one Y range for all.
            frame.DisplayScaleMode = DisplayScaleModes.CommonDisplay;
            Assert.Equal(new double[] { 0, 4, 4, -6 }, TestData.CurveLimits(frame, 1));
            Assert.Equal(new double[] { 0, 4, 4, -6 }, TestData.StripWindow(frame));

            // OffsetScale: each range grows by half its height, the first curve upwards, the last downwards.
            frame.DisplayScaleMode = DisplayScaleModes.OffsetScale;
            Assert.Equal(new double[] { 0, 4, 9, -6 }, TestData.CurveLimits(frame, 0));
            Assert.Equal(new double[] { 0, 4, 4, -11 }, TestData.CurveLimits(frame, 1));
            // Works on the current limits: curve 0's 9 to -6 is 15 high, so its bottom falls by
            // 7.5 to -13.5.
            frame.OffsetScaleCurves(true);
            Assert.Equal(new double[] { 0, 4, 9, -13.5 }, TestData.CurveLimits(frame, 0));

            // Switching to Manual leaves the limits as they are.
            frame.DisplayScaleMode = DisplayScaleModes.Manual;
            Assert.Equal(new double[] { 0, 4, 9, -13.5 }, TestData.CurveLimits(frame, 0));
        }

        [Fact]
        public void ReversedX_KeepsItsDirection()
        {
            Display2DFrame frame = TestData.NewFrame();
            frame.AddDataVector(TestData.Line(new double[] { 0, 1, 2 }, new double[] { 0, 1, 0 }), 4, 0);
            frame.AddDataVector(TestData.Line(new double[] { 1, 2, 3 }, new double[] { 0, 2, 0 }));

            // X spans the union 0 to 3 but runs right to left as 3 to 0 for both curves, while
            // each Y is fitted to its own data.
            frame.FullDisplayCurves();
            Assert.Equal(new double[] { 3, 0, 1, 0 }, TestData.CurveLimits(frame, 0));
            Assert.Equal(new double[] { 3, 0, 2, 0 }, TestData.CurveLimits(frame, 1));

            // With Y also set bottom-up, FullScaleCurves keeps both directions for curve 1.
            frame.SetLimits(3, 0, 0, 2);
            frame.FullScaleCurves();
            Assert.Equal(new double[] { 3, 0, 0, 2 }, TestData.CurveLimits(frame, 1));
        }

        [Fact]
        public void ScaleModes_WithoutCurves_ChangeNothing()
        {
            Display2DFrame frame = TestData.NewFrame();
            // An empty vector: none of the scaling calls below changes its default limits of 0 to
            // 100 by 1 to 0.
            frame.AddDataVector(new GeneralContinuousDataVector());
            double left, right, top, bottom;

            frame.FullDisplayCurves();
            frame.CommonDisplayCurves();
            frame.CommonScaleCurves();
            frame.FullScaleCurves();
            frame.OffsetScaleCurves();
            Assert.Equal(new double[] { 0, 100, 1, 0 }, TestData.CurveLimits(frame, 0));

            frame.ClearAllCurves();
            // With no curves, GetLimits returns false and the strip window stays at zeros.
            Assert.False(frame.GetLimits(out left, out right, out top, out bottom));
            frame.FullDisplayCurves();
            Assert.Equal(new double[] { 0, 0, 0, 0 }, TestData.StripWindow(frame));
        }

        [Fact]
        public void AutoFullScale_FitsNewData()
        {
            Display2DFrame frame = TestData.NewFrame();
            frame.AddDataVector(TestData.Line(new double[] { 0, 1, 2 }, new double[] { 0, 1, 2 }));
            // Limits are set by hand first, so turning AutoFullScale on visibly refits them.
            frame.SetLimits(0, 1, 10, -10);

            frame.AutoFullScale = true;
            // Y is refitted to the data within X 0 to 1.
            Assert.Equal(new double[] { 0, 1, 1, 0 }, TestData.CurveLimits(frame, 0));
            // A vector is fitted as it is added: its points at x 0 and 1 give 5 to 3.
            frame.AddDataVector(TestData.Line(new double[] { 0, 1, 2 }, new double[] { 5, 3, 0 }));
            Assert.Equal(new double[] { 0, 1, 5, 3 }, TestData.CurveLimits(frame, 1));
            // Replacing the data refits too: the values 7 and 8 give 8 to 7.
            frame.ReplaceData(frame.AllDataVectors[1], TestData.Line(new double[] { 0, 1 }, new double[] { 7, 8 }));
            Assert.Equal(new double[] { 0, 1, 8, 7 }, TestData.CurveLimits(frame, 1));
        }

        /// <summary>
        /// Gives the frame's mouse wheel to a test.
        /// </summary>
        private class WheelFrame : Display2DFrame
        {
            public void Wheel(MouseEventArgs e)
            {
                // Exposes the protected OnMouseWheel.
                OnMouseWheel(e);
            }
        }

        [Fact]
        public void MouseWheelAndRegion_ZoomAboutThePointer()
        {
            WheelFrame frame = new WheelFrame();
            frame.Size = new System.Drawing.Size(400, 300);
            frame.AddDataVector(TestData.Line(new double[] { 0, 10 }, new double[] { 0, 1 }));
            frame.SetLimits(0, 10, 1, 0);
            Control plot = (Control)TestData.Field(frame, "curveControl");

            // The pointer at the plot's left edge stays on 0; one notch forward zooms in to 0.8, and
            // the strip's window follows.
            frame.Wheel(new MouseEventArgs(MouseButtons.None, 0, plot.Left, 10, 120));
            // The comparer absorbs floating point error in the zoom.
            Assert.Equal(new double[] { 0, 8 }, new double[] { TestData.CurveLimits(frame, 0)[0], TestData.CurveLimits(frame, 0)[1] }, new ToleranceComparer(1e-9));
            Assert.Equal(new double[] { 0, 8, 1, 0 }, TestData.StripWindow(frame), new ToleranceComparer(1e-9));

            // The region is given in plot pixels: the left half of the columns and every row, so X
            // shrinks to about half of 0 to 8, within 0.02 for pixel rounding.
            frame.SetRegion(0, (plot.Width - 1) / 2, 0, plot.Height - 1);
            double[] limits = TestData.CurveLimits(frame, 0);
            Assert.Equal(new double[] { 0, 4, 1, 0 }, limits, new ToleranceComparer(0.02));
            // The strip takes exactly the curve's new right limit.
            Assert.Equal(new double[] { 0, limits[1], 1, 0 }, TestData.StripWindow(frame));
        }

        /// <summary>
        /// Treats doubles within a fixed absolute distance as equal.
        /// </summary>
        private class ToleranceComparer : System.Collections.Generic.IEqualityComparer<double>
        {
            private double m_Tolerance;

            public ToleranceComparer(double Tolerance)
            {
                m_Tolerance = Tolerance;
            }

            public bool Equals(double x, double y)
            {
                return Math.Abs(x - y) <= m_Tolerance;
            }

            public int GetHashCode(double obj)
            {
                // A constant hash keeps any two values that compare equal on the same hash, as
                // IEqualityComparer requires.
                return 0;
            }
        }
    }
}
