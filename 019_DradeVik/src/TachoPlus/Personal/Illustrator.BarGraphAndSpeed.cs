/*
 * Chooses fill colours and bar heights for a day bar graph, draws activity ticks and event
 * symbols, plots the per-second speed band with its grid, and writes one two-line entry per
 * infringement, all on a PGraphics surface. The bar graph works in pairs. BarGraphSelectDrawBrush
 * compares LastBarGraphEvent, the activity now ending, with the following event to pick a brush
 * and a height unit. BarGraphDrawLastEvent then fills that span between two x positions, which
 * BarLocation24h can derive from times. Speed sizes its band with GetMaximumDaySpeed and draws
 * each minute, then DrawSpeedGrid adds the grid. Speed and InfringementLine both move the shared
 * cursor pos.Y down, and _scaleFactor scales offsets throughout.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Net;
using DradeVik.Commons;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Server;
using DradeVik.Tplus.TachographBaseTypes.Enums;
using DradeVik.Tplus.Utils;
using Dradevik.Tplus.Printing;
using TachoPlus.Infringements;
using TPlus.Wrapper.Driver;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Infringements;
using GaltaFen.DataContract.TachoGroups;
using DateTime = System.DateTime;
using Event = DradeVik.Tplus.Entities.Event;
using ImageLists = global::Resources.ImageLists;

namespace TachoPlus.Personal;

public partial class Illustrator : IDisposable
{
    private void BarGraphSelectDrawBrush(Event eve, ViewModes report, DateTime dayU, out Brush brush, out int workHeight, bool hasDrive)
    {
        // The foreground brush stands for nothing to fill, and BarGraphDrawLastEvent returns early
        // on it. A height unit of 20 gives 20/45 of the bar area there.
        workHeight = 20;
        brush = _brushForeGround;

        // With no ending activity there is nothing to colour, so the defaults are kept.
        if (null == LastBarGraphEvent)
        {
            return;
        }

        // Vehicle view tests the no-card variants before the plain activities, so a no-card drive
        // never gets the ordinary drive colour.
        if (IsVehicleView(report))
        {
            if (LastBarGraphEvent.IsDrive && LastBarGraphEvent.IsNoCardActivity)
            {
                // A no-card drive that is itself a card removal matches the outer branch but fails
                // this test. It keeps the foreground brush and is not drawn, and the later else-if
                // branches are never tried for it.
                if (LastBarGraphEvent.EventType != EventTypes.CardRemovation)
                {
                    brush = _brushNoCardDrive;
                    return;
                }
            }
            else if (LastBarGraphEvent.IsWork && LastBarGraphEvent.IsNoCardActivity)
            {
                brush = _brushNoCardWork;
                return;
            }
            else if (LastBarGraphEvent.IsStandby && LastBarGraphEvent.IsNoCardActivity)
            {
                brush = _brushNoCardStandby;
                return;
            }
            else if (LastBarGraphEvent.IsPause && LastBarGraphEvent.IsNoCardActivity)
            {
                // A no-card rest uses the no-card brush, and _brushDiagonal is rebuilt as a
                // black-on-white forward hatch with it.
                brush = _brushNoCard;
                if (_brushDiagonal != null) _brushDiagonal.Dispose();
                _brushDiagonal = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Black, Color.White);
                return;
            }
            else if (LastBarGraphEvent.IsDrive)
            {
                brush = _brushDrive;
                return;
            }
            else if (LastBarGraphEvent.IsWork)
            {
                brush = _brushWork;
                return;
            }
            else if (LastBarGraphEvent.IsStandby)
            {
                brush = _brushStandby;
                return;
            }
            else if (!LastBarGraphEvent.IsPause && LastBarGraphEvent.IsCardWithdraw)
            {
                // Only a withdrawal that is not a rest reaches the no-card brush here. A plain
                // rest with a card matches no branch and stays foreground, so it is not filled in
                // vehicle view.
                brush = _brushNoCard;
                if (_brushDiagonal != null) _brushDiagonal.Dispose();
                _brushDiagonal = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Black, Color.White);
                return;
            }
        }
        else
        {
            // Driver view first picks a base colour. The activity-ending block below may replace
            // it with a no-card, manual or short-pause variant.
            if (LastBarGraphEvent.IsDrive)
            {
                brush = _brushDrive;
            }
            else if (LastBarGraphEvent.IsWork)
            {
                brush = _brushWork;
            }
            else if (LastBarGraphEvent.IsStandby)
            {
                brush = _brushStandby;
            }
            else if (LastBarGraphEvent.IsPause && _fillBreaksWithColor)
            {
                // Rest is coloured only when break filling is on and either filling outside the
                // chosen periods is allowed or the rest's display-time start lies inside one of
                // them. Otherwise it stays foreground and is skipped.
                if (_fillBreaksOutsidePeriod || this.IsinPeriods(TimeUtils.ToDisplaytime(LastBarGraphEvent.DateTime, false, TimeZoneInfo)))
                {
                    brush = _brushPause;
                }
            }



            // For an ending activity, no-card and withdrawn time become the hatched no-card brush,
            // while rest and work are checked for the short-pause and manual-entry cases.
            if (LastBarGraphEvent.IsKnownDriverActivityEnding)
            {
                if (brush != _brushTima)
                {
                    if (LastBarGraphEvent.IsNoCardActivity)
                    {
                        brush = _brushNoCard;
                        if (_brushDiagonal != null) _brushDiagonal.Dispose();
                        _brushDiagonal = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Black, Color.White);
                        return;
                    }
                    else if (LastBarGraphEvent.IsCardWithdraw)
                    {
                        brush = _brushNoCard;
                        if (_brushDiagonal != null) _brushDiagonal.Dispose();
                        _brushDiagonal = new HatchBrush(HatchStyle.ForwardDiagonal, Color.Black, Color.White);
                        return;
                    }
                    else if (LastBarGraphEvent.IsPause)
                    {
                        // eve is the following event, so eve.DateTime minus
                        // LastBarGraphEvent.DateTime is the length of this rest. When the law
                        // setting counts short pauses as work, a rest shorter than SmalPause
                        // between non-insertion events that follows drive, work or standby is
                        // drawn as work at half height (10 instead of 20). For example, with
                        // SmalPause at 15 minutes, a 5-minute gap after driving becomes a low work
                        // bar.
                        if (eve != null && !LastBarGraphEvent.IsNotNull && LastBarGraphEvent.EventType != EventTypes.CardInsertation
                            && eve.EventType != EventTypes.CardInsertation && Rules.LawSettings.ShortPauseIsLawWork && eve.DateTime - LastBarGraphEvent.DateTime < Rules.LawSettings.SmalPause)
                        {
                            if (previousBrush == _brushDrive || previousBrush == _brushWork || previousBrush == _brushStandby)
                            {
                                workHeight = 10;
                                brush = _brushWork;
                                return;
                            }
                        }

                        // A manual rest keeps the manual-rest brush if any of these holds: it
                        // starts at or after dayU, the next event is at or after dayU, or the next
                        // event is manual and falls on a date no later than dayU one second later.
                        // Otherwise it is shown as no-card time.
                        if (LastBarGraphEvent.IsManualActivity)
                        {
                            brush = _brushManPause;
                            DateTime dt = TimeUtils.ToDisplaytime(LastBarGraphEvent.DateTime, false, TimeZoneInfo);
                            if (dt >= dayU)
                            {
                                return;
                            }

                            if (eve != null && TimeUtils.ToDisplaytime(eve.DateTime, false, TimeZoneInfo) >= dayU)
                            {
                                return;
                            }

                            if (eve != null && eve.IsManualActivity && (eve.DateTime.AddSeconds(1)).Date <= dayU)
                            {
                                return;
                            }


                            brush = _brushNoCard;
                            return;
                        }
                        else if (previousBargraphEvent != null && previousBargraphEvent.IsManualActivity)
                        {
                            // A rest after a manual entry gets the manual-rest brush, but
                            // BarGraphDrawLastEvent gives it zero height because the rest itself
                            // is not manual, so nothing is filled.
                            brush = _brushManPause;
                            return;
                        }
                        else if (_fillBreaksWithColor && (_fillBreaksOutsidePeriod || this.IsinPeriods(TimeUtils.ToDisplaytime(LastBarGraphEvent.DateTime, false, TimeZoneInfo))))
                        {
                            brush = _brushPause;
                            return;

                        }
                    }
                    else if (LastBarGraphEvent.IsWork)
                    {
                        // Manual work, or work right after a manual entry, uses the manual-work
                        // brush, which BarGraphDrawLastEvent draws at 40% height in the work
                        // colour.
                        if (LastBarGraphEvent.IsManualActivity)
                        {
                            brush = _brushManWork;
                            return;
                        }
                        else if (previousBargraphEvent != null && previousBargraphEvent.IsManualActivity)
                        {
                            brush = _brushManWork;
                            return;
                        }
                    }
                }
            }
            else if (null != LastBarGraphEvent && LastBarGraphEvent.EventSubType == EventSubtypes.CardEventForDriversimulation)
            {
                // Simulated driver-card events that are not marked as ending are drawn as a
                // half-height overlap band.
                workHeight = 10;

                brush = _brushOverlapGraph;
            }
        }
    }

    /// <summary>
    /// Draws a one-pixel-wide vertical tick at x = ende in the colour of eve's activity.
    /// </summary>
    private void BarGraphDrawEvent(PGraphics graphics, Rectangle loc, Event eve, int ende, bool compact)
    {
        Brush brush = _brushForeGround;


        if (eve.IsDrive && eve.IsNoCardActivity)
        {
            brush = _brushNoCardDrive;
        }

        // Manual drive uses the no-card drive colour. Other events run through the chain in order
        // drive, work, standby, rest, then the overlap subtypes, and an event matching none keeps
        // the foreground brush.
        if (eve.IsDrive && eve.IsManualActivity)
        {
            brush = _brushNoCardDrive;
        }
        else if (eve.IsDrive)
        {
            brush = _brushDrive;
        }
        else if (eve.IsWork)
        {
            brush = _brushWork;
        }
        else if (eve.IsStandby)
        {
            brush = _brushStandby;
        }
        else if (eve.IsPause)
        {
            brush = _brushPause;
        }
        else if (eve.EventSubType == EventSubtypes.CardEventForDriversimulation || eve.EventSubType == EventSubtypes.NoCardOverlap)
        {
            brush = _brushOverlapGraph;
        }

        // Ticks at or left of the bar's left edge are skipped. A tick starts 10*scale below the
        // top, or at the top in compact mode, so at scale 1 on a 60-pixel area it covers the lower
        // 50 pixels.
        if (ende > loc.X)
        {
            int overrun1 = (int)(10 * _scaleFactor);
            if (compact)
            {
                overrun1 = (int)(0 * _scaleFactor);
            }

            graphics.FillRectangle(brush, ende, loc.Y + overrun1, 1, loc.Height - overrun1);
        }
    }

    /// <summary>
    /// Fills the ending activity's span as a bottom-aligned bar from anfang+1 to ende, using the
    /// brush and height unit from BarGraphSelectDrawBrush. brush and ende are ref, so the caller
    /// sees a manual brush replaced by its plain colour and an end clamped to the start.
    /// </summary>
    private void BarGraphDrawLastEvent(PGraphics graphics, Rectangle loc, ref Brush brush, int anfang, ref int ende, ViewModes report, int workHeight, bool printingSW)
    {
        // A non-positive height or the foreground brush means nothing was chosen. When the brush
        // comes from BarGraphSelectDrawBrush, a null LastBarGraphEvent always leaves it
        // foreground, so this returns before LastBarGraphEvent is read below.
        if (workHeight <= 0 || brush == _brushForeGround)
        {
            return;
        }

        // No-card time is drawn only when undefined times are shown and the view mode is Alert or
        // earlier in the enum order.
        if (brush == _brushNoCard && !(showNotDefinedTimes && report <= ViewModes.Alert))
        {
            return;
        }

        // The height scales the unit against 45 steps: a unit of 20 on a 90-pixel area gives 40
        // pixels and a unit of 10 gives 20. Areas under 38 pixels add 4 pixels.
        int height = (workHeight * loc.Height) / 45;

        if (loc.Height < 38)
        {
            height += 4;
        }

        // When printing, work is cut to 75% and standby to 50%, so 40 pixels become 30 and 20.
        if (printingSW)
        {
            if (brush == _brushWork)
            {
                height = (int)(height * 0.75);
            }

            if (brush == _brushStandby)
            {
                height = (int)(height * 0.5);
            }
        }

        // Manual brushes are swapped for their plain colours at 40% height, so 40 becomes 16. The
        // manual-rest brush on a non-manual event yields height 0 and skips the fill.
        if (brush == _brushManPause && !LastBarGraphEvent.IsManualActivity)
        {
            height = 0;
        }
        else if (brush == _brushManPause)
        {
            height = (int)(height * 0.4);
            brush = _brushPause;
        }
        else if (brush == _brushManWork)
        {
            height = (int)(height * 0.4);
            brush = _brushWork;
        }
        else if (LastBarGraphEvent.IsManualActivity)
        {
            height = (int)(height * 0.4);
        }

        // No-card time is also cut to 40%, after the manual cut. A manual event drawn with the
        // no-card brush therefore ends lower still: 40 becomes 16, then 6.
        if (brush == _brushNoCard)
        {
            height = (int)(height * 0.4);
        }

        // An end before the start is clamped to anfang, and the caller sees the change through
        // ref.
        if (ende < anfang)
        {
            ende = anfang;
        }
        // The rectangle leaves one pixel free at the left, sits on the bottom edge of loc and
        // grows upward by height.
        if (height > 0)
        {
            graphics.FillRectangle(brush, anfang + 1, loc.Location.Y + loc.Height - height, ende - anfang - 1, height);
        }
    }

    /// <summary>
    /// Draws a symbol near ende when there is no previous event, when eve's type differs from the
    /// previous type, when eve falls exactly on day, or when its type is CardInsertation or later
    /// in the enum order. Repeats of the same earlier type are suppressed.
    /// </summary>
    private void BarGraphDrawEventTypeImage(PGraphics graphics, Rectangle loc, Event eve, DateTime day, int ende)
    {
        if (null == LastBarGraphEvent || (null != LastBarGraphEvent && (eve.EventType != LastBarGraphEvent.EventType || eve.DateTime == day || eve.EventType >= EventTypes.CardInsertation)))
        {
            switch (eve.EventType)
            {
                // Card removal and vehicle unit removal symbols appear only directly after a VU
                // fault.
                case EventTypes.CardRemovation:
                    if (null != LastBarGraphEvent && LastBarGraphEvent.EventType == EventTypes.VUFault)
                    {
                        graphics.DrawImage(ImageLists.Card, ende - (7), loc.Location.Y, ImageLists.Card.Width, ImageLists.Card.Height);
                    }

                    break;

                case EventTypes.VehicleUnitRemovation:
                    if (null != LastBarGraphEvent && LastBarGraphEvent.EventType == EventTypes.VUFault)
                    {
                        graphics.DrawImage(ImageLists.VehicleUnit, ende - (7), loc.Location.Y, ImageLists.VehicleUnit.Width, ImageLists.VehicleUnit.Height);
                    }

                    break;

                // Faults and time adjustments share the disc chart symbol at ende-7 on the top
                // edge.
                case EventTypes.VUFault:
                case EventTypes.TimeAdjustment:
                    graphics.DrawImage(ImageLists.DiscChart, ende - (7), loc.Location.Y, ImageLists.DiscChart.Width, ImageLists.DiscChart.Height);
                    break;

                // Card withdrawal and insertion get the hand symbol 18*scale below the top unless
                // the setting hides it. It goes through DrawImageWithScaleFactor instead of a
                // fixed-size DrawImage.
                case EventTypes.CardWithdrawal:
                case EventTypes.CardInsertation:
                    if (!hideHandCorrectionSymbolInGraphic)
                    {
                        DrawImageWithScaleFactor(graphics, ImageLists.Hand, ende - 6, loc.Location.Y + (int)(18 * this._scaleFactor), 2);
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Downloads an image with a GET request and decodes the response stream. Any exception, such
    /// as a network error, an error status or data that is not an image, returns null instead of
    /// being thrown.
    /// </summary>
    public static Bitmap BitmapFromWeb(string URL)
    {
        try
        {
            var httpRequest = (HttpWebRequest)WebRequest.Create(URL);
            httpRequest.Method = "GET";
            using (var httpResponse = (HttpWebResponse)httpRequest.GetResponse())
            using (var stream = httpResponse.GetResponseStream())
            using (var image = new Bitmap(stream))
            {
                return new Bitmap(image);
            }
        }
        catch (Exception)
        {
            return null;
        }
    }

    /// <summary>
    /// Maps a time to x across a 24-hour bar: the offset from midnight of day, both in display
    /// time, as a fraction of a day times the width. For example, 06:00 on an 800-pixel bar at X 50
    /// gives 50 + 200 = 250, and times on the next day go past the right edge.
    /// </summary>
    private int BarLocation24h(Rectangle loc, DateTime t, DateTime day)
    {
        TimeSpan temp = TimeUtils.ToDisplaytime(t, false, TimeZoneInfo) - TimeUtils.ToDisplaytime(day, false, TimeZoneInfo).Date;

        return loc.Location.X + (int)(temp.TotalDays * loc.Size.Width);
    }

    private bool IsTimaWork(int activity)
    {
        return false;
    }

    private bool IsTimaUndefined(int activity)
    {
        return true;
    }

    /// <summary>
    /// Returns true for the subtypes listed below, and for a power supply interruption only in
    /// vehicle view. In driver view a power interruption falls through to the inner test and
    /// returns false, and any unlisted subtype is true only if it is CalibrationData.
    /// </summary>
    private bool IsNotBreakingEvent(Event eve, ViewModes report)
    {
        if (IsTimaWork(eve.Activity) && !IsTimaUndefined(eve.Activity))
        {
            return false;
        }

        if (eve.EventSubType != EventSubtypes.SoftwareUpgrade
            && eve.EventSubType != EventSubtypes.GlobalTimeAdjustment
            && eve.EventSubType != EventSubtypes.VuTimeAdjustmentDataOldTime
            && eve.EventSubType != EventSubtypes.VuTimeAdjustmentDataNewTime
            && eve.EventSubType != EventSubtypes.CardTypeDriver
            && eve.EventSubType != EventSubtypes.CardTypeCompany)
        {
            if (eve.EventSubType != EventSubtypes.PowerSupplyInterruption || !IsVehicleView(report))
            {
                if (eve.EventSubType != EventSubtypes.CardWithdrawal
                    && eve.EventSubType != EventSubtypes.used1
                    && eve.EventSubType != EventSubtypes.outOfAmid
                    && eve.EventSubType != EventSubtypes.lastCard
                    && eve.EventSubType != EventSubtypes.OverspeedEvent
                    && eve.EventSubType != EventSubtypes.WorkshopTimeAdjustmentOldTime
                    && eve.EventSubType != EventSubtypes.WorkshopTimeAdjustmentNewTime
                    && eve.EventSubType != EventSubtypes.SpeedingEnd
                    && eve.EventSubType != EventSubtypes.CalibrationStart
                    && eve.EventSubType != EventSubtypes.CalibrationEnd)
                {
                    return eve.EventSubType == EventSubtypes.CalibrationData;
                }
            }
        }

        return true;
    }

    internal void Speed(PGraphics graphObj, DateTime day, EventsCollection events, DateTime speedA, DateTime speedE)
    {
        int count = 0;

        // Resets the per-call totals. _driveSecCursor counts moving seconds and _meterAtoE sums
        // their speeds inside the speedA–speedE window, while _firstSpeed and _lastSpeed hold the
        // window's first and last moving second in UTC. These start at MaxValue and MinValue so
        // the first match replaces them.
        _driveSecCursor = 0;
        DateTime utcDay = TimeUtils.ToUtctime(day, false, TimeZoneInfo);

        // Each minute column is one pixel wide plus one per full 1440 pixels of width, so a
        // 2880-pixel width gives 3.
        int lineThicknessInMinutes = this.pos.Size.Width / 1440 + 1;

        double driveHours = 0;
        _meterAtoE = 0;

        _firstSpeed = DateTime.MaxValue;
        _lastSpeed = DateTime.MinValue;

        // The band height is the day's highest first-field value rounded down to a multiple of 20,
        // plus 30*scale. For example, 97 gives 80 and, at scale 1, a 110-pixel band at one pixel
        // per km/h. Finding any value already turns on drawing of the grid.
        int? dayMaxSpeedN = this.GetMaximumDaySpeed(events, utcDay);
        bool printSW = dayMaxSpeedN.HasValue;
        int dayMaxSpeed = dayMaxSpeedN.HasValue ? dayMaxSpeedN.Value / 20 * 20 : 0;
        int speedHeight = dayMaxSpeed + (int)(30 * this._scaleFactor);

        Event lastEvent = null;

        // The loop stops at the first event more than one day after utcDay, so it relies on the
        // collection being in time order.
        foreach (Event eve in events)
        {
            if (eve.DateTime > utcDay.AddDays(1))
            {
                break;
            }


            // Transit speed records are shown only for the expert or police-control licence. A
            // transit record stamped at the same time as the previously drawn speed record is
            // skipped, and transit minutes use tomato instead of purple.
            if (!_isLicenceExpertOrPoliceControl && eve.EventType == EventTypes.SpeedTachoTransitSpeed)
            {
                continue;
            }
            if (eve.DateTime > utcDay && eve.EventSubType == EventSubtypes.SpeedSeconds)
            {
                Brush brush = Brushes.Purple;
                if (eve.EventType == EventTypes.SpeedTachoTransitSpeed)
                {
                    if (lastEvent != null && lastEvent.DateTime == eve.DateTime && eve.EventType == EventTypes.SpeedTachoTransitSpeed)
                        continue;
                    brush = Brushes.Tomato;
                }

                printSW = true;
                // The value holds two speeds and base64 per-second bytes, separated by semicolons.
                // byte.Parse throws on text outside 0–255, and nothing here catches it.
                string[] ss = eve.Value.Split(';');
                byte MinSpeed = byte.Parse(ss[0]);
                byte maxSpeed = byte.Parse(ss[1]);
                byte[] secList = Convert.FromBase64String(ss[2]);

                DateTime displayEveDateTime = TimeUtils.ToDisplaytime(eve.DateTime, false, TimeZoneInfo);
                // Up to 8000*scale pixels wide, one column is drawn per minute. For example, 13:30
                // on a 1440-pixel width lands 810 pixels from the left, and maxSpeed rises that
                // many pixels above the baseline pos.Y + speedHeight.
                if (this.pos.Width <= 8000 * _scaleFactor) //8000
                {
                    int eX = this.pos.Left + (int)(((displayEveDateTime - day).TotalMinutes / 1440 * this.pos.Size.Width));
                    int eY = this.pos.Y + speedHeight - maxSpeed;

                    graphObj.FillRectangle(brush, eX, eY, lineThicknessInMinutes, this.pos.Y + speedHeight - eY);

                    int mY = this.pos.Y + speedHeight - MinSpeed;
                    graphObj.FillRectangle(Brushes.LightPink, eX, mY, lineThicknessInMinutes, eY - mY);
                }
                else
                {
                    // On wider canvases each minute gets a light pink bar up to the first field.
                    // Over it go 15 two-pixel bars, each averaging 4 seconds (0–3 up to 56–59) and
                    // placed by second, then a plum tick at maxSpeed. A byte list shorter than 60
                    // throws on indexing, and the catch stops the averages there.
                    int x = this.pos.Left + (int)(((displayEveDateTime - day).TotalMinutes / 1440 * this.pos.Size.Width));
                    int y = this.pos.Y + speedHeight - MinSpeed;
                    graphObj.FillRectangle(Brushes.LightPink, x, y, lineThicknessInMinutes, this.pos.Y + speedHeight - y);
                    for (int s = 0; s < 60; s += 4)
                    {
                        try
                        {
                            int xs = this.pos.Left + (int)(((displayEveDateTime - day).TotalMinutes / 1440 * this.pos.Size.Width) + (s * this.pos.Width / 86400d));
                            int av = (secList[s] + secList[s + 1] + secList[s + 2] + secList[s + 3]) / 4;
                            int ys = this.pos.Y + speedHeight - av;

                            graphObj.FillRectangle(brush, xs, ys, 2, this.pos.Y + speedHeight - ys);
                        }
                        catch
                        {
                            break;
                        }
                    }
                    int my = this.pos.Y + speedHeight - maxSpeed;
                    graphObj.DrawLine(Pens.Plum, x, my, x + lineThicknessInMinutes, my);
                }
                double driveHoursDouble = 0;

                // Only the expert or police licence totals the seconds. Each nonzero second
                // counts, and seconds in minutes whose display start lies in [speedA, speedE) also
                // feed the window totals. The test uses the minute's start, so a whole minute is
                // either in or out.
                if (_isLicenceExpertOrPoliceControl)
                {
                    for (int s = 0; s < 60; s++)
                    {
                        if (secList[s] > 0)
                        {
                            count++;
                            driveHoursDouble += secList[s];

                            if (displayEveDateTime >= speedA && displayEveDateTime < speedE)
                            {
                                _driveSecCursor++;
                                _meterAtoE += secList[s];

                                if (_firstSpeed == DateTime.MaxValue)
                                {
                                    _firstSpeed = eve.DateTime.AddSeconds(s);
                                }
                                if (_lastSpeed < eve.DateTime.AddSeconds(s))
                                {
                                    _lastSpeed = eve.DateTime.AddSeconds(s);
                                }
                            }
                        }
                    }

                }
                driveHours += driveHoursDouble / 3600;

                lastEvent = eve;
            }
        }
        // With no speed record, neither the grid is drawn nor pos.Y moved.
        if (!printSW)
        {
            return;
        }

        DrawSpeedGrid(graphObj, dayMaxSpeed, speedHeight, pos.Y + speedHeight);
        // Moves the shared cursor below the band so later drawing starts under it.
        this.pos.Y += speedHeight;
    }

    private void DrawSpeedGrid(PGraphics graphObj, int maxSpeedDay, int speedHeight, int startingPosition)
    {
        // Up to 2000 pixels wide, 49*scale lines are spaced width/48 apart with every second one
        // darker. Wider canvases get 97*scale lines at width/96 with every fourth darker. Each
        // line uses the x set on the previous pass, so the first two share the left edge.
        int seconds = (int)(49 * _scaleFactor);
        int sliceWith = 2;

        int x = this.pos.Left;
        double sliceHeightPixels = this.pos.Width / 48d;

        if (this.pos.Width > 2000)
        {
            seconds = (int)(97 * _scaleFactor);
            sliceWith = 4;
            sliceHeightPixels = this.pos.Width / 96d;
        }

        for (int m = 0; m <= seconds; m++)
        {
            Pen p = Pens.LightGray;
            if ((m + 1) % sliceWith == 0)
            {
                p = Pens.Gray;
            }

            graphObj.DrawLine(p, x, this.pos.Y + 17 * this._scaleFactor, x, this.pos.Y + speedHeight);
            x = this.pos.X + (int)(m * sliceHeightPixels);
        }

        // Horizontal lines rise every 20 km/h from the baseline, so a maxSpeedDay of 80 gives
        // lines at 0, 20, 40, 60 and 80. A label is skipped when it would sit less than one font
        // height from the last drawn label. Each label repeats every 650*scale pixels while more
        // than 200 pixels remain to the right.
        int changes = 20;
        float height = this.nFont.GetHeight();
        float? prevY = null;

        for (int i = 0; i <= maxSpeedDay + 1; i += changes, startingPosition -= changes)
        {
            graphObj.DrawLine(Pens.Gray, this.pos.Left, startingPosition, this.pos.Right, startingPosition);

            float y = startingPosition - height;
            if (prevY.HasValue)
            {
                var d = prevY - y;
                if (d < height)
                {
                    continue;
                }
            }

            int subx = 0;

            while (subx < this.pos.Width - 200)
            {
                graphObj.DrawString(TextResources.GetText(94, "{0:0 km/h}", new object[1] { i }), this.nFont, Brushes.Gray, this.pos.Left + subx, y);
                subx += (int)(650 * _scaleFactor);
            }
            prevY = y;
        }
    }

    /// <summary>
    /// Returns the largest first field among the day's speed-seconds records, using the same
    /// transit filter and cut-off as Speed so the two agree. Returns null when there are none, and
    /// equal values keep the first.
    /// </summary>
    private int? GetMaximumDaySpeed(EventsCollection events, DateTime utcDay)
    {
        int? dayMaxSpeed = null;
        foreach (Event eve in events)
        {
            if (eve.DateTime > utcDay.AddDays(1))
            {
                break;
            }


            if (!_isLicenceExpertOrPoliceControl && eve.EventType == EventTypes.SpeedTachoTransitSpeed)
            {
                continue;
            }


            if (eve.DateTime > utcDay && eve.EventSubType == EventSubtypes.SpeedSeconds)
            {
                byte MinSpeed = byte.Parse(eve.Value.Split(';')[0]);

                if (dayMaxSpeed.HasValue && MinSpeed <= dayMaxSpeed)
                {
                    continue;
                }

                dayMaxSpeed = MinSpeed;
            }
        }

        return dayMaxSpeed;
    }

    internal void InfringementLine(PGraphics graph, ref Rectangle zf, TachoPlus.Infringements.Infringement infringement, PanelSpots iSpots)
    {
        int sub = (int)(100 * _scaleFactor);
        int sub2 = (int)(120 * _scaleFactor);
        // No line is written for speed-seconds or blinded-out infringements. The same applies to a
        // type for which EventPicts returns no picture under the speed, manipulation and technical
        // report switches, and pos.Y is then unchanged.
        if (infringement.Number == InfringementNumber.DM261_SpeedSeconds)
        {
            return;
        }

        if (infringement.BlindOut)
        {
            return;
        }

        string text = $"{infringement.Start.ToShortDateString()} {infringement.Start.ToShortTimeString()}";

        Bitmap bmp = EventPicts.InfringementTypePicture(infringement.Type, infReport_speedOff, infReport_manipulationOff, infReport_technicalOff);
        if (bmp == null)
        {
            return;
        }

        // The start date and time go at pos.X, the type picture at 100*scale and the text at
        // 120*scale. The clickable spot is registered 6 pixels left of the picture with the
        // infringement's number and start.
        graph.DrawString(text, nFont, _brushForeGround, this.pos.X, this.pos.Y);
        graph.DrawImage(bmp, this.pos.X + sub, this.pos.Y, bmp.Width, bmp.Height);
        if (iSpots != null)
        {
            iSpots.AddMultiple(new PanelSpot(this.pos.X + sub - 6, this.pos.Y, infringement.Number, infringement.Start));
        }

        text = string.Empty;

        // The end follows text 252, whose default is "bis", only when it lies after the start. The
        // article text comes next, separated by two spaces only when an end was written.
        if (infringement.End > infringement.Start)
        {
            text += TextResources.GetText(252, "bis");
            text += $" {infringement.End.ToShortDateString()} {infringement.End.ToShortTimeString()}";
        }

        if (text != string.Empty)
        {
            text += "  ";
        }
        text += TachoPlus.Infringements.Infringement.ArticleText(Rules.LawSettings, infringement);

        graph.DrawString(text, nFont, _brushForeGround, this.pos.X + sub2, this.pos.Y);

        // Each infringement takes two text lines, the second holding the short text, so pos.Y ends
        // two font heights lower.
        this.pos.Y += nFont.Height;

        graph.DrawString(TachoPlus.Infringements.Infringement.ShortText(Rules.LawSettings, infringement), nFont, _brushForeGround, this.pos.X + sub2, this.pos.Y);

        this.pos.Y += nFont.Height;
    }
}
