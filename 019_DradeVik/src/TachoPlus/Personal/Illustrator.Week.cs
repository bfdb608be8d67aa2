/*
 * Renders a driver's activities as a payroll table, one block of rows per day, and puts team-drive
 * and time-overlap marks on a 24-hour bar. WeekInit must run first. It resets the line, day and
 * minimum-wage counters, sizes the columns, picks the date range and copies the running balances
 * out of Rules. Week then steps _weeksDay toward _weeksEndDate and calls PeriodsStartingOnDay for
 * each day. That call returns true when the page is full, so drawing can resume on the same day on
 * a new page. Otherwise it draws each configured column and adds to that column's totals, with
 * pos.Y shared as the drawing cursor.
 */
using DradeVik.Resources;
using DradeVik.Tplus.CommonProperties;
using Dradevik.Tplus.Printing;
using System;
using System.Collections.Generic;
using System.Drawing;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using TPlus.Wrapper.Driver;
using System.Windows.Forms;
using static DradeVik.Tplus.Entities.TraficActivity;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.DayGraphics;
using Resources;
using System.Linq;
using GaltaFen.DataContract;

namespace TachoPlus.Personal
{
	public partial class Illustrator : IDisposable
	{

		/// <summary>
		/// Draws one band per team-drive period of the display day, mapping minutes since local
		/// midnight onto the width of pos. For example, 06:00 to 12:00 on a 1440-pixel bar gives x1
		/// = X+360 and x2 = X+720. A wide band gets an icon and a label, a narrower band gets text
		/// only, and a label longer than the band shrinks to "T".
		/// </summary>
		internal void DisplayTeamDrive(PGraphics zf, Rectangle pos, DateTime dDay, bool compact, bool printing)
		{
			if (Rules == null)
				return;

			// Converts to display time and keeps only the date, so every offset below counts from
			// local midnight.
			DateTime d = dDay.ToDisplaytime(false, TimeZoneInfo).Date;

			var teamDays = Rules.DaysTeamDrive(d);

			Brush b;
			int x1, x2;
			Font f = new Font(this.TFont.Name, this.GetFontSize(5.0f), this.TFont.Style | FontStyle.Bold);

			// In normal mode an 8-unit band sits directly above pos, because the offset is minus
			// its height. In compact mode a 6-unit band ends 22 scaled units plus one pixel below
			// pos.Y.
			int sizey = (int)(8 * this._scaleFactor);
			int offsety = (int)(0 * this._scaleFactor) - sizey;
			if (compact)
			{
				sizey = (int)(6 * this._scaleFactor) + 1;
				offsety = (int)(22 * this._scaleFactor) - sizey + 1;
			}

			if (printing)
				b = new SolidBrush(Color.LightGray);
			else if (this.showAlpha)
				b = new HatchBrush(HatchStyle.BackwardDiagonal, Color.FromArgb(255, Color.White), Color.FromArgb(255, Color.LightGray));
			else
				b = new HatchBrush(HatchStyle.BackwardDiagonal, Color.White, Color.LightGray);

			string teamString = TextResources.GetText(2724, "Team");

			foreach (TraficActivity a in teamDays)
			{
				x1 = pos.Location.X + (int)((a.Start - d).TotalMinutes / 1440.0 * pos.Size.Width);
				// Periods that begin before local midnight or end after the next one are clipped
				// to the bar's edges.
				if ((a.Start - d).TotalMinutes < 0)
					x1 = pos.Location.X;

				x2 = pos.Location.X + (int)((a.End - d).TotalMinutes / 1440.0 * pos.Size.Width);
				if ((a.End - d).TotalMinutes > 1440.0)
					x2 = pos.Location.X + pos.Size.Width;

				string acti = "";

				// Only group activities get the "Team" label; any other activity gets an empty
				// label.
				if (a.Activity == enumActivity.Group)
					acti = teamString; //"Team"

				zf.FillRectangle(b, x1, pos.Location.Y + offsety, x2 - x1, sizey);

				// One "T" is the smallest text that is ever drawn. The icon needs another sizey
				// pixels, so a band must be wider than sizey + ww to show both.
				int ww = (int)zf.MeasureString("T", f).Width;
				if (x2 - x1 > sizey + ww)
				{
					//20170620
					zf.DrawImage(Resources.ImageLists.TeamDriver, x1 + 2, pos.Location.Y + offsety, sizey - 1, sizey - 1);
					
					if (zf.MeasureString(acti, f).Width > x2 - x1 - sizey)
						zf.DrawString("T", f, _brushForeGround, x1 + 2 + sizey, pos.Location.Y + offsety);
					else
						zf.DrawString(acti, f, _brushForeGround, x1 + 3 + sizey, pos.Location.Y + offsety);

					// Only bands wide enough for text are registered in _infSpots, at the band's
					// left edge with the period start.
					_infSpots.Add(new PanelSpot(x1, pos.Y + offsety, acti, a.Start));
				}
				else if (x2 - x1 > ww)
				{
					if (zf.MeasureString(acti, f).Width > x2 - x1)
						zf.DrawString("T", f, _brushForeGround, x1 - 2, pos.Location.Y + offsety - 1);
					else
						zf.DrawString(acti, f, _brushForeGround, x1 - 2 * this._scaleFactor, pos.Location.Y + offsety - 1);

					_infSpots.Add(new PanelSpot(x1 + 3, pos.Y + offsety, acti, a.Start));
				}
			}
			f.Dispose();
			b.Dispose();
		}

