using System.Collections.Generic;

namespace LoginMain
{
    /// <summary>
    /// 一个压缩文件管理对象
    /// </summary>
    public class ZipManifest
    {
        /// <summary>
        /// 压缩包中包含md5配置文件的相对路径
        /// </summary>
        public string zipFilePath;

        /// <summary>
        /// 压缩包名称
        /// </summary>
        public string zipFileName;

        /// <summary>
        /// 压缩的md5
        /// </summary>
        public string md5;

        /// <summary>
        /// 压缩的文件及md5
        /// </summary>
        public List<ZipChildFile> files;
    }

    /// <summary>
    /// CheckNeedUpdateFiles resolves filePath against the update root and compares md5
    /// case-sensitively with Md5Util output.
    /// </summary>
    public class ZipChildFile {
        /// <summary>
        /// 压缩文件的相对路径
        /// </summary>
        public string filePath;

        /// <summary>
        /// 压缩文件的md5
        /// </summary>
        public string md5;
    }
}
