/*
 * Stores one detected driving-time or rest infringement, maps its number to the period that should
 * be shown, and derives its InjuryValue from the overtime fields and the active law settings. The
 * constructors keep Amount non-null and store start and end through TruncateToMinute.
 * GetStartDateTime and GetEndDateTime pick the timestamp that matches the infringement number:
 * DrivingPeriStart, PeriStart/PeriEnd, or Start/End. setInuryValue reads Overtime, Overtime2,
 * Overtime3 and Over from the base, so those must be set before it is called. The static text
 * helpers forward to InfractionTexts, and ordering is taken from the base CompareTo.
 */
using System;

using System.Collections.Generic;

using GaltaFen.DataContract;
using GaltaFen.DataContract.Infringements;
using DradeVik.Tplus;
using TachoPlus.Licensing;
using DradeVik.Tplus.Entities;
using System.Runtime.Serialization;

namespace TachoPlus.Infringements
{
    /// <summary>
    /// This class uses the same data contract name as InfringementBaseWithFines. None of the public
    /// fields declared here carry DataMember, so DataContractSerializer does not write them.
    /// </summary>
    [DataContract(Name = "InfringementBase", Namespace = "http://www.dradevik.ch")]
    public class Infringement : InfringementBaseWithFines, IComparable<Infringement>
    {
        public bool CombinedTrafficFlag;
        public bool Drived;
        /// <summary>
        /// Returned as the start time by GetStartDateTime for I4, I5, I6, I7 and ART_8_6.
        /// </summary>
        public DateTime DrivingPeriStart;
        public bool OutOfScope;
        public DateTime Peri2End;
        public DateTime Peri2Start;
        public int Points;
        public bool TeamFlag;
        public TimeSpan WrMax1;
        public TimeSpan WrMax2;
        public DateTime WrStart1;
        public DateTime WrStart2;
        public DateTime WrfortnightEnd;
        public DateTime WrfortnightStart;
        //Nicht serialisieren
        public bool IsRelatedWithAnotherArticle12Infringement { get; set; }
        public TimeSpan firstMoreThan9h;
        public int message;
        public RestTimeCollection prevRestsInWeek;
        public List<TraficActivity> restTimes;
        public TimeSpan secondMoreThan9h;

        public bool ShowDetail { get; set; }
    
        /// <summary>
        /// The base constructor already assigns an Amount, and this assigns a fresh one. Either way
        /// Amount is non-null after any constructor.
        /// </summary>
        public Infringement()
        {
            Amount = new InfringementAmount();
        }
 
        /// <summary>
        /// Chains to the parameterless constructor so Amount is set first. A null overtime is
        /// stored as TimeSpan.Zero, and countOcurrences defaults to 0.
        /// </summary>
        public Infringement(InfringementType type, InfringementNumber number, DateTime start, DateTime end, TimeSpan? overtime = null, int countOcurrences = 0)
            : this()
        {
            Type = type;
            Number = number;
            Start = start.TruncateToMinute();
            End = end.TruncateToMinute();
            Overtime = overtime ?? TimeSpan.Zero;
            CountOcurrences = countOcurrences;
        }
        
        /// <summary>
        /// Static, so callers that hold only a number, such as the totals builder looping over
        /// array indexes, can test it without an instance. It returns true only for I21, I22 and
        /// I23.
        /// </summary>
        public static bool IsInfringementNumberTachoGraphMessage(InfringementNumber number)
        {
            return number == InfringementNumber.I21_Speed_infringement || number == InfringementNumber.I22_Tachograph_error || number == InfringementNumber.I23_Tachograph_event;
        }
        
