/*
 * Holds data shapes for driver records, driver card and licence card data, and DDD files, plus
 * static helpers that fill a licence card's class list. Licence classes are collected by name in a
 * shared list. ParseFsklassenProperty adds bare entries from a delimited class string.
 * SetLicenceClassValues and SetValueForDriverLicenceClass find or create an entry and fill its
 * validity dates and restriction. Name lookups compare exactly and are case-sensitive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using RestSharp;


namespace TachoPlus.Telematics.HieplerTypes
{
    public class HieplerDddFile
    {
        public DateTime DocumentTime { get; set; }
        public byte[] FileData { get; set; }
        public string FileType { get; set; }  //DDD or QUARIREX Filetype
        public int QualiId { get; set; }
        public long ScannerId { get; set; }
        public DateTime TsInsert { get; set; }
    }

    [Serializable]
    public class HieplerDriver
    {
        public long? GPID { get; set; }
        public int? MID { get; set; }
        public string Vorname { get; set; }
        public string Name { get; set; }
        public int? Status { get; set; }
        public DateTime? GeburtsDatum { get; set; }
        public string GeburtsOrt { get; set; }
        public DateTime? TSUpBP { get; set; }
        public DateTime? TSUpDoc { get; set; }
        public string PersonalNumber { get; set; }
        public HieplerDriverCard DriverCard { get; set; }
        public HieplerDriverLicenceCard DriverLicenceCard { get; set; }
    }

    [Serializable]
    public class HieplerDriverCard
    {
        public long? GPID { get; set; }
        public int? MID { get; set; }
        public string DokumentenNummer { get; set; }
        public string FuehrerscheinNummerFahrerKarte { get; set; }
        public DateTime? Ausgestellt { get; set; }
        public string AusstellenderStaat { get; set; }
        public DateTime? DokumentGueltigBis { get; set; }
        public DateTime? LetzteKontrolle { get; set; }
        public DateTime? TSUpDoc { get; set; }
    }


    [Serializable]
    public class HieplerDriverLicenceCard
    {
        public HieplerDriverLicenceCard()
        {
            // ClassList starts empty so the static helpers below can add to it without the caller
            // creating the list.
            ClassList = new List<HieplerDriverLicenceClass>();
        }

        public long? GPID { get; set; }
        public int? MID { get; set; }
        public string DokumentenNummer { get; set; }
        public string DokumentenTyp { get; set; }
        public string FSKlassen { get; set; }
        public string SpecialBeschrankung { get; set; }
        public List<HieplerDriverLicenceClass> ClassList { get; set; }
        public DateTime? LetzteKontrolle { get; set; }
        public DateTime? NaechsteKontrolle { get; set; }
        public DateTime? TSUpDoc { get; set; }
    }

    [Serializable]
    public class HieplerDriverLicenceClass
    {
        /// <summary>
        /// Prefix searched for case-insensitively in keys passed to SetLicenceClassValues; its
        /// trailing space is part of it, so the class name begins right after it.
        /// </summary>
        private const string HielplerClassName = "fs-klasse ";
        public string Name { get; set; }
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }
        public string Restriction { get; set; }


        /// <summary>
        /// Reads one key/value pair, such as key "FS-Klasse CE Von", and routes the value to the
        /// matching field of class CE. The class name is the text between the prefix and the next
        /// space, so the key needs a space after the name.
        /// </summary>
        public static void SetLicenceClassValues(string key, JToken obj, List<HieplerDriverLicenceClass> listClasses)
        {
            var fsClassIndex = key.IndexOf(HielplerClassName, StringComparison.InvariantCultureIgnoreCase);

            var indexOfWhiteSpaceInClassName = key.IndexOf(" ", fsClassIndex + HielplerClassName.Length);
            // For "FS-Klasse CE Von" the prefix is at 0 and the name starts at 10. The next space
            // is at 12, so the length is 2 and the name is "CE".
            var className = key.Substring(fsClassIndex + HielplerClassName.Length, indexOfWhiteSpaceInClassName - (fsClassIndex + HielplerClassName.Length));
            HieplerDriverLicenceClass driverClass;
            var tmpVal = obj.Value<string>();

            // The suffix checks are case-sensitive and tried in this order. A key matching none of
            // them creates no entry. An unparseable date leaves the field as it was, though the
            // class entry is still created.
            if (key.IndexOf("Von") > 0)
            {
                driverClass = GetDriverClass(listClasses,className);
                DateTime validFrom;
                if (DateTime.TryParse(tmpVal, out validFrom))
                {
                    driverClass.ValidFrom = validFrom;
                }
            }
            else if (key.IndexOf("Bis") > 0)
            {
                driverClass = GetDriverClass(listClasses, className);
                DateTime validUntil;
                if (DateTime.TryParse(tmpVal, out validUntil))
                {
                    driverClass.ValidTo = validUntil;
                }
            }
            else if (key.IndexOf("Beschränkung") > 0)
            {
                driverClass = GetDriverClass(listClasses, className);
                driverClass.Restriction = tmpVal;
            }

        }

        /// <summary>
        /// Finds or creates the entry by exact name, then overwrites only the values actually
        /// supplied, so passing nulls keeps earlier data. Unlike GetDriverClass, this does not map
        /// TS to T.
        /// </summary>
        public static void SetValueForDriverLicenceClass(List<HieplerDriverLicenceClass> listClasses, string licenceClassName, DateTime? validFrom, DateTime? validUntil,
            string restriction)
        {
            var tmpClass = listClasses.FirstOrDefault(x => x.Name.Equals(licenceClassName));
            if (tmpClass == null)
            {
                tmpClass = new HieplerDriverLicenceClass();
                tmpClass.Name = licenceClassName;
                listClasses.Add(tmpClass);
            }
            if (validFrom.HasValue)
            {
                tmpClass.ValidFrom = validFrom;
            }
            if (validUntil.HasValue)
            {
                tmpClass.ValidTo = validUntil;
            }
            if (!string.IsNullOrEmpty(restriction))
            {
                tmpClass.Restriction = restriction;
            }
        }
        public static void ParseFsklassenProperty(string fsklassen, List<HieplerDriverLicenceClass> listClasses)
        {
            if (string.IsNullOrEmpty(fsklassen))
            {
                return;
            }
            // The delimiter is the first character that is neither a letter nor a digit. For
            // "B,BE,C1" it is ',', giving B, BE and C1. With no such character the whole string
            // stays one name.
            string delimiter = " ";
            foreach (char c in fsklassen)
            {
                if (!Char.IsLetterOrDigit(c))
                {
                    delimiter = c.ToString();
                    break;
                }
            }
            var classNames = fsklassen.Split(delimiter[0]);   //split at ; or , or | ...
            foreach (var className in classNames)
            {
                var tmpClassName = className;
                // T/S is stored as T, matching the TS mapping in GetDriverClass, so both paths
                // share one entry.
                if (tmpClassName == "T/S")
                {
                    tmpClassName = "T";
                }
                // Existing entries are kept unchanged; new ones start with no dates or
                // restriction.
                if (!listClasses.Exists(x => x.Name.Equals(tmpClassName)))
                {
                    var tmpClass = new HieplerDriverLicenceClass();
                    tmpClass.Name = tmpClassName;

                    listClasses.Add(tmpClass);
                }
            }
        }

        /// <summary>
        /// Shared lookup for SetLicenceClassValues: maps TS to T, then returns the entry with that
        /// exact name or appends a new one.
        /// </summary>
        private static HieplerDriverLicenceClass GetDriverClass(List<HieplerDriverLicenceClass> listClasses,  string className)
        {
            if (className == "TS")
            {
                className = "T";
            }
            var driverClass = listClasses.FirstOrDefault(x => x.Name.Equals(className));
            if (driverClass == null)
            {
                driverClass = new HieplerDriverLicenceClass();
                driverClass.Name = className;
                listClasses.Add(driverClass);
            }
            return driverClass;
        }
    }
}
