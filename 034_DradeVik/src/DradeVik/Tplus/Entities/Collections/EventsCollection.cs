/*
 * Holds a list of events that can be ordered by time, distance or driver, walked with a cursor
 * limited by a date window and a type/subtype filter, and merged, inserted or deduplicated. The
 * public Index field is the shared cursor: MoveFirst and MoveLast place it just outside the wanted
 * range, so GetNext and GetPrevious step onto the first matching event, and AddNoDuplicates and
 * the Insert methods reuse it. _currentSort remembers which ordering is in force, so a repeated
 * sort call is skipped; Add, Insert, Remove and the merge and dedupe methods clear it. The cursor
 * and lookup methods assume the list is in time order.
 */
using System;
using System.Collections.Generic;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.TachographBaseTypes.EventGroups;
using GaltaFen.DataContract;
using GaltaFen.DataContract.TachoGroups;

namespace DradeVik.Tplus.Entities.Collections
{
    public partial class EventsCollection : EntitiesCollection<Event>
    {
        public long DbTimestampAtLoadTime { get; set; }
        /// <summary>
        /// _fromDate and _toDate bound the window that GetNext and GetPrevious respect and that the
        /// parameterless MoveFirst and MoveLast fall back to; MinValue and MaxValue mean unbounded.
        /// </summary>
        public DateTime _fromDate;
        public DateTime _toDate;
        /// <summary>
        /// Cursor position: -1 stands before the first event and Count after the last, so GetNext
        /// and GetPrevious can step onto the first or last element.
        /// </summary>
        public int Index;

        public DateTime? OutOfScopeStart { get; set; }
        public DateTime LastDriverActivityTimeOfAllData = DateTime.MinValue;

        /// <summary>
        /// Kept non-null: the Filter setter swaps null for an empty filter, which is why GetNext
        /// and GetPrevious read its delegates without a check.
        /// </summary>
        EventsCollectionFilter _filter = new EventsCollectionFilter(null, null);

        #region Constructors

        /// <summary>
        /// The other two constructors chain here, so Init runs for every new collection and it
        /// starts with no known order and an open date window.
        /// </summary>
        public EventsCollection(int? capacity = 0)
            : base(capacity)
        {
            Init();
        }

        public EventsCollection(EventsCollection other)
            : this(other.Count)
        {
            Add(other);
        }

        public EventsCollection(List<Event> events)
            : this(events.Count)
        {
            AddRange(events);
        }

        #endregion

        #region Sorting

        void Init()
        {
            _currentSort = null;
            _fromDate = DateTime.MinValue;
            _toDate = DateTime.MaxValue;
            OutOfScopeStart = null;
        }

        private enum CurrentSort
        {
            EventTimeComparer,
            EventKmComparer,
            EventDriverComparer
        };

        /// <summary>
        /// Names the comparer that last ordered the list; null means no known order, so the next
        /// Sort, SortKm or SortDriver call does the work.
        /// </summary>
        CurrentSort? _currentSort;

        /// <summary>
        /// Orders by EventTimeComparer. When the comparer reports that insert/withdraw ordering is
        /// needed, RebuildSortKey assigns grouping keys, and if any were set a second pass applies
        /// them.
        /// </summary>
        public void Sort()
        {
            if ((_currentSort == CurrentSort.EventTimeComparer))
                return;

            var currentEventTimeComparer = new EventTimeComparer();
            Sort(currentEventTimeComparer);
            
            if (currentEventTimeComparer.NeedsInsertRemoveSorting)
            {
                var hasJoindedEvents = RebuildSortKey();

                // The flag is reset before the repeat sort; its value after that sort is not
                // examined here.
                currentEventTimeComparer.NeedsInsertRemoveSorting = false;
                if(hasJoindedEvents)
                    // sort again as we joined some events
                    Sort(currentEventTimeComparer);
            }

            _currentSort = CurrentSort.EventTimeComparer;
        }

