/*
 * Draws the daily tachograph activity chart on the pn_zf panel, lets the user mark a time range on
 * it with a cursor, and can load card data from an archive. InitViewMode is the central rebuild
 * step: it scans _events for the first and last dates, builds DriverRules and a new Illustrator
 * from them, and then repaints. OnPaint_pn_zf draws through that Illustrator, so both must exist
 * before anything is drawn. The CAnfang and CEnde properties keep the cursor range ordered,
 * repaint only the areas that changed and fill the start, end and duration boxes. GetCCInfoReg
 * replaces _currentScanData and _events with parsed archive data, and InitCorrection then picks
 * the view mode that suits that data.
 */
using Dradevik.Tplus.Printing;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using DradeVik.Tplus.Exceptions;
using DradeVik.Tplus.Resources;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus.controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Tplus.Reader;
using Tplus.Server;
using TachoPlus.Infringements.DriverRules;
using TachoPlus.Parser;
using TachoPlus.Properties;
using GaltaFen.DataContract;
using GaltaFen.DataContract.DayGraphics;
using GaltaFen.DataContract.Infringements;
using TPlus.Wrapper.Driver;
using Tplus.ChartHelper;
using TachoPlus.Infringements;
using ICSharpCode.SharpZipLib.Zip;
#region Usings
using System;
using System.Collections.Generic;
using System.Linq;
#endregion
using System.Windows.Forms;
using TachoPlus.Infringements;
using Tplus.Server;
using DradeVik.Tplus.Utils;
using DradeVik.Tplus;
using DradeVik.Resources;
using TachoPlus.Properties;
using System.IO;
using Tplus.ChartHelper;
using GaltaFen.DataContract.Infringements;

using GaltaFen.DataContract;

namespace TachoPlus.Personal;

public partial class FormPersonal2 : Form
{
	/// <summary>
	/// Drawing is skipped when no Illustrator exists yet, while printing, when a paint is already
	/// running, and in the image mode, where the web browser shows the content instead. The magenta
	/// cursor line is filled after Illustrate so it stays on top of the chart.
	/// </summary>
	private void OnPaint_pn_zf(object sender, PaintEventArgs e)
	{
		if (_illustrator == null) 
			return;
		if (_printing) 
			return;
		if (_painting)
			return;
		if (ViewModeCurrent == GaltaFen.DataContract.DayGraphics.ViewModes.Software_TacoImg)
			return;
		
		// _painting guards against re-entry, so a paint request raised during Illustrate returns
		// at once instead of drawing again.
		_painting = true;
		e.Graphics.SetClip(e.ClipRectangle);
		Illustrate(e.Graphics, this);
		if (_cursorLine != Rectangle.Empty)
			e.Graphics.FillRectangle(Brushes.Magenta, _cursorLine);
		_painting = false;
	}

	/// <summary>
	/// Clearing DayPosYs and the illustrator's spots before the full invalidate makes the next
	/// paint record positions and hit spots afresh.
	/// </summary>
	private void ResetDisplay()
	{
		if (_illustrator == null)
			return;
		DayPosYs.Clear();
		_illustrator.ClearSpots();
		pn_zf.Invalidate();
	}

	/// <summary>
	/// The setter rebuilds only when the mode really changes, so assigning the current mode does
	/// nothing; InitViewMode() forces a rebuild with the same mode.
	/// </summary>
	public GaltaFen.DataContract.DayGraphics.ViewModes ViewModeCurrent
	{
		get
		{
			return _viewModeCurrent;
		}
		set
		{
			if (value != _viewModeCurrent)
				InitViewMode(value);
		}
	}

	private void InitViewMode()
	{
		InitViewMode(_viewModeCurrent);
	}

