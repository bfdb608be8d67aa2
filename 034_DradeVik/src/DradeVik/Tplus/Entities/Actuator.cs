using System;
using System.Text;
using DradeVik.Data;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities
{
    using NationNumeric = GaltaFen.DataContract.TachoGroups.NationNumeric;
    /// <summary>
    /// A card holder or other actor that events are booked on (t_actuators); its card numbers over
    /// time are ActuatorsIdentifications, the one in use is CurrentIdentification. Ordering and
    /// equality use Type, then Name, then the identification bytes, never IxActuator.
    /// </summary>
    [Serializable]
    [DBMap("tplus", "t_actuators")]
    public class Actuator : IComparable<Actuator>, IEquatable<Actuator>
    {
        private long _ixActuator = -1L;
        private ActuatorTypes _type;
        private string _name = "";
        private ActuatorsIdentifications _currentIdentification;

        /// <summary>
        /// With a null argument the identification stays null until CurrentIdentification is
        /// assigned; with an identification given, both sides are linked back to this instance.
        /// </summary>
        public Actuator(ActuatorsIdentifications currentIdentification = null)
        {
            if (currentIdentification != null)
            {
                CurrentIdentification = currentIdentification;
                CurrentIdentification.Actuator = this;
            }
        }

        /// <summary>
        /// Builds an actuator with a fresh linked identification; IsNotNull is cleared last because
        /// each setter before it clears it anyway.
        /// </summary>
        public static Actuator CreateDeep(long ixActuator = -1L, ActuatorTypes type = ActuatorTypes.Driver, string name = "")
        {
            var rdk = new Actuator();
            rdk.CurrentIdentification = ActuatorsIdentifications.CreateDeep(rdk);
            rdk.IxActuator = ixActuator;
            rdk.Type = type;
            rdk.Name = name;
            rdk.IsNotNull = false;
            return rdk;
        }

        [DBMap("tplus", "t_actuators", "ix_actuator", "PRIMARY")]
        public long IxActuator
        {
            get => _ixActuator;
            set
            {
                _ixActuator = value;
                IsNotNull = false;
            }
        }

        [DBMap("tplus", "t_actuators", "atype")]
        public ActuatorTypes Type
        {
            get => _type;
            set
            {
                _type = value;
                IsNotNull = false;
            }
        }

        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                IsNotNull = false;
            }
        }

        /// <summary>
        /// Assigning null creates a new linked identification, so after any set this property is
        /// never null and its Actuator always points back here.
        /// </summary>
        public ActuatorsIdentifications CurrentIdentification
        {
            get => _currentIdentification;
            set
            {
                _currentIdentification = value ?? ActuatorsIdentifications.CreateDeep(this);
                _currentIdentification.Actuator = this;
            }
        }

        public byte[] IdentityNumber => CurrentIdentification?.Identification;

        public string IdentityNumberStr => CurrentIdentification?.IdentificationStr;

        public string IdentificationFormattedString => CurrentIdentification?.IdentificationFormattedString;

        /// <summary>
        /// Every tracked setter resets this to false.
        /// </summary>
        public bool IsNotNull { get; set; }

        /// <summary>
        /// Copies only the identification Id and IxActuator; Identification bytes, Name and Type
        /// keep their own values.
        /// </summary>
        public void SetIdFromActuator(Actuator other)
        {
            CurrentIdentification.Id = other.CurrentIdentification.Id;
            IxActuator = other.IxActuator;
        }

        public int CompareTo(Actuator other)
        {
            int comparison;
            comparison = Type.CompareTo(other.Type);                                                 if (comparison != 0) return comparison;
            comparison = string.Compare(Name, other.Name, StringComparison.Ordinal);                 if (comparison != 0) return comparison;
            return ArrayUtils.Compare(IdentityNumber, other.IdentityNumber);
        }

        public bool Equals(Actuator other) => other != null && CompareTo(other) == 0;

        public override string ToString() => $"{IxActuator} {Name} Id:{CurrentIdentification}";
    }

    /// <summary>
    /// Dated identification (card number) of an actuator (t_actuators_ids). The bytes carry the
    /// nation code at index 0 and the card number as text after it; placeholder identifications
    /// of actuators without a card start with DUMMY, TACHO (disc), TIME (Tima terminal) or CTIC.
    /// </summary>
    [Serializable]
    [DBMap("tplus", "t_actuators_ids")]
    public class ActuatorsIdentifications
    {
        public const string DUMMY = "DUMMY";
        public const string TACHO = "TACHO";
        public const string TIME = "TIME";
        public const string CTIC = "CTIC";
        public const int NationIndexInIdentification = 0;

        /// <summary>
        /// Start of validity of an identification whose beginning is not known (SQL Server's
        /// smallest datetime, so it can be stored).
        /// </summary>
        public static readonly DateTime InitialDateTime = System.Data.SqlTypes.SqlDateTime.MinValue.Value;

        public static byte[] DummyIdentitity = Encoding.Default.GetBytes(DUMMY);

        private int _id = -1;
        private byte[] _identification;
        private Actuator _actuator;
        private string _name = "";
        private DateTime _validFrom = InitialDateTime;
        private DateTime _validUntil = DateTime.MaxValue;
        private DateTime _barredSince = DateTime.MaxValue;
        private string _comment = "";
        private int _refCount;
        private int _discCount;
        private DateTime? _lastCollectionDateTime;
        private DateTime? _lastInsertedEventDateTime;
        private DateTime? _manualEventsIgnoredUntil;

        /// <summary>
        /// Links only when the actuator has no identification yet, so an existing
        /// CurrentIdentification on that actuator is not replaced.
        /// </summary>
        public ActuatorsIdentifications(Actuator actuator = null)
        {
            _actuator = actuator;
            if (actuator != null && actuator.CurrentIdentification == null)
            {
                actuator.CurrentIdentification = this;
            }
        }

        /// <summary>
        /// Guarantees a non-null Actuator: when none is given, a new one is created pointing back
        /// at this identification.
        /// </summary>
        public static ActuatorsIdentifications CreateDeep(Actuator actuator = null)
        {
            var rdk = new ActuatorsIdentifications(actuator);
            if (rdk.Actuator == null)
            {
                rdk.Actuator = new Actuator(rdk);
            }
            return rdk;
        }

        public static ActuatorsIdentifications CreateDeep(byte[] identification)
        {
            var rdk = CreateDeep((Actuator)null);
            rdk.Identification = identification;
            return rdk;
        }

        public bool IsNotNull { get; set; }

        [DBMap("tplus", "t_actuators_ids", "id", "PRIMARY, AUTOINCREMENT_1_1")]
        public int Id
        {
            get => _id;
            set
            {
                _id = value;
                IsNotNull = false;
            }
        }

        /// <summary>
        /// Changing the bytes resets Id to -1, marking the record as not yet matched to a stored
        /// Id.
        /// </summary>
        [DBMap("tplus", "t_actuators_ids", "ix_identification")]
        public byte[] Identification
        {
            get => _identification;
            set
            {
                _identification = value;
                Id = -1;
                IsNotNull = false;
            }
        }

        /// <summary>
        /// Null is replaced by a new actuator built around this identification, so Actuator is
        /// never null after a set.
        /// </summary>
        public Actuator Actuator
        {
            get => _actuator;
            set
            {
                _actuator = value ?? new Actuator(this);
                if (_actuator.CurrentIdentification == null)
                {
                    _actuator.CurrentIdentification = this;
                }
            }
        }

        [DBMap("tplus", "t_actuators_ids", "actuator", "REFERENCES t_actuators#ix_actuator")]
        public long IxActuator => Actuator == null ? -1L : Actuator.IxActuator;

        [DBMap("tplus", "t_actuators_ids", "id_name")]
        public string Name
        {
            get => _name;
            set
            {
                _name = value;
                IsNotNull = false;
            }
        }

        [DBMap("tplus", "t_actuators_ids", "validfrom")]
        public DateTime ValidFrom
        {
            get => _validFrom;
            set
            {
                _validFrom = value;
                IsNotNull = false;
            }
        }

        [DBMap("tplus", "t_actuators_ids", "validuntil")]
        public DateTime ValidUntil
        {
            get => _validUntil;
            set
            {
                _validUntil = value;
                IsNotNull = false;
            }
        }

        [DBMap("tplus", "t_actuators_ids", "barredsince")]
        public DateTime BarredSince
        {
            get => _barredSince;
            set
            {
                _barredSince = value;
                IsNotNull = false;
            }
        }

        [DBMap("tplus", "t_actuators_ids", "comment")]
        public string Comment
        {
            get => _comment;
            set
            {
                _comment = value;
                IsNotNull = false;
            }
        }

        public int RefCount
        {
            get => _refCount;
            set
            {
                _refCount = value;
                IsNotNull = false;
            }
        }

        public int DiscCount
        {
            get => _discCount;
            set
            {
                _discCount = value;
                IsNotNull = false;
            }
        }

        public DateTime? LastCollectionDateTime
        {
            get => _lastCollectionDateTime;
            set
            {
                _lastCollectionDateTime = value;
                IsNotNull = false;
            }
        }

        public DateTime? LastInsertedEventDateTime
        {
            get => _lastInsertedEventDateTime;
            set
            {
                _lastInsertedEventDateTime = value;
                IsNotNull = false;
            }
        }

        public DateTime? ManualEventsIgnoredUntil
        {
            get => _manualEventsIgnoredUntil;
            set
            {
                _manualEventsIgnoredUntil = value;
                IsNotNull = false;
            }
        }

        /// <summary>
        /// Row version read back from the database.
        /// </summary>
        public byte[] StampByte { get; set; }

        public NationNumeric CountryOfEstablishment { get; set; }

        /// <summary>
        /// Nation byte of a card identification; Unknown for placeholders and empty ids.
        /// </summary>
        public NationNumeric Nation => NationOf(Identification);

        /// <summary>
        /// All bytes as text, the nation byte included as its character.
        /// </summary>
        public string RawIdentificationString => Identification == null ? null : Encoding.Default.GetString(Identification);

        public string IdentificationStr => IdentificationToStr(Identification);

        /// <summary>
        /// Nation and card number for display, e.g. "D DF00001234567800"; placeholders as they are.
        /// </summary>
        public string IdentificationFormattedString => IdentificationToFormattedString(RawIdentificationString, true);

        /// <summary>
        /// The card number without its nation ("DF00001234567800"); placeholders as they are.
        /// </summary>
        public string CardNumber => IdentificationToFormattedString(RawIdentificationString, false);

        /// <summary>
        /// Name and card number, as the day views show the card holder.
        /// </summary>
        public string LongName => ((Name ?? "") + " " + IdentificationFormattedString).Trim();

        /// <summary>
        /// A stored card id (nation character followed by the card number) for display: with
        /// withNation "D DF00001234567800", else the number alone. Ids without a known nation
        /// (DUMMY, TACHO..., TIME...) come back unchanged.
        /// </summary>
        public static string IdentificationToFormattedString(string identification, bool withNation = false)
        {
            GetCardIdAndCountry(identification, out string number, out NationNumeric nation);
            if (string.IsNullOrEmpty(identification) || nation == NationNumeric.Unknown || IsPlaceholder(identification))
                return identification;
            return withNation ? nation + " " + number : number;
        }

        private static bool IsPlaceholder(string identification)
        {
            return identification.StartsWith(DUMMY, StringComparison.Ordinal) || identification.StartsWith(TACHO, StringComparison.Ordinal)
                   || identification.StartsWith(TIME, StringComparison.Ordinal) || identification.StartsWith(CTIC, StringComparison.Ordinal);
        }

        public bool IsThisDummy()
        {
            // A null Identification counts as dummy.
            return Identification == null || ByteArrayComparer.CompareWithNullCheck(Identification, DummyIdentitity);
        }

        public bool IsTachoDisc => HasPrefix(TACHO);

        public bool IsTIMA => HasPrefix(TIME);

        /// <summary>
        /// A real card number: not empty and none of the placeholder prefixes.
        /// </summary>
        public bool IsCard => Identification != null && Identification.Length > 1
                              && !HasPrefix(DUMMY) && !HasPrefix(TACHO) && !HasPrefix(TIME) && !HasPrefix(CTIC);

        private bool HasPrefix(string prefix)
        {
            var raw = RawIdentificationString;
            return raw != null && raw.StartsWith(prefix, StringComparison.Ordinal);
        }

        /// <summary>
        /// Each call returns a new instance; callers may modify it without affecting others.
        /// </summary>
        public static Actuator GetDummyActuator()
        {
            var result = Actuator.CreateDeep();
            result.CurrentIdentification.Identification = DummyIdentitity;
            result.Name = DUMMY;
            result.Type = ActuatorTypes.Driver;
            return result;
        }

        public static NationNumeric NationOf(byte[] identification)
        {
            if (identification == null || identification.Length < 2
                || !Enum.IsDefined(typeof(NationNumeric), identification[NationIndexInIdentification]))
            {
                return NationNumeric.Unknown;
            }
            return (NationNumeric)identification[NationIndexInIdentification];
        }

        public static NationNumeric NationOf(string identification)
        {
            return identification == null ? NationNumeric.Unknown : NationOf(Encoding.Default.GetBytes(identification));
        }

        /// <summary>
        /// Splits a stored card id (nation character followed by the card number) into the card
        /// number and its nation; an id without a known nation byte is returned whole.
        /// </summary>
        public static void GetCardIdAndCountry(string cardId, out string cardIdWithoutCountry, out NationNumeric nation)
        {
            nation = NationOf(cardId);
            if (string.IsNullOrEmpty(cardId))
                cardIdWithoutCountry = string.Empty;
            else if (nation == NationNumeric.Unknown)
                cardIdWithoutCountry = cardId;
            else
                cardIdWithoutCountry = cardId.Substring(1);
        }

        /// <summary>
        /// Null or empty input gives null; a leading nation byte gives the nation name followed by
        /// the card number, else the bytes as ASCII.
        /// </summary>
        public static string IdentificationToStr(byte[] identification)
        {
            if (identification == null || identification.Length == 0)
                return null;
            var nation = NationOf(identification);
            if (nation == NationNumeric.Unknown)
                return Encoding.ASCII.GetString(identification);
            return $"{nation}{Encoding.Default.GetString(identification, 1, identification.Length - 1)}";
        }

        /// <summary>
        /// Id is set after Identification because the Identification setter resets Id to -1.
        /// </summary>
        public void CopyValuesFromOther(ActuatorsIdentifications other, int newId = -1)
        {
            Identification = other.Identification;
            Id = newId;
            Name = other.Name;
            ValidFrom = other.ValidFrom;
            ValidUntil = other.ValidUntil;
            BarredSince = other.BarredSince;
            Comment = other.Comment;
            RefCount = other.RefCount;
            DiscCount = other.DiscCount;
            LastCollectionDateTime = other.LastCollectionDateTime;
            LastInsertedEventDateTime = other.LastInsertedEventDateTime;
            ManualEventsIgnoredUntil = other.ManualEventsIgnoredUntil;
            CountryOfEstablishment = other.CountryOfEstablishment;
        }

        public override string ToString() => $"{Id} {IdentificationStr} Act:{IxActuator}";
    }
}
