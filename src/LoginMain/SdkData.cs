/*
 * Field-only classes that carry the SDK's user-info and initialisation requests and responses.
 * They hold no logic, and InitInfo nests the lander configuration with its shortcut, button and
 * version lists.
 */
using System;
using System.Collections.Generic;

namespace LoginMain
{
    [Serializable]
    public class RequestUserInfo
    {
        public int user_id;
        public string token;
        public string md5_sign;
    }


    [Serializable]
    public class ResponseUserInfo
    {
        public int code;
        public string msg;

        public UserInfoData data;
    }

    public class UserInfoData
    {
        public string username;
        public string phone;
    }

    [Serializable]
    public class RequestInit
    {
        public int appId;
        public string appName;

        public string packageId;
        public string packageName;
        public string appSecret;
        public int promoteId;
    }

    [Serializable]
    public class ResponseInit
    {
        public int code;
        public InitInfo data;
    }

    [Serializable]
    public class InitInfo
    {
        public int appId;
        public string appName;

        public int packageId;
        public string packageName;
        public string appSecret;

        public int promoteId;
        public int closePay;
        public int status;
        public string disableReason;
        /// <summary>
        /// This nested object stays null unless assigned, and so do the buttonUrls and versions
        /// lists, which are not initialised here.
        /// </summary>
        public LanderConfig landerConfig;
    }

    [Serializable]
    public class LanderConfig
    {
        public ShortCutData shortcut;
        public List<ButtonUrl> buttonUrls;
        public List<Versions> versions;
    }

    public class ShortCutData
    {
        public string shortcutName;
        public string shortcutUrl;
    }

    [Serializable]
    public class ButtonUrl
    {
        public int rank;
        public string url;
    }

    /// <summary>
    /// UpdateGameUrlData copies these fields under different names: name to game, ipAddrUrl to url,
    /// upAddrUrl to updateUrl, upDataUrl to downloadUrl and downLoadUrl to manulDownloadUrl.
    /// </summary>
    [Serializable]
    public class Versions
    {
        public int rank;
        public string name;
        public string ipAddrUrl;
        public string upAddrUrl;
        public string upDataUrl;
        public string downLoadUrl;
    }
}
