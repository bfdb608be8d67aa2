/*
 * Turns a time-ordered collection of tachograph events into a list of driver activity periods,
 * plus side lists of out-of-scope, time-overlap and team-driving periods and summary dates about
 * signatures and downloads. FillEvents drives everything: it resets state with Init, then
 * AddBreakEvents makes a first pass that records reference ranges and download dates and may
 * insert synthetic card-withdraw events. A second pass walks the events in order and keeps
 * out-of-scope and overlap state for each remaining event. When the activity type or the Tima work
 * state changes, NewActivity closes the running period into Drive. The open states are carried
 * between helpers through ref locals, so the helpers must run in the order FillEvents calls them.
 */
using System;
using System.Collections.Generic;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Common;
using Tima = DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;

namespace TachoPlus.Infringements.DriverRules
{
    /// <summary>
    /// Holds the results of the last FillEvents call. Every list and summary property is reset by
    /// Init at the start of each call, so one instance can be reused but not shared between
    /// concurrent calls.
    /// </summary>
    public class EventFiller
    {
        /// <summary>Gibt die Aktivitäten zurück die für das normale Fahrereinhalten gelten.</summary>
        public List<TraficActivity> Drive { get; }
        
        /// <summary>
        /// Closed out-of-scope periods collected by CalcOutOfScope, plus any period still open when
        /// the event loop ends.
        /// </summary>
        public List<TraficActivity> OutOfScope { get; }

        /// <summary>Der Zeitpunkt des ersten fehlerhaften Signaturevents</summary>
        public DateTime FirstSigFail { get; private set; }

        /// <summary>Der Zeitpunkt des letzten fehlerhaften Signaturevents</summary>
        public DateTime LastSigFail { get; private set; }

        /// <summary>Gibt eine List der Referenznummern zurück, die beim filtern gefunden wurden</summary>
        public Dictionary<long, RefInfo> RefInfos { get; }

        /// <summary>Gibt an ob bei der Auswertung eine Signatur Prüffehler gefunden wurde, und welcher</summary>
        public ValidationStates SiganturFailure { get; private set; }

        /// <summary>Ist true wenn bei der Auswertung die Signaturefehler von Prüfkarten kommen</summary>
        public bool IsSignatureTestKey { get; private set; }

        /// <summary>True wenn das Fahrzeug als Taxi klassiefiziert ist</summary>
        public bool TaxiVehicle { get; private set; }

        /// <summary>Datum des Prüfprotokolls</summary>
        public DateTime SinatureCheckDate{ get; private set; }

        /// <summary>Display time in UTC</summary>
        public bool DisplayUtc { get; private set; }

        /// <summary>Time zone info for display times</summary>
        public TimeZoneInfo TimeZoneInfo { get; private set; }

        /// <summary>Earliest first download of a driver card</summary>
        public DateTime FirstDriverCardData { get; private set; }

        /// <summary>Earliest first download time of the VU</summary>
        public DateTime FirstVuData { get; private set; }

        /// <summary>Latest download time of the VU</summary>
        public DateTime LastVuCollection { get; private set; }
        
        /// <summary>Time Overlaps -> Timestamps with already driven time</summary>
        public List<TraficActivity> TimeOverlaps { get; }
        /// <summary>
        /// Team-driving periods. Each one is opened at the first team event and closed by the next
        /// non-team activity-breaking event; one still open at the end is appended by FillEvents.
        /// </summary>
        public List<TraficActivity> TeamDriven { get; }

        /// <summary>
        /// Only stores the display settings and creates empty result collections; nothing is
        /// computed until FillEvents runs.
        /// </summary>
        public EventFiller(bool displayUtc, TimeZoneInfo timeZoneInfo)
        {
            this.DisplayUtc = displayUtc;
            this.TimeZoneInfo = timeZoneInfo;
            Drive = new List<TraficActivity>();
            OutOfScope = new List<TraficActivity>();
            RefInfos = new Dictionary<long, RefInfo>();
            TimeOverlaps = new List<TraficActivity>();
            TeamDriven = new List<TraficActivity>();
        }

