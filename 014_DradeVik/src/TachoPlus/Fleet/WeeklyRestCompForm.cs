using System;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Entities.Collections;
using DradeVik.Tplus.Entities.Org;
using TachoPlus.Infringements;
using TachoPlus.Properties;
using DriverRules = TPlus.Wrapper.Driver.DriverRules;

namespace TachoPlus.Fleet
{
	/// <summary>
	/// The weekly rest compensation of a driver (or vehicle) in a period: each weekly rest of
	/// StartDate to EndDate with its start, end, length and the rules' text for it (reduced, and
	/// the compensation owed or taken), from the events of StartDataDate to EndDataDate (the weeks
	/// around the period the compensation looks at) through 033's loader and 015's rules.
	/// </summary>
	public class WeeklyRestCompForm : Form
	{
		public DateTime StartDate;
		public DateTime EndDate;
		public DateTime StartDataDate;
		public DateTime EndDataDate;
		public Driver Driver;
		public Actuator Actuator;
		public EventSource EventSource;

		private readonly ListView _rests = new ListView();

		public WeeklyRestCompForm()
		{
			Text = TextResources.GetText(0, "Ausgleich der Wochenruhezeiten");
			Width = 760;
			Height = 420;
			_rests.Dock = DockStyle.Fill;
			_rests.View = View.Details;
			_rests.FullRowSelect = true;
			_rests.Columns.Add(TextResources.GetText(0, "Beginn"), 130);
			_rests.Columns.Add(TextResources.GetText(0, "Ende"), 130);
			_rests.Columns.Add(TextResources.GetText(0, "Dauer"), 70);
			_rests.Columns.Add(string.Empty, 400);
			Controls.Add(_rests);
			Load += new EventHandler(OnLoad_Form);
		}

		private void OnLoad_Form(object sender, EventArgs e)
		{
			long driverId = Driver != null ? Driver.IxDriver : -1;
			EventsCollection events;
			DriverRules rules = AnalyseView.LoadRules(driverId, EventSource != null ? EventSource.IxEventSource : -1, StartDataDate, EndDataDate, StartDate, EndDate, out events);
			TimeZoneInfo timeZone = MainProperties.GSetting.PaneUser.UserTimeZone;
			foreach (RestTime rest in rules.WeeklyRests)
			{
				if (rest.End < StartDate || rest.Start > EndDate)
					continue;
				ListViewItem item = new ListViewItem(rest.Start.ToString("g"));
				item.SubItems.Add(rest.End.ToString("g"));
				TimeSpan length = rest.End - rest.Start;
				item.SubItems.Add(string.Format("{0:0}:{1:00}", Math.Floor(length.TotalHours), length.Minutes));
				item.SubItems.Add(WeekRestTimeCalculation.WeekRestTimeText(rest, rules.LawSettings, rules.WeeklyRests, false, timeZone));
				_rests.Items.Add(item);
			}
		}
	}
}
