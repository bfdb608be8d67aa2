/*
 * Draws sections of one day's activity chart onto a PGraphics, using state shared across the
 * Illustrator class: the layout rectangle pos (whose Y is moved down as each section is drawn),
 * the fonts nFont, bFont and TFont, _scaleFactor, the Rules data and TimeZoneInfo for display-time
 * conversion. Time is always placed on a horizontal axis by the same mapping, minutes since the
 * day start divided by 1440 and multiplied by the target width. DaysGraphicConcentrated builds the
 * condensed day view from the header totals, hour lines, events, out-of-scope bars, team drive and
 * infringement graphs. TitleNote draws the notes table header. noteHeight computes each note's box
 * geometry, which CalculateNotesHeight uses to size the notes area and IllustrateNotes uses to
 * draw and stack the boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using Dradevik.Tplus.Printing;
using DradeVik.Tplus.Utils;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using TachoPlus.Properties;
using TachoPlus.SharedControls;
using GaltaFen.DataContract;
using DayGraphics = GaltaFen.DataContract.DayGraphics;

namespace TachoPlus.Personal
{
    public partial class Illustrator : IDisposable
    {
        /// <summary>
        /// Draws one grey band describing the first weekly rest that falls on the day, including
        /// any compensation window. It advances aPos by one 14*scale row only when such a rest
        /// exists, so callers can lay out rows without checking first.
        /// </summary>
        private void DrawGraphicHeaderWeeklyRests(PGraphics graph, float scaleFactor, DateTime day, ref int aPos, int x_shift, int positionPortrait, bool formatPortrait)
        {
            // Only the first rest is shown. The lookup takes the day after converting it with
            // ToUtctime.
            var r = Rules.WeeklyRests.GetRestsOfDay(day.ToUtctime(false, TimeZoneInfo)).FirstOrDefault();
            if (r != null)
            {
                graph.FillRectangle(Brushes.WhiteSmoke, positionPortrait, aPos, (570 * scaleFactor) + x_shift * 2, 14 * scaleFactor);
                graph.DrawLine(Pens.LightGray, positionPortrait, aPos - 1, positionPortrait, aPos + (14 * scaleFactor));
                graph.DrawLine(Pens.LightGray, positionPortrait, aPos + (14 * scaleFactor), pos.Right, aPos + (14 * scaleFactor));
                var text = WeekRestTimeCalculation.WeekRestTimeText(r, Rules.LawSettings, Rules.WeeklyRests, Rules._driver_is_selfdriver, TimeZoneInfo);
                var compensationText = "";
                DateTime? recreation = null;
                DateTime? compensationEnd = null;
                // Compensation is computed here only for the four international reduced types.
                if (r.itype == RestTime.RestType.InternationalReduced || r.itype == RestTime.RestType.InternationalReducedBreak || r.itype == RestTime.RestType.InternationalReducedBreakTaken || r.itype == RestTime.RestType.InternationalReducedTaken)
                {
                    // Despite its name, compensationBegin is a duration: the shortfall of this
                    // rest against an ordinary weekly rest. For example, if the ordinary rest were
                    // 45 h and this rest lasted 24 h, the shortfall is 21 h. This value is not
                    // clamped at zero, unlike the later block.
                    TimeSpan compensationBegin = Rules.LawSettings.WeekBreakOrdinary - r.TotalDuration;
                    RestTime toComensate;

                    // For a first reduced rest (the non-Taken types), the following second
                    // international reduced rest is fetched and its shortfall is added, so one
                    // window covers both rests. The Taken types compensate only r itself.
                    switch (r.itype)
                    {
                        case RestTime.RestType.InternationalReduced:
                        case RestTime.RestType.InternationalReducedBreak:
                            toComensate = LawInterpretation.GetSecondInternationalReducedRestFollowingFirst(Rules.WeeklyRests, r);
                            compensationBegin += Rules.LawSettings.WeekBreakOrdinary - toComensate.TotalDuration;

                            break;

                        default:
                            toComensate = r;
                            break;
                    }

                    // The window opens after the related rest's start, plus RecreationOrdinary
                    // when more than 3 short rests fall in that week, otherwise RecreationShort.
                    // It closes one shortfall later.
                    if (toComensate.RelatedRestTime != null)
                    {
                        if (toComensate.RelatedRestTime.NumberOfShortRestsInWeek > 3)
                        {
                            recreation = toComensate.RelatedRestTime.Start + Rules.LawSettings.RecreationOrdinary;
                        }
                        else
                        {
                            recreation = toComensate.RelatedRestTime.Start + Rules.LawSettings.RecreationShort;
                        }

                        compensationEnd = recreation + compensationBegin;
                    }

                    if (recreation != null && compensationEnd != null)
                    {
                        // Within the four outer types, only InternationalReducedBreak and
                        // InternationalReducedBreakTaken reach the default branch and get the
                        // "compensated from … to …" text.
                        switch (r.itype)
                        {
                            case RestTime.RestType.InternationalReduced:
                            case RestTime.RestType.InternationalReducedTaken:
                                break;
                            default:
                                compensationText += ", " + string.Format(TextResources.GetText(5113, "kompensiert vom {0} bis {1}"), recreation.Value.ToDisplaytime(false, TimeZoneInfo).ToString("dd.MM. HH:mm"), compensationEnd.Value.ToDisplaytime(false, TimeZoneInfo).ToString("dd.MM. HH:mm"));
                                break;
                        }
                    }
                }
                // This block recalculates from r's own related rest and overwrites recreation and
                // compensationEnd. Only the national ReducedBreak and SundayReducedBreak types
                // append text here; the Sunday types are labelled as not fully compensated.
                if (r.RelatedRestTime != null)
                {
                    var myRest = r.RelatedRestTime;

                    if (myRest.NumberOfShortRestsInWeek > 3)
                    {
                        recreation = myRest.Start + Rules.LawSettings.RecreationOrdinary;
                    }
                    else
                    {
                        recreation = myRest.Start + Rules.LawSettings.RecreationShort;
                    }

                    var compensationBegin = Rules.LawSettings.WeekBreakOrdinary - r.TotalDuration;

                    // A rest longer than the ordinary one would give a negative shortfall, so it
                    // is clamped and the window collapses to a single instant.
                    if (compensationBegin < TimeSpan.Zero)
                    {
                        compensationBegin = TimeSpan.Zero;
                    }

                    compensationEnd = recreation + compensationBegin;

                    switch (r.itype)
                    {
                        case RestTime.RestType.ReducedBreak:
                        case RestTime.RestType.ReducedBreakTaken:
                            compensationText += ", " + string.Format(TextResources.GetText(5113, "kompensiert vom {0} bis {1}"), recreation.Value.ToDisplaytime(false, TimeZoneInfo).ToString("dd.MM. HH:mm"), compensationEnd.Value.ToDisplaytime(false, TimeZoneInfo).ToString("dd.MM. HH:mm"));
                            break;
                        case RestTime.RestType.SundayReducedBreak:
                        case RestTime.RestType.SundayReducedBreakTaken:
                            compensationText += ", " + string.Format(TextResources.GetText(5114, "nicht vollständig kompensiert vom {0} bis {1}"), recreation.Value.ToDisplaytime(false, TimeZoneInfo).ToString("dd.MM. HH:mm"), compensationEnd.Value.ToDisplaytime(false, TimeZoneInfo).ToString("dd.MM. HH:mm"));
                            break;
                    }
                }

                // The two non-break international types always end with "not compensated",
                // whatever was computed above.
                if ((r.itype == RestTime.RestType.InternationalReduced || r.itype == RestTime.RestType.InternationalReducedTaken))
                {
                    compensationText += ", " + TextResources.GetText(5137, "nicht kompensiert");
                }
                // A start of SqlDateTime.MinValue (041's rest calculation) marks a rest with no known
                // start, so only "until end" is printed, without a duration or compensation text.
                if (r.Start == System.Data.SqlTypes.SqlDateTime.MinValue.Value)
                {
                    graph.DrawString(text +
                                     string.Format(": {0} {1:ddd HH:mm}", TextResources.GetText(4747, "bis"), r.End.ToDisplaytime(false, TimeZoneInfo)), nFont,
                        _brushForeGround, positionPortrait + 2, aPos);
                }
                else
                {
                    graph.DrawString(text +
                                     string.Format(": {0:ddd HH:mm} {1} {2:ddd HH:mm}", r.Start.ToDisplaytime(false, TimeZoneInfo), TextResources.GetText(4747, "bis"), r.End.ToDisplaytime(false, TimeZoneInfo)) +
                                     "  " + r.TotalDuration.FormatTimeSpan() + " " + TextResources.GetText(1640, "Std.") + compensationText, nFont, _brushForeGround, positionPortrait + 2, aPos);
                }
                aPos += (int)(14 * scaleFactor);
            }
        }

        private void DrawSignatureTest(PGraphics graph, DateTime day, int yPos)
        {
            // The marker column sits 1290 px from the left, or 660 px when the area is narrower
            // than 1370 px. DrawSignatureFailure uses the same rule, so both markers share one
            // position.
            int x_sig = pos.Location.X + 1290;
            if (pos.Width < 1370)
            {
                x_sig = pos.Location.X + 660;
            }
            string text = TextResources.GetText(7815, "Testdaten");

            graph.DrawString(text, nFont, Brushes.Black, x_sig + 2, yPos);
        }

        private void DrawSignatureFailure(PGraphics graph, DateTime day, int yPos)
        {
            // The marker is drawn only when the span from day to day+24h overlaps the range from
            // Rules.firstSigFail to Rules.lastSigFail.
            if (day.AddHours(24) >= Rules.firstSigFail && day <= Rules.lastSigFail)
            {
                int x_sig = pos.Location.X + 1290;
                if (pos.Width < 1370)
                {
                    x_sig = pos.Location.X + 660;
                }
                string text = TextResources.GetText(5425, "Signaturfehler");
                float text_width = graph.MeasureString(text, nFont).Width;
                // The yellow background is sized from the measured text plus 2 px of height, so
                // the red label always sits on it.
                graph.FillRectangle(Brushes.Yellow, x_sig, yPos, text_width, nFont.GetHeight() + 2);
                graph.DrawString(text, nFont, Brushes.Red, x_sig + 2, yPos);
            }
        }

        /// <summary>
        /// Picks a grid line count from the pixel width, keeping lines far enough apart. With a
        /// 1440-minute day, 48 gives a line every 30 min, 96 every 15, 144 every 10, 288 every 5
        /// and 1440 every minute. For example, a width of 1000 returns 96.
        /// </summary>
        private int GetGraphNumberOfLongitudinalLines(int width)
        {
            int rasters = 48;

            if (width >= 14400)
            {
                rasters = 1440;
            }
            else if (width >= 2880)
            {
                rasters = 288;
            }
            else if (width >= 1440)
            {
                rasters = 144;
            }
            else if (width >= 960)
            {
                rasters = 96;
            }

            return rasters;
        }

        /// <summary>
        /// Draws the condensed day block starting at pos.Y and finishes by setting pos.Y below its
        /// text column. posGraf tracks the left text column (date and totals) and posVorh tracks
        /// the graph area, and the two advance independently.
        /// </summary>
        internal void DaysGraphicConcentrated(PGraphics graph, DateTime day, DateTime cursorBeggin, DateTime cursorEnd, DayGraphics.ViewModes report, bool printing, EventsCollection events)
        {
            var secureSpace = (int)(5 * _scaleFactor);
            var padding = (int)(20f * _scaleFactor);
            graph.DrawLine(Pens.Black, pos.Location.X, pos.Y, pos.Right, pos.Y);
            InitColors(printing);

            var posVorh = pos.Y;
            var posGraf = pos.Y;
            posGraf += secureSpace;
            DrawDateInfo(graph, day, posGraf);
            posGraf += secureSpace;

            posGraf += nFont.Height;

            DrawGraphicCondensedHeaderTimesInfo(graph, day, ref posGraf);

            posGraf += (int)nFont.GetHeight() + secureSpace;

            graph.DrawLine(Pens.Black, pos.Location.X, posGraf, pos.Right, posGraf);

            // The scale spot is created at the line under the header, after the totals have been
            // drawn.
            DaysGraphicCreateScaleSpot(day, posGraf);

            int rasters = 24;

            int width_scale = (int)(170f * _scaleFactor);
            // A left column of 170*scale is kept for labels and the rest is split into 24 hourly
            // cells. For example, width 1000 at scale 1 gives (1000-170)/24 ≈ 34.6 px per hour.
            double rasterWidth = (pos.Size.Width - width_scale * 1d) / rasters;

            int step = 1;
            // The step value passed to the hour-line drawing is 2 for areas at least 600 px wide.
            if (pos.Width >= 600)
                step = 2;

            posVorh += (int)(10f * _scaleFactor);

            int posUnten = posVorh + padding;
            int space = (int)(6f * _scaleFactor);

            // draw 24 hours lines in graph background
            DrawGraphicHeaderDay24HoursLines(graph, posVorh, step, rasterWidth, padding, space, width_scale);

            posVorh += (int)(20f * _scaleFactor);
            int spotHeight = (int)(34f * _scaleFactor);
            // The events zone ends at posVorh. The spots zone starts half a spot height lower, so
            // both overlap the same band beneath the hour labels.
            int yEvent = posVorh - spotHeight;

            Rectangle eventsZone = new Rectangle(pos.X + width_scale, yEvent, pos.Width - width_scale, spotHeight);
            DisplayEvents(graph, events, eventsZone, day, report, printing, true);

            Rectangle spotsZone = new Rectangle(pos.X + width_scale, yEvent + spotHeight / 2 - 1, pos.Width - width_scale, spotHeight);

            // Hook for displa out of scope periods

            DisplayOutOfScope(graph, spotsZone, day, report, true);

            DisplayTeamDrive(graph, spotsZone, day, true, printing);

            graph.DrawLine(Pens.Black, pos.Location.X + width_scale, posUnten, pos.Right, posUnten);

            // MAIN CHART START
            if (showInfringementGraphs == TreeState.True
                                 || (showInfringementGraphs == TreeState.Default
                                    && Properties.MainProperties.GSetting.PaneLayoutView.GetShowInfringementGraphs((int)report)))
            {
                // The infringement graph is drawn when the tree state is True, or when it is
                // Default and the layout setting for this report mode enables it.
                InfringementsGraph(graph, spotsZone, day, _iSpots);
            }

            // pos.Y follows the text column, not the graph area, so the next section starts under
            // the totals.
            posGraf += 7;
            pos.Y = posGraf;
        }

        /// <summary>
        /// Writes the day's totals into fixed columns: drive, then work, then standby, with a
        /// combined total on a second line. yPosition is moved down one line for the caller.
        /// </summary>
        private void DrawGraphicCondensedHeaderTimesInfo(PGraphics graph, DateTime day, ref int yPosition)
        {
            // The vertical icon offset is (scale-1)*4, which is zero at scale 1.
            var vertical_space = (int)((_scaleFactor - 1) * 4);
            var imageSize = 9;

            // When graph.ToString() returns the PGraphics type name, icons are drawn at 12 px
            // instead of 9.
            if (graph.ToString() == "Dradevik.Tplus.Printing.PGraphics")
            {
                imageSize = 12;
            }

            //***** Lenker *****
            TimeSpan d_drive = Rules.Duration(TraficActivity.enumActivity.Drive, day, day.AddDays(1));

            if (d_drive > TimeSpan.Zero)
            {
                graph.DrawImage(Resources.ImageLists.Drive, pos.X, yPosition + vertical_space, imageSize, imageSize);
                graph.DrawString(d_drive.FormatTimeSpan(), nFont, _brushForeGround, pos.Location.X + 15, yPosition);
            }

            // The width of "00:00" in the current font is used as the column width. Columns keep
            // fixed offsets, so a zero value leaves its slot empty rather than shifting the
            // others.
            var w = (int)graph.MeasureString("00:00", nFont).Width;

            //***** Bereitschaft *****
            var dStanby = Rules.Duration(TraficActivity.enumActivity.Standby, day, day.AddDays(1));
            // The extra time from DriveActivities counts toward work. When present it is also
            // appended in parentheses after the work total, so the figure shown includes it.
            var dIndiWork = DurationCalculation.TimaDurationUtc(Rules.DriveActivities, day, day.AddDays(1));
            var dWork = Rules.Duration(TraficActivity.enumActivity.Work, day, day.AddDays(1)) + dIndiWork;
            if (dWork > TimeSpan.Zero)
            {
                var sWork = dWork.FormatTimeSpan();
                if (dIndiWork > TimeSpan.Zero)
                {
                    sWork += string.Format("({0})", dIndiWork.FormatTimeSpan());
                }
                graph.DrawImage(Resources.ImageLists.Work, pos.X + 18 + w, yPosition + vertical_space, imageSize, imageSize);
                graph.DrawString(sWork, nFont, _brushForeGround, pos.Location.X + 28 + w, yPosition);
            }

            //***** Pause *****
            if (dStanby > TimeSpan.Zero)
            {
                graph.DrawImage(Resources.ImageLists.Standby, pos.X + 28 + 2 * w, yPosition + vertical_space, imageSize, imageSize);
                graph.DrawString(dStanby.FormatTimeSpan(), nFont, _brushForeGround, pos.Location.X + 42 + 2 * w, yPosition);
            }

            yPosition += nFont.Height;

            //***** total *****
            if (d_drive + dWork + dStanby > TimeSpan.Zero)
            {
                graph.DrawImage(Resources.ImageLists.Drive, pos.X, yPosition + vertical_space, imageSize, imageSize);
                graph.DrawImage(Resources.ImageLists.Work, pos.X + imageSize + 3, yPosition + vertical_space, imageSize, imageSize);
                graph.DrawImage(Resources.ImageLists.Standby, pos.X + 2 * imageSize + 6, yPosition + vertical_space, imageSize, imageSize);
                graph.DrawString((d_drive + dWork + dStanby).FormatTimeSpan(), nFont, _brushForeGround, pos.Location.X + 14 + w, yPosition);
            }
        }

        /// <summary>
        /// Maps a cursor interval onto the row of one day spot, clamped to that day. For example,
        /// with spot.Time at midnight, a 06:00–12:00 cursor and a width of 1440, x1 is X+360 and x2
        /// is X+720.
        /// </summary>
        internal Rectangle CursorSpot(DateTime cAnfang, DateTime cEnde, PanelSpot spot)
        {
            // MinValue means no cursor is set, and a cursor starting after the day misses the row,
            // so both return Rectangle.Empty.
            if (cAnfang > DateTime.MinValue)
            {
                if (cAnfang < spot.Time.AddDays(1))
                {
                    int x1, x2;
                    if (cAnfang < spot.Time)
                    {
                        x1 = pos.Location.X;
                    }
                    else
                    {
                        var d_time = cAnfang - spot.Time;
                        x1 = pos.Location.X + (int)((d_time.TotalMinutes / 1440d) * pos.Size.Width);
                    }
                    if (cEnde > spot.Time.AddDays(1))
                    {
                        x2 = pos.Size.Width + pos.Location.X;
                    }
                    else
                    {
                        var d_time = cEnde - spot.Time;
                        x2 = pos.Location.X + (int)((d_time.TotalMinutes / 1440d) * pos.Size.Width);
                    }
                    // An interval that ends before it starts, or lies wholly before the day, gives
                    // x2 ≤ x1 and returns Empty.
                    if (x2 > x1)
                    {
                        // The highlight is placed DayHeight+3 below the spot's top and is 16*scale
                        // tall.
                        return new Rectangle(x1, spot.Y + DayHeight + 3, x2 - x1, (int)(16 * _scaleFactor));
                    }
                }
            }
            return Rectangle.Empty;
        }

        /// <summary>
        /// Stores the notes table's column offsets in the _noteTab fields, draws the title and
        /// header row, and advances pos.Y past both.
        /// </summary>
        internal void TitleNote(PGraphics graph, bool printing)
        {
            _noteTab1 = (int)(20f * _scaleFactor);
            _noteTab2 = (int)(100f * _scaleFactor);
            _noteTab3 = (int)(143f * _scaleFactor);
            _noteTab4 = (int)(179f * _scaleFactor);
            _noteTab5 = (int)(280f * _scaleFactor);
            Brush tBrush = new SolidBrush(Color.FromArgb(85, 85, 85));

            pos.Y += (int)(7f * _scaleFactor);

            // On screen the block is pinned to x = 5. When printing, the incoming pos.X is kept.
            if (!printing)
            {
                pos.X = 5;
            }

            using (Font titleFont = new Font(TFont.FontFamily, GetFontSize(12f)))
                graph.DrawString(TextResources.GetText(6560, "Liste der Notizen"), titleFont, Brushes.Black, pos);

            pos.Y += TFont.Height + (int)(5f * _scaleFactor);

            graph.DrawString(TextResources.GetText(76, "Datum"), bFont, tBrush, new Rectangle(pos.X + _noteTab1, pos.Y, _noteTab2 - _noteTab1, bFont.Height));
            graph.DrawString(TextResources.GetText(178, "Start"), bFont, tBrush, new Rectangle(pos.X + _noteTab2, pos.Y, _noteTab3 - _noteTab2, bFont.Height));
            graph.DrawString(TextResources.GetText(648, "Ende"), bFont, tBrush, new Rectangle(pos.X + _noteTab3, pos.Y, _noteTab4 - _noteTab3, bFont.Height));
            graph.DrawString(TextResources.GetText(2028, "Typ"), bFont, tBrush, new Rectangle(pos.X + _noteTab4, pos.Y, _noteTab5 - _noteTab4, bFont.Height));
            var text = TextResources.GetText(6568, "Text");
            // The last header cell gets 10% more than its measured width so the rectangle does not
            // clip the word.
            var width = (int)(graph.MeasureString(text, bFont).Width * 1.1);
            graph.DrawString(text, bFont, tBrush, new Rectangle(pos.X + _noteTab5, pos.Y, width, bFont.Height));
            tBrush.Dispose();

            pos.Y += bFont.Height + (int)(3f * _scaleFactor);
        }

        /// <summary>
        /// Returns the height needed for the notes area, using the box geometry from noteHeight. A
        /// note whose X is greater than lastX restarts the running stack height, and the result is
        /// the tallest stack reached. An empty list returns 0.
        /// </summary>
        internal int CalculateNotesHeight(PGraphics graph, DateTime day, List<DriverNoteItem> dayNotes)
        {
            int height = 0, lastX = 0, finalHeight = 0;

            if (dayNotes.Count > 0)
            {
                foreach (var singleNote in dayNotes)
                {
                    var someNoteHeight = noteHeight(graph, day, singleNote);

                    if (someNoteHeight.X > lastX)
                    {
                        height = 0;
                    }
                    lastX = someNoteHeight.Right;
                    height += someNoteHeight.Height;
                    if (height > finalHeight)
                    {
                        finalHeight = height;
                    }
                }
            }
            return finalHeight;
        }

        /// <summary>
        /// Computes a note's box on the day axis. X and Width come from the clamped times, Height
        /// comes from the wrapped text, and Y is left at 0 for the caller to set.
        /// </summary>
        internal Rectangle noteHeight(PGraphics graph, DateTime day, DriverNoteItem driverNote)
        {
            Rectangle rec = new Rectangle();
            var dStart = driverNote.StartDate.ToDisplaytime(false, TimeZoneInfo);
            var dEnd = driverNote.EndDate.ToDisplaytime(false, TimeZoneInfo);

            // A note that began on an earlier day is drawn from the start of this day.
            if (dStart < day.Date)
            {
                dStart = day.Date;
            }

            TimeSpan d = TimeSpan.Zero;

            if (dEnd > day.Date.AddDays(1))
            {
                dEnd = day.Date.AddDays(1);
                d = dEnd - dStart;
                if (d.TotalMinutes < 150)
                {
                    d = TimeSpan.FromMinutes(150);
                }
                dStart = dEnd - d;
            }
            else
            {
                d = dEnd - dStart;
                if (d.TotalMinutes < 150)
                {
                    d = TimeSpan.FromMinutes(150);
                }
                dEnd = dStart + d;
            }

            // For example, a 23:00–23:30 note becomes 23:00–01:30 and is then shifted to
            // 21:30–24:00. With a width of 1440 that gives X+1290 and a width of 150.
            if (dEnd > day.Date.AddDays(1))
            {
                dStart = day.Date.AddDays(1).Subtract(d);
                dEnd = day.Date.AddDays(1);
            }

            d = dStart - day.Date;
            rec.X = pos.Location.X + (int)((d.TotalMinutes / 1440d) * pos.Size.Width);


            d = dEnd - day.Date;
            rec.Width = pos.Location.X + (int)((d.TotalMinutes / 1440d) * pos.Size.Width) - rec.X;


            // The text is built exactly as IllustrateNotes builds it for main-view notes, so the
            // measured height matches what is drawn.
            string text = driverNote.Text;
            if (text.Length == 0)
            {
                text = NotesHandle.NoteTypeName((short)driverNote.NoteType);
            }

            var t = driverNote.StartDate.ToDisplaytime(false, TimeZoneInfo).ToString("HH:mm") + "-" + driverNote.EndDate.ToDisplaytime(false, TimeZoneInfo).ToString("HH:mm");

            if (driverNote.StartDate == driverNote.EndDate)
            {
                t = driverNote.StartDate.ToDisplaytime(false, TimeZoneInfo).ToString("HH:mm");
            }

            text = t + " " + text;

            // linienhöhe berechnen
            rec.Height = (int)graph.MeasureString(text, nFont, rec.Width - 24).Height;
            if (rec.Height < 21)
            {
                rec.Height = 21;
            }
            return rec;
        }

        /// <summary>
        /// Draws note boxes in list order and sets pos.Y just below the tallest stack. It also
        /// records the box's top-left on each main-view note.
        /// </summary>
        internal void IllustrateNotes(PGraphics graph, DateTime day, List<DriverNoteItem> dayNotes)
        {
            if (dayNotes.Count > 0)
            {
                int lastX = 0;
                int lastY = pos.Y + 2;
                int startHeight = lastY;
                int finalHeight = pos.Y;

                foreach (var singleNote in dayNotes)
                {
                    string noteText = singleNote.Text;
                    // For non-main-view notes the measured height is replaced by one text line,
                    // and only the time range is drawn.
                    var nH = noteHeight(graph, day, singleNote);

                    if (noteText.Length == 0)
                    {
                        noteText = NotesHandle.NoteTypeName((short)singleNote.NoteType);
                    }

                    var start = singleNote.StartDate.ToDisplaytime(false, TimeZoneInfo);

                    var t = singleNote.StartDate.ToDisplaytime(false, TimeZoneInfo).ToString("HH:mm") + "-" + singleNote.EndDate.ToDisplaytime(false, TimeZoneInfo).ToString("HH:mm");

                    if (singleNote.StartDate == singleNote.EndDate)
                    {
                        t = singleNote.StartDate.ToDisplaytime(false, TimeZoneInfo).ToString("HH:mm");
                    }

                    string text = t;

                    // The 21 px left margin leaves room for the 20 px edit icon or the ". . ."
                    // marker before the text.
                    int minLeft = 21;

                    if (singleNote.MainView)
                    {
                        text = text + " " + noteText;
                    }
                    else
                    {
                        nH.Height = (nFont).Height + 2;
                    }

                    // lastX is the previous box's right edge. A note starting further right has no
                    // horizontal overlap, so it goes back to the previous box's top row; otherwise
                    // it stays stacked 3 px below. For example, a box for 06:00–08:30 followed by
                    // a 10:00 note puts both on one row.
                    if (nH.X > lastX)
                    {
                        startHeight = lastY;
                    }

                    StringFormat sF = new StringFormat();
                    sF.LineAlignment = StringAlignment.Near;
                    graph.FillRectangle(Brushes.LemonChiffon, nH.X, startHeight, nH.Width, nH.Height + 1);
                    graph.DrawRectangle(Pens.Black, nH.X, startHeight, nH.Width, nH.Height + 1);

                    if (singleNote.MainView)
                    {
                        // The edit icon appears only when the NoteText role check passes. Notes
                        // outside the main view get a ". . ." marker instead.
                        if (Credential.Check(DradeVik.Tplus.Credentials.Role.NoteText))
                            graph.DrawImage(ResourceTPlusV3.aendern_20, nH.X, startHeight + 2, 20, 20);
                    }
                    else
                        graph.DrawString(". . .", nFont, Brushes.Black, nH.X, startHeight - 3);
                    graph.DrawString(text, nFont, Brushes.Black, new Rectangle(nH.X + minLeft, startHeight + 2, nH.Width - minLeft - 3, nH.Height), sF);
                    sF.Dispose();
                    if (singleNote.MainView)
                    {
                        singleNote.PosX = nH.X;
                        singleNote.PosY = startHeight;
                    }

                    lastX = nH.Right;
                    lastY = startHeight;
                    startHeight += nH.Height + 3;

                    // finalHeight tracks the lowest box bottom plus 2, so pos.Y ends below the
                    // deepest stack, not just the last box drawn.
                    if (startHeight + 2 > finalHeight)
                    {
                        finalHeight = startHeight + 2;
                    }
                }
                pos.Y = finalHeight;
            }
        }

        /// <summary>
        /// Draws grey bars for periods outside the regulation scope. Here pos is the parameter,
        /// meaning the target zone, and it hides the class field of the same name. Nothing is drawn
        /// when the layout setting for this report mode is off or when Rules is null.
        /// </summary>
        internal void DisplayOutOfScope(PGraphics graphics, Rectangle pos, DateTime dayU, DayGraphics.ViewModes report, bool compact)
        {
            if (!Properties.MainProperties.GSetting.PaneLayoutView.GetShowOutOfScope((int)report))
            {
                return;
            }

            if (Rules == null)
                return;

            // Periods are looked up and placed against the start of the display-time date, not the
            // incoming value.
            DateTime day = dayU.ToDisplaytime(false, TimeZoneInfo).Date;

            var outOfScopePeriods = Rules.DaysOutOfScopePeriods(day);

            int x, xEnd;
            Brush b = Brushes.LightGray;
            Font f = new Font(TFont.Name, GetFontSize(compact ? 5.5f : 6f), TFont.Style | FontStyle.Bold);
            int height = (int)(5f * _scaleFactor);
            // In normal mode the bar (5*scale tall) sits directly above the zone and the label
            // sits 2*height above it. In compact mode at scale 1, the height is 4, the bar starts
            // 19 px below the zone top and the label sits 16 px below it, since yText is doubled.
            int yShift = (int)(0f * _scaleFactor) - height;
            int yText = yShift;
            if (compact)
            {
                height = (int)(3.5 * _scaleFactor) + 1;
                yShift = (int)(22f * _scaleFactor) - height + 1;
                yText = (int)(8f * _scaleFactor);
            }

            foreach (var t in outOfScopePeriods)
            {
                // Bars are clamped to the zone, so a period starting before the day begins at the
                // left edge and one ending after 1440 minutes stops at the right edge.
                x = pos.Location.X + (int)(((t.Start - day).TotalMinutes / 1440d) * pos.Size.Width);

                if ((t.Start - day).TotalMinutes < 0)
                {
                    x = pos.Location.X;
                }

                xEnd = pos.Location.X + (int)(((t.End - day.Date).TotalMinutes / 1440d) * pos.Size.Width);

                if ((t.End - day).TotalMinutes > 1440)
                {
                    xEnd = pos.Location.X + pos.Size.Width;
                }

                graphics.FillRectangle(b, x, pos.Location.Y + yShift, xEnd - x, height);
                String text = "OUT";
                SizeF textSize = graphics.MeasureString(text, f);
                // The "OUT" label and its grey backing are drawn only when the bar is wider than
                // the text.
                if (xEnd - x > textSize.Width)
                {
                    var y = pos.Location.Y + yText * 2;
                    graphics.FillRectangle(b, x + 1, y, textSize.Width, textSize.Height);
                    graphics.DrawString(text, f, _brushForeGround, x + 1, y);
                }
            }
            f.Dispose();
        }
    }
}