        /// <summary>
        /// Erstellt aus den Events die relevanten Aktivitäten.
        /// </summary>
        /// <param name="events">Die von der Datenbank zurückgelieferten Events</param>
        /// <param name="lawSettings">contains the settings of the law</param>
        /// <param name="forVuView">Set true to create a mask for digital records.</param>
        /// <param name="eventFillerMode">Only the given events are used</param>
        /// <param name="validationStart">Starttime für die Gültigkeı́tsprüfung der Signaturfehler.</param>
        /// <param name="validationEnd">Endtime für die Gültigkeı́tsprüfung der Signaturfehler.</param>
        public void FillEvents(EventsCollection events, LawSettings lawSettings, bool forVuView, DateTime? validationStart,
                                        DateTime? validationEnd, EventFillerMode eventFillerMode = EventFillerMode.AllEvents)
        {
            // A null collection leaves every result exactly as the previous call left it, because
            // Init is not reached.
            if (events == null) return;

            Init();

            bool isTimaWork = false;            
            bool lastTimaWork = false;        
            DateTime? activityBeginn = null;
            TimeSpan timeInSlot2 = TimeSpan.Zero;
            // Collects SilentTimaPeriod entries that were turned into pauses. They stay pending
            // until an activity that crosses midnight decides whether they become other work or
            // stay pauses.
            List<TraficActivity> updateDrivenIndicator = new List<TraficActivity>();
            // Becomes true once any closed period since the last midnight-crossing period was a
            // drive. It decides how the pending entries above are rewritten.
            bool __IF_DRIVEN = false;

            TraficActivity.enumActivity lastActiv = TraficActivity.enumActivity.None;
            TraficActivity.enumActivity activ = TraficActivity.enumActivity.Paus;
            
            // DateTime.MinValue means no activity has started yet; the first activity change
            // replaces it with the time of the previous event.
            DateTime lastActionTimeUtc = DateTime.MinValue;

            TraficActivity lastOutOfScopeAct = null;

            if (events != null)
            {
                // An out-of-scope start supplied with the collection opens an out-of-scope period
                // that has no end (MaxValue) before any event is read.
                if (events.OutOfScopeStart != null)
                    lastOutOfScopeAct = new TraficActivity(TraficActivity.enumActivity.None, (DateTime)events.OutOfScopeStart, DateTime.MaxValue, true, DisplayUtc, TimeZoneInfo);
            }
            
            DateTime lastOutOfScopeStartUtc = DateTime.MinValue;
            DateTime lastOutOfScopeEndUtc = DateTime.MinValue;
            DateTime lastOutOfScopeBreakEventUtc = DateTime.MinValue;

            // This must run before the loop below enumerates the events, because it may add events
            // to the collection and re-sort it.
            AddBreakEvents(events, eventFillerMode, forVuView);

            TraficActivity lastTeamPeriod = null;
            TraficActivity lastOverlapAct = null;
            bool isTeamActivity = false;
            var lastTeamPeriodEnd = DateTime.MinValue;

            // Two sentinel "previous event" trackers. lastEve also advances on skipped leading
            // pauses, but lastEvent does not, so the two can point at different events.
            Event lastEvent = Event.CreateDeep(-1, -1, -1);
            Event lastVUInsert = null;
            Event lastEve = Event.CreateDeep(-1, -1, -1);
            // Starts the tracker as TypeOther so the first comparisons against card-withdraw types
            // fail.
            lastEve.EventType = EventTypes.TypeOther;
            
            foreach (Event eve in events)
            {
                if (IgnoreEvent(eve, eventFillerMode))
                    continue;

                // validationEnd is cast without a check, so callers must supply it whenever they
                // supply validationStart.
                if (validationStart != null)
                    SetValidationState((DateTime)validationStart, (DateTime)validationEnd, eve);
                
                if (forVuView && eve.EventType == EventTypes.DriverCard && eve.IsNoCardActivity)
                    continue;

                if (eve.IsDatastandards || eve.EventSubType == EventSubtypes.VUSummary)
                    continue;

                // Out-of-scope and overlap tracking runs on every event that survives the filters
                // above, including events that never change the activity.
                CalcOutOfScope(ref lastOutOfScopeAct, ref lastOutOfScopeStartUtc, ref lastOutOfScopeEndUtc, ref lastOutOfScopeBreakEventUtc, eve);
                CalcOverlap(ref lastOverlapAct, eve);

                // A vehicle card insert is only remembered here; it never takes the activity
                // branch.
                if (eve.EventType == EventTypes.Vehicle && eve.IsCardInsert)
                    lastVUInsert = eve;
                else if (forVuView && eve.IsSlot1ActivityBreaking
                    || !forVuView && (eve.IsKnownDriverActivityBreaking || eve.IsTimaStamp))
                {
                    if (forVuView)
                    {
                        if (eve.DateTime.Hour == 0)
                        {
                            // In the VU view, a manual driver-card entry at exactly 00:00 is
                            // dropped.
                            if (eve.DateTime.Minute == 0 && eve.EventType == EventTypes.DriverCard && eve.IsManualActivity)
                                continue;
                        }
                    }
                    if (forVuView && (eve.IsManualActivity && lastEvent.IsRemovedActivity))
                        continue;

                    // The first activity-breaking event after a card insert only moves the
                    // trackers forward and starts no period, unless it breaks a tacho-disk
                    // activity.
                    if ((lastEvent.EventType == EventTypes.TypeCardInsert) && !(eve.IsTachDiskActivityBreaking))
                    {
                        lastEve = eve;
                        lastEvent = eve;
                        continue;
                    }
                    
                    // The team check runs before the skips below, so team periods also close on
                    // events that later fail to change the activity.
                    CheckTeamActivity(lastOutOfScopeAct, ref lastTeamPeriod, ref isTeamActivity, ref lastTeamPeriodEnd,  eve);
                    
					// Slot-2 time runs from a slot-2 event to the next activity-breaking event.
					// For example, a slot-2 event at 10:00 followed by any breaking event at 10:30
					// adds 30 minutes. It accumulates until the next period is closed.
					if (activityBeginn != null)
                        timeInSlot2 += eve.DateTime - ((DateTime)activityBeginn);
                    
                    activityBeginn = eve.IsSlot2 ? eve.DateTime : null;

                    #region set the activity type
                    // The new type is derived from this event and the current type, so a change
                    // that is not visible in the event alone can still carry over from earlier
                    // events.
                    activ = TraficActivity.ActivityOf(eve, activ, forVuView);
                    #endregion set the activity type

                    // bugfix WOBEGIN ->CHERROR-> WOEND ist so schlecht wie ein Card Power Down z.B.
                    // Aber hier aus Geschwindigkeitsgründen geprüft
                    if ((lastEve.EventType == EventTypes.TypeCardWithdraw || lastEve.IsManualActivity) &&
                        eve.EventType != EventTypes.TypeCardWithdraw && eve.IsCardWithdraw)
                        continue;

                    // This local copy is only read and adjusted inside TimaWorkLaw.
                    ActivityDetailFlags activity = (ActivityDetailFlags)eve.Activity;

                    if (lawSettings.TimaIsWorkLaw)
                        isTimaWork = TimaWorkLaw(lastTimaWork, ref activ, lastEve, eve, ref activity);
                    else
                        eve.Activity = eve.Activity & ~(int)ActivityDetailFlags.TimaWork;

                    // Pauses before the first real activity open nothing. lastActiv stays None,
                    // and lastActionTimeUtc keeps MinValue until a non-pause or a Tima event
                    // arrives.
                    if (activ == TraficActivity.enumActivity.Paus && lastActiv == TraficActivity.enumActivity.None && !isTimaWork)
                    {
                        lastEve = eve;
                        continue;
                    }

                    // A change in the Tima work state alone also closes the running period, even
                    // when the activity type stays the same.
                    if (activ != lastActiv || lastTimaWork != isTimaWork)
                    {
                        if (lastActionTimeUtc == DateTime.MinValue)
                            lastActionTimeUtc = lastEvent.DateTime;

                        // While an out-of-scope period is open, its end (MaxValue until it is
                        // closed) replaces the tracked end before NewActivity compares it with the
                        // event times.
                        if (lastOutOfScopeAct != null)
                            lastOutOfScopeEndUtc = lastOutOfScopeAct.EndUtc;

                        // The returned end time becomes the start of the next period. On the first
                        // change lastActiv is None, so NewActivity adds nothing and only returns
                        // the minute of this event.
                        lastActionTimeUtc = NewActivity(lawSettings, eve, lastEvent, lastEve, lastVUInsert, lastActiv,
                                                        forVuView, lastTimaWork, lastActionTimeUtc,
                                                        lastOutOfScopeStartUtc, lastOutOfScopeEndUtc, timeInSlot2);

                        timeInSlot2 = TimeSpan.Zero;

                        if (lawSettings.TimaIsWorkLaw)
                        {
                            // Looks at the second-to-last entry because the last entry may still
                            // be merged with the next period.
                            if (Drive.Count > 1)
                            {
                                TraficActivity lastDrive = Drive[Drive.Count - 2];

                                // Wurde auf dem Vortag ein Lenken angefangen?
                                __IF_DRIVEN |= lastDrive.Activity == TraficActivity.enumActivity.Drive;
                                
                                // A silent Tima period is provisionally counted as a pause and
                                // kept pending for the rewrite below.
                                if (lastDrive.Activity == TraficActivity.enumActivity.SilentTimaPeriod)
                                {
                                    lastDrive.Activity = TraficActivity.enumActivity.Paus;
                                    updateDrivenIndicator.Add(lastDrive);
                                }

                                // ist der letze tag zwei tage lang?
                                if (lastDrive.Start.Date < lastDrive.End.Date)
                                {
                                    // dan noch ggf. die Zeiten zurückschreiben
                                    foreach (TraficActivity act in updateDrivenIndicator)
                                        act.Activity = __IF_DRIVEN ? TraficActivity.enumActivity.ActOther : TraficActivity.enumActivity.Paus;
                                    
                                    // Once a period crosses midnight, the pending entries are
                                    // settled and the drive flag restarts from that period alone.
                                    updateDrivenIndicator.Clear();
                                    __IF_DRIVEN = lastDrive.Activity == TraficActivity.enumActivity.Drive;
                                }
                            }
                        }

                        lastActiv = activ;
                        lastTimaWork = isTimaWork;
                    }
                    lastEve = eve;
                    lastEvent = eve;
                }
            }
            
            // After the loop the last activity is closed with a trailing pause that starts where
            // the last period ended.
            TraficActivity lastAct = new TraficActivity(DisplayUtc, TimeZoneInfo);

            if (lastEvent.EventSource != null)
                lastAct.StartEvent = lastEvent;
            
            
            lastAct.StartUtc = lastActionTimeUtc;
            // The trailing pause is fixed at 70 hours, so its start and end always fall on
            // different dates.
            lastAct.EndUtc = lastActionTimeUtc.AddHours(70);
            lastAct.Activity = TraficActivity.enumActivity.Paus;
            // The trailing pause is out of scope only when an out-of-scope period is still open at
            // the end.
            lastAct.OutOfScope = (lastOutOfScopeAct != null);
            lastAct.TimaWork = isTimaWork;
            Drive.Add(lastAct);
            // The sort restores time order before OptionPeriodBreakWork merges neighbouring
            // pauses, which relies on entries in Drive being adjacent in time.
            Drive.Sort();

            if (lawSettings.OptionPeriodeBreakWork)
            {
                OptionPeriodBreakWork(lawSettings, lastAct);
            }

            if (lastOutOfScopeAct != null)
                OutOfScope.Add(lastOutOfScopeAct);

            if (lastTeamPeriod != null)
                TeamDriven.Add(lastTeamPeriod);
        }

