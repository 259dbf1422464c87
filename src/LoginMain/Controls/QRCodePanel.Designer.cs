namespace LoginMain.Controls
{
    partial class QRCodePanel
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
            this.qrcode = new LoginFormLibrary.MyLabel();
            this.buttonClose = new MyButton();
            this.SuspendLayout();
            // 
            // qrcode
            // 
            this.qrcode.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.qrcode.Location = new System.Drawing.Point(168, 44);
            this.qrcode.Name = "qrcode";
            this.qrcode.Size = new System.Drawing.Size(300, 300);
            this.qrcode.TabIndex = 2;
            this.qrcode.Text = "";
            // 
            // buttonClose
            // 
            this.buttonClose.BackColor = System.Drawing.Color.Transparent;
            this.buttonClose.BackgroundImage = global::LoginMain.Properties.Resources.关闭;
            this.buttonClose.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonClose.BackImage = null;
            this.buttonClose.FlatAppearance.BorderSize = 0;
            this.buttonClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonClose.HoverImage = null;
            this.buttonClose.Location = new System.Drawing.Point(483, 14);
            this.buttonClose.MouseDownForeColor = System.Drawing.Color.Empty;
            this.buttonClose.MouseOverForeColor = System.Drawing.Color.Empty;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.NormalForeColor = System.Drawing.Color.Empty;
            this.buttonClose.PressImage = null;
            this.buttonClose.Selected = false;
            this.buttonClose.Size = new System.Drawing.Size(61, 61);
            this.buttonClose.TabIndex = 1;
            this.buttonClose.UseVisualStyleBackColor = false;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // QRCodePanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.qrcode);
            this.Controls.Add(this.buttonClose);
            this.Name = "QRCodePanel";
            this.Size = new System.Drawing.Size(640, 401);
            this.ResumeLayout(false);

        }

        #endregion
        public LoginFormLibrary.MyLabel qrcode;
        public MyButton buttonClose;
    }
}
