/*
 * Shop panel whose InitializeComponent places six ComShopItem tiles in a two-column, three-row
 * table.
 */
using System.Windows.Forms;

namespace LoginMain
{
    public partial class ShopPanel : UserControl
    {
        public ShopPanel()
        {
            InitializeComponent();
        }
    }
}