		/// <summary>
		/// Marks each time-overlap point of the display day with an image, a narrow white strip and
		/// a bold "!". It uses the same minute-to-pixel mapping as the team bands, but positions
		/// are not clipped, so a point before local midnight lands left of pos.
		/// </summary>
		internal void DisplayTimeOverlaps(PGraphics Zf, Rectangle pos, DateTime dayU)
		{
			DateTime d = dayU.ToDisplaytime(false, TimeZoneInfo).Date;

			if (Rules == null)
				return;

			var teamDays = Rules.DaysTimeOverlapMarks(d);

			int x1;
			Font f = new Font(this.TFont.Name, this.GetFontSize(10.0f), FontStyle.Bold);

			float sizey = 10 * this._scaleFactor;

			foreach (TraficActivity a in teamDays)
			{
				x1 = pos.Location.X + (int)((a.Start - d).TotalMinutes / 1440.0 * pos.Size.Width);

				Zf.DrawImage(Resources.ImageLists.TimeOverlap, x1 - 8, pos.Location.Y);
				Zf.FillRectangle(Brushes.White, x1, pos.Location.Y, 4.5f, sizey);
				Zf.DrawString("!", f, _brushForeGround, x1 - 2.5f, pos.Location.Y - 4);
			}
			f.Dispose();
		}


		public float FontSizeFactor { get; set; }
		/// <summary>
		/// Week advances this value while drawing, so after a page break it holds the day the next
		/// page starts on.
		/// </summary>
		public DateTime WeeksDay
		{
			get { return _weeksDay; }
			set { _weeksDay = value; }
		}

		public DateTime WeeksEndDate
		{
			get { return _weeksEndDate; }
			set { _weeksEndDate = value; }
		}

