#region using

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Scripting;

using DradeVik.Printing;
using DradeVik.RegistryUtility;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.Licenses.LicenceUtils;
using DradeVik.Tplus.Roules;
using DradeVik.Tplus.Scan;
using DradeVik.Tplus.Scans;

#endregion

public class FormPersonal : Form
{
	/// <summary>
	/// File ending that SaveToFile compares case-insensitively, together with "tgd", "c1b" and
	/// "v1b", to pick TransFile.SaveFileAnnex1b; it is also the only filter offered when the data
	/// is a company card.
	/// </summary>
	private const String EXT_ANNEX1B = ".DDD";
	private const String EXT_DS = ".DSC";
	private const Boolean ShowNewTeamSymbol = false;
	/// <summary>
	/// File ending routed to TransFile.SaveFile; bt_save_Click also uses it as the dialog's default
	/// extension, so a name typed without an ending gets it.
	/// </summary>
	private const String EXT_SP = ".FTF";
	/// <summary>
	/// Horizontal margin in pixels on each side of a day line; every x-to-minute mapping subtracts
	/// it once on the left and twice from the width, and pn_Rahmen_Resize subtracts five of them
	/// (25 px) from the frame width.
	/// </summary>
	private const Int32 ZF_RAND = 5;
	/// <summary>
	/// Height reserved for one day graphic; Illustrate starts a new print page when less than this
	/// plus 50 px (160 px) of body remains.
	/// </summary>
	private const Int32 ZF_TAGHOEHE = 110;

	/// <summary>
	/// Fills _events with ten activity-change events spread over two days, starting four days
	/// before today, and sorts them; the splash timer interval of 1 ms makes the splash close on
	/// the first tick. The times are local dates plus offsets, e.g. the first event lies at 06:55
	/// four days ago.
	/// </summary>
	private void Simulation()
	{
		timer_splash.Interval = 1;

        DateTime datum;
    	Event _event;
		datum = DateTime.Now.Date.AddDays(-4);

		_events = new EventsCollection();
		_event = new Event();
		_event.DateTime = datum.AddHours(6).AddMinutes(55);
		_event.EventType = EventTypes.DriverActivityChange;
		_event.EventSubType = EventSubtypes.DriverDrive;
		_event.Comment = "Event 1";
		_events.Add(_event);
		_event = new Event();
		_event.DateTime = datum.AddHours(7).AddMinutes(37);
		_event.EventType = EventTypes.DriverActivityChange;
		_event.EventSubType = EventSubtypes.DriverStandby;
		_event.Comment = "Event 3";
		_events.Add(_event);
		_event = new Event();
		_event.DateTime = datum.AddHours(8).AddMinutes(4);
		_event.EventType = EventTypes.DriverActivityChange;
		_event.EventSubType = EventSubtypes.DriverDrive;
		_event.Comment = "Event 4";
		_events.Add(_event);
		_event = new Event();
		_event.DateTime = datum.AddHours(9).AddMinutes(2);
		_event.EventType = EventTypes.DriverActivityChange;
		_event.EventSubType = EventSubtypes.DriverPause;
		_event.Comment = "Event 5";
		_events.Add(_event);
		_event = new Event();
		_event.DateTime = datum.AddHours(9).AddMinutes(12);
		_event.EventType = EventTypes.DriverActivityChange;
		_event.EventSubType = EventSubtypes.DriverDrive;
		_event.Comment = "Event 6";
		_events.Add(_event);
		_event = new Event();
		_event.DateTime = datum.AddHours(18).AddMinutes(15);
		_event.EventType = EventTypes.DriverActivityChange;
		_event.EventSubType = EventSubtypes.DriverWork;
		_event.Comment = "Event 7";
		_events.Add(_event);
		_event = new Event();
		_event.DateTime = datum.AddHours(21).AddMinutes(34);
		_event.EventType = EventTypes.DriverActivityChange;
		_event.EventSubType = EventSubtypes.DriverDrive;
		_event.Comment = "Event 8";
		_events.Add(_event);
		_event = new Event();
		_event.DateTime = datum.AddHours(23).AddMinutes(45);
		_event.EventType = EventTypes.DriverActivityChange;
		_event.EventSubType = EventSubtypes.DriverWork;
		_event.Comment = "Event 9";
		_events.Add(_event);
		// Events from here on fall on the following day, so the 23:45 work event runs over
		// midnight into the 01:05 standby.
		datum = datum.AddDays(1);
		_event = new Event();
		_event.DateTime = datum.AddHours(1).AddMinutes(5);
		_event.EventType = EventTypes.DriverActivityChange;
		_event.EventSubType = EventSubtypes.DriverStandby;
		_event.Comment = "Event 10";
		_events.Add(_event);
		_event = new Event();
		_event.DateTime = datum.AddHours(2).AddMinutes(5);
		_event.EventType = EventTypes.DriverActivityChange;
		_event.EventSubType = EventSubtypes.DriverPause;
		_event.Comment = "Event 11";
		_events.Add(_event);

		// The events were added in time order, but sorting still applies the comparer's tie rules
		// used by every later lookup.
		_events.Sort(new EventComparer());
	}

	#region sub classes

	/// <summary>
	/// Orders events by time, then by event type, then by subtype, with special cases for follow
	/// flags and additional card insertions and withdrawals at the same instant; every sort of
	/// _events in this form uses it.
	/// </summary>
	public class EventComparer : IComparer
	{
		/// <summary>
		/// Accepts only objects whose runtime type is exactly Event; a subclass also throws
		/// ArgumentException, and a null argument throws NullReferenceException from GetType.
		/// </summary>
		public int Compare( Object x, Object y )
		{
			if (typeof(Event) != x.GetType())
				throw new System.ArgumentException( "wrong parameter type", "x" );

			if (typeof(Event) != y.GetType())
				throw new System.ArgumentException( "wrong parameter type", "y" );

			return InnerCompare( (Event)x, (Event)y );
		}

		/// <summary>
		/// Follow-flag checks run before the plain time comparison so they win for events in the
		/// same minute even when the seconds differ.
		/// </summary>
		protected virtual int InnerCompare( Event x, Event y )
		{
            //workaround for simple sorting in filter mode
            //flag must be after resulting event
            if (y.EventSubType == EventSubtypes.FollowFlag)
            {
                // When y is a follow flag at exactly the same time, x is put after it, so the flag
                // comes first.
                if (x.DateTime.CompareTo(y.DateTime) == 0)
                    return 1; //force ascending

                // The same holds when both fall in the same minute of the same day: x at 08:04:10
                // against a flag at 08:04:50 still returns 1, although the times alone would give
                // -1.
                if (x.DateTime.Date == y.DateTime.Date &&
                    x.DateTime.Hour == y.DateTime.Hour &&
                    x.DateTime.Minute == y.DateTime.Minute)
                    return 1; //force ascending
            }
            else if (x.EventSubType == EventSubtypes.FollowFlag)
            {
                // The mirrored case: a flag x in the same minute as y sorts before it, so flags
                // lead their minute from either side of the comparison.
                if (x.DateTime.Date == y.DateTime.Date &&
                   x.DateTime.Hour == y.DateTime.Hour &&
                   x.DateTime.Minute == y.DateTime.Minute)
                    return -1; //force descending
            }

            // Plain chronological order decides everything else; only exact ties go on to the type
            // and subtype rules.
            int ret = x.DateTime.CompareTo(y.DateTime);

            if (ret == 0)
            {
                // Equal times are ordered by the numeric order of the EventTypes values.
                ret = x.EventType.CompareTo(y.EventType);
                if (ret == 0)
                {
					// Same time and same type: the subtype's numeric order decides, which keeps a
					// sort stable for identical pairs.
					ret = x.EventSubType.CompareTo(y.EventSubType);
				}
				else if (x.EventSubType == EventSubtypes.AdditionalCardInsertion || x.EventSubType == EventSubtypes.AdditionalCardInsertion2)
				{
					// Reached only when the types differ: an additional card insertion sorts after
					// a driver card insertion at the same instant and before any other event
					// there, overriding the type order just computed.
					if (y.EventSubType == EventSubtypes.DriverCardInsertion)
						ret = 1;
					else
						ret = -1;
				}
				else if (x.EventSubType == EventSubtypes.AdditionalCardWithdrawal || x.EventSubType == EventSubtypes.AdditionalCardWithdrawal2)
				{
					// The same rule for withdrawals: an additional card withdrawal goes after a
					// driver card withdrawal at the same instant and before anything else.
					if (y.EventSubType == EventSubtypes.DriverCardWithdrawal)
						ret = 1;
					else
						ret = -1;
				}
            }

            return ret;
		}
	}

	/// <summary>
	/// Panel whose painting is done only in its Paint handler and drawn through an off-screen
	/// buffer; pn_zf is one, and all day graphics are drawn into it.
	/// </summary>
	private class GrafikPanel : Panel
	{
		public GrafikPanel()
		{
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
		}
	}

	/// <summary>
	/// Chosen by PrintDocument from the page colour setting; Screen is the value while nothing has
	/// been printed.
	/// </summary>
	private enum IllustrationMode
	{
		Screen = 0,
		PrintGrayScale = 1,
		PrintColor = 2,
	}

	#endregion

	#region instance variables

	/// <summary>
	/// Read-only popup shown by Popup with the value of an infringement spot; it hides when the
	/// mouse leaves and resizes its width to its text.
	/// </summary>
	private TextBox _txtBoxInfo;
	private Panel pn_Rahmen;
	/// <summary>
	/// Drawing surface inside the scrolling pn_Rahmen; its width is set by panelZoomen and its
	/// height grows to 20000 while a view is rebuilt.
	/// </summary>
	private GrafikPanel pn_zf;
	private TextBox tbUebertretung;
	private TextBox tbScheduler;
	private Label lb_InfringementMax;
	/// <summary>
	/// Thin vertical bar placed by set_cursorLine at the time of _cEnde on the matching day row.
	/// </summary>
	private Panel pn_cursorLine;
	private Button bt_work;
	private Button bt_cardReader;
	private Button bt_MainMenu;
	private Button bt_pause;
	private Button bt_deleteEv;
	private Button bt_zoomPlus;
	private Button bt_zoomMinus;
	private Button bt_replace;
	private IContainer components;
	private MonthCalendar monthCalendar;
	private GroupBox groupBox_Date;
	private Button bt_DateP;
	private Button bt_DateCalender;
	private TextBox anzDatum;
	private Button bt_DateM;
	/// <summary>
	/// Scan dialog and scanner are taken from StartupForm in ScanCard, so this form shares them
	/// rather than owning them.
	/// </summary>
	private ScanForm CardReaderForm;
	private SmarCardScanner CardScanner;
	/// <summary>
	/// Both delegates are created once in the constructor so ScanCard can remove and re-add the
	/// same instance; a new delegate each time could not be unsubscribed and would subscribe twice.
	/// </summary>
	private DataScanned _callBackDataScanned;
	private EventHandler _callBackScanFormHidden;
	/// <summary>
	/// When set, the work, standby and drive buttons write Team subtypes; the pause button always
	/// writes DriverPause.
	/// </summary>
	private bool _teamEvent = false;

	/// <summary>
	/// When _viewModeCurrent differs from _viewModePrevious, the next paint rebuilds rules, spots
	/// and illustrator; setting _viewModePrevious to New is how every handler forces that rebuild.
	/// </summary>
	private Illustrator.ViewModes _viewModeCurrent = Illustrator.ViewModes.CorrectionList;
	private Illustrator.ViewModes _viewModePrevious = Illustrator.ViewModes.New;

	/// <summary>
	/// Checked in FormPersonal_Closing; edits set it false and successful saves set it true.
	/// </summary>
	private bool _isDataSaved = true;
	/// <summary>
	/// While true, a rebuild keeps the date the user typed or picked instead of moving the date box
	/// to the last event's day.
	/// </summary>
	private bool _userChanged_anzDatum = false;
	/// <summary>
	/// Set when a .ccf file is opened; Illustrate then extracts _ccPath and draws company data
	/// instead of day lines.
	/// </summary>
	private bool _ccCardFile = false;
	private string _ccPath;
	private GroupBox groupBox_Times;
	private Button bt_anzBisM;
	private Button bt_anzBisP;
	private Button bt_anzVonM;
	private TextBox anzVon;
	private Button bt_anzVonP;
	private Timer timer_splash;
	private TextBox tx_Duration;
	private TextBox anzBis;
	private Label label1;
	private Label label2;
	private ComboBox comboBox_Remarks;
	private Label label3;
	private Timer timer_Anmerkung_changed;
	private Button bt_view1;
	private Button bt_view2;
	private Button bt_view3;
	private Button bt_print;
	private Button bt_open;
	private Button bt_save;
	private ToolTip toolTip;
	private SaveFileDialog saveFileDialog;
	private Button bt_email;
	private Button bt_end;
	private OpenFileDialog openFileDialog;
	private Button bt_Handeingabe;

	/// <summary>
	/// Zoom level for panelZoomen; the zoom buttons keep it between 0 and 4, and level 0 is the
	/// only one at which pn_zf follows the frame width on resize.
	/// </summary>
	private int _zoomStufe = 0;
	/// <summary>
	/// Zero means the first page of a print job or a screen paint; Illustrate raises it at each
	/// page break and resets it when all days are drawn.
	/// </summary>
	private int _pageCounter = 0;

	/// <summary>
	/// -1 means the current day's graphic is still to be drawn; 0 or more is the position in that
	/// day's event list, which EventList advances by reference and sets negative when done.
	/// </summary>
	private int _eventListLine = -1;
	/// <summary>
	/// Position in the current day's correction list, handled like _eventListLine; -1 means
	/// finished or switched off.
	/// </summary>
	private int _eventCorrLine = -1;

	/// <summary>
	/// Day being drawn; Illustrate starts at the date box and steps back one day per day line, so
	/// the newest day is drawn first.
	/// </summary>
	private DateTime _printerDate = DateTime.Now;
	/// <summary>
	/// Captured on the first page of each print job and used for the [date], [time] and [datetime]
	/// placeholders on every page.
	/// </summary>
	private DateTime _documentDate = DateTime.Now;
	/// <summary>
	/// Number of day lines already drawn; the day loop runs until it reaches
	/// Illustrator.NumberOfDays.
	/// </summary>
	private int _printerLines = 0;

	/// <summary>
	/// Selection start and end in local time, DateTime.MinValue meaning no selection; the A copies
	/// hold what the last paint drew.
	/// </summary>
	private DateTime _cAnfang, _cEnde, _cAnfangA = DateTime.MinValue, _cEndeA = DateTime.MinValue;
	/// <summary>
	/// Rule evaluation built in OnPaint_pn_zf during a rebuild; it is null until then, so the mouse
	/// handlers and Instant_display check for null.
	/// </summary>
	private DriverRoules _dRoules;

	/// <summary>
	/// Spots of the scale line under each day, one per drawn day with its date in Time; mouse
	/// handlers use them to map a y position to a day.
	/// </summary>
	private PanelSpots _ScaleSpots;
	private PanelSpots _infSpots;
	private PanelSpots _iSpots = new PanelSpots();

	private EventsCollection _events;
	private ScanData _currentScanData = null;

	private Illustrator _illustrator = null;
	private MenuItem menuItem1;
	protected Button bt_settings;
	protected Button bt_close;
	/// <summary>
	/// True while PrintDocument runs; Illustrate then returns at once for screen paints so they do
	/// not disturb the print state fields.
	/// </summary>
	private bool _printing = false;
	/// <summary>
	/// Guards OnPaint_pn_zf against being entered again while a paint is still running.
	/// </summary>
	private bool _painting = false;
	/// <summary>
	/// True while the mouse drags out the selection end; set by OnMouseDown_pn_zf and cleared on
	/// mouse up.
	/// </summary>
	private bool _cursor_ziehen = false;

	private ArrayList _followFlags = new ArrayList();

	/// <summary>
	/// Y of the day row last hit by the mouse; OnMouseMove_pn_zf compares it to decide how much to
	/// repaint.
	/// </summary>
	private int _actZeile;
	private Button button_explore;
	private Button bt_standby;
	private Button bt_drive;
	private Panel panel_menu;
	/// <summary>
	/// Set while OnMouseMove_pn_zf writes the from and to boxes so anzVon_TextChanged does not
	/// parse those texts back into the selection.
	/// </summary>
	private Boolean _semafore_VonBis = false;

	private Button button_DK;
	private Button button_menuUp;
	private Button button_menuDown;
	private Panel panel_instantDisplay;
	private TextBox textBox_dDrive;
	private TextBox textBox_dWork;
	private TextBox textBox_dStandby;
	private TextBox textBox_dPause;
	private PictureBox pictureBox_pause;
	private PictureBox pictureBox_standby;
	private PictureBox pictureBox_work;
	private PictureBox pictureBox_drive;
	private Button button_toggleTeam;

	/// <summary>
	/// Settings dialog kept between clicks and created again only when missing or being disposed.
	/// </summary>
	private SettingsForm _SETTINGS_FRM = null;

	private IllustrationMode _illustrationMode = IllustrationMode.Screen;

	/// <summary>
	/// Progress dialog shown during PrintDocument; Illustrate reports the page and day count to it
	/// while printing.
	/// </summary>
	private PrinterStatusDialog _statusDialog = null;

	/// <summary>
	/// Message shown when printing is refused because the registration check fails.
	/// </summary>
	private string _textNotRegistred = TextResources.GetText(1400, "Diese Funktion konnte nicht, oder\nnur teilweise ausgeführt werden, da die Registrierung\nnicht durchgeführt wurde!");

	#endregion

	#region constructor

	/// <summary>
	/// Builds the controls, then sets view button colours, texts, tooltips and the card callbacks;
	/// no data is loaded here, so the first paint works on an empty collection.
	/// </summary>
	public FormPersonal()
	{
		InitializeComponent();

		bt_view1.BackColor = Color.DarkOrange;
		bt_view3.BackColor = SystemColors.Control;
		bt_view2.BackColor = SystemColors.Control;

		// The form itself also paints double-buffered, matching GrafikPanel.
		this.SetStyle(ControlStyles.UserPaint, true);
		this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
		this.SetStyle(ControlStyles.DoubleBuffer, true);

		System.Resources.ResourceManager resources = new System.Resources.ResourceManager("tplus_imgs", System.Reflection.Assembly.GetExecutingAssembly());

		// Replaces the designer image of the team button with one from a separate embedded
		// resource set.
		button_toggleTeam.Image = ((System.Drawing.Bitmap)(resources.GetObject("img_toggle_team_old")));

		this.Text = string.Format("{0} [{1}]", MainApp.ApplicationName, TextResources.GetText(872, "Analyse und Korrektur"));

		// In silent mode the form stays hidden; FormPersonal_Activated then runs the batch
		// conversion.
		if (MainApp.SilentMode)
		{
			Visible = false;
		}

		// Forces the first paint to build rules and illustrator; with no selection the cursor line
		// stays hidden.
		_viewModePrevious = Illustrator.ViewModes.New;
		_cAnfang = DateTime.MinValue;
		pn_cursorLine.Visible = false;

		// An empty collection with room for 100 events, so painting and closing work before any
		// data is loaded.
		_events = new EventsCollection(100);

		comboBox_Remarks.Items.Clear();
		comboBox_Remarks.Items.Add(TextResources.GetText(1402, "Schaltung versäumt"));
		comboBox_Remarks.Items.Add(TextResources.GetText(1403, "Schaltung nicht möglich wegen Distanz zum LKW"));
		comboBox_Remarks.Items.Add(TextResources.GetText(147, "Fehlschaltung duch Kollegen"));

		toolTip.SetToolTip(bt_MainMenu, TextResources.GetText(54, "Einstellungen"));
		toolTip.SetToolTip(bt_work, TextResources.GetText(148, "Korrektur zu Arbeit"));
		toolTip.SetToolTip(bt_pause, TextResources.GetText(149, "Korrektur zu Pause"));
		toolTip.SetToolTip(bt_drive, TextResources.GetText(100, "Fahrt"));
		toolTip.SetToolTip(bt_standby, TextResources.GetText(1851, "Stand by"));
		toolTip.SetToolTip(bt_deleteEv, TextResources.GetText(1404, "Korrekturen löschen"));
		toolTip.SetToolTip(bt_zoomPlus, TextResources.GetText(1405, "Vergrössern"));
		toolTip.SetToolTip(bt_zoomMinus, TextResources.GetText(152, "Verkleinern"));
		toolTip.SetToolTip(bt_cardReader, TextResources.GetText(153, "Fahrerkarte einlesen"));
		toolTip.SetToolTip(bt_open, TextResources.GetText(1406, "Datei öffnen"));
		toolTip.SetToolTip(bt_save, TextResources.GetText(156, "Als Datei speichern"));
		toolTip.SetToolTip(bt_email, TextResources.GetText(405, "Als E-Mail versenden"));

		toolTip.SetToolTip(bt_view1, Settings.GetParam("title_view1", TextResources.GetText(2411, "Detailgrafik Fahrer")));
		toolTip.SetToolTip(bt_view2, Settings.GetParam("title_view2", TextResources.GetText(1553, "Wochenübersicht Fahrer")));
		toolTip.SetToolTip(bt_view3, Settings.GetParam("title_view4", TextResources.GetText(611, "Korrekturprotokoll")));
		toolTip.SetToolTip(bt_print, TextResources.GetText(160, "Aktuelle Ansicht drucken"));
		toolTip.SetToolTip(bt_end, TextResources.GetText(406, "Tacho+ beenden"));
		toolTip.SetToolTip(bt_Handeingabe, TextResources.GetText(393, "Handeingabe vom Tachographen-Streifen"));

		toolTip.SetToolTip(button_explore, TextResources.GetText(1708, "Tachodaten-Internas explorieren"));

		toolTip.SetToolTip(button_toggleTeam, TextResources.GetText(2486, "Teameinsatz"));
		toolTip.SetToolTip(bt_replace, TextResources.GetText(2487, "Ersetzen"));

		// Only these two licence kinds get the per-activity sums of the selection; otherwise the
		// sums panel is hidden and the drawing frame moves up into its place.
		if(Licenceing.IsExpert || Licenceing.IsPoliceControl)
		{
			toolTip.SetToolTip(textBox_dDrive, TextResources.GetText(1642, "Lenkzeit") + " " + TextResources.GetText(1995, "im Cursorbereich"));
			toolTip.SetToolTip(textBox_dWork, TextResources.GetText(1710, "Arbeitszeit") + " " + TextResources.GetText(1995, "im Cursorbereich"));
			toolTip.SetToolTip(textBox_dStandby, TextResources.GetText(101, "Bereitschaft") + " " + TextResources.GetText(1995, "im Cursorbereich"));
			toolTip.SetToolTip(textBox_dPause, TextResources.GetText(83, "Pausen") + " " + TextResources.GetText(1995, "im Cursorbereich"));

			toolTip.SetToolTip(pictureBox_drive, TextResources.GetText(1642, "Lenkzeit") + " " + TextResources.GetText(1995, "im Cursorbereich"));
			toolTip.SetToolTip(pictureBox_work, TextResources.GetText(1710, "Arbeitszeit") + " " + TextResources.GetText(1995, "im Cursorbereich"));
			toolTip.SetToolTip(pictureBox_standby, TextResources.GetText(101, "Bereitschaft") + " " + TextResources.GetText(1995, "im Cursorbereich"));
			toolTip.SetToolTip(pictureBox_pause, TextResources.GetText(83, "Pausen") + " " + TextResources.GetText(1995, "im Cursorbereich"));
		}
		else
		{
			panel_instantDisplay.Visible = false;
			pn_Rahmen.Top = panel_instantDisplay.Top;
		}

		bt_work.Visible = true;
		bt_pause.Visible = true;
		bt_deleteEv.Visible = true;

		button_explore.Visible = false;

		groupBox_Date.Text = TextResources.GetText(162, "Anzeigen bis Datum");
		groupBox_Times.Text = TextResources.GetText(77, "Anfang");
		label1.Text = TextResources.GetText(78, "Ende");
		label2.Text = TextResources.GetText(165, "Dauer");
		label3.Text = TextResources.GetText(164, "Anmerkung");

		// The delegates ScanCard subscribes and unsubscribes must be these same instances.
		_callBackDataScanned = new DataScanned(OnDataScanned);
		_callBackScanFormHidden = new EventHandler(CardReaderForm_VisibleChanged);
	}

