/*
 * Edits a CT-API card terminal's settings in one modal dialog that can be shown again and again.
 * NewConfig clears the fields and builds a new, enabled config from what is entered. EditConfig
 * fills the fields from an existing config and writes them back only on OK. Both read the DLL and
 * port through _GetCtApiConfig, and its CardCtApiConfig.Save text becomes the terminal's Config.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Galvira.SmartCard;

namespace Galvira
{
    /// <summary>
    /// The dialog of a CT-API card terminal's settings: its name (given once, when it is added), the vendor's CT-API
    /// DLL and the port number.
    /// </summary>
    public class CtApiConfiguratorForm2 : Form
    {
        public CtApiConfiguratorForm2()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new CT-API terminal, enabled, from what is entered; null when the dialog is cancelled.
        /// </summary>
        public CardTerminalConfig NewConfig(IWin32Window aOwner)
        {
            // The name can be typed only for a new terminal. The fields are cleared because the
            // same form may have shown another terminal before.
            m_aNameTextBox.Enabled = true;
            m_aNameTextBox.Text = null;
            m_aDllTextBox.Text = null;
            m_aPortUpDown.Value = 1;
            if (DialogResult.OK != ShowDialog(aOwner))
                return null;

            CardTerminalConfig aCtConfig = new CardTerminalConfig(m_aNameTextBox.Text);
            // With CtApiClassName set, the config's Type reports CtApi.
            aCtConfig.ClassName = CardTerminalConfig.CtApiClassName;
            aCtConfig.Enabled = true;
            aCtConfig.Config = _GetCtApiConfig().Save();
            return aCtConfig;
        }

        /// <summary>
        /// Shows the terminal's DLL and port for change; on OK they are written back to aCtConfig.
        /// </summary>
        public DialogResult EditConfig(IWin32Window aOwner, CardTerminalConfig aCtConfig)
        {
            CardCtApiConfig aCtApiConfig = new CardCtApiConfig();
            aCtApiConfig.Load(aCtConfig.Config);
            // AssignedName cannot change after the config is constructed, so the name is shown but
            // locked.
            m_aNameTextBox.Enabled = false;
            m_aNameTextBox.Text = aCtConfig.AssignedName;
            m_aDllTextBox.Text = aCtApiConfig.CtApiDll;
            m_aPortUpDown.Value = aCtApiConfig.CtApiPort;

            DialogResult nResult = ShowDialog(aOwner);
            // Config is replaced only on OK; Cancel leaves aCtConfig as it was.
            if (DialogResult.OK == nResult)
                aCtConfig.Config = _GetCtApiConfig().Save();
            return nResult;
        }

        private CardCtApiConfig _GetCtApiConfig()
        {
            CardCtApiConfig aCtApiConfig = new CardCtApiConfig();
            aCtApiConfig.CtApiDll = m_aDllTextBox.Text;
            // The NumericUpDown keeps the port in 0..65535. Port 2 with DLL vendor.dll saves as
            // "2;vendor.dll".
            aCtApiConfig.CtApiPort = (int)m_aPortUpDown.Value;
            return aCtApiConfig;
        }

        private void InitializeComponent()
        {
            m_aNameTextBox = new TextBox { Name = "m_aNameTextBox", Location = new Point(100, 12), Size = new Size(260, 20) };
            m_aDllTextBox = new TextBox { Name = "m_aDllTextBox", Location = new Point(100, 38), Size = new Size(260, 20) };
            m_aPortUpDown = new NumericUpDown { Name = "m_aPortUpDown", Location = new Point(100, 64), Size = new Size(60, 20), Maximum = 65535 };
            Button aOkButton = new Button { Name = "m_aOkButton", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(204, 100) };
            Button aCancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(285, 100) };

            Controls.Add(new Label { Text = "Name", Location = new Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "CT-API DLL", Location = new Point(12, 41), AutoSize = true });
            Controls.Add(new Label { Text = "Port", Location = new Point(12, 67), AutoSize = true });
            Controls.AddRange(new Control[] { m_aNameTextBox, m_aDllTextBox, m_aPortUpDown, aOkButton, aCancelButton });
            AcceptButton = aOkButton;
            CancelButton = aCancelButton;
            ClientSize = new Size(372, 135);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "CT-API Card Reader";
        }

        private TextBox m_aNameTextBox;
        private TextBox m_aDllTextBox;
        private NumericUpDown m_aPortUpDown;
    }
}
