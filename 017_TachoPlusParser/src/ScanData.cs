/*
 * Holds everything read from one tachograph download: reference data, vehicles, drivers,
 * actuators, event sources, events, speeds and the root of the parsed node tree. Parsers fill the
 * collections through the Add… helpers and set the event list through SetEvents, which also
 * derives the first and last usable dates. The stored dates, types and identities then feed the
 * naming methods. GetEntityName builds a short entity label, and the two GetExportName overloads
 * build export file names per CountrySpec. GetWarnMessage turns the validation state, missing-node
 * list and truncated-read buffer into a user-facing warning, and the static helpers check file
 * extensions and clean names for the file system.
 */
using DradeVik.Commons;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Logger;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TachoPlus.Parser.Nodes;
using TachoPlus.Parser.Nodes.TREP;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Resources;
using DradeVik.Tplus.Exceptions;
using Vehicle = DradeVik.Tplus.Entities.Org.Vehicle;
using Driver = DradeVik.Tplus.Entities.Org.Driver;

namespace TachoPlus.Parser
{
    /// <summary>
    /// The constructor must run before any other member is used, because ValidationState, Techdata
    /// and Generation read and write straight through ReferenceData, which only the constructor
    /// creates.
    /// </summary>
    public class ScanData
    {
        /// <summary>
        /// Compared against MissNodeResult.MissRequired in GetWarnMessage; values at or above it
        /// choose the "required blocks missing" heading, lower values the "recommended blocks"
        /// heading.
        /// </summary>
        public MissNodeResult MissNodeState { get; set; }

        /// <summary>
        /// Free text searched by substring in GetWarnMessage (for "TREP", "FID" and the calibration
        /// tags) and turned into readable labels by TranslateMissedNodes.
        /// </summary>
        public string MissNodeList { get; set; }
        public bool IsVehicleFileMissingActivities { get; set; }
        /// <summary>
        /// When non-null, GetWarnMessage treats the read as truncated and reports
        /// ReferenceData.Data.Length bytes read out of UncutBuffer.Length.
        /// </summary>
        public byte[] UncutBuffer { get; set; }
        public long DefaultGroup { get; set; } = 1;
        /// <summary>
        /// RootNode can be a <see cref="RootNode"/> or <see cref="CardBase"/>
        /// </summary>
        public object RootNode { get; set; }
        public ActuatorsCollection Actuators { get; set; }
        public DriversCollection Drivers { get; set; }
        /// <summary>
        /// Filled by AddActuatorToLists through AddIfNotExists with the actuator's IdentityNumber,
        /// so a second actuator with the same number is not added again.
        /// </summary>
        public ActuatorsDictionary ActuatorsDictionary { get; set; }
        public VehiclesCollection Vehicles { get; set; }

        //Für das Erstellen des Files Namen und evtl. für die Konkatenierung
        public Vehicle CurrentVehicle { get; set; }
        public VuCompanyLocksRecord LastCompanyLock { get; set; }

        /// <summary>
        /// SortedList keeps its keys in ascending order, which GetVehicleUsedInTime relies on when
        /// it scans for the period containing a time.
        /// </summary>
        public SortedList<DateTime, Vehicle> VehicleUsagePeriods { get; set; }//Key: UtcFrom, Value: Vehicle

        /// <summary>
        /// Only the constructor and SetEvents assign this, so replacing the list always passes
        /// through the date logic in SetEvents.
        /// </summary>
        public EventsCollection Events { get; private set; }
        public EventsCollection CorrectionEvents { get; set; }
        public EventSourcesCollection EventSources { get; set; }
        /// <summary>
        /// Filled through AddIfNotExists with the event source's Matric; ReplaceVehicleInData also
        /// writes its EntitiesDictionary directly under the identification bytes.
        /// </summary>
        public EventSourcesDictionary EventSourcesDictionary { get; set; }
        public ReferenceData ReferenceData { get; set; }
        public ControlCard ControlCard { get; set; }
        public CompanyCard CompanyCard { get; set; }
        public List<ControlCardActivity> ControlCardActivityList { get; set; }

        /// <summary>
        /// Lazy cache for ValidExtensions; built on the first read and reused afterwards.
        /// </summary>
        static string[] _validExtensions;

        /// <summary>
        /// Set together with DateFirstEventsOnly by SetEvents and SetFirstAndLastDates; used as the
        /// start date in export names.
        /// </summary>
        public DateTime DateFirst { get; set; }
        /// <summary>
        /// Only the DAS naming in the instance GetExportName reads this in place of DateFirst.
        /// </summary>
        public DateTime DateFirstEventsOnly { get; set; }
        /// <summary>
        /// Latest usable event time; used by the TachoPlus naming for the leading date and time
        /// part.
        /// </summary>
        public DateTime DateLast { get; set; }

