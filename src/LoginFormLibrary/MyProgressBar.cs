/*
 * Paints a bar filled from the left in ForeColor, whose width is Value percent of the client
 * width. Setting Value repaints the control at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LoginFormLibrary
{
    public partial class MyProgressBar : UserControl
    {
        public int m_Value = 0;
        public int Value
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
                // Refresh repaints synchronously, unlike Invalidate, so the bar updates before the
                // setter returns.
                this.Refresh();
            }
        }
        public MyProgressBar()
        {
            InitializeComponent();
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(this.ForeColor))
            {
                Graphics g = e.Graphics;
                // Value is read as a percentage: Value 40 on the 260-pixel default width gives 0.4
                // and a 104-pixel fill.
                float progress = Value / 100f;
                Rectangle rect = this.ClientRectangle;
                rect.Width = (int)(rect.Width * progress);
                rect.Height = this.Height;
                g.FillRectangle(brush, rect);
            }
        }

        private void MyProgressBar_Load(object sender, EventArgs e)
        {

        }
    }
}
