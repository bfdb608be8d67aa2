/*
 * Prints the rest-time rows of an infringement report, one row per infringement, for single
 * driving and for team driving. Each row method prints its column header only on the first call,
 * using a per-kind flag that DetailHeaderClear resets. It then draws the row's periods, durations,
 * icons and fine at the shared _zf cursor and moves _zf.Y down by the row's height. Optional
 * Italian legal text and detail output follow the row. When detail output is printed, the header
 * flag is cleared so the next row starts a fresh header.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dradevik.Tplus.Printing;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using DradeVik.Resources;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using TPlus.Wrapper.Driver;
using GaltaFen.DataContract.Infringements;
using TachoPlus.Licensing;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DayGraphics;

namespace TachoPlus.Personal
{
    public partial class Illu_Infractions
    {
        /// <summary>
        /// Builds an infringement title from the rule set's law settings and its calculator's
        /// tariff name, optionally in compact form.
        /// </summary>
        static internal string TitleText(GaltaFen.DataContract.Infringements.InfringementNumber number, DriverRules dRoules, bool isCompact = false)
        {
            return InfractionTexts.TitleText(dRoules.LawSettings, number, dRoules.Calc.GetTariffName(), isCompact);
        }

        /// <summary>
        /// Clears every per-kind header flag so that each Detail* method prints its column header
        /// again on its next call, for example at the start of a new page or section.
        /// </summary>
        private void DetailHeaderClear()
        {
            _headerResttimeSingle = false;
            _headerResttimeTeam = false;
            _headerDailyDrivetime = false;
            _headerWeeklyDrivetime = false;
            _header2WeeksDrivetime = false;
            _headerWeeklyWorktime = false;
            _headerContinuousDrivetime = false;
            _headerMinorResttime = false;
            _headerWeekDuration = false;
            _headerWeekDurationIP = false;
            _headerWeekPause = false;
            _headerWeekWorkAverage = false;
            _headerWeekPauseIP = false;
            _headerNightDriveIP = false;
            _headerNightWorkTimeIP = false;
            _headerDriveBreakFPersV131 = false;
            _headerDriveBreakFPersV132 = false;
            _headerDailyWorktime = false;
            _headerDailyResttime = false;
            _headerPlaceEntryMissing = false;
            _headerPlaceEntryDifferentFromGpsMissing = false;
            _headerCheckVehicleMissing = false;
            _headerSupplementEntryMissing = false;
            _headerAdditionalInfractionDone = false;
            _headerTachodiskInfraction = false;
            _headerExtended_Night_Bus_Drive_MaxTeamShiftExceeded = false;
            _headerExtended_Night_Bus_Drive_MaxDriveTimeExceededForDriver = false;
            _headerExtended_Night_Bus_Drive_VehicleNotDrivenInTeam = false;
            _headerDetailDriverCardUnauthorizedRemoval = false;
            _headerFerrySymbolEnteredTooLate = false;
        }

        /// <summary>
        /// Draws text left-aligned and clipped to a one-line box that ends at column nextX. The
        /// width is nextX - X + _zf.X + 2, because X already includes _zf.X. With _zf.X = 50 and X
        /// = 50 + tab1, the box is tab2 - tab1 + 2 wide when nextX is tab2.
        /// </summary>
        void graph_DrawStringL(int nextX, string text, Font font, Brush brush, float X, float Y)
        {
            _graph.DrawString(
                text, font, brush,
                new Rectangle((int)X, (int)Y, (int)(nextX - X + _zf.X + 2), font.Height),
                StringFormat.GenericDefault);
        }

        /// <summary>
        /// Prints one single-driver rest-time row, with up to three normal-font lines. The columns
        /// are the period start and end, the rest taken, the condition, the missing rest, rest
        /// start and end, previous short rests, icons and notes, and the fine.
        /// </summary>
        void DetailResttimeSingle(Infringement infri)
        {
            // The header takes two small-font lines followed by a rule line, and is printed once
            // until the flag is cleared again.
            if (!_headerResttimeSingle)
            {
                graph_DrawStringL(tab2, TextResources.GetText(3731, "Ruhezeitperiode"),
                    _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
                graph_DrawStringL(tab2, TextResources.GetText(1641, "Beginn") + " / " + TextResources.GetText(78, "Ende"),
                    _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);

                graph_DrawStringL(tab3, TextResources.GetText(623, "Ruhezeit"),
                    _sFont, Brushes.Black, _zf.X + tab2, (int)_zf.Y + 0);
                graph_DrawStringL(tab3, TextResources.GetText(1640, "Std."),
                    _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);

                graph_DrawStringL(tab4, TextResources.GetText(1636, "Bedingung"),
                    _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
                graph_DrawStringL(tab4, TextResources.GetText(1640, "Std."),
                    _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);

                graph_DrawStringL(tab5, TextResources.GetText(1637, "Verkürzung"),
                    _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
                graph_DrawStringL(tab5, TextResources.GetText(1640, "Std."),
                    _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);

                // Under the two Italian law settings this column holds only the shift end. Under
                // other law settings it holds the rest start and rest end on two lines.
                if (_dRoules.LawSettings.Law==Laws.CASS2106 || _dRoules.LawSettings.Law==Laws.ITALY106)
                {
                    graph_DrawStringL(tab6, TextResources.GetText(648, "Ende") + " " + TextResources.GetText(4867, "Schicht"),
                        _sFont, Brushes.Black, _zf.X + tab5, _zf.Y);
                }
                else
                {
                    graph_DrawStringL(tab6, TextResources.GetText(5749, "Anf.") + " " + TextResources.GetText(623, "Ruhezeit"),
                        _sFont, Brushes.Black, _zf.X + tab5, _zf.Y);

                    graph_DrawStringL(tab6, TextResources.GetText(648, "Ende") + " " + TextResources.GetText(4857, "Tag/Zeit"),
                        _sFont, Brushes.Black, _zf.X + tab5, _zf.Y + _sFont.Height);
                }

                graph_DrawStringL(tab9, TextResources.GetText(4868, "Vorherige Ruhezeiten"),
                     _sFont, Brushes.Black, _zf.X + tab6, _zf.Y);
                graph_DrawStringL(tab9, TextResources.GetText(4858, "Wochentag Dauer"),
                    _sFont, Brushes.Black, _zf.X + tab6, _zf.Y + _sFont.Height);

                graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"),
                    _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);

                paint_Amount_Header(tab10);

                // Moves below the two header lines, draws the rule across all columns and leaves a
                // 3-unit gap before the first row.
                _zf.Y = _zf.Y + 2 * _sFont.Height + 2;
                _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
                _zf.Y += 3;
                _headerResttimeSingle = true;
            }

            paint_MarkAndKey(infri);

            // The period end is one day after PeriStart, although the printed start is
            // DrivingPeriStart.
            DateTime end = infri.PeriStart.AddDays(1);
            _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.DrivingPeriStart, infri.DrivingPeriStart),
                _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            _graph.DrawString(string.Format("{0:d} {1:HH:mm}", end, end),
                _nFont, Brushes.Black, _zf.X + tab1, _zf.Y + _nFont.Height);
            _graph.DrawString(infri.Overtime.FormatTimeSpan(false),
                _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);

            // This is the shift length in minutes above which a note is printed: 780 minutes (13
            // h) for the first condition, 900 minutes (15 h) otherwise.
            int minResttime = 780;

            // CountOcurrences > 3 here and >= 4 below select the same cases. For example, a count
            // of 5 prints "5x < 11:00" and keeps 780.
            if ((infri.Number == InfringementNumber.Compensatory_WeeklyRest_Reduced_to_Driver_Without_Clocking_Out) || (infri.CountOcurrences > 3))
            {
                _graph.DrawString(string.Format("{0}x < 11:00", infri.CountOcurrences),
                    _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
            }
            else
            {
                _graph.DrawString("< 9:00 ", _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
                minResttime = 15 * 60;
            }
            // The missing rest is the required rest minus the rest taken in Overtime. A result
            // below zero is replaced by 11 hours.
            TimeSpan t1 = TimeSpan.Zero;
            if ((infri.Number == InfringementNumber.Compensatory_WeeklyRest_Reduced_to_Driver_Without_Clocking_Out) || (infri.CountOcurrences >= 4))
            {
                t1 = _dRoules.LawSettings.RecreationOrdinary - infri.Overtime;
            }
            else
            {
                t1 = _dRoules.LawSettings.RecreationShort - infri.Overtime;
            }
            t1 = t1 < TimeSpan.Zero ? TimeSpan.FromHours(11) : t1;
            _graph.DrawString(t1.FormatTimeSpan(false),
                _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);

            if (_dRoules.LawSettings.Law == Laws.CASS2106 || _dRoules.LawSettings.Law == Laws.ITALY106)
            {
                _graph.DrawString(
                    infri.PeriEnd.ToString("dd.") + "/" + infri.PeriEnd.ToShortTimeString(),
                    _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);
            }
            else
            {
                _graph.DrawString(
                    infri.Start.ToString("dd.") + "/" + infri.Start.ToShortTimeString(),
                    _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);

                _graph.DrawString(
                    infri.End.ToString("dd.") + "/" + infri.End.ToShortTimeString(),
                    _nFont, Brushes.Black, _zf.X + tab5, _zf.Y + _nFont.Height);
            }

            // Only in the first case are previous short rests listed, meaning those under
            // RecreationOrdinary, in the form weekday or weekday range followed by duration.
            string prevData = "";
            int nPrev = 0;
            if ((infri.Number == InfringementNumber.Compensatory_WeeklyRest_Reduced_to_Driver_Without_Clocking_Out) || (infri.CountOcurrences >= 4))
            {
                int zz = 0;
                foreach (RestTime rt in infri.prevRestsInWeek)
                {
                    if (rt.NettoInRangeDuration < _dRoules.LawSettings.RecreationOrdinary)
                    {
                        // The counter is raised before the check, so at most CountOcurrences - 1
                        // rests are listed. A count of 4 lists three rests.
                        if (++zz >= infri.CountOcurrences) break;

                        if (prevData != "") prevData += ";  ";
                        if (rt.End.Date != rt.Start.Date)
                        {
                            prevData += rt.Start.ToString("ddd-") + rt.End.ToString("ddd ") + rt.NettoInRangeDuration.FormatTimeSpan(false);
                        }
                        else
                        {
                            prevData += rt.Start.ToString("ddd ") + rt.NettoInRangeDuration.FormatTimeSpan(false);
                        }
                        
                        // The third entry is flushed to the first line and the buffer restarts.
                        // Later entries collect for the second line.
                        if (++nPrev == 3)
                        {
                            _graph.DrawString(prevData, _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);
                            prevData = "";
                        }
                    }
                }
                // With exactly 3 entries everything has already been drawn. With more than 3, the
                // rest goes on line two. With fewer than 3, the entries go on line one. An empty
                // string is drawn when nothing qualified.
                if (nPrev > 3)
                {
                    _graph.DrawString(prevData, _nFont, Brushes.Black, _zf.X + tab6, _zf.Y + _nFont.Height);
                }
                else if (nPrev < 3)
                {
                    _graph.DrawString(prevData, _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);
                }
            }

            // Icons sit side by side on the first line at tab9, and each drawn icon moves the next
            // one 17 units to the right. The shift note uses the second line in the same column.
            int img_x = 0;
            // For example, a gap of 14 h from PeriStart to Start prints a note under the 780 limit
            // but not under the 900 limit.
            if ((infri.Start - infri.PeriStart).TotalMinutes > minResttime)
            {
                string message = (TextResources.GetText(6578, "Sch.Z") + ": " + (infri.Start - infri.PeriStart).FormatTimeSpan(false));

                _graph.DrawString(message,
                    _sFont, Brushes.Black, _zf.X + tab9, _zf.Y + _nFont.Height);
            }

            if (infri.TeamFlag)
            {
                _graph.DrawImage(Resources.ImageLists.Team,
                    _zf.X + tab9 + img_x, _zf.Y, Resources.ImageLists.Team.Width, Resources.ImageLists.Team.Height);
                img_x += 17;
            }

            if (infri.OutOfScope)
            {
                _graph.DrawImage(Resources.ImageLists.OutBegin,
                    _zf.X + tab9 + img_x, _zf.Y, Resources.ImageLists.OutBegin.Width, Resources.ImageLists.OutBegin.Height);
                img_x += 17;
            }

            if (infri.CombinedTrafficFlag)
            {
                _graph.DrawImage(Resources.ImageLists.Ferry_train,
                    _zf.X + tab9 + img_x, _zf.Y, Resources.ImageLists.Ferry_train.Width, Resources.ImageLists.Ferry_train.Height);
                img_x += 17;
            }

            if (!infri.Drived)
            {
                _graph.DrawImage(Resources.ImageLists.Nodrive,
                    _zf.X + tab9 + img_x, _zf.Y, Resources.ImageLists.Nodrive.Width, Resources.ImageLists.Nodrive.Height);
                img_x += 17;
            }

            bool is2Line = false;

            // This message wraps into a two-line box between tab6 and tab10 and may cover the
            // previous-rests text. It makes the row three lines tall.
            if (infri.IsRelatedWithAnotherArticle12Infringement)
            {
                string message = TextResources.GetText(8630, "Ausnahmsweise Verschiebung/Verkürzung gemäss Art. 12 möglich");

                _graph.DrawString(message,
                    _nFont, Brushes.Black,
                    new RectangleF(_zf.X + tab6, _zf.Y, tab10 - tab6, 2 * _nFont.Height));
                is2Line = true;
            }

            paint_Amount(infri, tab10);

            // Advances past the row, using 2 or 3 normal-font lines plus a 3-unit gap, before any
            // extra text is printed.
            _zf.Y = _zf.Y + (is2Line?3:2) * _nFont.Height + 3;

            // Italian legal text is printed only when extra text is enabled and the current
            // language code is "ITA". The 120 is passed on unchanged.
            if (ExtraText && TextResources.CurrentLangCode == "ITA")
            {
                italienText(TachoPlus.fleet.Police.Infractions_Italy.GetCDS_TextLines(infri, 120));
            }

            // After the detail output, the header flag is cleared so the next row prints its
            // header again below the details.
            if (infri.ShowDetail)
            {
                showInfriDetails(infri);
                _headerResttimeSingle = false;
            }
        }

        /// <summary>
        /// Prints one team rest-time row in two normal-font lines. Its header has no previous-rests
        /// column, and the condition and reduction headers are clipped to tab6 and tab7.
        /// </summary>
        void DetailResttimeTeam(Infringement infri)
        {
            if (!_headerResttimeTeam)
            {
                graph_DrawStringL(tab2, TextResources.GetText(3731, "Ruhezeitperiode"),
                    _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
                graph_DrawStringL(tab2, TextResources.GetText(1641, "Beginn") + " / " + TextResources.GetText(78, "Ende"),
                    _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);

                graph_DrawStringL(tab3, TextResources.GetText(623, "Ruhezeit"),
                    _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + 0);
                graph_DrawStringL(tab3, TextResources.GetText(1640, "Std."),
                    _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);

                graph_DrawStringL(tab6, TextResources.GetText(1636, "Bedingung"),
                    _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
                graph_DrawStringL(tab6, TextResources.GetText(1640, "Std."),
                    _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);

                graph_DrawStringL(tab7, TextResources.GetText(1637, "Verkürzung"),
                    _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
                graph_DrawStringL(tab7, TextResources.GetText(1640, "Std."),
                    _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);

                graph_DrawStringL(tab6, TextResources.GetText(5749, "Anf.") + " " + TextResources.GetText(623, "Ruhezeit"),
                    _sFont, Brushes.Black, _zf.X + tab5, _zf.Y);
                graph_DrawStringL(tab6, TextResources.GetText(648, "Ende") + " " + TextResources.GetText(4857, "Tag/Zeit"),
                    _sFont, Brushes.Black, _zf.X + tab5, _zf.Y + _sFont.Height);

                graph_DrawStringL(tab10, TextResources.GetText(1934, "Zusatz Info"),
                    _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);

                paint_Amount_Header(tab10);

                _zf.Y = _zf.Y + 2 * _sFont.Height + 2;
                _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
                _zf.Y += 3;
                _headerResttimeTeam = true;
            }

            paint_MarkAndKey(infri);

            // The team period runs from PeriStart to 30 hours later.
            _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.PeriStart, infri.PeriStart),
                _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            _graph.DrawString(string.Format("{0:d} {1:HH:mm}", infri.PeriStart.AddHours(30), infri.PeriStart.AddHours(30)),
                _nFont, Brushes.Black, _zf.X + tab1, _zf.Y + _nFont.Height);
            // Rest above RecreationOrdinary is shown as 0:00. Otherwise the actual rest in
            // Overtime is shown.
            if (infri.Overtime > _dRoules.LawSettings.RecreationOrdinary)
                _graph.DrawString("0:00", _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
            else
                _graph.DrawString(infri.Overtime.FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
            _graph.DrawString("< 9:00", _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
            _graph.DrawString(infri.Start.ToString("dd.") + "/" + infri.Start.ToShortTimeString(),
                    _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);
            _graph.DrawString(infri.End.ToString("dd.") + "/" + infri.End.ToShortTimeString(),
                        _nFont, Brushes.Black, _zf.X + tab5, _zf.Y + _nFont.Height);

            // For team rows the missing-rest column shows InjuryValue and is not derived from the
            // law settings.
            _graph.DrawString(infri.InjuryValue.FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);

            // The note is printed when Start lies more than 1260 minutes (21 h) after PeriStart.
            // For example, 22:30 prints it and 20:00 does not.
            const int minTeamResttimeMinutes = 21 * 60;
            if ((infri.Start - infri.PeriStart).TotalMinutes > minTeamResttimeMinutes)
            {
                string message = (TextResources.GetText(6578, "Sch.Z") + ": " + (infri.Start - infri.PeriStart).FormatTimeSpan(false));

                _graph.DrawString(message,
                    _sFont, Brushes.Black, _zf.X + tab9, _zf.Y + _nFont.Height);
            }

            DrawAdditionalData(infri, 0);

            paint_Amount(infri, tab10);

            // Team rows are always two lines tall, plus a 2-unit gap.
            _zf.Y = _zf.Y + 2 * _nFont.Height + 2;

            if (ExtraText && TextResources.CurrentLangCode == "ITA")
            {
                italienText(TachoPlus.fleet.Police.Infractions_Italy.GetCDS_TextLines(infri, 120));
            }

            // Detail output draws day charts and notes for each calendar day of the 30-hour
            // period, newest day first.
            if (infri.ShowDetail)
            {
                _zf.Y += 10;
                // The illustrator keeps its own vertical position, so it is synchronised with _zf
                // before drawing and copied back after drawing.
                _illustrator.pos.Y = (int)_zf.Y;

                // For example, PeriStart on day 1 at 20:00 ends on day 3 at 02:00, so days 3, 2
                // and 1 are drawn, each 20 units below the previous one.
                DateTime cDate = infri.PeriStart.AddHours(30).Date;
                while (cDate >= infri.PeriStart.Date)
                {
                    _illustrator.DaysGraphic(_graph, cDate, _cAnfang, _cEnde, ViewModes.Paper, _printing, _dRoules.Events, true);
                    // The notes for each day are looked up with its date converted through
                    // ToUtctime using the report's TimeZoneInfo.
                    _illustrator.IllustrateNotes(_graph, cDate, _notesHandle.GetNotesOfDay(cDate.Date.ToUtctime(false, TimeZoneInfo)));
                    _illustrator.pos.Y = _illustrator.pos.Y + 20;

                    cDate = cDate.AddDays(-1);
                }
                // Continues 5 units below the last chart and clears the header flag so the next
                // team row reprints its header.
                _zf.Y = _illustrator.pos.Y + 5;
                _headerResttimeTeam = false;
            }
        }
    }
}
