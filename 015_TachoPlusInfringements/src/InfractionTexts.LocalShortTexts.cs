/*
 * Picks the short description template for one infringement from its number and the law in the
 * given settings, looking each text up in TextResources by numeric id with a German default. Two
 * early checks override specific law/number pairs; then a switch on the law chooses among four
 * groups, each with its own inner switch on the infringement number. Most arguments passed to
 * GetText are literal placeholders such as "{0}", so the returned text still has numbered slots
 * for a later formatting step, sometimes renumbered from the default text. Law-derived values,
 * such as break thresholds, are filled in here. Numbers a group does not handle go to
 * CommonInfringementText, and laws in no group get a "law not defined" text.
 */
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using System;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Infringements
{
    public static partial class InfractionTexts
    {
        /// <summary>
        /// Returns a template, not a finished message: slots such as "{0}" left in the result are
        /// meant to be filled by a caller with the infringement's measured values. The early checks
        /// must stay before the switch, because the switch cases for the same laws would otherwise
        /// return a different text for weekly rest infringements.
        /// </summary>
        private static string LocalShortText(InfringementBase infri, LawSettings lawSettings)
        {
            // Switzerland is also listed in the large group below, where weekly rest would get
            // text 5118 (45 h over 14 days); this early return gives Switzerland the 24 h text
            // 1726 instead, with its single slot kept as "{0}".
            if (lawSettings.Law == Laws.Switzerland && infri.Number == InfringementNumber.I14_Week_rest_insufficient)
                return TextResources.GetText(1726, "Wochen-Ruhezeit von 24 Std. unterschritten. Ruhezeit ist {0} Std.", new object[1]
                {
             "{0}"
                });
            // Only for these two laws a weekly rest infringement whose Overtime2 is exactly 24
            // hours gets a dedicated text; any other Overtime2 falls through to the switch and
            // gets text 5138.
            if (lawSettings.Law == Laws.SwitzerlandZPV_Max_90 || lawSettings.Law == Laws.OEAMT)
            {
                // The comparison is exact TimeSpan equality, so 24 h 0 min 1 s would not match and
                // would fall through to the switch.
                if (infri.Number == InfringementNumber.I14_Week_rest_insufficient && infri.Overtime2 == TimeSpan.FromHours(24.0))
                {
                    // CountOcurrences picks between the two texts: 0 gives 8127 (no qualifying
                    // weekly rest in two weeks), any other value, negative included, gives 8128
                    // (fewer than two). Neither text has slots, so no arguments are passed.
                    if (infri.CountOcurrences == 0)
                        return TextResources.GetText(8127, "Keine Wochenruhezeiten von mindestens 24 Std. in zwei Wochen. (Selbständigerwerbende)");
                    else
                        return TextResources.GetText(8128, "Weniger als zwei Wochenruhezeiten von 24 Std. in zwei Wochen. (Selbständigerwerbende)");
                }
            }

            // Each case group below ends in return statements on every path, including its
            // default, so control only reaches the final "law not defined" return for laws not
            // listed in any case label.
            switch(lawSettings.Law)
            {
                // This law has its own short list: it has the work-time and break texts and the
                // one case (I20, rest after the work day) that no other group handles, while
                // driving-time and rest numbers such as I2 or I6 go to the default.
                case Laws.UE_LUSEK:
                    switch (infri.Number)
                    {
                        // Called without arguments, so the default text's slots {0}, {1} and {2}
                        // are left as written and the caller must supply three values in that
                        // order.
                        case InfringementNumber.I8_Too_much_work_without_pause:
                            return TextResources.GetText(3376, "Arbeitszeit von {0} Std. bis zur Arbeitspause von {1} Std. überschritten. Arbeitszeit ist {2} Std.");
                        case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                            // Passing "{0}" for slot {0} returns the text with the slot still in
                            // place, matching the numbering a caller uses for every other
                            // one-value text.
                            return TextResources.GetText(1608, "Arbeitszeit pro Woche überschritten. Arbeitszeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I17_Work_pause_30_min_incomplete:
                            return TextResources.GetText(3377, "Arbeitspause von {0} Std. bei bis zu {1} Std. Arbeitszeit nicht eingehalten. Arbeitspause ist nur {2} Std.");
                        case InfringementNumber.I18_Work_pause_45_min_incomplete:
                            return TextResources.GetText(3378, "Arbeitspause von {0} Std. bei über {1} Std. Arbeitszeit nicht eingehalten. Arbeitspause ist nur {2} Std.");
                        case InfringementNumber.I19_Work_time_in_day_exceeded:
                            return TextResources.GetText(3379, "Tägliche Arbeitszeit von {0} Std. überschritten. Arbeitszeit ist {1} Std.");
                        case InfringementNumber.I20_Rest_after_work_day_incomplete:
                            return TextResources.GetText(3380, "Ruhezeit von {0} Std. nach der täglichen Arbeitszeit verkürzt. Ruhezeit ist {1} Std.");
                        case InfringementNumber.I21_Speed_infringement:
                            // Both slots are passed through unchanged, so the caller fills {0}
                            // with the speed and {1} with the duration in seconds.
                            return TextResources.GetText(2300, "Geschwindigkeitsübertretung {0} Km/h für {1} sec", new object[2] { "{0}", "{1}" });
                        case InfringementNumber.I22_Tachograph_error:
                            return TextResources.GetText(2298, "Fehler: {0}.", new object[1] { "{0}" });
                        case InfringementNumber.I23_Tachograph_event:
                            return TextResources.GetText(2299, "Ereignis: {0} für {1} sec", new object[2] { "{0}", "{1}" });
                        // Four pass-through slots; the same id and arguments are used for this
                        // number in the large group further down.
                        case InfringementNumber.I27_Week_average_exceeded:
                            return TextResources.GetText(4615, "Wochendurchschnitt ({0} Std. über letzte {1} Wochen) um {2} Std. überschritten. Wochendurchschnitt ist {3} Std.", new object[4] { "{0}", "{1}", "{2}", "{3}" });
                        default:
                            // Any number not handled above, including I0, gets its text from
                            // CommonInfringementText with the same infringement and settings.
                            return CommonInfringementText(infri, lawSettings);
                    }
                // Switzerland reaches this group for every number except weekly rest, which the
                // first check already answered.
                case Laws.Switzerland:
                case Laws.DA_561_2006:
                case Laws.FZV_AT:
                case Laws.UE_DA_2006_AO:
                case Laws.UE_DA_2006_FR:
                case Laws.UE_DA_2006_IT:
                case Laws.UE_DA_2006_NL:
                case Laws.UE_DA_2006_PT_PT:
                // The three US laws share this group with the European ones; only the weekly rest
                // numbers I14 and I30 check for them inside the group to pick different texts.
                case Laws.US_Nat:
                case Laws.US_INTRA:
                case Laws.US_INTER:
                case Laws.UE_DA_2006_ES_ES:
                case Laws.UEP_Wien:
                    // Inner switch for the large group; the order of case labels has no effect,
                    // since each label is a distinct enum value.
                    switch (infri.Number)
                    {
                        // Infringement number zero still gets a text, so callers can show a label
                        // even when nothing was found.
                        case InfringementNumber.I0_NoInfri:
                            return TextResources.GetText(1379, "Keine Übertretung");
                        // The threshold is taken from PeriodeBreakW in the settings and formatted
                        // with FormatTimeSpan, so this text has no slots left for the caller.
                        case InfringementNumber.I1_Pause_not_made:
                            return TextResources.GetText(2, "Pausenschaltung nicht vorgenommen (Arbeitszeit >= {0} Std.)", new object[1]
                            {
               lawSettings.PeriodeBreakW.FormatTimeSpan()
                            });
                        // Both slots pass through: {0} takes the driving time and {1} the
                        // occurrence count in the week.
                        case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                            return TextResources.GetText(1604, "Lenkzeit zwischen zwei täglichen Ruhezeiten überschritten. {1}.Vorkommnis dieser Woche. Lenkzeit ist {0} Std.", new object[2] { "{0}", "{1}" });
                        // I45 and I46 share the driving-time slot layout of I2 but have no
                        // occurrence slot.
                        case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                            return TextResources.GetText(9409, "Verlängerte Tageslenkzeit vor Wochenruhezeit am Heimstandort überschritten, Lenkzeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                            return TextResources.GetText(9410, "Verlängerte Tageslenkzeit vor Wochenruhezeit am Heimstandort, mit Dokumentation erlaubt. Lenkzeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                            return TextResources.GetText(1605, "Lenkzeit zwischen zwei täglichen Ruhezeiten mehr als 2 Mal pro Woche verlängert. {1}.Vorkommnis. Lenkzeit ist {0} Std. ", new object[2] { "{0}", "{1}" });
                        case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                            // The limit values are filled in now and the measured pause is moved
                            // from slot {2} to slot {0}; for example, with DrivePause of 45
                            // minutes the first part reads "Lenkpause von 45 Min. nach ..." and
                            // still holds "{0}".
                            string s3 = TextResources.GetText(4001, "Lenkpause von {0} Min. nach {1} Std. Lenkzeit nicht eingehalten. Lenkpausen sind nur {2} Min.", new object[3]
                            {
                 lawSettings.DrivePause.TotalMinutes,
                 lawSettings.DrivetimeWithoutPause.FormatTimeSpan(),
                 "{0}"
                            });
                            // The second part's own slot {0} is filled with the literal "{1}", so
                            // in the joined result the driving time becomes the caller's second
                            // value.
                            string s4 = TextResources.GetText(5195, "Lenkzeit ist {0} Std.", new object[1]
                            {
                 "{1}"
                            });
                            // Joining the two parts with ", " yields one template whose slots are
                            // {0} (pause minutes) and {1} (driving time), in that order.
                            return s3 + ", " + s4;
                        // Same fill pattern as the first part of I4: both limits from the
                        // settings, and the continuous driving time moved from {2} to {0}; this
                        // group uses id 6 while the Swiss groups use id 27 for the same default
                        // text.
                        case InfringementNumber.I7_Too_much_drive_without_pause:
                            return TextResources.GetText(6, "Lenkpause von {0} Min. nach {1} Std. Lenkzeit nicht eingehalten, kontinuierliche Lenkzeit ist {2} Std.", new object[3]
                            {
                 lawSettings.DrivePause.TotalMinutes,
                 lawSettings.DrivetimeWithoutPause.FormatTimeSpan(),
                 "{0}"
                            });
                        // Both slots pass through: {0} the rest length and {1} the count of
                        // reductions since the last weekly rest.
                        case InfringementNumber.I5_Too_many_short_weekly_rests:
                            return TextResources.GetText(1927, "Tägliche Ruhezeit unterschritten. Ruhezeit ist {0} Std. {1}.Verkürzung seit Wochenruhezeit", new object[2]
                            {
                 "{0}",
                 "{1}"
                            });
                        case InfringementNumber.I6_Daily_rest_insufficient:
                            return TextResources.GetText(1383, "Tägliche Ruhezeit unterschritten. Ruhezeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I8_Too_much_work_without_pause:
                            return TextResources.GetText(3376, "Arbeitszeit von {0} Std. bis zur Arbeitspause von {1} Std. überschritten. Arbeitszeit ist {2} Std.");
                        // The caller fills {0} with the span during which no daily rest was
                        // started.
                        case InfringementNumber.I9_Rest_too_short:
                            return TextResources.GetText(1353, "Tägliche Ruhezeit nicht begonnen während {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I10_Exceeded_weekly_drive_time:
                            return TextResources.GetText(1606, "Wöchentliche Lenkzeit überschritten. Lenkzeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I11_Exceeded_double_week_drive_time:
                            return TextResources.GetText(1607, "Zwei-wöchentliche Lenkzeit überschritten. Lenkzeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                            return TextResources.GetText(1608, "Arbeitszeit pro Woche überschritten. Arbeitszeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I13_Exceeded_week_duration:
                            return TextResources.GetText(1727, "Wochendauer überschritten. Wochendauer ist {0} Std.", new object[1] { "{0}" });
                        // The US laws keep both slots; the other laws of this group fill slot {1}
                        // with an empty string, so their text ends after the rest length and only
                        // {0} remains.
                        case InfringementNumber.I14_Week_rest_insufficient:
                            if (lawSettings.Law == Laws.US_Nat || lawSettings.Law == Laws.US_INTRA || lawSettings.Law == Laws.US_INTER)
                            {
                                // Text 6336 has no fixed 45 h figure, unlike 5118 below.
                                return TextResources.GetText(6336, "Wöchentliche Ruhezeit über 14 Tage nicht eingehalten. Ruhezeit ist {0} Std. {1}", new object[2] { "{0}", "{1}" });
                            }
                            else
                            {
                                return TextResources.GetText(5118, "Wöchentliche Ruhezeit über 14 Tage von 45 Std. nicht eingehalten. Ruhezeit ist {0} Std. {1}", new object[2] { "{0}", "" });
                            }
                        case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                            return TextResources.GetText(1928, "Tägliche Ruhezeit unterschritten bei Mehrfahrerbesatzung. Ruhezeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I17_Work_pause_30_min_incomplete:
                            return TextResources.GetText(3377, "Arbeitspause von {0} Std. bei bis zu {1} Std. Arbeitszeit nicht eingehalten. Arbeitspause ist nur {2} Std.");
                        case InfringementNumber.I18_Work_pause_45_min_incomplete:
                            return TextResources.GetText(3378, "Arbeitspause von {0} Std. bei über {1} Std. Arbeitszeit nicht eingehalten. Arbeitspause ist nur {2} Std.");
                        case InfringementNumber.I19_Work_time_in_day_exceeded:
                            return TextResources.GetText(3379, "Tägliche Arbeitszeit von {0} Std. überschritten. Arbeitszeit ist {1} Std.");
                        case InfringementNumber.I21_Speed_infringement:
                            return TextResources.GetText(2300, "Geschwindigkeitsübertretung {0} Km/h für {1} sec", new object[2] { "{0}", "{1}" });
                        case InfringementNumber.I22_Tachograph_error:
                            return TextResources.GetText(2298, "Fehler: {0}.", new object[1] { "{0}" });
                        case InfringementNumber.I23_Tachograph_event:
                            return TextResources.GetText(2299, "Ereignis: {0} für {1} sec", new object[2] { "{0}", "{1}" });
                        case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                            return TextResources.GetText(4159, "Wochendauer im grenzüberschreitenden Personenverkehr überschritten. Wochendauer ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                            return TextResources.GetText(4160, "Wochenruhezeit im grenzüberschreitenden Personenverkehr nicht eingehalten. Ruhezeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I27_Week_average_exceeded:
                            return TextResources.GetText(4615, "Wochendurchschnitt ({0} Std. über letzte {1} Wochen) um {2} Std. überschritten. Wochendurchschnitt ist {3} Std.", new object[4] { "{0}", "{1}", "{2}", "{3}" });
                        // Only the minimum pause length comes from the settings, as TotalMinutes;
                        // the measured pause total and the driving time are moved from {1} and {2}
                        // to {0} and {1}.
                        case InfringementNumber.I28_Drive_pauses_insufficient:
                            return TextResources.GetText(5442, "Lenkpausen von mindestens {0} Min. sind weniger als 1/6 der Lenkzeit. Pausen sind {1} Min. Lenkzeit ist {2} Std.", new object[3]
                            {
                                 lawSettings.MinimalDrivePause.TotalMinutes,
                                 "{0}",
                                 "{1}"
                            });
                        // Here slot {0} is filled with the fixed literal "30,2x20,3x15" rather
                        // than a settings value, and the two measured slots are renumbered as in
                        // I28.
                        case InfringementNumber.I29_Drive_pause_insufficient:
                            return TextResources.GetText(5589, "Lenkpausen von mindestens {0} Min. sind ungenügend. Pausen sind {1} Min. Lenkzeit ist {2} Std.", new object[3]
                            {
                                 "30,2x20,3x15",
                                 "{0}",
                                 "{1}"
                            });
                        // The US/other split mirrors I14, but both branches keep slot {1}, so the
                        // caller supplies two values here for every law in the group.
                        case InfringementNumber.I30_Weekly_rest_insufficient:
                            if (lawSettings.Law == Laws.US_Nat || lawSettings.Law == Laws.US_INTRA || lawSettings.Law == Laws.US_INTER)
                            {
                                return TextResources.GetText(6337, "Wöchentliche reduzierte Ruhezeit nicht eingehalten. Ruhezeit ist {0} Std. {1}", new object[2] { "{0}", "{1}" });
                            }
                            else
                            {
                                return TextResources.GetText(5672, "Wöchentliche reduzierte Ruhezeit von 24 Std. nicht eingehalten. Ruhezeit ist {0} Std. {1}", new object[2] { "{0}", "{1}" });
                            }
                        case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                            // Slot {0} takes the missing compensation time and {1} is passed on
                            // unchanged.
                            return TextResources.GetText(8201, "Wöchentliche reduzierte Ruhezeit nicht eingehalten im internationalen Güterverkehr. Fehlende Kompensation ist {0} Std. {1}", new object[2] { "{0}", "{1}" });
                        case InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period:
                            // The duration is formatted here with the custom TimeSpan format
                            // "mm\\:ss", where the backslash escapes the colon; a Duration of 12
                            // min 7 s gives "12:07", so no slot remains for the caller.
                            return TextResources.GetText(8616, "Unberechtigte Kartenentnahme vor dem Ende der täglichen Arbeitszeit für {0} Minuten", new object[] { infri.Duration.ToString("mm\\:ss") });
                        case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
                            // Uses the empty-size array form; the single slot still passes through
                            // as "{0}".
                            return TextResources.GetText(6045, "Lenkpause nach 3 Std. in der Nacht im grenzüberschreitenden Personenverkehr nicht eingehalten. Kontinuierliche Lenkzeit ist {0} Std.", new object[] { "{0}" });
                        default:
                            // Numbers not listed, for example I20, are handled by
                            // CommonInfringementText.
                            return CommonInfringementText(infri, lawSettings);
                    }
                // Both Swiss ARV2 laws share this list; several numbers use different ids than the
                // large group, such as I2, I3, I12 and I14.
                case Laws.SwitzerlandARV2:
                case Laws.SwitzerlandARV2Bus:
                    switch (infri.Number)
                    {
                        case InfringementNumber.I0_NoInfri:
                            return TextResources.GetText(1379, "Keine Übertretung");
                        case InfringementNumber.I1_Pause_not_made:
                            return TextResources.GetText(2, "Pausenschaltung nicht vorgenommen (Arbeitszeit >= {0} Std.)", new object[1]
                            {
                 lawSettings.PeriodeBreakW.FormatTimeSpan()
                            });
                        case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                            // Unlike text 1604 in the large group, this text states by how much
                            // the driving time was exceeded and has a single slot.
                            return TextResources.GetText(1380, "Lenkzeit zwischen Ruhezeiten überschritten um {0} Std.", new object[1]
                            {
                 "{0}"
                            });
                        case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                            return TextResources.GetText(9409, "Verlängerte Tageslenkzeit vor Wochenruhezeit am Heimstandort überschritten, Lenkzeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                            return TextResources.GetText(9410, "Verlängerte Tageslenkzeit vor Wochenruhezeit am Heimstandort, mit Dokumentation erlaubt. Lenkzeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                            // Two slots: the extension in hours and the occurrence number in the
                            // week.
                            return TextResources.GetText(1381, "Lenkzeit zwischen Ruhezeiten verlängert um {0} Std. {1}.Vorkommnis in der Woche", new object[2]
                            {
                 "{0}",
                 "{1}"
                            });
                        case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                            // Same two-part build as in the large group: the limits from the
                            // settings, the measured pause moved into {0} and the driving time
                            // moved into {1}, joined with ", ".
                            string s1 = TextResources.GetText(4001, "Lenkpause von {0} Min. nach {1} Std. Lenkzeit nicht eingehalten. Lenkpausen sind nur {2} Min.", new object[3]
                            {
                 lawSettings.DrivePause.TotalMinutes,
                 lawSettings.DrivetimeWithoutPause.FormatTimeSpan(),
                 "{0}"
                            });
                            string s2 = TextResources.GetText(5195, "Lenkzeit ist {0} Std.", new object[1]
                            {
                 "{1}"
                            });
                            return s1 + ", " + s2;
                        case InfringementNumber.I7_Too_much_drive_without_pause:
                            // Id 27 with the same slot layout as id 6 in the large group: two
                            // limits from the settings and the continuous driving time in {0}.
                            return TextResources.GetText(27, "Lenkpause von {0} Min. nach {1} Std. Lenkzeit nicht eingehalten, kontinuierliche Lenkzeit ist {2} Std.", new object[3]
                            {
                 lawSettings.DrivePause.TotalMinutes,
                 lawSettings.DrivetimeWithoutPause.FormatTimeSpan(),
                 "{0}"
                            });
                        case InfringementNumber.I5_Too_many_short_weekly_rests:
                            return TextResources.GetText(1927, "Tägliche Ruhezeit unterschritten. Ruhezeit ist {0} Std. {1}.Verkürzung seit Wochenruhezeit", new object[2]
                            {
                 "{0}",
                 "{1}"
                            });
                        case InfringementNumber.I6_Daily_rest_insufficient:
                            return TextResources.GetText(1383, "Tägliche Ruhezeit unterschritten. Ruhezeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I8_Too_much_work_without_pause:
                            return TextResources.GetText(3376, "Arbeitszeit von {0} Std. bis zur Arbeitspause von {1} Std. überschritten. Arbeitszeit ist {2} Std.");
                        case InfringementNumber.I9_Rest_too_short:
                            return TextResources.GetText(1353, "Tägliche Ruhezeit nicht begonnen während {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I10_Exceeded_weekly_drive_time:
                            return TextResources.GetText(1606, "Wöchentliche Lenkzeit überschritten. Lenkzeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I11_Exceeded_double_week_drive_time:
                            return TextResources.GetText(1607, "Zwei-wöchentliche Lenkzeit überschritten. Lenkzeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                            // For this group weekly work time uses id 4620 instead of 1608; the
                            // caller still fills only {0}.
                            return TextResources.GetText(4620, "Arbeitszeit pro Woche überschritten (Meldepflichtige Überzeit). Arbeitszeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I13_Exceeded_week_duration:
                            return TextResources.GetText(1727, "Wochendauer überschritten. Wochendauer ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I14_Week_rest_insufficient:
                            // Gives the same 24 h weekly rest text as the early Switzerland check,
                            // without any Overtime2 or occurrence test.
                            return TextResources.GetText(1726, "Wochen-Ruhezeit von 24 Std. unterschritten. Ruhezeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                            return TextResources.GetText(1928, "Tägliche Ruhezeit unterschritten bei Mehrfahrerbesatzung. Ruhezeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I17_Work_pause_30_min_incomplete:
                            return TextResources.GetText(3377, "Arbeitspause von {0} Std. bei bis zu {1} Std. Arbeitszeit nicht eingehalten. Arbeitspause ist nur {2} Std.");
                        case InfringementNumber.I18_Work_pause_45_min_incomplete:
                            return TextResources.GetText(3378, "Arbeitspause von {0} Std. bei über {1} Std. Arbeitszeit nicht eingehalten. Arbeitspause ist nur {2} Std.");
                        case InfringementNumber.I19_Work_time_in_day_exceeded:
                            return TextResources.GetText(3379, "Tägliche Arbeitszeit von {0} Std. überschritten. Arbeitszeit ist {1} Std.");
                        case InfringementNumber.I21_Speed_infringement:
                            return TextResources.GetText(2300, "Geschwindigkeitsübertretung {0} Km/h für {1} sec", new object[2] { "{0}", "{1}" });
                        case InfringementNumber.I22_Tachograph_error:
                            return TextResources.GetText(2298, "Fehler: {0}.", new object[1] { "{0}" });
                        case InfringementNumber.I23_Tachograph_event:
                            return TextResources.GetText(2299, "Ereignis: {0} für {1} sec", new object[2] { "{0}", "{1}" });
                        default:
                            // I20, I25 to I30 and the other numbers not listed go to the shared
                            // fallback.
                            return CommonInfringementText(infri, lawSettings);
                    }
                // These laws first passed the 24 h weekly rest check at the top; everything else
                // for them is answered here.
                case Laws.SwitzerlandZPV_Max_90:
                case Laws.OEAMT:
                    switch (infri.Number)
                    {
                        case InfringementNumber.I0_NoInfri:
                            return TextResources.GetText(1379, "Keine Übertretung");
                        case InfringementNumber.I1_Pause_not_made:
                            return TextResources.GetText(2, "Pausenschaltung nicht vorgenommen (Arbeitszeit >= {0} Std.)", new object[1]
                            {
                 lawSettings.PeriodeBreakW.FormatTimeSpan()
                            });
                        // For these laws driving time between daily rests gets an empty text
                        // rather than a fallback, so callers receive "" and not null.
                        case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                        case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                            return "";
                        case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                            string s1 = TextResources.GetText(4001, "Lenkpause von {0} Min. nach {1} Std. Lenkzeit nicht eingehalten. Lenkpausen sind nur {2} Min.", new object[3]
                            {
                 lawSettings.DrivePause.TotalMinutes,
                 lawSettings.DrivetimeWithoutPause.FormatTimeSpan(),
                 "{0}"
                            });
                            string s2 = TextResources.GetText(5195, "Lenkzeit ist {0} Std.", new object[1]
                            {
                 "{1}"
                            });
                            return s1 + ", " + s2;
                        case InfringementNumber.I7_Too_much_drive_without_pause:
                            // The break length is the fixed text "45" instead of DrivePause from
                            // the settings; the driving limit still comes from the settings and
                            // the continuous driving time goes into {0}.
                            return TextResources.GetText(27, "Lenkpause von {0} Min. nach {1} Std. Lenkzeit nicht eingehalten, kontinuierliche Lenkzeit ist {2} Std.", new object[3]
                            {
                 "45",
                 lawSettings.DrivetimeWithoutPause.FormatTimeSpan(),
                 "{0}"
                            });
                        case InfringementNumber.I5_Too_many_short_weekly_rests:
                            // Id 3106 counts reductions within the week, while 1927 in the other
                            // groups counts them since the weekly rest; slots are the same.
                            return TextResources.GetText(3106, "Tägliche Ruhezeit unterschritten. Ruhezeit ist {0} Std. {1}.Verkürzung in dieser Woche", new object[2]
                            {
                 "{0}",
                 "{1}"
                            });
                        case InfringementNumber.I6_Daily_rest_insufficient:
                            return TextResources.GetText(1383, "Tägliche Ruhezeit unterschritten. Ruhezeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I8_Too_much_work_without_pause:
                            return TextResources.GetText(3376, "Arbeitszeit von {0} Std. bis zur Arbeitspause von {1} Std. überschritten. Arbeitszeit ist {2} Std.");
                        case InfringementNumber.I9_Rest_too_short:
                            return TextResources.GetText(1353, "Tägliche Ruhezeit nicht begonnen während {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I10_Exceeded_weekly_drive_time:
                            return TextResources.GetText(1606, "Wöchentliche Lenkzeit überschritten. Lenkzeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I11_Exceeded_double_week_drive_time:
                            // This number uses an overtime text (4622) with the weekly work time
                            // in {0}, not the two-week driving time text of the other groups.
                            return TextResources.GetText(4622, "Meldepflichtige Überzeitarbeit. Arbeitszeit pro Woche ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                            return TextResources.GetText(1608, "Arbeitszeit pro Woche überschritten. Arbeitszeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I13_Exceeded_week_duration:
                            // Id 4623 replaces 1727, describing the span between two weekly rests,
                            // with one slot for its length.
                            return TextResources.GetText(4623, "Einsatzzeit zwischen zwei wöchentlichen Ruhezeiten überschritten. Einsatzzeit ist {0} Std.", new object[1] { "{0}" });
                        case InfringementNumber.I14_Week_rest_insufficient:
                            // Reached only when the early check did not match, that is when
                            // Overtime2 is not exactly 24 hours.
                            return TextResources.GetText(5138, "Wöchentlicher Ruhetag nicht eingehalten", new object[1] { "{0}" });
                        case InfringementNumber.I17_Work_pause_30_min_incomplete:
                            return TextResources.GetText(3377, "Arbeitspause von {0} Std. bei bis zu {1} Std. Arbeitszeit nicht eingehalten. Arbeitspause ist nur {2} Std.");
                        case InfringementNumber.I18_Work_pause_45_min_incomplete:
                            return TextResources.GetText(3378, "Arbeitspause von {0} Std. bei über {1} Std. Arbeitszeit nicht eingehalten. Arbeitspause ist nur {2} Std.");
                        case InfringementNumber.I19_Work_time_in_day_exceeded:
                            return TextResources.GetText(3379, "Tägliche Arbeitszeit von {0} Std. überschritten. Arbeitszeit ist {1} Std.");
                        case InfringementNumber.I21_Speed_infringement:
                            return TextResources.GetText(2300, "Geschwindigkeitsübertretung {0} Km/h für {1} sec", new object[2] { "{0}", "{1}" });
                        case InfringementNumber.I22_Tachograph_error:
                            return TextResources.GetText(2298, "Fehler: {0}.", new object[1] { "{0}" });
                        case InfringementNumber.I23_Tachograph_event:
                            return TextResources.GetText(2299, "Ereignis: {0} für {1} sec", new object[2] { "{0}", "{1}" });
                        case InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period:
                            // Passes an empty argument array and does not use Duration, so this
                            // text has no time in it, unlike the I38 text in the large group.
                            return TextResources.GetText(8612, "Unberechtigte Kartenentnahme vor dem Ende der täglichen Arbeitszeit", new object[] { });
                        default:
                            // I45, I46, I15 and other unlisted numbers fall back to
                            // CommonInfringementText here as well.
                            return CommonInfringementText(infri, lawSettings);
                    }
            }
            // Reached only for laws in no case label; string.Format on the enum gives its member
            // name, for example "I14_Week_rest_insufficient", or the plain number for a value the
            // enum does not define.
            return TextResources.GetText(1389, "Gesetzesvorschrift nicht definiert: Übertetung Nr, {0}", new object[1]
            {
         string.Format("{0}",  infri.Number)
            });
        }
    }
}