        /// <summary>
        /// Resets every result for a new run. The first and last signature failure use MaxValue and
        /// MinValue so the first failure sets both.
        /// </summary>
        private void Init()
        {
            SiganturFailure = ValidationStates.Valid;
            IsSignatureTestKey = false;
            FirstSigFail = DateTime.MaxValue;
            LastSigFail = DateTime.MinValue;
            SinatureCheckDate = DateTime.MinValue;
            FirstDriverCardData = DateTime.MinValue;
            FirstVuData = DateTime.MinValue;
            LastVuCollection = DateTime.MinValue;

            TaxiVehicle = false;

            Drive.Clear();
            OutOfScope.Clear();
            RefInfos.Clear();
            TimeOverlaps.Clear();
            TeamDriven.Clear();
        }

        /// <summary>
        /// Überpüft das Validierungsergebnis des Events
        /// </summary>
        /// <param name="validationStart">Analyzer Start</param>
        /// <param name="validationEnd">Analyzer ende</param>
        /// <param name="eve">Event</param>
        private void SetValidationState(DateTime validationStart, DateTime validationEnd, Event eve)
        {
            // The window is half-open: an event exactly at validationEnd is not checked.
            if (eve.DateTime >= validationStart && eve.DateTime < validationEnd)
			    if (eve.EventType == EventTypes.DriverCard || eve.EventType == EventTypes.Vehicle)
                    {
                        // Folds the state of each driver-card or vehicle event in the window into
                        // one overall result, using the ordering rules of ValidationStatesUtils.
                        SiganturFailure = ValidationStatesUtils.GetValidationState(SiganturFailure, eve.ValidationState);
                        if (eve.ValidationState == ValidationStates.DataVerifyFailed)
                            IsSignatureTestKey = true;

                        // States ordered below Valid count as failures and widen the window of
                        // failing events.
                        if (eve.ValidationState < ValidationStates.Valid)
                        {
                            if (eve.DateTime < FirstSigFail)
                                FirstSigFail = eve.DateTime;
                            if (eve.DateTime > LastSigFail)
                                LastSigFail = eve.DateTime;
                        }
                        else if (eve.Reference.ValidationDateTime > DateTime.MinValue)
                        {
                            // For valid events the check date of the last such event seen wins,
                            // not the latest date.
                            SinatureCheckDate = eve.Reference.ValidationDateTime;
                        }
                    }
        }