        /// <summary>
        /// Each branch returns a value, so the nullable result is never null here. I4 to I7 and
        /// ART_8_6 start at the driving period start, the period rules start at PeriStart, and all
        /// other numbers use Start.
        /// </summary>
        public DateTime? GetStartDateTime()
        {
            switch (Number)
            {
                case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                case InfringementNumber.I5_Too_many_short_weekly_rests:
                case InfringementNumber.I6_Daily_rest_insufficient:
                case InfringementNumber.I7_Too_much_drive_without_pause:
                case InfringementNumber.ART_8_6:
                    return DrivingPeriStart;
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                case InfringementNumber.I10_Exceeded_weekly_drive_time:
                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                case InfringementNumber.ART_13:
                case InfringementNumber.ART_14_SPECIAL_RULES:
                case InfringementNumber.ART_15_TR_WR_DAY:
                case InfringementNumber.CAS_DSTD_3:
                case InfringementNumber.MODELEX_DRIVE_PAUSE_55:
                case InfringementNumber.MODELEX_DRIVE_PAUSE_45:
                    return PeriStart;
                default:
                    return Start;
            }
        }

        /// <summary>
        /// The start and end are not chosen in pairs. For example, I4 and I7 start at
        /// DrivingPeriStart but fall to the default and end at End, while I5, I6 and ART_8_6 end
        /// one day after PeriStart. A null result marks numbers that have no end time.
        /// </summary>
        public DateTime? GetEndDateTime()
        {
            switch (Number)
            {
                case InfringementNumber.I5_Too_many_short_weekly_rests:
                case InfringementNumber.I6_Daily_rest_insufficient:
                case InfringementNumber.ART_8_6:
                    return PeriStart.AddDays(1);
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                case InfringementNumber.I10_Exceeded_weekly_drive_time:
                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                case InfringementNumber.ART_13:
                case InfringementNumber.ART_14_SPECIAL_RULES:
                case InfringementNumber.CAS_DSTD_3:
                case InfringementNumber.MODELEX_DRIVE_PAUSE_45:
                case InfringementNumber.MODELEX_DRIVE_PAUSE_55:
                    return PeriEnd;
                case InfringementNumber.ART_15_TR_WR_DAY:
                    // The end is 30 hours after PeriStart. For example, a PeriStart of 06:00 gives
                    // an end of 12:00 on the following day.
                    return PeriStart.AddHours(30);
                case InfringementNumber.CARD_WITHDRAWN:
                case InfringementNumber.CARD_WITHDRAWN_PERM:
                case InfringementNumber.CARD_DEFECTIVE:
                case InfringementNumber.CARD_DEFECTIVE_PERM:
                case InfringementNumber.CARD_WITHDRAWN_REPLACEMENT:
                case InfringementNumber.CARD_WITHDRAWN_REPLACEMENT_PERM:
                case InfringementNumber.MAINZI_ART_7:
                case InfringementNumber.MAINZI_ART_7_PERM:
                case InfringementNumber.MAINZI_ART_8:
                case InfringementNumber.MAINZI_ART_9:
                case InfringementNumber.MAINZI_ART_11:
                case InfringementNumber.MAINZI_ART_12:
                case InfringementNumber.MAINZI_ART_13:
                case InfringementNumber.MAINZI_ART_14:
                case InfringementNumber.MAINZI_ART_15:
                case InfringementNumber.CAS_ART_12_1:
                case InfringementNumber.CAS_ART_12_2:
                case InfringementNumber.CAS_ART_7:
                    return null;
                default:
                    return End;
            }
        }

        public bool IsInfringementTachoGraphMessage()
        {
            return IsInfringementNumberTachoGraphMessage(Number);
        }

