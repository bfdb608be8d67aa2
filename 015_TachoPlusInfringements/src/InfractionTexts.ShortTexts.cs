/*
 * Builds the short display strings for infringement records: the norm value an infringement is
 * measured against, a title with an optional legal reference, and a one-line summary. Each method
 * switches on the infringement number and picks a LawSettings limit, a time field of the
 * infringement, or a fixed text. Time spans are formatted through TplusConverter.FormatTimeSpan,
 * and localized strings come from TextResources.GetText with a German default. ShortText fills the
 * template from LocalShortText with the fields each infringement kind carries, hands I4 and I22 to
 * helpers, and falls back to the unfilled template on any exception. The shown methods keep no
 * state and depend only on their arguments and the resources.
 */
using System;

using DradeVik.Tplus.Entities;
using DradeVik.Resources;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract;

namespace TachoPlus.Infringements
{
    public static partial class InfractionTexts
    {
        /// <summary>
        /// Returns the limit text shown next to an infringement. Depending on the case, it comes
        /// from a LawSettings limit, from a time field stored on the infringement itself, or from a
        /// literal. Unlisted numbers, and I1, yield an empty string, so callers must accept an
        /// empty norm.
        /// </summary>
        public static string GetInfringementNormTime(Infringement infri, LawSettings lawSettings)
        {
            switch (infri.Number)
            {
                case InfringementNumber.I1_Pause_not_made:
                    return "";
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    return TplusConverter.FormatTimeSpan(lawSettings.PeriodeDriveTimeMax, true);
                case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                    // The norm is the difference of the two stored times. For example, Overtime
                    // 10:00 and Overtime2 01:00 give 09:00. If Overtime2 is larger, the difference
                    // is negative and the ordinary period from LawSettings is shown instead.
                    var ot = infri.Overtime - infri.Overtime2;
                    if (ot.Ticks < 0)
                        ot = lawSettings.PeriodeDriveTimeOrdinary;
                    return TplusConverter.FormatTimeSpan(ot, true);
                case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                    // The value is built from infri.Over read as a number of hours, so Over 9
                    // formats as nine hours.
                    TimeSpan overtime = TimeSpan.FromHours(infri.Over) - infri.Overtime2 + infri.Overtime2;
                    return TplusConverter.FormatTimeSpan(overtime, true);
                case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                    return TplusConverter.FormatTimeSpan(lawSettings.DrivePause, true);
                case InfringementNumber.I7_Too_much_drive_without_pause:
                    return TplusConverter.FormatTimeSpan(lawSettings.DrivetimeWithoutPause, true);
                case InfringementNumber.I5_Too_many_short_weekly_rests:
                    // Uses the ordinary recreation length as the norm, independent of the
                    // infringement's own values.
                    return TplusConverter.FormatTimeSpan(lawSettings.RecreationOrdinary, true);
                case InfringementNumber.I6_Daily_rest_insufficient:
                case InfringementNumber.I9_Rest_too_short:
                    string round;
                    // The occurrence count selects the norm. Four or more occurrences use
                    // RecreationOrdinary, while one to three use RecreationShort. For example, a
                    // count of 3 shows the short rest length.
                    if (infri.CountOcurrences >= 4)
                        round = TplusConverter.FormatTimeSpan(lawSettings.RecreationOrdinary, true);
                    else
                        round = TplusConverter.FormatTimeSpan(lawSettings.RecreationShort, true);
                    return round;
                case InfringementNumber.I8_Too_much_work_without_pause:
                    // For these cases the norm was stored on the infringement in Overtime2 when it
                    // was detected, not taken from LawSettings.
                    return TplusConverter.FormatTimeSpan(infri.Overtime2, true);
                case InfringementNumber.I17_Work_pause_30_min_incomplete:
                case InfringementNumber.I18_Work_pause_45_min_incomplete:
                    return TplusConverter.FormatTimeSpan((infri.Overtime2), true);
                case InfringementNumber.I10_Exceeded_weekly_drive_time:
                    return TplusConverter.FormatTimeSpan(lawSettings.DriveTimeWeekly, true);
                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                    // Under the EuWorkRule or German law, the two-week case shows the weekly work
                    // time limit. Every other law shows the two-week drive limit.
                    if (lawSettings.Law == Laws.EuWorkRule || lawSettings.Law == Laws.German)
                        return TplusConverter.FormatTimeSpan(lawSettings.WorkTimeWeekly, true);
                    return TplusConverter.FormatTimeSpan(lawSettings.DriveTime2Weeks, true);
                case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                    return TplusConverter.FormatTimeSpan(lawSettings.WorkTimeWeekly, true);
                case InfringementNumber.I13_Exceeded_week_duration:
                    // The fixed day count is followed by the localized word from resource 757, the
                    // same pattern used for I25 and I27.
                    return "6 " + TextResources.GetText(757, "Tage");
                case InfringementNumber.I14_Week_rest_insufficient:
                case InfringementNumber.I30_Weekly_rest_insufficient:
                case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                    // The three weekly-rest cases take their norm from Overtime2 of the
                    // infringement, so the value differs per record.
                    return TplusConverter.FormatTimeSpan(infri.Overtime2, true);
                case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                    // A negative InjuryValue selects the configured short recreation. Zero or
                    // positive selects the literal "09:00".
                    if (infri.InjuryValue < TimeSpan.Zero)
                        return TplusConverter.FormatTimeSpan(lawSettings.RecreationShort, true);
                    else
                        return "09:00";
                case InfringementNumber.I19_Work_time_in_day_exceeded:
                case InfringementNumber.I20_Rest_after_work_day_incomplete:
                    return TplusConverter.FormatTimeSpan((infri.Overtime2), true);
                case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                    return "12 " + TextResources.GetText(757, "Tage");
                case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                    // I26 is the only norm here read from Overtime3 rather than Overtime2.
                    return TplusConverter.FormatTimeSpan(infri.Overtime3, true);
                case InfringementNumber.I36_Night_worktime_exceeded:
                    // Fixed literals that do not depend on LawSettings, so a change of law leaves
                    // them unchanged.
                    return "10:00";
                case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
                    return "03:00";
                case InfringementNumber.I27_Week_average_exceeded:
                    return "28 " + TextResources.GetText(757, "Tage");
                case InfringementNumber.I28_Drive_pauses_insufficient:
                    return TplusConverter.FormatTimeSpan((infri.Overtime2), true);
                default:
                    return "";
            }
        }

