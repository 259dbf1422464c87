namespace LoginMain
{

    /// <summary>
    /// These numbers match the Win32 ShowWindow command codes.
    /// </summary>
    public static class EnumCmdShow
    {
        /// <summary>
        /// 隐藏窗口
        /// </summary>
        public const int SW_HIDE = 0;
        /// <summary>
        /// 还原
        /// </summary>
        public const int SW_RESTORE = 9;
    }
}
