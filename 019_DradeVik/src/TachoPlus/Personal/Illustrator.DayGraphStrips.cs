/*
 * Draws the chart strips that sit around a day's activity graph: infringement markers, vehicle
 * bars, driver bars and a paged list of weekly rests. Each bar method maps a time onto the x axis
 * by taking the minutes since the day's midnight over 1440 minutes and scaling by the area width.
 * Bars are drawn into the shared pos rectangle, and their hit spots go into _infSpots so the panel
 * can show tooltips later. The bar methods call InitColors themselves before they draw.
 * ShowWeeklyRestsInWeeks moves pos.Y down as it writes and keeps its place in actualLine, which
 * lets a print job go on over several pages.
 */
using Dradevik.Tplus.Printing;
using DradeVik.Tplus;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace TachoPlus.Personal
{
	public partial class Illustrator
	{
		/// <summary>
		/// Draws one marker for each of the day's infringements inside loc. A positive loc.Height
		/// picks the compact layout: a thin band plus a vertical bar the height of loc, with no
		/// text. A zero height picks the text layout: a band one font high with a shortened label,
		/// a taller tick and the type icon. Markers that start after midnight get a hit spot in
		/// iSpots.
		/// </summary>
		internal void InfringementsGraph(PGraphics Zf, Rectangle loc, DateTime day, TachoPlus.Infringements.PanelSpots iSpots)
		{
			int left;
			int right;
			int top;

			// In the text layout, bands and labels sit 15 scaled units below loc.Y. In the compact
			// layout, -1 makes them start one pixel above loc.Y.
			int y = (int)(15 * _scaleFactor);
			if (loc.Height > 0)
				y = -1;

			if (Rules == null)
				return;

			List<TachoPlus.Infringements.Infringement> Infringements = Rules.GetInfringements(day);
			// Sort uses Infringement's own comparison. The look-ahead below relies on that order
			// putting the following infringement next in the list.
			Infringements.Sort();
			for (int n = 0; n < Infringements.Count; n++) {
				TachoPlus.Infringements.Infringement inf = Infringements[n];
				// BreaksQuote entries are never drawn.
				if (inf.Number == GaltaFen.DataContract.Infringements.InfringementNumber.BreaksQuote)
					continue;

				// The flags suppress speed, manipulation and technical types when the report
				// options switch them off or the view hides them. A null picture skips the
				// infringement entirely, band included.
				Bitmap inf_pic = DradeVik.Tplus.EventPicts.InfringementTypePicture(inf.Type, infReport_speedOff || (!ShowSpeed), infReport_manipulationOff || (!ShowTechnicalMessages), infReport_technicalOff || (!ShowTechnicalMessages));
				if (inf_pic == null)
					continue;

				// Example: with loc.Width 720, a start at 06:00 gives 360 * 720 / 1440 = 180, so
				// left = loc.X + 180. Times before the day give negative offsets, and they are not
				// clamped here.
				TimeSpan offset = inf.Start - day;
				left = loc.X + (int)(offset.TotalMinutes * loc.Width / (60 * 24));

				offset = inf.End - day;
				right = loc.X + (int)(offset.TotalMinutes * loc.Width / (60 * 24));

				// When the next infringement starts at another time, this band stops where that
				// one begins, so the labels don't run into each other. For example, a band ending
				// at x 300 followed by one starting at x 250 ends at 250. Here top only serves as
				// a scratch value.
				if (n + 1 < Infringements.Count) {
					TachoPlus.Infringements.Infringement next = Infringements[n + 1];
					if (!next.Start.Equals(inf.Start)) {
						offset = next.Start - day;
						top = loc.X + (int)(offset.TotalMinutes * loc.Width / (60 * 24));
						if (top < right)
							right = top;
					}
				}
				if (loc.Height > 0) {
					Zf.FillRectangle(_brushBreachBackGround, left, loc.Y + y, right - left, 7 * _scaleFactor);
				} else {
					Zf.FillRectangle(_brushBreachBackGround, left, loc.Y + y, right - left, nFont.Height);
				}

				string s = TachoPlus.Infringements.Infringement.ShortText(Rules.LawSettings, inf);
				// An infringement starting exactly at the day's midnight gets a leading "....".
				if (inf.Start == day) {
					s = "...." + TachoPlus.Infringements.Infringement.ShortText(Rules.LawSettings, inf);
				}
				// The label must fit the band minus 20 px. Characters are dropped from the end
				// while it is too wide and longer than six characters, and a trimmed label gets
				// "..." appended. A text shorter than six characters, or a band of 20 px or less,
				// leaves no label at all.
				int maxInfLength = right - left - 20;
				if (maxInfLength > 0) {
					int sl = s.Length;
					while ((Zf.MeasureString(s, nFont).Width > maxInfLength) && (s.Length > 6))
						s = s.Substring(0, s.Length - 1);
					if (s.Length < 6)
						s = "";
					else if (s.Length != sl)
						s += "...";
				} else {
					s = "";
				}

				// Only infringements starting after midnight get the full marker: label, tick,
				// icon and hit spot. Long-rest infringements also qualify when their exact point
				// falls after midnight. Ones carried over from the previous day only get a label
				// at the band start, in the text layout.
				if ((inf.Start > day) || ((inf.Number == GaltaFen.DataContract.Infringements.InfringementNumber.LongRestTime) && (inf.ExactPoint > day))) {
					if (loc.Height == 0) {
						Zf.DrawString(s, nFont, _brushForeGround, left + 8, loc.Y + y);
					}

					if (inf.Number == GaltaFen.DataContract.Infringements.InfringementNumber.LongRestTime) {
						// Long-rest markers are placed at ExactPoint. MinValue counts as unset and
						// falls back to Start.
						if (inf.ExactPoint == DateTime.MinValue)
							offset = inf.Start - day;
						else
							offset = inf.ExactPoint - day;

						left = loc.X + (int)(offset.TotalMinutes * loc.Width / (60 * 24));
					}

					top = loc.Y + y;
					// In the compact layout the tick starts 4 px above the band and spans
					// loc.Height. In the text layout it is 35 scaled units tall.
					if (loc.Height > 0) {
						top = loc.Y + y - 4;
						Zf.FillRectangle(_brushBreachBackGround, left, top, 2, loc.Height);
					} else {
						Zf.FillRectangle(_brushBreachBackGround, left, loc.Y + y, 2, 35 * _scaleFactor);
					}
					// ShowDetail swaps the type picture for the large warning image, 26 scaled
					// units square, starting 12 scaled units left of the tick.
					if (inf.ShowDetail) {
						Zf.DrawImage(Resources.ImageLists.WarningBIG,
							left - 12 * _scaleFactor,
							pos.Y - 2,
							26 * _scaleFactor,
							26 * _scaleFactor);
					} else {
						Zf.DrawImage(inf_pic,
							left - 6 * _scaleFactor,
							top,
							inf_pic.Width * _scaleFactor,
							inf_pic.Height * _scaleFactor);
					}
					// The hit spot's x is 6 scaled units left of the tick, the same x as the type
					// icon.
					iSpots.Add(new TachoPlus.Infringements.PanelSpot(left - (int)(6 * _scaleFactor), pos.Y + y, inf.Number, inf.Start));
				} else if (loc.Height == 0) {
					Zf.DrawString(s, nFont, _brushForeGround, left, loc.Y + 15 * _scaleFactor);
				}
			}
		}

		/// <summary>
		/// Draws one bar per vehicle period of the day across pos, followed by name and odometer
		/// text, a vehicle icon and a hit spot. Colours come from GetVehicleBackgroundColor. The
		/// distance is the difference of the odometer readings, and no speed is shown.
		/// </summary>
		internal void OverlapGraph(PGraphics Zf, DateTime day, GaltaFen.DataContract.DayGraphics.ViewModes report, bool printing)
		{
			InitColors(printing);

			int left;
			int right;

			var activities = Rules.DisplayVehicles(day);
			if (activities == null || activities.Count < 1)
				return;

			// Later bars paint over earlier ones where periods overlap, so the sort decides which
			// one stays visible.
			activities.Sort();
			for (int n = 0; n < activities.Count; n++) {
				DradeVik.Tplus.Entities.PeriodActivity o = activities.Get(n, null);
				TimeSpan offset = o.Start - day;
				left = pos.X + (int)(offset.TotalMinutes * pos.Width / (60 * 24));

				offset = o.End - day;
				right = pos.X + (int)(offset.TotalMinutes * pos.Width / (60 * 24));

				// Periods crossing midnight are clamped to the chart edges.
				if (left < pos.X)
					left = pos.X;
				if (right > pos.X + pos.Width)
					right = pos.X + pos.Width;

				Brush brush = new SolidBrush(TachoPlus.Properties.MainProperties.GetVehicleBackgroundColor(o.Marked));
				// When printing, the print setting for this view mode decides the bar height. It
				// is looked up by the mode's integer as a string and defaults to true. When it is
				// on, the bar is a fixed 20 px high; otherwise it is 70 scaled units.
				if ((printing == true) && (TachoPlus.Properties.MainProperties.GSetting.PanePrintView.GetPrintSW(((int)report).ToString(), true) == true))
					Zf.FillRectangle(brush, left, pos.Y + 5, right - left, 20);
				else
					Zf.FillRectangle(brush, left, pos.Y + 5, right - left, 70 * _scaleFactor);
				brush.Dispose();

				string s = o.Name ?? "";
				// Names starting with "<" are blanked, leaving only the odometer text.
				if (s.StartsWith("<"))
					s = "";
				// Readings 1200 and 1450 give " Km 1200 - Km 1450 = 250 km". A positive end below
				// the start gives "= ?? km", and an end of 0 shows only the start.
				if (o.KmAnfang > 0) {
					s = s + " Km " + o.KmAnfang.ToString();
					if (o.KmEnde > 0)
						s = s + " - Km " + o.KmEnde.ToString();
					if (o.KmAnfang < o.KmEnde)
						s = s + " = " + (o.KmEnde - o.KmAnfang).ToString() + " km";
					else if (o.KmEnde > 0)
						s += " = ?? km";
				}
				// The spot keeps the full text, so the tooltip can show whatever the bar had to
				// cut.
				var spot = new TachoPlus.Infringements.PanelSpot(left, pos.Y, s, day);
				_infSpots.Add(spot);

				int maxInfLength = right - left - 20;

				// The text starts 20 px in, after the icon drawn at left + 3. The spot shows a
				// tooltip only when the text was shortened.
				if (DrawStringInLimitedSpace(Zf, s, maxInfLength, nFont, _brushForeGround, left + 20, pos.Y + 5))
					spot.DisplayToolTip = true;

				Zf.DrawImage(Resources.ImageLists.Vehicle, left + 3, pos.Y + 5, Resources.ImageLists.Vehicle.Width, Resources.ImageLists.Vehicle.Height);

				spot.Image = Resources.ImageLists.Vehicle;
			}
		}

		/// <summary>
		/// Draws the vehicle bars like OverlapGraph, but colours only marks 1 and 2, uses the
		/// period's own Km, and adds the average speed on days without team driving. In expert or
		/// police-control mode it also appends technical vehicle data to the text.
		/// </summary>
		internal void VehiclesGraph(PGraphics Zf, DateTime day, GaltaFen.DataContract.DayGraphics.ViewModes report, bool printing)
		{
			InitColors(printing);
			if (Rules == null)
				return;

			int left;
			int right;

			var activities = Rules.DisplayVehicles(day);
			if (activities == null || activities.Count < 1)
				return;

			activities.Sort();

			string info = "";

			for (int n = 0; n < activities.Count; n++) {
				DradeVik.Tplus.Entities.PeriodActivity o = activities.Get(n, null);

				if (_isLicenceExpertOrPoliceControl) {		// Add technical vehicle information (e,g Police control)
					// Because of the info == "" test, only the first real vehicle with technical
					// data is used, and its text is appended to every later bar as well.
					if (showTechdata && info == "") {
						if ((o != null) && (o.RefEvent != null) && (o.RefEvent.Reference != null)) {
							if ((o.RefEvent.Reference.Type == GaltaFen.DataContract.ReferenceTypes.RealVehicle) && (o.RefEvent.Reference.Techdata != null)) {
								info = TechinfoString(o.RefEvent.Reference, false);
							}
						}
					}
				}

				// Other Marked values leave the bar transparent, so only the text and icon show.
				Brush brush = System.Drawing.Brushes.Transparent;
				if (o.Marked == 1)
					brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(179, 242, 255));
				else if (o.Marked == 2)
					brush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 255, 204));

				TimeSpan offset = o.Start - day;
				left = pos.X + (int)(offset.TotalMinutes * pos.Width / (60 * 24));

				offset = o.End - day;
				right = pos.X + (int)(offset.TotalMinutes * pos.Width / (60 * 24));

				if (left < pos.X)
					left = pos.X;
				if (right > pos.X + pos.Width)
					right = pos.X + pos.Width;

				float height = 70 * _scaleFactor;
				if ((printing == true) && (TachoPlus.Properties.MainProperties.GSetting.PanePrintView.GetPrintSW(((int)report).ToString(), true) == true))
					Zf.FillRectangle(brush, left, pos.Y + 5, right - left, height);
				else
					Zf.FillRectangle(brush, left, pos.Y + 5, right - left, height);
				if (brush != System.Drawing.Brushes.Transparent)
					brush.Dispose();

				string s = o.Name;
				// A null name falls back to a text resource. The card registration placeholder is
				// replaced by a verbose text before the "<" test.
				if (s == null)
					s = DradeVik.Resources.TextResources.GetText(5452, "unbekanntes Fzg");

				s = DradeVik.Tplus.Entities.Org.Vehicle.ReplaceVehicleNoRegFromCardWithVerboseString(s, DradeVik.Resources.TextResources.GetText(7222, "nicht registriertes Fzg"));
								
				if (s.StartsWith("<"))
					s = "";
				// A reading is added only when its NoStart or NoEnd flag is clear and the value is
				// positive.
				if ((o.NoStart == false) && (o.KmAnfang > 0))
					s = s + " Km " + o.KmAnfang.ToString();
				if ((o.NoEnd == false) && (o.KmEnde > 0))
					s = s + " - Km " + o.KmEnde.ToString();
				// Distance and average speed are added only when the day has no team driving.
				if (Rules.DaysTeamDrive(day).Count == 0) {
					if (o.Km > 0)
						s = s + " = " + o.Km.ToString() + " km";

					// The speed uses drive time from KmStartUtc to EndUtc with integer division.
					// For example, 180 km over 9000 s gives 3600 * 180 / 9000 = 72 km/h. Results
					// outside 1 to 99 are left out.
					int tsec = (int)Rules.DurationUtc(DradeVik.Tplus.Entities.TraficActivity.enumActivity.Drive, o.KmStartUtc, o.EndUtc).TotalSeconds;

					if ((tsec > 0) && (o.Km > 0)) {
						int kmh = 3600 * o.Km / tsec;
						if ((kmh > 0) && (kmh <= 99))
							s = s + "    Ø " + kmh.ToString() + " km/h";
					}
				}
				string toolTipInfo = s;
				// The technical info goes into both the drawn text and the tooltip.
				if (info.Length > 0) {
					toolTipInfo += " [" + info + "]";
				}

				var spot = new TachoPlus.Infringements.PanelSpot(left, pos.Y, toolTipInfo, day);
				_infSpots.Add(spot);

				int maxInfLength = right - left - 25;

				if (DrawStringInLimitedSpace(Zf, toolTipInfo, maxInfLength, nFont, _brushForeGround, left + 20, pos.Y + 5))
					spot.DisplayToolTip = true;

				Zf.DrawImage(Resources.ImageLists.Vehicle, left + 3, pos.Y + 5, Resources.ImageLists.Vehicle.Width, Resources.ImageLists.Vehicle.Height);
				spot.Image = Resources.ImageLists.Vehicle;
			}
		}

		/// <summary>
		/// Draws text clipped to a box maxTextWidth wide and one font line tall at (x, y), and
		/// returns true when the text had to be shortened. The first cut is estimated in
		/// proportion. For example, 60 characters measuring 300 px into 150 px, with 15 px reserved
		/// for "...", keep 60 / 300 * 135 = 27 characters plus "...". Characters are then removed
		/// from the end, dots included, until the measured width fits or the text is empty.
		/// </summary>
		private bool DrawStringInLimitedSpace(PGraphics graphics, string text, int maxTextWidth, Font font, Brush brush, float x, float y)
		{
			bool showTooltipMessage = false;
			float msrWidth = graphics.MeasureString(text, font).Width;
			if (msrWidth > maxTextWidth) {
				var threeDotsStringWidth = (int)graphics.MeasureString("...", font).Width;
				maxTextWidth -= threeDotsStringWidth;
				if (maxTextWidth < 0)
					maxTextWidth = 0;

				var newTextLength = (int)(text.Length / msrWidth * maxTextWidth);
				if (newTextLength > 0) {
					text = text.Substring(0, newTextLength) + "...";
				} else {
					text = "...";
				}
				while ((graphics.MeasureString(text, font).Width > maxTextWidth) && (text.Length > 0))
					text = text.Substring(0, text.Length - 1);

				showTooltipMessage = true;
			}

			graphics.DrawString(text, font, brush, new Rectangle((int)x, (int)y, maxTextWidth, font.Height));

			return showTooltipMessage;
		}

		/// <summary>
		/// Writes a heading and then one row per entry of WeekRestsInWeeks, moving pos.Y down for
		/// each row. actualLine is the index of the next entry and survives between calls. When
		/// printing and the next row would pass pageBodyBottom, the method returns true with
		/// actualLine still on that entry. The caller can then start a new page and call again, and
		/// the continued heading gets a leading "...". The return value is false once all entries
		/// are done.
		/// </summary>
		internal bool ShowWeeklyRestsInWeeks(PGraphics graph, DateTime startDate, DateTime endDate, bool showAll, bool printing, ref int actualLine, int pageBodyBottom)
		{
			// At the start of the list, the heading plus two more lines must fit the page;
			// otherwise the whole block moves to the next page.
			if (actualLine == 0) {
				if ((printing == true) && (pos.Y + TFont.Height * 3) > pageBodyBottom) {
					return true;
				}
			}

			string s = DradeVik.Resources.TextResources.GetText(8239, "Wochenruhezeiten nach Kalenderwochen");
			if (actualLine > 0) {
				s = "..." + s;
			}
			float wid = graph.MeasureString(s, TFont).Width + 10;
			graph.DrawString(s, TFont, Brushes.Black, pos.X, pos.Y);

			// On screen only, a blue toggle link between all entries and violations only is drawn
			// after the heading, and its position is stored in WrToggleSpot.
			if (printing == false) {
				WrToggleSpot = new TachoPlus.Infringements.PanelSpot((int)(pos.X + wid), pos.Y, null, DateTime.MinValue);
				if (showAll == false) {
					s = DradeVik.Resources.TextResources.GetText(8240, "Alle anzeigen");
					graph.DrawString(s, uFont, Brushes.Blue, pos.X + wid, pos.Y);
					wid += graph.MeasureString(s, TFont).Width + 10;
				} else {
					s = DradeVik.Resources.TextResources.GetText(8241, "Nur Übertretungen anzeigen");
					graph.DrawString(s, uFont, Brushes.Blue, pos.X + wid, pos.Y);
				}
			}

			pos.Y += bFont.Height + 5;

			Brush brush = Brushes.Black;
			if (Rules.LawInterpreter.WeekRestsInWeeks.Count == 0) {
				s = "-- " + DradeVik.Resources.TextResources.GetText(186, "keine") + " --";
				graph.DrawString(s, nFont, Brushes.Black, pos.X, pos.Y);
				pos.Y += nFont.Height;
			}

			// Column widths are measured from fixed sample strings, so the columns line up
			// whatever the data. The duration column is right-aligned to the width of a formatted
			// sample duration.
			float wrk1 = graph.MeasureString(DradeVik.Resources.TextResources.GetText(3917, "Woche") + " 00 (88.88.8888):  ", nFont).Width;
			float wrk2 = graph.MeasureString("WWW 00.00. 00:00    ", nFont).Width;
			float wrk3 = graph.MeasureString("-  WWW 00.00. 00:00      ", nFont).Width;
			float wrk4 = graph.MeasureString(DradeVik.Resources.TextResources.GetText(165, "Dauer") + ":       ", nFont).Width;
			float wrk5 = graph.MeasureString(DradeVik.Tplus.Utils.TplusConverter.FormatTimeSpan(TimeSpan.FromHours(888.5), false), nFont).Width;

			while (actualLine < Rules.LawInterpreter.WeekRestsInWeeks.Count) {
				brush = Brushes.Black;

				TachoPlus.Infringements.WeekRestInWeek weekrest = Rules.LawInterpreter.WeekRestsInWeeks[actualLine];
				// A week with no rest gets a row of placeholder dashes and a red message in the
				// last column.
				if (weekrest.Rest == null) {
					if ((printing == true) && (pos.Y + nFont.Height) > pageBodyBottom) {
						return true;
					}
					if ((weekrest.Weekdate.AddDays(7) > startDate) && (weekrest.Weekdate < endDate)) {
						s = DradeVik.Resources.TextResources.GetText(3917, "Woche") + " " + TachoPlus.Infringements.LawInterpretation.CalenderWeek(DradeVik.Tplus.Utils.TimeUtils.ToDisplaytime(weekrest.Weekdate)).ToString("00") + " (" + DradeVik.Tplus.Utils.TimeUtils.ToDisplaytime(weekrest.Weekdate).ToString("dd.MM.yyyy") + "): ";
						graph.DrawString(s, nFont, Brushes.Black, pos.X, pos.Y);
						s = "     - -. - -.  - -: - - -        - -. - - -  -: - -";
						graph.DrawString(s, nFont, Brushes.Black, pos.X + wrk1, pos.Y);
						brush = Brushes.Red;
						s = DradeVik.Resources.TextResources.GetText(5116, "keine Wochenruhezeit");
						graph.DrawString(s, nFont, brush, pos.X + 5 + wrk1 + wrk2 + wrk3 + wrk4 + wrk5, pos.Y);
						pos.Y += nFont.Height;
					}
				} else {
					// These rest types count as violations and turn the row red. With showAll off,
					// only red rows are listed.
					switch (weekrest.Rest.itype) {
						case DradeVik.Tplus.Entities.RestTime.RestType.NationalWeeklyRestDayReducedCompensationBefore:
						case DradeVik.Tplus.Entities.RestTime.RestType.WeeklyRestDayReducedCompensationBeforeBlock:
						case DradeVik.Tplus.Entities.RestTime.RestType.WeeklyRestDayReducedCompensationBeforeSuccessorHoliday:
						case DradeVik.Tplus.Entities.RestTime.RestType.OrdinaryWeeklyRestDayNotCompensatedBeforeSingle:
						case DradeVik.Tplus.Entities.RestTime.RestType.OrdinaryWeeklyRestDayNotCompensatedBeforeBlock:
						case DradeVik.Tplus.Entities.RestTime.RestType.WeeklyRestDayReducedCompensationLastWeek:
						case DradeVik.Tplus.Entities.RestTime.RestType.WeeklyRestDayReducedCompensationLastTwoWeek:
						case DradeVik.Tplus.Entities.RestTime.RestType.OrdinaryWeeklyRestDayCompensatedLastWeek:
							brush = Brushes.Red;
							break;
					}

					if ((showAll == true) || (brush == Brushes.Red)) {
						if ((printing == true) && (pos.Y + nFont.Height) > pageBodyBottom) {
							return true;
						}

						// Only weeks overlapping startDate up to endDate are drawn, where a week
						// covers Weekdate plus 7 days. Entries outside that range still advance
						// actualLine.
						if ((weekrest.Weekdate.AddDays(7) > startDate) && (weekrest.Weekdate < endDate)) {

							s = DradeVik.Resources.TextResources.GetText(3917, "Woche") + " " + TachoPlus.Infringements.LawInterpretation.CalenderWeek(DradeVik.Tplus.Utils.TimeUtils.ToDisplaytime(weekrest.Weekdate)).ToString("00") + " (" + DradeVik.Tplus.Utils.TimeUtils.ToDisplaytime(weekrest.Weekdate).ToString("dd.MM.yyyy") + "): ";
							graph.DrawString(s, nFont, Brushes.Black, pos.X, pos.Y);
							// A start year below 1900 is shown as a text resource instead of a
							// date.
							if (weekrest.Rest.Start.Year < 1900)
								s = DradeVik.Resources.TextResources.GetText(77, "Anfang");
							else
								s = DradeVik.Tplus.Utils.TimeUtils.ToDisplaytime(weekrest.Rest.Start).ToString("ddd dd.MM. HH:mm");
							graph.DrawString(s, nFont, Brushes.Black, pos.X + wrk1, pos.Y);

							s = "-  " + DradeVik.Tplus.Utils.TimeUtils.ToDisplaytime(weekrest.Rest.End).ToString("ddd dd.MM. HH:mm");
							graph.DrawString(s, nFont, Brushes.Black, pos.X + wrk1 + wrk2, pos.Y);

							s = DradeVik.Resources.TextResources.GetText(165, "Dauer") + ":";
							graph.DrawString(s, nFont, brush, pos.X + wrk1 + wrk2 + wrk3, pos.Y);
							// Durations of 1000 h or more show a text instead of a number. The
							// value is right-aligned so that it ends at the right edge of the
							// duration column.
							if (weekrest.Rest.TotalDuration.TotalHours >= 1000) {
								s = DradeVik.Resources.TextResources.GetText(8242, "gross");
							} else {
								s = DradeVik.Tplus.Utils.TplusConverter.FormatTimeSpan(weekrest.Rest.TotalDuration, false);
							}
							graph.DrawString(s, nFont, brush, pos.X + wrk1 + wrk2 + wrk3 + wrk4 + wrk5 - graph.MeasureString(s, nFont).Width, pos.Y);

							s = TachoPlus.Infringements.WeekRestTimeCalculation.WeekRestTimeText(weekrest.Rest, Rules.LawSettings, Rules.WeeklyRests, Rules._driver_is_selfdriver, TimeZoneInfo, true);
							// A rest of 90 h or more replaces the comment with a fixed text and
							// resets the colour to black.
							if (weekrest.Rest.TotalDuration.TotalHours >= 90) {
								brush = Brushes.Black;
								s = DradeVik.Resources.TextResources.GetText(9201, "Durchgehende Ruhezeit");
							}
							// A red entry sharing its week with the next or previous entry gets an
							// extra note when that neighbour is a reduced 24 h or 45 h weekly
							// rest.
							if (brush == Brushes.Red && (actualLine + 1) < Rules.LawInterpreter.WeekRestsInWeeks.Count) {
								var nextRestInWeek = Rules.LawInterpreter.WeekRestsInWeeks[actualLine + 1];
								if (nextRestInWeek.Weekdate == weekrest.Weekdate) {
									switch (nextRestInWeek.Rest.itype) {
										case DradeVik.Tplus.Entities.RestTime.RestType.WeeklyRestTimeReduced24:
										case DradeVik.Tplus.Entities.RestTime.RestType.WeeklyRestTimeReduced45:
											s += ", " + DradeVik.Resources.TextResources.GetText(8243, "mehr als 6 Tage ohne WRZ.");
											break;
									}
								}
							}
							if (brush == Brushes.Red && actualLine > 0) {
								var prevRestInWeek = Rules.LawInterpreter.WeekRestsInWeeks[actualLine - 1];
								if (prevRestInWeek.Weekdate == weekrest.Weekdate) {
									switch (prevRestInWeek.Rest.itype) {
										case DradeVik.Tplus.Entities.RestTime.RestType.WeeklyRestTimeReduced24:
										case DradeVik.Tplus.Entities.RestTime.RestType.WeeklyRestTimeReduced45:
											s += ", " + DradeVik.Resources.TextResources.GetText(8243, "mehr als 6 Tage ohne WRZ.");
											break;
									}
								}
							}
							graph.DrawString(s, nFont, brush, pos.X + 5 + wrk1 + wrk2 + wrk3 + wrk4 + wrk5, pos.Y);
							pos.Y += nFont.Height;
						}
					}
				}
				// actualLine advances for every entry, whether drawn or filtered out, so a resumed
				// call continues after the last entry examined.
				actualLine++;
			}

			pos.Y += 10;
			return false;
		}

		/// <summary>
		/// Draws one bar per driver period of the day and returns the sorted collection. It returns
		/// null when Rules is null or there are no periods.
		/// </summary>
		internal DradeVik.Tplus.Entities.Collections.PeriodActivityCollection DriversGraph(PGraphics Zf, DateTime day, GaltaFen.DataContract.DayGraphics.ViewModes report, bool printing)
		{
			InitColors(printing);
			if (Rules == null)
				return null;

			int left;
			int right;

			var activities = Rules.DisplayDrivers(day);
			if (activities == null || activities.Count < 1)
				return null;

			activities.Sort();

			for (int n = 0; n < activities.Count; n++) {
				DradeVik.Tplus.Entities.PeriodActivity ev = activities.Get(n, null);

				Brush brush = Brushes.Transparent;
				// Unmarked periods stay transparent and get the warning icon instead of the driver
				// icon.
				if (ev.Marked > 0)
					brush = new SolidBrush(TachoPlus.Properties.MainProperties.GetDriverBackgroundColor(ev.Marked));

				TimeSpan offset = ev.Start - day;
				left = pos.X + (int)(offset.TotalMinutes * pos.Width / (60 * 24));

				offset = ev.End - day;
				right = pos.X + (int)(offset.TotalMinutes * pos.Width / (60 * 24));

				if (left < pos.X)
					left = pos.X;
				if (right > pos.X + pos.Width)
					right = pos.X + pos.Width;

				if ((printing == true) && (TachoPlus.Properties.MainProperties.GSetting.PanePrintView.GetPrintSW(((int)report).ToString(), true) == true))
					Zf.FillRectangle(brush, left, pos.Y + 5, right - left, 20);
				else
					Zf.FillRectangle(brush, left, pos.Y + 5, right - left, 70 * _scaleFactor);
				if (brush != Brushes.Transparent)
					brush.Dispose();

				string s = ev.Name;
				if (s.StartsWith("<"))
					s = "";
				if (ev.KmAnfang > 0) {
					s = s + " Km " + ev.KmAnfang.ToString();
					if (ev.KmEnde > 0)
						s = s + " - Km " + ev.KmEnde.ToString();
				}

				double km = 0;
				// The distance counts only when both readings are positive and the end is larger
				// than the start. Speed is km / drive minutes * 60, so 240 km over 200 min of
				// driving gives 72 km/h. Zero km or zero drive time forces the speed to 0.
				if ((ev.KmAnfang > 0) && (ev.KmEnde > ev.KmAnfang))
					km = ev.KmEnde - (double)ev.KmAnfang;
				TimeSpan time = Rules.DurationUtc(DradeVik.Tplus.Entities.TraficActivity.enumActivity.Drive, ev.StartUtc, ev.EndUtc);
				double tm = time.TotalMinutes;
				double kmh;
				try {
					kmh = km / tm * 60;
				} catch {
					kmh = 0;
				}
				if (km == 0 || tm == 0)
					kmh = 0;

				// Distance and speed are shown only for speeds up to 99 and distances under 1200
				// km.
				if ((kmh >= 0) && (kmh <= 99) && (km < 1200)) {
					if (ev.KmAnfang <= ev.KmEnde)
						s = s + " = " + (ev.KmEnde - ev.KmAnfang).ToString() + " km";
					s = s + "    Ø " + ((int)kmh).ToString() + " km/h";
				}

				// The identification of the driver actuator is appended when one is set.
				if (ev.DriverActuator != null)
					s = string.Format("{0} {1}", s, ev.DriverActuator.IdentificationStr);

				var spot = new TachoPlus.Infringements.PanelSpot(left, pos.Y, s, day);
				_infSpots.Add(spot);

				int maxInfLength = right - left - 20;

				if (DrawStringInLimitedSpace(Zf, s, maxInfLength, nFont, _brushForeGround, left + 20, pos.Y + 5))
					spot.DisplayToolTip = true;

				if (ev.Marked == 0) {
					Zf.DrawImage(Resources.ImageLists.Warning, left + 2, pos.Y + 5, Resources.ImageLists.Warning.Width, Resources.ImageLists.Warning.Height);
					spot.Image = Resources.ImageLists.Warning;
				} else {
					Zf.DrawImage(Resources.ImageLists.Driver, left + 2, pos.Y + 5, Resources.ImageLists.Driver.Width, Resources.ImageLists.Driver.Height);
					spot.Image = Resources.ImageLists.Driver;
				}
			}
			return activities;
		}

		internal void VehiclesList(PGraphics Zf, DradeVik.Tplus.Entities.Collections.EventsCollection events, DradeVik.Tplus.controls.ToggleSpot toggleSpot, bool printing)
		{
			// Uses CardFirst and CardLast as the range for the overload that takes them.
			VehiclesList(Zf, events, CardFirst, CardLast, toggleSpot, printing);
		}
	}
}
