/*
 * Turns a tachograph infringement into the Italian wording, article references and licence points
 * printed on a fine report, and wraps that wording into fixed-width lines. GetCDS and GetArtEU map
 * a plain integer code to article strings, while the title, text and points methods switch on an
 * InfringementNumber. GetCDS_Text(Infringement) picks which dates, durations and limits apply and
 * derives the excess percentage. It then calls the long GetCDS_Text overload, which chooses a
 * template, appends a closing sentence about the tachograph evidence and fills both with
 * String.Format. GetCDS_TextLines passes that text to getLinesOf, which returns a fixed array of
 * lines padded with nulls. Unlisted numbers yield "---" or 0 rather than an error.
 */
using System;
using System.Windows.Forms;
using TachoPlus.Infringements;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus;
using DradeVik.Resources;
using GaltaFen.DataContract.Infringements;


namespace TachoPlus.fleet.Police
{
    /// <summary>
    /// Holds no per-call state; every method is static, and the only field is LANG.
    /// </summary>
    static class Infractions_Italy
    {
        /// <summary>
        /// Set from TextResources.CurrentLangCode when the class is first used, and replaced only
        /// through setLanguage.
        /// </summary>
        static string LANG = TextResources.CurrentLangCode;

        public static void setLanguage(string language)
        {
            // Stores the code upper-cased; language must not be null, because ToUpper is called on
            // it directly.
            LANG = language.ToUpper();
        }
        #region ITALY 561 PENAL CODE
        /// <summary>
        /// Returns the highway code (CDS) article by infringement number
        /// </summary>
        /// <param name="iNumber"></param>
        /// <returns></returns>
        public static string GetCDS(int iNumber)
        {
            // Keyed by a plain int rather than the InfringementNumber enum used by the title, text
            // and points methods, and several codes share the same article string.
            switch (iNumber)
            {
                case 10: return "174 c.4(o 7)";
                case 11: return "174 c.4(o 7)";
                case 13:
                case 25:
                case 26: return "174 c.4(o 5 o 6)";
                case 4:
                case 7: return "174 c.8";
                case 2:
                case 3: return "174 c.4(o 5 o 6)";
                case 5:
                case 6: return "174 c.4(o 5 o 6)";
                case 15: return "174 c.10";
                case 14:
                case 30: return "174 c.7";
                case 39: return "174 c.7";
                
                // Codes 40 to 42 and every unlisted code fall through to "---".
                case 40:
                case 41:
                case 42:
                default: return "---";
            }
        }
        /// <summary>
        /// Returns the EU regulation article by infringement number
        /// </summary>
        /// <param name="iNumber"></param>
        /// <returns></returns>
        public static string GetArtEU(int iNumber)
        {
            // Lists exactly the same integer codes as GetCDS, so any code that has a CDS article
            // here also has an EU article.
            switch (iNumber)
            {
                case 10: return "6 p.2";
                case 11: return "6 p.3";
                case 13:
                case 25:
                case 26: return "8";
                case 4:
                case 7: return "7";
                case 2:
                case 3: return "6 p.1";
                case 5:
                case 6: return "8";
                case 15: return "8";
                case 14:
                case 30: return "8";
                case 39: return "8";

                case 40:
                case 41:
                case 42:
                // Codes 40 to 42 and unlisted codes give "---", matching GetCDS.
                default: return "---";
            }
        }
        /// <summary>
        /// Returns the infringement title (subject) by Infringement number
        /// </summary>
        /// <param name="iNumber"></param>
        /// <returns></returns>
        public static string GetCDS_Title(InfringementNumber iNumber)
        {
            // Several numbers share one title. Numbers without a case, such as the ones
            // GetCDS_Text answers with "---", also get "---" here.
            switch (iNumber)
            {
                case InfringementNumber.I10_Exceeded_weekly_drive_time: return "Superamento del periodo di guida settimanale";
                case InfringementNumber.I11_Exceeded_double_week_drive_time: return "Superamento del periodo di guida bisettimanale";
                case InfringementNumber.I561_06_Art6_p5a: return "Mancato svolgimento del riposo settimanale entro le 144 ore";
                case InfringementNumber.I561_06_Art6_p5b:
                case InfringementNumber.I561_06_Art6_p5c: return "Mancata effettuazione del riposo settimanale dal termine del precedente riposo settimanale";
                case InfringementNumber.I561_06_Art7: 
                case InfringementNumber.I561_06_Art7b: return "Inosservanza delle prescritte pause";
                case InfringementNumber.I561_06_Art6_p1:
                case InfringementNumber.I561_06_Art6_p1b1:
                case InfringementNumber.I561_06_Art6_p1b2:
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests: return "Superamento del periodo di guida giornaliero";
                case InfringementNumber.I561_06_Art8_p2: 
                case InfringementNumber.I6_Daily_rest_insufficient: return "Incompleto riposo giornaliero";
                case InfringementNumber.I561_06_Art19_p2c: return "Altri membri dell’equipaggio";
                case InfringementNumber.I561_06_Art8_p6_852013: 
                // Art8a_p6_p6b keeps the weekly-rest title even when GetCDS_Text reports it with
                // the compensation wording of Art8a_6_6b.
                case InfringementNumber.I561_06_Art8_p6_3102014: return "Incompleto riposo settimanale";
                case InfringementNumber.I561_06_Art8a_p6_p6b: return "Incompleto riposo settimanale";
                case InfringementNumber.I32_Country_entry_shift_end_missing: return "Omesso inserimento del simbolo del paese di fine turno";
                case InfringementNumber.I31_Country_entry_shift_start_missing: return "Omesso inserimento del simbolo del paese di inizio turno";
                case InfringementNumber.I24_Country_entry_different_from_gps_position: return "L'inserimento del simbolo del paese non coincide con la posizione GNSS";
                case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry: return "Omesso inserimento del paese dopo l'attraversamento della frontiera.";
                case InfringementNumber.I34_Manual_tachograph_entry_missing: return "Omesso inserimento manuale dell'attività";
                case InfringementNumber.I35_Manual_tachograph_entry_missing_possible_old_TG_version: return "Mancato inserimento manuale dell'attività Ord. (UE)165/2014 Art.34.3b";
                // This is the number GetCDS_Text substitutes for some weekly-rest cases, so its
                // title exists even though the points switch has no case for it.
                case InfringementNumber.I561_06_Art8a_6_6b: return "Incompleto riposo compensativo";
                case InfringementNumber.I234_07_Art5:
                case InfringementNumber.I234_07_Art5_852013:
                case InfringementNumber.I234_07_Art5_3102014:
                    return "Pausa di lavoro non osservata";
                case InfringementNumber.I561_06_Art6_p1a_852013: return "Orario di lavoro settimanale superato";
                case InfringementNumber.I561_06_Art7a: return "Orario di lavoro giornaliero superato di 10 ore";
                case InfringementNumber.I27_Week_average_exceeded: 
                    return "Media settimanale delle orario lavorative superata";
                case InfringementNumber.I33_Vehicle_check_before_departure_missing: return "L'ispezione del veicolo prima della partenza non viene regitrata come ore di lavoro";
                case InfringementNumber.I36_Night_worktime_exceeded: return "Ore noturno superano il numero di ore lavorativo ammesse";
                case InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period: return "Prelievo non autorizzato della carta prima della fine del periodo lavorativo giornaliero (EU)165/2014 Art. 34";
                
                default:
                    return "---";
            }
        }
        /// <summary>
        /// Returns the infringement description by Infringement number to put onto the fleet fines
        /// </summary>
        /// <param name="infri"></param>
        /// <returns></returns>
        public static string GetCDS_Text(Infringement infri)
        {
            // Each case chooses which of the infringement's dates become from/to and
            // checkedFrom/checkedTo, and derives overPercent as the excess measured against that
            // offence's limit. It then passes everything to the long overload, whose argument
            // order must be kept.
            switch (infri.Number)
            {
                // Dividing hours by 0.56 gives the excess as a percentage of 56 hours: for
                // example, 4 h 12 min is 4.2 / 0.56 = 7.5, printed as "7.5". The period dates
                // serve as both the infringement and the checked range.
                case InfringementNumber.I10_Exceeded_weekly_drive_time: return GetCDS_Text(infri.Number, infri.PeriStart, infri.PeriEnd, infri.PeriStart, infri.PeriEnd, infri.Overtime, infri.InjuryValue, (float)(infri.InjuryValue.TotalHours / 0.56), 0, 0, 0, 0);
                // Dividing by 0.9 gives the excess as a percentage of 90 hours over two weeks, for
                // example 9 h gives 10.
                case InfringementNumber.I11_Exceeded_double_week_drive_time: return GetCDS_Text(infri.Number, infri.Start, infri.End, infri.PeriStart, infri.PeriEnd, infri.Overtime, infri.InjuryValue, (float)(infri.InjuryValue.TotalHours / 0.9), 0, 0, 0, 0);
                case InfringementNumber.I561_06_Art6_p5a:
                    // The excess is the time beyond 144 hours, and dividing by 1.44 expresses it
                    // as a percentage of 144 h. For example, an Overtime of 150 h gives 6 h and 6
                    // / 1.44 = 4.17, printed as "4.2".
                    return GetCDS_Text(infri.Number, infri.Start, infri.End, infri.PeriStart, infri.End, infri.Overtime, infri.Overtime.Subtract(new TimeSpan(144, 0, 0)), (float)(infri.Overtime.Subtract(new TimeSpan(144, 0, 0)).TotalHours / 1.44), 0, 0, 0, 0);
                case InfringementNumber.I561_06_Art7: 
                case InfringementNumber.I561_06_Art7b:
                    // Both breaks stay 0 when restTimes is null, so the text then reports breaks
                    // of 0 minutes.
                    int fbreak = 0; int sbreak = 0;
                    if (infri.restTimes != null)
                    {
                        // Copies at most 19 rest durations as whole minutes; later rests are
                        // ignored here, although the loops further down read the whole restTimes
                        // list.
                        int[] actsdurs = new int[19];
                        int i = 0;
                        foreach (TraficActivity ac in infri.restTimes)
                        {
                            if (i < 19)
                            {
                                actsdurs[i] = (int)ac.Duration.TotalMinutes;
                                i++;
                            }
                        }
                        // While more than three durations remain, the shortest one still present
                        // is marked removed, so this pass keeps the three longest.
                        int brnum = i;
                        while (brnum > 3)
                        {
                            // 99999 acts as "nothing found yet", and -1 marks a removed slot, so
                            // removed entries are skipped when the next minimum is searched.
                            int fd = 99999;
                            for (int y = 0; y < i; y++)
                            {
                                if (actsdurs[y] < fd && actsdurs[y] > -1)
                                {
                                    fd = actsdurs[y];
                                }
                            }
                            for (int y = 0; y < i; y++)
                            {
                                // The brnum check stops removal part-way through equal minima, so
                                // when durations tie, the earliest ones are removed first.
                                if (actsdurs[y] == fd && brnum > 3)
                                {
                                    actsdurs[y] = -1;
                                    brnum--;
                                }
                            }
                        }
                        // Starts from the first copied duration, which is -1 if that slot was
                        // removed, or 0 if restTimes was empty.
                        fbreak = actsdurs[0];
                        int sind = -1;
                        // The second break is the longest rest from index 1 onward; because of
                        // ">=", the last of several equal longest rests wins, and sind records its
                        // position.
                        for (int y = 1; y < infri.restTimes.Count; y++)
                        {
                            if (infri.restTimes.Get(y).Duration.TotalMinutes >= sbreak)
                            {
                                sbreak = (int)infri.restTimes.Get(y).Duration.TotalMinutes;
                                sind = y;
                            }
                        }
                        // The first break becomes the longest rest before the second one. For
                        // example, rests of 10, 20, 15 and 40 min give sbreak 40 at index 3, and
                        // fbreak 20 from indices 0 to 2.
                        for (int y = 0; y < sind; y++)
                        {
                            if (infri.restTimes.Get(y).Duration.TotalMinutes > fbreak)
                            {
                                fbreak = (int)infri.restTimes.Get(y).Duration.TotalMinutes;
                            }
                        }
                    }
                    // The 99, 24 and 7 fill the percentage, limit and day slots, but the break
                    // template reads only the start and end times (0 and 1) and the two breaks (7
                    // and 8).
                    return GetCDS_Text(infri.Number, infri.Start, infri.End, infri.Start, infri.End, infri.Overtime, infri.Overtime, 99, fbreak, sbreak, 24, 7);
                case InfringementNumber.I561_06_Art6_p1:
                case InfringementNumber.I561_06_Art6_p1b1:
                case InfringementNumber.I561_06_Art6_p1b2:
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    // The daily limit is 10 h for Art6_p1 and 9 h for the other variants. It is
                    // used both as the percentage base and as maxhours for "{9:0}": 1 h 30 min
                    // over a 9 h limit gives 16.7, printed "17".
                    return GetCDS_Text(infri.Number, infri.Start, infri.End, infri.PeriStart, infri.PeriEnd, infri.Overtime, infri.InjuryValue, (float)(infri.InjuryValue.TotalHours / (infri.Number == InfringementNumber.I561_06_Art6_p1 ? 10 : 9) * 100d), 0, 0, (infri.Number == InfringementNumber.I561_06_Art6_p1 ? 10 : 9), 0);
                case InfringementNumber.I561_06_Art8_p2:
                case InfringementNumber.I6_Daily_rest_insufficient:
                    // The rest minimum is 11 h for Art8_p2 or when CountOcurrences is at least 4,
                    // otherwise 9 h. CountOcurrences goes in as fistBreak, so the long overload's
                    // comp test (sum > 3) picks the same minimum. For example, Art8_p4 with 2
                    // occurrences and 2 h short gives 22.2%, printed "22", with minimum 9.
                    return GetCDS_Text(infri.Number, infri.Start, infri.End, infri.PeriStart, infri.PeriStart.AddDays(1), infri.Overtime, infri.InjuryValue, (float)(infri.InjuryValue.TotalHours / (infri.Number == InfringementNumber.I561_06_Art8_p2 || infri.CountOcurrences >= 4 ? 11 : 9) * 100d), infri.CountOcurrences, 0, 0, 0);
                case InfringementNumber.I561_06_Art19_p2c:
                    // The checked window is the 30 hours after PeriStart, and dividing by 0.09
                    // gives the shortfall as a percentage of 9 h, for example 1.8 h gives 20.
                    return GetCDS_Text(infri.Number, infri.Start, infri.End, infri.PeriStart, infri.PeriStart.AddHours(30), infri.Overtime, infri.InjuryValue, (float)(infri.InjuryValue.TotalHours / 0.09), 0, 0, 0, 0);
                case InfringementNumber.I561_06_Art6_p5b:
                case InfringementNumber.I561_06_Art6_p5c:
                case InfringementNumber.I561_06_Art8_p6_852013:
                case InfringementNumber.I561_06_Art8_p6_3102014:
                case InfringementNumber.I561_06_Art8a_p6_p6b:
                    // Only the 3102014 and 8a variants are redirected, and only when
                    // AdditionalText is not "2." and Overtime3 is positive; all other weekly-rest
                    // cases keep their own number.
                    if ((infri.Number == InfringementNumber.I561_06_Art8_p6_3102014 || infri.Number == InfringementNumber.I561_06_Art8a_p6_p6b)
                        && infri.AdditionalText != "2." && infri.Overtime3 > TimeSpan.Zero)
                    {
                        // Formatting under Art8a_6_6b selects the compensation template and the
                        // closing sentence about record sheets, while the arguments stay the same
                        // as the plain case below.
                        return GetCDS_Text(
                            InfringementNumber.I561_06_Art8a_6_6b,
                            infri.Start, infri.End,
                            infri.WrfortnightStart,
                            infri.WrfortnightEnd,
                            infri.Overtime,
                            infri.InjuryValue,
                            (float)(infri.InjuryValue.TotalHours / infri.Overtime2.TotalHours * 100),
                            0, 0, (int)infri.Overtime2.TotalHours, Convert.ToInt32((infri.WrfortnightEnd - infri.WrfortnightStart).TotalDays));
                    }
                    // weekdays is the fortnight's length in days, rounded by Convert.ToInt32 to
                    // the nearest integer, with halves going to the even value: 13.5 days gives 14
                    // and 12.5 gives 12.
                    return GetCDS_Text(infri.Number, infri.Start, infri.End, infri.WrfortnightStart, infri.WrfortnightEnd, infri.Overtime, infri.InjuryValue, (float)(infri.InjuryValue.TotalHours / infri.Overtime2.TotalHours * 100), 0, 0, (int)infri.Overtime2.TotalHours, Convert.ToInt32((infri.WrfortnightEnd - infri.WrfortnightStart).TotalDays));
                case InfringementNumber.I234_07_Art5:
                case InfringementNumber.I234_07_Art5_852013:
                case InfringementNumber.I234_07_Art5_3102014:
                case InfringementNumber.I36_Night_worktime_exceeded:
                    // These employer-side texts show no percentage, so 0 is passed, and the same
                    // start and end dates serve as the checked range.
                    return GetCDS_Text(infri.Number, infri.Start, infri.End, infri.Start, infri.End, infri.Overtime, infri.InjuryValue, 0, 0, 0, 0, 0);
                case InfringementNumber.I24_Country_entry_different_from_gps_position:
                case InfringementNumber.I31_Country_entry_shift_start_missing:
                case InfringementNumber.I32_Country_entry_shift_end_missing:
                    return GetCDS_Text(infri.Number, infri.Start, infri.End, infri.PeriStart, infri.PeriEnd, infri.Overtime, infri.InjuryValue, 0, 0, 0, 0, 0);
                case InfringementNumber.I34_Manual_tachograph_entry_missing:
                case InfringementNumber.I35_Manual_tachograph_entry_missing_possible_old_TG_version:
                    return GetCDS_Text(infri.Number, infri.Start, infri.End, infri.PeriStart, infri.PeriEnd, infri.Overtime, infri.InjuryValue, 0, 0, 0, 0, 0);
                case InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period:
                    return GetCDS_Text(infri.Number, infri.Start, infri.End, infri.PeriStart, infri.PeriEnd, infri.Overtime, infri.InjuryValue, 0, 0, 0, 0, 0);

                case InfringementNumber.I561_06_Annex1B_App1B32c:
                case InfringementNumber.I561_ProprieAttivita112:
                case InfringementNumber.I561_ProprieAttivita12:
                    // Returned without formatting, so these numbers get no closing evidence
                    // sentence either.
                    return "---";
                case InfringementNumber.I561_06_Art6_p1a_852013:
                    // Minutes divided by 36 give the excess as a percentage of 3600 minutes (60
                    // hours): 360 min gives 10, and 180 min gives 5, printed "5.0".
                    return GetCDS_Text(infri.Number, infri.Start, infri.End, infri.PeriStart, infri.PeriStart.AddHours(30), infri.Overtime, infri.InjuryValue, (float)(infri.InjuryValue.TotalMinutes / 36d), 0, 0, 0, 0);
                case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
                    // Uses the 30 hours after PeriStart as the checked range, and no percentage.
                    return GetCDS_Text(infri.Number, infri.Start, infri.End, infri.PeriStart, infri.PeriStart.AddHours(30), infri.Overtime, infri.InjuryValue, 0, 0, 0, 0, 0);
                // Unlisted numbers, including Art8a_6_6b passed in directly, return "---" without
                // any formatting.
                default: return "---";
            }
        }
        /// <summary>
        /// Returns the number of points infringing article by Infringement number
        /// </summary>
        /// <param name="infri"></param>
        /// <returns></returns>
        public static int GetCDS_Points(Infringement infri)
        {
            // Most cases map Infrikind to points: Serious gives the higher value, AboveSerious the
            // lower value, and any other kind gives 0.
            switch (infri.Number)
            {
                // Weekly driving: 2 points when Serious, 1 when AboveSerious.
                case InfringementNumber.I10_Exceeded_weekly_drive_time:
                    if (infri.Infrikind == InfringementKind.serious)
                    {
                        return 2;
                    }
                    else if (infri.Infrikind == InfringementKind.AboveSerious)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                    if (infri.Infrikind == InfringementKind.serious)
                    {
                        return 2;
                    }
                    else if (infri.Infrikind == InfringementKind.AboveSerious)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                // The weekly working-time case always scores 0, whatever its kind.
                case InfringementNumber.I561_06_Art6_p1a_852013:
                    return 0;
                case InfringementNumber.I561_06_Art6_p5a:
                case InfringementNumber.I561_06_Art6_p5b:
                case InfringementNumber.I561_06_Art6_p5c:
                    // Rest within 144 hours: 5 points when Serious, 3 when AboveSerious.
                    if (infri.Infrikind == InfringementKind.serious)
                    {
                        return 5;
                    }
                    else if (infri.Infrikind == InfringementKind.AboveSerious)
                    {
                        return 3;
                    }
                    else
                    {
                        return 0;
                    }
                // Breaks score 2 points whatever Infrikind is.
                case InfringementNumber.I561_06_Art7:
                case InfringementNumber.I561_06_Art7b:
                    return 2;
                case InfringementNumber.I561_06_Art6_p1:
                case InfringementNumber.I561_06_Art6_p1b1:
                case InfringementNumber.I561_06_Art6_p1b2:
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    // Daily driving: 10 points when Serious, 2 when AboveSerious.
                    if (infri.Infrikind == InfringementKind.serious)
                    {
                        return 10;
                    }
                    else if (infri.Infrikind == InfringementKind.AboveSerious)
                    {
                        return 2;
                    }
                    else
                    {
                        return 0;
                    }
                case InfringementNumber.I561_06_Art8_p2:
                case InfringementNumber.I6_Daily_rest_insufficient:
                    // Daily rest shares the 10 and 5 scale with the crew case below.
                    if (infri.Infrikind == InfringementKind.serious)
                    {
                        return 10;
                    }
                    else if (infri.Infrikind == InfringementKind.AboveSerious)
                    {
                        return 5;
                    }
                    else
                    {
                        return 0;
                    }
                case InfringementNumber.I561_06_Art19_p2c:
                    if (infri.Infrikind == InfringementKind.serious)
                    {
                        return 10;
                    }
                    else if (infri.Infrikind == InfringementKind.AboveSerious)
                    {
                        return 5;
                    }
                    else
                    {
                        return 0;
                    }
                case InfringementNumber.I561_06_Art8_p6_852013:
                case InfringementNumber.I561_06_Art8_p6_3102014:
                case InfringementNumber.I561_06_Art8a_p6_p6b:
                    // Weekly rest: 5 points when Serious, 3 when AboveSerious; redirection to the
                    // compensation text does not change this.
                    if (infri.Infrikind == InfringementKind.serious)
                    {
                        return 5;
                    }
                    else if (infri.Infrikind == InfringementKind.AboveSerious)
                    {
                        return 3;
                    }
                    else
                    {
                        return 0;
                    }

                // Every number without a case, including the Annex and employer cases, scores 0.
                default:
                    break;
            }
            return 0;
        }
        /// <summary>
        /// Splits the infringement description by Infringement number into lines to fit the number of chars by line
        /// </summary>
        /// <param name="infri">Infringement</param>
        /// <param name="nbrChars">number of chars by line</param>
        /// <returns></returns>
        public static string[] GetCDS_TextLines(Infringement infri, int nbrChars)
        {
            // Builds the full text for the infringement and splits it at nbrChars. Callers must
            // stop at the first null entry of the 60-slot array.
            return getLinesOf(GetCDS_Text(infri),nbrChars);
        }
        /// <summary>
        /// Returns the infringement description by Infringement number to put onto the fleet fines
        /// </summary>
        /// <param name="iNumber"></param>
        /// <param name="from">Start of the infringement</param>
        /// <param name="to">End of the infringement</param>
        /// <param name="doingtime">Time exceeding</param>
        /// <param name="overtime">Time left</param>
        /// <returns></returns>
        public static string GetCDS_Text(InfringementNumber iNumber, DateTime from, DateTime to, DateTime checkedFrom, DateTime checkedTo, TimeSpan doingtime, TimeSpan overtime, float overPercent, int fistBreak, int secondBreak, int maxhours, int weekdays)
        {
            // perc is built as a string: whole numbers from 10 up (16.7 gives "17"), one decimal
            // below 10 (7.5 gives "7.5"). Because a string is not formattable, any format after
            // "{6:" in a template is ignored and perc prints as built here.
            string perc = overPercent.ToString("0");
            if (overPercent < 10)
            {
                perc = overPercent.ToString("0.0");
            }
            string text;
            // reduce is argument 15 and is only set for the weekly-rest cases; everywhere else it
            // stays 0.
            float reduce = 0;
            // comp is argument 16, the minimum daily rest in hours printed by the Art8 template: 9
            // unless the Art8 case below raises it to 11.
            int comp = 9;
            // Splits overPercent into its whole part and the fraction times 60 (7.5 gives 7 and
            // 30), passed as arguments 17 and 18.
            int overPerc = (int)overPercent;
            int overPercMin = (int)((overPercent - overPerc) * 60);
            // Templates address String.Format arguments by index: 0 and 1 are from and to, 2 and 3
            // the checked range, 4 doingtime, 5 overtime, 6 perc, 7 and 8 the breaks, 9 maxhours,
            // 10 and 11 to and from in UTC, 12 weekdays, 13 and 14 the whole hours of doingtime
            // and overtime, and 15 to 18 reduce, comp, overPerc and overPercMin.
            switch (iNumber)
            {

                case InfringementNumber.I10_Exceeded_weekly_drive_time:
                    // The TimeSpan hours specifiers give only the hours part below a day, so
                    // weekly totals print their whole hours from 13 and 14 and only their minutes
                    // from 4 and 5. For example, 58 h 30 min prints 58 and 30, where %h would give
                    // 10.
                    text = "Nel corso dei viaggi della settimana dal {2:d} al {3:d} il conducente del veicolo sopra indicato guidava per complessive ore {13:0} e min.{4:mm} superando così di ore {14:0} e min.{5:mm}, la durata del periodo di guida settimanale prescritto dal Reg. (CE) 561/06 Art. 6 p.2. \nNella circostanza veniva accertato che rispetto al limite massimo settimanale, l’eccesso è pari al {6:0}%.";
                    break;
                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                    text = "Nel corso dei viaggi delle due settimane consecutive dal {2:d} al {3:d} il conducente del veicolo sopra indicato guidava per complessive ore {13:0} e min.{4:mm} superando così di ore {14:0} e min.{5:mm}, la durata del periodo di guida bisettimanale prescritto dal Reg. (CE) 561/06 Art. 6 p.3. \nNella circostanza veniva accertato che rispetto al limite massimo in due settimane, l’eccesso è pari al {6:0}%.";
                    break;
                case InfringementNumber.I561_06_Art6_p5a:
                    text = "Nel corso dei viaggi della settimana dal {2:d} al {3:d}, il conducente del veicolo sopra indicato, non effettuava il prescritto riposo settimanale entro 144 ore (6 periodi di 24 ore) dal termine del precedente riposo settimanale come prescritta dal Reg. (CE) 561/06 Art. 6. Nella circostanza viene accertato che il conducente ha effettuano complessive ore {13:0} e min {4:mm} senza fruire di un riposo settimanale.\nRispetto al limite massimo consentito, l’eccesso è pari al {6:0}%.";
                    break;
                case InfringementNumber.I561_06_Art6_p5b:
                case InfringementNumber.I561_06_Art6_p5c:
                    reduce = 45 - overPercent;
                    text = "Nel corso dei viaggi della settimana dal {2:d} al {3:d},il Conducente del veicolo sopra indicato, guidava per giorni {12:0}  effettuando un riposo settimanale ridotto di ore {13:0} e min {4:mm} e quindi inferiore di ore {5:%h} e min {5:mm} rispetto alla durata minima di ore 45 prescritta dal Reg. (CE) 561/06 Art. 6. Rispetto alla durata minima di riposo settimanale prescritta, la riduzione sopra indicata è de {6:0}%.";
                    break;
                case InfringementNumber.I561_06_Art7:
                case InfringementNumber.I561_06_Art7b:
                    // Only the break times (7 and 8) and the driving start and end (0 and 1) reach
                    // this text.
                    text = "Il conducente del veicolo sopra indicato nel corso del viaggio del giorno {0:d} non rispettava le disposizioni dell’Art. 7 del Reg. (CE) 561/06 relative alle pause di guida. Nella circostanza veniva accertato che aveva guidato per più di 4 ore e 30 min, precisamente dalle {0:HH:mm} alle {1:HH:mm}, avendo effettuato una prima pausa di min. {7:0} e una seconda di min. {8:0} anziché una di 45 min consecutivi, o due, di cui la prima di almeno 15 minuti consecutivi e la seconda di almeno 30 minuti consecutivi.";
                    break;
                case InfringementNumber.I561_06_Art6_p1:
                case InfringementNumber.I561_06_Art6_p1b1:
                case InfringementNumber.I561_06_Art6_p1b2:
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    // "%h" prints the hours component alone, which is enough here because a daily
                    // driving time and its excess stay under 24 hours.
                    text = "Il conducente del veicolo sopra indicato nel corso del viaggio del giorno {0:d} guidava per complessive ore {4:%h} e min.{4:mm} superando così di ore {5:%h} e min.{5:mm}, la durata del periodo di guida prescritto dal l Reg. (CE) 561/06 Art. 6 p.1, pari per quel giorno, a ore {9:0}. \nNella circostanza veniva accertato che rispetto al limite massimo giornaliero, l’eccesso è pari al {6:0}%.";
                    break;
                case InfringementNumber.I561_06_Art8_p2:
                case InfringementNumber.I6_Daily_rest_insufficient:
                    // The minimum becomes 11 h for Art8_p2, or when the occurrence count arriving
                    // in fistBreak is above 3, matching the base chosen by the Infringement
                    // overload.
                    if (fistBreak + secondBreak > 3 || iNumber == InfringementNumber.I561_06_Art8_p2)
                    {
                        comp = 11;
                    }
                    text = "Il conducente del veicolo sopra indicato, nell’arco delle 24 ore successive al termine del periodo di riposo giornaliero precedente, cioè del giorno {0:d} ore {0:HH:mm},non completava un nuovo periodo di riposo giornaliero. Si riscontra infatti che nelle indicate 24 ore è stato effettuato un periodo di riposo ininterrotto di ore {4:%h} e min.{4:mm} quindi inferiore di ore {5:%h} e min {5:mm} alla durata minima di ore {16} prescritta dal Reg. (CE) 561/06 Art. 8. \nRispetto alla durata minima di riposo giornaliero prescritta, la riduzione sopra indicata è de {6:0}%.";
                    break;
                case InfringementNumber.I561_06_Art19_p2c:
                    text = "Quale membro dell’equipaggio del veicolo sopra indicato condotto, al momento dell’accertamento, nell’arco delle 30 ore successive al termine del periodo di riposo del {0:d} non completava un nuovo periodo di riposo giornaliero. Si è infatti riscontrato nelle indicate 30 ore un periodo ininterrotto di riposo di ore {4:%h} e min.{4:mm} che, rispetto al tempo minimo di riposo prescritto dal regolamento (CE) 561/06 Art. 8, risulta inferiore di ore {5:%h} e min.{5:mm} con riduzione del periodo di riposo giornaliero del {6:0}%.";
                    // Index 11 is from converted with ToUniversalTime, so the same moment is
                    // printed once in local time (index 0) and once in UTC.
                    text += "\nNella circostanza veniva accertato che aveva guidato fino alle ore (locali) {0:HH:mm} del giorno {0:d}, ossia fino alle ore {11:HH:mm} (UTC) del giorno {11:d}, senza perciò fruire del riposo giornaliero.";
                    break;
                case InfringementNumber.I561_06_Art8_p6_852013:
                case InfringementNumber.I561_06_Art8_p6_3102014:
                    reduce = 45 - overPercent;
                    text = "Nel corso dei viaggi della settimana dal {2:d} al {3:d},il conducente del veicolo sopra indicato, guidava per giorni {12:0} effettuando un riposo settimanale ridotto di ore {13:0} e min {4:mm} e quindi inferiore di ore {5:%h} e min {5:mm} rispetto alla durata minima di ore {9:0} prescritta dal Reg. (CE) 561/06 Art. 6. Rispetto alla durata minima di riposo settimanale prescritta, la riduzione sopra indicata è de {6:0}%.";
                    break;
                case InfringementNumber.I561_06_Art8a_p6_p6b:
                    // Whole compensation hours come from 13 and 14, and minutes from 4 and 5,
                    // because the totals can exceed a day.
                    text = "Il Conducente del veicolo sopra indicato guidava per giorni {12:0} senza compensare le due riposo settimanale ridotto in trasporto merci. In particolare si accertava una compensazione di {13:0} ore e min.{4:mm} che, rispetto al compensazione sul 45 ore prescritti dal regolamento (CE) 561/06 Art. 8a comma 6 e 6b è risultato inferiore di ore {14:0} e min.{5:mm}, con riduzione della compensazione del {6:0}%";
                    break;
                case InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period:
                    text = "Il conducente del veicolo sopra indicato guidava per giorni {12:0}, ha un ritiro non autorizzato della carta prima della fine del periodo lavorativo giornaliero, ore prescritti dal regolamento (CE) 165/2014 Art. 34";
                    break;
                case InfringementNumber.I234_07_Art5:
                case InfringementNumber.I234_07_Art5_852013:
                case InfringementNumber.I234_07_Art5_3102014:
                    // In the C# literal, "\\:" becomes "\:", which escapes the colon inside a
                    // TimeSpan custom format; an unescaped colon would make the format invalid.
                    text = "In qualità di datore di lavoro, non consentiva al lavoratore di effettuare un riposo intermedio di almeno 30 minuti effettuando attività lavorativa per più di 6 ore consecutive (ovvero di almeno 45 minuti se l’attività lavorativa effettuata supera le 9 ore). All’atto del controllo risultava che l’operatore in data {0:d} effettuava attività lavorativa dalle {0:HH:mm} fino alle ore {1:HH:mm} per complessive ore {4:hh\\:mm} privo di riposo intermedio sufficiente.";
                    break;
                case InfringementNumber.I36_Night_worktime_exceeded:
                    text = "In qualità di datore di lavoro, impiegava il lavoratore per una attività lavorativa svolta in orario notturno, per un complessivo lavoro giornaliero superiore alle dieci ore per ciascun periodo di ventiquattro ore. All’atto del controllo risultava che l’operatore in data {0:d} effettuava attività lavorativa dalle {0:HH:mm} fino alle ore {1:HH:mm} per complessive ore {4:hh\\:mm} privo di riposo intermedio sufficiente.";
                    break;
                case InfringementNumber.I31_Country_entry_shift_start_missing:
                    text = "Il conducente del veicolo sopra indicato, munito di apparecchio di controllo del tipo tachigrafo digitale, il giorno {0:d} circolava omettendo, nell’apparecchio, il simbolo del paese di inizio del suo periodo di lavoro giornaliero.";
                    break;
                case InfringementNumber.I32_Country_entry_shift_end_missing:
                    text = "Il conducente del veicolo sopra indicato, munito di apparecchio di controllo del tipo tachigrafo digitale, il giorno {0:d} circolava omettendo, nell’apparecchio, il simbolo del paese di fine del suo periodo di lavoro giornaliero.";
                    break;
                case InfringementNumber.I24_Country_entry_different_from_gps_position:
                    text = "Il conducente del veicolo sopra indicato, munito di apparecchio di controllo del tipo tachigrafo digitale, il giorno {0:d} circolava con errato inserimento manuale nel dispositivo del simbolo del paese di inizio e o fine avendo, il tachigrafo, un posizionatore satellitare GNSS.";
                    break;
                case InfringementNumber.I34_Manual_tachograph_entry_missing:
                    text = "Il conducente del veicolo sopra indicato, munito di apparecchio di controllo del tipo tachigrafo digitale, il giorno {0:d} circolava omettendo, durante l’inserimento della carta conducente nel tachigrafo, le indicazioni dell’attività compiuta lontano dal veicolo.";
                    break;
                case InfringementNumber.I35_Manual_tachograph_entry_missing_possible_old_TG_version:
                    text = "Il conducente del veicolo sopra indicato nel corso del viaggio del giorno {0:d} munito di apparecchio di controllo del tipo tachigrafo digitale circolava omettendo le indicazioni dell’attività compiuta prima dell’inserimento della carta (dall’ultima estrazione).";
                    break;
                case InfringementNumber.I561_06_Art8a_6_6b:
                    // Index 12 is weekdays, which the Infringement overload computes as the length
                    // of the fortnight in days.
                    text = "Il conducente del veicolo sopra indicato effettuava un riposo ridotto nei giorni {12:0} senza fruire di riposo settimanale compensativo.In particolare si accertava che la riduzione del riposo non è stata compensata da un riposo di riposo equivalente preso entro la terza settimana successiva alla settimana in questione.";
                    break;
                case InfringementNumber.I561_06_Art6_p1a_852013:
                    // Although written as {6:0.0}, the percentage prints as perc was built,
                    // because perc is a string.
                    text = "In qualità di datore di lavoro faceva superare al lavoratore, la durata di lavoro settimanale del {6:0.0}%. L’interessato viene diffidato a regolarizzare entro 30 giorni le inosservanze comunque materialmente sanabili, nel qual caso è ammesso ad estinguere le relative sanzioni col minimo edittale.";
                    break;
                case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
                    text = "Il conducente del veicolo sopra indicato, munito di apparecchio di controllo del tipo tachigrafo digitale, il giorno {0:d} circolava omettendo, nell’apparecchio, il simbolo del paese in cui entra dopo aver attraversato la frontiera di uno stato membro.";
                    break;
                // An unknown number still falls into the default branch below, so the result is
                // "---" followed by the evidence sentence for the checked days.
                default:
                    text = "---";
                    break;
            }
            // Appends the closing sentence naming which tachograph days are attached; the listed
            // numbers get fixed wording, and every other number gets wording chosen from the
            // checked range.
            switch (iNumber)
            {
                case InfringementNumber.I10_Exceeded_weekly_drive_time:
                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                    text += " L’infrazione è emersa dai dati del tachigrafo digitale dei giorni dal {2:d} a {3:d} che vengono stampati e allegati al verbale.";
                    break;
                case InfringementNumber.I6_Daily_rest_insufficient:
                    text += " L’infrazione è emersa dai dati del tachigrafo digitale del giorno {0:d} che vengono stampati e allegati al verbale.";
                    break;
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    text += " L’infrazione è emersa dai dati del tachigrafo digitale dei giorni {0:d} che vengono stampati e allegati al verbale.";
                    break;
                case InfringementNumber.I561_06_Art8a_p6_p6b:
                    text += " L’infrazione è emersa dai dati del tachigrafo digitale dei giorni dal {2:d} a {3:d} che vengono stampati e allegati al verbale.";
                    break;
                case InfringementNumber.I561_06_Art6_p5a:
                    text += " L’infrazione è emersa dai dati del tachigrafo digitale dei giorni dal {2:d} a {3:d} che vengono stampati e allegati al verbale.";
                    break;
                case InfringementNumber.I561_06_Art8_p6_852013:
                case InfringementNumber.I561_06_Art8a_6_6b:
                    // The redirected compensation case shares the wording that mentions record
                    // sheets as well as digital data.
                    text += " L’infrazione è emersa dall’esame dei fogli di registrazione o dei dati del tachigrafo digitale dei giorni della settimana dal {2:d} al {3:d} che vengono ritirati e allegati al verbale.";
                    break;
                case InfringementNumber.I24_Country_entry_different_from_gps_position:
                case InfringementNumber.I31_Country_entry_shift_start_missing:
                case InfringementNumber.I32_Country_entry_shift_end_missing:
                case InfringementNumber.I34_Manual_tachograph_entry_missing:
                case InfringementNumber.I35_Manual_tachograph_entry_missing_possible_old_TG_version:
                case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
                    text += " L’infrazione è emersa dai dati del tachigrafo digitale del giorno {0:d} che vengono stampati e allegati al verbale.";
                    break;
                default:
                    // Only the day of the month is compared in the second test. For example, 3 to
                    // 4 gives "giorni 3 e 4", 3 to 6 gives the "dal ... al" range, and 31 to 1
                    // also takes the range wording because 31 > 1.
                    if (checkedFrom.Date == checkedTo.Date)
                    {
                        text += "\nL’infrazione è emersa dall’esame dei dati del tachigrafo digitale del giorno {2:d} che vengono ritirati e allegati al verbale.";
                    }
                    else if (checkedFrom.Day > checkedTo.Day || checkedTo.Day - checkedFrom.Day >= 2)
                    {
                        text += "\nL’infrazione è emersa dall’esame dei dati del tachigrafo digitale dei giorni dal {2:d} al {3:d} che vengono ritirati e allegati al verbale.";
                    }
                    else
                    {
                        text += " \nL’infrazione è emersa dall’esame dei dati del tachigrafo digitale dei giorni {2:d} e {3:d} che vengono ritirati e allegati al verbale.";
                    }
                    break;
            }
            // Any literal brace added to a template must be doubled, and no index above 18 may be
            // used, or String.Format throws FormatException.
            return String.Format(text, from, to, checkedFrom, checkedTo, doingtime, overtime, perc, fistBreak, secondBreak, maxhours, to.ToUniversalTime(), from.ToUniversalTime(), weekdays, (int)doingtime.TotalHours, (int)overtime.TotalHours, reduce, comp, overPerc, overPercMin);
        }
        /// <summary>
        /// Splits the infringement description by Infringement number into lines to fit the number of chars by line
        /// </summary>
        /// <param name="iNumber"></param>
        /// <param name="nbrChars"></param>
        /// <param name="from">Start of the infringement</param>
        /// <param name="to">End of the infringement</param>
        /// <param name="doingtime">Time exceeding</param>
        /// <param name="overtime">Time left</param>
        /// <returns></returns>
        public static string[] GetCDS_TextLines(InfringementNumber iNumber, int nbrChars, DateTime from, DateTime to, DateTime checkedFrom, DateTime checkedTo, TimeSpan doingtime, TimeSpan overtime, int overPercent, int fistBreak, int secondBreak, int maxhours, int weekdays)
        {
            // The int percentage widens to float, so values under 10 print with one decimal: 7
            // becomes "7.0".
            return getLinesOf(GetCDS_Text(iNumber, from, to, checkedFrom, checkedTo, doingtime, overtime, overPercent, fistBreak, secondBreak, maxhours, weekdays), nbrChars);
        }

