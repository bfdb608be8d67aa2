/*
 * Holds a driver's identity, address and employment window, and builds cached display strings from
 * them. Longname and Address are built on first read and kept in _longname and _address, and
 * Address uses Longname as its first line. LimitFromDayToEmployed and LimitToDayToEmployed clamp a
 * requested day range to StartDate and EndDate. When they clamp, they store a date suffix and
 * clear _longname, so the next Longname read adds or drops that suffix.
 */
using System;

namespace DradeVik.Tplus.Entities
{
    public class DriverHeaderValues
    {
        /// <summary>
        /// Cache for Longname; any non-blank value assigned here is returned as is instead of being
        /// built.
        /// </summary>
        public string _longname;
        /// <summary>
        /// Cache for Address, built once from Longname and the address fields; the range-limiting
        /// methods do not clear it.
        /// </summary>
        public string _address;
        /// <summary>
        /// Suffix " &lt;start date&gt; -" that LimitFromDayToEmployed sets when it moves the range
        /// start.
        /// </summary>
        private string _addJoinedToLongname;
        /// <summary>
        /// Suffix " &lt;end date&gt;" that LimitToDayToEmployed sets when it moves the range end.
        /// </summary>
        private string _addLeftToLongname;

        public bool FromVehicle { get; set; }
        public Int64 Key { get; set; }
        public string FirstName { get; set; }
        public string Surname { get; set; }
        public string PersonalId { get; set; }
        public string DriverLicenceNumber { get; set; }
        public string DriverCardNumber { get; set; }
        public string Email { get; set; }
        public string Address1 { get; set; }
        public string CountryCode { get; set; }
        public string PostalCode { get; set; }
        public string Locality { get; set; }
        public bool SelfDriver { get; set; }
        public DateTime? Birthdate { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public Int32 MilogBaseSalaryCent { get; set; }
        public Int32 MilogMinSalaryCent { get; set; }
        public Int32 MilogFlags { get; set; }
        public Int64 LanguageId { get; set; }
        public Int64 Law { get; set; }
        public string Fullpath { get; set; }
        public string[] Propvalues { get; set; }

        public DriverHeaderValues ()
        {
        }

        public DriverHeaderValues (Int64 id, string firstName, string surname, string personalID, string email, string address1,
                                   string countryCode, string postalCode, string locality, bool selfDriver,
                                   DateTime? birthdate, DateTime? startDate, DateTime? endDate,
                                   Int32 milogBaseSalaryCent, Int32 milogMinSalaryCent, Int32 milogFlags,
                                   Int64 languageId, Int64 law, string fullpath, string[] propvalues, bool fromVehicle = false)
        {
            Key = id;
            FirstName = firstName;
            Surname = surname;
            PersonalId = personalID;
            Email = email;
            Address1 = address1;
            CountryCode = countryCode;
            PostalCode = postalCode;
            Locality = locality;
            SelfDriver = selfDriver;
            Birthdate = birthdate;
            StartDate = startDate;
            EndDate = endDate;
            MilogBaseSalaryCent = milogBaseSalaryCent;
            MilogMinSalaryCent = milogMinSalaryCent;
            MilogFlags = milogFlags;
            LanguageId = languageId;
            Law = law;
            Fullpath = fullpath;
            Propvalues = propvalues;
            FromVehicle = fromVehicle;
        }

        public string Longname
        {
            get
            {
                // Rebuilt only when the cache is null or whitespace. For example, Surname "Berg",
                // FirstName "Ana", PersonalId "77" and both suffixes set give "Berg Ana [77]
                // <start> - <end>". With only the end suffix set, " -" is inserted first, giving
                // "Berg Ana [77] - <end>".
                if (string.IsNullOrWhiteSpace(_longname))
                {
                    _longname = Surname + " " + FirstName;

                    if (!string.IsNullOrWhiteSpace (PersonalId))
                        _longname = _longname + " [" + PersonalId + "]";

                    if (!string.IsNullOrWhiteSpace(_addJoinedToLongname))
                        _longname = _longname + _addJoinedToLongname;

                    if (!string.IsNullOrWhiteSpace(_addLeftToLongname)) 
                    {
                        if (string.IsNullOrWhiteSpace(_addJoinedToLongname))
                            _longname = _longname + " -";

                        _longname = _longname + _addLeftToLongname;                     
                    }
                }

                return _longname;
            }
        }

        public DateTime LimitFromDayToEmployed(DateTime fromDay)
        {
            if (StartDate.HasValue)
            {
                // A fromDay earlier than the start date is moved up to StartDate itself.
                if (fromDay < StartDate.Value)                     
                {
                    _addJoinedToLongname = " " + StartDate.Value.ToShortDateString() + " -";
                    _longname = null;
                    return StartDate.Value;
                }
            }

            // Clearing here drops a suffix left by an earlier call, and nulling the cache forces
            // Longname to rebuild.
            _addJoinedToLongname = null;

            _longname = null;

            return fromDay;
        }

        public DateTime LimitToDayToEmployed(DateTime toDay)
        {
            if (EndDate.HasValue)
            {
                // End dates on or before 1970-01-01 are treated as if no end date were set.
                if (EndDate.Value > new DateTime(1970, 1, 1))
                {
                    if (toDay > EndDate.Value)
                    {
                        _addLeftToLongname = " " + EndDate.Value.ToShortDateString();
                        _longname = null;
                        // Returns EndDate plus one day, not EndDate itself.
                        return EndDate.Value.AddDays (1);
                    }
                }
            }

            _addLeftToLongname = null;

            _longname = null;

            return toDay;
        }

        public string Address
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_address))
                {
                    _address = Longname;

                    if (!string.IsNullOrWhiteSpace(Address1))
                        _address = _address + "\r\n" + Address1;

                    // The second line has the form "CountryCode-PostalCode Locality", with each
                    // part added only when non-blank; lines are joined with CRLF.
                    string adressRow2 = "";
                    if (!string.IsNullOrWhiteSpace(CountryCode))
                        adressRow2 = CountryCode + "-";
                    if (!string.IsNullOrWhiteSpace(PostalCode))
                        adressRow2 = adressRow2 + PostalCode + " ";
                    if (!string.IsNullOrWhiteSpace(Locality))
                        adressRow2 = adressRow2 + Locality;

                    if (!string.IsNullOrWhiteSpace(adressRow2))
                        _address = _address + "\r\n" + adressRow2;
                }

                return _address;
            }
        }

        public bool IsWithinStartEnd (DateTime day)
        {
            // A null StartDate or EndDate leaves that side open. The start check compares day,
            // including its time, against StartDate's date, while the end check compares day's
            // date against EndDate as stored.
            return day >= (StartDate ?? DateTime.MinValue).Date && day.Date <= (EndDate ?? DateTime.MaxValue);
        }

    }
}
