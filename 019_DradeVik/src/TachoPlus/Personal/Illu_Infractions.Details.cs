/*
 * Row painters for the weekly rest kinds (14/30/37 and 26 of international passenger transport),
 * the week duration of international passenger transport (25), the drive pause kinds 28 and 29,
 * night work (36), night driving of international passenger transport (39), the tachograph disk
 * faults (50 to 66 and 68) and the additional infringements (67). Like their siblings each prints
 * its column header once (until its flag is cleared), then the mark and key, the row's values
 * from the infringement's own fields, the additional data and the amount, the optional Italian
 * text and the details.
 */
using DradeVik.Resources;
using DradeVik.Tplus.Utils;
using System;
using System.Drawing;
using TachoPlus.fleet.Police;
using TachoPlus.Infringements;

namespace TachoPlus.Personal;

public partial class Illu_Infractions
{
    private bool _headerDriveBreakFPersV131;
    private bool _headerDriveBreakFPersV132;
    private bool _headerNightWorkTimeIP;

    /// <summary>
    /// Weekly rest row (14, 30, 37): the rest's start and end stacked in the first column, then the
    /// rest time, the required rest as InfractionTexts gives it and the shortening.
    /// </summary>
    private void DetailWeekPause(Infringement infri)
    {
        if (!_headerWeekPause)
        {
            DrawRestHeader();
            _headerWeekPause = true;
        }
        DrawRestRow(infri);
        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerWeekPause = false;
        }
    }

    /// <summary>
    /// Weekly rest row of international passenger transport (26), laid out as the weekly rest row;
    /// the required rest comes from Overtime3 through InfractionTexts.
    /// </summary>
    private void DetailWeekPauseIP(Infringement infri)
    {
        if (!_headerWeekPauseIP)
        {
            DrawRestHeader();
            _headerWeekPauseIP = true;
        }
        DrawRestRow(infri);
        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerWeekPauseIP = false;
        }
    }

    /// <summary>
    /// Week duration row of international passenger transport (25): the start of the weekly rest
    /// that closes the week, the week duration (Overtime, as the infringement's short text reads
    /// it), the limit and the excess.
    /// </summary>
    private void DetailWeekDurationIP(Infringement infri)
    {
        if (!_headerWeekDurationIP)
        {
            graph_DrawStringL(tab3, TextResources.GetText(1740, "Beginn Wo-Rz 2"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            graph_DrawStringL(tab4, TextResources.GetText(1741, "Wochendauer"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
            graph_DrawStringL(tab4, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab5, TextResources.GetText(1636, "Bedingung"), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
            graph_DrawStringL(tab6, TextResources.GetText(1644, "Überschreitung"), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y);
            graph_DrawStringL(tab6, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
            paint_Amount_Header(tab10);
            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;
            _headerWeekDurationIP = true;
        }

        paint_MarkAndKey(infri);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        _graph.DrawString(InfractionTexts.GetInfringementNormTime(infri, _dRoules.LawSettings), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.InjuryValue, false), _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);
        DrawAdditionalData(infri);
        paint_Amount(infri, tab10);
        _zf.Y += 2 * _nFont.Height - 3;
        if (ExtraText && TextResources.CurrentLangCode == "ITA")
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));

        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerWeekDurationIP = false;
        }
    }

    /// <summary>
    /// Drive pauses row (28): the driving period's start and end stacked, the driving time
    /// (Overtime) and the pauses of at least the minimal drive pause it had (Overtime2).
    /// </summary>
    private void DetailDriveBreakFPersV131(Infringement infri)
    {
        if (!_headerDriveBreakFPersV131)
        {
            graph_DrawStringL(tab2, TextResources.GetText(3733, "Lenkperiode"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            graph_DrawStringL(tab2, TextResources.GetText(1641, "Beginn") + " / " + TextResources.GetText(78, "Ende"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab3, TextResources.GetText(1642, "Lenkzeit"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y);
            graph_DrawStringL(tab3, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab4, TextResources.GetText(102, "Pause"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
            graph_DrawStringL(tab4, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
            paint_Amount_Header(tab10);
            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;
            _headerDriveBreakFPersV131 = true;
        }

        paint_MarkAndKey(infri);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y + _nFont.Height);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime2, false), _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        DrawAdditionalData(infri);
        paint_Amount(infri, tab10);
        _zf.Y += 2 * _nFont.Height + 3;
        if (ExtraText && TextResources.CurrentLangCode == "ITA")
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));

        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerDriveBreakFPersV131 = false;
        }
    }

    /// <summary>
    /// Drive pause row (29): the driving period's start and end stacked, the driving time
    /// (Overtime) and the pauses as the infringement lists them in AdditionalText.
    /// </summary>
    private void DetailDriveBreakFPersV132(Infringement infri)
    {
        if (!_headerDriveBreakFPersV132)
        {
            graph_DrawStringL(tab2, TextResources.GetText(3733, "Lenkperiode"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            graph_DrawStringL(tab2, TextResources.GetText(1641, "Beginn") + " / " + TextResources.GetText(78, "Ende"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab3, TextResources.GetText(1642, "Lenkzeit"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y);
            graph_DrawStringL(tab3, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab5, TextResources.GetText(1643, "Pausenfolge"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
            graph_DrawStringL(tab5, TextResources.GetText(3734, "Min."), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
            paint_Amount_Header(tab10);
            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;
            _headerDriveBreakFPersV132 = true;
        }

        paint_MarkAndKey(infri);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y + _nFont.Height);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        _graph.DrawString(infri.AdditionalText ?? string.Empty, _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        DrawAdditionalData(infri);
        paint_Amount(infri, tab10);
        _zf.Y += 2 * _nFont.Height + 3;
        if (ExtraText && TextResources.CurrentLangCode == "ITA")
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));

        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerDriveBreakFPersV132 = false;
        }
    }

    /// <summary>
    /// Night work row (36): the working period's start and end stacked, the work time (Overtime),
    /// the limit as InfractionTexts gives it and the excess.
    /// </summary>
    private void DetailNightWorkTimeIP(Infringement infri)
    {
        if (!_headerNightWorkTimeIP)
        {
            DrawPeriodLimitHeader(TextResources.GetText(1710, "Arbeitszeit"));
            _headerNightWorkTimeIP = true;
        }
        DrawPeriodLimitRow(infri);
        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerNightWorkTimeIP = false;
        }
    }

    /// <summary>
    /// Night driving row of international passenger transport (39): the night drive's start and
    /// end stacked, the continuous driving time (Overtime), the limit and the excess.
    /// </summary>
    private void DetailNightDriveIP(Infringement infri)
    {
        if (!_headerNightDriveIP)
        {
            DrawPeriodLimitHeader(TextResources.GetText(1642, "Lenkzeit"));
            _headerNightDriveIP = true;
        }
        DrawPeriodLimitRow(infri);
        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerNightDriveIP = false;
        }
    }

    /// <summary>
    /// Tachograph disk row (50 to 66, 68): start and end, then the fault text InfractionTexts
    /// gives for the disk, wrapped to the columns up to the extra-info column.
    /// </summary>
    private void DetailTachodiskInfraction(Infringement infri)
    {
        if (!_headerTachodiskInfraction)
        {
            DrawStartEndHeader();
            _headerTachodiskInfraction = true;
        }
        DrawStartEndTextRow(infri, InfractionTexts.TachodiskFaultTexts(infri));
        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerTachodiskInfraction = false;
        }
    }

    /// <summary>
    /// Additional infringement row (67): start and end, then the data part of its additional text.
    /// Rows that share a title share one header: the caller sets the flag for them.
    /// </summary>
    private void DetailAdditionalInfraction(Infringement infri)
    {
        if (!_headerAdditionalInfractionDone)
        {
            DrawStartEndHeader();
            _headerAdditionalInfractionDone = true;
        }
        DrawStartEndTextRow(infri, InfringementAdditional.GetTitleAndDescription(infri).Item2);
        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerAdditionalInfractionDone = false;
        }
    }

    /// <summary>The rest header: rest period start / end, rest time, condition and shortening.</summary>
    private void DrawRestHeader()
    {
        graph_DrawStringL(tab2, TextResources.GetText(3731, "Ruhezeitperiode"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        graph_DrawStringL(tab2, TextResources.GetText(1641, "Beginn") + " / " + TextResources.GetText(78, "Ende"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
        graph_DrawStringL(tab3, TextResources.GetText(623, "Ruhezeit"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        graph_DrawStringL(tab3, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
        graph_DrawStringL(tab4, TextResources.GetText(1636, "Bedingung"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        graph_DrawStringL(tab4, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
        graph_DrawStringL(tab5, TextResources.GetText(1637, "Verkürzung"), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
        graph_DrawStringL(tab5, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);
        graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
        paint_Amount_Header(tab10);
        _zf.Y += 2 * _sFont.Height + 2;
        _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
        _zf.Y += 3;
    }

    /// <summary>
    /// A rest row: Start and End stacked, the rest time (Overtime), the required rest from
    /// InfractionTexts and the shortening (InjuryValue).
    /// </summary>
    private void DrawRestRow(Infringement infri)
    {
        paint_MarkAndKey(infri);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y + _nFont.Height);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        _graph.DrawString(InfractionTexts.GetInfringementNormTime(infri, _dRoules.LawSettings), _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.InjuryValue, false), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
        DrawAdditionalData(infri);
        paint_Amount(infri, tab10);
        _zf.Y += 2 * _nFont.Height + 3;
        if (ExtraText && TextResources.CurrentLangCode == "ITA")
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));
    }

    /// <summary>
    /// Header of a period measured against a limit: start / end, the measured time under
    /// valueTitle, the condition and the excess.
    /// </summary>
    private void DrawPeriodLimitHeader(string valueTitle)
    {
        graph_DrawStringL(tab2, TextResources.GetText(1641, "Beginn") + " / " + TextResources.GetText(78, "Ende"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
        graph_DrawStringL(tab3, valueTitle, _sFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        graph_DrawStringL(tab3, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
        graph_DrawStringL(tab4, TextResources.GetText(1636, "Bedingung"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        graph_DrawStringL(tab4, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
        graph_DrawStringL(tab5, TextResources.GetText(1644, "Überschreitung"), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
        graph_DrawStringL(tab5, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);
        graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
        paint_Amount_Header(tab10);
        _zf.Y += 2 * _sFont.Height + 2;
        _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
        _zf.Y += 3;
    }

    /// <summary>
    /// A period row: Start and End stacked, the measured time (Overtime), the limit from
    /// InfractionTexts and the excess (InjuryValue).
    /// </summary>
    private void DrawPeriodLimitRow(Infringement infri)
    {
        paint_MarkAndKey(infri);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y + _nFont.Height);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        _graph.DrawString(InfractionTexts.GetInfringementNormTime(infri, _dRoules.LawSettings), _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        _graph.DrawString(TplusConverter.FormatTimeSpan(infri.InjuryValue, false), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
        DrawAdditionalData(infri);
        paint_Amount(infri, tab10);
        _zf.Y += 2 * _nFont.Height + 3;
        if (ExtraText && TextResources.CurrentLangCode == "ITA")
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));
    }

    /// <summary>The start / end header of the text rows, with extra info and amount.</summary>
    private void DrawStartEndHeader()
    {
        graph_DrawStringL(tab2, TextResources.GetText(77, "Anfang"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
        graph_DrawStringL(tab3, TextResources.GetText(648, "Ende"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
        graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
        paint_Amount_Header(tab10);
        _zf.Y += 2 * _sFont.Height + 2;
        _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
        _zf.Y += 3;
    }

    /// <summary>
    /// A text row: Start and End, then text wrapped between tab3 and tab9; the row is as high as
    /// the wrapped text, at least one line.
    /// </summary>
    private void DrawStartEndTextRow(Infringement infri, string text)
    {
        paint_MarkAndKey(infri);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        string wrapped = ConvertToRightWidth(text, tab9 - tab3);
        _graph.DrawString(wrapped, _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        DrawAdditionalData(infri);
        paint_Amount(infri, tab10);
        int lines = Math.Max(1, wrapped.Split('\n').Length);
        _zf.Y += lines * _nFont.Height + 3;
        if (ExtraText && TextResources.CurrentLangCode == "ITA")
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));
    }
}
