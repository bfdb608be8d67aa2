/*
 * Draws the day-chart header blocks of the driving-time report onto a PGraphics surface. It covers
 * extra-driver rows, driver and vehicle labels, the hour and minute scale, the coloured date line,
 * day and per-shift totals from Rules, time-zone change notes, and the cursor distance/drive-time
 * line. Most methods read the shared layout rectangle pos, the fonts nFont and bFont, and
 * _scaleFactor, and they place items at fixed offsets multiplied by the scale factor.
 * DaysGraphicReport5 also moves pos.Y down, so whatever is drawn next starts below the rows it
 * added.
 */
using Dradevik.Tplus.Printing;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Utils;
using System;
using System.Drawing;
using TachoPlus.Infringements.DriverRules;
using TachoPlus.Properties;
using TPlus.Wrapper.Driver;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DayGraphics;
using Event = DradeVik.Tplus.Entities.Event;
using TextResources = DradeVik.Resources.TextResources;

namespace TachoPlus.Personal;

public partial class Illustrator : IDisposable
{
    /// <summary>
    /// Looks for extra-driver card events first on the report day, then the day before, then the
    /// day after, checking driver slots 1 to 3 each time. The outer loop stops at the first shifted
    /// day that has any events. On the report day itself every slot is drawn even when empty. Every
    /// row is drawn against the report day, not the shifted day.
    /// </summary>
    private void DaysGraphicReport5(PGraphics graph, DateTime day, EventsCollection sourceEvents, bool printing)
    {
        var foundAny = false;
        foreach (var dayShift in new[] { 0, -1, 1 })
        {
            DateTime currentDay = day.AddDays(dayShift);
            for (int i = 1; i <= 3; i++)
            {
                EventsCollection extraDriverEvents = this.GetDriverCardEventsOfDay(sourceEvents, currentDay, i, out ActuatorsIdentifications extraDriver, driverEventsCache: this._extraDriverCache);
                if (extraDriverEvents.Count > 0)
                    foundAny = true;
                if (extraDriverEvents.Count > 0 || dayShift == 0)
                    DrawExtraDriver(graph, day, extraDriver, extraDriverEvents, ViewModes.ActivitiesSummary, printing);

            }
            if (foundAny)
                break;

        }


        // A 2-pixel black separator appears only when some extra-driver events were found; the
        // 25-unit gap below is always added.
        if (foundAny)
        {
            pos.Y += (int)(15 * _scaleFactor);
            using (var separatorPen = new Pen(Color.Black, 2))
                graph.DrawLine(separatorPen, pos.X, pos.Y, pos.Right, pos.Y);
        }
        pos.Y += (int)(25 * _scaleFactor);
    }
    /// <summary>
    /// Labels each change of vehicle along the time axis of the day. A label's x position is the
    /// event's display time, in minutes since the start of day, divided by 1440 and multiplied by
    /// the width. For example, an event at 06:00 gives 360 / 1440 = 0.25 of pos.Width.
    /// </summary>
    internal void driversVehicles(EventsCollection evList, DateTime day, PGraphics graph, Rectangle pos)
    {
        string prevVehicleName = "";
        string vehicleName = "";
        float sW;
        bool firstVehicle = true;
        foreach (Event eve in (evList))
        {
            // Only a change of EventSourceName starts a new label, so consecutive events from the
            // same vehicle produce a single label.
            if (eve.EventSourceName != prevVehicleName)
            {
                vehicleName = eve.EventSourceName;
                // Dummy source identities are skipped without updating prevVehicleName, so the
                // next real event is compared against the last real vehicle.
                if (!eve.EventsourceIdentity.IsThisDummy())
                {

                    int labelX = pos.Location.X + (int)(((TimeUtils.ToDisplaytime(eve.DateTime, false, TimeZoneInfo)) - day).TotalMinutes / 1440 * pos.Size.Width);
                    // The first placed label that lies within the day also draws a box for
                    // prevVehicleName at the same x; at that point the name is still the initial
                    // empty string.
                    if (labelX >= 0 & firstVehicle)
                    {
                        firstVehicle = false;
                        sW = graph.MeasureString(prevVehicleName, nFont).Width;
                        graph.FillRectangle(Brushes.LightGray, labelX, pos.Y, sW + 25, nFont.Height + 6);
                        graph.DrawString(prevVehicleName, nFont, _brushForeGround, labelX + 22, pos.Y + 2);
                        graph.DrawImage(Resources.ImageLists.Vehicle, labelX + 2, pos.Y, Resources.ImageLists.Vehicle.Width, Resources.ImageLists.Vehicle.Height);
                    }
                    // Events that fall before the start of the day give an x left of the chart and are
                    // pinned to the left edge of the chart.
                    if (labelX < pos.Location.X) labelX = pos.Location.X;

                    sW = graph.MeasureString(vehicleName, nFont).Width;
                    graph.FillRectangle(Brushes.LightGray, labelX, pos.Y, sW + 25, nFont.Height + 6);
                    graph.DrawString(vehicleName, nFont, _brushForeGround, labelX + 22, pos.Y + 2);
                    graph.DrawImage(Resources.ImageLists.Vehicle, labelX + 2, pos.Y, Resources.ImageLists.Vehicle.Width, Resources.ImageLists.Vehicle.Height);
                    prevVehicleName = vehicleName;
                }
            }
        }
    }
    /// <summary>
    /// Gets the background brush of a driver
    /// </summary>
    /// <param name="actuator">Drivers actuator</param>
    internal Brush DriversBrush(ActuatorsIdentifications actuator, DateTime day)
    {
        // The first usage period whose actuator matches decides the colour. A positive Marked
        // value gives the configured driver colour; otherwise the colour stays light gray. If no
        // period matches, it also stays light gray. The caller disposes the new brush.
        var driversColor = Color.LightGray;
        foreach (var pa in Rules.UsagePeriods)
        {
            if (pa.IsSameDriverActuator(actuator, actuator?.Name))
                if (pa.Marked > 0)
                {
                    driversColor = MainProperties.GetDriverBackgroundColor(pa.Marked);
                    break;
                }
                else
                    break;




        }

        return new SolidBrush(driversColor);

    }
    /// <summary>
    /// The driver icon sits at pos.X, so the name box starts 20 units to the right and the text 22
    /// units to the right to clear it.
    /// </summary>
    internal void DrawDriverInGraph(ActuatorsIdentifications actuator, string actuatorName, PGraphics graph, Rectangle pos, DateTime day)
    {

        using (var driversBrush = DriversBrush(actuator, day))
        {
            string driverName = actuatorName;
            var sW = graph.MeasureString(driverName, nFont).Width;
            graph.FillRectangle(driversBrush, pos.X + 20, pos.Y, sW + 2, nFont.Height + 4);
            graph.DrawString(driverName, nFont, _brushForeGround, pos.X + 22, pos.Y + 2);
            graph.DrawImage(Resources.ImageLists.Driver, pos.X, pos.Y, Resources.ImageLists.Driver.Width, Resources.ImageLists.Driver.Height);
        }

    }
    /// <summary>
    /// Draws the fine tick scale under the hour lines. graphWidth ticks are spread evenly over
    /// pos.Width, and every devide-th tick is drawn longer. At 300 or more ticks the hour-line call
    /// also switches to the bold font.
    /// </summary>
    private void DrawScaler(PGraphics graph, int yPos)
    {

        int graphWidth = GetGraphNumberOfLongitudinalLines(pos.Width);
        var withPerHourLine = pos.Size.Width / 24d;
        Font tFont = new Font(nFont.Name, 7F);
        var devide = graphWidth >= 300 ? 5 : 6;
        DrawGraphicHeaderDay24HoursLines(graph, yPos, devide, withPerHourLine, (int)(4 * _scaleFactor), 1);
        // Spacing is recalculated here, so the hour lines above use width/24 while the ticks use
        // width/graphWidth.
        withPerHourLine = ((double)pos.Size.Width) / graphWidth;
        for (int i = 0; i <= graphWidth; i++)
        {
            var eingefuegt = (int)((i % devide == 0 ? 6 : 2) * _scaleFactor);
            // tickTop is the top y of each tick. It is the baseline when the time scale is hidden,
            // otherwise 23 scaled units above it.
            float tickTop = _hideTimeScale ? yPos : yPos - (23 * _scaleFactor);
            float tickBottom = yPos + (5 * _scaleFactor);
            graph.DrawLine(Pens.Black, (int)(pos.Location.X + (i * withPerHourLine)), tickTop, (int)(pos.Location.X + (i * withPerHourLine)), tickBottom + eingefuegt);
            // With 1440 ticks (one per minute), minute numbers appear every ten minutes but never
            // on the hour. For example, i = 130 gives 130 % 10 = 0 and 130 % 60 = 10, so "10" is
            // drawn.
            if (graphWidth == 1440)
                if (i % 10 == 0 & i % 60 != 0)
                    graph.DrawString("" + i % 60, tFont, _brushForeGround, (int)(pos.Location.X + (i * withPerHourLine)) - (7 * _scaleFactor), tickBottom);
        }
        graph.DrawLine(Pens.Black, pos.Location.X, yPos, pos.Right, yPos);
        tFont.Dispose();
    }
    /// <summary>
    /// Writes the full weekday name and the short date in the current culture, in blue on Saturday,
    /// red on Sunday, and the foreground brush otherwise.
    /// </summary>
    private void DrawDateInfo(PGraphics graph, DateTime day, int yPosition)
    {
        Brush dateBrush = _brushForeGround;
        if (day.DayOfWeek == DayOfWeek.Saturday)
        {
            dateBrush = Brushes.Blue;
        }
        if (day.DayOfWeek == DayOfWeek.Sunday)
        {
            dateBrush = Brushes.Red;
        }
        graph.DrawString(day.ToString("dddd") + " " + day.ToShortDateString(), bFont, dateBrush, pos.Location.X, yPosition);
    }
    /// <summary>
    /// Lays out the day header. It draws the date, any signature state, the "0:00 to 24:00" band
    /// with the day totals, and then one row per shift. yPosition2 returns the y of the last row
    /// drawn, because one row height is subtracted at the end.
    /// </summary>
    private void DrawDayGraphicHeader(PGraphics graph, DateTime day, int yPosition, int xShift, out int yPosition2)
    {
        var addTime = TimeSpan.Zero;
        var addWork = TimeSpan.Zero;
        var addBreak = TimeSpan.Zero;

        var hightActivity = 13f * _scaleFactor;
        var dateWith = 138f * _scaleFactor;
        DrawDateInfo(graph, day, yPosition);
        switch (Rules?.SiganturFailure)
        {
            case ValidationStates.Invalid:
                DrawSignatureFailure(graph, day, yPosition);
                break;
            case ValidationStates.ValidWarning:
                DrawSignatureTest(graph, day, yPosition);
                break;
        }
        graph.FillRectangle(Brushes.WhiteSmoke, pos.Location.X + dateWith, yPosition, 460 * _scaleFactor + (xShift * 2) + 16, hightActivity);
        graph.DrawLine(Pens.LightGray, pos.Location.X + dateWith, yPosition, pos.Location.X + dateWith, yPosition + hightActivity);
        graph.DrawString(TextResources.GetText(4726, "Tageswerte") + " 0:00 " + TextResources.GetText(252, "bis") + " 24:00 " + TextResources.GetText(2843, "Uhr"), nFont, _brushForeGround, pos.Location.X + dateWith, yPosition);
        graph.DrawLine(Pens.LightGray, pos.Location.X, yPosition + hightActivity, pos.Right, yPosition + hightActivity);
        if (Rules != null)
        {
            DrawGraphicHeaderTimesInfo(graph, _scaleFactor, day, xShift, yPosition, out var addOn);

            var daysDrivePeriods = Rules.DaysDrivePeriods(day);

            // Portrait layout applies when the chart is narrower than 1370 scaled units. Shift
            // rows then start one row lower at the date column's x, or at pos.X + 90 below 720
            // units. Otherwise they sit beside the day totals at 622 scaled units plus the shift.
            var isPortrait = pos.Width < 1370 * _scaleFactor;
            var portraitYPosition = pos.X + (int)(622 * _scaleFactor) + xShift * 2;
            if (isPortrait)
            {
                yPosition += (int)hightActivity;
                portraitYPosition = pos.X + (int)dateWith;
                if (pos.Width < 720)
                    portraitYPosition = pos.X + 90;
            }
            // The add-on times for the gap before the download are computed once for the day and
            // then passed to every shift row.
            Rules.CalcAddOnTimesForGapBetweenLastEventAndDownloadTime(day, out addTime, out addWork, out addBreak);
            for (var i = 0; i < daysDrivePeriods.Count; i++)
            {
                var activity = daysDrivePeriods.Get(i);
                DrawDayGraphicHeaderActivitiesInfo(graph, activity, addTime, addWork, addBreak, yPosition, xShift, portraitYPosition, i, isPortrait, addOn);
                yPosition += (int)hightActivity;
            }
            if (Rules.WeeklyRests != null)
                DrawGraphicHeaderWeeklyRests(graph, _scaleFactor, day, ref yPosition, xShift, portraitYPosition, isPortrait);
            // With no shifts, one row height is still reserved so the subtraction at the end does
            // not reach back into the band above.
            if (daysDrivePeriods.Count == 0)
                yPosition += (int)hightActivity;
            yPosition2 = yPosition;

        }
        else
        {
            yPosition2 = yPosition + (int)hightActivity;
        }
        yPosition2 = yPosition2 - (int)hightActivity;
    }
    /// <summary>
    /// Draws one shift row: its start and end as weekday and time, its duration, and then drive,
    /// work, standby, break and shift totals at fixed scaled columns. The totals come from
    /// Rules.CalcActivityTimes with the gap add-ons included.
    /// </summary>
    private void DrawDayGraphicHeaderActivitiesInfo(PGraphics graph, TraficActivity activity, TimeSpan addonDrive, TimeSpan addonWork, TimeSpan addonStandby, int yPosition, int xShift, int positionPortrait, int activitiesCounter, bool formatPortrait, int addOn)
    {
        var hightActivity = 14 * _scaleFactor;
        graph.FillRectangle(Brushes.WhiteSmoke, positionPortrait, yPosition, 570 * _scaleFactor + xShift * 2, hightActivity);
        graph.DrawLine(Pens.LightGray, positionPortrait, yPosition - 1, positionPortrait, yPosition + hightActivity);
        // A bottom rule is drawn from the second row onward, or on every row in portrait, where
        // the rows do not share a line with the day totals.
        if (activitiesCounter >= 1 | formatPortrait)
            graph.DrawLine(Pens.LightGray, positionPortrait, yPosition + hightActivity, pos.Right, yPosition + hightActivity);
        var activityString = string.Format(TextResources.GetText(4727, "Schicht:") + $" {{0:ddd HH:mm}} {TextResources.GetText(4747, "bis")} {{1:ddd HH:mm}} ={{2}}", activity.Start, activity.End, activity.Duration.FormatTimeSpan());
        graph.DrawString(activityString, nFont, _brushForeGround, positionPortrait + 2, yPosition);

        var tsDrive = TimeSpan.Zero;
        var tsStandby = TimeSpan.Zero;
        var tsWork = TimeSpan.Zero;
        var tsShift = TimeSpan.Zero;
        var tsBreak = TimeSpan.Zero;
        Rules.CalcActivityTimes(activity, addonDrive, addonWork, addonStandby, out tsDrive, out tsStandby, out tsWork, out tsShift, out tsBreak);
        //drive
        graph.DrawImage(Resources.ImageLists.Drive, positionPortrait + 197 * _scaleFactor + xShift * 2, yPosition + 1, 12, 12);
        graph.DrawString(tsDrive.FormatTimeSpan(), nFont, _brushForeGround, positionPortrait + 212 * _scaleFactor + xShift * 2, yPosition);
        //work
        graph.DrawImage(Resources.ImageLists.Work, positionPortrait + 246 * _scaleFactor + xShift * 2, yPosition + 1, 12, 12);
        graph.DrawString(tsWork.FormatTimeSpan(), nFont, _brushForeGround, positionPortrait + 261 * _scaleFactor + xShift * 2, yPosition);
        //standby
        graph.DrawImage(Resources.ImageLists.Standby, positionPortrait + 295 * _scaleFactor + xShift * 2, yPosition + 1, 12, 12);
        graph.DrawString(tsStandby.FormatTimeSpan(), nFont, _brushForeGround, positionPortrait + 310 * _scaleFactor + xShift * 2, yPosition);
        //break
        graph.DrawImage(Resources.ImageLists.Rest, positionPortrait + 345 * _scaleFactor + xShift * 2, yPosition + 1, 12, 12);
        graph.DrawString(tsBreak.FormatTimeSpan(), nFont, _brushForeGround, positionPortrait + 360 * _scaleFactor + xShift * 2, yPosition);
        //shift
        graph.DrawImage(Resources.ImageLists.Drive, positionPortrait + 402 * _scaleFactor + xShift * 2, yPosition + 1, 12, 12);
        graph.DrawImage(Resources.ImageLists.Work, positionPortrait + 416 * _scaleFactor + xShift * 2, yPosition + 1, 12, 12);
        // When standby counts as work, a third icon joins the shift column. addOn, supplied by
        // DrawGraphicHeaderTimesInfo, moves the value right to make room for it.
        if (Rules.LawSettings.StandbyIsWork)
        {
            graph.DrawImage(Resources.ImageLists.Standby, positionPortrait + 430 * _scaleFactor + xShift * 2, yPosition + 1, 12, 12);
        }
        graph.DrawString(tsShift.FormatTimeSpan(), nFont, _brushForeGround, positionPortrait + 434 * _scaleFactor + xShift * 2 + addOn, yPosition);
        // A rest is shown only if Rules.Rests has one at the shift's end and its net in-range
        // duration is positive.
        var rest = Rules.Rests.Get(activity.End);
        if (rest != null && rest.NettoInRangeDuration > TimeSpan.Zero)
            graph.DrawString(TextResources.GetText(623, "Ruhezeit") + ": " + rest.NettoInRangeDuration.FormatTimeSpan(), nFont, _brushForeGround, positionPortrait + 481 * _scaleFactor + xShift * 2, yPosition);

    }
    /// <summary>
    /// Draws 25 hour lines (0 to 24) with labels below them. Half-hour ticks are added when the
    /// time scale is visible. Labels move left by 4 scaled units for one digit and by 7 for two
    /// digits, to centre them on the line.
    /// </summary>
    private void DrawGraphicHeaderDay24HoursLines(PGraphics graph, int yPosition, int teilung, double withPerHourLine, int height, int spacing, int tsStart = 0)
    {
        var fontName = teilung == 5 ? bFont : nFont;
        // When the scale is hidden, the hour lines start lower, at yPosition + height, so they
        // become short stubs.
        var lineStartIncl = _hideTimeScale ? yPosition + height : yPosition + spacing;
        var lineLineEnd = yPosition + height + 4;
        for (var i = 0; i <= 24; i++)
        {
            graph.DrawLine(Pens.Black, (int)(pos.Location.X + tsStart + (i * withPerHourLine)), lineStartIncl, (int)(pos.Location.X + tsStart + (i * withPerHourLine)), lineLineEnd);
            if (!_hideTimeScale && i < 24)
                graph.DrawLine(Pens.Black, (int)(pos.Location.X + tsStart + (i * withPerHourLine) + withPerHourLine / 2), (yPosition + height / 2), (int)(pos.Location.X + tsStart + (i * withPerHourLine) + withPerHourLine / 2), (yPosition + height + 2));
            if (i < 10)
            {
                graph.DrawString("" + i, fontName, _brushForeGround, ((int)(pos.Location.X + tsStart + (i * withPerHourLine))) - (4 * _scaleFactor), lineLineEnd);
            }
            else
                graph.DrawString("" + i, fontName, _brushForeGround, ((int)(pos.Location.X + tsStart + (i * withPerHourLine))) - (7 * _scaleFactor), lineLineEnd);
        }
    }
    /// <summary>
    /// Draws the whole-day totals from Rules.CalcDayTimes into the header band. Any extra work is
    /// appended in parentheses after the work total.
    /// </summary>
    private void DrawGraphicHeaderTimesInfo(PGraphics graph, float scaleFactor, DateTime day, int xShift, int yPosition, out int addOn)
    {
        var driveTime = TimeSpan.Zero;
        var standbyTime = TimeSpan.Zero;
        var breakTime = TimeSpan.Zero;
        var tsExtraWork = TimeSpan.Zero;
        var workTime = TimeSpan.Zero;
        var tsShift = TimeSpan.Zero;
        Rules.CalcDayTimes(day, out driveTime, out standbyTime, out breakTime, out tsExtraWork, out workTime, out tsShift);
        //drive
        graph.DrawImage(Resources.ImageLists.Drive, (pos.X + 335 * scaleFactor) + (xShift * 2), yPosition + 1, 12, 12);
        graph.DrawString(driveTime.FormatTimeSpan(), nFont, _brushForeGround, (pos.Location.X + 350 * scaleFactor) + (xShift * 2), yPosition);
        //work
        string worktimes = workTime.FormatTimeSpan();
        if (tsExtraWork > TimeSpan.Zero)
            worktimes += $" ({tsExtraWork.FormatTimeSpan()})";
        graph.DrawImage(Resources.ImageLists.Work, (pos.X + 384 * scaleFactor) + (xShift * 2), yPosition + 1, 12, 12);
        graph.DrawString(worktimes, nFont, _brushForeGround, (pos.Location.X + 399 * scaleFactor) + (xShift * 2), yPosition);
        //standby
        graph.DrawImage(Resources.ImageLists.Standby, (pos.X + 433 * scaleFactor) + (xShift * 2), yPosition + 1, 12, 12);
        graph.DrawString(standbyTime.FormatTimeSpan(), nFont, _brushForeGround, (pos.Location.X + 448 * scaleFactor) + (xShift * 2), yPosition);
        //shift
        graph.DrawImage(Resources.ImageLists.Drive, (pos.X + 540 * scaleFactor) + (xShift * 2), yPosition + 1, 12, 12);
        graph.DrawImage(Resources.ImageLists.Work, (pos.X + 554 * scaleFactor) + (xShift * 2), yPosition + 1, 12, 12);
        // addOn is 12 only when the standby icon is added to the shift column. The caller passes
        // this value on so every shift row lines up its shift value the same way.
        addOn = 0;
        if (Rules.LawSettings.StandbyIsWork)
        {
            graph.DrawImage(Resources.ImageLists.Standby, (pos.X + 568 * scaleFactor) + (xShift * 2), yPosition + 1, 12, 12);
            addOn = 12;
        }

        graph.DrawString(tsShift.FormatTimeSpan(), nFont, _brushForeGround, (pos.Location.X + 569 * scaleFactor) + (xShift * 2) + addOn, yPosition);
    }

