/*
 * Models a driver's rest periods and selects rests by time. RestTimeCollection is a list of
 * RestTime that is searched by linear scans: the rest that covers an instant, rests that touch a
 * date range, rests that belong to or are clipped to one day, and rests that start in a week. The
 * range, day and week scans stop at the first rest that starts past the window, so the list must
 * be ordered by Start. RestTime holds the interval, its interruptions, a type code and flag bits,
 * and computes durations and a compensation end from them. GetRestsInDay clips Clone copies, so
 * the stored rests are never changed.
 */
using System;
using System.Collections.Generic;
using DradeVik.Tplus.Utils.KellermannCompareNetObjects;
using System.Linq;
using DradeVik.Tplus.Common;
using DradeVik.Tplus.Utils;

namespace DradeVik.Tplus.Entities
{
    public class RestTimeCollection : List<RestTime>
    {
        /// <summary>
        /// Returns the first rest whose half-open interval [Start, End) contains dateTime, or null
        /// if none does. A rest from 20:00 to 08:00 matches 20:00 but does not match 08:00.
        /// </summary>
        public RestTime Get(DateTime dateTime)
        {
            foreach (RestTime rt in this)
            {
                if (rt.Start <= dateTime && rt.End > dateTime)
                    return rt;
            }
            return null;
        }

        public RestTimeCollection GetRestsStartingOrEndingInRange(DateTime fromDate, DateTime toDate)
        {
            RestTimeCollection ret = new RestTimeCollection();
            // The upper bound is replaced by AbsoluteEnd() of itself before any comparison.
            toDate = toDate.AbsoluteEnd();
            foreach (var restTime in this)
            {
                // A start counts when it lies within [fromDate, toDate]. An end counts only when
                // it is strictly between the bounds. A rest that begins before fromDate and ends
                // after toDate meets neither test and is not returned.
                if ((restTime.Start >= fromDate && restTime.Start <= toDate) ||
                    (restTime.End > fromDate && restTime.End < toDate))
                {
                    ret.Add(restTime);
                }
                // This early exit relies on ordering by Start. Any matching rest that comes after
                // the first late start in an unsorted list is skipped.
                if (restTime.Start > toDate)
                    break;
            }
            return ret;
        }

        /// <summary>
        /// returns all rests of one day including the rests that exceeds the day 
        /// start and end are unchanged
        /// </summary>
        /// <param name="day">simply the date without any time</param>
        /// <returns></returns>
        public RestTimeCollection GetRestsOfDay(DateTime day)
        {
            // A rest is kept when its end falls inside the day, when its start falls inside the
            // day, or when it covers the whole day. A rest that ends exactly at midnight of day
            // belongs to the day before. A rest that starts exactly at nextDay belongs to the next
            // day.
            RestTimeCollection ret = new RestTimeCollection();
            DateTime nextDay = day.AddDays(1);
            foreach (var restTime in this)
            {
                if ((restTime.End > day && restTime.End < nextDay) ||
                    (restTime.Start > day && restTime.Start < nextDay) ||
                    (restTime.Start <= day && restTime.End >= nextDay))
                {
                    ret.Add(restTime);
                }
                if (restTime.Start >= nextDay)
                    break;
            }
            return ret;
        }

        /// <summary>
        /// returns all rests of one day and clamps the start and end to the day 
        /// so here starts and ends are changed to not leave the day
        /// </summary>
        /// <param name="day">simply the date without any time</param>
        /// <returns></returns>
        public RestTimeCollection GetRestsInDay(DateTime day)
        {
            // Each selected rest is cloned and then clipped to [day, nextDay]. A rest from 22:00
            // the evening before until 07:00 becomes 00:00 to 07:00, and the stored rest keeps its
            // 22:00 start.
            RestTimeCollection rchall = GetRestsOfDay(day);
            RestTimeCollection ret = new RestTimeCollection();
            DateTime nextDay = day.AddDays(1);
            foreach (var restTime in rchall)
            {
                RestTime r2 = restTime.Clone();
                if (r2.Start < day)
                    r2.Start = day;
                if (r2.End > nextDay)
                    r2.End = nextDay;
                ret.Add(r2);
                if (restTime.Start >= nextDay)
                    break;
            }
            return ret;
        }

