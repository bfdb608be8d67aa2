using DradeVik.Resources;
using DradeVik.Windows.Forms.Controls;
using System;
using System.Windows.Forms;

namespace TachoPlus.SchedulerLib.DriverControls
{
    partial class DriverProfessionalDriverQualificationsControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.panelContents = new System.Windows.Forms.Panel();
            this.tableLayoutPanelContents = new System.Windows.Forms.TableLayoutPanel();
            this.olvDriverQualificationsList = new DradeVik.Windows.Forms.Controls.ObjectListView();
            this.lblBkrfq = new System.Windows.Forms.Label();
            this.tableLayoutPanelTop = new System.Windows.Forms.TableLayoutPanel();
            this.textBoxModulesDoneSinceLastQualification = new System.Windows.Forms.TextBox();
            this.dateTimePickerRegistrationAppointment = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerNextQualification = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerLastQualification = new System.Windows.Forms.DateTimePicker();
            this.label6 = new System.Windows.Forms.Label();
            this.lblCardExpiration = new System.Windows.Forms.Label();
            this.lblModuleList = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePickerBaseQualification = new System.Windows.Forms.DateTimePicker();
            this.numericUpDownRequiredModulesNumberForQualification = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownHowManyMonthsBeforeRegistration = new System.Windows.Forms.NumericUpDown();
            this.dateTimePickerCardExpiration = new System.Windows.Forms.DateTimePicker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonEditQualifications = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.buttonEditSettings = new System.Windows.Forms.Button();
            this.panelContents.SuspendLayout();
            this.tableLayoutPanelContents.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvDriverQualificationsList)).BeginInit();
            this.tableLayoutPanelTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRequiredModulesNumberForQualification)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHowManyMonthsBeforeRegistration)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelContents
            // 
            this.panelContents.Controls.Add(this.tableLayoutPanelContents);
            this.panelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelContents.Location = new System.Drawing.Point(0, 0);
            this.panelContents.Name = "panelContents";
            this.panelContents.Size = new System.Drawing.Size(528, 443);
            this.panelContents.TabIndex = 55;
            // 
            // tableLayoutPanelContents
            // 
            this.tableLayoutPanelContents.ColumnCount = 1;
            this.tableLayoutPanelContents.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanelContents.Controls.Add(this.olvDriverQualificationsList, 0, 2);
            this.tableLayoutPanelContents.Controls.Add(this.lblBkrfq, 0, 0);
            this.tableLayoutPanelContents.Controls.Add(this.tableLayoutPanelTop, 0, 1);
            this.tableLayoutPanelContents.Controls.Add(this.panel1, 0, 3);
            this.tableLayoutPanelContents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelContents.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanelContents.Name = "tableLayoutPanelContents";
            this.tableLayoutPanelContents.RowCount = 4;
            this.tableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 44.44F));
            this.tableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 44.44F));
            this.tableLayoutPanelContents.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.12F));
            this.tableLayoutPanelContents.Size = new System.Drawing.Size(528, 443);
            this.tableLayoutPanelContents.TabIndex = 71;
            // 
            // olvDriverQualificationsList
            // 
            this.olvDriverQualificationsList.CellEditUseWholeCell = false;
            this.olvDriverQualificationsList.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvDriverQualificationsList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvDriverQualificationsList.FullRowSelect = true;
            this.olvDriverQualificationsList.GridLines = true;
            this.olvDriverQualificationsList.HideSelection = false;
            this.olvDriverQualificationsList.Location = new System.Drawing.Point(3, 207);
            this.olvDriverQualificationsList.Name = "olvDriverQualificationsList";
            this.olvDriverQualificationsList.OpenFilterOnFilterImageClick = false;
            this.olvDriverQualificationsList.ShowGroups = false;
            this.olvDriverQualificationsList.Size = new System.Drawing.Size(522, 185);
            this.olvDriverQualificationsList.TabIndex = 48;
            this.olvDriverQualificationsList.UseCellFormatEvents = true;
            this.olvDriverQualificationsList.UseCompatibleStateImageBehavior = false;
            this.olvDriverQualificationsList.View = System.Windows.Forms.View.Details;
            this.olvDriverQualificationsList.CellEditFinished += new DradeVik.Windows.Forms.Controls.CellEditEventHandler(this.olvDriverQualificationsList_CellEditFinished);
            this.olvDriverQualificationsList.CellEditStarting += new DradeVik.Windows.Forms.Controls.CellEditEventHandler(this.HandleCellEditStarting);
            // 
            // lblBkrfq
            // 
            this.lblBkrfq.AutoSize = true;
            this.lblBkrfq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBkrfq.Location = new System.Drawing.Point(3, 0);
            this.lblBkrfq.Name = "lblBkrfq";
            this.lblBkrfq.Size = new System.Drawing.Size(213, 13);
            this.lblBkrfq.TabIndex = 61;
            this.lblBkrfq.Text = TextResources.GetText(8957, "BKrFQ - Berufkraftfahrerqualifizierung", Array.Empty<object>());
            this.lblBkrfq.Visible = false;
            // 
            // tableLayoutPanelTop
            // 
            this.tableLayoutPanelTop.AutoScroll = true;
            this.tableLayoutPanelTop.AutoScrollMargin = new System.Drawing.Size(0, 15);
            this.tableLayoutPanelTop.ColumnCount = 2;
            this.tableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanelTop.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanelTop.Controls.Add(this.textBoxModulesDoneSinceLastQualification, 1, 7);
            this.tableLayoutPanelTop.Controls.Add(this.dateTimePickerRegistrationAppointment, 1, 5);
            this.tableLayoutPanelTop.Controls.Add(this.dateTimePickerNextQualification, 1, 2);
            this.tableLayoutPanelTop.Controls.Add(this.dateTimePickerLastQualification, 1, 1);
            this.tableLayoutPanelTop.Controls.Add(this.label6, 0, 0);
            this.tableLayoutPanelTop.Controls.Add(this.lblCardExpiration, 0, 6);
            this.tableLayoutPanelTop.Controls.Add(this.lblModuleList, 0, 7);
            this.tableLayoutPanelTop.Controls.Add(this.label4, 0, 4);
            this.tableLayoutPanelTop.Controls.Add(this.label3, 0, 5);
            this.tableLayoutPanelTop.Controls.Add(this.label5, 0, 1);
            this.tableLayoutPanelTop.Controls.Add(this.label1, 0, 2);
            this.tableLayoutPanelTop.Controls.Add(this.label2, 0, 3);
            this.tableLayoutPanelTop.Controls.Add(this.dateTimePickerBaseQualification, 1, 0);
            this.tableLayoutPanelTop.Controls.Add(this.numericUpDownRequiredModulesNumberForQualification, 1, 3);
            this.tableLayoutPanelTop.Controls.Add(this.numericUpDownHowManyMonthsBeforeRegistration, 1, 4);
            this.tableLayoutPanelTop.Controls.Add(this.dateTimePickerCardExpiration, 1, 6);
            this.tableLayoutPanelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelTop.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanelTop.Name = "tableLayoutPanelTop";
            this.tableLayoutPanelTop.RowCount = 7;
            this.tableLayoutPanelTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelTop.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanelTop.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanelTop.Size = new System.Drawing.Size(522, 185);
            this.tableLayoutPanelTop.TabIndex = 69;
            // 
            // textBoxModulesDoneSinceLastQualification
            // 
            this.textBoxModulesDoneSinceLastQualification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxModulesDoneSinceLastQualification.Location = new System.Drawing.Point(368, 185);
            this.textBoxModulesDoneSinceLastQualification.Name = "textBoxModulesDoneSinceLastQualification";
            this.textBoxModulesDoneSinceLastQualification.ReadOnly = true;
            this.textBoxModulesDoneSinceLastQualification.Size = new System.Drawing.Size(151, 20);
            this.textBoxModulesDoneSinceLastQualification.TabIndex = 75;
            // 
            // dateTimePickerRegistrationAppointment
            // 
            this.dateTimePickerRegistrationAppointment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePickerRegistrationAppointment.Enabled = false;
            this.dateTimePickerRegistrationAppointment.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerRegistrationAppointment.Location = new System.Drawing.Point(368, 133);
            this.dateTimePickerRegistrationAppointment.Name = "dateTimePickerRegistrationAppointment";
            this.dateTimePickerRegistrationAppointment.Size = new System.Drawing.Size(151, 20);
            this.dateTimePickerRegistrationAppointment.TabIndex = 74;
            // 
            // dateTimePickerNextQualification
            // 
            this.dateTimePickerNextQualification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePickerNextQualification.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerNextQualification.Location = new System.Drawing.Point(368, 55);
            this.dateTimePickerNextQualification.Name = "dateTimePickerNextQualification";
            this.dateTimePickerNextQualification.ShowCheckBox = true;
            this.dateTimePickerNextQualification.Size = new System.Drawing.Size(151, 20);
            this.dateTimePickerNextQualification.TabIndex = 71;
            // 
            // dateTimePickerLastQualification
            // 
            this.dateTimePickerLastQualification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePickerLastQualification.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerLastQualification.Location = new System.Drawing.Point(368, 29);
            this.dateTimePickerLastQualification.Name = "dateTimePickerLastQualification";
            this.dateTimePickerLastQualification.ShowCheckBox = true;
            this.dateTimePickerLastQualification.Size = new System.Drawing.Size(151, 20);
            this.dateTimePickerLastQualification.TabIndex = 70;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(3, 0);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(97, 13);
            this.label6.TabIndex = 68;
            this.label6.Text = TextResources.GetText(7668, "Grund Qualifikation", Array.Empty<object>());
            // 
            // lblCardExpiration
            // 
            this.lblCardExpiration.AutoSize = true;
            this.lblCardExpiration.Location = new System.Drawing.Point(3, 156);
            this.lblCardExpiration.Name = "lblCardExpiration";
            this.lblCardExpiration.Size = new System.Drawing.Size(0, 13);
            this.lblCardExpiration.TabIndex = 76;
            // 
            // lblModuleList
            // 
            this.lblModuleList.AutoSize = true;
            this.lblModuleList.Location = new System.Drawing.Point(3, 182);
            this.lblModuleList.Name = "lblModuleList";
            this.lblModuleList.Size = new System.Drawing.Size(97, 13);
            this.lblModuleList.TabIndex = 65;
            this.lblModuleList.Text = TextResources.GetText(7669, "Absolvierte Module", Array.Empty<object>());
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(3, 104);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(151, 13);
            this.label4.TabIndex = 66;
            this.label4.Text = TextResources.GetText(7670, "Vorlaufzeit pro Modul (Monate)", Array.Empty<object>());
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(3, 130);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(76, 13);
            this.label3.TabIndex = 64;
            this.label3.Text = TextResources.GetText(7516, "Anmeldetermin", Array.Empty<object>());
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 26);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(97, 13);
            this.label5.TabIndex = 67;
            this.label5.Text = TextResources.GetText(7671, "Letzte Qualifikation", Array.Empty<object>());
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(108, 13);
            this.label1.TabIndex = 62;
            this.label1.Text = TextResources.GetText(7672, "Nächste Qualifikation", Array.Empty<object>());
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 78);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(133, 13);
            this.label2.TabIndex = 63;
            this.label2.Text = TextResources.GetText(7673, "Ausbildungsmodule Anzahl", Array.Empty<object>());
            // 
            // dateTimePickerBaseQualification
            // 
            this.dateTimePickerBaseQualification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePickerBaseQualification.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerBaseQualification.Location = new System.Drawing.Point(368, 3);
            this.dateTimePickerBaseQualification.Name = "dateTimePickerBaseQualification";
            this.dateTimePickerBaseQualification.ShowCheckBox = true;
            this.dateTimePickerBaseQualification.Size = new System.Drawing.Size(151, 20);
            this.dateTimePickerBaseQualification.TabIndex = 69;
            // 
            // numericUpDownRequiredModulesNumberForQualification
            // 
            this.numericUpDownRequiredModulesNumberForQualification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDownRequiredModulesNumberForQualification.Location = new System.Drawing.Point(368, 81);
            this.numericUpDownRequiredModulesNumberForQualification.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.numericUpDownRequiredModulesNumberForQualification.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.numericUpDownRequiredModulesNumberForQualification.Name = "numericUpDownRequiredModulesNumberForQualification";
            this.numericUpDownRequiredModulesNumberForQualification.Size = new System.Drawing.Size(151, 20);
            this.numericUpDownRequiredModulesNumberForQualification.TabIndex = 76;
            this.numericUpDownRequiredModulesNumberForQualification.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // numericUpDownHowManyMonthsBeforeRegistration
            // 
            this.numericUpDownHowManyMonthsBeforeRegistration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.numericUpDownHowManyMonthsBeforeRegistration.Location = new System.Drawing.Point(368, 107);
            this.numericUpDownHowManyMonthsBeforeRegistration.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.numericUpDownHowManyMonthsBeforeRegistration.Name = "numericUpDownHowManyMonthsBeforeRegistration";
            this.numericUpDownHowManyMonthsBeforeRegistration.Size = new System.Drawing.Size(151, 20);
            this.numericUpDownHowManyMonthsBeforeRegistration.TabIndex = 77;
            this.numericUpDownHowManyMonthsBeforeRegistration.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // dateTimePickerCardExpiration
            // 
            this.dateTimePickerCardExpiration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateTimePickerCardExpiration.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerCardExpiration.Location = new System.Drawing.Point(368, 159);
            this.dateTimePickerCardExpiration.Name = "dateTimePickerCardExpiration";
            this.dateTimePickerCardExpiration.ShowCheckBox = true;
            this.dateTimePickerCardExpiration.Size = new System.Drawing.Size(151, 20);
            this.dateTimePickerCardExpiration.TabIndex = 78;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonEditQualifications);
            this.panel1.Controls.Add(this.btnDelete);
            this.panel1.Controls.Add(this.btnAdd);
            this.panel1.Controls.Add(this.buttonEditSettings);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 398);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(522, 42);
            this.panel1.TabIndex = 70;
            // 
            // buttonEditQualifications
            // 
            this.buttonEditQualifications.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditQualifications.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.buttonEditQualifications.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonEditQualifications.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonEditQualifications.Location = new System.Drawing.Point(385, 3);
            this.buttonEditQualifications.Name = "buttonEditQualifications";
            this.buttonEditQualifications.Size = new System.Drawing.Size(134, 28);
            this.buttonEditQualifications.TabIndex = 58;
            this.buttonEditQualifications.Text = TextResources.GetText(7675, "Module ändern", Array.Empty<object>());
            this.buttonEditQualifications.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonEditQualifications.UseVisualStyleBackColor = true;
            this.buttonEditQualifications.Click += new System.EventHandler(this.buttonEditQualifications_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnDelete.Location = new System.Drawing.Point(133, 0);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(110, 28);
            this.btnDelete.TabIndex = 60;
            this.btnDelete.Text = TextResources.GetText(2066, "Entfernen", Array.Empty<object>());
            this.btnDelete.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAdd.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnAdd.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAdd.Location = new System.Drawing.Point(6, 0);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(110, 28);
            this.btnAdd.TabIndex = 59;
            this.btnAdd.Text = TextResources.GetText(1535, "Hinzufügen", Array.Empty<object>());
            this.btnAdd.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // buttonEditSettings
            // 
            this.buttonEditSettings.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditSettings.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.buttonEditSettings.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.buttonEditSettings.Location = new System.Drawing.Point(339, 2);
            this.buttonEditSettings.Name = "buttonEditSettings";
            this.buttonEditSettings.Size = new System.Drawing.Size(40, 40);
            this.buttonEditSettings.TabIndex = 70;
            this.buttonEditSettings.UseVisualStyleBackColor = true;
            this.buttonEditSettings.Click += new System.EventHandler(this.buttonEditSettings_Click);
            // 
            // DriverProfessionalDriverQualificationsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelContents);
            this.Name = "DriverProfessionalDriverQualificationsControl";
            this.Size = new System.Drawing.Size(528, 443);
            this.panelContents.ResumeLayout(false);
            this.tableLayoutPanelContents.ResumeLayout(false);
            this.tableLayoutPanelContents.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvDriverQualificationsList)).EndInit();
            this.tableLayoutPanelTop.ResumeLayout(false);
            this.tableLayoutPanelTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRequiredModulesNumberForQualification)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHowManyMonthsBeforeRegistration)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Panel panelContents;
        private System.Windows.Forms.Button buttonEditQualifications;
        private DradeVik.Windows.Forms.Controls.ObjectListView olvDriverQualificationsList;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnDelete;
        private System.Windows.Forms.Label lblBkrfq;
        private System.Windows.Forms.Label lblModuleList;
        private System.Windows.Forms.Label lblCardExpiration;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelTop;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.DateTimePicker dateTimePickerNextQualification;
        private System.Windows.Forms.DateTimePicker dateTimePickerLastQualification;
        private System.Windows.Forms.DateTimePicker dateTimePickerBaseQualification;
        private System.Windows.Forms.DateTimePicker dateTimePickerCardExpiration;
        private System.Windows.Forms.TextBox textBoxModulesDoneSinceLastQualification;
        private System.Windows.Forms.DateTimePicker dateTimePickerRegistrationAppointment;
        private System.Windows.Forms.Button buttonEditSettings;
        private System.Windows.Forms.NumericUpDown numericUpDownRequiredModulesNumberForQualification;
        private System.Windows.Forms.NumericUpDown numericUpDownHowManyMonthsBeforeRegistration;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelContents;
        private System.Windows.Forms.Panel panel1;
    }
}
