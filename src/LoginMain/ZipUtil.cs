/*
 * Unpacks zip packages under a root folder and builds manifests of their contents. Both UnZip
 * overloads run Extract, which writes each entry to a path from GetRootFilePath so that no entry
 * leaves root. Extract then opens the archive again through ReadManifest to hash the files at the
 * entry paths and the zip itself. SaveManifest builds the same manifest without extracting and
 * stores it in root/name.json, keyed by the zip's MD5. ReadManifest hashes what is on disk when it
 * runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Reflection;

namespace LoginMain
{
    /// <summary>
    /// 解压客户端包与更新包，并记录压缩包的文件清单
    /// </summary>
    public static class ZipUtil
    {
        /// <summary>
        /// Extracts every entry under root. The running launcher is written as "path.temp" and
        /// updatingZipManifestFinish is set, so the update finishes on the next start.
        /// </summary>
        public static void UnZip(string zipPath, string root, out bool updatingZipManifestFinish, out ZipManifest newZipManifest)
        {
            newZipManifest = Extract(zipPath, root, out updatingZipManifestFinish);
        }

        /// <summary>
        /// isReal is false when the file is not a zip, in which case nothing is extracted.
        /// </summary>
        public static void UnZip(string zipPath, string root, out bool isReal)
        {
            // Only InvalidDataException becomes isReal = false, which is what ZipFile.OpenRead
            // throws for a file that is not a zip. Errors from GetRootFilePath and IO errors still
            // propagate.
            try
            {
                bool updating;
                Extract(zipPath, root, out updating);
                isReal = true;
            }
            catch (InvalidDataException e)
            {
                Console.WriteLine(e);
                isReal = false;
            }
        }

        /// <summary>
        /// 记录压缩包的清单到 root/name.json
        /// </summary>
        public static void SaveManifest(string zipPath, string root, string name)
        {
            ZipManifest manifest = ReadManifest(zipPath, root);
            var handler = new ZipFilesManifestHandler();
            handler.Init(Path.Combine(root, name + ".json"));
            // Adding only when the hash is absent keeps a repeated save of the same zip from
            // adding it twice, and Mark runs either way.
            if (!handler.Exists(manifest.md5))
            {
                handler.Add(manifest.md5, manifest);
            }
            handler.Mark(manifest.md5);
            handler.Save();
        }

        private static ZipManifest Extract(string zipPath, string root, out bool updatingLauncher)
        {
            updatingLauncher = false;
            // The full path lets this compare with the full paths from GetRootFilePath, and
            // string.Equals compares case-sensitively.
            string launcher = Path.GetFullPath(Assembly.GetExecutingAssembly().Location);
            using (ZipArchive archive = ZipFile.OpenRead(zipPath))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string filePath = GetRootFilePath(root, entry.FullName);
                    // Zip folder entries end with '/' and hold no data, so only the folder is
                    // created.
                    if (entry.FullName.EndsWith("/"))
                    {
                        Directory.CreateDirectory(filePath);
                        continue;
                    }
                    // The parent folder is created because a file entry may come before its folder
                    // entry, or have none.
                    Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                    if (filePath.Equals(launcher))
                    {
                        // The running launcher's file is in use, so the new copy is written beside
                        // it.
                        filePath = filePath + ".temp";
                        updatingLauncher = true;
                    }
                    entry.ExtractToFile(filePath, true);
                }
            }
            return ReadManifest(zipPath, root);
        }

        private static ZipManifest ReadManifest(string zipPath, string root)
        {
            var files = new List<ZipChildFile>();
            using (ZipArchive archive = ZipFile.OpenRead(zipPath))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string filePath = GetRootFilePath(root, entry.FullName);
                    if (!entry.FullName.EndsWith("/") && File.Exists(filePath))
                    {
                        files.Add(new ZipChildFile { filePath = entry.FullName, md5 = Md5Util.GetMD5Hash(filePath) });
                    }
                }
            }
            return new ZipManifest
            {
                zipFileName = Path.GetFileName(zipPath),
                md5 = Md5Util.GetMD5Hash(zipPath),
                files = files
            };
        }

        /// <summary>
        /// An entry must land inside root, as UpdateManager requires of the files it writes.
        /// </summary>
        private static string GetRootFilePath(string root, string relativePath)
        {
            // Trimming and then adding one separator makes "C:\game" and "C:\game\" the same
            // prefix, and stops "C:\gameX" from matching it.
            string fullRoot = Path.GetFullPath(root).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(Path.Combine(fullRoot, relativePath));
            // GetFullPath resolves "..", so an entry such as "../x.dll" lands outside fullRoot and
            // is refused. Case is ignored here.
            if (!fullPath.StartsWith(fullRoot, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("文件路径无效: " + relativePath);
            }
            return fullPath;
        }
    }
}