		/// <summary>
		/// Zeitraum der Lohnabrechnung festlegen.
		/// </summary>
		public int WeekInit(DateTime day, DateTime endDate, DateTime wagefloorStart, DateTime wagefloorEnd, ViewModes report,
			bool resize, bool forDataSet, int dpi = 96)
		{
			// Sets the payroll period and prepares all per-run state, returning the total column
			// width from InitColumns. Call it before Week, because the counters, fonts and
			// balances it sets are read on every day drawn.
			this._relScale = this._relBaseScale;

			// When resizing, widths are laid out at factor 1 and shrunk later through _relScale.
			// Otherwise the scale factor widens the fixed columns; factor 2 makes the date column
			// 14 units.
			float factor = (resize ? 1 : this._scaleFactor);

			this._weeksLine = 0;
			this._dayCount = 0;
			// The minimum-wage total is summed per run, so it must start at zero here.
			_total_wagefloorhours = TimeSpan.Zero;
			this._startWagefloor = wagefloorStart;
			// The end is stored one day later so that the half-open test day < _endWagefloor still
			// includes the whole last day. An end of 31 March keeps 31 March in the range and
			// excludes 1 April.
			this._endWagefloor = wagefloorEnd.AddDays(1.0);

			if (factor > 1.0f)
			{
				this._columnRelWidth = 5 * factor;
				this._columnRelWidthOdometer = 7 * factor;
				this._columnRelWidthDate = 7 * factor;
				this._columnRelWidthDateWeek = 12 * factor;
				this._columnRelWidthVehicle = 15 * factor;

				this._columnRelWidthComment = 15 * factor;
			}

			int x = this.InitColumns((int)report, forDataSet);
			if (Rules == null)
				return x;

			if (resize)
			{
				if (x > this.pos.Width)
				{
					// Columns wider than pos scale _relScale by pos.Width / x and are laid out
					// again. A width of 1200 in a 900-wide area cuts the scale to 0.75 of its
					// value.
					this._relScale *= this.pos.Width;
					this._relScale /= x;

					x = this.InitColumns((int)report, forDataSet);
				}
			}

			var fScale = this._relScale;

			// At 300 dpi or more, the font scale gets an extra 1.2 times the amount by which
			// _scaleFactor exceeds 1. A _scaleFactor of 1.5 gives 1 + 0.6 = 1.6.
			if (dpi >= 300)
				fScale *= 1.0f + (this._scaleFactor - 1.0f) * 1.2f;

			//20151218: initialize structure once
			_weekDrawSettings = new WeekDrawSettings();
			_weekDrawSettings.InitWeekDayFonts(this.IFont.Name, fScale);

			// A day of DateTime.MinValue keeps the range already set, and Week draws nothing while
			// _weeksDay is still MinValue.
			if (day > DateTime.MinValue)
			{
				this._weeksDay = day;
				this._weeksEndDate = endDate;

				//20160527: week View, reset the work time from the day (if the 'work time' column is 
				// configured, report has been set to daily view)
				if (CurrentOptionWeekTotalView ||
					CurrentOptionDoubleWeekDrivingTimeView ||
					CurrentOptionWeekRestPeriodView ||
					CurrentOptionDrivingAverageView)
				{
					// Week-based views widen the range to whole Monday-to-Sunday weeks. The day
					// balances start from the week balances and the week's legal time is cleared,
					// so the first row starts at a week boundary.
					this._weeksDay = DradeVik.Tplus.Utils.TimeUtils.StartOfWeek(this._weeksDay, DayOfWeek.Monday);
					this._weeksEndDate = DradeVik.Tplus.Utils.DateTimeExtensions.GetNextWeekday(this._weeksEndDate, DayOfWeek.Sunday);

					//20160826: overall result from last day contributes before any luck
					this.Rules._saldoInternToDay = this.Rules._saldoInternToWeek;
					this.Rules._balanceHolidayToDay = this.Rules._balanceHolidayToWeek;
					this.Rules._weekLaw = TimeSpan.Zero;
				}
			}

			// Each running balance is copied only when its column exists, since only that column's
			// drawing reads it later.
			if (this._weekColumns[18] != null)
			{
				this._balanceHoliday = this.Rules._balanceHolidayToDay;
			}

			if (this._weekColumns[22] != null)
			{
				this._saldoIntern = this.Rules._saldoInternToDay;
			}

			if (this._weekColumns[24] != null)
			{
				this._weekSaldoLaw = this.Rules._saldoLawToWeek;
				this._weeksTime = this.Rules._weekLaw;
			}

			return x;
		}

		#region Week

		internal bool Week(PGraphics graphObj, Rectangle rectangleZf, ViewModes report, int bottom, bool printing)
		{
			// Returns true as soon as a day does not fit, leaving _weeksDay on that day so the
			// next call on a fresh page resumes there. False means the whole range has been drawn.
			if (this._weeksDay != DateTime.MinValue)
			{
				while (this._weeksDay <= this._weeksEndDate)
				{
					this._weekDrawSettings.SetShowWeekBool(this._weeksDay);

					// When week days print together, a full week's height is checked on Monday
					// before anything is drawn, so a week is never split across pages.
					if (printing && PrintWeekDaysTogether && this._weeksDay.DayOfWeek == DayOfWeek.Monday)
					{
						//the line is necessary space for printing week
						int h = this._weekDrawSettings.GetNecessaryWeekDrawHeight();

						if (this.pos.Y + h >= rectangleZf.Height)
							return true;
					}

					if (this.PeriodsStartingOnDay(graphObj, rectangleZf, report, bottom))
						return true;

					// The day advances only after it was drawn completely.
					this._weeksDay = this._weeksDay.AddDays(1);
				}
			}

			return false;
		}

