using System;

namespace DradeVik.Tplus.Time
{
    /// <summary> How a period lies against another (see TimePeriod.GetIntersection).</summary>
    public enum TimePeriodIntersectionType
    {
        NoIntersection,
        /// <summary> The first period lies wholly inside the second.</summary>
        Inside,
        /// <summary> The first period wholly covers the second.</summary>
        Covers,
        /// <summary> The first period starts before the second and ends inside it.</summary>
        OverlapsStart,
        /// <summary> The first period starts inside the second and ends after it.</summary>
        OverlapsEnd
    }

    /// <summary> The common part of two periods, with the kind of overlap.</summary>
    public class TimePeriodIntersection
    {
        public TimePeriodIntersectionType IntersectionType { get; }
        public DateTime Start { get; }
        public DateTime End { get; }

        public TimePeriodIntersection(TimePeriodIntersectionType type, DateTime start, DateTime end)
        {
            IntersectionType = type;
            Start = start;
            End = end;
        }

        /// <summary> The length of the common part; zero without intersection.</summary>
        public TimeSpan GetTimeSpan()
        {
            return IntersectionType == TimePeriodIntersectionType.NoIntersection ? TimeSpan.Zero : End - Start;
        }
    }

    public static class TimePeriod
    {
        /// <summary>
        /// The intersection of [start1, end1) with [start2, end2). Periods that only touch do not
        /// intersect.
        /// </summary>
        public static TimePeriodIntersection GetIntersection(DateTime start1, DateTime end1, DateTime start2, DateTime end2)
        {
            if (end1 <= start2 || end2 <= start1)
            {
                return new TimePeriodIntersection(TimePeriodIntersectionType.NoIntersection, start1, start1);
            }
            DateTime start = start1 > start2 ? start1 : start2;
            DateTime end = end1 < end2 ? end1 : end2;
            TimePeriodIntersectionType type;
            if (start1 >= start2 && end1 <= end2)
            {
                type = TimePeriodIntersectionType.Inside;
            }
            else if (start1 <= start2 && end1 >= end2)
            {
                type = TimePeriodIntersectionType.Covers;
            }
            else if (start1 < start2)
            {
                type = TimePeriodIntersectionType.OverlapsStart;
            }
            else
            {
                type = TimePeriodIntersectionType.OverlapsEnd;
            }
            return new TimePeriodIntersection(type, start, end);
        }
    }
}
