/*
 * Lets the user pick one of a driver's disc references in a period and reassign its events to
 * another driver, another vehicle or both. Load reads the public fields, fills the driver and
 * vehicle boxes, preselects the entry whose key equals Driver, and lists references whose events
 * have Driver as actuator. OK calls MoveDisc once for the driver and once for the vehicle, each
 * only when that box holds an entry with a positive key. With no disc selected, OK just closes the
 * form.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Dradevik.Tplus.CustomConfig;
using DradeVik.Resources;
using EntityFilter = GaltaFen.DataContract.EntityFilter;

namespace TachoPlus.Fleet
{
	/// <summary>
	/// Edits the tacho discs (the analogue chart references, reftype 33 and 244, as the archive's
	/// disc delete takes them) of a driver in a period: a disc picked from the list goes to the
	/// driver and vehicle chosen from the lists the archive view hands in (its events then name
	/// the first card identification of that driver and of that vehicle). OK when a disc was moved.
	/// </summary>
	public class Form_EditTS : Form
	{
		/// <summary>
		/// The caller must set these fields before the form is shown, since Load reads them once.
		/// </summary>
		public DateTime DateFrom;
		public DateTime DateTo;
		public long Driver;
		public List<EntityFilter> lDriver;
		public List<EntityFilter> lVehicle;

		private readonly ListBox _discs = new ListBox();
		private readonly ComboBox _driver = new ComboBox();
		private readonly ComboBox _vehicle = new ComboBox();

		public Form_EditTS()
		{
			Text = TextResources.GetText(0, "Tachoscheibe bearbeiten");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			Width = 420;
			Height = 330;
			_discs.SetBounds(10, 10, 385, 170);
			_driver.DropDownStyle = _vehicle.DropDownStyle = ComboBoxStyle.DropDownList;
			_driver.SetBounds(10, 190, 385, 21);
			_vehicle.SetBounds(10, 220, 385, 21);
			Button ok = new Button();
			ok.Text = "OK";
			ok.SetBounds(230, 255, 80, 25);
			ok.Click += new EventHandler(OnClick_ok);
			Button cancel = new Button();
			cancel.Text = TextResources.GetText(176, "Abbrechen");
			cancel.DialogResult = DialogResult.Cancel;
			cancel.SetBounds(315, 255, 80, 25);
			Controls.AddRange(new Control[] { _discs, _driver, _vehicle, ok, cancel });
			CancelButton = cancel;
			Load += new EventHandler(OnLoad_Form);
		}

		private void OnLoad_Form(object sender, EventArgs e)
		{
			if (lDriver != null)
				foreach (EntityFilter driver in lDriver)
				{
					int index = _driver.Items.Add(driver);
					// If no entry has Driver's key, nothing is preselected and the actuator is
					// left alone unless the user picks a driver.
					if (driver.Key == Driver)
						_driver.SelectedIndex = index;
				}
			if (lVehicle != null)
				foreach (EntityFilter vehicle in lVehicle)
					_vehicle.Items.Add(vehicle);
			// DISTINCT because one reference joins to many events, so each disc is listed once.
			using (SqlConnection conn = new SqlConnection(CustomConfig.DefaultDbConnectionString))
			using (SqlCommand cmd = new SqlCommand(
				"SELECT DISTINCT r.ix_reference, r.firstdtime, r.lastdtime FROM t_references r" +
				" JOIN t_events e ON e.reference = r.ix_reference JOIN t_actuators_ids ai ON ai.id = e.actuator_id" +
				" WHERE ai.actuator = @driver AND r.reftype IN (33, 244) AND r.firstdtime >= @from AND r.firstdtime < @to" +
				" ORDER BY r.firstdtime", conn))
			{
				cmd.Parameters.AddWithValue("@driver", Driver);
				cmd.Parameters.AddWithValue("@from", DateFrom.Date);
				// The upper bound is midnight after DateTo with a strict less-than, so discs
				// starting at any time on DateTo are included; e.g. DateTo 5 March 14:00 gives 6
				// March 00:00.
				cmd.Parameters.AddWithValue("@to", DateTo.Date.AddDays(1));
				conn.Open();
				using (SqlDataReader reader = cmd.ExecuteReader())
					while (reader.Read())
						_discs.Items.Add(new Disc(reader.GetInt64(0), reader.GetDateTime(1), reader.GetDateTime(2)));
			}
		}

		private void OnClick_ok(object sender, EventArgs e)
		{
			Disc disc = _discs.SelectedItem as Disc;
			if (disc == null)
			{
				// Closing a modal form this way gives the caller Cancel.
				Close();
				return;
			}
			EntityFilter driver = _driver.SelectedItem as EntityFilter;
			EntityFilter vehicle = _vehicle.SelectedItem as EntityFilter;
			using (SqlConnection conn = new SqlConnection(CustomConfig.DefaultDbConnectionString))
			{
				conn.Open();
				if (driver != null && driver.Key > 0)
					MoveDisc(conn, "actuator_id", "t_actuators_ids", "actuator", driver.Key, disc.Reference);
				if (vehicle != null && vehicle.Key > 0)
					MoveDisc(conn, "eventsource_id", "t_evntsources_ids", "eventsource", vehicle.Key, disc.Reference);
			}
			// OK is set whenever a disc was selected, whether or not either box held an entry.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Points every event of the reference at one row of the given ids table: the owner's row
		/// with the latest validuntil. If the owner has no row, the derived table is empty and no
		/// event changes. The column and table names go into the SQL text, and OnClick_ok passes
		/// only fixed names.
		/// </summary>
		private static void MoveDisc(SqlConnection conn, string column, string idsTable, string ownerColumn, long owner, long reference)
		{
			using (SqlCommand cmd = new SqlCommand(
				"UPDATE t_events SET " + column + " = x.id FROM (SELECT TOP 1 id FROM " + idsTable +
				" WHERE " + ownerColumn + " = @owner ORDER BY validuntil DESC) x WHERE t_events.reference = @reference", conn))
			{
				cmd.Parameters.AddWithValue("@owner", owner);
				cmd.Parameters.AddWithValue("@reference", reference);
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// One list item per reference; ToString gives the list text from the first and last times,
		/// and Reference is what OnClick_ok moves.
		/// </summary>
		private class Disc
		{
			public readonly long Reference;
			private readonly DateTime _first;
			private readonly DateTime _last;

			public Disc(long reference, DateTime first, DateTime last)
			{
				Reference = reference;
				_first = first;
				_last = last;
			}

			public override string ToString()
			{
				return string.Format("{0:dd.MM.yyyy HH:mm} - {1:dd.MM.yyyy HH:mm}", _first, _last);
			}
		}
	}
}
