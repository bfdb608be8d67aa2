using System;

namespace DradeVik.Tplus.Entities
{
	#region TrailerBase
	[Serializable]
	public class DriverDayShiftBase
	{
		public DriverDayShiftBase()
		{
		}

		/// <summary>
		/// Bequem konstruktor
		/// </summary>
		public DriverDayShiftBase(long idDriver, int timezone, DateTime start, DateTime end)
		{
			IdDriver = idDriver;
			Timezone = timezone;
			Start = start;
			End = end;
		}

		#region Properties
		public long IdDriver { get; set; }
		public int Timezone { get; set; }

		public DateTime Start { get; set; }
		/// <summary>
		/// EndTime
		/// </summary>
		public DateTime End { get; set; }

		public short MtDrive { get; set; }
		public short MtWork { get; set; }
		public short MtStandby { get; set; }
		public short MtShortPause { get; set; }

		public short MtTima { get; set; }
		public short MtTimaShortWork { get; set; }

		public short MtDriveExternal { get; set; }
		public short MtWorkExternal { get; set; }
		public short MtStandbyExternal { get; set; }
		public short MtShortPauseExternal { get; set; }
		#endregion

		#region Calculated Props
		public DateTime StartDay
		{
			get { return Start.Date; }
		}

		public DateTime EndDay
		{
			// Subtracting one millisecond makes a shift ending exactly at midnight count for the
			// day before; 08.03 22:00–09.03 00:00 gives EndDay 08.03, not 09.03.
			get { return (End.AddMilliseconds(-1)).Date; } //-1 weils um Mitternacht geht
		}

		public short MtStart
		{
			// Minutes since midnight of the start day, 0..1439; 06:30 gives 390.
			get { return (short)(Start - StartDay).TotalMinutes; }
		}

		public short MtEnd
		{
			// Measured from EndDay, so a shift ending at midnight gets 1440 rather than 0; values
			// stay within 0..1440 and fit a short.
			get { return (short)(End - EndDay).TotalMinutes; }
		}

		public short MtTotalWork
		{
			// The sum is done in int and cast back to short, so totals above 32767 minutes wrap to
			// negative.
			get { return (short)(MtDrive + MtWork + MtStandby + MtShortPause); }
		}

		public short MtTotalWorkExternal
		{
			get { return (short)(MtDriveExternal + MtWorkExternal + MtStandbyExternal + MtShortPauseExternal); }
		}

		/// <summary>
		/// Only the four own accounts are checked; Tima and external minutes do not count.
		/// </summary>
		public bool IsZero
		{
			get { return MtDrive == 0 && MtWork == 0 && MtStandby == 0 && MtShortPause == 0; }
		}


		public TimeSpan TotalDuration
		{
			// A zero or inverted period yields zero, never a negative span.
			get { return (End > Start) ? End - Start : TimeSpan.Zero; }
		}

		public int DurationMin => (int)TotalDuration.TotalMinutes;
		#endregion Calculated Props

		#region Methods
		protected void CopyTo(DriverDayShiftBase ret)
		{
			ret.IdDriver = IdDriver;
			ret.Timezone = Timezone;
			ret.Start = Start;
			ret.End = End;
			ret.MtDrive = MtDrive;
			ret.MtWork = MtWork;
			ret.MtStandby = MtStandby;
			ret.MtShortPause = MtShortPause;
			ret.MtTima = MtTima;
			ret.MtTimaShortWork = MtTimaShortWork;

			ret.MtDriveExternal = MtDriveExternal;
			ret.MtWorkExternal = MtWorkExternal;
			ret.MtStandbyExternal = MtStandbyExternal;
			ret.MtShortPauseExternal = MtShortPauseExternal;
		}

		/// <summary>
		/// Every minute field is negated so the copy can be booked against the original and cancel
		/// it; times and driver are copied unchanged. Negating -32768 stays -32768.
		/// </summary>
		protected void CopyInvertTo(DriverDayShiftBase ret)
		{
			ret.IdDriver = IdDriver;
			ret.Timezone = Timezone;
			ret.Start = Start;
			ret.End = End;
			ret.MtDrive = (short)(-MtDrive);
			ret.MtWork = (short)(-MtWork);
			ret.MtStandby = (short)(-MtStandby);
			ret.MtShortPause = (short)(-MtShortPause);
			ret.MtTima = (short)(-MtTima);
			ret.MtTimaShortWork = (short)(-MtTimaShortWork);

			ret.MtDriveExternal = (short)(-MtDriveExternal);
			ret.MtWorkExternal = (short)(-MtWorkExternal);
			ret.MtStandbyExternal = (short)(-MtStandbyExternal);
			ret.MtShortPauseExternal = (short)(-MtShortPauseExternal);
		}

		public override string ToString()
		{
			return string.Format("Drv:{0:#####} {1} {2}", IdDriver, PeriodSumString(), PeriodSumStringExternal());
		}

		protected string PeriodSumString()
		{
			return string.Format("{0}-{1} D:{2} W{3} S:{4} Tima:{5} ShortP:{6} TShortp:{7}",
								 Start, End, ToHHMM(MtDrive), ToHHMM(MtWork), ToHHMM(MtStandby), ToHHMM(MtTima), ToHHMM(MtShortPause), ToHHMM(MtTimaShortWork));
		}

