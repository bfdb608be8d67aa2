/*
 * Turns a law setting and a breach number into a localised display title, optionally followed by
 * an article citation. TitleText first handles the analogue-sheet defect numbers and the
 * additional-breach number in one way for every law. It then picks one switch per law group, and
 * any law without a group of its own goes to a shared switch at the end. Each title text is
 * fetched from TextResources by id, with its German wording passed alongside; citations are
 * literals, lawSettings.LawName, or the result of LocalArticleText. Numbers a switch does not list
 * end as a generic numbered title, an empty string, or a call to AdditonalTitles, depending on the
 * branch. Nothing is kept between calls.
 */
using DradeVik.Resources;
using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Infringements
{
    public static partial class InfractionTexts
    {
        /// <summary>
        /// Returns the display title for one breach under the law in lawSettings. When isCompact is
        /// true, the article references are left off. The sheet-defect range and
        /// ZusaetzlicheUebertretungen are checked first, before any law is looked at. After that,
        /// each law has its own switch. Laws with no branch of their own fall through to the shared
        /// switch at the end.
        /// </summary>
        public static string TitleText(LawSettings lawSettings, InfringementNumber number, string tariffName, bool isCompact = false)
        {
            // Law is read once, and every branch below compares this local copy. After this,
            // lawSettings is used only for LawName and as the argument to LocalArticleText.
            Laws law = lawSettings.Law;
            // This range test depends on the declared order of InfringementNumber. Any member
            // placed between EinlageBlattZeitdaten and EinlageBlattTexteDerAnmerkungen, or moved
            // out of that span, changes whether it gets the analogue-sheet title. Because the test
            // runs before the per-law branches, these numbers never reach them, whatever the law.
            if ((number >= InfringementNumber.I50_Tachodisk_error_general && number <= InfringementNumber.I66_Custom_tachodisk_fault)
                || number == InfringementNumber.I68_Tachograph_disk_incorrect)
            {
                // Only the two EEC laws and at_bmvit get article references on the sheet-defect
                // title. All other laws get the plain text, even when isCompact is false.
                if (law == Laws.eec2135 ||
                    law == Laws.eec2006)
                {
                    // For eec2135 and eec2006 the full form appends one combined citation covering
                    // both sets of articles. With isCompact true the ternary yields "", so the
                    // result is the looked-up title alone. With false, the literal beginning "
                    // Art.14-16a" follows the title, and its leading space keeps the two apart.
                    return TextResources.GetText(7061, "Mängel des Einlageblattes (Analoger Tachograf)") + (isCompact ? "" : " Art.14-16a ARV2 + Art.13,14,15,16a,18,21,24 ARV1");
                }
                else if(law == Laws.at_bmvit)
                {
                    // at_bmvit gets the same sheet-defect title as the EEC laws, but with a
                    // shorter citation. As in every suffix here, the leading space is part of the
                    // literal, so nothing separates title and citation if it is removed.
                    return TextResources.GetText(7061, "Mängel des Einlageblattes (Analoger Tachograf)") + (isCompact ? "" : " Art.14a");
                }
                else
                {
                    // Every other law, towt, de and the fallback laws included, gets the bare
                    // sheet-defect title. The isCompact flag has no effect here, so compact and
                    // full forms are identical.
                    return TextResources.GetText(7061, "Mängel des Einlageblattes (Analoger Tachograf)");
                }
            }
            else if (number == InfringementNumber.I67_Additional_infringement)
            {
                // I67 is matched before any law is examined, so its title is the same under every
                // law, and isCompact and tariffName play no part. It is tested after the
                // sheet-defect range, which does not include it, so the order of the two tests
                // does not change the result.
                return TextResources.GetText(3780, "Zusätzliche Übertretungen");
            }

            // In the towt branch, most compact titles come from their own resource entries rather
            // than from a shared text with a suffix. The compact and full wordings are therefore
            // separate resources, and a change to one must be repeated in the other.
            if (law == Laws.towt)
            {
                // Every towt case returns directly. Nothing in this switch calls AdditonalTitles,
                // so a number missing here can only reach the generic numbered title in the
                // default case.
                switch (number)
                {
                    case InfringementNumber.I1_Pause_not_made:
                        // The pause-switch title carries no article under towt, so isCompact does
                        // not change it.
                        return TextResources.GetText(1626, "Pausenschaltung nicht vorgenommen.");
                    case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                        // I2 and I3 fall through to one shared title. The full form is the same
                        // resource text with " Art. 5.1" appended, so only one resource entry
                        // serves both forms here, unlike the I7 to I15 cases further down.
                        return TextResources.GetText(3096, "Überschreitung der Tageslenkzeit.") + (isCompact ? "" : " Art. 5.1");
                    case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                    // The two home-base weekly-rest numbers share one title under towt.
                    case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                        {
                            // The title is built by appending to an empty string rather than by a
                            // ternary. The outcome is the same as in the other cases: the
                            // looked-up text, plus " Art. 12.1" only when isCompact is false.
                            string text = "";
                            // Both paths look up the same resource entry. Only the literal suffix
                            // differs, so a wording change to this title needs just one resource
                            // edit, unlike the I7 case below.
                            if (isCompact)
                                text += TextResources.GetText(8514, "Überschreitung der Tageslenkzeit vor Wochenruhezeit am Heimstandort.");
                            else
                                text += TextResources.GetText(8514, "Überschreitung der Tageslenkzeit vor Wochenruhezeit am Heimstandort.") + " Art. 12.1";
                            // Returning inside the braced block ends the case, so no break is
                            // needed after it.
                            return text;
                        }
                    // The braces give this case its own scope, so pauseString here does not clash
                    // with a variable of the same name in any other case of this switch.
                    case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                        {
                            // The 45 passed with this string fills {0} and the string fills {1}.
                            // So the title reads as 45 minutes split into three 15-minute parts.
                            // The EEC branch uses the same split; the other laws use "15 + 30"
                            // instead.
                            string pauseString;
                            // This split is passed as the second format argument to both lookups
                            // below. Any change to it changes the compact and the full title
                            // together.
                            pauseString = "3 x 15";
                            // Compact and full forms come from two different resource entries,
                            // each with its own copy of the format text. Both receive the same two
                            // arguments, so both must keep the {0} and {1} placeholders in the
                            // same roles.
                            if (isCompact)
                                return TextResources.GetText(4003, "Nichteinhalten der Lenkpausen von {0} Min. ({1} Min).", 45, pauseString);
                            // In the full form the article reference sits inside the resource text
                            // itself, after the formatted part, instead of being appended in code
                            // as in the I2 case above.
                            return TextResources.GetText(4002, "Nichteinhalten der Lenkpausen von {0} Min. ({1} Min). Art. 8.1-2", 45, pauseString);
                        }
                    // Like I4, continuous driving uses a separate resource entry for each form.
                    // The full entry already ends in "Art. 8.1-2", the same article text as the I4
                    // full form.
                    case InfringementNumber.I7_Too_much_drive_without_pause:
                        if (isCompact)
                            return TextResources.GetText(3097, "Überschreitung der maximalen kontinuierlichen Lenkzeit.");
                        return TextResources.GetText(3087, "Überschreitung der maximalen kontinuierlichen Lenkzeit. Art. 8.1-2");
                    // Insufficient daily rest, too many short weekly rests and a too-short rest
                    // all share one title pair. The full entry has the article range "Art. 9.1 -
                    // 9.3" built into its text.
                    case InfringementNumber.I6_Daily_rest_insufficient:
                    case InfringementNumber.I5_Too_many_short_weekly_rests:
                    case InfringementNumber.I9_Rest_too_short:
                        if (isCompact)
                            return TextResources.GetText(3098, "Unterschreitung der täglichen Ruhezeit innerhalb 24 Std.");
                        return TextResources.GetText(3088, "Unterschreitung der täglichen Ruhezeit innerhalb 24 Std. Art. 9.1 - 9.3");
                    // The three working-break numbers share a title with no article under towt.
                    // isCompact is not checked, so both forms are the same.
                    case InfringementNumber.I8_Too_much_work_without_pause:
                    case InfringementNumber.I17_Work_pause_30_min_incomplete:
                    case InfringementNumber.I18_Work_pause_45_min_incomplete:
                        return TextResources.GetText(1630, "Arbeitspause nicht eingehalten.");
                    // The two forms here differ in more than the suffix. In the compact entry "(56
                    // Std)" comes directly after the title, while the full entry puts "Art. 5.2"
                    // before the hours.
                    case InfringementNumber.I10_Exceeded_weekly_drive_time:
                        if (isCompact)
                            return TextResources.GetText(7083, "Überschreitung der Wochenlenkzeit.(56 Std)");
                        return TextResources.GetText(3089, "Überschreitung der Wochenlenkzeit. Art. 5.2 (56 Std)");
                    // The two-week driving-time title follows the same two-entry pattern as the
                    // cases above. The full entry carries "Art 5.4" inside its text.
                    case InfringementNumber.I11_Exceeded_double_week_drive_time:
                        if (isCompact)
                            return TextResources.GetText(3100, "Überschreitung der 2-Wochenlenkzeit.");
                        return TextResources.GetText(3090, "Überschreitung der 2-Wochenlenkzeit. Art 5.4");
                    // Weekly working time under towt cites "Art. 6", again from a separate
                    // full-form entry.
                    case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                        if (isCompact)
                            return TextResources.GetText(3101, "Überschreitung der Wochen-Arbeitszeit.");
                        return TextResources.GetText(3091, "Überschreitung der Wochen-Arbeitszeit. Art. 6");
                    // The 144-hour week-length breach keeps the hour figure in both the compact
                    // and the full wording. The full entry adds "Art. 5".
                    case InfringementNumber.I13_Exceeded_week_duration:
                        if (isCompact)
                            return TextResources.GetText(3102, "Überschreitung der Wochen-Länge von 144 Std.");
                        return TextResources.GetText(3092, "Überschreitung der Wochen-Länge von 144 Std. Art. 5");
                    // Insufficient weekly rest and compensated weekly rest share one title pair.
                    // The full entry ends with "Art. 11.", including the final period.
                    case InfringementNumber.I14_Week_rest_insufficient:
                    case InfringementNumber.I16_Compensated_weekly_rest:
                        if (isCompact)
                            return TextResources.GetText(6214, "Unterschreitung der Wochenruhezeit von 24/45 Std.");
                        return TextResources.GetText(5671, "Unterschreitung der Wochenruhezeit von 24/45 Std. Art. 11.");
                    // The team daily-rest title refers to a 30-hour window instead of the 24 hours
                    // in the single-driver daily-rest title. The full entry cites "Art.9.4".
                    case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                        if (isCompact)
                            return TextResources.GetText(7084, "Unterschreitung der täglichen Ruhezeit TEAM innerhalb 30 Std");
                        return TextResources.GetText(3094, "Unterschreitung der täglichen Ruhezeit TEAM innerhalb 30 Std. Art.9.4");
                    // Daily working time and the weekly average have no article under towt, in
                    // either form.
                    case InfringementNumber.I19_Work_time_in_day_exceeded:
                        return TextResources.GetText(3389, "Überschreiten der täglichen Arbeitszeit");
                    case InfringementNumber.I27_Week_average_exceeded:
                        return TextResources.GetText(6647, "Arbeitszeit-Wochendurchschnitt überschritten");
                    // From here on, towt cases use one resource entry plus an appended literal,
                    // like the EEC branch. Example: with isCompact false, the result is the
                    // looked-up text followed by " Art.14b Abs.1".
                    case InfringementNumber.I24_Country_entry_different_from_gps_position:
                        return TextResources.GetText(8221, "Landeingabe stimmt nicht mit der GNSS Position überein. Mögliche Fehlbedienung des Tachografen") + (isCompact ? "" : " Art.14b Abs.1");
                    // Missing country entries at shift start and shift end cite the same "Art.14b
                    // Abs.1" as the GNSS mismatch case above.
                    case InfringementNumber.I31_Country_entry_shift_start_missing:
                        return TextResources.GetText(8594, "Landeingabe am Arbeitsbeginn nicht vorhanden") + (isCompact ? "" : " Art.14b Abs.1");
                    case InfringementNumber.I32_Country_entry_shift_end_missing:
                        return TextResources.GetText(8595, "Landeingabe am Arbeitsende nicht vorhanden") + (isCompact ? "" : " Art.14b Abs.1");
                    // The vehicle-check and manual-entry titles carry no article under towt. The
                    // I35 title adds that an older tachograph version may be the reason the
                    // entries are missing.
                    case InfringementNumber.I33_Vehicle_check_before_departure_missing:
                        return TextResources.GetText(5521, "Prüfung des Fahrzeugs vor Abfahrt nicht als Arbeitszeit aufgezeichnet");
                    case InfringementNumber.I34_Manual_tachograph_entry_missing:
                        return TextResources.GetText(5533, "Manuelle Tachographen-Nachträge nicht vorhanden");
                    case InfringementNumber.I35_Manual_tachograph_entry_missing_possible_old_TG_version:
                        return TextResources.GetText(8134, "Manuelle Tachographen-Nachträge fehlen möglicherweise, alte Tachografenversion");
                    // The night-work title here uses a different resource entry from the EEC
                    // branch. Its German wording ends with a period, and the EEC one does not.
                    case InfringementNumber.I36_Night_worktime_exceeded:
                        return TextResources.GetText(6576, "Zulässige Arbeitszeit bei Nachtarbeit überschritten.");
                    // The border-crossing entry cites the same subsection as the other
                    // country-entry cases.
                    case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
                        return TextResources.GetText(8469, "Landeingabe nach dem Überqueren der Landesgrenze nicht geamcht.") + (isCompact ? "" : " Art.14b Abs.1");

                    // Card withdrawal cites "Abs.2", while the country-entry cases above cite
                    // "Abs.1".
                    case InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period:
                        return TextResources.GetText(8612, "Unberechtigte Kartenentnahme vor dem Ende der täglichen Arbeitszeit") + (isCompact ? "" : " Art.14b Abs.2");

                    // I29 has its own case only here and in the final shared switch. The same
                    // title appears there, but with a different subsection of the same act.
                    case InfringementNumber.I29_Drive_pause_insufficient:
                        return TextResources.GetText(8960, "Nichteinhalten der Lenkpausen im Linenverkehr") + (isCompact ? "" : " §1(3) FPersV");

                    // Any number without a case here gets a generic title with the enum value
                    // formatted into {0}. It does not go through AdditonalTitles, so tariffName is
                    // not used under this law.
                    default:
                        // Numbers without a towt case, such as I20, I25, I26, I28, I30, I37, I39
                        // and I47, reach this generic title.
                        return TextResources.GetText(1738, "Übertretung Nr. {0}", number);
                }
            }
            else if (law == Laws.eec2135 || law == Laws.eec2006)
            {
                // Under the EEC laws, compact and full forms always share one resource entry. The
                // article is appended only when isCompact is false, so a title change needs a
                // single resource edit.
                switch (number)
                {
                    case InfringementNumber.I1_Pause_not_made:
                        // As under towt, the pause-switch title has no article.
                        return TextResources.GetText(1626, "Pausenschaltung nicht vorgenommen.");
                    case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                        // Here the article text is itself looked up in the resources, so it can be
                        // translated, unlike the literal suffixes in the other EEC cases. Example:
                        // with isCompact false, the result is the title, one space, then the text
                        // looked up for "Art. 7.1".
                        return TextResources.GetText(3096, "Überschreitung der Tageslenkzeit.") + (isCompact ? "" : " " + TextResources.GetText(7864, "Art. 7.1"));
                    case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                        // pauseString is declared directly in the case without braces, so its
                        // scope is the whole switch block. Another case in this same switch cannot
                        // declare a variable with that name.
                        string pauseString;
                        // The split here matches the towt branch. The later branches use "15 + 30"
                        // instead.
                        pauseString = "3 x 15";
                        // This title never gets an article reference under the EEC laws, whatever
                        // isCompact is. The full and compact forms are identical.
                        return TextResources.GetText(4003, "Nichteinhalten der Lenkpausen von {0} Min. ({1} Min).", 45, pauseString);
                    // Continuous driving cites "Art 8.1". The working-break cases further down
                    // cite "Art 8.2".
                    case InfringementNumber.I7_Too_much_drive_without_pause:
                        return TextResources.GetText(3097, "Überschreitung der maximalen kontinuierlichen Lenkzeit.") + (isCompact ? "" : " Art 8.1");
                    // The three daily-rest numbers share one title and one article under the EEC
                    // laws.
                    case InfringementNumber.I6_Daily_rest_insufficient:
                    case InfringementNumber.I5_Too_many_short_weekly_rests:
                    case InfringementNumber.I9_Rest_too_short:
                        return TextResources.GetText(3098, "Unterschreitung der täglichen Ruhezeit innerhalb 24 Std.") + (isCompact ? "" : " Art 9.1");
                    // All three working-break numbers share "Art 8.2". None of them gets a
                    // length-specific title, unlike under at_bmvit.
                    case InfringementNumber.I8_Too_much_work_without_pause:
                    case InfringementNumber.I17_Work_pause_30_min_incomplete:
                    case InfringementNumber.I18_Work_pause_45_min_incomplete:
                        return TextResources.GetText(1630, "Arbeitspause nicht eingehalten.") + (isCompact ? "" : " Art 8.2");
                    // Daily working time and the weekly average carry no article here, the same as
                    // under towt.
                    case InfringementNumber.I19_Work_time_in_day_exceeded:
                        return TextResources.GetText(3389, "Überschreiten der täglichen Arbeitszeit");
                    case InfringementNumber.I27_Week_average_exceeded:
                        return TextResources.GetText(6647, "Arbeitszeit-Wochendurchschnitt überschritten");
                    // Weekly driving time uses the shared-text form here. The towt branch instead
                    // uses a separate compact entry that includes the hour figure.
                    case InfringementNumber.I10_Exceeded_weekly_drive_time:
                        return TextResources.GetText(3099, "Überschreitung der Wochenlenkzeit.") + (isCompact ? "" : " Art 7.2");
                    case InfringementNumber.I11_Exceeded_double_week_drive_time:
                        // Under the EEC laws, WochenlenkzeitZweimal is shown with a reportable
                        // weekly overtime title and cites the same article as the weekly
                        // working-time case below it.
                        return TextResources.GetText(4625, "Meldepflichtige Wochenüberzeit.") + (isCompact ? "" : " Art 6.2");
                    // Weekly working time cites the same "Art 6.2" as the I11 case above it.
                    case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                        return TextResources.GetText(3101, "Überschreitung der Wochen-Arbeitszeit.") + (isCompact ? "" : " Art 6.2");
                    // I13 is worded here as 12 days of duty between two rest days, not as the
                    // 144-hour week length used by towt, dtkv, at_bmvit and the final switch.
                    case InfringementNumber.I13_Exceeded_week_duration:
                        return TextResources.GetText(4626, "Überschreitung der Einsatzzeit von 12 Tagen zwischen 2 Ruhetagen.") + (isCompact ? "" : " Art 11.4");
                    // Insufficient and compensated weekly rest share a rest-day title. The team
                    // daily-rest case below cites the same "Art 11".
                    case InfringementNumber.I14_Week_rest_insufficient:
                    case InfringementNumber.I16_Compensated_weekly_rest:
                        return TextResources.GetText(7697, "Wöchentlicher Ruhetag nicht eingehalten") + (isCompact ? "" : " Art 11");
                    case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                        return TextResources.GetText(3104, "Unterschreitung der täglichen Ruhezeit TEAM innerhalb 30 Std.") + (isCompact ? "" : " Art 11");
                    // The country-entry citations under the EEC laws end in " ARV1", which the
                    // towt versions of the same cases do not have.
                    case InfringementNumber.I24_Country_entry_different_from_gps_position:
                        return TextResources.GetText(8221, "Landeingabe stimmt nicht mit der GNSS Position überein. Mögliche Fehlbedienung des Tachografen") + (isCompact ? "" : " Art.14b Abs.1 ARV1");
                    case InfringementNumber.I31_Country_entry_shift_start_missing:
                        return TextResources.GetText(8594, "Landeingabe am Arbeitsbeginn nicht vorhanden") + (isCompact ? "" : " Art.14b Abs.1 ARV1");
                    case InfringementNumber.I32_Country_entry_shift_end_missing:
                        return TextResources.GetText(8595, "Landeingabe am Arbeitsende nicht vorhanden") + (isCompact ? "" : " Art.14b Abs.1 ARV1");
                    // The manual-entry and vehicle-check numbers carry no article under the EEC
                    // laws, the same as under towt.
                    case InfringementNumber.I33_Vehicle_check_before_departure_missing:
                        return TextResources.GetText(5521, "Prüfung des Fahrzeugs vor Abfahrt nicht als Arbeitszeit aufgezeichnet");
                    case InfringementNumber.I34_Manual_tachograph_entry_missing:
                        return TextResources.GetText(5533, "Manuelle Tachographen-Nachträge nicht vorhanden");
                    case InfringementNumber.I35_Manual_tachograph_entry_missing_possible_old_TG_version:
                        return TextResources.GetText(8134, "Manuelle Tachographen-Nachträge fehlen möglicherweise, alte Tachografenversion");
                    // This night-work title uses a different resource entry from the towt and
                    // at_bmvit version. Its German wording has no final period.
                    case InfringementNumber.I36_Night_worktime_exceeded:
                        return TextResources.GetText(6577, "Zulässige Arbeitszeit bei Nachtarbeit überschritten");
                    // Card withdrawal cites "Abs.2", and the three country-entry cases cite
                    // "Abs.1". All of them end in " ARV1".
                    case InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period:
                        return TextResources.GetText(8612, "Unberechtigte Kartenentnahme vor dem Ende der täglichen Arbeitszeit") + (isCompact ? "" : " Art.14b Abs.2 ARV1");
                    // The border-crossing case uses the same resource entry as towt, with the ARV1
                    // suffix added.
                    case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
                        return TextResources.GetText(8469, "Landeingabe nach dem Überqueren der Landesgrenze nicht geamcht.") + (isCompact ? "" : " Art.14b Abs.1 ARV1");

                    // Numbers without a case show the generic numbered title, the same as under
                    // towt. tariffName is not used.
                    default:
                        // The EEC switch has no case for I45 or I46, so the home-base driving-time
                        // numbers get the numbered title here, as do I20, I25, I26, I28, I29, I30,
                        // I37, I39 and I47.
                        return TextResources.GetText(1738, "Übertretung Nr. {0}", number);
                }
            }
            else if (law == Laws.de)
            {
                // The de branch covers only working-time and rest cases. Every driving-time number
                // falls to AdditonalTitles, which receives tariffName.
                switch (number)
                {
                    // Example: if LawName is "X", the full result is "Arbeitspause nicht
                    // eingehalten. § 4 X". C# concatenation treats a null LawName as empty, so the
                    // full form would then end in "§ 4 " with a trailing blank.
                    case InfringementNumber.I8_Too_much_work_without_pause:
                    case InfringementNumber.I17_Work_pause_30_min_incomplete:
                    case InfringementNumber.I18_Work_pause_45_min_incomplete:
                        // The article text for this law is built from a fixed paragraph number
                        // followed by lawSettings.LawName, so the name shown depends on the
                        // settings passed in and not on this code.
                        return TextResources.GetText(1630, "Arbeitspause nicht eingehalten.") + (isCompact ? "" : " § 4 " + lawSettings.LawName);

                    // Example: if LawName is "X", the full result is "Überschreitung der
                    // Wochen-Arbeitszeit.Art. 6.2 X".
                    case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                        // This suffix has no leading space, so the article text follows the title
                        // directly.
                        return TextResources.GetText(3101, "Überschreitung der Wochen-Arbeitszeit.") + (isCompact ? "" : "Art. 6.2 " + lawSettings.LawName);

                    // Under de, daily working time uses the entry worded with the 10-hour limit.
                    // The towt, EEC and dtkv_rl branches use the shorter entry without the hour
                    // figure.
                    case InfringementNumber.I19_Work_time_in_day_exceeded:
                        return TextResources.GetText(6215, "Überschreiten der täglichen Arbeitszeit von 10 Std.") + (isCompact ? "" : " § 3, 22 " + lawSettings.LawName);

                    // I20 gets a case of its own only under de, dtkv and the final shared switch.
                    // Under all and jmlo it becomes a dash, and elsewhere it reaches a default.
                    case InfringementNumber.I20_Rest_after_work_day_incomplete:
                        return TextResources.GetText(7085, "Ruhezeit von 10 Std. nach der täglichen Arbeitszeit unterschritten") + (isCompact ? "" : " § 5 " + lawSettings.LawName);

                    default:
                        // tariffName is only ever passed on through AdditonalTitles. None of the
                        // titles built in this method use it directly.
                        return AdditonalTitles(number, tariffName, isCompact);
                }
            }
            else if (law == Laws.dtkv)
            {
                // Almost every dtkv citation has the form " § 1 (Art.x) " followed by LawName. The
                // article number changes between cases, but the paragraph and the law name do not.
                switch (number)
                {
                    case InfringementNumber.I1_Pause_not_made:
                        // dtkv is the only branch that adds an article to the pause-switch title.
                        // Every other branch returns it bare.
                        return TextResources.GetText(1626, "Pausenschaltung nicht vorgenommen.") + (isCompact ? "" : " § 1 (Art.7) " + lawSettings.LawName);

                    case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                        // The daily-driving-time pair cites "Art.6.1". The home-base pair below
                        // extends this to "Art.6.1+12.1".
                        return TextResources.GetText(3096, "Überschreitung der Tageslenkzeit.") + (isCompact ? "" : " § 1 (Art.6.1) " + lawSettings.LawName);

                    case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                    case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                        // This suffix has no space between the closing parenthesis and LawName.
                        return TextResources.GetText(8514, "Überschreitung der Tageslenkzeit vor Wochenruhezeit am Heimstandort.") + (isCompact ? "" : " § 1 (Art.6.1+12.1)" + lawSettings.LawName);

                    // Unlike towt and the EEC laws, this title comes from a single resource entry
                    // whose text ends "Min.).", and the article is appended in code. Compact and
                    // full therefore share one format text.
                    case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                        string pauseString;
                        pauseString = "15 + 30";
                        // The dtkv, dtkv_rl, at_bmvit and fallback branches describe the 45-minute
                        // break as 15 + 30 minutes, not three 15-minute parts.
                        return TextResources.GetText(7086, "Nichteinhalten der Lenkpausen von {0} Min. ({1} Min.).", 45, pauseString) + (isCompact ? "" : " § 1 (Art.7) " + lawSettings.LawName);

                    // Continuous driving cites the same "§ 1 (Art.7)" as the pause-switch and
                    // break cases.
                    case InfringementNumber.I7_Too_much_drive_without_pause:
                        return TextResources.GetText(3097, "Überschreitung der maximalen kontinuierlichen Lenkzeit.") + (isCompact ? "" : " § 1 (Art.7) " + lawSettings.LawName);

                    // All three daily-rest numbers cite "Art.8.2,4" under dtkv.
                    case InfringementNumber.I6_Daily_rest_insufficient:
                    case InfringementNumber.I5_Too_many_short_weekly_rests:
                    case InfringementNumber.I9_Rest_too_short:
                        return TextResources.GetText(3098, "Unterschreitung der täglichen Ruhezeit innerhalb 24 Std.") + (isCompact ? "" : " § 1 (Art.8.2,4) " + lawSettings.LawName);

                    // The working-break group gets the same " § 4 " plus LawName citation as in
                    // the de branch.
                    case InfringementNumber.I8_Too_much_work_without_pause:
                    case InfringementNumber.I17_Work_pause_30_min_incomplete:
                    case InfringementNumber.I18_Work_pause_45_min_incomplete:
                        return TextResources.GetText(1630, "Arbeitspause nicht eingehalten.") + (isCompact ? "" : " § 4 " + lawSettings.LawName);

                    // Weekly and two-week driving time cite "Art.6.2" and "Art.6.3" respectively.
                    case InfringementNumber.I10_Exceeded_weekly_drive_time:
                        return TextResources.GetText(3099, "Überschreitung der Wochenlenkzeit.") + (isCompact ? "" : " § 1 (Art.6.2) " + lawSettings.LawName);

                    case InfringementNumber.I11_Exceeded_double_week_drive_time:
                        return TextResources.GetText(3100, "Überschreitung der 2-Wochenlenkzeit.") + (isCompact ? "" : " § 1 (Art.6.3) " + lawSettings.LawName);

                    // Weekly working time cites "Art.12" here, while the de branch cites "Art.
                    // 6.2" for the same number.
                    case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                        return TextResources.GetText(3101, "Überschreitung der Wochen-Arbeitszeit.") + (isCompact ? "" : " § 1 (Art.12) " + lawSettings.LawName);

                    // Week length, weekly rest and team daily rest all cite "Art.8.6" under dtkv.
                    case InfringementNumber.I13_Exceeded_week_duration:
                        return TextResources.GetText(3102, "Überschreitung der Wochen-Länge von 144 Std.") + (isCompact ? "" : " § 1 (Art.8.6) " + lawSettings.LawName);

                    // I37, international weekly rest, shares this title here. It also shares one
                    // under at_bmvit and in the final switch.
                    case InfringementNumber.I14_Week_rest_insufficient:
                    case InfringementNumber.I16_Compensated_weekly_rest:
                    case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                        // This suffix starts without a space, so the paragraph sign follows the
                        // title directly.
                        return TextResources.GetText(6214, "Unterschreitung der Wochenruhezeit von 24/45 Std.") + (isCompact ? "" : "§ 1 (Art.8.6) " + lawSettings.LawName);

                    // The team daily-rest citation reuses "Art.8.6". Its paragraph sign is written
                    // as "§1", without a space.
                    case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                        return TextResources.GetText(3104, "Unterschreitung der täglichen Ruhezeit TEAM innerhalb 30 Std.") + (isCompact ? "" : " §1 (Art.8.6) " + lawSettings.LawName);

                    case InfringementNumber.I19_Work_time_in_day_exceeded:
                        // This case cites a fixed act name instead of lawSettings.LawName, unlike
                        // the other dtkv cases.
                        return TextResources.GetText(6215, "Überschreiten der täglichen Arbeitszeit von 10 Std.") + (isCompact ? "" : " § 3, 22 ArbZG");

                    // This is the same title and citation as the de branch gives I20.
                    case InfringementNumber.I20_Rest_after_work_day_incomplete:
                        return TextResources.GetText(7085, "Ruhezeit von 10 Std. nach der täglichen Arbeitszeit unterschritten") + (isCompact ? "" : " § 5 " + lawSettings.LawName);

                    // dtkv uses its own 288-hour entry for passenger-transport week length.
                    // dtkv_rl, at_bmvit, all/jmlo and the final switch each use a different entry
                    // for this number.
                    case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                        return TextResources.GetText(7087, "Überschreitung der Wochen-Länge im Personenverkehr von 288 Std.") + (isCompact ? "" : " §1 (Art.8.6a) " + lawSettings.LawName);

                    case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                        // This suffix starts without a space, so the paragraph sign follows the
                        // title directly.
                        return TextResources.GetText(7088, "Unterschreitung der Wochenpause im Personenverkehr von 69 Std.") + (isCompact ? "" : "§ 1 (Art.8.6a) " + lawSettings.LawName);

                    case InfringementNumber.I27_Week_average_exceeded:
                        // The article for the weekly average is supplied by LocalArticleText for
                        // this law and number, not written out here.
                        return TextResources.GetText(7199, "Arbeitszeit Wochendurchschnitt überschritten.") + (isCompact ? "" : " " + LocalArticleText(lawSettings, number));

                    case InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period:
                        // The citation is built from a fixed article number and a separately
                        // localised regulation name, so only the regulation name can be
                        // translated.
                        return TextResources.GetText(8612, "Unberechtigte Kartenentnahme vor dem Ende der täglichen Arbeitszeit") + (isCompact ? "" : " Art.34.1 " + TextResources.GetText(8890, "VO(EU) 165/2014"));

                    // Night driving in international passenger transport cites "Art.8.6a", like
                    // the other two passenger-transport cases above.
                    case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
                        return TextResources.GetText(7089, "Überschreitung der kontinuierlichen Nacht-Lenkzeit von 3 Std.") + (isCompact ? "" : " § 1 (Art.8.6a) " + lawSettings.LawName);

                    default:
                        // Numbers without a dtkv case are passed to AdditonalTitles, as in the de
                        // branch.
                        return AdditonalTitles(number, tariffName, isCompact);

                }
            }
            else if (law == Laws.dtkv_rl || law == Laws.dtkv_eu)
            {
                // dtkv_rl and dtkv_eu share this switch. In the full titles, only
                // lawSettings.LawName can differ between them, because every citation here is "
                // Art.x " followed by LawName, with no paragraph sign.
                switch (number)
                {
                    case InfringementNumber.I1_Pause_not_made:
                        // Under dtkv_rl and dtkv_eu, this title never carries an article, even
                        // when isCompact is false.
                        return TextResources.GetText(1626, "Pausenschaltung nicht vorgenommen.");

                    // The daily-driving-time pair cites "Art.6". The home-base pair below cites
                    // "Art.6+8".
                    case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                        return TextResources.GetText(3096, "Überschreitung der Tageslenkzeit.") + (isCompact ? "" : " Art.6 " + lawSettings.LawName);

                    case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                    case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                        return TextResources.GetText(8514, "Überschreitung der Tageslenkzeit vor Wochenruhezeit am Heimstandort.") + (isCompact ? "" : " Art.6+8 " + lawSettings.LawName);

                    // The title comes from the same "15 + 30" format entry as dtkv. Only the
                    // citation differs.
                    case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                        string pauseString;
                        pauseString = "15 + 30";
                        return TextResources.GetText(7086, "Nichteinhalten der Lenkpausen von {0} Min. ({1} Min.).", 45, pauseString) + (isCompact ? "" : " Art.7 " + lawSettings.LawName);

                    // Continuous driving cites "Art.7", the same as the driving-break case.
                    case InfringementNumber.I7_Too_much_drive_without_pause:
                        return TextResources.GetText(3097, "Überschreitung der maximalen kontinuierlichen Lenkzeit.") + (isCompact ? "" : " Art.7 " + lawSettings.LawName);

                    // The three daily-rest numbers cite "Art.8".
                    case InfringementNumber.I6_Daily_rest_insufficient:
                    case InfringementNumber.I5_Too_many_short_weekly_rests:
                    case InfringementNumber.I9_Rest_too_short:
                        return TextResources.GetText(3098, "Unterschreitung der täglichen Ruhezeit innerhalb 24 Std.") + (isCompact ? "" : " Art.8 " + lawSettings.LawName);

                    // Weekly and two-week driving time cite "Art.6.2" and "Art.6.3", the same
                    // article numbers dtkv uses.
                    case InfringementNumber.I10_Exceeded_weekly_drive_time:
                        return TextResources.GetText(3099, "Überschreitung der Wochenlenkzeit.") + (isCompact ? "" : " Art.6.2 " + lawSettings.LawName);

                    case InfringementNumber.I11_Exceeded_double_week_drive_time:
                        return TextResources.GetText(3100, "Überschreitung der 2-Wochenlenkzeit.") + (isCompact ? "" : " Art.6.3 " + lawSettings.LawName);

                    // Week length cites "Art.8.5" here, while dtkv cites "Art.8.6" for the same
                    // number.
                    case InfringementNumber.I13_Exceeded_week_duration:
                        return TextResources.GetText(3102, "Überschreitung der Wochen-Länge von 144 Std.") + (isCompact ? "" : " Art.8.5 " + lawSettings.LawName);

                    case InfringementNumber.I8_Too_much_work_without_pause:
                    case InfringementNumber.I17_Work_pause_30_min_incomplete:
                    case InfringementNumber.I18_Work_pause_45_min_incomplete:
                        // The working-time cases below have no article reference under dtkv_rl and
                        // dtkv_eu, in either form.
                        return TextResources.GetText(1630, "Arbeitspause nicht eingehalten.");

                    // Weekly working time has no article in this branch. dtkv cites "Art.12" for
                    // it.
                    case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                        return TextResources.GetText(3101, "Überschreitung der Wochen-Arbeitszeit.");

                    // Daily working time uses the entry without the 10-hour figure, the same as
                    // towt and the EEC laws.
                    case InfringementNumber.I19_Work_time_in_day_exceeded:
                        return TextResources.GetText(3389, "Überschreiten der täglichen Arbeitszeit");

                    case InfringementNumber.I27_Week_average_exceeded:
                        return TextResources.GetText(6647, "Arbeitszeit-Wochendurchschnitt überschritten");

                    case InfringementNumber.I14_Week_rest_insufficient:
                    // Only this branch maps WochenRuhezeitNichteingehalten to the weekly-rest
                    // title. In the other branches it falls to their defaults.
                    case InfringementNumber.I30_Weekly_rest_insufficient:
                    // The three weekly-rest numbers all cite "Art.8.6".
                    case InfringementNumber.I16_Compensated_weekly_rest:
                        return TextResources.GetText(6214, "Unterschreitung der Wochenruhezeit von 24/45 Std.") + (isCompact ? "" : " Art.8.6 " + lawSettings.LawName);

                    // Team daily rest cites "Art.8.6c", the same as the passenger week-length case
                    // below.
                    case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                        return TextResources.GetText(3104, "Unterschreitung der täglichen Ruhezeit TEAM innerhalb 30 Std.") + (isCompact ? "" : " Art.8.6c " + lawSettings.LawName);

                    // This branch uses its own entry for the 288-hour title. Its wording names
                    // international passenger transport, while the dtkv entry does not.
                    case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                        return TextResources.GetText(7090, "Überschreitung der Wochen-Länge im int.Personenverkehr von 288 Std.") + (isCompact ? "" : " Art.8.6c " + lawSettings.LawName);

                    // The 69-hour weekly break cites "Art.8.6b", one letter apart from the
                    // week-length case above.
                    case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                        return TextResources.GetText(7091, "Unterschreitung der Wochenpause im int. Personenverkehr von 69 Std.") + (isCompact ? "" : " Art.8.6b " + lawSettings.LawName);

                    // Night driving cites "Art.8.6" with no letter, the same as the weekly-rest
                    // cases.
                    case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
                        return TextResources.GetText(7092, "Überschreitung der kontinuierlichen Nacht-Lenkzeit von 3 Std. im int. Personenverkehr") + (isCompact ? "" : " Art.8.6 " + lawSettings.LawName);

                    default:
                        // Numbers without a case here are passed to AdditonalTitles.
                        return AdditonalTitles(number, tariffName, isCompact);
                }
            }
                else if (law == Laws.at_bmvit)
            {
                // at_bmvit citations are literals with no LawName, and most end with a space. Its
                // default yields the generic numbered title, as towt does, so AdditonalTitles is
                // never called from this branch.
                switch (number)
                {
                    // The pause-switch title carries no article under at_bmvit.
                    case InfringementNumber.I1_Pause_not_made:
                        return TextResources.GetText(1626, "Pausenschaltung nicht vorgenommen.");
                    case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                        // The at_bmvit suffixes end with a space, so the full titles carry a
                        // trailing blank.
                        return TextResources.GetText(3096, "Überschreitung der Tageslenkzeit.") + (isCompact ? "" : " Art.5.1 ");
                    // The home-base pair combines the daily-driving article with "12.1".
                    case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                    case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                        return TextResources.GetText(8514, "Überschreitung der Tageslenkzeit vor Wochenruhezeit am Heimstandort.") + (isCompact ? "" : " Art.5.1+12.1 ");
                    // The driving-break title uses the same "15 + 30" format entry as dtkv and
                    // dtkv_rl.
                    case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                        string pauseString;
                        pauseString = "15 + 30";
                        return TextResources.GetText(7086, "Nichteinhalten der Lenkpausen von {0} Min. ({1} Min.).", 45, pauseString) + (isCompact ? "" : " Art.8.1-2 ");
                    // Continuous driving cites "Art.8.1-2", the same as the driving-break case
                    // above.
                    case InfringementNumber.I7_Too_much_drive_without_pause:
                        return TextResources.GetText(3097, "Überschreitung der maximalen kontinuierlichen Lenkzeit.") + (isCompact ? "" : " Art.8.1-2 ");
                    // The three daily-rest numbers cite "Art.9.1-4".
                    case InfringementNumber.I6_Daily_rest_insufficient:
                    case InfringementNumber.I5_Too_many_short_weekly_rests:
                    case InfringementNumber.I9_Rest_too_short:
                        return TextResources.GetText(3098, "Unterschreitung der täglichen Ruhezeit innerhalb 24 Std.") + (isCompact ? "" : " Art.9.1-4 ");
                    case InfringementNumber.I8_Too_much_work_without_pause:
                        // Under at_bmvit, only the first working-break number uses the general
                        // break title. Wieder and Dreimal have their own cases below, naming the
                        // 30-minute and 45-minute breaks.
                        return TextResources.GetText(1630, "Arbeitspause nicht eingehalten.") + (isCompact ? "" : " Art.8.3-4 ");
                    // Weekly and two-week driving time cite "Art.5.2" and "Art.5.3", following the
                    // "Art.5.1" of daily driving time.
                    case InfringementNumber.I10_Exceeded_weekly_drive_time:
                        return TextResources.GetText(3099, "Überschreitung der Wochenlenkzeit.") + (isCompact ? "" : " Art.5.2 ");
                    case InfringementNumber.I11_Exceeded_double_week_drive_time:
                        return TextResources.GetText(3100, "Überschreitung der 2-Wochenlenkzeit.") + (isCompact ? "" : " Art.5.3 ");
                    // Weekly working time cites "Art.6.1", and week length cites "Art.11.3".
                    case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                        return TextResources.GetText(3101, "Überschreitung der Wochen-Arbeitszeit.") + (isCompact ? "" : " Art.6.1 ");
                    case InfringementNumber.I13_Exceeded_week_duration:
                        return TextResources.GetText(3102, "Überschreitung der Wochen-Länge von 144 Std.") + (isCompact ? "" : " Art.11.3 ");
                    // Insufficient, compensated and international weekly rest share the
                    // "Art.11.1-8" citation.
                    case InfringementNumber.I14_Week_rest_insufficient:
                    case InfringementNumber.I16_Compensated_weekly_rest:
                    case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                        return TextResources.GetText(6214, "Unterschreitung der Wochenruhezeit von 24/45 Std.") + (isCompact ? "" : " Art.11.1-8 ");
                    // Unlike most at_bmvit suffixes, this one has no trailing space. Example: the
                    // full form ends exactly in "11c.1-2".
                    case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                        return TextResources.GetText(3104, "Unterschreitung der täglichen Ruhezeit TEAM innerhalb 30 Std.") + (isCompact ? "" : " Art.9.2,6+11c.1-2");
                    // This case and the next give separate titles for the two break lengths, which
                    // no other law does.
                    case InfringementNumber.I17_Work_pause_30_min_incomplete:
                        // The 30-minute break title cites the same "Art.8.3-4" as the general
                        // break case, but without the trailing space.
                        return TextResources.GetText(7093, "Arbeitspause von 30 Min. innerhalb bis zu 9 Std. Arbeitszeit nicht eingehalten.") + (isCompact ? "" : " Art.8.3-4");
                    case InfringementNumber.I18_Work_pause_45_min_incomplete:
                        return TextResources.GetText(7094, "Arbeitspause von 45 Min. innerhalb über 9 Std. Arbeitszeit nicht eingehalten.") + (isCompact ? "" : " Art.8.3-4");
                    // Daily working time carries no article under at_bmvit.
                    case InfringementNumber.I19_Work_time_in_day_exceeded:
                        return TextResources.GetText(3389, "Überschreiten der täglichen Arbeitszeit");
                    // The 288-hour and 69-hour passenger cases both cite "Art.11a.1,3". Their
                    // wording refers to cross-border round trips, not to passenger transport in
                    // general.
                    case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                        return TextResources.GetText(7095, "Überschreitung der Wochen-Länge bei grenzüberschreitenden Rundfahrten von 288 Std.") + (isCompact ? "" : " Art.11a.1,3 ");
                    case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                        return TextResources.GetText(7096, "Unterschreitung der Wochenpause bei grenzüberschreitenden Rundfahrten von 69 Std.") + (isCompact ? "" : " Art.11a.1,3 ");
                    case InfringementNumber.I27_Week_average_exceeded:
                        // The weekly-average article comes from LocalArticleText, as in the dtkv
                        // branch.
                        return TextResources.GetText(7199, "Arbeitszeit Wochendurchschnitt überschritten.") + (isCompact ? "" : " " + LocalArticleText(lawSettings, number));
                    // Card withdrawal cites "Art.14b.2". The country-entry cases below cite plain
                    // "Art.14b".
                    case InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period:
                        return TextResources.GetText(8612, "Unberechtigte Kartenentnahme vor dem Ende der täglichen Arbeitszeit") + (isCompact ? "" : " Art.14b.2 ");
                    // Night driving cites "Art.11a.2", next to the round-trip cases above.
                    case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
                        return TextResources.GetText(7097, "Überschreitung der kontinuierlichen Nacht-Lenkzeit von 3 Std. bei grenzüberschreitenden Rundfahrten") + (isCompact ? "" : " Art.11a.2 ");
                    case InfringementNumber.I24_Country_entry_different_from_gps_position:
                        // The at_bmvit GNSS title uses a different resource from towt and the EEC
                        // laws, and leaves out the hint about operating the tachograph wrongly.
                        return TextResources.GetText(8222, "Landeingabe stimmt nicht mit der GNSS Position überein.") + (isCompact ? "" : " Art.14b");
                    // Missing country entries at shift start and end cite "Art.14b" without a
                    // subsection.
                    case InfringementNumber.I31_Country_entry_shift_start_missing:
                        return TextResources.GetText(8594, "Landeingabe am Arbeitsbeginn nicht vorhanden") + (isCompact ? "" : " Art.14b");
                    case InfringementNumber.I32_Country_entry_shift_end_missing:
                        return TextResources.GetText(8595, "Landeingabe am Arbeitsende nicht vorhanden") + (isCompact ? "" : " Art.14b");
                    // Vehicle check and the two manual-entry numbers carry no article under
                    // at_bmvit.
                    case InfringementNumber.I33_Vehicle_check_before_departure_missing:
                        return TextResources.GetText(5521, "Prüfung des Fahrzeugs vor Abfahrt nicht als Arbeitszeit aufgezeichnet");
                    case InfringementNumber.I34_Manual_tachograph_entry_missing:
                        return TextResources.GetText(5533, "Manuelle Tachographen-Nachträge nicht vorhanden");
                    case InfringementNumber.I35_Manual_tachograph_entry_missing_possible_old_TG_version:
                        return TextResources.GetText(8134, "Manuelle Tachographen-Nachträge fehlen möglicherweise, alte Tachografenversion");
                    case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
                        // The at_bmvit title for the border-crossing entry uses its own resource,
                        // with wording that differs from the other laws.
                        return TextResources.GetText(8470, "Landeingabe beim Überqueren der Landesgrenze nicht gemacht") + (isCompact ? "" : " Art.14b.1");
                    // at_bmvit uses the same night-work entry as towt, not the one used by the EEC
                    // and all/jmlo branches.
                    case InfringementNumber.I36_Night_worktime_exceeded:
                        return TextResources.GetText(6576, "Zulässige Arbeitszeit bei Nachtarbeit überschritten.");
                    // I47 has a case only in this branch. Under the other laws it goes to a
                    // default, which means a numbered title, AdditonalTitles or an empty string.
                    case InfringementNumber.I47_Ferry_symbol_entered_too_late:
                        return TextResources.GetText(8596, "Fähre / Zug Ende Symbol fehlt oder ist zu spät eingegeben") + (isCompact ? "" : " Art.14b.1");



                    default:
                        // Numbers without an at_bmvit case show the generic numbered title and do
                        // not reach AdditonalTitles.
                        return TextResources.GetText(1738, "Übertretung Nr. {0}", number);

                }
            }
            else if (law == Laws.all || law == Laws.jmlo)
            {
                // The all and jmlo branches use short topic titles. Full titles put the article in
                // parentheses, and most articles come from LocalArticleText.
                switch (number)
                {
                    // Only the pause-switch title is returned bare in this branch. Most other
                    // cases wrap their article in parentheses.
                    case InfringementNumber.I1_Pause_not_made:
                        return TextResources.GetText(1626, "Pausenschaltung nicht vorgenommen.");
                    case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                        // Example: with isCompact false the result is "Tägliche Lenkzeit (", then
                        // the LocalArticleText result, then ")". If that helper returns an empty
                        // string, the full form ends in " ()".
                        return TextResources.GetText(7989, "Tägliche Lenkzeit") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");
                    case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                    case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                        // This home-base title uses its own resource entry, not the one used by
                        // dtkv, at_bmvit or the final switch.
                        return TextResources.GetText(8517, "Tageslenkzeit vor der Wochenruhezeit am Heimstandort") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");

                    case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                    case InfringementNumber.I7_Too_much_drive_without_pause:
                        // Both the break-not-taken and continuous-driving cases show the same
                        // topic title and look up the article by their own number.
                        return TextResources.GetText(7735, "Lenkpausen") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");
                    case InfringementNumber.I6_Daily_rest_insufficient:
                    case InfringementNumber.I5_Too_many_short_weekly_rests:
                    case InfringementNumber.I9_Rest_too_short:
                        // The article is always looked up with TaeglicheRuhezeitDreimal, so all
                        // three daily-rest numbers cite the same article.
                        return TextResources.GetText(7990, "Tägliche Ruhezeit") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, InfringementNumber.I9_Rest_too_short) + ")");

                    case InfringementNumber.I8_Too_much_work_without_pause:
                    case InfringementNumber.I17_Work_pause_30_min_incomplete:
                    case InfringementNumber.I18_Work_pause_45_min_incomplete:
                        // The article is always looked up with
                        // ArbeitspausenNichteingehaltenDreimal, so all three working-break numbers
                        // share one article.
                        return TextResources.GetText(6198, "Arbeitspausen") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, InfringementNumber.I18_Work_pause_45_min_incomplete) + ")");

                    // Weekly driving time looks up its article by its own number, as most cases in
                    // this branch do.
                    case InfringementNumber.I10_Exceeded_weekly_drive_time:
                        return TextResources.GetText(7991, "Wöchentliche Höchstlenkzeit") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");

                    // The two-week total driving time gets a topic title here, not the breach
                    // wording the other branches use.
                    case InfringementNumber.I11_Exceeded_double_week_drive_time:
                        return TextResources.GetText(7992, "Gesamtlenkzeit zweier aufeinander folgenden Wochen") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");

                    // Weekly working time and the weekly average get separate topic titles, and
                    // each looks up its article by its own number.
                    case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                        return TextResources.GetText(7993, "Wöchentliche Höchstarbeitszeit") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");
                    case InfringementNumber.I27_Week_average_exceeded:
                        return TextResources.GetText(7994, "Wöchentliche durschnittliche Höchstarbeitszeit") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");

                    // Week length and the 69-hour passenger weekly rest are both titled as
                    // weekly-rest topics: after six 24-hour periods and after 12 daily driving
                    // periods.
                    case InfringementNumber.I13_Exceeded_week_duration:
                        return TextResources.GetText(7995, "Wöchentliche Ruhezeit nach sechs 24-Stunden-Zeiträumen") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");
                    case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                        return TextResources.GetText(7996, "Wöchentliche Ruhezeit nach 12 Tageslenkzeiten") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");

                    // I30 and I37 have no case here, so under all and jmlo they reach the default
                    // and return an empty string.
                    case InfringementNumber.I14_Week_rest_insufficient:
                    case InfringementNumber.I16_Compensated_weekly_rest:
                        return TextResources.GetText(6298, "Wöchentliche Ruhezeit") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");
                    case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                        // This citation is written out here and not taken from LocalArticleText.
                        return TextResources.GetText(7997, "Wöchentliche Ruhezeit im grenzüberschreitenden Personenverkehr") + (isCompact ? "" : " (Art.1.2 i.V.m.EU(VO)561 8.6a)");
                    // Team daily rest is titled as daily rest for multi-driver operation, with its
                    // article looked up by number.
                    case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                        return TextResources.GetText(7998, "Tägliche Ruhezeit Mehrfahrerbetrieb") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");
                    case InfringementNumber.I19_Work_time_in_day_exceeded:
                    case InfringementNumber.I20_Rest_after_work_day_incomplete:
                        // These two numbers show a dash under all and jmlo, and isCompact has no
                        // effect.
                        return "-";

                    // Night driving in international passenger transport is titled as a break
                    // topic and looks up its article by number.
                    case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
                        return TextResources.GetText(7999, "Nacht Lenkpausen im grenzüberschreitenden Personenverkehr") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");

                    case InfringementNumber.I28_Drive_pauses_insufficient:
                        // The space is added before the compact check, so the compact title ends
                        // with a blank. The full title gets two spaces before the parenthesis.
                        return TextResources.GetText(7948, "Unterschreitung der Lenkpausen im Linienbetrieb.") + " " + (isCompact ? "" : " (Art.6)");

                    // The GNSS mismatch uses the same shorter resource entry as at_bmvit, without
                    // the hint about operating the tachograph wrongly.
                    case InfringementNumber.I24_Country_entry_different_from_gps_position:
                        return TextResources.GetText(8222, "Landeingabe stimmt nicht mit der GNSS Position überein.") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");
                    // The shift-start and shift-end country entries use their own resource entries
                    // here, worded as tachograph operation, not the entries the other branches
                    // share.
                    case InfringementNumber.I31_Country_entry_shift_start_missing:
                        return TextResources.GetText(8125, "Bedienen des Fahrtenschreibers Landeingabe am Schichtbrginn nicht vorhanden") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");
                    case InfringementNumber.I32_Country_entry_shift_end_missing:
                        return TextResources.GetText(8126, "Bedienen des Fahrtenschreibers Landeingabe am Schichtende nicht vorhanden") + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");
                    case InfringementNumber.I33_Vehicle_check_before_departure_missing:
                    case InfringementNumber.I34_Manual_tachograph_entry_missing:
                    case InfringementNumber.I35_Manual_tachograph_entry_missing_possible_old_TG_version:
                        // This title is a literal and not looked up in the localisation resources,
                        // so it is never translated. All three manual-record numbers share it.
                        return "Bedienen des Fahrtenschreibers Handaufzeichnungen" + (isCompact ? "" : " (" + LocalArticleText(lawSettings, number) + ")");
                    // Night work cites a fixed directive reference instead of calling
                    // LocalArticleText.
                    case InfringementNumber.I36_Night_worktime_exceeded:
                        return TextResources.GetText(6577, "Zulässige Arbeitszeit bei Nachtarbeit überschritten") + (isCompact ? "" : " (Art.10 i.V.m. RL(EG) 2002/15 EG)");
                    // Here, unlike most cases, the two forms of card withdrawal differ in resource
                    // entry and not only in suffix.
                    case InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period:
                        if (isCompact)
                            return TextResources.GetText(8612, "Unberechtigte Kartenentnahme vor dem Ende der täglichen Arbeitszeit");
                        // The full form here is a separate resource that already contains its
                        // article text. It is not the compact text with a suffix added.
                        return TextResources.GetText(8614, "Unberechtigte Kartenentnahme vor dem Ende der täglichen Arbeitszeit. Art 14b.2 i.V.m. VO(EG) 165 Art. 34.1 ");


                    default:
                        // Numbers without a case here return an empty string under all and jmlo,
                        // unlike the other branches, which show a numbered title or call
                        // AdditonalTitles.
                        return "";

                }

            }
            // Every law without a branch of its own arrives here, including the dvr variants. Most
            // cases add a space before the isCompact check, so the compact titles end with a
            // blank.
            switch (number)
            {
                // The pause-switch title here has no appended space, so its compact and full forms
                // are identical and have no trailing blank.
                case InfringementNumber.I1_Pause_not_made:
                    return TextResources.GetText(1626, "Pausenschaltung nicht vorgenommen.");
                case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                    // The space sits inside the conditional here, so the compact form has no
                    // trailing blank. Most cases below put the space outside and get one.
                    return TextResources.GetText(7989, "Tägliche Lenkzeit") + (isCompact ? "" : " " + LocalArticleText(lawSettings, number));
                case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                    // This home-base title uses yet another resource entry, different from the
                    // ones used by towt, dtkv and at_bmvit and by all/jmlo.
                    return TextResources.GetText(8518, "Überschreitung der Tageslenkzeit vor der Wochenruhezeit am Heimstandort.") + " " + (isCompact ? "" : LocalArticleText(lawSettings, number));

                case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                    string pauseString;
                    pauseString = "15 + 30";
                    // This format entry differs from dtkv's by placing "Min." after the
                    // parenthesis. Example: with isCompact true, the title ends with the formatted
                    // text followed by a single space, since the article is left out.
                    return TextResources.GetText(6213, "Nichteinhalten der Lenkpausen von {0} Min. ({1}) Min.", 45, pauseString) + " " + (isCompact ? "" : LocalArticleText(lawSettings, number));
                case InfringementNumber.I7_Too_much_drive_without_pause:
                    // Continuous driving looks up its article by its own number, unlike the
                    // daily-rest and break groups below, whose lookups are fixed to one number.
                    return TextResources.GetText(3097, "Überschreitung der maximalen kontinuierlichen Lenkzeit.") + " " + (isCompact ? "" : LocalArticleText(lawSettings, number));

                case InfringementNumber.I6_Daily_rest_insufficient:
                case InfringementNumber.I5_Too_many_short_weekly_rests:
                case InfringementNumber.I9_Rest_too_short:
                    // As in the all/jmlo branch, the article is fixed to TaeglicheRuhezeitDreimal
                    // for all three daily-rest numbers.
                    return TextResources.GetText(3098, "Unterschreitung der täglichen Ruhezeit innerhalb 24 Std.") + " " + (isCompact ? "" : LocalArticleText(lawSettings, InfringementNumber.I9_Rest_too_short));

                case InfringementNumber.I8_Too_much_work_without_pause:
                case InfringementNumber.I17_Work_pause_30_min_incomplete:
                case InfringementNumber.I18_Work_pause_45_min_incomplete:
                    // The article is fixed to ArbeitspausenNichteingehaltenDreimal for all three
                    // working-break numbers.
                    return TextResources.GetText(1630, "Arbeitspause nicht eingehalten.") + " " + (isCompact ? "" : LocalArticleText(lawSettings, InfringementNumber.I18_Work_pause_45_min_incomplete));

                // Weekly and two-week driving time look up their articles by their own numbers.
                case InfringementNumber.I10_Exceeded_weekly_drive_time:
                    return TextResources.GetText(3099, "Überschreitung der Wochenlenkzeit.") + " " + (isCompact ? "" : LocalArticleText(lawSettings, number));

                case InfringementNumber.I11_Exceeded_double_week_drive_time:
                    return TextResources.GetText(3100, "Überschreitung der 2-Wochenlenkzeit.") + " " + (isCompact ? "" : LocalArticleText(lawSettings, number));

                // Weekly working time and week length follow the same pattern: shared text, a
                // space, then the looked-up article only in the full form.
                case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                    return TextResources.GetText(3101, "Überschreitung der Wochen-Arbeitszeit.") + " " + (isCompact ? "" : LocalArticleText(lawSettings, number));

                case InfringementNumber.I13_Exceeded_week_duration:
                    return TextResources.GetText(3102, "Überschreitung der Wochen-Länge von 144 Std.") + " " + (isCompact ? "" : LocalArticleText(lawSettings, number));

                case InfringementNumber.I14_Week_rest_insufficient:
                case InfringementNumber.I16_Compensated_weekly_rest:
                case InfringementNumber.I30_Weekly_rest_insufficient:
                case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                    // The three dvr laws all cite lawSettings.LawName and not LocalArticleText.
                    // Every other law reaching this switch gets the 24/45-hour text with a
                    // looked-up article.
                    if (law == Laws.dvr)
                        return TextResources.GetText(6347, "Unterschreitung der Wochenruhezeit") + " " + (isCompact ? "" : lawSettings.LawName);
                    if (law == Laws.dvr_rl)
                        return TextResources.GetText(6347, "Unterschreitung der Wochenruhezeit") + " " + (isCompact ? "" : lawSettings.LawName);
                    if (law == Laws.dvr_eu)
                        return TextResources.GetText(6347, "Unterschreitung der Wochenruhezeit") + " " + (isCompact ? "" : lawSettings.LawName);

                    else
                        return TextResources.GetText(6214, "Unterschreitung der Wochenruhezeit von 24/45 Std.") + " " + (isCompact ? "" : LocalArticleText(lawSettings, number));
                case InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period:
                    // This case has no space before the isCompact check, so its compact title has
                    // no trailing blank.
                    return TextResources.GetText(8612, "Unberechtigte Kartenentnahme vor dem Ende der täglichen Arbeitszeit") + (isCompact ? "" : " Art.34.1 " + TextResources.GetText(8890, "VO(EU) 165/2014"));

                // Team daily rest looks up its article by its own number.
                case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                    return TextResources.GetText(3104, "Unterschreitung der täglichen Ruhezeit TEAM innerhalb 30 Std.") + " " + (isCompact ? "" : LocalArticleText(lawSettings, number));
                // Daily working time uses the 10-hour entry here, the same as de and dtkv.
                case InfringementNumber.I19_Work_time_in_day_exceeded:
                    return TextResources.GetText(6215, "Überschreiten der täglichen Arbeitszeit von 10 Std.") + " " + (isCompact ? "" : LocalArticleText(lawSettings, number));
                // Rest after the working day uses an entry whose wording ends with a period,
                // unlike the entry de and dtkv use for the same number.
                case InfringementNumber.I20_Rest_after_work_day_incomplete:
                    return TextResources.GetText(6216, "Ruhezeit von 10 Std. nach der täglichen Arbeitszeit unterschritten.") + " " + (isCompact ? "" : LocalArticleText(lawSettings, number));
                case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                    // The three international cases below cite a fixed article instead of looking
                    // one up.
                    return TextResources.GetText(7098, "Überschreitung der Wochen-Länge im grenzüberschreitenden Personenverkehr von 288 Std.") + (isCompact ? "" : " Art. 8.6a");
                // The 69-hour passenger weekly break shares the fixed "Art. 8.6a" citation with
                // the week-length case above.
                case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                    return TextResources.GetText(7099, "Unterschreitung der Wochenpause im grenzüberschreitenden Personenverkehr von 69 Std.") + (isCompact ? "" : " Art. 8.6a");
                // The weekly average looks up its article, unlike the three international cases
                // around it.
                case InfringementNumber.I27_Week_average_exceeded:
                    return TextResources.GetText(7199, "Arbeitszeit Wochendurchschnitt überschritten.") + " " + (isCompact ? "" : LocalArticleText(lawSettings, number));
                // Night driving also cites the fixed "Art. 8.6a", and it has no space before the
                // conditional.
                case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
                    return TextResources.GetText(7100, "Überschreitung der kontinuierlichen Nacht-Lenkzeit von 3 Std. im grenzüberschreitenden Personenverkehr.") + (isCompact ? "" : " Art. 8.6a");

                case InfringementNumber.I28_Drive_pauses_insufficient:
                    // This and the next case cite different subsections of the same fixed act
                    // name.
                    return TextResources.GetText(7101, "Unterschreitung der Lenkpausen im Linienbetrieb von 1/6 der Lenkzeit.") + (isCompact ? "" : " §1(3.2) FPersV");

                // I29 uses the same resource entry as the towt branch, but cites subsection 3.1
                // where towt cites "§1(3)".
                case InfringementNumber.I29_Drive_pause_insufficient:
                    return TextResources.GetText(8960, "Nichteinhalten der Lenkpausen im Linenverkehr") + (isCompact ? "" : " §1(3.1) FPersV");

                default:
                    // Numbers without a case in this shared switch are passed to AdditonalTitles
                    // along with tariffName.
                    return AdditonalTitles(number, tariffName, isCompact);

            }
        }
    }
}
