using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LoginMain.Controls;
using SkinEditor;

namespace LoginMain
{
    /// <summary>
    /// 登录器主窗口，由 .2dqn 前部的皮肤布局与着色
    /// </summary>
    public partial class MainForm : Form
    {
        private MyButton[] m_GameButtons;
        private Image m_LoginDisabledImage;

        public MainForm()
        {
            InitializeComponent();
            m_GameButtons = new[] { buttonGame1, buttonGame2, buttonGame3, buttonGame4 };
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            LoadSkin();
            labelGame.Text = Program.GameName;
            labelVersion.Text = UpdateManager.instance.GetVersion();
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
                if (!skin.LoadFormStream(stream))
                {
                    return;
                }
            }
            float scaling = DpiHelper.GetWinScaling(this);
            foreach (Control control in Controls)
            {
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
                ClientSize = background.Size;
            }
            SetButtonImages(buttonClose, "关闭");
            SetButtonImages(buttonMinSize, "最小化");
            SetButtonImages(buttonLogin, "启动");
            MyButton[] funcButtons = { buttonFunc1, buttonFunc2, buttonFunc3, buttonFunc4, buttonFunc5 };
            for (int i = 0; i < funcButtons.Length; i++)
            {
                SetButtonImages(funcButtons[i], "功能" + (char)('A' + i));
            }
            SkinConfig config = skin.GetConfig();
            foreach (MyButton button in m_GameButtons)
            {
                SetButtonImages(button, "版本");
                button.NoramlForeColor = config.colorForeButtonGameName.ToColor();
                button.MouseOverForeColor = config.colorForeButtonGameName.ToColor();
                button.MouseDownForeColor = config.colorForeSelectButtonGameName.ToColor();
                button.ForeColor = button.NoramlForeColor;
            }
            m_LoginDisabledImage = skin.GetBitmap("启动_4");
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
            if (button.BackImage != null)
            {
                button.BackgroundImage = button.BackImage;
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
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
