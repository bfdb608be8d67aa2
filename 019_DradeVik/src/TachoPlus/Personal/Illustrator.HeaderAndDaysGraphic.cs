/*
 * Draws the header block and the per-day timeline rows onto a PGraphics surface, moving the shared
 * layout rectangle pos downward as each strip is drawn so that every later call starts below the
 * earlier one. InitFontsAndFontSizeFactor must run first, because it sets FontSizeFactor and the
 * fonts that all other methods use for text and row heights. Header draws the title, the identity
 * and status lines, and the time-zone line; DaysGraphic then draws one day per call. Times of day
 * become x positions as minutes since midnight divided by 1440, multiplied by pos width.
 */
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using Dradevik.Tplus.Printing;
using DradeVik.Tplus.Resources;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using TachoPlus.Infringements;
using TachoPlus.Infringements.DriverRules;
using TPlus.Wrapper;
using TPlus.Wrapper.DayGraphics;
using TPlus.Wrapper.Driver;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Infringements;
using TachoPlus.Properties;

namespace TachoPlus.Personal
{
  public partial class Illustrator : IDisposable
  {
    /// <summary>
    /// Sets the scale applied to every font size. Screen output keeps 1, print output uses 0.8, and
    /// printers of at least 300 dpi also multiply by _scaleFactor. For example, a factor of 0.8
    /// with _scaleFactor 2 turns the 8 pt base into 12.8 pt. The fonts are rebuilt on each call, so
    /// call this whenever the drawing target changes.
    /// </summary>
    public void InitFontsAndFontSizeFactor(PGraphics graphics, bool isPrinting){
      FontSizeFactor = 1f;
      if (isPrinting) {
        // graphics may be null; in that case the 300 dpi branch is skipped and the plain 0.8
        // factor applies.
        if ((graphics != null) && (graphics.DpiX >= 300.0)) {
          FontSizeFactor = 0.8f * _scaleFactor;
        } else {
          FontSizeFactor = 0.8f;
        }
      }
      // Each base size passes through GetFontSize. The 8 pt set is for body text, and the bold 10
      // pt TFont carries the header lines, whose spacing follows its height.
      nFont = new Font(TachoPlus.Properties.MainProperties.DefaultFontName, GetFontSize(8f), FontStyle.Regular);
      bFont = new Font(TachoPlus.Properties.MainProperties.DefaultFontName, GetFontSize(8f), FontStyle.Bold);
      uFont = new Font(TachoPlus.Properties.MainProperties.DefaultFontName, GetFontSize(8f), FontStyle.Underline);
      IFont = new Font(TachoPlus.Properties.MainProperties.DefaultFontName, GetFontSize(10f), FontStyle.Regular);
      TFont = new Font(TachoPlus.Properties.MainProperties.DefaultFontName, GetFontSize(10f), FontStyle.Bold);
    }

    /// <summary>
    /// Scales a nominal point size by the current FontSizeFactor; for example, 14 pt at a factor of
    /// 0.8 gives 11.2 pt.
    /// </summary>
    public float GetFontSize(float fontsize){
      return fontsize * FontSizeFactor;
    }

    /// <summary>
    /// Uses CardFirst and CardLast as the activity period and passes on to the overload that also
    /// takes the expiry date.
    /// </summary>
    internal void Header(PGraphics Zf, ViewModes report, bool validation, bool printing){
      Header(Zf, report, validation, CardFirst, CardLast, printing);
    }
    
    /// <summary>
    /// Lets the caller choose the period while the expiry check still uses CardValidUntil.
    /// </summary>
    internal void Header(PGraphics Zf, ViewModes report, bool validation, DateTime startDate, DateTime endDate, bool printing) {
      Header(Zf, report, validation, startDate, endDate, CardValidUntil, printing);
    }
    
    /// <summary>
    /// UTC is detected by reference comparison with the TimeZoneInfo.Utc instance. Only that
    /// instance gets the universal-time wording; any other zone, even one with zero offset, is
    /// labelled as local time with its StandardName.
    /// </summary>
    public static string GetTimeZoneText(TimeZoneInfo timeZoneInfo){
      string text = TextResources.GetText(3649, "Alle Zeitangaben in");
      if (ReferenceEquals(timeZoneInfo, TimeZoneInfo.Utc)){
        text = text + " UTC (" + TextResources.GetText(3648, "Universalzeit") + ")";
      } else {
        text = text + " " + TextResources.GetText(3781, "Lokalzeit") + " (" + timeZoneInfo.StandardName + ")";
      }

      return text;
    }

