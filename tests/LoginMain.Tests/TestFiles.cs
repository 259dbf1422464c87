/*
 * Helpers shared by every test class: fresh temp folders, a .2dqn writer, solid JPEG images, a
 * free loopback port, one STA thread that runs UI bodies in turn, and a wait that pumps window
 * events. The assembly attribute turns off xunit's parallel runs, since the tests share that
 * thread, static configuration, singletons, environment variables and files.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SkinEditor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LoginMain.Tests
{
    /// <summary>Temp folders, .2dqn files and a UI thread for the tests.</summary>
    static class TestFiles
    {
        public static string NewFolder()
        {
            // A GUID per call keeps the folders apart; nothing deletes them.
            string folder = Path.Combine(Path.GetTempPath(), "launcher-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A .2dqn as Program.GetMainUrl reads it: the skin (when given), then the block with the game name and
        /// main URL, then the trailer with the block's offset and "Pack".
        /// </summary>
        public static void WriteLauncherFile(string path, SkinConfigManager skin, string gameName, string mainUrl)
        {
            if (skin != null)
            {
                skin.SetPassword("test");
                Assert.True(skin.SaveToFile(path));
            }
            // Append creates the file or opens it at its end, so the block follows the skin's
            // bytes when a skin was saved.
            using (var stream = new FileStream(path, FileMode.Append))
            using (var writer = new BinaryWriter(stream))
            {
                // Where the block starts: 0 with no skin, the skin file's length otherwise.
                int offset = (int)stream.Position;
                writer.Write(0);
                foreach (string text in new[] { gameName, mainUrl })
                {
                    // Each text is passed through Base64Encrypt, turned into UTF-8 and written as
                    // a 4-byte little-endian length followed by the bytes.
                    byte[] bytes = Encoding.UTF8.GetBytes(Common.Base64Util.Base64Encrypt(text));
                    writer.Write(bytes.Length);
                    writer.Write(bytes);
                }
                // The trailer is the last 8 bytes, so a reader can seek back from the end, read
                // the offset and find the block.
                writer.Write(offset);
                writer.Write(Encoding.ASCII.GetBytes("Pack"));
            }
        }

        public static void SaveImage(string path, int width, int height, Color color)
        {
            using (var bitmap = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(color);
                }
                bitmap.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }

        public static int FreePort()
        {
            // Port 0 lets the system pick an unused port; the listener is stopped so that the
            // caller can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        private static readonly BlockingCollection<Action> s_UiWork = new BlockingCollection<Action>();

        /// <summary>
        /// Runs body on the one STA thread that all the tests' windows share (Mono's Windows Forms
        /// serves one UI thread in a process), as the launcher's window runs.
        /// </summary>
        public static void OnUiThread(Action body)
        {
            // The lock lets only one caller create the thread.
            lock (s_UiWork)
            {
                if (s_UiThread == null)
                {
                    // Runs queued bodies one after another for the life of the process; as a
                    // background thread it does not keep the process alive.
                    s_UiThread = new Thread(() =>
                    {
                        foreach (Action work in s_UiWork.GetConsumingEnumerable())
                        {
                            work();
                        }
                    }) { IsBackground = true };
                    // Windows Forms needs an STA thread, and the state must be set before Start.
                    s_UiThread.SetApartmentState(ApartmentState.STA);
                    s_UiThread.Start();
                }
            }
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                s_UiWork.Add(() =>
                {
                    try
                    {
                        body();
                    }
                    catch (Exception e)
                    {
                        // Caught so that the shared thread survives a failing test; it is rethrown
                        // on the caller below.
                        error = e;
                    }
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
            {
                // Keeps the original stack trace, so an assertion that fails inside body fails the
                // calling test.
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        private static Thread s_UiThread;

        /// <summary>Pumps the window's events until condition holds.</summary>
        public static void WaitFor(Func<bool> condition, int milliseconds = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                {
                    throw new TimeoutException("condition not met in time");
                }
                // This runs on the UI thread inside a body, so DoEvents lets the window handle its
                // queued messages between checks.
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
