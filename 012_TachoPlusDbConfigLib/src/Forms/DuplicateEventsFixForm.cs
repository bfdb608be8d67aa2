/*
 * Collects an optional start day and two flags in a small fixed dialog, then runs
 * DbFixes.DeleteDuplicateEventsWithDifferentVehicle against CustomConfig.DefaultDbConnectionString
 * on a worker thread. It then reports the deleted count, or the error message. The start button
 * stays disabled and the wait cursor shown until the call ends, so the job cannot run twice at
 * once from this form.
 */
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Dradevik.Tplus.CustomConfig;
using DradeVik.Resources;
using TachoPlus.DbConfigLib.Maintenance;

namespace TachoPlus.DbConfigLib.Forms
{
	/// <summary>
	/// Repairs driver events recorded twice with different vehicles (BT5534) in the configured
	/// database: DbFixes.DeleteDuplicateEventsWithDifferentVehicle from a day on.
	/// </summary>
	public class DuplicateEventsFixForm : Form
	{
		/// <summary>
		/// Starts unchecked, which stands for no start day.
		/// </summary>
		DateTimePicker dateTimePicker_from;
		CheckBox checkBox_onlyGen2;
		CheckBox checkBox_ignoreDummyVehicle;
		Button button_start;
		Button button_close;

		public DuplicateEventsFixForm()
		{
			InitializeComponent();
			Text = TextResources.GetText(8560, "Doppelte Events Reparieren (BT5534)");
		}

		void InitializeComponent()
		{
			var label_from = new Label { Location = new Point(12, 14), Size = new Size(140, 18), Text = TextResources.GetText(0, "Events ab:") };
			dateTimePicker_from = new DateTimePicker { Location = new Point(160, 12), Size = new Size(150, 20), Format = DateTimePickerFormat.Short, ShowCheckBox = true, Checked = false };
			checkBox_onlyGen2 = new CheckBox { Location = new Point(12, 42), Size = new Size(300, 20), Text = TextResources.GetText(0, "Nur Daten der 2. Generation") };
			checkBox_ignoreDummyVehicle = new CheckBox { Location = new Point(12, 66), Size = new Size(300, 20), Text = TextResources.GetText(0, "Dummy-Fahrzeug nicht beachten"), Checked = true };
			button_start = new Button { Location = new Point(154, 100), Size = new Size(75, 24), Text = TextResources.GetText(0, "Starten") };
			button_close = new Button { Location = new Point(235, 100), Size = new Size(75, 24), Text = TextResources.GetText(525, "Schliessen"), DialogResult = DialogResult.Cancel };
			button_start.Click += button_start_Click;
			button_close.Click += (s, e) => Close();
			ClientSize = new Size(322, 136);
			Controls.AddRange(new Control[] { label_from, dateTimePicker_from, checkBox_onlyGen2, checkBox_ignoreDummyVehicle, button_start, button_close });
			CancelButton = button_close;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
		}

		async void button_start_Click(object sender, EventArgs e)
		{
			// An unchecked picker passes null; otherwise only the date part counts, so a picker
			// set to 14:30 on a day starts at that day's midnight.
			DateTime? from = dateTimePicker_from.Checked ? dateTimePicker_from.Value.Date : null;
			// Control values are read here on the UI thread, before Task.Run, so the worker lambda
			// never touches the controls.
			bool onlyGen2 = checkBox_onlyGen2.Checked, ignoreDummy = checkBox_ignoreDummyVehicle.Checked;
			button_start.Enabled = false;
			Cursor = Cursors.WaitCursor;
			try {
				// Await resumes on the UI thread, where the message box and the finally block may
				// use the controls.
				var deleted = await Task.Run(() => DbFixes.DeleteDuplicateEventsWithDifferentVehicle(CustomConfig.DefaultDbConnectionString, from, null, onlyGen2, ignoreDummy));
				MessageBox.Show(this, TextResources.GetText(0, "{0} doppelte Events gelöscht.", deleted), Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			catch (Exception ex) {
				// Exceptions thrown inside the task are rethrown by the await and land here.
				MessageBox.Show(this, ex.Message, TextResources.GetText(6941, "Fehler beim Datenbankzugriff."), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally {
				Cursor = Cursors.Default;
				button_start.Enabled = true;
			}
		}
	}
}
