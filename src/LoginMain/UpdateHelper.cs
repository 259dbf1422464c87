using System.IO.Compression;
using System.Net.NetworkInformation;
using LitJson;
using Common;

namespace LoginMain
{
    /// <summary>
    /// 更新模式
    /// </summary>
    public enum UpdateMode
    {
        /// <summary>
        /// 普通
        /// </summary>
        Normal,

        /// <summary>
        /// 压缩
        /// </summary>
        Zip
    }

    /// <summary>
    /// 更新类型
    /// </summary>
    public enum UpdateType
    {
        /// <summary>
        /// 普通更新
        /// </summary>
        Normal,

        /// <summary>
        /// 强制更新
        /// </summary>
        Force
    }

    /// <summary>
    /// 更新状态
    /// </summary>
    public enum FinishState
    {
        //不需要更新
        AlreadyUpdated,
        //升级完成
        UpdateFinish,
        //跳过更新
        PassUpdate
    }

    /// <summary>
    /// 更新回合
    /// </summary>
    public enum UpdateRound
    {
        /// <summary>
        /// All is 0, the value an unset UpdateRound field holds.
        /// </summary>
        All,
        Login,
        Client,
        Sdk
    }

    //主要进度,全部进度,已下载文件大小,需要下载文件大小
    public delegate void UpdateProgress(int count,int allCount,long downloadSize,long allDownloadSize);
    public delegate void UpdateEvent();
    public delegate void UpdateErrorEvent(string msg);
    /// <summary>
    /// Handlers receive whether an update was not needed, finished or skipped.
    /// </summary>
    public delegate void UpdateFinishEvent(FinishState finishState);
    public delegate void UpdateSpeed(long downloadSize);
}