    /// <summary>
    /// Adds a time-zone note only when the display zone is not UTC and the local machine's UTC
    /// offset differs between midnight and noon of the day. For example, +1 at midnight and +2 at
    /// noon gives tzChange = 1 and the spring-forward text. A negative value selects the autumn
    /// text. Each drawn line moves yPosition2 down by one font height plus 2.
    /// </summary>
    private void DrawGraphicHeaderUtcAndDaylightInfo(PGraphics graph, DateTime day, ref int yPosition2, out int tzChange)
    {
        tzChange = 0;
        if (TimeZoneInfo != TimeZoneInfo.Utc)
        {
            var utcHours = (short)TimeZone.CurrentTimeZone.GetUtcOffset(day.AddHours(12)).TotalHours;
            tzChange = utcHours - (short)TimeZone.CurrentTimeZone.GetUtcOffset(day).TotalHours;
            if (tzChange != 0)
            {
                string utcString = " UTC {0} (";
                // Positive offsets get an explicit plus sign; zero and negative values are written
                // as formatted.
                if (utcHours > 0)
                    utcString = " UTC +{0} (";
                string tzHeader;
                if (TimeZone.CurrentTimeZone.IsDaylightSavingTime(day.AddHours(12)))
                {
                    tzHeader = string.Format(utcString, utcHours) + TimeZone.CurrentTimeZone.DaylightName + ")";
                }
                else
                {
                    tzHeader = string.Format(utcString, utcHours) + TimeZone.CurrentTimeZone.StandardName + ")";
                }
                if (tzChange > 0)
                {
                    tzHeader += TextResources.GetText(4075, " Sommerzeitumstellung, die Zeit von 2:00 - 3:00 Uhr wird übersprungen");
                }


                if (tzChange < 0)
                {
                    tzHeader += TextResources.GetText(4076, " Winterzeitumstellung, die Sommerzeit von 2:00 - 3:00 Uhr wird durch die Normalzeit überdeckt");
                }
                yPosition2 = yPosition2 + ((int)nFont.GetHeight() + 2); graph.DrawString(TextResources.GetText(3649, "Alle Zeitangaben in") + tzHeader, nFont, _brushForeGround, pos.Location.X, yPosition2);

                yPosition2 = yPosition2 + ((int)nFont.GetHeight() + 2);
            }
        }
    }
    /// <summary>
    /// Shows the span between the two cursors, clamped to the first and last speed records in
    /// display time. The end is moved one second past the last record. A white box is painted first
    /// so that the purple bold text replaces any earlier value at the same spot.
    /// </summary>
    private void DrawGraphicHeaderDriveHoursInfo(PGraphics graph, int yPosition2, DateTime cursorBeggin, DateTime cursorEnd)
    {
        var showStart = cursorBeggin;
        var showEnd = cursorEnd;
        if (showStart < TimeUtils.ToDisplaytime(this._firstSpeed, false, TimeZoneInfo))
            showStart = TimeUtils.ToDisplaytime(this._firstSpeed, false, TimeZoneInfo);
        if (showEnd > TimeUtils.ToDisplaytime(this._lastSpeed, false, TimeZoneInfo))
            showEnd = TimeUtils.ToDisplaytime(this._lastSpeed, false, TimeZoneInfo).AddSeconds(1);
        graph.FillRectangle(Brushes.White, pos.Location.X, yPosition2, 480, nFont.Height);
        using (var driveFont = new Font(nFont.Name, GetFontSize(this.nFont.Size), TFont.Style | FontStyle.Bold))
            graph.DrawString(TextResources.GetText(8255, "{0:HH:mm:ss} bis {1:HH:mm:ss}: {2:0.000} Km,  {3} Std. Lenkzeit",
                showStart, showEnd, ((float)this._meterAtoE) / 3600, new TimeSpan(0, 0, this._driveSecCursor).ToString()),
                driveFont, Brushes.Purple, pos.Location.X, yPosition2);
    }
}
