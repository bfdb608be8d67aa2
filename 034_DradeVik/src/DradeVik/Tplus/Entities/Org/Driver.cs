/*
 * Holds one driver record as a serializable entity mapped column by column onto the
 * tplus_org.t_drivers table through DBMap attributes, with matching column-name constants for
 * building queries. The key IxDriver is shared with the driver's Actuator: assigning an Actuator
 * copies its IxActuator into the key, and all card data (bytes, raw string, nation) is read
 * through the actuator's current identification. SetNewCardWithID replaces that identification
 * only when new card bytes differ from the current ones. Equality compares surname, then first
 * name, then card bytes. Time balances are stored as seconds in doubles, each with a TimeSpan view
 * over the same field.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using DradeVik.Data;
using DradeVik.Tplus.Entities.Org;
using ArrayUtils = DradeVik.Tplus.Utils.ArrayUtils;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities.Org
{
	[Serializable]
	[DBMap("tplus_org", "t_drivers", null)]
	public class Driver : IEntity
	{
		/// <summary>
		/// A driver counts as new exactly when IsNotNull is false, so the two flags can never
		/// disagree.
		/// </summary>
		public bool IsNew
		{ get { return !IsNotNull; } }

        public Version Version
        {
            get
            {
				// A fresh Version object with fixed components is built on each read.
				return new Version(1,0,0,4);
            }
        }

		private bool _isNotNull = false;
		public bool IsNotNull
		{
			get { return _isNotNull; }
			set { _isNotNull = value; }
		}

		#region ctors
		/// <summary>
		/// Any id of 0 or more marks the driver as existing, while the default -1 leaves IsNotNull
		/// false so IsNew reports true.
		/// </summary>
		public Driver(long tplusId = -1)
		{
			this._tplusId = tplusId;
			this._isNotNull = this._tplusId > -1;
		}

		/// <summary>
		/// Builds a driver with an attached actuator for the same id. Assigning Actuator overwrites
		/// IxDriver with the actuator's IxActuator, and IsNotNull is then forced to false, so the
		/// result is always new even when a valid id such as 5 was passed.
		/// </summary>
		public static Driver CreateDeep(long tplusId = -1)
		{
            var driver = new Driver(tplusId);
            driver.Actuator = Actuator.CreateDeep(tplusId);
            driver.IsNotNull = false;
			return driver;
		}
		#endregion

		#region Process infos
		/// <summary>
		/// The primary key, also declared as a reference to t_actuators, which is why the Actuator
		/// setter keeps the two ids in step.
		/// </summary>
		[DBMap("tplus_org", "t_drivers", "ix_driver", @"PRIMARY, REFERENCES t_actuators#ix_actuator")]
		public long IxDriver { get { return _tplusId; } set { _tplusId = value; } }
		private long _tplusId = -1;

		#endregion

		#region Calculated fields
        [DBMap("tplus_org", "t_drivers", "UniqueId")]
        public Guid? UniqueId { get; set; }

        [DBMap("tplus_org", "t_drivers", "Stamp")]
		public byte[] StampByte { get; set; }
		public long Stamp
        {
            get
            {
                // The byte array is reversed before BitConverter reads it, so on a little-endian
                // machine the stored bytes are read most significant first: eight bytes 00 00 00
                // 00 00 00 01 00 give 256. It needs at least eight bytes, and with more only the
                // last eight original bytes count.
                return (BitConverter.ToInt64(StampByte.Reverse().ToArray(), 0));
            }
		}

		/// <summary>
		/// Orders by surname, and falls back to first name when surnames tie or either surname is
		/// empty. Only when that result is still 0, and both drivers have an identification with
		/// card arrays of equal length, are the card bytes compared. Two drivers with equal names
		/// but card arrays of different lengths therefore compare as 0.
		/// </summary>
		public int CompareTo(Driver y)
		{
			var res = this.SurName.CompareTo(y.SurName);
			if (res == 0 || y.SurName.Length < 1 || this.SurName.Length < 1 )
			{
				res = this.FirstName.CompareTo(y.FirstName);
			}
			if (res == 0
                && this.CurrentIdentification != null
                && y.CurrentIdentification != null
                && this.CurrentIdentification.Identification.Length == y.CurrentIdentification.Identification.Length
                )
            {
				res = Utils.ByteArrayComparer.memcmp(this.CurrentIdentification.Identification, y.CurrentIdentification.Identification, this.CurrentIdentification.Identification.Length);
			}

			return res;
		}

		/// <summary>
		/// Objects of any other type, and null, are handed to the reference-based base comparison,
		/// while two drivers are equal whenever CompareTo returns 0, regardless of IxDriver.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(Driver))
				return base.Equals(obj);
			return this.CompareTo((Driver)obj) == 0;
		}
		#endregion

		#region actuator

		private Actuator _actuator;

		/// <summary>
		/// der Actuator im Fokus des Drivers
		/// dies dient im Augenblick auch der Anzeige der "Stammdaten" des Drivers
		/// </summary>
		public Actuator Actuator
		{
			get
			{
				return _actuator;
			}
			set
			{
				// The setter dereferences the value to copy its key, so IxDriver always follows
				// the last actuator assigned.
				_actuator = value;
				IxDriver = value.IxActuator;
			}
		}
		/// <summary>
		/// Die aktuell gültige Identification Presenter für den aktuellen Tag und wenn diese nicht ungültig wird.
		/// </summary>

		private ActuatorsIdentifications CurrentIdentification
		{
			get
			{
                // All card properties below go through this getter, so with no actuator set they
                // see a null identification.
                return _actuator?.CurrentIdentification;
			}
		}

		/// <summary>
		/// Without an identification this yields an empty array rather than null, which lets
		/// SetNewCardWithID compare it with incoming bytes.
		/// </summary>
		[DBMap("tplus_org", "t_drivers", "id_card")]
		public byte[] CurrentCardID
		{
			get
			{
                if(this.CurrentIdentification != null)
                {
                    return this.CurrentIdentification?.Identification;
                }
                else
                {
                    return new byte[0];
                }
            }
		}

        /// <summary>
        /// Festlegen einer neuen ID
        /// Wird ein Unterschied im Bytearray festgestellt dann wird eine neue ActuatorsIdentification angelegt
        /// Anschliessend kann diese Liste dann Persistiert werden
        /// </summary>
        /// <param name="cardId"></param>
        /// <returns>konnte neue ID gesetzt werden</returns>
        public bool SetNewCardWithID(Byte[] cardId)
        {
            //Suche nach einer aktuellen ActuatorsIdentification
            //-> Wenn eine existiert und die ID's identisch sind dann -> istAktuell
            //-Wenn identifications nicht den selben Inhalt haben dann Füge neue Zeile an
            if(ArrayUtils.Compare(this.CurrentCardID, cardId) != 0)
            {
				// The actuator is created on demand with the driver's current key, so a new card
				// can still be recorded when none was attached.
				if (this.Actuator == null)
				{
					//Sicherheitsmaßnahme, eigentlich immer vorhanden!
					this.Actuator = Actuator.CreateDeep(IxDriver);
				}
                // A new identification object replaces the current one instead of changing it in
                // place, and only then are the new card bytes written into it.
                this.Actuator.CurrentIdentification = ActuatorsIdentifications.CreateDeep(this.Actuator);
                this.Actuator.CurrentIdentification.Identification = cardId;
                // true means a new identification was attached, and false means the bytes matched
                // the current card and nothing changed.
                return true;
            }
            return false;
        }

        /// <summary>
        /// gibt die ID ohne Nation wieder
        /// </summary>
        public string CurrentCardIDRaw
        {
            get
            {
                // Only the first character is dropped, so a raw string "X123" yields "123".
                // Without an identification the result is an empty string.
                if(CurrentIdentification?.RawIdentificationString != null)
                {
                    return CurrentIdentification?.RawIdentificationString.Substring(1);
                }
                else
                {
                    return "";
                }
            }
        }
        public string CurrentCardIDNation
        {
            // An unknown nation gives an empty string. With no identification the lifted
            // comparison with UNK is false, and the null-conditional chain then yields null, not
            // an empty string.
            get { return (CurrentIdentification?.Nation == NationNumeric.UNK) ? "": CurrentIdentification?.Nation.ToString(); }
        }
        public string CurrentCardIdStr
        {
            // Null when no actuator or identification is present.
            get { return CurrentIdentification?.IdentificationStr; }
        }



        #endregion

		#region (Fahrerkarte) Basic infos

		private string _cname = string.Empty;
		[DBMap("tplus_org", "t_drivers", "name_card")]
		public string CardName { get { return _cname; } set { _cname = value; } }

		private string _fname = string.Empty;
		[DBMap("tplus_org", "t_drivers", "fname")]
		public string FirstName { get { return _fname; } set { _fname = value; } }

		private string _surname = string.Empty;
		[DBMap("tplus_org", "t_drivers", "surname")]
		public string SurName { get { return _surname; } set { _surname = value; } }

		private DateTime? _dateb = null;
		[DBMap("tplus_org", "t_drivers", "date_b")]
		public DateTime? DateBirth { get { return _dateb; } set { _dateb = value; } }

		private int _tariffmodel = 0;
		[DBMap("tplus_org", "t_drivers", "tariffmodel")]
		public int Tariffmodel { get { return _tariffmodel; } set { _tariffmodel = value; } }

		private long _timamodel = 0;
		[DBMap("tplus_org", "t_drivers", "id_timamodel")]
		public long Timamodel { get { return _timamodel; } set { _timamodel = value; } }

		private long _lang = 0; // dt : NL : FR : EN
		[DBMap("tplus_org", "t_drivers", "lang")]
		public long Lang { get { return _lang; } set { _lang = value; } }

		private long _law = 0;

		[DBMap("tplus_org", "t_drivers", "law")]
		public long Law { get { return _law; } set { _law = value; } }

		private long _prop0 = 0;
		[DBMap("tplus_org", "t_drivers", "prop0")]
		public long Prop0 { get { return _prop0; } set { _prop0 = value; } }

		private long _prop1 = 0;
		[DBMap("tplus_org", "t_drivers", "prop1")]
		public long Prop1 { get { return _prop1; } set { _prop1 = value; } }

		private long _prop2 = 0;
		[DBMap("tplus_org", "t_drivers", "prop2")]
		public long Prop2 { get { return _prop2; } set { _prop2 = value; } }

		private long _prop3 = 0;
		[DBMap("tplus_org", "t_drivers", "prop3")]
		public long Prop3 { get { return _prop3; } set { _prop3 = value; } }

		private long _prop4 = 0;
		[DBMap("tplus_org", "t_drivers", "prop4")]
		public long Prop4 { get { return _prop4; } set { _prop4 = value; } }

		/// <summary>
		/// -1 is the default for both salary fields when no value has been set.
		/// </summary>
		private int _milogBaseSalaryCent = -1;
		[DBMap("tplus_org", "t_drivers", "milog_base_salary_cent")]
		public int MilogBaseSalaryCent { get { return _milogBaseSalaryCent; } set { _milogBaseSalaryCent = value; } }

		private int _milogMinSalaryCent = -1;
		[DBMap("tplus_org", "t_drivers", "milog_min_salary_cent")]
		public int MilogMinSalaryCent { get { return _milogMinSalaryCent; } set { _milogMinSalaryCent = value; } }

		[DBMap("tplus_org", "t_drivers", "milog_flags")]
        public Int32 MilogFlags
		{ get; set; }



		private string _staffID = String.Empty; // id_personal
		[DBMap("tplus_org", "t_drivers", "id_personal")]
		public string PersonalID { get { return _staffID; } set { _staffID = value; } }

		/// <summary>
		/// Start date defaults to the fixed early date 1753-01-01, and the end date below to
		/// DateTime.MaxValue, so a driver without explicit dates covers every date in range.
		/// </summary>
		private DateTime _startDate = new DateTime(1753, 1, 1);
		[DBMap("tplus_org", "t_drivers", "date_start")]
		public DateTime StartDate
		{
			get { return _startDate; }
			set { _startDate = value; }
		}

		private DateTime _endDate = DateTime.MaxValue;
		[DBMap("tplus_org", "t_drivers", "date_end")]
		public DateTime EndDate
		{
			get { return _endDate; }
			set { _endDate = value; }
		}

        /// <summary>
        /// Shared by all drivers. It is read only when a Driver is constructed, so changing it
        /// affects only drivers created afterwards.
        /// </summary>
        private static long _defaultGroupid = 1;
        public static long DefaultGroupid { get { return _defaultGroupid; } set { _defaultGroupid = value; } }

        private long _groupid = Driver._defaultGroupid;
        [DBMap("tplus_org", "t_drivers", "groupid", "REFERENCES t_groups#ix_group")]
		public long Groupid { get { return _groupid; } set { _groupid = value; } }

		private string _phone = String.Empty;
		[DBMap("tplus_org", "t_drivers", "phone")]
		public string Phone
		{
			get { return _phone; }
			set { _phone = value; }
		}

		private string _mobile = String.Empty;
		[DBMap("tplus_org", "t_drivers", "mobile")]
		public string Mobile
		{
			get { return _mobile; }
			set { _mobile = value; }
		}

		private string _email = String.Empty;
		[DBMap("tplus_org", "t_drivers", "email")]
		public string Email
		{
			get { return _email; }
			set { _email = value; }
		}

		private string _address1 = null;
		[DBMap("tplus_org", "t_drivers", "address1")]
		public string Address1 { get { return _address1; } set { _address1 = value; } }

		private string _iso3166 = null;
		[DBMap("tplus_org", "t_drivers", "countrycode")]
		public string CountryCode { get { return _iso3166; } set { _iso3166 = value; } }

		[DBMap("tplus_org", "t_drivers", "country_establishment")]
		public NationNumeric? CountryOfEstablishment { get; set; }

		[DBMap("tplus_org", "t_drivers", "last_changed_by")]
		public long? LastChangedBy { get; set; }

		[DBMap("tplus_org", "t_drivers", "last_changed_on")]
		public DateTime? LastChangedOn { get; set; }

		/// <summary>
		/// The column name comes from the constant defined with the other column names, so renaming
		/// that constant's value also changes this mapping.
		/// </summary>
		[DBMap("tplus_org", "t_drivers", TimaTerminalDisplayIdColumnName)]
		public long TimaTerminalDisplayId { get; set; }

		private string _postal_code = null;
		[DBMap("tplus_org", "t_drivers", "postalcode")]
		public string PostalCode { get { return _postal_code; } set { _postal_code = value; } }

		private string _ort = null;
		[DBMap("tplus_org", "t_drivers", "locality")]
		public string Locality { get { return _ort; } set { _ort = value; } }

		private string _comment = String.Empty;
		[DBMap("tplus_org", "t_drivers", "comment")]
		public string Comment { get { return _comment; } set { _comment = value; } }

		private bool _isActive = true;
		[DBMap("tplus_org", "t_drivers", "is_activ")]
		public bool IsActive
		{
			get { return _isActive; }
			set { _isActive = value; }
		}

		private bool _selfDriver = false;
		[DBMap("tplus_org", "t_drivers", "selfDriver")]
		public bool SelfDriver { get { return _selfDriver; } set { _selfDriver = value; } }

		#endregion (Fahrerkarte) Basic infos

		#region Advanced Diagnostic infos

		/// <summary>
		/// Defaults to the first day of the current month in local time, taken when the object is
		/// constructed.
		/// </summary>
		private DateTime _startCalculation = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
		[DBMap("tplus_org", "t_drivers", "start_calculation")]
		public DateTime StartCalculation
		{
			get { return _startCalculation; }
			set { _startCalculation = value; }
		}

		private double _targetSeconds = 0.0;
		[DBMap("tplus_org", "t_drivers", "target_time")]
		public double TargetSeconds
		{
			get { return _targetSeconds; }
			set
			{
				_targetSeconds = value;
			}
		}
		/// <summary>
		/// TimeSpan view over the same field as TargetSeconds: setting one hour stores 3600.0, and
		/// 5400.0 reads back as 1 h 30 min.
		/// </summary>
		public TimeSpan TargetTime
		{
			get
			{
				return TimeSpan.FromSeconds(_targetSeconds);
			}
			set
			{
				_targetSeconds = value.TotalSeconds;
			}
		}

		private double _saldoInternSeconds = 0.0;
		[DBMap("tplus_org", "t_drivers", "saldo_intern")]
		public double SaldoInternSeconds
		{
			get { return _saldoInternSeconds; }
			set
			{
				_saldoInternSeconds = value;
			}
		}
		/// <summary>
		/// Same seconds-to-TimeSpan view as TargetTime, over the internal balance. A negative
		/// seconds value gives a negative TimeSpan.
		/// </summary>
		public TimeSpan SaldoIntern
		{
			get
			{
				return TimeSpan.FromSeconds(_saldoInternSeconds);
			}
			set
			{
				_saldoInternSeconds = value.TotalSeconds;
			}
		}

		private double _saldoLawSeconds = 0.0;
		[DBMap("tplus_org", "t_drivers", "saldo_law")]
		public double SaldoLawSeconds
		{
			get { return _saldoLawSeconds; }
			set
			{
				_saldoLawSeconds = value;
			}
		}
		/// <summary>
		/// Seconds-backed view of the legal balance, and SaldoVacation below works the same way for
		/// the vacation balance.
		/// </summary>
		public TimeSpan SaldoLaw
		{
			get
			{
				return TimeSpan.FromSeconds(_saldoLawSeconds);
			}
			set
			{
				_saldoLawSeconds = value.TotalSeconds;
			}
		}

		private double _saldoVacationSeconds = 0.0;
		[DBMap("tplus_org", "t_drivers", "saldo_vacation")]
		public double SaldoVacationSeconds
		{
			get { return _saldoVacationSeconds; }
			set
			{
				_saldoVacationSeconds = value;
			}
		}
		public TimeSpan SaldoVacation
		{
			get
			{
				return TimeSpan.FromSeconds(_saldoVacationSeconds);
			}
			set
			{
				_saldoVacationSeconds = value.TotalSeconds;
			}
		}

		private string _drvlicnr = null;
		[DBMap("tplus_org", "t_drivers", "drvlicnr")]
		public string Drvlicnr
		{
			get
			{
				return _drvlicnr;
			}
			set { _drvlicnr = value; }
		}
		private string _drvlicissuer = null;
		[DBMap("tplus_org", "t_drivers", "drvlicissuer")]
		public string Drvlicissuer
		{
			get
			{
				return _drvlicissuer;
			}
			set { _drvlicissuer = value; }
		}
		/// <summary>
		/// The default expiry is DateTime.MaxValue, exposed so callers can tell an unset expiry
		/// from a real one.
		/// </summary>
		public static readonly DateTime DrvLicExpiryDefaultValue = DateTime.MaxValue;
		private DateTime _drvlicexpiry = DrvLicExpiryDefaultValue;
		[DBMap("tplus_org", "t_drivers", "drvlicexpiry")]
		public DateTime Drvlicexpiry
		{
			get
			{
				return _drvlicexpiry;
			}
			set { _drvlicexpiry = value; }
		}
		#endregion (General) Diagnostic

		#region column and table names

		/// <summary>
		/// Hashes by first name under the current culture. Drivers that Equals treats as equal
		/// always have culture-equal first names, so this agrees with Equals.
		/// </summary>
		public override int GetHashCode()
		{
			return StringComparer.CurrentCulture.GetHashCode(FirstName ?? string.Empty);
		}

        #endregion
        /// <summary>
        /// These constants repeat the column names used in the DBMap attributes above and must be
        /// kept in step with them when a column is renamed.
        /// </summary>
        public const string Ix_DriverColumn = "ix_driver";

        #region Fahrerkarte Columns

        public const string Id_CardColumn = "id_card";

        public const string Name_CardColumn = "name_card";

        public const string FnameColumn = "fname";

        public const string SurnameColumn = "surname";

        public const string Date_BirthColumn = "date_b";

        public const string TariffmodelColumn = "tariffmodel";
        
        public const string Id_TimamodelColumn = "id_timamodel";
        
        public const string LangColumn = "lang";
        
        public const string LawColumn = "law";
        
        public const string Prop0Column = "prop0";
        
        public const string Prop1Column = "prop1";
        
        public const string Prop2Column = "prop2";
        
        public const string Prop3Column = "prop3";
        
        public const string Prop4Column = "prop4";

		#endregion Fahrerkarte Columns

		#region Organisationsinfo Columns
		public const string Id_PersonalColumn = "id_personal";
        
        public const string Date_StartColumn = "date_start";
        
        public const string Date_EndColumn = "date_end";

        public const string GroupidColumn = "groupid";

        public const string PhoneColumn = "phone";

        public const string MobileColumn = "mobile";

        public const string EmailColumn = "email";

        public const string Address1Column = "address1";
        
        public const string CountrycodeColumn = "countrycode";

        public const string PostalcodeColumn = "postalcode";
        
        public const string LocalityColumn = "locality";
        
        public const string CommentColumn = "comment";
        
        public const string Is_ActivColumn = "is_activ";

        public const string SelfdriverColumn = "selfDriver";

        public const string Start_CalculationColumn = "start_calculation";

        public const string Target_TimeColumn = "target_time";

        public const string Saldo_InternColumn = "saldo_intern";

        public const string Saldo_LawColumn = "saldo_law";

        public const string Saldo_VacationColumn = "saldo_vacation";

        public const string DrvlicnrColumn = "drvlicnr";

        public const string DrvlicissuerColumn = "drvlicissuer";

        public const string DrvlicexpiryColumn = "drvlicexpiry";

        public const string StampColumn = "stamp";

        public const string Milog_Base_Salary_CentColumn = "milog_base_salary_cent";

        public const string Milog_Min_Salary_CentColumn = "milog_min_salary_cent";

        public const string Milog_FlagsColumn = "milog_flags";

		public const string UniqueIdColumn = "UniqueId";

		public const string Country_EstablishmentColumn = "country_establishment";

		public const string LastChangedByColumn = "last_changed_by";

		public const string LastChangedOnColumn = "last_changed_on";

		public const string TimaTerminalDisplayIdColumnName = "timaterminaldisplay_id";

		#endregion Organisationsinfo Columns

		#region additional class information

		/// <summary>
		/// zur Anzeige von Fahrern in Boxen etc...
		/// </summary>
		public string LongName
		{
			// Builds "surname firstname", adds the personal id in brackets when it is set, and
			// adds the end date only when it is earlier than 2199-12-31. Surname "S", first name
			// "F", id "7" and the default end date give "S F [7]".
			get
			{
				string name = this.SurName + " " + this.FirstName;
				if (!String.IsNullOrEmpty(this.PersonalID))
				{
					name += " [" + this.PersonalID + "]";
				}
				// The default EndDate of DateTime.MaxValue is later than this cutoff, so drivers
				// with no real end date show no date.
				if (this.EndDate < new DateTime(2199, 12, 31))
				{
					name += "  - " + this.EndDate.ToShortDateString();
				}
				return name;
			}
		}

		#endregion
	}
}
