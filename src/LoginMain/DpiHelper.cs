/*
 * Reports a fixed scaling factor of 1 for any form passed in.
 */
using System.Windows.Forms;

namespace LoginMain
{
    class DpiHelper
    {
        /// <summary>
        /// 获取缩放比值
        /// </summary>
        public static float GetWinScaling(Form form)
        {
            return 1;
        }
    }
}
