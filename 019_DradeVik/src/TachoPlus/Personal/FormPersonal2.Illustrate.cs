/*
 * Draws a driver's data onto the screen panel or onto printer pages, and is called again and again
 * until it finishes: true means more output is left and the call must be repeated, false means the
 * document is done and the paging state has been reset. Progress between calls is kept in fields
 * such as section, _pageCounter, _printerLines, _printerDate, _datelist, _eventListLine,
 * _eventCorrLine and _infriLine, so each call picks up where the last page stopped. Company data
 * goes to a separate illustrator. The month, report and second-report views each step through a
 * short sequence of sections. Every other view walks backwards one day at a time from the chosen
 * date, drawing the day graphic, corrections, events and infringements. When printing, each page
 * also gets a header, a footer and a red free-edition notice.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AsyncBridge;
using ICSharpCode.SharpZipLib.Zip;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using Dradevik.Tplus.Printing;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using System.Drawing.Printing;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using DradeVik.Tplus;
using TachoPlus.Properties;
using InfoBox;
using TachoPlus.Licensing;
using TachoPlus.Personal.Reporting;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Personal;

public partial class FormPersonal2 : System.Windows.Forms.Form
{
    /// <summary>
    /// The type of sender decides the mode: a PrinterAdapter means print mode with real page
    /// bounds, anything else means screen painting into pn_zf. The return value tells the caller
    /// whether another call (a further page or repaint) is needed.
    /// </summary>
    private bool Illustrate(Dradevik.Tplus.Printing.PGraphics graph, object sender)
    {
        // The menu panel is hidden whenever drawing starts, in both screen and print mode.
        pMenu.Visible = false;
        // On screen, the drawing area starts as the panel's client rectangle; in print mode it is
        // replaced below by the adapter's body bounds.
        var r = pn_zf.ClientRectangle;
        // On screen, bottom stays at int.MaxValue, so every page-end check of the form "bottom < y
        // + n" stays false; only printing sets a real bottom.
        int bottom = int.MaxValue;

        var DefFace = MainProperties.DefaultFontName;

        // Fonts are built on every call from the configured default face; f16b and f14b are used
        // only for the printed notice, and the others for report texts.
        var f12b = new Font(DefFace, 12, FontStyle.Bold);
        var f9r = new Font(DefFace, 9, FontStyle.Regular);
        var f11b = new Font(DefFace, 11, FontStyle.Bold);
        var f11r = new Font(DefFace, 11, FontStyle.Regular);
        var f10b = new Font(DefFace, 10, FontStyle.Bold);
        var f10r = new Font(DefFace, 10, FontStyle.Regular);
        var f16b = new Font(DefFace, 16, FontStyle.Bold);
        var f14b = new Font(DefFace, 14, FontStyle.Bold);

        // A page counter of zero marks the first call of a new run, so the count of finished days
        // starts again from zero.
        if (_pageCounter == 0)
        {
            _printerLines = 0;
        }

        // Company scans and company card files do not use the driver layout at all; they are drawn
        // by CompanyDataIllustrator, and its result is returned unchanged.
        if ((CurrentScanData != null && CurrentScanData.ReferenceData.Type == ReferenceTypes.CompanyCard) || _ccCardFile)
        {
            if (_ccCardFile)
            {
                try
                {
                    GetCCInfoReg();
                }
                catch
                {
                    // If reading the card info fails, the flag is cleared for later calls, but
                    // this call has already passed the outer check and still draws through the
                    // company illustrator.
                    _ccCardFile = false;
                }
            }

            var iu = new CompanyDataIllustrator();

            // The font family is fixed to Arial here, whatever the configured default face is; r
            // is passed by reference so the illustrator can move it.
            return iu.Illustrate(graph, ref r, new FontFamily("Arial"), Brushes.Black);
        }

        bool printMode = false;

        // Only a PrinterAdapter sender turns on print mode; panel paint events leave adapter null.
        Dradevik.Tplus.Printing.PrinterAdapter adapter = sender as Dradevik.Tplus.Printing.PrinterAdapter;

        if (adapter != null)
        {
            // Dialogs on the adapter are suppressed in silent fleet mode and when running as a web
            // service.
            adapter.Quiet = FleetProperties.SilentMode || MainProperties.IfWebservice;
        }

        if (adapter != null)
        {
            printMode = true;
            // Printing always uses zoom level 0, whatever the screen zoom is.
            _zoomStufe = 0;
            // The document date is taken only on the first page, so every page of one printout
            // shows the same time.
            if (_pageCounter == 0) _documentDate = DateTime.Now;

            if (!FleetProperties.SilentMode && _printerLines > 0 && _pageCounter > 0)
            {
                // Estimates the total page count from progress so far with integer division: after
                // 2 pages with 8 of 30 days done, the maximum becomes 2*30/8 = 7. It is skipped on
                // the first page, where _printerLines is still 0, so there is no division by zero.
                adapter.StatusDialog.setMax((_pageCounter * _illustrator.NumberOfDays) / _printerLines);
            }
            // Header and footer are drawn first, and ReplacePlaceholders fills in their
            // placeholders; the usable area is then narrowed to the body bounds.
            adapter.DrawHeaderFooter(graph, null, new PlaceholderReplacer(ReplacePlaceholders));
            r = adapter.BodyBounds;
            bottom = r.Bottom;
            // Landscape pages (wider than tall) get the 16 pt notice and portrait pages the 14 pt
            // one.
            var pageFontTemplate = adapter.PageBounds.Width > adapter.PageBounds.Height ? f16b : f14b;
            graph.DrawString(TextResources.GetText(2982, "Diese Auswertung wurde mit TachoPlus FreeDriver erstellt (kostenfreie Version)"), pageFontTemplate, Brushes.Red, r.X, r.Y + 2);
            // Each notice line moves r.Y down by its font height plus 5 px, so the body starts
            // below both red lines.
            r.Y += (int)pageFontTemplate.GetHeight() + 5;
            graph.DrawString(TextResources.GetText(2983, "Mehr Informationen über TachoPlus unter www.vendor.example"), pageFontTemplate, Brushes.Red, r.X, r.Y + 2);
            r.Y += (int)pageFontTemplate.GetHeight() + 5;
        }

        // The illustrator's fonts and size factor depend on print mode, so they must be set before
        // any position or drawing call.
        _illustrator.InitFontsAndFontSizeFactor(graph, printMode);
        // Insets the area by 5 px on the left, 2 px at the top and 10 px in total width; the
        // illustrator's pos and left border start from these values.
        r.X += 5; r.Y += 2; r.Width -= 10;
        _illustrator.SetPos(r.Y, r.Width);
        _illustrator.SetLeftBorder(r.X, r.Width);

        // A view with no card name but with events is treated as a collection, and later the
        // per-day infringement lines are left out for it.
        bool wCollection = (_illustrator.CardName == "" && _events.Count > 0);

        DateTime dStart = DateTime.MinValue;
        DateTime dEnde = DateTime.MinValue;

        // The month view runs in sections: 0 draws the title and sets up the infraction table, 1
        // draws the table (possibly over several pages), and then the list of used vehicles closes
        // the document.
        if (ViewModeCurrent == ViewModes.Month)
        {
            _pageCounter++;
            // The window is 30 days including both ends: a date of 31.03 gives dStart 02.03.
            dEnde = DateTime.Parse(anzDatum.Text);
            dStart = dEnde.AddDays(-29);
            if (section == 0)
            {
                pn_cursorLine.Visible = false;
                if (MainProperties.IfWebservice)
                {
                    _illustrator.DrawTopLogos(graph, _partner_logo_url, r);
                }
                graph.DrawString(_illustrator.Title(ViewModeCurrent), f12b, Brushes.Black, _illustrator.pos);
                _illustrator.pos.Y += 10;

                // A new infraction illustrator is made for each month run; it shares the
                // illustrator's pos, so its output continues below the title.
                _illuCriteria = new Illu_Infractions(_dRoules, _illustrator, _mSpots, _iSpots);
                _illuCriteria.ExtraText = !HideInfringements && _dRoules.LawSettings.Law == Laws.GB_CE_Violations_1 ? true : false;
                section = 1;
            }
            if (section == 1)
            {
                // True from the infraction table means the page is full; section stays 1, so the
                // next call resumes the table.
                if (_illuCriteria.Illustrate(graph, 96u, dStart, dEnde, CAnfang, CEnde, printMode, bottom))
                {
                    return true;
                }
                section = 2;
                // After the table, fewer than 300 px left means the vehicle list goes to the next
                // page; section is already 2, so the next call skips straight to the list.
                if (_illustrator.pos.Y > bottom - 300)
                {
                    return true;
                }
            }
            _illustrator.pos.Y += 25;
            graph.DrawString(TextResources.GetText(1712, "Benutzte Fahrzeuge:"), f12b, Brushes.Black, _illustrator.pos); _illustrator.pos.Y += f12b.Height;
            _illustrator.VehiclesList(graph, _events, dStart, dEnde, _vehicleListToggle, printMode);
            _illustrator.pos.Y += 15;
            // Section and page counter are reset and the panel is resized to the drawn height, so
            // the next run starts from section 0.
            section = 0;
            pn_zf.Height = _illustrator.pos.Y + 20;
            _pageCounter = 0;
            return false;
        }

        // vm is the mode actually passed to the illustrator; the report view overrides it with
        // Day.
        ViewModes vm = ViewModeCurrent;

        if (ViewModeCurrent == ViewModes.Report)
        {
            // The section != 2 guard keeps _printerDate when a page break happened inside the day
            // graphics, because resetting it there would restart the days from the top.
            if (_pageCounter == 0 && section != 2)
            {
                _printerLines = 0;
                if (anzDatum.Text == "")
                {
                    anzDatum.Text = string.Format("{0:d}", DateTime.Now);
                }
                _printerDate = AnzDatumOrToday();
            }
            vm = ViewModes.Day;

            if (section == 0)
            {
                // CAnfang and CEnde are fields, so later calls still see the window: a date of
                // 20.03 gives CAnfang 05.03.
                CEnde = AnzDatumOrToday();
                dEnde = CEnde;
                CAnfang = dEnde.AddDays(-15);

                string pfad = Path.Combine(System.Windows.Forms.Application.StartupPath, @"Logos\Standard.jpg");

                int logoH = 0;

                // Collects the dates on which qualifying infringements fall, for the infringement
                // list in section 3; dates already in _datelist are not added twice.
                foreach (var vinfr in _dRoules.Infringements)
                {
                    DateTime s = DateTime.MinValue;
                    DateTime e = DateTime.MinValue;

                    // Alle Tage heraussuchen, für die der infri im aktuellen 15 Tagesbereich
                    dEnde = vinfr.PeriStart;
                    // A PeriStart year above 1900 counts as a set period, and the period bounds
                    // are used; otherwise the infringement's own Start and End are used.
                    if (dEnde.Year > 1900)
                    {
                        s = vinfr.PeriStart;
                        e = vinfr.PeriEnd;
                    }
                    else
                    {
                        s = vinfr.Start;
                        e = vinfr.End;
                    }
                    // Infringements that begin before the window are skipped, and so are
                    // daily-work ones, except the two unavailable-time numbers.
                    if (s < CAnfang || (vinfr.Type == InfringementType.AOT_DailyWork && vinfr.Number != InfringementNumber.Unavailable_time_without_insertion_01_07_07_11 && vinfr.Number != InfringementNumber.Unavailable_time_without_insertion_02_09_11)) continue;
                    if (e.Day != s.Day)
                    {
                        // A span over several days adds every calendar date from start to end:
                        // 10.03 22:00 to 12.03 04:00 adds 10.03, 11.03 and 12.03.
                        for (int i = 0; i <= (e.Date - s.Date).Days; i++)
                        {
                            if (!_datelist.Contains(s.AddDays(i).Date))
                            {
                                _datelist.Add(s.AddDays(i).Date);
                            }
                        }
                    }
                    else
                    {
                        if (!_datelist.Contains(s.Date))
                        {
                            _datelist.Add(s.Date);
                        }
                    }
                }
                // Sorting puts the dates in ascending order, so section 3 lists infringements from
                // oldest to newest.
                _datelist.Sort();

                try
                {
                    // The left logo is drawn at its own pixel size from the startup folder; if it
                    // is missing or cannot be read, a text line with the path is drawn instead and
                    // 20 px are reserved.
                    using (var bmp = new System.Drawing.Bitmap(pfad))
                    {
                        graph.DrawImage(bmp, _illustrator.pos.X, _illustrator.pos.Y, bmp.Width, bmp.Height);
                        logoH = bmp.Height;
                    }
                }
                catch
                {
                    graph.DrawString(TextResources.GetText(4477, "Fehlendes Logo:") + pfad, f9r, Brushes.Black, _illustrator.pos);
                    logoH = 20;
                }
                try
                {
                    using (var bmp = new System.Drawing.Bitmap(Path.Combine(System.Windows.Forms.Application.StartupPath, @"Logos\TachoPlusLogo.jpg")))
                    {
                        // The second logo is scaled to 220x64 and placed 10 px from the right edge;
                        // the header then moves down by the taller of the two logos.
                        graph.DrawImage(bmp, r.Width - 220 - 10, _illustrator.pos.Y, 220, 64);
                    }
                    if (logoH < 64)
                    {
                        logoH = 64;
                    }
                }
                catch
                {
                    if (logoH < 20)
                    {
                        logoH = 20;
                    }
                }
                _illustrator.pos.Y += logoH;
                _illustrator.pos.Y += 5;
                // Vehicle-unit scans use the header overload with an extra date, passed as
                // MinValue here; other scans give their first and last data dates, and without
                // scan data a plain header is drawn.
                if (_currentScanData != null)
                {
                    if (_currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit)
                    {
                        _illustrator.Header(graph, ViewModes.Day, true, _currentScanData.DateFirst, _currentScanData.DateLast, DateTime.MinValue, printMode);
                    }
                    else
                    {
                        _illustrator.Header(graph, ViewModes.Day, true, _currentScanData.DateFirst, _currentScanData.DateLast, printMode);
                    }
                }
                else
                {
                    _illustrator.Header(graph, vm, true, printMode);
                }
                _illustrator.pos.Y += 5;

                // The remaining-driving-time block is drawn only when a download date is known.
                if (downloadDate > DateTime.MinValue)
                {
                    DateTime lastDriveTime;
                    DateTime localStart;
                    TimeSpan ts;
                    bool isDriving;

                    // dtRechner is the scheduler's last data time in display time (UTC or local by
                    // ShowUtc); it serves as the "today" that localStart is compared with.
                    DateTime dtRechner = _dRoules.scheduler.lastDataTime.ToDisplaytime(ShowUtc, TimeZoneInfo);

                    // Fills in the start of the latest activity, the last drive time, whether the
                    // driver is still driving, and ts, the driving time not yet counted in the
                    // scheduler totals.
                    RemainingDriveTimesHelpers.GetLastUsedTime(_dRoules, downloadDate, out localStart, out lastDriveTime, out isDriving, out ts);

                    var hotBold = f11b;
                    // While driving, the heading uses the last drive time as the download time;
                    // otherwise it shows localStart and names the download time separately.
                    if (isDriving)
                    {
                        graph.DrawString(TextResources.GetText(5240, "Lenkzeiten per") + " " + lastDriveTime.ToShortDateString() + " " + lastDriveTime.ToString("HH:mm") + "  (" + TextResources.GetText(5314, "Download Datum") + "):", hotBold, Brushes.Black, _illustrator.pos);
                    }
                    else
                    {
                        graph.DrawString(TextResources.GetText(5240, "Lenkzeiten per") + " " + localStart.ToShortDateString() + " " + localStart.ToString("HH:mm") + "  (" + TextResources.GetText(5315, "Download war am") + " " + lastDriveTime.ToShortDateString() + " " + lastDriveTime.ToString("HH:mm") + "):", hotBold, Brushes.Black, _illustrator.pos);
                    }
                    _illustrator.pos.Y += hotBold.Height + 3;

                    var hotReg = f11r;

                    graph.DrawString(TextResources.GetText(5241, "Aktueller Tag:"), hotReg, Brushes.Black, _illustrator.pos);
                    // Today's driving is the scheduler's last-day total plus ts; if localStart
                    // falls on a later date than dtRechner, a new day has begun and only ts
                    // counts: 6:00 plus 1:30 gives 7:30, or just 1:30 on the new day.
                    var tsLastDayPlusRechner = (_dRoules.scheduler.lastDayDrive + ts);
                    if (localStart.Date > dtRechner.Date)
                    {
                        tsLastDayPlusRechner = ts;
                    }
                    string dummyStr = (tsLastDayPlusRechner).FormatTimeSpan(false);
                    graph.DrawString(dummyStr, hotReg, Brushes.Black, new Rectangle(_illustrator.pos.X + 200, _illustrator.pos.Y, 45, hotReg.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                    graph.DrawString(TextResources.GetText(2220, "Rest:"), hotReg, Brushes.Black, _illustrator.pos.X + 250, _illustrator.pos.Y);
                    // The daily limit starts at the law's maximum and drops to the ordinary value
                    // once lastLongDriveCount reaches 2; the remainder is that limit minus today's
                    // driving.
                    var tsDayRest = _dRoules.LawSettings.PeriodeDriveTimeMax;
                    if (_dRoules.scheduler.lastLongDriveCount >= 2)
                    {
                        tsDayRest = _dRoules.LawSettings.PeriodeDriveTimeOrdinary;
                    }
                    tsDayRest = tsDayRest - tsLastDayPlusRechner;

                    // Weekly remainder is 56 h minus the week's driving plus ts, and fortnight
                    // remainder is 90 h minus the fortnight's driving minus ts: 40 h plus 2 h in
                    // the week leaves 14 h.
                    var tsWeekRest = TimeSpan.FromHours(56) - (_dRoules.scheduler.weeklyDriveDone + ts);
                    var tsFortnightRest = TimeSpan.FromHours(90) - _dRoules.scheduler.fortnightDriveDone - ts;
                    var zusatz = "";
                    // The day's remainder is capped by the week and then by the fortnight, and a
                    // note says which one limited it last.
                    if (tsWeekRest < tsDayRest)
                    {
                        tsDayRest = tsWeekRest;
                        zusatz = "  (" + TextResources.GetText(5430, "Begrenzt durch laufende Woche") + ")";
                    }
                    if (tsFortnightRest < tsDayRest)
                    {
                        tsDayRest = tsFortnightRest;
                        zusatz = "  (" + TextResources.GetText(5243, "Begrenzt durch laufende Doppelwoche") + ")";
                    }

                    dummyStr = (tsDayRest).FormatTimeSpan(false);
                    // A remainder that formats with a leading minus is overdrawn: it is shown in
                    // red with an "exceeded" text after it at x+395.
                    if (dummyStr.StartsWith("-"))
                    {

                        graph.DrawString(dummyStr, hotReg, Brushes.Red, new Rectangle(_illustrator.pos.X + 345, _illustrator.pos.Y, 45, hotReg.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                        graph.DrawString(TextResources.GetText(5431, "Überschritten") + " !" + zusatz, hotReg, Brushes.Black, _illustrator.pos.X + 395, _illustrator.pos.Y);
                    }
                    else
                    {
                        // Values sit right-aligned in 45 px boxes at x+200 (used) and x+345
                        // (remaining), with the "Rest" label at x+250, so the columns line up
                        // across all four rows.
                        graph.DrawString(dummyStr, hotReg, Brushes.Black, new Rectangle(_illustrator.pos.X + 345, _illustrator.pos.Y, 45, hotReg.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                    }
                    _illustrator.pos.Y += hotReg.Height;

                    graph.DrawString(TextResources.GetText(5242, "Laufende Woche:"), hotReg, Brushes.Black, _illustrator.pos);
                    var tsDriveWeek = _dRoules.scheduler.weeklyDriveDone + ts;
                    // A new week has started when localStart's weekday is earlier than
                    // dtRechner's in a Monday-to-Sunday week: dtRechner Friday with
                    // localStart Monday counts as a new week.
                    if (((int)localStart.Date.DayOfWeek + 6) % 7 < ((int)dtRechner.Date.DayOfWeek + 6) % 7)
                    {
                        // In a new week only ts counts: the weekly used time becomes ts and the
                        // remainder 56 h minus ts; tsDriveWeek is reused in the next-fortnight
                        // row.
                        tsWeekRest = TimeSpan.FromHours(56) - ts;
                        tsDriveWeek = ts;
                        dummyStr = (tsDriveWeek).FormatTimeSpan(false);
                    }
                    else
                    {
                        dummyStr = (_dRoules.scheduler.weeklyDriveDone + ts).FormatTimeSpan(false);
                    }
                    graph.DrawString(dummyStr, hotReg, Brushes.Black, new Rectangle(_illustrator.pos.X + 200, _illustrator.pos.Y, 45, hotReg.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                    graph.DrawString(TextResources.GetText(2220, "Rest:"), hotReg, Brushes.Black, _illustrator.pos.X + 250, _illustrator.pos.Y);
                    // When the fortnight leaves less than the week, the fortnight remainder is
                    // shown with a note that the running fortnight limits it, in red if it is
                    // negative.
                    if (tsFortnightRest < tsWeekRest)
                    {
                        dummyStr = (tsFortnightRest).FormatTimeSpan(false);
                        if (dummyStr.StartsWith("-"))
                        {
                            graph.DrawString(dummyStr, hotReg, Brushes.Red, new Rectangle(_illustrator.pos.X + 345, _illustrator.pos.Y, 45, hotReg.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                            graph.DrawString(TextResources.GetText(5431, "Überschritten") + " !  (" + TextResources.GetText(5243, "Begrenzt durch laufende Doppelwoche") + ")", hotReg, Brushes.Black, _illustrator.pos.X + 395, _illustrator.pos.Y);
                        }
                        else
                        {
                            graph.DrawString(dummyStr, hotReg, Brushes.Black, new Rectangle(_illustrator.pos.X + 345, _illustrator.pos.Y, 45, hotReg.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                            graph.DrawString("(" + TextResources.GetText(5243, "Begrenzt durch laufende Doppelwoche") + ")", hotReg, Brushes.Black, _illustrator.pos.X + 395, _illustrator.pos.Y);
                        }
                    }
                    else
                    {
                        dummyStr = (tsWeekRest).FormatTimeSpan(false);
                        graph.DrawString(dummyStr, hotReg, Brushes.Black, new Rectangle(_illustrator.pos.X + 345, _illustrator.pos.Y, 45, hotReg.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                    }
                    _illustrator.pos.Y += hotReg.Height;

                    graph.DrawString(TextResources.GetText(5446, "Laufende Doppelwoche:"), hotReg, Brushes.Black, _illustrator.pos);
                    // The fortnight row shows the fortnight total plus ts and the same fortnight
                    // remainder that was worked out above.
                    dummyStr = (_dRoules.scheduler.fortnightDriveDone + ts).FormatTimeSpan(false);
                    graph.DrawString(dummyStr, hotReg, Brushes.Black, new Rectangle(_illustrator.pos.X + 200, _illustrator.pos.Y, 45, hotReg.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                    graph.DrawString(TextResources.GetText(2220, "Rest:"), hotReg, Brushes.Black, _illustrator.pos.X + 250, _illustrator.pos.Y);
                    dummyStr = (tsFortnightRest).FormatTimeSpan(false);
                    if (dummyStr.StartsWith("-"))
                    {
                        graph.DrawString(dummyStr, hotReg, Brushes.Red, new Rectangle(_illustrator.pos.X + 345, _illustrator.pos.Y, 45, hotReg.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                        graph.DrawString(TextResources.GetText(5431, "Überschritten") + " !", hotReg, Brushes.Black, _illustrator.pos.X + 395, _illustrator.pos.Y);
                    }
                    else
                    {
                        graph.DrawString(dummyStr, hotReg, Brushes.Black, new Rectangle(_illustrator.pos.X + 345, _illustrator.pos.Y, 45, hotReg.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                    }
                    _illustrator.pos.Y += hotReg.Height;

                    graph.DrawString(TextResources.GetText(5244, "Nächste Doppelwoche:"), hotReg, Brushes.Black, _illustrator.pos);
                    dummyStr = (tsDriveWeek).FormatTimeSpan(false);
                    graph.DrawString(dummyStr, hotReg, Brushes.Black, new Rectangle(_illustrator.pos.X + 200, _illustrator.pos.Y, 45, hotReg.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                    graph.DrawString(TextResources.GetText(2220, "Rest:"), hotReg, Brushes.Black, _illustrator.pos.X + 250, _illustrator.pos.Y);
                    // The next-fortnight row carries the current week's driving forward: its
                    // remainder is 90 h minus tsDriveWeek, so 30 h this week leaves 60 h.
                    dummyStr = (TimeSpan.FromHours(90) - tsDriveWeek).FormatTimeSpan(false);
                    if (dummyStr.StartsWith("-"))
                    {
                        graph.DrawString(dummyStr, hotReg, Brushes.Red, new Rectangle(_illustrator.pos.X + 345, _illustrator.pos.Y, 45, hotReg.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                        graph.DrawString(TextResources.GetText(5431, "Überschritten") + " !", hotReg, Brushes.Black, _illustrator.pos.X + 395, _illustrator.pos.Y);
                    }
                    else
                    {
                        graph.DrawString(dummyStr, hotReg, Brushes.Black, new Rectangle(_illustrator.pos.X + 345, _illustrator.pos.Y, 45, hotReg.Height), new StringFormat(StringFormatFlags.DirectionRightToLeft));
                    }
                    _illustrator.pos.Y += hotReg.Height;
                }

                _illustrator.pos.Y += 10;

                // Section 1 is skipped here and the code goes straight to the day graphics;
                // _printerDate starts at CEnde, and _pageCounter restarts at 0 for the body pages.
                _illuCriteria = new Illu_Infractions(_dRoules, _illustrator, _mSpots, _iSpots);
                section = 2;
                _pageCounter = 0;
                _printerDate = CEnde;
            }
            if (section == 1)
            {
                // Runs only when a call resumes with section 1; a true result keeps the section
                // for the next page.
                if (_illuCriteria.Illustrate(graph, 96u, CAnfang, CEnde, CAnfang, CEnde, printMode, bottom))
                {
                    return true;
                }
                section = 2;
                _printerDate = CEnde;
            }
            if (section == 2)
            {
                // Draws one graphic per day, from CEnde back to the day after CAnfang: with CEnde
                // 20.03 and CAnfang 05.03 that is 20.03 down to 06.03, fifteen days.
                while (_printerDate > CAnfang)
                {
                    // If a full day plus 40 px no longer fits, the page ends; _printerDate already
                    // points at the day not yet drawn, so the next call starts with it.
                    if (_illustrator.pos.Y + FormPersonal2.ZF_TAGHOEHE + 40 > bottom)
                    {
                        // Seitenende --> diese Methode (Illustrate) muss aufgerufen bleiben!
                        _pageCounter++;
                        return true;
                    }
                    _illustrator.pos.Y += 5;
                    _illustrator.DaysGraphic(graph, _printerDate, DateTime.MinValue, DateTime.MinValue, vm, printMode, _events, false);
                    _illustrator.pos.Y += 5;
                    _eventListLine = 0;
                    // Moving the date back after each day is what ends the loop and what makes a
                    // resumed page continue at the right day.
                    _printerDate = _printerDate.AddDays(-1);
                }
                section = 3;
                // Resetting _printerDate to MinValue tells section 3 to start at the first date in
                // the list and not resume in the middle.
                _printerDate = DateTime.MinValue;
            }
            if (section == 3)
            {
                // When resuming, dates are skipped until the stored one, which is then drawn again
                // from the start, because the page broke before any of its lines.
                foreach (DateTime d in _datelist)
                {
                    if (_printerDate != DateTime.MinValue)
                    {
                        if (d != _printerDate) continue;
                        _printerDate = DateTime.MinValue;
                    }
                    // A date gets a new page when less than 250 px remain; the date is stored so
                    // the next call starts there.
                    if (_illustrator.pos.Y + 250 > bottom)
                    {
                        // Seitenende --> diese Methode (Illustrate) muss aufgerufen bleiben!
                        _pageCounter++;
                        _printerDate = d;
                        return true;
                    }
                    foreach (var vinfr in _dRoules.DaysInfringements(d))
                    {
                        _illustrator.InfringementLine(graph, ref _illustrator.pos, vinfr, _iSpots);
                        _illustrator.pos.Y += 6;
                    }
                }
                // The date list is a field and is filled with duplicate checks, so it must be
                // emptied here, or dates would carry over into the next report.
                _datelist.Clear();
                _printerDate = DateTime.MinValue;
            }

            section = 0;
            pn_zf.Height = _illustrator.pos.Y + 20;
            _pageCounter = 0;
            return false;
        }

        // Clears the day counter again for the views below, on the first call of a run.
        if (_pageCounter == 0)
        {
            _printerLines = 0;
        }

        // The second report runs sections 0 (logos, notice box, title, date list), 1 (infraction
        // table), 2 (one condensed day graphic per listed date), 3 (infringement lines) and then a
        // signature block.
        if (ViewModeCurrent == ViewModes.Report2)
        {
            if (_pageCounter == 0 && section != 2)
            {
                _printerLines = 0;
                if (anzDatum.Text == "")
                {
                    anzDatum.Text = string.Format("{0:d}", DateTime.Now);
                }
                _printerDate = AnzDatumOrToday();
            }
            if (section == 0)
            {
                CEnde = AnzDatumOrToday();
                dEnde = CEnde;
                // This report covers 30 days: a date of 31.03 gives CAnfang 02.03.
                CAnfang = dEnde.AddDays(-29);

                string pfad = Path.Combine(System.Windows.Forms.Application.StartupPath, @"Logos\Tungvogns.jpg");

                int logoH = 0;

                // Alle Tage heraussuchen, für die Infris im 30 Tagesbereich sind
                int countInfri = 0;
                int infriDays = 0;
                // Counts infringements by the same rules as the first report; here any match fills
                // in every date of the window, not only the infringement days.
                foreach (Infringement vinfr in _dRoules.Infringements)
                {
                    DateTime s = DateTime.MinValue;
                    DateTime e = DateTime.MinValue;

                    dEnde = vinfr.PeriStart;
                    if (dEnde.Year > 1900)
                    {
                        s = vinfr.PeriStart;
                        e = vinfr.PeriEnd;
                    }
                    else
                    {
                        s = vinfr.Start;
                        e = vinfr.End;
                    }

                    if (s >= CAnfang && (vinfr.Type != InfringementType.AOT_DailyWork || (vinfr.Number == InfringementNumber.Unavailable_time_without_insertion_01_07_07_11 || vinfr.Number == InfringementNumber.Unavailable_time_without_insertion_02_09_11)))
                    {
                        countInfri++;
                        if (e > CEnde.Date.AddDays(1))
                        {
                            // An infringement that ends after the day following CEnde stretches
                            // the list by its whole days past CEnde: CEnde 20.03 and an end of
                            // 22.03 06:00 give 2 extra days, so the list runs to 22.03.
                            infriDays = Math.Max(infriDays, (int)(e - CEnde.Date).TotalDays);
                        }
                    }
                }
                // Without any qualifying infringement _datelist stays empty, and sections 2 and 3
                // draw nothing.
                if (countInfri > 0)
                {
                    DateTime start = CAnfang;
                    while (start <= CEnde.AddDays(infriDays))
                    {
                        _datelist.Add(start.Date);
                        start = start.AddDays(1);
                    }
                    _datelist.Sort();
                }

                // The logo handling matches the first report, but with a different left logo file,
                // and a text with the path is also drawn when the right logo is missing.
                try
                {
                    using (var bmp = new System.Drawing.Bitmap(pfad))
                    {
                        graph.DrawImage(bmp, _illustrator.pos.X, _illustrator.pos.Y, bmp.Width, bmp.Height);
                        logoH = bmp.Height;
                    }
                }
                catch
                {
                    graph.DrawString(TextResources.GetText(4477, "Fehlendes Logo:") + pfad, f9r, Brushes.Black, _illustrator.pos);
                    logoH = 20;
                }
                try
                {
                    using (var bmp = new System.Drawing.Bitmap(Path.Combine(System.Windows.Forms.Application.StartupPath, @"Logos\TachoPlusLogo.jpg")))
                    {
                        graph.DrawImage(bmp, r.Width - 220 - 10, _illustrator.pos.Y, 220, 64);
                    }
                    if (logoH < 64)
                    {
                        logoH = 64;
                    }
                }
                catch
                {
                    graph.DrawString(TextResources.GetText(4477, "Fehlendes Logo:") + Path.Combine(System.Windows.Forms.Application.StartupPath, @"Logos\TachoPlusLogo.jpg"), f9r, Brushes.Black, _illustrator.pos);
                    if (logoH < 20)
                    {
                        logoH = 20;
                    }
                }
                _illustrator.pos.Y += logoH + 10;

                {
                    var w = 260;
                    var ff = f10r;
                    // The notice box is 260 px wide at the right edge, and its height fits eight
                    // text lines plus 10 px padding; the eight lines follow at one font height
                    // apart.
                    graph.DrawRectangle(Pens.Black, r.Width - w, _illustrator.pos.Y, w, ff.Height * 8 + 10);
                    graph.DrawString(TextResources.GetText(4478, "Bericht auf der Grundlage der"), ff, Brushes.Black, r.Width - w + 5, _illustrator.pos.Y + 5);
                    graph.DrawString(TextResources.GetText(4479, "Ruhezeit-Verordnung 561/2006 für:"), ff, Brushes.Black, r.Width - w + 5, _illustrator.pos.Y + 5 + ff.Height);
                    graph.DrawString("  *  " + TextResources.GetText(100, "Fahrt"), ff, Brushes.Black, r.Width - w + 5, _illustrator.pos.Y + 5 + ff.Height * 2);
                    graph.DrawString("  *  " + TextResources.GetText(102, "Pause"), ff, Brushes.Black, r.Width - w + 5, _illustrator.pos.Y + 5 + ff.Height * 3);
                    graph.DrawString("  *  " + TextResources.GetText(623, "Ruhezeit"), ff, Brushes.Black, r.Width - w + 5, _illustrator.pos.Y + 5 + ff.Height * 4);
                    graph.DrawString(TextResources.GetText(4487, "Andere Übertretungen sind"), ff, Brushes.Black, r.Width - w + 5, _illustrator.pos.Y + 5 + ff.Height * 5);
                    graph.DrawString(TextResources.GetText(4488, "in diesem Bericht nicht enthalten"), ff, Brushes.Black, r.Width - w + 5, _illustrator.pos.Y + 5 + ff.Height * 6);
                    graph.DrawString(TextResources.GetText(4489, "und sollten separat kontrolliert werden."), ff, Brushes.Black, r.Width - w + 5, _illustrator.pos.Y + 5 + ff.Height * 7);

                }
                // The title is drawn at the left on the same Y as the top of the box, so the two
                // share one band.
                graph.DrawString(_illustrator.Title(vm), f12b, Brushes.Black, _illustrator.pos);
                _illustrator.pos.Y += 10;

                _illuCriteria = new Illu_Infractions(_dRoules, _illustrator, _mSpots, _iSpots);
                section = 1;
            }
            if (section == 1)
            {
                // A true result from the infraction table means the page is full; section 1 is
                // kept for the next call.
                if (_illuCriteria.Illustrate(graph, 96u, CAnfang, CEnde, CAnfang, CEnde, printMode, bottom))
                {
                    return true;
                }
                section = 2;
                _printerDate = DateTime.MinValue;
            }

            // Fewer than 300 px left sends the rest to the next page; this check runs on every
            // call, even when resuming in later sections.
            if (_illustrator.pos.Y > bottom - 300)
            { return true; }

            if (section == 2)
            {
                foreach (DateTime d in _datelist)
                {
                    if (_printerDate != DateTime.MinValue)
                    {
                        if (d != _printerDate) continue;
                        _printerDate = DateTime.MinValue;
                    }
                    // Each condensed day needs a day height plus 50 px; otherwise the date is
                    // stored and the next call resumes with it.
                    if (_illustrator.pos.Y + FormPersonal2.ZF_TAGHOEHE + 50 > bottom)
                    {
                        // Seitenende --> diese Methode (Illustrate) muss aufgerufen bleiben!
                        _pageCounter++;
                        _printerDate = d;
                        return true;
                    }
                    _illustrator.pos.Y += 5;
                    // The condensed graphic gets the whole 30-day window as well as the date being
                    // drawn.
                    _illustrator.DaysGraphicConcentrated(graph, d, CAnfang, CEnde, vm, printMode, _events);
                    _illustrator.pos.Y += 5;
                    _eventListLine = 0;
                }
                section = 3;
                _printerDate = DateTime.MinValue;
            }
            if (section == 3)
            {
                // Same resume-by-date rule as the first report: the stored date is found again and
                // drawn in full.
                foreach (DateTime d in _datelist)
                {
                    if (_printerDate != DateTime.MinValue)
                    {
                        if (d != _printerDate) continue;
                        _printerDate = DateTime.MinValue;
                    }
                    if (_illustrator.pos.Y + 250 > bottom)
                    {
                        // Seitenende --> diese Methode (Illustrate) muss aufgerufen bleiben!
                        _pageCounter++;
                        _printerDate = d;
                        return true;
                    }
                    foreach (var vinfr in _dRoules.DaysInfringements(d))
                    {
                        _illustrator.InfringementLine(graph, ref _illustrator.pos, vinfr, _iSpots);
                        _illustrator.pos.Y += 6;
                    }
                }
                _datelist.Clear();
                _printerDate = DateTime.MinValue;
            }

            // The acknowledgement text is indented 150 px and each line is drawn after pos.Y has
            // been moved down by one font height.
            _illustrator.pos.Y += 15;
            _illustrator.pos.X += 150;
            var f10 = f10r;
            graph.DrawString(TextResources.GetText(4483, "Der Unterzeichnete nimmt die Übertretungen zur Kenntnis und bestätigt, dass er ermahnt wurde,"), f10, Brushes.Black, _illustrator.pos.X, _illustrator.pos.Y += f10.Height);
            graph.DrawString(TextResources.GetText(4484, "die Verordnung der Arbeits- und Ruhezeiten künftig besser einzuhalten."), f10, Brushes.Black, _illustrator.pos.X, _illustrator.pos.Y += f10.Height);
            _illustrator.pos.Y += 50;
            _illustrator.pos.X += 150;
            // Two 200 px signature lines, 250 px apart, drawn 50 px below the text, with their
            // labels 2 px underneath.
            graph.DrawLine(Pens.Black, _illustrator.pos.X, _illustrator.pos.Y, _illustrator.pos.X + 200, _illustrator.pos.Y);
            graph.DrawLine(Pens.Black, _illustrator.pos.X + 250, _illustrator.pos.Y, _illustrator.pos.X + 450, _illustrator.pos.Y);
            _illustrator.pos.Y += 2;
            graph.DrawString(TextResources.GetText(3315, "Ort und Datum"), f10, Brushes.Black, _illustrator.pos.X, _illustrator.pos.Y);
            graph.DrawString(TextResources.GetText(4486, "Unterschrift Fahrer"), f10, Brushes.Black, _illustrator.pos.X + 250, _illustrator.pos.Y);

            // Resets the run state once the signature block is drawn, so the next call starts this
            // report again from section 0.
            section = 0;
            pn_zf.Height = _illustrator.pos.Y + 20;
            _pageCounter = 0;
            return false;

        }

        // Everything in this block is drawn only on the first page of a day-based view: date,
        // header, control lines, vehicle or driver list and setup of the weekly sums.
        if (_pageCounter == 0)
        {
            _printerLines = 0;
            if (anzDatum.Text == "")
            {
                anzDatum.Text = string.Format("{0:d}", DateTime.Now);
            }
            _printerDate = AnzDatumOrToday();

            if (MainProperties.IfWebservice)
            {
                _illustrator.DrawTopLogos(graph, _partner_logo_url, r);
            }

            if (_currentScanData != null)
            {
                if (_currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit)
                {
                    // Vehicle-unit headers also show the valid-until date of the first actuator's
                    // current identification; this assumes Actuators holds at least one entry.
                    _illustrator.Header(graph, vm, true, _currentScanData.DateFirst, _currentScanData.DateLast, _currentScanData.Actuators[0].CurrentIdentification.ValidUntil.Date, printMode);
                }
                else
                {
                    _illustrator.Header(graph, vm, true, _currentScanData.DateFirst, _currentScanData.DateLast, printMode);
                }
            }
            else
            {
                _illustrator.Header(graph, vm, true, printMode);
            }

            // With either police-control licence flag, events with one of the listed subtypes each
            // get a labelled line with date and time, in event order.
            if (TachoPlus.Licensing.LicenceFlags.IsPoliceControlPersonal || TachoPlus.Licensing.LicenceFlags.IsPoliceControlIxvoVia)
            {
                var lineDone = false;
                foreach (Event ev in _events)
                {
                    if ((int)ev.EventSubType == 0x4801 || (int)ev.EventSubType == 0x0800)
                    {
                        graph.DrawString($"{TextResources.GetText(5594, "Kontrollaktivität")}:  {ev.DateTime.ToShortDateString()} {ev.DateTime.ToString("HH:mm")}", f10b, Brushes.Black, _illustrator.pos.X, _illustrator.pos.Y); _illustrator.pos.Y += f10b.Height;
                        lineDone = true;
                    }
                    else if ((int)ev.EventSubType == 0x4601)
                    {
                        graph.DrawString($"{TextResources.GetText(5733, "Unternehmensdownload")}:  {ev.DateTime.ToShortDateString()} {ev.DateTime.ToString("HH:mm")}", f10b, Brushes.Black, _illustrator.pos.X, _illustrator.pos.Y); _illustrator.pos.Y += f10b.Height;
                        lineDone = true;
                    }

                }
                // Half a line of extra space is added only if at least one such line was drawn.
                if (lineDone)
                { _illustrator.pos.Y += f10b.Height / 2; }
            }
            // r.Y keeps the Y where the header ended; the page-end check at the bottom of the day
            // loop uses it.
            r.Y = _illustrator.pos.Y;

            // Driver scans list their drivers and all other sources list their vehicles, if the
            // collection is switched on for this view.
            if (MainProperties.GSetting.PaneDriverOverview.GetShowVehicleCollection((int)vm))
            {
                if (_currentScanData != null && _currentScanData.ReferenceData.Type == ReferenceTypes.DriverCard)
                {
                    _illustrator.DriversList(graph, _driverListToggle, printMode, true);
                }
                else
                {
                    _illustrator.VehiclesList(graph, _events, _vehicleListToggle, printMode);
                }
                _illustrator.pos.Y += 5;
            }

            if (MainProperties.GSetting.PaneLayoutView.GetShowDailySums((int)vm))
            {
                _illustrator.pos.Y += 10;
                // Prepares the daily sums for NumberOfDays days ending at the chosen date: 7 days
                // ending 20.03 give 14.03 to 20.03.
                _illustrator.WeekInit(_printerDate.AddDays(-_illustrator.NumberOfDays + 1), _printerDate, _printerDate.AddDays(-_illustrator.NumberOfDays + 1), _printerDate, vm, printMode, false, 96);
            }
        }

        // Week returns true when the sums table filled the page; it is asked again on the next
        // call, which continues the table.
        if (MainProperties.GSetting.PaneLayoutView.GetShowDailySums((int)vm) && _illustrator.Week(graph, r, vm, bottom, printMode))
        {
            _pageCounter++; return true;
        }

        // vY holds the Y where the last block started; the recurring "vY < pos.Y" checks add 5 px
        // only when something was drawn since, so gaps do not pile up.
        int vY = _illustrator.pos.Y;

        DateTime lastEventChanged = DateTime.MinValue; long lastEventChangedValue = -1;
        // One pass per day, until NumberOfDays days are done; within a day the list counters
        // decide which parts still need drawing after a page break.
        while (_printerLines < _illustrator.NumberOfDays)
        {
            if (vY < _illustrator.pos.Y)
            {
                _illustrator.pos.Y += 5;
            }
            vY = _illustrator.pos.Y;
            if (!printMode)
            {//bei Print immer von vorne beginnen
                // Above this height nothing more is drawn: a message takes the place of the data,
                // the panel is sized to it, and true is returned.
                if (_illustrator.pos.Y > 32000)
                { //Höhe doch zu groß
                    graph.DrawString(TextResources.GetText(3232, "Die Daten überschreiten die maximal darstellbare Höhe."), f12b, Brushes.Black, _illustrator.pos);
                    pn_zf.Height = _illustrator.pos.Y + 25;
                    return true;
                }
                //die schnelle Version, wenn die Daten sich nicht geändert haben, muss in den Slow-Modus gewechselt werden.
                if (DayPosYs.Count > _printerLines && _illustrator.pos.Y != DayPosYs[_printerLines])
                {
                    // A day's Y differs from the one cached in DayPosYs when the content has
                    // changed, so the cache is thrown away and drawing restarts with the page
                    // counter at 0.
                    ResetDisplay();
                    _pageCounter = 0; //Neu starten
                    return false;
                }

                // The first time through, each day's start Y is recorded, so later repaints can
                // jump over days.
                if (DayPosYs.Count <= _printerLines)
                {
                    DayPosYs.Add(_illustrator.pos.Y);
                }
                else if (DayPosYs.Count > 1)
                {
                    // If the next day starts above the clip area, this day cannot be seen: the
                    // date and counter move on, and pos jumps to the cached Y without drawing.
                    if (DayPosYs.Count > _printerLines + 1 && DayPosYs[_printerLines + 1] < graph.ClipBounds.Top)
                    {
                        _printerDate = _printerDate.AddDays(-1);
                        _printerLines++;
                        _illustrator.pos.Y = DayPosYs[_printerLines];
                        vY = _illustrator.pos.Y;
                        continue;
                    }

                    // A day that starts below the clip area ends this repaint; true is returned
                    // because the rest lies outside the area being painted.
                    if (DayPosYs[_printerLines] > graph.ClipBounds.Bottom)
                    {
                        return true;
                    }
                }

            }

            // A new day starts only when no correction list is open and the event list is neither
            // running nor waiting for infringements (-1 state).
            if (_eventListLine < 0 && _eventListLine != -2 && _eventCorrLine < 0)
            {
                if (MainProperties.GSetting.PaneLayoutView.GetShowDailyGraphic((int)vm))
                {// wo der Tag beginnt, auch keine Events mehr

                    if (vY < _illustrator.pos.Y) { _illustrator.pos.Y += 5; }// wegen noDailySumms ist vY vlt. erst gegen Ende von Week und 5 hatte Effekt auf Print
                    vY = _illustrator.pos.Y;
                    //Wenn die Geschwindigkeitsevents angezeigt werden sollen, kucken, ob es auf den Zeitraum Geschwindigkeitsevents gibt und noch Platz ist.
                    if (MainProperties.GSetting.PaneDriverOverview.GetShowVUSpeed((int)vm, false) &&
                        bottom < _illustrator.pos.Y + 250)
                    {
                        foreach (Event tE in _events)
                        {
                            // Relies on _events being in ascending time order: the scan stops at
                            // the first event after the day ends, and one speed-limit event inside
                            // the day is enough to push the day to a new page.
                            if (tE.DateTime > _printerDate.AddDays(1)) break;
                            if (tE.DateTime > _printerDate && tE.EventType == EventTypes.DataEvent && (int)tE.EventSubType == 0x7101)
                            {//im Zeitraum und 0x7101 vergeben für Geschindigkeitsgrenzverletzungen
                                _pageCounter++;
                                return true;
                            }
                        }
                    }
                    // A day graphic alone needs 170 px; with less room the day goes to the next
                    // page and nothing is counted yet.
                    if (bottom < _illustrator.pos.Y + 170)
                    { //für Day-Graphic-h alleine zu wenig 
                        _pageCounter++;
                        return true;
                    }


                    _illustrator.DaysGraphic(graph, _printerDate, CAnfang, CEnde, vm, printMode, _events, false);
                    if (vY < _illustrator.pos.Y) { _illustrator.pos.Y += 5; }// wegen noDailyGraphs ist vY vlt. erst gegen GEnde von DayGraphic und 5 hatte Effekt auf Print
                    vY = _illustrator.pos.Y;
                }
                // Counting the day here, right after its graphic, means a page break in the lists
                // below does not draw the graphic again.
                _eventCorrLine = 0; _printerLines++;
            }

            if (_eventCorrLine >= 0)
            {
                if (MainProperties.GSetting.PaneLayoutView.GetShowCorrectionEvents((int)vm) && !_dasNotMasterLic)
                {
                    // CorrectionsList moves _eventCorrLine forward by reference and makes it
                    // negative when the day's corrections are done; a page break leaves it
                    // positive, so the list resumes there.
                    while (_eventCorrLine >= 0)
                    {
                        if (_eventCorrLine == 0)
                        { if (vY < _illustrator.pos.Y) { _illustrator.pos.Y += 5; }// wegen noDailyGraphs ist vY vlt. erst gegen GEnde von DayGraphic und 5 hatte Effekt auf Print
                            vY = _illustrator.pos.Y; }

                        if (bottom < _illustrator.pos.Y + 30)
                        { //für DayEventCorrections zu wenig 
                            _pageCounter++;
                            return true;
                        }
                        _illustrator.CorrectionsList(graph, _printerDate, ref _eventCorrLine, _events);
                    }
                    if (_eventCorrLine < 0)
                    { if (vY < _illustrator.pos.Y) { _illustrator.pos.Y += 5; }// wegen noDailyGraphs ist vY vlt. erst gegen GEnde von DayGraphic und 5 hatte Effekt auf Print
                        vY = _illustrator.pos.Y; _eventListLine = 0;
                    }
                }
                else
                {
                    // With corrections switched off or blocked by the licence flag, the code goes
                    // straight to the event list.
                    _eventCorrLine = -1; _eventListLine = 0;
                }
            }

            if (_eventListLine >= 0)
            {
                // The detailed event list needs the detail checkbox and no master-licence block;
                // otherwise it is marked done (-2).
                if (checkBox_Detail.Checked && !_dasNotMasterLic)
                {

                    // Cleared before each day's event list.
                    _illustrator.lastActuatorIdentity = "";
                    while (_eventListLine >= 0)
                    {
                        if (_eventListLine == 0)
                        { if (vY < _illustrator.pos.Y) { _illustrator.pos.Y += 5; }// wegen noDailyGraphs ist vY vlt. erst gegen GEnde von DayGraphic und 5 hatte Effekt auf Print
                            vY = _illustrator.pos.Y; }

                        // Views after Range in the enum get the long list and no repeated header;
                        // Range and earlier get a header where it is needed.
                        var longList = (int)vm > (int)ViewModes.Range;
                        var headerIfNeeded = (int)vm <= (int)ViewModes.Range;
                        _illustrator.EventList(graph, _printerDate, ref _eventListLine, _events, bottom, longList, headerIfNeeded, false, false, ref lastEventChanged, ref lastEventChangedValue);
                        // The check comes after drawing: with less than 30 px left, the page ends
                        // and _eventListLine keeps the line to continue from.
                        if (bottom < _illustrator.pos.Y + 30)
                        { //für DayEvent Liste zu wenig 
                            _pageCounter++;
                            return true;
                        }
                    }
                    // -2 means the events are done and the day's infringements come next.
                    _eventListLine = -2;
                    if (vY < _illustrator.pos.Y) { _illustrator.pos.Y += 5; }// wegen noDailyGraphs ist vY vlt. erst gegen GEnde von DayEvent und 5 hatte Effekt auf Print
                    vY = _illustrator.pos.Y;
                }
                else
                {
                    _eventListLine = -2;
                }
            }

            if (_eventListLine == -2)
            {
                if (MainProperties.GSetting.PaneLayoutView.GetShowInfringements((int)vm) && !wCollection)
                {
                    // Infringements are left out only when both licence flags are set, when they
                    // are hidden, or when the view is a collection.
                    if (!_dasNotClientLic || !_dasNotMasterLic)
                    {
                        if (!HideInfringements)
                        {
                            if (vY < _illustrator.pos.Y) { _illustrator.pos.Y += 5; }// wegen noDailyGraphs ist vY vlt. erst gegen GEnde von DayGraphic und 5 hatte Effekt auf Print
                            vY = _illustrator.pos.Y;

                            // The day's infringement list is fetched again on every call, and
                            // _infriLine keeps the index across page breaks.
                            List<Infringement> il = _dRoules.DaysInfringements(_printerDate);

                            while (_infriLine < il.Count)
                            {
                                Infringement vinfr = il.Get(_infriLine);

                                // Each line needs two form-font lines of 3 px extra above a 30 px
                                // bottom margin: a font height of 13 needs 32 px free.
                                if (2 * (Font.Height + 3) > bottom - (_illustrator.pos.Y + 30))
                                { //für eine Infrizeile zu wenig 
                                    _pageCounter++;
                                    return true;
                                }
                                _illustrator.InfringementLine(graph, ref _illustrator.pos, vinfr, _iSpots);
                                _infriLine++;
                            }
                        }
                    }
                }
                // Resetting to -1 with the infringement index at 0 lets the next pass start a new
                // day.
                _infriLine = 0; _eventListLine = -1;
            }


            // The date is moved back only when it is set, since AddDays(-1) on DateTime.MinValue
            // throws ArgumentOutOfRangeException.
            if (_printerDate != DateTime.MinValue)
            {
                _printerDate = _printerDate.AddDays(-1);
            }

            // Ends the page when the space below r.Y cannot hold one more day plus 50 px; the
            // counters already point at the next day.
            if (bottom < r.Y + 50 + FormPersonal2.ZF_TAGHOEHE)
            {
                // Seitenende --> diese Methode (Illustrate) muss aufgerufen bleiben!
                _pageCounter++;
                return true;
            }
        }// while

        // Only on screen is the panel resized to the drawn height, so it scrolls over the full
        // content.
        if (!printMode)
        {
            pn_zf.Height = _illustrator.pos.Y + 20;
        }
        _pageCounter = 0; // Für neues Starten
        return false;
    }

    /// <summary>
    /// The date in anzDatum; a date that cannot be parsed falls back to today at midnight, by
    /// formatting today as a short date and parsing that again.
    /// </summary>
    private DateTime AnzDatumOrToday()
    {
        try { return DateTime.Parse(anzDatum.Text); }
        catch { return DateTime.Parse(string.Format("{0:d}", DateTime.Now)); }
    }
}
