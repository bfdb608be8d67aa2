/*
 * Draws the per-day cells of a driver's weekly working-time report at the shared cursor pos,
 * writing each value right-aligned into a slot of _weekColumns and adding it to that column's
 * running total through TotAdd. Each drawn text line moves pos.Y down by one font height. The day
 * methods must be called once per day in ascending date order. PeriodsStartingOnDayDriveTime
 * measures the day's activities. PeriodsStartingOnDayEuLawTotalTime turns them into law-relevant
 * time. PeriodsStartingOnDayOverTimeSaldoLaw adds that time into the fields _weeksTime and
 * _weekSaldoLaw, resetting the weekly sum on Monday and settling the balance on Sunday.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Infringements;
using MultiresPGraphics = Dradevik.Tplus.Printing.PGraphics;
using TextResources = DradeVik.Resources.TextResources;
using TraficActivity = DradeVik.Tplus.Entities.TraficActivity;

namespace TachoPlus.Personal
{
    public partial class Illustrator : IDisposable
    {
        #region PeriodsStartingOnDay Funktions

        /// <summary>
        /// Writes red warning lines above a day when the shown figures rest on incomplete
        /// downloads, comparing the day and _weeksEndDate with the first-data and last-collection
        /// dates of vehicle unit and driver card.
        /// </summary>
        private void PeriodsStartingOnDayDrawWeekLine0(MultiresPGraphics graphObj, DateTime day, ViewModes report,
            Font wFont)
        {
            // With warnings switched off nothing is drawn and pos is not moved, so the row starts
            // directly at the current Y.
            if (turnOffKmWarnings) return;
            // In vehicle view the three cases form an else-if chain, so at most one warning line
            // is written; in driver view the checks are independent and may stack several lines.
            if (IsVehicleView(report))
            {
                // Full warning: either the day lies after the last vehicle-unit collection while
                // the card was collected later, or the whole week ends before the first
                // vehicle-unit data while card data starts earlier.
                if ((day > Rules.LastVuCollection.Date && Rules.LastDriverCardCollection > Rules.LastVuCollection) ||
                    (_weeksEndDate < Rules.FirstVuData && Rules.FirstDriverCardData < Rules.FirstVuData))
                {
                    graphObj.DrawString(
                        TextResources.GetText(1425,
                            "Die Angaben sind nur Richtwerte, für zuverlässige Werte müssen die Daten der Fahrzeugeinheit geladen werden"),
                        wFont, Brushes.Red, pos.Location.X, pos.Y);
                    pos.Y += wFont.Height;
                }
                else if (_weeksEndDate >= Rules.LastVuCollection.Date &&
                         Rules.LastDriverCardCollection > Rules.LastVuCollection)
                {
                    graphObj.DrawString(
                        TextResources.GetText(4425,
                            "Die Angaben ab dem {0} sind nur Richtwerte, für zuverlässige Werte müssen die Daten der Fahrzeugeinheit nachgeladen werden",
                            Rules.LastVuCollection.ToString()), wFont, Brushes.Red,
                        pos.Location.X, pos.Y);
                    pos.Y += wFont.Height;
                }
                else if (day < Rules.FirstVuData && Rules.FirstDriverCardData < Rules.FirstVuData)
                {
                    graphObj.DrawString(
                        TextResources.GetText(5767,
                            "Die Angaben vor dem {0} sind nur Richtwerte, für zuverlässige Werte müssen die Daten der Fahrzeugeinheit nachgeladen werden",
                            Rules.FirstVuData.ToString()), wFont, Brushes.Red,
                        pos.Location.X, pos.Y);
                    pos.Y += wFont.Height;
                }
            }
            else
            {
                // Same test as in vehicle view with the roles swapped: the driver card is the
                // source that is missing data.
                if ((day > Rules.LastDriverCardCollection.Date && Rules.LastVuCollection > Rules.LastDriverCardCollection) ||
                    (_weeksEndDate < Rules.FirstDriverCardData && Rules.FirstVuData < Rules.FirstDriverCardData))
                {
                    // The warning is suppressed unless the last card collection lies after 1 Jan
                    // 1970 or at least one event exists that is neither of the two control-card
                    // event types.
                    if (Rules.LastDriverCardCollection > new DateTime(1970, 1, 1) || Rules.Events.Any(x => x.EventType != EventTypes.ControlCardInsertedWhileDriving && x.EventType != EventTypes.ControlCardViolations))
                    {
                        graphObj.DrawString(
                            TextResources.GetText(4427,
                                "Die Angaben sind nur Richtwerte, für zuverlässige Werte müssen die Daten der Fahrerkarte geladen werden"),
                            wFont, Brushes.Red, pos.Location.X, pos.Y);
                        pos.Y += wFont.Height;
                    }
                }

                // Applies when the week reaches the last card collection date and the vehicle unit
                // was collected later; the text itself is only drawn for days before that
                // collection date.
                if (_weeksEndDate >= Rules.LastDriverCardCollection.Date &&
                    Rules.LastVuCollection > Rules.LastDriverCardCollection)
                {
                    if (day < Rules.LastDriverCardCollection.Date)
                    {
                        graphObj.DrawString(
                            TextResources.GetText(4426,
                                "Die Angaben ab dem {0} sind nur Richtwerte, für zuverlässige Werte müssen die Daten der Fahrerkarte nachgeladen werden",
                                Rules.LastDriverCardCollection.ToShortDateString()), wFont, Brushes.Red,
                            pos.Location.X, pos.Y);
                    }

                    pos.Y += wFont.Height;
                }

                // Covers days before the first card data when vehicle-unit data starts earlier.
                if (day < Rules.FirstDriverCardData && Rules.FirstVuData < Rules.FirstDriverCardData)
                {
                    if (day < Rules.LastDriverCardCollection.Date)
                    {
                        graphObj.DrawString(
                            TextResources.GetText(5768,
                                "Die Angaben vor dem {0} sind nur Richtwerte, für zuverlässige Werte müssen die Daten der Fahrerkarte nachgeladen werden",
                                Rules.FirstDriverCardData.ToShortDateString()), wFont, Brushes.Red,
                            pos.Location.X, pos.Y);
                    }

                    pos.Y += wFont.Height;
                }
            }
        }

        /// <summary>
        /// Measures driving, work and standby for the calendar day from midnight to midnight,
        /// returns them together with derived totals, and draws only the driving cell in column 5.
        /// </summary>
        private void PeriodsStartingOnDayDriveTime(MultiresPGraphics graphObj, DateTime day,
            DriverDayActivityExtendedViewRow dbsaldo,
            List<DaySupplement> supplements, Font wFont, Brush color,
            out TimeSpan driveTime, out TimeSpan workTime, out TimeSpan standbyTime,
            out TimeSpan targetTime, out TimeSpan totalWorkTime, out TimeSpan relevantSoldTime,
            out TimeSpan autoSaldoCorrTime, ref TimeSpan daily_target_time, bool countStandbyAsWorkFlag,
            ViewModes report)
        {
            driveTime =
                Rules.Duration(TraficActivity.enumActivity.Drive, day, day.AddDays(1.0));
            workTime =
                Rules.Duration(TraficActivity.enumActivity.Work, day, day.AddDays(1.0));
            standbyTime =
                Rules.Duration(TraficActivity.enumActivity.Standby, day, day.AddDays(1.0));
            // Standby counts as work only when countStandbyAsWorkFlag is set; for example 4:00
            // driving, 2:00 work and 1:00 standby give 7:00 with the flag and 6:00 without it.
            totalWorkTime = driveTime + workTime;
            if (countStandbyAsWorkFlag)
                totalWorkTime += standbyTime;

            // Saturdays and Sundays have no target time; every other weekday gets the caller's
            // daily_target_time.
            if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday)
                targetTime = daily_target_time;
            else
                targetTime = TimeSpan.Zero;

            // Starts from the same sum as totalWorkTime, then adds only the supplements flagged
            // for the working-time account.
            relevantSoldTime = driveTime + workTime;
            if (countStandbyAsWorkFlag)
                relevantSoldTime += standbyTime;

            if (supplements != null)
            {
                // Only working supplements with WorkAccountFlag and absence supplements with
                // AbsenceAccountFlag count; for example a 7:00 total plus an 8:00 account-flagged
                // absence gives 15:00.
                long ticks = supplements.Where(x => x.Type == SupplementsCategory.SupplementWork && x.WorkAccountFlag)
                    .Sum(y => y.WorkTime.Ticks);
                relevantSoldTime += TimeSpan.FromTicks(ticks);

                long ticks2 = supplements.Where(x => x.Type == SupplementsCategory.SupplementAbcence && x.AbsenceAccountFlag)
                    .Sum(y => y.AbsenceTime.Ticks);
                relevantSoldTime += TimeSpan.FromTicks(ticks2);
            }


            // Always returned as zero here.
            autoSaldoCorrTime = TimeSpan.Zero;

            // The wage-floor sum counts driving and work without standby, and only for days in the
            // half-open range from _startWagefloor up to, but not including, _endWagefloor.
            if (day >= _startWagefloor && day < _endWagefloor)
                _total_wagefloorhours += driveTime + workTime;

            var wc = _weekColumns[5]; //Driving

            if (wc != null)
            {
                wc.TotAdd(driveTime);
                DrawRightAligned(graphObj, driveTime, wFont, color, wc.X + wc.Width);
            }
        }

        /// <summary>
        /// Builds the time a day counts toward the legal weekly balance: driving always, work only
        /// when it is shorter than dayDuration, law-flagged working supplements, and then absence
        /// or standby depending on the configured law.
        /// </summary>
        private TimeSpan PeriodsStartingOnDayEuLawTotalTime(TimeSpan driveTime, TimeSpan workTime, TimeSpan dayDuration,
            List<DaySupplement> daySupplements, TimeSpan standbyTime, bool countStandbyAsWorkFlag)
        {
            var totalLawTime = driveTime;
            // A work entry of dayDuration or longer is left out entirely rather than capped.
            if (workTime < dayDuration)
                totalLawTime += workTime;


            long workSupplements = 0;
            long absenceSupplements = 0;
            // With a null list neither kind of supplement is counted, and absenceSupplements stays
            // zero for the law switch below.
            if (daySupplements != null)
            {
                workSupplements = daySupplements.Where(
                        x => x.Type == SupplementsCategory.SupplementWork && x.WorkLawFlag).Sum(y =>
                        y.WorkTime.Ticks);

                totalLawTime += TimeSpan.FromTicks(workSupplements);

                absenceSupplements = daySupplements.Where(
                        x => x.Type == SupplementsCategory.SupplementAbcence && x.AbsenceLawFlag).Sum(y =>
                        y.AbsenceTime.Ticks);
            }

            switch (Rules.LawSettings.Law)
            {
                // Under this law every law-flagged absence is counted in full.
                case Laws.OvernightsFree:
                    totalLawTime += TimeSpan.FromTicks(absenceSupplements);
                    break;

                case Laws.EU_2014_561_Regular:
                case Laws.EU_2014_561_Irregular:
                case Laws.UK:
                case Laws.UK_Domestic:
                case Laws.UK_Domestic_3in1:
                case Laws.EC1073_2009:
                case Laws.DTRG_KVO:
                    var absenceLawTime = TimeSpan.FromTicks(absenceSupplements);

                    // For this group, absence only tops the day up to DefaultLawDayTime; for
                    // example with an 8:00 default, 5:00 already counted and 6:00 absence, only
                    // 3:00 is added, and a day already at 8:00 gets nothing.
                    if (absenceLawTime > TimeSpan.Zero && totalLawTime < Rules.LawSettings.DefaultLawDayTime)
                    {
                        TimeSpan lawTime;
                        if (absenceLawTime > Rules.LawSettings.DefaultLawDayTime - totalLawTime)
                            lawTime = Rules.LawSettings.DefaultLawDayTime - totalLawTime;
                        else
                            lawTime = absenceLawTime;
                        totalLawTime += lawTime;
                    }

                    break;
                // Under these laws absence is ignored; standby is added when it counts as work and
                // is shorter than dayDuration. Laws not listed in the switch get neither absence
                // nor standby.
                case Laws.DriverCard:
                case Laws.VirtualTacho:
                case Laws.EU_2020_1054:
                    if (countStandbyAsWorkFlag)
                    {
                        if (standbyTime < dayDuration)
                        {
                            totalLawTime += standbyTime;
                        }
                    }

                    break;
            }

            return totalLawTime;
        }

        /// <summary>
        /// Keeps the legal overtime balance across successive calls and draws it only on Sundays,
        /// in column wc.
        /// </summary>
        private void PeriodsStartingOnDayOverTimeSaldoLaw(MultiresPGraphics graphObj, DateTime day, WeekColumn wc,
            DriverDayActivityExtendedViewRow dbsaldo,
            TimeSpan totalLawTime, Font wFont, Brush color)
        {
            // On the first calculation day the balance is seeded from Rules._saldoLaw and the
            // weekly sum is cleared.
            if (day == Rules._startCalc_Law.Date)
            {
                _weekSaldoLaw = Rules._saldoLaw;
                _weeksTime = TimeSpan.Zero;
            }

            // Runs after the seeding, so on 1 January the balance is zero even when that is the
            // calculation start day.
            if (day.Month == 1 && day.Day == 1) _weekSaldoLaw = TimeSpan.Zero;
            // The weekly sum is cleared on Monday before today's time is added, so the week runs
            // from Monday to Sunday.
            if (day.DayOfWeek == DayOfWeek.Monday) _weeksTime = TimeSpan.Zero;

            _weeksTime += totalLawTime;
            if (day.DayOfWeek == DayOfWeek.Sunday)
            {
                // For these laws the balance is cumulative, and only the part of a week above
                // Rules._maxSaldoLaw is added to it; for example 52:00 against 48:00 adds 4:00.
                // This running value is not added to the column total.
                if (Rules.LawSettings.Law == Laws.DriverCard || Rules.LawSettings.Law == Laws.VirtualTacho ||
                    Rules.LawSettings.Law == Laws.EU_2020_1054)
                {
                    if (_weeksTime > Rules._maxSaldoLaw)
                        _weekSaldoLaw += _weeksTime - Rules._maxSaldoLaw;
                }
                else
                {
                    // For all other laws the balance is replaced by this week's difference from
                    // the average; for example 50:00 against 48:00 gives +2:00, which also goes
                    // into the column total.
                    _weekSaldoLaw = _weeksTime - Rules._averageWeekWorkLaw;
                    wc.TotAdd(_weekSaldoLaw);
                }

                DrawRightAligned(graphObj, _weekSaldoLaw, wFont, color,
                    wc.X + wc.Width);
            }
        }

        private void PeriodsStartingOnDayNightWork(MultiresPGraphics graphObj, DriverDayActivityExtendedViewRow dbsaldo,
            Font wFont, Brush color)
        {
        }

        private bool PeriodsStartingOnDayDistance(MultiresPGraphics graphObj, WeekColumn wc,
            DriverDayActivityExtendedViewRow dbsaldo, ref DateTime day, Font wFont, Brush color, ViewModes report)
        {
            return false;
        }

        /// <summary>
        /// Draws the kilometres of a period in column wc; a null period or one with zero or
        /// negative kilometres leaves the cell empty.
        /// </summary>
        private void PeriodsStartingOnDayVehicleDrivenKm(MultiresPGraphics graphObj, WeekColumn wc,
            PeriodActivity period, ref DateTime day,
            Font wFont, Brush color, ViewModes report)
        {
            if (period != null && period.Km > 0)
            {
                var km = "..";
                var kmColor = color;
                // A period that ends more than two days after the day shows ".." and adds nothing
                // to the column total.
                if (!(period.End > day.AddDays(2)))
                {
                    km = period.Km.ToString();
                    if (!turnOffKmWarnings)
                    {
                        if (!period.VuData)
                        {
                            // Kilometres not taken from vehicle-unit data are shown in red with a
                            // "?" prefix, unless this is vehicle view and the period spans the day
                            // from its start (within one minute) to the next midnight.
                            if (!IsVehicleView(report) || !(period.Start <= day.AddMinutes(1)) ||
                                !(period.End >= day.AddDays(1)))
                            {
                                kmColor = Brushes.Red;
                                km = "?" + km;
                            }
                        }
                    }

                    // The total includes marked values as well, so the column sum may contain
                    // uncertain kilometres.
                    wc.TotAdd(period.Km);
                }

                DrawRightAligned(graphObj, km, wFont, kmColor, wc.X + wc.Width);
            }
        }

        /// <summary>
        /// Draws one period's kilometres in column wc; period is dereferenced at once, so callers
        /// must pass a non-null value.
        /// </summary>
        private void PeriodsStartingOnDayShowVehicleDrivenKm(MultiresPGraphics graphObj, WeekColumn wc,
            PeriodActivity period, Font wFont, Font tFont, Brush color)
        {
            if (period.Km > 0)
            {
                var kmColor = color;
                var km = period.Km.ToString();
                if (!turnOffKmWarnings)
                {
                    // Because && binds tighter than ||, this is true for an unknown name with at
                    // least 4 km, or below -4 km, or a missing start, or a missing end; such cells
                    // also get a yellow background.
                    if (period.Name == CommonValues.UnknownName && period.Km >= 4 || period.Km < -4 ||
                        period.NoStart || period.NoEnd)
                    {
                        // The highlight is filled before the text is drawn so the number stays
                        // visible on top of it.
                        graphObj.FillRectangle(Brushes.Yellow, wc.X + pos.Location.X, pos.Y, wc.Width, tFont.Height - 1);
                        kmColor = Brushes.Red;
                        km = "?" + km;
                    }
                    else if (!period.VuData)
                    {
                        kmColor = Brushes.Red;
                        km = "?" + km;
                    }
                }

                wc.TotAdd(period.Km);
                DrawRightAligned(graphObj, km, wFont, kmColor, wc.X + wc.Width);
            }
        }

        /// <summary>
        /// Draws the odometer reading at the end of _dayActivity in column wc; unlike the driven
        /// kilometres it is never added to the column total.
        /// </summary>
        private void PeriodsStartingOnDayVehicleKmAtMidnight(MultiresPGraphics graphObj, ref DateTime day, WeekColumn wc,
            Font wFont, Brush color, ViewModes report)
        {
            if (_dayActivity != null && _dayActivity.KmEnde > 0)
            {
                var km = "..";
                var kmColor = color;
                // Readings from activities that end more than two days after the day are replaced
                // by "..".
                if (_dayActivity.End <= day.AddDays(2))
                {
                    km = _dayActivity.KmEnde.ToString();
                    if (!turnOffKmWarnings)
                    {
                        if (!_dayActivity.VuData)
                        {
                            // A reading not taken from vehicle-unit data turns red, without a "?",
                            // unless this is vehicle view and the activity reaches the next
                            // midnight.
                            if (!IsVehicleView(report) || !(_dayActivity.End >= day.AddDays(1)))
                            {
                                kmColor = Brushes.Red;
                            }
                        }
                    }
                }

                DrawRightAligned(graphObj, km, wFont, kmColor, wc.X + wc.Width);
            }
        }

        /// <summary>
        /// Writes one report line per shift beginning on or after the day, advancing pos.Y for each
        /// shift, and fills the shift columns and their totals.
        /// </summary>
        private void PeriodsStartingOnDayTrafficActivityPeriodLines(MultiresPGraphics graphObj, ref DateTime day,
            List<TraficActivity> periodes, Font wFont, Brush color)
        {
            var firstPeriodStart = DateTime.MaxValue;
            var lastPeriodEnd = DateTime.MinValue;
            var allPeriodeDuration = TimeSpan.Zero;
            for (var i = 0; i < periodes.Count; i++)
            {
                var p = periodes.Get(i);
                // Shifts that start before the day's midnight are skipped.
                if (p.Start < day)
                    continue;
                if (p.Start < firstPeriodStart) firstPeriodStart = p.Start;
                // lastPeriodEnd is the latest end seen so far; it is used below to look up the
                // rest that follows.
                if (p.End > lastPeriodEnd) lastPeriodEnd = p.End;

                allPeriodeDuration += p.Duration;
                var wc = _weekColumns[2];


                if (wc != null) DrawWeek(graphObj, $"{p.Start:HH:mm}", wFont, color, wc);
                wc = _weekColumns[3];
                // A "*" after the end time marks a shift that ends after the next midnight.
                if (wc != null)
                    DrawWeek(graphObj, $"{p.End:HH:mm}{(p.End > day.AddDays(1) ? "*" : "")}", wFont, color, wc);

                //driving
                var driveTime = Rules.DurationUtc(TraficActivity.enumActivity.Drive, p.StartUtc, p.EndUtc);
                // Shift driving goes in column 4, separate from the day's driving in column 5
                // drawn by PeriodsStartingOnDayDriveTime.
                wc = _weekColumns[4];
                       
                if (wc != null)
                {
                    wc.TotAdd(driveTime);
                    DrawRightAligned(graphObj, driveTime, wFont, color, wc.X + wc.Width);
                }

                // work
                if (optionWorkInShift)
                {
                    // Work, standby and shift total are filled only when optionWorkInShift is set;
                    // the total in column 8 includes standby only under countStandbyAsWorkFlag.
                    var workTime = Rules.DurationUtc(TraficActivity.enumActivity.Work, p.StartUtc, p.EndUtc);
                    var standbyTime = Rules.DurationUtc(TraficActivity.enumActivity.Standby, p.StartUtc, p.EndUtc);

                    wc = _weekColumns[6];
                    if (wc != null)
                    {
                        wc.TotAdd(workTime);
                        DrawRightAligned(graphObj, workTime, wFont, color, wc.X + wc.Width);
                    }

                    wc = _weekColumns[7];
                    if (wc != null)
                    {
                        wc.TotAdd(standbyTime);
                        DrawRightAligned(graphObj, standbyTime, wFont, color, wc.X + wc.Width);
                    }

                    wc = _weekColumns[8];
                    if (wc != null)
                    {
                        if (countStandbyAsWorkFlag)
                        {
                            wc.TotAdd(driveTime + workTime + standbyTime);
                            DrawRightAligned(graphObj, driveTime + workTime + standbyTime, wFont, color,
                                wc.X + wc.Width);
                        }
                        else
                        {
                            wc.TotAdd(driveTime + workTime);
                            DrawRightAligned(graphObj, driveTime + workTime, wFont, color, wc.X + wc.Width);
                        }
                    }
                }

                //Driving manual
                wc = _weekColumns[10];
                if (wc != null)
                {
                    // Manually entered driving within the shift, minus the part that overlaps
                    // Rules.DriveActivities in the same UTC range.
                    var manauelDriveTime =
                        Rules.DurationUtc(TraficActivity.enumActivity.DrivingManual, p.StartUtc, p.EndUtc) -
                        DurationCalculation.TimaDurationUtc(Rules.DriveActivities, p.StartUtc, p.EndUtc);
                    wc.TotAdd(manauelDriveTime);
                    DrawRightAligned(graphObj, manauelDriveTime, wFont, color, wc.X + wc.Width);
                }

                wc = _weekColumns[11];

                if (wc != null)
                {
                    wc.TotAdd(p.Duration);
                    DrawRightAligned(graphObj, p.Duration, wFont, color, wc.X + wc.Width);
                }

                wc = _weekColumns[12];
                if (wc != null)
                {
                    wc.TotAdd(p.NightTime);
                    DrawRightAligned(graphObj, p.NightTime, wFont, color, wc.X + wc.Width);
                }

                wc = _weekColumns[13];
                if (wc != null)
                {
                    // The rest shown is the entry Rules.Rests returns for lastPeriodEnd; with
                    // shifts in ascending order this is the end of the current shift. It is drawn
                    // but not added to the column total.
                    var restItem = Rules.Rests.Get(lastPeriodEnd);
                    if (restItem != null)
                    {
                        // A zero rest is written as the literal "0:00" instead of going through
                        // the TimeSpan overload.
                        if (restItem.NettoInRangeDuration == TimeSpan.Zero)
                            DrawRightAligned(graphObj, "0:00", wFont, color, wc.X + wc.Width);
                        else
                            DrawRightAligned(graphObj, restItem.NettoInRangeDuration, wFont, color, wc.X + wc.Width);
                    }
                }

                // Advances one line per shift, so a day with several shifts takes several report
                // lines.
                pos.Y += wFont.Height;
            }
        } //private void PeriodsStartingOnDayTrafficActivityPeriodLines

        #endregion
    } //class Illustrator
}