		protected string PeriodSumStringExternal()
		{
			return "Di:" + ToHHMM(MtDriveExternal) + " Wi" + ToHHMM(MtWorkExternal) + " Si:" + ToHHMM(MtStandbyExternal) + " ShortPi:" + ToHHMM(MtShortPauseExternal);
		}

		/// <summary>
		/// Shows the minutes, then hours and minutes; 125 gives "125(2:5)". The "#" format prints
		/// nothing for zero parts.
		/// </summary>
		protected string ToHHMM(int m)
		{
			return string.Format("{0:####}({1:###}:{2:##})", m, m / 60, m % 60);
		}
		#endregion Methods
	} // Base
	#endregion TrailerBase

	#region Split
	[Serializable]
	public class DriverDayShiftSplit : DriverDayShiftBase
	{
		#region Types
		/// <summary>
		/// Einteilung des gesplitteten Eintrags
		/// </summary>
		public enum SplitTypes
		{
			/// <summary>
			/// Nicht für den Tag enthalten 
			/// </summary>
			Undefined = 0,

			/// <summary>
			/// Konten
			/// ===
			/// F Ist das Sum-Konto 
			/// Negatives Ergebniss wird in Überzeit(¿?) transferiert
			///		==> EventBased-Daten abholen und damit die Drehung auf das Dily-Konto rechnen. Das Daily-Konto wird auch im Group-Report angezeigt ;-(
			///		==> Sind Timas und ShortPausen überhaupt EventBased-Daten? -ja
			///		==> TotalTime von AfterTimaOfferPeriod abziehen
			/// </summary>
			PreDaily,  // Tages-Konto
			PreSum,   // Summen-Konto. Hier werden die gearbeiteten Zeiten abgezogen. 

			PostDaily,
			PostSum,

			/// <summary>
			/// PreStart equals 16 and PostStart 17; the day flags from 0x100 up can be OR-ed with
			/// these without colliding.
			/// </summary>
			PreStart = 0x10,
			PostStart = 0x11,

			IsStartDay = 0x100,
			IsEndDay = 0x200,
			/// <summary>
			/// A shift that starts and ends on the same day carries both the start-day and end-day
			/// bits.
			/// </summary>
			IsInDay = IsStartDay | IsEndDay,
			IsSpanningDay = 0x400
		}
		#endregion Types

		#region Construction
		public DriverDayShiftSplit()
			: base()
		{
		}

		/// <summary>
		/// This runs before Start and End are set, so no split kind is built here; the constructor
		/// taking a period builds it after its times are set.
		/// </summary>
		public DriverDayShiftSplit(DateTime day, SplitTypes splitInfo = SplitTypes.Undefined)
		{
			Day = day;
			SplitInfo = splitInfo;
		}

		public DriverDayShiftSplit(DriverDayShiftBase peri, DateTime day, SplitTypes splitInfo = SplitTypes.Undefined)
			: this(day, splitInfo)
		{
			IdDriver = peri.IdDriver;
			Timezone = peri.Timezone;
			Start = peri.Start;
			End = peri.End;
			if (SplitInfo == SplitTypes.Undefined)
				SplitInfo = BuildSplitInfo();
		}
		#endregion Construction

		#region Props
		public DateTime Day { get; set; }

		public SplitTypes SplitInfo { get; set; }
		#endregion Props

		#region Methods
		/// <summary>
		/// Order matters: the same-day check must come before the start and end checks, or a
		/// one-day shift would only get IsStartDay.
		/// </summary>
		public SplitTypes BuildSplitInfo()
		{
			// Days outside the shift get Undefined, so a caller cannot tell them apart from "not
			// yet set".
			if (Day < StartDay || Day > EndDay)
				return SplitTypes.Undefined;

			// If the shift begins and end at the same day, treat it like a midnight cross shift, since this is the way its been handled in the past
			if (StartDay == EndDay)
				return SplitTypes.IsInDay;

			if (StartDay == Day)
				return SplitTypes.IsStartDay;

			if (EndDay == Day)
				return SplitTypes.IsEndDay;

			return SplitTypes.IsSpanningDay;
		}

		/// <summary>
		/// CopyTo overwrites the driver and times but not Day or SplitInfo, which come from the
		/// arguments.
		/// </summary>
		public DriverDayShiftSplit Clone(DateTime day, SplitTypes newInfo)
		{
			DriverDayShiftSplit ret = new DriverDayShiftSplit(day, newInfo);
			CopyTo(ret);
			return ret;
		}

		public DriverDayShiftSplit CloneMinus(DateTime day, SplitTypes newInfo)
		{
			DriverDayShiftSplit ret = new DriverDayShiftSplit(day, newInfo);
			CopyInvertTo(ret);
			return ret;
		}

		public override string ToString()
		{
			return string.Format("{0} Drv:{1} {2} {3}", Day.ToShortDateString(), IdDriver.ToString("##### "), PeriodSumString(), SplitInfo);
		}
		#endregion Methods
	} // Split
	#endregion
}
