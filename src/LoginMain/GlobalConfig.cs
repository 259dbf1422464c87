/*
 * Holds launcher-wide settings: a constant version, file names and shortcut defaults, static flags
 * and shortcut values that other code can reassign, and service URLs that the application config
 * file can override.
 */
using System;
using System.Configuration;

namespace LoginMain
{
    public static class GlobalConfig
    {
        public const string Version = "1.0.11";
        public const string LoginConfigFileName = "game_number.2dqn";
        public const string MergeFlagFileName = "global_config.2dqn";
        public const string UrlWindowFlagFileName = "global_url_config.2dqn";

        public const string DefaultShortCutName = "示例游戏";
        public const string GameExeFileName = "Game.exe";
        public const string ShortCutConfigUrl = "http://launcher.example/shortcut.txt";

        public static string LoginMainConfigFileName = "login_config.2dqn";

        public static bool MergeVersion = false;
        public static bool ShowUrlForm = true;
        public static string ShortCutName = GlobalConfig.DefaultShortCutName;
        public static string ShortCutUrl = "http://www.portal.example";

        /// <summary>
        /// Initializers run once, when the class is first used, so these URLs are read from config
        /// only then; assigning a field later changes it in memory only.
        /// </summary>
        public static string InitUrl = Setting("InitUrl", "https://init.sdk.example/game/init");
        public static string ShopListUrl = Setting("ShopListUrl", "https://orders.example/game/2dqn/shopList");
        public static string OrderUrl = Setting("OrderUrl", "https://orders.example/game/2dqn/userPay");
        public static string PayUrl = Setting("PayUrl", "https://pay.sdk.example/order/createOrder");
        public static string RoleLogUrl = Setting("RoleLogUrl", "https://log.sdk.example/Role/roleConductLog");

        /// <summary>
        /// An appSettings key of the same name in LoginMain.exe.config overrides the default.
        /// </summary>
        private static string Setting(string key, string defaultValue)
        {
            // AppSettings returns null for a missing key, and only then does the default apply.
            return ConfigurationManager.AppSettings[key] ?? defaultValue;
        }
    }
}