        /// <summary>
        /// Builds the title for infringement kinds with fixed wording. When tarifName equals the
        /// string form of TarifCatalog.Germany, German-specific legal references are appended.
        /// Other tariff names get the reference from a resource text. With isCompact set, the
        /// reference suffix is dropped and only the description remains. Numbers without a case get
        /// resource 1738 with the number as argument.
        /// </summary>
        private static string AdditonalTitles(InfringementNumber number, string tarifName, bool isCompact = false)
        {
            switch (number)
            {
                case InfringementNumber.I24_Country_entry_different_from_gps_position:
                    // The tariff check is an exact string comparison with the enum name, so a
                    // tariff name spelled differently takes the non-German branch.
                    if (tarifName == TarifCatalog.Germany.ToString())
                        return TextResources.GetText(8222, "Landeingabe stimmt nicht mit der GNSS Position überein.") + (isCompact ? "" :  " § 23 Abs 2 FPersV  + Art.34.7 VO(EU)165/2014");
                    // Outside Germany, the reference is itself a resource text, so it can be
                    // localized. The German branch above appends a literal.
                    return TextResources.GetText(8222, "Landeingabe stimmt nicht mit der GNSS Position überein.") + (isCompact ? "" : " " + TextResources.GetText(6538, "VO(EU)165/2014 Art.34.7"));
                case InfringementNumber.I31_Country_entry_shift_start_missing:
                    if (tarifName == TarifCatalog.Germany.ToString())
                        return TextResources.GetText(8594, "Landeingabe am Arbeitsbeginn nicht vorhanden") + (isCompact ? "" : " § 23 Abs 2 FPersV  + Art.34.7 VO(EU)165/2014");
                    return TextResources.GetText(8594, "Landeingabe am Arbeitsbeginn nicht vorhanden") + (isCompact ? "" : " " + TextResources.GetText(6538, "VO(EU)165/2014 Art.34.7"));
                case InfringementNumber.I32_Country_entry_shift_end_missing:
                    if (tarifName == TarifCatalog.Germany.ToString())
                        return TextResources.GetText(8595, "Landeingabe am Arbeitsende nicht vorhanden") + (isCompact ? "" : " § 23 Abs 2 FPersV  + Art.34.7 VO(EU)165/2014");
                    return TextResources.GetText(8595, "Landeingabe am Arbeitsende nicht vorhanden") + (isCompact ? "" : " " + TextResources.GetText(6538, "VO(EU)165/2014 Art.34.7"));
                case InfringementNumber.I33_Vehicle_check_before_departure_missing:
                    // For I33, the German reference list is longer than the generic one; both are
                    // suppressed in compact mode.
                    if (tarifName == TarifCatalog.Germany.ToString())
                        return TextResources.GetText(5521, "Prüfung des Fahrzeugs vor Abfahrt nicht als Arbeitszeit aufgezeichnet") + (isCompact ? "" : " §23 StVO + §31 StVZO + §36 DGUV70 + BGG915 + VO(EU)165/2014 Art.34 5b ii");
                    return TextResources.GetText(5521, "Prüfung des Fahrzeugs vor Abfahrt nicht als Arbeitszeit aufgezeichnet") + (isCompact ? "" : " VO(EU)165/2014 Art. 34 5b ii");
                case InfringementNumber.I34_Manual_tachograph_entry_missing:
                    if (tarifName == TarifCatalog.Germany.ToString())
                        return TextResources.GetText(5533, "Manuelle Tachographen-Nachträge nicht vorhanden") + (isCompact ? "" : " §23 Abs 2 Nr.7 FPersV + Art.34.3b VO(EU)165/2014 ");
                    else return TextResources.GetText(5533, "Manuelle Tachographen-Nachträge nicht vorhanden") + (isCompact ? "" : " " + TextResources.GetText(6540, "VO(EU)165/2014 Art.34.3b"));
                case InfringementNumber.I35_Manual_tachograph_entry_missing_possible_old_TG_version:
                    if (tarifName == TarifCatalog.Germany.ToString())
                        return TextResources.GetText(8134, "Manuelle Tachographen-Nachträge fehlen möglicherweise, alte Tachografenversion") + (isCompact ? "" : " §23 Abs 2 Nr.7 FPersV + Art.34.3b VO(EU)165/2014");
                    return TextResources.GetText(8134, "Manuelle Tachographen-Nachträge fehlen möglicherweise, alte Tachografenversion") + (isCompact ? "" : " " + TextResources.GetText(6540,"VO(EU)165/2014 Art.34.3b"));
                case InfringementNumber.I36_Night_worktime_exceeded:
                    // I36 has no tariff distinction; only isCompact affects it.
                    return TextResources.GetText(6577, "Zulässige Arbeitszeit bei Nachtarbeit überschritten") + (isCompact ? "" : " RL 2002/15/EG");
                case InfringementNumber.I40_Extended_Night_Bus_Drive_MaxTeamShiftExceeded:
                    // The three extended night-drive titles share the prefix from resource 8329
                    // and ignore both tarifName and isCompact.
                    return TextResources.GetText(8329, " Erweiterte Nachtfahrregeln ") + " - " + TextResources.GetText(8330, "Maximum der TEAM Schichtzeit überschritten");
                case InfringementNumber.I41_Extended_Night_Bus_Drive_MaxDriveTimeExceededForDriver:
                    return TextResources.GetText(8329, " Erweiterte Nachtfahrregeln ") + " - " + TextResources.GetText(8331, "Maximale Fahrzeit überschritten ohne Fahrerwechsel");
                case InfringementNumber.I42_Extended_Night_Bus_Drive_VehicleNotOperatedInTeam:
                    return TextResources.GetText(8329, " Erweiterte Nachtfahrregeln ") + " - " + TextResources.GetText(8332, "Nicht im TEAM gefahren");
                case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
                    if (tarifName == TarifCatalog.Germany.ToString())
                        return TextResources.GetText(8471, "Landeingabe nach dem Überqueren der Grenze eines Mitgliedstaates nicht gemacht") + (isCompact ? "" : " § 23 Abs 2 FPersV  + Art.34.7 VO(EU)165/2014");
                    return TextResources.GetText(8471, "Landeingabe nach dem Überqueren der Grenze eines Mitgliedstaates nicht gemacht") + (isCompact ? "" : " " + TextResources.GetText(6538, "VO(EU)165/2014 Art.34.7"));
                case InfringementNumber.I47_Ferry_symbol_entered_too_late:
                    // I47 always uses a resource-based reference, whatever the tariff.
                    return TextResources.GetText(8596, "Fähre / Zug Ende Symbol fehlt oder ist zu spät eingegeben") + (isCompact ? "" : " " + TextResources.GetText(8605, "VO(EU)165/2014 Art.34.5"));
                default:
                    return TextResources.GetText(1738, "Übertretung Nr. {0}", number);
            }
        }

