/*
 * Builds the advanced export's driver activity periods from tachograph events.
 * GetDriverEventExportList loads the events and hands them to CalculateEvents, which sorts the
 * shifts by start and lets CreateEventEntries walk shifts and events with one shared cursor; that
 * cursor works only when the events come in time order. GetEventSubType maps each event to a type,
 * and a period runs from the event that opened it to the next activity event of another type.
 * Short pauses may be relabelled as work or drive, and AddEvent appends each period or, when
 * grouping, stretches the previous one; all comparisons are in user time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Export;
using GaltaFen.DataContract.TachoGroups;

namespace TPlus.Wrapper.Export
{
    public class ExportEventsCalculation
    {
        /// <summary>
        /// The advanced export's driver events: the driver's events from fromDate to toDate (user time) read on conn,
        /// their periods within the given shifts as CalculateEvents builds them; a pause under 15 minutes counts as
        /// work where the settings count short pauses as paid work.
        /// </summary>
        public static List<EventExport> GetDriverEventExportList(long driverId, List<DriverDayActivitiesPostdateShiftRow> shiftsList, DateTime fromDate, DateTime toDate,
            EventSubtypes[] sumConsecutiveEventSubTypes, bool ignoreNoCardEvents, bool groupConsecutiveSameTypeEvents, DradeVik.Tplus.CommonProperties.CommonSettings gsettings,
            TimeZoneInfo timeZoneInfo, System.Data.SqlClient.SqlConnection conn)
        {
            var events = DradeVik.Tplus.Queries.LoadEvents.Load(conn, driverId, -1, fromDate.ToUtctime(false, timeZoneInfo), toDate.ToUtctime(false, timeZoneInfo), false,
                gsettings.PaneDDDFileSaveOptions.IgnoreOverlappedManualEntriesInRenewalCards);
            return CalculateEvents(driverId, shiftsList, fromDate, toDate, sumConsecutiveEventSubTypes, ignoreNoCardEvents, groupConsecutiveSameTypeEvents, timeZoneInfo,
                events, gsettings.PaneInfringements.ShortPauseIsSoldWork, false, TimeSpan.FromMinutes(15));
        }

        /// <summary>
        /// Takes an already loaded event collection and returns a new list of periods.
        /// </summary>
        public static List<EventExport> CalculateEvents(
            long driverId
            , List<DriverDayActivitiesPostdateShiftRow> shiftsList
            , DateTime fromDate
            , DateTime toDate
            , EventSubtypes[] sumConsecutiveEventSubTypes
            , bool ignoreNoCardEvents
            , bool groupConsecutiveSameTypeEvents
            , TimeZoneInfo timeZoneInfo
            , EventsCollection events
            , bool shortPauseIsWork
            , bool noActWhenNull
            , TimeSpan shortPauseDuration)
        {
            var listEventsToExport = new List<EventExport>();
            // Sorts the caller's list in place, so its order changes; the forward-only event
            // cursor in CreateEventEntries needs shifts in start order.
            shiftsList.Sort((x, y) => x.ShiftStart.CompareTo(y.ShiftStart));
            CreateEventEntries(driverId, shiftsList, fromDate, toDate, sumConsecutiveEventSubTypes, ignoreNoCardEvents,
                groupConsecutiveSameTypeEvents, timeZoneInfo, events, listEventsToExport, shortPauseIsWork, shortPauseDuration);

            return listEventsToExport;
        }

        /// <summary>
        /// Walks shifts and events together, and j is shared by all shifts, so events consumed by
        /// one shift are not revisited by the next. For each shift inside the date range it emits
        /// one period per change of activity type, then a closing period.
        /// </summary>
        private static void CreateEventEntries(
            long driverId
            , List<DriverDayActivitiesPostdateShiftRow> shiftsList
            , DateTime fromDate
            , DateTime toDate
            , EventSubtypes[] sumConsecutiveEventSubTypes
            , bool ignoreNoCardEvents
            , bool groupConsecutiveSameTypeEvents
            , TimeZoneInfo timeZoneInfo
            , EventsCollection events
            , List<EventExport> listEventsToExport
            , bool shortPauseIsWork
            , TimeSpan shortPauseDuration)
        {
            int j = 0;
            foreach (var shift in shiftsList)
            {
                // ShiftEnd covers its whole last minute: a shift ending at 17:30:00 accepts events
                // up to 17:30:59.
                var actualShiftEnd = shift.ShiftEnd.AddMinutes(1).AddSeconds(-1);
                // Shifts that start before fromDate are skipped without moving the cursor; a later
                // shift's start check passes over their events.
                if (shift.ShiftStart >= fromDate)
                {
                    // The first shift ending after toDate stops the whole walk, including any
                    // later shifts in the sorted list.
                    if (actualShiftEnd > toDate)
                    {
                        break;
                    }

                    // lastEvent opens the current period and currentSubType is its type; both
                    // reset for each shift, so every shift starts its first period afresh.
                    Event lastEvent = null;
                    EventSubtypes? currentSubType = null;
                    for (; j < events.Count; j++)
                    {
                        var currentEvent = events[j];
                        var eventDateTime = currentEvent.DateTime.UtcToUserTime(timeZoneInfo);

                        // Events before the shift start are skipped, and the cursor moves past
                        // them for good.
                        if (eventDateTime < shift.ShiftStart) continue;
                        if (eventDateTime > actualShiftEnd)
                        {
                            // Leaves the cursor on this event, so the next shift starts at it,
                            // since it lies past the current shift.
                            break;
                        }

                        DateTime? lastEventStart = lastEvent?.DateTime.UtcToUserTime(timeZoneInfo);
                        DateTime actualEventEnd = eventDateTime;
                        var actualEventSubtype = GetEventSubType(currentEvent, sumConsecutiveEventSubTypes, ignoreNoCardEvents);

                        // With no open period, or one of type NoOperation such as an ignored
                        // no-card event, the current event simply opens a new period and nothing
                        // is emitted.
                        if (lastEvent == null || currentSubType == null || currentSubType == EventSubtypes.NoOperation)
                        {
                            lastEvent = currentEvent;
                            currentSubType = actualEventSubtype;
                        }
                        else if (lastEvent != null && currentSubType != null && currentSubType != actualEventSubtype &&
                                 currentEvent.IsActivity)
                        {
                            // Periods of zero length, where both events share one time, are
                            // dropped.
                            if (lastEventStart != null && actualEventEnd > lastEventStart)
                            {
                                // A pause shorter than shortPauseDuration is relabelled. With a
                                // 15-minute limit, a pause from 10:00 to 10:10 becomes work, or
                                // drive when sumConsecutiveEventSubTypes is not null, even if it
                                // is empty.
                                if (IsShortPauseWork(currentSubType, shortPauseIsWork, lastEventStart, actualEventEnd, shortPauseDuration))
                                {
                                    currentSubType = sumConsecutiveEventSubTypes != null ? EventSubtypes.DriverDrive : EventSubtypes.DriverWork;
                                    // When the relabelled pause matches the next event's type,
                                    // continue keeps lastEvent at the pause start, so the pause
                                    // and the following activity become one period.
                                    if (currentSubType.Value == actualEventSubtype)
                                    {
                                        continue;
                                    }
                                }

                                AddEvent(driverId, groupConsecutiveSameTypeEvents, listEventsToExport, currentSubType,
                                    lastEventStart, actualEventEnd);
                            }

                            lastEvent = currentEvent;
                            currentSubType = actualEventSubtype;
                        }
                    }

                    // After running past the last event the cursor is clamped, so the closing
                    // period ends at the last event. An empty collection leaves no period to
                    // close.
                    if (events.Count == 0)
                    {
                        continue;
                    }

                    if (j >= events.Count)
                    {
                        j = events.Count - 1;
                    }

                    // The closing period runs from its opening event to the event at j. That is
                    // either the first event past the shift, which may lie well after
                    // actualShiftEnd, or the clamped last event; if that same event opened the
                    // period, the period has zero length and is dropped.
                    var currentNoCardEvent = events[j];
                    DateTime? previousEventTime = lastEvent?.DateTime.UtcToUserTime(timeZoneInfo);
                    var endDateTime = currentNoCardEvent.DateTime.UtcToUserTime(timeZoneInfo);
                    if (previousEventTime != null && endDateTime > previousEventTime)
                    {
                        // The closing period gets the same short-pause relabelling as periods
                        // inside the loop.
                        if (IsShortPauseWork(currentSubType, shortPauseIsWork, previousEventTime, endDateTime, shortPauseDuration))
                        {
                            currentSubType = sumConsecutiveEventSubTypes != null ? EventSubtypes.DriverDrive : EventSubtypes.DriverWork;
                        }

                        AddEvent(driverId, groupConsecutiveSameTypeEvents, listEventsToExport, currentSubType,
                            previousEventTime, endDateTime);
                    }
                }
            }
        }

        /// <summary>
        /// True only for a pause period whose length is strictly under the limit, and only when
        /// short pauses count as work: 14:59 against 15 minutes is true, 15:00 is false.
        /// lastEventStart must not be null, which both callers check first.
        /// </summary>
        private static bool IsShortPauseWork(EventSubtypes? currentSubType, bool shortPauseIsWork, DateTime? lastEventStart, DateTime lastEventEnd,
            TimeSpan shortPauseDuration)
        {
            return currentSubType == EventSubtypes.DriverPause && shortPauseIsWork && (lastEventEnd - lastEventStart.Value) < shortPauseDuration;
        }

        /// <summary>
        /// Appends one export entry unless grouping merges the period into the previous one.
        /// currentSubType and startDateTime are unwrapped with .Value, so callers must pass them
        /// non-null.
        /// </summary>
        private static void AddEvent(long driverId, bool groupConsecutiveSameTypeEvents, List<EventExport> listEventsToExport, EventSubtypes? currentSubType, DateTime? startDateTime, DateTime endDateTime)
        {
            var addElement = true;
            if (groupConsecutiveSameTypeEvents)
            {
                addElement = GroupSameEventTypes(listEventsToExport, currentSubType, startDateTime, endDateTime, addElement);
            }

            if (addElement)
            {
                EventExport eventExport = new EventExport();
                eventExport.DriverId = driverId;
                eventExport.EventSubtype = currentSubType.Value;
                eventExport.EventStartTime = startDateTime.Value;
                eventExport.EventEndTime = endDateTime;
                listEventsToExport.Add(eventExport);
            }
        }

        /// <summary>
        /// Merges when the last entry has the same type and ended less than a minute from this
        /// start, in either direction. An entry ending at 10:00:30 and one starting at 10:01:00
        /// differ by 0.5 minutes, so they merge and the end moves to the new end. Otherwise
        /// needsToAddItem is returned unchanged.
        /// </summary>
        private static bool GroupSameEventTypes(List<EventExport> listEventsToExport, EventSubtypes? currentSubType, DateTime? startDateTime, DateTime endDateTime, bool needsToAddItem)
        {
            var lastItem = listEventsToExport.LastOrDefault();
            if (lastItem != null && lastItem.EventSubtype == currentSubType.Value)
            {
                if (Math.Abs((lastItem.EventEndTime - startDateTime.Value).TotalMinutes) < 1)
                {
                    needsToAddItem = false;
                    lastItem.EventEndTime = endDateTime;
                }
            }

            return needsToAddItem;
        }

        /// <summary>
        /// Maps an event to an export type. The checks run in order, so a no-card activity is
        /// classed before pause, work, drive or standby, and an event matching none stays
        /// NoOperation.
        /// </summary>
        private static EventSubtypes GetEventSubType(Event currentEvent, EventSubtypes[] sumConsecutiveEventSubTypes, bool ignoreNoCardEvents)
        {
            EventSubtypes result = EventSubtypes.NoOperation;

            if (currentEvent.IsNoCardActivity)
            {
                // Ignored no-card events become NoOperation, which CreateEventEntries treats as
                // having no open period.
                result = ignoreNoCardEvents ? EventSubtypes.NoOperation : EventSubtypes.DriverPause;
            }
            else if (currentEvent.IsPause)
            {
                result = EventSubtypes.DriverPause;
            }
            else if (currentEvent.IsWork)
            {
                result = EventSubtypes.DriverWork;
            }
            else if (currentEvent.IsDrive)
            {
                result = EventSubtypes.DriverDrive;
            }
            else if (currentEvent.IsStandby)
            {
                result = EventSubtypes.DriverStandby;
            }

            // Types listed in sumConsecutiveEventSubTypes, other than pause and NoOperation, are
            // all reported as DriverDrive. Listing both work and drive turns a work-then-drive
            // sequence into one period, since the two types no longer differ.
            if (sumConsecutiveEventSubTypes != null && result != EventSubtypes.NoOperation && result != EventSubtypes.DriverPause
                && sumConsecutiveEventSubTypes.Contains(result))
            {
                result = EventSubtypes.DriverDrive;
            }
            return result;
        }
    }
}
