using System;
using System.Linq;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// A usage period: the time a driver card (or, without card, a vehicle unit slot) was in use in
    /// one vehicle, from insertion to withdrawal, with its odometer readings and the activity
    /// times in it. Built by the infringement rules (015, AssignUsagePeriods*) from the events;
    /// 014's DradeVik.Tplus.Roules.PeriodActivity is the older form with plain times.
    /// Times are kept as DateTimeOffset like TraficActivity's: Start/End in display time
    /// (ShowUtc, TimeZoneInfo), StartUtc/EndUtc in UTC.
    /// </summary>
    public class PeriodActivity : IComparable
    {
        private DateTimeOffset? _start;
        private DateTimeOffset? _end;
        private DateTimeOffset? _vuDataStart;
        private DateTimeOffset? _vuDataEnd;
        private int? _km;
        private string _defaultDriverName;

        public string Name;
        public SlotTypes Slot;
        /// <summary> Colour/number mark of the period in the views (driver number, alternating vehicle).</summary>
        public int Marked;
        public bool NoEnd;
        public bool NoStart;
        public bool EndOverlap;
        public bool StartOverlap;
        public bool EndKmOverlap;
        public bool StartKmOverlap;
        public bool DiskTeam;

        /// <summary> Odometer at start and end; -1 is no reading.</summary>
        public int KmAnfang = -1;
        public int KmEnde = -1;
        /// <summary> When KmAnfang was read (UTC).</summary>
        public DateTime KmStartUtc = DateTime.MinValue;

        /// <summary> The distance backed by vehicle unit data (set with VuData).</summary>
        public int VuDataKm;
        /// <summary> The distance of the vehicle unit data for the card in the second slot (044's rides-without-card
        /// table shows it); no rule of the build computes it yet.</summary>
        public int VuDataSlot2Km;
        public bool VuData;

        public TimeSpan Drive;
        public TimeSpan OutDrive;
        public TimeSpan Work;
        public TimeSpan Standby;
        public TimeSpan Pause;

        public DateTime FirstActivityUtc = DateTime.MinValue;
        public DateTime LastActivityUtc = DateTime.MinValue;
        public DateTime FirstDriveUtc = DateTime.MinValue;
        public DateTime LastDriveUtc = DateTime.MinValue;

        /// <summary> The card (driver) of the period; null for a slot without card.</summary>
        public ActuatorsIdentifications DriverActuator { get; set; }
        /// <summary> The driver looked up for the summaries (DisplayDriversSummary).</summary>
        public Driver Driver { get; set; }
        public EventSourcesIdentifications VehicleIdentity { get; set; }
        /// <summary> The event that opened the period (a card insertion, an inserted activity, a day split); null for a gap.</summary>
        public Event RefEvent { get; set; }

        public bool ShowUtc { get; private set; }
        public TimeZoneInfo TimeZoneInfo { get; private set; }

        public PeriodActivity()
        {
        }

        /// <summary>
        /// A period opened by eve (a card insertion, an inserted activity, a day split): it starts
        /// at the event, with the event's card, vehicle and odometer. An insertion before the
        /// recorded range has no known start.
        /// </summary>
        public PeriodActivity(Event eve, bool showUtc, TimeZoneInfo timeZoneInfo)
        {
            ShowUtc = showUtc;
            TimeZoneInfo = timeZoneInfo;
            RefEvent = eve;
            StartUtc = eve.DateTime;
            EndUtc = eve.DateTime;
            DriverActuator = eve.ActuatorIdentity;
            VehicleIdentity = eve.EventsourceIdentity;
            Slot = eve.ActuatorIdentity == null ? SlotTypes.NoCard : eve.IsCoDriverActivity ? SlotTypes.CoDriver : SlotTypes.Driver;
            NoStart = eve.EventSubType == EventSubtypes.CardInsertionStart_OutOfRange;
            KmAnfang = KmOf(eve);
            if (KmAnfang >= 0)
            {
                KmStartUtc = eve.DateTime;
            }
            Name = GetDriverName();
        }

        /// <summary> The gap between two periods: from the end of before to the start of after.</summary>
        public PeriodActivity(PeriodActivity before, PeriodActivity after, bool showUtc, TimeZoneInfo timeZoneInfo)
        {
            ShowUtc = showUtc;
            TimeZoneInfo = timeZoneInfo;
            StartUtc = before.EndUtc;
            EndUtc = after.StartUtc;
            KmAnfang = before.KmEnde;
            KmStartUtc = before.EndUtc;
            KmEnde = after.KmAnfang;
            VehicleIdentity = before.VehicleIdentity;
        }

        /// <summary> A copy of period (the summaries start from it and Expand it).</summary>
        public PeriodActivity(PeriodActivity period)
        {
            period.CopyTo(this);
        }

        public DateTime Start
        {
            get { return _start == null ? DateTime.MinValue : ((DateTimeOffset)_start).DateTime; }
            set { _start = TimeUtils.FromDisplayTime(value, ShowUtc, TimeZoneInfo); }
        }

        public DateTime StartUtc
        {
            get { return _start == null ? DateTime.MinValue : ((DateTimeOffset)_start).UtcDateTime; }
            set { _start = TimeUtils.FromUtcTime(value, ShowUtc, TimeZoneInfo); }
        }

        public DateTime End
        {
            get { return _end == null ? DateTime.MinValue : ((DateTimeOffset)_end).DateTime; }
            set { _end = TimeUtils.FromDisplayTime(value, ShowUtc, TimeZoneInfo); }
        }

        public DateTime EndUtc
        {
            get { return _end == null ? DateTime.MinValue : ((DateTimeOffset)_end).UtcDateTime; }
            set { _end = TimeUtils.FromUtcTime(value, ShowUtc, TimeZoneInfo); }
        }

        /// <summary>
        /// The range the vehicle's unit data covers around this period (the vehicle list marks
        /// periods the unit data does not cover); MinValue when unknown. Display time and UTC as
        /// Start/StartUtc.
        /// </summary>
        public DateTime VuDataStart
        {
            get { return _vuDataStart == null ? DateTime.MinValue : ((DateTimeOffset)_vuDataStart).DateTime; }
            set { _vuDataStart = TimeUtils.FromDisplayTime(value, ShowUtc, TimeZoneInfo); }
        }

        public DateTime VuDataStartUtc
        {
            get { return _vuDataStart == null ? DateTime.MinValue : ((DateTimeOffset)_vuDataStart).UtcDateTime; }
            set { _vuDataStart = TimeUtils.FromUtcTime(value, ShowUtc, TimeZoneInfo); }
        }

        public DateTime VuDataEnd
        {
            get { return _vuDataEnd == null ? DateTime.MinValue : ((DateTimeOffset)_vuDataEnd).DateTime; }
            set { _vuDataEnd = TimeUtils.FromDisplayTime(value, ShowUtc, TimeZoneInfo); }
        }

        public DateTime VuDataEndUtc
        {
            get { return _vuDataEnd == null ? DateTime.MinValue : ((DateTimeOffset)_vuDataEnd).UtcDateTime; }
            set { _vuDataEnd = TimeUtils.FromUtcTime(value, ShowUtc, TimeZoneInfo); }
        }

        public TimeSpan Duration
        {
            get { return EndUtc > StartUtc ? EndUtc - StartUtc : TimeSpan.Zero; }
        }

        /// <summary> The length of the period the activities are spread over (Pause is the rest).</summary>
        public TimeSpan ActivityDuration
        {
            get { return Duration; }
        }

        /// <summary>
        /// The distance: the odometer difference, 0 without an end reading, unless a distance was
        /// set (a team disc period repeating another's trip gets 0).
        /// </summary>
        public int Km
        {
            get
            {
                if (_km.HasValue)
                {
                    return _km.Value;
                }
                return KmEnde == -1 || KmAnfang == -1 ? 0 : KmEnde - KmAnfang;
            }
            set { _km = value; }
        }

        public int EventsourceId
        {
            get { return VehicleIdentity?.Id ?? -1; }
        }

        public byte[] VehicleIdentification
        {
            get { return VehicleIdentity?.Identification; }
        }

        public string VehicleName
        {
            get { return VehicleIdentity?.EventSource?.Name ?? CommonValues.UnknownName; }
        }

        /// <summary> The odometer an event carries first in its value ("km;country…"), -1 if none.</summary>
        public static int KmOf(Event eve)
        {
            string value = eve?.Value;
            if (string.IsNullOrEmpty(value))
            {
                return -1;
            }
            int km;
            return int.TryParse(value.Split(';')[0], out km) && km >= 0 ? km : -1;
        }

        /// <summary> The name shown for the driver slot: the card's, else the default set, else unknown.</summary>
        public string GetDriverName()
        {
            if (DriverActuator != null && !string.IsNullOrEmpty(DriverActuator.Name))
            {
                return DriverActuator.Name;
            }
            return _defaultDriverName ?? CommonValues.UnknownName;
        }

        public void SetDefaultDriverName(string name)
        {
            _defaultDriverName = name;
            Name = GetDriverName();
        }

        /// <summary> Names the period by its driver (vehicle view) or by its vehicle (driver view).</summary>
        public void SetName(bool byDriver)
        {
            Name = byDriver ? GetDriverName() : VehicleName;
        }

        public void SetVehicle(Event eve)
        {
            VehicleIdentity = eve.EventsourceIdentity;
        }

        /// <summary>
        /// Ends the period at eve, with the event's odometer when it has one. A withdrawal outside
        /// the recorded range leaves the real end unknown. True when the period then has a length
        /// (a period ended where it started is not kept).
        /// </summary>
        public bool TerminateActivity(Event eve)
        {
            if (eve == null)
            {
                return false;
            }
            EndUtc = eve.DateTime;
            int km = KmOf(eve);
            if (km >= 0 && (eve.IsCardWithdraw || eve.IsCardInsert))
            {
                KmEnde = km;
            }
            if (eve.EventSubType == EventSubtypes.CardWithdrawal_OutOfRange)
            {
                NoEnd = true;
            }
            if (VehicleIdentity == null)
            {
                VehicleIdentity = eve.EventsourceIdentity;
            }
            return EndUtc > StartUtc;
        }

        /// <summary>
        /// Takes the odometer of a place event (begin/end of day place, "km;country"): the start
        /// reading when the period has none, else the end reading. False for other events.
        /// </summary>
        public bool SetKmFromPlace(Event place)
        {
            if (place == null || !place.IsPlace)
            {
                return false;
            }
            int km = KmOf(place);
            if (km < 0)
            {
                return false;
            }
            if (KmAnfang < 0)
            {
                KmAnfang = km;
                KmStartUtc = place.DateTime;
            }
            else
            {
                KmEnde = km;
            }
            return true;
        }

        /// <summary>
        /// Marks the period as backed by vehicle unit data when it reaches into eve's day; false
        /// for a period wholly before that day (the caller stops there).
        /// </summary>
        public bool SetVuDataTrue(Event eve)
        {
            if (EndUtc < eve.DateTime.Date)
            {
                return false;
            }
            VuData = true;
            VuDataKm = Km;
            return true;
        }

        /// <summary>
        /// The period continuing this one after a day split: same card, vehicle and slot, from this
        /// end on, with this end odometer as start reading.
        /// </summary>
        public PeriodActivity CloneNextPeriod()
        {
            var next = new PeriodActivity
            {
                ShowUtc = ShowUtc,
                TimeZoneInfo = TimeZoneInfo,
                Name = Name,
                Slot = Slot,
                DiskTeam = DiskTeam,
                DriverActuator = DriverActuator,
                Driver = Driver,
                VehicleIdentity = VehicleIdentity,
                RefEvent = RefEvent,
                _defaultDriverName = _defaultDriverName,
                KmAnfang = KmEnde >= 0 ? KmEnde : KmAnfang,
                KmStartUtc = KmEnde >= 0 ? EndUtc : KmStartUtc
            };
            next.StartUtc = EndUtc;
            next.EndUtc = EndUtc;
            return next;
        }

        public PeriodActivity Clone()
        {
            return new PeriodActivity(this);
        }

        /// <summary>
        /// Widens this period over other (same driver or vehicle): the earlier start, the later
        /// end, the outer odometer readings, and the summed times and distances.
        /// </summary>
        public void Expand(PeriodActivity other)
        {
            int km = Km + other.Km;
            if (other.StartUtc < StartUtc)
            {
                StartUtc = other.StartUtc;
                NoStart = other.NoStart;
                if (other.KmAnfang >= 0)
                {
                    KmAnfang = other.KmAnfang;
                    KmStartUtc = other.KmStartUtc;
                }
            }
            if (other.EndUtc > EndUtc)
            {
                EndUtc = other.EndUtc;
                NoEnd = other.NoEnd;
                if (other.KmEnde >= 0)
                {
                    KmEnde = other.KmEnde;
                }
            }
            _km = km;
            VuDataKm += other.VuDataKm;
            VuData |= other.VuData;
            Drive += other.Drive;
            OutDrive += other.OutDrive;
            Work += other.Work;
            Standby += other.Standby;
            Pause += other.Pause;
            FirstActivityUtc = Earliest(FirstActivityUtc, other.FirstActivityUtc);
            FirstDriveUtc = Earliest(FirstDriveUtc, other.FirstDriveUtc);
            LastActivityUtc = other.LastActivityUtc > LastActivityUtc ? other.LastActivityUtc : LastActivityUtc;
            LastDriveUtc = other.LastDriveUtc > LastDriveUtc ? other.LastDriveUtc : LastDriveUtc;
            DiskTeam |= other.DiskTeam;
        }

        private static DateTime Earliest(DateTime a, DateTime b)
        {
            if (a == DateTime.MinValue)
            {
                return b;
            }
            return b == DateTime.MinValue || a < b ? a : b;
        }

        /// <summary> Same card: the same identification entry, else the same card name.</summary>
        public bool IsSameDriverActuator(ActuatorsIdentifications actuator, string actuatorName)
        {
            if (DriverActuator == null || actuator == null)
            {
                return DriverActuator == null && actuator == null;
            }
            if (DriverActuator.Id == actuator.Id && DriverActuator.Id >= 0)
            {
                return true;
            }
            return !string.IsNullOrEmpty(actuatorName) && DriverActuator.Name == actuatorName;
        }

        public bool IsSameDriverActuator(PeriodActivity other)
        {
            return IsSameDriverActuator(other.DriverActuator, other.DriverActuator?.Name);
        }

        /// <summary> Same vehicle: the same identification, else the same vehicle name.</summary>
        public bool IsSameVehicle(PeriodActivity other)
        {
            if (VehicleIdentification != null && other.VehicleIdentification != null)
            {
                return VehicleIdentification.SequenceEqual(other.VehicleIdentification);
            }
            return VehicleName == other.VehicleName;
        }

        public int CompareTo(object o)
        {
            return StartUtc.CompareTo(((PeriodActivity)o).StartUtc);
        }

        private void CopyTo(PeriodActivity target)
        {
            target.ShowUtc = ShowUtc;
            target.TimeZoneInfo = TimeZoneInfo;
            target._start = _start;
            target._end = _end;
            target._vuDataStart = _vuDataStart;
            target._vuDataEnd = _vuDataEnd;
            target._km = _km;
            target._defaultDriverName = _defaultDriverName;
            target.Name = Name;
            target.Slot = Slot;
            target.Marked = Marked;
            target.NoEnd = NoEnd;
            target.NoStart = NoStart;
            target.EndOverlap = EndOverlap;
            target.StartOverlap = StartOverlap;
            target.EndKmOverlap = EndKmOverlap;
            target.StartKmOverlap = StartKmOverlap;
            target.DiskTeam = DiskTeam;
            target.KmAnfang = KmAnfang;
            target.KmEnde = KmEnde;
            target.KmStartUtc = KmStartUtc;
            target.VuDataKm = VuDataKm;
            target.VuDataSlot2Km = VuDataSlot2Km;
            target.VuData = VuData;
            target.Drive = Drive;
            target.OutDrive = OutDrive;
            target.Work = Work;
            target.Standby = Standby;
            target.Pause = Pause;
            target.FirstActivityUtc = FirstActivityUtc;
            target.LastActivityUtc = LastActivityUtc;
            target.FirstDriveUtc = FirstDriveUtc;
            target.LastDriveUtc = LastDriveUtc;
            target.DriverActuator = DriverActuator;
            target.Driver = Driver;
            target.VehicleIdentity = VehicleIdentity;
            target.RefEvent = RefEvent;
        }
    }
}