        public RestTimeCollection GetRestsStartingInWeek(DateTime firstHourOfWeek)
        {
            DateTime fromditm = firstHourOfWeek;
            RestTimeCollection ret = new RestTimeCollection();
            // The window is exactly seven days after firstHourOfWeek. Both bounds are exclusive,
            // so a rest that starts exactly at firstHourOfWeek is not included.
            DateTime toditm = fromditm.AddDays(7); //Sunday Midnight
            foreach (var restTime in this)
            {
                if (restTime.Start > fromditm && restTime.Start < toditm)
                {
                    ret.Add(restTime);
                }
                if (restTime.Start >= toditm)
                    break;
            }
            return ret;
        }
    }

    public class RestTime : IPrimaryKeyString
    {
        /// <summary>
        /// IsRestTimeOrdinary, UnsplitedDuration, UnsplitedStart, EndOfCompensation and
        /// PeriodDuration choose their result from these members.
        /// </summary>
        public enum RestType
        {
            Iminimal = 0,
            Ishort = 1,     //not for driver team
            IOrdinary = 2,
            ITeam = 3,
            ISplited = 4,
            IFerry = 5,
            IFault = 6,
            IFaultTeam = 7,
            IReducedCompensated = 8,
            IDelayedOrdinary = 9,
            IDelayedShort = 10,
            IReducedNotCompensated = 11,
            IFaultNotCompensated = 12,
            IDelayedShortCompensated = 13,
            IBusRestInternationalReduced = 14,
            IBusRestInternational = 15,
            IBusRestIntFailed = 16,
            IBusRestIntLate = 17,
            IFaultSecondReduced = 18,
            IFirstReducedInternationalNotCompensated = 19,
            ISecondReducedInternationalNotCompensated = 20,
            IFirstReducedInternationalCompensated = 21,
            ISecondReducedInternationalCompensated = 22,

        // Names the tree uses that have no counterpart above: members of their own.
        daily = 23,
        DailyRest = 24,
        FirstReducedRestOutOfBase = 25,
        FrontJourney = 26,
        FullHolidayWeekly = 27,
        FullWeekly = 28,
        InternationalReduced = 29,
        InternationalReducedBreak = 30,
        InternationalReducedBreakTaken = 31,
        InternationalReducedTaken = 32,
        NationalWeeklyRestDayReducedCompensationBefore = 33,
        OrdinaryWeeklyRestDayCompensatedLastWeek = 34,
        OrdinaryWeeklyRestDayNotCompensatedBeforeBlock = 35,
        OrdinaryWeeklyRestDayNotCompensatedBeforeSingle = 36,
        reduced_for_single_weekly_rest = 37,
        ReducedBreak = 38,
        ReducedBreakTaken = 39,
        SecondReducedRestOutOfBase = 40,
        SecondReducedWeeklyRestInTwoWeeks = 41,
        SundayReducedBreak = 42,
        SundayReducedBreakTaken = 43,
        unknown = 44,
        weekly_compensation_valid = 45,
        weekly_delayed = 46,
        weekly_delayed_2 = 47,
        weekly_failed_ARV1 = 48,
        weekly_international_first = 49,
        weekly_international_reduced_first = 50,
        weekly_international_reduced_first_2ordinary = 51,
        weekly_international_reduced_first_prolonged = 52,
        weekly_international_reduced_second = 53,
        weekly_ordinary = 54,
        WeeklyReducedRest = 55,
        WeeklyReducedRest_late = 56,
        WeeklyRest = 57,
        WeeklyRest_late = 58,
        WeeklyRestDayReducedCompensationBeforeBlock = 59,
        WeeklyRestDayReducedCompensationBeforeSuccessorHoliday = 60,
        WeeklyRestDayReducedCompensationLastTwoWeek = 61,
        WeeklyRestDayReducedCompensationLastWeek = 62,
        WeeklyRestNotComplete = 63,
        WeeklyRestNotCompleteNotCompensatable = 64,
        WeeklyRestTimeReduced24 = 65,
        WeeklyRestTimeReduced45 = 66,
        WeeklySplitRest_late = 67
        };


