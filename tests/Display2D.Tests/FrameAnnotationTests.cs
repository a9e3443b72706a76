/*
 * Builds a frame with one flat curve that carries a rectangle annotation and a band annotation,
 * then checks both in two ways: by drawing the curve control into a bitmap and testing two pixel
 * colours, and by simulated mouse drags that should move the annotations in data units.
 * AnnotatedFrame fixes both axes to [0, 10] so that PixelX and PixelY can map data to pixels
 * directly, and every assertion relies on that mapping. The show, hide, enable and disable
 * switches are applied one after another, so each expected result depends on the switches the
 * earlier steps left set.
 */
using System.Drawing;

using Xunit;

using DataVectorBaseItems;
using DataVectorInterfaces;
using Display2DControls;

namespace Display2D.Tests
{
    /// <summary>
    /// Annotations through the frame and the AnnotationDrawObjects it creates.
    /// </summary>
    public class FrameAnnotationTests
    {
        /// <summary>
        /// y = 0 on [0, 10] shown in [0, 10] x [10, 0], with a magenta rectangle from (2, 8) to
        /// (4, 6) and a cyan band of class 1 from 6 to 7.
        /// </summary>
        private static Display2DFrame AnnotatedFrame(out CurveControl Plot)
        {
            Display2DFrame frame = TestData.NewFrame();
            GeneralContinuousDataVector vector = TestData.Line(new double[] { 0, 10 }, new double[] { 0, 0 });
            // The rectangle spans X 2 to 4 and Y 6 to 8, with its upper-left corner at (2, 8) and
            // Height counting down from UpperLeftY.
            vector.Annotations.Add(new AnnotationAttribute { AnnotationType = (int)AnnotationTypes.Rectangle, UpperLeftX = 2, UpperLeftY = 8, Width = 2, Height = 2, LineColor = Color.Magenta });
            // The band sets only X and Width, so it covers X 6 to 7 over the whole plot height;
            // its UpperLeftY stays 0, which the drag test checks.
            vector.Annotations.Add(new AnnotationAttribute { AnnotationType = (int)AnnotationTypes.Segments, StyleClass = 1, UpperLeftX = 6, Width = 1, LineColor = Color.Cyan });
            // Cleared after the annotations are added, so the HasChanged assertion in the drag
            // test can pass only if the drag itself marks the vector changed.
            vector.HasChanged = false;
            frame.AddDataVector(vector);
            // Left 0, Right 10, Top 10, Bottom 0, the orientation that PixelX and PixelY assume.
            frame.SetLimits(0, 10, 10, 0);
            Plot = (CurveControl)TestData.Field(frame, "curveControl");
            return frame;
        }

        private static float PixelX(CurveControl Plot, double X)
        {
            // Maps X in [0, 10] onto pixels 0 to Width - 1; with a width of 101, X = 2 gives 20.
            return (float)(X * (Plot.Width - 1) / 10);
        }

        private static float PixelY(CurveControl Plot, double Y)
        {
            // Inverts Y because the top row shows Top = 10; with a height of 101, Y = 7 gives 30
            // and Y = 0 gives the bottom row, 100.
            return (float)((10 - Y) * (Plot.Height - 1) / 10);
        }

