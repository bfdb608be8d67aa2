namespace DradeVik.Tplus.controls.Settings
{
    partial class ViewSettings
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label_lang = new System.Windows.Forms.Label();
            this.comboBox_lang = new System.Windows.Forms.ComboBox();
            this.groupBox_viewSettings = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel_viewSettings = new System.Windows.Forms.TableLayoutPanel();
            this.label_DefaultViewMode = new System.Windows.Forms.Label();
            this.comboBox_DefaultViewMode = new System.Windows.Forms.ComboBox();
            this.checkBox_preSelectMonth = new System.Windows.Forms.CheckBox();
            this.checkBox_showInfringementsArchivView = new System.Windows.Forms.CheckBox();
            this.checkBox_StartWithDashboard = new System.Windows.Forms.CheckBox();
            this.checkBox_StartWithTodo = new System.Windows.Forms.CheckBox();
            this.checkBox_QuickEditPanelEnabled_ArchivView2 = new System.Windows.Forms.CheckBox();
            this.groupBox_detailSettings = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel_detailSettings = new System.Windows.Forms.TableLayoutPanel();
            this.checkBox_showAlpha = new System.Windows.Forms.CheckBox();
            this.checkBox_showNotDefinedTimes = new System.Windows.Forms.CheckBox();
            this.checkBox_HideTimeScaleInGraphic = new System.Windows.Forms.CheckBox();
            this.checkBox_showRestTimeArrowInGraphic = new System.Windows.Forms.CheckBox();
            this.label_schemaRGBB = new System.Windows.Forms.Label();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.panel_break1 = new System.Windows.Forms.Panel();
            this.label_break1 = new System.Windows.Forms.Label();
            this.panel_standby1 = new System.Windows.Forms.Panel();
            this.label_standby1 = new System.Windows.Forms.Label();
            this.panel_work1 = new System.Windows.Forms.Panel();
            this.label_work1 = new System.Windows.Forms.Label();
            this.radioButton_SchemaRGBB = new System.Windows.Forms.RadioButton();
            this.panel_drive1 = new System.Windows.Forms.Panel();
            this.label_drive1 = new System.Windows.Forms.Label();
            this.panel_break2 = new System.Windows.Forms.Panel();
            this.label_break2 = new System.Windows.Forms.Label();
            this.panel_standby2 = new System.Windows.Forms.Panel();
            this.label_standby2 = new System.Windows.Forms.Label();
            this.panel_work2 = new System.Windows.Forms.Panel();
            this.label_work2 = new System.Windows.Forms.Label();
            this.panel_drive2 = new System.Windows.Forms.Panel();
            this.label_drive2 = new System.Windows.Forms.Label();
            this.radioButton_SchemaRBGG = new System.Windows.Forms.RadioButton();
            this.checkBox_ShowBreaksFilled = new System.Windows.Forms.CheckBox();
            this.checkBox_FillBreaksOutsideShift = new System.Windows.Forms.CheckBox();
            this.checkBox_QuickEditPanelEnabled_AnalyseView2 = new System.Windows.Forms.CheckBox();
            this.groupBox_timezoneSettings = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel_timezoneSettings = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.label_timezone = new System.Windows.Forms.Label();
            this.comboBox_userTimeZone = new System.Windows.Forms.ComboBox();
            this.checkBox_showUTC = new System.Windows.Forms.CheckBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox_viewSettings.SuspendLayout();
            this.tableLayoutPanel_viewSettings.SuspendLayout();
            this.groupBox_detailSettings.SuspendLayout();
            this.tableLayoutPanel_detailSettings.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.panel_break1.SuspendLayout();
            this.panel_standby1.SuspendLayout();
            this.panel_work1.SuspendLayout();
            this.panel_drive1.SuspendLayout();
            this.panel_break2.SuspendLayout();
            this.panel_standby2.SuspendLayout();
            this.panel_work2.SuspendLayout();
            this.panel_drive2.SuspendLayout();
            this.groupBox_timezoneSettings.SuspendLayout();
            this.tableLayoutPanel_timezoneSettings.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label_lang, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBox_lang, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox_viewSettings, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox_detailSettings, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.groupBox_timezoneSettings, 0, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(352, 578);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label_lang
            // 
            this.label_lang.AutoSize = true;
            this.label_lang.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_lang.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_lang.Location = new System.Drawing.Point(3, 3);
            this.label_lang.Margin = new System.Windows.Forms.Padding(3);
            this.label_lang.Name = "label_lang";
            this.label_lang.Size = new System.Drawing.Size(346, 13);
            this.label_lang.TabIndex = 0;
            this.label_lang.Text = global::DradeVik.Resources.TextResources.GetText(992, "Sprache");
            this.label_lang.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_lang
            // 
            this.comboBox_lang.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox_lang.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_lang.FormattingEnabled = true;
            this.comboBox_lang.Location = new System.Drawing.Point(3, 22);
            this.comboBox_lang.Name = "comboBox_lang";
            this.comboBox_lang.Size = new System.Drawing.Size(346, 21);
            this.comboBox_lang.TabIndex = 1;
            // 
            // groupBox_viewSettings
            // 
            this.groupBox_viewSettings.AutoSize = true;
            this.groupBox_viewSettings.Controls.Add(this.tableLayoutPanel_viewSettings);
            this.groupBox_viewSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_viewSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_viewSettings.Location = new System.Drawing.Point(3, 49);
            this.groupBox_viewSettings.Name = "groupBox_viewSettings";
            this.groupBox_viewSettings.Size = new System.Drawing.Size(346, 180);
            this.groupBox_viewSettings.TabIndex = 2;
            this.groupBox_viewSettings.TabStop = false;
            this.groupBox_viewSettings.Text = global::DradeVik.Resources.TextResources.GetText(2860, "Einstellungen Jahresübersicht");
            // 
            // tableLayoutPanel_viewSettings
            // 
            this.tableLayoutPanel_viewSettings.AutoSize = true;
            this.tableLayoutPanel_viewSettings.ColumnCount = 1;
            this.tableLayoutPanel_viewSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_viewSettings.Controls.Add(this.label_DefaultViewMode, 0, 0);
            this.tableLayoutPanel_viewSettings.Controls.Add(this.comboBox_DefaultViewMode, 0, 1);
            this.tableLayoutPanel_viewSettings.Controls.Add(this.checkBox_preSelectMonth, 0, 2);
            this.tableLayoutPanel_viewSettings.Controls.Add(this.checkBox_showInfringementsArchivView, 0, 5);
            this.tableLayoutPanel_viewSettings.Controls.Add(this.checkBox_StartWithDashboard, 0, 3);
            this.tableLayoutPanel_viewSettings.Controls.Add(this.checkBox_StartWithTodo, 0, 4);
            this.tableLayoutPanel_viewSettings.Controls.Add(this.checkBox_QuickEditPanelEnabled_ArchivView2, 0, 7);
            this.tableLayoutPanel_viewSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_viewSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableLayoutPanel_viewSettings.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel_viewSettings.Name = "tableLayoutPanel_viewSettings";
            this.tableLayoutPanel_viewSettings.RowCount = 8;
            this.tableLayoutPanel_viewSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_viewSettings.Size = new System.Drawing.Size(340, 161);
            this.tableLayoutPanel_viewSettings.TabIndex = 0;
            // 
            // label_DefaultViewMode
            // 
            this.label_DefaultViewMode.AutoSize = true;
            this.label_DefaultViewMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_DefaultViewMode.Location = new System.Drawing.Point(3, 3);
            this.label_DefaultViewMode.Margin = new System.Windows.Forms.Padding(3);
            this.label_DefaultViewMode.Name = "label_DefaultViewMode";
            this.label_DefaultViewMode.Size = new System.Drawing.Size(334, 13);
            this.label_DefaultViewMode.TabIndex = 0;
            this.label_DefaultViewMode.Text = global::DradeVik.Resources.TextResources.GetText(1511, "Standardübersicht bei Doppelklick");
            this.label_DefaultViewMode.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_DefaultViewMode
            // 
            this.comboBox_DefaultViewMode.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox_DefaultViewMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_DefaultViewMode.FormattingEnabled = true;
            this.comboBox_DefaultViewMode.Location = new System.Drawing.Point(3, 22);
            this.comboBox_DefaultViewMode.Name = "comboBox_DefaultViewMode";
            this.comboBox_DefaultViewMode.Size = new System.Drawing.Size(334, 21);
            this.comboBox_DefaultViewMode.TabIndex = 1;
            this.comboBox_DefaultViewMode.Tag = "SettingsIdx_global";
            // 
            // checkBox_preSelectMonth
            // 
            this.checkBox_preSelectMonth.AutoSize = true;
            this.checkBox_preSelectMonth.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_preSelectMonth.Location = new System.Drawing.Point(3, 49);
            this.checkBox_preSelectMonth.Name = "checkBox_preSelectMonth";
            this.checkBox_preSelectMonth.Size = new System.Drawing.Size(334, 17);
            this.checkBox_preSelectMonth.TabIndex = 2;
            this.checkBox_preSelectMonth.Text = global::DradeVik.Resources.TextResources.GetText(2861, "Letzte 29 Tage vorselektieren");
            this.checkBox_preSelectMonth.UseVisualStyleBackColor = true;
            // 
            // checkBox_showInfringementsArchivView
            // 
            this.checkBox_showInfringementsArchivView.AutoSize = true;
            this.checkBox_showInfringementsArchivView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showInfringementsArchivView.Location = new System.Drawing.Point(3, 118);
            this.checkBox_showInfringementsArchivView.Name = "checkBox_showInfringementsArchivView";
            this.checkBox_showInfringementsArchivView.Size = new System.Drawing.Size(334, 17);
            this.checkBox_showInfringementsArchivView.TabIndex = 5;
            this.checkBox_showInfringementsArchivView.Text = global::DradeVik.Resources.TextResources.GetText(7498, "Übertretungen in Kalender anzeigen");
            this.checkBox_showInfringementsArchivView.UseVisualStyleBackColor = true;
            // 
            // checkBox_StartWithDashboard
            // 
            this.checkBox_StartWithDashboard.AutoSize = true;
            this.checkBox_StartWithDashboard.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_StartWithDashboard.Location = new System.Drawing.Point(3, 72);
            this.checkBox_StartWithDashboard.Name = "checkBox_StartWithDashboard";
            this.checkBox_StartWithDashboard.Size = new System.Drawing.Size(334, 17);
            this.checkBox_StartWithDashboard.TabIndex = 6;
            this.checkBox_StartWithDashboard.Text = global::DradeVik.Resources.TextResources.GetText(8269, "Dashboard beim Programmstart öffnen");
            this.checkBox_StartWithDashboard.UseVisualStyleBackColor = true;
            // 
            // checkBox_StartWithTodo
            // 
            this.checkBox_StartWithTodo.AutoSize = true;
            this.checkBox_StartWithTodo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_StartWithTodo.Location = new System.Drawing.Point(3, 95);
            this.checkBox_StartWithTodo.Name = "checkBox_StartWithTodo";
            this.checkBox_StartWithTodo.Size = new System.Drawing.Size(334, 17);
            this.checkBox_StartWithTodo.TabIndex = 7;
            this.checkBox_StartWithTodo.Text = global::DradeVik.Resources.TextResources.GetText(8382, "Aufgabenliste beim Programmstart öffnen");
            this.checkBox_StartWithTodo.UseVisualStyleBackColor = true;
            // 
            // checkBox_QuickEditPanelEnabled_ArchivView2
            // 
            this.checkBox_QuickEditPanelEnabled_ArchivView2.AutoSize = true;
            this.checkBox_QuickEditPanelEnabled_ArchivView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_QuickEditPanelEnabled_ArchivView2.Location = new System.Drawing.Point(3, 141);
            this.checkBox_QuickEditPanelEnabled_ArchivView2.Name = "checkBox_QuickEditPanelEnabled_ArchivView2";
            this.checkBox_QuickEditPanelEnabled_ArchivView2.Size = new System.Drawing.Size(334, 17);
            this.checkBox_QuickEditPanelEnabled_ArchivView2.TabIndex = 8;
            this.checkBox_QuickEditPanelEnabled_ArchivView2.Text = global::DradeVik.Resources.TextResources.GetText(8582, "Schnell-Aktionsleiste anzeigen");
            this.checkBox_QuickEditPanelEnabled_ArchivView2.UseVisualStyleBackColor = true;
            // 
            // groupBox_detailSettings
            // 
            this.groupBox_detailSettings.AutoSize = true;
            this.groupBox_detailSettings.Controls.Add(this.tableLayoutPanel_detailSettings);
            this.groupBox_detailSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_detailSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_detailSettings.Location = new System.Drawing.Point(3, 235);
            this.groupBox_detailSettings.Name = "groupBox_detailSettings";
            this.groupBox_detailSettings.Size = new System.Drawing.Size(346, 259);
            this.groupBox_detailSettings.TabIndex = 3;
            this.groupBox_detailSettings.TabStop = false;
            this.groupBox_detailSettings.Text = global::DradeVik.Resources.TextResources.GetText(8709, "Einstellungen Tagesgrafik");
            // 
            // tableLayoutPanel_detailSettings
            // 
            this.tableLayoutPanel_detailSettings.AutoSize = true;
            this.tableLayoutPanel_detailSettings.ColumnCount = 1;
            this.tableLayoutPanel_detailSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_detailSettings.Controls.Add(this.checkBox_showAlpha, 0, 0);
            this.tableLayoutPanel_detailSettings.Controls.Add(this.checkBox_showNotDefinedTimes, 0, 1);
            this.tableLayoutPanel_detailSettings.Controls.Add(this.checkBox_HideTimeScaleInGraphic, 0, 2);
            this.tableLayoutPanel_detailSettings.Controls.Add(this.checkBox_showRestTimeArrowInGraphic, 0, 3);
            this.tableLayoutPanel_detailSettings.Controls.Add(this.label_schemaRGBB, 0, 4);
            this.tableLayoutPanel_detailSettings.Controls.Add(this.tableLayoutPanel2, 0, 5);
            this.tableLayoutPanel_detailSettings.Controls.Add(this.checkBox_ShowBreaksFilled, 0, 7);
            this.tableLayoutPanel_detailSettings.Controls.Add(this.checkBox_FillBreaksOutsideShift, 0, 8);
            this.tableLayoutPanel_detailSettings.Controls.Add(this.checkBox_QuickEditPanelEnabled_AnalyseView2, 0, 9);
            this.tableLayoutPanel_detailSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_detailSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableLayoutPanel_detailSettings.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel_detailSettings.Name = "tableLayoutPanel_detailSettings";
            this.tableLayoutPanel_detailSettings.RowCount = 10;
            this.tableLayoutPanel_detailSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_detailSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_detailSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_detailSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_detailSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_detailSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_detailSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_detailSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_detailSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_detailSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_detailSettings.Size = new System.Drawing.Size(340, 240);
            this.tableLayoutPanel_detailSettings.TabIndex = 0;
            // 
            // checkBox_showAlpha
            // 
            this.checkBox_showAlpha.AutoSize = true;
            this.checkBox_showAlpha.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showAlpha.Location = new System.Drawing.Point(3, 3);
            this.checkBox_showAlpha.Name = "checkBox_showAlpha";
            this.checkBox_showAlpha.Size = new System.Drawing.Size(334, 17);
            this.checkBox_showAlpha.TabIndex = 0;
            this.checkBox_showAlpha.Text = global::DradeVik.Resources.TextResources.GetText(2910, "Balken im Zeitstrahl transparent darstellen");
            this.checkBox_showAlpha.UseVisualStyleBackColor = true;
            // 
            // checkBox_showNotDefinedTimes
            // 
            this.checkBox_showNotDefinedTimes.AutoSize = true;
            this.checkBox_showNotDefinedTimes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showNotDefinedTimes.Location = new System.Drawing.Point(3, 26);
            this.checkBox_showNotDefinedTimes.Name = "checkBox_showNotDefinedTimes";
            this.checkBox_showNotDefinedTimes.Size = new System.Drawing.Size(334, 17);
            this.checkBox_showNotDefinedTimes.TabIndex = 1;
            this.checkBox_showNotDefinedTimes.Text = global::DradeVik.Resources.TextResources.GetText(8710, "Nicht nachgewiesene Zeiten anzeigen");
            this.checkBox_showNotDefinedTimes.UseVisualStyleBackColor = true;
            // 
            // checkBox_HideTimeScaleInGraphic
            // 
            this.checkBox_HideTimeScaleInGraphic.AutoSize = true;
            this.checkBox_HideTimeScaleInGraphic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_HideTimeScaleInGraphic.Location = new System.Drawing.Point(3, 49);
            this.checkBox_HideTimeScaleInGraphic.Name = "checkBox_HideTimeScaleInGraphic";
            this.checkBox_HideTimeScaleInGraphic.Size = new System.Drawing.Size(334, 17);
            this.checkBox_HideTimeScaleInGraphic.TabIndex = 2;
            this.checkBox_HideTimeScaleInGraphic.Text = global::DradeVik.Resources.TextResources.GetText(7081, "Zeitskala ausblenden");
            this.checkBox_HideTimeScaleInGraphic.UseVisualStyleBackColor = true;
            // 
            // checkBox_showRestTimeArrowInGraphic
            // 
            this.checkBox_showRestTimeArrowInGraphic.AutoSize = true;
            this.checkBox_showRestTimeArrowInGraphic.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showRestTimeArrowInGraphic.Location = new System.Drawing.Point(3, 72);
            this.checkBox_showRestTimeArrowInGraphic.Name = "checkBox_showRestTimeArrowInGraphic";
            this.checkBox_showRestTimeArrowInGraphic.Size = new System.Drawing.Size(334, 17);
            this.checkBox_showRestTimeArrowInGraphic.TabIndex = 3;
            this.checkBox_showRestTimeArrowInGraphic.Text = global::DradeVik.Resources.TextResources.GetText(7218, "Ende der Ruhezeit 24/30 anzeigen");
            this.checkBox_showRestTimeArrowInGraphic.UseVisualStyleBackColor = true;
            // 
            // label_schemaRGBB
            // 
            this.label_schemaRGBB.AutoSize = true;
            this.label_schemaRGBB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_schemaRGBB.Location = new System.Drawing.Point(3, 95);
            this.label_schemaRGBB.Margin = new System.Windows.Forms.Padding(3);
            this.label_schemaRGBB.Name = "label_schemaRGBB";
            this.label_schemaRGBB.Size = new System.Drawing.Size(334, 13);
            this.label_schemaRGBB.TabIndex = 4;
            this.label_schemaRGBB.Text = global::DradeVik.Resources.TextResources.GetText(4729, "Farbschema Graphikdarstellung");
            this.label_schemaRGBB.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 6;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel2.Controls.Add(this.panel_break1, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel_standby1, 3, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel_work1, 2, 0);
            this.tableLayoutPanel2.Controls.Add(this.radioButton_SchemaRGBB, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel_drive1, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.panel_break2, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel_standby2, 3, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel_work2, 2, 1);
            this.tableLayoutPanel2.Controls.Add(this.panel_drive2, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.radioButton_SchemaRBGG, 0, 1);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 111);
            this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(340, 60);
            this.tableLayoutPanel2.TabIndex = 5;
            // 
            // panel_break1
            // 
            this.panel_break1.BackColor = System.Drawing.Color.Blue;
            this.panel_break1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_break1.Controls.Add(this.label_break1);
            this.panel_break1.Location = new System.Drawing.Point(264, 3);
            this.panel_break1.Name = "panel_break1";
            this.panel_break1.Size = new System.Drawing.Size(71, 24);
            this.panel_break1.TabIndex = 4;
            // 
            // label_break1
            // 
            this.label_break1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_break1.ForeColor = System.Drawing.Color.White;
            this.label_break1.Location = new System.Drawing.Point(0, 0);
            this.label_break1.Name = "label_break1";
            this.label_break1.Size = new System.Drawing.Size(69, 22);
            this.label_break1.TabIndex = 0;
            this.label_break1.Text = global::DradeVik.Resources.TextResources.GetText(102, "Pause");
            this.label_break1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel_standby1
            // 
            this.panel_standby1.BackColor = System.Drawing.Color.Peru;
            this.panel_standby1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_standby1.Controls.Add(this.label_standby1);
            this.panel_standby1.Location = new System.Drawing.Point(187, 3);
            this.panel_standby1.Name = "panel_standby1";
            this.panel_standby1.Size = new System.Drawing.Size(71, 24);
            this.panel_standby1.TabIndex = 3;
            // 
            // label_standby1
            // 
            this.label_standby1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_standby1.ForeColor = System.Drawing.Color.White;
            this.label_standby1.Location = new System.Drawing.Point(0, 0);
            this.label_standby1.Name = "label_standby1";
            this.label_standby1.Size = new System.Drawing.Size(69, 22);
            this.label_standby1.TabIndex = 0;
            this.label_standby1.Text = global::DradeVik.Resources.TextResources.GetText(4728, "Bereitsch.");
            this.label_standby1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel_work1
            // 
            this.panel_work1.BackColor = System.Drawing.Color.ForestGreen;
            this.panel_work1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_work1.Controls.Add(this.label_work1);
            this.panel_work1.Location = new System.Drawing.Point(110, 3);
            this.panel_work1.Name = "panel_work1";
            this.panel_work1.Size = new System.Drawing.Size(71, 24);
            this.panel_work1.TabIndex = 2;
            // 
            // label_work1
            // 
            this.label_work1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_work1.ForeColor = System.Drawing.Color.White;
            this.label_work1.Location = new System.Drawing.Point(0, 0);
            this.label_work1.Name = "label_work1";
            this.label_work1.Size = new System.Drawing.Size(69, 22);
            this.label_work1.TabIndex = 0;
            this.label_work1.Text = global::DradeVik.Resources.TextResources.GetText(80, "Arbeit");
            this.label_work1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // radioButton_SchemaRGBB
            // 
            this.radioButton_SchemaRGBB.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_SchemaRGBB.Checked = true;
            this.radioButton_SchemaRGBB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioButton_SchemaRGBB.Location = new System.Drawing.Point(3, 3);
            this.radioButton_SchemaRGBB.Name = "radioButton_SchemaRGBB";
            this.radioButton_SchemaRGBB.Size = new System.Drawing.Size(24, 24);
            this.radioButton_SchemaRGBB.TabIndex = 0;
            this.radioButton_SchemaRGBB.TabStop = true;
            this.radioButton_SchemaRGBB.UseVisualStyleBackColor = true;
            // 
            // panel_drive1
            // 
            this.panel_drive1.BackColor = System.Drawing.Color.Red;
            this.panel_drive1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_drive1.Controls.Add(this.label_drive1);
            this.panel_drive1.Location = new System.Drawing.Point(33, 3);
            this.panel_drive1.Name = "panel_drive1";
            this.panel_drive1.Size = new System.Drawing.Size(71, 24);
            this.panel_drive1.TabIndex = 1;
            // 
            // label_drive1
            // 
            this.label_drive1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_drive1.ForeColor = System.Drawing.Color.White;
            this.label_drive1.Location = new System.Drawing.Point(0, 0);
            this.label_drive1.Name = "label_drive1";
            this.label_drive1.Size = new System.Drawing.Size(69, 22);
            this.label_drive1.TabIndex = 0;
            this.label_drive1.Text = global::DradeVik.Resources.TextResources.GetText(100, "Fahrt");
            this.label_drive1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel_break2
            // 
            this.panel_break2.BackColor = System.Drawing.Color.ForestGreen;
            this.panel_break2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_break2.Controls.Add(this.label_break2);
            this.panel_break2.Location = new System.Drawing.Point(264, 33);
            this.panel_break2.Name = "panel_break2";
            this.panel_break2.Size = new System.Drawing.Size(71, 24);
            this.panel_break2.TabIndex = 5;
            // 
            // label_break2
            // 
            this.label_break2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_break2.ForeColor = System.Drawing.Color.White;
            this.label_break2.Location = new System.Drawing.Point(0, 0);
            this.label_break2.Name = "label_break2";
            this.label_break2.Size = new System.Drawing.Size(69, 22);
            this.label_break2.TabIndex = 0;
            this.label_break2.Text = global::DradeVik.Resources.TextResources.GetText(102, "Pause");
            this.label_break2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel_standby2
            // 
            this.panel_standby2.BackColor = System.Drawing.Color.Peru;
            this.panel_standby2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_standby2.Controls.Add(this.label_standby2);
            this.panel_standby2.Location = new System.Drawing.Point(187, 33);
            this.panel_standby2.Name = "panel_standby2";
            this.panel_standby2.Size = new System.Drawing.Size(71, 24);
            this.panel_standby2.TabIndex = 4;
            // 
            // label_standby2
            // 
            this.label_standby2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_standby2.ForeColor = System.Drawing.Color.White;
            this.label_standby2.Location = new System.Drawing.Point(0, 0);
            this.label_standby2.Name = "label_standby2";
            this.label_standby2.Size = new System.Drawing.Size(69, 22);
            this.label_standby2.TabIndex = 0;
            this.label_standby2.Text = global::DradeVik.Resources.TextResources.GetText(4728, "Bereitsch.");
            this.label_standby2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel_work2
            // 
            this.panel_work2.BackColor = System.Drawing.Color.Blue;
            this.panel_work2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_work2.Controls.Add(this.label_work2);
            this.panel_work2.Location = new System.Drawing.Point(110, 33);
            this.panel_work2.Name = "panel_work2";
            this.panel_work2.Size = new System.Drawing.Size(71, 24);
            this.panel_work2.TabIndex = 3;
            // 
            // label_work2
            // 
            this.label_work2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_work2.ForeColor = System.Drawing.Color.White;
            this.label_work2.Location = new System.Drawing.Point(0, 0);
            this.label_work2.Name = "label_work2";
            this.label_work2.Size = new System.Drawing.Size(69, 22);
            this.label_work2.TabIndex = 0;
            this.label_work2.Text = global::DradeVik.Resources.TextResources.GetText(80, "Arbeit");
            this.label_work2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // panel_drive2
            // 
            this.panel_drive2.BackColor = System.Drawing.Color.Red;
            this.panel_drive2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_drive2.Controls.Add(this.label_drive2);
            this.panel_drive2.Location = new System.Drawing.Point(33, 33);
            this.panel_drive2.Name = "panel_drive2";
            this.panel_drive2.Size = new System.Drawing.Size(71, 24);
            this.panel_drive2.TabIndex = 2;
            // 
            // label_drive2
            // 
            this.label_drive2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_drive2.ForeColor = System.Drawing.Color.White;
            this.label_drive2.Location = new System.Drawing.Point(0, 0);
            this.label_drive2.Name = "label_drive2";
            this.label_drive2.Size = new System.Drawing.Size(69, 22);
            this.label_drive2.TabIndex = 0;
            this.label_drive2.Text = global::DradeVik.Resources.TextResources.GetText(100, "Fahrt");
            this.label_drive2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // radioButton_SchemaRBGG
            // 
            this.radioButton_SchemaRBGG.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.radioButton_SchemaRBGG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioButton_SchemaRBGG.Location = new System.Drawing.Point(3, 33);
            this.radioButton_SchemaRBGG.Name = "radioButton_SchemaRBGG";
            this.radioButton_SchemaRBGG.Size = new System.Drawing.Size(24, 24);
            this.radioButton_SchemaRBGG.TabIndex = 0;
            this.radioButton_SchemaRBGG.TabStop = true;
            this.radioButton_SchemaRBGG.UseVisualStyleBackColor = true;
            // 
            // checkBox_ShowBreaksFilled
            // 
            this.checkBox_ShowBreaksFilled.AutoSize = true;
            this.checkBox_ShowBreaksFilled.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_ShowBreaksFilled.Location = new System.Drawing.Point(3, 174);
            this.checkBox_ShowBreaksFilled.Name = "checkBox_ShowBreaksFilled";
            this.checkBox_ShowBreaksFilled.Size = new System.Drawing.Size(334, 17);
            this.checkBox_ShowBreaksFilled.TabIndex = 7;
            this.checkBox_ShowBreaksFilled.Text = global::DradeVik.Resources.TextResources.GetText(5537, "Pausen ausgefüllt darstellen");
            this.checkBox_ShowBreaksFilled.UseVisualStyleBackColor = true;
            this.checkBox_ShowBreaksFilled.CheckedChanged += new System.EventHandler(this.checkBox_ShowBreaksFilled_CheckedChanged);
            // 
            // checkBox_FillBreaksOutsideShift
            // 
            this.checkBox_FillBreaksOutsideShift.AutoSize = true;
            this.checkBox_FillBreaksOutsideShift.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_FillBreaksOutsideShift.Enabled = false;
            this.checkBox_FillBreaksOutsideShift.Location = new System.Drawing.Point(20, 197);
            this.checkBox_FillBreaksOutsideShift.Margin = new System.Windows.Forms.Padding(20, 3, 3, 3);
            this.checkBox_FillBreaksOutsideShift.Name = "checkBox_FillBreaksOutsideShift";
            this.checkBox_FillBreaksOutsideShift.Size = new System.Drawing.Size(317, 17);
            this.checkBox_FillBreaksOutsideShift.TabIndex = 8;
            this.checkBox_FillBreaksOutsideShift.Text = global::DradeVik.Resources.TextResources.GetText(8188, "Auch ausserhalb der Schicht wenn Karte gesteckt");
            this.checkBox_FillBreaksOutsideShift.UseVisualStyleBackColor = true;
            // 
            // checkBox_QuickEditPanelEnabled_AnalyseView2
            // 
            this.checkBox_QuickEditPanelEnabled_AnalyseView2.AutoSize = true;
            this.checkBox_QuickEditPanelEnabled_AnalyseView2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_QuickEditPanelEnabled_AnalyseView2.Location = new System.Drawing.Point(3, 220);
            this.checkBox_QuickEditPanelEnabled_AnalyseView2.Name = "checkBox_QuickEditPanelEnabled_AnalyseView2";
            this.checkBox_QuickEditPanelEnabled_AnalyseView2.Size = new System.Drawing.Size(334, 17);
            this.checkBox_QuickEditPanelEnabled_AnalyseView2.TabIndex = 9;
            this.checkBox_QuickEditPanelEnabled_AnalyseView2.Text = global::DradeVik.Resources.TextResources.GetText(8582, "Schnell-Aktionsleiste anzeigen");
            this.checkBox_QuickEditPanelEnabled_AnalyseView2.UseVisualStyleBackColor = true;
            // 
            // groupBox_timezoneSettings
            // 
            this.groupBox_timezoneSettings.AutoSize = true;
            this.groupBox_timezoneSettings.Controls.Add(this.tableLayoutPanel_timezoneSettings);
            this.groupBox_timezoneSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox_timezoneSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_timezoneSettings.Location = new System.Drawing.Point(3, 500);
            this.groupBox_timezoneSettings.Name = "groupBox_timezoneSettings";
            this.groupBox_timezoneSettings.Size = new System.Drawing.Size(346, 75);
            this.groupBox_timezoneSettings.TabIndex = 4;
            this.groupBox_timezoneSettings.TabStop = false;
            this.groupBox_timezoneSettings.Text = global::DradeVik.Resources.TextResources.GetText(8711, "Einstellungen Zeitzonen");
            // 
            // tableLayoutPanel_timezoneSettings
            // 
            this.tableLayoutPanel_timezoneSettings.AutoSize = true;
            this.tableLayoutPanel_timezoneSettings.ColumnCount = 1;
            this.tableLayoutPanel_timezoneSettings.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel_timezoneSettings.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel_timezoneSettings.Controls.Add(this.checkBox_showUTC, 0, 1);
            this.tableLayoutPanel_timezoneSettings.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel_timezoneSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tableLayoutPanel_timezoneSettings.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel_timezoneSettings.Name = "tableLayoutPanel_timezoneSettings";
            this.tableLayoutPanel_timezoneSettings.RowCount = 2;
            this.tableLayoutPanel_timezoneSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_timezoneSettings.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel_timezoneSettings.Size = new System.Drawing.Size(340, 56);
            this.tableLayoutPanel_timezoneSettings.TabIndex = 0;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.label_timezone, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.comboBox_userTimeZone, 1, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(334, 27);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // label_timezone
            // 
            this.label_timezone.AutoSize = true;
            this.label_timezone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label_timezone.Location = new System.Drawing.Point(3, 3);
            this.label_timezone.Margin = new System.Windows.Forms.Padding(3);
            this.label_timezone.Name = "label_timezone";
            this.label_timezone.Size = new System.Drawing.Size(59, 21);
            this.label_timezone.TabIndex = 0;
            this.label_timezone.Text = global::DradeVik.Resources.TextResources.GetText(3655, "Zeitzone:");
            this.label_timezone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // comboBox_userTimeZone
            // 
            this.comboBox_userTimeZone.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBox_userTimeZone.FormattingEnabled = true;
            this.comboBox_userTimeZone.Location = new System.Drawing.Point(68, 3);
            this.comboBox_userTimeZone.Name = "comboBox_userTimeZone";
            this.comboBox_userTimeZone.Size = new System.Drawing.Size(263, 21);
            this.comboBox_userTimeZone.TabIndex = 1;
            // 
            // checkBox_showUTC
            // 
            this.checkBox_showUTC.AutoSize = true;
            this.checkBox_showUTC.Dock = System.Windows.Forms.DockStyle.Fill;
            this.checkBox_showUTC.Location = new System.Drawing.Point(3, 36);
            this.checkBox_showUTC.Name = "checkBox_showUTC";
            this.checkBox_showUTC.Size = new System.Drawing.Size(334, 17);
            this.checkBox_showUTC.TabIndex = 1;
            this.checkBox_showUTC.Text = global::DradeVik.Resources.TextResources.GetText(8383, "Anzeige und Berechnungen in UTC Zeit");
            this.checkBox_showUTC.UseVisualStyleBackColor = true;
            this.checkBox_showUTC.CheckedChanged += new System.EventHandler(this.checkBox_showUTC_CheckedChanged);
            // 
            // ViewSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.MinimumSize = new System.Drawing.Size(365, 0);
            this.Name = "ViewSettings";
            this.Padding = new System.Windows.Forms.Padding(3, 3, 10, 3);
            this.Size = new System.Drawing.Size(365, 590);
            this.Load += new System.EventHandler(this.ViewSettings_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox_viewSettings.ResumeLayout(false);
            this.groupBox_viewSettings.PerformLayout();
            this.tableLayoutPanel_viewSettings.ResumeLayout(false);
            this.tableLayoutPanel_viewSettings.PerformLayout();
            this.groupBox_detailSettings.ResumeLayout(false);
            this.groupBox_detailSettings.PerformLayout();
            this.tableLayoutPanel_detailSettings.ResumeLayout(false);
            this.tableLayoutPanel_detailSettings.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.panel_break1.ResumeLayout(false);
            this.panel_standby1.ResumeLayout(false);
            this.panel_work1.ResumeLayout(false);
            this.panel_drive1.ResumeLayout(false);
            this.panel_break2.ResumeLayout(false);
            this.panel_standby2.ResumeLayout(false);
            this.panel_work2.ResumeLayout(false);
            this.panel_drive2.ResumeLayout(false);
            this.groupBox_timezoneSettings.ResumeLayout(false);
            this.groupBox_timezoneSettings.PerformLayout();
            this.tableLayoutPanel_timezoneSettings.ResumeLayout(false);
            this.tableLayoutPanel_timezoneSettings.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label label_lang;
        private System.Windows.Forms.ComboBox comboBox_lang;
        private System.Windows.Forms.GroupBox groupBox_viewSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_viewSettings;
        private System.Windows.Forms.Label label_DefaultViewMode;
        private System.Windows.Forms.ComboBox comboBox_DefaultViewMode;
        private System.Windows.Forms.CheckBox checkBox_preSelectMonth;
        private System.Windows.Forms.CheckBox checkBox_showInfringementsArchivView;
        private System.Windows.Forms.CheckBox checkBox_StartWithDashboard;
        private System.Windows.Forms.CheckBox checkBox_StartWithTodo;
        private System.Windows.Forms.GroupBox groupBox_detailSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_detailSettings;
        private System.Windows.Forms.CheckBox checkBox_showAlpha;
        private System.Windows.Forms.CheckBox checkBox_showNotDefinedTimes;
        private System.Windows.Forms.CheckBox checkBox_HideTimeScaleInGraphic;
        private System.Windows.Forms.CheckBox checkBox_showRestTimeArrowInGraphic;
        private System.Windows.Forms.Label label_schemaRGBB;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.RadioButton radioButton_SchemaRGBB;
        private System.Windows.Forms.RadioButton radioButton_SchemaRBGG;
        private System.Windows.Forms.Panel panel_drive1;
        private System.Windows.Forms.Label label_drive1;
        private System.Windows.Forms.Panel panel_break1;
        private System.Windows.Forms.Label label_break1;
        private System.Windows.Forms.Panel panel_standby1;
        private System.Windows.Forms.Label label_standby1;
        private System.Windows.Forms.Panel panel_work1;
        private System.Windows.Forms.Label label_work1;
        private System.Windows.Forms.Panel panel_break2;
        private System.Windows.Forms.Label label_break2;
        private System.Windows.Forms.Panel panel_standby2;
        private System.Windows.Forms.Label label_standby2;
        private System.Windows.Forms.Panel panel_work2;
        private System.Windows.Forms.Label label_work2;
        private System.Windows.Forms.Panel panel_drive2;
        private System.Windows.Forms.Label label_drive2;
        private System.Windows.Forms.CheckBox checkBox_ShowBreaksFilled;
        private System.Windows.Forms.CheckBox checkBox_FillBreaksOutsideShift;
        private System.Windows.Forms.GroupBox groupBox_timezoneSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel_timezoneSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Label label_timezone;
        private System.Windows.Forms.ComboBox comboBox_userTimeZone;
        private System.Windows.Forms.CheckBox checkBox_showUTC;
        private System.Windows.Forms.CheckBox checkBox_QuickEditPanelEnabled_ArchivView2;
        private System.Windows.Forms.CheckBox checkBox_QuickEditPanelEnabled_AnalyseView2;
    }
}
