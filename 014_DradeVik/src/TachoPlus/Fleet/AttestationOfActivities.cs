/*
 * Windows form that builds and prints a one-page attestation of a driver's activities. Company and
 * signer details come from Settings. The driver's name, birth date and ID number come from
 * t_drivers. The covered period comes from supplements added through addSupplement and from the
 * driver's rows in t_events. The constructor and the first Activated event both run
 * loadAttestationSettings; only the second pass derives the period pickers and the checked absence
 * type, after callers have had the chance to add supplements. Illustrate lays the page out line by
 * line with the Draw helpers, which hand on a running Point and share _actCursorPosX as the indent
 * for wrapped lines. The same routine paints the scaled preview and each printed copy, with
 * _printing switching offsets, wrap width and scale.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Data.SqlClient;

using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Printing;
using Dradevik.Tplus.CustomConfig;

namespace TachoPlus.Fleet
{
	/// <summary>
	/// The form that is used to create and print an certificate of activities
	/// </summary>
	public class AttestationOfActivities : System.Windows.Forms.Form
	{
        /// <summary>
        /// Language codes offered in the multi-language list, in this order; a checked code is
        /// printed only if TextResources.IsLangCodeValid accepts it.
        /// </summary>
        public static string[] LANGS_ATTESTATION = 
            new string[] { 
                "ENG", 
                "DEU", 
                "FRA", 
                "ITA",
                "NLD",
                "DAN",
                "SPA",
                "SLO",
                "SLV",
                "BUL",
                "HUN",
                "CES",
                "POL",
                "RON",
                "POR"};

		/// <summary>
		/// Stops panel_preview_Paint from re-entering itself while a paint is in progress.
		/// </summary>
		private bool			_painting				=	false;
		/// <summary>
		/// True for the whole of PrintDocument: it blocks a second print from starting and makes
		/// every Draw helper shift content right and wrap at 680 instead of 620.
		/// </summary>
		private bool			_printing				=	false;
		/// <summary>
		/// Set after the first language of a multi-language run, so later PrintDocument calls skip
		/// printer selection and the validity check.
		/// </summary>
		private bool			_multiPrint				=	false;
		/// <summary>
		/// Set by the first Activated event; after that, settings reload only when _seetingsChanged
		/// is set.
		/// </summary>
		private bool			_settingsLoaded			=	false;
		/// <summary>
		/// Set when the settings form is opened from here; the next activation reloads company,
		/// signer and driver data but keeps the chosen period and absence type.
		/// </summary>
		private bool			_seetingsChanged		=	false;
		/// <summary>
		/// Tells whether the preview Graphics already carries the _zoom scale; Illustrate clears it
		/// after each pass, so the next paint scales its new Graphics again.
		/// </summary>
		private bool			_zoomed					=	false;
		/// <summary>
		/// Defaults of the query window; callers may set FromDate and ToDate, and supplements
		/// replace them.
		/// </summary>
		private DateTime    	_fromDate				=	DateTime.MinValue;
		private DateTime		_toDate					=	DateTime.MaxValue;
		/// <summary>
		/// True only until the constructor's call to loadAttestationSettings, so that call skips
		/// deriving the period and absence type.
		/// </summary>
		private bool			_init					=	true;
		/// <summary>
		/// Key of the driver row in t_drivers, used in every query and in the ID number update.
		/// </summary>
		private long			_ixDriver				=	0;
		/// <summary>
		/// Preview scale, applied in panel_preview_Paint; the print scale below is applied in
		/// Illustrate.
		/// </summary>
		private float			_zoom					=	(float)0.65;
		private float			_zoomPrint				=	(float)1.15;
		/// <summary>
		/// X position that wrapped lines return to in DrawStringLeftAligned; Illustrate also reads
		/// and resets it between fields.
		/// </summary>
		private int				_actCursorPosX			=	0;

		/// <summary>
		/// Driver data cached by getDriverInfos and drawn in fields 8 and 9.
		/// </summary>
		private string			_fname					=	"";
		private string			_surname				=	"";
		private string			_licnr					=	"";
		private DateTime		_birthdate				=	DateTime.MinValue;


		/// <summary>
		/// Supplements added by callers, kept sorted by StartDate; CleanSupplements may trim the
		/// tail.
		/// </summary>
		private ArrayList		_supplements			=	new ArrayList(10);
		/// <summary>
		/// Events stored as "datetime;x;subtype" strings in time order, rebuilt by
		/// LoadEventsFromDateToDate and searched for the bounds of the period.
		/// </summary>
		private ArrayList		_events					=	new ArrayList(10);


		/// <summary>
		/// Settings form reused across clicks until it has been closed.
		/// </summary>
		private SettingsForm		_SETTINGS_FRM = null;
		private DradeVik.Windows.Forms.PrinterStatusDialog2	_statusDialog = null;


		private System.Windows.Forms.Label label_company;
		private System.Windows.Forms.Label lb_company;
		private System.Windows.Forms.Button button_editComp;
		private System.Windows.Forms.Label lb_signer;
		private System.Windows.Forms.Label label_signer;
		private System.Windows.Forms.Button button_editSigner;
		private System.Windows.Forms.Label label_driver;
		private System.Windows.Forms.Label label_driverBG;
		private System.Windows.Forms.Label lb_driver;
		private System.Windows.Forms.Label lb_timespan;
		private System.Windows.Forms.Label label_timespan;
		private System.Windows.Forms.DateTimePicker dtpFromDate;
		private System.Windows.Forms.DateTimePicker dtpFromTime;
		private System.Windows.Forms.DateTimePicker dtpToTime;
		private System.Windows.Forms.DateTimePicker dtpToDate;
		private System.Windows.Forms.Label label_from;
		private System.Windows.Forms.Label label_to;
		private System.Windows.Forms.Label lb_attTyp;
		private System.Windows.Forms.Label label_AttType;
		private System.Windows.Forms.RadioButton radioButton_sick;
		private System.Windows.Forms.RadioButton radioButton_holidays;
		private System.Windows.Forms.RadioButton radioButton_notAETR;
		private System.Windows.Forms.Button button_print;
		private System.Windows.Forms.Button button_abort;
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox textBox_id;
		private System.Windows.Forms.Panel panel_Rahmen;
		private GrafikPanel panel_preview;
		private System.Windows.Forms.Label label_iddesc;
		private System.Windows.Forms.Label lb_preview;
		private System.Windows.Forms.Button button_printMultiLanguage;
        private ListView listView_langs;
        private Button button_selectAll;
        private Button button_deselectAll;
        private Button button_abortMultiPrint;

		#region AttestationSupplement (Private Class)

		/// <summary>
		/// One supplement read by addSupplement; AttestationType selects the radio button in
		/// setAttestationType (13 sick, 14 holidays, 15 not AETR) and defaults to 15.
		/// </summary>
		private class AttestationSupplement
		{
			private short			_type			=	0;
			private int				_code			=	0;
			private DateTime 		_startDate		=	DateTime.MinValue;
			private	int				_attType		=	15;
			private	string			_explanation	=	"";
			private string			_fname			=	"";
			private string			_surname		=	"";
			private DateTime		_birthDate		=	DateTime.MinValue;


			#region Constructors

				public AttestationSupplement()
				{
				}

			#endregion

			#region Data

			public DateTime StartDate
			{
				get{ return _startDate; }
				set{ _startDate = value; }
			}

			public DateTime DriverBirthDate
			{
				get{ return _birthDate; }
				set{ _birthDate = value; }
			}

			public string Explanation
			{
				get{ return _explanation; }
				set{ _explanation = value; }
			}

			public string FirstName
			{
				get{ return _fname; }
				set{ _fname = value; }
			}

			public string SurName
			{
				get{ return _surname; }
				set{ _surname = value; }
			}

			public short SupplementType
			{
				get{ return _type; }
				set{ _type = value; }
			}

			public int SupplementCode
			{
				get{ return _code; }
				set{ _code = value; }
			}

			public int AttestationType
			{
				get{ return _attType; }
				set{ _attType = value; }
			}

			#endregion
		}

		#endregion

		#region AttestationComparer (Private Class)
		/// <summary>
		/// Orders supplements by StartDate, ascending; a pair in which either object is not an
		/// AttestationSupplement compares as equal.
		/// </summary>
		private class AttestationComparer : IComparer
		{
			#region IComparer Members

			public int Compare(object x, object y)
			{
				if(x.GetType() == typeof(AttestationSupplement) &&
					y.GetType() == typeof(AttestationSupplement))
				{
					return InnerCompare((AttestationSupplement)x, 
						(AttestationSupplement)y);
				}
				else
				{
					return 0;
				}
			}
			#endregion

			private int Compare(AttestationSupplement x, AttestationSupplement y)
			{
				return InnerCompare(x, y);
			}

			/// <summary>
			/// Returns 1, 0 or -1 from StartDate alone, so two supplements with the same start
			/// compare equal and their relative order after ArrayList.Sort is not fixed.
			/// </summary>
			protected virtual int InnerCompare(AttestationSupplement x, AttestationSupplement y)
			{
				if(x.StartDate > y.StartDate)
				{
					return 1;
				}
				else if(x.StartDate == y.StartDate)
				{
					return 0;
				}
				else
				{
					return -1;
				}
			}
		}
		#endregion

		#region GrafikPanel (Private Class)
		/// <summary>
		/// Preview panel that paints itself with double buffering, and paints everything in
		/// WM_PAINT, to reduce flicker when each input change triggers a redraw.
		/// </summary>
		private class GrafikPanel : System.Windows.Forms.Panel
		{
			public GrafikPanel() : base()
			{
				SetStyle(
				ControlStyles.UserPaint |
				ControlStyles.AllPaintingInWmPaint |				
				ControlStyles.DoubleBuffer, true);
			}
		}

		#endregion

		#region Constructors
        /// <summary>
        /// key is the t_drivers index; the load here, with _init still true, fills the company,
        /// signer and driver data but leaves the period and absence type for the first activation.
        /// </summary>
        public AttestationOfActivities(long key)
		{

			this._ixDriver = key;
			// Must run first, because initTexts and loadAttestationSettings write into the
			// controls it creates.
			InitializeComponent();
			this.initTexts();
			this.loadAttestationSettings();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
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

		#region Methods & Properties
		/// <summary>
		/// Init the certificate form text to the actual language
		/// </summary>
		private void initTexts()
		{
			// Only the on-screen controls are labelled here; Illustrate looks up the printed texts
			// again, so switching language during multi-language printing changes the page but not
			// the form.
			this.Text					=	TextResources.GetText(2115, "Formulareditor", new object[0]);
			this.lb_attTyp.Text			=	TextResources.GetText(2116, "Art der Absenz", new object[0]);
			this.lb_company.Text		=	TextResources.GetText(2117, "Unternehmen", new object[0]);
			this.lb_driver.Text			=	TextResources.GetText(879, "Fahrer", new object[0]);
			this.lb_preview.Text		=	TextResources.GetText(2118, "Vorschau", new object[0]);
			this.lb_signer.Text			=	TextResources.GetText(2119, "Unterzeichnender", new object[0]);
			this.lb_timespan.Text		=	TextResources.GetText(2120, "Zeitraum", new object[0]);
			this.label_iddesc.Text		=	TextResources.GetText(2121, "Nummer des Führerscheins, des Personalausweises oder des Reisepasses:", new object[0]);

			this.label_from.Text		=	TextResources.GetText(251, "von", new object[0]);
			this.label_to.Text			=	TextResources.GetText(252, "bis", new object[0]);

			this.radioButton_holidays.Text		=	TextResources.GetText(2122, "Erholungsurlaub", new object[0]);
			this.radioButton_sick.Text			=	TextResources.GetText(2123, "Krankheitsurlaub", new object[0]);
			this.radioButton_notAETR.Text		=	TextResources.GetText(2124, "Lenkte ein von der Verordnung (EG) Nr. 561/2006 oder des AETR ausgenommenes Fahrzeug", new object[0]);

			this.button_abort.Text		=	TextResources.GetText(176, "Abbrechen", new object[0]);
			this.button_editComp.Text	=	TextResources.GetText(2125, "bearbeiten", new object[0]);
			this.button_editSigner.Text	=	TextResources.GetText(2125, "bearbeiten", new object[0]);
			this.button_print.Text		=	TextResources.GetText(2241, "Ansicht drucken", new object[0]);
            this.button_printMultiLanguage.Text = TextResources.GetText(2242, "In mehreren Sprachen drucken...", new object[0]);
            this.button_selectAll.Text          = TextResources.GetText(1817, "Alle", new object[0]);
            this.button_deselectAll.Text        = TextResources.GetText(1246, "Keine", new object[0]);
            this.button_abortMultiPrint.Text    = TextResources.GetText(176, "Abbrechen", new object[0]);
		}

		/// <summary>
		/// Set or get the date to search context - WHERE edate between A and B
		/// </summary>
		public DateTime FromDate
		{
			get
			{
				return _fromDate;
			}
			// Replaced by the supplements' StartDate in getDateTimesFromSupplements whenever any
			// supplement exists; the value also sets the day-based bounds of the event query.
			set
			{
				_fromDate = value;
			}
		}

		/// <summary>
		/// Set or get the date to search context - WHERE edate between A and B
		/// </summary>
		public DateTime ToDate
		{
			get
			{
				return _toDate;
			}
			set
			{
				_toDate = value;
			}
		}

		/// <summary>
		/// Load all settings that are neccessary for printing the attestation form
		/// </summary>
		private void loadAttestationSettings()
		{
			//Constants
			string lf = Environment.NewLine;

			//locals
			string data_company = "";
			string data_signer = "";

		    // The list is refilled on every load, so checkmarks set earlier are lost whenever the
		    // settings reload.
		    this.FillLangList();

            // Company
            data_company = Settings.GetParam("compName", TextResources.GetText(2126, "nicht konfiguriert", new object[0])) + lf;
			data_company += Settings.GetParam("compStreetAndNumber", TextResources.GetText(2126, "nicht konfiguriert", new object[0])) + lf;
			// Each missing setting is replaced by the not-configured text, so the block always has
			// six lines, with country and postcode joined by a dash.
			data_company += Settings.GetParam("compCountry", TextResources.GetText(2126, "nicht konfiguriert", new object[0])) + "-";
			data_company += Settings.GetParam("compPLZ", TextResources.GetText(2126, "nicht konfiguriert", new object[0])) + " ";
			data_company += Settings.GetParam("compCity", TextResources.GetText(2126, "nicht konfiguriert", new object[0])) + lf;
			data_company += Settings.GetParam("compTel", TextResources.GetText(2126, "nicht konfiguriert", new object[0])) + lf;
			data_company += Settings.GetParam("compFax", TextResources.GetText(2126, "nicht konfiguriert", new object[0])) + lf;
			data_company += Settings.GetParam("compMail", TextResources.GetText(2126, "nicht konfiguriert", new object[0]));
			label_company.Text = data_company;

			// Signer
			data_signer = Settings.GetParam("signName", TextResources.GetText(2126, "nicht konfiguriert", new object[0])) + lf;
			data_signer += Settings.GetParam("signPos", TextResources.GetText(2126, "nicht konfiguriert", new object[0]));
			label_signer.Text = data_signer;

            // Driver data is re-read on every load, which also resets the ID box to the stored
            // value.
            getDriverInfos();
            // The constructor's call only clears _init; later calls derive the period and type,
            // unless the reload follows a settings change, which keeps the user's choices.
            if (_init == false)
            {
                if (_seetingsChanged == false)
                {
                getDateTimesFromSupplements();
                setAttestationType();
            }
			}
			else
			{
				_init = false;
			}

        }

        /// <summary>
        /// Rebuilds the checkbox list from LANGS_ATTESTATION with every item unchecked.
        /// </summary>
        private void FillLangList()
        {
            this.listView_langs.Items.Clear();

            foreach (string s in LANGS_ATTESTATION)
            {
                this.listView_langs.Items.Add(s);
            }
        }

		/// <summary>
		/// Fills _events with this driver's events from the day before FromDate to two days after
		/// ToDate, in time order, then drops repeated subtypes.
		/// </summary>
		private void LoadEventsFromDateToDate()
		{
			//Constants
			SqlConnection conn = new DataStoreService(CustomConfig.DefaultDbConnectionString).GetSqlConnection();
			string lf = Environment.NewLine;

			//locals
			string statementText;
			SqlCommand comReader;
			SqlDataReader reader;

		// The bounds are formatted as yyyyMMdd, so the time part is dropped: a FromDate of day D
		// 15:00 gives a lower bound of midnight on D-1. The two NOT clauses drop rows of the
		// listed subtypes that fall exactly on midnight or exactly on 23:59:59.
		statementText = "SELECT t_events.esubtype, t_events.edatetime" + lf + 
			"FROM t_events" + lf + 
			"JOIN t_actuators_ids ON (t_actuators_ids.ix_identification = t_events.actuatorid)" + lf + 
			"JOIN t_drivers ON (t_drivers.ix_driver = t_actuators_ids.actuator)" + lf + 
			"WHERE t_drivers.ix_driver = " + _ixDriver + lf + 
			"AND t_events.etype IN (1,3,6)" + lf + 
			"AND t_events.esubtype NOT IN (1536, 1537)" + lf + 
			"AND t_events.actuatorid != 'DUMMY'" + lf + 
			"AND t_events.edatetime BETWEEN '" 
			+ String.Format("{0:yyyyMMdd}", FromDate.AddHours(-24)) 
			+ "' AND '" 
			+ String.Format("{0:yyyyMMdd}", ToDate.AddHours(48)) + "'" + lf +
			"AND NOT (DATEPART(hh, t_events.edatetime) = 0" + lf + 
			"AND DATEPART(mi, t_events.edatetime) = 0" + lf + 
			"AND DATEPART(ss, t_events.edatetime) = 0" + lf + 
			"AND DATEPART(ms, t_events.edatetime) = 0" + lf + 
			"AND t_events.esubtype IN (1072, 1280))" + lf + 
			"AND NOT (DATEPART(hh, t_events.edatetime) = 23" + lf + 
			"AND DATEPART(mi, t_events.edatetime) = 59" + lf + 
			"AND DATEPART(ss, t_events.edatetime) = 59" + lf + 
			"AND DATEPART(ms, t_events.edatetime) = 0" + lf + 
			"AND t_events.esubtype = 1281)" + lf + 
			"ORDER BY t_events.edatetime;";

			comReader = new System.Data.SqlClient.SqlCommand(statementText, conn);
			reader = comReader.ExecuteReader(CommandBehavior.SingleResult);

			_events.Clear();
			while(reader.Read())
			{
				// A row whose date or subtype cannot be read is skipped; esubtype is read as
				// Int16, so a null subtype throws and the row is dropped here.
				try
				{
					_events.Add(getCellDateTime(reader, "edatetime").ToString()
						+ ";x;" + getCellInteger(reader, "esubtype").ToString());
				}
				catch{}
			}
			reader.Close();
			// Runs after the list has been rebuilt, so runs of the same subtype collapse to one
			// entry.
			linkDoubleEvents();
		}

		/// <summary>
		/// Removes each event whose subtype equals the one before it and keeps the first of each
		/// run; subtypes 5, 5, 7, 5 become 5, 7, 5. The i-- re-checks the index that the next event
		/// slid into.
		/// </summary>
		private void linkDoubleEvents()
		{
			if(_events.Count == 0)
			{
				return;
			}
			int typeB;
			// The subtype is the text after the ";x;" separator.
			int x = int.Parse(((string)_events[0]).Substring(((string)_events[0]).IndexOf(";x;") + 3));
			for(int i = 1; i < _events.Count; i++)
			{
				typeB = int.Parse(((string)_events[i]).Substring(((string)_events[i]).IndexOf(";x;") + 3));
				if(typeB == x)
				{
					_events.Remove((string)_events[i]);
					i--;
				}
				x = typeB;
			}
		}

		/// <summary>
		/// Adds one supplement from the current row of reader, which must hold date_d, fname,
		/// surname, date_b, type, code, stpAttest and stpExplanation, then re-sorts the list. It
		/// affects the period only if called before the first activation. The return value is the
		/// position Add reported before the sort.
		/// </summary>
		public int addSupplement(SqlDataReader reader)
		{
            AttestationSupplement attSup = new AttestationSupplement();

			attSup.StartDate = getCellDateTime(reader, "date_d");

			attSup.FirstName = getCellString(reader, "fname");
			attSup.SurName = getCellString(reader, "surname");
			attSup.DriverBirthDate = getCellDateTime(reader, "date_b");
			// getCellInteger reads type as Int16 and code and stpAttest as Int32; a null in any of
			// them throws.
			attSup.SupplementType = (short)getCellInteger(reader, "type");
			attSup.SupplementCode = (int)getCellInteger(reader, "code");
			attSup.AttestationType = (int)getCellInteger(reader, "stpAttest");
			attSup.Explanation = getCellString(reader, "stpExplanation");

			int result = _supplements.Add(attSup);
			_supplements.Sort(new AttestationComparer());
			return result;
		}

		/// <summary>
		/// A null column becomes an empty string; the column must still exist, or GetOrdinal
		/// throws.
		/// </summary>
		private string getCellString(SqlDataReader reader, string cellName)
		{
			if(!reader.IsDBNull(reader.GetOrdinal(cellName)))
			{
				return reader.GetString(reader.GetOrdinal(cellName));
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Only code and stpAttest are read as Int32 and every other name as Int16. The value comes
		/// back boxed, so the caller's cast must be exactly short or int to match.
		/// </summary>
		private object getCellInteger(SqlDataReader reader, string cellName)
		{
			//"code", "stpAttest"
			if(cellName == "code" || cellName == "stpAttest")
			{
				return reader.GetInt32(reader.GetOrdinal(cellName));
			}
			else
			{
				return reader.GetInt16(reader.GetOrdinal(cellName));
			}
		}
		/// <summary>
		/// A null becomes DateTime.MinValue; otherwise the SqlDateTime is turned into text and
		/// parsed back, which relies on both steps using the same current culture.
		/// </summary>
		private DateTime getCellDateTime(SqlDataReader reader, string cellName)
		{
			if(!reader.IsDBNull(reader.GetOrdinal(cellName)))
			{
				return DateTime.Parse(reader.GetSqlDateTime(reader.GetOrdinal(cellName)).ToString());
			}
			else
			{
				return DateTime.MinValue;
			}
		}

		/// <summary>
		/// Reads name, birth date and ID number for _ixDriver. If no row exists, the label shows an
		/// empty name and the birth date 01.01.0001 from MinValue, and the cached fields keep their
		/// earlier values.
		/// </summary>
		private void getDriverInfos()
		{
			SqlConnection conn = new DataStoreService(CustomConfig.DefaultDbConnectionString).GetSqlConnection();

			string statementText;
			SqlCommand comReader;
			SqlDataReader reader;

			statementText = "SELECT fname, surname, date_b, drvlicnr "
				+ "FROM t_drivers WHERE ix_driver = " + _ixDriver + ";";

			comReader = new System.Data.SqlClient.SqlCommand(statementText, conn);
			reader = comReader.ExecuteReader(CommandBehavior.SingleResult);

			string fname = "";
			string surname = "";
			string lf = Environment.NewLine;
			DateTime bDate = DateTime.MinValue;
			if(reader.Read())
			{
				_fname = fname = getCellString(reader, "fname");
				_surname = surname = getCellString(reader, "surname");
				_birthdate = bDate = getCellDateTime(reader, "date_b");
				_licnr = getCellString(reader, "drvlicnr");
			}
			reader.Close();

			label_driver.Text = 
				fname + " " + surname + lf + 
				TextResources.GetText(2127, "geboren am", new object[0]) + " " +
				String.Format("{0:dd.MM.yyyy}", bDate);

			// Shows the stored number, which button_print_Click writes back before printing.
			textBox_id.Text = _licnr;
		}

		/// <summary>
		/// With no supplements, the period is sought around FromDate and ToDate. With one
		/// supplement, both bounds become its StartDate. With several, the run kept by
		/// CleanSupplements spans its first to its last StartDate. Each bound prefers a real event
		/// and falls back to the day itself.
		/// </summary>
		private void getDateTimesFromSupplements()
		{
			// Loads events for the caller's dates first; the supplement branches replace FromDate
			// and ToDate and load again.
			LoadEventsFromDateToDate();

			if(_supplements.Count == 0)
			{
				try
				{
					DateTime start = getStartDateTime();
					dtpFromDate.Value = start;
					// The date picker and the time picker hold the same DateTime; one shows the
					// day and the other the clock time.
					dtpFromTime.Value = dtpFromDate.Value;
				}
				catch
				{
					dtpFromDate.Value = FromDate;
					dtpFromTime.Value = dtpFromDate.Value;
				}
				try
				{
					DateTime end = getEndDateTime();
					dtpToDate.Value = end;
					dtpToTime.Value = dtpToDate.Value;
				}
				catch
				{
					// For a ToDate at midnight of day D, adding one day and subtracting a minute
					// gives D 23:59.
					dtpToDate.Value = ToDate.AddDays(1).AddMinutes(-1);
					dtpToTime.Value = dtpToDate.Value;
				}
			}
			else if(_supplements.Count == 1)
			{
				FromDate = this.ToDate = ((AttestationSupplement)_supplements[0]).StartDate;
				LoadEventsFromDateToDate();
				try
				{
					DateTime start = getStartDateTime();
					dtpFromDate.Value = start;
					dtpFromTime.Value = dtpFromDate.Value;
				}
				catch
				{
					dtpFromDate.Value = ((AttestationSupplement)_supplements[0]).StartDate;
					dtpFromTime.Value = dtpFromDate.Value;
				}
				try
				{
					DateTime end = getEndDateTime();
					dtpToDate.Value = end;
					dtpToTime.Value = dtpToDate.Value;
				}
				catch
				{
					dtpToDate.Value = ((AttestationSupplement)_supplements[0]).StartDate.AddDays(1).AddMinutes(-1);
					dtpToTime.Value = dtpToDate.Value;
				}
			}
			else if(_supplements.Count > 1)
			{
				// Runs before the bounds are read, so the last StartDate comes from the trimmed
				// list.
				CleanSupplements();
				FromDate 	= ((AttestationSupplement)_supplements[0]).StartDate;
				ToDate 		= ((AttestationSupplement)_supplements[_supplements.Count - 1]).StartDate;
				LoadEventsFromDateToDate();
				try
				{
					DateTime start = getStartDateTime();
					dtpFromDate.Value = start;
					dtpFromTime.Value = dtpFromDate.Value;
				}
				catch
				{
					dtpFromDate.Value = ((AttestationSupplement)_supplements[0]).StartDate;
					dtpFromTime.Value = dtpFromDate.Value;
				}
				try
				{
					DateTime end = getEndDateTime();
					dtpToDate.Value = end;
					dtpToTime.Value = dtpToDate.Value;
				}
				catch
				{
					dtpToDate.Value = ((AttestationSupplement)_supplements[_supplements.Count - 1]).StartDate.AddDays(1).AddMinutes(-1);
					dtpToTime.Value = dtpToDate.Value;
				}
			}
		}

		/// <summary>
		/// Returns, in local time, the latest event strictly before noon on FromDate's day; the
		/// events are in time order, so the last match wins. With events at D-1 18:00, D 07:00 and
		/// D 15:00 it returns D 07:00. It throws when no event qualifies, and callers catch that to
		/// fall back.
		/// </summary>
		private DateTime getStartDateTime()
		{
			DateTime reasonable = new DateTime(FromDate.Year, FromDate.Month, FromDate.Day, 12, 0, 0, 0);
			
			int pos = -1;
			for(int i = 0; i < _events.Count; i++)
			{
				DateTime start = DateTime.Parse(((string)_events[i]).Substring(0, ((string)_events[i]).IndexOf(";x;")));
				if(start < reasonable)
					pos = i;
			}

			if(pos == -1)
				throw new Exception("No reasonable events found");
			// ToLocalTime treats the parsed value, whose kind is unspecified, as UTC.
			return DateTime.Parse(((string)_events[pos]).Substring(0, ((string)_events[pos]).IndexOf(";x;"))).ToLocalTime();
		}

		/// <summary>
		/// Scans from the end but keeps overwriting pos, so it returns the earliest event strictly
		/// after noon on ToDate's day, in local time; with events at D 11:00, D 14:00 and D+1 06:00
		/// it returns D 14:00. It throws when no event qualifies.
		/// </summary>
		private DateTime getEndDateTime()
		{
			DateTime reasonable = new DateTime(ToDate.Year, ToDate.Month, ToDate.Day, 12, 0, 0, 0);

			int pos = -1;
			for(int i = _events.Count - 1; i > -1; i--)
			{
				DateTime end = DateTime.Parse(((string)_events[i]).Substring(0, ((string)_events[i]).IndexOf(";x;")));
				if(end > reasonable)
					pos = i;
			}

			if(pos == -1)
				throw new Exception("No reasonable events found");
			return DateTime.Parse(((string)_events[pos]).Substring(0, ((string)_events[pos]).IndexOf(";x;"))).ToLocalTime();
		}

		/// <summary>
		/// Keeps the supplements up to and including the first whose type or code differs from the
		/// first; types A, A, B, C leave A, A, B, and when all match, all are kept. Needs at least
		/// one supplement.
		/// </summary>
		private void CleanSupplements()
		{
			int t0 = ((AttestationSupplement)_supplements[0]).SupplementType;
			int c0 = ((AttestationSupplement)_supplements[0]).SupplementCode;
			int lastIdentical = 0;
			for(int i = 1; i < _supplements.Count; i++)
			{
				lastIdentical = i;
				if(((AttestationSupplement)_supplements[i]).SupplementType != t0
					|| ((AttestationSupplement)_supplements[i]).SupplementCode != c0)
				{
					break;
				}
			}
			lastIdentical++; //one day more to stop the loop
			_supplements.RemoveRange(lastIdentical, _supplements.Count - lastIdentical);
		}

		/// <summary>
		/// Checks the radio button for the earliest supplement's AttestationType; with no
		/// supplements, holidays is chosen, and a value other than 13, 14 or 15 leaves the current
		/// choice.
		/// </summary>
		private void setAttestationType()
		{
			if(_supplements.Count == 0)
			{
				this.radioButton_holidays.Checked = true;
			}
			else
			{
				switch(((AttestationSupplement)_supplements[0]).AttestationType)
				{
					case 13: this.radioButton_sick.Checked = true; break;
					case 14: this.radioButton_holidays.Checked = true; break;
					case 15: this.radioButton_notAETR.Checked = true; break;
				}
			}
		}

		/// <summary>
		/// Draws a left aligned string beginning at <code>pos</code> on the postion given in <code>pos</code>
		/// </summary>
		private Point DrawStringLeftAligned(Graphics graph, string str, Font fon, Brush brush, Point pos)
		{
			// A non-zero pos.X becomes the new indent for wrapped lines; callers pass the X of 0
			// returned by the previous draw to keep the current indent.
			if(pos.X != 0)
			{
				_actCursorPosX = pos.X;
			}

			// Compared by value with fon to recognise a value that is drawn underlined in one
			// piece.
			Font fonUnderline				= new Font("Times New Roman", 12, FontStyle.Underline);
			Point existingPos				= pos;

			if(_printing)
			{
				existingPos.X += 30;
			}
			// An underlined string is drawn whole at the indent, without wrapping, and ends the
			// line.
			if(fon.Equals(fonUnderline) == true)
			{
				existingPos.X = _actCursorPosX;
				DrawWord(graph, str, fon, brush, existingPos);
				return new Point(0, existingPos.Y + 18);
			}
			else
			{
				// Words are drawn one at a time; start holds the index of the current word in str,
				// so a wrap can pass on the rest.
				string[] words = str.Split(' ');
				int start = 0;
				foreach(string word in words)
				{
					if(_printing == true)
					{
						// If the word would reach x 680, the line moves 18 lower to the indent,
						// and a recursive call draws the rest of the string from this word; its
						// result is returned.
						if(existingPos.X + TextRenderer.MeasureText(graph, word, fon).Width - 3 >= 680)
						{
							existingPos.Y			+= 18;
							existingPos.X			= _actCursorPosX;
							string substr			= str.Substring(start);
							Point erg = DrawStringLeftAligned(graph, substr, fon, brush, existingPos);
							return erg;
						}
						else
						{
							// Once a label has switched fon to underline, the remaining text is
							// drawn as one piece from here, and the indent is set to this x.
							if(fon.Equals(fonUnderline) == true)
							{
								string substr2		= str.Substring(start);
								_actCursorPosX		= existingPos.X;
								existingPos = DrawWord(graph, substr2, fon, brush, existingPos);
								existingPos.X		= _actCursorPosX;
								break;
							}
							else
							{
								existingPos = DrawWord(graph, word, fon, brush, existingPos);
							}
						}
					}
					else
					{
						// The preview wraps the same way at x 620.
						if(existingPos.X + TextRenderer.MeasureText(graph, word, fon).Width - 3 >= 620)
						{
							existingPos.Y			+= 18;
							existingPos.X			= _actCursorPosX;
							string substr			= str.Substring(start);
							Point erg = DrawStringLeftAligned(graph, substr, fon, brush, existingPos);
							return erg;
						}
						else
						{
							if(fon == fonUnderline)
							{
								string substr2		= str.Substring(start);
								_actCursorPosX		= existingPos.X;
								existingPos 		= DrawWord(graph, substr2, fon, brush, existingPos);
								existingPos.X		= _actCursorPosX;
								break;
							}
							else
							{
								existingPos = DrawWord(graph, word, fon, brush, existingPos);
							}
						}
					}				
				
					// A word ending in a colon closes the field label, so the words after it are
					// underlined: in "5. E-Mail-Adresse: a b" the label stays regular and "a b" is
					// underlined.
					if(word.EndsWith(":"))
					{
						fon = fonUnderline;
					}
					start += word.Length + 1;
				}
				// Sets the indent for later wraps: the start of the value after an underlined
				// value, otherwise the end of the text; the returned X of 0 keeps that indent.
				_actCursorPosX = existingPos.X;
				return new Point(0, existingPos.Y + 18);
			}
		}

		/// <summary>
		/// Draws <code>str</code> centered at the line given with <code>pos</code>
		/// </summary>
		private Point DrawStringCentered(Graphics graph, string str, Font fon, Brush brush, Point pos)
		{
			// Centres on x 310: a string 200 pixels wide starts at 210, or at 240 when printing.
			float actPos					= TextRenderer.MeasureText(graph, str, fon).Width;
			float leftPos					= (float)(310 - (actPos / 2.0));

			if(_printing)
			{
				leftPos += 30;
			}
			Point existingPos				= new Point((int)leftPos, pos.Y);
			string[] words					= str.Split(' ');
			foreach(string word in words)
			{
				if(_printing)
				{
					if(existingPos.X + TextRenderer.MeasureText(graph, word, fon).Width - 3 >= 680)
					{
						existingPos.Y			+= 18;
						string substr			= str.Substring(str.IndexOf(word));
						Point erg = DrawStringCentered(graph, substr, fon, brush, existingPos);
						return erg;
					}
					else
					{
						existingPos = DrawWord(graph, word, fon, brush, existingPos);
					}
				}
				else
				{
					if(existingPos.X + TextRenderer.MeasureText(graph, word, fon).Width - 3 >= 620)
					{
						existingPos.Y			+= 18;
						string substr			= str.Substring(str.IndexOf(word));
						Point erg = DrawStringCentered(graph, substr, fon, brush, existingPos);
						return erg;
					}
					else
					{
						existingPos = DrawWord(graph, word, fon, brush, existingPos);
					}
				}
			}
			return new Point(0, existingPos.Y + 18);
		}

		/// <summary>
		/// Draws text as given in <code>word</code>
		/// </summary>
		private Point DrawWord(Graphics graph, string word, Font fon, Brush brush, Point pos)
		{
			string txt							= word;
			
			// Draws 3 pixels left of pos.X and returns the x after the text (the MeasureString
			// width minus 3) on the same line.
			graph.DrawString(txt, fon, brush, pos.X-3, pos.Y);
			Point ret							= new Point(pos.X + (int)graph.MeasureString(word, fon).Width -3, pos.Y);
			return ret;
		}

		/// <summary>
		/// Draws a line from <code>lp1</code> to <code>lp2</code>
		/// </summary>
		private Point DrawLine(Graphics graph, Pen pen, Point lp1, Point lp2)
		{
			// When printing, the start moves 20 and the end 60 to the right.
			if(_printing)
			{
				lp1.X+= 20;
				lp2.X+= 60;
			}
			graph.DrawLine(pen, lp1, lp2);
			// Returns X 0 and a Y 5 pixels below the line.
			return new Point(0, lp2.Y + 5);
		}

		/// <summary>
		/// Inserts an empty line at <code>pos</code>
		/// </summary>
		private Point DrawEmptyLine(Point pos)
		{
			// Keeps X and moves down 12, two thirds of an 18-pixel text line.
			return new Point(pos.X, pos.Y+12);
		}

		/// <summary>
		/// Draws a rectangle given with <code>rect</code> and crosses it if <code>crossed</code> is <code>true</code>
		/// </summary>
		private Point DrawCrossField(Graphics graph, Pen pen, Rectangle rect, bool crossed)
		{
			// The box is drawn 5 right of and 3 below rect, and the returned x leaves a 10-pixel
			// gap after rect; with rect at x 60 and width 12, the next text starts at 82.
			if(_printing) rect.X += 30;
			graph.DrawRectangle(pen, rect.X + 5, rect.Y + 3, rect.Width, rect.Height);
			if(crossed)
			{
				CrossCrossField(graph, rect, pen);
			}
			return new Point(rect.X + rect.Width + 10, rect.Y);
		}

		/// <summary>
		/// Draws two lines through the given rectangle <code>rect</code>
		/// </summary>
		private void CrossCrossField(Graphics graph, Rectangle rect, Pen pen)
		{
			// Both diagonals use the same 5 and 3 offset as the box, so the cross fills it
			// exactly.
			graph.DrawLine(pen, rect.X + 5, rect.Y + 3, rect.X + rect.Width + 5, rect.Y + rect.Height + 3);
			graph.DrawLine(pen, rect.X + 5, rect.Y + rect.Height + 3, rect.X + rect.Width + 5, rect.Y + 3);
		}

		/// <summary>
		/// Draws all data on form for printing
		/// </summary>
		private bool Illustrate(Graphics graph, object sender)
		{
			// While printing, only a GraphDocument sender draws; a preview paint arriving then
			// returns without drawing. Every path returns false.
			if(sender.GetType() != typeof(GraphDocument) && _printing)
			{
				return false;
			}
			if(_printing)
			{
				// The print scale is applied here; the preview scale is applied by
				// panel_preview_Paint before the call.
				graph.ScaleTransform(_zoomPrint, _zoomPrint);
			}
			graph.Clear(Color.White);

			int yAdditional							= 0;
			int xAdditional							= 0;
			if(_printing)
			{
				// Printing moves the start 40 down and 30 right.
				yAdditional							= 40;
				xAdditional							= 30;
			}
			
			//Title
			Font titleFont							= new Font("Times New Roman", 12, FontStyle.Bold);
			Font titleFontUnterline					= new Font("Times New Roman", 12, FontStyle.Underline);
			Brush titleBrush						= Brushes.Black;
			Point pos								= new Point(xAdditional, yAdditional);
			// Each Draw call returns the position of the next line, so the order of these calls is
			// the order on the page.
			pos										= DrawStringCentered(graph, TextResources.GetText(2128, "BESCHEINIGUNG VON TÄTIGKEITEN GEMÄSS DER", new object[0]), titleFont, titleBrush, pos);
			pos										= DrawStringCentered(graph, TextResources.GetText(2129, "VERORDNUNG (EG) NR. 561/2006", new object[0]), titleFont, titleBrush, pos);
			pos										= DrawStringCentered(graph, TextResources.GetText(2130, "ODER", new object[0]), titleFont, titleBrush, pos);
			pos										= DrawStringCentered(graph, TextResources.GetText(2131, "GEMÄSS DEM EUROPÄISCHEN ÜBEREINKOMMEN ÜBER DIE ARBEIT DES IM", new object[0]), titleFont, titleBrush, pos);
			pos										= DrawStringCentered(graph, TextResources.GetText(2132, "INTERNATIONALEN STRASSENVERKEHR BESCHÄFTIGTEN", new object[0]), titleFont, titleBrush, pos);
			pos										= DrawStringCentered(graph, TextResources.GetText(2133, "FAHRPERSONALS (AETR)", new object[0]), titleFont, titleBrush, pos);

			titleFont								= new Font("Times New Roman", 12, FontStyle.Italic);
			pos.Y									+= 12;
			pos										= DrawStringCentered(graph, TextResources.GetText(2134, "Vor jeder Fahrt maschinenschriftlich auszufüllen und zu unterschreiben", new object[0]), titleFont, titleBrush, pos);
			pos										= DrawStringCentered(graph, TextResources.GetText(2135, "Zusammen mit den Original-Fahrtenschreiberaufzeichnungen aufzubewahren", new object[0]), titleFont, titleBrush, pos);
			pos										= DrawStringCentered(graph, TextResources.GetText(2136, "Falsche Bescheinigungen stellen einen Verstoss gegen geltendes Recht dar", new object[0]), titleFont, titleBrush, pos);

			titleFont								= new Font("Times New Roman", 12, FontStyle.Regular);
			pos.Y									+= 12;
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2137, "1. Name des Unternehmens:", new object[0]) + " " + Settings.GetParam("compName", TextResources.GetText(2126, "nicht konfiguriert", new object[0])), titleFont, titleBrush, pos);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2138, "2. Strasse, Hausnr., Land, Postleitzahl, Ort:", new object[0]) + " " + Settings.GetParam("compStreetAndNumber", TextResources.GetText(2126, "nicht konfiguriert", new object[0])), titleFont, titleBrush, pos);
			// After field 2, the indent is the x where its underlined value began, so the country,
			// postcode and city line starts under the street.
			pos.X									= _actCursorPosX;
			pos										= DrawStringLeftAligned(graph, Settings.GetParam("compCountry", TextResources.GetText(2126, "nicht konfiguriert", new object[0])) + " - " +
															Settings.GetParam("compPLZ", TextResources.GetText(2126, "nicht konfiguriert", new object[0])) + " " +
															Settings.GetParam("compCity", TextResources.GetText(2126, "nicht konfiguriert", new object[0])), titleFontUnterline, titleBrush, pos);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2139, "3. Telefon-Nr.°(mit internationaler Vorwahl):", new object[0]) + " " + Settings.GetParam("compTel", TextResources.GetText(2126, "nicht konfiguriert", new object[0])), titleFont, titleBrush, pos);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2140, "4. Fax-Nr.°(mit internationaler Vorwahl):", new object[0]) + " " + Settings.GetParam("compFax", TextResources.GetText(2126, "nicht konfiguriert", new object[0])), titleFont, titleBrush, pos);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2141, "5. E-Mail-Adresse:", new object[0]) + " " + Settings.GetParam("compMail", TextResources.GetText(2126, "nicht konfiguriert", new object[0])), titleFont, titleBrush, pos);
			// Horizontal rule from the current x to 620, just below the last line.
			pos										= DrawLine(graph, 
				new Pen(titleBrush, 1), 
				new Point(pos.X + 5, pos.Y + 5),
				new Point(620, pos.Y + 5));
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2142, "Ich, der/die Unterzeichnende", new object[0]), titleFont, titleBrush, pos);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2143, "6. Name:", new object[0]) + " " + Settings.GetParam("signName", TextResources.GetText(2126, "nicht konfiguriert", new object[0])), titleFont, titleBrush, pos);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2144, "7. Position im Unternehmen:", new object[0]) + " " + Settings.GetParam("signPos", TextResources.GetText(2126, "nicht konfiguriert", new object[0])), titleFont, titleBrush, pos);
			pos										= DrawEmptyLine(pos);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2145, "erkläre, dass sich der Fahrer/die Fahrerin", new object[0]), titleFont, titleBrush, pos);
			pos										= DrawEmptyLine(pos);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2146, "8. Name:", new object[0]) + " " + _fname + " " + _surname, titleFont, titleBrush, pos);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2147, "9. Geburtsdatum:", new object[0]) + " " + String.Format("{0:dd.MM.yyyy}", _birthdate), titleFont, titleBrush, pos);
			// The ID number is taken from the text box, so edits show in the preview before they
			// are saved.
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2148, "10. Nummer des Führerscheins, des Personalausweises oder des Reisepasses:", new object[0]) + " " + textBox_id.Text, titleFont, titleBrush, pos);
			pos										= DrawEmptyLine(pos);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2149, "im Zeitraum", new object[0]), titleFont, titleBrush, pos);
			pos										= DrawEmptyLine(pos);
			// The clock time comes from the time pickers and the day from the date pickers.
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2150, "11. von (Uhrzeit-Tag-Monat-Jahr):", new object[0]) + " " + String.Format("{0:HH:mm}", dtpFromTime.Value) + 
				"  " + String.Format("{0:dd.MM.yyyy}", dtpFromDate.Value), titleFont, titleBrush, pos);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2151, "12. bis (Uhrzeit-Tag-Monat-Jahr):", new object[0]) + " " + String.Format("{0:HH:mm}", dtpToTime.Value) + 
				"  " + String.Format("{0:dd.MM.yyyy}", dtpToDate.Value), titleFont, titleBrush, pos);
			pos.Y									+= 5;

			/* Typ Checkboxes */
			pos										= DrawStringLeftAligned(graph, "13.", titleFont, titleBrush, pos);
			pos.Y									-= 18;
			pos.X									+= 30;
			pos										= DrawCrossField(graph, new Pen(titleBrush, 1), new Rectangle(pos.X, pos.Y, 12, 12), radioButton_sick.Checked);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2207, "im Krankheitsurlaub befand", new object[0]), titleFont, titleBrush, pos);
			
			pos										= DrawStringLeftAligned(graph, "14.", titleFont, titleBrush, pos);
			pos.Y									-= 18;
			pos.X									+= 30;
			pos										= DrawCrossField(graph, new Pen(titleBrush, 1), new Rectangle(pos.X, pos.Y, 12, 12), radioButton_holidays.Checked);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2208, "im Erholungsurlaub befand", new object[0]), titleFont, titleBrush, pos);
			
			pos										= DrawStringLeftAligned(graph, "15.", titleFont, titleBrush, pos);
			pos.Y									-= 18;
			pos.X									+= 30;
			pos										= DrawCrossField(graph, new Pen(titleBrush, 1), new Rectangle(pos.X, pos.Y, 12, 12), radioButton_notAETR.Checked);
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2209, "ein vom Anwendungsbereich der Verordnung (EG) Nr. 561/2006 oder des AETR ausgenommenes Fahrzeug gelenkt hat", new object[0]), titleFont, titleBrush, pos);

			/* Insert empty line */
			pos										= DrawEmptyLine(pos);

			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2156, "16. Für das Unternehmen, Ort", new object[0]), titleFont, titleBrush, pos);
			// Moves back up onto the field 16 line and continues right after its text with the
			// underlined city, the date word and today's date underlined.
			pos.Y									-= 18;
			pos.X									= _actCursorPosX + 5;
			pos										= DrawWord(graph, Settings.GetParam("compCity", 
				TextResources.GetText(2126, "nicht konfiguriert", new object[0])), titleFontUnterline, titleBrush, pos);
			pos.X									+= 5;
			pos										= DrawWord(graph, TextResources.GetText(76, "Datum", new object[0]), titleFont, titleBrush, pos);
			pos.X									+= 5;
			pos										= DrawWord(graph, String.Format("{0:dd.MM.yyyy}", DateTime.Now), titleFontUnterline, titleBrush, pos);

			/* Insert line break */
			pos.X									= 0;
			pos.Y									+= 18;

			/* Insert empty line */
			pos										= DrawEmptyLine(pos);
			pos										= DrawEmptyLine(pos);

			/* Write "Company"-Signer field */
			pos										= DrawStringCentered(graph, TextResources.GetText(2157, "Unterschrift", new object[0]) + "__________________________________", titleFont, titleBrush, pos);

			/* insert empty line */
			pos										= DrawEmptyLine(pos);
			// Resets the indent so the wrapped lines of field 17 start at the left margin.
			_actCursorPosX							= 0;

			/* Insert notification line */
			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2210, "17. Ich, der Fahrer/die Fahrerin bestätige, dass ich im vorstehend genannten Zeitraum kein unter den Anwendungsbereich der Verordnung (EG) Nr. 561/2006 oder des AETR fallendes Fahrzeug gelenkt habe.", new object[0]), titleFont, titleBrush, pos);

			pos										= DrawStringLeftAligned(graph, TextResources.GetText(2161, "18. Ort", new object[0]), titleFont, titleBrush, pos);
			pos.Y									-= 18;
			pos.X									= _actCursorPosX + 5;
			pos										= DrawWord(graph, Settings.GetParam("compCity", 
				TextResources.GetText(2126, "nicht konfiguriert", new object[0])), titleFontUnterline, titleBrush, pos);
			pos.X									+= 5;
			pos										= DrawWord(graph, TextResources.GetText(76, "Datum", new object[0]), titleFont, titleBrush, pos);
			pos.X									+= 5;
			pos										= DrawWord(graph, String.Format("{0:dd.MM.yyyy}", DateTime.Now), titleFontUnterline, titleBrush, pos);

			/* Insert line break */
			pos.X									= 0;
			pos.Y									+= 18;

			/* Insert empty line */
			pos										= DrawEmptyLine(pos);

			/* Write "Driver"-Signer field */
			pos										= DrawStringCentered(graph, TextResources.GetText(2162, "Unterschrift des Fahrers/der Fahrerin", new object[0]) + "__________________________________", titleFont, titleBrush, pos);


			// Lets the next preview paint scale its new Graphics again.
			_zoomed = false;
			return false;
		}

		/// <summary>
		/// Prints this document with standard printdialog
		/// </summary>
		private void PrintDocument()
		{
			// Ignores calls while a print is running. A single print takes the printer from the
			// selectedPrinter setting or asks with a PrintDialog, and stops on cancel. An invalid
			// printer also stops it, with a warning only when no printer is installed.
			if(_printing)
			{
				return;
			}
			_printing = true;

			// Illustrate draws the page and, because _printing is now set, does so only for a
			// GraphDocument sender.
			GraphDocument printDoc = new GraphDocument(new Illustrator(this.Illustrate));
			if(!_multiPrint)
			{
                string pfStandardPrinter = Settings.GetParam("selectedPrinter", "");
                if (!"".Equals(pfStandardPrinter))
                {
                    printDoc.PrinterSettings.PrinterName = pfStandardPrinter;
                }
                else
                {
                    PrintDialog dlg = new PrintDialog();
                    dlg.PrinterSettings = printDoc.PrinterSettings;
                    DialogResult result = dlg.ShowDialog(this);

                    if (result == DialogResult.OK)
                    {
                        printDoc.PrinterSettings.PrinterName = dlg.PrinterSettings.PrinterName;
                    }
                    else
                    {
                        _printing = false;
                        return;
                    }
                }

				if(!printDoc.PrinterSettings.IsValid)
				{
					if(PrinterSettings.InstalledPrinters.Count == 0)
					{
						MessageBox.Show(TextResources.GetText(1413, "Es konnten keine installierten Drucker auf Ihrem System ermittelt werden.\nSie benötigen für die gewählte Funktion mindestens einen installierten Drucker.", new object[0]), TextResources.GetText(414, "Keinen Drucker gefunden...", new object[0]), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						_printing = false;
						return;
					}
					_printing = false;
					return;
				}
			}

			// Orientation, colour and margins come from settings, with 15, 15, 25 and 20 as the
			// margin defaults.
			printDoc.DefaultPageSettings.Landscape		= Settings.GetParam("landscape", false);
			printDoc.DefaultPageSettings.Color			= !Settings.GetParam("printSW", false);
			printDoc.DefaultPageSettings.Margins.Bottom		= Settings.GetParam("border_bottom", 15);
			printDoc.DefaultPageSettings.Margins.Top		= Settings.GetParam("border_top", 15);
			printDoc.DefaultPageSettings.Margins.Left		= Settings.GetParam("border_left", 25);
			printDoc.DefaultPageSettings.Margins.Right		= Settings.GetParam("border_right", 20);

			// Each margin is divided by 10 with integer division, converted from tenths of a
			// millimetre to thousandths of an inch, then multiplied by 10; settings of 15 and 19
			// both become 1 before the conversion.
			printDoc.DefaultPageSettings.Margins.Bottom		= PrinterUnitConvert.Convert(printDoc.DefaultPageSettings.Margins.Bottom / 10, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.ThousandthsOfAnInch) * 10;
			printDoc.DefaultPageSettings.Margins.Top		= PrinterUnitConvert.Convert(printDoc.DefaultPageSettings.Margins.Top / 10, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.ThousandthsOfAnInch) * 10;
			printDoc.DefaultPageSettings.Margins.Left		= PrinterUnitConvert.Convert(printDoc.DefaultPageSettings.Margins.Left / 10, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.ThousandthsOfAnInch) * 10;
			printDoc.DefaultPageSettings.Margins.Right		= PrinterUnitConvert.Convert(printDoc.DefaultPageSettings.Margins.Right / 10, PrinterUnit.TenthsOfAMillimeter, PrinterUnit.ThousandthsOfAnInch) * 10;
			// StandardPrintController prints without the framework's page-progress dialog.
			printDoc.PrintController						= new StandardPrintController();

			try
			{
                printDoc.Print();
			}
			finally
			{
				// Reset even if Print throws, so the form can print again.
				_printing = false;
				if(_statusDialog != null && !_statusDialog.Disposing)
				{
					_statusDialog.Dispose();
				}
			}
		}

		/// <summary>
		/// Half the panel width minus half the text width, shifted 150 when printing and 105 in the
		/// preview; with a panel 410 wide and text 100 wide, the preview result is 260.
		/// </summary>
		private float getCenterPointX(Graphics graph, Font fon, string str, GrafikPanel panel)
		{
			float padding = panel.Width;
			string txt	= str;
			float width = (float)graph.MeasureString(txt, fon).Width;
			float ret = (float)(padding / 2 - width / 2);
			if(_printing)
			{
				return ret + 150;
			}
			else
			{
				return ret + 105;
			}
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttestationOfActivities));
            this.label_company = new System.Windows.Forms.Label();
            this.button_editComp = new System.Windows.Forms.Button();
            this.lb_company = new System.Windows.Forms.Label();
            this.lb_preview = new System.Windows.Forms.Label();
            this.lb_signer = new System.Windows.Forms.Label();
            this.label_signer = new System.Windows.Forms.Label();
            this.button_editSigner = new System.Windows.Forms.Button();
            this.label_driver = new System.Windows.Forms.Label();
            this.textBox_id = new System.Windows.Forms.TextBox();
            this.label_iddesc = new System.Windows.Forms.Label();
            this.label_driverBG = new System.Windows.Forms.Label();
            this.lb_driver = new System.Windows.Forms.Label();
            this.lb_timespan = new System.Windows.Forms.Label();
            this.label_timespan = new System.Windows.Forms.Label();
            this.dtpFromDate = new System.Windows.Forms.DateTimePicker();
            this.dtpFromTime = new System.Windows.Forms.DateTimePicker();
            this.dtpToTime = new System.Windows.Forms.DateTimePicker();
            this.dtpToDate = new System.Windows.Forms.DateTimePicker();
            this.label_from = new System.Windows.Forms.Label();
            this.label_to = new System.Windows.Forms.Label();
            this.lb_attTyp = new System.Windows.Forms.Label();
            this.label_AttType = new System.Windows.Forms.Label();
            this.radioButton_sick = new System.Windows.Forms.RadioButton();
            this.radioButton_holidays = new System.Windows.Forms.RadioButton();
            this.radioButton_notAETR = new System.Windows.Forms.RadioButton();
            this.button_print = new System.Windows.Forms.Button();
            this.button_abort = new System.Windows.Forms.Button();
            this.panel_Rahmen = new System.Windows.Forms.Panel();
            this.panel_preview = new TachoPlus.Fleet.AttestationOfActivities.GrafikPanel();
            this.button_printMultiLanguage = new System.Windows.Forms.Button();
            this.listView_langs = new System.Windows.Forms.ListView();
            this.button_selectAll = new System.Windows.Forms.Button();
            this.button_deselectAll = new System.Windows.Forms.Button();
            this.button_abortMultiPrint = new System.Windows.Forms.Button();
            this.panel_Rahmen.SuspendLayout();
            this.SuspendLayout();
            // 
            // label_company
            // 
            this.label_company.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.label_company.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_company.Location = new System.Drawing.Point(8, 24);
            this.label_company.Name = "label_company";
            this.label_company.Size = new System.Drawing.Size(216, 112);
            this.label_company.TabIndex = 15;
            // 
            // button_editComp
            // 
            this.button_editComp.Location = new System.Drawing.Point(143, 112);
            this.button_editComp.Name = "button_editComp";
            this.button_editComp.Size = new System.Drawing.Size(80, 23);
            this.button_editComp.TabIndex = 16;
            this.button_editComp.Text = DradeVik.Resources.TextResources.GetText(2125, "bearbeiten", new object[0]);
            this.button_editComp.Click += new System.EventHandler(this.button_editComp_Click);
            // 
            // lb_company
            // 
            this.lb_company.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lb_company.Location = new System.Drawing.Point(8, 8);
            this.lb_company.Name = "lb_company";
            this.lb_company.Size = new System.Drawing.Size(168, 16);
            this.lb_company.TabIndex = 17;
            this.lb_company.Text = DradeVik.Resources.TextResources.GetText(2117, "Unternehmen", new object[0]);
            // 
            // lb_preview
            // 
            this.lb_preview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lb_preview.Location = new System.Drawing.Point(240, 8);
            this.lb_preview.Name = "lb_preview";
            this.lb_preview.Size = new System.Drawing.Size(168, 16);
            this.lb_preview.TabIndex = 18;
            this.lb_preview.Text = DradeVik.Resources.TextResources.GetText(2118, "Vorschau", new object[0]);
            // 
            // lb_signer
            // 
            this.lb_signer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lb_signer.Location = new System.Drawing.Point(8, 144);
            this.lb_signer.Name = "lb_signer";
            this.lb_signer.Size = new System.Drawing.Size(168, 16);
            this.lb_signer.TabIndex = 19;
            this.lb_signer.Text = DradeVik.Resources.TextResources.GetText(2163, "Unterzeichner", new object[0]);
            // 
            // label_signer
            // 
            this.label_signer.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.label_signer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_signer.Location = new System.Drawing.Point(8, 160);
            this.label_signer.Name = "label_signer";
            this.label_signer.Size = new System.Drawing.Size(216, 56);
            this.label_signer.TabIndex = 20;
            // 
            // button_editSigner
            // 
            this.button_editSigner.Location = new System.Drawing.Point(143, 192);
            this.button_editSigner.Name = "button_editSigner";
            this.button_editSigner.Size = new System.Drawing.Size(80, 23);
            this.button_editSigner.TabIndex = 21;
            this.button_editSigner.Text = DradeVik.Resources.TextResources.GetText(2125, "bearbeiten", new object[0]);
            this.button_editSigner.Click += new System.EventHandler(this.button_editSigner_Click);
            // 
            // label_driver
            // 
            this.label_driver.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.label_driver.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label_driver.Location = new System.Drawing.Point(16, 248);
            this.label_driver.Name = "label_driver";
            this.label_driver.Size = new System.Drawing.Size(200, 32);
            this.label_driver.TabIndex = 24;
            // 
            // textBox_id
            // 
            this.textBox_id.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.textBox_id.Location = new System.Drawing.Point(16, 328);
            this.textBox_id.Name = "textBox_id";
            this.textBox_id.Size = new System.Drawing.Size(200, 20);
            this.textBox_id.TabIndex = 25;
            this.textBox_id.TextChanged += new System.EventHandler(this.textBox_id_TextChanged);
            this.textBox_id.Click += new System.EventHandler(this.textBox_id_Click);
            // 
            // label_iddesc
            // 
            this.label_iddesc.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.label_iddesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label_iddesc.Location = new System.Drawing.Point(16, 280);
            this.label_iddesc.Name = "label_iddesc";
            this.label_iddesc.Size = new System.Drawing.Size(192, 48);
            this.label_iddesc.TabIndex = 23;
            this.label_iddesc.Text = DradeVik.Resources.TextResources.GetText(2121, "Nummer des Führerscheins, des Personalausweises oder des Reisepasses:", new object[0]);
            this.label_iddesc.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // label_driverBG
            // 
            this.label_driverBG.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.label_driverBG.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_driverBG.Location = new System.Drawing.Point(8, 240);
            this.label_driverBG.Name = "label_driverBG";
            this.label_driverBG.Size = new System.Drawing.Size(216, 114);
            this.label_driverBG.TabIndex = 23;
            // 
            // lb_driver
            // 
            this.lb_driver.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lb_driver.Location = new System.Drawing.Point(8, 224);
            this.lb_driver.Name = "lb_driver";
            this.lb_driver.Size = new System.Drawing.Size(168, 16);
            this.lb_driver.TabIndex = 24;
            this.lb_driver.Text = DradeVik.Resources.TextResources.GetText(879, "Fahrer", new object[0]);
            // 
            // lb_timespan
            // 
            this.lb_timespan.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lb_timespan.Location = new System.Drawing.Point(8, 360);
            this.lb_timespan.Name = "lb_timespan";
            this.lb_timespan.Size = new System.Drawing.Size(168, 16);
            this.lb_timespan.TabIndex = 26;
            this.lb_timespan.Text = DradeVik.Resources.TextResources.GetText(2120, "Zeitraum", new object[0]);
            // 
            // label_timespan
            // 
            this.label_timespan.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.label_timespan.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_timespan.Location = new System.Drawing.Point(8, 376);
            this.label_timespan.Name = "label_timespan";
            this.label_timespan.Size = new System.Drawing.Size(216, 59);
            this.label_timespan.TabIndex = 27;
            // 
            // dtpFromDate
            // 
            this.dtpFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpFromDate.Location = new System.Drawing.Point(48, 384);
            this.dtpFromDate.Name = "dtpFromDate";
            this.dtpFromDate.ShowUpDown = true;
            this.dtpFromDate.Size = new System.Drawing.Size(88, 20);
            this.dtpFromDate.TabIndex = 28;
            this.dtpFromDate.ValueChanged += new System.EventHandler(this.dtpFromDate_ValueChanged);
            // 
            // dtpFromTime
            // 
            this.dtpFromTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpFromTime.Location = new System.Drawing.Point(144, 384);
            this.dtpFromTime.Name = "dtpFromTime";
            this.dtpFromTime.ShowUpDown = true;
            this.dtpFromTime.Size = new System.Drawing.Size(72, 20);
            this.dtpFromTime.TabIndex = 29;
            this.dtpFromTime.ValueChanged += new System.EventHandler(this.dtpFromTime_ValueChanged);
            // 
            // dtpToTime
            // 
            this.dtpToTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.dtpToTime.Location = new System.Drawing.Point(144, 408);
            this.dtpToTime.Name = "dtpToTime";
            this.dtpToTime.ShowUpDown = true;
            this.dtpToTime.Size = new System.Drawing.Size(72, 20);
            this.dtpToTime.TabIndex = 31;
            this.dtpToTime.ValueChanged += new System.EventHandler(this.dtpToTime_ValueChanged);
            // 
            // dtpToDate
            // 
            this.dtpToDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpToDate.Location = new System.Drawing.Point(48, 408);
            this.dtpToDate.Name = "dtpToDate";
            this.dtpToDate.ShowUpDown = true;
            this.dtpToDate.Size = new System.Drawing.Size(88, 20);
            this.dtpToDate.TabIndex = 40;
            this.dtpToDate.ValueChanged += new System.EventHandler(this.dtpToDate_ValueChanged);
            // 
            // label_from
            // 
            this.label_from.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.label_from.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label_from.Location = new System.Drawing.Point(17, 384);
            this.label_from.Name = "label_from";
            this.label_from.Size = new System.Drawing.Size(168, 16);
            this.label_from.TabIndex = 32;
            this.label_from.Text = DradeVik.Resources.TextResources.GetText(251, "von", new object[0]);
            // 
            // label_to
            // 
            this.label_to.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.label_to.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label_to.Location = new System.Drawing.Point(17, 408);
            this.label_to.Name = "label_to";
            this.label_to.Size = new System.Drawing.Size(168, 16);
            this.label_to.TabIndex = 33;
            this.label_to.Text = DradeVik.Resources.TextResources.GetText(252, "bis", new object[0]);
            // 
            // lb_attTyp
            // 
            this.lb_attTyp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.lb_attTyp.Location = new System.Drawing.Point(8, 440);
            this.lb_attTyp.Name = "lb_attTyp";
            this.lb_attTyp.Size = new System.Drawing.Size(168, 16);
            this.lb_attTyp.TabIndex = 34;
            this.lb_attTyp.Text = DradeVik.Resources.TextResources.GetText(2116, "Art der Absenz", new object[0]);
            // 
            // label_AttType
            // 
            this.label_AttType.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.label_AttType.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.label_AttType.Location = new System.Drawing.Point(8, 456);
            this.label_AttType.Name = "label_AttType";
            this.label_AttType.Size = new System.Drawing.Size(216, 113);
            this.label_AttType.TabIndex = 35;
            // 
            // radioButton_sick
            // 
            this.radioButton_sick.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.radioButton_sick.Location = new System.Drawing.Point(16, 464);
            this.radioButton_sick.Name = "radioButton_sick";
            this.radioButton_sick.Size = new System.Drawing.Size(192, 16);
            this.radioButton_sick.TabIndex = 36;
            this.radioButton_sick.Text = DradeVik.Resources.TextResources.GetText(2123, "Krankheitsurlaub", new object[0]);
            this.radioButton_sick.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.radioButton_sick.UseVisualStyleBackColor = false;
            this.radioButton_sick.CheckedChanged += new System.EventHandler(this.radioButton_sick_CheckedChanged);
            // 
            // radioButton_holidays
            // 
            this.radioButton_holidays.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.radioButton_holidays.Location = new System.Drawing.Point(16, 480);
            this.radioButton_holidays.Name = "radioButton_holidays";
            this.radioButton_holidays.Size = new System.Drawing.Size(192, 16);
            this.radioButton_holidays.TabIndex = 37;
            this.radioButton_holidays.Text = DradeVik.Resources.TextResources.GetText(2122, "Erholungsurlaub", new object[0]);
            this.radioButton_holidays.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.radioButton_holidays.UseVisualStyleBackColor = false;
            this.radioButton_holidays.CheckedChanged += new System.EventHandler(this.radioButton_holidays_CheckedChanged);
            // 
            // radioButton_notAETR
            // 
            this.radioButton_notAETR.BackColor = System.Drawing.Color.FromArgb(224, 224, 224);
            this.radioButton_notAETR.Checked = true;
            this.radioButton_notAETR.Location = new System.Drawing.Point(16, 496);
            this.radioButton_notAETR.Name = "radioButton_notAETR";
            this.radioButton_notAETR.Size = new System.Drawing.Size(192, 64);
            this.radioButton_notAETR.TabIndex = 38;
            this.radioButton_notAETR.TabStop = true;
            this.radioButton_notAETR.Text = DradeVik.Resources.TextResources.GetText(2164, "Lenkte ein von der Verordnung (EG) Nr. 561/2006 oder des AETR ausgenommenes Fahrz", new object[0]) + "eug";
            this.radioButton_notAETR.UseVisualStyleBackColor = false;
            this.radioButton_notAETR.CheckedChanged += new System.EventHandler(this.radioButton_notAETR_CheckedChanged);
            // 
            // button_print
            // 
            this.button_print.Location = new System.Drawing.Point(478, 580);
            this.button_print.Name = "button_print";
            this.button_print.Size = new System.Drawing.Size(173, 24);
            this.button_print.TabIndex = 39;
            this.button_print.Text = DradeVik.Resources.TextResources.GetText(2241, "Ansicht drucken", new object[0]);
            this.button_print.Click += new System.EventHandler(this.button_print_Click);
            // 
            // button_abort
            // 
            this.button_abort.Location = new System.Drawing.Point(478, 610);
            this.button_abort.Name = "button_abort";
            this.button_abort.Size = new System.Drawing.Size(173, 24);
            this.button_abort.TabIndex = 40;
            this.button_abort.Text = DradeVik.Resources.TextResources.GetText(176, "Abbrechen", new object[0]);
            this.button_abort.Click += new System.EventHandler(this.button_abort_Click);
            // 
            // panel_Rahmen
            // 
            this.panel_Rahmen.AutoScroll = true;
            this.panel_Rahmen.BackColor = System.Drawing.Color.White;
            this.panel_Rahmen.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_Rahmen.Controls.Add(this.panel_preview);
            this.panel_Rahmen.Location = new System.Drawing.Point(240, 24);
            this.panel_Rahmen.Name = "panel_Rahmen";
            this.panel_Rahmen.Size = new System.Drawing.Size(412, 550);
            this.panel_Rahmen.TabIndex = 42;
            // 
            // panel_preview
            // 
            this.panel_preview.BackColor = System.Drawing.Color.White;
            this.panel_preview.Location = new System.Drawing.Point(0, 0);
            this.panel_preview.Name = "panel_preview";
            this.panel_preview.Size = new System.Drawing.Size(410, 548);
            this.panel_preview.TabIndex = 42;
            this.panel_preview.Paint += new System.Windows.Forms.PaintEventHandler(this.panel_preview_Paint);
            // 
            // button_printMultiLanguage
            // 
            this.button_printMultiLanguage.Location = new System.Drawing.Point(240, 580);
            this.button_printMultiLanguage.Name = "button_printMultiLanguage";
            this.button_printMultiLanguage.Size = new System.Drawing.Size(231, 24);
            this.button_printMultiLanguage.TabIndex = 43;
            this.button_printMultiLanguage.Text = DradeVik.Resources.TextResources.GetText(2242, "In mehreren Sprachen drucken...", new object[0]);
            this.button_printMultiLanguage.Click += new System.EventHandler(this.button_printMultiLanguage_Click);
            // 
            // listView_langs
            // 
            this.listView_langs.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listView_langs.CheckBoxes = true;
            this.listView_langs.Location = new System.Drawing.Point(240, 240);
            this.listView_langs.Name = "listView_langs";
            this.listView_langs.Size = new System.Drawing.Size(231, 340);
            this.listView_langs.TabIndex = 46;
            this.listView_langs.UseCompatibleStateImageBehavior = false;
            this.listView_langs.View = System.Windows.Forms.View.List;
            this.listView_langs.Visible = false;
            // 
            // button_selectAll
            // 
            this.button_selectAll.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_selectAll.Location = new System.Drawing.Point(241, 527);
            this.button_selectAll.Name = "button_selectAll";
            this.button_selectAll.Size = new System.Drawing.Size(114, 23);
            this.button_selectAll.TabIndex = 47;
            this.button_selectAll.Text = DradeVik.Resources.TextResources.GetText(1817, "Alle", new object[0]);
            this.button_selectAll.UseVisualStyleBackColor = true;
            this.button_selectAll.Visible = false;
            this.button_selectAll.Click += new System.EventHandler(this.button_selectAll_Click);
            // 
            // button_deselectAll
            // 
            this.button_deselectAll.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_deselectAll.Location = new System.Drawing.Point(355, 527);
            this.button_deselectAll.Name = "button_deselectAll";
            this.button_deselectAll.Size = new System.Drawing.Size(115, 23);
            this.button_deselectAll.TabIndex = 48;
            this.button_deselectAll.Text = DradeVik.Resources.TextResources.GetText(1246, "Keine", new object[0]);
            this.button_deselectAll.UseVisualStyleBackColor = true;
            this.button_deselectAll.Visible = false;
            this.button_deselectAll.Click += new System.EventHandler(this.button_deselectAll_Click);
            // 
            // button_abortMultiPrint
            // 
            this.button_abortMultiPrint.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_abortMultiPrint.Image = ((System.Drawing.Image)(resources.GetObject("button_abortMultiPrint.Image")));
            this.button_abortMultiPrint.Location = new System.Drawing.Point(241, 550);
            this.button_abortMultiPrint.Name = "button_abortMultiPrint";
            this.button_abortMultiPrint.Size = new System.Drawing.Size(229, 29);
            this.button_abortMultiPrint.TabIndex = 49;
            this.button_abortMultiPrint.Text = DradeVik.Resources.TextResources.GetText(176, "Abbrechen", new object[0]);
            this.button_abortMultiPrint.UseVisualStyleBackColor = true;
            this.button_abortMultiPrint.Visible = false;
            this.button_abortMultiPrint.Click += new System.EventHandler(this.button_abortMultiPrint_Click);
            // 
            // AttestationOfActivities
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(660, 642);
            this.Controls.Add(this.button_abortMultiPrint);
            this.Controls.Add(this.button_deselectAll);
            this.Controls.Add(this.button_selectAll);
            this.Controls.Add(this.listView_langs);
            this.Controls.Add(this.button_printMultiLanguage);
            this.Controls.Add(this.panel_Rahmen);
            this.Controls.Add(this.button_abort);
            this.Controls.Add(this.button_print);
            this.Controls.Add(this.radioButton_notAETR);
            this.Controls.Add(this.textBox_id);
            this.Controls.Add(this.radioButton_holidays);
            this.Controls.Add(this.radioButton_sick);
            this.Controls.Add(this.label_AttType);
            this.Controls.Add(this.lb_attTyp);
            this.Controls.Add(this.dtpToTime);
            this.Controls.Add(this.dtpToDate);
            this.Controls.Add(this.dtpFromTime);
            this.Controls.Add(this.dtpFromDate);
            this.Controls.Add(this.lb_timespan);
            this.Controls.Add(this.label_driver);
            this.Controls.Add(this.lb_driver);
            this.Controls.Add(this.button_editSigner);
            this.Controls.Add(this.label_signer);
            this.Controls.Add(this.lb_signer);
            this.Controls.Add(this.lb_preview);
            this.Controls.Add(this.lb_company);
            this.Controls.Add(this.button_editComp);
            this.Controls.Add(this.label_company);
            this.Controls.Add(this.label_iddesc);
            this.Controls.Add(this.label_driverBG);
            this.Controls.Add(this.label_to);
            this.Controls.Add(this.label_from);
            this.Controls.Add(this.label_timespan);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "AttestationOfActivities";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Formulareditor";
            this.TransparencyKey = System.Drawing.Color.FromArgb(255, 64, 128);
            this.Activated += new System.EventHandler(this.AttestationOfActivities_Activated);
            this.panel_Rahmen.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

		#region Handlers
		/// <summary>
		/// The first activation runs the full load with _init already false, so the period and
		/// absence type come from the supplements. A later activation after the settings form was
		/// opened reloads company, signer and driver data and keeps the user's period and type.
		/// </summary>
		private void AttestationOfActivities_Activated(object sender, System.EventArgs e)
		{
			if(!_settingsLoaded)
			{
				loadAttestationSettings();
				_settingsLoaded = true;
				panel_preview.Invalidate();
				textBox_id.Focus();
			}
			if(_seetingsChanged)
			{
				loadAttestationSettings();
				_seetingsChanged = false;
				panel_preview.Invalidate();
			}
			textBox_id.Focus();
		}

		/// <summary>
		/// Reuses the settings form unless it is null or disposed (closed), and marks the settings as
		/// changed so the next activation reloads them.
		/// </summary>
		private void button_editComp_Click(object sender, System.EventArgs e)
		{
			// Reuses the settings form unless it is null or has been closed, and marks the
			// settings as changed so the next activation reloads them.
			if(_SETTINGS_FRM == null || _SETTINGS_FRM.IsDisposed)
			{
				_SETTINGS_FRM = new SettingsForm();
				_SETTINGS_FRM.LoadConfig(Settings.GetXmlSource());
			}
			_SETTINGS_FRM.Show();
			_SETTINGS_FRM.TopMost = true;
			_SETTINGS_FRM.OpenAttestationPane();
			_seetingsChanged = true;
		}

		/// <summary>
		/// Same as button_editComp_Click; both open the same attestation pane.
		/// </summary>
		private void button_editSigner_Click(object sender, System.EventArgs e)
		{
			if(_SETTINGS_FRM == null || _SETTINGS_FRM.IsDisposed)
			{
				_SETTINGS_FRM = new SettingsForm();
				_SETTINGS_FRM.LoadConfig(Settings.GetXmlSource());
			}
			_SETTINGS_FRM.Show();
			_SETTINGS_FRM.TopMost = true;
			_SETTINGS_FRM.OpenAttestationPane();
			_seetingsChanged = true;
		}

		private void panel_preview_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Skips re-entrant paints, scales the Graphics by _zoom unless that is already done,
			// then draws the page with Illustrate.
			if(_painting)
			{
				return;
			}
			_painting = true;
			Graphics graph = e.Graphics;
			if(graph == null)
			{
				graph = panel_preview.CreateGraphics();
			}
			graph.PageUnit = GraphicsUnit.Pixel;
			if(!_zoomed)
			{
				graph.ScaleTransform(_zoom, _zoom);		
				_zoomed = true;
			}
			Illustrate(graph, sender);
			_painting = false;
		}

		private void button_abort_Click(object sender, System.EventArgs e)
		{
			// Dispose closes the form and releases it.
			Dispose();
		}


		/// <summary>
		/// A change to the period, absence type or ID number only invalidates the preview; the next
		/// paint redraws the whole page from the current values of the controls.
		/// </summary>
		private void dtpFromTime_ValueChanged(object sender, System.EventArgs e)
		{
			this.panel_preview.Invalidate();
		}

		private void dtpToTime_ValueChanged(object sender, System.EventArgs e)
		{
			this.panel_preview.Invalidate();
		}

		private void dtpToDate_ValueChanged(object sender, System.EventArgs e)
		{
			this.panel_preview.Invalidate();
		}

		private void dtpFromDate_ValueChanged(object sender, System.EventArgs e)
		{
			this.panel_preview.Invalidate();
		}

		private void radioButton_sick_CheckedChanged(object sender, System.EventArgs e)
		{
			this.panel_preview.Invalidate();
		}

		private void radioButton_notAETR_CheckedChanged(object sender, System.EventArgs e)
		{
			this.panel_preview.Invalidate();
		}

		private void radioButton_holidays_CheckedChanged(object sender, System.EventArgs e)
		{
			this.panel_preview.Invalidate();
		}

		private void textBox_id_TextChanged(object sender, System.EventArgs e)
		{
			this.panel_preview.Invalidate();
		}
        
        private void button_print_Click(object sender, System.EventArgs e)
        {
            // An ID number is required; with an empty box nothing is saved or printed.
            if (textBox_id.Text == "")
            {   
                MessageBox.Show(DradeVik.Resources.TextResources.GetText(2165, "Sie müssen die Nummer des Führerscheins, des Personalausweises oder des Reisepasses angeben", new object[0]), "TachoPlus", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else
            {
                // Stores the entered number on the driver row before printing, with single quotes
                // doubled inside the literal.
                string sql = "UPDATE t_drivers SET drvlicnr = '" + textBox_id.Text.Replace("'", "''") + "' WHERE ix_driver = " + _ixDriver + ";";
                using (SqlConnection srv = new DataStoreService(CustomConfig.DefaultDbConnectionString).GetSqlConnection())
                    new SqlCommand(sql, srv).ExecuteNonQuery();
                this.PrintDocument();
            }
        }

		private void textBox_id_Click(object sender, System.EventArgs e)
		{
			this.textBox_id.SelectAll();
		}

        /// <summary>
        /// The first click shows the language list and its buttons and relabels this button; the
        /// second click prints once per checked language.
        /// </summary>
        private void button_printMultiLanguage_Click(object sender, EventArgs e)
        {
            if (!this.listView_langs.Visible)
            {
                this.listView_langs.Visible = true;
                this.button_deselectAll.Visible = true;
                this.button_deselectAll.BringToFront();
                this.button_selectAll.Visible = true;
                this.button_selectAll.BringToFront();
                this.button_abortMultiPrint.Visible = true;
                this.button_abortMultiPrint.BringToFront();
                this.button_printMultiLanguage.Text = TextResources.GetText(2244, "Auswahl drucken", new object[0]);
            }
            else
            {
				// The current language is kept so it can be restored after the run.
				string ssprache = TextResources.CurrentLangCode;

                // The dialog counts every checked item, including codes that TextResources
                // rejects, which are skipped without an update.
                DradeVik.Windows.Forms.PrinterStatusDialog2 statusDialog = new DradeVik.Windows.Forms.PrinterStatusDialog2(listView_langs.CheckedItems.Count);
                statusDialog.Show();
                foreach (ListViewItem item in listView_langs.CheckedItems)
                {
                    if (TextResources.IsLangCodeValid(item.Text))
                    {
                        // Switching the global language before PrintDocument makes Illustrate draw
                        // this copy in that language.
                        TextResources.CurrentLangCode = item.Text;
                        this.PrintDocument();
                        // Only the first accepted language goes through printer selection; later
                        // ones skip it.
                        if (!this._multiPrint)
                            this._multiPrint = true;

                        statusDialog.updatePrinterSiteStatus();
                    }
                }

                // Cleared after the run, so the next single print goes through printer selection
                // again.
                _multiPrint = false;
                statusDialog.Dispose();

				// Restores the language and hides the list and its buttons.
				TextResources.CurrentLangCode = ssprache;
                listView_langs.Visible = false;
                this.button_deselectAll.Visible = false;
                this.button_selectAll.Visible = false;
                this.button_abortMultiPrint.Visible = false;
				this.button_printMultiLanguage.Text = TextResources.GetText(2242, "In mehreren Sprachen drucken...", new object[0]);
            }
        }

        private void button_selectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView_langs.Items)
            {
                item.Checked = true;
            }
        }

        private void button_deselectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in listView_langs.Items)
            {
                item.Checked = false;
            }
        }

        /// <summary>
        /// Hides the list but leaves the checkmarks as they are; FillLangList clears them on the
        /// next settings load.
        /// </summary>
        private void button_abortMultiPrint_Click(object sender, EventArgs e)
        {
            listView_langs.Visible = false;
            this.button_deselectAll.Visible = false;
            this.button_selectAll.Visible = false;
            this.button_abortMultiPrint.Visible = false;
            this.button_printMultiLanguage.Text = TextResources.GetText(2242, "In mehreren Sprachen drucken...", new object[0]);
        }

		#endregion
	}
}
