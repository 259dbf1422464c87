using System.Drawing.Imaging;
using System.Windows.Forms;

namespace LoginMain.Controls
{
    /// <summary>
    /// Horizontal is 0, the value an unset field holds.
    /// </summary>
    public enum OrientationScrollBar
    {
        /// <summary>
        /// 横向
        /// </summary>
        Horizontal,

        /// <summary>
        /// 纵向
        /// </summary>
        Vertical
    }
}