        /// <summary>
        /// Produces the one-line summary by formatting the template from LocalShortText with values
        /// from the infringement. The argument order in each case must match the placeholders of
        /// that kind's template. Any exception in the switch is caught and the unformatted template
        /// is returned. Such exceptions include a placeholder without a matching argument and a
        /// null AdditionalText being split.
        /// </summary>
        public static string ShortText(InfringementBase infri, LawSettings lawSettings)
        {
            try
            {
                string result;
                switch (infri.Number)
                {
                    case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                        result = GetI4DrivingBreakAfterDrivingNotObservedShortText(infri, lawSettings);
                        break;
                    case InfringementNumber.I7_Too_much_drive_without_pause:
                        // The template receives the formatted Overtime as {0} and the occurrence
                        // count as {1}.
                        result = string.Format(LocalShortText(infri, lawSettings), TplusConverter.FormatTimeSpan(infri.Overtime, false), infri.CountOcurrences);
                        break;
                    case InfringementNumber.I17_Work_pause_30_min_incomplete:
                        // For I17, {1} is always a fixed nine-hour span, while {0} and {2} come
                        // from Overtime2 and Overtime.
                        result = string.Format(LocalShortText(infri, lawSettings), TplusConverter.FormatTimeSpan(infri.Overtime2, false), TplusConverter.FormatTimeSpan(TimeSpan.FromHours(9), false), TplusConverter.FormatTimeSpan(infri.Overtime, false));
                        break;
                    case InfringementNumber.I8_Too_much_work_without_pause:
                    case InfringementNumber.I18_Work_pause_45_min_incomplete:
                        // I8 and I18 share one argument layout: Overtime2, Overtime3, then
                        // Overtime.
                        result = string.Format(LocalShortText(infri, lawSettings), TplusConverter.FormatTimeSpan(infri.Overtime2, false), TplusConverter.FormatTimeSpan(infri.Overtime3, false), TplusConverter.FormatTimeSpan(infri.Overtime, false));
                        break;
                    case InfringementNumber.I19_Work_time_in_day_exceeded:
                    case InfringementNumber.I20_Rest_after_work_day_incomplete:
                        result = string.Format(LocalShortText(infri, lawSettings), TplusConverter.FormatTimeSpan(infri.Overtime2, false), TplusConverter.FormatTimeSpan(infri.Overtime, false));
                        break;
                    case InfringementNumber.I21_Speed_infringement:
                        // The speed case passes the raw AdditionalText and the numeric Over value
                        // unformatted.
                        result = string.Format(LocalShortText(infri, lawSettings), infri.AdditionalText, infri.Over);
                        break;
                    case InfringementNumber.I22_Tachograph_error:
                        result = GetI22TachographErrorShortText(infri, lawSettings);
                        break;
                    case InfringementNumber.I23_Tachograph_event:
                        // AdditionalText is treated as a semicolon-separated record. With at least
                        // three fields, the third is shown. For example, "a;b;c" shows "c", while
                        // "a;b" shows the whole text.
                        string[] split = infri.AdditionalText.Split(';');
                        string text = (split.Length >= 3) ? split[2] : infri.AdditionalText;
                        result = string.Format(LocalShortText(infri, lawSettings), text, infri.Over);
                        break;
                    case InfringementNumber.I27_Week_average_exceeded:
                        // I27 passes four arguments in this order: Overtime3, count, Overtime,
                        // Overtime2.
                        result = string.Format(LocalShortText(infri, lawSettings), TplusConverter.FormatTimeSpan(infri.Overtime3, false), infri.CountOcurrences, TplusConverter.FormatTimeSpan(infri.Overtime, false), TplusConverter.FormatTimeSpan(infri.Overtime2, false));
                        break;
                    case InfringementNumber.I28_Drive_pauses_insufficient:
                        result = string.Format(LocalShortText(infri, lawSettings), TplusConverter.FormatTimeSpan(infri.Overtime2, false), TplusConverter.FormatTimeSpan(infri.Overtime, false));
                        break;
                    case InfringementNumber.I29_Drive_pause_insufficient:
                        result = string.Format(LocalShortText(infri, lawSettings), infri.AdditionalText, TplusConverter.FormatTimeSpan(infri.Overtime, false));
                        break;
                    case InfringementNumber.I30_Weekly_rest_insufficient:
                        // The compensation text is used only when the law is neither EuWorkRule
                        // nor German and Overtime3 is positive. Otherwise the generic template
                        // with Overtime and count is used.
                        if (lawSettings.Law != Laws.EuWorkRule && 
                            lawSettings.Law != Laws.German &&
                            infri.Overtime3 > TimeSpan.Zero)
                        {
                            // {0} is the rest actually taken and {1} the part not compensated,
                            // both formatted without LawSettings.
                            result = TextResources.GetText(7294, "Kompensation der wöchentlichen Ruhezeit bis zur 3. Folgewoche nicht gemacht. Ruhezeit ist {0} Std., nicht kompensiert {1} Std.",
                                                           TplusConverter.FormatTimeSpan(infri.Overtime, false), TplusConverter.FormatTimeSpan(infri.Overtime3, false));


                            // The compensation window is derived from the infringement's end by
                            // LawInterpretation. It is appended with the short date format {0:d}.
                            var (von, bis) = LawInterpretation.GetReducedWeekRestPossibleCompensationPeriod(infri.End);
                            result += " " + TextResources.GetText(8234, "Auszugleichen von {0:d} bis {1:d}.", von, bis);
                        }
                        else
                        {
                            result = string.Format(LocalShortText(infri, lawSettings), TplusConverter.FormatTimeSpan(infri.Overtime, false), infri.CountOcurrences);
                        }
                        break;
                    case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                        if (lawSettings.Law != Laws.EuWorkRule &&
                            lawSettings.Law != Laws.German)
                        {
                            // Unlike I30, this branch does not check Overtime3, so a zero value
                            // still produces the compensation sentence.
                            result = TextResources.GetText(8200, "Fehlende Kompensation der zwei reduzierten Wochenruhezeiten im internationalen Güterverkehr. Nicht kompensiert {0} Std.", 
                                                           TplusConverter.FormatTimeSpan(infri.Overtime3, false));
                        }
                        else
                        {
                            result = string.Format(LocalShortText(infri, lawSettings), TplusConverter.FormatTimeSpan(infri.Overtime, false), infri.CountOcurrences);
                        }
                        break;
                    case InfringementNumber.I40_Extended_Night_Bus_Drive_MaxTeamShiftExceeded:
                    case InfringementNumber.I41_Extended_Night_Bus_Drive_MaxDriveTimeExceededForDriver:
                    case InfringementNumber.I42_Extended_Night_Bus_Drive_VehicleNotOperatedInTeam:
                        // These titles carry no values, so the template is returned without
                        // formatting.
                        result = LocalShortText(infri, lawSettings);  // keine zusätzliche Info
                        break;
                    case InfringementNumber.I66_Custom_tachodisk_fault:
                        result = string.Format(LocalShortText(infri, lawSettings), infri.AdditionalText);
                        break;
                    case InfringementNumber.I67_Additional_infringement:
                        // I67 takes only the title part of the pair from InfringementAdditional.
                        result = InfringementAdditional.GetTitleAndDescription(infri).Item1;
                        break;
                    default:
                        // The default case assumes a template with at most two placeholders: the
                        // formatted Overtime and the count.
                        result = string.Format(LocalShortText(infri, lawSettings), TplusConverter.FormatTimeSpan(infri.Overtime, false), infri.CountOcurrences);
                        break;
                }
                return result;
            }
            catch
            {
                return LocalShortText(infri, lawSettings);
            }
        }

