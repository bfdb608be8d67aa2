/*
 * Builds the multi-line tooltip texts shown for calendar days: vehicle day status, control
 * downloads, driver notes and remarks, attestations, a driver's daily time balance, and
 * reference-data downloads. Each method starts a new StringBuilder, appends one line per
 * applicable fact, and returns the builder for the caller to display or extend. Every piece of
 * wording comes from TextResources.GetText, which is given a numeric id and a German text.
 * Timestamps are treated as UTC. They are shifted with UtcToUserTime into the given TimeZoneInfo
 * and then formatted with "d" (short date) or "g" (short date and time). When currentCulture is
 * not blank, formatting uses CultureInfo.CreateSpecificCulture(currentCulture); otherwise it uses
 * the thread's current culture. The methods share no state and can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DradeVik.Resources;
using DradeVik.Tplus;
using TachoPlus.Licensing;
using GaltaFen.DataContract;

using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.CommonProperties;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;

namespace TPlus.Wrapper.Calendar
{
    /// <summary>
    /// Has no fields. Each call builds its own StringBuilder, so one tooltip's text never carries
    /// over into another.
    /// </summary>
    public static class TooltipRules
    {
        /// <summary>
        /// Describes a vehicle's day in this order: odometer, company lock and download, archive
        /// gap, and registration changes. Each part is added only when its data is present.
        /// </summary>
        public static StringBuilder DayToolTipVehicleInfo(DayActivityInfo va, string currentCulture,
            TimeZoneInfo timeZoneInfo)
        {
            var toolTipText = new StringBuilder();

            // A null va adds no lines, so the caller gets an empty builder.
            if (va != null)
            {

                // The end odometer reading is shown only when OdoEnd has a value. When Km also has
                // a value, the distance driven is shown beside it using the two-argument text
                // 5147.
                if (va.OdoEnd.HasValue)
                {
                    if (va.Km.HasValue)
                    {
                        toolTipText.Append(TextResources.GetText(5147, "Km: {0} ({1})", va.OdoEnd, va.Km) +
                                           Environment.NewLine);
                    }
                    else
                    {
                        toolTipText.Append(TextResources.GetText(5148, "Km: {0}", va.OdoEnd) + Environment.NewLine);
                    }
                }

                // Everything up to the gap switch is inside this block, including both download
                // variants. A download is therefore described only for a day that has a lock-in
                // time.
                if (va.LockInTime != null)
                {
                    string lockInTime;
                    // Lock dates use the short date format. A null LockOutTime leaves lockOutTime
                    // null, and that null is passed on as the second format argument.
                    if (!string.IsNullOrWhiteSpace(currentCulture))
                        lockInTime = va.LockInTime?.UtcToUserTime(timeZoneInfo)
                            .ToString("d", CultureInfo.CreateSpecificCulture(currentCulture));
                    else
                        lockInTime = va.LockInTime?.UtcToUserTime(timeZoneInfo).ToString("d");
                    string lockOutTime;
                    if (!string.IsNullOrWhiteSpace(currentCulture))
                        lockOutTime = va.LockOutTime?.UtcToUserTime(timeZoneInfo)
                            .ToString("d", CultureInfo.CreateSpecificCulture(currentCulture));
                    else
                        lockOutTime = va.LockOutTime?.UtcToUserTime(timeZoneInfo).ToString("d");
                    // The lock line names the company card number. The company's name and address
                    // follow on a separate line that starts with a space.
                    toolTipText.Append(TextResources.GetText(5149, "Unternehmenssperre {0} - {1} durch {2}", lockInTime,
                                           lockOutTime, va.LockCompanyCardNumber) +
                                       Environment.NewLine);
                    toolTipText.Append(" " + va.LockCompanyName + " " + va.LockCompanyAddress + Environment.NewLine);

                    // A known download card selects text 5443, which carries the collection time
                    // and card number as arguments, followed by the company or workshop name.
                    // Without a card, the plainer text below is used, and only if a collection
                    // time exists.
                    if (va.DownloadCompanyOrWorkshopCardNumber != null)
                    {
                        string strCollectionTime;
                        if (!string.IsNullOrWhiteSpace(currentCulture))
                            strCollectionTime = va.CollectionTime?.UtcToUserTime(timeZoneInfo)
                                .ToString("g", CultureInfo.CreateSpecificCulture(currentCulture));
                        else
                            strCollectionTime = va.CollectionTime?.UtcToUserTime(timeZoneInfo).ToString("g");
                        toolTipText.Append(" " + TextResources.GetText(5443, "Download vom {0} mit Karte {1}",
                                               strCollectionTime, va.DownloadCompanyOrWorkshopCardNumber) +
                                           Environment.NewLine);
                        toolTipText.Append(" " + va.DownloadCompanyOrWorkshopName + Environment.NewLine);
                    }
                    else if (va.CollectionTime != null)
                    {
                        // In this variant the collection time is concatenated after text 5152
                        // rather than passed as a format argument. It is shown with "g", so it
                        // includes the time of day.
                        string strCollectionTime;
                        if (!string.IsNullOrWhiteSpace(currentCulture))
                            strCollectionTime = va.CollectionTime?.UtcToUserTime(timeZoneInfo)
                                .ToString("g", CultureInfo.CreateSpecificCulture(currentCulture));
                        else
                            strCollectionTime = va.CollectionTime?.UtcToUserTime(timeZoneInfo).ToString("g");
                        toolTipText.Append(" " + TextResources.GetText(5152, "Download vom ") + strCollectionTime + " " +
                                           Environment.NewLine);
                    }
                }

                // Gap values without a case here add no line. Both archive-gap cases add text 5154
                // as a second line after their own description.
                switch (va.Gap)
                {
                    case GapType.NoPower:
                        toolTipText.Append(TextResources.GetText(8105,"Fahrzeug ohne Stromversorgung") +
                                           Environment.NewLine);
                        break;
                    case GapType.GapNoOdo:
                        toolTipText.Append(TextResources.GetText(5153, "Archivierungslücke ohne gefahrene km.") +
                                           Environment.NewLine);
                        toolTipText.Append(TextResources.GetText(5154, "(es sind Daten vor- und nach diesem Datum vorhanden)") +
                                  Environment.NewLine);
                        break;

                    case GapType.GapInside:
                        toolTipText.Append(TextResources.GetText(5155, "Archivierungslücke mit gefahrenen km.") +
                                           Environment.NewLine);
                        toolTipText.Append(TextResources.GetText(5154, "(es sind Daten vor- und nach diesem Datum vorhanden)") +
                                  Environment.NewLine);
                        break;
                    // SimulatedDayOff covers a day where the odometer advanced but the driving
                    // unit recorded no activities.
                    case GapType.SimulatedDayOff:
                        toolTipText.Append(TextResources.GetText(5156, "Keine Akivitäten der Fahreinheit obwohl der Km-Stand zugenommen hat.") +
                                           Environment.NewLine);
                        break;
                }

                // The new and previous registrations each put their label and the plate on
                // separate lines. Both can appear on the same day.
                if (va.NewRegistration != null)
                {
                    toolTipText.Append(TextResources.GetText(5157, "Neues Kennzeichen:") + Environment.NewLine + va.NewRegistration + Environment.NewLine);
                }

                if (va.PreviosRegistration != null)
                {
                    toolTipText.Append(TextResources.GetText(5158, "Bisheriges Kennzeichen:") + Environment.NewLine + va.PreviosRegistration + Environment.NewLine);
                }
            }
            return toolTipText;
        }

        /// <summary>
        /// Describes a control download: the card used, the downloaded period, and the control
        /// type. activityInfo is dereferenced without a null check, so a null argument throws.
        /// </summary>
        public static StringBuilder FormatControlActivityToolTip(ControlActivityInfo activityInfo, string currentCulture,
            TimeZoneInfo timeZoneInfo)
        {
            var toolTipText = new StringBuilder();
            // The line break here is part of the text argument handed to GetText, not appended
            // after its result as elsewhere in this class.
            toolTipText.Append(TextResources.GetText(4052,"Kontrolldownload mit Karte:" + Environment.NewLine));
            toolTipText.Append("  " + activityInfo.ControlCardNumber + " " + Environment.NewLine);

            // A null DownloadPeriodBegin (and, below, a null DownloadPeriodEnd) leaves the string
            // null through the null-conditional chain.
            string periodBegin;
            if (!string.IsNullOrWhiteSpace(currentCulture))
                periodBegin = activityInfo.DownloadPeriodBegin?.UtcToUserTime(timeZoneInfo)
                    .ToString("d", CultureInfo.CreateSpecificCulture(currentCulture));
            else
                periodBegin = activityInfo.DownloadPeriodBegin?.UtcToUserTime(timeZoneInfo).ToString("d");

            string periodEnd;
            if (!string.IsNullOrWhiteSpace(currentCulture))
                periodEnd = activityInfo.DownloadPeriodEnd?.UtcToUserTime(timeZoneInfo)
                    .ToString("d", CultureInfo.CreateSpecificCulture(currentCulture));
            else
                periodEnd = activityInfo.DownloadPeriodEnd?.UtcToUserTime(timeZoneInfo).ToString("d");

            // The period line is written only when both ends are known. A half-open period adds
            // nothing.
            if (periodBegin != null && periodEnd != null)
            {
                toolTipText.Append("  " +TextResources.GetText(3044,
                                       "Daten vom {0} bis zum {1}", periodBegin, periodEnd) +
                                   Environment.NewLine);
            }

            // ControlType is cast to the ControlType enum for StringUtils.ControlTypeText. This
            // last line gets no trailing line break, so the text ends without one.
            toolTipText.Append("  " + DradeVik.Tplus.Utils.StringUtils.ControlTypeText((ControlType)activityInfo.ControlType));
            return toolTipText;
        }

        /// <summary>
        /// Lists driver notes first and then remarks. A null info, or a null list within it, simply
        /// contributes nothing.
        /// </summary>
        public static StringBuilder FormatNotesToolTip(DriverNotesAndRemarksInfo info, string currentCulture,
            TimeZoneInfo timeZoneInfo)
        {
            var toolTipText = new StringBuilder();

            // Each note becomes a header line "start - end Type:" followed by its text, indented
            // by two spaces. Both dates are UTC values converted to the user's zone and shown as
            // short dates.
            info?.DriverNoteInfos?.ForEach(note =>
            {
                if (string.IsNullOrWhiteSpace(currentCulture))
                {
                    toolTipText.Append(((note.StartDate).UtcToUserTime(timeZoneInfo)).ToString("d") + " - " +
                                       (note.EndDate.UtcToUserTime(timeZoneInfo)).ToString("d"));
                }
                else
                {
                    toolTipText.Append(((note.StartDate).UtcToUserTime(timeZoneInfo))
                        .ToString("d", CultureInfo.CreateSpecificCulture(currentCulture)) + " - " +
                                       (note.EndDate.UtcToUserTime(timeZoneInfo))
                                       .ToString("d", CultureInfo.CreateSpecificCulture(currentCulture)));
                }

                toolTipText.Append(" ");

                // A NoteType without a case here appends no label, so the colon follows the space
                // directly.
                switch (note.NoteType)     
                {
                    case NoteTypes.Note:
                        toolTipText.Append(TextResources.GetText(6153,"Notiz"));
                        break;

                    case NoteTypes.Annotation:
                        toolTipText.Append(TextResources.GetText(164, "Anmerkung"));
                        break;
                    case NoteTypes.Warn:
                        toolTipText.Append(TextResources.GetText(222, "Warnung"));
                        break;
                    case NoteTypes.Tima:
                        toolTipText.Append(TextResources.GetText(3479, "Zeiterfassung"));
                        break;
                }
                toolTipText.Append(":" + Environment.NewLine + "  " + note.Text + " " + Environment.NewLine);
            });
            // Each remark gets its own "Anmerkung:" header, with the remark text indented by two
            // spaces on the next line.
            info?.Remarks?.ForEach(remark =>
            {
                toolTipText.Append(TextResources.GetText(164, "Anmerkung") + ":" + Environment.NewLine);
                toolTipText.Append("  " + remark + Environment.NewLine);
            });

            // Drops the trailing line break of the text, whatever its length on this platform.
            if (toolTipText.Length > 2)
                toolTipText.Remove(toolTipText.Length - Environment.NewLine.Length, Environment.NewLine.Length);
            return toolTipText;
        }

        /// <summary>
        /// Lists attestation periods, each followed by a blank line. attestations is iterated
        /// without a null check, so it must not be null. An empty list yields an empty builder.
        /// </summary>
        public static StringBuilder FormatAttestationToolTip(List<DriverAttestationInfo> attestations, string currentCulture, TimeZoneInfo timeZoneInfo)
        {
            var toolTipText = new StringBuilder();

            foreach (var attestation in attestations)
            {
                // Unlike the other methods, the date range here is followed by a line break. This
                // puts the attestation type on a line of its own.
                if (string.IsNullOrWhiteSpace(currentCulture))
                {
                    toolTipText.Append((attestation.FromDate.UtcToUserTime(timeZoneInfo)).ToString("d")
                                       + " - "
                                       + (attestation.ToDate.UtcToUserTime(timeZoneInfo)).ToString("d"));
                }
                else
                {
                    toolTipText.Append((attestation.FromDate.UtcToUserTime(timeZoneInfo))
                        .ToString("d", CultureInfo.CreateSpecificCulture(currentCulture)) + " - "
                                       + (attestation.ToDate.UtcToUserTime(timeZoneInfo))
                                       .ToString("d", CultureInfo.CreateSpecificCulture(currentCulture)));
                }

                toolTipText.Append(Environment.NewLine);
                switch (attestation.AttestType)
                {
                    case GaltaFen.DataContract.Calendar.AttestTypes.SicknessAbsence:
                        toolTipText.Append(TextResources.GetText(2123, "Krankheitsurlaub"));
                        break;

                    case GaltaFen.DataContract.Calendar.AttestTypes.RecoveryAbsence:
                        toolTipText.Append(TextResources.GetText(2122, "Erholungsurlaub"));
                        break;

                    case GaltaFen.DataContract.Calendar.AttestTypes.OutOfScopeVehicle:
                        toolTipText.Append(TextResources.GetText(3448,
                            "Von der Verordnung (EG) Nr. 561/2006 oder des AETR ausgenommenes Fahrzeug"));
                        break;

                    // Only this type shows the attestation's free text, on an indented line after
                    // a colon, and only when that text is not blank.
                    case GaltaFen.DataContract.Calendar.AttestTypes.OtherActivityThanDrive:
                        toolTipText.Append(TextResources.GetText(3926,
                            "Hat andere Tätigkeiten als Lenktätigkeiten ausgeführt"));
                        if (!string.IsNullOrWhiteSpace(attestation.Text))
                        {
                            toolTipText.Append(":" + Environment.NewLine + " " + attestation.Text);
                        }
                        break;

                    case GaltaFen.DataContract.Calendar.AttestTypes.VacationOrRest:
                        toolTipText.Append(TextResources.GetText(3927, "Urlaub oder Ruhezeit"));
                        break;

                    case GaltaFen.DataContract.Calendar.AttestTypes.Standby:
                        toolTipText.Append(TextResources.GetText(3928, "stand zur Verfügung"));
                        break;

                    // Unknown attestation types leave only the date line for that entry.
                    default:
                        break;
                }

                // Two line breaks separate one attestation from the next.
                toolTipText.Append(Environment.NewLine + Environment.NewLine);
            }

            // Strips the last two characters, which belong to the separator written after the
            // final entry. Where Environment.NewLine is two characters long, this removes one of
            // the two line breaks.
            if (toolTipText.Length >= 2)
            {
                toolTipText.Remove(toolTipText.Length - 2, 2);
            }

            return toolTipText;
        }

        /// <summary>
        /// Summarises a driver's day: card activity, booked time, supplements, report columns, paid
        /// and target totals, balances, verification, and Swiss night work. Minute values are
        /// passed through EntityRow.ToHHMM. A police-control licence cuts the list short after the
        /// card lines. currentCulture is used only for the verification timestamp.
        /// </summary>
        public static StringBuilder DayToolTipDriverDayActivity(DriverDayActivityExtendedViewRow driverDayAct,
            List<DaySupplement> supplements,
            List<TariffDataReportColumn> reportColumns, TimeZoneInfo timeZoneInfo,
            string currentCulture = null, bool showSaldo = true, bool showHolidayBalance = true)
        {
            var toolTipTxt = new StringBuilder();

            // A frozen day is flagged first, so the note about fixed balance values heads the
            // tooltip.
            if (driverDayAct.IsFrozen)
                toolTipTxt.Append(TextResources.GetText(7404,
                                      "Fixiert: Saldowerte können nicht mehr verändert werden.") +
                                  Environment.NewLine);

            // Each card activity (standby, drive, work) gets a line only when its minutes are
            // non-zero.
            if (driverDayAct.CardStandbyMinutes != 0)
                toolTipTxt.Append(TextResources.GetText(3930, "{0} Bereitschaft",
                                      EntityRow.ToHHMM(driverDayAct.CardStandbyMinutes)) +
                                  Environment.NewLine);
            if (driverDayAct.CardDriveMinutes != 0)
                toolTipTxt.Append(TextResources.GetText(3931, "{0} Fahren",
                                      EntityRow.ToHHMM(driverDayAct.CardDriveMinutes)) +
                                  Environment.NewLine);
            if (driverDayAct.CardWorkMinutes != 0)
                toolTipTxt.Append(TextResources.GetText(3932, "{0} Arbeit",
                                      EntityRow.ToHHMM(driverDayAct.CardWorkMinutes)) +
                                  Environment.NewLine);
            // Short pauses are listed only when they count as paid work and are non-zero.
            if (driverDayAct.ShortPauseIsSoldWork && driverDayAct.Short_pause != 0)
                toolTipTxt.Append(TextResources.GetText(3933, "{0} Kurzpausen",
                                      EntityRow.ToHHMM(driverDayAct.Short_pause)) +
                                  Environment.NewLine);
            // With the police-control licence, nothing after the card lines is added. "Keine
            // Aktivität" fills the tooltip only when none of the lines above was written.
            if (LicenceFlags.IsPoliceControl)
            {
                if (toolTipTxt.Length == 0)
                    toolTipTxt.Append(TextResources.GetText(3934, "Keine Aktivität") + Environment.NewLine);
            }
            else
            {
                if (driverDayAct.TimaWorkMinutes != 0)
                    toolTipTxt.Append(TextResources.GetText(3935, "{0} Buchungs-Zeit",
                                          EntityRow.ToHHMM(driverDayAct.TimaWorkMinutes)) +
                                      Environment.NewLine);
                if (driverDayAct.PaidMinutes != 0)
                    toolTipTxt.Append(TextResources.GetText(3936, "{0} Total Arbeit",
                                          EntityRow.ToHHMM(driverDayAct.PaidWorkingMinutes)) +
                                      Environment.NewLine);

                if (driverDayAct.TimaRuleMinutes != 0)
                    toolTipTxt.Append(TextResources.GetText(3937, "{0} Korrekturen",
                                          EntityRow.ToHHMM(driverDayAct.TimaRuleMinutes)) +
                                      Environment.NewLine);

                // A supplied supplements list replaces the row's own S1 and S2 values. S3 is
                // always read from the row, further below.
                if (supplements != null)
                {
                    // Supplements are listed sorted by Type. Entries with Id 0 or below, or with a
                    // category other than work or absence, are skipped.
                    foreach (var supplement in supplements.OrderBy(x => x.Type))
                    {
                        if (supplement.Id > 0)
                        {
                            if (supplement.Type == SupplementsCategory.SupplementWork)
                            {
                                // TotalMinutes is rounded with Math.Round's default to-even rule
                                // before the int cast. For example, 90.6 becomes 91, while 90.5
                                // becomes 90.
                                toolTipTxt.Append(
                                    $"{EntityRow.ToHHMM((int)Math.Round(supplement.WorkTime.TotalMinutes))} {supplement.WorkString} [{supplement.WorkShort}]" +
                                    Environment.NewLine);
                            }
                            else if (supplement.Type == SupplementsCategory.SupplementAbcence)
                            {
                                toolTipTxt.Append(
                                    $"{EntityRow.ToHHMM((int)Math.Round(supplement.AbsenceTime.TotalMinutes))} {supplement.AbsenceString} [{supplement.AbsenceShort}]" +
                                    Environment.NewLine);
                            }
                        }
                    }
                }
                else
                {
                    // Without a supplements list, S1 and S2 come from the row, each shown only
                    // when its id is positive.
                    if (driverDayAct.S1_id > 0)
                        toolTipTxt.Append(
                            $"{EntityRow.ToHHMM(driverDayAct.S1MtValue)} {driverDayAct.S1Long} [{driverDayAct.S1Short}]" +
                            Environment.NewLine);

                    if (driverDayAct.S2_id > 0)
                        toolTipTxt.Append(
                            $"{EntityRow.ToHHMM(driverDayAct.S2MtValue)} {driverDayAct.S2Long} [{driverDayAct.S2Short}]" +
                            Environment.NewLine);
                }


                if (driverDayAct.S3_id > 0)
                    toolTipTxt.Append(
                        $"{EntityRow.ToHHMM(driverDayAct.S3MtValue)} {driverDayAct.S3Long} [{driverDayAct.S3Short}]" +
                        Environment.NewLine);

                // reportColumns is indexed 0 to 4 directly. When any Report minutes value is
                // positive, the list must hold at least that many columns, or the call throws. A
                // column's minutes are shown only if that column is marked MustAddToBalance. The
                // int cast truncates any fraction toward zero.
                if (driverDayAct.Report0Minutes > 0)
                    if (reportColumns[0].MustAddToBalance)
                        toolTipTxt.Append(
                            $"{EntityRow.ToHHMM((int)driverDayAct.Report0Minutes)} {reportColumns[0].Name}" +
                            Environment.NewLine);

                if (driverDayAct.Report1Minutes > 0)
                    if (reportColumns[1].MustAddToBalance)
                        toolTipTxt.Append(
                            $"{EntityRow.ToHHMM((int)driverDayAct.Report1Minutes)} {reportColumns[1].Name}" +
                            Environment.NewLine);

                if (driverDayAct.Report2Minutes > 0)
                    if (reportColumns[2].MustAddToBalance)
                        toolTipTxt.Append(
                            $"{EntityRow.ToHHMM((int)driverDayAct.Report2Minutes)} {reportColumns[2].Name}" +
                            Environment.NewLine);

                if (driverDayAct.Report3Minutes > 0)
                    if (reportColumns[3].MustAddToBalance)
                        toolTipTxt.Append(
                            $"{EntityRow.ToHHMM((int)driverDayAct.Report3Minutes)} {reportColumns[3].Name}" +
                            Environment.NewLine);

                if (driverDayAct.Report4Minutes > 0)
                    if (reportColumns[4].MustAddToBalance)
                        toolTipTxt.Append(
                            $"{EntityRow.ToHHMM((int)driverDayAct.Report4Minutes)} {reportColumns[4].Name}" +
                            Environment.NewLine);

                // The paid total, target and difference lines are always written outside
                // police-control mode, even when they are zero.
                toolTipTxt.Append(TextResources.GetText(3938, "{0} Total Lohnzeit",
                                      EntityRow.ToHHMM(driverDayAct.PaidMinutes)) +
                                  Environment.NewLine);
                toolTipTxt.Append(TextResources.GetText(3939, "{0} Sollzeit",
                                      EntityRow.ToHHMM(driverDayAct.TargetMinutes)) +
                                  Environment.NewLine);
                // The difference is paid minus target. For example, 510 paid and 480 target pass
                // 30 to ToHHMM, while 450 paid would pass -30.
                toolTipTxt.Append(TextResources.GetText(3940, "{0} + / -",
                                      EntityRow.ToHHMM(driverDayAct.PaidMinutes - driverDayAct.TargetMinutes)) +
                                  Environment.NewLine);

                // The running balance can be hidden by the caller through showSaldo. The vacation
                // balance additionally requires a non-zero value.
                if (showSaldo)
                    toolTipTxt.Append(TextResources.GetText(3941, "{0} Saldo",
                                          EntityRow.ToHHMM(driverDayAct.PaidSaldoMinutes)) +
                                      Environment.NewLine);

                if (showHolidayBalance && driverDayAct.SaldoVacationMinutes != 0)
                    toolTipTxt.Append(TextResources.GetText(4071, "{0} Saldo Ferien",
                                          EntityRow.ToHHMM(driverDayAct.SaldoVacationMinutes)) +
                                      Environment.NewLine);

                // Verification details appear only under the enterprise licence and when a logging
                // user is recorded. Date_log is shown in the "g" format.
                if (LicenceFlags.IsEnterprise && driverDayAct.Log_user is not null)
                {
                    var logTime = string.IsNullOrWhiteSpace(currentCulture)
                        ? driverDayAct.Date_log.UtcToUserTime(timeZoneInfo).ToString("g")
                        : driverDayAct.Date_log.UtcToUserTime(timeZoneInfo)
                            .ToString("g", CultureInfo.CreateSpecificCulture(currentCulture));
                    // DataChanged chooses between "changed since verification" and "verified"
                    // wording. Both texts take the same three arguments: time, user, and Windows
                    // user.
                    if (driverDayAct.DataChanged)
                        toolTipTxt.Append(TextResources.GetText(5256,
                                              "Fahrerdaten seit Verifizierung vom {0} durch {1}({2}) geändert", logTime,
                                              driverDayAct.Log_user, driverDayAct.log_win_user) +
                                          Environment.NewLine);
                    else
                    {
                        toolTipTxt.Append(TextResources.GetText(5257, "Fahrerdaten Verifiziert am {0} durch {1}({2})",
                                              logTime,
                                              driverDayAct.Log_user,
                                              driverDayAct.log_win_user) +
                                          Environment.NewLine);
                    }
                }

                // Swiss night-work lines exist only in builds where CompilationFlags.IsObrebex is
                // set, and only for days with ARG night work.
                if (CompilationFlags.IsObrebex)
                {
                    if (driverDayAct.HasArgNightWork)
                    {
                        // The heading is written whenever any of the four night-work figures is
                        // non-zero, even if the licence check below then suppresses the detail
                        // lines.
                        if (driverDayAct.ArgNightworkMinutes != 0 ||
                            driverDayAct.ArgTimeCompensation100OfMinutes != 0 ||
                            driverDayAct.ArgSalaryCompensationMinutes != 0 ||
                            driverDayAct.ArgBandTimeSalaryCompensationMinutes != 0)
                        {
                            toolTipTxt.Append(TextResources.GetText(5196, "Nachtarbeit gem ARG (Schweiz)") +
                                              Environment.NewLine);
                        }
                        // Detail lines require the IsNightTimeArG licence.
                        if (LicenceFlags.IsNightTimeArG)
                        {
                            if (driverDayAct.ArgNightworkMinutes != 0)
                            {
                                toolTipTxt.Append(TextResources.GetText(5197, "{0} Nachtarbeit",
                                                      EntityRow.ToHHMM(driverDayAct.ArgNightworkMinutes)) +
                                                  Environment.NewLine);
                                // The band-time share, the yearly total, and the day count are
                                // nested under a non-zero daily night-work figure. A day without
                                // night work therefore hides the yearly figures too.
                                if (driverDayAct.ArgBandNightworkMinutes != 0)
                                    toolTipTxt.Append(TextResources.GetText(5233, "{0} davon Randzeit",
                                                          EntityRow.ToHHMM(driverDayAct.ArgBandNightworkMinutes)) +
                                                      Environment.NewLine);
                                toolTipTxt.Append(TextResources.GetText(5199, "{0} Jahrestotal Nachtarbeit",
                                                      EntityRow.ToHHMM(driverDayAct.ArgYearNightworkMinutes)) +
                                                  Environment.NewLine);
                                toolTipTxt.Append(TextResources.GetText(5201, "{0} Tage Nachtarbeit",
                                                      driverDayAct.ArgNightworkDays) + Environment.NewLine);
                            }

                            // ArgTimeCompensation100OfMinutes holds hundredths of a minute. Adding
                            // 50 (or -50 for negatives) before dividing by 100 rounds half away
                            // from zero. For example, 1250 gives 13, 1249 gives 12, and -1250
                            // gives -13.
                            if (driverDayAct.ArgTimeCompensation100OfMinutes / 100 != 0)
                                toolTipTxt.Append(TextResources.GetText(5234, "{0} Zeitkompensation Nachtarbeit",
                                                      EntityRow.ToHHMM(Decimal.ToInt32(
                                                          (driverDayAct
                                                              .ArgTimeCompensation100OfMinutes + (
                                                              ((decimal)
                                                                  driverDayAct.ArgTimeCompensation100OfMinutes) >= 0
                                                                  ? 50
                                                                  : -50)) /
                                                          100))) +
                                                  Environment.NewLine);
                            // Salary-compensated night work and its band-time share are each shown
                            // only when non-zero.
                            if (driverDayAct.ArgSalaryCompensationMinutes != 0)
                                toolTipTxt.Append(TextResources.GetText(5235, "{0} Nachtarbeit mit Lohnzuschlag ",
                                                      EntityRow.ToHHMM(driverDayAct.ArgSalaryCompensationMinutes)) +
                                                  Environment.NewLine);
                            if (driverDayAct.ArgBandTimeSalaryCompensationMinutes != 0)
                                toolTipTxt.Append(TextResources.GetText(5236,
                                                      "{0} Nachtarbeit mit Lohnzuschlag Randzeit",
                                                      EntityRow.ToHHMM(driverDayAct
                                                          .ArgBandTimeSalaryCompensationMinutes)) +
                                                  Environment.NewLine);
                        }
                    }
                }
            }

            return toolTipTxt;
        }

        /// <summary>
        /// Lists the reference downloads for a day as "from-to collected source" rows beneath a
        /// column header chosen by object type.
        /// </summary>
        public static StringBuilder DayToolTipShowDayReferences(ReferencesTbl refs,
            DriverVehicle typeOfObject, string currentCulture, TimeZoneInfo timeZoneInfo)
        {
            // 0 = Drive ; 1 = Veh
            var attribut = string.Empty;
            var toolTipRef = new StringBuilder();
            // When typeOfObject is neither Driver nor Vehicle, attribut stays empty, leaving a
            // blank header line.
            if (typeOfObject == DriverVehicle.Driver)
                attribut = TextResources.GetText(3943, "Von            -Bis:      Download am:  Karten Nr.:");
            if (typeOfObject == DriverVehicle.Vehicle)
                attribut = TextResources.GetText(3944,
                    "Von            -Bis:      Download am:  Fahrzeug Nr.:");

            // A null or empty refs table returns an empty builder, without even the
            // "Referenzdaten:" heading.
            if (refs is not null && refs.Count > 0)
            {
                if (toolTipRef.Length > 0)
                    toolTipRef.Append(Environment.NewLine);
                toolTipRef.Append(TextResources.GetText(3945, "Referenzdaten:") + Environment.NewLine);
                toolTipRef.Append(attribut + Environment.NewLine);

                for (var iCounter = 0; iCounter < refs.Count; iCounter++)
                {
                    // With more than three references, only the first and last are listed, with a
                    // count of the skipped ones in between. For example, Count 5 prints index 0,
                    // then "3 weitere", jumps iCounter to 3, and the loop's increment prints index
                    // 4. With three or fewer references, every row is shown.
                    if (iCounter == 1 && refs.Count > 3)
                    {
                        toolTipRef.Append(TextResources.GetText(5623, ".. {0} weitere Referenzdaten ..",
                                              refs.Count - 2) +
                                          Environment.NewLine);
                        // Setting iCounter to Count - 2 makes the for-increment land on the last
                        // row next. The skipped count Count - 2 matches the rows between the first
                        // and the last.
                        iCounter = refs.Count - 2;
                    }
                    else
                    {
                        // From and to dates are short dates, while the collection timestamp is
                        // shown with "g" so it includes the time. All three are converted from UTC
                        // first.
                        var refrow = refs[iCounter];
                        string fromDate;
                        if (string.IsNullOrWhiteSpace(currentCulture))
                            fromDate = refrow.Firstdtime.UtcToUserTime(timeZoneInfo).ToString("d");
                        else
                            fromDate = refrow.Firstdtime.UtcToUserTime(timeZoneInfo)
                                .ToString("d", CultureInfo.CreateSpecificCulture(currentCulture));

                        string endDate;
                        if (string.IsNullOrWhiteSpace(currentCulture))
                            endDate = refrow.Lastdtime.UtcToUserTime(timeZoneInfo).ToString("d");
                        else
                            endDate = refrow.Lastdtime.UtcToUserTime(timeZoneInfo)
                                .ToString("d", CultureInfo.CreateSpecificCulture(currentCulture));

                        string collectionDateTime;
                        if (string.IsNullOrWhiteSpace(currentCulture))
                            collectionDateTime = refrow.Collection_dtime.UtcToUserTime(timeZoneInfo).ToString("g");
                        else
                            collectionDateTime = (refrow.Collection_dtime).UtcToUserTime(timeZoneInfo)
                                .ToString("g",
                                    CultureInfo.CreateSpecificCulture(currentCulture));


                        // The source name closes each row. Columns are separated by single spaces,
                        // so they line up with the header only approximately.
                        toolTipRef.Append(fromDate + "-" + endDate + " " + collectionDateTime + " " + refrow.SourceName +
                                          Environment.NewLine);
                    }
                }
            }

            return toolTipRef;
        }
    }
}
