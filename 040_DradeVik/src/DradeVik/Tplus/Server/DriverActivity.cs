using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Interfaces;
using GaltaFen.DataContract.TachoGroups;
using EventTypes = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes;

namespace DradeVik.Tplus.Server
{
    /// <summary> processes driver activity time </summary>
    internal class DriverActivity
    {
        internal enum ActivitiesType
        {
            /// <summary> driving: activities defined in Tplus as driving </summary>
            Drive,
            /// <summary> working: activities defined in Tplus as working </summary>
            Work, 
            /// <summary> on standby: activities defined in Tplus as standby </summary>
            Standby, 
            /// <summary> no activity or break at all </summary>
            Pause,
            /// <summary> automatic work for timastamp uploading </summary>
            Tima
        }

        #region Fields

        /// <summary>
        /// This value is carried across `AddTime` calls. It holds the short-pause result of the
        /// last activity-to-pause transition.
        /// </summary>
        private ActivityDetailFlags _shortPauseFlag;
        private bool _isTimaShortPause;

        /// <summary>
        /// minutes to look ahead when checking for a short pause
        /// </summary>
        private readonly int _minShortPause = 15;

        /// <summary>
        /// sql connection for loading the events
        /// </summary>
        private SqlConnection _sqlc;

        /// <summary>
        /// events ordered by datetime ASC that rules while processing
        /// </summary>
        private List<Event> _events;
        /// <summary>
        /// index of the current event
        /// </summary>
        private int _current_event_index = int.MaxValue;
        /// <summary>
        /// last event that rules while processing
        /// </summary>
        private IDriverEvent _lastEvent;

        /// <summary>
        /// last rulining activity that rules while processing
        /// </summary>
        private ActivitiesType _lastActivity;
        /// <summary>
        /// This is updated alongside `_lastActivity`.
        /// </summary>
        private ActivitiesType _beforeLastActivity;

        /// <summary>
        /// timestamp wich limits the time deduced from _lastTime while processing
        /// </summary>
        private DateTime _lastFillTime;

        /// <summary>
        /// for calculation of short pauses
        /// the reference action to _lastFillTime
        /// </summary>
        private ActivityDetailFlags _lastAction;

        /// <summary>
        /// current driving sum
        /// </summary>
        private int _drive;
        /// <summary>
        /// current work sum
        /// </summary>
        private int _work;
        /// <summary>
        /// current standby sum
        /// </summary>
        private int _standby;
        /// <summary>
        /// current short pause sum
        /// </summary>
        private int _shortPause;

        // Ausprägungen der jeweiligen Tätigkeit, bei der das Fahrzeug extern war, 
        // gehoeren zu den Summenwerten (_drive, etc.) hinzugezaehlt.

        /// <summary>
        /// current driving sum where vehicle was in external circumstances
        /// </summary>
        private int _driveExternal;
        /// <summary>
        /// current work sum where vehicle was in external circumstances
        /// </summary>
        private int _workExternal;
        /// <summary>
        /// current standby sum where vehicle was in external circumstances
        /// </summary>
        private int _standByExternal;
        /// <summary>
        /// current short pause sum where vehicle was in external circumstances
        /// </summary>
        private int _shortPauseExternal;

        /// <summary>
        /// <para>value to handle server dependent SQL. 0 the version isn't represented and sould be handled as lowest.</para>
        /// <para>0: not initialized / older,</para>
        /// <para>10: SQL Server 2008</para>
        /// <para>11: SQL Serer 2012</para>
        /// <para>12: SQL Server 2014</para>
        /// <para>13: SQL Server 2016</para>
        /// <para>14: SQL Server 2017</para>
        /// <para>15: SQL Server 2019</para>
        /// <para>16: SQL Server 2022</para>
        /// <para>17; sql server 2025</para>
        /// </summary>
        private int _DBMayorVersion;

        /// <summary>
        /// for writing drivers day activity detail
        /// != null for detailblock, type != null for daysums
        /// </summary>
        private DBTimeZone _dbtz;

        /// <summary>
        /// contains the detail rows to save
        /// </summary>
        private Driver_day_activity_detailsTbl _activities;

        /// <summary>
        /// time gain through tima manipulation
        /// </summary>
        private int _timaWork;
        /// <summary>
        /// time included in tima work that normally would be short pause
        /// </summary>
        private int _timaShortWork;

        /// <summary>
        /// <para>start of an unfinished timestamp work.</para>
        /// <para>null, if no timestamp work is pending.</para>
        /// </summary>
        private DateTime? _timaWorking;

        /// <summary>
        /// DateTime der aktuell gefundenen Zeitstempelueberschneidung
        /// </summary>
        private List<DateTime> _timaOverlaps = new List<DateTime>();
        /// <summary>
        /// Events after this time are checked for an activity that ends without data.
        /// </summary>
        private DateTime _lastCardDownload = DateTime.MinValue;

        private byte[] _vuStampToSkip;