        /// <summary>
        /// Builds the I4 summary. The part pauses stored in Overtime2, Overtime3 and Overtime4 are
        /// listed as whole minutes, each only if positive, separated by commas. For example, 15, 0
        /// and 30 minutes give "15, 30". The list follows the total Overtime minutes in
        /// parentheses, e.g. "45 (15, 30)". If no part pause is positive, the parentheses are
        /// empty.
        /// </summary>
        private static string GetI4DrivingBreakAfterDrivingNotObservedShortText(InfringementBase infri, LawSettings lawSettings)
        {
            var ergText = string.Empty;
            if (infri.Overtime2.TotalMinutes > 0)
                ergText += string.Format("{0}", (int)infri.Overtime2.TotalMinutes);

            if (infri.Overtime3.TotalMinutes > 0)
            {
                // A separator is added only after an earlier entry, which keeps a skipped zero
                // value from leaving a leading comma.
                if (ergText != string.Empty)
                    ergText += ", ";
                ergText += string.Format("{0}", (int)infri.Overtime3.TotalMinutes);
            }
            if (infri.Overtime4.TotalMinutes > 0)
            {
                if (ergText != string.Empty)
                    ergText += ", ";
                ergText += string.Format("{0}", (int)infri.Overtime4.TotalMinutes);
            }
            // TotalMinutes is a double and is not truncated here, unlike the listed parts.
            // BigPausTime fills the template's second placeholder.
            return string.Format(LocalShortText(infri, lawSettings), string.Format("{0} ({1})", infri.Overtime.TotalMinutes, ergText), TplusConverter.FormatTimeSpan(infri.BigPausTime, false));
        }
        