        /// <summary>
        /// isTeamActivity and lastTeamPeriod are set together and cleared together, so a closing
        /// event finds the period that the first team event opened.
        /// </summary>
        private void CheckTeamActivity(TraficActivity lastOutOfScopeAct, ref TraficActivity lastTeamPeriod, ref bool isTeamActivity, ref DateTime lastTeamPeriodEnd, Event eve) 
        {
            if (eve.IsTeamActivity) 
            {
                if (lastTeamPeriod == null) 
                {
                    // The period starts at the team event and stays open (MaxValue) until a
                    // non-team event closes it.
                    lastTeamPeriod = new TraficActivity(TraficActivity.enumActivity.TeamDriver, eve.DateTime, DateTime.MaxValue, DisplayUtc, TimeZoneInfo);
                    isTeamActivity = true;
                }
            } 
            else
            {
                if (isTeamActivity && ((lastTeamPeriod) != null || TimeUtils.ToDisplaytime(eve.DateTime, DisplayUtc, TimeZoneInfo) > lastTeamPeriodEnd))
                {   
                    if (lastTeamPeriod == null)
                    {
                        lastTeamPeriod = new TraficActivity(TraficActivity.enumActivity.None, lastTeamPeriodEnd, TimeUtils.ToDisplaytime(eve.DateTime, DisplayUtc, TimeZoneInfo), lastOutOfScopeAct != null, DisplayUtc, TimeZoneInfo);
                    }
                    else
                    {
                        // The end is taken from the event's UTC time, while lastTeamPeriodEnd
                        // below keeps the display time of the same moment.
                        lastTeamPeriod.EndUtc = eve.DateTime;
                    }
                    
                    TeamDriven.Add(lastTeamPeriod);
                    lastTeamPeriodEnd = TimeUtils.ToDisplaytime(eve.DateTime, DisplayUtc, TimeZoneInfo);
                    lastTeamPeriod = null;
                    isTeamActivity = false;
                }
            }
        }

