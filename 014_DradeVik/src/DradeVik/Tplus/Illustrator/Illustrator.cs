/*
 * Draws tachograph driver and vehicle data with GDI+ onto a supplied Graphics: report headers, a
 * 24-hour activity bar per day, a weekly table with running totals and balances, speed curves,
 * infringement bands and lines, vehicle and driver summaries, and paged event and correction
 * lists. The public field pos acts as a shared drawing cursor: callers set its X through
 * SetLeftBorder and its Y, Width and Height through SetPos. Row-drawing methods such as Header,
 * DaysGraphic, Week and the lists start at pos.Y and move it down, so the order of calls sets the
 * page layout. Periods, durations, balances and infringements come from the DriverRoules object in
 * Roules, and Settings.GetParam switches whose keys end in the report number decide which parts
 * and columns appear. The weekly table needs WeekInit before repeated Week calls, while EventList
 * and CorrectionsList draw one row per call, chosen by a ref Line index that becomes -1 when the
 * day has no further rows.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Server;
using DradeVik.Tplus.Licenses.LicenceUtils;
using DradeVik.Tplus.Roules;
using DradeVik.Crypto;
using DradeVik.Resources;
using DradeVik.Data;

namespace DradeVik.Tplus.Illustrator
{
	/// <summary>
	/// Fields such as pos, LastBarGraphEvent, the overlap flags, the replaceable foreground brush
	/// and the week balances persist between calls, so what one drawing call leaves behind affects
	/// the next one.
	/// </summary>
	public class Illustrator
	{
		const bool TeamShowSymbols = false;


		/// <summary>
		/// The integer report numbers passed to the drawing methods share values with these
		/// members; for example 5 and 6, which equal VuCorrectionList and VuWeekReport, switch the
		/// detail lists from vehicles to drivers.
		/// </summary>
		public enum ViewModes
		{
			NoInfo        = 0,
			CorrectionList = 1,
			WeekReport = 2,
			DetailEventList = 3,
			CorrectionReport = 4,
      VuCorrectionList = 5,
      VuWeekReport = 6,
      ExpertInfringementReport = 11,
      ExpertInfringementExtendedReport = 12,
      Nothing = 99,
      New = -1
		}


		/// <summary>
		/// Must equal the number of Pictos members (Warning through TeamCoDriver, 42 entries);
		/// InitImageList loads exactly this many images and indexes them 0 to 41.
		/// </summary>
		const int _PICTOSCOUNT = 42;
		/// <summary>
		/// Each member's value is its index in imageList, in the order InitImageList loads the
		/// names. EventList and CorrectionsList also pick icons by raw numbers (1 card, 3 hand, 4
		/// drive, 7 rest, 28 overlap and so on), so reordering or inserting members shifts the
		/// icons those lists show.
		/// </summary>
		public enum Pictos
		{
			Warning,
			Card,
			DiscChart,
			Hand,
			Drive,
			Work,
			Standby,
			Rest,
			VehicleUnit,
			Vehicle,
			VehicleEnd,
			CardEnd,
			PlaceEntry,
			Driver,
			Schiff,
			OutBegin,
			OutEnd,
			Exclude,
			Marked,
			RegisterMidnight,
			RegisterFollow,
			UnregMidnight,
			UnregFollow,
			OutOfScope,
			Ferry_train,
			Driven,
			Team,
			Nodrive,
			TimeOverlap,
			PlusKey,   // Event to attention
			TechnicalFault,
			PlaceEntryA,
			PlaceEntryCH,
			PlaceEntryD,
			PlaceEntryE,
			PlaceEntryPT,
			PlaceEntryPO,
			InfringmentSpeed,
			Scheduler,
			WarningBIG,
			TeamDriver,
			TeamCoDriver
		}


		/// <summary>
		/// Supplies the computed periods, durations, balances, infringements, kilometre readings
		/// and signature state that the methods here lay out.
		/// </summary>
		public Roules.DriverRoules Roules;
		/// <summary>
		/// Drawing cursor and area: X is the left border, Y the current line and moves down as rows
		/// are drawn, Width is the pixel width one day is scaled to, with every time mapped as
		/// minutes since midnight / 1440 * Width.
		/// </summary>
		public Rectangle pos;
		public DateTime CursorAnfang;
		public DateTime CursorEnde;
		/// <summary>
		/// Event from which the currently open bar segment starts; BarGraphEvent draws from its
		/// time to the next event's time and then usually replaces it. DisplayEvents resets it for
		/// each day.
		/// </summary>
		public Event LastBarGraphEvent;

		/// <summary>
		/// nFont is the base 8 pt font for most text; TFont's face and style are reused to build
		/// the larger header, marker and team fonts.
		/// </summary>
		Font nFont = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
		Font uFont = new Font("Microsoft Sans Serif", 8, FontStyle.Underline);
		Font IFont = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
		Font TFont = new Font("Microsoft Sans Serif", 10, FontStyle.Bold);
		Pen _penCursorForeGround = new Pen(Color.Black);
		Pen _penCursorBackGround = new Pen(Color.White);
		Pen _penCursor = new Pen(Color.Magenta);
		/// <summary>
		/// Black brush that EventList puts back into _brushForeGround when it lists a time-overlap
		/// end event.
		/// </summary>
		Brush _lastBrush = new SolidBrush(Color.Black);
		/// <summary>
		/// Not constant: EventList swaps it to the overlap colours, and every method drawing text
		/// with it afterwards uses whatever colour it currently holds.
		/// </summary>
		Brush _brushForeGround = new SolidBrush(Color.Black);
		Brush _brushBackGround = new SolidBrush(Color.LightGray);
		Brush _brushBackGroundSunday = new SolidBrush(Color.Tomato);
		Brush _brushBackGroundSaturday = new SolidBrush(Color.Aquamarine);
		Brush _brushPeriode = new SolidBrush(Color.Plum);
		Brush _brushCursor = new SolidBrush(Color.Magenta);
		Brush _brushBreachBackGround = new SolidBrush(Color.Yellow);
		Brush _brushBreachForeGround = new SolidBrush(Color.Yellow);
		/// <summary>
		/// Alpha 200 lets the hour lines, drawn before the event bars, show through the activity
		/// bars.
		/// </summary>
		Brush _brushWork = new SolidBrush(Color.FromArgb(200, Color.ForestGreen));
		Brush _brushDrive = new SolidBrush(Color.FromArgb(200, Color.Red));
		Brush _brushPause = new SolidBrush(Color.Blue);
		Brush _brushStandby = new SolidBrush(Color.FromArgb(200, Color.Peru));
		Brush _brushOverlapCommon = new SolidBrush(Color.Orange);
		Brush _brushOverlapLimiter = new SolidBrush(Color.Red);
		/// <summary>
		/// Hatched orange brush used for time-overlap bars, ticks and the one-time overlap marker
		/// in BarGraphEvent.
		/// </summary>
		Brush _brushOverlapGraph = new HatchBrush(
			HatchStyle.ForwardDiagonal, Color.Black, Color.Orange);
		/// <summary>
		/// Start time of the overlap that BarGraphEvent currently tracks; _overlapDuration is set
		/// from it when the matching overlap end event arrives.
		/// </summary>
		DateTime _overlapStart = DateTime.MinValue;
		TimeSpan _overlapDuration = TimeSpan.MinValue;
		/// <summary>
		/// Hatched yellow variants used when no-card activity comes from a Vehicle event.
		/// </summary>
		Brush _brushNoCardWork = new HatchBrush(
			HatchStyle.ForwardDiagonal, Color.Yellow, Color.LightGreen);
		Brush _brushNoCardDrive = new HatchBrush(
			HatchStyle.ForwardDiagonal, Color.Yellow, Color.Red);
		Brush _brushNoCardPause = new HatchBrush(
			HatchStyle.ForwardDiagonal, Color.Yellow, Color.Blue);
		Brush _brushNoCardStandby = new HatchBrush(
			HatchStyle.ForwardDiagonal, Color.Yellow, Color.SandyBrown);
		Brush _brushPauseButWork = new SolidBrush(Color.LightGreen);
		Brush _brushDiskWork = new SolidBrush(Color.Green);
		Brush _brushDiskDrive = new SolidBrush(Color.Red);
		Brush _brushDiskPause = new SolidBrush(Color.Blue);
		Brush _brushDiskStandby = new SolidBrush(Color.Brown);
		Brush _brushDiskPeriode = new SolidBrush(Color.Plum);
		Brush _brushWorkSunday = new SolidBrush(Color.LightGreen);
		Brush _brushDriveSunday = new SolidBrush(Color.Tomato);
		Brush _brushPauseSunday = new SolidBrush(Color.Aquamarine);
		Brush _brushStandbySunday = new SolidBrush(Color.LightSalmon);
		/// <summary>
		/// Icons indexed by Pictos value; either passed to the constructor or built by
		/// InitImageList.
		/// </summary>
		public ImageList imageList;
		/// <summary>
		/// Resource names of the icons, in Pictos order, filled by InitImageList.
		/// </summary>
		StringCollection _pictosNames = new StringCollection();
		/// <summary>
		/// Set only by InitImageList; with a caller-supplied image list it stays null, which
		/// InfringementsGraph checks before loading its large warning image.
		/// </summary>
		public System.Resources.ResourceManager _resources;

		/// <summary>
		/// _relScale is both the pixels per relative width unit of the week table and its font size
		/// in points; WeekInit resets it to _relBaseScale and shrinks it when the table is too
		/// wide.
		/// </summary>
		float _relBaseScale = 10F;
		float _relScale = 10F;
		/// <summary>
		/// Relative column widths; a column's pixel width is the value times _relScale, for example
		/// 5 * 10 = 50 px at the base scale.
		/// </summary>
		float _columnRelWidth = 5.0F;
		float _columnRelWidthOdometer = 7.0F;
		float _columnRelWidthDate = 7.0F;
		float _columnRelWidthDateWeek = 10.0F;
		float _columnRelWidthVehicle = 15.0F;
		float _columnRelWidthComment = 15.0F;

		public int NumberOfDays = 7; 


		/// <summary>
		/// Spot collections record where items were drawn together with text, a number or a date:
		/// _ScaleSpots one entry per day row, _iSpots infringement icons, _infSpots overlap,
		/// vehicle, driver and team markers. ClearSpots empties them.
		/// </summary>
		public PanelSpots _ScaleSpots;
		public PanelSpots _iSpots;
		PanelSpots _infSpots;
		/// <summary>
		/// Optional per-day supplement with other work, absence, comments and the weekly target
		/// time; when null the week table shows none of these.
		/// </summary>
		public DriverSupplement.DriverSupplements DSupplement;


		//
		// for cardheader
		//
		public string _cardIdentNb = "";
		public string _cardName = "";
		public string _cardLabel = "";
		public string _VUIdentNb = "";
		public string _VUName = "";
		public string _VULabel = "";
		public string _validationDate;
		public ValidationStates _validationState;
		public string _cardAuthorityKID;
		public string _nationAuthorityKID;
		/// <summary>
		/// Default date range used by the Header, VehiclesList and DriversList overloads that take
		/// no dates.
		/// </summary>
		public DateTime _cardFirst = DateTime.MinValue;
		public DateTime _cardLast = DateTime.MinValue;

		DateTime _lastPeriEnd = DateTime.MinValue;

		/// <summary>
		/// Odometer reading taken from the last start event listed by EventList; the next end event
		/// uses it for the driven distance and then sets it to -1.
		/// </summary>
		long _kmStandFirst;
		/// <summary>
		/// _isOverlapping is true between overlap begin and end events in BarGraphEvent;
		/// _isMarkerSet keeps the overlap marker from being drawn more than once per overlap.
		/// </summary>
		bool _isOverlapping;
		bool _isMarkerSet;

		/// <summary>
		/// Passing no image list makes the main constructor load the icons from the assembly's
		/// resources.
		/// </summary>
		public Illustrator(Roules.DriverRoules roules, PanelSpots sspots, PanelSpots ispots, PanelSpots infspots) : 
			this(roules, null, sspots, ispots , infspots)
		{
		}
		/// <summary>
		/// When imagelist is null the icons are loaded by InitImageList, which also sets
		/// _resources; with a supplied list _resources stays null.
		/// </summary>
		public Illustrator(Roules.DriverRoules roules, ImageList imagelist, PanelSpots sspots, PanelSpots ispots, PanelSpots infspots)
		{
			Roules         = roules;
			_ScaleSpots    = sspots;
			_iSpots        = ispots;
			_infSpots      = infspots;
			imageList      = imagelist;
			if (imageList == null)
			{
				InitImageList();
			}
		}

		/// <summary>
		/// Builds imageList so that index n holds the icon for Pictos value n.
		/// </summary>
		void InitImageList()
		{
			//////////////////////////////////
			// prepare the pictures 
			//////////////////////////////////
			for (int i=0; i<_PICTOSCOUNT; i++)
			{
				// Pads the collection with 42 blank entries first. The Insert calls below run in
				// ascending enum order, so each name lands at its own enum index and the blanks
				// are pushed beyond index 41, past what the loading loop reads.
				_pictosNames.Add("");
			}
			_pictosNames.Insert((int) Pictos.Warning, "img_warning");
			_pictosNames.Insert((int) Pictos.Card, "img_card");
			_pictosNames.Insert((int) Pictos.DiscChart, "img_disc_chart");
			_pictosNames.Insert((int) Pictos.Hand, "img_hand");
			_pictosNames.Insert((int) Pictos.Drive, "img_drive");
			_pictosNames.Insert((int) Pictos.Work, "img_work");
			_pictosNames.Insert((int) Pictos.Standby, "img_standby");
			_pictosNames.Insert((int) Pictos.Rest, "img_rest");
			_pictosNames.Insert((int) Pictos.VehicleUnit, "img_vehicle_unit");
			_pictosNames.Insert((int) Pictos.Vehicle, "img_vehicle");
			_pictosNames.Insert((int) Pictos.VehicleEnd, "img_vehicle_end");
			_pictosNames.Insert((int) Pictos.CardEnd, "img_card_end");
			_pictosNames.Insert((int) Pictos.PlaceEntry, "img_place");
			_pictosNames.Insert((int) Pictos.Driver, "img_driver");
			_pictosNames.Insert((int) Pictos.Schiff, "img_schiff");
			_pictosNames.Insert((int) Pictos.OutBegin, "img_out_begin");
			_pictosNames.Insert((int) Pictos.OutEnd, "img_out_end");
			_pictosNames.Insert((int) Pictos.Exclude, "img_exclude");
			_pictosNames.Insert((int) Pictos.Marked, "img_marked");
			_pictosNames.Insert((int) Pictos.RegisterMidnight, "img_registerMidnight");
			_pictosNames.Insert((int) Pictos.RegisterFollow, "img_registerFollow");
			_pictosNames.Insert((int) Pictos.UnregMidnight, "img_unregisterMidnight");
			_pictosNames.Insert((int) Pictos.UnregFollow, "img_unregisterFollow");
			_pictosNames.Insert((int) Pictos.OutOfScope, "img_out_of_scope");
			_pictosNames.Insert((int) Pictos.Ferry_train, "img_ferry_train");
			_pictosNames.Insert((int) Pictos.Driven, "img_driven");
			_pictosNames.Insert((int) Pictos.Team, "img_team");
			_pictosNames.Insert((int) Pictos.Nodrive, "img_nodrive");
			_pictosNames.Insert((int) Pictos.TimeOverlap, "img_overlap");
			_pictosNames.Insert((int) Pictos.PlusKey, "img_PlusKey");
			_pictosNames.Insert((int) Pictos.TechnicalFault, "img_fault");
			_pictosNames.Insert((int) Pictos.PlaceEntryA, "img_placeEntryA");
			_pictosNames.Insert((int) Pictos.PlaceEntryCH, "img_placeEntryCH");
			_pictosNames.Insert((int) Pictos.PlaceEntryD, "img_placeEntryD");
			_pictosNames.Insert((int) Pictos.PlaceEntryE, "img_placeEntryE");
			// PlaceEntryPT and PlaceEntryPO use the same image name as PlaceEntryCH.
			_pictosNames.Insert((int) Pictos.PlaceEntryPT, "img_placeEntryCH");
			_pictosNames.Insert((int) Pictos.PlaceEntryPO, "img_placeEntryCH");
			_pictosNames.Insert((int) Pictos.InfringmentSpeed, "img_speed");
			_pictosNames.Insert((int) Pictos.Scheduler, "img_scheduler");
			_pictosNames.Insert((int) Pictos.WarningBIG, "img_warning_large");
			_pictosNames.Insert((int) Pictos.TeamDriver, "img_team_driver");
			_pictosNames.Insert((int) Pictos.TeamCoDriver, "img_team_codriver");

			// Icons are read from the resource set named illustrator_imgs embedded in the
			// executing assembly.
			_resources = new System.Resources.ResourceManager("illustrator_imgs", System.Reflection.Assembly.GetExecutingAssembly());
			imageList = new ImageList();
			Image img = null;
			for (int i=0; i<_PICTOSCOUNT; i++)
			{
				// Each image is appended in order, so the list index equals the Pictos value; the
				// following assignment writes the same image to that index again.
				img = (Image) _resources.GetObject(_pictosNames[i]);
				imageList.Images.Add(img);
				imageList.Images[i] = img;
			}
		}

		/// <summary>
		/// Empties the three spot collections, skipping any that were passed to the constructor as
		/// null; spots otherwise accumulate over repeated drawings.
		/// </summary>
		public void ClearSpots()
		{
			if (_infSpots != null)
			{
				_infSpots.Clear();
			}
			if (_iSpots != null)
			{
				_iSpots.Clear();
			}
			if (_ScaleSpots != null)
			{
				_ScaleSpots.Clear();
			}
		}
		
		public void SetDataSourceInfo(DriversCollection drivers, VehiclesCollection vehicles, ValidationStates validState, DateTime validationDate)
		{
		}

		public void SetLeftBorder(int border)
		{
			pos.X = border;
		}

		/// <summary>
		/// Overloads that omit width or height set them to 0; the day graphs scale every time by
		/// pos.Width, so a width has to be set before drawing them.
		/// </summary>
		public void SetPos(int vPos, int width, int height)
		{
			pos.Y      = vPos;
			pos.Width  = width;
			pos.Height = height;
		}
		public void SetPos(int vPos, int width)
		{
			pos.Y      = vPos;
			pos.Width  = width;
			pos.Height = 0;
		}
		public void SetPos(int vPos)
		{
			pos.Y      = vPos;
			pos.Width  = 0;
			pos.Height = 0;
		}

		/// <summary>
		/// Uses the card's first and last dates as the period shown in the identity line.
		/// </summary>
		public void Header(Graphics Zf, int report, bool validation)
		{
      Header(Zf, report, validation, _cardFirst, _cardLast);
		}

    /// <summary>
    /// Draws the header block at pos: an optional title, an identity line with vehicle unit or card
    /// plus the date range, and a validation line when requested and an identity exists, moving
    /// pos.Y below each part.
    /// </summary>
    public void Header(Graphics Zf, int report, bool validation, DateTime startDate, DateTime endDate)
		{
			String buffer;

			// Each part is switched by a setting whose key ends in the report number, for example
			// showTitle_view2 for report 2; the title text itself comes from title_view plus the
			// number.
			if (Settings.GetParam("showTitle_view" + report, true))
			{
				// Title font: TFont's face at 14 pt, bold and underlined.
				Font iFont = new Font(TFont.Name, 14, TFont.Style | FontStyle.Bold | FontStyle.Underline);
				Zf.DrawString(Settings.GetParam("title_view" + report, ""), iFont, _brushForeGround, pos.X, pos.Y + 2);
				// Advances the cursor by the title height plus 5 px spacing.
				pos.Y += (int)iFont.GetHeight() + 5;
			}

			if (Settings.GetParam("showNameAndCardId_view" + report, true))
			{
				// buffer holds the period text only when a start date is given; with
				// DateTime.MinValue the identity line carries no date range.
				buffer = string.Empty;               
				
				// Die Zeitspanne wurde bereits mit der Karten kompatiblen Zeitzone gesetzt, also gibt es keine Umrechnung mehr
        if(startDate != DateTime.MinValue)
          buffer = TextResources.GetText(1417, "Aktivitäten von {0} bis {1}", startDate.ToShortDateString(), endDate.ToShortDateString()); 

				string text = "";
				// A vehicle unit identity takes precedence over a card identity; with neither,
				// validation is cleared so no validation line follows.
				if ( (_VULabel != null && _VULabel.Length > 0) || (_VUIdentNb != null && _VUIdentNb.Length > 0) )
				{
					Zf.DrawString(TextResources.GetText(63, "Fahrzeugeinheit:"), TFont, _brushForeGround, pos.X, pos.Y+2);
					// A non-empty label replaces the name and identity number in the identity
					// text.
					if (_VULabel != null && _VULabel.Length > 0)
						text = string.Format("{0} ({1})", _VULabel, buffer);
					else
						text = string.Format("{0} ({1}) {2}", _VUName, _VUIdentNb, buffer);
				}
				else if ( _cardIdentNb != null && _cardIdentNb.Length > 0)
				{
					Zf.DrawString(TextResources.GetText(65, "Fahrerkarte:"), TFont, _brushForeGround, pos.X, pos.Y+2);
					if (_cardLabel != null && _cardLabel != string.Empty)
						text = string.Format("{0} ({1})", _cardLabel, buffer);
					else
						text = string.Format("{0} ({1}) {2}", _cardName, _cardIdentNb, buffer);
				}
				else
				{
					validation = false;
				}
				// The identity text starts 130 px right of the caption, the same column the
				// validation text uses.
				Zf.DrawString(text, TFont, _brushForeGround, pos.X + 130, pos.Y+2);
				pos.Y += (int) TFont.GetHeight();

				if (validation)
				{
					Zf.DrawString(TextResources.GetText(67, "Validierung:"), TFont, _brushForeGround, pos.X, pos.Y+2);
					// The message is chosen from Roules.SiganturFailure; the default branch prints
					// the name of the separate _validationState field.
					switch (Roules.SiganturFailure)
					{
						case ValidationStates.NotVerified :
							buffer = TextResources.GetText(1418, "Nicht geprüft");
							break;
						case ValidationStates.NoPublicKey :
							buffer = TextResources.GetText(1419, "Nicht geprüft, kein öffentlicher Schlüssel zu Zertifikat vorhanden");
							break;
						case ValidationStates.NotSupported :
							buffer = TextResources.GetText(1420, "Nicht geprüft, Zertifikattyp nicht unterstützt");
							break;
						case ValidationStates.PublicKeyImportFailed :
						case ValidationStates.PublicKeyDescriptionNotExport :
							buffer = TextResources.GetText(1421, "Nicht geprüft, Zertifikat oder Schlüssel ungültig");
							break;
						case ValidationStates.Elapsed :
							buffer = TextResources.GetText(1422, "Nicht geprüft, Gültigkeitsdauer des Zertifikats abgelaufen");
							break;
						case ValidationStates.DataVerifyFailed :
							buffer = TextResources.GetText(73, "Fehler in Daten oder Signatur");
							break;
						case ValidationStates.SignatureOk :
						case ValidationStates.Valid :
							if (_validationDate != "")
							{
								buffer = TextResources.GetText(1423, "Daten gültig, Signatur geprüft am {0}", _validationDate);
							}
							else
							{
								buffer = TextResources.GetText(2754, "Signaturprüfung: kein Fehler.");
							}
							break;
						default :
							buffer = _validationState.ToString();
							break;
					}


					// Relies on the order of ValidationStates: any state numerically below
					// SignatureOk counts as a failure and is drawn in red on a yellow box sized to
					// the measured text.
					if ((int) Roules.SiganturFailure < (int) ValidationStates.SignatureOk)
					{
						Zf.FillRectangle(Brushes.Yellow, pos.X + 129, pos.Y+2, 
							TextRenderer.MeasureText(buffer, TFont).Width + 4, nFont.GetHeight()+2);
						Zf.DrawString(buffer, TFont, Brushes.Red, pos.X + 130, pos.Y+2);
					}
					else
					{
						Zf.DrawString(buffer, TFont, _brushForeGround, (pos.X + 130), pos.Y+2);
					}
					pos.Y += (int)TFont.GetHeight();
				}
				// 5 px gap after the identity block.
				pos.Y += 5;
			}
		}

		/// <summary>
		/// Draws one day: a header line with weekday, date, the drive period and its drive time,
		/// the day's drive, work, standby and combined time, and a signature warning; then an
		/// optional vehicle or driver strip; then the 24-hour scale with period and cursor bars,
		/// event bars and overlays. Times from day to the next midnight map linearly onto
		/// pos.Width, and pos.Y ends on the closing rule.
		/// </summary>
		public void DaysGraphic(Graphics graph, DateTime day, DateTime _cAnfang, DateTime _cEnde, int report, bool printing, EventsCollection events)
		{
			///////////////////////////////
			// Fiirst a Header in the line 
			///////////////////////////////
			int Line = pos.Y;
			// Top rule of the day header.
			graph.DrawLine(Pens.Black, pos.Location.X, Line, pos.Right, Line);
			Line++;

			// The header text repeats every 1050 px across wide areas and stops 200 px before the
			// right edge; for a width of 2400 it is drawn at x = 0, 1050 and 2100. When printing
			// only the first copy is drawn.
			for (int x=0; x<pos.Size.Width-200; x += 1050)
			{
				Brush brush = _brushForeGround;
				// Weekday name and date are blue on Saturday and red on Sunday.
				if (day.DayOfWeek == DayOfWeek.Saturday)
				{
					brush = Brushes.Blue;
				}
				if (day.DayOfWeek == DayOfWeek.Sunday)
				{
					brush = Brushes.Red;
				}
        graph.DrawString(day.ToString("dddd") + " " + day.ToShortDateString(), nFont, brush, pos.Location.X+x, Line);
        ////////////////////////////////////////////
				// Details 
				TraficActivityCollection periodActivities = Roules.DaysDrivePeriods(day);
				// If the day's first drive period began on the previous day and another one
				// exists, the second is reported, so the line shows the period that starts on this
				// day.
				TraficActivity periodActivity = null;

				if (periodActivities.Count > 0)
				{
					periodActivity = periodActivities.Get(0);
					if (periodActivities.Count > 1 && periodActivity.Start < day)
					{
						periodActivity = periodActivities.Get(1);
					}

          // LP text with the period's start and end as weekday and time.
          graph.DrawString(TextResources.GetText(1669,"LP:") + string.Format(" {0:ddd HH:mm} - {1:ddd HH:mm}", periodActivity.Start, 
  				  periodActivity.End), nFont, _brushForeGround, 110+pos.Location.X+x, Line);

          graph.DrawImage(imageList.Images[(int) Pictos.Drive],pos.X+x+255, pos.Location.Y+1, 12, 12); 
	  			// Drive time inside that period, as computed by Roules, shown next to the drive
	  			// icon.
	  			graph.DrawString(TextResources.GetText(86,"P ") + DriverRoules.FormatTimeSpan(Roules.Duration(TraficActivity.enumActivity.Drive,periodActivity.Start,  periodActivity.End)), 
            nFont, _brushForeGround, 268+pos.Location.X+x, Line);
				} 
				// The figures from here on cover the calendar day from midnight to the next
				// midnight, independent of the period.
				TimeSpan durationDrive = Roules.Duration(TraficActivity.enumActivity.Drive, day, day.AddDays(1));
				if (durationDrive > TimeSpan.Zero)
				{
					graph.DrawImage(imageList.Images[(int) Pictos.Drive],pos.X+x+325, pos.Location.Y+1, 12, 12); 
          graph.DrawString( DriverRoules.FormatTimeSpan(durationDrive), 
            nFont, _brushForeGround, 340+pos.Location.X+x, Line);
				}

				TimeSpan durationStandby = Roules.Duration(TraficActivity.enumActivity.Standby, day, day.AddDays(1));
				TimeSpan durationWork    = Roules.Duration(TraficActivity.enumActivity.Work, day, day.AddDays(1));
				//////////////////////////////////////
				// Zeiten von Fahren und Arbeiten zusammenfgen

				if (durationWork > TimeSpan.Zero)
				{
					graph.DrawImage(imageList.Images[(int) Pictos.Work],pos.X+x+385, pos.Location.Y+1, 12, 12); 
	  				graph.DrawString(DriverRoules.FormatTimeSpan(durationWork), 
            nFont, _brushForeGround, 400+pos.Location.X+x, Line);
				}
				if (durationStandby > TimeSpan.Zero)
				{
					graph.DrawImage(imageList.Images[(int) Pictos.Standby],pos.X+445, pos.Location.Y+1, 12, 12); 
	  				graph.DrawString(DriverRoules.FormatTimeSpan(durationStandby), 
            nFont, _brushForeGround, 460+pos.Location.X+x, Line);
				}

				// Sum of drive, work and standby, shown only when non-zero.
				if ( (durationDrive + durationWork + durationStandby) > TimeSpan.Zero)
				{
  				graph.DrawString(TextResources.GetText(88,"AZg: ") + 
			  		DriverRoules.FormatTimeSpan(durationDrive + durationWork + durationStandby), 
            nFont, _brushForeGround, 490+pos.Location.X+x, Line);
				}


				// A signature-failure banner appears on each day that overlaps the range from
				// firstSigFail to lastSigFail, and only while the signature state is below
				// SignatureOk; both dates are shown as the first 16 characters of their default
				// string form.
				if (Roules.SiganturFailure < ValidationStates.SignatureOk && (day.AddHours(24) >= Roules.firstSigFail && day <= Roules.lastSigFail))
				{
					string text = TextResources.GetText(2743,"Signaturfehler im Bereich von {0} bis {1}", Roules.firstSigFail.ToString().Substring(0, 16), Roules.lastSigFail.ToString().Substring(0, 16)) ;
					graph.FillRectangle(Brushes.Yellow, 560+pos.Location.X+x, Line, TextRenderer.MeasureText(text, nFont).Width+4, nFont.GetHeight()+2);
					graph.DrawString(text, nFont, Brushes.Red, (560+4)+pos.Location.X+x, Line);
				}

				// Printing draws a single header copy.
				if (printing)
				{
					break;
				}
			}
			///////////////
			///////////////
			Line += (int)nFont.GetHeight() + 1;

			// pos.Y moves below the header before the optional strip and the scale.
			pos.Y = Line;
			// Header lower line
			graph.DrawLine(Pens.Black, pos.Location.X, Line, pos.Right, Line);

			// Optional strip above the scale: reports 5 and 6 show driver bars, all others vehicle
			// bars; it adds 5 px before and 15 px after, and Line follows pos.Y.
			if (Settings.GetParam("vehicleWithKilometers_view" + report, false))
			{
				pos.Y+=5;
				if(report == 5 || report ==6)
					DriversGraph(graph, day, report, printing);
				else
					VehiclesGraph(graph, day, report, printing);
				pos.Y+=15;
				Line = pos.Y;
			}

			// Records the Y of this day's scale row with its date, so a position can be mapped
			// back to the day.
			_ScaleSpots.Add(new PanelSpot(0, Line, 0, day));

			////////////////////////////////////////////
			//  *** Graphic for a specially DAY ***
			////////////////////////////////////////////
			int hourMarkCount = 24;
			// Pixels per hour; for a width of 960 each hour is 40 px.
			double hourMarkSize = (double) pos.Size.Width / hourMarkCount; 

			// With 600 px or more only every second minute tick is long, otherwise every tick is
			// long.
			int hourMarkBlocksCount = 1;

			if (pos.Width >= 600)
			{
				hourMarkBlocksCount = 2;
			}
			// Tick count grows with width: below 576 px there are 48 ticks (every 30 minutes); 576
			// gives 96 (15 minutes, 6 px apart); 864 gives 144 (10 minutes, 6 px); 2304 gives 288
			// (5 minutes, 8 px); 11520 gives one tick per minute, 8 px apart.
			int minuteMarkCount = 48;
			if (pos.Width >= 576)
			{
				minuteMarkCount = 96;
			}
			if (pos.Width >= 864)
			{
				minuteMarkCount = 144;
			}
			if (pos.Width >= 2304)
			{
				minuteMarkCount = 288;
			}
			if (pos.Width >= 11520)
			{
				minuteMarkCount = 24 * 60;
			}

			// Bold and regular copies of the base font and a 7 pt font for minute labels.
			FontStyle iFStyleBold = nFont.Style | FontStyle.Bold;
			Font iFontBold = new Font(nFont, iFStyleBold);

			Font iFont = new Font(nFont, nFont.Style);
		  Font tfont1 = new Font(nFont.Name, 7);
			////////////////////////////////
			// first the cursor
			////////////////////////////////
			if (_cAnfang > DateTime.MinValue && _cAnfang < day.AddDays(1))
			{
				// White line at the cursor start over the graph area, or at x = 0 when the cursor
				// began before this day.
				int i1;
				if (_cAnfang < day)
				{
					i1 = 0;
				}
				else
				{
					TimeSpan _diff = _cAnfang - day;
					i1 = pos.Location.X + (int)((_diff.TotalMinutes / 1440) * pos.Size.Width);
				}
				graph.DrawLine(Pens.White, i1, Line+1, i1, Line + 1 + 50);
			}
			// Light gray band 55 px below Line and 22 px high, on which the period and cursor bars
			// are drawn.
			graph.FillRectangle(Brushes.LightGray, pos.Location.X, Line + 50 + 5, pos.Size.Width, 22);

			///////////////////////////////
			// after the periods graphic
			///////////////////////////////
			int i = 0;
			int j;

			// Drive periods are drawn in plum only when the first event exists and is not a
			// Vehicle event, so vehicle-unit data shows no period bar.
			if (events.GetEvent(0) != null && events.GetEvent(0).EventType != EventTypes.Vehicle)
			{
				TraficActivityCollection periodActivities = Roules.DisplayDrivePeriods(day);
				foreach (TraficActivity periodActivity in periodActivities)
				{
					TimeSpan _diff = periodActivity.Start - day;
					// Times become x positions as minutes since midnight / 1440 * width; 06:00 on
					// a 960 px area lands 240 px right of pos.X.
					i = pos.Location.X + (int)((_diff.TotalMinutes / 1440) * pos.Size.Width);
					_diff = periodActivity.End - day;
					j = pos.Location.X + (int)((_diff.TotalMinutes / 1440) * pos.Size.Width);
					graph.FillRectangle(Brushes.Plum, i, Line + 50 + 5, j - i, 22);
				}
			}

			// The cursor range is clamped to the day: a start before midnight snaps to the left
			// edge and an end after the next midnight to the right edge; nothing is drawn when
			// printing or when the range is empty.
			if (_cAnfang > DateTime.MinValue && _cAnfang < day.AddDays(1) && !printing)
			{
				if (_cAnfang < day)
				{
					i = pos.Location.X;
				}
				else
				{
					TimeSpan _diff = _cAnfang - day;
					i = pos.Location.X + (int)((_diff.TotalMinutes / 1440) * pos.Size.Width);
				}

				if (_cEnde > day.AddDays(1))
				{
					j = pos.Size.Width + pos.Location.X;
				}
				else
				{
					TimeSpan _diff = _cEnde - day;
					j = pos.Location.X + (int)((_diff.TotalMinutes / 1440) * pos.Size.Width);
				}

				if (j > i)
				{
					graph.FillRectangle(Brushes.Magenta, i, Line + 50 + 5, j - i, 16);
				}
			}

			// Scale lines start 4 px below the header rule.
			Line += 4;

			// 25 hour lines, 0 to 24 inclusive; labels move left 4 px for one digit and 8 px for
			// two so they sit roughly centred on the line.
			for (int h=0; h<=hourMarkCount; h++)
			{
				if (hourMarkBlocksCount == 5)
				{
					iFont = iFontBold;
				}
				else
				{
					iFont = nFont;
				}
				graph.DrawLine(Pens.Black, (int)(pos.Location.X+h*hourMarkSize), Line + 1, 
					(int)(pos.Location.X+h*hourMarkSize), Line + 50 + 4);

				if (h < 10)
				{
          graph.DrawString(h.ToString(), iFont, _brushForeGround, (int)(pos.Location.X+h*hourMarkSize)-4, Line + 50 + 4);
				}
				else
				{
          graph.DrawString(h.ToString(), iFont, _brushForeGround, (int)(pos.Location.X+h*hourMarkSize)-8, Line + 50 + 4);
				}
			}

			int minuteMarkSize;
			// hourMarkSize is reused as the spacing between minute ticks.
			hourMarkSize = (double) pos.Size.Width / minuteMarkCount;
			iFont = nFont;
			for (int h=0; h<=minuteMarkCount; h++)
			{
				// Long ticks reach 6 px below the bar area, short ones 2 px; with 96 ticks and
				// hourMarkBlocksCount 2 every 30-minute tick is long.
				if (h % hourMarkBlocksCount == 0)
				{
					minuteMarkSize = 6;
				}
				else
				{
					minuteMarkSize = 2;
				}

				graph.DrawLine(Pens.Black, (int)(pos.Location.X+h*hourMarkSize), Line + 1 +20, 
					(int)(pos.Location.X+h*hourMarkSize), Line + 50 + minuteMarkSize);

				// Minutes are labelled only at one tick per minute: every tenth tick except full
				// hours, giving 10, 20, 30, 40 and 50.
				if (minuteMarkCount == 1440)
				{
					if (h % 10 == 0 && h % 60 != 0)
					{
						graph.DrawString((h % 60).ToString(), tfont1, _brushForeGround, (int)(pos.Location.X+h*hourMarkSize)-5, Line + 50 + 5);
					}
				}
			}
			// The overlays below draw relative to pos.Y, 10 px lower than the scale line.
			pos.Y += 10;

			// Overlays on top of the scale in this order: event bars, out-of-scope boxes, overlap
			// marks, then the optional infringement strip; each receives pos as a copy.
			DisplayEvents(graph, events, pos, day, report);
			DisplayOutOfScope(graph, pos, day, report);
			DisplayTimeOverlaps(graph, pos, day);
			if (Settings.GetParam("showInfringementGraphs_view" + report, false))
			{
				InfringementsGraph(graph, pos, day, _iSpots);
			}
			// The scheduler icon marks the last data time when it falls on this day; its x and y
			// are written back into the scheduler's spot.
			if (Roules.scheduler.lastDataTime.Date == day)
			{
				int xScheduler = (int) pos.X + (int) (((TimeSpan) (Roules.scheduler.lastDataTime - day)).TotalMinutes
					/ 1440 * pos.Width);
				graph.DrawImage(imageList.Images[(int) Pictos.Scheduler], xScheduler-6, pos.Y + 15);
				Roules.scheduler.spot.X = xScheduler;
				Roules.scheduler.spot.Y = pos.Y + 15;
			}

			// Redraws the cursor start in magenta over the event bars; i still holds the cursor x
			// computed in the cursor-range block, whose condition includes this one.
			if (_cAnfang >= day && _cAnfang < day.AddDays(1) && !printing)
			{
				graph.DrawLine(Pens.Magenta, i, Line+1, i, Line + 1 + 50);
			}

			// 4.5-hour periods: a 4 px bar 70 px below Line with short end ticks, red for drive
			// periods and blue otherwise.
			TraficActivityCollection periodActivities4_5 = Roules.DaysFourAndAHalfPeriods(day);
			int h1 = Line + 1 + 69;

			foreach (TraficActivity periodActivity in periodActivities4_5)
			{
				int i1 = pos.Location.X + (int)((periodActivity.Start - day).TotalMinutes / 1440 * pos.Size.Width);
				int i2 = pos.Location.X + (int)((periodActivity.End - day).TotalMinutes / 1440 * pos.Size.Width);

				if (periodActivity.Activity == TraficActivity.enumActivity.Drive)
				{
					graph.FillRectangle(new SolidBrush(Color.Red), i1, h1, i2 - i1, 4);
					graph.DrawLine(new Pen(Color.Red), i1, h1, i1, h1 - 4);
					graph.DrawLine(new Pen(Color.Red), i2 - 1, h1, i2 - 1, h1 - 4);
				}
				else
				{
					graph.FillRectangle(new SolidBrush(Color.Blue), i1, h1, i2 - i1, 4);
					graph.DrawLine(new Pen(Color.Blue), i1, h1, i1, h1 - 4);
					graph.DrawLine(new Pen(Color.Blue), i2 - 1, h1, i2 - 1, h1 - 4);
				}
			}

			// Closes the day with two rules one text line apart and leaves pos.Y on the lower
			// rule.
			Line += 50;

			graph.DrawLine(Pens.Black, pos.Location.X, Line, pos.Right, Line);
			Line += (int)nFont.GetHeight() + 1 + 10;
			graph.DrawLine(Pens.Black, pos.Location.X, Line, pos.Right, Line);
			pos.Y = Line;
		}

		/// <summary>
		/// Boxes labelled OUT for out-of-scope periods, 10 px high just above the bar baseline at
		/// pos.Y + 45; switched by OutOfScope_view plus the report number.
		/// </summary>
		public void DisplayOutOfScope(Graphics Zf, Rectangle pos, DateTime dayU, int report)
		{
			if (!Settings.GetParam("OutOfScope_view" + report, true))
				return;
			
			// The day is converted to local time and cut to its date before asking Roules for
			// periods and computing x offsets from it.
			DateTime dDay = dayU.ToLocalTime().Date;
			TraficActivityCollection periodActivities = Roules.DaysOutOfScopePeriods(dDay);
			int i1,i2;
			int height = 10;
			Brush brushBackGround = Brushes.LightGray;
			Font  brushFont = new Font(TFont.Name, 6, TFont.Style | FontStyle.Bold);

			foreach (TraficActivity periodActivity in periodActivities)
			{
				i1 = pos.Location.X + (int)((periodActivity.Start - dDay).TotalMinutes / 1440 * pos.Size.Width);
				i2 = pos.Location.X + (int)((periodActivity.End - dDay).TotalMinutes / 1440 * pos.Size.Width);
				
				Zf.FillRectangle(brushBackGround, i1, pos.Location.Y + 45 - height, i2 - i1, height);
				Zf.DrawString("OUT", brushFont, _brushForeGround, i1+1, pos.Location.Y + 45 - height);
			}
		}

		/// <summary>
		/// Team-drive periods as hatched boxes above the bar baseline; TeamDriver periods get an
		/// icon and the word Team, replaced by T when wider than the box. Each box adds an info
		/// spot at its left edge, and the font and brush made here are disposed at the end.
		/// </summary>
		public void DisplayTeamDrive(Graphics zf, Rectangle pos, DateTime dDay)
		{
			dDay = dDay.ToLocalTime().Date;
			TraficActivityCollection periodActivities = Roules.DaysTeamDrive(dDay);
			int i1,i2;
			int height = 10;
			Brush brushBackGround = new HatchBrush(
				HatchStyle.BackwardDiagonal, Color.White,Color.LightGray);
			Font  brushFont = new Font("Verdana", 7, FontStyle.Bold);

			foreach (TraficActivity periodActivity in periodActivities)
			{
				string text;
				i1 = pos.Location.X + (int)((periodActivity.Start - dDay).TotalMinutes / 1440 * pos.Size.Width);
				i2 = pos.Location.X + (int)((periodActivity.End - dDay).TotalMinutes / 1440 * pos.Size.Width);

				zf.FillRectangle(brushBackGround, i1, pos.Location.Y + 45 - height, i2 - i1, height);
				text = "";
				if (periodActivity.Activity == TraficActivity.enumActivity.TeamDriver)
				{
				  zf.DrawImage(imageList.Images[(int) Pictos.TeamDriver], i1, pos.Location.Y + 29);
					text = TextResources.GetText(2724, "Team");
				}
				// Measures the label against the box width i2 - i1.
				if (TextRenderer.MeasureText(zf, text, brushFont).Width > i2-i1)
				{
					zf.DrawString("T", brushFont, _brushForeGround, (i1+15), pos.Location.Y + 43 - height);
				}
				else
				{
					zf.DrawString(text, brushFont, _brushForeGround, (i1+15), pos.Location.Y + 43 - height);
				}
				_infSpots.Add(new PanelSpot(i1, pos.Y + 29, text, periodActivity.Start));
			}
			brushFont.Dispose();
			brushBackGround.Dispose();
		}

		/// <summary>
		/// Overlap marks at each start time: the overlap icon centred on it, a 4.5 px white strip
		/// and a bold exclamation mark drawn over the strip.
		/// </summary>
		public void DisplayTimeOverlaps(Graphics Zf, Rectangle pos, DateTime dayU)
		{
			DateTime dDay = dayU.ToLocalTime().Date;
			TraficActivityCollection periodActivities = Roules.DaysTimeOverlapMarks(dDay);
			int i1;
			Font  brushFont = new Font(TFont.Name, 10, FontStyle.Bold);

			foreach (TraficActivity periodActivity in periodActivities)
			{
				i1 = pos.Location.X + (int)((periodActivity.Start - dDay).TotalMinutes / 1440 * pos.Size.Width);
				Zf.DrawImage(imageList.Images[(int)Pictos.TimeOverlap], i1 - 8, pos.Location.Y);
				Zf.FillRectangle(Brushes.White, i1 , pos.Location.Y, 4.5F, 10);
				Zf.DrawString("!", brushFont, _brushForeGround, i1 - 2.5F, pos.Location.Y - 4);
			}
			brushFont.Dispose();
		}

		/// <summary>
		/// Counts day blocks drawn on the current page; 0 means the next block starts a page and
		/// draws column titles first.
		/// </summary>
		int _weeksLine = -1;
		/// <summary>
		/// _weeksDay is the next day to draw and _weeksEndDate the last; Week walks from one to the
		/// other across calls.
		/// </summary>
		protected DateTime _weeksDay = DateTime.MinValue;
		protected DateTime _weeksEndDate = DateTime.MinValue;

		/// <summary>
		/// Running values of the week table: hours of the current week for the legal overtime
		/// balance, the legal balance, the internal overtime balance and the holiday balance.
		/// </summary>
		protected TimeSpan _weeksTime = TimeSpan.Zero;
		public TimeSpan  _weekSaldoLaw = TimeSpan.Zero;
		protected TimeSpan _saldoIntern = TimeSpan.Zero;
		protected TimeSpan _saldoLaw = TimeSpan.Zero;
		protected TimeSpan _balanceHoliday = TimeSpan.Zero;

        
		/// <summary>
		/// Prepares the week table and returns its width in pixels. With resize set and a table
		/// wider than pos.Width, _relScale shrinks proportionally and the layout is rebuilt; a 1500
		/// px table on 1200 px turns scale 10 into 8. InitColumn advances x even for columns that
		/// do not fit, so the first width is that of the full table. A real start day sets the
		/// range and, with week totals on, widens it to whole Monday-to-Sunday weeks.
		/// </summary>
		public int WeekInit(DateTime day, DateTime endDate, int report, bool resize)
		{
			// Prepare _columnWidth
			_relScale       = _relBaseScale;
			_weeksLine = 0;
			_lastPeriEnd    = DateTime.MinValue;

			int w = InitColumns(report);

			if (resize && w > pos.Width)
			{
				_relScale *= pos.Width;
				_relScale /= w;
				w = InitColumns(report);
			}

			if (day > DateTime.MinValue)
			{
				_weeksDay    = day;
				_weeksEndDate = endDate;

				if (Settings.GetParam("weekTotal_view" + report, true))
				{
					///////////////////////////////////////////
					// set start- and endday to beginning or end of the week
					while (_weeksDay.DayOfWeek != DayOfWeek.Monday)
					{
						_weeksDay = _weeksDay.AddDays(-1);
					}
					while (_weeksEndDate.DayOfWeek != DayOfWeek.Sunday)
					{
						_weeksEndDate = _weeksEndDate.AddDays(1);
					}
					// Day-level balances start from the stored week-level values and the weekly
					// legal time restarts at zero.
					Roules._saldoInternToDay = Roules._saldoInternToWeek;
					Roules._balanceHolidayToDay = Roules._balanceHolidayToWeek;

					Roules._weekLaw = TimeSpan.Zero;
				}
			}

			// Starting balances are only taken over for columns that are shown.
			WeekColumn wc = _weekColumns[(int) WeekCol.balanceHoliday_view];
			if (wc != null)
			{
				_balanceHoliday = Roules._balanceHolidayToDay;
			}
			wc = _weekColumns[(int) WeekCol.overTimeSaldo_view];
			if (wc != null)
			{
				_saldoIntern = Roules._saldoInternToDay;
			}
			wc = _weekColumns[(int) WeekCol.overTimeSaldoLaw_view];
			if (wc != null)
			{
				_weekSaldoLaw = Roules._saldoLawToWeek;
				_weeksTime = Roules._weekLaw;
			}
			return w;
		}

		/// <summary>
		/// Draws day blocks until the range ends, returning false, or until a block does not fit
		/// above bottom, returning true. On true _weeksDay is not advanced, so the next call starts
		/// with that same day.
		/// </summary>
		public bool Week(Graphics graphObj, int report, int bottom)
		{
			while ( _weeksDay <= _weeksEndDate)
			{
				if (PeriodsStartingOnDay(graphObj, report, bottom))
				{
					return true;
				}
				_weeksDay = _weeksDay.AddDays(1);
			}
			// done
			return false;
		}

		/// <summary>
		/// Draws one day: a row per drive period on the left and a row per vehicle (or driver in
		/// reports 5 and 6) on the right, then optional out-of-scope rows, week total and grand
		/// total. It first checks that the whole block fits above bottom and returns true without
		/// drawing when it does not.
		/// </summary>
		bool PeriodsStartingOnDay(Graphics graphObj, int report, int bottom)
		{
			// Fonts sized by _relScale, so shrinking the scale in WeekInit shrinks the text with
			// the columns.
			Font   iFontW    = new Font(IFont.Name, _relScale);
			Font   BiFontW   = new Font(IFont.Name, _relScale, FontStyle.Bold);
			DateTime day     = _weeksDay;
			DateTime endDate = _weeksEndDate;
			WeekColumn wc;

			///////////////////////////
			// Test Endless
			///////////////////////////
			int Zeile = pos.Y + iFontW.Height;
			///////////////////////////////////
			// Score with additional lines
			///////////////////////////////////
			bool showHeader  = (_weeksLine == 0 || day.DayOfWeek == DayOfWeek.Monday);
			// A week total follows each Sunday when enabled; the grand total follows the last day
			// of the range.
			bool showWeekTot =  day.DayOfWeek == DayOfWeek.Sunday && Settings.GetParam("weekTotal_view" + report, true);
			bool showTotal   = (day == endDate);

			// Adds the heights of the optional lines, each total with 3 px for its rule; with a 16
			// px font, header, week total and grand total add 16 + 19 + 19 = 54 px.
			Zeile += (showHeader ? iFontW.Height : 0)
				+ (showWeekTot ? iFontW.Height + 3 : 0)
				+ (showTotal ? iFontW.Height + 3 : 0);

			// Not enough room: _weeksLine 0 makes the next page begin with column titles.
			if (Zeile > bottom)
			{
				_weeksLine = 0;
				return true;
			}

			//////////////////////////////////
			// prepare the data and check the count of lines
			//////////////////////////////////
			TraficActivityCollection periodActivities = Roules.DaysDrivePeriods(day);
			// Right-hand detail list: drivers for reports 5 and 6, vehicles otherwise, or empty
			// when vehicle detail is switched off.
			PeriodActivityCollection vehicles;
			if (Settings.GetParam(string.Format("showVehicleDetail_view{0}", report), true))
			{
				if(report == 6 || report == 5)
				{
					vehicles = Roules.DisplayDrivers(day);
				}
				else
				{
					vehicles = Roules.DisplayVehicles(day);
				}
			}
			else
			{
				vehicles = new PeriodActivityCollection();
			}

			// The block is as tall as the longer of the two lists.
			Zeile += Math.Max(periodActivities.Count, vehicles.Count) * iFontW.Height;
			if (Zeile > bottom)
			{
				_weeksLine = 0;
				return true;
			}

			// Report 6 prints a warning above the first block of a page when the range extends
			// past the last VU event; the wording depends on whether this day is still before that
			// event.
			if (_weeksLine == 0 && report == 6 && _weeksEndDate > Roules.LastVuEvent)
			{
				if (day < Roules.LastVuEvent)
				{
					graphObj.DrawString(TextResources.GetText(1424, "Die Angaben nach dem {0} sind nur Richtwerte, für zuverlässige Werte müssen die Daten der Fahrzeugeinheit nachgeladen werden", Roules.LastVuEvent.ToShortDateString()),
						iFontW, Brushes.Red, pos.Location.X, pos.Location.Y);
				}
				else
				{
					graphObj.DrawString(TextResources.GetText(1425, "Die Angaben sind nur Richtwerte, für zuverlässige Werte müssen die Daten der Fahrzeugeinheit geladen werden"),
						iFontW, Brushes.Red, pos.Location.X, pos.Location.Y);
				}
				pos.Y += iFontW.Height;
			}

			if (showHeader)
			{
				ColumnTitels(graphObj, report);
			}

			// Date text is blue on Saturday and red on Sunday; the other columns go back to the
			// normal brush below.
			Brush brushForeGround =_brushForeGround;

			if (day.DayOfWeek == DayOfWeek.Saturday)
			{
				brushForeGround = Brushes.Blue;
			}
			if (day.DayOfWeek == DayOfWeek.Sunday)
			{
				brushForeGround = Brushes.Red;
			}

			DriverSupplement.DaySupplement daysuppl = null;
			TimeSpan _worktime = TimeSpan.Zero;
			TimeSpan _absencetime = TimeSpan.Zero;
			string text = string.Empty;
			string abscenceText = string.Empty;
			string comment = "";
			_worktime = TimeSpan.Zero;
			_absencetime = TimeSpan.Zero;
			TimeSpan _dailyTargetTime = TimeSpan.Zero;
			// The holiday balance takes its stored start value on the calculation start day,
			// before that day's absence is taken from it.
			if (_weekColumns[(int) WeekCol.balanceHoliday_view] != null && day == Roules._startCalculation)
			{
				_balanceHoliday = Roules._balanceHoliday;
			}
			// Supplement values for the day: other work time and its type, absence time and its
			// type, and the comment; type texts are padded and cut to 11 characters.
			if (DSupplement != null)
			{
				daysuppl = DSupplement.DaysSuppl[day];
				if (daysuppl != null)
				{
					_worktime = daysuppl.WorkTime;
					if (daysuppl.WorkCode > 0)
					{
						text = (daysuppl.WorkString + "            ").Substring(0,11);
					}
					else
					{
						text = "";
					}
					_absencetime = daysuppl.AbsenceTime;
					if (daysuppl.AbsenceCode > 0)
					{
						abscenceText = (daysuppl.AbsenceString + "             ").Substring(0,11);
					}
					else
					{
						abscenceText = "";
					}

					comment = daysuppl.Comment;
					// Absence code 1 reduces the holiday balance by the absence time.
					if (daysuppl.AbsenceCode == 1)
					{
						_balanceHoliday -= daysuppl.AbsenceTime;
					}
				}
				if (DSupplement.DaysSuppl != null)
				{
					// The daily target is a fifth of the weekly target, for example 40 h gives 8
					// h.
					_dailyTargetTime = new TimeSpan(DSupplement.DaysSuppl.WeeklyTargetTime.Ticks / 5);
				}
			}


			wc = _weekColumns[(int) WeekCol.weekDay_view];
			if (wc != null)
			{
				graphObj.DrawString(day.ToShortDateString()+" "+string.Format("{0:ddd}",day), iFontW, 
					brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
			}
			
			wc = _weekColumns[(int) WeekCol.week_view];
			if (wc != null)
			{
				graphObj.DrawString(day.ToShortDateString(), iFontW, 
					brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
			}

			brushForeGround = _brushForeGround;
			TimeSpan durationDrive = Roules.Duration(TraficActivity.enumActivity.Drive, day, day.AddDays(1));
			// Reports 5 and 6 also count no-card driving as driving.
			if (report == 6 || report == 5)
				durationDrive += Roules.Duration(TraficActivity.enumActivity.NoCardDrive, day, day.AddDays(1));
			wc = _weekColumns[(int) WeekCol.driveTime_view];
			if (wc != null)
			{
				// TotAdd adds to both the weekly and the grand total of the column.
				wc.TotAdd(durationDrive);
				DrawRightAligend(graphObj, durationDrive, iFontW, 
					brushForeGround, wc.X + wc.Width);
			}

			TimeSpan durationWork = Roules.Duration(TraficActivity.enumActivity.Work, day, day.AddDays(1));
			wc = _weekColumns[(int) WeekCol.workTime_view];
			if (wc != null)
			{
				wc.TotAdd(durationWork);
				DrawRightAligend(graphObj, durationWork, iFontW, brushForeGround, wc.X + wc.Width);
			}

			TimeSpan durationStandby = Roules.Duration(TraficActivity.enumActivity.Standby, day, day.AddDays(1));
			wc = _weekColumns[(int) WeekCol.standByTime_view];
			if (wc != null)
			{
				wc.TotAdd(durationStandby);
				DrawRightAligend(graphObj, durationStandby, iFontW, brushForeGround, wc.X + wc.Width);
			}

			wc = _weekColumns[(int) WeekCol.totalWorkTime_view];
			if (wc != null)
			{
				// With countStandbyAsWork set, standby counts toward total work and toward the
				// paid and overtime sums below.
				if (Settings.GetParam("countStandbyAsWork", false))
				{
					wc.TotAdd(durationDrive + durationWork + durationStandby);
					DrawRightAligend(graphObj, durationDrive + durationWork + durationStandby, 
						iFontW, brushForeGround, wc.X + wc.Width);
				}
				else
				{
					wc.TotAdd(durationDrive + durationWork);
					DrawRightAligend(graphObj, durationDrive + durationWork, 
						iFontW, brushForeGround, wc.X + wc.Width);
				}
			}

			wc = _weekColumns[(int) WeekCol.optionalTime_view];
			if (wc != null)
			{
				wc.TotAdd(_worktime);
				DrawRightAligend(graphObj, _worktime, iFontW,
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.optTimeType_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, text, iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.abscenceTime_view];
			if (wc != null)
			{
				wc.TotAdd(_absencetime);
				DrawRightAligend(graphObj, _absencetime, iFontW,
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.absTimeType_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, abscenceText, iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.balanceHoliday_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, _balanceHoliday, iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			// Paid time: drive plus work (plus standby when counted) plus other work and absence.
			wc = _weekColumns[(int) WeekCol.relevantSoldTime_view];
			if (wc != null)
			{
				if (Settings.GetParam("countStandbyAsWork", false))
				{
					wc.TotAdd(durationDrive + durationWork + durationStandby + _worktime + _absencetime);
					DrawRightAligend(graphObj, 
						durationDrive + durationWork + durationStandby + _worktime + _absencetime, iFontW, 
						brushForeGround, wc.X + wc.Width);
				}
				else
				{
					wc.TotAdd(durationDrive + durationWork + _worktime + _absencetime);
					DrawRightAligend(graphObj, 
						durationDrive + durationWork + _worktime + _absencetime, iFontW, 
						brushForeGround, wc.X + wc.Width);
				}
			}
			wc = _weekColumns[(int) WeekCol.shouldTime_view];
			// Target time is shown and totalled only Monday to Friday.
			if (wc != null && day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday )
			{
				wc.TotAdd(_dailyTargetTime);
				DrawRightAligend(graphObj, _dailyTargetTime, iFontW, 
					brushForeGround, wc.X + wc.Width);
			}

			// Overtime exists only when a target is set: on weekdays it is paid time minus the
			// daily target, on weekends the whole paid time. Example: 5 h drive, 3 h work, 1 h
			// other work and an 8 h target give 1 h.
			TimeSpan overTime = TimeSpan.Zero;
			if (_dailyTargetTime > TimeSpan.Zero)
			{
				if (day.DayOfWeek != DayOfWeek.Saturday && day.DayOfWeek != DayOfWeek.Sunday )
				{
					if (Settings.GetParam("countStandbyAsWork", false))
					{
						overTime = 
							durationDrive + durationWork + durationStandby + _worktime + _absencetime - _dailyTargetTime;
					}
					else
					{
						overTime = 
							durationDrive + durationWork + _worktime + _absencetime - _dailyTargetTime;
					}
				}
				else
				{
					if (Settings.GetParam("countStandbyAsWork", false))
					{
						overTime = 
							durationDrive + durationWork + durationStandby + _worktime + _absencetime;
					}
					else
					{
						overTime = 
							durationDrive + durationWork + _worktime + _absencetime;
					}
				}
			}
			wc = _weekColumns[(int) WeekCol.overTime_view];
			if (wc != null)
			{
				wc.TotAdd(overTime);
				DrawRightAligend(graphObj, overTime, iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			// Balances use TotSet, so their totals show the latest balance rather than a sum.
			wc = _weekColumns[(int) WeekCol.balanceHoliday_view];
			if (wc != null)
			{
				if (day >= Roules._startCalculation)
				{
					wc.TotSet(_balanceHoliday);
				}
			}
			// Internal overtime balance: from the calculation start day it begins at
			// Roules._saldoIntern and adds each day's overtime; earlier days leave the cell blank.
			wc = _weekColumns[(int) WeekCol.overTimeSaldo_view];
			if (wc != null)
			{
				if (day >= Roules._startCalculation)
				{
					if (day == Roules._startCalculation)
					{
						_saldoIntern = Roules._saldoIntern;
					}

					_saldoIntern += overTime;

					DrawRightAligend(graphObj, _saldoIntern, iFontW, 
						brushForeGround, wc.X + wc.Width);
					wc.TotSet(_saldoIntern);
				}
			}

			// Legal overtime balance: taken from Roules on its start day and reset to zero on 1
			// January. Each day's drive, work, standby and other work add to the week's hours; on
			// Sunday any excess over _maxSaldoLaw is added, so 52 h against 50 h adds 2 h, then
			// the balance is drawn and the week's hours restart.
			wc = _weekColumns[(int) WeekCol.overTimeSaldoLaw_view];
			if (wc != null)
			{
				if (day == Roules._startCalc_Law.Date)
				{
					_weekSaldoLaw = Roules._saldoLaw;
				}
				if (day.Month == 1 && day.Day == 1)
				{
					_weekSaldoLaw = TimeSpan.Zero;
				}
				_weeksTime += durationDrive + durationWork + durationStandby + _worktime;

				if (day.DayOfWeek == DayOfWeek.Sunday)
				{
					if (_weeksTime > Roules._maxSaldoLaw)
					{
						_weekSaldoLaw += (_weeksTime - Roules._maxSaldoLaw);
					}

					DrawRightAligend(graphObj, _weekSaldoLaw, iFontW, 
						brushForeGround, wc.X + wc.Width);
					wc.TotSet(_weekSaldoLaw);
					_weeksTime = TimeSpan.Zero;
				}
			}


			// Kilometres: report 6 takes the vehicle unit's figure; when that is 0, or for other
			// reports, the detail list's EffKm values are summed.
			wc = _weekColumns[(int) WeekCol.vehicleDrivenKilometers_view];
			if (wc != null)
			{
				int km = 0;
				if (report == 6)
					km = Roules.VuKm(day);
				if (km == 0)
				{
					foreach (PeriodActivity vh in vehicles)
						km += vh.EffKm;
				}
				wc.TotAdd(km);
				DrawRightAligend(graphObj, km, iFontW,
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.vehicleKilometersAtMidnight_view];
			if (wc != null)
			{
				int km = Roules.VuKmAtMidnight(day);
				// The odometer at midnight is drawn only when positive.
				if(km > 0)
					DrawRightAligend(graphObj, km, iFontW, brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.Remarks_view];
			if (wc != null)
			{
				graphObj.DrawString(comment, iFontW, 
					brushForeGround, wc.X + pos.Location.X + 3, pos.Location.Y);
			}

			// Zeile tracks the lowest line reached by either list.
			Zeile = pos.Y + iFontW.Height;

			TraficActivity activity;
			TimeSpan pauseStart;
			DateTime dateWorkT,dateWorkE;


			dateWorkT = DateTime.MaxValue;		// Earlyiest Time
			dateWorkE = DateTime.MinValue;		// Latest Time
			TimeSpan totalD = TimeSpan.Zero;
			// Both lists start at this Y so they appear side by side.
			int startPos = pos.Y;
			for (Int32 n = 0; n < periodActivities.Count; n++)
			{
				activity = periodActivities.Get(n);
				// Periods that began before this day belong to the previous day's block.
				if (activity.Start < day)
				{
					continue;
				}
				if (activity.Start < dateWorkT)
				{
					dateWorkT = activity.Start;
				}
				if (activity.End > dateWorkE)
				{
					dateWorkE = activity.End;
				}
				////////////////////////////////
				// count working time
				totalD += activity.Duration;

				wc = _weekColumns[(int) WeekCol.begin_view];
				if (wc != null)
				{
					graphObj.DrawString(string.Format("{0:HH:mm}",activity.Start), iFontW, 
					 	brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
				}

				wc = _weekColumns[(int) WeekCol.end_view];
				if (wc != null)
				{
					// An end after the next midnight carries a trailing asterisk.
					if (activity.End > day.AddDays(1))
	  				graphObj.DrawString(string.Format("{0:HH:mm*}",activity.End), 
              iFontW, _brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
          else 
	  				graphObj.DrawString(string.Format("{0:HH:mm}",activity.End), 
              iFontW, _brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
				}
				wc = _weekColumns[(int) WeekCol.pauses_view];
				if (wc != null)
				{
					// Pause inside the period, as computed by Roules.
					pauseStart = Roules.Duration(TraficActivity.enumActivity.Paus, activity.Start, activity.End);
					wc.TotAdd(pauseStart);
					DrawRightAligend(graphObj, pauseStart, iFontW, 
						brushForeGround, wc.X + wc.Width);
				}
				wc = _weekColumns[(int) WeekCol.presenceTime_view];
				if (wc != null)
				{
					wc.TotAdd(activity.Duration);
					DrawRightAligend(graphObj, activity.Duration, iFontW, 
						brushForeGround, wc.X + wc.Width);
				}
				// Rest until the next period: the column total keeps the largest raw value, while
				// the shown value, stored back into the activity, is capped at 24 h minus the
				// period's length, so 10 h of duty followed by 20 h shows 14 h. Zero or negative
				// shows 0:00.
				wc = _weekColumns[(int) WeekCol.driveInterruptTime_view];
				if (wc != null)
				{
					if (activity.TimeToNext > wc.totT1)
					{
						wc.TotSet(activity.TimeToNext);
					}
					TimeSpan h24 = TimeSpan.FromHours(24);
					TimeSpan maxWert = h24.Subtract(activity.Duration);
					if (activity.TimeToNext > maxWert)
					{
						activity.TimeToNext = maxWert;
					}

					if (activity.TimeToNext <= TimeSpan.Zero)
					{
						DrawRightAligend(graphObj, "0:00", iFontW,
							brushForeGround, wc.X + wc.Width);
					}
					else
					{
						DrawRightAligend(graphObj, activity.TimeToNext, iFontW, 
							brushForeGround, wc.X + wc.Width);
					}
				}
				// One row per drive period.
				pos.Y += iFontW.Height;
			}
			Zeile = Math.Max(Zeile, pos.Y);
			///////////////////////////////////////
			// Second Loop for details about vehicles
			///////////////////////////////////////
			if (Settings.GetParam("showVehicleDetail_view" + report, true))
			{
				// Back to the block's top for the right-hand list.
				pos.Y = startPos;
				foreach (PeriodActivity vehicle in vehicles)
				{
					if (vehicle.EffStart < day)
					{
						continue;
					}

					wc = _weekColumns[(int) WeekCol.vehicle_view];
					if (wc != null)
					{
						Brush brushFore = brushForeGround;
						// Entries named UNK with 4 or more km are highlighted in yellow with red
						// text in the detail columns.
						if (vehicle.Name == "UNK" && vehicle.EffKm >= 4)
							{
								graphObj.FillRectangle(Brushes.Yellow, wc.X + pos.Location.X, pos.Y, wc.Width, BiFontW.Height-1);
								brushFore = Brushes.Red;
							}
						DrawClipCenter(graphObj, vehicle.Name, iFontW, brushFore, 
							wc.X, wc.Width);
					}

					wc = _weekColumns[(int) WeekCol.beginvh_view];
					if (wc != null)
					{
						Brush brushFore = brushForeGround;
						// The start cell also flags overlapping or missing starts; a missing start
						// shows a red question mark.
						if ((vehicle.Name == "UNK" && vehicle.EffKm >= 4) || vehicle.StartOverlap || vehicle.NoStart)
							{
								graphObj.FillRectangle(Brushes.Yellow, wc.X + pos.Location.X, pos.Y, wc.Width, BiFontW.Height-1);
								brushFore = Brushes.Red;
							}
						if (vehicle.NoStart)
						{
							graphObj.DrawString("?", iFontW, Brushes.Red, wc.X + pos.Location.X, pos.Location.Y);
						}
						else
						{
							graphObj.DrawString(string.Format("{0:HH:mm}",vehicle.EffStart),
								iFontW,brushFore, wc.X + pos.Location.X, pos.Location.Y);
						}
					}

					wc = _weekColumns[(int) WeekCol.endvh_view];
					if (wc != null)
					{
						Brush brushFore = brushForeGround;
						// The end cell also flags overlaps, missing ends and ends before starts.
						if ((vehicle.Name == "UNK" && vehicle.EffKm >= 4) || vehicle.EndOverlap || vehicle.NoEnd || vehicle.EffEnd < vehicle.EffStart)
						{
							graphObj.FillRectangle(Brushes.Yellow, wc.X + pos.Location.X, pos.Y, wc.Width, BiFontW.Height-1);
							brushFore = Brushes.Red;
						}
						// A missing end shows ?, an end before this day a time followed by !, an
						// end after the next midnight a time followed by *.
						if (vehicle.NoEnd)
						{
							graphObj.DrawString("?",
								iFontW, brushFore, wc.X + pos.Location.X, pos.Location.Y);
						}
						else if (vehicle.EffEnd < day)
						{
							graphObj.DrawString(TextResources.GetText(876, "{0:HH:mm}!",vehicle.EffEnd),
								iFontW, brushFore, wc.X + pos.Location.X, pos.Location.Y);
						}
						else if (vehicle.EffEnd < day.AddDays(1))
						{
							graphObj.DrawString(string.Format("{0:HH:mm}",vehicle.EffEnd),
								iFontW, brushFore, wc.X + pos.Location.X, pos.Location.Y);
						}
						else
						{
							graphObj.DrawString(string.Format("{0:HH:mm}*",vehicle.EffEnd),
								iFontW, brushFore, wc.X + pos.Location.X, pos.Location.Y);
						}
					}

					wc = _weekColumns[(int) WeekCol.driveTimevh_view];
					if (wc != null)
					{
						Brush brushFore = brushForeGround;
						if (vehicle.Name == "UNK" && vehicle.EffKm >= 4)
							{
								graphObj.FillRectangle(Brushes.Yellow, wc.X + pos.Location.X, pos.Y, wc.Width, BiFontW.Height-1);
								brushFore = Brushes.Red;
							}
						wc.TotAdd(vehicle.Drive);
						// DiskTeam prefixes the drive time with T.
						if (vehicle.DiskTeam)
							DrawRightAligend(graphObj, "T"+DriverRoules.FormatTimeSpan(vehicle.Drive), iFontW, 
							brushFore, wc.X + wc.Width);
						else
							DrawRightAligend(graphObj, vehicle.Drive, iFontW, 
							brushFore, wc.X + wc.Width);
					}
					wc = _weekColumns[(int) WeekCol.workTimevh_view];
					if (wc != null)
					{
						Brush brushFore = brushForeGround;
						if (vehicle.Name == "UNK" && vehicle.EffKm >= 4)
						{
							graphObj.FillRectangle(Brushes.Yellow, wc.X + pos.Location.X, pos.Y, wc.Width, BiFontW.Height - 1);
							brushFore = Brushes.Red;
						}
						wc.TotAdd(vehicle.Work);
						DrawRightAligend(graphObj, vehicle.Work, iFontW, 
							brushFore, wc.X + wc.Width);
					}
					wc = _weekColumns[(int) WeekCol.standByTimevh_view];
					if (wc != null)
					{
						Brush brushFore = brushForeGround;
						if (vehicle.Name == "UNK" && vehicle.EffKm >= 4)
						{
							graphObj.FillRectangle(Brushes.Yellow, wc.X + pos.Location.X, pos.Y, wc.Width, BiFontW.Height - 1);
							brushFore = Brushes.Red;
						}
						// This column shows drive plus work; ColumnTitels titles it with the
						// Gesamt text.
						wc.TotAdd(vehicle.Drive + vehicle.Work);
						DrawRightAligend(graphObj, vehicle.Drive + vehicle.Work, iFontW, 
							brushFore, wc.X + wc.Width);
					}
					wc = _weekColumns[(int) WeekCol.pausesvh_view];
					if (wc != null)
					{
						Brush brushFore = brushForeGround;
						if (vehicle.Name == "UNK" && vehicle.EffKm >= 4)
						{
							graphObj.FillRectangle(Brushes.Yellow, wc.X + pos.Location.X, pos.Y, wc.Width, BiFontW.Height - 1);
							brushFore = Brushes.Red;
						}
						wc.TotAdd(vehicle.Pause);
						DrawRightAligend(graphObj, vehicle.Pause, iFontW, 
							brushFore, wc.X + wc.Width);
					}
					wc = _weekColumns[(int) WeekCol.presenceTimevh_view];
					if (wc != null)
					{
						Brush brushFore = brushForeGround;
						if (vehicle.Name == "UNK" && vehicle.EffKm >= 4)
						{
							graphObj.FillRectangle(Brushes.Yellow, wc.X + pos.Location.X, pos.Y, wc.Width, BiFontW.Height - 1);
							brushFore = Brushes.Red;
						}
						wc.TotAdd(vehicle.EffDuration);
						DrawRightAligend(graphObj, vehicle.EffDuration, iFontW, 
							brushFore, wc.X + wc.Width);
					}
					wc = _weekColumns[(int) WeekCol.vehicleDrivenKilometersvh_view];
					if (wc != null)
					{
						Brush brushFore = brushForeGround;
						// Kilometres are also flagged when below -4 or when start or end is
						// missing.
						if (vehicle.Name == "UNK" && vehicle.EffKm >= 4 || (vehicle.EffKm < -4) || vehicle.NoStart ||
							vehicle.NoEnd)
						{
							graphObj.FillRectangle(Brushes.Yellow, wc.X + pos.Location.X, pos.Y, wc.Width, BiFontW.Height - 1);
							brushFore = Brushes.Red;
						}
						wc.TotAdd(vehicle.EffKm);
						DrawRightAligend(graphObj, vehicle.EffKm, iFontW, 
							brushFore, wc.X + wc.Width);
					}
					wc = _weekColumns[(int) WeekCol.vehicleBeginKilometersvh_view];
					if (wc != null)
					{
						Brush brushFore = brushForeGround;
						if (vehicle.Name == "UNK" && vehicle.EffKm >= 4 || (vehicle.NoStart || vehicle.StartKmOverlap))
						{
							graphObj.FillRectangle(Brushes.Yellow, wc.X + pos.Location.X+1, pos.Y, wc.Width-1, BiFontW.Height - 1);
							brushFore = Brushes.Red;
						}
						if (vehicle.NoStart)
						{
							DrawRightAligend(graphObj, "?", iFontW, brushFore, wc.X + wc.Width);
						}
						else
						{
							DrawRightAligend(graphObj, vehicle.KmAnfang, iFontW, brushFore, wc.X + wc.Width);
						}
					}
					wc = _weekColumns[(int) WeekCol.vehicleEndKilometersvh_view];
					if (wc != null)
					{
						Brush brushFore = brushForeGround;
						if ((vehicle.Name == "UNK" && vehicle.EffKm >= 4) || (vehicle.NoEnd || vehicle.EndKmOverlap))
						{
							graphObj.FillRectangle(Brushes.Yellow, wc.X + pos.Location.X, pos.Y, wc.Width, BiFontW.Height - 1);
							brushFore = Brushes.Red;
						}
						// An end reading of 0 or below, or a missing end, shows ?.
						if (vehicle.KmEnde <= 0 || vehicle.NoEnd)
						{
							DrawRightAligend(graphObj, "?", iFontW, 
								brushFore, wc.X + wc.Width);
						}
						else
						{
							DrawRightAligend(graphObj, vehicle.KmEnde, iFontW, 
								brushFore, wc.X + wc.Width);
						}
					}
					pos.Y += iFontW.Height;
				}
				Zeile = Math.Max(Zeile, pos.Y);
			}
			// Continue below the longer of the two lists.
			pos.Y = Zeile;
			brushForeGround = _brushForeGround;
			///////////////////////////////////////
			// Display periods out of scope
			///////////////////////////////////////
			TraficActivityCollection periodsOutOfScope = Roules.DaysOutOfScopePeriods(day);
			// Out-of-scope periods get rows of their own with begin, end (24:00 when running past
			// midnight) and this explanatory text.
			string text1 = TextResources.GetText(1581, "Kontrollgerät nicht erforderlich (OUT)");
			if (Settings.GetParam("weekOutOfScope_view" + report, true))
			{
				foreach (TraficActivity periodActivity in periodsOutOfScope)
				{
					wc = _weekColumns[(int) WeekCol.begin_view];
					bool isDone = false;
					if (wc != null)
					{
						graphObj.DrawString(string.Format("{0:HH:mm}",periodActivity.Start), iFontW,
							brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
						isDone = true;
					}

					wc = _weekColumns[(int) WeekCol.end_view];
					if (wc != null)
					{
						isDone = true;
						if (periodActivity.End >= day.AddDays(1))
						{
              graphObj.DrawString("24:00", 
                iFontW, brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
						}
						else
						{
							graphObj.DrawString(string.Format("{0:HH:mm}",periodActivity.End), iFontW,
                brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
						}
					}
					// The text starts one standard column width after the end column, or after the
					// begin column when the end column is hidden.
					if (isDone)
					{
						if (wc == null)
						{
							wc = _weekColumns[(int) WeekCol.begin_view];
						}
						int end = wc.X + pos.Location.X + (int)(_columnRelWidth*_relScale);
						graphObj.DrawString(text1, iFontW, brushForeGround, end, pos.Location.Y);
						pos.Y += iFontW.Height;
						Zeile = pos.Y;
					}
				}
				pos.Y = Zeile;
			}
			///////////////////////////////////////
			// Display totals
			///////////////////////////////////////
			if (showWeekTot)
			{
				// Week total: a rule, the label and each column's weekly total; Tot1Clear and
				// TotT1Clear reset it while drawing, so the next week starts at zero.
				graphObj.DrawLine(Pens.Black, pos.Location.X, pos.Location.Y, pos.Right, pos.Location.Y);
				pos.Y += 3;
				graphObj.DrawString(TextResources.GetText(877,"Wochentotal"), BiFontW, brushForeGround, pos.Location.X + 2, pos.Location.Y);
				//////////////////////////
				// write summaries
				//////////////////////////
				foreach (WeekColumn w in _weekColumns)
				{
					if (w != null)
					{
						// A rest total of exactly 99 h 1 s is printed as ??:?? instead of a time.
						if (w == _weekColumns[(int) WeekCol.driveInterruptTime_view] && w.totT1 == TimeSpan.FromHours(99)+TimeSpan.FromSeconds(1))
						{
							string unknownRest = "??:??";
							DrawRightAligend(graphObj, unknownRest, BiFontW, brushForeGround, w.X + w.Width);
						}
						else
						{
							// Integer totals (kilometres) and time totals share the loop; zero
							// totals are not drawn.
							if (w.tot1 != 0)
							{
								DrawRightAligend(graphObj, w.Tot1Clear(), BiFontW, 
									brushForeGround, w.X + w.Width);
							}
							if (w.totT1 != TimeSpan.Zero)
							{
								DrawRightAligend(graphObj, w.TotT1Clear(), BiFontW, 
									brushForeGround, w.X + w.Width);
							}
						}
					}
				}
				pos.Y += BiFontW.Height;
			}
			if (showTotal)
			{
				graphObj.DrawLine(Pens.Black, pos.Location.X, pos.Location.Y, pos.Right, pos.Location.Y);
				pos.Y += 3;
				graphObj.DrawString(TextResources.GetText(93, "Total"), BiFontW, brushForeGround, pos.Location.X + 2, pos.Location.Y);
				//////////////////////////
				// write summaries
				//////////////////////////
				foreach (WeekColumn w in _weekColumns)
				{
					// The grand total uses the second accumulator and leaves out the rest column.
					if (w != null && w != _weekColumns[(int) WeekCol.driveInterruptTime_view])
					{
						///////////////////////////////
						// write first line results //
						//////////////////////////////
						if (w.tot2 != 0)
						{
							this.DrawRightAligend(graphObj, w.Tot2Clear(), BiFontW, 
								brushForeGround, w.X + w.Width);
						}
						if (w.totT2 != TimeSpan.Zero)
						{
							this.DrawRightAligend(graphObj, w.TotT2Clear(), BiFontW, 
								brushForeGround, w.X + w.Width);
						}
					}
				}
				pos.Y += BiFontW.Height;
			}
			// false tells Week that this day is complete.
			_weeksLine++;
			return false;
		}

		/// <summary>
		/// Draws one title row for the visible columns with a font 75% of the row font (7.5 pt at
		/// scale 10); titles of right-aligned value columns are right-aligned too.
		/// </summary>
		void ColumnTitels(Graphics graphObj, int report)
		{
			Font   iFontW    = new Font(IFont.Name, _relScale*(75.0F/100.0F));
			Brush  brushForeGround = _brushForeGround;

			WeekColumn wc = _weekColumns[(int) WeekCol.week_view];
			if (wc != null)
			{
				graphObj.DrawString(TextResources.GetText(76, "Datum"), iFontW, 
					brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
			}
			wc = _weekColumns[(int) WeekCol.weekDay_view];
			if (wc != null)
			{
				graphObj.DrawString(TextResources.GetText(76, "Datum"), iFontW, 
					brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
			}

			wc = _weekColumns[(int) WeekCol.begin_view];
			if (wc != null)
			{
				graphObj.DrawString(TextResources.GetText(77, "Anfang"), iFontW, 
					brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
			}

			wc = _weekColumns[(int) WeekCol.end_view];
			if (wc != null)
			{
				graphObj.DrawString(TextResources.GetText(78, "Ende"), iFontW, 
					brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
			}

			wc = _weekColumns[(int) WeekCol.driveTime_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(79, "Lenken"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.workTime_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(80, "Arbeit"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.standByTime_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(81, "Standby"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.totalWorkTime_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(82, "Gesamt"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.pauses_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(83, "Pausen"), iFontW,
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.presenceTime_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(1426, "Präsenz"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.driveInterruptTime_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(623, "Ruhezeit"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.optionalTime_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(790, "And.Arbeit"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.optTimeType_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(791,"Arb.Art"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.abscenceTime_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(792,"Absenz"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.absTimeType_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(793,"Abs.Art"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.balanceHoliday_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(1926,"Urlaub Saldo"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.relevantSoldTime_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(794,"Lohnzeit."), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.shouldTime_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(795,"Sollzeit"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.overTime_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(1427,"Überzeit"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.overTimeSaldo_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(1428,"Üz. Saldo"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.overTimeSaldoLaw_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(1429,"Üz. Gesetz"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.vehicleDrivenKilometers_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj, TextResources.GetText(799,"Km"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.vehicleKilometersAtMidnight_view];
			if (wc != null)
			{
				DrawRightAligend(graphObj,TextResources.GetText(878, "Km Stand"), iFontW, 
					brushForeGround, wc.X + wc.Width);
			}
			wc = _weekColumns[(int) WeekCol.Remarks_view];
			if (wc != null)
			{
				graphObj.DrawString(TextResources.GetText(1918, "Anmerkungen"), iFontW,
					brushForeGround, wc.X + pos.Location.X + 3, pos.Location.Y);
			}

			if (Settings.GetParam("showVehicleDetail_view" + report, true))
			{
				wc = _weekColumns[(int) WeekCol.vehicle_view];
				if (wc != null)
				{
					// In reports 5 and 6 the detail list shows drivers instead of vehicles.
					if (report == 6 || report == 5)
						graphObj.DrawString(TextResources.GetText(879, "Fahrer"), iFontW,
						  brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
					else
						graphObj.DrawString(TextResources.GetText(526, "Fahrzeug"), iFontW,
  						brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
				}
				wc = _weekColumns[(int) WeekCol.beginvh_view];
				if (wc != null)
				{
					graphObj.DrawString(TextResources.GetText(77, "Anfang"), iFontW, 
						brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
				}
				wc = _weekColumns[(int) WeekCol.endvh_view];
				if (wc != null)
				{
					graphObj.DrawString(TextResources.GetText(78, "Ende"), iFontW, 
						brushForeGround, wc.X + pos.Location.X, pos.Location.Y);
				}
				wc = _weekColumns[(int) WeekCol.driveTimevh_view];
				if (wc != null)
				{
					DrawRightAligend(graphObj, TextResources.GetText(79, "Lenken"), iFontW, 
						brushForeGround, wc.X + wc.Width);
				}
				wc = _weekColumns[(int) WeekCol.workTimevh_view];
				if (wc != null)
				{
					DrawRightAligend(graphObj, TextResources.GetText(80, "Arbeit"), iFontW, 
						brushForeGround, wc.X + wc.Width);
				}
				// The standByTimevh slot is titled Gesamt because PeriodsStartingOnDay fills it
				// with drive plus work.
				wc = _weekColumns[(int) WeekCol.standByTimevh_view];
				if (wc != null)
				{
					DrawRightAligend(graphObj, TextResources.GetText(82, "Gesamt"), iFontW, 
						brushForeGround, wc.X + wc.Width);
				}
				wc = _weekColumns[(int) WeekCol.pausesvh_view];
				if (wc != null)
				{
					DrawRightAligend(graphObj, TextResources.GetText(83, "Pausen"),
						iFontW, brushForeGround, wc.X + wc.Width);
				}
				wc = _weekColumns[(int) WeekCol.presenceTimevh_view];
				if (wc != null)
				{
					DrawRightAligend(graphObj, TextResources.GetText(1426, "Präsenz"), iFontW, 
						brushForeGround, wc.X + wc.Width);
				}
				wc = _weekColumns[(int) WeekCol.vehicleDrivenKilometersvh_view];
				if (wc != null)
				{
					DrawRightAligend(graphObj, TextResources.GetText(799,"Km"), iFontW, 
						brushForeGround, wc.X + wc.Width);
				}
				wc = _weekColumns[(int) WeekCol.vehicleBeginKilometersvh_view];
				if (wc != null)
				{
					DrawRightAligend(graphObj, TextResources.GetText(800,"Anf.Km"), iFontW, 
						brushForeGround, wc.X + wc.Width);
				}
				wc = _weekColumns[(int) WeekCol.vehicleEndKilometersvh_view];
				if (wc != null)
				{
					DrawRightAligend(graphObj, TextResources.GetText(801,"End Km"), iFontW, 
						brushForeGround, wc.X + wc.Width);
				}
			}

			// The title row takes the height of its smaller font.
			pos.Y += iFontW.Height;
		}

		/// <summary>
		/// Lays columns out left to right in the order of the calls below, not the enum order, and
		/// returns the right edge. The date column uses the weekday form when enabled, otherwise
		/// the plain date. The vehicle block follows after a gap of _relScale pixels.
		/// </summary>
		int InitColumns(int report)
		{
			int x = 0;
			// Recreated on every layout, so totals held in earlier WeekColumn objects are dropped.
			_weekColumns = new WeekColumn[(int) WeekCol.last];
			if (!InitColumn(WeekCol.weekDay_view, ref x, _columnRelWidthDateWeek, report))
			{
				InitColumn(WeekCol.week_view, ref x, _columnRelWidthDate, report);
			}
			InitColumn(WeekCol.begin_view, ref x, _columnRelWidth, report);
			InitColumn(WeekCol.end_view, ref x, _columnRelWidth, report);
			InitColumn(WeekCol.driveTime_view, ref x, _columnRelWidth, report);
			InitColumn(WeekCol.workTime_view, ref x, _columnRelWidth, report);
			InitColumn(WeekCol.standByTime_view, ref x, _columnRelWidth, report);
			// Total work time is the only column shown by default; every other column needs its
			// setting enabled.
			InitColumn(WeekCol.totalWorkTime_view, ref x, _columnRelWidth, report, true);
			InitColumn(WeekCol.pauses_view, ref x, _columnRelWidth, report);
			InitColumn(WeekCol.presenceTime_view, ref x, _columnRelWidth, report);
			InitColumn(WeekCol.driveInterruptTime_view, ref x, _columnRelWidth, report);
			InitColumn(WeekCol.optionalTime_view, ref x, _columnRelWidth + 1F, report);
			InitColumn(WeekCol.optTimeType_view, ref x, _columnRelWidth + 5F, report);
			InitColumn(WeekCol.abscenceTime_view, ref x, _columnRelWidth, report);
			InitColumn(WeekCol.absTimeType_view, ref x, _columnRelWidth + 5F, report);
			InitColumn(WeekCol.balanceHoliday_view, ref x, _columnRelWidth + 5F, report);
			InitColumn(WeekCol.relevantSoldTime_view, ref x, _columnRelWidth, report);
			InitColumn(WeekCol.shouldTime_view, ref x, _columnRelWidth, report);
			InitColumn(WeekCol.overTime_view, ref x, _columnRelWidth, report);
			InitColumn(WeekCol.overTimeSaldo_view, ref x, _columnRelWidth + 3F, report);
			InitColumn(WeekCol.overTimeSaldoLaw_view, ref x, _columnRelWidth + 3F, report);
			InitColumn(WeekCol.vehicleDrivenKilometers_view, ref x, _columnRelWidth, report);
			InitColumn(WeekCol.vehicleKilometersAtMidnight_view, ref x, _columnRelWidth, report);
			InitColumn(WeekCol.Remarks_view, ref x, _columnRelWidthComment, report);
			if (Settings.GetParam("showVehicleDetail_view" + report, true))
			{
				x += (int) _relScale;
				InitColumn(WeekCol.vehicle_view, ref x, _columnRelWidthVehicle, report);
				InitColumn(WeekCol.beginvh_view, ref x, _columnRelWidth, report);
				InitColumn(WeekCol.endvh_view, ref x, _columnRelWidth, report);
				InitColumn(WeekCol.driveTimevh_view, ref x, _columnRelWidth, report);
				InitColumn(WeekCol.workTimevh_view, ref x, _columnRelWidth, report);
				InitColumn(WeekCol.standByTimevh_view, ref x, _columnRelWidth, report);
				InitColumn(WeekCol.pausesvh_view, ref x, _columnRelWidth, report);
				InitColumn(WeekCol.presenceTimevh_view, ref x, _columnRelWidth, report);
				InitColumn(WeekCol.vehicleDrivenKilometersvh_view, ref x, _columnRelWidth, report);
				InitColumn(WeekCol.vehicleBeginKilometersvh_view, ref x, _columnRelWidthOdometer, report);
				InitColumn(WeekCol.vehicleEndKilometersvh_view, ref x, _columnRelWidthOdometer, report);
			}
			return x;
		}

		bool InitColumn(WeekCol id, ref int x, float relWidth, int report)
		{
			return InitColumn(id, ref x, relWidth, report, false);
		}

		/// <summary>
		/// A column is enabled by a setting named after the WeekCol member plus the report, for
		/// example driveTime_view2, and its width is relWidth * _relScale truncated to pixels. A
		/// column that would pass pos.Width stays null but still advances x, so every later column
		/// also fails and x ends at the full table width.
		/// </summary>
		internal virtual bool InitColumn(WeekCol id, ref int x, float relWidth, int report, bool defValue)
		{
			if (!Settings.GetParam(string.Format("{0}{1}", id.ToString(), report), defValue))
			{
				return false;
			}
			int width = (int)(relWidth * _relScale);
			if (x + width > pos.Width)
			{
				x = x + width;
				return false;
			}
			_weekColumns[(int) id] = new WeekColumn(x, width);
			x = x + width;
			return true;
		}

		/// <summary>
		/// Right-aligns to xPos, which is relative to pos.X, by subtracting the measured text
		/// width; a zero span draws nothing, leaving the cell blank.
		/// </summary>
		public void DrawRightAligend(Graphics graphObj, TimeSpan timespan, Font iFont, Brush color, int xPos)
		{
			if (timespan != TimeSpan.Zero)
			{
				string text = DriverRoules.FormatTimeSpan(timespan);
				graphObj.DrawString(text, iFont, color, 
					pos.Location.X + xPos - (int)graphObj.MeasureString(text, iFont).Width, pos.Location.Y);
			}
		}

		/// <summary>
		/// Strings are always drawn, even when empty.
		/// </summary>
		public void DrawRightAligend(Graphics graphObj, string str, Font iFont, Brush color, int xPos)
		{
			graphObj.DrawString(str, iFont, color, 
				pos.Location.X + xPos - (int)graphObj.MeasureString(str, iFont).Width, pos.Location.Y);
		}

		/// <summary>
		/// A zero value draws nothing.
		/// </summary>
		public void DrawRightAligend(Graphics graphObj, int val, Font iFont, Brush color, int xPos)
		{
			if (val != 0)
			{
				graphObj.DrawString(val.ToString(), iFont, color, 
					pos.Location.X + xPos - (int)graphObj.MeasureString(val.ToString(), iFont).Width, pos.Location.Y);
			}
		}

		/// <summary>
		/// Draws into a one-line rectangle starting at xPos, using the given trimming for text
		/// wider than width.
		/// </summary>
		public void DrawClip(Graphics graphObj, string str, Font iFont, Brush color, int xPos, int width, StringTrimming trim)
		{
			RectangleF rect = new RectangleF(pos.Location.X + xPos, pos.Location.Y, width, iFont.Height);
			StringFormat format = new StringFormat();
			format.Trimming = trim;
			graphObj.DrawString(str, iFont, color, rect, format);
		}

		/// <summary>
		/// The text uses the default near alignment; EllipsisPath trimming shortens text that
		/// exceeds the column width.
		/// </summary>
		public void DrawClipCenter(Graphics graphObj, string str, Font iFont, Brush color, int xPos, int width)
		{
			RectangleF rect = new RectangleF(pos.Location.X + xPos, pos.Location.Y, width, iFont.Height);
			StringFormat format = new StringFormat();
			format.Trimming = StringTrimming.EllipsisPath;
			graphObj.DrawString(str, iFont, color, rect, format);
		}

		/// <summary>
		/// Draws the day's activity bar from the event list. It swaps in a visualisation filter,
		/// walks the day's events through BarGraphEvent, then closes the last open bar at the right
		/// edge and restores the caller's filter.
		/// </summary>
		public void DisplayEvents(Graphics Zf, EventsCollection events, Rectangle zf, DateTime day, int report)
		{
			Event eve;
			// The caller's filter is saved for the end; the window runs up to the next midnight in
			// UTC.
			EventsCollectionFilter oldFilter = events.Filter;
			events.Filter = HelpersAnalyse.EventsFilterDriverVisualizable;
			events._fromDate = DateTime.MinValue;
			events._toDate = day.AddDays(1).ToUniversalTime();
			LastBarGraphEvent = null;
			// Stores the passed rectangle as pos, from which BarGraphEvent reads all positions.
			pos = zf;
			eve = events.MoveFirst(day.ToUniversalTime());
			// When MoveFirst yields an event at or after midnight, the event before it becomes the
			// open bar, so activity carried over from the previous day is drawn from the left
			// edge.
			if (eve != null && eve.DateTime >= day.ToUniversalTime())
			{
				eve = events.GetPrevious();
				if (eve != null)
				{
					// With a police-control licence, report 5 leaves out driver card events.
					if (!Licenceing.IsPoliceControl || eve.EventType != EventTypes.DriverCard || report != 5)
					{
						LastBarGraphEvent = eve;
					}
				}
				eve = events.GetNext();
			}
			while (eve != null)
			{
				if (!Licenceing.IsPoliceControl || eve.EventType != EventTypes.DriverCard || report != 5)
				{
					BarGraphEvent(Zf, eve, day, report);
				}
				eve = events.GetNext();
			}
			// A final call with null closes the open bar at the right edge.
			BarGraphEvent(Zf, null, day, report);
			events.Filter = oldFilter;
		}

		/// <summary>
		/// Draws the segment from LastBarGraphEvent's time to eve's time (or to the right edge when
		/// eve is null), coloured by the starting event's activity, plus a tick and source icon at
		/// eve, then normally makes eve the new start. Several early returns skip events so the
		/// running bar continues past them.
		/// </summary>
		public void BarGraphEvent(Graphics Zf, Event eve, DateTime dayU, int report)
		{
			// Overlap end clears both flags and stores the time since the begin event; overlap
			// begin sets the flag and remembers the start.
			if (eve != null && eve.EventSubType == EventSubtypes.TachoTimeOverlapEnd)
			{
				_isOverlapping = false;
				_isMarkerSet = false;
				_overlapDuration = eve.DateTime - _overlapStart;
			}
			else if (eve != null && eve.EventSubType == EventSubtypes.TachoTimeOverlapBegin)
			{
				_isOverlapping = true;
				_overlapStart = eve.DateTime;
			}
			int start, end;
			Brush brushBar;
			// Local midnight of the day converted to UTC, obtained through the short-date string
			// form.
			DateTime dayStart = DateTime.Parse(string.Format("{0:d}", dayU.ToLocalTime())).ToUniversalTime();

			// Card events between the first and last VU event are ignored, so the bar in that span
			// follows the other events.
			if (eve != null && eve.EventType == EventTypes.DriverCard && eve.DateTime <= Roules.LastVuEvent && eve.DateTime >= Roules.FirstVuEvent)
			{
				return;
			}
			// A repeat of the previous event's subtype at the same time is ignored, except for
			// manual entries.
			if (eve != null && LastBarGraphEvent != null 
				&& eve.EventSubType == LastBarGraphEvent.EventSubType 
				&& eve.DateTime == LastBarGraphEvent.DateTime 
				&& eve.EventSubType != EventSubtypes.ManualDrive 
				&& eve.EventSubType != EventSubtypes.ManualWork 
				&& eve.EventSubType != EventSubtypes.ManualStandby 
				&& eve.EventSubType != EventSubtypes.ManualPause)
			{
				return;
			}
			// Equipment-off right after a manual entry or midnight marker is ignored, keeping that
			// entry's bar open.
			if (eve != null && eve.EventSubType == EventSubtypes.PlusKeyEquipmentOff && LastBarGraphEvent != null)
			{
				if (LastBarGraphEvent.EventSubType == EventSubtypes.ManualWork ||
					LastBarGraphEvent.EventSubType == EventSubtypes.ManualDrive ||
					LastBarGraphEvent.EventSubType == EventSubtypes.ManualPause ||
					LastBarGraphEvent.EventSubType == EventSubtypes.ManualStandby ||
					LastBarGraphEvent.EventSubType == EventSubtypes.TimeAtAbout00MovingDown ||
					LastBarGraphEvent.EventSubType == EventSubtypes.TimeAtAbout00MovingUp ||
					LastBarGraphEvent.EventSubType == EventSubtypes.TimeAtAbout24MovingDown ||
					LastBarGraphEvent.EventSubType == EventSubtypes.TimeAtAbout24MovingUp)
				{
					return;
				}
			}
			if (eve != null)
			{
				// No-card events following VU data other than a pause are ignored.
				if (eve.EventSubType == EventSubtypes.NoCardPause || 
					eve.EventSubType == EventSubtypes.NoCardStandby || 
					eve.EventSubType == EventSubtypes.NoCardWork || 
					eve.EventSubType == EventSubtypes.NoCardDrive)
				{
					if (LastBarGraphEvent != null && LastBarGraphEvent.EventType == EventTypes.VuData && LastBarGraphEvent.EventSubType != EventSubtypes.DriverPause)
					{
						return;
					}
				}
			}
			// After an end-of-day marker or an overlap end nothing continues, so no bar is drawn
			// from it.
			if (LastBarGraphEvent != null)
			{
				if (LastBarGraphEvent.EventSubType == EventSubtypes.TimeAtAbout24MovingDown ||
					LastBarGraphEvent.EventSubType == EventSubtypes.TimeAtAbout24MovingUp ||
					LastBarGraphEvent.EventSubType == EventSubtypes.TachoTimeOverlapEnd)
				{
					LastBarGraphEvent = null;
				}
			}

			// The closing call draws only when a bar is open and ends it at the right edge.
			if (eve == null)
			{
				if (LastBarGraphEvent == null)
				{
					return;
				}
				end = pos.Location.X + pos.Size.Width;
			}
			else
			{
				end = pos.Location.X + (int)((eve.DateTime - dayStart).TotalMinutes / 1440 * pos.Size.Width);
			}

			// These subtypes draw a 3 px tick and their icon and return without updating
			// LastBarGraphEvent, so the running bar continues past them.
			if (eve != null && !_isOverlapping)
			{
				Brush brushMark = _brushForeGround;
				int picto = -1;
				switch (eve.EventSubType)
				{
					case EventSubtypes.FerryTrainOutBegin :
						picto = (int) Pictos.Schiff;
						break;
					case EventSubtypes.ControlDeviceNotRequiredBegin :
						if (Settings.GetParam("OutOfScope_view" + report, true))
						{
							picto = (int) Pictos.OutBegin;
						}
						break;
					case EventSubtypes.ControlDeviceNotRequiredEnd :
						if (Settings.GetParam("OutOfScope_view" + report, true))
						{
							picto = (int) Pictos.OutEnd;
						}
						break;
					case EventSubtypes.TimeAtAbout00MovingDown :
						picto = (int) Pictos.RegisterMidnight;
						break;
					case EventSubtypes.TimeAtAbout00MovingUp :
						picto = (int) Pictos.RegisterFollow;
						break;
					case EventSubtypes.TimeAtAbout24MovingDown :
						picto = (int) Pictos.UnregMidnight;
						break;
					case EventSubtypes.TimeAtAbout24MovingUp :
						picto = (int) Pictos.UnregFollow;
						break;
					case EventSubtypes.PlaceChoice :
						picto = (int) Pictos.PlaceEntry;
						break;
				}
				if (picto > -1)
				{
					Zf.FillRectangle(brushMark, end - 1, pos.Location.Y + 16, 3, 29);
					Zf.DrawImage(imageList.Images[picto], end - 8, pos.Location.Y);
					return;
				}
			}
			else if (_isOverlapping && !_isMarkerSet)
			{
				string text = string.Format("{0:HH:mm -> }", _overlapStart.ToLocalTime())
					+ TextResources.GetText(1947, "Zeitüberlappung von")
					+ " "
					+ Math.Floor(_overlapDuration.TotalMinutes).ToString()
					+ TextResources.GetText(1992, " Minute(n)");
				Zf.FillRectangle(_brushOverlapGraph, end, pos.Location.Y + 16, 2, 29);
				_infSpots.Add(new PanelSpot(end, pos.Y, text, _overlapStart.ToLocalTime()));
				_isMarkerSet = true;
			}
			else if (_isOverlapping)
			{
				return;
			}

			// Without an open bar, or with one that began before this day, start clamps 4 px left
			// of the area and the event's source icon is drawn there.
			if (LastBarGraphEvent == null)
			{
				start = 0;
			}
			else
			{
				start = pos.Location.X + (int)((LastBarGraphEvent.DateTime - dayStart).TotalMinutes / 1440 * pos.Size.Width);
			}

			if (start < pos.Location.X)
			{
				start = pos.Location.X - 4;
				if (eve != null)
				{
					switch (eve.EventType)
					{
						case EventTypes.DriverCard :
							Zf.DrawImage(imageList.Images[(int) Pictos.Card], start - 2, pos.Location.Y);
							break;
						case EventTypes.Vehicle :
							Zf.DrawImage(imageList.Images[(int) Pictos.VehicleUnit], start - 2, pos.Location.Y);
							break;
						case EventTypes.VuData :
						case EventTypes.VuSensorData :
							Zf.DrawImage(imageList.Images[(int) Pictos.DiscChart], start - 2, pos.Location.Y);
							break;
						case EventTypes.VuOut :
						case EventTypes.VuSensorOut :
							Zf.DrawImage(imageList.Images[(int) Pictos.Hand], start - 2, pos.Location.Y);
							break;
					}
				}
			}

			int height = 20;
			if (_isOverlapping && _isMarkerSet)
			{
				height = 12;
			}
			brushBar = _brushForeGround;
			// The bar colour follows the activity of the bar's starting event; no-card activity is
			// hatched only for Vehicle events and otherwise gets the pause brush, which the fill
			// below skips.
			if (LastBarGraphEvent != null)
			{
				switch (LastBarGraphEvent.EventSubType)
				{
					case EventSubtypes.DriverPause :
					case EventSubtypes.TeamPause :
					case EventSubtypes.ManualPause :
						brushBar = _brushPause;
						break;
					case EventSubtypes.DriverStandby :
					case EventSubtypes.TeamStandby :
					case EventSubtypes.ManualStandby :
						brushBar = _brushStandby;
						break;
					case EventSubtypes.DriverWork :
					case EventSubtypes.TeamWork :
					case EventSubtypes.ManualWork :
						brushBar = _brushWork;
						break;
					case EventSubtypes.DriverDrive :
					case EventSubtypes.TeamDrive :
					case EventSubtypes.ManualDrive :
						brushBar = _brushDrive;
						break;
					case EventSubtypes.NoCardPause :
						brushBar = _brushPause;
						break;
					case EventSubtypes.NoCardStandby :
						brushBar = LastBarGraphEvent.EventType == EventTypes.Vehicle ? _brushNoCardStandby : _brushPause;
						break;
					case EventSubtypes.NoCardWork :
						brushBar = LastBarGraphEvent.EventType == EventTypes.Vehicle ? _brushNoCardWork : _brushPause;
						break;
					case EventSubtypes.NoCardDrive :
						brushBar = LastBarGraphEvent.EventType == EventTypes.Vehicle ? _brushNoCardDrive : _brushPause;
						break;
					case EventSubtypes.TachoTimeOverlapBegin :
					case EventSubtypes.TachoTimeOverlapEnd :
						brushBar = _brushOverlapGraph;
						break;
					case EventSubtypes.PlusKeyEquipmentOff :
						// Height 0 means no bar is filled from an equipment-off event.
						height = 0;
						if (eve != null && Roules._optionSmalPauseIsWork && eve.DateTime - LastBarGraphEvent.DateTime < Roules._parSmalPause)
						{
							brushBar = Brushes.LightGreen;
						}
						else
						{
							brushBar = Brushes.LightSkyBlue;
						}
						break;
					// When the bar starts at a midnight marker, the colour comes from the event
					// that ends it.
					case EventSubtypes.TimeAtAbout00MovingDown :
					case EventSubtypes.TimeAtAbout24MovingDown :
					case EventSubtypes.TimeAtAbout00MovingUp :
					case EventSubtypes.TimeAtAbout24MovingUp :
						if (eve != null)
						{
							switch (eve.EventSubType)
							{
								case EventSubtypes.DriverDrive :
								case EventSubtypes.TeamDrive :
								case EventSubtypes.ManualDrive :
									brushBar = _brushDrive;
									break;
								case EventSubtypes.DriverWork :
								case EventSubtypes.TeamWork :
								case EventSubtypes.ManualWork :
									brushBar = _brushWork;
									break;
								case EventSubtypes.DriverStandby :
								case EventSubtypes.TeamStandby :
								case EventSubtypes.ManualStandby :
									brushBar = _brushStandby;
									break;
								case EventSubtypes.DriverPause :
								case EventSubtypes.TeamPause :
								case EventSubtypes.ManualPause :
									brushBar = _brushPause;
									break;
								case EventSubtypes.NoCardDrive :
									brushBar = LastBarGraphEvent.EventType == EventTypes.Vehicle ? _brushNoCardDrive : _brushPause;
									break;
								case EventSubtypes.NoCardStandby :
									brushBar = LastBarGraphEvent.EventType == EventTypes.Vehicle ? _brushNoCardStandby : _brushPause;
									break;
								case EventSubtypes.NoCardWork :
									brushBar = LastBarGraphEvent.EventType == EventTypes.Vehicle ? _brushNoCardWork : _brushPause;
									break;
								case EventSubtypes.NoCardPause :
									brushBar = _brushPause;
									break;
								case EventSubtypes.PlusKeyEquipmentOff :
									height = 0;
									if (Roules._optionSmalPauseIsWork && eve.DateTime - LastBarGraphEvent.DateTime < Roules._parSmalPause)
									{
										brushBar = Brushes.LightGreen;
									}
									else
									{
										brushBar = Brushes.LightSkyBlue;
									}
									break;
							}
						}
						break;
				}
			}

			// A 2 px wide, 45 px tall tick at the event time, coloured by the event's own
			// activity; skipped for the 12 px overlap marker case.
			if (eve != null && height != 12)
			{
				Brush brushMark = _brushForeGround;
				switch (eve.EventSubType)
				{
					case EventSubtypes.DriverPause :
					case EventSubtypes.NoCardPause :
					case EventSubtypes.TeamPause :
					case EventSubtypes.ManualPause :
						brushMark = _brushPause;
						break;
					case EventSubtypes.DriverStandby :
					case EventSubtypes.NoCardStandby :
					case EventSubtypes.TeamStandby :
					case EventSubtypes.ManualStandby :
						brushMark = _brushStandby;
						break;
					case EventSubtypes.DriverWork :
					case EventSubtypes.NoCardWork :
					case EventSubtypes.TeamWork :
					case EventSubtypes.ManualWork :
						brushMark = _brushWork;
						break;
					case EventSubtypes.DriverDrive :
					case EventSubtypes.TeamDrive :
						brushMark = _brushDrive;
						break;
					case EventSubtypes.NoCardDrive :
					case EventSubtypes.ManualDrive :
						if (LastBarGraphEvent != null && LastBarGraphEvent.EventType == EventTypes.Vehicle)
						{
							brushMark = _brushNoCardDrive;
						}
						else
						{
							brushMark = _brushPause;
						}
						break;
					case EventSubtypes.TachoTimeOverlapBegin :
					case EventSubtypes.TachoTimeOverlapEnd :
						brushMark = _brushOverlapGraph;
						break;
				}
				Zf.FillRectangle(brushMark, end, pos.Location.Y, 2, 45);
			}

			// Bars rise from the baseline at pos.Y + 45; pauses and uncoloured spans stay empty.
			// Team activities get a T just left of the bar start.
			if (LastBarGraphEvent != null && height > 0 && brushBar != _brushPause && brushBar != _brushForeGround)
			{
				Zf.FillRectangle(brushBar, start + 2, pos.Location.Y + 45 - height, end - start - 2, height);
				if (LastBarGraphEvent.EventSubType == EventSubtypes.TeamDrive || 
					LastBarGraphEvent.EventSubType == EventSubtypes.TeamWork || 
					LastBarGraphEvent.EventSubType == EventSubtypes.TeamStandby)
				{
					Zf.DrawString("T", new Font(TFont.Name, 10, TFont.Style | FontStyle.Bold), Brushes.DarkBlue, start - 6, pos.Location.Y + 50 - height);
				}
			}

			if (eve != null && height != 12)
			{
				// The source icon is drawn when the source type changes, at the day's first
				// instant, or for types ordered at or after VuSensorOut.
				if (LastBarGraphEvent == null || 
					(eve.EventType != LastBarGraphEvent.EventType || eve.DateTime == dayStart || eve.EventType >= EventTypes.VuSensorOut))
				{
					switch (eve.EventType)
					{
						case EventTypes.DriverCard :
							Zf.DrawImage(imageList.Images[(int) Pictos.Card], end - 7, pos.Location.Y);
							break;
						case EventTypes.Vehicle :
							Zf.DrawImage(imageList.Images[(int) Pictos.VehicleUnit], end - 7, pos.Location.Y);
							break;
						case EventTypes.VuData :
						case EventTypes.VuSensorData :
							Zf.DrawImage(imageList.Images[(int) Pictos.DiscChart], end - 7, pos.Location.Y);
							break;
						case EventTypes.VuOut :
						case EventTypes.VuSensorOut :
							Zf.DrawImage(imageList.Images[(int) Pictos.Hand], end - 7, pos.Location.Y);
							break;
					}
				}
			}

			// Place and midnight marker events do not start a new bar.
			if (eve != null && 
				eve.EventSubType != EventSubtypes.PlaceBeginMulti && 
				eve.EventSubType != EventSubtypes.PlaceEndMulti && 
				eve.EventSubType != EventSubtypes.TimeAtAbout00MovingDown && 
				eve.EventSubType != EventSubtypes.TimeAtAbout00MovingUp && 
				eve.EventSubType != EventSubtypes.TimeAtAbout24MovingDown && 
				eve.EventSubType != EventSubtypes.TimeAtAbout24MovingUp)
			{
				LastBarGraphEvent = eve;
			}
		}

		/// <summary>
		/// Indices into _weekColumns; last gives the array length. Member names plus the report
		/// number form the setting keys checked by InitColumn, so renaming a member changes which
		/// setting shows the column.
		/// </summary>
		internal enum WeekCol
		{
			week_view = 0,
			weekDay_view,
			begin_view,
			end_view,
			driveTime_view,
			workTime_view,
			standByTime_view,
			totalWorkTime_view,
			pauses_view,
			presenceTime_view,
			driveInterruptTime_view,
			optionalTime_view,
			optTimeType_view,
			abscenceTime_view,
			absTimeType_view,
			balanceHoliday_view,
			relevantSoldTime_view,
			shouldTime_view,
			overTime_view,
			overTimeSaldo_view,
			overTimeSaldoLaw_view,
			vehicleDrivenKilometers_view,
			Remarks_view,
			vehicleKilometersAtMidnight_view,
			vehicle_view,
			beginvh_view,
			endvh_view,
			driveTimevh_view,
			workTimevh_view,
			standByTimevh_view,
			pausesvh_view,
			presenceTimevh_view,
			vehicleDrivenKilometersvh_view,
			vehicleBeginKilometersvh_view,
			vehicleEndKilometersvh_view,
			last
		}

		/// <summary>
		/// Position, width and two totals of a week table column: tot1 and totT1 for the current
		/// week, cleared when the week total is drawn, tot2 and totT2 for the whole range, cleared
		/// at the grand total. Integers hold kilometres and TimeSpans hold times.
		/// </summary>
		private class WeekColumn
		{
			public int X;
			public int Width;
			public int tot1;
			public int tot2;
			public TimeSpan totT1;
			public TimeSpan totT2;

			public WeekColumn(int x, int width)
			{
				X = x;
				Width = width;
				tot1 = 0;
				tot2 = 0;
				totT1 = TimeSpan.Zero;
				totT2 = TimeSpan.Zero;
			}

			public void  TotAdd(int tot)
			{
				tot1 += tot;
				tot2 += tot;
			}

			public void TotAdd(TimeSpan tot)
			{
				totT1 += tot;
				totT2 += tot;
			}

			/// <summary>
			/// Overwrites both totals; used for balances, whose total is the latest value.
			/// </summary>
			public void TotSet(int tot)
			{
				tot1 = tot;
				tot2 = tot;
			}

			public void TotSet(TimeSpan tot)
			{
				totT1 = tot;
				totT2 = tot;
			}

			/// <summary>
			/// These return a total and reset it to zero, so each total line is drawn only once.
			/// </summary>
			public int Tot1Clear()
			{
				int result = tot1;
				tot1 = 0;
				return result;
			}

			public int Tot2Clear()
			{
				int result = tot2;
				tot2 = 0;
				return result;
			}

			public TimeSpan TotT1Clear()
			{
				TimeSpan result = totT1;
				totT1 = TimeSpan.Zero;
				return result;
			}

			public TimeSpan TotT2Clear()
			{
				TimeSpan result = totT2;
				totT2 = TimeSpan.Zero;
				return result;
			}
		}
		/// <summary>
		/// null entries are hidden or non-fitting columns; rebuilt by InitColumns.
		/// </summary>
		private WeekColumn[] _weekColumns;

		/// <summary>
		/// Draws the day's speed graph from Vehicle events of subtype Unknown0x7101, whose value
		/// holds max, a value named avail and 60 Base64-encoded one-second speed samples, separated
		/// by ;. 140 km/h maps to the full 150 px above the zero line. It also counts seconds with
		/// speed and sums distance, shown when licensed, and advances pos.Y only when such events
		/// exist.
		/// </summary>
		public void Speed(Graphics graphObj, DateTime day, int report, 
      EventsCollection events, DateTime speedA, DateTime speedE)
		{
			Font font = new Font("Arial", 8, FontStyle.Regular);
			Pen pen;
			double size;

			int speedHalfGraphHeight = 150;
			int speedZero = pos.Y + speedHalfGraphHeight;

			int marked    =  0;
			// 49 grid lines (every 30 minutes), or 97 (every 15 minutes) above 2000 px; every
			// second or fourth line is darker, which marks full hours.
			int count     =  49;
			int show      =   2;
			int speed = 0;
			int speedSeconds = 0;
			int tempo = 0;
			DateTime dDay = day.ToUniversalTime();

			marked = pos.Left;
			size = (double)pos.Width / ((double)48);

			if (pos.Width > 2000)
			{
				count = 48+49;
				show  = 4;
				size = (double) pos.Width / ((double) 96);
			}
			bool found = false;
			int velocity_per_second;
			int dist, distLast;
			double distDay, velo;

			Size s = pos.Size;
			// Bar width for one minute, at least 1 px; a 1440 px area gives 2.
			velocity_per_second = s.Width/1440+1;
			distDay = 0;
			distLast = 0;
			velo = 0;
			foreach(Event events_entry in events)
			{
				// Stops at the first event after the day, relying on the collection's time order.
				if (events_entry.DateTime > dDay.AddDays(1))
				{
					break;
				}
				if (events_entry.DateTime > dDay
					&& events_entry.EventType == EventTypes.Vehicle
					&& events_entry.EventSubType == EventSubtypes.Unknown0x7101
					)
				{
					found = true;
					string[] textv = events_entry.Value.Split(';');
					byte max  = byte.Parse(textv[0]);
					byte avail = byte.Parse(textv[1]);
					byte[] speedValues = System.Convert.FromBase64String(textv[2]);
					// Up to 8000 px one bar per event: avail in purple from the zero line and max
					// in light pink above it. Example: avail 70 rises 70 / 140 * 150 = 75 px.
					if (pos.Width <= 8000)
					{
						dist = pos.Left +(int)((((TimeSpan)(events_entry.DateTime.ToLocalTime()-day)).TotalMinutes / 1440) * pos.Size.Width);
						int graphBarAvail = (int) speedZero - (int)((( (double) avail/140) * (double) speedHalfGraphHeight));
						graphObj.FillRectangle(Brushes.Purple, dist, graphBarAvail, velocity_per_second, pos.Y + speedHalfGraphHeight - graphBarAvail);
						int graphBarMax = pos.Y + speedHalfGraphHeight - (int)((( (double) max/140) * (double) speedHalfGraphHeight));
						graphObj.FillRectangle(Brushes.LightPink, dist, graphBarMax, velocity_per_second, graphBarAvail - graphBarMax);

					}
					else
					{
						// Wider areas draw max as one bar and the samples in groups of four
						// seconds, each bar the group mean scaled to 140 km/h (sum / 560), plus a
						// plum line at avail.
						dist = pos.Left +(int)((((TimeSpan)(events_entry.DateTime.ToLocalTime()-day)).TotalMinutes / 1440) * pos.Size.Width);
						int graphBarMax = pos.Y + speedHalfGraphHeight - (int)((( (double) max/140) * (double) speedHalfGraphHeight));
						graphObj.FillRectangle(Brushes.LightPink, dist, graphBarMax, velocity_per_second, pos.Y + speedHalfGraphHeight - graphBarMax);
						for(int dd = 0; dd < 60; dd += 4)
						{
							// Any failure while drawing a group, such as a decoded array shorter
							// than 60 bytes, ends this event's groups.
							try
							{
								distLast = pos.Left +(int)((((TimeSpan)(events_entry.DateTime.ToLocalTime()-day)).TotalMinutes / 1440) * pos.Size.Width
									+ dd*pos.Width/86400d);
								int graphBarCount = pos.Y + speedHalfGraphHeight
									- (int)(((double)(speedValues[dd]+speedValues[dd+1]+speedValues[dd+2]+speedValues[dd+3])/560) * (double) speedHalfGraphHeight);
								graphObj.FillRectangle(Brushes.Purple, distLast, graphBarCount, 2, pos.Y + speedHalfGraphHeight - graphBarCount);
							}
							catch
							{
								break;
							}
						}

						int graphBarAvail2 = pos.Y + speedHalfGraphHeight - (int)((( (double) avail/140) * (double) speedHalfGraphHeight));
						graphObj.DrawLine(Pens.Plum, dist, graphBarAvail2, dist+velocity_per_second, graphBarAvail2);
					}
					distDay = 0;
					// Counts seconds with non-zero speed and sums the samples; divided by 3600 the
					// sum gives km for km/h samples, so 60 seconds at 90 add 1.5 km. Only events
					// inside speedA to speedE feed tempo and velo.
					for(int dd = 0; dd < 60; dd ++)
					{
						speed = speedValues[dd];
						if(speed > 0)
						{
							speedSeconds ++;
							if (events_entry.DateTime.ToLocalTime() >= speedA && events_entry.DateTime.ToLocalTime() < speedE)
								tempo ++;
							distDay += (double)speed;
						}
					}
					if (events_entry.DateTime.ToLocalTime() >= speedA && events_entry.DateTime.ToLocalTime() < speedE)
						velo += distDay/3600;
				}
			}
			if (found)
			{
				/////////////////////////////////
				for (int h=0; h<=count; h++)
				{
					pen = Pens.LightGray;
					if ((h+1) % show == 0)
					{
						pen = Pens.Gray;
					}

					graphObj.DrawLine(pen, marked, pos.Y + 3, marked, pos.Y + speedHalfGraphHeight);

					marked = pos.X + (int)(h * size);
				}

				// Seven speed labels, 0 to 120 km/h, 21 px apart (150 / 7 in integers), repeated
				// every 650 px.
				for (int h=0; h<=120; h +=20)
				{
					graphObj.DrawLine(Pens.Gray, pos.Left, speedZero, pos.Right, speedZero);
					for (int x=0; x<pos.Width-200; x += 650)
					{
						graphObj.DrawString(TextResources.GetText(94,"{0:0 km/h}",h), font, Brushes.Gray, pos.Left + x + 5, speedZero - font.GetHeight());
					}
					speedZero -= speedHalfGraphHeight/7;
				}
				// The summary lines appear only when the licence check returns a positive count.
				if (Licenceing.CheckCount(90) > 0)
				{
					TimeSpan duration = TimeSpan.FromSeconds(speedSeconds);
					TimeSpan durationRange = TimeSpan.FromSeconds(tempo);
					graphObj.FillRectangle(Brushes.White, pos.Left + 80, pos.Y+8, 430, font.Height);
					graphObj.DrawString(TextResources.GetText(1874,
            "Sekundengenaue Lenkzeit pro Tag mit Geschwindigkeit: {0}", duration.ToString()), 
						font, Brushes.Blue, pos.Left + 80, pos.Y + 8);
					// The range line needs speedA on this day and speedE after it.
					if (speedA.Date == day && speedE > speedA)
					{
						graphObj.FillRectangle(Brushes.White, pos.Left + 80, pos.Y+28, 480, font.Height);
						graphObj.DrawString(TextResources.GetText(1875,
              "Sekundengenaue Lenkzeit: {0} Std.;  Km aus Geschwindigeit {1:0.000} Km  von {2:HH:mm} bis {3:HH:mm}", 
              DriverRoules.FormatTimeSpan(durationRange), velo, speedA, speedE), 
							font, Brushes.Blue, pos.Left + 80, pos.Y + 28);
					}
				}
				pos.Y += speedHalfGraphHeight+5;
			}
		}


		/// <summary>
		/// Lists one infringement in two or three lines: an optional driver label, date and time
		/// with a type icon and the end and article text, then the short text; pos.Y moves below
		/// them.
		/// </summary>
		public void InfringementLine(Graphics graph, ref Rectangle zf, Roules.Infringement infringement)
		{
			// Number 16 is never listed, here or in InfringementsGraph.
			if (infringement.Number == 16)
				return;

			///////////////////////////////////
			// Fahrer anzeigen
			if (infringement.DriverLabel.Length > 0)
			{
				// A driver label starts a new group with 3 px spacing and its own line.
				pos.Y+=3;
				///////////////////////////////////
				// zwischen Fahrern zeilenvorschub
				graph.DrawString(infringement.DriverLabel, nFont, _brushForeGround, pos.X, pos.Y);
				pos.Y += nFont.Height;
				///////////////////////////////////
			}

			string text = string.Format("{0} {1}", infringement.Start.ToShortDateString(), infringement.Start.ToShortTimeString());

			graph.DrawString(text, nFont, _brushForeGround, pos.X, pos.Y);

			// Speed and technical infringements have their own icons; daily, weekly and any other
			// type use the warning icon.
			int picto = 0;
			switch (infringement.Type)
			{
				case Infringement.InfringementType.DailyInfringement :
				case Infringement.InfringementType.WeeklyInfringement :
				default : 
					picto = (int) Illustrator.Pictos.Warning;
					break;
				case Infringement.InfringementType.SpeedInfringement :
					picto = (int) Illustrator.Pictos.InfringmentSpeed;
					break;
				case Infringement.InfringementType.Technical :
					picto = (int) Illustrator.Pictos.TechnicalFault;
					break;
			}

			graph.DrawImage(imageList.Images[picto], pos.X + 100, pos.Y);

			text = "";
			// The end is shown only when after the start, and the article text always follows.
			if (infringement.End > infringement.Start)
			{
				text += TextResources.GetText(252, "bis");
				text += string.Format(" {0} {1}", infringement.End.ToShortDateString(), infringement.End.ToShortTimeString());
			}
			text = text + "  " + infringement.ArticleText;

			graph.DrawString(text, nFont, _brushForeGround, pos.X + 120, pos.Y);
			pos.Y += nFont.Height;

			graph.DrawString(infringement.ShortText, nFont, _brushForeGround, pos.X + 120, pos.Y);
			pos.Y += nFont.Height;
		}


		/// <summary>
		/// Draws the day's infringements as yellow bands with shortened text, plus an icon and spot
		/// at each one starting after midnight.
		/// </summary>
		public void InfringementsGraph(Graphics Zf, Rectangle zf, DateTime day, PanelSpots iSpots)
		{
			int x0, x1, x2;

			Roules.Infringements infringes = Roules.GetInfringements(day);
			// Sorted so each band can be cut off at the next infringement's start.
			infringes.Sort();

			for (int j=0; j<infringes.Count; j++)
			{
				Roules.Infringement profile = infringes.Get(j);
				if (profile.Number == 16)
					continue;

				TimeSpan _diff = profile.Start - day;
				// x positions use pos.X with zf.Width as the day width.
				x0 = pos.X + (int)((_diff.TotalMinutes / 1440) * zf.Width);
				_diff = profile.End - day;
				x1 = pos.X + (int)((_diff.TotalMinutes / 1440) * zf.Width);
				if (j+1 < infringes.Count)
				{
					_diff = infringes.Get(j + 1).Start - day;
					x2 = pos.X + (int)((_diff.TotalMinutes / 1440) * zf.Width);
					if (x2 < x1)
					{
						x1 = x2;
					}
				}
						
				// Yellow band one text line high, 15 px below pos.Y, plus a 35 px marker at the
				// start of infringements beginning after midnight.
				Zf.FillRectangle(_brushBreachBackGround, x0, pos.Y+15, x1 - x0, nFont.Height);
				if (profile.Start > day)
					Zf.FillRectangle(_brushBreachBackGround, x0, pos.Y + 15, 2, 35);
				string text = profile.ShortText;
				// An infringement starting exactly at midnight is prefixed with dots.
				if (profile.Start == day)
					text = "...." + profile.ShortText;
				int fullLength = text.Length;

				// Shortened until it fits the band minus 20 px, with ... added when cut; a result
				// under 6 characters becomes the number if more than 2 characters remain, else
				// nothing. Example: Ta plus ... is 5 characters, so the number is shown.
				while(Zf.MeasureString(text, nFont).Width > x1 - x0 - 20 && text.Length > 0)
				{
					text = text.Substring(0, text.Length-1);
				}
				if (text.Length != fullLength)
					text += "...";
				if (text.Length < 6)
				{
					if (text.Length > 2)
						text = profile.Number.ToString();
					else
						text = "";
				}
				// Only infringements starting after midnight get an icon and a spot; the others
				// show their text alone.
				if (profile.Start > day)
				{
					Zf.DrawString(text, nFont, _brushForeGround, x0 + 8, pos.Y + 15);
					int picto = 0;
					switch (profile.Type)
					{
						case Infringement.InfringementType.DailyInfringement :
						case Infringement.InfringementType.WeeklyInfringement :
						default : 
							picto = (int) Illustrator.Pictos.Warning;
							break;
						case Infringement.InfringementType.SpeedInfringement :
							picto = (int) Illustrator.Pictos.InfringmentSpeed;
							break;
						case Infringement.InfringementType.Technical :
							picto = (int) Illustrator.Pictos.TechnicalFault;
							break;
					}

					if (profile.ShowDetail)
					{
						// Detailed infringements use a 32 px warning image from resources when
						// available, otherwise the list's warning icon.
						Zf.DrawImage(_resources != null ? (Image) _resources.GetObject("img_warning") : imageList.Images[(int) Pictos.Warning], x0-15, pos.Y-8, 32, 32);
					}
					else
					{
						Zf.DrawImage(imageList.Images[picto], x0 - 6, pos.Y + 15);
					}
					iSpots.Add(new PanelSpot(x0 - 6, pos.Y + 15, profile.Number, profile.Start));
				}
				else
				{
					Zf.DrawString(text, nFont, _brushForeGround, x0, pos.Y + 15);
				}
			}
		}

		/// <summary>
		/// Vehicle bands for the day, like VehiclesGraph except that the difference is shown only
		/// when KmAnfang is strictly below KmEnde, so equal positive readings show = ?? km.
		/// </summary>
		public void OverlapGraph(Graphics Zf, DateTime day, int report, bool printing)
		{
			int start, end;
			PeriodActivityCollection vehiclesInfos = this.Roules.DisplayVehicles(day);

			if (vehiclesInfos == null || vehiclesInfos.Count < 1)
			{
				return;
			}
			vehiclesInfos.Sort();

			for (int j=0; j<vehiclesInfos.Count; j++)
			{
				PeriodActivity vehicles = vehiclesInfos.Get(j);
				TimeSpan _diff = vehicles.Start - day;
				start = pos.X + (int)((_diff.TotalMinutes / 1440) * pos.Width);
				_diff = vehicles.End - day;
				end = pos.X + (int)((_diff.TotalMinutes / 1440) * pos.Width);
				Brush backBrush = Brushes.LightBlue;
				if (vehicles.Marked)
					backBrush = Brushes.LemonChiffon;
				// Black-and-white printing draws 20 px bands, everything else 70 px.
				if (printing && Settings.GetParam("printSW_view" + report, true))
					Zf.FillRectangle(backBrush, start, pos.Y + 5, end - start, 20);
				else
					Zf.FillRectangle(backBrush, start, pos.Y + 5, end - start, 70);
				// Names beginning with < are not shown.
				string text = vehicles.Name;
				if (text.StartsWith("<"))
					text = "";
				// Odometer text: start, end when known, then the distance; Km 1000 - Km 1250 gives
				// = 250 km.
				if (vehicles.KmAnfang > 0)
				{
					text += " Km " + vehicles.KmAnfang;
					if (vehicles.KmEnde > 0)
						text += " - Km " + vehicles.KmEnde;
					if (vehicles.KmAnfang < vehicles.KmEnde)
						text += " = " + (vehicles.KmEnde - vehicles.KmAnfang) + " km";
					else if (vehicles.KmEnde > 0)
						text += " = ?? km";
				}
				// The spot keeps the full text before it is shortened.
				_infSpots.Add(new PanelSpot(start, pos.Y, text, day));
				// Shortened to the band width minus 20 px; fewer than 6 characters left become ...
				// .
				while(Zf.MeasureString(text, nFont).Width > end - start - 20 && text.Length > 0)
				{
					text = text.Substring(0, text.Length-1);
				}
				if (text.Length < 6)
				{
					text = "...";
				}
				Zf.DrawString(text, nFont, _brushForeGround, start+20, pos.Y + 5);
				Zf.DrawImage(imageList.Images[(int)Pictos.Vehicle],start+3, pos.Y+5);
			}
		}

		/// <summary>
		/// Draws each vehicle's use of the day as a band from start to end with its name, odometer
		/// readings and distance, recording an info spot per band; nothing is drawn when Roules
		/// returns no vehicles.
		/// </summary>
		public void VehiclesGraph(Graphics Zf, DateTime day, int report, bool printing)
		{
			int start;
			int end;
			PeriodActivityCollection vehiclesInfos = this.Roules.DisplayVehicles(day);
			TimeSpan _diff;

			if (vehiclesInfos == null || vehiclesInfos.Count < 1)
			{
				return;
			}
			vehiclesInfos.Sort();

			for (int j=0; j<vehiclesInfos.Count; j++)
			{
				PeriodActivity vehicles = vehiclesInfos.Get(j);
				_diff = vehicles.Start - day;
				start = pos.X + (int)((_diff.TotalMinutes / 1440) * pos.Width);
				_diff = vehicles.End - day;
				end = pos.X + (int)((_diff.TotalMinutes / 1440) * pos.Width);
				Brush backBrush = Brushes.LightBlue;
				if (vehicles.Marked)
					backBrush = Brushes.LemonChiffon;
				if (printing && Settings.GetParam("printSW_view" + report, true))
					Zf.FillRectangle(backBrush, start, pos.Y + 5, end - start, 20);
				else
					Zf.FillRectangle(backBrush, start, pos.Y + 5, end - start, 70);
				string text = vehicles.Name;
				if (text.StartsWith("<"))
					text = "";
				if (vehicles.KmAnfang > 0)
				{
					text += " Km " + vehicles.KmAnfang;
					if (vehicles.KmEnde > 0)
						text += " - Km " + vehicles.KmEnde;
					// Equal readings give = 0 km; an end below the start gives = ?? km.
					if (vehicles.KmAnfang <= vehicles.KmEnde)
						text += " = " + (vehicles.KmEnde - vehicles.KmAnfang) + " km";
					else if (vehicles.KmEnde > 0)
						text += " = ?? km";
				}
				_infSpots.Add(new PanelSpot(start, pos.Y, text, day));
				while(Zf.MeasureString(text, nFont).Width > end - start - 20 && text.Length > 0)
				{
					text = text.Substring(0, text.Length-1);
				}
				if (text.Length < 6)
				{
					text = "...";
				}
				Zf.DrawString(text, nFont, _brushForeGround, start+20, pos.Y + 5);
				Zf.DrawImage(imageList.Images[(int)Pictos.Vehicle], start+3, pos.Y+5);
			}
		}

		/// <summary>
		/// Draws driver bands for the day: each driver's in/out intervals as bands, then the
		/// driver's name, readings and distance at its overall start, with an info spot.
		/// </summary>
		public void DriversGraph(Graphics Zf, DateTime day, int report, bool printing)
		{
			int start;
			int end;
			int j1 = 0;
			PeriodActivityCollection drivers = this.Roules.DisplayDrivers(day);
			PeriodActivityCollection driversInOut = this.Roules.DisplayDriversInOut(day);
			TimeSpan _diff;
			PeriodActivity driver;
			PeriodActivity driverInOut;

			if (drivers == null || drivers.Count < 1)
			{
				return;
			}
			drivers.Sort();
			driversInOut.Sort();

			for (int j=0; j<drivers.Count; j++)
			{
				driver = drivers.Get(j);
				// j1 walks the sorted in/out list across all drivers; each driver takes the
				// entries starting before its end, and the inner loop stops when Get returns null.
				driverInOut = driversInOut.Get(j1);
				// Drivers whose effective end lies in year 2106 or later are left out.
				if (driver.EffEnd.Year < 2106)
				{
					Brush backBrush = Brushes.LightBlue;
					if (driver.Marked)
						backBrush = Brushes.LemonChiffon;

					while (driverInOut != null && driverInOut.Start < driver.End)
					{
						_diff = driverInOut.Start - day;
						start = pos.X + (int)((_diff.TotalMinutes / 1440) * pos.Width);
						_diff = driverInOut.End - day;
						end = pos.X + (int)((_diff.TotalMinutes / 1440) * pos.Width);
						if (printing && Settings.GetParam("printSW_view" + report, true))
							Zf.FillRectangle(backBrush, start, pos.Y + 5, end - start, 20);
						else
							Zf.FillRectangle(backBrush, start, pos.Y + 5, end - start, 70);
						driverInOut = driversInOut.Get(++j1);
					}

					_diff = driver.Start - day;
					start = pos.X + (int)((_diff.TotalMinutes / 1440) * pos.Width);
					_diff = driver.End - day;
					end = pos.X + (int)((_diff.TotalMinutes / 1440) * pos.Width);
					// Label and spot are built as in VehiclesGraph, placed at the driver's overall
					// start.
					string text = driver.Name;
					if (text.StartsWith("<"))
						text = "";
					if (driver.KmAnfang > 0)
					{
						text += " Km " + driver.KmAnfang;
						if (driver.KmEnde > 0)
							text += " - Km " + driver.KmEnde;
						if (driver.KmAnfang <= driver.KmEnde)
							text += " = " + (driver.KmEnde - driver.KmAnfang) + " km";
						else if (driver.KmEnde > 0)
							text += " = ?? km";
					}
					_infSpots.Add(new PanelSpot(start, pos.Y, text, day));
					while(Zf.MeasureString(text, nFont).Width > end - start - 20 && text.Length > 0)
					{
						text = text.Substring(0, text.Length-1);
					}
					if (text.Length < 6)
					{
						text = "...";
					}
					Zf.DrawString(text, nFont, _brushForeGround, start+20, pos.Y + 5);
					// Names beginning with NoCard get the warning icon instead of the driver icon.
					if (text.Length >= 6 && text.Substring(0, 6) == "NoCard")
						Zf.DrawImage(imageList.Images[(int)Pictos.Warning], start+2, pos.Y+5);
					else
						Zf.DrawImage(imageList.Images[(int)Pictos.Driver], start+2, pos.Y+5);
				}
			}
		}

		/// <summary>
		/// Uses the card's first and last dates as the range.
		/// </summary>
		public void VehiclesList(Graphics Zf, EventsCollection events)
		{
			VehiclesList(Zf, events, _cardFirst, _cardLast);
		}

		public void VehiclesList(Graphics Zf, EventsCollection events, DateTime startDate, DateTime endDate)
		{
      // Nur das heraussuchen was in das angegebene Zeitfenster passt,
      // Dabei entspricht das Zeitfenster entweder den als Parameter übergebenen Angaben
      // Oder der gesamt Zeitraum der Karte wird genommen
			PeriodActivityCollection list;

			// One day is added to the end date so the whole last day is included.
			list = this.Roules.DisplayVehiclesSummary(startDate, endDate.AddDays(1));

			if (list != null && list.Count > 0)
			{
				Font iFont = new Font(nFont.Name, 9, nFont.Style);
				string text;

				if (list.Count == 1)
					text = TextResources.GetText(97, "{0} Fahrzeug: ", list.Count);
				else
					text = TextResources.GetText(98, "{0} Fahrzeuge: ", list.Count);

				Zf.DrawString(text, iFont, _brushForeGround, pos.X, pos.Y);
				foreach (PeriodActivity zList in list)
				{
					text = zList.Name.Trim();
          // Name, period and kilometres; the heading sits at pos.X and entries 90 px to the right,
          // one line each.
          text += TextResources.GetText(1127, " vom {0:dd.MM.yy} bis {1:dd.MM.yy} ({2:#,###,##0} km  {3:#,###,##0} - {4:#,###,##0} ) ",
						zList.Start, zList.End,zList.EffKm, zList.KmAnfang, zList.KmEnde);
					Zf.DrawString(text, iFont, _brushForeGround, pos.X + 90, pos.Y);
					pos.Y += (int) iFont.GetHeight();
				}
			}
		}

		public void DriversList(Graphics Zf, EventsCollection events)
		{
			DriversList(Zf, events, _cardFirst, _cardLast);
		}

		public void DriversList(Graphics Zf, EventsCollection events, DateTime startDate, DateTime endDate)
		{
			Font iFont = new Font(nFont.Name, 9, nFont.Style);
			PeriodActivityCollection list;
			list = this.Roules.DisplayDriversSummary(startDate, endDate.AddDays(1));

			if (list != null && list.Count > 0)
			{
				string text;
				// Singular and plural use the same text.
				if (list.Count == 1)
					text = TextResources.GetText(880, "{0} Fahrer: ", list.Count);
				else
					text = TextResources.GetText(880, "{0} Fahrer: ", list.Count);

				Zf.DrawString(text, iFont, _brushForeGround, pos.X, pos.Y);
				foreach (PeriodActivity zList in list)
				{
					text = zList.Name.Trim();
					// Like the vehicle list, with the inserted duration added.
					text += TextResources.GetText(1670, " vom {0} bis {1} {5} h ({2:#,###,##0} km  {3:#,###,##0} - {4:#,###,##0} ) ",
						zList.Start.ToShortDateString(), zList.End.ToShortDateString(),zList.EffKm, zList.KmAnfang, zList.KmEnde, DriverRoules.FormatTimeSpan(zList.InsertedDuration));
					Zf.DrawString(text, iFont, _brushForeGround, pos.X + 90, pos.Y);
					pos.Y += (int) iFont.GetHeight();
				}
			}
		}

		/// <summary>
		/// Draws one event row per call: events of the day are counted from the first, and only the
		/// one whose index equals Line is drawn, after which Line is advanced. Line becomes -1 when
		/// the day's events are used up, and the method returns early near pageBodyBottom so the
		/// caller can continue on a new page.
		/// </summary>
		public void EventList(Graphics graph, DateTime day, ref int Line, EventsCollection events, int pageBodyBottom, bool supressDriverEvents)
		{
			Event _event;
			int i = 0;
			EventsCollectionFilter oldFilter = events.Filter;
			long km;

			events.SetFilter(EventTypes.Undefined, new EventSubtypes[1]);
			events._fromDate = day.ToUniversalTime();
			events._toDate = day.AddDays(1).ToUniversalTime();
			Event lastEvent;
			lastEvent = null;
			_event = events.MoveFirst(day.ToUniversalTime());
			int y, y2;
			string text;

			while(_event != null)
			{
				// Reaching the next day ends the list with Line -1.
				if (_event.DateTime >= day.AddDays(1).ToUniversalTime())
				{
					Line = -1;
					return;
				}
				// Speed-sample events are never listed and do not count toward the index.
				if (_event.EventSubType == EventSubtypes.Unknown0x7101)
				{
					_event = events.GetNext();
					continue;
				}
				// With supressDriverEvents set, card events are skipped and not counted.
				if (_event.EventType == EventTypes.DriverCard && supressDriverEvents != false)
				{
					_event = events.GetNext();
					continue;
				}
				// Only the event at index Line is drawn; earlier ones are only counted.
				if (i == Line)
				{
					y2 = -1;
					y = -1;
					// Source icon by raw Pictos value: 1 card, 2 disc chart, 3 hand, 8 vehicle
					// unit; -1 means none.
					switch(_event.EventType)
					{
						case EventTypes.DriverCard :
							y2 = 1;
							break;
						case EventTypes.VuData :
							y2 = 2;
							break;
						case EventTypes.VuSensorData :
							y2 = 2;
							break;
						case EventTypes.Vehicle :
							y2 = 8;
							break;
						case EventTypes.VuOut :
							y2 = 3;
							break;
						case EventTypes.VuSensorOut :
							y2 = 3;
							break;
					}

					// Activity icon by raw Pictos value, for example 4 drive, 7 rest, 28 overlap,
					// 0 warning.
					switch (_event.EventSubType)
					{
						case EventSubtypes.DriverDrive :
						case EventSubtypes.NoCardDrive :
						case EventSubtypes.TeamDrive :
						case EventSubtypes.ManualDrive :
						case EventSubtypes.CoDriverTeamDrive :
							y = 4;
							break;
						case EventSubtypes.DriverWork :
						case EventSubtypes.NoCardWork :
						case EventSubtypes.TeamWork :
						case EventSubtypes.ManualWork :
						case EventSubtypes.CoDriverTeamWork :
							y = 5;
							break;
						case EventSubtypes.DriverStandby :
						case EventSubtypes.NoCardStandby :
						case EventSubtypes.TeamStandby :
						case EventSubtypes.ManualStandby :
						case EventSubtypes.CoDriverTeamStandby :
							y = 6;
							break;
						case EventSubtypes.DriverPause :
						case EventSubtypes.NoCardPause :
						case EventSubtypes.TeamPause :
						case EventSubtypes.ManualPause :
						case EventSubtypes.CoDriverTeamPause :
							y = 7;
							break;
						case EventSubtypes.PlusKeyEquipmentOn : 
							y = 9;
							break;
						case EventSubtypes.PlusKeyEquipmentOff : 
							y = 10;
							break;
						case EventSubtypes.CardInsertionSlot1      : 
						case EventSubtypes.CardInsertionSlot2      : 
							y = 1;
							break;
						case EventSubtypes.CardWithdrawalSlot1  : 
						case EventSubtypes.CardWithdrawalSlot2  : 
							y = 11;
							break;
						case EventSubtypes.TachoTimeOverlapBegin :
						case EventSubtypes.TachoTimeOverlapEnd :
							y = 28;
							break;
						case EventSubtypes.ControlDeviceNotRequiredBegin : 
							y = 15;
							break;
						case EventSubtypes.ControlDeviceNotRequiredEnd : 
							y = 16;
							break;
						case EventSubtypes.FerryTrainOutBegin : 
							y = 14;
							break;
						case EventSubtypes.TimeAtAbout00MovingDown : 
							y = 19;
							break;
						case EventSubtypes.TimeAtAbout00MovingUp : 
							y = 20;
							break;
						case EventSubtypes.TimeAtAbout24MovingDown : 
							y = 21;
							break;
						case EventSubtypes.TimeAtAbout24MovingUp : 
							y = 22;
							break;
						case EventSubtypes.PlaceChoice : 
							y = 12;
							break;
						case EventSubtypes.SpeedInfringement : 
						case EventSubtypes.PowerReserve : 
						case EventSubtypes.VuOverspeedInfringement : 
						case EventSubtypes.VuTechnicalDataFault : 
							y = 0;
							break;
					}
					// Date and time in local time at pos.X.
					text = String.Format("{0:d} {1:HH:mm}", _event.DateTime.ToLocalTime(), _event.DateTime.ToLocalTime());
					// Overlap events swap the shared foreground brush: after a begin it stays
					// orange until an end event restores _lastBrush, and all text drawn with
					// _brushForeGround in between, here and in other methods, takes that colour.
					if (_event.EventSubType == EventSubtypes.TachoTimeOverlapBegin ||
            _event.EventSubType == EventSubtypes.TachoTimeOverlapEnd)
					{
						_brushForeGround = _brushOverlapLimiter;
					}
					graph.DrawString(text, nFont, _brushForeGround, pos.X, pos.Y);
					text = "";
					// Localised label by subtype; subtypes without a text fall back to the enum
					// name.
					if (_event.EventSubType == EventSubtypes.DriverWork)
					{
						text = TextResources.GetText(80,"Arbeit");
					}
					else if (_event.EventSubType == EventSubtypes.DriverDrive)
					{
						text = TextResources.GetText(100,"Fahrt");
					}
					else if (_event.EventSubType == EventSubtypes.DriverStandby) 
					{
						text = TextResources.GetText(101,"Bereitschaft");
					}
					else if (_event.EventSubType == EventSubtypes.DriverPause)
					{
						text = TextResources.GetText(102,"Pause");
					}
					else if ( _event.EventSubType == EventSubtypes.TeamDrive)
					{
						text = TextResources.GetText( 802,"Team-Fahrt");
					}
					else if ( _event.EventSubType == EventSubtypes.TeamWork)
					{
						text = TextResources.GetText( 803,"Team-Arbeit");
					}
					else if (_event.EventSubType == EventSubtypes.TeamStandby)
					{
						text = TextResources.GetText(804,"Team-Bereitschaft");
					}
					else if (_event.EventSubType == EventSubtypes.TeamPause)
					{
						text = TextResources.GetText(805,"Team-Pause");
					}
					else if( _event.EventSubType == EventSubtypes.CoDriverDrive)
					{
						text = TextResources.GetText(103,"Beifahrer Fahrt");
					}
					else if (_event.EventSubType == EventSubtypes.CoDriverWork)
					{
						text = TextResources.GetText(104,"Beifahrer Arbeit");
					}
					else if (_event.EventSubType == EventSubtypes.CoDriverStandby)
					{
						text = TextResources.GetText(105,"Beifahrer Bereitschaft");
					}
					else if (_event.EventSubType == EventSubtypes.CoDriverPause)
					{
						text = TextResources.GetText(106,"Beifahrer Pause");
					}
          else if (_event.EventSubType == EventSubtypes.CoDriverTeamDrive)
					{
						text = TextResources.GetText(2725,"Beifahrer Team-Drive");
					}
          else if (_event.EventSubType == EventSubtypes.CoDriverTeamWork)
					{
						text = TextResources.GetText(2726,"Beifahrer Team-Arbeit");
					}
          else if (_event.EventSubType == EventSubtypes.CoDriverTeamStandby)
					{
						text = TextResources.GetText(2727,"Beifahrer Team-Bereitschaft");
					}
          else if (_event.EventSubType == EventSubtypes.CoDriverTeamPause)
					{
						text = TextResources.GetText(2728,"Beifahrer Team-Pause");
					}
					else if (_event.EventSubType == EventSubtypes.NoCardDrive)
					{
						text = TextResources.GetText(107,"Fahrt ohne Karte");
					}
					else if (_event.EventSubType == EventSubtypes.NoCardWork)
					{
						text = TextResources.GetText(108,"Arbeit ohne Karte");
					}
					else if (_event.EventSubType == EventSubtypes.NoCardStandby)
					{
						text = TextResources.GetText(109,"Bereitschaft o.K.");
					}
					else if (_event.EventSubType == EventSubtypes.NoCardPause)
					{
						text = TextResources.GetText(110,"Pause ohne Karte");
					}
					else if (_event.EventSubType == EventSubtypes.CoDriverNoCardDrive)
					{
						text = TextResources.GetText(111,"Beifahrer Fahrt o.K.");
					}
					else if (_event.EventSubType == EventSubtypes.CoDriverNoCardWork)
					{
						text = TextResources.GetText(112,"Beifahrer Arbeit o.K.");
					}
					else if (_event.EventSubType == EventSubtypes.CoDriverNoCardStandby)
					{
						text = TextResources.GetText(113,"Beifahrer Bereitschaft o.K.");
					}
					else if (_event.EventSubType == EventSubtypes.CoDriverNoCardPause)
					{
						text = TextResources.GetText(114,"Beifahrer Pause o.K.");
					}
					else if( _event.EventSubType == EventSubtypes.ManualDrive)
					{
						text = TextResources.GetText(884,"Handeing. Fahrt");
					}
					else if (_event.EventSubType == EventSubtypes.ManualPause)
					{
						text = TextResources.GetText(885,"Handeing. Pause");
					}
					else if (_event.EventSubType == EventSubtypes.ManualStandby)
					{
						text = TextResources.GetText(886,"Hde. Bereitschaft");
					}
					else if (_event.EventSubType == EventSubtypes.ManualWork)
					{
						text = TextResources.GetText(887,"Handeing. Arbeit");
					}
					else if (_event.EventSubType == EventSubtypes.PlusKeyEquipmentOn)
					{
						text = TextResources.GetText(115,"Fahrzeug Beginn");
					}
					else if (_event.EventSubType == EventSubtypes.PlusKeyEquipmentOff)
					{
						text = TextResources.GetText(116,"Fahrzeug Ende");
					}
					else if (_event.EventSubType == EventSubtypes.CardInsertionSlot1)
					{
						text = TextResources.GetText(117,"Karte Anmelden Leser 1");
					}
					else if (_event.EventSubType == EventSubtypes.CardInsertionSlot2)
					{
						text = TextResources.GetText(118,"Karte Anmelden Leser 2");
					}
					else if (_event.EventSubType == EventSubtypes.CardWithdrawalSlot1)
					{
						text = TextResources.GetText(119,"Karte Abmelden Leser 1");
					}
					else if (_event.EventSubType == EventSubtypes.CardWithdrawalSlot2)
					{
						text = TextResources.GetText(120,"Karte Abmelden Leser 2");
					}
					else if (_event.EventSubType == EventSubtypes.DownloadingAtEndOfDay)
					{
						text = TextResources.GetText(1199, "Km Stand am Tagesende");
					}
					else if (_event.EventSubType == EventSubtypes.PlaceBeginMulti)
					{
						text = TextResources.GetText(121,"Ortseingabe Beginn");
					}
					else if (_event.EventSubType == EventSubtypes.PlaceEndMulti)
					{
						text = TextResources.GetText(122,"Ortseingabe Ende");
					}
					else if (_event.EventSubType == EventSubtypes.PlaceChoice)
					{
						text = TextResources.GetText(2353,"Ortseingabe Fahrzeug");
					}
					else if (_event.EventSubType == EventSubtypes.Card)
					{
						text = TextResources.GetText(124,"Ereignismeldung");
					}
					else if (_event.EventSubType == EventSubtypes.Fault)
					{
						text = TextResources.GetText(123,"Fehlermeldung");
					}
					else if (_event.EventSubType == EventSubtypes.PowerReserve)
					{
						text = TextResources.GetText(123,"Fehlermeldung");
					}
					else if (_event.EventSubType == EventSubtypes.SpeedInfringement)
					{
						text = TextResources.GetText(806,"Geschwindigkeitsmeldung");
					}
					else if (_event.EventSubType == EventSubtypes.VuTechnicalDataFault)
					{
						text = TextResources.GetText(2294,"Fahrzeug Fehlermeldung");
					}
          else if (_event.EventSubType == EventSubtypes.TachoTimeOverlapBegin)
          {
            text = TextResources.GetText(1945, "Zeitüberlappung Beginn");
          }
          else if (_event.EventSubType == EventSubtypes.TachoTimeOverlapEnd)
          {
            text = TextResources.GetText(1946,"Zeitüberlappung Ende");
          }
          else if (_event.EventSubType == EventSubtypes.VuOverspeedInfringement)
          {
            text = TextResources.GetText(2304, "Fahrzeug Ereignismeldung");
          }
          else if (_event.EventSubType == EventSubtypes.TimeAtAbout00MovingDown)
          {
            text = TextResources.GetText(1766, "Beginn Mitternacht");
          }
          else if (_event.EventSubType == EventSubtypes.TimeAtAbout00MovingUp)
          {
            text = TextResources.GetText(1767, "Beginn Mitternacht Folgetag");
          }
          else if (_event.EventSubType == EventSubtypes.TimeAtAbout24MovingDown)
          {
            text = TextResources.GetText(1768, "Ende Mitternacht");
          }
          else if (_event.EventSubType == EventSubtypes.TimeAtAbout24MovingUp)
          {
            text = TextResources.GetText(1769, "Ende Mitternacht Folgetag");
          }
          else if (_event.EventSubType == EventSubtypes.ControlDeviceNotRequiredBegin)
          {
            text = TextResources.GetText(1582, "Kontrollgerät nicht erforderlich Anfang");
          }
          else if (_event.EventSubType == EventSubtypes.ControlDeviceNotRequiredEnd)
          {
            text = TextResources.GetText(1583, "Kontrollgerät nicht erforderlich Ende");
          }
          else if (_event.EventSubType == EventSubtypes.FerryTrainOutBegin)
          {
            text = TextResources.GetText(1584, "Fährueberfahrt oder Zugfahrt");
          }
          else
					{
						text = String.Format("{0}",_event.EventSubType);
					}

					// Icons at X+90 and X+110, the label at X+130.
					if (y2 >= 0)
					{
						graph.DrawImage(imageList.Images[y2], pos.X + 90, pos.Location.Y, 12, 12);
					}
					if (y >= 0)
					{
						graph.DrawImage(imageList.Images[y], pos.X + 110, pos.Location.Y, 12, 12);
					}

					if (_event.EventSubType == EventSubtypes.TachoTimeOverlapBegin ||
            _event.EventSubType == EventSubtypes.TachoTimeOverlapEnd)
					{
						_brushForeGround = _brushOverlapLimiter;
						graph.DrawString(text, nFont, _brushOverlapLimiter, pos.X + 130, pos.Y);
						graph.DrawString(text, nFont, _brushOverlapLimiter, pos.X + 130, pos.Y);
						_brushForeGround = _brushOverlapCommon;
					}
					else
					{
						graph.DrawString(text, nFont, _brushForeGround, pos.X + 130, pos.Y);
					}
					// For activity events the time until the next activity of a different subtype
					// is drawn right-aligned at X+280, and nothing when the previous event has the
					// same subtype, so only a run's first row shows its length. Example: drive
					// 08:00, drive 08:30, work 09:15 shows 1 h 15 min on the 08:00 row.
					if (_event.EventSubType == EventSubtypes.DriverPause || 
						_event.EventSubType == EventSubtypes.DriverWork || 
						_event.EventSubType == EventSubtypes.DriverStandby || 
						_event.EventSubType == EventSubtypes.DriverDrive || 
						_event.EventSubType == EventSubtypes.TeamPause || 
						_event.EventSubType == EventSubtypes.TeamWork || 
						_event.EventSubType == EventSubtypes.TeamStandby || 
						_event.EventSubType == EventSubtypes.TeamDrive || 
						_event.EventSubType == EventSubtypes.NoCardWork || 
						_event.EventSubType == EventSubtypes.NoCardDrive || 
						_event.EventSubType == EventSubtypes.NoCardPause || 
						_event.EventSubType == EventSubtypes.NoCardStandby || 
						_event.EventSubType == EventSubtypes.ManualWork || 
						_event.EventSubType == EventSubtypes.ManualDrive || 
						_event.EventSubType == EventSubtypes.ManualPause || 
						_event.EventSubType == EventSubtypes.ManualStandby)
					{
						for (int k=events.Index+1; k<events.Count; k++)
						{
							Event _event2 = events.GetEvent(k);
							// _event3 is the event after _event2 and may be null at the end of the
							// collection.
							Event _event3 = events.GetEvent(k+1);
							if (_event2.EventSubType == EventSubtypes.DriverPause || 
								_event2.EventSubType == EventSubtypes.DriverWork || 
								_event2.EventSubType == EventSubtypes.DriverStandby || 
								_event2.EventSubType == EventSubtypes.DriverDrive || 
								_event2.EventSubType == EventSubtypes.TeamPause || 
								_event2.EventSubType == EventSubtypes.TeamWork || 
								_event2.EventSubType == EventSubtypes.TeamStandby || 
								_event2.EventSubType == EventSubtypes.TeamDrive || 
								_event2.EventSubType == EventSubtypes.NoCardWork || 
								_event2.EventSubType == EventSubtypes.NoCardDrive || 
								_event2.EventSubType == EventSubtypes.NoCardPause || 
								_event2.EventSubType == EventSubtypes.NoCardStandby || 
								_event2.EventSubType == EventSubtypes.ManualWork || 
								_event2.EventSubType == EventSubtypes.ManualDrive || 
								_event2.EventSubType == EventSubtypes.ManualPause || 
								_event2.EventSubType == EventSubtypes.ManualStandby
								)
							{
								// For no-card and manual entries no duration is drawn when the
								// entry is stamped exactly 00:00:00 in its stored time.
								if (_event.EventSubType == EventSubtypes.NoCardWork || 
									_event.EventSubType == EventSubtypes.NoCardDrive || 
									_event.EventSubType == EventSubtypes.NoCardPause || 
									_event.EventSubType == EventSubtypes.NoCardStandby || 
									_event.EventSubType == EventSubtypes.ManualWork || 
									_event.EventSubType == EventSubtypes.ManualDrive || 
									_event.EventSubType == EventSubtypes.ManualPause || 
									_event.EventSubType == EventSubtypes.ManualStandby)
								{
									if (_event.DateTime.ToString("HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture).EndsWith("00:00:00"))
									{
										break;
									}
									// A manual entry followed by equipment off takes its end from
									// the event after that, skipping a PlaceEndMulti.
									if (_event2.EventSubType == EventSubtypes.PlusKeyEquipmentOff)
									{
										if (_event.EventSubType == EventSubtypes.ManualWork || 
											_event.EventSubType == EventSubtypes.ManualDrive || 
											_event.EventSubType == EventSubtypes.ManualStandby || 
											_event.EventSubType == EventSubtypes.ManualPause)
										{
											if (_event3 == null || _event.EventSubType == _event3.EventSubType ||
											    (lastEvent != null && _event.EventSubType == lastEvent.EventSubType))
											{
												continue;
											}
											if (_event3.EventSubType == EventSubtypes.PlaceEndMulti)
											{
												_event3 = events.GetEvent(k+2);
											}
											if (_event3 == null)
											{
												break;
											}
											string x = DriverRoules.FormatTimeSpan(_event3.DateTime - _event.DateTime);
											graph.DrawString(DriverRoules.FormatTimeSpan(_event3.DateTime - _event.DateTime), nFont, _brushForeGround, 
												pos.X + 280 - graph.MeasureString(x, nFont).Width, pos.Y);
											break;
										}
									}
							
									if (_event.EventSubType == _event2.EventSubType  ||
									    (lastEvent != null && _event.EventSubType == lastEvent.EventSubType))
									{
										continue;
									}
									string x1 = DriverRoules.FormatTimeSpan(_event2.DateTime - _event.DateTime);
									graph.DrawString(DriverRoules.FormatTimeSpan(_event2.DateTime - _event.DateTime), nFont, _brushForeGround, 
										pos.X + 280 - graph.MeasureString(x1, nFont).Width, pos.Y);
									break;
								}
								if (_event.EventSubType != _event2.EventSubType)
								{
									if (lastEvent == null || _event.EventSubType != lastEvent.EventSubType)
									{
										string x2 = DriverRoules.FormatTimeSpan(_event2.DateTime - _event.DateTime);
										graph.DrawString(DriverRoules.FormatTimeSpan(_event2.DateTime - _event.DateTime), nFont, _brushForeGround, 
											pos.X + 280 - graph.MeasureString(x2, nFont).Width, pos.Y);
										break;
									}
								}
							}
						}
					}
					// Value fields are separated by ; and split into at most four parts.
					char[] comma = new char[] {';'};
					string[] textv = _event.Value.Split(comma, 4);

					// Start events: odometer from the first field (0 if unparsable), source from
					// the second field, or the actuator's name when driver events are suppressed;
					// the reading is kept for the next end event.
					if (_event.EventSubType == EventSubtypes.PlusKeyEquipmentOn || 
						_event.EventSubType == EventSubtypes.CardInsertionSlot1 ||
						_event.EventSubType == EventSubtypes.CardInsertionSlot2)
					{
						try
						{
							_kmStandFirst = System.Convert.ToInt64(textv[0]);
						}
						catch
						{
							_kmStandFirst = 0;
						}
						string     computer = _event.EventSourceName;
						if (textv.Length > 1)
						{
							computer              = textv[1];
						}
						if(supressDriverEvents)
							computer = _event.Actuator.Name;
						text= string.Format("{0}: Km {1}",computer,_kmStandFirst);
										
						graph.DrawString(text, nFont, _brushForeGround, 
							pos.X + 440, pos.Y);
					}
					else if (_event.EventSubType == EventSubtypes.PlusKeyEquipmentOff ||
						_event.EventSubType == EventSubtypes.CardWithdrawalSlot1 ||
						_event.EventSubType == EventSubtypes.CardWithdrawalSlot2)
					{
						try
						{
							km = System.Convert.ToInt64(textv[0]);
						}
						catch
						{
							km = 0;
						}
						string     computer = _event.EventSourceName;
						if (textv.Length > 1)
						{
							computer              = textv[1];
						}
						if(supressDriverEvents && _event.Actuator != null)
							computer = _event.Actuator.Name;


						// Distance is added only when a start reading is known and lower: start
						// 120500 and end 120742 give s = 242 Km. The stored reading is then
						// cleared to -1.
						if (_kmStandFirst == -1 || km <= _kmStandFirst)
						{
							text= string.Format("{0}: Km {1}", computer, km);
						}
						else
						{
							text= TextResources.GetText(125, "{0}: Km {1}  s = {2} Km", computer, km, km-_kmStandFirst);
						}
						graph.DrawString(text, nFont, _brushForeGround, 
							pos.X + 440, pos.Y);
						_kmStandFirst = -1;
					}
					else if (_event.EventSubType == EventSubtypes.PlaceBeginMulti || _event.EventSubType == EventSubtypes.PlaceEndMulti)
					{

						// Place events: odometer, place text and source from the third field; a
						// parse failure leaves km at 0 and the place empty.
						km = 0;
						text = "";
						string computer2 = _event.EventSourceName;
						if (textv.Length > 2)
						{
							computer2 = textv[2];
						}
						try
						{
							km = System.Convert.ToInt64(textv[0]);
							text = textv[1];
						}
						catch
						{
						}
						text = TextResources.GetText(696, "{0}: Km {1}  Ort: {2}",computer2, km, text);
						graph.DrawString(text, nFont, _brushForeGround, 
							pos.X + 440, pos.Y);
					}
					else if (_event.EventSubType == EventSubtypes.PlaceChoice)
					{
						// PlaceChoice shows the first three fields.
						text = TextResources.GetText(2305,"Ort: {0} {1} Km: {2}",textv[0],textv[1],textv[2]);
						graph.DrawString(text, nFont, _brushForeGround, 
							pos.X + 440, pos.Y);
					}
					else if (_event.EventSubType == EventSubtypes.PowerReserve)
					{
						graph.DrawString(_event.Value, nFont, _brushForeGround, 
							pos.X + 440, pos.Y);
					}
					else if (_event.EventSubType == EventSubtypes.TachoTimeOverlapEnd)
					{
						_brushForeGround = _lastBrush;
					}
					else if (_event.EventType == EventTypes.VuSensorOut)
					{
						graph.DrawString(_event.Comment, nFont, _brushForeGround, pos.X + 440, pos.Y);
          }
          else if (_event.EventSubType == EventSubtypes.SpeedInfringement)
          {
            // Speed infringements show the fourth field followed by Kmh.
            textv = _event.Value.Split(comma);
            int speed = System.Convert.ToInt32(textv[2]);
            int limit = System.Convert.ToInt32(textv[1]);
            text = TextResources.GetText(808, "{0} Kmh", textv[3]);
            graph.DrawString(text, nFont, _brushForeGround, pos.X + 440, pos.Y);
          }
          else if (_event.EventSubType == EventSubtypes.VuTechnicalDataFault)
          {
            textv = _event.Value.Split(comma);
            graph.DrawString(textv[1], nFont, _brushForeGround, pos.X + 440, pos.Y);
          }
          else if (_event.EventSubType == EventSubtypes.VuOverspeedInfringement)
          {
            textv = _event.Value.Split(comma);
            // Shows the second field, the third with sec, then the first and the fourth field.
            graph.DrawString(textv[1] + ", " + textv[2] + " sec, " + textv[0] + ": " + textv[3], nFont, _brushForeGround, pos.X + 440, pos.Y);
          }
          else if (_event.EventSubType == EventSubtypes.DownloadingAtEndOfDay)
          {
            graph.DrawString("Km " + textv[0], nFont, _brushForeGround, pos.X + 440, pos.Y);
					}
					else 
					{
						// Subtypes not excluded here show their fields except the last, then the
						// driver name (not for ApplicationFault2) and the vehicle source name.
						if (_event.EventSubType != EventSubtypes.TimeAtAbout00MovingDown && 
							_event.EventSubType != EventSubtypes.TimeAtAbout00MovingUp && 
							_event.EventSubType != EventSubtypes.TimeAtAbout24MovingDown && 
							_event.EventSubType != EventSubtypes.TimeAtAbout24MovingUp && 
							_event.EventSubType != EventSubtypes.ControlDeviceNotRequiredBegin && 
							_event.EventSubType != EventSubtypes.ControlDeviceNotRequiredEnd && 
							_event.EventSubType != EventSubtypes.Signature && 
							_event.EventSubType != EventSubtypes.MulOutBegin && 
							_event.EventSubType != EventSubtypes.MulOutEnd && 
							_event.EventSubType != EventSubtypes.VuOverspeedEnd && 
							_event.EventSubType != EventSubtypes.FerryTrainOutBegin && 
							_event.EventSubType != EventSubtypes.DriverPause && 
							_event.EventSubType != EventSubtypes.DriverWork && 
							_event.EventSubType != EventSubtypes.DriverStandby && 
							_event.EventSubType != EventSubtypes.DriverDrive && 
							_event.EventSubType != EventSubtypes.TeamPause && 
							_event.EventSubType != EventSubtypes.TeamWork && 
							_event.EventSubType != EventSubtypes.TeamStandby && 
							_event.EventSubType != EventSubtypes.TeamDrive && 
							_event.EventSubType != EventSubtypes.NoCardWork && 
							_event.EventSubType != EventSubtypes.NoCardDrive && 
							_event.EventSubType != EventSubtypes.NoCardPause && 
							_event.EventSubType != EventSubtypes.NoCardStandby && 
							_event.EventSubType != EventSubtypes.ManualWork && 
							_event.EventSubType != EventSubtypes.ManualDrive && 
							_event.EventSubType != EventSubtypes.ManualPause && 
							_event.EventSubType != EventSubtypes.ManualStandby && 
              _event.EventSubType != EventSubtypes.TachoTimeOverlapBegin
							)
						{
							string value2 = "";
							for (int j=0; j<textv.Length-1; j++)
							{
								value2 = value2 + " " + textv[j];
							}
							if (_event.EventSubType != EventSubtypes.DownloadingAtEndOfDay && 
								_event.EventSubType != EventSubtypes.ApplicationFault2)
							{
								string text1 = value2;
								string text2 = "  ";
								string text3 = TextResources.GetText(1129, "Fahrer: {0}", _event.Actuator.Name);
								value2 = text1 + text2 + text3;
							}
							string text4 = value2;
							string text5 = "  ";
							string text6 = TextResources.GetText(1130, "Fhz: {0}", _event.EventSourceName);
							value2 =  text4 + text5 + text6;
							graph.DrawString(value2, nFont, _brushForeGround, 
								pos.X + 440, pos.Y);
						}
					}
					// One row drawn: move down, advance Line and return so the caller decides
					// whether another row fits.
					pos.Y += nFont.Height;
					Line++;
					return;
				}
				// lastEvent is the previous counted event, used by the run test above.
				lastEvent = _event;
				_event = events.GetNext();
				i++;
				try
				{
					// Returns with Line unchanged when fewer than 30 px remain above
					// pageBodyBottom, so the next call can continue from the same index.
					if (pageBodyBottom < pos.Y + 30)
					{
						return;
					}
				}
				catch{}
			}
			// Events ran out: the day is finished and the saved filter is restored.
			Line = -1;
			events.Filter = oldFilter;
		}

		/// <summary>
		/// Lists the day's VuOut and VuSensorOut events one row per call, using the same Line
		/// paging as EventList, with a heading before the first row.
		/// </summary>
		public void CorrectionsList(Graphics graph, DateTime day, ref int Line, 
			EventsCollection events)
		{
			Event _event;
			int i = 0;

			events.SetFilter(EventTypes.Undefined, new EventSubtypes[0]);
			events._fromDate = day.ToUniversalTime();
			events._toDate   = day.AddDays(1).ToUniversalTime();
			Event lastEvent = null;
			_event = events.MoveFirst(day.ToUniversalTime());

			while(_event != null)
			{
				if (_event.DateTime >= day.AddDays(1).ToUniversalTime())
				{
					Line = -1;
					return;
				}
				if (_event.EventSubType == EventSubtypes.Unknown0x7101)
				{
					_event = events.GetNext();
					continue;
				}
				// Only VuOut and VuSensorOut events are listed and counted.
				if (_event.EventType != EventTypes.VuOut && _event.EventType != EventTypes.VuSensorOut)
				{
					_event = events.GetNext();
					continue;
				}
				if (i == Line)
				{
					// Every row shows the hand icon (3) and, for activities and equipment on or
					// off, an activity icon.
					int y = 3;
					int y2 = -1;
					switch(_event.EventSubType)
					{
						case EventSubtypes.DriverPause : 
							y2 = 7;
							break;
						case EventSubtypes.DriverStandby : 
							y2 = 6;
							break;
						case EventSubtypes.DriverWork : 
							y2 = 5;
							break;
						case EventSubtypes.DriverDrive : 
							y2 = 4;
							break;
						case EventSubtypes.TeamStandby : 
							y2 = 6;
							break;
						case EventSubtypes.TeamWork : 
							y2 = 5;
							break;
						case EventSubtypes.TeamDrive : 
							y2 = 4;
							break;
						case EventSubtypes.PlusKeyEquipmentOn : 
							y2 = 9;
							break;
						case EventSubtypes.PlusKeyEquipmentOff : 
							y2 = 10;
							break;
					}

					string value = "";
					switch(_event.EventSubType)
					{
						case EventSubtypes.DriverDrive : 
							value = TextResources.GetText(100,"Fahrt");
							break;
						case EventSubtypes.DriverWork : 
							value = TextResources.GetText(80,"Arbeit");
							break;
						case EventSubtypes.DriverStandby : 
							value = TextResources.GetText(101,"Bereitschaft");
							break;
						case EventSubtypes.TeamDrive : 
							value = TextResources.GetText(802,"Team-Fahrt");
							break;
						case EventSubtypes.TeamWork : 
							value = TextResources.GetText(803,"Team-Arbeit");
							break;
						case EventSubtypes.TeamStandby : 
							value = TextResources.GetText(804,"Team-Bereitschaft");
							break;
						case EventSubtypes.DriverPause : 
							value = TextResources.GetText(102,"Pause");
							break;
						case EventSubtypes.PlusKeyEquipmentOn : 
							value = TextResources.GetText(126,"Fahreug Beginn") + " " + _event.EventSourceName;
							break;
						case EventSubtypes.PlusKeyEquipmentOff : 
							value = TextResources.GetText(116,"Fahrzeug Ende") + " " + _event.EventSourceName;
							break;
            case EventSubtypes.TimeAtAbout00MovingDown:
              value = TextResources.GetText(1766, "Beginn Mitternacht");
              break;
            case EventSubtypes.TimeAtAbout00MovingUp:
              value = TextResources.GetText(1767, "Beginn Mitternacht Folgetag");
              break;
            case EventSubtypes.TimeAtAbout24MovingDown:
              value = TextResources.GetText(1768, "Ende Mitternacht");
              break;
            case EventSubtypes.TimeAtAbout24MovingUp:
              value = TextResources.GetText(1769, "Ende Mitternacht Folgetag");
              break;
					}

					// The first row is preceded by the section heading and the comment column
					// title.
					if (Line == 0)
					{
						graph.DrawString(TextResources.GetText(127,"Richtigstellungen durch Handeingabe"), 
							uFont, _brushForeGround, pos.X, pos.Y);
						graph.DrawString(TextResources.GetText(1431,"Begründung / Anmerkung:"), nFont, _brushForeGround, pos.X + 250, pos.Y);
						pos.Y += uFont.Height + 3;
					}
					string text;
					text = String.Format("{0:dd.MM.yy HH:mm} ", _event.DateTime.ToLocalTime());
					graph.DrawString(text, nFont, _brushForeGround, pos.X, pos.Y);
					graph.DrawString(value, nFont, _brushForeGround, pos.X + 120, pos.Y);

					if (y >= 0)
					{
						graph.DrawImage(imageList.Images[y], pos.X+80, pos.Location.Y, 12, 12);
					}

					if (y2 >= 0)
					{
						graph.DrawImage(imageList.Images[y2], pos.X + 100, pos.Location.Y, 12, 12);
					}

					// Duration to the next activity or PlaceEndMulti of a different subtype,
					// right-aligned at X+240, shown only for the first event of a run.
					if (_event.EventSubType == EventSubtypes.DriverPause || 
						_event.EventSubType == EventSubtypes.DriverWork || 
						_event.EventSubType == EventSubtypes.DriverStandby || 
						_event.EventSubType == EventSubtypes.DriverDrive || 
						_event.EventSubType == EventSubtypes.TeamWork || 
						_event.EventSubType == EventSubtypes.TeamStandby || 
						_event.EventSubType == EventSubtypes.TeamDrive
						)
					{
						for (int j1=events.Index+1; j1<events.Count; j1++)
						{
							Event _event2 = events.GetEvent(j1);
							if (_event2.EventSubType == EventSubtypes.DriverPause || 
								_event2.EventSubType == EventSubtypes.DriverWork || 
								_event2.EventSubType == EventSubtypes.DriverStandby || 
								_event2.EventSubType == EventSubtypes.DriverDrive || 
								_event2.EventSubType == EventSubtypes.TeamWork || 
								_event2.EventSubType == EventSubtypes.TeamStandby || 
								_event2.EventSubType == EventSubtypes.TeamDrive || 
								_event2.EventSubType == EventSubtypes.PlaceEndMulti
								)
							{
								if (_event.EventSubType != _event2.EventSubType)
								{
									if (lastEvent == null || _event.EventSubType != lastEvent.EventSubType)
									{
										string x1 = DriverRoules.FormatTimeSpan(_event2.DateTime - _event.DateTime);
										graph.DrawString(DriverRoules.FormatTimeSpan(_event2.DateTime - _event.DateTime), nFont, _brushForeGround, 
											pos.X + 240 - graph.MeasureString(x1, nFont).Width, pos.Y);
										break;
									}
								}
							}
						}
					}
					
					// The event's comment goes in the column at X+250.
					graph.DrawString(_event.Comment, nFont, _brushForeGround, pos.X + 250, pos.Y);

					pos.Y += nFont.Height;
					Line++;
					return;
				}
				lastEvent = _event;
				_event = events.GetNext();
				i++;
			}
			// Events ran out: the day is finished.
			Line = -1;
		}
	}
}
