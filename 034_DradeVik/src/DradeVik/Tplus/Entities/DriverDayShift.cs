using DradeVik.Tplus.TachographBaseTypes;
using System;

namespace DradeVik.Tplus.Entities
{
	/// <summary>
	/// Common activity fields. The duration is in whole minutes and is the only length information.
	/// No end time is stored.
	/// </summary>
	public class DayActivityBase
	{
		public int DurationMinutes { get; set; }
		public GaltaFen.DataContract.TachoGroups.ActivityDetailFlags ActivityDetailFlag { get; set; }
		public GaltaFen.DataContract.TachoGroups.EventSubtypes SourceEventSubType { get; set; }
		public DradeVik.Tplus.TachographBaseTypes.Enums.EventTypes SourceEventType { get; set; }
		public DateTime EventUtcTime { get; set; }
		public DateTime EventLocalTime { get; set; }

		/// <summary>
		/// Shows the UTC span, with the end derived as EventUtcTime plus DurationMinutes.
		/// EventLocalTime is not shown.
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0:s} - {1:s} : {2} m type:{3} subt:{4} activty:{5}", 
				this.EventUtcTime, this.EventUtcTime.AddMinutes(this.DurationMinutes), 
				this.DurationMinutes, this.SourceEventType, this.SourceEventSubType, this.ActivityDetailFlag);
		}
	}

	/// <summary>
	/// Information for a single Driver Day Activity item including shift attribution
	/// </summary>
	/// <remarks>
	/// A <see cref="DriverDayActivityInfo"/> does not contain a "DriverDayShiftItem" meaning that the header info is not included
	/// Multiple <see cref="DriverDayActivityInfo"/> instances are assigned to a single "DriverDayShiftItem"
	/// </remarks>
	public class DriverDayActivityInfo : DayActivityBase
	{
		public long IdDriver { get; set; }
		public int Timezone { get; set; }

		public DateTime StartDay { get; set; }    // Date with 00:00:00.000
		public int StartMinute { get; set; } // Minutes since start of day
		/// <summary>
		/// All three shift fields stay null until the activity has been attributed to a shift.
		/// </summary>
		public DriverDayShiftItem.InfoFlags? ShiftInfo { get; set; } // refers to the attributed shift
		public DateTime? ShiftStart { get; set; } // refers to the attributed shift
		public DateTime? ShiftEnd { get; set; } // refers to the attributed shift

		/// <summary>
		/// Rebuilt from the day and the minute offset. StartMinute beyond 1439 rolls over into
		/// following days.
		/// </summary>
		public DateTime Start
		{
			get { return StartDay.AddMinutes(StartMinute); }
		}
		/// <summary>
		/// Example: StartMinute 1380 with DurationMinutes 120 ends at 01:00 on the next day.
		/// </summary>
		public DateTime End
		{
			get { return StartDay.AddMinutes(StartMinute + DurationMinutes); }
		}

		public override string ToString()
		{
			return string.Format("{0} {1} - {2} ({3}) {4} {5} {6}", this.StartDay.ToShortDateString(), this.Start.ToShortTimeString(), this.End.ToShortTimeString(), this.DurationMinutes, this.ActivityDetailFlag, this.SourceEventSubType, this.ShiftInfo);
		}
	}
}
