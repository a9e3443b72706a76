/*
 * Holds plot settings for one grid cell: its position, selection color, curve style, data vectors
 * and control chart attributes.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using DataVectorInterfaces;
using DataVectorBaseItems;
using DisplayInterfaces;

namespace Display2D
{
    public class GridDataItem
    {
        public int GridRow = 1;
        public int GridColumn = 1;
        public Color SelectedColor = Color.Red;
        public DisplayCurveStyles CurveStyle = DisplayCurveStyles.CURVE;
        public List<IDataVector> DataVectors = new List<IDataVector>();
        /// <summary>
        /// Stays null until a caller assigns it.
        /// </summary>
        public IControlChartInterface ControlChartAttributes;
    }
}