    /// <summary>
    /// Draws the header in a fixed order: title, identity and status lines, the night-work part,
    /// then the time-zone line. Each step advances pos.Y so the next one starts below it. Labels
    /// use the grey brush and values use _brushForeGround.
    /// </summary>
    internal void Header(PGraphics graphics, ViewModes report, bool validation, DateTime startDate, DateTime endDate, DateTime cardValidUntil, bool printing){
      using (Brush textbrush = new SolidBrush(Color.FromArgb(85, 85, 85))) {
        DrawHeaderTitle(graphics, report, textbrush);
        DrawHeaderNameAndCardId(graphics, report, validation, textbrush, startDate, endDate, cardValidUntil);
      }
      DrawHeaderNightWork(graphics, report, startDate, endDate);

      graphics.DrawString(GetTimeZoneText(TimeZoneInfo), nFont, _brushForeGround, pos.Location.X, pos.Y + 3f);

      // Reserves two font heights, one for the time-zone line and one as a gap before the day
      // graphics.
      pos.Y += (int)((double)nFont.GetHeight() * 2.0);
    }
    
    /// <summary>
    /// Starts from the view's Title. Card-based views append the card label (or the card name when
    /// there is no label), the bracketed personal ID and a birthday prefixed with a star. Vehicle
    /// unit views append only VULabel, and all other views keep the bare title. For example, title
    /// T, no label, name N, ID 7 and no birthday give "T N [7] " with a trailing space.
    /// </summary>
    public string GetHeaderTitle(ViewModes view){
      string result = Title(view);
      switch (view){
        case ViewModes.Validation:
        case ViewModes.Utilization:
        case ViewModes.IDCards:
        case ViewModes.FirstCard:
        case ViewModes.SecondCard:

          if (!string.IsNullOrEmpty(CardLabel)){
            result = result + " " + CardLabel;
          } else{
            result = result + " " + CardName;
          }

          if (!string.IsNullOrEmpty(DriverPersonalID)){
            result = result + " [" + DriverPersonalID + "] ";
          }

          if (!string.IsNullOrEmpty(DriverBirthday)){
            result = result + "  *" + DriverBirthday;
          }

          break;
        case ViewModes.VU:
        case ViewModes.VUCard:
          if (!string.IsNullOrEmpty(VULabel)){
            result = result + " " + VULabel;
          }

          break;
        case ViewModes.InfringementStatistics:
          
          break;
        case ViewModes.MoreThan4_5Days:
          
          break;
        case ViewModes.Statistics:
          break;
        case ViewModes.R590:
          break;
        case ViewModes.R590List:
          break;
        case ViewModes.DriverActivityByDay:
          break;
      }

      return result;
    }
    
    /// <summary>
    /// Draws the title only when the driver-overview setting enables it for this view, which
    /// defaults to true. The 14 pt bold copy of TFont first moves pos.Y down by its height less 5,
    /// then by its height plus 15 after drawing.
    /// </summary>
    private void DrawHeaderTitle(PGraphics graphics, ViewModes report, Brush textbrush){
      if (MainProperties.GSetting.PaneDriverOverview.GetShowTitle((int) report, true)){
        using (Font font = new Font(TFont.Name, GetFontSize(14f), TFont.Style | FontStyle.Bold)) {
          pos.Y += (int) font.GetHeight() - 5;
          graphics.DrawString(GetHeaderTitle(report), font, textbrush, pos.X, pos.Y + 2f);
          pos.Y += (int) font.GetHeight() + 15;
        }
      }
    }