		private bool PeriodsStartingOnDay(PGraphics graphObj, Rectangle rectangleZf, ViewModes report, int bottom)
		{
			// Draws one day's block. With no Rules it returns true, so Week stops as if the page
			// were full.
			if (this.Rules == null)
				return true;

			++_dayCount;
			DateTime oldDay = this._weeksDay;
			DateTime endDate = this._weeksEndDate;
            WeekColumn c;

			int dayBottom = this.pos.Y + this._weekDrawSettings.WeekDayFont.Height;
			// Column titles repeat on the first line of each page and on every Monday.
			bool isWeekday = (this._weeksLine == 0 || oldDay.DayOfWeek == DayOfWeek.Monday);
			bool isLastDay = (oldDay == endDate);

			// The estimate counts the day line, the titles line, a week-total line and a final
			// total line. The last two also count 3 pixels of spacing each.
			dayBottom += (isWeekday ? this._weekDrawSettings.WeekDayFont.Height : 0) +
				(this._weekDrawSettings.ShowWeekTotal ? this._weekDrawSettings.WeekDayFont.Height + 3 : 0) +
				(isLastDay ? this._weekDrawSettings.WeekDayFont.Height + 3 : 0);

			// Two more font heights are kept as margin. Take a 12-pixel font, pos.Y 700, and a
			// Monday that is the last day with no week total: 700+12+12+15 = 739, and adding 24
			// gives 763, which fails against bottom 760. Resetting _weeksLine makes the titles
			// repeat on the next page.
			if (dayBottom + (2 * this._weekDrawSettings.WeekDayFont.Height) > bottom)
			{
				this._weeksLine = 0;
				return true;
			}

			var trafficActivities = this.Rules.DaysDrivePeriods(oldDay);

			PeriodActivityCollection dtPeriodsStartingOnDay = this.Rules.DisplayJoinedPeriodsStartingOnDay(oldDay);


			// fixing slip of "WereHere" problem...
			// is not solved anywhere else (04.03.2020)
			if (!CompilationFlags.IsFleet)
			{
				// Outside fleet builds, a vehicle name repeated among the first three joined
				// periods drops the later entry. Index 2 is checked before index 1, so both
				// comparisons use the original entries.
				if (dtPeriodsStartingOnDay.Count > 2 && dtPeriodsStartingOnDay[0].VehicleName == dtPeriodsStartingOnDay[2].VehicleName)
					dtPeriodsStartingOnDay.RemoveAt(2);

				if (dtPeriodsStartingOnDay.Count > 1 && dtPeriodsStartingOnDay[0].VehicleName == dtPeriodsStartingOnDay[1].VehicleName)
					dtPeriodsStartingOnDay.RemoveAt(1);
			}


			// The block needs one line per row of whichever list is longer, the drive periods or
			// the joined periods.
			dayBottom += Math.Max(trafficActivities.Count, dtPeriodsStartingOnDay.Count) * this._weekDrawSettings.WeekDayFont.Height;
			if (dayBottom > bottom)
			{
				this._weeksLine = 0;
				return true;
			}

			if (isWeekday)
			{
				this.ColumnTitels(graphObj, report);
			}

			Brush colorWeekday = _brushForeGround;
			// Saturday dates print in blue and Sunday dates in red; the color goes back to the
			// foreground right after the header.
			if (oldDay.DayOfWeek == DayOfWeek.Saturday)
				colorWeekday = Brushes.Blue;
			if (oldDay.DayOfWeek == DayOfWeek.Sunday)
				colorWeekday = Brushes.Red;

			TimeSpan superDailyOverflows = TimeSpan.Zero;
			decimal supplementSum = 0;

			this.PeriodsStartingOnDayDrawLineHeader(graphObj, oldDay, this._weekDrawSettings.WeekDayFont, colorWeekday);
			colorWeekday = _brushForeGround;
			TimeSpan relevantSoldTime, targetTime, timeDiff, workTime, standbyTime, autoSaldoCorrTime, dayDuration;
			DriverDayActivityExtendedViewRow dbsaldo = new DriverDayActivityExtendedViewRow();
			List<DaySupplement> daySupplements = new List<DaySupplement>();
			this.PeriodsStartingOnDayDriveTime(graphObj, oldDay, dbsaldo, daySupplements, this._weekDrawSettings.WeekDayFont, colorWeekday,
				out dayDuration, out workTime, out standbyTime, out targetTime, out timeDiff, out relevantSoldTime, out autoSaldoCorrTime,
				ref superDailyOverflows, countStandbyAsWorkFlag, report);

			// The length of the local day in UTC, minus one minute. That is 23:59 on a normal day
			// and 24:59 on a day when clocks go back; a work or standby time at or above it is
			// highlighted.
			var maxDayDuration = TimeUtils.ToUtctime(oldDay.AddDays(1), false, this.TimeZoneInfo) - TimeUtils.ToUtctime(oldDay, false, this.TimeZoneInfo).AddMinutes(1);

			if (!this.optionWorkInShift) //20171219: display times of useful timespans
				this.PeriodsStartingOnDayDrawTimes(graphObj, this._weekDrawSettings.WeekDayFont, colorWeekday, workTime, maxDayDuration, standbyTime, timeDiff);

			// dayTop remembers the day's first line, because several later writers return to it so
			// their values share that line.
			int dayTop = this.pos.Y;
			dayBottom = this.pos.Y + this._weekDrawSettings.WeekDayFont.Height;

			// Minimum-wage hours are summed before the supplements are drawn, from the same list.
			this.AddMiLoGTotals(oldDay, daySupplements, countStandbyAsWorkFlag, standbyTime);
			this.PeriodsStartingOnDayDrawTimes2(graphObj, oldDay, this._weekDrawSettings.WeekDayFont, this._weekDrawSettings.WeekDayFontSmall, colorWeekday,
				daySupplements, autoSaldoCorrTime, ref dayBottom, dayTop);

			if (dbsaldo != null)
			{
				this.PeriodsStartingOnDayTimeShiftReportColumns(graphObj, dbsaldo, this._weekDrawSettings.WeekDayFont, colorWeekday);

				this.PeriodsStartingOnDayDrawTimes3(graphObj, oldDay, dbsaldo, this._weekDrawSettings.WeekDayFont, colorWeekday,
						relevantSoldTime, targetTime, superDailyOverflows, workTime, standbyTime, maxDayDuration);
			}

			// The legal total time goes to column 23 and is also passed to the legal overtime
			// balance.
			TimeSpan euLawTime = this.PeriodsStartingOnDayEuLawTotalTime(dayDuration, workTime, maxDayDuration, daySupplements, standbyTime, this.countStandbyAsWorkFlag);	
			
			c = this._weekColumns[23];
			if (c != null)
			{
				c.TotAdd(euLawTime);
				this.DrawRightAligned(graphObj, euLawTime, this._weekDrawSettings.WeekDayFont, colorWeekday, c.X + c.Width, null, null);

			}

			c = this._weekColumns[24];
			if (c != null && dbsaldo != null)
			{
				this.PeriodsStartingOnDayOverTimeSaldoLaw(graphObj, oldDay, c, dbsaldo, euLawTime, this._weekDrawSettings.WeekDayFont, colorWeekday);
			}

			if (dbsaldo != null)
			{
				this.PeriodsStartingOnDayNightWork(graphObj, dbsaldo, this._weekDrawSettings.WeekDayFont, colorWeekday);
			}

			// _dayActivity carries a period across midnight into later days. It is dropped once a
			// day has periods of its own or once it ends by the next midnight. Today's periods are
			// then merged into it, so the distance columns see one combined period.
			if (this._dayActivity != null)
			{
				if (dtPeriodsStartingOnDay.Count > 0 || this._dayActivity.End <= oldDay.AddDays(1))
					this._dayActivity = null;
			}

			foreach (PeriodActivity peri in dtPeriodsStartingOnDay)
			{
				if (this._dayActivity == null)
				{
					this._dayActivity = new PeriodActivity(peri);
				}
				else
				{
					this._dayActivity.Expand(peri);
				}
			}

			c = this._weekColumns[25];
			// The vehicle distance is drawn only when PeriodsStartingOnDayDistance returns false.
			if (c != null && !PeriodsStartingOnDayDistance(graphObj, c, dbsaldo, ref oldDay, this._weekDrawSettings.WeekDayFont, colorWeekday, report))
			{
				this.PeriodsStartingOnDayVehicleDrivenKm(graphObj, c, this._dayActivity, ref oldDay, this._weekDrawSettings.WeekDayFont, colorWeekday, report);
			}

			c = this._weekColumns[27];
			if (c != null)
			{
				this.PeriodsStartingOnDayVehicleKmAtMidnight(graphObj, ref oldDay, c, this._weekDrawSettings.WeekDayFont, colorWeekday, report);
			}

			this.PeriodsStartingOnDayTrafficActivityPeriodLines(graphObj, ref oldDay, trafficActivities, this._weekDrawSettings.WeekDayFont, colorWeekday);

			dayBottom = Math.Max(dayBottom, this.pos.Y);
			if (!CompilationFlags.IsPersonal)
			{
				// Vehicle details also start at dayTop and run beside the other columns; dayBottom
				// keeps whichever block reached lower.
				this.pos.Y = dayTop;
				PeriodsStartingOnDayShowVehicleDetail(graphObj, ref oldDay, dtPeriodsStartingOnDay, this._weekDrawSettings.WeekDayFont, this._weekDrawSettings.WeekDayFontBold, colorWeekday);
				dayBottom = Math.Max(dayBottom, this.pos.Y);
			}

			// Out-of-scope rows and then the totals row follow below the lowest line the day used.
			this.pos.Y = dayBottom;
			colorWeekday = _brushForeGround;
			this.PeriodsStartingOnDayShowOutOfScope(graphObj, ref oldDay, this._weekDrawSettings.WeekDayFont, colorWeekday, report, ref dayBottom);

			this.pos.Y = dayBottom;
			this.PeriodsStartingOnDayTotalsRow(graphObj, rectangleZf, ref oldDay, this._weekDrawSettings.WeekDayFontBold, this._weekDrawSettings.WeekDayFont, colorWeekday, report, this._weekDrawSettings);

			// The grand total row is drawn only after the last day of the range.
			if (isLastDay)
				this.PeriodsStartingOnDayGlobalTotalRow(graphObj, supplementSum, this._weekDrawSettings.WeekDayFontBold, colorWeekday);

			// Counts the day blocks drawn on this page; any page break resets it to 0.
			++this._weeksLine;

			return false;
		}