        /// <summary>
        /// A preparatory pass over all events that survive the mode filter. It fills RefInfos and
        /// the download summary dates, and outside the VU view it inserts synthetic card-withdraw
        /// events after inserted activities that were never closed.
        /// </summary>
        private void AddBreakEvents(EventsCollection events, EventFillerMode eventFillerMode, bool forVuView)
        {
            //Falls es einfach eine gar nicht abgeschlossene TA gibt
            //kein neues Event reinschreiben solange im VuView
            var addedEvents = new List<Event>();
            Event lastEve = Event.CreateDeep(-1, -1, -1);
            lastEve.EventType = EventTypes.TypeOther;
            foreach (Event eve in events)
            {
                if (IgnoreEvent(eve, eventFillerMode))
                    continue;

                if (!forVuView)
                {
                    // Only an inserted work, standby or drive activity that is not itself a
                    // withdraw can be left open.
                    if (lastEve.IsInsertedActivity && lastEve.EventType != EventTypes.TypeCardWithdraw && 
                        (lastEve.IsWork || lastEve.IsStandby || lastEve.IsDrive))
                    {
                        if (eve.EventType == EventTypes.Vehicle)
                        {
                            // The gap to the next vehicle event must exceed one minute. For
                            // example, an activity at 08:00 followed by a vehicle event at
                            // 08:00:50 adds nothing.
                            if (eve.DateTime > lastEve.DateTime.AddMinutes(1))
                            {
                                // A break is needed only if the vehicle event comes from a
                                // different source or is a card insert.
                                if (lastEve.EventSourceName != eve.EventSourceName || eve.IsCardInsert)
                                {
                                    Event breakEvent = Event.CreateDeep(-1, -1, -1);
                                    // The break is placed one second after the open activity, so
                                    // after sorting it follows that activity directly.
                                    breakEvent.DateTime = lastEve.DateTime.AddSeconds(1);
                                    breakEvent.EventType = EventTypes.TypeCardWithdraw;
                                    breakEvent.Value = "DUMMY";
                                    breakEvent.Comment = TextResources.GetText(6499, "System TachoPlus: Abbruch, Tätigkeit ohne bekanntes Ende.");
                                    // The ActivityAutoEnd subtype and TypeCardWithdraw mark the
                                    // event as synthetic. IgnoreEvent keeps card-withdraw events
                                    // in every mode.
                                    breakEvent.EventSubType = EventSubtypes.ActivityAutoEnd;
                                    addedEvents.Add(breakEvent);
                                }
                            }
                        }
                    }
                    if (eve.EventType == EventTypes.DriverCard)
                    {
                        // Any driver-card event discards every break event collected so far, so
                        // only breaks found after the last driver-card event are inserted.
                        addedEvents.Clear();
                    }
                }

                // Each reference id maps to the earliest and latest event time seen for it.
                if (RefInfos.ContainsKey(eve.ReferenceId))
                {
                    var refInfo = RefInfos[eve.ReferenceId];
                    if (refInfo.From > eve.DateTime)
                        refInfo.From = eve.DateTime;
                    if (refInfo.To < eve.DateTime)
                        refInfo.To = eve.DateTime;
                }
                else
                {
                    var refInfo = new RefInfo(eve.DateTime, eve.DateTime, eve.Reference);
                    RefInfos.Add(eve.ReferenceId, refInfo);
                    // Vubord references count toward both the VU dates and the driver-card dates.
                    if (refInfo.Reference.Type == ReferenceTypes.VehicleUnit || refInfo.Reference.Type == ReferenceTypes.Vubord)
                    {
                        if (refInfo.Reference.CollectionDateTime > LastVuCollection)
                            LastVuCollection = refInfo.Reference.CollectionDateTime;
                        // MinValue marks "not set yet", so the first reference always sets the
                        // earliest date.
                        if (refInfo.Reference.FirstDateTime < FirstVuData || FirstVuData == DateTime.MinValue)
                            FirstVuData = refInfo.Reference.FirstDateTime;
                    }

                    if (refInfo.Reference.Type == ReferenceTypes.DriverCard || refInfo.Reference.Type == ReferenceTypes.Vubord)
                    {
                        if (refInfo.Reference.FirstDateTime < FirstDriverCardData || FirstDriverCardData == DateTime.MinValue)
                            FirstDriverCardData = refInfo.Reference.FirstDateTime;
                    }
                }

                lastEve = eve;
            }

            //Break muss existieren damit das bestehende Hole Day als ReposeDay erkannt wird
            //(Bei Abbruchsituation Day wird Reposeday)
            if (addedEvents.Count > 0)
            {
                // The insertions happen before the main loop enumerates the collection, and the
                // sort puts each break right after the activity it ends.
                events.AddRange(addedEvents);
                events.Sort();
            }
        }

        /// <summary>
        /// Berechnet was Ausserhalb des Geltungsbereichs liegt und was nicht.
        /// </summary>
        /// <param name="_lastOutOfScopeAct">Referenz auf die aktuelle OutOfScope Aktivität.</param>
        /// <param name="_lastOutOfScopeStartUtc">Referenz der Anfangszeit der aktuellen OOS Period.</param>
        /// <param name="_lastOutOfScopeEndUtc">Referenz der Endzeit der aktuellen OOS Period.</param>
        /// <param name="_lastOutOfScopeBreakEventUtc">Referenz auf den letzten OOS relevanten Event.</param>
        /// <param name="eve">Der aktuelle Event.</param>
        private void CalcOutOfScope(ref TraficActivity _lastOutOfScopeAct, ref DateTime _lastOutOfScopeStartUtc, ref DateTime _lastOutOfScopeEndUtc, ref DateTime _lastOutOfScopeBreakEventUtc, Event eve)
        {
			// The time test applies only to VUDownload, because && binds tighter than ||. It
			// passes when the minute of the event plus one minute exceeds 1: 10:05 gives 6 and
			// passes, while 10:00:30 gives 1 and fails.
			if (eve.EventSubType == EventSubtypes.DownloadBreak
                || eve.EventSubType == EventSubtypes.VUDownload && eve.DateTime.AddMinutes(1).TimeOfDay.Minutes > 1)
			{
                // A download break remembers its time as a possible start for a retroactive
                // out-of-scope period and clears the tracked start.
                _lastOutOfScopeBreakEventUtc = eve.DateTime;
				_lastOutOfScopeStartUtc = DateTime.MinValue;
            }

            if (_lastOutOfScopeAct != null)
            {
				// With an open period, the break only records its time as the tracked end and
				// returns. The period object itself stays open.
				if (eve.EventSubType == EventSubtypes.DownloadBreak
                    || eve.EventSubType == EventSubtypes.VUDownload && eve.DateTime.AddMinutes(1).TimeOfDay.Minutes > 1)
				{
					_lastOutOfScopeEndUtc = eve.DateTime;
					_lastOutOfScopeBreakEventUtc = DateTime.MinValue;
					return;
				}
            }

			// A device-not-required end or a Russian VU detail, with the same minute test, closes
			// any open period at the event time and resets the trackers.
			if (eve.EventSubType == EventSubtypes.ControlDeviceNotRequiredEnd
                || eve.EventSubType == EventSubtypes.RussianVuDetail && eve.DateTime.AddMinutes(1).TimeOfDay.Minutes > 1)
			{
				if (_lastOutOfScopeAct != null)
				{
					_lastOutOfScopeAct.EndUtc = eve.DateTime;
					OutOfScope.Add(_lastOutOfScopeAct);
					_lastOutOfScopeEndUtc = eve.DateTime;
				}
				_lastOutOfScopeBreakEventUtc = eve.DateTime;
				_lastOutOfScopeAct = null;
				_lastOutOfScopeStartUtc = DateTime.MinValue;
				return;
			}
			
			if (eve.EventSubType == EventSubtypes.TransferringData)
            {
                // A transfer opens a period only when none is open; the tracked start moves to
                // each new transfer event.
                if (_lastOutOfScopeAct == null)
                    _lastOutOfScopeAct = new TraficActivity(TraficActivity.enumActivity.None, eve.DateTime, DateTime.MaxValue, true, DisplayUtc, TimeZoneInfo);
                _lastOutOfScopeStartUtc = eve.DateTime;
                _lastOutOfScopeEndUtc = DateTime.MaxValue;
            }
            else if (eve.EventSubType == EventSubtypes.EndTransfer)
            {
                // An end of transfer with no open period is only accepted if it comes after the
                // last recorded end.
                if (_lastOutOfScopeAct != null || eve.DateTime > _lastOutOfScopeEndUtc)
                {
                    if (_lastOutOfScopeAct != null)
                        _lastOutOfScopeAct.EndUtc = eve.DateTime;
                    else
                    {
                        // With no open period, the period is created retroactively from the last
                        // break event. Every Drive entry starting at or after that time is then
                        // marked out of scope.
                        _lastOutOfScopeAct = new TraficActivity(TraficActivity.enumActivity.None, _lastOutOfScopeBreakEventUtc, eve.DateTime, DisplayUtc, TimeZoneInfo);
                        _lastOutOfScopeStartUtc = _lastOutOfScopeBreakEventUtc;
                        foreach (TraficActivity tsA in Drive)
                        {
                            if (tsA.StartUtc >= _lastOutOfScopeBreakEventUtc)
                                tsA.OutOfScope = true;
                        }
                    }
                    // Either way the period is stored and becomes the new end and break time, and
                    // nothing remains open.
                    OutOfScope.Add(_lastOutOfScopeAct);
                    _lastOutOfScopeEndUtc = eve.DateTime;
                    _lastOutOfScopeBreakEventUtc = eve.DateTime;
                    _lastOutOfScopeAct = null;
                }
            }
        }