    /// <summary>
    /// Draws the labelled rows for identity, activity period, active days, working-law status and
    /// validation. Labels sit at pos.X and values in a column 140 times _scaleFactor further right,
    /// so the values line up across rows.
    /// </summary>
    private void DrawHeaderNameAndCardId(PGraphics graphics, ViewModes report, bool validation, Brush textbrush, DateTime startDate, DateTime endDate, DateTime cardValidUntil){
      if (MainProperties.GSetting.PaneDriverOverview.GetShowNameAndCardId((int) report, true)){
        float valueColumnX = (float) (140.0 * _scaleFactor);
        string text = string.Empty;
        string label;
        // Vehicle unit data takes priority over card data. A label made only of blanks passes this
        // outer test but fails the inner one, so the name with the ID in brackets is shown
        // instead.
        if (!string.IsNullOrEmpty(VULabel) || !string.IsNullOrEmpty(VUIdentNb)){
          graphics.DrawString(TextResources.GetText(63, "Fahrzeugeinheit:"), TFont, textbrush, pos.X, pos.Y + 2f);
          if (!string.IsNullOrWhiteSpace(VULabel)){
            text = string.Format("{0}", VULabel);
          } else{
            text = string.Format("{0} ({1})", VUName, VUIdentNb);
          }
        } else if (!string.IsNullOrWhiteSpace(CardIdentNb)){
          label = TextResources.GetText(65, "Fahrerkarte:");
          // Card IDs beginning with TIME or TACHODISC replace the driver-card label with a badge
          // or disc label.
          if (CardIdentNb.StartsWith("TIME")){
            label = TextResources.GetText(6612, "Badge:");
          }
          if (CardIdentNb.StartsWith("TACHODISC")){
            label = TextResources.GetText(6613, "Tachoscheibe:");
          }

          graphics.DrawString(label, TFont, textbrush, pos.X, pos.Y + 2f);
          text = "";
          // The name is left out for TIME IDs, so those rows show the ID alone.
          if (!string.IsNullOrWhiteSpace(CardName) && !CardIdentNb.StartsWith("TIME")){
            text += string.Format("{0} ", CardName);
          }

          text += string.Format("{0}", CardIdentNb);


          // The expiry suffix is added only for dates strictly between 1800 and 2200, which keeps
          // DateTime.MinValue and MaxValue out of the text.
          if ((cardValidUntil.Date > new DateTime(1800, 1, 1)) &&
              (cardValidUntil.Date < new DateTime(2200, 1, 1))){
            text = text + " " + TextResources.GetText(5095, "Gültig bis: {0}", cardValidUntil.Date.ToShortDateString());
          }
        } else{
          // With neither vehicle nor card identity, the validation row is suppressed; the empty
          // value text is still drawn.
          validation = false;
        }

        // The value is drawn in red when a card number exists and the expiry falls on or before
        // the date 35 days from today, already expired dates included. For example, an expiry 20
        // days out turns red and one 40 days out does not. MinValue means no expiry is known.
        if (cardValidUntil.Date != DateTime.MinValue &&
            cardValidUntil.Date <= DateTime.Now.AddDays(35.0).Date &&
            !string.IsNullOrEmpty(CardIdentNb)){
          graphics.DrawString(text, TFont, Brushes.Red, pos.X + valueColumnX, pos.Y + 2f);
        } else{
          graphics.DrawString(text, TFont, _brushForeGround, pos.X + valueColumnX, pos.Y + 2f);
        }

        pos.Y += (int) TFont.GetHeight() + 2;
        // The period row is skipped for a MinValue start, but pos.Y still moves one line
        // afterwards, so the row stays reserved.
        if (startDate != DateTime.MinValue){
          text = TextResources.GetText(4566, "Aktivitäten") + ":";
          graphics.DrawString(text, TFont, textbrush, pos.X, pos.Y + 2f);
          text = string.Format(TextResources.GetText(2555, "von {0}"), startDate.ToShortDateString()) + " ";
          text += string.Format(TextResources.GetText(5397, "bis zum {0}"), endDate.ToShortDateString());
          graphics.DrawString(text, TFont, _brushForeGround, pos.X + valueColumnX, pos.Y + 2f);
        }

        pos.Y = pos.Y + (int)TFont.GetHeight() + 2;
        // Active days are shown only with Rules and in expert licence or police control mode. The
        // total counts days inclusively: from midnight on the 1st to midnight on the 3rd gives 2 +
        // 1 = 3.
        if (Rules != null && _isLicenceExpertOrPoliceControl){
          graphics.DrawString(TextResources.GetText(3864, "Aktive Tage:"), TFont, textbrush, pos.X, pos.Y + 2f);
          text = string.Format("{0} ", DurationCalculation.CountDays(Rules.DriveActivities, startDate, endDate));
          text += TextResources.GetText(3865, "von insgesamt {0} Tagen.", (int)(endDate - startDate).TotalDays + 1);
          graphics.DrawString(text, TFont, _brushForeGround, pos.X + valueColumnX, pos.Y + 2f);
          pos.Y = pos.Y + (int)TFont.GetHeight() + 2;
        }

        // The status row appears when self-driving was detected or the driver is flagged as a
        // self-driver. Detection selects the foreign-registered-vehicles wording, and the flag
        // alone selects the not-checked wording. The two listed laws replace both with their own
        // text.
        if ((Rules != null) && (Rules.DriverSelfdriverDetected || Rules._driver_is_selfdriver)){
          graphics.DrawString(TextResources.GetText(7056, "Arbeitsrecht Status") + ":", TFont, textbrush, pos.X, pos.Y + 2);
          text = !Rules.DriverSelfdriverDetected
                   ? TextResources.GetText(7057, "Arbeitsrechtliche Vorschriften werden nicht geprüft") + " " + TextResources.GetText(7857, "(Art. 3 Abs.3 ARV 1)")
                   : TextResources.GetText(6933, "Lenkt ausschliesslich im Ausland immatrikulierte Fahrzeuge") + " " + TextResources.GetText(7857, "(Art. 3 Abs.3 ARV 1)");

          if ((Rules.LawSettings.Law == Laws.Schweiz_Kontrolle_ARV1_Neu) ||
              (Rules.LawSettings.Law == Laws.I2_ARV1_Lockerung)){
            text = TextResources.GetText(8117, "Selbständigerwerbender Führer gemäß Art. 2 ARV 2");
          }

          graphics.DrawString(text, TFont, _brushForeGround, pos.X + valueColumnX, pos.Y + 2);
          pos.Y = pos.Y + ((int) TFont.GetHeight() + 2);
        }

        
        if (validation){
          graphics.DrawString(TextResources.GetText(67, "Validierung:"), TFont, textbrush, pos.X, pos.Y + 2f);
          // The text comes from Rules and ValidationState. When Rules exists and
          // Rules.SiganturFailure is below 16, the text is drawn in red on a yellow box as wide as
          // the measured text; otherwise it is drawn in the normal colour.
          label = ConversionRules.fromValidationToText(Rules, ValidationState);
          if (Rules != null && (int)Rules.SiganturFailure < 16){
            var textSize = graphics.MeasureString(label, TFont);
            graphics.FillRectangle(Brushes.Yellow, pos.X + valueColumnX - 1f, pos.Y + 2f, (float)Math.Ceiling(textSize.Width), TFont.GetHeight() + 2f);
            graphics.DrawString(label, TFont, Brushes.Red, pos.X + valueColumnX, pos.Y + 2f);
          } else{
            graphics.DrawString(label, TFont, _brushForeGround, pos.X + valueColumnX, pos.Y + 2);
          }

          // This row advances by the bare font height, without the 2 px spacing the other rows
          // add.
          pos.Y += (int)TFont.GetHeight();
        }

        // Leaves a small gap before the time-zone line.
        pos.Y += 4;
      }
    }

