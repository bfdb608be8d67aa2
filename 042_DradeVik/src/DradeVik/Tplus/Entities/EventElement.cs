/*
 * Holds one timed event as a start instant plus a fractional duration in minutes. The end is
 * derived from these on every read, and setting the end recomputes the duration instead of storing
 * an end time. Flags and a link to a neighbouring weekly rest travel with the element.
 */
using System;

namespace DradeVik.Tplus.Entities
{
    public class EventElement
    {
        /// <summary>
        /// Kept as double so that durations built from two DateTimes keep their seconds;
        /// DurationMin truncates toward zero, so 90.7 becomes 90.
        /// </summary>
        private double _durationMin = 0;


        public int Idx;
        public int DurationMin => (int)_durationMin;

        public bool IsInternational { get; set; }

        public RestTime NeighbourWeeklyRest { get; set; }

        public DateTime Start = DateTime.MinValue;

        public bool HasOutOfScope;
        public bool HasFerryTrain;
        public bool HasDriverDrive;

        public EventElement()
        {
        }

        public EventElement(DateTime start, int durationInMin)
        {
            Start = start;
            _durationMin = durationInMin;
        }

        public EventElement(DateTime start, int durationInMin, int idx)
        {
            Start = start;
            _durationMin = durationInMin;
            Idx = idx;
        }

        public EventElement(EventElement element)
        {
            Start = element.Start;
            _durationMin = element._durationMin;
        }

        public EventElement(DateTime start, DateTime end)
        {
            Start = start;
            _durationMin = (end - start).TotalMinutes;
        }

        public void setEnd(DateTime end)
        {
            _durationMin = (end - Start).TotalMinutes;
        }

        public DateTime End
        {
            get
            {
                // A start of DateTime.MaxValue yields MaxValue as the end, so AddMinutes is never
                // asked to go past the largest date.
                if (Start != DateTime.MaxValue)
                    return Start.AddMinutes(_durationMin);
                else
                    return DateTime.MaxValue;
            }

            set { _durationMin = (value - Start).TotalMinutes; }
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", Start, End);
        }
    }
}
