/*
 * Settings pane whose single action is showing the license dialog modally, reached both from its
 * button and from pane activation. Its remaining settings members do nothing, so it stores no
 * state between calls.
 */
using System;
using TachoPlus.Personal;
using System.ComponentModel;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Windows.Forms;

namespace DradeVik.Tplus.controls.Settings
{
    public class LicensesSettings : PropertyPane, ISettings
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox_LicenceSettings;
        private System.Windows.Forms.Button button_licenses;

        #region Init

        public LicensesSettings()
        {
            InitializeComponent();
        }

        #endregion

        #region Button Events

        private void button_licenses_Click(object sender, EventArgs e)
        {
            ShowLicenses();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds a new dialog on every call and disposes it once the modal ShowDialog returns, so
        /// no closed form is ever reused.
        /// </summary>
        private void ShowLicenses()
        {
            using (FormLicence fl = new FormLicence())
            {
                fl.ShowDialog();
            }
        }

        #endregion

        #region ISettings Members

        /// <summary>
        /// Blocks here until the user closes the dialog.
        /// </summary>
        public void PaneActivated()
        {
            ShowLicenses();
        }

        public void HidePaneNodes()
        { }

        /// <summary>
        /// There are no entries to check, so this pane never blocks validation.
        /// </summary>
        public bool ValidateEntries()
        {
            return true;
        }

        public void LoadSettings()
        { }

        public void SaveSettings()
        { }

        #endregion

        #region InitializeComponent

        /// <summary>
        /// Components are released only on an explicit Dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox_LicenceSettings = new System.Windows.Forms.GroupBox();
            this.button_licenses = new System.Windows.Forms.Button();
            this.groupBox_LicenceSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_LicenceSettings
            // 
            this.groupBox_LicenceSettings.AutoSize = true;
            this.groupBox_LicenceSettings.Controls.Add(this.button_licenses);
            this.groupBox_LicenceSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_LicenceSettings.Location = new System.Drawing.Point(3, 3);
            this.groupBox_LicenceSettings.Name = "groupBox_LicenceSettings";
            this.groupBox_LicenceSettings.Size = new System.Drawing.Size(352, 45);
            this.groupBox_LicenceSettings.TabIndex = 0;
            this.groupBox_LicenceSettings.TabStop = false;
            // 
            // button_licenses
            // 
            this.button_licenses.Dock = System.Windows.Forms.DockStyle.Top;
            this.button_licenses.Location = new System.Drawing.Point(3, 16);
            this.button_licenses.Name = "button_licenses";
            this.button_licenses.Size = new System.Drawing.Size(346, 26);
            this.button_licenses.TabIndex = 0;
            this.button_licenses.Text = TextResources.GetText(762, "Lizenzen erneut anzeigen");
            this.button_licenses.UseVisualStyleBackColor = true;
            this.button_licenses.Click += new System.EventHandler(this.button_licenses_Click);
            // 
            // LicensesSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.groupBox_LicenceSettings);
            this.MinimumSize = new System.Drawing.Size(365, 0);
            this.Name = "LicensesSettings";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.Size = new System.Drawing.Size(365, 51);
            this.groupBox_LicenceSettings.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
