/*
 * Turns a legal framework and an infringement number into the citation text shown for that
 * infringement. The method switches first on lawSettings.Law and then, inside each framework's
 * block, on the infringement number. Each case returns a TextResources.GetText lookup (a numeric
 * id plus a literal), a fixed literal, lawSettings.LawName, or several of these joined by spaces.
 * Numbers a block does not list go to that block's default, which is a numbered text, "-",
 * CommonInfringementArticle with the tariff name, or CommonInfringementArticleSwiss. The three
 * Czech laws are handed to ArticleSpecialWorkLaw, and a Law value with no case reaches the final
 * generic text.
 */
using GaltaFen.DataContract.Infringements;
using DradeVik.Resources;
using GaltaFen.DataContract;

namespace TachoPlus.Infringements
{
    public static partial class InfractionTexts
    {
        /// <summary>
        /// Returns the legal citation shown for one infringement under the framework in
        /// lawSettings.Law. Each framework has its own switch, and every case returns, so control
        /// never falls from one law block into the next. A Law value with no case here reaches the
        /// final return and gets a "not defined" text naming the infringement number.
        /// </summary>
        public static string LocalArticleText(LawSettings lawSettings, InfringementNumber number)
        {
            // Captured once so the fallback helpers get the tariff catalogue name; the EC561 block
            // instead reads lawSettings.TariffName directly in its tariff checks.
            string TariffName = lawSettings.TariffName;
            // When a new Laws value is added, it must get its own case here. Otherwise it silently
            // falls through to the generic "not defined" message at the end of the method.
            switch (lawSettings.Law)
            {
                // In this framework the law's own name comes from lawSettings.LawName and is
                // appended after the article number, so one table serves any law whose name is
                // configured.
                case Laws.EuEx:
                    {
                        // Unlisted numbers here use a numbered text that includes the infringement
                        // value. They do not go to the shared fallback that the EC561 and German
                        // blocks use.
                        switch (number)
                        {
                            // An empty string means nothing is shown. NOT_TESTED1 gets "--"
                            // instead, so the display can tell "no infringement" apart from "not
                            // tested".
                            case InfringementNumber.I0_NoInfri:
                                // Every block that lists I0_NoInfri returns this same empty
                                // string. WorkingTimeAct has no case for it, and the Czech laws
                                // are delegated, so under those frameworks the text comes from
                                // another method.
                                return "";
                            case InfringementNumber.NOT_TESTED1:
                                return "--";

                            // GetText takes a resource id plus a fallback literal. The same id
                            // must keep the same literal wherever it appears, because that literal
                            // is what is shown when the store has no entry for the id.
                            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                            // I2 and I3 share one section and resource 8891, so daily driving time
                            // and extended daily driving time show the same citation here. I45 and
                            // I46 have no case in this block and reach the numbered default, while
                            // most other blocks give them a driving-time article.
                            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                                // LawName follows a single space. If LawName is null, C# string
                                // concatenation treats it as empty, so the citation ends with that
                                // space. The same holds for every LawName suffix in this block,
                                // e.g. "Art. 6.1 " when both lookups return their literals and no
                                // name is configured.
                                return TextResources.GetText(8891, "Art. 6.1") + " " + lawSettings.LawName;
                            case InfringementNumber.I1_Pause_not_made:
                                // I1 and I4 are separate labels that return the same expression.
                                // The EU 561 block also uses resource 8892 for I4, but there it is
                                // followed by the 8902 regulation name instead of LawName.
                                return TextResources.GetText(8892, "Art. 7.1,2") + " " + lawSettings.LawName;
                            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                                return TextResources.GetText(8892, "Art. 7.1,2") + " " + lawSettings.LawName;
                            case InfringementNumber.I6_Daily_rest_insufficient:
                                // I6, I5, I9 and I10 all resolve to resource 8893 with the same
                                // literal, so four different infringements show one identical
                                // citation under this framework.
                                return TextResources.GetText(8893, "Art. 8.1") + " " + lawSettings.LawName;
                            case InfringementNumber.I5_Too_many_short_weekly_rests:
                                return TextResources.GetText(8893, "Art. 8.1") + " " + lawSettings.LawName;
                            // The working-break cases cite the German working-time act directly,
                            // with no LawName suffix, even though the rest of this block cites the
                            // configured law.
                            case InfringementNumber.I8_Too_much_work_without_pause:
                                return TextResources.GetText(8894, "§ 4, 22 ArbZG");
                            case InfringementNumber.I9_Rest_too_short:
                                // I9, a short rest, is grouped with the daily-rest article rather
                                // than given its own resource.
                                return TextResources.GetText(8893, "Art. 8.1") + " " + lawSettings.LawName;
                            // Weekly driving time reuses resource 8893, the same id as the
                            // daily-rest cases. Any change to 8893 changes both texts.
                            case InfringementNumber.I10_Exceeded_weekly_drive_time:
                                return TextResources.GetText(8893, "Art. 8.1") + " " + lawSettings.LawName;
                            case InfringementNumber.I11_Exceeded_double_week_drive_time:
                                // Here resource 8895 belongs to I11, the double-week driving time,
                                // while the EU 561 block uses the same id for I10, the weekly
                                // driving time. A translation entered for 8895 therefore appears
                                // on different infringements in the two frameworks.
                                return TextResources.GetText(8895, "Art. 6.2") + " " + lawSettings.LawName;
                            // Resource 3396 is used only here, and no LawName is appended.
                            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                                return TextResources.GetText(3396, "ArbZG (DE)");
                            case InfringementNumber.I30_Weekly_rest_insufficient:
                                // I30 and I14 both use 8896, so the two weekly-rest infringements
                                // display the same citation in this block.
                                return TextResources.GetText(8896, "Art. 8.6") + " " + lawSettings.LawName;
                            case InfringementNumber.I14_Week_rest_insufficient:
                                return TextResources.GetText(8896, "Art. 8.6") + " " + lawSettings.LawName;
                            case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                                // Resource 8897 is used only by this case in the whole method.
                                return TextResources.GetText(8897, "Art. 8.5") + " " + lawSettings.LawName;
                            case InfringementNumber.I17_Work_pause_30_min_incomplete:
                                return TextResources.GetText(8894, "§ 4, 22 ArbZG");
                            case InfringementNumber.I18_Work_pause_45_min_incomplete:
                                return TextResources.GetText(8894, "§ 4, 22 ArbZG");
                            case InfringementNumber.I19_Work_time_in_day_exceeded:
                                // I19 uses resource 8925 with no LawName, as I8, I17 and I18 do
                                // with 8894. Both German blocks return the same 8925 text for I19,
                                // so this framework and those blocks match for daily working time.
                                return TextResources.GetText(8925, "§ 3, 22 ArbZG");
                            case InfringementNumber.I21_Speed_infringement:
                                // I21, I22 and I23 return the same 2277 text in each block that
                                // lists them, with no law suffix. The AETR block and the Swiss ARV
                                // blocks have no case for them, so there they get "-" or the Swiss
                                // fallback instead.
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.I22_Tachograph_error:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.I23_Tachograph_event:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");

                            // All listed recording errors share one citation. RECORDING_ERROR_18
                            // and 19 are not listed and so reach the default text.
                            case InfringementNumber.I50_Tachodisk_error_general:
                            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                            case InfringementNumber.I52_Tachodisk_driver_first_name_missing:
                            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                            case InfringementNumber.I54_Tachodisk_arrival_place_missing:
                            case InfringementNumber.I55_Tachodisk_departure_time_missing:
                            case InfringementNumber.I56_Tachodisk_arrival_time_missing:
                            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                            case InfringementNumber.I58_Tachodisk_end_km_missing:
                            case InfringementNumber.I59_Tachodisk_start_km_missing:
                            case InfringementNumber.I60_Tachodisk_total_km_missing:
                            case InfringementNumber.I61_Tachodisk_damaged:
                            case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                            case InfringementNumber.I65_Tachodisk_not_present:
                            case InfringementNumber.I66_Custom_tachodisk_fault:
                                // The seventeen labels I50 through I66 end here with resource 8899
                                // and LawName. I67 and I68 are not among them, so they fall to the
                                // numbered default below, as do the recording-gap and
                                // card-not-inserted numbers.
                                return TextResources.GetText(8899, "Art. 17") + " " + lawSettings.LawName;

                            // Besides I67 and I68, this default also receives I7, I16, I20, I34,
                            // I36, I37, I45, I46 and every other number not listed above. Each
                            // gets the 1388 text followed by a space and LawName.
                            default:
                                // The {0} placeholder is filled with the enum value, so the user
                                // still sees which infringement had no mapped article.
                                return TextResources.GetText(1388, "Übertretung Nr, {0}", number) + " " + lawSettings.LawName;
                        }
                    }
                // AETRAusnahme is handled by the same table as AETR, so both show identical texts.
                case Laws.AETR:
                case Laws.AETRAusnahme:
                    {
                        // No law name is appended in this block. The framework is written into
                        // each literal, and working time (I8, I12, I17 to I20) and tachograph
                        // reports (I21 to I23) have no case here, so all of them return "-".
                        switch (number)
                        {
                            case InfringementNumber.I0_NoInfri:
                                return "";
                            case InfringementNumber.NOT_TESTED1:
                                return "--";

                            // The daily-driving-time cases, including both exception variants,
                            // resolve to resource 8522 rather than an AETR article. The extended
                            // case below does use the AETR article.
                            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                            case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                            case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                                return TextResources.GetText(8522, "Art. 12 EU/VO 561/2006");
                            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                                // Only I3 uses 3291. I2, which shares I3's citation in most other
                                // blocks, goes to the regulation article 8522 above instead.
                                return TextResources.GetText(3291, "Art. 6.1 AETR");
                            case InfringementNumber.I1_Pause_not_made:
                                // I1 and I4 both map to 3292, the same pairing of the two break
                                // infringements that EuEx gives to 8892.
                                return TextResources.GetText(3292, "Art. 7.1,2 AETR");
                            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                                return TextResources.GetText(3292, "Art. 7.1,2 AETR");
                            case InfringementNumber.I6_Daily_rest_insufficient:
                                // Resource 3293 serves four infringements here (I6, I5, I9 and
                                // I10), the same grouping that EuEx gives to 8893.
                                return TextResources.GetText(3293, "Art. 8.1 AETR");
                            case InfringementNumber.I5_Too_many_short_weekly_rests:
                                return TextResources.GetText(3293, "Art. 8.1 AETR");
                            case InfringementNumber.I9_Rest_too_short:
                                return TextResources.GetText(3293, "Art. 8.1 AETR");
                            case InfringementNumber.I10_Exceeded_weekly_drive_time:
                                return TextResources.GetText(3293, "Art. 8.1 AETR");
                            case InfringementNumber.I11_Exceeded_double_week_drive_time:
                                // I11 is the only case on 3294. Weekly driving time I10 is grouped
                                // with the rest cases on 3293 rather than with I11.
                                return TextResources.GetText(3294, "Art. 6.2 AETR");
                            case InfringementNumber.I30_Weekly_rest_insufficient:
                                // I30 and I14 share 3296. Team daily rest I15 has its own id,
                                // 3297, on the next case.
                                return TextResources.GetText(3296, "Art. 8.6 AETR");
                            case InfringementNumber.I14_Week_rest_insufficient:
                                return TextResources.GetText(3296, "Art. 8.6 AETR");
                            case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                                return TextResources.GetText(3297, "Art. 8.5 AETR");

                            // Missing manual entries, recording gaps, card-not-inserted cases and
                            // most recording errors all map to one annex article.
                            // RECORDING_ERROR_18 is left out and gets "-".
                            case InfringementNumber.I34_Manual_tachograph_entry_missing:
                            case InfringementNumber.RECORDING_GAP_1:
                            case InfringementNumber.RECORDING_GAP_2:
                            case InfringementNumber.CARD_NOT_INSERTED_1:
                            case InfringementNumber.CARD_NOT_INSERTED_2:
                            case InfringementNumber.CARD_NOT_INSERTED_3:
                            case InfringementNumber.I50_Tachodisk_error_general:
                            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                            case InfringementNumber.I52_Tachodisk_driver_first_name_missing:
                            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                            case InfringementNumber.I54_Tachodisk_arrival_place_missing:
                            case InfringementNumber.I55_Tachodisk_departure_time_missing:
                            case InfringementNumber.I56_Tachodisk_arrival_time_missing:
                            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                            case InfringementNumber.I58_Tachodisk_end_km_missing:
                            case InfringementNumber.I59_Tachodisk_start_km_missing:
                            case InfringementNumber.I60_Tachodisk_total_km_missing:
                            case InfringementNumber.I61_Tachodisk_damaged:
                            case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                            case InfringementNumber.I65_Tachodisk_not_present:
                            case InfringementNumber.I66_Custom_tachodisk_fault:
                            case InfringementNumber.I68_Tachograph_disk_incorrect:
                                // The group lists I34, both recording gaps, the three
                                // card-not-inserted numbers, I50 through I66 and I68, twenty-four
                                // labels in all. I67 is absent and so returns "-" from the default
                                // below.
                                return TextResources.GetText(8900, "Art. 12 AETR Anhang");
                            // "-" is the marker for a case that has no article under this
                            // framework. Unlike the numbered text in the EuEx block, it does not
                            // reveal the infringement number.
                            default:
                                return "-";
                        }
                    }
                // Citations here are built from the configured LawName with fixed section numbers,
                // which are not localised. Only the directive and tachograph texts come from the
                // store.
                case Laws.WorkingTimeAct:
                    {
                        // This block has no case for I0_NoInfri or NOT_TESTED1, so whatever
                        // CommonInfringementArticle returns for them is shown, not the "" and "--"
                        // markers of the other blocks. The driving-time and rest infringements
                        // likewise all go to that fallback.
                        switch (number)
                        {
                            case InfringementNumber.I8_Too_much_work_without_pause:
                                // Worked example: with LawName "ArbZG" this returns "§ 4 ArbZG".
                                // With a null LawName it returns "§ 4 " with a trailing space,
                                // because the null concatenates as empty.
                                return "§ 4 " + lawSettings.LawName;
                            // Weekly working time cites the EU directive instead of a section of
                            // LawName.
                            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                                return TextResources.GetText(1612, "RL 2002/15/EG");
                            case InfringementNumber.I17_Work_pause_30_min_incomplete:
                                // I17 and I18 repeat the I8 expression as separate labels, so all
                                // three working-break infringements show the same § 4 text under
                                // this framework.
                                return "§ 4 " + lawSettings.LawName;
                            case InfringementNumber.I18_Work_pause_45_min_incomplete:
                                return "§ 4 " + lawSettings.LawName;
                            case InfringementNumber.I19_Work_time_in_day_exceeded:
                                // The literal prefix ends in a space so that it joins to LawName.
                                // For example, LawName "ArbZG" gives "§ 3, 22 ArbZG", the same
                                // wording as the 8925 literal the German blocks return for I19.
                                return "§ 3, 22 " + lawSettings.LawName;
                            case InfringementNumber.I20_Rest_after_work_day_incomplete:
                                // I20 gets § 5 here. Under the EU 561 block's Germany tariff the
                                // same infringement returns a § 4 text, and the German blocks send
                                // it to the shared fallback.
                                return "§ 5 " + lawSettings.LawName;
                            case InfringementNumber.I21_Speed_infringement:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.I22_Tachograph_error:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.I23_Tachograph_event:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.I36_Night_worktime_exceeded:
                                // Example: LawName "ArbZG" gives "§ 21a.4 + 22 ArbZG". This is a
                                // different form from the "§ 21a, 22 ArbZG" text that the EU 561
                                // and German blocks return for I36.
                                return "§ 21a.4 + 22 " + lawSettings.LawName;
                            // Numbers not listed go to the shared fallback, which receives the
                            // tariff name. Its result can therefore depend on the catalogue.
                            default:
                                return CommonInfringementArticle(number, TariffName);
                        }
                    }
                // The three Czech variants are handled by a separate method. The last argument
                // picks the version: 1 for Czech1_1_2007, 2 for Czech1_7_2008, 3 for
                // Czech1_9_2008.
                case Laws.Czech1_1_2007:
                    // The delegated result is returned unchanged. No "" or "--" marker handling
                    // happens at this level for the Czech laws, so those markers depend entirely
                    // on ArticleSpecialWorkLaw.
                    return ArticleSpecialWorkLaw(lawSettings, number, 1);
                case Laws.Czech1_7_2008:
                    return ArticleSpecialWorkLaw(lawSettings, number, 2);
                case Laws.Czech1_9_2008:
                    return ArticleSpecialWorkLaw(lawSettings, number, 3);

                // EC561_OldLaw shares this table with EC561. The regulation name is looked up
                // separately as resource 8902 and appended after the article text.
                case Laws.EU_561_2006:
                // EU_3820_85 is a second label on the same section, so the two laws produce
                // identical citations for every infringement number.
                case Laws.EU_3820_85:
                    {
                        // Most texts here are an article resource, a space and resource 8902.
                        // Editing 8902 therefore changes the regulation name in nearly every
                        // citation of this block, and of both German blocks, which append it too.
                        switch (number)
                        {
                            case InfringementNumber.I0_NoInfri:
                                return "";
                            case InfringementNumber.NOT_TESTED1:
                                return "--";

                            // Both exception variants cite Art. 12 along with Art. 6.1. Plain
                            // extended driving time, below, cites Art. 6.1 only.
                            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                            case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                            case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                                // Worked example: if both lookups return their literals, I2 yields
                                // "Art.6.1+Art.12 VO(EG) 561/2006". I45 and I46 give the same text
                                // because they share the section.
                                return TextResources.GetText(8901, "Art.6.1+Art.12") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                                // Resource 8903 is also used by the Germany07_16 block for I3,
                                // where it sits between the ordinance prefix and 8902.
                                return TextResources.GetText(8903, "Art.6.1") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            // The engine's continuous-driving infringement (driving past the limit without the
                            // break) is the missing break of Art. 7.
                            case InfringementNumber.I1_Pause_not_made:
                            case InfringementNumber.I7_Too_much_drive_without_pause:
                                // I7 has a case only in this block. Under every other framework it
                                // reaches that framework's default.
                                return TextResources.GetText(8904, "Art.7.1,2") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            // BREAK_TOO_SHORT uses resource 8892, while BREAK_MISSING uses 8904.
                            // Their fallback literals differ only in spacing, so the localised
                            // texts may diverge.
                            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                                return TextResources.GetText(8892, "Art. 7.1,2") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I6_Daily_rest_insufficient:
                                // I6, I5 and I9 share 8905, which no other block uses. Elsewhere
                                // these rest infringements use 8893, 3293, 8921 or the ARV
                                // resources.
                                return TextResources.GetText(8905, "Art. 8.1-4") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I5_Too_many_short_weekly_rests:
                                return TextResources.GetText(8905, "Art. 8.1-4") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            // The tariff-dependent cases compare the catalogue name with the
                            // enum's ToString text. This is a case-sensitive, ordinal string
                            // comparison, so a TariffName that differs only in case or spelling
                            // falls to the directive text.
                            case InfringementNumber.I8_Too_much_work_without_pause:
                                // The test reads lawSettings.TariffName instead of the local
                                // TariffName captured at the top, but both come from the same
                                // property. A null TariffName compares unequal to the enum text,
                                // so it takes the directive branch.
                                if (lawSettings.TariffName == TarifCatalog.Germany.ToString())
                                {
                                    // Under the Germany tariff the citation is resource 8894, the
                                    // same id that all three German-law tables (WorkingTimeAct
                                    // aside) return for I8.
                                    return TextResources.GetText(8894, "§ 4, 22 ArbZG");
                                }
                                // Other tariffs get two lookups joined by a space. For example,
                                // "Art. 5 RL 2002/15/EG" results when both return their literals.
                                return TextResources.GetText(8906, "Art. 5") + " " + TextResources.GetText(1612, "RL 2002/15/EG");
                            case InfringementNumber.I9_Rest_too_short:
                                return TextResources.GetText(8905, "Art. 8.1-4") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I10_Exceeded_weekly_drive_time:
                                // I10 and I11 use the consecutive articles 6.2 and 6.3 through
                                // 8895 and 8907, so here weekly and double-week driving time have
                                // distinct citations.
                                return TextResources.GetText(8895, "Art. 6.2") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I11_Exceeded_double_week_drive_time:
                                return TextResources.GetText(8907, "Art. 6.3") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            // The Italy branch returns exactly what the general fallback at the
                            // end of this case returns. Only the Germany tariff changes the
                            // result.
                            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                                if (lawSettings.TariffName == TarifCatalog.Italy.ToString())
                                {
                                    return TextResources.GetText(8908, "Art. 4") + " " + TextResources.GetText(1612, "RL 2002/15/EG");
                                }
                                // The Germany test cannot be reached by an Italy tariff, because
                                // the Italy test has already returned. The order of the two tests
                                // therefore does not change any result.
                                if (lawSettings.TariffName == TarifCatalog.Germany.ToString())
                                {
                                    // Literal that is not localised. The WORK_BREAK_MISSING case
                                    // above gets the same kind of German citation through resource
                                    // 8894.
                                    return "§ 3, 22 ArbZG";
                                }
                                // Any other tariff, including a null or unrecognised one, gets the
                                // same two-part directive text as Italy.
                                return TextResources.GetText(8908, "Art. 4") + " " + TextResources.GetText(1612, "RL 2002/15/EG");
                            case InfringementNumber.I30_Weekly_rest_insufficient:
                                // Resource 8909 is shared by I30, I14, I16, I37 and
                                // WEEKLY_REST_MISSING, so five weekly-rest numbers show one
                                // citation in this block.
                                return TextResources.GetText(8909, "Art. 8.1,6") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            // The weekly-rest check gives I14 the number I16 (reduced, to be compensated) or I37
                            // (second reduced international rest) by the kind of rest: one infringement of Art. 8.
                            case InfringementNumber.I14_Week_rest_insufficient:
                            case InfringementNumber.I16_Compensated_weekly_rest:
                            case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                                return TextResources.GetText(8909, "Art. 8.1,6") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                                // I15 uses 8910. The German blocks use 9046 or 8936 for the same
                                // team daily rest.
                                return TextResources.GetText(8910, "Art. 8.1,5") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I17_Work_pause_30_min_incomplete:
                                // I17 and I18 repeat the tariff test used for I8, but their
                                // Germany branch returns a literal. I8's Germany branch looks up
                                // 8894, whose literal is the same text.
                                if (lawSettings.TariffName == TarifCatalog.Germany.ToString())
                                {
                                    return "§ 4, 22 ArbZG";
                                }
                                return TextResources.GetText(8906, "Art. 5") + " " + TextResources.GetText(1612, "RL 2002/15/EG");
                            case InfringementNumber.I18_Work_pause_45_min_incomplete:
                                if (lawSettings.TariffName == TarifCatalog.Germany.ToString())
                                {
                                    return "§ 4, 22 ArbZG";
                                }
                                return TextResources.GetText(8906, "Art. 5") + " " + TextResources.GetText(1612, "RL 2002/15/EG");
                            case InfringementNumber.I19_Work_time_in_day_exceeded:
                                // Outside the Germany tariff, I19 returns the directive text alone
                                // with no article part. I8, I12, I17 and I18 put an article
                                // resource in front of 1612.
                                if (lawSettings.TariffName == TarifCatalog.Germany.ToString())
                                {
                                    return "§ 3, 22 ArbZG";
                                }
                                return TextResources.GetText(1612, "RL 2002/15/EG");
                            // WORKING_TIME_REST under the Germany tariff cites § 4, the break
                            // section, while the WorkingTimeAct block cites § 5 for the same
                            // infringement.
                            case InfringementNumber.I20_Rest_after_work_day_incomplete:
                                if (lawSettings.TariffName == TarifCatalog.Germany.ToString())
                                {
                                    return "§ 4, 22 ArbZG";
                                }
                                return TextResources.GetText(1612, "RL 2002/15/EG");
                            case InfringementNumber.I21_Speed_infringement:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.I22_Tachograph_error:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.I23_Tachograph_event:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            // Both of these infringements cite Art. 8.6a through resource 8912.
                            // WEEKLY_REST_DEROGATION below cites the same article but through
                            // resource 8915, so the two can be translated differently.
                            case InfringementNumber.WEEKLY_REST_AFTER_SIX_PERIODS:
                                return TextResources.GetText(8912, "Art. 8.6a") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                                return TextResources.GetText(8912, "Art. 8.6a") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I36_Night_worktime_exceeded:
                                // I36 follows the same pattern as I19 and I20: a fixed ArbZG
                                // literal for the Germany tariff, otherwise only the directive.
                                if (lawSettings.TariffName == TarifCatalog.Germany.ToString())
                                {
                                    return "§ 21a, 22 ArbZG";
                                }
                                return TextResources.GetText(1612, "RL 2002/15/EG");
                            case InfringementNumber.WEEKLY_REST_MISSING:
                                return TextResources.GetText(8909, "Art. 8.1,6") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.WEEKLY_REST_IN_VEHICLE:
                                // Resource 8913 is used only here. Both German blocks use 8928 for
                                // WEEKLY_REST_IN_VEHICLE.
                                return TextResources.GetText(8913, "Art.8a.6,6b") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            // Tachograph use cites the tachograph regulation, resource 8890,
                            // instead of the driving-time regulation 8902.
                            case InfringementNumber.TACHOGRAPH_USE:
                                // 8914 is shared with the TACHOGRAPH_USE case of Germany07_16.
                                // Germany10_06 uses 8938 instead.
                                return TextResources.GetText(8914, "Art.34.1") + " " + TextResources.GetText(8890, "VO(EU) 165/2014");
                            case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                                return TextResources.GetText(8915, "Art.8.6a") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");

                            // RECORDING_ERROR_01 is deliberately not in this list, so it goes to
                            // the shared fallback. The German blocks, by contrast, include it in
                            // their Art. 34 group.
                            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                            case InfringementNumber.I52_Tachodisk_driver_first_name_missing:
                            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                            case InfringementNumber.I54_Tachodisk_arrival_place_missing:
                            case InfringementNumber.I55_Tachodisk_departure_time_missing:
                            case InfringementNumber.I56_Tachodisk_arrival_time_missing:
                            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                            case InfringementNumber.I58_Tachodisk_end_km_missing:
                            case InfringementNumber.I59_Tachodisk_start_km_missing:
                            case InfringementNumber.I60_Tachodisk_total_km_missing:
                            case InfringementNumber.I61_Tachodisk_damaged:
                            case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                            case InfringementNumber.I65_Tachodisk_not_present:
                            case InfringementNumber.I66_Custom_tachodisk_fault:
                            case InfringementNumber.I67_Additional_infringement:
                            case InfringementNumber.I68_Tachograph_disk_incorrect:
                                // The group is I51 through I68, eighteen labels. Recording gaps,
                                // the card-not-inserted numbers and I34 have no case here either,
                                // so they too reach the shared fallback.
                                return TextResources.GetText(8916, "Art.34") + " " + TextResources.GetText(8890, "VO(EU) 165/2014");
                            default:
                                // This default receives every unlisted number, such as I34, I28,
                                // I29, REST_DAY_MISSING, COUNTRY_ENTRY_MISSING and
                                // MANUAL_ENTRY_INCORRECT, together with the local TariffName.
                                return CommonInfringementArticle(number, TariffName);
                        }
                    }
                // Each German citation puts the national ordinance prefix from resource 8917 in
                // front of the EU article and regulation texts. The three parts are looked up
                // separately and joined with spaces.
                case Laws.Germany07_16:
                    {
                        // Unlike the EU 561 block, this table has no tariff tests. The
                        // working-time cases always return the German ArbZG resources, whatever
                        // TariffName holds.
                        switch (number)
                        {
                            case InfringementNumber.I0_NoInfri:
                                return "";
                            case InfringementNumber.NOT_TESTED1:
                                return "--";

                            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                            case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                            case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                                // This makes three separate lookups. Resources 8917 and 8918 are
                                // used in this framework only for daily driving time.
                                return TextResources.GetText(8917, "§ 1 FPersV i.V.m.") + " " + TextResources.GetText(8918, "Art.6.1+12") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                                // I3 builds the same three-part form with 8903 in the middle. With
                                // all literals this gives "§ 1 FPersV i.V.m. Art.6.1 VO(EG)
                                // 561/2006".
                                return TextResources.GetText(8917, "§ 1 FPersV i.V.m.") + " " + TextResources.GetText(8903, "Art.6.1") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I1_Pause_not_made:
                                // Here the prefix and the article share a single resource (8919).
                                // Changing 8917 therefore does not affect this text.
                                return TextResources.GetText(8919, "§ 1 FPersV i.V.m Art.7.1,2") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                                // I4 uses 8920, whose literal already carries the ordinance
                                // prefix. I1 and I4 therefore each own one resource although both
                                // texts cite Art.7.1,2.
                                return TextResources.GetText(8920, "§ 1 FPersV i.V.m. Art.7.1,2") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I6_Daily_rest_insufficient:
                                // Resource 8921 covers I6, I5 and I9 here, and Germany10_06 reuses
                                // it for the same three numbers.
                                return TextResources.GetText(8921, "§ 1 FPersV i.V.m. Art.8.1-4") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I5_Too_many_short_weekly_rests:
                                return TextResources.GetText(8921, "§ 1 FPersV i.V.m. Art.8.1-4") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I8_Too_much_work_without_pause:
                                // I8 returns 8894 alone, with no ordinance prefix and no
                                // regulation name appended.
                                return TextResources.GetText(8894, "§ 4, 22 ArbZG");
                            case InfringementNumber.I9_Rest_too_short:
                                return TextResources.GetText(8921, "§ 1 FPersV i.V.m. Art.8.1-4") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I10_Exceeded_weekly_drive_time:
                                // 8922 and 8923 are used only in this table. Germany10_06 has its
                                // own ids, 8934 and 8935, for I10 and I11.
                                return TextResources.GetText(8922, "§ 1 FPersV i.V.m. Art.6.2") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I11_Exceeded_double_week_drive_time:
                                return TextResources.GetText(8923, "§ 1 FPersV i.V.m. Art.6.3") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            // Weekly working time cites only the directive, with no ordinance
                            // prefix.
                            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                                return TextResources.GetText(1612, "RL 2002/15/EG");
                            case InfringementNumber.I30_Weekly_rest_insufficient:
                            case InfringementNumber.I14_Week_rest_insufficient:
                                // I30 and I14 share 8924, and WEEKLY_REST_MISSING below uses 8924
                                // as well. Germany10_06 gives WEEKLY_REST_MISSING its own id,
                                // 8937.
                                return TextResources.GetText(8924, "§ 1 FPersV i.V.m. Art.8.1,6") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                                // Team daily rest uses 9046 here. Germany10_06 uses 8936 for the
                                // same infringement.
                                return TextResources.GetText(9046, "§ 1 FPersV i.V.m Art.8.1,5") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I17_Work_pause_30_min_incomplete:
                            case InfringementNumber.I18_Work_pause_45_min_incomplete:
                                return TextResources.GetText(8894, "§ 4, 22 ArbZG");
                            case InfringementNumber.I19_Work_time_in_day_exceeded:
                                return TextResources.GetText(8925, "§ 3, 22 ArbZG");
                            case InfringementNumber.I21_Speed_infringement:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.I22_Tachograph_error:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.I23_Tachograph_event:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.WEEKLY_REST_AFTER_SIX_PERIODS:
                            case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                                // Resource 8926 appears only in this table, for
                                // WEEKLY_REST_AFTER_SIX_PERIODS and I25.
                                return TextResources.GetText(8926, "§ 1 FPersV i.V.m. Art. 8.6a") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I36_Night_worktime_exceeded:
                                // I36 returns 8927 alone, as it does in Germany10_06.
                                return TextResources.GetText(8927, "§ 21a, 22 ArbZG");
                            case InfringementNumber.WEEKLY_REST_MISSING:
                                return TextResources.GetText(8924, "§ 1 FPersV i.V.m. Art.8.1,6") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.WEEKLY_REST_IN_VEHICLE:
                                return TextResources.GetText(8928, "§ 1 FPersV i.V.m. Art.8a.6,6b") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            // This uses resource 8929, which has a spaced fallback literal,
                            // instead of 8890, which the other blocks use for the same regulation.
                            case InfringementNumber.TACHOGRAPH_USE:
                                return TextResources.GetText(8914, "Art.34.1") + " " + TextResources.GetText(8929, "VO(EU) 165 / 2014");
                            case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                                return TextResources.GetText(8930, "§ 1 FPersV i.V.m Art.8.6a") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");

                            case InfringementNumber.I50_Tachodisk_error_general:
                            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                            case InfringementNumber.I52_Tachodisk_driver_first_name_missing:
                            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                            case InfringementNumber.I54_Tachodisk_arrival_place_missing:
                            case InfringementNumber.I55_Tachodisk_departure_time_missing:
                            case InfringementNumber.I56_Tachodisk_arrival_time_missing:
                            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                            case InfringementNumber.I58_Tachodisk_end_km_missing:
                            case InfringementNumber.I59_Tachodisk_start_km_missing:
                            case InfringementNumber.I60_Tachodisk_total_km_missing:
                            case InfringementNumber.I61_Tachodisk_damaged:
                            case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                            case InfringementNumber.I65_Tachodisk_not_present:
                            case InfringementNumber.I66_Custom_tachodisk_fault:
                            case InfringementNumber.I67_Additional_infringement:
                            case InfringementNumber.I68_Tachograph_disk_incorrect:
                                // All nineteen labels I50 through I68 map here, I50 and I67
                                // included. Recording gaps, card-not-inserted numbers, I7, I16,
                                // I20, I34 and I37 are not listed and reach the shared fallback.
                                return TextResources.GetText(8931, "Art. 34") + " " + TextResources.GetText(8890, "VO(EU) 165/2014");
                            default:
                                return CommonInfringementArticle(number, TariffName);
                        }
                    }
                // Germany10_06 and Germany09_10 share one table. Unlike Germany07_16, it has no
                // BREAK_TOO_SHORT case, so that number goes to the shared fallback.
                case Laws.Germany10_06:
                case Laws.Germany09_10:
                    {
                        // Several citations here come from a single resource that already holds
                        // the ordinance prefix. This differs from the separate 8917 prefix lookup
                        // that Germany07_16 uses for daily and extended driving.
                        switch (number)
                        {
                            case InfringementNumber.I0_NoInfri:
                                return "";
                            case InfringementNumber.NOT_TESTED1:
                                return "--";

                            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                            case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                            case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                                // Example: with literals, I2 gives "§ 1 FPersV i.V.m. Art.6.1+12
                                // VO(EG) 561/2006". This is the same wording that Germany07_16
                                // assembles from three lookups.
                                return TextResources.GetText(8932, "§ 1 FPersV i.V.m. Art.6.1+12") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                                return TextResources.GetText(8933, "§ 1 FPersV i.V.m Art.6.1") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            // BREAK_MISSING returns the same non-localised ordinance citation as
                            // FPERSV_BREAK below, not the EU break article.
                            case InfringementNumber.I1_Pause_not_made:
                                return "§1(3.2) FPersV";
                            case InfringementNumber.I6_Daily_rest_insufficient:
                                return TextResources.GetText(8921, "§ 1 FPersV i.V.m. Art.8.1-4") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I5_Too_many_short_weekly_rests:
                                return TextResources.GetText(8921, "§ 1 FPersV i.V.m. Art.8.1-4") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I8_Too_much_work_without_pause:
                                return TextResources.GetText(8894, "§ 4, 22 ArbZG");
                            case InfringementNumber.I9_Rest_too_short:
                                return TextResources.GetText(8921, "§ 1 FPersV i.V.m. Art.8.1-4") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I10_Exceeded_weekly_drive_time:
                                // I10 and I11 use 8934 and 8935, ids found only in this table.
                                return TextResources.GetText(8934, "§ 1 FPersV i.V.m. Art.6.2 ") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I11_Exceeded_double_week_drive_time:
                                return TextResources.GetText(8935, "§ 1 FPersV i.V.m Art.6.3") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                                // Joins the two sources with " + ". Elsewhere parts are joined
                                // with a plain space.
                                return TextResources.GetText(8902, "VO(EG) 561/2006") + " + " + TextResources.GetText(1612, "RL 2002/15/EG");
                            case InfringementNumber.I30_Weekly_rest_insufficient:
                            case InfringementNumber.I14_Week_rest_insufficient:
                                return TextResources.GetText(8924, "§ 1 FPersV i.V.m. Art.8.1,6") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                                return TextResources.GetText(8936, "§ 1 FPersV i.V.m. Art.8.1,5") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I17_Work_pause_30_min_incomplete:
                                return TextResources.GetText(8894, "§ 4, 22 ArbZG");
                            case InfringementNumber.I18_Work_pause_45_min_incomplete:
                                return TextResources.GetText(8894, "§ 4, 22 ArbZG");
                            case InfringementNumber.I19_Work_time_in_day_exceeded:
                                return TextResources.GetText(8925, "§ 3, 22 ArbZG");
                            case InfringementNumber.I21_Speed_infringement:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.I22_Tachograph_error:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.I23_Tachograph_event:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.WEEKLY_REST_AFTER_SIX_PERIODS:
                            case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                                // WEEKLY_REST_AFTER_SIX_PERIODS and I25 use 8930, the id
                                // Germany07_16 gives to I26. A change to 8930 therefore alters
                                // texts for different infringements in the two tables.
                                return TextResources.GetText(8930, "§ 1 FPersV i.V.m Art.8.6a") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.I36_Night_worktime_exceeded:
                                return TextResources.GetText(8927, "§ 21a, 22 ArbZG");
                            // These two infringement numbers appear only in this table. Under
                            // every other framework they reach that framework's default.
                            case InfringementNumber.I28_Drive_pauses_insufficient:
                                return "§1(3.2) FPersV";
                            case InfringementNumber.I29_Drive_pause_insufficient:
                                return "§1(3.1) FPersV";
                            case InfringementNumber.WEEKLY_REST_MISSING:
                                // WEEKLY_REST_MISSING uses 8937 rather than the 8924 shared by I30
                                // and I14, so its text can be translated apart from theirs.
                                return TextResources.GetText(8937, "§ 1 FPersV i.V.m. Art. 8.1,6") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.WEEKLY_REST_IN_VEHICLE:
                                return TextResources.GetText(8928, "§ 1 FPersV i.V.m. Art.8a.6,6b") + " " + TextResources.GetText(8902, "VO(EG) 561/2006");
                            case InfringementNumber.TACHOGRAPH_USE:
                                // TACHOGRAPH_USE combines 8938 with 8890, whereas Germany07_16
                                // combines 8914 with 8929.
                                return TextResources.GetText(8938, "Art. 34.1") + " " + TextResources.GetText(8890, "VO(EU) 165/2014");
                            case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                                // A single resource carries the whole citation, so no regulation
                                // name is appended here.
                                return TextResources.GetText(4271, "§ 1 FPersV i.V.Art. 8.6a VO(EG) 561");

                            case InfringementNumber.I50_Tachodisk_error_general:
                            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                            case InfringementNumber.I52_Tachodisk_driver_first_name_missing:
                            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                            case InfringementNumber.I54_Tachodisk_arrival_place_missing:
                            case InfringementNumber.I55_Tachodisk_departure_time_missing:
                            case InfringementNumber.I56_Tachodisk_arrival_time_missing:
                            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                            case InfringementNumber.I58_Tachodisk_end_km_missing:
                            case InfringementNumber.I59_Tachodisk_start_km_missing:
                            case InfringementNumber.I60_Tachodisk_total_km_missing:
                            case InfringementNumber.I61_Tachodisk_damaged:
                            case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                            case InfringementNumber.I65_Tachodisk_not_present:
                            case InfringementNumber.I66_Custom_tachodisk_fault:
                            case InfringementNumber.I67_Additional_infringement:
                            case InfringementNumber.I68_Tachograph_disk_incorrect:
                                // This uses the same nineteen-label group and the same two
                                // resources as the Art. 34 group of Germany07_16.
                                return TextResources.GetText(8931, "Art. 34") + " " + TextResources.GetText(8890, "VO(EU) 165/2014");
                            default:
                                // I4 has no case in this table and so reaches this fallback. I7,
                                // I16, I20, I34, I37 and the recording-gap and card numbers reach
                                // it too.
                                return CommonInfringementArticle(number, TariffName);
                        }
                    }
                // In the Swiss ARV tables NOT_TESTED1 maps to an article, not to "--". Unlisted
                // numbers go to the Swiss fallback, which takes no tariff name.
                case Laws.CH_ARV1_95:
                    {
                        // No law name or regulation suffix is appended in this block. Each literal
                        // already ends in "ARV 1", and the working-time and tachograph-report
                        // cases not listed go to the Swiss fallback.
                        switch (number)
                        {
                            case InfringementNumber.I0_NoInfri:
                                return "";
                            case InfringementNumber.NOT_TESTED1:
                                // Resource 36 gives NOT_TESTED1 an article in both ARV1 tables.
                                return TextResources.GetText(36, "Art. 14 ARV 1");

                            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                            case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                            case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                                // 8496 is shared with ARV1_2005 for the same three daily-driving
                                // numbers.
                                return TextResources.GetText(8496, "Art. 5.1 + Art. 12 ARV 1");
                            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                                return TextResources.GetText(37, "Art. 5.1 ARV 1");
                            case InfringementNumber.I1_Pause_not_made:
                                // I1 and I4 share resource 38 here and in ARV1_2005.
                                return TextResources.GetText(38, "Art. 8.1,2 ARV 1");
                            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                                return TextResources.GetText(38, "Art. 8.1,2 ARV 1");
                            case InfringementNumber.I6_Daily_rest_insufficient:
                                // I6, I5 and I9 share 39 in this table. ARV1_2005 uses 4380 for
                                // them, citing Art. 9.1-4.
                                return TextResources.GetText(39, "Art. 9.1-3 ARV 1");
                            case InfringementNumber.I5_Too_many_short_weekly_rests:
                                return TextResources.GetText(39, "Art. 9.1-3 ARV 1");
                            case InfringementNumber.I8_Too_much_work_without_pause:
                                // Resource 40 is shared by I8, I17 and I18, so all three
                                // working-break infringements display the same text.
                                return TextResources.GetText(40, "Art. 8.4 ARV 1");
                            case InfringementNumber.I9_Rest_too_short:
                                return TextResources.GetText(39, "Art. 9.1-3 ARV 1");
                            // Weekly driving time reuses resource 37, the same id as extended
                            // daily driving.
                            case InfringementNumber.I10_Exceeded_weekly_drive_time:
                                return TextResources.GetText(37, "Art. 5.1 ARV 1");
                            case InfringementNumber.I11_Exceeded_double_week_drive_time:
                                return TextResources.GetText(1613, "Art. 5.3 ARV 1");
                            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                                // I12, I30, I14 and I15 each have their own id in this table:
                                // 1732, 1733, 1734 and 1931.
                                return TextResources.GetText(1732, "Art. 7.1-2 ARV 1");
                            case InfringementNumber.I30_Weekly_rest_insufficient:
                                return TextResources.GetText(1733, "Art. 5.2 ARV 1");
                            case InfringementNumber.I14_Week_rest_insufficient:
                                return TextResources.GetText(1734, "Art. 11.2 ARV 1");
                            case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                                return TextResources.GetText(1931, "Art. 9.4 ARV 1");
                            case InfringementNumber.I17_Work_pause_30_min_incomplete:
                                return TextResources.GetText(40, "Art. 8.4 ARV 1");
                            case InfringementNumber.I18_Work_pause_45_min_incomplete:
                                return TextResources.GetText(40, "Art. 8.4 ARV 1");
                            case InfringementNumber.MANUAL_ENTRY_INCORRECT:
                                // MANUAL_ENTRY_INCORRECT and TACHOGRAPH_USE use 8619 and 8620, and
                                // ARV1_2005 reuses both ids for the same numbers.
                                return TextResources.GetText(8619, "Art. 14b.1 ARV 1");
                            case InfringementNumber.TACHOGRAPH_USE:
                                return TextResources.GetText(8620, "Art. 14b.2 ARV 1");
                            // Only CARD_NOT_INSERTED_1 is mapped. Variants 2 and 3 fall to the
                            // Swiss fallback.
                            case InfringementNumber.CARD_NOT_INSERTED_1:
                                return TextResources.GetText(7399, "Art. 29 SVG");
                            // The recording errors are split by number across four articles.
                            // Errors 16 to 19 all end up at resource 46, even though 18 has its
                            // own case label.
                            case InfringementNumber.I50_Tachodisk_error_general:
                                // I50 through I60, eleven labels, each return resource 41 in
                                // separate sections that repeat the same expression.
                                return TextResources.GetText(41, "Art. 14.4 ARV 1");
                            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                                return TextResources.GetText(41, "Art. 14.4 ARV 1");
                            case InfringementNumber.I52_Tachodisk_driver_first_name_missing:
                                return TextResources.GetText(41, "Art. 14.4 ARV 1");
                            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                                return TextResources.GetText(41, "Art. 14.4 ARV 1");
                            case InfringementNumber.I54_Tachodisk_arrival_place_missing:
                                return TextResources.GetText(41, "Art. 14.4 ARV 1");
                            case InfringementNumber.I55_Tachodisk_departure_time_missing:
                                return TextResources.GetText(41, "Art. 14.4 ARV 1");
                            case InfringementNumber.I56_Tachodisk_arrival_time_missing:
                                return TextResources.GetText(41, "Art. 14.4 ARV 1");
                            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                                return TextResources.GetText(41, "Art. 14.4 ARV 1");
                            case InfringementNumber.I58_Tachodisk_end_km_missing:
                                return TextResources.GetText(41, "Art. 14.4 ARV 1");
                            case InfringementNumber.I59_Tachodisk_start_km_missing:
                                return TextResources.GetText(41, "Art. 14.4 ARV 1");
                            case InfringementNumber.I60_Tachodisk_total_km_missing:
                                return TextResources.GetText(41, "Art. 14.4 ARV 1");
                            case InfringementNumber.I61_Tachodisk_damaged:
                                // I61 and I62 map to 43, I63 to 44 and I64 to 45. The remaining
                                // recording cases use 46.
                                return TextResources.GetText(43, "Art. 14.7 ARV 1");
                            case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                                return TextResources.GetText(43, "Art. 14.7 ARV 1");
                            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                                return TextResources.GetText(44, "Art. 14.1 ARV 1");
                            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                                return TextResources.GetText(45, "Art. 14.3 ARV 1");
                            case InfringementNumber.I65_Tachodisk_not_present:
                            case InfringementNumber.I66_Custom_tachodisk_fault:
                            case InfringementNumber.I68_Tachograph_disk_incorrect:
                                // I65, I66 and I68 share a section on 46, and I67 has its own
                                // section returning the same 46 text, so all four display one
                                // citation.
                                return TextResources.GetText(46, "Art. 14.5 ARV 1");
                            case InfringementNumber.I67_Additional_infringement:
                                return TextResources.GetText(46, "Art. 14.5 ARV 1");
                            default:
                                // Unlisted numbers here include the tachograph reports I21 to I23,
                                // I19, I20, I36, REST_DAY_MISSING and COUNTRY_ENTRY_MISSING. The
                                // Swiss fallback receives only the number.
                                return CommonInfringementArticleSwiss(number);
                        }
                    }
                // This table has the same layout as ARV1_1996 but cites different article numbers
                // for several cases, so the two tables must be edited separately.
                case Laws.ARV1_2005:
                    {
                        switch (number)
                        {
                            case InfringementNumber.I0_NoInfri:
                                return "";
                            case InfringementNumber.NOT_TESTED1:
                                return TextResources.GetText(36, "Art. 14 ARV 1");

                            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                            case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                            case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                                return TextResources.GetText(8496, "Art. 5.1 + Art. 12 ARV 1");
                            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                                return TextResources.GetText(37, "Art. 5.1 ARV 1");
                            case InfringementNumber.I1_Pause_not_made:
                                return TextResources.GetText(38, "Art. 8.1,2 ARV 1");
                            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                                return TextResources.GetText(38, "Art. 8.1,2 ARV 1");
                            case InfringementNumber.I6_Daily_rest_insufficient:
                                return TextResources.GetText(4380, "Art. 9.1-4 ARV 1");
                            case InfringementNumber.I5_Too_many_short_weekly_rests:
                                return TextResources.GetText(4380, "Art. 9.1-4 ARV 1");
                            case InfringementNumber.I8_Too_much_work_without_pause:
                                // 4381 is shared by I8, I17 and I18, citing Art. 8.3-4 instead of
                                // the Art. 8.4 of ARV1_95.
                                return TextResources.GetText(4381, "Art. 8.3-4 ARV 1");
                            case InfringementNumber.I9_Rest_too_short:
                                return TextResources.GetText(4380, "Art. 9.1-4 ARV 1");
                            case InfringementNumber.I10_Exceeded_weekly_drive_time:
                                // Unlike ARV1_95, weekly driving time I10 has its own id, 4382,
                                // instead of sharing 37 with I3.
                                return TextResources.GetText(4382, "Art. 5.2 ARV 1");
                            case InfringementNumber.I11_Exceeded_double_week_drive_time:
                                return TextResources.GetText(1613, "Art. 5.3 ARV 1");
                            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                                // I12 here and I36 below both map to 4383.
                                return TextResources.GetText(4383, "Art. 6.1 ARV 1");
                            case InfringementNumber.I30_Weekly_rest_insufficient:
                                return TextResources.GetText(4384, "Art. 11.3 ARV 1");
                            case InfringementNumber.I14_Week_rest_insufficient:
                                return TextResources.GetText(4385, "Art. 11.1-2 ARV 1");
                            case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                                return TextResources.GetText(4386, "Art. 9.2,6 ARV 1");
                            case InfringementNumber.I17_Work_pause_30_min_incomplete:
                                return TextResources.GetText(4381, "Art. 8.3-4 ARV 1");
                            case InfringementNumber.I18_Work_pause_45_min_incomplete:
                                return TextResources.GetText(4381, "Art. 8.3-4 ARV 1");
                            case InfringementNumber.WEEKLY_REST_AFTER_SIX_PERIODS:
                                // WEEKLY_REST_AFTER_SIX_PERIODS and I25 share 4388. I26 gets 6046
                                // further down.
                                return TextResources.GetText(4388, "Art. 11a.1,3 ARV 1");
                            case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                                return TextResources.GetText(4388, "Art. 11a.1,3 ARV 1");
                            case InfringementNumber.I36_Night_worktime_exceeded:
                                return TextResources.GetText(4383, "Art. 6.1 ARV 1");
                            case InfringementNumber.WEEKLY_REST_MISSING:
                                // The literals for 8473 here and 8474 below read "ARV" rather than
                                // "ARV 1".
                                return TextResources.GetText(8473, "Art. 11.1-8 ARV");
                            case InfringementNumber.CARD_NOT_INSERTED_1:
                                return TextResources.GetText(7399, "Art. 29 SVG");
                            case InfringementNumber.REST_DAY_MISSING:
                                // REST_DAY_MISSING is mapped here but not in ARV1_95, where it
                                // reaches the Swiss fallback. Its literal cites a different act,
                                // ArG.
                                return TextResources.GetText(7400, "Art. 17a ArG");
                            case InfringementNumber.WEEKLY_REST_IN_VEHICLE:
                                return TextResources.GetText(8474, "Art. 11.1,6-8 ARV ");
                            case InfringementNumber.TACHOGRAPH_USE:
                                return TextResources.GetText(8620, "Art. 14b.2 ARV 1");
                            case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                                return TextResources.GetText(6046, "Art. 11a.2 ARV 1");
                            case InfringementNumber.MANUAL_ENTRY_INCORRECT:
                                return TextResources.GetText(8619, "Art. 14b.1 ARV 1");
                            // Literal that is not localised, with no ARV suffix.
                            case InfringementNumber.COUNTRY_ENTRY_MISSING:
                                return "Art. 11d Abs. 2";

                            // RECORDING_ERROR_18 is not listed and reaches the Swiss fallback.
                            case InfringementNumber.I50_Tachodisk_error_general:
                            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                            case InfringementNumber.I52_Tachodisk_driver_first_name_missing:
                            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                            case InfringementNumber.I54_Tachodisk_arrival_place_missing:
                            case InfringementNumber.I55_Tachodisk_departure_time_missing:
                            case InfringementNumber.I56_Tachodisk_arrival_time_missing:
                            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                            case InfringementNumber.I58_Tachodisk_end_km_missing:
                            case InfringementNumber.I59_Tachodisk_start_km_missing:
                            case InfringementNumber.I60_Tachodisk_total_km_missing:
                            case InfringementNumber.I61_Tachodisk_damaged:
                            case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                            case InfringementNumber.I65_Tachodisk_not_present:
                            case InfringementNumber.I66_Custom_tachodisk_fault:
                            case InfringementNumber.I68_Tachograph_disk_incorrect:
                                // Eighteen labels, I50 to I66 and I68, share 8030. I67 is absent
                                // and reaches the Swiss fallback, whereas ARV1_95 maps I67 to 46.
                                return TextResources.GetText(8030, "Art. 14a ARV 1");
                            default:
                                // I19, I20 and the tachograph reports I21 to I23 are among the
                                // numbers sent to this fallback.
                                return CommonInfringementArticleSwiss(number);
                        }
                    }
                // ARV2 and ARV2_2017 share this table. Most of its texts are literals that are not
                // localised.
                case Laws.CH_ARV2_98:
                case Laws.ARV2_2017:
                    {
                        // Only TACHOGRAPH_USE, MANUAL_ENTRY_INCORRECT and the default's suffix go
                        // through resources. Every other case returns a fixed literal.
                        switch (number)
                        {
                            case InfringementNumber.I0_NoInfri:
                                return "";
                            case InfringementNumber.NOT_TESTED1:
                                return "Art. 15 ARV 2";

                            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                                // I2 and I3 share one section. I45 and I46 are not listed here, so
                                // they get the Swiss fallback with the ARV1 suffix.
                                return "Art. 7.1 ARV 2";
                            case InfringementNumber.I1_Pause_not_made:
                            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                                return "Art. 8.1 ARV 2";
                            case InfringementNumber.I6_Daily_rest_insufficient:
                            case InfringementNumber.I5_Too_many_short_weekly_rests:
                            case InfringementNumber.I9_Rest_too_short:
                                return "Art. 9.1-3 ARV 2";
                            case InfringementNumber.I8_Too_much_work_without_pause:
                            case InfringementNumber.I17_Work_pause_30_min_incomplete:
                            case InfringementNumber.I18_Work_pause_45_min_incomplete:
                                // I8, I17 and I18 share Art. 8.2, the same grouping the ARV1
                                // tables give to resources 40 and 4381.
                                return "Art. 8.2 ARV 2";
                            case InfringementNumber.I10_Exceeded_weekly_drive_time:
                                return "Art. 7.2 ARV 2";
                            case InfringementNumber.I11_Exceeded_double_week_drive_time:
                                return "Art. 6.2 ARV 2";
                            // Weekly working time and fortnightly driving time return the same
                            // article text.
                            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                                return "Art. 6.2 ARV 2";
                            case InfringementNumber.I30_Weekly_rest_insufficient:
                                return "Art. 11.4 ARV 2";
                            case InfringementNumber.I14_Week_rest_insufficient:
                            case InfringementNumber.WEEKLY_REST_MISSING:
                                // I14 and WEEKLY_REST_MISSING return "Art. 11 ARV 2", and I15
                                // below returns the same literal, so three rest infringements look
                                // alike.
                                return "Art. 11 ARV 2";
                            case InfringementNumber.TACHOGRAPH_USE:
                                return TextResources.GetText(8621, "ARV 2 Art. 16a i.V.m. ARV1 Art. 14b Abs 2");
                            case InfringementNumber.MANUAL_ENTRY_INCORRECT:
                                return TextResources.GetText(8622, "ARV 2 Art. 16a i.V.m. ARV1 Art. 14b Abs 1");
                            case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                                return "Art. 11 ARV 2";

                            case InfringementNumber.I50_Tachodisk_error_general:
                            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                            case InfringementNumber.I52_Tachodisk_driver_first_name_missing:
                            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                            case InfringementNumber.I54_Tachodisk_arrival_place_missing:
                            case InfringementNumber.I55_Tachodisk_departure_time_missing:
                            case InfringementNumber.I56_Tachodisk_arrival_time_missing:
                            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                            case InfringementNumber.I58_Tachodisk_end_km_missing:
                            case InfringementNumber.I59_Tachodisk_start_km_missing:
                            case InfringementNumber.I60_Tachodisk_total_km_missing:
                            case InfringementNumber.I61_Tachodisk_damaged:
                            case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                            case InfringementNumber.I65_Tachodisk_not_present:
                            case InfringementNumber.I66_Custom_tachodisk_fault:
                            case InfringementNumber.I68_Tachograph_disk_incorrect:
                                // I50 through I66 and I68 share one literal. I67 has no case and
                                // goes to the default with the ARV1 suffix.
                                return "Art. 14 bis 16a ARV 2 sowie Art. 13,14,15,16a,18,21,24 ARV 1";
                            // Appends the ARV1 label from resource 9283 to the Swiss fallback
                            // text, separated by a space.
                            default:
                                // Example: if the Swiss fallback returns A and resource 9283
                                // returns its literal, the result is "A ARV1".
                                return CommonInfringementArticleSwiss(number) + " " + TextResources.GetText(9283, "ARV1");
                        }
                    }
                // Every citation here is a fixed, non-localised string that chains the Swiss road
                // traffic act, the ARV and the EU regulation. Only the tachograph-event text is
                // looked up.
                case Laws.EC561Switzerland:
                    {
                        switch (number)
                        {
                            case InfringementNumber.I0_NoInfri:
                                return "";
                            case InfringementNumber.NOT_TESTED1:
                                return "--";

                            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                                // I2 and I3 share the base chain ending in Art.6 Abs.1. I45 and
                                // I46 below get the same chain with "+ Art.12" appended.
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.a, VO(EG)561/2006 Art.6 Abs.1";
                            case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                            case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.a, VO(EG)561/2006 Art.6 Abs.1 + Art.12";
                            case InfringementNumber.I1_Pause_not_made:
                            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                                // I1 and I4 share one Art.7 citation.
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.a, VO(EG)561/2006 Art.7";
                            case InfringementNumber.I6_Daily_rest_insufficient:
                            case InfringementNumber.I5_Too_many_short_weekly_rests:
                            case InfringementNumber.I9_Rest_too_short:
                                // I6, I5 and I9 share the daily-rest citation. I15 further down
                                // uses a longer variant of the same chain.
                                return "SVG Art. 97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.a, VO(EG)561/2006 Art.4 Abs.1 Bst.g und Art.8 Abs.1,2+4";
                            case InfringementNumber.I8_Too_much_work_without_pause:
                            case InfringementNumber.I17_Work_pause_30_min_incomplete:
                            case InfringementNumber.I18_Work_pause_45_min_incomplete:
                                // The working-break numbers cite ARV Art.9 rather than an EU
                                // article.
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.a, ARV Art.9";
                            case InfringementNumber.I10_Exceeded_weekly_drive_time:
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.a, VO(EG)561/2006 Art.6 Abs.2";
                            case InfringementNumber.I11_Exceeded_double_week_drive_time:
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.a, VO(EG)561/2006 Art.6 Abs.3";
                            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                            case InfringementNumber.I36_Night_worktime_exceeded:
                                // I12 and I36 share the ARV Art.8 citation.
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1  Bst.a, ARV Art.8";
                            case InfringementNumber.I30_Weekly_rest_insufficient:
                                // I30, I25, and the group of I14, WEEKLY_REST_AFTER_SIX_PERIODS
                                // and WEEKLY_REST_MISSING each get a different weekly-rest
                                // article.
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.a, VO(EG)561/2006 Art.8 Abs.6 Untersatz 2 iVm Art.4 Bst.h";
                            case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.a, VO(EG)561/2006 Art. 8 Abs. 6a iVm Art. 4 Bst.h";
                            case InfringementNumber.I14_Week_rest_insufficient:
                            case InfringementNumber.WEEKLY_REST_AFTER_SIX_PERIODS:
                            case InfringementNumber.WEEKLY_REST_MISSING:
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.a, VO(EG)561/2006 Art.8 Abs.1+6 iVm Art.4 Bst.h";
                            case InfringementNumber.WEEKLY_REST_IN_VEHICLE:
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.a, VO(EG)561/2006 Art.8a Abs.6, 6b iVm Art.4 Bst.h";
                            case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.a, VO(EG)561/2006 Art.4 Abs.1 Bst.g 2.Spgstr.+ Art.8 Abs.1,2+4";
                            // "-" marks working-time cases that have no article in this framework.
                            case InfringementNumber.I19_Work_time_in_day_exceeded:
                            case InfringementNumber.I20_Rest_after_work_day_incomplete:
                                return "-";
                            case InfringementNumber.I21_Speed_infringement:
                            case InfringementNumber.I22_Tachograph_error:
                            case InfringementNumber.I23_Tachograph_event:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.I34_Manual_tachograph_entry_missing:
                            case InfringementNumber.MANUAL_ENTRY_INCORRECT:
                                // I34 and MANUAL_ENTRY_INCORRECT share a citation ending in Art.34
                                // Abs.7 of the tachograph regulation, which RECORDING_GAP_1 and
                                // RECORDING_GAP_2 also end with.
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.b Ziff.3, VO(EG)165/2014 Art.34 Abs.7";
                            case InfringementNumber.REST_DAY_MISSING:
                                return "ARV Art. 10";
                            case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.a, VO(EG)561/2006 Art.8.6a";
                            case InfringementNumber.TACHOGRAPH_USE:
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.b Ziff.3, ARV Art.14, VO(EG)165 Art.34 Abs.1 ";
                            case InfringementNumber.COUNTRY_ENTRY_MISSING:
                                // Apart from the tachograph reports and the "-" cases,
                                // COUNTRY_ENTRY_MISSING and REST_DAY_MISSING are the only texts in
                                // this block without the SVG Art.97 prefix.
                                return "VO(EG)165/2014 Art.34 Abs.5";
                            case InfringementNumber.RECORDING_GAP_1:
                            case InfringementNumber.RECORDING_GAP_2:
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.b Ziff.3, ARV Art.14, VO(EG)165/2014 Art.34 Abs.7";
                            case InfringementNumber.CARD_NOT_INSERTED_1:
                            case InfringementNumber.CARD_NOT_INSERTED_2:
                            case InfringementNumber.CARD_NOT_INSERTED_3:
                                // All three card-not-inserted numbers share one citation here.
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 Abs.1 Bst.b Zif. 1, VO(EG)165/2014 Art.34 Abs.3 iVm. ARV Art.25 Abs.2";

                            case InfringementNumber.I50_Tachodisk_error_general:
                            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                            case InfringementNumber.I52_Tachodisk_driver_first_name_missing:
                            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                            case InfringementNumber.I54_Tachodisk_arrival_place_missing:
                            case InfringementNumber.I55_Tachodisk_departure_time_missing:
                            case InfringementNumber.I56_Tachodisk_arrival_time_missing:
                            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                            case InfringementNumber.I58_Tachodisk_end_km_missing:
                            case InfringementNumber.I59_Tachodisk_start_km_missing:
                            case InfringementNumber.I60_Tachodisk_total_km_missing:
                            case InfringementNumber.I61_Tachodisk_damaged:
                            case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                            case InfringementNumber.I65_Tachodisk_not_present:
                            case InfringementNumber.I66_Custom_tachodisk_fault:
                            case InfringementNumber.I67_Additional_infringement:
                            case InfringementNumber.I68_Tachograph_disk_incorrect:
                                // All nineteen labels I50 through I68, I67 included, share one
                                // literal.
                                return "SVG Art.97 Abs.1 + Art.52 Abs.1+2, ARV Art.35 iVm VO(EG)561/2006";
                            default:
                                // I7, I16, I37 and any other unlisted number return "-", the same
                                // marker given above to I19 and I20.
                                return "-";
                        }
                    }
                // This is the Swiss AETR table. "nur für FL-Fahrzeuge" is returned for the cases
                // that, per the text itself, apply only to FL vehicles. Unlisted numbers return
                // "-".
                case Laws.AETRSwitzerland:
                    {
                        switch (number)
                        {
                            case InfringementNumber.I0_NoInfri:
                                return "";
                            case InfringementNumber.NOT_TESTED1:
                                return "--";

                            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                            case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                            case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                                // Daily driving cites the EU regulation even in this AETR table.
                                // Only I3 cites AETR Art. 6 Abs. 1.
                                return "EU/VO 561/2006 Art. 6 + 12 Abs. 1";
                            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                                return "AETR Art. 6  Abs. 1";
                            case InfringementNumber.I1_Pause_not_made:
                            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                                return "AETR Art. 7 Abs. 1 und 2";
                            case InfringementNumber.I6_Daily_rest_insufficient:
                            case InfringementNumber.I5_Too_many_short_weekly_rests:
                            case InfringementNumber.I9_Rest_too_short:
                                return "AETR Art. 1 Bst. o und Art. 8 Abs. 1,2+5";
                            case InfringementNumber.I8_Too_much_work_without_pause:
                            case InfringementNumber.I17_Work_pause_30_min_incomplete:
                            case InfringementNumber.I18_Work_pause_45_min_incomplete:
                                // The FL-only text is returned in four separate sections: for I8,
                                // I17 and I18, for I12 and I36, for REST_DAY_MISSING and for I26.
                                return "nur für FL-Fahrzeuge";
                            case InfringementNumber.I10_Exceeded_weekly_drive_time:
                                return "AETR Art. 6 Abs. 2";
                            case InfringementNumber.I11_Exceeded_double_week_drive_time:
                                return "AETR Art. 6 Abs. 3";
                            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                            case InfringementNumber.I36_Night_worktime_exceeded:
                                return "nur für FL-Fahrzeuge";
                            case InfringementNumber.I30_Weekly_rest_insufficient:
                                return "AETR Art. 8 Abs. 6 Bst. a Unber. Ii";
                            case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                                return "AETR Art. 8 Abs. 6 Bst. b ff";
                            case InfringementNumber.I14_Week_rest_insufficient:
                            case InfringementNumber.WEEKLY_REST_AFTER_SIX_PERIODS:
                            case InfringementNumber.WEEKLY_REST_MISSING:
                                // I14, WEEKLY_REST_AFTER_SIX_PERIODS and WEEKLY_REST_MISSING share
                                // one AETR Art. 8 citation.
                                return "AETR Art. 8 Abs. 1 + 3 iVm Art. 1 Bst. p";
                            case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                                return "AETR Art. 1 Bst. o 2. Spiegelstrich und Art. 8 Abs. 1,2+5";
                            case InfringementNumber.I19_Work_time_in_day_exceeded:
                                // I19 returns "-" explicitly. I20 has no case and gets the same
                                // "-" from the default.
                                return "-";
                            case InfringementNumber.I21_Speed_infringement:
                            case InfringementNumber.I22_Tachograph_error:
                            case InfringementNumber.I23_Tachograph_event:
                                return TextResources.GetText(2277, "Meldung vom Tachograph");
                            case InfringementNumber.REST_DAY_MISSING:
                                return "nur für FL-Fahrzeuge";
                            case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                                return "nur für FL-Fahrzeuge";

                            // Every recording and card case maps to one annex citation.
                            // RECORDING_ERROR_18 is left out and returns "-".
                            case InfringementNumber.I34_Manual_tachograph_entry_missing:
                            case InfringementNumber.RECORDING_GAP_1:
                            case InfringementNumber.RECORDING_GAP_2:
                            case InfringementNumber.CARD_NOT_INSERTED_1:
                            case InfringementNumber.CARD_NOT_INSERTED_2:
                            case InfringementNumber.CARD_NOT_INSERTED_3:
                            case InfringementNumber.I50_Tachodisk_error_general:
                            case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                            case InfringementNumber.I52_Tachodisk_driver_first_name_missing:
                            case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                            case InfringementNumber.I54_Tachodisk_arrival_place_missing:
                            case InfringementNumber.I55_Tachodisk_departure_time_missing:
                            case InfringementNumber.I56_Tachodisk_arrival_time_missing:
                            case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                            case InfringementNumber.I58_Tachodisk_end_km_missing:
                            case InfringementNumber.I59_Tachodisk_start_km_missing:
                            case InfringementNumber.I60_Tachodisk_total_km_missing:
                            case InfringementNumber.I61_Tachodisk_damaged:
                            case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                            case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                            case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                            case InfringementNumber.I65_Tachodisk_not_present:
                            case InfringementNumber.I66_Custom_tachodisk_fault:
                            case InfringementNumber.I68_Tachograph_disk_incorrect:
                                // The group matches the AETR block's group on 8900, but here the
                                // text is a fixed literal rather than a resource lookup.
                                return "AETR Anhang Art. 12 iVm ARV Art. 25 Abs. 2";
                            default:
                                // MANUAL_ENTRY_INCORRECT, TACHOGRAPH_USE, COUNTRY_ENTRY_MISSING,
                                // I7, I16 and I37 all reach this "-", along with any other
                                // unlisted number.
                                return "-";
                        }
                    }
            }
            // Reached only when the Law value has no case above. The number is passed as a string
            // formatted with "{0}", so the enum name is shown rather than its numeric value.
            return TextResources.GetText(1389, "Gesetzesvorschrift nicht definiert: Übertetung Nr, {0}", string.Format("{0}", number));
        }
    }
}
