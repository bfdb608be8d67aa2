/*
 * Turns tachograph entities (traffic activities, period activities, driver and vehicle day
 * activity details, events, infringements and shifts) into the DayGraphics data contract objects
 * that draw one day's bar graph. Activities are first reduced to a BarGraphActivityType, either
 * through FromTrafficActivity and FromActivityDetails or through the masked-flag switches inside
 * the day converters. That type then selects the colour from GetRgbColor and the bar height from
 * GetRelativeHeight. Several day converters stop at the first item past the requested day, so they
 * expect input ordered by start. ConvertAndFillEvents rewrites ActivityEnd on the passed events
 * through JoinConsecutiveActivities, replaces the event lists of the day collection and reads its
 * DayUsagePeriods, which must already be filled. colorLock serialises updates to a colour map that
 * the caller supplies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GaltaFen.DataContract;
using GaltaFen.DataContract.CommonProperties;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes;
using DradeVik.Tplus.Utils;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using EventTypes = DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes;

namespace TPlus.Wrapper.DayGraphics
{

    /// <summary>
    /// Konvertiert  Entitäten in GaltaFen.DataContract.DayGraphics
    /// </summary>
    public static class ConversionRules
    {
        private const int IgnoreNotRegisteredMinutes = 0;

        /// <summary>
        /// Bits der Aktivitätsdetails, die für die Zuordnung der Aktivität ausgewertet werden
        /// </summary>
        private const ActivityDetailFlags ActivityDetailMask = (ActivityDetailFlags)0x00C0007F;

        /// <summary>
        /// Marks an activity end that is not set. JoinConsecutiveActivities writes it into events
        /// whose end it has moved onto an earlier event, and ConvertAndFillEvents converts an
        /// ActivityEnd to UTC only when it lies after this date.
        /// </summary>
        private static readonly DateTime MinValidDate = new DateTime(1900, 1, 1);

        #region het

        /// <summary>
        /// Maps one traffic activity to a bar type in three steps. A null anywhere along
        /// trafficActivity, StartEvent or its Activity value gives None. A detail equal to
        /// Undefined falls back to the coarser enumActivity of the traffic activity. Every other
        /// detail goes through the masked-flag mapping in FromActivityDetails.
        /// </summary>
        public static BarGraphActivityType FromTrafficActivity(TraficActivity trafficActivity)
        {
            // The null-conditional chain makes detailId null both for a missing traffic activity
            // and for a missing start event, so both cases end in the same None branch.
            var detailId = trafficActivity?.StartEvent?.Activity;
            ActivityDetailFlags? detail = detailId == null ? null : (ActivityDetailFlags?)detailId.Value;

            if (detail == null)
            {
                return BarGraphActivityType.None;
            }
            if (detail == ActivityDetailFlags.Undefined)
            {
                // trafficActivity cannot be null here, because a non-null detail needed it to read
                // StartEvent.
                return FromTrafficActivityEnum(trafficActivity.Activity);
            }

            return FromActivityDetails(detail.Value);
        }

        /// <summary>
        /// Masks the flags first, so bits outside ActivityDetailMask do not change the result. Only
        /// the six listed flag values map to a bar type, and ShortPause and TimaShortPause keep
        /// separate types here without any law setting being applied. Any other masked value
        /// returns None.
        /// </summary>
        public static BarGraphActivityType FromActivityDetails(ActivityDetailFlags activity)
        {
            switch (activity & ActivityDetailMask)
            {
                case ActivityDetailFlags.Drive:
                    return BarGraphActivityType.Drive;
                case ActivityDetailFlags.Standby:
                    return BarGraphActivityType.Standby;
                case ActivityDetailFlags.Work:
                    return BarGraphActivityType.Work;
                case ActivityDetailFlags.ShortPause:
                    return BarGraphActivityType.ShortPause;
                case ActivityDetailFlags.TimaShortPause:
                    return BarGraphActivityType.ShortPauseAsTimaWork;
                case ActivityDetailFlags.TimaWork:
                    return BarGraphActivityType.TimaWork;
                default:
                    return BarGraphActivityType.None;
            }
        }

        /// <summary>
        /// Coarse mapping used when the detail flags are Undefined. The two drive values, the two
        /// standby values and the two rest values map as grouped below, BB becomes OutOfScope, and
        /// Sonstiges or any unlisted value becomes None. Short pauses and Tima work cannot come out
        /// of this path.
        /// </summary>
        public static BarGraphActivityType FromTrafficActivityEnum(
            TraficActivity.enumActivity activity)
        {
            switch (activity)
            {
                case TraficActivity.enumActivity.eAktivity:
                case TraficActivity.enumActivity.StadtverkehrOderMenschlicheMuskelkraft:
                    return BarGraphActivityType.Drive;
                case TraficActivity.enumActivity.Work:
                    return BarGraphActivityType.Work;
                case TraficActivity.enumActivity.SilentTimaPeriod:
                case TraficActivity.enumActivity.BereitschaftImRoller:
                    return BarGraphActivityType.Standby;
                case TraficActivity.enumActivity.eRuhezeit45:
                case TraficActivity.enumActivity.eRuhezeit96:
                    return BarGraphActivityType.Pause;
                case TraficActivity.enumActivity.BB:
                    return BarGraphActivityType.OutOfScope;
                case TraficActivity.enumActivity.Sonstiges:
                default:
                    return BarGraphActivityType.None;
            }
        }

        #endregion

        /// <summary>
        /// Picks a colour from the coarse activity enum. With isSchemaRGB false, work and rest swap
        /// colours (work blue, rest forest green), while drive stays red and standby Peru in both
        /// schemas. Example: a Work activity with TimaWork set returns LawnGreen in either schema,
        /// whereas a Drive activity with TimaWork set stays red.
        /// </summary>
        public static int GetRgbColorFromInfringgementCalculation(bool isSchemaRGB, TraficActivity trafficActivity)
        {
            int resultColor;

            var redArgb = Color.Red.ToArgb();
            var greenArgb = (isSchemaRGB ? Color.ForestGreen : Color.Blue).ToArgb();
            var peruArgb = Color.Peru.ToArgb();
            var blueArgb = (isSchemaRGB ? Color.Blue : Color.ForestGreen).ToArgb();
            var schemaDarkBlueArgb = (isSchemaRGB ? Color.DarkBlue : Color.DarkGreen).ToArgb();
            var lawnGreenArgb = Color.LawnGreen.ToArgb();

            // The work colour is replaced before the switch, so only the Work case sees LawnGreen
            // and every other case ignores TimaWork.
            if (trafficActivity.TimaWork)
            {
                greenArgb = lawnGreenArgb;
            }

            switch (trafficActivity.Activity)
            {
                // Arbeit
                case TraficActivity.enumActivity.Work:
                    resultColor = greenArgb;
                    break;
                // Lenken
                case TraficActivity.enumActivity.eAktivity:
                case TraficActivity.enumActivity.StadtverkehrOderMenschlicheMuskelkraft:
                    resultColor = redArgb;
                    break;
                // Bereitschaft
                case TraficActivity.enumActivity.SilentTimaPeriod:
                case TraficActivity.enumActivity.BereitschaftImRoller:
                    resultColor = peruArgb;
                    break;
                // Ruhezeit
                case TraficActivity.enumActivity.Sonstiges:
                // Sonstiges, both rest values, BB and any other value all get the rest colour.
                default:
                    resultColor = blueArgb;
                    break;
            }

            return resultColor;
        }

        /// <summary>
        /// Colour for a bar type. The non-RGB schema swaps work and rest colours and turns standby
        /// yellow, the same colour NotDocumentedPause has in both schemas. fillBreaks only affects
        /// Pause and ShortPause: with it they get the rest colour, and without it they are
        /// transparent, so the break shows as empty space. Example: with isSchemaRGB false, Work
        /// gives Blue and Pause with fillBreaks gives ForestGreen.
        /// </summary>
        public static int GetRgbColor(bool isSchemaRGB, BarGraphActivityType dayDataType, bool fillBreaks)
        {
            var transparentArgb = Color.Transparent.ToArgb();

            // None returns before any colour lookups are made; the later None case gives the same
            // result.
            if (dayDataType == BarGraphActivityType.None)
            {
                return transparentArgb;
            }

            var redArgb = Color.Red.ToArgb();
            var greenArgb = (isSchemaRGB ? Color.ForestGreen : Color.Blue).ToArgb();
            var peruArgb = (isSchemaRGB ? Color.Peru : Color.Yellow).ToArgb();
            var blueArgb = (isSchemaRGB ? Color.Blue : Color.ForestGreen).ToArgb();
            var lawnGreenArgb = Color.LawnGreen.ToArgb();
            var schemaDarkBlueArgb = (isSchemaRGB ? Color.DarkBlue : Color.DarkGreen).ToArgb();
            var yellowArgb = Color.Yellow.ToArgb();
            var orangeArgb = Color.Orange.ToArgb();

            switch (dayDataType)
            {
                case BarGraphActivityType.None:
                    return transparentArgb;
                case BarGraphActivityType.Pause:
                case BarGraphActivityType.ShortPause:
                    {
                        return (fillBreaks ? blueArgb : transparentArgb);
                    }
                // Manual unknown and manual short pause share the dark colour of the schema
                // (DarkBlue for RGB, DarkGreen otherwise). Manual work and manual standby reuse
                // the normal work and standby colours.
                case BarGraphActivityType.ManualUnknown:
                case BarGraphActivityType.ManualShortPause:
                    return schemaDarkBlueArgb;
                case BarGraphActivityType.Work:
                case BarGraphActivityType.ShortPauseAsWork:
                case BarGraphActivityType.ManualWork:
                case BarGraphActivityType.ManualShortPauseAsWork:
                    return greenArgb;
                case BarGraphActivityType.Drive:
                    return redArgb;
                case BarGraphActivityType.Standby:
                case BarGraphActivityType.ManualStandby:
                    return peruArgb;
                case BarGraphActivityType.TimaWork:
                case BarGraphActivityType.ShortPauseAsTimaWork:
                    return lawnGreenArgb;
                case BarGraphActivityType.NotDocumentedPause:
                    return yellowArgb;
                case BarGraphActivityType.OutOfScope:
                    return orangeArgb;
                default:
                    return transparentArgb;
            }
        }

        /// <summary>
        /// Bar height as a percentage of the full row. Main activities get 100 and short pauses 50.
        /// NotDocumentedPause, ManualUnknown, ManualWork and ManualStandby get 40, the two manual
        /// short pause types 30 and None 0. Unlisted types fall to 100.
        /// ConvertDriverDayActivityDetails marks every height below 100 as half height.
        /// </summary>
        public static int GetRelativeHeight(BarGraphActivityType dayDataType)
        {
            const int fullHeight = 100;
            const int halfHeight = 50;
            const int lowerHeight = 40;
            const int lowesHeight = 30;
            const int relativHeight0 = 0;

            switch (dayDataType)
            {
                case BarGraphActivityType.None:
                    return relativHeight0;
                case BarGraphActivityType.Pause:
                case BarGraphActivityType.Drive:
                case BarGraphActivityType.Work:
                case BarGraphActivityType.Standby:
                case BarGraphActivityType.TimaWork:
                    return fullHeight;
                case BarGraphActivityType.ShortPause:
                case BarGraphActivityType.ShortPauseAsWork:
                case BarGraphActivityType.ShortPauseAsTimaWork:
                    return halfHeight;
                case BarGraphActivityType.ManualShortPause:
                case BarGraphActivityType.ManualShortPauseAsWork:
                    return lowesHeight;
                case BarGraphActivityType.NotDocumentedPause:
                case BarGraphActivityType.ManualUnknown:
                case BarGraphActivityType.ManualWork:
                case BarGraphActivityType.ManualStandby:
                    return lowerHeight;
                default:
                    return fullHeight;
            }
        }

        /// <summary>
        /// Colour for a raw event by its subtype, tested in the order drive, work, standby, pause,
        /// so the first matching predicate wins; no match is transparent. Unlike the bar-type
        /// overload, standby stays Peru in both schemas, while work and pause swap between forest
        /// green and blue as elsewhere.
        /// </summary>
        public static int GetRgbColor(bool isSchemaRGB, Event evnt)
        {
            var transparentArgb = Color.Transparent.ToArgb();

            var redArgb = Color.Red.ToArgb();
            var greenArgb = (isSchemaRGB ? Color.ForestGreen : Color.Blue).ToArgb();
            var peruArgb = Color.Peru.ToArgb();
            var blueArgb = (isSchemaRGB ? Color.Blue : Color.ForestGreen).ToArgb();

            if (EventBase.IsDriveSubType(evnt.EventSubType))
            {
                return redArgb;
            }

            if (EventBase.IsWorkSubType(evnt.EventSubType))
            {
                return greenArgb;
            }

            if (EventBase.IsStandbySubType(evnt.EventSubType))
            {
                return peruArgb;
            }

            if (EventBase.IsPauseSubType(evnt.EventSubType))
            {
                return blueArgb;
            }

            return transparentArgb;
        }

        /// <summary>
        /// Lists every defined BarGraphActivityType value, None included, as the key set for
        /// GetAllColors.
        /// </summary>
        public static IEnumerable<BarGraphActivityType> ConvertAllColors()
        {
            return Enum.GetValues(typeof(BarGraphActivityType)).Cast<BarGraphActivityType>();
        }

        /// <summary>
        /// Builds a legend of enum name and ARGB colour for each bar type with the given schema and
        /// break filling. None always appears with the transparent colour, and Pause and ShortPause
        /// are transparent too when fillBreaks is false.
        /// </summary>
        public static List<KeyValuePair<string, int>> GetAllColors(bool isSchemaRGB, bool fillBreaks)
        {
            var result = new List<KeyValuePair<string, int>>();

            foreach (var colorEnum in ConvertAllColors())
            {
                var rgbColor = GetRgbColor(isSchemaRGB, colorEnum, fillBreaks);
                result.Add(new KeyValuePair<string, int>(colorEnum.ToString(), rgbColor));
            }

            return result;
        }
        /// <summary>
        /// Wraps a weekly rest as one DayActivity, or returns null for a null rest. StartUtc and
        /// EndUtc take the rest times as they are, while Start and End go through
        /// TimeUtils.ToDisplaytime for the given zone. Duration and its text come from
        /// TotalDuration rather than from End minus Start.
        /// </summary>
        public static DayActivity ConvertWeekly(RestTime weekrest, string text, TimeZoneInfo timeZoneInfo)
        {
            if (weekrest == null)
            {
                return null;
            }

            var result = new DayActivity
            {
                StartUtc = weekrest.Start,
                EndUtc = weekrest.End,
                Start = TimeUtils.ToDisplaytime(weekrest.Start, false, timeZoneInfo),
                End = TimeUtils.ToDisplaytime(weekrest.End, false, timeZoneInfo),
                Duration = weekrest.TotalDuration,
                DurationText = TplusConverter.FormatTimeSpan(weekrest.TotalDuration, false),
                Text = text
            };

            return result;
        }
        /// <summary>
        /// Umwandlung der TraficActivities für den Tag "ofDay" in GaltaFen.DataContract.DayGraphics.
        /// </summary>
        /// <param name="trafficActivityCollection"> </param>
        /// <param name="ofDay">Das Datum wofür die TraficActivities umgewandelt werden sollen</param>
        /// <param name="isSchemaRGB">Umwandlung mit den Farben des RGB-Schemas</param>
        /// <param name="text">Beschreibung für jede Aktivität</param>
        /// <returns></returns>
        public static List<DayData> ConvertTrafficActivity(List<TraficActivity> trafficActivityCollection, DateTime ofDay, bool isSchemaRGB, string text = null,bool isHashed = false)
        {
            var result = new List<DayData>();
            foreach (var traficActivity in trafficActivityCollection)
            {
                // Both date bounds are inclusive. An activity from 22:00 on day D to 02:00 on day
                // D+1 is returned both for D and for D+1.
                if (traficActivity.Start.Date <= ofDay.Date && ofDay.Date <= traficActivity.End.Date)
                {
                    var activity = FromTrafficActivity(traficActivity);
                    // DayOutOfScope entries go into a DayData list; besides the usual bar fields
                    // they carry the day bounds.
                    result.Add(new DayOutOfScope
                    {                     
                        Start = traficActivity.Start,
                        StartUtc = traficActivity.StartUtc,
                        End = traficActivity.End,
                        EndUtc = traficActivity.EndUtc,
                        DayStart = ofDay.Date,
                        DayEnd = ofDay.Date.AddDays(1).AddSeconds(-1),
                        ArgbColor = GetRgbColor(isSchemaRGB, activity, true),
                        ActivityType = activity,
                        EventType = traficActivity.StartEvent?.EventType.ToString(),
                        EventSubType = traficActivity.StartEvent?.EventSubType.ToString(),
                        IsManual = traficActivity.StartEvent?.IsManualActivity,
                        IsHashed = isHashed,
                        Text = text,
                        RelativeHeight = 1,
                        IsHalfHeight = false
                    });
                }
            }
            return result;
        }
        /// <summary>
        /// Konvertiert die Perioden in TachoPeriodActivity.
        /// </summary>
        /// <param name="periodActivityCollection"></param>
        /// <returns></returns>
        public static List<TachoPeriodActivity> ConvertPeriodActivityList(List<PeriodActivity> periodActivityCollection)
        {
            List<TachoPeriodActivity> result = new List<TachoPeriodActivity>();

            foreach (var sourceperiod in periodActivityCollection)
            {
                var period = new TachoPeriodActivity
                {
                    Name = sourceperiod.VehicleName,    
                    Start = sourceperiod.Start,
                    End = sourceperiod.End,
                    Km = sourceperiod.Km,
                    KmEnd = sourceperiod.KmEnde,
                    KmStart = sourceperiod.KmAnfang
                };
                result.Add(period);
            }

            return result;
        }
   
        /// <summary>
        /// One-to-one conversion without day filtering. Text is the formatted sum of drive, work
        /// and standby time, so rest is left out: 3 h drive, 1 h work and 30 min standby give 4 h
        /// 30 min. Missing driver or vehicle references give id 0 and a null card number.
        /// </summary>
        public static List<DayUsagePeriods> ConvertPeriodList(List<PeriodActivity> periodActivityCollection)
        {
            var result = new List<DayUsagePeriods>();
            foreach (var sourceperiod in periodActivityCollection)
            {
                var period = new DayUsagePeriods
                {
                    Name = sourceperiod.Name,
                    CardNo = sourceperiod.DriverActuator?.IdentificationStr,
                    StartKm = sourceperiod.KmAnfang,
                    EndKm = sourceperiod.KmEnde,
                    Start = sourceperiod.Start,
                    End = sourceperiod.End,
                    Text = TplusConverter.FormatTimeSpan(sourceperiod.Drive + sourceperiod.Work + sourceperiod.Standby, false),
                    Km = sourceperiod.Km,
                    DriverId = sourceperiod.DriverActuator?.Actuator?.IxActuator ?? 0,
                    VehicleId = sourceperiod.RefEvent?.EventSource?.IxEventSource ?? 0
                };
                result.Add(period);
            }
            return result;
        }
        /// <summary>
        /// Erzeugt die Nutzungs-Zeitinformatinen.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="periodActivityCollection"></param>
        /// <param name="durationparams"></param>
        /// <returns></returns>
        public static List<DayUsagePeriods> ConvertPeriodActivity(CommonSettings settings, PeriodActivityCollection periodActivityCollection, GraphicsParams durationparams)
        {
            return ConvertPeriodActivity(settings, periodActivityCollection, durationparams.OfDay, durationparams.TypeofObject, durationparams.ColorMap);
        }
        /// <summary>
        /// Clips periods to the span from ofDay to the next midnight and joins adjacent ones that
        /// have the same name. The collection must be ordered by start, because the loop stops at
        /// the first period starting on or after the next midnight. lastPeriod is the entry added
        /// most recently; merging changes that same object, which is already in the result list.
        /// </summary>
        public static List<DayUsagePeriods> ConvertPeriodActivity(CommonSettings settings, PeriodActivityCollection periodActivityCollection, DateTime ofDay, DriverVehicle typeofObject, List<int> colorMap)
        {
            var result = new List<DayUsagePeriods>();
            DateTime dayEnd = ofDay.AddDays(1);
            DayUsagePeriods lastPeriod = null;
            foreach (var sourceperiod in periodActivityCollection)
            {
                // A period ending exactly at ofDay passes this test. It then becomes a zero-length
                // entry at midnight unless the filter below drops it.
                if (sourceperiod.End < ofDay)
                    continue;
                if (sourceperiod.Start >= dayEnd)
                    break;
                var end = sourceperiod.End;
                if (end > dayEnd)
                {
                    // The end is cut one millisecond before the next midnight, so it stays on
                    // ofDay's date (23:59:59.999).
                    end = dayEnd.AddMilliseconds(-1);
                }
                var start = sourceperiod.Start;
                // A period reaching back into the previous day starts at ofDay and is never merged
                // into the previous entry; merging is only tried for periods that start inside the
                // day.
                if (start < ofDay)
                {
                    start = ofDay;
                }
                else
                {
                    // Joining needs the same Name and a start at most one second after the
                    // previous end. An entry ending 10:00:00 absorbs one starting 10:00:01 but not
                    // one starting 10:00:02. The merged entry takes the source's End, EndUtc and
                    // end km directly and adds its km.
                    if (lastPeriod != null && start - lastPeriod.End <= TimeSpan.FromSeconds(1) && sourceperiod.Name == lastPeriod.Name)
                    {
                        lastPeriod.End = sourceperiod.End;
                        lastPeriod.EndUtc = sourceperiod.EndUtc;
                        lastPeriod.EndKm = sourceperiod.KmEnde;
                        lastPeriod.Km += sourceperiod.Km;
                        continue;
                    }
                }

                // Drops short periods that have no driver, zero km and less than 1.2 minutes (72
                // seconds) of driving. This runs after the merge step, so such a period is still
                // joined into a matching previous entry.
                if (sourceperiod.DriverActuator == null && sourceperiod.Km == 0 && sourceperiod.Drive.TotalMinutes < 1.2)
                    continue; // daytime border

                // UTC times are derived from the clipped display times with the pane's ShowUtc
                // setting and the user time zone. IdentityText stays empty for vehicle graphics,
                // so only driver graphics show the card identity.
                var period = new DayUsagePeriods
                {
                    Start = start,
                    StartUtc = TimeUtils.ToUtctime(start, settings.PaneView.ShowUtc, settings.PaneUser.UserTimeZone),
                    Km = sourceperiod.Km,
                    Name = sourceperiod.Name,
                    StartKm = sourceperiod.KmAnfang,
                    EndKm = sourceperiod.KmEnde,
                    End = end,
                    EndUtc = TimeUtils.ToUtctime(end, settings.PaneView.ShowUtc, settings.PaneUser.UserTimeZone),
                    IdentityText = typeofObject == DriverVehicle.Vehicle ? "" : (sourceperiod.DriverActuator?.IdentificationFormattedString ?? ""),
                    EventType = sourceperiod.RefEvent.EventType.ToString(),
                    EventSubType = sourceperiod.RefEvent.EventSubType.ToString(),

                    ArgbColor = MarkColors(sourceperiod, colorMap, settings),
                    CardNo = sourceperiod.DriverActuator?.IdentificationFormattedString,
                    DriverId = sourceperiod.DriverActuator?.Actuator?.IxActuator ?? 0,
                    VehicleId = sourceperiod.RefEvent?.EventSource?.IxEventSource ?? 0                  
                };
                result.Add(period);
                lastPeriod = period;
            }
            return result;
        }

        /// <summary>
        /// The returned colour depends only on the period's Marked value, which the default
        /// settings map to a driver background colour. When a colour map is given and the driver
        /// has a non-negative id, that id is also registered in colorMap through
        /// GetPersistentColorId.
        /// </summary>
        public static int MarkColors(PeriodActivity periodActivity, List<int> colorMap, CommonSettings settings)
        {
            var resultcolor = periodActivity.Marked;
            // A missing driver counts as id -1 and so fails the non-negative test, leaving the map
            // untouched.
            if (colorMap != null && (periodActivity.DriverActuator?.Id ?? -1) >= 0)
            {
                GetPersistentColorId(periodActivity.DriverActuator.Id, colorMap);
            }
            return settings.Default.GetDriverBackgroundArbgColor(resultcolor);
        }
        /// <summary>
        /// A single static lock covers every colour map, so concurrent GetPersistentColorId calls
        /// are serialised even when they use different lists.
        /// </summary>
        private static readonly object colorLock = new object();
        /// <summary>
        /// Returns a stable 1-based slot for a value: its position in colorMap plus one, appending
        /// the value when it is absent. Example: with map [7, 3], value 3 gives 2, and value 9 is
        /// appended and gives 3; calling again with 9 gives 3 again. Negative values or a null map
        /// bypass the map and return value + 1, so -1 gives 0.
        /// </summary>
        public static int GetPersistentColorId(int value, List<int> colorMap)
        {
            // This path never touches the map: with a null map, value 5 gives 6 and nothing is
            // stored.
            if (value < 0 || colorMap == null)
            {
                return value + 1;
            }

            int result;
            lock (colorLock)
            {
                // IndexOf returns -1 for a missing value, so a result of 0 marks a new one. Lookup
                // and append stay inside the lock, so two callers going through this method cannot
                // add the same value twice.
                result = colorMap.IndexOf(value) + 1;
                if (result == 0)
                {
                    colorMap.Add(value);
                    result = colorMap.Count;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns null when the period or its reference event is missing.
        /// </summary>
        private static string GetDriverIdentity(PeriodActivity periodActivity)
        {
            return periodActivity?.RefEvent?.ActuatorIdentity.IdentificationStr;
        }

        /// <summary>
        /// Builds the driver's bar items for ofDay from day activity details ordered by StartDay.
        /// It skips earlier days, stops at the first later day, classifies each activity and joins
        /// runs that continue each other into one item. An item is held in lastItem until the next
        /// activity shows it cannot be extended, and only then is it checked and added; the same
        /// checks run once more after the loop for the last item.
        /// </summary>
        public static List<DayData> ConvertDriverDayActivityDetails(List<DriverDayActivityInfo> activities, DateTime ofDay, LawSettings law, bool isSchemaRGB, bool showBreaksFilled, TimeZoneInfo timeZoneInfo)
        {
            var result = new List<DayData>();
            DayData lastItem = null;
            foreach (var activity in activities)
            {
                // Stops at the first activity of a later day, which relies on the ordering by
                // StartDay.
                if ((activity.StartDay > ofDay))
                {
                    break;
                }
                // There are two kinds of manual. isManuell comes from the event type and is part
                // of the join test; isManuellChange comes from the subtype and selects the Manual
                // bar types. isInShift is true when the HasOutOfScope info bit is clear. A no-card
                // or card-withdraw subtype only counts as undocumented when neither manual test
                // holds.
                bool isManuell = activity.SourceEventType == EventTypes.ManualActuator;
                bool isManuellChange = EventBase.IsManualActivitySubType(activity.SourceEventSubType);
                bool isInShift = (activity.ShiftInfo & DriverDayShiftItem.InfoFlags.HasOutOfScope) == 0;
                bool isNoCard = !isManuellChange && !isManuell &&
                                (EventBase.IsNoCardActivitySubType(activity.SourceEventSubType) || EventBase.IsCardWithdrawSubType(activity.SourceEventSubType));
                BarGraphActivityType type;
                // Activities of earlier days are skipped only after the flags above are computed,
                // but they still never reach the output.
                if (activity.StartDay < ofDay)
                {
                    // activity of the previous day
                    continue;
                }

                // Undocumented time overrides the activity flags, whatever the masked detail says.
                if (isNoCard)
                {
                    type = BarGraphActivityType.NotDocumentedPause;
                }
                else
                {
                    // Law settings decide how pauses and Tima time are shown. ShortPause with
                    // ShortPauseIsLawWork set gives ShortPauseAsWork (ManualShortPauseAsWork for a
                    // manual change); otherwise it gives ShortPause or ManualShortPause. TimaWork
                    // becomes Pause when TimaIsWorkLaw is off. TimaShortPause needs both law flags
                    // to become ShortPauseAsTimaWork and is otherwise a plain ShortPause. Drive
                    // has no manual variant.
                    switch (activity.ActivityDetailFlag & ActivityDetailMask)
                    {
                        case ActivityDetailFlags.Drive:
                            type = BarGraphActivityType.Drive;
                            break;
                        case ActivityDetailFlags.Work:
                            type = isManuellChange ? BarGraphActivityType.ManualWork : BarGraphActivityType.Work;
                            break;
                        case ActivityDetailFlags.Standby:
                            type = isManuellChange ? BarGraphActivityType.ManualStandby : BarGraphActivityType.Standby;
                            break;
                        case ActivityDetailFlags.ShortPause:
                            type = law.ShortPauseIsLawWork ? (isManuellChange ? BarGraphActivityType.ManualShortPauseAsWork : BarGraphActivityType.ShortPauseAsWork) : (isManuellChange ? BarGraphActivityType.ManualShortPause : BarGraphActivityType.ShortPause);
                            break;
                        case ActivityDetailFlags.TimaWork:
                            type = law.TimaIsWorkLaw ? BarGraphActivityType.TimaWork : BarGraphActivityType.Pause;
                            break;
                        case ActivityDetailFlags.TimaShortPause:
                            type = (law.ShortPauseIsLawWork && law.TimaIsWorkLaw)
                                ? BarGraphActivityType.ShortPauseAsTimaWork
                                : BarGraphActivityType.ShortPause;
                            break;
                        default:
                            // Any other masked value, rest included, becomes a Pause, or
                            // ManualUnknown for a manual change.
                            type = isManuellChange ? BarGraphActivityType.ManualUnknown : BarGraphActivityType.Pause;
                            break;
                    }
                }

                if (lastItem != null)
                {
                    // Joining needs an exact time fit (the start equals the held item's end) plus
                    // the same bar type, event-type manual flag, shift state and day. A merged
                    // item keeps its first colour, height and IsHashed. Its Duration is the sum of
                    // the DurationMinutes values, so 15 and 20 minutes give 35.
                    if (activity.Start == lastItem.End && type == lastItem.ActivityType && isManuell == lastItem.IsManual &&
                        isInShift == lastItem.IsInShift && activity.StartDay == lastItem.Start.Date)
                    {
                        lastItem.End = activity.End;
                        lastItem.Duration = lastItem.Duration.Add(TimeSpan.FromMinutes(activity.DurationMinutes));
                        lastItem.EndUtc = TimeUtils.ToUtctime(activity.End, false, timeZoneInfo);
                        continue;
                    }

                    // A NotDocumentedPause whose summed duration is negative is turned into None.
                    // Only ActivityType changes here; ArgbColor and RelativeHeight keep the values
                    // set when the item was created.
                    if (lastItem.ActivityType == BarGraphActivityType.NotDocumentedPause)
                    {
                        if (lastItem.Duration.TotalMinutes < 0)
                        {
                            lastItem.ActivityType = BarGraphActivityType.None;
                        }
                    }
                    

                    // Items whose end is not after their start are dropped instead of added.
                    if (lastItem.End > lastItem.Start)
                    {
                        result.Add(lastItem);
                    }
                    lastItem = null;
                }

                // Breaks are only filled inside a shift. Outside it, Pause and ShortPause are
                // drawn transparent even when showBreaksFilled is on.
                var fillBreaks = showBreaksFilled && isInShift;
                var relativeHeight = GetRelativeHeight(type);

                // The new item becomes the pending lastItem. IsNoCard reflects the subtype alone,
                // while IsHashed uses isNoCard, which excludes manual entries.
                lastItem = new DayData
                {
                    Start = activity.Start,
                    StartUtc = TimeUtils.ToUtctime(activity.Start, false, timeZoneInfo),
                    End = activity.End,
                    EndUtc = TimeUtils.ToUtctime(activity.End, false, timeZoneInfo),
                    ActivityType = type,
                    IsManual = isManuell,
                    IsNoCard = EventBase.IsNoCardActivitySubType(activity.SourceEventSubType),
                    ArgbColor = GetRgbColor(isSchemaRGB, type, fillBreaks),
                    EventSubType = activity.SourceEventSubType.ToString(),
                    EventType = activity.SourceEventType.ToString(),
                    Duration = TimeSpan.FromMinutes(activity.DurationMinutes),
                    IsInShift = isInShift,
                    IsHalfHeight = relativeHeight < 100,
                    IsHashed = isNoCard,
                    RelativeHeight = relativeHeight
                };
            }
            // Adds the last pending item after the same negative-duration and zero-length checks
            // as in the loop.
            if (lastItem != null)
            {
                if (lastItem.ActivityType == BarGraphActivityType.NotDocumentedPause)
                {
                    if (lastItem.Duration.TotalMinutes < 0)
                    {
                        lastItem.ActivityType = BarGraphActivityType.None;
                    }
                }

                if (lastItem.End > lastItem.Start)
                {
                    result.Add(lastItem);
                }
            }
            return result;
        }
        /// <summary>
        /// Builds vehicle bar items for ofDay without joining them. Start is the event's UTC time
        /// converted to display time, and End is Start plus DurationMinutes, both with kind
        /// Unspecified. Input must be in start order, because the loop stops at the first activity
        /// starting on a later date.
        /// </summary>
        public static List<DayData> ConvertVehicleDayActivityDetails(List<DayActivityBase> activities, DateTime ofDay, bool isSchemaRGB, bool showBreaksFilled, TimeZoneInfo timeZoneInfo)
        {
            var result = new List<DayData>();
            foreach (var fActivity in activities)
            {
                var start = DateTime.SpecifyKind(TimeUtils.ToDisplaytime(fActivity.EventUtcTime, false, timeZoneInfo), DateTimeKind.Unspecified);
                var end = DateTime.SpecifyKind(start.AddMinutes(fActivity.DurationMinutes), DateTimeKind.Unspecified);
                // An activity that ends exactly at ofDay belongs to the previous day and is
                // skipped.
                if (end <= ofDay)
                {
                    continue;
                }

                // The first activity whose display start falls on a later date ends the loop.
                if (start.Date > ofDay)
                {
                    break;
                }
            
                // Only the end is clipped, to 23:59:59 of ofDay. The start is not moved, so an
                // activity starting before midnight keeps that start, and its Duration includes
                // the earlier part. Example: start 23:30 on ofDay with 60 minutes gives an end of
                // 00:30 on the next day, cut to 23:59:59, so Duration is 29:59. EndUtc below is
                // not clipped.
                if (end.Date > ofDay)
                {
                    end = ofDay.Date.AddDays(1).AddSeconds(-1);
                }
                BarGraphActivityType type;
                // Vehicle data has no manual or law variants. Only drive, work, standby and Tima
                // work keep their own type; everything else becomes a Pause.
                switch (fActivity.ActivityDetailFlag & ActivityDetailMask)
                {
                    case ActivityDetailFlags.Drive:
                        type = BarGraphActivityType.Drive;
                        break;
                    case ActivityDetailFlags.Work:
                        type = BarGraphActivityType.Work;
                        break;
                    case ActivityDetailFlags.Standby:
                        type = BarGraphActivityType.Standby;
                        break;
                    case ActivityDetailFlags.TimaWork:
                         type = BarGraphActivityType.TimaWork;
                        break;
                    default:
                        type = BarGraphActivityType.Pause;
                        break;
                }
                // IsHashed marks no-card time unless the subtype is a pause, and IsManual follows
                // the ManualActuator event type.
                result.Add(new DayData
                {
                    Start = start,
                    StartUtc = fActivity.EventUtcTime,
                    End = end,
                    EndUtc = fActivity.EventUtcTime.AddMinutes(fActivity.DurationMinutes),
                    ActivityType = type,
                    IsManual = fActivity.SourceEventType == EventTypes.ManualActuator,
                    IsNoCard = EventBase.IsNoCardActivitySubType(fActivity.SourceEventSubType),
                    ArgbColor = GetRgbColor(isSchemaRGB, type, showBreaksFilled),
                    EventSubType = fActivity.SourceEventSubType.ToString(),
                    EventType = fActivity.SourceEventType.ToString(),
                    Duration = end - start,
                    IsInShift = false,
                    IsHalfHeight = false,
                    IsHashed = EventBase.IsNoCardActivitySubType(fActivity.SourceEventSubType) && !EventBase.IsPauseSubType(fActivity.SourceEventSubType)
                });
            }
            return result;
        }

        /// <summary>
        /// Uses the same classification as the loop above for a single activity with an explicit
        /// start and duration. End is start plus duration, and the UTC fields and IsHashed keep
        /// their defaults.
        /// </summary>
        private static DayData ConvertVehicleDayActivityDetail(DayActivityBase fActivity, DateTime start, TimeSpan duration, bool isSchemaRGB, bool showBreaksFilled)
        {
            BarGraphActivityType type;
            switch (fActivity.ActivityDetailFlag & ActivityDetailMask)
            {
                case ActivityDetailFlags.Drive:
                    type = BarGraphActivityType.Drive;
                    break;
                case ActivityDetailFlags.Work:
                    type = BarGraphActivityType.Work;
                    break;
                case ActivityDetailFlags.Standby:
                    type = BarGraphActivityType.Standby;
                    break;
                case ActivityDetailFlags.TimaWork:
                    type = BarGraphActivityType.TimaWork;
                    break;
                default:
                    type = BarGraphActivityType.Pause;
                    break;
            }
            return new DayData
            {
                Start = start,
                ActivityType = type,
                IsManual = fActivity.SourceEventType == EventTypes.ManualActuator,
                IsNoCard = EventBase.IsNoCardActivitySubType(fActivity.SourceEventSubType),
                ArgbColor = GetRgbColor(isSchemaRGB, type, showBreaksFilled),
                EventSubType = fActivity.SourceEventSubType.ToString(),
                EventType = fActivity.SourceEventType.ToString(),
                Duration = duration,
                End = start + duration,
                IsInShift = false,
                IsHalfHeight = false
            };
        }

        /// <summary>
        /// Erstellt gaps zwischen Events
        /// </summary>
        /// <param name="evnts"></param>
        /// <returns></returns>
        public static List<DayEvents> GetEventGap(List<Event> evnts)
        {
            int count = 0;
            var result = new List<DayEvents>();
            // OrderBy builds a new list, and reassigning the parameter leaves the caller's list in
            // its original order.
            evnts = evnts.OrderBy(x => x.DateTime).ToList();
            if (evnts.Any())
            {

                Event firstEvent = evnts[0];
                foreach (var evnt in evnts)
                {
                    TimeSpan span = evnt.DateTime.Subtract(firstEvent.DateTime);
                    // count > 0 skips the first event, which would only be compared with itself.
                    if (span.TotalHours > 1 && count > 0)
                    {
                        var e = new DayEvents
                        {
                            Start = firstEvent.DateTime.AddMinutes(1),
                            EventSubType = EventSubtypes.NoOperation.ToString(),
                            EventType = EventTypes.Undefined.ToString(),
                            End = evnt.DateTime.AddMinutes(1)
                        };
                        result.Add(e);
                    }

                    firstEvent = evnt;
                    count++;
                }

            }
            return result;
        }

        /// <summary>
        /// Erstellt gaps zwischen DayDatas
        /// </summary>
        /// <param name="daydatas"></param>
        /// <returns></returns>
        public static List<DayData> GetDayDataGap(List<DayData> daydatas)
        {
            int count = 0;
            var result = new List<DayData>();
            if (daydatas.Any())
            {

                DayData firstData = daydatas[0];
                foreach (var data in daydatas)
                {
                    // A gap item is added where the next item starts more than a minute after
                    // the previous one ends; both edges are moved one minute later.
                    TimeSpan span = data.Start.Subtract(firstData.End);
                    if (span.TotalMinutes > 1 && count > 0)
                    {
                        var e = new DayData
                        {
                            Start = firstData.End.AddMinutes(1),
                            EventSubType = EventSubtypes.NoOperation.ToString(),
                            EventType = EventTypes.Undefined.ToString(),
                            End = data.Start.AddMinutes(1)
                        };
                        result.Add(e);
                    }

                    firstData = data;
                    count++;
                }

            }
            return result;
        }
        /// <summary>
        /// Ergibt true wenn der Event im zu printenden Zeitraum liegt
        /// </summary>
        /// <param name="start"></param>
        /// <param name="durationparams"></param>
        /// <returns></returns>
        public static bool checkRange(DateTime start, GraphicsParams durationparams)
        {
            bool inrange = false;

            if (durationparams.OfDay.Year == start.Year)
            {
                if (durationparams.OfDay.Month == start.Month)
                {
                    if (durationparams.OfDay.Day == start.Day)
                    {
                        inrange = true;
                    }
                }
            }
            return inrange;

        }
        /// <summary>
        /// Ergibt true wenn der Event im zu printenden Zeitraum liegt
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="durationparams"></param>
        /// <returns></returns>
        public static bool checkfromRange(DateTime start, DateTime end, GraphicsParams durationparams)
        {
            bool inrange = false;

            if (durationparams.OfDay.Year == start.Year)
            {
                if (durationparams.OfDay.Month == start.Month)
                {
                    if (durationparams.OfDay.Day == start.Day)
                    {
                        if (durationparams.OfDay.Hour <= start.Hour)
                        {
                            if (durationparams.UptoDay.Year == end.Year)
                            {
                                if (durationparams.UptoDay.Month == end.Month)
                                {
                                    if (durationparams.UptoDay.Day == end.Day)
                                    {
                                        if (durationparams.UptoDay.Hour >= end.Hour)
                                        {
                                            inrange = true;
                                        }
                                    }
                                }
                            }
                        }   
                    }
                }
            }
            return inrange;

        }
        /// <summary>
        /// Fills the day collection's place, manual pause, manual, day event and first event lists
        /// from one ordered event collection. Each non-NoOperation event on ofDay can land in
        /// several lists: first the place or manual-pause branch, then DayManual when it is manual,
        /// then DayEvents. The one event that starts before ofDay but reaches into it is emitted
        /// once, ahead of the first event of the day. lastaddtoutc and lastaddtocountrycode carry
        /// state through every EventCommentText call in this pass, so the order of those calls
        /// affects the texts.
        /// </summary>
        public static void ConvertAndFillEvents(DayDataCollection daycollection, EventsCollection eventsCollection, DateTime ofDay, CommonSettings settings, DriverVehicle typeOfObject)
        {
            #region swap Event list
            // An empty collection returns before the lists are replaced, so the day collection
            // keeps the lists it already had.
            if (eventsCollection.Count < 1)
            {
                return;
            }
            bool showUtc = settings.PaneView.ShowUtc;
            TimeZoneInfo timezone = settings.PaneUser.UserTimeZone;
            bool isSchemaRGB = settings.PaneView.SchemaRGBB;
            bool isDriverGraphic = typeOfObject == DriverVehicle.Driver;

            // ofDay is converted by TimeUtils.ToUtctime with the pane's ShowUtc and time zone
            // settings, so it can be compared with the UTC event times.
            DateTime ofDayUTC = TimeUtils.ToUtctime(ofDay, showUtc, timezone);
            DradeVik.Tplus.Entities.Event firstEventOfDay = eventsCollection[0];
            // The first event is a candidate for the carried-over entry only when it is a real
            // event starting before the day. The loop below can still replace it with a later
            // event that starts before ofDay and ends after it.
            if (firstEventOfDay.EventSubType == EventSubtypes.NoOperation)
            {
                firstEventOfDay = null;
            }
            else if (firstEventOfDay.DateTime >= ofDayUTC)
            {
                firstEventOfDay = null;
            }

            // The lists are replaced, not cleared, so earlier results are discarded.
            // DayUsagePeriods is not reset and is read later for manual pauses.
            daycollection.DayPlaces = new List<DayEvents>();
            daycollection.DayManualPause = new List<DayData>();
            daycollection.DayManual = new List<DayEvents>();
            daycollection.DayEvents = new List<DayEvents>();
            daycollection.FirstEvents = new List<DayEvents>();
            // Runs of equal subtypes are merged before conversion. This changes ActivityEnd on the
            // caller's events and leaves the merged-away events with the MinValidDate end.
            JoinConsecutiveActivities(eventsCollection);
            // Passed by reference to every EventCommentText call below, so each call sees what the
            // previous ones left.
            long lastaddtoutc = 0;
            string lastaddtocountrycode = "";
            foreach (var evnt in eventsCollection)
            {
                if (evnt.EventSubType != EventSubtypes.NoOperation)
                {
                    // Event times are treated as UTC, and the display time comes from the user
                    // time zone.
                    var start = DateTime.SpecifyKind(evnt.DateTime, DateTimeKind.Utc);
                
                    var startDisplayTime = TimeUtils.ConvertUtcToUserTime(start, timezone); 
  
                    string additionalText = string.Empty;
                    var activityEnd = evnt.ActivityEnd;
                    // Only ends after MinValidDate are converted with ShowUtc and the time zone;
                    // an unset end goes into endDisplayTime as its raw value.
                    if (evnt.ActivityEnd > MinValidDate)
                    {
                        activityEnd = TimeUtils.ToUtctime(evnt.ActivityEnd, showUtc, timezone);
                    }
                    var endDisplayTime = TimeUtils.ConvertUtcToUserTime(activityEnd, timezone);

                    // Relies on time order: the first event at or after the next midnight ends the
                    // loop.
                    if (startDisplayTime >= ofDay.AddDays(1))
                    {
                        break;
                    }

                    // Events before the day are never drawn directly. The last one whose end
                    // reaches past ofDay becomes the carried-over first event.
                    if (startDisplayTime < ofDay)
                    {
                        if (endDisplayTime > ofDay)
                        {
                            firstEventOfDay = evnt;
                        }
                        continue;
                    }

                    var subType = evnt.EventSubType;
                    // Place events are the subtypes with values 1536 to 1541 inclusive, plus the
                    // two border-crossing subtypes.
                    bool isPlaceEvent = ((int)subType >= 1536 && (int)subType <= 1541) ||
                                        subType == EventSubtypes.BorderCrossingCountryCrossing ||
                                        subType == EventSubtypes.BorderCrossingLoadUnload;
                    if (isPlaceEvent)
                    {
                        var code = EventBase.GetCountryCodeFromEventValue(evnt.Value, evnt.EventType);
                        // For a border crossing at load/unload, the code comes from the country
                        // entered and replaces the value-based code.
                        if (EventSubtypes.BorderCrossingLoadUnload == evnt.EventSubType)
                        {
                            code = evnt.BorderCrossing.CountryEntered.ToString();
                        }
                        if (code != null)
                        {
                            // GnssTime is overwritten in place with its display time. The same
                            // GnssPlaces object goes into the place entry and later into the day
                            // event.
                            if (evnt.GnssPlaces != null)
                            {
                                evnt.GnssPlaces.GnssTime = TimeUtils.ToDisplaytime(evnt.GnssPlaces.GnssTime, false, timezone);
                            }                                
                            daycollection.DayPlaces.Add(new DayEvents
                            {
                                Start = startDisplayTime,
                                End = endDisplayTime,
                                StartUtc = start,
                                EndUtc = activityEnd,
                                EventType = evnt.EventType.ToString(),
                                EventSubType = evnt.EventSubType.ToString(),
                                Name = ConversionfromClassic.SubtypeName(evnt),
                                Text = ConversionfromClassic.EventCommentText(evnt, isDriverGraphic, ref lastaddtoutc, ref lastaddtocountrycode, timezone),
                                GnssPlaces = evnt.GnssPlaces,
                                Code = code
                            });
                        }
                    }
                    else if (subType == EventSubtypes.ManualFunctionEntryExitPause)
                    {
                        if (evnt.EventSubType.ToString() == EventSubtypes.ManualFunctionEntryExitPause.ToString())
                        {
                            // With usage periods, one pause item is made per period. It ends at
                            // that period's start when the event starts at or before it, and
                            // otherwise at 23:59:59 of ofDay. Example: periods at 06:00 and 14:00
                            // and a pause at 10:00 give 10:00–23:59:59 for the first period and
                            // 10:00–14:00 for the second.
                            if (daycollection.DayUsagePeriods.Any())
                            {
                                foreach (var period in daycollection.DayUsagePeriods)
                                {
                                    var colorp = GetRgbColor(isSchemaRGB, evnt);
                                    var data = new DayData
                                    {
                                        EventType = evnt.EventType.ToString(),
                                        EventSubType = evnt.EventSubType.ToString(),
                                        Start = DateTime.SpecifyKind(TimeUtils.ToDisplaytime(start, showUtc, timezone), DateTimeKind.Unspecified),
                                        ArgbColor = colorp,
                                        IsManual = true
                                    };
                                    if (data.Start <= period.Start)
                                    {
                                        data.End = period.Start;
                                        daycollection.DayManualPause.Add(data);
                                    }
                                    else
                                    {
                                        data.End = ofDay.AddDays(1).AddSeconds(-1);
                                        daycollection.DayManualPause.Add(data);

                                    }
                                }
                            }
                            else
                            {
                                // Without usage periods, the pause runs to 23:59:59 of ofDay in
                                // fixed blue, whatever the schema.
                                var dataElem = new DayData
                                {
                                    Start = startDisplayTime,
                                    End = ofDay.AddDays(1).AddSeconds(-1),
                                    StartUtc = start,
                                    EndUtc = activityEnd,
                                    EventType = evnt.EventType.ToString(),
                                    EventSubType = evnt.EventSubType.ToString(),
                                    IsManual = true,
                                    ArgbColor = Color.Blue.ToArgb()
                                };
                                daycollection.DayManualPause.Add(dataElem);
                            }
                        }
                    }
                    else if (subType == EventSubtypes.LoadUnloadOperation)
                    {
                        // The operation type name is appended later to this event's EventSubType
                        // string, with no separator.
                        additionalText = evnt.LoadUnloadOperation.OperationType.ToString();
                    }


                    // An event is manual when its type is ManualActuator or its manual-activity
                    // flag is set; such events are also listed in DayManual with their subtype
                    // colour.
                    if ((evnt.EventType == EventTypes.ManualActuator) || evnt.IsManualActivity)
                    {
                        var colorman = GetRgbColor(isSchemaRGB, evnt);
                        daycollection.DayManual.Add(new DayEvents
                        {
                            Start = startDisplayTime,
                            End = endDisplayTime,
                            StartUtc = start,
                            EndUtc = activityEnd,
                            EventSubType = evnt.EventSubType.ToString(),
                            EventType = evnt.EventType.ToString(),
                            Name = ConversionfromClassic.SubtypeName(evnt),
                            Text = ConversionfromClassic.EventCommentText(evnt, isDriverGraphic, ref lastaddtoutc, ref lastaddtocountrycode, timezone),
                            ArgbColor = colorman,
                            IsManualActivity = evnt.IsManualActivity
                        });
                    }

                    #region add first event
                    // The carried-over event is emitted before the current one, and SetDuration
                    // moves its start to ofDay, so DayEvents stays in time order. Clearing it
                    // afterwards limits this to once per call.
                    if (firstEventOfDay != null)
                    {
                        var color = GetRgbColor(isSchemaRGB, firstEventOfDay);
                        var fs = new DayEvents
                        {
                            Start = TimeUtils.ToDisplaytime(firstEventOfDay.DateTime, showUtc, timezone),
                            End = TimeUtils.ToDisplaytime(firstEventOfDay.ActivityEnd, showUtc, timezone),
                            StartUtc = firstEventOfDay.DateTime,
                            EndUtc = TimeUtils.ToUtctime(firstEventOfDay.ActivityEnd, showUtc, timezone),
                            Id = firstEventOfDay.IxEvent,
                            ArgbColor = color,
                            EventType = firstEventOfDay.EventType.ToString(),
                            Name = ConversionfromClassic.SubtypeName(firstEventOfDay),
                            Text = ConversionfromClassic.EventCommentText(evnt, isDriverGraphic, ref lastaddtoutc, ref lastaddtocountrycode, timezone),
                            EventSubType = firstEventOfDay.EventSubType.ToString(),
                            IsManualActivity = firstEventOfDay.IsManualActivity,
                            GnssPlaces = firstEventOfDay.GnssPlaces
                        };

                        // SetDuration clips the carried-over event to the day and records its full
                        // length and real start in DurationText.
                        SetDuration(fs, ofDay);
                        daycollection.DayEvents.Add(fs);
                        daycollection.FirstEvents.Add(fs);
                        firstEventOfDay = null;
                    }
                    #endregion

                    var argbColor = GetRgbColor(isSchemaRGB, evnt);
                    // Card insert activities whose end lies before the fixed cut-off below are
                    // left out of DayEvents, which includes those carrying the MinValidDate end
                    // from JoinConsecutiveActivities. The test checks driver card inserts on
                    // driver graphics and vehicle card inserts on vehicle graphics. Such events
                    // may already have been added to the lists above.
                    if (true == evnt.IsActivity && ((typeOfObject == DriverVehicle.Driver && DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.CardCardInsert == evnt.EventType) || (typeOfObject == DriverVehicle.Vehicle && DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes.VehicleInsertCard == evnt.EventType)) &&
                        evnt.ActivityEnd < new DateTime(1970, 1, 1))
                    {
                        continue;
                    }

                    var dayEvent = new DayEvents
                    {
                        Start = startDisplayTime,
                        End = endDisplayTime,
                        StartUtc = start,
                        EndUtc = activityEnd,
                        Id = evnt.IxEvent,
                        ArgbColor = argbColor,
                        EventType = evnt.EventType.ToString(),
                        Name = ConversionfromClassic.SubtypeName(evnt),
                        Text = ConversionfromClassic.EventCommentText(evnt, isDriverGraphic, ref lastaddtoutc, ref lastaddtocountrycode, timezone),
                        EventSubType = evnt.EventSubType.ToString() + additionalText,
                        IsManualActivity = evnt.IsManualActivity,
                        GnssPlaces = evnt.GnssPlaces
                    };

                    SetDuration(dayEvent, ofDay);
                    daycollection.DayEvents.Add(dayEvent);
                }
            }

            // Places with a GNSS position come first, and each group is ordered by start. The LINQ
            // ordering is stable, so equal starts keep their order.
            daycollection.DayPlaces = daycollection.DayPlaces.OrderByDescending(x => x.GnssPlaceHasValue).ThenBy(x => x.Start).ToList();

            #endregion
        }

        /// <summary>
        /// Sets Duration and DurationText of an event and clips it to the span from ofDay to the
        /// next midnight. An event with no positive length gets zero and an empty text and is not
        /// clipped. Otherwise any cut edge adds a bracket with the full length and the original
        /// edges. Example: 22:00 the day before to 02:00 gives Start at midnight, Duration 2 h, and
        /// a text of 2 h followed by the 4 h total, the 'seit' text and the old start.
        /// </summary>
        private static TimeSpan SetDuration(DayEvents dayEvent, DateTime ofDay)
        {
            var range = "";
            if (dayEvent.Start >= dayEvent.End)
            {
                dayEvent.Duration = TimeSpan.Zero;
                dayEvent.DurationText = "";
                return dayEvent.Duration;
            }

            // The total is measured before clipping, so the bracket shows the event's full length.
            if (dayEvent.Start < ofDay || dayEvent.End > ofDay.AddDays(1))
            {
                range = " (" + TplusConverter.FormatTimeSpan(dayEvent.End - dayEvent.Start, false);
            }
            // The original start and end in the bracket use the general short date-time format of
            // the current culture.
            if (dayEvent.Start < ofDay)
            {
                range += " " + TextResources.GetText(4262, "seit") + " " + dayEvent.Start.ToString("g");
                dayEvent.Start = ofDay;
            }

            if (dayEvent.End > ofDay.AddDays(1))
            {
                range += " " + TextResources.GetText(252, "bis") + " " + dayEvent.End.ToString("g");
                // The end is cut to the next midnight itself, not to 23:59:59 as in the other
                // converters.
                dayEvent.End = ofDay.AddDays(1);
            }

            if (range.Length > 0)
            {
                range += ")";
            }
            // Duration is taken after clipping, so it never exceeds one day.
            dayEvent.Duration = dayEvent.End - dayEvent.Start;
            dayEvent.DurationText = TplusConverter.FormatTimeSpan(dayEvent.Duration, false) + range;

            return dayEvent.Duration;
        }

        /// <summary>
        /// Fasst aufeinanderfolgende Aktivitäten mit gleichem Subtyp zusammen
        /// </summary>
        /// <param name="events"></param>
        private static void JoinConsecutiveActivities(EventsCollection events)
        {
            Event lastEvent = null;
            foreach (var currentEvent in events)
            {
                if (currentEvent.ActivityEnd <= MinValidDate)
                {
                    continue;
                }

                // A new subtype starts a new run; the same subtype extends the current one.
                if (lastEvent == null || lastEvent.EventSubType != currentEvent.EventSubType)
                {
                    lastEvent = currentEvent;
                }
                else
                {
                    // The first event of the run takes over the end, and the absorbed event gets
                    // the sentinel, which the check above and ConvertAndFillEvents treat as no
                    // end.
                    lastEvent.ActivityEnd = currentEvent.ActivityEnd;
                    currentEvent.ActivityEnd = MinValidDate;
                }
            }
        }

        /// <summary>
        /// Builds a localised text for a signature validation state, with a text resource and a
        /// German fallback for each listed state. DataVerifyFailed adds the first and last
        /// signature failure as short date plus HH:mm when rules are given. Any unlisted state
        /// gives the plain enum name NotSupported.
        /// </summary>
        public static string fromValidationToText(DriverInfringementRules rules, ValidationStates validationState)
        {
            string validationText;
            switch (validationState)
            {
                case ValidationStates.NotVerified:
                    validationText = TextResources.GetText(1418, "Nicht geprüft");
                    break;
                case ValidationStates.NoPublicKey:
                    validationText = TextResources.GetText(1419, "Nicht geprüft, kein öffentlicher Schlüssel zu Zertifikat vorhanden");
                    break;
                case ValidationStates.NotSupported:
                    validationText = TextResources.GetText(1420, "Nicht geprüft, Zertifikattyp nicht unterstützt");
                    break;
                case ValidationStates.PublicKeyImportFailed:
                case ValidationStates.PublicKeyDescriptionNotExport:
                    validationText = TextResources.GetText(1421, "Nicht geprüft, Zertifikat oder Schlüssel ungültig");
                    break;
                case ValidationStates.Elapsed:
                    validationText = TextResources.GetText(1422, "Nicht geprüft, Gültigkeitsdauer des Zertifikats abgelaufen");
                    break;
                case ValidationStates.DataVerifyFailed:
                    // The trailing space separates the fixed text from the optional failure range
                    // appended next.
                    validationText = TextResources.GetText(73, "Fehler in Daten oder Signatur") + " ";

                    if (rules != null)
                    {
                        validationText += TextResources.GetText(251, "von") + " " + rules.firstSigFail.ToShortDateString() + " " +
                                          rules.firstSigFail.ToString("HH:mm") + " " + TextResources.GetText(252, "bis") + " " +
                                          rules.lastSigFail.ToShortDateString() + " " + rules.lastSigFail.ToString("HH:mm");
                    }
                    break;
                case ValidationStates.SignatureOk:
                case ValidationStates.Valid:
                    validationText = TextResources.GetText(6297, "Daten gültig, Signatur geprüft.");
                    break;
                case ValidationStates.ValidWarning:
                    validationText = TextResources.GetText(9232, "Daten gültig, Signatur für technische Daten ungülltig.");
                    break;
                case ValidationStates.ValidWithSkippedData:
                    validationText = TextResources.GetText(8067, "Daten gültig, Signatur geprüft mit Fehlende daten.");
                    break;
                default:
                    validationText = ValidationStates.NotSupported.ToString();
                    break;
            }
            // Runs after the switch, so the test-key note is appended directly after whichever
            // state text was chosen.
            if (rules != null && true==rules.IsSignatureTestKey)
            {
                validationText += TextResources.GetText(7814, "Testschlüssel Signatur.");
            }
            return validationText;
        }
        /// <summary>
        /// Returns the place events of OfDay that carry a country code. The day test uses the
        /// event's raw DateTime, while Start and GnssTime are converted to display time. GnssTime
        /// is changed on the event's own object.
        /// </summary>
        public static List<DayEvents> ConvertPlaceEvents(List<Event> evnts, GraphicsParams durationparams, TimeZoneInfo timeZoneInfo)
        {
            var result = new List<DayEvents>();
            foreach (var evnt in evnts)
            {
                var e = new DayEvents
                {
                    Start = TimeUtils.ToDisplaytime(evnt.DateTime, false, timeZoneInfo),
                    EventType = evnt.EventType.ToString(),
                    EventSubType = evnt.EventSubType.ToString(),
                    Name = ConversionfromClassic.SubtypeName(evnt),
                    GnssPlaces = evnt.GnssPlaces
                };
                if (durationparams.OfDay.Year == evnt.DateTime.Year)
                {
                    if (durationparams.OfDay.Month == evnt.DateTime.Month)
                    {
                        if (durationparams.OfDay.Day == evnt.DateTime.Day)
                        {
                            // Only subtypes with these six values get a code. All other events
                            // keep a null Code and are dropped by the null check below, as are
                            // events for which no code is found.
                            if ((int)evnt.EventSubType == 1536 ||
                                        (int)evnt.EventSubType == 1538 ||
                                        (int)evnt.EventSubType == 1537 ||
                                        (int)evnt.EventSubType == 1539 ||
                                        (int)evnt.EventSubType == 1541 ||
                                        (int)evnt.EventSubType == 1540)
                            {
                                e.Code = EventBase.GetCountryCodeFromEventValue(evnt.Value, evnt.EventType);
                            }
                            if (e.Code != null)
                            {
                                if (e.GnssPlaces != null)
                                {
                                    e.GnssPlaces.GnssTime = TimeUtils.ToDisplaytime(e.GnssPlaces.GnssTime, false, timeZoneInfo);
                                }
                                result.Add(e);
                            }
                        }
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Returns the manual events of OfDay, with only start, subtypes, colour and manual flag
        /// filled.
        /// </summary>
        public static List<DayEvents> ConvertManualEvents(List<Event> evnts, GraphicsParams durationparams, bool isschema, TimeZoneInfo timeZoneInfo)
        {
            var result = new List<DayEvents>();
            foreach (var evnt in evnts)
            {
                var start = TimeUtils.ToDisplaytime(evnt.DateTime, false, timeZoneInfo);
                // Unlike ConvertPlaceEvents, the day test runs on the converted display time, the
                // same value used for Start.
                if (checkRange(start, durationparams))
                {
                    if ((evnt.EventType == EventTypes.ManualActuator)
                             || evnt.IsManualActivity)
                    {
                        var argbColor = GetRgbColor(isschema, evnt);

                        var e = new DayEvents
                        {
                            Start = start,
                            EventSubType = evnt.EventSubType.ToString(),
                            EventType = evnt.EventType.ToString(),
                            ArgbColor = argbColor,
                            IsManualActivity = evnt.IsManualActivity
                        };
                        result.Add(e);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Konvertiertung Events für Tag Diagramme
        /// </summary>
        /// <param name="events"></param>
        /// <param name="ofDay"></param>
        /// <param name="isschema"></param>
        /// <param name="showUtc"></param>
        public static List<DayEvents> ConvertEvents(List<Event> events, DateTime ofDay, bool isschema, bool showUtc, TimeZoneInfo timeZoneInfo)
        {
            var result = new List<DayEvents>();
            foreach (var evnt in events)
            {
                if ((int)evnt.EventSubType != 1 && (int)evnt.EventSubType != 2 &&
                    (int)evnt.EventSubType != 1224)
                {
                    // The display conversion here follows showUtc, unlike the list converters
                    // around it, which pass false.
                    if (ofDay.Date == TimeUtils.ToDisplaytime(evnt.DateTime, showUtc, timeZoneInfo).Date)
                    {
                        var argbColor = GetRgbColor(isschema, evnt);
                        var e = new DayEvents
                        {
                            Start = TimeUtils.ToDisplaytime(evnt.DateTime, showUtc, timeZoneInfo),
                            End = TimeUtils.ToDisplaytime(evnt.ActivityEnd, showUtc, timeZoneInfo),
                            Id = evnt.IxEvent,
                            ArgbColor = argbColor,
                            EventType = evnt.EventType.ToString(),
                            Name = ConversionfromClassic.SubtypeName(evnt),
                            GnssPlaces = evnt.GnssPlaces,
                            EventSubType = evnt.EventSubType.ToString(),
                            IsManualActivity = evnt.IsManualActivity
                        };
                        // Duration is End minus Start after conversion, without clipping to the
                        // day.
                        e.Duration = e.End - e.Start;
                        result.Add(e);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Puts a marker at 00:01 on an event's date when its display hour is lower than the
        /// preceding event's, for example a previous event at 23:40 and the current one at 00:10.
        /// The day test uses the raw DateTime.
        /// </summary>
        public static List<DayEvents> ConvertFirstEvents(List<Event> evnts, GraphicsParams durationparams, bool isschema, TimeZoneInfo timeZoneInfo)
        {
            var result = new List<DayEvents>();
            int i = 0;
            foreach (var evnt in evnts)
            {
                if (durationparams.OfDay.Year == evnt.DateTime.Year)
                {
                    if (durationparams.OfDay.Month == evnt.DateTime.Month)
                    {
                        if (durationparams.OfDay.Day == evnt.DateTime.Day)
                        {
                            // index points at the preceding event. index > 1 means only events
                            // from the fourth one (position 3) on are compared.
                            var index = i - 1;
                            if (index > 1 && index <= evnts.Count)
                            {
                                var time1 = TimeUtils.ToDisplaytime(evnt.DateTime, false, timeZoneInfo);
                                var time2 = TimeUtils.ToDisplaytime(evnts[index].DateTime, false, timeZoneInfo);
                                if (time1.Hour < time2.Hour)
                                {
                                    var color = GetRgbColor(isschema, evnt);
                                    var e = new DayEvents
                                    {
                                        Start = new DateTime(evnt.DateTime.Year, evnt.DateTime.Month, evnt.DateTime.Day, 0, 1, 0),
                                        EventSubType = evnt.EventSubType.ToString(),
                                        ArgbColor = color,
                                        EventType = evnt.EventType.ToString(),
                                        IsManualActivity = evnt.IsManualActivity
                                    };
                                    result.Add(e);
                                }
                            }
                        }
                    }
                }

                i++;
            }
            return result;
        }

        /// <summary>
        /// Builds manual pause items for OfDay from a plain event list and the given usage periods,
        /// like the manual pause branch of ConvertAndFillEvents. The day test uses the raw event
        /// time, while the item start holds the display time.
        /// </summary>
        public static List<DayData> ConvertManualPause(List<Event> evnts, List<DayUsagePeriods> rulesUsagePeriods, GraphicsParams durationParams, bool isschema, TimeZoneInfo timeZoneInfo)
        {
            var result = new List<DayData>();
            foreach (var evnt in evnts)
            {
                if (checkRange(evnt.DateTime, durationParams))
                {
                    {
                        if (evnt.EventSubType.ToString() == EventSubtypes.ManualFunctionEntryExitPause.ToString())
                        {
                            if (rulesUsagePeriods.Any())
                            {
                                foreach (var period in rulesUsagePeriods)
                                {
                                    var colorp = GetRgbColor(isschema, evnt);
                                    var start = TimeUtils.ToDisplaytime(evnt.DateTime, false, timeZoneInfo);
                                    var data = new DayData
                                    {
                                        EventType = evnt.EventType.ToString(),
                                        EventSubType = evnt.EventSubType.ToString(),
                                        Start = start,
                                        ArgbColor = colorp,
                                        IsManual = true
                                    };
                                    // With periods at 06:00 and 14:00 and a pause at 10:00, one
                                    // item ends at the end date below and one ends at 14:00.
                                    if (start <= period.Start)
                                    {
                                        data.End = period.Start;
                                        result.Add(data);
                                    }
                                    else
                                    {
                                        // The end date combines OfDay's year with UptoDay's month
                                        // and day, at 23:59:59.
                                        data.End = new DateTime(durationParams.OfDay.Year, durationParams.UptoDay.Month, durationParams.UptoDay.Day, 23, 59, 59);
                                        result.Add(data);

                                    }
                                }
                            }
                            else
                            {
                                var start = TimeUtils.ToDisplaytime(evnt.DateTime, false, timeZoneInfo);
                                var data = new DayData
                                {
                                    EventType = evnt.EventType.ToString(),
                                    EventSubType = evnt.EventSubType.ToString(),
                                    Start = start,
                                    IsManual = true,
                                    ArgbColor = Color.Blue.ToArgb(),
                                    End = new DateTime(durationParams.OfDay.Year, durationParams.UptoDay.Month, durationParams.UptoDay.Day, 23, 59, 59)
                                };
                                result.Add(data);

                            }
                        }
                    }
                }
            }
            return result;
        }



        /// <summary>
        /// Keeps only the NotDocumentedPause items that overlap ofDay. The returned items are the
        /// same objects as in the input.
        /// </summary>
        public static List<DayData> ConvertDiagonal(List<DayData> dayDatas, DateTime ofDay)
        {
            var result = new List<DayData>();
            foreach (var data in dayDatas)
            {
                if (data.Start < ofDay.AddDays(1))
                {
                    // An item must start before the next midnight and either end after ofDay or
                    // start exactly at it. With ofDay at midnight, an item from 23:00 the day
                    // before to 01:00 passes, as does one starting and ending at midnight; one
                    // ending exactly at midnight and starting before it does not.
                    if (data.End > ofDay || data.Start == ofDay)
                    {
                        if (data.ActivityType == BarGraphActivityType.NotDocumentedPause)
                        {
                            result.Add(data);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// converts dayevents into events
        /// </summary>
        /// <param name="dayevents">dayevents</param>
        /// <param name="timeZoneInfo">userTimeZone</param>
        /// <returns>Events</returns>
        public static List<Event> ConvertToEvents(List<DayEvents> dayevents, TimeZoneInfo timeZoneInfo)
        {
            var result = new List<Event>();
            foreach (var evnt in dayevents)
            {
                var start = TimeUtils.ToUtctime(evnt.Start, false, timeZoneInfo);
                // The id and UTC start are set first; for positive ids the branch below replaces
                // the whole object.
                var e = new Event(-1, -1)
                {
                    DateTime = start,
                    IxEvent = evnt.Id,
                    EventSubType = EventSubtypes.ManualFunctionEntryExitPauseChange,
                    EventType = EventTypes.ManualActuator
                };
                // Events with a positive id are rebuilt by CreateDeep from that id, keeping only
                // id, subtype and type, so the UTC start set above is not carried over.
                if (evnt.Id > 0)
                {
                    e = Event.CreateDeep(e.IxEvent, -1, -1);
                    e.EventSubType = EventSubtypes.ManualFunctionEntryExitPauseChange;
                    e.EventType = EventTypes.ManualActuator;
                }

                result.Add(e);
            }
            return result;
        }

        /// <summary>
        /// Recomputes StartUtc and EndUtc of each graphic from its Start and End in the user's zone
        /// and returns the same list.
        /// </summary>
        public static List<DurationGraphic> ConvertDurationGraphics(List<DurationGraphic> durationgraphics, TimeZoneInfo userTimeZone)
        {
            foreach (var d in durationgraphics)
            {
                DayActivity day = d;
                day.StartUtc = TimeUtils.ConvertUserToUtcTime(day.Start, userTimeZone);
                day.EndUtc = TimeUtils.ConvertUserToUtcTime(day.End, userTimeZone);
            }
            return durationgraphics;
        }

        /// <summary>
        /// Turns each bar item into two events, at its start and its end, both moved one hour
        /// earlier. Subtype and type are parsed from the stored enum names, so Enum.Parse throws
        /// for a null or unknown name.
        /// </summary>
        public static List<Event> ConvertDayDataToEvents(List<DayData> daydatas)
        {
            var result = new List<Event>();

            foreach (var data in daydatas)
            {
                // Both events get the same subtype and type; only the time differs.
                Event firstEvent = new Event(-1, -1)
                {
                    DateTime = data.Start.AddHours(-1),
                    EventSubType = (EventSubtypes)
                        Enum.Parse(typeof(EventSubtypes), data.EventSubType),
                    EventType = (DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes)
                        Enum.Parse(typeof(DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes), data.EventType)
                };
                result.Add(firstEvent);
                Event secoundEvent = new Event(-1, -1)
                {
                    DateTime = data.End.AddHours(-1),
                    EventSubType = (EventSubtypes)
                        Enum.Parse(typeof(EventSubtypes), data.EventSubType),
                    EventType = (DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes)
                        Enum.Parse(typeof(DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes), data.EventType)
                };
                result.Add(secoundEvent);
            }

            return result;
        }

        /// <summary>
        /// Returns the infringements starting on ofDay's date. Times are kept as given with kind
        /// Unspecified, and UTC times come from the pane settings. Texts come from InfractionTexts
        /// with the law settings, the law text in the upper-cased user language. Types switched off
        /// in the report settings are left out.
        /// </summary>
        public static List<DayInfringement> ConvertInfringements(List<TachoPlus.Infringements.Infringement> infringements, LawSettings lawsetting, DateTime ofDay, CommonSettings _gSettings)
        {
            var result = new List<DayInfringement>();
            var isTechnicalOff = _gSettings.PaneOptionsReportLaw.InfReportTechnicalOff;
            var isSpeedOff = _gSettings.PaneOptionsReportLaw.InfReportSpeedOff;
            var isManipulationOff = _gSettings.PaneOptionsReportLaw.InfReportManipulationOff;

            foreach (var infring in infringements)
            {
                // Only the start date is tested, so an infringement that starts on ofDay and ends
                // later is still listed.
                if (ofDay.Date == infring.Start.Date)
                {
                    var i = new DayInfringement()
                    {
                        Start = DateTime.SpecifyKind(infring.Start, DateTimeKind.Unspecified),
                        End = DateTime.SpecifyKind(infring.End, DateTimeKind.Unspecified),
                        StartUtc = TimeUtils.ToUtctime(infring.Start, _gSettings.PaneView.ShowUtc, _gSettings.PaneUser.UserTimeZone),
                        EndUtc = TimeUtils.ToUtctime(infring.End, _gSettings.PaneView.ShowUtc, _gSettings.PaneUser.UserTimeZone),
                        Type = infring.Type.ToString(),
                        TextType = infring.TypeText,
                        Text = InfractionTexts.ShortText(infring, lawsetting),
                        ArticleText = InfractionTexts.ArticleText(infring, lawsetting),
                        LawText = InfractionTexts.ExtededLawText(lawsetting, infring.Number, _gSettings.PaneView.UserLang.ToUpper()),
                        Duration = infring.Duration
                    };
                    i.Icon = ConvertInfringementsIcon(infring, isTechnicalOff, isSpeedOff, isManipulationOff);
                    // 'skip' is a marker from ConvertInfringementsIcon, not an icon name; items
                    // carrying it are dropped.
                    if (i.Icon != "skip")
                    {
                        result.Add(i);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Maps an infringement type to an icon name, or to 'skip' when speed, manipulation or
        /// technical reporting is switched off. Manipulation indications and technical faults share
        /// the TechnicalFault icon, and daily, weekly and any other types show Warning.
        /// </summary>
        private static string ConvertInfringementsIcon(TachoPlus.Infringements.Infringement infringement, bool isTechnicalOff, bool isSpeedOf, bool isManipulationOff)
        {
            //[1,2..Unterbrechung]
            //[4..Überschreitung Geschwindigkeit]
            //[6..manipulation data]
            //[7..technical fault]

            string icon = "Warning";
            switch (infringement.Type)
            {
                case InfringementType.DailyInfringement:
                case InfringementType.WeeklyInfringement:
                    icon = "Warning";
                    break;
                case InfringementType.SpeedInfringement:
                    if (!isSpeedOf)
                    {
                        icon = "InfringmentSpeed";
                    }
                    else
                    {
                        icon = "skip";
                    }
                    break;
                case InfringementType.ManipulationIndications:
                    if (!isManipulationOff)
                    {
                        icon = "TechnicalFault";
                    }
                    else
                    {
                        icon = "skip";
                    }
                    break;
                case InfringementType.Technical:
                    if (!isTechnicalOff)
                    {
                        icon = "TechnicalFault";
                    }
                    else
                    {
                        icon = "skip";
                    }
                    break;
                default:
                    icon = "Warning";
                    break;
            }
            return icon;
           }

        /// <summary>
        /// Builds one DayShift for each rule period that lies on ofDay. The rest after a shift is
        /// looked up by the shift's end time. When one is found, its net in-range duration fills
        /// both NettoInRangeDuration and RestTime.
        /// </summary>
        public static List<DayShift> ConvertDayShiftActivity(DriverInfringementRules rules, DateTime ofDay)
        {
            var result = new List<DayShift>();
            TimeSpan offset, pause, shortRestTime;
            // The add-on times for the gap between the last event and the download are computed
            // once for the day and passed into every CalcActivityTimes call.
            rules.CalcAddOnTimesForGapBetweenLastEventAndDownloadTime(ofDay, out offset, out pause, out shortRestTime);
            TimeSpan drive, standbyAndBreak, work, workDrive, pauseTime;
            foreach (var p in rules.Periods)
            {
                // For a period that does not end before it starts, both tests hold only when start
                // and end fall on ofDay's date, so shifts crossing midnight are left out.
                if (p.Start.Date >= ofDay.Date && p.End.Date <= ofDay.Date)
                {
                    rules.CalcActivityTimes(p, offset, pause, shortRestTime, out drive, out standbyAndBreak, out work, out workDrive, out pauseTime);
                    var shift = new DayShift()
                    {
                        StartUtc = p.StartUtc,
                        EndUtc = p.EndUtc,
                        Start = p.Start,
                        End = p.End,
                        Duration = p.Duration,
                        DurationText = TplusConverter.FormatTimeSpan(p.Duration, false),
                        DriveTime = TplusConverter.FormatTimeSpan(drive, false),
                        WorkTime = TplusConverter.FormatTimeSpan(work, false),
                        StandbyTime = TplusConverter.FormatTimeSpan(standbyAndBreak, false),
                        PauseTime = TplusConverter.FormatTimeSpan(pauseTime, false),
                        TotalWorkDriveTime = TplusConverter.FormatTimeSpan(workDrive, false)
                    };
                    // When no rest is found for the end time, both rest texts stay unset.
                    var startOfRestTime = rules.Rests.Get(p.End);
                    if (startOfRestTime != null)
                    {
                        shift.NettoInRangeDuration = TplusConverter.FormatTimeSpan(startOfRestTime.NettoInRangeDuration, false);
                        shift.RestTime = TplusConverter.FormatTimeSpan(startOfRestTime.NettoInRangeDuration, false);
                    }
                    result.Add(shift);
                }
            }
            return result;
        }
        /// <summary>
        /// Converts PlaceEvents into eventscollection for printarchive
        /// </summary>
        /// <param name="dayevents">places</param>
        /// <param name="durationParams">day,uptoday</param>
        /// <param name="timeZoneInfo">userzimezoneinfo</param>
        /// <returns>converted eventscollection</returns>
        public static EventsCollection ConvertToEventsCollection(List<DayEvents> dayevents, GraphicsParams durationParams, TimeZoneInfo timeZoneInfo)
        {
            var ec = new EventsCollection(0) { _fromDate = durationParams.OfDay, _toDate = durationParams.UptoDay };
            var events = ConvertToEvents(dayevents, timeZoneInfo);
            ec.AddRange(events);
            return ec;
        }
    }
}
