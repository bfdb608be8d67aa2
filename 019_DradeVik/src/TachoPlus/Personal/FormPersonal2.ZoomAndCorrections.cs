/*
 * Loads the current scan's events into the shared _events collection, marks calendar days that
 * hold events, and zooms and scrolls the day timeline around the selected range CAnfang–CEnde,
 * which the minute buttons and text fields adjust. The correction methods narrow _events with a
 * subtype filter and a UTC date window. They walk it with its cursor (MoveFirst, GetNext,
 * GetActual, Remove), then insert, retype or remove activity events and call ResetDisplay to
 * redraw. Every correction works on the same _events instance and moves its cursor and filter, so
 * each one sets its own filter and position first. Print titles get their placeholders filled from
 * a PrinterKeywords object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using TachoPlus.Infringements.DriverRules;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;
using Event = DradeVik.Tplus.Entities.Event;
namespace TachoPlus.Personal
{
	public partial class FormPersonal2 : Form
	{
		/// <summary>
		/// Uses the scan's events, sorted, when a scan is loaded, otherwise an empty collection
		/// with capacity 0; InitCorrection runs afterwards in both cases.
		/// </summary>
		public void LoadCardData()
		{
			if (_currentScanData != null) {
				_events = _currentScanData.Events;
				_events.Sort();
			}
			else {
				_events = new EventsCollection(0);
			}
			InitCorrection();
		}
		/// <summary>
		/// Cuts each event's timestamp down to its calendar date and keeps each date once, so
		/// events at 3 Jan 08:00 and 3 Jan 17:30 bold a single day; the timestamps are used as
		/// stored, with no time zone conversion.
		/// </summary>
		private void GetBoldDates(EventsCollection events)
		{
			var lsDate = new ArrayList();

			foreach (Event ev in events) {
				var date = new DateTime(ev.DateTime.Year, ev.DateTime.Month, ev.DateTime.Day);

				if (!lsDate.Contains(date)) {
					lsDate.Add(date);
				}
			}

			var dates = new DateTime[lsDate.Count];

			for (int j = 0; j < lsDate.Count; j++) {
				dates[j] = (DateTime)lsDate[j];
			}

			monthCalendar.BoldedDates = dates;
		}
		/// <summary>
		/// Supplies the localized fallback title for the five graph and protocol modes; any other
		/// mode gets an empty title.
		/// </summary>
		private string GetDefaultTitleFromViewMode(ViewModes viewmode)
		{
			switch (viewmode) {
				case ViewModes.Driver:
					return TextResources.GetText(7047, "Tagesgrafik Fahrer");
				case ViewModes.CorrectionReport:
					return TextResources.GetText(611, "Korrekturprotokoll");
				case ViewModes.DriverWeek:
					return TextResources.GetText(1553, "Wochenübersicht Fahrer");
				case ViewModes.Vehicle:
					return TextResources.GetText(7048, "Tagesgrafik Fahrzeug");
				case ViewModes.VehicleWeek:
					return TextResources.GetText(2413, "Wochenübersicht Fahrzeug");
			}
			return "";
		}
		private string ReplacePlaceholders(string txt)
		{
			var PrinterKeywords = new PrinterKeywords();
			// The user name is only printed in fleet builds; other builds get an empty name.
			PrinterKeywords.SetUsername((CompilationFlags.IsFleet ? MainProperties.UserName : ""));

			// _pageCounter counts from zero, so a counter of 0 prints as page 1.
			PrinterKeywords.Page = string.Format("{0}", (_pageCounter + 1));
			// A title configured for the current view mode wins; an empty configured title falls
			// back to the mode's default.
			var title = MainProperties.GSetting.PaneDriverOverview.GetTitle((int)ViewModeCurrent, "");
			PrinterKeywords.Title = (title == string.Empty ? GetDefaultTitleFromViewMode(ViewModeCurrent) : title);

			PrinterKeywords.Datetime = string.Format("{0:d} {1:HH:mm}", _documentDate, _documentDate);
			PrinterKeywords.Date = string.Format("{0:d}", _documentDate);
			PrinterKeywords.Time = string.Format("{0: HH:mm}", _documentDate);

			PrinterKeywords.Name = _illustrator.CardName;
			PrinterKeywords.Cardname = _illustrator.CardName;
			PrinterKeywords.Cardid = _illustrator.CardIdentNb;
			PrinterKeywords.Softwareversion = Application.ProductVersion;
			return txt.FormatWith(PrinterKeywords);
		}
		/// <summary>
		/// Holding Shift while clicking opens the tree view instead of zooming; otherwise the zoom
		/// level rises by one, up to 4, and the timeline is rescrolled.
		/// </summary>
		private void VergroessernEventhandler(object sender, EventArgs e)
		{
			if ((Control.ModifierKeys & Keys.Shift) == Keys.Shift) {
				ShowTreeView();
			}
			else {
				if (LicenceFlags.IsMinArchivePC && (Control.ModifierKeys & Keys.Shift) == Keys.Shift) {
					if (LicenceFlags.IsPoliceControlPersonal) {
						ShowTreeView();
					}
				}
				else {
					if (_zoomStufe < 4) {
						_zoomStufe++;
					}
					panelZoomen();
					// Subtracting the date at midnight gives the minutes since midnight, which map
					// onto the panel between 5-pixel margins; with CAnfang at 12:00 and pn_zf 1510
					// wide, X = 5 + 720/1440 × 1500 = 755.
					var offset = CAnfang - DateTime.Parse(string.Format("{0:d}", CAnfang));
					var X = 5 + (int)((offset.TotalMinutes / 1440) * (pn_zf.Width - 10));
					offset = CEnde - DateTime.Parse(string.Format("{0:d}", CEnde));
					var X1 = 5 + (int)((offset.TotalMinutes / 1440) * (pn_zf.Width - 10));
					// Scrolls so the midpoint of the range sits at 40% of the visible frame; with
					// X = 755, X1 = 1005 and a 1000-pixel frame, the scroll offset is 880 − 400 =
					// 480. The cursor line then marks the range end.
					pn_Rahmen.AutoScrollPosition = new Point((int)((X + X1) / 2 - 0.4 * pn_Rahmen.Size.Width), pn_Rahmen.AutoScrollPosition.Y);
					pn_cursorLine.Left = X1;
				}
			}
		}
		private void TreeView(object sender, EventArgs e)
		{
			ShowTreeView();
		}
		/// <summary>
		/// Zooms out one level, never below 0, and recentres the timeline the same way as zooming
		/// in.
		/// </summary>
		private void bt_zoomMinus_Click(object sender, EventArgs e)
		{
			if (_zoomStufe > 0) {
				_zoomStufe--;
			}
			panelZoomen();
			var offset = CAnfang - DateTime.Parse(string.Format("{0:d}", CAnfang));
			var X = 5 + (int)((offset.TotalMinutes / 1440) * (pn_zf.Width - 10));
			offset = CEnde - DateTime.Parse(string.Format("{0:d}", CEnde));
			var X1 = 5 + (int)((offset.TotalMinutes / 1440) * (pn_zf.Width - 10));
			pn_Rahmen.AutoScrollPosition = new Point((int)((X + X1) / 2 - 0.4 * pn_Rahmen.Size.Width), pn_Rahmen.AutoScrollPosition.Y);
			pn_cursorLine.Left = X1;
		}
		/// <summary>
		/// Same as the zoom-minus button: one level down, never below 0, then recentre on the
		/// selected range.
		/// </summary>
		private void VerkleinernEventhandler(object sender, EventArgs e)
		{
			if (_zoomStufe > 0) {
				_zoomStufe--;
			}
			panelZoomen();
			var offset = CAnfang - DateTime.Parse(string.Format("{0:d}", CAnfang));
			var X = 5 + (int)((offset.TotalMinutes / 1440) * (pn_zf.Width - 10));
			offset = CEnde - DateTime.Parse(string.Format("{0:d}", CEnde));
			var X1 = 5 + (int)((offset.TotalMinutes / 1440) * (pn_zf.Width - 10));
			pn_Rahmen.AutoScrollPosition = new Point((int)((X + X1) / 2 - 0.4 * pn_Rahmen.Size.Width), pn_Rahmen.AutoScrollPosition.Y);
			pn_cursorLine.Left = X1;
		}
		/// <summary>
		/// Sets the timeline panel width for the current zoom level and repaints it; the handlers
		/// here only move _zoomStufe between 0 and 4.
		/// </summary>
		private void panelZoomen()
		{
			switch (_zoomStufe) {
				case 0:
					// Level 0 fits the frame, keeping 25 pixels free, and is never narrower than
					// 350 pixels.
					pn_zf.Width = pn_Rahmen.ClientRectangle.Width - 25;
					if (pn_Rahmen.Size.Width > pn_zf.Width + 25) {
						pn_zf.Width = pn_Rahmen.Size.Width - 25;
					}
					// When the frame is narrower than the panel plus 25 pixels, the panel only
					// shrinks to fit if the frame is wider than 525 pixels.
					if (pn_Rahmen.Size.Width < pn_zf.Width + 25) {
						if (pn_Rahmen.Size.Width > 525) {
							pn_zf.Width = pn_Rahmen.Size.Width - 25;
						}
					}
					if (pn_zf.Width < 350) {
						pn_zf.Width = 350;
					}
					break;
				case 1:
					// On frames wider than 1500 pixels, level 1 uses the frame width plus 500, so
					// zooming in still widens the panel.
					pn_zf.Width = 1500;
					if (pn_Rahmen.Size.Width > 1500) {
						pn_zf.Width = pn_Rahmen.Size.Width + 500;
					}
					break;
				case 2:
					pn_zf.Width = 4000;
					break;
				case 3:
					pn_zf.Width = 8000;
					break;
				case 4:
					pn_zf.Width = 14000;
					break;
				case 5:
					pn_zf.Width = 22000;
					break;
				case 6:
					pn_zf.Width = 32000;
					break;
			}
			pn_zf.Invalidate();
		}
		/// <summary>
		/// Moves the shared info text box to the given point and shows the text there.
		/// </summary>
		private void Popup(int x, int y, Color bgColor, Font font, string txt)
		{
			_txtBoxInfo.Location = new Point(x, y);
			_txtBoxInfo.Text = txt;
			_txtBoxInfo.Show();
		}
		private void bt_MainMenu_Click(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// Clicking the label hides it.
		/// </summary>
		private void lb_InfringementMax_MouseDown(object sender, MouseEventArgs e)
		{
			lb_InfringementMax.Visible = false;
		}
		/// <summary>
		/// Clicking the box hides it.
		/// </summary>
		private void tbUebertretung_MouseDown(object sender, MouseEventArgs e)
		{
			tbUebertretung.Visible = false;
		}
		/// <summary>
		/// Only HH:mm is kept, so stepping wraps through midnight: 00:00 minus one minute gives
		/// 23:59; text that doesn't parse resets to 00:00. VonBis_Changed runs in both cases.
		/// </summary>
		private void bt_anzVonM_Click(object sender, EventArgs e)
		{
			try {
				anzVon.Text = string.Format("{0:HH:mm}", DateTime.Parse(anzVon.Text).AddMinutes(-1));
			}
			catch {
				anzVon.Text = "00:00";
			}
			VonBis_Changed();
		}
		/// <summary>
		/// Adds a minute to the start time; 23:59 wraps to 00:00.
		/// </summary>
		private void bt_anzVonP_Click(object sender, EventArgs e)
		{
			try {
				anzVon.Text = string.Format("{0:HH:mm}", DateTime.Parse(anzVon.Text).AddMinutes(1));
			}
			catch {
				anzVon.Text = "00:00";
			}
			VonBis_Changed();
		}
		/// <summary>
		/// Takes a minute off the end time; text that doesn't parse resets to 00:00.
		/// </summary>
		private void bt_anzBisM_Click(object sender, EventArgs e)
		{
			try {
				anzBis.Text = string.Format("{0:HH:mm}", DateTime.Parse(anzBis.Text).AddMinutes(-1));
			}
			catch {
				anzBis.Text = "00:00";
			}
			VonBis_Changed();
		}
		/// <summary>
		/// Adds a minute to the end time; 23:59 wraps to 00:00.
		/// </summary>
		private void bt_anzBisP_Click(object sender, EventArgs e)
		{
			try {
				anzBis.Text = string.Format("{0:HH:mm}", DateTime.Parse(anzBis.Text).AddMinutes(1));
			}
			catch {
				anzBis.Text = "00:00";
			}
			VonBis_Changed();
		}
		/// <summary>
		/// Rewrites a valid entry as HH:mm and applies it; an invalid entry restores CAnfang and
		/// leaves the range unchanged.
		/// </summary>
		private void anzVon_Leave(object sender, EventArgs e)
		{
			try {
				anzVon.Text = string.Format("{0:HH:mm}", DateTime.Parse(anzVon.Text));
				VonBis_Changed();
			}
			catch {
				anzVon.Text = string.Format("{0:HH:mm}", CAnfang);
			}
		}
		/// <summary>
		/// Rewrites a valid end time as HH:mm and applies it; an invalid entry restores CEnde
		/// without calling VonBis_Changed.
		/// </summary>
		private void anzBis_Leave(object sender, EventArgs e)
		{
			try {
				anzBis.Text = string.Format("{0:HH:mm}", DateTime.Parse(anzBis.Text));
				VonBis_Changed();
			}
			catch {
				anzBis.Text = string.Format("{0:HH:mm}", CEnde);
			}
		}
		/// <summary>
		/// The end becomes start plus duration, e.g. CAnfang 08:00 and "2:30" give 10:30; an
		/// unparseable duration keeps CEnde's time, and VonBis_Changed runs either way.
		/// </summary>
		private void tx_Duration_Leave(object sender, EventArgs e)
		{
			try {
				anzBis.Text = string.Format("{0:HH:mm}", CAnfang + TimeSpan.Parse(tx_Duration.Text));
			}
			catch {
				anzBis.Text = string.Format("{0:HH:mm}", CEnde);
			}
			VonBis_Changed();
		}
		/// <summary>
		/// Equal start and end times delete the correction at that instant; a real range deletes
		/// the events inside it.
		/// </summary>
		private void DeleteManualCorrection(DateTime startDTime, DateTime endDTime)
		{
			if (startDTime == endDTime) {
				// Only activity subtypes stay visible, within the whole local day converted to
				// UTC.
				_events.SetFilter(null, new EventsCollectionFilter.EventSubtypeFilter(EventBase.IsActivitySubType));
				_events._fromDate = TimeUtils.ToUtctime(startDTime.Date, ShowUtc, TimeZoneInfo);
				_events._toDate = _events._fromDate.AddDays(1);
				var lastActivity = Event.CreateDeep();

				// When no event is found from the start time on, the cursor goes to the end and
				// steps back; that event only counts when it isn't later than the start.
				if ((lastActivity = _events.MoveFirst(TimeUtils.ToUtctime(startDTime, ShowUtc, TimeZoneInfo))) == null) {
					_events.MoveLast();
					if ((lastActivity = _events.GetPrevious()) != null) {
						if ((lastActivity.DateTime) > TimeUtils.ToUtctime(startDTime, ShowUtc, TimeZoneInfo))
							lastActivity = null;
						_events.GetNext();
					}
				}

				if (lastActivity != null) {
					var refreshed = false;
					// Removes every event stamped exactly at the start time except card insertions
					// and withdrawals. Those are stepped over, and after Remove the loop reads the
					// current event again without GetNext.
					while (lastActivity != null && lastActivity.DateTime == TimeUtils.ToUtctime(startDTime, ShowUtc, TimeZoneInfo)) {
						if ((lastActivity.EventType != EventTypes.InsertionOfACard)
						&& (lastActivity.EventType != EventTypes.CardWithdrawal)) {
							_events.Remove();
							lastActivity = _events.GetActual();
							refreshed = true;
						}
						else {
							_events.GetNext();
							lastActivity = _events.GetActual();
						}
					}

					// When anything was removed, the display is redrawn and the earlier-event step
					// is skipped.
					if (refreshed) {
						ResetDisplay();
						return;
					}
					// When nothing matched exactly, walks back past card insertions and
					// withdrawals and removes the nearest earlier activity event.
					lastActivity = _events.GetPrevious();
					while ((lastActivity != null) && (lastActivity.EventType == EventTypes.InsertionOfACard || lastActivity.EventType == EventTypes.CardWithdrawal)) {
						lastActivity = _events.GetPrevious();
					}
					if (lastActivity == null) {
						MessageBox.Show(TextResources.GetText(1411, "Kann nichts löschen!"));
						return;
					}
					else if ((lastActivity.EventType != EventTypes.InsertionOfACard) && (lastActivity.EventType != EventTypes.CardWithdrawal)) {
						_events.Remove();
					}
					ResetDisplay();
				}
				else {
					MessageBox.Show(TextResources.GetText(1412, "Kann nichts löschen (Ereignisse vom digitalen Tachografen können nicht gelöscht werden)"));
				}
			}
			else {
				// Range mode: events from start to end, both inclusive, are removed when their
				// type value is 3 or higher; lower types are kept.
				_events.SetFilter(null, new EventsCollectionFilter.EventSubtypeFilter(EventBase.IsActivitySubType));
				_events._fromDate = TimeUtils.ToUtctime(startDTime, ShowUtc, TimeZoneInfo);
				_events._toDate = TimeUtils.ToUtctime(endDTime, ShowUtc, TimeZoneInfo);
				_events.Sort();
				_events.MoveFirst();
				var Actual = _events.GetActual();
				// After Remove the loop reads GetActual without GetNext, so it relies on Remove
				// leaving the cursor on the following event.
				while (Actual != null) {
					if ((Actual.DateTime >= TimeUtils.ToUtctime(startDTime, ShowUtc, TimeZoneInfo) && Actual.DateTime <= TimeUtils.ToUtctime(endDTime, ShowUtc, TimeZoneInfo))) {
						if (((int)Actual.EventType) >= 3) {
							_events.Remove();
						}
						else {
							_events.GetNext();
						}
					}
					else {
						_events.GetNext();
					}

					Actual = _events.GetActual();
				}
				ResetDisplay();
			}
		}
		/// <summary>
		/// Turns idle time into driving wherever speed records show motion; the times go through
		/// ToUniversalTime, and the window is widened by a day each side so the activity before the
		/// period is visible.
		/// </summary>
		private void SetDriveIfSpeedInPeriod(DateTime startDTime, DateTime endDTime)
		{
			var oldFilter = _events.Filter;
			var startSTime = startDTime.ToUniversalTime();
			var endSTime = endDTime.ToUniversalTime();
			_events.SetFilter(null, new EventsCollectionFilter.EventSubtypeFilter(EventBase.IsActivitySubType));
			_events._fromDate = startSTime.AddDays(-1);
			_events._toDate = endSTime.AddDays(1);
			_events.Sort();
			_events.MoveFirst();

			// lowResInfo holds the ComputeHiResSpeeds results; those entries are taken first, and
			// the other list only fills start times still missing.
			var hiResInfo = SpeedInfoExtended.ComputeLowResSpeeds(_events, startSTime, endSTime, MainProperties.GSetting.PaneUser.UserTimeZone);
			var lowResInfo = SpeedInfoExtended.ComputeHiResSpeeds(_events, startSTime, endSTime, false, true, MainProperties.GSetting.PaneUser.UserTimeZone);
			var speedList = new List<SpeedAverage>();
			foreach (var speed in lowResInfo) {
				if (!speedList.Any(x => x.StartTime == speed.StartTime)) {
					// Keeps one entry per start time, the one with the highest MinuteMax: two
					// entries at 10:00 with 30 and 45 keep the 45.
					speedList.Add(lowResInfo.Where(x => x.StartTime == speed.StartTime).OrderByDescending(x => x.MinuteMax).First());
				}
			}

			foreach (var speed in hiResInfo) {
				if (!speedList.Any(x => x.StartTime == speed.StartTime)) {
					speedList.Add(hiResInfo.Where(x => x.StartTime == speed.StartTime).OrderByDescending(x => x.MinuteMax).First());
				}
			}

			var command = _events.GetActual();
			Event lastActivity = null;
			var index = 0;
			// Only minutes with MinuteMax above 1 count, in time order, and none after the period
			// end.
			var sortedSpeeds = speedList.Where(x => x.MinuteMax > 1).OrderBy(x => x.StartTime).ToList();
			foreach (var speed in sortedSpeeds) {
				if (speed.StartTime > endSTime)
					break;
				while (command != null) {
					// Non-activity and co-driver events are skipped, but a non-activity driver
					// event still becomes lastActivity, so card events count as the preceding
					// state.
					if (!command.IsActivity || command.IsCoDriverActivity) {
						if (!command.IsCoDriverActivity) {
							lastActivity = command;
						}
						_events.GetNext();
						command = _events.GetActual();
						continue;
					}
					if (command.DateTime > speed.StartTime) {
						// Stops at the first activity after the speed minute; when the state
						// before it is unknown, driving or work, nothing changes.
						if (lastActivity == null || lastActivity.IsDrive || lastActivity.IsWork) {
							break;
						}
						if (lastActivity.EventType != EventTypes.DriverCardWithdrawal) {
							// Adds a drive correction at the speed minute, tagged with the speed
							// comment and carrying the same actuator identification as the
							// preceding event.
							var command2 = Event.CreateDeep();
							command2.Actuator.CurrentIdentification = ActuatorsIdentifications.CreateDeep();
							command2.Actuator.CurrentIdentification.Identification = lastActivity.ActuatorIdentification;
							command2.DateTime = speed.StartTime;
							command2.EventType = EventTypes.DriverCardWithdrawal;
							command2.EventSubType = EventSubtypes.DriverCard | EventSubtypes.DriverDrive;
							command2.Comment = TextResources.GetText(9079, "Ereignis mit Geschwindigkeit auf Fahrt gesetzt");
							_events.Add(command2);
							// Also adds a Break event at the same instant when the next counted
							// speed entry starts more than one minute later, measured by the
							// Minutes part of the difference.
							if (sortedSpeeds.Count > index + 1 && sortedSpeeds[index + 1].StartTime.Subtract(speed.StartTime).Minutes > 1) {
								command2 = Event.CreateDeep();
								command2.Actuator.CurrentIdentification = ActuatorsIdentifications.CreateDeep();
								command2.Actuator.CurrentIdentification.Identification = lastActivity.ActuatorIdentification;
								command2.DateTime = speed.StartTime;
								command2.EventType = EventTypes.DriverCardWithdrawal;
								command2.EventSubType = EventSubtypes.DriverPause;
								command2.Comment = TextResources.GetText(9079, "Ereignis mit Geschwindigkeit auf Fahrt gesetzt");
								_events.Add(command2);
							}

						}
						else {
							// A preceding correction event is retyped to driving in place instead
							// of adding a new one.
							lastActivity.EventSubType = EventSubtypes.DriverCard | EventSubtypes.DriverDrive;
						}
						break;
					}
					lastActivity = command;
					_events.GetNext();
					command = _events.GetActual();
				}
				if (command == null)
					break;
				index++;
			}
			// Restores the caller's filter and re-sorts, since Add may have placed new events out
			// of order.
			_events.Filter = oldFilter;
			_events.Sort(new EventComparer());
			ResetDisplay();
		}
		/// <summary>
		/// Maps activities in the period from originalSubtypes to newSuptypes by matching index,
		/// e.g. [Work] to [Break]; newSuptypes must hold an entry for every index used.
		/// </summary>
		private void SetActivityInPeriod(DateTime startDTime, DateTime endDTime, List<EventSubtypes> originalSubtypes, List<EventSubtypes> newSuptypes, string eventComment)
		{
			if (_events.Count == 0) {
				MessageBox.Show(this, TextResources.GetText(810, "Das Erstellen von neuen Daten ist hier nicht gestattet!"), MainProperties.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.None);
				return;
			}
			var oldFilter = _events.Filter;
			EventsCollectionFilter.EventTypeFilter typeFilter = null;
			// A null type filter leaves all event types; only subtypes that end a driver activity
			// pass, within the period in UTC.
			_events.SetFilter(typeFilter, new EventsCollectionFilter.EventSubtypeFilter(EventBase.IsKnownDriverActivityBreakingSubType));
			_events._fromDate = TimeUtils.ToUtctime(startDTime, ShowUtc, TimeZoneInfo);
			_events._toDate = TimeUtils.ToUtctime(endDTime, ShowUtc, TimeZoneInfo);
			_events.MoveFirst(TimeUtils.ToUtctime(startDTime, ShowUtc, TimeZoneInfo));
			var command = _events.GetActual();
			while (command != null) {
				if (command.EventType == EventTypes.InsertionOfACard || command.EventType == EventTypes.CardWithdrawal || command.EventType == EventTypes.DriverCardInsertion || command.EventType == EventTypes.DriverCardWithdrawal) {
					var index = originalSubtypes.IndexOf(command.EventSubType);
					if (index >= 0) {
						// Recorded card events are kept: a correction event with the new subtype
						// and comment goes in at the same time, and the extra GetNext steps over
						// it.
						if (command.EventType != EventTypes.DriverCardWithdrawal) {
							var command2 = Event.CreateDeep();
							command2.Actuator.CurrentIdentification = ActuatorsIdentifications.CreateDeep();
							command2.Actuator.CurrentIdentification.Identification = command.ActuatorIdentification;
							command2.DateTime = command.DateTime;
							command2.EventType = EventTypes.DriverCardWithdrawal;
							command2.EventSubType = newSuptypes[index];
							command2.Comment = eventComment;
							_events.Insert(command2);
							command = _events.GetNext();
						}
						else {
							// Existing correction events are retyped in place.
							command.EventSubType = newSuptypes[index];
						}
					}
				}
				command = _events.GetNext();
			}
			_events.Filter = oldFilter;
			_events.Sort();
			ResetDisplay();
		}
		/// <summary>
		/// Refuses to work on an empty collection. Otherwise HelpersAnalyse.setActivity applies the
		/// subtype to CAnfang–CEnde, and the view is redrawn only when it reports a change.
		/// </summary>
		private void setActivity(EventSubtypes type)
		{
			if (_events.Count == 0) {
				MessageBox.Show(this, TextResources.GetText(810, "Das Erstellen von neuen Daten ist hier nicht gestattet!"), MainProperties.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.None);
				return;
			}
			if (HelpersAnalyse.setActivity(type, CAnfang, CEnde, _events, "", ViewModeCurrent, ShowUtc, null, TimeZoneInfo)) {
				ResetDisplay();
			}
		}
		private void bt_pause_Click(object sender, EventArgs e)
		{
			setActivity(EventSubtypes.DriverPause);

		}
		/// <summary>
		/// In a team event, work is recorded as the Additional subtype instead of Work.
		/// </summary>
		private void bt_work_Click(object sender, EventArgs e)
		{
			if (_teamEvent) {
				setActivity(EventSubtypes.TeamWork);
			}
			else {
				setActivity(EventSubtypes.DriverWork);
			}
		}
	}
}
