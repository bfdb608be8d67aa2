/*
 * Renders one day of tachograph events onto a bar graph by driving a stateful cursor through an
 * events collection. DisplayEvents narrows the collection to the day and picks the day's data
 * source. It then walks backwards to find the activity running at midnight, and feeds every
 * following event, plus a final null, into BarGraphEvent. BarGraphEvent keeps LastBarGraphEvent as
 * the open bar: each accepted event closes that bar at its own x position and becomes the new open
 * one. PrepareBarGraphEvent can drop an event, and BarGraphMarkEventSubType can turn it into a
 * marker instead. Overlap flags, the last VU card insert and the hover spot lists are fields
 * shared across these calls, so events must arrive in time order.
 */
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using Dradevik.Tplus.Printing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using TachoPlus.DbConfigLib;
using TachoPlus.Infringements;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using TPlus.Wrapper.Driver;
using Tplus.Entities;
using Tplus.Server;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.TachographBaseTypes;
using GaltaFen.DataContract.TachoGroups;
using ViewModes = GaltaFen.DataContract.DayGraphics.ViewModes;
using OperationType = GaltaFen.DataContract.TachographBaseTypes.Enums.OperationType;

namespace TachoPlus.Personal
{
    public partial class Illustrator : IDisposable
    {
        internal EventsCollection GetDriverCardEventsOfDay(EventsCollection events, DateTime day, int driverIndex, out ActuatorsIdentifications actuatorIdentity, DateTime? dayToLoad = null, Dictionary<int, List<DriverEventsCache>> driverEventsCache = null)
        {
            actuatorIdentity = null;

            return null;
        }


