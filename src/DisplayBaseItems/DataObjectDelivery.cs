using System.Collections.Generic;

namespace DisplayBaseItems
{
    /// <summary>
    /// What a drag source puts into the DataObject: the objects dropped on the display.
    /// </summary>
    public class DataObjectDelivery
    {
        private List<object> m_DataObjects = new List<object>();

        public List<object> DataObjects
        {
            get { return m_DataObjects; }
        }
    }
}
