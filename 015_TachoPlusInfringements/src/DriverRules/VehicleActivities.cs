/*
 * Turns a collection's activity events into consecutive activity intervals. The last kept event
 * stays open; each later event that CheckSkipEvent accepts closes it into a DayActivityBase ending
 * at its own time, then becomes the open event. The collection filter is swapped during the walk
 * and restored afterwards. The final open event never produces an interval.
 */
using System.Collections.Generic;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.TachoGroups;
using System;
using DradeVik.Tplus.Entities.Collections;

namespace TachoPlus.Infringements.DriverRules
{
    internal static class VehicleActivities
    {
        internal static List<DayActivityBase> ComputeActivities(EventsCollection events, bool honorDriverCadEvents)
        {
            List<DayActivityBase> activityInfos = new List<DayActivityBase>();
            Event eve;
            EventsCollectionFilter prevFilter = events.Filter;
            events.Filter = new EventsCollectionFilter(null, EventBase.IsActivityRelevantSubType);
            Event previousEve = null;
            for (eve = events.MoveFirst(DateTime.MinValue); eve != null; eve = events.GetNext())
            {
                // When driver card events are not honoured, they neither close nor open an
                // interval.
                if (honorDriverCadEvents || eve.EventType != EventTypes.DriverCard)
                {
                    previousEve = AddActivity(previousEve, eve, activityInfos);
                }
            }
            events.Filter = prevFilter;
            return activityInfos;
        }

        private static Event AddActivity(Event previousEve, Event eve, List<DayActivityBase> activityInfos)
        {
            if (previousEve == null)
            {
                return eve;
            }

            // A rejected event leaves the open event in place, so its interval runs on to the next
            // accepted event.
            if (CheckSkipEvent(previousEve, eve))
            {
                return previousEve;
            }

            // An event at exactly the same time replaces the open one without recording anything.
            if ((previousEve.DateTime - eve.DateTime).TotalMinutes == 0.0)
            {
                return eve;
            }

            DayActivityBase dayActivityBase = new DayActivityBase
            {
                EventUtcTime = previousEve.DateTime,
                SourceEventType = previousEve.EventType,
                SourceEventSubType = previousEve.EventSubType,
                ActivityDetailFlag = ActivityDetailFlags.None
            };
            dayActivityBase.DurationMinutes = (int)(eve.DateTime - previousEve.DateTime).TotalMinutes;
            // The checks run standby, work, drive in that order, so a later match overwrites an
            // earlier one. A fault adds the FAULT bit on top.
            if (previousEve.IsStandby)
            {
                dayActivityBase.ActivityDetailFlag = ActivityDetailFlags.Standby;
            }
            if (previousEve.IsWork)
            {
                dayActivityBase.ActivityDetailFlag = ActivityDetailFlags.Work;
            }
            if (previousEve.IsDrive)
            {
                dayActivityBase.ActivityDetailFlag = ActivityDetailFlags.Drive;
            }
            if (previousEve.EventType == EventTypes.Fault)
            {
                dayActivityBase.ActivityDetailFlag |= ActivityDetailFlags.FAULT;
            }
            // Durations are truncated, so a sub-minute gap gives 0. Nothing is recorded, yet eve
            // is still returned, so that span is dropped.
            if (dayActivityBase.DurationMinutes > 0)
            {
                previousEve.ActivityEnd = DateTime.SpecifyKind(eve.DateTime, DateTimeKind.Utc);
                activityInfos.Add(dayActivityBase);
            }
            return eve;
        }

        private static bool CheckSkipEvent(Event previousEve, Event eve)
        {
            // Rejects second-slot events, driver card no-card or ignored manual non-pause
            // activities, and manual driver card activities at exactly 00:00. It also rejects
            // non-manual, non-null repeats of the previous subtype, either at the same time or
            // with the same type and actuator.
            if (eve.IsSlot2 ||
                ((eve.EventType == EventTypes.DriverCard && ((eve.IsNoCardActivity || eve.IsIgnoredManualActivity) && !eve.IsPause)) ||
                ((eve.DateTime.Hour == 0 && (eve.DateTime.Minute == 0 && eve.EventType == EventTypes.DriverCard && eve.IsManualActivity))) ||
                ((previousEve != null && eve.IsNotNull && eve.EventSubType == previousEve.EventSubType && eve.DateTime == previousEve.DateTime && !eve.IsManualActivity) ||
                (previousEve != null && eve.IsNotNull && eve.EventSubType == previousEve.EventSubType && eve.EventType == previousEve.EventType && eve.ActuatorId == previousEve.ActuatorId && !eve.IsManualActivity))))
            {
                return true;
            }
            if (eve.EventType != EventTypes.Fault && eve.EventSubType == EventSubtypes.DriverCardActivityChangeOverDrivingSlot && previousEve != null && (previousEve.EventType == EventTypes.Fault || previousEve.IsManualActivity || previousEve.IsDatastandards || previousEve.EventSubType == EventSubtypes.DataStandardsActivityChangeOverDrivingSlot))
            {
                return true;
            }
            // No-card activity right after a driver card event is dropped, unless that event is
            // DriverCardInsertionByCompanyWorkshopCardPullout.
            if (eve.IsNoCardActivity && previousEve != null && previousEve.EventType == EventTypes.DriverCard && previousEve.EventSubType != EventSubtypes.DriverCardInsertionByCompanyWorkshopCardPullout)
            {
                return true;
            }
            if (eve.IsDatastandards || eve.EventSubType == EventSubtypes.DataStandardsActivityChangeOverDrivingSlot || eve.EventSubType == EventSubtypes.DownloadActivityChange)
            {
                return true;
            }
            return false;
        }
    }
}