    private void DrawHeaderNightWork(PGraphics graphics, ViewModes report, DateTime startDate, DateTime endDate){
    }

    public int DayHeight { get; private set; }

    /// <summary>
    /// Checks whether a moment lies in any drive period that Rules shows for its calendar day. The
    /// start is inclusive and the end exclusive, so a time exactly at a period end counts as
    /// outside. Rules must not be null.
    /// </summary>
    private bool IsinPeriods(DateTime eve){
      foreach (TraficActivity traficActivity in Rules.DisplayDrivePeriods(eve.Date)) {
        if (eve >= traficActivity.Start && eve < traficActivity.End) return true;
      }
      return false;
    }

    /// <summary>
    /// Draws one day row from top to bottom: separator, date header, optional speed strip, UTC and
    /// daylight info, optional vehicle or driver strip, then the activity bar with its overlays,
    /// rest arrow, infringements and scheduler icons. Every stage reads and advances pos.Y, so the
    /// call order fixes the vertical layout and leaves pos.Y below the row for the next day.
    /// </summary>
    internal void DaysGraphic(PGraphics graph, DateTime day, DateTime cursorBegin, DateTime cursorEnd, ViewModes report, bool printing, EventsCollection events, bool smallHeader = false) {
      InitColors(printing);
      int rowTop = pos.Y;
      int yPosition = 0;
      // Breaks are filled only when the option is set and the view either comes before SecondCard
      // in the ViewModes order or is the practice graphics view.
      _fillBreaksWithColor = _showBreaksFilled && (report < ViewModes.SecondCard || report == ViewModes.ZipDrivePracticeGraphics);
      yPosition = (int) (20f * _scaleFactor);
      graph.DrawLine(Pens.LightGray, pos.Location.X, rowTop, pos.Right, rowTop);
      rowTop += 1;
      int headerBottom = rowTop;
      // The small header draws only the date; the full header returns its bottom in
      // headerBottom. One font height is added in either case.
      if (smallHeader) {
        DrawDateInfo(graph, day, rowTop);
        pos.Y = headerBottom + (int) nFont.GetHeight();
      } else {
        DrawDayGraphicHeader(graph, day, rowTop, yPosition, out headerBottom);
        pos.Y = headerBottom +(int) nFont.GetHeight();
      }
      pos.Y += (int) nFont.GetHeight() / 4;
      int infoY = pos.Y;
      if (MainProperties.GSetting.PaneDriverOverview.GetShowVUSpeed((int) report, true)) {
        Speed(graph, day, events, cursorBegin, cursorEnd);
        infoY = pos.Y + (int) ((double) nFont.GetHeight() / 4.0);
      }
      // Returns this day's daylight-saving change in minutes; any non-zero value later paints a
      // marker column.
      DrawGraphicHeaderUtcAndDaylightInfo(graph, day, ref infoY, out int daylightDeltaInMinuten);
      // Drive-hours info is drawn only for the vehicle unit view in expert or police mode, and
      // only when the cursor range covers this day, is non-empty, and a first speed time exists
      // (_firstSpeed below MaxValue).
      if (report == ViewModes.VU && _isLicenceExpertOrPoliceControl && cursorBegin.Date <= day && cursorEnd.Date >= day && cursorEnd > cursorBegin && this._firstSpeed < DateTime.MaxValue) {
        DrawGraphicHeaderDriveHoursInfo(graph, infoY, cursorBegin, cursorEnd);
        infoY = infoY + (int) nFont.GetHeight();
      }
      pos.Y = infoY;
      // Keeps pos.Y from ending above the row's top separator.
      if (rowTop > pos.Y){
        pos.Y = rowTop;
      }

      pos.Y += (int)nFont.GetHeight() / 3;
      // With the vehicle-with-kilometres option, the strip is pulled up 5 px. Vehicle views list
      // drivers and all other views list vehicles.
      if (MainProperties.GSetting.PaneLayoutView.GetShowVehicleWithKilometers((int) report, false))
      {
        pos.Y -= 5;
        if (IsVehicleView(report))
        {
          DriversGraph(graph, day, report, printing);
        }
        else
        {
          VehiclesGraph(graph, day, report, printing);
        }

        pos.Y += (int) nFont.GetHeight(); 
      }

      pos.Y += (int)nFont.GetHeight() / 4;
      yPosition = pos.Y;

      // Each day keeps a single scale spot, and its Y follows the latest layout so CursorSpot maps
      // the cursor onto this row.
      PanelSpot spot = DaysGraphicCreateScaleSpot(day, yPosition);
      // baseline lies at the bar top plus DayHeight plus a scaled 2 px gap. Below it, a
      // scaled 24 px grey band holds the period markers and the scaler.
      int baseline = yPosition + DayHeight + (int) (2.0 * _scaleFactor);
      int bandHeight = (int) (24f * _scaleFactor);
      graph.FillRectangle(Brushes.LightGray, pos.Location.X, baseline, pos.Size.Width, bandHeight);


      if (daylightDeltaInMinuten != 0) {
        // The marker covers the third hour of the day. On a 480 px row it spans 40 to 60 px after
        // pos.X (480 × 2/24 = 40, width 480/24 = 20).
        graph.FillRectangle(_brushDaySavingsChange, pos.X + pos.Width * 2 / 24, yPosition, pos.Width / 24, DayHeight + 5);
      }

      // Starts at midnight; the period marker raises it to the latest drive period end, which
      // later clips the four-and-a-half-hour bars.
      DateTime lastDayPeriEnd = day;

      int xBegin = 0;
      int xEnd = 0;



      // Period markers are drawn for views up to SecondCard in enum order and for the three zip
      // drive views. xBegin and xEnd receive the last period's pixel bounds.
      if (report <= ViewModes.SecondCard || report == ViewModes.ZipDriveGraphics || report == ViewModes.ZipDrivePracticeGraphics || report == ViewModes.ZipDriveUtilization) {
        DaysGraphicDaysPeriodMarker(graph, day, ref lastDayPeriEnd, baseline, ref xBegin, ref xEnd);
      }

      Rectangle empty = Rectangle.Empty;
      // The magenta cursor highlight appears on screen only; printed output never includes it.
      if (!printing) {
        empty = CursorSpot(cursorBegin, cursorEnd, spot);
      }

      if (empty != Rectangle.Empty) {
        graph.FillRectangle(Brushes.Magenta, empty);
      }

      DrawScaler(graph, baseline);

      // Events go in a scaled 46 px band that ends on the baseline. The out-of-scope and
      // team-drive overlays go in an equal band just below it.
      pos.Y = yPosition - (int)(10f * _scaleFactor);
      int rectHeight = (int)(46f * _scaleFactor);
      int eventsTop = baseline - rectHeight;
      Rectangle rect1 = new Rectangle(pos.X, eventsTop, pos.Width, rectHeight);
      Rectangle rect2 = new Rectangle(pos.X, eventsTop + rectHeight, pos.Width, rectHeight);
      DisplayEvents(graph, events, rect1, day, report, printing, false);
      DisplayOutOfScope(graph, rect2, day, report, false);
      DisplayTimeOverlaps(graph, this.pos, day);

      DisplayTeamDrive(graph, rect2, day, false, printing);

      // Uses the same enum-order rule as the period markers: only views up to SecondCard show the
      // rest arrow.
      if (report <= ViewModes.SecondCard && _showRestTimeArrowInfo) {
        DrawRestTimeBeforeStartOfPeriod(graph, day, baseline);
      }
      
      graph.DrawLine(Pens.Black, this.pos.Location.X, baseline, this.pos.Right, baseline);
      // An explicit True forces the infringement graph, and Default falls back to the per-view
      // layout setting, which defaults to false. Any other state hides it.
      if (showInfringementGraphs == TreeState.True || (showInfringementGraphs == TreeState.Default && TachoPlus.Properties.MainProperties.GSetting.PaneLayoutView.GetShowInfringementGraphs((int) report, false))) {
        InfringementsGraph(graph, this.pos, day, _iSpots);
      }
      // The scheduler draws its bars against the bottom of the grey band, baseline plus
      // bandHeight.
      DaysGraphicRulesScheduler(graph, day, lastDayPeriEnd, ref xBegin, ref xEnd, baseline + bandHeight , 1);
      // Moves past the bar by DayHeight, one font height and an unscaled 11 px gap.
      yPosition += DayHeight;
      yPosition += (int) nFont.GetHeight() + 1 + 10;
      pos.Y = yPosition;


      // The extra-driver part is drawn only for the vehicle unit view with the extra-driver option
      // set.
      if (report == ViewModes.VU && Option_driver_extra) {
        DaysGraphicReport5(graph, day, events, printing);
      }
      pos.Y += (int) (10f * _scaleFactor);
    }

