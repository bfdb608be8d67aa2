using System;
using System.Collections.Generic;
using System.Linq;

namespace DradeVik.Tplus.Entities
{
	[Serializable]
	public class DriverDayShiftSplit : DriverDayShiftBase
	{
		/// <summary>
		/// These values are plain codes and are not declared as Flags. IsInDay equals IsStartDay |
		/// IsEndDay numerically, and PostDaily equals PreDaily | PreSum.
		/// </summary>
		public enum SplitTypes
		{
			Undefined = 0,

			// If the this update is joined with a part of the data item, the DayInfo is known for the joined interval/day
			// This means, we know the way in the day of the item, that was taken and we know the start and end date/time of the day
			// Data from a shift that starts befor other data might define
			// This now defines, that it was before the start of the interval Day (so the driver might have started his shift before it was on the tacho)
			PreDaily = 0x0001,

			// Summing up that PreInfo was calculated before to be able to report warnings or notifications on the preceeding day
			PreSum = 0x0002,

			// This now defines, that it was after the end of the interval Day (so the driver might have started his shift to early marking the end of the shift)
			PostDaily = 0x0003,

			// Summing up that PreInfo was calculated before to be able to report warnings or notifications on the preceeding day
			PostSum = 0x0004,

			PreStart = 0x0010,

			PostStart = 0x0011,

			// Daily basket type flags

			// This basket contains the start of the shift
			IsStartDay = 0x0100,

			// This basket also contains the end of the shift
			// (IsStartDay | IsEndDay) == this basket contains the whole shift
			IsEndDay = 0x0200,

			// Is in day means that this basket take all upper flags to see what it is
			IsInDay = 0x0300,

			// This basket just completes a day time wise at the beginning and the end
			IsSpanningDay = 0x0400
		}

		public DriverDayShiftSplit() { }

		public DriverDayShiftSplit(DateTime day, SplitTypes splitInfo = SplitTypes.Undefined)
		{
			this.Day = day;
			this.SplitInfo = splitInfo;
		}

		public DriverDayShiftSplit(DriverDayShiftBase peri, DateTime day, SplitTypes splitInfo = SplitTypes.Undefined)
			: this(day, splitInfo)
		{
			this.IdDriver = peri.IdDriver;
			this.Timezone = peri.Timezone;
			this.Start = peri.Start;
			this.End = peri.End;
			// SplitInfo is derived only when none was passed, so an explicit value passed by the
			// caller wins.
			if(this.SplitInfo == SplitTypes.Undefined)
				this.SplitInfo = this.BuildSplitInfo();
		}

		public DateTime Day { get; set; }

		public SplitTypes SplitInfo { get; set; }

		public SplitTypes BuildSplitInfo()
		{
			// Days outside the shift's StartDay to EndDay range get Undefined.
			if(this.Day < this.StartDay || this.Day > this.EndDay)
				return SplitTypes.Undefined;
			// A one-day shift is IsInDay even when Day is also its start day, so this test has to
			// come before the start-day test.
			if(this.StartDay == this.EndDay)
				return SplitTypes.IsInDay;
			if(this.StartDay == this.Day)
				return SplitTypes.IsStartDay;
			if(this.EndDay == this.Day)
				return SplitTypes.IsEndDay;
			// Strictly between the start day and the end day. Example: a shift from the 1st to the
			// 3rd gives IsSpanningDay for the 2nd.
			return SplitTypes.IsSpanningDay;
		}

		/// <summary>
		/// Base fields are copied but SplitInfo comes from newInfo and is not recomputed.
		/// </summary>
		public DriverDayShiftSplit Clone(DateTime day, SplitTypes newInfo)
		{
			DriverDayShiftSplit ret = new DriverDayShiftSplit(day, newInfo);
			this.CopyTo(ret);
			return ret;
		}

		/// <summary>
		/// Builds the negated copy used for subtracting this split from a day total.
		/// </summary>
		public DriverDayShiftSplit CloneMinus(DateTime day, SplitTypes newInfo)
		{
			DriverDayShiftSplit ret = new DriverDayShiftSplit(day, newInfo);
			this.CopyInvertTo(ret);
			return ret;
		}

		public override string ToString()
		{
			return string.Format("{0} Drv:{1} {2} {3}", this.Day.ToShortDateString(), this.IdDriver.ToString("##### "), this.PeriodSumString(), this.SplitInfo);
		}
	}
}