        private long _actuator;
        // Tätigkeiten 
        private ActionInfoFlag _infoFlag;

        /// <summary>
        /// The number of actuator changes between inserted activity changes on the current event
        /// day.
        /// </summary>
        private int _actuator_changes;

        #endregion
        #region Properties
        /// <summary>
        /// Check timastamp overlaps and handles missing stamps.
        /// </summary>
        internal global::Tplus.Server.Tima.TimaStampErrorCheck TimaStampErrorChecker { get; set; }

        /// <summary>
        /// contains the detail rows to save
        /// </summary>
        internal Driver_day_activity_detailsTbl Activities
        {
            get { return _activities; }
            set { _activities = value; }
        }
        #endregion

        /// <summary>Ctor</summary>
        internal DriverActivity(SqlConnection sqlc, DBTimeZone dbtz, byte[] vuStampToSkip)
        {
            _sqlc = sqlc;
            _dbtz = dbtz;
            _vuStampToSkip = vuStampToSkip;


            TimaStampErrorChecker = new global::Tplus.Server.Tima.TimaStampErrorCheck(_dbtz);
            _DBMayorVersion = 0;
            // The major version is the part before the first dot. For example, "15.0.2000.5" gives
            // 15. If the value is not a string or does not parse, it stays 0 and is handled as the
            // lowest version.
            using (SqlCommand cmd = new SqlCommand("SELECT SERVERPROPERTY('productversion')", _sqlc))
            {
                cmd.CommandTimeout = 300; // 300 sec = 5 min
                string productVersion = cmd.ExecuteScalar() as string;
                if (productVersion != null)
                {
                    int.TryParse(productVersion.Split('.')[0], out _DBMayorVersion);
                }
            }
        }

        /// <summary>
        /// <para>prepares for uploading files</para>
        /// usage: NextSpan, NextDay
        /// </summary>
        /// <param name="actuator"></param>
        /// <param name="start"></param>
        /// <param name="lastCardDownload"></param>
        /// <returns>false if no events are corresponding to the requested time</returns>
        internal bool Load(long actuator, DateTime start, DateTime lastCardDownload)
        {
            // The fixed far-future end means no upper bound. Card download limiting is off because
            // `mirrorFromVehicle` is true.
            return Load(actuator, start, new DateTime(2100, 1, 1), false, lastCardDownload, true);
        }

        /// <summary>
        /// <para>prepares for calculation until a special point in time reads
        /// not more datetime than end, so normaly it downloads the card</para>
        /// </summary>
        /// <param name="actuator"></param>
        /// <param name="start"></param>
        /// <param name="timaworkPending">
        /// <para>indicates that there is an unfinished tima work</para>
        /// </param>
        /// <param name="end">
        /// <para>until when the events are read from the server</para>
        /// </param>
        /// <param name="lastCardDownload">
        /// <para>download date mark for routing intervening breaks</para>
        /// </param>
        /// <returns>false if no events are corresponding to the requested time</returns>
        internal bool Load(long actuator, DateTime start, DateTime end, bool timaworkPending, DateTime lastCardDownload, bool mirrorFromVehicle)
        {
            _actuator = actuator;
            _events = null;
            _current_event_index = int.MaxValue;
            _lastCardDownload = lastCardDownload;

            // One extra day is loaded on each side, so the event that rules at `start` is known.
            // Unless mirroring from the vehicle, loading is limited by the last card download.
            _events = global::Tplus.Server.DBEntities.SqlLoaders.EventLoaderServer.LoadDriverEvents(_sqlc, actuator, start.AddDays(-1), end.AddDays(1),
                mirrorFromVehicle ? null : (DateTime?)_lastCardDownload, _vuStampToSkip, false, true);

            if (_events.Count < 1)
                return false;

            _lastFillTime = start;
            // The first event at or after `start` is processed next. The one before it rules the
            // time from `start`.
            _current_event_index = _events.FindIndex(t => t.DateTime >= start);

            if (_current_event_index < 0)
            {
                _current_event_index = int.MaxValue;
                return false;
            }

            if (_current_event_index > 0)
            {
                _lastEvent = _events[_current_event_index - 1];
                _lastActivity = GetActivity(_lastEvent.EventSubType);
            }
            else
            {
                // Without an earlier event, a synthetic pause event at `start` rules, so time up
                // to the first event counts as pause.
                _lastEvent = Event.CreateDeep(start, 0, 0, -1, -1, -1);
                _lastActivity = ActivitiesType.Pause;
            }

            _beforeLastActivity = _lastActivity;

            // A pending tima span from the previous call resumes at `start`.
            _timaWorking = timaworkPending ? start : (DateTime?)null;

            _lastAction = 0;
            // The short-pause transition logic continues from the last detail row already written
            // for the day. This requires `Activities` to be set before calling `Load`.
            if (Activities.CurrentdaysRows != null
                && Activities.CurrentdaysRows.Count > 0)
            {
                _lastAction = Activities.CurrentdaysRows[Activities.CurrentdaysRows.Count - 1].Activity;
            }

            return true;
        }

