/*
 * A Windows Forms window for reading tachograph data that builds its own toolbars at runtime and
 * checks its bundled start-page files before showing anything. The constructor translates the top
 * menu, creates an overlay menu control, sets double buffering and licence-dependent tooltips,
 * then checksums seven files and exits the process on any mismatch. Only if all of them match does
 * it load the language-specific HTML start page. Each top-menu button calls one of the menuSet
 * methods, which clear the shared toolStrip_top and fill it again for that menu. Which buttons
 * appear depends on the current view mode, licence flags, settings and whether the start page is
 * still visible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Drawing.Printing;
using System.IO;

using ICSharpCode.SharpZipLib.Zip;

using System.Diagnostics;

using TachoPlus.Properties;

using System.Timers;


using DradeVik.Resources;


using Tplus.Reader;
using Tplus.Entities;

using TachoPlus.Parser;


using shared_dialogs;

using DradeVik.Tplus.Utils;


using DradeVik.Tplus.Entities.Collections;


using TachoPlus.Infringements;

using DradeVik.Tplus.Entities;

using DradeVik.Tplus.Resources;


using DradeVik.Tplus;

using DradeVik.Tplus.Migration;
using DradeVik.Tplus.Scans;




using TachoPlus.SmartCardApi;


using TPlus.Wrapper.Driver;


using System.ServiceProcess;

using System.Diagnostics.Eventing.Reader;



using GaltaFen.DataContract.DayGraphics;

using GaltaFen.DataContract.Infringements;


using TachoPlus.Licensing;
using DradeVik.Tplus.controls;

using GaltaFen.DataContract;

namespace TachoPlus.Personal;

public partial class FormPersonal2 : Form
{

    public Form Caller;

    private string _partner_logo_url;
    public string Partner_logo_url
    {
        get
        {
            return _partner_logo_url;
        }
        set
        {
            _partner_logo_url = value;
        }
    }
    private TextBox _txtBoxInfo;
    private System.Windows.Forms.Panel pn_Rahmen;
    private FlickerFreeControl pn_zf;
    private System.Windows.Forms.TextBox tbUebertretung;
    private System.Windows.Forms.Label lb_InfringementMax;
    private System.Windows.Forms.Panel pn_cursorLine;
   
    private System.Windows.Forms.Timer timer_splash;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.MonthCalendar monthCalendar;

    private ScanForm CardReaderForm;
    /// <summary>
    /// Created once in the constructor and pointing at OnDataScanned; it is kept in a field so the
    /// same delegate instance is available whenever it is passed on.
    /// </summary>
    private DataScanned _callBackDataScanned;
    /// <summary>
    /// Also created once in the constructor, pointing at CardReaderForm_VisibleChanged.
    /// </summary>
    private EventHandler _callBackScanFormHidden;
    /// <summary>
    /// Switched by TeamToggleEventhandler. When it is true, menuSet3 adds the TEAM suffixes to the
    /// activity buttons and colours the team button LightPink.
    /// </summary>
    private bool _teamEvent = false;

    private bool _userChanged_anzDatum;
    private bool _ccCardFile;
    private string _ccPath;

    private const string EXT_ANNEX1B = ".DDD";
    private const string EXT_DS = ".DSC";
    private const string EXT_SP = ".FTF";

    private int _zoomStufe = 0;
    private int _pageCounter;
    private DateTime _printerDate;
    private DateTime _documentDate;
    private int _printerLines;
    private int _infriLine;

    TPlus.Wrapper.Driver.DriverRules _dRoules;
    EventsCollection _events;

    ScanData _currentScanData;
    Illustrator _illustrator;
    bool _printing = false;
    bool _painting = false;
    bool _cursor_ziehen = false;
    int _actZeile;
    bool _semafore_VonBis;
    IllustrationMode _illustrationMode;
    int section;

    private TachoPlus.Infringements.PanelSpots _iSpots = new TachoPlus.Infringements.PanelSpots();
    private TachoPlus.Infringements.PanelSpots _ScaleSpots = new TachoPlus.Infringements.PanelSpots();
    private TachoPlus.Infringements.PanelSpots _infSpots = new TachoPlus.Infringements.PanelSpots();
    private ArrayList _followFlags = new ArrayList();

    private Illu_Infractions _illuCriteria;

    private TachoPlus.Infringements.PanelSpots _mSpots = new TachoPlus.Infringements.PanelSpots();
    private const int ZF_RAND = 5;
    private const int ZF_TAGHOEHE = 110;

    private List<DateTime> _datelist = new List<DateTime>();

    private System.Windows.Forms.Timer timer_Anmerkung_changed;

    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.SaveFileDialog saveFileDialog;
    private System.Windows.Forms.OpenFileDialog openFileDialog;


    private MenuItem menuItem1;
    protected Button bt_settings;
    protected Button bt_close;
    private WebBrowser webBrowser;

    /// <summary>
    /// Replaced in the constructor by a language-specific list of seven paths relative to
    /// Application.StartupPath. The checksum loop uses the checksum array's length to index this
    /// array, so both must keep the same number of entries. Index 0 is the HTML page that is then
    /// loaded.
    /// </summary>
    private string[] filenames = { "", "", "", "", "", "", "" };
    private System.Windows.Forms.ToolStripButton toolStripButton2;
    private System.Windows.Forms.ToolStripButton toolStripButton_manual;
    private System.Windows.Forms.ToolStripButton toolStripButton_Info;
    private DateTime downloadDate = DateTime.MinValue;
    private System.Windows.Forms.ToolStripButton toolStripButton_cardReader;

    static string _textNotRegistred;
    string vp_email;
    string vp_sigature;
    private System.Windows.Forms.Timer timer_datechange_refresh;
    private CheckBox checkBox_Detail;
    private System.Windows.Forms.Timer timer_checkforFile;
    private NotifyIcon notifyIcon;
    private ContextMenuStrip contextMenuStrip_NotifyIcon;
    private ToolStripMenuItem toolStripMenuItem_Close;
    private ComboBox comboBoxDebugViewModes;

    static bool _BatchInWork = false;
    static bool _CheckLicence = true;
    private System.Windows.Forms.Panel panel_RemainingTimes;

    Rectangle _pn_zf_mouseLastCatch = Rectangle.Empty;
    DateTime _pn_zf_mouseLastDay = DateTime.MinValue;

    List<int> DayPosYs = new List<int>();

    /// <summary>
    /// Expression-bodied, so GetVehicleInfo runs again on every read and the result is never cached
    /// here.
    /// </summary>
    internal GaltaFen.DataContract.Vehicle VehicleInfo => GetVehicleInfo();

    DateTime _cAnfang = DateTime.MinValue;
    DateTime _cEnde = DateTime.MinValue;
    Rectangle _cursorLine = Rectangle.Empty;

    /// <summary>
    /// Also recomputed through GetRemainingTimes on every read.
    /// </summary>
    internal RemainingDriveTimesValues RemainingTimes => GetRemainingTimes();

    /// <summary>
    /// Read from the global properties on each access, so a change to the setting is seen at once
    /// without refreshing this form.
    /// </summary>
    private bool ShowUtc => TachoPlus.Properties.MainProperties.ShowUtc;

    private System.TimeZoneInfo TimeZoneInfo => TachoPlus.Properties.MainProperties.GSetting.PaneUser.UserTimeZone;

    public bool ShowAllEventsAvailableInFile { get; set; }

    /// <summary>
    /// Starts in Leaves mode. menuSet3 and the handler for the third top button only build the
    /// activity-entry buttons while this is Leaves, and menuSet2 leaves out the zoom buttons in
    /// Week mode.
    /// </summary>
    private ViewModes _viewModeCurrent = ViewModes.Leaves;
    private bool _isDataSaved = true;
    private int _eventListLine = -1;
    private int _eventCorrLine = -1;

    /// <summary>
    /// SetLastError = true makes the Win32 error code available through Marshal.GetLastWin32Error
    /// after a failed call.
    /// </summary>
    [DllImport("user32", SetLastError = true)]
    private static extern int SetForegroundWindow(IntPtr hwnd);
    [DllImport("user32", SetLastError = true)]
    private static extern int SetFocus(IntPtr hwnd);

    public FormPersonal2()
    {
        // Set before InitializeComponent so the designer layout is scaled against this base font
        // size.
        AutoScaleDimensions = new SizeF(6F, 13F);

        InitializeComponent();
        if (TachoPlus.Properties.MainProperties.IsJobReportFileSimple == false)
        {
            webBrowser.ScrollBarsEnabled = false;
        }

        this.Icon = DradeVik.Resources.ResourceTPlusV3.symb_tachoplusv3;

        this.AllowDrop = true;

        // In scout mode the window can never grow beyond 800 by 480 pixels.
        if (FleetProperties.IfScout)
        { this.MaximumSize = new System.Drawing.Size(800, 480); }

        toolStrip_mainTop.BackColor = Color.FromArgb(33, Color.Gray);
        toolStripButton_menu1.Text = TextResources.GetText(418, "Datei");
        toolStripButton_menu2.Text = TextResources.GetText(2250, "Ansicht");
        toolStripButton_menu3.Text = TextResources.GetText(4504, "Bearbeiten");//Eingabe
        toolStripButton_menu4.Text = TextResources.GetText(6459, "Extras");
        toolStripButton_menu5.Text = TextResources.GetText(2271, "Info");

        // Starts with the first menu checked and its toolbar built, while menus 3 and 4 stay
        // hidden in the top strip.
        toolStripButton_menu1.Checked = true;
        toolStripButton_menu3.Visible = false;
        toolStripButton_menu4.Visible = false;
        menuSet1();

        // Created in code and placed exactly over pn_Rahmen, with the same location and size.
        // Anchoring on all four sides makes it resize with the form, keeping that overlap.
        pMenu = new DradeVik.Tplus.controls.PersonalMenuControl();
        pMenu.Location = pn_Rahmen.Location;
        pMenu.Size = pn_Rahmen.Size;
        pMenu.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
                    | AnchorStyles.Left)
                    | AnchorStyles.Right);
        pMenu.OnClickExit += new DradeVik.Tplus.controls.PersonalMenuControl.OnClickHandler(exit_Click);
        this.Controls.Add(pMenu);

        // Only the data-standard build raises the overlay; in every case it is hidden again a few
        // lines further down.
        if (DradeVik.Tplus.CompilationFlags.IsDataStandard)
        { pMenu.BringToFront(); }

        // Raised above the other controls so the calendar is never drawn underneath them.
        monthCalendar.BringToFront();

        // UserPaint, AllPaintingInWmPaint and DoubleBuffer together make the form paint into an
        // off-screen buffer, which reduces flicker during redraws.
        this.SetStyle(ControlStyles.UserPaint, true);
        this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        this.SetStyle(ControlStyles.DoubleBuffer, true);

        if (TachoPlus.Properties.MainProperties.IsSchemaRGBB == false)
        {
            this.pictureBox_work.Image = DradeVik.Resources.ResourceTPlusV3.arbeit_gruen_20;
            this.pictureBox_Work2.Image = DradeVik.Resources.ResourceTPlusV3.arbeit_gruen_20;
            this.pictureBox_pause.Image = DradeVik.Resources.ResourceTPlusV3.pause_bett_blau_20;
        }
        this.Text = TachoPlus.Properties.MainProperties.ApplicationName;

        // In silent mode the form is created but not shown.
        if (FleetProperties.SilentMode)
            this.Visible = false;

        CAnfang = DateTime.MinValue;
        pn_cursorLine.Visible = false;

        _events = new DradeVik.Tplus.Entities.Collections.EventsCollection(100); 

        Illustrator.SetShowWeekTotalsOptions(_viewModeCurrent);

        // Only these licences keep the instant-display panel, with tooltips saying that each total
        // covers the cursor range. All others hide both the panel and the detail checkbox.
        if (LicenceFlags.IsExpert || LicenceFlags.IsPoliceControl || LicenceFlags.IsPoliceControlPersonal || LicenceCollection.CheckCount(18) > 0) // Police Konfi -Expert- Reeder
        {
            toolTip.SetToolTip(this.textBox_dDrive, TextResources.GetText(1642, "Lenkzeit") + " " + TextResources.GetText(1995, "im Cursorbereich"));
            toolTip.SetToolTip(this.textBox_dWork, TextResources.GetText(1710, "Arbeitszeit") + " " + TextResources.GetText(1995, "im Cursorbereich"));
            toolTip.SetToolTip(this.textBox_dStandby, TextResources.GetText(101, "Bereitschaft") + " " + TextResources.GetText(1995, "im Cursorbereich"));
            toolTip.SetToolTip(this.textBox_dPause, TextResources.GetText(83, "Pausen") + " " + TextResources.GetText(1995, "im Cursorbereich"));
            toolTip.SetToolTip(this.textBox_TotalWork, TextResources.GetText(2609, "Total Arbeit") + " " + TextResources.GetText(1995, "im Cursorbereich"));

            toolTip.SetToolTip(this.pictureBox_drive, TextResources.GetText(1642, "Lenkzeit") + " " + TextResources.GetText(1995, "im Cursorbereich"));
            toolTip.SetToolTip(this.pictureBox_work, TextResources.GetText(1710, "Arbeitszeit") + " " + TextResources.GetText(1995, "im Cursorbereich"));
            toolTip.SetToolTip(this.pictureBox_standby, TextResources.GetText(101, "Bereitschaft") + " " + TextResources.GetText(1995, "im Cursorbereich"));
            toolTip.SetToolTip(this.pictureBox_pause, TextResources.GetText(83, "Pausen") + " " + TextResources.GetText(1995, "im Cursorbereich"));
        }
        else
        {
            panel_instantDisplay.Visible = false;
            checkBox_Detail.Visible = false;
        }

        _callBackDataScanned = new DataScanned(OnDataScanned);
        _callBackScanFormHidden = new System.EventHandler(CardReaderForm_VisibleChanged);

        toolStripContainer1.Visible = false;

        label3.Visible = false;

        toolStripButton_manual.Visible = true;
        toolStripButton_Info.Visible = true;
        toolStripButton_cardReader.Visible = true;
        pMenu.Visible = false;

        // Stops script errors in the local start page from opening error dialogs.
        webBrowser.ScriptErrorsSuppressed = true;
        webBrowser.Visible = true;
        // Starts as all zeros but is always replaced in one of the two branches below.
        long[] checksum = { 0, 0, 0, 0, 0, 0, 0 };
        // German language picks the German page. Only the HTML file and its checksum differ
        // between the two branches; the six image files and their checksums are identical.
        if (TextResources.CurrentLangCode == "DEU")
        {
            vp_email = "info@vendor-de.example";
            vp_sigature = "Sample Vendor GmbH";
            filenames = new string[] { "FreeDriverTPFS.html", "images\\TFS-logo.jpg", "images\\FreeDriverLogo.png", "images\\TPlusHeader.png", "images\\KR_1044UB.jpg", "images\\TachographG2.png", "images\\SBS-handy-app.png" };
            checksum = new long[] { 1283259, 577995, 2638809, 8322553, 597538, 36107107, 14885699 };
        }
        else
        {
            vp_email = "info@vendor.example";
            vp_sigature = "Sample Vendor AG";
            filenames = new string[] { "FreeDriverENG.html", "images\\TFS-logo.jpg", "images\\FreeDriverLogo.png", "images\\TPlusHeader.png", "images\\KR_1044UB.jpg", "images\\TachographG2.png", "images\\SBS-handy-app.png" };
            checksum = new long[] { 1258343, 577995, 2638809, 8322553, 597538, 36107107, 14885699 };
        }
        // schutz gegen isolierten Download
        for (int i = 0; i < checksum.GetLength(0); i++)
        {
            long cs = ChecksumFile(Path.Combine(Application.StartupPath, filenames[i]));
            if (checksum[i] != cs)
            {
                MessageBox.Show(TextResources.GetText(2980, "TachoPlus Freedriver ist nicht mehr vollständig installiert. Bitte installieren sie es erneut!"));
                Environment.Exit(0);
            }
        }

        // Reached only when all seven files have passed.
        webBrowser.Navigate(Path.Combine(Application.StartupPath, filenames[0]));

        this.BringToFront();
    }

    /// <summary>
    /// Rebuilds the toolbar for the first top menu. Items.Clear runs first so repeated clicks don't
    /// stack duplicate buttons.
    /// </summary>
    private void menuSet1()
    {
        menu1activ = true;
        this.toolStripButton_menu1.CheckState = CheckState.Checked;
        this.toolStripButton_menu3.CheckState = CheckState.Unchecked;
        this.toolStripButton_menu2.CheckState = CheckState.Unchecked;
        this.toolStripButton_menu4.CheckState = CheckState.Unchecked;
        this.toolStrip_top.Items.Clear();
        addMenuButton(this.toolStrip_top, TextResources.GetText(5814, "Tacho-Datei einlesen"), false, "download_dateien_48", new System.EventHandler(bt_open_Click), TextResources.GetText(5815, "Einzelne oder mehrere Tachografen-Dateien einlesen"), "button_readfile");
        if (TachoPlus.Properties.MainProperties.GSetting.ProgOptions.Menu_ReadCompactflash_1009)
        {
            // The compact-flash button appears only when this program option is set. It uses the
            // same bt_open_Click handler as the file-reading button, and the two differ only by
            // the name passed last.
            addMenuButton(this.toolStrip_top, TextResources.GetText(6164, "Compact flash einlesen"), false, "download_cf_48", new System.EventHandler(bt_open_Click), TextResources.GetText(5817, "Einlesen von verschiedenen Donwloadkeys und Geräten"), "button_compactflash");
        }
        // The button always names the other language: German shows "English" and every other
        // language shows "Deutsch".
        string txt = "Deutsch";
        if (TextResources.CurrentLangCode == "DEU")
        {
            txt = "English";
        }
        addMenuButton(this.toolStrip_top, txt, false, "einstellungen_mono_48", new System.EventHandler(button_English_Click), TextResources.GetText(2429, "Sprachwechsel"), "button_English");
        addMenuButton(this.toolStrip_top, TextResources.GetText(2989, "Handbuch lesen"), false, "pdf_48", new System.EventHandler(toolStripButton_manual_Click), TextResources.GetText(2989, "Handbuch lesen"), "button_Manual");

    }

    /// <summary>
    /// Every button here is added only while the start-page browser is hidden, so the View menu
    /// stays empty until data is displayed instead of the start page.
    /// </summary>
    private void menuSet2()
    {
        menu1activ = true;
        this.toolStripButton_menu2.CheckState = CheckState.Checked;
        this.toolStripButton_menu3.CheckState = CheckState.Unchecked;
        this.toolStripButton_menu1.CheckState = CheckState.Unchecked;
        this.toolStripButton_menu4.CheckState = CheckState.Unchecked;
        this.toolStrip_top.Items.Clear();
        if (webBrowser.Visible == false)
            addMenuButton(this.toolStrip_top, TextResources.GetText(730, "Tagesgrafik"), false, "detail_tag_48", new System.EventHandler(TagesgrafikEventHandler), TextResources.GetText(5840, "Grafische Detailansicht"), "button_tagesgrafik");

        if (webBrowser.Visible == false)
            addMenuButton(this.toolStrip_top, TextResources.GetText(5841, "Wochenliste"), false, "detail_woche_48", new System.EventHandler(WochenlisteEventhandler), TextResources.GetText(5895, "Tabellenansicht"), "button_wochenliste");

        // Zoom in and zoom out are offered in every view mode except Week.
        if (webBrowser.Visible == false)
            if (ViewModeCurrent != ViewModes.Week)
            {
                addMenuButton(this.toolStrip_top, TextResources.GetText(151, "Vergrößern"), false, "vergroessern_48", new System.EventHandler(VergroessernEventhandler), TextResources.GetText(5896, "Ansicht vergrößern"), "button_ansichtvergroessern");
                addMenuButton(this.toolStrip_top, TextResources.GetText(152, "Verkleinern"), false, "verkleinern_48", new System.EventHandler(VerkleinernEventhandler), TextResources.GetText(5897, "Ansicht verkleinern"), "button_ansichtverkleinern");
            }

        if (webBrowser.Visible == false)
            this.toolStrip_top.Items.Add(new ToolStripSeparator());

        if (webBrowser.Visible == false)
            addMenuButton(this.toolStrip_top, TextResources.GetText(4397, "PDF"), false, "pdf_2_48", new System.EventHandler(PDFEventhandler), TextResources.GetText(4396, "PDF erstellen"), "button_pdferstellen");
        if (webBrowser.Visible == false)
            addMenuButton(this.toolStrip_top, TextResources.GetText(343, "Drucken"), false, "drucken_48", new System.EventHandler(DruckenEventhandler), TextResources.GetText(5898, "Ansicht ausdrucken") + " [" + TextResources.GetText(8486, "STRG") + " + P]", "button_ansichtdrucken");

    }

    /// <summary>
    /// Unlike the other menuSet methods, this one sets menu1activ to false. Outside Leaves mode it
    /// leaves the toolbar empty after clearing it.
    /// </summary>
    private void menuSet3()
    {
        menu1activ = false;
        this.toolStripButton_menu3.CheckState = CheckState.Checked;
        this.toolStripButton_menu2.CheckState = CheckState.Unchecked;
        this.toolStripButton_menu1.CheckState = CheckState.Unchecked;
        this.toolStripButton_menu4.CheckState = CheckState.Unchecked;
        this.toolStrip_top.Items.Clear();

        // The suffixes start with ";" and are appended to the visible button text. All three
        // become empty strings when team entry is off, so the labels then read plainly.
        string _eventTextTeam = ";" + TextResources.GetText(6133, "TEAM");
        string _eventTextTeam_txt = TextResources.GetText(6133, "TEAM") + " ";
        string _eventTextTeam_aus = ";" + TextResources.GetText(6134, "ausschalten");

        if (_teamEvent == false)
        {
            _eventTextTeam = "";
            _eventTextTeam_txt = "";
            _eventTextTeam_aus = "";
        }


        if (this.ViewModeCurrent == ViewModes.Leaves)
        {
            addMenuButton(this.toolStrip_top, TextResources.GetText(100, "Fahrt") + _eventTextTeam, false, "fahrt_48", new System.EventHandler(bt_drive_Click), _eventTextTeam_txt + TextResources.GetText(891, "Fahrt setzen"), "button_fahrtsetzen");
            addMenuButton(this.toolStrip_top, TextResources.GetText(80, "Arbeit") + _eventTextTeam, false, TachoPlus.Properties.MainProperties.IsSchemaRGBB ? "arbeit_gruen_48" : "arbeit_blau_48", new System.EventHandler(bt_work_Click), _eventTextTeam_txt + TextResources.GetText(892, "Arbeit setzen"), "button_arbeitsetzen");
            addMenuButton(this.toolStrip_top, TextResources.GetText(101, "Bereitschaft") + _eventTextTeam, false, "bereitschaft_48", new System.EventHandler(bt_standby_Click), _eventTextTeam_txt + TextResources.GetText(893, "Bereitschaft setzen"), "button_bereitschaftsetzen");
            addMenuButton(this.toolStrip_top, TextResources.GetText(102, "Pause") + _eventTextTeam, false, TachoPlus.Properties.MainProperties.IsSchemaRGBB ? "pause_bett_blau_48" : "pause_bett_gruen_48", new System.EventHandler(bt_pause_Click), _eventTextTeam_txt + TextResources.GetText(894, "Pause setzen"), "button_pausesetzen");
            addMenuButton(this.toolStrip_top, TextResources.GetText(6135, "Team Eingaben") + _eventTextTeam_aus, false, "team_eingaben_48", new System.EventHandler(TeamToggleEventhandler), TextResources.GetText(6136, "Umschalten Teameingaben"), "button_teamsetzen");
            (this.toolStrip_top.Items["button_teamsetzen"] as ToolStripButton).BackColor = (_teamEvent) ? Color.LightPink : Color.Transparent;
            
            addMenuButton(this.toolStrip_top, TextResources.GetText(776, "Löschen"), false, "loeschen_48", new System.EventHandler(bt_deleteEv_Click), TextResources.GetText(776, "Löschen"), "button_loeschen");
        }
    }

    /// <summary>
    /// Buttons depend on licence flags. The separator, the email button and the settings button are
    /// always added, whatever the licence.
    /// </summary>
    private void menuSet4()
    {
        menu1activ = true;

        this.toolStripButton_menu4.CheckState = CheckState.Checked;
        this.toolStripButton_menu3.CheckState = CheckState.Unchecked;
        this.toolStripButton_menu1.CheckState = CheckState.Unchecked;
        this.toolStripButton_menu2.CheckState = CheckState.Unchecked;
        this.toolStrip_top.Items.Clear();

        //Zusatzangaben
        //Geschwindigkeitsdatails
        //Manipulation
        //---
        //Strukturansicht
        //Email senden
        //Einstellungen

        if (LicenceFlags.IsPoliceControlPersonal) // Police Konfi Personal
            addMenuButton(this.toolStrip_top, TextResources.GetText(5904, "Zusatzangaben"), false, "angaben_hinzufuegen_48", new System.EventHandler(this.button_Forms_Click), TextResources.GetText(5904, "Zusatzangaben"), "button_zusatzangaben");

        if (LicenceFlags.IsPoliceControlFULL || LicenceFlags.IsPoliceControlIxvoVia || LicenceFlags.IsExpert) // Police Konfi Zentrale Expert
        {
            addMenuButton(this.toolStrip_top, TextResources.GetText(3669, "Geschwind. Detail"), false, "geschwindigkeitsgrafik_48", new System.EventHandler(this.button_speedCheck_Click), TextResources.GetText(3669, "Geschwind. Detail"), "button_geschwinddetails");
            addMenuButton(this.toolStrip_top, TextResources.GetText(6464, "Manipulations-Prüfung"), false, "manipulationspruefung_48", new System.EventHandler(this.button_Maninpualtion_Click), TextResources.GetText(5847, "Fahrzeug- und Fahrerdaten auf Manipulationsmerkmale prüfen"), "button_Manipulation");
        }

         this.toolStrip_top.Items.Add(new ToolStripSeparator());

        if (LicenceFlags.IsPoliceControlIxvoVia || LicenceFlags.IsPoliceControlFULL || LicenceFlags.IsExpert) // Police Konfi Zentrale Expert
            addMenuButton(this.toolStrip_top, TextResources.GetText(6462, "Struktur|ansicht"), false, "strukturansicht_48", new System.EventHandler(this.TreeView), TextResources.GetText(6463, "Strukturansicht der Datei"), "button_treeview");

        addMenuButton(this.toolStrip_top, TextResources.GetText(6465, "Per Email|senden"), false, "email_48", new System.EventHandler(this.bt_email_Click), TextResources.GetText(6466, "Datei per Email senden"), "button_email");
        addMenuButton(this.toolStrip_top, TextResources.GetText(54, "Einstellungen"), false, "einstellungen_mono_48", new System.EventHandler(this.button_Settings_Click), TextResources.GetText(5830, "Alle TachoPlus Einstellungen"), "button_settings");

    }

    /// <summary>
    /// Flips team mode and rebuilds the edit toolbar at once, so the labels and the pink highlight
    /// follow the new state.
    /// </summary>
    private void TeamToggleEventhandler(object sender, System.EventArgs e)
    {
        _teamEvent = !_teamEvent;
        menuSet3();
    }
    
    private void toolStripButton_menu4_Click(System.Object sender, System.EventArgs e)
    {
        menuSet4();
    }

    private void toolStripButton_menu1_Click(System.Object sender, System.EventArgs e)
    {
        menuSet1();
    }

    private void toolStripButton_menu2_Click(System.Object sender, System.EventArgs e)
    {
        menuSet2();
    }

    /// <summary>
    /// A click outside Leaves mode does nothing, so whatever toolbar is showing stays unchanged.
    /// </summary>
    private void toolStripButton_menu3_Click(System.Object sender, System.EventArgs e)
    {
        if (_viewModeCurrent == ViewModes.Leaves)
        {
            menuSet3();
        }
    }

    bool instant_display = false;
    bool _semafore_Border = false;
    double _minuteSize;
    private List<DradeVik.Tplus.controls.ToggleSpot> _toggleSpots;
    ToggleSpot _referenceListToggle;
    ToggleSpot _driverListToggle;
    ToggleSpot _vehicleListToggle;


    int verification_count = 0;
    
    private TachoDiscImportJob _chartDiscImportJob;
    private static Process _processTachoChart = null;
    private PersonalMenuControl pMenu;
    private const double CATCHPIXELS = 10.0D;
    private Personalien _formPersonalien;
    private Form_OTranslation translationForm;
    private System.Windows.Forms.Panel panel_instantDisplay;
    private System.Windows.Forms.PictureBox pictureBox_Standby2;
    private System.Windows.Forms.PictureBox pictureBox_Work2;
    private System.Windows.Forms.PictureBox pictureBox_Drive2;
    private System.Windows.Forms.TextBox textBox_TotalWork;
    private System.Windows.Forms.TextBox textBox_dDrive;
    private System.Windows.Forms.TextBox textBox_dWork;
    private System.Windows.Forms.TextBox textBox_dStandby;
    private System.Windows.Forms.TextBox textBox_dPause;
    private System.Windows.Forms.PictureBox pictureBox_pause;
    private System.Windows.Forms.PictureBox pictureBox_standby;
    private System.Windows.Forms.PictureBox pictureBox_work;
    private System.Windows.Forms.PictureBox pictureBox_drive;
    private System.Windows.Forms.Panel panel_toolbox;
    private System.Windows.Forms.Panel panel_TimeSelection;
    private System.Windows.Forms.ToolStripContainer toolStripContainer1;
    private System.Windows.Forms.ToolStrip toolStrip_top;
    private System.Windows.Forms.ToolStripButton toolStripButton_menu5;
    private System.Windows.Forms.ToolStripButton toolStripButton_menu4;
    private System.Windows.Forms.ToolStripButton toolStripButton_menu3;
    private System.Windows.Forms.ToolStripButton toolStripButton_menu2;
    private System.Windows.Forms.ToolStripButton toolStripButton_menu1;
    private System.Windows.Forms.ToolStrip toolStrip_mainTop;

    private Quickguide.QuickGuide qg1;
    private Quickguide.QuickGuide qg2;




    private bool _loadMustermann = false;
    private bool _dasNotMasterLic = false;
    private bool _dasNotClientLic = false;

    private bool HideInfringements;
    private Button bt_Reset1;
    private Label label_starttime;
    private Button button_Sum;
    private TextBox anzVon;
    private TextBox tx_Sum1;
    private Button button_StartTimeUp;
    private TextBox tx_Duration;
    private Button button_StartTimeDown;
    private TextBox anzBis;
    private Button button_EndTimeDown;
    private Label label_endtime;
    private Button button_EndTimeUp;
    private Panel bt_Sum1;
    private Label label3;
    private TextBox anzDatum;
    private Button bt_DateP;
    private Button bt_DateM;
    private Button bt_DateCalender;

    /// <summary>
    /// readonly fixes only which array the field holds; the ten elements themselves can still be
    /// changed by any caller.
    /// </summary>
    public static readonly InfringementNumber[] DataStandardsInfringementsNumberToShow = new[]
    {
        InfringementNumber._19_1,
        InfringementNumber._19_2,
        InfringementNumber._19_3,
        InfringementNumber._20_1,
        InfringementNumber._20_2,
        InfringementNumber._20_3,
        InfringementNumber._21_1,
        InfringementNumber._21_2,
        InfringementNumber._21_3,
        InfringementNumber._22,
    };
/// <summary>
/// menuSet1, menuSet2 and menuSet4 set this to true; only menuSet3 sets it to false.
/// </summary>
private bool menu1activ;
}