    /// <summary>
    /// Paints an 18 px (scaled) plum bar for each drive period from start to end. For example,
    /// 06:00 on a 960 px row lands 360/1440 × 960 = 240 px after pos.X. The periods are kept in
    /// _periods, lastDayPeriEnd receives the latest end, and anfang and ende return the last
    /// period's bounds. Nothing is drawn without Rules.
    /// </summary>
    private void DaysGraphicDaysPeriodMarker(PGraphics graph, DateTime day, ref DateTime lastDayPeriEnd, int yPosition, ref int anfang, ref int ende) {
      if (Rules != null) {
        _periods = Rules.DisplayDrivePeriods(day);
        foreach (TraficActivity period in _periods) {
          if (period.End > lastDayPeriEnd) {
            lastDayPeriEnd = period.End;
          }

          TimeSpan timeSpan = period.Start - day;
          anfang = pos.Location.X + (int) (timeSpan.TotalMinutes / 1440.0 * pos.Size.Width);
          timeSpan = period.End - day;
          ende = pos.Location.X + (int) (timeSpan.TotalMinutes / 1440.0 * pos.Size.Width);
          graph.FillRectangle(Brushes.Plum, anfang, yPosition, ende - anfang, 18f * _scaleFactor);
        }
      }
    }

    /// <summary>
    /// Draws the rest that precedes the new period as a box ending at the rest end time, holding a
    /// rest icon, an arrow and "duration/period duration" text, placed just above bottomPosition.
    /// Nothing is drawn when ComputeResttime returns null.
    /// </summary>
    private void DrawRestTimeBeforeStartOfPeriod(PGraphics graph, DateTime day, int bottomPosition) {
      DayRestEnd dayRestTimeAtStartOfNewPeriod = ConversionfromClassic.ComputeResttime(Rules, day, TimeZoneInfo);
      if (dayRestTimeAtStartOfNewPeriod == null) return;

      TimeSpan zeroPoint = dayRestTimeAtStartOfNewPeriod.End - day;
      int xZeroPoint = pos.Location.X + (int)(zeroPoint.TotalMinutes / 1440.0 * pos.Size.Width);

      string infoText = string.Format("{0}/{1}", dayRestTimeAtStartOfNewPeriod.Duration.ToTotalTimeString(false), dayRestTimeAtStartOfNewPeriod.PeriodDuration);
      SizeF textSize = graph.MeasureString(infoText, nFont);


      // The base width is the rest icon plus 1.6 arrow widths. It is widened to text width plus 6
      // when it is narrower than text width plus 10. With 16 px icons the base is 16 + 25 = 41 px,
      // and 80 px of text widens it to 86 px.
      int boxWidth = Resources.ImageLists.Rest.Width + (int)(Resources.ImageLists.ArrowRight.Width * 1.6);
      if (boxWidth < textSize.Width + 10) {
        boxWidth = (int)(textSize.Width + 6);
      }
      
      float boxHeight = Resources.ImageLists.ArrowRight.Height + textSize.Height;
      float arrowYPos = bottomPosition - boxHeight;
      
      // The box's right edge sits on the rest end, so the arrow points at the moment the new
      // period starts.
      int graphicXPos = xZeroPoint - boxWidth;
      
      // A semi-transparent white backing under the icon row keeps the text readable over the
      // activity bars.
      using (Brush backBrush = new SolidBrush(Color.FromArgb(200, 255, 255, 255))) {
        graph.FillRectangle(backBrush, graphicXPos, arrowYPos + Resources.ImageLists.Rest.Height + 1, boxWidth, boxHeight - Resources.ImageLists.ArrowRight.Height);
      }
      graph.DrawString(infoText, nFont, _brushForeGround, graphicXPos, (float) (arrowYPos + Resources.ImageLists.Rest.Height + 1));

      graph.DrawImage(Resources.ImageLists.Rest, graphicXPos + 4, arrowYPos + 1, Resources.ImageLists.Rest.Width, Resources.ImageLists.Rest.Height);
      graph.DrawImage(Resources.ImageLists.ArrowRight, graphicXPos + boxWidth - Resources.ImageLists.ArrowRight.Width - 4,
        arrowYPos + 1, Resources.ImageLists.ArrowRight.Width, Resources.ImageLists.ArrowRight.Height);
    }

