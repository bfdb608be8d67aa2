/*
 * Detects extended night bus-drive infringements for each traffic activity period in the shared
 * DrivePeriodValues and appends them to its InfringementList. For each period a rule window is
 * built from the settings' daily start and end times and converted to UTC. Up to three enabled
 * checks then run: how long one driver drives before a co-driver event, stretches of non-team work
 * or drive, and total shift length. The first two walk the shared event list in order, clamping
 * event times to the window; the shift check uses only the period's duration. Also builds a CRC64
 * over the binary-serialized settings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Time;
using DradeVik.Tplus.Utils;
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using static TachoPlus.Infringements.DriverRules.DrivePeriods;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;

namespace TachoPlus.Infringements.DriverRules
{
    public class ExtendedNightBusDriveRules
    {
        /// <summary>
        /// Shared by all instances, so only one settings serialization runs at a time.
        /// </summary>
        private static readonly object _locker = new object();

        /// <summary>
        /// Holds the events, periods, time zone and infringement list; every check reads from it
        /// and appends its infringements to it.
        /// </summary>
        private DrivePeriodValues _calcValues;
        private ExtendedNightDriveRulesSettings _settings;

        internal ExtendedNightBusDriveRules(DrivePeriodValues calcValues, ExtendedNightDriveRulesSettings settings)
        {
            _settings = settings;
            _calcValues = calcValues;
        }

        internal void CheckExtendedNightRules()
        {
            if (!_settings.IsActive)
                return;

            foreach (TraficActivity period in _calcValues.periods)
            {
                DateTime ruleStartDateTime;
                DateTime ruleEndDateTime;

                if (DoesRuleApplyToPeriod(period, _settings, out ruleStartDateTime, out ruleEndDateTime))
                {
                    // The window is built from period.Start, which is in user time, so it is
                    // converted before being compared with UTC event times.
                    ruleStartDateTime = TimeUtils.ConvertUserToUtcTime(ruleStartDateTime, _calcValues.TimeZoneInfo);
                    ruleEndDateTime = TimeUtils.ConvertUserToUtcTime(ruleEndDateTime, _calcValues.TimeZoneInfo);

                    // The three checks are independent and each only appends its own
                    // infringements, so their order affects only the order of the list.
                    if (_settings.CheckVehicleNeedsToBeDrivenInTeam)
                    {
                        CheckVehicleNeedsToBeOperatedInTeam(period, ruleStartDateTime, ruleEndDateTime);
                    }
                    if (_settings.CheckDriverNeedsToChange)
                    {
                        CheckDriverNeedsToChange(period, ruleStartDateTime, ruleEndDateTime);
                    }
                    if (_settings.CheckMaxTeamShiftTime)
                    {
                        CheckMaxShiftTime(period);
                    }
                }
            }
        }

        /// <summary>
        /// Builds Crc64 checksum from Byte-array rule settings.
        /// </summary>
        /// <returns><c>Crc64 numeric</c>, if the rule is active, otherwise null.</returns>
        internal static ulong? BuildCrc64ChecksumIfActive(ExtendedNightDriveRulesSettings settings)
        {
            if (!settings.IsActive)
                return null;

            // Any change to a serialized setting changes the bytes and therefore the checksum.
            return Checksum.Crc64Checksum(Serialize(settings));
        }

        private static Byte[] Serialize(ExtendedNightDriveRulesSettings instance)
        {
            using (var memoryStream = new MemoryStream())
            {
                var binaryFormatter = new BinaryFormatter();
                // The lock spans only the serialization call; the memory stream is local to each
                // call.
                lock (_locker)
                {
                    binaryFormatter.Serialize(memoryStream, instance);
                }

                return memoryStream.ToArray();
            }
        }

        /// <summary>
        /// Sums the drive time of the current driver between co-driver events and reports when the
        /// sum exceeds MaxDriveTimeBeforeDriverNeedsToChange. A drive event opens a segment, and
        /// the next non-drive activity or breaking event closes it and adds its length. A co-driver
        /// activity event reports the finished stint and resets the totals.
        /// </summary>
        private void CheckDriverNeedsToChange(TraficActivity period, DateTime ruleStartDateTime, DateTime ruleEndDateTime)
        {
            Event previousDriverStart = null;
            Nullable<DateTime> previousDriverStartTimeUtc = null;

            Event currentDriverStart = null;
            Nullable<DateTime> currentDriverStartTimeUtc = null;

            // Moment at which the running total first passed the limit; set only once per stint.
            Nullable<DateTime> startOfInfringementUTC = null;
            Nullable<DateTime> endTimeOfLastDriveUTC = null;

            TimeSpan driverDriveTime = TimeSpan.Zero;

            for (int i = 0; i < _calcValues.events.Count; i++)
            {
                var currentEvent = _calcValues.events[i];

                // Events before the period start are skipped but still serve as neighbours in the
                // window checks of later events.
                if (currentEvent.DateTime < period.StartUtc)
                    continue;

                DateTime time = currentEvent.DateTime;

                // An event before the window counts only if the next event lies after the window
                // start, so an activity running when the window opens is measured from the window
                // start.
                if (time < ruleStartDateTime)
                {
                    var nextEvent = _calcValues.events.Get(i + 1);
                    if (nextEvent != null && nextEvent.DateTime > ruleStartDateTime)
                    {
                        time = ruleStartDateTime;
                    }
                    else
                    {
                        continue; // file does not parse into rule period
                    }
                }

                // The extra minute lets an event just after the window end keep its own time.
                // Later events are clamped to the window end only if the event before them lies
                // inside the window. Example: window end 06:00 with events at 05:50 and 06:30
                // closes a 10-minute drive at 06:00, and the event after that ends the scan.
                if (time > ruleEndDateTime.AddMinutes(1))
                {
                    Event previousEvent = _calcValues.events.Get(i - 1);
                    if (previousEvent != null && previousEvent.DateTime < ruleEndDateTime)
                    {
                        time = ruleEndDateTime;
                    }
                    else
                    {
                        // second check to always look backward
                        break; // file is not parsed anymore through rule period
                    }
                }

                // Speed events are skipped only after the window checks, so they can still end the
                // scan.
                if (currentEvent.IsSpeed)
                    continue;

                // The first non-co-driver event of a stint is kept as its start; it is the start
                // fallback and the vehicle source of the infringement.
                if (previousDriverStart == null && !(currentEvent.IsCoDriverActivity))
                {
                    previousDriverStart = currentEvent;
                    previousDriverStartTimeUtc = time;
                }
                else if (currentEvent.IsCoDriverActivity)
                {
                    if (driverDriveTime > _settings.MaxDriveTimeBeforeDriverNeedsToChange)
                    {
                        AddInfringementMaxDriveTimeExceededForDriver(
                                                            period,
                                                            previousDriverStart,
                                                            previousDriverStartTimeUtc,
                                                            driverDriveTime,
                                                            startOfInfringementUTC,
                                                            endTimeOfLastDriveUTC);
                    }
                    // No continue follows the reset, so the co-driver event itself can open a new
                    // drive segment below.
                    previousDriverStart = null;
                    previousDriverStartTimeUtc = null;
                    currentDriverStart = null;
                    currentDriverStartTimeUtc = null;
                    driverDriveTime = new TimeSpan(0, 0, 0);

                    startOfInfringementUTC = null;
                    endTimeOfLastDriveUTC = null;
                }

                if (currentEvent.IsActivity || currentEvent.IsActivityBreaking(true))
                {
                    if (currentEvent.IsDrive)
                    {
                        currentDriverStart = currentEvent;
                        currentDriverStartTimeUtc = time;
                    }
                    else if (currentDriverStart != null)
                    {
                        // Measured from the segment start, which may have been clamped to the
                        // window start.
                        driverDriveTime += (time - currentDriverStartTimeUtc.Value);
                        // Example: limit 4h, 3h30 already summed, then a drive from 10:00 closed
                        // at 11:00 gives 4h30 and 30 minutes extra, so the infringement starts at
                        // 10:30.
                        if (driverDriveTime > _settings.MaxDriveTimeBeforeDriverNeedsToChange
                            && !startOfInfringementUTC.HasValue)
                        {
                            var extraTime = driverDriveTime - _settings.MaxDriveTimeBeforeDriverNeedsToChange;
                            startOfInfringementUTC = time - extraTime;
                        }
                        endTimeOfLastDriveUTC = time;
                        currentDriverStart = null;
                        currentDriverStartTimeUtc = null;
                    }
                }
            }

            // Reports the last stint, which no co-driver event closed; a drive segment still open
            // at this point is not added to the total.
            if (driverDriveTime > _settings.MaxDriveTimeBeforeDriverNeedsToChange)
            {
                AddInfringementMaxDriveTimeExceededForDriver(period,
                                                            previousDriverStart,
                                                            previousDriverStartTimeUtc,
                                                            driverDriveTime,
                                                            startOfInfringementUTC,
                                                            endTimeOfLastDriveUTC);
            }
        }

        /// <summary>
        /// Reports only when the part above the limit exceeds the tolerance. Start falls back to
        /// the stint's start and End falls back to Start plus the extra time. The kind becomes
        /// serious once the extra time reaches the serious threshold.
        /// </summary>
        private void AddInfringementMaxDriveTimeExceededForDriver(TraficActivity period, 
                                                                    Event currentDriverStart, 
                                                                    Nullable<DateTime> currentDriverStartTime, 
                                                                    TimeSpan driveTime,
                                                                    Nullable<DateTime> startOfInfringementUTC, 
                                                                    Nullable<DateTime> endTimeOfLastDriveUTC)
        {
            var extraTime = driveTime - _settings.MaxDriveTimeBeforeDriverNeedsToChange;

            if (extraTime > _settings.MaxDriveTimeBeforeDriverNeedsToChangeTolerance)
            {
                var infri = GetExtendedNightDriveInfringement(period, InfringementNumber.I41_Extended_Night_Bus_Drive_MaxDriveTimeExceededForDriver, extraTime);
                // Overtime holds the extra time from the factory, Overtime2 the whole drive time
                // of the stint.
                infri.Overtime2 = driveTime;

                if (startOfInfringementUTC.HasValue == false)
                {
                    startOfInfringementUTC = currentDriverStartTime;
                }

                infri.Start = TimeUtils.ToDisplaytime(startOfInfringementUTC.Value, _calcValues.DisplayUTC, _calcValues.TimeZoneInfo);
                if (endTimeOfLastDriveUTC.HasValue)
                {
                    infri.End = TimeUtils.ToDisplaytime(endTimeOfLastDriveUTC.Value, _calcValues.DisplayUTC, _calcValues.TimeZoneInfo);
                }
                else
                {
                    infri.End = infri.Start + extraTime;
                }

                if (extraTime < _settings.MaxDriveTimeBeforeDriverNeedsToChangeSeriousInfringement)
                {
                    infri.Infrikind = InfringementKind.StandardInfringement;
                }
                else
                {
                    infri.Infrikind = InfringementKind.serious;
                }

                Event eventWithVehicle = currentDriverStart;
                // When the stint's start event has a dummy source, another event is looked up from
                // its time up to the period end converted to UTC.
                if (eventWithVehicle.EventsourceIdentity.IsThisDummy())
                {
                    DateTime infringementEndUtc = TimeUtils.ConvertUserToUtcTime(period.End, _calcValues.TimeZoneInfo);
                    eventWithVehicle = DriverRulesUtils.GetEventWithVehicle(_calcValues, currentDriverStart.DateTime, infringementEndUtc);
                }
                infri.SetEventSourceId(eventWithVehicle);
                _calcValues.InfringementList.Add(infri);
            }
        }


        /// <summary>
        /// Finds runs of non-team activity by a non-dummy actuator and reports each run longer than
        /// CardChangeTolerance. A run starts at the first non-team work or drive event and is
        /// extended by every later non-team activity. It ends at the next team activity or at the
        /// end of the scan.
        /// </summary>
        private void CheckVehicleNeedsToBeOperatedInTeam(TraficActivity period, DateTime ruleStartDateTime, DateTime ruleEndDateTime)
        {
            // assuming each event belongs to a known vehicle

            Event firstNonTeamActivity = null;
            Nullable<DateTime> firstNonTeamActivityDateTime = null;

            Nullable<DateTime> lastNonTeamActivityDateTime = null;

            for (int i = 0; i < _calcValues.events.Count; i++)
            {
                var currentEvent = _calcValues.events[i];

                if (currentEvent.DateTime < period.StartUtc)
                    continue;

                DateTime time = currentEvent.DateTime;

                if (time < ruleStartDateTime)
                {
                    var nextEvent = _calcValues.events.Get(i + 1);
                    if (nextEvent != null && nextEvent.DateTime > ruleStartDateTime)
                    {
                        time = ruleStartDateTime;
                    }
                    else
                    {
                        continue; // file does not parse into rule period
                    }
                }
                
                if (time > ruleEndDateTime.AddMinutes(1))
                {
                    Event previousEvent = _calcValues.events.Get(i - 1);
                    if (previousEvent != null && previousEvent.DateTime < ruleEndDateTime)
                    {
                        time = ruleEndDateTime;
                    }
                    else
                    {
                        // second check to always look backward
                        break; // file is not parsed anymore through rule period
                    }
                }

                // Events with a dummy actuator and non-activity events neither start, extend nor
                // close a run.
                if (!currentEvent.ActuatorIdentity.IsThisDummy() && currentEvent.IsActivity)
                {
                    if (currentEvent.IsTeamActivity)
                    {
                        if (firstNonTeamActivity != null)
                        {
                            AddVehicleNeedsToBeOperatedInTeam(period, firstNonTeamActivity, firstNonTeamActivityDateTime.Value, lastNonTeamActivityDateTime.Value);
                            firstNonTeamActivity = null;
                            firstNonTeamActivityDateTime = null;
                            lastNonTeamActivityDateTime = null;
                        }
                    }
                    else
                    {
                        if (currentEvent.IsWork || currentEvent.IsDrive)
                        {
                            if (firstNonTeamActivity == null)
                            {
                                firstNonTeamActivity = currentEvent;
                                firstNonTeamActivityDateTime = time;
                            }
                        }
                        // Also updated before a run has started; the run's first event sets it
                        // too, so both times have values whenever firstNonTeamActivity is set.
                        lastNonTeamActivityDateTime = time;
                    }
                }
            }
            if (firstNonTeamActivity != null)
            {
                AddVehicleNeedsToBeOperatedInTeam(period, firstNonTeamActivity, firstNonTeamActivityDateTime.Value, lastNonTeamActivityDateTime.Value);
            }
        }

        private void AddVehicleNeedsToBeOperatedInTeam(TraficActivity period, Event firstNonTeamActivity, DateTime firstNonTeamActivityDateTime, DateTime lastNonTeamActivityDateTime)
        {
            // Example: a run from 10:00 to 10:03 with a tolerance of 5 minutes lasts 3 minutes and
            // is not reported.
            TimeSpan timeNotDrivenInTeam = lastNonTeamActivityDateTime - firstNonTeamActivityDateTime;

            if (timeNotDrivenInTeam > _settings.CardChangeTolerance)
            {
                AddInfringementVehicleNeedsToBeOperatedInTeam(period, firstNonTeamActivity, firstNonTeamActivityDateTime, lastNonTeamActivityDateTime, timeNotDrivenInTeam);
            }
        }
        private void AddInfringementVehicleNeedsToBeOperatedInTeam(TraficActivity period, Event firstNonTeamActivity, DateTime firstNonTeamActivityDateTime, DateTime lastNonTeamActivityDateTime, TimeSpan timeNotDrivenInTeam)
        {
            var infri = GetExtendedNightDriveInfringement(period, InfringementNumber.I42_Extended_Night_Bus_Drive_VehicleNotOperatedInTeam, timeNotDrivenInTeam);
            infri.Start = TimeUtils.ToDisplaytime(firstNonTeamActivityDateTime, _calcValues.DisplayUTC, _calcValues.TimeZoneInfo);
            infri.End = TimeUtils.ToDisplaytime(lastNonTeamActivityDateTime, _calcValues.DisplayUTC, _calcValues.TimeZoneInfo);
            Event eventWithVehicle = firstNonTeamActivity;
            if (firstNonTeamActivity.EventsourceIdentity.IsThisDummy())
                eventWithVehicle = DriverRulesUtils.GetEventWithVehicle(_calcValues, eventWithVehicle.DateTime, TimeUtils.ConvertUserToUtcTime(period.End, _calcValues.TimeZoneInfo));
                
            infri.SetEventSourceId(eventWithVehicle);
            _calcValues.InfringementList.Add(infri);
        }

        /// <summary>
        /// Example: MaxTeamShiftTime 12h, tolerance 15 minutes and a 12h20 period give 20 minutes
        /// extra, above the tolerance, so an infringement covering the last 20 minutes of the
        /// period is added.
        /// </summary>
        private void CheckMaxShiftTime(TraficActivity period)
        {
            if (period.Duration >= _settings.MaxTeamShiftTime)
            {
                TimeSpan extraTime = period.Duration - _settings.MaxTeamShiftTime;
                if (extraTime > _settings.MaxTeamShiftTimeTolerance)
                    AddInfringementMaxShiftTime(period, extraTime);
            }
        }

        private void AddInfringementMaxShiftTime(TraficActivity period, TimeSpan extraTime)
        {
            var infri = GetExtendedNightDriveInfringement(period, InfringementNumber.I40_Extended_Night_Bus_Drive_MaxTeamShiftExceeded, extraTime);
            // Uses the period's own times rather than UTC event times.
            infri.Start = period.End - extraTime;
            infri.End = period.End;

            if (extraTime < _settings.MaxTeamShiftTimeSeriousInfringement)
            {
                infri.Infrikind = InfringementKind.StandardInfringement;
            }
            else
            {
                infri.Infrikind = InfringementKind.serious;
            }

            _calcValues.InfringementList.Add(infri);
        }

        private static Infringement GetExtendedNightDriveInfringement(TraficActivity period, InfringementNumber infriNumber, TimeSpan overtime)
        {
            // Start and End both begin as period.End, and each caller then overwrites them.
            return new Infringement(InfringementType.ExtendedDriveRules, infriNumber, period.End, period.End, overtime)
            {
                Overtime = overtime,
                PeriStart = period.Start,
                PeriEnd = period.End
            };
        }

        /// <summary>
        /// Gets the start and end date of rule period for a <see cref="TraficActivity"/> period.
        /// Chooses a period out of the two available regarding the time overlapping with given traffic activity period
        /// </summary>
        /// <param name="period">The period.</param>
        /// <param name="settings">The settings for extended night drive rules.</param>
        /// <param name="ruleStartDateTime">The startTime.</param>
        /// <param name="ruleEndDateTime">The endTime.</param>
        private static bool DoesRuleApplyToPeriod(TraficActivity period, ExtendedNightDriveRulesSettings settings, out DateTime ruleStartDateTime, out DateTime ruleEndDateTime)
        {
            // Candidate windows anchored on the day the period starts and on the following day,
            // both in the period's user time.
            GetSettingsDateAndTime(settings, period.Start.Date, out DateTime nightRuleStartDateTime, out DateTime nightRuleEndDateTime);
            GetSettingsDateAndTime(settings, period.Start.AddDays(1).Date, out DateTime nextDayRuleStartDateTime, out DateTime nextDayRuleEndDateTime);

            TimePeriodIntersection nightIntersection = TimePeriod.GetIntersection(period.Start, period.End, nightRuleStartDateTime, nightRuleEndDateTime);
            TimePeriodIntersection nextDayIntersection = TimePeriod.GetIntersection(period.Start, period.End, nextDayRuleStartDateTime, nextDayRuleEndDateTime);

            // night rules
            bool chooseNightRule;
            // Example: window 22:00–06:00 and period 23:00–07:00 overlap the night window by 7
            // hours and the next-day window not at all, so the night window is chosen.
            if (nightIntersection.IntersectionType == TimePeriodIntersectionType.NoIntersection)
            {
                chooseNightRule = false;
            }
            else
            {
                if (nextDayIntersection.IntersectionType == TimePeriodIntersectionType.NoIntersection)
                {
                    chooseNightRule = true;
                }
                else
                {
                    // When both windows overlap, the larger overlap wins; on a tie the next-day
                    // window is used.
                    chooseNightRule = nightIntersection.GetTimeSpan() > nextDayIntersection.GetTimeSpan();
                }
            }

            TimePeriodIntersection timePeriodIntersection = chooseNightRule ? nightIntersection : nextDayIntersection;
            if (chooseNightRule)
            {
                ruleStartDateTime = nightRuleStartDateTime;
                ruleEndDateTime = nightRuleEndDateTime;
            }
            else
            {
                ruleStartDateTime = nextDayRuleStartDateTime;
                ruleEndDateTime = nextDayRuleEndDateTime;
            }

            // The rule applies only when the chosen overlap is at least
            // MininumShiftDurationBetweenRulePeriod.
            return timePeriodIntersection.GetTimeSpan() >= settings.MininumShiftDurationBetweenRulePeriod;
        }
        private static void GetSettingsDateAndTime(ExtendedNightDriveRulesSettings settings, DateTime referenceDate, out DateTime startDate, out DateTime endDate)
        {
            var tmpDate = referenceDate.Date;
            // RuleDayStartTime is added as an offset to midnight of the reference day, keeping its
            // DateTimeKind.
            startDate = new DateTime(tmpDate.Ticks + settings.RuleDayStartTime.Ticks, tmpDate.Kind);

            // An end time earlier than the start time means the window crosses midnight, so the
            // end falls on the next day; for example 22:00 and 06:00 on day D give D 22:00 to D+1
            // 06:00.
            long datePart = settings.RuleDayEndTime < settings.RuleDayStartTime
                                                ? tmpDate.AddDays(1).Ticks
                                                : tmpDate.Ticks;

            long endTime = datePart + settings.RuleDayEndTime.Ticks;
            endDate = new DateTime(endTime, tmpDate.Kind);
        }
    }
}
