/*
 * Builds the display texts for infringements, each taken from TextResources.GetText with a numeric
 * text id and a German text. CommonInfringementText handles country-entry, manual-entry,
 * night-work and extended night bus rules itself, passes any other number to TachodiskFaultTexts,
 * and falls back to a generic label plus the infringement number when that returns an empty
 * string. GetArticleText builds the article line from LocalArticleText, or from the
 * InfringementAdditional description for an overloaded public pass. For six laws it adds a
 * severity tag, but only for expert or police-control licences.
 */
using Newtonsoft.Json;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using System;
using TachoPlus.Licensing;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Infringements
{
    public static partial class InfractionTexts
    {
        /// <summary>
        /// Maps tachograph-disk infringement numbers to their texts. Any other number gives an
        /// empty string, which CommonInfringementText reads as "not a disk fault".
        /// </summary>
        public static string TachodiskFaultTexts(InfringementBase infri)
        {
            switch (infri.Number)
            {
                case InfringementNumber.I50_Tachodisk_error_general:
                    return TextResources.GetText(10, "Nicht spezifizierter Fehler auf Tachoscheibe");
                case InfringementNumber.I51_Tachodisk_driver_family_name_missing: // FP 314.2a: Absence of driver name
                    return TextResources.GetText(11, "Fahrer-Name nicht auf Tachoscheibe eingetragen");
                case InfringementNumber.I52_Tachodisk_driver_first_name_missing: // FP 314.2b: Absence of driver first name
                    return TextResources.GetText(12, "Fahrer Vorname nicht auf Tachoscheibe eingetragen");
                case InfringementNumber.I53_Tachodisk_place_departure_missing_: // FP 314.2c: Absence of departure location
                    return TextResources.GetText(13, "Abfahrtsort nicht auf Tachoscheibe eingetragen");
                case InfringementNumber.I54_Tachodisk_arrival_place_missing: // FP 314.2d: Absence of arrival location
                    return TextResources.GetText(14, "Ankunftsort nicht auf Tachoscheibe eingetragen");
                case InfringementNumber.I55_Tachodisk_departure_time_missing: // FP 314.2e: Absence of departure date
                    return TextResources.GetText(15, "Abfahrtsdatum nicht auf Tachoscheibe eingetragen");
                case InfringementNumber.I56_Tachodisk_arrival_time_missing: // FP 314.2f: Absence of arrival date
                    return TextResources.GetText(16, "Ankunftsdatum nicht auf Tachoscheibe eingetragen");
                case InfringementNumber.I57_Tachodisk_licence_plate_missing: // FP 314.2g: Absence of Vehicle License plate
                    return TextResources.GetText(17, "Fahrzeugkennzeichen nicht auf Tachoscheibe eingetragen");
                case InfringementNumber.I58_Tachodisk_end_km_missing: // FP 314.2h: Absence of total km at end of recording
                    return TextResources.GetText(18, "Ende Kilometertand nicht auf Tachoscheibe eingetragen");
                case InfringementNumber.I59_Tachodisk_start_km_missing: // FP 314.2i: Absence of total km at start and recording
                    return TextResources.GetText(19, "Anfangs Kilometertand nicht auf Tachoscheibe eingetragen");
                case InfringementNumber.I60_Tachodisk_total_km_missing: // FP 315.2: Absence of driven km recording
                    return TextResources.GetText(20, "Gefahrene Kilometer nicht auf Tachoscheibe eingetragen");
                case InfringementNumber.I61_Tachodisk_damaged: // Diskette dirty or damaged
                    return TextResources.GetText(1384, "Tachoscheibe verschmutzt oder beschädigt");
                case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                    return TextResources.GetText(1385, "Tachograph für Pause und Arbeit nicht bedient");
                case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                    return TextResources.GetText(1386, "Tachoscheibe über den zulässigen Zeitraum hinaus benützt");
                case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                    return TextResources.GetText(1387, "Handaufzeichnungen bei Betriebsstörungen des Tachographen nicht vorhanden");
                case InfringementNumber.I65_Tachodisk_not_present:
                    return TextResources.GetText(22, "Tachoscheibe nicht vorhanden");

                // Unlike the other cases, the text comes from the infringement's own
                // AdditionalText rather than from the resources.
                case InfringementNumber.I34_Manual_tachograph_entry_missing: // there is no manual entry for the prev driving time
                                                                                          // additional text is like this: <driver>;Fahrten;8.0h
                    string[] ss = infri.AdditionalText.Split(';'); // take text before first ';'
                    // Split on a non-null string always returns at least one element, so an empty
                    // AdditionalText gives "" here rather than reaching the return below.
                    if (ss.Length > 0)
                        return ss[0];
                    return "";

                case InfringementNumber.I68_Tachograph_disk_incorrect: // Nicht passendes Einlageblatt
                    return TextResources.GetText(8027, "Nicht passendes Einlageblatt");

                // The empty string is the signal the default branch of CommonInfringementText
                // tests for, so unknown numbers must keep returning exactly "".
                default:
                    return "";
            }
        }

        /// <summary>
        /// Creates text for infringements common to all laws. When no specific text is known, the infringement number is shown.
        /// </summary>
        private static string CommonInfringementText(InfringementBase infri, LawSettings lawSettings)
        {
            string strLocalText = "";

            // Some cases return at once and others set strLocalText and break. Both paths give the
            // same result, because nothing runs between the switch and the final return.
            switch (infri.Number)
            {
                case InfringementNumber.I24_Country_entry_different_from_gps_position:
                    strLocalText = TextResources.GetText(8222, "Landeingabe stimmt nicht mit der GNSS Position überein.");
                    break;

                case InfringementNumber.I31_Country_entry_shift_start_missing:
                    return TextResources.GetText(8594, "Landeingabe am Arbeitsbeginn nicht vorhanden");

                case InfringementNumber.I32_Country_entry_shift_end_missing:
                    return TextResources.GetText(8595, "Landeingabe am Arbeitsende nicht vorhanden");

                case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
                    return TextResources.GetText(8472, "Landeingabe nach Grenzübertritt nicht gemacht");

                case InfringementNumber.I33_Vehicle_check_before_departure_missing:
                    return TextResources.GetText(5521, "Prüfung des Fahrzeugs vor Abfahrt nicht als Arbeitszeit aufgezeichnet");

                // I34 is matched here first, so the AdditionalText-based I34 branch in
                // TachodiskFaultTexts runs only when that method is called directly.
                case InfringementNumber.I34_Manual_tachograph_entry_missing:
                    return TextResources.GetText(6719, "Tachographen-Nachträge nicht vorhanden für {0} Std.");

                case InfringementNumber.I35_Manual_tachograph_entry_missing_possible_old_TG_version:
                    return TextResources.GetText(6720, "Tachographen-Nachträge fehlen, möglicherweise wurden sie eingegeben, aber vom Tachografen nicht gespeichert.");

                case InfringementNumber.I36_Night_worktime_exceeded:
                    return TextResources.GetText(6473, "Zulässige Arbeitszeit bei Nachtarbeit überschritten. Arbeitszeit ist {0} Std.");

                case InfringementNumber.I40_Extended_Night_Bus_Drive_MaxTeamShiftExceeded:
                    strLocalText = TextResources.GetText(8330, "Maximum der TEAM Schichtzeit überschritten");
                    break;

                case InfringementNumber.I41_Extended_Night_Bus_Drive_MaxDriveTimeExceededForDriver:
                    // The limit comes from the law settings in minutes. For example, 270 becomes a
                    // 4:30 TimeSpan before formatting, so the text's first value is the configured
                    // limit and its second is the driver's actual drive time taken from Overtime2.
                    string sMaxTime = TplusConverter.FormatTimeSpan(TimeSpan.FromMinutes(lawSettings.referenceSettings.ExtendedNightDriveRulesSettings.MaxDriveTimeBeforeDriverNeedsToChange), false);
                    string sTime = TplusConverter.FormatTimeSpan(infri.Overtime2, false);
                    strLocalText = TextResources.GetText(8333, "Maximale Fahrzeit von {0} Std. überschritten ohne Fahrerwechsel. Fahrzeit ist {1} Std.", sMaxTime, sTime);
                    break;

                case InfringementNumber.I42_Extended_Night_Bus_Drive_VehicleNotOperatedInTeam:
                    // This text uses Overtime, not Overtime2 as I41 does, for the time driven
                    // outside team operation.
                    strLocalText = TextResources.GetText(8334, "Nicht im TEAM gefahren für {0} Std. ", TplusConverter.FormatTimeSpan(infri.Overtime, false));
                    break;

                case InfringementNumber.I47_Ferry_symbol_entered_too_late:
                    strLocalText = TextResources.GetText(8596, "Fähre / Zug Ende Symbol fehlt oder ist zu spät eingegeben");
                    break;

                default:
                    // Every number without its own case lands here, including all tachograph disk
                    // faults, so new disk faults only need a case in TachodiskFaultTexts.
                    string strDiskFault = TachodiskFaultTexts(infri);
                    if (strDiskFault == "") // no known fault? Show only the number then, this is mainly for tests
                    {
                        // String.Format renders the enum by its name, or by its numeric value if
                        // it has no defined name. A number with no text therefore shows as the
                        // "Übertretung Nr." text followed by a space and that name.
                        strLocalText = TextResources.GetText(8028, "Übertretung Nr.") + String.Format(" {0}", infri.Number);
                    }
                    else
                    {
                        // A non-empty disk fault text is used unchanged; no number is appended.
                        strLocalText = strDiskFault; 
                    }
                    break;
            }

            return strLocalText;
        }

        /// <summary>
        /// Public entry point that passes the infringement's own AdditionalText on to
        /// GetArticleText.
        /// </summary>
        public static string ArticleText(InfringementBase infri, LawSettings lawSettings)
        {
            return GetArticleText(lawSettings, infri, infri.AdditionalText);
        }

        internal static string GetArticleText(LawSettings lawSettings, InfringementBase infri, string addionalText)
        {
            string s;

            // An overloaded public pass takes its article text from the second element of the
            // title-and-description pair, skipping LocalArticleText and the severity tag.
            if (infri.Number == InfringementNumber.PublicPassOverloaded)
            {
                s = InfringementAdditional.GetTitleAndDescription(infri).Item2;
            }
            else
            {
                string p = "";

                // The severity tag is only considered for these six laws; every other law gets the
                // plain article text.
                if ((lawSettings.Law == Laws.A) || (lawSettings.Law == Laws.DaE) ||
                    (lawSettings.Law == Laws.F) || (lawSettings.Law == Laws.NL) ||
                    (lawSettings.Law == Laws.NL0) || (lawSettings.Law == Laws.UK))
                {
                    // Infringements with severity class NONE never get a tag, whatever the
                    // licence.
                    if (infri.SeverityClass != InfringementSeverity.NONE)
                    {
                        // Even with a severity class, the tag is shown only when the licence flags
                        // mark an expert or police-control installation.
                        if (LicenceFlags.IsExpert || LicenceFlags.IsPoliceControl)
                        {
                            // The tag is two spaces and the enum name in brackets. For a severity
                            // class named X, the final text is the article text followed by "
                            // [X]".
                            p = "  [" + infri.SeverityClass.ToString() + "]";
                        }
                    }
                }

                // p is still empty when any of the conditions above failed, so the article text is
                // then returned unchanged.
                s = LocalArticleText(lawSettings, infri.Number) + p;
            }
            
            return s;
        }
    }
}
