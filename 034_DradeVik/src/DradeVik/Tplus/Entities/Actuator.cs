using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// Card holder (driver, workshop, control or company card) that produced events, the
    /// counterpart of EventSource on the vehicle side; ordering and equality use Type, then
    /// IdentityNumber bytes, never IxActuator.
    /// </summary>
    [Serializable]
    public class Actuator : IComparable<Actuator>, IEquatable<Actuator>
    {
        #region constructors

        private ActuatorTypes _type;
        private ActuatorsIdentifications _currentIdentification;
        private long _ixActuator = -1L;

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
        /// Builds an actuator with a fresh linked identification; IsNotNull is cleared last
        /// because each setter before it clears it anyway.
        /// </summary>
        public static Actuator CreateDeep(long ixActuator = -1L, ActuatorTypes atype = ActuatorTypes.Driver, string name = "")
        {
            var rdk = new Actuator();
            rdk.CurrentIdentification = ActuatorsIdentifications.CreateDeep(rdk);
            rdk.IxActuator = ixActuator;
            rdk.Type = atype;
            rdk.Name = name;
            rdk.IsNotNull = false;
            return rdk;
        }

        #endregion

        #region field/properties

        public long IxActuator
        {
            get => _ixActuator;
            set
            {
                _ixActuator = value;
                IsNotNull = false;
            }
        }
        public ActuatorTypes Type
        {
            get => _type;
            set
            {
                _type = value;
                IsNotNull = false;
            }
        }
        /// <summary>
        /// The name is kept on the current identification (column id_name of t_actuators_ids).
        /// </summary>
        public string Name
        {
            get => CurrentIdentification?.Name ?? "";
            set => EnsureIdentification().Name = value;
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
        /// <summary>
        /// The card number bytes of the current identification (nation byte first).
        /// </summary>
        public byte[] IdentityNumber
        {
            get => CurrentIdentification?.Identification;
            set => EnsureIdentification().Identification = value;
        }
        /// <summary>
        /// The identification bytes as characters, one per byte, as the views deliver them; the
        /// first character carries the nation code.
        /// </summary>
        public string IdentityNumberStr => ActuatorsIdentifications.RawString(IdentityNumber);

        /// <summary>
        /// Every tracked setter resets this to false, so setting any of those values clears the
        /// flag.
        /// </summary>
        public bool IsNotNull { get; set; }

        private ActuatorsIdentifications EnsureIdentification()
        {
            if (_currentIdentification == null)
                CurrentIdentification = null;
            return _currentIdentification;
        }

        /// <summary>
        /// Copies only the identification Id and IxActuator; Identification bytes, Name and Type
        /// keep their own values.
        /// </summary>
        public void SetIdFromActuator(Actuator other)
        {
            EnsureIdentification().Id = other.CurrentIdentification.Id;
            IxActuator = other.IxActuator;
        }

        #endregion

        #region methods

        public int CompareTo(Actuator other)
        {
            int comparison = Type.CompareTo(other.Type);
            if (comparison != 0) return comparison;
            return ArrayUtils.Compare(IdentityNumber, other.IdentityNumber);
        }
        public bool Equals(Actuator other) => other != null && CompareTo(other) == 0;
        public override string ToString() => $"{IxActuator} {Name} Id:{CurrentIdentification}";

        #endregion
    }

    /// <summary>
    /// Dated identification (card number) of an actuator, a row of t_actuators_ids; the bytes
    /// carry the nation code at index 0 followed by the card number.
    /// </summary>
    [Serializable]
    public class ActuatorsIdentifications
    {
        public const string DUMMY = "DUMMY";

        /// <summary>
        /// Placeholder identifications that are no card: dummy actuator, tacho discs, time
        /// recording and VU membership entries (compared on their first four characters, as the
        /// loaders do).
        /// </summary>
        private static readonly string[] NoCardPrefixes = { "DUMM", "TACH", "TIME", "CTIC" };

        private int _id = -1;
        private byte[] _identification;
        private Actuator _actuator;
        private string _name = "";
        private string _comment = "";
        private DateTime _validFrom = InitialDateTime;
        private DateTime _validUntil = DateTime.MaxValue;
        private DateTime _barredSince = DateTime.MaxValue;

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

        /// <summary>
        /// ValidFrom of an identification nobody has dated yet.
        /// </summary>
        public static readonly DateTime InitialDateTime = new DateTime(1970, 1, 1);

        public static byte[] DummyIdentitity = System.Text.Encoding.Default.GetBytes(DUMMY);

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

        public bool IsNotNull { get; set; }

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
        public long IxActuator => Actuator == null ? -1L : Actuator.IxActuator;

        public string Name
        {
            get => _name;
            set
            {
                _name = value ?? "";
                IsNotNull = false;
            }
        }
        public DateTime ValidFrom
        {
            get => _validFrom;
            set
            {
                _validFrom = value;
                IsNotNull = false;
            }
        }
        public DateTime ValidUntil
        {
            get => _validUntil;
            set
            {
                _validUntil = value;
                IsNotNull = false;
            }
        }
        /// <summary>
        /// DateTime.MaxValue while the card is not barred.
        /// </summary>
        public DateTime BarredSince
        {
            get => _barredSince;
            set
            {
                _barredSince = value;
                IsNotNull = false;
            }
        }
        public string Comment
        {
            get => _comment;
            set
            {
                _comment = value;
                IsNotNull = false;
            }
        }
        public int RefCount { get; set; }
        public int DiscCount { get; set; }
        public byte[] StampByte { get; set; }
        public DateTime? LastCollectionDateTime { get; set; }
        public DateTime? LastInsertedEventDateTime { get; set; }
        public DateTime? ManualEventsIgnoredUntil { get; set; }
        public NationNumeric CountryOfEstablishment { get; set; }

        /// <summary>
        /// Nation code of the card (byte 0 of the identification); UNK when there is none or it is
        /// no known nation.
        /// </summary>
        public NationNumeric Nation => NationOf(Identification);

        /// <summary>
        /// False for the placeholder identifications (dummy, tacho discs, time recording, VU
        /// membership).
        /// </summary>
        public bool IsCard
        {
            get
            {
                var raw = RawString(Identification);
                if (string.IsNullOrEmpty(raw))
                    return false;
                foreach (var prefix in NoCardPrefixes)
                {
                    if (raw.StartsWith(prefix, StringComparison.Ordinal))
                        return false;
                }
                return true;
            }
        }
        public bool IsDriverCard => IsCard && Actuator?.Type == ActuatorTypes.Driver;

        /// <summary>
        /// Placeholder identification of tacho disc data (TACHO...).
        /// </summary>
        public bool IsTachoDisc => RawIdentificationString?.StartsWith("TACHO", StringComparison.Ordinal) ?? false;

        /// <summary>
        /// Placeholder identification of time recording (Tima) data (TIME...).
        /// </summary>
        public bool IsTIMA => RawIdentificationString?.StartsWith("TIME", StringComparison.Ordinal) ?? false;

        /// <summary>
        /// The card number without its nation code; placeholders as they are.
        /// </summary>
        public string CardNumber => Nation == NationNumeric.UNK ? RawIdentificationString : RawIdentificationString.Substring(1).Trim();

        /// <summary>
        /// Nation letters followed by the card number; card numbers are IA5 (ASCII) text, so no
        /// code page byte is involved (unlike a vehicle registration).
        /// </summary>
        public string IdentificationStr => IdentificationToStr(Identification);
        /// <summary>
        /// The identification as one character per byte, nation code first.
        /// </summary>
        public string RawIdentificationString => RawString(Identification);
        public string IdentificationFormattedString => IdentificationToFormattedString(RawString(Identification), true);
        /// <summary>
        /// Name followed by the formatted card number, as lists and tooltips show a card.
        /// </summary>
        public string LongName => string.IsNullOrEmpty(Name) ? IdentificationFormattedString : $"{Name} ({IdentificationFormattedString})";

        public bool IsThisDummy()
        {
            // A null Identification counts as dummy.
            return Identification == null || ByteArrayComparer.Compare(Identification, DummyIdentitity);
        }

        public override string ToString() => $"{Id} {IdentificationStr} Act:{IxActuator}";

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

        public static string IdentificationToStr(byte[] identification)
        {
            if (identification == null || identification.Length == 0)
                return null;
            var nation = NationOf(identification);
            if (nation == NationNumeric.UNK)
                return System.Text.Encoding.ASCII.GetString(identification);
            return $"{nation}{System.Text.Encoding.ASCII.GetString(identification, 1, identification.Length - 1)}";
        }

        /// <summary>
        /// The identification bytes as a string, one character per byte (the form the SQL views
        /// and the raw card id strings use); null for null.
        /// </summary>
        public static string RawString(byte[] identification)
        {
            if (identification == null)
                return null;
            var chars = new char[identification.Length];
            for (int i = 0; i < identification.Length; i++)
                chars[i] = (char)identification[i];
            return new string(chars);
        }

        public static NationNumeric NationOf(byte[] identification)
        {
            if (identification == null || identification.Length < 2 || !Enum.IsDefined(typeof(NationNumeric), identification[0]))
                return NationNumeric.UNK;
            return (NationNumeric)identification[0];
        }

        /// <summary>
        /// Nation of a raw card id string whose first character is the nation code.
        /// </summary>
        public static NationNumeric NationOf(string rawIdentification)
        {
            if (string.IsNullOrEmpty(rawIdentification) || rawIdentification.Length < 2 || rawIdentification[0] > 0xFF)
                return NationNumeric.UNK;
            return NationOf(new[] { (byte)rawIdentification[0], (byte)0 });
        }

        /// <summary>
        /// Card number for display. With nationFirst the first character of the raw string is the
        /// nation code and is shown as the nation's letters before the number ("D DF0000012345670 0"
        /// style); without, or when the first character is no nation, the text is only trimmed.
        /// </summary>
        public static string IdentificationToFormattedString(string rawIdentification, bool nationFirst = false)
        {
            if (string.IsNullOrEmpty(rawIdentification))
                return rawIdentification;
            if (nationFirst)
            {
                var nation = NationOf(rawIdentification);
                if (nation != NationNumeric.UNK)
                    return $"{nation} {rawIdentification.Substring(1).Trim()}";
            }
            return rawIdentification.Trim();
        }

        /// <summary>
        /// Splits a raw card id string (nation code first) into the display form "nation number"
        /// and the nation; a string without a nation code is returned as it is with UNK.
        /// </summary>
        public static void GetCardIdAndCountry(string rawIdentification, out string cardIdWithCountry, out NationNumeric nation)
        {
            nation = NationOf(rawIdentification);
            cardIdWithCountry = IdentificationToFormattedString(rawIdentification, true);
        }
    }
}
