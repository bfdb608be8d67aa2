/*
 * Analyses and edits a driver's activity events held in an EventsCollection. FindNearest and
 * MinutesToNext convert a displayed time to UTC, swap the collection's filter to driver-relevant
 * activities, probe around that time with the collection's cursor and restore the filter before
 * returning. setActivity overwrites a time span with one activity: it walks the sorted activity
 * events, collects manual changes to remove and new changes to add, and lets
 * AddLastEventIfNecessary close the span with the activity that resumes afterwards. It asks before
 * driving events are affected, then applies the removals and additions and re-sorts. MoveFirst,
 * GetActual, GetNext and GetPrevious all share one cursor on the collection, so their call order
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using DradeVik.Windows.Forms;
using GaltaFen.DataContract.TachoGroups;
using System.Windows.Forms;
using GaltaFen.DataContract.DayGraphics;
using TachoPlus.Properties;
using DradeVik.Resources;

namespace TachoPlus.Personal
{
	public class HelpersAnalyse
	{
		/// <summary>
		/// Returns, in display time, the timestamp of the driver activity event closest to anfang.
		/// With no event at all, the result is one day above DateTime.MinValue, converted to
		/// display time. Ties favour the earlier event. For anfang 10:00 with events at 9:55 and
		/// 10:07, the forward gap is 7 minutes and the backward gap is 5, so 9:55 wins. With events
		/// at 9:56 and 10:04, both gaps are 4 and 9:56 is still chosen.
		/// </summary>
		public static DateTime FindNearest(DateTime anfang, EventsCollection events, bool showUtc, TimeZoneInfo timeZoneInfo)
		{
			DateTime nearestTime = DateTime.MinValue.AddDays(1.0);
			EventsCollectionFilter filter = events.Filter;
			// The caller's filter is saved and restored at the end, because the collection and its
			// filter belong to the caller.
			events.Filter = HelpersAnalyse.EventsFilterDriverAll;
			anfang = anfang.ToUtctime(showUtc, timeZoneInfo);
			events.MoveFirst(new DateTime?(anfang));
			Event nearest = events.GetActual();
			if (nearest == null)
			{
				// No event from anfang onward, so the result falls back to the event reached by
				// stepping back from the end.
				events.MoveLast(null);
				nearest = events.GetPrevious();
				if (nearest != null)
				{
					nearestTime = nearest.DateTime;
				}
			}
			else
			{
				TimeSpan gapForward = nearest.DateTime - anfang;
				nearest = events.GetPrevious();
				if (nearest == null)
				{
					// No earlier event exists, so the result is taken from the start of the
					// collection.
					events.MoveFirst(null);
					nearest = events.GetNext();
					if (nearest != null)
					{
						nearestTime = nearest.DateTime;
					}
				}
				else
				{
					TimeSpan gapBackward = anfang - nearest.DateTime;
					// Only a strictly smaller forward gap steps forward again; otherwise the
					// cursor stays on the earlier event.
					if (gapForward < gapBackward)
					{
						nearest = events.GetNext();
					}
					else
					{
						nearest = events.GetActual();
					}
					if (nearest != null)
					{
						nearestTime = nearest.DateTime;
					}
				}
			}
			events.Filter = filter;
			return nearestTime.ToDisplaytime(showUtc, timeZoneInfo);
		}

		/// <summary>
		/// Gives a signed minute count. The first value is the difference from anfang to the event
		/// reached one minute before anfang; the second is the difference from the event after
		/// anfang back to anfang; the smaller is kept. The int cast truncates toward zero, so 2.9
		/// minutes count as 2 and -0.5 as 0. If neither event exists, the result is 0.
		/// </summary>
		public static int MinutesToNext(DateTime anfang, EventsCollection events, bool showUtc, TimeZoneInfo timeZoneInfo)
		{
			EventsCollectionFilter filter = events.Filter;
			events.Filter = HelpersAnalyse.EventsFilterDriverAll;
			int minutes = 0;
			anfang = anfang.ToUtctime(showUtc, timeZoneInfo);
			events.MoveFirst(new DateTime?(anfang.AddMinutes(-1.0)));
			Event actual = events.GetActual();
			if (actual != null)
			{
				minutes = (int)(actual.DateTime - anfang).TotalMinutes;
			}
			events.MoveFirst(new DateTime?(anfang));
			actual = events.GetNext();
			if (actual != null)
			{
				int minutesFromNext = (int)(anfang - actual.DateTime).TotalMinutes;
				minutes = Math.Min(minutes, minutesFromNext);
			}
			events.Filter = filter;
			return minutes;
		}

		/// <summary>
		/// Rewrites the span from CAnfang to CEnde (display time) to the activity subType and
		/// returns true when the change was applied. A CAnfang of DateTime.MinValue returns false
		/// with the collection untouched. Manual changes inside the span are removed, recorded ones
		/// are overridden by adding new changes, and remarks becomes the comment of every added
		/// event. Removed events are also copied into toRemove when it is given.
		/// </summary>
		public static bool setActivity(EventSubtypes subType, DateTime CAnfang, DateTime CEnde, EventsCollection events, string remarks, ViewModes viewMode, bool showUtc, EventsCollection toRemove = null, TimeZoneInfo timeZoneInfo = null)
		{
			bool result;
			if (CAnfang == DateTime.MinValue)
			{
				result = false;
			}
			else
			{
				DateTime anfang = CAnfang.ToUtctime(showUtc, timeZoneInfo);
				DateTime toDate = CEnde.ToUtctime(showUtc, timeZoneInfo);
				// toAdd gathers the changes to add, and indexesToRemove gathers the indexes to
				// remove. Both are applied only after the confirmation, so declining adds or
				// removes no event.
				EventsCollection toAdd = new EventsCollection(new int?(0));
				List<int> indexesToRemove = new List<int>();
				// startSettled becomes true once the start of the span is settled. drivingAffected
				// records that driving events fall under the change and triggers the confirmation.
				bool startSettled = false;
				bool drivingAffected = false;
				// activityInForce tracks the activity in force at the current position, which
				// becomes the activity to resume at the span's end. previous holds the last
				// activity subtype seen.
				EventSubtypes activityInForce = EventSubtypes.DriverPause;
				EventSubtypes previous = EventSubtypes.DriverPause;
				// This placeholder is typed as a manual change, so the drive check after the loop
				// stays false when no activity lies at or before anfang.
				Event standardDrive = Event.CreateDeep(-1L, -1L, -1L);
				standardDrive.EventType = EventTypes.EventActivityChange;
				events.Sort();
				EventsCollectionFilter filter = events.Filter;
				var savedFromDate = events._fromDate;
				var savedToDate = events._toDate;
				// Only activity events are visited, starting at index 0 with the upper date set to
				// toDate.
				events.SetFilter(null, new EventsCollectionFilter.EventSubtypeFilter(EventBase.IsActivitySubType));
				events.Index = 0;
				events._fromDate = DateTime.MinValue;
				events._toDate = toDate;
				for (Event @event = events.GetActual(); @event != null; @event = events.GetNext())
				{
					if (@event.IsActivity)
					{
						if (@event.DateTime <= anfang)
						{
							// Events before the start only establish the activity in force at
							// anfang. Co-driver activity in the co-driver views and no-card
							// activity both leave DriverPause (no own activity) in force.
							if (@event.DateTime < anfang)
							{
								activityInForce = EventSubtypes.DriverPause;
								if (@event.IsActivity)
								{
									if (!@event.IsCoDriverActivity || (viewMode != ViewModes.CoDriverGraphic && viewMode != ViewModes.CoDriverList))
									{
										activityInForce = @event.EventSubType;
										standardDrive = @event;
									}
									if (EventBase.IsNoCardActivitySubType(activityInForce))
									{
										activityInForce = EventSubtypes.DriverPause;
										standardDrive = @event;
									}
									previous = @event.EventSubType;
								}
								continue;
							}
							if (@event.DateTime == anfang && @event.IsActivity)
							{
								if (!@event.IsCoDriverActivity || (viewMode != ViewModes.CoDriverGraphic && viewMode != ViewModes.CoDriverList))
								{
									activityInForce = @event.EventSubType;
									standardDrive = @event;
									int index = events.Index;
								}
							}
						}
						if (@event.EventType != EventTypes.EventActivityChange && @event.IsDrive && @event.DateTime < toDate)
						{
							drivingAffected = true;
						}
						// At the first event from anfang on, a change to subType is inserted at
						// anfang when neither the activity in force nor the last one seen is
						// subType. If the last one seen is already subType, the start is settled
						// without inserting anything.
						if (!startSettled && activityInForce != subType && previous != subType)
						{
							if (!(@event.DateTime < anfang && !HelpersAnalyse.IsEditableEventType(@event.EventType)))
							{
								Event startChange = Event.CreateDeep(-1L, -1L, -1L);
								startChange.DateTime = anfang;
								startChange.EventType = EventTypes.EventActivityChange;
								startChange.EventSubType = subType;
								startChange.Comment = remarks;
								toAdd.Add(startChange);
								startSettled = true;
							}
						}
						else
						{
							if (previous == subType)
							{
								startSettled = true;
							}
						}
						if (toDate > anfang)
						{
							// For a span of positive length, the activity to resume at toDate
							// follows each event, and availability is resumed as DriverPause.
							activityInForce = (@event.IsActivity ? @event.EventSubType : EventSubtypes.DRIVING_1);
						}
						if (activityInForce == EventSubtypes.AVAILABILITY_1)
						{
							activityInForce = EventSubtypes.DriverPause;
						}
						// Manual changes up to toDate are dropped when they switch to a different
						// non-pause activity or repeat the previous one. The continue keeps
						// previous on the last activity that stays.
						if (HelpersAnalyse.IsEditableEventType(@event.EventType) && @event.DateTime <= toDate)
						{
							if ((!@event.IsPause && @event.EventSubType != subType) || previous == @event.EventSubType)
							{
								indexesToRemove.Add(events.Index);
								continue;
							}
						}
						if (@event.IsActivity)
						{
							previous = @event.EventSubType;
						}
						if (@event.EventSubType == subType)
						{
							startSettled = true;
						}
						else
						{
							// A recorded change inside the span that is not subType is overridden
							// by adding a subType change at its time, unless the last added change
							// falls in the same minute. For example, with a change added at
							// 10:00:20 and a recorded one at 10:00:50, both truncate to 10:00 and
							// nothing is added.
							if (@event.DateTime < toDate)
							{
								DateTime lastAddedMinute = DateTime.MinValue;
								if (toAdd.Count != 0)
								{
									lastAddedMinute = toAdd[toAdd.Count - 1].DateTime;
									lastAddedMinute = lastAddedMinute.AddSeconds((double)(-(double)lastAddedMinute.Second));
								}
								if (previous != subType && !HelpersAnalyse.IsEditableEventType(@event.EventType))
								{
									if (!(toAdd.Count != 0 && lastAddedMinute == @event.DateTime.AddSeconds((double)(-(double)@event.DateTime.Second))))
									{
										Event overrideChange = Event.CreateDeep(-1L, -1L, -1L);
										overrideChange.DateTime = @event.DateTime;
										overrideChange.EventType = EventTypes.EventActivityChange;
										overrideChange.EventSubType = subType;
										overrideChange.Comment = remarks;
										toAdd.Add(overrideChange);
									}
								}
								else
								{
									if (HelpersAnalyse.IsEditableEventType(@event.EventType))
									{
										indexesToRemove.Add(events.Index);
									}
								}
								startSettled = true;
							}
						}
					}
				}
				// If the start is still unsettled and the activity in force at anfang was a
				// recorded drive, driving is affected and confirmation is needed.
				if (!startSettled && standardDrive.EventType != EventTypes.EventActivityChange && standardDrive.IsDrive)
				{
					drivingAffected = true;
				}
				// Covers spans where the start was never settled, and zero-length spans, which
				// always get a change at anfang.
				if ((!startSettled && activityInForce != subType) || anfang == toDate)
				{
					Event startChange = Event.CreateDeep(-1L, -1L, -1L);
					startChange.DateTime = anfang;
					startChange.EventType = EventTypes.EventActivityChange;
					startChange.EventSubType = subType;
					startChange.Comment = remarks;
					toAdd.Add(startChange);
				}
				events.Index = 0;
				HelpersAnalyse.AddLastEventIfNecessary(subType, events, remarks, anfang, toDate, toAdd, activityInForce, indexesToRemove);
				// Asks only when driving events are affected and the target is not MANUAL_PAUSE_1.
				// Answering No returns false before anything is removed or added.
				if (drivingAffected && subType != EventSubtypes.MANUAL_PAUSE_1 && MessageBoxEx.Show(TextResources.GetText(2194, "Fahrtereignisse ändern ?", new object[0]), TextResources.GetText(312, "Achtung !", new object[0]), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.No)
				{
					result = false;
				}
				else
				{
					// Indexes are collected in ascending order and removed from the highest down,
					// so earlier ones stay valid. Removing 7 before 3 leaves index 3 on the same
					// event, whereas removing 3 first would shift the event at 7 to 6.
					for (int i = indexesToRemove.Count - 1; i >= 0; i--)
					{
						int removeIndex = indexesToRemove[i];
						if (toRemove != null)
						{
							toRemove.Add(events[removeIndex]);
						}
						events.RemoveAt(removeIndex);
					}
					foreach (Event current in toAdd)
					{
						events.Add(current);
					}
					// Re-sorting puts the appended changes into time order.
					events.Sort();
					result = true;
				}
				events.Filter = filter;
				events._fromDate = savedFromDate;
				events._toDate = savedToDate;
			}
			return result;
		}

		/// <summary>
		/// Closes a span of positive length by adding a change at toDate back to previous, the
		/// activity in force before the end. It is skipped when previous already equals subType
		/// (unless previous is a pause subtype) and when an activity event that stays already
		/// starts exactly at toDate. If subType is not a timestamp subtype but previous is a Tima subtype,
		/// DRIVING_1 is resumed instead.
		/// </summary>
		private static void AddLastEventIfNecessary(EventSubtypes subType, EventsCollection events, string remarks, DateTime fromDate, DateTime toDate, EventsCollection toAdd, EventSubtypes previous, List<int> removed)
		{
			if (toDate > fromDate)
			{
				if (previous != subType || EventBase.IsPauseSubType(previous))
				{
					if (!HelpersAnalyse.ExistsEventWithSameStartAsTheToDate(events, toDate, removed))
					{
						EventSubtypes resumed = previous;
						if (!EventBase.IsTimaStampSubType(subType) && EventBase.IsTimaSubType(previous))
						{
							resumed = EventSubtypes.DRIVING_1;
						}
						Event endChange = Event.CreateDeep(-1L, -1L, -1L);
						endChange.DateTime = toDate;
						endChange.EventType = EventTypes.EventActivityChange;
						endChange.EventSubType = resumed;
						endChange.Comment = remarks;
						toAdd.Add(endChange);
					}
				}
			}
		}

		/// <summary>
		/// Scans from the collection's current cursor position, so the result depends on where the
		/// caller left the cursor. Only activity or manual activity events whose index is not in
		/// removed can match. The scan stops once an event's minute-truncated time passes toDate,
		/// but a match needs the exact time: with toDate 12:00:00, an event at 12:00:40 neither
		/// stops the scan nor matches.
		/// </summary>
		private static bool ExistsEventWithSameStartAsTheToDate(EventsCollection events, DateTime toDate, List<int> removed)
		{
			bool result = false;
			for (Event next = events.GetActual(); next != null; next = events.GetNext())
			{
				if (next.DateTime.TruncateToMinute() > toDate)
				{
					break;
				}
				if ((next.IsActivity || next.IsManualActivity) && !removed.Contains(events.Index))
				{
					if (next.DateTime == toDate)
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Only EventActivityChange counts as editable. Every other type is recorded data, which
		/// setActivity overrides instead of removing.
		/// </summary>
		public static bool IsEditableEventType(EventTypes et)
		{
			bool result;
			switch (et)
			{
			case EventTypes.EventActivityChange:
				result = true;
				return result;
			}
			result = false;
			return result;
		}


		/// <summary>
		/// Each access builds a new filter, so assigning it never shares one instance between
		/// collections.
		/// </summary>
		internal static EventsCollectionFilter EventsFilterDriverAll => new EventsCollectionFilter(null, new EventsCollectionFilter.EventSubtypeFilter(EventBase.IsActivityRelevantSubType));

		internal static EventsCollectionFilter EventsFilterDriverVisualizable => new EventsCollectionFilter(null, new EventsCollectionFilter.EventSubtypeFilter(EventBase.IsVisualizableActivitySubType));
	}
}
