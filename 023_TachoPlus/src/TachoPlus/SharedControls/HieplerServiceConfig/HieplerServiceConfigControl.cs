/*
 * Edits the Hiepler driver licence check service configuration (SettingHiepler) that 019's
 * FSKProSettings pane loads from and saves to the Global_HieplerService section. Setting Settings
 * shows its values; reading Settings copies the edited values back into the same object and
 * returns it, so the pane serializes what the user sees. Download times and the proxy fields are
 * not shown and pass through unchanged.
 */
using System;
using System.Windows.Forms;
using DradeVik.Resources;
using TachoPlus.Telematics.Settings;

namespace TachoPlus.SharedControls.HieplerServiceConfig
{
    public class HieplerServiceConfigControl : UserControl
    {
        /// <summary>
        /// Holds the object last given to the setter, not a copy; the getter writes the edits into
        /// this same instance.
        /// </summary>
        private SettingHiepler _settings;

        private readonly CheckBox checkBox_enabled = new CheckBox();
        private readonly CheckBox checkBox_dddServiceEnabled = new CheckBox();
        private readonly CheckBox checkBox_replaceLicenceCategories = new CheckBox();
        private readonly TextBox textBox_username = new TextBox();
        private readonly TextBox textBox_password = new TextBox();
        private readonly TextBox textBox_driverCardsAddress = new TextBox();
        private readonly TextBox textBox_dddFilesAddress = new TextBox();
        private readonly NumericUpDown numericUpDown_interval = new NumericUpDown();

        public HieplerServiceConfigControl()
        {
            // Uses two columns: auto-sized labels on the left, and on the right the editors, which
            // take the remaining width.
            TableLayoutPanel table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, AutoSize = true };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));

            textBox_password.UseSystemPasswordChar = true;
            // Allows 1 to 10080 minutes (7 × 24 × 60), so the interval is at least one minute and
            // at most one week.
            numericUpDown_interval.Minimum = 1;
            numericUpDown_interval.Maximum = 7 * 24 * 60;

            checkBox_enabled.Text = TextResources.GetText("HieplerService_Enabled", "Dienst aktiv");
            checkBox_dddServiceEnabled.Text = TextResources.GetText("HieplerService_DddEnabled", "DDD-Dateien abrufen");
            checkBox_replaceLicenceCategories.Text = TextResources.GetText("HieplerService_ReplaceCategories", "Führerscheinklassen immer lokal ersetzen");
            // A null label leaves column 0 empty, so checkboxes carry their own text in column 1.
            AddRow(table, null, checkBox_enabled);
            AddRow(table, TextResources.GetText("HieplerService_Username", "Benutzername"), textBox_username);
            AddRow(table, TextResources.GetText("HieplerService_Password", "Passwort"), textBox_password);
            AddRow(table, TextResources.GetText("HieplerService_DriverCardsAddress", "Adresse Fahrerkartendaten"), textBox_driverCardsAddress);
            AddRow(table, TextResources.GetText("HieplerService_DddFilesAddress", "Adresse DDD-Dateien"), textBox_dddFilesAddress);
            AddRow(table, TextResources.GetText("HieplerService_Interval", "Intervall (Minuten)"), numericUpDown_interval);
            AddRow(table, null, checkBox_dddServiceEnabled);
            AddRow(table, null, checkBox_replaceLicenceCategories);
            Controls.Add(table);
        }

        private static void AddRow(TableLayoutPanel table, string label, Control control)
        {
            // RowCount++ returns the old count as this row's index and then grows the table. The
            // first call uses row 0 and leaves RowCount at 1; the eight calls in the constructor
            // fill rows 0 to 7.
            int row = table.RowCount++;
            if (label != null)
            {
                table.Controls.Add(new Label { Text = label, AutoSize = true, Anchor = AnchorStyles.Left }, 0, row);
            }
            // Each editor stretches across column 1.
            control.Dock = DockStyle.Fill;
            table.Controls.Add(control, 1, row);
        }

        /// <summary>
        /// Null (as the designer sets it) clears the fields; the getter then returns null as well.
        /// </summary>
        public SettingHiepler Settings
        {
            get
            {
                // With no settings object, nothing is copied and the getter returns null, so
                // anything typed after setting null is dropped.
                if (_settings != null)
                {
                    _settings.IsEnabled = checkBox_enabled.Checked;
                    _settings.Username = textBox_username.Text;
                    _settings.Password = textBox_password.Text;
                    _settings.DriverCardsServiceAddress = textBox_driverCardsAddress.Text;
                    _settings.DddFilesServiceAddress = textBox_dddFilesAddress.Text;
                    // NumericUpDown.Value is decimal, and the box holds whole minutes. Because the
                    // setter clamps, reading Settings back writes the clamped value: a stored 0
                    // comes back as 1, and 20000 comes back as 10080.
                    _settings.IntervalMinutes = (int)numericUpDown_interval.Value;
                    _settings.IsDddServiceEnabled = checkBox_dddServiceEnabled.Checked;
                    _settings.SyncAlwaysReplaceLicenceCategoriesLocally = checkBox_replaceLicenceCategories.Checked;
                }
                return _settings;
            }
            set
            {
                // The reference is stored before the fields are filled, so the getter writes into
                // this object.
                _settings = value;
                // For a null value every field falls back to unchecked, empty text, or the
                // interval minimum of 1.
                checkBox_enabled.Checked = value?.IsEnabled ?? false;
                textBox_username.Text = value?.Username ?? "";
                textBox_password.Text = value?.Password ?? "";
                textBox_driverCardsAddress.Text = value?.DriverCardsServiceAddress ?? "";
                textBox_dddFilesAddress.Text = value?.DddFilesServiceAddress ?? "";
                // Stored intervals outside the box's range are clamped rather than rejected.
                numericUpDown_interval.Value = Math.Max(numericUpDown_interval.Minimum, Math.Min(numericUpDown_interval.Maximum, value?.IntervalMinutes ?? numericUpDown_interval.Minimum));
                checkBox_dddServiceEnabled.Checked = value?.IsDddServiceEnabled ?? false;
                checkBox_replaceLicenceCategories.Checked = value?.SyncAlwaysReplaceLicenceCategoriesLocally ?? false;
            }
        }
    }
}
