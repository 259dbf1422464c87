/*
 * Tests ZipUtil against archives built on disk. MakeZip writes one entry per given name, each
 * holding "content of " plus the name. One test checks extraction and the md5 manifest saved to
 * download.json. The other checks that an entry pointing above the root is refused and that a file
 * which is not a zip is reported through the out flag rather than by an exception.
 */
using System;
using System.IO;
using System.IO.Compression;
using LitJson;
using Xunit;

namespace LoginMain.Tests
{
    public class ZipUtilTests
    {
        private static string MakeZip(string folder, params string[] names)
        {
            string zip = Path.Combine(folder, "pack.zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                foreach (string name in names)
                {
                    using (var writer = new StreamWriter(archive.CreateEntry(name).Open()))
                    {
                        writer.Write("content of " + name);
                    }
                }
            }
            return zip;
        }

        [Fact]
        public void UnZipExtractsEveryEntryAndSaveManifestRecordsTheirMd5s()
        {
            string folder = TestFiles.NewFolder();
            string root = Path.Combine(folder, "root");
            // The name "data/b.txt" puts an entry in a subfolder, so extraction must create
            // root/data.
            string zip = MakeZip(folder, "a.txt", "data/b.txt");

            ZipUtil.UnZip(zip, root, out bool updatingLauncher, out ZipManifest manifest);
            // "download" as the name leads to root/download.json, which is read back below.
            ZipUtil.SaveManifest(zip, root, "download");

            Assert.False(updatingLauncher);
            Assert.Equal("content of data/b.txt", File.ReadAllText(Path.Combine(root, "data", "b.txt")));
            // The manifest's own md5 is the hash of the archive file, while each entry's md5 is
            // the hash of the extracted file.
            Assert.Equal(Md5Util.GetMD5Hash(zip), manifest.md5);
            Assert.Equal(Md5Util.GetMD5Hash(Path.Combine(root, "a.txt")), manifest.files.Find(f => f.filePath == "a.txt").md5);
            var saved = JsonMapper.ToObject<ZipFilesManifest>(File.ReadAllText(Path.Combine(root, "download.json")));
            Assert.Equal(manifest.md5, saved.zipFiles[0].md5);
            Assert.Equal(2, saved.zipFiles[0].files.Count);
        }

        [Fact]
        public void UnZipRefusesAnEntryOutsideTheRootAndTellsANonZipApart()
        {
            string folder = TestFiles.NewFolder();
            string root = Path.Combine(folder, "root");
            // "../evil.txt" would resolve to folder/evil.txt, one level above root.
            string zip = MakeZip(folder, "../evil.txt");

            Assert.Throws<InvalidOperationException>(() => ZipUtil.UnZip(zip, root, out bool _));
            Assert.False(File.Exists(Path.Combine(folder, "evil.txt")));

            string notZip = Path.Combine(folder, "not.zip");
            File.WriteAllText(notZip, "not a zip");
            // A non-zip must not throw. It sets the out flag to false instead.
            ZipUtil.UnZip(notZip, root, out bool isReal);
            Assert.False(isReal);
        }
    }
}
