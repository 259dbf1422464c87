/*
 * Finds a visible top-level window that belongs to another process, so the caller can bring it to
 * the front. It walks every top-level window through the Win32 EnumWindows callback. The titles
 * set by SetExcludeNames are kept in one static array that every later GetMainWindowHandle call
 * reads. ShowWindow and SetForegroundWindow are exposed so the caller can act on the handle that
 * is found.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

namespace LoginMain
{
    /// <summary>
    /// 查找并激活其他进程的窗口
    /// </summary>
    public static class WindowHelper
    {
        private delegate bool EnumWindowsProc(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern bool EnumWindows(EnumWindowsProc callback, IntPtr lParam);

        [DllImport("user32.dll")]
        private static extern int GetWindowThreadProcessId(IntPtr hWnd, out int processId);

        [DllImport("user32.dll", EntryPoint = "GetWindowTextW", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder text, int maxCount);

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindow(IntPtr hWnd, uint command);

        [DllImport("user32.dll")]
        public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("user32.dll")]
        public static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// GetWindow with this command returns a window's owner, and a nonzero owner marks an owned
        /// popup or dialog, which the search skips.
        /// </summary>
        private const uint GW_OWNER = 4;
        private static string[] s_ExcludeNames = new string[0];

        /// <summary>
        /// 设置查找窗口时要跳过的窗口标题
        /// </summary>
        public static void SetExcludeNames(string[] names)
        {
            // Null is stored as an empty array, so Contains in the callback never meets null.
            s_ExcludeNames = names ?? new string[0];
        }

        /// <summary>
        /// The first top-level window of the process whose title is not excluded; IntPtr.Zero if none.
        /// </summary>
        public static IntPtr GetMainWindowHandle(Process process)
        {
            // The lambda writes this captured local, and EnumWindows calls it synchronously, so
            // found is set before the method returns.
            IntPtr found = IntPtr.Zero;
            EnumWindows((hWnd, lParam) =>
            {
                int processId;
                GetWindowThreadProcessId(hWnd, out processId);
                if (processId != process.Id || GetWindow(hWnd, GW_OWNER) != IntPtr.Zero)
                {
                    return true;
                }
                var title = new StringBuilder(256);
                // Titles longer than 255 characters are cut to fit the buffer, and the exclude
                // check is an exact, case-sensitive match on what was read.
                GetWindowText(hWnd, title, title.Capacity);
                if (s_ExcludeNames.Contains(title.ToString()))
                {
                    return true;
                }
                found = hWnd;
                // Returning false stops the enumeration at the first matching window.
                return false;
            }, IntPtr.Zero);
            return found;
        }
    }
}
