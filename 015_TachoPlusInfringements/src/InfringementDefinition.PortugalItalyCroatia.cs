/*
 * Fills in national fine data for one InfringementBaseWithFines, for Portugal, Italy and Croatia,
 * by changing the passed object in place rather than returning a value. Each of the three methods
 * switches on infri.Number. For every number it lists, it writes Amount.Min and Amount.Max,
 * TBNumber and Infrikind. Banded cases pick their band from InjuryValue in minutes, or in hours
 * for one Italian case. A number without a case leaves the object exactly as the caller passed it.
 * Only the Italian method writes InfriAmount, and only its night-work case writes Amount.Driver.
 * None of the three methods reads a class field, so calling them in any order gives the same
 * result.
 */
using GaltaFen.DataContract.Infringements;

 

namespace TachoPlus.Infringements
{
    public partial class InfringementDefinition
    {
        /// <summary>
        /// Sets the Portuguese fine range, severity class and article reference for one
        /// infringement, in place. Numbers without a case leave every field as it was, so a caller
        /// sees the previous values and not a zeroed fine. In each banded case the bands are tested
        /// lowest first and the last test is the complement of the one before, so exactly one band
        /// is always written.
        /// </summary>
        private void AddPortugalFines(InfringementBaseWithFines infri)
        {
            // The bands below compare InjuryValue.TotalMinutes, which is a double, so fractional
            // minutes count: 59.5 minutes is still under 60 and takes the lowest band. Only upper
            // limits are tested first, so a zero or negative InjuryValue also lands in the lowest
            // band.
            switch (infri.Number)
            {
                // Example: an InjuryValue of 90 minutes fails the first test (< 60) and passes the
                // second (< 120), so the fine becomes 612 to 4080, the reference "Artº18 Nº1 b)"
                // and the class serious.
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    //Art18 1.a
                    //Art18 1.b
                    //Art18 1.c
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        // The same three ranges recur in every banded Portuguese case: 204 to 918
                        // light, 612 to 4080 serious, and 2040 to 30600 very serious. A tariff
                        // change therefore has to be repeated in each block.
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº18 Nº1 a)";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº18 Nº1 b)";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 120)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº18 Nº1 c)";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // Num3 and Num45 share the same bands and the Nº2 reference. A change for one
                // changes both.
                case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                    //Art18 2.a
                    //Art18 2.b
                    //Art18 2.c
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº18 Nº2 a)";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº18 Nº2 b)";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 120)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº18 Nº2 c)";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // Weekly driving uses wider limits of 240 and 840 minutes (4 h and 14 h). Example:
                // 300 minutes gives "Artº18 Nº3 b)" and serious. Exactly 840 minutes fails the
                // strict test and goes to c).
                case InfringementNumber.I10_Exceeded_weekly_drive_time:
                    //Art18 3.a
                    //Art18 3.b
                    //Art18 3.c
                    if (infri.InjuryValue.TotalMinutes < 240)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº18 Nº3 a)";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 840)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº18 Nº3 b)";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 840)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº18 Nº3 c)";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // The double-week limits are 600 and 1350 minutes. Croatia uses 1230 for the same
                // number, so an excess of 1300 minutes is b) here but the top class in
                // AddCroatiaFines.
                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                    //Art18 4.a
                    //Art18 4.b
                    //Art18 4.c
                    if (infri.InjuryValue.TotalMinutes < 600)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº18 Nº4 a)";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 1350)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº18 Nº4 b)";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 1350)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº18 Nº4 c)";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // The limits are 30 and 90 minutes. Example: 60 minutes fails < 30 and passes <
                // 90, so it gets "Artº19 Nº1 b)". Croatia's upper limit for this number is 60,
                // which puts the same excess in its top class.
                case InfringementNumber.I7_Too_much_drive_without_pause:
                    //Art19 1.a
                    //Art19 1.b
                    //Art19 1.c
                    if (infri.InjuryValue.TotalMinutes < 30)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº19 Nº1 a)";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 90)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº19 Nº1 b)";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 90)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº19 Nº1 c)";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // The smallest limits in this method, 6 and 15 minutes, apply here. Example: 10
                // minutes gives "Artº19 Nº2 b)" and serious, and exactly 15 minutes already
                // reaches c).
                case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                    //Art19 2.a
                    //Art19 2.b
                    //Art19 2.c
                    if (infri.InjuryValue.TotalMinutes < 6)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº19 Nº2 a)";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 15)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº19 Nº2 b)";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 15)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº19 Nº2 c)";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // The limits are 60 and 150 minutes. Example: 120 minutes gives "Artº20 Nº1 b)",
                // and exactly 150 gives c).
                case InfringementNumber.I5_Too_many_short_weekly_rests:
                    //Art20 1.a
                    //Art20 1.b
                    //Art20 1.c
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº20 Nº1 a)";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 150)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº20 Nº1 b)";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 150)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº20 Nº1 c)";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // The limits are the same as for the drive-time case above (60 and 120), but the
                // reference comes from Article 20. Example: 130 minutes gives "Artº20 Nº2 c)" and
                // very serious.
                case InfringementNumber.I6_Daily_rest_insufficient:
                    //Art20 2.a
                    //Art20 2.b
                    //Art20 2.c
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº20 Nº2 a)";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº20 Nº2 b)";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 120)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº20 Nº2 c)";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;

                // Num14 always takes the Nº5 bands. Num30 and Num37 take Nº5 only when the
                // infringement's Duration is 24 h or more, and otherwise take the tighter Nº6
                // bands. Example: Num30 with 200 minutes of excess gives Nº5 b) when Duration is
                // 30 h, but Nº6 b) when Duration is 20 h.
                case InfringementNumber.I14_Week_rest_insufficient:
                case InfringementNumber.I30_Weekly_rest_insufficient:
                case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                    //Art20 5.a
                    //Art20 5.b
                    //Art20 5.c
                    //Art20 6.a
                    //Art20 6.b
                    //Art20 6.c
                    if ((infri.Number == InfringementNumber.I14_Week_rest_insufficient) ||
                       (infri.Duration.TotalHours >= 24))
                    {
                        // The Duration test is inclusive, so a Duration of exactly 24 h is handled
                        // here. In this branch the limits are 180 and 540 minutes. Example: 600
                        // minutes gives "Artº20 Nº5 c)".
                        if (infri.InjuryValue.TotalMinutes < 180)
                        {
                            infri.Amount.Min = 204;
                            infri.Amount.Max = 918;
                            infri.TBNumber = "Artº20 Nº5 a)";
                            infri.Infrikind = InfringementKind.light;
                        }
                        else if (infri.InjuryValue.TotalMinutes < 540)
                        {
                            infri.Amount.Min = 612;
                            infri.Amount.Max = 4080;
                            infri.TBNumber = "Artº20 Nº5 b)";
                            infri.Infrikind = InfringementKind.serious;
                        }
                        else if (infri.InjuryValue.TotalMinutes >= 540)
                        {
                            infri.Amount.Min = 2040;
                            infri.Amount.Max = 30600;
                            infri.TBNumber = "Artº20 Nº5 c)";
                            infri.Infrikind = InfringementKind.verySerious;
                        }
                    }
                    else
                    {
                        // Num30 and Num37 come here only when Duration is under 24 h, and a zero
                        // Duration lands here too. The limits drop to 120 and 240 minutes.
                        // Example: 150 minutes gives "Artº20 Nº6 b)".
                        if (infri.InjuryValue.TotalMinutes < 120)
                        {
                            infri.Amount.Min = 204;
                            infri.Amount.Max = 918;
                            infri.TBNumber = "Artº20 Nº6 a)";
                            infri.Infrikind = InfringementKind.light;
                        }
                        else if (infri.InjuryValue.TotalMinutes < 240)
                        {
                            infri.Amount.Min = 612;
                            infri.Amount.Max = 4080;
                            infri.TBNumber = "Artº20 Nº6 b)";
                            infri.Infrikind = InfringementKind.serious;
                        }
                        else if (infri.InjuryValue.TotalMinutes >= 240)
                        {
                            infri.Amount.Min = 2040;
                            infri.Amount.Max = 30600;
                            infri.TBNumber = "Artº20 Nº6 c)";
                            infri.Infrikind = InfringementKind.verySerious;
                        }
                    }
                    break;

                // Num15 uses the 120 and 240 minute limits but writes the Nº2 reference. Changing
                // the text changes what is reported, not the amounts.
                case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                    // Example: 180 minutes fails < 120 and passes < 240, giving 612 to 4080 and
                    // serious. The reference text is the one the daily rest case writes for its b)
                    // band.
                    if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 204;
                        infri.Amount.Max = 918;
                        infri.TBNumber = "Artº20 Nº2 a)";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 240)
                    {
                        infri.Amount.Min = 612;
                        infri.Amount.Max = 4080;
                        infri.TBNumber = "Artº20 Nº2 b)";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 240)
                    {
                        infri.Amount.Min = 2040;
                        infri.Amount.Max = 30600;
                        infri.TBNumber = "Artº20 Nº2 c)";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // The cases below have fixed amounts with no banding. They always report the Less
                // class and an empty reference, whatever the excess.
                case InfringementNumber.I31_Country_entry_shift_start_missing:
                case InfringementNumber.I32_Country_entry_shift_end_missing:
                    // No band is chosen here: InjuryValue is not read, so every excess gets 600 to
                    // 1800. The empty TBNumber replaces any reference the object carried before.
                    infri.Amount.Min = 600;
                    infri.Amount.Max = 1800;
                    infri.TBNumber = "";
                    infri.Infrikind = InfringementKind.light;
                    break;
                // Num34 has the same amounts as the group below, but it is kept as a separate case
                // from Num31 and Num32, which use 600 to 1800.
                case InfringementNumber.I34_Manual_tachograph_entry_missing:
                    infri.Amount.Min = 612;
                    infri.Amount.Max = 1531;
                    infri.TBNumber = "";
                    infri.Infrikind = InfringementKind.light;
                    break;
                // Like the fixed case above, these numbers read nothing but Number.
                // AddPortugalFines never touches InfriAmount or Amount.Driver, so those keep
                // whatever value the caller gave them.
                case InfringementNumber.I8_Too_much_work_without_pause:
                case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                case InfringementNumber.I17_Work_pause_30_min_incomplete:
                case InfringementNumber.I18_Work_pause_45_min_incomplete:
                case InfringementNumber.I19_Work_time_in_day_exceeded:
                case InfringementNumber.I20_Rest_after_work_day_incomplete:
                case InfringementNumber.I27_Week_average_exceeded:
                case InfringementNumber.I36_Night_worktime_exceeded:
                    infri.Amount.Min = 612;
                    infri.Amount.Max = 1531;
                    infri.TBNumber = "";
                    infri.Infrikind = InfringementKind.light;
                    break;
                // Numbers such as I24, I35 and I43 reach this branch for Portugal. Their Amount,
                // TBNumber and Infrikind stay as they were.
                default:
                    break;
            }
        }

        /// <summary>
        /// Sets the Italian fines. Unlike the other tables, every case here sets Min equal to Max
        /// and copies Min into InfriAmount as a double. Numbers not listed leave all fields,
        /// including InfriAmount, unchanged.
        /// </summary>
        private void AddItalyFines(InfringementBaseWithFines infri)
        {
            // Every case sets Min and Max to the same value, so the range collapses to one amount.
            // InfriAmount is always copied from Min as the last step that changes Min. Italian
            // cases never read Duration.
            switch (infri.Number)
            {
                // These three numbers get a flat 100 whatever the excess. They share their
                // TBNumber text with the I12 and I36 cases.
                case InfringementNumber.I8_Too_much_work_without_pause:
                case InfringementNumber.I17_Work_pause_30_min_incomplete:
                case InfringementNumber.I18_Work_pause_45_min_incomplete:

                    infri.Amount.Min = 100;
                    infri.Amount.Max = 100;
                    infri.TBNumber = "Dlg.234/07 Art.5 e 9";
                    infri.Infrikind = InfringementKind.light;
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

                // Example: an InjuryValue of 6 h 30 min gives TotalHours 6.5, which is over 6, so
                // both bounds become 520. An excess of 5 h stays at 260.
                case InfringementNumber.I12_Exceeded_day_or_week_work_time:

                    infri.Amount.Min = 260;
                    infri.Amount.Max = 260;
                    // The test is strictly greater than 6 hours, so an excess of exactly 6 h keeps
                    // 260. Only 6 h plus any fraction gives 520.
                    if (infri.InjuryValue.TotalHours > 6)
                    {
                        infri.Amount.Min = 520;
                        infri.Amount.Max = 520;
                    }

                    infri.TBNumber = "Dlg.234/07 Art.5 e 9";
                    infri.Infrikind = InfringementKind.light;
                    // This copy must stay after the 520 override. Moving it above would report 260
                    // for long excesses.
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

                // A flat 300 applies whatever the excess. Unlike the neighbouring cases, Driver is
                // set from Min before InfriAmount is copied.
                case InfringementNumber.I36_Night_worktime_exceeded:

                    infri.Amount.Min = 300;
                    infri.Amount.Max = 300;
                    infri.TBNumber = "Dlg.234/07 Art.5 e 9";
                    infri.Infrikind = InfringementKind.light;
                    // This is the only case in this file that fills Amount.Driver. The other cases
                    // leave Driver as it was.
                    infri.Amount.Driver = infri.Amount.Min;
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

                // Num31, Num32, Num34, Num35, Num43 and Num24 all carry the same 52 flat fine and
                // the same reference, each in its own case. Keep them in step when editing.
                case InfringementNumber.I31_Country_entry_shift_start_missing:
                // These are entry-record numbers with a flat 52 and no dependence on InjuryValue.
                // Portugal prices the same two numbers at 600 to 1800.
                case InfringementNumber.I32_Country_entry_shift_end_missing:

                    infri.Amount.Min = 52;
                    infri.Amount.Max = 52;
                    infri.TBNumber = "L. 727/78 Art.19";
                    infri.Infrikind = InfringementKind.light;
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

                case InfringementNumber.I34_Manual_tachograph_entry_missing:
                // I35 has a case only in the Italian method. Portugal and Croatia send it to their
                // default branch, which leaves the object unchanged.
                case InfringementNumber.I35_Manual_tachograph_entry_missing_possible_old_TG_version:
                
                    infri.Amount.Min = 52;
                    infri.Amount.Max = 52;
                    infri.TBNumber = "L. 727/78 Art.19";
                    infri.Infrikind = InfringementKind.light;
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

                // I43 is priced only for Italy. The other two methods leave this number untouched.
                case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
                
                    infri.Amount.Min = 52;
                    infri.Amount.Max = 52;
                    infri.TBNumber = "L. 727/78 Art.19";
                    infri.Infrikind = InfringementKind.light;
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

                // I24 is likewise priced only here, at the same flat 52 with the "L. 727/78
                // Art.19" reference.
                case InfringementNumber.I24_Country_entry_different_from_gps_position:

                    infri.Amount.Min = 52;
                    infri.Amount.Max = 52;
                    infri.TBNumber = "L. 727/78 Art.19";
                    infri.Infrikind = InfringementKind.light;
                    infri.InfriAmount = (double)infri.Amount.Min;

                    break;

            }
        }
        
        /// <summary>
        /// Sets the Croatian fine ranges. Every case writes an empty TBNumber, so no article
        /// reference is produced for Croatia. The band order rules are the same as for Portugal:
        /// lowest band first, with each limit belonging to the next band.
        /// </summary>
        private void AddCroatiaFines(InfringementBaseWithFines infri)
        {
            // The three Croatian ranges are 300 to 3000 light, 500 to 4000 serious, and 700 to
            // 6000 very serious. No case writes InfriAmount or Driver, so those keep their
            // previous values.
            switch (infri.Number)
            {
                // The limits are the same as in the Portuguese I2 case, 60 and 120 minutes.
                // Example: 45 minutes gives 300 to 3000 and light.
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 120)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // I3 and I45 share one case, as they do in Portugal. An edit here changes both
                // numbers.
                case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 120)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // The limits are 240 and 840 minutes, as in Portugal. Example: 900 minutes gives
                // 700 to 6000 and very serious.
                case InfringementNumber.I10_Exceeded_weekly_drive_time:
                    if (infri.InjuryValue.TotalMinutes < 240)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 840)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 840)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // The upper limit here is 1230 minutes, not Portugal's 1350. Exactly 1230 minutes
                // fails < 1230 and goes to the top band.
                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                    if (infri.InjuryValue.TotalMinutes < 600)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 1230)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 1230)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // The limits are 30 and 60 minutes. Example: 75 minutes fails both strict tests
                // and gives 700 to 6000, very serious.
                case InfringementNumber.I7_Too_much_drive_without_pause:
                    if (infri.InjuryValue.TotalMinutes < 30)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 60)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // The limits are 6 and 15 minutes, as in Portugal. Example: 6 minutes exactly
                // already moves to 500 to 4000.
                case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                    if (infri.InjuryValue.TotalMinutes < 6)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 15)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 15)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // The limits are 60 and 150 minutes. Example: 100 minutes gives 500 to 4000 and
                // serious.
                case InfringementNumber.I5_Too_many_short_weekly_rests:
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 150)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 150)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // The limits are 60 and 120 minutes. Example: 119.9 minutes is still under 120 and
                // stays serious.
                case InfringementNumber.I6_Daily_rest_insufficient:
                    if (infri.InjuryValue.TotalMinutes < 60)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 120)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // Num14, Num30 and Num15 have separate cases here. Num30 has no 24 h Duration
                // split and always uses the 120 and 240 limits, and Num37 has no case at all, so
                // it stays unchanged.
                case InfringementNumber.I14_Week_rest_insufficient:
                    // No Duration test is made here, so the 180 and 540 limits apply to every I14
                    // infringement.
                    if (infri.InjuryValue.TotalMinutes < 180)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 540)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 540)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // Example: 200 minutes gives 500 to 4000 whether Duration is 20 h or 30 h. In
                // Portugal, Duration would choose between two sets of limits.
                case InfringementNumber.I30_Weekly_rest_insufficient:
                    if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 240)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 240)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // The limits are the same as for I30 (120 and 240) but in a separate case, so
                // changing one does not change the other.
                case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                    if (infri.InjuryValue.TotalMinutes < 120)
                    {
                        infri.Amount.Min = 300;
                        infri.Amount.Max = 3000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.light;
                    }
                    else if (infri.InjuryValue.TotalMinutes < 240)
                    {
                        infri.Amount.Min = 500;
                        infri.Amount.Max = 4000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.serious;
                    }
                    else if (infri.InjuryValue.TotalMinutes >= 240)
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                    break;
                // These numbers are placed straight in the highest class (700 to 6000) with no
                // dependence on the excess. In Portugal the same numbers get the lowest class.
                case InfringementNumber.I8_Too_much_work_without_pause:
                case InfringementNumber.I17_Work_pause_30_min_incomplete:
                case InfringementNumber.I18_Work_pause_45_min_incomplete:
                    infri.Amount.Min = 700;
                    infri.Amount.Max = 6000;
                    infri.TBNumber = "";
                    infri.Infrikind = InfringementKind.verySerious;
                break;
                // The braces only open a block scope. The result matches the I8 group above, so
                // the two cases have to be kept in step by hand.
                case InfringementNumber.I27_Week_average_exceeded:
                    {
                        infri.Amount.Min = 700;
                        infri.Amount.Max = 6000;
                        infri.TBNumber = "";
                        infri.Infrikind = InfringementKind.verySerious;
                    }
                break;
            // Numbers with no Croatian case, including I12, I19, I20, I31, I32, I34, I36 and I37,
            // leave this method with all their fields unchanged.
            default:
                break;
            }
        }
    }
}
