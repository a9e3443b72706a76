using System.Drawing;

namespace DisplayInterfaces
{
    /// <summary>
    /// One curve of the display: its limits and its drawing. Top and Bottom are the values at the
    /// top and bottom edge of the plot.
    /// </summary>
    public interface ICurveDisplayInterface : ICurveDisplayPropertiesInterface
    {
        /// <summary>
        /// The extent of the data, in the direction of the current limits.
        /// </summary>
        bool GetFullDisplayLimits(ref double Left, ref double Right, ref double Top, ref double Bottom);
        /// <summary>
        /// The Y extent of the points between the curve's Left and Right.
        /// </summary>
        bool GetMinMaxInRange(ref double Top, ref double Bottom);
        bool SetXLimits(double Left, double Right);
        bool SetLimits(double Left, double Right, double Top, double Bottom);
        bool GetLimits(ref double Left, ref double Right, ref double Top, ref double Bottom);
        /// <summary>
        /// Draws the curve into DrawArea. X runs from Right to Left when not DrawLeftToRight, Y
        /// from Top down to Bottom when PeaksUp and the other way when not.
        /// </summary>
        void Draw(Graphics g, Rectangle DrawArea, Color DrawColor, float LineThickness, bool DrawLeftToRight, bool PeaksUp, bool ColorWash);
    }
}
