using System;
using System.Collections.Generic;
using GaltaFen.DataContract.TachoGroups;
using eventTypes = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes;

namespace DradeVik.Tplus.Entities
{
    /// <summary>
    /// Comparer for tacho events based on datetime, event types, event sub types and event handling.
    /// </summary>
    public class EventComparer : System.Collections.Generic.IComparer<Event>
    {
        /// <summary>
        /// Returns whether x is greater than y.
        /// </summary>
        public int Compare(Event x, Event y)
        {
            //Sorted by datetime and eventtype
            int res = x.DateTime.CompareTo(y.DateTime);
            if (res == 0)
            {
                //Sorted by eventtype
                if ((x.EventType == eventTypes.POWER || x.EventType == eventTypes.EV) &&
                    (y.EventType == eventTypes.POWER || y.EventType == eventTypes.EV))
                {
                    //Sorted by eventsubtype
                    res = x.EventSubType.CompareTo(y.EventSubType);
                    //Order cards insert and card extraktion
                    if (res == 0)
                    {
                        //Stranger event should come first
                        if (x.EventType == eventTypes.EV && y.EventType == eventTypes.POWER)
                            res = -1;
                        //Power event should come last
                        else if (x.EventType == eventTypes.POWER && y.EventType == eventTypes.EV)
                            res = 1;
                        else
                            res = x.EventType.CompareTo(y.EventType);
                    }
                    //Order of manual records: event start comes after ...
                    else if (x.EventSubType.Equals(EventSubtypes.DailyFerryTrainTunnel) ||
                        x.EventSubType.Equals(EventSubtypes.WeeklyFerryTrainTunnel))
                    {
                        //the end of a reset event of same type.
                        if (y.EventSubType.Equals(EventSubtypes.DailyContinuousDrivingTimeBreak))
                            res = 1;
                        else if (!IsFerryOrOutOfScope(y.EventSubType))
                            res = -1;
                    }
                    else if (x.EventSubType.Equals(EventSubtypes.DailyOutOfScope) ||
                        x.EventSubType.Equals(EventSubtypes.WeeklyOutOfScope))
                    {
                        //the end of a reset event of same type.
                        if (y.EventSubType.Equals(EventSubtypes.DailyOutOfScopeEnd))
                            res = 1;
                        else if (!IsFerryOrOutOfScope(y.EventSubType))
                            res = -1;
                    }
                    //the same order when only y is such a manual record.
                    else if (IsFerryOrOutOfScope(y.EventSubType))
                        res = -Compare(y, x);
                }
                else
                {
                    //Sorted by eventtype
                    res = x.EventType.CompareTo(y.EventType);
                    if (res == 0)
                    {
                        //Sorted by eventsubtype
                        res = x.EventSubType.CompareTo(y.EventSubType);
                    }
                }
            }

            return res;
        }

        private static bool IsFerryOrOutOfScope(EventSubtypes subtype)
        {
            return subtype.Equals(EventSubtypes.DailyFerryTrainTunnel) ||
                subtype.Equals(EventSubtypes.WeeklyFerryTrainTunnel) ||
                subtype.Equals(EventSubtypes.DailyOutOfScope) ||
                subtype.Equals(EventSubtypes.WeeklyOutOfScope);
        }
    }
}
