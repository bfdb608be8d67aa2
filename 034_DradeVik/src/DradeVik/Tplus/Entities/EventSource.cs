/*
 * Models a source of tachograph events as two linked objects. An EventSource holds the type, name
 * and index. An EventSourcesIdentifications holds the identification bytes, database id, validity
 * window and vehicle data. The setters on both sides keep the two references pointing at each
 * other, so either object can be created first and the other is filled in. Nearly every setter
 * clears IsNotNull. EventSource orders and equates sources, while the identification class decodes
 * its bytes to text and merges values from other records.
 */
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// Equality and ordering use Type, then Name, then the identification bytes. IxEventSource and
    /// the identification Id play no part, so two sources with different indexes can be equal.
    /// </summary>
    [Serializable]
    public class EventSource : IComparable<EventSource>, IEquatable<EventSource> 
    {
        #region constructors

        private EventSourceTypes   _type;
        /// <summary>
        /// This public field bypasses the CurrentIdentification setter, so writing it directly
        /// skips the null replacement and the back-link that the property performs.
        /// </summary>
        public  EventSourcesIdentifications _currentIdentification;
	    private long _ixEventSource = -1L;
	    private string _name = "";

        /// <summary>
        /// Without an argument the identification stays null, because the property setter is never
        /// called; CreateDeep gives a fully linked object. With an argument, the setter links it
        /// and the next line sets the same back-reference again.
        /// </summary>
        public EventSource(EventSourcesIdentifications currentIdentification = null)
        {
            if (currentIdentification != null)
            {
                CurrentIdentification = currentIdentification;
                CurrentIdentification.EventSource = this;
            }
        }

        /// <summary>
        /// The bare EventSource gets its identification from
        /// EventSourcesIdentifications.CreateDeep, whose EventSource setter already links the pair;
        /// the assignment here stores that same object. The result always has IsNotNull false,
        /// since every setter below also clears it.
        /// </summary>
        public static EventSource CreateDeep(
                                             long ixEventSource                                                                                                 = -1L,
                                             EventSourceTypes stype                                                                                             = EventSourceTypes.Driver,
                                             string name                                                                                                        = ""
                                            )
        {
            var rdk = new EventSource();
            rdk.CurrentIdentification = EventSourcesIdentifications.CreateDeep(rdk);
            rdk.IxEventSource = ixEventSource;
            rdk.Type = stype;
            rdk.Name = name;
            rdk.IsNotNull = false;
            return rdk;
        }
        public static EventSource CreateDeep(EventSourceTypes stype, string name = "")
        {
            return CreateDeep(-1L, stype, name);
        }

        #endregion

        #region field/properties

        public long IxEventSource
        {
            get => _ixEventSource;
            set
            {
                _ixEventSource = value;
                IsNotNull = false;
            }
        }
        public EventSourceTypes Type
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
        public EventSourcesIdentifications CurrentIdentification
        {
            get => _currentIdentification;
            set
            {
                // A null value is replaced by a new identification created for this source, so
                // after any assignment through the property the identification is never null and
                // its EventSource is this object.
                _currentIdentification = value ?? EventSourcesIdentifications.CreateDeep(this);
                _currentIdentification.EventSource = this;
            }
        }
	    public VehicleTypes VType { get; set; }

	    /// <summary>
	    /// Copies only the database id and the index from another source. Both sources must have an
	    /// identification, or this throws.
	    /// </summary>
	    public void SetIdFromEventSource(EventSource other)
        {
            CurrentIdentification.Id = other.CurrentIdentification.Id;
            IxEventSource = other.IxEventSource;
        }
        public byte[] Matric 
        { 
            get => CurrentIdentification?.Identification; 
        }
        public string MatricStr
        { 
            get => CurrentIdentification?.IdentificationStr; 
        }
        /// <summary>
        /// These read-through properties fall back when the identification is null: HasRef becomes
        /// -1, ValidFrom becomes ActuatorsIdentifications.InitialDateTime and ValidUntil becomes
        /// one day below DateTime.MaxValue.
        /// </summary>
        public int HasRef
        { 
            get => CurrentIdentification?.HasRef ?? -1; 
        }
        public DateTime ValidFrom
        { 
            get => CurrentIdentification?.ValidFrom ?? ActuatorsIdentifications.InitialDateTime; 
        }
        public DateTime ValidUntil 
        { 
            get => CurrentIdentification?.ValidUntil ?? DateTime.MaxValue.AddDays(-1); 
        }

        public bool IsNotNull { get; set; }

        #endregion

        #region methods

        /// <summary>
        /// other must not be null. A null Name on this side also throws, because CompareTo is
        /// called on it. Name uses culture-sensitive string.CompareTo, and the bytes go through
        /// ArrayUtils.Compare.
        /// </summary>
        public int CompareTo(EventSource other)
        {
            int comparison;
            comparison = Type.CompareTo(other.Type);                                                 if (comparison != 0) return comparison;
            comparison = Name.CompareTo(other.Name);                                                 if (comparison != 0) return comparison;
            comparison = ArrayUtils.Compare(Matric, other.Matric);                                   if (comparison != 0) return comparison;
            return comparison;
        }
        public bool Equals(EventSource other) => (CompareTo(other) == 0);
        public override string ToString() => $"{IxEventSource} {Name} Act:{CurrentIdentification}";

        #endregion
    }

    /// <summary>
    /// Id starts at -1 and is reset to -1 whenever Identification is assigned through its property,
    /// so new bytes drop the old database id unless SetIdentificationWithNoIdChange is used.
    /// </summary>
    [Serializable]
    public class EventSourcesIdentifications
	{
		public const string DUMMY         = "DUMMY";
		private int _id = -1;
		private byte[] _identification;
		private EventSource _eventSource;
		private int _hasRef;
		private Nullable<DateTime> _lastCollectionDateTime;
		private string _comment = "";
		private string _vehicleIdentificationNumber;
        /// <summary>
        /// The EventSource setter replaces a null argument with a new EventSource linked to this
        /// object, so after construction EventSource is never null. The check below links back only
        /// when the given source had no identification yet.
        /// </summary>
        public EventSourcesIdentifications(EventSource eventSource = null)
        {
            EventSource = eventSource;
            if (EventSource != null && EventSource.CurrentIdentification == null)
            {
                EventSource.CurrentIdentification = this;
            }
        }
        /// <summary>
        /// The result always has a non-null EventSource. A source passed in points back at the
        /// result only if it had no identification before.
        /// </summary>
        public static EventSourcesIdentifications CreateDeep(EventSource eventSource = null)
		{
            var rdk                          = new EventSourcesIdentifications(eventSource);
            if (rdk.EventSource              == null)
	        {
                rdk.EventSource              = new EventSource(rdk);
	        }

            return rdk;
		}
	    /// <summary>
	    /// Assigning the bytes afterwards also resets Id to -1 and clears IsNotNull.
	    /// </summary>
	    public static EventSourcesIdentifications CreateDeep(byte[] identification)
	    {
	        var rdk = CreateDeep((EventSource)null);
	        rdk.Identification = identification;
	        return rdk;
	    }

	    public bool IsNotNull { get; set; }

	    public string IdentificationStr => IdentificationToStr(Identification);

	    public GaltaFen.DataContract.TachoGroups.NationNumeric CountryOfEstablishment { get; set; }

        public bool IsVehicleExternal { get; set; }

        public int Id
        {
            get => _id;
            set
            {
                _id        = value;
                IsNotNull = false;
            }
        }
        public byte[] Identification
        {
            get => _identification;
            set
            {
                _identification = value;
                Id              = -1;
                IsNotNull       = false;
            }
        }
        public long IxEventSource => EventSource == null ? -1L : EventSource.IxEventSource;

        public EventSource EventSource
        {
            get => _eventSource;
            set
            {
                // Assigning null creates a fresh owner. An owner that already holds another
                // identification keeps it, so the link can be one-way.
                _eventSource = value ?? (new EventSource(this));
                if (_eventSource.CurrentIdentification == null)
                {
                    _eventSource.CurrentIdentification = this;
                }
            }
        }
        /// <summary>
        /// Setting the identification bytes here resets the identification Id to -1.
        /// </summary>
        public static EventSource GetDummyEventSource()
        {
            var result              = EventSource.CreateDeep();
            result.CurrentIdentification.Identification = DummyIdentitity;
            result.Name  = DUMMY;
            result.Type     = EventSourceTypes.Driver;
            return result;
        }

        /// <summary>
        /// The bytes come from Encoding.Default, so their values follow the platform's default
        /// encoding.
        /// </summary>
        public static byte[] DummyIdentitity = System.Text.Encoding.Default.GetBytes("DUMMY");
	    public int HasRef
	    {
	        get => _hasRef;
	        set
	        {
	            _hasRef = value;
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
	    public Nullable<DateTime> LastCollectionDateTime
	    {
	        get => _lastCollectionDateTime;
	        set
	        {
	            _lastCollectionDateTime = value;
	            IsNotNull               = false;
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
	    public string VehicleIdentificationNumber
	    {
	        get => _vehicleIdentificationNumber;
	        set
	        {
	            _vehicleIdentificationNumber = value;
	            IsNotNull = false;
	        }
	    }
	    /// <summary>
	    /// A missing identification counts as dummy. Otherwise the bytes are matched against
	    /// ActuatorsIdentifications.DummyIdentitity.
	    /// </summary>
	    public bool IsThisDummy()
	    {
	        return Identification == null || ByteArrayComparer.Compare(Identification, ActuatorsIdentifications.DummyIdentitity);
        }

	    public static bool IsSameRegistrationNumber(byte[] registrationNumberA, byte[] registrationNumberB)
	    {
	        return ByteArrayComparer.CompareWithNullCheck(registrationNumberA, registrationNumberB, 1);
	    }

	    /// <summary>
	    /// Two identifications match when their bytes are equal. They also match when both carry an
	    /// unknown nation in the first byte and ByteArrayComparer.CompareWithNullCheck with the
	    /// extra argument 1 reports a match. other must not be null.
	    /// </summary>
	    public bool IsTheSameAs(EventSourcesIdentifications other)
	    {
	        return ByteArrayComparer.CompareWithNullCheck(Identification, other.Identification) || 
	               (IsThisUNK() && other.IsThisUNK() && 
	                ByteArrayComparer.CompareWithNullCheck(Identification, other.Identification, 1));
	    }

	    /// <summary>
	    /// The first byte is read as a nation code only when there are at least two bytes, so a
	    /// null or one-byte identification is never reported as UNK or UNK2.
	    /// </summary>
	    public bool IsThisUNK()
	    {
	        var result = default(GaltaFen.DataContract.TachoGroups.NationNumeric?);
	        if (Identification?.Length > 1)
	        {
	            result = (GaltaFen.DataContract.TachoGroups.NationNumeric) Identification[0];
	        }

	        if (result != null)
	        {
	            if (result == GaltaFen.DataContract.TachoGroups.NationNumeric.UNK2 ||
	                result == GaltaFen.DataContract.TachoGroups.NationNumeric.UNK)
	            {
	                return true;
	            }
	        }

	        return false;
	    }

	    /// <summary>
	    /// Unlike the Identification setter, this keeps Id and leaves IsNotNull unchanged.
	    /// </summary>
	    public void SetIdentificationWithNoIdChange(byte[] identification)
	    {
	        _identification = identification;
	    }

	    public override string ToString() => $"{Id} {IdentificationStr} EvS:{IxEventSource}";

	    /// <summary>
	    /// Identification is assigned before Id because its setter resets Id to -1; swapping the
	    /// two lines would lose newId. The linked EventSource is not touched.
	    /// </summary>
	    public void CopyValuesFromOther(EventSourcesIdentifications other, int newId = -1)
	    {
	        Identification                                               = other.Identification;
	        Id                                                           = newId;
	        HasRef                                                       = other.HasRef;
	        LastCollectionDateTime                                       = other.LastCollectionDateTime;
	        CountryOfEstablishment                                       = other.CountryOfEstablishment;
	        IsVehicleExternal                                            = other.IsVehicleExternal;
	        ValidFrom                                                    = other.ValidFrom;
	        ValidUntil                                                   = other.ValidUntil;
	        Comment                                                      = other.Comment;
	        VehicleIdentificationNumber                                  = other.VehicleIdentificationNumber;
	    }
	    /// <summary>
	    /// Merges another record into this one. Id, Comment, CountryOfEstablishment and
	    /// IsVehicleExternal are always taken, and the VIN only when the other one is valid.
	    /// HasRef, LastCollectionDateTime and ValidFrom are taken only when the other value is
	    /// larger. A null LastCollectionDateTime on either side makes the lifted comparison false,
	    /// so the current value stays.
	    /// </summary>
	    public void CopyValuesIfNewer(EventSourcesIdentifications other)
	    {
	        Id                                                           = other.Id;
	        if (other.IsCorrectVIN())
	        {
	            VehicleIdentificationNumber                              = other.VehicleIdentificationNumber;
            }

	        if (other.HasRef                                             > HasRef)
	        {
	            HasRef                                                   = other.HasRef;
	        }
	        if (other.LastCollectionDateTime                             > LastCollectionDateTime)
	        {
	            LastCollectionDateTime                                   = other.LastCollectionDateTime;
	        }
	        if (other.ValidFrom                                          > ValidFrom)
	        {
	            ValidFrom                                                = other.ValidFrom;
	        }

	        // ValidUntil is taken when it is later, or when the current value lies on the
	        // SqlDateTime.MaxValue date and so marks an open end. In both cases the other value
	        // must be below SqlDateTime.MaxValue. Example: the default DateTime.MaxValue shares
	        // that date, so any earlier finite end replaces it. Another DateTime.MaxValue does
	        // not, because it is not below SqlDateTime.MaxValue.
	        if ((other.ValidUntil > ValidUntil || 
                 ValidUntil.Date == System.Data.SqlTypes.SqlDateTime.MaxValue.Value.Date) &&
                other.ValidUntil < System.Data.SqlTypes.SqlDateTime.MaxValue.Value)
	        {
	            ValidUntil                                               = other.ValidUntil;
	        }

	        Comment                                                      = other.Comment;
	        CountryOfEstablishment                                       = other.CountryOfEstablishment;
	        IsVehicleExternal                                            = other.IsVehicleExternal;
	    }

	    public bool IsCorrectVIN() => IsCorrectVIN(VehicleIdentificationNumber);

        /// <summary>
        /// Accepts exactly 17 characters whose first one is a letter or digit; the remaining
        /// characters are not checked.
        /// </summary>
        public static bool IsCorrectVIN(string vehicleIdentificationNumber)
        {
            return vehicleIdentificationNumber != null &&
                   vehicleIdentificationNumber.Length == VehicleIdentificationNumberLength && 
                   (char.IsLetter(vehicleIdentificationNumber[0]) || char.IsDigit(vehicleIdentificationNumber[0]));
        }
        /// <summary>
        /// Returns null for null or empty input. With at least two bytes and a defined nation value
        /// in byte 0, the text is the nation name followed by ISO8859_STRING decoding from index 1,
        /// using byte 1 as the code page. Otherwise the whole array is read as ASCII.
        /// </summary>
        public static string IdentificationToStr(byte[] identification)
        {
            if (identification == null || identification.Length == 0)
            {
                return null;
            }
            string result;
            if (identification.Length > CodePageIndexInIdentification &&
                Enum.IsDefined(typeof(GaltaFen.DataContract.TachoGroups.NationNumeric), identification[0]))
            {
                var codePage = identification[CodePageIndexInIdentification];
                result = $"{(GaltaFen.DataContract.TachoGroups.NationNumeric)identification[NationIndexInIdentification]}" +
                         $"{TachographBaseTypes.ISO8859_STRING.GetString(identification, 1, identification.Length - 1, codePage )}";
            }
            else
            {
                result = System.Text.Encoding.ASCII.GetString(identification);
            }
            return result;
        }
        public const int VehicleIdentificationNumberLength = 17;
        public const int    NationIndexInIdentification    = 0;
        public const int    CodePageIndexInIdentification   = 1;
	    /// <summary>
	    /// By default an identification is valid from ActuatorsIdentifications.InitialDateTime with
	    /// an open end at DateTime.MaxValue.
	    /// </summary>
	    private DateTime _validUntil = DateTime.MaxValue;
	    private DateTime _validFrom = ActuatorsIdentifications.InitialDateTime;
	}

}
