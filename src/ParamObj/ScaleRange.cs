using DisplayInterfaces;

namespace ParamObj
{
    /// <summary>
    /// The range that the Y limits of a unit must stay in.
    /// </summary>
    public class ScaleRange : IScaleRange
    {
        private double m_Minimum = 0;
        private double m_Maximum = 1;

        public ScaleRange()
        { }

        public ScaleRange(double Minimum, double Maximum)
        {
            m_Minimum = Minimum;
            m_Maximum = Maximum;
        }

        public double Minimum
        {
            get { return m_Minimum; }
            set { m_Minimum = value; }
        }

        public double Maximum
        {
            get { return m_Maximum; }
            set { m_Maximum = value; }
        }

        /// <summary>
        /// Clamps Top and Bottom into [Minimum, Maximum].
        /// </summary>
        public void ValidateRange(ref double Top, ref double Bottom)
        {
            Top = Clamp(Top);
            Bottom = Clamp(Bottom);
        }

        private double Clamp(double Value)
        {
            if (Value < m_Minimum)
                return m_Minimum;
            if (Value > m_Maximum)
                return m_Maximum;
            return Value;
        }
    }
}
