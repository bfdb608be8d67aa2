/*
 * Builds the archive overview window: this part holds its fields and its constructor, and disposes
 * the designer component container. The constructor first lets the designer and toolbar setup
 * create the controls, then fills the day-count list and the extended menu. It then styles the
 * cursor labels, sizes the frame and window, and writes the default date range into the two date
 * boxes. It also creates the helper illustrators, sets tooltips, and shows or hides menu items and
 * filter controls according to licence checks. Finally it restacks the inner menu buttons after
 * removing the base-date button. The form starts in JaMo view mode with every refresh flag set,
 * and several lists and external flags are static, so all instances share them.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using DradeVik.Resources;
using DradeVik.Printing;
using DradeVik.Tplus.Archive;
using DradeVik.Tplus.Roules;
using DradeVik.Tplus.Licenses;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Data;
using DradeVik.Windows.Forms;
using DradeVik.Tplus.Scans;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using ViewModes = GaltaFen.DataContract.DayGraphics.ArchiveViewModes; // the archive view's modes (045 settles them there)
using DradeVik.Tplus;
using DradeVik.Tplus.Utils;
using Tplus.Reader;
using TachoPlus.Parser;
using EntityFilter = GaltaFen.DataContract.EntityFilter;
using Illustrator = TachoPlus.Personal.Illustrator;
using TachoPlus.Licensing;
using DradeVik.Tplus.Credentials;
using TachoPlus.Properties;
using ViewModesG = GaltaFen.DataContract.DayGraphics.ViewModes;
using Credential = TachoPlus.SharedControls.Credential;

namespace TachoPlus.Fleet
{
	/// <summary>
	/// Summary description for ArchiveView.
	/// </summary>
	public partial class ArchiveView : System.Windows.Forms.Form
	{
		private const int			ZF_RAND						= 5;
		private const int			ZF_DAY_B_HOEHE				= 50;
		private const int			Höhe						= 110;

		/// <summary>
		/// Created in the constructor; when the licence is neither enterprise nor police control,
		/// its state is set to false and its checkbox and button are hidden.
		/// </summary>
		private PropFilter			_propFilter						= null;
		private System.Windows.Forms.Panel pn_Rahmen;
		private System.Windows.Forms.Panel pn_zf;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer		components			= null;
		private System.Windows.Forms.Panel pn_navigTop;
		private System.Windows.Forms.Button bt_DateM;
		private System.Windows.Forms.Button bt_DateP;
		private System.Windows.Forms.Button bt_DateCalender;
		private System.Windows.Forms.MonthCalendar monthCalendar;

		private string				_userName;
		private int					_darstellungArt						= 1;
		/// <summary>
		/// The last shown day defaults to today's date with the time cut off, and the first shown
		/// day to six days before, so the default range covers seven days inclusive: if today is
		/// the 10th, the range runs from the 4th to the 10th.
		/// </summary>
		private DateTime			_selectedDay						= DateTime.Now.Date;
		private DateTime			_selectedDay_from					= DateTime.Now.Date.AddDays(-6);
		private DateTime			_monthsBegin						= DateTime.MinValue;
		private DateTime			_monthsEnd							= DateTime.MinValue;
		private DateTime			_cAnfang							= DateTime.MinValue;
		private DateTime			_cEnde								= DateTime.MinValue;
		private DateTime			_cAnfangA							= DateTime.MinValue;
		private DateTime			_cEndeA								= DateTime.MinValue;
		private long				_cKey								= 0;
		private int					_pageCounter						= 0;
		private DateTime			_printerDate						= DateTime.MinValue;
		private bool				_removeNextChar						= false;
		private DateTime			_cursorDateA						= DateTime.MinValue;
		private DateTime			_cursorDateE						= DateTime.MinValue;
		private System.Windows.Forms.ToolTip toolTip			= new ToolTip();

		// Externals
		public static bool			_externalsCreated					= false;
		public static bool			_menuPlanningClicked				= false;
		
		private ArchiveIllustrator	_archill							= null;
		private ScanData			_currentScanData					= null;
		private EventsCollection	_correctionsEvents					= null;
		/// <summary>
		/// Previous and current view modes both start as JaMo, so they compare equal until the mode
		/// is first changed.
		/// </summary>
		private ViewModes			_viewModePrevious					= ViewModes.JaMo;
		private ViewModes			_viewModeCurrent					= ViewModes.JaMo;

		private EntityFilter[]		_driversFilter						= null;
		private EntityFilter[]		_vehiclesFilter						= null;
		private ArrayList			_filterGrp							= null;

		/// <summary>
		/// All three flags start true, so a new form begins with its base view, filter and master
		/// data flagged as changed or needed.
		/// </summary>
		private bool				_baseViewModeChanged				= true;
		private bool				_filterChanged						= true;
		private bool				_needsFreshMasterData				= true;

		private DrawMatrix			_drawMatrix							= null;
		/// <summary>
		/// Starts at -1, not 0.
		/// </summary>
		private long				_selectionKey						= -1;

		private PrinterStatusDialog2	dbStatus							= null;
		private PrinterStatusDialog2	StatusDlg							= null;
		private bool				_displayInUse						= false;
		private DataScanned			_callBackOnScanned					= null;
		private WaitWindow	waitForm							= null;
		private Illustrator			_illustrator;
		private System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, TachoPlus.Infringements.Infringement>> _infringements = null;
		private bool				_dataUpToDate						= false;
		public ArrayList			_externals							= null;
		private System.Windows.Forms.Label lb_anzDatum;
		private System.Windows.Forms.TextBox _txtBox_Message;
		private System.Windows.Forms.ComboBox _comboBox_Filter;
		private System.Windows.Forms.ComboBox _comboBox_FilterGrp;
		private System.Windows.Forms.ContextMenu contextMenu;
		private System.Windows.Forms.Label lb_cursor;
		private System.Windows.Forms.ImageList _imageList_events;
		private System.Windows.Forms.ToolBar _toolBar;
		private System.Windows.Forms.Panel pn_InnerMenu;
		private System.Windows.Forms.Button bt_settings;
		private System.Windows.Forms.Button bt_save;
		private System.Windows.Forms.Button bt_close;
		private System.Windows.Forms.Label lb_Auswahl;
		private System.Windows.Forms.Panel _pn_toolBar;
		private System.Windows.Forms.Button button_DriverYear;
		private System.Windows.Forms.Button button_DriversMonth;
		private System.Windows.Forms.Button button_VehicleYear;
		private System.Windows.Forms.Button button_VehiclesMonth;
		private System.Windows.Forms.TextBox _txtBox_dateShowing;
		private System.Windows.Forms.Label lb_cursor2;
		private System.Windows.Forms.Label lb_cursor3;
		private System.Windows.Forms.ContextMenu contextMenuVh;
		private System.Windows.Forms.MenuItem menuShowDetailsVh;
		private System.Windows.Forms.MenuItem menuShowWeekDetailsVh;
		private System.Windows.Forms.ComboBox comboBox_dayCount_view;
		private System.Windows.Forms.Label label_dayCount_view;
		private PrinterStatusDialog2 _statusDialog = null;
		private System.Windows.Forms.ImageList image_List_toolBox;
		private System.Windows.Forms.MenuItem menuItemInfringementList;
		private System.Windows.Forms.ToolBar toolBarTop;
		private System.Windows.Forms.ToolBarButton toolBarButtonTodoView;
		private System.Windows.Forms.ContextMenu contextMenuDropdownTodoView;
		private System.Windows.Forms.MenuItem menuItemDriversList;
		/// <summary>
		/// These five lists are static and start null, so once set they are shared by all
		/// ArchiveView windows.
		/// </summary>
		private static DradeVik.Windows.Forms.DriverSaldoList		_driverSaldoList	= null;
		private static DradeVik.Windows.Forms.DriversList			_driversList			= null;
		private static DradeVik.Windows.Forms.VehiclesList			_vehiclesList		= null;
		private static DradeVik.Tplus.Data.CalibrationList				_calibrationList	= null;
		private static DradeVik.Tplus.Data.ControlCompanyList		_controlCompanyList	= null;
		private System.Windows.Forms.MenuItem menuItemInfringementListDate;
		private System.Windows.Forms.MenuItem menuItemInfringementListDriver;
		private System.Windows.Forms.Button bt_DateP_from;
		private System.Windows.Forms.Button bt_DateCalender_from;
		private System.Windows.Forms.TextBox _txtBox_dateShowing_from;
		private System.Windows.Forms.Button bt_DateM_from;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.MonthCalendar monthCalendar_from;
		private System.Windows.Forms.Button bt_print;
		private System.Windows.Forms.Button bt_reportPrint;
		private System.Windows.Forms.ImageList imageList_todo_types;

		private Process _DBoxProcess = null;
		/// <summary>
		/// Created when the field is initialised, which happens before the constructor body and
		/// InitializeComponent run.
		/// </summary>
		public WeeklyRestCompForm _weeklyRestCompForm = new WeeklyRestCompForm();
		private bool weeklyRestFlag = false;
		private System.Windows.Forms.Timer timer_Cardscanner;
		private System.Windows.Forms.Button bt_masterData;

		private IllustrationMode _illustrationMode	= IllustrationMode.NoMode;

		private bool _printing						= false;
		private bool _painting						= false;
		private int	 _lockDisplay					= 0;

		/// <summary>
		/// For displaying additional info on mouse over
		/// </summary>
		private System.Windows.Forms.Label lb_cursor5;
		private System.Windows.Forms.Label lb_cursor6;
		private System.Windows.Forms.Label lb_cursor7;
		private System.Windows.Forms.Label lb_cursor8;
		private System.Windows.Forms.Label lb_cursor4;
		private System.Windows.Forms.Timer timer_doubleClick;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem_Attestation;
		private System.Windows.Forms.MenuItem weeklyRestComp;
		private System.Windows.Forms.CheckBox checkBox_PropFilter;
		private System.Windows.Forms.Button button_PropFilter;
		private System.Windows.Forms.ImageList imageList_Filter;
		private bool _semaforRefresh = false;
		
		#region Menu Definition

		private System.Windows.Forms.MenuItem menuInput;
		private System.Windows.Forms.MenuItem menuSetLeaveAnnual;
		private System.Windows.Forms.MenuItem menuSetLeaveSick;
		private System.Windows.Forms.MenuItem menuSetWorkNoDrive;
		private System.Windows.Forms.MenuItem menuSetEmpty;

		private System.Windows.Forms.MenuItem menuView;
		private System.Windows.Forms.MenuItem menuShowDetails;
		private System.Windows.Forms.MenuItem menuShowWeekDetails;
		private System.Windows.Forms.MenuItem menuShowCorrection;
		private System.Windows.Forms.MenuItem menuItem_InfringementOverview;

		private System.Windows.Forms.MenuItem menuTachoDisc;
		private System.Windows.Forms.MenuItem menu_DeleteTS;
		private System.Windows.Forms.MenuItem menuItem_EditTS;

		private System.Windows.Forms.MenuItem menuItem_planning;

		private System.Windows.Forms.MenuItem menuItemSaldo;
		private System.Windows.Forms.MenuItem menuItemVehiclesList;
		private System.Windows.Forms.MenuItem menuItem_CalibrationData;
		private System.Windows.Forms.MenuItem menu_global;
		private System.Windows.Forms.MenuItem menuItem_ControlCompany;
		private System.Windows.Forms.Button button_newRefGroupSelector;
		private System.Windows.Forms.TextBox textBox_newRefGroup;
		private System.Windows.Forms.Label label__newRefGroup;
		private System.Windows.Forms.MenuItem menu_Erweitert;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.Button button_baseDate;
		public bool asInfriOverview = false;
		private System.Windows.Forms.ToolBarButton toolBarButton_export;
		private System.Windows.Forms.ToolBarButton toolBarButton_fromChart;
		private System.Windows.Forms.ToolBarButton toolBarButton_fromCard;
		private System.Windows.Forms.ToolBarButton toolBarButton_fromForm;
		private System.Windows.Forms.ToolBarButton toolBarButton_fromFile;
		private System.Windows.Forms.ToolBarButton toolBarButton_fromDBox;
		private System.Windows.Forms.ToolBarButton toolBarButton_Display;
		private System.Windows.Forms.ToolBarButton toolBarButton_HandInput;
		private System.Windows.Forms.ToolBarButton toolBarButton_close;
		#endregion
		
		#region constructor and destructor

		/// <summary>
		/// The order matters: each step after InitializeComponent uses controls that the designer
		/// code creates.
		/// </summary>
		public ArchiveView()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Called after InitializeComponent, because the designer fields such as _toolBar must
			// exist first.
			InitializeToolBar();
			// Sixteen entries: "0" to "10" sit at indexes 0 to 10, so for those the index equals
			// the number shown, e.g. index 7 is "7". Then come four week entries (2 to 5) at
			// indexes 11 to 14 and one month entry at index 15, each a digit joined to a localized
			// word.
			comboBox_dayCount_view.Items.AddRange(new object[]
							{
								"0", "1", "2",
								"3", "4", "5",
								"6", "7", "8",
								"9", "10",			
								"2" + TextResources.GetText(1134, "Wochen"),
								"3" + TextResources.GetText(1134, "Wochen"),
								"4" + TextResources.GetText(1134, "Wochen"),
								"5" + TextResources.GetText(1134, "Wochen"),
								"1" + TextResources.GetText(1135, "Monat")
							});

			InitializeExtenedMenu();

			// Deferred to Load because MdiParent is not yet set while the constructor runs. The
			// type test is exact, so only a StartupForm parent, not a subclass, removes the
			// border, hides the toolbar and pins the form to the parent's top-left corner.
			this.Load += delegate
			{
				if (this.MdiParent != null && this.MdiParent.GetType() == typeof(StartupForm))
				{
					this.FormBorderStyle = FormBorderStyle.None;
					_toolBar.Visible = false;
					this.Location = new Point(0, 0);
				}
			};

			// Alpha 100 out of 255 makes each of the eight cursor labels a partly transparent
			// magenta.
			lb_cursor.BackColor = Color.FromArgb(100, Color.Magenta);
			lb_cursor2.BackColor = Color.FromArgb(100, Color.Magenta);
			lb_cursor3.BackColor = Color.FromArgb(100, Color.Magenta);

			lb_cursor4.BackColor = Color.FromArgb(100, Color.Magenta);
			lb_cursor5.BackColor = Color.FromArgb(100, Color.Magenta);
			lb_cursor6.BackColor = Color.FromArgb(100, Color.Magenta);
			lb_cursor7.BackColor = Color.FromArgb(100, Color.Magenta);
			lb_cursor8.BackColor = Color.FromArgb(100, Color.Magenta);

			_cAnfang = DateTime.MinValue;
			// Gives a title such as "<application name> [Archivübersicht]", with the bracketed
			// part localized.
			this.Text = string.Format("{0} [{1}]", MainProperties.ApplicationName, TextResources.GetText(1445, "Archivübersicht"));

			// The frame panel fills the client width left over by the toolbar panel: with a client
			// right edge of 1000 and a toolbar panel 60 wide, it becomes 940.
			pn_Rahmen.Width = this.ClientRectangle.Right - _pn_toolBar.Width;
			
			// Minimum width is the top navigation panel's right edge plus two toolbar widths. The
			// minimum height is the form's height at this point, so the window cannot be made
			// shorter than that.
			this.MinimumSize	= new System.Drawing.Size(pn_navigTop.Right + 2 * _toolBar.Width, this.Height);
			// ToShortDateString follows the current culture, so the box shows the date in the
			// user's regional short format.
			_txtBox_dateShowing.Text = _selectedDay.ToShortDateString();
			_txtBox_dateShowing_from.Text = _selectedDay_from.ToShortDateString();
			_archill			= new ArchiveIllustrator();
			// The archive illustrator draws with the form's event image list rather than a copy of
			// its own.
			_archill._imageList_events = _imageList_events;

			// Only the first argument and the NoInfo view mode are set; every other argument is
			// null.
			_illustrator		= new Illustrator(96, null, null, null, null, GaltaFen.DataContract.DayGraphics.ViewModes.NoInfo, null);

			// Delays are in milliseconds: a tip stays 5 s, first appears after 1 s, and switching
			// between controls takes 0.5 s. ShowAlways lets tips show even while the form is
			// inactive.
			toolTip.AutoPopDelay = 5000;
			toolTip.InitialDelay = 1000;
			toolTip.ReshowDelay = 500;
			toolTip.ShowAlways = true;
			// The date label and the date box share text 267, so both explain the same last-shown
			// date.
			toolTip.SetToolTip(this.lb_anzDatum	, TextResources.GetText(267, "Letztes Datum, das angezeigt wird"));
			toolTip.SetToolTip(this._txtBox_dateShowing, TextResources.GetText(267, "Letztes Datum, das angezeigt wird"));
			toolTip.SetToolTip(this.bt_DateM, TextResources.GetText(1446, " ...ein Tag zurück"));
			toolTip.SetToolTip(this.bt_DateP, TextResources.GetText(1447, " ...ein Tag vorwärts"));
			toolTip.SetToolTip(this.bt_DateCalender, TextResources.GetText(270, "Auswahl Datum"));
			toolTip.SetToolTip(this.button_DriverYear, TextResources.GetText(1448, "Jahresübersicht Fahrerkarte"));
			toolTip.SetToolTip(this.button_DriversMonth, TextResources.GetText(1449, "Monatsübersicht Fahrerkarten"));
			toolTip.SetToolTip(this.button_VehicleYear, TextResources.GetText(1450, "Jahresübersicht Fahrzeugdaten"));
			toolTip.SetToolTip(this.button_VehiclesMonth, TextResources.GetText(1451, "Monatsübersicht Fahrzeugdaten"));
			this.toolBarButtonTodoView.ToolTipText = TextResources.GetText(822, "Aufgabenliste Archivierung");

			// The OnDataScanned delegate is created once and kept in a field, so the same instance
			// is available each time it is handed out.
			this._callBackOnScanned = new DataScanned(OnDataScanned);
			this.button_DriverYear.Visible = true;
			this.button_DriversMonth.Visible = true;
			this.button_VehicleYear.Visible = true;
			this.button_VehiclesMonth.Visible = true;
			this.toolBarTop.Visible = true;
			// Expert and police-control licences show the infringement overview, planning and
			// menuItem2 entries; every other licence hides all three.
			if (LicenceFlags.IsExpert || LicenceFlags.IsPoliceControl)
			{
				menuItem_InfringementOverview.Visible = true;
				this.menuItem_planning.Visible = true;
				this.menuItem2.Visible = true;
			}
			else
			{
				menuItem_InfringementOverview.Visible = false;
				this.menuItem_planning.Visible = false;
				this.menuItem2.Visible = false;
			}
			this.weeklyRestComp.Text = TextResources.GetText(2111, "Analyse Wochenruhezeit");
			// A check count of exactly zero for licence 91 hides the weekly-rest analysis item;
			// any other count shows it.
			if (LicenceCollection.CheckCount(91) == 0)
			{
				this.weeklyRestComp.Visible = false;
			}
			else
			{
				this.weeklyRestComp.Visible = true;
			}
			// Captions come from the settings keys title_view1, 2, 4, 5 and 6, each with localized
			// text passed as the second argument.
			this.menuShowDetails.Text = DradeVik.Tplus.Settings.GetParam("title_view1", TextResources.GetText(2411, "Detailgrafik Fahrer"));
			this.menuShowWeekDetails.Text = DradeVik.Tplus.Settings.GetParam("title_view2", TextResources.GetText(1553, "Wochenübersicht Fahrer"));
			this.menuShowCorrection.Text = DradeVik.Tplus.Settings.GetParam("title_view4", TextResources.GetText(611, "Korrekturprotokoll"));
			this.menuShowDetailsVh.Text = DradeVik.Tplus.Settings.GetParam("title_view5", TextResources.GetText(2412, "Detailgrafik Fahrzeug"));
			this.menuShowWeekDetailsVh.Text = DradeVik.Tplus.Settings.GetParam("title_view6", TextResources.GetText(2413, "Wochenübersicht Fahrzeug"));

			_propFilter = new PropFilter();
			// The checkbox takes the filter's active flag before the licence check below.
			checkBox_PropFilter.Checked = _propFilter.PropFilterActive;
			if  ( !LicenceFlags.IsEnterprise && !LicenceFlags.IsPoliceControl)
			{
				_propFilter.SetState(false);
				checkBox_PropFilter.Visible = false;
				button_PropFilter.Visible = false;
			}

			// Each button takes the Top of the next button in the chain, reading that value before
			// the next button moves, so the column shifts up one slot into the gap left by
			// button_baseDate. Running the assignments in the other order would copy one position
			// into every button.
			this.bt_save.Top						= this.bt_close.Top;
			this.bt_close.Top						= this.bt_settings.Top;
			this.bt_settings.Top					= this.bt_reportPrint.Top;
			this.bt_reportPrint.Top					= this.bt_print.Top;
			this.bt_print.Top						= button_baseDate.Top;
			this.pn_InnerMenu.Controls.Remove(button_baseDate);
		}

		/// <summary>
		/// Only an explicit dispose (disposing true) releases the designer component container; the
		/// base class disposes the form in both cases.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion
	}
}
