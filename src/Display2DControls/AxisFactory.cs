using System.ComponentModel;
using System.Globalization;

using DisplayInterfaces;

namespace Display2DControls
{
    /// <summary>
    /// Writes the values of an axis: fixed-point text for Decimal, exponent text for Scientific.
    /// </summary>
    public class AxisFactory : Component, IAxisFactory
    {
        public AxisFactory()
        { }

        public AxisFactory(IContainer Container)
        {
            if (Container != null)
                Container.Add(this);
        }

        /// <summary>
        /// Decimal keeps two decimals and shows up to four when the value needs them, e.g. 0.5 gives
        /// "0.50" and 0.125 gives "0.125". Scientific gives e.g. "1.25E+03".
        /// </summary>
        public string GetValueText(DisplayAxisStyles AxisStyle, double Value)
        {
            if (AxisStyle == DisplayAxisStyles.Scientific)
                return Value.ToString("0.00E+00", CultureInfo.InvariantCulture);

            return Value.ToString("0.00##", CultureInfo.InvariantCulture);
        }
    }
}
