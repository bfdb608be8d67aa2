/*
 * Holds the actuators, drivers, vehicles, events and event sources read from one scan, together
 * with its reference data and first and last activity dates. Assigning Events recomputes DateFirst
 * and DateLast from the first and last activity events under a temporary filter, then puts the old
 * filter back. GetExportName builds a file name from ReferenceData, those dates and the first
 * driver or vehicle, laid out per CountrySpec. It and GetHashCode both need ReferenceData set, and
 * the dates should be set, directly or through Events, before a name is built.
 */
using System;
using System.IO;
using System.Text;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using ReferenceData = GaltaFen.DataContract.ReferenceData;
using ValidationStates = GaltaFen.DataContract.ValidationStates;
using ReferenceTypes = GaltaFen.DataContract.ReferenceTypes;

namespace DradeVik.Tplus.Scans
{
    public class ScanData
    {
        /// <summary>
        /// Picks the naming scheme in GetExportName. EU and SPA use '-' as separator; FRA,
        /// TachoPlus and DAS use '_'. Extensions are .DDD for EU and TachoPlus, .DSE for DAS, .C1B
        /// or .V1B for FRA and .TGD for SPA, while company cards always get .DDD.
        /// </summary>
        public enum CountrySpec
        {
            EU = 1,
            FRA = 2,
            SPA = 3,
            TachoPlus = 4,
            DAS = 5
        }
        #region attributes

        /// <summary>
        /// The collections start empty, so the getters return objects unless a setter was given
        /// null.
        /// </summary>
        private ActuatorsCollection _actuators = new ActuatorsCollection();
        private DriversCollection   _drivers   = new DriversCollection();
        private VehiclesCollection  _vehicles  = new VehiclesCollection();
        private EventsCollection _events = new EventsCollection();
        private EventSourcesCollection _eventSrcs = new EventSourcesCollection();

        private ReferenceData _refData;
        /// <summary>
        /// Both stay at DateTime.MinValue until set directly or derived from a non-empty Events
        /// assignment.
        /// </summary>
        private DateTime _dateFirst;
        private DateTime _dateLast;

        public ValidationStates ValidationState = ValidationStates.NotVerified;
        public string AuthorityKid = null, AuthorityKidNation = null;

        private long defaultGroup = 1;
        #endregion
        #region Properties
        public ActuatorsCollection Actuators 
        {
            get { return _actuators; }
            set { _actuators = value; }
        }

        public DriversCollection Drivers 
        {
            get { return _drivers; }
            set { _drivers = value; }
        }

        public VehiclesCollection Vehicles
        {
            get { return _vehicles; }
            set { _vehicles = value; }
        }

        public EventsCollection Events
        {
            get { return _events; }
            // The new collection is always stored. The dates are only recomputed when it is
            // non-null and non-empty, so null or an empty collection leaves DateFirst and DateLast
            // unchanged.
            set
            {
                _events = value;
                if (_events != null && _events.Count > 0)
                {
                    // Es wird der Beginn und das Ende der Aktivitäten ermittelt !
                    EventsCollectionFilter oldFilter = _events.Filter;
                    // Only event type NoOperation with driver, no-card and team activity subtypes
                    // is listed; co-driver and no-card-team subtypes are not.
                    _events.SetFilter(EventTypes.NoOperation, EventSubtypes.DriverDrive, EventSubtypes.DriverPause, EventSubtypes.DriverStandby, EventSubtypes.DriverWork,
                        EventSubtypes.NoCardDrive, EventSubtypes.NoCardPause, EventSubtypes.NoCardStandby, EventSubtypes.NoCardWork, EventSubtypes.TeamDrive,
                        EventSubtypes.TeamPause, EventSubtypes.TeamStandby, EventSubtypes.TeamWork);

                    // If GetActual gives null at the first position, the entry from GetNext is
                    // used instead. If that is null too, DateFirst keeps its old value; DateLast
                    // is found the same way from the end with GetPrevious.
                    _events.MoveFirst();
                    Event evbase = _events.GetActual();
                    if (evbase == null)
                        evbase = _events.GetNext();
                    if (evbase != null)
                        _dateFirst = evbase.DateTime;

                    _events.MoveLast();
                    evbase = _events.GetActual();
                    if (evbase == null)
                        evbase = _events.GetPrevious();
                    if (evbase != null)
                        _dateLast = evbase.DateTime;
                    // Restores the filter saved before the lookup, so callers see the collection
                    // filtered as before.
                    _events.Filter = oldFilter;
                }
            }
        }

        public EventSourcesCollection EventSources
        {
            get { return _eventSrcs; }
            set { _eventSrcs = value; }
        }

        public ReferenceData ReferenceData
        {
            get { return _refData; }
            set { _refData = value; }
        }

        public DateTime DateFirst
        {
            get { return _dateFirst; }
            set { _dateFirst = value; }
        }