        /// <summary>
        /// Walks the time-sorted events in one-minute groups and assigns SortKey values, through
        /// EventTimeComparer.SetInsertedBeforeRemoved, to events that belong with the insert or
        /// withdrawal leading their group. Returns true if any key was set.
        /// </summary>
        bool RebuildSortKey()
        {
            var nextHour = DateTime.MinValue;

            var prevEvent = (Event)null;
            var joinEvent = (Event)null;
            var prevIsInsert = false;
            var prevIsWithdraw = false;
            var prevInsertIsStart = false;
            var eventsJoined = false;
            foreach (var currentEvent in this)
            {
                var currentDt = currentEvent.DateTime;
                // The list is time-sorted, so once one event lies within an hour of
                // DateTime.MaxValue, all the remaining ones do too and the walk stops.
                if (currentDt >= DateTime.MaxValue.AddHours(-1))
                    break;

                // Only inserted activities, card inserts or withdrawals, and place entries take
                // part; other events neither join groups nor change group state.
                if (!(currentEvent.IsInsertedActivity || currentEvent.IsInsertOrWithdraw || currentEvent.IsPlace))
                    continue;

                // A new group begins once an event is at least a minute past the current group
                // start. Example: with a group at 10:15:00, an event at 10:15:40 stays in it,
                // while one at 10:16:00 opens a group keyed 10:16.
                if (currentEvent.DateTime >= nextHour.AddMinutes(1))
                {
                    nextHour = currentEvent.DateTime.TruncateToMinute();
                    
                    // The anchor is the last activity or insert/withdrawal seen before this event,
                    // or this event itself when none was seen yet. It decides whether the group is
                    // insert-led.
                    joinEvent = prevEvent ?? currentEvent;
                    prevIsInsert = joinEvent.IsInsertedActivity || joinEvent.IsCardInsert;
                    prevIsWithdraw = false;
                    prevInsertIsStart = false;
                }

                // In a group that is not insert-led, the first non-manual removed activity or card
                // withdrawal makes it withdraw-led, so that event and every later qualifying event
                // in the group get keys.
                if (!prevIsInsert && !currentEvent.IsManualActivity)
                {
                    if (currentEvent.IsRemovedActivity || currentEvent.IsCardWithdraw)
                    {
                        prevIsWithdraw = true;
                    }
                }
                // A card insert inside an insert-led group ends joining for the rest of that
                // group. The flag is set before the key check below, so that insert itself is not
                // joined.
                if (prevIsInsert)
                {
                    if (currentEvent.IsCardInsert)
                        prevInsertIsStart = true;
                }

                if (currentEvent.SortKey == DateTime.MinValue) // if this value is not equal to MinValue then this event has already been inserted and a sort key should not be changed anymore
                {
                    // Insert-led groups join only non-place events from the same event source and
                    // the same driver/co-driver side as the anchor; withdraw-led groups join every
                    // event that has no key yet.
                    if (prevIsInsert)
                    {
                        if ((currentEvent.EventsourceId == joinEvent.EventsourceId)
                            && (currentEvent.IsCoDriverActivity == joinEvent.IsCoDriverActivity && !prevInsertIsStart))
                        {
                            if(!currentEvent.IsPlace)
                            {
                                EventTimeComparer.SetInsertedBeforeRemoved(currentEvent, nextHour);
                                eventsJoined = true;
                            }
                        }
                    }
                    else if (prevIsWithdraw)
                    {
                        EventTimeComparer.SetInsertedBeforeRemoved(currentEvent, nextHour);
                        eventsJoined = true;
                    }
                }

                // Places are not remembered as anchors for later groups.
                if (currentEvent.IsActivity || currentEvent.IsInsertOrWithdraw)
                {
                    prevEvent = currentEvent;
                }
            }
            return eventsJoined;
        }

        /// <summary>
        /// Uses the same caching as Sort but with EventKmComparer, and has no regrouping step;
        /// SortDriver does the same with EventDriverComparer.
        /// </summary>
        public void SortKm()
        {
            if (_currentSort == CurrentSort.EventKmComparer)
                return;

            var currentEventKmComparer = new EventKmComparer();
            Sort(currentEventKmComparer);

            _currentSort = CurrentSort.EventKmComparer;
        }

        public void SortDriver()
        {
            if (_currentSort == CurrentSort.EventDriverComparer)
                return;

            var currentEventDriverComparer = new EventDriverComparer();
            Sort(currentEventDriverComparer);

            _currentSort = CurrentSort.EventDriverComparer;
        }
        #endregion

        /// <summary>
        /// Just sets _fromDate and _toDate to initial values - does not really move the pointer (Index)
        /// </summary>
        public void Reset()
        {
            _fromDate = DateTime.MinValue;
            _toDate = DateTime.MaxValue;
            // Clears the current filter object in place. If that object was handed in through the
            // Filter setter, the caller's instance loses its delegates too.
            ResetFilter();
        }

