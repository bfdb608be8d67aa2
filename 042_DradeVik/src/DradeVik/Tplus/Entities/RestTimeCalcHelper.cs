using DradeVik.Tplus.Entities;
using System;

namespace DradeVik.Tplus.Entities
{
	/// <summary>
	/// Holds the working state of one rest-time calculation; it is filled and read step by step by
	/// the caller, so its values are only consistent during one pass.
	/// </summary>
	public class RestTimeCalcHelper
	{
		public RestTimeCalcHelper(LawInterpretationParameters options)
		{
			// The parameters are fixed for the lifetime of the helper; a change of rules needs a
			// new instance.
			Parameters = options;
		}

		public LawInterpretationParameters Parameters { get; }


		/// <summary>
		/// Die überlappende untere Grenze
		/// </summary>
		public EventElement paus { get; set; }

		public EventElement bPaus1 { get; set; }

		public EventElement bPaus2 { get; set; }

		public DateTime currentShiftStart { get; set; }

		//current (our) day
		public DateTime dayStart { get; set; }
		/// <summary>
		/// Together with dayStart this is the window of the day being evaluated; both are set from
		/// outside and are not validated against each other.
		/// </summary>
		public DateTime dayEnd { get; set; }

		/// <summary>
		/// Start der ferightRange ( retranslation )
		/// </summary>
		public DateTime extend_from { get; set; }

        /// <summary>
        /// End der ferightRange ( retranslation )
        /// </summary>
        public DateTime extend_to { get; set; }

        /// <summary>
        /// If the driver drives the vehicle with a ferry, does he drive the ferry for a rest or equal for part of another rest period too
        /// </summary>
        public DateTime ferryTrainAt { get; set; }

        /// <summary>
        /// Rest Time length is category short
        /// </summary>
        public int numberOfShortRestsInWeek { get; set; }

        /// <summary>
        /// true, if driver is driver AND owner at the same time
        /// </summary>
        public bool hasDriverDrive{ get; set; }

        public bool hasFerryTrain { get; set; }

        public bool hasOutOfScope { get; set; }

        /// <summary>
        /// true, if driver is signed up according to law as one of two drivers (team)
        /// </summary>
        public bool possiblyTeam { get; set; }

        /// <summary>
        /// true, if moving appose the border of two countries
        /// </summary>
        public bool isInternational { get; set; }


        /// <summary>
        /// Userd as a kind  of CursorWindow
        /// </summary>
        public DateTime startRange
        {
            // startRange and endRange move like a cursor across the events; nothing here checks
            // that start is not after end.
            get;
            set;
        }

        public DateTime endRange
        {
            get;
            set;
        }
     }

	/// <summary>
	/// Only the settable limits can vary per rule; the get-only ones are fixed and the same for
	/// every instance.
	/// </summary>
	public class LawInterpretationParameters
	{
        public GaltaFen.DataContract.Infringements.Laws Rulename { get; set; }

		public bool _isSelfDriver { get; set; }

        public TimeSpan PeriodeBreakWork { get; set; }

        public bool OptionPeriodeBreakWork { get; set; }

        public bool OptionPeriodeBreakMidnight { get; set; }

        /// <summary>
        /// Regular daily rest of 11 hours; the reduced one is 9 hours, a split rest needs 3 plus 9.
        /// </summary>
        public TimeSpan PeriodeBreakOrdinary { get; } = TimeSpan.FromHours(11);

        /// <summary>
        /// Settable, unlike the other daily limits, so a caller can lower or raise the minimum.
        /// </summary>
        public TimeSpan PeriodeBreakMin { get; set; } = TimeSpan.FromHours(7);

        public TimeSpan PeriodeBreakShort { get; } = TimeSpan.FromHours(9);

		public TimeSpan PeriodeBreakSplited { get; } = TimeSpan.FromHours(8);

		public TimeSpan PeriodeBreakSplitedTotal { get; } = TimeSpan.FromHours(12);

		public TimeSpan PeriodeBreakPartial { get; } = TimeSpan.FromHours(1);

		public TimeSpan FerryLoad { get; } = TimeSpan.FromHours(1);

		public TimeSpan PeriodeBreakMinPause { get; } = TimeSpan.FromMinutes(15);

		public TimeSpan RecreationSplited1 { get; } = TimeSpan.FromHours(3);

		public TimeSpan RecreationSplited2 { get; } = TimeSpan.FromHours(9);

		/// <summary>
		/// Team drivers are judged over a 30-hour window instead of 24; RestTime.PeriodDuration
		/// uses the same figure.
		/// </summary>
		public TimeSpan TeamPeriodLength { get; } = TimeSpan.FromHours(30);

		public TimeSpan WeekRestOrdinary { get; set; } = TimeSpan.FromHours(45);

		public TimeSpan WeekRestReduced { get; set; } = TimeSpan.FromHours(24);

		public TimeSpan WeekMaxDuration { get; set; } = TimeSpan.FromHours(144);

		public TimeSpan MaxWeekProlongation { get; } = TimeSpan.FromHours(72);

		/// <summary>
		/// 288 hours, twice the 144-hour week maximum, used for international passenger transport.
		/// </summary>
		public TimeSpan WeekMaxIntPersonTransp { get; } = TimeSpan.FromHours(288);
	}
}
