/*
 * The constructor only builds the designer controls, which are public for callers to fill and
 * wire.
 */
using System.Windows.Forms;

namespace LoginMain.Controls
{
    public partial class ShopChoosePanel : UserControl
    {
        public ShopChoosePanel()
        {
            InitializeComponent();
        }
    }
}