        /// <summary>
        /// calcDates sets DateFirst, DateFirstEventsOnly and DateLast; calcDateLast alone sets only
        /// DateLast; with both false only the list is replaced. A date is left unchanged when no
        /// qualifying event exists for it.
        /// </summary>
        public void SetEvents(EventsCollection eventsList, bool calcDates = true, bool calcDateLast = false)
        {
            Events = eventsList;
            if (calcDates || calcDateLast)
            {
                DateTime? firstDate;
                DateTime? lastDate;
                CalcFirstAndLastDatesFromEventList(eventsList, out firstDate, out lastDate);
                // The first date is applied only under calcDates, so a call with just calcDateLast
                // keeps the earlier start dates.
                if (calcDates && firstDate.HasValue)
                {
                    DateFirstEventsOnly = DateFirst = firstDate.Value;
                }
                if (calcDates || calcDateLast)
                {
                    if (lastDate.HasValue)
                    {
                        DateLast = lastDate.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Both results stay null for a null or empty collection. Sort is called on the passed
        /// collection itself before the searches, so the first match is the earliest qualifying
        /// event in the collection's sort order.
        /// </summary>
        public static void CalcFirstAndLastDatesFromEventList(EventsCollection events, out DateTime? firstDate, out DateTime? lastDate)
        {
            firstDate = lastDate = null;
            if (events?.Count > 0)
            {
                events.Sort();
                // The start uses the broader test, while the end uses
                // IsEventPossibleEndOfDateOfUse, which under CompilationFlags.IsDataStandard
                // accepts activities only.
                Event firstEvent = events.FirstOrDefault(x => IsEventPossibleStartOrEndOfDateOfUse(x));
                Event lastEvent = events.LastOrDefault(x => IsEventPossibleEndOfDateOfUse(x));
                if (firstEvent != null)
                {
                    firstDate = firstEvent.DateTime;
                }
                if (lastEvent != null)
                {
                    lastDate = lastEvent.DateTime;
                }

                // Just to be sure the file-name is set - at least hopefully...
                for (int i = events.Count - 1; i >= 0; i--)
                {
                    if (IsEventPossibleEndOfDateOfUse(events[i]))
                    {
                        lastDate = events[i].DateTime;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// True for any activity, and for three fault subtype combinations. One combination counts
        /// only when its time is exactly 23:59 (hour 23, minute 59).
        /// </summary>
        private static bool IsEventPossibleStartOrEndOfDateOfUse(Event eve)
        {
            // The subtype is compared for equality with the OR-combined flags, so an event
            // carrying extra flag bits beyond the pair does not match.
            return eve.IsActivity
                || (eve.EventSubType == (EventSubtypes.FaultSourceOfData | EventSubtypes.ThirteenPointFiveMinutesPadding) && eve.DateTime.Hour == 23 && eve.DateTime.Minute == 59)
                || eve.EventSubType == (EventSubtypes.FaultSensor | EventSubtypes.TenPaddingErrors)
                || eve.EventSubType == (EventSubtypes.FaultSensor | EventSubtypes.ThirteenPointFiveMinutesPadding);
        }

        private static bool IsEventPossibleEndOfDateOfUse(Event eve)
        {
            // With CompilationFlags.IsDataStandard set, fault events never end the date range;
            // otherwise the start test is reused.
            return CompilationFlags.IsDataStandard ? eve.IsActivity : IsEventPossibleStartOrEndOfDateOfUse(eve);
        }

        /// <summary>
        /// Same assignment as SetEvents but with dates the caller already has; a null argument
        /// leaves that date untouched.
        /// </summary>
        public void SetFirstAndLastDates(DateTime? firstDate, DateTime? lastDate)
        {
            if (firstDate.HasValue)
            {
                DateFirstEventsOnly = DateFirst = firstDate.Value;
            }
            if (lastDate.HasValue)
            {
                DateLast = lastDate.Value;
            }
        }

        /// <summary>
        /// Starts as an "Undefined" placeholder from the constructor; GetExportName splits its Name
        /// into first and last name when no Driver is in Drivers.
        /// </summary>
        public Actuator CurrentActuator { get; set; }
        public EventSource CurrentEventSource { get; set; }
        public CompanyCardHolderIdentification CompanyCardHolderIdentification { get; set; }

        /// <summary>
        /// Replaced with the vehicle registration text whenever SetCurrentEventSource receives a
        /// non-null identification.
        /// </summary>
        public string BufferName { get; set; }

        /// <summary>
        /// Pass-through to ReferenceData, so it fails if ReferenceData has been set to null.
        /// </summary>
        public ValidationStates ValidationState
        {
            get { return ReferenceData.ValidationState; }
            set { ReferenceData.ValidationState = value; }
        }

        public byte[] Techdata
        {
            get { return ReferenceData.Techdata; }
            set { ReferenceData.Techdata = value; }
        }

        /// <summary>
        /// Filled by AddSpeeds with one entry per second.
        /// </summary>
        public List<SpeedInfo> Speeds { get; set; }
        public List<ExternalInputInfo> ExternalInputs { get; set; }

        /// <summary>
        /// Created once in the constructor with this instance passed in, so the log can refer back
        /// to the scan.
        /// </summary>
        public Log Log { get; private set; }
        /// <summary>
        /// Stored on ReferenceData; the constructor sets Gen1 as the starting value.
        /// </summary>
        public DataStructureVersion Generation
        {
            get
            {
                return ReferenceData.Generation;
            }
            set
            {
                ReferenceData.Generation = value;
            }
        }

        /// <summary>
        /// Creates every collection empty so callers can add without null checks. The buffer is
        /// kept as ReferenceData.Data, and placeholder actuator and event source identities named
        /// "Undefined" are set until parsing supplies real ones.
        /// </summary>
        public ScanData(byte[] buffer)
        {
            Log = new Log(this);
            Speeds = new List<SpeedInfo>();
            ExternalInputs = new List<ExternalInputInfo>();
            EventSources = new EventSourcesCollection();
            Events = new EventsCollection(0);
            Vehicles = new VehiclesCollection();

            VehicleUsagePeriods = new SortedList<DateTime, Vehicle>();

            Drivers = new DriversCollection();
            Actuators = new ActuatorsCollection();
            ControlCardActivityList = new List<ControlCardActivity>();

            EventSourcesDictionary = new EventSourcesDictionary();
            ActuatorsDictionary = new ActuatorsDictionary();
            ReferenceData = new ReferenceData();

            // GetWarnMessage later compares the length of this array with UncutBuffer to report
            // how many bytes were read.
            ReferenceData.Data = buffer;

            // The collection time is taken from the local clock at construction, not from the
            // data; all collection-date parts of the export names use it.
            ReferenceData.CollectionDateTime = DateTime.Now;
            // FirstDateTime starts at DateTime.MaxValue and LastDateTime at DateTime.MinValue, so
            // GetDateRange prints these extremes until real values are stored.
            ReferenceData.FirstDateTime = DateTime.MaxValue;
            ReferenceData.LastDateTime = DateTime.MinValue;
            ReferenceData.Techdata = null;
            // Reading starts from SignatureOk; GetWarnMessage only warns when the state is later
            // lowered below it or set to DataErasedViaCommand.
            ReferenceData.ValidationState = ValidationStates.SignatureOk;
            // The index -1 marks both placeholders as not yet stored entities.
            CurrentActuator = Actuator.CreateDeep(-1);
            CurrentActuator.CurrentIdentification.Identification = new byte[] { 0x3f };
            CurrentActuator.CurrentIdentification.Name = "Undefined";
            CurrentActuator.Type = ActuatorTypes.Undefined;
            CurrentEventSource = EventSource.CreateDeep(-1, EventSourceTypes.Vehicle, "");
            CurrentEventSource.CurrentIdentification.Identification = new byte[] { 0x3f };
            CurrentEventSource.Name = "Undefined";
            CurrentEventSource.Type = EventSourceTypes.Vehicle;
            // Must follow the creation of ReferenceData, since the Generation setter writes into
            // it.
            Generation = DataStructureVersion.Gen1;
        }

        /// <summary>
        /// Adds the vehicle's event source to both the list and the dictionary, skipping duplicates
        /// in each.
        /// </summary>
        public void AddVehicleToEventSourcesLists(Vehicle vehicle, bool updateVinIfAlreadyExists = false)
        {
            EventSources.AddNoDuplicates(vehicle.EventSource);
            bool inserted = EventSourcesDictionary.AddIfNotExists(vehicle.EventSource, vehicle.EventSource.Matric);
            // Only when the source was already present, the flag is set and the new VIN is
            // non-empty, the VIN is copied onto the stored entry, not the one passed in; an empty
            // VIN never overwrites a stored one.
            if (!inserted && updateVinIfAlreadyExists && !string.IsNullOrEmpty(vehicle.EventSource.CurrentIdentification.VehicleIdentificationNumber))
            {
                EventSourcesDictionary[vehicle.EventSource.Matric].CurrentIdentification.VehicleIdentificationNumber = vehicle.EventSource.CurrentIdentification.VehicleIdentificationNumber;
            }
        }

        /// <summary>
        /// Keyed by the UTC start time; a second call with the same start replaces the earlier
        /// vehicle, so the last call wins.
        /// </summary>
        public void AddVehicleToUsagePeriods(Vehicle vehicle, DateTime fromUtc)
        {
            Vehicle vehi;
            if (VehicleUsagePeriods.TryGetValue(fromUtc, out vehi))
            {
                VehicleUsagePeriods[fromUtc] = vehicle;
            }
            else
            {
                VehicleUsagePeriods.Add(fromUtc, vehicle);
            }
        }

        /// <summary>
        /// Returns the vehicle of the latest period starting at or before dateTime. Example with
        /// starts 08:00→A and 12:00→B: 10:00 stops the scan at i=1, which steps back to A; 13:00
        /// ends at i=2 and gives B. A time before every start, such as 07:00, leaves i at 0 and
        /// still returns A. An empty list gives null.
        /// </summary>
        public Vehicle GetVehicleUsedInTime(DateTime dateTime)
        {
            if (VehicleUsagePeriods.Count == 0)
            {
                return null;
            }

            int i;
            // Linear scan over the ascending keys; it stops at the first start later than
            // dateTime.
            for (i = 0; i < VehicleUsagePeriods.Keys.Count; i++)
            {
                if (VehicleUsagePeriods.Keys[i] > dateTime)
                {
                    break;
                }
            }
            // Stepping back selects the period just before the first later start; at i=0 there is
            // no earlier period, so the first one is used.
            if (i > 0)
            {
                i--;
            }
            return (VehicleUsagePeriods.Values[i]);
        }

        /// <summary>
        /// Only the driver's Actuator is registered; the Driver object itself is not added to
        /// Drivers here.
        /// </summary>
        public void AddDriverToActuatorLists(Driver driver)
        {
            AddActuatorToLists(driver.Actuator);
        }

        /// <summary>
        /// Each list guards against duplicates on its own, so an actuator already in one list can
        /// still be added to the other.
        /// </summary>
        public void AddActuatorToLists(Actuator actuator)
        {
            Actuators.AddNoDuplicates(actuator);
            ActuatorsDictionary.AddIfNotExists(actuator, actuator.IdentityNumber);
        }

        /// <summary>
        /// Keeps the single parsed vehicle object and copies the stored identity onto it, so every
        /// reference already held to it sees the new values.
        /// </summary>
        public void ReplaceVehicleInData(Vehicle vehicle)
        {
            if (vehicle == null)
            {
                throw new ParseError("Vehicle cant be null");
            }

            // Refuses both an empty collection and one with several vehicles, because only one
            // vehicle can be replaced without ambiguity.
            if (Vehicles.Count != 1)
            {
                throw new ParseError("There needs to be 1 vehicle and not more to be allow replacement");
            }
            var originalVehicle = Vehicles.First();

            originalVehicle.IxVehicle = vehicle.IxVehicle;
            originalVehicle.FleetNumber = vehicle.FleetNumber;
            originalVehicle.EventSource.IxEventSource = vehicle.EventSource.IxEventSource;
            originalVehicle.EventSource.Name = vehicle.EventSource.Name;
            // The old key is removed before the identification is overwritten; after the copy the
            // old bytes are no longer known, and a stale entry would stay behind.
            if (EventSourcesDictionary.EntitiesDictionary.ContainsKey(originalVehicle.EventSource.CurrentIdentification.Identification))
            {
                EventSourcesDictionary.EntitiesDictionary.Remove(originalVehicle.EventSource.CurrentIdentification.Identification);
            }
            originalVehicle.EventSource.CurrentIdentification.CopyValuesFromOther(vehicle.EventSource.CurrentIdentification, vehicle.EventSource.CurrentIdentification.Id);
            // Re-inserted under the new identification bytes; the indexer adds the entry or
            // overwrites an existing one.
            EventSourcesDictionary.EntitiesDictionary[originalVehicle.EventSource.CurrentIdentification.Identification] = originalVehicle.EventSource;
            // The label is rebuilt from the replacement vehicle's identification, not from the
            // original's.
            originalVehicle.Labelling = VehicleRegistrationIdentification.GetLabelFromRegistrationIdentification(vehicle.EventSource.CurrentIdentification.Identification, true);
            // Stores the replacement's registration number as the reference source.
            ReferenceData.Source = vehicle.RegistrationNumber;
        }

        /// <summary>
        /// A null argument leaves the current event source and BufferName unchanged.
        /// </summary>
        public void SetCurrentEventSource(VehicleRegistrationIdentification vehicleRegistrationIdentification)
        {
            if (vehicleRegistrationIdentification != null)
            {
                var newEventSource = EventSource.CreateDeep(-1, EventSourceTypes.Vehicle, "");
                newEventSource.Name = vehicleRegistrationIdentification.ToString();
                newEventSource.CurrentIdentification.Identification = vehicleRegistrationIdentification.Native;
                CurrentEventSource = newEventSource;
                // The buffer name follows the registration text, so later names built from
                // BufferName use the new vehicle.
                BufferName = newEventSource.Name;
            }
        }

        /// <summary>
        /// Builds a short label per reference type: driver types give "First_Sur_CardId", vehicle
        /// units give "Registration_VIN", company and control cards use SourceStr or a fixed word.
        /// Any other type returns "Noname". Invalid file-name characters are then replaced with
        /// '_'.
        /// </summary>
        public string GetEntityName()
        {
            char replacementChar = '_';
            string name = "Noname";
            if (ReferenceData.Type == ReferenceTypes.VuDriverCard || ReferenceData.Type == ReferenceTypes.DriverCard)
            {
                // Drivers[0] is read without a count check, so driver-card data is expected to
                // contain at least one driver.
                Driver drv = Drivers[0];
                name = drv.FirstName.Trim() + replacementChar.ToString();
                // A leading "? " on the surname is cut off. Example: first name "X", surname "? Y"
                // and card "123" give "X_Y_123".
                if (drv.SurName.StartsWith("? "))
                {
                    name += drv.SurName.Substring(2).Trim() + replacementChar.ToString();
                }
                else
                {
                    name += drv.SurName.Trim() + "_";
                }
                name += drv.CurrentCardIDRaw.Trim();
            }
            else if (ReferenceData.Type == ReferenceTypes.VehicleUnit)
            {
                // Skips the first two bytes of RegistrationNumber and decodes the next 13 as
                // ASCII, so the array must hold at least 15 bytes. CurrentVehicle is used without
                // a fallback here.
                name = string.Format("{0}{1}{2}", System.Text.Encoding.ASCII.GetString(CurrentVehicle.RegistrationNumber, 2, 13).Trim(), replacementChar, CurrentVehicle.IdentificationNumber);
            }
            else if (ReferenceData.Type == ReferenceTypes.CompanyCard)
            {
                // An empty or null SourceStr falls back to the fixed word "CompanyCard", so the
                // result is never empty.
                name = ReferenceData.SourceStr;
                if (string.IsNullOrEmpty(name))
                {
                    name = "CompanyCard";
                }
            }
            else if (ReferenceData.Type == ReferenceTypes.ControlCard)
            {
                name = ReferenceData.SourceStr;
                if (string.IsNullOrEmpty(name))
                {
                    name = "ControlCard";
                }
            }
            // Also replaces '?', so a surname prefix that was not cut off cannot leave '?' in the
            // name.
            return RemoveInvalidChars(name, replacementChar);
        }

        /// <summary>
        /// Records the node id as its enum's integer value, with an optional day and the reason, in
        /// ReferenceData.IgnoredDataList.
        /// </summary>
        public void AddIgnoredDataNode(DradeVik.Tplus.TachographBaseTypes.Enums.TREPID trepId, DateTime? day, IgnoredDataReason reason)
        {
            ReferenceIgnoredData iData = new ReferenceIgnoredData();
            iData.NodeId = (int)trepId;
            iData.Day = day;
            iData.ErrorType = reason;
            ReferenceData.IgnoredDataList.Add(iData);
        }

        /// <summary>
        /// Gives "yyyy-MM-dd_yyyy-MM-dd" from the reference's first and last times; before they are
        /// set, this shows the MaxValue and MinValue dates set in the constructor.
        /// </summary>
        public string GetDateRange()
        {
            return string.Format("{0:yyyy-MM-dd}_{1:yyyy-MM-dd}", ReferenceData.FirstDateTime, ReferenceData.LastDateTime);
        }

        /// <summary>
        /// Wildcard patterns ("*.ext"); ValidExtensions strips the '*' so the entries can be
        /// compared with Path.GetExtension results.
        /// </summary>
        public static string[] FileExtensionsDTCO = new string[] { "*.DDD", "*.C1B", "*.V1B", "*.ESM", "*.TGD", "*.A1B", "*.XDT" };
        public static string[] FileExtensionsTPlus = new string[] { "*.FTF", "*.CCF" };
        public static string[] FileExtensionsDataStandards = new string[] { "*.DSE" };

        /// <summary>
        /// Starts from "Source_First_Last" (or "Noname_…"), then overwrites it with a spec-specific
        /// name per reference type. Combinations without a case keep the starting name, as does any
        /// reference type not listed. The result always passes through RemoveInvalidChars.
        /// </summary>
        public string GetExportName(CountrySpec spec)
        {
            //eindeutiger Name führt ja sehr weit - es würde evtl. sogar reichen: CurrentEventSource.Name.
            string name = "";
            // Only a null SourceStr gives "Noname"; an empty string gives a name starting with
            // "_".
            if (ReferenceData.SourceStr == null)
            {
                name = string.Format("Noname_{0:yyyy-MM-dd}_{1:yyyy-MM-dd}", DateFirst, DateLast);
            }
            else
            {
                name = string.Format("{0}_{1:yyyy-MM-dd}_{2:yyyy-MM-dd}", ReferenceData.SourceStr, DateFirst, DateLast);
            }

            // Provides the separator for the specs not listed in the switch below; the switch then
            // sets '-' or '_' for the listed ones.
            char replacementChar = GetReplacementChar(spec);

            switch (spec)
            {
                case CountrySpec.EU:
                case CountrySpec.SPA:
                    replacementChar = '-';
                    break;
                case CountrySpec.FRA:
                case CountrySpec.TachoPlus:
                    replacementChar = '_';
                    break;
                case CountrySpec.DAS:
                    // DAS alone uses DateFirstEventsOnly as the start date in this starting name.
                    name = string.Format("{0}_{1:yyyy-MM-dd}_{2:yyyy-MM-dd}", ReferenceData.SourceStr, DateFirstEventsOnly, DateLast);
                    replacementChar = '_';
                    break;
            }

            // Both driver-card reference types share this naming. Driver details come from the
            // first Driver, or from CurrentActuator when Drivers is empty.
            if (ReferenceData.Type == ReferenceTypes.VuDriverCard || ReferenceData.Type == ReferenceTypes.DriverCard)
            {
                Driver drv = Drivers.FirstOrDefault();
                string driverFirstName;
                string driverSurName;
                string driverCardName;
                string driverCurrentCardIDRaw;
                string driverCurrentCardIDNation;
                // Driver names and card number are taken as stored; only the first name is trimmed
                // here, the other specs trim or replace as they go.
                if (drv != null)
                {
                    driverFirstName = drv.FirstName.Trim();
                    driverSurName = drv.SurName;
                    driverCardName = drv.CardName;
                    driverCurrentCardIDRaw = drv.CurrentCardIDRaw;
                    driverCurrentCardIDNation = drv.CurrentCardIDNation;
                }
                else
                {
                    // Splits the actuator name at its last space: the text after it becomes the
                    // first name and the text before it the surname. Example: "P Q R" gives first
                    // name "R" and surname "P Q". With no space, the whole name is the surname and
                    // the first name is empty.
                    int pos = CurrentActuator.Name.LastIndexOf(" ");
                    if (pos >= 0)
                    {
                        driverFirstName = CurrentActuator.Name.Substring(pos + 1);
                        driverSurName = CurrentActuator.Name.Substring(0, pos);
                    }
                    else
                    {
                        driverSurName = CurrentActuator.Name;
                        driverFirstName = "";
                    }
                    driverCardName = CurrentActuator.Name;
                    driverCurrentCardIDRaw = CurrentActuator.IdentityNumberStr;
                    // An unknown nation gives an empty string, which FRA and SPA later pad with
                    // the replacement character.
                    if (CurrentActuator.CurrentIdentification.Nation != NationNumeric.UNK)
                    {
                        driverCurrentCardIDNation = CurrentActuator.CurrentIdentification.Nation.ToString();
                    }
                    else
                    {
                        driverCurrentCardIDNation = "";
                    }
                }
                switch (spec)
                {
                    case CountrySpec.TachoPlus:

                        name = "C_";
                        // Date and time come from DateLast, and the card number follows the names.
                        // Example shape:
                        // C_yyyyMMdd_HHmm_First_Sur_Card_CyyyyMMdd_FyyyyMMdd_R5.DDD.
                        name += string.Format("{0:yyyyMMdd}_{1:HHmm}_", DateLast, DateLast);
                        name += driverFirstName + "_";
                        if (driverSurName.StartsWith("? "))
                        {
                            name += driverSurName.Substring(2).Trim() + "_";
                        }
                        else
                        {
                            name += driverSurName.Trim() + "_";
                        }
                        name += driverCurrentCardIDRaw.Trim();
                        name += string.Format("_C{0:yyyyMMdd}", ReferenceData.CollectionDateTime);
                        name += string.Format("_F{0:yyyyMMdd}", DateFirst);
                        // The reference part is added only for a positive IxReference, so unsaved
                        // data gets no "_R" suffix.
                        if (ReferenceData.IxReference > 0)
                        {
                            name += string.Format("_R{0}", ReferenceData.IxReference);
                        }
                        name += ".DDD";
                        break;
                    case CountrySpec.DAS:
                        // Prefixes the card name, with spaces turned into '_', to the DAS starting
                        // name built above and changes the extension to .DSE.
                        name = string.Format("C_{0}_{1}", driverCardName.Replace(" ", "_"), name);
                        name += ".DSE";
                        break;
                    case CountrySpec.EU:
                        name = string.Format("C_{0:yyyyMMdd}_{1:HHmm}_", ReferenceData.CollectionDateTime, ReferenceData.CollectionDateTime);
                        // These lines assume a card number of at least 14 characters. Substring
                        // throws otherwise. An empty first name, as produced by the fallback
                        // above, adds only the separator.
                        name += (driverFirstName.Length > 0 ? driverFirstName.Substring(0, 1) : "") + "_";
                        if (driverSurName.StartsWith("? "))
                        {
                            name += driverSurName.Substring(2) + "_";
                        }
                        else
                        {
                            name += driverSurName + "_";
                        }
                        name += driverCurrentCardIDRaw.Substring(0, 14).Replace(' ', replacementChar);
                        name += ".DDD";
                        break;
                    case CountrySpec.FRA:
                        // FRA driver shape: three nation characters, the first 14 card characters
                        // with spaces replaced, then yyMMddHHmm of the collection time, extension
                        // .C1B.
                        name = GetFixedLengthString(driverCurrentCardIDNation, 3, replacementChar);
                        name += driverCurrentCardIDRaw.Substring(0, 14).Replace(' ', replacementChar);
                        name += string.Format("{0:yyMMddHHmm}", ReferenceData.CollectionDateTime);
                        name += ".C1B";
                        break;
                    case CountrySpec.SPA:
                        // SPA uses the full card number rather than the first 14 characters,
                        // followed by the nation and the collection date and time.
                        name = "C_" + driverCurrentCardIDRaw.Replace(' ', replacementChar);
                        name += "_";
                        name += GetFixedLengthString(driverCurrentCardIDNation, 3, replacementChar);
                        name += "_";
                        name += string.Format("{0:yyyyMMdd}_{1:HHmm}", ReferenceData.CollectionDateTime, ReferenceData.CollectionDateTime);
                        name += ".TGD";
                        break;
                }
            }
            else if (ReferenceData.Type == ReferenceTypes.VehicleUnit)
            {
                // Falls back to the last parsed vehicle when CurrentVehicle is not set; a vehicle
                // must exist for any of the cases below.
                Vehicle vehicle = CurrentVehicle ?? Vehicles.LastOrDefault();
                switch (spec)
                {
                    case CountrySpec.TachoPlus:
                        // As with driver cards, date and time come from DateLast; the registration
                        // is the 13 bytes after the first two, trimmed.
                        name = string.Format("M_{0:yyyyMMdd}_{1:HHmm}_", DateLast, DateLast);
                        name += Encoding.ASCII.GetString(vehicle.RegistrationNumber, 2, 13).Trim() + "_";
                        name += vehicle.IdentificationNumber.Trim();
                        // Spaces are replaced before the C, F and R parts are added, so only the
                        // registration and VIN parts are affected.
                        name = name.Replace(' ', replacementChar);
                        name += string.Format("_C{0:yyyyMMdd}", ReferenceData.CollectionDateTime);
                        name += string.Format("_F{0:yyyyMMdd}", DateFirst);
                        // Unlike the driver naming, the reference part is always added here,
                        // including "_R0".
                        name += string.Format("_R{0}", ReferenceData.IxReference);
                        name += ".DDD";
                        break;
                    case CountrySpec.DAS:
                        // Parentheses get inner underscores and spaces become '_'. Example: label
                        // "AB 12 (D)" becomes "AB 12 (_D)", then "AB 12 (_D_)", then
                        // "AB_12_(_D_)".
                        name = string.Format("M_{0}_{1:yyyy-MM-dd}_{2:yyyy-MM-dd}", vehicle.Labelling.Replace("(", "(_").Replace(")", "_)").Replace(' ', '_'), DateFirst, DateLast);
                        name += ".DSE";
                        break;
                    case CountrySpec.EU:
                        name = string.Format("M_{0:yyyyMMdd}_{1:HHmm}_", ReferenceData.CollectionDateTime, ReferenceData.CollectionDateTime);
                        name += Encoding.ASCII.GetString(vehicle.RegistrationNumber, 2, 13).Replace(' ', replacementChar) + "_";
                        name += vehicle.IdentificationNumber;
                        name += ".DDD";
                        break;
                    case CountrySpec.FRA:
                        // FRA vehicle shape: nation cut or padded, then the 13 registration
                        // characters, then yyMMddHHmm; spaces become '_' and the whole name is
                        // upper-cased before ".V1B" is added.
                        name = GetFixedLengthString(vehicle.RegistrationNation.ToString(), 3, replacementChar);
                        // GetString with count 13 always yields 13 characters, so this call keeps
                        // them unchanged.
                        name += GetFixedLengthString(Encoding.ASCII.GetString(vehicle.RegistrationNumber, 2, 13), 13, replacementChar);
                        name += string.Format("{0:yyMMddHHmm}", ReferenceData.CollectionDateTime);
                        name = name.Replace(" ", "_").ToUpper();
                        name += ".V1B";
                        break;
                    case CountrySpec.SPA:
                        // SPA vehicle names use RegistrationNoNation with spaces replaced, the
                        // registration nation and the collection time as "yyyyMMdd_HHmm".
                        name = string.Format("V_{0}_{1}_{2:yyyyMMdd_HHmm}.TGD", vehicle.RegistrationNoNation.Replace(' ', replacementChar).Trim(), vehicle.RegistrationNation, ReferenceData.CollectionDateTime);
                        break;
                }
            }
            else if (ReferenceData.Type == ReferenceTypes.CompanyCard)
            {
                string companyName;
                // Prefers the company name from the card holder identification, then SourceStr,
                // then the fixed word; the spec does not change this name.
                if (!string.IsNullOrEmpty(CompanyCardHolderIdentification?.CompanyName))
                {
                    companyName = CompanyCardHolderIdentification.CompanyName;
                }
                else
                {
                    companyName = ReferenceData.SourceStr;
                }
                if (string.IsNullOrEmpty(companyName))
                {
                    companyName = "CompanyCard";
                }
                name = "CC_" + companyName + "_";
                name += string.Format("{0:yyyyMMdd}_{1:HHmm}", ReferenceData.CollectionDateTime, ReferenceData.CollectionDateTime);
                name += ".DDD";
            }
            else if (ReferenceData.Type == ReferenceTypes.ControlCard)
            {
                string companyName;
                // Same fallback order as company cards, using the control card's PoliceName; the
                // prefix here is "C_".
                if (!string.IsNullOrEmpty(ControlCard?.PoliceName))
                {
                    companyName = ControlCard?.PoliceName;
                }
                else
                {
                    companyName = ReferenceData.SourceStr;
                }
                if (string.IsNullOrEmpty(companyName))
                {
                    companyName = "ControlCard";
                }
                name = "C_" + companyName + "_";
                name += string.Format("{0:yyyyMMdd}_{1:HHmm}", ReferenceData.CollectionDateTime, ReferenceData.CollectionDateTime);
                name += ".DDD";
            }
            else if (ReferenceData.Type == ReferenceTypes.SourceId)
            {
                // The whole RegistrationNumber array is decoded as ASCII here, not the 13-byte
                // slice used by the vehicle-unit names.
                Vehicle vehicle = CurrentVehicle ?? Vehicles.LastOrDefault();
                string vehiIdentification = Encoding.ASCII.GetString(vehicle.RegistrationNumber).Replace(' ', replacementChar);
                name = string.Format("S_{0:yyyyMMdd_HHmm}_{1}_{2}.DDD", ReferenceData.CollectionDateTime, vehiIdentification, vehicle.IdentificationNumber);
            }

            // The replacement character depends on the spec, so the same invalid character may
            // become '-', '_' or a space.
            return RemoveInvalidChars(name, replacementChar);
        }

        /// <summary>
        /// Built once from the union of the three pattern arrays; Union drops duplicate patterns
        /// before the '*' is removed.
        /// </summary>
        public static string[] ValidExtensions
        {
            get
            {
                if (_validExtensions == null)
                {
                    string[] validList = FileExtensionsDTCO.Union(FileExtensionsTPlus).Union(FileExtensionsDataStandards).ToArray();
                    _validExtensions = new string[validList.Length];
                    for (int i = 0; i < validList.Length; i++)
                    {
                        // Substring(1) drops the leading '*'. Example: "*.DDD" becomes ".DDD".
                        _validExtensions[i] = validList[i].Substring(1);
                    }
                }
                return _validExtensions;
            }
        }

        public string GetWarnMessage(string filename, bool includeQuestion)
        {
            // Builds up to two parts: a signature section when validation failed, then either a
            // truncated-read notice (UncutBuffer set) or a missing-blocks notice.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            // Die Signaturprüfung ist auch ein indikator der vom Standard verlangten Validität der Daten
            if (ValidationState < ValidationStates.SignatureOk || ValidationState == ValidationStates.DataErasedViaCommand)
            {
                sb.AppendLine(TextResources.GetText(7813, "Signaturprüfung nicht bestanden."));
                // The invalid-node list is only available when RootNode holds a RootNode; for a
                // card root only the heading line is written.
                RootNode rn = RootNode as RootNode;
                if (rn != null)
                {
                    List<BsNode> nodesInError = DataParser.GetNodesWithInvalidSignature(rn).ToList();
                    sb.AppendLine(TextResources.GetText(0, "Fehler-Nodes die aufgetreten sind:") + " ");
                    // Each failing node is shown by its type name; TranslateMissedNodes maps names
                    // containing a known tag to a label and returns other names unchanged.
                    sb.AppendLine(string.Join("\n", nodesInError.Select(x => TranslateMissedNodes(x.GetType().Name))));
                    sb.AppendLine();
                    // Nodes implementing ITrepX2 carry a day, so their days are also listed as
                    // missing.
                    List<BsNode> nodesWithInvalidDay = nodesInError.Where(x => x is ITrepX2).ToList();
                    if (nodesWithInvalidDay.Count > 0)
                    {
                        sb.AppendLine(TextResources.GetText(0, "Folgende Tage haben die Signaturprüfung nicht bestanden und fehlen:"));
                        // Days are printed with the short date pattern "d" of the current culture.
                        sb.AppendLine(string.Join("\n", nodesWithInvalidDay.Select(x => (x as ITrepX2).CurrentDateTime.DateValue.ToString("d"))));
                        sb.AppendLine();
                    }
                }
            }
            // A non-null UncutBuffer takes precedence, and the missing-node text below is then not
            // written.
            if (UncutBuffer != null)
            {
                sb.Append(TextResources.GetText(5752, "Fehler beim Einlesen der Datei:") + Environment.NewLine + filename);
                // Reports the kept byte count against the full length, as "{0} of {1}" data bytes
                // read successfully.
                sb.Append(Environment.NewLine + TextResources.GetText(6822, "{0} von {1} Datenbytes konnten erfolgreich gelesen werden.", ReferenceData.Data.Length, UncutBuffer.Length));
                sb.Append(Environment.NewLine + TextResources.GetText(6823, "Sie können die korrekt eingelesenen Datenblöcke trotzdem speichern, diese Datenblöcke enthalten aber möglicherweise falsche Daten."));
                if (includeQuestion)
                {
                    sb.Append(Environment.NewLine + Environment.NewLine + TextResources.GetText(6824, "Unbeschädigte Datenblöcke speichern ?"));
                }
            }
            else
            {
                sb.Append(TextResources.GetText(0, "Betroffene Datei:") + Environment.NewLine + filename);
                // The heading depends on MissNodeState; the list is passed through
                // TranslateMissedNodes before it is shown.
                if (!string.IsNullOrEmpty(MissNodeList))
                {
                    sb.Append(Environment.NewLine + (MissNodeState >= MissNodeResult.MissRequired ? TextResources.GetText(5738, "Fehlende gesetzlich vorgeschriebene Datenblöcke:") : TextResources.GetText(6488, "Fehlen folgende empfohlene Datenblöcke:")) + Environment.NewLine + TranslateMissedNodes(MissNodeList) + Environment.NewLine + Environment.NewLine
                        + TextResources.GetText(0, "Für eine vollständige und eindeutige Datenhaltung müssen diese Blöcke ebenfalls heruntergeladen werden. Durch das Speichern dieser Daten, werden Änderungen in der Datenbank vorgenommen. Die Änderungen können anschliessend nicht mehr rückgägnig gemacht werden."));
                }
                // Any calibration tag in the list adds the note that registration changes are not
                // recognised without calibration data.
                if (MissNodeList != null && (MissNodeList.Contains("TREP05") || MissNodeList.Contains("TREP25") || MissNodeList.Contains("TREP35") || MissNodeList.Contains("TREPX5")))
                {
                    sb.Append(Environment.NewLine + TextResources.GetText(6476, "Ohne Kalibrationsdaten werden Kennzeichenwechsel nicht erkannt und die Daten möglicherweise einem falschen Kennzeichen zugeordnet."));
                }
                // The substring test matches any tag containing "TREP", so any missing
                // vehicle-unit block adds the advice to download again.
                if (MissNodeList != null && MissNodeList.Contains("TREP"))
                {
                    sb.Append(Environment.NewLine + Environment.NewLine + TextResources.GetText(6489, "Speichen Sie diese Daten nicht. Lesen Sie die Tachografendaten einschliesslich der fehlenden Datenblöcke neu ein."));
                }
                // Any "FID" entry adds the advice to read the card again.
                if (MissNodeList != null && MissNodeList.Contains("FID"))
                {
                    sb.Append(Environment.NewLine + Environment.NewLine + TextResources.GetText(6490, "Speichen Sie diese Daten nicht. Lesen Sie die Karte neu ein, lassen sie die Karte überprüfen wenn die Daten immer noch fehlerhaft sind."));
                }
                // The closing question and the note on irreversible database changes are added
                // only when the caller asks for them.
                if (includeQuestion)
                {
                    sb.Append(Environment.NewLine + TextResources.GetText(6491, "Wenn Sie diese Daten speichern, können bestehende Daten der Datenbank verändert werden. Diese Änderungen können nicht mehr rückgängig gemacht werden."));
                    sb.Append(Environment.NewLine + Environment.NewLine + TextResources.GetText(5742, "Daten trotzdem speichern ?"));
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Compares the upper-cased extension of fileName with ValidExtensions, so ".ddd" and
        /// ".DDD" both pass.
        /// </summary>
        public static bool IsValidTachographDataFile(string fileName)
        {
            bool ret = false;
            try
            {
                // Path.GetExtension includes the dot, matching the form stored in ValidExtensions.
                string fileEx = Path.GetExtension(fileName).ToUpper();
                if (ValidExtensions.Contains(fileEx))
                {
                    ret = true;
                }
            }
            catch (ArgumentException)
            {
                // An ArgumentException while reading the extension, such as from invalid path
                // characters, gives false instead of an error.
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Selects the naming rules in both GetExportName overloads and the separator chosen by
        /// GetReplacementChar.
        /// </summary>
        public enum CountrySpec
        {
            /// <summary>
            /// The explicit numbers keep each spec's integer value fixed if members are reordered.
            /// </summary>
            EU = 1,
            FRA = 2,
            SPA = 3,
            TachoPlus = 4,
            DAS = 5,
            // Added for 019's callers (ScanForm's save name, FormPersonal2's PDF name); no naming of
            // their own above, so GetExportName gives the plain "source_first_last" name for them.
            Sweden = 6,
            NEW = 7
        }

        /// <summary>
        /// Builds the same kind of name from stored values instead of a live scan. Only refType
        /// VuDriverCard takes the driver naming here, and the driver's nation is derived from the
        /// card number. The tail is the same as in the instance method: unlisted combinations keep
        /// the "source_first_last" name, and the result goes through RemoveInvalidChars.
        /// </summary>
        public static string GetExportName(CountrySpec spec, long refId, short refType, string sourceStr, DateTime dateFirst, DateTime dateLast, DateTime collectionDateTime, string dFirstName, string dSurName, string dCardName, string dCurrentCardIDRaw, byte[] vRegistrationNumber, string vIdentificationNumber, string vLabeling)
        {
            //eindeutiger Name führt ja sehr weit - es würde evtl. sogar reichen: CurrentEventSource.Name.
            string name = sourceStr == null ? string.Format("Noname_{0:yyyy-MM-dd}_{1:yyyy-MM-dd}", dateFirst, dateLast) : string.Format("{0}_{1:yyyy-MM-dd}_{2:yyyy-MM-dd}", sourceStr, dateFirst, dateLast);

            // The switch below repeats this choice for the listed specs, and DAS rebuilds the
            // starting name from dateFirst.
            char replacementChar = GetReplacementChar(spec);

            switch (spec)
            {
                case CountrySpec.EU:
                case CountrySpec.SPA:
                    replacementChar = '-';
                    break;
                case CountrySpec.FRA:
                case CountrySpec.TachoPlus:
                    replacementChar = '_';
                    break;
                case CountrySpec.DAS:
                    name = string.Format("{0}_{1:yyyy-MM-dd}_{2:yyyy-MM-dd}", sourceStr, dateFirst, dateLast);
                    replacementChar = '_';
                    break;
            }

            // refType is compared as a short with the enum cast to short, so a stored value of
            // another ReferenceTypes member falls through to the later branches.
            if (refType == (short)ReferenceTypes.VuDriverCard)
            {
                switch (spec)
                {
                    case CountrySpec.TachoPlus:
                        name = "C_";
                        name += string.Format("{0:yyyyMMdd}_{1:HHmm}_", dateLast, dateLast);
                        name += dFirstName.Trim() + "_";
                        if (dSurName.StartsWith("? "))
                        {
                            name += dSurName.Substring(2).Trim() + "_";
                        }
                        else
                        {
                            name += dSurName.Trim() + "_";
                        }
                        name += dCurrentCardIDRaw.Trim();
                        name += string.Format("_C{0:yyyyMMdd}", collectionDateTime);
                        name += string.Format("_F{0:yyyyMMdd}", dateFirst);
                        name += string.Format("_R{0}", refId);
                        name += ".DDD";
                        break;
                    case CountrySpec.DAS:
                        name = "C_" + dCardName.Replace(" ", "_") + "_" + name;
                        name += ".DSE";
                        break;
                    case CountrySpec.EU:
                        name = string.Format("C_{0:yyyyMMdd}_{1:HHmm}_", collectionDateTime, collectionDateTime);
                        // Takes the first character of dFirstName, so an empty first name throws
                        // here.
                        name += dFirstName.Substring(0, 1) + "_";
                        if (dSurName.StartsWith("? "))
                        {
                            name += dSurName.Substring(2) + "_";
                        }
                        else
                        {
                            name += dSurName + "_";
                        }
                        name += dCurrentCardIDRaw.Substring(0, 14).Replace(' ', replacementChar);
                        name += ".DDD";
                        break;
                    case CountrySpec.FRA:
                        // The nation is derived from the raw card number; an unknown nation gives
                        // an empty string, which is then padded to three characters.
                        name = GetFixedLengthString(DriverNationString(ActuatorsIdentifications.NationOf(dCurrentCardIDRaw)), 3, replacementChar);
                        name += dCurrentCardIDRaw.Substring(0, 14).Replace(' ', replacementChar);
                        name += string.Format("{0:yyMMddHHmm}", collectionDateTime);
                        name += ".C1B";
                        break;
                    case CountrySpec.SPA:
                        // SPA uses the full card number with spaces replaced, then the padded
                        // nation and the collection time.
                        name = "C_" + dCurrentCardIDRaw.Replace(' ', replacementChar);
                        name += "_";
                        name += GetFixedLengthString(DriverNationString(ActuatorsIdentifications.NationOf(dCurrentCardIDRaw)), 3, replacementChar);
                        name += "_";
                        name += string.Format("{0:yyyyMMdd}_{1:HHmm}", collectionDateTime, collectionDateTime);
                        name += ".TGD";
                        break;
                }
            }
            else if (refType == (short)ReferenceTypes.VehicleUnit)
            {
                switch (spec)
                {
                    case CountrySpec.TachoPlus:
                        name = string.Format("M_{0:yyyyMMdd}_{1:HHmm}_", dateLast, dateLast);
                        name += Encoding.ASCII.GetString(vRegistrationNumber, 2, 13).Trim() + "_";
                        name += vIdentificationNumber.Trim();
                        name = name.Replace(' ', replacementChar);
                        name += string.Format("_C{0:yyyyMMdd}", collectionDateTime);
                        name += string.Format("_F{0:yyyyMMdd}", dateFirst);
                        name += string.Format("_R{0}", refId);
                        name += ".DDD";
                        break;
                    case CountrySpec.DAS:
                        name = string.Format("M_{0}_{1:yyyy-MM-dd}_{2:yyyy-MM-dd}", vLabeling.Replace(' ', '_'), dateFirst, dateLast);
                        name += ".DSE";
                        break;
                    case CountrySpec.EU:
                        name = string.Format("M_{0:yyyyMMdd}_{1:HHmm}_", collectionDateTime, collectionDateTime);
                        name += Encoding.ASCII.GetString(vRegistrationNumber, 2, 13).Replace(' ', replacementChar) + "_";
                        name += vIdentificationNumber;
                        name += ".DDD";
                        break;
                    case CountrySpec.FRA:
                        // The nation is derived from the registration bytes through
                        // Vehicle.NationOfVehicle before cutting or padding.
                        name = GetFixedLengthString(Vehicle.NationOfVehicle(vRegistrationNumber).ToString(), 3, replacementChar);
                        name += GetFixedLengthString(Encoding.ASCII.GetString(vRegistrationNumber, 2, 13), 13, replacementChar);
                        name += string.Format("{0:yyMMddHHmm}", collectionDateTime);
                        name = name.Replace(" ", "_").ToUpper();
                        name += ".V1B";
                        break;
                    case CountrySpec.SPA:
                        name = "V_";
                        // Checks the first two characters of RegistrationNoNation ordinally
                        // against a space; if either sorts below it, they are replaced by "xx" and
                        // the rest from index 2 is used.
                        if (string.Compare(RegistrationNoNation(vRegistrationNumber).Substring(0, 1), " ", StringComparison.Ordinal) < 0 || string.Compare(RegistrationNoNation(vRegistrationNumber).Substring(1, 1), " ", StringComparison.Ordinal) < 0)
                        {
                            name += "xx" + RegistrationNoNation(vRegistrationNumber).Substring(2).Replace(' ', replacementChar) + "_";
                        }
                        else
                        {
                            name += RegistrationNoNation(vRegistrationNumber).Replace(' ', replacementChar) + "_";
                        }
                        // No separator is added between the nation and the date in this SPA
                        // vehicle name.
                        name += GetFixedLengthString(Vehicle.NationOfVehicle(vRegistrationNumber).ToString(), 3, replacementChar);
                        name += string.Format("{0:yyyyMMdd}_{1:HHmm}", collectionDateTime, collectionDateTime);
                        name += ".TGD";
                        break;
                }
            }
            else if (refType == (short)ReferenceTypes.CompanyCard)
            {
                // Only an empty string is replaced; a null sourceStr leaves companyName null,
                // which concatenates as nothing and gives "CC__…".
                string companyName = sourceStr;
                if (companyName == "")
                {
                    companyName = "CompanyCard";
                }

                name = "CC_" + companyName + "_";
                name += string.Format("{0:yyyyMMdd}_{1:HHmm}", collectionDateTime, collectionDateTime);
                name += ".DDD";
            }
            else if (refType == (short)ReferenceTypes.ControlCard)
            {
                string companyName = sourceStr;
                if (companyName == "")
                {
                    companyName = "ControlCard";
                }

                // Control cards get the "CTRL_" prefix in this overload.
                name = "CTRL_" + companyName + "_";
                name += string.Format("{0:yyyyMMdd}_{1:HHmm}", collectionDateTime, collectionDateTime);
                name += ".DDD";
            }
            else if (refType == (short)ReferenceTypes.SourceId)
            {
                // As in the instance method, the whole registration array is decoded as ASCII.
                string vehiIdentification = Encoding.ASCII.GetString(vRegistrationNumber).Replace(' ', replacementChar);
                name = string.Format("S_{0:yyyyMMdd_HHmm}_{1}_{2}.DDD", collectionDateTime, vehiIdentification, vIdentificationNumber);
            }

            return RemoveInvalidChars(name, replacementChar);
        }

        /// <summary>
        /// Fügt die 60 Sekunden-Geschwindigkeiten eines Geschwindigkeitsblocks hinzu
        /// </summary>
        public void AddSpeeds(VuDetailedSpeedBlockRecord item)
        {
            // Each block adds exactly 60 entries, one per second from SpeedBlockBeginDate.
            // Example: a block beginning at 10:00:00 adds 10:00:00 through 10:00:59.
            for (int i = 0; i < 60; i++)
            {
                // Reads the speeds at offset Start+i of the shared buffer, so the block must have
                // at least 60 bytes from Start. SourceId references mark their entries as
                // DataFromSourceId.
                Speeds.Add(new SpeedInfo((ReferenceData.Type == ReferenceTypes.SourceId ? SpeedInfoType.DataFromSourceId : SpeedInfoType.Vehicle), item.SpeedBlockBeginDate.AddSeconds(i), item.SpeedsPerSecond.Buffer[item.SpeedsPerSecond.Start + i]));
            }
        }

        /// <summary>
        /// Replaces every invalid file-name and path character, then '?', with replacementChar.
        /// Example with '_': "A/B?C" becomes "A_B_C".
        /// </summary>
        private static string RemoveInvalidChars(string value, char replacementChar)
        {
            // Aggregate applies one Replace per character in the combined set, which may contain a
            // character twice; a second replace of the same character does nothing.
            value = (new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars())).Aggregate(value, (current, c) => current.Replace(c, replacementChar));
            // '?' gets its own replacement, independent of the invalid-character sets.
            return value.Replace('?', replacementChar);
        }

        /// <summary>
        /// EU and SPA give '-', FRA, TachoPlus and DAS give '_', and every other spec, including
        /// Sweden and NEW, gives a space.
        /// </summary>
        private static char GetReplacementChar(CountrySpec spec)
        {
            char replacementChar = ' ';

            switch (spec)
            {
                case CountrySpec.EU:
                case CountrySpec.SPA:
                    replacementChar = '-';
                    break;
                case CountrySpec.FRA:
                case CountrySpec.TachoPlus:
                case CountrySpec.DAS:
                    replacementChar = '_';
                    break;
                // With a space here, RemoveInvalidChars turns invalid characters into spaces for
                // those specs.
                default:
                    replacementChar = ' ';
                    break;
            }

            return replacementChar;
        }

        /// <summary>
        /// Appends "label [tag], " for each known tag found in text, in the fixed order of the
        /// checks below and not the order in the input. Example: "TREP02 FID 0504" gives the
        /// activities label with [TREP02], then the driver activities label with [FID0504]. Text
        /// matching no tag is returned unchanged.
        /// </summary>
        public static string TranslateMissedNodes(string text)
        {
            string result = "";
            string resourceName = "TachoPlus.Fleet";
            // Several tags share one resource id, so the same label can appear more than once with
            // different tags.
            if (text.Contains("TREP01")) result = result + TextResources.GetText(resourceName, 1623, "Übersicht") + " [TREP01], ";
            if (text.Contains("TREP21")) result = result + TextResources.GetText(resourceName, 1623, "Übersicht") + " [TREP21], ";
            if (text.Contains("TREP31")) result = result + TextResources.GetText(resourceName, 1623, "Übersicht") + " [TREP31], ";
            if (text.Contains("IXTrepX1")) result = result + TextResources.GetText(resourceName, 1623, "Übersicht") + " [TREPx1], ";
            if (text.Contains("TREP02")) result = result + TextResources.GetText(resourceName, 4566, "Aktivitäten") + " [TREP02], ";
            if (text.Contains("TREP22")) result = result + TextResources.GetText(resourceName, 4566, "Aktivitäten") + " [TREP22], ";
            if (text.Contains("TREP32")) result = result + TextResources.GetText(resourceName, 4566, "Aktivitäten") + " [TREP32], ";
            if (text.Contains("IXTrepX2")) result = result + TextResources.GetText(resourceName, 4566, "Aktivitäten") + " [TREPx2], ";
            if (text.Contains("TREP03")) result = result + TextResources.GetText(resourceName, 5757, "Störungen und Ereignisse") + " [TREP03], ";
            if (text.Contains("TREP23")) result = result + TextResources.GetText(resourceName, 5757, "Störungen und Ereignisse") + " [TREP23], ";
            if (text.Contains("TREP33")) result = result + TextResources.GetText(resourceName, 5757, "Störungen und Ereignisse") + " [TREP33], ";
            if (text.Contains("IXTrepX3")) result = result + TextResources.GetText(resourceName, 5757, "Störungen und Ereignisse") + " [TREPx3], ";
            if (text.Contains("TREP04")) result = result + TextResources.GetText(resourceName, 5609, "Geschwindigkeit") + " [TREP04], ";
            if (text.Contains("TREP24")) result = result + TextResources.GetText(resourceName, 5609, "Geschwindigkeit") + " [TREP24], ";
            if (text.Contains("IXTrepX4")) result = result + TextResources.GetText(resourceName, 5609, "Geschwindigkeit") + " [TREPx4], ";

            if (text.Contains("TREP05")) result = result + TextResources.GetText(resourceName, 3050, "Kalibrierung") + " [TREP05], ";
            if (text.Contains("TREP25")) result = result + TextResources.GetText(resourceName, 3050, "Kalibrierung") + " [TREP25], ";
            if (text.Contains("TREP35")) result = result + TextResources.GetText(resourceName, 3050, "Kalibrierung") + " [TREP35], ";
            if (text.Contains("IXTrepX5")) result = result + TextResources.GetText(resourceName, 3050, "Kalibrierung") + " [TREPx5], ";

            if (text.Contains("FID C100")) result = result + TextResources.GetText(resourceName, 5758, "Karten Zertifizat") + " [FIDC100], ";
            if (text.Contains("FID C101")) result = result + TextResources.GetText(resourceName, 5758, "Karten Zertifizat") + " [FIDC101], ";
            if (text.Contains("FID C108")) result = result + TextResources.GetText(resourceName, 5759, "Herausgeber Zertifizat") + " [FIDC108], ";
            if (text.Contains("FID 0520")) result = result + TextResources.GetText(resourceName, 5760, "Identifikation") + " [FID0520], ";
            if (text.Contains("FID 0523")) result = result + TextResources.GetText(resourceName, 0, "Benutzte Fahreinheite") + " [FID0523], ";
            if (text.Contains("FID 0502")) result = result + TextResources.GetText(resourceName, 1572, "Ereignisse") + " [FID0502], ";
            if (text.Contains("FID 0503")) result = result + TextResources.GetText(resourceName, 5761, "Störungen") + " [FID0503], ";
            if (text.Contains("FID 0504")) result = result + TextResources.GetText(resourceName, 5762, "Fahrer-Aktivitäten") + " [FID0504], ";
            if (text.Contains("FID 0505")) result = result + TextResources.GetText(resourceName, 5763, "Benutzte Fahrzeuge") + " [FID0505], ";
            if (text.Contains("FID 0506")) result = result + TextResources.GetText(resourceName, 0, "Landeingaben") + " [FID0506], ";
            if (text.Contains("FID 0508")) result = result + TextResources.GetText(resourceName, 5765, "Kontroll-Aktivitäten") + " [FID0508], ";
            if (text.Contains("FID 0522")) result = result + TextResources.GetText(resourceName, 5766, "Ausnahmen (OUT)") + " [FID0522], ";
            if (text.Contains("FID 0524")) result = result + TextResources.GetText(resourceName, 0, "GNSS Ort") + " [FID0524], ";

            // Removes the final ", " when at least one tag matched; an empty result means nothing
            // matched, so the input text is returned instead.
            if (result.Length > 1)
            {
                result = result.Substring(0, result.Length - 2);
            }
            else
            {
                result = text;
            }
            return result;
        }

        /// <summary>
        /// Strings at least lengt long are cut to lengt. Shorter ones are padded with fillChar up
        /// to three characters. Example: "D" with '_' gives "D__"; "ABCD" with length 3 gives
        /// "ABC".
        /// </summary>
        private static string GetFixedLengthString(string str, int lengt, char fillChar)
        {
            if (str.Length >= lengt) return str.Substring(0, lengt);
            for (int i = str.Length; i < 3; i++)
            {
                str = str + fillChar;
            }
            return str;
        }

        /// <summary>
        /// Maps an unknown nation to an empty string, so no "UNK" text appears in file names.
        /// </summary>
        private static string DriverNationString(NationNumeric nation)
        {
            return nation == NationNumeric.UNK ? "" : nation.ToString();
        }

        /// <summary>
        /// A null array gives an empty string.
        /// </summary>
        private static string RegistrationNoNation(byte[] registrationNumber)
        {
            if (registrationNumber == null) return "";
            // Decodes every byte after the first as UTF-8; an empty array fails here because the
            // count becomes -1.
            return Encoding.UTF8.GetString(registrationNumber, 1, registrationNumber.Length - 1);
        }

        /// <summary>
        /// Combines only SourceStr, DateFirst and DateLast, so two scans with the same source and
        /// dates hash alike whatever else they contain.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                // The usual 17/23 multiply-and-add mix; unchecked lets the products wrap around
                // instead of throwing on overflow, and a null SourceStr adds 0.
                int hash = 17;
                hash = (hash * 23) + (ReferenceData.SourceStr?.GetHashCode() ?? 0);
                hash = (hash * 23) + DateFirst.GetHashCode();
                hash = (hash * 23) + DateLast.GetHashCode();
                return hash;
            }
        }
    }
}
