/*
 * The launcher window: it applies the skin, wires the download and update managers, signs in
 * through GameSdk and fetches the main list of games. Each game's server list is then fetched, and
 * an init request applies the remote config before CheckClient downloads or updates the selected
 * game's client. Every network answer and manager callback arrives on a worker thread and reaches
 * the window through Post. The selected game index and the server address handler are shared by
 * all these steps. The start button launches the client with the chosen server line.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using LitJson;
using LoginMain.Controls;
using SkinEditor;

namespace LoginMain
{
    /// <summary>
    /// 登录器主窗口，由 .2dqn 前部的皮肤布局与着色
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Fixed order set in the constructor; a clicked sender's position in this array is its
        /// game index.
        /// </summary>
        private MyButton[] m_GameButtons;
        /// <summary>
        /// Parallel to m_FuncUrls: the button at position i opens the URL in slot i.
        /// </summary>
        private MyButton[] m_FuncButtons;
        /// <summary>
        /// Filled by ApplyLanderConfig; a null or empty slot hides its button.
        /// </summary>
        private readonly string[] m_FuncUrls = new string[5];
        private Image m_LoginDisabledImage;
        /// <summary>
        /// Starts from StartParams. ShowGames clamps it into the game list's range, so an index
        /// that is too large falls to the last game.
        /// </summary>
        private int m_GameIndex = StartParams.StartGameIndex;
        private readonly ServerAddressHandler m_ServerAddressHandler = new ServerAddressHandler();

        public MainForm()
        {
            InitializeComponent();
            // Built after InitializeComponent, because the buttons do not exist before that call.
            m_GameButtons = new[] { buttonGame1, buttonGame2, buttonGame3, buttonGame4 };
            m_FuncButtons = new[] { buttonFunc1, buttonFunc2, buttonFunc3, buttonFunc4, buttonFunc5 };
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            LoadSkin();
            labelGame.Text = Program.GameName;
            labelVersion.Text = UpdateManager.instance.GetVersion();
            HookManagers();
            GameSdk.SetPlatform();
            // Sign-in runs alongside the main list request; with null, nothing follows the shop
            // fetch.
            SignIn(null);
            // A failed request gives null, which is read as empty text so that ShowGames and
            // RequestInit still run. Trim removes the carriage return left by CRLF lines.
            Request(Program.MainUrl, null, text =>
            {
                foreach (string line in (text ?? "").Split('\n'))
                {
                    m_ServerAddressHandler.AddUrlData(line.Trim());
                }
                ShowGames();
                RequestInit();
            });
        }

        private void RequestInit()
        {
            var body = new RequestInit
            {
                appName = GameSdk.appName,
                packageId = GameSdk.packageId,
                packageName = GameSdk.packageName,
                appSecret = GameSdk.appSecret
            };
            // TryParse leaves 0 in the field when the SDK value is not a number.
            int.TryParse(GameSdk.appId, out body.appId);
            int.TryParse(GameSdk.promoteId, out body.promoteId);
            Request(GlobalConfig.InitUrl, body, text =>
            {
                // A parse failure, a non-zero code or a missing config keeps the current data;
                // ShowGames and CheckClient run either way.
                ResponseInit response = text == null ? null : JsonMapper.ToObject<ResponseInit>(text);
                if (response != null && response.code == 0 && response.data != null && response.data.landerConfig != null)
                {
                    ApplyLanderConfig(response.data.landerConfig);
                }
                ShowGames();
                CheckClient();
            });
        }

        /// <summary>
        /// The shortcut, the function buttons' pages and the games' addresses, each list by rank.
        /// </summary>
        private void ApplyLanderConfig(LanderConfig config)
        {
            if (config.shortcut != null)
            {
                GlobalConfig.ShortCutName = config.shortcut.shortcutName;
                GlobalConfig.ShortCutUrl = config.shortcut.shortcutUrl;
            }
            List<ButtonUrl> buttonUrls = config.buttonUrls ?? new List<ButtonUrl>();
            // Sorted in place by rank so the lowest rank fills the first button; ranks 3 and 1
            // give button 1 the rank-1 URL. Entries beyond five are ignored, and buttons with no
            // entry are hidden.
            buttonUrls.Sort((a, b) => a.rank.CompareTo(b.rank));
            for (int i = 0; i < m_FuncButtons.Length; i++)
            {
                m_FuncUrls[i] = i < buttonUrls.Count ? buttonUrls[i].url : null;
                m_FuncButtons[i].Visible = !string.IsNullOrEmpty(m_FuncUrls[i]);
            }
            List<Versions> versions = config.versions ?? new List<Versions>();
            versions.Sort((a, b) => a.rank.CompareTo(b.rank));
            // The i-th version by rank updates game slot i of the handler.
            for (int i = 0; i < versions.Count; i++)
            {
                m_ServerAddressHandler.UpdateGameUrlData(i, versions[i]);
            }
        }

        /// <summary>
        /// One button a game, the selected one kept in the list's range; every game's servers fetched.
        /// </summary>
        private void ShowGames()
        {
            List<ServerAddressUrlData> games = m_ServerAddressHandler.GetGameUrlDatas();
            for (int i = 0; i < m_GameButtons.Length; i++)
            {
                // Buttons beyond the game count are hidden. Games beyond four get no button, but
                // their servers are still fetched.
                m_GameButtons[i].Visible = i < games.Count;
                m_GameButtons[i].Text = i < games.Count ? games[i].game : "";
            }
            for (int i = 0; i < games.Count; i++)
            {
                // Copied so each callback keeps its own index instead of the shared loop variable.
                int gameIndex = i;
                Request(games[i].url, null, text =>
                {
                    // A failed fetch keeps whatever servers the game already had.
                    if (text == null)
                    {
                        return;
                    }
                    m_ServerAddressHandler.ClearData(gameIndex);
                    foreach (string line in text.Split('\n'))
                    {
                        m_ServerAddressHandler.AddData(gameIndex, line.Trim());
                    }
                    // Only the selected game's tree is redrawn; the other games just store their
                    // data.
                    if (gameIndex == m_GameIndex)
                    {
                        ShowServers();
                    }
                });
            }
            // With 3 games and index 5 this gives 2. With no games, Min gives -1 and Max lifts it
            // to 0.
            SelectGame(Math.Max(0, Math.Min(m_GameIndex, games.Count - 1)));
        }

        private void SelectGame(int index)
        {
            m_GameIndex = index;
            for (int i = 0; i < m_GameButtons.Length; i++)
            {
                // Gives the chosen button its pressed look and returns the others to normal.
                m_GameButtons[i].Selected = i == index;
            }
            ShowServers();
        }

        /// <summary>
        /// The selected game's areas, each with its lines; a line node carries its ServerAddressLineData.
        /// </summary>
        private void ShowServers()
        {
            // Cleared first, so a game with no data yet shows an empty tree.
            treeViewServer.Nodes.Clear();
            ServerAddressGameData game = m_ServerAddressHandler.GetGameData(m_GameIndex);
            if (game == null)
            {
                return;
            }
            foreach (ServerAddressAreaData area in game.areas)
            {
                TreeNode areaNode = treeViewServer.Nodes.Add(area.area);
                foreach (ServerAddressLineData line in area.lines)
                {
                    // The Tag holds the line so buttonLogin_Click can read it back; area nodes
                    // carry no Tag.
                    areaNode.Nodes.Add(line.areaLine).Tag = line;
                }
            }
            treeViewServer.ExpandAll();
        }

        private void buttonGame_Click(object sender, EventArgs e)
        {
            SelectGame(Array.IndexOf(m_GameButtons, sender));
            CheckClient();
        }

        private static string LauncherFolder
        {
            // Uses the running assembly's folder, not the working directory. The client exe is
            // looked up and downloaded here.
            get { return Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location); }
        }

        /// <summary>
        /// The managers call back from their own threads; each callback reaches the window through
        /// BeginInvoke. Set once, as the download manager calls its finish and fail without a check.
        /// </summary>
        private void HookManagers()
        {
            DownloadGameManager downloader = DownloadGameManager.instance;
            // Progress is shown in bytes; the file counts are not used.
            downloader.OnDownloadProgress = (count, allCount, size, allSize) => Post(() => ShowProgress(size, allSize, "正在下载客户端"));
            downloader.OnDownloadSpeed = speed => Post(() => labelStatuNet.Text = FormatSpeed(speed));
            downloader.OnDownloadUnZip = () => Post(() => labelStatu.Text = "正在解压客户端...");
            // A finished download goes straight to the update check on the window's thread.
            downloader.OnDownloadFinish = () => Post(StartUpdate);
            downloader.OnDownloadFail = msg => Post(() =>
            {
                labelStatu.Text = "客户端下载失败: " + msg;
                ServerAddressUrlData game = m_ServerAddressHandler.GetGameUrlData(m_GameIndex);
                // On failure, the game's manual download page opens if it has one.
                if (game != null && !string.IsNullOrEmpty(game.manulDownloadUrl))
                {
                    OpenPage(game.manulDownloadUrl);
                }
            });
            UpdateManager updater = UpdateManager.instance;
            updater.OnNewVersionFound = () => Post(OnNewVersionFound);
            updater.OnUpdateProgress = (count, allCount, size, allSize) => Post(() => ShowProgress(size, allSize, string.Format("正在更新 {0}/{1}", count, allCount)));
            updater.OnUpdateSpeed = speed => Post(() => labelStatuNet.Text = FormatSpeed(speed));
            updater.OnUpdateFinish = state => Post(() => OnUpdateFinish(state));
            updater.OnVersionDownloadFail = () => Post(() => labelStatu.Text = "获取版本信息失败，更新失败");
            updater.OnUpdateFail = msg => Post(() => labelStatu.Text = "更新失败: " + msg);
        }

        /// <summary>
        /// A missing client is downloaded first; a present one is checked for updates.
        /// </summary>
        private void CheckClient()
        {
            ServerAddressUrlData game = m_ServerAddressHandler.GetGameUrlData(m_GameIndex);
            // Nothing starts while either manager is busy, so a game click during a download only
            // changes the server list.
            if (game == null || DownloadGameManager.instance.Updating || UpdateManager.instance.Updating)
            {
                return;
            }
            // Stays disabled until OnUpdateFinish enables it.
            buttonLogin.Enabled = false;
            // If the client exe is present, the update check starts now. If it is absent, the
            // client is downloaded first, and OnDownloadFinish calls StartUpdate afterwards.
            if (File.Exists(Path.Combine(LauncherFolder, GlobalConfig.GameExeFileName)))
            {
                StartUpdate();
                return;
            }
            labelStatu.Text = "正在下载客户端";
            DownloadGameManager.instance.SetDownloadFolder(LauncherFolder);
            DownloadGameManager.instance.SetDownloadUrl(game.downloadUrl);
            DownloadGameManager.instance.CheckStartDownload();
        }

        private void StartUpdate()
        {
            labelStatu.Text = "正在检查更新";
            UpdateManager.instance.SetUpdateUrl(m_ServerAddressHandler.GetGameUrlData(m_GameIndex).updateUrl);
            // The check runs on a background thread, so it neither blocks the window nor keeps the
            // process alive on exit.
            new Thread(UpdateManager.instance.StartCheck) { IsBackground = true }.Start();
        }

        private void OnNewVersionFound()
        {
            // Only update type 1 asks the user, and declining calls PassUpdate. Other types start
            // downloading without asking.
            if (UpdateManager.instance.UpdateType == 1 && MessageBox.Show(this, "发现新版本，是否更新？", "提示", MessageBoxButtons.YesNo) != DialogResult.Yes)
            {
                UpdateManager.instance.PassUpdate();
                return;
            }
            labelStatu.Text = "正在更新";
            UpdateManager.instance.StartDownload();
        }

        private void OnUpdateFinish(FinishState state)
        {
            labelStatu.Text = state == FinishState.AlreadyUpdated ? "已是最新版本" : state == FinishState.PassUpdate ? "已跳过更新" : "更新完成";
            labelVersion.Text = UpdateManager.instance.GetVersion();
            buttonLogin.Enabled = true;
            // needRestart exits through the close path, which also clears the process id and
            // disposes the managers.
            if (UpdateManager.instance.needRestart)
            {
                MessageBox.Show(this, "更新完成，请重新启动登录器", "提示");
                buttonClose_Click(this, EventArgs.Empty);
            }
        }

        private void ShowProgress(long size, long allSize, string status)
        {
            // Long arithmetic, capped at 100. For example, 30 MB of 120 MB gives 25. An unknown
            // total of 0 shows 0.
            int percent = allSize > 0 ? (int)Math.Min(100, size * 100 / allSize) : 0;
            progressBar.Value = percent;
            labelStatu.Text = status + " " + percent + "%";
        }

        /// <summary>
        /// As the managers print it: M/s from 1024 bytes a second, KB/s below.
        /// </summary>
        private static string FormatSpeed(long bytesPerSecond)
        {
            return bytesPerSecond >= 1024 ? Math.Round(bytesPerSecond / 1024f / 1024f, 2) + " M/s" : bytesPerSecond / 1024 + " KB/s";
        }

        private void Post(MethodInvoker action)
        {
            // BeginInvoke needs a window handle, so callbacks that arrive before the handle exists
            // are dropped.
            if (IsHandleCreated)
            {
                BeginInvoke(action);
            }
        }

        /// <summary>
        /// Signs in through the channel SDK; then the shop list is fetched and next runs on the
        /// window's thread.
        /// </summary>
        private void SignIn(MethodInvoker next)
        {
            // The window handle goes to the SDK. Its callback is marshalled through Post before
            // the shop request and next run.
            GameSdk.GameInitAndLogin(Handle, () => Post(() =>
            {
                RequestShopInfo();
                if (next != null)
                {
                    next();
                }
            }));
        }

        private void RequestShopInfo()
        {
            LoginData login = GameSdk.GetLoginData();
            var body = new RequestShopInfo
            {
                pid = login.pid,
                userChildId = login.user_child_id,
                token = login.token,
                username = login.username,
                nickname = login.nickname,
                packageId = login.packageId,
                accountName = login.username
            };
            int.TryParse(login.appId, out body.appId);
            Request(GlobalConfig.ShopListUrl, body, text =>
            {
                // Success here is code 200, unlike the init answer, which uses 0.
                ResponseShopInfo response = text == null ? null : JsonMapper.ToObject<ResponseShopInfo>(text);
                if (response != null && response.code == 200)
                {
                    ShopData.instance.SetShopList(response.data);
                }
            });
        }

        private void buttonRecharge_Click(object sender, EventArgs e)
        {
            if (!GameSdk.IsLogin())
            {
                // Signs in first; the shop opens once sign-in completes.
                SignIn(OpenShop);
                return;
            }
            OpenShop();
        }

        private void OpenShop()
        {
            // Opens as a modal dialog sharing the current game and handler, and is disposed when
            // closed.
            using (var shopForm = new ShopForm())
            {
                shopForm.SetGameIndex(m_GameIndex);
                shopForm.InitServerAddressHandler(m_ServerAddressHandler);
                shopForm.ShowDialog(this);
            }
        }

        private void buttonLogin_Click(object sender, EventArgs e)
        {
            // Only line nodes carry ServerAddressLineData, so an area node or no selection stops
            // here.
            var line = treeViewServer.SelectedNode == null ? null : treeViewServer.SelectedNode.Tag as ServerAddressLineData;
            if (line == null)
            {
                MessageBox.Show(this, "请选择服务器", "提示");
                return;
            }
            if (!GameSdk.IsLogin())
            {
                // The line is captured so the game starts after sign-in completes.
                SignIn(() => StartGame(line));
                return;
            }
            StartGame(line);
        }

        /// <summary>
        /// Starts the game client in the launcher folder with "ip port serverId token".
        /// </summary>
        private void StartGame(ServerAddressLineData line)
        {
            try
            {
                // The arguments are joined with spaces in this order. A value that contains a
                // space becomes extra arguments.
                string arguments = string.Join(" ", line.ip, line.port, line.serverId, GameSdk.GetLoginData().token);
                Console.WriteLine("启动游戏: " + arguments);
                // The working directory is the launcher folder, so the client's relative paths
                // resolve there.
                Process.Start(new ProcessStartInfo(Path.Combine(LauncherFolder, GlobalConfig.GameExeFileName), arguments)
                {
                    WorkingDirectory = LauncherFolder
                });
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                MainLog.SaveLog(e + Environment.NewLine);
                MessageBox.Show(this, "启动游戏失败: " + e.Message, "提示");
            }
        }

        private void buttonFunc_Click(object sender, EventArgs e)
        {
            // The sender's position gives the URL slot; an empty slot's button is hidden.
            OpenPage(m_FuncUrls[Array.IndexOf(m_FuncButtons, sender)]);
        }

        private static void OpenPage(string url)
        {
            try
            {
                // Passing a URL to Process.Start hands it to the shell. Errors are only logged.
                Process.Start(url);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                MainLog.SaveLog(e.ToString());
            }
        }

        /// <summary>
        /// GETs url, or POSTs body as JSON when there is one. onAnswer gets the answer's text on the
        /// window's thread, or null when the request failed.
        /// </summary>
        private void Request(string url, object body, Action<string> onAnswer)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                // No body means GET, the default method.
                if (body == null)
                {
                    request.BeginGetResponse(result => OnResponse(result, onAnswer), request);
                    return;
                }
                request.Method = "POST";
                request.ContentType = "application/json";
                // Serialized before the stream is requested, so the bytes are ready in the
                // callback.
                byte[] bytes = Encoding.UTF8.GetBytes(JsonMapper.ToJson(body));
                request.BeginGetRequestStream(result =>
                {
                    try
                    {
                        using (Stream stream = request.EndGetRequestStream(result))
                        {
                            stream.Write(bytes, 0, bytes.Length);
                        }
                        // The response is requested only after the stream has closed, which
                        // completes the body.
                        request.BeginGetResponse(response => OnResponse(response, onAnswer), request);
                    }
                    catch (Exception e)
                    {
                        // A failure while writing still reaches onAnswer with null, so the
                        // caller's follow-up steps still run.
                        OnAnswer(null, e, onAnswer);
                    }
                }, request);
            }
            catch (Exception e)
            {
                OnAnswer(null, e, onAnswer);
            }
        }

        private void OnResponse(IAsyncResult asyncResult, Action<string> onAnswer)
        {
            try
            {
                // AsyncState is the request that was passed to BeginGetResponse.
                HttpWebRequest request = (HttpWebRequest)asyncResult.AsyncState;
                using (WebResponse response = request.EndGetResponse(asyncResult))
                using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    string text = reader.ReadToEnd();
                    Console.WriteLine("请求结果 " + request.RequestUri + ": " + text);
                    OnAnswer(text, null, onAnswer);
                }
            }
            catch (Exception e)
            {
                OnAnswer(null, e, onAnswer);
            }
        }

        private void OnAnswer(string text, Exception error, Action<string> onAnswer)
        {
            if (error != null)
            {
                Console.WriteLine("请求失败！" + error);
                MainLog.SaveLog(error + Environment.NewLine);
            }
            // Errors are logged on the worker thread, and the answer goes to the window's thread.
            // Exceptions thrown by onAnswer are caught and logged so they do not reach the message
            // loop.
            Post(() =>
            {
                try
                {
                    onAnswer(text);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    MainLog.SaveLog(e + Environment.NewLine);
                }
            });
        }

        /// <summary>
        /// No .2dqn, or one with no skin in front, leaves the designer's look.
        /// </summary>
        private void LoadSkin()
        {
            if (!File.Exists(GlobalConfig.LoginMainConfigFileName))
            {
                return;
            }
            SkinConfigManager skin = SkinConfigManager.instance;
            using (FileStream stream = File.OpenRead(GlobalConfig.LoginMainConfigFileName))
            {
                // If the file has no skin, the designer's look stays; the using block closes the
                // stream either way.
                if (!skin.LoadFromStream(stream))
                {
                    return;
                }
            }
            // Skin coordinates are scaled by the window's DPI factor; x = 100 at 1.5 gives 150.
            float scaling = DpiHelper.GetWinScaling(this);
            foreach (Control control in Controls)
            {
                // Controls are matched by Name; any control without skin data keeps its designer
                // layout.
                SkinComponentData data = skin.GetComponentData(control.Name);
                if (data != null)
                {
                    control.Location = new Point((int)(data.Location.x * scaling), (int)(data.Location.y * scaling));
                    control.Size = new Size((int)(data.Size.width * scaling), (int)(data.Size.height * scaling));
                }
            }
            Bitmap background = skin.GetBitmap("底图");
            if (background != null)
            {
                BackgroundImage = background;
                // The window takes the background's size.
                ClientSize = background.Size;
            }
            SetButtonImages(buttonClose, "关闭");
            SetButtonImages(buttonMinSize, "最小化");
            SetButtonImages(buttonLogin, "启动");
            for (int i = 0; i < m_FuncButtons.Length; i++)
            {
                // 'A' + i gives the suffixes A to E for the five function buttons.
                SetButtonImages(m_FuncButtons[i], "功能" + (char)('A' + i));
            }
            SkinConfig config = skin.GetConfig();
            foreach (MyButton button in m_GameButtons)
            {
                SetButtonImages(button, "版本");
                button.NormalForeColor = config.colorForeButtonGameName.ToColor();
                button.MouseOverForeColor = config.colorForeButtonGameName.ToColor();
                button.MouseDownForeColor = config.colorForeSelectButtonGameName.ToColor();
                // Set directly, because MyButton only changes ForeColor on mouse events or
                // Selected changes.
                button.ForeColor = button.NormalForeColor;
            }
            m_LoginDisabledImage = skin.GetBitmap("启动_4");
            // Added only when a skin loads. Enabled then switches between BackImage and the skin's
            // disabled image, and a missing image keeps the current one.
            buttonLogin.EnabledChanged += (s, args) =>
            {
                Image image = buttonLogin.Enabled ? buttonLogin.BackImage : m_LoginDisabledImage;
                if (image != null)
                {
                    buttonLogin.BackgroundImage = image;
                }
            };
            treeViewServer.BackColor = config.colorBgServer.ToColor();
            treeViewServer.ForeColor = config.colorFontServer.ToColor();
            labelStatu.ForeColor = config.colorFontStatu.ToColor();
            labelStatuNet.ForeColor = config.colorFontStatu.ToColor();
            progressBar.ForeColor = config.colorProgress.ToColor();
            labelVersion.ForeColor = config.colorFontVersion.ToColor();
            labelGame.ForeColor = config.colorForeGameName.ToColor();
        }

        /// <summary>
        /// name_1, _2, _3 are the normal, hover and pressed images; a missing image keeps the current one.
        /// </summary>
        private static void SetButtonImages(MyButton button, string name)
        {
            SkinConfigManager skin = SkinConfigManager.instance;
            button.BackImage = skin.GetBitmap(name + "_1") ?? button.BackImage;
            button.HoverImage = skin.GetBitmap(name + "_2") ?? button.HoverImage;
            button.PressImage = skin.GetBitmap(name + "_3") ?? button.PressImage;
            // Shown at once, because MyButton applies its images only on mouse events.
            if (button.BackImage != null)
            {
                button.BackgroundImage = button.BackImage;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // The process id is cleared and both managers are disposed before the window closes.
            Program.ClearProcessId();
            UpdateManager.instance.Dispose();
            DownloadGameManager.instance.Dispose();
            Close();
        }

        private void buttonMinSize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }
    }
}