        internal void DisplayEvents(PGraphics Zf, EventsCollection events, Rectangle loc, DateTime day, ViewModes report, bool printing, bool compact)
        {
            // The caller's filter is saved here and put back at the end, because the visualizable
            // filter set below would otherwise stay on the shared collection.
            var backupFilter = events.Filter;
            events.Filter = HelpersAnalyse.EventsFilterDriverVisualizable;
            // No lower bound, so events before midnight stay reachable for the backward walk
            // below. The upper bound is the next midnight converted to UTC, so nothing after the
            // day is returned.
            events._fromDate = DateTime.MinValue;
            events._toDate = TimeUtils.ToUtctime(day.AddDays(1), false, TimeZoneInfo);

            // Reports up to DriverCardView read the flag from the per-report print view setting,
            // keyed by the numeric report value. Later reports take the printer setting instead.
            // Outside printing the flag is always false.
            var printingSW = printing && MainProperties.GSetting.PanePrintView.GetPrintSW(((int)report).ToString(), true);

            if (report > ViewModes.DriverCardView)
            {
                printingSW = printing && MainProperties.GSetting.PanePrinter.PrintSW;
            }

            // Per-call drawing state starts empty so an open bar or card insert from an earlier
            // day cannot carry into this one.
            InitColors(printing);
            LastBarGraphEvent = null;
            lastVUInsert = null;

            // The first event from midnight (UTC) gives the fallback data source; the loop then
            // looks for a better match for the view.
            Event firstEvent = events.MoveFirst(TimeUtils.ToUtctime(day, false, TimeZoneInfo));
            _dataSourceOfDay = firstEvent != null ? firstEvent.EventType : default(EventTypes);

            // Views up to BreakView take the first driver-work event as the source, and views up
            // to Prtbg the first vehicle event. For later views the loop finds nothing and the
            // fallback stays. The loop moves the collection cursor, which is why MoveFirst is
            // called again afterwards.
            for (Event e = firstEvent; e != null; e = events.GetNext())
            {
                if (report <= ViewModes.BreakView)
                {
                    if (e.EventType != EventTypes.DriverWork) continue;
                    _dataSourceOfDay = e.EventType;
                    break;
                }
                else if (report <= ViewModes.Prtbg)
                {
                    if (e.EventType != EventTypes.VehicleEvent) continue;
                    _dataSourceOfDay = e.EventType;
                    break;
                }
            }

            Event vueve = events.MoveFirst(TimeUtils.ToUtctime(day, false, TimeZoneInfo));

            // A carry-over is searched only when the day's first event is at or after midnight, so
            // that the bar starts with whatever activity was running when the day began.
            if (vueve != null && vueve.DateTime >= TimeUtils.ToUtctime(day, false, TimeZoneInfo))
            {
                Event lastWithdrawEvent = null;
                // Walks backwards until a real activity: a drive, non-manual work or standby, or a
                // pause, on slot 1 and not a no-card driver-work entry. Card withdrawals passed on
                // the way are remembered. Each one overwrites the last, so the one kept is the
                // closest to the activity found.
                while ((vueve = events.GetPrevious()) != null)
                {
                    if (_includeVehicleEventTypes && vueve.EventType == EventTypes.VehicleEvent || _includeDriverEventTypes && vueve.EventType == EventTypes.DriverWork)
                    {
                        if ((vueve.IsDrive || ((vueve.IsWork || vueve.IsStandby) && !vueve.IsManualActivity || vueve.IsPause)) && !vueve.IsSlot2 && !(vueve.EventType == EventTypes.DriverWork && vueve.IsNoCardActivity)) break;
                        
                        if (vueve.IsCardWithdraw) lastWithdrawEvent = vueve; 
                    }
                }

                // A withdrawal after a non-manual activity means the card was out at midnight, so
                // the withdrawal becomes the carried state instead. If the walk ran past the first
                // event, vueve is null and no carry-over is set.
                if (vueve != null && !vueve.IsManualActivity && lastWithdrawEvent != null) vueve = lastWithdrawEvent;

                // The condition rejects only a no-card driver-work event when driver-work types
                // are not included. Every other event found becomes the open bar at the left edge.
                if (vueve != null && (_includeVehicleEventTypes && vueve.EventType == EventTypes.VehicleEvent || (_includeDriverEventTypes && vueve.EventType == EventTypes.DriverWork || (vueve.EventType != EventTypes.DriverWork && vueve.EventType != EventTypes.VehicleEvent || (vueve.EventType != EventTypes.DriverWork || !vueve.IsNoCardActivity)))))
                {
                    LastBarGraphEvent = vueve;
                }
                // Steps forward from where the backward walk stopped, so events after that point,
                // including those still before midnight, pass through BarGraphEvent.
                vueve = events.GetNext();
            }

            // True when any drive activity starts or ends on this day; it is passed on to brush
            // selection.
            var hasDrive = _driveActivities.Exists(n => n.Activity == TraficActivity.enumActivity.Drive && (n.Start.Date == day || n.End.Date == day));

            // Vehicle and driver-work events pass only when their include flag is set; every other
            // event type always passes.
            for (; vueve != null; vueve = events.GetNext())
                if (_includeVehicleEventTypes && vueve.EventType == EventTypes.VehicleEvent || (_includeDriverEventTypes && vueve.EventType == EventTypes.DriverWork || vueve.EventType != EventTypes.DriverWork && vueve.EventType != EventTypes.VehicleEvent))
                    BarGraphEvent(Zf, loc, vueve, day, report, printing, printingSW, compact, hasDrive);

            // The null call closes the open bar at the right edge of the area.
            BarGraphEvent(Zf, loc, null, day, report, printing, printingSW, compact, hasDrive);          
            events.Filter = backupFilter;
            // Overlap state and the event-list brush are reset so the next day starts without an
            // open overlap.
            _isOverlapping = false;
            _isMarkerSet = false;
            _brushEventList = Brushes.Black;
        }

