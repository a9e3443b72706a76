/*
 * Drives the frame's overview strip with simulated mouse events, then checks the limits the frame
 * reports and raises. LineFrame builds a 400 by 300 frame holding y = x on [0, 10], showing X from
 * 2 to 4 and Y from 8 down to 2, and returns the strip read from a private field. Window reads the
 * strip's private pixel rectangle for the shown window, and Drag sends a press, one move and a
 * release, so each gesture is a single jump of the pointer. The slide test runs the frame's timer
 * handler by hand.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using Xunit;

using DataVectorInterfaces;
using Display2DTools;
using ParamObj;

namespace Display2D.Tests
{
    /// <summary>
    /// The overview strip and its slide button through the frame.
    /// </summary>
    public class FrameStripTests
    {
        /// <summary>
        /// y = x on [0, 10] shown from 2 to 4, and its strip.
        /// </summary>
        private static Display2DFrame LineFrame(out XViewControl Strip)
        {
            Display2DFrame frame = TestData.NewFrame();
            frame.AddDataVector(TestData.Line(new double[] { 0, 10 }, new double[] { 0, 10 }));
            // The arguments are in GetLimits order: left 2, right 4, top 8, bottom 2.
            frame.SetLimits(2, 4, 8, 2);
            Strip = (XViewControl)TestData.Field(frame, "xViewControl");
            return frame;
        }

        private static RectangleF Window(XViewControl Strip)
        {
            return (RectangleF)typeof(XViewControl).GetProperty("DisplayWindow", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Strip);
        }

        private static void Drag(XViewControl Strip, float X, float Y, float ByX, float ByY)
        {
            // Only one move is sent, so the whole offset lands in a single step between press and
            // release.
            TestData.Mouse(Strip, "OnMouseDown", X, Y);
            TestData.Mouse(Strip, "OnMouseMove", X + ByX, Y + ByY);
            TestData.Mouse(Strip, "OnMouseUp", X + ByX, Y + ByY);
        }

        [Fact]
        public void StripMouse_PansAndZoomsX()
        {
            XViewControl strip;
            Display2DFrame frame = LineFrame(out strip);
            // Top and bottom get their values only from the GetLimits calls below.
            double left = 0, right = 0, top, bottom;
            frame.OnXLimitsChangedHandler += delegate(double Left, double Right) { left = Left; right = Right; };
            RectangleF window = Window(strip);
            // The X span of 10 spread over the pixel count the test assumes for the strip's track;
            // a drag of N pixels should move the limits by N times this value.
            double valuePerPixel = 10.0 / (strip.Width - 2 * 12 - 1);

            // The body pans: the pointer's way in values, width kept.
            Drag(strip, (window.Left + window.Right) / 2, (window.Top + window.Bottom) / 2, 10, 0);
            Assert.Equal(2 + 10 * valuePerPixel, left, 6);
            Assert.Equal(4 + 10 * valuePerPixel, right, 6);
            // The frame's own limits must agree with what the event reported, and the pan must
            // leave Y at 8 and 2.
            frame.GetLimits(out left, out right, out top, out bottom);
            Assert.Equal(2 + 10 * valuePerPixel, left, 6);
            Assert.Equal(new double[] { 8, 2 }, new double[] { top, bottom });

            // The tooltips follow the region under the pointer.
            frame.XViewPanToolTip = "Pan";
            frame.XViewXZoomToolTip = "Zoom X";
            // One digit matches the F1 format the expected pan text is built with.
            frame.XViewNumXDigits = 1;
            // The pan moved the window, so its rectangle is read again before pointing at it.
            window = Window(strip);
            ToolTip toolTip = (ToolTip)TestData.Field(strip, "m_ToolTip");
            TestData.Mouse(strip, "OnMouseMove", (window.Left + window.Right) / 2, (window.Top + window.Bottom) / 2);
            Assert.Equal("Pan " + left.ToString("F1") + " - " + right.ToString("F1"), toolTip.GetToolTip(strip));
            TestData.Mouse(strip, "OnMouseMove", window.Right, (window.Top + window.Bottom) / 2);
            Assert.Equal("Zoom X", toolTip.GetToolTip(strip));

            // The right edge zooms; it stops short of the left edge.
            Drag(strip, window.Right, (window.Top + window.Bottom) / 2, -500, 0);
            frame.GetLimits(out left, out right, out top, out bottom);
            Assert.Equal(4 * valuePerPixel, right - left, 6);

            // The left arrow steps back by half the window.
            double width = right - left;
            double oldLeft = left;
            // A press 3 pixels in from the strip's left edge, halfway down, lands on the left
            // arrow.
            TestData.Mouse(strip, "OnMouseDown", 3, strip.Height / 2);
            frame.GetLimits(out left, out right, out top, out bottom);
            Assert.Equal(oldLeft - width / 2, left, 6);
            Assert.Equal(width, right - left, 6);
        }

        [Fact]
        public void StripYEdge_ZoomsYClampedByScaleRange()
        {
            XViewControl strip;
            Display2DFrame frame = LineFrame(out strip);
            double left, right, top, bottom;
            RectangleF window = Window(strip);

            // The strip's height is the data's extent, 0 to 10.
            Drag(strip, (window.Left + window.Right) / 2, window.Bottom, 0, 1);
            frame.GetLimits(out left, out right, out top, out bottom);
            Assert.Equal(8, top);
            Assert.Equal(2 - 10.0 / (strip.Height - 1), bottom, 6);

            // With the scale range for AxisTypes.Unknown set to 0 to 9, the upward drag below has
            // to stop at 9, even though the data reaches 10.
            frame.ScaleRanges[AxisTypes.Unknown] = new ScaleRange(0, 9);
            // The first drag changed the window, so its rectangle is read again.
            window = Window(strip);
            // A drag up by the strip's full height would push top past any value the strip shows,
            // so the clamp alone decides the result.
            Drag(strip, (window.Left + window.Right) / 2, window.Top, 0, -strip.Height);
            frame.GetLimits(out left, out right, out top, out bottom);
            Assert.Equal(9, top);
            // The strip's own window keeps left 2 and right 4 through a Y zoom and takes the
            // clamped top of 9.
            Assert.Equal(new double[] { 2, 4, 9 }, new double[] { TestData.StripWindow(frame)[0], TestData.StripWindow(frame)[1], TestData.StripWindow(frame)[2] });
        }

        [Fact]
        public void SlideButton_HidesAndBringsBackStrip()
        {
            XViewControl strip;
            Display2DFrame frame = LineFrame(out strip);
            Button slide = (Button)TestData.Field(frame, "buttonXViewSlide");
            Timer timer = (Timer)TestData.Field(frame, "timerSlider");
            MethodInfo tick = typeof(Display2DFrame).GetMethod("timerSlider_Tick", BindingFlags.Instance | BindingFlags.NonPublic);
            Control plot = (Control)TestData.Field(frame, "curveControl");
            // Recorded so the second click can be checked for putting the strip and plot back
            // exactly.
            int stripLeft = strip.Left;
            int plotHeight = plot.Height;

            slide.PerformClick();
            // No message loop runs here, so the timer never fires on its own; the tick handler is
            // called directly until the slide stops the timer, and the limit of 100 keeps the loop
            // finite.
            for (int i = 0; i < 100 && timer.Enabled; i++)
                tick.Invoke(frame, new object[] { timer, System.EventArgs.Empty });
            Assert.False(timer.Enabled);
            Assert.True(frame.XViewHidden);
            // Hidden means the strip has moved past the frame's right edge and the plot has grown
            // into the space it left.
            Assert.True(strip.Left > frame.Width);
            Assert.True(plot.Height > plotHeight);

            slide.PerformClick();
            for (int i = 0; i < 100 && timer.Enabled; i++)
                tick.Invoke(frame, new object[] { timer, System.EventArgs.Empty });
            Assert.False(frame.XViewHidden);
            Assert.Equal(stripLeft, strip.Left);
            Assert.Equal(plotHeight, plot.Height);
        }
    }
}