    /// <summary>
    /// Looks up the spot by exact DateTime match, so day must be the same midnight value on every
    /// call. A missing spot is created at yPosition and stored; an existing one only gets the new
    /// Y.
    /// </summary>
    private PanelSpot DaysGraphicCreateScaleSpot(DateTime day, int yPosition) {
      PanelSpot spot = _ScaleSpots.FirstOrDefault(x => x.Time == day);
      if (spot == null) {
        spot = new PanelSpot(0, yPosition, 0, day);
        _ScaleSpots.Add(spot);
      } else {
        spot.Y = yPosition;
      }

      return spot;
    }

    /// <summary>
    /// Draws the scheduler icon at the last data time and the download icon at the download time
    /// when either falls on this day. When the last event before download is drive, work or
    /// standby, the gap up to the download is filled in that activity's colour. Each
    /// four-and-a-half-hour period is then drawn as a thin bar with end ticks: red for Fourandhalf
    /// and blue otherwise.
    /// </summary>
    private void DaysGraphicRulesScheduler(PGraphics graph, DateTime day, DateTime lastDayPeriEnd, ref int anfang, ref int ende, int yPosition, int spacingPredefined) {
      if (Rules != null) {
        if (Rules.scheduler.lastDataTime.Date == day) {
          TimeSpan timeSpan = Rules.scheduler.lastDataTime - day;
          anfang = pos.X + (int) (timeSpan.TotalMinutes / 1440.0 * pos.Width);
          float x = anfang - 6f * _scaleFactor;
          float y = pos.Y + 15f * _scaleFactor;
          graph.DrawImage(Resources.ImageLists.Scheduler, x, y, Resources.ImageLists.Scheduler.Width * _scaleFactor,
            Resources.ImageLists.Scheduler.Height * _scaleFactor);
          // Stores the drawn icon's top-left corner in Rules.scheduler.spot.
          Rules.scheduler.spot.X = (int) x;
          Rules.scheduler.spot.Y = (int) y;
        }

        if (Rules.scheduler.downloadTime.Date == day) {
          TimeSpan timeSpan = Rules.scheduler.downloadTime - day;
          ende = pos.X + (int) (timeSpan.TotalMinutes / 1440.0 * pos.Width);
          graph.DrawImage(Resources.ImageLists.Download, ende - 12f * _scaleFactor, pos.Y - 24f * _scaleFactor,
            Resources.ImageLists.Download.Width * _scaleFactor, Resources.ImageLists.Download.Height * _scaleFactor);
          if (Rules.scheduler.lastEventBeforeDownload.IsDrive || Rules.scheduler.lastEventBeforeDownload.IsWork || Rules.scheduler.lastEventBeforeDownload.IsStandby) {
            // The event time goes through TimeUtils.ToDisplaytime with the current TimeZoneInfo so
            // it matches the display time axis the day is drawn on.
            timeSpan = TimeUtils.ToDisplaytime(Rules.scheduler.lastEventBeforeDownload.DateTime, false, TimeZoneInfo) - day;
            anfang = pos.X + (int) (timeSpan.TotalMinutes / 1440.0 * pos.Width);
            Brush brush = _brushDrive;
            if (Rules.scheduler.lastEventBeforeDownload.IsWork) {
              brush = _brushWork;
            }
            else if (Rules.scheduler.lastEventBeforeDownload.IsStandby) {
              brush = _brushStandby;
            }

            graph.FillRectangle(brush, anfang, pos.Y + 24, ende - anfang, 10f * _scaleFactor);
          }
        }

        List<TraficActivity> periStraDays = Rules.DaysFourAndAHalfPeriods(day);
        // Bars are 3 px (scaled) high and end on yPosition. Each tick runs from the bar bottom to
        // one bar height above the bar top.
        int barHeight = (int) (3f * _scaleFactor);
        int barTop = yPosition - barHeight;
        foreach (TraficActivity traficActivity in periStraDays) {

          int PeriodStart = pos.Location.X + (int)((traficActivity.Start - day).TotalMinutes / 1440.0 * pos.Size.Width); 
          int PeriodEnd = pos.Location.X + (int)((traficActivity.End - day).TotalMinutes / 1440.0 * pos.Size.Width);

          // Bars are cut at the day's last drive period end; for example, a period ending at 18:00
          // with a last period end of 16:30 stops at 16:30.
          if (traficActivity.End > lastDayPeriEnd) {
            PeriodEnd = pos.Location.X + (int) ((lastDayPeriEnd - day).TotalMinutes / 1440.0 * pos.Size.Width);
          }

          Color pen = Color.Blue;
          Brush brush = Brushes.Blue;
          if (traficActivity.Activity == TraficActivity.enumActivity.Fourandhalf) {
            brush = Brushes.Red;
            pen = Color.Red;
          }

          // The added pixel keeps a zero-length period visible as a 1 px bar.
          graph.FillRectangle(brush, PeriodStart, barTop, PeriodEnd - PeriodStart + 1, barHeight);
          using (Pen tickPen = new Pen(pen, 2f)) {
            graph.DrawLine(tickPen, PeriodStart, barTop + barHeight, PeriodStart, barTop - barHeight);
            graph.DrawLine(tickPen, PeriodEnd, barTop + barHeight, PeriodEnd, barTop - barHeight);
          }
        }
      }
    }



