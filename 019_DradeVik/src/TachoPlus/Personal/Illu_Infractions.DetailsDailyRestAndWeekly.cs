/*
 * Prints rule-infringement tables onto the shared `_graph` surface, one row per infringement, for
 * seven kinds of infringement: late ferry entry, daily rest, weekly driving, weekly work,
 * fortnightly driving, week duration and average weekly work. Every method shares the vertical
 * cursor `_zf.Y`, the fonts and the `tab` column offsets. Each method leaves the cursor at the
 * point where the next output starts, so callers must invoke them in print order. Each section has
 * a flag that makes its column header print only once. The flag is cleared after a row's details
 * are printed, so the header repeats above the next row.
 */
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using Dradevik.Tplus.Printing;
using DradeVik.Tplus.Utils;
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using TachoPlus.DbConfigLib;
using TachoPlus.fleet.Police;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using TPlus.Wrapper.Driver;
using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Personal;

public partial class Illu_Infractions
{
    /// <summary>
    /// Draws the late-ferry-entry header if it is not yet shown, then one row with start, end,
    /// duration and vehicle, the additional data and the amount, and finally the optional details.
    /// </summary>
    private void DetailFerrySymbolEnteredTooLate(Infringement infri)
    {
        if (!_headerFerrySymbolEnteredTooLate)
        {
            // Header labels go on the second small-font line only, leaving the first blank; the `2
            // * _sFont.Height` advance below covers both lines.
            graph_DrawStringL(tab2, TextResources.GetText(77, "Anfang"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab6, TextResources.GetText(648, "Ende"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab7, TextResources.GetText(165, "Dauer"), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab8, TextResources.GetText(526, "Fahrzeug"), _sFont, Brushes.Black, _zf.X + tab7, _zf.Y + _sFont.Height);
            // Passing `tab10` here and to `paint_Amount` keeps the amount header and the row
            // amounts in the same column.
            paint_Amount_Header(tab10);
            _zf.Y += 2 * _sFont.Height + 2;
            // The rule under the header runs from `tab1` to 120 px past `tab11`, and the 3 px step
            // after it keeps the first row from touching the line.
            _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;
            // With the flag set, the following rows of this section skip the header until details
            // are printed.
            _headerFerrySymbolEnteredTooLate = true;
        }
        paint_MarkAndKey(infri);
        // Short date in the current culture, then a 24-hour time taken from the same value, e.g. a
        // culture date followed by "07:05".
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Duration, false), _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);
        // The vehicle cell stays blank when there is no source identification or it is a dummy;
        // only a real identification is turned into text.
        if (infri.EventSourceIdObj != null && !infri.EventSourceIdObj.IsThisDummy())
        {
            var _string = EventSourceIdentificationUtils.IdToText(infri.EventSourceIdObj.Identification);
            _graph.DrawString(_string, _nFont, Brushes.Black, _zf.X + tab7, _zf.Y);
        }

        DrawAdditionalData(infri);
        paint_Amount(infri, tab10);
        // The row takes two normal-font lines before the next output.
        _zf.Y += _nFont.Height * 2;
        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            // Details break the table layout, so clearing the flag makes the next row of this
            // section reprint its header.
            _headerFerrySymbolEnteredTooLate = false;
        }
    }

    /// <summary>
    /// Daily rest row: the driving period's start and end are stacked in the first column, followed
    /// by rest time, shortening, an optional AMP marker, additional data and the amount, then
    /// optional Italian text and details.
    /// </summary>
    private void DetailDailyResttime(Infringement infri)
    {
        if (!_headerDailyResttime)
        {
            graph_DrawStringL(tab2, TextResources.GetText(3733, "Lenkperiode"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            graph_DrawStringL(tab2, TextResources.GetText(1641, "Beginn") + " / " + TextResources.GetText(78, "Ende"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab4, TextResources.GetText(623, "Ruhezeit"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
            graph_DrawStringL(tab4, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab5, TextResources.GetText(1637, "Verkürzung"), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
            graph_DrawStringL(tab5, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
            paint_Amount_Header(tab10);
            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;
            _headerDailyResttime = true;
        }

        paint_MarkAndKey(infri);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        // End is drawn one normal line below start in the same `tab1` column, which is why this
        // row advances by two lines.
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y + _nFont.Height);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.InjuryValue, false), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
        var _shift = 0;
        // The whole hours of the total span are compared; a span of 13 h 59 min
        // gives 13 and is not marked, a span of 14 h 0 min gives 14 and is marked.
        if ((int)(infri.PeriEnd - infri.PeriStart).TotalHours > 13)         //AMP warnings
        {
            _graph.DrawString("AMP", _bFont, Brushes.Red, _zf.X + tab9 + _shift, _zf.Y);
            // Each marker in the extra-info column takes 17 px, so `_shift` moves the following
            // additional data to the right of the AMP text.
            _shift += 17;
        }

        DrawAdditionalData(infri, _shift);
        paint_Amount(infri, tab10);
        // Two lines for the stacked start/end plus 3 px spacing.
        _zf.Y += 2 * _nFont.Height + 3;
        // Legal text is printed only when `ExtraText` is set and the current language code is
        // exactly "ITA"; the text lines come from `Infractions_Italy.GetCDS_TextLines` with 120
        // passed in.
        if (ExtraText && TextResources.CurrentLangCode == "ITA")
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));

        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerDailyResttime = false;
        }
    }

    /// <summary>
    /// Weekly driving row: the week is shown as a date range without times, followed by driving
    /// time and excess, then additional data, the amount, optional Italian text and details.
    /// </summary>
    private void DetailWeeklyDrivetime(Infringement infri)
    {
        if (!_headerWeeklyDrivetime)
        {
            graph_DrawStringL(tab3, TextResources.GetText(1648, "Wochenbeginn") + " - " + TextResources.GetText(1649, "Wochenende"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            graph_DrawStringL(tab4, TextResources.GetText(1642, "Lenkzeit"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
            graph_DrawStringL(tab4, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab7, TextResources.GetText(1644, "Überschreitung"), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
            graph_DrawStringL(tab7, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"), _nFont, Brushes.Black, _zf.X + tab9, _zf.Y);
            paint_Amount_Header(tab10);
            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;
            _headerWeeklyDrivetime = true;
        }

        paint_MarkAndKey(infri);
        // The dates come from the period fields `PeriStart`/`PeriEnd`, not from `Start`/`End`,
        // formatted as short dates joined by " - ".
        _graph.DrawString(string.Format("{0:d}", infri.PeriStart) + " - " + string.Format("{0:d}", infri.PeriEnd), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.InjuryValue, false), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
        DrawAdditionalData(infri);
        paint_Amount(infri, tab10);
        // This row uses a single visual line, so the advance is 3 px less than two lines, tighter
        // than the daily rest row.
        _zf.Y += 2 * _nFont.Height - 3;
        if (ExtraText && TextResources.CurrentLangCode == "ITA")
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));

        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerWeeklyDrivetime = false;
        }
    }

    /// <summary>
    /// Weekly work row: shows the week range, work time and excess with a percentage, then draws
    /// its own icons instead of calling `DrawAdditionalData`.
    /// </summary>
    private void DetailWeeklyWorktime(Infringement infri)
    {
        if (!_headerWeeklyWorktime)
        {
            graph_DrawStringL(tab3, TextResources.GetText(1648, "Wochenbeginn") + " - " + TextResources.GetText(1649, "Wochenende"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            graph_DrawStringL(tab4, TextResources.GetText(1710, "Arbeitszeit"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
            graph_DrawStringL(tab4, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab5, TextResources.GetText(1644, "Überschreitung"), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
            graph_DrawStringL(tab5, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
            paint_Amount_Header(tab10);
            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;
            _headerWeeklyWorktime = true;
        }
        paint_MarkAndKey(infri);
        _graph.DrawString(string.Format("{0:d}", infri.PeriStart) + " - " + string.Format("{0:d}", infri.PeriEnd), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        string _str = TplusConverter.FormatTimeSpan(infri.InjuryValue, false);
        // The excess is expressed as a percentage of the law's weekly work limit, e.g. 360 min of
        // excess against a 2880 min limit gives 12.5 and prints "6h-style text (12.5%)"; a zero
        // limit gives a double infinity or NaN rather than an exception.
        _str += " (" + ((infri.InjuryValue.TotalMinutes / _dRoules.LawSettings.WorkTimeWeekly.TotalMinutes) * 100.0).ToString("0.0") + "%)";
        _graph.DrawString(_str, _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
        var _shift = 0;
        // Out-of-scope and combined-traffic icons are placed side by side in the extra-info
        // column, each shifting the next one 17 px to the right.
        if (infri.OutOfScope)
        {
            _graph.DrawImage(Resources.ImageLists.OutBegin, _zf.X + tab9 + _shift, _zf.Y, Resources.ImageLists.OutBegin.Width, Resources.ImageLists.OutBegin.Height);
            _shift += 17;
        }

        if (infri.CombinedTrafficFlag)
        {
            _graph.DrawImage(Resources.ImageLists.Ferry_train, _zf.X + tab9 + _shift, _zf.Y, Resources.ImageLists.Ferry_train.Width, Resources.ImageLists.Ferry_train.Height);
            _shift += 17;
        }

        paint_Amount(infri, tab10);
        // One normal line plus 2 px, because this row has no second line.
        _zf.Y += _nFont.Height + 2;
        if (ExtraText && TextResources.CurrentLangCode == "ITA")
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));

        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerWeeklyWorktime = false;
        }
    }

    /// <summary>
    /// Fortnightly driving row: start and end of the two-week period are in separate columns,
    /// followed by driving time and excess, additional data, the amount, optional Italian text and
    /// details.
    /// </summary>
    private void Detail2WeeksDrivetime(Infringement infri)
    {
        if (!_header2WeeksDrivetime)
        {
            graph_DrawStringL(tab2, TextResources.GetText(1650, "2-Wochenbeginn"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            graph_DrawStringL(tab4, TextResources.GetText(1651, "2-Wochenende"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y);
            graph_DrawStringL(tab5, TextResources.GetText(1642, "Lenkzeit"), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
            graph_DrawStringL(tab5, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab6, TextResources.GetText(1644, "Überschreitung"), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y);
            graph_DrawStringL(tab6, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
            paint_Amount_Header(tab10);
            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;
            _header2WeeksDrivetime = true;
        }

        paint_MarkAndKey(infri);
        // Only the date part of each period bound is printed; no time.
        _graph.DrawString(string.Format("{0:d}", infri.PeriStart), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(string.Format("{0:d}", infri.PeriEnd), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.InjuryValue, false), _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);
        DrawAdditionalData(infri);
        paint_Amount(infri, tab10);
        _zf.Y += 2 * _nFont.Height - 3;
        if (ExtraText && TextResources.CurrentLangCode == "ITA")
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));

        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _header2WeeksDrivetime = false;
        }
    }

    /// <summary>
    /// Week duration row: end of the first weekly rest, start of the second, week duration, excess
    /// and largest pause, then additional data, the amount, optional Italian text and details.
    /// </summary>
    private void DetailWeekDuration(Infringement infri)
    {
        if (!_headerWeekDuration)
        {
            graph_DrawStringL(tab2, TextResources.GetText(1739, "Ende Wo-Rz 1"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            graph_DrawStringL(tab4, TextResources.GetText(1740, "Beginn Wo-Rz 2"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y);
            graph_DrawStringL(tab5, TextResources.GetText(1741, "Wochendauer"), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
            graph_DrawStringL(tab5, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab6, TextResources.GetText(1644, "Überschreitung"), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y);
            graph_DrawStringL(tab6, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab8, TextResources.GetText(1763, "Größte Pause"), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y);
            graph_DrawStringL(tab8, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
            paint_Amount_Header(tab10);
            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;
            _headerWeekDuration = true;
        }

        paint_MarkAndKey(infri);
        // The date part comes from `ToShortDateString` and the time from the `HH:mm` format on the
        // same value, so the time always follows the date.
        _graph.DrawString(string.Format("{0} {1:HH:mm}", infri.PeriStart.ToShortDateString(), infri.PeriStart), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(string.Format("{0} {1:HH:mm}", infri.PeriEnd.ToShortDateString(), infri.PeriEnd), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
        // For successive-workday excess under `LAW_LIGHT_EU`, the excess column shows `Overtime`
        // minus 12 days and the largest-pause column stays empty; e.g. `Overtime` of 13 days 6 h
        // prints as 1 day 6 h.
        if (infri.Number == InfringementNumber.SUCCESSIVE_WORKDAY_EXCESSIVE && _dRoules.LawSettings.Law == Laws.LAW_LIGHT_EU)
            _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime - TimeSpan.FromDays(12), false), _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);
        else
        {
            _graph.DrawString(TplusConverter.FormatTimeSpan(infri.InjuryValue, false), _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);
            // Largest pause is printed as its length followed by its start date and time from
            // `Peri2Start`.
            _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime2, false) + " - " + infri.Peri2Start.ToShortDateString() + string.Format(" {0:HH:mm}", infri.Peri2Start), _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);
        }
        DrawAdditionalData(infri);
        paint_Amount(infri, tab10);
        _zf.Y += 2 * _nFont.Height - 3;
        if (ExtraText && TextResources.CurrentLangCode == "ITA")
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));

        if (infri.ShowDetail)
        {
            // Only this section adds a 10 px gap between the row and its details.
            _zf.Y += 10;
            showInfriDetails(infri);
            _headerWeekDuration = false;
        }
    }

    /// <summary>
    /// Average weekly work row: start date, weekly average, excess and reserve time. Its header has
    /// no extra-info or amount column, and it prints no additional data, amount or Italian text.
    /// </summary>
    private void DetailWeekWorkAverage(Infringement infri)
    {
        if (!_headerWeekWorkAverage)
        {
            graph_DrawStringL(tab2, TextResources.GetText(1641, "Beginn"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            graph_DrawStringL(tab5, TextResources.GetText(5290, "Wochendurchschnitt"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
            graph_DrawStringL(tab5, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab7, TextResources.GetText(1644, "Überschreitung"), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y);
            graph_DrawStringL(tab7, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab9, TextResources.GetText(8265, "Reservezeit"), _sFont, Brushes.Black, _zf.X + tab7, _zf.Y);
            graph_DrawStringL(tab9, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab7, _zf.Y + _sFont.Height);
            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;
            _headerWeekWorkAverage = true;
        }

        paint_MarkAndKey(infri);
        // Only the start date is printed; the trailing space in the format is part of the drawn
        // string.
        _graph.DrawString(string.Format("{0} ", infri.Start.ToShortDateString()), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        // The average uses `FormatTimeSpan` with `true` as its second argument, unlike the other
        // columns, which pass `false`.
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime2, true), _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime4, false), _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);
        // The reserve-time column is filled from `Overtime`, while the excess column uses
        // `Overtime4`.
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab7, _zf.Y);
        _zf.Y += 2 * _nFont.Height - 3;
        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            // As in the other sections, printing details clears the header flag so the next row
            // starts under a fresh header.
            _headerWeekWorkAverage = false;
        }
    }
}
