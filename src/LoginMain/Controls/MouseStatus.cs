/*
 * Declares mouse event kinds for controls, and three button behaviours: plain, radio-style and
 * check-style.
 */
using System.Windows.Forms;

namespace LoginMain.Controls
{
    public enum MouseStatus
    {
        Enter,
        Leave,
        Down,
        Up
    }
}

namespace LoginMain
{
    public enum ButtonType
    {
        Normal,
        RadioButton,
        CheckButton
    }
}
