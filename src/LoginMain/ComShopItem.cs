/*
 * Purchase tile control; InitializeComponent must run first so the Icon and Price properties have
 * a button to update.
 */
using System.Windows.Forms;

namespace LoginMain
{
    public partial class ComShopItem : UserControl
    {
        public ComShopItem()
        {
            InitializeComponent();
        }
    }
}
