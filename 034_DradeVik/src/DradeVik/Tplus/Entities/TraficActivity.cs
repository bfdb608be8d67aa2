/*
 * Models one stretch of tachograph activity with its start, its end and the next activity's start,
 * each kept as a DateTimeOffset. Every time setter converts through TimeUtils using ShowUtc and
 * TimeZoneInfo, so those two must be set before any time; the constructors that take them assign
 * them first, while the parameterless one leaves them false and null. ActivityOf classifies an
 * event into an activity kind, CompareTo orders by UTC start, and CloneWithinDay clips a copy to
 * one day.
 */
using System;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Entities.Sys;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.Utils.KellermannCompareNetObjects;
using GaltaFen.DataContract;
using TimeSpan = System.TimeSpan;

namespace DradeVik.Tplus.Entities
{
	public class TraficActivity : IComparable, IPrimaryKeyString
	{
		public TimeSpan NightTime = TimeSpan.Zero;
		public Event StartEvent;
		public bool OutOfScope = false;
		private EventTypes _overrideEventType = EventTypes.NoOperation;
		public bool TimaWork = false;
		/// <summary>
		/// The numbers are explicit and not consecutive: 4 and 13 are unused, and NoCardDrive takes
		/// 5 though it is listed later. A new member needs a number no other member has, since C#
		/// accepts duplicate values silently.
		/// </summary>
		public enum enumActivity
		{
			None = 0,
			Paus = 1,
			Work = 2,
			Drive = 3,
			Standby = 6,
			StandbyTeam = 7,
			SimplifiedDrive = 8, //simplified
			SimplifiedPause = 9, //simplified
			SimplifiedNothing = 10, //simplified
			TimeOverlap = 11, //special for week free time
			TeamDriver = 12,
			TimaShortPause = 14,

			// Names the tree uses that have no counterpart above: members of their own.
			ActOther = 15,
			BB = 16,
			BereitschaftImRoller = 17,
			Drive_Disabled = 18,
			driveInsecure = 19,
			driversingle = 20,
			DrivingManual = 21,
			eAktivity = 22,
			eRuhezeit45 = 23,
			eRuhezeit96 = 24,
			Fourandhalf = 25,
			Group = 26,
			LinkedDriveButAllowedWorkTime = 27,
			NegativeOverlap = 28,
			NoCardDrive = 5,
			plain = 29,
			Rest = 30,
			SilentTimaPeriod = 31,
			simplifiedWork = 32,
			Sonstiges = 33,
			StadtverkehrOderMenschlicheMuskelkraft = 34,
			Work_Avaliable = 35,
			wzb = 36,
			available = 37
		}

		public TraficActivity.enumActivity Activity;

		public TimeSpan Slot2Time { get; set; }

		public byte[] IxEventSource
		{
			get
			{
				if (StartEvent == null)
					return null;
				else
					return StartEvent.EventSourceIdentification;
			}
		}

		public string EventSourceName
		{
			get
			{
				if (StartEvent == null)
					return CommonValues.UnknownName;
				else
					return StartEvent.EventSourceName;
			}
		}

		public string ActuatorName
		{
			get
			{
				if (StartEvent == null)
					return CommonValues.UnknownName;
				else
					return StartEvent.ActuatorName;
			}
		}

		public bool ShowUtc { get; private set; }
		public TimeZoneInfo TimeZoneInfo { get; private set; }

		private DateTimeOffset? _start = null;
		private DateTimeOffset? _end = null;
		private DateTimeOffset? _next = null;

		public RestTime NeighbourWeeklyRest { get; set; }
		public bool FerryTrainInFollowingRest { get; set; }
		public bool? PlaceOfEntryBeginDone { get; set; }
		public bool? PlaceOfEntryEndDone { get; set; }

		public EventTypes EventType
		{
			get
			{
				// A set override wins over StartEvent; assigning NoOperation clears it, so the
				// getter falls back to StartEvent's event type.
				if (_overrideEventType != EventTypes.NoOperation)
					return _overrideEventType;
				if (StartEvent != null)
					return StartEvent.EventType;
				else
					return EventTypes.NoOperation;
			}
			set { _overrideEventType = value; }
		}

