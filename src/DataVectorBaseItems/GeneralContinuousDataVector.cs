using System;
using System.Collections.Generic;

using DataVectorInterfaces;

namespace DataVectorBaseItems
{
    /// <summary>
    /// A data vector of Y values over a continuous X axis.
    /// </summary>
    public class GeneralContinuousDataVector : IDataVector
    {
        private double[] m_XValues = new double[0];
        private double[] m_YValues = new double[0];
        private List<IVectorAxis> m_Axes = new List<IVectorAxis>();
        private List<IAnnotationAttribute> m_Annotations = new List<IAnnotationAttribute>();

        private string m_Title = "";
        private string m_FileName = "";
        private bool m_HasChanged = false;
        private bool m_DisableChangeNotification = false;
        private int m_NumberOfAxes = 2;
        private object m_ChangeInfo = null;
        private object m_OriginalData = null;
        private object m_SendingObject = null;
        private object m_Tag = null;
        private DateTime m_Time = DateTime.Now;
        private EventHandler m_ChildChangeEvent = null;

        /// <summary>
        /// An empty vector with a continuous X axis and a normal Y axis.
        /// </summary>
        public GeneralContinuousDataVector()
        {
            m_Axes.Add(new VectorAxis(DimensionTypes.ddtContinuous, AxisTypes.Unknown));
            m_Axes.Add(new VectorAxis(DimensionTypes.ddtNormal, AxisTypes.Unknown));
        }

        #region Data

        public double[] XValues
        {
            get { return m_XValues; }
            set
            {
                m_XValues = value ?? new double[0];
                DataChanged();
            }
        }

        public double[] YValues
        {
            get { return m_YValues; }
            set
            {
                m_YValues = value ?? new double[0];
                DataChanged();
            }
        }

        public List<IAnnotationAttribute> Annotations
        {
            get { return m_Annotations; }
        }

        public bool GetAxisByType(DimensionTypes DimensionType, ref IVectorAxis Axis)
        {
            foreach (IVectorAxis axis in m_Axes)
            {
                if (axis.DimensionType == DimensionType)
                {
                    Axis = axis;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills the vector with a sine wave: x = i * XStep, y = Amplitude * sin(x).
        /// </summary>
        public void CreateNewCurve(int NumberOfPoints, double Amplitude, double XStep)
        {
            double[] x = new double[NumberOfPoints];
            double[] y = new double[NumberOfPoints];

            for (int i = 0; i < NumberOfPoints; i++)
            {
                x[i] = i * XStep;
                y[i] = Amplitude * Math.Sin(x[i]);
            }

            m_XValues = x;
            m_YValues = y;
            DataChanged();
        }

        /// <summary>
        /// Marks the vector changed and tells the owner unless notification is off.
        /// </summary>
        private void DataChanged()
        {
            m_HasChanged = true;

            if (!m_DisableChangeNotification && m_ChildChangeEvent != null)
                m_ChildChangeEvent(m_SendingObject ?? this, EventArgs.Empty);
        }

        #endregion

        #region Properties

        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        public bool HasChanged
        {
            get { return m_HasChanged; }
            set { m_HasChanged = value; }
        }

        public object ChangeInfo
        {
            get { return m_ChangeInfo; }
            set { m_ChangeInfo = value; }
        }

        public EventHandler ChildChangeEvent
        {
            get { return m_ChildChangeEvent; }
            set { m_ChildChangeEvent = value; }
        }

        public bool DisableChangeNotification
        {
            get { return m_DisableChangeNotification; }
            set { m_DisableChangeNotification = value; }
        }

        public string FileName
        {
            get { return m_FileName; }
            set { m_FileName = value; }
        }

        public int NumberOfAxes
        {
            get { return m_NumberOfAxes; }
            set { m_NumberOfAxes = value; }
        }

        public object OriginalData
        {
            get { return m_OriginalData; }
            set { m_OriginalData = value; }
        }

        public object SendingObject
        {
            get { return m_SendingObject; }
            set { m_SendingObject = value; }
        }

        public object Tag
        {
            get { return m_Tag; }
            set { m_Tag = value; }
        }

        public DateTime Time
        {
            get { return m_Time; }
            set { m_Time = value; }
        }

        #endregion
    }
}
