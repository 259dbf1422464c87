/*
 * Runs the built LoginMain.exe under mono as a child process, with a chosen working folder and
 * HOME, and checks its exit on bad arguments, its one-copy-per-key pid file and its desktop
 * shortcut; one test instead hooks Program's private assembly resolve handler by reflection.
 * Launcher gathers stdout and stderr into one buffer that WaitForLine polls, and its Dispose kills
 * a copy that is still running and waits for it, so no process outlives its using block.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;

namespace LoginMain.Tests
{
    /// <summary>Starts LoginMain.exe under Mono as the README's start command does.</summary>
    public class ProgramTests
    {
        private static string LauncherPath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LoginMain.exe"); }
        }

        private sealed class Launcher : IDisposable
        {
            private readonly Process m_Process;
            private readonly StringBuilder m_Output = new StringBuilder();

            public Launcher(string folder, string home, params string[] args)
            {
                // Each argument is wrapped in double quotes so that paths with spaces stay one
                // argument.
                var info = new ProcessStartInfo("mono", "\"" + LauncherPath + "\" " + string.Join(" ", Array.ConvertAll(args, a => "\"" + a + "\"")))
                {
                    WorkingDirectory = folder,
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                // The launcher's desktop folder follows HOME here, which is why the shortcut is
                // looked for under folder/Desktop.
                info.EnvironmentVariables["HOME"] = home;
                // MONO_IOMAP=all has Mono ignore path case and accept backslashes in paths.
                info.EnvironmentVariables["MONO_IOMAP"] = "all";
                m_Process = Process.Start(info);
                // Both handlers run on pool threads, hence the lock; at the end of the stream
                // e.Data is null and AppendLine adds just a line end.
                m_Process.OutputDataReceived += (s, e) => { lock (m_Output) m_Output.AppendLine(e.Data); };
                m_Process.ErrorDataReceived += (s, e) => { lock (m_Output) m_Output.AppendLine(e.Data); };
                m_Process.BeginOutputReadLine();
                m_Process.BeginErrorReadLine();
            }

            public int Id { get { return m_Process.Id; } }

            public string Output { get { lock (m_Output) return m_Output.ToString(); } }

            public bool Exited(int milliseconds)
            {
                return m_Process.WaitForExit(milliseconds);
            }

            /// <summary>
            /// Polls every 50 ms for up to 30 seconds; requiring a line end after the text means it
            /// matches only where a line ends with it, and a failure shows all output so far.
            /// </summary>
            public void WaitForLine(string line)
            {
                DateTime end = DateTime.Now.AddSeconds(30);
                while (!Output.Contains(line + Environment.NewLine))
                {
                    Assert.True(DateTime.Now < end, "no \"" + line + "\" in: " + Output);
                    Thread.Sleep(50);
                }
            }

            public void Dispose()
            {
                if (!m_Process.HasExited)
                {
                    m_Process.Kill();
                }
                m_Process.WaitForExit();
            }
        }

        [Fact]
        public void ExitsAtOnceWithoutTwoArgumentsOrWithAMissingStarter()
        {
            string folder = TestFiles.NewFolder();
            // No arguments, then a starter path that does not exist with a valid index&name
            // argument; each copy must exit within 30 seconds and never print create.
            foreach (var args in new[] { new string[0], new[] { Path.Combine(folder, "missing.exe"), "0&demo" } })
            {
                using (var launcher = new Launcher(folder, folder, args))
                {
                    Assert.True(launcher.Exited(30000));
                    Assert.DoesNotContain("create", launcher.Output);
                }
            }
        }

        [Fact]
        public void AnAssemblyThatIsNotEmbeddedIsLeftToNormalProbing()
        {
            // Main's handler, hooked as Main hooks it.
            var resolve = (ResolveEventHandler)Delegate.CreateDelegate(typeof(ResolveEventHandler),
                typeof(Program).GetMethod("CurrentDomain_AssemblyResolve", BindingFlags.NonPublic | BindingFlags.Static));
            AppDomain.CurrentDomain.AssemblyResolve += resolve;
            try
            {
                // The handler is expected to give no assembly for a name it does not embed, so
                // loading falls through to normal probing and throws FileNotFoundException.
                Assert.Throws<FileNotFoundException>(() => Assembly.Load("Not.Embedded, Version=1.0.0.0"));
            }
            finally
            {
                // Unhooked so that later assembly loads in this test process do not pass through
                // it.
                AppDomain.CurrentDomain.AssemblyResolve -= resolve;
            }
        }

        [Fact]
        public void OneCopyRunsForEachGameAddressAndIndex()
        {
            string folder = TestFiles.NewFolder();
            string starter = Path.Combine(folder, "启动器.exe");
            File.WriteAllText(starter, "");
            // A fresh GUID in the game name makes the pid file name unique to this run, since the
            // file lives in the shared temp folder.
            string gameName = "游戏" + Guid.NewGuid().ToString("N");
            string mainUrl = "http://127.0.0.1:1/main.txt";
            TestFiles.WriteLauncherFile(Path.Combine(folder, "demo.2dqn"), null, gameName, mainUrl);
            // Main keys the copy, and names the pid file, by what it read back from the .2dqn.
            string pidFile = Path.Combine(Path.GetTempPath(), "process_" + Md5Util.GetMD5HashWithString(gameName + mainUrl + "0"));

            using (var first = new Launcher(folder, folder, starter, "0&demo"))
            {
                first.WaitForLine("create");
                // Main writes the pid file, then the shortcut, whose helper says so last.
                first.WaitForLine("快捷方式已创建在桌面上");
                // The pid file holds the process id of the copy that created it.
                Assert.Equal(first.Id.ToString(), File.ReadAllText(pidFile));
                // The shortcut is named after the starter and, as written here, holds a target=
                // line naming it.
                Assert.Contains("target=" + starter, File.ReadAllText(Path.Combine(folder, "Desktop", "启动器.lnk")));

                using (var second = new Launcher(folder, folder, starter, "0&demo"))
                {
                    // Same index and name while the first copy runs: expected to print open
                    // instead of starting as a new copy.
                    second.WaitForLine("open");
                }
                using (var otherIndex = new Launcher(folder, folder, starter, "1&demo"))
                {
                    // Index 1 gives another key and pid file, so this copy creates its own.
                    otherIndex.WaitForLine("create");
                }

                // Sets Program's statics to the values the first copy read, so ClearProcessId in
                // this process computes the same pid file name and deletes it.
                Program.GameName = gameName;
                Program.MainUrl = mainUrl;
                StartParams.StartGameIndex = 0;
                Program.ClearProcessId();
                Assert.False(File.Exists(pidFile));
            }
        }
    }
}
