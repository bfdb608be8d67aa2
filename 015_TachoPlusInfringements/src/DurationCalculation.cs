/*
 * Sums tachograph activity time over time windows. Each span is clipped to the window before its
 * overlap is added. Overloads taking local times convert both bounds with TimeUtils.ToUtctime and
 * hand off to the matching Utc method. Several results are cut down to whole minutes.
 * DurationPeriodActivity fills a period's drive, work, standby and pause buckets, and together
 * with BiggestContinousWorkUtc it stops early once activities pass the window, so it expects the
 * list ordered by start. CountDays counts distinct calendar days with drive, available or standby
 * activity.
 */
using System;
using System.Collections.Generic;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Utils;
using eSlotIdent = DradeVik.Tplus.Entities.SlotTypes;

namespace TachoPlus.Infringements {

	public class DurationCalculation {
		
		/// <summary>
		/// Berechnet die Lenkzeit für die aktuelle Doppelwoche
		/// </summary>
		/// <param name="week">Die Woche</param>
		/// <param name="currentDay">Der aktuelle Tag</param>
		public static TimeSpan DoubleWeekDriveTime(List<TraficActivity> traficActivityCollection, WeekColumn week, DateTime currentDay, TimeZoneInfo timeZoneInfo) {
			TimeSpan drive;
			// A drive total cached on the week is returned unchanged; only when the week has none
			// is it rebuilt from last week's drive time plus the week's own lastWeekTime.
			week.DoubleWeekTotalTimeClear(out bool hasDrive, out drive, out TimeSpan lastWeekTime);
			if (!hasDrive) {
				// Without activities there is nothing to sum, so the double-week drive time is
				// zero.
				if (traficActivityCollection == null)
					drive = TimeSpan.Zero;
				else
					drive = LastWeekDriveTime(traficActivityCollection, currentDay, timeZoneInfo) + lastWeekTime;
			}
			return drive;
		}

		/// <summary>
		/// Calculates the drive duration for the last week before current day
		/// </summary>
		/// <param name="traficActivityCollection">Trafic activities</param>
		/// <param name="currentDay">Current day</param>
		public static TimeSpan LastWeekDriveTime(List<TraficActivity> traficActivityCollection, DateTime currentDay, TimeZoneInfo timeZoneInfo) {
			DateTime dateLastWeek = TimeUtils.GetLastDayOfWeekFromDate(currentDay, DayOfWeek.Monday); // Lenkzeit letzte Woche
			// The summed window runs from seven days before dateLastWeek to the day before it,
			// taken as local time (showUtc false) and converted with the given zone.
			DateTime dateFromLastWeek = dateLastWeek.AddDays(-7);
			var lastWeekTime = Duration(traficActivityCollection, TraficActivity.enumActivity.Drive, dateFromLastWeek, dateLastWeek.AddDays(-1), false, timeZoneInfo);
			return lastWeekTime;
		}