        /// <summary>
        /// Writes InjuryValue from the overtime values already stored on the base. Numbers not
        /// listed leave InjuryValue unchanged. Some branches subtract a limit from Overtime
        /// (excess), while others subtract Overtime from a limit (shortfall).
        /// </summary>
        public void setInuryValue(LawSettings lawsettings)
        {
            switch (Number)
            {
                case InfringementNumber.ART_3_1:
                case InfringementNumber.ART_3_2:
                    InjuryValue = Overtime;
                    break;
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                // The daily driving check builds I45 (extra time to drive home) like I2/I3, Over the allowed hours.
                case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                case InfringementNumber.MODELEX_DRIVE_PAUSE_55:
                case InfringementNumber.MODELEX_DRIVE_PAUSE_45:
                    // Over is read as a number of hours. For example, an Overtime of 10h30 with
                    // Over = 9 gives 1h30.
                    InjuryValue = Overtime - TimeSpan.FromHours(Over);
                    break;
                case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                    // This is the missing part of the required pause, clamped at zero. With
                    // DrivePause at 45 min, an Overtime of 30 min gives 15 min, and an Overtime of
                    // 50 min gives 0.
                    InjuryValue = lawsettings.DrivePause - Overtime;
                    if (InjuryValue < TimeSpan.Zero)
                    {
                        InjuryValue = TimeSpan.Zero;
                    }
                    break;
                case InfringementNumber.I7_Too_much_drive_without_pause:
                    InjuryValue = Overtime - lawsettings.DrivetimeWithoutPause;
                    break;
                case InfringementNumber.I5_Too_many_short_weekly_rests:
                    InjuryValue = lawsettings.RecreationOrdinary - Overtime;
                    // A negative result is replaced by a fixed 11 hours rather than clamped to
                    // zero.
                    InjuryValue = (InjuryValue < TimeSpan.Zero) ? TimeSpan.FromHours(11) : InjuryValue;
                    break;
                case InfringementNumber.I6_Daily_rest_insufficient:
                case InfringementNumber.ART_8_6:
                    // Four or more occurrences are measured against the ordinary rest, and fewer
                    // against the short rest. For example, a RecreationShort of 9h and an Overtime
                    // of 7h give 2h. A negative result becomes 11 hours, as for I5.
                    if (CountOcurrences >= 4)
                    {
                        InjuryValue = lawsettings.RecreationOrdinary - Overtime;
                    }
                    else
                    {
                        InjuryValue = lawsettings.RecreationShort - Overtime;
                    }
                    InjuryValue = (InjuryValue < TimeSpan.Zero) ? TimeSpan.FromHours(11) : InjuryValue;
                    break;
                case InfringementNumber.ART_8_5:
                    InjuryValue = Overtime - Overtime2;
                    break;
                case InfringementNumber.I10_Exceeded_weekly_drive_time:
                    InjuryValue = Overtime - lawsettings.DriveTimeWeekly;
                    break;
                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                    // Under the ESP laws the two-week excess is measured against WorkTimeWeekly
                    // instead of DriveTime2Weeks.
                    if (lawsettings.Law == Laws.ESP || lawsettings.Law == Laws.ESP_2015)
                    {
                        InjuryValue = Overtime - lawsettings.WorkTimeWeekly;
                    }
                    else
                    {
                        InjuryValue = Overtime - lawsettings.DriveTime2Weeks;
                    }
                    break;
                case InfringementNumber.ART_13:
                    if (lawsettings.Law == Laws.ESP || lawsettings.Law == Laws.ESP_2015)
                    {
                        InjuryValue = Overtime - lawsettings.WorkTimeWeekly;
                    }
                    else
                    {
                        InjuryValue = Overtime - lawsettings.WorkTimeWeekly;
                    }
                    break;
                case InfringementNumber.ART_14_SPECIAL_RULES:
                    // This is the excess over a fixed 144 hours. For example, an Overtime of 150h
                    // gives 6h.
                    InjuryValue = Overtime + TimeSpan.FromHours(-144);
                    break;
                case InfringementNumber.CAS_DSTD_7:
                case InfringementNumber.MAINZI_ART_6:
                    // When the additional text is exactly "2." or Overtime3 is positive, Overtime3
                    // is used as is. Otherwise the value is the gap Overtime2 minus Overtime.
                    if (AdditionalText == "2." || Overtime3 > TimeSpan.Zero)
                    {
                        InjuryValue = Overtime3;
                    }
                    else
                    {
                        InjuryValue = Overtime2 - Overtime;
                    }
                    break;
                case InfringementNumber.CAS_DSTD_13:
                    InjuryValue = Overtime3;
                    break;
                case InfringementNumber.ART_15_TR_WR_DAY:
                    InjuryValue = TimeSpan.Zero;
                    InjuryValue = lawsettings.RecreationShort - Overtime;
                    if (InjuryValue < TimeSpan.Zero)
                    {
                        // A negative result is replaced by a fixed 9 hours.
                        InjuryValue = TimeSpan.FromHours(9);
                    }
                    break;
                case InfringementNumber.ART_15_TR_WR_30MIN:
                    InjuryValue = Overtime2 - Overtime;
                    break;
                case InfringementNumber.ART_15_CR_WR_DAY:
                    InjuryValue = Overtime2 - Overtime;
                    break;
                case InfringementNumber.ART_15_TR_REDUCED_REST:
                    InjuryValue = Overtime - Overtime2; // AVT Zeit reduzierte Pause
                    break;
                case InfringementNumber.ART_15_CR_REDUCED_REST:
                    InjuryValue = Overtime2 - Overtime;
                    break;
                case InfringementNumber.I21_Speed_infringement:
                case InfringementNumber.I22_Tachograph_error:
                case InfringementNumber.I23_Tachograph_event:
                case InfringementNumber.CAS_DSTD_3:
                    // This is the excess over a fixed 288 hours and is shared by the tachograph
                    // messages and CAS_DSTD_3. For example, an Overtime of 300h gives 12h.
                    InjuryValue = Overtime + TimeSpan.FromHours(-288);
                    break;
                case InfringementNumber.ART_16_TR_WR46_L:
                    // This uses the same rule as CAS_DSTD_7: Overtime3 when the text is "2." or
                    // Overtime3 is positive, otherwise Overtime2 minus Overtime.
                    if (AdditionalText == "2." || Overtime3 > TimeSpan.Zero)
                    {
                        InjuryValue = Overtime3;
                    }
                    else
                    {
                        InjuryValue = Overtime2 - Overtime;
                    }
                    break;
                case InfringementNumber.ART_7_A_31_38:
                    InjuryValue = Overtime + TimeSpan.FromHours(-3);
                    break;
                case InfringementNumber.ART_10_A_36:
                    InjuryValue = Overtime + TimeSpan.FromHours(-10);
                    break;
                case InfringementNumber.ART_17_A_28_TR:
                    // This subtracts 28 whole days. For example, an Overtime of 30 days gives 2
                    // days.
                    InjuryValue = Overtime + TimeSpan.FromDays(-28);
                    break;
                case InfringementNumber.ART_16_TR_WR28_L:
                    // One sixth of Overtime in minutes, minus Overtime2. For example, an Overtime
                    // of 12h (720 min) gives 120 min, and an Overtime2 of 1h leaves 1h.
                    InjuryValue = TimeSpan.FromMinutes(Overtime.TotalMinutes / 6) - Overtime2;
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Recomputed through InfractionTexts on every read and not cached.
        /// </summary>
        public string TypeText { get { return InfractionTexts.TypeText(this); } }

        /// <summary>
        /// These static helpers accept any InfringementBase, not only Infringement. TitleText and
        /// ExtendetLawText pass just the number, while ShortText and ArticleText pass the whole
        /// object.
        /// </summary>
        public static string TitleText(LawSettings settings, InfringementBase infri)
        {
            return InfractionTexts.TitleText(settings, infri.Number);
        }

        public static string ShortText(LawSettings settings, InfringementBase infri)
        {
            return InfractionTexts.ShortText(infri, settings);
        }

        public static string ArticleText(LawSettings lawSettings, InfringementBase infri)
        {
            return InfractionTexts.ArticleText(infri, lawSettings);
        }

        public static string ExtendetLawText(LawSettings lawSettings, string language, InfringementBase infri)
        {
            return InfractionTexts.ExtededLawText(lawSettings, infri.Number, language);
        }

        /// <summary>
        /// Exists to satisfy IComparable of Infringement and adds no ordering rule of its own.
        /// </summary>
        public int CompareTo(Infringement other)
        {
            return base.CompareTo(other);
        }
    }
}
