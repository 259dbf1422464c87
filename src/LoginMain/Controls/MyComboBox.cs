/*
 * Wraps a flat, owner-drawn ComboBox that fills the control, plus a 20-pixel label docked right
 * that paints a down arrow and opens the list when clicked. The control's padding equals the
 * border size, which leaves a strip where OnPaint draws the border. The list, text, font, item and
 * index properties pass straight through to the inner ComboBox. Item drawing swaps colors for the
 * highlighted row, and the inner SelectedIndexChanged is raised again with this control as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LoginMain.Controls
{
    /// <summary>
    /// 下拉框：带边框与下拉箭头颜色，下拉列表使用列表颜色
    /// </summary>
    [DefaultEvent("OnSelectedIndexChanged")]
    public class MyComboBox : UserControl
    {
        private readonly ComboBox m_ComboBox = new ComboBox();
        private readonly Label m_Icon = new Label();
        private Color m_BorderColor = Color.MediumSlateBlue;
        private int m_BorderSize = 1;

        public event EventHandler OnSelectedIndexChanged;

        public Color IconColor { get; set; }
        public Color ListOverBackColor { get; set; }

        public MyComboBox()
        {
            m_ComboBox.Dock = DockStyle.Fill;
            m_ComboBox.FlatStyle = FlatStyle.Flat;
            m_ComboBox.DrawMode = DrawMode.OwnerDrawFixed;
            m_ComboBox.DrawItem += ComboBox_DrawItem;
            // Raised again with this wrapper as sender, so handlers see the control that sits on
            // the form rather than the inner box.
            m_ComboBox.SelectedIndexChanged += (sender, e) => OnSelectedIndexChanged?.Invoke(this, e);
            m_Icon.Dock = DockStyle.Right;
            m_Icon.Width = 20;
            m_Icon.Paint += Icon_Paint;
            m_Icon.Click += (sender, e) => m_ComboBox.DroppedDown = true;
            Controls.Add(m_ComboBox);
            Controls.Add(m_Icon);
            // Padding keeps the docked children out of the border strip, and BorderSize keeps the
            // two equal.
            Padding = new Padding(m_BorderSize);
        }

        public Color BorderColor
        {
            get { return m_BorderColor; }
            set { m_BorderColor = value; Invalidate(); }
        }

        public int BorderSize
        {
            get { return m_BorderSize; }
            // With a value of 3, for example, a 3-pixel strip is left on each side for the border
            // drawn in OnPaint.
            set { m_BorderSize = value; Padding = new Padding(value); Invalidate(); }
        }

        public ComboBoxStyle DropDownStyle
        {
            get { return m_ComboBox.DropDownStyle; }
            set { m_ComboBox.DropDownStyle = value; }
        }

        public Color ListBackColor
        {
            get { return m_ComboBox.BackColor; }
            set { m_ComboBox.BackColor = value; }
        }

        public Color ListTextColor
        {
            get { return m_ComboBox.ForeColor; }
            set { m_ComboBox.ForeColor = value; }
        }

        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; m_ComboBox.Font = value; }
        }

        public ComboBox.ObjectCollection Items
        {
            get { return m_ComboBox.Items; }
        }

        public int SelectedIndex
        {
            get { return m_ComboBox.SelectedIndex; }
            set { m_ComboBox.SelectedIndex = value; }
        }

        public string Texts
        {
            get { return m_ComboBox.Text; }
            set { m_ComboBox.Text = value; }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (var pen = new Pen(m_BorderColor, m_BorderSize))
            {
                // A pen is centered on its line, so offsetting by half the width keeps the stroke
                // inside the control. With size 2 the rectangle starts at 1,1 and spans Width-2 by
                // Height-2, which covers pixels 0 through Width-1.
                e.Graphics.DrawRectangle(pen, m_BorderSize / 2f, m_BorderSize / 2f, Width - m_BorderSize, Height - m_BorderSize);
            }
        }

        private void Icon_Paint(object sender, PaintEventArgs e)
        {
            // The triangle is 10 wide and 6 tall, centered on the label. A 20x30 label gives
            // corners (5,12), (15,12) and (10,18).
            int x = m_Icon.Width / 2, y = m_Icon.Height / 2;
            using (var brush = new SolidBrush(IconColor))
            {
                e.Graphics.FillPolygon(brush, new[] { new Point(x - 5, y - 3), new Point(x + 5, y - 3), new Point(x, y + 3) });
            }
        }

        private void ComboBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The index is -1 when the box draws with no item, for example with an empty list, and
            // nothing is painted then.
            if (e.Index < 0)
            {
                return;
            }
            // The highlighted row swaps colors: ListOverBackColor fills the background and
            // ListBackColor becomes its text color.
            bool over = (e.State & DrawItemState.Selected) != 0;
            using (var back = new SolidBrush(over ? ListOverBackColor : ListBackColor))
            using (var text = new SolidBrush(over ? ListBackColor : ListTextColor))
            {
                e.Graphics.FillRectangle(back, e.Bounds);
                e.Graphics.DrawString(m_ComboBox.Items[e.Index].ToString(), e.Font, text, e.Bounds);
            }
        }
    }
}
