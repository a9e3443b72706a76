using System.ComponentModel;

using DisplayInterfaces;

namespace Display2DControls
{
    /// <summary>
    /// Makes the curve objects of the display.
    /// </summary>
    public class CurveFactory : Component, ICurveFactory
    {
        public CurveFactory()
        { }

        public CurveFactory(IContainer container)
        {
            container.Add(this);
        }

        /// <summary>
        /// A LineCurveDisplay for Line; null for a style it does not know.
        /// </summary>
        public ICurveDisplayInterface GetCurveObject(DisplayCurveStyles CurveStyle)
        {
            if (CurveStyle == DisplayCurveStyles.Line)
                return new LineCurveDisplay();

            return null;
        }
    }
}
