using System.Drawing;
using System.Windows.Forms;

namespace LoginMain
{
    partial class ComShopItem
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonBuy = new System.Windows.Forms.Button();
            this.pictureBoxIcon = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonBuy
            // 
            this.buttonBuy.BackColor = System.Drawing.Color.Transparent;
            this.buttonBuy.BackgroundImage = global::LoginMain.Properties.Resources._10元;
            this.buttonBuy.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.buttonBuy.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonBuy.FlatAppearance.BorderSize = 0;
            this.buttonBuy.FlatAppearance.MouseDownBackColor = System.Drawing.Color.Transparent;
            this.buttonBuy.FlatAppearance.MouseOverBackColor = System.Drawing.Color.Transparent;
            this.buttonBuy.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonBuy.Location = new System.Drawing.Point(0, 0);
            this.buttonBuy.Name = "buttonBuy";
            this.buttonBuy.Size = new System.Drawing.Size(300, 100);
            this.buttonBuy.TabIndex = 0;
            this.buttonBuy.UseVisualStyleBackColor = false;
            // 
            // pictureBoxIcon
            // 
            this.pictureBoxIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxIcon.BackColor = System.Drawing.Color.Transparent;
            this.pictureBoxIcon.BackgroundImage = global::LoginMain.Properties.Resources.元宝8;
            this.pictureBoxIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureBoxIcon.Location = new System.Drawing.Point(2, 30);
            this.pictureBoxIcon.Name = "pictureBoxIcon";
            this.pictureBoxIcon.Size = new System.Drawing.Size(296, 17);
            this.pictureBoxIcon.TabIndex = 1;
            this.pictureBoxIcon.TabStop = false;
            this.pictureBoxIcon.Visible = false;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.buttonBuy);
            this.panel1.Controls.Add(this.pictureBoxIcon);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(300, 100);
            this.panel1.TabIndex = 2;
            // 
            // ComShopItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Controls.Add(this.panel1);
            this.DoubleBuffered = true;
            this.Name = "ComShopItem";
            this.Size = new System.Drawing.Size(300, 100);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxIcon)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        public Image Icon
        {
            get
            {
                return pictureBoxIcon.BackgroundImage;
            }
            set
            {
                pictureBoxIcon.BackgroundImage = value;
                buttonBuy.BackgroundImage = value;
            }
        }

        public string Price
        {
            set
            {
                buttonBuy.Text = value;
            }
            get
            {
                return buttonBuy.Text;
            }
        }
        public Button buttonBuy;
        public PictureBox pictureBoxIcon;
        private Panel panel1;
    }
}
