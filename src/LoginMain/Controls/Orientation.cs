using System.Windows.Forms;

namespace LoginMain.Controls
{
    /// <summary>
    /// Each value sets both axis and direction; the zero default is Horizontal_LR.
    /// </summary>
    public enum Orientation
    {
        /// <summary>
        /// 横向左->右
        /// </summary>
        Horizontal_LR,

        /// <summary>
        /// 横向右->左
        /// </summary>
        Horizontal_RL,

        /// <summary>
        /// 竖向下->上
        /// </summary>
        Vertical_BT,

        /// <summary>
        /// 竖向上->下
        /// </summary>
        Vertical_TB
    }
}
