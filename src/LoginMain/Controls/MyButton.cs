/*
 * A button that swaps its background image and text color as the mouse enters, leaves, presses and
 * releases it. Each mouse override calls the base handler first, then SetMouseStatus, which stores
 * the state and picks one of three pairs: the pressed look while Selected or held down, the normal
 * look on leave, and the hover look otherwise. Setting Selected reapplies the stored state, so a
 * selected button keeps its pressed look until it is cleared.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LoginMain.Controls
{
    /// <summary>
    /// 按钮：随鼠标状态切换背景图与字体颜色。Selected 保持按下的样子；图片或颜色为空时保留当前的。
    /// </summary>
    public class MyButton : Button
    {
        private bool m_Selected;
        /// <summary>
        /// Starts at Leave, so setting Selected to false before any mouse event restores the normal
        /// image and color.
        /// </summary>
        private MouseStatus m_MouseStatus = MouseStatus.Leave;

        public Image BackImage { get; set; }
        public Image HoverImage { get; set; }
        public Image PressImage { get; set; }
        public Color NormalForeColor { get; set; }
        public Color MouseOverForeColor { get; set; }
        public Color MouseDownForeColor { get; set; }

        public bool Selected
        {
            get { return m_Selected; }
            set
            {
                m_Selected = value;
                SetMouseStatus(m_MouseStatus);
            }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            SetMouseStatus(MouseStatus.Enter);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetMouseStatus(MouseStatus.Leave);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            SetMouseStatus(MouseStatus.Down);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            SetMouseStatus(MouseStatus.Up);
        }

        private void SetMouseStatus(MouseStatus status)
        {
            m_MouseStatus = status;
            Image image;
            Color color;
            // Selected outranks the mouse, so a selected button the mouse has left still takes
            // PressImage and MouseDownForeColor.
            if (m_Selected || status == MouseStatus.Down)
            {
                image = PressImage;
                color = MouseDownForeColor;
            }
            else if (status == MouseStatus.Leave)
            {
                image = BackImage;
                color = NormalForeColor;
            }
            else
            {
                image = HoverImage;
                color = MouseOverForeColor;
            }
            if (image != null)
            {
                BackgroundImage = image;
            }
            // Color.Empty is the default of the color properties, so an unset color keeps the
            // current ForeColor.
            if (!color.IsEmpty)
            {
                ForeColor = color;
            }
        }
    }
}