		public static void DurationPeriodActivity(PeriodActivity act, List<TraficActivity> traficActivityCollection, bool forVuView) {
			bool driveSet = false;
			bool hasDrive = false;
			for (int i = 0; i < traficActivityCollection.Count; i++) {
				hasDrive = false;
				var trafic = traficActivityCollection.Get(i);
				// This break relies on the list being sorted by start: every later activity is
				// taken to begin after the period too.
				if (trafic.StartUtc >= act.EndUtc)
					break;
				// trafic activities that end before this period starts or have no positive duration are skipped
				if (trafic.EndUtc <= act.StartUtc || (trafic.EndUtc <= trafic.StartUtc))
					continue;
				// In VU view, for slots above the driver slot, only activities recorded by that
				// slot's driver count toward the period.
				if (forVuView && trafic.ActuatorName != act.GetDriverName() && act.Slot > eSlotIdent.Driver)
					continue;
				var start = trafic.StartUtc;
				var end = trafic.EndUtc;
				if (start < act.StartUtc)
					start = act.StartUtc.Date.AddHours(act.StartUtc.Hour).AddMinutes(act.StartUtc.Minute);
				if (end > act.EndUtc)
					end = act.EndUtc;
				var duration = end - start;
				// Clipping can leave end before start, so negative spans add nothing.
				if (duration < TimeSpan.Zero)
					duration = TimeSpan.Zero;
				bool setFirstLastActivity = true;
				switch (trafic.Activity) {
				case TraficActivity.enumActivity.available:
					act.Work += duration;
					break;
				case TraficActivity.enumActivity.Drive:
				case TraficActivity.enumActivity.driveInsecure:
					hasDrive = true;
					// Drive is reset once, at the first drive span, so prior content is replaced
					// rather than added to; a period with no drive keeps its earlier Drive value.
					if (!driveSet) {
						act.Drive = TimeSpan.Zero;
						driveSet = true;
					}
					// Out-of-scope driving is counted twice: once in OutDrive and again in the
					// full Drive total.
					if (trafic.OutOfScope)
						act.OutDrive += duration;
					act.Drive += duration;
					break;
				case TraficActivity.enumActivity.Standby:
				case TraficActivity.enumActivity.driversingle:
					act.Standby += duration;
					break;
				default:
					// Other activities count as work only when flagged TimaWork; otherwise they do
					// not move the first or last activity times either.
					if (trafic.TimaWork)
						act.Work += duration;
					else
						setFirstLastActivity = false;
					break;
				}
				if (setFirstLastActivity) {
					if (act.FirstActivityUtc == DateTime.MinValue || act.FirstActivityUtc > start)
						act.FirstActivityUtc = start;
					if (act.LastActivityUtc < end)
						act.LastActivityUtc = end;
					if (hasDrive) {
						if (act.FirstDriveUtc == DateTime.MinValue || act.FirstDriveUtc > start)
							act.FirstDriveUtc = start;
						if (act.LastDriveUtc < end)
							act.LastDriveUtc = end;
					}
				}
				// A span that runs past the period end closes the walk, since no later span can
				// fall inside it.
				if (trafic.EndUtc > act.EndUtc)
					break;
			}
			// Pause is whatever remains of the period after drive, work and standby, so it absorbs
			// gaps not covered by any activity.
			act.Pause = act.ActivityDuration - (act.Drive + act.Work + act.Standby);
		}

		public static System.TimeSpan Duration(List<TraficActivity> traficActivityCollection, TraficActivity.enumActivity act, DateTime from, DateTime to, bool showUtc, TimeZoneInfo timeZoneInfo) {
			return Duration(traficActivityCollection, act, from, to, null, showUtc, timeZoneInfo);
		}

		public static System.TimeSpan Duration(List<TraficActivity> traficActivityCollection, TraficActivity.enumActivity act, DateTime from, DateTime to, string eventSourceName, bool showUtc, TimeZoneInfo timeZoneInfo) {
			return DurationUtc(traficActivityCollection, act, TimeUtils.ToUtctime(from, showUtc, timeZoneInfo), TimeUtils.ToUtctime(to, showUtc, timeZoneInfo), eventSourceName);
		}

		public static TimeSpan DurationUtc(List<TraficActivity> traficActivityCollection, TraficActivity.enumActivity act, DateTime from, DateTime to) {
			return DurationUtc(traficActivityCollection, act, from, to, null);
		}

		public static Dictionary<TraficActivity.enumActivity, TimeSpan> Duration(List<TraficActivity> traficActivityCollection, TraficActivity.enumActivity[] activities, DateTime from, DateTime to, bool showUtc, long? eventSourceId, TimeZoneInfo timeZoneInfo) {
			return DurationUtc(traficActivityCollection, activities, TimeUtils.ToUtctime(from, showUtc, timeZoneInfo), TimeUtils.ToUtctime(to, showUtc, timeZoneInfo), eventSourceId);
		}

