/*
 * Starts the login window. Embedded dependency assemblies are loaded on demand, and the command
 * line names a starter file and a binary config that holds a game name and main URL. An MD5 of
 * those values plus the game index names a kernel event, which shows whether a copy is already
 * running for the same key. A repeat launch opens that event, reads the first copy's process ID
 * from a temp file, raises that window and exits. Otherwise Main records its own ID, installs the
 * exception logger and certificate callback, and runs MainForm.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Reflection;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net;
using System.Windows.Forms;

namespace LoginMain
{
    static class Program
    {

        [System.Runtime.InteropServices.DllImport("user32.dll", SetLastError = true)]
        public static extern bool SetProcessDPIAware();

        [System.Runtime.InteropServices.DllImport("SHCore.dll", SetLastError = true)]
        private static extern bool SetProcessDpiAwareness(PROCESS_DPI_AWARENESS awareness);

        private enum PROCESS_DPI_AWARENESS
        {
            Process_DPI_Unaware = 0,
            Process_System_DPI_Aware = 1,
            Process_Per_Monitor_DPI_Aware = 2
        }

        [System.Runtime.InteropServices.DllImport("SHCore.dll", SetLastError = true)]
        private static extern void GetProcessDpiAwareness(IntPtr hprocess, out Program.PROCESS_DPI_AWARENESS awareness);
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        public extern static int GetWindowThreadProcessId(IntPtr hwnd, out int ID);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern IntPtr AttachThreadInput(IntPtr idAttach, IntPtr idAttachTo, int fAttach);
        
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        static extern IntPtr GetWindowThreadProcessId(IntPtr hWnd, IntPtr ProcessId);
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern bool CreateEventA(int lpEventAttributes, bool bManualReset ,bool bInitialState, string lpName);
        
        [System.Runtime.InteropServices.DllImport("kernel32.dll")]
        static extern bool OpenEventA(int dwDesiredAccess, bool bInheritHandle ,String lpName);

        const string PackFlag = "Pack";
        const int EVENT_ALL_ACCESS = 0x1F0003;
        /// <summary>
        /// Main fills these from the config file, and ClearProcessId reads them again to rebuild
        /// the same instance key.
        /// </summary>
        internal static string MainUrl = "";
        internal static string GameName = "";

        /// <summary>
        /// 应用程序的主入口点。
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            // This handler is registered first, so that assemblies missing on disk when later code
            // needs them can be loaded from embedded resources.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            
            try
            {
                // The SHCore export is absent on older Windows versions; there the call throws,
                // and the catch only prints the error.
                SetProcessDpiAwareness(PROCESS_DPI_AWARENESS.Process_DPI_Unaware);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            
            if (args.Length < 2)
            {
                return;
            }

            if (args.Length >= 2)
            {
                var starterPath = args[0];
                
                if(!File.Exists(starterPath))
                {
                    return;
                }
                StartParams.LoginStarterPath = starterPath;
                // The second argument has the form "index&name". For example, "2&demo" sets
                // StartGameIndex to 2 and the config file to "demo.2dqn", while a non-numeric
                // index leaves 0. Without an '&', both settings keep their prior values.
                string[] indexAndName = args[1].Split('&');
    
                if(indexAndName.Length >= 2)
                {
                    int.TryParse(indexAndName[0], out StartParams.StartGameIndex);
                    
                    GlobalConfig.LoginMainConfigFileName = indexAndName[1] + ".2dqn";
                }    
            }
            

            try
            {
                if (!string.IsNullOrEmpty(StartParams.LoginStarterPath) && File.Exists(StartParams.LoginStarterPath))
                {
                    int index = StartParams.StartGameIndex;
                    GetMainUrl(out string gameName, out string mainUrl);
                    GameName = gameName;
                    MainUrl = mainUrl;

                    // For name "A", URL "B" and index 2, the hashed text is "AB2". If the config
                    // file was missing, the null values concatenate as empty text, so the key then
                    // depends on the index alone.
                    string md5 = Md5Util.GetMD5HashWithString(gameName + mainUrl + index.ToString());
                    
                    // Opening succeeds only when another process already created this named event.
                    // The stored process ID of that running copy is then used to raise its window,
                    // and this launch exits.
                    if (OpenEventA(EVENT_ALL_ACCESS, false, md5))
                    {
                        Console.WriteLine("open");
                        ShowOpenProcess(GetProcessId(md5));
                        return;
                    }

                    Console.WriteLine("create");
                    // Creating the event marks the key as in use, and saving this process's ID
                    // lets a later launch find the window to raise.
                    CreateEventA(0, false, false, md5);
                    int Id = Process.GetCurrentProcess().Id;
                    SaveProcessId(md5, Id);

                    ShortcutHelper.CreateShortcut();
                }    
            }
            catch (Exception e)
            {
                // Failures in the instance check are logged, and startup continues, so the form
                // still opens.
                Console.WriteLine(e);
                MainLog.SaveLog(e.ToString());
            }
            
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainUnhandledException;

            try
            {
                // This setting is process-wide: from now on, every HTTPS connection made through
                // ServicePointManager accepts a server certificate only when CheckValidationResult
                // does.
                ServicePointManager.ServerCertificateValidationCallback =
                    new RemoteCertificateValidationCallback(CheckValidationResult);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            

            GlobalConfig.MergeVersion = File.Exists(GlobalConfig.MergeFlagFileName);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.Run(new MainForm());
        }

        /// <summary>
        /// Returns true only when no SSL policy error was reported, so a name mismatch, a chain
        /// error or a missing certificate fails the connection.
        /// </summary>
        public static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            return errors == SslPolicyErrors.None;
        }
        
        static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Takes the simple name before the first comma, or strips ".dll", then turns dots into
            // underscores. For example, "Foo.Bar, Culture=neutral" becomes "Foo_Bar", the resource
            // key looked up below.
            string resourceName = args.Name.Contains(",") ? args.Name.Substring(0, args.Name.IndexOf(',')) : args.Name.Replace(".dll", "");
            resourceName = resourceName.Replace(".", "_");

            // Requests for satellite ".resources" assemblies return null at once, because looking
            // them up through the ResourceManager below could raise this event again.
            if (resourceName.EndsWith("_resources")) return null;

            var rm = new ResourceManager(typeof(Program).Namespace + ".Properties.Resources",
                Assembly.GetExecutingAssembly());

            byte[] bytes = (byte[])rm.GetObject(resourceName);

            // Not embedded either: null lets normal probing continue.
            return bytes == null ? null : Assembly.Load(bytes);
        }

        private static void CurrentDomainUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            Exception exception = (Exception) e.ExceptionObject;
            Console.WriteLine(exception.ToString());
            MainLog.SaveLog(exception.ToString());
        }

        static void SaveProcessId(string md5, int processId)
        {
            // Each key has one temp file, "process_" plus the MD5 text, which holds the running
            // copy's process ID as decimal text.
            string filePath = Path.Combine(Path.GetTempPath(), "process_" + md5);

            // Deleting first matters because FileMode.OpenOrCreate does not truncate: writing
            // "987" over an old "12345" would otherwise leave "98745".
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }

            using (FileStream file = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                using (var writer = new StreamWriter(file))
                {
                    writer.Write(processId.ToString());
                }
            }
        }

        /// <summary>
        /// Returns 0 when the file is missing or when its first line is not a number.
        /// </summary>
        static int GetProcessId(string md5)
        {
            string filePath = Path.Combine(Path.GetTempPath(), "process_" + md5);

            if (!File.Exists(filePath))
            {
                return 0;
            }

            using (FileStream file = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.ReadWrite))
            {
                using (var reader = new StreamReader(file))
                {
                    int.TryParse(reader.ReadLine(), out int ret);

                    return ret;
                }
            }
        }

        public static void ClearProcessId()
        {
            // This rebuilds the key from the static fields Main set. It matches the file
            // SaveProcessId wrote only while GameName, MainUrl and StartGameIndex are unchanged.
            string md5 = Md5Util.GetMD5HashWithString(Program.GameName + Program.MainUrl + StartParams.StartGameIndex.ToString());
            var filePath = Path.Combine(Path.GetTempPath(), "process_" + md5);

            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
        }

        private static void ShowOpenProcess(int processId)
        {
            try
            {
                // GetProcessById throws ArgumentException for an ID with no running process,
                // including the 0 returned when no ID was stored; the catch below logs it.
                var process = Process.GetProcessById(processId);

                if (process == null)
                {
                    return;
                }

                WindowHelper.SetExcludeNames(new []{"SdkForm", "充值", "提示"});
                var handle = WindowHelper.GetMainWindowHandle(process);
                // SW_RESTORE restores a minimised window before it is brought to the front.
                WindowHelper.ShowWindow(handle, EnumCmdShow.SW_RESTORE);

                // When the window cannot be brought to the foreground, the user sees a message box
                // instead.
                if (!WindowHelper.SetForegroundWindow(handle))
                {
                    MessageBox.Show("不要重复运行本程序");
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                MainLog.SaveLog(e.ToString());
            }
        }

        /// <summary>
        /// The Int32 eight bytes from the end of the file gives an offset, and the Int32 at that
        /// offset is a skip count measured from just after itself. Two length-prefixed strings
        /// follow the skip. For example, a 100-byte file with 40 at byte 92 and 0 at byte 40 yields
        /// strings from byte 44, and a skip of 10 moves them to 54. A missing file gives nulls, and
        /// any read error gives empty strings.
        /// </summary>
        private static void GetMainUrl(out string gameName, out string mainUrl)
        {
            try
            {
                string filePath = GlobalConfig.LoginMainConfigFileName;

                if (!File.Exists(filePath))
                {
                    gameName = null;
                    mainUrl = null;
                    return;
                }
                
                using (MemoryStream stream = new MemoryStream(System.IO.File.ReadAllBytes(filePath)))
                {
                    using (BinaryReader reader = new BinaryReader(stream))
                    {
                        stream.Seek(stream.Length - 8, SeekOrigin.Begin);
                        int gameNameUrlIndexOff = reader.ReadInt32();
                        stream.Seek(gameNameUrlIndexOff, SeekOrigin.Begin);

                        int nextAnchor = reader.ReadInt32();

                        if (nextAnchor != 0)
                        {
                            reader.BaseStream.Seek(nextAnchor, SeekOrigin.Current);
                        }

                        gameName = ReadString(reader);
                        
                        mainUrl = ReadString(reader);
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                MainLog.SaveLog(e.ToString());
                gameName = "";
                mainUrl = "";
            }
        }

        static string ReadString(BinaryReader reader)
        {
            // Each string is an Int32 byte length followed by that many bytes, decoded as UTF-8
            // before Common.Base64Util.Base64Decrypt. A negative length throws, and GetMainUrl
            // catches the error.
            int dataLen = reader.ReadInt32();
            var bytes = reader.ReadBytes(dataLen);

            return Common.Base64Util.Base64Decrypt(System.Text.Encoding.UTF8.GetString(bytes));
        }
    }
}