        /// <summary>
        /// returns the ActionInfoFlags for day
        /// </summary>
        /// <param name="day">date of the row</param>
        internal ActionInfoFlag GetAndClearActionInfoFlag(DateTime day)
        {
            // Flags collected while processing are combined with the stored flags for `day`. The
            // collected flags are then cleared, so each call returns only what has happened since
            // the previous call.
            ActionInfoFlag info = _infoFlag;
            if (ActionInfoFlags != null)
            {
                DataRow row = ActionInfoFlags.Tables[0].Rows.Find(day);
                // Column 1 of the row found by primary key `day` holds the stored flag bits.
                if (row != null) info |= (ActionInfoFlag)(int)row[1];
            }
            _infoFlag = 0;
            return info;

        }


        /// <summary>
        /// Flags from Tima Upload, stored for the driver on a VU
        /// </summary>
        internal DataSet ActionInfoFlags { get; set; }

        /// <summary>
        /// deduces time from the last event
        /// </summary>
        /// <param name="upto">timestamp until the events to calculate</param>
        /// <param name="daySums"><para>Summenwerte für benötigten Tag.</para><para>OUT: Werte bereinigt.</para></param>
        /// <returns>true: if at least one of the properties of the destination values have changed</returns>
        internal bool FillNext(DateTime upto, Driver_day_activitieRow daySums)
        {
            // The sums are reset, then assigned to the row, so the row holds only this call's
            // window.
            ResetTime();
            bool ret = AddSums(upto);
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
            // The value is 1 while a tima span is open at the end of the window. Pass it back to
            // `Load` as `timaworkPending`.
            daySums.Timapending = (byte)(_timaWorking != null ? 1 : 0);
            return ret;
        }

        /// <summary>
        /// deduces time from the last event
        /// </summary>
        /// <returns>the time elements of a span</returns>
        internal SpanActivities FillSpan(DateTime upto, Driver_day_activitieRow daySums)
        {
            // Unlike `FillNext`, the span sums are added to the row's existing values. Only the
            // pending tima state is overwritten.
            ResetTime();
            AddSums(upto);

            // die spanweise Ergänzungsberechnung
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
            daySums.Timapending = (byte)(_timaWorking != null ? 1 : 0);

            SpanActivities ret = new SpanActivities();
            ret.Drive = _drive;
            ret.Work = _work;
            ret.Standby = _standby;
            ret.ShortPause = _shortPause;
            ret.DriveExternal = _driveExternal;
            ret.WorkExternal = _workExternal;
            ret.StandbyExternal = _standByExternal;
            ret.ShortPauseExternal = _shortPauseExternal;

            return ret;
        }

