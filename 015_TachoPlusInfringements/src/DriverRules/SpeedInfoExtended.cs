/*
 * Turns tachograph speed events into per-sample speed lists and per-minute speed summaries. Each
 * speed event's Value holds three ';'-separated fields: a peak, an average, and a Base64 block of
 * samples spread evenly over one minute from the event time. ComputeSpeeds filters the collection
 * to speed events in a window and expands each one into SpeedInfoExtended samples through
 * AddSpeeds. SortAndMerge then orders the samples, links each to its predecessor for running
 * distance, fills gaps with zero-speed markers and derives acceleration. ComputeLowResSpeeds and
 * ComputeHiResSpeeds instead build one SpeedAverage per event; the high-res variant can trim zero
 * edges and samples that overlap the previous event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.Infringements;
using DradeVik.Commons;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract.TachoGroups;

namespace TachoPlus.Infringements.DriverRules
{
    /// <summary>
    /// A single speed sample linked to the sample before it. Distance and the running total are
    /// derived from that link and from the shared Limits.
    /// </summary>
    public class SpeedInfoExtended : SpeedInfo
    {
        public class SpeedInfoExtendedLimits
        {
            /// <summary>
            /// Maximum speed allowed. 0 -> no limit
            /// </summary>
            public byte SpeedLimit { get; set; }
            /// <summary>
            /// RelDistance subtracts this from TotDistance, so distance can be measured from a
            /// chosen point instead of from the first sample.
            /// </summary>
            public float DistanceOffset { get; set; }
            public SpeedInfoExtendedLimits(byte speedLimit, float distanceOffset)
            {
                SpeedLimit = speedLimit;
                DistanceOffset = distanceOffset;
            }

        }

        private SpeedInfoExtended _previous = null;
        internal SpeedInfoExtended Previous
        {
            get { return _previous; }
            set
            {
                _previous = value;
                // _previous is assigned first so that Distance sees the new predecessor. The
                // running total is fixed at assignment time, so later changes to earlier samples
                // do not carry forward unless Previous is set again.
                TotDistance = _previous == null ? 0 : value.TotDistance + Distance;
            }
        }

        /// <summary>
        /// Speed and distance measure start after these limit are exceeded
        /// </summary>
        internal SpeedInfoExtendedLimits Limits { get; set; }

        /// <summary>
        /// Peak and average are copied from the header of the source event, so every sample of one
        /// event carries the same pair.
        /// </summary>
        public int Max { get; private set; }
        public int Avg { get; private set; }


        public float TotDistance { get; private set; }
        public float RelDistance { get { return Limits == null ? TotDistance : TotDistance - Limits.DistanceOffset; } }

        /// <summary>
        /// A SpeedLimit of 0, or missing Limits, means the sample is never over speed.
        /// </summary>
        public bool IsOverSpeed { get { return Limits != null && Limits.SpeedLimit != 0 && Value > Limits.SpeedLimit; } }
        public float Distance {
            get {
                // Distance in km since the previous sample, at this sample's speed: 1 s at 90 km/h
                // gives 90/3600 = 0.025 km.
                if (_previous != null)
                    return (float)(Time - _previous.Time).TotalHours * Value;
                return 0F;
            }
        }

        /// <summary>
        /// Set only by SortAndMerge, in m/s².
        /// </summary>
        public float Acceleration { get; set; }

        internal SpeedInfoExtended(DateTime time, byte speed, SpeedInfoType stype)
            : base(stype, time, speed)
        {
            TotDistance = 0F;
        }

        public override string ToString()
        {
            return String.Format("{0:yyyyMMdd HH:mm:ss.fff} {1} Km/h {2:0.000} Km {3:0.000} TotKm {4:0.00} m/s2 {5}",
                Time, Value, Distance, TotDistance, Acceleration, SpeedType);
        }

        /// <summary>
        /// Maps the event subtype to a sample type and expands the event. It returns the number of
        /// samples added; other subtypes add nothing and return 0.
        /// </summary>
        public static int AddSpeeds(IList<SpeedInfoExtended> speeds, Event ev, TimeZoneInfo timeZoneInfo)
        {
            switch (ev.EventSubType)
            {
                case EventSubtypes.DriverCardVehicleSpeedLow: return AddSpeeds(speeds, ev, SpeedInfoType.DriverCardSpeedLow, timeZoneInfo);
                case EventSubtypes.DriverCardVehicleSpeedHigh: return AddSpeeds(speeds, ev, SpeedInfoType.DriverCardSpeedHigh, timeZoneInfo);
                case EventSubtypes.MotionDataVehicleSpeedLow: return AddSpeeds(speeds, ev, SpeedInfoType.VehicleSpeedLow, timeZoneInfo);
                case EventSubtypes.MotionDataVehicleSpeedHigh: return AddSpeeds(speeds, ev, SpeedInfoType.VehicleSpeedHigh, timeZoneInfo);
                // Average passages are typed by source: download events get one type, all others
                // another.
                case EventSubtypes.PassageVehicleSpeedAverage:
                    return AddSpeeds(speeds, ev,
                        ev.EventType == EventTypes.DownloadActivity ?
                            SpeedInfoType.DownloadVehicleSpeed :
                            SpeedInfoType.FalderVehicleSpeed
                        ,
                        timeZoneInfo
                    );
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Compute all :WORSPEED events within dates (in :speed time) with avg and peek
        /// </summary>
        /// <param name="events"> tachograph Events</param>
        /// <param name="start">start date</param>
        /// <param name="end">end date</param>
        public static List<SpeedAverage> ComputeLowResSpeeds(EventsCollection events, DateTime start, DateTime end, TimeZoneInfo timeZoneInfo)
        {
            List<SpeedAverage> speeds = new List<SpeedAverage>();
            foreach (Event eve in events)
            {
                // Keeps only average-passage events whose UTC time falls in [start, end); the
                // display-time bounds are converted to UTC for each event.
                if (eve.EventSubType == EventSubtypes.PassageVehicleSpeedAverage
                    && eve.DateTime >= TimeUtils.ToUtctime(start, false, timeZoneInfo) && eve.DateTime < TimeUtils.ToUtctime(end, false, timeZoneInfo))
                {
                    SpeedAverage speed = EventToSpeedAverage(eve, timeZoneInfo);
                    if (speed != null)
                        speeds.Add(speed);
                }
            }
            return speeds;
        }

        /// <summary>
        /// Compute all :WORSPEED events within dates (in :speed time) with avg and peek
        /// </summary>
        /// <param name="events"> tachograph Events</param>
        /// <param name="start">start date</param>
        /// <param name="end">end date</param>
        public static List<SpeedAverage> ComputeHiResSpeeds(EventsCollection events, DateTime start, DateTime end, bool compress, bool stripOverlapping, TimeZoneInfo timeZoneInfo)
        {
            List<SpeedAverage> speeds = new List<SpeedAverage>();
            // Carries the time of the last kept sample from one event to the next. MinValue means
            // the first event is never stripped.
            DateTime endOfPrevious = DateTime.MinValue;
            foreach (Event eve in events)
            {
                // Takes every speed event except average passages, within [start, end) in UTC.
                if (!eve.IsSpeed || eve.EventSubType == EventSubtypes.PassageVehicleSpeedAverage ||
                    eve.DateTime < TimeUtils.ToUtctime(start, false, timeZoneInfo) || eve.DateTime >= TimeUtils.ToUtctime(end, false, timeZoneInfo)
                    )
                    continue;
                SpeedAverage speed;
                // Either option goes through the overload that trims samples and tracks
                // endOfPrevious; otherwise the whole minute is kept.
                if (compress | stripOverlapping)
                    speed = EventToSpeedAverage(eve, ref endOfPrevious, compress, stripOverlapping, timeZoneInfo);
                else
                    speed = EventToSpeedAverage(eve, timeZoneInfo);
                if (speed != null)
                    speeds.Add(speed);
            }
            return speeds;
        }

        /// <summary>
        /// Convert an Event into a :WORSPEED speed avg / peek.
        /// </summary>
        /// <param name="eve">Tachograph event</param>
        private static SpeedAverage EventToSpeedAverage(Event eve, TimeZoneInfo timeZoneInfo)
        {
            // The peak must parse as a byte. The average is parsed as an int and its absolute
            // value is cast to byte.
            string[] parts = eve.Value.Split(';');
            byte[] speeds = Convert.FromBase64String(parts[2]);
            return new SpeedAverage
            {
                StartTime = TimeUtils.ToDisplaytime(eve.DateTime, false, timeZoneInfo),
                MinuteMax = byte.Parse(parts[0]),
                MinuteAverage = (byte)Math.Abs(int.Parse(parts[1])),
                Speeds = speeds
            };
        }

        /// <summary>
        /// Convert an Event into a :WORSPEED speed avg / peek.
        /// Does take into account compression and overlapping
        /// </summary>
        /// <param name="eve">Tachograph event</param>
        /// <param name="endOfPrevious">End time of the previous speed event</param>
        /// <param name="compress">Should we compress the 0 at the beginning and end of range</param>
        /// <param name="stripOverlapping">Should we remove first 1 minute data if >= endOfPrevious (but don't ignore the avg and peek value)</param>
        private static SpeedAverage EventToSpeedAverage(Event eve, ref DateTime endOfPrevious, bool compress, bool stripOverlapping, TimeZoneInfo timeZoneInfo)
        {
            string[] parts = eve.Value.Split(';');
            var speedsArray = Convert.FromBase64String(parts[2]);
            var speedAvgStart = TimeUtils.ToDisplaytime(eve.DateTime, false, timeZoneInfo);
            // Sample spacing: 60 samples give 1000 ms and 4 samples give 15000 ms. The decoded
            // block must hold at least one byte.
            int timeBetweenSpeeds = 60000 / speedsArray.Length; //60000 ms / NUMBER of speed Values
            int start = 0, end;

            if (stripOverlapping && endOfPrevious >= speedAvgStart) //Next minute speed average has value <=0 as time, remove time at start and first 
            {
                // Counts the samples at or before endOfPrevious. With 1000 ms spacing and the
                // previous range ending 30 s into this minute, 30000/1000 + 1 = 31 samples are
                // dropped and the start moves to 31 s.
                start = (int)(endOfPrevious - speedAvgStart).TotalMilliseconds / timeBetweenSpeeds + 1; //how many speed we should remove
                speedAvgStart = endOfPrevious.AddMilliseconds(timeBetweenSpeeds);
            }
            end = speedsArray.Length - 1;
            if (compress)
            {
                // Each leading zero is dropped and the start time advances by one spacing, so
                // StartTime stays on the first kept sample.
                for (; start < speedsArray.Length; start++) //remove 0 at start
                {
                    if (speedsArray[start] > 0)
                        break;
                    speedAvgStart = speedAvgStart.AddMilliseconds(timeBetweenSpeeds);
                }

                // Trailing zeros are dropped without moving the start. If every sample is zero,
                // start reaches the array length, this loop never runs and size ends at 0.
                for (; end >= start; end--) //remove 0 at end
                {
                    if (speedsArray[end] > 0)
                        break;
                }
            }

            var size = end - start + 1;
            // Becomes the time of the last kept sample, and is written even when null is returned.
            endOfPrevious = speedAvgStart.AddMilliseconds((size - 1) * timeBetweenSpeeds);
            // If the previous range covers the whole minute, or compression removed every sample,
            // size is zero or negative and no average is produced.
            if (size > 0)
            {
                byte[] speeds = new byte[size];
                Array.Copy(speedsArray, start, speeds, 0, size);
                return new SpeedAverage
                {
                    StartTime = speedAvgStart,
                    MinuteMax = byte.Parse(parts[0]),
                    MinuteAverage = (byte)Math.Abs(int.Parse(parts[1])),
                    Speeds = speeds
                };
            }
            return null;
        }


        /// <summary>
        /// Compute all :speed events within dates
        /// </summary>
        /// <param name="events"> tachograph Events</param>
        /// <param name="start">start date</param>
        /// <param name="end">end date</param>
        /// <param name="keepDuplicates">Should keep duplicated time slot</param>
        public static List<SpeedInfoExtended> ComputeSpeeds(EventsCollection events, DateTime start, DateTime end, bool keepDuplicates, TimeZoneInfo timeZoneInfo)
        {
            String eventsourceName, actuatorName;
            // Limits of 0 and 0 mean no speed limit and no distance offset; the source and
            // actuator names are discarded.
            return ComputeSpeeds(events, start, end, new SpeedInfoExtendedLimits(0, 0), out eventsourceName, out actuatorName, keepDuplicates, timeZoneInfo);
        }

        /// <summary>
        /// Compute all :speed events within dates
        /// </summary>
        /// <param name="events"> tachograph Events</param>
        /// <param name="start">start time</param>
        /// <param name="end">end time</param>
        /// <param name="limits">Speed and distance limits</param>
        /// <param name="keepDuplicates">Should keep duplicated time slot</param>
        public static List<SpeedInfoExtended> ComputeSpeeds(EventsCollection events, DateTime start, DateTime end,
            SpeedInfoExtendedLimits limits, out String eventsourceName, out String actuatorName, bool keepDuplicates, TimeZoneInfo timeZoneInfo)
        {
            // Sets a speed-subtype filter and UTC date bounds on the shared collection before
            // walking it. These stay in place after return.
            events.SetFilter(null, EventBase.IsSpeedSubType);
            events._fromDate = TimeUtils.ToUtctime(start, false, timeZoneInfo);
            events._toDate = TimeUtils.ToUtctime(end, false, timeZoneInfo);
            events.MoveFirst(null);
            eventsourceName = null;
            actuatorName = null;
            Event eve = events.GetNext();
            List<SpeedInfoExtended> speeds = new List<SpeedInfoExtended>();
            // Also stops on the end converted to UTC, matching the bounds given to GetNext.
            while (eve != null && eve.DateTime < TimeUtils.ToUtctime(end, false, timeZoneInfo))
            {
                // The source name comes from the first event in range and the actuator name from
                // the first event that has an actuator. Both stay null when no event qualifies.
                if (eventsourceName == null)
                {
                    eventsourceName = eve.EventSourceName;
                }
                if (actuatorName == null && eve.Actuator != null)
                {
                    actuatorName = eve.Actuator.Name;
                }
                AddSpeeds(speeds, eve, timeZoneInfo);
                eve = events.GetNext();
            }
            // Samples are appended per event in collection order; ordering, linking and gap
            // filling are left to SortAndMerge.
            SortAndMerge(speeds, limits, keepDuplicates);
            return speeds;
        }

        internal static int AddSpeeds(IList<SpeedInfoExtended> speeds, Event ev, SpeedInfoType sType, TimeZoneInfo timeZoneInfo)
        {
            // Samples start at the event time in display time and are spaced 60000/count ms apart.
            // Each gets the event's peak and average, both parsed as int with no absolute value
            // taken.
            string[] parts = ev.Value.Split(';');
            var speed = Convert.FromBase64String(parts[2]);
            var timeBetweenSpeeds = 60000 / speed.Length; //60000 ms / NUMBER of speed Values
            var start = TimeUtils.ToDisplaytime(ev.DateTime, false, timeZoneInfo);
            foreach(var s in speed)
            {
                var item = new SpeedInfoExtended(start, s, sType);
                //Parse speed header to speed info
                item.Max = int.Parse(parts[0]);
                item.Avg = int.Parse(parts[1]);
                speeds.Add(item);
                start = start.AddMilliseconds(timeBetweenSpeeds); //add timespan in ms to start date
            }
            
            return speed.Length;
        }

        public static void SortAndMerge(List<SpeedInfoExtended> speeds, SpeedInfoExtendedLimits limits, bool keepDuplicates = false)
        {
            // With fewer than two samples nothing is linked and Limits is not assigned, so a lone
            // sample keeps null Limits.
            if (speeds.Count < 2)
                return;

            // Sorted with the element type's own comparison; the loop below treats the list as
            // ordered by Time.
            speeds.Sort();
            SpeedInfoExtended prev = speeds[0];
            prev.Limits = limits;
            for (int i = 1; i < speeds.Count; i++)
            {
                SpeedInfoExtended item = speeds[i];
                item.Previous = prev;
                item.Limits = limits;
                // When two samples share a time, the later one is kept: it takes prev's
                // predecessor and replaces prev, and i steps back. For [A, B] at one time, A is
                // removed and B links to A's predecessor.
                if (item.Time == prev.Time && !keepDuplicates)
                {
                    item.Previous = prev.Previous;
                    prev = item;
                    speeds.RemoveAt(--i);
                    continue;
                }
                // A gap of more than one second is closed with zero-speed points so no distance
                // counts across it. With prev at 0 s and item at 5 s, the points are
                // NoDataAvailable at 1 s and ValueUnderlimit at 4 s; an item at 2 s gets only the
                // 1 s point.
                if (item.Time > prev.Time.AddSeconds(1.0))
                {
                    var start = new SpeedInfoExtended(prev.Time.AddSeconds(1.0), 0, SpeedInfoType.NoDataAvailable);
                    start.Previous = prev;
                    item.Previous = start;
                    // Inserting at i and incrementing keeps i on item, so item is not revisited.
                    speeds.Insert(i++, start);
                    if (item.Time > start.Time.AddSeconds(1.0))
                    {
                        var end = new SpeedInfoExtended(item.Time.AddSeconds(-1.0), 0, SpeedInfoType.ValueUnderlimit);
                        end.Previous = start;
                        item.Previous = end;
                        speeds.Insert(i++, end);
                    }
                }
                prev = item;
            }

            SpeedInfoExtended start2 = speeds[0];
            SpeedInfoExtended end2 = speeds[0];
            prev = speeds[0];
            foreach (SpeedInfoExtended si in speeds)
            {
                if (si.Value != prev.Value)
                {
                    // On each speed change, the first sample of the run that just ended gets an
                    // acceleration. It is the change from the last sample of the earlier run to
                    // this run's last sample, with 5/18 converting km/h to m/s. For speeds
                    // 10,10,20,20,30 at 0..4 s, the first 20 gets 5/18*(20-10)/(3-1) ≈ 1.39 m/s²
                    // and the first sample gets 0. The final run gets none.
                    end2.Acceleration = 5.0f / 18.0f * (prev.Value - start2.Value) / (float)(prev.Time - start2.Time).TotalSeconds;
                    start2 = prev;
                    end2 = si;
                }
                prev = si;
            }
        }
    }
}
