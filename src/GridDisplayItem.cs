/*
 * Pairs a grid row and column with a CurveControl created for each instance.
 */
using System.Windows.Forms;

using Display2DControls;
using DataVectorInterfaces;
using DisplayInterfaces;

namespace Display2D
{
    public class GridDisplayItem
    {
        public int GridRow = 1;
        public int GridColumn = 1;
        public CurveControl theCurveControl = new CurveControl();
    }
}
