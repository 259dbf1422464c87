/*
 * Checks how MainForm applies the skin stored in a .2dqn: a saved skin moves and sizes controls,
 * sets colours and images and sizes the window to the background, while a .2dqn with no skin
 * leaves the designer's layout. Each test points GlobalConfig.LoginMainConfigFileName at its file
 * and resets the SkinConfigManager singleton before building the form. The last test checks that
 * the close button disposes the form and deletes the pid file.
 */
using System.Drawing;
using System.IO;
using SkinEditor;
using Xunit;

namespace LoginMain.Tests
{
    public class SkinTests
    {
        [Fact]
        public void WindowTakesLayoutColoursAndImagesFromTheSkinInFrontOfThe2dqn()
        {
            string folder = TestFiles.NewFolder();
            // The window's client size is expected to match this background, and 启动_1 to become
            // the login button's image, looked up by its file name without the extension.
            TestFiles.SaveImage(Path.Combine(folder, "底图.jpg"), 700, 450, Color.Navy);
            TestFiles.SaveImage(Path.Combine(folder, "启动_1.jpg"), 20, 10, Color.Green);
            var skin = new SkinConfigManager();
            skin.LoadImages(folder);
            skin.UpdateLocation("buttonLogin", new Point(500, 300));
            skin.UpdateSize("buttonLogin", new Size(180, 70));
            skin.GetConfig().colorBgServer = new SkinColor(Color.FromArgb(1, 2, 3));
            skin.GetConfig().colorFontStatu = new SkinColor(Color.FromArgb(4, 5, 6));
            string file = Path.Combine(folder, "skin.2dqn");
            TestFiles.WriteLauncherFile(file, skin, "皮肤游戏", "http://127.0.0.1:1/main.txt");
            GlobalConfig.LoginMainConfigFileName = file;
            SkinConfigManager.instance.Reset();

            TestFiles.OnUiThread(() =>
            {
                using (var form = new MainForm())
                {
                    form.Show();
                    Assert.Equal(new Point(500, 300), form.buttonLogin.Location);
                    Assert.Equal(new Size(180, 70), form.buttonLogin.Size);
                    Assert.Equal(new Size(700, 450), form.ClientSize);
                    Assert.NotNull(form.BackgroundImage);
                    // The same Bitmap instance, so the form uses the singleton's cached image
                    // rather than a copy.
                    Assert.Same(SkinConfigManager.instance.GetBitmap("启动_1"), form.buttonLogin.BackgroundImage);
                    Assert.Equal(Color.FromArgb(1, 2, 3), form.treeViewServer.BackColor);
                    Assert.Equal(Color.FromArgb(4, 5, 6), form.labelStatuNet.ForeColor);
                }
            });

            // Another program holding the file open for reading leaves it readable here too.
            using (File.OpenRead(file))
            {
                var reader = new SkinConfigManager();
                // The file check, the password test that WriteLauncherFile set, and the load all
                // succeed while the read handle is open.
                Assert.True(reader.IsValidFile(file) && reader.CheckPassword(file, "test") && reader.LoadFromFile(file));
            }
        }

        [Fact]
        public void WindowKeepsTheDesignersLookWhenThe2dqnHasNoSkin()
        {
            string file = Path.Combine(TestFiles.NewFolder(), "plain.2dqn");
            TestFiles.WriteLauncherFile(file, null, "无皮肤", "http://127.0.0.1:1/main.txt");
            GlobalConfig.LoginMainConfigFileName = file;
            SkinConfigManager.instance.Reset();

            TestFiles.OnUiThread(() =>
            {
                using (var form = new MainForm())
                {
                    // Read before Show, so it is the designer's value.
                    Point designed = form.buttonLogin.Location;
                    form.Show();
                    Assert.True(form.Visible);
                    Assert.Equal(designed, form.buttonLogin.Location);
                }
            });
        }
    
        [Fact]
        public void CloseRemovesThePidFileAndClosesTheWindow()
        {
            GlobalConfig.LoginMainConfigFileName = "none.2dqn";
            SkinConfigManager.instance.Reset();
            Program.GameName = "关闭测试";
            Program.MainUrl = "http://127.0.0.1:1/main.txt";
            StartParams.StartGameIndex = 3;
            // Named as in ProgramTests: process_ plus the MD5 of game name, main URL and index 3.
            string pidFile = Path.Combine(Path.GetTempPath(), "process_" + Md5Util.GetMD5HashWithString("关闭测试http://127.0.0.1:1/main.txt3"));
            File.WriteAllText(pidFile, "1");

            TestFiles.OnUiThread(() =>
            {
                // No using: closing is expected to dispose the form, which IsDisposed checks.
                var form = new MainForm();
                form.Show();
                form.buttonClose.PerformClick();
                Assert.True(form.IsDisposed);
            });
            Assert.False(File.Exists(pidFile));
        }
    }
}