        /// <summary>
        /// Handles one event: closes the open bar at this event's x position, draws markers and
        /// icons, then makes the event the new open bar. It is called once more with null at the
        /// end to close the last bar.
        /// </summary>
        internal void BarGraphEvent(PGraphics Zf, Rectangle loc, Event eve, DateTime dayU, ViewModes report, bool printing, bool printingSW, bool compact, bool hasDrive)
        {
            if (PrepareBarGraphEvent(eve, report))
            {
                return;
            }
            // Midnight of the day in UTC; all x positions are measured from it.
            var a = TimeUtils.ToUtctime(dayU, false, TimeZoneInfo);
            // Bars start below a top band kept for icons. For example, a scale factor of 1.5 gives
            // 15 pixels, or 7 in compact mode, because the cast truncates 7.5.
            int compactOffset = (int)(10 * _scaleFactor);
            if (compact)
            {
                compactOffset = (int)(5 * _scaleFactor);
            }

            // rect is the bar area below the icon band. Markers and bars use it, while the overlap
            // line and its hover spot use loc.
            Rectangle rect = new Rectangle(loc.X, loc.Y + compactOffset, loc.Width, loc.Height - compactOffset);

            if (LastBarGraphEvent!=null)
            {
                // An open bar from a data-standards event, subtype 30976, or the subtype
                // PrepareBarGraphEvent names overlapEndType is not extended. It is dropped, and
                // the next bar begins at the left edge.
                if (LastBarGraphEvent.IsDatastandards ||(int)LastBarGraphEvent.EventSubType == 30976 || (int)LastBarGraphEvent.EventSubType == 9153)
                {
                    LastBarGraphEvent = null;
                }
            }

            int ende;
            if (eve == null)
            {
                // With no open bar there is nothing left to close; otherwise the final bar runs to
                // the right edge.
                if (LastBarGraphEvent == null) return;
                ende = loc.X + loc.Size.Width;
            }
            else
                ende = BarLocation24h(loc, eve.DateTime, a);

            if (LastBarGraphEvent != null && eve != null)
            {
                // A vehicle record at the same time and subtype as the open driver-work record
                // takes the card's activity, so both draw alike.
                if (LastBarGraphEvent.DateTime.Equals(eve.DateTime)
                    && LastBarGraphEvent.EventType == EventTypes.DriverWork
                    && eve.EventType == EventTypes.VehicleEvent
                    && (int)LastBarGraphEvent.EventSubType == (int)eve.EventSubType)
                {
                    eve.Activity = LastBarGraphEvent.Activity;
                }
            }

            // A true result means the event was used as a marker and does not touch the bar.
            if (eve != null && !_isOverlapping)
            {
                if (BarGraphMarkEventSubType(Zf, rect, eve, ende, compact))
                {
                    return;
                }
            }
            else if (_isOverlapping && !_isMarkerSet && !compact)
            {
                // Only overlap begin events are dictionary keys, and PrepareBarGraphEvent has just
                // set the overlap flag for them, so the line is drawn once at the overlap start.
                // The duration shown is the dictionary value at draw time; the matching end event
                // updates it later. For example, a start at 08:15 with 37.6 minutes shows 08:15
                // and 37 minutes.
                if (ende > loc.X - 4 && eve != null && this._overlapDurationDictionary.ContainsKey(eve))
                {
                    TimeSpan overlapDuration = _overlapDurationDictionary[eve];
                    var hover = $"{TimeUtils.ToDisplaytime(_overlapStart, false, TimeZoneInfo):HH:mm} -> {TextResources.GetText(1947, "Zeitüberlappung von")} {Math.Floor(overlapDuration.TotalMinutes)}{TextResources.GetText(1992, " Minute(n)")}";
                    var height = 29 * _scaleFactor;
                    Zf.FillRectangle(_brushOverlapGraph, ende, loc.Y + 16, 2, height);
                    _infSpots.Add(new PanelSpot(ende, loc.Y, hover, TimeUtils.ToDisplaytime(_overlapStart, false, TimeZoneInfo)));
                }
                // Once this is set, later events inside the overlap fall to the branch below and
                // are skipped until the end event clears both flags.
                this._isMarkerSet = true;
            }
            else if (_isOverlapping)
            {
                return;
            }

            int begin;
            if (LastBarGraphEvent == null)
                begin = loc.Location.X;
            else
                begin = BarLocation24h(loc, LastBarGraphEvent.DateTime, a);

            // An open bar from before midnight, or no open bar at all, starts 4 pixels left of the
            // area. The data source icon is drawn there only for real events.
            if (LastBarGraphEvent == null || LastBarGraphEvent.DateTime < a)
            {
                begin = loc.Location.X - 4;
                if (eve != null)
                    BarGraphDrawSourceDataImage(Zf, rect, begin);
            }

            Brush drawBrush;

            int eventSubtypeWidth;
            // Brush selection also runs for time bookings that return just after. When law
            // settings do not count such bookings as work, they neither draw nor become the open
            // bar.
            BarGraphSelectDrawBrush(eve, report, dayU, out drawBrush, out eventSubtypeWidth, hasDrive);
            if (!Rules.LawSettings.TimaIsWorkLaw && eve != null && eve.IsTima)
            {
                return;
            }

            if (eve != null)
            {
                BarGraphDrawEvent(Zf, rect, eve, ende, false);
            }

            // GNSS stamps do not cut the bar; the open bar is drawn only for other events and for
            // the closing null call. ende is passed by ref, so the callee may move where the event
            // icon below is placed.
            if (LastBarGraphEvent != null && (eve != null && eve.EventSubType != EventSubtypes.GnssLocationStamp || eve == null))
            {
                BarGraphDrawLastEvent(Zf, rect, ref drawBrush, begin, ref ende, report, eventSubtypeWidth, printingSW);
            }

            if (eve != null && !compact)
            {
                BarGraphDrawEventTypeImage(Zf, rect, eve, a, ende);
            }
            
            // Remembered for PrepareBarGraphEvent, which drops vehicle events around this insert
            // in non-vehicle views.
            if (eve != null && eve.EventType == EventTypes.VehicleEvent && eve.IsCardInsert)
            {
                lastVUInsert = eve;
            }

            // Non-breaking events never replace the open bar. In vehicle views a manual entry also
            // cannot replace an open removed activity. The previous brush and event are kept
            // before the swap.
            if (eve != null && !(IsNotBreakingEvent(eve, report)))
            {
                if (!(IsVehicleView(report) && LastBarGraphEvent != null && LastBarGraphEvent.IsRemovedActivity && eve.IsManualActivity))
                {
                    previousBrush = drawBrush;
                    previousBargraphEvent = LastBarGraphEvent;
                    LastBarGraphEvent = eve;
                }
            }
        }

