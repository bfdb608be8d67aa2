namespace TachoPlus.SharedControls
{
    partial class FormEditDriverWithErrorsFilter
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
          System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormEditDriverWithErrorsFilter));
          this.tableLayoutPanel_main = new System.Windows.Forms.TableLayoutPanel();
          this.checkBox_timaErrors = new System.Windows.Forms.CheckBox();
          this.label1 = new System.Windows.Forms.Label();
          this.watermarkTextbox_standByMinutes = new DradeVik.Windows.Forms.Controls.WatermarkTextbox();
          this.watermarkTextbox_workTimeMinutes = new DradeVik.Windows.Forms.Controls.WatermarkTextbox();
          this.checkBox_driveTime = new System.Windows.Forms.CheckBox();
          this.checkBox_workTime = new System.Windows.Forms.CheckBox();
          this.checkBox_standBy = new System.Windows.Forms.CheckBox();
          this.watermarkTextbox_driveTimeMinutes = new DradeVik.Windows.Forms.Controls.WatermarkTextbox();
          this.checkBox_noAbsences = new System.Windows.Forms.CheckBox();
          this.checkBox_noSupplements = new System.Windows.Forms.CheckBox();
          this.tableLayoutPanel_weekdays = new System.Windows.Forms.TableLayoutPanel();
          this.checkBox_sunday = new System.Windows.Forms.CheckBox();
          this.checkBox_saturday = new System.Windows.Forms.CheckBox();
          this.checkBox_friday = new System.Windows.Forms.CheckBox();
          this.checkBox_thursday = new System.Windows.Forms.CheckBox();
          this.checkBox_wednesday = new System.Windows.Forms.CheckBox();
          this.checkBox_tuesday = new System.Windows.Forms.CheckBox();
          this.checkBox_monday = new System.Windows.Forms.CheckBox();
          this.tableLayoutPanel_okcancel = new System.Windows.Forms.TableLayoutPanel();
          this.button_ok = new System.Windows.Forms.Button();
          this.button_cancel = new System.Windows.Forms.Button();
          this.label_or = new System.Windows.Forms.Label();
          this.tableLayoutPanel_main.SuspendLayout();
          this.tableLayoutPanel_weekdays.SuspendLayout();
          this.tableLayoutPanel_okcancel.SuspendLayout();
          this.SuspendLayout();
          // 
          // tableLayoutPanel_main
          // 
          this.tableLayoutPanel_main.AutoSize = true;
          this.tableLayoutPanel_main.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.tableLayoutPanel_main.ColumnCount = 2;
          this.tableLayoutPanel_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
          this.tableLayoutPanel_main.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
          this.tableLayoutPanel_main.Controls.Add(this.checkBox_timaErrors, 0, 6);
          this.tableLayoutPanel_main.Controls.Add(this.label1, 0, 7);
          this.tableLayoutPanel_main.Controls.Add(this.watermarkTextbox_standByMinutes, 1, 2);
          this.tableLayoutPanel_main.Controls.Add(this.watermarkTextbox_workTimeMinutes, 1, 1);
          this.tableLayoutPanel_main.Controls.Add(this.checkBox_driveTime, 0, 0);
          this.tableLayoutPanel_main.Controls.Add(this.checkBox_workTime, 0, 1);
          this.tableLayoutPanel_main.Controls.Add(this.checkBox_standBy, 0, 2);
          this.tableLayoutPanel_main.Controls.Add(this.watermarkTextbox_driveTimeMinutes, 1, 0);
          this.tableLayoutPanel_main.Controls.Add(this.checkBox_noAbsences, 0, 3);
          this.tableLayoutPanel_main.Controls.Add(this.checkBox_noSupplements, 0, 4);
          this.tableLayoutPanel_main.Controls.Add(this.tableLayoutPanel_weekdays, 0, 8);
          this.tableLayoutPanel_main.Controls.Add(this.tableLayoutPanel_okcancel, 0, 9);
          this.tableLayoutPanel_main.Controls.Add(this.label_or, 0, 5);
          this.tableLayoutPanel_main.Dock = System.Windows.Forms.DockStyle.Fill;
          this.tableLayoutPanel_main.Location = new System.Drawing.Point(0, 0);
          this.tableLayoutPanel_main.Name = "tableLayoutPanel_main";
          this.tableLayoutPanel_main.Padding = new System.Windows.Forms.Padding(3);
          this.tableLayoutPanel_main.RowCount = 10;
          this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel_main.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel_main.Size = new System.Drawing.Size(284, 264);
          this.tableLayoutPanel_main.TabIndex = 0;
          // 
          // checkBox_timaErrors
          // 
          this.checkBox_timaErrors.Checked = true;
          this.checkBox_timaErrors.CheckState = System.Windows.Forms.CheckState.Checked;
          this.checkBox_timaErrors.AutoSize = true;
          this.tableLayoutPanel_main.SetColumnSpan(this.checkBox_timaErrors, 2);
          this.checkBox_timaErrors.Dock = System.Windows.Forms.DockStyle.Fill;
          this.checkBox_timaErrors.Location = new System.Drawing.Point(6, 149);
          this.checkBox_timaErrors.Name = "checkBox_timaErrors";
          this.checkBox_timaErrors.Size = new System.Drawing.Size(272, 17);
          this.checkBox_timaErrors.TabIndex = 18;
          this.checkBox_timaErrors.Text = DradeVik.Resources.TextResources.GetText(9284, "Zeiterfassungsunstimmigkeiten vorhanden sind", System.Array.Empty<object>());
          this.checkBox_timaErrors.UseVisualStyleBackColor = true;
          // 
          // label1
          // 
          this.label1.AutoSize = true;
          this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
          this.label1.Location = new System.Drawing.Point(6, 172);
          this.label1.Margin = new System.Windows.Forms.Padding(3);
          this.label1.Name = "label1";
          this.label1.Size = new System.Drawing.Size(144, 13);
          this.label1.TabIndex = 16;
          this.label1.Text = DradeVik.Resources.TextResources.GetText(9253, "An folgenden Wochentagen:", System.Array.Empty<object>());
          this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
          // 
          // watermarkTextbox_standByMinutes
          // 
          this.watermarkTextbox_standByMinutes.Dock = System.Windows.Forms.DockStyle.Fill;
          this.watermarkTextbox_standByMinutes.Location = new System.Drawing.Point(156, 58);
          this.watermarkTextbox_standByMinutes.Name = "watermarkTextbox_standByMinutes";
          this.watermarkTextbox_standByMinutes.Size = new System.Drawing.Size(122, 20);
          this.watermarkTextbox_standByMinutes.TabIndex = 5;
          this.watermarkTextbox_standByMinutes.Watermark = "Minuten";
          // 
          // watermarkTextbox_workTimeMinutes
          // 
          this.watermarkTextbox_workTimeMinutes.Dock = System.Windows.Forms.DockStyle.Fill;
          this.watermarkTextbox_workTimeMinutes.Location = new System.Drawing.Point(156, 32);
          this.watermarkTextbox_workTimeMinutes.Name = "watermarkTextbox_workTimeMinutes";
          this.watermarkTextbox_workTimeMinutes.Size = new System.Drawing.Size(122, 20);
          this.watermarkTextbox_workTimeMinutes.TabIndex = 4;
          this.watermarkTextbox_workTimeMinutes.Watermark = "Minuten";
          // 
          // checkBox_driveTime
          // 
          this.checkBox_driveTime.AutoSize = true;
          this.checkBox_driveTime.Dock = System.Windows.Forms.DockStyle.Fill;
          this.checkBox_driveTime.Location = new System.Drawing.Point(6, 6);
          this.checkBox_driveTime.Name = "checkBox_driveTime";
          this.checkBox_driveTime.Size = new System.Drawing.Size(144, 20);
          this.checkBox_driveTime.TabIndex = 0;
          this.checkBox_driveTime.Text = DradeVik.Resources.TextResources.GetText(9250, "Lenkzeit weniger als:", System.Array.Empty<object>());
          this.checkBox_driveTime.UseVisualStyleBackColor = true;
          this.checkBox_driveTime.CheckedChanged += new System.EventHandler(this.checkBox_driveTime_CheckedChanged);
          // 
          // checkBox_workTime
          // 
          this.checkBox_workTime.AutoSize = true;
          this.checkBox_workTime.Dock = System.Windows.Forms.DockStyle.Fill;
          this.checkBox_workTime.Location = new System.Drawing.Point(6, 32);
          this.checkBox_workTime.Name = "checkBox_workTime";
          this.checkBox_workTime.Size = new System.Drawing.Size(144, 20);
          this.checkBox_workTime.TabIndex = 1;
          this.checkBox_workTime.Text = DradeVik.Resources.TextResources.GetText(9251, "Arbeitszeit weniger als:", System.Array.Empty<object>());
          this.checkBox_workTime.UseVisualStyleBackColor = true;
          this.checkBox_workTime.CheckedChanged += new System.EventHandler(this.checkBox_workTime_CheckedChanged);
          // 
          // checkBox_standBy
          // 
          this.checkBox_standBy.AutoSize = true;
          this.checkBox_standBy.Dock = System.Windows.Forms.DockStyle.Fill;
          this.checkBox_standBy.Location = new System.Drawing.Point(6, 58);
          this.checkBox_standBy.Name = "checkBox_standBy";
          this.checkBox_standBy.Size = new System.Drawing.Size(144, 20);
          this.checkBox_standBy.TabIndex = 2;
          this.checkBox_standBy.Text = DradeVik.Resources.TextResources.GetText(9252, "Bereitschaft weniger als:", System.Array.Empty<object>());
          this.checkBox_standBy.UseVisualStyleBackColor = true;
          this.checkBox_standBy.CheckedChanged += new System.EventHandler(this.checkBox_standBy_CheckedChanged);
          // 
          // watermarkTextbox_driveTimeMinutes
          // 
          this.watermarkTextbox_driveTimeMinutes.Dock = System.Windows.Forms.DockStyle.Fill;
          this.watermarkTextbox_driveTimeMinutes.Location = new System.Drawing.Point(156, 6);
          this.watermarkTextbox_driveTimeMinutes.Name = "watermarkTextbox_driveTimeMinutes";
          this.watermarkTextbox_driveTimeMinutes.Size = new System.Drawing.Size(122, 20);
          this.watermarkTextbox_driveTimeMinutes.TabIndex = 3;
          this.watermarkTextbox_driveTimeMinutes.Watermark = "Minuten";
          // 
          // checkBox_noAbsences
          // 
          this.checkBox_noAbsences.Checked = true;
          this.checkBox_noAbsences.CheckState = System.Windows.Forms.CheckState.Checked;
          this.checkBox_noAbsences.AutoSize = true;
          this.tableLayoutPanel_main.SetColumnSpan(this.checkBox_noAbsences, 2);
          this.checkBox_noAbsences.Dock = System.Windows.Forms.DockStyle.Fill;
          this.checkBox_noAbsences.Location = new System.Drawing.Point(6, 84);
          this.checkBox_noAbsences.Name = "checkBox_noAbsences";
          this.checkBox_noAbsences.Size = new System.Drawing.Size(272, 17);
          this.checkBox_noAbsences.TabIndex = 10;
          this.checkBox_noAbsences.Text = DradeVik.Resources.TextResources.GetText(9254, "Keine Abwesenheiten eingetragen sind", System.Array.Empty<object>());
          this.checkBox_noAbsences.UseVisualStyleBackColor = true;
          // 
          // checkBox_noSupplements
          // 
          this.checkBox_noSupplements.Checked = true;
          this.checkBox_noSupplements.CheckState = System.Windows.Forms.CheckState.Checked;
          this.checkBox_noSupplements.AutoSize = true;
          this.tableLayoutPanel_main.SetColumnSpan(this.checkBox_noSupplements, 2);
          this.checkBox_noSupplements.Dock = System.Windows.Forms.DockStyle.Fill;
          this.checkBox_noSupplements.Location = new System.Drawing.Point(6, 107);
          this.checkBox_noSupplements.Name = "checkBox_noSupplements";
          this.checkBox_noSupplements.Size = new System.Drawing.Size(272, 17);
          this.checkBox_noSupplements.TabIndex = 11;
          this.checkBox_noSupplements.Text = DradeVik.Resources.TextResources.GetText(9255, "Keine Zusatzzeiten eingetragen sind", System.Array.Empty<object>());
          this.checkBox_noSupplements.UseVisualStyleBackColor = true;
          // 
          // tableLayoutPanel_weekdays
          // 
          this.tableLayoutPanel_weekdays.AutoSize = true;
          this.tableLayoutPanel_weekdays.ColumnCount = 7;
          this.tableLayoutPanel_main.SetColumnSpan(this.tableLayoutPanel_weekdays, 2);
          this.tableLayoutPanel_weekdays.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28571F));
          this.tableLayoutPanel_weekdays.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
          this.tableLayoutPanel_weekdays.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
          this.tableLayoutPanel_weekdays.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
          this.tableLayoutPanel_weekdays.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
          this.tableLayoutPanel_weekdays.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
          this.tableLayoutPanel_weekdays.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.28572F));
          this.tableLayoutPanel_weekdays.Controls.Add(this.checkBox_sunday, 6, 0);
          this.tableLayoutPanel_weekdays.Controls.Add(this.checkBox_saturday, 5, 0);
          this.tableLayoutPanel_weekdays.Controls.Add(this.checkBox_friday, 4, 0);
          this.tableLayoutPanel_weekdays.Controls.Add(this.checkBox_thursday, 3, 0);
          this.tableLayoutPanel_weekdays.Controls.Add(this.checkBox_wednesday, 2, 0);
          this.tableLayoutPanel_weekdays.Controls.Add(this.checkBox_tuesday, 1, 0);
          this.tableLayoutPanel_weekdays.Controls.Add(this.checkBox_monday, 0, 0);
          this.tableLayoutPanel_weekdays.Dock = System.Windows.Forms.DockStyle.Fill;
          this.tableLayoutPanel_weekdays.Location = new System.Drawing.Point(3, 188);
          this.tableLayoutPanel_weekdays.Margin = new System.Windows.Forms.Padding(0);
          this.tableLayoutPanel_weekdays.Name = "tableLayoutPanel_weekdays";
          this.tableLayoutPanel_weekdays.RowCount = 1;
          this.tableLayoutPanel_weekdays.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel_weekdays.Size = new System.Drawing.Size(278, 37);
          this.tableLayoutPanel_weekdays.TabIndex = 14;
          // 
          // checkBox_sunday
          // 
          this.checkBox_sunday.AutoSize = true;
          this.checkBox_sunday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
          this.checkBox_sunday.Dock = System.Windows.Forms.DockStyle.Fill;
          this.checkBox_sunday.Location = new System.Drawing.Point(237, 3);
          this.checkBox_sunday.Name = "checkBox_sunday";
          this.checkBox_sunday.Size = new System.Drawing.Size(38, 31);
          this.checkBox_sunday.TabIndex = 6;
          this.checkBox_sunday.Text = DradeVik.Resources.TextResources.GetText(4558, "So", System.Array.Empty<object>());
          this.checkBox_sunday.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
          this.checkBox_sunday.UseVisualStyleBackColor = true;
          // 
          // checkBox_saturday
          // 
          this.checkBox_saturday.AutoSize = true;
          this.checkBox_saturday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
          this.checkBox_saturday.Dock = System.Windows.Forms.DockStyle.Fill;
          this.checkBox_saturday.Location = new System.Drawing.Point(198, 3);
          this.checkBox_saturday.Name = "checkBox_saturday";
          this.checkBox_saturday.Size = new System.Drawing.Size(33, 31);
          this.checkBox_saturday.TabIndex = 5;
          this.checkBox_saturday.Text = DradeVik.Resources.TextResources.GetText(4559, "Sa", System.Array.Empty<object>());
          this.checkBox_saturday.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
          this.checkBox_saturday.UseVisualStyleBackColor = true;
          // 
          // checkBox_friday
          // 
          this.checkBox_friday.AutoSize = true;
          this.checkBox_friday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
          this.checkBox_friday.Dock = System.Windows.Forms.DockStyle.Fill;
          this.checkBox_friday.Location = new System.Drawing.Point(159, 3);
          this.checkBox_friday.Name = "checkBox_friday";
          this.checkBox_friday.Size = new System.Drawing.Size(33, 31);
          this.checkBox_friday.TabIndex = 4;
          this.checkBox_friday.Text = DradeVik.Resources.TextResources.GetText(4560, "Fr", System.Array.Empty<object>());
          this.checkBox_friday.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
          this.checkBox_friday.UseVisualStyleBackColor = true;
          // 
          // checkBox_thursday
          // 
          this.checkBox_thursday.AutoSize = true;
          this.checkBox_thursday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
          this.checkBox_thursday.Dock = System.Windows.Forms.DockStyle.Fill;
          this.checkBox_thursday.Location = new System.Drawing.Point(120, 3);
          this.checkBox_thursday.Name = "checkBox_thursday";
          this.checkBox_thursday.Size = new System.Drawing.Size(33, 31);
          this.checkBox_thursday.TabIndex = 3;
          this.checkBox_thursday.Text = DradeVik.Resources.TextResources.GetText(4561, "Do", System.Array.Empty<object>());
          this.checkBox_thursday.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
          this.checkBox_thursday.UseVisualStyleBackColor = true;
          // 
          // checkBox_wednesday
          // 
          this.checkBox_wednesday.AutoSize = true;
          this.checkBox_wednesday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
          this.checkBox_wednesday.Dock = System.Windows.Forms.DockStyle.Fill;
          this.checkBox_wednesday.Location = new System.Drawing.Point(81, 3);
          this.checkBox_wednesday.Name = "checkBox_wednesday";
          this.checkBox_wednesday.Size = new System.Drawing.Size(33, 31);
          this.checkBox_wednesday.TabIndex = 2;
          this.checkBox_wednesday.Text = DradeVik.Resources.TextResources.GetText(4562, "Mi", System.Array.Empty<object>());
          this.checkBox_wednesday.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
          this.checkBox_wednesday.UseVisualStyleBackColor = true;
          // 
          // checkBox_tuesday
          // 
          this.checkBox_tuesday.AutoSize = true;
          this.checkBox_tuesday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
          this.checkBox_tuesday.Dock = System.Windows.Forms.DockStyle.Fill;
          this.checkBox_tuesday.Location = new System.Drawing.Point(42, 3);
          this.checkBox_tuesday.Name = "checkBox_tuesday";
          this.checkBox_tuesday.Size = new System.Drawing.Size(33, 31);
          this.checkBox_tuesday.TabIndex = 1;
          this.checkBox_tuesday.Text = DradeVik.Resources.TextResources.GetText(4563, "Di", System.Array.Empty<object>());
          this.checkBox_tuesday.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
          this.checkBox_tuesday.UseVisualStyleBackColor = true;
          // 
          // checkBox_monday
          // 
          this.checkBox_monday.AutoSize = true;
          this.checkBox_monday.CheckAlign = System.Drawing.ContentAlignment.TopCenter;
          this.checkBox_monday.Dock = System.Windows.Forms.DockStyle.Fill;
          this.checkBox_monday.Location = new System.Drawing.Point(3, 3);
          this.checkBox_monday.Name = "checkBox_monday";
          this.checkBox_monday.Size = new System.Drawing.Size(33, 31);
          this.checkBox_monday.TabIndex = 0;
          this.checkBox_monday.Text = DradeVik.Resources.TextResources.GetText(4564, "Mo", System.Array.Empty<object>());
          this.checkBox_monday.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
          this.checkBox_monday.UseVisualStyleBackColor = true;
          // 
          // tableLayoutPanel_okcancel
          // 
          this.tableLayoutPanel_okcancel.AutoSize = true;
          this.tableLayoutPanel_okcancel.ColumnCount = 2;
          this.tableLayoutPanel_main.SetColumnSpan(this.tableLayoutPanel_okcancel, 2);
          this.tableLayoutPanel_okcancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
          this.tableLayoutPanel_okcancel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
          this.tableLayoutPanel_okcancel.Controls.Add(this.button_ok, 0, 0);
          this.tableLayoutPanel_okcancel.Controls.Add(this.button_cancel, 1, 0);
          this.tableLayoutPanel_okcancel.Dock = System.Windows.Forms.DockStyle.Top;
          this.tableLayoutPanel_okcancel.Location = new System.Drawing.Point(3, 225);
          this.tableLayoutPanel_okcancel.Margin = new System.Windows.Forms.Padding(0);
          this.tableLayoutPanel_okcancel.Name = "tableLayoutPanel_okcancel";
          this.tableLayoutPanel_okcancel.RowCount = 1;
          this.tableLayoutPanel_okcancel.RowStyles.Add(new System.Windows.Forms.RowStyle());
          this.tableLayoutPanel_okcancel.Size = new System.Drawing.Size(278, 36);
          this.tableLayoutPanel_okcancel.TabIndex = 15;
          // 
          // button_ok
          // 
          this.button_ok.Dock = System.Windows.Forms.DockStyle.Bottom;
          this.button_ok.Image = ((System.Drawing.Image)(resources.GetObject("button_ok.Image")));
          this.button_ok.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
          this.button_ok.Location = new System.Drawing.Point(3, 3);
          this.button_ok.Name = "button_ok";
          this.button_ok.Size = new System.Drawing.Size(133, 30);
          this.button_ok.TabIndex = 0;
          this.button_ok.Text = DradeVik.Resources.TextResources.GetText(342, "Speichern", System.Array.Empty<object>());
          this.button_ok.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
          this.button_ok.UseVisualStyleBackColor = true;
          this.button_ok.Click += new System.EventHandler(this.button_ok_Click);
          // 
          // button_cancel
          // 
          this.button_cancel.Dock = System.Windows.Forms.DockStyle.Bottom;
          this.button_cancel.Image = ((System.Drawing.Image)(resources.GetObject("button_cancel.Image")));
          this.button_cancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
          this.button_cancel.Location = new System.Drawing.Point(142, 3);
          this.button_cancel.Name = "button_cancel";
          this.button_cancel.Size = new System.Drawing.Size(133, 30);
          this.button_cancel.TabIndex = 1;
          this.button_cancel.Text = DradeVik.Resources.TextResources.GetText(176, "Abbrechen", System.Array.Empty<object>());
          this.button_cancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
          this.button_cancel.UseVisualStyleBackColor = true;
          this.button_cancel.Click += new System.EventHandler(this.button_cancel_Click);
          // 
          // label_or
          // 
          this.label_or.AutoSize = true;
          this.tableLayoutPanel_main.SetColumnSpan(this.label_or, 2);
          this.label_or.Dock = System.Windows.Forms.DockStyle.Fill;
          this.label_or.Location = new System.Drawing.Point(6, 130);
          this.label_or.Margin = new System.Windows.Forms.Padding(3);
          this.label_or.Name = "label_or";
          this.label_or.Size = new System.Drawing.Size(272, 13);
          this.label_or.TabIndex = 17;
          this.label_or.Text = DradeVik.Resources.TextResources.GetText(9285, "oder", System.Array.Empty<object>());
          // 
          // FormEditDriverWithErrorsFilter
          // 
          this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
          this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
          this.AutoSize = true;
          this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
          this.ClientSize = new System.Drawing.Size(284, 264);
          this.Controls.Add(this.tableLayoutPanel_main);
          this.DoubleBuffered = true;
          this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
          this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
          this.MaximizeBox = false;
          this.MinimizeBox = false;
          this.Name = "FormEditDriverWithErrorsFilter";
          this.ShowInTaskbar = false;
          this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
          this.Text = DradeVik.Resources.TextResources.GetText(9263, "Unstimmigkeiten definieren", System.Array.Empty<object>());
          this.tableLayoutPanel_main.ResumeLayout(false);
          this.tableLayoutPanel_main.PerformLayout();
          this.tableLayoutPanel_weekdays.ResumeLayout(false);
          this.tableLayoutPanel_weekdays.PerformLayout();
          this.tableLayoutPanel_okcancel.ResumeLayout(false);
          this.ResumeLayout(false);
          this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_main;
        private System.Windows.Forms.CheckBox checkBox_driveTime;
        private System.Windows.Forms.CheckBox checkBox_workTime;
        private System.Windows.Forms.CheckBox checkBox_standBy;
        private DradeVik.Windows.Forms.Controls.WatermarkTextbox watermarkTextbox_driveTimeMinutes;
        private DradeVik.Windows.Forms.Controls.WatermarkTextbox watermarkTextbox_workTimeMinutes;
        private DradeVik.Windows.Forms.Controls.WatermarkTextbox watermarkTextbox_standByMinutes;
        private System.Windows.Forms.CheckBox checkBox_noAbsences;
        private System.Windows.Forms.CheckBox checkBox_noSupplements;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_weekdays;
        private System.Windows.Forms.CheckBox checkBox_sunday;
        private System.Windows.Forms.CheckBox checkBox_saturday;
        private System.Windows.Forms.CheckBox checkBox_friday;
        private System.Windows.Forms.CheckBox checkBox_thursday;
        private System.Windows.Forms.CheckBox checkBox_wednesday;
        private System.Windows.Forms.CheckBox checkBox_tuesday;
        private System.Windows.Forms.CheckBox checkBox_monday;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_okcancel;
        private System.Windows.Forms.Button button_ok;
        private System.Windows.Forms.Button button_cancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBox_timaErrors;
        private System.Windows.Forms.Label label_or;
    }
}
