/*
 * Checks that MainForm, pointed at an in-process LauncherServer, fills its game buttons, server
 * tree and shortcut name from the server's files. ServerFolder writes those files and is also used
 * by ShopTests and SignInTests; every URL inside them points back at the same server root. The
 * test sets the static configuration first, then builds and shows the form on TestFiles' shared UI
 * thread and pumps events until the HTTP answers have arrived.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SkinEditor;
using Xunit;

namespace LoginMain.Tests
{
    public class GameListTests
    {
        /// <summary>A data folder for LauncherServer: a main list of two games, their servers and init.json.</summary>
        internal static string ServerFolder(string url)
        {
            string folder = TestFiles.NewFolder();
            // In main.txt each game line is a name followed by URLs, and the middle line has only
            // two fields; in the server lists each line is ip, port, server id, area and line
            // name, and b.txt has a "bad line" between two entries of different areas.
            File.WriteAllText(Path.Combine(folder, "main.txt"),
                "甲," + url + "a.txt," + url + "update/version.json," + url + "client.zip\n" +
                "坏行,only-two-fields\n" +
                "乙," + url + "b.txt," + url + "update/version.json," + url + "client.zip," + url + "manual.html\n");
            File.WriteAllText(Path.Combine(folder, "a.txt"), "127.0.0.1,7001,101,一区,一区一线\n127.0.0.1,7002,102,一区,一区二线\n");
            File.WriteAllText(Path.Combine(folder, "b.txt"), "10.0.0.2,7101,301,新区,新区一线\nbad line\n10.0.0.2,7103,401,老区,老区一线\n");
            Directory.CreateDirectory(Path.Combine(folder, "update"));
            File.WriteAllText(Path.Combine(folder, "update", "version.json"), "{\"version\":\"1.0.0\",\"versionFiles\":[]}");
            File.WriteAllText(Path.Combine(folder, "init.json"), @"{""landerConfig"": {
                ""shortcut"": {""shortcutName"": ""官网"", ""shortcutUrl"": ""http://home.example/""},
                ""buttonUrls"": [{""rank"": 2, ""url"": ""http://news.example/""}, {""rank"": 1, ""url"": ""http://home.example/""}],
                ""versions"": [{""rank"": 1, ""name"": ""甲新版"", ""ipAddrUrl"": """ + url + @"a.txt"", ""upAddrUrl"": """ + url + @"update/version.json"", ""upDataUrl"": """ + url + @"client.zip""}]}}");
            return folder;
        }

        [Fact]
        public void WindowShowsTheGamesTheirServersAndTheInitConfig()
        {
            int port = TestFiles.FreePort();
            string url = "http://127.0.0.1:" + port + "/";
            using (var server = new LauncherServer(ServerFolder(url), port))
            {
                // A config file the test never creates; Reset then has the skin singleton read it
                // again.
                GlobalConfig.LoginMainConfigFileName = "none.2dqn";
                SkinConfigManager.instance.Reset();
                GlobalConfig.InitUrl = url + "game/init";
                Program.MainUrl = url + "main.txt";
                // An index past the two games: the assertions expect the form to select the second
                // game, whose b.txt gives the areas 新区 and 老区.
                StartParams.StartGameIndex = 9;

                TestFiles.OnUiThread(() =>
                {
                    using (var form = new MainForm())
                    {
                        form.Show();
                        // buttonGame1 is expected to take its text from init.json's versions
                        // entry, and the tree needs the server list, so both HTTP answers have
                        // arrived once this returns.
                        TestFiles.WaitFor(() => form.buttonGame1.Text == "甲新版" && form.treeViewServer.Nodes.Count == 2);

                        Assert.True(form.buttonGame2.Visible && form.buttonGame2.Selected);
                        Assert.False(form.buttonGame3.Visible);
                        Assert.Equal(new[] { "新区", "老区" }, form.treeViewServer.Nodes.Cast<TreeNode>().Select(n => n.Text));
                        var line = (ServerAddressLineData)form.treeViewServer.Nodes[0].Nodes[0].Tag;
                        Assert.Equal("10.0.0.2 7101 301", line.ip + " " + line.port + " " + line.serverId);
                        Assert.True(form.buttonFunc1.Visible && form.buttonFunc2.Visible && !form.buttonFunc3.Visible);
                        Assert.Equal("官网", GlobalConfig.ShortCutName);

                        // Switching to the first game reloads the tree from a.txt, one area with
                        // two lines.
                        form.buttonGame1.PerformClick();
                        TestFiles.WaitFor(() => form.treeViewServer.Nodes.Count == 1);
                        Assert.Equal("一区二线", form.treeViewServer.Nodes[0].Nodes[1].Text);
                        Assert.True(form.buttonGame1.Selected && !form.buttonGame2.Selected);
                    }
                });
            }
        }
    }
}
