/*
 * Tests the launcher's download and update flow end to end against local HTTP servers on
 * 127.0.0.1. WriteUpdate lays out a served folder holding update files, a version file and their
 * md5s. Each test points the singleton DownloadGameManager or UpdateManager at those addresses and
 * waits on events or semaphores released by their callbacks. The singletons keep state between
 * tests, so every test sets its own callbacks, folders and URLs before starting. The last test
 * drives MainForm on a UI thread with the same served data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;
using SkinEditor;
using Xunit;

namespace LoginMain.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// Writes the update files under folder/update and their version file, listing each with its
        /// md5 (a .zip as a pack with its child files) and an address under each of urls, in order; the
        /// version marker goes last.
        /// </summary>
        private static void WriteUpdate(string folder, string[] urls, string versionFileName, string version, Dictionary<string, string> files)
        {
            // Every listed address is the URL prefix plus "update/files/" plus the key, so each
            // prefix in urls must end with "/".
            var config = new VersionConfig { version = version, versionFiles = new List<VersionFile>() };
            // The version file is added to the caller's dictionary, so it is also written under
            // update/files and listed with its own md5, like any other file.
            files[versionFileName] = "{\"version\":\"" + version + "\"}";
            foreach (var file in files)
            {
                string path = Path.Combine(folder, "update", "files", file.Key);
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                var entry = new VersionFile { fileName = file.Key, updateAddresses = Array.ConvertAll(urls, url => new UpdateAddresses { url = url + "update/files/" + file.Key }) };
                // For a .zip key, the value is the path of the single entry inside the archive,
                // not file content.
                if (file.Key.EndsWith(".zip"))
                {
                    entry.fileType = (int)PackFileType.Zip;
                    entry.zipChildFiles = new List<ZipChildFile>();
                    using (ZipArchive archive = ZipFile.Open(path, ZipArchiveMode.Create))
                    using (var writer = new StreamWriter(archive.CreateEntry(file.Value).Open()))
                    {
                        writer.Write("packed");
                    }
                    // A loose copy of the entry's content sits next to the zip so its md5 can be
                    // taken from a path. It matches what the entry extracts to, since both hold
                    // "packed".
                    File.WriteAllText(path + ".child", "packed");
                    entry.zipChildFiles.Add(new ZipChildFile { filePath = file.Value, md5 = Md5Util.GetMD5Hash(path + ".child") });
                }
                else
                {
                    File.WriteAllText(path, file.Value);
                }
                // The md5 is taken after writing, so it matches the served bytes unless a test
                // overwrites the file later.
                entry.fileSign = Md5Util.GetMD5Hash(path);
                config.versionFiles.Add(entry);
            }
            File.WriteAllText(Path.Combine(folder, "update", versionFileName), JsonMapper.ToJson(config));
        }

        [Fact]
        public void ClientIsDownloadedAndUnzippedThenChangedFilesAreUpdated()
        {
            int port = TestFiles.FreePort();
            string url = "http://127.0.0.1:" + port + "/";
            string data = TestFiles.NewFolder();
            using (ZipArchive archive = ZipFile.Open(Path.Combine(data, "client.zip"), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(archive.CreateEntry(GlobalConfig.GameExeFileName).Open()))
            {
                writer.Write("client");
            }
            // The update lists data/readme.txt and pack.zip, which unpacks to data/packed.txt.
            WriteUpdate(data, new[] { url }, "version.json", "9.0.0", new Dictionary<string, string> { { "data/readme.txt", "new readme" }, { "pack.zip", "data/packed.txt" } });
            string root = TestFiles.NewFolder();
            Directory.CreateDirectory(Path.Combine(root, "data"));
            // The seeded readme differs from "new readme", so its md5 cannot match and the updater
            // must replace it.
            File.WriteAllText(Path.Combine(root, "data", "readme.txt"), "old readme with a wrong md5");

            using (new LauncherServer(data, port))
            {
                var downloaded = new ManualResetEventSlim();
                DownloadGameManager downloader = DownloadGameManager.instance;
                downloader.OnDownloadFinish = () => downloaded.Set();
                downloader.OnDownloadFail = msg => Assert.Fail(msg);
                downloader.SetDownloadFolder(root);
                downloader.SetDownloadUrl(url + "client.zip");
                downloader.CheckStartDownload();
                Assert.True(downloaded.Wait(30000));
                Assert.Equal("client", File.ReadAllText(Path.Combine(root, GlobalConfig.GameExeFileName)));
                // The download step records the unzipped client in download.json, and the first
                // file listed must be the game exe.
                var manifest = JsonMapper.ToObject<ZipFilesManifest>(File.ReadAllText(Path.Combine(root, "download.json")));
                Assert.Equal(GlobalConfig.GameExeFileName, manifest.zipFiles[0].files[0].filePath);

                UpdateManager updater = UpdateManager.instance;
                var states = new List<FinishState>();
                // A semaphore rather than a one-shot event lets the second StartCheck below wait
                // for a second release.
                var finished = new SemaphoreSlim(0);
                // Starting the download as soon as a new version is found skips any confirmation
                // step.
                updater.OnNewVersionFound = updater.StartDownload;
                updater.OnUpdateFinish = state => { states.Add(state); finished.Release(); };
                updater.OnUpdateFail = msg => Assert.Fail(msg);
                updater.SetUpdateFolder(root);
                updater.SetUpdateUrl(url + "update/version.json");
                updater.StartCheck();
                Assert.True(finished.Wait(30000));
                Assert.Equal("new readme", File.ReadAllText(Path.Combine(root, "data", "readme.txt")));
                Assert.Equal("packed", File.ReadAllText(Path.Combine(root, "data", "packed.txt")));
                Assert.Equal("9.0.0", updater.GetVersion());

                // With 9.0.0 now installed, a second check should finish as AlreadyUpdated without
                // downloading again.
                updater.StartCheck();
                Assert.True(finished.Wait(30000));
                Assert.Equal(new List<FinishState> { FinishState.UpdateFinish, FinishState.AlreadyUpdated }, states);
            }
        }

        /// <summary>
        /// A server unlike the stand-in: it answers with folder's files in chunks, with no length, and
        /// breaks off every answer under /broken/ after a few bytes, resetting the connection.
        /// </summary>
        private static TcpListener ServeChunked(string folder)
        {
            // Port 0 lets the OS pick a free port, which the test reads back from LocalEndpoint.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            // A background thread does not keep the test process alive once the listener is
            // stopped.
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        TcpClient client = listener.AcceptTcpClient();
                        NetworkStream stream = client.GetStream();
                        var reader = new StreamReader(stream);
                        // The request target is the second space-separated token of the request
                        // line, e.g. "/update/files/chunked.txt".
                        string path = reader.ReadLine().Split(' ')[1];
                        // Header lines are skipped up to the blank line that ends the request
                        // head.
                        while (reader.ReadLine() != "")
                        {
                        }
                        if (path.StartsWith("/broken/"))
                        {
                            // The header promises 100000 bytes but only the 6 bytes of "broken"
                            // follow, so the client never receives a complete body.
                            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 100000\r\n\r\nbroken");
                            stream.Write(head, 0, head.Length);
                            Thread.Sleep(100);
                            // Linger on with a zero timeout makes the Close below send a reset
                            // instead of an orderly shutdown.
                            client.Client.LingerState = new LingerOption(true, 0);
                        }
                        else
                        {
                            byte[] body = File.ReadAllBytes(Path.Combine(folder, path.TrimStart('/')));
                            // The whole body goes out as one chunk whose size is written in hex,
                            // e.g. "whole file" is 10 bytes, written as "a".
                            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nTransfer-Encoding: chunked\r\nConnection: close\r\n\r\n" + body.Length.ToString("x") + "\r\n");
                            stream.Write(head, 0, head.Length);
                            stream.Write(body, 0, body.Length);
                            // The CRLF ends the chunk data, and "0" followed by a blank line is
                            // the final empty chunk.
                            byte[] end = Encoding.ASCII.GetBytes("\r\n0\r\n\r\n");
                            stream.Write(end, 0, end.Length);
                        }
                        // Closing after each answer means every request uses a new connection, as
                        // "Connection: close" announces.
                        client.Client.Close();
                    }
                }
                catch (Exception)
                {
                    // Stopped.
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        [Fact]
        public void AnUpdateFileIsTakenWholeFromTheNextAddressAndOnlyWhenItsMd5Matches()
        {
            string data = TestFiles.NewFolder();
            // Stopping the listener makes AcceptTcpClient throw, and the catch then ends the
            // serving thread.
            TcpListener server = ServeChunked(data);
            string url = "http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port + "/";
            // chunked.txt is listed first under url/broken/, whose requests are cut off, and then
            // under the plain url, where it arrives whole in chunks.
            WriteUpdate(data, new[] { url + "broken/", url }, "chunked_version.json", "9.2.0", new Dictionary<string, string> { { "chunked.txt", "whole file" } });
            WriteUpdate(data, new[] { url }, "altered_version.json", "9.3.0", new Dictionary<string, string> { { "altered.txt", "as listed" } });
            // altered.txt is overwritten after its md5 was recorded, so the served bytes no longer
            // match the listed md5.
            File.WriteAllText(Path.Combine(data, "update", "files", "altered.txt"), "altered in transit");
            string root = TestFiles.NewFolder();
            UpdateManager updater = UpdateManager.instance;
            string failure = null;
            var done = new SemaphoreSlim(0);
            updater.OnNewVersionFound = updater.StartDownload;
            updater.OnUpdateFinish = state => done.Release();
            // Finish and failure both release the semaphore, so each wait returns either way, and
            // failure tells the two apart.
            updater.OnUpdateFail = msg => { failure = msg; done.Release(); };
            updater.SetUpdateFolder(root);
            try
            {
                updater.SetUpdateUrl(url + "update/chunked_version.json");
                updater.StartCheck();
                Assert.True(done.Wait(30000));
                Assert.Null(failure);
                Assert.Equal("whole file", File.ReadAllText(Path.Combine(root, "chunked.txt")));

                updater.SetUpdateUrl(url + "update/altered_version.json");
                updater.StartCheck();
                Assert.True(done.Wait(30000));
                Assert.NotNull(failure);
                // The update must fail, and no file may be left under the listed name.
                Assert.False(File.Exists(Path.Combine(root, "altered.txt")));
            }
            finally
            {
                server.Stop();
            }
        }

        [Fact]
        public void ABadAddressIsReportedAsAFailure()
        {
            // FreePort returns a port with nothing listening, so connecting to it should fail.
            string url = "http://127.0.0.1:" + TestFiles.FreePort() + "/";
            var failed = new ManualResetEventSlim();
            DownloadGameManager downloader = DownloadGameManager.instance;
            downloader.OnDownloadFail = msg => failed.Set();
            downloader.SetDownloadFolder(TestFiles.NewFolder());
            downloader.SetDownloadUrl(url + "client.zip");
            downloader.CheckStartDownload();
            Assert.True(failed.Wait(30000));

            bool versionFailed = false;
            UpdateManager.instance.OnVersionDownloadFail = () => versionFailed = true;
            UpdateManager.instance.SetUpdateUrl(url + "version.json");
            UpdateManager.instance.StartCheck();
            // The flag is checked as soon as StartCheck returns, so the test expects the
            // version-download failure callback to have run by then.
            Assert.True(versionFailed);
        }

        [Fact]
        public void WindowUpdatesTheSelectedGameThenEnablesLoginAndShowsTheVersion()
        {
            int port = TestFiles.FreePort();
            string url = "http://127.0.0.1:" + port + "/";
            string data = TestFiles.NewFolder();
            // The main list holds one comma-separated line, which includes the window update's
            // version address and the client zip address.
            File.WriteAllText(Path.Combine(data, "main.txt"), "甲," + url + "a.txt," + url + "update/window_version.json," + url + "client.zip\n");
            WriteUpdate(data, new[] { url }, "window_version.json", "9.1.0", new Dictionary<string, string> { { "window_update.txt", "updated" } });
            using (new LauncherServer(data, port))
            {
                // The config file name is one this test does not create.
                GlobalConfig.LoginMainConfigFileName = "none.2dqn";
                SkinConfigManager.instance.Reset();
                Program.MainUrl = url + "main.txt";
                // The update folder is set to the folder of the assembly that holds MainForm.
                UpdateManager.instance.SetUpdateFolder(Path.GetDirectoryName(typeof(MainForm).Assembly.Location));

                TestFiles.OnUiThread(() =>
                {
                    // The form is created only after any earlier update has finished, so its
                    // update starts from a settled state.
                    TestFiles.WaitFor(() => !UpdateManager.instance.Updating);
                    using (var form = new MainForm())
                    {
                        form.Show();
                        // The label must come to show 9.1.0, the version written by WriteUpdate
                        // for window_version.json.
                        TestFiles.WaitFor(() => form.labelVersion.Text == "9.1.0");
                        Assert.True(form.buttonLogin.Enabled);
                    }
                });
            }
        }
    }
}
