using System.Drawing;

using NorleriaDefines;
using DataVectorInterfaces;

namespace DisplayInterfaces
{
    /// <summary>
    /// The state of one curve of the display.
    /// </summary>
    public interface ICurveDisplayPropertiesInterface
    {
        Color CurveColor { get; set; }
        bool Selected { get; set; }
        bool Hidden { get; set; }
        bool Faded { get; set; }
        /// <summary>
        /// A locked curve refuses new limits.
        /// </summary>
        bool Locked { get; set; }
        /// <summary>
        /// The vector shown: the holder's Data when the curve shows a holder.
        /// </summary>
        IDataVector DataVector { get; set; }
        /// <summary>
        /// The holder shown, or null when the curve shows a vector.
        /// </summary>
        IDataHolder DataHolder { get; set; }
    }
}
