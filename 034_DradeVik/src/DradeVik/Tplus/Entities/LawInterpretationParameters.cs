/*
 * Holds a Laws value, two option flags and a set of time spans as one parameter object. Get-only
 * durations keep their initial values. The settable ones (PeriodeBreakWork, PeriodeBreakMin, the
 * two weekly rest values and WeekMaxDuration) can be changed per instance, and nothing here checks
 * their ranges or how they relate to each other.
 */
using System;
using GaltaFen.DataContract.Infringements;

namespace DradeVik.Tplus.Entities
{
	public class LawInterpretationParameters
	{
		public Laws Rulename { get; set; }

		public bool _isSelfDriver { get; set; }

		public TimeSpan PeriodeBreakOrdinary { get; } = TimeSpan.FromHours(11.0);


		/// <summary>
		/// Unlike its neighbours it has no initializer, so it stays TimeSpan.Zero until a caller
		/// sets it.
		/// </summary>
		public TimeSpan PeriodeBreakWork { get; set; }

		public TimeSpan PeriodeBreakMin { get; set; } = TimeSpan.FromHours(7.0);


		public TimeSpan PeriodeBreakShort { get; } = TimeSpan.FromHours(9.0);


		public TimeSpan PeriodeBreakSplited { get; } = TimeSpan.FromHours(8.0);


		public TimeSpan PeriodeBreakSplitedTotal { get; } = TimeSpan.FromHours(12.0);


		public TimeSpan PeriodeBreakPartial { get; } = TimeSpan.FromHours(1.0);


		public TimeSpan FerryLoad { get; } = TimeSpan.FromHours(1.0);


		public TimeSpan PeriodeBreakMinPause { get; } = TimeSpan.FromMinutes(15.0);


		/// <summary>
		/// RecreationSplited1 and RecreationSplited2 add up to 3 h + 9 h = 12 h, the same as
		/// PeriodeBreakSplitedTotal. They are separate constants, though, and no code derives one
		/// from another.
		/// </summary>
		public TimeSpan RecreationSplited1 { get; } = TimeSpan.FromHours(3.0);


		public TimeSpan RecreationSplited2 { get; } = TimeSpan.FromHours(9.0);


		public TimeSpan TeamPeriodLength { get; } = TimeSpan.FromHours(30.0);


		public TimeSpan WeekRestOrdinary { get; set; } = TimeSpan.FromHours(45.0);


		public TimeSpan WeekRestReduced { get; set; } = TimeSpan.FromHours(24.0);


		public TimeSpan WeekMaxDuration { get; set; } = TimeSpan.FromHours(144.0);


		public TimeSpan MaxWeekProlongation { get; } = TimeSpan.FromHours(72.0);


		public TimeSpan WeekMaxIntPersonTransp { get; } = TimeSpan.FromHours(288.0);


		/// <summary>
		/// Both option flags default to false until set.
		/// </summary>
		public bool OptionPeriodeBreakWork { get; set; }

		public bool OptionPeriodeBreakMidnight { get; set; }
	}
}
