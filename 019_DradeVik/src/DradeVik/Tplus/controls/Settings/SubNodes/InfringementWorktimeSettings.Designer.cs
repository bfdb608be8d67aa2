namespace DradeVik.Tplus.controls.Settings.SubNodes
{
    partial class InfringementWorktimeSettings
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox_WorkCorrections = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBox_doDrivePeriodCorrection = new System.Windows.Forms.CheckBox();
            this.textBox_workHours = new System.Windows.Forms.TextBox();
            this.checkBox_onlyThruMidnight = new System.Windows.Forms.CheckBox();
            this.groupBox_WorkLaw = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.checkBox_integrateWorkTimeValidation = new System.Windows.Forms.CheckBox();
            this.checkBox_integrateDalyWorktime = new System.Windows.Forms.CheckBox();
            this.textBox_DailyWorkHoursToCheck = new System.Windows.Forms.TextBox();
            this.label_DailyWorkHoursToCheckStd = new System.Windows.Forms.Label();
            this.checkBox_Nightwork2002_15 = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.label_nightWorkStart = new System.Windows.Forms.Label();
            this.textBox_nightworkEU_start = new System.Windows.Forms.TextBox();
            this.label_nightWorkEnd = new System.Windows.Forms.Label();
            this.textBox_nightworkEU_end = new System.Windows.Forms.TextBox();
            this.label_nightworkEU_maxHours = new System.Windows.Forms.Label();
            this.textBox_nightworkEU_maxHours = new System.Windows.Forms.TextBox();
            this.label_nightworkEU_minHours = new System.Windows.Forms.Label();
            this.textBox_nightworkEU_minHours = new System.Windows.Forms.TextBox();
            this.checkBox_Nightwork_continous = new System.Windows.Forms.CheckBox();
            this.checkBox_detectForeignDriversByVehicleCountryCode = new System.Windows.Forms.CheckBox();
            this.groupBox_WorkCorrections.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox_WorkLaw.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox_WorkCorrections
            // 
            this.groupBox_WorkCorrections.Controls.Add(this.tableLayoutPanel1);
            this.groupBox_WorkCorrections.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox_WorkCorrections.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_WorkCorrections.Location = new System.Drawing.Point(3, 3);
            this.groupBox_WorkCorrections.Name = "groupBox_WorkCorrections";
            this.groupBox_WorkCorrections.Size = new System.Drawing.Size(359, 80);
            this.groupBox_WorkCorrections.TabIndex = 0;
            this.groupBox_WorkCorrections.TabStop = false;
            this.groupBox_WorkCorrections.Text = global::DradeVik.Resources.TextResources.GetText(4875, "Automatische Arbeitszeitkorrektur");
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 3;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.checkBox_doDrivePeriodCorrection, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.textBox_workHours, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.checkBox_onlyThruMidnight, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(353, 61);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // checkBox_doDrivePeriodCorrection
            // 
            this.checkBox_doDrivePeriodCorrection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_doDrivePeriodCorrection.Location = new System.Drawing.Point(3, 3);
            this.checkBox_doDrivePeriodCorrection.Name = "checkBox_doDrivePeriodCorrection";
            this.checkBox_doDrivePeriodCorrection.Size = new System.Drawing.Size(244, 19);
            this.checkBox_doDrivePeriodCorrection.TabIndex = 0;
            this.checkBox_doDrivePeriodCorrection.Text = global::DradeVik.Resources.TextResources.GetText(663, "Arbeitszeitkorrektur ab Std.");
            this.checkBox_doDrivePeriodCorrection.UseVisualStyleBackColor = true;
            // 
            // textBox_workHours
            // 
            this.textBox_workHours.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_workHours.Location = new System.Drawing.Point(253, 3);
            this.textBox_workHours.Name = "textBox_workHours";
            this.textBox_workHours.Size = new System.Drawing.Size(54, 20);
            this.textBox_workHours.TabIndex = 1;
            this.textBox_workHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.textBox_workHours.Validating += new System.ComponentModel.CancelEventHandler(this.textBox_workHours_Validating);
            // 
            // checkBox_onlyThruMidnight
            // 
            this.checkBox_onlyThruMidnight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_onlyThruMidnight.Location = new System.Drawing.Point(3, 28);
            this.checkBox_onlyThruMidnight.Name = "checkBox_onlyThruMidnight";
            this.checkBox_onlyThruMidnight.Size = new System.Drawing.Size(244, 19);
            this.checkBox_onlyThruMidnight.TabIndex = 2;
            this.checkBox_onlyThruMidnight.Text = global::DradeVik.Resources.TextResources.GetText(1522, "Arbeitszeitkorrektur nur über Mitternacht");
            this.checkBox_onlyThruMidnight.UseVisualStyleBackColor = true;
            // 
            // groupBox_WorkLaw
            // 
            this.groupBox_WorkLaw.Controls.Add(this.tableLayoutPanel2);
            this.groupBox_WorkLaw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_WorkLaw.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_WorkLaw.Location = new System.Drawing.Point(3, 83);
            this.groupBox_WorkLaw.Name = "groupBox_WorkLaw";
            this.groupBox_WorkLaw.Size = new System.Drawing.Size(359, 244);
            this.groupBox_WorkLaw.TabIndex = 1;
            this.groupBox_WorkLaw.TabStop = false;
            this.groupBox_WorkLaw.Text = global::DradeVik.Resources.TextResources.GetText(5348, "Zusätzliche Prüfung Arbeitszeit");
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 3;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 250F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.checkBox_integrateWorkTimeValidation, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.checkBox_integrateDalyWorktime, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.textBox_DailyWorkHoursToCheck, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.label_DailyWorkHoursToCheckStd, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.checkBox_Nightwork2002_15, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.tableLayoutPanel3, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.checkBox_Nightwork_continous, 0, 4);
            this.tableLayoutPanel2.Controls.Add(this.checkBox_detectForeignDriversByVehicleCountryCode, 0, 5);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 7;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(353, 225);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // checkBox_integrateWorkTimeValidation
            // 
            this.checkBox_integrateWorkTimeValidation.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.checkBox_integrateWorkTimeValidation, 3);
            this.checkBox_integrateWorkTimeValidation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_integrateWorkTimeValidation.Location = new System.Drawing.Point(3, 3);
            this.checkBox_integrateWorkTimeValidation.Name = "checkBox_integrateWorkTimeValidation";
            this.checkBox_integrateWorkTimeValidation.Size = new System.Drawing.Size(347, 19);
            this.checkBox_integrateWorkTimeValidation.TabIndex = 0;
            this.checkBox_integrateWorkTimeValidation.Text = global::DradeVik.Resources.TextResources.GetText(5355, "Arbeitspausen ArG D, AT, CH");
            this.checkBox_integrateWorkTimeValidation.UseVisualStyleBackColor = true;
            // 
            // checkBox_integrateDalyWorktime
            // 
            this.checkBox_integrateDalyWorktime.AutoSize = true;
            this.checkBox_integrateDalyWorktime.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_integrateDalyWorktime.Location = new System.Drawing.Point(3, 28);
            this.checkBox_integrateDalyWorktime.Name = "checkBox_integrateDalyWorktime";
            this.checkBox_integrateDalyWorktime.Size = new System.Drawing.Size(244, 19);
            this.checkBox_integrateDalyWorktime.TabIndex = 1;
            this.checkBox_integrateDalyWorktime.Text = global::DradeVik.Resources.TextResources.GetText(8524, "Tägliche Arbeitszeit prüfen");
            this.checkBox_integrateDalyWorktime.UseVisualStyleBackColor = true;
            // 
            // textBox_DailyWorkHoursToCheck
            // 
            this.textBox_DailyWorkHoursToCheck.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_DailyWorkHoursToCheck.Location = new System.Drawing.Point(253, 28);
            this.textBox_DailyWorkHoursToCheck.Name = "textBox_DailyWorkHoursToCheck";
            this.textBox_DailyWorkHoursToCheck.Size = new System.Drawing.Size(54, 20);
            this.textBox_DailyWorkHoursToCheck.TabIndex = 2;
            this.textBox_DailyWorkHoursToCheck.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label_DailyWorkHoursToCheckStd
            // 
            this.label_DailyWorkHoursToCheckStd.AutoSize = true;
            this.label_DailyWorkHoursToCheckStd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_DailyWorkHoursToCheckStd.Location = new System.Drawing.Point(313, 28);
            this.label_DailyWorkHoursToCheckStd.Margin = new System.Windows.Forms.Padding(3);
            this.label_DailyWorkHoursToCheckStd.Name = "label_DailyWorkHoursToCheckStd";
            this.label_DailyWorkHoursToCheckStd.Size = new System.Drawing.Size(37, 19);
            this.label_DailyWorkHoursToCheckStd.TabIndex = 3;
            this.label_DailyWorkHoursToCheckStd.Text = global::DradeVik.Resources.TextResources.GetText(1640, "Std.");
            this.label_DailyWorkHoursToCheckStd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // checkBox_Nightwork2002_15
            // 
            this.checkBox_Nightwork2002_15.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.checkBox_Nightwork2002_15, 3);
            this.checkBox_Nightwork2002_15.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_Nightwork2002_15.Location = new System.Drawing.Point(3, 53);
            this.checkBox_Nightwork2002_15.Name = "checkBox_Nightwork2002_15";
            this.checkBox_Nightwork2002_15.Size = new System.Drawing.Size(347, 19);
            this.checkBox_Nightwork2002_15.TabIndex = 4;
            this.checkBox_Nightwork2002_15.Text = global::DradeVik.Resources.TextResources.GetText(5353, "Nachtarbeit nach EU2002/15 (National)");
            this.checkBox_Nightwork2002_15.UseVisualStyleBackColor = true;
            this.checkBox_Nightwork2002_15.CheckedChanged += new System.EventHandler(this.checkBox_Nightwork2002_15_CheckedChanged);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 6;
            this.tableLayoutPanel2.SetColumnSpan(this.tableLayoutPanel3, 3);
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 100F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 50F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.label_nightWorkStart, 1, 0);
            this.tableLayoutPanel3.Controls.Add(this.textBox_nightworkEU_start, 2, 0);
            this.tableLayoutPanel3.Controls.Add(this.label_nightWorkEnd, 3, 0);
            this.tableLayoutPanel3.Controls.Add(this.textBox_nightworkEU_end, 4, 0);
            this.tableLayoutPanel3.Controls.Add(this.label_nightworkEU_maxHours, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.textBox_nightworkEU_maxHours, 4, 1);
            this.tableLayoutPanel3.Controls.Add(this.label_nightworkEU_minHours, 1, 2);
            this.tableLayoutPanel3.Controls.Add(this.textBox_nightworkEU_minHours, 4, 2);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 75);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(353, 75);
            this.tableLayoutPanel3.TabIndex = 5;
            // 
            // label_nightWorkStart
            // 
            this.label_nightWorkStart.AutoSize = true;
            this.label_nightWorkStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_nightWorkStart.Location = new System.Drawing.Point(43, 3);
            this.label_nightWorkStart.Margin = new System.Windows.Forms.Padding(3);
            this.label_nightWorkStart.Name = "label_nightWorkStart";
            this.label_nightWorkStart.Size = new System.Drawing.Size(94, 19);
            this.label_nightWorkStart.TabIndex = 0;
            this.label_nightWorkStart.Text = global::DradeVik.Resources.TextResources.GetText(5352, "Nachtzeit Anfang");
            this.label_nightWorkStart.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_nightworkEU_start
            // 
            this.textBox_nightworkEU_start.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_nightworkEU_start.Location = new System.Drawing.Point(143, 3);
            this.textBox_nightworkEU_start.MaxLength = 5;
            this.textBox_nightworkEU_start.Name = "textBox_nightworkEU_start";
            this.textBox_nightworkEU_start.Size = new System.Drawing.Size(54, 20);
            this.textBox_nightworkEU_start.TabIndex = 1;
            this.textBox_nightworkEU_start.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label_nightWorkEnd
            // 
            this.label_nightWorkEnd.AutoSize = true;
            this.label_nightWorkEnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_nightWorkEnd.Location = new System.Drawing.Point(203, 3);
            this.label_nightWorkEnd.Margin = new System.Windows.Forms.Padding(3);
            this.label_nightWorkEnd.Name = "label_nightWorkEnd";
            this.label_nightWorkEnd.Size = new System.Drawing.Size(44, 19);
            this.label_nightWorkEnd.TabIndex = 2;
            this.label_nightWorkEnd.Text = global::DradeVik.Resources.TextResources.GetText(648, "Ende");
            this.label_nightWorkEnd.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_nightworkEU_end
            // 
            this.textBox_nightworkEU_end.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_nightworkEU_end.Location = new System.Drawing.Point(253, 3);
            this.textBox_nightworkEU_end.Name = "textBox_nightworkEU_end";
            this.textBox_nightworkEU_end.Size = new System.Drawing.Size(54, 20);
            this.textBox_nightworkEU_end.TabIndex = 3;
            this.textBox_nightworkEU_end.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label_nightworkEU_maxHours
            // 
            this.label_nightworkEU_maxHours.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.label_nightworkEU_maxHours, 3);
            this.label_nightworkEU_maxHours.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_nightworkEU_maxHours.Location = new System.Drawing.Point(43, 28);
            this.label_nightworkEU_maxHours.Margin = new System.Windows.Forms.Padding(3);
            this.label_nightworkEU_maxHours.Name = "label_nightworkEU_maxHours";
            this.label_nightworkEU_maxHours.Size = new System.Drawing.Size(204, 19);
            this.label_nightworkEU_maxHours.TabIndex = 4;
            this.label_nightworkEU_maxHours.Text = global::DradeVik.Resources.TextResources.GetText(5351, "Max. Arbeits-Stunden");
            this.label_nightworkEU_maxHours.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_nightworkEU_maxHours
            // 
            this.textBox_nightworkEU_maxHours.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_nightworkEU_maxHours.Location = new System.Drawing.Point(253, 28);
            this.textBox_nightworkEU_maxHours.Name = "textBox_nightworkEU_maxHours";
            this.textBox_nightworkEU_maxHours.Size = new System.Drawing.Size(54, 20);
            this.textBox_nightworkEU_maxHours.TabIndex = 5;
            this.textBox_nightworkEU_maxHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label_nightworkEU_minHours
            // 
            this.label_nightworkEU_minHours.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.label_nightworkEU_minHours, 3);
            this.label_nightworkEU_minHours.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_nightworkEU_minHours.Location = new System.Drawing.Point(43, 53);
            this.label_nightworkEU_minHours.Margin = new System.Windows.Forms.Padding(3);
            this.label_nightworkEU_minHours.Name = "label_nightworkEU_minHours";
            this.label_nightworkEU_minHours.Size = new System.Drawing.Size(204, 19);
            this.label_nightworkEU_minHours.TabIndex = 6;
            this.label_nightworkEU_minHours.Text = global::DradeVik.Resources.TextResources.GetText(8059, "Nacht-Arbeitszeit");
            this.label_nightworkEU_minHours.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // textBox_nightworkEU_minHours
            // 
            this.textBox_nightworkEU_minHours.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBox_nightworkEU_minHours.Location = new System.Drawing.Point(253, 53);
            this.textBox_nightworkEU_minHours.Name = "textBox_nightworkEU_minHours";
            this.textBox_nightworkEU_minHours.Size = new System.Drawing.Size(54, 20);
            this.textBox_nightworkEU_minHours.TabIndex = 7;
            this.textBox_nightworkEU_minHours.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // checkBox_Nightwork_continous
            // 
            this.checkBox_Nightwork_continous.AutoSize = true;
            this.tableLayoutPanel2.SetColumnSpan(this.checkBox_Nightwork_continous, 3);
            this.checkBox_Nightwork_continous.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_Nightwork_continous.Location = new System.Drawing.Point(3, 153);
            this.checkBox_Nightwork_continous.Name = "checkBox_Nightwork_continous";
            this.checkBox_Nightwork_continous.Size = new System.Drawing.Size(347, 19);
            this.checkBox_Nightwork_continous.TabIndex = 6;
            this.checkBox_Nightwork_continous.Text = global::DradeVik.Resources.TextResources.GetText(8058, "Nachtarbeit muss kontinuierlich sein");
            this.checkBox_Nightwork_continous.UseVisualStyleBackColor = true;
            // 
            // checkBox_detectForeignDriversByVehicleCountryCode
            // 
            this.tableLayoutPanel2.SetColumnSpan(this.checkBox_detectForeignDriversByVehicleCountryCode, 3);
            this.checkBox_detectForeignDriversByVehicleCountryCode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_detectForeignDriversByVehicleCountryCode.Location = new System.Drawing.Point(3, 178);
            this.checkBox_detectForeignDriversByVehicleCountryCode.Name = "checkBox_detectForeignDriversByVehicleCountryCode";
            this.checkBox_detectForeignDriversByVehicleCountryCode.Size = new System.Drawing.Size(347, 44);
            this.checkBox_detectForeignDriversByVehicleCountryCode.TabIndex = 7;
            this.checkBox_detectForeignDriversByVehicleCountryCode.Text = global::DradeVik.Resources.TextResources.GetText(6922, "Erkenne ausländische Fahrer am Fahrzeug-Ländercode;behandle diese ohne Arbeitsrec" +
        "ht (nur CH ARV1 )");
            this.checkBox_detectForeignDriversByVehicleCountryCode.UseVisualStyleBackColor = true;
            // 
            // InfringementWorktimeSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox_WorkLaw);
            this.Controls.Add(this.groupBox_WorkCorrections);
            this.MinimumSize = new System.Drawing.Size(365, 0);
            this.Name = "InfringementWorktimeSettings";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(365, 330);
            this.groupBox_WorkCorrections.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox_WorkLaw.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox_WorkCorrections;
        private System.Windows.Forms.GroupBox groupBox_WorkLaw;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox checkBox_doDrivePeriodCorrection;
        private System.Windows.Forms.TextBox textBox_workHours;
        private System.Windows.Forms.CheckBox checkBox_onlyThruMidnight;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.CheckBox checkBox_integrateWorkTimeValidation;
        private System.Windows.Forms.CheckBox checkBox_integrateDalyWorktime;
        private System.Windows.Forms.TextBox textBox_DailyWorkHoursToCheck;
        private System.Windows.Forms.Label label_DailyWorkHoursToCheckStd;
        private System.Windows.Forms.CheckBox checkBox_Nightwork2002_15;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Label label_nightWorkStart;
        private System.Windows.Forms.TextBox textBox_nightworkEU_start;
        private System.Windows.Forms.Label label_nightWorkEnd;
        private System.Windows.Forms.TextBox textBox_nightworkEU_end;
        private System.Windows.Forms.Label label_nightworkEU_maxHours;
        private System.Windows.Forms.TextBox textBox_nightworkEU_maxHours;
        private System.Windows.Forms.Label label_nightworkEU_minHours;
        private System.Windows.Forms.TextBox textBox_nightworkEU_minHours;
        private System.Windows.Forms.CheckBox checkBox_Nightwork_continous;
        private System.Windows.Forms.CheckBox checkBox_detectForeignDriversByVehicleCountryCode;

    }
}
