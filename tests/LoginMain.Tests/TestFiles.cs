using System;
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
            string folder = Path.Combine(Path.GetTempPath(), "launcher-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        /// <summary>
        /// A .2dqn as JOBS.md lays it out: the skin (when given), then the block with the game name and
        /// main URL, then the trailer with the block's offset and "Pack".
        /// </summary>
        public static void WriteLauncherFile(string path, SkinConfigManager skin, string gameName, string mainUrl)
        {
            if (skin != null)
            {
                skin.SetPassword("test");
                Assert.True(skin.SaveToFile(path));
            }
            using (var stream = new FileStream(path, FileMode.Append))
            using (var writer = new BinaryWriter(stream))
            {
                int offset = (int)stream.Position;
                writer.Write(0);
                foreach (string text in new[] { gameName, mainUrl })
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(Common.Base64Util.Base64Encrypt(text));
                    writer.Write(bytes.Length);
                    writer.Write(bytes);
                }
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
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Runs body on an STA thread of its own, as the launcher's window runs.</summary>
        public static void OnUiThread(Action body)
        {
            Exception error = null;
            var thread = new Thread(() =>
            {
                try
                {
                    body();
                }
                catch (Exception e)
                {
                    error = e;
                }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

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
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }
    }
}
