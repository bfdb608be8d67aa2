/*
 * Models one rest period of a driver: its span, up to two interruptions, a ferry or train time, a
 * classified rest type, bit flags, and day-range bounds used for clipping. Derived properties
 * compute the gross, netto, unsplit and in-range durations and the end of compensation from these
 * stored values. Clone copies the stored values into a new instance, and PrimaryKeyString
 * identifies a rest by driver, timezone and end.
 */
using System;
using DradeVik.Tplus.Utils.KellermannCompareNetObjects;

namespace DradeVik.Tplus.Entities
{
	public class RestTime : IPrimaryKeyString
	{
		#region Type
		/// <summary>
		/// The three boolean Has properties read and write these bits inside FlagInfo, so setting
		/// one flag leaves the other bits unchanged.
		/// </summary>
		[Flags]
		public enum InfoFlags
		{
			None = 0,
			HasDriverDrive = 0x01,
			HasFerryTrain = 0x10,
			HasOutOfScope = 0x20
		}
		public enum RestType
		{
			Iminimal,
			Ishort,
			IOrdinary,
			ITeam,
			ISplited,
			IFerry,  // Ruhezeit auf der Fähre
			IFault,
			IFaultTeam,
			IReducedCompensated,
			IDelayedOrdinary,
			IDelayedShort,
			IReducedNotCompensated,   //2013 Neu
			IFaultNotCompensated,
			IDelayedShortCompensated, //2013 Neu

			IBusRestInternationalReduced,
			IBusRestInternational,
			IBusRestIntFailed,
			IBusRestIntLate,

			IFaultSecondReduced,
			IFirstReducedInternationalNotCompensated,
			ISecondReducedInternationalNotCompensated,
			IFirstReducedInternationalCompensated,
			ISecondReducedInternationalCompensated
		};
		#endregion Type
		private TimeSpan _usedforWeeklyRest;
        // ----------------------------- Properties ------------------------------
        public int index;

		public long IdDriver { get; set; }

		public int Timezone { get; set; }

		public DateTime Start { get; set; }

		public InfoFlags FlagInfo { get; set; }

		public DateTime Interuption1Start { get; set; }

		public DateTime Interuption2Start { get; set; }

		public DateTime Interuption1End { get; set; }

		public DateTime Interuption2End { get; set; }

		public DateTime FerryTranAt { get; set; }

		public bool possiblyTeam { get; set; }

		public DateTime End { get; set; }
		public DateTime dayStart { get; set; }
		public DateTime dayEnd { get; set; }

		public RestType itype { get; set; }

		public int NumberOfShortRestsInWeek { get; set; }

		public bool IsInternational { get; set; }

		public bool HasOutOfScope
		{
			// The setter ORs the bit in for true and masks it out with its complement for false;
			// for example, FlagInfo 0x11 with HasOutOfScope set to true becomes 0x31.
			get { return ( FlagInfo & InfoFlags.HasOutOfScope ) > 0; }
			set { FlagInfo = value ? (FlagInfo | InfoFlags.HasOutOfScope) : (FlagInfo & ~InfoFlags.HasOutOfScope); }
		}

		public bool HasFerryTrain
		{
			get { return (FlagInfo & InfoFlags.HasFerryTrain) > 0; }
			set { FlagInfo = value ? (FlagInfo | InfoFlags.HasFerryTrain) : (FlagInfo & ~InfoFlags.HasFerryTrain); }
		}

		public bool HasDriverDrive
		{
			get { return (FlagInfo & InfoFlags.HasDriverDrive) > 0; }
			set { FlagInfo = value ? (FlagInfo | InfoFlags.HasDriverDrive) : (FlagInfo & ~InfoFlags.HasDriverDrive); }
		}

		public TimeSpan UsedforWeeklyRest
		{
			get => _usedforWeeklyRest;
            set {  _usedforWeeklyRest =value;}
		}

		public TimeSpan UsedForCompensation = TimeSpan.Zero;

		public TimeSpan TimeToNext;

		public bool WeekBeforeWasOrdinaryWeekRest;

        // ----------------------------- Constructor ------------------------------

        public RestTime()
		{
			// A new rest starts with timezone -1, and both other constructors inherit this value
			// through this().
			Timezone = -1;
		}

		public RestTime(RestType type) : this()
		{
			itype = type;
		}

		public RestTime(DateTime start, DateTime end) : this()
		{
			Start = start;
			End = end;
		}

        // ---------------------------------- Methods ------------------------------

        public bool IsRestTimeOrdinary()
		{
			return (itype == RestType.IOrdinary || itype == RestType.IDelayedOrdinary);
		}

		public TimeSpan TotalDuration
		{
			get { return (End > Start) ? End - Start : TimeSpan.Zero; }
		}

		public TimeSpan UnsplitedDuration
		{
			get
			{
				if (End > Start)
				{
					// For a split rest only the part after the first interruption counts: Start
					// 20:00, Interuption1End 23:00 and End 07:00 give 8 hours.
					if (itype == RestType.ISplited)
						// Braucht man ja sonst nicht ;) - nur für das Resttime-Event der gleichen Periode
						return End - Interuption1End;
					else
						return End - Start;
				}
				else
					return TimeSpan.Zero;
			}
		}

