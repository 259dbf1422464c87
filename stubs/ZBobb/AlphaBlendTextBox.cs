// Stand-in for the ZBobb control library's AlphaBlendTextBox: a TextBox whose back colour is blended
// with the colour behind it (BackAlpha 0: all background, 255: all BackColor), with an optional
// bottom border line in BorderColor.
using System.Drawing;
using System.Windows.Forms;

namespace ZBobb
{
    public class AlphaBlendTextBox : TextBox
    {
        private int m_BackAlpha = 255;
        private Color m_BackColor = SystemColors.Window;
        private readonly Panel m_BottomLine = new Panel { Dock = DockStyle.Bottom, Height = 1, Visible = false };

        public AlphaBlendTextBox()
        {
            Controls.Add(m_BottomLine);
        }

        public int BackAlpha
        {
            get { return m_BackAlpha; }
            set { m_BackAlpha = value; Blend(); }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set { m_BackColor = value; Blend(); }
        }

        public Color BorderColor
        {
            get { return m_BottomLine.BackColor; }
            set { m_BottomLine.BackColor = value; }
        }

        public bool ButtomBorder
        {
            get { return m_BottomLine.Visible; }
            set { m_BottomLine.Visible = value; }
        }

        protected override void OnParentChanged(System.EventArgs e)
        {
            base.OnParentChanged(e);
            Blend();
        }

        private void Blend()
        {
            Color back = SystemColors.Control;
            for (Control c = Parent; c != null; c = c.Parent)
            {
                if (c.BackColor.A == 255)
                {
                    back = c.BackColor;
                    break;
                }
            }
            int a = m_BackAlpha;
            base.BackColor = Color.FromArgb((m_BackColor.R * a + back.R * (255 - a)) / 255,
                (m_BackColor.G * a + back.G * (255 - a)) / 255, (m_BackColor.B * a + back.B * (255 - a)) / 255);
        }
    }
}
