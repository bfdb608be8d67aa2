/*
 * Describes one driver's tariff window and accumulates how much activity time falls inside it.
 * FeedTariff is called once per activity and day, and adds the overlap between the activity
 * interval and that day's window to timePerDay, which grows across calls. The weekday and
 * activity-kind filters live in IsWeekDayInTariff and IsSimpliActityInTariff, which FeedTariff
 * itself does not consult. Report title and header settings sit alongside as properties.
 */
using System;
using GaltaFen.DataContract.TachoGroups;
using GaltaFen.DataContract;

namespace DradeVik.Tplus.Entities
{
	public class TariffPeriod
	{
		public enum SimplifiedActivityCode
		{
			nocode = 0,
			Drive,
			Work,
			StandBy1,
			StandBy2,
			pause,
		};
		public long ixDriver;
		public DateTime validFrom;
		public DateTime validTo;
		public string label;
		public double factor;
		public bool[] weekDays;
		/// <summary>
		/// Bit mask of ActivityMap flags; for example 0x05 selects Drive and Standby.
		/// </summary>
		byte activity;
		/// <summary>
		/// Only Day, Hour and Minute are read from these values; seconds are ignored.
		/// </summary>
		public DateTime startTime; // contain a Day (the starting day is numbered 1), and an Hour
		public DateTime endTime; // contain a Day (the starting day is numbered 1), and an Hour
		/// <summary>
		/// Starts at zero in the constructor, and FeedTariff only ever adds to it.
		/// </summary>
		public TimeSpan timePerDay;
		public TariffDataReportColumn reportColumn;  // to specify in which column this part is displayed in report

		public string Title
		{
			get { return title; }
			set { title = value; }
		}
		public string Subtitle
		{
			get { return subtitle; }
			set { subtitle = value; }
		}

		public bool HasFooter
		{
			get { return hasFooter; }
			set { hasFooter = value; }
		}

		public bool HasHeader
		{
			get { return hasHeader; }
			set { hasHeader = value; if (!hasFooter) { headerTopLeft = ""; headerTopRight = ""; } }
		}

		public string HeaderTopLeft
		{
			get { return headerTopLeft; }
			set { headerTopLeft = value; HasHeader = true; }
		}
		public string HeaderTopRight
		{
			get { return headerTopRight; }
			set { headerTopRight = value; HasHeader = true; }
		}

		private string title;
		private string subtitle;
		private bool hasFooter; 
		private bool hasHeader;
		private string headerTopLeft;
		private string headerTopRight;

		public TariffPeriod(long IxDriver, DateTime from, DateTime to, string lab, double fact, byte activ,
			bool[] wdays, TariffDataReportColumn rptColumn, DateTime start, DateTime end)
		{
			ixDriver = IxDriver;
			validFrom = from; validTo = to;
			label = lab; factor = fact; activity = activ;
			weekDays = wdays; // array of booleans: wheter tariff must be taken into account on this day of week
			reportColumn = rptColumn;
			startTime = start; endTime = end;
			timePerDay = new TimeSpan(); // initialize
		}

		public bool IsWeekDayInTariff(DateTime date)
		// indicates whether this date observe one of the week days on which this tariff period is opend
		{
			// weekDays needs seven entries, one for each DayOfWeek value.
			return weekDays[(int)date.DayOfWeek]; // dayOfWeek go from 0 (sunday) to 6 (saturday)
		}

		public bool IsSimpliActityInTariff(SimplifiedActivityCode simpliAct)
		{
			// nocode, StandBy2 and pause map to None, so they always test false.
			ActivityMap simpliActivity = SimpliTrafficActivityToActivityMap(simpliAct);
			// Example: activity 0x05 tested for Work gives 0x02 & 0x05 = 0, so the result is
			// false.
			return (activity & Convert.ToByte(simpliActivity)) != 0;
		}

		public static TraficActivity.enumActivity ESubtypeToTrafficActivity(Event eve)
		{
			TraficActivity.enumActivity act = TraficActivity.ActivityOf(eve, TraficActivity.enumActivity.None);
			// Activity without a card counts as a pause, whatever ActivityOf returned.
			if (eve.IsNoCardActivity)
				act = TraficActivity.enumActivity.Paus;
			return act;
		}

		ActivityMap SimpliTrafficActivityToActivityMap(SimplifiedActivityCode traffAct)
		{
			switch (traffAct)
			{
				case SimplifiedActivityCode.Drive:
					return ActivityMap.Drive;
				case SimplifiedActivityCode.StandBy1:
					return ActivityMap.Standby;
				case SimplifiedActivityCode.Work:
					return ActivityMap.Work;
				default:
					return ActivityMap.None;
			}
		}

		public void FeedTariff(DateTime tariffDate, DateTime actStart, DateTime actEnd, SimplifiedActivityCode esubtype)
		// declared as a member because need to test validity on members validFrom and validTo
		{
			// The activity must lie wholly inside the validity range, starting at or after
			// validFrom and ending strictly before validTo; otherwise nothing is added.
			if (actStart >= validFrom && actEnd < validTo) // check if there is overlap from valid Tariff Period
			{
				// The window is midnight of tariffDate, shifted by Day minus one days, plus the
				// hour and minute. A start of day 1 at 22:00 and an end of day 2 at 06:00 gives a
				// window from 22:00 to 06:00 the next morning.
				DateTime tariffStart = new DateTime(tariffDate.Year, tariffDate.Month, tariffDate.Day, 0, 0, 0);
				tariffStart = tariffStart.AddDays(this.startTime.Day - 1);
				tariffStart = tariffStart.AddHours(this.startTime.Hour);
				tariffStart = tariffStart.AddMinutes(this.startTime.Minute);
				DateTime tariffEnd = new DateTime(tariffDate.Year, tariffDate.Month, tariffDate.Day, 0, 0, 0);
				tariffEnd = tariffEnd.AddDays(this.endTime.Day - 1);
				tariffEnd = tariffEnd.AddHours(this.endTime.Hour);
				tariffEnd = tariffEnd.AddMinutes(this.endTime.Minute);

				// REMARK! tariffStart and tariffEnd may be on a different day than the event, but it doesn't matter, they just only represent a duration

				if (actStart < tariffStart) // starts before tariffStart
				{
					// An activity that ends at or before the window start adds nothing. With the
					// 22:00 to 06:00 window, 21:00 to 23:00 adds one hour and 21:00 to 07:00 adds
					// eight.
					if (actEnd > tariffStart) // starts before and ends inside, so a part of this activity will be in the tariff period
					{
						if (actEnd <= tariffEnd) // ends inside, so all activity is in the tariff period
						{
							this.timePerDay += actEnd - tariffStart;
						}
						else // ends after too, so only the time lapse included between tariff start and end
						{
							this.timePerDay += tariffEnd - tariffStart;
						}
					}
				}
				else if (actStart < tariffEnd) // starts inside
				{
					// An activity starting at or after the window end adds nothing. With the same
					// window, 05:00 to 07:00 the next morning adds one hour, as tariffEnd minus
					// actStart.
					if (actEnd <= tariffEnd) // ends inside, all the activity is in the tariff period
					{
						this.timePerDay += actEnd - actStart;
					}
					else // starts inside, ends outside, so only the time from activity start to tariff end is in
					{
						this.timePerDay += tariffEnd - actStart;
					}
				}
			}
		}

	} // end TariffPeriod
} // namespace DradeVik.Tplus.Entities
