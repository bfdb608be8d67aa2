/*
 * Creates, positions and wires the day view's controls, timers, menus and tray icon.
 */
using DradeVik.Resources;
using System;
using System.Windows.Forms;

namespace TachoPlus.Personal
{
    public partial class FormPersonal2 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Layout stays suspended until every control is configured, then resumes once.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.ToolStrip toolStrip_EmbeddedButtons;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPersonal2));
            this.toolStripButton_manual = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_Info = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_cardReader = new System.Windows.Forms.ToolStripButton();
            this.toolStripMenuItem_Close = new System.Windows.Forms.ToolStripMenuItem();
            this.pn_Rahmen = new System.Windows.Forms.Panel();
            this.panel_RemainingTimes = new System.Windows.Forms.Panel();
            this.monthCalendar = new System.Windows.Forms.MonthCalendar();
            this.timer_splash = new System.Windows.Forms.Timer(this.components);
            this.timer_Anmerkung_changed = new System.Windows.Forms.Timer(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.comboBoxDebugViewModes = new System.Windows.Forms.ComboBox();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.bt_settings = new System.Windows.Forms.Button();
            this.bt_close = new System.Windows.Forms.Button();
            this.timer_datechange_refresh = new System.Windows.Forms.Timer(this.components);
            this.checkBox_Detail = new System.Windows.Forms.CheckBox();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.timer_checkforFile = new System.Windows.Forms.Timer(this.components);
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.contextMenuStrip_NotifyIcon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStrip_top = new System.Windows.Forms.ToolStrip();
            this.toolStrip_mainTop = new System.Windows.Forms.ToolStrip();
            this.toolStripButton_menu1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_menu2 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_menu3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_menu4 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton_menu5 = new System.Windows.Forms.ToolStripButton();
            this.panel_toolbox = new System.Windows.Forms.Panel();
            this.bt_Sum1 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.anzDatum = new System.Windows.Forms.TextBox();
            this.bt_DateP = new System.Windows.Forms.Button();
            this.bt_DateM = new System.Windows.Forms.Button();
            this.bt_DateCalender = new System.Windows.Forms.Button();
            this.panel_TimeSelection = new System.Windows.Forms.Panel();
            this.bt_Reset1 = new System.Windows.Forms.Button();
            this.label_starttime = new System.Windows.Forms.Label();
            this.button_Sum = new System.Windows.Forms.Button();
            this.anzVon = new System.Windows.Forms.TextBox();
            this.tx_Sum1 = new System.Windows.Forms.TextBox();
            this.button_StartTimeUp = new System.Windows.Forms.Button();
            this.tx_Duration = new System.Windows.Forms.TextBox();
            this.button_StartTimeDown = new System.Windows.Forms.Button();
            this.anzBis = new System.Windows.Forms.TextBox();
            this.button_EndTimeDown = new System.Windows.Forms.Button();
            this.label_endtime = new System.Windows.Forms.Label();
            this.button_EndTimeUp = new System.Windows.Forms.Button();
            this.panel_instantDisplay = new System.Windows.Forms.Panel();
            this.pictureBox_Standby2 = new System.Windows.Forms.PictureBox();
            this.pictureBox_Work2 = new System.Windows.Forms.PictureBox();
            this.pictureBox_Drive2 = new System.Windows.Forms.PictureBox();
            this.textBox_TotalWork = new System.Windows.Forms.TextBox();
            this.textBox_dDrive = new System.Windows.Forms.TextBox();
            this.textBox_dWork = new System.Windows.Forms.TextBox();
            this.textBox_dStandby = new System.Windows.Forms.TextBox();
            this.textBox_dPause = new System.Windows.Forms.TextBox();
            this.pictureBox_pause = new System.Windows.Forms.PictureBox();
            this.pictureBox_standby = new System.Windows.Forms.PictureBox();
            this.pictureBox_work = new System.Windows.Forms.PictureBox();
            this.pictureBox_drive = new System.Windows.Forms.PictureBox();
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.pn_zf = new DradeVik.Tplus.controls.FlickerFreeControl();
            this._txtBoxInfo = new System.Windows.Forms.TextBox();
            this.tbUebertretung = new System.Windows.Forms.TextBox();
            this.lb_InfringementMax = new System.Windows.Forms.Label();
            this.pn_cursorLine = new System.Windows.Forms.Panel();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            toolStrip_EmbeddedButtons = new System.Windows.Forms.ToolStrip();
            toolStrip_EmbeddedButtons.SuspendLayout();
            this.pn_Rahmen.SuspendLayout();
            this.contextMenuStrip_NotifyIcon.SuspendLayout();
            this.toolStrip_mainTop.SuspendLayout();
            this.panel_toolbox.SuspendLayout();
            this.bt_Sum1.SuspendLayout();
            this.panel_TimeSelection.SuspendLayout();
            this.panel_instantDisplay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Standby2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Work2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Drive2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_pause)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_standby)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_work)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_drive)).BeginInit();
            this.toolStripContainer1.SuspendLayout();
            this.pn_zf.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip_EmbeddedButtons
            // 
            toolStrip_EmbeddedButtons.AllowItemReorder = true;
            toolStrip_EmbeddedButtons.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
            toolStrip_EmbeddedButtons.AutoSize = false;
            toolStrip_EmbeddedButtons.BackColor = System.Drawing.Color.Transparent;
            toolStrip_EmbeddedButtons.Dock = System.Windows.Forms.DockStyle.None;
            toolStrip_EmbeddedButtons.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            toolStrip_EmbeddedButtons.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            toolStrip_EmbeddedButtons.ImageScalingSize = new System.Drawing.Size(48, 48);
            toolStrip_EmbeddedButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_manual,
            this.toolStripButton_Info,
            this.toolStripButton_cardReader});
            toolStrip_EmbeddedButtons.Location = new System.Drawing.Point(457, 8);
            toolStrip_EmbeddedButtons.Name = "toolStrip";
            toolStrip_EmbeddedButtons.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            toolStrip_EmbeddedButtons.ShowItemToolTips = false;
            toolStrip_EmbeddedButtons.Size = new System.Drawing.Size(517, 71);
            toolStrip_EmbeddedButtons.Stretch = true;
            toolStrip_EmbeddedButtons.TabIndex = 55;
            toolStrip_EmbeddedButtons.Visible = false;
            // 
            // toolStripButton_manual
            // 
            this.toolStripButton_manual.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_manual.Image")));
            this.toolStripButton_manual.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton_manual.ImageTransparentColor = System.Drawing.Color.Silver;
            this.toolStripButton_manual.Name = "toolStripButton_manual";
            this.toolStripButton_manual.Size = new System.Drawing.Size(150, 68);
            this.toolStripButton_manual.Text = TextResources.GetText(2989, "Handbuch lesen");
            // 
            // toolStripButton_Info
            // 
            this.toolStripButton_Info.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_Info.Image")));
            this.toolStripButton_Info.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton_Info.ImageTransparentColor = System.Drawing.Color.Red;
            this.toolStripButton_Info.Name = "toolStripButton_Info";
            this.toolStripButton_Info.Size = new System.Drawing.Size(143, 68);
            this.toolStripButton_Info.Text = TextResources.GetText(2990, "Infos anzeigen");
            // 
            // toolStripButton_cardReader
            // 
            this.toolStripButton_cardReader.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_cardReader.Image")));
            this.toolStripButton_cardReader.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripButton_cardReader.ImageTransparentColor = System.Drawing.Color.White;
            this.toolStripButton_cardReader.Name = "toolStripButton_cardReader";
            this.toolStripButton_cardReader.Size = new System.Drawing.Size(180, 68);
            this.toolStripButton_cardReader.Text = TextResources.GetText(2991, "Kartenleser bestellen");
            // 
            // toolStripMenuItem_Close
            // 
            this.toolStripMenuItem_Close.Name = "toolStripMenuItem_Close";
            this.toolStripMenuItem_Close.Size = new System.Drawing.Size(120, 22);
            this.toolStripMenuItem_Close.Text = TextResources.GetText(770, "Beenden");
            // 
            // pn_Rahmen
            // 
            this.pn_Rahmen.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.pn_Rahmen.AutoScroll = true;
            this.pn_Rahmen.BackColor = System.Drawing.Color.White;
            this.pn_Rahmen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pn_Rahmen.Controls.Add(this.panel_RemainingTimes);
            this.pn_Rahmen.Controls.Add(this.pn_zf);
            this.pn_Rahmen.Location = new System.Drawing.Point(2, 111);
            this.pn_Rahmen.Name = "pn_Rahmen";
            this.pn_Rahmen.Size = new System.Drawing.Size(1011, 678);
            this.pn_Rahmen.TabIndex = 1;
            this.pn_Rahmen.Layout += new System.Windows.Forms.LayoutEventHandler(this.pn_Rahmen_Layout);
            this.pn_Rahmen.MouseEnter += new System.EventHandler(this.OnMouseEnter_pn_Rahmen);
            // 
            // panel_RemainingTimes
            // 
            this.panel_RemainingTimes.BackColor = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(255)), ((byte)(192)));
            this.panel_RemainingTimes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_RemainingTimes.Location = new System.Drawing.Point(367, 136);
            this.panel_RemainingTimes.Name = "panel_RemainingTimes";
            this.panel_RemainingTimes.Size = new System.Drawing.Size(218, 161);
            this.panel_RemainingTimes.TabIndex = 3;
            this.panel_RemainingTimes.Visible = false;
            // 
            // monthCalendar
            // 
            this.monthCalendar.BackColor = System.Drawing.SystemColors.Info;
            this.monthCalendar.Cursor = System.Windows.Forms.Cursors.Hand;
            this.monthCalendar.Location = new System.Drawing.Point(563, -6);
            this.monthCalendar.MaxDate = new System.DateTime(2050, 12, 31, 0, 0, 0, 0);
            this.monthCalendar.MinDate = new System.DateTime(1990, 1, 1, 0, 0, 0, 0);
            this.monthCalendar.Name = "monthCalendar";
            this.monthCalendar.ShowWeekNumbers = true;
            this.monthCalendar.TabIndex = 44;
            this.monthCalendar.Visible = false;
            this.monthCalendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar_DateSelected);
            // 
            // timer_splash
            // 
            this.timer_splash.Interval = 1000;
            this.timer_splash.Tick += new System.EventHandler(this.timer_splash_Tick);
            // 
            // timer_Anmerkung_changed
            // 
            this.timer_Anmerkung_changed.Interval = 500;
            this.timer_Anmerkung_changed.Tick += new System.EventHandler(this.timer_Anmerkung_changed_Tick);
            // 
            // comboBoxDebugViewModes
            // 
            this.comboBoxDebugViewModes.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.comboBoxDebugViewModes.FormattingEnabled = true;
            this.comboBoxDebugViewModes.Location = new System.Drawing.Point(6, 80);
            this.comboBoxDebugViewModes.Name = "comboBoxDebugViewModes";
            this.comboBoxDebugViewModes.Size = new System.Drawing.Size(166, 21);
            this.comboBoxDebugViewModes.TabIndex = 5;
            this.comboBoxDebugViewModes.SelectedIndexChanged += new System.EventHandler(this.comboBoxDebugViewModes_SelectedIndexChanged);
            // 
            // saveFileDialog
            // 
            this.saveFileDialog.AddExtension = false;
            // 
            // menuItem1
            // 
            this.menuItem1.Index = -1;
            this.menuItem1.Text = "";
            // 
            // bt_settings
            // 
            this.bt_settings.Location = new System.Drawing.Point(0, 0);
            this.bt_settings.Name = "bt_settings";
            this.bt_settings.Size = new System.Drawing.Size(75, 23);
            this.bt_settings.TabIndex = 0;
            // 
            // bt_close
            // 
            this.bt_close.Location = new System.Drawing.Point(0, 0);
            this.bt_close.Name = "bt_close";
            this.bt_close.Size = new System.Drawing.Size(75, 23);
            this.bt_close.TabIndex = 0;
            // 
            // timer_datechange_refresh
            // 
            this.timer_datechange_refresh.Interval = 666;
            this.timer_datechange_refresh.Tick += new System.EventHandler(this.timer_datechange_refresh_Tick);
            // 
            // checkBox_Detail
            // 
            this.checkBox_Detail.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.checkBox_Detail.Location = new System.Drawing.Point(6, 59);
            this.checkBox_Detail.Name = "checkBox_Detail";
            this.checkBox_Detail.Size = new System.Drawing.Size(166, 18);
            this.checkBox_Detail.TabIndex = 56;
            this.checkBox_Detail.Text = TextResources.GetText(4250, "Detailereignisse anzeigen");
            this.checkBox_Detail.CheckedChanged += new System.EventHandler(this.checkBox_Detail_CheckedChanged);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(23, 22);
            this.toolStripButton2.Text = TextResources.GetText(2993, "toolStripButton2");
            // 
            // timer_checkforFile
            // 
            this.timer_checkforFile.Interval = 5000;
            this.timer_checkforFile.Tick += new System.EventHandler(this.timer_checkforFile_Tick);
            // 
            // notifyIcon
            // 
            this.notifyIcon.BalloonTipIcon = System.Windows.Forms.ToolTipIcon.Info;
            this.notifyIcon.ContextMenuStrip = this.contextMenuStrip_NotifyIcon;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = TextResources.GetText(4429, "notifyIcon");
            // 
            // contextMenuStrip_NotifyIcon
            // 
            this.contextMenuStrip_NotifyIcon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem_Close});
            this.contextMenuStrip_NotifyIcon.Name = "contextMenuStrip_NotifyIcon";
            this.contextMenuStrip_NotifyIcon.Size = new System.Drawing.Size(121, 26);
            // 
            // toolStrip_top
            // 
            this.toolStrip_top.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.toolStrip_top.AutoSize = false;
            this.toolStrip_top.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip_top.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_top.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.toolStrip_top.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_top.Location = new System.Drawing.Point(2, 25);
            this.toolStrip_top.Name = "toolStrip_top";
            this.toolStrip_top.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip_top.Size = new System.Drawing.Size(615, 84);
            this.toolStrip_top.TabIndex = 61;
            this.toolStrip_top.Text = TextResources.GetText(3538, "toolStrip1");
            // 
            // toolStrip_mainTop
            // 
            this.toolStrip_mainTop.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.toolStrip_mainTop.AutoSize = false;
            this.toolStrip_mainTop.BackColor = System.Drawing.Color.DarkGray;
            this.toolStrip_mainTop.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip_mainTop.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.toolStrip_mainTop.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip_mainTop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton_menu1,
            this.toolStripButton_menu2,
            this.toolStripButton_menu3,
            this.toolStripButton_menu4,
            this.toolStripButton_menu5});
            this.toolStrip_mainTop.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.toolStrip_mainTop.Location = new System.Drawing.Point(2, 0);
            this.toolStrip_mainTop.Name = "toolStrip_mainTop";
            this.toolStrip_mainTop.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip_mainTop.Size = new System.Drawing.Size(615, 26);
            this.toolStrip_mainTop.TabIndex = 62;
            this.toolStrip_mainTop.Text = TextResources.GetText(5832, "toolStrip3");
            // 
            // toolStripButton_menu1
            // 
            this.toolStripButton_menu1.Checked = true;
            this.toolStripButton_menu1.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButton_menu1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_menu1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_menu1.Image")));
            this.toolStripButton_menu1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_menu1.Name = "toolStripButton_menu1";
            this.toolStripButton_menu1.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.toolStripButton_menu1.Size = new System.Drawing.Size(47, 23);
            this.toolStripButton_menu1.Text = TextResources.GetText(418, "Datei");
            this.toolStripButton_menu1.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.toolStripButton_menu1.Click += new System.EventHandler(this.toolStripButton_menu1_Click);
            // 
            // toolStripButton_menu2
            // 
            this.toolStripButton_menu2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_menu2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_menu2.Image")));
            this.toolStripButton_menu2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_menu2.Name = "toolStripButton_menu2";
            this.toolStripButton_menu2.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.toolStripButton_menu2.Size = new System.Drawing.Size(61, 23);
            this.toolStripButton_menu2.Text = TextResources.GetText(2250, "Ansicht");
            this.toolStripButton_menu2.Click += new System.EventHandler(this.toolStripButton_menu2_Click);
            // 
            // toolStripButton_menu3
            // 
            this.toolStripButton_menu3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_menu3.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_menu3.Image")));
            this.toolStripButton_menu3.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_menu3.Name = "toolStripButton_menu3";
            this.toolStripButton_menu3.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.toolStripButton_menu3.Size = new System.Drawing.Size(79, 23);
            this.toolStripButton_menu3.Text = TextResources.GetText(4504, "Bearbeiten");
            this.toolStripButton_menu3.Click += new System.EventHandler(this.toolStripButton_menu3_Click);
            // 
            // toolStripButton_menu4
            // 
            this.toolStripButton_menu4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_menu4.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_menu4.Name = "toolStripButton_menu4";
            this.toolStripButton_menu4.Size = new System.Drawing.Size(50, 23);
            this.toolStripButton_menu4.Text = TextResources.GetText(6459, "Extras");
            this.toolStripButton_menu4.Click += new System.EventHandler(this.toolStripButton_menu4_Click);
            // 
            // toolStripButton_menu5
            // 
            this.toolStripButton_menu5.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton_menu5.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton_menu5.Image")));
            this.toolStripButton_menu5.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton_menu5.Name = "toolStripButton_menu5";
            this.toolStripButton_menu5.Size = new System.Drawing.Size(32, 23);
            this.toolStripButton_menu5.Text = TextResources.GetText(2271, "Info");
            this.toolStripButton_menu5.Click += new System.EventHandler(this.toolStripButton_menu5_Click);
            // 
            // panel_toolbox
            // 
            this.panel_toolbox.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.panel_toolbox.BackColor = System.Drawing.Color.Transparent;
            this.panel_toolbox.Controls.Add(this.bt_Sum1);
            this.panel_toolbox.Controls.Add(this.panel_TimeSelection);
            this.panel_toolbox.Controls.Add(this.panel_instantDisplay);
            this.panel_toolbox.Controls.Add(this.comboBoxDebugViewModes);
            this.panel_toolbox.Controls.Add(this.checkBox_Detail);
            this.panel_toolbox.Location = new System.Drawing.Point(617, 0);
            this.panel_toolbox.Margin = new System.Windows.Forms.Padding(0);
            this.panel_toolbox.Name = "panel_toolbox";
            this.panel_toolbox.Size = new System.Drawing.Size(400, ZF_TAGHOEHE);
            this.panel_toolbox.TabIndex = 63;
            // 
            // bt_Sum1
            // 
            this.bt_Sum1.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.bt_Sum1.Controls.Add(this.label3);
            this.bt_Sum1.Controls.Add(this.anzDatum);
            this.bt_Sum1.Controls.Add(this.bt_DateP);
            this.bt_Sum1.Controls.Add(this.bt_DateM);
            this.bt_Sum1.Controls.Add(this.bt_DateCalender);
            this.bt_Sum1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.bt_Sum1.Location = new System.Drawing.Point(6, 5);
            this.bt_Sum1.Name = "bt_Sum1";
            this.bt_Sum1.Size = new System.Drawing.Size(166, 47);
            this.bt_Sum1.TabIndex = 63;
            this.bt_Sum1.Click += new System.EventHandler(this.bt_Sum1_Click);
            // 
            // label3
            // 
            this.label3.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label3.Location = new System.Drawing.Point(3, 2);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(75, 44);
            this.label3.TabIndex = 20;
            this.label3.Text = TextResources.GetText(162, "Anzeigen bis Datum");
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // anzDatum
            // 
            this.anzDatum.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.anzDatum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.anzDatum.Location = new System.Drawing.Point(84, 26);
            this.anzDatum.Name = "anzDatum";
            this.anzDatum.Size = new System.Drawing.Size(76, 20);
            this.anzDatum.TabIndex = 16;
            this.anzDatum.Tag = "";
            this.anzDatum.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.anzDatum.TextChanged += new System.EventHandler(this.anzDatum_TextChanged);
            // 
            // bt_DateP
            // 
            this.bt_DateP.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.bt_DateP.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_DateP.Image = ((System.Drawing.Image)(resources.GetObject("bt_DateP.Image")));
            this.bt_DateP.Location = new System.Drawing.Point(140, 4);
            this.bt_DateP.Name = "bt_DateP";
            this.bt_DateP.Size = new System.Drawing.Size(18, 20);
            this.bt_DateP.TabIndex = 19;
            this.bt_DateP.Click += new System.EventHandler(this.bt_DateP_Click);
            // 
            // bt_DateM
            // 
            this.bt_DateM.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.bt_DateM.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_DateM.Image = ((System.Drawing.Image)(resources.GetObject("bt_DateM.Image")));
            this.bt_DateM.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bt_DateM.Location = new System.Drawing.Point(84, 4);
            this.bt_DateM.Name = "bt_DateM";
            this.bt_DateM.Size = new System.Drawing.Size(18, 20);
            this.bt_DateM.TabIndex = 17;
            this.bt_DateM.Click += new System.EventHandler(this.bt_DateM_Click);
            // 
            // bt_DateCalender
            // 
            this.bt_DateCalender.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.bt_DateCalender.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_DateCalender.ForeColor = System.Drawing.Color.Gray;
            this.bt_DateCalender.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.bt_DateCalender.Location = new System.Drawing.Point(114, 4);
            this.bt_DateCalender.Name = "bt_DateCalender";
            this.bt_DateCalender.Size = new System.Drawing.Size(18, 20);
            this.bt_DateCalender.TabIndex = 35;
            this.bt_DateCalender.Text = TextResources.GetText(163, "K");
            this.bt_DateCalender.Click += new System.EventHandler(this.bt_DateCalender_Click);
            // 
            // panel_TimeSelection
            // 
            this.panel_TimeSelection.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.panel_TimeSelection.Controls.Add(this.bt_Reset1);
            this.panel_TimeSelection.Controls.Add(this.label_starttime);
            this.panel_TimeSelection.Controls.Add(this.button_Sum);
            this.panel_TimeSelection.Controls.Add(this.anzVon);
            this.panel_TimeSelection.Controls.Add(this.tx_Sum1);
            this.panel_TimeSelection.Controls.Add(this.button_StartTimeUp);
            this.panel_TimeSelection.Controls.Add(this.tx_Duration);
            this.panel_TimeSelection.Controls.Add(this.button_StartTimeDown);
            this.panel_TimeSelection.Controls.Add(this.anzBis);
            this.panel_TimeSelection.Controls.Add(this.button_EndTimeDown);
            this.panel_TimeSelection.Controls.Add(this.label_endtime);
            this.panel_TimeSelection.Controls.Add(this.button_EndTimeUp);
            this.panel_TimeSelection.Location = new System.Drawing.Point(178, 5);
            this.panel_TimeSelection.Name = "panel_TimeSelection";
            this.panel_TimeSelection.Size = new System.Drawing.Size(218, 47);
            this.panel_TimeSelection.TabIndex = 62;
            // 
            // bt_Reset1
            // 
            this.bt_Reset1.BackColor = System.Drawing.SystemColors.Control;
            this.bt_Reset1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.bt_Reset1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.bt_Reset1.Location = new System.Drawing.Point(196, 25);
            this.bt_Reset1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.bt_Reset1.Name = "bt_Reset1";
            this.bt_Reset1.Size = new System.Drawing.Size(20, 20);
            this.bt_Reset1.TabIndex = 50;
            this.bt_Reset1.Text = TextResources.GetText(237, "R");
            this.bt_Reset1.UseVisualStyleBackColor = false;
            this.bt_Reset1.Click += new System.EventHandler(this.bt_Reset1_Click);
            // 
            // label_starttime
            // 
            this.label_starttime.Location = new System.Drawing.Point(3, 4);
            this.label_starttime.Name = "label_starttime";
            this.label_starttime.Size = new System.Drawing.Size(42, 17);
            this.label_starttime.TabIndex = 20;
            this.label_starttime.Text = TextResources.GetText(77, "Anfang");
            // 
            // button_Sum
            // 
            this.button_Sum.BackColor = System.Drawing.SystemColors.Control;
            this.button_Sum.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_Sum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.button_Sum.Location = new System.Drawing.Point(144, 25);
            this.button_Sum.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.button_Sum.Name = "button_Sum";
            this.button_Sum.Size = new System.Drawing.Size(16, 20);
            this.button_Sum.TabIndex = 49;
            this.button_Sum.Text = "+";
            this.button_Sum.UseVisualStyleBackColor = false;
            this.button_Sum.Click += new System.EventHandler(this.bt_Sum1_Click);
            // 
            // anzVon
            // 
            this.anzVon.Location = new System.Drawing.Point(67, 1);
            this.anzVon.Name = "anzVon";
            this.anzVon.Size = new System.Drawing.Size(39, 20);
            this.anzVon.TabIndex = 16;
            this.anzVon.Tag = "";
            // 
            // tx_Sum1
            // 
            this.tx_Sum1.Location = new System.Drawing.Point(159, 25);
            this.tx_Sum1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.tx_Sum1.Name = "tx_Sum1";
            this.tx_Sum1.Size = new System.Drawing.Size(40, 20);
            this.tx_Sum1.TabIndex = 48;
            // 
            // button_StartTimeUp
            // 
            this.button_StartTimeUp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_StartTimeUp.Image = ((System.Drawing.Image)(resources.GetObject("button_StartTimeUp.Image")));
            this.button_StartTimeUp.Location = new System.Drawing.Point(107, 1);
            this.button_StartTimeUp.Name = "button_StartTimeUp";
            this.button_StartTimeUp.Size = new System.Drawing.Size(18, 20);
            this.button_StartTimeUp.TabIndex = 19;
            this.button_StartTimeUp.Click += new System.EventHandler(this.bt_anzVonP_Click);
            // 
            // tx_Duration
            // 
            this.tx_Duration.Location = new System.Drawing.Point(144, 2);
            this.tx_Duration.Name = "tx_Duration";
            this.tx_Duration.Size = new System.Drawing.Size(72, 20);
            this.tx_Duration.TabIndex = 47;
            this.tx_Duration.Tag = "";
            // 
            // button_StartTimeDown
            // 
            this.button_StartTimeDown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_StartTimeDown.Image = ((System.Drawing.Image)(resources.GetObject("button_StartTimeDown.Image")));
            this.button_StartTimeDown.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_StartTimeDown.Location = new System.Drawing.Point(48, 1);
            this.button_StartTimeDown.Name = "button_StartTimeDown";
            this.button_StartTimeDown.Size = new System.Drawing.Size(18, 20);
            this.button_StartTimeDown.TabIndex = 17;
            this.button_StartTimeDown.Click += new System.EventHandler(this.bt_anzVonM_Click);
            // 
            // anzBis
            // 
            this.anzBis.Location = new System.Drawing.Point(67, 25);
            this.anzBis.Name = "anzBis";
            this.anzBis.Size = new System.Drawing.Size(39, 20);
            this.anzBis.TabIndex = 34;
            this.anzBis.Tag = "";
            // 
            // button_EndTimeDown
            // 
            this.button_EndTimeDown.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_EndTimeDown.Image = ((System.Drawing.Image)(resources.GetObject("button_EndTimeDown.Image")));
            this.button_EndTimeDown.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_EndTimeDown.Location = new System.Drawing.Point(48, 25);
            this.button_EndTimeDown.Name = "button_EndTimeDown";
            this.button_EndTimeDown.Size = new System.Drawing.Size(18, 20);
            this.button_EndTimeDown.TabIndex = 35;
            this.button_EndTimeDown.Click += new System.EventHandler(this.bt_anzBisM_Click);
            // 
            // label_endtime
            // 
            this.label_endtime.Location = new System.Drawing.Point(3, 28);
            this.label_endtime.Name = "label_endtime";
            this.label_endtime.Size = new System.Drawing.Size(38, 13);
            this.label_endtime.TabIndex = 37;
            this.label_endtime.Text = TextResources.GetText(648, "Ende");
            // 
            // button_EndTimeUp
            // 
            this.button_EndTimeUp.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_EndTimeUp.Image = ((System.Drawing.Image)(resources.GetObject("button_EndTimeUp.Image")));
            this.button_EndTimeUp.Location = new System.Drawing.Point(107, 25);
            this.button_EndTimeUp.Name = "button_EndTimeUp";
            this.button_EndTimeUp.Size = new System.Drawing.Size(18, 20);
            this.button_EndTimeUp.TabIndex = 36;
            this.button_EndTimeUp.Click += new System.EventHandler(this.bt_anzBisP_Click);
            // 
            // panel_instantDisplay
            // 
            this.panel_instantDisplay.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.panel_instantDisplay.Controls.Add(this.pictureBox_Standby2);
            this.panel_instantDisplay.Controls.Add(this.pictureBox_Work2);
            this.panel_instantDisplay.Controls.Add(this.pictureBox_Drive2);
            this.panel_instantDisplay.Controls.Add(this.textBox_TotalWork);
            this.panel_instantDisplay.Controls.Add(this.textBox_dDrive);
            this.panel_instantDisplay.Controls.Add(this.textBox_dWork);
            this.panel_instantDisplay.Controls.Add(this.textBox_dStandby);
            this.panel_instantDisplay.Controls.Add(this.textBox_dPause);
            this.panel_instantDisplay.Controls.Add(this.pictureBox_pause);
            this.panel_instantDisplay.Controls.Add(this.pictureBox_standby);
            this.panel_instantDisplay.Controls.Add(this.pictureBox_work);
            this.panel_instantDisplay.Controls.Add(this.pictureBox_drive);
            this.panel_instantDisplay.Location = new System.Drawing.Point(178, 56);
            this.panel_instantDisplay.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.panel_instantDisplay.Name = "panel_instantDisplay";
            this.panel_instantDisplay.Size = new System.Drawing.Size(218, 47);
            this.panel_instantDisplay.TabIndex = 61;
            // 
            // pictureBox_Standby2
            // 
            this.pictureBox_Standby2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_Standby2.Image")));
            this.pictureBox_Standby2.Location = new System.Drawing.Point(196, 2);
            this.pictureBox_Standby2.Name = "pictureBox_Standby2";
            this.pictureBox_Standby2.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_Standby2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox_Standby2.TabIndex = 48;
            this.pictureBox_Standby2.TabStop = false;
            // 
            // pictureBox_Work2
            // 
            this.pictureBox_Work2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_Work2.Image")));
            this.pictureBox_Work2.Location = new System.Drawing.Point(170, 2);
            this.pictureBox_Work2.Name = "pictureBox_Work2";
            this.pictureBox_Work2.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_Work2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox_Work2.TabIndex = 47;
            this.pictureBox_Work2.TabStop = false;
            // 
            // pictureBox_Drive2
            // 
            this.pictureBox_Drive2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_Drive2.Image")));
            this.pictureBox_Drive2.Location = new System.Drawing.Point(144, 2);
            this.pictureBox_Drive2.Name = "pictureBox_Drive2";
            this.pictureBox_Drive2.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_Drive2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBox_Drive2.TabIndex = 46;
            this.pictureBox_Drive2.TabStop = false;
            // 
            // textBox_TotalWork
            // 
            this.textBox_TotalWork.BackColor = System.Drawing.Color.Gainsboro;
            this.textBox_TotalWork.Location = new System.Drawing.Point(144, 25);
            this.textBox_TotalWork.Name = "textBox_TotalWork";
            this.textBox_TotalWork.ReadOnly = true;
            this.textBox_TotalWork.Size = new System.Drawing.Size(72, 20);
            this.textBox_TotalWork.TabIndex = 45;
            // 
            // textBox_dDrive
            // 
            this.textBox_dDrive.BackColor = System.Drawing.Color.Gainsboro;
            this.textBox_dDrive.Location = new System.Drawing.Point(24, 2);
            this.textBox_dDrive.Name = "textBox_dDrive";
            this.textBox_dDrive.ReadOnly = true;
            this.textBox_dDrive.Size = new System.Drawing.Size(36, 20);
            this.textBox_dDrive.TabIndex = 44;
            // 
            // textBox_dWork
            // 
            this.textBox_dWork.BackColor = System.Drawing.Color.Gainsboro;
            this.textBox_dWork.Location = new System.Drawing.Point(24, 25);
            this.textBox_dWork.Name = "textBox_dWork";
            this.textBox_dWork.ReadOnly = true;
            this.textBox_dWork.Size = new System.Drawing.Size(36, 20);
            this.textBox_dWork.TabIndex = 43;
            // 
            // textBox_dStandby
            // 
            this.textBox_dStandby.BackColor = System.Drawing.Color.Gainsboro;
            this.textBox_dStandby.Location = new System.Drawing.Point(97, 2);
            this.textBox_dStandby.Name = "textBox_dStandby";
            this.textBox_dStandby.ReadOnly = true;
            this.textBox_dStandby.Size = new System.Drawing.Size(36, 20);
            this.textBox_dStandby.TabIndex = 42;
            // 
            // textBox_dPause
            // 
            this.textBox_dPause.BackColor = System.Drawing.Color.Gainsboro;
            this.textBox_dPause.Location = new System.Drawing.Point(97, 25);
            this.textBox_dPause.Name = "textBox_dPause";
            this.textBox_dPause.ReadOnly = true;
            this.textBox_dPause.Size = new System.Drawing.Size(36, 20);
            this.textBox_dPause.TabIndex = 41;
            // 
            // pictureBox_pause
            // 
            this.pictureBox_pause.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_pause.Image")));
            this.pictureBox_pause.Location = new System.Drawing.Point(71, 25);
            this.pictureBox_pause.Name = "pictureBox_pause";
            this.pictureBox_pause.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_pause.TabIndex = 3;
            this.pictureBox_pause.TabStop = false;
            // 
            // pictureBox_standby
            // 
            this.pictureBox_standby.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_standby.Image")));
            this.pictureBox_standby.Location = new System.Drawing.Point(71, 2);
            this.pictureBox_standby.Name = "pictureBox_standby";
            this.pictureBox_standby.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_standby.TabIndex = 2;
            this.pictureBox_standby.TabStop = false;
            // 
            // pictureBox_work
            // 
            this.pictureBox_work.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_work.Image")));
            this.pictureBox_work.Location = new System.Drawing.Point(2, 25);
            this.pictureBox_work.Name = "pictureBox_work";
            this.pictureBox_work.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_work.TabIndex = 1;
            this.pictureBox_work.TabStop = false;
            // 
            // pictureBox_drive
            // 
            this.pictureBox_drive.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_drive.Image")));
            this.pictureBox_drive.Location = new System.Drawing.Point(2, 2);
            this.pictureBox_drive.Name = "pictureBox_drive";
            this.pictureBox_drive.Size = new System.Drawing.Size(20, 20);
            this.pictureBox_drive.TabIndex = 0;
            this.pictureBox_drive.TabStop = false;
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanelVisible = false;
            // 
            // toolStripContainer1.ContentPanel
            // 
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(385, 19);
            this.toolStripContainer1.LeftToolStripPanelVisible = false;
            this.toolStripContainer1.Location = new System.Drawing.Point(9, 108);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.RightToolStripPanelVisible = false;
            this.toolStripContainer1.Size = new System.Drawing.Size(385, 44);
            this.toolStripContainer1.TabIndex = 56;
            this.toolStripContainer1.Text = TextResources.GetText(2992, "toolStripContainer1");
            // 
            // toolStripContainer1.TopToolStripPanel
            // 
            // Mono's ToolStripPanel refuses a transparent back colour (ArgumentException); .NET Framework takes it.
            if (Type.GetType("Mono.Runtime") == null)
            this.toolStripContainer1.TopToolStripPanel.BackColor = System.Drawing.Color.Transparent;
            // 
            // pn_zf
            // 
            this.pn_zf.BackColor = System.Drawing.Color.White;
            this.pn_zf.Controls.Add(this._txtBoxInfo);
            this.pn_zf.Controls.Add(this.tbUebertretung);
            this.pn_zf.Controls.Add(this.lb_InfringementMax);
            this.pn_zf.Controls.Add(this.pn_cursorLine);
            this.pn_zf.Controls.Add(this.webBrowser);
            this.pn_zf.Location = new System.Drawing.Point(0, 0);
            this.pn_zf.LongPressTime = 1000;
            this.pn_zf.Name = "pn_zf";
            this.pn_zf.Size = new System.Drawing.Size(700, 1400);
            this.pn_zf.TabIndex = 0;
            this.pn_zf.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint_pn_zf);
            this.pn_zf.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown_pn_zf);
            this.pn_zf.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove_pn_zf);
            this.pn_zf.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp_pn_zf);
            this.pn_zf.Resize += new System.EventHandler(this.OnResize_pn_zf);
            this.pn_zf.Validated += new System.EventHandler(this.pn_zf_Validated);
            // 
            // _txtBoxInfo
            // 
            this._txtBoxInfo.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this._txtBoxInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._txtBoxInfo.Location = new System.Drawing.Point(8, 248);
            this._txtBoxInfo.Multiline = true;
            this._txtBoxInfo.Name = "_txtBoxInfo";
            this._txtBoxInfo.ReadOnly = true;
            this._txtBoxInfo.Size = new System.Drawing.Size(300, 24);
            this._txtBoxInfo.TabIndex = 0;
            this._txtBoxInfo.TabStop = false;
            this._txtBoxInfo.Visible = false;
            this._txtBoxInfo.TextChanged += new System.EventHandler(this._txtBoxInfo_TextChanged);
            this._txtBoxInfo.MouseLeave += new System.EventHandler(this.OnMouseLeave_txtBoxInfo);
            // 
            // tbUebertretung
            // 
            this.tbUebertretung.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(128)));
            this.tbUebertretung.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbUebertretung.Location = new System.Drawing.Point(80, 64);
            this.tbUebertretung.Multiline = true;
            this.tbUebertretung.Name = "tbUebertretung";
            this.tbUebertretung.ReadOnly = true;
            this.tbUebertretung.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbUebertretung.Size = new System.Drawing.Size(272, 64);
            this.tbUebertretung.TabIndex = 3;
            this.tbUebertretung.Text = TextResources.GetText(1409, "Übertretung");
            this.tbUebertretung.Visible = false;
            this.tbUebertretung.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbUebertretung_MouseDown);
            // 
            // lb_InfringementMax
            // 
            this.lb_InfringementMax.BackColor = System.Drawing.Color.FromArgb(((byte)(255)), ((byte)(255)), ((byte)(128)));
            this.lb_InfringementMax.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lb_InfringementMax.Location = new System.Drawing.Point(80, 136);
            this.lb_InfringementMax.Name = "lb_InfringementMax";
            this.lb_InfringementMax.Size = new System.Drawing.Size(248, 72);
            this.lb_InfringementMax.TabIndex = 2;
            this.lb_InfringementMax.Text = TextResources.GetText(1409, "Übertretung");
            this.lb_InfringementMax.UseMnemonic = false;
            this.lb_InfringementMax.Visible = false;
            this.lb_InfringementMax.MouseDown += new System.Windows.Forms.MouseEventHandler(this.lb_InfringementMax_MouseDown);
            // 
            // pn_cursorLine
            // 
            this.pn_cursorLine.BackColor = System.Drawing.Color.Magenta;
            this.pn_cursorLine.ForeColor = System.Drawing.Color.Black;
            this.pn_cursorLine.Location = new System.Drawing.Point(288, 32);
            this.pn_cursorLine.Name = "pn_cursorLine";
            this.pn_cursorLine.Size = new System.Drawing.Size(3, 72);
            this.pn_cursorLine.TabIndex = 1;
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(700, 1400);
            this.webBrowser.TabIndex = 4;
            this.webBrowser.Url = new System.Uri("", System.UriKind.Relative);
            this.webBrowser.Visible = false;
            this.webBrowser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser_DocumentCompleted);
            this.webBrowser.Navigated += new System.Windows.Forms.WebBrowserNavigatedEventHandler(this.webBrowser_Navigated);
            // 
            // FormPersonal2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1017, 791);
            this.Controls.Add(this.toolStrip_top);
            this.Controls.Add(this.panel_toolbox);
            this.Controls.Add(this.toolStripContainer1);
            this.Controls.Add(this.toolStrip_mainTop);
            this.Controls.Add(this.monthCalendar);
            this.Controls.Add(toolStrip_EmbeddedButtons);
            this.Controls.Add(this.pn_Rahmen);
            this.DoubleBuffered = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(800, 200);
            this.Name = "FormPersonal2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = TextResources.GetText(3248, "FormPersonal");
            this.TransparencyKey = System.Drawing.Color.FromArgb(((byte)(192)), ((byte)(0)), ((byte)(0)));
            this.Activated += new System.EventHandler(this.FormPersonal_Activated);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormPersonal_Closing);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormPersonal_FormClosing);
            this.Load += new System.EventHandler(this.FormPersonal_Load);
            this.Shown += new System.EventHandler(this.FormPersonal2_Shown);
            this.VisibleChanged += new System.EventHandler(this.FormPersonal_VisibleChanged);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.FormPersonal2_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.FormPersonal2_DragEnter);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormPersonal_Paint);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormPersonal2_KeyDown);
            toolStrip_EmbeddedButtons.ResumeLayout(false);
            toolStrip_EmbeddedButtons.PerformLayout();
            this.pn_Rahmen.ResumeLayout(false);
            this.contextMenuStrip_NotifyIcon.ResumeLayout(false);
            this.toolStrip_mainTop.ResumeLayout(false);
            this.toolStrip_mainTop.PerformLayout();
            this.panel_toolbox.ResumeLayout(false);
            this.bt_Sum1.ResumeLayout(false);
            this.bt_Sum1.PerformLayout();
            this.panel_TimeSelection.ResumeLayout(false);
            this.panel_TimeSelection.PerformLayout();
            this.panel_instantDisplay.ResumeLayout(false);
            this.panel_instantDisplay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Standby2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Work2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_Drive2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_pause)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_standby)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_work)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_drive)).EndInit();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.pn_zf.ResumeLayout(false);
            this.pn_zf.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