	/// <summary>
	/// Everything is rebuilt from scratch: menu captions, zoom reset to level 0, DriverRules,
	/// Illustrator and day count. _viewModeCurrent is set early, so ViewModeCurrent already returns
	/// the new mode in the checks further down.
	/// </summary>
	private void InitViewMode(GaltaFen.DataContract.DayGraphics.ViewModes viewMode)
	{
		toolStripButton_menu1.Text = TextResources.GetText(418, "Datei");
		toolStripButton_menu2.Text = TextResources.GetText(2250, "Ansicht");
		toolStripButton_menu3.Text = TextResources.GetText(4504, "Bearbeiten");
		toolStripButton_menu4.Text = TextResources.GetText(6459, "Extras");
		toolStripButton_menu5.Text = TextResources.GetText(2271, "Info");
		label_starttime.Text = TextResources.GetText(77, "Anfang");
		label_endtime.Text = TextResources.GetText(648, "Ende");
		_viewModeCurrent = viewMode;
		pn_zf.SuspendLayout();
		_zoomStufe = 0;
		panelZoomen();
		pn_cursorLine.Visible = false;
		int my_width = pn_zf.Width;
		menuSet2();
		// In the image mode the chart is cleared and the browser shows the first entry of
		// filenames from the startup folder; none of the rule or illustrator setup below runs.
		if (viewMode == GaltaFen.DataContract.DayGraphics.ViewModes.Software_TacoImg)
		{
			ResetDisplay();
			pn_zf.ResumeLayout();
			webBrowser.Visible = true;
			webBrowser.Navigate(Path.Combine(Application.StartupPath, filenames[0]));
			pn_zf.Height = 1400;
			return;
		}
		// The date window is widened to the full range before MoveFirst and MoveLast, so the first
		// and last events span the whole collection.
		_events._toDate = DateTime.MaxValue;
		_events._fromDate = DateTime.MinValue;
		_events.MoveFirst(null);
		Event firstEvent = _events.GetNext();
		_events.MoveLast(null);
		Event lastEvent = _events.GetPrevious();
		// Events more than five days after the current local time are stepped over from the end,
		// so wrongly future-dated entries do not set the shown date. With no usable last event,
		// today is shown; a date the user has typed is kept.
		while (lastEvent != null && lastEvent.DateTime > DateTime.Now.AddDays(5.0))
		{
			lastEvent = _events.GetPrevious();
		}
		if (lastEvent == null || lastEvent.DateTime > DateTime.UtcNow.AddDays(7.0))
		{
			anzDatum.Text = string.Format("{0:d}", DateTime.Now);
		}
		else if (!_userChanged_anzDatum)
		{
			anzDatum.Text = string.Format("{0:d}", lastEvent.DateTime);
		}
		// With no last event, cardLast defaults to ten days before DateTime.MaxValue.
		DateTime cardFirst = firstEvent == null ? System.DateTime.MinValue : firstEvent.DateTime;
		DateTime cardLast = DateTime.MaxValue.AddDays(-10);
		if (lastEvent != null)
			cardLast = lastEvent.DateTime;
		// Only VehicleTacho and TwoVehiclesCompact compute the rules in compact mode.
		bool compactMode = false;
		if (this.ViewModeCurrent == GaltaFen.DataContract.DayGraphics.ViewModes.VehicleTacho || this.ViewModeCurrent == GaltaFen.DataContract.DayGraphics.ViewModes.TwoVehiclesCompact)
		{
			compactMode = true;
		}

		_dRoules = new DriverRules(TachoPlus.Properties.MainProperties.ToCommonProperties(0), _events, cardFirst, cardLast, compactMode, -1L, false, null);
		// Without the master licence, only infringements whose number is listed in
		// DataStandardsInfringementsNumberToShow stay in the rules.
		if (this._dasNotMasterLic)
		{
			this._dRoules.Infringements.RemoveAll((x) => !DataStandardsInfringementsNumberToShow.Contains(x.Number));
		}

		// Fresh spot collections are created on every rebuild; the cursor code reads _ScaleSpots,
		// so it only matches days laid out by this Illustrator.
		_iSpots = new PanelSpots();
		_ScaleSpots = new PanelSpots();
		_infSpots = new PanelSpots();

		uint dpi;
		using (Graphics dpiGraphics = CreateGraphics())
			dpi = (uint)dpiGraphics.DpiX;
		_illustrator = new Illustrator(
			dpi,
			_dRoules, _ScaleSpots, _iSpots, _infSpots, 
			_viewModeCurrent,
			_dRoules.DriveActivities);

		if (lastEvent == null) {
			_illustrator.CardLast = DateTime.MinValue;
		} else {
			_illustrator.CardLast = lastEvent.DateTime;
		}

		// The toggle spots are created only once per form, and their on or off state is read from
		// the user registry under each toggle's name; later mode changes reuse the same objects.
		if (_toggleSpots == null) {
			_referenceListToggle = new ToggleSpot(Resources.ImageLists.MinusKey, Resources.ImageLists.PlusKey);
			_referenceListToggle.Name = "referenceListToggle";
			_referenceListToggle.IsOn = RegistryUtils.ReadBoolTachoUser(_referenceListToggle.Name, false);

			_driverListToggle = new ToggleSpot(Resources.ImageLists.MinusKey, Resources.ImageLists.PlusKey);
			_driverListToggle.Name = "driverListToggle";
			_driverListToggle.IsOn = RegistryUtils.ReadBoolTachoUser(_driverListToggle.Name, false);

			_vehicleListToggle = new ToggleSpot(Resources.ImageLists.MinusKey, Resources.ImageLists.PlusKey);
			_vehicleListToggle.Name = "vehicleListToggle";
			_vehicleListToggle.IsOn = RegistryUtils.ReadBoolTachoUser(_vehicleListToggle.Name, false);

			_toggleSpots = new List<ToggleSpot>();
			_toggleSpots.Add(_referenceListToggle);
			_toggleSpots.Add(_driverListToggle);
			_toggleSpots.Add(_vehicleListToggle);
		}

		// TwoVehicles reads its day-count setting under the OneDriver key; "14" is the default.
		GaltaFen.DataContract.DayGraphics.ViewModes showDayViewMode 
				= ViewModeCurrent == GaltaFen.DataContract.DayGraphics.ViewModes.TwoVehicles ? GaltaFen.DataContract.DayGraphics.ViewModes.OneDriver : ViewModeCurrent;

		string tbDtoDisplay = TachoPlus.Properties.MainProperties.GSetting.PaneLayoutView.GetShowDayCount((int)showDayViewMode, "14");
		
		// For a week setting, the first character is the number of weeks, multiplied by 7 plus one
		// day; for example "2 Wochen" gives 15 days. If that character is not a digit, the indexed
		// setting is used with a default of 8.
		if (tbDtoDisplay.EndsWith(TextResources.GetText(1134, "Wochen")))
		{
			try
			{
				_illustrator.NumberOfDays = 7 * Convert.ToInt32(tbDtoDisplay.Substring(0,1).Trim());
				_illustrator.NumberOfDays += 1;
			}
			catch
			{
				_illustrator.NumberOfDays = TachoPlus.Properties.MainProperties.GSetting.PaneLayoutView.GetShowDayCount_idx((int)ViewModeCurrent , 8);
			}
		}
		else if (tbDtoDisplay.EndsWith(TextResources.GetText(1135, "Monat")))
		{
			try
			{
				DateTime refDateTime = new DateTime(DateTime.Parse(anzDatum.Text).Year, DateTime.Parse(anzDatum.Text).Month, 1);
				_illustrator.NumberOfDays = (int)(DateTime.Parse(anzDatum.Text) - refDateTime).TotalDays + 1;
				_illustrator.NumberOfDays += 1;
			}
			catch
			{
				_illustrator.NumberOfDays = TachoPlus.Properties.MainProperties.GSetting.PaneLayoutView.GetShowDayCount_idx((int)ViewModeCurrent , 8);
			}
		}
		else
		{
			// A plain number is used as it stands; text that does not parse leaves 0, which
			// becomes 14.
			int.TryParse(tbDtoDisplay, out _illustrator.NumberOfDays);
			if (_illustrator.NumberOfDays == 0)
				_illustrator.NumberOfDays = 14;
		}

		Illustrator.SetShowWeekTotalsOptions(_viewModeCurrent);

		// A positive MainApp.ReportNumberofDays overrides every setting read above.
		if (MainApp.ReportNumberofDays > 0)
			_illustrator.NumberOfDays = MainApp.ReportNumberofDays;

		// For scanned data, all identity labels are cleared first, then filled either from the
		// vehicle or from the first driver. The events are then filtered to activity subtypes over
		// the full date range. CardFirst uses firstEvent, which was found before this filter was
		// applied.
		if (_currentScanData != null)
		{
			_illustrator.VUName = string.Empty;
			_illustrator.VUIdentNb = string.Empty;
			_illustrator.CardName = string.Empty;
			_illustrator.CardIdentNb = string.Empty;
			if (_currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit)
			{
				_illustrator.VUName = _currentScanData.CurrentVehicle.Labelling;
				_illustrator.VUIdentNb = _currentScanData.CurrentVehicle.IdentificationNumber;
			}
			else if (_currentScanData.ReferenceData.Type == ReferenceTypes.DriverCard)
			{
				_illustrator.CardName = _currentScanData.Drivers[0].CardName;
				_illustrator.CardIdentNb = _currentScanData.Drivers[0].Actuator.CurrentIdentification.IdentificationStr;
			}
			_illustrator.ValidationDate = _currentScanData.ReferenceData.ValidationDateTime.ToDisplaytime(ShowUtc, TimeZoneInfo).ToString();
			_illustrator.ValidationState = _currentScanData.ReferenceData.ValidationState;
			_events.SetFilter(null, new EventsCollectionFilter.EventSubtypeFilter(EventBase.IsActivitySubType));
			_events._fromDate = DateTime.MinValue;
			_events._toDate = DateTime.MaxValue;
			_events.MoveFirst(null);
			if (firstEvent != null)
				_illustrator.CardFirst = firstEvent.DateTime;
			else
				_illustrator.CardFirst = System.DateTime.MinValue;

			lb_InfringementMax.Visible = false;
			tbUebertretung.Visible = false;
		}
		
		ResetDisplay();

		pn_zf.ResumeLayout();

		// The final Instant_display call, with instant_display set, shows the rebuilt chart.
		this.instant_display = true;
		Instant_display();
	}
	#region cc scan
	/// <summary>
	/// Vehicle reference data opens in VehicleTacho mode; any other data, and the case with no scan
	/// data at all, opens as OneDriver.
	/// </summary>
	private void InitCorrection()
	{
		if (_currentScanData != null && _currentScanData.ReferenceData.Type == ReferenceTypes.VehicleUnit)
		{
			InitViewMode(GaltaFen.DataContract.DayGraphics.ViewModes.VehicleTacho);
			return;
		}
		InitViewMode(GaltaFen.DataContract.DayGraphics.ViewModes.OneDriver);
	}