		public static Dictionary<TraficActivity.enumActivity, TimeSpan> DurationUtc(List<TraficActivity> traficActivityCollection, TraficActivity.enumActivity[] activities, DateTime fromUtc, DateTime toUtc, long? eventSourceId = null) {
			Dictionary<TraficActivity.enumActivity, TimeSpan> result = new Dictionary<TraficActivity.enumActivity, TimeSpan>();
			// Every requested activity starts at zero, so it appears in the result even with no
			// matching span; a duplicate entry in activities makes Add throw.
			foreach (TraficActivity.enumActivity act in activities)
				result.Add(act, TimeSpan.Zero);

			TimeSpan duration;
			foreach (TraficActivity trafic in traficActivityCollection) {
				// TryGetValue filters out activities that were not requested. A span ending
				// exactly at fromUtc passes the test but adds zero.
				if (result.TryGetValue(trafic.Activity, out duration) && trafic.EndUtc >= fromUtc && trafic.StartUtc < toUtc) {
					if (!eventSourceId.HasValue || eventSourceId.Value == trafic.StartEvent.EventsourceId) {
						// The four cases add only the overlap: for a window 10:00–12:00, a span
						// 09:30–11:00 adds 1 hour and a span 09:00–13:00 adds the full 2 hours.
						if (trafic.StartUtc < fromUtc && trafic.EndUtc > toUtc)
							duration += toUtc - fromUtc;
						else if (trafic.StartUtc < fromUtc)
							duration += trafic.EndUtc - fromUtc;
						else if (trafic.EndUtc > toUtc)
							duration += toUtc - trafic.StartUtc;
						else
							duration += trafic.Duration;

						result[trafic.Activity] = duration;
					}
				}
			}
			return result;
		}

		/// <summary>
		///  Die Duration kommt im aktuellen .Net Framwork auf Grund von Rundungsproblemen in gewissen Kulturen zu ungenauen Minutenwerten. Also wird die Duration auf Stunde und Minute abgeschnitten.
		/// </summary>
		public static TimeSpan DurationUtc(List<TraficActivity> traficActivityCollection, TraficActivity.enumActivity act, DateTime fromUtc, DateTime toUtc, string eventSourceName) {
			TimeSpan duration = TimeSpan.Zero;
			foreach (TraficActivity trafic in traficActivityCollection) {
				if (trafic.Activity == act && trafic.EndUtc >= fromUtc && trafic.StartUtc < toUtc) {
					if (eventSourceName == null || eventSourceName == trafic.EventSourceName) {
						if (trafic.StartUtc < fromUtc && trafic.EndUtc > toUtc)
							duration += toUtc - fromUtc;
						else if (trafic.StartUtc < fromUtc)
							duration += trafic.EndUtc - fromUtc;
						else if (trafic.EndUtc > toUtc)
							duration += toUtc - trafic.StartUtc;
						else
							duration += trafic.Duration;
					}
				}
			}
			// Truncation keeps whole days, hours and minutes: 1 day 2:30:45 becomes 1.02:30:00,
			// and seconds never round up.
			return new TimeSpan((int)duration.TotalDays, duration.Hours, duration.Minutes, 0);
		}

		public static TimeSpan BiggestContinousWork(List<TraficActivity> traficActivityCollection, DateTime from, DateTime to, bool showUtc, TimeZoneInfo timeZoneInfo) {
			return BiggestContinousWorkUtc(traficActivityCollection, TimeUtils.ToUtctime(from, showUtc, timeZoneInfo), TimeUtils.ToUtctime(to, showUtc, timeZoneInfo));
		}