        public DateTime DateLast
        {
            get { return _dateLast; }
            set { _dateLast = value; }
        }

        [Obsolete("Verwenden Sie bitte GetExportName(CountrySpec) um die korrekten länderspezifischen Filenamen zu erhalten")]
        public string ExportName
        {
            get { return GetExportName(CountrySpec.TachoPlus); } 
        }

        /// <summary>
        /// The default SourceStr_yyyy-MM-dd_yyyy-MM-dd name is returned, after character
        /// replacement, for reference types other than driver card, vehicle unit and company card,
        /// and it is embedded in the DAS driver-card name.
        /// </summary>
        public string GetExportName(CountrySpec spec)
        {
            // Space is only the fallback for a spec outside the enum; invalid characters would
            // then become spaces.
            char splitChar = ' ';
            String name = ReferenceData.SourceStr + "_" + string.Format("{0:yyyy-MM-dd}_{1:yyyy-MM-dd}", DateFirst, DateLast);
            switch (spec)
            {
                case CountrySpec.EU:
                case CountrySpec.SPA:
                    splitChar = '-'; break;
                case CountrySpec.FRA: 
                case CountrySpec.TachoPlus: 
                case CountrySpec.DAS: 
                    splitChar = '_';
                    break;
            }
            if (ReferenceData.Type == ReferenceTypes.DriverCard)
            {
                // Driver cards use only the first driver, so Drivers needs at least one entry.
                Driver drv = Drivers[0];
                switch (spec)
                {
                    // Produces C_, DateLast as yyyyMMdd_HHmm, trimmed first name, surname and card
                    // ID, then C plus collection date, F plus DateFirst and R plus IxReference,
                    // all joined by '_'.
                    case CountrySpec.TachoPlus:
                        name = "C_";
                        name += String.Format("{0:yyyyMMdd}_{1:HHmm}_", DateLast, DateLast);
                        name += drv.FirstName.Trim() + "_";
                        // A leading "? " is dropped from the surname.
                        if (drv.SurName.StartsWith("? "))
                            name += drv.SurName.Substring(2).Trim() + "_";
                        else
                            name += drv.SurName.Trim() + "_";
                        name += drv.CurrentCardIDRaw.Trim();
                        name += string.Format("_C{0:yyyyMMdd}", ReferenceData.CollectionDateTime);
                        name += string.Format("_F{0:yyyyMMdd}", DateFirst);
                        name += string.Format("_R{0}", ReferenceData.IxReference);
                        name += ".DDD";
                        break;
                    case CountrySpec.DAS:
                        // Spaces in the card name become '_', giving C_<card name>_<default
                        // name>.DSE.
                        name = String.Format("C_{0}_{1}", drv.CardName.Replace(" ", "_"), name);
                        name += ".DSE";
                        break;
                    case CountrySpec.EU:
                        name = String.Format("C_{0:yyyyMMdd}_{1:HHmm}_", ReferenceData.CollectionDateTime, ReferenceData.CollectionDateTime);
                        // Uses only the first-name initial and the first 14 card-ID characters,
                        // with spaces turned into '-'. FirstName must be non-empty and
                        // CurrentCardIDRaw at least 14 characters.
                        name += drv.FirstName.Substring(0, 1) + "_";
                        if (drv.SurName.StartsWith("? "))
                            name += drv.SurName.Substring(2) + "_";
                        else
                            name += drv.SurName + "_";
                        name += drv.CurrentCardIDRaw.Substring(0, 14).Replace(' ', splitChar);
                        name += ".DDD";
                        break;
                    case CountrySpec.FRA:
                        // Joins a three-character nation, the 14-character card ID and the
                        // collection time as yyMMddHHmm with no separators. For example, nation
                        // "F" becomes "F__".
                        name = GetFixedLengthString(drv.CurrentCardIDNation, 3, splitChar);
                        name += drv.CurrentCardIDRaw.Substring(0, 14).Replace(' ', splitChar);
                        name += String.Format("{0:yyMMddHHmm}", ReferenceData.CollectionDateTime);
                        name += ".C1B";
                        break;
                    case CountrySpec.SPA:
                        name = "C_" + drv.CurrentCardIDRaw.Replace(' ', splitChar);
                        name += "_";
                        name += GetFixedLengthString(drv.CurrentCardIDNation, 3, splitChar);
                        name += "_";
                        name += String.Format("{0:yyyyMMdd}_{1:HHmm}", ReferenceData.CollectionDateTime, ReferenceData.CollectionDateTime);
                        name += ".TGD";
                        break;
                }
            }
            else if (ReferenceData.Type == ReferenceTypes.VehicleUnit)
            {
                Vehicle vu = Vehicles[0];
                switch (spec)
                {
                    case CountrySpec.TachoPlus:
                        name = String.Format("M_{0:yyyyMMdd}_{1:HHmm}_", DateLast, DateLast);
                        // Reads 13 ASCII bytes from offset 2, so RegistrationNumber needs at least
                        // 15 bytes. The Replace below turns every space so far into '_' before the
                        // date suffixes are added.
                        name += Encoding.ASCII.GetString(vu.RegistrationNumber, 2, 13).Trim() + "_";
                        name += vu.IdentificationNumber.Trim();
                        name = name.Replace(' ', splitChar);
                        name += string.Format("_C{0:yyyyMMdd}", ReferenceData.CollectionDateTime);
                        name += string.Format("_F{0:yyyyMMdd}", DateFirst);
                        name += string.Format("_R{0}", ReferenceData.IxReference);
                        name += ".DDD";
                        break;
                    case CountrySpec.DAS:
                        name = String.Format("M_{0}_{1:yyyy-MM-dd}_{2:yyyy-MM-dd}", Vehicles[0].Labelling, DateFirst, DateLast);
                        name += ".DSE";
                        break;

                    case CountrySpec.EU:
                        name = String.Format("M_{0:yyyyMMdd}_{1:HHmm}_", ReferenceData.CollectionDateTime, ReferenceData.CollectionDateTime);
                        // Spaces in the registration become '-', and IdentificationNumber is
                        // appended untrimmed.
                        name += Encoding.ASCII.GetString(vu.RegistrationNumber, 2, 13).Replace(' ', splitChar) + "_";
                        name += vu.IdentificationNumber;
                        name += ".DDD";
                        break;
                    case CountrySpec.FRA:
                        name = GetFixedLengthString(vu.RegistrationNation.ToString(), 3, splitChar);
                        // Thirteen ASCII bytes always decode to thirteen characters, so this call
                        // only cuts and never pads. Spaces then become '_' and the whole name is
                        // upper-cased.
                        name += GetFixedLengthString(Encoding.ASCII.GetString(vu.RegistrationNumber, 2, 13), 13, splitChar);
                        name += String.Format("{0:yyMMddHHmm}", ReferenceData.CollectionDateTime);
                        name = name.Replace(" ", "_").ToUpper();
                        name += ".V1B";
                        break;
                    case CountrySpec.SPA:
                        name = "V_";
                        // When the first one or two characters compare below a single space, those
                        // two are replaced by "xx". Otherwise the whole value is used with spaces
                        // turned into '-'. RegistrationNoNation needs at least two characters.
                        if (vu.RegistrationNoNation.Substring(0, 1).CompareTo(" ") < 0 || vu.RegistrationNoNation.Substring(0, 2).CompareTo(" ") < 0)
                            name += "xx" + vu.RegistrationNoNation.Substring(2).Replace(' ', splitChar) + "_";
                        else
                            name += vu.RegistrationNoNation.Replace(' ', splitChar) + "_";
                        name += GetFixedLengthString(vu.RegistrationNation.ToString(), 3, splitChar);
                        name += String.Format("{0:yyyyMMdd}_{1:HHmm}", ReferenceData.CollectionDateTime, ReferenceData.CollectionDateTime);
                        name += ".TGD";
                        break;
                }
            }

            else if (ReferenceData.Type == ReferenceTypes.CompanyCard)
            {
                string source = ReferenceData.SourceStr;
                // An empty SourceStr falls back to "CompanyCard". This branch ignores spec, giving
                // CC_<source>_<yyyyMMdd>_<HHmm>.DDD.
                if (source == "")
                    source = "CompanyCard";
                name = "CC_" + source + "_";
                name += string.Format("{0:yyyyMMdd}_{1:HHmm}", ReferenceData.CollectionDateTime, ReferenceData.CollectionDateTime);
                name += ".DDD";
            }

            // Invalid file name characters and '?' become the separator so the name can be used as a
            // file name; the initial space only remains for specs not listed in the first switch.
            foreach (char c in Path.GetInvalidFileNameChars())
            {
                name = name.Replace(c, splitChar);
            }
            name = name.Replace('?', splitChar);

            return name;
        }

        /// <summary>
        /// Returns the first lengt characters when str is long enough. The callers here pass 3, and
        /// shorter values are padded with fillChar, so "D" with '_' gives "D__". str must not be
        /// null.
        /// </summary>
        private string GetFixedLengthString(string str, int lengt, char fillChar)
        {
            if (str.Length >= lengt)
                return str.Substring(0, lengt);
            for (int i = str.Length; i < 3; i++)
                str += fillChar;
            return str;
        }

        public long DefaultGroup
        {
            get { return defaultGroup; }
            set { defaultGroup = value; }
        }
        #endregion

        public override int GetHashCode()
        {
            // Scans with the same source and the same dates to the second hash alike.
            // ReferenceData must be set.
            string hashString = string.Format("{0}{1:yyyy-MM-dd_HH_mm_ss}{2:yyyy-MM-dd_HH_mm_ss}", ReferenceData.SourceStr, DateFirst, DateLast);
            return hashString.GetHashCode();
        }

    }
}
