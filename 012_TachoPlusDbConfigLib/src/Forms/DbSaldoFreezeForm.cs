/*
 * Shows a dialog that freezes or snapshots precomputed balance values for a chosen group,
 * optionally taking the start values from an earlier snapshot. Load runs Init, which fills the
 * group list and then calls GroupOrSnapshotModeChanged; group changes and checkbox toggles call
 * that method again to switch between snapshot mode and action mode and to decide whether Apply is
 * enabled. Apply runs RunStartCalculationProcedure with a new cancellation token. While _isRunning
 * is set, the end button and closing the form ask to cancel that token instead of just closing.
 */
using System;
using System.Data.SqlClient;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TachoPlus.DbConfigLib.Controls;
using TachoPlus.DbConfigLib.Maintenance;
using Tplus.Server;
using DradeVik.Resources;

namespace TachoPlus.DbConfigLib.Forms
{
    public partial class DbSaldoFreezeForm : Form
    {
        string _connectionString;
        long _userid;
        /// <summary>
        /// Parentlist of the selected group; set in Init and on every group change, and passed both
        /// to the snapshot selector and to the freeze queries.
        /// </summary>
        string _parentlistFilter;
        /// <summary>
        /// -1 means no preselected group; Init only sets SelectedValue when this is above -1.
        /// </summary>
        long _initialGroupid = -1;
        /// <summary>
        /// Defaults to midnight on the first day of the current month, e.g. 1 March when the form
        /// is built on 17 March; the constructor replaces it when a date is passed.
        /// </summary>
        DateTime _saldoStart = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);

        /// <summary>
        /// A new source is created for each run; it stays null until the first run, which is why
        /// AskAbort uses ?.
        /// </summary>
        CancellationTokenSource _cancelMaintenance;
        /// <summary>
        /// True from the Apply click until the run ends; it keeps Apply disabled and turns the end
        /// button and form closing into an abort prompt.
        /// </summary>
        bool _isRunning;

        public DbSaldoFreezeForm()
        {
            InitializeComponent();
            dbActivitySnapshotSelectorControl1.SelectedDayChanged += DbActivitySnapshotSelectorControl1_SelectedDayChanged;
        }

        public DbSaldoFreezeForm(string connectionString, long initialGroupid = -1, DateTime saldoStart = default, long userid = 2)
            : this()
        {
            _connectionString = connectionString;
            _userid = userid;
            _initialGroupid = initialGroupid;
            // A default DateTime means the caller gave no date; .Date drops any time of day.
            if (saldoStart != default) { _saldoStart = saldoStart.Date; }
            // Runs synchronously while the form is constructed, before it is shown.
            TachoPlus.DbConfigLib.Maintenance.CreateMaintenanceProcedures.CreateStoredProceduresIfRequired(_connectionString);
        }

        async Task Init()
        {
            dateTimePicker_StartCalc.Value = _saldoStart;

            comboBox_groups.Enabled = false;

            var all = TextResources.GetText(1817, "Alle");
            var source = await DbConfigLib.Maintenance.DataMaintenance.GetGroups(_connectionString, _userid, all);

            comboBox_groups.DataSource = source;
            comboBox_groups.DisplayMember = "Fullpath";
            comboBox_groups.ValueMember = "Key";

            if (_initialGroupid > -1)
            {
                comboBox_groups.SelectedValue = _initialGroupid;
            }

            // The cast expects the selected item to be a GroupInfo.
            _parentlistFilter = ((TachoPlus.DbConfigLib.Maintenance.DataMaintenance.GroupInfo)comboBox_groups.SelectedItem).Parentlist;
            comboBox_groups.Enabled = true;

            await GroupOrSnapshotModeChanged();
        }

