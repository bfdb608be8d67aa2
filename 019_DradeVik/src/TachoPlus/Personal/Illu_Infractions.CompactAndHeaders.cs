/*
 * Draws parts of the infringement report onto the shared PGraphics `_graph`, using `_zf` as a
 * running cursor whose Y moves down after each finished line. The compact table works in a fixed
 * order: `IllustrateInfractionsCompactInit` measures column tab stops once,
 * `IllustrateInfractionsCompactHeader` draws the column titles, and
 * `IllustrateInfractionsCompactLine` draws one bordered row per infringement. Additional
 * infringements first get titles and an ordering from `OrderAdditionalInfringements`, and are then
 * drawn one by one by `IllustrateAdditionalInfringement`. Before each item, `checkNewPage` decides
 * whether the rest of the page is too short and records where printing should resume. The
 * remaining helpers draw the report title, driver, control period, time zone and police officer
 * lines at the label column or at the value column `tab2H`.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Dradevik.Tplus.Printing;
using DradeVik.Tplus.Common.Infringement;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using DradeVik.Resources;

using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using TachoPlus.SharedControls;
using GaltaFen.DataContract.Infringements;

using TachoPlus.Properties;

namespace TachoPlus.Personal
{
    public partial class Illu_Infractions
    {
        /// <summary>
        /// Reorder the additional Infringements by title and description
        /// </summary>
        /// <param name="additionalInfringementList">Original list</param>
        /// <param name="doSort">dSort: true or false</param>
        private void OrderAdditionalInfringements(List<Infringement> additionalInfringementList, bool doSort = true)
        {
            // Every item gets a title: the one from InfringementAdditional when it has one,
            // otherwise the generic title for its number under the current law settings and
            // tariff. The header grouping in `IllustrateAdditionalInfringement` later compares
            // these titles.
            foreach (var infri in additionalInfringementList)
            {
                var titleAndDescription = InfringementAdditional.GetTitleAndDescription(infri);
                // Item1 of the returned tuple holds the title, and a null or empty value falls
                // back to the generic text.
                if (string.IsNullOrEmpty(titleAndDescription.Item1))
                {
                    infri.AdditionalInfringementTitle = InfractionTexts.TitleText(_dRoules.LawSettings, infri.Number, _dRoules.TarifName, true);
                }
                else
                {
                    infri.AdditionalInfringementTitle = titleAndDescription.Item1;
                }
            }

            // An ordinal comparison orders titles by character code, ignoring culture, so for
            // example an uppercase "Z" sorts before a lowercase "a".
            if (doSort)
            {
                _additionalOrderedInfringements.Sort(delegate(Infringement x, Infringement y)
                                                         {
                                                             return string.Compare(x.AdditionalInfringementTitle, y.AdditionalInfringementTitle, StringComparison.Ordinal);
                                                         });
            }
        }

        /// <summary>
        /// Returns true only when printing and a page break is needed, so the caller can stop and
        /// resume on the next page; otherwise returns null after drawing, and the shown code never
        /// returns false.
        /// </summary>
        private bool? IllustrateAdditionalInfringement(Infringement infri, Infringement infriprevious, int pageBottom, int ix, ref bool newPage, bool printing, bool isCompact)
        {
            // The page check runs before anything is drawn, so an item is never split across a
            // page break.
            if(printing && checkNewPage(infri, pageBottom, ix, ref newPage))
                return true;

            // Compact mode draws only a single table row and skips both the chapter header and the
            // detail block.
            if (isCompact)
            {
                IllustrateInfractionsCompactLine(_graph, infri);
                return null;
            }

            // chapter header
            var bPrintHeader = true;
            _headerAdditionalInfractionDone = false;
            // Consecutive Infringement_67 items with the same title share one header. For example,
            // if two sorted items both have title "A", the second sets `bPrintHeader` to false and
            // `_headerAdditionalInfractionDone` to true. This only groups items that are next to
            // each other, so it depends on the title ordering.
            if (infriprevious != null && infriprevious.Number == InfringementNumber.I67_Additional_infringement && infriprevious.AdditionalInfringementTitle.Equals(infri.AdditionalInfringementTitle))
            {
                bPrintHeader = false;
                _headerAdditionalInfractionDone = true;
            }

            if (bPrintHeader)
            {
                printTitleText(_graph, infri.Number, ref newPage, infri.AdditionalInfringementTitle, true);
            }
            DetailAdditionalInfraction(infri);

            return null;
        }

        #region Compact section

        /// <summary>
        /// Builds the tab stops only once; later calls return at once. The header and row methods
        /// read `_illustrateCompactTabs`, so this must run before they do.
        /// </summary>
        private void IllustrateInfractionsCompactInit()
        {
            if (_illustrateCompactTabs != null)
            {
                return;
            }
            _illustrateCompactTabs = new IllustrateTabs(_nFont);
            // Each column width comes from measuring a sample string with `_nFont` on `_graph`, so
            // the columns follow the font and the scale of the graphics.
            _illustrateCompactTabs.SetTabSize(1, "31.01.2000 23:59 ", _graph);
            _illustrateCompactTabs.SetTabSize(2, "31.01.2000 23:59 ", _graph);
            _illustrateCompactTabs.SetTabSize(3, "XXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXXX  ", _graph);
            _illustrateCompactTabs.SetTabSize(4, " 88:88  ", _graph);
            _illustrateCompactTabs.SetTabSize(5, " 88:88", _graph);
            _illustrateCompactTabs.SetTabSize(6, " XXXX ", _graph);
        }

        /// <summary>
        /// Moves the cursor down by one bold line plus spacing, draws the five column titles at X
        /// and at tab stops 1 to 5, then moves below the header row.
        /// </summary>
        private void IllustrateInfractionsCompactHeader()
        {
            IllustrateInfractionsCompactInit();
            var font = _bFont;
            _zf.Y += font.Height + 2 * _scaleFactor;
            _graph.DrawString(TextResources.GetText(1641,"Beginn"), font, Brushes.Black, _zf);
            _graph.DrawString(TextResources.GetText(78, "Ende"), font, Brushes.Black, _zf.X + _illustrateCompactTabs.GetTabSize(1), _zf.Y);
            _graph.DrawString(TextResources.GetText(1989, "Bezeichnung"), font, Brushes.Black, _zf.X + _illustrateCompactTabs.GetTabSize(2), _zf.Y);
            _graph.DrawString(TextResources.GetText(165, "Dauer"), font, Brushes.Black, _zf.X + _illustrateCompactTabs.GetTabSize(3), _zf.Y);
            _graph.DrawString(TextResources.GetText(7082, "Norm"), font, Brushes.Black, _zf.X + _illustrateCompactTabs.GetTabSize(4), _zf.Y);
            _graph.DrawString(TextResources.GetText(7075, "Abw."), font, Brushes.Black, _zf.X + _illustrateCompactTabs.GetTabSize(5), _zf.Y);
            _zf.Y += font.Height + 3 * _scaleFactor;
        }

    

        /// <summary>
        /// Items marked BlindOut draw nothing and leave the cursor where it is.
        /// </summary>
        private void IllustrateInfractionsCompactLine(PGraphics graph, Infringement infri)
        {
			if(infri.BlindOut)
				return;
			// Because && binds tighter than ||, numbers 50 to 66 and also 68 all map to
			// Infringement_50. For example, Infringement_55 uses the Infringement_50 title.
			var infringementNumberToUse = infri.Number >= InfringementNumber.I50_Tachodisk_error_general && infri.Number <= InfringementNumber.I66_Custom_tachodisk_fault ||
			                    infri.Number == InfringementNumber.I68_Tachograph_disk_incorrect
				? InfringementNumber.I50_Tachodisk_error_general
				: infri.Number;
	        var startDateTime = infri.GetStartDateTime();
			// A missing start prints blanks. The format string has a leading space, which shifts
			// the date slightly right of the column edge.
			var text = startDateTime.HasValue?string.Format("{0: dd.MM.yyyy HH:mm}",startDateTime.Value):"  ";
            graph.DrawString(text, _illustrateCompactTabs.FontForLine, new SolidBrush(Color.FromArgb(85, 85, 85)), _zf.X, _zf.Y);
	        var endDateTime = infri.GetEndDateTime();
            // The end is shown only when it differs from the start. For example, a 12:00 to 12:00
            // item leaves the end column empty.
            text = endDateTime.HasValue && (startDateTime.Value != endDateTime.Value) ? string.Format("{0: dd.MM.yyyy HH:mm}", endDateTime.Value) : "  ";
            graph.DrawString(text, _illustrateCompactTabs.FontForLine, new SolidBrush(Color.FromArgb(85, 85, 85)), _zf.X + _illustrateCompactTabs.GetTabSize(1), _zf.Y);

            // True only when both the compact-view article option and the global article option
            // are off.
            var showInfringementArticle = (!ShowInfringementArticleInCompactView && !MainProperties.GSetting.InstantViewOptions.Article_infraction);
            string infrText;
            switch (infri.Number)
            {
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
                    // The grouped numbers share the Infringement_50 title, followed by a second
                    // line of fault text. That extra line makes the measured row taller.
                    infrText = TitleText(InfringementNumber.I50_Tachodisk_error_general, showInfringementArticle);
                    infrText += "\n" + InfractionTexts.TachodiskFaultTexts(infri);
                    break;

                // Uses the item's own additional title, with the same generic fallback as
                // `OrderAdditionalInfringements`.
                case InfringementNumber.I67_Additional_infringement:
                    infrText = InfringementAdditional.GetTitleAndDescription(infri).Item1;
                    if (string.IsNullOrEmpty(infrText))
                    {
                        infrText = InfractionTexts.TitleText(_dRoules.LawSettings, infri.Number, _dRoules.TarifName, true);
                    }
                    break;
                default:
                    infrText = TitleText(infringementNumberToUse, showInfringementArticle);
                    break;
            }
            // Tab sizes are column positions, so the description column lies between tab 2 and tab
            // 3. The text wraps inside that column, and its measured height sets the row height.
            var column3Width = _illustrateCompactTabs.GetTabSize(3) - _illustrateCompactTabs.GetTabSize(2);
            var size = _graph.MeasureString(infrText, _illustrateCompactTabs.FontForLine, column3Width);
            var height = size.Height;
            // Infringement_04 always gets at least two text lines, because a second set of values
            // is drawn one line lower in the duration, norm and deviation columns.
            if (infri.Number == InfringementNumber.I4_Driving_break_after_driving_not_observed && height < 2 * _illustrateCompactTabs.FontForLine.Height)
            {
                height = 2*_illustrateCompactTabs.FontForLine.Height;
            }
            var descriptionRect = new Rectangle((int)_zf.X + _illustrateCompactTabs.GetTabSize(2), (int)_zf.Y, column3Width, (int)height);
            _graph.DrawString(infrText, _illustrateCompactTabs.FontForLine, new SolidBrush(Color.FromArgb(85, 85, 85)), descriptionRect);

            // Duration column: shows Overtime when it is positive, otherwise stays empty.
            var dText = string.Empty;
            if (infri.Overtime > TimeSpan.Zero)
                dText = infri.Overtime.FormatTimeSpan();

            // For Infringement_14 with an Overtime2 of exactly 24 hours, the duration becomes a
            // count: "1 x 24" when CountOcurrences is 1, otherwise "0 x 24".
            if (infri.Number == InfringementNumber.I14_Week_rest_insufficient)
            {
                if (infri.Overtime2.TotalHours == 24)
                {
                    if (infri.CountOcurrences == 1)
                    {
                        dText = "1 x 24";
                    }
                    else
                    {
                        dText = "0 x 24";
                    }
                }
            }

            // For Infringement_37 the duration is 90 hours minus Overtime3. For example, an
            // Overtime3 of 80 hours shows as 10 hours.
            if (infri.Number == InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient)
            {
                dText = (TimeSpan.FromHours(90) - infri.Overtime3).FormatTimeSpan();
            }

            graph.DrawString(dText, _illustrateCompactTabs.FontForLine, new SolidBrush(Color.FromArgb(85, 85, 85)), _zf.X + _illustrateCompactTabs.GetTabSize(3), _zf.Y);

            // Second line for Infringement_04: BigPausTime, drawn under the first duration.
            if (infri.Number == InfringementNumber.I4_Driving_break_after_driving_not_observed)
            {
                dText = infri.BigPausTime.FormatTimeSpan();
                graph.DrawString(dText, _illustrateCompactTabs.FontForLine, new SolidBrush(Color.FromArgb(85, 85, 85)), _zf.X + _illustrateCompactTabs.GetTabSize(3), _zf.Y + _illustrateCompactTabs.FontForLine.Height);
            }

            // The norm text comes from InfractionTexts for the current law settings; the cases
            // below then override it for specific numbers.
            var noAb = InfractionTexts.GetInfringementNormTime(infri, _dRoules.LawSettings);
            if (infri.Number == InfringementNumber.I14_Week_rest_insufficient)
            {
                if (infri.Overtime2.TotalHours == 24)
                {
                    noAb = "2 x 24";
                }
            }
            if (infri.Number == InfringementNumber.I30_Weekly_rest_insufficient)
            {
                // Applies only under Law_Italy_4, when Overtime2 is exactly 24 hours and Overtime
                // is larger than it.
                if (infri.Overtime2.TotalHours == 24 && infri.Overtime > infri.Overtime2 && _dRoules.LawSettings.Law == Laws.CH_ARV1_2011)
                {
                    noAb = "45:00";
                }
            }

          

            if (infri.Number == InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient)
            {
                noAb = "2 x 45";
            }

            graph.DrawString(noAb, _illustrateCompactTabs.FontForLine, new SolidBrush(Color.FromArgb(85, 85, 85)), _zf.X + _illustrateCompactTabs.GetTabSize(4), _zf.Y);

            // The fixed second-line norm "04:30" is the same 4.5 hours that is subtracted for the
            // deviation below.
            if (infri.Number == InfringementNumber.I4_Driving_break_after_driving_not_observed)
            {
                graph.DrawString(@"04:30", _illustrateCompactTabs.FontForLine, new SolidBrush(Color.FromArgb(85, 85, 85)), _zf.X + _illustrateCompactTabs.GetTabSize(4), _zf.Y + _illustrateCompactTabs.FontForLine.Height);
            }

            // Deviation column: shows InjuryValue when it is positive, otherwise stays empty.
            dText = string.Empty;
            if (infri.InjuryValue > TimeSpan.Zero)
                dText = infri.InjuryValue.FormatTimeSpan();

            // For Infringement_14 with an Overtime2 of 24 hours: "1 x 24" when the count is 1,
            // otherwise "2 x 24".
            if (infri.Number == InfringementNumber.I14_Week_rest_insufficient)
            {
                if (infri.Overtime2.TotalHours == 24)
                {
                    if (infri.CountOcurrences == 1)
                    {
                        dText = "1 x 24";
                    }
                    else
                    {
                        dText = "2 x 24";
                    }
                }
            }

            graph.DrawString(dText, _illustrateCompactTabs.FontForLine, new SolidBrush(Color.FromArgb(85, 85, 85)), _zf.X + _illustrateCompactTabs.GetTabSize(5), _zf.Y);
            if (infri.Number == InfringementNumber.I4_Driving_break_after_driving_not_observed)
            {
                // Deviation is BigPausTime minus 4:30. For example, 5:15 gives 0:45. A value below
                // 4:30 gives a negative span.
                dText = (infri.BigPausTime - TimeSpan.FromHours(4.5)).FormatTimeSpan();
                graph.DrawString(dText, _illustrateCompactTabs.FontForLine, new SolidBrush(Color.FromArgb(85, 85, 85)), _zf.X + _illustrateCompactTabs.GetTabSize(5), _zf.Y + _illustrateCompactTabs.FontForLine.Height);
            }

            // Tab 6 is the right edge of the whole row, so the border spans every column. It
            // starts one unit above Y, and the cursor then moves by the same height, so the
            // borders of neighbouring rows touch.
            _graph.DrawRectangle(Pens.Black, _zf.X, _zf.Y - 1, _illustrateCompactTabs.GetTabSize(6), height + 3 * _scaleFactor);
            _zf.Y += height + 3 * _scaleFactor;
        }

        #region SeverityClassSummary
        /// <summary>
        /// The count is right-aligned so that its right edge sits at X+30, and the class text
        /// starts at X+40; afterwards the cursor moves down one bold line.
        /// </summary>
        private void DrawSeverityClassSummaryLine(string severityClassText, int total)
        {
            var numberText = StringUtils.GetValueStringNo0(total);

            _graph.DrawString(numberText, _bFont, Brushes.Black, _zf.X + 30 - _graph.MeasureString(numberText, _bFont).Width, _zf.Y);
            _graph.DrawString(severityClassText, _bFont, Brushes.Black, _zf.X + 40, _zf.Y);
            _zf.Y += _bFont.Height;
        }


        #endregion

        #endregion


        /// <summary>
        /// The department line is drawn only when the department is non-empty. Semicolons become
        /// spaces and line breaks become ", ". "\r\n" is replaced first, so "A\r\nB" becomes "A, B"
        /// instead of getting two commas.
        /// </summary>
        private void DrawPoliceOfficerInfo(PGraphics graph, PoliceCheckPerson police)
        {
            var firstPart = "";
            var info = "";
            if (!string.IsNullOrEmpty(police.Department))
            {
                firstPart += police.Department.Replace(';', ' ');
            }
            if (firstPart != "")
            {
                firstPart = firstPart.Replace("\r\n", ", ").Replace("\r", ", ").Replace("\n", ", ");
                graph.DrawString(TextResources.GetText(3777, "Dienststelle") + ":", _nFont, Brushes.Black, _zf.X, _zf.Y);
                graph.DrawString(firstPart, _bFont, Brushes.Black, _zf.X + tab2H, _zf.Y);
                _zf.Y += _nFont.Height;
            }

            // The label gains " / ID" only when an ID exists, and the value joins name and ID with
            // " / " in the same order. If there is neither a name nor an ID, the line is skipped.
            firstPart = TextResources.GetText(3985, "Sachbearbeiter");
            if (police.Name != "" || police.Firstname != "")
            {
                info += police.Firstname + " " + police.Name;
            }

            if (police.IdNumber != "")
            {
                firstPart += (" / " + TextResources.GetText(4668, "ID"));
                if (info != "")
                {
                    info += " / ";
                }
                info += police.IdNumber;
            }
            firstPart += ":";

            if (info != "")
            {
                graph.DrawString(firstPart, _nFont, Brushes.Black, _zf.X, _zf.Y);
                graph.DrawString(info, _bFont, Brushes.Black, _zf.X + tab2H, _zf.Y);
                _zf.Y += _nFont.Height;
            }

        }

        private void DrawHeaderForPolice(PGraphics graph)
        {
        }

        /// <summary>
        /// Returns a label and a value that are built in parallel. The birth-date and country parts
        /// are added to both only when present, and DateTime.MinValue means there is no birth date.
        /// For example, a driver with a birth date and no country gives the label "Fahrer,
        /// Geburtsdatum" and the value "name surname (short date)".
        /// </summary>
        private (string, string) GetDriverNameDateBirth(PoliceInfringementExport policeInfringementExport)
        {
            var firstPart = TextResources.GetText(879, "Fahrer");
            var infoNameBirthday = policeInfringementExport.driver_name + " " + policeInfringementExport.driver_surname; ;
            if (policeInfringementExport.driver_dateofbirth != DateTime.MinValue)
            {
                firstPart += (", " + TextResources.GetText(1266, "Geburtsdatum"));
                infoNameBirthday += $" ({policeInfringementExport.driver_dateofbirth:d})";
            }
            if (policeInfringementExport.driver_country != "")
            {
                infoNameBirthday += (", (" + policeInfringementExport.driver_country + ") ");
                firstPart += (", " + TextResources.GetText(2060, "Land"));
            }

            return (firstPart, infoNameBirthday);
        }
        
        /// <summary>
        /// The space reserved above pageBottom is 80, or 40 in compact mode. A detailed non-compact
        /// item adds 111 per calendar day it covers, capped at 5 days. For example, an item from
        /// Monday to Wednesday covers 3 days and reserves 80 + 333 = 413.
        /// </summary>
        internal bool checkNewPage(Infringement infri, int pageBottom, int ix, ref bool newPage, bool isCompact = false)
        {
            var extraLines = 80;
            if (isCompact)
            {
                extraLines = 40;
            }

            if (infri.ShowDetail && !isCompact)
            {
                var newDayShift = (int)((infri.End.Date - infri.Start.Date).TotalDays + 1);
                if (infri.Number == InfringementNumber.I6_Daily_rest_insufficient ||
                    infri.Number == InfringementNumber.I15_TEAM_Day_rest_insufficient)
                {
                    // Infringement_06 and Infringement_15 count their days from PeriStart and
                    // PeriEnd instead of Start and End.
                    newDayShift = (int)((infri.PeriEnd.Date - infri.PeriStart.Date).TotalDays + 1);
                }
                if (newDayShift > 5) { newDayShift = 5; }

                extraLines += newDayShift * (111);
            }

            // A break happens only when the cursor is inside the reserved space and Y is above
            // 200, so a cursor near the top of a page never triggers another break, even for a
            // very tall item.
            if (_zf.Y > pageBottom - extraLines && _zf.Y > 200)
            {
                // new page to begin
                currentSection = ix;
                DetailHeaderClear();
                newPage = true;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Insert header lint shared between compact and normal infringement report.
        /// </summary>
        /// <returns>Height of title when it spans to more that one line</returns>
        /// <remarks>Returning a float you have the oportunity to adjust the tab size if needed</remarks>
        /// <remarks>Every header line is one less line that can be printed in the actual page</remarks>
        private float DrawHeaderInfringements(PGraphics graph, bool isDeselected)
        {
            // Draws the report title. A normal report uses the standard title and passes the
            // tariff name only when `_countryId` is above None. A deselected report builds a title
            // for unpenalised infringements under the law text, with the fine title added when a
            // country is set. The text wraps within `_zf.Size`, and its measured height is
            // returned because the cursor is not moved here.
            string titlestr;
            Brush brshBlueForTitle;
            if (!isDeselected)
            {
                titlestr = InfringementIllustrated.GetInfringementReportTitle(_dRoules.LawSettings.Law,
                    _countryId > InfringementCountry.None ? _dRoules.TarifName : null, MainProperties.GSetting);
                brshBlueForTitle = new SolidBrush(Color.FromArgb(85, 85, 85));
            }
            else
            {
                var lawText = LawSelection.GetLawText(_dRoules.LawSettings.Law, MainProperties.GSetting);

                brshBlueForTitle = Brushes.Black;
                if (_countryId > InfringementCountry.None)
                    titlestr = TextResources.GetText(5869, "Nicht geahndete") + " " + TextResources.GetText(1621,"Übertretungen nach") + " " + lawText + " " + TextResources.GetText(2239, "mit Bußgeld für") + " " + _dRoules.InfringementReportTitle;                    
                else
                    titlestr = TextResources.GetText(5869, "Nicht geahndete") + " " + TextResources.GetText(1621, "Übertretungen nach") + " " + lawText;

            }

            var size = graph.MeasureString(titlestr, _tFont, _zf.Size);
            graph.DrawString(titlestr, _tFont, brshBlueForTitle, _zf);

            return size.Height;
        }

        private void DrawHeaderDriverInfoLine(PGraphics graph)
        {
            // DriverLine
            graph.DrawString(TextResources.GetText(879, "Fahrer") + ":", _nFont, Brushes.Black, _zf);
            // Prefers the card label over the card name, then appends the card ident number in
            // brackets, and the valid-until date only when one is set.
            var cardInfo = !string.IsNullOrEmpty(_illustrator.CardLabel) ? _illustrator.CardLabel : _illustrator.CardName;
            var valid = (_illustrator.CardValidUntil != DateTime.MinValue) ? TextResources.GetText(5095, "Gültig bis: {0}", _illustrator.CardValidUntil.Date.ToShortDateString()) : "";
            cardInfo = cardInfo + " (" + _illustrator.CardIdentNb + ") " + valid;
            graph.DrawString(cardInfo, _bFont, Brushes.Black, _zf.X + tab2H, _zf.Y);
        }

        private void DrawHeaderKontrolbereichLine(PGraphics graph, DateTime fromDate, DateTime toDate)
        {
            // Kontrollbereich

            if (_dRoules.DriverSelfdriverDetected || _dRoules._driver_is_selfdriver)
            {
                // The status line appears only for a detected or flagged self-driver, and the two
                // Swiss laws below replace its text. The control-period line after it uses long
                // dates and does not move the cursor.
                graph.DrawString(TextResources.GetText(7056, "Arbeitsrecht Status") + ":", _nFont, Brushes.Black, _zf);


                var sInfo = _dRoules.DriverSelfdriverDetected
                 ? TextResources.GetText(6933, "Lenkt ausschliesslich im Ausland immatrikulierte Fahrzeuge")
                 + " " + TextResources.GetText(7857, "(Art. 3 Abs.3 ARV 1)")
                 : TextResources.GetText(7057, "Arbeitsrechtliche Vorschriften werden nicht geprüft")
                 + " " + TextResources.GetText(7857, "(Art. 3 Abs.3 ARV 1)");

             
                if (       _dRoules.LawSettings.Law == Laws.CH_ARV2_98
                        || _dRoules.LawSettings.Law == Laws.CH_ARV2_98_100pTaxi)
                {
                    sInfo =  TextResources.GetText(8117, "Selbständigerwerbender Führer gemäß Art. 2 ARV 2");
                }


                graph.DrawString(sInfo, _bFont, Brushes.Black, _zf.X + tab2H, _zf.Y);
                _zf.Y += _nFont.Height;
            }


            graph.DrawString(TextResources.GetText(3993, "Kontrollbereich") + ":", _nFont, Brushes.Black, _zf);
            
            graph.DrawString($"{fromDate:D} {TextResources.GetText(252, "bis")} {toDate:D}", _bFont, Brushes.Black, _zf.X + tab2H, _zf.Y);
        }

        private void DrawHeaderTimeZoneLine(PGraphics graph)
        {
            // TimeZone-Info if exists.
            graph.DrawString(Illustrator.GetTimeZoneText(TimeZoneInfo), _bFont, Brushes.Black, (int)(_zf.X + tab2H), _zf.Y);
        }
    }
}
