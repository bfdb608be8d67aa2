/*
 * Part of the Illustrator class that draws report text across several lines when it is too wide,
 * and builds display text for event subtypes. Event text is blank for NewControl events unless
 * _isLicenceExpertOrPoliceControl is set. WeekDrawSettings must get its fonts from
 * InitWeekDayFonts before GetNecessaryWeekDrawHeight can read them. SetShowWeekBool turns the week
 * summary rows on only for Sundays, and that height grows with each one shown.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using DradeVik.Tplus.Utils;
using Dradevik.Tplus.Printing;
using System.Drawing.Printing;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes;
using Enums = DradeVik.Tplus.TachographBaseTypes.Enums;

using GaltaFen.DataContract.TachoGroups;

#endregion

namespace TachoPlus.Personal;

public partial class Illustrator : IDisposable
{    
	#region PRIVATE STATIC METHODS
	/// <summary>
	/// Position is passed by ref, so after the call its Y lies just below the last line drawn and
	/// the caller can go on from there. Each line moves Y down by the font height plus 2 pixels.
	/// </summary>
	private static void DrawTextInMoreLinesIfTooBig(PGraphics graphObj, Rectangle rectangleZf, ref Rectangle position, Font font2Use, Brush color, int tab, string text)
	{
		// Text that fits is drawn as a single unwrapped line.
		List<string> textToDraw = new List<string> { text };
		if (graphObj.MeasureString(text, font2Use).Width + (tab + position.X) > rectangleZf.Width)
		{
			// Estimates characters per line by dividing the free width by the width of "_". For
			// example, a width of 500, a tab of 20 and X of 30 leave 450; with "_" 9 wide that
			// gives 50, and the next line makes it 60.
			float linesize = (rectangleZf.Width - tab - position.X) / graphObj.MeasureString("_", font2Use).Width;
			// Allows 20% more characters per line than the underscore estimate gives.
			linesize *= 1.2f;
			textToDraw = StringUtils.WordWrap(text, (int)linesize);
		}
		foreach (string s in textToDraw)
		{
			graphObj.DrawString(s, font2Use, color, position.X + tab, position.Y);
			position.Y += (int)font2Use.GetHeight() + 2;
		}
	}

	#endregion
	/// <summary>
	/// NewControl events give an empty string unless _isLicenceExpertOrPoliceControl is true. All
	/// other events use the static overload.
	/// </summary>
	public string SubtypeValueText(Event eve)
	{
		if (_isLicenceExpertOrPoliceControl == false && eve.EventType == Enums.EventTypes.NewControl)
		{
			return "";
		}
		return SubtypeValueText(eve.EventSubType, eve.Value);
	}


	/// <summary>
	/// Adds a space and the subtype name after the value text from Event.SubtypeValueText. The
	/// description output is not used.
	/// </summary>
	public static string SubtypeValueText(EventSubtypes subtype, string value){
		string name, descr;
		return Event.SubtypeValueText(subtype, value, out name, out descr) + " " + name;
	}
	/// <summary>
	/// Holds the events of one actor for the day range FromDay to ToDay.
	/// </summary>
	internal class DriverEventsCache
	{
		public int ActuactorId { get; set; }
		public EventsCollection Events { get; set; }
		public DateTime FromDay { get; set; }
		public DateTime ToDay { get; set; }
	}
	#region private Methods
	internal string WeekAverage(DateTime ofDay)
	{
		return null;
	}

	#endregion

	internal static TimeSpan ToSpan(double minutes)
	{
		return TimeSpan.FromMinutes(minutes);
	}

	/// <summary>
	/// Runs the disposing path, then stops the finalizer from running.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// The _disposed flag makes repeated calls do nothing. The disposing argument is not read.
	/// </summary>
	protected virtual void Dispose(bool disposing)
	{
		if (!_disposed)
		{
			_disposed = true;
		}
	}

	#region internal private declaration: driver/day activity for a TreeView

	enum DriverListCols
	{
		Name,
		CardNumber,
		Start,
		End,
		TotalTime,
		Km,
		KmStart,
		KmEnd
	}
	/// <summary>
	/// Three states, where Default stands apart from both True and False.
	/// </summary>
	internal enum TreeState
	{
		True,
		False,
		Default
	}


	class DriverDayActivityExtendedViewRow
	{
	}
	#endregion

	#region private internal week view declaration
	class WeekDrawSettings
	{
        /// <summary>
        /// Scales every font from one base size. With a scale of 10, the title is 7.5, the day and
        /// bold fonts are 10, and the small font is 9.
        /// </summary>
        public void InitWeekDayFonts(string fontName, float scale)
        {
            ColumnTitleFont = new Font(fontName, scale * 0.75f);
            WeekDayFont = new Font(fontName, scale);
            WeekDayFontBold = new Font(fontName, scale, FontStyle.Bold);
            WeekDayFontSmall = new Font(fontName, scale * 0.9f);
        }
        public bool ShowWeekTotal { get; set; }
		public bool ShowWeekRestPeriod { get; set; }
		public bool ShowWeekDriveAverage { get; set; }
		public bool ShowDoubleWeekTotal { get; set; }
		public Font WeekDayFont { get; set; }
		public Font ColumnTitleFont { get; set; }
		public Font WeekDayFontBold { get; set; }
		public Font WeekDayFontSmall { get; set; }

        /// <summary>
        /// Clears all four flags first, so only Sunday rows take the CurrentOption values and every
        /// other day shows no week summary.
        /// </summary>
        public void SetShowWeekBool(DateTime day){
            ShowWeekTotal = ShowWeekRestPeriod = ShowWeekDriveAverage = ShowDoubleWeekTotal = false;
            if (day.DayOfWeek == DayOfWeek.Sunday)
            {
                ShowWeekTotal = CurrentOptionWeekTotalView;
                ShowWeekRestPeriod = CurrentOptionWeekRestPeriodView;
                ShowWeekDriveAverage = CurrentOptionDrivingAverageView;
                ShowDoubleWeekTotal = CurrentOptionDoubleWeekDrivingTimeView;
            }
        }

        /// <summary>
        /// Counts seven day rows in WeekDayFont plus one WeekDayFontBold row for each summary
        /// shown. With heights of 15 and 16 and two flags on, the result is 105 + 32 = 137.
        /// </summary>
        public int GetNecessaryWeekDrawHeight()
        {
            int necessaryWeekDrawHeight = WeekDayFont.Height * 7;
            if (ShowWeekTotal) { necessaryWeekDrawHeight += WeekDayFontBold.Height; }
            if (ShowWeekRestPeriod) { necessaryWeekDrawHeight += WeekDayFontBold.Height; }
            if (ShowWeekDriveAverage) { necessaryWeekDrawHeight += WeekDayFontBold.Height; }
            if (ShowDoubleWeekTotal) { necessaryWeekDrawHeight += WeekDayFontBold.Height; }
            return necessaryWeekDrawHeight;
        }
	}

	/// <summary>
	/// Last comes after every column, so its integer value equals the number of columns before it.
	/// </summary>
	internal enum WeekCol
	{
		week_view,
		weekDay_view,
		begin_view,
		end_view,
		periodDriveTime_view,
		driveTime_view,
		workTime_view,
		standByTime_view,
		totalWorkTime_view,
		periodTotalWorkTime_view,
		pauses_view,
		presenceTime_view,
		nightWorkTime_view,
		driveInterruptTime_view,
		optionalTime_view,
		optTimeType_view,
		abscenceTime_view,
		absTimeType_view,
		balanceHoliday_view,
		relevantSoldTime_view,
		shouldTime_view,
		overTime_view,
		overTimeSaldo_view,
		totalLaw_view,
		overTimeSaldoLaw_view,
		vehicleDrivenKilometers_view,
		Remarks_view,
		vehicleKilometersAtMidnight_view,
		vehicle_view,
		beginvh_view,
		endvh_view,
		driveTimevh_view,
		workTimevh_view,
		standByTimevh_view,
		steerWorkStandTimevh_view,
		pausesvh_view,
		presenceTimevh_view,
		vehicleDrivenKilometersvh_view,
		vehicleBeginKilometersvh_view,
		vehicleEndKilometersvh_view,
		arg_1_band_night_work_view,
		arg_2_night_work_view,
		arg_3_band_work_view,
		arg_4_band_night_work_sum_view,
		arg_5_night_work_sum_view,
		arg_6_band_work_sum_view,
		arg_7_night_work_days_sum_view,
		arg_8_continous_night_work_saldo_view,
		arg_9_night_work_saldo_view,
		arg_A_band_work_saldo_view,
		saldoCorr_view,
		saldoCorrType_view,
		saldoAutomaticCorrection_view,
		report_0_view,
		report_1_view,
		report_2_view,
		report_3_view,
		report_4_view,
		last
	};
	#endregion

}