        /// <summary>
        /// Wraps text into at most 60 lines of roughly nbrChars characters. A line ends at an
        /// embedded newline or at a space at or just past the width, and the space itself is
        /// dropped. For example, "aaa bbb ccc" at width 5 gives "aaa bbb" and "ccc", since the
        /// first space after position 5 is at 7.
        /// </summary>
        public static string[] getLinesOf(string text, int nbrChars)
        {
            // Slots after the last line stay null, and text that needs more than 60 lines is cut
            // off without notice.
            string[] lines = new string[60];
            // textlength is the index from which the next break space is searched, starting at one
            // width into the text.
            int textlength = nbrChars;
            int i = 0, j=0;
            for (int y = 0; y < lines.Length; y++)
            {
                // Near the end, nbrChars shrinks to the characters that remain, so the count
                // passed to IndexOf stays inside the string; IndexOf throws if start plus count
                // exceeds the length. The reduced width then applies to every later line.
                if (i + nbrChars >= text.Length )
                {
                    nbrChars = text.Length - i;
                }

                // A newline inside the next width ends the line there, and the newline itself is
                // skipped. Because the test is "> 0", a newline at index 0 is not treated as a
                // break.
                if ((j = text.IndexOf('\n', i, nbrChars)) > 0)
                {
                    lines[y] = text.Substring(i, j - i);
                    i = j + 1;
                    // The next break search starts one width past the newline.
                    textlength = j + nbrChars;
                }
                else if (textlength > text.Length)
                {
                    // When the search point is already past the end, the rest of the text becomes
                    // the last line.
                    lines[y] = text.Substring(i);
                    break;
                }
                else
                {
                    // Walks forward from textlength to the first space and cuts the line just
                    // before it, so a line may exceed nbrChars by up to about 10 characters.
                    while (textlength < text.Length)
                    {
                        if (text.Substring(textlength, 1) == " " )
                        {
                            lines[y] = text.Substring(i, textlength - i);
                            i = textlength + 1;
                            textlength += nbrChars;
                            break;
                        }
                        else
                        {
                            // Once the forward walk is more than 10 characters past the width
                            // without a space, it steps back 10 and searches backward. The
                            // backward search stops more than 10 characters after the line start.
                            if (textlength - i > nbrChars + 10)
                            {
                                textlength = textlength - 10;
                                for (; textlength > i + 10; textlength--)
                                {
                                    if (text.Substring(textlength, 1) == " " )
                                    {
                                        lines[y] = text.Substring(i, textlength - i);
                                        i = textlength + 1;
                                        textlength += nbrChars;
                                        break;
                                    }
                                }
                                // If the backward search found no space, the line is
                                // cut at exactly nbrChars characters, even mid-word.
                                if (lines[y] == null)
                                {
                                    lines[y] = text.Substring(i, nbrChars);
                                    i = i + nbrChars;
                                    textlength = i + nbrChars;
                                }
                                break;
                            }
                            else
                            {
                                textlength++;
                            }
                        }
                    }
                    // The forward walk reached the end of the text without finding a space, so the
                    // remainder becomes the last line.
                    if (textlength == text.Length && lines[y] == null)
                    {
                        lines[y] = text.Substring(i);
                        break;
                    }
                }
            }
            // Returns all 60 slots; callers stop at the first null.
            return lines;
        }
        #endregion




    }

}
