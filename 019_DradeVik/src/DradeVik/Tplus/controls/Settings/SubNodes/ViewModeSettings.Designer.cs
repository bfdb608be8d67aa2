using DradeVik.Resources;

namespace DradeVik.Tplus.controls.Settings.SubNodes
{
    partial class ViewModeSettings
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
            this.groupBox_viewModeSettings = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel_viewModeSettings = new System.Windows.Forms.TableLayoutPanel();
            this.label_title = new System.Windows.Forms.Label();
            this.textBox_title = new System.Windows.Forms.TextBox();
            this.checkBox_showCaseId = new System.Windows.Forms.CheckBox();
            this.checkBox_showTitle = new System.Windows.Forms.CheckBox();
            this.checkBox_showNameAndCardId = new System.Windows.Forms.CheckBox();
            this.checkBox_showVehicleCollection = new System.Windows.Forms.CheckBox();
            this.checkBox_showVehicleDetail = new System.Windows.Forms.CheckBox();
            this.checkBox_showWRbyWeeks = new System.Windows.Forms.CheckBox();
            this.checkBox_showVUSpeed = new System.Windows.Forms.CheckBox();
            this.checkBox_ShifttimeWork = new System.Windows.Forms.CheckBox();
            this.checkBox_show_wagefloor = new System.Windows.Forms.CheckBox();
            this.groupBox_viewModeSettings.SuspendLayout();
            this.tableLayoutPanel_viewModeSettings.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_viewModeSettings
            // 
            this.groupBox_viewModeSettings.AutoSize = true;
            this.groupBox_viewModeSettings.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.groupBox_viewModeSettings.Controls.Add(this.tableLayoutPanel_viewModeSettings);
            this.groupBox_viewModeSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_viewModeSettings.Location = new System.Drawing.Point(3, 3);
            this.groupBox_viewModeSettings.Name = "groupBox_viewModeSettings";
            this.groupBox_viewModeSettings.Size = new System.Drawing.Size(352, 271);
            this.groupBox_viewModeSettings.TabIndex = 0;
            this.groupBox_viewModeSettings.TabStop = false;
            // 
            // tableLayoutPanel_viewModeSettings
            // 
            this.tableLayoutPanel_viewModeSettings.AutoSize = true;
            this.tableLayoutPanel_viewModeSettings.ColumnCount = 1;
            this.tableLayoutPanel_viewModeSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel_viewModeSettings.Controls.Add(this.label_title, 0, 0);
            this.tableLayoutPanel_viewModeSettings.Controls.Add(this.textBox_title, 0, 1);
            this.tableLayoutPanel_viewModeSettings.Controls.Add(this.checkBox_showCaseId, 0, 3);
            this.tableLayoutPanel_viewModeSettings.Controls.Add(this.checkBox_showTitle, 0, 2);
            this.tableLayoutPanel_viewModeSettings.Controls.Add(this.checkBox_showNameAndCardId, 0, 4);
            this.tableLayoutPanel_viewModeSettings.Controls.Add(this.checkBox_showVehicleCollection, 0, 5);
            this.tableLayoutPanel_viewModeSettings.Controls.Add(this.checkBox_showVehicleDetail, 0, 6);
            this.tableLayoutPanel_viewModeSettings.Controls.Add(this.checkBox_showWRbyWeeks, 0, 7);
            this.tableLayoutPanel_viewModeSettings.Controls.Add(this.checkBox_showVUSpeed, 0, 8);
            this.tableLayoutPanel_viewModeSettings.Controls.Add(this.checkBox_ShifttimeWork, 0, 10);
            this.tableLayoutPanel_viewModeSettings.Controls.Add(this.checkBox_show_wagefloor, 0, 11);
            this.tableLayoutPanel_viewModeSettings.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel_viewModeSettings.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel_viewModeSettings.Name = "tableLayoutPanel_viewModeSettings";
            this.tableLayoutPanel_viewModeSettings.RowCount = 12;
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_viewModeSettings.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel_viewModeSettings.Size = new System.Drawing.Size(346, 252);
            this.tableLayoutPanel_viewModeSettings.TabIndex = 0;
            // 
            // label_title
            // 
            this.label_title.AutoSize = true;
            this.label_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_title.Location = new System.Drawing.Point(3, 3);
            this.label_title.Margin = new System.Windows.Forms.Padding(3);
            this.label_title.Name = "label_title";
            this.label_title.Size = new System.Drawing.Size(340, 13);
            this.label_title.TabIndex = 0;
            this.label_title.Text = TextResources.GetText(235, "Titel");
            this.label_title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_title
            // 
            this.textBox_title.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_title.Enabled = false;
            this.textBox_title.Location = new System.Drawing.Point(3, 22);
            this.textBox_title.Name = "textBox_title";
            this.textBox_title.Size = new System.Drawing.Size(340, 20);
            this.textBox_title.TabIndex = 1;
            this.textBox_title.WordWrap = false;
            // 
            // checkBox_showCaseId
            // 
            this.checkBox_showCaseId.AutoSize = true;
            this.checkBox_showCaseId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showCaseId.Location = new System.Drawing.Point(3, 71);
            this.checkBox_showCaseId.Name = "checkBox_showCaseId";
            this.checkBox_showCaseId.Size = new System.Drawing.Size(340, 17);
            this.checkBox_showCaseId.TabIndex = 2;
            this.checkBox_showCaseId.Text = TextResources.GetText(608, "Fallnummer anzeigen");
            this.checkBox_showCaseId.UseVisualStyleBackColor = true;
            // 
            // checkBox_showTitle
            // 
            this.checkBox_showTitle.AutoSize = true;
            this.checkBox_showTitle.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showTitle.Location = new System.Drawing.Point(3, 48);
            this.checkBox_showTitle.Name = "checkBox_showTitle";
            this.checkBox_showTitle.Size = new System.Drawing.Size(340, 17);
            this.checkBox_showTitle.TabIndex = 3;
            this.checkBox_showTitle.Text = TextResources.GetText(609, "Titel anzeigen");
            this.checkBox_showTitle.UseVisualStyleBackColor = true;
            // 
            // checkBox_showNameAndCardId
            // 
            this.checkBox_showNameAndCardId.AutoSize = true;
            this.checkBox_showNameAndCardId.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showNameAndCardId.Location = new System.Drawing.Point(3, 94);
            this.checkBox_showNameAndCardId.Name = "checkBox_showNameAndCardId";
            this.checkBox_showNameAndCardId.Size = new System.Drawing.Size(340, 17);
            this.checkBox_showNameAndCardId.TabIndex = 4;
            this.checkBox_showNameAndCardId.Text = TextResources.GetText(655, "Name und Karten-ID anzeigen");
            this.checkBox_showNameAndCardId.UseVisualStyleBackColor = true;
            // 
            // checkBox_showVehicleCollection
            // 
            this.checkBox_showVehicleCollection.AutoSize = true;
            this.checkBox_showVehicleCollection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showVehicleCollection.Location = new System.Drawing.Point(3, 117);
            this.checkBox_showVehicleCollection.Name = "checkBox_showVehicleCollection";
            this.checkBox_showVehicleCollection.Size = new System.Drawing.Size(340, 17);
            this.checkBox_showVehicleCollection.TabIndex = 5;
            this.checkBox_showVehicleCollection.Text = TextResources.GetText(606, "Fahrzeugzusammenstellung anzeigen");
            this.checkBox_showVehicleCollection.UseVisualStyleBackColor = true;
            // 
            // checkBox_showVehicleDetail
            // 
            this.checkBox_showVehicleDetail.AutoSize = true;
            this.checkBox_showVehicleDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showVehicleDetail.Location = new System.Drawing.Point(3, 140);
            this.checkBox_showVehicleDetail.Name = "checkBox_showVehicleDetail";
            this.checkBox_showVehicleDetail.Size = new System.Drawing.Size(340, 17);
            this.checkBox_showVehicleDetail.TabIndex = 6;
            this.checkBox_showVehicleDetail.Text = TextResources.GetText(950, "Fahrzeugdetails anzeigen");
            this.checkBox_showVehicleDetail.UseVisualStyleBackColor = true;
            // 
            // checkBox_showWRbyWeeks
            // 
            this.checkBox_showWRbyWeeks.AutoSize = true;
            this.checkBox_showWRbyWeeks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showWRbyWeeks.Location = new System.Drawing.Point(3, 163);
            this.checkBox_showWRbyWeeks.Name = "checkBox_showWRbyWeeks";
            this.checkBox_showWRbyWeeks.Size = new System.Drawing.Size(340, 17);
            this.checkBox_showWRbyWeeks.TabIndex = 7;
            this.checkBox_showWRbyWeeks.Text = TextResources.GetText(8238, "Wochenruhezeiten nach Kalenderwochen anzeigen");
            this.checkBox_showWRbyWeeks.UseVisualStyleBackColor = true;
            // 
            // checkBox_showVUSpeed
            // 
            this.checkBox_showVUSpeed.AutoSize = true;
            this.checkBox_showVUSpeed.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showVUSpeed.Location = new System.Drawing.Point(3, 186);
            this.checkBox_showVUSpeed.Name = "checkBox_showVUSpeed";
            this.checkBox_showVUSpeed.Size = new System.Drawing.Size(340, 17);
            this.checkBox_showVUSpeed.TabIndex = 8;
            this.checkBox_showVUSpeed.Text = TextResources.GetText(605, "Geschwindigkeitsprofil FE anzeigen");
            this.checkBox_showVUSpeed.UseVisualStyleBackColor = true;
            // 
            // checkBox_ShifttimeWork
            // 
            this.checkBox_ShifttimeWork.AutoSize = true;
            this.checkBox_ShifttimeWork.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_ShifttimeWork.Location = new System.Drawing.Point(3, 209);
            this.checkBox_ShifttimeWork.Name = "checkBox_ShifttimeWork";
            this.checkBox_ShifttimeWork.Size = new System.Drawing.Size(340, 17);
            this.checkBox_ShifttimeWork.TabIndex = 9;
            this.checkBox_ShifttimeWork.Text = TextResources.GetText(5668, "Arbeitszeiten Schicht anzeigen");
            this.checkBox_ShifttimeWork.UseVisualStyleBackColor = true;
            // 
            // checkBox_show_wagefloor
            // 
            this.checkBox_show_wagefloor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_show_wagefloor.Location = new System.Drawing.Point(3, 232);
            this.checkBox_show_wagefloor.Name = "checkBox_show_wagefloor";
            this.checkBox_show_wagefloor.Size = new System.Drawing.Size(340, 17);
            this.checkBox_show_wagefloor.TabIndex = 10;
            this.checkBox_show_wagefloor.Text = TextResources.GetText(6348, "Mindestlohn anzeigen");
            this.checkBox_show_wagefloor.UseVisualStyleBackColor = true;
            // 
            // ViewModeSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.Controls.Add(this.groupBox_viewModeSettings);
            this.MinimumSize = new System.Drawing.Size(365, 0);
            this.Name = "ViewModeSettings";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.Size = new System.Drawing.Size(365, 277);
            this.Load += new System.EventHandler(this.ViewModeSettings_Load);
            this.groupBox_viewModeSettings.ResumeLayout(false);
            this.groupBox_viewModeSettings.PerformLayout();
            this.tableLayoutPanel_viewModeSettings.ResumeLayout(false);
            this.tableLayoutPanel_viewModeSettings.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_viewModeSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_viewModeSettings;
        private System.Windows.Forms.Label label_title;
        private System.Windows.Forms.TextBox textBox_title;
        private System.Windows.Forms.CheckBox checkBox_showCaseId;
        private System.Windows.Forms.CheckBox checkBox_showTitle;
        private System.Windows.Forms.CheckBox checkBox_showNameAndCardId;
        private System.Windows.Forms.CheckBox checkBox_showVehicleCollection;
        private System.Windows.Forms.CheckBox checkBox_showVehicleDetail;
        private System.Windows.Forms.CheckBox checkBox_showWRbyWeeks;
        private System.Windows.Forms.CheckBox checkBox_showVUSpeed;
        private System.Windows.Forms.CheckBox checkBox_ShifttimeWork;
        private System.Windows.Forms.CheckBox checkBox_show_wagefloor;
    }
}