        async Task GroupOrSnapshotModeChanged()
        {
            // Apply is switched off first, and each branch below switches it on again only when a
            // run is allowed.
            button_apply.Enabled = false;

            if (checkBox_useSnapshotInit.Checked)
            {
                // RunStartCalculationProcedure treats a disabled action group as meaning snapshot
                // mode.
                groupBox_action.Enabled = false;
                dbActivitySnapshotSelectorControl1.Enabled = false;
                progressBar1.Style = ProgressBarStyle.Marquee;

                try
                {
                    await dbActivitySnapshotSelectorControl1.Init(_connectionString, _parentlistFilter, _userid, false);
                }
                catch (Exception X)
                {
                    progressBar1.Style = ProgressBarStyle.Continuous;
                    MessageBox.Show(TextResources.GetText(3666, "Fehler:") + " " + X.Message, TextResources.GetText(6897, "Abbruch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // If loading fails, the selector stays disabled and Apply stays off.
                    return;
                }

                progressBar1.Style = ProgressBarStyle.Continuous;
                progressBar1.Value = progressBar1.Minimum;

                // In snapshot mode Apply is only enabled once a day is selected, and that day
                // becomes the freeze date.
                if (dbActivitySnapshotSelectorControl1.SelectedDay != null)
                {
                    dateTimePicker_StartCalc.Value = dbActivitySnapshotSelectorControl1.SelectedDay.Value;
                    button_apply.Enabled = !_isRunning;
                }
                dbActivitySnapshotSelectorControl1.Enabled = true;
            }
            else
            {
                dbActivitySnapshotSelectorControl1.Enabled = false;
                groupBox_action.Enabled = true;
                button_apply.Enabled = !_isRunning;
            }
        }

        async Task RunStartCalculationProcedure()
        {
            try
            {
                progressBar1.Style = ProgressBarStyle.Marquee;

                _cancelMaintenance = new CancellationTokenSource();
                var ct = _cancelMaintenance.Token;

                if (checkBox_updateDriverSaldo.Checked)
                {
                    await DbStartCalculationQueries.UpdateGroupDriverSaldo(_connectionString, _parentlistFilter, ct);
                }

                var freezedate = dateTimePicker_StartCalc.Value;
                // Snapshot only stores the current values; Freeze fixes them.
                var action = checkBox_saveSnapshotOnly.Checked //"Nicht fixieren, nur aktuelle Saldowerte sichern";
                                    ? Tplus.Server.DbMaintenance.ActionModes.Snapshot
                                    : Tplus.Server.DbMaintenance.ActionModes.Freeze;

                DateTime? checkloginStoredate = null;
                // In snapshot mode the selected snapshot's StoreDate is passed on, and the action
                // becomes Freeze whatever the snapshot-only checkbox says.
                if (!groupBox_action.Enabled)
                {
                    checkloginStoredate = dbActivitySnapshotSelectorControl1.SelectedSnapshot.StoreDate;
                    action = Tplus.Server.DbMaintenance.ActionModes.Freeze;
                }

                await DbStartCalculationQueries.Freeze(
                    _connectionString,
                    _parentlistFilter,
                    freezedate,
                    action,
                    textBox_Comment.Text,
                    _userid,
                    checkloginStoredate,
                    checkBox_skipDriversWithLaterFreeze.Checked,
                    ct);

                progressBar1.Style = ProgressBarStyle.Continuous;
                // Setting Maximum and then Minimum leaves the bar empty after a successful run.
                progressBar1.Value = progressBar1.Maximum;
                progressBar1.Value = progressBar1.Minimum;

            }
            catch (Exception X)
            {
                progressBar1.Style = ProgressBarStyle.Continuous;
                progressBar1.Value = progressBar1.Minimum;
                MessageBox.Show(TextResources.GetText(3666, "Fehler:") + " " + X.Message, TextResources.GetText(6897, "Abbruch"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        bool AskAbort()
        {
            // Returns true when the user confirms. It only requests cancellation and does not wait
            // for the run to stop.
            if (MessageBox.Show(TextResources.GetText(6898, "Sind Sie sicher das Sie den Vorgang abbrechen möchten?"),
                                TextResources.GetText(2383, "Sicherheitsabfrage"),
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                progressBar1.Style = ProgressBarStyle.Marquee;
                _cancelMaintenance?.Cancel();

                return true;
            }
            return false;
        }

        private void DbActivitySnapshotSelectorControl1_SelectedDayChanged(object sender, DateTime? e)
        {
            // A null day means no day is selected, so the picker keeps its value.
            if (e != null)
            {
                dateTimePicker_StartCalc.Value = e.Value;
            }
            if (checkBox_useSnapshotInit.Checked)
            {
                // Outside snapshot mode the selected day does not affect Apply.
                button_apply.Enabled = e != null && !_isRunning;
            }
        }

        async void DbSaldoFreezeForm_Load(object sender, EventArgs e)
        {
            await Init();
        }

        async void comboBox_groups_SelectedIndexChanged(object sender, EventArgs e)
        {
            _parentlistFilter = ((TachoPlus.DbConfigLib.Maintenance.DataMaintenance.GroupInfo)comboBox_groups.SelectedItem).Parentlist;

            await GroupOrSnapshotModeChanged();
        }

        async void checkBox_useSnapshotInit_CheckedChanged(object sender, EventArgs e)
        {
            await GroupOrSnapshotModeChanged();
        }

        async void checkBox_skipDriversWithLaterFreeze_CheckedChanged(object sender, EventArgs e)
        {
            await GroupOrSnapshotModeChanged();
        }

        async void button_apply_Click(object sender, EventArgs e)
        {
            // _isRunning is set before the await so that the end button and FormClosing switch to
            // the abort prompt during the run.
            _isRunning = true;
            button_apply.Enabled = false;
            button_end.Text = TextResources.GetText(176, "Abbrechen");
            await RunStartCalculationProcedure();
            _isRunning = false;
            // After the run, Apply is enabled again in action mode, or in snapshot mode only when
            // a day is still selected.
            button_apply.Enabled = !checkBox_useSnapshotInit.Checked || dbActivitySnapshotSelectorControl1.SelectedDay != null;
            button_end.Text = TextResources.GetText(770, "Beenden");
        }

        void button_end_Click(object sender, EventArgs e)
        {
            // While a job runs, this button asks to cancel instead of closing the form.
            if (_isRunning)
            {
                AskAbort();
                return;
            }
            this.Close();
        }

        void DbSaldoFreezeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_isRunning)
            {
                // When the user declines the abort, the close is cancelled; when the user
                // confirms, the form closes while cancellation has only been requested.
                if (!AskAbort())
                { e.Cancel = true; }
            }
        }
    }
}
