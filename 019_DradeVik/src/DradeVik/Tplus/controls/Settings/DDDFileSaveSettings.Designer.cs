namespace DradeVik.Tplus.controls.Settings
{
    partial class DDDFileSaveSettings
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DDDFileSaveSettings));
            this.tableLayoutPanel_DDDFileSaveOptions = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox_FileSaveOptions = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBox_IgnoreTrep2Errors = new System.Windows.Forms.CheckBox();
            this.checkBox_IgnoreSignatureErrorTrep4 = new System.Windows.Forms.CheckBox();
            this.checkBox_IgnoreOverlappedManualEntriesInRenewalCards = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.numericUpDown_NrAllowedErrorsTrep2 = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxNewTachographData = new System.Windows.Forms.GroupBox();
            this.checkBox_MoveVehiclesToGroupUsingCompanyInfo = new System.Windows.Forms.CheckBox();
            this.checkbox_CreateOldVehiclesAsInactive = new System.Windows.Forms.CheckBox();
            this.checkBox_selectDestinationGroupWhenReadingFiles = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel_DDDFileSaveOptions.SuspendLayout();
            this.groupBox_FileSaveOptions.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_NrAllowedErrorsTrep2)).BeginInit();
            this.groupBoxNewTachographData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel_DDDFileSaveOptions
            // 
            this.tableLayoutPanel_DDDFileSaveOptions.AutoSize = true;
            this.tableLayoutPanel_DDDFileSaveOptions.ColumnCount = 1;
            this.tableLayoutPanel_DDDFileSaveOptions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_DDDFileSaveOptions.Controls.Add(this.groupBox_FileSaveOptions, 0, 0);
            this.tableLayoutPanel_DDDFileSaveOptions.Controls.Add(this.groupBoxNewTachographData, 0, 1);
            this.tableLayoutPanel_DDDFileSaveOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_DDDFileSaveOptions.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel_DDDFileSaveOptions.Name = "tableLayoutPanel_DDDFileSaveOptions";
            this.tableLayoutPanel_DDDFileSaveOptions.RowCount = 2;
            this.tableLayoutPanel_DDDFileSaveOptions.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_DDDFileSaveOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_DDDFileSaveOptions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_DDDFileSaveOptions.Size = new System.Drawing.Size(352, 447);
            this.tableLayoutPanel_DDDFileSaveOptions.TabIndex = 0;
            // 
            // groupBox_FileSaveOptions
            // 
            this.groupBox_FileSaveOptions.AutoSize = true;
            this.groupBox_FileSaveOptions.Controls.Add(this.tableLayoutPanel1);
            this.groupBox_FileSaveOptions.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_FileSaveOptions.Location = new System.Drawing.Point(3, 3);
            this.groupBox_FileSaveOptions.Name = "groupBox_FileSaveOptions";
            this.groupBox_FileSaveOptions.Size = new System.Drawing.Size(346, 114);
            this.groupBox_FileSaveOptions.TabIndex = 1;
            this.groupBox_FileSaveOptions.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.checkBox_IgnoreTrep2Errors, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBox_IgnoreSignatureErrorTrep4, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.checkBox_IgnoreOverlappedManualEntriesInRenewalCards, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(340, 95);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // checkBox_IgnoreTrep2Errors
            // 
            this.checkBox_IgnoreTrep2Errors.AutoSize = true;
            this.checkBox_IgnoreTrep2Errors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_IgnoreTrep2Errors.Location = new System.Drawing.Point(3, 3);
            this.checkBox_IgnoreTrep2Errors.Name = "checkBox_IgnoreTrep2Errors";
            this.checkBox_IgnoreTrep2Errors.Size = new System.Drawing.Size(334, 17);
            this.checkBox_IgnoreTrep2Errors.TabIndex = 0;
            this.checkBox_IgnoreTrep2Errors.Tag = "Global";
            this.checkBox_IgnoreTrep2Errors.Text = "TREPx2 (Aktivitäten)";
            this.checkBox_IgnoreTrep2Errors.UseVisualStyleBackColor = true;
            this.checkBox_IgnoreTrep2Errors.CheckedChanged += new System.EventHandler(this.checkBox_IgnoreTrep2Errors_CheckedChanged);
            // 
            // checkBox_IgnoreSignatureErrorTrep4
            // 
            this.checkBox_IgnoreSignatureErrorTrep4.AutoSize = true;
            this.checkBox_IgnoreSignatureErrorTrep4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_IgnoreSignatureErrorTrep4.Location = new System.Drawing.Point(3, 52);
            this.checkBox_IgnoreSignatureErrorTrep4.Name = "checkBox_IgnoreSignatureErrorTrep4";
            this.checkBox_IgnoreSignatureErrorTrep4.Size = new System.Drawing.Size(334, 17);
            this.checkBox_IgnoreSignatureErrorTrep4.TabIndex = 1;
            this.checkBox_IgnoreSignatureErrorTrep4.Tag = "Global";
            this.checkBox_IgnoreSignatureErrorTrep4.Text = "TREPx4 (Geschwindigkeitsdaten) ignorieren bei einem Signaturfehler";
            this.checkBox_IgnoreSignatureErrorTrep4.UseVisualStyleBackColor = true;
            // 
            // checkBox_IgnoreOverlappedManualEntriesInRenewalCards
            // 
            this.checkBox_IgnoreOverlappedManualEntriesInRenewalCards.AutoSize = true;
            this.checkBox_IgnoreOverlappedManualEntriesInRenewalCards.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_IgnoreOverlappedManualEntriesInRenewalCards.Location = new System.Drawing.Point(3, 75);
            this.checkBox_IgnoreOverlappedManualEntriesInRenewalCards.Name = "checkBox_IgnoreOverlappedManualEntriesInRenewalCards";
            this.checkBox_IgnoreOverlappedManualEntriesInRenewalCards.Size = new System.Drawing.Size(334, 17);
            this.checkBox_IgnoreOverlappedManualEntriesInRenewalCards.TabIndex = 2;
            this.checkBox_IgnoreOverlappedManualEntriesInRenewalCards.Tag = "Global";
            this.checkBox_IgnoreOverlappedManualEntriesInRenewalCards.Text = "Doppelte Manuelle Tachographen-Nachträge ignorieren";
            this.checkBox_IgnoreOverlappedManualEntriesInRenewalCards.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.numericUpDown_NrAllowedErrorsTrep2, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.label1, 2, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 23);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(340, 26);
            this.tableLayoutPanel2.TabIndex = 3;
            // 
            // numericUpDown_NrAllowedErrorsTrep2
            // 
            this.numericUpDown_NrAllowedErrorsTrep2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDown_NrAllowedErrorsTrep2.Location = new System.Drawing.Point(23, 3);
            this.numericUpDown_NrAllowedErrorsTrep2.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDown_NrAllowedErrorsTrep2.Name = "numericUpDown_NrAllowedErrorsTrep2";
            this.numericUpDown_NrAllowedErrorsTrep2.Size = new System.Drawing.Size(60, 20);
            this.numericUpDown_NrAllowedErrorsTrep2.TabIndex = 0;
            this.numericUpDown_NrAllowedErrorsTrep2.Tag = "Global";
            this.numericUpDown_NrAllowedErrorsTrep2.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label1.Location = new System.Drawing.Point(89, 3);
            this.label1.Margin = new System.Windows.Forms.Padding(3);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(248, 20);
            this.label1.TabIndex = 1;
            this.label1.Text = "Anzahl Tage mit Signaturfehler ignorieren";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBoxNewTachographData
            // 
            this.groupBoxNewTachographData.Controls.Add(this.checkBox_selectDestinationGroupWhenReadingFiles);
            this.groupBoxNewTachographData.Controls.Add(this.checkBox_MoveVehiclesToGroupUsingCompanyInfo);
            this.groupBoxNewTachographData.Controls.Add(this.checkbox_CreateOldVehiclesAsInactive);
            this.groupBoxNewTachographData.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxNewTachographData.Location = new System.Drawing.Point(3, 123);
            this.groupBoxNewTachographData.Name = "groupBoxNewTachographData";
            this.groupBoxNewTachographData.Size = new System.Drawing.Size(346, 321);
            this.groupBoxNewTachographData.TabIndex = 2;
            this.groupBoxNewTachographData.TabStop = false;
            this.groupBoxNewTachographData.Text = "Einstellungen beim Einlesen von neuen Tachographdaten";
            // 
            // checkBox_MoveVehiclesToGroupUsingCompanyInfo
            // 
            this.checkBox_MoveVehiclesToGroupUsingCompanyInfo.Location = new System.Drawing.Point(3, 130);
            this.checkBox_MoveVehiclesToGroupUsingCompanyInfo.Name = "checkBox_MoveVehiclesToGroupUsingCompanyInfo";
            this.checkBox_MoveVehiclesToGroupUsingCompanyInfo.Size = new System.Drawing.Size(334, 53);
            this.checkBox_MoveVehiclesToGroupUsingCompanyInfo.TabIndex = 2;
            this.checkBox_MoveVehiclesToGroupUsingCompanyInfo.Text = "Automatisches Verschieben der Fahrzeuge in Gruppen basierend auf den zugehörigen Unternehmenskarten aktivieren.";
            this.checkBox_MoveVehiclesToGroupUsingCompanyInfo.UseVisualStyleBackColor = true;
            // 
            // checkbox_CreateOldVehiclesAsInactive
            // 
            this.checkbox_CreateOldVehiclesAsInactive.Location = new System.Drawing.Point(6, 42);
            this.checkbox_CreateOldVehiclesAsInactive.Name = "checkbox_CreateOldVehiclesAsInactive";
            this.checkbox_CreateOldVehiclesAsInactive.Size = new System.Drawing.Size(333, 82);
            this.checkbox_CreateOldVehiclesAsInactive.TabIndex = 1;
            this.checkbox_CreateOldVehiclesAsInactive.Text = resources.GetString("checkbox_CreateOldVehiclesAsInactive.Text");
            this.checkbox_CreateOldVehiclesAsInactive.UseVisualStyleBackColor = true;
            // 
            // checkBox_selectDestinationGroupWhenReadingFiles
            // 
            this.checkBox_selectDestinationGroupWhenReadingFiles.AutoSize = true;
            this.checkBox_selectDestinationGroupWhenReadingFiles.Location = new System.Drawing.Point(6, 19);
            this.checkBox_selectDestinationGroupWhenReadingFiles.Name = "checkBox_selectDestinationGroupWhenReadingFiles";
            this.checkBox_selectDestinationGroupWhenReadingFiles.Size = new System.Drawing.Size(235, 17);
            this.checkBox_selectDestinationGroupWhenReadingFiles.TabIndex = 3;
            this.checkBox_selectDestinationGroupWhenReadingFiles.Tag = "UserGlobal";
            this.checkBox_selectDestinationGroupWhenReadingFiles.Text = "Gruppenauswahl beim Einlesen von Dateien";
            this.checkBox_selectDestinationGroupWhenReadingFiles.UseVisualStyleBackColor = true;
            // 
            // DDDFileSaveSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel_DDDFileSaveOptions);
            this.MinimumSize = new System.Drawing.Size(365, 0);
            this.Name = "DDDFileSaveSettings";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.Size = new System.Drawing.Size(365, 453);
            this.tableLayoutPanel_DDDFileSaveOptions.ResumeLayout(false);
            this.tableLayoutPanel_DDDFileSaveOptions.PerformLayout();
            this.groupBox_FileSaveOptions.ResumeLayout(false);
            this.groupBox_FileSaveOptions.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown_NrAllowedErrorsTrep2)).EndInit();
            this.groupBoxNewTachographData.ResumeLayout(false);
            this.groupBoxNewTachographData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_DDDFileSaveOptions;
        private System.Windows.Forms.GroupBox groupBox_FileSaveOptions;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox checkBox_IgnoreTrep2Errors;
        private System.Windows.Forms.CheckBox checkBox_IgnoreSignatureErrorTrep4;
        private System.Windows.Forms.CheckBox checkBox_IgnoreOverlappedManualEntriesInRenewalCards;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.NumericUpDown numericUpDown_NrAllowedErrorsTrep2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBoxNewTachographData;
        private System.Windows.Forms.CheckBox checkbox_CreateOldVehiclesAsInactive;
        private System.Windows.Forms.CheckBox checkBox_MoveVehiclesToGroupUsingCompanyInfo;
        private System.Windows.Forms.CheckBox checkBox_selectDestinationGroupWhenReadingFiles;
    }
}
