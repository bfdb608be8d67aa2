/*
 * Draws the report of infringements that were excluded from the evaluation onto a PGraphics
 * surface, moving the shared cursor _zf down the page as it goes. Illustrate_deselected is the
 * entry point. On the first call of a run (currentSection == 1) it draws the headers and the
 * overview with counts and fines. It then draws the details, either as one list in date order or
 * grouped by the order in InfringementSorting. When printing and the page is full it returns true
 * and keeps currentSection and line, so the next call resumes where this one stopped.
 * printTitleText draws each group heading once per group or page and registers the clickable spots
 * for it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using DradeVik.Tplus;

namespace TachoPlus.Personal;

public partial class Illu_Infractions
{
	/// <summary>
	/// Draws the overview headings: the count column at tab7 - 10, the optional severity-class
	/// labels, and then fine headings at tab10 chosen by _countryId. Every branch ends one _bFont
	/// line below the row it started on, and the caller adds its own gap after that.
	/// </summary>
	private void DrawHeaderOverview(Dradevik.Tplus.Printing.PGraphics graph, bool showSevertyClass)
	{
		graph.DrawString(DradeVik.Resources.TextResources.GetText(1623, "Übersicht") + ":", _b2Font, Brushes.Black, _zf);
		// Kept so the fine headings can go back up and start on the same row as the count heading.
		float headerTop = _zf.Y;
		float columnX = _zf.X + tab7 - 10f;
		string countHeader = DradeVik.Resources.TextResources.GetText(5281, "Anzahl");
		if (showSevertyClass)
		{
			countHeader = countHeader + "  " + DradeVik.Resources.TextResources.GetText(6934, "VO 403/2016");
		}
		graph.DrawString(countHeader, _bFont, Brushes.Black, columnX, _zf.Y);
		_zf.Y += _bFont.Height;
		graph.DrawString(DradeVik.Resources.TextResources.GetText(93, "Total"), _bFont, Brushes.Black, columnX, _zf.Y);
		if (showSevertyClass)
		{
			// Padding with three spaces and then taking three characters makes every label exactly
			// three characters wide. A two-letter text gains a trailing space and a longer one is
			// cut. The fixed offsets 68, 105, 142 and 175 set the columns.
			graph.DrawString((DradeVik.Resources.TextResources.GetText(6963, "MSI") + "   ").Substring(0, 3), _bFont, Brushes.Black, columnX + 68f, _zf.Y);
			graph.DrawString((DradeVik.Resources.TextResources.GetText(6962, "VSI") + "   ").Substring(0, 3), _bFont, Brushes.Black, columnX + 105f, _zf.Y);
			graph.DrawString((DradeVik.Resources.TextResources.GetText(6961, "SI") + "   ").Substring(0, 3), _bFont, Brushes.Black, columnX + 142f, _zf.Y);
			graph.DrawString((DradeVik.Resources.TextResources.GetText(6960, "MI") + "   ").Substring(0, 3), _bFont, Brushes.Black, columnX + 175f, _zf.Y);
		}
		if ((int)_countryId > 0)
		{
			// Returns to the first heading row so the fine column lines up beside the count column
			// instead of below it.
			_zf.Y = headerTop;
			if ((int)_countryId == 1)
			{
				graph.DrawString(DradeVik.Resources.TextResources.GetText(3726, "Bußgeld") + " " + ((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).LawSettings.CurrentInfringementDefinition.GetCurrency(), _bFont, Brushes.Black, _zf.X + tab10, _zf.Y);
				_zf.Y += _bFont.Height;
				string driverText = DradeVik.Resources.TextResources.GetText(879, "Fahrer");
				// The width of the driver label is measured so the company label starts right
				// where it ends.
				SizeF driverSize = graph.MeasureString(driverText, _bFont);
				graph.DrawString(driverText, _bFont, Brushes.Black, _zf.X + tab10, _zf.Y);
				graph.DrawString(DradeVik.Resources.TextResources.GetText(2117, "Unternehmen"), _bFont, Brushes.Black, _zf.X + tab10 + driverSize.Width, _zf.Y);
			}
			else if ((int)_countryId == 13 || (int)_countryId == 14)
			{
				graph.DrawString(DradeVik.Resources.TextResources.GetText(3726, "Bußgeld") + " " + ((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).LawSettings.CurrentInfringementDefinition.GetCurrency(), _bFont, Brushes.Black, _zf.X + tab10, _zf.Y);
				_zf.Y += _bFont.Height;
				string fineHeader = DradeVik.Resources.TextResources.GetText(3492, "Minimum");
				// These headings are right-aligned so their text ends at tab10 + 50 and tab10 +
				// 130, the same right edges used for the amounts drawn in Illustrate_deselected.
				graph.DrawString(fineHeader, _bFont, Brushes.Black, _zf.X + tab10 + 50f - graph.MeasureString(fineHeader, _bFont).Width, _zf.Y);
				fineHeader = DradeVik.Resources.TextResources.GetText(3493, "Maximum");
				graph.DrawString(fineHeader, _bFont, Brushes.Black, _zf.X + tab10 + 130f - graph.MeasureString(fineHeader, _bFont).Width, _zf.Y);
			}
			else
			{
				graph.DrawString(DradeVik.Resources.TextResources.GetText(3726, "Bußgeld") + " " + ((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).LawSettings.CurrentInfringementDefinition.GetCurrency(), _bFont, Brushes.Black, _zf.X + tab10, _zf.Y);
				_zf.Y += _bFont.Height;
			}
		}
	}

	/// <summary>
	/// Draws one page of the excluded-infringement report. It returns true when printing has filled
	/// the page and must be called again, and false once everything is drawn, after which its state
	/// is reset. On screen (printing false) no page-break check runs, so a single call draws
	/// everything.
	/// </summary>
	internal bool Illustrate_deselected(Dradevik.Tplus.Printing.PGraphics graph, DateTime fromDate, DateTime toDate, DateTime cAnfang, DateTime cEnde, bool printing, int pageBottom)
	{
		_printing = printing;
		bool newPage = true;
		NumberFormatInfo numberFormatInfo = new NumberFormatInfo();
		numberFormatInfo.CurrencyDecimalDigits = 0;
		numberFormatInfo.CurrencyGroupSeparator = ".";
		_cAnfang = cAnfang;
		_cEnde = cEnde;
		_graph = graph;
		// The cursor starts from the illustrator's position and is written back to it only after a
		// full run.
		_zf = _illustrator.pos;
		// With no rules nothing is drawn, and the method returns true without resetting
		// currentSection.
		if (_dRoules == null)
		{
			return true;
		}
		((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_illustrator.Rules).Infringements = ((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).Infringements;
		// Stays true while pages remain; it is cleared only after the final page.
		_deselected = true;
		// currentSection == 1 marks the first call of a run. Headers and the overview are drawn
		// only then, and later page calls go straight to the details.
		if (currentSection == 1)
		{
			_zf.Y += 10f;
			float headerHeight = DrawHeaderInfringements(graph, true);
			_zf.Y += headerHeight + 10f * _scaleFactor;
			if (!TachoPlus.Licensing.LicenceFlags.IsPoliceControl || _addData == null)
			{
				DrawHeaderDriverInfoLine(graph);
				_zf.Y += _nFont.Height;
			}
			DrawHeaderKontrolbereichLine(graph, fromDate, toDate);
			_zf.Y += _nFont.Height;
			DrawHeaderTimeZoneLine(graph);
			// The cast drops the fraction: for example a height of 14.6 plus 5 gives 19.6, so the
			// cursor moves 19.
			_zf.Y += (int)((float)_bFont.GetHeight() + 5f);
			DrawHeaderOverview(graph, showSevertyClass: false);
			_zf.Y += 1.2f * _b2Font.Height;
		}
		// Clears the detail column header state so the detail renderers start fresh on this page.
		DetailHeaderClear();
		DradeVik.Tplus.Common.Infringement.InfringementCountry country_idx = (DradeVik.Tplus.Common.Infringement.InfringementCountry)TachoPlus.Properties.MainProperties.GSetting.PaneInfringements.Country_idx;
		// Counts and minimum/maximum amounts per infringement number are recalculated on every
		// call from the settings country index, the tariff and the date range. Note that
		// country_idx decides whether amounts are shown, while _countryId decides whether the
		// maximum column appears.
		TachoPlus.Infringements.InfringementCollectionTotals infringementCollectionTotals = new TachoPlus.Infringements.FinesCalculation(country_idx).FineAmountDeselected(((Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).Infringements, ((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).LawSettings.TariffName, fromDate, toDate);
		// The entries of this array serve as indexes into ArticleCount, ArticleCountWB and
		// Amounts, and are also cast to infringement numbers.
		int[] infringementCollectionOrder = TachoPlus.Infringements.InfringementSorting.InfringementCollectionOrder;
		if (currentSection == 1)
		{
			// i starts at currentSection, which is 1 here, so entry 0 of the order is never listed
			// in the overview.
			for (int i = currentSection; i < infringementCollectionOrder.Length; i++)
			{
				if (infringementCollectionTotals.ArticleCount[infringementCollectionOrder[i]] <= 0)
				{
					continue;
				}
				int articleCount = infringementCollectionTotals.ArticleCount[infringementCollectionOrder[i]];
				graph.DrawString(this.TitleText((GaltaFen.DataContract.Infringements.InfringementNumber)infringementCollectionOrder[i]), _nFont, Brushes.Black, _zf);
				// For number 16 a yes text is shown in place of the count.
				if (infringementCollectionOrder[i] == 16)
				{
					graph.DrawString(DradeVik.Resources.TextResources.GetText(2196, "Yes"), _bFont, Brushes.Black, _zf.X + tab7 + 20f, _zf.Y);
				}
				else
				{
					graph.DrawString(DradeVik.Resources.TextResources.GetText(1624, "Anzahl: {0}", articleCount), _bFont, Brushes.Black, _zf.X + tab7 + 20f, _zf.Y);
				}
				if ((int)country_idx > 0)
				{
					string amountText = FormatAmount(infringementCollectionTotals.Amounts[infringementCollectionOrder[i]].Min);
					// Right-aligned so the text ends at tab10 + 50; the Y position is truncated to
					// a whole number.
					graph.DrawString(amountText, _bFont, Brushes.Black, _zf.X + tab10 + 50f - graph.MeasureString(amountText, _bFont).Width, (int)_zf.Y);
					// A maximum is added only for _countryId 1 and only when it differs from the
					// minimum. For example, min 100 and max 250 shows both values, while min 100
					// and max 100 shows only 100.
					if ((int)_countryId == 1 && infringementCollectionTotals.Amounts[infringementCollectionOrder[i]].Min != infringementCollectionTotals.Amounts[infringementCollectionOrder[i]].Max)
					{
						amountText = FormatAmount(infringementCollectionTotals.Amounts[infringementCollectionOrder[i]].Max);
						graph.DrawString(amountText, _bFont, Brushes.Black, _zf.X + tab10 + 130f - graph.MeasureString(amountText, _bFont).Width, _zf.Y);
					}
				}
				_zf.Y += _bFont.Height;
			}
			if ((int)country_idx > 0)
			{
				_zf.Y += _nFont.Height * 0.3f;
				// The rule spans from tab10 - 40 to tab10 + 130 so it covers both the minimum and
				// maximum columns above the total.
				_graph.DrawLine(Pens.Black, _zf.X + tab10 - 40f, _zf.Y, _zf.X + tab10 + 130f, _zf.Y);
				_zf.Y += _nFont.Height * 0.2f;
				string totalText = FormatAmount(infringementCollectionTotals.TotalAmount.Min);
				graph.DrawString(totalText, _bFont, Brushes.Black, _zf.X + tab10 + 50f - graph.MeasureString(totalText, _bFont).Width, _zf.Y);
				if ((int)_countryId == 1)
				{
					totalText = FormatAmount(infringementCollectionTotals.TotalAmount.Max);
					graph.DrawString(totalText, _bFont, Brushes.Black, _zf.X + tab10 + 130f - graph.MeasureString(totalText, _bFont).Width, _zf.Y);
					graph.DrawString(DradeVik.Resources.TextResources.GetText(93, "Total"), _bFont, Brushes.Black, _zf.X + tab7 + 20f, _zf.Y);
					_zf.Y += _nFont.Height * 1.1f;
				}
			}
			_zf.Y += _nFont.Height * 0.5f;
			graph.DrawString(DradeVik.Resources.TextResources.GetText(1625, "Details") + ":", _b2Font, Brushes.Black, _zf);
			_zf.Y += 1.2f * _b2Font.Height;
		}
		// Date mode lists every matching infringement in collection order after sorting. Otherwise
		// the entries are grouped by the collection order under one heading per group.
		if (SortedByDate)
		{
			((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).Infringements.Sort();
			// Whenever consecutive drawn entries change number, the detail column headers are
			// cleared so they are drawn again for the new type.
			int lastNumber = -1;
			newPage = true;
			while (line < ((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).Infringements.Count)
			{
				TachoPlus.Infringements.Infringement infringement = ((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).Infringements.Get(line);
				// Tachograph-message entries are skipped here but still advance line.
				if (!infringement.IsInfringementTachoGraphMessage())
				{
					// Space kept free below the cursor before drawing an entry: 120, or 380 when
					// the entry shows its detail. For example, with pageBottom 1100 and a detailed
					// entry, the page breaks once Y passes 720.
					int requiredSpace = 120;
					if (infringement.ShowDetail)
					{
						requiredSpace = 380;
					}
					if (printing && _zf.Y > pageBottom - requiredSpace)
					{
						// line is not advanced, so the entry that did not fit is the first one
						// drawn on the next page. Raising currentSection above 1 makes that call
						// skip the overview.
						currentSection++;
						DetailHeaderClear();
						return true;
					}
					// Only entries that are blinded out and inside the date range are drawn; the
					// rest just advance line.
					if (infringement.IsInDateRange(fromDate, toDate) && infringement.BlindOut)
					{
						// The heading appears only for the first entry on a page or when the
						// number differs from the previous heading's number (see printTitleText).
						printTitleText(graph, infringement.Number, ref newPage);
						if (lastNumber != (int)infringement.Number)
						{
							DetailHeaderClear();
							lastNumber = (int)infringement.Number;
						}
						// Each number is routed to the detail renderer for its kind, and several
						// numbers share one renderer. A number that matches none of these gets its
						// heading and nothing more.
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I5_Too_many_short_weekly_rests || infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I6_Daily_rest_insufficient || infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I9_Rest_too_short)
						{
							DetailResttimeSingle(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests || infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests || infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests || infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law)
						{
							DetailDailyDrivetime(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I4_Driving_break_after_driving_not_observed)
						{
							DetailMinorResttime(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I7_Too_much_drive_without_pause)
						{
							DetailContinuousDrivetime(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I8_Too_much_work_without_pause || infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I17_Work_pause_30_min_incomplete || infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I18_Work_pause_45_min_incomplete)
						{
							DetailContinuousWorktime(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I10_Exceeded_weekly_drive_time)
						{
							DetailWeeklyDrivetime(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I11_Exceeded_double_week_drive_time)
						{
							// Which renderer number 11 gets depends on the law in force: weekly
							// work time for AETR_2010 and EU_Mobility, two-week drive time
							// otherwise.
							if (((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).LawSettings.Law == GaltaFen.DataContract.Infringements.Laws.AETR_2010 || ((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).LawSettings.Law == GaltaFen.DataContract.Infringements.Laws.EU_Mobility)
							{
								DetailWeeklyWorktime(infringement);
							}
							else
							{
								Detail2WeeksDrivetime(infringement);
							}
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I12_Exceeded_day_or_week_work_time)
						{
							DetailWeeklyWorktime(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I13_Exceeded_week_duration)
						{
							DetailWeekDuration(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I14_Week_rest_insufficient || infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I30_Weekly_rest_insufficient || infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient)
						{
							DetailWeekPause(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I15_TEAM_Day_rest_insufficient)
						{
							DetailResttimeTeam(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I19_Work_time_in_day_exceeded)
						{
							DetailDailyWorktime(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I20_Rest_after_work_day_incomplete)
						{
							DetailDailyResttime(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded)
						{
							DetailWeekDurationIP(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete)
						{
							DetailWeekPauseIP(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I27_Week_average_exceeded)
						{
							DetailWeekWorkAverage(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I28_Drive_pauses_insufficient)
						{
							DetailDriveBreakFPersV131(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I29_Drive_pause_insufficient)
						{
							DetailDriveBreakFPersV132(infringement);
						}
						// The range check depends on the enum ordering: every value from 50
						// through 66, plus 68, uses the tachograph-disk renderer.
						if ((infringement.Number >= GaltaFen.DataContract.Infringements.InfringementNumber.I50_Tachodisk_error_general && infringement.Number <= GaltaFen.DataContract.Infringements.InfringementNumber.I66_Custom_tachodisk_fault) || infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I68_Tachograph_disk_incorrect)
						{
							DetailTachodiskInfraction(infringement);
						}
						if (infringement.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I67_Additional_infringement)
						{
							DetailAdditionalInfraction(infringement);
						}
					}
				}
				line++;
			}
			// Reset only after the whole list is drawn, so the next run starts at the first entry.
			line = 0;
			_zf.Y += 5f;
		}
		else
		{
			List<TachoPlus.Infringements.Infringement> sortInfringementList = TachoPlus.Infringements.InfringementSorting.GetSortInfringementList(((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).Infringements);
			// j starts at currentSection. That is 1 on the first call, and on later pages it is
			// the group index where the previous page stopped. In this mode currentSection is
			// therefore a resume index, while in date mode it only serves as a marker.
			for (int j = currentSection; j < infringementCollectionOrder.Length; j++)
			{
				// A group is included on screen when its ArticleCountWB is positive, and in print
				// when its ArticleCount is positive.
				if (!((infringementCollectionTotals.ArticleCountWB[infringementCollectionOrder[j]] > 0 && !printing) || (printing && infringementCollectionTotals.ArticleCount[infringementCollectionOrder[j]] > 0)))
				{
					continue;
				}
				// A new group needs 140 units of space. If that is not left, the whole group moves
				// to the next page, which resumes at index j.
				if (printing && _zf.Y > pageBottom - 140)
				{
					currentSection = j;
					DetailHeaderClear();
					return true;
				}
				// Forces a heading for the first matching entry of every group.
				newPage = true;
				while (line < sortInfringementList.Count)
				{
					TachoPlus.Infringements.Infringement infringement2 = ((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).Infringements.Get(line);
					int requiredSpace = 80;
					if (infringement2.ShowDetail)
					{
						requiredSpace = 380;
					}
					// A break in the middle of a group keeps both j and line. The next call
					// resumes the same group at the same entry, and the heading is repeated there
					// because newPage is reset at the start of the group.
					if (printing && _zf.Y > pageBottom - requiredSpace)
					{
						currentSection = j;
						DetailHeaderClear();
						newPage = true;
						return true;
					}
					if (infringement2.IsInDateRange(fromDate, toDate) && infringement2.BlindOut)
					{
						// The group's number comes from the order array. Each entry is drawn only
						// when its own number belongs to that group, and the heading uses the
						// group number: for example, number 6 and 09 entries appear under the
						// number 5 heading.
						GaltaFen.DataContract.Infringements.InfringementNumber infringementNumber = (GaltaFen.DataContract.Infringements.InfringementNumber)infringementCollectionOrder[j];
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I5_Too_many_short_weekly_rests && (infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I5_Too_many_short_weekly_rests || infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I6_Daily_rest_insufficient || infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I9_Rest_too_short))
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailResttimeSingle(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests && (infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I2_Drive_time_exceeded_between_two_daily_rests || infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I3_Drive_time_extended_more_than_twice_a_week_between_two_daily_rests || infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I45_Drive_time_extended_beyond_allowed_by_mobility_law_between_two_daily_rests || infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I46_Drive_time_extended_allowed_by_mobility_law))
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailDailyDrivetime(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I4_Driving_break_after_driving_not_observed && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I4_Driving_break_after_driving_not_observed)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailMinorResttime(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I7_Too_much_drive_without_pause && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I7_Too_much_drive_without_pause)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailContinuousDrivetime(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I8_Too_much_work_without_pause && (infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I8_Too_much_work_without_pause || infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I17_Work_pause_30_min_incomplete || infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I18_Work_pause_45_min_incomplete))
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailContinuousWorktime(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I10_Exceeded_weekly_drive_time && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I10_Exceeded_weekly_drive_time)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailWeeklyDrivetime(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I11_Exceeded_double_week_drive_time && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I11_Exceeded_double_week_drive_time)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							if (((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).LawSettings.Law == GaltaFen.DataContract.Infringements.Laws.AETR_2010 || ((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).LawSettings.Law == GaltaFen.DataContract.Infringements.Laws.EU_Mobility)
							{
								DetailWeeklyWorktime(infringement2);
							}
							else
							{
								Detail2WeeksDrivetime(infringement2);
							}
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I12_Exceeded_day_or_week_work_time && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I12_Exceeded_day_or_week_work_time)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailWeeklyWorktime(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I13_Exceeded_week_duration && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I13_Exceeded_week_duration)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailWeekDuration(infringement2);
						}
						// Groups 14 and 30 both accept entries numbered 14, 30 and 37, so when
						// both groups occur in the order those entries are drawn under each of
						// them.
						if ((infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I14_Week_rest_insufficient || infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I30_Weekly_rest_insufficient) && (infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I14_Week_rest_insufficient || infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I30_Weekly_rest_insufficient || infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I37_Weekly_rest_in_international_transport_insufficient))
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailWeekPause(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I15_TEAM_Day_rest_insufficient && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I15_TEAM_Day_rest_insufficient)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailResttimeTeam(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I19_Work_time_in_day_exceeded && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I19_Work_time_in_day_exceeded)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailDailyWorktime(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I20_Rest_after_work_day_incomplete && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I20_Rest_after_work_day_incomplete)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailDailyResttime(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I25_Week_duration_in_international_personal_transport_exceeded)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailWeekDurationIP(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I26_Weekly_rest_in_international_person_transport_incomplete)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailWeekPauseIP(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I29_Drive_pause_insufficient && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I29_Drive_pause_insufficient)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailDriveBreakFPersV132(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I28_Drive_pauses_insufficient && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I28_Drive_pauses_insufficient)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailDriveBreakFPersV131(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I50_Tachodisk_error_general && ((infringement2.Number >= GaltaFen.DataContract.Infringements.InfringementNumber.I50_Tachodisk_error_general && infringement2.Number <= GaltaFen.DataContract.Infringements.InfringementNumber.I66_Custom_tachodisk_fault) || infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I68_Tachograph_disk_incorrect))
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailTachodiskInfraction(infringement2);
						}
						if (infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I67_Additional_infringement && infringement2.Number == GaltaFen.DataContract.Infringements.InfringementNumber.I67_Additional_infringement)
						{
							printTitleText(graph, infringementNumber, ref newPage);
							DetailAdditionalInfraction(infringement2);
						}
					}
					line++;
				}
				// line restarts for every group, because each group scans the whole list from the
				// beginning.
				line = 0;
				_zf.Y += 5f;
			}
		}
		_zf.Y += 3f;
		// For _countryId 1 the legend follows. If paint_legende reports it needs another page, the
		// method returns true with currentSection and _deselected left unchanged.
		if ((int)_countryId == 1 && paint_legende(printing, false))
		{
			return true;
		}
		// The cursor is written back, truncated to an integer, so later sections continue below
		// this report.
		_illustrator.pos.Y = (int)_zf.Y;
		_deselected = false;
		// Resetting to 1 makes the next run start again with the headers and the overview.
		currentSection = 1;
		return false;
	}

	/// <summary>
	/// The custom "0.00" format has no group separator and uses the current culture's decimal mark,
	/// then appends the rules' currency: for example 1234.5 becomes "1234.50" followed by a space
	/// and the currency. With withDecimals false the amount is rounded to a whole number.
	/// </summary>
	public string FormatAmount(double amount, bool withDecimals = true)
	{
		return amount.ToString(withDecimals ? "0.00" : "0") + " " + ((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).Currency;
	}

	/// <summary>
	/// Draws a group heading with its icons and registers the click spots. Numbers 50 through 66
	/// and 68 are mapped to 50, so they share one heading and one _oldNumber value and do not print
	/// a new heading between each other.
	/// </summary>
	private void printTitleText(Dradevik.Tplus.Printing.PGraphics graph, GaltaFen.DataContract.Infringements.InfringementNumber groupingInfriNumber, ref bool newPage, string title = null, bool printTitle = false)
	{
		GaltaFen.DataContract.Infringements.InfringementNumber infringementNumber = groupingInfriNumber;
		if ((infringementNumber >= GaltaFen.DataContract.Infringements.InfringementNumber.I50_Tachodisk_error_general && infringementNumber <= GaltaFen.DataContract.Infringements.InfringementNumber.I66_Custom_tachodisk_fault) || infringementNumber == GaltaFen.DataContract.Infringements.InfringementNumber.I68_Tachograph_disk_incorrect)
		{
			infringementNumber = GaltaFen.DataContract.Infringements.InfringementNumber.I50_Tachodisk_error_general;
		}
		string articleText = "";
		// The single | evaluates both sides, and printTitle forces a heading. _oldNumber is a
		// field, so the comparison carries over between calls and pages.
		if ((newPage || (int)infringementNumber != _oldNumber) | printTitle)
		{
			_zf.Y += 3f;
			if (string.IsNullOrEmpty(title))
			{
				title = this.TitleText(infringementNumber);
			}
			// A title over 100 characters is replaced by the compact title, with the local article
			// text drawn on its own line below it.
			if (title.Length > 100)
			{
				title = this.TitleText(infringementNumber, isCompact: true);
				articleText = TachoPlus.Infringements.InfractionTexts.LocalArticleText(((TachoPlus.Infringements.DriverRules.DriverInfringementRules)(object)_dRoules).LawSettings, infringementNumber);
			}
			// The icons are drawn only on screen, but the spots below are registered in both
			// modes.
			if (!_printing)
			{
				graph.DrawImage(DradeVik.Resources.ResourceTPlusV3.uebertretungen_16, 10f * _scaleFactor, (int)(_zf.Y + 2f * _scaleFactor), 16f * _scaleFactor, 16f * _scaleFactor);
				graph.DrawImage(Resources.ImageLists.Marked, 30f * _scaleFactor, (int)(_zf.Y + 2f * _scaleFactor), 16f * _scaleFactor, 16f * _scaleFactor);
				graph.DrawImage(Resources.ImageLists.Exclude, 30f * _scaleFactor + Resources.ImageLists.Marked.Width + 5f * _scaleFactor, (int)(_zf.Y + 2f * _scaleFactor), 16f * _scaleFactor, 16f * _scaleFactor);
			}
			// The spot uses the unmapped group number as its key. Its width, 10·scale +
			// Marked.Width + 5·scale, covers the marker and exclude icons that start at 30·scale.
			_mspots.Add(new TachoPlus.Infringements.PanelSpot((int)(30f * _scaleFactor), (int)(_zf.Y + 2f * _scaleFactor), groupingInfriNumber, DateTime.MaxValue, (int)(10f * _scaleFactor + Resources.ImageLists.Marked.Width + 5f * _scaleFactor)));
			// The title starts after both icons: at scale 1 with 16-pixel icons that is 30 + 16 +
			// 16 + 5 = 67.
			graph.DrawString(title, _b2Font, new SolidBrush(Color.FromArgb(85, 85, 85)), 30f * _scaleFactor + Resources.ImageLists.Marked.Width + Resources.ImageLists.Exclude.Width + 5f * _scaleFactor, (int)(_zf.Y + 1f * _scaleFactor));
			if (_iSpots != null)
			{
				// _iSpots may be null, in which case only _mspots receives the spot.
				_iSpots.AddMultiple(new TachoPlus.Infringements.PanelSpot((int)_zf.X, (int)_zf.Y, groupingInfriNumber, DateTime.MinValue));
			}
			// Each heading line takes one _b2Font height plus 2.
			_zf.Y += _b2Font.Height + 2;
			if (articleText != "")
			{
				graph.DrawString(articleText, _b2Font, new SolidBrush(Color.FromArgb(85, 85, 85)), _zf);
				_zf.Y += _b2Font.Height + 2;
			}
			// Cleared through ref so the caller's loop stops forcing headings until its next group
			// or page.
			newPage = false;
			_oldNumber = (int)infringementNumber;
		}
	}

	/// <summary>
	/// Passes the current rules so the title matches the law settings of this report.
	/// </summary>
	private string TitleText(GaltaFen.DataContract.Infringements.InfringementNumber number, bool isCompact = false)
	{
		return TitleText(number, _dRoules, isCompact);
	}
}
