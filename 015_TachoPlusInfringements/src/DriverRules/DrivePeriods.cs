using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using TachoPlus.Licensing;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;
using DurationCalculation = TachoPlus.Infringements.DurationCalculation;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace TachoPlus.Infringements.DriverRules
{
    /// <summary>
    /// Holds no instance state. Everything one run needs sits in the DrivePeriodValues object that
    /// Check creates and passes to every helper, so two runs share nothing except the static law
    /// list below.
    /// </summary>
    public class DrivePeriods
    {
        /// <summary>
        /// One tolerance used in several places: how far a country entry may follow the first event
        /// of a period or precede the last one, how long after a card removal a country change
        /// still counts, how far past period end events are examined for place entries, and the
        /// minute count of the required pause in the Ard over-nine-hours prolonged-break record.
        /// </summary>
        private const int CountryChangeTimeToleranceMinutes = 60;

        /// <summary>
        /// CalcExcessDailyDriveInfringement tests the current law against this array. A law listed
        /// here gets no extra drive-home allowance, even when the next weekly rest is national and
        /// the period starts after MobilitypackStart.
        /// </summary>
        private static Laws[] LawsMobilityPackageDoesntApplyTo;

        /// <summary>
        /// Entry point. The infringements and usedFourAndAHalfPeriods lists are appended to, not
        /// replaced, and the caller sees the additions. Scheduler fields (lastDataTime,
        /// weeklyLongPauseBefore, lastDayDrive, daily drive counters) are overwritten as a side
        /// effect. The drive and periods lists are scanned with early breaks on the first element
        /// past a period, so both must be sorted by start time. The out dictionary maps a week
        /// start to the extra drive-home time granted in that week.
        /// </summary>
        public static void Check(EventsCollection events, List<TraficActivity> drive, List<TraficActivity> periods, RestTimeCollection rests, RestTimeCollection weeklyRests, List<TraficActivity> usedFourAndAHalfPeriods, List<Infringement> infringements, InfringementDefinition calcDefinition, LawSettings lawSettings, RemainingTimesValues scheduler, DateTime infringementsStart, DateTime infringementsEnd, TimeSpan missingResttimeForRestInfringement, bool driverIsSelfdriver, bool displayUTC, TimeZoneInfo timeZoneInfo, out Dictionary<DateTime, TimeSpan> weekAllowedAdditionalTime)
        {
            // The lists and collections are reference types, so each helper that adds to
            // InfringementList or usedFourAndAHalfPeriods writes straight into the caller's lists.
            var calcValues = new DrivePeriodValues(lawSettings)
                                 {
                                     events = events,
                                     drive = drive,
                                     usedFourAndAHalfPeriods = usedFourAndAHalfPeriods,
                                     Rests = rests,
                                     WeeklyRests = weeklyRests,
                                     CalcDefinition = calcDefinition,
                                     InfringementList = infringements,
                                     scheduler = scheduler,
                                     DisplayUTC = displayUTC,
                                     TimeZoneInfo = timeZoneInfo,
                                     driverIsSelfdriver = driverIsSelfdriver,
                                     missingResttimeForRestInfringement = missingResttimeForRestInfringement,
                                     periods = periods,
                                 };
            // Reset so that CheckDrivePeriods can raise it to the latest period end it sees.
            // CalculateLastDataTime then compares the last activity event against that value.
            scheduler.lastDataTime = DateTime.MinValue;
            // The collection is switched to activity events with no upper date bound, just to read
            // the time of the latest activity. The filter reference kept here is assigned back
            // afterwards so later scans start from the same filter object.
            var events_filter = calcValues.events.Filter;
            calcValues.events.Filter.Clear();
            calcValues.events.SetFilter(EventTypes.Activity);
            calcValues.events._toDate = DateTime.MaxValue;
            // lastDriverCardEvents is set only when GetPrevious after MoveLast returns an event.
            // Otherwise it keeps its default of DateTime.MaxValue, and then
            // AddManualEntryInfringement's "start before last card event" test passes for every
            // gap.
            calcValues.events.MoveLast();
            if (calcValues.events.GetPrevious() != null)
            {
                calcValues.lastDriverCardEvents = calcValues.events.GetActual().DateTime;
            }
            calcValues.events.Filter = events_filter;

            // Zeroed before any period is examined. Nothing in this class sets it again, so
            // callers reading it after Check see zero unless other code writes it.
            scheduler.weeklyLongPauseBefore = TimeSpan.Zero;

            // The end bound is midnight at the start of the day after infringementsEnd's date,
            // converted to UTC. An end given as 17:30 on some day therefore still takes in periods
            // that start at 23:00 that day, because CheckDrivePeriods uses StartUtc < end.
            calcValues.infringementEndDateTimeUtc = infringementsEnd.Date.AddDays(1).ToUtctime(calcValues.DisplayUTC, calcValues.TimeZoneInfo);
            // The start bound is converted as given, without truncation to the day, so a period
            // that starts even a minute before it is skipped.
            calcValues.infringementsStartUtc = infringementsStart.ToUtctime(calcValues.DisplayUTC, calcValues.TimeZoneInfo);

            // Must run before the optional scans and CalculateLastDataTime: it fills lastDataTime,
            // the weekly extension counters and WeekAllowedAdditionalTime, and it positions the
            // event cursor that it later restores.
            CheckDrivePeriods(calcValues);

            // The manual-entry scan walks the whole event list and limits itself to the
            // infringement window inside AddManualEntryInfringement.
            if (lawSettings.addCheckManualEntry)
            {
                CheckManualEntryInfringements(calcValues);
            }

            // The card-removal scan walks the whole event list and is not limited to the
            // infringement window. It only needs a working period in calcValues.periods that
            // contains the removal.
            if (lawSettings.CheckRemovalDriverCardBeforeEndOfWorkingPeriod)
            {
                CheckRemovalDriverCardBeforeEndOfWorkingPeriod(calcValues);
            }

            // Runs after the per-period checks so that it sees the infringements and state they
            // produced in calcValues.
            CheckExtendedNightRules(calcValues);

            // Runs last because it may only move lastDataTime forward from the value
            // CheckDrivePeriods left, and it clears lastDayDrive when the newest activity falls on
            // a later calendar day.
            CalculateLastDataTime(calcValues.events, calcValues.scheduler, calcValues.DisplayUTC, calcValues.TimeZoneInfo);
            // Hands out the dictionary itself, not a copy, so later changes to calcValues'
            // dictionary would show in the caller's variable.
            weekAllowedAdditionalTime = calcValues.WeekAllowedAdditionalTime;
        }

        /// <summary>
        /// Reads the extended night settings from the law's reference settings and, only when they
        /// are active, passes the whole calcValues to ExtendedNightBusDriveRules so its rules see
        /// the same events, periods and infringement list.
        /// </summary>
        private static void CheckExtendedNightRules(DrivePeriodValues calcValues)
        {
            ExtendedNightDriveRulesSettings extendedNightBusDriveRulesSettings = calcValues.LawSettings.referenceSettings.ExtendedNightDriveRulesSettings.GetExtendedNightDriveRulesSettings();

            if (extendedNightBusDriveRulesSettings.IsActive)
            {
                ExtendedNightBusDriveRules extendedNightBusDriveRules = new ExtendedNightBusDriveRules(calcValues, extendedNightBusDriveRulesSettings);
                extendedNightBusDriveRules.CheckExtendedNightRules();
            }
        }

        /// <summary>
        /// Single forward pass that works as a small state machine. insertedEventSlot remembers the
        /// latest inserted-card event, and lastTeamActivityEvent the latest team activity. A manual
        /// or no-card, non-team event that falls in the same working period as that insertion, with
        /// no team activity since the period started, becomes the candidate removal. The next event
        /// that is not itself a possible removal closes the candidate. If time passed and no reason
        /// authorizes the removal, an I38 infringement covers candidate to closing event. The state
        /// is then cleared.
        /// </summary>
        private static void CheckRemovalDriverCardBeforeEndOfWorkingPeriod(DrivePeriodValues calcValues)
        {
            Event previousEvent;
            Tuple<Event, int> lastAllowedActivityEvent = null;
            TraficActivity period = null;
            Event lastTeamActivityEvent = null;
            Event insertedEventSlot = null;
            for (var i = 0; i < calcValues.events.Count; i++)
            {
                previousEvent = calcValues.events[i];

                // VU limit and calibration-change events neither open, move nor close a candidate,
                // so a removal followed only by such events stays open until a real event arrives.
                if (previousEvent.EventType == EventTypes.VuLimits ||
                    previousEvent.EventSubType == EventSubtypes.VuCalibrationChange)
                {
                    continue;
                }

                // Never cleared during the pass. A team activity earlier in the same period
                // therefore blocks every candidate for the rest of that period, while one before
                // the period start does not.
                if (previousEvent.IsTeamActivity)
                {
                    lastTeamActivityEvent = previousEvent;
                }

                // Overwritten on each inserted activity, so the period test below compares against
                // the most recent insertion, not the first.
                if (previousEvent.IsInsertedActivity)
                {
                    insertedEventSlot = previousEvent;
                }

                // Consecutive possible removals inside the period each replace the candidate, so a
                // run of manual entries ends with the candidate on the last of them and the
                // infringement starts there.
                if (insertedEventSlot != null &&
                    IsAPossibleRemovalOfCard(previousEvent))
                {
                    // Periods keep Start/End in display time and StartUtc/EndUtc in UTC, so the
                    // event is converted before it is matched against Start/End. Both bounds are
                    // inclusive and the first matching period wins.
                    DateTime insertion = previousEvent.DateTime.ToDisplaytime(calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                    period = calcValues.periods.Where(x => insertion >= x.Start && insertion <= x.End).FirstOrDefault();

                    // The insertion must lie inside the same period, with an inclusive start and
                    // an exclusive end, for the removal to count. An insertion from an earlier
                    // shift does not make a later manual entry a removal.
                    if (period != null &&
                        insertedEventSlot.DateTime >= period.StartUtc &&
                        insertedEventSlot.DateTime < period.EndUtc)
                    {
                        if (lastTeamActivityEvent == null ||
                            lastTeamActivityEvent.DateTime < period.StartUtc)
                        {
                            lastAllowedActivityEvent = new Tuple<Event, int>(previousEvent, i);
                        }
                    }
                    else
                    {
                        // A possible removal outside the period of the last insertion drops both
                        // the candidate and the insertion, so tracking starts again only after the
                        // next inserted-card event.
                        lastAllowedActivityEvent = null;
                        insertedEventSlot = null;
                    }
                }
                else if (lastAllowedActivityEvent != null)
                {
                    // A closing event with the same timestamp as the candidate gives no
                    // infringement. For example, a candidate at 14:00:00 and a card event at
                    // 14:00:00 differ by zero, while one at 14:10 gives a 10-minute infringement
                    // unless the removal is authorized.
                    if ((previousEvent.DateTime - lastAllowedActivityEvent.Item1.DateTime) > TimeSpan.Zero &&
                        !IsRemovalDriverAuthorized(calcValues, period, lastAllowedActivityEvent.Item2))
                    {
                        DateTime start = lastAllowedActivityEvent.Item1.DateTime.ToDisplaytime(calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                        DateTime end = previousEvent.DateTime.ToDisplaytime(calcValues.DisplayUTC, calcValues.TimeZoneInfo);

                        // period is non-null here because a candidate is only stored after a
                        // period was found. The infringement's start and end are display times of
                        // the candidate and closing event.
                        var infringement = GetRemovalDriverCardBeforeEndOfWorkingPeriodInfringement(start, end);
                        infringement.PeriStart = period.Start;
                        infringement.PeriEnd = period.End;
                        calcValues.InfringementList.Add(infringement);
                    }

                    // Cleared after every closing event, whether or not an infringement was
                    // raised, so one removal gives at most one infringement and the next needs a
                    // fresh insertion.
                    period = null;
                    insertedEventSlot = null;
                    lastAllowedActivityEvent = null;
                }
            }
        }

        /// <summary>
        /// A removal candidate is an activity recorded by hand or without a card, and never a team
        /// activity. Team driving can leave a card slot empty without the card being withdrawn
        /// early.
        /// </summary>
        private static bool IsAPossibleRemovalOfCard(Event currentEvent)
        {
            return (currentEvent.IsManualActivity || currentEvent.IsNoCardActivity) &&
                    !currentEvent.IsTeamActivity;
        }

        /// <summary>
        /// Tries four justifications in order and stops at the first that holds. (1) The backward
        /// search ends at the period start without a known vehicle, or at a calibration or sensor
        /// event. (2) A different country is entered within 60 minutes after the removal. (3) The
        /// next identified vehicle differs from the previous one. (4) No activity event follows
        /// before the period end. period must be non-null, because EndUtc is read.
        /// </summary>
        private static bool IsRemovalDriverAuthorized(DrivePeriodValues calcValues, TraficActivity period, int currentEventIndex)
        {
            var currentEvent = calcValues.events[currentEventIndex];
            bool authorized = false;
            EventSourcesIdentifications previousVehicle;
            String previousCountry;
            authorized = GetPreviousCountryPreviousVehicle(calcValues, period, currentEventIndex, out previousVehicle, out previousCountry);
            if (!authorized)
            {
                if(!String.IsNullOrEmpty(previousCountry))
                {
                    // Only tried when the backward search found a country. An empty code from the
                    // event value leaves this step out.
                    authorized = GetNextCountryEntry(calcValues, currentEventIndex, period.EndUtc, previousCountry, currentEvent);
                }

                if (previousVehicle != null && !authorized)
                {
                    // Reads forward up to and including the period end for the first event with a
                    // non-dummy source. The removal counts as a vehicle change when
                    // CompareWithNullCheck returns false for the previous and next identification.
                    byte[] currentVehicle = GetNextVehicleIdentification(calcValues, currentEventIndex, period.EndUtc);
                    if(currentVehicle != null)
                    {
                        if(!ByteArrayComparer.CompareWithNullCheck(previousVehicle.Identification, currentVehicle, null))
                        {
                            authorized = true;
                        }
                    }
                }
                if (!authorized)
                {
                    // A removal after the last activity of the period counts as the normal end of
                    // the working period.
                    if (!AreThereMoreActivitiesInPeriod(calcValues, period, currentEventIndex))
                    {
                        authorized = true;
                    }
                }
            }
            return authorized;
        }

        /// <summary>
        /// Walks backward from the event before the removal. It takes the country from the nearest
        /// CountryEntry or ReEntryEnd event, and the vehicle from the nearest event whose source
        /// identity is not a dummy. A country event is skipped for the vehicle test. The return
        /// value is true only when the walk stops at an event before the period start with no
        /// vehicle found yet, or at a calibration-history transfer or sensor serial link event. If
        /// the walk runs out of events first, or both values are found, it returns false.
        /// </summary>
        private static bool GetPreviousCountryPreviousVehicle(DrivePeriodValues calcValues, TraficActivity period, int currentEventIndex, out EventSourcesIdentifications previousVehicle, out String previousCountry)
        {
            previousVehicle = null;
            previousCountry = null;

            bool stopSearch = false;
            for (var i = currentEventIndex - 1; i >= 0; i--)
            {
                var eventInPast = calcValues.events[i];

                // The period-start test comes before the both-found test. Reaching the start after
                // a vehicle was found returns false even when no country was found.
                if (eventInPast.DateTime < period.StartUtc)
                {
                    if (previousVehicle != null)
                    {
                        break;
                    }
                    stopSearch = true;
                    break;
                }

                // A calibration transfer or sensor pairing inside the period authorizes the
                // removal directly, whatever was found so far.
                if (eventInPast.EventSubType == EventSubtypes.AddTransfereCalibrationHistory ||
                    eventInPast.EventSubType == EventSubtypes.SensorSerialLink)
                {
                    stopSearch = true;
                    break;
                }

                // Breaks only when the country is non-empty and a vehicle is known. An
                // empty-string country blocks the search for another country (the test below is
                // for null) but does not end the walk.
                if (!String.IsNullOrEmpty(previousCountry) && previousVehicle != null)
                {
                    break;
                }

                if(previousCountry == null)
                {
                    if (eventInPast.EventSubType == EventSubtypes.CountryEntry ||
                        eventInPast.EventSubType == EventSubtypes.ReEntryEnd)
                    {
                        previousCountry = EventBase.GetCountryCodeFromEventValue(eventInPast.Value, eventInPast.EventType);
                        continue;
                    }
                }

                if (previousVehicle == null)
                {
                    if (!eventInPast.EventsourceIdentity.IsThisDummy())
                    {
                        previousVehicle = eventInPast.EventsourceIdentity;
                    }
                }
            }
            return stopSearch;
        }

        /// <summary>
        /// True if any activity event lies after the removal and strictly before the period's UTC
        /// end. An activity at exactly EndUtc does not count.
        /// </summary>
        private static bool AreThereMoreActivitiesInPeriod(DrivePeriodValues calcValues, TraficActivity period, int currentEventIndex)
        {
            var moreActivities = false;
            for (var i = currentEventIndex + 1; i < calcValues.events.Count; i++)
            {
                var eventInFuture = calcValues.events[i];
                if (eventInFuture.DateTime >= period.EndUtc)
                {
                    break;
                }

                if (eventInFuture.IsActivity)
                {
                    moreActivities = true;
                    break;
                }
            }
            return moreActivities;
        }

        /// <summary>
        /// The bound here is inclusive (an event exactly at periodEndUtc is still read), unlike
        /// AreThereMoreActivitiesInPeriod. Returns the raw identification bytes of the first
        /// non-dummy event source after the removal, or null.
        /// </summary>
        private static byte[] GetNextVehicleIdentification(DrivePeriodValues calcValues, int currentEventIndex, DateTime periodEndUtc)
        {
            for (var i = currentEventIndex + 1; i < calcValues.events.Count; i++)
            {
                var eventInFuture = calcValues.events[i];
                if (eventInFuture.DateTime > periodEndUtc)
                {
                    break;
                }

                if (!eventInFuture.EventsourceIdentity.IsThisDummy())
                {
                    return eventInFuture.EventSourceIdentification;
                }
            }
            return null;
        }

        /// <summary>
        /// Looks forward for LeavingCountry or ReEntry events no later than the period end and no
        /// more than 60 minutes after the removal. For example, a removal at 10:00 with a ReEntry
        /// for another country at 10:45 authorizes it, while one at 11:01 ends the search. Codes
        /// are compared with ordinal, case-sensitive string Equals, and an empty code is ignored.
        /// </summary>
        private static bool GetNextCountryEntry(DrivePeriodValues calcValues, int currentEventIndex, DateTime periodEndUtc, String previousCountry, Event referenceEvent)
        {
            TimeSpan closeCountryEntryMaxTimespan = TimeSpan.FromMinutes(CountryChangeTimeToleranceMinutes);

            for (var i = currentEventIndex + 1; i < calcValues.events.Count; i++)
            {
                var eventInFuture = calcValues.events[i];
                if (eventInFuture.DateTime > periodEndUtc ||
                    eventInFuture.DateTime - referenceEvent.DateTime > closeCountryEntryMaxTimespan)
                {
                    break;
                }

                if (eventInFuture.EventSubType == EventSubtypes.LeavingCountry ||
                    eventInFuture.EventSubType == EventSubtypes.ReEntry)
                {
                    String currentCountry = EventBase.GetCountryCodeFromEventValue(eventInFuture.Value, eventInFuture.EventType);
                    if(!String.IsNullOrEmpty(currentCountry) && !currentCountry.Equals(previousCountry))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The missing time is the plain span between removal and next event, for example 14:10 to
        /// 14:40 gives 30 minutes. The occurrence count is fixed at 1.
        /// </summary>
        private static Infringement GetRemovalDriverCardBeforeEndOfWorkingPeriodInfringement(DateTime infringementStart, DateTime infringementEnd)
        {
            TimeSpan missingRestTime = infringementEnd - infringementStart;
            return new Infringement(InfringementType.DailyInfringement, InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period, infringementStart, infringementEnd, missingRestTime, 1);
        }

        /// <summary>
        /// Goes over every period, but only periods whose UTC start lies in the infringement window
        /// are judged. Before that filter, each period's display End raises scheduler.lastDataTime,
        /// so periods outside the window also move it. Inside the window the order is place entry,
        /// departure check, daily drive, continuous driving, daily work, work pause. Daily work
        /// returns the total hours used by the pause check.
        /// </summary>
        private static void CheckDrivePeriods(DrivePeriodValues calcValues)
        {
            for (int i = 0; i < calcValues.periods.Count; i++)
            {
                var periods = calcValues.periods[i];

                if (periods.End > calcValues.scheduler.lastDataTime)
                {
                    calcValues.scheduler.lastDataTime = periods.End;
                }

                // Inclusive start, exclusive end. Periods are chosen by start only, so a period
                // that starts inside the window is judged in full even if it ends after the
                // window.
                if (periods.StartUtc >= calcValues.infringementsStartUtc && periods.StartUtc < calcValues.infringementEndDateTimeUtc)
                {
                    // Clears the per-period flags (out of scope, ferry/train, driven, place entry
                    // done, GNSS mismatch) so that one period's events do not leak into the next
                    // period's infringements. Departure-check state is reset separately inside its
                    // own scan.
                    calcValues.ResetPeriodScopeProperties();

                    //only needed in rules, therefore preserve events base situation
                    var events_Filter = calcValues.events.Filter;
                    calcValues.events.Filter.Clear();
                    calcValues.events._toDate = DateTime.MaxValue;
                    // The cursor is placed one hour before the period start. Place-entry events
                    // recorded up to an hour early can then still satisfy the check at the
                    // beginning. Both scans below start from the captured index, and
                    // GetFirstAndLast... reads events.Index directly.
                    calcValues.events.MoveFirst(periods.StartUtc.AddHours(-1));
                    var eventIndex = calcValues.events.Index;

                    // Stored on calcValues as the period start plus 24 hours.
                    calcValues.limit = periods.StartUtc.AddHours(24);
                    // Must run before CalcExcessDailyDriveInfringement, which reads the period's
                    // PlaceOfEntryEndDone flag set here when it decides on the drive-home
                    // allowance.
                    CheckMissingPlaceEntryInfringement(calcValues, periods, i, eventIndex);

                    CheckMissingDepartureCheckInfringement(calcValues, periods, eventIndex);

                    // The filter is reset and the saved reference assigned back so that callers of
                    // Check find the filter object they passed in.
                    calcValues.events.ResetFilter();
                    calcValues.events.Filter = events_Filter;

                    // GoodsEU gets neither daily-drive nor continuous-driving checks. Its
                    // work-time and pause checks below still run.
                    if (calcValues.LawSettings.Law != Laws.GoodsEU)
                    {
                        CalcExcessDailyDriveInfringement(calcValues, periods);
                        CalcExcessContinuousDrivingInfringement(calcValues, periods);
                    }

                    // Runs for every law. The method decides inside whether the law and settings
                    // call for a daily work limit.
                    double totalWorkTime = VerificationDailyWorkTime(calcValues, periods);
                    VerificationOfWorkPause(calcValues, periods, totalWorkTime);

                    if (calcValues.LawSettings.Law != Laws.GoodsEU)
                    {
                        // Leaves the collection filtered to activity events after each judged
                        // period of a law other than GoodsEU.
                        calcValues.events.SetFilter(EventTypes.Activity);
                    }
                }
            }
        }

        /// <summary>
        /// Works out the first and last relevant events of the period, then scans forward from the
        /// captured index until an event is later than the start of the next period. Events up to
        /// 60 minutes after the period end are tested as place entries when either place-entry
        /// setting is on. Each event also updates the scope flags through CheckSpecialConditions.
        /// Infringements are only added if at least one non-VU-limit event was seen, so a period
        /// with no events gives no missing-place-entry record.
        /// </summary>
        private static void CheckMissingPlaceEntryInfringement(DrivePeriodValues calcValues, TraficActivity period, int periIdx, int eventIndex)
        {
            Event firstNonManualEventOfPeriod;
            Event lastNonManualEventOfPeriod;
            Event lastActivityBreakingEventOfPeriod;
            GetFirstAndLastNonManualEventOfPeriodOrManualPause(period, calcValues.events, out firstNonManualEventOfPeriod, out lastNonManualEventOfPeriod, out lastActivityBreakingEventOfPeriod);

            bool anyEvent = false;
            for (; eventIndex < calcValues.events.Count; eventIndex++)
            {
                var currentEvent = calcValues.events[eventIndex];

                if (currentEvent.DateTime > period.NextUtc)
                {
                    break;
                }

                if (currentEvent.EventType == EventTypes.VuLimits ||
                    currentEvent.EventSubType == EventSubtypes.VuCalibrationChange)
                {
                    continue;
                }

                anyEvent = true;
                // Place entries made up to an hour after the period's UTC end can still close the
                // period, for example an entry at 18:40 for a period ending at 18:00.
                if (currentEvent.DateTime <= period.EndUtc.AddMinutes(CountryChangeTimeToleranceMinutes))
                {
                    if (calcValues.LawSettings.addCheckPlaceEntry || calcValues.LawSettings.CheckDriverPlaceOfEntryAgainsGps)
                    {
                        IsPlaceEntryCheckPerformed(calcValues, currentEvent, firstNonManualEventOfPeriod, lastNonManualEventOfPeriod, lastActivityBreakingEventOfPeriod);
                    }
                }

                // When a ferry or train passage follows the period, a place-end event within 24
                // hours of the period start counts as the entry at the end, even though it may lie
                // well past the 60-minute tolerance.
                if (period.FerryTrainInFollowingRest && currentEvent.IsPlaceEnd)
                {
                    if (currentEvent.DateTime <= period.StartUtc.AddHours(24))
                    {
                        calcValues.placeEntryAtEndDone = true;
                    }
                }

                // Called for every scanned event, also those after the period end. The method
                // itself only lets events up to the period end set the ferry, scope and drive
                // flags.
                CheckSpecialConditions(calcValues, period, currentEvent);
            }

            if (anyEvent)
            {
                AddPlaceEntryInfringements(calcValues.LawSettings, calcValues, periIdx, period);
                AddPlaceOfEntryDifferentFromGpsInfringement(calcValues);
            }
        }

        /// <summary>
        /// Sets the flags that later decide whether place-entry infringements apply and what
        /// OutOfScope and CombinedTrafficFlag show on this period's infringements. Only events up
        /// to the period's UTC end count in the first block. In the second block, while not out of
        /// scope, internal VU or card faults count as driving without the end-time limit.
        /// </summary>
        private static void CheckSpecialConditions(DrivePeriodValues calcValues, TraficActivity period, Event currentEvent)
        {
            if (currentEvent.DateTime <= period.EndUtc)
            {
                if (currentEvent.EventSubType == EventSubtypes.FerryBoardingBegin ||
                    currentEvent.EventSubType == EventSubtypes.FerryBoardingEnd ||
                    currentEvent.EventSubType == EventSubtypes.TrainPassageUnderChannel)
                {
                    // A FerryOrTrainUnknownTime event later in the period clears the flag again,
                    // so the last of these events up to the period end decides.
                    calcValues.hasFerryTrainPassage = true;
                }
                else if (currentEvent.EventSubType == EventSubtypes.FerryOrTrainUnknownTime)
                {
                    calcValues.hasFerryTrainPassage = false;
                }

                // Once either bound of an out-of-scope span is seen, hasOutOfScopeEvent stays true
                // for the period. scopeIsOut follows the most recent begin or end.
                if (currentEvent.EventSubType == EventSubtypes.ControlDeviceNotRequiredBegin)
                {
                    calcValues.hasOutOfScopeEvent = true;
                    calcValues.scopeIsOut = true;
                }

                if (currentEvent.EventSubType == EventSubtypes.ControlDeviceNotRequiredEnd)
                {
                    calcValues.hasOutOfScopeEvent = true;
                    calcValues.scopeIsOut = false;
                }

                // Drive events with the VerificationOrFaultCodes subtype do not count as the
                // driver having driven.
                if (currentEvent.IsDrive &&
                    currentEvent.EventSubType != EventSubtypes.VerificationOrFaultCodes)
                {
                    calcValues.hasDriverDrive = true;
                }
            }

            // Internal VU or card faults count as driving while not out of scope, so a place entry
            // is still demanded when the record may be incomplete.
            if (!calcValues.scopeIsOut)
            {
                if (currentEvent.EventType == EventTypes.Faults || currentEvent.EventType == EventTypes.VuLimits)
                {
                    if (currentEvent.EventSubType == EventSubtypes.FaultingVuInternal ||
                        currentEvent.EventSubType == EventSubtypes.FaultingCardInternal)
                    {
                        calcValues.hasDriverDrive = true;
                    }
                }
            }
        }

        /// <summary>
        /// Only applies when the place-entry check is enabled and the driver drove in the period. A
        /// missing entry at the beginning gives I31 at the period start. A missing entry at the end
        /// gives I32 at the period end, but only when the period ended more than three hours before
        /// the last driver activity in all data. This leaves time for an entry that the data does
        /// not yet contain. The period's PlaceOfEntryBeginDone and PlaceOfEntryEndDone flags record
        /// the outcome for later checks.
        /// </summary>
        private static void AddPlaceEntryInfringements(LawSettings lawSettings, DrivePeriodValues calcValues, int periIdx, TraficActivity period)
        {
            if (lawSettings.addCheckPlaceEntry &&
                calcValues.hasDriverDrive)
            {
                if (!calcValues.placeEntryAtBeginnDone)
                {
                    period.PlaceOfEntryBeginDone = false;

                    // Display times are converted back to UTC to find an event carrying a vehicle
                    // inside the period, which is attached to the infringement as its source.
                    DateTime st = period.Start.ConvertUserToUtcTime(calcValues.TimeZoneInfo);
                    DateTime en = period.End.ConvertUserToUtcTime(calcValues.TimeZoneInfo);

                    var eventWithVehicle = DriverRulesUtils.GetEventWithVehicle(calcValues, st, en);

                    calcValues.AddInfringement(InfringementType.Shiftbook, InfringementNumber.I31_Country_entry_shift_start_missing, period.Start, period.Start, TimeSpan.Zero, 0, eventWithVehicle);
                }
                else
                {
                    period.PlaceOfEntryBeginDone = true;
                }

                if (!calcValues.placeEntryAtEndDone &&
                    calcValues.events.LastDriverActivityTimeOfAllData > DateTime.MinValue)
                {
                    // For example, with the last activity at 20:00 a period ending at 16:30 is
                    // before 17:00 and gets I32, while one ending at 17:30 is too recent and
                    // counts as done. LastDriverActivityTimeOfAllData at MinValue (no activity
                    // known) leaves the end check out.
                    if (period.End <
                        calcValues.events.LastDriverActivityTimeOfAllData.ToDisplaytime(calcValues.DisplayUTC, calcValues.TimeZoneInfo).AddHours(-3))
                    {
                        period.PlaceOfEntryEndDone = false;

                        // The vehicle search runs from the period end to the next period's start,
                        // or one day later for the last period, because the end entry may be made
                        // after the period closes.
                        DateTime en = periIdx + 1 < calcValues.periods.Count ? calcValues.periods[periIdx + 1].Start : period.End.AddDays(1);
                        DateTime st = period.End.ConvertUserToUtcTime(calcValues.TimeZoneInfo);
                        DateTime ent = en.ConvertUserToUtcTime(calcValues.TimeZoneInfo);

                        var eventWithVehicle = DriverRulesUtils.GetEventWithVehicle(calcValues, st, ent);

                        calcValues.AddInfringement(InfringementType.Shiftbook, InfringementNumber.I32_Country_entry_shift_end_missing, period.End, period.End, TimeSpan.Zero, 0, eventWithVehicle);
                        // Returns so that PlaceOfEntryEndDone stays false. Every other path
                        // through this block falls through and marks it true.
                        return;
                    }
                }
                period.PlaceOfEntryEndDone = true;
            }
        }

        /// <summary>
        /// Raises I24 when the GNSS country differed from the tachograph's place entry and either
        /// no border distance is known or the distance is above the configured tolerance. For
        /// example, with a tolerance of 5, a distance of 3.2 is taken as a border effect and
        /// skipped, while 7 is reported. Only the last mismatch of the period is stored, so at most
        /// one I24 per period.
        /// </summary>
        private static void AddPlaceOfEntryDifferentFromGpsInfringement(DrivePeriodValues calcValues)
        {
            if (calcValues.LawSettings.CheckDriverPlaceOfEntryAgainsGps && calcValues.PlaceEntryDiffersInfo != null)
            {
                if (calcValues.PlaceEntryDiffersInfo.PlaceEntryDiffers)
                {
                    if (!calcValues.PlaceEntryDiffersInfo.ShortestDistanceToBorder.HasValue ||
                        calcValues.PlaceEntryDiffersInfo.ShortestDistanceToBorder.Value > calcValues.LawSettings.CheckDriverPlaceOfEntryAgainsGpsTolerance)
                    {
                        Infringement infri = calcValues.AddInfringement(
                                                InfringementType.Gnss,
                                                InfringementNumber.I24_Country_entry_different_from_gps_position,
                                                calcValues.PlaceEntryDiffersInfo.CauseEvent.DateTime.ToDisplaytime(calcValues.DisplayUTC, calcValues.TimeZoneInfo),
                                                calcValues.PlaceEntryDiffersInfo.CauseEvent.DateTime.ToDisplaytime(calcValues.DisplayUTC, calcValues.TimeZoneInfo),
                                                TimeSpan.Zero,
                                                0,
                                                calcValues.PlaceEntryDiffersInfo.CauseEvent);
                        // PlaceEntryInfo is a DataContract, so Json.NET writes only its DataMember
                        // properties. CauseEvent is left out of the text.
                        infri.AdditionalText = JsonConvert.SerializeObject(calcValues.PlaceEntryDiffersInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Raises I33 at the time of the first event of the vehicle stint that lacked a check,
        /// converted with the time zone and tagged with that event's source. Nothing is added when
        /// the departure check setting is off.
        /// </summary>
        private static void AddDepartureCheckInfringement(LawSettings lawSettings, DrivePeriodValues calcValues, Event eventWithVehicle)
        {
            if (lawSettings.addCheckDeparture)
            {
                var activityEventTimeDisplayed = eventWithVehicle.DateTime.ConvertUtcToUserTime(calcValues.TimeZoneInfo);

                calcValues.AddInfringement(InfringementType.Shiftbook,
                                                    InfringementNumber.I33_Vehicle_check_before_departure_missing,
                                                    activityEventTimeDisplayed,
                                                    activityEventTimeDisplayed, TimeSpan.Zero, 0, eventWithVehicle);
            }
        }

        /// <summary>
        /// Works in four steps. It sums the period's drive time, works out the day's limit from the
        /// weekly count of extended days and any drive-home allowance, and compares the two, giving
        /// an excess infringement or an optional warning. It then corrects for a period whose
        /// extension falls in a new week and adds the finished infringement. The drive-home
        /// allowance needs a neighbouring national weekly rest, a period start on or after
        /// MobilitypackStart, and a law not excluded.
        /// </summary>
        private static void CalcExcessDailyDriveInfringement(DrivePeriodValues calcValues, TraficActivity peri)
        {
            DateTime periStartWeek = peri.Start.WeekStart();
            bool driverIsAllowedExtraTimeToDriveHome = peri.NeighbourWeeklyRest != null
                                                        && !peri.NeighbourWeeklyRest.IsInternational
                                                        && peri.Start >= calcValues.LawSettings.MobilitypackStart
                                                        && !LawsMobilityPackageDoesntApplyTo.Contains(calcValues.LawSettings.Law);

            TimeSpan totalDriveTime = TimeSpan.Zero;
            TimeSpan pausTime = TimeSpan.Zero;
            DateTime? moreThan9HoursStart;
            DateTime? moreThan10HoursStart;
            bool expandedDriveTime;
            TimeSpan? driveTimeUntilLastPauseBigEnough;
            CalcPeriodDriveTime(calcValues, peri, out totalDriveTime, out pausTime, out moreThan9HoursStart, out moreThan10HoursStart, out expandedDriveTime, periStartWeek, driverIsAllowedExtraTimeToDriveHome, out driveTimeUntilLastPauseBigEnough);


            TimeSpan allowedAdditionalWeeklyTime;
            // Also returns the extra drive-home time granted, which separates a real excess from a
            // warning that only used the extension.
            TimeSpan dayTotalAllowedDriveTime = GetDayTotalAllowedDriveTime(calcValues, peri, totalDriveTime, driveTimeUntilLastPauseBigEnough, expandedDriveTime, driverIsAllowedExtraTimeToDriveHome, out allowedAdditionalWeeklyTime);

            Infringement infriDT = null;
            // Infringement start is the moment the limit was crossed, not the period start. The
            // search can return null, and then no excess infringement is made.
            if (totalDriveTime > dayTotalAllowedDriveTime)
            {
                DateTime? infringementStart = GetDailyDriveTimeInfringementStart(calcValues, peri, dayTotalAllowedDriveTime);

                if (infringementStart.HasValue)
                {
                    infriDT = CreateExcessDailyDriveTimeInfringement(calcValues, peri, totalDriveTime, infringementStart.Value, driverIsAllowedExtraTimeToDriveHome, dayTotalAllowedDriveTime, allowedAdditionalWeeklyTime);
                }
            }
            else if (calcValues.LawSettings.CheckWarningInfringementForProlongationOfDriveTime)
            {
                // The limit without the drive-home extra. For example, an allowed 11 h made of 10
                // h plus 1 h extra gives 10 h, and 10 h 20 min of driving gives a warning with
                // Overtime2 of 20 min. Without an extra the two limits are equal and this branch
                // cannot warn.
                var prolongationPossibleDriveTime = dayTotalAllowedDriveTime - allowedAdditionalWeeklyTime;
                if (totalDriveTime > prolongationPossibleDriveTime)
                {
                    DateTime? infringementStart = GetDailyDriveTimeInfringementStart(calcValues, peri, prolongationPossibleDriveTime);

                    if (infringementStart.HasValue)
                    {
                        var infringement = GetDailyDriveTimeInfringement(calcValues, peri, InfringementNumber.NearToOverPeriodeDriveTime, totalDriveTime, infringementStart.Value, dayTotalAllowedDriveTime);
                        infringement.Infrikind = InfringementKind.warning;
                        infringement.Overtime2 = totalDriveTime - prolongationPossibleDriveTime;
                        infringement.InjuryValue = infringement.Overtime2; // for better sorting in Fahrerbericht
                        calcValues.CalcDefinition.SetInfringementAmount(infringement);
                        calcValues.InfringementList.Add(infringement);

                    }
                }
            }

            // Runs even when no infringement was created, because it also keeps the first and
            // second extended drive times and may move weekStart.
            CorrectionForWeekChangeForExcessDailyDriveInfringement(calcValues, expandedDriveTime, totalDriveTime, moreThan9HoursStart, moreThan10HoursStart, ref infriDT);

            // The null-conditional makes the test false for a null infringement. An infringement
            // whose start was set to MinValue during the week correction is also dropped.
            if (infriDT?.Start > DateTime.MinValue)
            {
                infriDT.BigPausTime = pausTime;
                infriDT.Overtime = totalDriveTime;
                infriDT.CountOcurrences = calcValues.weeklyLongDriveTimes;
                infriDT.setInuryValue(calcValues.LawSettings);
                calcValues.CalcDefinition.SetInfringementAmount(infriDT);
                calcValues.InfringementList.Add(infriDT);
            }

            // The scheduler's remaining extended-day count is only updated when this period is in
            // the same week as the latest data. For example, 1 extension done leaves 1. Three done
            // gives -1.
            if (calcValues.weekStart == calcValues.scheduler.lastDataTime.WeekStart())
            {
                calcValues.scheduler.dailyDriveCountDone = calcValues.weeklyLongDriveTimes;
                calcValues.scheduler.dailyDriveCountRest = 2 - calcValues.scheduler.dailyDriveCountDone;
            }
        }

        /// <summary>
        /// When this period extended the day, stores its total as the first or second extended
        /// drive time of the week, which later feeds an I3 infringement. If the moment the driver
        /// passed the ordinary limit falls in a later week than weekStart, the counter restarts at
        /// 1 in that week. An I3 or I45 for this period is then turned into I2 if the drive passed
        /// the maximum, or dropped otherwise.
        /// </summary>
        private static void CorrectionForWeekChangeForExcessDailyDriveInfringement(DrivePeriodValues calcValues, bool expandedDriveTime, TimeSpan totalDriveTime, DateTime? moreThan9HoursStart, DateTime? moreThan10HoursStart, ref Infringement infriDT)
        {
            if (expandedDriveTime)
            {
                switch (calcValues.weeklyLongDriveTimes)
                {
                    case 1:
                        calcValues.Morethan9hFirstTime = totalDriveTime;
                        break;
                    case 2:
                        calcValues.Morethan9hSecondTime = totalDriveTime;
                        break;
                }
            }

            // For example, a period starting late on the last evening of a week whose ninth
            // driving hour is reached after midnight belongs, for the count, to the new week.
            if (moreThan9HoursStart.HasValue && calcValues.weekStart != moreThan9HoursStart.Value.WeekStart())
            {
                //new Week
                calcValues.weeklyLongDriveTimes = 1;
                calcValues.weekStart = moreThan9HoursStart.Value.WeekStart();

                if (infriDT != null)
                {
                    if ((infriDT.Number == InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests) ||
                    (infriDT.Number == InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests))
                    {
                        if (totalDriveTime > calcValues.LawSettings.PeriodeDriveTimeMax)
                        {
                            infriDT.Number = InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests;
                            infriDT.Over = 10;
                            // I2 starts at the moment the maximum was passed. Without that moment
                            // the start is MinValue and the caller skips the infringement.
                            infriDT.Start = moreThan10HoursStart.HasValue ? moreThan10HoursStart.Value : DateTime.MinValue;
                        }
                        else
                        {
                            // The extension moves to the new week, where it is the first, so no
                            // infringement remains for it.
                            infriDT = null;
                            calcValues.Morethan9hFirstTime = totalDriveTime;
                            calcValues.Morethan9hSecondTime = TimeSpan.Zero;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums the period's drive time by activities whose UTC start lies in [period start, period
        /// end). Out-of-scope drive is left out unless IgnoreOutOfScopeTreatment is set. Alongside
        /// it tracks the longest pause, the drive total at the last long enough pause, and the
        /// moments the ordinary and maximum limits were crossed. It also updates the weekly
        /// extension counter and the scheduler's last-day values. The first crossing of the
        /// ordinary limit counts the period once as an extended day.
        /// </summary>
        private static void CalcPeriodDriveTime(DrivePeriodValues calcValues, TraficActivity peri, out TimeSpan totalDriveTime, out TimeSpan pauseTime, out DateTime? moreThan9HoursStart, out DateTime? moreThan10HoursStart, out bool expandedDriveTime, DateTime periStartWeek, bool driverIsAllowedExtraTimeToDriveHome, out TimeSpan? driveTimeUntilLastPauseBigEnough)
        {
            driveTimeUntilLastPauseBigEnough = null;
            pauseTime = TimeSpan.Zero;
            expandedDriveTime = false;
            moreThan9HoursStart = null;
            moreThan10HoursStart = null;
            totalDriveTime = TimeSpan.Zero;
            TimeSpan possibleDriveTime = calcValues.LawSettings.PeriodeDriveTimeOrdinary;
            // Fewer than two extended days so far this week allow the maximum. From the third on,
            // only the ordinary limit is open before a qualifying pause.
            if (calcValues.weeklyLongDriveTimes < 2)
            {
                possibleDriveTime = calcValues.LawSettings.PeriodeDriveTimeMax;
            }
            foreach (var driv in calcValues.drive)
            {
                if (driv.StartUtc < peri.StartUtc)
                {
                    continue;
                }
                if (driv.StartUtc >= peri.EndUtc)
                {
                    break;
                }
                if (driv.Activity == TraficActivity.enumActivity.Drive)
                {
                    if (!driv.OutOfScope || calcValues.LawSettings.IgnoreOutOfScopeTreatment)
                    {
                        totalDriveTime = totalDriveTime + driv.Duration;
                    }
                }
                if (driv.Activity == TraficActivity.enumActivity.Paus)
                {
                    var pause = driv.Duration;
                    // Only a pause of at least the configured minimum, taken while the drive so
                    // far is still within the open limit, can later grant the 2-hour drive-home
                    // extra. The last such pause wins.
                    if (driverIsAllowedExtraTimeToDriveHome
                        && pause >= calcValues.LawSettings.MinimumUninterruptedPauseBeforeAllowingAdditionalDriveTime
                        && totalDriveTime <= possibleDriveTime)
                    {
                        driveTimeUntilLastPauseBigEnough = totalDriveTime; // but shorter than possible time without paus
                    }
                    if (pause > pauseTime)
                    {
                        pauseTime = driv.Duration;
                    }
                }
                // The first activity of a period in a later week than weekStart clears the weekly
                // counter and the stored extension times. Periods with no drive activities in
                // range do not trigger this reset.
                if (calcValues.weekStart < periStartWeek)
                { // new week reset daily counter
                    calcValues.weeklyLongDriveTimes = 0;
                    calcValues.weekStart = periStartWeek;
                    calcValues.Morethan9hFirstTime = TimeSpan.Zero;
                    calcValues.Morethan9hSecondTime = TimeSpan.Zero;
                }
                // Overwritten on each activity, so the scheduler keeps the figures of the period's
                // last activity. The extension count is copied before this activity's possible
                // increment.
                calcValues.scheduler.lastDayDrive = totalDriveTime;
                calcValues.scheduler.lastLongDriveCount = calcValues.weeklyLongDriveTimes;
                if (totalDriveTime > calcValues.LawSettings.PeriodeDriveTimeOrdinary)
                {
                    if (!expandedDriveTime)
                    {
                        calcValues.weeklyLongDriveTimes++;
                        expandedDriveTime = true;
                        // The crossing moment is worked back from the activity's end. For example,
                        // an activity 13:00–15:00 that lifts the total from 8 h to 10 h with a 9 h
                        // limit gives 15:00 − 10 h + 9 h = 14:00, then one minute is added to make
                        // 14:01.
                        moreThan9HoursStart = driv.End - totalDriveTime + calcValues.LawSettings.PeriodeDriveTimeOrdinary;
                        moreThan9HoursStart = moreThan9HoursStart.Value.AddMinutes(1);
                    }
                    if (totalDriveTime > calcValues.LawSettings.PeriodeDriveTimeMax)
                    {
                        if (!moreThan10HoursStart.HasValue)
                        {
                            // Same back-calculation for the maximum. With the example above and a
                            // 10 h maximum, 15:00 − 10 h + 10 h = 15:00, with no added minute.
                            moreThan10HoursStart = driv.End - totalDriveTime + calcValues.LawSettings.PeriodeDriveTimeMax;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Repeats the summation of CalcPeriodDriveTime and returns the moment the given limit was
        /// first passed. For example, a 10 h limit with an activity 14:00–16:00 lifting the total
        /// from 9 h to 11 h gives 16:00 − 11 h + 10 h = 15:00. Returns null when the limit is never
        /// passed by counted drive.
        /// </summary>
        private static DateTime? GetDailyDriveTimeInfringementStart(DrivePeriodValues calcValues, TraficActivity peri, TimeSpan dayTotalAllowedDriveTime)
        {
            DateTime? start = null;
            TimeSpan totalDriveTime = TimeSpan.Zero;
            foreach (var driv in calcValues.drive)
            {
                if (driv.StartUtc < peri.StartUtc)
                {
                    continue;
                }
                if (driv.StartUtc >= peri.EndUtc)
                {
                    break;
                }
                if (driv.Activity == TraficActivity.enumActivity.Drive)
                {
                    if (!driv.OutOfScope || calcValues.LawSettings.IgnoreOutOfScopeTreatment)
                    {
                        totalDriveTime += driv.Duration;
                    }
                }
                if (totalDriveTime > dayTotalAllowedDriveTime)
                {
                    start = driv.End - totalDriveTime + dayTotalAllowedDriveTime;
                    break;
                }
            }
            return start;
        }

        /// <summary>
        /// Starts from the ordinary limit. It grants the maximum while fewer than two days were
        /// extended, or when this period is itself the second. With the drive-home allowance, 2 h
        /// extra are added when the period used a qualifying pause, the next weekly rest maps to a
        /// full or full holiday weekly rest, and no more than 2 h were driven after that pause.
        /// Otherwise 1 h is added. The extra is stored per week, and the last period of the week
        /// wins.
        /// </summary>
        private static TimeSpan GetDayTotalAllowedDriveTime(DrivePeriodValues calcValues, TraficActivity peri, TimeSpan totalDriveTime, TimeSpan? driveTimeUntilLastPauseBigEnough, bool expandedDriveTime, bool driverIsAllowedExtraTimeToDriveHome, out TimeSpan allowedAdditionalWeeklyTime)
        {
            TimeSpan dayTotalAllowedDriveTime = calcValues.LawSettings.PeriodeDriveTimeOrdinary;
            // For example, with counter 2 and expandedDriveTime true, this is the second extended
            // day and gets the maximum. A third extended day has counter 3 and falls back to the
            // ordinary limit.
            if (calcValues.weeklyLongDriveTimes < 2 || (calcValues.weeklyLongDriveTimes == 2 && expandedDriveTime))
            {
                dayTotalAllowedDriveTime = calcValues.LawSettings.PeriodeDriveTimeMax;
            }

            allowedAdditionalWeeklyTime = TimeSpan.Zero;
            // A period whose end place entry was never judged has a null flag and counts as done.
            // One judged as missing gets no drive-home extra.
            if (driverIsAllowedExtraTimeToDriveHome && (peri.PlaceOfEntryEndDone ?? true))
            {
                if (driveTimeUntilLastPauseBigEnough.HasValue && peri.NeighbourWeeklyRest.MappedWeeklyRest != null && (peri.NeighbourWeeklyRest.MappedWeeklyRest.itype == RestTime.RestType.FullWeekly || peri.NeighbourWeeklyRest.MappedWeeklyRest.itype == RestTime.RestType.FullHolidayWeekly))
                {
                    // For example, 11 h 30 min total with 10 h before the qualifying pause leaves
                    // 1 h 30 min ≤ 2 h, so 2 h extra. 12 h 30 min total leaves 2 h 30 min, so only
                    // 1 h.
                    if (totalDriveTime - driveTimeUntilLastPauseBigEnough.Value <= TimeSpan.FromHours(2))
                    {
                        allowedAdditionalWeeklyTime = TimeSpan.FromHours(2);
                    }
                    else
                    {
                        allowedAdditionalWeeklyTime = TimeSpan.FromHours(1);
                    }
                }
                else
                {
                    allowedAdditionalWeeklyTime = TimeSpan.FromHours(1);
                }
                dayTotalAllowedDriveTime += allowedAdditionalWeeklyTime;

                if (!calcValues.WeekAllowedAdditionalTime.ContainsKey(calcValues.weekStart))
                {
                    calcValues.WeekAllowedAdditionalTime.Add(calcValues.weekStart, allowedAdditionalWeeklyTime);
                }
                else
                {
                    calcValues.WeekAllowedAdditionalTime[calcValues.weekStart] = allowedAdditionalWeeklyTime;
                }
            }
            return dayTotalAllowedDriveTime;
        }

        /// <summary>
        /// Picks the infringement kind. A drive-home case is always I45, with the granted extra in
        /// Overtime2. Otherwise a third or later extended day is I3 and carries the first two
        /// extended drive times. A first or second extended day only gives I2 when the maximum
        /// itself was passed. In any other case null is returned and nothing is reported.
        /// </summary>
        private static Infringement CreateExcessDailyDriveTimeInfringement(DrivePeriodValues calcValues, TraficActivity period, TimeSpan driveTime, DateTime infringementStart, bool driverIsAllowedExtraTimeToDriveHome, TimeSpan dayTotalAllowedDriveTime, TimeSpan allowedExtraTime)
        {
            Infringement infriDT = null;
            if (driverIsAllowedExtraTimeToDriveHome)
            {
                infriDT = GetDailyDriveTimeInfringement(calcValues, period, InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests, driveTime, infringementStart, dayTotalAllowedDriveTime);
                infriDT.Overtime2 = allowedExtraTime;
            }
            else
            {
                if (calcValues.weeklyLongDriveTimes >= 3)
                {
                    infriDT = GetDailyDriveTimeInfringement(calcValues, period, InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests, driveTime, infringementStart, dayTotalAllowedDriveTime);
                    infriDT.firstMoreThan9h = calcValues.Morethan9hFirstTime;
                    infriDT.secondMoreThan9h = calcValues.Morethan9hSecondTime;
                }
                else if ((calcValues.weeklyLongDriveTimes == 2) || (calcValues.weeklyLongDriveTimes == 1))
                {
                    if (driveTime > calcValues.LawSettings.PeriodeDriveTimeMax)
                    {
                        infriDT = GetDailyDriveTimeInfringement(calcValues, period, InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests, driveTime, infringementStart, dayTotalAllowedDriveTime);
                    }
                }
            }
            return infriDT;
        }

        /// <summary>
        /// Common shape of the daily drive infringements. The span runs from the moment the limit
        /// was passed to the period end. The overtime field holds the total drive, the count holds
        /// the week's extension count, and Over holds the applied limit in hours, for example 10.0
        /// or 11.0.
        /// </summary>
        private static Infringement GetDailyDriveTimeInfringement(DrivePeriodValues calcValues, TraficActivity period, InfringementNumber number, TimeSpan driveTime, DateTime infringementStart, TimeSpan dayTotalAllowedDriveTime)
        {
            return new Infringement(InfringementType.DailyInfringement, number, infringementStart, period.End, driveTime, calcValues.weeklyLongDriveTimes)
                        {
                            OutOfScope = calcValues.hasOutOfScopeEvent,
                            CombinedTrafficFlag = calcValues.hasFerryTrainPassage,
                            Drived = calcValues.hasDriverDrive,
                            PeriStart = period.Start,
                            PeriEnd = period.End,
                            Over = (float)dayTotalAllowedDriveTime.TotalHours
                        };
        }

        /// <summary>
        /// The drive list of the period is first merged into runs of drive, pause and work, then
        /// judged by the method tied to the law. Laws not listed in the switch get no
        /// continuous-driving check.
        /// </summary>
        private static void CalcExcessContinuousDrivingInfringement(DrivePeriodValues calcValues, TraficActivity peri)
        {
            List<TraficActivity> simplifiedActivities = CreateSimplifiedActivitiesList(calcValues, peri);

            switch (calcValues.LawSettings.Law)
            {
                case Laws.EU_561_2006: // EU drivebreak calc also with default setting
                case Laws.AETR:
                case Laws.EU_GB:
                case Laws.EcEu:
                case Laws.SwitzerlandDGGev:
                case Laws.ChangeEuDe:
                case Laws.ContinuousDriveEuropeLuxembourg:
                case Laws.ContinuousDriveSwitzerlandEuropeLuxembourg:
                case Laws.ContinuousDriveSwitzerlandGermany:
                case Laws.TransportSeoi:
                    calcValues.InfringementList.AddRange(GetContinuousDrivingInfringementEU561(calcValues, simplifiedActivities));
                    break;

                case Laws.EuPayrollVerif:
                case Laws.FrancePayrollVerification:
                case Laws.Ard:
                case Laws.ChangeApoArAetr:
                case Laws.ChangeAetrAr:
                    calcValues.InfringementList.AddRange(GetContinuousDrivingInfringementARVandAETR(calcValues, simplifiedActivities));
                    break;

                case Laws.SwitzerlandAetr:
                    calcValues.InfringementList.AddRange(GetContinuousDrivingInfringementFPVOiVEU561_DE_LB3m(calcValues, simplifiedActivities, peri));
                    break;

                case Laws.ArafpVerification:
                    calcValues.InfringementList.AddRange(GetContinuousDrivingInfringementFPVOiVEU561_DE_LB3p(calcValues, simplifiedActivities, peri));
                    break;          
            }
        }

        /// <summary>
        /// Runs the strict and, when configured, the less strict continuous-driving scans, then
        /// stamps every result with the period flags, injury value and amount.
        /// </summary>
        private static List<Infringement> GetContinuousDrivingInfringementEU561(DrivePeriodValues calcValues, List<TraficActivity> simplifiedActivities)
        {
            List<Infringement> retInfrList = ContinuousDrivingValbezo(simplifiedActivities, calcValues);
            foreach (Infringement infr in retInfrList)
            {
                infr.OutOfScope = calcValues.hasOutOfScopeEvent;
                infr.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                infr.setInuryValue(calcValues.LawSettings);
                calcValues.CalcDefinition.SetInfringementAmount(infr);
            }
            return retInfrList;
        }

        /// <summary>
        /// Judges each stretch of 270 minutes of driving. It passes when, since the last reset,
        /// there was one pause of at least 30 minutes, two of at least 20, or three of at least 15,
        /// counting only pauses after some driving. A 30-minute pause counts in all three tallies.
        /// Otherwise an InsufficientPausesAfter3_5Hours infringement covers drive start to the
        /// current drive run. Its text lists every pause of 12 minutes or more, and its injury
        /// value is the shortfall of the nearest pattern.
        /// </summary>
        private static List<Infringement> GetContinuousDrivingInfringementFPVOiVEU561_DE_LB3p(DrivePeriodValues calcValues,
            List<TraficActivity> simplifiedActivities, TraficActivity peri)
        {
            List<Infringement> infrCont = new List<Infringement>();

            int pausesOver15Minutes = 0;
            int pausesOver20Minutes = 0;
            int pausesOver30Minutes = 0;
            DateTime lastPauseOver15MinutesEnd = DateTime.MinValue;
            DateTime lastPauseOver20MinutesEnd = DateTime.MinValue;
            DateTime lastPauseOver30MinutesEnd = DateTime.MinValue;
            DateTime driveStart = peri.Start;
            DateTime nextDriveStart = peri.Start;
            TimeSpan driveTime = TimeSpan.Zero;
            string pauseMinutesText = "";
            int missingMinutesFor15 = 0;
            int missingMinutesFor20 = 0;
            int missingMinutesFor30 = 30;

            for (int i = 0; i < simplifiedActivities.Count; i++)
            {
                var trafActivity = simplifiedActivities.Get(i);
                if (trafActivity.Activity == TraficActivity.enumActivity.SimplifiedPause && driveTime > TimeSpan.Zero)
                {
                    if (trafActivity.Duration >= TimeSpan.FromMinutes(30))
                    {
                        pausesOver30Minutes++;
                        lastPauseOver30MinutesEnd = trafActivity.End;
                    }
                    if (trafActivity.Duration >= TimeSpan.FromMinutes(20))
                    {
                        pausesOver20Minutes++;
                        lastPauseOver20MinutesEnd = trafActivity.End;
                    }
                    if (trafActivity.Duration >= TimeSpan.FromMinutes(15))
                    {
                        pausesOver15Minutes++;
                        lastPauseOver15MinutesEnd = trafActivity.End;
                    }
                    // pauseMinutesText, missingMinutesFor15 and missingMinutesFor20 grow over the
                    // whole period and are not cleared after an infringement. missingMinutesFor30
                    // keeps only the shortfall of the latest 12-to-29-minute pause.
                    if (trafActivity.Duration >= TimeSpan.FromMinutes(12))
                    {
                        if (trafActivity.Duration.TotalMinutes < 15)
                        {
                            missingMinutesFor15 += 15 - (int)trafActivity.Duration.TotalMinutes;
                        }
                        if (trafActivity.Duration.TotalMinutes < 20)
                        {
                            missingMinutesFor20 += 20 - (int)trafActivity.Duration.TotalMinutes;
                        }
                        if (trafActivity.Duration.TotalMinutes < 30)
                        {
                            missingMinutesFor30 = 30 - (int)trafActivity.Duration.TotalMinutes;
                        }
                        if (pauseMinutesText != "")
                        {
                            pauseMinutesText += ",";
                        }
                        pauseMinutesText += trafActivity.Duration.TotalMinutes.ToString();
                    }
                }
                else if (trafActivity.Activity == TraficActivity.enumActivity.SimplifiedDrive)
                {
                    driveTime += trafActivity.Duration;
                    // On a pass, driving restarts with the run that crossed 270 minutes, so its
                    // full length counts toward the next stretch. After an infringement the count
                    // restarts at zero.
                    if (driveTime >= TimeSpan.FromMinutes(270))
                    {
                        if (pausesOver30Minutes >= 1 || pausesOver20Minutes >= 2 || pausesOver15Minutes >= 3)
                        {
                            pausesOver15Minutes = 0;
                            pausesOver20Minutes = 0;
                            pausesOver30Minutes = 0;
                            driveTime = trafActivity.Duration;
                        }
                        else
                        {
                            var cont = new Infringement(InfringementType.DailyInfringement, InfringementNumber.InsufficientPausesAfter3_5Hours, driveStart, trafActivity.End, driveTime, 0);
                            if (pauseMinutesText == "")
                            {
                                pauseMinutesText = "0";
                            }
                            cont.AdditionalText = pauseMinutesText;
                            // For example, pauses of 12 and 14 minutes give missing-for-30 = 16,
                            // and the 20- and 15-minute tallies are zero, so the injury value is
                            // 16 minutes. With one 20-minute pause it is the 20-minute shortfall.
                            // With two pauses of at least 15 minutes it is the 15-minute
                            // shortfall.
                            cont.InjuryValue = TimeSpan.FromMinutes(missingMinutesFor30);
                            if (pausesOver20Minutes == 1)
                            {
                                cont.InjuryValue = TimeSpan.FromMinutes(missingMinutesFor20);
                            }
                            else if (pausesOver15Minutes == 2)
                            {
                                cont.InjuryValue = TimeSpan.FromMinutes(missingMinutesFor15);
                            }
                            calcValues.CalcDefinition.SetInfringementAmount(cont);
                            infrCont.Add(cont);

                            // The next stretch starts at the end of the latest qualifying pause
                            // after the current start. The 15-minute end is tested last and is
                            // never earlier than the 20- or 30-minute ends, so it decides whenever
                            // one exists. With no qualifying pause the start stays as before.
                            if (lastPauseOver30MinutesEnd > driveStart)
                            {
                                nextDriveStart = lastPauseOver30MinutesEnd;
                            }
                            if (lastPauseOver20MinutesEnd > driveStart)
                            {
                                nextDriveStart = lastPauseOver20MinutesEnd;
                            }
                            if (lastPauseOver15MinutesEnd > driveStart)
                            {
                                nextDriveStart = lastPauseOver15MinutesEnd;
                            }
                            driveStart = nextDriveStart;
                            pausesOver15Minutes = 0;
                            pausesOver20Minutes = 0;
                            pausesOver30Minutes = 0;
                            driveTime = TimeSpan.Zero;
                        }
                    }
                }
            }
            return infrCont;
        }

        /// <summary>
        /// Takes the period as a whole: all drive runs are summed, and all pauses of at least
        /// MinimalDrivePause are summed. The last list entry is left out, which is the 47-minute
        /// pause CreateSimplifiedActivitiesList appends. I28 is raised over the whole period when
        /// pauses come to less than one sixth of the drive. For example, 540 minutes of driving
        /// needs 90 minutes of pauses, and 75 minutes gives I28 with Overtime2 of 75 minutes.
        /// </summary>
        private static List<Infringement> GetContinuousDrivingInfringementFPVOiVEU561_DE_LB3m(DrivePeriodValues calcValues,
            List<TraficActivity> simplifiedActivities, TraficActivity peri)
        {
            List<Infringement> infrCont = new List<Infringement>();

            TimeSpan driveUntilPauseMoreThanSevenAndAHalfHours = TimeSpan.Zero;
            TimeSpan totalPausOver15minutes = TimeSpan.Zero;

            for (int i = 0; i < simplifiedActivities.Count - 1; i++)
            {
                var trafActivity = simplifiedActivities.Get(i);
                if (trafActivity.Activity == TraficActivity.enumActivity.SimplifiedPause
                    && trafActivity.Duration >= calcValues.LawSettings.MinimalDrivePause)
                {
                    totalPausOver15minutes += trafActivity.Duration;
                }
                else if (trafActivity.Activity == TraficActivity.enumActivity.SimplifiedDrive)
                {
                    driveUntilPauseMoreThanSevenAndAHalfHours += trafActivity.Duration;
                }
            }
            TimeSpan allowedAmountOfTotalPausOver15minutesAfterExcessDriveTime = TimeSpan.FromMinutes(driveUntilPauseMoreThanSevenAndAHalfHours.TotalMinutes / 6); //3 min for every 18min
            if (totalPausOver15minutes < allowedAmountOfTotalPausOver15minutesAfterExcessDriveTime)
            {
                var cont = new Infringement(InfringementType.DailyInfringement, InfringementNumber.I28_Drive_pauses_insufficient, peri.Start, peri.End, driveUntilPauseMoreThanSevenAndAHalfHours,0);
                cont.Overtime2 = totalPausOver15minutes;
                cont.setInuryValue(calcValues.LawSettings);
                calcValues.CalcDefinition.SetInfringementAmount(cont);
                infrCont.Add(cont);
            }
            return infrCont;
        }

        /// <summary>
        /// State machine over the merged runs. lastCheckedFromIndex is the start of the current
        /// drive block, lastMinusIndex the drive run where the block first passed
        /// DrivetimeWithoutPause, and stopCheckWorkTime marks a block already over the limit whose
        /// split pauses fell short, waiting for a pause that closes it. A long pause ends the
        /// block. If the limit was not passed, or split pauses of at least SmalPause add up to
        /// DrivePause, the block is recorded as used. Otherwise the scan rewinds and later raises
        /// I7 once a closing pause appears.
        /// </summary>
        private static List<Infringement> GetContinuousDrivingInfringementARVandAETR(DrivePeriodValues calcValues, List<TraficActivity> simplifiedActivities)
        {
            List<Infringement> infrCont = new List<Infringement>();
            int lastCheckedFromIndex = 0;
            bool stopCheckWorkTime = false;
            int lastMinusIndex = -1;
            TimeSpan pausTime = TimeSpan.Zero;
            TimeSpan driveTime = TimeSpan.Zero;
            TimeSpan totalPausTimeSmalPaus = TimeSpan.Zero;

            int i = 0;
            while (i < simplifiedActivities.Count)
            {
                var trafActivity = simplifiedActivities.Get(i);
                if (trafActivity.Activity == TraficActivity.enumActivity.SimplifiedPause)
                {
                    // A block that starts with a pause moves its start past that pause, so blocks
                    // begin with drive or work. The last index is kept so that lookups by
                    // lastCheckedFromIndex stay inside the list.
                    if (lastCheckedFromIndex == i && i < simplifiedActivities.Count - 1)
                    {
                        lastCheckedFromIndex = i + 1;
                    }
                    TimeSpan checkTime = calcValues.LawSettings.DrivePause;
                    // Ard and ChangeAetrAr need one uninterrupted 45-minute pause to end a block.
                    // Other laws use the DrivePause setting.
                    if (calcValues.LawSettings.Law == Laws.Ard || calcValues.LawSettings.Law == Laws.ChangeAetrAr)
                    {
                        checkTime = TimeSpan.FromMinutes(45);
                    }
                    if (trafActivity.Duration >= checkTime)
                    {
                        if (stopCheckWorkTime)
                        {
                            TraficActivity endOfDrive = simplifiedActivities.Get(lastMinusIndex);
                            TraficActivity lastSmalPaus = simplifiedActivities.Get(lastCheckedFromIndex);
                            // Back-calculates when the limit was passed: pausTime holds the drive
                            // counted up to and including the run at lastMinusIndex. For example,
                            // with a 4 h 30 min limit and 4 h 50 min ending at 13:00, 13:00 − 4 h
                            // 50 min + 4 h 30 min = 12:40.
                            DateTime endOfDrivingTime = endOfDrive.EndUtc - pausTime + calcValues.LawSettings.DrivetimeWithoutPause; // calc the (Beginn 4. oder 4,5 Std.)
                            DateTime endOfSimpPeriodTime;
                            if (i > 0)
                            {
                                endOfSimpPeriodTime = simplifiedActivities.Get(i - 1).EndUtc;
                            }
                            else
                            {
                                endOfSimpPeriodTime = trafActivity.StartUtc;
                            }

                            // The reported drive time is taken again from the raw drive list
                            // between the block start and the end of the run before the closing
                            // pause, not from the merged runs.
                            driveTime = DurationCalculation.DurationUtc(calcValues.drive, TraficActivity.enumActivity.Drive, lastSmalPaus.StartUtc, endOfSimpPeriodTime);
                            Infringement retInfriContDri = new Infringement(InfringementType.DailyInfringement, InfringementNumber.I7_Too_much_drive_without_pause,
                                                endOfDrivingTime.ToDisplaytime(calcValues.DisplayUTC, calcValues.TimeZoneInfo), endOfSimpPeriodTime.ToDisplaytime(calcValues.DisplayUTC, calcValues.TimeZoneInfo), driveTime,0);
                            retInfriContDri.DrivingPeriStart = lastSmalPaus.Start;
                            List<TraficActivity> threeBiggestSimplifiedPauses = ThreeBiggestSimplifiedPauses(simplifiedActivities, calcValues, lastCheckedFromIndex, i - 1);
                            retInfriContDri.Overtime2 = threeBiggestSimplifiedPauses.Get(0).Duration;
                            retInfriContDri.Overtime3 = threeBiggestSimplifiedPauses.Get(1).Duration;
                            retInfriContDri.Overtime4 = threeBiggestSimplifiedPauses.Get(2).Duration;
                            // restTimes lists the block's pauses of at least 10 minutes, and
                            // MaxRestDuration is the longest of them, or null when there are none.
                            retInfriContDri.restTimes = AllSimplifiedPauses(simplifiedActivities, lastCheckedFromIndex, i - 1, 10, calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                            retInfriContDri.MaxRestDuration = retInfriContDri.restTimes.DefaultIfEmpty().Max(x => x?.Duration);
                            retInfriContDri.OutOfScope = calcValues.hasOutOfScopeEvent;
                            retInfriContDri.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                            retInfriContDri.Over = 4.5f;
                            retInfriContDri.setInuryValue(calcValues.LawSettings);
                            calcValues.CalcDefinition.SetInfringementAmount(retInfriContDri);
                            infrCont.Add(retInfriContDri);
                            // The block-start run object itself is retyped to None, cut to end at
                            // the closing pause and stored as the used span, so this object is
                            // changed inside simplifiedActivities too.
                            lastSmalPaus.Activity = TraficActivity.enumActivity.None;
                            lastSmalPaus.EndUtc = trafActivity.StartUtc;
                            calcValues.usedFourAndAHalfPeriods.Add(lastSmalPaus);
                            driveTime = TimeSpan.Zero;
                            stopCheckWorkTime = false;
                            if (i < simplifiedActivities.Count - 1)
                            {
                                lastCheckedFromIndex = i + 1;
                            }
                            else
                            {
                                lastCheckedFromIndex = i;
                            }
                            lastMinusIndex = -1;
                            i++;
                        }
                        else if (driveTime > calcValues.LawSettings.DrivetimeWithoutPause)
                        {
                            // Scans the block up to the run that passed the limit, summing split
                            // pauses of at least SmalPause and drive. PausMinus2h ends on the last
                            // such pause.
                            int PausMinus2h = 0;
                            TimeSpan driveTimeUntilPause = TimeSpan.Zero;
                            totalPausTimeSmalPaus = TimeSpan.Zero;
                            for (int j = lastCheckedFromIndex; j <= lastMinusIndex; j++)
                            {
                                TraficActivity workTime = simplifiedActivities.Get(j);
                                if (workTime.Activity == TraficActivity.enumActivity.SimplifiedPause && workTime.Duration >= calcValues.LawSettings.SmalPause)
                                {
                                    totalPausTimeSmalPaus += workTime.Duration;
                                    PausMinus2h = j;
                                }
                                else if (workTime.Activity == TraficActivity.enumActivity.SimplifiedDrive)
                                {
                                    driveTimeUntilPause += workTime.Duration;
                                }
                            }
                            if (totalPausTimeSmalPaus >= calcValues.LawSettings.DrivePause)
                            {
                                TraficActivity firstWorkTime = simplifiedActivities.Get(lastCheckedFromIndex);
                                TraficActivity usedPeriod = new TraficActivity(calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                                usedPeriod.StartUtc = firstWorkTime.StartUtc;
                                // Drive reaching the limit by at most 30 seconds counts as just on
                                // time. The used span then ends with the limit-crossing run, and
                                // scanning resumes after it. Otherwise the span ends at the start
                                // of the last split pause, and scanning resumes right after that
                                // pause.
                                if (driveTimeUntilPause >= calcValues.LawSettings.DrivetimeWithoutPause && driveTimeUntilPause <= calcValues.LawSettings.DrivetimeWithoutPause.Add(new TimeSpan(0, 0, 30)))
                                {
                                    TraficActivity workTimeMin30Sek = simplifiedActivities.Get(lastMinusIndex);
                                    usedPeriod.EndUtc = workTimeMin30Sek.EndUtc;
                                    i = lastMinusIndex + 1;
                                    if (i < simplifiedActivities.Count - 1)
                                    {
                                        lastCheckedFromIndex = i + 1;
                                    }
                                    else
                                    {
                                        lastCheckedFromIndex = i;
                                    }
                                }
                                else
                                {
                                    TraficActivity workTimeM2 = simplifiedActivities.Get(PausMinus2h);
                                    usedPeriod.EndUtc = workTimeM2.StartUtc;
                                    i = PausMinus2h + 1;
                                    lastCheckedFromIndex = PausMinus2h + 1;
                                }

                                usedPeriod.Activity = TraficActivity.enumActivity.Paus;
                                calcValues.usedFourAndAHalfPeriods.Add(usedPeriod);
                                driveTime = TimeSpan.Zero;
                                lastMinusIndex = -1;
                            }
                            else
                            {
                                // Split pauses fell short of DrivePause. The scan goes back to the
                                // run after the limit crossing and keeps the drive up to that
                                // point in pausTime for the later back-calculation.
                                stopCheckWorkTime = true;
                                i = lastMinusIndex + 1;
                                pausTime = driveTimeUntilPause;
                            }
                        }
                        else
                        {
                            // Limit not passed: the block from its start to the end of the run
                            // before this pause is stored as a used span of type Paus, and a new
                            // block starts after the pause.
                            TraficActivity workTime = simplifiedActivities.Get(lastCheckedFromIndex);
                            TraficActivity usedPeriod = new TraficActivity(calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                            usedPeriod.StartUtc = workTime.StartUtc;
                            if (i > 0)
                            {
                                TraficActivity workTimeMinus = simplifiedActivities.Get(i - 1);
                                usedPeriod.EndUtc = workTimeMinus.EndUtc;
                            }
                            else
                            {
                                usedPeriod.EndUtc = trafActivity.EndUtc;
                            }
                            usedPeriod.Activity = TraficActivity.enumActivity.Paus;
                            calcValues.usedFourAndAHalfPeriods.Add(usedPeriod);
                            lastMinusIndex = -1;
                            driveTime = TimeSpan.Zero;
                            if (i < simplifiedActivities.Count - 1)
                            {
                                lastCheckedFromIndex = i + 1;
                            }
                            else
                            {
                                lastCheckedFromIndex = i;
                            }
                            i++;
                        }
                    }
                    else if (stopCheckWorkTime)
                    {
                        // While a block is over the limit, shorter pauses of at least SmalPause
                        // add up. Ard and ChangeAetrAr need one single pause of 45 minutes or
                        // more. Other laws close once the running total reaches DrivePause.
                        if (trafActivity.Duration >= calcValues.LawSettings.SmalPause)
                        {
                            totalPausTimeSmalPaus = totalPausTimeSmalPaus + trafActivity.Duration;
                            if ((calcValues.LawSettings.Law == Laws.Ard || calcValues.LawSettings.Law == Laws.ChangeAetrAr) && trafActivity.Duration.TotalMinutes >= 45 ||
                                        calcValues.LawSettings.Law != Laws.Ard && calcValues.LawSettings.Law != Laws.ChangeAetrAr && totalPausTimeSmalPaus >= calcValues.LawSettings.DrivePause)
                            {
                                TraficActivity endOfDrive = simplifiedActivities.Get(lastMinusIndex);
                                TraficActivity startOfDrive = simplifiedActivities.Get(lastCheckedFromIndex);
                                // Same back-calculation as above, but with display times. The
                                // infringement here uses display-time Start/End throughout and
                                // reports Over as the configured limit in hours, where the branch
                                // above uses a fixed 4.5.
                                DateTime endOfDrivingTime = endOfDrive.End - pausTime + calcValues.LawSettings.DrivetimeWithoutPause; // calc the (x - 30 Minuten)
                                DateTime endOfSimpPeriodTime;
                                if (i > 0)
                                {
                                    endOfSimpPeriodTime = simplifiedActivities.Get(i - 1).End;
                                }
                                else
                                {
                                    endOfSimpPeriodTime = trafActivity.Start;
                                }
                                driveTime = DurationCalculation.Duration(calcValues.drive, TraficActivity.enumActivity.Drive, startOfDrive.Start, endOfSimpPeriodTime, calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                                Infringement retInfriContDri = new Infringement(InfringementType.DailyInfringement, InfringementNumber.I7_Too_much_drive_without_pause,
                                                       endOfDrivingTime, endOfSimpPeriodTime, driveTime,0);
                                retInfriContDri.DrivingPeriStart = startOfDrive.Start;
                                List<TraficActivity> threeBiggestSimplifiedPauses = ThreeBiggestSimplifiedPauses(simplifiedActivities, calcValues, lastCheckedFromIndex, i - 1);
                                retInfriContDri.Overtime2 = threeBiggestSimplifiedPauses.Get(0).Duration;
                                retInfriContDri.Overtime3 = threeBiggestSimplifiedPauses.Get(1).Duration;
                                retInfriContDri.Overtime4 = threeBiggestSimplifiedPauses.Get(2).Duration;
                                retInfriContDri.restTimes = AllSimplifiedPauses(simplifiedActivities, lastCheckedFromIndex, i - 1, 10, calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                                retInfriContDri.MaxRestDuration = retInfriContDri.restTimes.DefaultIfEmpty().Max(x => x?.Duration);
                                retInfriContDri.OutOfScope = calcValues.hasOutOfScopeEvent;
                                retInfriContDri.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                                retInfriContDri.Over = (float)calcValues.LawSettings.DrivetimeWithoutPause.TotalHours;
                                retInfriContDri.setInuryValue(calcValues.LawSettings);
                                calcValues.CalcDefinition.SetInfringementAmount(retInfriContDri);
                                infrCont.Add(retInfriContDri);
                                startOfDrive.Activity = TraficActivity.enumActivity.None;
                                startOfDrive.EndUtc = trafActivity.StartUtc;
                                calcValues.usedFourAndAHalfPeriods.Add(startOfDrive);
                                driveTime = TimeSpan.Zero;
                                if (i < simplifiedActivities.Count - 1)
                                {
                                    lastCheckedFromIndex = i + 1;
                                }
                                else
                                {
                                    lastCheckedFromIndex = i;
                                }
                                stopCheckWorkTime = false;
                                lastMinusIndex = -1;
                            }
                        }
                        i++;
                    }
                    else
                    {
                        i++;
                    }
                }
                else if (trafActivity.Activity == TraficActivity.enumActivity.SimplifiedDrive)
                {
                    driveTime = driveTime + trafActivity.Duration;
                    // Marks only the first run that takes the block over the limit.
                    if (driveTime > calcValues.LawSettings.DrivetimeWithoutPause && lastMinusIndex == -1)
                    {
                        lastMinusIndex = i;
                    }
                    i++;
                }
                else
                {
                    if (lastCheckedFromIndex == i && i < simplifiedActivities.Count - 1)
                    {
                        lastCheckedFromIndex = i + 1;
                    }
                    i++;
                }
            }
            return infrCont;
        }

        /// <summary>
        /// Merges the period's drive activities into runs of three kinds. SimplifiedDrive is
        /// in-scope drive, or any drive when IgnoreOutOfScopeTreatment is set. SimplifiedPause is
        /// Paus, plus wzb except under AETR before a fixed cutoff date, plus Work under Ard or
        /// ChangeAetrAr unless the ARV2 option excludes it. simplifiedWork is everything else,
        /// including out-of-scope drive. When the kind changes, the open run is closed at the new
        /// activity's start, so any gap goes to the earlier run.
        /// </summary>
        private static List<TraficActivity> CreateSimplifiedActivitiesList(DrivePeriodValues calcValues, TraficActivity peri)
        {
            List<TraficActivity> simplifiedActivities = new List<TraficActivity>();
            TraficActivity newTrafAct = new TraficActivity(calcValues.DisplayUTC, calcValues.TimeZoneInfo);
            foreach (var driv in calcValues.drive)
            {
                if (driv.StartUtc < peri.StartUtc)
                {
                    continue;
                }
                if (driv.StartUtc >= peri.EndUtc)
                {
                    break;
                }
                if (driv.StartUtc >= peri.StartUtc && driv.StartUtc < peri.EndUtc)
                {
                    if (driv.Activity == TraficActivity.enumActivity.Drive
                        && (!driv.OutOfScope || calcValues.LawSettings.IgnoreOutOfScopeTreatment))
                    {
                        if (newTrafAct.Activity == TraficActivity.enumActivity.SimplifiedDrive)
                        {
                            newTrafAct.EndUtc = driv.EndUtc;
                        }
                        else
                        {
                            if (newTrafAct.Activity != TraficActivity.enumActivity.None)
                            {
                                newTrafAct.EndUtc = driv.StartUtc;
                                simplifiedActivities.Add(newTrafAct);
                            }
                            newTrafAct = new TraficActivity(calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                            newTrafAct.Activity = TraficActivity.enumActivity.SimplifiedDrive;
                            newTrafAct.StartUtc = driv.StartUtc;
                            newTrafAct.EndUtc = driv.EndUtc;
                        }
                    }
                    else if (driv.Activity == TraficActivity.enumActivity.Paus
                            || (driv.Activity == TraficActivity.enumActivity.wzb && (calcValues.LawSettings.Law != Laws.AETR || driv.End > new DateTime(2011, 10, 1)))
                            || (driv.Activity == TraficActivity.enumActivity.Work && !calcValues.LawSettings.ARV2OptionDrivepauseWithoutWork && (calcValues.LawSettings.Law == Laws.Ard || calcValues.LawSettings.Law == Laws.ChangeAetrAr)))
                    {
                        if (newTrafAct.Activity == TraficActivity.enumActivity.SimplifiedPause)
                        {
                            newTrafAct.EndUtc = driv.EndUtc;
                        }
                        else
                        {
                            if (newTrafAct.Activity != TraficActivity.enumActivity.None)
                            {
                                newTrafAct.EndUtc = driv.StartUtc;
                                simplifiedActivities.Add(newTrafAct);
                            }
                            newTrafAct = new TraficActivity(calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                            newTrafAct.Activity = TraficActivity.enumActivity.SimplifiedPause;
                            newTrafAct.StartUtc = driv.StartUtc;
                            newTrafAct.EndUtc = driv.EndUtc;
                        }
                    }
                    else
                    {
                        if (newTrafAct.Activity == TraficActivity.enumActivity.simplifiedWork)
                        {
                            newTrafAct.EndUtc = driv.EndUtc;
                        }
                        else
                        {
                            if (newTrafAct.Activity != TraficActivity.enumActivity.None)
                            {
                                newTrafAct.EndUtc = driv.StartUtc;
                                simplifiedActivities.Add(newTrafAct);
                            }
                            newTrafAct = new TraficActivity(calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                            newTrafAct.Activity = TraficActivity.enumActivity.simplifiedWork;
                            newTrafAct.StartUtc = driv.StartUtc;
                            newTrafAct.EndUtc = driv.EndUtc;
                        }
                    }
                }
            }
            if (newTrafAct.Activity != TraficActivity.enumActivity.None)
            {
                simplifiedActivities.Add(newTrafAct);
                // A 47-minute pause is appended after the last run. Scanners that wait for a
                // closing pause then find one after the final real activity.
                TraficActivity lastPaus = new TraficActivity(TraficActivity.enumActivity.SimplifiedPause, newTrafAct.EndUtc, newTrafAct.EndUtc.Add(new TimeSpan(0, 47, 0)), calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                simplifiedActivities.Add(lastPaus);
            }
            return simplifiedActivities;
        }

        /// <summary>
        /// Daily work is work plus drive over the period's UTC span, in hours. For France payroll,
        /// Ard and ChangeAetrAr, wzb time is added unless the driver drives alone. The hours are
        /// returned for the pause check even when no limit applies here.
        /// </summary>
        private static double VerificationDailyWorkTime(DrivePeriodValues calcValues, TraficActivity peri)
        {
            double totalWorkTime = (DurationCalculation.DurationUtc(calcValues.drive, TraficActivity.enumActivity.Work, peri.StartUtc, peri.EndUtc)
                                    + DurationCalculation.DurationUtc(calcValues.drive, TraficActivity.enumActivity.Drive, peri.StartUtc, peri.EndUtc)).TotalHours;

            #region update totalWorkTime - driver or codriver
            if (calcValues.LawSettings.Law == Laws.FrancePayrollVerification ||
                calcValues.LawSettings.Law == Laws.Ard ||
                calcValues.LawSettings.Law == Laws.ChangeAetrAr)
            {
                if (!calcValues.driverIsSelfdriver)
                {
                    totalWorkTime += DurationCalculation.DurationUtc(calcValues.drive, TraficActivity.enumActivity.wzb, peri.StartUtc, peri.EndUtc).TotalHours;
                }
            }
            #endregion

            #region WorkTime of daily
            // The daily limit applies to GoodsEU, to any law except SwitzerlandDGGev when
            // integrateDalyWorktime is set, and to the three listed continuous-drive laws. A limit
            // of zero turns it off.
            if (calcValues.LawSettings.Law == Laws.GoodsEU ||
                (calcValues.LawSettings.Law != Laws.SwitzerlandDGGev && calcValues.LawSettings.integrateDalyWorktime) ||
                (calcValues.LawSettings.Law == Laws.ChangeEuDe
                || calcValues.LawSettings.Law == Laws.ContinuousDriveEuropeLuxembourg
                || calcValues.LawSettings.Law == Laws.ContinuousDriveSwitzerlandEuropeLuxembourg))
            {
                if (calcValues.LawSettings.WorkTimeDay.TotalHours > 0)
                {
                    // For example, 8 h work and 5.5 h drive give 13.5 h. With a 13 h limit that is
                    // I19 with 13.5 h as overtime and 13 h in Overtime2.
                    if (totalWorkTime > calcValues.LawSettings.WorkTimeDay.TotalHours)
                    {
                        var retInfriDT = new Infringement(InfringementType.WorkLaw, InfringementNumber.I19_Work_time_in_day_exceeded, peri.Start, peri.End, TimeSpan.FromHours(totalWorkTime),0);
                        retInfriDT.Overtime2 = calcValues.LawSettings.WorkTimeDay;
                        retInfriDT.OutOfScope = calcValues.hasOutOfScopeEvent;
                        retInfriDT.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                        retInfriDT.setInuryValue(calcValues.LawSettings);
                        calcValues.CalcDefinition.SetInfringementAmount(retInfriDT);
                        calcValues.InfringementList.Add(retInfriDT);
                    }
                }
            }
            #endregion
            return totalWorkTime;
        }

        /// <summary>
        /// Entry test: GoodsEU; or EU, EcEu or EuPayrollVerif with integrateWorkTimeValidation; or
        /// France payroll, AETR, Ard or ChangeAetrAr for a driver not driving alone; or ChangeEuDe
        /// and the Luxembourg or Switzerland continuous-drive laws. Inside, GoodsEU gets a
        /// rest-length check. France payroll, Ard/ChangeAetrAr and the EU family then each have
        /// their own pause rules. GoodsEU is also in the EU family list, so it gets both.
        /// </summary>
        private static void VerificationOfWorkPause(DrivePeriodValues calcValues, TraficActivity peri, double totalWorkTime)
        {
            #region check week time in day
            // check week time in day prescribes pause
            if (calcValues.LawSettings.Law == Laws.GoodsEU
                || (calcValues.LawSettings.integrateWorkTimeValidation
                    && (calcValues.LawSettings.Law == Laws.EU || calcValues.LawSettings.Law == Laws.EcEu || calcValues.LawSettings.Law == Laws.EuPayrollVerif)
                    || ((calcValues.LawSettings.Law == Laws.FrancePayrollVerification || calcValues.LawSettings.Law == Laws.AETR || calcValues.LawSettings.Law == Laws.Ard || calcValues.LawSettings.Law == Laws.ChangeAetrAr) && !calcValues.driverIsSelfdriver
                        || (calcValues.LawSettings.Law == Laws.ChangeEuDe || calcValues.LawSettings.Law == Laws.ContinuousDriveEuropeLuxembourg || calcValues.LawSettings.Law == Laws.ContinuousDriveSwitzerlandEuropeLuxembourg || calcValues.LawSettings.Law == Laws.ContinuousDriveSwitzerlandGermany)
                        )
                    )
               )
            {
                if (calcValues.LawSettings.Law == Laws.GoodsEU)
                {
                    var timeToNextRest = peri.TimeToNext;
                    // Fewer than 10 hours until the next period gives I20, covering from period
                    // end to the next start, with the shortfall measured as the actual gap.
                    if (timeToNextRest.TotalHours < 10)
                    {
                        //CE.17  Infringement 1031
                        var retInfriDT = new Infringement(InfringementType.WorkLaw, InfringementNumber.I20_Rest_after_work_day_incomplete, peri.End, peri.End + peri.TimeToNext, peri.TimeToNext,0);
                        retInfriDT.Overtime2 = new TimeSpan(10, 0, 0);
                        retInfriDT.OutOfScope = calcValues.hasOutOfScopeEvent;
                        retInfriDT.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                        retInfriDT.PeriStart = peri.Start;
                        retInfriDT.PeriEnd = peri.End;
                        calcValues.InfringementList.Add(retInfriDT);
                    }
                }

                if (calcValues.LawSettings.Law == Laws.FrancePayrollVerification)
                {
                    TraficActivity newTrafAct = new TraficActivity(calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                    List<WorkPeriode> workPeriode;
                    TimeSpan totalTimeOfPause, totalWorkTime1_2_3;
                    TraficActivity endTrafAct;
                    WorkPeriode workPeri;
                    // WorkPauses.Calc splits the period into work stretches and pauses using
                    // WorkBreakTime1 for both pause bounds. It also returns the work stretch
                    // (workPeri) and the end activity used by the checks below.
                    var pauses = WorkPauses.Calc(calcValues.drive, peri, calcValues.LawSettings, calcValues.LawSettings.WorkBreakTime1, calcValues.LawSettings.WorkBreakTime1, true, calcValues.DisplayUTC, out workPeriode, out totalTimeOfPause, out totalWorkTime1_2_3, out endTrafAct, out workPeri, calcValues.TimeZoneInfo);
                    if (totalWorkTime > 5.5)
                    {
                        //Infringment 1033
                        foreach (TraficActivity paus in pauses)
                        {
                            // Looks for the pause that begins where workPeri ends. If none
                            // matches, newTrafAct keeps zero duration and the test below skips I8.
                            if (workPeri.End == paus.Start)
                            {
                                newTrafAct = paus;
                                break;
                            }
                        }

                        // I8 needs the stretch's work, less its pauses, to equal WorkUntilBreak
                        // exactly, and the following pause to be over zero but under one hour.
                        if ((workPeri.WorkDuration - DurationCalculation.Duration(calcValues.drive, TraficActivity.enumActivity.Paus, workPeri.Start, workPeri.End, calcValues.DisplayUTC, calcValues.TimeZoneInfo)) == calcValues.LawSettings.WorkUntilBreak)
                        {
                            if (newTrafAct.Duration.TotalHours < 1 && newTrafAct.Duration.TotalHours != 0)
                            {
                                var retInfriDT = new Infringement(InfringementType.WorkLaw, InfringementNumber.I8_Too_much_work_without_pause, workPeri.Start, endTrafAct.End, newTrafAct.Duration.Duration(),0);
                                retInfriDT.Over = 15;
                                retInfriDT.Overtime2 = calcValues.LawSettings.WorkBreakTime2;
                                retInfriDT.Overtime3 = calcValues.LawSettings.WorkUntilBreak;
                                retInfriDT.Overtime4 = TimeSpan.FromHours(totalWorkTime);
                                retInfriDT.OutOfScope = calcValues.hasOutOfScopeEvent;
                                retInfriDT.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                                retInfriDT.setInuryValue(calcValues.LawSettings);
                                calcValues.CalcDefinition.SetInfringementAmount(retInfriDT);
                                retInfriDT.PeriStart = peri.Start;
                                retInfriDT.PeriEnd = peri.End;
                                calcValues.InfringementList.Add(retInfriDT);
                            }
                        }
                        foreach (WorkPeriode workPer in workPeriode)
                        {
                            // A stretch whose work plus wzb passes WorkUntilBreak gives a
                            // ProlongedBreak record for that stretch.
                            TimeSpan totalWorkTimeTemp = DurationCalculation.Duration(calcValues.drive, TraficActivity.enumActivity.Work, workPer.Start, workPer.End, calcValues.DisplayUTC, calcValues.TimeZoneInfo) + DurationCalculation.Duration(calcValues.drive, TraficActivity.enumActivity.wzb, workPer.Start, workPer.End, calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                            if (totalWorkTimeTemp > calcValues.LawSettings.WorkUntilBreak)
                            {
                                var retInfriDT = new Infringement(InfringementType.WorkLaw, InfringementNumber.ProlongedBreak, workPer.Start, workPer.End, totalWorkTimeTemp,0);
                                retInfriDT.Over = 15;
                                retInfriDT.Overtime3 = calcValues.LawSettings.WorkBreakTime2;
                                retInfriDT.Overtime2 = calcValues.LawSettings.WorkUntilBreak;
                                retInfriDT.Overtime4 = TimeSpan.FromHours(totalWorkTime);
                                retInfriDT.OutOfScope = calcValues.hasOutOfScopeEvent;
                                retInfriDT.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                                retInfriDT.setInuryValue(calcValues.LawSettings);
                                calcValues.CalcDefinition.SetInfringementAmount(retInfriDT);
                                retInfriDT.PeriStart = peri.Start;
                                retInfriDT.PeriEnd = peri.End;
                                calcValues.InfringementList.Add(retInfriDT);
                            }
                        }
                    }
                }
                else if (calcValues.LawSettings.Law == Laws.Ard || calcValues.LawSettings.Law == Laws.ChangeAetrAr)
                {
                    List<WorkPeriode> workPeriode;
                    TimeSpan totalTimeOfPauseMin20Min, totalWorkTime1_2_3Min20Min;
                    TraficActivity endTrafActMin20Min;
                    WorkPeriode workPeriMin20Min;
                    // Pauses of at least 20 minutes drive the three tiers below: over 9 h of work
                    // needs 60 minutes of pause, over 7 h needs 30, over 5.5 h needs 20. Only the
                    // highest tier reached is tested.
                    var pausesMin20Min = WorkPauses.Calc(calcValues.drive, peri, calcValues.LawSettings, new TimeSpan(0, 20, 0), new TimeSpan(0, 20, 0), false, calcValues.DisplayUTC, out workPeriode, out totalTimeOfPauseMin20Min, out totalWorkTime1_2_3Min20Min, out endTrafActMin20Min, out workPeriMin20Min, calcValues.TimeZoneInfo);
                    if (totalWorkTime > 9.0)
                    {
                        // Infringement 1032 : 20 Minuten Pause in 9 Std Arbeitszeit
                        if (pausesMin20Min.Count == 2)
                        {
                            // With exactly two such pauses and the 40-minute option, two pauses of
                            // 40 minutes or more pass as they are. Otherwise each of the two under
                            // 30 minutes is taken off the value compared below. For example, if
                            // that value was 60 minutes, a 25-minute pause leaves 35, under 60.
                            if (calcValues.LawSettings.ARV2OptionPause40minAllowed && pausesMin20Min[0].Duration.TotalMinutes >= 40 && pausesMin20Min[1].Duration.TotalMinutes >= 40) { /* ok */ }
                            else
                            {
                                if (pausesMin20Min[0].Duration.TotalMinutes < 30)
                                {
                                    totalWorkTime1_2_3Min20Min = totalWorkTime1_2_3Min20Min.Subtract(pausesMin20Min[0].Duration);
                                }
                                if (pausesMin20Min[1].Duration.TotalMinutes < 30)
                                {
                                    totalWorkTime1_2_3Min20Min = totalWorkTime1_2_3Min20Min.Subtract(pausesMin20Min[1].Duration);
                                }
                            }
                        }
                        if (totalWorkTime1_2_3Min20Min.TotalMinutes < 60)
                        {
                            var retInfriDT = new Infringement(InfringementType.WorkLaw, InfringementNumber.I8_Too_much_work_without_pause, endTrafActMin20Min.Start, endTrafActMin20Min.End, totalWorkTime1_2_3Min20Min,0);
                            retInfriDT.Over = 20;
                            retInfriDT.Overtime2 = new TimeSpan(1, 0, 0);
                            retInfriDT.Overtime3 = new TimeSpan(9, 0, 0);
                            retInfriDT.Overtime4 = TimeSpan.FromHours(totalWorkTime);
                            retInfriDT.OutOfScope = calcValues.hasOutOfScopeEvent;
                            retInfriDT.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                            retInfriDT.Careless = false;
                            retInfriDT.setInuryValue(calcValues.LawSettings);
                            calcValues.CalcDefinition.SetInfringementAmount(retInfriDT);
                            retInfriDT.PeriStart = peri.Start;
                            retInfriDT.PeriEnd = peri.End;
                            calcValues.InfringementList.Add(retInfriDT);
                        }
                    }
                    else if (totalWorkTime > 7.0)
                    {
                        if (totalWorkTime1_2_3Min20Min.TotalMinutes < 30)
                        {
                            //Infringement 1031 : 30 Minuten Pause in 7 Std Arbeitszeit
                            var retInfriDT = new Infringement(InfringementType.WorkLaw, InfringementNumber.I17_Work_pause_30_min_incomplete, endTrafActMin20Min.Start, endTrafActMin20Min.End, totalWorkTime1_2_3Min20Min,0);
                            retInfriDT.Over = 20;
                            retInfriDT.Overtime2 = new TimeSpan(0, 30, 0);
                            retInfriDT.Overtime3 = new TimeSpan(9, 0, 0);
                            retInfriDT.Overtime4 = TimeSpan.FromHours(totalWorkTime);
                            retInfriDT.OutOfScope = calcValues.hasOutOfScopeEvent;
                            retInfriDT.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                            retInfriDT.Careless = false;
                            retInfriDT.setInuryValue(calcValues.LawSettings);
                            calcValues.CalcDefinition.SetInfringementAmount(retInfriDT);
                            retInfriDT.PeriStart = peri.Start;
                            retInfriDT.PeriEnd = peri.End;
                            calcValues.InfringementList.Add(retInfriDT);
                        }
                    }
                    else if (totalWorkTime > 5.5 && totalWorkTime1_2_3Min20Min.TotalMinutes < 20)
                    {
                        //Infringement 1030 : 20 Minuten Pause in 5.5 Std Arbeitszeit
                        var retInfriDT = new Infringement(InfringementType.WorkLaw, InfringementNumber.I17_Work_pause_30_min_incomplete, endTrafActMin20Min.Start, endTrafActMin20Min.End, totalWorkTime1_2_3Min20Min,0);
                        retInfriDT.Over = 20;
                        retInfriDT.Overtime2 = new TimeSpan(0, 20, 0);
                        retInfriDT.Overtime3 = new TimeSpan(7, 0, 0);
                        retInfriDT.Overtime4 = TimeSpan.FromHours(totalWorkTime);
                        retInfriDT.OutOfScope = calcValues.hasOutOfScopeEvent;
                        retInfriDT.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                        retInfriDT.Careless = false;
                        retInfriDT.setInuryValue(calcValues.LawSettings);
                        calcValues.CalcDefinition.SetInfringementAmount(retInfriDT);
                        retInfriDT.PeriStart = peri.Start;
                        retInfriDT.PeriEnd = peri.End;
                        calcValues.InfringementList.Add(retInfriDT);
                    }
                    //Infringement CE.8 : ungenügende Ruhezeiten
                    if (totalTimeOfPauseMin20Min.TotalHours > 5.5 /* 5 Std 30 Min.*/)
                    {
                        var retInfriDT = new Infringement(InfringementType.WorkLaw, InfringementNumber.ProlongedBreak, workPeriMin20Min.Start, workPeriMin20Min.End, totalTimeOfPauseMin20Min,0);
                        retInfriDT.Over = (float)DurationCalculation.Duration(calcValues.drive, TraficActivity.enumActivity.Paus, workPeriMin20Min.Start, workPeriMin20Min.End, calcValues.DisplayUTC, calcValues.TimeZoneInfo).TotalMinutes;
                        if (totalWorkTime > 9)
                        {
                            retInfriDT.Overtime3 = new TimeSpan(0, CountryChangeTimeToleranceMinutes, 0);
                        }
                        else if (totalWorkTime > 7)
                        {
                            retInfriDT.Overtime3 = new TimeSpan(0, 30, 0);
                        }
                        else
                        {
                            retInfriDT.Overtime3 = new TimeSpan(0, 20, 0);
                        }
                        retInfriDT.Overtime2 = new TimeSpan(5, 30, 0);
                        retInfriDT.Overtime4 = TimeSpan.FromHours(totalWorkTime);
                        retInfriDT.OutOfScope = calcValues.hasOutOfScopeEvent;
                        retInfriDT.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                        retInfriDT.Careless = false;
                        retInfriDT.setInuryValue(calcValues.LawSettings);
                        calcValues.CalcDefinition.SetInfringementAmount(retInfriDT);
                        retInfriDT.PeriStart = peri.Start;
                        retInfriDT.PeriEnd = peri.End;
                        calcValues.InfringementList.Add(retInfriDT);
                    }
                }
                else if (calcValues.LawSettings.Law == Laws.EuPayrollVerif
                    || calcValues.LawSettings.Law == Laws.EU
                    || calcValues.LawSettings.Law == Laws.AETR
                    || calcValues.LawSettings.Law == Laws.EcEu
                    || calcValues.LawSettings.Law == Laws.GoodsEU
                    || calcValues.LawSettings.Law == Laws.ChangeEuDe
                    || calcValues.LawSettings.Law == Laws.ContinuousDriveEuropeLuxembourg
                    || calcValues.LawSettings.Law == Laws.ContinuousDriveSwitzerlandEuropeLuxembourg
                    || calcValues.LawSettings.Law == Laws.ContinuousDriveSwitzerlandGermany)
                {
                    List<WorkPeriode> workPeriode;
                    TimeSpan totalTimeOfPause, totalWorkTime1_2_3;
                    TraficActivity endTrafAct;
                    WorkPeriode workPeri;
                    WorkPauses.Calc(calcValues.drive, peri, calcValues.LawSettings, calcValues.LawSettings.WorkBreakTime1,
                                        calcValues.LawSettings.WorkBreakTime1, calcValues.LawSettings.ShortPauseIsLawWork,
                                        calcValues.DisplayUTC, out workPeriode, out totalTimeOfPause,
                                        out totalWorkTime1_2_3, out endTrafAct, out workPeri, calcValues.TimeZoneInfo);

                    // Each work stretch longer than WorkUntilBreak gives a ProlongedBreak. Its
                    // Over holds the pause minutes of the whole period, read without UTC display.
                    if (calcValues.LawSettings.WorkUntilBreak > TimeSpan.Zero)
                    {
                        //Infringment 1029 : Überschreiten der maximalen Lenkzeit bis zur Pause
                        foreach (WorkPeriode workPer in workPeriode)
                        {
                            if (workPer.WorkDuration > calcValues.LawSettings.WorkUntilBreak)
                            {
                                var retInfriDT = new Infringement(InfringementType.WorkLaw, InfringementNumber.ProlongedBreak, workPer.Start, workPer.End, workPer.WorkDuration,0);
                                retInfriDT.Over = (int)DurationCalculation.Duration(calcValues.drive, TraficActivity.enumActivity.Paus, peri.Start, peri.End, false, calcValues.TimeZoneInfo).TotalMinutes;
                                retInfriDT.Overtime2 = calcValues.LawSettings.WorkUntilBreak;
                                retInfriDT.Overtime3 = calcValues.LawSettings.WorkBreakTime1;
                                retInfriDT.Overtime4 = TimeSpan.FromHours(totalWorkTime);
                                retInfriDT.OutOfScope = calcValues.hasOutOfScopeEvent;
                                retInfriDT.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                                retInfriDT.setInuryValue(calcValues.LawSettings);
                                calcValues.CalcDefinition.SetInfringementAmount(retInfriDT);
                                retInfriDT.PeriStart = peri.Start;
                                retInfriDT.PeriEnd = peri.End;
                                calcValues.InfringementList.Add(retInfriDT);
                            }
                        }

                    }

                    //Infringement AETR  : ungenügende Ruhezeiten
                    if ((calcValues.LawSettings.PausWorkTime3 > TimeSpan.Zero) && (totalWorkTime > calcValues.LawSettings.PausWorkTime3.TotalHours))
                    {
                        if (totalWorkTime1_2_3.TotalMinutes < calcValues.LawSettings.MinPausTime3.TotalMinutes)
                        {
                            // An end activity without a start falls back to the whole period as
                            // the infringement span.
                            if (endTrafAct.StartUtc == DateTime.MinValue)
                            {
                                endTrafAct.Start = peri.Start;
                                endTrafAct.End = peri.End;
                            }
                            var retInfriDT = new Infringement(InfringementType.WorkLaw, InfringementNumber.I8_Too_much_work_without_pause, endTrafAct.Start, endTrafAct.End, totalWorkTime1_2_3,0);
                            retInfriDT.Over = 15;
                            retInfriDT.Overtime2 = calcValues.LawSettings.MinPausTime3;
                            retInfriDT.Overtime3 = calcValues.LawSettings.PausWorkTime3;
                            retInfriDT.Overtime4 = TimeSpan.FromHours(totalWorkTime);
                            retInfriDT.OutOfScope = calcValues.hasOutOfScopeEvent;
                            retInfriDT.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                            retInfriDT.setInuryValue(calcValues.LawSettings);
                            calcValues.CalcDefinition.SetInfringementAmount(retInfriDT);
                            retInfriDT.PeriStart = peri.Start;
                            retInfriDT.PeriEnd = peri.End;
                            calcValues.InfringementList.Add(retInfriDT);
                        }
                    }
                    else if ((calcValues.LawSettings.PausWorkTime2 > TimeSpan.Zero) && (totalWorkTime > calcValues.LawSettings.PausWorkTime2.TotalHours))
                    {
                        if (totalWorkTime1_2_3.TotalMinutes < calcValues.LawSettings.MinPausTime2.TotalMinutes)
                        {
                            if (endTrafAct.StartUtc == DateTime.MinValue)
                            {
                                endTrafAct.Start = peri.Start;
                                endTrafAct.End = peri.End;
                            }
                            var retInfriDT = new Infringement(InfringementType.WorkLaw, InfringementNumber.I8_Too_much_work_without_pause, endTrafAct.Start, endTrafAct.End, totalWorkTime1_2_3,0);
                            retInfriDT.Over = 15;
                            retInfriDT.Overtime2 = calcValues.LawSettings.MinPausTime2;
                            retInfriDT.Overtime3 = calcValues.LawSettings.PausWorkTime2;
                            retInfriDT.Overtime4 = TimeSpan.FromHours(totalWorkTime);
                            retInfriDT.OutOfScope = calcValues.hasOutOfScopeEvent;
                            retInfriDT.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                            retInfriDT.setInuryValue(calcValues.LawSettings);
                            calcValues.CalcDefinition.SetInfringementAmount(retInfriDT);
                            retInfriDT.PeriStart = peri.Start;
                            retInfriDT.PeriEnd = peri.End;
                            calcValues.InfringementList.Add(retInfriDT);
                        }
                    }
                    else if ((calcValues.LawSettings.PausWorkTime1 > TimeSpan.Zero) && (totalWorkTime > calcValues.LawSettings.PausWorkTime1.TotalHours)
                            && ((totalWorkTime1_2_3.TotalMinutes < calcValues.LawSettings.MinPausTime1.TotalMinutes)))
                    {
                        if (endTrafAct.StartUtc == DateTime.MinValue)
                        {
                            endTrafAct.Start = peri.Start;
                            endTrafAct.End = peri.End;
                        }
                        var retInfriDT = new Infringement(InfringementType.WorkLaw, InfringementNumber.I17_Work_pause_30_min_incomplete, endTrafAct.Start, endTrafAct.End, totalWorkTime1_2_3,0);
                        retInfriDT.Over = 15;
                        retInfriDT.Overtime2 = calcValues.LawSettings.MinPausTime1;
                        retInfriDT.Overtime3 = calcValues.LawSettings.PausWorkTime1;
                        retInfriDT.Overtime4 = TimeSpan.FromHours(totalWorkTime);
                        retInfriDT.OutOfScope = calcValues.hasOutOfScopeEvent;
                        retInfriDT.CombinedTrafficFlag = calcValues.hasFerryTrainPassage;
                        retInfriDT.setInuryValue(calcValues.LawSettings);
                        calcValues.CalcDefinition.SetInfringementAmount(retInfriDT);
                        retInfriDT.PeriStart = peri.Start;
                        retInfriDT.PeriEnd = peri.End;
                        calcValues.InfringementList.Add(retInfriDT);
                    }
                }
            }
            #endregion
        }

        /// <summary>
        /// True for VU limit events that record a power supply interruption of either subtype.
        /// </summary>
        private static bool IsEventACorrectionPause(Event evnt)
        {
            return evnt.EventType == EventTypes.VuLimits && (evnt.EventSubType == EventSubtypes.VuPowerSupplyInterruption || evnt.EventSubType == EventSubtypes.PowerSupplyInterruption);
        }

        /// <summary>
        /// Reads the event GetPrevious returns after MoveLast, with no date bounds. If it is
        /// relevant to activity and later than lastDataTime, lastDataTime moves forward to it. When
        /// it lands on a later calendar day, lastDayDrive is cleared, because the stored drive
        /// belongs to an earlier day. For example, lastDataTime at 18:00 on one day and a last
        /// event at 06:00 the next day give zero.
        /// </summary>
        private static void CalculateLastDataTime(EventsCollection events, RemainingTimesValues scheduler, bool displayUTC, TimeZoneInfo timeZoneInfo)
        {
            // calculate last driver activity time
            events._fromDate = DateTime.MinValue;
            events._toDate = DateTime.MaxValue;
            events.MoveLast();
            Event eventTemp = events.GetPrevious();
            if (eventTemp != null && eventTemp.IsActivityRelevant)
            {
                DateTime lastDriveTime = eventTemp.DateTime.ToDisplaytime(displayUTC, timeZoneInfo);
                if (lastDriveTime > scheduler.lastDataTime)
                {
                    if(lastDriveTime.Date > scheduler.lastDataTime.Date)
                    {
                        scheduler.lastDayDrive = TimeSpan.Zero;
                    }

                    scheduler.lastDataTime = lastDriveTime;
                }
            }
        }

        /// <summary>
        /// Single pass that pairs each no-card activity or card withdrawal (fault events excluded)
        /// with the next activity that ends the gap: a card activity, a manual entry or a download
        /// end. VU limit events are skipped. Each event also goes through the missing-day check for
        /// manual entries.
        /// </summary>
        private static void CheckManualEntryInfringements(DrivePeriodValues calcValues)
        {
            Event startOfMissingManualEvent = null;
            Event prev = null;

            for (var i = 0; i < calcValues.events.Count; i++)
            {
                var thisEvent = calcValues.events[i];

                if (thisEvent.EventType == EventTypes.VuLimits)
                {
                    continue;
                }

                if (startOfMissingManualEvent != null && thisEvent.IsActivity)
                {
                    if (!thisEvent.IsNoCardActivity ||
                        thisEvent.IsManualActivity ||
                        thisEvent.EventType == EventTypes.VuLimits ||
                        thisEvent.EventSubType == EventSubtypes.DownloadingEnd)
                    {
                        // Both ends are truncated to the minute first. For example, 10:00:40 to
                        // 10:03:10 becomes 10:00 to 10:03, a 3-minute gap. Without a minimum
                        // tolerance it must exceed 1 minute. With a maximum tolerance, gaps at or
                        // above it are not reported.
                        var noCardTime = thisEvent.DateTime.TruncateToMinute() - startOfMissingManualEvent.DateTime.TruncateToMinute();

                        if (noCardTime > TimeSpan.Zero)
                        {
                            if ((calcValues.LawSettings.CheckMinManualEntryTolerance && noCardTime > calcValues.LawSettings.CheckMinManualEntryToleranceValue) ||
                                (!calcValues.LawSettings.CheckMinManualEntryTolerance && noCardTime > TimeSpan.FromMinutes(1)))
                            {
                                if (!calcValues.LawSettings.CheckMaxManualEntryTolerance || noCardTime < calcValues.LawSettings.CheckMaxManualEntryToleranceValue)
                                {
                                    AddManualEntryInfringement(calcValues, startOfMissingManualEvent, thisEvent, noCardTime);
                                }
                            }
                        }
                        // Cleared after any closing activity. The same event is then tested as a
                        // possible start, so a card withdrawal that closes one gap opens the next.
                        startOfMissingManualEvent = null;
                    }
                }
                if (startOfMissingManualEvent == null)
                {
                    if (thisEvent.IsNoCardActivity || thisEvent.IsCardWithdraw)
                    {
                        if (thisEvent.EventType != EventTypes.Faults)
                        {    //Don't take in account fault codes.
                            startOfMissingManualEvent = thisEvent;
                        }
                    }
                }
                AddPossibleMissingManualEntry(calcValues, thisEvent, ref prev);
            }
        }

        /// <summary>
        /// Only gaps with either end inside the infringement window (both bounds inclusive) are
        /// reported. A gap whose start matches an existing infringement with the same number and
        /// type is skipped, and so is one starting at or after lastDriverCardEvents.
        /// </summary>
        private static void AddManualEntryInfringement(DrivePeriodValues calcValues, Event startOfMissingManualEvent, Event endOfMissingManualEvent, TimeSpan noCardTime)
        {
            if ((endOfMissingManualEvent.DateTime >= calcValues.infringementsStartUtc && endOfMissingManualEvent.DateTime <= calcValues.infringementEndDateTimeUtc) ||
                (startOfMissingManualEvent.DateTime >= calcValues.infringementsStartUtc && startOfMissingManualEvent.DateTime <= calcValues.infringementEndDateTimeUtc))
            {
                var dummyInfriDt = new Infringement(InfringementType.Shiftbook, InfringementNumber.I34_Manual_tachograph_entry_missing
                                            , startOfMissingManualEvent.DateTime.ToDisplaytime(calcValues.DisplayUTC, calcValues.TimeZoneInfo), endOfMissingManualEvent.DateTime.ToDisplaytime(calcValues.DisplayUTC, calcValues.TimeZoneInfo), noCardTime,0);
                if (!dummyInfriDt.ContainsSameNumberAndTypeAndStart(calcValues.InfringementList) && dummyInfriDt.Start < calcValues.lastDriverCardEvents)
                {
                    dummyInfriDt.setInuryValue(calcValues.LawSettings);
                    dummyInfriDt.SetEventSourceId(endOfMissingManualEvent);
                    calcValues.CalcDefinition.SetInfringementAmount(dummyInfriDt);
                    calcValues.InfringementList.Add(dummyInfriDt);
                }
            }
        }

        /// <summary>
        /// Pairs manual activities with no other activity between them. The first is kept. The
        /// second is compared by calendar date, and the pair is then cleared so the next manual
        /// activity starts a new pair. For example, manual entries on day 1 and day 4 give a
        /// two-day gap from day 2 to day 4 and an EntryForDateMissing. Entries on day 1 and day 3
        /// give one day and nothing.
        /// </summary>
        private static void AddPossibleMissingManualEntry(DrivePeriodValues calcValues, Event thisEvent, ref Event previousManualEntry)
        {
            if (thisEvent.IsManualActivity)
            {
                if (previousManualEntry == null)
                {
                    previousManualEntry = thisEvent;
                }
                else
                {
                    var dayAfterPrev = previousManualEntry.DateTime.AddDays(1).Date;
                    var daysBetweenManualEntries = thisEvent.DateTime.Date - dayAfterPrev;
                    if (daysBetweenManualEntries > TimeSpan.FromDays(1))
                    {
                        calcValues.AddInfringement(InfringementType.Shiftbook, InfringementNumber.EntryForDateMissing, dayAfterPrev, thisEvent.DateTime.Date,
                            daysBetweenManualEntries, 0, thisEvent);
                    }
                    previousManualEntry = null;
                }
            }
            else if (thisEvent.IsActivity)
            {
                previousManualEntry = null;
            }
        }

        /// <summary>
        /// Time from this event to the next activity event. If no activity follows, the last event
        /// read is used instead. If the event is the last in the collection, the result is zero.
        /// </summary>
        private static TimeSpan CalcEventDuration(EventsCollection events, Event currentEvent, int currentEventIndex)
        {
            var ret = TimeSpan.Zero;
            Event nextActivity = null;
            for (var i = currentEventIndex + 1; i < events.Count; i++)
            {
                nextActivity = events[i];
                if (nextActivity.IsActivity)
                {
                    break;
                }
            }
            if (nextActivity != null)
            {
                ret = nextActivity.DateTime - currentEvent.DateTime;
            }
            return ret;
        }

        /// <summary>
        /// Splits the period's relevant events into vehicle stints: a new stint starts at each
        /// non-dummy event whose source differs from the first event of the current stint. A stint
        /// that included driving and no departure check gives I33 at its first event. The check
        /// state is reset per stint, and the last stint is judged after the loop.
        /// </summary>
        private static void CheckMissingDepartureCheckInfringement(DrivePeriodValues calcValues, TraficActivity period, int eventIndex)
        {
            calcValues.ResetDepartureCheckProperties();
            bool anyActivityAfterLastDepartureCheck = false;
            Event firstActivityAfterLastDepartureCheck = null;

            for (; eventIndex < calcValues.events.Count; eventIndex++)
            {
                var e = calcValues.events[eventIndex];

                if (!e.IsActivityRelevant ||
                    e.EventType == EventTypes.VuLimits ||
                    e.EventSubType == EventSubtypes.VuCalibrationChange)
                {
                    continue;
                }

                if (e.DateTime > period.EndUtc)
                {
                    break;
                }

                if (!e.EventsourceIdentity.IsThisDummy())
                {
                    if (firstActivityAfterLastDepartureCheck == null ||
                        !firstActivityAfterLastDepartureCheck.EventsourceIdentity.IsTheSameAs(e.EventsourceIdentity))
                    {
                        if (!calcValues.departureCheckDone &&
                            firstActivityAfterLastDepartureCheck != null &&
                            anyActivityAfterLastDepartureCheck)
                        {
                            AddDepartureCheckInfringement(calcValues.LawSettings, calcValues, firstActivityAfterLastDepartureCheck);
                        }

                        anyActivityAfterLastDepartureCheck = false;
                        calcValues.ResetDepartureCheckProperties();
                        firstActivityAfterLastDepartureCheck = e;
                    }
                }

                if (e.IsDrive)
                {
                    anyActivityAfterLastDepartureCheck = true;
                }

                // Once the check is found, or driving came before it, the stint is not evaluated
                // again.
                if (calcValues.LawSettings.addCheckDeparture &&
                    !calcValues.departureCheckDone &&
                    !calcValues.isExcessDriveBeforeDepartureCheck)
                {
                    calcValues.departureCheckDone = IsDepartureCheckPerformed(calcValues, period, e, eventIndex);
                }
            }

            if (!calcValues.departureCheckDone &&
                firstActivityAfterLastDepartureCheck != null &&
                anyActivityAfterLastDepartureCheck)
            {
                AddDepartureCheckInfringement(calcValues.LawSettings, calcValues, firstActivityAfterLastDepartureCheck);
            }
        }

        /// <summary>
        /// A drive lasting more than 5 minutes, or more than 10 minutes of drive in total, before
        /// the check rules out a departure check for the stint. Otherwise a check counts when the
        /// latest work activity lasts at least the configured minutes, or when a second-slot event
        /// occurs within those minutes of the period start. For example, with 15 minutes, work from
        /// 06:00 to 06:20 counts.
        /// </summary>
        private static bool IsDepartureCheckPerformed(DrivePeriodValues calcValues, TraficActivity peri, Event currentEvent, int currentEventIndex)
        {
            var checkPerformed = false;

            if (currentEvent.IsDrive)
            {
                var driveTime = CalcEventDuration(calcValues.events, currentEvent, currentEventIndex);
                calcValues.driveUntilDeparture = calcValues.driveUntilDeparture + driveTime;

                if (driveTime.TotalMinutes > 5 || calcValues.driveUntilDeparture.TotalMinutes > 10)
                {
                    calcValues.isExcessDriveBeforeDepartureCheck = true;
                }
            }
            else if (currentEvent.IsWork)
            {
                // Set, not added: only the duration of the most recent work event is compared with
                // the minimum.
                calcValues.workUntilDeparture = CalcEventDuration(calcValues.events, currentEvent, currentEventIndex);
            }
            else if (currentEvent.IsSlot2)
            {
                if (currentEvent.DateTime <= peri.StartUtc.AddMinutes(calcValues.LawSettings.addCheckDepatureCheckMin.TotalMinutes))
                {
                    if (!calcValues.isExcessDriveBeforeDepartureCheck)
                    {
                        checkPerformed = true;
                    }
                }
            }

            if (!calcValues.isExcessDriveBeforeDepartureCheck)
            {
                if (calcValues.workUntilDeparture.TotalMinutes >= calcValues.LawSettings.addCheckDepatureCheckMin.TotalMinutes)
                {
                    checkPerformed = true;
                }
            }
            return checkPerformed;
        }

        /// <summary>
        /// Only subtypes in PlaceEntryEventSubTypes count. The entry at the beginning is done when
        /// the first non-manual event is not a fault and the entry is at most 60 minutes after it.
        /// The entry at the end is done when the last activity-breaking event is not a fault and
        /// the entry lies from 60 minutes before the last non-manual event to 300 minutes after the
        /// last activity-breaking one. A missing reference event removes its bound. A differing
        /// GNSS country is recorded.
        /// </summary>
        private static void IsPlaceEntryCheckPerformed(DrivePeriodValues calcValues, Event currentEvent, Event firstNonManualEventOfPeriod, Event lastNonManualEventOfPeriod, Event lastActivityBreakingEventOfPeriod)
        {
            // count entry in country
            bool toleranceAccepted = EventBase.PlaceEntryEventSubTypes.Contains(currentEvent.EventSubType);
            if (firstNonManualEventOfPeriod == null ||
                firstNonManualEventOfPeriod.EventType != EventTypes.Faults)
            {
                if (toleranceAccepted && firstNonManualEventOfPeriod != null &&
                    currentEvent.DateTime <= firstNonManualEventOfPeriod.DateTime.AddMinutes(CountryChangeTimeToleranceMinutes))
                {
                    calcValues.placeEntryAtBeginnDone = true;
                }
            }
            if (lastActivityBreakingEventOfPeriod == null ||
                lastActivityBreakingEventOfPeriod.EventType != EventTypes.Faults)
            {
                // For example, last non-manual at 17:00 and last breaking at 17:10 accept end
                // entries from 16:00 up to 22:10. The caller only passes events up to an hour past
                // the period end.
                if (toleranceAccepted &&
                    (lastNonManualEventOfPeriod == null || currentEvent.DateTime >= lastNonManualEventOfPeriod.DateTime.AddMinutes(-CountryChangeTimeToleranceMinutes))
                    && (lastActivityBreakingEventOfPeriod == null || currentEvent.DateTime <= lastActivityBreakingEventOfPeriod.DateTime.AddMinutes(300)))
                {
                    calcValues.placeEntryAtEndDone = true;
                }
            }

            if (toleranceAccepted)
            {
                if (currentEvent.GnssPlaces != null)
                {
                    var tachographNationCode = EventBase.GetCountryIsoCodeFromEventValue(currentEvent.Value, currentEvent.EventType);

                    if (!String.IsNullOrEmpty(tachographNationCode))
                    {
                        // Compares the tachograph's ISO code with the map country of the GNSS
                        // position. Events without GNSS data or without a code are not compared.
                        if (currentEvent.GnssPlaces.MapsCountriesId != tachographNationCode)
                        {
                            calcValues.SetPlaceEntryDiffersInfo(tachographNationCode, currentEvent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans from the collection's current index, placed an hour before the period by
        /// CheckDrivePeriods, to 30 minutes after the period end, and looks only at
        /// activity-breaking events. Manual ones count only as a control check or as a power
        /// interruption not at exactly midnight. The first counted event, the last one not manual
        /// and not just after a 23:59 calibration change, and the last counted event come back as
        /// references for place entry.
        /// </summary>
        private static void GetFirstAndLastNonManualEventOfPeriodOrManualPause(TraficActivity peri, EventsCollection events, out Event firstNonManualEventOfPeriod,
                                                                               out Event lastNonManualEventOfPeriod, out Event lastActivityBreakingEventOfPeriod)
        {
            firstNonManualEventOfPeriod = null;
            lastNonManualEventOfPeriod = null;
            lastActivityBreakingEventOfPeriod = null;

            DateTime endOfPeriodPlus30M = peri.EndUtc.AddMinutes(30);
            for (int i = events.Index; i < events.Count; i++)
            {
                var thisEvent = events[i];
                if (thisEvent == null ||
                    thisEvent.DateTime >= endOfPeriodPlus30M)
                {
                    break;
                }

                if (thisEvent.EventType == EventTypes.VuLimits)
                {
                    continue;
                }

                // The false argument is passed unchanged to IsActivityBreaking. A null event ends
                // the scan as well.
                if (thisEvent.IsActivityBreaking(false))
                {
                    if (thisEvent.IsManualActivity)
                    {
                        if (thisEvent.EventSubType == EventSubtypes.PowerSupplyInterruption)
                        {
                            TimeSpan timeOfDay = thisEvent.DateTime.TimeOfDay;
                            if (timeOfDay.TotalSeconds <= 0)
                            {
                                continue;
                            }
                        }
                        else if (thisEvent.EventSubType != EventSubtypes.ControlCheck)
                        {
                            continue;
                        }
                    }
                    if (firstNonManualEventOfPeriod == null)
                    {
                        firstNonManualEventOfPeriod = thisEvent;
                    }

                    bool endOfDay = false;

                    if(i > 0)
                    {
                        // A calibration change at 23:59 just before the event marks a day
                        // boundary, so the event is not taken as the last real non-manual event.
                        if(events[i - 1].EventSubType == EventSubtypes.VuCalibrationChange)
                        {
                            if (events[i - 1].DateTime.Hour == 23)
                            {
                                if (events[i - 1].DateTime.Minute == 59)
                                {
                                    endOfDay = true;
                                }
                            }
                        }
                    }

                    if (!thisEvent.IsManualActivity && !endOfDay)
                    {
                        lastNonManualEventOfPeriod = thisEvent;
                    }
                    lastActivityBreakingEventOfPeriod = thisEvent;
                }
            }
        }

        /// <summary>
        /// The strict scan runs first, block after block, until it returns -1. With
        /// option_law_Calc_Drivebreak_default and at least one strict result, the used spans from
        /// the strict run are removed (as many as it found infringements) and the less strict scan
        /// runs. When its start index has moved forward, the block from the earlier index is
        /// checked again and kept, replaced or dropped. The less strict list is used when it has no
        /// more infringements than the strict list.
        /// </summary>
        private static List<Infringement> ContinuousDrivingValbezo(List<TraficActivity> simplifiedActivities, DrivePeriodValues calcValues)
        {
            List<Infringement> retInfrList = new List<Infringement>();
            int lastSearchindex = 0;
            do
            {
                Infringement newInfr = NextContinousDrivingPeriodStrictMethod(simplifiedActivities, calcValues, ref lastSearchindex);
                if (newInfr != null)
                {
                    retInfrList.Add(newInfr);
                }
            } while (lastSearchindex >= 0);

            if (calcValues.LawSettings.option_law_Calc_Drivebreak_default && retInfrList.Count > 0)
            {
                lastSearchindex = 0;
                calcValues.usedFourAndAHalfPeriods.RemoveLastNElementsOrLess(retInfrList.Count);

                List<Infringement> secondInfrList = new List<Infringement>();

                int previous1 = 0;
                int previous2 = 0;
                int previous3 = 0;
                do
                {
                    Infringement newInfr = NextContinousDrivingPeriodLessStrictMethod(simplifiedActivities, calcValues, ref lastSearchindex);
                    if (newInfr != null)
                    {
                        // previous2 and previous3 both receive the former previous1 below, so this
                        // test is true when the latest start index is larger than the one before
                        // it.
                        if (previous1 > previous2 && previous1 > previous3)
                        {
                            int previousIndex = previous2;
                            if (NextContinousDrivingPeriodStrictMethod(simplifiedActivities, calcValues, ref previousIndex) == null)
                            {
                                Infringement secondNewInfr = NextContinousDrivingPeriodLessStrictMethod(simplifiedActivities, calcValues, ref previousIndex);
                                if (secondNewInfr == null)
                                {
                                    if (previousIndex <= lastSearchindex || lastSearchindex < 0)
                                    {
                                        newInfr = null;
                                    }
                                    lastSearchindex = previousIndex;

                                    // Both rechecks found nothing. The current result is dropped
                                    // when the recheck ended at or before the current position, or
                                    // when the scan had finished. The three used spans the
                                    // rechecks and the current scan added are removed.
                                    calcValues.usedFourAndAHalfPeriods.RemoveLastNElementsOrLess(3);
                                }
                                else
                                {
                                    // The recheck from the earlier index gave an infringement,
                                    // which replaces the current one. The entry third from the end
                                    // of the used-span list is removed twice.
                                    newInfr = secondNewInfr;
                                    if (calcValues.usedFourAndAHalfPeriods.Count >= 3)
                                    {
                                        calcValues.usedFourAndAHalfPeriods.RemoveAt(calcValues.usedFourAndAHalfPeriods.Count - 3);
                                    }

                                    if (calcValues.usedFourAndAHalfPeriods.Count >= 3)
                                    {
                                        calcValues.usedFourAndAHalfPeriods.RemoveAt(calcValues.usedFourAndAHalfPeriods.Count - 3);
                                    }
                                }
                            }
                            else
                            {
                                calcValues.usedFourAndAHalfPeriods.RemoveLastNElementsOrLess(1);
                            }
                        }
                        if (newInfr != null)
                        {
                            secondInfrList.Add(newInfr);
                        }
                    }

                    previous2 = previous1;
                    previous3 = previous1;
                    previous1 = lastSearchindex;
                } while (lastSearchindex >= 0);
                // Ties go to the less strict list, so equal counts still take its spans and start
                // times.
                if (secondInfrList.Count <= retInfrList.Count)
                {
                    retInfrList = secondInfrList;
                }
            }
            return retInfrList;
        }

        /// <summary>
        /// Skips leading work and pauses, then sums drive until a closing pause: one of at least
        /// DrivePause, or one of at least BigPause after an earlier one of at least SmalPause. The
        /// block up to that pause is stored as a used span, of type Paus if within
        /// DrivetimeWithoutPause and of type None if over. When over, I7 or I4 is returned, and
        /// nIndex moves past the closing pause. Reaching the end without a closing pause gives -1
        /// and no infringement.
        /// </summary>
        private static Infringement NextContinousDrivingPeriodStrictMethod(List<TraficActivity> simplifiedActivities, DrivePeriodValues calcValues, ref int nIndex)
        {
            Infringement infriDriving = null;
            TraficActivity newActivity1 = null;
            TraficActivity newActivity2 = null;
            TimeSpan totalDriveTimeAfterNewActivity2 = TimeSpan.Zero;
            int savedStartIndex = nIndex;
            bool ignorePauseAtBeginning = true;
            DateTime exactPointOfExcessDriveTime = DateTime.MinValue;

            int i;
            for (i = nIndex; i < simplifiedActivities.Count; i++)
            {
                var simplTrafAct = simplifiedActivities.Get(i);
                if (ignorePauseAtBeginning)
                {
                    if (simplTrafAct.Activity == TraficActivity.enumActivity.simplifiedWork || simplTrafAct.Activity == TraficActivity.enumActivity.SimplifiedPause)
                    {
                        savedStartIndex = i + 1;
                        continue;
                    }
                }
                ignorePauseAtBeginning = false;
                if (simplTrafAct.Activity == TraficActivity.enumActivity.SimplifiedDrive)
                {
                    totalDriveTimeAfterNewActivity2 += simplTrafAct.Duration;
                    if (exactPointOfExcessDriveTime == DateTime.MinValue && totalDriveTimeAfterNewActivity2 > calcValues.LawSettings.DrivetimeWithoutPause)
                    {
                        // For example, a 4 h 30 min limit and a run 12:00–13:00 lifting drive from
                        // 4 h to 5 h gives 13:00 − 5 h + 4 h 30 min = 12:30.
                        exactPointOfExcessDriveTime = simplifiedActivities.Get(i).End - totalDriveTimeAfterNewActivity2 + calcValues.LawSettings.DrivetimeWithoutPause;
                    }
                }
                else if (simplTrafAct.Activity == TraficActivity.enumActivity.SimplifiedPause)
                {
                    if (simplTrafAct.Duration >= calcValues.LawSettings.DrivePause)
                    {
                        newActivity2 = simplTrafAct;
                    }
                    // The first pause of at least SmalPause opens the split. It cannot also close
                    // it, even if it reaches BigPause, unless it reaches DrivePause.
                    if (newActivity1 == null)
                    {
                        if (simplTrafAct.Duration >= calcValues.LawSettings.SmalPause)
                        {
                            newActivity1 = simplTrafAct;
                        }
                    }
                    else if (simplTrafAct.Duration >= calcValues.LawSettings.BigPause)
                    {
                        newActivity2 = simplTrafAct;
                    }

                    if (newActivity2 != null)
                    {
                        TraficActivity usedPeriod = new TraficActivity(TraficActivity.enumActivity.Paus, simplifiedActivities.Get(savedStartIndex).StartUtc, simplTrafAct.StartUtc, calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                        if (totalDriveTimeAfterNewActivity2 > calcValues.LawSettings.DrivetimeWithoutPause)
                        {
                            List<TraficActivity> threeBiggestSimplifiedPauses = ThreeBiggestSimplifiedPauses(simplifiedActivities, calcValues, savedStartIndex, i);
                            TimeSpan bigPausenTime = Check3BigestPauses(calcValues.LawSettings, threeBiggestSimplifiedPauses, simplTrafAct.End);
                            infriDriving = new Infringement(InfringementType.DailyInfringement, InfringementNumber.I7_Too_much_drive_without_pause, simplifiedActivities.Get(savedStartIndex).Start, simplTrafAct.Start, totalDriveTimeAfterNewActivity2,0);
                            // I4 replaces I7 when the counted best pauses plus the missing rest
                            // time reach DrivePauseForPauseMinoration with minoration on, and
                            // always for AETR, Ard, ChangeAetrAr and France payroll. I4 then
                            // carries the counted pause time instead of the drive time.
                            if (bigPausenTime + calcValues.missingResttimeForRestInfringement >= calcValues.LawSettings.DrivePauseForPauseMinoration && calcValues.LawSettings.DrivePauseMinoration
                                    || calcValues.LawSettings.Law == Laws.AETR || calcValues.LawSettings.Law == Laws.Ard || calcValues.LawSettings.Law == Laws.ChangeAetrAr || calcValues.LawSettings.Law == Laws.FrancePayrollVerification)
                            {
                                infriDriving = new Infringement(InfringementType.DailyInfringement, InfringementNumber.I4_Driving_break_after_driving_not_observed, simplifiedActivities.Get(savedStartIndex).Start, simplTrafAct.Start, bigPausenTime,0);
                            }
                            infriDriving.BigPausTime = totalDriveTimeAfterNewActivity2;
                            infriDriving.ExactPoint = exactPointOfExcessDriveTime;
                            infriDriving.DrivingPeriStart = infriDriving.Start;
                            infriDriving.Overtime2 = threeBiggestSimplifiedPauses.Get(0).Duration;
                            infriDriving.Overtime3 = threeBiggestSimplifiedPauses.Get(1).Duration;
                            infriDriving.Overtime4 = threeBiggestSimplifiedPauses.Get(2).Duration;
                            infriDriving.restTimes = AllSimplifiedPauses(simplifiedActivities, savedStartIndex, i, 10, calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                            infriDriving.MaxRestDuration = infriDriving.restTimes.DefaultIfEmpty().Max(x => x?.Duration);
                            infriDriving.Over = (float)calcValues.LawSettings.DrivetimeWithoutPause.TotalHours;
                            usedPeriod.Activity = TraficActivity.enumActivity.None;
                        }
                        calcValues.usedFourAndAHalfPeriods.Add(usedPeriod);
                        i++;
                        nIndex = i;
                        break;
                    }
                }
            }
            // Reaching the end without a closing pause returns -1, which ends the do/while loop in
            // ContinuousDrivingValbezo.
            if (i >= simplifiedActivities.Count)
            {
                nIndex = -1;
            }

            return infriDriving;
        }

        /// <summary>
        /// Like the strict scan, but while drive is within the limit a pause of at least
        /// DrivePause, or of at least BigPause after a split start, resets the block start to after
        /// that pause. Only once drive is over the limit does a BigPause close the block. If a
        /// reset pause was seen, no infringement is made: the span up to that pause is stored as
        /// Drive and the search goes on after it. At the end of the list a block over the limit
        /// with no reset pause still gives an infringement.
        /// </summary>
        private static Infringement NextContinousDrivingPeriodLessStrictMethod(List<TraficActivity> simplifiedActivities, DrivePeriodValues calcValues, ref int nIndex)
        {
            Infringement infriDriving = null;
            int savedIndexStart = nIndex;
            TraficActivity newActivity1 = null;
            TraficActivity newActivity2 = null;
            TraficActivity workTimeToAddBeforAndAfter = null;
            TraficActivity savedWorkTime = null;
            TimeSpan totalDriveTimeAfterNewActivity2 = TimeSpan.Zero;
            DateTime exactPointOfExcessDriveTime = DateTime.MinValue;
            TraficActivity usedPauseWithoutWork;


            int searchIndexStart = nIndex;
            bool ignorePauseAtBeginning = true;

            int i;
            for (i = nIndex; i < simplifiedActivities.Count; i++)
            {
                savedWorkTime = simplifiedActivities.Get(i);
                if (ignorePauseAtBeginning)
                {
                    if (savedWorkTime.Activity == TraficActivity.enumActivity.simplifiedWork || savedWorkTime.Activity == TraficActivity.enumActivity.SimplifiedPause)
                    {
                        searchIndexStart = i + 1;
                        continue;
                    }
                }
                ignorePauseAtBeginning = false;
                if (savedWorkTime.Activity == TraficActivity.enumActivity.SimplifiedDrive)
                {
                    totalDriveTimeAfterNewActivity2 += savedWorkTime.Duration;
                    if (exactPointOfExcessDriveTime == DateTime.MinValue && totalDriveTimeAfterNewActivity2 > calcValues.LawSettings.DrivetimeWithoutPause)
                    {
                        exactPointOfExcessDriveTime = simplifiedActivities.Get(i).End - totalDriveTimeAfterNewActivity2 + calcValues.LawSettings.DrivetimeWithoutPause;
                    }
                }
                if (savedWorkTime.Activity == TraficActivity.enumActivity.SimplifiedPause)
                {
                    // Over the limit, only a pause of at least BigPause can close the block.
                    // Shorter pauses are then ignored.
                    if (totalDriveTimeAfterNewActivity2 > calcValues.LawSettings.DrivetimeWithoutPause)
                    {
                        if (savedWorkTime.Duration >= calcValues.LawSettings.BigPause)
                        {
                            newActivity2 = savedWorkTime;
                        }
                    }
                    else
                    {
                        if (savedWorkTime.Duration >= calcValues.LawSettings.DrivePause)
                        {
                            workTimeToAddBeforAndAfter = savedWorkTime;
                            savedIndexStart = i;
                            newActivity1 = savedWorkTime;
                        }
                        if (newActivity1 == null)
                        {
                            if (savedWorkTime.Duration >= calcValues.LawSettings.SmalPause)
                            {
                                newActivity1 = savedWorkTime;
                            }
                        }
                        else if (savedWorkTime.Duration >= calcValues.LawSettings.BigPause)
                        {
                            workTimeToAddBeforAndAfter = savedWorkTime;
                            savedIndexStart = i;
                        }
                    }

                    if (newActivity2 != null)
                    {
                        // Drive before the reset pause passed with its own pause, so it is
                        // recorded and the search restarts right after that pause, judging what
                        // follows as a new block.
                        if (workTimeToAddBeforAndAfter != null) // Neu
                        {
                            usedPauseWithoutWork = new TraficActivity(TraficActivity.enumActivity.Drive,
                                simplifiedActivities.Get(searchIndexStart).StartUtc, workTimeToAddBeforAndAfter.StartUtc, calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                            nIndex = (savedIndexStart + 1);
                        }
                        else
                        {
                            List<TraficActivity> threeBiggestSimplifiedPauses = ThreeBiggestSimplifiedPauses(simplifiedActivities, calcValues, searchIndexStart, i);
                            TimeSpan bigPausenTime = Check3BigestPauses(calcValues.LawSettings, threeBiggestSimplifiedPauses, savedWorkTime.End);
                            infriDriving = new Infringement(InfringementType.DailyInfringement, InfringementNumber.I7_Too_much_drive_without_pause, simplifiedActivities.Get(searchIndexStart).Start, savedWorkTime.Start, totalDriveTimeAfterNewActivity2,0);
                            if (bigPausenTime + calcValues.missingResttimeForRestInfringement >= calcValues.LawSettings.DrivePauseForPauseMinoration && calcValues.LawSettings.DrivePauseMinoration
                                || calcValues.LawSettings.Law == Laws.AETR || calcValues.LawSettings.Law == Laws.Ard || calcValues.LawSettings.Law == Laws.ChangeAetrAr || calcValues.LawSettings.Law == Laws.FrancePayrollVerification)
                            {
                                infriDriving = new Infringement(InfringementType.DailyInfringement, InfringementNumber.I4_Driving_break_after_driving_not_observed, simplifiedActivities.Get(searchIndexStart).Start, savedWorkTime.Start, bigPausenTime,0);
                            }
                            infriDriving.BigPausTime = totalDriveTimeAfterNewActivity2;
                            infriDriving.ExactPoint = exactPointOfExcessDriveTime;
                            infriDriving.DrivingPeriStart = infriDriving.Start;
                            infriDriving.Overtime2 = threeBiggestSimplifiedPauses.Get(0).Duration;
                            infriDriving.Overtime3 = threeBiggestSimplifiedPauses.Get(1).Duration;
                            infriDriving.Overtime4 = threeBiggestSimplifiedPauses.Get(2).Duration;
                            infriDriving.restTimes = AllSimplifiedPauses(simplifiedActivities, searchIndexStart, i, 10, calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                            infriDriving.MaxRestDuration = infriDriving.restTimes.DefaultIfEmpty().Max(x => x?.Duration);
                            infriDriving.Over = (float)calcValues.LawSettings.DrivetimeWithoutPause.TotalHours;

                            usedPauseWithoutWork = new TraficActivity(TraficActivity.enumActivity.None,
                                simplifiedActivities.Get(searchIndexStart).StartUtc, savedWorkTime.StartUtc, calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                            nIndex = i + 1;
                        }
                        calcValues.usedFourAndAHalfPeriods.Add(usedPauseWithoutWork);

                        if (nIndex >= simplifiedActivities.Count)
                        {
                            nIndex = -1;
                        }
                        return infriDriving;
                    }
                }
            }
            nIndex = -1;

            // End of list with the block over the limit: the infringement ends at the last run's
            // start. Here the I4 test uses DrivePause instead of DrivePauseForPauseMinoration and
            // leaves out the law list used above.
            if (totalDriveTimeAfterNewActivity2 > calcValues.LawSettings.DrivetimeWithoutPause && workTimeToAddBeforAndAfter == null)
            {
                List<TraficActivity> threeBiggestSimplifiedPauses = ThreeBiggestSimplifiedPauses(simplifiedActivities, calcValues, searchIndexStart, i);
                TimeSpan bigPausenTime = Check3BigestPauses(calcValues.LawSettings, threeBiggestSimplifiedPauses, savedWorkTime.End);
                infriDriving = new Infringement(InfringementType.DailyInfringement, InfringementNumber.I7_Too_much_drive_without_pause, simplifiedActivities.Get(searchIndexStart).Start, savedWorkTime.Start, totalDriveTimeAfterNewActivity2,0);
                if (bigPausenTime + calcValues.missingResttimeForRestInfringement >= calcValues.LawSettings.DrivePause && calcValues.LawSettings.DrivePauseMinoration)
                {
                    infriDriving = new Infringement(InfringementType.DailyInfringement, InfringementNumber.I4_Driving_break_after_driving_not_observed, simplifiedActivities.Get(searchIndexStart).Start, savedWorkTime.Start, bigPausenTime,0);
                }
                infriDriving.BigPausTime = totalDriveTimeAfterNewActivity2;
                infriDriving.DrivingPeriStart = infriDriving.Start;
                infriDriving.DrivingPeriStart = infriDriving.Start;
                infriDriving.ExactPoint = exactPointOfExcessDriveTime;
                infriDriving.Overtime2 = threeBiggestSimplifiedPauses.Get(0).Duration;
                infriDriving.Overtime3 = threeBiggestSimplifiedPauses.Get(1).Duration;
                infriDriving.Overtime4 = threeBiggestSimplifiedPauses.Get(2).Duration;
                infriDriving.restTimes = AllSimplifiedPauses(simplifiedActivities, searchIndexStart, i, 10, calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                infriDriving.MaxRestDuration = infriDriving.restTimes.DefaultIfEmpty().Max(x => x?.Duration);
                infriDriving.Over = (float)calcValues.LawSettings.DrivetimeWithoutPause.TotalHours;
                usedPauseWithoutWork = new TraficActivity(TraficActivity.enumActivity.None,
                    simplifiedActivities.Get(searchIndexStart).StartUtc, savedWorkTime.StartUtc, calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                calcValues.usedFourAndAHalfPeriods.Add(usedPauseWithoutWork);
                nIndex = -1;
                return infriDriving;
            }
            if (workTimeToAddBeforAndAfter != null) // Neu
            {
                usedPauseWithoutWork = new TraficActivity(TraficActivity.enumActivity.Drive,
                    simplifiedActivities.Get(searchIndexStart).StartUtc, workTimeToAddBeforAndAfter.StartUtc, calcValues.DisplayUTC, calcValues.TimeZoneInfo);
                calcValues.usedFourAndAHalfPeriods.Add(usedPauseWithoutWork);
                nIndex = savedIndexStart + 1;
            }
            if (nIndex >= simplifiedActivities.Count)
            {
                nIndex = -1;
            }

            return infriDriving;
        }

        /// <summary>
        /// Keeps the three longest pauses between start and end inclusive by insertion into three
        /// placeholder slots with MinValue times. The scan stops once the drive passes
        /// DrivetimeWithoutPause, so pauses after the excess point are left out. The slots are then
        /// ordered by TraficActivity's own comparison.
        /// </summary>
        private static List<TraficActivity> ThreeBiggestSimplifiedPauses(List<TraficActivity> trafColect, DrivePeriodValues calcValues, int start, int end)
        {
            List<TraficActivity> retTraficActivity = new List<TraficActivity>();
            retTraficActivity.Add(new TraficActivity(TraficActivity.enumActivity.SimplifiedPause, DateTime.MinValue, DateTime.MinValue, calcValues.DisplayUTC, calcValues.TimeZoneInfo));
            retTraficActivity.Add(new TraficActivity(TraficActivity.enumActivity.SimplifiedPause, DateTime.MinValue, DateTime.MinValue, calcValues.DisplayUTC, calcValues.TimeZoneInfo));
            retTraficActivity.Add(new TraficActivity(TraficActivity.enumActivity.SimplifiedPause, DateTime.MinValue, DateTime.MinValue, calcValues.DisplayUTC, calcValues.TimeZoneInfo));
            TimeSpan totalDriveTimeToLastPaus = TimeSpan.Zero;
            for (int i = start; i <= end; i++)
            {
                var getTrafAct = trafColect.Get(i);
                if (getTrafAct.Activity == TraficActivity.enumActivity.SimplifiedPause)
                {
                    if (retTraficActivity[0].Duration < getTrafAct.Duration)
                    {
                        retTraficActivity[2] = retTraficActivity[1];
                        retTraficActivity[1] = retTraficActivity[0];
                        retTraficActivity[0] = getTrafAct;
                    }
                    else if (retTraficActivity[1].Duration < getTrafAct.Duration)
                    {
                        retTraficActivity[2] = retTraficActivity[1];
                        retTraficActivity[1] = getTrafAct;
                    }
                    else if (retTraficActivity[2].Duration < getTrafAct.Duration)
                    {
                        retTraficActivity[2] = getTrafAct;
                    }
                }
                else if (getTrafAct.Activity == TraficActivity.enumActivity.SimplifiedDrive)
                {
                    totalDriveTimeToLastPaus += getTrafAct.Duration;
                    if (totalDriveTimeToLastPaus > calcValues.LawSettings.DrivetimeWithoutPause)
                    {
                        break; //Sicherheitsschleife
                    }
                }
            }
            retTraficActivity.Sort();
            return retTraficActivity;
        }

        /// <summary>
        /// Adds up the pauses that started before the end of the drive window and last at least
        /// SmalPause. When slot 0 is a big pause, slots 1 and 2 count only if they are big as well.
        /// Slot 2 counts only while fewer than two are counted. For example, with SmalPause 15 and
        /// BigPause 30 minutes, slots of 35, 20 and 16 minutes give 35. Slots of 20, 16 and 10 give
        /// 36.
        /// </summary>
        public static TimeSpan Check3BigestPauses(LawSettings lawSettings, List<TraficActivity> threeBiggest, DateTime Endof4_5Drive)
        {
            TimeSpan totalPauses = TimeSpan.Zero;
            int countedPauses = 0;
            bool firstIsBigPause = false;

            if (threeBiggest.Get(0).Start < Endof4_5Drive && threeBiggest.Get(0).Duration >= lawSettings.SmalPause)
            {
                totalPauses += threeBiggest.Get(0).Duration;
                countedPauses++;
            }
            if (threeBiggest.Get(0).Duration >= lawSettings.BigPause)
            {
                firstIsBigPause = true;
            }
            if (!firstIsBigPause || threeBiggest.Get(1).Duration >= lawSettings.BigPause)
            {
                if (threeBiggest.Get(1).Start < Endof4_5Drive && threeBiggest.Get(1).Duration >= lawSettings.SmalPause)
                {
                    totalPauses += threeBiggest.Get(1).Duration;
                    countedPauses++;
                }
            }
            if (!firstIsBigPause || threeBiggest.Get(2).Duration >= lawSettings.BigPause)
            {
                if (countedPauses < 2 && threeBiggest.Get(2).Start < Endof4_5Drive && threeBiggest.Get(2).Duration >= lawSettings.SmalPause)
                {
                    totalPauses += threeBiggest.Get(2).Duration;
                }
            }
            return totalPauses;
        }

        /// <summary>
        /// Copies the pauses of at least minMinute minutes from start to end − 1. Callers pass the
        /// closing pause's index as end, so the closing pause is not listed. With minMinute 10, a
        /// 9.5-minute pause is left out.
        /// </summary>
        public static List<TraficActivity> AllSimplifiedPauses(List<TraficActivity> trafCollect, int start, int end, int minMinute, bool displayUTC, TimeZoneInfo timeZoneInfo)
        {
            List<TraficActivity> pauses = new List<TraficActivity>();
            for (int i = start; i <= end - 1; i++)
            {
                var trafAct = trafCollect.Get(i);
                if (trafAct.Activity == TraficActivity.enumActivity.SimplifiedPause &&
                    trafAct.Duration.TotalMinutes >= minMinute)
                {
                    pauses.Add(new TraficActivity(trafAct.Activity, trafAct.StartUtc, trafAct.EndUtc, displayUTC, timeZoneInfo));
                }
            }
            return pauses;
        }

        /// <summary>
        /// Details of one mismatch between the tachograph place entry and the GNSS country, built
        /// by SetPlaceEntryDiffersInfo and written as JSON into the I24 infringement's
        /// AdditionalText. CauseEvent stays out of the serialized form but supplies the
        /// infringement's time and source.
        /// </summary>
        [Serializable]
        [System.Runtime.Serialization.DataContract]
        public class PlaceEntryInfo
        {
            [System.Runtime.Serialization.DataMember]
            public bool PlaceEntryDiffers { get; set; }

            /// <summary>
            /// Null means no distance is known. AddPlaceOfEntryDifferentFromGpsInfringement then
            /// reports the mismatch without applying the tolerance.
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            public Double? ShortestDistanceToBorder { get; set; }

            [System.Runtime.Serialization.DataMember]
            public String TachoGraphPlaceEntryCode { get; set; }

            [System.Runtime.Serialization.DataMember]
            public String GnssPlaceEntryCode { get; set; }

            [System.Runtime.Serialization.DataMember]
            public Double Longitude { get; set; }

            [System.Runtime.Serialization.DataMember]
            public Double Latitude { get; set; }

            [System.Runtime.Serialization.DataMember]
            public byte Accuracy { get; set; }

            [System.Runtime.Serialization.IgnoreDataMember]
            public Event CauseEvent { get; set; }
        }

        /// <summary>
        /// Summary of the calculated values of DrivePeriods
        /// </summary>
        internal class DrivePeriodValues
        {
            /// <summary>
            /// The caller's collection. Scans here move its cursor and date bounds and swap its
            /// filter, so its position after Check is not the one before.
            /// </summary>
            public EventsCollection events { get; set; }
            public List<TraficActivity> drive { get; set; }
            /// <summary>
            /// Spans of drive blocks already judged by the continuous-driving scans. The less
            /// strict scan and ContinuousDrivingValbezo remove entries from its tail, so they
            /// expect the last entries to be their own.
            /// </summary>
            public List<TraficActivity> usedFourAndAHalfPeriods { get; set; }
            public LawSettings LawSettings { get; set; }
            public InfringementDefinition CalcDefinition { get; set; }
            public List<TraficActivity> periods { get; set; }
            public List<Infringement> InfringementList { get; set; }
            /// <summary>
            /// Shared output for remaining-time figures: last data time, last day's drive, weekly
            /// extension counts.
            /// </summary>
            public RemainingTimesValues scheduler { get; set; }
            public TimeSpan missingResttimeForRestInfringement { get; set; }
            /// <summary>
            /// Copies of the settings' tolerance values taken at construction. The manual-entry
            /// check in this class reads the settings directly.
            /// </summary>
            public TimeSpan checkMinManualEntryToleranceValue { get; set; }
            public TimeSpan checkMaxManualEntryToleranceValue { get; set; }
            /// <summary>
            /// Number of periods in the current week whose drive passed the ordinary limit. It
            /// carries over from period to period and restarts when a period starts in a later week
            /// or the week correction moves the week.
            /// </summary>
            public int weeklyLongDriveTimes { get; set; }
            /// <summary>
            /// MinValue makes the first period with drive activities reset the weekly counters.
            /// </summary>
            public DateTime weekStart { get; set; } = DateTime.MinValue;
            public DateTime infringementEndDateTimeUtc { get; set; }
            public DateTime infringementsStartUtc { get; set; }
            public bool driverIsSelfdriver { get; set; }
            public bool DisplayUTC { get; set; }
            public TimeZoneInfo TimeZoneInfo { get; set; }
            /// <summary>
            /// Per-period flags, cleared by ResetPeriodScopeProperties and copied onto the
            /// infringements of that period.
            /// </summary>
            public bool hasOutOfScopeEvent { get; set; }
            public bool hasFerryTrainPassage { get; set; }
            public bool hasDriverDrive { get; set; }
            public bool scopeIsOut { get; set; }

            public DateTime limit { get; set; }

            /// <summary>
            /// Set by the place-entry scan and read by AddPlaceEntryInfringements within the same
            /// period.
            /// </summary>
            public bool placeEntryAtBeginnDone { get; set; }

            public bool placeEntryAtEndDone { get; set; }

            /// <summary>
            /// State of the departure check for the current vehicle stint, cleared by
            /// ResetDepartureCheckProperties at each stint change.
            /// </summary>
            public bool departureCheckDone { get; set; }
            public PlaceEntryInfo PlaceEntryDiffersInfo { get; set; }

            public TimeSpan driveUntilDeparture { get; set; }

            public TimeSpan workUntilDeparture { get; set; }

            public bool isExcessDriveBeforeDepartureCheck { get; set; }
            public RestTimeCollection Rests { get; internal set; }
            public RestTimeCollection WeeklyRests { get; internal set; }
            public TimeSpan Morethan9hFirstTime { get; set; } = TimeSpan.Zero;
            public TimeSpan Morethan9hSecondTime { get; set; } = TimeSpan.Zero;
            /// <summary>
            /// MaxValue until Check finds an activity event, so without one no manual-entry gap is
            /// held back by this bound.
            /// </summary>
            public DateTime lastDriverCardEvents { get; set; } = DateTime.MaxValue;
            /// <summary>
            /// Filled per week by GetDayTotalAllowedDriveTime and returned by Check as its out
            /// value.
            /// </summary>
            public Dictionary<DateTime, TimeSpan> WeekAllowedAdditionalTime { get; set; }

            public DrivePeriodValues(LawSettings lawSettings)
            {
                LawSettings = lawSettings;
                checkMinManualEntryToleranceValue = this.LawSettings.CheckMinManualEntryToleranceValue;
                checkMaxManualEntryToleranceValue = this.LawSettings.CheckMaxManualEntryToleranceValue;
                WeekAllowedAdditionalTime = new Dictionary<DateTime, TimeSpan>() { };
            }

            /// <summary>
            /// Replaces any earlier mismatch of the period, so only the last one is reported.
            /// evnt.GnssPlaces must be non-null, as IsPlaceEntryCheckPerformed makes sure.
            /// </summary>
            public void SetPlaceEntryDiffersInfo(string tachographNationCode, Event evnt)
            {
                this.PlaceEntryDiffersInfo = new PlaceEntryInfo()
                {
                    PlaceEntryDiffers = true,
                    GnssPlaceEntryCode = evnt.GnssPlaces.MapsCountriesId,
                    ShortestDistanceToBorder = evnt.GnssPlaces.ShortestDistanceToBorder,
                    TachoGraphPlaceEntryCode = tachographNationCode,
                    Latitude = evnt.GnssPlaces.Latitude,
                    Longitude = evnt.GnssPlaces.Longitude,
                    Accuracy = evnt.GnssPlaces.GnssAccuracy,
                    CauseEvent = evnt
                };
            }

            /// <summary>
            /// Does not touch the departure-check state or the weekly counters, which have their
            /// own lifetimes.
            /// </summary>
            public void ResetPeriodScopeProperties()
            {
                this.hasOutOfScopeEvent = false;
                this.hasFerryTrainPassage = false;
                this.hasDriverDrive = false;
                this.scopeIsOut = false;
                this.placeEntryAtBeginnDone = false;
                this.placeEntryAtEndDone = false;
                this.PlaceEntryDiffersInfo = null;
            }

            public void ResetDepartureCheckProperties()
            {
                this.departureCheckDone = false;
                this.driveUntilDeparture = TimeSpan.Zero;
                this.workUntilDeparture = TimeSpan.Zero;
                this.isExcessDriveBeforeDepartureCheck = false;
            }

            /// <summary>
            /// Sets the injury value and amount, attaches the event source when one is given,
            /// appends to the shared list, and returns the same object. Callers can still set
            /// fields such as AdditionalText after it is added.
            /// </summary>
            public Infringement AddInfringement(
                            InfringementType infriType,
                            InfringementNumber infriNumber,
                            DateTime start,
                            DateTime end,
                            TimeSpan overtime,
                            int countOcurrences,
                            Event eventSourceInfo)
            {
                Infringement infri = new Infringement(infriType, infriNumber, start, end, overtime, countOcurrences);
                infri.setInuryValue(this.LawSettings);
                this.CalcDefinition.SetInfringementAmount(infri);
                if (eventSourceInfo != null)
                {
                    infri.SetEventSourceId(eventSourceInfo);
                }
                this.InfringementList.Add(infri);
                return infri;
            }
        }
    }
}
