using System.Windows.Forms;

namespace LoginMain
{
    partial class ShopPanel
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShopPanel));
            this.tableLayoutPanelShop = new System.Windows.Forms.TableLayoutPanel();
            this.comShopItem5 = new LoginMain.ComShopItem();
            this.comShopItem1 = new LoginMain.ComShopItem();
            this.comShopItem2 = new LoginMain.ComShopItem();
            this.comShopItem3 = new LoginMain.ComShopItem();
            this.comShopItem4 = new LoginMain.ComShopItem();
            this.comShopItem6 = new LoginMain.ComShopItem();
            this.tableLayoutPanelShop.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelShop
            // 
            this.tableLayoutPanelShop.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanelShop.ColumnCount = 2;
            this.tableLayoutPanelShop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelShop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelShop.Controls.Add(this.comShopItem5, 0, 2);
            this.tableLayoutPanelShop.Controls.Add(this.comShopItem1, 0, 0);
            this.tableLayoutPanelShop.Controls.Add(this.comShopItem2, 1, 0);
            this.tableLayoutPanelShop.Controls.Add(this.comShopItem3, 0, 1);
            this.tableLayoutPanelShop.Controls.Add(this.comShopItem4, 1, 1);
            this.tableLayoutPanelShop.Controls.Add(this.comShopItem6, 1, 2);
            this.tableLayoutPanelShop.Location = new System.Drawing.Point(9, 50);
            this.tableLayoutPanelShop.Name = "tableLayoutPanelShop";
            this.tableLayoutPanelShop.RowCount = 3;
            this.tableLayoutPanelShop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelShop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelShop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanelShop.Size = new System.Drawing.Size(620, 334);
            this.tableLayoutPanelShop.TabIndex = 21;
            // 
            // comShopItem5
            // 
            this.comShopItem5.AutoSize = true;
            this.comShopItem5.BackgroundImage = global::LoginMain.Properties.Resources._500元;
            this.comShopItem5.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.comShopItem5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comShopItem5.Icon = global::LoginMain.Properties.Resources._500元;
            this.comShopItem5.Location = new System.Drawing.Point(6, 228);
            this.comShopItem5.Margin = new System.Windows.Forms.Padding(6);
            this.comShopItem5.Name = "comShopItem5";
            this.comShopItem5.Price = "";
            this.comShopItem5.Size = new System.Drawing.Size(298, 100);
            this.comShopItem5.TabIndex = 1;
            // 
            // comShopItem1
            // 
            this.comShopItem1.AutoSize = true;
            this.comShopItem1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comShopItem1.BackgroundImage")));
            this.comShopItem1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.comShopItem1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comShopItem1.Icon = global::LoginMain.Properties.Resources._10元;
            this.comShopItem1.Location = new System.Drawing.Point(6, 6);
            this.comShopItem1.Margin = new System.Windows.Forms.Padding(6);
            this.comShopItem1.Name = "comShopItem1";
            this.comShopItem1.Price = "";
            this.comShopItem1.Size = new System.Drawing.Size(298, 99);
            this.comShopItem1.TabIndex = 0;
            // 
            // comShopItem2
            // 
            this.comShopItem2.AutoSize = true;
            this.comShopItem2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comShopItem2.BackgroundImage")));
            this.comShopItem2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.comShopItem2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comShopItem2.Icon = global::LoginMain.Properties.Resources._50元;
            this.comShopItem2.Location = new System.Drawing.Point(316, 6);
            this.comShopItem2.Margin = new System.Windows.Forms.Padding(6);
            this.comShopItem2.Name = "comShopItem2";
            this.comShopItem2.Price = "";
            this.comShopItem2.Size = new System.Drawing.Size(298, 99);
            this.comShopItem2.TabIndex = 2;
            // 
            // comShopItem3
            // 
            this.comShopItem3.AutoSize = true;
            this.comShopItem3.BackgroundImage = global::LoginMain.Properties.Resources._100元;
            this.comShopItem3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.comShopItem3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comShopItem3.Icon = global::LoginMain.Properties.Resources._100元;
            this.comShopItem3.Location = new System.Drawing.Point(6, 117);
            this.comShopItem3.Margin = new System.Windows.Forms.Padding(6);
            this.comShopItem3.Name = "comShopItem3";
            this.comShopItem3.Price = "";
            this.comShopItem3.Size = new System.Drawing.Size(298, 99);
            this.comShopItem3.TabIndex = 3;
            // 
            // comShopItem4
            // 
            this.comShopItem4.AutoSize = true;
            this.comShopItem4.BackgroundImage = global::LoginMain.Properties.Resources._300元;
            this.comShopItem4.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.comShopItem4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comShopItem4.Icon = global::LoginMain.Properties.Resources._300元;
            this.comShopItem4.Location = new System.Drawing.Point(316, 117);
            this.comShopItem4.Margin = new System.Windows.Forms.Padding(6);
            this.comShopItem4.Name = "comShopItem4";
            this.comShopItem4.Price = "";
            this.comShopItem4.Size = new System.Drawing.Size(298, 99);
            this.comShopItem4.TabIndex = 4;
            // 
            // comShopItem6
            // 
            this.comShopItem6.AutoSize = true;
            this.comShopItem6.BackgroundImage = global::LoginMain.Properties.Resources._1000元;
            this.comShopItem6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.comShopItem6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comShopItem6.Icon = global::LoginMain.Properties.Resources._1000元;
            this.comShopItem6.Location = new System.Drawing.Point(316, 228);
            this.comShopItem6.Margin = new System.Windows.Forms.Padding(6);
            this.comShopItem6.Name = "comShopItem6";
            this.comShopItem6.Price = "";
            this.comShopItem6.Size = new System.Drawing.Size(298, 100);
            this.comShopItem6.TabIndex = 5;
            // 
            // ShopPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImage = global::LoginMain.Properties.Resources.选择金额;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.tableLayoutPanelShop);
            this.Name = "ShopPanel";
            this.Size = new System.Drawing.Size(640, 401);
            this.tableLayoutPanelShop.ResumeLayout(false);
            this.tableLayoutPanelShop.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        public TableLayoutPanel tableLayoutPanelShop;
        public ComShopItem comShopItem1;
        public ComShopItem comShopItem5;
        public ComShopItem comShopItem2;
        public ComShopItem comShopItem3;
        public ComShopItem comShopItem4;
        public ComShopItem comShopItem6;
    }
}
