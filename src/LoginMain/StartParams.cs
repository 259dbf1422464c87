namespace LoginMain
{
    /// <summary>
    /// 启动参数
    /// </summary>
    public static class StartParams
    {
        /// <summary>
        /// 快捷方式路径
        /// </summary>
        public static string LoginStarterPath;

        /// <summary>
        /// 要启动哪个游戏
        /// </summary>
        public static int StartGameIndex = -1;
    }
}
