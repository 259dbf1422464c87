/*
 * Creates Windows desktop shortcuts through the Windows Script Host COM objects. CreateShortcut
 * first makes a .lnk to the starter path. It then arms a one-shot timer that later builds a second
 * shortcut from GlobalConfig.ShortCutName and ShortCutUrl, with an icon chosen from the assembly
 * folder. Another path fetches the name/URL pair over HTTP. It aborts the fetch after 3 seconds
 * and parses a "name,url" body into GlobalConfig. Whichever way that fetch ends, it builds the
 * same configured shortcut.
 */
using System;
using System.Linq;
using System.Text;
using IWshRuntimeLibrary;
using System.Reflection;
using System.IO;
using System.Timers;
using System.Net.NetworkInformation;
using System.Net;

namespace LoginMain
{
    public static class ShortcutHelper
    {
        /// <summary>
        /// Holds the 3-second abort timer for the config request; the timeout handler and the
        /// synchronous failure path both set it back to null.
        /// </summary>
        private static Timer m_Timer;
        /// <summary>
        /// Creates the starter .lnk right away, then waits 600000 ms (10*60*1000) before building
        /// the configured shortcut. StartParams.LoginStarterPath must be set first; a starter at
        /// C:\Games\Starter.exe yields Starter.lnk on the desktop.
        /// </summary>
        public static void CreateShortcut()
        {
            string filePath = StartParams.LoginStarterPath;
            CreateShortcut(Path.GetFileNameWithoutExtension(filePath), filePath, "");

            // AutoReset false makes the timer fire only once, and Elapsed runs on a thread-pool
            // thread rather than the caller's.
            var timer = new System.Timers.Timer(10*60*1000) { AutoReset = false, Enabled = true};
            timer.Elapsed += (sender, e) => {
                CreateShortcutUrlInternal();
            };
        }

        /// <summary>
        /// Builds the shortcut from GlobalConfig.ShortCutName and ShortCutUrl. Every exception is
        /// logged and swallowed, so a failure here does not escape from the timer or response
        /// callback that calls it.
        /// </summary>
        private static void CreateShortcutUrlInternal() {
            try
            {
                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                string iconPath = Path.Combine(dir, "favicon.ico");

                // favicon_default.ico is preferred only when the configured name differs from the
                // fixed default name and that file exists; otherwise favicon.ico beside the
                // assembly is used.
                if (!"7天下".Equals(GlobalConfig.ShortCutName))
                {
                    string tempIconPath = Path.Combine(dir, "favicon_default.ico");
                    if (File.Exists(tempIconPath))
                    {
                        iconPath = tempIconPath;
                    }
                }

                CreateShortcut(GlobalConfig.ShortCutName, GlobalConfig.ShortCutUrl, "", iconPath);
            }
            catch (System.Exception e)
            {
                MainLog.SaveLog(e.ToString());
            }
        }

        /// <summary>
        /// 创建桌面快捷方式
        /// </summary>
        /// <param name="shortcutName">快捷方式名称</param>
        /// <param name="path">快捷方式指向的路径</param>
        /// <param name="description">描述</param>
        /// <param name="iconPath">快捷方式图标文件路径(没有不传)</param>
        private static void CreateShortcut(string shortcutName, string path, string description, string iconPath = null)
        {
            // Builds a .lnk under the Desktop folder path; the name is used as given, so it must
            // be a valid file name.
            WshShell shell = new WshShellClass();
            string shortcutPath = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\"  + shortcutName + ".lnk";
            // An existing shortcut of the same name is left untouched, so a changed target or icon
            // is never applied to it.
            if (File.Exists(shortcutPath))
            {
                return;
            }
            IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutPath);
            shortcut.TargetPath = path;
            shortcut.Description = description;
            // Without an icon path the shortcut keeps whatever icon Windows derives from the
            // target.
            if (!string.IsNullOrEmpty(iconPath))
            {
                shortcut.IconLocation = iconPath;
            }
            shortcut.Save();
            Console.WriteLine("快捷方式已创建在桌面上");
        }

        /// <summary>
        /// 创建桌面的url快捷
        /// </summary>
        /// <param name="shortcutName"></param>
        /// <param name="path"></param>
        private static void CreateShortcutUrl(string shortcutName, string path)
        {
            // Writes an Internet .url shortcut in DesktopDirectory through the IWshURLShortcut
            // interface instead of a .lnk.
            string shortcutPath = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory) + "\\" + shortcutName + ".url";
            IWshURLShortcut shortcutUrl = ((IWshShell3)new IWshShell_ClassClass()).CreateShortcut(shortcutPath) as IWshURLShortcut;
            shortcutUrl.TargetPath = path;
            shortcutUrl.Save();
        }

        /// <summary>
        /// 请求快捷配置
        /// </summary>
        private static void RequestShortCutConfig()
        {
            // Fetches the name/URL pair asynchronously; in each outcome the configured shortcut is
            // created with whatever GlobalConfig holds at that moment.
            try
            {
                //创建请求
                HttpWebRequest myRequest = (HttpWebRequest)WebRequest.Create("http://shortcut-config.example/shortcut.txt");
                myRequest.KeepAlive = false;

                // If no response arrives within 3000 ms the handler aborts the request, which
                // makes EndGetResponse in the callback throw, so its catch runs and the shortcut
                // is still created.
                m_Timer = new Timer(3000);
                m_Timer.AutoReset = false;
                m_Timer.Enabled = true;
                m_Timer.Elapsed += (_, __) => {
                    Console.WriteLine("请求快捷配置超时");
                    m_Timer = null;
                    myRequest.Abort();
                };
                //发起异步请求，请求完成执行回调方法
                myRequest.BeginGetResponse(OnRequestShortCutResponse, myRequest);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Console.WriteLine("请求初始化配置异常失败！");
                // A failure before the request is sent stops the timer so it cannot abort anything
                // later, then builds the shortcut with the current config.
                if (m_Timer != null) {
                    m_Timer.Stop();
                    m_Timer = null;
                }
                CreateShortcutUrlInternal();
            }
        }


        private static void OnRequestShortCutResponse(IAsyncResult asyncResult)
        {
            try
            {
                //获取请求
                HttpWebRequest request = asyncResult.AsyncState as HttpWebRequest;
                //返回响应
                using (HttpWebResponse response = request.EndGetResponse(asyncResult) as HttpWebResponse)
                {
                    if (response.StatusCode == HttpStatusCode.OK)
                    {
                        //得到返回的结果
                        Stream streamResult = response.GetResponseStream();
                        StreamReader streamReader = new StreamReader(streamResult, Encoding.UTF8);
                        string result = streamReader.ReadToEnd();

                        streamReader.Close();

                        Console.WriteLine("请求结果:" + result);
                        // A body such as "MyGame,game-url" sets name "MyGame" and URL "game-url".
                        // Text after a second comma is dropped, and no trimming is done, so a
                        // trailing newline stays in the URL. A body without a comma leaves the
                        // config unchanged.
                        if (result != null && result.Contains(","))
                        {
                            string[] strs = result.Split(',');
                            GlobalConfig.ShortCutName = strs[0];
                            GlobalConfig.ShortCutUrl = strs[1];
                        }
                    }
                    else {
                        Console.WriteLine("请求配置失败！");
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                Console.WriteLine("请求初始化处理异常失败！");
            }
            // Sits after the try/catch, so the shortcut is created whether or not the config could
            // be read.
            CreateShortcutUrlInternal();
        }
    }
}
