/*
 * Provides a user control that keeps its own text and paints it centered both horizontally and
 * vertically over the whole client area, using the control's font and fore color. Setting Text
 * raises TextChanged and invalidates the control, so the next paint shows the new text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LoginFormLibrary
{
    /// <summary>
    /// 自定义的标签，居中绘制文本
    /// </summary>
    public class MyLabel : System.Windows.Forms.UserControl
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Backing store for Text; it starts null and stays so until Text is assigned.
        /// </summary>
        private string m_Text;

        /// <summary>
        /// Text is stored here rather than in the base control; these attributes keep it shown,
        /// editable and serialized by the designer. A new text raises TextChanged and repaints.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [System.ComponentModel.Bindable(true)]
        public override string Text
        {
            get { return m_Text; }
            set
            {
                m_Text = value;
                OnTextChanged(System.EventArgs.Empty);
                // Invalidate only queues a repaint, so OnPaint draws the new text on the next
                // paint pass rather than immediately.
                Invalidate();
            }
        }

        public MyLabel()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // The brush and format are created and disposed on every paint, so a change to
            // ForeColor appears on the next repaint.
            using (Brush brush = new SolidBrush(this.ForeColor))
            using (StringFormat format = new StringFormat())
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;

                // The layout rectangle is the full client area, so centering follows the control's
                // current size.
                e.Graphics.DrawString(this.Text, this.Font, brush, this.ClientRectangle, format);
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent and released only on an explicit
            // dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
    }
}