        /// <summary>
        /// Each member is a separate bit (1, 16 and 32), so flags combine with |. The three Has
        /// properties read and write their bits in FlagInfo.
        /// </summary>
        [Flags]
        public enum InfoFlags
        {
            None = 0,
            HasDriverDrive = 1,
            HasFerryTrain = 16,
            HasOutOfScope = 32,
        }
        private TimeSpan _usedforWeeklyRest;

        /// <summary>
        /// Timezone starts at -1. The other constructors chain to this one, so every new RestTime
        /// begins with that value unless it is changed afterwards.
        /// </summary>
        public RestTime()
        {
            Timezone = -1;
        }
        public RestTime(RestType type)
            : this()
        {
            itype = type;
        }
        public RestTime(DateTime start, DateTime end)
            : this()
        {
            Start = start;
            End = end;
        }
        public long IdDriver { get; set; }
        public int Timezone { get; set; }
        public DateTime Start { get; set; }
        public InfoFlags FlagInfo { get; set; }
        /// <summary>
        /// When both ends of an interruption keep their default DateTime, that interruption
        /// subtracts zero from NettoDuration and NettoInRangeDuration.
        /// </summary>
        public DateTime Interuption1Start { get; set; }
        public DateTime Interuption2Start { get; set; }
        public DateTime Interuption1End { get; set; }
        public DateTime Interuption2End { get; set; }
        public DateTime FerryTranAt { get; set; }
        public bool possiblyTeam { get; set; }

        public DateTime End { get; set; }

        /// <summary>
        /// dayEnd caps the end in NettoInRangeDuration. Both day values appear in ToString through
        /// DiffString.
        /// </summary>
        public DateTime dayStart { get; set; }
        public DateTime dayEnd { get; set; }

        public RestType itype { get; set; }
        public int NumberOfShortRestsInWeek { get; set; }
        public int index;
        /// <summary>
        /// Added to Start by EndOfCompensation.
        /// </summary>
        public TimeSpan UsedForCompensation = TimeSpan.Zero;

        public bool HasDriverDrive
        {
            get
            {
                // The mask leaves only this bit. For example, when FlagInfo is HasDriverDrive |
                // HasOutOfScope (33), the result is 1 and the property is true, while
                // HasFerryTrain reads 33 & 16 = 0 and is false.
                return 0 < (FlagInfo & InfoFlags.HasDriverDrive);
            }
            set
            {
                // Setting the property ORs the bit in, and clearing it ANDs with the complement.
                // Either way the other bits in FlagInfo are kept.
                FlagInfo = value ? (FlagInfo | InfoFlags.HasDriverDrive) : (FlagInfo & ~InfoFlags.HasDriverDrive);
            }
        }

        public bool HasFerryTrain
        {
            get
            {
                return 0 < (FlagInfo & InfoFlags.HasFerryTrain);
            }
            set
            {
                FlagInfo = value ? (FlagInfo | InfoFlags.HasFerryTrain) : (FlagInfo & ~InfoFlags.HasFerryTrain); ;
            }
        }

        public bool HasOutOfScope
        {
            get
            {
                return 0 < (FlagInfo & InfoFlags.HasOutOfScope);
            }
            set
            {
                FlagInfo = value ? (FlagInfo | InfoFlags.HasOutOfScope) : (FlagInfo & ~InfoFlags.HasOutOfScope); ;
            }
        }

        /// <summary>
        /// Read by EndOfCompensation, where a value greater than the base span replaces that span.
        /// </summary>
        public TimeSpan UsedforWeeklyRest
        {
            get
            {
                return _usedforWeeklyRest;
            }
            set
            {
                _usedforWeeklyRest = value;
            }

        }

        public TimeSpan TimeToNext;

