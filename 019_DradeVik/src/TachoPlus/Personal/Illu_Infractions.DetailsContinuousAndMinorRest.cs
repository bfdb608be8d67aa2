/*
 * Draws the detail rows of a driver infringement report onto the shared _graph surface and moves
 * the shared vertical cursor _zf.Y down after everything it paints. Each Detail method prints its
 * column header once, then one two-line row: marker and key, period start and end, measured
 * values, extra icons from DrawAdditionalData and the fine from paint_Amount. Italian legal lines
 * follow through italienText when requested, and if the infringement asks for detail, _illustrator
 * draws day graphics below it. After those graphics _zf.Y is taken back from _illustrator.pos.Y
 * and the header flag is cleared, so the next row of the same kind repeats its header underneath.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using TachoPlus.Infringements;
using TachoPlus.Properties;
using DradeVik.Tplus.Entities;
using TachoPlus.fleet.Police;
using DradeVik.Resources;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Infringements;
using DradeVik.Tplus.Utils;

namespace TachoPlus.Personal;

public partial class Illu_Infractions
{
	/// <summary>
	/// The header is drawn only while _headerContinuousDrivetime is false, so consecutive rows
	/// share one header until a day graphic breaks the table.
	/// </summary>
	private void DetailContinuousDrivetime (Infringement infri)
	{
		if (!_headerContinuousDrivetime)
		{
			graph_DrawStringL (tab2, TextResources.GetText (3733, "Lenkperiode"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
			graph_DrawStringL (tab2, TextResources.GetText (1641, "Beginn") + " / " + TextResources.GetText (78, "Ende"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab3, TextResources.GetText (1642, "Lenkzeit"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y);
			graph_DrawStringL (tab3, TextResources.GetText (1640, "Std."), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab4, TextResources.GetText (1644, "Überschreitung"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
			graph_DrawStringL (tab4, TextResources.GetText (1640, "Std."), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab5, TextResources.GetText (1643, "Pausenfolge"), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
			graph_DrawStringL (tab5, TextResources.GetText (3734, "Min."), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab10, TextResources.GetText (1934, "Zusatz Info") + ":", _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
			paint_Amount_Header (tab10);
			// The header uses two small-font lines plus 2 px, then a rule, then 3 px before the
			// first row.
			_zf.Y += 2 * _sFont.Height + 2;
			_graph.DrawLine (Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
			_zf.Y += 3;
			_headerContinuousDrivetime = true;
		}
		paint_MarkAndKey (infri);
		// The same DateTime is passed twice so one string shows the short date and the 24-hour
		// time.
		_graph.DrawString (string.Format ("{0:d} {1:HH:mm}", infri.DrivingPeriStart, infri.DrivingPeriStart), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
		_graph.DrawString (string.Format ("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y + _nFont.Height);
		// Overtime goes under the driving time column and InjuryValue under the exceedance column.
		_graph.DrawString (TplusConverter.FormatTimeSpan (infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
		_graph.DrawString (TplusConverter.FormatTimeSpan (infri.InjuryValue, false), _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
		string restText = string.Empty;
		List<TraficActivity> restTimes = infri.restTimes;
		if (restTimes != null)
		{
			// Only the first 19 breaks are stored, and later ones are skipped by continue. The
			// text lists at most five values and appends "..." when a sixth exists. For example,
			// breaks of 10, 20 and 15 minutes give "10, 20, 15", while seven breaks give "a, b, c,
			// d, e, ...".
			int[] breakMinutes = new int[19];
			int count = 0;
			foreach (TraficActivity item in restTimes)
			{
				if (count >= 19)
				{
					continue;
				}
				breakMinutes[count] = (int)item.Duration.TotalMinutes;
				if (count < 5)
				{
					restText = restText + breakMinutes[count] + ", ";
				}
				if (count == 5)
				{
					restText += "...";
				}
				count++;
			}
			// The space is trimmed first and then the comma, which removes the trailing ", "
			// separator; a text ending in "..." is left unchanged.
			restText = restText.TrimEnd (' ').TrimEnd (',');
		}
		_graph.DrawString (restText, _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
		DrawAdditionalData(infri);
		paint_Amount (infri, tab10);
		_zf.Y += 2 * _nFont.Height + 2;
		// Italian text is added only when ExtraText is set and the current language code is
		// exactly "ITA", and 120 is passed as the line width.
		if (ExtraText && TextResources.CurrentLangCode == "ITA")
		{
			italienText (Infractions_Italy.GetCDS_TextLines (infri, 120));
		}
		if (infri.ShowDetail)
		{
			_zf.Y += 10f;
			_illustrator.pos.Y = (int)_zf.Y;
			// Walks backwards from the end day to the period start day inclusive, drawing every
			// day with its notes. Unlike showInfriDetails, this loop has no five-day cap. Notes
			// are looked up with the day converted to UTC through TimeZoneInfo.
			for (DateTime day = infri.End.Date; day >= infri.DrivingPeriStart.Date; day = day.AddDays (-1.0))
			{
				_illustrator.DaysGraphic (_graph, day, _cAnfang, _cEnde, ViewModes.Tachograph, _printing, _dRoules.Events, true);
				_illustrator.IllustrateNotes (_graph, day, _notesHandle.GetNotesOfDay (day.Date.ToUtctime (false, TimeZoneInfo)));
			}
			// The illustrator advanced its own position, so the text cursor resumes 3 px below the
			// last graphic.
			_zf.Y = _illustrator.pos.Y + 3;
			_headerContinuousDrivetime = false;
		}
	}
	/// <summary>
	/// A null first entry means there is no text. Printing stops at the first null, so the array
	/// may be padded with nulls after the real lines. 5 px of spacing follows the block.
	/// </summary>
	private void italienText (string[] tx)
	{
		if (tx [0] == null)
			return;

		foreach (string line in tx) {
			if (line == null) {
				break;
			}
			_graph.DrawString (line, _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
			_zf.Y += _nFont.Height;
		}
		_zf.Y += 5f;
	}
	/// <summary>
	/// Prints the insufficient break row: the break sequence, the valid break, the missing minutes
	/// and the continuous driving with its excess over 4.5 hours.
	/// </summary>
	private void DetailMinorResttime (Infringement infri)
	{
		if (!_headerMinorResttime)
		{
			graph_DrawStringL (tab2, TextResources.GetText (4005, "Pausenzeitraum"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
			graph_DrawStringL (tab2, TextResources.GetText (1641, "Beginn") + " / " + TextResources.GetText (78, "Ende"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab3, TextResources.GetText (1643, "Pausenfolge"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y);
			graph_DrawStringL (tab3, TextResources.GetText (3734, "Min."), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab5, TextResources.GetText (3997, "gültige Pause"), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
			graph_DrawStringL (tab5, TextResources.GetText (3734, "Min."), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab6, TextResources.GetText (3998, "Fehlende Pause"), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y);
			graph_DrawStringL (tab6, TextResources.GetText (3734, "Min."), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab9, TextResources.GetText (3999, "Kontinuierliche Lenkzeit"), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y);
			graph_DrawStringL (tab9, TextResources.GetText (1640, "Std."), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab10, TextResources.GetText (1934, "Zusatz Info") + ":", _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
			paint_Amount_Header (tab10);
			_zf.Y += 2 * _sFont.Height + 2;
			_graph.DrawLine (Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
			_zf.Y += 3;
			_headerMinorResttime = true;
		}
		paint_MarkAndKey (infri);
		_graph.DrawString (string.Format ("{0:d} {1:HH:mm}", infri.DrivingPeriStart, infri.DrivingPeriStart), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
		_graph.DrawString (string.Format ("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y + _nFont.Height);
		string restText = string.Empty;
		// 9999 marks "not set yet" and is replaced by 0 after the loop if still unset.
		int missingFirst = 9999;
		int missingSecond = 9999;
		List<TraficActivity> restTimes = infri.restTimes;
		if (restTimes != null)
		{
			int[] breakMinutes = new int[19];
			int count = 0;
			bool inFirstBreaks = true;
			foreach (TraficActivity item in restTimes)
			{
				if (count >= 19)
				{
					continue;
				}
				breakMinutes[count] = (int)item.Duration.TotalMinutes;
				// missingFirst tracks the smallest shortfall to 15 minutes among the leading short
				// breaks, leaving out the last break. The phase ends at the first break that is 15
				// minutes or longer, or that does not lower the shortfall; a break of 15 or more,
				// or no earlier value, sets it to 0. For breaks of 10, 12, 20 and 25 minutes, the
				// value goes 5, then 3, then 0.
				if (inFirstBreaks && count < infri.restTimes.Count - 1)
				{
					if (breakMinutes[count] < 15 && 15 - breakMinutes[count] < missingFirst)
					{
						missingFirst = 15 - breakMinutes[count];
					}
					else
					{
						inFirstBreaks = false;
						if (missingFirst == 9999 || breakMinutes[count] >= 15)
						{
							missingFirst = 0;
						}
					}
				}
				// missingSecond is the smallest shortfall to 30 minutes among all breaks after the
				// first. In the 10, 12, 20, 25 example this gives 18, then 10, then 5, so the row
				// shows "0 + 5".
				if (count > 0 && breakMinutes[count] < 30 && 30 - breakMinutes[count] < missingSecond)
				{
					missingSecond = 30 - breakMinutes[count];
				}
				// Up to six break values are listed here, one more than in the driving row, with
				// "..." when a seventh exists.
				if (count < 6)
				{
					restText = restText + breakMinutes[count] + ", ";
				}
				if (count == 6)
				{
					restText += "...";
				}
				count++;
			}
			if (missingFirst == 9999)
			{
				missingFirst = 0;
			}
			if (missingSecond == 9999)
			{
				missingSecond = 0;
			}
			restText = restText.TrimEnd (' ').TrimEnd (',');
		}
		_graph.DrawString (restText, _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
		// Overtime is printed in whole minutes as the valid break.
		_graph.DrawString (infri.Overtime.TotalMinutes.ToString (), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
		// A positive sum prints both shortfalls. If both are zero, InjuryValue minutes are printed
		// instead. The "Reihenfolge" text applies only when the sum is not positive and neither
		// value is zero.
		if (missingFirst + missingSecond > 0)
		{
			graph_DrawStringL (tab6, missingFirst + " + " + missingSecond, _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);
		}
		else if (missingFirst == 0 || missingSecond == 0)
		{
			_graph.DrawString (infri.InjuryValue.TotalMinutes.ToString (), _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);
		}
		else
		{
			graph_DrawStringL (tab6, TextResources.GetText (4000, "Reihenfolge"), _nFont, Brushes.Black, _zf.X + tab5 - 10f, _zf.Y);
		}
		// BigPausTime is the continuous driving, and the next line shows its excess over 4.5
		// hours. For example, 5:10 gives a difference of 40 minutes, drawn 25 px left of tab7.
		_graph.DrawString (TplusConverter.FormatTimeSpan (infri.BigPausTime, false), _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);
		_graph.DrawString ("+" + TplusConverter.FormatTimeSpan (infri.BigPausTime - TimeSpan.FromHours (4.5), false), _nFont, Brushes.Black, _zf.X + tab7 - 25f, _zf.Y);
		DrawAdditionalData(infri);
		paint_Amount (infri, tab10);
		_zf.Y += 2 * _nFont.Height + 2;
		if (ExtraText && TextResources.CurrentLangCode == "ITA")
		{
			italienText (Infractions_Italy.GetCDS_TextLines (infri, 120));
		}
		// Day graphics replace the table flow, so the header flag is cleared to repeat the header
		// below them.
		if (infri.ShowDetail)
		{
			showInfriDetails (infri);
			_headerMinorResttime = false;
		}
	}
	/// <summary>
	/// Chooses a day range and draws at most five days, newest first, each followed by a 4 px gap.
	/// If the range spans eight days, only the last five are drawn.
	/// </summary>
	internal void showInfriDetails (Infringement infri)
	{
		_zf.Y += 1f;
		_illustrator.pos.Y = (int)_zf.Y;
		DateTime lastDay = infri.End.Date;
		DateTime firstDay = infri.Start.Date;
		// The two continuous driving kinds start at the driving period start instead of Start.
		if (infri.Number == InfringementNumber.ContinuosDrivingTimeExceededDaily || infri.Number == InfringementNumber.ContinuosDrivingTimeExceededWeekly)
		{
			firstDay = infri.DrivingPeriStart.Date;
		}
		else if (infri.Number == InfringementNumber.I15_TEAM_Day_rest_insufficient || infri.Number == InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests || infri.Number == InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests || infri.Number == InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests || infri.Number == InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law)
		{
			firstDay = infri.PeriStart.Date;
		}
		// Work time overruns end at PeriEnd rather than End.
		if (infri.Number == InfringementNumber.WorkTimeExceeded)
		{
			lastDay = infri.PeriEnd.Date;
		}
		int dayCount = 0;
		// The report setting InfReportDaySummaryOff is passed to every day graphic.
		bool infReportDaySummaryOff = MainProperties.GSetting.PaneOptionsReportLaw.InfReportDaySummaryOff;
		for (DateTime day = lastDay; day >= firstDay; day = day.AddDays (-1.0))
		{
			_illustrator.DaysGraphic (_graph, day, _cAnfang, _cEnde, ViewModes.Tachograph, _printing, _dRoules.Events, infReportDaySummaryOff);
			_illustrator.pos.Y += 4;
			if (++dayCount >= 5)
			{
				break;
			}
		}
		_zf.Y = _illustrator.pos.Y + 2;
	}
	/// <summary>
	/// Prints the working time row with total work, required breaks, actual breaks, short breaks,
	/// extra work and overwork columns.
	/// </summary>
	private void DetailContinuousWorktime (Infringement infri)
	{
		if (!_headerContinuousWorktime)
		{
			graph_DrawStringL (tab2, TextResources.GetText (3924, "Arbeitsperiode"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y);
			graph_DrawStringL (tab2, TextResources.GetText (1641, "Beginn") + " / " + TextResources.GetText (78, "Ende"), _sFont, Brushes.Black, _zf.X + tab1, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab3, TextResources.GetText (3392, "Gesamt Arbeit"), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y);
			graph_DrawStringL (tab3, TextResources.GetText (1640, "Std."), _sFont, Brushes.Black, _zf.X + tab2, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab4, TextResources.GetText (3393, "Soll Pausen"), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y);
			graph_DrawStringL (tab4, TextResources.GetText (1640, "Std."), _sFont, Brushes.Black, _zf.X + tab3, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab5, TextResources.GetText (3394, "Ist Pausen"), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y);
			graph_DrawStringL (tab5, TextResources.GetText (1640, "Std."), _sFont, Brushes.Black, _zf.X + tab4, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab6, TextResources.GetText (3397, "Minderpausen"), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y);
			graph_DrawStringL (tab6, TextResources.GetText (1640, "Std."), _sFont, Brushes.Black, _zf.X + tab5, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab7, TextResources.GetText (3395, "Zus.h. Arbeit"), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y);
			graph_DrawStringL (tab7, TextResources.GetText (1640, "Std."), _sFont, Brushes.Black, _zf.X + tab6, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab8, TextResources.GetText (3398, "Überarbeit"), _sFont, Brushes.Black, _zf.X + tab7, _zf.Y);
			graph_DrawStringL (tab8, TextResources.GetText (1640, "Std."), _sFont, Brushes.Black, _zf.X + tab7, _zf.Y + _sFont.Height);
			graph_DrawStringL (tab10, TextResources.GetText (1934, "Zusatz Info"), _sFont, Brushes.Black, _zf.X + tab9, _zf.Y);
			paint_Amount_Header (tab10);
			_zf.Y += 2 * _sFont.Height + 2;
			_graph.DrawLine (Pens.Black, _zf.X + tab1, _zf.Y, _zf.X + tab11 + 120, _zf.Y);
			_zf.Y += 3;
			_headerContinuousWorktime = true;
		}
		paint_MarkAndKey (infri);
		// Overtime4 always fills the total work column.
		_graph.DrawString (TplusConverter.FormatTimeSpan (infri.Overtime4, false), _nFont, Brushes.Black, _zf.X + tab2, _zf.Y);
		if (infri.Number == InfringementNumber.BreakFollowingOvertime)
		{
			// The required break is 45 minutes when Overtime4 exceeds 9 hours, otherwise 30
			// minutes. Exactly 9:00 gives 30 and 9:30 gives 45. Under the OTHER_EC and OTHER laws,
			// Overtime3 replaces this value.
			TimeSpan requiredBreak = infri.Overtime4.TotalHours > 9.0 ? TimeSpan.FromMinutes (45.0) : TimeSpan.FromMinutes (30.0);
			if (_dRoules.LawSettings.Law == Laws.OTHER_EC || _dRoules.LawSettings.Law == Laws.OTHER)
			{
				requiredBreak = infri.Overtime3;
			}
			_graph.DrawString (string.Format ("{0:d} {1:HH:mm}", infri.Start, infri.Start), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
			_graph.DrawString (string.Format ("{0:d} {1:HH:mm}", infri.End, infri.End), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y + _nFont.Height);
			_graph.DrawString (TplusConverter.FormatTimeSpan (requiredBreak, false), _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
		}
		else
		{
			// Other kinds are cast to InfringementBaseWithFines for their period, and Overtime2
			// becomes the required break.
			_graph.DrawString (string.Format ("{0:d} {1:HH:mm}", infri.PeriStart, infri.PeriStart), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y);
			_graph.DrawString (string.Format ("{0:d} {1:HH:mm}", infri.PeriEnd, infri.PeriEnd), _nFont, Brushes.Black, _zf.X + tab1, _zf.Y + _nFont.Height);
			_graph.DrawString (TplusConverter.FormatTimeSpan (infri.Overtime2, false), _nFont, Brushes.Black, _zf.X + tab3, _zf.Y);
		}
		// Kinds numbered at or above Userdefinded show Overtime as actual breaks and InjuryValue
		// as short breaks.
		if (infri.Number >= InfringementNumber.Userdefinded)
		{
			_graph.DrawString (TplusConverter.FormatTimeSpan (infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
			_graph.DrawString (TplusConverter.FormatTimeSpan (infri.InjuryValue, false), _nFont, Brushes.Black, _zf.X + tab5, _zf.Y);
		}
		if (infri.Number == InfringementNumber.BreakFollowingOvertime)
		{
			// Over is read as minutes, so 20 shows as a 20-minute actual break. Overtime fills
			// extra work and InjuryValue fills overwork.
			_graph.DrawString (TplusConverter.FormatTimeSpan (TimeSpan.FromMinutes(infri.Over), false), _nFont, Brushes.Black, _zf.X + tab4, _zf.Y);
			_graph.DrawString (TplusConverter.FormatTimeSpan (infri.Overtime, false), _nFont, Brushes.Black, _zf.X + tab6, _zf.Y);
			_graph.DrawString (TplusConverter.FormatTimeSpan (infri.InjuryValue, false), _nFont, Brushes.Black, _zf.X + tab7, _zf.Y);
		}
		DrawAdditionalData(infri);
		paint_Amount (infri, tab10);
		// This row advances 3 px after its two lines, 1 px more than the other sections.
		_zf.Y += 2 * _nFont.Height + 3;
		if (ExtraText && TextResources.CurrentLangCode == "ITA")
		{
			italienText (Infractions_Italy.GetCDS_TextLines (infri, 120));
		}
		if (infri.ShowDetail)
		{
			showInfriDetails (infri);
			_headerContinuousWorktime = false;
		}
	}
	/// <summary>
	/// fügt die Bilder wie Fähre oder OutOfScope am Ende einer Zeile im rechten teil ein
	/// </summary>
	/// <param name="iconSpace">Versatz der Bilder nach rechts</param>
	private void DrawAdditionalData(Infringement infri,int iconSpace = 0)
	{
		//zusätzlich auftretende Besonderheiten
		if (infri.OutOfScope)
		{
			// Icons start at tab9 plus the given offset. Each drawn icon shifts the next one 17 px
			// right, so both can appear side by side, out-of-scope first.
			_graph.DrawImage (Resources.ImageLists.OutBegin, _zf.X + tab9+iconSpace, _zf.Y, Resources.ImageLists.OutBegin.Width, Resources.ImageLists.OutBegin.Height);
			iconSpace += 17;
		}
		if (infri.CombinedTrafficFlag)
		{
			// The ferry or train icon takes the first slot when the out-of-scope icon is absent.
			_graph.DrawImage (Resources.ImageLists.Ferry_train, _zf.X + tab9 + iconSpace, _zf.Y, Resources.ImageLists.Ferry_train.Width, Resources.ImageLists.Ferry_train.Height);
			iconSpace += 17;
		}
	}
}
