using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DradeVik.Tplus.Common.Tima;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract.TachoGroups;
using Xunit;

namespace TachoPlus.Tests
{
    /// <summary>
    /// Pure rules the saldo engine (040-042) rests on: the daylight-saving dates DBTimeZone builds its time zone
    /// table from, and which activity rows a Tima rule counts.
    /// </summary>
    public class SaldoEngineTests
    {
        [Fact]
        public void AdjustmentDate_LastSundayRule_StepsBackInsideTheMonth_FixedRule_IsTheDate()
        {
            // EU summer time: the 5th (= last) Sunday of March at 02:00; March 2024 has only four Sundays after the 3rd.
            var lastSunday = TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 2, 0, 0), 3, 5, DayOfWeek.Sunday);
            Assert.Equal(new DateTime(2024, 3, 31, 2, 0, 0), TimeUtils.GetAdjustmentDate(lastSunday, 2024));
            var secondSunday = TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 2, 0, 0), 3, 2, DayOfWeek.Sunday);
            Assert.Equal(new DateTime(2024, 3, 10, 2, 0, 0), TimeUtils.GetAdjustmentDate(secondSunday, 2024));
            var fixedDate = TimeZoneInfo.TransitionTime.CreateFixedDateRule(new DateTime(1, 1, 1, 0, 0, 0), 10, 27);
            Assert.Equal(new DateTime(2024, 10, 27), TimeUtils.GetAdjustmentDate(fixedDate, 2024));
        }

        [Fact]
        public void FromUtcTime_JustAfterTheSpringChange_KeepsTheInstantAndTakesTheSummerOffset()
        {
            var rule = TimeZoneInfo.AdjustmentRule.CreateAdjustmentRule(new DateTime(2000, 1, 1), new DateTime(2099, 12, 31), TimeSpan.FromHours(1),
                TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 2, 0, 0), 3, 5, DayOfWeek.Sunday),
                TimeZoneInfo.TransitionTime.CreateFloatingDateRule(new DateTime(1, 1, 1, 3, 0, 0), 10, 5, DayOfWeek.Sunday));
            var cet = TimeZoneInfo.CreateCustomTimeZone("CET test", TimeSpan.FromHours(1), "CET test", "CET", "CEST", new[] { rule });
            // 01:30 UTC (as read from the database, Kind Unspecified) is 03:30 summer time, half an hour after the change.
            DateTimeOffset shown = TimeUtils.FromUtcTime(new DateTime(2024, 3, 31, 1, 30, 0), false, cet);
            Assert.Equal(new DateTime(2024, 3, 31, 3, 30, 0), shown.DateTime);
            Assert.Equal(TimeSpan.FromHours(2), shown.Offset);
            Assert.Equal(new DateTime(2024, 3, 31, 1, 30, 0), shown.UtcDateTime);
        }

        [Fact]
        public void AdjustmentDate_FixedRule_KeepsItsTimeOfDay()
        {
            var fixedDate = TimeZoneInfo.TransitionTime.CreateFixedDateRule(new DateTime(1, 1, 1, 3, 0, 0), 10, 27);
            Assert.Equal(new DateTime(2024, 10, 27, 3, 0, 0), TimeUtils.GetAdjustmentDate(fixedDate, 2024));
        }

        [Fact]
        public void FromDisplayTime_LocalValueInAnotherZone_TakesThatZonesOffset()
        {
            var zone = TimeZoneInfo.CreateCustomTimeZone("Plus 5 test", TimeSpan.FromHours(5) + TimeZoneInfo.Local.BaseUtcOffset, "Plus 5 test", "Plus 5 test");
            var local = new DateTime(2024, 1, 15, 8, 0, 0, DateTimeKind.Local);
            DateTimeOffset shown = TimeUtils.FromDisplayTime(local, false, zone);
            Assert.Equal(new DateTime(2024, 1, 15, 8, 0, 0), shown.DateTime);
            Assert.Equal(zone.BaseUtcOffset, shown.Offset);
        }

        [Fact]
        public void HasActivity_MatchesOnlyTheActivityBitsARuleCounts()
        {
            Assert.True(ActionFlags.HasActivity(ActivityDetailFlags.Drive | ActivityDetailFlags.External, ActionMap.DefaultActionWarnCard));
            Assert.True(ActionFlags.HasActivity(ActivityDetailFlags.TimaWork, ActionMap.DefaultActionInfoTima));
            // Card activities are not counted by a Tima-only rule; the External bit (0x100) is the rule's Warn bit, not an activity.
            Assert.False(ActionFlags.HasActivity(ActivityDetailFlags.Drive, ActionMap.DefaultActionInfoTima));
            Assert.False(ActionFlags.HasActivity(ActivityDetailFlags.External, ActionMap.Warn | ActionMap.ApplyToTimaRoule));
            Assert.True(ActionFlags.AllFlagSet(ActionMap.Alert, ActionMap.Warn));
            Assert.False(ActionFlags.AllFlagSet(ActionMap.Warn, ActionMap.Alert));
        }

        [Fact]
        public void AppendCorrectionPause_PauseThenWork_EndsAfterTheConvertedWork()
        {
            // 240 min work reach the limit, then 20 min pause and work: 25 min of that work become pause.
            var span = ActivitySpan(0, 240, true, 240, 260, false, 260, 400, true);
            Invoke(span, "ExtendWork", 240);
            Assert.Equal(25, Invoke(span, "AppendCorrectionPause", 45));
            Assert.Equal(285, Invoke(span, "get_To"));
        }

        [Fact]
        public void AppendCorrectionPause_WorkPastTheLimitThenALongPause_ReportsTheConvertedWork()
        {
            // 250 min work with a limit of 240, then the 45 min closing pause: the 10 min past the limit are the correction.
            var span = ActivitySpan(0, 250, true, 250, 295, false);
            Invoke(span, "ExtendWork", 240);
            Assert.Equal(10, Invoke(span, "AppendCorrectionPause", 45));
        }

        // The Tima rule's internal span over (from, to, isWork) activities; what is not work is pause.
        static object ActivitySpan(params object[] activities)
        {
            var asm = typeof(ActionFlags).Assembly;
            Type activity = asm.GetType("DradeVik.Tplus.Tima.Activity");
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(activity));
            for (int i = 0; i < activities.Length; i += 3)
                list.Add(Activator.CreateInstance(activity, BindingFlags.Instance | BindingFlags.NonPublic, null,
                    new[] { activities[i], activities[i + 1], activities[i + 2], !(bool)activities[i + 2] }, null));
            return Activator.CreateInstance(asm.GetType("DradeVik.Tplus.Tima.ActivitySpan"), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { list }, null);
        }

        static object Invoke(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(target, args);
        }
    }
}
