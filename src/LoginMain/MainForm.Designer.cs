namespace LoginMain
{
    partial class MainForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonClose = new LoginMain.Controls.MyButton();
            this.buttonMinSize = new LoginMain.Controls.MyButton();
            this.buttonGame1 = new LoginMain.Controls.MyButton();
            this.buttonGame2 = new LoginMain.Controls.MyButton();
            this.buttonGame3 = new LoginMain.Controls.MyButton();
            this.buttonGame4 = new LoginMain.Controls.MyButton();
            this.buttonFunc1 = new LoginMain.Controls.MyButton();
            this.buttonFunc2 = new LoginMain.Controls.MyButton();
            this.buttonFunc3 = new LoginMain.Controls.MyButton();
            this.buttonFunc4 = new LoginMain.Controls.MyButton();
            this.buttonFunc5 = new LoginMain.Controls.MyButton();
            this.buttonLogin = new LoginMain.Controls.MyButton();
            this.buttonRecharge = new LoginMain.Controls.MyButton();
            this.treeViewServer = new System.Windows.Forms.TreeView();
            this.progressBar = new LoginFormLibrary.MyProgressBar();
            this.labelStatu = new System.Windows.Forms.Label();
            this.labelStatuNet = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelGame = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            this.buttonClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.ForeColor = System.Drawing.Color.White;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            this.buttonClose.Text = "×";
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Location = new System.Drawing.Point(820, 8);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(32, 32);
            this.buttonClose.TabIndex = 0;
            // 
            // buttonMinSize
            // 
            this.buttonMinSize.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.buttonMinSize.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonMinSize.FlatAppearance.BorderSize = 0;
            this.buttonMinSize.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonMinSize.ForeColor = System.Drawing.Color.White;
            this.buttonMinSize.Click += new System.EventHandler(this.buttonMinSize_Click);
            this.buttonMinSize.Text = "—";
            this.buttonMinSize.UseVisualStyleBackColor = false;
            this.buttonMinSize.Location = new System.Drawing.Point(784, 8);
            this.buttonMinSize.Name = "buttonMinSize";
            this.buttonMinSize.Size = new System.Drawing.Size(32, 32);
            this.buttonMinSize.TabIndex = 1;
            // 
            // buttonGame1
            // 
            this.buttonGame1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.buttonGame1.FlatAppearance.BorderSize = 0;
            this.buttonGame1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGame1.ForeColor = System.Drawing.Color.White;
            this.buttonGame1.BackgroundImage = global::LoginMain.Properties.Resources.版本按钮框;
            this.buttonGame1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonGame1.BackImage = global::LoginMain.Properties.Resources.版本按钮框;
            this.buttonGame1.HoverImage = global::LoginMain.Properties.Resources.版本按钮框_选中;
            this.buttonGame1.PressImage = global::LoginMain.Properties.Resources.版本按钮框_选中;
            this.buttonGame1.NormalForeColor = System.Drawing.Color.White;
            this.buttonGame1.MouseOverForeColor = System.Drawing.Color.White;
            this.buttonGame1.MouseDownForeColor = System.Drawing.Color.Gold;
            this.buttonGame1.Text = "";
            this.buttonGame1.UseVisualStyleBackColor = false;
            this.buttonGame1.Visible = false;
            this.buttonGame1.Click += new System.EventHandler(this.buttonGame_Click);
            this.buttonGame1.Location = new System.Drawing.Point(20, 60);
            this.buttonGame1.Name = "buttonGame1";
            this.buttonGame1.Size = new System.Drawing.Size(124, 30);
            this.buttonGame1.TabIndex = 2;
            // 
            // buttonGame2
            // 
            this.buttonGame2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.buttonGame2.FlatAppearance.BorderSize = 0;
            this.buttonGame2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGame2.ForeColor = System.Drawing.Color.White;
            this.buttonGame2.BackgroundImage = global::LoginMain.Properties.Resources.版本按钮框;
            this.buttonGame2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonGame2.BackImage = global::LoginMain.Properties.Resources.版本按钮框;
            this.buttonGame2.HoverImage = global::LoginMain.Properties.Resources.版本按钮框_选中;
            this.buttonGame2.PressImage = global::LoginMain.Properties.Resources.版本按钮框_选中;
            this.buttonGame2.NormalForeColor = System.Drawing.Color.White;
            this.buttonGame2.MouseOverForeColor = System.Drawing.Color.White;
            this.buttonGame2.MouseDownForeColor = System.Drawing.Color.Gold;
            this.buttonGame2.Text = "";
            this.buttonGame2.UseVisualStyleBackColor = false;
            this.buttonGame2.Visible = false;
            this.buttonGame2.Click += new System.EventHandler(this.buttonGame_Click);
            this.buttonGame2.Location = new System.Drawing.Point(150, 60);
            this.buttonGame2.Name = "buttonGame2";
            this.buttonGame2.Size = new System.Drawing.Size(124, 30);
            this.buttonGame2.TabIndex = 3;
            // 
            // buttonGame3
            // 
            this.buttonGame3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.buttonGame3.FlatAppearance.BorderSize = 0;
            this.buttonGame3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGame3.ForeColor = System.Drawing.Color.White;
            this.buttonGame3.BackgroundImage = global::LoginMain.Properties.Resources.版本按钮框;
            this.buttonGame3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonGame3.BackImage = global::LoginMain.Properties.Resources.版本按钮框;
            this.buttonGame3.HoverImage = global::LoginMain.Properties.Resources.版本按钮框_选中;
            this.buttonGame3.PressImage = global::LoginMain.Properties.Resources.版本按钮框_选中;
            this.buttonGame3.NormalForeColor = System.Drawing.Color.White;
            this.buttonGame3.MouseOverForeColor = System.Drawing.Color.White;
            this.buttonGame3.MouseDownForeColor = System.Drawing.Color.Gold;
            this.buttonGame3.Text = "";
            this.buttonGame3.UseVisualStyleBackColor = false;
            this.buttonGame3.Visible = false;
            this.buttonGame3.Click += new System.EventHandler(this.buttonGame_Click);
            this.buttonGame3.Location = new System.Drawing.Point(280, 60);
            this.buttonGame3.Name = "buttonGame3";
            this.buttonGame3.Size = new System.Drawing.Size(124, 30);
            this.buttonGame3.TabIndex = 4;
            // 
            // buttonGame4
            // 
            this.buttonGame4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.buttonGame4.FlatAppearance.BorderSize = 0;
            this.buttonGame4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonGame4.ForeColor = System.Drawing.Color.White;
            this.buttonGame4.BackgroundImage = global::LoginMain.Properties.Resources.版本按钮框;
            this.buttonGame4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonGame4.BackImage = global::LoginMain.Properties.Resources.版本按钮框;
            this.buttonGame4.HoverImage = global::LoginMain.Properties.Resources.版本按钮框_选中;
            this.buttonGame4.PressImage = global::LoginMain.Properties.Resources.版本按钮框_选中;
            this.buttonGame4.NormalForeColor = System.Drawing.Color.White;
            this.buttonGame4.MouseOverForeColor = System.Drawing.Color.White;
            this.buttonGame4.MouseDownForeColor = System.Drawing.Color.Gold;
            this.buttonGame4.Text = "";
            this.buttonGame4.UseVisualStyleBackColor = false;
            this.buttonGame4.Visible = false;
            this.buttonGame4.Click += new System.EventHandler(this.buttonGame_Click);
            this.buttonGame4.Location = new System.Drawing.Point(410, 60);
            this.buttonGame4.Name = "buttonGame4";
            this.buttonGame4.Size = new System.Drawing.Size(124, 30);
            this.buttonGame4.TabIndex = 5;
            // 
            // buttonFunc1
            // 
            this.buttonFunc1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.buttonFunc1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonFunc1.FlatAppearance.BorderSize = 0;
            this.buttonFunc1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFunc1.ForeColor = System.Drawing.Color.White;
            this.buttonFunc1.Text = "功能A";
            this.buttonFunc1.UseVisualStyleBackColor = false;
            this.buttonFunc1.Visible = false;
            this.buttonFunc1.Click += new System.EventHandler(this.buttonFunc_Click);
            this.buttonFunc1.Location = new System.Drawing.Point(340, 100);
            this.buttonFunc1.Name = "buttonFunc1";
            this.buttonFunc1.Size = new System.Drawing.Size(124, 36);
            this.buttonFunc1.TabIndex = 6;
            // 
            // buttonFunc2
            // 
            this.buttonFunc2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.buttonFunc2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonFunc2.FlatAppearance.BorderSize = 0;
            this.buttonFunc2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFunc2.ForeColor = System.Drawing.Color.White;
            this.buttonFunc2.Text = "功能B";
            this.buttonFunc2.UseVisualStyleBackColor = false;
            this.buttonFunc2.Visible = false;
            this.buttonFunc2.Click += new System.EventHandler(this.buttonFunc_Click);
            this.buttonFunc2.Location = new System.Drawing.Point(340, 144);
            this.buttonFunc2.Name = "buttonFunc2";
            this.buttonFunc2.Size = new System.Drawing.Size(124, 36);
            this.buttonFunc2.TabIndex = 7;
            // 
            // buttonFunc3
            // 
            this.buttonFunc3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.buttonFunc3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonFunc3.FlatAppearance.BorderSize = 0;
            this.buttonFunc3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFunc3.ForeColor = System.Drawing.Color.White;
            this.buttonFunc3.Text = "功能C";
            this.buttonFunc3.UseVisualStyleBackColor = false;
            this.buttonFunc3.Visible = false;
            this.buttonFunc3.Click += new System.EventHandler(this.buttonFunc_Click);
            this.buttonFunc3.Location = new System.Drawing.Point(340, 188);
            this.buttonFunc3.Name = "buttonFunc3";
            this.buttonFunc3.Size = new System.Drawing.Size(124, 36);
            this.buttonFunc3.TabIndex = 8;
            // 
            // buttonFunc4
            // 
            this.buttonFunc4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.buttonFunc4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonFunc4.FlatAppearance.BorderSize = 0;
            this.buttonFunc4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFunc4.ForeColor = System.Drawing.Color.White;
            this.buttonFunc4.Text = "功能D";
            this.buttonFunc4.UseVisualStyleBackColor = false;
            this.buttonFunc4.Visible = false;
            this.buttonFunc4.Click += new System.EventHandler(this.buttonFunc_Click);
            this.buttonFunc4.Location = new System.Drawing.Point(340, 232);
            this.buttonFunc4.Name = "buttonFunc4";
            this.buttonFunc4.Size = new System.Drawing.Size(124, 36);
            this.buttonFunc4.TabIndex = 9;
            // 
            // buttonFunc5
            // 
            this.buttonFunc5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.buttonFunc5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonFunc5.FlatAppearance.BorderSize = 0;
            this.buttonFunc5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonFunc5.ForeColor = System.Drawing.Color.White;
            this.buttonFunc5.Text = "功能E";
            this.buttonFunc5.UseVisualStyleBackColor = false;
            this.buttonFunc5.Visible = false;
            this.buttonFunc5.Click += new System.EventHandler(this.buttonFunc_Click);
            this.buttonFunc5.Location = new System.Drawing.Point(340, 276);
            this.buttonFunc5.Name = "buttonFunc5";
            this.buttonFunc5.Size = new System.Drawing.Size(124, 36);
            this.buttonFunc5.TabIndex = 10;
            // 
            // buttonLogin
            // 
            this.buttonLogin.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(44)))), ((int)(((byte)(62)))), ((int)(((byte)(80)))));
            this.buttonLogin.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonLogin.FlatAppearance.BorderSize = 0;
            this.buttonLogin.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonLogin.ForeColor = System.Drawing.Color.White;
            this.buttonLogin.Font = new System.Drawing.Font("微软雅黑", 15F, System.Drawing.FontStyle.Bold);
            this.buttonLogin.Text = "启动";
            this.buttonLogin.UseVisualStyleBackColor = false;
            this.buttonLogin.Click += new System.EventHandler(this.buttonLogin_Click);
            this.buttonLogin.Location = new System.Drawing.Point(700, 400);
            this.buttonLogin.Name = "buttonLogin";
            this.buttonLogin.Size = new System.Drawing.Size(140, 60);
            this.buttonLogin.TabIndex = 11;
            // 
            // buttonRecharge
            // 
            this.buttonRecharge.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(91)))), ((int)(((byte)(58)))), ((int)(((byte)(18)))));
            this.buttonRecharge.BackgroundImage = global::LoginMain.Properties.Resources.充值按钮框;
            this.buttonRecharge.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonRecharge.BackImage = global::LoginMain.Properties.Resources.充值按钮框;
            this.buttonRecharge.FlatAppearance.BorderSize = 0;
            this.buttonRecharge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRecharge.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.buttonRecharge.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(200)))), ((int)(((byte)(80)))));
            this.buttonRecharge.Location = new System.Drawing.Point(700, 300);
            this.buttonRecharge.Name = "buttonRecharge";
            this.buttonRecharge.Size = new System.Drawing.Size(140, 40);
            this.buttonRecharge.Text = "充值";
            this.buttonRecharge.UseVisualStyleBackColor = false;
            this.buttonRecharge.Click += new System.EventHandler(this.buttonRecharge_Click);
            // 
            // treeViewServer
            // 
            this.treeViewServer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(44)))), ((int)(((byte)(50)))));
            this.treeViewServer.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewServer.ForeColor = System.Drawing.Color.White;
            this.treeViewServer.HideSelection = false;
            this.treeViewServer.Location = new System.Drawing.Point(20, 100);
            this.treeViewServer.Name = "treeViewServer";
            this.treeViewServer.Size = new System.Drawing.Size(300, 330);
            this.treeViewServer.TabIndex = 12;
            // 
            // progressBar
            // 
            this.progressBar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(16)))), ((int)(((byte)(44)))), ((int)(((byte)(50)))));
            this.progressBar.ForeColor = System.Drawing.Color.Gold;
            this.progressBar.Location = new System.Drawing.Point(20, 470);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(640, 16);
            this.progressBar.TabIndex = 13;
            // 
            // labelStatu
            // 
            this.labelStatu.BackColor = System.Drawing.Color.Transparent;
            this.labelStatu.ForeColor = System.Drawing.Color.White;
            this.labelStatu.Location = new System.Drawing.Point(20, 445);
            this.labelStatu.Name = "labelStatu";
            this.labelStatu.Size = new System.Drawing.Size(600, 20);
            this.labelStatu.TabIndex = 14;
            // 
            // labelStatuNet
            // 
            this.labelStatuNet.BackColor = System.Drawing.Color.Transparent;
            this.labelStatuNet.ForeColor = System.Drawing.Color.White;
            this.labelStatuNet.Location = new System.Drawing.Point(620, 445);
            this.labelStatuNet.Name = "labelStatuNet";
            this.labelStatuNet.Size = new System.Drawing.Size(120, 20);
            this.labelStatuNet.TabIndex = 15;
            // 
            // labelVersion
            // 
            this.labelVersion.BackColor = System.Drawing.Color.Transparent;
            this.labelVersion.ForeColor = System.Drawing.Color.White;
            this.labelVersion.Location = new System.Drawing.Point(700, 480);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(140, 20);
            this.labelVersion.TabIndex = 16;
            // 
            // labelGame
            // 
            this.labelGame.BackColor = System.Drawing.Color.Transparent;
            this.labelGame.ForeColor = System.Drawing.Color.White;
            this.labelGame.Font = new System.Drawing.Font("微软雅黑", 16F, System.Drawing.FontStyle.Bold);
            this.labelGame.Location = new System.Drawing.Point(20, 14);
            this.labelGame.Name = "labelGame";
            this.labelGame.Size = new System.Drawing.Size(400, 32);
            this.labelGame.TabIndex = 17;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(10)))), ((int)(((byte)(31)))), ((int)(((byte)(35)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(860, 520);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonMinSize);
            this.Controls.Add(this.buttonGame1);
            this.Controls.Add(this.buttonGame2);
            this.Controls.Add(this.buttonGame3);
            this.Controls.Add(this.buttonGame4);
            this.Controls.Add(this.buttonFunc1);
            this.Controls.Add(this.buttonFunc2);
            this.Controls.Add(this.buttonFunc3);
            this.Controls.Add(this.buttonFunc4);
            this.Controls.Add(this.buttonFunc5);
            this.Controls.Add(this.buttonLogin);
            this.Controls.Add(this.buttonRecharge);
            this.Controls.Add(this.treeViewServer);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.labelStatu);
            this.Controls.Add(this.labelStatuNet);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelGame);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "登录器";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        public LoginMain.Controls.MyButton buttonClose;
        public LoginMain.Controls.MyButton buttonMinSize;
        public LoginMain.Controls.MyButton buttonGame1;
        public LoginMain.Controls.MyButton buttonGame2;
        public LoginMain.Controls.MyButton buttonGame3;
        public LoginMain.Controls.MyButton buttonGame4;
        public LoginMain.Controls.MyButton buttonFunc1;
        public LoginMain.Controls.MyButton buttonFunc2;
        public LoginMain.Controls.MyButton buttonFunc3;
        public LoginMain.Controls.MyButton buttonFunc4;
        public LoginMain.Controls.MyButton buttonFunc5;
        public LoginMain.Controls.MyButton buttonLogin;
        public LoginMain.Controls.MyButton buttonRecharge;
        public System.Windows.Forms.TreeView treeViewServer;
        public LoginFormLibrary.MyProgressBar progressBar;
        public System.Windows.Forms.Label labelStatu;
        public System.Windows.Forms.Label labelStatuNet;
        public System.Windows.Forms.Label labelVersion;
        public System.Windows.Forms.Label labelGame;
    }
}
