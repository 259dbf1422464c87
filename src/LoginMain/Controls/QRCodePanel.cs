/*
 * Hosts a QR code label and a close button; closing only hides the panel, so it can be shown
 * again.
 */
using System;
using System.Windows.Forms;

namespace LoginMain.Controls
{
    public partial class QRCodePanel : UserControl
    {
        public QRCodePanel()
        {
            InitializeComponent();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            this.Visible = false;
        }
    }
}