        //Überprüft die Time-Overlaps auf Anfang/Ende
        private void CalcOverlap(ref TraficActivity overlapAct, Event eve)
        {
            // An 80 begin event opens a negative overlap only when none is open; a second one is
            // ignored.
            if (eve.EventSubType == EventSubtypes.OVTEstimatedDistance80Begin && overlapAct == null)
            {
                overlapAct = new TraficActivity(TraficActivity.enumActivity.NegativeOverlap, eve.DateTime, DateTime.MaxValue, false, DisplayUtc, TimeZoneInfo);
                overlapAct.StartEvent = eve;
                return;
            }

            // A 320 begin event closes the open overlap at its time. With none open, it records
            // one that starts at DateTime.MinValue.
            if (eve.EventSubType == EventSubtypes.OVTEstimatedDistance320Begin)
            {
                if (overlapAct != null)
                    overlapAct.EndUtc = eve.DateTime;
                else
                {
                    overlapAct = new TraficActivity(TraficActivity.enumActivity.NegativeOverlap, DateTime.MinValue, eve.DateTime, false, DisplayUtc, TimeZoneInfo);
                }
                TimeOverlaps.Add(overlapAct);
                overlapAct = null;
            }
        }

        /// <summary>Implements the austrian first law work time</summary>
        /// <param name="lastTimaWork">Last work mode of tima</param>
        /// <param name="activ">Aktivitätsemum de akt. Period</param>
        /// <param name="lastEve">Der vorherige Event (Tima)</param>
        /// <param name="eve">THe current event</param>
        /// <param name="activity">Referenz der Tätigkeitsflags</param>
        /// <returns>Status TIMA Work</returns>
        private static bool TimaWorkLaw(bool lastTimaWork, ref TraficActivity.enumActivity activ, Event lastEve, Event eve, ref ActivityDetailFlags activity)
        {
            // Applies the Tima law to one event. It rewrites the event's Activity and
            // EventSubType, adjusts activ, and returns whether the event counts as Tima work.
            bool isTimaWork;
            // IsNotNull is saved here and restored at the end, so the changes to Activity and
            // EventSubType below leave it as it was on entry.
            bool isNN = eve.IsNotNull;

            {
                // A pure DueWork value (exact match, not a flag test) that follows Tima work is
                // rewritten to TimaWork, both locally and on the event.
                if (eve.EventSubType != EventSubtypes.GermanTimaPeriode && activity == ActivityDetailFlags.DueWork && lastTimaWork)
                {
                    activity = ActivityDetailFlags.TimaWork;
                    eve.Activity = (int)activity;
                }
            }

            // An ending or removed activity that still carries the TimaWork bit is re-typed as the
            // end of a Tima period.
            if (eve.IsActivityEnding(false) || eve.IsRemovedActivity)
            {
                if (((int)activity & (int)ActivityDetailFlags.TimaWork) == (int)ActivityDetailFlags.TimaWork)
                {
                    eve.EventSubType = EventSubtypes.TimaPeriodEnd;
                }
            }

            isTimaWork = Tima.ActionFlags.AnyFlagSet(activity, ActivityDetailFlags.TimaWork);

            // A German Tima period event becomes a pause start or an end, depending on the Tima
            // state just computed.
            if (eve.EventSubType == (EventSubtypes.GermanTimaPeriode))
            {
                if (isTimaWork)
                    eve.EventSubType = (EventSubtypes.GermanTimaPeriodeStartPause);
                else
                    eve.EventSubType = (EventSubtypes.GermanTimaPeriodeEnd);
            }
             
            // Tima aktiv dann DRIVE -> PAUSE -> STANNBY
            if (Tima.ActionFlags.AnyFlagSet((ActivityDetailFlags)lastEve.Activity, ActivityDetailFlags.TimaWork) && eve.IsPause)
            {
                activ = TraficActivity.enumActivity.Paus;
            }
            else if (activ == TraficActivity.enumActivity.Paus && eve.IsWork && eve.IsKnownDriverActivity)
            {
                activ = TraficActivity.enumActivity.ActOther;
            }

            eve.IsNotNull = isNN;
            return isTimaWork;
        }