		public DateTime Start
		{
			get
			{
				// An unset time reads as DateTime.MinValue; otherwise DateTimeOffset.DateTime
				// gives the clock time in the stored offset, while StartUtc gives the same instant
				// in UTC.
				if (_start == null)
					return DateTime.MinValue;
				else
					return ((DateTimeOffset)_start).DateTime;
			}
			set { this._start = TimeUtils.FromDisplayTime(value, ShowUtc, TimeZoneInfo); }
		}

		public DateTime StartUtc
		{
			get
			{
				if (_start == null)
					return DateTime.MinValue;
				else
					return ((DateTimeOffset)_start).UtcDateTime;
			}
			set { this._start = TimeUtils.FromUtcTime(value, ShowUtc, TimeZoneInfo); }
		}

		public DateTime End
		{
			get
			{
				if (_end == null)
					return DateTime.MinValue;
				else
					return ((DateTimeOffset)_end).DateTime;
			}
			set { this._end = TimeUtils.FromDisplayTime(value, ShowUtc, TimeZoneInfo); }
		}

		public DateTime EndUtc
		{
			get
			{
				if (_end == null)
					return DateTime.MinValue;
				else
					return ((DateTimeOffset)_end).UtcDateTime;
			}
			set { _end = TimeUtils.FromUtcTime(value, ShowUtc, TimeZoneInfo); }
		}

		public DateTime Next
		{
			get
			{
				if (_next == null)
					return DateTime.MinValue;
				else
					return ((DateTimeOffset)_next).DateTime;
			}
			set { this._next = TimeUtils.FromDisplayTime(value, ShowUtc, TimeZoneInfo); }
		}

		public DateTime NextUtc
		{
			get
			{
				if (_next == null)
					return DateTime.MinValue;
				else
					return ((DateTimeOffset)_next).UtcDateTime;
			}
			set { this._next = TimeUtils.FromUtcTime(value, ShowUtc, TimeZoneInfo); }
		}

		public TimeSpan TimeToNext
		{
			get
			{
				// The gap from this activity's end to the next start, zero when Next is unset or
				// not after End; End 10:00 and Next 10:30 give 30 minutes.
				if (NextUtc > EndUtc)
					return NextUtc - EndUtc;
				else
					return TimeSpan.Zero;
			}
		}

		public TimeSpan Duration
		{
			get
			{
				// Zero when the span is empty or reversed, otherwise TimeUtils.TimeDiff of the UTC
				// times with both flags set.
				if (EndUtc > StartUtc)
					return DradeVik.Tplus.Utils.TimeUtils.TimeDiff(EndUtc, StartUtc, true, true);
				return TimeSpan.Zero;
			}
		}

		public TraficActivity()
		{
		}

		public TraficActivity(bool showUtc, TimeZoneInfo timeZoneInfo)
		{
			ShowUtc = showUtc;
			TimeZoneInfo = timeZoneInfo;
		}

		public TraficActivity(enumActivity activity, DateTime startUtc, DateTime endUtc,
			bool showUtc, TimeZoneInfo timeZoneInfo)
			: this(activity, startUtc, endUtc, false, showUtc, timeZoneInfo)
		{

		}

		public TraficActivity(enumActivity activity, DateTime startUtc, DateTime endUtc, bool outOfScope,
			bool showUtc, TimeZoneInfo timeZoneInfo)
		{
			ShowUtc = showUtc;
			TimeZoneInfo = timeZoneInfo;
			Activity = activity;
			StartUtc = startUtc;
			EndUtc = endUtc;
			OutOfScope = outOfScope;
		}