		private void AddMiLoGTotals(DateTime day, List<DaySupplement> daySupplements, bool countStandbyAsWorkFlag, TimeSpan standbyTime)
		{
			// Adds to the minimum-wage total only for days in the half-open range
			// [_startWagefloor, _endWagefloor). It adds work supplements and absences whose flags
			// pass the driver's MiLoG settings, and adds standby when it is included.
			if (day >= _startWagefloor && day < _endWagefloor)
			{
				PropItem driverType = this.Rules.DriverPropItem;
				if (daySupplements != null)
				{
					foreach (DaySupplement supplement in daySupplements)
					{
						if (supplement.Type == SupplementsCategory.SupplementWork &&
							GetMiLoGIncludeWorkSupplements(driverType?.MilogFlags, supplement.WorkAccountFlag))
						{
							_total_wagefloorhours += supplement.WorkTime;
						}
						else if (supplement.Type == SupplementsCategory.SupplementAbcence &&
							GetMiLoGIncludeAbsences(driverType?.MilogFlags, supplement.AbsenceAccountFlag))
						{
							_total_wagefloorhours += supplement.AbsenceTime;
						}
					}
				}
				if (GetMiLoGIncludeStandBy(driverType?.MilogFlags, countStandbyAsWorkFlag))
					_total_wagefloorhours += standbyTime;
			}
		}