        public bool WeekBeforeWasOrdinaryWeekRest;
        /// <summary>
        /// in Regulation EC 561:  Either 45h or 81h (as ISplited .. see A3 (a+b))
        ///                        and with ferry / train 24 h more from Regulation EC 561-A4(2 b)
        /// in Postal:             Rest can be decreased with other rest used for work (maximum 3 days)
        /// Damit ein Lenker eine wöchentliche Ruhezeit nach Verlassen der Domizilgemeinde einlegen darf,
        /// muss die Ruhezeit nach Regulation EC 561:2006  spätestens in der Geltungsdauer der nächsten 24 Stunden nach dem Ende der 
        ///                                                letzten täglichen Arbeitszeit außerhalb des Domizils oder innerhalb von 
        ///                                                spätestens 3 Arbeitstagen nach dem Ende der nach dem Verlassen der 
        ///                                                Domizilgemeinde begonnenen letzten wöchentlichen Einsatzzeit antreten.
        /// 
        /// </summary>
        /// <returns></returns>
        public bool IsRestTimeOrdinary()
        {
            // Only IOrdinary and IDelayedOrdinary count as ordinary. Every other type gives false.
            return itype == RestType.IOrdinary || itype == RestType.IDelayedOrdinary;
        }

        /// <summary>
        /// Duration since Start until End = Rest duration
        /// </summary>
        public TimeSpan TotalDuration
        {
            get
            {
                // When End is not after Start, the result is zero instead of a negative span. This
                // also covers a rest whose times were never set.
                if (End > Start)
                    return End - Start;
                else
                    return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Duration since Start until End = Rest duration
        /// </summary>
        public TimeSpan UnsplitedDuration
        {
            get
            {
                // For an ISplited rest, the duration is measured from the end of the first
                // interruption. For example, Start 20:00, Interuption1End 23:00 and End 08:00 give
                // 9 hours instead of 12.
                if (End > Start)
                    return itype == RestType.ISplited ? End - Interuption1End : End - Start;
                else
                    return TimeSpan.Zero;
            }
        }

        public DateTime UnsplitedStart
        {
            get
            {
                // Matches the starting point that UnsplitedDuration uses.
                return itype == RestType.ISplited ? Interuption1End : Start;
            }
        }

        /// <summary>
        /// Duration of rest excluding (Start-Interuption1Start) + (Interuption2End - Last End)
        /// </summary>
        public TimeSpan NettoDuration
        {
            get
            {
                if (End > Start)
                {
                    // Both interruption spans are subtracted from the gross span. For example,
                    // 18:00 to 09:00 (15 h) with an interruption from 20:00 to 22:00 gives 13 h. A
                    // result of zero or less is returned as zero.
                    TimeSpan ret = End - Start - (Interuption1End - Interuption1Start) - (Interuption2End - Interuption2Start);
                    if (ret > TimeSpan.Zero)
                        return ret;
                }
                return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Duration of rest excluding (Start-Interuption1Start) + (Interuption2End - Last End)
        /// </summary>
        public TimeSpan NettoInRangeDuration
        {
            get
            {
                // End is capped at dayEnd, but both interruptions are still subtracted in full,
                // even when they lie after dayEnd. If dayEnd was never set, it is the minimum
                // DateTime, so the capped end is not after Start and the result is zero.
                DateTime end = End < dayEnd ? End : dayEnd;
                if (end > Start)
                {
                    TimeSpan ret = end - Start - (Interuption1End - Interuption1Start) - (Interuption2End - Interuption2Start);
                    if (ret > TimeSpan.Zero)
                        return ret;
                }
                return TimeSpan.Zero;
            }
        }

        /// <summary>
        /// It can happen, that a driver works in the rest, this rest may be re added to the successing rest. 
        /// </summary>
        public DateTime EndOfCompensation
        {
            get
            {
                // The base span is 11 hours for IOrdinary and 9 hours for any other type.
                // UsedforWeeklyRest replaces it when it is larger. Example: an IOrdinary rest
                // starting at 20:00 with 2 h UsedForCompensation ends compensation at 20:00 + 2 h
                // + 11 h = 09:00 the next day.
                var workingTime = TimeSpan.FromHours(11);
                if (itype != RestType.IOrdinary)
                {
                    workingTime = TimeSpan.FromHours(9);
                }
                if (UsedforWeeklyRest > workingTime)
                {
                    workingTime = UsedforWeeklyRest;
                }
                return Start + UsedForCompensation + workingTime;
            }
        }

        public RestTime RelatedRestTime { get; set; }
        public RestTime MappedWeeklyRest { get; set; }

        public string DiffString(DateTime time)
        {
            // The prefix shows where time lies relative to the calendar day of Start: "v" means
            // before that day, "*" means on it, and a space means a later day. With Start at
            // 22:00, an End of 06:00 the next morning prints " 06:00".
            if (time < Start.Date)
                return "v" + time.ToString("HH:mm");
            else if (time < Start.Date.AddDays(1))
                return "*" + time.ToString("HH:mm");
            else
                return " " + time.ToString("HH:mm");
        }

        public override string ToString()
        {
            // The format indices do not follow the argument order: {14} is TotalDuration and
            // appears right after the end, while {11} to {13} are the three flag properties.
            return string.Format("{0}-{1} ({14}) day:{2}-{3} / int1:{4}-{5} int2:{6}-{7} / ferry:{8} {9} RInWk:{10} / / {11} {12} {13}",
                Start,
                DiffString(End),
                DiffString(dayStart),
                DiffString(dayEnd), Interuption1Start,
                Interuption1End,
                Interuption2Start,
                Interuption2End,
                FerryTranAt,
                itype,
                NumberOfShortRestsInWeek,
                HasDriverDrive,
                HasFerryTrain,
                HasOutOfScope, TotalDuration.ToString());
        }

        public int PeriodDuration
        {
            get
            {
                // Returns 30 for ITeam and IFaultTeam, and 24 for every other type.
                if (itype == RestType.ITeam || itype == RestType.IFaultTeam)
                    return 6 * 5; //5days
                else
                    return 24;
            }
        }

        /// <summary>
        /// RelatedRestTime, MappedWeeklyRest, FlagInfo bits beyond the three copied,
        /// and WeekBeforeWasOrdinaryWeekRest are not copied. New fields must be added here to
        /// survive GetRestsInDay.
        /// </summary>
        public RestTime Clone()
        {
            // The three Has properties are assigned through their setters. Each one adds its bit
            // to the default None, so the copy's FlagInfo holds only those bits.
            return new RestTime()
            {
                IdDriver = IdDriver,
                Timezone = Timezone,
                Interuption1Start = Interuption1Start,
                Interuption2Start = Interuption2Start,
                Interuption1End = Interuption1End,
                Interuption2End = Interuption2End,
                FerryTranAt = FerryTranAt,
                Start = Start,
                End = End,
                dayStart = dayStart,
                dayEnd = dayEnd,
                itype = itype,
                NumberOfShortRestsInWeek = NumberOfShortRestsInWeek,
                index = index,
                UsedForCompensation = UsedForCompensation,
                UsedforWeeklyRest = UsedforWeeklyRest,
                TimeToNext = TimeToNext,
                HasDriverDrive = HasDriverDrive,
                HasFerryTrain = HasFerryTrain,
                HasOutOfScope = HasOutOfScope,
                IsInternational = IsInternational,
                possiblyTeam = possiblyTeam
            };
        }
        /// <summary>
        /// Orders by driver, then time zone, then End. Start is not compared. These are the same
        /// three fields that PrimaryKeyString uses.
        /// </summary>
        private int CompareTo(RestTime other)
        {
            int ret = 0;
            ret = IdDriver.CompareTo(other.IdDriver);
            if (ret == 0)
                ret = Timezone.CompareTo(other.Timezone);
            if (ret == 0)
                ret = End.CompareTo(other.End);
            return ret;
        }

        /// <summary>
        /// Two rests of the same driver and time zone that end at the same instant produce the same
        /// key string.
        /// </summary>
        public string PrimaryKeyString { get { return "Drv: " + IdDriver + " Tz: " + Timezone + " End:" + End; } }

        public bool IsInternational { get; set; }
    }
}
