/*
 * Draws the infringement section of a report onto a shared drawing surface and tracks its progress
 * so that a page break can resume at the same place. IllustrateInfractions is the entry point: it
 * lists infringements in date order, or in a fixed sort order followed by the separate queue of
 * additional infringements. IllustrateInfractionsSingle picks a detail-row drawer for each kind of
 * infringement. Further methods draw the per-severity totals with an optional prognosis, and a
 * summary list with law texts. Every drawing method moves the shared _zf.Y cursor down. A true or
 * false result asks the caller to start a new page and call again, while null means the part is
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TachoPlus.Infringements;
using Dradevik.Tplus.Printing;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using Tplus.Reader;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.Infringements;
using DradeVik.Resources;
using TachoPlus.Infringements.DriverRules;
using TPlus.Wrapper.Driver;

namespace TachoPlus.Personal;

/// <summary>
/// Keeps layout state between calls, so one instance must be used for all pages of a report. The
/// resume indexes, queues and header flags carry over from one page to the next.
/// </summary>
public partial class Illu_Infractions
{

    /// <returns>true wenn new.Paga gebraucht wird, sonst false.</returns>
    bool IllustrateInfringementExplanationCompact(InfringementCollectionTotals infringementCollectionTotals, bool printing, float pageBottom, bool lawtext = true)
    {


        // The summary entries are rebuilt on every call, so resuming with summaryLine relies on
        // the same totals and settings giving the same list.
        List<InfringementSummary> summery = InfractionTexts.GetInfringementSummaries(infringementCollectionTotals, _dRoules.LawSettings, _dRoules.TarifName, printing, false);

        // summaryLine is -1 only at the start of a run, so the title is drawn once and not again
        // after a page break.
        if (summaryLine == -1)
        {
            if (summery.Count > 0)
            {
                if (printing && summaryLine == -1 && _zf.Y > pageBottom - 500 && _zf.Y > 200) return true;

                // The title is drawn one bold line below the cursor, and the cursor then moves a
                // further 1.5 bold lines. With a font height of 12, that is 12 before and 18 after
                // the title.
                _zf.Y += _bFont.Height;
                string title = TextResources.GetText(3759, "Zusammenfassung");
                if (lawtext) title += " " + TextResources.GetText(7373, "und Gesetzestexte");
                _graph.DrawString(title, _bFont, Brushes.Black, new RectangleF(_zf.X, _zf.Y, tab10, _bFont.Height));
                _zf.Y += (int)(_bFont.Height * 1.5);
            }

            // Set to 0 even when the list is empty, so the loop below is simply skipped and the
            // run ends by resetting to -1.
            summaryLine = 0;
        }
        while (summaryLine < summery.Count)
        {
            InfringementSummary infraSummary = summery[summaryLine];
            InfringementNumber number = (InfringementNumber)infraSummary.ArticleNr;
            string lawText = "";
            float lawTextHeight = 0;
            // Starts with one bold line for the count row. When law text is shown, the law text
            // height and one more bold line are added, giving the space this entry needs.
            float zheightDiff = _bFont.Height;

            if (lawtext)
            {
                // Additional infringements have no article, so their law text stays empty.
                if (number == InfringementNumber.I67_Additional_infringement)
                    lawText = "";
                else
                    lawText = InfractionTexts.ExtededLawText(_dRoules.LawSettings, (InfringementNumber)infraSummary.ArticleNr, TextResources.CurrentLangCode);

                // When printing, the measured height is scaled by 0.55 and one small-font line is
                // added. For example, a measured 200 with a small font of 10 gives 120.
                if (printing) lawTextHeight = _graph.MeasureString(lawText, _sFont, tab8).Height * 0.55f + _sFont.Height; //get right number of lines, not partially lines
                else lawTextHeight = _graph.MeasureString(lawText, _sFont, tab8).Height;
                zheightDiff += lawTextHeight + _bFont.Height;
            }
            // The page break is asked for only when Y is past 200. An entry taller than the free
            // space near the top of a page is therefore drawn anyway, not deferred to yet another
            // page.
            if (printing && _zf.Y > pageBottom - zheightDiff && _zf.Y > 200)
            {
                return true;
            }

            //heading
            //            TacographTexts number  + beschreibung
            string title;
            // Both manual place-entry acknowledgement kinds share one title. Additional
            // infringements use their own text, and all other kinds take the law-dependent title.
            switch (number)
            {
                case InfringementNumber.I31_Country_entry_shift_start_missing:
                case InfringementNumber.I32_Country_entry_shift_end_missing:
                    title = TextResources.GetText(8569, "Landeingabe am Arbeitsbeginn/-ende nicht vorhanden");
                    break;
                case InfringementNumber.I67_Additional_infringement:
                    title = infraSummary.InfractionText;
                    break;
                default:
                    title = TitleText((InfringementNumber)infraSummary.ArticleNr, _dRoules, true);
                    break;
            }


            // The title is wrapped to width tab7 and drawn line by line. Y is not advanced after
            // the last line, so the count text shares that line.
            string[] textLines = ConvertToRightWidth(title, tab7).Split('\n');
            for (int i = 0; i < textLines.Length; i++)
            {
                SizeF tdim = _graph.MeasureString(textLines[i], _nFont);
                int titleHeight = (int)Math.Ceiling(tdim.Height);
                Rectangle zRec = new Rectangle((int)_zf.X, (int)_zf.Y, (int)Math.Ceiling(tdim.Width), titleHeight);
                _graph.DrawString(textLines[i], _nFont, Brushes.Black, zRec);
                if (i != textLines.Length - 1) _zf.Y += titleHeight;
            }


            //number of times
            //~~~~~~~~~~~~~~~
            string TVorkommnisse = infraSummary.TotalArticleCount.ToString() + " " +
                                  (infraSummary.TotalArticleCount > 1 ?
                                    TextResources.GetText(7374, "Vorkommnisse") :
                                    TextResources.GetText(7375, "Vorkommnis"));
            // Right-aligns the count at X + tab8 by subtracting its measured width. With tab8 =
            // 500 and a text width of 80, the text starts at X + 420.
            float xTimes = _zf.X + tab8;
            _graph.DrawString(TVorkommnisse, _bFont, Brushes.Black,
                xTimes - _graph.MeasureString(TVorkommnisse, _bFont).Width, _zf.Y);
            _zf.Y += _bFont.Height;

            //local article Text
            if (number != InfringementNumber.I67_Additional_infringement)
            {
                string localtext = InfractionTexts.LocalArticleText(_dRoules.LawSettings, number);
                _graph.DrawString(localtext, _bFont, Brushes.Black, new RectangleF(_zf.X, _zf.Y, tab9, _bFont.Height));
                _zf.Y += _bFont.Height;
            }

            if (lawtext)
            {
                // Reuses the height computed earlier, so the space reserved for the page check is
                // the space drawn into.
                _graph.DrawString(lawText, _sFont, Brushes.Black, new RectangleF(_zf.X, _zf.Y, tab8, lawTextHeight));
                _zf.Y += lawTextHeight + _bFont.Height;
            }
            else
            {
                // Without law text, entries are separated only by half a bold line.
                _zf.Y += (int)(_bFont.Height * 0.5);
            }
            // Advanced only after the entry is fully drawn, so an early return for a new page
            // redraws the same entry next time.
            summaryLine++;
        }

        // Marks the run as complete, so the next run draws the title again.
        summaryLine = -1;
        return false;
    }

    /// <summary>
    /// Draws the per-severity totals as right-aligned columns to the right of baseX, the severity
    /// lines for non-zero totals, and the prognosis if one exists. baseX comes back at the last
    /// column's right edge and end1Y at the final cursor.
    /// </summary>
    void IllustrateInfringementClassificationSummaryTotals(
        DateTime fromDate, DateTime toDate, InfringementCollectionTotals infringementCollectionTotals,
        ref float baseX, ref float baseY, ref float end1Y)
    {
        // The rule spans from tab7 + 65 to tab10 - 35 at baseY; baseY is used only for this line.
        _graph.DrawLine(Pens.Black, _zf.X + tab7 + 65, baseY, _zf.X + tab10 - 35, baseY);

        string sMSI = StringUtils.GetValueStringNo0(infringementCollectionTotals.TotalMSI);
        // Each column's right edge is the advanced baseX, and each number is shifted left by its
        // width. Starting at 400, the edges are 448, 483, 518 and 553, and the caller receives
        // 553.
        baseX += 48;
        _graph.DrawString(sMSI, _nFont, Brushes.Black, baseX - _graph.MeasureString(sMSI, _nFont).Width, _zf.Y);

        string sVSI = StringUtils.GetValueStringNo0(infringementCollectionTotals.TotalVSI);
        baseX += 35;
        _graph.DrawString(sVSI, _nFont, Brushes.Black, baseX - _graph.MeasureString(sVSI, _nFont).Width, _zf.Y);

        string sSI = StringUtils.GetValueStringNo0(infringementCollectionTotals.TotalSI);
        baseX += 35;
        _graph.DrawString(sSI, _nFont, Brushes.Black, baseX - _graph.MeasureString(sSI, _nFont).Width, _zf.Y);

        string sMI = StringUtils.GetValueStringNo0(infringementCollectionTotals.TotalMI);
        baseX += 35;
        _graph.DrawString(sMI, _nFont, Brushes.Black, baseX - _graph.MeasureString(sMI, _nFont).Width, _zf.Y);
        // Severity lines follow in the order MI, SI, VSI, MSI, and a zero total draws no line.
        if (infringementCollectionTotals.TotalMI > 0)
            DrawSeverityClassSummaryLine(InfractionTexts.InfringementSeverityText(InfringementSeverity.MI), infringementCollectionTotals.TotalMI);
        if (infringementCollectionTotals.TotalSI > 0)
            DrawSeverityClassSummaryLine(InfractionTexts.InfringementSeverityText(InfringementSeverity.SI), infringementCollectionTotals.TotalSI);
        if (infringementCollectionTotals.TotalVSI > 0)
            DrawSeverityClassSummaryLine(InfractionTexts.InfringementSeverityText(InfringementSeverity.VSI), infringementCollectionTotals.TotalVSI);
        if (infringementCollectionTotals.TotalMSI > 0)
            DrawSeverityClassSummaryLine(InfractionTexts.InfringementSeverityText(InfringementSeverity.MSI), infringementCollectionTotals.TotalMSI);


        int prognosisMaxCount;
        float prognosisMaxTime;
        float prognosisMaxAmount;
        // The prognosis block is drawn only when HasPrognosis reports one for the date range. Its
        // maximum count, time and amount feed the text.
        if (infringementCollectionTotals.HasPrognosis(fromDate, toDate, out prognosisMaxCount, out prognosisMaxTime, out prognosisMaxAmount))
        {
            string text = InfractionTexts.GetSeverityPrognosis(prognosisMaxCount, prognosisMaxTime, prognosisMaxAmount, false, 1);
            Brush brush = Brushes.Black;
            // A prognosis time of 3.0 or more is drawn in red; anything lower stays black.
            if (prognosisMaxTime >= 3.0)
            {
                brush = Brushes.Red;
            }
            _zf.Y += 3;
            // The height is measured at the wrapping width of 620 × _scaleFactor. With a factor of
            // 1.5 the text wraps at 930, and the cursor moves down by the wrapped height.
            float height = _graph.MeasureString(text, _bFont, (int)(620f * _scaleFactor)).Height;
            _graph.DrawString(text, _bFont, brush, new RectangleF(_zf.X, _zf.Y, 620f * _scaleFactor, height));
            _zf.Y += height;
        }

        end1Y = _zf.Y;
    }

    /// <returns>true wenn new Page gebraucht wird, sonst false.</returns>
    bool? IllustrateInfractions(DateTime fromDate, DateTime toDate, bool printing, int pageBottom, bool isCompact, bool includeDayGraphic, ref bool newPage, ref int section)
    {
        // toDate is replaced by its AbsoluteEnd before any range test in the drawers below.
        toDate = toDate.AbsoluteEnd();

        if (SortedByDate)
        {

            OrderAdditionalInfringements(_additionalOrderedInfringements, false);
            var newPageRequired = IllustrateInfractionsByDate(fromDate, toDate, pageBottom, printing, section, isCompact, includeDayGraphic, ref newPage);


            // A null result means the date-ordered list is done, so the resume index is reset for
            // the next report and a 5-unit gap is added.
            if (newPageRequired != null) return newPageRequired;
            line = 0;
            _zf.Y += 5;
        }
        else
        {
            // The flag is true while the sorted list still has to be drawn. An early return leaves
            // it unchanged, so the next call resumes the same phase.
            if (_illustratedNormalInfris)
            {
                bool? newPageRequired = IllustrateInfractionsBySpecificOrder(fromDate, toDate, printing, pageBottom, isCompact, includeDayGraphic, ref newPage, ref section, false);
                if (newPageRequired != null) return newPageRequired;
                // Switching phases happens once the sorted list is done. Additional infringements
                // gathered during it are ordered before the additional phase draws them.
                _illustratedNormalInfris = false;
                OrderAdditionalInfringements(_additionalOrderedInfringements, true);
                // section is restored from currentSection before the additional phase.
                section = currentSection;

            }
            bool? newPageRequired2 = IllustrateInfractionsBySpecificOrder(fromDate, toDate, printing, pageBottom, isCompact, includeDayGraphic, ref newPage, ref section, true);
            if (newPageRequired2 != null) return newPageRequired2;

            // Set back to true only after both phases finish, so the next report starts with the
            // sorted list.
            _illustratedNormalInfris = true;
            _zf.Y += 5;


        }
        return null;
    }


    /// <returns>true wenn new Page gebraucht wird, sonst false.</returns>
    private bool? IllustrateInfractionsBySpecificOrder(DateTime fromDate, DateTime toDate, bool printing, int pageBottom, bool isCompact, bool includeDayGraphic, ref bool newPage, ref int section, bool onlyAdditionalInfractions)
    {
        if (!onlyAdditionalInfractions)
        {
            // The sorted list is rebuilt on every call, and line indexes into it, so resuming
            // depends on the sort giving the same order.
            var sorted = InfringementSorting.GetSortInfringementList(_dRoules.Infringements);


            while (line < sorted.Count)
            {
                Infringement infri = sorted[line];
                // Detail display is only ever switched on here, never off. includeDayGraphic
                // forces details for every listed infringement.
                infri.ShowDetail |= includeDayGraphic;

                if (infri.IsInDateRange(fromDate, toDate))
                {
                    // Blinded-out infringements are left out of printed output but still drawn on
                    // screen.
                    if (infri.BlindOut && printing)
                    {
                    }
                    else
                    {
                        if (infri.Number == InfringementNumber.I67_Additional_infringement)
                        {
                            _additionalOrderedInfringements.Add(infri);
                        }

                        bool? newPageRequired = IllustrateInfractionsSingle(infri, printing, pageBottom, ref newPage, section);
                        // line is not advanced on this return, so the same infringement is drawn
                        // first on the next page.
                        if (newPageRequired != null) return (bool)newPageRequired;
                    }
                }
                line++;
            }
            line = 0;
            return null;
        }

        // Only the head of the queue is examined. When printing, the page check comes before
        // RemoveAt, so an infringement that does not fit stays queued for the next page.
        while (_additionalOrderedInfringements.Count > 0)
        {
            Infringement infri = _additionalOrderedInfringements[0];
            if (printing)
            {
                if (checkNewPage(infri, pageBottom, section, ref newPage)) return true;
            }
            _additionalOrderedInfringements.RemoveAt(0);
            infri.ShowDetail |= includeDayGraphic;
            var info = IllustrateInfractionsSingleAdditionalInfraction(infri, printing, pageBottom, isCompact, ref newPage, ref section);
            if (info != null) return info;
        }
        return null;
    }

    /// <summary>
    /// Draws one additional infringement together with the previous one, then records it, so the
    /// next call gets it as the predecessor. ix is passed by reference, but only its value is
    /// forwarded.
    /// </summary>
    private bool? IllustrateInfractionsSingleAdditionalInfraction(Infringement infri, bool printing, int pageBottom, bool isCompact,
        ref bool newPage, ref int ix)
    {
        bool? newPageRequired = IllustrateAdditionalInfringement(infri, _oldInfringement, pageBottom, ix, ref newPage, printing, isCompact);
        _oldInfringement = infri;
        return newPageRequired;
    }


    /// <returns>true wenn new Page gebraucht wird, sonst false.</returns>
    private bool? IllustrateInfractionsSingle(Infringement infri, bool printing, int pageBottom, ref bool newPage, int section)
    {
        bool? newPageRequired = null;
        switch (infri.Number)
        {
            case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
            case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
            case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
            case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailDailyDrivetime(infri));
                break;
            case InfringementNumber.I5_Too_many_short_weekly_rests:
            case InfringementNumber.I6_Daily_rest_insufficient:
            case InfringementNumber.I9_Rest_too_short:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailResttimeSingle(infri));
                break;
            case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailMinorResttime(infri));
                break;
            case InfringementNumber.I7_Too_much_drive_without_pause:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailContinuousDrivetime(infri));
                break;
            case InfringementNumber.I8_Too_much_work_without_pause:
            case InfringementNumber.I17_Work_pause_30_min_incomplete:
            case InfringementNumber.I18_Work_pause_45_min_incomplete:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailContinuousWorktime(infri));
                break;
            case InfringementNumber.I10_Exceeded_weekly_drive_time:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailWeeklyDrivetime(infri));
                break;
            case InfringementNumber.I11_Exceeded_double_week_drive_time:
                // Under both Netherlands specialized law settings, the two-week drive-time
                // infringement shows the weekly work-time detail; every other law shows the
                // two-week drive-time detail.
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () =>
                {

                    if (this._dRoules.LawSettings.Law == Laws.NetherlandsSpecialized || this._dRoules.LawSettings.Law == Laws.NetherlandsSpecializedMain) DetailWeeklyWorktime(infri);
                    else Detail2WeeksDrivetime(infri);

                });
                break;
            case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailWeeklyWorktime(infri));
                break;
            case InfringementNumber.I13_Exceeded_week_duration:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailWeekDuration(infri));
                break;
            case InfringementNumber.I14_Week_rest_insufficient:
            case InfringementNumber.I30_Weekly_rest_insufficient:
            case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailWeekPause(infri));
                break;
            case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailResttimeTeam(infri));
                break;
            case InfringementNumber.I19_Work_time_in_day_exceeded:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailDailyWorktime(infri));
                break;
            case InfringementNumber.I20_Rest_after_work_day_incomplete:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailDailyResttime(infri));
                break;
            case InfringementNumber.I24_Country_entry_different_from_gps_position:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailPlaceEntryDifferentFromGps(infri));
                break;
            case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailWeekDurationIP(infri));
                break;
            case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailWeekPauseIP(infri));
                break;
            case InfringementNumber.I27_Week_average_exceeded:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailWeekWorkAverage(infri));
                break;
            case InfringementNumber.I29_Drive_pause_insufficient:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailDriveBreakFPersV132(infri));
                break;
            case InfringementNumber.I28_Drive_pauses_insufficient:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailDriveBreakFPersV131(infri));
                break;
            case InfringementNumber.I31_Country_entry_shift_start_missing:
            case InfringementNumber.I32_Country_entry_shift_end_missing:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailPlaceEntryMissing(infri));
                break;
            case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailBorderCrossingPlaceEntryMissing(infri));
                break;
            case InfringementNumber.I33_Vehicle_check_before_departure_missing:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailCheckVehicleMissing(infri));
                break;
            case InfringementNumber.I34_Manual_tachograph_entry_missing:
            case InfringementNumber.I35_Manual_tachograph_entry_missing_possible_old_TG_version:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailManualEntryMissing(infri));
                break;
            case InfringementNumber.I36_Night_worktime_exceeded:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailNightWorkTimeIP(infri));
                break;
            case InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailDriverCardUnauthorizedRemoval(infri));
                break;
            case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailNightDriveIP(infri));
                break;
            case InfringementNumber.I40_Extended_Night_Bus_Drive_MaxTeamShiftExceeded:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetaiExtendedNightBusDrive_MaxTeamShiftExceeded(infri));
                break;
            case InfringementNumber.I41_Extended_Night_Bus_Drive_MaxDriveTimeExceededForDriver:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailExtendedNightBusDrive_MaxDriveTimeExceededForDriver(infri));
                break;
            case InfringementNumber.I42_Extended_Night_Bus_Drive_VehicleNotOperatedInTeam:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetaiExtendedNightBusDrive_Drive_VehicleNotOperatedInTeam(infri));
                break;
            case InfringementNumber.I47_Ferry_symbol_entered_too_late:
                newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailFerrySymbolEnteredTooLate(infri));
                break;

            default:
                // Any number from 50 to 66 inclusive, or Tacho, uses the tachograph disk detail.
                if ((int)infri.Number >= 50 && (int)infri.Number <= 66 || infri.Number == InfringementNumber.I68_Tachograph_disk_incorrect)
                {
                    newPageRequired = IllustrateInfractionsSingleCommon(infri, printing, pageBottom, section, ref newPage, () => DetailTachodiskInfraction(infri));
                }
                break;
        }
        return newPageRequired;
    }

    /// <summary>
    /// Draws one row with start, end and duration for an unauthorized card removal, preceded by a
    /// column header when none is showing.
    /// </summary>
    private void DetailDriverCardUnauthorizedRemoval(Infringement infri)
    {
        if (!_headerDetailDriverCardUnauthorizedRemoval)
        {

            // Header labels are drawn one small-font line below the cursor. The cursor then moves
            // two small lines plus 2, a rule follows, and 3 more units follow before the row.
            graph_DrawStringL(tab2, TextResources.GetText(77, "Anfang"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab6, TextResources.GetText(648, "Ende"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab7, TextResources.GetText(165, "Dauer"), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y + _sFont.Height);
            paint_Amount_Header(tab10);
            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;
            _headerDetailDriverCardUnauthorizedRemoval = true;
        }
        paint_MarkAndKey(infri);
        // Start and end are written as the culture's short date followed by a 24-hour time.
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Duration, false), _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);
        DrawAdditionalData(infri);
        // Each row takes one normal-font line plus 3 units.
        _zf.Y += _nFont.Height + 3;

        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            // Clearing the flag after the details makes the next row of this kind draw its header
            // again below them.
            _headerDetailDriverCardUnauthorizedRemoval = false;
        }
    }

    /// <summary>
    /// Draws one row for this extended night-drive kind, adding a vehicle column taken from the
    /// event source identification.
    /// </summary>
    private void DetaiExtendedNightBusDrive_Drive_VehicleNotOperatedInTeam(Infringement infri)
    {
        if (!_headerExtended_Night_Bus_Drive_VehicleNotDrivenInTeam)
        {
            graph_DrawStringL(tab2, TextResources.GetText(77, "Anfang"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            graph_DrawStringL(tab6, TextResources.GetText(648, "Ende"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y);
            graph_DrawStringL(tab7, TextResources.GetText(165, "Dauer"), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y);
            graph_DrawStringL(tab8, TextResources.GetText(526, "Fahrzeug"), _sFont, Brushes.Black, _zf.X + tab7, _zf.Y);
            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;
            _headerExtended_Night_Bus_Drive_VehicleNotDrivenInTeam = true;
        }
        paint_MarkAndKey(infri);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Duration, false), _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);
        // The vehicle column stays empty when there is no event source or it is a dummy.
        if (infri.EventSourceIdObj != null && !infri.EventSourceIdObj.IsThisDummy())
        {
            string theText = EventSourceIdentificationUtils.IdToText(infri.EventSourceIdObj.Identification);
            _graph.DrawString(theText, _nFont, Brushes.Black, _zf.X + tab7, _zf.Y);
        }
        DrawAdditionalData(infri);
        _zf.Y += _nFont.Height + 3;

        // As with the other tables, showing details resets the header flag so the next row starts
        // a new header.
        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerExtended_Night_Bus_Drive_VehicleNotDrivenInTeam = false;
        }
    }

    /// <summary>
    /// Maps the infringement kind to a localized label: light, heavy or warning. Any other kind
    /// gives an empty string.
    /// </summary>
    private string GetInfringementKindText(Infringement infri)
    {
        string text = "";
        if (infri.Infrikind == InfringementKind.light)
        {
            text = TextResources.GetText(8323, "leicht");
        }
        else if (infri.Infrikind == InfringementKind.serious)
        {
            text = TextResources.GetText(8324, "schwer");
        }
        else if (infri.Infrikind == InfringementKind.warning)
        {
            text = TextResources.GetText(8510, "warnung");
        }
        return text;
    }
}
