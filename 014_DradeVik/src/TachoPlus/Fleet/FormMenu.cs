/*
 * Builds the fleet application's start menu as a borderless form, normally hosted as an MDI child
 * of StartupForm, and sends each menu click to that parent (analyser, archiver, settings, groups),
 * to an export dialog or to an external program. The constructor runs InitializeComponent, then
 * hides and shifts menu rows according to LicenceFlags and LicenceUtils options;
 * ChangeExportButton can later point the export row at an external program. Hover and click
 * handlers share one highlight scheme: Reset_Menue sets the labels back to black regular text,
 * then the active label is drawn tomato and bold. Row four opens panelExpert as a submenu, and
 * mouse moves over the form background close it again. Closing the form can run a database backup
 * before the application exits.
 */
namespace TachoPlus.Fleet
{
    using TachoPlus.Fleet.Tools.ExternalPrograms;
    using DradeVik.Tplus.Utils;
    using DradeVik.Resources;
    using DradeVik.Tplus;
    using DradeVik.Tplus.Licenses;
    using DradeVik.Tplus.Credentials;
    using TachoPlus.Licensing;
    using TachoPlus.Properties;
    using System.IO;
    using Credential = TachoPlus.SharedControls.Credential;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class FormMenu : Form
    {
        /// <summary>
        /// Each menu row pn_MenuPN holds a picture panel pn_pictN, a silver separator
        /// panel_separatorN and one clickable label; rows are stacked inside pn_MenuPoints with row
        /// 6 at the top and row 0 at the bottom.
        /// </summary>
        private Panel pn_MenuPoints;
        private Panel pn_TPlusPict;
        private PictureBox pictureBox_Titel;
        private Panel pn_MenuP4;
        private Panel pn_pict4;
        private Panel pn_MenuP5;
        private Panel pn_pict51;
        private Panel pn_MenuP6;
        private Panel pn_pict6;
        private Panel pn_MenuP3;
        private Panel pn_pict3;
        private Panel pn_MenuP0;
        private Panel pn_pict0;
        private Panel pn_MenuP1;
        private Panel pn_pict1;
        private Panel pn_MenuP2;
        private Panel pn_pict2;
        private Panel panel_separator4;
        private Panel panel_separator5;
        private Panel panel_separator6;
        private Panel panel_separator3;
        private Panel panel_separator0;
        private Panel panel_separator1;
        private Panel panel_separator2;
        private Label label_4ScanForms;
        private Label label_5ScanTacho;
        private Label label_6Arch;
        private Label label_3MasterData;
        private Label label_0Close;
        private Label label_1Settings;
        private Label label_login;
        private Panel pn_login;
        private Panel panelExpert;
        private Panel panel1;
        private Panel panel2;
        private Panel panel4;
        private Panel panel5;
        /// <summary>
        /// The labelExpert labels and panel1 to panel5 separators live inside panelExpert, the
        /// submenu shown next to row four.
        /// </summary>
        private Label labelExpert1;
        private Label labelExpert2;
        private Label labelExpert3;
        private Label labelExpert5;
        private Label labelExpert4;
        private Panel panel3;
        private PictureBox pictureBox_Police;
        private Label label_2ExportImport;

        /// <summary>
        /// Layout is fixed by InitializeComponent first, so every later Visible or Location change
        /// here works on the designer positions.
        /// </summary>
        public FormMenu()
        {
            this.InitializeComponent();
            // The login row is shown only for enterprise or police-control licences.
            this.pn_login.Visible = false;
            if (LicenceFlags.IsEnterprise || LicenceFlags.IsPoliceControl)
            {
                this.pn_login.Visible = true;
            }
            this.label_5ScanTacho.Text = TextResources.GetText(0x368, "Analyse und Korrektur");
            if (LicenceFlags.IsPoliceControl)
            {
                this.label_4ScanForms.Text = TextResources.GetText(0x9ca, "Police-Funktionen");
                this.pictureBox_Police.Visible = true;
                this.pictureBox_Titel.Visible = false;
                // When option 0x10 is below 9 the export row is hidden and the two rows below it
                // move up one slot; ChangeExportButton can undo exactly this case.
                if (LicenceUtils.GetOption(0x10) < 9)
                {
                    this.pn_MenuP2.Visible = false;
                    // Each assignment copies the next slot's position before that slot is itself
                    // moved, so the order matters: P0 takes 368 and P1 takes 296, leaving the gap
                    // at the old P0 position 440.
                    this.pn_MenuP0.Location = this.pn_MenuP1.Location;
                    this.pn_MenuP1.Location = this.pn_MenuP2.Location;
                    this.labelExpert1.Visible = false;
                    this.labelExpert2.Visible = false;
                    this.labelExpert3.Location = this.labelExpert1.Location;
                    this.panel3.Visible = false;
                    this.panel4.Visible = false;
                    this.panel5.Visible = false;
                }
            }
            else
            {
                this.label_4ScanForms.Text = TextResources.GetText(0x69c, "Expertenmodus");
            }
            // Without expert or police licence row four is removed and rows 0 to 3 each shift up
            // one 72-pixel slot: P0 goes from 440 to 368, P1 to 296, P2 to 224 and P3 to 152, the
            // position row four had.
            if (!LicenceFlags.IsExpert && !LicenceFlags.IsPoliceControl)
            {
                this.pn_MenuP4.Visible = false;
                this.pn_MenuP0.Location = this.pn_MenuP1.Location;
                this.pn_MenuP1.Location = this.pn_MenuP2.Location;
                this.pn_MenuP2.Location = this.pn_MenuP3.Location;
                this.pn_MenuP3.Location = this.pn_MenuP4.Location;
            }
            base.Text = string.Format("{0} [{1}]", MainProperties.ApplicationName, TextResources.GetText(0xb2, "Start"));
            this.labelExpert1.Text = TextResources.GetText(0x6aa, "Übertretungsbericht");
            this.labelExpert2.Text = TextResources.GetText(0x6ab, "Fahrerkarten-Explorer");
        }

        /// <summary>
        /// Turns the export row into a launcher for prog: the caption comes from prog.MenuCaption
        /// and clicks go to openExternal instead of label_2ExportImport_Click.
        /// </summary>
        public void ChangeExportButton(Externals.ExternalProg prog)
        {
            this.label_2ExportImport.Text = prog.MenuCaption;
            // Removing a handler that is not attached does nothing in C#, so detaching both before
            // adding openExternal leaves exactly one subscription even when this method is called
            // more than once.
            this.label_2ExportImport.Click -= new EventHandler(this.label_2ExportImport_Click);
            this.label_2ExportImport.Click -= new EventHandler(this.openExternal);
            this.label_2ExportImport.Click += new EventHandler(this.openExternal);
            // openExternal reads the program back from Tag, so Tag must hold an Externals.ExternalProg
            // whenever openExternal is attached.
            this.label_2ExportImport.Tag = prog;
            // Reverses the police layout from the constructor: the hidden row P2 reappears, P1
            // returns to the slot P0 had taken and P0 goes back to its designer position (16,
            // 440).
            if ((LicenceUtils.GetOption(0x10) < 9) && !this.pn_MenuP2.Visible)
            {
                this.pn_MenuP2.Visible = true;
                this.pn_MenuP1.Location = this.pn_MenuP0.Location;
                this.pn_MenuP0.Location = new Point(0x10, 440);
            }
        }

        /// <summary>
        /// Starts the program stored in the sender's Tag; sender must be a Control whose Tag is an
        /// Externals.ExternalProg, as set by ChangeExportButton.
        /// </summary>
        private void openExternal(object sender, EventArgs e)
        {
            Process process = new Process();
            Externals.ExternalProg tag = (Externals.ExternalProg) ((Control) sender).Tag;
            process.StartInfo.FileName = tag.ExecutablePath;
            process.StartInfo.FileName = "\"" + process.StartInfo.FileName + "\"";
            // The working directory is the executable path up to and including its last backslash,
            // wrapped in quotes; for C:\Tools\app.exe it becomes "C:\Tools\".
            process.StartInfo.WorkingDirectory = "\"" + tag.ExecutablePath.Substring(0, tag.ExecutablePath.LastIndexOf('\\') + 1) + "\"";
            if (!"".Equals(tag.Arguments))
            {
                process.StartInfo.Arguments = tag.Arguments;
            }
            // With WithDBParameters the connection string, language code and user id are appended
            // as -c=, -l= and -u= switches after any configured arguments.
            if (tag.WithDBParameters)
            {
                process.StartInfo.Arguments = process.StartInfo.Arguments + " -c=" + MainApp.DBConnection + " -l=" + FleetProperties.GetCurrentLangCode() + " -u=" + MainProperties.UserId;
            }
            process.Start();
        }

        /// <summary>
        /// Designer-style setup: creates all controls, places the seven rows in pn_MenuPoints at y
        /// = 8, 80, 152, 224, 296, 368 and 440 (72 pixels apart), hooks every click, hover and
        /// paint handler, and wires Load and Resize to OnLoad_Form and form MouseMove to
        /// ResetExpert.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager manager = new ComponentResourceManager(typeof(FormMenu));
            this.pn_MenuPoints = new Panel();
            this.pn_MenuP0 = new Panel();
            this.pn_pict0 = new Panel();
            this.panel_separator0 = new Panel();
            this.label_0Close = new Label();
            this.pn_MenuP1 = new Panel();
            this.pn_pict1 = new Panel();
            this.panel_separator1 = new Panel();
            this.label_1Settings = new Label();
            this.pn_MenuP2 = new Panel();
            this.pn_pict2 = new Panel();
            this.panel_separator2 = new Panel();
            this.label_2ExportImport = new Label();
            this.pn_MenuP3 = new Panel();
            this.pn_pict3 = new Panel();
            this.panel_separator3 = new Panel();
            this.label_3MasterData = new Label();
            this.pn_MenuP4 = new Panel();
            this.pn_pict4 = new Panel();
            this.panel_separator4 = new Panel();
            this.label_4ScanForms = new Label();
            this.pn_MenuP5 = new Panel();
            this.pn_pict51 = new Panel();
            this.panel_separator5 = new Panel();
            this.label_5ScanTacho = new Label();
            this.pn_MenuP6 = new Panel();
            this.pn_pict6 = new Panel();
            this.panel_separator6 = new Panel();
            this.label_6Arch = new Label();
            this.pn_TPlusPict = new Panel();
            this.pictureBox_Titel = new PictureBox();
            this.label_login = new Label();
            this.pn_login = new Panel();
            this.panelExpert = new Panel();
            this.panel3 = new Panel();
            this.labelExpert4 = new Label();
            this.labelExpert5 = new Label();
            this.labelExpert3 = new Label();
            this.labelExpert2 = new Label();
            this.labelExpert1 = new Label();
            this.panel5 = new Panel();
            this.panel4 = new Panel();
            this.panel2 = new Panel();
            this.panel1 = new Panel();
            this.pictureBox_Police = new PictureBox();
            this.pn_MenuPoints.SuspendLayout();
            this.pn_MenuP0.SuspendLayout();
            this.pn_MenuP1.SuspendLayout();
            this.pn_MenuP2.SuspendLayout();
            this.pn_MenuP3.SuspendLayout();
            this.pn_MenuP4.SuspendLayout();
            this.pn_MenuP5.SuspendLayout();
            this.pn_MenuP6.SuspendLayout();
            ((ISupportInitialize) this.pictureBox_Titel).BeginInit();
            this.pn_login.SuspendLayout();
            this.panelExpert.SuspendLayout();
            ((ISupportInitialize) this.pictureBox_Police).BeginInit();
            base.SuspendLayout();
            this.pn_MenuPoints.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right) | AnchorStyles.Top;
            this.pn_MenuPoints.BackColor = Color.Transparent;
            this.pn_MenuPoints.Controls.Add(this.pn_MenuP0);
            this.pn_MenuPoints.Controls.Add(this.pn_MenuP1);
            this.pn_MenuPoints.Controls.Add(this.pn_MenuP2);
            this.pn_MenuPoints.Controls.Add(this.pn_MenuP3);
            this.pn_MenuPoints.Controls.Add(this.pn_MenuP4);
            this.pn_MenuPoints.Controls.Add(this.pn_MenuP5);
            this.pn_MenuPoints.Controls.Add(this.pn_MenuP6);
            this.pn_MenuPoints.Location = new Point(0x178, 0);
            this.pn_MenuPoints.Name = "pn_MenuPoints";
            this.pn_MenuPoints.Size = new Size(0x160, 0x1f7);
            this.pn_MenuPoints.TabIndex = 0x18;
            this.pn_MenuP0.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_MenuP0.Controls.Add(this.pn_pict0);
            this.pn_MenuP0.Controls.Add(this.panel_separator0);
            this.pn_MenuP0.Controls.Add(this.label_0Close);
            this.pn_MenuP0.Location = new Point(0x10, 440);
            this.pn_MenuP0.Name = "pn_MenuP0";
            this.pn_MenuP0.Size = new Size(0x148, 0x40);
            this.pn_MenuP0.TabIndex = 9;
            this.pn_pict0.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_pict0.BackColor = Color.White;
            this.pn_pict0.BackgroundImage = (Image) manager.GetObject("pn_pict0.BackgroundImage");
            this.pn_pict0.Location = new Point(0x108, 8);
            this.pn_pict0.Name = "pn_pict0";
            this.pn_pict0.Size = new Size(0x38, 0x20);
            this.pn_pict0.TabIndex = 7;
            this.panel_separator0.BackColor = Color.Silver;
            this.panel_separator0.Location = new Point(0, 0);
            this.panel_separator0.Name = "panel_separator0";
            this.panel_separator0.Size = new Size(0x150, 3);
            this.panel_separator0.TabIndex = 4;
            this.label_0Close.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_0Close.Location = new Point(8, 8);
            this.label_0Close.Name = "label_0Close";
            this.label_0Close.Size = new Size(0xc0, 40);
            this.label_0Close.TabIndex = 6;
            this.label_0Close.Text = TextResources.GetText(0x35, "Programm beenden");
            this.label_0Close.Click += new EventHandler(this.OnClick_Close);
            this.label_0Close.MouseEnter += new EventHandler(this.Menu_MouseEnter);
            this.pn_MenuP1.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_MenuP1.Controls.Add(this.pn_pict1);
            this.pn_MenuP1.Controls.Add(this.panel_separator1);
            this.pn_MenuP1.Controls.Add(this.label_1Settings);
            this.pn_MenuP1.Location = new Point(0x10, 0x170);
            this.pn_MenuP1.Name = "pn_MenuP1";
            this.pn_MenuP1.Size = new Size(0x148, 0x40);
            this.pn_MenuP1.TabIndex = 8;
            this.pn_pict1.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_pict1.BackColor = Color.White;
            this.pn_pict1.BackgroundImage = (Image) manager.GetObject("pn_pict1.BackgroundImage");
            this.pn_pict1.Location = new Point(0x100, 8);
            this.pn_pict1.Name = "pn_pict1";
            this.pn_pict1.Size = new Size(0x40, 0x38);
            this.pn_pict1.TabIndex = 7;
            this.panel_separator1.BackColor = Color.Silver;
            this.panel_separator1.Location = new Point(0, 0);
            this.panel_separator1.Name = "panel_separator1";
            this.panel_separator1.Size = new Size(0x150, 3);
            this.panel_separator1.TabIndex = 4;
            this.label_1Settings.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_1Settings.Location = new Point(8, 8);
            this.label_1Settings.Name = "label_1Settings";
            this.label_1Settings.Size = new Size(0xc0, 40);
            this.label_1Settings.TabIndex = 6;
            this.label_1Settings.Text = TextResources.GetText(0x36, "Einstellungen");
            this.label_1Settings.Click += new EventHandler(this.OnClick_ShowSettings);
            this.label_1Settings.MouseEnter += new EventHandler(this.Menu_MouseEnter);
            this.pn_MenuP2.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_MenuP2.Controls.Add(this.pn_pict2);
            this.pn_MenuP2.Controls.Add(this.panel_separator2);
            this.pn_MenuP2.Controls.Add(this.label_2ExportImport);
            this.pn_MenuP2.Location = new Point(0x10, 0x128);
            this.pn_MenuP2.Name = "pn_MenuP2";
            this.pn_MenuP2.Size = new Size(0x148, 0x40);
            this.pn_MenuP2.TabIndex = 7;
            this.pn_pict2.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_pict2.BackColor = Color.White;
            this.pn_pict2.BackgroundImage = (Image) manager.GetObject("pn_pict2.BackgroundImage");
            this.pn_pict2.Location = new Point(0x100, 8);
            this.pn_pict2.Name = "pn_pict2";
            this.pn_pict2.Size = new Size(0x40, 40);
            this.pn_pict2.TabIndex = 7;
            this.panel_separator2.BackColor = Color.Silver;
            this.panel_separator2.Location = new Point(0, 0);
            this.panel_separator2.Name = "panel_separator2";
            this.panel_separator2.Size = new Size(0x150, 3);
            this.panel_separator2.TabIndex = 4;
            this.label_2ExportImport.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_2ExportImport.Location = new Point(8, 8);
            this.label_2ExportImport.Name = "label_2ExportImport";
            this.label_2ExportImport.Size = new Size(0xc0, 40);
            this.label_2ExportImport.TabIndex = 6;
            this.label_2ExportImport.Text = TextResources.GetText(0x37, "Daten-Schnittstellen");
            this.label_2ExportImport.Click += new EventHandler(this.label_2ExportImport_Click);
            this.label_2ExportImport.MouseEnter += new EventHandler(this.Menu_MouseEnter);
            this.pn_MenuP3.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_MenuP3.Controls.Add(this.pn_pict3);
            this.pn_MenuP3.Controls.Add(this.panel_separator3);
            this.pn_MenuP3.Controls.Add(this.label_3MasterData);
            this.pn_MenuP3.Location = new Point(0x10, 0xe0);
            this.pn_MenuP3.Name = "pn_MenuP3";
            this.pn_MenuP3.Size = new Size(0x148, 0x40);
            this.pn_MenuP3.TabIndex = 6;
            this.pn_pict3.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_pict3.BackColor = Color.White;
            this.pn_pict3.BackgroundImage = (Image) manager.GetObject("pn_pict3.BackgroundImage");
            this.pn_pict3.Location = new Point(0x108, 8);
            this.pn_pict3.Name = "pn_pict3";
            this.pn_pict3.Size = new Size(0x38, 0x20);
            this.pn_pict3.TabIndex = 7;
            this.panel_separator3.BackColor = Color.Silver;
            this.panel_separator3.Location = new Point(0, 0);
            this.panel_separator3.Name = "panel_separator3";
            this.panel_separator3.Size = new Size(0x150, 3);
            this.panel_separator3.TabIndex = 4;
            this.label_3MasterData.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_3MasterData.Location = new Point(8, 8);
            this.label_3MasterData.Name = "label_3MasterData";
            this.label_3MasterData.Size = new Size(0xc0, 40);
            this.label_3MasterData.TabIndex = 6;
            this.label_3MasterData.Text = TextResources.GetText(0x38, "Stammdaten");
            this.label_3MasterData.Click += new EventHandler(this.label_3MasterData_Click);
            this.label_3MasterData.MouseEnter += new EventHandler(this.Menu_MouseEnter);
            this.pn_MenuP4.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_MenuP4.Controls.Add(this.pn_pict4);
            this.pn_MenuP4.Controls.Add(this.panel_separator4);
            this.pn_MenuP4.Controls.Add(this.label_4ScanForms);
            this.pn_MenuP4.Location = new Point(0x10, 0x98);
            this.pn_MenuP4.Name = "pn_MenuP4";
            this.pn_MenuP4.Size = new Size(0x148, 0x40);
            this.pn_MenuP4.TabIndex = 2;
            this.pn_MenuP4.MouseEnter += new EventHandler(this.pn_MenuP4_MouseEnter);
            this.pn_pict4.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_pict4.BackColor = Color.White;
            this.pn_pict4.BackgroundImage = (Image) manager.GetObject("pn_pict4.BackgroundImage");
            this.pn_pict4.Location = new Point(0x100, 8);
            this.pn_pict4.Name = "pn_pict4";
            this.pn_pict4.Size = new Size(0x40, 40);
            this.pn_pict4.TabIndex = 7;
            this.pn_pict4.Paint += new PaintEventHandler(this.pn_pict4_Paint);
            this.panel_separator4.BackColor = Color.Silver;
            this.panel_separator4.Location = new Point(0, 0);
            this.panel_separator4.Name = "panel_separator4";
            this.panel_separator4.Size = new Size(0x150, 3);
            this.panel_separator4.TabIndex = 4;
            this.label_4ScanForms.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_4ScanForms.Location = new Point(8, 8);
            this.label_4ScanForms.Name = "label_4ScanForms";
            this.label_4ScanForms.Size = new Size(0xc0, 40);
            this.label_4ScanForms.TabIndex = 6;
            this.label_4ScanForms.Text = TextResources.GetText(0x312, "Auswertungen");
            this.label_4ScanForms.Click += new EventHandler(this.OnClick_DBRapportForm);
            this.label_4ScanForms.MouseEnter += new EventHandler(this.pn_MenuP4_MouseEnter);
            this.pn_MenuP5.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_MenuP5.Controls.Add(this.pn_pict51);
            this.pn_MenuP5.Controls.Add(this.panel_separator5);
            this.pn_MenuP5.Controls.Add(this.label_5ScanTacho);
            this.pn_MenuP5.Location = new Point(0x10, 80);
            this.pn_MenuP5.Name = "pn_MenuP5";
            this.pn_MenuP5.Size = new Size(0x148, 0x40);
            this.pn_MenuP5.TabIndex = 1;
            this.pn_MenuP5.Click += new EventHandler(this.Erfassen_Digi_TS);
            this.pn_pict51.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_pict51.BackColor = Color.White;
            this.pn_pict51.BackgroundImage = (Image) manager.GetObject("pn_pict51.BackgroundImage");
            this.pn_pict51.Location = new Point(0x108, 8);
            this.pn_pict51.Name = "pn_pict51";
            this.pn_pict51.Size = new Size(0x38, 0x30);
            this.pn_pict51.TabIndex = 8;
            this.pn_pict51.Paint += new PaintEventHandler(this.pn_pict51_Paint);
            this.pn_pict51.Click += new EventHandler(this.Erfassen_Digi_TS);
            this.panel_separator5.BackColor = Color.Silver;
            this.panel_separator5.Location = new Point(0, 0);
            this.panel_separator5.Name = "panel_separator5";
            this.panel_separator5.Size = new Size(0x150, 3);
            this.panel_separator5.TabIndex = 4;
            this.label_5ScanTacho.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_5ScanTacho.Location = new Point(8, 8);
            this.label_5ScanTacho.Name = "label_5ScanTacho";
            this.label_5ScanTacho.Size = new Size(240, 40);
            this.label_5ScanTacho.TabIndex = 6;
            this.label_5ScanTacho.Text = TextResources.GetText(0x2b7, "Erfassen                       digital + Tachoscheiben");
            this.label_5ScanTacho.Click += new EventHandler(this.Erfassen_Digi_TS);
            this.label_5ScanTacho.MouseEnter += new EventHandler(this.Menu_MouseEnter);
            this.pn_MenuP6.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_MenuP6.Controls.Add(this.pn_pict6);
            this.pn_MenuP6.Controls.Add(this.panel_separator6);
            this.pn_MenuP6.Controls.Add(this.label_6Arch);
            this.pn_MenuP6.Location = new Point(0x10, 8);
            this.pn_MenuP6.Name = "pn_MenuP6";
            this.pn_MenuP6.Size = new Size(0x148, 0x40);
            this.pn_MenuP6.TabIndex = 0;
            this.pn_MenuP6.Click += new EventHandler(this.OnClick_ShowArchiver);
            this.pn_pict6.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_pict6.BackColor = Color.White;
            this.pn_pict6.BackgroundImage = (Image) manager.GetObject("pn_pict6.BackgroundImage");
            this.pn_pict6.Location = new Point(0x110, 8);
            this.pn_pict6.Name = "pn_pict6";
            this.pn_pict6.Size = new Size(0x30, 0x38);
            this.pn_pict6.TabIndex = 7;
            this.pn_pict6.Paint += new PaintEventHandler(this.pn_pict6_Paint);
            this.panel_separator6.BackColor = Color.Silver;
            this.panel_separator6.Location = new Point(0, 0);
            this.panel_separator6.Name = "panel_separator6";
            this.panel_separator6.Size = new Size(0x150, 3);
            this.panel_separator6.TabIndex = 4;
            this.label_6Arch.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_6Arch.Location = new Point(8, 8);
            this.label_6Arch.Name = "label_6Arch";
            this.label_6Arch.Size = new Size(0xc0, 40);
            this.label_6Arch.TabIndex = 6;
            this.label_6Arch.Text = TextResources.GetText(0x369, "Archiv");
            this.label_6Arch.Click += new EventHandler(this.OnClick_ShowArchiver);
            this.label_6Arch.MouseEnter += new EventHandler(this.Menu_MouseEnter);
            this.pn_TPlusPict.BackColor = Color.Transparent;
            this.pn_TPlusPict.BackgroundImage = (Image) manager.GetObject("pn_TPlusPict.BackgroundImage");
            this.pn_TPlusPict.Location = new Point(-8, 0);
            this.pn_TPlusPict.Name = "pn_TPlusPict";
            this.pn_TPlusPict.Size = new Size(0x6c, 90);
            this.pn_TPlusPict.TabIndex = 0;
            this.pn_TPlusPict.Paint += new PaintEventHandler(this.pn_TPlusPict_Paint);
            this.pictureBox_Titel.Anchor = (AnchorStyles.Left | AnchorStyles.Bottom) | AnchorStyles.Top;
            this.pictureBox_Titel.Image = (Image) manager.GetObject("pictureBox_Titel.Image");
            this.pictureBox_Titel.Location = new Point(0, 0);
            this.pictureBox_Titel.Name = "pictureBox_Titel";
            this.pictureBox_Titel.Size = new Size(0x20f, 0x1f7);
            this.pictureBox_Titel.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox_Titel.TabIndex = 0x19;
            this.pictureBox_Titel.TabStop = false;
            this.pictureBox_Titel.MouseMove += new MouseEventHandler(this.ResetExpert);
            this.label_login.BackColor = Color.White;
            this.label_login.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.label_login.Location = new Point(8, 8);
            this.label_login.Name = "label_login";
            this.label_login.Size = new Size(0xcc, 40);
            this.label_login.TabIndex = 1;
            this.label_login.Text = TextResources.GetText(0x304, "Login");
            this.label_login.MouseLeave += new EventHandler(this.label_login_MouseLeave);
            this.label_login.Click += new EventHandler(this.label_login_Click);
            this.label_login.MouseEnter += new EventHandler(this.label_login_MouseEnter);
            this.pn_login.Anchor = AnchorStyles.Right | AnchorStyles.Top;
            this.pn_login.BackColor = Color.White;
            this.pn_login.Controls.Add(this.label_login);
            this.pn_login.Location = new Point(0x70, 8);
            this.pn_login.Name = "pn_login";
            this.pn_login.Size = new Size(0xf8, 0x40);
            this.pn_login.TabIndex = 0x1b;
            this.pn_login.Paint += new PaintEventHandler(this.pn_login_Paint);
            this.panelExpert.Anchor = (AnchorStyles.Right | AnchorStyles.Bottom) | AnchorStyles.Top;
            this.panelExpert.BackColor = Color.Transparent;
            this.panelExpert.BackgroundImageLayout = ImageLayout.None;
            this.panelExpert.Controls.Add(this.panel3);
            this.panelExpert.Controls.Add(this.labelExpert4);
            this.panelExpert.Controls.Add(this.labelExpert5);
            this.panelExpert.Controls.Add(this.labelExpert3);
            this.panelExpert.Controls.Add(this.labelExpert2);
            this.panelExpert.Controls.Add(this.labelExpert1);
            this.panelExpert.Controls.Add(this.panel5);
            this.panelExpert.Controls.Add(this.panel4);
            this.panelExpert.Controls.Add(this.panel2);
            this.panelExpert.Controls.Add(this.panel1);
            this.panelExpert.Location = new Point(0x98, 0x90);
            this.panelExpert.Name = "panelExpert";
            this.panelExpert.Size = new Size(0xe0, 0x166);
            this.panelExpert.TabIndex = 0x1b;
            this.panelExpert.Visible = false;
            this.panel3.BackColor = Color.Silver;
            this.panel3.Location = new Point(8, 0x98);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(0xd0, 3);
            this.panel3.TabIndex = 0x10;
            this.labelExpert4.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelExpert4.Location = new Point(0x10, 0xe8);
            this.labelExpert4.Name = "labelExpert4";
            this.labelExpert4.Size = new Size(200, 40);
            this.labelExpert4.TabIndex = 14;
            this.labelExpert4.MouseEnter += new EventHandler(this.Expert_MouseEnter);
            this.labelExpert5.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelExpert5.Location = new Point(0x10, 0x130);
            this.labelExpert5.Name = "labelExpert5";
            this.labelExpert5.Size = new Size(200, 40);
            this.labelExpert5.TabIndex = 13;
            this.labelExpert5.MouseEnter += new EventHandler(this.Expert_MouseEnter);
            this.labelExpert3.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelExpert3.Location = new Point(0x10, 160);
            this.labelExpert3.Name = "labelExpert3";
            this.labelExpert3.Size = new Size(200, 40);
            this.labelExpert3.TabIndex = 12;
            this.labelExpert3.Text = TextResources.GetText(0x6a7, "Expert Daten-Schnittstellen");
            this.labelExpert3.Click += new EventHandler(this.labelExpert3_Click_1);
            this.labelExpert3.MouseEnter += new EventHandler(this.Expert_MouseEnter);
            this.labelExpert2.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelExpert2.Location = new Point(0x10, 0x58);
            this.labelExpert2.Name = "labelExpert2";
            this.labelExpert2.Size = new Size(200, 40);
            this.labelExpert2.TabIndex = 11;
            this.labelExpert2.Text = TextResources.GetText(0x6ab, "Fahrerkarten-Explorer");
            this.labelExpert2.Click += new EventHandler(this.labelExpert2_Click);
            this.labelExpert2.MouseEnter += new EventHandler(this.Expert_MouseEnter);
            this.labelExpert1.Font = new Font("Verdana", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.labelExpert1.Location = new Point(0x10, 0x10);
            this.labelExpert1.Name = "labelExpert1";
            this.labelExpert1.Size = new Size(200, 40);
            this.labelExpert1.TabIndex = 10;
            this.labelExpert1.Text = TextResources.GetText(0x6aa, "Übertretungsbericht");
            this.labelExpert1.Click += new EventHandler(this.labelExpert1_Click);
            this.labelExpert1.MouseEnter += new EventHandler(this.Expert_MouseEnter);
            this.panel5.BackColor = Color.Silver;
            this.panel5.Location = new Point(8, 0x128);
            this.panel5.Name = "panel5";
            this.panel5.Size = new Size(0xd0, 3);
            this.panel5.TabIndex = 9;
            this.panel4.BackColor = Color.Silver;
            this.panel4.Location = new Point(8, 0xe0);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(0xd0, 3);
            this.panel4.TabIndex = 8;
            this.panel2.BackColor = Color.Silver;
            this.panel2.Location = new Point(8, 80);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(0xd0, 3);
            this.panel2.TabIndex = 6;
            this.panel1.BackColor = Color.Silver;
            this.panel1.Location = new Point(8, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(0xd8, 3);
            this.panel1.TabIndex = 5;
            this.pictureBox_Police.Image = (Image) manager.GetObject("pictureBox_Police.Image");
            this.pictureBox_Police.Location = new Point(0, 0);
            this.pictureBox_Police.Name = "pictureBox_Police";
            this.pictureBox_Police.Size = new Size(0x20f, 0x1f5);
            this.pictureBox_Police.TabIndex = 0x1c;
            this.pictureBox_Police.TabStop = false;
            this.pictureBox_Police.Visible = false;
            this.BackColor = Color.White;
            this.ClientSize = new Size(0x2de, 0x1f7);
            this.ControlBox = false;
            base.Controls.Add(this.panelExpert);
            base.Controls.Add(this.pn_login);
            base.Controls.Add(this.pn_MenuPoints);
            base.Controls.Add(this.pn_TPlusPict);
            base.Controls.Add(this.pictureBox_Titel);
            base.Controls.Add(this.pictureBox_Police);
            base.FormBorderStyle = FormBorderStyle.None;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            this.MinimumSize = new Size(0x2de, 0x1f7);
            base.Name = "FormMenu";
            base.StartPosition = FormStartPosition.WindowsDefaultBounds;
            this.Text = "Menü";
            base.Load += new EventHandler(this.OnLoad_Form);
            base.Activated += new EventHandler(this.FormMenu_Activated);
            base.Closing += new CancelEventHandler(this.FormMenu_Closing);
            base.Resize += new EventHandler(this.OnLoad_Form);
            base.MouseMove += new MouseEventHandler(this.ResetExpert);
            this.pn_MenuPoints.ResumeLayout(false);
            this.pn_MenuP0.ResumeLayout(false);
            this.pn_MenuP1.ResumeLayout(false);
            this.pn_MenuP2.ResumeLayout(false);
            this.pn_MenuP3.ResumeLayout(false);
            this.pn_MenuP4.ResumeLayout(false);
            this.pn_MenuP5.ResumeLayout(false);
            this.pn_MenuP6.ResumeLayout(false);
            ((ISupportInitialize) this.pictureBox_Titel).EndInit();
            this.pn_login.ResumeLayout(false);
            this.panelExpert.ResumeLayout(false);
            ((ISupportInitialize) this.pictureBox_Police).EndInit();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Attached to both Load and Resize, so it runs again on every resize; it removes the
        /// border only when the MDI parent is a StartupForm.
        /// </summary>
        private void OnLoad_Form(object sender, EventArgs e)
        {
            if ((base.MdiParent != null) && (this.MdiParent.GetType() == typeof(StartupForm)))
            {
                this.FormBorderStyle = FormBorderStyle.None;
            }
        }

        /// <summary>
        /// Close raises Closing first, so CleanUpBeforeClose and its backup finish before the
        /// message loop and the application are ended.
        /// </summary>
        private void OnClick_Close(object sender, EventArgs e)
        {
            base.Close();
            Application.ExitThread();
            MainApp.Exit(MainApp.ExitCode.Ok);
        }

        private void FormMenu_Closing(object sender, CancelEventArgs e)
        {
            this.CleanUpBeforeClose();
        }

        /// <summary>
        /// Decides whether to back up the database on close: the backup dialog is built up front
        /// and shown only when the BackupOnDispose setting, which defaults to true, is on.
        /// </summary>
        private void CleanUpBeforeClose()
        {
            TachoPlus.DbConfigLib.DbBackupForm form = new TachoPlus.DbConfigLib.DbBackupForm(MainApp.BackupDir.FullName,
                Path.Combine(FleetProperties.StartupDir.FullName, @"Data\Backs"), true, true, Dradevik.Tplus.CustomConfig.CustomConfig.DefaultDbConnectionString);
            if (Settings.GetParam("BackupOnDispose", true))
            {
                try
                {
                    // The lastReorg registry value must parse as a date; if it was written 30
                    // hours ago the difference exceeds 24 and the backup starts, if 5 hours ago
                    // the user only sees a message and no backup runs.
                    DateTime time = DateTime.Parse((string) RegistryUtils.ReadValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, @"Software\Dradevik\TachoPlus\", "lastReorg", DateTime.Now));
                    if ((DateTime.Now - time).TotalHours > 24.0)
                    {
                        form.StartBackupImmediately = true;
                        form.ShowDialog();
                    }
                    else
                    {
                        MessageBox.Show(TextResources.GetText(0x9c7, "Da eine Datenbankbereinigung durchgeführt wurde, wird für 24 Stunden kein neues Backup erstellt."), "TachoPlus", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
                catch
                {
                    // Any failure in reading, casting or parsing lastReorg falls back to running
                    // the backup.
                    form.StartBackupImmediately = true;
                        form.ShowDialog();
                }
            }
            // The chart process is stopped only when the form is hosted by a StartupForm.
            if ((base.MdiParent != null) && (this.MdiParent.GetType() == typeof(StartupForm)))
            {
                ((StartupForm) this.MdiParent).KillTachoChart();
            }
        }

        /// <summary>
        /// Assumes MdiParent is a StartupForm; the cast throws when the form is hosted elsewhere or
        /// has no parent.
        /// </summary>
        private void Erfassen_Digi_TS(object sender, EventArgs e)
        {
            this.Reset_Menue();
            this.label_5ScanTacho.ForeColor = Color.Tomato;
            this.label_5ScanTacho.Font = new Font(this.label_5ScanTacho.Font, FontStyle.Bold);
            ((StartupForm) this.MdiParent).ShowViewAnalyser();
        }

        private void OnClick_ShowArchiver(object sender, EventArgs e)
        {
            ((StartupForm) this.MdiParent).ShowViewArchiver(false);
            this.label_6Arch.ForeColor = Color.Black;
            this.label_6Arch.Font = new Font(this.label_6Arch.Font, FontStyle.Regular);
        }

        private void OnClick_ShowSettings(object sender, EventArgs e)
        {
            this.label_1Settings.ForeColor = Color.Tomato;
            this.label_1Settings.Font = new Font(this.label_1Settings.Font, FontStyle.Bold);
            this.Reset_Menue();
            // An Abort result from the settings dialog ends the whole application.
            if (((StartupForm) this.MdiParent).ShowSettings() == DialogResult.Abort)
            {
                Application.ExitThread();
                MainApp.Exit(MainApp.ExitCode.Ok);
            }
        }

        /// <summary>
        /// Clicking row four shows the expert submenu instead of opening a view; the bold font is
        /// derived from label_0Close's font.
        /// </summary>
        private void OnClick_DBRapportForm(object sender, EventArgs e)
        {
            this.Reset_Menue();
            this.label_4ScanForms.ForeColor = Color.Tomato;
            this.label_4ScanForms.Font = new Font(this.label_0Close.Font, FontStyle.Bold);
            this.panelExpert.Visible = true;
        }

        private void label_3MasterData_Click(object sender, EventArgs e)
        {
            this.label_3MasterData.ForeColor = Color.Tomato;
            this.label_3MasterData.Font = new Font(this.label_3MasterData.Font, FontStyle.Bold);
            if ((base.MdiParent != null) && (this.MdiParent.GetType() == typeof(StartupForm)))
            {
                ((StartupForm) this.MdiParent).ShowGroups();
            }
        }

        private void timer_Resize_Tick(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Used by every main row label except row four, so hovering any other row closes the
        /// expert submenu; sender must be a Label.
        /// </summary>
        private void Menu_MouseEnter(object sender, EventArgs e)
        {
            this.Reset_Menue();
            this.panelExpert.Visible = false;
            ((Label) sender).ForeColor = Color.Tomato;
            ((Label) sender).Font = new Font(this.label_0Close.Font, FontStyle.Bold);
        }

        /// <summary>
        /// Every new font copies family and size from a base label and only changes the style;
        /// label_4ScanForms is reset before the expert labels copy its font, so they get a regular
        /// base.
        /// </summary>
        private void Reset_Menue()
        {
            this.label_0Close.ForeColor = Color.Black;
            this.label_0Close.Font = new Font(this.label_1Settings.Font, FontStyle.Regular);
            this.label_1Settings.ForeColor = Color.Black;
            this.label_1Settings.Font = new Font(this.label_1Settings.Font, FontStyle.Regular);
            this.label_2ExportImport.ForeColor = Color.Black;
            this.label_2ExportImport.Font = new Font(this.label_1Settings.Font, FontStyle.Regular);
            this.label_3MasterData.ForeColor = Color.Black;
            this.label_3MasterData.Font = new Font(this.label_1Settings.Font, FontStyle.Regular);
            this.label_4ScanForms.ForeColor = Color.Black;
            this.label_4ScanForms.Font = new Font(this.label_1Settings.Font, FontStyle.Regular);
            this.label_5ScanTacho.ForeColor = Color.Black;
            this.label_5ScanTacho.Font = new Font(this.label_1Settings.Font, FontStyle.Regular);
            this.label_6Arch.ForeColor = Color.Black;
            this.label_6Arch.Font = new Font(this.label_1Settings.Font, FontStyle.Regular);
            this.labelExpert1.ForeColor = Color.Black;
            this.labelExpert1.Font = new Font(this.label_4ScanForms.Font, FontStyle.Regular);
            this.labelExpert2.ForeColor = Color.Black;
            this.labelExpert2.Font = new Font(this.label_4ScanForms.Font, FontStyle.Regular);
            this.labelExpert3.ForeColor = Color.Black;
            this.labelExpert3.Font = new Font(this.label_4ScanForms.Font, FontStyle.Regular);
            this.labelExpert4.ForeColor = Color.Black;
            this.labelExpert4.Font = new Font(this.label_4ScanForms.Font, FontStyle.Regular);
            this.labelExpert5.ForeColor = Color.Black;
            this.labelExpert5.Font = new Font(this.label_4ScanForms.Font, FontStyle.Regular);
        }

        /// <summary>
        /// Hovering row four or its label opens the expert submenu and keeps row four highlighted
        /// while the pointer moves into it.
        /// </summary>
        private void pn_MenuP4_MouseEnter(object sender, EventArgs e)
        {
            this.Reset_Menue();
            this.label_4ScanForms.ForeColor = Color.Tomato;
            this.label_4ScanForms.Font = new Font(this.label_0Close.Font, FontStyle.Bold);
            this.panelExpert.Visible = true;
        }

        /// <summary>
        /// Each paint sizes the panel to its background image's pixel size, so the designer size is
        /// only a starting value; the background image must not be null.
        /// </summary>
        private void pn_TPlusPict_Paint(object sender, PaintEventArgs e)
        {
            this.pn_TPlusPict.Size = this.pn_TPlusPict.BackgroundImage.Size;
        }

        private void pn_pict6_Paint(object sender, PaintEventArgs e)
        {
            this.pn_pict6.Size = this.pn_pict6.BackgroundImage.Size;
        }

        private void pn_pict51_Paint(object sender, PaintEventArgs e)
        {
            this.pn_pict51.Size = this.pn_pict51.BackgroundImage.Size;
        }

        private void pn_pict4_Paint(object sender, PaintEventArgs e)
        {
            this.pn_pict4.Size = this.pn_pict4.BackgroundImage.Size;
        }

        private void pn_pict3_Paint(object sender, PaintEventArgs e)
        {
            this.pn_pict2.Size = this.pn_pict3.BackgroundImage.Size;
        }

        private void pn_pict2_Paint(object sender, PaintEventArgs e)
        {
            this.pn_pict2.Size = this.pn_pict2.BackgroundImage.Size;
        }

        private void pn_pict1_Paint(object sender, PaintEventArgs e)
        {
            this.pn_pict1.Size = this.pn_pict1.BackgroundImage.Size;
        }

        private void pn_pict0_Paint(object sender, PaintEventArgs e)
        {
            this.pn_pict0.Size = this.pn_pict0.BackgroundImage.Size;
        }

        /// <summary>
        /// Each activation clears the highlight on six main labels; label_0Close and the expert
        /// labels keep their current style.
        /// </summary>
        private void FormMenu_Activated(object sender, EventArgs e)
        {
            this.label_1Settings.ForeColor = Color.Black;
            this.label_1Settings.Font = new Font(this.label_1Settings.Font, FontStyle.Regular);
            this.label_2ExportImport.ForeColor = Color.Black;
            this.label_2ExportImport.Font = new Font(this.label_2ExportImport.Font, FontStyle.Regular);
            this.label_3MasterData.ForeColor = Color.Black;
            this.label_3MasterData.Font = new Font(this.label_3MasterData.Font, FontStyle.Regular);
            this.label_4ScanForms.ForeColor = Color.Black;
            this.label_4ScanForms.Font = new Font(this.label_4ScanForms.Font, FontStyle.Regular);
            this.label_5ScanTacho.ForeColor = Color.Black;
            this.label_5ScanTacho.Font = new Font(this.label_5ScanTacho.Font, FontStyle.Regular);
            this.label_6Arch.ForeColor = Color.Black;
            this.label_6Arch.Font = new Font(this.label_6Arch.Font, FontStyle.Regular);
        }

        private void OnClick_ScanForm(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Export needs the Exporter role; the dialog is owned by the MDI parent when there is one,
        /// otherwise by this form.
        /// </summary>
        private void label_2ExportImport_Click(object sender, EventArgs e)
        {
            this.Reset_Menue();
            if (Credential.CheckMsg(Role.Exporter))
            {
                ExportDialog dialog = new ExportDialog();
                if (base.MdiParent != null)
                {
                    dialog.ShowDialog(this.MdiParent);
                }
                else
                {
                    dialog.ShowDialog(this);
                }
            }
        }

        /// <summary>
        /// Login hover uses label_2ExportImport's font as the base for the bold and regular styles.
        /// </summary>
        private void label_login_MouseEnter(object sender, EventArgs e)
        {
            this.label_login.ForeColor = Color.Tomato;
            this.label_login.Font = new Font(this.label_2ExportImport.Font, FontStyle.Bold);
        }

        private void label_login_MouseLeave(object sender, EventArgs e)
        {
            this.label_login.ForeColor = Color.Black;
            this.label_login.Font = new Font(this.label_2ExportImport.Font, FontStyle.Regular);
        }

        private void label_login_Click(object sender, EventArgs e)
        {
            Credential.PromptForLogin();
        }

        /// <summary>
        /// Fires on mouse moves over the form background and the title picture, not over child
        /// panels, which get their own mouse events; this closes the submenu once the pointer
        /// leaves the menu area.
        /// </summary>
        private void ResetExpert(object sender, MouseEventArgs e)
        {
            this.panelExpert.Visible = false;
            this.label_4ScanForms.ForeColor = Color.Black;
            this.label_4ScanForms.Font = new Font(this.label_4ScanForms.Font, FontStyle.Regular);
        }

        /// <summary>
        /// The archiver opens with true here, where row six passes false; nothing happens unless
        /// Credential.Check succeeds, and only then is the clicked label highlighted.
        /// </summary>
        private void labelExpert1_Click(object sender, EventArgs e)
        {
            this.Reset_Menue();
            if (Credential.Check())
            {
                ((StartupForm) this.MdiParent).ShowViewArchiver(true);
                ((Label) sender).ForeColor = Color.Tomato;
                ((Label) sender).Font = new Font(this.label_4ScanForms.Font, FontStyle.Bold);
            }
        }

        /// <summary>
        /// Only the five expert labels are reset, so row four stays highlighted while the pointer
        /// moves between submenu entries.
        /// </summary>
        private void Expert_MouseEnter(object sender, EventArgs e)
        {
            this.labelExpert1.ForeColor = Color.Black;
            this.labelExpert1.Font = new Font(this.label_4ScanForms.Font, FontStyle.Regular);
            this.labelExpert2.ForeColor = Color.Black;
            this.labelExpert2.Font = new Font(this.label_4ScanForms.Font, FontStyle.Regular);
            this.labelExpert3.ForeColor = Color.Black;
            this.labelExpert3.Font = new Font(this.label_4ScanForms.Font, FontStyle.Regular);
            this.labelExpert4.ForeColor = Color.Black;
            this.labelExpert4.Font = new Font(this.label_4ScanForms.Font, FontStyle.Regular);
            this.labelExpert5.ForeColor = Color.Black;
            this.labelExpert5.Font = new Font(this.label_4ScanForms.Font, FontStyle.Regular);
            ((Label) sender).ForeColor = Color.Tomato;
            ((Label) sender).Font = new Font(this.label_4ScanForms.Font, FontStyle.Bold);
        }

        private void labelExpert3_Click(object sender, EventArgs e)
        {
            this.Reset_Menue();
            ExportDialog dialog = new ExportDialog(true);
            if (base.MdiParent != null)
            {
                dialog.ShowDialog(this.MdiParent);
            }
            else
            {
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// Opens the analyser like row five and highlights row five's label rather than the clicked
        /// expert label.
        /// </summary>
        private void labelExpert2_Click(object sender, EventArgs e)
        {
            this.Reset_Menue();
            this.label_5ScanTacho.ForeColor = Color.Tomato;
            this.label_5ScanTacho.Font = new Font(this.label_5ScanTacho.Font, FontStyle.Bold);
            ((StartupForm) this.MdiParent).ShowViewAnalyser();
        }

        /// <summary>
        /// This is the handler InitializeComponent attaches to labelExpert3.Click; it opens
        /// ExportDialog with the true argument, owned like the export row's dialog.
        /// </summary>
        private void labelExpert3_Click_1(object sender, EventArgs e)
        {
            this.Reset_Menue();
            ExportDialog dialog = new ExportDialog(true);
            if (base.MdiParent != null)
            {
                dialog.ShowDialog(this.MdiParent);
            }
            else
            {
                dialog.ShowDialog(this);
            }
        }

        private void pn_login_Paint(object sender, PaintEventArgs e)
        {
        }
    }
}
