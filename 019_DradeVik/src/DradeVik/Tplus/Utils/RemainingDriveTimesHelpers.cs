/*
 * The remaining driving times of a driver at the time of a download, worked out from the results
 * of the infringement rules (their scheduler values and law settings): what was driven in the
 * current 4.5 h drive period, the day, the week and the double week, what is left of each, the
 * weekly rest due next and the infringements of the last 28 days. The main window shows them and
 * the batch run (-xml 1) writes them beside the report as XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using DradeVik.Tplus.Entities;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using GaltaFen.DataContract.Infringements;

namespace DradeVik.Tplus.Utils
{
    public class RemainingDriveTimesHelpers
    {
        private readonly DriverInfringementRules _rules;
        private readonly DateTime _downloadDate;

        /// <param name="rules">the rules computed over the driver's data; null gives values with no times</param>
        /// <param name="downloadDate">the time the data was downloaded (UTC), or DateTime.MinValue</param>
        public RemainingDriveTimesHelpers(DriverInfringementRules rules, DateTime downloadDate)
        {
            _rules = rules;
            _downloadDate = downloadDate;
        }

        public string DriverName { get; set; }
        public string DriverCardNumber { get; set; }
        public string LastUsedVehicle { get; set; }

        /// <summary>
        /// The values as of the download, worked out anew on every read.
        /// </summary>
        public RemainingDriveTimesValues RemainingValues => Calculate();

        /// <summary>
        /// The latest activity before the download. localStart is when it began and lastDriveTime
        /// the download time, both in display time; isDriving tells whether the driver was driving
        /// then, and ts is the driving from localStart to the download, which the scheduler totals
        /// do not hold (they end with the last event). The download time and that event are kept
        /// in the rules' scheduler, which adds the gap to the download day's times from then on.
        /// Without an activity before the download, localStart is the download time and ts zero.
        /// </summary>
        public static void GetLastUsedTime(DriverInfringementRules rules, DateTime downloadDate, out DateTime localStart, out DateTime lastDriveTime, out bool isDriving, out TimeSpan ts)
        {
            // The collection date is UTC, except where it was cut back to the local clock.
            if (downloadDate.Kind == DateTimeKind.Local)
            {
                downloadDate = downloadDate.ToUniversalTime();
            }
            lastDriveTime = downloadDate == DateTime.MinValue ? DateTime.MinValue : downloadDate.ToDisplaytime(rules.DisplayUTC, rules.TimeZoneInfo);
            localStart = lastDriveTime;
            isDriving = false;
            ts = TimeSpan.Zero;

            Event lastEvent = null;
            foreach (Event eve in rules.Events ?? Enumerable.Empty<Event>())
            {
                if (eve.IsActivityRelevant && eve.DateTime <= downloadDate && (lastEvent == null || eve.DateTime >= lastEvent.DateTime))
                {
                    lastEvent = eve;
                }
            }
            if (lastEvent == null)
            {
                return;
            }

            localStart = lastEvent.DateTime.ToDisplaytime(rules.DisplayUTC, rules.TimeZoneInfo);
            isDriving = lastEvent.IsDrive;
            if (isDriving)
            {
                ts = lastDriveTime - localStart;
            }
            rules.scheduler.lastEventBeforeDownload = lastEvent;
            rules.scheduler.downloadTime = lastDriveTime;
        }

        /// <summary>
        /// Writes the values to fileName as one element per value under RemainingDriveTimes; times
        /// of day as xs:dateTime, durations as [-]h:mm, as the reports show them.
        /// </summary>
        public void ToXml(string fileName)
        {
            RemainingDriveTimesValues values = RemainingValues;
            XElement root = new XElement("RemainingDriveTimes");
            foreach (PropertyInfo property in typeof(RemainingDriveTimesValues).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                root.Add(new XElement(property.Name, FormatValue(property.GetValue(values))));
            }
            new XDocument(root).Save(fileName);
        }

        private static object FormatValue(object value)
        {
            if (value is TimeSpan timeSpan)
            {
                return timeSpan.FormatTimeSpan();
            }
            if (value is DateTime dateTime)
            {
                return dateTime == DateTime.MinValue ? "" : dateTime;
            }
            return value ?? "";
        }

        private RemainingDriveTimesValues Calculate()
        {
            RemainingDriveTimesValues values = new RemainingDriveTimesValues
            {
                DriverName = DriverName,
                DriverCardNumber = DriverCardNumber,
                LastUsedVehicle = LastUsedVehicle
            };
            if (_rules == null)
            {
                return values;
            }

            GetLastUsedTime(_rules, _downloadDate, out DateTime localStart, out DateTime downloadTime, out bool isDriving, out TimeSpan ts);
            RemainingTimesValues scheduler = _rules.scheduler;
            LawSettings law = _rules.LawSettings;
            DateTime dataTime = scheduler.lastDataTime;
            DateTime reportTime = downloadTime > dataTime ? downloadTime : dataTime;
            values.ReportDateTime = reportTime;

            // As the remaining-time block of the day report: a day or week begun after the last
            // data counts only the driving since the latest activity.
            bool newDay = localStart.Date > dataTime.Date;
            bool newWeek = localStart.WeekStart() > dataTime.WeekStart();

            values.DriveTimeShift = (newDay ? TimeSpan.Zero : Done(scheduler.lastDayDrive)) + ts;
            TimeSpan dayLimit = scheduler.lastLongDriveCount >= 2 ? law.PeriodeDriveTimeOrdinary : law.PeriodeDriveTimeMax;

            values.DriveTimeWeek = (newWeek ? TimeSpan.Zero : Done(scheduler.weeklyDriveDone)) + ts;
            values.RemainingDriveTimeWeek = law.DriveTimeWeekly - values.DriveTimeWeek;
            values.RemainingDriveTime2Weeks = law.DriveTime2Weeks - Done(scheduler.fortnightDriveDone) - ts;

            // The day's remainder is limited by what the week and the double week still allow.
            TimeSpan shiftRest = dayLimit - values.DriveTimeShift;
            if (values.RemainingDriveTimeWeek < shiftRest)
            {
                shiftRest = values.RemainingDriveTimeWeek;
            }
            if (values.RemainingDriveTime2Weeks < shiftRest)
            {
                shiftRest = values.RemainingDriveTime2Weeks;
            }
            values.RemainingDriveTimeShift = shiftRest;

            // Driving in the drive period (4.5 h) of the last data day, as the main window's
            // remaining-times panel shows it.
            values.DriveTimeSincePause = ts;
            if (dataTime > DateTime.MinValue)
            {
                TraficActivity lastPeriod = _rules.DaysFourAndAHalfPeriods(dataTime.Date).LastOrDefault();
                if (lastPeriod != null && !newDay)
                {
                    values.DriveTimeSincePause += _rules.DurationUtc(TraficActivity.enumActivity.Drive, lastPeriod.StartUtc, lastPeriod.EndUtc)
                        + _rules.DurationUtc(TraficActivity.enumActivity.LinkedDriveButAllowedWorkTime, lastPeriod.StartUtc, lastPeriod.EndUtc);
                }
            }
            values.RemainingDriveTimeToPause = law.DrivetimeWithoutPause - values.DriveTimeSincePause;

            // The times of the report's day, with the time from the latest activity to the
            // download added.
            DateTime day = reportTime.Date;
            if (day > DateTime.MinValue)
            {
                _rules.CalcDayTimes(day, out TimeSpan driveTime, out TimeSpan standByTime, out TimeSpan workTimeCard, out TimeSpan workTimeTima, out TimeSpan workTime, out TimeSpan totalWorkTime);
                values.DriveTimeDay = driveTime;
                values.WorkTimeDay = workTime;
                values.StandByTimeDay = standByTime;
            }
            values.WorkTimeWeek = Done(scheduler.weekOnlyWorkDone);
            values.StandByTimeWeek = Done(scheduler.weeklyStandbyDone);

            TraficActivity lastShift = _rules.Periods.OrderBy(p => p.StartUtc).LastOrDefault();
            values.LatestShiftDateTimeStart = lastShift?.Start;

            // The weekly rest is due at the latest 144 h (six days) after the end of the last
            // one; after a reduced weekly rest the next one must be a regular one.
            values.WeekDuration = Done(scheduler.weeklyLongDone);
            if (scheduler.weeklyLongDone > TimeSpan.Zero && dataTime > DateTime.MinValue)
            {
                values.NextWeekRest = dataTime - scheduler.weeklyLongDone + law.BetweenWeekBreak;
                values.NextWeekRestDuration = Done(scheduler.weeklyLongPauseBefore) < law.WeekBreakOrdinary ? law.WeekBreakOrdinary : law.WeekBreakShort;
            }

            CountInfringementsLast28Days(values, reportTime);
            return values;
        }

        private void CountInfringementsLast28Days(RemainingDriveTimesValues values, DateTime reportTime)
        {
            List<Infringement> last28Days = (_rules.Infringements ?? new List<Infringement>())
                .Where(i => i.Start > reportTime.AddDays(-28) && i.Start <= reportTime).ToList();
            Dictionary<LawCategory, int> counts = LawCategoryUtils.GetCategoryCounts(last28Days, _rules.LawSettings);

            values.NumberOfInfractionsLast28Days = last28Days.Count;
            values.NumberOfInfractionsLast28DaysCategoryDriveTimes = counts[LawCategory.DriveTimes];
            values.NumberOfInfractionsLast28DaysCategoryPauses = counts[LawCategory.Pauses];
            values.NumberOfInfractionsLast28DaysCategoryDayRestTimes = counts[LawCategory.DayRestTimes];
            values.NumberOfInfractionsLast28DaysCategoryWeeklyRestTime = counts[LawCategory.WeeklyRestTime];
            values.NumberOfInfractionsLast28DaysCategoryWorkTime = counts[LawCategory.WorkTime];
            // Every category without a field of its own (extended rules, country and manual
            // entries, departure checks) counts as other.
            values.NumberOfInfractionsLast28DaysCategoryOther = counts.Where(c => c.Key != LawCategory.DriveTimes && c.Key != LawCategory.Pauses
                && c.Key != LawCategory.DayRestTimes && c.Key != LawCategory.WeeklyRestTime && c.Key != LawCategory.WorkTime).Sum(c => c.Value);
        }

        /// <summary>
        /// A scheduler time still at TimeSpan.MinValue was never worked out: nothing done.
        /// </summary>
        private static TimeSpan Done(TimeSpan schedulerValue)
        {
            return schedulerValue == TimeSpan.MinValue ? TimeSpan.Zero : schedulerValue;
        }
    }
}
