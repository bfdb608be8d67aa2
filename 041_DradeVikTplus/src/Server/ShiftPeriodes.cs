using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using global::Tplus.Server.CommonInfringments;
#if TPLUS_SQLSERVER // the SQL Server CLR assembly's own entities; the client build (015's engine) runs on 034's
using global::Tplus.SQLServer.Entities;
using global::Tplus.SQLServer.Entities.Collections;
#else
using DradeVik.Tplus.Entities.Collections;
#endif
using DradeVik.Tplus.Entities.Interfaces;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Diagnostics;
using Microsoft.SqlServer.Server;
using DradeVik.Tplus.Data;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Server
{
    public class ShiftPeriodes
    {
        LawInterpretationParameters _params;
        const int EventPreloadDays = 22;
        const int EventPostloadDays = 22;

        /// <summary>
        /// Loads 22 days of events before the start; clamped to the SQL Server minimum date so that
        /// the DateTime stays valid.
        /// </summary>
        public static DateTime ShiftPreloadBack(DateTime start)
        {
            // wir wollen vor dem Schichtberechnungsanfang noch Vortagesinformationen haben
            if (start > SqlDateTime.MinValue.Value.AddDays(EventPreloadDays))
                return start.AddDays(-EventPreloadDays);
            return SqlDateTime.MinValue.Value;
        }

        /// <summary>
        /// Clamped to DateTime.MaxValue so that adding 22 days cannot overflow.
        /// </summary>
        public static DateTime ShiftPostloadForward(DateTime end)
        {
            // wir wollen nach dem Schichtberechnungsende noch Nachtagsinformationen haben
            if (end < DateTime.MaxValue.AddDays(-EventPostloadDays))
                return end.AddDays(EventPostloadDays);
            return DateTime.MaxValue;
        }

        long _idDriver;
        NationNumeric _driverCountry;
        IDriverEventsCursor _events;
        List<EventElement> _pauses = new List<EventElement>();
        List<EventElement> _ferryTrains = new List<EventElement>();
        DateTime _firstNoPauseEvent;
        DateTime _startCalculation;
        SqlConnection _conn;

        DriverDayShiftSplit _preDailyValueCorrection;
        DriverDayShiftSplit _preRunningSumsCorrection;
        DriverDayShiftSplit _postDailyValueCorrection;
        DriverDayShiftSplit _postRunningSumsCorrection;

        internal List<RestTime> DriverRestTimes { get; set; }
        internal List<DriverDayShiftItem> ShiftItems { get; set; }
        internal List<DriverDayShiftSplit> ShiftDaySplits { get; set; }

        public ShiftPeriodes(List<Event> events, long idDriver,
            DateTime startCalculation, GaltaFen.DataContract.TachoGroups.NationNumeric driverCountry, SqlConnection conn = null)
        {
            _params = new LawInterpretationParameters();
            _params.Rulename = Laws.EU_561_2006;
            _idDriver = idDriver;
            _driverCountry = driverCountry; 
            _events = new EventsCollection(events);
            _startCalculation = startCalculation;
            _conn = conn;
        }

#if !TPLUS_SQLSERVER // in the SQL Server CLR assembly the constructor above takes these events
        /// <summary>
        /// The same over the saldo engine's events (EventLoaderServer.LoadDriverEvents).
        /// </summary>
        public ShiftPeriodes(List<global::Tplus.SQLServer.Entities.Event> events, long idDriver,
            DateTime startCalculation, GaltaFen.DataContract.TachoGroups.NationNumeric driverCountry, SqlConnection conn = null)
            : this(new List<Event>(), idDriver, startCalculation, driverCountry, conn)
        {
            _events = new global::Tplus.SQLServer.Entities.Collections.EventsCollection(events);
        }
#endif

        internal void Calculate(DateTime start, DateTime end, DBTimeZone _dbtz, long _actuator, Driver_day_activity_detailsTbl _activities, bool isOfScopeStart)
        {
            // berechnet die Fahrer - Tagesschichtgrenzen
            DriverRestTimes = CalcDriverRestTimes(isOfScopeStart);

            // bildet die Linien, wann der Fahrer einen Tag beginnt / endet
            ShiftItems = BuildShift(_dbtz, start.AddDays(-1), end.AddDays(1), _activities);
        }

        internal List<EventElement> BuildDrivePeriods(DateTime from, DateTime to, DateTime firstDayStart, bool isPoliceControlIxvoVia = false)
        {
            var restTimes = DriverRestsCalculation.CalcDriverRestTimes(_events, _params, _pauses, _ferryTrains, from, to, firstDayStart, _driverCountry, out _firstNoPauseEvent,
                isPoliceControlIxvoVia, false);
            var drivePeriods = DriverRestsCalculation.BuildDrivePeriods(restTimes, _params, _firstNoPauseEvent);
            return drivePeriods;
        }

        internal List<RestTime> CalcDriverRestTimes(bool isOfScopeStart = false)
        {
            return DriverRestsCalculation.CalcDriverRestTimes(_events, _params, _pauses, _ferryTrains, SqlDateTime.MinValue.Value, DateTime.MaxValue, SqlDateTime.MinValue.Value, _driverCountry,
                out _firstNoPauseEvent, false, isOfScopeStart);
        }

        public void Test(string text)
        {
            if (_conn == null)
                return;
            using (var cmd = _conn.CreateCommand())
            {
                cmd.CommandText = @"
 insert into t_debug(at, msg) values(getdate(), 'test: 1 ' + @text)";
                cmd.Parameters.AddWithValue("@text", (object)text ?? string.Empty);
                cmd.ExecuteNonQuery();
            }
        }

        public bool IsArbZG_DE { get; set; }

        /// <summary>
        /// Switches to the Swiss rules. A self-driver gets 24 h of ordinary weekly rest instead of
        /// 32 h; the reduced weekly rest is 20 h, and the maximum week is 288 h (12 days).
        /// </summary>
        public void ChSetArv2(bool isSelfDriver)
        {
            bool hasHandlungsspielraum = isSelfDriver;
            _params.WeekRestOrdinary = hasHandlungsspielraum
                ? TimeSpan.FromHours(24)
                : TimeSpan.FromHours(32);
            _params.WeekRestReduced = TimeSpan.FromHours(20);
            _params.WeekMaxDuration = TimeSpan.FromHours(288);
            _params.Rulename = Laws.CH_ARV2_98;
        }

        public static void BuildPauses(IDriverEventsCursor events, List<EventElement> ferryTrains, List<EventElement> pauses, ref DateTime firstNoPauseEvent,
            LawInterpretationParameters lawparams, DateTime from, DateTime to, bool isOfScopeStart, bool isForVehicleView = false, NationNumeric? driverCountry = null)
        {
            events.MoveFirst(from);
            var lastEve = events.GetActual();
            var eve = events.GetNext();
            if (eve == null || lastEve == null)
                return;

            firstNoPauseEvent = SqlDateTime.MinValue.Value;
            var state = PState.rest;
            var lastState = PState.rest;
            var prevState = PState.rest;
            int workSum = 0;
            var pause = new EventElement(SqlDateTime.MinValue.Value, 0) { HasOutOfScope = isOfScopeStart };
            var lastPause = new EventElement(SqlDateTime.MinValue.Value, 5400);
            Tplus.Entities.Interfaces.IDriverEvent ferryTrain = null;

            // Single pass over events from the start time: lastEve is the last event that set the
            // state, eve is the next one looked at. A pause is closed and checked whenever the
            // state changes.
            while (lastEve.DateTime < to && eve != null)
            {
                if (eve.EventSubType == EventSubtypes.FerryTrainPassageBegin ||
                    eve.EventSubType == EventSubtypes.FerryTrainPassageEnd ||
                    eve.EventSubType == EventSubtypes.FerryTrainPassageManual)
                {
                    if (!events.GetEventsWithSameDateTime(eve.DateTime).Exists(x => x.EventSubType == EventSubtypes.FerryTrainPassageManualDelete))
                    {
                        ferryTrain = eve;
                        ferryTrains.Add(new EventElement(eve.DateTime, 0));
                    }
                }
                if (eve.HasPositionInfo && driverCountry.HasValue)
                    pause.IsInternational = IsEventPositionInternationalFreightTransport(eve, driverCountry);

                if (!eve.IsActivityRelevant || eve.EventSubType == EventSubtypes.TimaStamp || isForVehicleView && eve.IsSlot2)
                {
                    eve = events.GetNext();
                    continue;
                }

                // Sekunden abschneiden, außer beim Fahrzeug-Letztbenutzung um 23:59:59
                if (lastEve.EventSubType != EventSubtypes.VehicleLastUse || lastEve.DateTime.Hour != 23 ||
                    lastEve.DateTime.Minute != 59 || lastEve.DateTime.Second != 59)
                    lastEve.DateTime = lastEve.DateTime.AddSeconds(-lastEve.DateTime.Second);
                if (eve.EventSubType != EventSubtypes.VehicleLastUse || eve.DateTime.Hour != 23 ||
                    eve.DateTime.Minute != 59 || eve.DateTime.Second != 59)
                    eve.DateTime = eve.DateTime.AddSeconds(-eve.DateTime.Second);

                if (lastEve.IsDrive || eve != null && eve.IsDrive)
                    pause.HasDriverDrive = true;
                if (lastEve.IsScope || eve != null && eve.IsScope)
                    pause.HasOutOfScope = true;

                // Events at 23:59:59 and removed non-manual activities at exactly midnight are
                // day-end markers and must not split a pause.
                if (eve.DateTime.TimeOfDay == new TimeSpan(23, 59, 59) ||
                    eve.DateTime == eve.DateTime.Date && eve.IsRemovedActivity && !eve.IsManualActivity)
                {
                    eve = events.GetNext();
                    continue;
                }

                // Events in the same minute as lastEve are never used for a state change. They may
                // only take lastEve's place, as SkipSameTimeEvent decides.
                if (eve.DateTime.Date == lastEve.DateTime.Date && eve.DateTime.Hour == lastEve.DateTime.Hour &&
                    eve.DateTime.Minute == lastEve.DateTime.Minute)
                {
                    bool shiftEvent;
                    var skip = SkipSameTimeEvent(eve, lastEve, out shiftEvent);
                    if (shiftEvent)
                        lastEve = eve;
                    if (skip)
                    {
                        eve = events.GetNext();
                        continue;
                    }
                }

                if (lastEve.IsPause ||
                    lastEve.IsRemovedActivity && !lastEve.IsManualActivity && lastEve.EventType != EventTypes.Vehicle ||
                    lastEve.IsActivityEnding(true) || lastEve.EventSubType == EventSubtypes.CardWithdrawalSlot2)
                {
                    state = PState.rest;
                    lastPause.Start = lastEve.DateTime;
                }
                if (lastEve.IsInsertedActivity || lastEve.IsManualActivity)
                {
                    if (lastEve.IsWork)
                    {
                        state = PState.work;
                        if (firstNoPauseEvent == SqlDateTime.MinValue.Value)
                            firstNoPauseEvent = lastEve.DateTime;
                    }
                    else if (lastEve.IsDrive || lastEve.IsStandby)
                    {
                        state = PState.noRest;
                        if (firstNoPauseEvent == SqlDateTime.MinValue.Value)
                            firstNoPauseEvent = lastEve.DateTime;
                    }
                }

                if (state != lastState)
                {
                    pause.setEnd(lastEve.DateTime);
                    // With the work-break option, short work after a rest is added to workSum. A
                    // pause plus that work counts once the sum reaches PeriodeBreakWork, and with
                    // the midnight option only if it spans midnight.
                    if (lawparams.OptionPeriodeBreakWork && lastState == PState.work)
                    {
                        if (pause.DurationMin + workSum >= lawparams.PeriodeBreakWork.TotalMinutes &&
                            (!lawparams.OptionPeriodeBreakMidnight || pause.Start.Date < pause.Start.AddMinutes(pause.DurationMin + workSum).Date) &&
                            lastPause.Start < DateTime.MaxValue)
                        {
                            if (workSum > 0 && pauses.Count > 0)
                            {
                                var lastAdded = pauses[pauses.Count - 1];
                                // The pause is widened by the work time, but never back into the
                                // pause added before it. If it would overlap, it starts at that
                                // pause's end instead.
                                if (lastAdded.End <= pause.Start.AddMinutes(-workSum))
                                {
                                    pause.Start = pause.Start.AddMinutes(-workSum);
                                }
                                else
                                    pause.Start = lastAdded.End;
                            }
                            // A ferry or train event within 10 minutes of the pause marks the
                            // pause as having a ferry or train crossing.
                            if (ferryTrain != null && ferryTrain.DateTime.AddMinutes(10) >= pause.Start &&
                                ferryTrain.DateTime.AddMinutes(-10) <= pause.End)
                                pause.HasFerryTrain = true;
                            pauses.Add(pause);
                            workSum = 0;
                        }
                        workSum += pause.DurationMin;
                    }
                    else if (lastState == PState.rest)
                    {
                        if (pause.DurationMin >= lawparams.PeriodeBreakMinPause.TotalMinutes)
                        {
                            if (ferryTrain != null && ferryTrain.DateTime.AddMinutes(10) >= pause.Start &&
                                ferryTrain.DateTime.AddMinutes(-10) <= pause.End)
                                pause.HasFerryTrain = true;
                            if (lastPause.Start < DateTime.MaxValue)
                            {
                                pauses.Add(pause);
                                workSum = 0;
                            }
                        }
                    }
                    pause = new EventElement(lastEve.DateTime, eve.DateTime) { IsInternational = pause.IsInternational };
                    prevState = lastState;
                    lastState = state;
                }
                if (lastEve.IsDrive || lastEve.IsStandby)
                    workSum = 0;
                if (eve != null &&
                    (eve.IsInsertedActivity && (eve.IsWork || eve.IsDrive || eve.IsStandby) ||
                     eve.IsPause || eve.IsRemovedActivity || eve.IsActivityEnding(true) ||
                     eve.EventSubType == EventSubtypes.CardWithdrawalSlot2))
                    lastEve = eve;
                eve = events.GetNext();
            }

            // Handles the still open trailing rest. With no activity after it, the rest is given a
            // 10-day end so that it counts as a full rest.
            if (lastState == PState.rest && prevState == PState.rest)
            {
                lastPause.Start = pause.Start;
                if (ferryTrain != null && ferryTrain.DateTime.AddMinutes(10) >= pause.Start &&
                    ferryTrain.DateTime.AddMinutes(-10) <= pause.End)
                    pause.HasFerryTrain = true;
                if (lastPause.Start != SqlDateTime.MinValue.Value)
                    pauses.Add(lastPause);
            }
            if (lastState == PState.rest)
            {
                if (lastEve.IsInsertedActivity && (lastEve.IsDrive || lastEve.IsWork || lastEve.IsStandby))
                {
                    pause.setEnd(lastEve.DateTime);
                    pauses.Add(pause);
                }
                else
                {
                    pause.End = pause.Start.AddDays(10);
                    if (pause.Start != SqlDateTime.MinValue.Value)
                        pauses.Add(pause);
                }
            }
            else if (lastPause.End != lastEve.DateTime || lastState == PState.noRest)
            {
                // When ending in work or drive, a 90-minute pause (5400 s) starting at the last
                // event is added as a closing boundary.
                pause = new EventElement(lastEve.DateTime, 5400);
                pauses.Add(pause);
            }

            // aneinanderliegende Pausen zusammenfassen
            for (int i = 1; i < pauses.Count; i++)
            {
                if (pauses[i].Start == pauses[i - 1].End)
                {
                    pauses[i - 1].End = pauses[i].End;
                    pauses.RemoveAt(i);
                    i--;
                }
            }
        }

        static bool IsEventPositionInternationalFreightTransport(Tplus.Entities.Interfaces.IDriverEvent eve,
            NationNumeric? driverCountry)
        {
            var isInternational = false;
            if (eve.HasPositionInfo && driverCountry.HasValue &&
                eve.EventSourceVehicleType == 0 &&
                eve.EventSourceCountryOfEstablishment != 0 &&
                eve.EventSourceCountryOfEstablishment != NationNumeric.UNK2 &&
                eve.EventSourceCountryOfEstablishment != NationNumeric.EC)
                if (string.IsNullOrEmpty(eve.MapsCountriesId))
                {
                    var countryCode = EventBase.GetCountryCodeFromEventValue(eve.Value, eve.EventType);
                    NationNumeric currentCountry;
                    if (!string.IsNullOrEmpty(countryCode) && Utils.EnumTryParse(countryCode, out currentCountry))
                        isInternational = IsInternational(currentCountry, driverCountry, eve.EventSourceCountryOfEstablishment);
                }
                else
                {
                    var currentNation = NationCodes.GetNationNumeric(eve.MapsCountriesId);
                    if (currentNation != null)
                        isInternational = IsInternational(currentNation.Value, driverCountry,
                            eve.EventSourceCountryOfEstablishment);
                }
            return isInternational;
        }

        static bool IsInternational(NationNumeric currentCountry, NationNumeric? driverCountry, NationNumeric eventSourceCountryOfEstablishment)
        {
            // International only when the current country is neither the driver's country nor the
            // vehicle's country of establishment; driverCountry must have a value.
            return (currentCountry != driverCountry.Value) &&
                   (currentCountry != eventSourceCountryOfEstablishment);
        }

        internal enum PState { rest, work, noRest, drive };

        // skips some events which are not definitely to split the pauses
        static bool SkipSameTimeEvent(Tplus.Entities.Interfaces.IDriverEvent eve, Tplus.Entities.Interfaces.IDriverEvent lastEve, out bool shiftEvent)
        {
            // Always returns true: an event in the same minute is always skipped. Only shiftEvent
            // varies.
            const bool SkipEvent = true;
            shiftEvent = false;
            // Ausnahme, aber Zwangsnachbehandlung muss ganz hinten sein
            if (eve.DateTime.Second == lastEve.DateTime.Second && eve.EventType == EventTypes.ManualCorrection &&
                lastEve.EventType != EventTypes.ManualCorrection)
                shiftEvent = true;
            if (lastEve.EventSubType == EventSubtypes.TimaWorkContinued && eve.IsTima)
                shiftEvent = true;
            // Aktivität gleichzeitig wie Sonderaktivitäten
            if ((lastEve.EventSubType != EventSubtypes.TimaWorkContinued) &&
                ((eve.IsInsertedActivity && (eve.IsWork || eve.IsDrive || eve.IsStandby)) ||
                 (eve.IsPause || eve.IsRemovedActivity || eve.IsActivityEnding(true) ||
                  eve.EventSubType == EventSubtypes.CardWithdrawalSlot2 ||
                  eve.EventSubType == EventSubtypes.VehicleLastUse)))
                shiftEvent = true;
            return SkipEvent;
        }

        private List<DriverDayShiftItem> BuildShift(DBTimeZone dbtz, DateTime from, DateTime to, Driver_day_activity_detailsTbl activities)
        {
            ShiftItems = new List<DriverDayShiftItem>(DriverRestTimes.Count * 2);
            ShiftDaySplits = new List<DriverDayShiftSplit>((int)(to - from).TotalDays * 2 + 100);
            _preDailyValueCorrection = null;
            _preRunningSumsCorrection = null;
            _postDailyValueCorrection = null;
            _postRunningSumsCorrection = null;
            DriverDayShiftItem shift = null;
            RestTime lastRst = null;
            var endCutoff = SqlDateTime.MinValue.Value;
            var startCutoff = endCutoff;
            var activityIndex = 0;
            foreach (var rst in DriverRestTimes)
            {
                var firstDayStart = dbtz.UtcToTz(_firstNoPauseEvent);
                var start = dbtz.UtcToTz(rst.Start);
                var end = dbtz.UtcToTz(rst.End);
                if (rst.itype == RestTime.RestType.ISplited)
                    start = dbtz.UtcToTz(rst.Interuption1End);
                // Seconds are dropped so that boundaries line up with the minute-based activity
                // rows.
                if (end.Second > 0)
                    end = end.AddSeconds(-end.Second);
                if (start.Second > 0)
                    start = start.AddSeconds(-start.Second);

                // Rest times with a start before 1970 or ending before the window are not turned
                // into shifts. They only set the cutoffs, so the next valid rest has a previous
                // boundary to start its shift from; endCutoff is set one minute before the first
                // working day.
                if (start < new DateTime(1970, 1, 1) || end < from)       // ungültige Werte überlaufen - 19.01.2038
                {
                    var nullen = firstDayStart.Date.AddMinutes(-1);
                    lastRst = rst;
                    endCutoff = nullen;
                    startCutoff = end;
                }
                else
                {
                    // Rest times are processed in time order; once the previous boundary lies
                    // beyond the window, later rests cannot add shifts.
                    if (endCutoff > to)
                        break;
                    // Fault rests shorter than the minimum break are ignored as shift boundaries,
                    // so the shift runs on across them.
                    if (rst.itype != RestTime.RestType.IFault && rst.itype != RestTime.RestType.IFaultTeam || rst.TotalDuration >= _params.PeriodeBreakMin)
                    {
                        DriverDayShiftItem splittingInterim = null;
                        if (lastRst != null)
                        {
                            // hier erzeugen wir ginge Zwischenaktivitäten mit Mitternacht
                            if (endCutoff > new DateTime(1970, 1, 1)) // ungültige Werte überlaufen - 19.01.2038
                            {
                                // The rest between two shifts is cut into one rest item per
                                // calendar day. The 10 ms offsets keep these rest items from
                                // touching the shift boundaries at both ends.
                                while (endCutoff.Date < startCutoff.Date)
                                {
                                    var next = endCutoff.Date.AddDays(1);
                                    splittingInterim = new DriverDayShiftItem(_idDriver, dbtz.TzIndex, endCutoff.AddMilliseconds(10), next);
                                    splittingInterim.IsRest = true;
                                    splittingInterim.HasDriverDrive = lastRst.HasDriverDrive;
                                    splittingInterim.HasFerryTrain = lastRst.HasFerryTrain;
                                    splittingInterim.HasOutOfScope = lastRst.HasOutOfScope;
                                    if (splittingInterim.DurationMin > 0)
                                        activityIndex = FillSplit(splittingInterim, activityIndex, activities, from, to);
                                    endCutoff = next;
                                }
                                splittingInterim = new DriverDayShiftItem(_idDriver, dbtz.TzIndex, endCutoff.AddMilliseconds(10), startCutoff.AddMilliseconds(-10));
                                splittingInterim.IsRest = true;
                                splittingInterim.HasDriverDrive = lastRst.HasDriverDrive;
                                splittingInterim.HasFerryTrain = lastRst.HasFerryTrain;
                                splittingInterim.HasOutOfScope = lastRst.HasOutOfScope;
                                if (splittingInterim.DurationMin > 0)
                                    activityIndex = FillSplit(splittingInterim, activityIndex, activities, from, to);
                            }
                            shift = new DriverDayShiftItem(_idDriver, dbtz.TzIndex, startCutoff, start);
                            shift.HasDriverDrive = lastRst.HasDriverDrive;
                            shift.HasFerryTrain = lastRst.HasFerryTrain;
                            shift.HasOutOfScope = lastRst.HasOutOfScope;
                        }
                        else
                            shift = new DriverDayShiftItem(_idDriver, dbtz.TzIndex, firstDayStart, start);
                        if (shift.DurationMin > 0)
                            activityIndex = FillSplit(shift, activityIndex, activities, from, to);
                        lastRst = rst;
                        endCutoff = start;
                        startCutoff = end;
                    }
                }
            }

            // Korrekturen müssen nach den normalen Tagesschichten kommen
            CheckedAddSplit(_preDailyValueCorrection, from, to);
            CheckedAddSplit(_preRunningSumsCorrection, from, to);
            CheckedAddSplit(_postDailyValueCorrection, from, to);
            CheckedAddSplit(_postRunningSumsCorrection, from, to);

            return ShiftItems;
        }

        private int FillSplit(DriverDayShiftItem shift, int activityindex, Driver_day_activity_detailsTbl activities, DateTime from, DateTime to)
        {
            // Shifts longer than Int16.MaxValue minutes (about 22.7 days) are skipped, because the
            // durations are handled as short.
            if (shift.DurationMin > Int16.MaxValue)         // ungültige Werte überlaufen
                return activityindex;


            var start = shift.StartDay;
            var end = shift.EndDay;

            // presum collects everything of the shift, postsum collects the day splits already
            // handled. Example: a shift from 20:00 to 06:00 with 180 minutes on day 1 and 300 on
            // day 2 gives presum 480; after day 1, presum holds 300 and postsum holds 180.
            var presum = new DriverDayShiftSplit(shift, shift.StartDay, DriverDayShiftSplit.SplitTypes.PreSum);
            var preDaily = new DriverDayShiftSplit(shift, shift.StartDay, DriverDayShiftSplit.SplitTypes.PreDaily);
            var preDailyTemp = new List<DriverDayShiftSplit>(3);


            var postsum = new DriverDayShiftSplit(shift, shift.StartDay, DriverDayShiftSplit.SplitTypes.PostSum);

            // Activities must be ordered by time: the index resumes where the previous shift
            // stopped, so earlier rows are skipped with continue and the loop breaks at the first
            // row starting at or after the shift end. The returned index is fed into the next
            // FillSplit call.
            for (; activityindex < activities.Count; activityindex++)
            {
                var activity = activities[activityindex];
                if (activity.Day_date.AddMinutes(activity.Mt_to) <= shift.Start)
                    continue; // vor Schichtbeginn
                if (activity.Day_date.AddMinutes(activity.Mt_from) >= shift.End)
                    break; // nach Schichtende
                
                // irgend etwas Relevantes!
                if (activity.Day_date > preDaily.Day)
                {
                    preDailyTemp.Add(preDaily);
                    preDaily = new DriverDayShiftSplit(shift, activity.Day_date, DriverDayShiftSplit.SplitTypes.PreDaily);
                }
                AddCorrectionDetail(shift, (short)activity.Mt_duration, activity.Activity);
                AddCorrectionDetail(preDaily, (short)activity.Mt_duration, activity.Activity);
                AddCorrectionDetail(presum, (short)activity.Mt_duration, activity.Activity);
            }
            preDailyTemp.Add(preDaily);

            // die normalen Tagesschichten
            if (shift.Start >= from && shift.End <= to)
                ShiftItems.Add(shift);

            // Korrekturen für die Tage dazwischen

            foreach (var split in preDailyTemp)
            {
                // alle Korrekturen auf den Startwert des ersten Datensatzes bringen
                CheckedAddSplit(_preDailyValueCorrection, from, split.Day.AddDays(-1)); // erst den jeweils vorherigen Tag, eventuelle Korretkuren eintragen
                CheckedAddSplit(_preRunningSumsCorrection, from, split.Day.AddDays(-1));
                CheckedAddSplit(_postDailyValueCorrection, from, split.Day.AddDays(-1));
                CheckedAddSplit(_postRunningSumsCorrection, from, split.Day.AddDays(-1));

                // A correction split is replaced only when its day is earlier than the current
                // split's day. Shifts ending and starting on the same day therefore add into the
                // same correction entry.
                if (_preDailyValueCorrection == null || _preDailyValueCorrection.Day < split.Day)
                    _preDailyValueCorrection = new DriverDayShiftSplit(shift, split.Day, DriverDayShiftSplit.SplitTypes.PreDaily);
                if (_preRunningSumsCorrection == null || _preRunningSumsCorrection.Day < split.Day)
                    _preRunningSumsCorrection = new DriverDayShiftSplit(shift, split.Day, DriverDayShiftSplit.SplitTypes.PreSum);
                if (_postDailyValueCorrection == null || _postDailyValueCorrection.Day < split.Day)
                    _postDailyValueCorrection = new DriverDayShiftSplit(shift, split.Day, DriverDayShiftSplit.SplitTypes.PostDaily);
                if (_postRunningSumsCorrection == null || _postRunningSumsCorrection.Day < split.Day)
                    _postRunningSumsCorrection = new DriverDayShiftSplit(shift, split.Day, DriverDayShiftSplit.SplitTypes.PostSum);

                // die Korrekturen für die Änderung des Starttages
                if (start < _startCalculation && split.Day == _startCalculation)
                {
                    var preStart = new DriverDayShiftSplit(shift, split.Day, DriverDayShiftSplit.SplitTypes.PreStart);
                    SubstractTo(preStart, presum);
                    CheckedAddSplit(preStart, from, to);

                    var postStart = new DriverDayShiftSplit(shift, split.Day, DriverDayShiftSplit.SplitTypes.PostStart);
                    AddTo(postStart, postsum);
                    CheckedAddSplit(postStart, from, to);
                }

                // zum Schluß: vom letzten Tagessplit weigerechnen
                SubstractTo(presum, split); // wir wollen nur die prä-Delta

                // Vorlage nicht änderen
                if (split.Day != start || split.Day != end)
                {
                    if (split.Day == start)
                    {
                        AddTo(_preDailyValueCorrection, presum);
                        AddTo(_preRunningSumsCorrection, presum);
                        SubstractTo(_postDailyValueCorrection, split);
                        SubstractTo(_postRunningSumsCorrection, split);
                    }
                    else if (split.Day == end)
                    {
                        SubstractTo(_preDailyValueCorrection, split);
                        AddTo(_postDailyValueCorrection, postsum);
                    }
                    else
                    {
                        SubstractTo(_preDailyValueCorrection, split);
                        AddTo(_preRunningSumsCorrection, presum);
                        SubstractTo(_postDailyValueCorrection, split);
                        SubstractTo(_postRunningSumsCorrection, split);
                        SubstractTo(_postRunningSumsCorrection, postsum);
                    }
                }
                // postsum must grow only after the corrections of this day, because they refer to
                // the days already handled before it.
                AddTo(postsum, split); // nach dem letzten Datensatz hinzufügen
            }

            return activityindex;
        }

        private bool CheckedAddSplit(DriverDayShiftSplit split, DateTime from, DateTime to)
        {
            // Splits that are empty, all zero or outside the day range of from..to are never
            // stored; the return value shows whether the split was added.
            if (split == null || split.IsZero || split.Day < from.Date || split.Day > to.Date)
                return false;
            ShiftDaySplits.Add(split);
            return true;
        }

        private void AddTo(DriverDayShiftSplit sum, DriverDayShiftSplit add)
        {
            sum.MtDrive += add.MtDrive;
            sum.MtWork += add.MtWork;
            sum.MtStandby += add.MtStandby;
            sum.MtShortPause += add.MtShortPause;
            sum.MtTima += add.MtTima;
            sum.MtTimaShortWork += add.MtTimaShortWork;
            sum.MtDriveExternal += add.MtDriveExternal;
            sum.MtWorkExternal += add.MtWorkExternal;
            sum.MtStandbyExternal += add.MtStandbyExternal;
            sum.MtShortPauseExternal += add.MtShortPauseExternal;
        }

        private void SubstractTo(DriverDayShiftSplit sum, DriverDayShiftSplit subs)
        {
            sum.MtDrive -= subs.MtDrive;
            sum.MtWork -= subs.MtWork;
            sum.MtStandby -= subs.MtStandby;
            sum.MtShortPause -= subs.MtShortPause;
            sum.MtTima -= subs.MtTima;
            sum.MtTimaShortWork -= subs.MtTimaShortWork;
            sum.MtDriveExternal -= subs.MtDriveExternal;
            sum.MtWorkExternal -= subs.MtWorkExternal;
            sum.MtStandbyExternal -= subs.MtStandbyExternal;
            sum.MtShortPauseExternal -= subs.MtShortPauseExternal;
        }

        void AddCorrectionDetail(DriverDayShiftBase correction, short duration, ActivityDetailFlags flag)
        {
            // One activity can carry several flags. Each matching flag adds the full duration to
            // its own total, and the External part is kept in addition to that total.
            bool ex = (flag & ActivityDetailFlags.External) == ActivityDetailFlags.External;
            if ((flag & ActivityDetailFlags.Drive) == ActivityDetailFlags.Drive)
            {
                correction.MtDrive += duration;
                if (ex)
                    correction.MtDriveExternal += duration;
            }
            if ((flag & ActivityDetailFlags.Work) == ActivityDetailFlags.Work)
            {
                correction.MtWork += duration;
                if (ex)
                    correction.MtWorkExternal += duration;
            }
            if ((flag & ActivityDetailFlags.Standby) == ActivityDetailFlags.Standby)
            {
                correction.MtStandby += duration;
                if (ex)
                    correction.MtStandbyExternal += duration;
            }
            if ((flag & ActivityDetailFlags.ShortPause) == ActivityDetailFlags.ShortPause)
            {
                correction.MtShortPause += duration;
                if (ex)
                    correction.MtShortPauseExternal += duration;
            }
            // Tima work is also counted as work, so MtWork includes MtTima. Its short-pause part
            // is counted again in MtTimaShortWork.
            if ((flag & ActivityDetailFlags.TimaWork) == ActivityDetailFlags.TimaWork)
            {
                correction.MtTima += duration;
                correction.MtWork += duration;
                if ((flag & ActivityDetailFlags.ShortPause) == ActivityDetailFlags.ShortPause)
                {
                    correction.MtTimaShortWork += duration;
                }
            }
        }
    }
}