	/// <summary>
	/// When ShowAllEventsAvailableInFile is set, the settings also include events from before the
	/// first-generation data and events that have no vehicle-used entry.
	/// </summary>
	private GaltaFen.DataContract.Settings.ParserSettings GetParserSettings()
	{
		GaltaFen.DataContract.Settings.ParserSettings parserSettings 
				= TachoPlus.Properties.MainProperties.GetCurrentParserSettings(ShowAllEventsAvailableInFile);

		if (ShowAllEventsAvailableInFile)
		{
			parserSettings.IncludeEventsPreviousToGen1Data = true;
			parserSettings.IncludeEventsWithoutVehicleUsedEntry = true;
		}

		return parserSettings;
	}

	#region opening by CC reg
	/// <summary>
	/// The archive at _ccPath is always extracted, but it is only read further when _ccCardFile is
	/// set. The first three lines of ident.cfg are written to the local machine registry as
	/// lCardID, lCompName and ldddate, and then referenceData.dat is parsed. After a parse error,
	/// the user can view the structure of the data read so far, and any scan data that was produced
	/// is still taken. An IO error returns before the extracted files are deleted.
	/// </summary>
	private void GetCCInfoReg()
	{
		Tplus.ZipUtils.ZipFile zip = new Tplus.ZipUtils.ZipFile();
		zip.ExtractFiles(_ccPath, MainApp.CardArchiveDir.FullName);

		if (_ccCardFile)
		{
			TextReader tr = new StreamReader(MainApp.CardArchiveDir.FullName + "\\ident.cfg", Encoding.UTF8);
			string[] identCfgContent = { tr.ReadLine(), tr.ReadLine(), tr.ReadLine() };
			tr.Close();
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "Software\\Dradevik\\TachoPlus", "lCardID", identCfgContent[0], true);
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "Software\\Dradevik\\TachoPlus", "lCompName", identCfgContent[1], true);
			RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, "Software\\Dradevik\\TachoPlus", "ldddate", identCfgContent[2], true);
			TransFile filetozip = new TransFile();
			try
			{
				GaltaFen.DataContract.Settings.ParserSettings parserSettings = GetParserSettings();
				filetozip.ParseFile(MainApp.CardArchiveDir.FullName + "\\referenceData.dat", parserSettings);
			}
			catch (ParseError ex)
			{
				if (MessageBox.Show(FleetProperties.MainForm, TextResources.GetText(3184, "Fehler beim Einlesen der Datei: \n{0}",
					ex.Message) + "\n" + TextResources.GetText(3431, "Datenstruktur der erfolgreich gelesen Daten anzeigen?"),
					MainProperties.ApplicationName, MessageBoxButtons.OKCancel,
					MessageBoxIcon.Hand) == DialogResult.OK)
				{
					ShowTreeView(ex.Buffer);
				}
			}
			catch (IOException ex)
			{
				MessageBox.Show(ex.Message);
				return;
			}
			// Successfully parsed data replaces both the current scan data and the event
			// collection, which InitViewMode reads on its next rebuild.
			if (filetozip.ScanData != null)
			{
				_currentScanData = filetozip.ScanData;
				_events = filetozip.ScanData.Events;
			}
			File.Delete(MainApp.CardArchiveDir.FullName + "\\ident.cfg");
			File.Delete(MainApp.CardArchiveDir.FullName + "\\referenceData.dat");
		}
	}
	#endregion