		private bool GetMiLoGIncludeStandBy(int? miLoGFlags, bool countStandbyAsWorkFlag)
		{
			// With no driver flags (null or 0), countStandbyAsWorkFlag alone decides. Otherwise an
			// Exclude state always wins, an Include state adds standby even when the flag is off,
			// and any other state falls back to the flag.
			if (miLoGFlags != null && miLoGFlags > 0)
			{
				var standByState = Milog.GetIncludeStandby(miLoGFlags.Value);
				var standByIncluded = standByState == Milog.MilogFlagState.On || countStandbyAsWorkFlag;

				return standByState != Milog.MilogFlagState.Off && standByIncluded;
			}
			return countStandbyAsWorkFlag;
		}

		private bool GetMiLoGIncludeWorkSupplements(int? miLoGFlags, bool workSupplementAccountFlag)
		{
			// With driver flags, a work supplement counts only when its account flag is set and
			// Milog.GetExcludeSupplements does not return Include; without flags, the account flag
			// alone decides.
			if (miLoGFlags != null && miLoGFlags > 0)
			{
				return Milog.GetExcludeSupplements(miLoGFlags.Value) != Milog.MilogFlagState.On && workSupplementAccountFlag;
			}
			return workSupplementAccountFlag;
		}

		private bool GetMiLoGIncludeAbsences(int? miLoGFlags, bool absenceAccountFlag)
		{
			// With driver flags, an absence counts only when the driver's absence state is Include
			// and its account flag is set; any other state leaves it out.
			if (miLoGFlags != null && miLoGFlags > 0)
			{
				return Milog.GetIncludeAbsences(miLoGFlags.Value) == Milog.MilogFlagState.On && absenceAccountFlag;
			}
			return absenceAccountFlag;
		}

