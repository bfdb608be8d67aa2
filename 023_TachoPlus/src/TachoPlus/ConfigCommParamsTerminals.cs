/*
 * Loads and saves the terminal communication settings: a job time, four job flags, an online
 * window and an online interval. Times are stored as minutes since midnight. LoadData runs on the
 * Load event and on RefreshData. It copies the first settings row into the controls and enables
 * the terminal-dependent controls only when the terminals table has rows. Each field's Validating
 * handler marks bad input in the error provider without cancelling, and Apply refuses to save
 * while any such mark is pending. Otherwise Apply writes the control values into every settings
 * row and updates the table.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using DradeVik.Tplus;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Dss;
using TachoPlus.Properties;
using DradeVik.Resources;
using DradeVik.Windows.Forms;

namespace TachoPlus
{
    public partial class ConfigCommParamsTerminals : UserControl
    {
        public ConfigCommParamsTerminals()
        {
            InitializeComponent();
        }

        public void Apply()
        {
            // The body opens database connections, so it is skipped while the control is hosted in
            // the designer.
            if (!DesignMode)
            {
                // When no terminal exists the group is disabled and its fields can't be edited, so
                // its start field is not checked again.
                if (groupCommParams.Enabled)
                {
                    ValidateTimeField(txtOnline_from);
                }

                // Only the start field is checked again here. Errors left by the other fields'
                // Validating handlers, the job time's too, also stop the save, because those
                // handlers never cancel the focus change.
                if (ErrorsinErrorProviderPending())
                {
                    return;
                }

                using (var connection = new DssBase(MainProperties.ConnectionString).GetSqlConnection(60))
                {
                    var TimaterminalcommTbl = new TimaterminalcommTbl(connection);

                    // lege einen Datensatz an, wenn keiner in der Tabelle ist.
                    var count = TimaterminalcommTbl.Count;
                    // With an empty table a default row is added and saved first, so the loop
                    // below has a row to overwrite. Under the h*60+m encoding, 1380 is 23:00, 420
                    // is 07:00 and 1020 is 17:00.
                    if (count == 0)
                    {

                        TimaterminalcommRow row = TimaterminalcommTbl.NewItem();
                        row.Calc = true;
                        row.Job_time = 1380;
                        row.Online_from = 420;
                        row.Online_to = 1020;
                        row.Online_intervall = 20;
                        TimaterminalcommTbl.Add(row);
                        TimaterminalcommTbl.Update();
                    }
                    // Every row gets the same values, although LoadData only ever shows the first
                    // row.
                    foreach (var timaterminalcommRow in TimaterminalcommTbl)
                    {
                        // Each check box is copied straight into its flag, so an unchecked box
                        // clears a flag that was stored as true.
                        if (checkCalc.Checked)
                        {
                            timaterminalcommRow.Calc = true;
                        }
                        else
                        {
                           timaterminalcommRow.Calc = false;
                        }

                        if (checkMessages.Checked)
                        {
                            timaterminalcommRow.Message = true;
                        }
                        else
                        {
                            timaterminalcommRow.Message = false;
                        }

                        if (checkSendTime.Checked)
                        {
                            timaterminalcommRow.Senddate = true;
                        }
                        else
                        {
                            timaterminalcommRow.Senddate = false;
                        }

                        if (checkPolling.Checked)
                        {
                            timaterminalcommRow.Poll = true;
                        }
                        else
                        {
                            timaterminalcommRow.Poll = false;
                        }

                        // An empty field skips the assignment, leaving the stored value or the
                        // default from above in place.
                        if (txtJob1.Text != "")
                        {
                            timaterminalcommRow.Job_time = TryParse24hMinutes(txtJob1.Text);
                        }

                        if (txtOnlineIntervall.Text != "")
                        {
                            // The "000" mask allows only digits, so Convert.ToInt32 sees a numeric
                            // string such as "020" and returns 20.
                            timaterminalcommRow.Online_intervall = Convert.ToInt32(txtOnlineIntervall.Text);
                        }

                        if (txtOnline_from.Text != "")
                        {
                            timaterminalcommRow.Online_from = TryParse24hMinutes(txtOnline_from.Text);
                        }

                        if (txtOnlineTo.Text != "")
                        {
                            timaterminalcommRow.Online_to = TryParse24hMinutes(txtOnlineTo.Text);
                        }
                    }
                    // One Update call persists the changes to all rows after the loop.
                    TimaterminalcommTbl.Update();
                }
            }
        }

        /// <summary>
        /// Public entry for callers to reload the controls from the database, the same work the
        /// Load event does.
        /// </summary>
        public void RefreshData()
        {
            LoadData();
        }

        /// <summary>
        /// Returns minutes since midnight, or -1 when the text is not exactly two integer parts
        /// split by ':' or a space. For example, " 7:30" trims to "7:30" and gives 450, while
        /// "24:00" or "7:60" gives -1.
        /// </summary>
        int TryParse24hMinutes(string str)
        {
            str = str.Trim();
            short min = 0;
            var ch = new char[] { ':', ' ' };
            var parts = str.Split(ch, 3);
            if (parts.Length == 2)
            {
                int h, m;
                if (!int.TryParse(parts[0], out h) || !int.TryParse(parts[1], out m) || h > 23 || m > 59)
                {
                    return -1;
                }

                // A negative hour also subtracts the minutes. For example, "-1:30" gives -60 - 30
                // = -90, which CheckTimeField then rejects because it is below zero.
                if (h < 0 && m > 0)
                {
                    return min + h * 60 - m;
                }
                return min + h * 60 + m;
            }
            else
            {
                return -1;
            }
        }

        private void LoadData()
        {
            if (!DesignMode)
            {
                using (var connection = new DssBase(MainProperties.ConnectionString).GetSqlConnection(60))
                {
                    var TimaterminalcommTbl = new TimaterminalcommTbl(connection);
                    var Timaterminal = new TimaterminalsTbl(connection);
                    // Only the first settings row is shown. When the table is empty the controls
                    // keep their current values.
                    var Terminaluser = TimaterminalcommTbl.GetFirstItem();

                    if (Terminaluser != null)
                    {
                        this.checkCalc.Checked = Terminaluser.Calc;

                        this.checkMessages.Checked = Terminaluser.Message;

                        this.checkSendTime.Checked = Terminaluser.Senddate;

                        this.checkPolling.Checked = Terminaluser.Poll;

                        // A job time of 0 or less is not written, so the field keeps whatever text
                        // it already had.
                        if (Terminaluser.Job_time > 0)
                        {
                            this.txtJob1.Text = EntityRow.ToHHMM(Terminaluser.Job_time, false, true);
                        }

                        this.txtOnline_from.Text = EntityRow.ToHHMM(Terminaluser.Online_from, false, true);

                        // Pads the interval to three digits to fit the "000" mask. For example, 20
                        // becomes "020".
                        this.txtOnlineIntervall.Text = string.Format("{0:000}", Terminaluser.Online_intervall);

                        this.txtOnlineTo.Text = EntityRow.ToHHMM(Terminaluser.Online_to, false, true);
                    }

                    // Without any terminal rows, the communication group and three of the job
                    // flags are disabled. Only the calculation box and the job time field stay
                    // editable.
                    if (Timaterminal.Count > 0)
                    {
                        EnableDisableTerminalControls(true);
                    }
                    else
                    {
                        EnableDisableTerminalControls(false);
                    }
                }
            }
        }

        /// <summary>
        /// checkCalc and txtJob1 are not touched here, so they are always enabled.
        /// </summary>
        private void EnableDisableTerminalControls(bool activate)
        {
            checkMessages.Enabled = activate;
            checkSendTime.Enabled = activate;
            checkPolling.Enabled = activate;
            groupCommParams.Enabled = activate;
        }

        private void ConfigCommParamsTerminals_Load(object sender, EventArgs e)
        {
            LoadData();
        }

        private void txtOnline_from_Validating(object sender, CancelEventArgs e)
        {
            ValidateTimeField(txtOnline_from);
        }

        private bool CheckTimeField(string text, out string errormsg)
        {
            errormsg = "";
            // Any negative result counts as invalid, which covers both the -1 failure value and
            // times with a negative hour.
            if (TryParse24hMinutes(text) < 0)
            {
                errormsg = "Zeit ungültig!";
                return false;
            }
            return true;
        }

        private void ValidateTimeField(MaskedTextBox masktxt)
        {
            string errorMsg;
            if (!CheckTimeField(masktxt.Text, out errorMsg))
            {
                // The whole text is selected so the user can type over the bad value. The handlers
                // never set e.Cancel, so focus can still leave the field.
                masktxt.Select(0, masktxt.Text.Length);
                errorProvider.SetError(masktxt, errorMsg);
            }
            else
            {
                // Setting an empty message clears the field's earlier error, which lets Apply save
                // again.
                errorProvider.SetError(masktxt, "");
            }
        }

        private void ValidateNumberField(MaskedTextBox masktxt)
        {
            // A value made only of zeros and blanks, such as "000" or an empty mask, is rejected.
            // "020" trims to "2" and passes.
            if (masktxt.Text.Trim('0', ' ') == "")
            {
                masktxt.Select(0, masktxt.Text.Length);
                errorProvider.SetError(masktxt, "Zahl ungültig!");
            }
            else
            {
                errorProvider.SetError(masktxt, "");
            }
        }

        private void txtOnlineTo_Validating(object sender, CancelEventArgs e)
        {
            ValidateTimeField(txtOnlineTo);
        }

        public bool ErrorsinErrorProviderPending()
        {
            // Hands off to an overload that takes the MaskedTextBox type and this control's error
            // provider. Apply relies on it to block saving.
            return this.ErrorsinErrorProviderPending(typeof(MaskedTextBox), errorProvider);
        }

        private void txtOnlineIntervall_Validating(object sender, CancelEventArgs e)
        {
            ValidateNumberField(txtOnlineIntervall);
        }

        private void txtJob1_Validating(object sender, CancelEventArgs e)
        {
            ValidateTimeField(txtJob1);
        }
    }
}
