/*
 * Purges old tachograph data in two modes. Opened with ReferencesEventsResults, the form waits for
 * OK, turns the chosen option into a cutoff day and runs one SQL batch. That batch either clears
 * stored original data or, after a balance update, deletes events, references, disc and supplement
 * rows older than the cutoff. Opened with EmptyDrivers or EmptyVehicles, the constructor itself
 * asks for confirmation and deletes identities and dependent rows that nothing references any
 * more. Both paths switch the form into a small progress window through _showStatus and the Paint
 * handler, report the affected row count, record the time in the registry and dispose the form.
 */
namespace TachoPlus.Fleet
{
    using Dradevik.Tplus.CustomConfig;
    using DradeVik.Tplus.Utils;
    using DradeVik.Resources;
    using DradeVik.Tplus;
    using DradeVik.Tplus.Server;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public class DBReorganisation : Form
    {
        /// <summary>
        /// Mode the form was opened in, read back through Type.
        /// </summary>
        private ReorganisationType _orgType;
        /// <summary>
        /// When true, the Paint handler shrinks the form to a bare progress window. It is set
        /// before a deletion starts and cleared before the result message, so the next repaint
        /// restores the normal layout.
        /// </summary>
        private bool _showStatus;
        private IContainer components;
        private RadioButton radioButton_ch;
        private RadioButton radioButton_eude;
        private GroupBox groupBox_options;
        private CheckBox checkBox_results;
        private Button button_apply;
        private Button button_abort;
        private ProgressBar progress;
        private Label label_percent;
        private RadioButton radioButton_refEve;
        private RadioButton radioButton_ref;
        private RadioButton radioButton_manual;
        private NumericUpDown numericUpDown;
        private PictureBox pictureBox_helpRef;
        private PictureBox pictureBox_helpRes;
        private PictureBox pictureBox_helpRefEve;
        private ToolTip toolTip;
        /// <summary>
        /// Computed once when the form is created: if the current year is Y, this is 31 December of
        /// Y-4.
        /// </summary>
        private readonly DateTime upto_ch = new DateTime(DateTime.Now.Year - 4, 12, 0x1f);
        /// <summary>
        /// If the current year is Y, this is 31 December of Y-2.
        /// </summary>
        private readonly DateTime upto_de = new DateTime(DateTime.Now.Year - 2, 12, 0x1f);

        /// <summary>
        /// For the two Empty modes all work happens here, before the caller gets the form back. For
        /// any other mode the form only sets up its controls and waits for OK.
        /// </summary>
        public DBReorganisation(ReorganisationType type)
        {
            this.InitializeComponent();
            this._orgType = type;
            this.InitTexts();
            if ((type == ReorganisationType.EmptyDrivers) || (type == ReorganisationType.EmptyVehicles))
            {
                this._showStatus = true;
                this.progress.Value = 10;
                this.label_percent.Text = "10%";
                // Show and DoEvents paint the progress window before the blocking SQL starts,
                // since everything runs on the UI thread.
                base.Show();
                Application.DoEvents();
                // DeleteEmpty disposes the form, so in these modes it is already disposed when the
                // constructor returns and must not be shown again.
                this.DeleteEmpty(type);
            }
        }

        private void button_abort_Click(object sender, EventArgs e)
        {
            base.Dispose();
        }

        private void button_apply_Click(object sender, EventArgs e)
        {
            DialogResult result;
            // Fallback of 1 January 1970, used only if none of the three cutoff radio buttons is
            // checked. They share the form as container, so normally exactly one is checked, and
            // eude starts checked.
            DateTime from = new DateTime(0x7b2, 1, 1);
            if (this.radioButton_ch.Checked)
            {
                from = this.upto_ch;
            }
            if (this.radioButton_eude.Checked)
            {
                from = this.upto_de;
            }
            if (this.radioButton_manual.Checked)
            {
                // The spinner holds a year, so a value of Y cuts at midnight at the start of 31
                // December of Y, because the delete statements compare with less-than.
                from = new DateTime((int) this.numericUpDown.Value, 12, 0x1f);
            }
            if (this.radioButton_ref.Checked)
            {
                result = MessageBox.Show(TextResources.GetText(0x963, "Sind Sie sicher, dass Sie alle Originaldaten, die vor dem {0} gespeichert wurden, löschen wollen?", new object[] { from.ToShortDateString() }), "Tachoplus", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else
            {
                result = MessageBox.Show(TextResources.GetText(0x964, "Sind Sie sicher, dass Sie alle Original- und Detaildaten, die vor dem {0} gespeichert wurden, löschen wollen? Dieser Vorgang kann bis zu einer Stunde dauern.", new object[] { from.ToShortDateString() }), "Tachoplus", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            if (result == DialogResult.Yes)
            {
                // Owner must be set, meaning the form was shown with an owner, or this line
                // throws. DeleteEventsReferencesResults restores the cursor in its finally block.
                this.Owner.Cursor = Cursors.WaitCursor;
                Application.DoEvents();
                this.DeleteEventsReferencesResults(from);
            }
        }

        /// <summary>
        /// Runs the chosen cleanup and then disposes the form, whether or not the user confirmed.
        /// </summary>
        private void DeleteEmpty(ReorganisationType type)
        {
            if (type == ReorganisationType.EmptyDrivers)
            {
                this.DeleteEmptyDrivers();
            }
            else if (type == ReorganisationType.EmptyVehicles)
            {
                this.DeleteEmptyVehicles();
            }
            base.Dispose();
        }

        private void DeleteEmptyDrivers()
        {
            if (MessageBox.Show(TextResources.GetText(0x94e, "Sind Sie sicher das Sie alle Fahrer ohne Daten löschen möchten?", new object[0]), TextResources.GetText(0x94f, "Sicherheitsabfrage", new object[0]), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Application.DoEvents();
                // All six statements go to the server as one batch and run in order. Removing
                // identification rows first lets the later statements find groups, drivers,
                // organisation links and actuators that have just lost their last identification.
                SqlConnection connection = new DataStoreService(CustomConfig.DefaultDbConnectionString).GetSqlConnection();
                string newLine = Environment.NewLine;
                string sql = "DELETE FROM t_actuators_ids " + newLine + "WHERE not exists (select * from t_events WHERE t_events.actuatorid = t_actuators_ids.ix_identification) " + newLine + "AND not exists (select * from t_references WHERE t_references.source_id = t_actuators_ids.ix_identification) " + newLine + "AND not exists (select * from t_driver_supplement WHERE t_driver_supplement.ix_driver = t_actuators_ids.actuator); " + newLine;
                sql = sql + "DELETE FROM t_driver_day_activities " + newLine + "WHERE not exists (select * from t_actuators_ids WHERE t_actuators_ids.actuator = t_driver_day_activities.driverid) " + newLine + "AND not exists (select * from t_driver_supplement WHERE t_driver_supplement.ix_driver = t_driver_day_activities.driverid); " + newLine;
                sql = sql + "DELETE FROM t_driver_group " + newLine + "WHERE not exists (select * from t_actuators_ids WHERE t_actuators_ids.actuator = t_driver_group.driverid) " + newLine + "AND not exists (select * from t_driver_supplement WHERE t_driver_supplement.ix_driver = t_driver_group.driverid); " + newLine;
                sql = sql + "DELETE FROM t_drivers " + newLine + "WHERE not exists (select * from t_actuators_ids WHERE t_actuators_ids.actuator = t_drivers.ix_driver) " + newLine + "AND not exists (select * from t_driver_supplement WHERE t_driver_supplement.ix_driver = t_drivers.ix_driver); " + newLine;
                sql = sql + "DELETE FROM t_org_actuators " + newLine + "WHERE not exists (select * from t_actuators_ids WHERE t_actuators_ids.actuator = t_org_actuators.actuator) " + newLine + "AND not exists (select * from t_driver_supplement WHERE t_driver_supplement.ix_driver = t_org_actuators.actuator); " + newLine;
                sql = sql + "DELETE FROM t_actuators " + newLine + "WHERE not exists (select * from t_actuators_ids WHERE t_actuators_ids.actuator = t_actuators.ix_actuator) " + newLine + "AND not exists (select * from t_driver_supplement WHERE t_driver_supplement.ix_driver = t_actuators.ix_actuator); " + newLine;
                SqlCommand command = new SqlCommand(sql, connection);
                // 3600 seconds, one hour, for the whole batch.
                command.CommandTimeout = 0xe10;
                // For a batch this is the total of rows affected by all DELETE statements, and
                // that total is the count shown to the user.
                int count = command.ExecuteNonQuery();
                this.progress.Value = 0x5f;
                this.label_percent.Text = "95%";
                Application.DoEvents();
                // Cleared before the message box, so any repaint while the box is open returns the
                // form to its normal layout.
                this._showStatus = false;
                MessageBox.Show(TextResources.GetText(0x962, "Es wurden {0} Datensätze gelöscht.", new object[] { count }), "Tachoplus", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                // Stores the completion time as lastReorg under HKEY_LOCAL_MACHINE. This is
                // reached only when the user confirmed.
                RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, @"Software\Dradevik\TachoPlus", "lastReorg", DateTime.Now, true);
            }
        }

        private void DeleteEmptyVehicles()
        {
            if (MessageBox.Show(TextResources.GetText(0x950, "Sind Sie sicher das Sie alle Fahrzeuge ohne Daten löschen möchten?", new object[0]), TextResources.GetText(0x94f, "Sicherheitsabfrage", new object[0]), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Application.DoEvents();
                SqlConnection connection = new DataStoreService(CustomConfig.DefaultDbConnectionString).GetSqlConnection();
                string newLine = Environment.NewLine;
                // Same pattern for vehicles. Identification rows without events or references go
                // first, then groups, vehicles, organisation links and event sources that no
                // longer have any identification row.
                string sql = "DELETE FROM t_evntsources_ids " + newLine + "WHERE not exists (select * from t_events WHERE t_events.eventsourceid = t_evntsources_ids.ix_identification) " + newLine + "AND not exists (select * from t_references WHERE t_references.source_id = t_evntsources_ids.ix_identification); " + newLine;
                sql = sql + "DELETE FROM t_vehicle_group " + newLine + "WHERE not exists (select * from t_evntsources_ids WHERE t_evntsources_ids.eventsource = t_vehicle_group.vehicleid); " + newLine;
                sql = sql + "DELETE FROM t_vehicles " + newLine + "WHERE not exists (select * from t_evntsources_ids WHERE t_evntsources_ids.eventsource = t_vehicles.ix_vehicle); " + newLine;
                sql = sql + "DELETE FROM t_org_evntsources " + newLine + "WHERE not exists (select * from t_evntsources_ids WHERE t_evntsources_ids.eventsource = t_org_evntsources.eventsource); " + newLine;
                sql = sql + "DELETE FROM t_evntsources " + newLine + "WHERE not exists (select * from t_evntsources_ids WHERE t_evntsources_ids.eventsource = t_evntsources.ix_eventsource); ";
                SqlCommand command = new SqlCommand(sql, connection);
                command.CommandTimeout = 0xe10;
                int count = command.ExecuteNonQuery();
                this.progress.Value = 0x5f;
                this.label_percent.Text = "95%";
                Application.DoEvents();
                this._showStatus = false;
                MessageBox.Show(TextResources.GetText(0x962, "Es wurden {0} Datensätze gelöscht.", new object[] { count }), "Tachoplus", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, @"Software\Dradevik\TachoPlus", "lastReorg", DateTime.Now, true);
            }
        }

        /// <summary>
        /// Builds one SQL batch from the option controls and runs it with the cutoff as parameters.
        /// The form is disposed in all cases, and the count and registry write follow only when the
        /// batch succeeds.
        /// </summary>
        private void DeleteEventsReferencesResults(DateTime upto)
        {
            // Switches to progress-window mode and invalidates, so Paint shrinks the form before
            // the long work starts.
            this._showStatus = true;
            base.Invalidate();
            this.progress.Value = 10;
            this.label_percent.Text = "10%";
            Application.DoEvents();
            SqlConnection connection = new DataStoreService(CustomConfig.DefaultDbConnectionString).GetSqlConnection();
            string newLine = Environment.NewLine;
            string sql = "";
            int count;
            if (this.radioButton_ref.Checked)
            {
                // Originals-only mode keeps the reference rows and only nulls their data column
                // when they were collected before the cutoff, compared in UTC.
                sql = "UPDATE t_references SET data = NULL WHERE data IS NOT NULL and t_references.collection_dtime < @uptoutc;" + newLine;
            }
            else
            {
                // A WHERE fragment with the day after the cutoff in sortable format. For a cutoff
                // of 31 December of Y it holds 1 January of Y+1 at 00:00:00, so drivers whose
                // calculation start lies on or before 31 December match.
                sql = string.Format("where is_activ = 1 and start_calculation < '{0}'", upto.AddDays(1.0).ToString("s"));
                // Runs before the deletion batch is built and executed, so whatever it reads is
                // still present.
                ClientAdapter.UpdateDBDriverSaldo(connection, sql, null, false);
                this.progress.Value = 50;
                this.label_percent.Text = "50%";
                Application.DoEvents();
                // Moves each matching driver's calculation start to the day after the cutoff and
                // resets saldo_intern to zero. This uses the same boundary as the fragment above.
                sql = "Update t_drivers set start_calculation = DATEADD(day,1,@upto), saldo_intern = 0.0 where start_calculation < DATEADD(day,1,@upto); " + newLine;
                sql = sql + "DELETE FROM t_events WHERE t_events.edatetime < @uptoutc;" + newLine;
                // Also removes events dated after the year 2100 on every run of this branch,
                // whatever the cutoff.
                sql = sql + "DELETE FROM t_events WHERE t_events.edatetime > '2100';" + newLine;
                // The IF guards the statement, so the batch still runs on databases without
                // t_tachodiscs.
                sql = sql + "IF EXISTS(SELECT 1 FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_NAME = 't_tachodiscs')" + newLine + "DELETE FROM t_tachodiscs WHERE dend < @upto;" + newLine;
                sql = sql + "DELETE FROM t_references WHERE t_references.collection_dtime < @uptoutc;" + newLine;
                sql = sql + "DELETE FROM t_driver_supplement WHERE date_d < @upto;" + newLine;
            }
            // Can be added in either mode; in originals-only mode it joins the single UPDATE.
            if (this.checkBox_results.Checked)
            {
                sql = sql + "DELETE FROM t_driver_day_activities WHERE day_date < @upto;" + newLine;
            }
            count = 0;
            try
            {
                // Drops the last character of the batch. sql is never empty here, because both
                // branches above add at least one statement.
                sql = sql.Substring(0, sql.Length - 1);
                SqlCommand command = new SqlCommand(sql, connection);
                // Columns holding local days are compared with @upto, and event and collection
                // times with @uptoutc. upto has unspecified kind, so ToUniversalTime treats it as
                // local time.
                command.Parameters.Add("upto", SqlDbType.DateTime).Value = upto;
                command.Parameters.Add("uptoutc", SqlDbType.DateTime).Value = upto.ToUniversalTime();
                command.CommandTimeout = 0xe10;
                count = command.ExecuteNonQuery();
                command.ResetCommandTimeout();
            }
            finally
            {
                // Runs even when the batch throws, so the cursor is reset and the form disposed
                // before the exception leaves. In that case the count message and registry write
                // below are skipped.
                this.progress.Value = 80;
                this.label_percent.Text = "80%";
                Application.DoEvents();
                this.Owner.Cursor = Cursors.Arrow;
                base.Dispose();
            }
            MessageBox.Show(TextResources.GetText(0x962, "Es wurden {0} Datensätze gelöscht.", new object[] { count }), "Tachoplus", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            RegistryUtils.WriteValue(RegistryRootKeys.HKEY_LOCAL_MACHINE, @"Software\Dradevik\TachoPlus", "lastReorg", DateTime.Now, true);
        }

        /// <summary>
        /// Switches the form between the progress window and the normal dialog on every paint,
        /// depending on _showStatus.
        /// </summary>
        private void DBReorganisation_Paint(object sender, PaintEventArgs e)
        {
            if (this._showStatus)
            {
                // 569 by 234 pixels. The Region below leaves only the rectangle from (238,90) to
                // (430,150) in window coordinates visible, which cuts away the title bar and the
                // option controls.
                this.Height = 0xea;
                this.Width = 0x239;
                this.BackColor = Color.Gray;
                GraphicsPath path = new GraphicsPath();
                path.StartFigure();
                path.AddLine(new Point(0xee, 0x5a), new Point(430, 90));
                path.AddLine(new Point(430, 90), new Point(430, 150));
                path.AddLine(new Point(430, 150), new Point(0xee, 150));
                path.AddLine(new Point(0xee, 150), new Point(0xee, 0x5a));
                path.CloseFigure();
                base.Region = new System.Drawing.Region(path);
                e.Graphics.DrawLine(new Pen(Brushes.White, 1f), new Point(0xeb, 0x44), new Point(0x1aa, 0x44));
                e.Graphics.DrawLine(new Pen(Brushes.White, 1f), new Point(0xeb, 0x44), new Point(0xeb, 0x7f));
                e.Graphics.DrawLine(new Pen(Color.FromArgb(0x40, 0x40, 0x40), 1f), new Point(0xeb, 0x7f), new Point(0x1aa, 0x7f));
                e.Graphics.DrawLine(new Pen(Color.FromArgb(0x40, 0x40, 0x40), 1f), new Point(0x1aa, 0x7f), new Point(0x1aa, 0x44));
                // Centres the form on its screen. On a screen 1920 pixels wide, the 569-pixel form
                // gets Left = 960 - 284 = 676.
                base.Left = Screen.GetBounds(this).Width / 2 - (this.Width / 2);
                base.Top = Screen.GetBounds(this).Height / 2 - (this.Height / 2);
            }
            else
            {
                // Normal mode: 247 by 234, with a Region covering the whole window from (0,0),
                // which undoes the clip set by status mode.
                this.Height = 0xea;
                this.Width = 0xf7;
                this.BackColor = Color.FromName("Control");
                GraphicsPath path2 = new GraphicsPath();
                path2.StartFigure();
                path2.AddLine(new Point(0, 0), new Point(0xf7, 0));
                path2.AddLine(new Point(0xf7, 0), new Point(0xf7, 0xea));
                path2.AddLine(new Point(0xf7, 0xea), new Point(0, 0xea));
                path2.AddLine(new Point(0, 0xea), new Point(0, 0));
                path2.CloseFigure();
                base.Region = new System.Drawing.Region(path2);
                base.Left = Screen.GetBounds(this).Width / 2 - (this.Width / 2);
                base.Top = Screen.GetBounds(this).Height / 2 - (this.Height / 2);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style setup. InitTexts later replaces most captions, and the progress bar and
        /// label start at 60% until a deletion path sets them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager manager = new ComponentResourceManager(typeof(DBReorganisation));
            this.radioButton_ch = new RadioButton();
            this.radioButton_eude = new RadioButton();
            this.groupBox_options = new GroupBox();
            this.pictureBox_helpRes = new PictureBox();
            this.pictureBox_helpRefEve = new PictureBox();
            this.pictureBox_helpRef = new PictureBox();
            this.radioButton_refEve = new RadioButton();
            this.radioButton_ref = new RadioButton();
            this.checkBox_results = new CheckBox();
            this.button_apply = new Button();
            this.button_abort = new Button();
            this.progress = new ProgressBar();
            this.label_percent = new Label();
            this.radioButton_manual = new RadioButton();
            this.numericUpDown = new NumericUpDown();
            this.toolTip = new ToolTip(this.components);
            this.groupBox_options.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox_helpRes).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox_helpRefEve).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox_helpRef).BeginInit();
            this.numericUpDown.BeginInit();
            base.SuspendLayout();
            this.radioButton_ch.AutoSize = true;
            this.radioButton_ch.Location = new Point(12, 6);
            this.radioButton_ch.Name = "radioButton_ch";
            this.radioButton_ch.Size = new Size(0xca, 0x11);
            this.radioButton_ch.TabIndex = 0;
            this.radioButton_ch.Text = TextResources.GetText(0x955, "nach CH-Richtlinien (älter als 3 Jahre)", new object[0]);
            this.radioButton_ch.UseVisualStyleBackColor = true;
            this.radioButton_eude.AutoSize = true;
            this.radioButton_eude.Checked = true;
            this.radioButton_eude.Location = new Point(12, 0x19);
            this.radioButton_eude.Name = "radioButton_eude";
            this.radioButton_eude.Size = new Size(0xd8, 0x11);
            this.radioButton_eude.TabIndex = 1;
            this.radioButton_eude.TabStop = true;
            this.radioButton_eude.Text = TextResources.GetText(0x956, "nach EU/DE-Richtlinien (älter als 1 Jahr)", new object[0]);
            this.radioButton_eude.UseVisualStyleBackColor = true;
            this.groupBox_options.Controls.Add(this.pictureBox_helpRes);
            this.groupBox_options.Controls.Add(this.pictureBox_helpRefEve);
            this.groupBox_options.Controls.Add(this.pictureBox_helpRef);
            this.groupBox_options.Controls.Add(this.radioButton_refEve);
            this.groupBox_options.Controls.Add(this.radioButton_ref);
            this.groupBox_options.Controls.Add(this.checkBox_results);
            this.groupBox_options.Location = new Point(12, 70);
            this.groupBox_options.Name = "groupBox_options";
            this.groupBox_options.Size = new Size(0xd8, 90);
            this.groupBox_options.TabIndex = 2;
            this.groupBox_options.TabStop = false;
            this.groupBox_options.Text = TextResources.GetText(0x947, "Löschoptionen", new object[0]);
            this.pictureBox_helpRes.Image = (Image) manager.GetObject("pictureBox_helpRes.Image");
            this.pictureBox_helpRes.Location = new Point(0xc0, 0x40);
            this.pictureBox_helpRes.Name = "pictureBox_helpRes";
            this.pictureBox_helpRes.Size = new Size(0x12, 0x12);
            this.pictureBox_helpRes.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox_helpRes.TabIndex = 12;
            this.pictureBox_helpRes.TabStop = false;
            this.pictureBox_helpRefEve.Image = (Image) manager.GetObject("pictureBox_helpRefEve.Image");
            this.pictureBox_helpRefEve.Location = new Point(0xc0, 0x29);
            this.pictureBox_helpRefEve.Name = "pictureBox_helpRefEve";
            this.pictureBox_helpRefEve.Size = new Size(0x12, 0x12);
            this.pictureBox_helpRefEve.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox_helpRefEve.TabIndex = 11;
            this.pictureBox_helpRefEve.TabStop = false;
            this.pictureBox_helpRef.Image = (Image) manager.GetObject("pictureBox_helpRef.Image");
            this.pictureBox_helpRef.Location = new Point(0xc0, 0x11);
            this.pictureBox_helpRef.Name = "pictureBox_helpRef";
            this.pictureBox_helpRef.Size = new Size(0x12, 0x12);
            this.pictureBox_helpRef.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox_helpRef.TabIndex = 10;
            this.pictureBox_helpRef.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBox_helpRef, "zuotuio");
            this.radioButton_refEve.AutoSize = true;
            this.radioButton_refEve.Location = new Point(6, 0x2a);
            this.radioButton_refEve.Name = "radioButton_refEve";
            this.radioButton_refEve.Size = new Size(0xaf, 0x11);
            this.radioButton_refEve.TabIndex = 9;
            this.radioButton_refEve.Text = TextResources.GetText(0x957, "Originaldaten und Detailanzeige", new object[0]);
            this.radioButton_refEve.UseVisualStyleBackColor = true;
            this.radioButton_ref.AutoSize = true;
            this.radioButton_ref.Checked = true;
            this.radioButton_ref.Location = new Point(6, 0x15);
            this.radioButton_ref.Name = "radioButton_ref";
            this.radioButton_ref.Size = new Size(0x57, 0x11);
            this.radioButton_ref.TabIndex = 8;
            this.radioButton_ref.TabStop = true;
            this.radioButton_ref.Text = TextResources.GetText(0x948, "Originaldaten", new object[0]);
            this.radioButton_ref.UseVisualStyleBackColor = true;
            this.checkBox_results.AutoSize = true;
            this.checkBox_results.Location = new Point(6, 0x41);
            this.checkBox_results.Name = "checkBox_results";
            this.checkBox_results.Size = new Size(0x77, 0x11);
            this.checkBox_results.TabIndex = 2;
            this.checkBox_results.Text = TextResources.GetText(0x958, "auch Resultatdaten", new object[0]);
            this.checkBox_results.UseVisualStyleBackColor = true;
            this.button_apply.Location = new Point(0x7e, 0xac);
            this.button_apply.Name = "button_apply";
            this.button_apply.Size = new Size(0x66, 0x19);
            this.button_apply.TabIndex = 3;
            this.button_apply.Text = TextResources.GetText(0xaf, "OK", new object[0]);
            this.button_apply.UseVisualStyleBackColor = true;
            this.button_apply.Click += new EventHandler(this.button_apply_Click);
            this.button_abort.Location = new Point(12, 0xac);
            this.button_abort.Name = "button_abort";
            this.button_abort.Size = new Size(0x66, 0x19);
            this.button_abort.TabIndex = 4;
            this.button_abort.Text = TextResources.GetText(0xb0, "Abbrechen", new object[0]);
            this.button_abort.UseVisualStyleBackColor = true;
            this.button_abort.Click += new EventHandler(this.button_abort_Click);
            this.progress.BackColor = Color.Silver;
            this.progress.Location = new Point(0x101, 0x5f);
            this.progress.Name = "progress";
            this.progress.Size = new Size(0x92, 13);
            this.progress.Style = ProgressBarStyle.Continuous;
            this.progress.TabIndex = 5;
            this.progress.Value = 60;
            this.label_percent.AutoSize = true;
            this.label_percent.BackColor = Color.Gray;
            this.label_percent.ForeColor = Color.FromArgb(0xe0, 0xe0, 0xe0);
            this.label_percent.Location = new Point(0x13c, 0x4f);
            this.label_percent.Name = "label_percent";
            this.label_percent.Size = new Size(0x1b, 13);
            this.label_percent.TabIndex = 6;
            this.label_percent.Text = "60%";
            this.radioButton_manual.AutoSize = true;
            this.radioButton_manual.Location = new Point(12, 0x2d);
            this.radioButton_manual.Name = "radioButton_manual";
            this.radioButton_manual.Size = new Size(0x3d, 0x11);
            this.radioButton_manual.TabIndex = 7;
            this.radioButton_manual.Text = TextResources.GetText(0x945, "älter als", new object[0]);
            this.radioButton_manual.UseVisualStyleBackColor = true;
            this.radioButton_manual.CheckedChanged += new EventHandler(this.radioButton_manual_CheckedChanged);
            this.numericUpDown.BackColor = Color.White;
            this.numericUpDown.Enabled = false;
            this.numericUpDown.Location = new Point(160, 0x2d);
            NumericUpDown down = this.numericUpDown;
            int[] bits = new int[4];
            bits[0] = 20;
            down.Maximum = new decimal(bits);
            NumericUpDown down2 = this.numericUpDown;
            int[] numArray2 = new int[4];
            numArray2[0] = 1;
            down2.Minimum = new decimal(numArray2);
            this.numericUpDown.Name = "numericUpDown";
            this.numericUpDown.ReadOnly = true;
            this.numericUpDown.Size = new Size(0x3e, 20);
            this.numericUpDown.TabIndex = 8;
            NumericUpDown down3 = this.numericUpDown;
            int[] numArray3 = new int[4];
            numArray3[0] = 1;
            down3.Value = new decimal(numArray3);
            this.toolTip.AutomaticDelay = 1;
            this.toolTip.AutoPopDelay = 0x5f5e100;
            this.toolTip.InitialDelay = 1;
            this.toolTip.ReshowDelay = 1;
            this.toolTip.ToolTipIcon = ToolTipIcon.Info;
            this.toolTip.ToolTipTitle = "Reorganisation";
            this.toolTip.Popup += new PopupEventHandler(this.toolTip_Popup);
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = SystemColors.Control;
            base.ClientSize = new Size(0x1b7, 210);
            base.Controls.Add(this.numericUpDown);
            base.Controls.Add(this.radioButton_manual);
            base.Controls.Add(this.progress);
            base.Controls.Add(this.button_abort);
            base.Controls.Add(this.button_apply);
            base.Controls.Add(this.groupBox_options);
            base.Controls.Add(this.radioButton_eude);
            base.Controls.Add(this.radioButton_ch);
            base.Controls.Add(this.label_percent);
            this.DoubleBuffered = true;
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Icon = (Icon) manager.GetObject("$this.Icon");
            base.MaximizeBox = false;
            base.Name = "DBReorganisation";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reorganisation";
            base.Paint += new PaintEventHandler(this.DBReorganisation_Paint);
            this.groupBox_options.ResumeLayout(false);
            this.groupBox_options.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox_helpRes).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox_helpRefEve).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.pictureBox_helpRef).EndInit();
            this.numericUpDown.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private void InitTexts()
        {
            this.numericUpDown.Minimum = DateTime.Now.Year - 2;
            this.numericUpDown.Minimum = DateTime.Now.Year - 12;
            // Runs after InitializeComponent and overwrites the designer captions with localized
            // texts, some showing the computed cutoff days.
            this.Text = TextResources.GetText(0x942, "Bereinigung", new object[0]);
            this.radioButton_ch.Text = TextResources.GetText(0x99a, "bis zum {0}, CH-Richtlinien", new object[] { this.upto_ch.ToShortDateString() });
            this.radioButton_eude.Text = TextResources.GetText(0x99b, "bis zum {0}, DE-Richtlinien", new object[] { this.upto_de.ToShortDateString() });
            this.radioButton_manual.Text = TextResources.GetText(0x99c, "bis Ende ", new object[0]);
            this.groupBox_options.Text = TextResources.GetText(0x947, "Löschoptionen", new object[0]);
            this.radioButton_ref.Text = TextResources.GetText(0x948, "Originaldaten", new object[0]);
            this.radioButton_refEve.Text = TextResources.GetText(0x949, "Detaildaten und Originale", new object[0]);
            this.checkBox_results.Text = TextResources.GetText(0x99d, "Tägliche Saldowerte", new object[0]);
            this.button_apply.Text = TextResources.GetText(0xaf, "OK", new object[0]);
            this.button_abort.Text = TextResources.GetText(0xb0, "Abbrechen", new object[0]);
            // The tooltips hang on the three help icons, whose names toolTip_Popup uses to pick a
            // title.
            this.toolTip.SetToolTip(this.pictureBox_helpRef, TextResources.GetText(0x99e, "Löscht alle eingelesenen Karten und Fahrzeugdateien.\nDie  für die Wochenübersicht/Detailgrafik notwendigen Daten bleiben erhalten,\nes können jedoch keine Daten mehr exportiert werden.", new object[0]));
            this.toolTip.SetToolTip(this.pictureBox_helpRefEve, TextResources.GetText(0x99f, "Originaldaten und Detaildaten(Grafik) werden gelöscht.\nVor dem Löschen werden die täglichen Saldowerte bis zum 31.12 des Vorjahres berechnet,\ndamit sie weiterhin über die Saldoliste angezeigt werden können", new object[0]));
            this.toolTip.SetToolTip(this.pictureBox_helpRes, TextResources.GetText(0x9a0, "Zusätzlich werden auch die täglichen Saldowerte gelöscht,\nder Saldowert per 31.12 bleibt aber erhalten und kann über die Saldoliste ausgedruckt werden", new object[0]));
        }

        /// <summary>
        /// The year spinner can be used only while the manual option is checked.
        /// </summary>
        private void radioButton_manual_CheckedChanged(object sender, EventArgs e)
        {
            if (this.radioButton_manual.Checked)
            {
                this.numericUpDown.Enabled = true;
            }
            else
            {
                this.numericUpDown.Enabled = false;
            }
        }

        /// <summary>
        /// Picks the tooltip title by the control's name suffix, compared in lower case. For
        /// example, pictureBox_helpRefEve becomes picturebox_helprefeve, which does not end in ref
        /// but does end in refeve, so it gets the detail-data title.
        /// </summary>
        private void toolTip_Popup(object sender, PopupEventArgs e)
        {
            if (e.AssociatedControl.Name.ToLower().EndsWith("ref"))
            {
                this.toolTip.ToolTipTitle = TextResources.GetText(0x952, "Originaldaten von Fahrerkarten und Fahrzeugdateien", new object[0]);
            }
            else if (e.AssociatedControl.Name.ToLower().EndsWith("refeve"))
            {
                this.toolTip.ToolTipTitle = TextResources.GetText(0x953, "Detaildaten(Grafik) und Originaldaten", new object[0]);
            }
            else if (e.AssociatedControl.Name.ToLower().EndsWith("res"))
            {
                this.toolTip.ToolTipTitle = TextResources.GetText(0x954, "Berechnete Resultate", new object[0]);
            }
        }

        /// <summary>
        /// The mode passed to the constructor.
        /// </summary>
        public ReorganisationType Type
        {
            get
            {
                return this._orgType;
            }
        }

        /// <summary>
        /// The only three modes. The constructor acts at once for the two Empty values and
        /// otherwise waits for OK.
        /// </summary>
        public enum ReorganisationType
        {
            ReferencesEventsResults = 2,
            EmptyDrivers = 3,
            EmptyVehicles = 4
        }
    }
}
