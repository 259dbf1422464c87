namespace LoginMain.Properties
{
    /// <summary>
    /// 强类型资源类，用于查找本地化的字符串等。
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("LoginMain.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap _10元
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_10元", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _50元
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_50元", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _100元
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_100元", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _300元
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_300元", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _500元
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_500元", resourceCulture); }
        }

        internal static System.Drawing.Bitmap _1000元
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("_1000元", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 元宝8
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("元宝8", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 充值按钮框
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("充值按钮框", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 关闭
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("关闭", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 分区选择框
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("分区选择框", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 版本按钮框
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("版本按钮框", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 版本按钮框_选中
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("版本按钮框_选中", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 选择分区
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("选择分区", resourceCulture); }
        }

        internal static System.Drawing.Bitmap 选择金额
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("选择金额", resourceCulture); }
        }
    }
}