        #region Filter
        public EventsCollectionFilter Filter
        {
            get
            {
                return _filter;
            }
            set
            {
                // A null assignment is replaced by an empty filter, keeping _filter non-null.
                if (value == null)
                {
                    _filter = new EventsCollectionFilter(null, null);
                }
                else
                {
                    _filter = value;
                }
            }
        }

        public void ResetFilter()
        {
            _filter.Clear();
        }

        public void SetFilter(EventsCollectionFilter.EventTypeFilter typeFilter, EventsCollectionFilter.EventSubtypeFilter subtypeFilter)
        {
            _filter = new EventsCollectionFilter(typeFilter, subtypeFilter);
        }

        public void SetFilter(EventTypes type, EventsCollectionFilter.EventSubtypeFilter subtypeFilter)
        {
            _filter = new EventsCollectionFilter(
                    (EventTypes t) => type.Equals(t),
                    subtypeFilter);
        }

        /// <summary>
        /// Keeps events of the listed subtypes; type NoOperation stands for any event type, since
        /// no stored event has it (ScanData's activity period uses it so).
        /// </summary>
        public void SetFilter(EventTypes type, params EventSubtypes[] subtypes)
        {
            // An empty subtypes array matches no subtype, so GetNext and GetPrevious then skip
            // every event.
            _filter = new EventsCollectionFilter(
                    type == EventTypes.NoOperation ? null : (EventTypes t) => type.Equals(t),
                    (EventSubtypes s) => Array.IndexOf(subtypes, s) >= 0);
        }
        #endregion

        /// <summary>
        /// An event counts as a duplicate when one with the same DateTime, type and subtype exists.
        /// This moves Index via MoveFirst and reads further candidates with GetNext, so the list
        /// must be time-sorted, and the current filter and _toDate limit which later events are
        /// compared.
        /// </summary>
        public override void AddNoDuplicates(Event evnt)
        {
            var isDuplicate = false;

            for (var e = MoveFirst(evnt.DateTime); e != null && e.DateTime == evnt.DateTime; e = GetNext())
            {
                if (e.EventType == evnt.EventType &&
                    e.EventSubType == evnt.EventSubType)
                {
                    isDuplicate = true;
                }
            }

            if (!isDuplicate)
            {
                Add(evnt);
                _currentSort = null;
            }
        }

        public void AddNoDuplicates(EventsCollection collectionToAdd)
        {
            foreach(var item in collectionToAdd)
            {
                AddNoDuplicates(item);
            }
        }

        public override void Add(Event dEvent)
        {
            base.Add(dEvent);
            _currentSort = null;
        }

        public void Add(EventsCollection collectionToAdd)
        {
            foreach (var item in collectionToAdd)
            {
                Add(item);
            }
            _currentSort = null;
        }

        /// <summary>
        /// Time-sorts the incoming events and finds the first existing event at or after the
        /// earliest incoming time. The whole batch is inserted there as one block, leaving Index
        /// just after it; when no such event exists the batch is appended.
        /// </summary>
        public void Insert(EventsCollection collectionToInsert)
        {
            if (collectionToInsert.Count > 0)
            {
                collectionToInsert.Sort();
                var first = collectionToInsert[0];
                MoveFirst(first.DateTime);

                if (Count > 0 && Index < Count)
                {
                    foreach (var e in collectionToInsert)
                    {
                        Insert(Index++, e);
                    }
                    _currentSort = null;
                }
                else
                {
                    Add(collectionToInsert);
                }
            }
        }

        /// <summary>
        /// Places dEvent before the first event at or after its time, or appends it when there is
        /// none; after an insert, Index points at the new event.
        /// </summary>
        public void Insert(Event dEvent)
        {
            MoveFirst(dEvent.DateTime);
            if (Count > 0 && Index < Count)
            {
                Insert(Index, dEvent);
                _currentSort = null;
            }
            else
            {
                Add(dEvent);
            }
        }

        /// <summary>
        /// Removes the event under the cursor and does nothing when Index is out of range. Index is
        /// not moved, so it then points at the following event.
        /// </summary>
        public void Remove()
        {
            if (Index < 0 || Index >= Count)
                return;

            RemoveAt(Index);
            _currentSort = null;
        }