        /// <summary>
        /// Returns true when the event must be skipped entirely. It also advances the overlap
        /// tracking as a side effect, so it has to run for every event in time order.
        /// </summary>
        private bool PrepareBarGraphEvent(Event eve, ViewModes report)
        {
            bool returnValue = false;
            if (eve != null)
            {
                if (IsVehicleView(report))
                {
                    // Vehicle views skip slot 2 events, non-pause no-card driver work, manual
                    // driver-work entries at exactly 00:00, and a non-manual repeat of the open
                    // bar's subtype at the same time.
                    if (eve.IsSlot2 || eve.EventType == EventTypes.DriverWork && eve.IsNoCardActivity && !eve.IsPause ||
                          (eve.DateTime.Hour == 0 && eve.DateTime.Minute == 0 && eve.EventType == EventTypes.DriverWork && eve.IsManualActivity) ||
                          (LastBarGraphEvent != null && eve.IsNotNull) && (eve.EventSubType == LastBarGraphEvent.EventSubType && eve.DateTime == LastBarGraphEvent.DateTime && !eve.IsManualActivity))
                    {
                        returnValue = true;
                    }
                }
                else
                {
                    // Skips a non-manual vehicle event at or before the minute of the last VU card
                    // insert, when the open bar lies within one minute of that insert. For
                    // example, an insert at 07:30:45 gives a cutoff of 07:30:00 and a window of
                    // 07:29:45 to 07:31:45.
                    if (LastBarGraphEvent != null && eve.EventType == EventTypes.VehicleEvent && lastVUInsert != null && LastBarGraphEvent.DateTime >= lastVUInsert.DateTime.AddMinutes(-1) && LastBarGraphEvent.DateTime <= lastVUInsert.DateTime.AddMinutes(1) && eve.DateTime <= (lastVUInsert.DateTime.AddSeconds(-lastVUInsert.DateTime.Second)) && !eve.IsManualActivity)
                    {
                        returnValue = true;
                    }
                    else
                    {
                        #region overlaps

                        const EventSubtypes overlapBeginType = EventSubtypes.TachoTimeOverlapBegin;
                        const EventSubtypes overlapEndType = EventSubtypes.TachoTimeOverlapEnd;
                        if ((int)eve.EventSubType == (int)overlapEndType)
                        {
                            _isOverlapping = false;
                            _isMarkerSet = false;
                            // The duration runs from the last begin to this end. The flags are
                            // cleared so following events draw normally again.
                            _overlapDuration = eve.DateTime - _overlapStart;
                            //only one overlapDuration entry refers to one overlap (id it's bigger than 2 it's part of another one)
                            TimeSpan min = new TimeSpan(2, 0, 0, 0);
                            Event nearestKey = null;
                            foreach (var keyEve in this._overlapDurationDictionary.Keys)
                            {
                                // Keys earlier than the end are checked against a running minimum
                                // that starts at two days. Only the nearest earlier begin gets the
                                // duration, after all keys have been checked.
                                if (keyEve.DateTime < eve.DateTime)
                                {
                                    TimeSpan diff = eve.DateTime - keyEve.DateTime;
                                    if (diff < min)
                                    {
                                        min = diff;
                                        nearestKey = keyEve;
                                    }
                                }
                            }
                            if (nearestKey != null)
                            {
                                _overlapDurationDictionary[nearestKey] = _overlapDuration;
                            }
                        }
                        else if ((int)eve.EventSubType == (int)overlapBeginType)
                        {
                            _isOverlapping = true;
                            _overlapStart = eve.DateTime;
                            // The begin event is stored with the current duration as a
                            // placeholder. Keys persist across calls, so a repeated pass finds the
                            // value its end event wrote.
                            if (!_overlapDurationDictionary.ContainsKey(eve))
                            {
                                _overlapDurationDictionary.Add(eve, _overlapDuration);
                            }
                        }

                        #endregion overlaps
                    }
                }

                // An automatic card insert right after a manual, data-standards or subtype 30976
                // open bar is skipped, so it does not close that bar.
                if (eve.EventType != EventTypes.TachoMan && (int)eve.EventSubType == (int)EventSubtypes.CardInsert && LastBarGraphEvent != null)
                {
                    if (LastBarGraphEvent.EventType == EventTypes.TachoMan
                            || LastBarGraphEvent.IsManualActivity
                            || LastBarGraphEvent.IsDatastandards
                            || (int)LastBarGraphEvent.EventSubType == 30976)
                    {
                        returnValue = true;
                    }
                }
                // A no-card activity after Tima work, or after a driver download event other than
                // a card removal, is skipped as well.
                if (eve.IsNoCardActivity && LastBarGraphEvent != null)
                {
                    if (IsTimaWork(LastBarGraphEvent.Activity) || (LastBarGraphEvent.EventType == EventTypes.DriverDownload && (int)LastBarGraphEvent.EventSubType != (int)EventSubtypes.CardRemoval))
                    {
                        returnValue = true;
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Draws the marker for the event's subtype. True means the event is consumed as a marker;
        /// false lets the caller treat it as a bar change. necessary hides the marker, and
        /// lastNecessary keeps the marker from consuming the event.
        /// </summary>
        private bool BarGraphMarkEventSubType(PGraphics graphics, Rectangle loc, Event eve, int ende, bool compact)
        {
            int markerHeight = 16;
            bool returnValue = false;
            Brush brush = this._brushForeGround;
            Bitmap picture = null;
            bool necessary = true;
            bool lastNecessary = true;
            // Manual activities get a small icon and still return false, so they also change the
            // bar.
            if (eve.IsManualActivity)
            {
                lastNecessary = false;
                DrawImageWithScaleFactor(graphics, Resources.ImageLists.ManualTachoEvent, ende - 6, loc.Y + 18 * _scaleFactor);
            }
            else if (eve.IsTima && eve.EventSubType != EventSubtypes.TimaWorkContinued && ShowTimeBookings)
            {
                // With GNSS places, a spot is recorded using a blank bitmap of the icon's size,
                // which draws nothing visible. The real icon is drawn by the common code below at
                // ende minus 9.
                if (eve.GnssPlaces != null)
                {
                    picture = Resources.ImageLists.TimeStampMobileLocation;
                    using (var blank = new Bitmap(picture.Width, picture.Height))
                    {
                        GnssLocations.Add(GetPanelSpotAndDrawImage(blank, ende - 6, loc.Y, eve, graphics));
                    }
                }
                else if (LastBarGraphEvent != null && LastBarGraphEvent.DateTime == eve.DateTime && LastBarGraphEvent.IsTima || eve.EventSubType == EventSubtypes.TimaDeletedStamp)
                {
                    picture = Resources.ImageLists.TimaDeletedStamp;
                }
                else
                {
                    if (eve.EventsourceIdentity?.IdentificationStr?.StartsWith("TIMEAppSource") == true)
                    {
                        picture = Resources.ImageLists.TimeStampMobile;
                    }
                    else
                    {
                        picture = Resources.ImageLists.TimaStamp;
                    }
                }
                // Time bookings never consume the event, even when their icon is drawn.
                lastNecessary = false;
            }
            else
            {
                switch (eve.EventSubType)
                {
                    case EventSubtypes.SvaSpeedProfile:
                    case EventSubtypes.SvaHiResSpeedAccGt3mps2:
                    case EventSubtypes.SvaHiResSpeed0Speed:
                    case EventSubtypes.SvaHiResSpeedAccGt3mps2Pre:
                    case EventSubtypes.SvaHiResSpeed0SpeedPre:
                    case EventSubtypes.SvaInputPin1Low:
                    case EventSubtypes.SvaInputPin1High:
                    case EventSubtypes.SvaInputPin2Low:
                    case EventSubtypes.SvaInputPin2High:
                    case EventSubtypes.SvaUnknown0x16:
                        // Without an expert or police-control licence, or with speed display off,
                        // these subtypes are consumed with nothing drawn.
                        if (!_isLicenceExpertOrPoliceControl || !ShowSpeed)
                        {
                            returnValue = true;
                        }
                        else
                        {
                            picture = Resources.ImageLists.Chart;
                        }
                        break;
                    case EventSubtypes.FerryTrainPassageBegin:
                        // When ferries are hidden, the picture is still set but not drawn. The
                        // event is still consumed, because lastNecessary stays true.
                        if (!ShowFerry)
                        {
                            necessary = false;
                        }
                        picture = Resources.ImageLists.Schiff;
                        break;

                    case EventSubtypes.FerryTrainPassageEnd:
                        if (!ShowFerry)
                        {
                            necessary = false;
                        }
                        picture = Resources.ImageLists.SchiffEnd;
                        break;
                    case EventSubtypes.ManualFerryEntry:
                        if (!ShowFerry)
                        {
                            necessary = false;
                        }
                        picture = Resources.ImageLists.ManualFerryBegin;
                        break;
                    case EventSubtypes.ManualFerryEnd:
                        if (!ShowFerry)
                        {
                            necessary = false;
                        }
                        picture = Resources.ImageLists.ManualFerryDelete;
                        break;
                    case EventSubtypes.CertifiedOutBegin:
                        if (eve.EventType == EventTypes.TachoMan)
                        {
                            picture = Resources.ImageLists.ManualOutBegin;
                        }
                        else
                        {
                            picture = Resources.ImageLists.OutBegin;
                        }
                        break;

                    case EventSubtypes.CertifiedOutEnd:
                        if (eve.EventType == EventTypes.TachoMan)
                        {
                            picture = Resources.ImageLists.ManualOutEnd;
                        }
                        else
                        {
                            picture = Resources.ImageLists.OutEnd;
                        }
                        break;
                    case EventSubtypes.RegisterMidnight:
                        picture = Resources.ImageLists.RegisterMidnight;
                        break;
                    case EventSubtypes.RegisterMidnightFollow:
                        picture = Resources.ImageLists.RegisterFollow;
                        break;
                    case EventSubtypes.UnregisterMidnight:
                        picture = Resources.ImageLists.UnregMidnight;
                        break;
                    case EventSubtypes.UnregisterMidnightFollow:
                        picture = Resources.ImageLists.UnregFollow;
                        break;
                    case EventSubtypes.VusIsMissing:
                        picture = Resources.ImageLists.FuelData;
                        break;
                    case EventSubtypes.TimaDeletedStamp:
                        picture = Resources.ImageLists.TimaDeletedStamp;
                        break;
                    // Departure checks are drawn here with a hover spot. Clearing picture skips
                    // the common code and leaves the event unconsumed.
                    case EventSubtypes.EhDepartureControl:
                        if (ShowDepartureChecks)
                        {
                            picture = Resources.ImageLists.FuhrParkDepartureControl;
                            EhFuhrParkPanelSpots.Add(GetPanelSpotAndDrawImage(picture, ende, loc.Y, eve, graphics));
                            picture = null;
                        }
                        break;
                    case EventSubtypes.GnssLocationStamp:
                        if (ShowGNSSPositions)
                        {
                            picture = Resources.ImageLists.GnssLocation;
                            // GNSS positions are drawn centred on the event time and added as
                            // hover spots; they are not consumed.
                            GnssLocations.Add(GetPanelSpotAndDrawImage(picture, ende, loc.Y, eve, graphics, true));
                            picture = null;
                        }

                        break;
                    case EventSubtypes.PatrollingConditionEndSubtypeMarkerOnlyVisible:
                    case EventSubtypes.PatrollingConditionEndSubtypeMarkerOnlyVisibleIncomingVu:
                        picture = Resources.ImageLists.PoliceControl;
                        break;
                    case EventSubtypes.BorderCrossing:
                    case EventSubtypes.EnteringForeignCountry:
                    case EventSubtypes.LeavingForeignCountry:
                    case EventSubtypes.MovementWeekly:
                    case EventSubtypes.MovementBiWeekly:
                    case EventSubtypes.CrewDriverChange:
                        picture = null;
                        if (ShowCountryEntries)
                        {
                            // Draws a country label pill, bold and with a hover spot when GNSS
                            // places exist.
                            DrawCountryBeginEnd(graphics, eve, loc, ende, eve.GnssPlaces != null);
                        }
                        break;

                    case EventSubtypes.ClearCountryTimaStamp:
                        picture = null;
                        if (ShowCountryEntries)
                        {
                            DrawCountryBeginEnd(graphics, eve, loc, ende, eve.GnssPlaces != null);
                        }
                        break;
                    case EventSubtypes.LoadUnloadOperationActive:
                        if (ShowLoadUnloadOperations)
                        {
                            switch (eve.LoadUnloadOperation.OperationType)
                            {
                                case OperationType.Load:
                                    picture = Resources.ImageLists.TruckLoad;
                                    break;
                                case OperationType.Unload:
                                    picture = Resources.ImageLists.TruckUnLoad;
                                    break;
                                case OperationType.LoadAndUnload:
                                    picture = Resources.ImageLists.TruckLoadUnload;
                                    break;
                                default:
                                    picture = null;
                                    break;
                            }
                            // With GNSS display on, the load icon is drawn centred with a hover
                            // spot instead of the common marker line.
                            if (ShowGNSSPositions)
                            {
                                GnssLocations.Add(GetPanelSpotAndDrawImage(picture, ende, loc.Y, eve, graphics, true));
                                picture = null;
                            }
                        }
                        break;
                }

            }

            if (returnValue == false && (picture != null))
            {
                // Markers lying left of the area are not drawn. The line starts 16 pixels down,
                // below the icon; compact mode uses a short stub. The icon is drawn at its
                // unscaled size, 9 pixels left of the event.
                if ((ende > (loc.X - 4)) && necessary)
                {
                    if (compact)
                    {
                        graphics.FillRectangle(brush, ende, loc.Y + markerHeight, 1, 10 * _scaleFactor);
                    }
                    else
                    {
                        graphics.FillRectangle(brush, ende, loc.Y + markerHeight, 1, loc.Height);
                    }

                    graphics.DrawImage(picture, ende - 9, loc.Y, picture.Width, picture.Height);
                }
                if (lastNecessary)
                {
                    returnValue = true;
                }
           }
            return returnValue;

        }

        /// <summary>
        /// Returns a circular hover spot for a scaled icon, and draws the icon when graphics is
        /// given. For example, a 16 pixel icon at scale 1.5 is 24 wide: centred at x 200 it is
        /// drawn from 188, and the spot sits at 200 with radius 12.
        /// </summary>
        private PanelSpot GetPanelSpotAndDrawImage(Bitmap picture, int x, int y, Event eve, PGraphics graphics = null, bool centerX = false)
        {
            var width = picture.Width * _scaleFactor;
            var height = picture.Height * _scaleFactor;
            if (centerX)
            {
                x -= (int)(width / 2);
            }

            var spot = new PanelSpot();
            spot.X = x + (int)(width / 2);
            spot.Y = y + (int)(height / 2);
            spot.Radius =(int)(width / 2);
            spot.Value = eve;
            spot.Time = TimeUtils.ToDisplaytime(eve.DateTime, false, TimeZoneInfo);

            if (graphics != null)
            {
                graphics.DrawImage(picture, x, y, width, height);
            }

            return spot;
        }

        /// <summary>
        /// Draws the country code as a white pill that ends 4 pixels left of the event x.
        /// </summary>
        private void DrawCountryBeginEnd(PGraphics graphics, Event eve, Rectangle loc, int ende, bool addSpotToGnssLocations)
        {
            var countryCode = eve.GetCountryCode();
            if (!string.IsNullOrEmpty(countryCode))
            {
                var edgeSize = 4 * _scaleFactor;
                var style = addSpotToGnssLocations ? FontStyle.Bold : FontStyle.Regular;
                // Uses nFont's name and size; only the style changes.
                Font font = new Font(nFont.Name, nFont.Size, style);
                var width = (int)graphics.MeasureString(countryCode, font).Width;
                var height = font.Height;
                float x = (ende - width - 4);
                float y = loc.Location.Y;
                // Drawn only while the label is not fully left of the area. For example, a 20
                // pixel code at ende 300 starts at x 276.
                if (x >= (loc.Location.X - width - 2))
                {
                    // The rounded ends are two ellipses of edge width. The arcs draw their outer
                    // halves: 90 to 270 degrees on the left and 270 to 90 on the right.
                    graphics.FillEllipse(Brushes.White, x, y, edgeSize, height);
                    graphics.FillEllipse(Brushes.White, (x + width), y, edgeSize, height);
                    graphics.FillRectangle(Brushes.White, (x + 2), y, width, height);
                    graphics.DrawArc(Pens.Black, x, y, edgeSize, height, 90, 180);
                    graphics.DrawArc(Pens.Black, (x + width), y, edgeSize, height, 270, 180);
                    graphics.DrawLine(Pens.Black, (x + 2), y, (x + 2 + width), y);
                    graphics.DrawLine(Pens.Black, (x + 2), (y + height), (x + 2 + width), (y + height));
                    graphics.DrawString(countryCode, font, Brushes.Black, x + 2, y);
                }
                font.Dispose();

                if (addSpotToGnssLocations)
                {
                    // The spot uses the scaled width and adds the edge size to the radius, while
                    // the pill uses the unscaled width.
                    GnssLocations.Add(new PanelSpot() { X = (int)(x + width * _scaleFactor / 2), Y = (int)(y + height * _scaleFactor / 2), Radius = (int)(width * _scaleFactor / 2 + edgeSize), Value = eve, Time = TimeUtils.ToDisplaytime(eve.DateTime, false, TimeZoneInfo) });
                }
            }
        }

        /// <summary>
        /// Draws an icon at the left edge showing where the day's data came from; other event types
        /// draw nothing.
        /// </summary>
        private void BarGraphDrawSourceDataImage(PGraphics graphics, Rectangle loc, int begin)
        {
            switch (_dataSourceOfDay)
            {
                case EventTypes.DriverWork:
                    graphics.DrawImage(Resources.ImageLists.Card, begin - 2, loc.Location.Y, Resources.ImageLists.Card.Width, Resources.ImageLists.Card.Height);
                    break;
                case EventTypes.VehicleEvent:
                    graphics.DrawImage(Resources.ImageLists.VehicleUnit, begin - 2, loc.Location.Y, Resources.ImageLists.VehicleUnit.Width, Resources.ImageLists.VehicleUnit.Height);
                    break;
                case EventTypes.DriverDownload:
                case EventTypes.RawData:
                    // Card, VU and disc icons are drawn at their unscaled size; only the hand icon
                    // is scaled.
                    graphics.DrawImage(Resources.ImageLists.DiscChart, begin - 2, loc.Location.Y);
                    break;
                case EventTypes.TachoMan:
                case EventTypes.ManualCorrection:
                    if (hideHandCorrectionSymbolInGraphic == false)
                        DrawImageWithScaleFactor(graphics, Resources.ImageLists.Hand, begin - 2, loc.Location.Y);
                    break;
            }
        }

        /// <summary>
        /// Shrinks the image by reducePixels before scaling. For example, 18 pixels at scale 1.5
        /// draws (18 − 2) × 1.5 = 24.
        /// </summary>
        private void DrawImageWithScaleFactor(PGraphics graphics, System.Drawing.Image img, float x, float y, int reducePixels = 2)
        {
            graphics.DrawImage(img, x, y, (img.Width - reducePixels) * _scaleFactor, (img.Height - reducePixels) * _scaleFactor);
        }
    }
}
