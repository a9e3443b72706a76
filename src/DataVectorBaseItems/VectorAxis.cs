using DataVectorInterfaces;

namespace DataVectorBaseItems
{
    /// <summary>
    /// One axis of a data vector: its dimension and its unit.
    /// </summary>
    public class VectorAxis : IVectorAxis
    {
        private DimensionTypes m_DimensionType = DimensionTypes.ddtNormal;
        private AxisTypes m_AxisUnit = AxisTypes.Unknown;

        public VectorAxis()
        { }

        public VectorAxis(DimensionTypes DimensionType, AxisTypes AxisUnit)
        {
            m_DimensionType = DimensionType;
            m_AxisUnit = AxisUnit;
        }

        public DimensionTypes DimensionType
        {
            get { return m_DimensionType; }
            set { m_DimensionType = value; }
        }

        public AxisTypes AxisUnit
        {
            get { return m_AxisUnit; }
            set { m_AxisUnit = value; }
        }
    }
}