		public TraficActivity(TraficActivity refActivity)
		{
			// Times are copied through their UTC properties after ShowUtc and TimeZoneInfo. The
			// override event type, NeighbourWeeklyRest, FerryTrainInFollowingRest and the
			// PlaceOfEntry flags are not copied, so a copy reports StartEvent's event type.
			ShowUtc = refActivity.ShowUtc;
			TimeZoneInfo = refActivity.TimeZoneInfo;
			StartEvent = refActivity.StartEvent;
			Activity = refActivity.Activity;
			StartUtc = refActivity.StartUtc;
			EndUtc = refActivity.EndUtc;
			NextUtc = refActivity.NextUtc;
			OutOfScope = refActivity.OutOfScope;
			TimaWork = refActivity.TimaWork;
			NightTime = refActivity.NightTime;
			Slot2Time = refActivity.Slot2Time;
		}

		public static TraficActivity.enumActivity ActivityOf(Event eve, TraficActivity.enumActivity defaultActiv, bool isVehicleView = false)
		{
			// The first matching check decides: a ValidityDateChanged event at 23:59:59, or a slot
			// 2 event in vehicle view, keeps the default. The ending checks come before drive,
			// work and standby, so an event that is both a slot 1 ending and a drive gives Paus.
			if ((int)eve.EventSubType == (int)GaltaFen.DataContract.TachoGroups.EventSubtypes.ValidityDateChanged
			    && eve.DateTime.TimeOfDay == new TimeSpan(23, 59, 59))
				return defaultActiv;
			if (eve.IsSlot2 && isVehicleView)
				return defaultActiv;
			else if (eve.IsKnownDriverActivityEnding && !isVehicleView)
				return enumActivity.Paus;
			else if (eve.IsSlot1ActivityEnding)
				return enumActivity.Paus;
			else if (eve.IsDrive)
				return enumActivity.Drive;
			else if (eve.IsWork)
				return enumActivity.Work;
			else if (eve.IsStandby)
				return enumActivity.Standby;
			else
			{
				return defaultActiv;
			}
		}

		public int CompareTo(object o)
		{
			// Orders by UTC start; a null or non-TraficActivity argument throws.
			return this.StartUtc.CompareTo(((TraficActivity)o).StartUtc);
		}

		public string PrimaryKeyString
		{
			// Built from the display start only, so two activities with the same start share a
			// key.
			get { return string.Format("Start: {0}", Start); }
		}

		public TraficActivity CloneWithinDay(DateTime day)
		{
			// Returns null when the activity ends by midnight at the start of the day or starts at
			// or after the day's AbsoluteEnd; both comparisons use display times.
			if (this.End <= day.Date // Ending with the day
			    || this.Start >= DateTimeExtension.AbsoluteEnd(day)) // beginning next day
				return null;

			TraficActivity act = new TraficActivity(this);
			// The copy is clamped: for day Tuesday and an activity from Monday 22:00 to Tuesday
			// 02:00, the start becomes Tuesday 00:00 converted to UTC and the end stays.
			if (act.Start < day.Date)
				act.StartUtc = TimeUtils.ToUtctime(day.Date, ShowUtc, TimeZoneInfo);
			if (act.End > day.Date.AbsoluteEnd())
				act.EndUtc = TimeUtils.ToUtctime(day.Date.AbsoluteEnd(), ShowUtc, TimeZoneInfo);
			return act;
		}

		public override string ToString()
		{
			return string.Format("{0} ({1}) Act:{2} Ev:{3} Next:{4} StartEve:{5}", DurationString(Start, End), Duration, Activity, EventType, Next.ToShortDateString() + Next.ToString(" HH:mm"), StartEvent==null?"-": StartEvent.IxEvent.ToString());
		}

		private string DurationString(DateTime start, DateTime end)
		{
			string str = start.ToShortDateString() + start.ToString(" HH:mm - ");
			// A reversed span prints the literal 99:99 99; otherwise the end time is followed by
			// the day count, so 22:00 on one day to 02:00 the next gives "22:00 - 02:00 01".
			if (end < start)
				str += "99:99 99";
			else
				str += end.ToString("HH:mm") + (end.Date - start.Date).TotalDays.ToString(" 00");
			return str;
		}
	}
}