		public DateTime UnsplitedStart
		{
			get
			{
				if (itype == RestType.ISplited)
					return Interuption1End;

				return Start;
			}
		}

		public TimeSpan NettoDuration
		{
			get
			{
				if (End > Start)
				{
					// Both interruption spans are subtracted from the gross span, and an unset
					// interruption has default values at both ends, so it subtracts zero. A result
					// of zero or less is returned as zero.
					TimeSpan netto = End - Start - (Interuption1End - Interuption1Start) - (Interuption2End - Interuption2Start);
					if (netto > TimeSpan.Zero)
						return netto;
				}
				return TimeSpan.Zero;
			}
		}

		public TimeSpan NettoInRangeDuration
		{
			get
			{
				// Clips the end at dayEnd before subtracting the interruptions, so only the part
				// of the rest up to the day boundary is counted.
				DateTime end = End < dayEnd ? End : dayEnd;
				if (end > Start)
				{
					TimeSpan netto = end - Start - (Interuption1End - Interuption1Start) - (Interuption2End - Interuption2Start);
					if (netto > TimeSpan.Zero)
						return netto;
				}
				return TimeSpan.Zero;
			}
		}

		public DateTime EndOfCompensation
		{
			get
			{
				// The minimum rest is 11 hours for IOrdinary and 9 hours for every other type,
				// raised to UsedforWeeklyRest when that is longer. For example, a short rest
				// starting at 22:00 with 1 hour used for compensation ends compensation at 08:00
				// the next day.
				TimeSpan minPause = TimeSpan.FromHours(11);
				if (itype != RestType.IOrdinary)
					minPause = TimeSpan.FromHours(9);

				if (UsedforWeeklyRest > minPause)
					minPause = UsedforWeeklyRest;

				return Start + UsedForCompensation + minPause;
			}
		}


        // ----------------------------- Properties ------------------------------
        public RestTime RelatedRestTime { get; set; }   //used as an Event
		public RestTime MappedWeeklyRest { get; set; }  //used as an Event

		public string DiffString(DateTime time)
		{
			// Prefixes the time with v when it falls before the start day, with * when it falls on
			// the start day, and with a blank when it falls on a later day, so ToString shows day
			// offsets.
			if (time < Start.Date)
				return "v" + time.ToString("HH:mm");
			if (time < Start.Date.AddDays(1))
				return "*" + time.ToString("HH:mm");
			return " " + time.ToString("HH:mm");
		}

		public override string ToString()
		{
			return string.Format(
				"{0}-{1} ({14}) day:{2}-{3} / int1:{4}-{5} int2:{6}-{7} / ferry:{8} {9} RInWk:{10} / / {11} {12} {13}",
				Start,
				DiffString(End),        //1
				DiffString(dayStart),   //2
				DiffString(dayEnd),     //3
				Interuption1Start,      //4
				Interuption1End,        //5
				Interuption2Start,      //6
				Interuption2End,        //7
				FerryTranAt,            //8
				itype,                  //9
				NumberOfShortRestsInWeek, //10
				HasDriverDrive,         //11
				HasFerryTrain,          //12
				HasOutOfScope,          //13
				TotalDuration.ToString() //14
			);
		}

        public int PeriodDuration
		{
			// Team rest types use a 30-hour reference period, and all other types use 24 hours.
			get { return (itype == RestType.ITeam || itype == RestType.IFaultTeam) ? 30 : 24; }
		}

		public RestTime Clone()
		{
			// RelatedRestTime, MappedWeeklyRest and WeekBeforeWasOrdinaryWeekRest keep their
			// defaults in the copy, while FlagInfo is rebuilt through the three flag properties.
			RestTime tmp = new RestTime
			{
				IdDriver = IdDriver,
				Timezone = Timezone,
				Interuption1Start = Interuption1Start,
				Interuption2Start = Interuption2Start,
				Interuption1End = Interuption1End,
				Interuption2End = Interuption2End,
				FerryTranAt = FerryTranAt,
				Start = Start,
				End = End,
				dayStart = dayStart,
				dayEnd = dayEnd,
				itype = itype,
				NumberOfShortRestsInWeek = NumberOfShortRestsInWeek,
				index = index,
				UsedForCompensation = UsedForCompensation,
				UsedforWeeklyRest = UsedforWeeklyRest,
				TimeToNext = TimeToNext,
				HasDriverDrive = HasDriverDrive,
				HasFerryTrain = HasFerryTrain,
				HasOutOfScope = HasOutOfScope,
				IsInternational = IsInternational,
				possiblyTeam = possiblyTeam
			};

			return tmp;
		}

		private int CompareTo(RestTime other)
		{
			// Orders by driver, then timezone, then end time, the same three values that make up
			// PrimaryKeyString.
			int result = 0;
			result = IdDriver.CompareTo(other.IdDriver);
			if (result == 0)
				result = Timezone.CompareTo(other.Timezone);
			if (result == 0)
				result = End.CompareTo(other.End);

			return result;
		}

		public string PrimaryKeyString
		{
			get { return "Drv: " + IdDriver + " Tz: " + Timezone + " End:" + End.ToString(); }
		}
	}
}