        /// <summary>Berechent die Pausenverteilung einer Wochenpause. Voraussetzung ist die Aktivität aus dem Event</summary>
        /// <param name="lawSettings">Settings with weekly work duration</param>
        /// <param name="action">Referenz auf die aktuelle Activity</param>
        private void OptionPeriodBreakWork(LawSettings lawSettings, TraficActivity action)
        {
            // Runs once over Drive after sorting. It turns long other-work periods into pauses and
            // then merges adjacent pauses.
            TraficActivity lastAct = null;
            for (int i = 0; i < Drive.Count; ++i)
            {
                var actual = Drive.Get(i, null);
                // Other work at least PeriodeBreakW long becomes a pause. With the midnight option
                // this only happens when the passed activity spans two dates.
                if (actual.Activity == TraficActivity.enumActivity.ActOther && actual.Duration >= lawSettings.PeriodeBreakW)
                {
                    if (lawSettings.OptionPeriodeBreakMidnight)
                    {
                        if (action.StartUtc.Date != action.EndUtc.Date)
                            actual.Activity = TraficActivity.enumActivity.Paus;
                    }
                    else
                        actual.Activity = TraficActivity.enumActivity.Paus;
                }

                // A pause directly after a pause is folded into the earlier one. The index steps
                // back so the entry that moves into position i is examined next.
                if (lastAct != null && actual.Activity == TraficActivity.enumActivity.Paus && lastAct.Activity == TraficActivity.enumActivity.Paus)
                {
                    lastAct.EndUtc = actual.EndUtc;
                    Drive.RemoveAt(i--);
                }
                else
                    lastAct = actual;
            }
        }