        /// <summary>
        /// Sets Index on the first event at or after dat, ignoring the filter and window, and
        /// returns it. When every event is earlier, it returns null and leaves Index at Count.
        /// </summary>
        public Event MoveFirst(DateTime dat)
        {
            Index = 0;

            while (Index < Count)
            {
                if (this[Index].DateTime >= dat)
                    return GetActual();
                Index += 1;
            }

            return null;
        }

        /// <summary>
        /// Sets Index one before the first event at or after fromDate (or _fromDate), so the next
        /// GetNext reaches it. With no such event, Index ends at Count.
        /// </summary>
        public void MoveFirst(DateTime? fromDate = null)
        {
            Index = 0;

            while (Index < Count)
            {
                if (this[Index].DateTime >= (fromDate ?? _fromDate))
                {
                    Index -= 1;
                    return;
                }
                Index += 1;
            }
        }

        /// <summary>
        /// Mirror of MoveFirst: Index ends one after the last event at or before toDate (or
        /// _toDate), or at -1 when there is none.
        /// </summary>
        public void MoveLast(DateTime? toDate = null)
        {
            Index = Count - 1;

            while (Index >= 0)
            {
                if (this[Index].DateTime <= (toDate ?? _toDate))
                {
                    Index += 1;
                    return;
                }
                Index -= 1;
            }
        }

        // DEJRIV - 613 Löschen mehrerer manueller Infractions
        public EventsCollection GetManualInfractionsToDelete()
        {
            var deleteEvents = new EventsCollection(0);
            foreach (var tplusEvent in this)
            {
                // Selects events whose IsNotNull is false that are manual-correction text entries
                // carrying the DELETED-MANUALINFRACTION marker in their Value.
                if (!tplusEvent.IsNotNull
                    && tplusEvent.EventType == EventTypes.ManualCorrection
                    && tplusEvent.EventSubType == ManualModificationEngraceableEvent.TextInfo
                    && tplusEvent.Value.Contains("DELETED-MANUALINFRACTION"))
                {
                    deleteEvents.Add(tplusEvent);
                }
            }
            return deleteEvents;
        }
        
        /// <summary>
        /// Made for TRT Files, which have duplicate entries.
        /// </summary>
        public void RemoveDuplicates()
        {
            // Only back-to-back duplicates are dropped, because each event is compared with the
            // last kept one via Equals. Example: A, A, B, A becomes A, B, A. The list is rebuilt
            // only when a duplicate was found.
            var newCollection = new EventsCollection(Count);
            var oldEvent = (Event)null;
            var duplicateFound = false;

            for (var k = 0; k < Count; k++)
            {
                var newEvent = this[k];
                if (oldEvent != null && newEvent.Equals(oldEvent))
                {
                    duplicateFound = true;
                }
                else
                {
                    oldEvent = newEvent;
                    newCollection.Add(oldEvent);
                }
            }

            if (duplicateFound)
            {
                Clear();
                AddRange(newCollection);
                _currentSort = null;
            }
        }

        /// <summary>
        /// Time-sorts, then nudges consecutive events of the same type and subtype whose later time
        /// is not after the earlier one. Normally the later one gains a second: two at 10:00:05
        /// become 10:00:05 and 10:00:06. If its second is 59, the earlier one loses a second
        /// instead: a pair at 10:00:59 becomes 10:00:58 and 10:00:59.
        /// </summary>
        public void SearchAndCorrectEqualEventTimes()
        {
            Sort();
            var regularEvent = (Event)null;

            foreach (var nextEvent in this)
            {
                if (regularEvent != null && nextEvent.EventType == regularEvent.EventType && nextEvent.EventSubType == regularEvent.EventSubType && nextEvent.DateTime <= regularEvent.DateTime)
                {
                    if (nextEvent.DateTime.Second < 59)
                        nextEvent.DateTime = nextEvent.DateTime.AddSeconds(1);
                    else
                        regularEvent.DateTime = regularEvent.DateTime.AddSeconds(-1);
                }
                regularEvent = nextEvent;
            }
        }

