/*
 * Prints one detail row per infringement for several infringement kinds onto the shared graphics
 * surface, moving the vertical cursor _zf.Y down after each header and each row. Each method draws
 * its own column header block only while its header flag is false, then sets the flag so that
 * following rows of the same kind reuse that header. The flag is cleared after showInfriDetails so
 * that the next row of that kind starts under a fresh header. All rows share the column offsets
 * tab1 to tab11, with the small font for headers and the normal font for values. Each row starts
 * with paint_MarkAndKey and ends with the tab10 amount column. Callers must set _graph, _zf and
 * the fonts beforehand, because every method only ever moves _zf.Y downward.
 */
using System;
using System.Drawing;
using DradeVik.Tplus.Utils;
using GaltaFen.DataContract.Infringements;
using TachoPlus.fleet.Police;
using TachoPlus.Infringements;
using Newtonsoft.Json;
using Dradevik.Tplus.Printing;
using DradeVik.Tplus.Entities;
using DradeVik.Resources;
using TPlus.Wrapper.Driver;
using PlaceEntryInfo = TachoPlus.Infringements.DriverRules.DrivePeriods.PlaceEntryInfo;

namespace TachoPlus.Personal;

public partial class Illu_Infractions
{
    /// <summary>
    /// 驾驶周期详细描述
    /// </summary>
    private void DetailDailyDrivetime(Infringement infri)
    {
        // The header is drawn only while _headerDailyDrivetime is false and is set true below, so
        // consecutive drive-period rows share one header.
        if (!_headerDailyDrivetime)
        {
            // Each header cell passes the following column's tab first and its own start (_zf.X
            // plus its tab) as x. The second line, one small-font height lower, holds the unit or
            // the second part of the label.
            graph_DrawStringL(tab2, TextResources.GetText(3733, "Lenkperiode"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            graph_DrawStringL(tab2, TextResources.GetText(1641, "Beginn") + " / " + TextResources.GetText(78, "Ende"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);

            graph_DrawStringL(tab3, TextResources.GetText(1642, "Lenkzeit"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y);
            graph_DrawStringL(tab3, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);

            // Under the two Spanish laws the condition column is left out, which matches the row
            // branch below that prints no condition text for them.
            if (_dRoules.LawSettings.Law != Laws.ES && _dRoules.LawSettings.Law != Laws.Spain_Doubles)
            {
                graph_DrawStringL(tab4, TextResources.GetText(1636, "Bedingung"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
                graph_DrawStringL(tab4, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
            }

            graph_DrawStringL(tab5, TextResources.GetText(1644, "Überschreitung"), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
            graph_DrawStringL(tab5, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);

            graph_DrawStringL(tab6, TextResources.GetText(1763, "Größte Pause"), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y);
            graph_DrawStringL(tab6, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y + _sFont.Height);

            graph_DrawStringL(tab7, TextResources.GetText(4731, "1. und 2. Tages-"), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y);
            graph_DrawStringL(tab7, TextResources.GetText(4732, "Lenkzeit Std."), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y + _sFont.Height);

            graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
            paint_Amount_Header(tab10);

            // The header is two small-font lines plus 2 pixels tall. The rule is drawn there, and
            // the cursor moves 3 more so that rows start below it.
            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(System.Drawing.Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;


            _headerDailyDrivetime = true;
        }

        paint_MarkAndKey(infri);
        // Period start and end are stacked in the first column, which is why the row later
        // advances by two normal-font lines.
        _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.PeriStart, infri.PeriStart), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.PeriEnd, infri.PeriEnd), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y + _nFont.Height);
        // The drive-time column shows Overtime; the excess column is filled separately below.
        _graph.DrawString(infri.Overtime.FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);

        if (_dRoules.LawSettings.Law != Laws.ES && _dRoules.LawSettings.Law != Laws.Spain_Doubles)
        {
            // The condition text stays empty for any other infringement number, so an empty string
            // is drawn in that case.
            string text = "";
            if (infri.Number == InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests)
            {
                text = "> 10:00";
            }
            else if (infri.Number == InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests)
            {
                // Example: a CountOcurrences of 3 prints "3 x > 9:00".
                text = String.Format("{0} x > 9:00", infri.CountOcurrences);
            }
            else if (infri.Number == InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests)
            {
                // The limit Over, taken as hours, minus the extra part Overtime2 gives the base
                // part. For example, Over 12 with an Overtime2 of 2 h yields "> 10 + 2".
                // TotalHours prints decimals, so 1.5 h shows as 1.5 rather than as a clock time.
                TimeSpan t1 = TimeSpan.FromHours((double)infri.Over) - infri.Overtime2;
                text = "> " + t1.TotalHours + " + " + infri.Overtime2.TotalHours;

            }
            else if (infri.Number == InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law)
            {
                // Here Overtime itself is split. For example, an Overtime of 10:30 and an
                // Overtime2 of 1:00 give a base of 9:30 followed by the 1:00 part, both formatted
                // with FormatTimeSpan.
                TimeSpan t1 = infri.Overtime - infri.Overtime2;
                text = "> " + t1.FormatTimeSpan(false) + " + " + infri.Overtime2.FormatTimeSpan(false);
            }

            _graph.DrawString(text, _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);

            // For permitted deviations the excess and longest-break columns stay blank, and the
            // article text below takes their place.
            if (infri.Number != InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law)
            {
                _graph.DrawString(infri.InjuryValue.FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
                _graph.DrawString(infri.BigPausTime.FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);
            }

            //1. und 2. Lenkzeit Painting
            Rectangle r = new Rectangle((int)(_zf.X + tab6), (int)_zf.Y, tab9 - tab6, _nFont.Height * 2);
            if (infri.Number == InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests)
            {
                // The first and second daily drive times over 9 h are printed only when exactly
                // three occurrences were counted. Other counts leave the column blank.
                if (infri.CountOcurrences == 3)
                {
                    _graph.DrawString(infri.firstMoreThan9h.FormatTimeSpan(false) + " " + infri.secondMoreThan9h.FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);
                }
            }
            else if (infri.Number == InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests)
            {
                // The text is drawn into r, which spans tab6 to tab9 and is two normal-font lines
                // high, so a long text wraps inside that box instead of running into the
                // additional-data column.
                _graph.DrawString(TextResources.GetText(8511, "Überschreitung der Ausnahme gemäss Art.12"), _nFont, Brushes.Black, r);
            }
            else if (infri.Number == InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law)
            {
                _graph.DrawString(TextResources.GetText(8512, "Mögliche Übertretung, Ausnahme mit Dokumentation gemäss Art.12"), _nFont, Brushes.Black, r);
            }

        }
        else
        {
            // For the Spanish laws the excess is computed here instead of being read from
            // InjuryValue. For example, an Overtime of 10:30 against a PeriodeDriveTimeMax of 9:00
            // shows 1:30.
            _graph.DrawString((infri.Overtime - _dRoules.LawSettings.PeriodeDriveTimeMax).FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
            _graph.DrawString(infri.BigPausTime.FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);
        }

        DrawAdditionalData(infri, 0);
        paint_Amount(infri, tab10);

        // The row holds start and end times on two lines, so the cursor advances two normal-font
        // lines plus 3, and any Italian text prints below the row.
        _zf.Y += 2 * _nFont.Height + 3;

        // The Italian legal text is added only when ExtraText is on and the current language code
        // is exactly "ITA".
        if (ExtraText && TextResources.CurrentLangCode == "ITA")
        {
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));
        }


        // After the detail section the header flag is cleared, so the next row of this kind starts
        // with its own header again.
        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerDailyDrivetime = false;
        }
    }

    /// <summary>
    /// 工作周期详细描述
    /// </summary>
    private void DetailDailyWorktime(Infringement infri)
    {
        // This uses the same header-once pattern as the drive-period block, tracked by its own
        // flag, so the two kinds never share a header.
        if (!_headerDailyWorktime)
        {
            // Begin and end share one header line at tab1 and tab2, with no unit line beneath
            // them.
            graph_DrawStringL(tab2, TextResources.GetText(1641, "Beginn"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            graph_DrawStringL(tab3, TextResources.GetText(78, "Ende"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y);

            graph_DrawStringL(tab5, TextResources.GetText(1710, "Arbeitszeit"), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
            graph_DrawStringL(tab5, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);

            graph_DrawStringL(tab6, TextResources.GetText(1644, "Überschreitung"), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y);
            graph_DrawStringL(tab6, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y + _sFont.Height);

            graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
            paint_Amount_Header(tab10);

            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(System.Drawing.Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;

            _headerDailyWorktime = true;
        }

        paint_MarkAndKey(infri);

        // Start and end are placed side by side on one line instead of being stacked.
        _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        // Overtime goes under the working-time header and InjuryValue under the excess header.
        _graph.DrawString(infri.Overtime.FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
        _graph.DrawString(infri.InjuryValue.FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);
        DrawAdditionalData(infri, 0);
        paint_Amount(infri, tab10);

        // Working-time rows get no Italian legal text block.
        _zf.Y += 2 * _nFont.Height + 3;

        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerDailyWorktime = false;
        }
    }

    private void DetailPlaceEntryDifferentFromGps(Infringement infri)
    {
        if (!_headerPlaceEntryDifferentFromGpsMissing)
        {
            // All labels of this header sit on the second header line, so the first line carries
            // no column label.
            graph_DrawStringL(tab2, TextResources.GetText(2837, "Zeit"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab3, TextResources.GetText(6708, "Land-Eingabe"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab8, TextResources.GetText(8220, "Land GNSS"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab10, TextResources.GetText(526, "Fahrzeug"), _sFont, Brushes.Black, _zf.X + tab7, _zf.Y + _sFont.Height);
            paint_Amount_Header(tab10);

            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(System.Drawing.Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;

            _headerPlaceEntryDifferentFromGpsMissing = true;

        }
        paint_MarkAndKey(infri);

        _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);

        // With empty AdditionalText both country columns stay blank. Otherwise the text is read as
        // JSON into PlaceEntryInfo.
        if (!string.IsNullOrEmpty(infri.AdditionalText))
        {
            PlaceEntryInfo info = JsonConvert.DeserializeObject<PlaceEntryInfo>(infri.AdditionalText);

            // The tachograph entry code is printed only when present. The GNSS column is always
            // printed once the JSON has been read.
            if (info.TachoGraphPlaceEntryCode != null)
            {
                _graph.DrawString(info.TachoGraphPlaceEntryCode, _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
            }

            // The GNSS code, latitude, longitude and accuracy are joined into one cell as "code
            // Lat:x" immediately followed by "Lon:y Acc:z", with no space before Lon.
            string s = $"{info.GnssPlaceEntryCode} Lat:{info.Latitude}Lon:{info.Longitude} Acc:{info.Accuracy}";
            _graph.DrawString(s, _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        }

        // The vehicle column is filled only for a real event source; a null or dummy source leaves
        // the column blank.
        if (infri.EventSourceIdObj != null && !infri.EventSourceIdObj.IsThisDummy())
        {
            String s = EventSourceIdentificationUtils.IdToText(infri.EventSourceIdObj.Identification);
            _graph.DrawString(s, _nFont, Brushes.Black, _zf.X + tab7, _zf.Y);
        }

        // Unlike the other kinds, this row calls no DrawAdditionalData before the amount.
        paint_Amount(infri, tab10);

        // The row advances by two small-font lines plus 2, not by normal-font lines.
        _zf.Y += _sFont.Height * 2 + 2;

        if (ExtraText && TextResources.CurrentLangCode == "ITA")
        {
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));
        }

        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerPlaceEntryDifferentFromGpsMissing = false;
        }
    }

    private void DetailPlaceEntryMissing(Infringement infri)
    {
        if (!_headerPlaceEntryMissing)
        {

            graph_DrawStringL(tab2, TextResources.GetText(2837, "Zeit"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
            // The entry-status label spans from tab2 up to tab5, where the row prints its start or
            // end text.
            graph_DrawStringL(tab5, TextResources.GetText(6708, "Land-Eingabe"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab8, TextResources.GetText(526, "Fahrzeug"), _sFont, Brushes.Black, _zf.X + tab7, _zf.Y + _sFont.Height);
            paint_Amount_Header(tab10);

            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(System.Drawing.Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;

            _headerPlaceEntryMissing = true;

        }

        paint_MarkAndKey(infri);

        _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);

        // The start-of-work text is the default; only InPlaceEntryEnd switches it to the
        // end-of-work text.
        String text = TextResources.GetText(8585, "fehlt am Anfang der Arbeit");
        if (infri.Number == InfringementNumber.I32_Country_entry_shift_end_missing)
        {
            text = TextResources.GetText(8586, "fehlt am Ende der Arbeit");
        }

        _graph.DrawString(text, _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);

        // The vehicle text comes from the event source identification, so a missing or dummy
        // source leaves the column empty.
        if (infri.EventSourceIdObj != null && !infri.EventSourceIdObj.IsThisDummy())
        {
            String s = EventSourceIdentificationUtils.IdToText(infri.EventSourceIdObj.Identification);
            _graph.DrawString(s, _nFont, Brushes.Black, _zf.X + tab7, _zf.Y);
        }

        DrawAdditionalData(infri, 0);
        paint_Amount(infri, tab10);

        _zf.Y += _sFont.Height * 2 + 2;

        if (ExtraText && TextResources.CurrentLangCode == "ITA")
        {
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));
        }

        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerPlaceEntryMissing = false;
        }
    }

    private void DetailBorderCrossingPlaceEntryMissing(Infringement infri)
    {
        if (!_headerBorderCrossingPlaceEntryMissing)
        {
            graph_DrawStringL(tab2, TextResources.GetText(8465, "Erstes Land am"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab3, TextResources.GetText(2060, "Land"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab4, TextResources.GetText(8466, "Zweites Land am"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab6, TextResources.GetText(2060, "Land"), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab9, TextResources.GetText(8467, "letztmögliche Fahrtunterbrechung"), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y + _sFont.Height);
            paint_Amount_Header(tab10);

            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(System.Drawing.Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;

            _headerBorderCrossingPlaceEntryMissing = true;

        }

        paint_MarkAndKey(infri);
        // AdditionalText must be non-null and contain at least two ';'-separated parts. Part 0 is
        // the first country and part 1 the second; for example, "X;Y" prints X next to PeriStart
        // and Y next to PeriEnd.
        string[] infos = infri.AdditionalText.Split(';');

        _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.PeriStart, infri.PeriStart), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(infos[0], _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
        _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.PeriEnd, infri.PeriEnd), _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
        _graph.DrawString(infos[1], _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);

        //lotztm liche Fahrtunterbr.
        if (infri.ExactPoint == DateTime.MinValue)
        {
            // An unset ExactPoint (DateTime.MinValue) prints "---" instead of a date in the
            // last-possible-break column.
            _graph.DrawString("---", _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);
        }
        else
        {
            _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.ExactPoint, infri.ExactPoint), _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);
        }
        if (infri.EventSourceIdObj != null && !infri.EventSourceIdObj.IsThisDummy())
        {
            String s = EventSourceIdentificationUtils.IdToText(infri.EventSourceIdObj.Identification);
            _graph.DrawString(s, _nFont, Brushes.Black, _zf.X + tab7, _zf.Y);
        }

        DrawAdditionalData(infri, 0);
        paint_Amount(infri, tab10);

        // The row is spaced by two small-font lines plus 2, the same as the other place-entry
        // kinds.
        _zf.Y += _sFont.Height * 2 + 2;

        if (ExtraText && TextResources.CurrentLangCode == "ITA")
        {
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));
        }

        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerBorderCrossingPlaceEntryMissing = false;
        }
    }

    private void DetailCheckVehicleMissing(Infringement infri)
    {
        if (!_headerCheckVehicleMissing)
        {
            graph_DrawStringL(tab2, TextResources.GetText(2837, "Zeit"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab8, TextResources.GetText(526, "Fahrzeug"), _sFont, Brushes.Black, _zf.X + tab7, _zf.Y + _sFont.Height);
            paint_Amount_Header(tab10);

            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(System.Drawing.Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;

            _headerCheckVehicleMissing = true;

        }

        paint_MarkAndKey(infri);

        _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);

        // Every row of this kind shows the same fixed text; the time, vehicle and amount are the
        // only values that vary per row.
        String text = TextResources.GetText(6582, "Abfahrtskontrolle fehlt");

        _graph.DrawString(text, _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);

        if (infri.EventSourceIdObj != null && !infri.EventSourceIdObj.IsThisDummy())
        {
            String s = EventSourceIdentificationUtils.IdToText(infri.EventSourceIdObj.Identification);
            _graph.DrawString(s, _nFont, Brushes.Black, _zf.X + tab7, _zf.Y);
        }

        DrawAdditionalData(infri, 0);
        paint_Amount(infri, tab10);

        // One normal-font line plus 3 is enough because the row has no second line. This kind
        // prints no Italian legal text.
        _zf.Y += _nFont.Height + 3;

        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            // Clearing _headerCheckVehicleMissing makes the next departure-check row redraw its
            // header after the detail section.
            _headerCheckVehicleMissing = false;
        }
    }

    private void DetailManualEntryMissing(Infringement infri)
    {
        // The header for manual-entry rows is guarded by _headerSupplementEntryMissing, which is
        // set and cleared only in this method.
        if (!_headerSupplementEntryMissing)
        {

            // The labels again sit on the second header line. The duration label is at tab6, where
            // the row prints Duration.
            graph_DrawStringL(tab2, TextResources.GetText(77, "Anfang"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab6, TextResources.GetText(648, "Ende"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab7, TextResources.GetText(165, "Dauer"), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y + _sFont.Height);
            graph_DrawStringL(tab8, TextResources.GetText(526, "Fahrzeug"), _sFont, Brushes.Black, _zf.X + tab7, _zf.Y + _sFont.Height);
            paint_Amount_Header(tab10);

            _zf.Y += 2 * _sFont.Height + 2;
            _graph.DrawLine(System.Drawing.Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
            _zf.Y += 3;

            _headerSupplementEntryMissing = true;

        }

        paint_MarkAndKey(infri);

        _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
        _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);

        String text = TextResources.GetText(6583, "Nachtrag fehlt");
        // The fixed text is placed at tab4, between the end time and the duration column.
        _graph.DrawString(text, _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);

        // Duration is taken as given from the infringement, not computed from Start and End.
        _graph.DrawString(infri.Duration.FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);

        if (infri.EventSourceIdObj != null && !infri.EventSourceIdObj.IsThisDummy())
        {
            String s = EventSourceIdentificationUtils.IdToText(infri.EventSourceIdObj.Identification);
            _graph.DrawString(s, _nFont, Brushes.Black, _zf.X + tab7, _zf.Y);
        }

        DrawAdditionalData(infri, 0);

        paint_Amount(infri, tab10);

        // The cursor advances exactly two normal-font lines with no extra gap, before the optional
        // Italian text.
        _zf.Y += _nFont.Height * 2;

        if (ExtraText && TextResources.CurrentLangCode == "ITA")
        {
            italienText(Infractions_Italy.GetCDS_TextLines(infri, 120));
        }


        if (infri.ShowDetail)
        {
            showInfriDetails(infri);
            _headerSupplementEntryMissing = false;
        }
    }
}
