/*
 * Exercises the frame's data entry points: adding vectors singly, in front and as a list, adding
 * holders, replacing, removing and clearing. It reads the outcome through AllDataVectors,
 * AllDataHolders, AllCurves, the curve limits and the axis controls. The add tests subscribe to
 * the add events before adding anything, so the reported lists show which calls raise the events
 * and with which argument. The last test works on a bare vector and checks its change events and
 * its HasChanged flag outside any frame.
 */
using System.Collections.Generic;
using System.Drawing;

using Xunit;

using DataVectorBaseItems;
using DataVectorInterfaces;
using DisplayInterfaces;
using NorleriaDefines;

namespace Display2D.Tests
{
    /// <summary>
    /// Adding, replacing and removing data through the frame.
    /// </summary>
    public class FrameDataTests
    {
        [Fact]
        public void AddDataVector_EachForm()
        {
            Display2DFrame frame = TestData.NewFrame();
            List<IDataVector> reported = new List<IDataVector>();
            frame.OnAddDataVectorHandler += vector => reported.Add(vector);

            GeneralContinuousDataVector first = TestData.Sine(15, 0.2, 0.25);
            GeneralContinuousDataVector second = TestData.Sine(20, 0.8, 0.25);
            GeneralContinuousDataVector third = TestData.Sine(10, 1, 0.5);

            // The plain form returns true, and the expected Top, 0.2·sin(1.5) ≈ 0.199, lies above
            // the expected Bottom, 0.2·sin(3.5) ≈ -0.070.
            Assert.True(frame.AddDataVector(first));
            // The first curve takes its data's extent.
            double[] limits = TestData.CurveLimits(frame, 0);
            Assert.Equal(new double[] { 0, 3.5 }, new double[] { limits[0], limits[1] });
            Assert.Equal(0.2 * System.Math.Sin(1.5), limits[2], 9);
            Assert.Equal(0.2 * System.Math.Sin(3.5), limits[3], 9);

            // Inserted in front, it takes the current X limits and its own Y extent.
            frame.AddDataVector(second, DisplayCurveStyles.Line, 0);
            // Position 0 puts the new vector first in AllDataVectors, ahead of the vector added
            // before it.
            Assert.Same(second, frame.AllDataVectors[0]);
            limits = TestData.CurveLimits(frame, 0);
            Assert.Equal(new double[] { 0, 3.5 }, new double[] { limits[0], limits[1] });
            // Only Top is checked here; it scales with the inserted curve's own factor,
            // 0.8·sin(1.5) ≈ 0.798, and not with the first curve's.
            Assert.Equal(0.8 * System.Math.Sin(1.5), limits[2], 9);

            // With limits, every curve gets them and the strip follows.
            Assert.True(frame.AddDataVector(third, 1, 2));
            Assert.Equal(3, frame.AllDataVectors.Count);
            // Every curve index, not just the new one, must show X limits 1 and 2.
            Assert.All(new int[] { 0, 1, 2 }, i => Assert.Equal(new double[] { 1, 2 }, new double[] { TestData.CurveLimits(frame, i)[0], TestData.CurveLimits(frame, i)[1] }));
            Assert.Equal(new double[] { 1, 2 }, new double[] { TestData.StripWindow(frame)[0], TestData.StripWindow(frame)[1] });
            // The event fires once per add in call order, so the front insertion still reports in
            // second place.
            Assert.Equal(new IDataVector[] { first, second, third }, reported);

            // Colours come from ColorList by position.
            Assert.Equal(frame.ColorList[2], frame.AllCurves[2].CurveColor);
        }

        [Fact]
        public void AddDataVector_ListForm_ColoursOnlyWhenEnough()
        {
            Display2DFrame frame = TestData.NewFrame();
            List<IDataVector> reported = new List<IDataVector>();
            frame.OnAddDataVectorHandler += vector => reported.Add(vector);
            List<IDataVector> vectors = new List<IDataVector> { TestData.Sine(10, 1, 0.5), TestData.Sine(10, 2, 0.5) };

            // Two colours for two vectors are enough, so they replace the ColorList colours.
            Assert.True(frame.AddDataVector(vectors, 0, 4, DisplayCurveStyles.Line, -1, new List<Color> { Color.Lime, Color.Gold }));
            Assert.Equal(new Color[] { Color.Lime, Color.Gold }, new Color[] { frame.AllCurves[0].CurveColor, frame.AllCurves[1].CurveColor });
            // The list form raises the add event once, with the last vector of the list.
            Assert.Equal(new IDataVector[] { vectors[1] }, reported);
            Assert.Equal(new double[] { 0, 4 }, new double[] { TestData.CurveLimits(frame, 0)[0], TestData.CurveLimits(frame, 0)[1] });

            // Too few colours: the ColorList colours stay.
            frame.AddDataVector(new List<IDataVector> { TestData.Sine(5, 1, 1), TestData.Sine(5, 1, 1) }, 0, 4, DisplayCurveStyles.Line, -1, new List<Color> { Color.Lime });
            // The third curve, which is the first of this list, keeps ColorList[2].
            Assert.Equal(frame.ColorList[2], frame.AllCurves[2].CurveColor);

            // An empty list adds nothing and succeeds.
            Assert.True(frame.AddDataVector(new List<IDataVector>(), 0, 1, DisplayCurveStyles.Line, -1));
            // Two lists of two vectors were added before, so the count stays at 4.
            Assert.Equal(4, frame.AllDataVectors.Count);
        }