        /// <summary>
        /// Whether the rectangle's left edge at (2, 7) and the band's left edge at (6, 5) are drawn.
        /// </summary>
        private static bool[] Drawn(CurveControl Plot)
        {
            using (Bitmap bitmap = new Bitmap(Plot.Width, Plot.Height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    Plot.Draw(g, true, false);
                // The first flag samples the midpoint of the rectangle's left edge. The second
                // needs the band's colour both at Y = 5 and on the top row, which shows the band
                // is drawn over the full height rather than as a box.
                return new bool[]
                {
                    bitmap.GetPixel((int)PixelX(Plot, 2), (int)PixelY(Plot, 7)).ToArgb() == Color.Magenta.ToArgb(),
                    bitmap.GetPixel((int)PixelX(Plot, 6), (int)PixelY(Plot, 5)).ToArgb() == Color.Cyan.ToArgb() && bitmap.GetPixel((int)PixelX(Plot, 6), 0).ToArgb() == Color.Cyan.ToArgb()
                };
            }
        }

        [Fact]
        public void Annotations_DrawnAndHidden()
        {
            CurveControl plot;
            Display2DFrame frame = AnnotatedFrame(out plot);
            // The frame's meta control with ID 1 is expected to be the annotation drawer.
            Assert.IsType<AnnotationDrawObjects>(frame.GetMetaControlByID(1));
            Assert.Equal(new[] { true, true }, Drawn(plot));

            frame.ShowOrHideAnnotation(AnnotationTypes.Rectangle, false);
            Assert.Equal(new[] { false, true }, Drawn(plot));
            frame.ShowOrHideAnnotation(AnnotationTypes.Rectangle, true);
            // Hiding class 2 of the segment type leaves the class 1 band drawn, so hiding goes by
            // type and class together.
            frame.ShowOrHideAnnotation(AnnotationTypes.Segments, 2, false);
            Assert.Equal(new[] { true, true }, Drawn(plot));
            frame.ShowOrHideAnnotation(AnnotationTypes.Segments, 1, false);
            Assert.Equal(new[] { true, false }, Drawn(plot));
            // The band's class is still hidden here, so turning off the rectangle's own Visible
            // leaves nothing drawn.
            frame.AllDataVectors[0].Annotations[0].Visible = false;
            Assert.Equal(new[] { false, false }, Drawn(plot));
            frame.AllDataVectors[0].Annotations[0].Visible = true;

            // With no curve selected, selected-only mode hides every annotation; selecting the
            // curve brings the rectangle back, while the band stays hidden by its class.
            frame.ShowSelectedAnnotationOnly = true;
            Assert.Equal(new[] { false, false }, Drawn(plot));
            frame.SetSelectedCurve(frame.AllDataVectors[0], true);
            Assert.Equal(new[] { true, false }, Drawn(plot));
            frame.ShowAnnotation = false;
            Assert.Equal(new[] { false, false }, Drawn(plot));
        }

        [Fact]
        public void PointerDrag_MovesEnabledAnnotations()
        {
            CurveControl plot;
            Display2DFrame frame = AnnotatedFrame(out plot);
            IAnnotationAttribute rectangle = frame.AllDataVectors[0].Annotations[0];
            IAnnotationAttribute band = frame.AllDataVectors[0].Annotations[1];
            System.Action<double, double> drag = delegate(double X, double Y)
            {
                // Each drag presses at (X, Y), then moves and releases one data unit right and one
                // unit down, so a grabbed annotation should shift by +1 in X and -1 in Y.
                TestData.Mouse(plot, "OnMouseDown", PixelX(plot, X), PixelY(plot, Y));
                TestData.Mouse(plot, "OnMouseMove", PixelX(plot, X + 1), PixelY(plot, Y - 1));
                TestData.Mouse(plot, "OnMouseUp", PixelX(plot, X + 1), PixelY(plot, Y - 1));
            };

            drag(3, 7);
            // One decimal place of tolerance allows for pixel rounding; the rectangle's corner
            // moves from (2, 8) to (3, 7).
            Assert.Equal(3, rectangle.UpperLeftX, 1);
            Assert.Equal(7, rectangle.UpperLeftY, 1);
            Assert.True(frame.AllDataVectors[0].HasChanged);

            // A band moves along X only.
            drag(6.5, 5);
            Assert.Equal(7, band.UpperLeftX, 1);
            Assert.Equal(0, band.UpperLeftY);

            // Disabled by type and class, by type, or all: left where they are.
            frame.EnableOrDisableAnnotation(AnnotationTypes.Segments, 1, false);
            // (7.5, 5) lies inside the band's new span of 7 to 8, so this drag would move the band
            // if class 1 were still enabled.
            drag(7.5, 5);
            frame.EnableOrDisableAnnotation(AnnotationTypes.Rectangle, false);
            // (4, 6) lies inside the moved rectangle, which now spans X 3 to 5 and Y 5 to 7.
            drag(4, 6);
            frame.EnableOrDisableAnnotation(AnnotationTypes.Rectangle, true);
            frame.EnableAnnotation = false;
            // The rectangle type is enabled again, so only the global switch keeps this drag from
            // moving it.
            drag(4, 6);
            Assert.Equal(new double[] { 3, 7, 7 }, new double[] { System.Math.Round(rectangle.UpperLeftX, 1), System.Math.Round(rectangle.UpperLeftY, 1), System.Math.Round(band.UpperLeftX, 1) });
        }
    }
}