        /// <summary>
        /// Adds the events of other that this collection lacks, where a match means equal DateTime
        /// plus equal type and subtype. This list is first sorted by time alone, so each lookup can
        /// binary-search by time, walk back to the first event at that instant and scan that run.
        /// </summary>
        public void Merge(EventsCollection other)
        {
            var comparison = new Comparison<Event>(
                (event1, event2) => event1.DateTime.CompareTo(event2.DateTime));
            Sort(comparison);

            var eventsToAdd = new List<Event>();

            for (var otherIndex = 0; otherIndex < other.Count; otherIndex++)
            {
                var otherEvent = other[otherIndex];
                // A non-negative result only means some event shares the time; the run is scanned
                // below for a real match.
                var realIndex = this.BinarySearch(otherEvent, (evnt1, otherEvnt) => evnt1.DateTime.CompareTo(otherEvnt.DateTime));
                if (realIndex >= 0)
                {
                    var firstEventAtDateTime = realIndex;
                    while (firstEventAtDateTime - 1 >= 0 && this[firstEventAtDateTime - 1].DateTime.Equals(otherEvent.DateTime))
                    {
                        firstEventAtDateTime--;
                    }
                    // Set to -1 so that, unless the scan finds a match, the event is queued for
                    // adding.
                    realIndex = -1;

                    for (var currentIndex = firstEventAtDateTime; currentIndex < Count && this[currentIndex].DateTime.Equals(otherEvent.DateTime); currentIndex++)
                    {
                        if (this[currentIndex].EventType == otherEvent.EventType && this[currentIndex].EventSubType == otherEvent.EventSubType)
                        {
                            realIndex = currentIndex;
                            break;
                        }
                        // Same type with a card activity subtype counts as a match even when the
                        // subtypes differ. realIndex stays -1 here, so otherEvent is also
                        // appended. A manual activity instead overwrites the existing event in
                        // place and is not appended.
                        if ((this[currentIndex].EventType == otherEvent.EventType)
                            && ((this[currentIndex].EventSubType == ActivityEvent.Card)
                                ||(this[currentIndex].EventSubType == ActivityChangeInfoEvent.Card)
                                 || (this[currentIndex].EventSubType == TrtExtendedActivityEvent.Card)))
                        {
                            // some DD dictionaries have different subtypes as country-specific types
                            if (otherEvent.IsManualActivity)
                            {
                                // manuelle Aktivitäten haben einen Bedeutungsunterschied in den Subtype-Wertebereichen,
                                // daher soll das neue Element in die Liste eingesetzt werden (1045836/1045837)
                                this[currentIndex] = otherEvent;
                                realIndex = currentIndex;
                                break;
                            }
                        }
                    }
                }
                if (realIndex < 0)
                {
                    eventsToAdd.Add(otherEvent);
                }
            }
            // Appending waits until the loop ends so the list stays time-sorted for every binary
            // search; in-place replacements keep the same time. Afterwards the order is unknown,
            // hence the cleared marker.
            AddRange(eventsToAdd);
            _currentSort = null;
        }

