/*
 * Holds a driver's last data time and last collection time. Any value at or before
 * MinimumValidTime is treated as absent. LastReferenceTime is derived as the later of the values
 * that remain, or null when neither does.
 */
using System;

namespace DradeVik.Tplus.Queries
{
    public class DriverReferenceSummary
    {
        public readonly static DateTime MinimumValidTime = new DateTime(1970, 1, 1, 23, 59, 59);
        
        public DateTime? LastDataTime { get; }

        public DateTime? LastCollectionTime { get; }

        public DateTime? LastReferenceTime { get; }

        public DriverReferenceSummary(DateTime? lastDataTime, DateTime? lastCollectionTime)
        {
            LastDataTime = GetValidTime(lastDataTime);
            LastCollectionTime = GetValidTime(lastCollectionTime);

            LastReferenceTime = CalculateLastReferenceTime();
        }

        private DateTime? GetValidTime(DateTime? time)
        {
            // A null input compares false under the lifted operator, so it passes through as null.
            return (time <= MinimumValidTime) ? null : time;
        }

        private DateTime? CalculateLastReferenceTime()
        {
            if (LastDataTime == null)
            {
                return LastCollectionTime;
            }

            if (LastCollectionTime == null)
            {
                return LastDataTime;
            }

            // For data 08:00 and collection 09:30 the result is 09:30; when both are equal,
            // LastDataTime is returned, which holds the same value.
            return LastCollectionTime > LastDataTime ? LastCollectionTime : LastDataTime;
        }
    }
}
