/*
 * Checks sign-in through GameSdk, which reads the login from the CHANNELDOCK_LOGIN variable:
 * unset, the callback is not called; set, the form signs in, and a click on the login button with
 * a chosen server line starts the game, whose arguments the test reads from game_args.txt beside
 * the test assembly.
 */
using System;
using System.IO;
using SkinEditor;
using Xunit;

namespace LoginMain.Tests
{
    public class SignInTests
    {
        [Fact]
        public void SignInNeedsAUserThenTheGameStartsOnTheSelectedLineWithTheToken()
        {
            Environment.SetEnvironmentVariable("CHANNELDOCK_LOGIN", null);
            bool signedIn = false;
            GameSdk.GameInitAndLogin(IntPtr.Zero, () => signedIn = true);
            Assert.False(signedIn);

            Environment.SetEnvironmentVariable("CHANNELDOCK_LOGIN",
                "{\"username\":\"player1\",\"nickname\":\"玩家一\",\"user_child_id\":1001,\"pid\":1,\"token\":\"tok-1\",\"appId\":\"100\",\"packageId\":\"200\"}");
            int port = TestFiles.FreePort();
            string url = "http://127.0.0.1:" + port + "/";
            string gameArgs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "game_args.txt");
            // Deleted first so that a file from an earlier run cannot satisfy the wait.
            File.Delete(gameArgs);
            using (new LauncherServer(GameListTests.ServerFolder(url), port))
            {
                GlobalConfig.LoginMainConfigFileName = "none.2dqn";
                SkinConfigManager.instance.Reset();
                Program.MainUrl = url + "main.txt";
                StartParams.StartGameIndex = 1;

                TestFiles.OnUiThread(() =>
                {
                    using (var form = new MainForm())
                    {
                        form.Show();
                        TestFiles.WaitFor(() => GameSdk.IsLogin() && form.buttonLogin.Enabled && form.treeViewServer.Nodes.Count == 2);
                        Assert.Equal("玩家一", GameSdk.GetLoginData().nickname);
                        // The second area, 老区, and its first line.
                        form.treeViewServer.SelectedNode = form.treeViewServer.Nodes[1].Nodes[0];
                        form.buttonLogin.PerformClick();
                        TestFiles.WaitFor(() => File.Exists(gameArgs) && File.ReadAllText(gameArgs).Length > 0);
                    }
                });
            }
            // The ip, port and server id of 老区's line in b.txt, then the token from the login
            // JSON.
            Assert.Equal("10.0.0.2 7103 401 tok-1", File.ReadAllText(gameArgs));
        }
    }
}
