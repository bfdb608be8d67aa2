namespace controls {
    partial class TPConnectedParams {
        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent() {
            this.groupBox_tachoplusConnected = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelTPConnectedUsername = new System.Windows.Forms.Label();
            this.textBox_TPConnectedSyncInterval = new System.Windows.Forms.TextBox();
            this.textBox_TPConnectedUsername = new System.Windows.Forms.TextBox();
            this.labelTPSyncInterval = new System.Windows.Forms.Label();
            this.labelTPConnectedPassword = new System.Windows.Forms.Label();
            this.maskedTextBoxTPConnectedPassword = new System.Windows.Forms.MaskedTextBox();
            this.checkBoxTachoPlusConnectedActivated = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel_TPConnectedParams = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_proxy = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.textBox_TPConnectedProxyHost = new System.Windows.Forms.TextBox();
            this.textBox_TPConnectedProxyPort = new System.Windows.Forms.TextBox();
            this.textBox_TPConnectedProxyUsername = new System.Windows.Forms.TextBox();
            this.textBox_TPConnectedProxyPassword = new System.Windows.Forms.TextBox();
            this.groupBox_tachoplusConnected.SuspendLayout();
            this.tableLayoutPanel.SuspendLayout();
            this.tableLayoutPanel_TPConnectedParams.SuspendLayout();
            this.groupBox_proxy.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox_tachoplusConnected
            // 
            this.groupBox_tachoplusConnected.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox_tachoplusConnected.AutoSize = true;
            this.groupBox_tachoplusConnected.Controls.Add(this.tableLayoutPanel);
            this.groupBox_tachoplusConnected.Location = new System.Drawing.Point(3, 26);
            this.groupBox_tachoplusConnected.Name = "groupBox_tachoplusConnected";
            this.groupBox_tachoplusConnected.Size = new System.Drawing.Size(294, 154);
            this.groupBox_tachoplusConnected.TabIndex = 1;
            this.groupBox_tachoplusConnected.TabStop = false;
            this.groupBox_tachoplusConnected.Text = global::DradeVik.Resources.TextResources.GetText(6525, "TachoPlus Connected Anmeldung", new object[0]);
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.AutoSize = true;
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.labelTPConnectedUsername, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.textBox_TPConnectedSyncInterval, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.textBox_TPConnectedUsername, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.labelTPSyncInterval, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.labelTPConnectedPassword, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.maskedTextBoxTPConnectedPassword, 0, 3);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 6;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel.Size = new System.Drawing.Size(288, 135);
            this.tableLayoutPanel.TabIndex = 7;
            // 
            // labelTPConnectedUsername
            // 
            this.labelTPConnectedUsername.AutoSize = true;
            this.labelTPConnectedUsername.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTPConnectedUsername.Location = new System.Drawing.Point(3, 3);
            this.labelTPConnectedUsername.Margin = new System.Windows.Forms.Padding(3);
            this.labelTPConnectedUsername.Name = "labelTPConnectedUsername";
            this.labelTPConnectedUsername.Size = new System.Drawing.Size(282, 13);
            this.labelTPConnectedUsername.TabIndex = 2;
            this.labelTPConnectedUsername.Text = global::DradeVik.Resources.TextResources.GetText(765, "Benutzername", new object[0]);
            // 
            // textBox_TPConnectedSyncInterval
            // 
            this.textBox_TPConnectedSyncInterval.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_TPConnectedSyncInterval.Location = new System.Drawing.Point(3, 112);
            this.textBox_TPConnectedSyncInterval.Name = "textBox_TPConnectedSyncInterval";
            this.textBox_TPConnectedSyncInterval.Size = new System.Drawing.Size(282, 20);
            this.textBox_TPConnectedSyncInterval.TabIndex = 6;
            this.textBox_TPConnectedSyncInterval.TextChanged += new System.EventHandler(this.textBox_TPConnectedSyncInterval_TextChanged);
            // 
            // textBox_TPConnectedUsername
            // 
            this.textBox_TPConnectedUsername.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_TPConnectedUsername.Location = new System.Drawing.Point(3, 22);
            this.textBox_TPConnectedUsername.Name = "textBox_TPConnectedUsername";
            this.textBox_TPConnectedUsername.Size = new System.Drawing.Size(282, 20);
            this.textBox_TPConnectedUsername.TabIndex = 1;
            // 
            // labelTPSyncInterval
            // 
            this.labelTPSyncInterval.AutoSize = true;
            this.labelTPSyncInterval.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTPSyncInterval.Location = new System.Drawing.Point(3, 93);
            this.labelTPSyncInterval.Margin = new System.Windows.Forms.Padding(3);
            this.labelTPSyncInterval.Name = "labelTPSyncInterval";
            this.labelTPSyncInterval.Size = new System.Drawing.Size(282, 13);
            this.labelTPSyncInterval.TabIndex = 5;
            this.labelTPSyncInterval.Text = global::DradeVik.Resources.TextResources.GetText(6526, "Sync Intervall", new object[0]);
            // 
            // labelTPConnectedPassword
            // 
            this.labelTPConnectedPassword.AutoSize = true;
            this.labelTPConnectedPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelTPConnectedPassword.Location = new System.Drawing.Point(3, 48);
            this.labelTPConnectedPassword.Margin = new System.Windows.Forms.Padding(3);
            this.labelTPConnectedPassword.Name = "labelTPConnectedPassword";
            this.labelTPConnectedPassword.Size = new System.Drawing.Size(282, 13);
            this.labelTPConnectedPassword.TabIndex = 3;
            this.labelTPConnectedPassword.Text = global::DradeVik.Resources.TextResources.GetText(576, "Passwort", new object[0]);
            // 
            // maskedTextBoxTPConnectedPassword
            // 
            this.maskedTextBoxTPConnectedPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.maskedTextBoxTPConnectedPassword.Location = new System.Drawing.Point(3, 67);
            this.maskedTextBoxTPConnectedPassword.Name = "maskedTextBoxTPConnectedPassword";
            this.maskedTextBoxTPConnectedPassword.PasswordChar = '*';
            this.maskedTextBoxTPConnectedPassword.Size = new System.Drawing.Size(282, 20);
            this.maskedTextBoxTPConnectedPassword.TabIndex = 0;
            // 
            // checkBoxTachoPlusConnectedActivated
            // 
            this.checkBoxTachoPlusConnectedActivated.AutoSize = true;
            this.checkBoxTachoPlusConnectedActivated.Location = new System.Drawing.Point(3, 3);
            this.checkBoxTachoPlusConnectedActivated.Name = "checkBoxTachoPlusConnectedActivated";
            this.checkBoxTachoPlusConnectedActivated.Size = new System.Drawing.Size(211, 17);
            this.checkBoxTachoPlusConnectedActivated.TabIndex = 2;
            this.checkBoxTachoPlusConnectedActivated.Text = global::DradeVik.Resources.TextResources.GetText(6527, "TachoPlus Connected Dienste aktiviert", new object[0]);
            this.checkBoxTachoPlusConnectedActivated.UseVisualStyleBackColor = true;
            this.checkBoxTachoPlusConnectedActivated.CheckedChanged += new System.EventHandler(this.checkBoxTachoPlusConnectedActivated_CheckedChanged);
            // 
            // tableLayoutPanel_TPConnectedParams
            // 
            this.tableLayoutPanel_TPConnectedParams.AutoSize = true;
            this.tableLayoutPanel_TPConnectedParams.ColumnCount = 1;
            this.tableLayoutPanel_TPConnectedParams.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_TPConnectedParams.Controls.Add(this.checkBoxTachoPlusConnectedActivated, 0, 0);
            this.tableLayoutPanel_TPConnectedParams.Controls.Add(this.groupBox_tachoplusConnected, 0, 1);
            this.tableLayoutPanel_TPConnectedParams.Controls.Add(this.groupBox_proxy, 0, 2);
            this.tableLayoutPanel_TPConnectedParams.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel_TPConnectedParams.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel_TPConnectedParams.Name = "tableLayoutPanel_TPConnectedParams";
            this.tableLayoutPanel_TPConnectedParams.RowCount = 3;
            this.tableLayoutPanel_TPConnectedParams.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_TPConnectedParams.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_TPConnectedParams.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_TPConnectedParams.Size = new System.Drawing.Size(300, 343);
            this.tableLayoutPanel_TPConnectedParams.TabIndex = 3;
            // 
            // groupBox_proxy
            // 
            this.groupBox_proxy.AutoSize = true;
            this.groupBox_proxy.Controls.Add(this.tableLayoutPanel1);
            this.groupBox_proxy.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_proxy.Location = new System.Drawing.Point(3, 186);
            this.groupBox_proxy.Name = "groupBox_proxy";
            this.groupBox_proxy.Size = new System.Drawing.Size(294, 154);
            this.groupBox_proxy.TabIndex = 3;
            this.groupBox_proxy.TabStop = false;
            this.groupBox_proxy.Text = global::DradeVik.Resources.TextResources.GetText(8972, "TachoPlus Connected Proxy", new object[0]);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 75F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.label2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBox_TPConnectedProxyHost, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBox_TPConnectedProxyPort, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBox_TPConnectedProxyUsername, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBox_TPConnectedProxyPassword, 0, 5);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(288, 135);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(3, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(210, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = global::DradeVik.Resources.TextResources.GetText(562, "Host", new object[0]);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label2.Location = new System.Drawing.Point(219, 3);
            this.label2.Margin = new System.Windows.Forms.Padding(3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = global::DradeVik.Resources.TextResources.GetText(559, "Port", new object[0]);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Location = new System.Drawing.Point(3, 48);
            this.label3.Margin = new System.Windows.Forms.Padding(3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(210, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = global::DradeVik.Resources.TextResources.GetText(765, "Benutzername", new object[0]);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Location = new System.Drawing.Point(3, 93);
            this.label4.Margin = new System.Windows.Forms.Padding(3);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(210, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = global::DradeVik.Resources.TextResources.GetText(576, "Passwort", new object[0]);
            // 
            // textBox_TPConnectedProxyHost
            // 
            this.textBox_TPConnectedProxyHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_TPConnectedProxyHost.Location = new System.Drawing.Point(3, 22);
            this.textBox_TPConnectedProxyHost.Name = "textBox_TPConnectedProxyHost";
            this.textBox_TPConnectedProxyHost.Size = new System.Drawing.Size(210, 20);
            this.textBox_TPConnectedProxyHost.TabIndex = 4;
            // 
            // textBox_TPConnectedProxyPort
            // 
            this.textBox_TPConnectedProxyPort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_TPConnectedProxyPort.Location = new System.Drawing.Point(219, 22);
            this.textBox_TPConnectedProxyPort.Name = "textBox_TPConnectedProxyPort";
            this.textBox_TPConnectedProxyPort.Size = new System.Drawing.Size(66, 20);
            this.textBox_TPConnectedProxyPort.TabIndex = 5;
            // 
            // textBox_TPConnectedProxyUsername
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.textBox_TPConnectedProxyUsername, 2);
            this.textBox_TPConnectedProxyUsername.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_TPConnectedProxyUsername.Location = new System.Drawing.Point(3, 67);
            this.textBox_TPConnectedProxyUsername.Name = "textBox_TPConnectedProxyUsername";
            this.textBox_TPConnectedProxyUsername.Size = new System.Drawing.Size(282, 20);
            this.textBox_TPConnectedProxyUsername.TabIndex = 6;
            // 
            // textBox_TPConnectedProxyPassword
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.textBox_TPConnectedProxyPassword, 2);
            this.textBox_TPConnectedProxyPassword.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_TPConnectedProxyPassword.Location = new System.Drawing.Point(3, 112);
            this.textBox_TPConnectedProxyPassword.Name = "textBox_TPConnectedProxyPassword";
            this.textBox_TPConnectedProxyPassword.PasswordChar = '*';
            this.textBox_TPConnectedProxyPassword.Size = new System.Drawing.Size(282, 20);
            this.textBox_TPConnectedProxyPassword.TabIndex = 7;
            // 
            // TPConnectedParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel_TPConnectedParams);
            this.Name = "TPConnectedParams";
            this.Size = new System.Drawing.Size(300, 347);
            this.groupBox_tachoplusConnected.ResumeLayout(false);
            this.groupBox_tachoplusConnected.PerformLayout();
            this.tableLayoutPanel.ResumeLayout(false);
            this.tableLayoutPanel.PerformLayout();
            this.tableLayoutPanel_TPConnectedParams.ResumeLayout(false);
            this.tableLayoutPanel_TPConnectedParams.PerformLayout();
            this.groupBox_proxy.ResumeLayout(false);
            this.groupBox_proxy.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_tachoplusConnected;
        private System.Windows.Forms.TextBox textBox_TPConnectedSyncInterval;
        private System.Windows.Forms.Label labelTPSyncInterval;
        private System.Windows.Forms.Label labelTPConnectedPassword;
        private System.Windows.Forms.Label labelTPConnectedUsername;
        private System.Windows.Forms.TextBox textBox_TPConnectedUsername;
        private System.Windows.Forms.MaskedTextBox maskedTextBoxTPConnectedPassword;
        private System.Windows.Forms.CheckBox checkBoxTachoPlusConnectedActivated;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_TPConnectedParams;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private System.Windows.Forms.GroupBox groupBox_proxy;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_TPConnectedProxyHost;
        private System.Windows.Forms.TextBox textBox_TPConnectedProxyPort;
        private System.Windows.Forms.TextBox textBox_TPConnectedProxyUsername;
        private System.Windows.Forms.TextBox textBox_TPConnectedProxyPassword;
    }
}
