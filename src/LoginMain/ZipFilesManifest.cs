/*
 * JSON root object that holds the list of zip manifests.
 */
using System.Collections.Generic;

namespace LoginMain
{
    public class ZipFilesManifest
    {
        /// <summary>
        /// 压缩文件 压缩包md5对应压缩文件数量及压缩文件路径
        /// </summary>
        public List<ZipManifest> zipFiles;
    }
}
