/*
 * Lets the user pick a cut-off date and a comment, optionally refresh the drivers' balances, and
 * then freeze them in the database up to and including that date. Control runs from the apply
 * button through UpdateAndSave, which switches the form to running, awaits the freeze, and then
 * sets the done state. The progress bar style serves as the shared running flag: Marquee means a
 * job is active. SetReady, the close button and form closing all check it, or the apply button's
 * enabled state, before letting the user start again or leave.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TachoPlus.DbConfigLib.Maintenance;
using TachoPlus.Properties;
using DradeVik;
using DradeVik.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Server;

namespace TachoPlus.DbConfigLib.Forms
{
    /// <summary>
    /// Freeze-Form (Update-Saldo/freeze)
    /// </summary>
    public partial class DbDriverFreezeForm : Form
    {
        private string _connectionString;
        private List<long> _driverIds;
        /// <summary>
        /// Defaults to the first day of the current month; the constructor replaces it only with a
        /// date after 1990-01-01.
        /// </summary>
        private DateTime _freezeUpTo = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
        private long _userid;
        /// <summary>
        /// Created anew for each run, so AskAbort can cancel only the freeze started most recently.
        /// </summary>
        private CancellationTokenSource _cancelMaintenance;

        /// <summary>
        /// le form
        /// </summary>
        public DbDriverFreezeForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Freeze-Form
        /// </summary>
        /// <param name="freezeUpTo">Saldowerte für den Zehitraum ermitteln</param>
        public DbDriverFreezeForm(string connectionString, List<long> driverIds = null, DateTime freezeUpTo = default(DateTime), long userid = 2) : this()
        {
            _connectionString = connectionString;
            _userid = userid;
            _driverIds = driverIds;
            // A default(DateTime) argument or any date up to 1990-01-01 keeps the month-start
            // default; a later date is used with its time cut off.
            if (freezeUpTo > new DateTime(1990, 1, 1))
                _freezeUpTo = freezeUpTo.Date;

            CreateMaintenanceProcedures.CreateStoredProceduresIfRequired(_connectionString);
        }

        #region Events

        async void DbSaldoFreezeForm_Load(object sender, EventArgs e)
        {
            await Init();
        }

        async void button_apply_Click(object sender, EventArgs e)
        {
            await UpdateAndSave();
        }

        void button_end_Click(object sender, EventArgs e)
        {
            // SetReady returns false only while the bar is in Marquee style, so pressing the
            // button during a run asks whether to abort instead of closing.
            if (!SetReady())
            {
                AskAbort();
                return;
            }

            this.Close();
        }

        private void DbSaldoFreezeForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The apply button is disabled while running and after SetDone, so closing in either
            // state asks first; answering No cancels the close.
            if (!button_apply.Enabled)
            {
                if (!AskAbort())
                    e.Cancel = true;
            }
        }

        private void checkBox_Update_CheckedChanged(object sender, EventArgs e)
        {
            SetReady();
        }

        private void dateTimePickerFreezeUpTo_ValueChanged(object sender, EventArgs e)
        {
            // An unchecked picker sets the cut-off to 1970-01-01 rather than the date it shows.
            if (!dateTimePickerFreezeUpTo.Checked)
                _freezeUpTo = new DateTime(1970, 1, 1);
            else
                _freezeUpTo = dateTimePickerFreezeUpTo.Value;

            SetReady();
        }

        private void textBox_Comment_TextChanged(object sender, EventArgs e)
        {
            SetReady();
        }

        #endregion


        /// <summary>
        /// Initialisierung
        /// </summary>
        /// <returns></returns>
        async Task Init()
        {
            // Setting the picker raises ValueChanged, which copies the value back into _freezeUpTo
            // and so honours the picker's check box.
            dateTimePickerFreezeUpTo.Value = _freezeUpTo;
            SetReady();
        }


        /// <summary>
        /// DbUpdate laufen lassen
        /// </summary>
        /// <param name="driverlist"></param>
        /// <returns></returns>
        int DbUpdate(IEnumerable<long> driverlist)
        {
            // The dialog's OnServerInfo handler receives the server's progress messages during the
            // update and is closed once the connection has been disposed.
            var progress = new PrinterStatusDialog2();
            int ret;
            using (var conWrapper = new SqlConnectionWrapper(_connectionString))
            {
                ret = ClientAdapter.UpdateDBDriverListSaldo(conWrapper.Connection, driverlist, progress.OnServerInfo, MainProperties.ShowUtc, MainProperties.GSetting.PaneUser.TimeZone, false);
            }
            progress.Close();
            return ret;
        }


        /// <summary>
        /// Daten updaten.
        /// Die Bewegungen fixieren.
        /// </summary>
        /// <returns></returns>
        async Task UpdateAndSave()
        {
            SetRunning();
            try
            {
                if (checkBox_Update.Checked)
                {
                    // This runs synchronously before the first await, so the UI thread is blocked
                    // until the balance update returns; its count is ignored.
                    DbUpdate(_driverIds);
                }
                _cancelMaintenance = new CancellationTokenSource();
                CancellationToken token = _cancelMaintenance.Token;
                // Freeze takes an exclusive bound, so a chosen 31 March becomes 1 April and 31
                // March itself is still frozen.
                DateTime freezeUpToExcluded = _freezeUpTo.AddDays(1); // freeze excluding upToDate 

                await DbStartCalculationQueries.Freeze(
                    _connectionString, 
                    _driverIds, 
                    freezeUpToExcluded,
                    Tplus.Server.DbMaintenance.ActionModes.DrivingRestLimitCalculation, 
                    textBox_Comment.Text,  
                    null, // no refDate wanted
                    token);
                SetDone();
            }
            catch (Exception ex)
            {
                MessageBox.Show(TextResources.GetText(3666, "Fehler:") + " " + ex.Message, TextResources.GetText(6897, "Abbruch"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // The job has ended: the bar leaves its running (Marquee) style, or SetReady would keep the form running.
                progressBar1.Style = ProgressBarStyle.Continuous;
                SetReady();
            }
        }

            /// <summary>
            /// Fragt des BEnutzer ob er den Vorgang abbrechen will.
            /// </summary>
            bool AskAbort()
        {
            if (System.Windows.Forms.MessageBox.Show(
                TextResources.GetText(6898, "Sind Sie sicher das Sie den Vorgang abbrechen möchten?"),
                TextResources.GetText(2383, "Sicherheitsabfrage"),
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                System.Windows.Forms.DialogResult.Yes)
            {
                // The source is null before the first run, which the null-conditional handles;
                // after the token is cancelled, the form is set to its finished state.
                _cancelMaintenance?.Cancel();
                SetDone();
                return true;
            }
            else
                return false;
        }

        #region Controls


        /// <summary>
        /// Fertig bis auf weiteres
        /// </summary>
        /// <returns></returns>
        bool SetReady()
        {
            // While a job runs, the form's state is left unchanged, and false tells the caller
            // that nothing was made ready.
            if (progressBar1.Style == ProgressBarStyle.Marquee)
                return false;

            label_Progress.Text = TextResources.GetText(3267, "Bereit");
            button_apply.Enabled = true;

            return true;
        }

        void SetRunning()
        {
            button_apply.Enabled = false;
            label_Progress.Text = "...";
            button_end.Text = TextResources.GetText(176, "Abbrechen");
            // Marquee is the marker that SetReady and button_end_Click test to detect a running
            // job.
            progressBar1.Style = ProgressBarStyle.Marquee;
        }   

        void SetDone()
        {
            progressBar1.Style = ProgressBarStyle.Continuous;
            label_Progress.Text = TextResources.GetText(8597, "Erfolgreich fixiert");
            // Setting Maximum then Minimum leaves the bar empty again now that it is back in
            // Continuous style.
            progressBar1.Value = progressBar1.Maximum;
            progressBar1.Value = progressBar1.Minimum;

            button_apply.Enabled = false;
            // The apply button stays disabled until an input change calls SetReady, which enables
            // it again for another run.
            button_end.Text = TextResources.GetText(770, "Beenden");
        }


        #endregion

    }
}
