/*
 * Lets the user tick drivers and a date range, then writes their infringements for that range to a
 * CSV file chosen in a save dialog. The constructor builds the controls and hooks Load, which
 * fills the checked list from a DriverItemSet read on one database connection and passes along the
 * expert flag. The export click collects the ticked drivers, asks for a file, hands both to
 * ExportInfringementsToFile and closes with OK. Nothing is exported when no driver is ticked or
 * the save dialog is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Dradevik.Tplus.CustomConfig;
using DradeVik.Resources;
using DradeVik.Tplus.Queries;
using ExportCommons;
using TachoPlus.Properties;

namespace TachoPlus.Fleet
{
	/// <summary>
	/// The data interface of the start menu and the archive view: the chosen drivers' infringements
	/// of a period written to a CSV file (003's ExportInfringementsCsv: card number, personal number,
	/// name, infringement texts, times). In expert mode the driver list holds the inactive drivers too.
	/// </summary>
	public class ExportDialog : Form
	{
		private readonly bool _expertMode;
		private readonly DateTimePicker _from = new DateTimePicker();
		private readonly DateTimePicker _to = new DateTimePicker();
		private readonly CheckedListBox _drivers = new CheckedListBox();

		/// <summary>
		/// The parameterless constructor opens the dialog in normal, non-expert mode.
		/// </summary>
		public ExportDialog() : this(false)
		{
		}

		public ExportDialog(bool expertMode)
		{
			_expertMode = expertMode;
			Text = expertMode ? TextResources.GetText(0x6a7, "Expert Daten-Schnittstellen") : TextResources.GetText(0x37, "Daten-Schnittstellen");
			FormBorderStyle = FormBorderStyle.FixedDialog;
			StartPosition = FormStartPosition.CenterParent;
			Width = 420;
			Height = 460;
			_from.Format = _to.Format = DateTimePickerFormat.Short;
			_from.Value = DateTime.Today.AddMonths(-1);
			_to.Value = DateTime.Today;
			_from.SetBounds(10, 10, 120, 21);
			_to.SetBounds(140, 10, 120, 21);
			_drivers.SetBounds(10, 40, 385, 330);
			_drivers.CheckOnClick = true;
			Button export = new Button();
			export.Text = TextResources.GetText(0, "Export");
			export.SetBounds(230, 385, 80, 25);
			export.Click += new EventHandler(OnClick_export);
			Button close = new Button();
			close.Text = TextResources.GetText(176, "Abbrechen");
			close.DialogResult = DialogResult.Cancel;
			close.SetBounds(315, 385, 80, 25);
			Controls.AddRange(new Control[] { _from, _to, _drivers, export, close });
			CancelButton = close;
			// Drivers are read in Load rather than here, so the database is queried only when the
			// form is first shown.
			Load += new EventHandler(OnLoad_Form);
		}

		private void OnLoad_Form(object sender, EventArgs e)
		{
			using (SqlConnection conn = new SqlConnection(CustomConfig.DefaultDbConnectionString))
			{
				conn.Open();
				foreach (DriverItem driver in new DriverItemSet(MainProperties.UserId, _expertMode, null, conn).DriversItems)
					_drivers.Items.Add(new DriverEntry(driver));
			}
		}

		private void OnClick_export(object sender, EventArgs e)
		{
			// Keyed by driver index, so a driver is exported once; each value pairs the card
			// number with the personal number.
			Dictionary<long, KeyValuePair<string, string>> drivers = new Dictionary<long, KeyValuePair<string, string>>();
			foreach (DriverEntry entry in _drivers.CheckedItems)
				drivers[entry.Driver.IxDriver] = new KeyValuePair<string, string>(entry.Driver.CardID, entry.Driver.PersonalID);
			// With nothing ticked the click does nothing and the dialog stays open.
			if (drivers.Count == 0)
				return;
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.Filter = "CSV (*.csv)|*.csv";
				if (dialog.ShowDialog(this) != DialogResult.OK)
					return;
				// Only the date parts of the pickers are passed, dropping any time of day.
				ExportInfringementsCsv.ExportInfringementsToFile(drivers, _from.Value.Date, _to.Value.Date, dialog.FileName);
			}
			// Reached only after the save dialog was confirmed and the export call returned; this
			// closes the modal dialog with OK.
			DialogResult = DialogResult.OK;
		}

		/// <summary>
		/// Wraps a DriverItem so the list shows its LongName through ToString while the item keeps
		/// the whole record for the export.
		/// </summary>
		private class DriverEntry
		{
			public readonly DriverItem Driver;

			public DriverEntry(DriverItem driver)
			{
				Driver = driver;
			}

			public override string ToString()
			{
				return Driver.LongName;
			}
		}
	}
}
