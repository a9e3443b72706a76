using System;
using System.Windows.Forms;

using DataVectorBaseItems;
using DataVectorInterfaces;
using DisplayInterfaces;

namespace Display2DExample
{
    /// <summary>
    /// Starts the example.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Shows the main form until it is closed.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }
    }

    /// <summary>
    /// A form holding one Display2DFrame with three curves and a toolbar.
    /// </summary>
    public class MainForm : Form
    {
        private Display2D.Display2DFrame m_Frame = new Display2D.Display2DFrame();

        /// <summary>
        /// Builds the frame, its curves and its toolbar.
        /// </summary>
        public MainForm()
        {
            Text = "Display2D example";
            ClientSize = new System.Drawing.Size(800, 500);
            m_Frame.Dock = DockStyle.Fill;
            Controls.Add(m_Frame);

            AddCurve("First curve", 200, 1.0);
            AddCurve("Second curve", 140, 0.6);
            AddCurve("Third curve", 80, 0.3);

            // A rectangle annotation on the first curve's first peak; the pointer drags it.
            AnnotationAttribute annotation = new AnnotationAttribute();
            annotation.AnnotationType = (int)AnnotationTypes.Rectangle;
            annotation.UpperLeftX = 1.0;
            annotation.UpperLeftY = 0.9;
            annotation.Width = 1.2;
            annotation.Height = 0.4;
            annotation.LineColor = System.Drawing.Color.DarkRed;
            annotation.LineThickness = 2;
            m_Frame.AllDataVectors[0].Annotations.Add(annotation);

            m_Frame.AddToolBarItem(DisplayToolTypes.ShowTools, 0, "Pointer");
            m_Frame.AddToolBarItem(DisplayToolTypes.Cursor, 1, "Cursor");
            m_Frame.AddToolControl(DisplayToolTypes.ShowTools);
            m_Frame.AddToolControl(DisplayToolTypes.Cursor);
            m_Frame.ActiveToolType = DisplayToolTypes.ShowTools;

            Shown += (sender, e) => m_Frame.FullDisplayCurves();
        }

        /// <summary>
        /// Adds a sine curve of NumberOfPoints points, 0.05 apart, with the given title and amplitude.
        /// </summary>
        private void AddCurve(string Title, int NumberOfPoints, double Amplitude)
        {
            GeneralContinuousDataVector vector = new GeneralContinuousDataVector();
            vector.CreateNewCurve(NumberOfPoints, Amplitude, 0.05);
            vector.Title = Title;
            m_Frame.AddDataVector(vector);
        }
    }
}
