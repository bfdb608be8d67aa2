/*
 * Draws the infringement list of the report onto a shared Graphics surface, one entry at a time,
 * either as a compact line or as a titled block of columns for each infringement kind.
 * IllustrateInfractionsByDate sorts the shared infringement list, walks it from the stored line
 * position, filters entries and sends each one to a compact line or to a title plus a Detail
 * method. When printing, a full page makes it return true with line still on the unfinished entry,
 * so the next call starts there, while null means the list is done. The Detail methods share the
 * vertical cursor _zf.Y and per-kind header flags that decide whether column headers are drawn
 * again.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

using Dradevik.Tplus.Printing;

using DradeVik;
using DradeVik.Resources;

using Tplus.Reader;
using Tplus.Entities;



using TachoPlus.Parser;


using TachoPlus.Properties;

using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;

using GaltaFen.DataContract;
using GaltaFen.DataContract.Infringements;

using DradeVik.Tplus.Utils;

namespace TachoPlus.Personal
{ 
    public partial class Illu_Infractions
    {
        
        #region Methods

       /// <summary>
       /// Draws one table row for an extended night drive where the driver's maximum drive time was
       /// exceeded. Column headers are drawn only when the flag for this kind is false, so
       /// consecutive rows of this kind share one header. The row then moves _zf.Y down so the next
       /// caller draws below it.
       /// </summary>
       void DetailExtendedNightBusDrive_MaxDriveTimeExceededForDriver(Infringement infri)
        {
            // The flag stays true across rows until a detail block is drawn under a row, which
            // resets it below, so the table restarts with fresh headers after the inserted detail.
            if (_headerExtended_Night_Bus_Drive_MaxDriveTimeExceededForDriver == false)
            {
                // Header texts are read through TextResources by id, with the German literal as
                // the text used when no translation is found, and each is placed at a tab offset
                // from _zf.X.
                graph_DrawStringL(tab2, TextResources.GetText(77, "Anfang"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
                graph_DrawStringL(tab4, TextResources.GetText(648, "Ende"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y);

                graph_DrawStringL(tab6, TextResources.GetText(1642, "Lenkzeit"), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
                graph_DrawStringL(tab7, TextResources.GetText(1644, "Überschreitung"), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y);

                // Second header row: the unit label sits under the exceeding column, one
                // small-font line lower, which is why the header block is two lines tall.
                graph_DrawStringL(tab7, TextResources.GetText(1640, "Std."), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y + _sFont.Height);

                graph_DrawStringL(tab8, TextResources.GetText(526, "Fahrzeug"), _sFont, Brushes.Black, _zf.X + tab7, _zf.Y);

                // The kind column uses the tab9 to tab10 span, which is also where
                // GetInfringementKindText is drawn for each row below.
                graph_DrawStringL(tab10, TextResources.GetText(8325, "Grad"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);

                // Move below the two header rows plus 2 pixels, draw the rule, then leave 3 more
                // pixels. For example, with a small font height of 12 the cursor moves down 2 * 12
                // + 2 = 26, then 3, for 29 in total before the first row.
                _zf.Y += 2 * _sFont.Height + 2;
                // The rule spans from the first column to 120 pixels past tab11, wider than the
                // last header column.
                _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
                _zf.Y += 3;
                // Set after drawing so that later rows of the same kind skip the header until the
                // flag is reset.
                _headerExtended_Night_Bus_Drive_MaxDriveTimeExceededForDriver = true;
            }


            // Drawn before the row text, at the current _zf.Y, so the mark lines up with the row
            // that follows.
            paint_MarkAndKey(infri);



            // Start and end show the short date pattern of the current culture followed by a
            // 24-hour time, both taken from the same DateTime value.
            _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
            // Overtime2 goes under the drive time header and Overtime under the exceeding header,
            // each formatted by FormatTimeSpan with false.
            _graph.DrawString(infri.Overtime2.FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);

            _graph.DrawString(infri.Overtime.FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);
            // The vehicle column is left empty when there is no event source or when it reports
            // itself as a dummy, so rows without a real source draw no identifier.
            if (infri.EventSourceIdObj != null && infri.EventSourceIdObj.IsThisDummy() == false)
            {
                string s = EventSourceIdentificationUtils.IdToText(infri.EventSourceIdObj.Identification);
                _graph.DrawString(s, _nFont, Brushes.Black, _zf.X + tab7, _zf.Y);
            }
            _graph.DrawString(GetInfringementKindText(infri), _nFont, Brushes.Black, _zf.X + tab9, _zf.Y);

            // Extra data is drawn with offset 0, on the same row, before the cursor moves.
            DrawAdditionalData(infri, 0);

            // One normal-font line plus 3 pixels per row. For example, a normal font height of 14
            // advances the cursor by 17.
            _zf.Y += _nFont.Height + 3;
            // When details are requested, they are drawn directly under the row, so the header
            // flag is cleared to force a new header for the next row of this kind.
            if (infri.ShowDetail)
            {
                showInfriDetails(infri);
                _headerExtended_Night_Bus_Drive_MaxDriveTimeExceededForDriver = false;
            }
        }

        /// <summary>
        /// Draws one table row for an extended night drive where the maximum team shift was
        /// exceeded. It follows the same header-once, row, optional-detail pattern as the drive
        /// time method above, with its own header flag and a duration column instead of drive time
        /// and overtime.
        /// </summary>
        void DetaiExtendedNightBusDrive_MaxTeamShiftExceeded(Infringement infri)
        {
            if (_headerExtended_Night_Bus_Drive_MaxTeamShiftExceeded == false)
            {
                // Start, end and duration headers sit on the second header line, one small-font
                // height down, while the kind header stays on the first line. The header block
                // still takes two lines.
                graph_DrawStringL(tab2, TextResources.GetText(77, "Anfang"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
                graph_DrawStringL(tab6, TextResources.GetText(648, "Ende"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);

                graph_DrawStringL(tab7, TextResources.GetText(165, "Dauer"), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y + _sFont.Height);

                graph_DrawStringL(tab10, TextResources.GetText(8325, "Grad"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);

                // Same spacing as the other header: two small-font lines plus 2 pixels, the rule,
                // then a 3-pixel gap.
                _zf.Y += 2 * _sFont.Height + 2;
                _graph.DrawLine(Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
                _zf.Y += 3;
                _headerExtended_Night_Bus_Drive_MaxTeamShiftExceeded = true;
            }

            // Mark and key are drawn first at the row's height, before any row text.
            paint_MarkAndKey(infri);

            _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
            _graph.DrawString(String.Format("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);

            // The duration goes under the header placed at tab6, and the kind text goes into the
            // tab9 column.
            _graph.DrawString(infri.Duration.FormatTimeSpan(false), _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);
            _graph.DrawString(GetInfringementKindText(infri), _nFont, Brushes.Black, _zf.X + tab9, _zf.Y);


            // Extra data for the row is drawn with offset 0 before the cursor advances.
            DrawAdditionalData(infri, 0);
            
            // Row height is one normal-font line plus 3 pixels, matching the other row methods in
            // this file.
            _zf.Y += _nFont.Height + 3;
            if (infri.ShowDetail)
            {

                // The detail block drawn here pushes the table down, so resetting the flag makes
                // the next row of this kind redraw the header.
                showInfriDetails(infri);
                _headerExtended_Night_Bus_Drive_MaxTeamShiftExceeded = false;
            }
        }


        /// <summary>
        /// Common step for a single infringement: a page-break check when printing, then the group
        /// title, then the caller's drawing action. It returns true when the page is full and the
        /// caller must stop and resume on a new page, and null when the entry was handled. It never
        /// returns false.
        /// </summary>
        private bool? IllustrateInfractionsSingleCommon( Infringement infri, bool printing, int pageBottom, int section, ref bool newPage, Action toExecute )
        {
            // The check runs only when printing and passes false as the compact argument. On
            // screen there is no page limit, so the title is always drawn.
            if ( printing && checkNewPage( infri, pageBottom, section, ref newPage, false ) == true )
            {
                return true;
            }
            // Extra title text is used only for the missing country entries; for every other
            // number it stays null and printTitleText gets no extra part.
            string onpart = null;
            if ( infri.Number == InfringementNumber.I31_Country_entry_shift_start_missing || infri.Number == InfringementNumber.I32_Country_entry_shift_end_missing)
            {
                // Both the plain and the 2008 missing country numbers use the plain number's
                // article text under the current law settings.
                onpart = TextResources.GetText(8569, "Landeingabe am Arbeitsbeginn/-ende nicht vorhanden") + " " + InfractionTexts.LocalArticleText( _dRoules.LawSettings, InfringementNumber.I31_Country_entry_shift_start_missing );
            }

            // Titles are grouped by head number rather than by the exact infringement number.
            // .Value requires GetInfringementHeadNumber to return a value for this number, or an
            // InvalidOperationException is thrown before anything is drawn.
            int? _currentInfrigementHead = InfringementSorting.GetInfringementHeadNumber( infri.Number );
            printTitleText( _graph, (InfringementNumber)_currentInfrigementHead.Value, ref newPage, onpart, false );

            // The action runs only after the title, so whatever it draws lands below the title on
            // the same page.
            if ( toExecute != null )
            {
                toExecute();
            }

            return null;
        }

        /// <summary>
        /// Draws every infringement between fromDate and toDate, resuming at the line position kept
        /// outside this method. It returns true when printing has filled the page up to pageBottom,
        /// leaving line on the entry that did not fit, and null once the whole list has been
        /// walked. isCompact picks one-line output, and includeDayGraphic turns on detail blocks.
        /// </summary>
        private Nullable<bool> IllustrateInfractionsByDate( DateTime fromDate, DateTime toDate, int pageBottom, bool printing, int ix, bool isCompact, bool includeDayGraphic, ref bool newPage )
        {
            // Sorting happens on every call and changes the shared list in place. A call that
            // resumes at a stored line relies on the sort giving the same order again, so the
            // index still points at the unfinished entry.
            _dRoules.Infringements.Sort(
                delegate( Infringement p, Infringement q )
                {

                    // Primary key is the start time, so the report reads chronologically.
                    if ( p.Start != q.Start )
                    {
                        return p.Start.CompareTo( q.Start );
                    }
                    // Entries with the same start are ordered by infringement number, keeping
                    // kinds that share a start in a fixed order.
                    if ( p.Number != q.Number )
                    {
                        return p.Number.CompareTo( q.Number );
                    }
                    // The final tie-break uses hash codes. Two entries with equal start, equal
                    // number and equal hash compare as 0, and List.Sort does not keep their order.
                    return p.GetHashCode().CompareTo( q.GetHashCode() );
                } );

            // Starting at -1 makes the first drawn entry always count as a new group, so
            // DetailHeaderClear runs before anything is drawn.
            int? _lastInfrigementHead = -1;


            // Every call begins as a fresh page for the title logic, including a call that resumes
            // after a page break.
            newPage = true;
            
            // line is not reset here, so the loop starts where the last call stopped. Returning
            // true inside the loop skips line++, so the same entry is tried again on the next
            // page.
            for ( ; line < _dRoules.Infringements.Count; line++ )
            {
                Infringement infri = _dRoules.Infringements[line];
                // ShowDetail only ever becomes true here. An entry already marked keeps its
                // detail; otherwise it takes includeDayGraphic. For example, with ShowDetail false
                // and includeDayGraphic true the entry gets details, and with ShowDetail true and
                // includeDayGraphic false it keeps them.
                infri.ShowDetail = infri.ShowDetail ? true : includeDayGraphic;
                // Tachograph message entries are never drawn in this section.
                if ( infri.IsInfringementTachoGraphMessage() )
                {
                    continue;
                }
                // Entries outside the requested period are skipped, but ShowDetail may already
                // have been changed above.
                if ( infri.IsInDateRange( fromDate, toDate) == false )
                {
                    continue;
                }

                // skip blind out infris since not printed
                if ( infri.BlindOut == true && printing == true )
                {
                    // Hidden entries still appear on screen and are dropped only from printed
                    // output.
                    continue;
                }

                // The group key is the raw number, except that numbers 50 to 66 and
                // VUDataExportNotCompleted all fall into group 50. For example, entries numbered
                // 52 and 60 in a row share group 50 and do not clear the headers between them.
                int _currentInfrigementHead = (int)infri.Number;
                if ( ( ( (int)infri.Number >= 50 && (int)infri.Number <= 66 ) || infri.Number == InfringementNumber.I68_Tachograph_disk_incorrect ) )
                {
                    _currentInfrigementHead = 50;
                }
                // Headers are cleared only when the group changes, so rows of one group keep
                // sharing the column headers drawn for them.
                if ( _lastInfrigementHead != _currentInfrigementHead )
                {
                    DetailHeaderClear();
                    _lastInfrigementHead = _currentInfrigementHead;
                }

                // Every listed case follows the same pattern: when printing, stop if checkNewPage
                // finds no room, then draw one compact line or a title followed by the Detail
                // method for that kind. Numbers not listed fall to default and draw nothing.
                switch ( infri.Number )
                {

                    case InfringementNumber.I5_Too_many_short_weekly_rests:
                    case InfringementNumber.I6_Daily_rest_insufficient:
                    case InfringementNumber.I9_Rest_too_short:
                        // The page check runs before anything is drawn for the entry, so an entry
                        // that does not fit is left entirely for the next page.
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        // Compact mode draws a single line with no title and no detail table,
                        // whatever the infringement kind.
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            // In full mode the title comes first, through printTitleText, which
                            // also gets newPage, and the detail table is drawn below it.
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailResttimeSingle( infri );
                        }
                        break;

                    case InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests:
                    case InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests:
                    case InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests:
                    case InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailDailyDrivetime( infri );
                        }
                        break;

                    case InfringementNumber.I4_Driving_break_after_driving_not_observed:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailMinorResttime( infri );
                        }
                        break;

                    case InfringementNumber.I7_Too_much_drive_without_pause:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailContinuousDrivetime( infri );
                        }
                        break;

                    case InfringementNumber.I8_Too_much_work_without_pause:
                    case InfringementNumber.I17_Work_pause_30_min_incomplete:
                    case InfringementNumber.I18_Work_pause_45_min_incomplete:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailContinuousWorktime( infri );
                        }
                        break;

                    case InfringementNumber.I10_Exceeded_weekly_drive_time:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailWeeklyDrivetime( infri );
                        }
                        break;

                    case InfringementNumber.I11_Exceeded_double_week_drive_time:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            // For this number the detail layout depends on the law in force: under
                            // Eu and Eu2009 the weekly worktime table is used, under any other law
                            // the two-week drive time table.
                            if ((_dRoules.LawSettings.Law == GaltaFen.DataContract.Infringements.Laws.Eu) || (_dRoules.LawSettings.Law == GaltaFen.DataContract.Infringements.Laws.Eu2009))
                            {
                                DetailWeeklyWorktime( infri );
                            }
                            else
                            {
                                Detail2WeeksDrivetime( infri );
                            }
                        }
                        break;

                    case InfringementNumber.I12_Exceeded_day_or_week_work_time:
                        if (printing == true && checkNewPage(infri, pageBottom, ix, ref newPage, isCompact) == true)
                        {
                            return true;
                        }
                        if (isCompact == true)
                        {
                            IllustrateInfractionsCompactLine(_graph, infri);
                        }
                        else
                        {
                            printTitleText(_graph, infri.Number, ref newPage, null, false);
                            DetailWeeklyWorktime(infri);
                        }
                        break;

                    case InfringementNumber.I13_Exceeded_week_duration:
                        if (printing == true && checkNewPage(infri, pageBottom, ix, ref newPage, isCompact) == true)
                        {
                            return true;
                        }
                        if (isCompact == true)
                        {
                            IllustrateInfractionsCompactLine(_graph, infri);
                        }
                        else
                        {
                            printTitleText(_graph, infri.Number, ref newPage, null, false);
                            DetailWeekDuration(infri);
                        }
                        break;

                    case InfringementNumber.I14_Week_rest_insufficient:
                    case InfringementNumber.I30_Weekly_rest_insufficient:
                    case InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailWeekPause( infri );
                        }
                        break;

                    case InfringementNumber.I15_TEAM_Day_rest_insufficient:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailResttimeTeam( infri );
                        }
                        break;

                    case InfringementNumber.I19_Work_time_in_day_exceeded:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailDailyWorktime( infri );
                        }
                        break;
                    case InfringementNumber.I20_Rest_after_work_day_incomplete:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailDailyResttime( infri );
                        }
                        break;

                    case InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailWeekDurationIP( infri );
                        }
                        break;

                    case InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailWeekPauseIP( infri );
                        }
                        break;
                    case InfringementNumber.I39_Night_drive_exceeded_international_person_transport:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailNightDriveIP( infri );
                        }
                        break;
                    case InfringementNumber.I40_Extended_Night_Bus_Drive_MaxTeamShiftExceeded:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetaiExtendedNightBusDrive_MaxTeamShiftExceeded( infri );
                        }
                        break;
                    case InfringementNumber.I41_Extended_Night_Bus_Drive_MaxDriveTimeExceededForDriver:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailExtendedNightBusDrive_MaxDriveTimeExceededForDriver( infri );
                        }
                        break;
                    case InfringementNumber.I42_Extended_Night_Bus_Drive_VehicleNotOperatedInTeam:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetaiExtendedNightBusDrive_Drive_VehicleNotOperatedInTeam( infri );
                        }
                        break;
                    case InfringementNumber.I29_Drive_pause_insufficient:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailDriveBreakFPersV132( infri );
                        }
                        break;
                    case InfringementNumber.I28_Drive_pauses_insufficient:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailDriveBreakFPersV131( infri );
                        }
                        break;
                    case InfringementNumber.I31_Country_entry_shift_start_missing:
                    case InfringementNumber.I32_Country_entry_shift_end_missing:
                        if (printing == true && checkNewPage(infri, pageBottom, ix, ref newPage, isCompact) == true)
                        {
                            return true;
                        }
                        if (isCompact == true)
                        {
                            IllustrateInfractionsCompactLine(_graph, infri);
                        }
                        else
                        {
                            printTitleText(_graph, infri.Number, ref newPage, null, false);
                            DetailPlaceEntryMissing(infri);
                        }
                        break;
                    case InfringementNumber.I43_Missing_Border_Crossing_Place_Entry:
                        if (printing == true && checkNewPage(infri, pageBottom, ix, ref newPage, isCompact) == true)
                        {
                            return true;
                        }
                        if (isCompact == true)
                        {
                            IllustrateInfractionsCompactLine(_graph, infri);
                        }
                        else
                        {
                            printTitleText(_graph, infri.Number, ref newPage, null, false);
                            DetailBorderCrossingPlaceEntryMissing(infri);
                        }
                        break;
                    case InfringementNumber.I33_Vehicle_check_before_departure_missing:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailCheckVehicleMissing( infri );
                        }
                        break;
                    case InfringementNumber.I34_Manual_tachograph_entry_missing:
                    case InfringementNumber.I35_Manual_tachograph_entry_missing_possible_old_TG_version:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailManualEntryMissing( infri );
                        }
                        break;
                    case InfringementNumber.I24_Country_entry_different_from_gps_position:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailPlaceEntryDifferentFromGps( infri );
                        }
                        break;
                    case InfringementNumber.I36_Night_worktime_exceeded:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailNightWorkTimeIP( infri );
                        }
                        break;
                    case InfringementNumber.I38_Driver_Card_unauthorized_withdrawal_before_the_end_daily_working_period:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailDriverCardUnauthorizedRemoval( infri );
                        }
                        break;
                    case InfringementNumber.I47_Ferry_symbol_entered_too_late:
                        if ( printing == true && checkNewPage( infri, pageBottom, ix, ref newPage, isCompact ) == true )
                        {
                            return true;
                        }
                        if ( isCompact == true )
                        {
                            IllustrateInfractionsCompactLine( _graph, infri );
                        }
                        else
                        {
                            printTitleText( _graph, infri.Number, ref newPage, null, false );
                            DetailFerrySymbolEnteredTooLate( infri );
                        }
                        break;
                    // This group of tachograph data and recording problems all share one detail
                    // layout, DetailTachodiskInfraction.
                    case InfringementNumber.I50_Tachodisk_error_general:
                    case InfringementNumber.I51_Tachodisk_driver_family_name_missing:
                    case InfringementNumber.I52_Tachodisk_driver_first_name_missing:
                    case InfringementNumber.I53_Tachodisk_place_departure_missing_:
                    case InfringementNumber.I54_Tachodisk_arrival_place_missing:
                    case InfringementNumber.I55_Tachodisk_departure_time_missing:
                    case InfringementNumber.I56_Tachodisk_arrival_time_missing:
                    case InfringementNumber.I57_Tachodisk_licence_plate_missing:
                    case InfringementNumber.I58_Tachodisk_end_km_missing:
                    case InfringementNumber.I59_Tachodisk_start_km_missing:
                    case InfringementNumber.I60_Tachodisk_total_km_missing:
                    case InfringementNumber.I61_Tachodisk_damaged:
                    case InfringementNumber.I62_Tachograph_not_used_for_work_and_pause:
                    case InfringementNumber.I63_Tachodisk_used_beyond_allowed_period:
                    case InfringementNumber.I64_Tachodisk_manual_records_in_malfunction_missing:
                    case InfringementNumber.I65_Tachodisk_not_present:
                    case InfringementNumber.I66_Custom_tachodisk_fault:
                    case InfringementNumber.I68_Tachograph_disk_incorrect:
                        if (printing == true && checkNewPage(infri, pageBottom, ix, ref newPage, isCompact) == true)
                        {
                            return true;
                        }
                        if (isCompact == true)
                        {
                            IllustrateInfractionsCompactLine(_graph, infri);
                        }
                        else
                        {
                            printTitleText(_graph, infri.Number, ref newPage, null, false);
                            DetailTachodiskInfraction(infri);
                        }
                        break;
                    case InfringementNumber.I67_Additional_infringement:
                        if (printing == true && checkNewPage(infri, pageBottom, ix, ref newPage, isCompact) == true)
                        {
                            return true;
                        }
                        // The previous entry is taken from the sorted list by index, whether or
                        // not it was drawn, and is null for the first entry.
                        Infringement previousInfri = (line > 0)
                            ? _dRoules.Infringements[line - 1]
                            : null;
                        // This handler also receives the printing and compact flags. A non-null
                        // result, such as a page break, is passed straight back to the caller, and
                        // null means go on with the next entry.
                        var result = IllustrateAdditionalInfringement(infri, previousInfri, pageBottom, ix, ref newPage, printing, isCompact);
                        if (result != null)
                        {
                            return result.Value;
                        }
                        break;
                    // Numbers not handled above still count for the header grouping step, but no
                    // output is drawn for them.
                    default:
                        break;
                }

                // The entry is stored back at its index only when details are on, so the list
                // holds it with the ShowDetail value set above.
                if ( infri.ShowDetail )
                {
                    _dRoules.Infringements[line] = infri;
                }
            }

            // Reached only after every remaining entry has been handled or skipped. Null tells the
            // caller that this section needs no further page.
            return null;
        }


        #endregion Methods 
    }
}