    #region    DaysGraphicAdditive

    /// <summary>
    /// Labels a driver known only from vehicle unit data with the name, the formatted
    /// identification and a no-card-data note.
    /// </summary>
    private string GetDriverActuatorName(ActuatorsIdentifications actuator)
    { 
      return actuator.Name + " " + actuator.IdentificationFormattedString + " (" + TextResources.GetText(6643, "keine Kartendaten") + ")";
    }

    /// <summary>
    /// Draws one extra driver's strip below the current row. It holds a band coloured by
    /// DriversBrush with the scaler, the driver's events in a scaled 36 px band above it, the name
    /// label and the vehicles, and then advances pos.Y past the strip. Null or dummy drivers draw
    /// nothing and leave pos.Y unchanged.
    /// </summary>
    private void DrawExtraDriver(PGraphics graph, DateTime day, ActuatorsIdentifications drv, EventsCollection evlist, ViewModes report, bool printing) {
      if (drv == null || drv.IsThisDummy()) return;
      pos.Y += (int) (10f * _scaleFactor);
      int Y = this.pos.Y + DayHeight - 5 + (int) (2.0 * _scaleFactor);
      int rectHeight = (int) (24f * _scaleFactor);
      using (Brush driversBrush = DriversBrush(drv, day))
        graph.FillRectangle(driversBrush, this.pos.X, Y, this.pos.Width, rectHeight);
      DrawScaler(graph, Y);
      graph.DrawLine(Pens.Gray, pos.Location.X, Y + rectHeight, pos.Right, Y + rectHeight);
      int eventsHeight = (int) (36f * _scaleFactor);
      int yPosition = Y - eventsHeight;
      Rectangle rect = new Rectangle(pos.X, yPosition, pos.Width, eventsHeight);
      DisplayEvents(graph, evlist, rect, day, report, printing, false);


      string drvName = GetDriverActuatorName(drv);
      // When events exist, the first event's identification replaces the actuator's own, and the
      // no-card-data note is dropped.
      if (evlist.Count > 0) {
        drvName = drv.Name + " " + evlist[0].ActuatorIdentity.IdentificationFormattedString;
      }
      DrawDriverInGraph(drv, drvName, graph, new Rectangle(this.pos.X + 5, this.pos.Y + DayHeight + (int) _scaleFactor, 500, 15), day);


      driversVehicles(evlist, day, graph, pos);
      pos.Y += DayHeight + (int) (14f * _scaleFactor);
    }

    #endregion
  }
}