#endregion

	#region cursor
	/// <summary>
	/// Setting MinValue clears the end: only the old range is repainted, and the cursor line is
	/// left alone. Otherwise the cursor line moves to the new end, and the span between the old and
	/// new end is repainted. An unset start snaps to the end. A start later than the end is pulled
	/// back through the CAnfang setter, so its area is repainted too. For example, start 10:00 and
	/// a new end of 09:00 move the start to 09:00.
	/// </summary>
	private DateTime CEnde
	{
		get
		{
			return _cEnde;
		}
		set
		{
			if (value == _cEnde) 
				return;
			
			DateTime oldCEnde = _cEnde;
			_cEnde = value;
			if (_cEnde == DateTime.MinValue)
			{
				InvalidateCursorSpots(_cAnfang, oldCEnde);
				return;
			}

			SetCursorLine(_cEnde);
			InvalidateCursorSpots(oldCEnde, _cEnde);
			if (_cAnfang == DateTime.MinValue)
				_cAnfang = _cEnde;

			if (_cAnfang > _cEnde)
				CAnfang = _cEnde;
		}
	}

	/// <summary>
	/// CAnfang mirrors CEnde, except that it never moves the cursor line; the line always follows
	/// the end. A start later than the end pushes the end forward through the CEnde setter.
	/// </summary>
	private DateTime CAnfang
	{
		get
		{
			return _cAnfang;
		}
		set
		{
			if (value == _cAnfang) 
				return;
			
			DateTime oldCAnfang = _cAnfang;
			_cAnfang = value;
			if (_cAnfang == DateTime.MinValue)
			{
				InvalidateCursorSpots(oldCAnfang, _cEnde);
				return;
			}

			InvalidateCursorSpots(oldCAnfang, _cAnfang);
			if (_cEnde == DateTime.MinValue)
				_cEnde = _cAnfang;

			if (_cAnfang > _cEnde)
				CEnde = _cAnfang;
		}
	}

	/// <summary>
	/// The range is swapped into order, and every day's scale spot repaints the part of it that
	/// lies on that day. When VU speed is shown, a fixed 480×20 strip 192 px above is repainted as
	/// well. If from equals to, the method returns early and the text boxes are not updated.
	/// </summary>
	private void InvalidateCursorSpots(DateTime from, DateTime to)
	{
		if (from == to) 
			return;

		if (from > to)
		{
			DateTime temp = from;
			from = to;
			to = temp;
		}

		foreach (PanelSpot spot in _ScaleSpots)
		{
			Rectangle r = _illustrator.CursorSpot(from, to, spot);

			if (r != Rectangle.Empty)
			{
				pn_zf.Invalidate(r);

				if (TachoPlus.Properties.MainProperties.GSetting.PaneDriverOverview.GetShowVUSpeed((int)ViewModeCurrent, false))
				{
					Rectangle infoRect = new Rectangle(85, r.Y - 192, 480, 20);

					pn_zf.Invalidate(infoRect);
				}
			}
		}

		// cursor: timeperiode
		_semafore_VonBis = true;
		anzVon.Text = string.Format("{0:HH:mm}", CAnfang);
		anzBis.Text = string.Format("{0:HH:mm}", CEnde);

		TimeSpan ts = CEnde - CAnfang;
		// The duration shows whole hours without a limit and two-digit minutes; for example 26 h 5
		// min gives "26:05".
		tx_Duration.Text = string.Format("{0:0}:{1:00}", (int)ts.TotalHours, ts.Minutes);
		_semafore_VonBis = false;
	}

	/// <summary>
	/// The line is 2 px wide and 80 px tall, centred on the cursor minute, in the scale spot whose
	/// Time equals the cursor's date. It is empty when that day is not shown. Only a changed line
	/// repaints its old and new areas.
	/// </summary>
	private Rectangle SetCursorLine(DateTime cursorDate)
	{
		Rectangle oldLine = _cursorLine;

		_cursorLine = Rectangle.Empty;
		if (_ScaleSpots != null)
		{
			foreach (PanelSpot spot in _ScaleSpots)
			{
				if (cursorDate.Date == spot.Time)
				{
					_cursorLine = new Rectangle(MinuteToX(cursorDate) - 1, spot.Y, 2, 80);
					break;
				}
			}
		}

		if (_cursorLine.Equals(oldLine)) 
			return _cursorLine;

		if (oldLine != Rectangle.Empty) 
			pn_zf.Invalidate(oldLine);

		if (_cursorLine != Rectangle.Empty) 
			pn_zf.Invalidate(_cursorLine);
		return _cursorLine;
	}

	/// <summary>
	/// Times that do not parse count as zero, so the cursor moves to midnight of the same day. The
	/// start is set first. If it then lies after the end, its setter pushes the end forward before
	/// the typed end time is applied.
	/// </summary>
	private void VonBis_Changed()
	{
		if (_semafore_VonBis)
			return;

		TimeSpan tsVon;
		try
		{
			tsVon = TimeSpan.Parse(anzVon.Text);
		}
		catch
		{
			tsVon = TimeSpan.Zero;
		}

		TimeSpan tsBis;
		try
		{
			tsBis = TimeSpan.Parse(anzBis.Text);
		}
		catch
		{
			tsBis = TimeSpan.Zero;
		}

		TimeSpan ts;

		CAnfang = CAnfang.Date.Add(tsVon);
		CEnde = CEnde.Date.Add(tsBis);
		ts = CEnde - CAnfang;
		tx_Duration.Text = string.Format("{0:0}:{1:00}", (int)ts.TotalHours, ts.Minutes);

		Instant_display();
	}
#endregion

	/// <summary>
	/// The minute of the day is taken from midnight of the date's own day.
	/// </summary>
	private int MinuteToX(DateTime minute)
	{
		return MinuteToX((int)(minute - minute.Date).TotalMinutes);
	}

	/// <summary>
	/// Minutes are mapped to x after a 5 px left margin; for example, with _minuteSize 0.5, 12:30
	/// is 750 minutes and gives 5 + 375 = 380.
	/// </summary>
	private int MinuteToX(int minute)
	{
		return (int)(5.0 + minute * _minuteSize);
	}

	/// <summary>
	/// This reverses MinuteToX and rounds to the nearest minute; for example, x 380 with size 0.5
	/// gives 375 / 0.5 + 0.5 = 750.5, which is truncated to 750.
	/// </summary>
	private int XToMinute(int pn_zfX)
	{
		return (int)((pn_zfX - 5)
				/ _minuteSize
				+ 0.5);
	}
}
