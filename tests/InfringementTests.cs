/*
 * Builds synthetic driver-card timelines counted in hours from a fixed UTC Monday, runs them
 * through DriverInfringementRules.ComputeInfris with a LawSettings made from settings carrying a
 * tariff country and a law, and asserts the infringements that come out: number, start, injury
 * value, fine range, TB number, severity and texts. Days turns (day, start hour, blocks) tuples
 * into alternating drive and pause events, Compute runs the engine and logs every result, and Of
 * picks the results of one infringement number. Other tests drive smaller parts directly:
 * setInuryValue with SetInfringementAmount, FinesCalculation, WorkPauses.Calc,
 * InfringementAdditional, and non-public members reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DradeVik.Tplus.Common.Infringement;
using DradeVik.GlobalSetting;
using DradeVik.Tplus.CommonProperties;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using Xunit;
using Xunit.Abstractions;

namespace TachoPlus.Tests
{
    /// <summary>
    /// The infringement engine (015) as 044's InfringementPersist runs it: a DriverInfringementRules,
    /// ComputeInfris over a driver's events with the LawSettings of the settings, then the texts
    /// (InfractionTexts) and the fines the engine set (InfringementDefinition).
    /// </summary>
    public class InfringementTests
    {
        /// <summary>
        /// Compute writes each computed infringement here, so a failing expectation can be compared
        /// with everything the engine produced.
        /// </summary>
        private readonly ITestOutputHelper _out;
        public InfringementTests(ITestOutputHelper output) { _out = output; }

        /// <summary>
        /// Every timeline and every computation window starts at this UTC midnight, which is a
        /// Monday: day offsets 0 to 6 fall in one calendar week and offset 7 starts the next, which
        /// the weekly-extension test relies on.
        /// </summary>
        private static readonly DateTime Monday = new DateTime(2024, 3, 4, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Starting at 06:00 this day runs 06:00 to 14:45, a span of 8.75 h.
        /// </summary>
        private static readonly double[] Normal = { 4, 0.75, 4 };          // 8 h driving, 45 min break
        /// <summary>
        /// Starting at 06:00: drive until 10:30, break, drive 11:15 to 15:45, break, one more hour
        /// until 17:30; 10 h of driving in an 11.5 h span.
        /// </summary>
        private static readonly double[] TenHours = { 4.5, 0.75, 4.5, 0.75, 1 }; // an extended (10 h) day

        // The setting Country_idx holds the tariff's InfringementCountry.
        private const int Italy = (int)InfringementCountry.Italy, Portugal = (int)InfringementCountry.Portugal, Croatia = (int)InfringementCountry.Croatia;

        /// <summary>
        /// Every event fed to the engine is a driver card event; only its time and subtype (a
        /// driving activity, card insert or withdrawal) vary.
        /// </summary>
        private static Event Ev(DateTime time, EventSubtypes subtype)
        {
            var e = Event.CreateDeep();
            e.DateTime = time;
            e.EventType = EventTypes.DriverCard;
            e.EventSubType = subtype;
            return e;
        }

        /// <summary> Days of (day from Monday, start hour, drive/break/drive … hours); each day ends in a pause.</summary>
        private static EventsCollection Days(params (double day, double start, double[] blocks)[] days)
        {
            var events = new EventsCollection();
            foreach (var d in days)
            {
                var t = Monday.AddDays(d.day).AddHours(d.start);
                // Even block indexes open a drive and odd ones a pause; an event marks only where
                // an activity starts. Example: (0, 6, {4, 0.75, 4}) gives Drive 06:00, Pause
                // 10:00, Drive 10:45, then the closing Pause at 14:45.
                for (int i = 0; i < d.blocks.Length; i++)
                {
                    events.Add(Ev(t, i % 2 == 0 ? EventSubtypes.DriverDrive : EventSubtypes.DriverPause));
                    t = t.AddHours(d.blocks[i]);
                }
                // The closing pause ends the last drive at its stated length; it lasts until the
                // next day's first event and so forms the rest between days.
                events.Add(Ev(t, EventSubtypes.DriverPause));
            }
            // Callers that add further events afterwards (the card insert and withdrawal of the
            // first test) sort again.
            events.Sort();
            return events;
        }

        /// <summary>
        /// Defaults to the Portugal tariff, EU 561/2006 and a window of seven days from Monday;
        /// timelines that run into a second week pass 10 or 14 days. The country is set before
        /// LawSettings is built, since the law's tariff (TarifCountry, TariffName) is taken from
        /// these settings.
        /// </summary>
        private (DriverInfringementRules rules, LawSettings law) Compute(EventsCollection events, int country = Portugal, Laws lawId = Laws.EU_561_2006, int days = 7)
        {
            var settings = new CommonSettings();
            settings.PaneInfringements.Country_idx = country;
            var law = new LawSettings(settings, lawId);
            var rules = new DriverInfringementRules();
            rules.ComputeInfris(events, Monday, Monday.AddDays(days), false, -1, false, law, null, true, TimeZoneInfo.Utc);
            // One line per infringement: number, start and end as day and time, injury value,
            // minimum and maximum fine, TB number and the law's title.
            foreach (var i in rules.Infringements)
                _out.WriteLine($"{i.Number} {i.Start:dd HH:mm}-{i.End:dd HH:mm} injury {i.InjuryValue} {i.Amount.Min}-{i.Amount.Max} {i.TBNumber} | {InfractionTexts.TitleText(law, i.Number)}");
            return (rules, law);
        }

        /// <summary>
        /// Returns an array so tests can assert Single, Empty or First on it.
        /// </summary>
        private static Infringement[] Of(DriverInfringementRules rules, InfringementNumber number)
        {
            return rules.Infringements.Where(i => i.Number == number).ToArray();
        }

        /// <summary>
        /// Monday: drive 06:00 to 10:30, break until 11:15, drive until 17:15; the pause from 17:15
        /// until Tuesday 01:15 is the 8 h daily rest.
        /// </summary>
        [Fact]
        public void AWeekUnderEu561GivesTheDrivingBreakAndRestInfringementsWithTextsAndFines()
        {
            // Monday 06:00: 4.5 h driving, 45 min break, 6 h driving (10.5 h, 6 h without a break) until 17:15;
            // Tuesday starts at 01:15 after a daily rest of 8 h; the rest of the week is within the rules.
            var events = Days((0, 6, new[] { 4.5, 0.75, 6 }), (1, 1.25, new[] { 4.0, 1, 4 }), (2, 6, Normal), (3, 6, Normal), (4, 6, Normal));
            // The insert at 05:54 and withdrawal at 17:30 enclose all of Monday's activities and
            // give the card usage period checked at the end.
            events.Add(Ev(Monday.AddHours(5.9), EventSubtypes.CardInsert));
            events.Add(Ev(Monday.AddHours(17.5), EventSubtypes.CardWithdraw));
            events.Sort();
            var (rules, law) = Compute(events);

            var daily = Of(rules, InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests).Single();
            Assert.Equal(TimeSpan.FromMinutes(30), daily.InjuryValue);      // 10.5 h against 10 h
            Assert.Equal(204, daily.Amount.Min);
            Assert.Equal(918, daily.Amount.Max);
            Assert.Equal("Artº18 Nº1 a)", daily.TBNumber);
            Assert.Equal(InfringementSeverity.Yellow, daily.SeverityClass);  // over the extended 10 h, not over 11 h
            Assert.Contains("561/2006", InfractionTexts.ArticleText(daily, law));

            var continuous = Of(rules, InfringementNumber.I7_Too_much_drive_without_pause).Single();
            // 11.25 h is 11:15, the start of the 6 h drive after the only break; 6 h minus the 4.5
            // h allowed gives the 1.5 h injury.
            Assert.Equal(Monday.AddHours(11.25), continuous.Start);
            Assert.Equal(TimeSpan.FromHours(1.5), continuous.InjuryValue);  // 6 h against 4.5 h
            Assert.Equal("Artº19 Nº1 c)", continuous.TBNumber);
            Assert.Equal(2040, continuous.Amount.Min);
            Assert.Equal(InfringementSeverity.Orange, continuous.SeverityClass);  // over 5 h, not over 6 h
            Assert.Equal("Art.7.1,2 VO(EG) 561/2006", InfractionTexts.ArticleText(continuous, law));

            var rest = Of(rules, InfringementNumber.I6_Daily_rest_insufficient).Single();
            // 17.25 h is 17:15, where the last drive ends and the short rest begins.
            Assert.Equal(Monday.AddHours(17.25), rest.Start);
            Assert.Equal(TimeSpan.FromHours(1), rest.InjuryValue);         // 8 h against the reduced 9 h
            Assert.Equal(612, rest.Amount.Min);
            Assert.Equal(InfringementSeverity.Yellow, rest.SeverityClass);  // under 9 h, not under 8 h
            Assert.Equal("Art. 8.1-4 VO(EG) 561/2006", InfractionTexts.ArticleText(rest, law));
            // Driving is work too: 10.5 h against the 10 h of directive 2002/15.
            var work = Of(rules, InfringementNumber.I19_Work_time_in_day_exceeded).Single();
            // Overtime holds the whole 10.5 h of the day's work, not just the excess over 10 h.
            Assert.Equal(TimeSpan.FromHours(10.5), work.Overtime);
            Assert.Contains("2002/15", InfractionTexts.ArticleText(work, law));

            Assert.All(new[] { daily, continuous, rest, work }, i => Assert.False(string.IsNullOrEmpty(InfractionTexts.TitleText(law, i.Number))));
            // Wednesday to Friday are Normal days with long rests between them, so from day 2 on
            // only Shiftbook-type entries may appear.
            Assert.DoesNotContain(rules.Infringements, i => i.Start >= Monday.AddDays(2) && i.Type != InfringementType.Shiftbook);

            // The card's usage period on Monday carries the driving in it.
            var usage = rules.UsagePeriods.Single(p => p.StartUtc.Date == Monday);
            Assert.Equal(TimeSpan.FromHours(10.5), usage.Drive);
        }

        /// <summary>
        /// Monday to Wednesday are 10 h days and Thursday a normal one; the first two extensions
        /// are allowed, so only Wednesday is reported, with 10 h against the regular 9 h.
        /// </summary>
        [Fact]
        public void OnlyTheThirdExtendedDayOfAWeekIsAnInfringementAndMondayStartsANewCount()
        {
            var (sameWeek, _) = Compute(Days((0, 6, TenHours), (1, 6, TenHours), (2, 6, TenHours), (3, 6, Normal)));
            var third = Of(sameWeek, InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests).Single();
            Assert.Equal(Monday.AddDays(2).Date, third.Start.Date);
            Assert.Equal(TimeSpan.FromHours(1), third.InjuryValue);        // 10 h against 9 h
            Assert.Equal(InfringementSeverity.Yellow, third.SeverityClass);  // over 9 h, not over 10 h
            // 10 h stays within the extended daily limit, so no daily driving infringement goes
            // with the third extension.
            Assert.Empty(Of(sameWeek, InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests));

            // Friday, Saturday and the next Monday: two in the first week, one in the next.
            var (overWeekEnd, _) = Compute(Days((4, 6, TenHours), (5, 6, TenHours), (7, 6, TenHours)), days: 10);
            // Friday and Saturday are the week's first two extensions and the next Monday the
            // first of a new week, so none is the third in its week.
            Assert.Empty(Of(overWeekEnd, InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests));
        }

        /// <summary>
        /// Monday's breaks are 15 then 30 minutes after 2 h and 4.5 h of driving, a valid split;
        /// Tuesday's are 30 then 15, which does not end the stretch.
        /// </summary>
        [Fact]
        public void ABreakSplitInto15Then30MinutesCountsBut30Then15DoesNot()
        {
            var (rules, _) = Compute(Days((0, 6, new[] { 2, 0.25, 2.5, 0.5, 4 }), (1, 6, new[] { 2, 0.5, 2.5, 0.25, 4 })));
            var continuous = Of(rules, InfringementNumber.I7_Too_much_drive_without_pause).Single();
            Assert.Equal(Monday.AddDays(1).AddHours(6), continuous.Start);
            // Tuesday's 2 + 2.5 + 4 h make 8.5 h without a valid break, 4 h over the 4.5 h limit,
            // starting at Tuesday 06:00.
            Assert.Equal(TimeSpan.FromHours(4), continuous.InjuryValue);   // 8.5 h counted as one stretch
        }

        [Fact]
        public void TheSwissArv2LawAllowsNineHoursADayWhereEu561AllowsTen()
        {
            // 4.5 + 4 + 1 h of driving over 06:00 to 17:00.
            var day = Days((0, 6, new[] { 4.5, 0.75, 4, 0.75, 1 }));   // 9.5 h driving
            var (eu, _) = Compute(day);
            Assert.Empty(Of(eu, InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests));

            var (ch, law) = Compute(day, lawId: Laws.CH_ARV2_98);
            var daily = Of(ch, InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests).Single();
            Assert.Equal(TimeSpan.FromMinutes(30), daily.InjuryValue);
            Assert.Contains("ARV 2", InfractionTexts.ArticleText(daily, law));
            // New settings choose EU 561/2006 as the law when none is set.
            Assert.Equal(Laws.EU_561_2006, LawSettings.GetDefaultLaw(new CommonSettings()));
        }

        /// <summary>
        /// Day k starts at k × 18.75 h and drives for 8.75 h, so each following rest is 18.75 −
        /// 8.75 = 10 h, a reduced one but above the 9 h minimum.
        /// </summary>
        [Fact]
        public void ThreeReducedDailyRestsAreAllowedTheFourthIsAnInfringement()
        {
            // 8.75 h days, each followed by a daily rest of 10 h (reduced: under 11 h).
            var (rules, law) = Compute(Days(Enumerable.Range(0, 6).Select(k => (0.0, k * 18.75, Normal)).ToArray()));
            Assert.Empty(Of(rules, InfringementNumber.I6_Daily_rest_insufficient));
            var fourth = Of(rules, InfringementNumber.I5_Too_many_short_weekly_rests).First();
            // The fourth reduced rest follows day k = 3: 3 × 18.75 + 8.75 = 65 h, Wednesday 17:00.
            Assert.Equal(Monday.AddHours(3 * 18.75 + 8.75), fourth.Start);
            Assert.Equal(TimeSpan.FromHours(1), fourth.InjuryValue);       // 10 h against the regular 11 h
            Assert.Equal("Artº20 Nº1 b)", fourth.TBNumber);
            Assert.Equal(612, fourth.Amount.Min);
            Assert.Equal(InfringementSeverity.Yellow, fourth.SeverityClass);  // under 11 h, not under 10 h
            Assert.Equal("Art. 8.1-4 VO(EG) 561/2006", InfractionTexts.ArticleText(fourth, law));
        }

        /// <summary>
        /// Days 0 to 5 and 7 to 12, with day 6 left free between the weeks; the window is 14 days
        /// so the second week is computed.
        /// </summary>
        [Fact]
        public void TwelveEightHourDaysOverTwoWeeksExceedTheFortnightlyNinetyHours()
        {
            // Monday to Saturday in both weeks, 8 h a day: 48 h a week (within 56) but 96 h in the fortnight.
            var (rules, law) = Compute(Days(new[] { 0, 1, 2, 3, 4, 5, 7, 8, 9, 10, 11, 12 }.Select(d => ((double)d, 6.0, Normal)).ToArray()), days: 14);
            Assert.Empty(Of(rules, InfringementNumber.I10_Exceeded_weekly_drive_time));
            var fortnight = Of(rules, InfringementNumber.I11_Exceeded_double_week_drive_time).Single();
            // Eleven days of 8 h give 88 h before the last Saturday; its first drive from 06:00
            // reaches 90 h at 08:00. The injury is 96 − 90 = 6 h.
            Assert.Equal(Monday.AddDays(12).AddHours(8), fortnight.Start);  // the 90th hour: 2 h into the last Saturday
            Assert.Equal(TimeSpan.FromHours(6), fortnight.InjuryValue);
            Assert.Equal("Artº18 Nº4 a)", fortnight.TBNumber);
            Assert.Equal(918, fortnight.Amount.Max);
            Assert.Equal(InfringementSeverity.Yellow, fortnight.SeverityClass);  // over 90 h, not over 100 h
            Assert.Equal("Art. 6.3 VO(EG) 561/2006", InfractionTexts.ArticleText(fortnight, law));
        }

        [Fact]
        public void TheWeeklyWorkTimeInfringementStartsWhereTheLimitIsCrossed()
        {
            // Austrian law, 56 h a week: five 10 h days, then on Saturday the 56th hour is 1.5 h into the second drive (11:15).
            var (rules, _) = Compute(Days(new[] { 0, 1, 2, 3, 4, 5 }.Select(d => ((double)d, 6.0, TenHours)).ToArray()), lawId: Laws.LawAustria);
            var week = Of(rules, InfringementNumber.I12_Exceeded_day_or_week_work_time).Single();
            // 12.75 h is 12:45: Monday to Friday give 50 h, Saturday's first drive 4.5 h more, so
            // the limit falls 1.5 h after the second drive starts at 11:15.
            Assert.Equal(Monday.AddDays(5).AddHours(12.75), week.Start);
        }

        /// <summary>
        /// Three distinct infringement numbers from the weekly rest check must map to one identical
        /// title under EU 561/2006.
        /// </summary>
        [Fact]
        public void TheWeeklyRestNumbersTheRestCheckGivesShareTheWeeklyRestTitleAndArticle()
        {
            var law = new LawSettings(new CommonSettings(), Laws.EU_561_2006);
            foreach (var n in new[] { InfringementNumber.I16_Compensated_weekly_rest, InfringementNumber.I30_Weekly_rest_insufficient, InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient })
                Assert.Equal("Unterschreitung der Wochenruhezeit von 24/45 Std. Art. 8.1,6 VO(EG) 561/2006", InfractionTexts.TitleText(law, n));
        }

        /// <summary>
        /// The infringement is built by hand with Over as the allowed time, instead of running the
        /// engine over a timeline.
        /// </summary>
        [Fact]
        public void DrivingOnHomeBeyondTheAllowedExtraTimeIsPricedByTheExcess()
        {
            var settings = new CommonSettings();
            settings.PaneInfringements.Country_idx = Portugal;
            var law = new LawSettings(settings, Laws.EU_561_2006);
            // 12.5 h driving where 11 h (10 h and the extra hour home) are allowed, as the daily driving check builds it.
            var home = new Infringement(InfringementType.DailyInfringement, InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests,
                                        Monday.AddHours(17), Monday.AddHours(18.5), TimeSpan.FromHours(12.5)) { Over = 11 };
            // setInuryValue derives the injury as 12.5 h − Over 11 h = 1.5 h; the amount is set
            // afterwards on the Portugal tariff, so it is priced on that excess.
            home.setInuryValue(law);
            law.CurrentInfringementDefinition.SetInfringementAmount(home);
            Assert.Equal(TimeSpan.FromHours(1.5), home.InjuryValue);
            Assert.Equal("Artº18 Nº2 b)", home.TBNumber);
            Assert.Equal(612, home.Amount.Min);
            Assert.Equal("Art.6.1+Art.12 VO(EG) 561/2006", InfractionTexts.ArticleText(home, law));
        }

        /// <summary>
        /// A day starting at 23:00 drives into Tuesday 07:45, at night; FineAmount then recomputes
        /// the amounts with the Italian tariff over the week.
        /// </summary>
        [Fact]
        public void TheTariffListPositionNamesTheCountryTheFinesAreCalculatedFor()
        {
            // Italy is 6th in the list without Italy 2007; its fines rise by a third at night.
            var (rules, law) = Compute(Days((0, 23, Normal)), Italy);
            Assert.Equal(InfringementCountry.Italy, law.TarifCountry);
            Assert.Equal("Italy", law.TariffName);
            new FinesCalculation(law.TarifCountry).FineAmount(rules.Infringements, law.TariffName, Monday, Monday.AddDays(7));
            var entry = Of(rules, InfringementNumber.I31_Country_entry_shift_start_missing).Single();
            Assert.Equal(52, entry.InfriAmount);
            // The night rise of a third: 52 × 4 / 3 = 69.33 for the driver.
            Assert.Equal(69.33f, entry.Amount.Driver);
        }

        /// <summary>
        /// One Monday of 10.5 h driving is computed under the Portugal and Croatia tariffs: the
        /// injury is the same, while the TB number and fine follow each tariff.
        /// </summary>
        [Fact]
        public void AnotherCountrysTariffPricesTheSameInfringementByItsOwnRules()
        {
            var week = Days((0, 6, new[] { 4.5, 0.75, 6 }));
            var (portugal, lawPt) = Compute(week);
            var (croatia, lawHr) = Compute(week, Croatia);
            Assert.Equal("Portugal", lawPt.CurrentInfringementDefinition.GetTariffName());
            Assert.Equal("Croatia", lawHr.CurrentInfringementDefinition.GetTariffName());
            var pt = Of(portugal, InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests).Single();
            var hr = Of(croatia, InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests).Single();
            Assert.Equal(pt.InjuryValue, hr.InjuryValue);
            Assert.NotEqual(pt.TBNumber, hr.TBNumber);
            Assert.True(hr.Amount.Max > 0);

            // The built-in catalogue lists the tariffs the settings offer (Italy 2007 only with option 4001), Sweden last.
            var names = lawPt.CurrentInfringementDefinition.GetTariffList();
            // The catalogue's size and last entry pin down the list the tariff settings are chosen
            // from.
            Assert.Equal(15, names.Count);
            Assert.Equal("Sweden", names.Last());
            Assert.DoesNotContain("Italy_DDL_27_06_2007", names);
        }

        /// <summary>
        /// Events at 06:00 to 09:00 with vehicle identities only on 08:00 and 09:00, each naming a
        /// different vehicle through its second byte.
        /// </summary>
        [Fact]
        public void ThePlaceEntryVehicleIsTheFirstEventAfterTheStartThatNamesOne()
        {
            // 06:00 and 07:00 have no vehicle; 08:00 and 09:00 name one each; the search starts at 07:30.
            var events = new EventsCollection();
            foreach (var h in new[] { 6, 7, 8, 9 })
            {
                var e = Ev(Monday.AddHours(h), EventSubtypes.DriverDrive);
                if (h >= 8) e.EventsourceIdentity = EventSourcesIdentifications.CreateDeep(new byte[] { 1, (byte)h });
                events.Add(e);
            }
            // The collection's current index is put on the 09:00 event, yet the result is the
            // 08:00 one, so the search goes by the start time passed in and not by that index.
            events.Index = 3;
            // DrivePeriodValues is a non-public nested type, created by reflection with its
            // LawSettings constructor; only its events are filled in for the lookup.
            var values = Activator.CreateInstance(typeof(DrivePeriods).GetNestedType("DrivePeriodValues", BindingFlags.NonPublic), new LawSettings(new CommonSettings(), Laws.EU_561_2006));
            values.GetType().GetProperty("events").SetValue(values, events);
            var found = typeof(DrivePeriods).Assembly.GetType("TachoPlus.Infringements.DriverRules.DriverRulesUtils")
                .GetMethod("GetEventWithVehicle", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new[] { values, Monday.AddHours(7.5), Monday.AddHours(10) });
            Assert.Same(events[2], found);
        }

        /// <summary>
        /// With no activities the whole period 06:00 to 14:00 is one stretch without work, and no
        /// stretch is reported as exceeding.
        /// </summary>
        [Fact]
        public void APeriodWithoutActivitiesIsOneWorkStretchWithoutWork()
        {
            var peri = new TraficActivity(TraficActivity.enumActivity.Work, Monday.AddHours(6), Monday.AddHours(14), false, TimeZoneInfo.Utc);
            WorkPauses.Calc(new List<TraficActivity>(), peri, new LawSettings(new CommonSettings(), Laws.EU_561_2006), TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(15), false, false,
                            out var stretches, out var workMax, out _, out _, out var badWork, TimeZoneInfo.Utc);
            Assert.Equal(peri.End, stretches.Single().End);
            Assert.Equal(TimeSpan.Zero, workMax);
            Assert.Null(badWork);
        }

        /// <summary>
        /// Work 06:00 to 08:00, break until 08:45, work until 14:00: the last stretch of 14:00 −
        /// 08:45 = 5.25 h is longer than the first of 2 h, so it is both the maximum and the
        /// reported stretch.
        /// </summary>
        [Fact]
        public void AWorkStretchThatRunsToThePeriodEndCountsItsLastActivity()
        {
            var peri = new TraficActivity(TraficActivity.enumActivity.Work, Monday.AddHours(6), Monday.AddHours(14), false, TimeZoneInfo.Utc);
            var activities = new List<TraficActivity> {
                new TraficActivity(TraficActivity.enumActivity.Work, Monday.AddHours(6), Monday.AddHours(8), false, TimeZoneInfo.Utc),
                new TraficActivity(TraficActivity.enumActivity.Paus, Monday.AddHours(8), Monday.AddHours(8.75), false, TimeZoneInfo.Utc),
                new TraficActivity(TraficActivity.enumActivity.Work, Monday.AddHours(8.75), Monday.AddHours(14), false, TimeZoneInfo.Utc) };
            WorkPauses.Calc(activities, peri, new LawSettings(new CommonSettings(), Laws.EU_561_2006), TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(15), false, false,
                            out var stretches, out var workMax, out _, out _, out var badWork, TimeZoneInfo.Utc);
            Assert.Equal(peri.End, stretches.Last().End);
            Assert.Equal(TimeSpan.FromHours(5.25), workMax);
            Assert.Same(stretches.Last(), badWork);
        }

        /// <summary>
        /// Drives of 4.5 h (06:00 to 10:30) and 2.75 h around a 45 minute break: the break splits
        /// the period into two stretches and the longer drive is the work maximum.
        /// </summary>
        [Fact]
        public void DrivingCountsAsWorkBetweenTheBreaksOfAPeriod()
        {
            var peri = new TraficActivity(TraficActivity.enumActivity.Work, Monday.AddHours(6), Monday.AddHours(14), false, TimeZoneInfo.Utc);
            var activities = new List<TraficActivity> {
                new TraficActivity(TraficActivity.enumActivity.Drive, Monday.AddHours(6), Monday.AddHours(10.5), false, TimeZoneInfo.Utc),
                new TraficActivity(TraficActivity.enumActivity.Paus, Monday.AddHours(10.5), Monday.AddHours(11.25), false, TimeZoneInfo.Utc),
                new TraficActivity(TraficActivity.enumActivity.Drive, Monday.AddHours(11.25), Monday.AddHours(14), false, TimeZoneInfo.Utc) };
            WorkPauses.Calc(activities, peri, new LawSettings(new CommonSettings(), Laws.EU_561_2006), TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(15), false, false,
                            out var stretches, out var workMax, out var pauseSum, out _, out _, TimeZoneInfo.Utc);
            Assert.Equal(TimeSpan.FromHours(4.5), workMax);
            Assert.Equal(TimeSpan.FromMinutes(45), pauseSum);
            Assert.Equal(2, stretches.Count);
        }

        /// <summary>
        /// The 15 minute break is too short to count, so the Ard check sees 10 h of work without
        /// any pause.
        /// </summary>
        [Fact]
        public void UnderArdTheMissingPauseAfterNineHoursOfWorkIsPriced()
        {
            // 10 h of driving with one 15 min break (a pause counts from 20 min): none of the 60 min Ard asks after 9 h of work.
            var (rules, _) = Compute(Days((0, 6, new[] { 5, 0.25, 5 })), lawId: Laws.Ard);
            var pause = Of(rules, InfringementNumber.I8_Too_much_work_without_pause).Single();
            Assert.Equal(612, pause.Amount.Min);
            Assert.Equal(1531, pause.Amount.Max);
        }

        [Fact]
        public void UnderTowtTheDailyDrivingTimeHasItsOwnTitle()
        {
            var law = new LawSettings(new CommonSettings(), Laws.towt);
            Assert.Equal("Überschreitung der Tageslenkzeit. Art. 5.1", InfractionTexts.TitleText(law, InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests));
            Assert.Equal("Überschreitung der Tageslenkzeit vor Wochenruhezeit am Heimstandort. Art. 12.1",
                         InfractionTexts.TitleText(law, InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests));
        }

        /// <summary>
        /// Counting the semicolon fields from zero, the points are field 4 ("2") and the negligent
        /// flag field 6 ("True"), with an empty field 5 between them.
        /// </summary>
        [Fact]
        public void TheNegligentFlagOfAnAdditionalInfringementIsReadFromItsOwnField()
        {
            // The manual infraction event's comment (two fields) and value (TB number; fine; points; ; negligent; end), as joined for it.
            var infri = new Infringement(InfringementType.General, InfringementNumber.I67_Additional_infringement, Monday, Monday)
            { AdditionalText = "Art. 8;Ruhezeit;TB 12;150;2;;True;2024-03-04 10:00" };
            var additional = InfringementAdditional.GetAdditionalInfringementFromInfringement(infri, TimeZoneInfo.Utc);
            Assert.True(additional.IsNegligent);
            Assert.Equal(2, additional.Points);
        }

        /// <summary>
        /// The program option is written into the settings and the non-public InitProgOptions is
        /// then run so the settings take it up; only then are the reduced weekly rest check and its
        /// 30 h minimum set for the specific work law.
        /// </summary>
        [Fact]
        public void TheReducedWeeklyRestOfTheItalianWorkLawFollowsItsOwnCheck()
        {
            var settings = new CommonSettings();
            settings.SetParam("Global_ProgOptions", "programOptions", STypes.Global, "4002");
            typeof(GlobalSettings).GetMethod("InitProgOptions", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(settings, null);
            settings.SpecificWorkLaw.SetCheckWeekReduced(1, true);
            settings.SpecificWorkLaw.SetMinWeekReduced(1, "30:00");
            // The ARVInItaly law takes its short weekly rest from the specific work law setting,
            // 30 h here.
            Assert.Equal(TimeSpan.FromHours(30), new LawSettings(settings, Laws.ARVInItaly).WeekBreakShort);
        }
    }
}
