/*
 * Stores one driver shift interval with its start, end, timezone and per-activity minute counts,
 * and derives calendar-day positions from them. StartDay/EndDay and MtStart/MtEnd place the
 * interval on days, treating End as exclusive. Derived classes use CopyTo to duplicate a shift and
 * CopyInvertTo to get a copy whose counts are negated. ToString joins PeriodSumString and
 * PeriodSumStringExternal for logging.
 */
using System;

namespace DradeVik.Tplus.Entities
{
	[Serializable]
	public class DriverDayShiftBase
	{
		public DriverDayShiftBase() { }

		public DriverDayShiftBase(long idDriver, int timezone, DateTime start, DateTime end)
		{
			this.IdDriver = idDriver;
			this.Timezone = timezone;
			this.Start = start;
			this.End = end;
		}

		/// <summary>
		/// Shift information
		/// </summary>
		public long IdDriver { get; set; }
		
		public int Timezone { get; set; }

		public DateTime Start { get; set; }
						  
		public DateTime End { get; set; }				  

		/// <summary>
		/// Detailed shift time info, if not "HasDriverDrive" in FlagInfo, Drive time equals the whole item.
		/// </summary>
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

		public DateTime StartDay
		{
			get
			{
				return this.Start.Date;	
			}
		}

		public DateTime EndDay
		{
			get
			{
				DateTime test = this.End;
				// Stepping back one millisecond makes End exclusive: an End at exactly midnight
				// yields the previous date, while an End at 00:01 keeps its own date.
				test = test.AddMilliseconds(-1);
				return test.Date;
			}
		}

		public short MtStart
		{ 
			get 
			{
				// Minutes since midnight of Start's date, with any fraction truncated by the cast;
				// a Start at 22:15 gives 1335.
				TimeSpan tmm = this.Start - this.StartDay;
				return (short)tmm.TotalMinutes;
			}
		}

		public short MtEnd
		{
			get 
			{
				// Measured from EndDay, so an End at midnight gives 1440 rather than 0, and an End
				// at 06:30 gives 390.
				TimeSpan tmm = this.End - this.EndDay;
				return (short)tmm.TotalMinutes;
			}
		}

		public short MtTotalWork
		{
			get
			{
				// Only the four own-activity counts; Tima and TimaShortWork are not part of this
				// total.
				return (short)(this.MtDrive + this.MtWork + this.MtStandby + this.MtShortPause);
			}
		}

		public short MtTotalWorkExternal
		{
			get
			{
				return (short)(this.MtDriveExternal + this.MtWorkExternal + this.MtStandbyExternal + this.MtShortPauseExternal);
			}
		}

		public bool IsZero
		{
			get
			{
				// Tima and external minutes are not checked, so a zero item may still carry them.
				return this.MtDrive == 0 && this.MtWork == 0 && this.MtStandby == 0 && this.MtShortPause == 0;
			}
		}

		public TimeSpan TotalDuration
		{
			get
			{
				// A reversed or empty interval yields zero instead of a negative span.
				return (this.End <= this.Start) ? TimeSpan.Zero : (this.End - this.Start);
			}
		}

		public int DurationMin
		{
			get
			{
				return (int)this.TotalDuration.TotalMinutes;
			}
		}

		protected void CopyTo(DriverDayShiftBase ret)
		{
			ret.IdDriver = this.IdDriver;
			ret.Timezone = this.Timezone;
			ret.Start = this.Start;
			ret.End = this.End;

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

		protected void CopyInvertTo(DriverDayShiftBase ret)
		{
			ret.IdDriver = this.IdDriver;
			ret.Timezone = this.Timezone;
			ret.Start = this.Start;
			ret.End = this.End;

			// Every count is negated while the time range stays the same, so adding the copy's
			// counts to the source's gives zero.
			ret.MtDrive = (short) -MtDrive;
			ret.MtWork = (short) -MtWork;
			ret.MtStandby = (short) -MtStandby;
			ret.MtShortPause = (short) -MtShortPause;
			ret.MtTima = (short) -MtTima;
			ret.MtTimaShortWork = (short) -MtTimaShortWork;
			ret.MtDriveExternal = (short) -MtDriveExternal;
			ret.MtWorkExternal = (short) -MtWorkExternal;
			ret.MtStandbyExternal = (short) -MtStandbyExternal;
			ret.MtShortPauseExternal = (short) -MtShortPauseExternal;
		}

		/// <summary>
		/// Überschreibung der Objektmethode
		/// </summary>
		public override string ToString()
		{
			return string.Format("Drv:{0:#####} {1} {2}", this.IdDriver, this.PeriodSumString(), this.PeriodSumStringExternal());
		}

		protected string PeriodSumString()
		{
			return string.Format("{0}-{1} D:{2} W{3} S:{4} Tima:{5} ShortP:{6} TShortp:{7}",
				this.Start, this.End, 
				ToHHMM(this.MtDrive), ToHHMM(this.MtWork), ToHHMM(this.MtStandby), 
				ToHHMM(this.MtTima), ToHHMM(this.MtShortPause), ToHHMM(this.MtTimaShortWork));
		}

		protected string PeriodSumStringExternal()
		{
			return "Di:" + ToHHMM(this.MtDriveExternal) + " Wi" + ToHHMM(this.MtWorkExternal) + 
				" Si:" + ToHHMM(this.MtStandbyExternal) + " ShortPi:" + ToHHMM(this.MtShortPauseExternal);
		}

		protected string ToHHMM(int m)
		{
			// Prints the raw minutes, then hours and remainder. The minutes are not zero-padded,
			// so 135 prints as 135(2:15) and 65 as 65(1:5).
			return string.Format("{0:####}({1:###}:{2:##})", m, m / 60, m%60);
		}
	}
}