        /// <summary>
        /// Gets the last Event before a certain date, which has an actuator and an eventsource.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public Event GetLastEventWithActuatorAndEventSourceFromDate(DateTime dateTime)
        {
            Event result = null;
            
            // Looks for the first event after dateTime and searches backward from the one before
            // it. If none exists, the search starts at the end.
            var startIndex = FindIndex(x => x.DateTime > dateTime);

            if (startIndex == -1)
                startIndex = Count;

            // Events exactly at dateTime are included, since only later ones limit the backward
            // walk. The search assumes time order and returns null when no earlier event has both
            // an actuator and an event source.
            for (var i = startIndex - 1; i >= 0; i--)
            {
                if (this[i] != null && this[i].Actuator != null && this[i].EventSource != null)
                {
                    result = this[i];
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Returns all events of the collection, which have the same datetime as the selected event.
        /// </summary>
        /// <param name="dateTime"></param>
        /// <returns></returns>
        public List<Event> GetEventsWithSameDateTime(DateTime dateTime)
        {
            // Matches a range rather than one instant: every event from dateTime to ten seconds
            // later, both ends inclusive, e.g. 12:00:00 through 12:00:10.
            return FindAll(x => x.DateTime >= dateTime && x.DateTime <= dateTime.AddSeconds(10));
        }

        /// <summary>
        /// Collects manual corrections except the DUMMY and DELETED-MANUALINFRACTION markers,
        /// changing the selected events in place. The reference is replaced whenever
        /// newReferenceData is given, while event source and actuator identities are filled only
        /// where missing.
        /// </summary>
        public EventsCollection GetManualCorrections(ReferenceData newReferenceData = null, EventSource newEventSource = null, Actuator newActuator = null, bool correctEventTimes = true)
        {
            var manualEvents = new EventsCollection(0);

            foreach (var tplusEvent in this)
            {
                if (!tplusEvent.IsNotNull
                    && tplusEvent.EventType == EventTypes.ManualCorrection
                    && tplusEvent.Value != "DUMMY"
                    && tplusEvent.Value != "DELETED-MANUALINFRACTION")
                {
                    if (newReferenceData != null)
                    {
                        tplusEvent.Reference = newReferenceData;
                    }

                    if (newEventSource != null)
                    {
                        if (tplusEvent.EventsourceIdentity?.Identification == null)
                        {
                            tplusEvent.EventsourceIdentity = newEventSource.CurrentIdentification;
                        }
                    }
                    if (newActuator != null)
                    {
                        if (tplusEvent.ActuatorIdentity?.Identification == null)
                        {
                            tplusEvent.ActuatorIdentity = newActuator.CurrentIdentification;
                        }
                    }

                    manualEvents.Add(tplusEvent);
                }
            }

            // Correct EventTime of a DUMMY-Event if another manual event happens at the same time (116301/100568)
            if (correctEventTimes)
            {
                // Runs on this whole collection, not only the returned subset, and re-sorts it by
                // time first.
                SearchAndCorrectEqualEventTimes();
            }

            return manualEvents;
        }

        /// <summary>
        /// Scans backward and returns the latest event dated before the year 2106 that is an
        /// inserted activity, card insert or card withdrawal, or null if there is none.
        /// </summary>
        public Event GetLastInsertedEventDateTime()
        {
            for (var i = Count - 1; i >= 0; i--)
            {
                var evt = this[i];
                if (evt.DateTime.Year < 2106)
                {
                    if (evt.IsInsertedActivity || evt.IsCardInsert || evt.IsCardWithdraw)
                    {
                        return evt;
                    }
                }
            }

            return null;
        }

        public Event GetLastOrDefault()
        {
            return Count > 0 ? this[Count - 1] : null;
        }

        /// <summary>
        /// GetActual and GetEvent return null for any index outside the list instead of throwing.
        /// </summary>
        public Event GetActual()
        {
            return Index >= 0 && Index < Count ? this[Index] : null;
        }

        public Event GetEvent(int idx)
        {
            return idx >= 0 && idx < Count ? this[idx] : null;
        }

        /// <summary>
        /// Steps forward past events the filter rejects. It returns null once the next candidate
        /// lies after _toDate (leaving Index on that event) or when the list ends.
        /// </summary>
        public Event GetNext()
        {
            Index += 1;
            while (Index < Count)
            {
                // Reached only when Index started below -1; for example, -2 becomes -1 here.
                if (Index < 0 || Index >= Count)
                    return null;

                var currentEvent = this[Index];
                if (currentEvent.DateTime > _toDate)
                    return null;
                if (_filter.TypeFilter == null || _filter.TypeFilter(currentEvent.EventType))
                {
                    if (_filter.SubtypeFilter == null || _filter.SubtypeFilter(currentEvent.EventSubType))
                        return currentEvent;
                }
                Index += 1;
            }
            return null;
        }

        /// <summary>
        /// Steps backward past events the filter rejects. _fromDate does not end the walk but
        /// changes what is returned.
        /// </summary>
        public Event GetPrevious()
        {
            Index -= 1;
            while (Index >= 0)
            {
                if (Index < 0 || Index >= Count)
                    return null;

                var currentEvent = this[Index];

                if (_filter.TypeFilter == null || _filter.TypeFilter(currentEvent.EventType))
                {
                    if (_filter.SubtypeFilter == null || _filter.SubtypeFilter(currentEvent.EventSubType))
                    {
                        if (currentEvent.DateTime >= _fromDate)
                            return currentEvent;

// ReSharper disable once RedundantIfElseBlock
                        else // (currentEvent.DateTime < _fromDate)
                        {
                            // Create a dummy event to display the last known state within the requested time-frame
                            var dummyEvent = Event.CreateDeep(-1, -1, -1);
                            // The new event is dated at the window start and carries the earlier
                            // event's type, subtype and comment. It is not added to the list, and
                            // Index stays on the real event.
                            dummyEvent.DateTime = _fromDate;
                            dummyEvent.EventType = currentEvent.EventType;
                            dummyEvent.EventSubType = currentEvent.EventSubType;
                            dummyEvent.Comment = currentEvent.Comment;
                            return dummyEvent;
                        }
                    }
                }
                Index -= 1;
            }
            return null;
        }
    }
}