		private void PeriodsStartingOnDayDrawLineHeader(PGraphics graphObj, DateTime day, Font wFont, Brush color)
		{
			// Column 1 shows the short date plus the abbreviated weekday name, and column 0 shows
			// the date alone, both in the current culture.
			WeekColumn c;
			c = this._weekColumns[1];
			if (c != null)
			{
				this.DrawWeek(graphObj, string.Format("{0} {1:ddd}", day.ToShortDateString(), day)
					, wFont, color, c, 1, false, false);
			}

			c = this._weekColumns[0];
			if (c != null)
			{
				this.DrawWeek(graphObj, day.ToShortDateString(), wFont, color, c, 1, false, false);
			}
		}


		private void PeriodsStartingOnDayDrawTimes(PGraphics graphObj, Font wFont, Brush color,
				TimeSpan workTime, TimeSpan maxDayDuration, TimeSpan standbyTime, TimeSpan totalWorkTime)
		{
			// Columns 6, 7 and 8 show work time, standby time and the total passed in, each added
			// to its column total. A work or standby time that reaches maxDayDuration gets a
			// yellow background.
			WeekColumn c;
			c = this._weekColumns[6];
			if (c != null)
			{
				c.TotAdd(workTime);

				if (workTime >= maxDayDuration)
					graphObj.FillRectangle(Brushes.Yellow, c.X + this.pos.Location.X, this.pos.Y,
						c.Width, wFont.Height - 1);

				this.DrawRightAligned(graphObj, workTime, wFont, color,
					c.X + c.Width, null, null);
			}

			//Total standby time column
			c = this._weekColumns[7];
			if (c != null)
			{
				c.TotAdd(standbyTime);

				if (standbyTime >= maxDayDuration)
					graphObj.FillRectangle(Brushes.Yellow, c.X + this.pos.Location.X, this.pos.Y,
						c.Width, wFont.Height - 1);

				this.DrawRightAligned(graphObj, standbyTime, wFont, color,
					c.X + c.Width, null, null);
			}

			//Total worktime column
			c = this._weekColumns[8];
			if (c != null)
			{
				c.TotAdd(totalWorkTime);

				this.DrawRightAligned(graphObj, totalWorkTime, wFont, color,
					c.X + c.Width, null, null);
			}
		}
			
		private void PeriodsStartingOnDayDrawTimes2(PGraphics graphObj, DateTime day, Font wFont, Font sFont, Brush color,
			List<DaySupplement> supplements, TimeSpan autoSaldoCorrTime, ref int dayBottom, int dayTop)
		{
			// Each supplement is drawn on its own line and moves pos.Y down. Afterwards pos.Y
			// returns to dayTop so that column 52 and the holiday balance share the day's first
			// line, while dayBottom keeps how far the supplement lines went.
			if(supplements != null)
			{
				// Milog mod 1 work
				DrawSupplementWorkValues(graphObj, wFont, sFont, color, supplements);

				// Milog mod 2 absences
				DrawSupplementAbsencesValues(graphObj, wFont, sFont, color, supplements);

				// Milog mod 5 correction
				DrawSupplementCorrectionValues(graphObj, wFont, sFont, color, supplements);
			}

			//*** correction of the standard weekly target time 
			//only info not included in the warning distribution
			dayBottom = Math.Max(dayBottom, this.pos.Y);
			this.pos.Y = dayTop;

			WeekColumn c = this._weekColumns[52];
			if (c != null)
			{
				c.TotAdd(autoSaldoCorrTime);

				DrawRightAligned(graphObj, autoSaldoCorrTime, wFont, color,
					c.X + c.Width, null, null);
			}

			//*** Balance Holiday 
			//show Balance time of Lohnzeitraum
			c = this._weekColumns[18];
			// The holiday balance is a running value, so TotSet replaces the column total instead
			// of adding to it. It appears only from Rules._startCalculation on.
			if (c != null && day >= Rules._startCalculation)
			{
				c.TotSet(this._balanceHoliday);

				this.DrawRightAligned(graphObj, this._balanceHoliday, wFont, color, c.X + c.Width, null, null);
			}
		}

