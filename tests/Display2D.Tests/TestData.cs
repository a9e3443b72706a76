using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using NorleriaDefines;
using DataVectorBaseItems;
using DisplayInterfaces;

// Windows Forms and libgdiplus under Mono are not safe to use from several threads at once.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Display2D.Tests
{
    /// <summary>
    /// A caller's holder of data, as AddDataHolder takes it.
    /// </summary>
    internal class TestHolder : IDataHolder
    {
        public object Data { get; set; }
    }

    /// <summary>
    /// Vectors and frames the tests share.
    /// </summary>
    internal static class TestData
    {
        public static GeneralContinuousDataVector Sine(int NumberOfPoints, double Amplitude, double XStep)
        {
            GeneralContinuousDataVector vector = new GeneralContinuousDataVector();
            vector.CreateNewCurve(NumberOfPoints, Amplitude, XStep);
            return vector;
        }

        public static GeneralContinuousDataVector Line(double[] XValues, double[] YValues)
        {
            GeneralContinuousDataVector vector = new GeneralContinuousDataVector();
            vector.XValues = XValues;
            vector.YValues = YValues;
            return vector;
        }

        public static Display2DFrame NewFrame()
        {
            Display2DFrame frame = new Display2DFrame();
            frame.Size = new Size(400, 300);
            return frame;
        }

        /// <summary>
        /// The limits of the curve at Index: Left, Right, Top, Bottom.
        /// </summary>
        public static double[] CurveLimits(Display2DFrame Frame, int Index)
        {
            double left = 0, right = 0, top = 0, bottom = 0;
            ((ICurveDisplayInterface)Frame.AllCurves[Index]).GetLimits(ref left, ref right, ref top, ref bottom);
            return new double[] { left, right, top, bottom };
        }

        /// <summary>
        /// A private field of the frame or of one of its parts.
        /// </summary>
        public static object Field(object Owner, string Name)
        {
            System.Type type = Owner.GetType();
            while (type.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public) == null)
                type = type.BaseType;
            return type.GetField(Name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Owner);
        }

        /// <summary>
        /// Raises a control's OnMouseDown, OnMouseMove or OnMouseUp, as Windows Forms does.
        /// </summary>
        public static void Mouse(Control Target, string Method, float X, float Y)
        {
            MouseButtons button = Method == "OnMouseMove" ? MouseButtons.None : MouseButtons.Left;
            typeof(Control).GetMethod(Method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Target, new object[] { new MouseEventArgs(button, 1, (int)X, (int)Y, 0) });
        }

        /// <summary>
        /// The window of the overview strip: Left, Right, Top, Bottom.
        /// </summary>
        public static double[] StripWindow(Display2DFrame Frame)
        {
            object strip = Field(Frame, "xViewControl");
            return new double[] { (double)Field(strip, "m_DisplayLeft"), (double)Field(strip, "m_DisplayRight"), (double)Field(strip, "m_DisplayTop"), (double)Field(strip, "m_DisplayBottom") };
        }
    }
}