        /// <summary>
        /// Erstellt eine neue Aktivität aus den Informationen.
        /// </summary>
        /// <param name="lawSettings">contains the settings of the law</param>
        /// <param name="eve">Der aktuelle Event.</param>
        /// <param name="lastEvent">Der vorherige Event.</param>
        /// <param name="lastEve">Der letzte Event.</param>
        /// <param name="lastVUInsert">Der letzte VU Insert</param>
        /// <param name="lastActiv">der letzte Aktivitätsenum.</param>
        /// <param name="forVuView">Aufruf erfolgte aus der ViewUmschalten.</param>
        /// <param name="lastActionTimeUtc">Die Zeit der letzen Aktivität.</param>
        /// <param name="lastOutOfScopeStartUtc">Die StartZeit des letzten OutOfScope Vorkommens.</param>
        /// <param name="lastOutOfScopeEndUtc">Die Endzeit des letzten OutOfScope Vorkommens.</param>
        /// <returns>Gibt die Endzeit der letzen Aktivität zurück.</returns>
        private DateTime NewActivity(LawSettings lawSettings, Event eve, Event lastEvent, Event lastEve, Event lastVUInsert,
            TraficActivity.enumActivity lastActiv, bool forVuView, bool lastTimaWork, DateTime lastActionTimeUtc,
            DateTime lastOutOfScopeStartUtc, DateTime lastOutOfScopeEndUtc, TimeSpan totalTimeInSlot2)
        {
            // Builds the period that ran from lastActionTimeUtc until eve. It may split that
            // period at the out-of-scope boundaries, and it appends or merges the result into
            // Drive.
            TraficActivity action = new TraficActivity(DisplayUtc, TimeZoneInfo);

            if (lastEvent.EventSource != null) {
                action.StartEvent = lastEvent;
            }

            action.TimaWork = lastTimaWork;
            action.StartUtc = lastActionTimeUtc;

            // The end is cut to the minute of the event: an event at 08:14:37 ends the period at
            // 08:14:00.
            action.EndUtc = eve.DateTime.AddSeconds(-eve.DateTime.Second);
            action.Activity = lastActiv;
                        
            // The period counts as out of scope if the out-of-scope end, cut to the minute, lies
            // after the previous event.
            action.OutOfScope = ((lastOutOfScopeEndUtc.AddSeconds(-lastOutOfScopeEndUtc.Second)) > (lastEve.DateTime));
            action.Slot2Time = totalTimeInSlot2;
            
            if (action.OutOfScope)
            {
                // If the out-of-scope period ended more than a minute before this event, the part
                // up to that end is stored on its own. The rest restarts in scope with a type
                // derived again from lastEve.
                if (lastOutOfScopeEndUtc.AddSeconds(-lastOutOfScopeEndUtc.Second) < eve.DateTime.AddMinutes(-1))
                {
                    action.EndUtc = lastOutOfScopeEndUtc.AddSeconds(-lastOutOfScopeEndUtc.Second); 
                    // Outside the VU view and unless the settings ignore it, drive and team-driver
                    // time inside the out-of-scope part is counted as other work.
                    if (!forVuView && !lawSettings.IgnoreOutOfScopeTreatment)
                    {
                        // aber bei wartezeiten (aus dem Ausland) darf nicht gestrichen werden
                        if (action.Activity == TraficActivity.enumActivity.Drive)
                            action.Activity = TraficActivity.enumActivity.ActOther;
                        if (action.Activity == TraficActivity.enumActivity.TeamDriver)
                            action.Activity = TraficActivity.enumActivity.ActOther;
                    }
                    Drive.Add(action);

                    action = new TraficActivity(action) {
                        Activity = TraficActivity.ActivityOf(lastEve, TraficActivity.enumActivity.Drive, forVuView),
                        StartUtc = lastOutOfScopeEndUtc.AddSeconds(-lastOutOfScopeEndUtc.Second),
                        EndUtc = eve.DateTime,
                        OutOfScope = false
                    };
                }

                // If the out-of-scope period started more than a minute after the previous event,
                // the part before the start is stored as in scope. The remainder up to this event
                // is out of scope.
                if (lastOutOfScopeStartUtc > lastEve.DateTime.AddMinutes(1))
                {
                    action.EndUtc = lastOutOfScopeStartUtc.AddSeconds(-lastOutOfScopeStartUtc.Second);
                    action.OutOfScope = false; 
                    Drive.Add(action);

                    action = new TraficActivity(action)
                    {
                        StartUtc = lastOutOfScopeStartUtc.AddSeconds(-lastOutOfScopeStartUtc.Second),
                        EndUtc = eve.DateTime,
                        OutOfScope = true
                    };
                }

                if (action.OutOfScope && !forVuView && !lawSettings.IgnoreOutOfScopeTreatment)
                {
                    // aber bei wartezeiten (aus dem Ausland) darf nicht gestrichen werden
                    if (action.Activity == TraficActivity.enumActivity.Drive)
                        action.Activity = TraficActivity.enumActivity.ActOther;
                    if (action.Activity == TraficActivity.enumActivity.TeamDriver)
                        action.Activity = TraficActivity.enumActivity.ActOther;
                }
            }

            if (lastEve.EventSource != null)
            {
                // A taxi source sets TaxiVehicle for the whole run unless the identity of
                // lastEvent is the dummy.
                if (lastEve.EventSource.VType == VehicleTypes.Taxi && !lastEvent.EventsourceIdentity.IsThisDummy())
                    TaxiVehicle = true;
                // Out-of-scope time of a taxi source is always counted as a pause.
                if (lastEve.EventSource.VType == VehicleTypes.Taxi && action.OutOfScope)
                    action.Activity = TraficActivity.enumActivity.Paus;
            }

            // Periods of type None and periods shorter than one minute are not stored, but their
            // end is still returned.
            if (action.Activity != TraficActivity.enumActivity.None && action.Duration >= new TimeSpan(0, 1, 0))
            {
                TraficActivity lastTra = null;
                if (Drive.Count > 0)
                    lastTra = Drive.Get(Drive.Count - 1, null);

                // ist die letze Unterbchnung eine Dienstpause? Dann ggf. in andere WZ umwandeln, wenn es dem Gesetz entspricht
                if (Drive.Count > 0 && lawSettings.ShortPauseIsLawWork && lastTra.Activity == TraficActivity.enumActivity.Paus &&
                    lastTra.EventType != EventTypes.TypeCardWithdraw && action.Activity != TraficActivity.enumActivity.Paus && lastTra.Duration < TimeSpan.FromMinutes(15))
                {
                    // umwandeln in WZ da durch die Vorschrift diese Umwandlung aufgehoben wird
                    if ((lastTra.StartEvent != null && lastTra.StartEvent.IsTimaActivity) || action.TimaWork)
                        lastTra.Activity = TraficActivity.enumActivity.SilentTimaPeriod;
                    else
                        lastTra.Activity = TraficActivity.enumActivity.ActOther;
                }

                // Neighbouring periods merge only when the type, the Tima flag and the event
                // source all match; two null sources also match.
                if (Drive.Count > 0 && lastTra.Activity == action.Activity && lastTra.TimaWork == action.TimaWork &&
                    ByteArrayComparer.CompareWithNullCheck(lastTra.IxEventSource, action.IxEventSource, null))
                {
                    lastTra.EndUtc = action.EndUtc;
                    lastTra.Slot2Time += totalTimeInSlot2;
                    // A card-withdraw end on the merged part is carried over to the combined
                    // entry.
                    if (action.EventType == EventTypes.TypeCardWithdraw)
                        lastTra.EventType = EventTypes.TypeCardWithdraw;
                }
                else
                    Drive.Add(action);
            }
        
            // After a split this is the end of the last piece, which is the untruncated event
            // time. Otherwise it is the event time cut to the minute.
            return action.EndUtc;
        }

        /// <summary>
        /// True to ignore the event according to the event-filter mode
        /// </summary>
        /// <param name="eve">Event to check</param>
        /// <param name="eventFillerMode">EventFilter</param>
        /// <returns>True ... ignore the event.</returns>
        private bool IgnoreEvent(Event eve, EventFillerMode eventFillerMode)
        {
            // Card-withdraw events, including the synthetic breaks, pass every mode. AllEvents and
            // any mode not named below keep every event.
            if (eventFillerMode != EventFillerMode.AllEvents && eve.EventType != EventTypes.TypeCardWithdraw)
            {
                if (eventFillerMode == EventFillerMode.OnlyDriverCardEvents && eve.EventType != EventTypes.DriverCard)
                    return true;
                if (eventFillerMode == EventFillerMode.OnlyVehicleEvents && eve.EventType != EventTypes.Vehicle)
                    return true;
            }
            return false;
        }
    }
}