        /// <summary>The time sum of an activity span</summary>
        internal struct SpanActivities
        {
            /// <summary>driving</summary>
            internal int Drive;
            /// <summary> working: activities defined in Tplus as working </summary>
            internal int Work;
            /// <summary> on standby: activities defined in Tplus as standby </summary>
            internal int Standby;
            /// <summary> short break </summary>
            internal int ShortPause;
            /// <summary> driving in external </summary>
            internal int DriveExternal;
            /// <summary> working in external </summary>
            internal int WorkExternal;
            /// <summary> standby in external </summary>
            internal int StandbyExternal;
            /// <summary> short break in external </summary>
            internal int ShortPauseExternal;
        }
        private bool CheckSkip(IDriverEvent current, IDriverEvent last)
        {
            // Events stamped exactly 23:59:59 are always skipped.
            if (current.DateTime.TimeOfDay == new TimeSpan(23, 59, 59))
            {
                return true;
            }

            // remove activity removal at start of day
            if (current.DateTime == current.DateTime.Date && current.IsRemovedActivity &&
                !current.IsManualActivity && last.EventType != EventTypes.InsertWithdrawal)
            {
                return true;
            }

            if (last.EventType == EventTypes.Insert && current.IsNoCardActivity)
            {
                return true;
            }

            // An event at most one second after an insert/withdrawal event is skipped, unless it
            // is a tima event.
            if (last.DateTime.AddSeconds(1) >= current.DateTime &&
                last.EventType == EventTypes.InsertWithdrawal && !current.IsTima)
            {
                return true;
            }

            if (last.EventType == EventTypes.InsertWithdrawal || last.IsManualActivity)
            {
                if (current.EventType != EventTypes.InsertWithdrawal && current.IsCardWithdraw)
                {
                    //skip current
                    return true;
                }
            }

            // An end event of the same subtype that follows an activity change of that subtype by
            // 0 to 49 seconds is skipped, so the change keeps ruling.
            if (last.EventType == EventTypes.ActivityChange &&
                current.EventType == EventTypes.End &&
                current.EventSubType == last.EventSubType &&
                current.DateTime - last.DateTime >= TimeSpan.Zero &&
                current.DateTime - last.DateTime < TimeSpan.FromSeconds(50))
            {
                return true;
            }

            if (current.IsScope || current.EventSubType == EventSubtypes.SetClock ||
                current.EventSubType == EventSubtypes.Synchro || current.EventSubType == EventSubtypes.Autonomieende || current.EventSubType == EventSubtypes.Autonomiestart)
            {
                return true;
            }

            if (EventBase.IsIgnoredManualActivitySubType(current.EventSubType))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// skips one Remove and one Insert event within a minute
        /// and sets the other events utfer insert or card_withdraw
        /// </summary>
        /// <param name="current">current event</param>
        /// <param name="activity">activity</param>
        /// <param name="buffer">struct holding the data for checking</param>
        /// <returns></returns>
        private bool CheckInsertRemoval(IDriverEvent current,
            ref ActivitiesType activity, CheckInsertRemoveBuffer buffer)
        {
            #region Ambigous events
            // Activity events are only collected into the buffer. A new whole minute starts a
            // fresh buffer, so only activities of the same minute compete with a later insert or
            // withdrawal.
            if (current.IsActivity)
            {
                if (current.DateTime >= buffer.NextMinute)
                {
                    buffer.Clear();

                    // reorganize buffer
                    buffer.NextMinute =
                        current.DateTime.AddSeconds(-current.DateTime.Second).AddMinutes(1);
                }
                buffer.AmbigousEvents.Add(current);
                return false;
            }
            #endregion

            // Insert and withdrawal events after the buffered minute do not use the buffer.
            if (current.DateTime >= buffer.NextMinute)
            {
                return false;
            }

            // For an insert, the highest-priority buffered activity becomes the ruling activity:
            // insert/withdrawal 4, manual 3, activity change 2, others 1. Ties go to the later
            // event because of `>=`. Removed activities and foreign-source end events are ignored.
            if (current.IsCardInsert)
            {
                int max = 0;
                buffer.InsertEvent = current;

                // search in ambigous ActivityEvents
                // priority: manual i/w > manual > else
                // not inserted, if removed, not End inserted if this weren't in this vu
                foreach (IDriverEvent evt in buffer.AmbigousEvents)
                {
                    int prio;

                    if (evt.EventType == EventTypes.InsertWithdrawal)
                    {
                        prio = 4;
                    }
                    else if (evt.IsManualActivity)
                    {
                        prio = 3;
                    }
                    else if (evt.IsRemovedActivity ||
                        (evt.EventType == EventTypes.End &&
                        evt.EventsourceId != current.EventsourceId))
                    {
                        continue;
                    }
                    else if (evt.EventType == EventTypes.ActivityChange)
                    {
                        prio = 2;
                    }
                    else
                    {
                        prio = 1;
                    }
                    if (prio >= max)
                    {
                        activity = GetActivity(evt.EventSubType);
                        max = prio;
                    }
                }
                // `true` means the insert was resolved into an activity, so the caller neither
                // books it nor moves `_lastEvent`. When no candidate qualifies, the insert is
                // processed as a normal event.
                if (max > 0)
                {
                    return true; // event done
                }
            }
            else if (current.IsCardWithdraw)
            {
                // `notinserted` holds when the buffered insert came from a different event source
                // than this withdrawal. Without a buffered insert it is false.
                bool notinserted = buffer.InsertEvent != null &&
                    buffer.InsertEvent.EventsourceId != current.EventsourceId;
                int max = 0;
                // search ambigous events
                foreach (IDriverEvent evt in buffer.AmbigousEvents)
                {
                    // With a foreign insert, removed activities (or end events not from the
                    // insert's source) are dropped. Otherwise, inserted activities (or end events
                    // not from this withdrawal's source) are dropped.
                    bool removed =
                        notinserted &&
                        (evt.IsRemovedActivity ||
                        (evt.EventType == EventTypes.End &&
                        evt.EventsourceId != buffer.InsertEvent.EventsourceId));
                    // not inserted, if removed, not End inserted if this weren't in this vu
                    bool inserted =
                        !notinserted &&
                        (evt.IsInsertedActivity ||
                        (evt.EventType == EventTypes.End &&
                        evt.EventsourceId != current.EventsourceId));

                    int prio; // priority: manual i/w > manual > else
                    if (evt.EventType == EventTypes.InsertWithdrawal)
                    {
                        prio = 4;
                    }
                    else if (evt.IsManualActivity)
                    {
                        prio = 3;
                    }
                    else if (removed || inserted)
                    {
                        continue;
                    }
                    else if (evt.EventType == EventTypes.ActivityChange)
                    {
                        prio = 2;
                    }
                    else
                    {
                        prio = 1;
                    }
                    if (prio >= max)
                    {
                        activity = GetActivity(evt.EventSubType);
                        max = prio;
                    }
                }
                if (max > 0)
                {
                    return true; // event done
                }
            }

            // no insert or remove
            return false;
        }

        /// <summary>
        /// <para>deduces time from the last event</para>
        /// </summary>
        /// <param name="upto">timestamp until the events to calculate</param>
        /// <returns>true: if at least one of the properties of the destination values have changed</returns>
        private bool AddSums(DateTime upto)
        {
            bool ret = AddSums2(upto);

            // Only when the events ran out is a pending tima span checked up to
            // `DateTime.MaxValue`; if the checker accepts it, the pending state is dropped.
            if (ret == false && _timaWorking != null
                && TimaStampErrorChecker.CheckAndLog(_lastEvent.DateTime, DateTime.MaxValue))
            {
                _timaWorking = null;
            }

            return ret;
        }

        private bool AddSums2(DateTime upto)
        {
            // Before `Load`, and after a `Load` that found no event at or after start, the index
            // is `int.MaxValue`, so nothing is summed.
            if (_events == null || _current_event_index >= _events.Count || _lastEvent == null)
                return false;
            // A window that is empty or already filled counts as "changed", as does a last event
            // beyond `upto`. A false result means the event list ran out.
            if (upto <= _lastFillTime)
                return true;
            if (_lastEvent.DateTime > upto)
                return true;

            // A `continue` inside this do-while still runs the `++_current_event_index` condition,
            // so a consumed tima stamp event is stepped past and never becomes `_lastEvent`.
            do
            {
                Event current = _events[_current_event_index];
                ActivitiesType act = GetActivity(current.EventSubType);

                CheckForMultipleCardUsesWithinDay(current);

                MarkEventInfo();

                // erst nach der Zeitstempelregistrierung.
                if (_timaWorking != null && _lastActivity != ActivitiesType.Drive 
                    && _lastActivity != ActivitiesType.Work && _lastActivity != ActivitiesType.Standby)
                {
                    if (TimaStampErrorChecker.CheckAndLog(_lastEvent.DateTime, current.DateTime))
                    {
                        _timaWorking = null;
                    }
                }

                CheckMissingDataAfterDownloadWithinActivity(current);

                // Skipped events and events absorbed by the insert/withdraw buffer neither add
                // time nor replace `_lastEvent`. Their span is therefore credited to the previous
                // activity.
                if (!CheckSkip(current, _lastEvent))
                {
                    if (!CheckInsertRemoval(current, ref _lastActivity, _checkInsertRemoveBuffer))
                    {
                        if (current.EventSubType == EventSubtypes.TimestampManagement)
                        {
                            // A tima stamp during drive, work or standby toggles the pending tima
                            // start (set when null, cleared when set), logs an overlap and adds no
                            // time for this step.
                            if (_lastActivity == ActivitiesType.Drive ||
                              _lastActivity == ActivitiesType.Work ||
                              _lastActivity == ActivitiesType.Standby)
                            {
                                _timaWorking = _timaWorking == null ? current.DateTime : (DateTime?)null;
                                TimaStampErrorChecker.LogOverlap(current.DateTime);
                                continue;
                            }
                        }
                        // Time is booked for the previous activity before the `upto` check, so an
                        // event at or after `upto` still closes the part of the window before it.
                        RecordTimeSpanInsideTimeSlot(upto, current);

                        // Stopping here leaves `_current_event_index` on this event, so the next
                        // call starts again with it as the first event after the new
                        // `_lastFillTime`.
                        if (current.DateTime >= upto)
                        {
                            _lastFillTime = upto;
                            return true;
                        }

                        // Tima adopted.
                        if (_timaWorking != null)
                        {
                            // A new drive, work or standby event that the checker reports as
                            // overlapping ends the pending tima span.
                            if ((act == ActivitiesType.Drive ||
                                act == ActivitiesType.Work ||
                                act == ActivitiesType.Standby) &&
                                TimaStampErrorChecker.CheckAndLogOverlap(current.DateTime))
                            {
                                _timaWorking = null;
                            }
                        }

                        // This runs for tima stamps outside drive/work/standby that lie inside the
                        // window. The same toggle as above opens or closes a pending tima span.
                        if (current.DateTime >= _lastFillTime
                            && current.EventSubType == EventSubtypes.TimestampManagement)
                        {
                            _timaWorking = _timaWorking == null ? current.DateTime : (DateTime?)null;
                        }

                        _lastEvent = current;
                        _beforeLastActivity = _lastActivity;
                        _lastActivity = act;
                    }
                }
            } while (++_current_event_index < _events.Count);

            // After the last loaded event, the remaining time up to `upto` is booked for the
            // activity that rules from the last event.
            if (_lastEvent.DateTime >= _lastFillTime && _lastEvent.DateTime < upto)
            {
                AddTime(_lastEvent.DateTime, upto, _lastActivity, _lastEvent, null);
            }
            else if (_lastEvent.DateTime < _lastFillTime)
            {
                AddTime(_lastFillTime, upto, _lastActivity, _lastEvent, null);
            }
            _lastFillTime = upto;

            return false;
        }

        /// <summary>
        /// The counter restarts on a new calendar day. The flag is raised only from the second
        /// actuator change between inserted activity changes on that day.
        /// </summary>
        private void CheckForMultipleCardUsesWithinDay(IDriverEvent current)
        {
            if (current.DateTime.Date != _lastEvent.DateTime.Date)
                _actuator_changes = 0;
            if (current.EventType == EventTypes.ActivityChange && _lastEvent.EventType == EventTypes.ActivityChange
                && current.IsInsertedActivity && _lastEvent.IsInsertedActivity
                && current.ActuatorId != _lastEvent.ActuatorId)
            {
                _actuator_changes++;
            }
            if (_actuator_changes > 1)
            {
                _infoFlag |= ActionInfoFlag.MultipleCards;
            }
        }

        private void RecordTimeSpanInsideTimeSlot(DateTime upto, IDriverEvent current)
        {
            if (current.DateTime >= _lastFillTime && current.DateTime <= upto)
            {
                // Zeitraum innerhalb des aktuell beruecksichtigten Zeitfenster liegt
                if (_lastEvent.DateTime < _lastFillTime)
                {
                    AddTime(_lastFillTime, current.DateTime, _lastActivity, _lastEvent, current);
                }
                else
                {
                    AddTime(_lastEvent.DateTime, current.DateTime, _lastActivity, _lastEvent, current);
                }
            }
            else if (_lastEvent.DateTime >= _lastFillTime && _lastEvent.DateTime < upto)
            {
                // Zeitraum deckt mindestens den Rest des noch zu Fuellenden ab
                AddTime(_lastEvent.DateTime, upto, _lastActivity, _lastEvent, current);
            }
            else if (_lastEvent.DateTime < _lastFillTime && current.DateTime > upto)
            {
                // fillupto innerhal der Activitaet, unterhalb dem Fuellzeitpunkt liegt der 
                // Vorgang vor einem Abruf. service muss Unterscheidung von Akt. Fahrer, und
                // Nachabruf fahrer machen.
                AddTime(_lastFillTime, upto, _lastActivity, _lastEvent, current);
            }
        }

        /// <summary>
        /// After the card download mark, an inserted drive/work/standby whose next event is an end
        /// more than one minute later, from another source or a card insert, is treated as having
        /// ended. This sets the ruling activity to pause.
        /// </summary>
        private void CheckMissingDataAfterDownloadWithinActivity(IDriverEvent current)
        {
            // Activitaet erhalten zw. SynchsToRequestFirst..Last
            if (current.DateTime > _lastCardDownload)
            {
                if ((_lastEvent.EventType == EventTypes.End || _lastEvent.EventType == EventTypes.ActivityChange)
                    && _lastEvent.IsInsertedActivity
                    && (_lastEvent.IsDrive || _lastEvent.IsWork || _lastEvent.IsStandby))
                {
                    if (current.EventType == EventTypes.End && current.DateTime > _lastEvent.DateTime.AddMinutes(1)
                        && (_lastEvent.EventsourceId != current.EventsourceId || current.IsCardInsert))
                    {
                        _lastActivity = ActivitiesType.Pause;
                    }
                }
            }
        }

        private void MarkEventInfo()
        {
            // Only the last event inside the current window adds its flag, so each event is
            // reported once.
            if (_lastEvent.DateTime >= _lastFillTime)
            {
                switch (_lastEvent.EventType)
                {
                    case EventTypes.ActivityChange:
                        _infoFlag |= ActionInfoFlag.Activitychange;
                        _infoFlag |= ActionInfoFlag.CardInsertUsage;
                        break;
                    case EventTypes.Insert:
                    case EventTypes.Withdrawal:
                        _infoFlag |= ActionInfoFlag.CardInsertAction;
                        break;
                    case EventTypes.InsertWithdrawal:
                        _infoFlag |= ActionInfoFlag.MultipleWithdrawMaschine;
                        break;
                    case EventTypes.DownloadAccess:

                        // prüfungen ohne karte, die nicht als eigenständige Aktivität geruchnet werden
                        _infoFlag |= ActionInfoFlag.DownloadAccess;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Looks ahead up to `_minShortPause` minutes from the start of a pause. If non-pause
        /// activity follows within that time, the pause is a short break. If a tima stamp or
        /// earlier tima work is involved, it counts as drive from service instead. An
        /// insert/withdrawal start never qualifies.
        /// </summary>
        private ActivityDetailFlags CheckShortPause(IDriverEvent current)
        {
            // A local buffer is used so the look-ahead does not disturb `_checkInsertRemoveBuffer`
            // of the main pass.
            CheckInsertRemoveBuffer buffer = new CheckInsertRemoveBuffer();
            var retval = (ActivityDetailFlags)0;

            if (current.EventType != EventTypes.InsertWithdrawal)
            {
                bool containts_service_event = current.EventSubType == EventSubtypes.TimestampManagement;
                containts_service_event = containts_service_event || this._timaWork > 0;
                // evtl. per Zeitstempel verbuchtes Event betrachten
                // for tima
                DateTime checktime = current.DateTime.AddMinutes(_minShortPause);
                IDriverEvent check_last_event = current;

                // suche in den nachfolgenden events bis eine mindestens 15 Min Pause
                // oder ein anderes ENde event auftraucht 
                // oder ein widerspruch ({insert/8-9-activity/insert}) kommt
                // wenn nicht in diesen faellen eine Kurzpause ist, dann nicht
                #region loop
                for (int i = _current_event_index; i < _events.Count; ++i)
                {
                    Event i_event = _events[i];

                    if (CheckSkip(i_event, check_last_event))
                    {
                        continue; // skip
                    }

                    // Once activity has been found, the scan stops at the first event whose minute
                    // starts after the previous checked event. Only same-minute events can still
                    // turn the result back to a pause.
                    if (retval == ActivityDetailFlags.ShortPause)
                    {
                        if (i_event.DateTime.AddSeconds(-i_event.DateTime.Second) > check_last_event.DateTime)
                        {
                            break;
                        }
                    }

                    // 15 minuten schauen
                    if (i_event.DateTime >= checktime) break;

                    if (i_event.EventSubType == EventSubtypes.TimestampManagement)
                    {
                        containts_service_event = true;
                    }
                    ActivitiesType i_activity = GetActivity(i_event.EventSubType);

                    CheckInsertRemoval(i_event, ref i_activity, buffer);
                    if (i_activity == ActivitiesType.Pause)
                    {
                        retval = (ActivityDetailFlags)0;
                    }
                    else
                    {
                        retval = ActivityDetailFlags.ShortPause;
                    }
                    // A pause recorded by an insert/withdrawal event ends the look-ahead as a real
                    // pause.
                    if (i_event.IsPause && i_event.EventType == EventTypes.InsertWithdrawal)
                    {
                        retval = (ActivityDetailFlags)0;
                        break;
                    }
                    check_last_event = i_event;
                }
                if ((retval == ActivityDetailFlags.ShortPause) && containts_service_event == true)
                {
                    retval = ActivityDetailFlags.DriveFromService;
                }
                #endregion
            }
            return retval;
        }

        /// <summary>
        /// adds time to sums
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        /// <param name="act"></param>
        /// <param name="startEvent"></param>
        /// <param name="endEvent"></param>
        private void AddTime(DateTime from, DateTime to, ActivitiesType act, IDriverEvent startEvent, IDriverEvent endEvent)
        {
            // whole minutes
            int diff = (int)(((to.Ticks / 600000000L) - (from.Ticks / 600000000L)));
            ActivityDetailFlags detailflag = 0;

            // add to sums
            switch (act)
            {
                case ActivitiesType.Drive:
                    detailflag = ActivityDetailFlags.Drive;
                    _drive += diff;
                    if (startEvent.IsVehicleExternal)
                    {
                        _driveExternal += diff;
                    }
                    break;
                case ActivitiesType.Work:
                    detailflag = ActivityDetailFlags.Work;
                    _work += diff;
                    if (startEvent.IsVehicleExternal)
                    {
                        _workExternal += diff;
                    }
                    break;
                case ActivitiesType.Standby:
                    detailflag = ActivityDetailFlags.Standby;
                    _standby += diff;
                    if (startEvent.IsVehicleExternal)
                    {
                        _standByExternal += diff;
                    }
                    break;

                // Pause or tima time inside a pending tima span is counted as work and as tima
                // work. The start event's subtype is rewritten to mark whether the tima span began
                // before it.
                case ActivitiesType.Pause:
                case ActivitiesType.Tima:
                    // Ende des aktiven Zeitstempelabschnitts vor Pause / Fahrt
                    if (_timaWorking != null && endEvent != null)
                    {
                        if (act == ActivitiesType.Tima
                            || endEvent.EventSubType == EventSubtypes.TimestampManagement
                            || (this.TimaStampErrorChecker.OverlapHandling == Common.Tima.TimaOverlapHandling.EvaluateNow
                            && startEvent.IsRemovedActivity
                            && endEvent.IsInsertedActivity))
                        {
                            if (_timaWorking < startEvent.DateTime)
                            {
                                startEvent.EventSubType = EventSubtypes.TimestampMultipleCardUsageWithinTimaSpecialframeWithoutPause;
                            }
                            else
                            {
                                startEvent.EventSubType = EventSubtypes.TimestampMultipleCardUsageWithinTimaSpecialframe;
                            }
                            detailflag = ActivityDetailFlags.TimaWork;

                            _timaWork += diff;
                            _work += diff; //  = timastamp
                            break;
                        }
                    }

                    // TimestampManagement wird als Work gezaehlt und nicht mehr triggern soll.
                    if (startEvent.EventSubType == EventSubtypes.TimestampManagement)
                    {
                        startEvent.EventSubType = EventSubtypes.TimestampManagementCalcLater;
                    }
                    break;
                default: // break etc.
                    break;
            }

            #region calculate short breaks
            if (startEvent != null && startEvent.EventType == EventTypes.InsertWithdrawal)
            {
                detailflag |= ActivityDetailFlags.ContainsWaitingForMachanicWorkshop;
            }

            if (startEvent.IsVehicleExternal)
            {
                detailflag |= ActivityDetailFlags.External;
            }
            // Detail flags and `_lastAction` only change for spans of at least one whole minute.
            if (diff > 0) // evtl. Aenderung es Bools muss in die Tabelle eingetragen werden.
            {
                // Going from activity to no activity starts a short-pause check. Going from no
                // activity to activity clears the short-pause state, so a day never starts with
                // short work.
                if ((_lastAction & (ActivityDetailFlags.Drive | ActivityDetailFlags.Standby | ActivityDetailFlags.Work | ActivityDetailFlags.TimaWork)) > 0
                    && (detailflag & (ActivityDetailFlags.Drive | ActivityDetailFlags.Standby | ActivityDetailFlags.Work | ActivityDetailFlags.TimaWork)) == 0)
                {
                    // Kurzpause evtl. bestaetigen
                    detailflag |= ActivityDetailFlags.ContainsExternalBegin;
                    _shortPauseFlag = CheckShortPause(startEvent);
                }
                else if ((_lastAction & (ActivityDetailFlags.Drive | ActivityDetailFlags.Standby | ActivityDetailFlags.Work | ActivityDetailFlags.TimaWork)) == 0
                    && (detailflag & (ActivityDetailFlags.Drive | ActivityDetailFlags.Standby | ActivityDetailFlags.Work | ActivityDetailFlags.TimaWork)) > 0)
                {
                    // Beginnend eine Arbeit
                    detailflag |= ActivityDetailFlags.ContainsExternalBegin;
                    _shortPauseFlag = 0;//no short work as start
                }
                detailflag |= _shortPauseFlag;

                _lastAction = detailflag;
            }

            // Zaehlen
            if (_shortPauseFlag == ActivityDetailFlags.ShortPause)
            {
                _shortPause += diff;
                if (startEvent.IsVehicleExternal)
                {
                    _shortPauseExternal += diff;
                }
            }
            else if (_shortPauseFlag == ActivityDetailFlags.DriveFromService)
            {
                _timaShortWork += diff;
            }
            #endregion

            // Detail rows are only written when both a time zone and a detail table are set. The
            // start minute is the time of day in the `_dbtz` zone.
            if (_dbtz != null && _activities != null)
            {
                _activities.AddToDriverDay(startEvent.IxEvent, endEvent != null ? endEvent.IxEvent : 0
                        , (int)_dbtz.UtcToTz(from).TimeOfDay.TotalMinutes, diff, detailflag, startEvent.EventsourceId);
            }
        }

        /// <summary>
        /// returns the internal activity for an event subtype
        /// </summary>
        /// <param name="subtype"></param>
        /// <returns>activity or Pause if the event isn't a possible end or begin of activity</returns>
        private ActivitiesType GetActivity(EventSubtypes subtype)
        {
            ActivitiesType ret = ActivitiesType.Pause;
            // The ending check comes first, so a subtype that ends an activity stays a pause even
            // if another test would match it.
            if (EventBase.IsKnownDriverActivityEndingSubType(subtype))
                ret = ActivitiesType.Pause; // just for exact information
            else if (EventBase.IsDriveSubType(subtype))
                ret = ActivitiesType.Drive;
            else if (EventBase.IsWorkSubType(subtype))
                ret = ActivitiesType.Work;
            else if (EventBase.IsStandbySubType(subtype))
                ret = ActivitiesType.Standby;
            else if (EventBase.IsTimaStampSubType(subtype))
                ret = ActivitiesType.Tima;
            return ret;
        }

        private void ResetTime()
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

        private CheckInsertRemoveBuffer _checkInsertRemoveBuffer = new CheckInsertRemoveBuffer();

        /// <summary>
        /// This buffer holds the activity events of one minute, used to resolve the activity at a
        /// card insert or withdrawal. It is cleared when a new minute begins.
        /// </summary>
        private class CheckInsertRemoveBuffer
        {
            internal IDriverEvent InsertEvent { get; set; }
            internal void Clear()
            {
                NextMinute = DateTime.MinValue;
                AmbigousEvents.Clear();
                InsertEvent = null;
            }

            /// <summary>
            /// `MinValue` makes the first activity event always open a new minute.
            /// </summary>
            internal DateTime NextMinute { get; set; } = DateTime.MinValue;
            internal List<IDriverEvent> AmbigousEvents { get; set; } = new List<IDriverEvent>();
        }
    }
}
