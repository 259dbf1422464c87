using System.Collections.Generic;

namespace LoginMain
{
    // 文件类型
    public enum PackFileType {
        // 普通文件
        Common = 0,
        // 压缩文件
        Zip = 1
    }

    /// <summary>
    ///     资源配置信息
    /// </summary>
    public class VersionConfig
    {
        /// <summary>
        /// 版本信息
        /// </summary>
        public string version;

        /// <summary>
        /// 0:强制更新 ,1:默认更新,有了此字段可以弹出提示框扩展
        /// </summary>
        public int updateType;

        /// <summary>
        /// 具体资源
        /// </summary>
        public List<VersionFile> versionFiles;
    }

    /// <summary>
    /// 文件配置表
    /// </summary>
    public class VersionFile
    {
        /// <summary>
        ///文件名
        /// </summary>
        public string fileName;
        /// <summary>
        /// 文件的标识 一般是文件的MD5
        /// </summary>
        public string fileSign;
        /// <summary>
        /// 0 普通文件 1 zip文件  不能为空
        /// </summary>
        public int fileType;

        /// <summary>
        /// 文件 下载的地址
        /// </summary>
        public UpdateAddresses[] updateAddresses;

        /// <summary>
        /// 有md5文件的压缩文件 压缩文件内的压缩文件和md5文件 如果有md5配置 则用于检测是否需要更新文件
        /// </summary>
        public List<ZipChildFile> zipChildFiles;
    }


    /// <summary>
    /// 可能存在多地址
    /// </summary>
    public class UpdateAddresses
    {
        public string lineName;
        /// <summary>
        /// StartDownloadInternal tries these in array order, and StartDownloadThread uses only the
        /// first. An empty array fails the update.
        /// </summary>
        public string url;
    }
}
