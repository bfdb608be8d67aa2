/*
 * Orders events by a per-event SortKey, so that events in the same minute follow a fixed order by
 * kind instead of their raw seconds. A SortKey of DateTime.MinValue means none is set. Compare
 * then derives one from the event kind, stores it back for most kinds, and raises
 * NeedsInsertRemoveSorting while an event still carries no stored key. SortKeyFor turns a kind
 * code into a time inside the last second of the minute.
 */
using System;
using System.Collections.Generic;
using DradeVik.Tplus.TachographBaseTypes.Enums;

namespace DradeVik.Tplus.Entities
{
    public class EventTimeComparer : IComparer<Event>
    {
        bool _needsInsertRemoveSorting;

        internal bool NeedsInsertRemoveSorting
        {
            get => _needsInsertRemoveSorting;
            set => _needsInsertRemoveSorting = value;
        }

        /// <summary>
        /// On a tie of derived keys the stored keys decide, so an event whose key was not stored
        /// (still MinValue) comes first. Next, events with a ReferenceId of 1 or more precede
        /// unreferenced ones. Then non-dummy sources follow dummy ones, and finally identification
        /// text is compared ordinally.
        /// </summary>
        public int Compare(Event x, Event y)
        {
            var      xSortKey = x.SortKey;
            if (      xSortKey == DateTime.MinValue)
            {
                      xSortKey = SetSpecialSortOrder(x);
            }
            var ySortKey = y.SortKey;
            if (      ySortKey == DateTime.MinValue)
            {
                      ySortKey = SetSpecialSortOrder(y);
            }
            if (      x.SortKey == DateTime.MinValue || y.SortKey == DateTime.MinValue)
            {
                _needsInsertRemoveSorting = true;
            }

            var result = xSortKey.CompareTo(ySortKey);
            if (result == 0)
            {
                result = x.SortKey.CompareTo(y.SortKey);
            }
            if (result == 0)
            {
                 if (x.ReferenceId < 1 && y.ReferenceId >= 1)                               result =  1;
            else if (y.ReferenceId < 1 && x.ReferenceId >= 1)                               result = -1;
            else if (y.ReferenceId < 1 && y.ReferenceId <  1)                               result =  0;
            else if (!x.EventsourceIdentity.IsThisDummy() &&  y.EventsourceIdentity.IsThisDummy()) result =  1;
            else if ( x.EventsourceIdentity.IsThisDummy() && !y.EventsourceIdentity.IsThisDummy()) result = -1;
            else result =
                        string.Compare(x.EventsourceIdentity.IdentificationStr
                                     , y.EventsourceIdentity.IdentificationStr
                                     , StringComparison.Ordinal);
                // With equal identification text, the higher ReferenceId comes first.
                if (result == 0)
                {
                    result          = y.ReferenceId.CompareTo(x.ReferenceId);
                }
            }

            return result;
        }

        /// <summary>
        /// Codes within a minute, lowest first: place end 41, card withdraw 42, removed activity or
        /// scope 43, manual activity 44, card insert 61, place begin 62, inserted activity 63,
        /// power down 70, and no-valid-unit at exactly the day's last second 80. Other kinds keep
        /// their own time. The branch order decides for events that match several tests.
        /// </summary>
        DateTime SetSpecialSortOrder(Event ev)
        {
            var sort = 0;
            if      (ev.EventType == EventTypes.PowerDown)
            {
                sort = 70;
            }
            else if (ev.IsPlaceBegin)
            {
                sort = 62;
            }
            else if (ev.IsPlaceEnd)
            {
                sort = 41;
            }
            else if (ev.EventSubType == GaltaFen.DataContract.TachoGroups.EventSubtypes.NoValidUnit && ev.DateTime == ev.DateTime.Date.AddDays(1).AddSeconds(-1))
            {
                sort = 80;
            }
            else if (ev.IsCardInsert)
            {
                sort = 61;
            }
            else if (ev.IsCardWithdraw)
            {
                sort = 42;
            }
            else if (ev.IsManualActivity)
            {
                sort = 44;
            }
            else if (ev.IsInsertedActivity)
            {
                sort = 63;
            }
            else if (ev.IsRemovedActivity || ev.IsScope)
            {
                sort = 43;
            }
            DateTime newSortKey;
            if (sort == 0)
            {
                newSortKey    = ev.DateTime;
            }
            else
            {
                newSortKey    = SortKeyFor(sort, ev.DateTime);
            }

            // Keys for card insert, place begin and inserted activity are not stored. Those events
            // keep MinValue, are recomputed on each comparison and raise NeedsInsertRemoveSorting.
            if (sort != 61 && sort != 62 && sort != 63)
            {
                ev.SortKey    = newSortKey;
            }
            return            newSortKey;
        }

        /// <summary>
        /// Codes 21 to 23 lie below every code from SetSpecialSortOrder, so these events move ahead
        /// of withdraw and removal events of the same minute. For other kinds SortKey is untouched
        /// and false is returned.
        /// </summary>
        public static bool SetInsertedBeforeRemoved(Event ev, DateTime currentMinute)
        {
            var changed = true;
            if      (ev.IsPlaceBegin)
            {
                ev.SortKey = SortKeyFor(21, ev.DateTime);
            }
            else if (ev.IsCardInsert)
            {
                ev.SortKey = SortKeyFor(22, ev.DateTime);
            }
            else if (ev.IsInsertedActivity)
            {
                ev.SortKey = SortKeyFor(23, ev.DateTime);
            }
            else
            {
                changed    = false;
            }
            return changed;
        }

        /// <summary>
        /// Example: 10:15:30 with code 61 gives 10:15:59 plus 6130 ticks. Codes step by 100 ticks
        /// and the second adds at most 59, so codes never overlap, and the largest offset, 8059
        /// ticks, stays under one millisecond.
        /// </summary>
        public static DateTime SortKeyFor(int sort, DateTime forTime)
        {
            var result = forTime.TruncateToMinute();
            result = result.AddSeconds(59);                                  // move to last second in that minute
            return result.AddTicks((sort * 100) + forTime.Second);
        }
    }
}