        [Fact]
        public void AddDataHolder_EachForm_RefusesHoldersWithoutVector()
        {
            Display2DFrame frame = TestData.NewFrame();
            int reported = 0;
            frame.OnAddDataHolderHandler += added => reported++;
            TestHolder holder = new TestHolder { Data = TestData.Sine(15, 1, 0.25) };
            TestHolder limited = new TestHolder { Data = TestData.Sine(15, 1, 0.25) };

            Assert.True(frame.AddDataHolder(holder));
            // With limits 1 and 2, the X limits of the earlier holder's curve at index 0 change
            // too, as the assertion below shows.
            Assert.True(frame.AddDataHolder(limited, 1, 2));
            Assert.Equal(new object[] { holder, limited }, frame.AllDataHolders);
            Assert.Equal(new object[] { holder.Data, limited.Data }, frame.AllDataVectors);
            Assert.Equal(new double[] { 1, 2 }, new double[] { TestData.CurveLimits(frame, 0)[0], TestData.CurveLimits(frame, 0)[1] });

            // A holder whose Data is a string or null is refused: no curve is added and the event
            // is not raised, so the count of curves and the count of reports both stay at 2.
            Assert.False(frame.AddDataHolder(new TestHolder { Data = "no vector" }));
            Assert.False(frame.AddDataHolder(new TestHolder(), 0, 1));
            Assert.Equal(2, frame.AllCurves.Count);
            Assert.Equal(2, reported);
        }

        [Fact]
        public void ReplaceRemoveAndClear()
        {
            Display2DFrame frame = TestData.NewFrame();
            GeneralContinuousDataVector old = TestData.Sine(15, 1, 0.25);
            GeneralContinuousDataVector replacement = TestData.Sine(15, 0.5, 0.25);
            TestHolder holder = new TestHolder { Data = TestData.Sine(5, 1, 1) };
            TestHolder newHolder = new TestHolder { Data = TestData.Sine(5, 2, 1) };
            frame.AddDataVector(old);
            frame.AddDataHolder(holder);

            // Replacing succeeds only while the old item is shown; the second attempt returns
            // false because old is gone.
            Assert.True(frame.ReplaceData(old, replacement));
            Assert.False(frame.ReplaceData(old, replacement));
            // Replacing a holder swaps the curve's vector for the new holder's Data at the same
            // position.
            Assert.True(frame.ReplaceData(holder, newHolder));
            Assert.False(frame.ReplaceData(holder, newHolder));
            Assert.Equal(new object[] { replacement, newHolder.Data }, frame.AllDataVectors);

            Assert.True(frame.RemoveDataVector(replacement));
            // Null is refused with false.
            Assert.False(frame.RemoveDataVector(null));
            Assert.Equal(new object[] { newHolder.Data }, frame.AllDataVectors);

            // Clearing puts the axes back to the defaults and the non-empty default titles.
            Display2DControls.AxisControl xAxis = (Display2DControls.AxisControl)TestData.Field(frame, "axisControlX");
            Display2DControls.AxisControl yAxis = (Display2DControls.AxisControl)TestData.Field(frame, "axisControlY");
            frame.DefaultXLeft = 5;
            frame.DefaultXRight = 6;
            frame.DefaultXTitleLong = "Time (s)";
            // After clearing, the X axis shows DefaultXLeft and DefaultXRight, 5 and 6, and the Y
            // axis shows 0 to 1; the long title takes the default that was set, and the short
            // title keeps its own default.
            frame.ClearAllCurves();
            Assert.Empty(frame.AllCurves);
            Assert.Equal(new double[] { 5, 6, 0, 1 }, new double[] { xAxis.First, xAxis.Last, yAxis.First, yAxis.Last });
            Assert.Equal("Time (s)", xAxis.AxisTitleLong);
            Assert.Equal("Angle", xAxis.AxisTitleShort);
        }

        [Fact]
        public void DataVector_ChangeNotification()
        {
            GeneralContinuousDataVector vector = new GeneralContinuousDataVector();
            List<object> senders = new List<object>();
            // Collects the sender of every change event the vector raises.
            vector.ChildChangeEvent = (sender, e) => senders.Add(sender);

            Assert.Empty(vector.XValues);
            // Setting YValues raises the event with the vector itself as the sender.
            vector.YValues = new double[] { 1 };
            object owner = new object();
            vector.SendingObject = owner;
            // With SendingObject set, CreateNewCurve raises the event with that owner as the
            // sender instead.
            vector.CreateNewCurve(15, 0.2, 0.25);
            vector.DisableChangeNotification = true;
            vector.HasChanged = false;
            // Notification is off, so this assignment adds no sender, yet it still sets HasChanged
            // back to true after it was cleared.
            vector.XValues = new double[] { 2 };

            // Exactly two events: one from YValues and one from CreateNewCurve.
            Assert.Equal(new object[] { vector, owner }, senders);
            Assert.True(vector.HasChanged);
        }
    }
}