	/// <summary>
	/// Clears the stored company card file name and disposes the designer components.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		string formSettings = this.Left.ToString() + ";" + this.Top.ToString() + ";" + this.Width.ToString() + ";"
			+ this.Height.ToString();
		// Empties the registry value that ScanFile sets when a .ccf file is opened and that
		// sendEMail checks first, so a later session mails card data instead of that file.
		RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "lfccn", string.Empty, true);
		if( disposing )
		{
			if(components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose( disposing );
	}

	#endregion

	#region Windows Form Designer generated code

	/// <summary>
	/// Designer layout: creates every control, sets sizes and positions, and wires all event
	/// handlers used below; the side buttons sit in panel_menu and are compacted later by
	/// sortButtons.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormPersonal));
		this.pn_Rahmen = new System.Windows.Forms.Panel();
		this.pn_zf = new FormPersonal.GrafikPanel();
		this._txtBoxInfo = new System.Windows.Forms.TextBox();
		this.tbScheduler = new System.Windows.Forms.TextBox();
		this.tbUebertretung = new System.Windows.Forms.TextBox();
		this.lb_InfringementMax = new System.Windows.Forms.Label();
		this.pn_cursorLine = new System.Windows.Forms.Panel();
		this.timer_splash = new System.Windows.Forms.Timer(this.components);
		this.bt_cardReader = new System.Windows.Forms.Button();
		this.bt_MainMenu = new System.Windows.Forms.Button();
		this.bt_pause = new System.Windows.Forms.Button();
		this.bt_deleteEv = new System.Windows.Forms.Button();
		this.bt_work = new System.Windows.Forms.Button();
		this.bt_zoomPlus = new System.Windows.Forms.Button();
		this.bt_zoomMinus = new System.Windows.Forms.Button();
		this.monthCalendar = new System.Windows.Forms.MonthCalendar();
		this.groupBox_Date = new System.Windows.Forms.GroupBox();
		this.bt_DateP = new System.Windows.Forms.Button();
		this.bt_DateCalender = new System.Windows.Forms.Button();
		this.anzDatum = new System.Windows.Forms.TextBox();
		this.bt_DateM = new System.Windows.Forms.Button();
		this.groupBox_Times = new System.Windows.Forms.GroupBox();
		this.label3 = new System.Windows.Forms.Label();
		this.comboBox_Remarks = new System.Windows.Forms.ComboBox();
		this.label2 = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.bt_anzBisM = new System.Windows.Forms.Button();
		this.bt_anzBisP = new System.Windows.Forms.Button();
		this.bt_anzVonM = new System.Windows.Forms.Button();
		this.anzVon = new System.Windows.Forms.TextBox();
		this.bt_anzVonP = new System.Windows.Forms.Button();
		this.tx_Duration = new System.Windows.Forms.TextBox();
		this.anzBis = new System.Windows.Forms.TextBox();
		this.timer_Anmerkung_changed = new System.Windows.Forms.Timer(this.components);
		this.bt_view1 = new System.Windows.Forms.Button();
		this.bt_view2 = new System.Windows.Forms.Button();
		this.bt_view3 = new System.Windows.Forms.Button();
		this.bt_print = new System.Windows.Forms.Button();
		this.bt_open = new System.Windows.Forms.Button();
		this.bt_save = new System.Windows.Forms.Button();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this.button_DK = new System.Windows.Forms.Button();
		this.button_toggleTeam = new System.Windows.Forms.Button();
		this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
		this.bt_email = new System.Windows.Forms.Button();
		this.bt_end = new System.Windows.Forms.Button();
		this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
		this.bt_Handeingabe = new System.Windows.Forms.Button();
		this.menuItem1 = new System.Windows.Forms.MenuItem();
		this.bt_settings = new System.Windows.Forms.Button();
		this.bt_close = new System.Windows.Forms.Button();
		this.button_explore = new System.Windows.Forms.Button();
		this.bt_standby = new System.Windows.Forms.Button();
		this.bt_drive = new System.Windows.Forms.Button();
		this.panel_menu = new System.Windows.Forms.Panel();
		this.bt_replace = new System.Windows.Forms.Button();
		this.button_menuUp = new System.Windows.Forms.Button();
		this.button_menuDown = new System.Windows.Forms.Button();
		this.panel_instantDisplay = new System.Windows.Forms.Panel();
		this.textBox_dDrive = new System.Windows.Forms.TextBox();
		this.textBox_dWork = new System.Windows.Forms.TextBox();
		this.textBox_dStandby = new System.Windows.Forms.TextBox();
		this.textBox_dPause = new System.Windows.Forms.TextBox();
		this.pictureBox_pause = new System.Windows.Forms.PictureBox();
		this.pictureBox_standby = new System.Windows.Forms.PictureBox();
		this.pictureBox_work = new System.Windows.Forms.PictureBox();
		this.pictureBox_drive = new System.Windows.Forms.PictureBox();
		this.pn_Rahmen.SuspendLayout();
		this.pn_zf.SuspendLayout();
		this.groupBox_Date.SuspendLayout();
		this.groupBox_Times.SuspendLayout();
		this.panel_menu.SuspendLayout();
		this.panel_instantDisplay.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox_pause)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox_standby)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox_work)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox_drive)).BeginInit();
		this.SuspendLayout();
		// 
		// pn_Rahmen
		// 
		this.pn_Rahmen.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			| System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.pn_Rahmen.AutoScroll = true;
		this.pn_Rahmen.BackColor = System.Drawing.Color.White;
		this.pn_Rahmen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.pn_Rahmen.Controls.Add(this.pn_zf);
		this.pn_Rahmen.Location = new System.Drawing.Point(0, 80);
		this.pn_Rahmen.Name = "pn_Rahmen";
		this.pn_Rahmen.Size = new System.Drawing.Size(720, 630);
		this.pn_Rahmen.TabIndex = 1;
		this.pn_Rahmen.Resize += new System.EventHandler(this.pn_Rahmen_Resize);
		// 
		// pn_zf
		// 
		this.pn_zf.BackColor = System.Drawing.Color.White;
		this.pn_zf.Controls.Add(this._txtBoxInfo);
		this.pn_zf.Controls.Add(this.tbScheduler);
		this.pn_zf.Controls.Add(this.tbUebertretung);
		this.pn_zf.Controls.Add(this.lb_InfringementMax);
		this.pn_zf.Controls.Add(this.pn_cursorLine);
		this.pn_zf.Location = new System.Drawing.Point(0, 0);
		this.pn_zf.Name = "pn_zf";
		this.pn_zf.Size = new System.Drawing.Size(700, 900);
		this.pn_zf.TabIndex = 0;
		this.pn_zf.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint_pn_zf);
		this.pn_zf.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove_pn_zf);
		this.pn_zf.Validated += new System.EventHandler(this.pn_zf_Validated);
		this.pn_zf.Click += new System.EventHandler(this.OnClick_pn_zf);
		this.pn_zf.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown_pn_zf);
		this.pn_zf.Resize += new System.EventHandler(this.OnResize_pn_zf);
		this.pn_zf.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp_pn_zf);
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
		// tbScheduler
		// 
		this.tbScheduler.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
		this.tbScheduler.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.tbScheduler.Location = new System.Drawing.Point(367, 64);
		this.tbScheduler.Multiline = true;
		this.tbScheduler.Name = "tbScheduler";
		this.tbScheduler.ReadOnly = true;
		this.tbScheduler.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
		this.tbScheduler.Size = new System.Drawing.Size(294, 64);
		this.tbScheduler.TabIndex = 3;
		this.tbScheduler.Text = TextResources.GetText(2215, "Scheduler");
		this.tbScheduler.Visible = false;
		this.tbScheduler.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tbUebertretung_MouseDown);
		// 
		// tbUebertretung
		// 
		this.tbUebertretung.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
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
		this.lb_InfringementMax.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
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
		// timer_splash
		// 
		this.timer_splash.Interval = 1000;
		this.timer_splash.Tick += new System.EventHandler(this.timer_splash_Tick);
		// 
		// bt_cardReader
		// 
		this.bt_cardReader.Image = ((System.Drawing.Image)(resources.GetObject("bt_cardReader.Image")));
		this.bt_cardReader.Location = new System.Drawing.Point(-1, 287);
		this.bt_cardReader.Name = "bt_cardReader";
		this.bt_cardReader.Size = new System.Drawing.Size(32, 32);
		this.bt_cardReader.TabIndex = 6;
		this.bt_cardReader.Click += new System.EventHandler(this.bt_cardReader_Click);
		// 
		// bt_MainMenu
		// 
		this.bt_MainMenu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.bt_MainMenu.Image = ((System.Drawing.Image)(resources.GetObject("bt_MainMenu.Image")));
		this.bt_MainMenu.Location = new System.Drawing.Point(728, 0);
		this.bt_MainMenu.Name = "bt_MainMenu";
		this.bt_MainMenu.Size = new System.Drawing.Size(32, 32);
		this.bt_MainMenu.TabIndex = 0;
		this.bt_MainMenu.Click += new System.EventHandler(this.bt_MainMenu_Click);
		// 
		// bt_pause
		// 
		this.bt_pause.Image = ((System.Drawing.Image)(resources.GetObject("bt_pause.Image")));
		this.bt_pause.Location = new System.Drawing.Point(-1, 95);
		this.bt_pause.Name = "bt_pause";
		this.bt_pause.Size = new System.Drawing.Size(32, 32);
		this.bt_pause.TabIndex = 2;
		this.bt_pause.Click += new System.EventHandler(this.bt_pause_Click);
		// 
		// bt_deleteEv
		// 
		this.bt_deleteEv.Image = ((System.Drawing.Image)(resources.GetObject("bt_deleteEv.Image")));
		this.bt_deleteEv.Location = new System.Drawing.Point(-1, 159);
		this.bt_deleteEv.Name = "bt_deleteEv";
		this.bt_deleteEv.Size = new System.Drawing.Size(32, 32);
		this.bt_deleteEv.TabIndex = 3;
		this.bt_deleteEv.Click += new System.EventHandler(this.bt_deleteEv_Click);
		// 
		// bt_work
		// 
		this.bt_work.Image = ((System.Drawing.Image)(resources.GetObject("bt_work.Image")));
		this.bt_work.Location = new System.Drawing.Point(-1, 63);
		this.bt_work.Name = "bt_work";
		this.bt_work.Size = new System.Drawing.Size(32, 32);
		this.bt_work.TabIndex = 1;
		this.bt_work.Click += new System.EventHandler(this.bt_work_Click);
		// 
		// bt_zoomPlus
		// 
		this.bt_zoomPlus.Image = ((System.Drawing.Image)(resources.GetObject("bt_zoomPlus.Image")));
		this.bt_zoomPlus.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.bt_zoomPlus.Location = new System.Drawing.Point(-1, 223);
		this.bt_zoomPlus.Name = "bt_zoomPlus";
		this.bt_zoomPlus.Size = new System.Drawing.Size(32, 32);
		this.bt_zoomPlus.TabIndex = 4;
		this.bt_zoomPlus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.bt_zoomPlus.Click += new System.EventHandler(this.bt_zoomPlus_Click);
		// 
		// bt_zoomMinus
		// 
		this.bt_zoomMinus.Image = ((System.Drawing.Image)(resources.GetObject("bt_zoomMinus.Image")));
		this.bt_zoomMinus.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.bt_zoomMinus.Location = new System.Drawing.Point(-1, 255);
		this.bt_zoomMinus.Name = "bt_zoomMinus";
		this.bt_zoomMinus.Size = new System.Drawing.Size(32, 32);
		this.bt_zoomMinus.TabIndex = 5;
		this.bt_zoomMinus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.bt_zoomMinus.Click += new System.EventHandler(this.bt_zoomMinus_Click);
		// 
		// monthCalendar
		// 
		this.monthCalendar.BackColor = System.Drawing.SystemColors.Info;
		this.monthCalendar.Cursor = System.Windows.Forms.Cursors.Hand;
		this.monthCalendar.Location = new System.Drawing.Point(16, 48);
		this.monthCalendar.MaxDate = new System.DateTime(2050, 12, 31, 0, 0, 0, 0);
		this.monthCalendar.MinDate = new System.DateTime(1990, 1, 1, 0, 0, 0, 0);
		this.monthCalendar.Name = "monthCalendar";
		this.monthCalendar.ShowWeekNumbers = true;
		this.monthCalendar.TabIndex = 44;
		this.monthCalendar.Visible = false;
		this.monthCalendar.DateSelected += new System.Windows.Forms.DateRangeEventHandler(this.monthCalendar_DateSelected);
		// 
		// groupBox_Date
		// 
		this.groupBox_Date.BackColor = System.Drawing.SystemColors.Control;
		this.groupBox_Date.Controls.Add(this.bt_DateP);
		this.groupBox_Date.Controls.Add(this.bt_DateCalender);
		this.groupBox_Date.Controls.Add(this.anzDatum);
		this.groupBox_Date.Controls.Add(this.bt_DateM);
		this.groupBox_Date.Location = new System.Drawing.Point(2, 8);
		this.groupBox_Date.Name = "groupBox_Date";
		this.groupBox_Date.Size = new System.Drawing.Size(176, 40);
		this.groupBox_Date.TabIndex = 45;
		this.groupBox_Date.TabStop = false;
		this.groupBox_Date.Text = TextResources.GetText(162, "Anzeigen bis Datum");
		// 
		// bt_DateP
		// 
		this.bt_DateP.Image = ((System.Drawing.Image)(resources.GetObject("bt_DateP.Image")));
		this.bt_DateP.Location = new System.Drawing.Point(152, 18);
		this.bt_DateP.Name = "bt_DateP";
		this.bt_DateP.Size = new System.Drawing.Size(20, 20);
		this.bt_DateP.TabIndex = 3;
		this.bt_DateP.Click += new System.EventHandler(this.bt_DateP_Click);
		// 
		// bt_DateCalender
		// 
		this.bt_DateCalender.Location = new System.Drawing.Point(128, 18);
		this.bt_DateCalender.Name = "bt_DateCalender";
		this.bt_DateCalender.Size = new System.Drawing.Size(20, 20);
		this.bt_DateCalender.TabIndex = 2;
		this.bt_DateCalender.Text = TextResources.GetText(163, "K");
		this.bt_DateCalender.Click += new System.EventHandler(this.bt_DateCalender_Click);
		// 
		// anzDatum
		// 
		this.anzDatum.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.anzDatum.Location = new System.Drawing.Point(2, 16);
		this.anzDatum.Name = "anzDatum";
		this.anzDatum.Size = new System.Drawing.Size(96, 20);
		this.anzDatum.TabIndex = 0;
		this.anzDatum.Tag = "";
		this.anzDatum.TextChanged += new System.EventHandler(this.anzDatum_TextChanged);
		this.anzDatum.MouseDown += new System.Windows.Forms.MouseEventHandler(this.anzDatum_MouseDown);
		this.anzDatum.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anzDatum_KeyPress);
		// 
		// bt_DateM
		// 
		this.bt_DateM.Image = ((System.Drawing.Image)(resources.GetObject("bt_DateM.Image")));
		this.bt_DateM.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.bt_DateM.Location = new System.Drawing.Point(104, 18);
		this.bt_DateM.Name = "bt_DateM";
		this.bt_DateM.Size = new System.Drawing.Size(20, 20);
		this.bt_DateM.TabIndex = 1;
		this.bt_DateM.Click += new System.EventHandler(this.bt_DateM_Click);
		// 
		// groupBox_Times
		// 
		this.groupBox_Times.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.groupBox_Times.Controls.Add(this.label3);
		this.groupBox_Times.Controls.Add(this.comboBox_Remarks);
		this.groupBox_Times.Controls.Add(this.label2);
		this.groupBox_Times.Controls.Add(this.label1);
		this.groupBox_Times.Controls.Add(this.bt_anzBisM);
		this.groupBox_Times.Controls.Add(this.bt_anzBisP);
		this.groupBox_Times.Controls.Add(this.bt_anzVonM);
		this.groupBox_Times.Controls.Add(this.anzVon);
		this.groupBox_Times.Controls.Add(this.bt_anzVonP);
		this.groupBox_Times.Controls.Add(this.tx_Duration);
		this.groupBox_Times.Controls.Add(this.anzBis);
		this.groupBox_Times.Location = new System.Drawing.Point(184, 8);
		this.groupBox_Times.Name = "groupBox_Times";
		this.groupBox_Times.Size = new System.Drawing.Size(532, 40);
		this.groupBox_Times.TabIndex = 46;
		this.groupBox_Times.TabStop = false;
		this.groupBox_Times.Text = TextResources.GetText(77, "Anfang");
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(256, 0);
		this.label3.Name = "label3";
		this.label3.Size = new System.Drawing.Size(64, 16);
		this.label3.TabIndex = 39;
		this.label3.Text = TextResources.GetText(164, "Anmerkung");
		// 
		// comboBox_Remarks
		// 
		this.comboBox_Remarks.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
			| System.Windows.Forms.AnchorStyles.Right)));
		this.comboBox_Remarks.Location = new System.Drawing.Point(256, 16);
		this.comboBox_Remarks.Name = "comboBox_Remarks";
		this.comboBox_Remarks.Size = new System.Drawing.Size(268, 21);
		this.comboBox_Remarks.TabIndex = 7;
		this.comboBox_Remarks.Leave += new System.EventHandler(this.comboBox_Remarks_Leave);
		this.comboBox_Remarks.TextChanged += new System.EventHandler(this.comboBox_Remarks_TextChanged);
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(200, 0);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(56, 16);
		this.label2.TabIndex = 37;
		this.label2.Text = TextResources.GetText(165, "Dauer");
		// 
		// label1
		// 
		this.label1.Location = new System.Drawing.Point(114, 0);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(38, 16);
		this.label1.TabIndex = 36;
		this.label1.Text = TextResources.GetText(78, "Ende");
		// 
		// bt_anzBisM
		// 
		this.bt_anzBisM.Image = ((System.Drawing.Image)(resources.GetObject("bt_anzBisM.Image")));
		this.bt_anzBisM.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.bt_anzBisM.Location = new System.Drawing.Point(112, 16);
		this.bt_anzBisM.Name = "bt_anzBisM";
		this.bt_anzBisM.Size = new System.Drawing.Size(20, 20);
		this.bt_anzBisM.TabIndex = 3;
		this.bt_anzBisM.Click += new System.EventHandler(this.bt_anzBisM_Click);
		// 
		// bt_anzBisP
		// 
		this.bt_anzBisP.Image = ((System.Drawing.Image)(resources.GetObject("bt_anzBisP.Image")));
		this.bt_anzBisP.Location = new System.Drawing.Point(176, 16);
		this.bt_anzBisP.Name = "bt_anzBisP";
		this.bt_anzBisP.Size = new System.Drawing.Size(20, 20);
		this.bt_anzBisP.TabIndex = 5;
		this.bt_anzBisP.Click += new System.EventHandler(this.bt_anzBisP_Click);
		// 
		// bt_anzVonM
		// 
		this.bt_anzVonM.Image = ((System.Drawing.Image)(resources.GetObject("bt_anzVonM.Image")));
		this.bt_anzVonM.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.bt_anzVonM.Location = new System.Drawing.Point(8, 16);
		this.bt_anzVonM.Name = "bt_anzVonM";
		this.bt_anzVonM.Size = new System.Drawing.Size(20, 20);
		this.bt_anzVonM.TabIndex = 0;
		this.bt_anzVonM.Click += new System.EventHandler(this.bt_anzVonM_Click);
		// 
		// anzVon
		// 
		this.anzVon.Location = new System.Drawing.Point(32, 16);
		this.anzVon.Name = "anzVon";
		this.anzVon.Size = new System.Drawing.Size(40, 20);
		this.anzVon.TabIndex = 1;
		this.anzVon.TextChanged += new System.EventHandler(this.anzVon_TextChanged);
		// 
		// bt_anzVonP
		// 
		this.bt_anzVonP.Image = ((System.Drawing.Image)(resources.GetObject("bt_anzVonP.Image")));
		this.bt_anzVonP.Location = new System.Drawing.Point(72, 16);
		this.bt_anzVonP.Name = "bt_anzVonP";
		this.bt_anzVonP.Size = new System.Drawing.Size(20, 20);
		this.bt_anzVonP.TabIndex = 2;
		this.bt_anzVonP.Click += new System.EventHandler(this.bt_anzVonP_Click);
		// 
		// tx_Duration
		// 
		this.tx_Duration.Location = new System.Drawing.Point(208, 16);
		this.tx_Duration.Name = "tx_Duration";
		this.tx_Duration.Size = new System.Drawing.Size(40, 20);
		this.tx_Duration.TabIndex = 6;
		// 
		// anzBis
		// 
		this.anzBis.Location = new System.Drawing.Point(136, 16);
		this.anzBis.Name = "anzBis";
		this.anzBis.Size = new System.Drawing.Size(40, 20);
		this.anzBis.TabIndex = 4;
		this.anzBis.TextChanged += new System.EventHandler(this.anzVon_TextChanged);
		this.anzBis.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.anzBis_KeyPress);
		// 
		// timer_Anmerkung_changed
		// 
		this.timer_Anmerkung_changed.Interval = 500;
		this.timer_Anmerkung_changed.Tick += new System.EventHandler(this.timer_Anmerkung_changed_Tick);
		// 
		// bt_view1
		// 
		this.bt_view1.BackColor = System.Drawing.Color.DarkOrange;
		this.bt_view1.Image = ((System.Drawing.Image)(resources.GetObject("bt_view1.Image")));
		this.bt_view1.Location = new System.Drawing.Point(-1, 479);
		this.bt_view1.Name = "bt_view1";
		this.bt_view1.Size = new System.Drawing.Size(32, 32);
		this.bt_view1.TabIndex = 11;
		this.bt_view1.UseVisualStyleBackColor = false;
		this.bt_view1.Click += new System.EventHandler(this.bt_view1_Click);
		// 
		// bt_view2
		// 
		this.bt_view2.Image = ((System.Drawing.Image)(resources.GetObject("bt_view2.Image")));
		this.bt_view2.Location = new System.Drawing.Point(-1, 511);
		this.bt_view2.Name = "bt_view2";
		this.bt_view2.Size = new System.Drawing.Size(32, 32);
		this.bt_view2.TabIndex = 12;
		this.bt_view2.Click += new System.EventHandler(this.bt_view2_Click);
		// 
		// bt_view3
		// 
		this.bt_view3.Image = ((System.Drawing.Image)(resources.GetObject("bt_view3.Image")));
		this.bt_view3.Location = new System.Drawing.Point(-1, 543);
		this.bt_view3.Name = "bt_view3";
		this.bt_view3.Size = new System.Drawing.Size(32, 32);
		this.bt_view3.TabIndex = 13;
		this.bt_view3.Click += new System.EventHandler(this.bt_view3_Click);
		// 
		// bt_print
		// 
		this.bt_print.Image = ((System.Drawing.Image)(resources.GetObject("bt_print.Image")));
		this.bt_print.Location = new System.Drawing.Point(-1, 575);
		this.bt_print.Name = "bt_print";
		this.bt_print.Size = new System.Drawing.Size(32, 32);
		this.bt_print.TabIndex = 14;
		this.bt_print.Click += new System.EventHandler(this.bt_print_Click);
		// 
		// bt_open
		// 
		this.bt_open.Image = ((System.Drawing.Image)(resources.GetObject("bt_open.Image")));
		this.bt_open.Location = new System.Drawing.Point(-1, 351);
		this.bt_open.Name = "bt_open";
		this.bt_open.Size = new System.Drawing.Size(32, 32);
		this.bt_open.TabIndex = 8;
		this.bt_open.Click += new System.EventHandler(this.bt_open_Click);
		// 
		// bt_save
		// 
		this.bt_save.Image = ((System.Drawing.Image)(resources.GetObject("bt_save.Image")));
		this.bt_save.Location = new System.Drawing.Point(-1, 383);
		this.bt_save.Name = "bt_save";
		this.bt_save.Size = new System.Drawing.Size(32, 32);
		this.bt_save.TabIndex = 9;
		this.bt_save.Click += new System.EventHandler(this.bt_save_Click);
		// 
		// button_DK
		// 
		this.button_DK.Image = ((System.Drawing.Image)(resources.GetObject("button_DK.Image")));
		this.button_DK.Location = new System.Drawing.Point(-1, 415);
		this.button_DK.Name = "button_DK";
		this.button_DK.Size = new System.Drawing.Size(32, 32);
		this.button_DK.TabIndex = 47;
		this.toolTip.SetToolTip(this.button_DK, "Downloadkey auslesen");
		this.button_DK.Click += new System.EventHandler(this.button_DK_Click);
		// 
		// button_toggleTeam
		// 
		this.button_toggleTeam.Image = ((System.Drawing.Image)(resources.GetObject("button_toggleTeam.Image")));
		this.button_toggleTeam.Location = new System.Drawing.Point(-1, 127);
		this.button_toggleTeam.Name = "button_toggleTeam";
		this.button_toggleTeam.Size = new System.Drawing.Size(32, 32);
		this.button_toggleTeam.TabIndex = 51;
		this.toolTip.SetToolTip(this.button_toggleTeam, "Teamarbeit");
		this.button_toggleTeam.Click += new System.EventHandler(this.button_toggleTeam_Click);
		// 
		// saveFileDialog
		// 
		this.saveFileDialog.AddExtension = false;
		// 
		// bt_email
		// 
		this.bt_email.Image = ((System.Drawing.Image)(resources.GetObject("bt_email.Image")));
		this.bt_email.Location = new System.Drawing.Point(-1, 447);
		this.bt_email.Name = "bt_email";
		this.bt_email.Size = new System.Drawing.Size(32, 32);
		this.bt_email.TabIndex = 10;
		this.bt_email.Click += new System.EventHandler(this.bt_email_Click);
		// 
		// bt_end
		// 
		this.bt_end.Image = ((System.Drawing.Image)(resources.GetObject("bt_end.Image")));
		this.bt_end.Location = new System.Drawing.Point(-1, 607);
		this.bt_end.Name = "bt_end";
		this.bt_end.Size = new System.Drawing.Size(32, 32);
		this.bt_end.TabIndex = 15;
		this.bt_end.Click += new System.EventHandler(this.bt_end_Click);
		// 
		// bt_Handeingabe
		// 
		this.bt_Handeingabe.Image = ((System.Drawing.Image)(resources.GetObject("bt_Handeingabe.Image")));
		this.bt_Handeingabe.Location = new System.Drawing.Point(-1, 319);
		this.bt_Handeingabe.Name = "bt_Handeingabe";
		this.bt_Handeingabe.Size = new System.Drawing.Size(32, 32);
		this.bt_Handeingabe.TabIndex = 7;
		this.bt_Handeingabe.Click += new System.EventHandler(this.bt_Handeingabe_Click);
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
		// button_explore
		// 
		this.button_explore.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.button_explore.Image = ((System.Drawing.Image)(resources.GetObject("button_explore.Image")));
		this.button_explore.Location = new System.Drawing.Point(728, 112);
		this.button_explore.Name = "button_explore";
		this.button_explore.Size = new System.Drawing.Size(32, 32);
		this.button_explore.TabIndex = 48;
		this.button_explore.Click += new System.EventHandler(this.button_explore_Click);
		// 
		// bt_standby
		// 
		this.bt_standby.Image = ((System.Drawing.Image)(resources.GetObject("bt_standby.Image")));
		this.bt_standby.Location = new System.Drawing.Point(0, 31);
		this.bt_standby.Name = "bt_standby";
		this.bt_standby.Size = new System.Drawing.Size(32, 32);
		this.bt_standby.TabIndex = 49;
		this.bt_standby.Click += new System.EventHandler(this.bt_standby_Click);
		// 
		// bt_drive
		// 
		this.bt_drive.Image = ((System.Drawing.Image)(resources.GetObject("bt_drive.Image")));
		this.bt_drive.Location = new System.Drawing.Point(-1, -1);
		this.bt_drive.Name = "bt_drive";
		this.bt_drive.Size = new System.Drawing.Size(32, 32);
		this.bt_drive.TabIndex = 50;
		this.bt_drive.Click += new System.EventHandler(this.bt_drive_Click);
		// 
		// panel_menu
		// 
		this.panel_menu.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.panel_menu.Controls.Add(this.button_toggleTeam);
		this.panel_menu.Controls.Add(this.bt_Handeingabe);
		this.panel_menu.Controls.Add(this.bt_view2);
		this.panel_menu.Controls.Add(this.button_DK);
		this.panel_menu.Controls.Add(this.bt_standby);
		this.panel_menu.Controls.Add(this.bt_drive);
		this.panel_menu.Controls.Add(this.bt_save);
		this.panel_menu.Controls.Add(this.bt_cardReader);
		this.panel_menu.Controls.Add(this.bt_view1);
		this.panel_menu.Controls.Add(this.bt_pause);
		this.panel_menu.Controls.Add(this.bt_view3);
		this.panel_menu.Controls.Add(this.bt_print);
		this.panel_menu.Controls.Add(this.bt_deleteEv);
		this.panel_menu.Controls.Add(this.bt_replace);
		this.panel_menu.Controls.Add(this.bt_work);
		this.panel_menu.Controls.Add(this.bt_zoomPlus);
		this.panel_menu.Controls.Add(this.bt_open);
		this.panel_menu.Controls.Add(this.bt_email);
		this.panel_menu.Controls.Add(this.bt_zoomMinus);
		this.panel_menu.Controls.Add(this.bt_end);
		this.panel_menu.Location = new System.Drawing.Point(728, 48);
		this.panel_menu.Name = "panel_menu";
		this.panel_menu.Size = new System.Drawing.Size(32, 642);
		this.panel_menu.TabIndex = 51;
		// 
		// bt_replace
		// 
		this.bt_replace.Image = ((System.Drawing.Image)(resources.GetObject("bt_replace.Image")));
		this.bt_replace.Location = new System.Drawing.Point(-1, 191);
		this.bt_replace.Name = "bt_replace";
		this.bt_replace.Size = new System.Drawing.Size(32, 32);
		this.bt_replace.TabIndex = 1;
		this.bt_replace.Click += new System.EventHandler(this.bt_replace_Click);
		// 
		// button_menuUp
		// 
		this.button_menuUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.button_menuUp.Image = ((System.Drawing.Image)(resources.GetObject("button_menuUp.Image")));
		this.button_menuUp.Location = new System.Drawing.Point(728, 690);
		this.button_menuUp.Name = "button_menuUp";
		this.button_menuUp.Size = new System.Drawing.Size(32, 16);
		this.button_menuUp.TabIndex = 52;
		this.button_menuUp.Click += new System.EventHandler(this.button_menuUp_Click);
		// 
		// button_menuDown
		// 
		this.button_menuDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.button_menuDown.Image = ((System.Drawing.Image)(resources.GetObject("button_menuDown.Image")));
		this.button_menuDown.Location = new System.Drawing.Point(728, 32);
		this.button_menuDown.Name = "button_menuDown";
		this.button_menuDown.Size = new System.Drawing.Size(32, 16);
		this.button_menuDown.TabIndex = 53;
		this.button_menuDown.Click += new System.EventHandler(this.button_menuDown_Click);
		// 
		// panel_instantDisplay
		// 
		this.panel_instantDisplay.Controls.Add(this.textBox_dDrive);
		this.panel_instantDisplay.Controls.Add(this.textBox_dWork);
		this.panel_instantDisplay.Controls.Add(this.textBox_dStandby);
		this.panel_instantDisplay.Controls.Add(this.textBox_dPause);
		this.panel_instantDisplay.Controls.Add(this.pictureBox_pause);
		this.panel_instantDisplay.Controls.Add(this.pictureBox_standby);
		this.panel_instantDisplay.Controls.Add(this.pictureBox_work);
		this.panel_instantDisplay.Controls.Add(this.pictureBox_drive);
		this.panel_instantDisplay.Location = new System.Drawing.Point(184, 48);
		this.panel_instantDisplay.Name = "panel_instantDisplay";
		this.panel_instantDisplay.Size = new System.Drawing.Size(216, 24);
		this.panel_instantDisplay.TabIndex = 54;
		// 
		// textBox_dDrive
		// 
		this.textBox_dDrive.BackColor = System.Drawing.Color.Gainsboro;
		this.textBox_dDrive.Location = new System.Drawing.Point(16, 2);
		this.textBox_dDrive.Name = "textBox_dDrive";
		this.textBox_dDrive.ReadOnly = true;
		this.textBox_dDrive.Size = new System.Drawing.Size(36, 20);
		this.textBox_dDrive.TabIndex = 44;
		// 
		// textBox_dWork
		// 
		this.textBox_dWork.BackColor = System.Drawing.Color.Gainsboro;
		this.textBox_dWork.Location = new System.Drawing.Point(72, 2);
		this.textBox_dWork.Name = "textBox_dWork";
		this.textBox_dWork.ReadOnly = true;
		this.textBox_dWork.Size = new System.Drawing.Size(36, 20);
		this.textBox_dWork.TabIndex = 43;
		// 
		// textBox_dStandby
		// 
		this.textBox_dStandby.BackColor = System.Drawing.Color.Gainsboro;
		this.textBox_dStandby.Location = new System.Drawing.Point(128, 2);
		this.textBox_dStandby.Name = "textBox_dStandby";
		this.textBox_dStandby.ReadOnly = true;
		this.textBox_dStandby.Size = new System.Drawing.Size(36, 20);
		this.textBox_dStandby.TabIndex = 42;
		// 
		// textBox_dPause
		// 
		this.textBox_dPause.BackColor = System.Drawing.Color.Gainsboro;
		this.textBox_dPause.Location = new System.Drawing.Point(184, 2);
		this.textBox_dPause.Name = "textBox_dPause";
		this.textBox_dPause.ReadOnly = true;
		this.textBox_dPause.Size = new System.Drawing.Size(36, 20);
		this.textBox_dPause.TabIndex = 41;
		// 
		// pictureBox_pause
		// 
		this.pictureBox_pause.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_pause.Image")));
		this.pictureBox_pause.Location = new System.Drawing.Point(168, 4);
		this.pictureBox_pause.Name = "pictureBox_pause";
		this.pictureBox_pause.Size = new System.Drawing.Size(16, 16);
		this.pictureBox_pause.TabIndex = 3;
		this.pictureBox_pause.TabStop = false;
		// 
		// pictureBox_standby
		// 
		this.pictureBox_standby.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_standby.Image")));
		this.pictureBox_standby.Location = new System.Drawing.Point(112, 4);
		this.pictureBox_standby.Name = "pictureBox_standby";
		this.pictureBox_standby.Size = new System.Drawing.Size(16, 16);
		this.pictureBox_standby.TabIndex = 2;
		this.pictureBox_standby.TabStop = false;
		// 
		// pictureBox_work
		// 
		this.pictureBox_work.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_work.Image")));
		this.pictureBox_work.Location = new System.Drawing.Point(56, 4);
		this.pictureBox_work.Name = "pictureBox_work";
		this.pictureBox_work.Size = new System.Drawing.Size(16, 16);
		this.pictureBox_work.TabIndex = 1;
		this.pictureBox_work.TabStop = false;
		// 
		// pictureBox_drive
		// 
		this.pictureBox_drive.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox_drive.Image")));
		this.pictureBox_drive.Location = new System.Drawing.Point(0, 4);
		this.pictureBox_drive.Name = "pictureBox_drive";
		this.pictureBox_drive.Size = new System.Drawing.Size(16, 16);
		this.pictureBox_drive.TabIndex = 0;
		this.pictureBox_drive.TabStop = false;
		// 
		// FormPersonal
		// 
		this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
		this.ClientSize = new System.Drawing.Size(768, 708);
		this.Controls.Add(this.panel_instantDisplay);
		this.Controls.Add(this.button_menuDown);
		this.Controls.Add(this.button_menuUp);
		this.Controls.Add(this.groupBox_Date);
		this.Controls.Add(this.monthCalendar);
		this.Controls.Add(this.bt_MainMenu);
		this.Controls.Add(this.pn_Rahmen);
		this.Controls.Add(this.groupBox_Times);
		this.Controls.Add(this.panel_menu);
		this.Controls.Add(this.button_explore);
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.MinimumSize = new System.Drawing.Size(500, 200);
		this.Name = "FormPersonal";
		this.Text = "FormPersonal";
		this.TransparencyKey = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
		this.Load += new System.EventHandler(this.FormPersonal_Load);
		this.Activated += new System.EventHandler(this.FormPersonal_Activated);
		this.VisibleChanged += new System.EventHandler(this.FormPersonal_VisibleChanged);
		this.Closing += new System.ComponentModel.CancelEventHandler(this.FormPersonal_Closing);
		this.pn_Rahmen.ResumeLayout(false);
		this.pn_zf.ResumeLayout(false);
		this.pn_zf.PerformLayout();
		this.groupBox_Date.ResumeLayout(false);
		this.groupBox_Date.PerformLayout();
		this.groupBox_Times.ResumeLayout(false);
		this.groupBox_Times.PerformLayout();
		this.panel_menu.ResumeLayout(false);
		this.panel_instantDisplay.ResumeLayout(false);
		this.panel_instantDisplay.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox_pause)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox_standby)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox_work)).EndInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox_drive)).EndInit();
		this.ResumeLayout(false);
	}

	#endregion

	#region private helpers

	/// <summary>
	/// Shows the shared scan dialog without blocking; scanned data arrives later through
	/// OnDataScanned on the scanner's event.
	/// </summary>
	private void ScanCard()
	{
		// A scanner created elsewhere is reused; only when StartupForm has none does this form
		// make its own.
		CardScanner = StartupForm.CardScanner;
		CardReaderForm = StartupForm.GetScanDialog();

		if (CardScanner == null)
			CardScanner = new SmarCardScanner();

		// Removing before adding keeps exactly one subscription, because this method runs each
		// time the form becomes visible and on each card button click.
		CardReaderForm.VisibleChanged -= _callBackScanFormHidden;
		CardReaderForm.VisibleChanged += _callBackScanFormHidden;

		CardScanner.OnDataScanned -= _callBackDataScanned;
		CardScanner.OnDataScanned += _callBackDataScanned;
		CardReaderForm.SmarCardScanner = CardScanner;

		// With SaveOnOK false the dialog does not save; OnDataScanned saves to the archive itself.
		CardReaderForm.SaveOnOK = false;
		CardReaderForm.Show();
	}

	/// <summary>
	/// Receives freshly scanned data, clears the selection, warns about cards without usable
	/// events, saves into the card archive and loads the events for display.
	/// </summary>
	private void OnDataScanned( ScanData scanData )
	{
		// A scanned company card replaces any opened .ccf file, so Illustrate draws the scanned
		// data.
		if( scanData.ReferenceData.Type == ReferenceTypes.CompanyCard )
		{
			_ccCardFile = false;
		}

		// A new data set invalidates the old selection, so both ends and the cursor line are
		// reset.
		_cEnde = DateTime.MinValue;		// Selektion
		_cAnfang = DateTime.MinValue;
		pn_cursorLine.Visible = false;

		_currentScanData = scanData;

		// Marked unsaved until SaveToDefaultFile reports success below; the date box goes back to
		// following the data.
		_isDataSaved = false;
		_userChanged_anzDatum = false;

		bt_Handeingabe.Enabled = true;

		// Company cards are exempt; for other cards an empty first event slot means nothing to
		// analyse, and the user is told but loading continues.
		if (scanData.ReferenceData.Type != ReferenceTypes.CompanyCard && scanData.Events[0] == null)
		{
			MessageBox.Show(
				TextResources.GetText( 1942, "Diese Karte hat keine auswertbaren Daten, es könnte eine noch nie benutzte Karte sein." ) );
		}

		// SaveOnOK is set false in ScanCard, so this branch runs after each scan; its result
		// becomes the saved state checked when closing.
		if( !CardReaderForm.SaveOnOK )
		{
			_isDataSaved = SaveToDefaultFile();
		}

		// LoadCardData swaps in the scanned events and resets the view, and the invalidate below
		// redraws with them.
		LoadCardData();

		this.pn_zf.Invalidate();
	}

	/// <summary>
	/// In silent mode the first activation hides the form and runs the batch conversion, which ends
	/// the process through Environment.Exit.
	/// </summary>
	private void FormPersonal_Activated( object sender, EventArgs e )
	{
		if (MainApp.SilentMode)
		{
			Visible = false;
			ScanFileBatch();
		}
	}

	/// <summary>
	/// One-shot: stops itself and disposes the splash form if one exists.
	/// </summary>
	private void timer_splash_Tick( object sender, EventArgs e )
	{
		timer_splash.Stop();
		if(null != MainApp.splash)
		{
			MainApp.splash.Dispose();
		}
	}

	/// <summary>
	/// Starts a scan at zoom 0 with no selection, so the new data is shown fitted to the frame.
	/// </summary>
	private void bt_cardReader_Click( object sender, EventArgs e )
	{
		_zoomStufe = 0;
		panelZoomen();

		_cEnde = DateTime.MinValue;			// Selektion
		_cAnfang = DateTime.MinValue;
		pn_cursorLine.Visible = false;

		ScanCard();
	}

	/// <summary>
	/// Only at zoom 0 does the drawing follow the frame; e.g. a 720 px frame gives a 695 px drawing
	/// (720 − 5 × 5).
	/// </summary>
	private void pn_Rahmen_Resize( object sender, EventArgs e )
	{
		if(_zoomStufe == 0)
			pn_zf.Width = pn_Rahmen.Size.Width - ZF_RAND * 5;

		pn_zf.Invalidate();
	}

	/// <summary>
	/// Shows the calendar; picking a date hides it again in monthCalendar_DateSelected.
	/// </summary>
	private void bt_DateCalender_Click( object sender, EventArgs e )
	{
		monthCalendar.Visible = true;
	}

	/// <summary>
	/// Writes the picked day in short date format, marks it as the user's choice and hides the
	/// calendar.
	/// </summary>
	private void monthCalendar_DateSelected( object sender, DateRangeEventArgs e )
	{
		anzDatum.Text = string.Format( "{0:d}", this.monthCalendar.SelectionStart );

		_userChanged_anzDatum = true;
		monthCalendar.Visible = false;

		// The setting key uses the numeric value of the current view mode; a month-based day count
		// depends on the chosen date, so those views are rebuilt.
		string ViewModeKey = string.Format( "{0}", Convert.ToInt32(this._viewModeCurrent) );
		if( Settings.GetParam( string.Format( "dayCount_view{0}", ViewModeKey ), "" ).EndsWith(TextResources.GetText(1135, "Monat")) )
		{
			_viewModePrevious = Illustrator.ViewModes.New;
		}

		this.pn_zf.Invalidate();
	}

	/// <summary>
	/// Moves the shown date one day forward; text that does not parse is left as it is and nothing
	/// is redrawn.
	/// </summary>
	private void bt_DateP_Click( object sender, EventArgs e )
	{
		try
		{
			anzDatum.Text =
				string.Format( "{0:d}", DateTime.Parse( anzDatum.Text ).AddDays( 1 ) );
			_userChanged_anzDatum = true;

			string ViewModeKey = string.Format( "{0}", Convert.ToInt32(this._viewModeCurrent) );
			if( Settings.GetParam( string.Format( "dayCount_view{0}", ViewModeKey ), "" ).EndsWith(TextResources.GetText(1135, "Monat")) )
			{
				_viewModePrevious = Illustrator.ViewModes.New;
			}

			this.pn_zf.Invalidate();
		}
		catch
		{
		}
	}

	/// <summary>
	/// Moves the shown date one day back, with the same month rule and the same silence on text
	/// that does not parse.
	/// </summary>
	private void bt_DateM_Click( object sender, EventArgs e )
	{
		try
		{
			anzDatum.Text =
				string.Format( "{0:d}", DateTime.Parse( anzDatum.Text ).AddDays( -1 ) );
			_userChanged_anzDatum = true;

			string ViewModeKey = string.Format( "{0}", Convert.ToInt32(this._viewModeCurrent) );
			if( Settings.GetParam( string.Format( "dayCount_view{0}", ViewModeKey ), "" ).EndsWith(TextResources.GetText(1135, "Monat")) )
			{
				_viewModePrevious = Illustrator.ViewModes.New;
			}

			this.pn_zf.Invalidate();
		}
		catch
		{
		}
	}

	/// <summary>
	/// Handles clicks on the drawing in this order: the scheduler symbol, infringement symbols,
	/// infringement values on the scale, then the activity band of a day row (selects the block
	/// under the click) or its scale band (sets a point and starts dragging).
	/// </summary>
	private void OnMouseDown_pn_zf( object sender, MouseEventArgs e )
	{
		int minutes;
		DateTime zeit;
		Boolean infringementClicked = false;

		int x0=0, y0=0;
		String infringement = "";
		// Starts at 0, goes to 1 below, and rises once per infringement found, so a value above 2
		// means at least two texts were joined.
		int a = 0;

		a++;

		// The scheduler symbol's hit box is 24 px wide (4 px left to 20 px right of the spot) and
		// 16 px high; the box is hidden only when the x test fails.
		if (_dRoules != null &&		// Anzeige der Scheduler-Werte
			e.X > _dRoules.scheduler.spot.X-4 && e.X < _dRoules.scheduler.spot.X+20)
		{
			if (e.Y > _dRoules.scheduler.spot.Y && e.Y < _dRoules.scheduler.spot.Y+16)
			{
				// Placed right of and above the symbol, then pulled left so it ends 12 px inside
				// the drawing.
				tbScheduler.Left = _dRoules.scheduler.spot.X+18;
				tbScheduler.Top = _dRoules.scheduler.spot.Y-26;
				if(tbScheduler.Left + tbScheduler.Width > pn_zf.Size.Width-12)
					tbScheduler.Left = pn_zf.Size.Width - tbScheduler.Width - 12;

				// Joins the scheduler counters into one text; a negative done-count prints the
				// infringement word instead of the remaining count.
				tbScheduler.Text =
					TextResources.GetText(2351, "Ergebnisse bis:") + _dRoules.scheduler.lastDataTime.ToString() + "\r\n" +
					TextResources.GetText(2219, "Tägliche Pausen. <11h:") + " " + _dRoules.scheduler.dailyRestCountDone + " " +
						TextResources.GetText(2220, "Rest:") + " " + (_dRoules.scheduler.dailyRestCountDone >= 0 ? _dRoules.scheduler.dailyRestCountRest.ToString() : TextResources.GetText(2221, "Übertretung.")) + "\r\n" +
					TextResources.GetText(2222, "Tägliche Fahrten. >9h:") + " " + _dRoules.scheduler.dailyDriveCountDone + " " +
						TextResources.GetText(2220, "Rest:") + " " + (_dRoules.scheduler.dailyDriveCountDone >= 0 ? _dRoules.scheduler.dailyDriveCountRest.ToString() : TextResources.GetText(2221, "Übertretung.")) + "\r\n" +
					TextResources.GetText(2223, "Wöchentliche Arbeitszeiten:") + " " + DriverRoules.FormatTimeSpan(_dRoules.scheduler.weeklyWorkDone) + " " +
						TextResources.GetText(2220, "Rest:") + " " + DriverRoules.FormatTimeSpan(_dRoules.scheduler.weeklyWorkRest) + "\r\n" +
					TextResources.GetText(2224, "Wöchentliche Fahrtzeiten:") + " " + DriverRoules.FormatTimeSpan(_dRoules.scheduler.weeklyDriveDone) + " " +
						TextResources.GetText(2220, "Rest:") + " " + DriverRoules.FormatTimeSpan(_dRoules.scheduler.weeklyDriveRest) + "\r\n" +
					TextResources.GetText(2225, "2-Wöchentliche Fahrtzeiten") + " " + DriverRoules.FormatTimeSpan(_dRoules.scheduler.fortnightDriveDone) + " " +
						TextResources.GetText(2220, "Rest:") + " " + DriverRoules.FormatTimeSpan(_dRoules.scheduler.fortnightDriveRest) + "\r\n" +
					TextResources.GetText(2227, "Wochenlänge:") + " " + DriverRoules.FormatTimeSpan(_dRoules.scheduler.weeklyLongDone) + " " +
						TextResources.GetText(2220, "Rest:") + " " + DriverRoules.FormatTimeSpan(_dRoules.scheduler.weeklyLongRest) + "\r\n" +
					TextResources.GetText(2352, "Letzte wöchentliche pause:") + " " + DriverRoules.FormatTimeSpan(_dRoules.scheduler.weeklyLongPauseBefore);

				tbScheduler.ScrollBars = ScrollBars.Vertical;
				tbScheduler.Visible = true;
			}
		}
		else
		{
			tbScheduler.Visible = false;
		}

		// Suche nach Übertretung
		foreach (PanelSpot spot in _iSpots)
		{
			// Same 24 by 16 px hit box as the scheduler symbol; several overlapping symbols can
			// all match, and their texts are joined.
			if (e.X > spot.X-4 && e.X < spot.X+20 &&
				e.Y > spot.Y && e.Y < spot.Y+16)
			{
				if (_dRoules != null)
				{
					foreach (DradeVik.Tplus.Roules.Infringement inf in _dRoules._infringements)
					{
						// A spot matches an infringement by start time and by the number stored in
						// the spot's value; only the first match per spot is taken.
						if (inf.Start == spot.Time && inf.Number == (int)spot.Value)
						{
							x0 = spot.X;
							y0 = spot.Y;
							infringement += inf.DateTimeText + System.Environment.NewLine + inf.ShortText
								+ System.Environment.NewLine + "(" + inf.ArticleText + ")" + System.Environment.NewLine;
							a++;
							infringementClicked = true;
							break;
						}
					}
				}
			}
		}

		if (infringementClicked)
		{
			tbUebertretung.Left = x0 + 18;
			tbUebertretung.Top = y0 - 26;
			if(tbUebertretung.Left + tbUebertretung.Width > pn_zf.Size.Width-12)
				tbUebertretung.Left = pn_zf.Size.Width - tbUebertretung.Width - 12;
			tbUebertretung.Text = infringement;
			// With more than one infringement text the box gets a vertical scroll bar.
			if(a > 2)
				tbUebertretung.ScrollBars = ScrollBars.Vertical;
			else
				tbUebertretung.ScrollBars = ScrollBars.None;
			tbUebertretung.Visible = true;
		}
		else
		{
			tbUebertretung.Visible = false;
			// Selection reacts only to the left and right buttons; other buttons just hide the
			// infringement box.
			if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
			{
				if(_infSpots != null)
				{
					// A click within 15 px of an infringement value on the scale shows that value
					// in the popup and ends the handling.
					PanelSpot spot = _infSpots.GetSpotUnder( e.X, e.Y, 15 );
					if(spot != null)
					{
						this.Popup( e.X, e.Y, Color.Ivory, this.Font, spot.Value.ToString() );
						return;
					}
				}

				bool scheduler = false;
				// Scale spots exist only after the first rebuild, so clicks before any paint are
				// ignored.
				if(_ScaleSpots == null)
				{
					return;
				}

				foreach( PanelSpot _spot in _ScaleSpots )
				{
					_cursor_ziehen = false;

					// The activity band lies 25 to 50 px below the spot's y.
					if( e.Y > _spot.Y + 25 && e.Y <= _spot.Y + 50 )
					{
						comboBox_Remarks.Text = "";

						zeit = _spot.Time;

						//	Selektion mit der Maus in einer Zeitzeile 1. und 2. Maustaste
						minutes = (int)( ( e.X - ZF_RAND ) * 24 * 60.0 / ( pn_zf.Width - 2 * ZF_RAND ) + 0.5);
						// Maps x to minutes of the day: the usable width between the two margins
						// covers 1440 minutes, rounded. With width 730 and x 365: (365 − 5) × 1440
						// / 720 = 720, i.e. 12:00.
						_cAnfang = zeit.AddMinutes( minutes );
						_actZeile = _spot.Y;

						// All driver events over the whole date range, positioned at the first
						// event at or after the click in UTC.
						_events.Filter = HelpersAnalyse.EventsFilterDriverAll;
						_events._fromDate = DateTime.MinValue;
						_events._toDate = DateTime.MaxValue;
						_events.MoveFirst(_cAnfang.ToUniversalTime());
						// The event at or after the click ends the selection and the one before it
						// starts it, so the selection snaps to the activity block containing the
						// click.
						Event ev = _events.GetActual();
						if( ev != null )
						{
							_cEnde = ev.DateTime.ToLocalTime();

							ev = _events.GetPrevious();
							// If the previous event is an additional card insertion or withdrawal,
							// or there is none, nothing is selected here and the loop tries the
							// next scale spot.
							if( ev != null && ev.EventSubType != EventSubtypes.AdditionalCardInsertion && ev.EventSubType != EventSubtypes.AdditionalCardInsertion2 && ev.EventSubType != EventSubtypes.AdditionalCardWithdrawal && ev.EventSubType != EventSubtypes.AdditionalCardWithdrawal2)
							{
								_cAnfang = ev.DateTime.ToLocalTime();

								// A manual correction at the start brings its remark into the
								// remark box.
								if( ev.EventType == EventTypes.ManualActivityChangesFaultData )
								{
									comboBox_Remarks.Text = ev.Comment;
								}

								set_cursorLine();

								// The right button selects the block without starting a drag of
								// its end.
								if( e.Button != MouseButtons.Right )
								{
									_cursor_ziehen = true; //Marker um Zeit mit der Maus zu selektieren
								}

								pn_zf.Invalidate();

								return;
							}
						}
					}

					// The scale band lies 52 to 72 px below the spot's y; a click there sets a
					// point and ends the search.
					if (e.Y > _spot.Y + 52 && e.Y <= _spot.Y + 72)	// Selektion mit der Maus in der Skalenzeile
					{
						scheduler = true;
						zeit = _spot.Time;

						//	Selektion mit der Maus auf der Zeitskalenzeile 1. und 2. Maustaste
						minutes = (int)( ( e.X - ZF_RAND ) * 24 * 60.0 / ( pn_zf.Width - 2 * ZF_RAND ) + 0.5);
						_cAnfang = zeit.AddMinutes( minutes );
						_actZeile = _spot.Y;
						comboBox_Remarks.Text = "";
						break;
					}
				}

				if( scheduler )
				{
					// Snap distance in minutes: 20 at zoom 0, 10 at zoom 1 and 2, 1 at zoom 3 or
					// more or with the right button. A click at 08:12 with the nearest event at
					// 08:04 snaps to 08:04 at zoom 0, but not at zoom 1.
					int d = 20;
					if(_zoomStufe > 0)
						d = 10;
					if(_zoomStufe >= 3)
						d = 1;
					if(e.Button == MouseButtons.Right)
						d = 1;

					DateTime evDateTimeNeu = HelpersAnalyse.FindNearest( _cAnfang, _events );

					if( (_cAnfang-evDateTimeNeu).TotalMinutes < d )
					{
						if( (_cAnfang - evDateTimeNeu).TotalMinutes > -d)
						{
							_cAnfang = evDateTimeNeu;

							// The remark is taken from the event at the collection's current
							// position when it is a manual correction.
							if( _events.GetActual().EventType == EventTypes.ManualActivityChangesFaultData )
							{
								comboBox_Remarks.Text = _events.GetActual().Comment;
							}
						}
					}


					// A point selection: start and end are equal until the drag moves the end.
					_cEnde = _cAnfang;

					_cursor_ziehen = true; //Marker um Zeit mit der Maus zu selektieren

					set_cursorLine();

					pn_zf.Invalidate();
				}
			}
		}
	}

	/// <summary>
	/// While a button is held, the drag moves the selection end to the mouse time on the day row
	/// under it, snapped with the same distances as on mouse down, and the from, to and duration
	/// boxes are refreshed.
	/// </summary>
	private void OnMouseMove_pn_zf( object sender, MouseEventArgs e )
	{

		int minutes, zeile;
		zeile = _actZeile;
		DateTime zeit = DateTime.MinValue;
		TimeSpan dauer;

		if( e.Button != MouseButtons.Left && e.Button != MouseButtons.Right )
			return;

		if(_ScaleSpots == null)
		{
			return;
		}

		if( _cursor_ziehen ) //Marker für Maus bei Selektion
		{
			int d = 20;
			if(_zoomStufe > 0)
				d = 10;
			if(_zoomStufe >= 3)
				d = 1;
			if(e.Button == MouseButtons.Right)
				d = 1;

			foreach( PanelSpot _spot in _ScaleSpots )
			{
				// Each day row is looked for in an 80 px band below its spot; if the mouse is over
				// none, zeit stays DateTime.MinValue and the end falls on that date.
				if( e.Y > _spot.Y && e.Y <= _spot.Y+80 )	// wo ist die Maus
				{
					zeit = _spot.Time.Date;
					_actZeile = _spot.Y;
					break;
				}
			}

			minutes = (int)( ( e.X - ZF_RAND ) * 24 * 60.0 / ( pn_zf.Width - 2 * ZF_RAND ) + 0.5);

			_cEnde = zeit.AddMinutes( minutes ); // über Maus das _cEnde generieren

			DateTime evDateTimeNeu = HelpersAnalyse.FindNearest(_cEnde, _events);

			if( (_cEnde-evDateTimeNeu).TotalMinutes < d )
			{
				if( (_cEnde - evDateTimeNeu).TotalMinutes > -d)
				{
					_cEnde = evDateTimeNeu;
				}
			}

			set_cursorLine();

			Rectangle r;
			// After moving to another row only an 80 by 22 px box around the mouse below the new
			// row is repainted; otherwise the whole drawing is.
			if( _actZeile != zeile )
			{
				r = new Rectangle( e.X - 40, _actZeile + 50, 80, 22 );
				pn_zf.Invalidate(r);
			}
			else
			{
				pn_zf.Invalidate();
			}
		}

		// The semaphore keeps anzVon_TextChanged from rebuilding the selection out of the texts
		// written here.
		_semafore_VonBis = true;
		anzVon.Text = string.Format( "{0:HH:mm}", this._cAnfang );
		anzBis.Text = string.Format( "{0:HH:mm}", this._cEnde );
		_semafore_VonBis = false;

		dauer = _cEnde - _cAnfang;
		// Total hours then two-digit minutes, so a span of 26 h 5 min shows as "26:05".
		tx_Duration.Text = string.Format( "{0:0}:{1:00}", (int)dauer.TotalHours, dauer.Minutes );
	}

	private void OnResize_pn_zf( object sender, EventArgs e )
	{
		pn_zf.Invalidate();
	}

	/// <summary>
	/// Ends a drag with a final repaint and refreshes the activity sums for the selection.
	/// </summary>
	private void OnMouseUp_pn_zf( object sender, MouseEventArgs e )
	{
		if( _cursor_ziehen ) //Marker für Maus bei Selektion
		{
			_cursor_ziehen = false;
			pn_zf.Invalidate();
		}

		Instant_display();
	}

	/// <summary>
	/// Clicking the drawing moves focus to the frame, so the remark box fires its Leave and saves
	/// the remark.
	/// </summary>
	private void OnClick_pn_zf( object sender, EventArgs e )
	{
		pn_Rahmen.Focus();
	}

	/// <summary>
	/// Paints the drawing: rebuilds the rule evaluation and illustrator when the view mode changed,
	/// then draws the whole view through Illustrate and records which selection was drawn.
	/// </summary>
	private void OnPaint_pn_zf( object sender, PaintEventArgs e )
	{

		Cursor.Current = Cursors.WaitCursor;

		if( _painting )
			return;

		_painting = true;

		try
		{
			Graphics graph = e.Graphics;
			// Falls back to a Graphics object for the panel when the event supplies none.
			if( graph == null )
				graph = pn_zf.CreateGraphics();

			if( _viewModeCurrent != Illustrator.ViewModes.Nothing )
			{
				if (_viewModeCurrent != _viewModePrevious)
				{
					// The panel is made very tall before drawing so nothing is clipped; Illustrate
					// shrinks it to the drawn height afterwards.
					pn_zf.Height = 20000;

					graph.Clear( Color.White );

					pn_cursorLine.Visible = false;
					_viewModePrevious = _viewModeCurrent;

					_events._toDate = DateTime.MaxValue;
					_events._fromDate = DateTime.MinValue;
					// Walks back from the newest event, skipping any dated more than five days
					// from now, to find the last usable one.
					_events.MoveLast();

					// Ist das letzte EVENT aussen vor, den je letzten Tag
					Event lastEvent = _events.GetPrevious();
					while(lastEvent != null && lastEvent.DateTime > DateTime.Now.AddDays(5))
					{
						lastEvent = _events.GetPrevious();
					}
					// With no usable event the date box shows today; otherwise it shows the last
					// event's day unless the user chose a date.
					if(lastEvent == null || lastEvent.DateTime > DateTime.UtcNow.AddDays(7))
					{
						anzDatum.Text = string.Format( "{0:d}", DateTime.Now );
					}
					else if( ! _userChanged_anzDatum )
					{
						anzDatum.Text = string.Format( "{0:d}", lastEvent.DateTime );
					}
					DateTime rulesCutOff;
					if (anzDatum.Text == "")
					{
						rulesCutOff = DateTime.Now;
					}
					else
					{
						rulesCutOff = DateTime.Parse(anzDatum.Text);
					}
					// Rules are evaluated from 30 days before the shown date; vehicle-unit views
					// set the cut-off to DateTime.MaxValue below.
					rulesCutOff = rulesCutOff.AddDays(-30);

					DateTime cardLast;

					// Without any event the card end is set ten days short of DateTime.MaxValue,
					// so adding up to ten days to it cannot overflow.
					if(lastEvent == null)
						cardLast = DateTime.MaxValue.AddDays(-10);
					else
						cardLast = lastEvent.DateTime;

					if(_viewModeCurrent == Illustrator.ViewModes.VuCorrectionList ||
						_viewModeCurrent == Illustrator.ViewModes.VuWeekReport)
					{
						rulesCutOff = DateTime.MaxValue;
					}


					_dRoules = new DriverRoules(_events, true, rulesCutOff, cardLast);

					// Fresh spot lists are handed to the illustrator, which fills them while
					// drawing; the mouse handlers read them afterwards.
					_iSpots = new PanelSpots();			// Inside spots: Um den Fahrer oder ein Fahrzeug
					_ScaleSpots = new PanelSpots();		// Skalenzeile unter dem Fahrer
					_infSpots = new PanelSpots();		// Spots der Übertretung an der Skalenzeile
					_illustrator = new Illustrator(_dRoules, _ScaleSpots, _iSpots, _infSpots);

					if(lastEvent == null)
						_illustrator._cardLast = DateTime.MinValue;
					else
						_illustrator._cardLast = lastEvent.DateTime;

					string dcount = Settings.GetParam( string.Format( "dayCount_view{0}", Convert.ToInt32(_viewModeCurrent) ), "" );
					// A setting ending in the weeks word gives seven times its first character,
					// e.g. "2 …" gives 14; text that does not parse falls back to the stored
					// index.
					if( dcount.EndsWith(TextResources.GetText(1134, "Wochen")) )
					{
						try
						{
							_illustrator.NumberOfDays =
								7 * Convert.ToInt32( dcount.Substring( 0,1 ).Trim() );
						}
						catch
						{
							_illustrator.NumberOfDays =
								Settings.GetParam( string.Format( "dayCount_view{0}_idx", Convert.ToInt32(_viewModeCurrent) ), 8 );
						}
					}
					// The month branch counts days from the 1st of the shown month to the shown
					// date inclusive, so the 17th gives 17; every other setting, weeks included,
					// takes the stored index value, default 8, in the else.
					if( dcount.EndsWith(TextResources.GetText(1135, "Monat")) )
					{
						DateTime d = DateTime.Parse( anzDatum.Text );
						DateTime m = new DateTime( d.Year, DateTime.Parse( anzDatum.Text ).Month, 1 );

						try
						{
							_illustrator.NumberOfDays =
								(int)(DateTime.Parse( anzDatum.Text ) - m).TotalDays + 1;
						}
						catch
						{
							_illustrator.NumberOfDays =
								Settings.GetParam( string.Format( "dayCount_view{0}_idx", Convert.ToInt32(_viewModeCurrent) ), 8 );
						}
					}
					else
					{
						_illustrator.NumberOfDays =
							Settings.GetParam( string.Format( "dayCount_view{0}_idx", Convert.ToInt32(_viewModeCurrent) ), 8 );
					}

					// Header data for the views: vehicle name and number only for vehicle units,
					// card name and number only for driver cards; everything else stays empty.
					if(_currentScanData != null)
					{
						_illustrator._VUName = string.Empty;
						_illustrator._VUIdentNb = string.Empty;
						if(_currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit)
						{
							_illustrator._VUName = _currentScanData.Vehicles[0].Labelling;
							// The vehicle identification number is stored as bytes and read as
							// ASCII text.
							_illustrator._VUIdentNb = Encoding.ASCII.GetString(_currentScanData.Vehicles[0].IdentificationNumber);
						}

						_illustrator._cardName = string.Empty;
						_illustrator._cardIdentNb = string.Empty;
						if(_currentScanData.ReferenceData.Type == ReferenceTypes.DriverCard)
						{
							_illustrator._cardName = _currentScanData.Drivers[0].CardName;
							_illustrator._cardIdentNb = _currentScanData.Drivers[0].Actuator.CurrentIdentification.IdentificationStr;
						}

						_illustrator._validationDate = _currentScanData.ReferenceData.ValidationDateTime.ToLocalTime().ToString();
						_illustrator._validationState = _currentScanData.ReferenceData.ValidationState;
						_illustrator._cardAuthorityKID = _currentScanData.AuthorityKid;
						_illustrator._nationAuthorityKID = _currentScanData.AuthorityKidNation;

						// Filtered to the four driver activities to find the first activity for
						// the header's first-data date.
						_events.SetFilter( EventTypes.New, EventSubtypes.DriverDrive,
							EventSubtypes.DriverWork, EventSubtypes.DriverStandby, EventSubtypes.DriverPause );
						_events._fromDate = DateTime.MinValue;
						_events._toDate = DateTime.MaxValue;
						_events.MoveFirst();
						Event f = _events.GetNext();
						if( f != null )
							_illustrator._cardFirst = f.DateTime;
						else
							_illustrator._cardFirst = DateTime.MinValue;

						lb_InfringementMax.Visible = false;
						tbUebertretung.Visible = false;
					}
				}

				// Runs on every paint, not just after a rebuild, so the selection and spots always
				// match what is shown.
				Illustrate( graph, this );

				_cAnfangA = _cAnfang;
				_cEndeA = _cEnde;
			}
		}
		finally
		{
			_painting = false;
		}

		Cursor.Current = Cursors.Default;
	}

	/// <summary>
	/// Unpacks the opened .ccf archive into the card archive folder; for a company card file it
	/// copies the three lines of the identity file into registry values and then deletes the two
	/// extracted files.
	/// </summary>
	private void GetCCInfoReg(  )
	{
		Tplus.ZipUtils.ZipFile zip = new Tplus.ZipUtils.ZipFile();
		zip.ExtractFiles( _ccPath, MainApp.CardArchiveDir.FullName );

		if( _ccCardFile )
		{
            TextReader reader = new StreamReader(MainApp.CardArchiveDir.FullName + "\\ident.cfg", Encoding.UTF8);

			// Three lines in a fixed order; a missing line reads as null and is written as such.
			String[] ident = new String[] { reader.ReadLine(), reader.ReadLine(), reader.ReadLine() };
			reader.Close();


			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "lCardID",
				ident[0], true);
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "lCompName",
				ident[1], true);
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "ldddate",
				ident[2], true);

			File.Delete( MainApp.CardArchiveDir.FullName + "\\ident.cfg" );
			File.Delete(MainApp.CardArchiveDir.FullName + "\\referenceData.dat");
		}
	}

	// Diagrammzeichnung
	private bool Illustrate( Graphics graph, object sender )
	{
		// Draws the current view either to the screen or to one print page; it returns true when a
		// print page is full and another is needed, false when every day is drawn, and keeps its
		// place across pages in the page counter, day counter, day date and list cursors.
		Point p = pn_zf.Location;

		Rectangle bodyArea = new Rectangle(
			p.X, pn_zf.Location.Y,
			pn_zf.Size.Width, pn_zf.Size.Height );
		GraphDocument printDocument = null;

		int viewMode = (int)this._viewModeCurrent;

		int lineBottom = int.MaxValue;

		// While a print job runs, paints requested by the screen do nothing and report no further
		// pages.
		if (sender.GetType() != typeof(GraphDocument) && _printing)
			return false;

		// Company card data, scanned or opened from a .ccf file, is drawn by its own illustrator,
		// and no day lines follow.
		if((_currentScanData != null && _currentScanData.ReferenceData.Type == ReferenceTypes.CompanyCard) || _ccCardFile)
		{
			if(_ccCardFile)
			{
			 	// A .ccf file that cannot be unpacked or read clears the flag, so the next paint
			 	// draws the normal view.
			 	try
				{
					GetCCInfoReg();
				}
				catch
				{
					_ccCardFile = false;
				}
			}
			CompanyDataIllustrator cdi = new CompanyDataIllustrator();
			return cdi.Illustrate( graph, ref bodyArea, new FontFamily("Arial"), Brushes.Black );
		}

		// Screen body: the margin on both sides, 2 px from the top.
		bodyArea.X = ZF_RAND;
		bodyArea.Y = 2;
		bodyArea.Width = pn_zf.Size.Width - 2 * ZF_RAND;

		// Spots are refilled by this drawing, so stale hit areas from the last paint cannot be
		// clicked.
		_ScaleSpots.Clear();
		_infSpots.Clear();
		_iSpots.Clear();

		// Printing: zoom goes to 0, page settings come from the document defaults, and header and
		// footer are drawn before the body area is taken from the page.
		if (sender.GetType() == typeof(GraphDocument)) //printing
		{
			_zoomStufe = 0;

			printDocument = (GraphDocument)sender;
			printDocument.OriginAtMargins = false;

			//der Wert bitte nicht bounds.Height nehmen geht bei manchen Druckern ( vieleicht auch allen ) daneben!
			printDocument.PageSettings.Landscape = printDocument.DefaultPageSettings.Landscape;
			printDocument.PageSettings.Color = printDocument.DefaultPageSettings.Color;
			printDocument.PageSettings.Margins = printDocument.DefaultPageSettings.Margins;

			//default format
			Font headerFooterFont = new System.Drawing.Font(this.Font.Name, this.Font.Size, this.Font.Style);

			Color taskbarColor = Color.Black;
			string[] txt = new string[3] { string.Empty, string.Empty, string.Empty };

			Stripe stripe = new Stripe();
			stripe.X = printDocument.PageSettings.Margins.Left;
			// Header and footer stripes are three lines high; at 8.25 pt each line is ceil(9.9) =
			// 10, giving 30.
			stripe.Height = 3 * (int)Math.Ceiling( headerFooterFont.Size * 1.2 );
			stripe.Margin = 5;

			Rectangle bounds = printDocument.PageSettings.Bounds;
			int stripeWidth = bounds.Width - printDocument.PageSettings.Margins.Left - printDocument.PageSettings.Margins.Right;

			// The document date is taken once per job so every page shows the same print time.
			if( _pageCounter == 0 )
			{
				_documentDate = DateTime.Now;
			}

			// A setting for the current view wins over the general one, which wins over the
			// built-in default.
			txt[0] = Settings.GetParam( "header_left_view" + viewMode, Settings.GetParam( "header_left","[datetime]" ) );
			txt[1] = Settings.GetParam( "header_middle_view" + viewMode, Settings.GetParam( "header_middle", string.Empty ) );
			txt[2] = Settings.GetParam( "header_right_view" + viewMode, Settings.GetParam( "header_right", "[title]" ) );

			printDocument.PageSettings.HeaderArea = stripe;
			DrawHeadFoot( graph, printDocument.PageSettings.HeaderArea, stripeWidth, txt, headerFooterFont,
				taskbarColor );

			txt[0] = Settings.GetParam( "footer_left_view" + viewMode, Settings.GetParam( "footer_left", string.Empty ) );
			txt[1] = Settings.GetParam( "footer_middle_view" + viewMode, Settings.GetParam( "footer_middle", "www.priverex.com" ) );
			txt[2] = Settings.GetParam( "footer_right_view" + viewMode, Settings.GetParam( "footer_right", TextResources.GetText(1197, "Seite [page]") ) );

			printDocument.PageSettings.FooterArea = stripe;
			DrawHeadFoot( graph, printDocument.PageSettings.FooterArea, stripeWidth, txt, headerFooterFont,
				taskbarColor );

			// The illustrator is moved to the printable area between header and footer.
			bodyArea = printDocument.PageSettings.BodyArea;

			_illustrator.SetPos( bodyArea.Y, bodyArea.Width );
			_illustrator.SetLeftBorder(bodyArea.X);
		}

		// True when the illustrator holds no card name and there are events; the day's
		// infringement lines are skipped then.
		bool hasCard = _illustrator._cardName == String.Empty
			&& _events.Count > 0;

		// First page or screen paint: resets the day counter, reads the start day and draws the
		// header, vehicle and driver lists and the week setup once.
		if( _pageCounter == 0 )
		{
			_printerLines = 0;

			if( anzDatum.Text == "" )
			{
				anzDatum.Text = string.Format( "{0:d}", DateTime.Now );
			}

			try
			{
				_printerDate = DateTime.Parse( anzDatum.Text );
			}
			catch
			{
				// A date box that does not parse falls back to today.
				_printerDate = DateTime.Parse(string.Format( "{0:d}", DateTime.Now ));
			}

			_illustrator.SetPos( bodyArea.Y, bodyArea.Width );
			_illustrator.SetLeftBorder(bodyArea.X);

			if(_currentScanData != null)
			{
				_illustrator.Header( graph, viewMode, true,
					_currentScanData.DateFirst, _currentScanData.DateLast );
			}
			else
			{
				_illustrator.Header( graph, viewMode, true );
			}
			bodyArea.Y = _illustrator.pos.Y;

			if( Settings.GetParam( string.Format( "showVehicleCollection_view{0}", viewMode ), true ) )
			{
				_illustrator.VehiclesList( graph, _events );
				_illustrator.pos.Y += 5;
			}

			// The drivers list is drawn only for vehicle-unit data.
			if( _currentScanData != null && _currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit )
			{
				_illustrator.DriversList( graph, _events );
				_illustrator.pos.Y += 5;
			}

			if( Settings.GetParam( string.Format( "dailySums_view{0}", viewMode ), true ) )
			{
				_illustrator.pos.Y += 10;
				// The week range ends on the shown day and spans NumberOfDays; 8 days ending on
				// the 10th start on the 3rd.
				_illustrator.WeekInit( _printerDate.AddDays( -_illustrator.NumberOfDays + 1 ),
					_printerDate, viewMode, printDocument != null
				);
			}
		}

		if( Settings.GetParam( string.Format( "dailySums_view{0}", viewMode ), true ) )
		{
			// Week returns true when the page is full, which ends this page with the counter
			// raised.
			if(_illustrator.Week( graph, viewMode, printDocument==null?int.MaxValue:printDocument.PageSettings.BodyArea.Bottom ))
			{
				_pageCounter++;

				return true;
			}
		}

		if(printDocument != null)
			lineBottom = printDocument.PageSettings.BodyArea.Bottom;

		// One pass per day, newest first; a page break returns from inside and the next call
		// resumes from the stored cursors.
		while( _printerLines < _illustrator.NumberOfDays )
		{
			if( printDocument != null )
			{
				_statusDialog.updatePrinterSiteStatus( _pageCounter + 1, _printerLines );
			}

			// A negative list cursor means the day graphic is still to be drawn.
			if( _eventListLine < 0 )
			{
				if( Settings.GetParam( string.Format( "dailyGraphic_view{0}", viewMode ), true ) )
				{
					// The break test uses bodyArea.Y, which keeps its value from the page start.
					if( printDocument != null && lineBottom < bodyArea.Y + ZF_TAGHOEHE + 50 )
					{
						_pageCounter++;
						return true;
					}

					_illustrator.pos.Y += 5;

					if( Settings.GetParam( string.Format( "showVUSpeed_view{0}", viewMode ), true ) )
					{
						// With less than 250 px left, a new page is started only when the day
						// contains a power-down event of the listed subtype; otherwise the speed
						// graph is drawn anyway.
						if( printDocument != null && lineBottom < _illustrator.pos.Y + 250 )
						{
							bool firstEvonNewPage = false;

							//first Event check
							foreach( Event e in _events )
							{
								if( e.DateTime > _printerDate.AddDays( 1 ) )
									break;

								if( e.DateTime > _printerDate &&
									e.EventType == EventTypes.CurrentCardActivityChangeBeforePowerDown &&
									e.EventSubType == EventSubtypes.NoVuCardDriversActivityPeriodsBegin )
								{
									_pageCounter++;
									firstEvonNewPage = true;
									break;
								}
							}

							if( firstEvonNewPage )
								return true;
						}

						_illustrator.Speed( graph, _printerDate, viewMode, _events, _cAnfang, _cEnde );
					}

					// A day graphic needs 170 px below the current position.
					if( printDocument != null && lineBottom < _illustrator.pos.Y + 170 )//hier bestimmt der Tag
					{
						_pageCounter++;
						return true;
					}

					_illustrator.DaysGraphic( graph, _printerDate, _cAnfang, _cEnde, viewMode, _printing, _events );

					// The cursor line follows the drawn rows, so it moves with them on every
					// paint.
					set_cursorLine();

					_illustrator.pos.Y += 5;

					// With the graphic drawn, the event list starts from its first line.
					_eventListLine = 0;
				}
				else
				{
					_eventListLine = 0;
				}
			}

			_printerLines++;

			if( _eventListLine >= 0 )
			{
				// Detailed events are drawn in chunks; EventList advances the cursor and turns it
				// negative when the day is done, and a page break leaves it at zero or more so the
				// next page continues the list.
				if( Settings.GetParam( string.Format( "allDetailedEvents_view{0}", viewMode ), false ) )
				{
					while( _eventListLine >= 0 )
					{

						if( _eventListLine == 0 )
							_illustrator.pos.Y += 5;

						if( printDocument != null && lineBottom < _illustrator.pos.Y + 30 )
						{
							_pageCounter++;
							return true;
						}

						int lb = int.MaxValue;
						if( printDocument != null )
							lb = lineBottom;

						// The last argument is true when the numeric view mode is 4 or more.
						_illustrator.EventList( graph, _printerDate, ref _eventListLine, _events, lb, viewMode >= 4 );
					}

					if( _eventListLine < 0 )
					{
						_illustrator.pos.Y += 5;
						_eventCorrLine = 0;
					}

				}
				else
				{
					_eventListLine = -1;
					_eventCorrLine = 0;
				}
			}
			else
			{
				_eventCorrLine = 0;
			}

			if( _eventListLine < 0 )
			{
				// Corrections follow the same resumable pattern with their own cursor.
				if( _eventCorrLine >= 0 )
				{
					if( Settings.GetParam( "CorrectionEvents_view" + viewMode, true ) )
					{
						while( _eventCorrLine >= 0 )
						{
							if( _eventCorrLine == 0 )
								_illustrator.pos.Y += 5;

							if( printDocument != null && lineBottom < _illustrator.pos.Y + 30 )
							{
								_pageCounter++;
                                
								return true;
							}

							_illustrator.CorrectionsList( graph, _printerDate, ref _eventCorrLine, _events );
						}
						if( _eventCorrLine < 0 )
						{
							_illustrator.pos.Y += 5;
						}

					}
					else
					{
						_eventCorrLine = -1;
					}
				}

				// Infringements of the day are drawn only once the corrections are finished.
				if( _eventCorrLine < 0 && Settings.GetParam( string.Format( "infringements_view{0}", viewMode ), true ) && !hasCard )
				{
					bool addPos = false;

					foreach(Infringement infringement in _dRoules.DaysInfringements(_printerDate))
					{
						_illustrator.InfringementLine( graph, ref _illustrator.pos, infringement );
						addPos = true;
					}

					if(addPos)
						_illustrator.pos.Y += 5;

				}
			}

			// Next pass draws the day before.
			_printerDate = _printerDate.AddDays( -1 );
		}

		// After a rebuild the panel is 20000 px tall; it is cut to the drawn height plus 20 px so
		// the scroll range fits.
		if( pn_zf.Height > pn_Rahmen.Height)
			pn_zf.Height = _illustrator.pos.Y + 20;

		// Resets the page counter so the next screen paint or print job starts from the top.
		_pageCounter = 0;

		return false;
	}

	/// <summary>
	/// Places the cursor line on the day row whose date equals that of _cEnde; if no row matches,
	/// the line keeps its last place and visibility.
	/// </summary>
	private void set_cursorLine()
	{
		if(_ScaleSpots == null)
		{
			return;
		}

		foreach( PanelSpot spot in _ScaleSpots )
		{
			if( _cEnde.Date == spot.Time )
			{
				pn_cursorLine.Width = 2;
				pn_cursorLine.Visible = true;
				TimeSpan z  = _cEnde - _cEnde.Date;
				// Same mapping as the mouse handlers run backwards: 18:00 on a 730 px drawing
				// gives 5 + 0.75 × 720 − 1 = 544.
				pn_cursorLine.Left = ZF_RAND +  (int)( z.TotalMinutes / 1440 * ( pn_zf.Width - 2 * ZF_RAND )) - 1;
				pn_cursorLine.Top = (int)spot.Y;
				break;
			}
		}
	}

	/// <summary>
	/// Takes the events of the current scan data, sorted, or an empty collection, and resets the
	/// view to the correction list for that kind of data; the caller repaints.
	/// </summary>
	public void LoadCardData()
	{
		if( _currentScanData != null )
		{
			_events = _currentScanData.Events;
			_events.Sort( new EventComparer() );
		}
		else
		{
			_events = new EventsCollection();
		}

		_viewModePrevious = Illustrator.ViewModes.New;

		_viewModeCurrent = Illustrator.ViewModes.CorrectionList;
		if( _currentScanData != null && _currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit  )
		{
			// Vehicle-unit data gets the vehicle variant of the view.
			_viewModeCurrent = Illustrator.ViewModes.VuCorrectionList;
		}
	}

	/// <summary>
	/// Fills in the placeholders of the three header or footer texts and draws them left, centred
	/// and right-aligned on the stripe's bottom line; the txt array is changed in place.
	/// </summary>
	private void DrawHeadFoot( Graphics graph, Stripe stripe, int stripeWidth, string[] txt, Font font, Color color )
	{
		Brush brush = new SolidBrush( color );

		float x = stripe.X;
		float y = stripe.Y + stripe.Height - (int)Math.Ceiling( font.Size*1.2 );

		for( int i = 0; i < 3; i++ )
		{
			// Page numbers start at 1 from the zero-based counter.
			txt[i] = txt[i].Replace( "[page]", string.Format( "{0}", _pageCounter + 1 ) );
			txt[i] = txt[i].Replace( "[case]", string.Empty );
			txt[i] = txt[i].Replace( "[title]", string.Format( "{0}",
				Settings.GetParam( string.Format( "title_view{0}", Convert.ToInt32(this._viewModeCurrent) ), "" ) ) );
			txt[i] = txt[i].Replace( "[date]", string.Format( "{0:d}", this._documentDate ) );
			txt[i] = txt[i].Replace( "[time]", string.Format( "{0: HH:mm}", this._documentDate ) );
			txt[i] = txt[i].Replace( "[datetime]", string.Format( "{0:d} {1:HH:mm}", this._documentDate,this._documentDate ) );
			txt[i] = txt[i].Replace( "[name]", string.Empty );
			txt[i] = txt[i].Replace( "[firstname]", string.Empty );
			txt[i] = txt[i].Replace( "[address]", string.Empty );
			txt[i] = txt[i].Replace( "[country]", string.Empty );
			txt[i] = txt[i].Replace( "[zipcode]", string.Empty );
			txt[i] = txt[i].Replace( "[city]", string.Empty );
			txt[i] = txt[i].Replace( "[birthdate]", string.Empty );
			txt[i] = txt[i].Replace( "[identificationnr]", string.Empty );
			txt[i] = txt[i].Replace("[cardname]", this._illustrator._cardName);
			txt[i] = txt[i].Replace("[cardid]", this._illustrator._cardIdentNb);
		}

		graph.DrawString( txt[0], font, brush, x, y );

		x = stripe.X + stripeWidth/2 - graph.MeasureString( txt[1], font ).Width/2;

		graph.DrawString( txt[1], font, brush, x, y );

		x = stripe.X + stripeWidth - graph.MeasureString( txt[2], font ).Width;

		graph.DrawString( txt[2], font, brush, x, y );
	}

	/// <summary>
	/// Shift-click with the matching licence opens the raw data tree instead of zooming.
	/// </summary>
	private void bt_zoomPlus_Click( object sender, EventArgs e )
	{
		if (Licenceing.IsMinArchivePC && (Form.ModifierKeys & Keys.Shift) == Keys.Shift)
		{
			ShowTreeView();
			return;
		}

		// The button stops at level 4, although panelZoomen knows widths up to level 6.
		if(_zoomStufe < 4)
			_zoomStufe++;

		panelZoomen();

		// Works out the x of selection start and end at the new width and scrolls so their
		// midpoint sits 40 % into the frame; with ends at 100 and 300 on a 700 px frame the scroll
		// goes to 200 − 280 = −80.
		TimeSpan z  = _cAnfang - DateTime.Parse(string.Format( "{0:d}", _cAnfang ));
		int skalierungA = ZF_RAND +  (int)( z.TotalMinutes / 1440 * ( pn_zf.Width - 2 * ZF_RAND ));

		z  = _cEnde - DateTime.Parse(string.Format( "{0:d}", _cEnde ));
		int skalierungB = ZF_RAND +  (int)( z.TotalMinutes / 1440 * ( pn_zf.Width - 2 * ZF_RAND ));

		pn_Rahmen.AutoScrollPosition = new Point((int)(((skalierungA + skalierungB) / 2) - 0.4 * pn_Rahmen.Size.Width), pn_Rahmen.AutoScrollPosition.Y);
		// The cursor line is moved to the end x at once rather than waiting for the next paint.
		pn_cursorLine.Left = skalierungB;
	}

	/// <summary>
	/// Same as zooming in, one level down and stopping at 0, with the same scroll and cursor
	/// positioning.
	/// </summary>
	private void bt_zoomMinus_Click( object sender, EventArgs e )
	{
		if( _zoomStufe > 0 )
			_zoomStufe--;

		panelZoomen();

		TimeSpan z  = _cAnfang - DateTime.Parse(string.Format( "{0:d}", _cAnfang ));
		int skalierungA = ZF_RAND +  (int)( z.TotalMinutes / 1440 * ( pn_zf.Width - 2 * ZF_RAND ));

		z  = _cEnde - DateTime.Parse(string.Format( "{0:d}", _cEnde ));
		int skalierungB = ZF_RAND + (int)( z.TotalMinutes / 1440 * ( pn_zf.Width - 2 * ZF_RAND ));

		pn_Rahmen.AutoScrollPosition = new Point((int)(((skalierungA + skalierungB) / 2) - 0.4 * pn_Rahmen.Size.Width), pn_Rahmen.AutoScrollPosition.Y);
		pn_cursorLine.Left = skalierungB;
	}

	/// <summary>
	/// Sets the drawing width for the zoom level: level 0 fits the frame with 25 px spare and at
	/// least 350 px; higher levels use fixed widths, where level 1 grows to frame width plus 500 on
	/// very wide frames.
	/// </summary>
	private void panelZoomen()
	{
		switch( _zoomStufe )
		{
			case 0:
				// With a 600 px frame this gives 575 unless the client rectangle is narrower; the
				// later checks use the outer width, and a frame of 525 px or less keeps the
				// client-based width.
				pn_zf.Width = pn_Rahmen.ClientRectangle.Width - 25;
				if( pn_Rahmen.Size.Width > pn_zf.Width + 25 )
					pn_zf.Width = pn_Rahmen.Size.Width - 25;
				if( pn_Rahmen.Size.Width < pn_zf.Width + 25 )
				{
					if( pn_Rahmen.Size.Width > 525 )
						pn_zf.Width = pn_Rahmen.Size.Width - 25;
				}

				if(pn_zf.Width < 350)
				{
					pn_zf.Width = 350;
				}
				break;
			case 1:
				pn_zf.Width = 1500;
				if( pn_Rahmen.Size.Width > 1500 ) //Form breiter als Karten Größe
					pn_zf.Width = pn_Rahmen.Size.Width + 500;
				break;
			case 2:
				pn_zf.Width = 4000;
				break;
			case 3:
				pn_zf.Width = 8000;
				break;
			case 4:
				pn_zf.Width = 14000;
				break;
			case 5:
				pn_zf.Width = 22000;
				break;
			case 6:
				pn_zf.Width = 32000;
				break;
		}
	}

	/// <summary>
	/// Shows the info popup at the click, shifted left when it would run past the frame's right
	/// edge; colour and font arguments are not applied.
	/// </summary>
	private void Popup( int x, int y, Color bgColor, Font font, string txt )
	{
		int posX = x + _txtBoxInfo.Width < pn_Rahmen.Right ? x : pn_Rahmen.Right - _txtBoxInfo.Width;

		_txtBoxInfo.Location = new Point( posX, y );

		_txtBoxInfo.Text = txt;
		_txtBoxInfo.Show();
	}

	/// <summary>
	/// Shows the settings dialog modally, then forces a rebuild so changed settings take effect; a
	/// changed language ends the application after a notice.
	/// </summary>
	private void bt_MainMenu_Click( object sender, EventArgs e )
	{
		string _lang = Settings.GetParam( "lang", TextResources.CurrentLangCode );

		if( _SETTINGS_FRM == null || _SETTINGS_FRM.Disposing )
		{
			_SETTINGS_FRM = new SettingsForm();
			_SETTINGS_FRM.LoadConfig( Settings.GetXmlSource() );
		}

		_SETTINGS_FRM.ShowDialog( this );

		_viewModePrevious = Illustrator.ViewModes.New;

		String _new_lang = Settings.GetParam( "lang", TextResources.CurrentLangCode );

		if( !_lang.Equals( _new_lang ) )
		{
			MessageBox.Show(TextResources.GetText(2166, "Sprachwechsel! Bitte PriveRex neu starten!"));
			Application.ExitThread();
			MainApp.Exit(MainApp.ExitCode.Ok);
		}

	}

	/// <summary>
	/// Any click on the box hides it.
	/// </summary>
	private void lb_InfringementMax_MouseDown( object sender, MouseEventArgs e )
	{
		lb_InfringementMax.Visible = false;
	}

	/// <summary>
	/// Used by both the infringement and scheduler boxes; a click hides only the infringement box.
	/// </summary>
	private void tbUebertretung_MouseDown( object sender, MouseEventArgs e )
	{
		tbUebertretung.Visible = false;
	}

	/// <summary>
	/// Subtracts one minute; setting the text fires anzVon_TextChanged, which moves the selection.
	/// "00:00" becomes "23:59", since only hours and minutes are kept; text that does not parse
	/// becomes "00:00".
	/// </summary>
	private void bt_anzVonM_Click( object sender, EventArgs e )
	{
		try
		{
			anzVon.Text =
				string.Format( "{0:HH:mm}", DateTime.Parse( anzVon.Text ).AddMinutes( -1 ) );
		}
		catch
		{
			anzVon.Text = "00:00";
		}
	}

	/// <summary>
	/// Adds one minute, with the same wrap at midnight and the same "00:00" fallback.
	/// </summary>
	private void bt_anzVonP_Click( object sender, EventArgs e )
	{
		try
		{
			anzVon.Text =
				string.Format( "{0:HH:mm}", DateTime.Parse( anzVon.Text ).AddMinutes( 1 ) );
		}
		catch
		{
			anzVon.Text = "00:00";
		}
	}

	/// <summary>
	/// The end box counterpart: minus one minute, with the same wrap and fallback.
	/// </summary>
	private void bt_anzBisM_Click( object sender, EventArgs e )
	{
		try
		{
			anzBis.Text =
				string.Format( "{0:HH:mm}", DateTime.Parse( anzBis.Text ).AddMinutes( -1 ) );
		}
		catch
		{
			anzBis.Text = "00:00";
		}
	}

	/// <summary>
	/// Plus one minute for the end box, with the same wrap and fallback.
	/// </summary>
	private void bt_anzBisP_Click( object sender, EventArgs e )
	{
		try
		{
			anzBis.Text =
				string.Format( "{0:HH:mm}", DateTime.Parse( anzBis.Text ).AddMinutes( 1 ) );
		}
		catch
		{
			anzBis.Text = "00:00";
		}
	}


	/// <summary>
	/// Handles text changes in both the from and to boxes: once both hold at least five characters
	/// such as "08:30", it rebuilds the selection from them, updates duration and sums and redraws.
	/// </summary>
	private void anzVon_TextChanged( object sender, EventArgs e )
	{
		if(_semafore_VonBis)
		{
			return;
		}

		TimeSpan dauer;

		if(anzVon.Text.Length < 5)
		{
			return;
		}
		if(anzBis.Text.Length < 5)
		{
			return;
		}

		int day, month, year, hour, minute;
		// Both times are put on the start's day, so an end earlier than the start gives a negative
		// duration and a span over midnight cannot be entered here.
		DateTime datum = _cAnfang.Date;
		day = datum.Day;
		month = datum.Month;
		year = datum.Year;

		// A text that is no time of day, such as "ab:cd" or "25:00", is left until it is mended.
		try
		{
			hour = int.Parse(anzVon.Text.Substring(0, 2));
			minute = int.Parse(anzVon.Text.Substring(3, 2));
			this._cAnfang = new DateTime(year, month, day, hour, minute, 0);

			hour = int.Parse(anzBis.Text.Substring(0, 2));
			minute = int.Parse(anzBis.Text.Substring(3, 2));
			this._cEnde = new DateTime(year, month, day, hour, minute, 0);
		}
		catch
		{
			return;
		}

		dauer = this._cEnde - this._cAnfang;
		this.tx_Duration.Text = String.Format( "{0:0}:{1:00}", (int)dauer.TotalHours, dauer.Minutes );

		Instant_display();
		this.set_cursorLine();
		this.pn_zf.Invalidate();
	}

	/// <summary>
	/// Deletes manual events for a point or a range; the replace dialog calls it through a
	/// delegate, and it works like the delete button with the times passed in.
	/// </summary>
	private void DeleteManualCorrection(DateTime startDTime, DateTime endDTime)
	{
		Event _event;
		bool delPreviousEvents;

		// Point case: looks only at the selected day, removes manual events at exactly that
		// instant, or else the nearest earlier manual event.
		if( startDTime == endDTime )
		{
			_events.SetFilter( EventTypes.New, EventSubtypes.DriverDrive, EventSubtypes.DriverWork, EventSubtypes.DriverStandby,
				EventSubtypes.DriverPause, EventSubtypes.TeamDrive, EventSubtypes.TeamStandby, EventSubtypes.TeamWork);
			_events._fromDate = startDTime.Date.ToUniversalTime();
			_events._toDate = _events._fromDate.AddDays( 1 );

			_event = new Event();

			// Without an event at or after the time, the last event of the day is taken if it is
			// not later than the time; the GetNext moves the cursor past it again.
			if( (_event = _events.MoveFirst( startDTime.ToUniversalTime() )) == null )
			{
				_events.MoveLast();
				if( (_event = _events.GetPrevious()) != null )
				{
					if( _event.DateTime > startDTime.ToUniversalTime() )
						_event = null;

					_events.GetNext();
				}
			}
			if(_event != null)
			{
				delPreviousEvents = false;

				while( _event != null &&
					_event.DateTime == startDTime.ToUniversalTime() )
				{
					// Events of the two recorded types are kept; any other event at this instant
					// is removed and the cursor moves on by itself.
					if( _event.EventType != EventTypes.DriverActivityChange && _event.EventType != EventTypes.CurrentCardActivityChangeBeforePowerDown )
					{
						_events.Remove();

						_event = _events.GetActual();

						delPreviousEvents = true;
					}
					else
					{
						_events.GetNext();
						_event = _events.GetActual();
					}
				}

				// Once something at the instant was removed, the work is done.
				if( delPreviousEvents )
				{
					_viewModePrevious = Illustrator.ViewModes.New;
					pn_zf.Invalidate();

					return;
				}

				// Walks back past recorded events to the nearest earlier other event and removes
				// it at the cursor.
				_event = _events.GetPrevious();
				while( _event != null && ( _event.EventType == EventTypes.DriverActivityChange || _event.EventType == EventTypes.CurrentCardActivityChangeBeforePowerDown ) )
				{
					_event = _events.GetPrevious();
				}

				if( _event == null)
				{
					MessageBox.Show(TextResources.GetText(1411, "Kann nichts löschen!"));
					return;
				}
				else
				{
					if( _event.EventType != EventTypes.DriverActivityChange && _event.EventType != EventTypes.CurrentCardActivityChangeBeforePowerDown )
					{
						_events.Remove();
					}
				}

				_viewModePrevious = Illustrator.ViewModes.New;
				pn_zf.Invalidate();
			}
			else
			{
				MessageBox.Show(
					TextResources.GetText(1412, "Kann nichts löschen (Ereignisse vom digitalen Tachografen können nicht gelöscht werden)"));
			}

			return;
		}

		// Range case: removes every event of type NewEvent or above between the two times
		// inclusive, keeping the lower types.
		_events.SetFilter( EventTypes.New, EventSubtypes.DriverDrive, EventSubtypes.DriverWork, EventSubtypes.DriverStandby,
			EventSubtypes.DriverPause, EventSubtypes.TeamDrive, EventSubtypes.TeamStandby, EventSubtypes.TeamWork);

		// _fromDate and _toDate are narrowed to the range, and the loop below checks the range
		// itself as well.
		_events._fromDate = startDTime.ToUniversalTime();
		// The sort below puts the events in comparer order before the cursor walk.
		_events._toDate = endDTime.ToUniversalTime();

		_events.Sort(new EventComparer());

		_events.MoveFirst();
		Event ev = _events.GetActual();
		while(ev != null)
		{
			if(ev.DateTime >= startDTime.ToUniversalTime() && ev.DateTime <= endDTime.ToUniversalTime())
			{
				// Remove leaves the cursor on the next event, so only the kept branch calls
				// GetNext.
				if(ev.EventType >= EventTypes.NewEvent)
					_events.Remove();
				else
					_events.GetNext();
			}
			else
			{
				_events.GetNext();
			}
			ev = _events.GetActual();
		}

		pn_zf.Invalidate();
	}

	/// <summary>
	/// For every activity event from startDTime to endDTime whose subtype appears in
	/// originalSubtypes, the subtype at the same index in newSuptypes is applied. Both lists must
	/// have the same order and length.
	/// </summary>
	private void SetActivityInPeriod(DateTime startDTime, DateTime endDTime, List<EventSubtypes> originalSubtypes, List<EventSubtypes> newSuptypes, string eventComment)
	{
		// With no events at all nothing is created, and the user is told.
		if(_events.Count == 0)
		{
			MessageBox.Show(this, TextResources.GetText(810, "Das Erstellen von neuen Daten ist hier nicht gestattet!"), MainApp.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.None );
			return;
		}

		// Filter of all activity subtypes plus card withdrawal, the same list setActivity uses.
		EventSubtypes[] drive = { EventSubtypes.DriverPause, EventSubtypes.DriverStandby, EventSubtypes.DriverWork, EventSubtypes.DriverDrive,
			EventSubtypes.CoDriverWork, EventSubtypes.CoDriverPause, EventSubtypes.CoDriverDrive,
			EventSubtypes.CoDriverStandby, EventSubtypes.TeamWork, EventSubtypes.TeamPause,
			EventSubtypes.TeamDrive, EventSubtypes.TeamStandby, EventSubtypes.CoDriverTeamWork,
			EventSubtypes.CoDriverTeamPause, EventSubtypes.CoDriverTeamDrive, EventSubtypes.CoDriverTeamStandby,
			EventSubtypes.DriverCardWithdrawal};

		// The caller's filter is saved and put back at the end.
		EventsCollectionFilter filter = _events.Filter;
		_events.SetFilter( EventTypes.New, drive );

		_events._fromDate = startDTime.ToUniversalTime();
		_events._toDate = endDTime.ToUniversalTime();

		_events.MoveFirst( startDTime.ToUniversalTime() );
		Event firstEvent = _events.GetActual();
		// The upper limit is endDTime, the end the replace dialog gives.
		while( firstEvent != null && firstEvent.DateTime <= endDTime.ToUniversalTime() )
		{
			// Only these four event types are mapped; others are passed over.
			DateTime prevDateTime = firstEvent.DateTime;

			if( firstEvent.EventType == EventTypes.DriverActivityChange || firstEvent.EventType == EventTypes.NewEvent
				|| firstEvent.EventType == EventTypes.CurrentCardActivityChangeBeforePowerDown || firstEvent.EventType == EventTypes.ManualActivityChangesFaultData )
			{
				// Example: originals [DriverWork] and new [DriverPause] make a recorded work event
				// at 09:00 get a manual pause event at 09:00.
				int index = originalSubtypes.IndexOf(firstEvent.EventSubType);

				if( index >= 0)
				{
					// Recorded events stay and a manual event is inserted at the same time; the
					// extra GetNext steps over the inserted event so it is not mapped again.
					if( firstEvent.EventType != EventTypes.ManualActivityChangesFaultData )
					{
						Event newEvent = null;
						newEvent = new Event();
						newEvent.ActuatorIdentification = firstEvent.ActuatorIdentification;
						newEvent.DateTime = firstEvent.DateTime;
						newEvent.EventType = EventTypes.ManualActivityChangesFaultData;
						newEvent.EventSubType = newSuptypes[index];
						newEvent.Comment = eventComment;

						_events.Insert( newEvent );

						firstEvent = _events.GetNext();
					}
					else
					{
						// An existing manual event is changed in place.
						firstEvent.EventSubType = newSuptypes[index];
					}
				}
			}

			firstEvent = _events.GetNext();
		}

		_events.Filter = filter;
		// Restores the filter and re-sorts so the inserted events take their comparer positions.
		_events.Sort(new EventComparer());
		pn_zf.Invalidate();
	}

	/// <summary>
	/// Sets activity type for the selection: a point selection inserts or changes one manual event
	/// at the start; a range also inserts a closing event at the end and removes everything
	/// between.
	/// </summary>
	private void setActivity( EventSubtypes type )
	{
		if( _events.Count == 0)		//Leere Karten bleiben leer
		{
			MessageBox.Show(this, TextResources.GetText(810, "Das Erstellen von neuen Daten ist hier nicht gestattet!"), MainApp.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.None );
			return;
		}

		// A start of DateTime.MinValue means no selection, and nothing changes.
		if( _cAnfang > DateTime.MinValue )
		{
			Event _event;

			EventSubtypes[] drive = { EventSubtypes.DriverPause, EventSubtypes.DriverStandby, EventSubtypes.DriverWork, EventSubtypes.DriverDrive,
										EventSubtypes.CoDriverWork, EventSubtypes.CoDriverPause, EventSubtypes.CoDriverDrive,
										EventSubtypes.CoDriverStandby, EventSubtypes.TeamWork, EventSubtypes.TeamPause,
										EventSubtypes.TeamDrive, EventSubtypes.TeamStandby, EventSubtypes.CoDriverTeamWork,
										EventSubtypes.CoDriverTeamPause, EventSubtypes.CoDriverTeamDrive, EventSubtypes.CoDriverTeamStandby,
										EventSubtypes.DriverCardWithdrawal};

			EventsCollectionFilter filter = _events.Filter;
			_events.SetFilter( EventTypes.New, drive );

			// Only events up to now are visible to the cursor reads below.
			_events._fromDate = DateTime.MinValue;
			_events._toDate = DateTime.Now;

			// Four reads: the event before the end, the event at or after the end, the event at or
			// after the start, and the event before the start.
			_events.MoveFirst( _cEnde.ToUniversalTime() );
			Event previousEvent = _events.GetPrevious();

			Event curEvent = _events.MoveFirst( _cEnde.ToUniversalTime() );

			Event checkEvent = _events.MoveFirst( _cAnfang.ToUniversalTime() );

			Event previousnextEvent = _events.GetPrevious();


			if(checkEvent != null)
			{
				// Changing a recorded drive event needs confirmation, whether it sits exactly at
				// the start or is the block the start falls in.
				if( checkEvent.DateTime == _cAnfang.ToUniversalTime() )
				{
					if( ( checkEvent.EventSubType == EventSubtypes.DriverDrive || checkEvent.EventSubType == EventSubtypes.TeamDrive )
						&& checkEvent.EventType != EventTypes.ManualActivityChangesFaultData &&
						MessageBox.Show( TextResources.GetText(2194, "Fahrt Ereignisse ändern ?"), TextResources.GetText( 312, "Achtung !" ),
						MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation ) == DialogResult.No )
					{
						return;
					}
				}
				else if( previousnextEvent != null )
				{
					if( previousnextEvent.EventSubType == EventSubtypes.DriverDrive || previousnextEvent.EventSubType == EventSubtypes.TeamDrive )
					{
						if( previousnextEvent.EventType != EventTypes.ManualActivityChangesFaultData &&
							MessageBox.Show( TextResources.GetText(2194, "Fahrt Ereignisse ändern ?"), TextResources.GetText( 312, "Achtung !" ),
							MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation ) == DialogResult.No )
						{
							return;
						}
					}
				}
			}

			Event nextEvent = null;

			_isDataSaved = false;

			// A new manual event is inserted unless the event exactly at the start is already a
			// manual one, or a power-down event with a point selection; in those cases it is
			// changed in place.
			if( checkEvent == null || checkEvent.DateTime != _cAnfang.ToUniversalTime() || checkEvent.EventType == EventTypes.DriverActivityChange ||
				(checkEvent.EventType == EventTypes.CurrentCardActivityChangeBeforePowerDown && _cAnfang != _cEnde))
			{
				_event = new Event();
				_event.DateTime = _cAnfang.ToUniversalTime();
				_event.EventType = EventTypes.ManualActivityChangesFaultData;
				_event.EventSubType = type;
				_event.Comment = comboBox_Remarks.Text;

				_events.Insert( _event );
			}
			else
			{
				checkEvent.EventSubType = type;
			}


			// A point selection needs only the one event.
			if( _cAnfang == _cEnde )
			{
				_events.Sort(new EventComparer());
				pn_zf.Invalidate();
				return;
			}

			if(curEvent != null && _cAnfang == _cEnde && curEvent.EventType >= EventTypes.NewEvent &&  curEvent.DateTime == _cEnde.ToUniversalTime())
			{
				curEvent.EventType = EventTypes.ManualActivityChangesFaultData;
				curEvent.EventSubType = type;
				curEvent.Comment = comboBox_Remarks.Text;

				_events.Sort(new EventComparer());
				pn_zf.Invalidate();
				return;
			}

			_events.Sort(new EventComparer());

			// Range: unless an event already sits exactly at the end, a manual event there
			// restores the activity before the end, or a pause when that was a pause or withdrawal
			// or when the start hit an event. Selecting 10:00–11:00 inside a drive from 09:00 as
			// work gives work at 10:00, drive at 11:00, and removes what lies between.
			if( _cEnde > _cAnfang )
			{
				if(curEvent == null || (curEvent != null && curEvent.DateTime != _cEnde.ToUniversalTime()))
				{
					_event = new Event();
					_event.DateTime = _cEnde.ToUniversalTime();
					_event.EventType = EventTypes.ManualActivityChangesFaultData;
					_event.Comment = comboBox_Remarks.Text;

					if(previousEvent != null && previousEvent.EventSubType != EventSubtypes.DriverPause && previousEvent.EventSubType != EventSubtypes.CoDriverPause &&
						previousEvent.EventSubType != EventSubtypes.DriverCardWithdrawal &&
						checkEvent != null && checkEvent.DateTime != _cAnfang.ToUniversalTime())
						_event.EventSubType = previousEvent.EventSubType;
					else
						_event.EventSubType = EventSubtypes.DriverPause;

					_events.Insert( _event );

					HelpersAnalyse.RemoveBetween(_cAnfang, _cEnde, _events);
				}
			}

			_events.Filter = filter;

			_events.Sort(new EventComparer());
			pn_zf.Invalidate();
		}
	}

	/// <summary>
	/// Pause always uses the driver subtype, whatever the team setting.
	/// </summary>
	private void bt_pause_Click( object sender, EventArgs e )
	{
		setActivity(EventSubtypes.DriverPause);
	}

	private void bt_work_Click( object sender, EventArgs e )
	{
		if(_teamEvent)
			setActivity(EventSubtypes.TeamWork);
		else
			setActivity(EventSubtypes.DriverWork);
	}

	/// <summary>
	/// Deletes manual events for the current selection, with the same point and range rules as
	/// DeleteManualCorrection.
	/// </summary>
	private void bt_deleteEv_Click( object sender, EventArgs e )
	{
		Event _event;
		bool delPreviousEvents;

		if( _cAnfang == _cEnde )
		{
			_events.SetFilter( EventTypes.New, EventSubtypes.DriverDrive, EventSubtypes.DriverWork, EventSubtypes.DriverStandby,
				EventSubtypes.DriverPause, EventSubtypes.TeamDrive, EventSubtypes.TeamStandby, EventSubtypes.TeamWork);
			// The point case looks only at the selected day, from local midnight converted to UTC.
			_events._fromDate = _cAnfang.Date.ToUniversalTime();
			_events._toDate = _events._fromDate.AddDays( 1 );

			_event = new Event();

			if( (_event = _events.MoveFirst( _cAnfang.ToUniversalTime() )) == null )
			{
				_events.MoveLast();
				if( (_event = _events.GetPrevious()) != null )
				{
					if( _event.DateTime > _cAnfang.ToUniversalTime() )
						_event = null;

					_events.GetNext();
				}
			}
			if(_event != null)
			{
				delPreviousEvents = false;

				// Removes manual events at exactly the selected instant and keeps the recorded
				// types.
				while( _event != null && _event.DateTime == _cAnfang.ToUniversalTime() )
				{
					if( _event.EventType != EventTypes.DriverActivityChange && _event.EventType != EventTypes.CurrentCardActivityChangeBeforePowerDown )
					{
						_events.Remove();

						_event = _events.GetActual();

						delPreviousEvents = true;
					}
					else
					{
						_events.GetNext();
						_event = _events.GetActual();
					}
				}
				if( delPreviousEvents )
				{
					_viewModePrevious = Illustrator.ViewModes.New;
					pn_zf.Invalidate();

					return;
				}

				// With nothing removed at the instant, the nearest earlier manual event is removed
				// instead.
				_event = _events.GetPrevious();
				while( _event != null && ( _event.EventType == EventTypes.DriverActivityChange || _event.EventType == EventTypes.CurrentCardActivityChangeBeforePowerDown ) )
				{
					_event = _events.GetPrevious();
				}

				if( _event == null)
				{
					MessageBox.Show(TextResources.GetText(1411, "Kann nichts löschen!"));
					return;
				}
				else
				{
					if( _event.EventType != EventTypes.DriverActivityChange && _event.EventType != EventTypes.CurrentCardActivityChangeBeforePowerDown )
					{
						_events.Remove();
					}
				}

				_viewModePrevious = Illustrator.ViewModes.New;
				pn_zf.Invalidate();
			}
			else
			{
				MessageBox.Show(
					TextResources.GetText(1412, "Kann nichts löschen (Ereignisse vom digitalen Tachografen können nicht gelöscht werden)"));
			}
			return;
		}

		// Ausgehend von einer Maus-Selektion der Zeit wird der Bereich von Ereignissen gelöscht
		_events.SetFilter( EventTypes.New, EventSubtypes.DriverDrive, EventSubtypes.DriverWork, EventSubtypes.DriverStandby,
			EventSubtypes.DriverPause, EventSubtypes.TeamDrive, EventSubtypes.TeamStandby, EventSubtypes.TeamWork);
		// Range case: manual events between start and end inclusive are removed.
		_events._fromDate = _cAnfang.ToUniversalTime();
		_events._toDate = _cEnde.ToUniversalTime();

		_events.Sort(new EventComparer());

		_events.MoveFirst();
		Event ev = _events.GetActual();
		while(ev != null)
		{
			if(ev.DateTime >= _cAnfang.ToUniversalTime() && ev.DateTime <= _cEnde.ToUniversalTime())
			{
				if(ev.EventType >= EventTypes.NewEvent)
					_events.Remove();
				else
					_events.GetNext();
			}
			else
			{
				_events.GetNext();
			}
			ev = _events.GetActual();
		}

		pn_zf.Invalidate();
	}

	/// <summary>
	/// Writes the remark box into the first manual correction at exactly the selection start;
	/// without one nothing is stored.
	/// </summary>
	private void comboBox_Remarks_Leave( object sender, EventArgs e )
	{
		_events.SetFilter( EventTypes.New, EventSubtypes.DriverDrive, EventSubtypes.DriverWork, EventSubtypes.DriverStandby, EventSubtypes.DriverPause);
		_events._fromDate = DateTime.MinValue;
		_events._toDate = DateTime.MaxValue;

		_events.MoveFirst( _cAnfang.ToUniversalTime() );
		Event _event = _events.GetActual();
		while( _event != null && _event.DateTime == _cAnfang.ToUniversalTime() )
		{
			if(_event.EventType == EventTypes.ManualActivityChangesFaultData)
			{
				_event.Comment = comboBox_Remarks.Text;
				pn_zf.Invalidate();
				return;
			}
			_event = _events.GetNext();
		}
	}

	/// <summary>
	/// Restarts the 500 ms timer on each keystroke, so the remark is stored only after typing
	/// pauses.
	/// </summary>
	private void comboBox_Remarks_TextChanged( object sender, EventArgs e )
	{
		timer_Anmerkung_changed.Stop();
		timer_Anmerkung_changed.Start();
	}

	/// <summary>
	/// One-shot: stores the remark as if the box had lost focus.
	/// </summary>
	private void timer_Anmerkung_changed_Tick( object sender, EventArgs e )
	{
		timer_Anmerkung_changed.Stop();

		comboBox_Remarks_Leave(null, null);

	}

	/// <summary>
	/// Switches to the detail view, the vehicle variant for vehicle-unit data, and forces a
	/// rebuild; with zoom level 1, pn_Rahmen_Resize no longer fits the drawing to the frame.
	/// </summary>
	private void bt_view1_Click( object sender, EventArgs e )
	{
		bt_view1.BackColor = Color.DarkOrange;
		bt_view2.BackColor = SystemColors.Control;
		bt_view3.BackColor = SystemColors.Control;

		this._viewModePrevious = Illustrator.ViewModes.New;

		this._viewModePrevious = Illustrator.ViewModes.New;

		_viewModeCurrent = Illustrator.ViewModes.CorrectionList;
		if( _currentScanData != null && _currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit  )
		{
			_viewModeCurrent = Illustrator.ViewModes.VuCorrectionList;
		}

		_zoomStufe = 1;

		pn_zf.Invalidate();
	}

	/// <summary>
	/// Switches to the week overview, vehicle variant for vehicle units, with the same rebuild and
	/// zoom level.
	/// </summary>
	private void bt_view2_Click( object sender, EventArgs e )
	{
		bt_view1.BackColor = SystemColors.Control;
		bt_view2.BackColor = Color.DarkOrange;
		bt_view3.BackColor = SystemColors.Control;

		this._viewModePrevious = Illustrator.ViewModes.New;

		_viewModeCurrent = Illustrator.ViewModes.WeekReport;
		if( _currentScanData != null && _currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit  )
		{
			_viewModeCurrent = Illustrator.ViewModes.VuWeekReport;
		}

		_zoomStufe = 1;
		pn_zf.Invalidate();
	}

	/// <summary>
	/// Switches to the correction report, the same for all data kinds.
	/// </summary>
	private void bt_view3_Click( object sender, EventArgs e )
	{
		bt_view1.BackColor = SystemColors.Control;
		bt_view2.BackColor = SystemColors.Control;
		bt_view3.BackColor = Color.DarkOrange;

		this._viewModePrevious = Illustrator.ViewModes.New;
		_viewModeCurrent = Illustrator.ViewModes.CorrectionReport;

		_zoomStufe = 1;

		pn_zf.Invalidate();
	}

	/// <summary>
	/// Prints the current view: picks a printer, applies page settings from the view's settings and
	/// runs GraphDocument, which draws each page through Illustrate.
	/// </summary>
	private void PrintDocument()
	{
		if( _printing )
			return;

		DialogResult result;

		_printing = true;

		GraphDocument document =
			new GraphDocument( new DradeVik.Printing.Illustrator( Illustrate ) );

		// Printer choice: the view's stored printer, else the general one, else a print dialog;
		// cancelling the dialog ends here.
		String lastSelectedPrinter = Settings.GetParam( "selectedPrinter", "" );
		String lastSelectedPrinterPerView = Settings.GetParam( string.Format("selectedPrinter_view{0}", Convert.ToInt32(this._viewModeCurrent)), "" );

		if( !"".Equals( lastSelectedPrinterPerView ) )
		{
			document.PrinterSettings.PrinterName = lastSelectedPrinterPerView;
		}
		else if( !"".Equals( lastSelectedPrinter ) )
		{
			document.PrinterSettings.PrinterName = lastSelectedPrinter;
		}
		else
		{
			PrintDialog pDialog = new PrintDialog();
			pDialog.PrinterSettings = document.PrinterSettings;
			result = pDialog.ShowDialog(this);

			if( result == DialogResult.OK )
			{
				document.PrinterSettings.PrinterName = pDialog.PrinterSettings.PrinterName;
			}
			else
			{
				this._printing = false;
				return;
			}
		}

		// An unknown printer name stops printing; only when no printers are installed is the user
		// told.
		if( !document.PrinterSettings.IsValid)
		{
			//no installed printers
			if( PrinterSettings.InstalledPrinters.Count == 0)
			{
				MessageBox.Show( TextResources.GetText( 1413, "Es konnten keine installierten Drucker auf Ihrem System ermittelt werden.\nSie benötigen für die gewählte Funktion mindestens einen installierten Drucker." ),
					TextResources.GetText( 414, "Keinen Drucker gefunden..." ), MessageBoxButtons.OK,
					MessageBoxIcon.Warning );

				this._printing = false;
				return;
			}
			else
			{
				this._printing = false;

				return;
			}
		}

		// wechselt die Standards von Landscape und Color
		document.DefaultPageSettings.Landscape = Settings.GetParam( "landscape", false );
		// A per-view landscape setting overrides the general one.
		document.DefaultPageSettings.Landscape =
			Settings.GetParam( "landscape_view" + (int)this._viewModeCurrent, document.DefaultPageSettings.Landscape );

		// The grayscale setting is stored the other way round from Color, hence the negations.
		document.DefaultPageSettings.Color = !Settings.GetParam( "printSW", false );
		document.DefaultPageSettings.Color =
			!Settings.GetParam( "printSW_view" + (int)this._viewModeCurrent, !document.DefaultPageSettings.Color );

		if (!document.DefaultPageSettings.Color)
			this._illustrationMode = FormPersonal.IllustrationMode.PrintGrayScale;
		else
			this._illustrationMode = FormPersonal.IllustrationMode.PrintColor;

		#region margins

		// Margins from settings, per view when present, in the units the conversion below expects.
		document.DefaultPageSettings.Margins.Bottom = Settings.GetParam( "border_bottom", 15 );
		document.DefaultPageSettings.Margins.Top = Settings.GetParam( "border_top", 15 );
		document.DefaultPageSettings.Margins.Left = Settings.GetParam( "border_left", 25 );
		document.DefaultPageSettings.Margins.Right = Settings.GetParam( "border_right", 20 );

		document.DefaultPageSettings.Margins.Bottom =
			Settings.GetParam( "border_bottom_view" + (int)this._viewModeCurrent,
			document.DefaultPageSettings.Margins.Bottom );
		document.DefaultPageSettings.Margins.Top =
			Settings.GetParam( "border_top_view" + (int)this._viewModeCurrent,
			document.DefaultPageSettings.Margins.Top );
		document.DefaultPageSettings.Margins.Left =
			Settings.GetParam( "border_left_view" + (int)this._viewModeCurrent,
			document.DefaultPageSettings.Margins.Left );
		document.DefaultPageSettings.Margins.Right =
			Settings.GetParam( "border_right_view" + (int)this._viewModeCurrent,
			document.DefaultPageSettings.Margins.Right );

		// In thousands of an inch, the hundredths and thousandths of the millimeters
		document.DefaultPageSettings.Margins.Bottom =
			PrinterUnitConvert.Convert( document.DefaultPageSettings.Margins.Bottom/10, PrinterUnit.TenthsOfAMillimeter,
			PrinterUnit.ThousandthsOfAnInch) * 10 ;
		// Integer division drops the last digit first: a setting of 25 gives 2, converted to 8
		// thousandths, times 10 gives 80 hundredths of an inch.
		document.DefaultPageSettings.Margins.Top =
			PrinterUnitConvert.Convert( document.DefaultPageSettings.Margins.Top/10, PrinterUnit.TenthsOfAMillimeter,
			PrinterUnit.ThousandthsOfAnInch) * 10;
		document.DefaultPageSettings.Margins.Left =
			PrinterUnitConvert.Convert(document.DefaultPageSettings.Margins.Left / 10, PrinterUnit.TenthsOfAMillimeter,
			PrinterUnit.ThousandthsOfAnInch) * 10;
		document.DefaultPageSettings.Margins.Right =
			PrinterUnitConvert.Convert( document.DefaultPageSettings.Margins.Right / 10, PrinterUnit.TenthsOfAMillimeter,
			PrinterUnit.ThousandthsOfAnInch) * 10;
		#endregion
		// StandardPrintController prints without the framework's own progress dialog;
		// PrinterStatusDialog shows progress instead.
		document.PrintController = new StandardPrintController();

		result = DialogResult.OK;
		if( result == DialogResult.OK )
		{
			try
			{
				// Page estimate: drawing height over one page's body height, plus one.
				_statusDialog = new PrinterStatusDialog(-1, 0);
				this._statusDialog.setMax(
					this.pn_zf.Size.Height / document.PageSettings.BodyArea.Height + 1, this._illustrator.NumberOfDays );
				_statusDialog.updatePrinterSiteStatus( 1, 0 );
				_statusDialog.Show();

				// Lets the status dialog paint before Print blocks this thread.
				Application.DoEvents();
				document.Print();
			}
			finally
			{
				// The flag is cleared and the dialog disposed whether or not printing throws.
				_printing = false;

				if( _statusDialog != null && !_statusDialog.Disposing )
				{
					_statusDialog.Dispose();
				}
			}
		}
	}

	/// <summary>
	/// Prints only when registered, then restores the drawing's size, since Illustrate changes zoom
	/// and height while printing.
	/// </summary>
	private void bt_print_Click( object sender, EventArgs e )
	{
		//Kein Druck wenn Freischaltung fehlt
		if(Licenceing.CheckRegistredAll() == false)
		{
			System.Windows.Forms.MessageBox.Show(_textNotRegistred);
			return;
		}

		Rectangle bounds;

		Point p = pn_zf.Location;
		bounds = new Rectangle( p.X, pn_zf.Location.Y, pn_zf.Width, pn_zf.Height );

		this.PrintDocument();

		pn_zf.Width = bounds.Width;
		pn_zf.Height = bounds.Height;
		pn_zf.Invalidate(bounds);
		pn_Rahmen.Invalidate();
	}

	/// <summary>
	/// Writes the current scan data to path, picking the format from the ending; an unknown ending
	/// or a failed write shows a message and returns false.
	/// </summary>
	public bool SaveToFile( string path )
	{

		Cursor.Current = Cursors.WaitCursor;

		if (!Directory.Exists(System.IO.Path.GetDirectoryName(path)))
			Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));

		TransFile transFile = new TransFile( _currentScanData );

		bool ret = true;

		String errorText = String.Empty;

		// Endings are compared in lower case, so "X.DDD" and "x.ddd" both go to the Annex writer.
		if(path.ToLower().EndsWith(EXT_ANNEX1B.ToLower()) || path.ToLower().EndsWith("tgd") || path.ToLower().EndsWith("c1b") || path.ToLower().EndsWith("v1b"))
		{
			ret = transFile.SaveFileAnnex1b(path);
		}
		else if(path.ToLower().EndsWith(EXT_SP.ToLower()))
		{
			ret = transFile.SaveFile(path);
		}
		else
		{
			// The error names the text after the last dot, e.g. "xls" for "report.xls".
			String[] tmp = path.Split(".".ToCharArray());
			errorText = TextResources.GetText(1415, "Unzulässige Endung {0}", tmp[tmp.Length - 1]);
			ret = false;
		}

		Cursor.Current = Cursors.Default;

		if(ret == false)
		{
			errorText = TextResources.GetText(1372, "Datei \"{0}\" kann nicht gespeichert werden!", path) + System.Environment.NewLine + errorText;

			MessageBox.Show( errorText, TextResources.GetText( 419, "Kartenfile speichern" ),
				MessageBoxButtons.OK, MessageBoxIcon.Question );
		}

		Cursor.Current = Cursors.Default;

		return ret;

	}

	/// <summary>
	/// Returns false when nothing was scanned; otherwise saves into the archive folder structure.
	/// </summary>
	private bool SaveToDefaultFile()
	{
		if( _currentScanData == null )
			return false;

		return SaveToDefaultFolderStructure( _currentScanData );
	}

	/// <summary>
	/// Saves under archive\current year\drivers\surname first name, creating each missing folder;
	/// any folder that cannot be created shows an access message.
	/// </summary>
	private bool SaveToDefaultFolderStructure( ScanData data )
	{
		Scripting.FileSystemObject fso = new FileSystemObjectClass();
		String drivers = String.Empty;
		String year = DateTime.Today.Year.ToString();

		drivers = MainApp.CardArchiveDir.FullName + "\\" + year + "\\drivers";
		try
		{
			if( ! fso.FolderExists( MainApp.CardArchiveDir.FullName ) )
			{
				fso.CreateFolder( MainApp.CardArchiveDir.FullName );
			}

			if( ! fso.FolderExists( MainApp.CardArchiveDir.FullName + "\\" + year ))
			{
				fso.CreateFolder( MainApp.CardArchiveDir.FullName + "\\" + year );
			}

			if( ! fso.FolderExists( drivers ) )
			{
				fso.CreateFolder( drivers );
			}
		}
		catch
		{
			MessageBox.Show( TextResources.GetText( 1053, "Sie haben keine Zugriffsberechtigung auf den Kartenarchiv-Ordner!\n\nBitte wenden Sie sich an Ihren EDV-Support." ),
				TextResources.GetText( 1203, "Speicherfehler" ), MessageBoxButtons.OK, MessageBoxIcon.Error );

			return false;
		}

		String name;
		try
		{
			// When the first driver cannot be read, nothing is saved.
			name = data.Drivers[0].SurName;
		}
		catch
		{
			return false;
		}
		// A surname starting with "? " loses those two characters.
		if( name.StartsWith( "? " ) )
		{
			name = name.Substring( 2 );
		}

		name = name + " " + data.Drivers[0].FirstName;

		// Characters not allowed in file names become "_", so "A/B" gives "A_B".
		foreach( char c in System.IO.Path.GetInvalidFileNameChars() )
		{
			name = name.Replace( c, '_' );
		}

		String newFolder = drivers + "\\" + name;

		// The resolved folder must lie inside the drivers folder; a name resolving elsewhere is
		// not saved.
		String driversRoot = System.IO.Path.GetFullPath( drivers ).TrimEnd( '\\' ) + "\\";
		if( !System.IO.Path.GetFullPath( newFolder ).StartsWith( driversRoot, StringComparison.OrdinalIgnoreCase ) )
		{
			return false;
		}

		// A failed folder creation shows the message but still tries to save the file.
		try
		{
			if( ! fso.FolderExists( newFolder ) )
			{
				fso.CreateFolder( newFolder );
			}
		}
		catch
		{
			MessageBox.Show( TextResources.GetText( 1053, "Sie haben keine Zugriffsberechtigung auf den Kartenarchiv-Ordner!\n\nBitte wenden Sie sich an Ihren EDV-Support." ),
				TextResources.GetText( 1203, "Speicherfehler" ), MessageBoxButtons.OK, MessageBoxIcon.Error );

		}

		string fileName = GetFileName();

		return SaveToFile( System.IO.Path.Combine(newFolder, fileName) );
	}

	/// <summary>
	/// Export name variant: French when the language is French and the law index is below 2,
	/// Spanish for Spanish, EU otherwise.
	/// </summary>
	private String GetFileName()
	{
		if(TextResources.CurrentLangCode == "FRA" && Settings.GetParam("CurrentLaw_idx", 0) < 2) //french
			return _currentScanData.GetExportName(ScanData.CountrySpec.FRA);
		else if(TextResources.CurrentLangCode == "SPA") //spanish
			return _currentScanData.GetExportName(ScanData.CountrySpec.SPA);
		else //default
			return _currentScanData.GetExportName(ScanData.CountrySpec.EU);
	}

	/// <summary>
	/// Saves the current data through a file dialog with formats per language and data kind,
	/// remembering the folder and filter index in the registry.
	/// </summary>
	private void bt_save_Click( object sender, EventArgs e )
	{
		if( _currentScanData == null)
		{
			MessageBox.Show(
				TextResources.GetText( 417, "Keine Kartendaten zum Speichern vorhanden!" ) );
			return;
		}

		if( _currentScanData.ReferenceData.Type == ReferenceTypes.CompanyCard  )
		{
			MessageBox.Show(
				TextResources.GetText( 1715, "Unternehmenskarten werden automatisch im Ordner Kartenarchiv im Unterverzeichnis Unternehmenskarten abgelegt." ) );
			return;
		}

		saveFileDialog.Filter = "PriveRex Format (*.FTF)|*.FTF";

		if( CurrentScanData.ReferenceData.Type == ReferenceTypes.CompanyCard )
		{
			saveFileDialog.Filter = "Euro Format (*.DDD)|*.DDD";
		}
		else
		{
			if(TextResources.CurrentLangCode == "FRA" && Settings.GetParam("CurrentLaw_idx", 0) < 2) //french
			{
				//VU or Driver
				if(CurrentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit)
					saveFileDialog.Filter += "|France Format (*.V1B)|*.V1B";
				else
					saveFileDialog.Filter += "|France Format (*.C1B)|*.C1B";
			}else if(TextResources.CurrentLangCode == "SPA") //spanish
				saveFileDialog.Filter += "|Spanish Format (*.TGD)|*.TGD";
			saveFileDialog.Filter += "|Euro Format (*.DDD)|*.DDD";
		}

		// Suggests the export name without its last four characters, e.g. "Name.DDD" becomes
		// "Name".
		saveFileDialog.FileName = GetFileName().Substring(0, GetFileName().Length-4);

		String initialDirectory = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "savePath", MainApp.CardArchiveDir.FullName);
		int filterIndex = (int)( RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "fIndex", 0) );

		// A stored folder that is empty, missing or gone falls back to the card archive.
		if( "".Equals( initialDirectory ) || initialDirectory == null || !Directory.Exists(initialDirectory) )
		{
			initialDirectory = MainApp.CardArchiveDir.FullName;
		}

		saveFileDialog.InitialDirectory = initialDirectory;
		saveFileDialog.DefaultExt = EXT_SP;
		saveFileDialog.FilterIndex = filterIndex;
		saveFileDialog.ValidateNames = true;
		saveFileDialog.AddExtension = true;

		Directory.CreateDirectory(saveFileDialog.InitialDirectory);

		if( saveFileDialog.ShowDialog(this) == DialogResult.OK )
		{
			Cursor.Current = Cursors.WaitCursor;

			String fileName = saveFileDialog.FileName;

            _isDataSaved = SaveToFile(fileName);
            
			// Keeps the folder part for the registry: "C:\a\b.ftf" gives "C:\a", while "C:\b.ftf"
			// keeps "C:\".
			fileName = fileName.Substring( 0, fileName.LastIndexOf( "\\" ) + 1 );

			if( !fileName.EndsWith( @":\") )
			{
				fileName = fileName.Substring( 0, fileName.Length-1 );
			}

			RegistryUtils.WriteValue( RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "fIndex", saveFileDialog.FilterIndex, true );
			RegistryUtils.WriteValue( RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "savePath", fileName, true );

			Cursor.Current = Cursors.Default;
		}
	}

	/// <summary>
	/// Opens a file through a dialog; .ccf files are only recorded for Illustrate, other files are
	/// loaded as scan data with their correction events.
	/// </summary>
	private void ScanFile()
	{
		openFileDialog.Filter = String.Format("Digital Download Data|{0}", String.Join(";", MainApp.FileExtensionsDTCO));
		openFileDialog.Filter += "|" + String.Format("Tacho+ Data|{0}", String.Join(";", MainApp.FileExtensionsTPlus));
		openFileDialog.Filter += "|" + TextResources.GetText(1790, "Alle Dateien") + "(*.*)|*.*";

		String initialDirectory = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "openPath", MainApp.CardArchiveDir.FullName);

		if( "".Equals( initialDirectory ) || initialDirectory == null || !Directory.Exists(initialDirectory) )
		{
			initialDirectory = MainApp.CardArchiveDir.FullName;
		}

		openFileDialog.FileName = "";
		openFileDialog.InitialDirectory = initialDirectory;

		Directory.CreateDirectory(openFileDialog.InitialDirectory);

		if( openFileDialog.ShowDialog(this) == DialogResult.OK )
		{
			String filePath = openFileDialog.FileName;

			Cursor.Current = Cursors.WaitCursor;

			// A .ccf file is not loaded here; Illustrate unpacks it on the next paint, and its
			// path is stored for sendEMail.
			if(filePath.ToLower().EndsWith(".ccf"))
			{
				_ccCardFile = true;
				_ccPath = filePath;

				RegistryUtils.WriteValue( RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "lfccn", filePath, true );
				pn_zf.Invalidate();
				return;
			}
			else
			{
				_ccCardFile = false;
			}
			TransFile transFile = new TransFile();
			try
			{
                if (!transFile.LoadFile(filePath))
				{
					MessageBox.Show(TextResources.GetText(1416, "Ungültiges Kartendatei-Format"));
					return;
				}
			}
			catch(UnknownDataFormat)
			{
				MessageBox.Show( MainApp.MainForm,TextResources.GetText(1590, "Ungültiges Datei-Format"), MainApp.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
				return;
			}
			catch(System.IO.IOException ex)
			{
				MessageBox.Show(ex.Message);
				return;
			}


			// Stores the folder of the file, root kept with its backslash, as the next starting
			// folder.
			filePath = filePath.Substring( 0, filePath.LastIndexOf( "\\" ) + 1 );
			if(!filePath.EndsWith( @":\") )
			{
				filePath = filePath.Substring( 0, filePath.Length-1 );
			}
			RegistryUtils.WriteValue( RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "openPath",
				filePath, true );

			// Beamtenkarte? Check: Existieren Events bzw. Ereigniswert?
			if( transFile.ScanData != null )
			{
				// A driver card with no events loads anyway after a notice.
				if( transFile.ScanData.ReferenceData.Type == ReferenceTypes.DriverCard &&
					transFile.ScanData.Events.Count == 0 )
				{
					MessageBox.Show( TextResources.GetText( 1942, "Diese Karte hat keine auswertbaren Daten, es könnte eine noch nie benutzte Karte sein." ) );
				}

				if( transFile.ScanData != null )
				{
					bt_Handeingabe.Enabled = true;

					_currentScanData = transFile.ScanData;
					_events = transFile.ScanData.Events;

					// Correction events from the file are added to the scanned ones and sorted in
					// below.
					foreach(Event ev in transFile.CorrectionEvents)
					{
						_events.Add(ev);
					}
				}
			}

			if( _events.Count > 0 )
			{

				_events.Sort(new EventComparer());

				// Searches back from the newest event for the last activity event, and unless it is
				// a break a card withdrawal event is added at its time.
				int nNr = _events.Count-1;
				Event _event1 = _events.GetEvent( nNr );
				while( _event1 != null && !( _event1.EventSubType == EventSubtypes.DriverDrive || _event1.EventSubType == EventSubtypes.DriverWork || _event1.EventSubType == EventSubtypes.DriverStandby ||
					_event1.EventSubType == EventSubtypes.DriverPause || _event1.EventSubType == EventSubtypes.TeamDrive || _event1.EventSubType == EventSubtypes.TeamWork ||
					_event1.EventSubType == EventSubtypes.TeamStandby || _event1.EventSubType == EventSubtypes.TeamPause || _event1.EventSubType == EventSubtypes.CoDriverDrive ||
					_event1.EventSubType == EventSubtypes.CoDriverWork || _event1.EventSubType == EventSubtypes.CoDriverStandby ||
					_event1.EventSubType == EventSubtypes.CoDriverPause) )
				{
					_event1 = _events.GetEvent( nNr-- );
				}

				if( _event1 != null )
				{
					// When the newest activity is not a break, a card withdrawal event at its
					// start time is added; a drive starting at 17:40 as the last activity gets a
					// withdrawal at 17:40.
					if(_event1.EventSubType != EventSubtypes.DriverPause && _event1.EventSubType != EventSubtypes.TeamPause && _event1.EventSubType != EventSubtypes.CoDriverPause)
					{
						DateTime datum = _event1.DateTime;
						Event _newEvent = new Event();
						_newEvent.DateTime = datum;
						_newEvent.EventType = EventTypes.CurrentCardActivityChangeBeforePowerDown;
						_newEvent.EventSubType = EventSubtypes.DriverCardWithdrawal;
						_newEvent.Actuator = _event1.Actuator;
						_newEvent.EventSource = _event1.EventSource;
					    _events.Add( _newEvent );
					}

				}
			}

			// New data resets the date to follow the data and rebuilds the view.
			this._userChanged_anzDatum = false;

			this._viewModePrevious = Illustrator.ViewModes.New;
			_viewModeCurrent = Illustrator.ViewModes.CorrectionList;
			if( _currentScanData != null && _currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit  )
			{
				_viewModeCurrent = Illustrator.ViewModes.VuCorrectionList;
			}

			pn_zf.Invalidate();
		}
	}

	/// <summary>
	/// Scan called by batch Interface
	/// </summary>
	public void ScanFileShowTree(string path)
	{
		// Loads the file, then shows the raw data tree for it.
		ScanFile(path);
		ShowTreeView();
	}

	/// <summary>
	/// Loads a file without a dialog; the events are replaced only when the file yields scan data,
	/// and the view is reset either way.
	/// </summary>
	public void ScanFile(string path)
	{
		Application.DoEvents();

		TransFile transFile = new TransFile();
		try
		{
			if (!transFile.LoadFile(path))
			{
				System.Windows.Forms.MessageBox.Show(TextResources.GetText(1416, "Ungültiges Kartendatei-Format"));
				return;
			}
		}
		catch(UnknownDataFormat)
		{
			System.Windows.Forms.MessageBox.Show(MainApp.MainForm,TextResources.GetText(1590, "Ungültiges Datei-Format"), MainApp.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error );
			return;
		}
		catch(System.IO.IOException ex)
		{
			System.Windows.Forms.MessageBox.Show(ex.Message);
			return;
		}

		if(path.Length > 0)
		{
			path = path.Substring( 0, path.LastIndexOf( "\\" ) + 1 );
			if(!path.EndsWith( @":\") )
			{
				path = path.Substring( 0, path.Length-1 );
			}
		}

		Application.DoEvents();

		if( transFile.ScanData != null)
		{
			bt_Handeingabe.Enabled = true;

			_currentScanData = transFile.ScanData;
			_events = transFile.ScanData.Events;
			foreach(Event ev in transFile.CorrectionEvents)
			{
				_events.Add(ev);
			}

			_events.Sort(new EventComparer());
		}

		_userChanged_anzDatum = false;

		_viewModePrevious = Illustrator.ViewModes.New;
		_viewModeCurrent = Illustrator.ViewModes.CorrectionList;
		if( _currentScanData != null && _currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit  )
		{
			_viewModeCurrent = Illustrator.ViewModes.VuCorrectionList;
		}
		pn_zf.Invalidate();
	}

	/// <summary>
	/// Parses the raw reference data and shows it as a tree; any error is swallowed and no window
	/// appears.
	/// </summary>
	private void ShowTreeView()
	{
		if( _currentScanData != null)
		{
			try
			{
				DradeVik.Tplus.Reader.TreeViewForm treeViewForm = new DradeVik.Tplus.Reader.TreeViewForm();

				DradeVik.Tplus.Reader.Parser parser = new DradeVik.Tplus.Reader.Parser();
				parser.Debug = true;

				parser.read((byte[])_currentScanData.ReferenceData.Data);

				parser.AddReaderEvents();

				DradeVik.Tplus.Reader.BufferStructure.RootNode rootNode = parser.GetTreeRoot();

				treeViewForm.AttachTreeNode(rootNode);

				treeViewForm.Show();
			}
			catch(Exception)
			{
			}
		}
	}

	/// <summary>
	/// Batch mode: parses the input file, any error ending the process, loads the events and then
	/// hands over to SaveToFileBatch.
	/// </summary>
	private void ScanFileBatch()
	{
		string path = MainApp.InputFile;

		TransFile transFile = new TransFile();
		try
		{
			transFile.ParseFile(path, null);		//null = kein callback event für den asynchronen Dateireader
		}
		catch(UnknownDataFormat)
		{
			System.Windows.Forms.MessageBox.Show(TextResources.GetText(1416, "Ungültiges Kartendatei-Format"));
			Environment.Exit(0);
			return;
		}
		catch(System.IO.IOException ex)
		{
			System.Windows.Forms.MessageBox.Show(ex.Message);
			Environment.Exit(0);
			return;
		}

		_currentScanData = transFile.ScanData;
		_events = transFile.ScanData.Events;
		foreach(Event ev in transFile.CorrectionEvents)
		{
			_events.Add(ev);
		}
		_events.Sort(new EventComparer());

		_viewModePrevious = Illustrator.ViewModes.New;
		_viewModeCurrent = Illustrator.ViewModes.CorrectionList;
		if( _currentScanData != null && _currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit  )
		{
			_viewModeCurrent = Illustrator.ViewModes.VuCorrectionList;
		}
		pn_zf.Invalidate();

		path = MainApp.OutputFile;
		SaveToFileBatch(path);
	}

	/// <summary>
	/// Ends the process with exit code 0 after the cursor handling.
	/// </summary>
	private void SaveToFileBatch( string path )
	{
		Cursor.Current = Cursors.WaitCursor;

		TransFile transFile = new TransFile( _currentScanData );

		bool ret = true;

		string msg = "Datei " + path + " kann nicht gespeichert werden!";

		Cursor.Current = Cursors.Default;

		if( !ret )
		{
			MessageBox.Show( msg,
				TextResources.GetText( 419, "Kartenfile speichern" ),
				MessageBoxButtons.OK, MessageBoxIcon.Question );
		}

		Cursor.Current = Cursors.Default;

		Environment.Exit(0);
	}

	/// <summary>
	/// Clears the selection, then opens a file.
	/// </summary>
	private void bt_open_Click(object sender, EventArgs e)
	{
		_cEnde = DateTime.MinValue;			// Selektion
		_cAnfang = DateTime.MinValue;
		pn_cursorLine.Visible = false;

		ScanFile();			// manuelles Holen der Karte oder Datei
	}

	public ScanData CurrentScanData
	{
		get
		{
			return this._currentScanData;
		}
	}

	/// <summary>
	/// Mails a company card file found in the archive folder under the program folder.
	/// </summary>
	private void sendCompanyCardEMail(String file)
	{
		String filePath = Path.Combine(Application.StartupPath, TextResources.GetText( 144, "KartenArchiv" ));
		filePath = Path.Combine(filePath, file);

		String message = TextResources.GetText(1773, "Tplus Unternehmenskartendatei");
		message += ":  " + Settings.GetParam( "company", "" );

		FormMail mail = new FormMail(filePath, message);

		Cursor.Current = Cursors.WaitCursor;
		mail.ShowDialog();

		Cursor.Current = Cursors.Default;
	}

	/// <summary>
	/// Mails the opened company card file when one is recorded; otherwise saves the current data
	/// under the archive folder and mails it, deleting the file afterwards.
	/// </summary>
	private void sendEMail()
	{

		if(!"".Equals( (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "lfccn", "") ))
		{
			sendCompanyCardEMail( (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "lfccn", "") );
			return;
		}

		if( _currentScanData == null)
		{
			MessageBox.Show(
				TextResources.GetText( 420, "Keine Kartendaten zum Versenden vorhanden!" ) );
			return;
		}

		String filePath;
		String fileName = "";

		fileName = GetFileName();

		// Spaces, slashes and colons become "_", so "A B:1" gives "A_B_1".
		fileName = fileName.Trim();
		fileName = fileName.Replace(" ", "_");
		fileName = fileName.Replace("\\", "_");
		fileName = fileName.Replace("/", "_");
		fileName = fileName.Replace(":", "_");

		filePath = Path.Combine(Application.StartupPath, TextResources.GetText( 144, "KartenArchiv" ));
		filePath = Path.Combine(filePath, fileName);

		SaveToFile( filePath );

		String message = TextResources.GetText(421, "Tplus Fahrerkartendatei");
		if( _currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit  )
		{
			message = TextResources.GetText(1123, "Tplus Fahrzeugdatei");
		}

		message += ":  " + Settings.GetParam( "company", "" );

		FormMail mail = new FormMail(filePath, message);

		Cursor.Current = Cursors.WaitCursor;
		mail.ShowDialog();

		try
		{
			File.Delete(filePath);
		}
		catch
		{
		}

		Cursor.Current = Cursors.Default;
	}

	private void bt_email_Click( object sender, EventArgs e )
	{
		sendEMail();
	}

	private void bt_end_Click( object sender, EventArgs e )
	{
		this.Close();
	}

	/// <summary>
	/// Asks before closing only when there are events and they are unsaved; cancelling keeps the
	/// window open.
	/// </summary>
	private void FormPersonal_Closing( object sender, System.ComponentModel.CancelEventArgs e )
	{
		if( _events.Count > 0 && !_isDataSaved )
		{
			string text = TextResources.GetText( 2232, "Fenster schliessen ohne Daten zu speichern ?" );

			if( MessageBox.Show( text, TextResources.GetText( 312, "Achtung !" ), MessageBoxButtons.OKCancel ) != DialogResult.OK )
				e.Cancel = true;
		}
	}

	/// <summary>
	/// Adds the events of the manual input dialog to _events after OK and forces a rebuild.
	/// </summary>
	private void bt_Handeingabe_Click( object sender, EventArgs e )
	{
		FormHandinput _hand_input = new FormHandinput();
		_hand_input.ShowDialog( this );

		if( _hand_input.DialogResult == DialogResult.OK )
		{
			// The dialog's collection gets a full date range before enumeration.
			_hand_input.NewEvents.SetFilter( EventTypes.New, new EventSubtypes[1] );
			_hand_input.NewEvents._fromDate = DateTime.MinValue;
			_hand_input.NewEvents._toDate = DateTime.MaxValue;

			foreach( Event _event in _hand_input.NewEvents )
			{
				_events.Add( _event );
			}
			_viewModePrevious = Illustrator.ViewModes.New;
			pn_zf.Invalidate();
		}
		_hand_input.Dispose();
	}

	/// <summary>
	/// On showing, subscribes to the scanner, hides its dialog at once and starts the splash timer;
	/// on hiding, disposes the scan dialog.
	/// </summary>
	private void FormPersonal_VisibleChanged( object sender, EventArgs e )
	{
		if( this.Visible )
		{
			ScanCard();

			CardReaderForm.Hide();

			timer_splash.Start();
		}
		else
		{
			CardReaderForm.Dispose();
		}
	}

	private void OnMouseLeave_txtBoxInfo( object sender, EventArgs e )
	{
		_txtBoxInfo.Hide();
	}

	/// <summary>
	/// On Enter, accepts d.m.yyyy: one-digit day and month get a leading zero, e.g. 3.4 becomes
	/// 03.04, and the year must have four digits and be at least 2005.
	/// </summary>
	private void anzDatum_KeyPress( object sender, KeyPressEventArgs e )
	{
		if( e.KeyChar == '\x000D' )
		{
			String o, d, m, y, v;
			String[] datum;

			o = this.anzDatum.Text.ToString();

			datum = o.Split( '.' );
			v = null;
			try
			{
				d = datum[ 0 ];
				m = datum[ 1 ];
				y = datum[ 2 ];

				if( d.Length == 1 )
					d = "0" + d;

				if( m.Length == 1 )
					m = "0" + m;

				if( y.Length != 4 || int.Parse( y ) < 2005 )
					throw new Exception( "Ungültiges Format Jahr" );

				v = d + "." + m + "." + y;
			}
			catch (Exception)
			{
				MessageBox.Show( "Bitte geben Sie ein gültiges Datum im Format dd.mm.yyyy ein",
					"Datumsformat", MessageBoxButtons.OK, MessageBoxIcon.Exclamation );
			}

			// After a bad date v is still null, so Parse fails here and the text stays unchanged.
			try
			{
				this.anzDatum.Text =
					string.Format( "{0:d}", DateTime.Parse( v ) );
				_userChanged_anzDatum = true;

				this.pn_zf.Invalidate();
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// A click selects the whole date text when nothing is selected, and clears the selection
	/// otherwise.
	/// </summary>
	private void anzDatum_MouseDown( object sender, MouseEventArgs e )
	{
		if( anzDatum.SelectedText == "" )
		{
			anzDatum.SelectionStart = 0;
			anzDatum.SelectionLength = anzDatum.TextLength;
			this.anzDatum.Select();
		}
		else
		{
			anzDatum.SelectionLength = 0;
		}
	}

	/// <summary>
	/// Enter moves focus away, so the end time takes effect like any other edit.
	/// </summary>
	private void anzBis_KeyPress( object sender, KeyPressEventArgs e )
	{
		if( e.KeyChar == '\x000D' )
		{
			pn_Rahmen.Focus();
		}
	}

	/// <summary>
	/// Restores window bounds from the registry; a licence of type 19 that is not deleted hides the
	/// manual input, view and download-key buttons, and the remaining buttons are compacted.
	/// </summary>
	private void FormPersonal_Load( object sender, EventArgs e )
	{
		String startValue = (string)RegistryUtils.ReadValue(RegistryRootKeys.HKEY_CURRENT_USER, "Software\\Dradevik\\PriveRex", "dimensionsP",
			"0;0;780;556");

		String[] dimension = startValue.Split(';');

		if(dimension.Length == 4)
		{
			this.Left = int.Parse(dimension[0]);
			this.Top = int.Parse(dimension[1]);
			this.Width = int.Parse(dimension[2]);
			this.Height = int.Parse(dimension[3]);
		}
		else
		{
			// Reached only when the stored value has not four parts; it centres using the current
			// size before setting 780 × 556.
			this.Left = (int)System.Windows.Forms.Screen.GetWorkingArea(this).Width/2 - this.Width/2;
			this.Top = (int)System.Windows.Forms.Screen.GetWorkingArea(this).Height/2 - this.Height/2;
			this.Width = 780;
			this.Height = 556;
		}

		foreach(Licence l in Licenceing.AllLicences)
		{
			if(l.LicenceType == 19 && l.Deleted == false)
			{
				bt_Handeingabe.Visible = false;
				bt_view1.Visible = false;
				bt_view2.Visible = false;
				bt_view3.Visible = false;
				button_DK.Visible = false;
				break;
			}
		}
		sortButtons(panel_menu);
	}

	/// <summary>
	/// Button sortierung
	/// </summary>
	/// <param name="container">Container mit den Buttons deren Position sortiert werden soll</param>
	private void sortButtons(Control container)
	{
		// Closes gaps left by hidden buttons in the menu panel: each distinct top maps to the
		// first top plus its rank times 32, so tops 0, 64 and 128 become 0, 32 and 64. Every
		// control in the container must be a Button, and at least one must be visible.
		if(container.Name.Contains("panel_menu"))
		{
			ArrayList topList = new ArrayList();
			foreach(Button b in container.Controls)
			{
				if(b.Visible)
				{
					topList.Add(b.Top);
				}
			}
			topList.Sort();
			int height = 32;
			Hashtable bTopPosTable = new Hashtable(topList.Count);
			bTopPosTable.Add(topList[0], topList[0]);
			for(int i=1; i<topList.Count; i++)
			{
				if(!bTopPosTable.ContainsKey(topList[i]))
					bTopPosTable.Add(topList[i], (int)topList[0] + i*height);
			}
			foreach(Button bt in container.Controls)
			{
				if(bt.Visible)
				{
					int oldTop = bt.Top;
					// Buttons sharing a top are stacked: the first gets the mapped value and the
					// table moves on by 32 for the next one.
					bt.Top = (int)bTopPosTable[oldTop];
					bTopPosTable[oldTop] = bt.Top + height;
					bt.Left = 0;
				}
			}
		}
	}

	#region events
	/// <summary>
	/// Shows the download-key dialog; any error is shown as a message.
	/// </summary>
	private void button_DK_Click( object sender, EventArgs e )
	{
		try
		{
			ArchiveDKPersonal dk = new ArchiveDKPersonal();
			dk.ShowDialog(this);
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
		}
	}

	private void folgetagNormal_Click( object sender, EventArgs e )
	{

	}

	private void folgetagMitternacht_Click( object sender, EventArgs e )
	{

	}

	/// <summary>
	/// Adds both events and re-sorts, which puts a follow flag ahead of events in its minute.
	/// </summary>
	private void RegisterFollowFlag(Event eve1, Event eve2)
	{
		_events.Add( eve1 );
		_events.Add( eve2 );

		_events.Sort(new EventComparer());
		pn_zf.Invalidate();
	}

	#endregion

	private void button_exit_Click( object sender, EventArgs e )
	{
		this.Close();
	}

	#region button_explore
	private void button_explore_Click( object sender, EventArgs e )
	{
		ShowTreeView();
	}
	#endregion

	/// <summary>
	/// Redraws when the scan dialog is hidden, so data registered through it appears.
	/// </summary>
	private void CardReaderForm_VisibleChanged(object sender, EventArgs e)
	{
		// Fenster verborgen denn repaint, Kartendaten wurden registriert
		if(sender.GetType() == typeof(ScanForm) && ! ((ScanForm)sender).Visible)
		{
			pn_zf.Invalidate();
		}
	}

    /// <summary>
    /// Standby button: team standby when the team toggle is on.
    /// </summary>
    private void bt_standby_Click(object sender, EventArgs e)
    {
        if (_teamEvent)
            setActivity(EventSubtypes.TeamStandby);
        else
            setActivity(EventSubtypes.DriverStandby);
    }

    /// <summary>
    /// Drive button: team drive when the team toggle is on.
    /// </summary>
    private void bt_drive_Click(object sender, EventArgs e)
    {
        if (_teamEvent)
            setActivity(EventSubtypes.TeamDrive);
        else
            setActivity(EventSubtypes.DriverDrive);
    }

	private void FormPersonal_Validated( object sender, EventArgs e )
	{
		Cursor.Current = Cursors.Default;
	}

	private void pn_zf_Validated( object sender, EventArgs e )
	{
		Cursor.Current = Cursors.Default;
	}

	private void anzDatum_TextChanged( object sender, EventArgs e )
	{
	}

	/// <summary>
	/// Moves the menu panel just below the down button.
	/// </summary>
	private void button_menuDown_Click(object sender, EventArgs e)
	{
		this.panel_menu.Top = button_menuDown.Bottom;
	}

	/// <summary>
	/// Moves the menu panel so it ends 4 px above the up button; the panel may then start above the
	/// form's top.
	/// </summary>
	private void button_menuUp_Click(object sender, EventArgs e)
	{
		this.panel_menu.Top = button_menuUp.Top - panel_menu.Height - 4;
	}

    /// <summary>
    /// Shows the drive, work, standby and pause time inside the selection, as computed by the rule
    /// evaluation; nothing changes before the first rebuild.
    /// </summary>
    private void Instant_display()
    {
		if( _dRoules == null )
		{
			return;
		}

        textBox_dDrive.Text = DriverRoules.FormatTimeSpan(_dRoules.Duration(TraficActivity.enumActivity.Drive, _cAnfang, _cEnde));
        textBox_dWork.Text = DriverRoules.FormatTimeSpan(_dRoules.Duration(TraficActivity.enumActivity.Work, _cAnfang, _cEnde));
        textBox_dStandby.Text = DriverRoules.FormatTimeSpan(_dRoules.Duration(TraficActivity.enumActivity.Standby, _cAnfang, _cEnde));
        textBox_dPause.Text = DriverRoules.FormatTimeSpan(_dRoules.Duration(TraficActivity.enumActivity.Paus, _cAnfang, _cEnde));
    }

    /// <summary>
    /// Switches team mode; the grey background shows it is on.
    /// </summary>
    private void button_toggleTeam_Click(object sender, EventArgs e)
    {
        // toggle Team-flag ...
        if (_teamEvent)
        {
            button_toggleTeam.BackColor = DefaultBackColor;
            _teamEvent = false;
        }
        else
        {
            button_toggleTeam.BackColor = Color.Gray;
            _teamEvent = true;
        }
    }

	/// <summary>
	/// Opens the replace dialog for the selection, or for now when either end is unset, giving it
	/// the two editing methods as delegates.
	/// </summary>
	private void bt_replace_Click(object sender, EventArgs e)
	{
		DateTime startTime = _cAnfang;
		DateTime endTime = _cEnde;
		if(this._cAnfang == DateTime.MinValue || this._cEnde == DateTime.MinValue)
		{
			startTime = DateTime.Now;
			endTime = DateTime.Now;
		}
		delegateSetActivityInPeriod setActivities = new delegateSetActivityInPeriod(this.SetActivityInPeriod);
		delegateDeleteManualCorrection delManualCorrection = new delegateDeleteManualCorrection(this.DeleteManualCorrection);

		EventReplacer er = new EventReplacer(startTime, endTime, setActivities, delManualCorrection);

		er.ShowDialog();
	}

	private void _txtBoxInfo_TextChanged(object sender, EventArgs e)
	{
		// Fits the popup's width to the rendered width of its text.
		this._txtBoxInfo.Width = System.Windows.Forms.TextRenderer.MeasureText(this._txtBoxInfo.Text.ToString(), this._txtBoxInfo.Font).Width;
	}
	#endregion
}
