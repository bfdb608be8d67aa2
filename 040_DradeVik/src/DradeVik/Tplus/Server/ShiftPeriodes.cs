/*
 * Turns a driver's tachograph events into rest times, work shifts and per-day shift splits, using
 * the law parameters held in _params. Calculate first gets rest times from DriverRestsCalculation
 * over the whole event range, which also sets _firstNoPauseEvent. BuildShift then walks those
 * rests in order, emitting rest fill items for each rest and one shift for each gap between rests.
 * Every item goes through FillSplit, which reads a time-ordered activity table from a shared
 * running index and spreads its minutes into day splits and four correction accumulators carried
 * from item to item. BuildPauses is a separate static scan that collects pauses and ferry or
 * tunnel crossings from an event collection.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Linq;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Extensions;
using DradeVik.Tplus.Entities.Interfaces;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using Tplus.Server.CommonInfringments;

using ActivityDetailFlags = GaltaFen.DataContract.TachoGroups.ActivityDetailFlags;
using EventSubtypes = GaltaFen.DataContract.TachoGroups.EventSubtypes;
using Event = DradeVik.Tplus.Entities.Event;
using EventTypes = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes;
using VehicleTypes = GaltaFen.DataContract.TachoGroups.VehicleTypes;

namespace DradeVik.Tplus.Server
{
	public class ShiftPeriodes
	{
        /// <summary>
        /// Created once per instance and passed to every rest calculation, so a later ChSetArv2
        /// call changes the rules for all calculations run after it.
        /// </summary>
        private readonly LawInterpretationParameters _params;

        /// <summary>
        /// Number of days that ShiftPreloadBack steps back before a requested start.
        /// </summary>
        private const int EventPreloadDays = 22;
        /// <summary>
        /// Number of days that ShiftPostloadForward steps forward after a requested end.
        /// </summary>
        private const int EventPostloadDays = 22;

        private long _idDriver;
        private NationNumeric _driverCountry;
        private EventsCollection _events;
        /// <summary>
        /// Written through the out parameter of both rest calculations and read by BuildShift as
        /// the start of the first shift, so a rest calculation must run before BuildShift.
        /// </summary>
        private DateTime _firstNoPauseEvent;
        /// <summary>
        /// Day on which the calculation starts; FillSplit compares split days with it to add extra
        /// corrections for shifts that began before it.
        /// </summary>
        private DateTime _startCalculation;
        /// <summary>
        /// Passed by reference into every rest calculation; nothing in this class clears these two
        /// lists between calls.
        /// </summary>
        private List<EventElement> _pauses = new List<EventElement>();
        private List<EventElement> _ferryTrains = new List<EventElement>();

        /// <summary>
        /// Optional connection, used only by Test.
        /// </summary>
        private SqlConnection _conn;


        /// <summary>
        /// Running correction accumulators, one per day, kept across FillSplit calls. Each is
        /// flushed into ShiftDaySplits once a later day is reached, and any left over are flushed
        /// at the end of BuildShift.
        /// </summary>
        private DriverDayShiftSplit _preDailyValueCorrection;
        private DriverDayShiftSplit _preRunningSumsCorrection;

        private DriverDayShiftSplit _postDailyValueCorrection;
        private DriverDayShiftSplit _postRunningSumsCorrection;


        internal List<RestTime> DriverRestTimes { get; set; }

        internal List<DriverDayShiftItem> ShiftItems { get; set; }
        internal List<DriverDayShiftSplit> ShiftDaySplits { get; set; }


        /// <summary>
        /// Returns start minus EventPreloadDays, clamped to the SQL Server minimum date. A start 30
        /// days after that minimum gives start minus 22 days, while a start 10 days after it gives
        /// the minimum itself, so the result is never out of range for SQL.
        /// </summary>
        public static DateTime ShiftPreloadBack( DateTime start )
        {
            return start > SqlDateTime.MinValue.Value.AddDays( EventPreloadDays ) ? start.AddDays( -EventPreloadDays ) : SqlDateTime.MinValue.Value;
        }

        /// <summary>
        /// Returns end plus EventPostloadDays, clamped to DateTime.MaxValue, so adding the days can
        /// never overflow.
        /// </summary>
        public static DateTime ShiftPostloadForward( DateTime end )
        {
            return end < DateTime.MaxValue.AddDays( -EventPostloadDays ) ? end.AddDays( EventPostloadDays ) : DateTime.MaxValue;
        }


        /// <summary>
        /// Starts with the MR_EG_561_06_EC rule set; ChSetArv2 can switch it afterwards. The conn
        /// argument may be null, in which case Test does nothing.
        /// </summary>
        public ShiftPeriodes( List<Event> events, long idDriver, DateTime startCalculation, NationNumeric driverCountry, SqlConnection conn = null )
        {
            _params = new LawInterpretationParameters();
            _params.Rulename = Laws.MR_EG_561_06_EC;

            _idDriver = idDriver;
            _driverCountry = driverCountry;

            _events = new EventsCollection( events );

            _startCalculation = startCalculation;

            _conn = conn;
        }

        /// <summary>
        /// Order matters: the rest times and _firstNoPauseEvent must exist before BuildShift reads
        /// them. Rests are taken over the full event range, while shifts are built one day beyond
        /// start and end on each side, so shifts crossing the edges are still complete.
        /// </summary>
        internal void Calculate( DateTime start, DateTime end, DBTimeZone _dbtz, long _actuator, Driver_day_activity_detailsTbl _activities, bool isOfScopeStart )
        {
            DriverRestTimes = CalcDriverRestTimes( isOfScopeStart );

            // BuildShift also replaces ShiftItems and ShiftDaySplits internally; this assignment
            // stores the same list it returns.
            ShiftItems = BuildShift( _dbtz, start.AddDays( -1 ), end.AddDays( 1 ), _activities );
        }

        /// <summary>
        /// Unlike CalcDriverRestTimes, this limits the rest calculation to from and to and passes
        /// the police control flag, then derives drive periods from those rests. It also overwrites
        /// _firstNoPauseEvent, which BuildShift reads later.
        /// </summary>
        internal List<EventElement> BuildDrivePeriods( DateTime from, DateTime to, DateTime firstDayStart, bool isPoliceControlIxvoVia = false )
        {
            var rest = DriverRestsCalculation.CalcDriverRestTimes( _events, _params, _pauses, _ferryTrains, from, to, firstDayStart, _driverCountry, out _firstNoPauseEvent, isPoliceControlIxvoVia, false );
            var driveTimes = DriverRestsCalculation.BuildDrivePeriods( rest, _params, _firstNoPauseEvent );

            return driveTimes;
        }

        /// <summary>
        /// Covers the whole representable range, from the SQL minimum date to DateTime.MaxValue,
        /// with no police control handling.
        /// </summary>
        internal List<RestTime> CalcDriverRestTimes( bool isOfScopeStart = false )
        {
            return DriverRestsCalculation.CalcDriverRestTimes( _events, _params, _pauses, _ferryTrains, SqlDateTime.MinValue.Value, DateTime.MaxValue, SqlDateTime.MinValue.Value, _driverCountry, out _firstNoPauseEvent, false, isOfScopeStart );
        }

        /// <summary>
        /// Writes the text into the t_debug table with the server time. It returns silently when no
        /// connection was given, and a null text is stored as an empty suffix.
        /// </summary>
        public void Test( string text )
        {
            if( _conn == null )
                return;

            using( SqlCommand cmd = _conn.CreateCommand() )
            {
                cmd.CommandText = @"
 insert into t_debug(at, msg) values(getdate(), 'test: 1 ' + @text)";
                cmd.Parameters.AddWithValue( "@text", (object)text ?? string.Empty );
                cmd.ExecuteNonQuery();
            }
        }

        public bool IsArbZG_DE { get; set; }

        /// <summary>
        /// A self-driver gets a 24-hour ordinary weekly rest and anyone else gets 32 hours. Both
        /// get a 20-hour reduced weekly rest and a 288-hour (12-day) weekly maximum. The rule name
        /// is switched to EU_AETR. Only calculations run after this call see the change.
        /// </summary>
        public void ChSetArv2( bool isSelfDriver )
        {
            if( isSelfDriver )
            {
                _params.WeekRestOrdinary = TimeSpan.FromHours( 24 );
                _params.WeekRestReduced  = TimeSpan.FromHours( 20 );
            }
            else
            {
                _params.WeekRestOrdinary = TimeSpan.FromHours( 32 );
                _params.WeekRestReduced  = TimeSpan.FromHours( 20 );
            }

            _params.WeekMaxDuration = TimeSpan.FromHours( 288 );

            _params.Rulename = Laws.EU_AETR;
        }

        internal enum PState { rest, work, noRest, drive }

        /// <summary>
        /// Scans events from `from` towards `to` with two cursors: eveActual is the event that
        /// opened the current segment and eve is the next candidate. Each segment is classed as
        /// rest, work or noRest. When the class changes, the closed segment is appended to pauses
        /// if it qualifies: rest segments need PeriodeBreakMinPause, and work segments, when
        /// OptionPeriodeBreakWork is set, need PeriodeBreakWork summed over consecutive work
        /// segments. Ferry, tunnel and ferry-train events are recorded in ferryTrains.
        /// firstNoPauseEvent receives the first inserted or manual work, drive or standby time.
        /// </summary>
        public static void BuildPauses( EventsCollection events, List<EventElement> ferryTrains, List<EventElement> pauses, ref DateTime firstNoPauseEvent, LawInterpretationParameters lawparams, DateTime from, DateTime to, bool isOfScopeStart, bool isForVehicleView = false, NationNumeric? driverCountry = null)
        {
            events.MoveFirst( from );

            var eveActual = events.GetActual();
            events.GetActual( );
            var eve = events.GetNext();

            // With fewer than two events from `from` onward, both lists and firstNoPauseEvent are
            // left untouched.
            if( eve == null || eveActual == null )
                return;

            // The SQL minimum date marks firstNoPauseEvent as not yet found; the checks below only
            // set it while it still holds this value.
            firstNoPauseEvent = SqlDateTime.MinValue.Value;

            // IsLastEveEvent is the class of the segment now open, IsEveEvent is the class worked
            // out in this step (it keeps its old value when no rule below matches), and
            // LastIsEveEvent is the class of the segment before the open one.
            PState IsLastEveEvent = PState.rest;
            PState IsEveEvent     = PState.rest;
            PState LastIsEveEvent = PState.rest;

            // Minutes of work-class segments added up since the last stored pause or the last
            // drive or standby event.
            int workPauseDuration = 0;

            // The open segment. It starts at the SQL minimum date, which the end-of-scan checks
            // treat as no real start.
            EventElement pause = new EventElement( SqlDateTime.MinValue.Value, 0 );
            pause.HasOutOfScope = isOfScopeStart;
            EventElement lastPause = new EventElement( SqlDateTime.MinValue.Value, 90 * 60 );
            IDriverEvent lastFerryTrain = null;

            while( eveActual.DateTime < to && eve != null )
            {
                if(  eve.EventSubType == EventSubtypes.FERRY_BOAT ||
                     eve.EventSubType == EventSubtypes.TUNNEL ||
                     eve.EventSubType == EventSubtypes.FERRY_TRAIN )
                {
                    // A crossing that shares its timestamp with a SHIP event is not recorded.
                    if( !events.GetEventsWithSameDateTime( eve.DateTime ).Exists( x => x.EventSubType == EventSubtypes.SHIP ) )
                    {
                        lastFerryTrain = eve;
                        ferryTrains.Add( new EventElement( eve.DateTime, 0 ) );
                    }
                }

                // Each positioned event overwrites the flag on the open pause, so the last
                // positioned event in a segment decides it. The flag is copied to the next pause
                // when a segment closes.
                if( eve.HasPositionInfo && driverCountry.HasValue )
                {
                    pause.IsInternational = IsEventPositionInternationalFreightTransport( eve, driverCountry );
                }

                if( !eve.IsActivityRelevant || eve.EventSubType == EventSubtypes.ENTRY_EXIT_COUNTRY ||
                    (isForVehicleView && eve.IsSlot2) )
                {
                    eve = events.GetNext();
                    continue;
                }

                bool wasLastEveTemporaryevent = eveActual.IsNotNull;
                bool wasEveTemporaryevent     = eve.IsNotNull;


                // Seconds are dropped from both cursors, except for an unknown activity stamped
                // 23:59:59. For example 10:15:42 becomes 10:15:00. The events are changed in
                // place, so the collection keeps the truncated times.
                if( eveActual.EventSubType == EventSubtypes.UNKNOWN_ACTIVITY &&
                    eveActual.DateTime.Hour == 23 && eveActual.DateTime.Minute == 59 && eveActual.DateTime.Second == 59 )
                { }
                else
                    eveActual.DateTime = eveActual.DateTime.AddSeconds( -eveActual.DateTime.Second );

                if( eve.EventSubType == EventSubtypes.UNKNOWN_ACTIVITY &&
                    eve.DateTime.Hour == 23 && eve.DateTime.Minute == 59 && eve.DateTime.Second == 59 )
                { }
                else
                    eve.DateTime = eve.DateTime.AddSeconds( -eve.DateTime.Second );

                // The IsNotNull flags were read before the DateTime assignments and are written
                // back here, so their values survive the truncation.
                eve.IsNotNull      = wasEveTemporaryevent;
                eveActual.IsNotNull = wasLastEveTemporaryevent;


                if( eveActual.IsDrive || ( eve != null && eve.IsDrive ) )
                {
                    pause.HasDriverDrive = true;
                }

                if( eveActual.IsScope || ( eve != null && eve.IsScope ) )
                {
                    pause.HasOutOfScope = true;
                }

                // End-of-day markers, and removed non-manual activities stamped at exactly
                // midnight, are skipped only after they have set the drive and scope flags above.
                if( eve.DateTime.TimeOfDay == new TimeSpan( 23, 59, 59 ) ||
                    ( eve.DateTime == eve.DateTime.Date && eve.IsRemovedActivity && !eve.IsManualActivity ) )
                {
                    eve = events.GetNext();
                    continue;
                }

                // An event in the same minute as eveActual may take over as eveActual, but it is
                // never handled on its own. SkipSameTimeEvent always returns true, so the loop
                // moves on.
                if( eve.DateTime.Date == eveActual.DateTime.Date &&
                    eve.DateTime.Hour == eveActual.DateTime.Hour &&
                    eve.DateTime.Minute == eveActual.DateTime.Minute )
                {
                    bool ShiftEvent;
                    bool skip = SkipSameTimeEvent( eve, eveActual, out ShiftEvent );

                    if( ShiftEvent )
                    {
                        eveActual = eve;
                    }

                    if( skip )
                    {
                        eve = events.GetNext();
                        continue;
                    }
                }


                // A pause, a removed non-manual non-TachoMan activity, an activity ending or a
                // ferry crossing makes the step rest, and lastPause.Start follows the latest such
                // time.
                if( eveActual.IsPause ||
                    ( eveActual.IsRemovedActivity && !eveActual.IsManualActivity && eveActual.EventType != EventTypes.TachoMan ) ||
                    eveActual.IsActivityEnding( true ) ||
                    eveActual.EventSubType == EventSubtypes.FERRY_CROSSING )
                {
                    // vodna prevozna sredstva takisto spada v "pauze", sicer vozli izven nase domovine
                    // nimajo drugega nacina, da bi prišli kam so namenjeni (pri naši zakonodaji to šteje kot vožnja)
                    IsEveEvent = PState.rest;
                    lastPause.Start = eveActual.DateTime;
                }


                // Only inserted or manual activities turn the step into work or noRest. Recorded
                // drive events do not change the class, but they do set HasDriverDrive and reset
                // workPauseDuration below.
                if( eveActual.IsInsertedActivity || eveActual.IsManualActivity )
                {
                    if( eveActual.IsWork )
                    {
                        IsEveEvent = PState.work;

                        if( firstNoPauseEvent == SqlDateTime.MinValue.Value )
                        {
                            firstNoPauseEvent = eveActual.DateTime;
                        }
                    }
                    else if( eveActual.IsDrive || eveActual.IsStandby )
                    {
                        IsEveEvent = PState.noRest;
                        if( firstNoPauseEvent == SqlDateTime.MinValue.Value )
                        {
                            firstNoPauseEvent = eveActual.DateTime;
                        }
                    }
                }


                // A class change closes the open segment at eveActual's time. Segments of the same
                // class are therefore merged without any check.
                if( IsEveEvent != IsLastEveEvent )
                {
                    pause.setEnd( eveActual.DateTime );

                    if( lawparams.OptionPeriodeBreakWork && IsLastEveEvent == PState.work )
                    {
                        // Example, assuming PeriodeBreakWork is 45 minutes: after a 20-minute work
                        // segment workPauseDuration is 20. A later 30-minute one gives 30 + 20 =
                        // 50, which is at least 45, so the pause is stored with its start moved 20
                        // minutes earlier.
                        if( pause.DurationMin + workPauseDuration >= lawparams.PeriodeBreakWork.TotalMinutes )
                        {
                            // With OptionPeriodeBreakMidnight set, the combined span must also
                            // cross midnight counted from the pause start.
                            if( !lawparams.OptionPeriodeBreakMidnight ||
                                pause.Start.Date < pause.Start.AddMinutes( pause.DurationMin + workPauseDuration ).Date )
                            {
                                if( lastPause.Start < DateTime.MaxValue )
                                {
                                    if( workPauseDuration > 0 && pauses.Count > 0 )
                                    {
                                        EventElement lp = pauses[pauses.Count - 1];

                                        // Moving the start back never goes past the end of the
                                        // previously stored pause, so the two cannot overlap.
                                        if( lp.End <= pause.Start.AddMinutes( -workPauseDuration ) )
                                        {
                                            pause.Start = pause.Start.AddMinutes( -workPauseDuration );
                                        }
                                        else
                                        {
                                            pause.Start = lp.End;
                                        }
                                    }


                                    // pregleda ce je prišlo do gibanja vozila z dvigalnim vozilom
                                    if( lastFerryTrain != null && ( lastFerryTrain.DateTime.AddMinutes( 10 ) >= pause.Start && lastFerryTrain.DateTime.AddMinutes( -10 ) <= pause.End ) )
                                        pause.HasFerryTrain = true;

                                    pauses.Add( pause );
                                    workPauseDuration = 0;
                                }
                            }
                        }

                        // This runs whether or not the pause was stored, so a stored work pause's
                        // own minutes start the next sum right after the reset to zero.
                        workPauseDuration += pause.DurationMin;
                    }
                    else if( IsLastEveEvent == PState.rest )
                    {
                        // A rest segment is stored only when it lasts at least
                        // PeriodeBreakMinPause; a shorter one leaves workPauseDuration as it was.
                        if( pause.DurationMin >= lawparams.PeriodeBreakMinPause.TotalMinutes )
                        {
                            // pregleda ce je prišlo do gibanja vozila z dvigalnim vozilom
                            if( lastFerryTrain != null && ( lastFerryTrain.DateTime.AddMinutes( 10 ) >= pause.Start && lastFerryTrain.DateTime.AddMinutes( -10 ) <= pause.End ) )
                                pause.HasFerryTrain = true;

                            if( lastPause.Start < DateTime.MaxValue )
                            {
                                pauses.Add( pause );
                                workPauseDuration = 0;
                            }
                        }
                    }



                    // The next segment runs from eveActual to eve and keeps the international flag
                    // of the segment it follows.
                    pause     = new EventElement( eveActual.DateTime, eve.DateTime ) { IsInternational = pause.IsInternational };
                    LastIsEveEvent = IsLastEveEvent;
                    IsLastEveEvent = IsEveEvent;
                }



                // Any drive or standby event ends the run of added-up work minutes.
                if( eveActual.IsDrive || eveActual.IsStandby )
                {
                    workPauseDuration = 0;
                }


                // eveActual moves only to events that can start a new segment; other events are
                // passed over and stay inside the current one.
                if( eve != null )
                {
                    if( eve.IsInsertedActivity && ( eve.IsWork || eve.IsDrive || eve.IsStandby ) || // natancno vnesena
                        eve.IsPause || eve.IsRemovedActivity || eve.IsActivityEnding( true ) || eve.EventSubType == EventSubtypes.FERRY_CROSSING )
                    {
                        eveActual = eve;
                    }
                }

                eve = events.GetNext();

            }


            // When the scan ends after two rest classes in a row, lastPause is moved to the open
            // pause's start and stored, unless that start is still the SQL minimum date.
            if( IsLastEveEvent == PState.rest && LastIsEveEvent == PState.rest )
            {
                lastPause.Start = pause.Start;
                if( lastFerryTrain != null && ( lastFerryTrain.DateTime.AddMinutes( 10 ) >= pause.Start && lastFerryTrain.DateTime.AddMinutes( -10 ) <= pause.End ) )
                    pause.HasFerryTrain = true;

                if( lastPause.Start != SqlDateTime.MinValue.Value )
                    pauses.Add( lastPause );
            }


            // A trailing rest is closed at the last inserted work, drive or standby time.
            // Otherwise it is stored as open-ended, ten days long, and only when it has a real
            // start.
            if( IsLastEveEvent == PState.rest )
            {
                if( eveActual.IsInsertedActivity )
                {
                    if( eveActual.IsDrive || eveActual.IsWork || eveActual.IsStandby )
                    {
                        pause.setEnd( eveActual.DateTime );
                        pauses.Add( pause );
                    }
                    else
                    {
                        pause.End = pause.Start.AddDays( 10 );
                        if( pause.Start != SqlDateTime.MinValue.Value )
                            pauses.Add( pause );
                    }
                }
                else
                {
                    pause.End = pause.Start.AddDays( 10 );
                    if( pause.Start != SqlDateTime.MinValue.Value )
                        pauses.Add( pause );
                }
            }
            else if( lastPause.End != eveActual.DateTime || IsLastEveEvent == PState.noRest )
            {
                pause = new EventElement( eveActual.DateTime, 90 * 60 );

                pauses.Add( pause );
            }


            // manjse duplicate periode združi v eno
            for( int i = 1; i < pauses.Count; i++ )
            {
                if( pauses[i].Start == pauses[i - 1].End )
                {
                    pauses[i - 1].End = pauses[i].End;
                    pauses.RemoveAt( i );
                    i--;
                }
            }
        }


        /// <summary>
        /// Only events with position data from a passenger vehicle with a known country of
        /// establishment (not UNK, EUR or America) can count. The current country comes from
        /// MapsCountriesId when present, otherwise it is parsed from the event value. A country
        /// that cannot be resolved gives false.
        /// </summary>
        private static bool IsEventPositionInternationalFreightTransport( IDriverEvent eve, NationNumeric? driverCountry )
        {
            bool isInternational = false;

            if( eve.HasPositionInfo
                && driverCountry != null
                && eve.EventSourceVehicleType == VehicleTypes.PASSENGER
                && eve.EventSourceCountryOfEstablishment != NationNumeric.UNK
                && eve.EventSourceCountryOfEstablishment != NationNumeric.EUR
                && eve.EventSourceCountryOfEstablishment != NationNumeric.America )
            {
                if( string.IsNullOrEmpty( eve.MapsCountriesId ) )
                {
                    var tempCountry = EventBase.GetCountryCodeFromEventValue( eve.Value, eve.EventType );
                    if( !String.IsNullOrEmpty( tempCountry ) && Utils.EnumTryParse<NationNumeric>( tempCountry, out var tempCountry_parsed ) )
                    {
                        isInternational = IsInternational(tempCountry_parsed, driverCountry, eve.EventSourceCountryOfEstablishment );
                    }
                }
                else
                {
                    var currCountry = NationCodes.GetNationNumeric( eve.MapsCountriesId );
                    if( currCountry != null )
                    {
                        isInternational = IsInternational( (NationNumeric)currCountry, driverCountry,  eve.EventSourceCountryOfEstablishment );
                    }
                }
            }

            return isInternational;
        }

        /// <summary>
        /// True only when the current country differs from both the driver's country and the
        /// vehicle's country of establishment. A vehicle from country A with a driver from country
        /// A gives true in country B and false in country A.
        /// </summary>
        private static bool IsInternational( NationNumeric currentCountry, NationNumeric? driverCountry, NationNumeric eventSourceCountryOfEstablishment )
        {
            return currentCountry != driverCountry && currentCountry != eventSourceCountryOfEstablishment;
        }

        /// <summary>
        /// skip is never changed, so every call returns true. shiftEvent tells the caller to make
        /// eve the new eveActual. That happens for a TachoMan event over a non-TachoMan one in the
        /// same second, for a Tima event after a daily rest period, and, after anything but a daily
        /// rest period, for any event that could start a new segment.
        /// </summary>
        private static bool SkipSameTimeEvent( IDriverEvent eve, IDriverEvent lastEve, out bool shiftEvent )
        {
            bool skip         = true;
            shiftEvent        = false;

            if( eve.DateTime.Second == lastEve.DateTime.Second &&
                eve.EventType == EventTypes.TachoMan && lastEve.EventType != EventTypes.TachoMan )
            {
                shiftEvent = true;
            }

            if( lastEve.EventSubType == EventSubtypes.Daily_Rest_Period )
            {
                if( eve.IsTima )
                {
                    shiftEvent = true;
                }
            }

            if( lastEve.EventSubType != EventSubtypes.Daily_Rest_Period )
            {
                if( ( eve.IsInsertedActivity && ( eve.IsWork || eve.IsDrive || eve.IsStandby ) ) || // natancno vnesena
                    ( eve.IsPause || eve.IsRemovedActivity || eve.IsActivityEnding( true ) || eve.EventSubType == EventSubtypes.FERRY_CROSSING || eve.EventSubType == EventSubtypes.UNKNOWN_ACTIVITY ) )
                {
                    shiftEvent = true;
                }
            }

            return skip;
        }



        /// <summary>
        /// Walks DriverRestTimes in order, so DriverRestTimes must already be computed. Each rest
        /// is split into per-day rest items, and the gap between two rests becomes one shift.
        /// Before the first rest, the shift runs from the first non-pause event. All items share
        /// one activityindex, so the activity table is read forward only once.
        /// </summary>
        private List<DriverDayShiftItem> BuildShift( DBTimeZone dbtz, DateTime from, DateTime to, Driver_day_activity_detailsTbl activities )
        {
            ShiftItems      = new List<DriverDayShiftItem>( DriverRestTimes.Count * 2 );
            // The capacities are only size hints; the lists grow as needed.
            ShiftDaySplits  = new List<DriverDayShiftSplit>( (int)( to - from ).TotalDays * 2 + 100 );

            // The accumulators are reset so nothing carries over from an earlier call.
            _preDailyValueCorrection   = null;
            _preRunningSumsCorrection  = null;

            _postDailyValueCorrection  = null;
            _postRunningSumsCorrection = null;


            DriverDayShiftItem peri    = null;

            RestTime predecessor = null;

            DateTime startPrevious = SqlDateTime.MinValue.Value;
            DateTime breakStart    = SqlDateTime.MinValue.Value;

            int activityindex      = 0;

            
            foreach( var rt in DriverRestTimes )
            {
                var firstNoPauseEvent = dbtz.UtcToTz( _firstNoPauseEvent );
                var startCurrent      = dbtz.UtcToTz( rt.Start );     
                var endCurrent        = dbtz.UtcToTz( rt.End );

                // For a FrontJourney rest, the rest is taken to start where its first interruption
                // ends.
                if( rt.itype == RestTime.RestType.FrontJourney )
                {
                    startCurrent      = dbtz.UtcToTz( rt.Interuption1End );
                }

                // Seconds are dropped so the times match the minute-based activity rows.
                if( endCurrent.Second > 0 )
                {
                    endCurrent      = endCurrent.AddSeconds( -endCurrent.Second );
                }

                if( startCurrent.Second > 0 )
                {
                    startCurrent    = startCurrent.AddSeconds( -startCurrent.Second );
                }

                // A rest before the fixed cutoff date, or one ending before from, only seeds the
                // state. It becomes the predecessor, its end starts the next shift, and its start
                // is set to one minute before midnight of the first non-pause event's day.
                if( startCurrent < new DateTime( 1970, 1, 1 ) || endCurrent < from )
                { // manjkajoče DDD datoteke
                    DateTime date = firstNoPauseEvent.Date.AddMinutes( -1 )
                        ;
                    predecessor = rt;
                    startPrevious = date;
                    breakStart = endCurrent;
                    continue;
                }

                // startPrevious is the start of the last rest accepted, so the loop stops once a
                // rest has begun after to.
                if( startPrevious > to )
                    break;

                // A daily or weekly rest shorter than PeriodeBreakMin is ignored completely, so
                // the current shift runs on across it.
                if( rt.itype == RestTime.RestType.DailyRest || rt.itype == RestTime.RestType.WeeklyRest )
                {
                    if( rt.TotalDuration < _params.PeriodeBreakMin )
                    {
                        continue;
                    }
                }

                if( predecessor != null )
                {
                    if( startPrevious > new DateTime( 1970, 1, 1 ) )
                    {
                        // The previous rest is cut at each midnight into rest items. A rest from
                        // 20:00 to 08:00 the next day gives 20:00:00.010 to midnight, then
                        // 00:00:00.010 to 07:59:59.990. The 10 ms offsets keep every rest item
                        // strictly inside the rest, so it shares no instant with the shifts on
                        // either side.
                        while( startPrevious.Date < breakStart.Date )
                        {
                            DateTime nextDay  = startPrevious.Date.AddDays( 1 );
                            var      fillshift    = new DriverDayShiftItem(
                                _idDriver,
                                dbtz.TzIndex,
                                startPrevious.AddMilliseconds( 10 ),
                                nextDay );
                            fillshift.IsRest             = true;
                            fillshift.HasDriverDrive     = predecessor.HasDriverDrive;
                            fillshift.HasFerryTrain      = predecessor.HasFerryTrain;
                            fillshift.HasOutOfScope      = predecessor.HasOutOfScope;

                            if( fillshift.DurationMin > 0 )
                                activityindex = FillSplit(fillshift, activityindex, activities, from, to);

                            startPrevious = nextDay;
                        }

                        DriverDayShiftItem fillshift1 = new DriverDayShiftItem(
                                _idDriver,
                                dbtz.TzIndex,
                                startPrevious.AddMilliseconds(10),
                                breakStart.AddMilliseconds(-10));
                        fillshift1.IsRest = true;
                        fillshift1.HasDriverDrive     = predecessor.HasDriverDrive;
                        fillshift1.HasFerryTrain      = predecessor.HasFerryTrain;
                        fillshift1.HasOutOfScope      = predecessor.HasOutOfScope;
                        if (fillshift1.DurationMin > 0)
                            activityindex = FillSplit(fillshift1, activityindex, activities, from, to);
                    }

                    // The work shift runs from the end of the previous rest to the start of this
                    // one and takes its flags from the previous rest.
                    peri = new DriverDayShiftItem(
                        _idDriver,
                        dbtz.TzIndex,
                        breakStart,
                        startCurrent );
                    peri.HasDriverDrive     = predecessor.HasDriverDrive;
                    peri.HasFerryTrain      = predecessor.HasFerryTrain;
                    peri.HasOutOfScope      = predecessor.HasOutOfScope;
                }
                else
                {
                    peri = new DriverDayShiftItem(
                        _idDriver,
                        dbtz.TzIndex,
                        firstNoPauseEvent,
                        startCurrent );
                }

                // Zero-length shifts produce no items and no splits.
                if( peri.DurationMin > 0 )
                    activityindex = FillSplit(peri, activityindex, activities, from, to);

                predecessor = rt;

                startPrevious = startCurrent;
                breakStart    = endCurrent;
            }

            // These flush the accumulators still open after the last shift; CheckedAddSplit drops
            // any that are empty or outside from and to.
            CheckedAddSplit(_preDailyValueCorrection, from, to );
            CheckedAddSplit(_preRunningSumsCorrection, from, to );
            CheckedAddSplit(_postDailyValueCorrection, from, to );
            CheckedAddSplit(_postRunningSumsCorrection, from, to );

            return ShiftItems;
        }

        /// <summary>
        /// Reads activity rows from activityindex and returns the index where the next item should
        /// continue. The rows must be sorted by time and items passed in time order. The index
        /// stops at the first row starting at or after shift.End. A shift longer than
        /// short.MaxValue minutes is skipped and the index is left unchanged.
        /// </summary>
        private int FillSplit(DriverDayShiftItem shift, int activityindex, Driver_day_activity_detailsTbl activities, DateTime from, DateTime to)
        {
            if( shift.DurationMin > short.MaxValue )
                return activityindex;

            var shiftStartDay = shift.StartDay;
            var shiftEndDay = shift.EndDay;

            // shiftPreCorrection starts with the whole item's minutes and loses each day as it is
            // processed, so it holds the minutes of the days still ahead.
            // shiftPreCalculationsCorrection gains each processed day, so it holds the minutes of
            // the days already done.
            var shiftPreCorrection = new DriverDayShiftSplit(shift, shift.StartDay, DriverDayShiftSplit.SplitTypes.PreCorrection);
            var shiftPreCalculationsCorrection = new DriverDayShiftSplit(shift, shift.StartDay, DriverDayShiftSplit.SplitTypes.PreCalculationsCorrection);

            List<DriverDayShiftSplit> splits = new List<DriverDayShiftSplit>(3);

            DriverDayShiftSplit split = new DriverDayShiftSplit( shift, shift.StartDay, DriverDayShiftSplit.SplitTypes.Normal );
            
            
            for(; activityindex < activities.Count; activityindex++ )
            {
                var row = activities[activityindex];
                
                if( row.Day_date.AddMinutes( row.Mt_to ) <= shift.Start )
                    continue;

                if( row.Day_date.AddMinutes( row.Mt_from ) >= shift.End )
                    break;

                // A row with a later day closes the current split. If the first matching row falls
                // after shift.StartDay, an empty split for the start day is kept as well.
                if( row.Day_date > split.Day )
                {
                    splits.Add(split);
                    split = new DriverDayShiftSplit(shift, row.Day_date, DriverDayShiftSplit.SplitTypes.Normal);
                }

                // Each row's minutes go into the whole item, its day split and the remaining-days
                // total. Mt_duration is cast to short.
                AddCorrectionDetail( shift, (short)row.Mt_duration, row.Activity );
                AddCorrectionDetail( split, (short)row.Mt_duration, row.Activity );
                AddCorrectionDetail( shiftPreCorrection, (short)row.Mt_duration, row.Activity );
            }
            splits.Add(split);

            // Only items lying fully inside from and to are output, but their splits still update
            // the accumulators.
            if( shift.Start >= from && shift.End <= to)
                ShiftItems.Add( shift );

            foreach ( var s in splits)
            {
                // Accumulators for earlier days are flushed before being replaced. One for the
                // same day is kept, so items on the same day add to it.
                CheckedAddSplit(_preDailyValueCorrection, from, s.Day.AddDays(-1));
                CheckedAddSplit(_preRunningSumsCorrection, from, s.Day.AddDays(-1));
                CheckedAddSplit(_postDailyValueCorrection, from, s.Day.AddDays(-1));
                CheckedAddSplit(_postRunningSumsCorrection, from, s.Day.AddDays(-1));

                if (_preDailyValueCorrection == null || _preDailyValueCorrection.Day < s.Day)
                {
                    _preDailyValueCorrection = new DriverDayShiftSplit(shift, s.Day, DriverDayShiftSplit.SplitTypes.Normal);
                }

                if (_preRunningSumsCorrection == null || _preRunningSumsCorrection.Day < s.Day)
                {
                    _preRunningSumsCorrection = new DriverDayShiftSplit(shift, s.Day, DriverDayShiftSplit.SplitTypes.PreCorrection);
                }

                if (_postDailyValueCorrection == null || _postDailyValueCorrection.Day < s.Day)
                {
                    _postDailyValueCorrection = new DriverDayShiftSplit(shift, s.Day, DriverDayShiftSplit.SplitTypes.PostCorrection);
                }

                if (_postRunningSumsCorrection == null || _postRunningSumsCorrection.Day < s.Day)
                {
                    _postRunningSumsCorrection = new DriverDayShiftSplit(shift, s.Day, DriverDayShiftSplit.SplitTypes.PreCalculationsCorrection);
                }

                // For an item that began before the calculation start day, two splits are added on
                // that day: one subtracting the minutes of this day and later, and one holding the
                // minutes of earlier days.
                if (shiftStartDay < _startCalculation && s.Day == _startCalculation)
                {
                    var shitStartCorrection = new DriverDayShiftSplit(shift, s.Day, DriverDayShiftSplit.SplitTypes.ShiftPreCalculationsCorrection);
                    SubstractTo(shitStartCorrection, shiftPreCorrection);
                    CheckedAddSplit(shitStartCorrection, from, to);

                    var shitEndCorrection = new DriverDayShiftSplit(shift, s.Day, DriverDayShiftSplit.SplitTypes.ShiftPostCorrection);
                    AddTo(shitEndCorrection, shiftPreCalculationsCorrection);
                    CheckedAddSplit(shitEndCorrection, from, to);
                }

                SubstractTo(shiftPreCorrection, s);

                // Example: an item with 60 drive minutes on day D and 30 on D+1. For D, the pre
                // accumulators gain the 30 later minutes and the post ones lose D's 60. For D+1,
                // the pre daily accumulator loses 30 and the post daily one gains the 60 earlier
                // minutes. An item within a single day changes nothing here.
                if (s.Day == shiftStartDay && s.Day == shiftEndDay)
                { }
                else if (s.Day == shiftStartDay)
                {
                    AddTo(_preDailyValueCorrection, shiftPreCorrection);
                    AddTo(_preRunningSumsCorrection, shiftPreCorrection);

                    SubstractTo(_postDailyValueCorrection, s);
                    SubstractTo(_postRunningSumsCorrection, s);
                }
                else if (s.Day == shiftEndDay)
                {

                    SubstractTo(_preDailyValueCorrection, s);
                    AddTo(_postDailyValueCorrection, shiftPreCalculationsCorrection);

                }
                else
                {
                    SubstractTo(_preDailyValueCorrection, s);
                    AddTo(_preRunningSumsCorrection, shiftPreCorrection);

                    SubstractTo(_postDailyValueCorrection, s);
                    SubstractTo(_postRunningSumsCorrection, s);

                    SubstractTo(_postRunningSumsCorrection, shiftPreCalculationsCorrection);
                }

                AddTo(shiftPreCalculationsCorrection, s);
            }
            
            return activityindex;
        }

        /// <summary>
        /// Adds the split only when it is non-null, non-zero and its day lies within the calendar
        /// dates of from and to, and returns whether it was added.
        /// </summary>
        private bool CheckedAddSplit(DriverDayShiftSplit split, DateTime from, DateTime to)
        {
            if (split == null || split.IsZero || split.Day < from.Date || split.Day > to.Date)
                return false;

            ShiftDaySplits.Add(split);
            return true;
        }

        /// <summary>
        /// Adds every minute counter of add to sum, field by field; add is left unchanged.
        /// </summary>
        private void AddTo( DriverDayShiftSplit sum, DriverDayShiftSplit add )
        {
            sum.MtDrive                        += add.MtDrive;
            sum.MtWork                         += add.MtWork;
            sum.MtStandby                      += add.MtStandby;
            sum.MtShortPause                   += add.MtShortPause;

            sum.MtTima                         += add.MtTima;
            sum.MtTimaShortWork                += add.MtTimaShortWork;

            sum.MtDriveExternal                += add.MtDriveExternal;
            sum.MtWorkExternal                 += add.MtWorkExternal;
            sum.MtStandbyExternal         += add.MtStandbyExternal;
            sum.MtShortPauseExternal           += add.MtShortPauseExternal;
        }


        /// <summary>
        /// Subtracts every minute counter of subs from sum, field by field; subs is left unchanged.
        /// </summary>
        private void SubstractTo( DriverDayShiftSplit sum, DriverDayShiftSplit subs )
        {
            sum.MtDrive                        -= subs.MtDrive;
            sum.MtWork                         -= subs.MtWork;
            sum.MtStandby                      -= subs.MtStandby;
            sum.MtShortPause                   -= subs.MtShortPause;

            sum.MtTima                         -= subs.MtTima;
            sum.MtTimaShortWork                -= subs.MtTimaShortWork;

            sum.MtDriveExternal                -= subs.MtDriveExternal;
            sum.MtWorkExternal                 -= subs.MtWorkExternal;
            sum.MtStandbyExternal         -= subs.MtStandbyExternal;
            sum.MtShortPauseExternal           -= subs.MtShortPauseExternal;
        }


        /// <summary>
        /// One row may carry several flags, and its minutes are added to each matching counter. For
        /// example, Drive|External with 15 minutes adds 15 to MtDrive and 15 to MtDriveExternal.
        /// </summary>
        private void AddCorrectionDetail( DriverDayShiftBase correction, short duration, ActivityDetailFlags flag )
        {
            bool isExternal = ( flag & ActivityDetailFlags.External ) == ActivityDetailFlags.External;

            if( ( flag & ActivityDetailFlags.Drive ) == ActivityDetailFlags.Drive )
            {
                correction.MtDrive += duration;

                if( isExternal )
                {
                    correction.MtDriveExternal += duration;
                }
            }

            if( ( flag & ActivityDetailFlags.Work ) == ActivityDetailFlags.Work )
            {
                correction.MtWork += duration;

                if( isExternal )
                {
                    correction.MtWorkExternal += duration;
                }
            }

            if( ( flag & ActivityDetailFlags.Standby ) == ActivityDetailFlags.Standby )
            {
                correction.MtStandby += duration;

                if( isExternal )
                {
                    correction.MtStandbyExternal += duration;
                }
            }

            if( ( flag & ActivityDetailFlags.ShortPause ) == ActivityDetailFlags.ShortPause )
            {
                correction.MtShortPause += duration;

                if( isExternal )
                {
                    correction.MtShortPauseExternal += duration;
                }
            }

            // TimaWork minutes count both as Tima and as work, but never in MtWorkExternal. With
            // ShortPause also set they go into MtTimaShortWork as well as MtShortPause above.
            if( ( flag & ActivityDetailFlags.TimaWork ) == ActivityDetailFlags.TimaWork )
            {
                correction.MtTima += duration;
                correction.MtWork += duration;
                if( ( flag & ActivityDetailFlags.ShortPause ) == ActivityDetailFlags.ShortPause )
                {
                        correction.MtTimaShortWork += duration;
                }
            }
        }
    }
}