		private void DrawSupplementCorrectionValues(PGraphics graphObj, Font wFont, Font sFont, Brush color, List<DaySupplement> supplements)
		{
			// Draws one line per correction: the time in column 50 with a running total, the text
			// clipped by character in column 51, and the comment in column 26. Work and absence
			// lines use the same columns 51 and 26.
			IEnumerable<DaySupplement> correctionSupplements = supplements.Where(x => x.Type == SupplementsCategory.SupplementCorrection);

			foreach (DaySupplement supplement in correctionSupplements)
			{
				WeekColumn c = this._weekColumns[50];
				if (c != null)
				{
					c.TotAdd(supplement.CorrectionTime);

					DrawRightAligned(graphObj, supplement.CorrectionTime, wFont, color,
						c.X + c.Width, null, null);
				}

				c = this._weekColumns[51];
				if (c != null)
				{
					DrawClip(graphObj, supplement.CorrectionString, sFont, color,
						c.X, c.Width, StringTrimming.Character);
				}

				c = this._weekColumns[26];
				if (c != null)
				{
					DrawWeek(graphObj, supplement.CorrectionComment, this._weekDrawSettings.WeekDayFont, color, c, 1,
						false, false);
				}
				pos.Y += wFont.Height;
			}
		}

		private void DrawSupplementWorkValues(PGraphics graphObj, Font wFont, Font sFont, Brush color, List<DaySupplement> supplements)
		{
			// Draws one line per work supplement. The time goes to column 14 with a running total,
			// always in the week day font, and the text and comment go to columns 51 and 26.
			IEnumerable<DaySupplement> workSupplements = supplements.Where(x => x.Type == SupplementsCategory.SupplementWork);

			foreach (DaySupplement supplement in workSupplements)
			{
				WeekColumn c = this._weekColumns[14];
				if (c != null)
				{
					c.TotAdd(supplement.WorkTime);

					this.DrawRightAligned(graphObj, supplement.WorkTime, this._weekDrawSettings.WeekDayFont, color,
						c.X + c.Width, null, null);
				}

				c = this._weekColumns[51];
				if (c != null)
				{
					DrawClip(graphObj, supplement.WorkString, sFont, color,
						c.X, c.Width, StringTrimming.Character);
				}

				c = this._weekColumns[26];
				if (c != null)
				{
					this.DrawWeek(graphObj, supplement.Comment, this._weekDrawSettings.WeekDayFont, color, c, 1,
						false, false);
				}
				pos.Y += wFont.Height;
			}
		}

		private void DrawSupplementAbsencesValues(PGraphics graphObj, Font wFont, Font sFont, Brush color, List<DaySupplement> supplements)
		{
			// Draws one line per absence. The time goes to column 16 with a running total, and the
			// text and comment share columns 51 and 26 with the other supplement kinds.
			IEnumerable<DaySupplement> absenceSupplements = supplements.Where(x => x.Type == SupplementsCategory.SupplementAbcence);
			
			foreach (DaySupplement supplement in absenceSupplements)
			{
				//show absence time
				WeekColumn c = this._weekColumns[16];
				if (c != null)
				{
					c.TotAdd(supplement.AbsenceTime);
					this.DrawRightAligned(graphObj, supplement.AbsenceTime, wFont, color,
						c.X + c.Width, null, null);
				}

				c = this._weekColumns[51];
				if (c != null)
				{
					DrawClip(graphObj, supplement.AbsenceString, sFont, color,
						c.X, c.Width, StringTrimming.Character);
				}

				c = this._weekColumns[26];
				if (c != null)
				{
					this.DrawWeek(graphObj, supplement.Comment, this._weekDrawSettings.WeekDayFont, color, c, 1,
						false, false);
				}
				pos.Y += wFont.Height;
			}
		}

		private void PeriodsStartingOnDayDrawTimes3(PGraphics graphObj, DateTime day, DriverDayActivityExtendedViewRow dbsaldo, Font wFont, Brush color,
				TimeSpan relevantSoldTime, TimeSpan targetTime, TimeSpan dailyTargetTime, TimeSpan workTime, TimeSpan standbyTime, TimeSpan dayDuration)
		{
			// Column 19 shows the relevant balance time and column 20 the target time; both values
			// are added to their column totals.
			WeekColumn c;
			//show day save time
			c = this._weekColumns[19];
			if (c != null)
			{
				c.TotAdd(relevantSoldTime);
				this.DrawRightAligned(graphObj, relevantSoldTime, wFont, color,
					c.X + c.Width, null, null);
			}

			//show day target time of payroll client
			c = this._weekColumns[20];
			if (c != null)
			{
				c.TotAdd(targetTime);
				this.DrawRightAligned(graphObj, targetTime, wFont, color,
					c.X + c.Width, null, null);
			}
		}

		private void PeriodsStartingOnDayTimeShiftReportColumns(PGraphics graphObj, DriverDayActivityExtendedViewRow dbsaldo, Font wFont, Brush color)
		{
		}

		#endregion

	}

}
