/*
 * Models one tachograph event: when it happened, its type and subtype, the actuator and event
 * source behind it, a free-text value and attached detail records. It also turns packed value
 * strings into display text and fault records. Every key setter clears IsNotNull. Equals,
 * GetHashCode and CompareTo all use the same five fields: time, type, subtype, source name and
 * actor name. The static parsers split a semicolon-separated value into sections and then split
 * each section into parallel comma lists. SubtypeValueText, GetEventFaultValues and the display
 * code share these parsers. EventElement and its extension methods handle minute-based intervals
 * and clip them to a single day.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.Linq;
using DradeVik.Resources;
using DradeVik.Tplus.Entities.Interfaces;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Utils.KellermannCompareNetObjects;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities
{
    [Serializable]
    public class Event : EventBase, IDriverEvent, IComparable<Event>, IPrimaryKeyString
    {
        /// <summary>
        /// Marker text for a manual infraction that has been deleted.
        /// </summary>
        public const string DeletedManualInfraction = "DELETED-MANUALINFRACTION";

        #region Construction

        /// <summary>
        /// A key of -1 means the event has not been stored yet, which is what IsNew checks. The
        /// stamp is readonly, so it can only be set here, either directly or through CreateDeep.
        /// </summary>
        public Event(long ixEvent = -1, long stamp = -1)
        {
            IxEvent = ixEvent;
            _stamp = stamp;
        }

        /// <summary>
        /// Builds an event whose identity and reference objects are never null, so callers can set
        /// their Id fields without null checks. Null arguments create placeholder identities.
        /// </summary>
        public static Event CreateDeep(long ixEvent = -1, long stamp = -1, long ixReference = -1)
        {
            return new Event(ixEvent, stamp)
            {
                ActuatorIdentity = ActuatorsIdentifications.CreateDeep((Actuator)null),
                EventsourceIdentity = EventSourcesIdentifications.CreateDeep((EventSource)null),
                Reference = new ReferenceData(ixReference),
                IsNotNull = false
            };
        }

        /// <summary>
        /// Delegates to the other CreateDeep and then fills in the identifying fields. The stamp
        /// stays at -1 because it is not passed on.
        /// </summary>
        public static Event CreateDeep(DateTime dateTime, EventSubtypes subtype = EventSubtypes.NoOperation, EventTypes type = EventTypes.Undefined, int eventsourceId = -1,
            long ixEvent = -1, int actuatorId = -1)
        {
            var rv = CreateDeep(ixEvent);
            rv.EventsourceIdentity.Id = eventsourceId;
            rv.IxEvent = ixEvent;
            rv.DateTime = dateTime;
            rv.EventSubType = subtype;
            rv.EventType = type;
            rv.ActuatorIdentity.Id = actuatorId;
            return rv;
        }
        #endregion Construction


        #region Interface properties

        #region Key and Caching

        /// <summary>
        /// Every setter of a key field resets this to false, and nothing here sets it to true, so
        /// any change marks the event as altered.
        /// </summary>
        public bool IsNotNull { get; set; }

        /// <summary>
        /// Defaults to MinValue, so events without a sort key sort before all others.
        /// </summary>
        public DateTime SortKey { get; set; } = DateTime.MinValue;

        public int Activity { get; set; }
        public DateTime ActivityEnd { get; set; }

        private long _ixEvent = -1;
        public long IxEvent
        {
            get { return _ixEvent; }
            set
            {
                _ixEvent = value;
                IsNotNull = false;
            }
        }
        /// <summary>
        /// True only while the key is still the "unassigned" value -1.
        /// </summary>
        public bool IsNew()
        {
            return _ixEvent == -1;
        }
        #endregion Key and Caching

        /// <summary>
        /// Falls back to -1 when there is no identity, which matches the "unknown" key convention.
        /// </summary>
        public int ActuatorId => ActuatorIdentity?.Id ?? -1;

        private ActuatorsIdentifications _actuatorIdentity = ActuatorsIdentifications.CreateDeep((Actuator)null);
        public virtual ActuatorsIdentifications ActuatorIdentity
        {
            get { return _actuatorIdentity; }
            // Null is replaced with a placeholder identity, so ActuatorIdentity is never null
            // after this setter runs.
            set { _actuatorIdentity = value ?? ActuatorsIdentifications.CreateDeep((Actuator)null); }
        }
        public virtual Actuator Actuator => ActuatorIdentity?.Actuator;

        private DateTime _dateTime = new DateTime(1970, 1, 1);
        /// <summary>
        /// Defaults to the Unix epoch rather than MinValue.
        /// </summary>
        public DateTime DateTime { get { return _dateTime; } set { _dateTime = value; IsNotNull = false; } }

        public int EventsourceId => EventsourceIdentity?.Id ?? -1;

        public NationNumeric EventSourceCountryOfEstablishment => EventsourceIdentity?.CountryOfEstablishment ?? NationNumeric.UNK;

        public VehicleTypes EventSourceVehicleType => EventsourceIdentity?.EventSource.VType ?? VehicleTypes.Truck;

        private bool? _isVehicleExternal;
        public bool IsVehicleExternal
        {
            // An explicitly set value wins. Without one, the event source identity decides, and
            // false is used when neither is present.
            get { return _isVehicleExternal ?? EventsourceIdentity?.IsVehicleExternal ?? false; }
            set { _isVehicleExternal = value; }
        }
        private EventSourcesIdentifications _eventsourceIdentity = EventSourcesIdentifications.CreateDeep((EventSource)null);
        public EventSourcesIdentifications EventsourceIdentity
        {
            get { return _eventsourceIdentity; }
            // As with the actuator, null is replaced with a placeholder, so the event source
            // identity is never null.
            set { _eventsourceIdentity = value ?? EventSourcesIdentifications.CreateDeep((EventSource)null); }
        }
        public EventSource EventSource => EventsourceIdentity?.EventSource;


        public override EventSubtypes EventSubType { get { return base.EventSubType; } set { base.EventSubType = value; IsNotNull = false; } }

        private EventTypes _eventType;
        public EventTypes EventType { get { return _eventType; } set { _eventType = value; IsNotNull = false; } }

        public long ReferenceId => Reference?.IxReference ?? -1;

        public ReferenceData Reference { get; set; }

        private ValidationStates _validationState;
        public ValidationStates ValidationState { get { return _validationState; } set { _validationState = value; IsNotNull = false; } }

        /// <summary>
        /// Readonly, and Clone passes it back through the constructor, so copies keep the same
        /// stamp.
        /// </summary>
        private readonly long _stamp = -1;
        public long Timestamp => _stamp;

        private string _value = "";
        public string Value { get { return _value; } set { _value = value; IsNotNull = false; } }

        private string _comment = "";
        public string Comment { get { return _comment; } set { _comment = value; IsNotNull = false; } }
        #endregion Interface properties

        #region DataTypes attached

        public EventGnssPlaces GnssPlaces { get; set; }
        public string MapsCountriesId => GnssPlaces?.MapsCountriesId;
        public DateTime? GnssTime => GnssPlaces?.GnssTime;

        public EventVehicleUnitsUsed VehicleUnitsUsed { get; set; }

        public EventVuCardIWRecord VuCardIWRecord { get; set; }

        public EventLoadTypeEntry LoadTypeEntry { get; set; }

        public EventLoadUnloadOperation LoadUnloadOperation { get; set; }

        public EventBorderCrossing BorderCrossing { get; set; }
        #endregion DataTypes attached

        #region calculated properties

        /// <summary>
        /// Tries the sources in a fixed order and uses the first that applies. Place events take
        /// the code parsed from Value, remote border crossings take the entered country, and
        /// anything else takes the GNSS maps country. If none applies the result is an empty
        /// string.
        /// </summary>
        public string GetCountryCode()
        {
            string countryCode = "";
            if (IsPlace)
            {
                countryCode = GetCountryCodeFromEventValue(Value, EventType);
            }
            else if (EventSubType == EventSubtypes.VuRemoteBorderCrossing)
            {
                // Requires BorderCrossing to be attached for this subtype.
                countryCode = BorderCrossing.CountryEntered.ToString();
            }
            else if (GnssPlaces != null)
            {
                countryCode = GnssPlaces.MapsCountriesId;
            }
            return countryCode;
        }


        public byte[] ActuatorIdentification => ActuatorIdentity?.Identification;

        public string ActuatorName => ActuatorIdentity?.Name;

        public byte[] EventSourceIdentification => EventsourceIdentity?.Identification;
        public string EventSourceName => EventsourceIdentity?.EventSource?.Name;

        #endregion calculated properties

        #region Implementation

        /// <summary>
        /// Uses the sortable "s" date format. It lists the same fields that Equals compares, with
        /// IDs in place of names.
        /// </summary>
        public string PrimaryKeyString =>
            $"Ev. {DateTime.ToString("s")} ActuatorId:{ActuatorId} Typ:{EventType} SubTyp:{EventSubType} EventsourceId:{EventsourceId}";

        /// <summary>
        /// Two events are equal when time, type, subtype, event source name and actor name all
        /// match. Keys, value and comment are ignored, so a stored copy and a new copy of the same
        /// event compare equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as Event;
            return other != null && DateTime == other.DateTime && EventType == other.EventType && EventSubType == other.EventSubType &&
                   string.Equals(EventSourceName, other.EventSourceName) && string.Equals(ActuatorName, other.ActuatorName);
        }

        /// <summary>
        /// https://stackoverflow.com/questions/263400/what-is-the-best-algorithm-for-an-overridden-system-object-gethashcode
        /// </summary>
        public override int GetHashCode()
        {
            // Mixes the same five fields Equals uses, with multiplier 23 and seed 17, inside
            // unchecked so arithmetic overflow wraps instead of throwing. Null names add 0, so
            // events that are equal always get equal hashes.
            return unchecked((((((17 * 23) + DateTime.GetHashCode()) * 23 + EventType.GetHashCode()) * 23 + EventSubType.GetHashCode()) * 23 +
                              (EventSourceName == null ? 0 : EventSourceName.GetHashCode())) * 23 +
                              (ActuatorName == null ? 0 : ActuatorName.GetHashCode()));
        }

        /// <summary>
        /// Orders by time, then type, subtype, source name and actor name, using ordinal string
        /// comparison. The result is 0 exactly when Equals is true.
        /// </summary>
        public int CompareTo(Event other)
        {
            int rv = DateTime.CompareTo(other.DateTime);
            if (rv != 0) return rv;
            rv = EventType.CompareTo(other.EventType);
            if (rv != 0) return rv;
            rv = EventSubType.CompareTo(other.EventSubType);
            if (rv != 0) return rv;
            rv = string.Compare(EventSourceName, other.EventSourceName, StringComparison.Ordinal);
            if (rv != 0) return rv;
            rv = string.Compare(ActuatorName, other.ActuatorName, StringComparison.Ordinal);
            return rv;
        }

        /// <summary>
        /// Writes private fields directly, so the copy is built without going through the setters.
        /// GnssPlaces and the other attached records, Activity, ActivityEnd and an explicit
        /// IsVehicleExternal value are not carried over.
        /// </summary>
        public Event Clone()
        {
            // The index and stamp are passed here and set by the constructor.
            var rv = CreateDeep(_ixEvent, _stamp);
            rv.ActuatorIdentity = ActuatorIdentity;
            rv._comment = _comment;
            rv._dateTime = _dateTime;
            rv.EventsourceIdentity = EventsourceIdentity;
            rv._eventType = _eventType;
            rv.Reference = Reference;
            rv.SortKey = SortKey;
            rv._subtype = _subtype;
            rv._validationState = _validationState;
            rv._value = _value;
            return rv;
        }

        public override string ToString()
        {
            return
                $"Ev. {DateTime} {EventType} {EventSubType} d:{ActuatorName} v:{EventsourceIdentity.IdentificationStr} val:{Value} ref:{ReferenceId} ix:{IxEvent},ixa:{ActuatorId},ixe:{EventsourceId}";
        }
        /// <summary>
        /// Picks the parser that matches the subtype and returns only the fault types. Other
        /// subtypes, and inputs that yield no records, return null instead of an empty list.
        /// </summary>
        public static List<EventFaultType> GetEventFaultValues(EventSubtypes subtype, string[] values)
        {
            List<IFaultRecordSimple> separatedValues = null;

            if (subtype == EventSubtypes.VuDriverCardInsertionWhileDriving ||
                subtype == EventSubtypes.VuCardInsertionAndDriving)
            {
                separatedValues = ParseDriverCardFaultAndEventString(subtype, values).Cast<IFaultRecordSimple>().ToList();
            }
            else if (subtype == EventSubtypes.VuVehicleMotionConflictDebut ||
                     subtype == EventSubtypes.VuVehicleMotionConflictEnd)
            {
                separatedValues = ParseVehicleFaultAndEventString(values).Cast<IFaultRecordSimple>().ToList();
            }

            return separatedValues?.Count > 0 ? separatedValues.Select(x => x.FaultType).ToList() : null;
        }
        /// <summary>
        /// Expects sections[0] to hold fault codes, sections[1] purposes and sections[2] durations
        /// in seconds, each a comma list matched by index. For example, "3,5", "1,2", "60,120"
        /// gives (3,1,60) and (5,2,120).
        /// </summary>
        public static List<VuFaultRecordSimple> ParseVehicleFaultAndEventString(string[] sections)
        {
            // sections:
            // EventFaultType
            // EventFaultRecordPurpose
            // durarion seconds
            if (sections != null && sections.Length < 2) return null;

            // The purpose list is indexed with each fault's position, so it has to be at least as
            // long as the fault list.
            var events = sections[0].Split(',');
            var eventPurposes = sections[1].Split(',');
            string[] durationValues = null;
            if (sections.Length > 2) durationValues = sections[2].Split(',');



            var rv = new List<VuFaultRecordSimple>();

            for (int i=0; i < events.Length; i++)
            {
                // An entry is added only when its fault, purpose and duration all parse. Without a
                // duration section the result is an empty list.
                if (byte.TryParse(events[i],out byte fault) && 
                    byte.TryParse(eventPurposes[i], out byte purpose))
                {
                    int? duration = null;
                    if (durationValues != null && int.TryParse(durationValues[i],out int dur))
                    {
                        duration = dur;
                        var x = new VuFaultRecordSimple(fault, purpose, duration);
                        rv.Add(x);
                    }
                }
            }

            return rv;
        }
        /// <summary>
        /// Section 0 always holds the comma list of fault codes. How the other sections are read
        /// depends on the subtype, and any other subtype returns an empty list.
        /// </summary>
        public static List<FaultRecordSimple> ParseDriverCardFaultAndEventString(EventSubtypes eventSubType, string[] sections)
        {
            // sections:
            // DriverCardFaultTypes
            // begin times
            // end times
            if (sections != null && sections.Length < 1) return null;


            var events = sections[0].Split(',');
            var rv = new List<FaultRecordSimple>();

            // For this subtype section 1 is skipped. Durations in seconds are read straight from
            // section 2, and entries without a parseable duration are dropped.
            if (eventSubType == EventSubtypes.VuDriverCardInsertionWhileDriving)
            {
                string[] durationValues = null;
                if (sections.Length > 2) durationValues = sections[2].Split(',');
                for (int i = 0; i < events.Length; i++)
                {
                    if (byte.TryParse(events[i], out byte fault) &&
                        durationValues != null && int.TryParse(durationValues[i], out int duration))
                    {
                        FaultRecordSimple x = new FaultRecordSimple(fault, duration);
                        rv.Add(x);
                    }
                }
            }

            else if (eventSubType == EventSubtypes.VuCardInsertionAndDriving)
            {
                string[] beginValues = null;
                string[] endValues = null;
                if (sections.Length > 1) beginValues = sections[1].Split(',');
                if (sections.Length > 2) endValues = sections[2].Split(',');

                // Begin and end values are relative ticks. An entry is kept only when all three of
                // its values parse.
                for (int i = 0; i < events.Length; i++)
                {
                    if (byte.TryParse(events[i], out byte fault) &&
                        beginValues != null && int.TryParse(beginValues[i], out int begin) &&
                        endValues != null && int.TryParse(endValues[i], out int end))
                    {
                        DateTime beginDateTime = TimeReal.GetDateFromRelativeTicks(begin);
                        DateTime endDateTime = TimeReal.GetDateFromRelativeTicks(end);

                        // The duration is the difference between the converted times, truncated to
                        // whole seconds.
                        var x = new FaultRecordSimple(fault, (int)(endDateTime-beginDateTime).TotalSeconds);
                        rv.Add(x);
                    }
                }
            }

            return rv;
        }


        /// <summary>
        /// Format for parsing the original date in card insertion values, for example "20240131
        /// 13:45:00" written as eight digits, a space and the time.
        /// </summary>
        public const string CardWithdrawalOriginalDateTimePattern = "yyyyMMdd HH:mm:ss";

        /// <summary>
        /// Splits value on ';' and formats it per subtype. The result starts as the raw value, so
        /// cases whose length checks fail return it unchanged. Both out strings stay empty except
        /// for the fault subtypes.
        /// </summary>
        public static string SubtypeValueText(EventSubtypes subtype, string value, out string faultType,
            out string faultPurpose)
        {
            #region EventFaults

            faultPurpose = "";
            faultType = "";

            #endregion EventFaults

            var rv = value;
            // Split always returns at least one element, so checks like sections.Length > 0 always
            // pass.
            var sections = value.Split(';');

            switch (subtype)
            {
                // With three or more sections, section 2 is passed as the first argument and
                // sections 0 and 1 follow. With exactly two, sections 0 and 1 are used in order.
                case EventSubtypes.VuMaximumSpeedExceeded4:
                    if (sections.Length > 2)
                        rv = TextResources.GetText(3982, "Km {0}  Ort: {1} {2}", sections[2], sections[0], sections[1]);
                    else if (sections.Length > 1)
                        rv = TextResources.GetText(4009, "Km {0}  Ort: {1}", sections[0], sections[1]);
                    break;


                case EventSubtypes.CardIncorrectInsertion:
                case EventSubtypes.CardInsertWithPowerSupplyInterrupted:
                    var separatedCardInfo = "";
                    DateTime originalDate;
                    // The date suffix is added only when section 1 matches the exact pattern.
                    // Otherwise the kilometre part still appears, followed by an empty suffix.
                    if (sections.Length > 1 && !string.IsNullOrEmpty(sections[1]) && DateTime.TryParseExact(sections[1], CardWithdrawalOriginalDateTimePattern, null, DateTimeStyles.None, out originalDate))
                    {
                        separatedCardInfo = $"{TextResources.GetText(9211, "Zeitüberlappungen")} {originalDate.ToString("dd.MM.yyyy HH:mm")} UTC";
                    }
                    if (sections.Length > 0) rv = $"Km {sections[0]}; {separatedCardInfo}";
                    break;

                case EventSubtypes.VuOverspeedingControl:
                case EventSubtypes.VuPowerSupplyInterruption:
                case EventSubtypes.AddControlCardRead:
                case EventSubtypes.AddControlCardInspection:
                case EventSubtypes.VuSensorPairingAdded:
                case EventSubtypes.PowerSupplyInterruptionAfterDriving:
                case EventSubtypes.PowerSupplyInterruptionExportData:
                    if (sections.Length > 0) rv = $"Km {sections[0]}";
                    break;

                case EventSubtypes.CardSlotAOpenAndDrivingWhileCalibrating:
                case EventSubtypes.VuMaximumSpeedExceeded1:
                case EventSubtypes.VuMaximumSpeedExceeded2:
                case EventSubtypes.VuMaximumSpeedExceeded3:
                    if (sections.Length > 1) rv = TextResources.GetText(4009, "Km {0}  Ort: {1}", sections[0], sections[1]);
                    break;

                // Begin and end events carry no detail, so the generic card fault text is used.
                case EventSubtypes.DriverCardFaultBegin:
                    faultType = EventTexts.EventFaultText(EventFaultType.Card_faults_no_further_details);
                    rv = TextResources.GetText(1641, "Beginn");
                    break;
                case EventSubtypes.DriverCardFaultEnd:
                    faultType = EventTexts.EventFaultText(EventFaultType.Card_faults_no_further_details);
                    rv = TextResources.GetText(648, "Ende");
                    break;

                case EventSubtypes.VuDriverCardInsertionWhileDriving:
                case EventSubtypes.VuCardInsertionAndDriving:
                    // The fault type text lists every parsed fault. The value text lists the
                    // durations of all records that have one.
                    var driverCardFaultInfo = ParseDriverCardFaultAndEventString(subtype, sections);

                    faultType = string.Join(", ", driverCardFaultInfo.Select(
                        x => EventTexts.EventFaultText(x.FaultType)));

                    if (driverCardFaultInfo?.Count > 0)
                    {
                        var durationValue = string.Join(", ", driverCardFaultInfo.Where(x => x.DurationSeconds.HasValue).Select(x => x.DurationSeconds.Value.ToString()));
                        rv = TextResources.GetText(6615, "während: {0}", durationValue);
                    }
                    else
                    {
                        rv = "";
                    }
                    break;

                case EventSubtypes.VuVehicleMotionConflictDebut:
                case EventSubtypes.VuVehicleMotionConflictEnd:
                    var vehicleFaultInfo = ParseVehicleFaultAndEventString(sections);

                    // Fault type, purpose and duration are shown only when exactly one record was
                    // parsed. With several records only the joined fault types remain and the
                    // value becomes empty.
                    if (vehicleFaultInfo?.Count == 1)
                    {
                        VuFaultRecordSimple fault = vehicleFaultInfo.First();
                        faultType = EventTexts.EventFaultText(fault.FaultType);
                        faultPurpose = EventTexts.EventPurposeText(fault.FaultPurpose);

                        var durationValue = string.Join(",",vehicleFaultInfo.Where(x => x.DurationSeconds.HasValue).Select(x => x.DurationSeconds.Value.ToString()));
                        rv = TextResources.GetText(6615, "während: {0}", fault.DurationSeconds.Value.ToString());
                    }
                    else 
                    {
                        faultType = vehicleFaultInfo == null ? "" : string.Join(", ", vehicleFaultInfo.Select(
                        x => EventTexts.EventFaultText(x.FaultType)));

                        faultPurpose = "";
                        rv = "";
                    }

                    break;

                case EventSubtypes.ActivitiesAfterRefuelling:
                    // Needs at least five sections. Sections 3 and 4 are the speed values, and
                    // sections 1 and 2 become a time span through TimeUtils.SpanFromSeconds.
                    if (sections.Length > 4)
                        rv = TextResources.GetText(3983, "Höchstgeschwindigkeit: Km/h: {0} durchschnittlich Km/h: {1} während: {2}", sections[3], sections[4],
                            TimeUtils.SpanFromSeconds(sections[1], sections[2]));
                    break;

                case EventSubtypes.RehajustTimestampsAfterExceededMaxvalueOfCounter:
                case EventSubtypes.VuEventRingOverflow:
                    if (sections.Length > 0) rv = $"Km {sections[0]}";
                    break;
                case EventSubtypes.EgrEvAfterFuelfillingMeasurementOfFuelleveldiffeBeforeAfter:
                    if (sections.Length > 2) rv = $"{sections[0]} l, {sections[1]} Km  {sections[2]}";
                    break;
                case EventSubtypes.AddCalibratedProperties:
                {
                    if (sections.Length > 2)
                    {
                        var calibrationInfos = new List<CalibrationInfo>();
                        // AddInfos parses the whole raw value, not the split sections. The first
                        // entry's name becomes the heading, and each entry then adds a line with
                        // its header and detail.
                        CalibrationInfo.AddInfos(calibrationInfos, "", 0, "", DateTime.MinValue, value);
                        rv = calibrationInfos[0].Name;
                        foreach (var calibrationInfo in calibrationInfos) rv += "\n" + calibrationInfo.DetailHeader + "   " + calibrationInfo.Detail;
                    }
                }
                    break;
                case EventSubtypes.ClearedProperties:
                    rv = "";
                    break;

                case EventSubtypes.AddPrimaryRemote:
                case EventSubtypes.AddPrimaryLocal:
                case EventSubtypes.AddSecondaryRemote:
                case EventSubtypes.AddSecondaryRemoteRead:
                    if (sections.Length > 2)
                    {
                        // ControlCompanyInfo is built from the whole raw value and the subtype.
                        // The card and the info text go on separate lines.
                        var info = new ControlCompanyInfo("", 0, "", DateTime.MinValue, subtype, value);
                        rv = info.Card + "\n" + info.Info;
                    }
                    break;

                case EventSubtypes.VuOverspeedInfo:
                    if (sections.Length > 2)
                    {
                        rv = TextResources.GetText(5607, "Km/h: {0} , max Km/h: {1} Pro Minute:", sections[1], sections[0]);
                        // Section 2 is Base64. Each decoded byte is appended as a decimal number,
                        // one per minute.
                        var vals = Convert.FromBase64String(sections[2]);
                        foreach (var b in vals)
                        {
                            rv += " " + b;
                        }
                    }
                    break;
                case EventSubtypes.VuEuropeanGytAccelerationMaximumForwardGood:
                case EventSubtypes.VuEuropeanGytAccelerationMaximumForwardMedium:
                case EventSubtypes.VuEuropeanGytAccelerationMaximumRightGood:
                case EventSubtypes.VuEuropeanGytAccelerationMaximumRightMedium:
                    if (sections.Length > 2)
                        rv = TextResources.GetText(3984, "max m/s2: {0} , max Km/h: {1} Km/h (1/4s Schritte)", sections[1], sections[0]);
                    break;
                case EventSubtypes.ContinuallyAtPin1Low:
                    rv = TextResources.GetText(5595, "Pin1 = 1");
                    break;

                case EventSubtypes.ContinuallyAtPin1Zero:
                    rv = TextResources.GetText(5596, "Pin1 = 0");
                    break;
                case EventSubtypes.ContinuallyAtPin2Low:
                    rv = TextResources.GetText(5597, "Pin2 = 1");
                    break;
                case EventSubtypes.ContinuallyAtPin2Zero:
                    rv = TextResources.GetText(5598, "Pin2 = 0");
                    break;
                case EventSubtypes.SpeedPerSecondFrom3RpmData:
                    if (sections.Length > 2)
                    {
                        // The first half of the sections holds the counts and the second half the
                        // speed limits, with a two-element header at the front. For example, 7
                        // sections give sectionLen 4, so i runs over 2 and 3 with limits taken
                        // from sections 5 and 6. An entry is skipped when it and the one before it
                        // are both "0".
                        int sectionLen = (sections.Length + 1) / 2;
                        rv = sections[0] + "sec: " + sections[1];
                        for (int i = 2; i < sectionLen; ++i)
                        {
                            if (sections[i] != "0" || sections[i - 1] != "0")
                                rv += " <" + sections[sectionLen - 1 + i] + "Kmh< " + sections[i];
                        }
                    }
                    break;
                case EventSubtypes.RpmPerSecondFrom3RpmData:
                    if (sections.Length > 2)
                    {
                        // Uses the same half-split layout as the speed case, with rpm limits in
                        // place of speed limits.
                        int sectionLen = (sections.Length + 1) / 2;
                        rv = sections[0] + "sec: " + sections[1];
                        for (int i = 2; i < sectionLen; ++i)
                        {
                            if (sections[i] != "0" || sections[i - 1] != "0")
                                rv += " <" + sections[sectionLen - 1 + i] + "rpm< " + sections[i];
                        }
                    }
                    break;
                case EventSubtypes.BarometerAspiration:
                    rv = TextResources.GetText(5599, "Wert = {0}", sections[0]);
                    break;
                default:
                    // Appends each section after the raw value. For example, "a;b" becomes "a;b a
                    // b".
                    for (int i = 0; i < sections.Length; i++)
                    {
                        rv += " " + sections[i];
                    }
                    break;
            }
            return rv;
        }
        #endregion Implementation        
    }


    /// <summary>
    /// A time span made of a start and a duration in minutes. The duration is stored as a double so
    /// that End round-trips exactly.
    /// </summary>
    public class EventElement
    {
        public int Idx;
        public DateTime Start = DateTime.MinValue;
        private double _durationMin;

        /// <summary>
        /// Truncates toward zero, so 90.9 minutes reads as 90.
        /// </summary>
        public int DurationMin => (int)_durationMin;
        public bool IsInternational { get; set; }
        public bool HasOutOfScope;
        public bool HasFerryTrain;
        public bool HasDriverDrive;
        public RestTime NeighbourWeeklyRest { get; set; }

        public EventElement()
        {
        }
        public EventElement(DateTime start, int durationInMin)
        {
            Start = start;
            _durationMin = durationInMin;
        }

        public EventElement(DateTime start, int durationInMin, int idx)
        {
            Start = start;
            _durationMin = durationInMin;
            Idx = idx;
        }

        /// <summary>
        /// Copies only the start and duration. Idx, the flags and NeighbourWeeklyRest keep their
        /// default values.
        /// </summary>
        public EventElement(EventElement element)
        {
            Start = element.Start;
            _durationMin = element._durationMin;
        }
        public EventElement(DateTime start, DateTime end)
        {
            Start = start;
            _durationMin = (end - start).TotalMinutes;
        }
        public void setEnd(DateTime end)
        {
            _durationMin = (end - Start).TotalMinutes;
        }
        public DateTime End
        {
            get
            {
                // An element starting at MaxValue stays at MaxValue. This avoids calling
                // AddMinutes, which throws when the result would pass MaxValue.
                return Start != DateTime.MaxValue ? Start.AddMinutes(_durationMin) : DateTime.MaxValue;
            }
            set
            {
                // Changes the duration rather than the start. An end before Start gives a negative
                // duration.
                _durationMin = (value - Start).TotalMinutes;
            }
        }

        public override string ToString()
        {
            return $"{Start} - {End}";
        }
    }

    public static class EventElementCollectionMethods
    {

        /// <summary>
        /// Returns the elements that overlap the day from day to day plus one: those ending inside
        /// it, starting inside it or spanning all of it. Elements that only touch a boundary from
        /// outside are left out.
        /// </summary>
        public static List<EventElement> GetElementsOfDay(this List<EventElement> list, DateTime day)
        {
            var rv = new List<EventElement>();
            DateTime dayEnd = day.AddDays(1);
            foreach (var ev in list)
            {
                if (ev.End > day && ev.End < dayEnd
                    || ev.Start > day && ev.Start < dayEnd
                    || ev.Start <= day && ev.End >= dayEnd)
                {
                    rv.Add(ev);
                }
                // Stops at the first element starting at or after the day's end, so the list has
                // to be sorted by Start.
                if (ev.Start >= dayEnd)
                    break;
            }
            return rv;
        }
        /// <summary>
        /// Like GetElementsOfDay, but each result is a copy trimmed to the day. For example, an
        /// element starting at 22:00 the day before and lasting 180 minutes becomes 00:00 to 01:00,
        /// 60 minutes. The originals are left unchanged.
        /// </summary>
        public static List<EventElement> GetElementsInDay(this List<EventElement> list, DateTime day)
        {
            var tmp = list.GetElementsOfDay(day);
            var rv = new List<EventElement>();
            DateTime dayEnd = day.AddDays(1);
            foreach (var ev in tmp)
            {
                var nev = new EventElement(ev);
                if (nev.Start < day)
                    nev = new EventElement(day, ev.End);
                if (nev.End > dayEnd)
                    nev.End = dayEnd;
                rv.Add(nev);
            }
            return rv;
        }

    }



}
