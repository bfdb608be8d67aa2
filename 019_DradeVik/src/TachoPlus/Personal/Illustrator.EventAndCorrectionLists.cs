/*
 * Lays out and draws the day's event list and correction list on a report page, one row per call.
 * The caller passes a running row index (Line) by reference. EventList and CorrectionsList rescan
 * the day from its start on every call, skip as many qualifying rows as Line says, draw the next
 * one and return. When no row is left they set Line to a negative end marker (-2 for events, -1
 * for corrections). GetCurrentAndNextEvent picks where the scan starts. CalcAndShowDuration, the
 * two profile-table painters and GetIntFromStringArray fill in parts of one event row. Several
 * values persist between calls through ref parameters and fields: the last reference id, the end
 * of the last measured activity, _brushEventList, _kmStandFirst and lastActuatorIdentity.
 */
using System;
using System.Drawing;
using System.Resources;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using Dradevik.Tplus.Printing;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using GaltaFen.DataContract.TachoGroups;
using TPlus.Wrapper.DayGraphics;

namespace TachoPlus.Personal
{
    public partial class Illustrator : IDisposable
    {
        /// <summary>
        /// Draws at most one event row per call. Line is the index of the row to draw: 0 also draws
        /// the header, and the method increments Line after drawing. Line becomes -2 once the day
        /// has no more rows. previousActivityEnd and previousReferenceId must be kept by the caller
        /// between calls, because they decide whether a duration and the reference columns are
        /// repeated.
        /// </summary>
        internal void EventList(PGraphics graph, DateTime day, ref int Line, EventsCollection events, int pageBodyBottom, bool supressDriverEvents, bool supressVehicleEvents
          , bool ignoreDriverCardEventTypes, bool ignoreVehicleEventTypes, ref DateTime previousActivityEnd, ref long previousReferenceId)
        {
            // Counts the rows already passed in this scan; a row is drawn only when this count
            // reaches Line.
            int actLine = 0;
            // The current filter is kept here and cleared so that all event types are scanned. It
            // is put back only when the loop runs out of events, not on the early returns.
            var lstEventsCollectionFilter = events.Filter;
            events.Filter.Clear();
            var utcDate = day.ToUtctime(IsDisplayUtc, TimeZoneInfo);
            DateTime to = utcDate.AddDays(1);
            // The window runs from DateTime.MinValue to the end of the day, so events before
            // midnight stay reachable. GetCurrentAndNextEvent needs them to show the activity that
            // is already running at the start of the day.
            events._fromDate = DateTime.MinValue;
            events._toDate = to;
            // All tab stops scale with _scaleFactor. At a factor of 1, shift is 20 and the comment
            // column starts at 450 + 40 = 490.
            int shift = (int)(20 * _scaleFactor);
            float tab1 = 105 * _scaleFactor;    //105
            float tab1a = 122 * _scaleFactor;    //122
            float tab1b = 139 * _scaleFactor;    //139
            float tab3 = 288 * _scaleFactor;    //288
            float tab4a = 360 * _scaleFactor;
            float tab5 = 450 * _scaleFactor;
            float tab6 = 590 * _scaleFactor;
            // tab6x (download date) is fixed at the old comment start. tab2x and tab2x2 default to
            // the same place and only take their own position when their column is enabled.
            float tab5x = tab5 + shift * 2;
            float tab6x = tab5x;
            float tab2x = tab5x;
            float tab2x2 = tab5x;
            // Each optional column pushes the comment column (tab5x) and the no-proof text (tab6)
            // to the right. With all three enabled at factor 1, the columns sit at download 490,
            // store date 595 and source 700. The comment then starts at 839 and tab6 becomes 939.
            if (ShowDownloadDate)
            {
                tab5x += tab1;
                tab6 += tab1;
            }
            if (ShowStoreDate)
            {
                tab2x = tab5x;
                tab5x += tab1;
                tab6 += tab1;
            }
            if (ShowStoreSource)
            {
                tab2x2 = tab5x;
                tab5x += tab1b;
                tab6 += tab1b;
            }
            // The scan may start before the day, at the first event of the run that is still going
            // at midnight. The next event is the first one of the day.
            var (evs, evsNext) = GetCurrentAndNextEvent(events, supressDriverEvents, utcDate);
            Event evCurrent = evs;
            Event evNext = evsNext;
            Event lastEvent = null;
            while (evCurrent != null)   //evCurrent controls the while loop
            {

                // The first event at or after the end of the day ends the list for good, so Line
                // becomes the end marker.
                if (evCurrent.DateTime >= to)   //**Quit with loop
                {
                    Line = -2;
                    return;
                }

                // skip undefined
                if (evCurrent.EventSubType== EventSubtypes.NoOperation || (evCurrent.EventSubType == EventSubtypes.NoOperation) || (ignoreDriverCardEventTypes && evCurrent.EventType == EventTypes.DriverCardEvent)
              || (ignoreVehicleEventTypes && evCurrent.EventType == EventTypes.VehicleUnitEvent))
                {
                    // Undefined or None subtypes, and event types the caller ignores, move both
                    // cursors forward without counting a row, so they never use up a Line index.
                    evCurrent = evNext;
                    evNext = events.GetNext();
                    continue;
                }
                // This duplicate check only applies when there is a next event and the current one
                // is not a Tima event.
                if (evNext != null && evCurrent.IsTima == false)
                {
                    // With driver suppression on, two events with the same time and subtype count
                    // as one. If the current event is the driver card copy, it is dropped. If the
                    // next event is the driver card copy, it is consumed so the current one stands
                    // alone.
                    if (supressDriverEvents && evCurrent.DateTime == evNext.DateTime && evCurrent.EventSubType == evNext.EventSubType)
                    {
                        if (evCurrent.EventType == EventTypes.DriverCardEvent)
                        {
                            evCurrent = evNext;
                            evNext = events.GetNext();
                            continue;
                        }
                        else if (evNext.EventType == EventTypes.DriverCardEvent)
                        {
                            evNext = events.GetNext();
                        }
                    }
                    // Vehicle suppression works the same way for vehicle unit copies. It also
                    // treats any two activities at the same time as duplicates, even when their
                    // subtypes differ.
                    if (supressVehicleEvents && evCurrent.DateTime == evNext.DateTime && (evCurrent.EventSubType == evNext.EventSubType || evCurrent.IsActivity && evNext.IsActivity))
                    {
                        if (evCurrent.EventType == EventTypes.VehicleUnitEvent)
                        {
                            evCurrent = evNext;
                            evNext = events.GetNext();
                            continue;
                        }
                        else if (evNext.EventType == EventTypes.VehicleUnitEvent)
                        {
                            evNext = events.GetNext();
                        }
                    }
                }
                // draw table header
                if (Line == 0)
                {
                    // The header is drawn only for row 0, which puts it at the top of the first
                    // page. It also resets lastEvent so that the first duration of the list is
                    // always printed.
                    graph.DrawString(TextResources.GetText(3919, "Datum / Zeit"), this.nFont, _brushForeGround, pos.X, pos.Y);
                    graph.DrawString(TextResources.GetText(3920, "Quelle / Ereignis"), nFont, _brushForeGround, pos.X + tab1, pos.Y);
                    graph.DrawString(TextResources.GetText(3921, "Dauer 0-24H  (Ereignis)"), this.nFont, _brushForeGround, pos.X + tab3 + shift - graph.MeasureString("0:00", nFont).Width, pos.Y);
                    if (ShowDownloadDate)
                        graph.DrawString(TextResources.GetText(8394, "Download"), nFont, _brushForeGround, pos.X + tab6x, pos.Y);
                    if (ShowStoreDate)
                        graph.DrawString(TextResources.GetText(8556, "Eingelesen"), nFont, _brushForeGround, pos.X + tab2x, pos.Y);
                    if (ShowStoreSource)
                        graph.DrawString(TextResources.GetText(3691, "Quelle"), this.nFont, _brushForeGround, pos.X + tab2x2, pos.Y);
                    pos.Y += nFont.Height;
                    lastEvent = null;
                }

                // draw lines
                if (actLine == Line) // just draw the page we need
                {
                    // This branch draws the requested row and then returns. Every other row only
                    // advances the cursors.
                    Image imgType = EventPicts.TypePict(evCurrent.EventType);
                    Bitmap imgSubType = EventPicts.SubtypePict(evCurrent);

                    // ev.DateTime

                    DateTime showDate = evCurrent.DateTime;
                    // An event that started before the day is shown at the day's start. For
                    // example, a rest from 22:00 the day before is printed as 00:00 of the report
                    // day.
                    if (showDate < utcDate)
                        showDate = utcDate;

                    var date = string.Format("{0:d} {1:HH:mm}", showDate.ToDisplaytime(IsDisplayUtc, TimeZoneInfo), showDate.ToDisplaytime(IsDisplayUtc, TimeZoneInfo));
                    graph.DrawString(date, nFont, _brushForeGround, pos.X, pos.Y);

                    var subtype = ConversionfromClassic.SubtypeName(evCurrent);
                    if (imgType != null)
                        graph.DrawImage(imgType, pos.X + tab1, pos.Location.Y, (int)(imgType.Width * 0.7 * this._scaleFactor), (int)(imgType.Height * 0.7 * this._scaleFactor));
                    if (imgSubType != null)
                        graph.DrawImage(imgSubType, pos.X + tab1a, pos.Location.Y, (int)(12 * _scaleFactor), (int)(12 * _scaleFactor));
                    // The two overlap subtypes are drawn with _brushOverlapLimiter and also set
                    // _brushEventList. Since that is a field, the new brush stays in effect for
                    // the plain rows of later calls until the other subtype resets it.
                    if (evCurrent.EventSubType == EventSubtypes.OverlappingDriving1)
                    {
                        graph.DrawString(subtype, this.nFont, _brushOverlapLimiter, pos.X + tab1b, pos.Y);
                        this._brushEventList = _brushOverlapCommon;
                    }
                    else if (evCurrent.EventSubType == EventSubtypes.SimultaneousDriving)
                    {
                        graph.DrawString(subtype, this.nFont, this._brushOverlapLimiter, pos.X + tab1b, pos.Y);
                        this._brushEventList = Brushes.Black;
                    }
                    else
                    {
                        graph.DrawString(subtype, this.nFont, this._brushEventList, pos.X + tab1b, pos.Y);
                    }

                    // A duration is computed only for activities, and only for slot 2 ones when
                    // vehicle suppression is on. It is skipped if the activity starts before the
                    // end of the last measured one, which stops a run of equal activities from
                    // printing its duration twice.
                    if (evCurrent.IsActivity && (!evCurrent.IsSlot2 || supressVehicleEvents) && evCurrent.DateTime >= previousActivityEnd)
                    {
                        this.CalcAndShowDuration(graph, day, events, supressVehicleEvents, utcDate, to, shift, tab3, tab6, evCurrent, ref previousActivityEnd, ref lastEvent, ref imgSubType);
                    }
                    float tab7;
                    // The download date, store date and source columns are written only when the
                    // reference changes from the previous row. Otherwise a ditto mark is drawn.
                    // previousReferenceId carries this across pages.
                    if (evCurrent.ReferenceId != previousReferenceId)
                    {
                        if (ShowDownloadDate)
                        {
                            DateTime dateDownload = evCurrent.Reference.CollectionDateTime;
                            if (dateDownload < utcDate)
                                dateDownload = utcDate;
                            date = string.Format("{0:d} {1:HH:mm}", dateDownload.ToDisplaytime(IsDisplayUtc, TimeZoneInfo), dateDownload.ToDisplaytime(IsDisplayUtc, TimeZoneInfo));
                            graph.DrawString(date, nFont, _brushForeGround, pos.X + tab6x, pos.Y);
                        }
                        if (ShowStoreDate)
                        {
                            DateTime dateStore = evCurrent.Reference.ValidationDateTime;
                            if (dateStore < utcDate)
                                dateStore = utcDate;
                            date = string.Format("{0:d} {1:HH:mm}", dateStore.ToDisplaytime(IsDisplayUtc, TimeZoneInfo), dateStore.ToDisplaytime(IsDisplayUtc, TimeZoneInfo));
                            graph.DrawString(date, nFont, _brushForeGround, pos.X + tab2x, pos.Y);
                        }
                        if (ShowStoreSource)
                        {
                            if (evCurrent.EventType == EventTypes.DriverCardEvent
                                || evCurrent.EventType == EventTypes.ControlCardDriverDownload
                                )
                                date = evCurrent.Actuator.CurrentIdentification.CardNumber;
                            else if (evCurrent.EventType == EventTypes.VehicleUnitEvent
                                     || evCurrent.EventType == EventTypes.CompanyLock
                                )
                                date = evCurrent.EventSource.CurrentIdentification.VehicleIdentificationNumber;
                            else if (evCurrent.EventType == EventTypes.ManualCorrection)
                                date = TextResources.GetText(9034, "Handkorrektur");
                            else
                                date = TextResources.GetText(4674, "Unbekannt");

                            graph.DrawString(date, nFont, _brushForeGround, pos.X + tab2x2, pos.Y);
                        }
                        previousReferenceId = evCurrent.ReferenceId;
                    }
                    else
                    {

                        // Same reference as the row above: only ditto marks go into the enabled
                        // columns.
                        if (ShowDownloadDate)
                            graph.DrawString(@"""", nFont, _brushForeGround, pos.X + tab6x, pos.Y);
                        if (ShowStoreDate)
                            graph.DrawString(@"""", nFont, _brushForeGround, pos.X + tab2x, pos.Y);
                        if (ShowStoreSource)
                            graph.DrawString(@"""", nFont, _brushForeGround, pos.X + tab2x2, pos.Y);
                    }

                    // comment
                    tab7 = pos.X + tab5x;
                    // Profile subtypes print a two-row table in place of the comment text. That is
                    // why they advance the position by an extra half line on top of the normal
                    // line.
                    if (evCurrent.EventSubType == EventSubtypes.SvaSpeedProfile)
                    {
                        this.DrawCommentSvaRevolutionProfile(graph, shift, tab4a, evCurrent);
                        pos.Y += (int)(1.5 * nFont.Height);
                    }
                    else if (evCurrent.EventSubType == EventSubtypes.SvaRevolutionProfile)
                    {
                        this.DrawCommentSvaSpeedProfile(graph, shift, tab4a, evCurrent);
                        pos.Y += (int)(1.5 * nFont.Height);
                    }
                    else
                    {
                        // The comment text may span several lines separated by
                        // Environment.NewLine. _kmStandFirst and lastActuatorIdentity are updated
                        // by reference, so the text of one row can depend on the rows drawn before
                        // it.
                        string[] strings = ConversionfromClassic.EventCommentText(evCurrent, supressDriverEvents, ref _kmStandFirst, ref this.lastActuatorIdentity, MainProperties.GSetting.PaneUser.UserTimeZone).Split(new[] { Environment.NewLine }, StringSplitOptions.None);

                        for (int i = 0; i < strings.Length; i++)
                        {
                            if (i > 0)
                                pos.Y += nFont.Height;

                            // Each line wraps to the width left after the comment column. When
                            // wrapping makes it taller than one font line, the extra height is
                            // added so the next line does not overlap it.
                            SizeF sizeString = graph.MeasureString(strings[i], nFont, pos.Width - (int)tab7);
                            var rect = new RectangleF(tab7, pos.Y, pos.Width - tab7, sizeString.Height);
                            graph.DrawString(strings[i], nFont, _brushForeGround, rect, StringFormat.GenericDefault);

                            if (sizeString.Height > nFont.Height)
                                pos.Y += (int)sizeString.Height - nFont.Height;
                        }
                    }
                    pos.Y += nFont.Height;

                    // Advancing Line and returning makes the next call draw the following row.
                    Line++;
                    return;
                }
                else
                {
                    // A row that is not the requested one is passed over by advancing the cursors
                    // and the row counter.
                    evCurrent = evNext;
                    evNext = events.GetNext();
                    actLine++;
                }

                // The 30-unit margin stops a row from starting right at the bottom of the page.
                // Line is set to the end marker only if no row of the day is left; otherwise the
                // caller continues with the same Line.
                if (pageBodyBottom < pos.Y + 30) //@-30: avoid page break after event line
                {
                    if (evCurrent == null || evCurrent.DateTime >= to)
                        Line = -2;
                    return;
                }
            }

            // Running out of events, as opposed to reaching the next day, also ends the list.
            if (evCurrent == null)
                Line = -2;

            events.Filter = lstEventsCollectionFilter;
        }

        /// <summary>
        /// Positions the cursor for the event list and returns the event the scan should start with
        /// plus the event after it. It walks back from the first event of the day to the nearest
        /// earlier event that breaks an activity or is a Tima activity. From there it keeps walking
        /// back over a run of the same subtype, then forward to the first event of that subtype, so
        /// that an activity running at midnight is shown from where it began. The second value is
        /// always the first event of the day, which leaves the cursor there for the following
        /// GetNext calls.
        /// </summary>
        private static (Event, Event) GetCurrentAndNextEvent(DradeVik.Tplus.Entities.Collections.EventsCollection events, bool supressDriverEvents, DateTime dayUtc)
        {
            Event ev, evLast = null;
            ev = events.MoveFirst(dayUtc);
            while (ev != null)
            {
                evLast = ev = events.GetPrevious();
                if (ev == null || ev.IsActivityBreaking(supressDriverEvents))
                    break;
                if (ev.IsTimaActivity)
                    break;
            }
            // The walk back continues past events that neither break an activity nor are Tima
            // activities, and past events of the found subtype or slot 2. It stops at the start of
            // the collection or at another breaking event.
            while (ev != null && (!ev.IsActivityBreaking(supressDriverEvents) && !ev.IsTimaActivity || (evLast.EventSubType == ev.EventSubType || ev.IsSlot2)))
                ev = events.GetPrevious();

            // Forward from that point, the first event with the same subtype as the found one
            // becomes the starting event. If none turns up, the start is null and EventList draws
            // nothing.
            if (evLast != null)
            {
                do
                {
                    ev = events.GetNext();
                } while (ev != null && evLast.EventSubType != ev.EventSubType);

                // Resetting to the first event of the day makes the following GetNext calls in
                // EventList continue inside the day.
                evLast = events.MoveFirst(dayUtc);
            }
            else
            {
                // If there was no earlier event, the list simply starts with the first two events
                // of the day.
                ev = events.MoveFirst(dayUtc);
                evLast = events.GetNext();
            }

            return (ev, evLast);
        }

        private void CalcAndShowDuration
            (PGraphics graph, DateTime day, EventsCollection events, Boolean supressVehicleEvents, DateTime dayUtc, DateTime dayAfterUtc, Int32 x_shift, Single tab3
            , Single tab6, Event currentEv, ref DateTime previousActivityEnd, ref Event lastEvent, ref Bitmap subtypePict)
        {
            // calc & show duration
            for (var evNr = events.Index; evNr < events.Count; evNr++)
            {
                // From the cursor onwards, the first activity or insert/withdraw event that passes
                // the checks below ends the current activity and sets its duration.
                Event nextEv = events.GetEvent(evNr);

                if (nextEv.IsActivity || nextEv.IsInsertOrWithdraw)
                {
                    // For a deleted insertion matched by another at the same time, or for a
                    // recorded insertion, the caller's subtype picture is swapped for the deleted
                    // stamp.
                    if ((currentEv.EventSubType == EventSubtypes.DeletedInsertionOrWithdrawal 
                        && nextEv.EventSubType == EventSubtypes.DeletedInsertionOrWithdrawal && currentEv.DateTime == nextEv.DateTime)
                        || currentEv.EventSubType == EventSubtypes.RecordedInsertionOrWithdrawal)
                        subtypePict = Resources.ImageLists.TimaDeletedStamp;

                    if (currentEv.EventSubType != EventSubtypes.DeletedInsertionOrWithdrawal)
                    {
                        // Except for deleted insertions, an event of the same subtype counts as a
                        // continuation, not an end. Slot 2 events are also passed over when
                        // vehicle suppression is off.
                        if (currentEv.EventSubType == nextEv.EventSubType || !supressVehicleEvents && nextEv.IsSlot2)
                            continue;
                        // Working-day markers placed at 23:59:59 (begin) or 00:00:00 (end) are
                        // passed over and do not end the activity.
                        if (nextEv.DateTime.Hour == 23 && nextEv.DateTime.Minute == 59 && nextEv.DateTime.Second == 59
                            && nextEv.EventSubType == EventSubtypes.WorkingDayBegin)
                            continue;
                        if (nextEv.DateTime.Hour == 0 && nextEv.DateTime.Minute == 0 && nextEv.DateTime.Second == 0
                            && nextEv.EventSubType == EventSubtypes.WorkingDayEnd)
                            continue;
                    }

                    // When the row above already had this subtype, tsFirst is measured from that
                    // earlier row, which is the start of the run. tsAll always starts at the
                    // current event.
                    Event currentEvDur = currentEv;
                    if (lastEvent != null && currentEv.EventSubType == lastEvent.EventSubType)
                        currentEvDur = lastEvent;
                    TimeSpan tsFirst = TimeUtils.TimeDiff(nextEv.DateTime, currentEvDur.DateTime, true, true);
                    TimeSpan tsAll = TimeUtils.TimeDiff(nextEv.DateTime, currentEv.DateTime, true, true);

                    TimeSpan tsCrop = tsAll;
                    // tsCrop keeps only the part inside the day. For example, from 22:00 the day
                    // before to 02:00 gives tsAll 4 h and tsCrop 2 h.
                    if (currentEv.DateTime < dayUtc)
                        tsCrop = nextEv.DateTime - dayUtc;
                    if (nextEv.DateTime > dayAfterUtc)
                        tsCrop = dayAfterUtc - currentEv.DateTime;
                    // An activity that starts the day before and ends the day after takes the
                    // second assignment. From 20:00 before to 04:00 after gives 28 h, which is cut
                    // to 24 h here.
                    if (tsCrop > TimeSpan.FromHours(24))
                        tsCrop = TimeSpan.FromHours(24);//@can not happen (only if nextEvent is in next day and there is no gap in between, (betriebsart))
                    // Only the first row of a run of one subtype prints a duration. It is
                    // right-aligned so that it ends at tab3 + x_shift.
                    if (lastEvent == null || lastEvent.EventSubType != currentEv.EventSubType)
                    {
                        lastEvent = currentEv;
                        string strDur = TplusConverter.FormatTimeSpan(tsCrop, false);
                        float width = graph.MeasureString(strDur, nFont).Width;
                        int x = (int)(tab3 + x_shift - width);
                        // If part of the activity lies outside the day, the whole length is added
                        // in brackets. It says "until" with the end time, or "since" with the
                        // start time when the activity began before the day.
                        if (tsAll > tsCrop)
                        {
                            if (currentEv.DateTime >= day && nextEv.DateTime > day)
                            {
                                strDur =
                                    $"{strDur}  ({TplusConverter.FormatTimeSpan(tsFirst, false)} {TextResources.GetText(252, "bis")} {nextEv.DateTime.ToDisplaytime(IsDisplayUtc, TimeZoneInfo):d} {nextEv.DateTime.ToDisplaytime(IsDisplayUtc, TimeZoneInfo):HH:mm})";
                            }
                            else
                            {
                                strDur =
                                    $"{strDur}  ({TplusConverter.FormatTimeSpan(tsFirst, false)} {TextResources.GetText(4262, "seit")} {currentEv.DateTime.ToDisplaytime(IsDisplayUtc, TimeZoneInfo):d} {currentEv.DateTime.ToDisplaytime(IsDisplayUtc, TimeZoneInfo):HH:mm})";
                            }
                        }

                        graph.DrawString(strDur, nFont, this._brushForeGround, pos.X + x, pos.Y);
                        // Rows that start before this time get no new duration in EventList.
                        previousActivityEnd = nextEv.DateTime;
                    }
                    // A no-card activity longer than 15 minutes, other than slot 2, is marked in
                    // bold in the tab6 column as time without proof.
                    if (currentEv.IsNoCardActivity && tsAll.TotalMinutes > 15 && !currentEv.IsSlot2)
                    {
                        graph.DrawString(TextResources.GetText(4308, "Nicht nachgewiesene Zeit"), bFont, _brushForeGround, pos.X + tab6, pos.Y);
                        return;
                    }
                    break;
                }
            }
        }

        private void DrawCommentSvaSpeedProfile(PGraphics graph, int x_shift, float tab4a, Event currentEv)
        {
            // Draws a two-row table: counters on the first row and times on the second. Columns
            // are indexed 1 to 15 (i below columns - 1), each 36 units wide, after a 50-unit
            // label. At factor 1 the first column starts 450 units right of pos.X and the Total
            // column 540 units further.
            int columns = 17;
            int w = (int)(36 * _scaleFactor); // x distance
            int x = pos.X + (int)tab4a + x_shift * 2;
            StringFormat rightAlign = new StringFormat { Alignment = StringAlignment.Far };
            var rect = new Rectangle(x, pos.Y, (int)(40 * _scaleFactor), nFont.Height);
            graph.DrawString("Km/h:", nFont, _brushForeGround, rect);
            rect = new Rectangle(x, pos.Y + nFont.Height, (int)(50 * _scaleFactor), nFont.Height);
            graph.DrawString(TextResources.GetText(7286, "Std:Min:"), nFont, _brushForeGround, rect);
            x += (int)(50 * _scaleFactor);
            // Value holds semicolon-separated integers. Index 0 is the offset in seconds for the
            // "till" time, index i is the duration of column i in seconds, and index i + 17 is its
            // counter.
            string[] split = currentEv.Value.Split(';');
            TimeSpan timeTotal = TimeSpan.Zero;
            Brush brush = _brushForeGround;
            // Columns from index 2 onwards are added to the total and drawn in brown; column 1 is
            // left out of the total.
            for (int i = 1; i < columns - 1; i++)
            {
                rect = new Rectangle(x, pos.Y, w - 1, nFont.Height);
                // Missing or unreadable values are drawn as 0.
                int duration = GetIntFromStringArray(split, i) ?? 0;
                var time = TimeSpan.FromSeconds(duration);
                brush = _brushForeGround;
                if (i >= 2)
                {
                    timeTotal += time;
                    brush = Brushes.Brown;
                }
                var counter = GetIntFromStringArray(split, i + columns) ?? 0;
                graph.DrawString(counter.ToString(), nFont, brush, rect, rightAlign);
                rect = new Rectangle(x, pos.Y + nFont.Height, w - 1, nFont.Height);
                graph.DrawString(TplusConverter.FormatTimeSpan(time, false), nFont, brush, rect, rightAlign);
                x += w;
            }
            // total
            rect = new Rectangle(x, pos.Y, w - 1, nFont.Height);
            graph.DrawString(TextResources.GetText(93, "Total"), bFont, brush, rect, rightAlign);
            rect = new Rectangle(x, pos.Y + nFont.Height, w - 1, nFont.Height);
            graph.DrawString(TplusConverter.FormatTimeSpan(timeTotal, false), bFont, brush, rect, rightAlign);
            // till
            DateTime till = currentEv.DateTime.ToDisplaytime(IsDisplayUtc, TimeZoneInfo);
            // The "till" time is the event time in display time plus the offset from index 0. It
            // is drawn right-aligned on the second row in a box that starts just left of pos.X.
            int? tillShift = GetIntFromStringArray(split, 0);
            if (tillShift != null)
                till = till.AddSeconds(tillShift.Value);
            rect = new Rectangle(pos.X - 21, pos.Y + nFont.Height, (int)(296 * _scaleFactor), nFont.Height);
            graph.DrawString(TextResources.GetText(7287, "bis: ") + till.ToShortDateString() + " " + till.ToShortTimeString(), nFont, _brushForeGround, rect, rightAlign);
        }

        private void DrawCommentSvaRevolutionProfile(PGraphics graph, int x_shift, float tab4a, Event currentEv)
        {
            // Same layout as the other profile table, with fixed 60-unit columns that do not
            // scale. Indices run from 1 to 13 (i below columns - 3), and only indices 4 and above
            // count toward the brown total. Counters are still read at i + 17.
            int columns = 17;
            int w = 60; // x distance
            int x = pos.X + (int)tab4a + x_shift * 2;
            StringFormat rightAlign = new StringFormat { Alignment = StringAlignment.Far };
            var rect = new Rectangle(x, pos.Y, (int)(40 * _scaleFactor), nFont.Height);
            graph.DrawString("RPM:", nFont, _brushForeGround, rect);
            rect = new Rectangle(x, pos.Y + nFont.Height, (int)(50 * _scaleFactor), nFont.Height);
            graph.DrawString(TextResources.GetText(7286, "Std:Min:"), nFont, _brushForeGround, rect);
            x += (int)(50 * _scaleFactor);
            string[] split = currentEv.Value.Split(';');
            TimeSpan timeTotal = TimeSpan.Zero;
            Brush brush = _brushForeGround;
            for (int i = 1; i < columns - 3; i++)
            {
                rect = new Rectangle(x, pos.Y, w - 1, nFont.Height);
                int duration = GetIntFromStringArray(split, i) ?? 0;
                var time = TimeSpan.FromSeconds(duration);
                brush = _brushForeGround;
                if (i >= 4)
                {
                    timeTotal += time;
                    brush = Brushes.Brown;
                }
                var counter = GetIntFromStringArray(split, i + columns) ?? 0;
                graph.DrawString(counter.ToString(), nFont, brush, rect, rightAlign);
                rect = new Rectangle(x, pos.Y + nFont.Height, w - 1, nFont.Height);
                graph.DrawString(TplusConverter.FormatTimeSpan(time, false), nFont, brush, rect, rightAlign);
                x += w;
            }
            // total
            rect = new Rectangle(x, pos.Y, w - 1, nFont.Height);
            graph.DrawString(TextResources.GetText(93, "Total"), bFont, brush, rect, rightAlign);
            rect = new Rectangle(x, pos.Y + nFont.Height, w - 1, nFont.Height);
            graph.DrawString(TplusConverter.FormatTimeSpan(timeTotal, false), bFont, brush, rect, rightAlign);
            // till
            DateTime till = currentEv.DateTime.ToDisplaytime(IsDisplayUtc, TimeZoneInfo);
            int? tillShift = GetIntFromStringArray(split, 0);
            if (tillShift != null)
                till = till.AddSeconds(tillShift.Value);
            rect = new Rectangle(pos.X - 21, pos.Y + nFont.Height, (int)(296 * _scaleFactor), nFont.Height);
            graph.DrawString(TextResources.GetText(7287, "bis: ") + till.ToShortDateString() + " " + till.ToShortTimeString(), nFont, _brushForeGround, rect, rightAlign);
        }

        /// <summary>
        /// Returns null when the array is null, too short, or the entry is not an integer. Callers
        /// turn null into 0, or leave the time unchanged for index 0.
        /// </summary>
        private static int? GetIntFromStringArray(string[] array, int index)
        {
            if (array != null && array.Length > index && int.TryParse(array[index], out int val))
                return val;
            return null;
        }

        /// <summary>
        /// Draws at most one manual correction or power supply interruption row per call, using the
        /// same Line protocol as EventList. Line becomes -1 when the day has no more rows. Unlike
        /// EventList, the window starts at the day itself, so only events of that day are listed.
        /// </summary>
        internal void CorrectionsList(PGraphics graph, DateTime day, ref int Line, EventsCollection events)
        {
            int actLine = 0;

            float tab1 = 105 * _scaleFactor;    //105
            float tab1a = 122 * _scaleFactor;   //122
            float tab1b = 139 * _scaleFactor;   //139
            float tab3 = 288 * _scaleFactor;    //288
            float tab5 = 450 * _scaleFactor;    //450

            // The filter is cleared here and never put back in this method.
            events.Filter.Clear();

            events._fromDate = day.ToUtctime(IsDisplayUtc, TimeZoneInfo);
            events._toDate = day.AddDays(1).ToUtctime(IsDisplayUtc, TimeZoneInfo);

            var ev = events.MoveFirst(events._fromDate);
            while (ev != null)
            {
                if (ev.DateTime >= events._toDate)
                {
                    Line = -1;
                    return;
                }

                // Everything except hand corrections and power supply interruptions with a defined
                // subtype is passed over without counting a row.
                if (ev.EventType != EventTypes.ManualCorrection
                        && ev.EventType != EventTypes.PowerSupplyInterruption
                    || ev.EventSubType == EventSubtypes.NoOperation || ev.EventSubType == EventSubtypes.NoOperation)
                {
                    ev = events.GetNext();
                    continue;
                }

                if (actLine == Line) // just draw the page we need
                {
                    // The hand picture is used for every row, whatever its event type.
                    Image imgType = Resources.ImageLists.Hand;
                    Image imgSubType = EventPicts.SubtypePict(ev.EventSubType);

                    string subtype = ConversionfromClassic.SubtypeName(ev);

                    if (Line == 0)
                    {
                        // header explanation
                        graph.DrawString(TextResources.GetText(6053, "Korrekturen"), uFont, _brushForeGround, pos.X, pos.Y);
                        graph.DrawString(TextResources.GetText(1431, "Begründung / Anmerkung:"), nFont, _brushForeGround, pos.X + tab5, pos.Y);
                        pos.Y += uFont.Height + 3;
                    }

                    if (LicenceFlags.IsPoliceControl)
                    {
                        Line++;
                        continue;
                    }

                    // ev.DateTime
                    string date = string.Format("{0:dd.MM.yyyy HH:mm} ", ev.DateTime.ToDisplaytime(IsDisplayUtc, TimeZoneInfo));
                    // The date uses a fixed day.month.year pattern, unlike the short date used in
                    // the event list.
                    graph.DrawString(date, nFont, _brushForeGround, pos.X, pos.Y);

                    // event type image
                    if (imgType != null)
                        graph.DrawImage(imgType, pos.X + tab1, pos.Location.Y, (int)(imgType.Width * 0.7 * _scaleFactor), (int)(imgType.Height * 0.7 * _scaleFactor));
                    // event const image
                    if (imgSubType != null)
                        graph.DrawImage(imgSubType, pos.X + tab1a, pos.Location.Y, (int)(12 * _scaleFactor), (int)(12 * _scaleFactor));

                    // subtype
                    graph.DrawString(subtype, nFont, _brushForeGround, pos.X + tab1b, pos.Y);

                    // source
                    if (ev.EventsourceIdentity?.IsThisDummy()==false)
                        graph.DrawString(ev.EventSourceName, nFont, _brushForeGround, pos.X + tab3, pos.Y);

                    // comment
                    graph.DrawString(ev.Comment, nFont, _brushForeGround, pos.X + tab5, pos.Y);

                    // The source name is written only when EventsourceIdentity is present and not
                    // a dummy; a null identity makes the comparison false. The comment is drawn at
                    // tab5 without wrapping, and the row takes exactly one font line.
                    pos.Y += nFont.Height;

                    Line++;
                    return;
                }

                // Rows before the requested one advance the cursor and the row counter.
                ev = events.GetNext();
                actLine++;
            }

            // Reaching the end of the collection also ends the list.
            Line = -1;
        }
    }
}
