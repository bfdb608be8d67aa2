/*
 * Maps one row of the vehicle table to an entity, with DBMap attributes binding each property to a
 * column and a column-name constant kept beside it. The registration plate is not stored on the
 * vehicle itself. It is read through the attached EventSource, and whenever a non-null source is
 * assigned, its index also becomes the vehicle's key. SetNewRegistrationNumber and
 * SetTachographType both create that EventSource on demand before writing to it, so they work on a
 * vehicle that has none yet. Ordering and equality are decided by label first and by chassis
 * number second.
 */
using System;
using System.Linq;
using System.Text;
using DradeVik.Data;
using DradeVik.Resources;
using GaltaFen.DataContract.TachoGroups;
using NationNumeric = GaltaFen.DataContract.TachoGroups.NationNumeric;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus.Entities.Org
{
    /// <summary>
    /// Tplus DbTable elements for Vehicle
    /// </summary>
    [DBMap("tplus_org", "t_vehicles")]
    [Serializable]
    public class Vehicle : IEntity
    {
        /// <summary>
        /// There is no registration for vehicle by card
        /// </summary>
        public const string VehicleNoRegFromCard = "NOREG_CARD";
        /// <summary>
        /// There is no registration for vehicle by its data
        /// </summary>
        public const string VehicleNoReg = "NOREG_";

        /// <summary>
        /// Backs IsNotNull and therefore IsNew; the constructor sets it from the id, and CreateDeep
        /// clears it again.
        /// </summary>
        private bool _isNotNull;

        #region properties

        [DBMap("tplus_org", "t_vehicles", "ix_vehicle", "PRIMARY, REFERENCES t_evntsources#ix_eventsource")]
        public long IxVehicle
        {
            get { return _tplusId; }
            set { _tplusId = value; }
        }

        /// <summary>
        /// Starts at -1, the value the constructor treats as having no database id.
        /// </summary>
        private long _tplusId = -1;

        public const string Ix_VehicleColumn = "ix_vehicle";

        /// <summary>
        /// Default constructor for Vehicle DbTable elements
        /// </summary>
        /// <param name="tplusId">TPlus internal ID on database</param>
        public Vehicle([DBMap("tplus_org", "t_vehicles", "ix_vehicle")] long tplusId = -1)
        {
            _tplusId = tplusId;
            // An id of 0 or more counts as existing, so IsNew is false; the default -1 leaves the
            // vehicle new.
            _isNotNull = _tplusId > -1;
        }

        /// <summary>
        /// Builds a vehicle with a fresh EventSource for the same id, then forces IsNotNull to
        /// false so it reports IsNew even when tplusId is 0 or more. Assigning EventSource in the
        /// initializer runs its setter, which copies the source's index back into IxVehicle.
        /// </summary>
        public static Vehicle CreateDeep(long tplusId = -1)
        {
            return new Vehicle(tplusId) { EventSource = EventSource.CreateDeep(tplusId), IsNotNull = false };
        }


        [DBMap("tplus_org", "t_vehicles", "id_chassi")]
        public string IdentificationNumber
        {
            get { return _idChassi; }
            set { _idChassi = value; }
        }

        private string _idChassi;

        public const string Id_ChassiColumn = "id_chassi";

        [DBMap("tplus_org", "t_vehicles", "id_fleetnr")]
        public string FleetNumber { get; set; }

        public const string Id_FleetNrColumn = "id_fleetnr";


        /// <summary>
        /// Setting a non-null source overwrites IxVehicle with the source's IxEventSource, which
        /// keeps the vehicle's primary key equal to the event source it references. Setting null
        /// keeps the current IxVehicle.
        /// </summary>
        public EventSource EventSource
        {
            get { return _eventSource; }
            set
            {
                _eventSource = value;
                if (value != null)
                {
                    IxVehicle = value.IxEventSource;
                }
            }
        }
        private EventSource _eventSource;


        /// <summary>
        /// Read-only and null while no EventSource is attached; a new plate has to go through
        /// SetNewRegistrationNumber.
        /// </summary>
        [DBMap("tplus_org", "t_vehicles", "id_plate", "UNIQUE")]
        public byte[] RegistrationNumber
        {
            get
            {
                return _eventSource != null ? _eventSource.Matric : null;
            }
        }

        public const string Id_PlateColumn = "id_plate";


        /// <summary>
        /// Wechselt die Registrierung des Fahrzeugs.
        /// </summary>
        /// <param name="newNumber">Neue Registrierung</param>
        /// <returns>Flag, ob die Registrierung geändert wurde</returns>
        public bool SetNewRegistrationNumber(byte[] newNumber)
        {
            // A result of 0 from ArrayUtils.Compare means the plate is unchanged, so nothing is
            // created and false is returned.
            if (ArrayUtils.Compare(RegistrationNumber, newNumber) == 0)
            {
                return false;
            }

            // A vehicle without a source gets one built for its current IxVehicle, and the setter
            // then copies the source's index back into IxVehicle.
            if (EventSource == null)
            {
                EventSource = EventSource.CreateDeep(IxVehicle);
            }

            // A fresh identification replaces CurrentIdentification instead of the old one being
            // edited, and the new bytes are stored on it.
            EventSource.CurrentIdentification = EventSourcesIdentifications.CreateDeep(EventSource);
            EventSource.CurrentIdentification.Identification = newNumber;

            return true;
        }

        public NationNumeric RegistrationNation
        {
            get
            {
                // Derived from the first byte of the plate, or UNK when there is no plate.
                return NationOfVehicle(RegistrationNumber);
            }
        }

        public void SetCountryOfEstablishmentFromRegistration()
        {
            // Fills CountryOfEstablishment only while it is still null, so a value already set is
            // never overwritten.
            if (CountryOfEstablishment == null)
            {
                var nation = RegistrationNation;

                // WLD and UNK name no single country, so the field stays null for them.
                if (nation == NationNumeric.WLD || nation == NationNumeric.UNK)
                {
                    return;
                }

                CountryOfEstablishment = nation;
            }
        }

        public string RegistrationNoNation
        {
            get
            {
                return EventSourceIdentificationUtils.IdToText(RegistrationNumber, false);
            }
        }

        [DBMap("tplus_org", "t_vehicles", "label")]
        public string Labelling
        {
            get { return _labelling; }
            set { _labelling = value; }
        }

        private string _labelling = string.Empty;

        public const string LabelColumn = "label";

        /// <summary>
        /// Orders by label length first, so label "9" sorts before "10" (length 1 against 2 gives
        /// -1). Equal lengths fall back to culture-sensitive text comparison of the labels. If the
        /// labels match, or either label is empty, the result is replaced by a case-insensitive
        /// invariant comparison of the chassis numbers.
        /// </summary>
        public int CompareTo(Vehicle y)
        {
            int result;
            result = this.Labelling.Length - y.Labelling.Length;
            if (result == 0)
            {
                result = this.Labelling.CompareTo(y.Labelling);
            }

            // Example: labels "" and "A" give -1 from their lengths, but because one label is
            // empty the chassis numbers decide instead.
            if (result == 0 || y.Labelling.Length < 1 || this.Labelling.Length < 1)
            {
                result = string.Compare(this.IdentificationNumber, y.IdentificationNumber, StringComparison.InvariantCultureIgnoreCase);
            }
            return result;
        }

        /// <summary>
        /// Another Vehicle is equal when CompareTo returns 0. That happens with the same label and
        /// chassis numbers that match ignoring case, or with an empty label on either side and
        /// matching chassis numbers. An object whose runtime type is not exactly Vehicle falls back
        /// to object.Equals, which is reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj == null) return false;
            if (obj.GetType() != typeof(Vehicle)) return base.Equals(obj);
            return this.CompareTo((Vehicle)obj) == 0;
        }

        public override int GetHashCode()
        {
            // Only the chassis number is hashed, as it decides equality even when a label is empty.
            return IdentificationNumber == null ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(IdentificationNumber);
        }

        public bool IsCorrectVIN()
        {
            // Only the length of 17 characters is checked; the characters themselves are not
            // examined.
            return (IdentificationNumber != null) && IdentificationNumber.Length == 17;
        }

        /// <summary>
        /// Does the other vehicle (parameter) have the same identification number as this vehicle?
        /// </summary>
        /// <param name="other">the other vehicle</param>
        /// <returns>true, if they have the same idenfication number, false otherwise</returns>
        public bool HasSameVehicleIdentificationNumber(Vehicle other)
        {
            // Reads other.IdentificationNumber directly, so other must not be null.
            return HasSameVehicleIdentificationNumber(other.IdentificationNumber);
        }

        /// <summary>
        /// Does the given vehicle identification number (parameter) equal to the identification number of this vehicle?
        /// </summary>
        /// <param name="vehicleIdentificationNumber">a vehicles identification number</param>
        /// <returns>true, if they are the same, false otherwise</returns>
        public bool HasSameVehicleIdentificationNumber(string vehicleIdentificationNumber)
        {
            // Uses an ordinal, case-sensitive match, unlike the case-insensitive comparison in
            // CompareTo. A null on either side gives false, even when both are null.
            return ((IdentificationNumber != null) && (vehicleIdentificationNumber != null) && IdentificationNumber.Equals(vehicleIdentificationNumber));
        }

        public bool HasSameRegistration(Vehicle v)
        {
            // False when either vehicle has no plate; otherwise the plates must compare equal
            // through ArrayUtils.Compare.
            if (v == null || v.RegistrationNumber == null || RegistrationNumber == null)
            {
                return false;
            }
            return ArrayUtils.Compare(RegistrationNumber, v.RegistrationNumber) == 0;
        }

        [DBMap("tplus_org", "t_vehicles", "odometer")]
        public float Odometer
        {
            get { return _Km; }
            set { _Km = value; }
        }

        private float _Km;

        public const string OdometerColumn = "odometer";

        /// <summary>
        /// Shared by all instances. Each new vehicle copies the current value into Groupid when it
        /// is constructed, so a change affects only vehicles created afterwards.
        /// </summary>
        public static long DefaultGroupid
        {
            get { return _defaultGroupid; }
            set { _defaultGroupid = value; }
        }

        [DBMap("tplus_org", "t_vehicles", "groupid", "REFERENCES t_groups#ix_group")]
        public long Groupid
        {
            get
            {
                return _groupid;
            }
            set
            {
                _groupid = value;
            }
        }

        /// <summary>
        /// Static fields are initialized before any instance exists, so this reads _defaultGroupid,
        /// which is 1 unless DefaultGroupid was changed.
        /// </summary>
        private long _groupid = _defaultGroupid;
        private static long _defaultGroupid = 1;

        public const string GroupIdColumn = "groupid";

        [DBMap("tplus_org", "t_vehicles", "group_name")]
        public string GroupName
        {
            get { return _groupName; }
            set { _groupName = value; }
        }

        private string _groupName = string.Empty;

        public const string Group_NameColumn = "group_name";

        [DBMap("tplus_org", "t_vehicles", "tachograph_type")]
        public TachographTypes TachographType
        {
            get { return _tachographType; }
            set { _tachographType = value; }
        }

        private TachographTypes _tachographType;

        public const string Tachograph_TypeColumn = "tachograph_type";

        /// <summary>
        /// Returns false without side effects when the type is unchanged. Otherwise it stores the
        /// type, creates an EventSource if one is missing, and mirrors the type onto the source.
        /// DigitalTacho sets the source type to Vehicle and AnalogTacho sets it to AnalogTacho. Any
        /// other value leaves the source type as it was, yet the method still returns true.
        /// </summary>
        public bool SetTachographType(TachographTypes newType)
        {
            if (_tachographType == newType)
            {
                return false;
            }

            _tachographType = newType;

            if (EventSource == null)
            {
                EventSource = EventSource.CreateDeep(IxVehicle);
            }

            switch (newType)
            {
                case TachographTypes.DigitalTacho:
                    _eventSource.Type = EventSourceTypes.Vehicle;
                    break;
                case TachographTypes.AnalogTacho:
                    _eventSource.Type = EventSourceTypes.AnalogTacho;
                    break;
            }

            return true;
        }

        [DBMap("tplus_org", "t_vehicles", "vehicle_type")]
        public VehicleTypes VehicleType
        {
            get { return _vehicleTypes; }
            set { _vehicleTypes = value; }
        }

        private VehicleTypes _vehicleTypes;

        public const string Vehicle_TypeColumn = "vehicle_type";

        [DBMap("tplus_org", "t_vehicles", "is_activ")]
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        private bool _isActive = true;

        public const string Is_ActivColumn = "is_activ";

        [DBMap("tplus_org", "t_vehicles", "t_model")]
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }

        private string _model = string.Empty;

        public const string T_ModelColumn = "t_model";

        [DBMap("tplus_org", "t_vehicles", "t_superstructure")]
        public string Superstructure
        {
            get { return _superstructure; }
            set { _superstructure = value; }
        }

        private string _superstructure = string.Empty;

        public const string T_SuperStructureColumn = "t_superstructure";

        [DBMap("tplus_org", "t_vehicles", "t_startup")]
        public string Startup
        {
            get { return _startup; }
            set { _startup = value; }
        }

        private string _startup = string.Empty;

        public const string T_StartupColumn = "t_startup";

        [DBMap("tplus_org", "t_vehicles", "t_startupkm")]
        public string StartupKm
        {
            get { return _startupKm; }
            set { _startupKm = value; }
        }

        private string _startupKm = string.Empty;

        public const string T_StartupKmColumn = "t_startupkm";

        [DBMap("tplus_org", "t_vehicles", "firstuse")]
        public DateTime FirstUse
        {
            get { return _firstUse; }
            set { _firstUse = value; }
        }

        private DateTime _firstUse;

        public const string FirstUseColumn = "firstuse";

        [DBMap("tplus_org", "t_vehicles", "lastuse")]
        public DateTime LastUse
        {
            get { return _lastUse; }
            set { _lastUse = value; }
        }

        private DateTime _lastUse;

        public const string LastUseColumn = "lastuse";

        [DBMap("tplus_org", "t_vehicles", "comment")]
        public string Comment
        {
            get { return _comment; }
            set { _comment = value; }
        }

        private string _comment = string.Empty;

        public const string CommentColumn = "comment";

        [DBMap("tplus_org", "t_vehicles", "date_start")]
        public DateTime StartDate
        {
            get { return _startDate; }
            set { _startDate = value; }
        }

        /// <summary>
        /// StartDate defaults to the earliest representable time and EndDate to the latest, so a
        /// new vehicle's date range is open on both ends.
        /// </summary>
        private DateTime _startDate = DateTime.MinValue;

        public const string Date_StartColumn = "date_start";

        [DBMap("tplus_org", "t_vehicles", "date_end")]
        public DateTime EndDate
        {
            get { return _endDate; }
            set { _endDate = value; }
        }

        private DateTime _endDate = DateTime.MaxValue;

        public const string Date_EndColumn = "date_end";

        [DBMap("tplus_org", "t_vehicles", "tariffmodel")]
        public int Tariffmodel
        {
            get { return _tariffmodel; }
            set { _tariffmodel = value; }
        }

        private int _tariffmodel;

        public const string TariffModelColumn = "tariffmodel";

        [DBMap("tplus_org", "t_vehicles", "lang")]
        public long Lang
        {
            get { return _lang; }
            set { _lang = value; }
        }
        private long _lang;

        public const string LangColumn = "lang";

        [DBMap("tplus_org", "t_vehicles", "law")]
        public long Law
        {
            get { return _law; }
            set { _law = value; }
        }
        private long _law;

        public const string LawColumn = "law";

        [DBMap("tplus_org", "t_vehicles", "prop0")]
        public long Prop0
        {
            get { return _prop0; }
            set { _prop0 = value; }
        }
        private long _prop0;

        public const string Prop0Column = "prop0";

        [DBMap("tplus_org", "t_vehicles", "prop1")]
        public long Prop1
        {
            get { return _prop1; }
            set { _prop1 = value; }
        }
        private long _prop1;

        public const string Prop1Column = "prop1";

        [DBMap("tplus_org", "t_vehicles", "prop2")]
        public long Prop2
        {
            get { return _prop2; }
            set { _prop2 = value; }
        }
        private long _prop2;

        public const string Prop2Column = "prop2";

        [DBMap("tplus_org", "t_vehicles", "prop3")]
        public long Prop3
        {
            get { return _prop3; }
            set { _prop3 = value; }
        }
        private long _prop3;

        public const string Prop3Column = "prop3";

        [DBMap("tplus_org", "t_vehicles", "prop4")]
        public long Prop4
        {
            get { return _prop4; }
            set { _prop4 = value; }
        }
        private long _prop4;

        public const string Prop4Column = "prop4";

        [DBMap("tplus_org", "t_vehicles", "milog_base_salary_cent")]
        public int MilogBaseSalaryCent
        {
            get { return _milogBaseSalaryCent; }
            set { _milogBaseSalaryCent = value; }
        }

        private int _milogBaseSalaryCent = -1;

        public const string Milog_Base_Salary_CentColumn = "milog_base_salary_cent";

        [DBMap("tplus_org", "t_vehicles", "milog_min_salary_cent")]
        public int MilogMinSalaryCent
        {
            get { return _milogMinSalaryCent; }
            set { _milogMinSalaryCent = value; }
        }

        private int _milogMinSalaryCent = -1;

        public const string Milog_Min_Salary_CentColumn = "milog_min_salary_cent";

        [DBMap("tplus_org", "t_vehicles", "milog_flags")]
        public int MilogFlags { get; set; }

        public const string Milog_FlagsColumn = "milog_flags";

        [DBMap("tplus_org", "t_vehicles", "country_establishment")]
        public NationNumeric? CountryOfEstablishment { get; set; }

        public const string Country_EstablishmentColumn = "country_establishment";

        [DBMap("tplus_org", "t_vehicles", "is_vehicle_external")]
        public bool IsVehicleExternal { get; set; }

        public const string IsVehicleExternalColumn = "is_vehicle_external";

        [DBMap("tplus_org", "t_vehicles", "last_changed_by")]
        public long? LastChangedBy { get; set; }

        [DBMap("tplus_org", "t_vehicles", "last_changed_on")]
        public DateTime? LastChangedOn { get; set; }

        [DBMap("tplus_org", "t_vehicles", "UniqueId")]
        public Guid? UniqueId { get; set; }

        [DBMap("tplus_org", "t_vehicles", "stamp")]
        public byte[] StampByte { get; set; }

        /// <summary>
        /// Stamp to check changes while editing
        /// </summary>
        /// <returns>Int64 with the binary updated date</returns>
        public long Stamp
        {
            get
            {
                // The stored bytes are reversed before BitConverter, which reads in machine byte
                // order, so on a little-endian machine the first stored byte is the most
                // significant. StampByte must not be null and must hold at least 8 bytes; when it
                // holds more, only its last 8 are used.
                return BitConverter.ToInt64(Enumerable.Reverse(StampByte).ToArray(), 0);
            }
        }

        #endregion

        #region IEntityMembers

        public bool IsNew
        {
            get { return !IsNotNull; }
        }

        public bool IsNotNull
        {
            get { return _isNotNull; }
            set { _isNotNull = value; }
        }

        public Version Version
        {
            get { return new Version(1, 0, 0, 7); }
        }

        #endregion IEntityMembers

        #region utility methods

        public override string ToString()
        {
            // Returns only the label, which is empty by default, so an unlabelled vehicle prints
            // as an empty string.
            return Labelling;
        }

        public string GetFleetNumber(byte[] fleetNr)
        {
            // Uses no instance state. Null or empty input gives an empty string; any other input
            // is decoded as ASCII, where a byte above 127 becomes '?'.
            if (fleetNr == null || fleetNr.Length == 0)
            {
                return string.Empty;
            }
            return Encoding.ASCII.GetString(fleetNr);
        }

        public static string ReplaceVehicleNoRegFromCardWithVerboseString(string registrationNumber, string verboseText = null)
        {
            // Replaces every occurrence of the full NOREG_CARD marker, so text carrying only the
            // NOREG_ prefix is left as it is. With no verbose text given, the text is fetched from
            // TextResources entry 7203 with a German fallback. registrationNumber must not be
            // null.
            if (verboseText == null)
            {
                verboseText = TextResources.GetText(7203, "Nicht registrierte Fahrzeuge aus Kartendaten");
            }
            return registrationNumber.Replace(VehicleNoRegFromCard, verboseText);
        }

        public static NationNumeric NationOfVehicle(byte[] registrationNumber)
        {
            // The first plate byte is cast directly to NationNumeric and the remaining bytes are
            // ignored; a null or empty array gives UNK.
            if (registrationNumber == null || registrationNumber.Length == 0)
            {
                return NationNumeric.UNK;
            }
            return (NationNumeric)registrationNumber[0];
        }

        #endregion

    }
}
