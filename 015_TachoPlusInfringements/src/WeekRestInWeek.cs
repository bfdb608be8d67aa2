/*
 * Pairs a week date with a rest period and a flag that defaults to false, and formats them into
 * one line of text.
 */
using System;
using DradeVik.Tplus.Entities;

namespace TachoPlus.Infringements
{
    public class WeekRestInWeek
    {
        public DateTime Weekdate;
        public RestTime Rest;
        public bool isBusInternational12DaysRule = false;

        public override string ToString()
        {
            return String.Format("weekdate {0}:{1}-{2} ({3}) int1:{4}-{5}", Weekdate, Rest.Start, Rest.DiffString(Rest.End), Rest.UnsplitedDuration, Rest.Interuption1Start, Rest.Interuption1End);
        }
    }
}
