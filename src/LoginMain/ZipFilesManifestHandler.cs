/*
 * Keeps zip manifests read from a JSON file in a dictionary keyed by archive MD5, and writes them
 * back. Init must run first, since Save uses the manifest object and file path it sets. Add,
 * Remove, Exists and GetZipFiles then work on the dictionary, and Mark flags the MD5s to keep.
 * Save writes only entries that are both present and marked.
 */
using System.Collections.Generic;
using LitJson;
using System.IO;

namespace LoginMain
{
    /// <summary>
    /// zip压缩文件中文件管理
    /// </summary>
    public class ZipFilesManifestHandler
    {
        private Dictionary<string, ZipManifest> m_ZipManifestDict = new Dictionary<string, ZipManifest>();
        /// <summary>
        /// Marks are not cleared by Init, so they carry over if Init runs again.
        /// </summary>
        private Dictionary<string, bool> m_MarkDict = new Dictionary<string, bool>();

        private ZipFilesManifest m_ZipFilesManifest;
        private string m_ZipFilePath;
        public void Init(string zipFilePath) {
            m_ZipFilePath = zipFilePath;
            if (File.Exists(zipFilePath))
            {
                string jsonStr = System.IO.File.ReadAllText(zipFilePath);
                m_ZipFilesManifest = JsonMapper.ToObject<ZipFilesManifest>(jsonStr);
            }
            else {
                m_ZipFilesManifest = new ZipFilesManifest();
            }

            m_ZipManifestDict.Clear();
            // A duplicate md5 in the file makes Dictionary.Add throw; a file without zipFiles
            // leaves the dictionary empty.
            if (m_ZipFilesManifest.zipFiles == null) { return; }
            for (int i = 0; i < m_ZipFilesManifest.zipFiles.Count; i++) {
                var zipManifest = m_ZipFilesManifest.zipFiles[i];
                m_ZipManifestDict.Add(zipManifest.md5, zipManifest);
            }
        }

        public void Save() {
            if (m_ZipFilesManifest.zipFiles != null)
            {
                m_ZipFilesManifest.zipFiles.Clear();
            }
            else {
                m_ZipFilesManifest.zipFiles = new List<ZipManifest>();
            }
            m_ZipFilesManifest.zipFiles.Clear();

            // Unmarked entries are dropped from the saved file, so every entry to keep must be
            // marked before Save.
            foreach (var kv in m_ZipManifestDict) {
                if (m_MarkDict.ContainsKey(kv.Key)) {
                    m_ZipFilesManifest.zipFiles.Add(kv.Value);
                }
            }

            string jsonStr = JsonMapper.ToJson(m_ZipFilesManifest);
            System.IO.File.WriteAllText(m_ZipFilePath, jsonStr);

        }

        public void Remove(string md5) {
            if (m_ZipManifestDict.ContainsKey(md5)) {
                m_ZipManifestDict.Remove(md5);
            }
        }

        public void Add(string md5, ZipManifest zipManifest) {
            // Throws on an md5 that is already present, unlike Remove, which ignores unknown keys.
            m_ZipManifestDict.Add(md5, zipManifest);
        }

        public bool Exists(string md5) {
            return m_ZipManifestDict.ContainsKey(md5);
        }

        public List<ZipChildFile> GetZipFiles(string md5) {
            ZipManifest zipManifest;
            // Returns null for an unknown md5.
            if (m_ZipManifestDict.TryGetValue(md5, out zipManifest))
            {
                return zipManifest.files;
            }
            return null;
        }

        public void Mark(string md5)
        {
            m_MarkDict[md5] = true;
        }
    }
}
