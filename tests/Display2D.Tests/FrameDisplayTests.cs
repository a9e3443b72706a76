/*
 * Exercises a Display2DFrame through its public calls and a few protected overrides: selection and
 * its change event, then hiding, deleting, colouring, reordering and fading curves. It then draws
 * the frame into a 400 by 300 bitmap and counts pixels of chosen colours to see how each curve
 * state shows. ThreeCurves and the shared TestData helpers build the frames, and the caller's list
 * keeps vectors in the order added, so its indexes can be compared with AllCurves and
 * AllDataVectors. Drag and drop goes through a subclass that raises OnDragDrop, and the designer
 * test hosts the frame on a DesignSurface.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

using Xunit;

using DataVectorBaseItems;
using DataVectorInterfaces;
using DisplayBaseItems;

namespace Display2D.Tests
{
    /// <summary>
    /// Curve state, drawing, drag and drop and the designer through the frame.
    /// </summary>
    public class FrameDisplayTests
    {
        /// <summary>
        /// Fills the caller's list while adding, so Vectors[i] is the vector behind AllCurves[i];
        /// the list must come in empty, or Vectors[i] would point at an older entry.
        /// </summary>
        private static Display2DFrame ThreeCurves(List<IDataVector> Vectors)
        {
            Display2DFrame frame = TestData.NewFrame();
            for (int i = 0; i < 3; i++)
            {
                Vectors.Add(TestData.Sine(15, i + 1, 0.25));
                frame.AddDataVector(Vectors[i]);
            }
            return frame;
        }

        [Fact]
        public void Selection_ByCall_RaisesChanges()
        {
            List<IDataVector> vectors = new List<IDataVector>();
            Display2DFrame frame = ThreeCurves(vectors);
            List<IDataVector> reported = new List<IDataVector>();
            // Records every argument the event passes, so the last assertion checks both how often
            // it fired and in what order.
            frame.OnChangeSelectedHandler += vector => reported.Add(vector);

            // True replaces the selection; the three checks that follow show that the selected
            // vector, its index and the curve object all agree.
            frame.SetSelectedCurve(vectors[1], true);
            Assert.Same(vectors[1], frame.SelectedDataVector);
            Assert.Equal(1, frame.SelectedCurveIndex);
            Assert.Same(frame.AllCurves[1], frame.SelectedCurve);

            // False adds to the selection; repeating it for the same vector keeps a single entry
            // and raises no second event.
            frame.SetSelectedCurve(vectors[2], false);
            frame.SetSelectedCurve(vectors[2], false);
            Assert.Equal(new IDataVector[] { vectors[1], vectors[2] }, frame.SelectedDataVectors);

            // Selecting with true again drops both earlier vectors.
            frame.SetSelectedCurve(vectors[0], true);
            Assert.Equal(new IDataVector[] { vectors[0] }, frame.SelectedDataVectors);

            // Deselecting twice reports null only once, and SelectedCurveIndex drops to -1 when
            // nothing is selected.
            frame.DeSelectAllCurves();
            frame.DeSelectAllCurves();
            Assert.Null(frame.SelectedDataVector);
            Assert.Equal(-1, frame.SelectedCurveIndex);
            // Four events, one per real change; neither the repeated add of vectors[2] nor the
            // second DeSelectAllCurves reports anything.
            Assert.Equal(new IDataVector[] { vectors[1], vectors[2], vectors[0], null }, reported);
        }

        [Fact]
        public void HideDeleteColourAndPosition()
        {
            List<IDataVector> vectors = new List<IDataVector>();
            Display2DFrame frame = ThreeCurves(vectors);

            frame.SetSelectedCurve(vectors[0], true);
            // Hiding the selected curve also clears the selection, so SelectedCurve is null
            // afterwards.
            frame.HideSelectedCurve();
            Assert.True(frame.AllCurves[0].Hidden);
            Assert.Null(frame.SelectedCurve);
            // False shows every curve again.
            frame.HideAllCurves(false);
            Assert.DoesNotContain(frame.AllCurves, curve => curve.Hidden);

            frame.SetSelectedCurve(vectors[1], true);
            // After the delete, the indexes shift: vectors[2] is now at index 1 of AllDataVectors
            // and AllCurves.
            frame.DeleteSelectedCurve();
            Assert.Equal(new IDataVector[] { vectors[0], vectors[2] }, frame.AllDataVectors);

            // SetCurveColor returns whether the vector is shown, so the deleted vectors[1] gives
            // false; the Lime curve is AllCurves[1], the former vectors[2].
            Assert.True(frame.SetCurveColor(vectors[2], Color.Lime));
            Assert.False(frame.SetCurveColor(vectors[1], Color.Lime));
            Assert.Equal(Color.Lime, frame.AllCurves[1].CurveColor);
            // ColorList is indexed by curve position: writing entry 1 and calling
            // UpdateFromColorList recolours AllCurves[1].
            frame.ColorList[1] = Color.Gold;
            frame.UpdateFromColorList();
            Assert.Equal(Color.Gold, frame.AllCurves[1].CurveColor);

            // Moving vectors[2] to the front succeeds; index 2 is past the two remaining curves,
            // and the deleted vectors[1] is not shown, so both of those calls return false.
            Assert.True(frame.SetCurvePosition(vectors[2], 0));
            Assert.False(frame.SetCurvePosition(vectors[0], 2));
            Assert.False(frame.SetCurvePosition(vectors[1], 0));
            Assert.Equal(new IDataVector[] { vectors[2], vectors[0] }, frame.AllDataVectors);

            // Fades only vectors[0], which now sits at index 1.
            frame.DrawCurveFaded(true, vectors[0]);
            Assert.Equal(new bool[] { false, true }, new bool[] { frame.AllCurves[0].Faded, frame.AllCurves[1].Faded });
            frame.SetFadedForAllCurves(false);
            Assert.DoesNotContain(frame.AllCurves, curve => curve.Faded);
        }

        /// <summary>
        /// Counts the pixels of one colour in a Draw of the frame.
        /// </summary>
        private static int CountPixels(Display2DFrame Frame, Color PixelColor)
        {
            int count = 0;
            // Draw is given the bitmap's size, so the counts depend on the drawing and not on the
            // frame's own size.
            using (Bitmap bitmap = new Bitmap(400, 300))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    Frame.Draw(g, 400, 300);

                // ARGB values are compared because Color equality also compares names, and the
                // known colour Lime would not equal a pixel's unnamed colour.
                for (int x = 0; x < bitmap.Width; x++)
                    for (int y = 0; y < bitmap.Height; y++)
                        if (bitmap.GetPixel(x, y).ToArgb() == PixelColor.ToArgb())
                            count++;
            }
            return count;
        }

        [Fact]
        public void Draw_ShowsCurvesInTheirState()
        {
            Display2DFrame frame = TestData.NewFrame();
            GeneralContinuousDataVector vector = TestData.Sine(50, 1, 0.1);
            // A white background keeps the background out of the colour counts below.
            frame.BackColor = Color.White;
            frame.AddDataVector(vector);
            frame.SetCurveColor(vector, Color.Lime);

            // More than 200 Lime pixels shows that the curve is drawn in its own colour.
            Assert.True(CountPixels(frame, Color.Lime) > 200);

            // Once selected, the curve is drawn red, so no Lime pixel is left.
            frame.SetSelectedCurve(vector, true);
            Assert.Equal(0, CountPixels(frame, Color.Lime));
            Assert.True(CountPixels(frame, Color.Red) > 200);

            // With UseBackgroundSelectedColor, the area behind a selected curve is filled
            // Cornsilk, more than 10000 of the 120000 pixels.
            frame.UseBackgroundSelectedColor = true;
            Assert.True(CountPixels(frame, Color.Cornsilk) > 10000);

            frame.DeSelectAllCurves();
            // The wash shows as over 1000 pixels of a pale green tint.
            frame.ShowColorWash = true;
            Assert.True(CountPixels(frame, Color.FromArgb(191, 255, 191)) > 1000);

            // Faded curves leave no pure Lime pixel.
            frame.SetFadedForAllCurves(true);
            Assert.Equal(0, CountPixels(frame, Color.Lime));

            // With every curve hidden and the wash off, the paler tint is absent.
            frame.HideAllCurves(true);
            frame.ShowColorWash = false;
            Assert.Equal(0, CountPixels(frame, Color.FromArgb(170, 255, 170)));
        }

        [Fact]
        public void Draw_DirectionsAndOrder()
        {
            Display2DFrame frame = TestData.NewFrame();
            frame.BackColor = Color.White;
            // Two identical flat lines at y = 0 on [0, 1], so whichever is drawn later covers the
            // other exactly.
            frame.AddDataVector(TestData.Line(new double[] { 0, 1 }, new double[] { 0, 0 }));
            frame.AddDataVector(TestData.Line(new double[] { 0, 1 }, new double[] { 0, 0 }));
            // Top 1 and bottom -1 put y = 0 at mid height.
            frame.SetLimits(0, 1, 1, -1);
            frame.SetCurveColor(frame.AllDataVectors[0], Color.Lime);
            frame.SetCurveColor(frame.AllDataVectors[1], Color.Gold);
            frame.LineThickness = 3;

            // The later curve is drawn over the earlier one, unless DrawReverse.
            Assert.Equal(0, CountPixels(frame, Color.Lime));
            // DrawReverse swaps the order, so Lime now covers Gold.
            frame.DrawReverse = true;
            Assert.Equal(0, CountPixels(frame, Color.Gold));

            // Only the last curve drawn gets the wash.
            frame.ShowColorWash = true;
            // DrawReverse is still on, so the last curve drawn is the Lime one: only its tint
            // appears, and the gold tint does not.
            frame.DrawLastColorWash = true;
            Assert.Equal(0, CountPixels(frame, Color.FromArgb(255, 245, 191)));
            Assert.True(CountPixels(frame, Color.FromArgb(191, 255, 191)) > 1000);
        }

        [Fact]
        public void Draw_MapsByDirection()
        {
            Display2DFrame frame = TestData.NewFrame();
            // A line from (0, 0) to (0.9, 0.9) within limits [0, 2] x [2, 0] stays inside the
            // lower left quarter.
            frame.AddDataVector(TestData.Line(new double[] { 0, 0.9 }, new double[] { 0, 0.9 }));
            frame.SetLimits(0, 2, 2, 0);
            frame.SetCurveColor(frame.AllDataVectors[0], Color.Lime);
            // The plot and axis controls are private fields, reached by name through
            // TestData.Field.
            Display2DControls.CurveControl plot = (Display2DControls.CurveControl)TestData.Field(frame, "curveControl");
            Display2DControls.AxisControl xAxis = (Display2DControls.AxisControl)TestData.Field(frame, "axisControlX");
            Display2DControls.AxisControl yAxis = (Display2DControls.AxisControl)TestData.Field(frame, "axisControlY");

            // The line fills the lower left quarter, or the quarter the directions turn it to.
            Assert.Equal(new int[] { 1, 0, 0, 0 }, Quarters(frame, plot));
            // DrawLeftToRight off mirrors X, which moves the line to the lower right quarter.
            plot.DrawLeftToRight = false;
            Assert.Equal(new int[] { 0, 1, 0, 0 }, Quarters(frame, plot));
            // PeaksUp off mirrors Y as well, which moves the line to the upper right quarter,
            // index 3.
            plot.PeaksUp = false;
            Assert.Equal(new int[] { 0, 0, 0, 1 }, Quarters(frame, plot));
            // Both axes follow the mirroring and now run from 2 to 0.
            Assert.Equal(new double[] { 2, 0, 2, 0 }, new double[] { xAxis.First, xAxis.Last, yAxis.First, yAxis.Last });
        }

        /// <summary>
        /// Which quarters of the plot hold curve pixels: lower left, lower right, upper left, upper right.
        /// </summary>
        private static int[] Quarters(Display2DFrame Frame, Control Plot)
        {
            int[] quarters = new int[4];
            using (Bitmap bitmap = new Bitmap(400, 300))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                    Frame.Draw(g, 400, 300);

                // The plot's own area is read at its offset inside the frame's drawing.
                for (int x = 0; x < Plot.Width; x++)
                    for (int y = 0; y < Plot.Height; y++)
                        if (bitmap.GetPixel(Plot.Left + 1 + x, Plot.Top + y).ToArgb() == Color.Lime.ToArgb())
                            quarters[(x < Plot.Width / 2 ? 0 : 1) + (y < Plot.Height / 2 ? 2 : 0)] = 1;
            }
            return quarters;
        }

        [Fact]
        public void DragDrop_ReadsTheDelivery()
        {
            // The subclass reaches the protected OnDragDrop.
            DropFrame frame = new DropFrame();
            frame.Size = new Size(400, 300);
            GeneralContinuousDataVector shown = TestData.Sine(5, 1, 1);
            frame.AddDataVector(shown);
            int dropped = 0;
            frame.OnDragDropHandler += e => dropped++;

            // A delivery holding only a vector already shown raises no handler.
            frame.Drop(new DataVectorInterfaces.IDataVector[] { shown });
            Assert.Equal(0, dropped);
            // One new vector in the delivery is enough for the handler to fire once.
            frame.Drop(new DataVectorInterfaces.IDataVector[] { TestData.Sine(5, 1, 1), shown });
            Assert.Equal(1, dropped);
        }

        /// <summary>
        /// Gives the frame's drop to a test.
        /// </summary>
        private class DropFrame : Display2DFrame
        {
            public void Drop(IDataVector[] Vectors)
            {
                // Wraps the vectors in a DataObjectDelivery inside a DataObject, with the point
                // (10, 10) and Copy both allowed and chosen.
                DataObjectDelivery delivery = new DataObjectDelivery();
                delivery.DataObjects.AddRange(Vectors);
                OnDragDrop(new DragEventArgs(new DataObject(delivery), 0, 10, 10, DragDropEffects.Copy, DragDropEffects.Copy));
            }
        }

        [Fact]
        public void Designer_AddsItsSampleCurves()
        {
            using (DesignSurface surface = new DesignSurface())
            {
                // Loading a Form as the root gives the host a design surface, so the components
                // created below are sited in design mode.
                surface.BeginLoad(typeof(Form));
                IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
                Display2DFrame frame = (Display2DFrame)host.CreateComponent(typeof(Display2DFrame));

                // Created under a designer, the frame gets three sample curves, and the first has
                // an empty title.
                Assert.Equal(new string[] { "", "Second curve", "Third curve" }, frame.AllDataVectors.ConvertAll(vector => vector.Title));
                // Limits of the third sample: X runs from 0 to 4.75, Y from top 0.8·sin(1.5) to
                // bottom 0.8·sin(4.75).
                Assert.Equal(new double[] { 0, 4.75, 0.8 * System.Math.Sin(1.5), 0.8 * System.Math.Sin(4.75) }, TestData.CurveLimits(frame, 2));

                // Its toolbar's image list, removed from the form, is let go.
                ImageList images = (ImageList)host.CreateComponent(typeof(ImageList));
                frame.ToolBarImageList = images;
                // Destroying the list through the host clears the frame's reference to it.
                host.DestroyComponent(images);
                Assert.Null(frame.ToolBarImageList);
            }
        }
    }
}
