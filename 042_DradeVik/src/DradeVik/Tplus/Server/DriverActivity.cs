/*
 * Measures a driver's activity minutes from tachograph events read from SQL Server. Load fetches
 * the events of one actuator around a date range and places a cursor on the first event at or
 * after the start. FillNext or FillSpan are then called with rising upto times. Each call resets
 * the minute counters, advances the cursor through AddSums2 and copies the totals into a day row.
 * Between two kept events, AddTime charges the time to the earlier event's activity, writes
 * per-segment detail rows and tracks pause transitions and short pauses. The cursor, last event,
 * running activity, fill time and open tima-work start persist between calls, so an upto that is
 * not later than the previous one adds nothing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using DradeVik.Tplus.Common;
using Tplus.SQLServer.Entities;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Entities.Interfaces;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Common.Tima;
using Tplus.Server;
using Tplus.Server.Tima;
using Tplus.Server.DBEntities.SqlLoaders;

namespace DradeVik.Tplus.Server
{
    /*
     * Load pairs of Driver_day_activitieRow Driver_day_activity_detailsRow
     * iterate over events
     * move at day border 
     * measure activities
     * fill driver_day_activity_details
     */
    internal class DriverActivity
    {
        /// <summary>
        /// Decides, while tima work is open, whether a gap or an overlap ends it; every check here
        /// that returns true clears _timaWorking. It is built from the time zone in the
        /// constructor.
        /// </summary>
        internal TimaStampErrorCheck TimaStampErrorChecker { get; set; }

        /// <summary>
        /// Minutes. CheckShortPause looks ahead this far from a pause, and an activity resuming
        /// within it makes the pause a short pause.
        /// </summary>
        readonly int _minShortPause = 15;

        SqlConnection _sqlc;
        List<global::Tplus.SQLServer.Entities.Event> _events;
        /// <summary>
        /// Int32.MaxValue marks that no event is positioned, which makes AddSums2 return false at
        /// once.
        /// </summary>
        int _current_event_index = Int32.MaxValue;
        /// <summary>
        /// Event whose activity is currently running; time up to the next kept event is charged to
        /// _lastActivity starting from here.
        /// </summary>
        IDriverEvent _lastEvent;
        internal enum ActivitiesType { Drive, Work, Standby, Pause, Tima };
        ActivitiesType _lastActivity;
        ActivitiesType _beforeLastActivity;
        /// <summary>
        /// End of the time already counted; new segments start at the later of this and the running
        /// event.
        /// </summary>
        DateTime _lastFillTime;
        List<DateTime> _timaOverlaps = new List<DateTime>();
        /// <summary>
        /// Flags of the last segment with a non-zero span; AddTime compares them with the next
        /// segment to detect pause transitions.
        /// </summary>
        ActivityDetailFlags _lastAction;

        DateTime _lastCardDownload = DateTime.MinValue;   //no valid data for after so this is not reached

        /// <summary>
        /// Reads the server product version and keeps its first dotted part in _DBMayorVersion, so
        /// a value such as "15.0.2000.5" yields 15. It stays 0 when the scalar is not a string or
        /// the part is not a number.
        /// </summary>
        internal DriverActivity(SqlConnection sqlc, DBTimeZone dbtz, byte[] vuStampToSkip)
        {
            _sqlc = sqlc;
            _dbtz = dbtz;
            _vuStampToSkip = vuStampToSkip;
            TimaStampErrorChecker = new TimaStampErrorCheck(_dbtz);

            using (SqlCommand cmd = new SqlCommand("SELECT SERVERPROPERTY('productversion')", _sqlc))
            {
                cmd.CommandTimeout = 300;
                _DBMayorVersion = 0;
                string versionString = cmd.ExecuteScalar() as string;
                if (versionString != null)
                {
                    string[] versionParts = versionString.Split(new char[] { '.' });

                    int.TryParse(versionParts[0], out _DBMayorVersion);
                }
            }

        }

        /// <summary>
        /// Open-ended overload: uses a fixed far-future end, no pending tima work, and mirrors from
        /// the vehicle, so the card-download cut is not passed to the loader.
        /// </summary>
        internal bool Load(long actuator, DateTime start, DateTime lastCardDownload)
        {
            return Load(actuator, start, new DateTime(2100, 1, 1), false, lastCardDownload, true);
        }

        /// <summary>
        /// Returns false when no events load or none lies at or after start. Otherwise the event
        /// just before start, or a placeholder pause at start, seeds the running activity. Events
        /// are read one day either side of the range, so the activity already in force at start is
        /// known.
        /// </summary>
        internal bool Load(long actuator, DateTime start, DateTime end, bool timaworkPending, DateTime lastCardDownload, bool mirrorFromVehicle)
        {
            _actuator = actuator;
            _events = null;
            _current_event_index = Int32.MaxValue;
            _lastCardDownload = lastCardDownload;

            // When mirrorFromVehicle is false, the last card download time goes to the loader as a
            // cut; when true, null is passed.
            _events = EventLoaderServer.LoadDriverEvents(
                _sqlc, 
                actuator, 
                start.AddDays(-1), 
                end.AddDays(1), 
                mirrorFromVehicle ? null : _lastCardDownload, 
                _vuStampToSkip,
                false, true);

            if (_events.Count < 1)
                return false;

            _lastFillTime = start;
            // The cursor begins at the first event not before start; earlier events only provide
            // the running state.
            _current_event_index = _events.FindIndex(t => t.DateTime >= start);
            if (_current_event_index < 0)
            {
                _current_event_index = Int32.MaxValue;
                return false;
            }

            if (_current_event_index > 0)
            {
                _lastEvent = _events[_current_event_index - 1];
                _lastActivity = GetActivity(_lastEvent.EventSubType);
            }
            else
            {
                // No earlier event: the fill starts as a pause from a placeholder event with -1
                // ids.
                _lastEvent = Event.CreateDeep(start, EventSubtypes.NoOperation, EventTypes.NoOperation, -1, -1, -1);
                _lastActivity = ActivitiesType.Pause;
            }
            _beforeLastActivity = _lastActivity;
            // Pending tima work is treated as open since start.
            _timaWorking = timaworkPending ? start : null;

            // Continues pause-transition detection from the last detail row already in Activities,
            // if there is one.
            _lastAction = ActivityDetailFlags.None;
            if ((Activities.CurrentdaysRows != null) && Activities.CurrentdaysRows.Count > 0)
                _lastAction = Activities.CurrentdaysRows[Activities.CurrentdaysRows.Count - 1].Activity;

            return true;
        }


        /// <summary>
        /// Optional table searched by day through its primary key; column 1 holds extra
        /// ActionInfoFlag bits that GetAndClearActionInfoFlag merges in.
        /// </summary>
        internal DataSet ActionInfoFlags
        {
            get;
            set;
        }



        /// <summary>
        /// Returns the source and overlap flags collected since the last call, ORed with any stored
        /// flags for day. It then resets the collected flags, so the next day starts empty.
        /// </summary>
        internal ActionInfoFlag GetAndClearActionInfoFlag(DateTime day)
        {
            ActionInfoFlag result = _infoFlag;
            if (ActionInfoFlags != null)
            {
                DataRow dr = ActionInfoFlags.Tables[0].Rows.Find(day);
                if (dr != null)
                    result = result | ((ActionInfoFlag)(int)dr[1]);
            }
            _infoFlag = ActionInfoFlag.None;
            return result;
        }

        /// <summary>
        /// Overwrites the day row with the minutes counted from the last fill time up to upto.
        /// Returns true when AddSums2 stopped before the events were used up, and false once they
        /// are exhausted.
        /// </summary>
        internal bool FillNext(DateTime upto, Driver_day_activitieRow daySums)
        {
            ResetTime();
            bool result = AddSums(upto);

            daySums.Drive = _drive;
            daySums.Work = _work;
            daySums.Standby = _standby;
            daySums.Short_pause = _shortPause;
            daySums.DriveExternal = _driveExternal;
            daySums.WorkExternal = _workExternal;
            daySums.StandbyExternal = _standByExternal;
            daySums.ShortPauseExternal = _shortPauseExternal;
            daySums.Timawork = _timaWork;
            daySums.Timashortwork = _timaShortWork;
            // Set to 1 while tima work is still open at upto.
            daySums.Timapending = _timaWorking.HasValue ? (byte)1 : (byte)0;
            return result;
        }

        /// <summary>
        /// Adds this span's minutes onto the running day row instead of overwriting it, and also
        /// returns them. Tima minutes go only into the row, not into SpanActivities.
        /// </summary>
        internal SpanActivities FillSpan(DateTime upto, Driver_day_activitieRow daySums)
        {
            ResetTime();
            AddSums(upto);
            daySums.Drive += _drive;
            daySums.Work += _work;
            daySums.Standby += _standby;
            daySums.Short_pause += _shortPause;
            daySums.DriveExternal += _driveExternal;
            daySums.WorkExternal += _workExternal;
            daySums.StandbyExternal += _standByExternal;
            daySums.ShortPauseExternal += _shortPauseExternal;
            daySums.Timawork += _timaWork;
            daySums.Timashortwork += _timaShortWork;

            daySums.Timapending = _timaWorking.HasValue ? (byte)1 : (byte)0;
            SpanActivities spanActivities =
                new SpanActivities()
                {
                    Drive = _drive,
                    Work = _work,
                    Standby = _standby,
                    ShortPause = _shortPause,
                    DriveExternal = _driveExternal,
                    WorkExternal = _workExternal,
                    StandbyExternal = _standByExternal,
                    ShortPauseExternal = _shortPauseExternal
                };
            return spanActivities;
        }

        /// <summary>
        /// Returns true for events that must neither change the running activity nor be counted.
        /// The rules are tested in order: a stamp at 23:59:59; a non-manual removal at exactly
        /// midnight unless a manual correction came before; a no-card activity after a disc;
        /// anything but tima within one second after a manual correction; a card withdrawal after
        /// manual entries; a vehicle event repeating a driver-card subtype less than 50 seconds
        /// later; scope and ferry/train events; and ignored manual subtypes.
        /// </summary>
        bool CheckSkip(IDriverEvent current, IDriverEvent last)
        {
            if (current.DateTime.TimeOfDay == new TimeSpan(23, 59, 59))
                return true;  //obsolete short pause is inserted then removed therefor ignored

            if (current.DateTime == current.DateTime.Date)  //manual removal at exactly 0:00
                if (current.IsRemovedActivity)
                    if (!current.IsManualActivity)
                        if (last.EventType != EventTypes.ManualCorrection)
                            return true;

            if (last.EventType == EventTypes.TachoDisc)
                if (current.IsNoCardActivity)
                    return true;
            //special case caused from card sliding
            //the measurement is moved to the vehicle actuator from the last minute card change should not be measured when moved to a car
            if (((last.DateTime.AddSeconds(1)) >= current.DateTime) 
                    && (last.EventType == EventTypes.ManualCorrection) 
                    && (!current.IsTima))
                return true;

            //eVule has some more cases of maunal corrections that end up
            //with driver detested. Skip them:
            if (last.EventType == EventTypes.ManualCorrection || last.IsManualActivity)
            {
                if (current.EventType != EventTypes.ManualCorrection && current.IsCardWithdraw)
                    return true;
            }
            // special case sliding cards with eVule, ignore the withdrawal
            // the manual card sliding is managed in CheckInsertRemoval
            if (   (last.EventType == EventTypes.DriverCard)
                && (current.EventType == EventTypes.Vehicle)
                && (current.EventSubType == last.EventSubType)
                && (current.DateTime - last.DateTime >= TimeSpan.Zero)
                && ((current.DateTime - last.DateTime) < TimeSpan.FromSeconds(50)))
            {
                return true;  // card sliding case?
            }
            if (current.IsScope
                || current.EventSubType == EventSubtypes.FerryTrainPassageBegin
                || current.EventSubType == EventSubtypes.FerryTrainPassageEnd
                || current.EventSubType == EventSubtypes.FerryTrainPassageManual
                || current.EventSubType == EventSubtypes.FerryTrainPassageManualDelete
                )
            {
                return true;
            }
            if (EventBase.IsIgnoredManualActivitySubType(current.EventSubType))
                return true;

            return false;
        }

        //insert remove logic
        private class CheckInsertRemoveBuffer
        {
            /// <summary>
            /// Start of the minute after the first buffered activity; events before it count as the
            /// same minute.
            /// </summary>
            internal DateTime NextMinute { get; set; } = DateTime.MinValue;
            /// <summary>
            /// Activity events seen within that minute; these are the candidates when a card insert
            /// or withdrawal has to be resolved.
            /// </summary>
            internal List<IDriverEvent> AmbigousEvents { get; set; } = new List<IDriverEvent>();
            /// <summary>
            /// Card insert seen within the minute; it decides how a later withdrawal in the same
            /// minute is resolved.
            /// </summary>
            internal IDriverEvent InsertEvent { get; set; }
            internal void Clear()
            {
                NextMinute = DateTime.MinValue;
                AmbigousEvents.Clear();
                InsertEvent = null;
            }
        }

        /// <summary>
        /// Buffer for the main pass. CheckShortPause uses its own buffer, so its look-ahead leaves
        /// this one untouched.
        /// </summary>
        CheckInsertRemoveBuffer _checkInsertRemoveBuffer = new CheckInsertRemoveBuffer();
        /// <summary>
        /// Resolves several activities recorded in the same minute as a card insert or withdrawal.
        /// Activity events are only buffered per minute and resolve nothing. A later insert or
        /// withdrawal within that minute picks one buffered activity by priority, writes it into
        /// activity and returns true, so the caller does not take the event over. Returns false
        /// when no candidate qualifies.
        /// </summary>
        private bool CheckInsertRemoval(IDriverEvent current, ref ActivitiesType activity, CheckInsertRemoveBuffer buffer)
        {
            if (current.IsActivity)
            {
                if (current.DateTime >= buffer.NextMinute)
                {
                    buffer.Clear();
                    // Example: an activity at 10:15:42 sets NextMinute to 10:16:00.
                    buffer.NextMinute = current.DateTime.AddSeconds(-current.DateTime.Second).AddMinutes(1);
                }
                buffer.AmbigousEvents.Add(current);
            }
            else
            { //only act if events are in the same minute and a change snippet is opened or closed
                if (current.DateTime < buffer.NextMinute)
                { //insert act if
                    if (current.IsCardInsert)
                    {
                        // Priorities are manual correction 4, manual activity 3, driver card 2 and
                        // other 1. Removed activities and vehicle events from another source are
                        // dropped. Because the comparison is >=, a later event wins a tie.
                        int prio = 0;

                        buffer.InsertEvent = current;
                        foreach (IDriverEvent testActivity in buffer.AmbigousEvents)
                        {
                            int p = 0;
                            if (testActivity.EventType == EventTypes.ManualCorrection)
                                p = 4;
                            else if (testActivity.IsManualActivity)
                                p = 3;
                            else if (testActivity.IsRemovedActivity)
                                continue;
                            else if (testActivity.EventType == EventTypes.Vehicle)
                                if (testActivity.EventsourceId != current.EventsourceId)
                                    continue;
                                else
                                    p = 1;
                            else if (testActivity.EventType == EventTypes.DriverCard)
                                p = 2;
                            else
                                p = 1;

                            if (p >= prio)
                            {
                                activity = GetActivity(testActivity.EventSubType);
                                prio = p;
                            }
                        }
                        if (prio > 0)
                            return true;
                    }
                    else if (current.IsCardWithdraw)
                    { //remove act if not insertet or inserted to a different device
                        // An insert counts only if it came within the minute from a different
                        // source than this withdrawal. In that case, removed activities and
                        // vehicle events not from the inserting source are dropped; otherwise,
                        // inserted activities and vehicle events from other sources are dropped.
                        bool insertWasDetected = buffer.InsertEvent != null && !(buffer.InsertEvent.EventsourceId == current.EventsourceId);

                        // Same priorities as for an insert. Manual entries are kept even when a
                        // skip rule matches, because they are tested first.
                        int prio = 0;
                        foreach (IDriverEvent testActivity in buffer.AmbigousEvents)
                        {
                            bool skip1 = insertWasDetected && (testActivity.IsRemovedActivity || (testActivity.EventType == EventTypes.Vehicle && (testActivity.EventsourceId != buffer.InsertEvent.EventsourceId)));
                            bool skip2 = !insertWasDetected && (testActivity.IsInsertedActivity || (testActivity.EventType == EventTypes.Vehicle && (testActivity.EventsourceId != current.EventsourceId)));

                            int p = 0;
                            if (testActivity.EventType == EventTypes.ManualCorrection)
                                p = 4;
                            else if (testActivity.IsManualActivity)
                                p = 3;
                            else if (skip1 || skip2)
                                continue;
                            else if (testActivity.EventType == EventTypes.DriverCard)
                                p = 2;
                            else
                                p = 1;

                            if (p >= prio)
                            {
                                activity = GetActivity(testActivity.EventSubType);
                                prio = p;
                            }
                        }
                        if (prio > 0)
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Wraps AddSums2. Once the events are used up with tima work still open, the checker is
        /// asked about an open-ended gap after the last event and may close it.
        /// </summary>
        bool AddSums(DateTime upto)
        {
            bool result = AddSums2(upto);
            if (!result)
            {
                if (_timaWorking.HasValue && TimaStampErrorChecker.CheckAndLog(_lastEvent.DateTime, DateTime.MaxValue))
                    _timaWorking = null;
            }
            return result;
        }

        /// <summary>
        /// Advances the cursor and charges elapsed minutes until either an event at or after upto
        /// is reached or the events run out. In the first case it returns true and the cursor stays
        /// on that event; in the second it returns false after filling to upto. It also returns
        /// true without work when upto is not after the last fill or the running event begins after
        /// upto.
        /// </summary>
        bool AddSums2(DateTime upto)
        {
            if (_events == null || _current_event_index >= _events.Count || _lastEvent == null)
                return false;

            if (upto <= _lastFillTime)
                return true;

            if (_lastEvent.DateTime > upto) //last event does contain the next day
                return true;

            for (; _current_event_index < _events.Count; _current_event_index++)
            {
                global::Tplus.SQLServer.Entities.Event current = _events[_current_event_index];
                ActivitiesType currentActivity = GetActivity(current.EventSubType);
                CheckForMultipleCardUsesWithinDay(current);
                MarkEventInfo();
                // While tima work is open and the running activity is not drive, work or standby,
                // the gap from the last event to this one is checked and may end tima work.
                if (_timaWorking.HasValue)
                    if (_lastActivity != ActivitiesType.Drive)
                        if (_lastActivity != ActivitiesType.Work)
                            if (_lastActivity != ActivitiesType.Standby)
                                if (TimaStampErrorChecker.CheckAndLog(_lastEvent.DateTime, current.DateTime))
                                    _timaWorking = null;

                // May force _lastActivity to pause before the time is recorded.
                CheckMissingDataAfterDownloadWithinActivity(current);
                // Events skipped here or resolved by the same-minute logic neither record time nor
                // become the last event; a resolution only replaces _lastActivity.
                if (!CheckSkip(current, _lastEvent))
                    if (!CheckInsertRemoval(current, ref _lastActivity, _checkInsertRemoveBuffer))
                    {
                        if (current.EventSubType == EventSubtypes.TimaStamp)
                        {
                            // A tima stamp during drive, work or standby toggles open tima work
                            // and is dropped without charging time or becoming the last event.
                            if (_lastActivity == ActivitiesType.Drive || _lastActivity == ActivitiesType.Work || _lastActivity == ActivitiesType.Standby)
                            {
                                _timaWorking = _timaWorking.HasValue ? null : current.DateTime;
                                TimaStampErrorChecker.LogOverlap(current.DateTime);
                                continue;
                            }
                        }
                        // Charges the interval from the running event to this one, clipped to the
                        // slot from _lastFillTime to upto.
                        RecordTimeSpanInsideTimeSlot(upto, current);
                        // Stops here without consuming the event, so the next call starts from it.
                        // Example: with the slot ending at 00:00 and this event at 01:30, the time
                        // up to 00:00 was charged above and the event waits for the next slot.
                        if (current.DateTime >= upto)
                        {
                            _lastFillTime = upto;
                            return true;
                        }

                        if (_timaWorking.HasValue)
                        {
                            // An active event while tima work is open is an overlap, and the
                            // checker may close tima work.
                            if (currentActivity == ActivitiesType.Drive || (currentActivity == ActivitiesType.Work) || currentActivity == ActivitiesType.Standby)
                                if (TimaStampErrorChecker.CheckAndLogOverlap(current.DateTime))
                                    _timaWorking = null;
                        }


                        if (current.DateTime >= _lastFillTime)
                        {
                            // Reached only for tima stamps outside drive, work or standby, because
                            // the active case already continued above.
                            if (current.EventSubType == EventSubtypes.TimaStamp)
                                _timaWorking = _timaWorking.HasValue ? null : current.DateTime;
                        }
                        _lastEvent = current;
                        _beforeLastActivity = _lastActivity;
                        _lastActivity = currentActivity;
                    }
            }

            // Events used up: the running activity lasts to upto, counted from the last event if
            // it lies in the slot and otherwise from the fill start.
            if (_lastEvent.DateTime >= _lastFillTime)
            {
                if (_lastEvent.DateTime < upto)
                    AddTime(_lastEvent.DateTime, upto, _lastActivity, _lastEvent, null);
            }
            else
                AddTime(_lastFillTime, upto, _lastActivity, _lastEvent, null);

            _lastFillTime = upto;
            return false;
        }

        /// <summary>
        /// Counts switches, per calendar day, between driver-card inserted activities on different
        /// actuators; more than one switch sets CardOverlap. The counter resets when the date
        /// differs between the last and the current event.
        /// </summary>
        private void CheckForMultipleCardUsesWithinDay(IDriverEvent current)
        {

            if (current.DateTime.Date != _lastEvent.DateTime.Date)
                _actuator_changes = 0;

            if (current.EventType == EventTypes.DriverCard && _lastEvent.EventType == EventTypes.DriverCard)
                if (current.IsInsertedActivity && _lastEvent.IsInsertedActivity)
                    if (current.ActuatorId != _lastEvent.ActuatorId)
                        _actuator_changes++;

            if (_actuator_changes > 1)
                _infoFlag |= ActionInfoFlag.CardOverlap;
        }

        /// <summary>
        /// Clips the interval between _lastEvent and current to the slot from _lastFillTime to
        /// upto. Three cases add time. If current is in the slot, the span runs from the later of
        /// last event and fill start up to current. If only the last event is in the slot, it runs
        /// to upto. If the last event is before the slot and current after it, the whole slot is
        /// charged. Example: slot 00:00–24:00, driving since 22:00 the day before, current at 01:30
        /// gives 90 drive minutes.
        /// </summary>
        private void RecordTimeSpanInsideTimeSlot(DateTime upto, IDriverEvent current)
        {
            if ((current.DateTime >= _lastFillTime) && (current.DateTime <= upto))
            {
                if (_lastEvent.DateTime < _lastFillTime)
                    AddTime(_lastFillTime, current.DateTime, _lastActivity, _lastEvent, current);
                else
                    AddTime(_lastEvent.DateTime, current.DateTime, _lastActivity, _lastEvent, current);
            }
            else
            {
                if ((_lastEvent.DateTime >= _lastFillTime) && (_lastEvent.DateTime < upto))
                    AddTime(_lastEvent.DateTime, upto, _lastActivity, _lastEvent, current);
                else
                {
                    if ((_lastEvent.DateTime < _lastFillTime) && (current.DateTime > upto))
                        AddTime(_lastFillTime, upto, _lastActivity, _lastEvent, current);
                }
            }
        }

        /// <summary>
        /// After the last card download, a drive, work or standby activity running on an inserted
        /// card from a vehicle or card source is cut to pause. This happens when the next vehicle
        /// event comes more than one minute later and is either from another source or a card
        /// insert.
        /// </summary>
        private void CheckMissingDataAfterDownloadWithinActivity(IDriverEvent current)
        {
            if (current.DateTime > _lastCardDownload)  //post card download events no immer die Karteninformation
            { //no data after card download because we would not know how long the driver worked after removal
                if (_lastEvent.EventType == EventTypes.Vehicle || _lastEvent.EventType == EventTypes.DriverCard)
                {
                    if (_lastEvent.IsInsertedActivity)
                    {
                        if (_lastEvent.IsDrive || _lastEvent.IsWork || _lastEvent.IsStandby)
                        {
                            if (current.EventType == EventTypes.Vehicle)
                            {
                                if (current.DateTime > _lastEvent.DateTime.AddMinutes(1))
                                {
                                    if (_lastEvent.EventsourceId != current.EventsourceId || current.IsCardInsert)
                                    {
                                        _lastActivity = ActivitiesType.Pause;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Records the source of the running event in _infoFlag when it lies in the current fill. A
        /// driver card sets both FromCard and Parsed; other event types add nothing.
        /// </summary>
        private void MarkEventInfo()
        {
            if (_lastEvent.DateTime >= _lastFillTime)
                switch (_lastEvent.EventType)
                {
                    case EventTypes.DriverCard:
                        _infoFlag |= ActionInfoFlag.FromCard;
                        _infoFlag |= ActionInfoFlag.Parsed;
                        break;
                    case EventTypes.TachoDisc:
                    case EventTypes.TachoMan:
                        _infoFlag |= ActionInfoFlag.FromDisc;
                        break;
                    case EventTypes.Tima:
                        _infoFlag |= ActionInfoFlag.FromTima;
                        break;
                    case EventTypes.ManualCorrection:
                        _infoFlag |= ActionInfoFlag.FromManual;
                        break;
                }
        }

        /// <summary>
        /// Short-pause state set at a pause transition in AddTime; it is ORed into every following
        /// segment until the next transition.
        /// </summary>
        ActivityDetailFlags _shortPauseFlag = ActivityDetailFlags.None;
        bool _isTimaShortPause = false;
        /// <summary>
        /// Looks ahead from the cursor, with a private insert/removal buffer, to classify the pause
        /// starting at current. Returns ShortPause when a non-pause activity follows within
        /// _minShortPause minutes and holds past its own minute. Returns TimaShortPause when a tima
        /// stamp is involved or tima work was already counted in this span. Returns None for a
        /// manual correction, when a pause follows, when a manual pause intervenes or when nothing
        /// starts in time.
        /// </summary>
        ActivityDetailFlags CheckShortPause(IDriverEvent current)
        {
            CheckInsertRemoveBuffer insertRemovalBuffer = new CheckInsertRemoveBuffer();

            ActivityDetailFlags csp = ActivityDetailFlags.None;
            if (current.EventType == EventTypes.ManualCorrection)
                return csp;


            bool timaPause = current.EventSubType == EventSubtypes.TimaStamp;
            timaPause |= _timaWork > 0;  //expired tima work taken over by short pause
            DateTime end = current.DateTime.AddMinutes(_minShortPause);

            DateTime evEnd = current.DateTime;
            IDriverEvent lastEv = current;
            for (int i = _current_event_index; i < _events.Count; i++)
            {
                global::Tplus.SQLServer.Entities.Event ev = _events[i];

                if (CheckSkip(ev, lastEv)) //ignore the all same minute stuff
                    continue;


                if (csp == ActivityDetailFlags.ShortPause)
                {
                    evEnd = ev.DateTime;
                    // Same-minute follow-ups can still turn the activity back into a pause; only
                    // an event in a later minute confirms the short pause. Example: last at
                    // 10:20:10 and next at 10:20:50, which truncates to 10:20:00, does not break.
                    if (evEnd.AddSeconds(-ev.DateTime.Second) > lastEv.DateTime)  //ignore same minute inserts that removes short pause again
                        break;  //last pause got short pause
                }

                // Reaching current plus 15 minutes ends the look-ahead with the classification
                // made so far.
                if (ev.DateTime >= end) //small pause will be inserted
                    break;

                if (ev.EventSubType == EventSubtypes.TimaStamp)
                    timaPause = true;


                //short pause detection ends at the first Act but is ignored when the inset removal logic
                //ereases an act until the first insert - removal pair of events
                ActivitiesType act = GetActivity(ev.EventSubType);
                CheckInsertRemoval(ev, ref act, insertRemovalBuffer);

                if (act == ActivitiesType.Pause)   //ended without short pause
                    csp = ActivityDetailFlags.None;
                else
                    csp = ActivityDetailFlags.ShortPause;

                if (ev.IsPause && ev.EventType == EventTypes.ManualCorrection)
                {
                    csp = ActivityDetailFlags.None;
                    break;
                }
                lastEv = ev;
            }

            if ((csp == ActivityDetailFlags.ShortPause) && timaPause)
                csp = ActivityDetailFlags.TimaShortPause;

            return csp;
        }


        /// <summary>
        /// Charges the minutes between from and to to act, tags them with detail flags and appends
        /// a detail row. The span counts minute boundaries crossed: 10:15:40 to 10:17:10 gives 17 −
        /// 15 = 2 minutes, and times within one minute give 0. Segments started by vehicle-external
        /// events are also summed separately.
        /// </summary>
        void AddTime(DateTime from, DateTime to, ActivitiesType act, IDriverEvent startEvent, IDriverEvent endEvent)
        {
            int span = (int)(to.Ticks / (60 * TimeSpan.TicksPerSecond) - from.Ticks / (60 * TimeSpan.TicksPerSecond));


            ActivityDetailFlags add = ActivityDetailFlags.None;

            switch (act)
            {
                case ActivitiesType.Drive:
                    add = ActivityDetailFlags.Drive;
                    _drive += span;
                    if (startEvent.IsVehicleExternal)
                        _driveExternal += span;
                    break;
                case ActivitiesType.Work:
                    add = ActivityDetailFlags.Work;
                    _work += span;
                    if (startEvent.IsVehicleExternal)
                        _workExternal += span;
                    break;
                case ActivitiesType.Standby:
                    add = ActivityDetailFlags.Standby;
                    _standby += span;
                    if (startEvent.IsVehicleExternal)
                        _standByExternal += span;
                    break;
                case ActivitiesType.Pause:
                case ActivitiesType.Tima:
                    // Pause while tima work is open counts as tima work, and also as work, in
                    // three cases: the segment is tima, it ends at a tima stamp, or, in the
                    // fill-gaps overlap mode, it runs from a removal to an insertion. The start
                    // event's subtype becomes TimaWorkContinued when tima work began before it,
                    // and TimaWorkStart otherwise.
                    if (_timaWorking.HasValue && endEvent != null)
                        if ((act == ActivitiesType.Tima) || (endEvent.EventSubType == EventSubtypes.TimaStamp) ||
                            ((TimaStampErrorChecker.OverlapHandling == TimaOverlapHandling.SkipInsertedButFillNoCardPauseGaps) &&
                             startEvent.IsRemovedActivity && endEvent.IsInsertedActivity))
                        { //tima stop at last tima stamp when endet card is inserted
                            if (_timaWorking != null && _timaWorking < startEvent.DateTime)
                                startEvent.EventSubType = EventSubtypes.TimaWorkContinued;
                            else
                                startEvent.EventSubType = EventSubtypes.TimaWorkStart;
                            add |= (ActivityDetailFlags.TimaWork);

                            _timaWork += span;
                            _work += span;
                            break;
                        }
                    // A stamp that does not start tima work is relabelled as a tima pause.
                    if (startEvent.EventSubType == EventSubtypes.TimaStamp)
                        startEvent.EventSubType = EventSubtypes.TimaPause;
                    break;
            }

            if (startEvent != null && startEvent.EventType == EventTypes.ManualCorrection)
                add |= (ActivityDetailFlags.ManualCorrection);

            if (startEvent.IsVehicleExternal)
                add |= (ActivityDetailFlags.External);

            // Zero-minute segments leave _lastAction and the short-pause state unchanged.
            if (span > 0)
            {

                // The previous segment carried a pause flag and this one has no bits of
                // PauseTransitionActivityMask, so the transition is marked and CheckShortPause
                // classifies from the start event.
                if ((((int)_lastAction & (int) (ActivityDetailFlags.NormalPause | ActivityDetailFlags.ShortPause | ActivityDetailFlags.TimaShortPause)) > 0)
                        && ((add & ActivityDetailFlags.PauseTransitionActivityMask) == 0))
                {
                    add |= ActivityDetailFlags.PauseTransition;
                    _shortPauseFlag = CheckShortPause(startEvent);
                }
                else
                {
                    // Opposite direction: the previous segment had no mask bits and this one
                    // carries a pause flag, so the transition is marked and the short-pause state
                    // is cleared.
                    if (((_lastAction & ActivityDetailFlags.PauseTransitionActivityMask) == 0) &&
                     (((int)add & (int)(ActivityDetailFlags.NormalPause | ActivityDetailFlags.ShortPause | ActivityDetailFlags.TimaShortPause)) > 0))
                    {
                        add |= ActivityDetailFlags.PauseTransition;
                        _shortPauseFlag = ActivityDetailFlags.None;
                    }
                }
                add |= _shortPauseFlag;

                _lastAction = add;
            }
            // Short-pause minutes follow _shortPauseFlag, which may have been set by an earlier
            // call; they are counted on top of the activity sums above.
            if (_shortPauseFlag == ActivityDetailFlags.ShortPause)
            {
                _shortPause += span;
                if (startEvent.IsVehicleExternal)
                    _shortPauseExternal += span;
            }
            else
                if (_shortPauseFlag == ActivityDetailFlags.TimaShortPause)
                {
                    _timaShortWork += span;
                }

            // Each detail row gets the start event index, the end index (or 0 when there is no end
            // event), the start as a local minute of day, the span, the flags and the source.
            // Nothing is written without both a time zone and a table.
            if (_dbtz != null && _activities != null)
                _activities.AddToDriverDay(
                    startEvent.IxEvent,
                    endEvent != null ? endEvent.IxEvent : 0,
                    (int)_dbtz.UtcToTz(from).TimeOfDay.TotalMinutes,
                    span,
                    add,
                    startEvent.EventsourceId);
        }



        /// <summary>
        /// Maps a subtype to an activity. The ending-subtype test comes first, so those subtypes
        /// count as pause even if a later test would match; unknown subtypes also default to pause.
        /// </summary>
        ActivitiesType GetActivity(EventSubtypes subtype)
        {
            ActivitiesType result = ActivitiesType.Pause;
            if (EventBase.IsKnownDriverActivityEndingSubType(subtype))
                result = ActivitiesType.Pause;
            else
                if (EventBase.IsDriveSubType(subtype))
                result = ActivitiesType.Drive;
            else
                if (EventBase.IsWorkSubType(subtype))
                result = ActivitiesType.Work;
            else
                if (EventBase.IsStandbySubType(subtype))
                result = ActivitiesType.Standby;
            else
                if (EventBase.IsTimaStampSubType(subtype))
                result = ActivitiesType.Tima;

            return result;
        }

        /// <summary>
        /// Minute counters for the current fill; the external ones count the part started by
        /// vehicle-external events.
        /// </summary>
        int _drive;
        int _work;
        int _standby;
        int _shortPause;
        int _driveExternal;
        int _workExternal;
        int _standByExternal;
        int _shortPauseExternal;

        /// <summary>
        /// Clears only the per-call minute counters; the cursor, running activity, fill time and
        /// open tima work carry over to the next fill.
        /// </summary>
        void ResetTime()
        {
            _drive = 0;
            _work = 0;
            _standby = 0;
            _shortPause = 0;
            _driveExternal = 0;
            _workExternal = 0;
            _standByExternal = 0;
            _shortPauseExternal = 0;
            _timaWork = 0;
            _timaShortWork = 0;
        }

        int _DBMayorVersion;
        DBTimeZone _dbtz;

        /// <summary>
        /// Detail table that receives segments from AddTime; when it is null, only the sums are
        /// kept. Load reads its CurrentdaysRows to continue pause detection.
        /// </summary>
        Driver_day_activity_detailsTbl _activities;
        internal Driver_day_activity_detailsTbl Activities
        {
            get { return _activities; }
            set { _activities = value; }
        }

        /// <summary>
        /// Tima work minutes, and minutes of short pauses classified as tima, for the current fill.
        /// </summary>
        int _timaWork;
        int _timaShortWork;
        /// <summary>
        /// Start time of open tima work, or null when none is open. Tima stamps toggle it and the
        /// error checker clears it.
        /// </summary>
        DateTime? _timaWorking;
        /// <summary>
        /// Per-span minutes returned by FillSpan; the tima counters are not included.
        /// </summary>
        internal struct SpanActivities
        {
            internal int Drive;
            internal int Work;
            internal int Standby;
            internal int ShortPause;
            internal int DriveExternal;
            internal int WorkExternal;
            internal int StandbyExternal;
            internal int ShortPauseExternal;
        }
        /// <summary>
        /// Passed to the event loader in Load.
        /// </summary>
        byte[] _vuStampToSkip;

        long _actuator;
        /// <summary>
        /// Source and overlap flags accumulated while iterating; GetAndClearActionInfoFlag reads
        /// and resets them.
        /// </summary>
        ActionInfoFlag _infoFlag;
        /// <summary>
        /// Actuator switches within the current day, counted by CheckForMultipleCardUsesWithinDay.
        /// </summary>
        int _actuator_changes;
    }
}
