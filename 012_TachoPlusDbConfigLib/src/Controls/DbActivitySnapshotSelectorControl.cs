/*
 * Lets the user pick first a day that has stored snapshots and then one snapshot of that day,
 * loading both lists through DbStartCalculationQueries. Init stores the query parameters and fills
 * the day combo. Choosing a day sets SelectedDay, reloads the snapshot combo and then raises
 * SelectedDayChanged. Choosing a snapshot sets SelectedSnapshot and raises
 * SelectedSnapshotChanged. Both combos start disabled and are enabled only after their list has
 * been bound, and a flag per loader keeps a reload from starting again while one is awaiting its
 * query.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using TachoPlus.DbConfigLib.Maintenance;
using System.Windows.Forms;
using DradeVik.Resources;
using System.Threading.Tasks;

namespace TachoPlus.DbConfigLib.Controls
{
    public partial class DbActivitySnapshotSelectorControl : UserControl
    {
        /// <summary>
        /// Query parameters set by Init and read by both loaders on every query.
        /// </summary>
        private string _connectionString = "0,";
        private bool _ignoreFrozenDriver = false;
        private long _userId = 2;
        private long _driverId = -1;
        /// <summary>
        /// When non-null, both loaders call the filter overloads and ignore _driverId.
        /// </summary>
        private string _parentlistFilter = null;

        /// <summary>
        /// Null when no day row is selected.
        /// </summary>
        public DateTime? SelectedDay { get; private set; }
        public SnapshotInfo SelectedSnapshot { get; private set; }

        [Browsable(true)]
        public event EventHandler<DateTime?> SelectedDayChanged;
        [Browsable(true)]
        public event EventHandler<SnapshotInfo> SelectedSnapshotChanged;

        /// <summary>
        /// Constructor
        /// </summary>
        public DbActivitySnapshotSelectorControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selects by parent list and resets _driverId to -1, overwriting any earlier Init. If
        /// parentlistFilter is passed as null, the loaders fall back to the driver overloads with
        /// driver id -1.
        /// </summary>
        public async Task Init(string connectionString, string parentlistFilter, long userId = 2, bool IgnoreFrozenDriver = false)
        {
            _connectionString = connectionString;
            _userId = userId;
            _ignoreFrozenDriver = IgnoreFrozenDriver;
            _parentlistFilter = parentlistFilter;
            _driverId = -1;
            await UpdateDaysWithSnapshotsSelector();
        }

        /// <summary>
        /// Selects by driver and clears the filter so the driver-id overloads run.
        /// </summary>
        public async Task Init(string connectionString, long driverId, long userId = 2, bool IgnoreFrozenDriver = false)
        {
            _connectionString = connectionString;
            _userId = userId;
            _ignoreFrozenDriver = IgnoreFrozenDriver;
            _parentlistFilter = null;
            _driverId = driverId;
            await UpdateDaysWithSnapshotsSelector();
        }

        /// <summary>
        /// Re-entrancy flag: a call made while a load is awaiting its query returns at once, so
        /// that request is dropped rather than queued.
        /// </summary>
        private bool _updateDaysWithSnapshotsSelectorLock = false;
        private async Task UpdateDaysWithSnapshotsSelector()
        {
            if (_updateDaysWithSnapshotsSelectorLock)
            {
                return;
            }
            _updateDaysWithSnapshotsSelectorLock = true;
            comboBox_daysWithSnapshots.Enabled = false;
            List<SnapshotInfoExistingDays> exDays;
            // The finally clears the flag even if the query throws; the exception then reaches the
            // caller of Init and the day combo stays disabled.
            try
            {
                if (_parentlistFilter == null)
                {
                    exDays = await DbStartCalculationQueries.GetDaysWithSnapshots(_connectionString, _driverId, _userId, _ignoreFrozenDriver);
                }
                else
                {
                    exDays = await DbStartCalculationQueries.GetDaysWithSnapshots(_connectionString, _parentlistFilter, _userId, _ignoreFrozenDriver);
                }
            }
            finally
            {
                _updateDaysWithSnapshotsSelectorLock = false;
            }

            // Builds each day's label from its snapshot count and its first and last store dates,
            // which are compared by date only. One snapshot gives the single-backup text. Two
            // snapshots stored at 08:00 and 17:00 on the same date give the count with that one
            // date. Snapshots on different dates give the count with the date range.
            foreach (SnapshotInfoExistingDays ex in exDays)
            {
                DateTime beginn = ex.StoreDateFirst.Date;
                DateTime end = ex.StoreDateLast.Date;
                string beginnStr = beginn.ToShortDateString();
                string endeStr = end.ToShortDateString();
                string tagStr = ex.Key.ToShortDateString();

                if (ex.SnapshotCount == 1)
                {
                    ex.Display = string.Format(TextResources.GetText(7343, "{0}: Sicherung vom {1}"), tagStr, beginnStr);
                }
                else
                {
                    if (beginn == end)
                    {
                        ex.Display = string.Format(TextResources.GetText(7344, "{0}: {1} Sicherungen vom {2}"), tagStr, ex.SnapshotCount, beginnStr);
                    }
                    else
                    {
                        ex.Display = string.Format(TextResources.GetText(7345, "{0}: {1} Sicherungen vom {2} bis {3}"), tagStr, ex.SnapshotCount, beginnStr, endeStr);
                    }
                }
            }
            // Clearing DataSource first drops the old binding before the new list is bound.
            // Binding can change the selected index, which runs the day handler and loads
            // snapshots for the selected day.
            comboBox_daysWithSnapshots.DataSource = null;
            comboBox_daysWithSnapshots.DataSource = exDays;
            comboBox_daysWithSnapshots.DisplayMember = "Display";
            comboBox_daysWithSnapshots.ValueMember = "Key";
            comboBox_daysWithSnapshots.Enabled = true;
            _updateDaysWithSnapshotsSelectorLock = false;
            comboBox_daysWithSnapshots.Refresh();
        }

        private bool _updateSnapshotSelectorLock = false;
        /// <summary>
        /// With no day selected, the snapshot combo is only disabled; its old items remain bound.
        /// </summary>
        private async Task UpdateSnapshotSelector()
        {
            if (_updateSnapshotSelectorLock)
            {
                return;
            }
            if (!SelectedDay.HasValue)
            {
                comboBox_snapshots.Enabled = false;
                return;
            }
            _updateSnapshotSelectorLock = true;

            List<SnapshotInfo> snapshots;
            DateTime day;
            try
            {
                // Re-queries if the day changed during the await: a handler run meanwhile returns
                // early because the flag is set, so this loop picks up the newer day. Example: day
                // A is loading, the user picks B, A's result returns, day != B, so B is queried.
                // The loop ends once the loaded day still matches SelectedDay or the selection
                // became null.
                do
                {
                    day = SelectedDay.Value;
                    if (_parentlistFilter == null)
                    {
                        snapshots = await DbStartCalculationQueries.GetSnapshots(_connectionString, _driverId, day, _userId, _ignoreFrozenDriver);
                    }
                    else
                    {
                        snapshots = await DbStartCalculationQueries.GetSnapshots(_connectionString, _parentlistFilter, day, _userId, _ignoreFrozenDriver);
                    }
                }
                while (SelectedDay.HasValue && SelectedDay.Value != day);
            }
            finally
            {
                _updateSnapshotSelectorLock = false;
            }

            // Each label is the store date in default DateTime format, a colon and the comment.
            foreach (SnapshotInfo ex in snapshots)
            {
                ex.Display = string.Format("{0}: {1}", ex.StoreDate, ex.Comment);
            }

            comboBox_snapshots.DataSource = null;
            comboBox_snapshots.DataSource = snapshots;
            comboBox_snapshots.DisplayMember = "Display";
            comboBox_snapshots.ValueMember = "Key";

            comboBox_snapshots.Enabled = true;
            _updateSnapshotSelectorLock = false;
            comboBox_snapshots.Refresh();
        }

        /// <summary>
        /// Errors from the snapshot load are shown in a message box instead of escaping this async
        /// void handler. SelectedDayChanged is raised after the load attempt, also when it failed.
        /// </summary>
        private async void comboBox_daysWithSnapshots_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (comboBox_daysWithSnapshots.SelectedIndex < 0)
            {
                SelectedDay = null;
            }
            else
            {
                SelectedDay = ((SnapshotInfoExistingDays)comboBox_daysWithSnapshots.SelectedItem).Key;
            }
            try
            {
                await UpdateSnapshotSelector();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            if (SelectedDayChanged != null)
            {
                SelectedDayChanged(this, SelectedDay);
            }
        }

        /// <summary>
        /// SelectedItem is null when nothing is selected, so SelectedSnapshot and the raised value
        /// can be null.
        /// </summary>
        private void comboBox_snapshots_SelectedIndexChanged(object sender, EventArgs e)
        {
            SelectedSnapshot = ((SnapshotInfo)comboBox_snapshots.SelectedItem);
            if (SelectedSnapshotChanged != null)
            {
                SelectedSnapshotChanged(this, SelectedSnapshot);
            }
        }

    }
}
