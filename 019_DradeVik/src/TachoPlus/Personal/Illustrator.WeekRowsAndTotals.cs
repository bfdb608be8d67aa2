/*
 * Renders the day and week rows of the activity report onto a PGraphics surface, moving the shared
 * layout field pos downward as each row is drawn. For each vehicle period of a day, one row fills
 * the columns held in _weekColumns, marks suspect entries with a yellow cell and red text, and
 * passes each duration to that column's TotAdd. Out-of-scope periods are then listed as text
 * lines, and the caller's dayBottom is raised past them. At week end a block between light gray
 * lines shows the week total, the double-week drive time, the weekly rest text and the weekly
 * drive average. A final row prints the second set of column totals and an optional minimum wage
 * box. Both total rows draw values held by the same WeekColumn objects the vehicle rows fed, so
 * the vehicle rows must be drawn first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using ICSharpCode.SharpZipLib.Zip;

using DradeVik.Tplus;
using DradeVik.Commons;
using DradeVik.Tplus.Utils;
using DradeVik.Resources;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using Dradevik.Tplus.Printing;

using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;

using TPlus.Wrapper.Driver;
using GaltaFen.DataContract.DayGraphics;

using TachoPlus.Licensing;
using TachoPlus.Properties;
using GaltaFen.DataContract.Infringements;

namespace TachoPlus.Personal
{
    public partial class Illustrator : IDisposable
    {
      /// <summary>
      /// Draws one row per vehicle period, filling each column from the start-time index onward
      /// only if that column exists in _weekColumns. An absent column is neither drawn nor
      /// totalled.
      /// </summary>
      private void PeriodsStartingOnDayShowVehicleDetail(PGraphics graphObj, ref DateTime day, PeriodActivityCollection vehicles, Font wFont, Font tFont, Brush color) {
        
        // Every cell of the current row is drawn at pos.Y, and the row height is only added at the
        // end of the loop, so all columns of one activity line up.
        foreach (PeriodActivity activity in vehicles) {
          WeekColumn column = _weekColumns[28];
          if (column != null) {
            Brush brush = color;
            // An unknown vehicle name with 4 km or more is the base warning, repeated in every
            // column so the whole row stands out. The fill is tFont.Height - 1 high, which keeps a
            // one-pixel gap to the next row.
            if (activity.Name == DradeVik.Tplus.CommonValues.UnknownName && activity.Km >= 4) {
              graphObj.FillRectangle(Brushes.Yellow, column.X + pos.Location.X, pos.Y, column.Width, tFont.Height - 1);
              brush = Brushes.Red;
            }
            
            DrawClipCenter(graphObj, activity.Name, wFont, brush, column.X, column.Width);
          }
          
          column = _weekColumns[29];
          if (column != null) {
            Brush brush = color;
            string val = "";
            // DateTime.MinValue means no start was recorded, and the cell stays empty.
            if (activity.Start > DateTime.MinValue) val = activity.Start.ToString("HH:mm");
            
            // && binds tighter than ||, so this reads (unknown name and Km >= 4) or StartOverlap
            // or NoStart.
            if (activity.Name==DradeVik.Tplus.CommonValues.UnknownName && activity.Km >= 4 || activity.StartOverlap || activity.NoStart) {
              graphObj.FillRectangle(Brushes.Yellow, column.X + pos.Location.X, pos.Y, column.Width, tFont.Height - 1);
              brush = Brushes.Red;
              // The " ?" marker is added only for a missing start, not for overlaps or unknown
              // vehicles.
              if (activity.NoStart) val += " ?";
            }
            
            DrawWeek(graphObj, val, wFont, brush, column, 1, false, false);
          }
          
          column = _weekColumns[30];
          if (column != null) {
            Brush brush = color;
            string val = "";
            if (activity.End > DateTime.MinValue) {
              val = activity.End.ToString("HH:mm");
              // Example: with day Monday 00:00, an end of Tuesday 01:30 is shown as "01:30*". An
              // end before Monday 00:00 gets "!" instead.
              if (activity.End >= day.AddDays(1)) val += "*";
              if (activity.End < day) val += "!";
            }
            
            // Besides the start-side cases, an end earlier than the start in UTC also marks the
            // cell.
            if (activity.Name==DradeVik.Tplus.CommonValues.UnknownName && activity.Km >= 4 || activity.EndOverlap || activity.NoEnd || activity.EndUtc < activity.StartUtc) {
              graphObj.FillRectangle(Brushes.Yellow, column.X + pos.Location.X, pos.Y, column.Width, tFont.Height - 1);
              brush = Brushes.Red;
              if (activity.NoEnd) val += " ?";
            }
            
            DrawWeek(graphObj, val, wFont, brush, column, 1, false, false);
          }
          
          column = _weekColumns[31];
          if (column != null) {
            Brush brush = color;
            if (activity.Name == DradeVik.Tplus.CommonValues.UnknownName && activity.Km >= 4) {
              graphObj.FillRectangle(Brushes.Yellow, column.X + pos.Location.X, pos.Y, column.Width, tFont.Height - 1);
              brush = Brushes.Red;
            }
            
            // The duration is added to the column total before it is drawn, so the week total row
            // includes every visible row.
            column.TotAdd(activity.Drive);
            if (activity.DiskTeam) {
              // Team-driving periods are shown with a "T" prefix, formatted to text here, while
              // other periods pass the TimeSpan through as it is.
              DrawRightAligned(graphObj, "T" + TplusConverter.FormatTimeSpan(activity.Drive, false), wFont, brush, column.X + column.Width);
            } else {
              DrawRightAligned(graphObj, activity.Drive, wFont, brush, column.X + column.Width);
            }
          }
          
          column = _weekColumns[32];
          if (column != null) {
            Brush brush = color;
            if (activity.Name == DradeVik.Tplus.CommonValues.UnknownName && activity.Km >= 4) {
              graphObj.FillRectangle(Brushes.Yellow, column.X + pos.Location.X, pos.Y, column.Width, tFont.Height - 1);
              brush = Brushes.Red;
            }
            
            column.TotAdd(activity.Work);
            DrawRightAligned(graphObj, activity.Work, wFont, brush, column.X + column.Width);
          }
          
          column = _weekColumns[33];
          if (column != null) {
            Brush brush = color;
            if (activity.Name == DradeVik.Tplus.CommonValues.UnknownName && activity.Km >= 4) {
              graphObj.FillRectangle(Brushes.Yellow, column.X + pos.Location.X, pos.Y, column.Width, tFont.Height - 1);
              brush = Brushes.Red;
            }
            
            column.TotAdd(activity.Standby);
            DrawRightAligned(graphObj, activity.Standby, wFont, brush, column.X + column.Width);
          }
          
          column = _weekColumns[34];
          if (column != null) {
            Brush brush = color;
            if (activity.Name == DradeVik.Tplus.CommonValues.UnknownName && activity.Km >= 4) {
              graphObj.FillRectangle(Brushes.Yellow, column.X + pos.Location.X, pos.Y, column.Width, tFont.Height - 1);
              brush = Brushes.Red;
            }
            
            // The column shows drive, work and standby summed per row. Example: 4:00 + 1:00 + 0:30
            // gives 5:30, and that sum is also added to the column total.
            column.TotAdd(activity.Drive + activity.Work + activity.Standby);
            DrawRightAligned(graphObj, activity.Drive + activity.Work + activity.Standby, wFont, brush, column.X + column.Width);
          }
          
          column = _weekColumns[35];
          if (column != null) {
            Brush brush = color;
            if (activity.Name == DradeVik.Tplus.CommonValues.UnknownName && activity.Km >= 4) {
              graphObj.FillRectangle(Brushes.Yellow, column.X + pos.Location.X, pos.Y, column.Width, tFont.Height - 1);
              brush = Brushes.Red;
            }
            
            column.TotAdd(activity.Pause);
            DrawRightAligned(graphObj, activity.Pause, wFont, brush, column.X + column.Width);
          }
          
          column = _weekColumns[36];
          if (column != null) {
            Brush brush = color;
            if (activity.Name == DradeVik.Tplus.CommonValues.UnknownName && activity.Km >= 4) {
              graphObj.FillRectangle(Brushes.Yellow, column.X + pos.Location.X, pos.Y, column.Width, tFont.Height - 1);
              brush = Brushes.Red;
            }
            
            // ActivityDuration is taken from the activity as is, not derived from the columns
            // before it.
            column.TotAdd(activity.ActivityDuration);
            DrawRightAligned(graphObj, activity.ActivityDuration, wFont, brush, column.X + column.Width);
          }
          
          column = _weekColumns[37];
          if (column != null) {
            // The driven-km cell, with its own warnings, is drawn by a separate helper that gets
            // the same column, fonts and brush.
            PeriodsStartingOnDayShowVehicleDrivenKm(graphObj, column, activity, wFont, tFont, color);
          }
          
          column = _weekColumns[38];
          if (column != null) {
            Brush brush = color;
            string val = "";
            // A negative odometer value means none is known, and the cell stays blank. It may
            // still get a "?" prefix below.
            if (activity.KmAnfang >= 0) val = activity.KmAnfang.ToString();
            // turnOffKmWarnings switches off marking only in the odometer columns, so the
            // unknown-vehicle marking still shows in the other columns.
            if (!turnOffKmWarnings) {
              if (activity.Name==DradeVik.Tplus.CommonValues.UnknownName && activity.Km >= 4 || activity.NoStart || activity.StartKmOverlap) {
                graphObj.FillRectangle(Brushes.Yellow, column.X + pos.Location.X + 1, pos.Y, column.Width - 1, tFont.Height - 1);
                brush = Brushes.Red;
                val = "?" + val;
              }
            }
            DrawRightAligned(graphObj, val, wFont, brush, column.X + column.Width);
            
          }
          
          column = _weekColumns[39];
          if (column != null) {
            Brush brush = color;
            string val = "";
            if (activity.KmEnde >= 0) val = activity.KmEnde.ToString();
            if (!turnOffKmWarnings) {
              if (activity.Name==DradeVik.Tplus.CommonValues.UnknownName && activity.Km >= 4 || activity.NoEnd || activity.EndKmOverlap) {
                graphObj.FillRectangle(Brushes.Yellow, column.X + pos.Location.X, pos.Y, column.Width, tFont.Height - 1);
                brush = Brushes.Red;
                val = "?" + val;
              }
            }
            DrawRightAligned(graphObj, val, wFont, brush, column.X + column.Width);
            
          }
          
          // The row height uses wFont, while the warning fills use tFont.Height.
          pos.Y += wFont.Height;
        }
      }
      
      /// <summary>
      /// Lists the day's out-of-scope periods as text lines under the vehicle rows and raises
      /// dayBottom to the lowest line drawn.
      /// </summary>
      private void PeriodsStartingOnDayShowOutOfScope(PGraphics graphObj, ref DateTime day, Font wFont, Brush color, ViewModes report, ref int dayBottom) {
        // The cast throws InvalidCastException if Rules is not a DriverInfringementRules.
        List<TraficActivity> periods = Rules.DaysOutOfScopePeriods(day);
        string out_text = TextResources.GetText(1581, "Kontrollgerät nicht erforderlich (OUT)");
        
        int leftOffset = (int)(4.0 * _relScale);
        
        // When the layout setting hides this section, nothing is drawn and neither pos nor
        // dayBottom changes.
        if (MainProperties.GSetting.PaneLayoutView.GetShowWeekOutOfScope((int)report)) {
          for (int i = 0; i < periods.Count; i++) {
            TraficActivity activity = periods.Get(i, null);
            // A period running past midnight is cut at the day end. Example: 22:00 to 02:00 the
            // next day prints "22:00 - 24:00" followed by the text.
            if (activity.End >= day.AddDays(1)) {
              graphObj.DrawString(string.Format("{0:HH:mm} - 24:00 {1}", activity.Start, out_text), wFont, color, pos.Location.X + leftOffset, pos.Location.Y);
            } else {
              graphObj.DrawString(string.Format("{0:HH:mm} - {1:HH:mm} {2}", activity.Start, activity.End, out_text), wFont, color, pos.Location.X + leftOffset, pos.Location.Y);
            }
            pos.Y += wFont.Height;
          }

          //Da das Groesste immer ausschlaggebend ist
          dayBottom = Math.Max(dayBottom, pos.Y);
        }
      }


      /// <summary>
      /// Draws the week-end block, framed by light gray lines, only if at least one of its four
      /// parts is enabled.
      /// </summary>
      private void PeriodsStartingOnDayTotalsRow(PGraphics graphObj, Rectangle rectangleZf, ref DateTime day, Font tFont, Font wFont, Brush color, ViewModes report, WeekDrawSettings weekDrawSettings) {
        //Totalzeile letzter Tag
        if (weekDrawSettings.ShowWeekTotal || weekDrawSettings.ShowWeekRestPeriod || weekDrawSettings.ShowWeekDriveAverage || weekDrawSettings.ShowDoubleWeekTotal) {
          graphObj.DrawLine(Pens.LightGray, pos.Location.X, pos.Location.Y, pos.Right, pos.Location.Y);
          pos.Y += 3;
          if (weekDrawSettings.ShowWeekTotal) {
            DrawWeekTotal(graphObj, tFont, color);
          }
          // The double-week total and weekly rest are driver figures and are skipped in vehicle
          // views.
          if (weekDrawSettings.ShowDoubleWeekTotal && !IsVehicleView(report)) {
            DrawDoubleWeekTotal(graphObj, tFont, color, day);
          }
          string value = TextResources.GetText(6811, "Gesetzlicher Wochendurchschnitt") + ":";
          // The label reads as the legal week average only when the law settings count as a
          // week-average law; otherwise the plain week-average text is used.
          if (!TachoPlus.Infringements.LawSettings.IsWeekAverageLaw(Rules.LawSettings.Law, MainProperties.GSetting)) value = TextResources.GetText(5290, "Wochendurchschnitt");
          // The value column starts 5 pixels after the width of the average label. It is passed by
          // ref so the rest period lines and the average value share this x position.
          int textWochenEnd = pos.Location.X + 5 + (int)graphObj.MeasureString(value, tFont).Width;
          {
            if (_weekDrawSettings.ShowWeekRestPeriod && !IsVehicleView(report)) {
              DrawWeekRestPeriod(graphObj, rectangleZf, tFont, color, day, wFont, ref textWochenEnd);
            }
            if (weekDrawSettings.ShowWeekDriveAverage) {
              DrawWeekDriveAverage(graphObj, tFont, color, wFont, ref textWochenEnd, day, value);
            }
          }
          // 3 pixels of padding above and below the closing line match the spacing of the opening
          // line.
          pos.Y += 3;
          graphObj.DrawLine(Pens.LightGray, pos.Location.X, pos.Location.Y, pos.Right, pos.Location.Y);
          pos.Y += 3;
        }
      }


      /// <summary>
      /// Draws the grand total row from each column's second totals, followed by the minimum wage
      /// summary when it is licensed and enabled.
      /// </summary>
      private void PeriodsStartingOnDayGlobalTotalRow(
             PGraphics graphObj,
             decimal miLoGWagefloor,
             Font tFont, Brush color) {


        graphObj.DrawLine(Pens.LightGray, pos.Location.X, pos.Location.Y, pos.Right, pos.Location.Y);

        pos.Y += 3;

        graphObj.DrawString(TextResources.GetText(93, "Total"), tFont, color, pos.Location.X + 2, pos.Location.Y);

        foreach (WeekColumn column in _weekColumns) {
          // The column at index 13 is left out of this row.
          if (column != null && column != _weekColumns[13]) {
            // Zero totals leave the cell blank. A column with both a number and a time total draws
            // both at the same spot.
            if (column.TotalNumber2 != 0) {
              DrawRightAligned(graphObj, column.TotalNumber2Clear(), tFont, color, column.X + column.Width, null, column.Width);
            }
            if (column.TotalTimeCurrentWeek2 != TimeSpan.Zero) {
              DrawRightAligned(graphObj, column.TotalTimeCurrentWeek2Clear(), tFont, color, column.X + column.Width, null, column.Width);
            }
          }
        }   

        pos.Y += tFont.Height + 7;

        if (show_wagefloor2 && LicenceFlags.IsMiLoG) {

          // The wage is the rate times the total hours. Example: a rate of 12.00 for 40:30 hours
          // gives 12.00 × 40.5 = 486.00.
          float wagefloor = (float)miLoGWagefloor * (float)_total_wagefloorhours.TotalHours;
          // The end is shown one day earlier, so a range whose end is the following Monday prints
          // as ending on Sunday.
          string text = TextResources.GetText(6350, "Der Mindestlohn vom {0:d} bis zum {1:d} beträgt {2:0.00} € für {3} Std.", _startWagefloor, _endWagefloor.AddDays(-1), wagefloor, TplusConverter.FormatTimeSpan(_total_wagefloorhours, false));
          SizeF textB = graphObj.MeasureString(text, tFont);

          // The box is 8 pixels wider and 6 pixels taller than the text, and the text is inset by
          // 6 and 4 pixels inside it.
          graphObj.FillRectangle(Brushes.LightSkyBlue, pos.Location.X + 2, pos.Location.Y, textB.Width + 8, textB.Height + 6);
          graphObj.DrawRectangle(Pens.Black, pos.Location.X + 2, pos.Location.Y, textB.Width + 8, textB.Height + 6);
          graphObj.DrawString(text, tFont, color, pos.Location.X + 8, pos.Location.Y + 4);

          pos.Y += tFont.Height + 4;
        }
      }

      /// <summary>
      /// Writes the weekly rest label at the left, then each calculated text line starting at xpos.
      /// </summary>
      private void DrawWeekRestPeriod(PGraphics graphObj, Rectangle rectangleZf, Font tFont, Brush color, DateTime day, Font wFont, ref int xpos) {
        string weekRestPeriod = TextResources.GetText(4893, "Wochenruhezeit:");

        graphObj.DrawString(weekRestPeriod, tFont, color, pos.Location.X + 2, pos.Location.Y);

        DriverInfringementRules driverRules = Rules;
        // Each line may be wrapped onto extra lines inside rectangleZf, and pos is passed by ref
        // so the helper moves the row position down for every line it draws.
        foreach (string line in WeekRestTimeCalculation.WeekRestTimeCalulationText(driverRules.LawInterpreter.WeekRestsInWeeks, driverRules.Rests, day, driverRules.LawSettings, driverRules._driver_is_selfdriver, TimeZoneInfo)) {
          DrawTextInMoreLinesIfTooBig(graphObj, rectangleZf, ref pos, wFont, color, xpos, line);
        }
      }

      /// <summary>
      /// Draws the weekly drive average, except under the EUdezentral and UK laws, where nothing is
      /// drawn and pos does not move.
      /// </summary>
      private void DrawWeekDriveAverage(PGraphics graphObj, Font tFont, Brush color, Font wFont, ref int xpos, DateTime day, string weekDriveAverageText) {
        if (Rules.LawSettings.Law != Laws.EUdezentral && Rules.LawSettings.Law != Laws.UK) {
          string weekDriveAverage = WeekAverage(day);
          // A null average draws neither the label nor the value and adds no height.
          if (weekDriveAverage != null) {
            graphObj.DrawString(weekDriveAverageText, tFont, color, pos.Location.X + 2, pos.Location.Y);
            // A value starting with "!" is drawn in red.
            graphObj.DrawString(weekDriveAverage, wFont, weekDriveAverage.StartsWith("!") ? Brushes.Red : color, xpos, pos.Location.Y);
            pos.Y += wFont.Height;
          }
        }
      }

      /// <summary>
      /// The label and the row height are always drawn. The value is drawn only when the column at
      /// index 5 exists.
      /// </summary>
      private void DrawDoubleWeekTotal(PGraphics graphObj, Font tFont, Brush color, DateTime currentDay) {
        graphObj.DrawString(TextResources.GetText(6626, "Doppelwochentotal"), tFont, color, pos.Location.X + 2, pos.Location.Y);

        foreach (WeekColumn column in _weekColumns) {
          if (column != null && column == _weekColumns[5]) { //nur Fahrzeit, da sonst auch AB,BS, ... enthalten
            // With a null Rules the ?. passes null for the activities. How that is handled is up
            // to DoubleWeekDriveTime.
            TimeSpan doubleWeekDriveTime = DurationCalculation.DoubleWeekDriveTime(((DriverInfringementRules)Rules)?.DriveActivities, column, currentDay, TimeZoneInfo);
            DrawRightAligned(graphObj, doubleWeekDriveTime, tFont, color, column.X + column.Width, pos.Location.Y);
            break;
          }
        }
        pos.Y += tFont.Height;
      }

      /// <summary>
      /// Prints the first totals of every column on one row, then moves down one tFont line.
      /// </summary>
      private void DrawWeekTotal(PGraphics graphObj, Font tFont, Brush color) {
        graphObj.DrawString(TextResources.GetText(877, "Wochentotal"), tFont, color, pos.Location.X + 2, pos.Location.Y);

        foreach (WeekColumn column in _weekColumns) {
          if (column != null) {
            // In the column at index 13, a total of exactly 99 hours and 1 second is shown as
            // "??:??" instead of a time.
            if (column == _weekColumns[13] && column.TotalTimeCurrentWeek1 == TimeSpan.FromHours(99) + TimeSpan.FromSeconds(1)) {
              string value = "??:??";
              DrawRightAligned(graphObj, value, tFont, color, column.X + column.Width);
            } else {
              if (column.TotalNumber1 != 0) {
                DrawRightAligned(graphObj, column.TotalNumber1Clear(), tFont, color, column.X + column.Width);
              }

              if (column.TotalTimeCurrentWeek1 != TimeSpan.Zero) {
                DrawRightAligned(graphObj, column.TotalTimeCurrentWeek1Clear(), tFont, color, column.X + column.Width);
              }
            }
          }
        }   
        pos.Y += tFont.Height;
      }

      /// <summary>
      /// Both the vehicle-only and the vehicle-and-driver modes count as vehicle views.
      /// </summary>
      private bool IsVehicleView(ViewModes report) {
        return (report == ViewModes.Vehicle || report == ViewModes.VEHICLE_AND_DRIVER);
      }
    }
}
