/*
 * Hosts the sync-service settings panel, whose only behaviour so far ties whether the login group
 * can be used to the activation check box.
 */
using System;
using System.Windows.Forms;

namespace controls
{
    public partial class TPConnectedParams : UserControl
    {
        public TPConnectedParams()
        {
            InitializeComponent();
        }

        public void LoadParameters()
        {

        }

        public void SaveParameters()
        {

        }

        private void textBox_TPConnectedSyncInterval_TextChanged(object sender, EventArgs e)
        {

        }

        private void checkBoxTachoPlusConnectedActivated_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking disables the login group box with its username, password and sync
            // interval fields; the proxy group is a separate box and stays enabled.
            this.groupBox_tachoplusConnected.Enabled = this.checkBoxTachoPlusConnectedActivated.Checked;
        }
    }
}
