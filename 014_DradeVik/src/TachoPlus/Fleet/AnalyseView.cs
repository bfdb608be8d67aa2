using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using Dradevik.Tplus.CustomConfig;
using DradeVik.Printing;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using TachoPlus.Infringements;
using TachoPlus.Properties;
using DriverRules = TPlus.Wrapper.Driver.DriverRules;
using Illustrator = TachoPlus.Personal.Illustrator;
using ViewModes = GaltaFen.DataContract.DayGraphics.ViewModes;

namespace TachoPlus.Fleet
{
	/// <summary>
	/// The analysis of one driver or vehicle out of the archive: its day graphics in one of the
	/// report views (the driver or vehicle day graphic, the week report, the correction protocol,
	/// the expert infringement report), from the last day of the period back to the first, then the
	/// infringements of the period; shown in a window or printed. The archive view sets the period
	/// and the driver (or vehicle) and shows or prints it; its events come from the database through
	/// 033's event loader, its infringements from the driver rules (015's, as the program computes them).
	/// </summary>
	public class AnalyseView : Form
	{
		public DateTime StartDate;
		public DateTime EndDate;
		public DateTime ExpandedStartDate;
		public DateTime ExpandedEndDate;
		public DateTime StartDataDate;
		public DateTime EndDataDate;
		/// <summary>The driver or vehicle key of the archive's cursor.</summary>
		public long ixVehicle = -1;
		public Driver Driver;
		public Actuator Actuator;
		public EventSource EventSource;
		/// <summary>The rules over the loaded events (PreLoadData).</summary>
		public DriverRules DRoules;

		private readonly bool _vehicleMode;
		private readonly ViewModes _viewMode;
		private readonly Panel _panel = new Panel();
		private EventsCollection _events;
		private Illustrator _illustrator;
		private readonly PanelSpots _iSpots = new PanelSpots();
		private DateTime _printerDate;
		private int _infringementPos;
		private bool _started;

		public AnalyseView(bool vehicleMode, ViewModes viewMode)
		{
			_vehicleMode = vehicleMode;
			_viewMode = viewMode;
			Width = 900;
			Height = 700;
			AutoScroll = true;
			_panel.BackColor = Color.White;
			_panel.Width = 860;
			_panel.Paint += new PaintEventHandler(OnPaint_panel);
			Controls.Add(_panel);
			Load += new EventHandler(OnLoad_Form);
		}

		/// <summary>
		/// The driver's events (a driver key above 0), else the vehicle's, of dataFrom to dataTo, sorted, and the rules
		/// over them with infringements checked for from to to (the analysis and the weekly rest compensation).
		/// </summary>
		internal static DriverRules LoadRules(long driverId, long vehicleId, DateTime dataFrom, DateTime dataTo, DateTime from, DateTime to, out EventsCollection events)
		{
			DataStoreService dss = new DataStoreService(CustomConfig.DefaultDbConnectionString);
			var loader = dss.CreateLoadEvents();
			if (driverId > 0)
			{
				events = loader.LoadDriver(driverId, dataFrom, dataTo, false, false);
			}
			else
			{
				using (SqlConnection connection = dss.GetSqlConnection())
					events = loader.LoadVehicle(vehicleId, dataFrom, dataTo, connection, false, false);
			}
			events.Sort();
			return new DriverRules(MainProperties.ToCommonProperties(), events, from.Date, to.Date.AddDays(1), driverId <= 0, driverId, false, null);
		}

		/// <summary>
		/// Loads the driver's (else the vehicle's) events of StartDataDate to EndDataDate and runs
		/// the rules over them; infringements are checked for StartDate to EndDate.
		/// </summary>
		public void PreLoadData()
		{
			long driverId = Driver != null ? Driver.IxDriver : (_vehicleMode || EventSource != null ? -1 : ixVehicle);
			long vehicleId = EventSource != null ? EventSource.IxEventSource : (_vehicleMode ? ixVehicle : -1);
			DRoules = LoadRules(driverId, vehicleId, StartDataDate, EndDataDate, StartDate, EndDate, out _events);
			_illustrator = new Illustrator(96u, DRoules, new PanelSpots(), _iSpots, new PanelSpots(), _viewMode, DRoules.DriveActivities);
			_illustrator.CardName = Driver != null ? Driver.LongName : string.Empty;
			_illustrator.CardIdentNb = Actuator != null && Actuator.CurrentIdentification != null ? Actuator.CurrentIdentification.IdentificationStr : string.Empty;
			_illustrator.VUName = EventSource != null ? EventSource.Name : string.Empty;
		}

		/// <summary>
		/// Prints the view (the events are loaded first when they are not yet).
		/// </summary>
		public void Print()
		{
			if (_illustrator == null)
				PreLoadData();
			GraphDocument document = new GraphDocument(new DradeVik.Printing.Illustrator(Illustrate));
			document.DocumentName = _illustrator.Title(_viewMode);
			document.Print();
		}

		private void OnLoad_Form(object sender, EventArgs e)
		{
			if (_illustrator == null)
				PreLoadData();
			Text = _illustrator.Title(_viewMode);
			_panel.Height = 200;
			_panel.Invalidate();
		}

		private void OnPaint_panel(object sender, PaintEventArgs e)
		{
			if (_illustrator != null)
				Illustrate(e.Graphics, _panel);
		}

		/// <summary>
		/// Draws the view, one page per call when printing (true while pages follow): the title and
		/// header, the day graphics from EndDate back to StartDate, then the period's infringements.
		/// </summary>
		private bool Illustrate(Graphics graph, object sender)
		{
			GraphDocument document = sender as GraphDocument;
			bool printing = document != null;
			Rectangle r = printing ? document.PageSettings.BodyArea : new Rectangle(5, 2, _panel.Width - 10, _panel.Height);
			int bottom = printing ? r.Bottom : int.MaxValue;
			_illustrator.InitFontsAndFontSizeFactor(graph, printing);
			_illustrator.SetPos(r.Y, r.Width);
			_illustrator.SetLeftBorder(r.X, r.Width);
			if (!_started)
			{
				using (Font title = new Font("Arial", 12f, FontStyle.Bold))
				{
					graph.DrawString(_illustrator.Title(_viewMode), title, Brushes.Black, _illustrator.pos);
					_illustrator.pos.Y += title.Height + 5;
				}
				_illustrator.Header(graph, _viewMode, true, StartDate, EndDate, printing);
				_illustrator.pos.Y += 5;
				_printerDate = EndDate.Date;
				_infringementPos = 0;
				_started = true;
			}
			while (_printerDate >= StartDate.Date)
			{
				if (_illustrator.pos.Y + _illustrator.DayHeight + 40 > bottom)
					return true;
				_illustrator.pos.Y += 5;
				_illustrator.DaysGraphic(graph, _printerDate, DateTime.MinValue, DateTime.MinValue, _viewMode, printing, _events, false);
				_illustrator.pos.Y += 5;
				_printerDate = _printerDate.AddDays(-1);
			}
			List<Infringement> infringements = DRoules.DaysInfringements(StartDate.Date, EndDate.Date, new List<Infringement>());
			for (; _infringementPos < infringements.Count; _infringementPos++)
			{
				if (_illustrator.pos.Y + 40 > bottom)
					return true;
				_illustrator.InfringementLine(graph, ref _illustrator.pos, infringements[_infringementPos], _iSpots);
				_illustrator.pos.Y += 6;
			}
			_started = false;
			if (!printing && _panel.Height != _illustrator.pos.Y + 20)
				_panel.Height = _illustrator.pos.Y + 20;
			return false;
		}
	}
}