		/// <summary>
		/// Drive and available spans extend the current run; any other activity lasting at least
		/// one minute ends it, so a 2-hour drive, a 30-second break and a 1-hour drive count as one
		/// 3-hour run.
		/// </summary>
		public static TimeSpan BiggestContinousWorkUtc(List<TraficActivity> traficActivityCollection, DateTime fromUtc, DateTime toUtc) {
			TimeSpan duration = TimeSpan.Zero;
			TimeSpan biggestContiniousWork = TimeSpan.Zero;
			foreach (TraficActivity trafic in traficActivityCollection) {
				if (trafic.EndUtc >= fromUtc && trafic.StartUtc < toUtc) {
					if (trafic.Activity == TraficActivity.enumActivity.Drive || trafic.Activity == TraficActivity.enumActivity.available) {
						if (trafic.StartUtc < fromUtc && trafic.EndUtc > toUtc)
							duration += toUtc - fromUtc;
						else if (trafic.StartUtc < fromUtc)
							duration += trafic.EndUtc - fromUtc;
						else if (trafic.EndUtc > toUtc)
							duration += toUtc - trafic.StartUtc;
						else
							duration += trafic.Duration;

						if (duration > biggestContiniousWork)
							biggestContiniousWork = duration;
					} else {
						if (trafic.Duration.TotalMinutes >= 1) {
							if (duration > biggestContiniousWork)
								biggestContiniousWork = duration;
							duration = TimeSpan.Zero;
						}
					}
				} else if (trafic.StartUtc == toUtc) {
					// An activity starting exactly at the range end closes the current run; it is
					// kept if longer than an earlier run.
					if (duration > biggestContiniousWork)
						biggestContiniousWork = duration;
				}

				// This assumes the list is sorted by start: once a span starts at or after toUtc,
				// no later one can overlap the window.
				if (trafic.StartUtc >= toUtc)
					break;
			}
			return new TimeSpan((int)biggestContiniousWork.TotalDays, biggestContiniousWork.Hours, biggestContiniousWork.Minutes, 0);
		}

		public static TimeSpan TimaDuration(List<TraficActivity> traficActivityCollection, DateTime from, DateTime to, bool displayUTC) {
			// A null time zone is passed, so the conversion depends on how ToUtctime handles that.
			return TimaDurationUtc(traficActivityCollection, TimeUtils.ToUtctime(from, displayUTC, null), TimeUtils.ToUtctime(to, displayUTC, null));
		}

		public static TimeSpan TimaDurationUtc(List<TraficActivity> traficActivityCollection, DateTime fromUtc, DateTime toUtc) {
			TimeSpan duration = TimeSpan.Zero;
			foreach (TraficActivity trafic in traficActivityCollection) {
				// Only plain activities flagged TimaWork count, each clipped to the window like
				// the other duration sums.
				if (trafic.Activity == TraficActivity.enumActivity.plain && trafic.EndUtc >= fromUtc && trafic.StartUtc < toUtc) {
					if (trafic.TimaWork) {
						if (trafic.StartUtc < fromUtc && trafic.EndUtc > toUtc)
							duration += toUtc - fromUtc;
						else if (trafic.StartUtc < fromUtc)
							duration += trafic.EndUtc - fromUtc;
						else if (trafic.EndUtc > toUtc)
							duration += toUtc - trafic.StartUtc;
						else
							duration += trafic.Duration;
					}
				}
			}
			return new TimeSpan((int)duration.TotalDays, duration.Hours, duration.Minutes, 0);
		}

		public static int CountDays(List<TraficActivity> traficActivityCollection, DateTime from, DateTime to) {
			int cnt = 0;
			DateTime dayPrev = DateTime.MinValue;
			// Moving to forward one day makes it an exclusive bound that includes the whole last
			// day. The strict greater-than on from excludes a span starting exactly at from.
			to = to.AddDays(1);
			foreach (TraficActivity trafic in traficActivityCollection) {
				if ((trafic.Activity == TraficActivity.enumActivity.Drive || trafic.Activity == TraficActivity.enumActivity.available || trafic.Activity == TraficActivity.enumActivity.Standby)) {
					if (trafic.Start < to && trafic.Start > from)
						if (trafic.Start.Date > dayPrev.Date) {
							cnt++;
							dayPrev = trafic.Start;
						}
					
					if (trafic.End > from && trafic.End < to)
						if (trafic.End.Date > dayPrev.Date) {
							cnt++;
							dayPrev = trafic.End;
						}
				}
			}
			return cnt;
		}
	}
}