        /// <summary>
        /// Builds the I22 summary from AdditionalText, read as "code;detail". The first field must
        /// parse as an integer, or the method returns an empty string. The second field, if
        /// present, is passed into the localized description. For example, "7;12" selects code 7
        /// with detail "12".
        /// </summary>
        private static string GetI22TachographErrorShortText(InfringementBase infri, LawSettings lawSettings)
        {
            var split = infri.AdditionalText.Split(';');
            // A null AdditionalText makes Split throw before the null-conditional is reached.
            // ShortText's catch then returns the unformatted template.
            if (!int.TryParse(split?[0], out int recId)) return string.Empty;
            // A text without a semicolon yields an empty detail, so the description shows an empty
            // value before "sec".
            var str = split?.Length > 1 ? split[1] : string.Empty;

            switch (recId)
            {
                case 0:                                         //no further details available
                    // Each known code wraps its localized description as the single argument of
                    // the I22 template.
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4167, "Keine weiteren Angaben {0} sec", str));
                case 1:                                         //invalid card inserted
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4168, "Einstecken einer ungültigen Karte {0} sec", str));
                case 2:                                         //card conflict
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4169, "Kartenkonflikt {0} sec", str));
                case 4:                                         //driving with inappropriate card type
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4170, "Lenken ohne geeignete Karte {0} sec", str));
                case 5:                                         //inserting card in motion
                    // Codes 5 and 6 have descriptions without a placeholder, so the detail field
                    // is not shown for them.
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4171, "Einstecken der Karte während des Lenkens"));
                case 6:                                         //last session not correctly closed
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4172, "Letzter Vorgang nicht korrekt abgeschlossen"));
                case 7:                                         //overspeed
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4173, "Geschwindigkeitsüberschreitung {0} sec", str));
                case 8:                                         //power supply interrupted
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4174, "Spannungsversorgung Tachograph ausgefallen {0} sec", str));
                case 9:                                         //data error odometer/speed sensor
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4175, "Datenfehler Weg / Geschwindigkeit  {0} sec", str));
                case 17:                                        //odometer/speed sensor auth failure
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4176, "Fehlgeschlagene Authentifizierung Weg/Geschwinigkeit-Geber {0} sec", str));
                case 18:                                        //tachograph card authentication error
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4177, "Authentisierungsfehler der Kontrollgerätkarte {0} sec", str));
                case 19:                                        //unauthorised modification of odometer/speed sensor
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4178, "Unbefugte Veränderung des Weg- und/oder Geschwindigkeitsgebers {0} sec", str));
                case 20:                                        //card data input integrity error
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4179, "Integritätsfehler der Kartendateneingabedaten {0} sec", str));
                case 21:                                        //stored user data integrity error
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4180, "Integritätsfehler der gespeicherten Benutzerdaten {0} sec", str));
                case 22:                                        //internal data transfer error
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4181, "Interner Datenübertragungsfehler {0} sec", str));
                case 23:                                        //unauthorised case opening
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4182, "Unberechtigtes Öffnen des Gehäuses {0} sec", str));
                case 24:                                        //hardware sabotage
                    return string.Format(LocalShortText(infri, lawSettings), TextResources.GetText(4183, "Hardwaremanipulation {0} sec", str));
            }
            // Codes without a case, such as 3 or values above 24, show the whole AdditionalText,
            // code included.
            return string.Format(LocalShortText(infri, lawSettings), infri.AdditionalText);
        }

    }
}
