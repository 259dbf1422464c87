namespace LoginMain.Controls
{
    partial class ShopChoosePanel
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

        #region 组件设计器生成的代码
        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanelChoose = new System.Windows.Forms.Panel();
            this.myComboBoxArea = new MyComboBox();
            this.labelPrice = new System.Windows.Forms.Label();
            this.buttonRecharge = new MyButton();
            this.buttonShopGame3 = new MyButton();
            this.buttonShopGame2 = new MyButton();
            this.buttonShopGame1 = new MyButton();
            this.textBoxAccount = new ZBobb.AlphaBlendTextBox();
            this.textBoxAccountConfirm = new ZBobb.AlphaBlendTextBox();
            this.buttonShopGame0 = new MyButton();
            this.buttonPreStep = new System.Windows.Forms.Button();
            this.label9 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.tableLayoutPanelChoose.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelChoose
            // 
            this.tableLayoutPanelChoose.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanelChoose.Controls.Add(this.label1);
            this.tableLayoutPanelChoose.Controls.Add(this.myComboBoxArea);
            this.tableLayoutPanelChoose.Controls.Add(this.labelPrice);
            this.tableLayoutPanelChoose.Controls.Add(this.buttonRecharge);
            this.tableLayoutPanelChoose.Controls.Add(this.buttonShopGame3);
            this.tableLayoutPanelChoose.Controls.Add(this.buttonShopGame2);
            this.tableLayoutPanelChoose.Controls.Add(this.buttonShopGame1);
            this.tableLayoutPanelChoose.Controls.Add(this.textBoxAccount);
            this.tableLayoutPanelChoose.Controls.Add(this.textBoxAccountConfirm);
            this.tableLayoutPanelChoose.Controls.Add(this.buttonShopGame0);
            this.tableLayoutPanelChoose.Controls.Add(this.buttonPreStep);
            this.tableLayoutPanelChoose.Controls.Add(this.label9);
            this.tableLayoutPanelChoose.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelChoose.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelChoose.Name = "tableLayoutPanelChoose";
            this.tableLayoutPanelChoose.Size = new System.Drawing.Size(640, 401);
            this.tableLayoutPanelChoose.TabIndex = 23;
            // 
            // myComboBoxArea
            // 
            this.myComboBoxArea.BackColor = System.Drawing.Color.Transparent;
            this.myComboBoxArea.BackgroundImage = global::LoginMain.Properties.Resources.分区选择框;
            this.myComboBoxArea.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.myComboBoxArea.BorderColor = System.Drawing.Color.MediumSlateBlue;
            this.myComboBoxArea.BorderSize = 1;
            this.myComboBoxArea.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDown;
            this.myComboBoxArea.Font = new System.Drawing.Font("宋体", 10F);
            this.myComboBoxArea.ForeColor = System.Drawing.Color.DimGray;
            this.myComboBoxArea.IconColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(62)))), ((int)(((byte)(66)))));
            this.myComboBoxArea.ListBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(230)))), ((int)(((byte)(228)))), ((int)(((byte)(245)))));
            this.myComboBoxArea.ListOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(64)))));
            this.myComboBoxArea.ListTextColor = System.Drawing.Color.DimGray;
            this.myComboBoxArea.Location = new System.Drawing.Point(44, 316);
            this.myComboBoxArea.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.myComboBoxArea.MinimumSize = new System.Drawing.Size(233, 20);
            this.myComboBoxArea.Name = "myComboBoxArea";
            this.myComboBoxArea.Padding = new System.Windows.Forms.Padding(1);
            this.myComboBoxArea.Size = new System.Drawing.Size(266, 28);
            this.myComboBoxArea.TabIndex = 37;
            this.myComboBoxArea.Texts = "";
            // 
            // labelPrice
            // 
            this.labelPrice.AutoSize = true;
            this.labelPrice.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.labelPrice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(205)))), ((int)(((byte)(205)))), ((int)(((byte)(8)))));
            this.labelPrice.Location = new System.Drawing.Point(130, 80);
            this.labelPrice.Name = "labelPrice";
            this.labelPrice.Size = new System.Drawing.Size(40, 22);
            this.labelPrice.TabIndex = 36;
            this.labelPrice.Text = "100";
            // 
            // buttonRecharge
            // 
            this.buttonRecharge.BackgroundImage = global::LoginMain.Properties.Resources.充值按钮框;
            this.buttonRecharge.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonRecharge.BackImage = global::LoginMain.Properties.Resources.充值按钮框;
            this.buttonRecharge.FlatAppearance.BorderSize = 0;
            this.buttonRecharge.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonRecharge.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonRecharge.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonRecharge.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.buttonRecharge.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(124)))), ((int)(((byte)(25)))));
            this.buttonRecharge.HoverImage = global::LoginMain.Properties.Resources.充值按钮框;
            this.buttonRecharge.Location = new System.Drawing.Point(469, 314);
            this.buttonRecharge.MouseDownForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(84)))), ((int)(((byte)(5)))));
            this.buttonRecharge.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(84)))), ((int)(((byte)(5)))));
            this.buttonRecharge.Name = "buttonRecharge";
            this.buttonRecharge.NormalForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(124)))), ((int)(((byte)(25)))));
            this.buttonRecharge.PressImage = global::LoginMain.Properties.Resources.充值按钮框;
            this.buttonRecharge.Selected = false;
            this.buttonRecharge.Size = new System.Drawing.Size(115, 30);
            this.buttonRecharge.TabIndex = 35;
            this.buttonRecharge.Text = "立即充值";
            this.buttonRecharge.UseVisualStyleBackColor = true;
            // 
            // buttonShopGame3
            // 
            this.buttonShopGame3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonShopGame3.BackImage = null;
            this.buttonShopGame3.FlatAppearance.BorderSize = 0;
            this.buttonShopGame3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonShopGame3.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.buttonShopGame3.HoverImage = null;
            this.buttonShopGame3.Location = new System.Drawing.Point(186, 219);
            this.buttonShopGame3.MouseDownForeColor = System.Drawing.Color.Empty;
            this.buttonShopGame3.MouseOverForeColor = System.Drawing.Color.Empty;
            this.buttonShopGame3.Name = "buttonShopGame3";
            this.buttonShopGame3.NormalForeColor = System.Drawing.Color.Empty;
            this.buttonShopGame3.PressImage = null;
            this.buttonShopGame3.Selected = false;
            this.buttonShopGame3.Size = new System.Drawing.Size(124, 30);
            this.buttonShopGame3.TabIndex = 34;
            this.buttonShopGame3.Text = "myButton3";
            this.buttonShopGame3.UseVisualStyleBackColor = true;
            // 
            // buttonShopGame2
            // 
            this.buttonShopGame2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonShopGame2.BackImage = null;
            this.buttonShopGame2.FlatAppearance.BorderSize = 0;
            this.buttonShopGame2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonShopGame2.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.buttonShopGame2.HoverImage = null;
            this.buttonShopGame2.Location = new System.Drawing.Point(43, 219);
            this.buttonShopGame2.MouseDownForeColor = System.Drawing.Color.Empty;
            this.buttonShopGame2.MouseOverForeColor = System.Drawing.Color.Empty;
            this.buttonShopGame2.Name = "buttonShopGame2";
            this.buttonShopGame2.NormalForeColor = System.Drawing.Color.Empty;
            this.buttonShopGame2.PressImage = null;
            this.buttonShopGame2.Selected = false;
            this.buttonShopGame2.Size = new System.Drawing.Size(124, 30);
            this.buttonShopGame2.TabIndex = 33;
            this.buttonShopGame2.Text = "myButton2";
            this.buttonShopGame2.UseVisualStyleBackColor = true;
            // 
            // buttonShopGame1
            // 
            this.buttonShopGame1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonShopGame1.BackImage = null;
            this.buttonShopGame1.FlatAppearance.BorderSize = 0;
            this.buttonShopGame1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonShopGame1.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.buttonShopGame1.HoverImage = null;
            this.buttonShopGame1.Location = new System.Drawing.Point(186, 165);
            this.buttonShopGame1.MouseDownForeColor = System.Drawing.Color.Empty;
            this.buttonShopGame1.MouseOverForeColor = System.Drawing.Color.Empty;
            this.buttonShopGame1.Name = "buttonShopGame1";
            this.buttonShopGame1.NormalForeColor = System.Drawing.Color.Empty;
            this.buttonShopGame1.PressImage = null;
            this.buttonShopGame1.Selected = false;
            this.buttonShopGame1.Size = new System.Drawing.Size(124, 30);
            this.buttonShopGame1.TabIndex = 32;
            this.buttonShopGame1.Text = "myButton1";
            this.buttonShopGame1.UseVisualStyleBackColor = true;
            // 
            // textBoxAccount
            // 
            this.textBoxAccount.BackAlpha = 0;
            this.textBoxAccount.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.textBoxAccount.BorderColor = System.Drawing.Color.Empty;
            this.textBoxAccount.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxAccount.ButtomBorder = false;
            this.textBoxAccount.ForeColor = System.Drawing.Color.Aqua;
            this.textBoxAccount.Location = new System.Drawing.Point(432, 168);
            this.textBoxAccount.Name = "textBoxAccount";
            this.textBoxAccount.Size = new System.Drawing.Size(148, 14);
            this.textBoxAccount.TabIndex = 0;
            // 
            // textBoxAccountConfirm
            // 
            this.textBoxAccountConfirm.BackAlpha = 0;
            this.textBoxAccountConfirm.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.textBoxAccountConfirm.BorderColor = System.Drawing.Color.Empty;
            this.textBoxAccountConfirm.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textBoxAccountConfirm.ButtomBorder = false;
            this.textBoxAccountConfirm.ForeColor = System.Drawing.Color.Aqua;
            this.textBoxAccountConfirm.Location = new System.Drawing.Point(432, 234);
            this.textBoxAccountConfirm.Name = "textBoxAccountConfirm";
            this.textBoxAccountConfirm.Size = new System.Drawing.Size(148, 14);
            this.textBoxAccountConfirm.TabIndex = 1;
            // 
            // buttonShopGame0
            // 
            this.buttonShopGame0.BackgroundImage = global::LoginMain.Properties.Resources.版本按钮框;
            this.buttonShopGame0.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonShopGame0.BackImage = global::LoginMain.Properties.Resources.版本按钮框;
            this.buttonShopGame0.FlatAppearance.BorderSize = 0;
            this.buttonShopGame0.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonShopGame0.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Bold);
            this.buttonShopGame0.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.buttonShopGame0.HoverImage = global::LoginMain.Properties.Resources.版本按钮框_选中;
            this.buttonShopGame0.Location = new System.Drawing.Point(43, 165);
            this.buttonShopGame0.MouseDownForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(124)))), ((int)(((byte)(25)))));
            this.buttonShopGame0.MouseOverForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(84)))), ((int)(((byte)(5)))));
            this.buttonShopGame0.Name = "buttonShopGame0";
            this.buttonShopGame0.NormalForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.buttonShopGame0.PressImage = global::LoginMain.Properties.Resources.版本按钮框_选中;
            this.buttonShopGame0.Selected = false;
            this.buttonShopGame0.Size = new System.Drawing.Size(124, 30);
            this.buttonShopGame0.TabIndex = 19;
            this.buttonShopGame0.Text = "myButton1";
            this.buttonShopGame0.UseVisualStyleBackColor = true;
            // 
            // buttonPreStep
            // 
            this.buttonPreStep.BackgroundImage = global::LoginMain.Properties.Resources.版本按钮框;
            this.buttonPreStep.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonPreStep.FlatAppearance.BorderSize = 0;
            this.buttonPreStep.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonPreStep.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonPreStep.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPreStep.ForeColor = System.Drawing.Color.White;
            this.buttonPreStep.Location = new System.Drawing.Point(341, 313);
            this.buttonPreStep.Name = "buttonPreStep";
            this.buttonPreStep.Size = new System.Drawing.Size(115, 30);
            this.buttonPreStep.TabIndex = 18;
            this.buttonPreStep.Text = "上一步";
            this.buttonPreStep.UseVisualStyleBackColor = true;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("华文中宋", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label9.ForeColor = System.Drawing.Color.WhiteSmoke;
            this.label9.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this.label9.Location = new System.Drawing.Point(18, 9);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(119, 51);
            this.label9.TabIndex = 7;
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(346, 132);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 12);
            this.label1.TabIndex = 38;
            this.label1.Text = "注：请输入游戏登录账号";
            // 
            // ShopChoosePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::LoginMain.Properties.Resources.选择分区;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.tableLayoutPanelChoose);
            this.Name = "ShopChoosePanel";
            this.Size = new System.Drawing.Size(640, 401);
            this.tableLayoutPanelChoose.ResumeLayout(false);
            this.tableLayoutPanelChoose.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public System.Windows.Forms.Panel tableLayoutPanelChoose;
        public MyButton buttonShopGame0;
        public System.Windows.Forms.Button buttonPreStep;
        public ZBobb.AlphaBlendTextBox textBoxAccountConfirm;
        public ZBobb.AlphaBlendTextBox textBoxAccount;
        public System.Windows.Forms.Label label9;
        public MyButton buttonShopGame3;
        public MyButton buttonShopGame2;
        public MyButton buttonShopGame1;
        public MyButton buttonRecharge;
        public System.Windows.Forms.Label labelPrice;
        public MyComboBox myComboBoxArea;
        private System.Windows.Forms.Label label1;
    }
}
