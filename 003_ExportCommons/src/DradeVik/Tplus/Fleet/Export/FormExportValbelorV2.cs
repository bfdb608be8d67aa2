/*
 * Exports day-by-day shift figures for the drivers picked in the tree control, over a chosen date
 * range, to a CSV file. The export button calls ExportFiles, which checks the dates, locks the
 * form and runs RunExport on a worker thread. RunExport reads the selection on the UI thread
 * through Invoke, loads each driver's day activities and rest times, and builds one record per
 * day. It then writes the file and re-enables the form from a continuation. The target path comes
 * from the shared ExportCommons settings, which BtnChoosePath_Click updates.
 */
using DradeVik.Commons;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Server;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TachoPlus.Properties;
using TachoPlus.SharedControls.TreeControls;
using GaltaFen.DataContract;


namespace DradeVik.Tplus.Fleet.Export;

public class FormExportValbelorV2 : System.Windows.Forms.Form
{
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.Button button_close;
    private System.Windows.Forms.Button button_export;
    private System.Windows.Forms.Button btnChoosePath;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.TextBox textBoxExportFolder;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.DateTimePicker dateTimePicker2;
    private System.Windows.Forms.DateTimePicker dateTimePicker1;
    private TachoPlus.SharedControls.TreeControls.EntitiesTreeControl entitiesTreeControl1;

    public FormExportValbelorV2()
    {
        // The settings location must be set before the saved ExportPath is read at the end of the
        // constructor.
        ExportCommons.CustomSettingsProvider.SetGlobalConfigPath("ExportCommons");

        InitializeComponent();

        // This replaces whatever type set InitializeComponent loaded from resources, so only
        // drivers can be picked.
        entitiesTreeControl1.EntitiesTypesToShow = new HashSet<GaltaFen.DataContract.EntityType>() { GaltaFen.DataContract.EntityType.Driver };

        dateTimePicker2.MaxDate = System.DateTime.Now;

        textBoxExportFolder.Text = ExportCommons.Properties.Settings.Default.ExportPath;
    }
    private async void exportControl1_ExportClick(object sender, EventArgs e)
    {
        ExportFiles();
    }
    /// <summary>
    /// The worker is not awaited, so the handler returns at once while the disabled form keeps the
    /// user from starting a second run.
    /// </summary>
    private void ExportFiles()
    {
        if (dateTimePicker1.Value.Date > dateTimePicker2.Value.Date)
        {
            MessageBox.Show("Startdatum darf nicht nach Enddatum liegen", "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        progressBar.Value = 0;
        progressBar.Visible = true;
        Enabled = false;
        // Pumps pending messages so the shown bar and disabled form repaint before the worker
        // starts.
        System.Windows.Forms.Application.DoEvents();

        // ContinueWith with no options runs whether RunExport finishes or throws, so the form is
        // re-enabled and the bar hidden in both cases.
        Task.Run(RunExport)
            .ContinueWith((t1) =>
            {
                this.Invoke(new Action(() =>
                {
                    progressBar.Visible = false;
                    Enabled = true;
                }
                ));
            }
            );
    }

    private void BtnChoosePath_Click(object sender, EventArgs e)
    {
        // The full file name chosen here, not a folder, is what gets saved as ExportPath and later
        // opened as the destination file.
        FileDialog sfd = new SaveFileDialog();
        sfd.DefaultExt = "*.csv";
        sfd.Filter = "CSV-Dateien (*.csv)|*.csv";
        sfd.InitialDirectory = textBoxExportFolder.Text;
        sfd.AddExtension = true;
        if (sfd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
            ExportCommons.Properties.Settings.Default.ExportPath = sfd.FileName;
            textBoxExportFolder.Text = sfd.FileName;
            ExportCommons.Properties.Settings.Default.Save();
        }
    }

    /// <summary>
    /// The connection is created and disposed inside this method, so the table is fully loaded
    /// before it returns. When updateDbDriverListSaldo is true, the driver's stored balances are
    /// recalculated first, so the load sees updated figures.
    /// </summary>
    private static DriverDayActivityExtendedViewTbl GetDriverDayActivities(long driverId, DateTime from, System.DateTime to, bool updateDbDriverListSaldo = false, DriverDayActivityExtendedViewTbl.LoadSelector loadSelector = DriverDayActivityExtendedViewTbl.LoadSelector.DayActivties)
    {

        using SqlConnection connection = new SqlConnectionWrapper(MainProperties.ConnectionString, System.Data.IsolationLevel.Unspecified).Connection;
        if (updateDbDriverListSaldo)
        {
            ClientAdapter.UpdateDBDriverListSaldo(connection, new List<long>() { driverId }, null, false, MainProperties.GSetting.PaneUser.TimeZone);
        }
        DriverDayActivityExtendedViewTbl shift = new DriverDayActivityExtendedViewTbl(connection, driverId.ToString(), from, to, loadSelector, MainProperties.GSetting);
        return shift;
    }

    private void button_close_Click(object sender, EventArgs e)
    {
        Close();
    }
    /// <summary>
    /// Written from the worker and from UI Invoke callbacks, it decides whether the save loop in
    /// RunExport tries again.
    /// </summary>
    private bool hasError = false;
    private void RunExport()
    {
        try
        {
            List<EntityFilter> drivers = new List<EntityFilter>();
            // The tree control is read on the UI thread, and only Driver entries are kept.
            this.Invoke(new Action(() =>
            {
                drivers.AddRange(entitiesTreeControl1.SelectedItems.Where(x => x.Type == GaltaFen.DataContract.EntityType.Driver));
            }));

            DateTime dateStart = dateTimePicker1.Value.Date;
            DateTime dateEnd = dateTimePicker2.Value.Date;
            // The bar starts with one slot per calendar day plus one for each driver. For example,
            // a seven-day range gives a TotalDays of 6, so 7 slots, and three drivers give a
            // maximum of 21.
            progressBar.Invoke(new Action(() => { progressBar.Maximum = drivers.Count * ((int)Math.Ceiling(dateEnd.Subtract(dateStart).TotalDays) + 1); }));
            ExportCommons.ExportStructures.StructureSetValbelorV2 structureSet = new ExportCommons.ExportStructures.StructureSetValbelorV2();
            structureSet.DestinationFilePath = new System.IO.FileInfo(ExportCommons.Properties.Settings.Default.ExportPath);
            bool success = false;
            using (SqlConnection connection = new SqlConnectionWrapper(MainProperties.ConnectionString, System.Data.IsolationLevel.Unspecified).Connection)
            {
                DBTimeZone timeZon = new DBTimeZone(connection, MainProperties.GSetting.PaneUser.TimeZone);
                DataStoreService dataStore = new DataStoreService(MainProperties.ConnectionString, true);
                foreach (var driver in drivers)
                {

                    DriverItem driverItem = new DriverItem(MainProperties.UserId, driver.Key, connection);
                    var culture = CultureInfo.CurrentCulture;

                    // A driver with no internal id or an inactive driver gets no records but still
                    // advances the bar once, in the step after this block.
                    if (driverItem.IxDriver != 0 && driverItem.IsActive)
                    {

                        DriverDayActivityExtendedViewTbl shiftActivities = FormExportValbelorV2.GetDriverDayActivities(driverItem.IxDriver, dateStart.Date, dateEnd.Date.AbsoluteEnd(), true);
                        // The rest periods are sorted by start, so the FirstOrDefault lookup below
                        // returns the earliest rest that begins at or after a shift start.
                        var restTimes = DriverRestTimeLoader.Read(connection, driverItem.IxDriver, dateStart.Date, dateEnd.AbsoluteEnd(), timeZon.TzIndex).Where(x => x.Start.Date >= dateStart.Date && x.Start.Date <= dateEnd.AbsoluteEnd()).OrderBy(x => x.Start).ToList();
                        // For an active driver this swaps the day estimate for the real count: it
                        // removes ceil(days) and adds the number of shifts. The driver's share
                        // becomes shifts plus one, which matches one step per shift plus the step
                        // after the loop. With 6 days and 5 shifts, 7 becomes 7 - 6 + 5 = 6.
                        progressBar.Invoke(new Action(() => { progressBar.Maximum -= (int)Math.Ceiling(dateEnd.Subtract(dateStart).TotalDays); progressBar.Maximum += shiftActivities.Where(x => x.Day_date >= dateStart.Date && x.Day_date <= dateEnd.AbsoluteEnd()).Count(); }));

                        foreach (var shift in shiftActivities.Where(x => x.Day_date >= dateStart.Date && x.Day_date <= dateEnd.AbsoluteEnd()))
                        {
                            ExportCommons.ExportStructures.StructureValbelorV2 structure = new ExportCommons.ExportStructures.StructureValbelorV2();
                            // The week number follows the current culture's week rule and first
                            // day of the week, so it can differ between machines.
                            structure.CalenderWeek = culture.Calendar.GetWeekOfYear(shift.Day_date, culture.DateTimeFormat.CalendarWeekRule, culture.DateTimeFormat.FirstDayOfWeek);
                            structure.DriverName = $"{driverItem.SurName} {driverItem.FirstName}";
                            structure.PersonalNumber = driverItem.PersonalID;

                            structure.Date = shift.Day_date;
                            // DateTime.MinValue marks a day with no recorded shift start or end,
                            // and it is exported as an empty value.
                            structure.Begin = shift.Shift_start == DateTime.MinValue ? null : shift.Shift_start;
                            structure.End = shift.Shift_end == DateTime.MinValue ? null : shift.Shift_end;
                            // Durations come in minutes and are stored as fractional hours; for
                            // example, 90 minutes becomes 1.5.
                            structure.TimeDrive = TimeSpan.FromMinutes(shift.Drive).TotalHours;
                            structure.TimeWork = TimeSpan.FromMinutes(shift.Work).TotalHours;
                            structure.TimeStandby = TimeSpan.FromMinutes(shift.Standby).TotalHours;
                            structure.TimePause = TimeSpan.FromMinutes(shift.PauseMinutes).TotalHours;
                            structure.TimePresent = TimeSpan.FromMinutes(shift.Shift_duration).TotalHours;
                            // Without a shift start there is nothing to anchor a rest period, so
                            // TimeRest stays null. It also stays null when no rest period follows
                            // the start.
                            if (shift.Shift_start != DateTime.MinValue)
                            {
                                var restTime = restTimes.FirstOrDefault(x => x.IdDriver == driverItem.IxDriver && x.Start >= shift.Shift_start);
                                structure.TimeRest = restTime?.NettoInRangeDuration.TotalHours;
                            }
                            structureSet.Records.Add(structure);
                            progressBar.Invoke(new Action(() =>
                            {
                                progressBar.Value++;
                                progressBar.Update();
                                progressBar.Invalidate();
                                System.Windows.Forms.Application.DoEvents();
                            }));
                        }
                    }
                    progressBar.Invoke(new Action(() =>
                    {
                        progressBar.Value++;
                        progressBar.Update();
                        progressBar.Invalidate();
                        System.Windows.Forms.Application.DoEvents();
                    }
                    ));

                }
                hasError = false;
                // Only an IOException can repeat the write: the user sees the message and, by
                // answering Yes, sets hasError so ToFile runs again. Answering No leaves success
                // false, so no success message appears.
                do
                {
                    try
                    {
                        structureSet.ToFile();
                        hasError = false;
                        success = true;
                    }
                    catch (IOException ex)
                    {
                        this.Invoke(new Action(() =>
                        {
                            MessageBox.Show($"Es ist ein Fehler aufgetreten: {System.Environment.NewLine}{ex.Message}");
                        }));
                        this.Invoke(new Action(() =>

                        {
                            hasError = MessageBox.Show("Erneut versuchen?", "Fehler beim Speichern", MessageBoxButtons.YesNo) == DialogResult.Yes;
                        }));
                    }
                } while (hasError);
            }
            this.Invoke(new Action(() =>
            {
                // Fills the bar whatever count was reached, since inactive drivers advance it by
                // fewer steps than they were given.
                progressBar.Value = progressBar.Maximum;
            }));
            if (success)
            {
                this.Invoke(new Action(() =>
                {
                    MessageBox.Show(this, "Export erfolgreich");
                }));
            }
        }
        catch (Exception ex)
        {
            this.Invoke(new Action(() =>
            {
                MessageBox.Show($"Es ist ein Fehler aufgetreten: {System.Environment.NewLine}{ex.Message}");
            }
            ));
            // After the message the exception is rethrown, which faults the task; the continuation
            // still restores the form.
            throw;
        }
    }
    /// <summary>
    /// Releases the designer's component container before the base form disposes its controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds and lays out the controls. It wires the export, close and path buttons to their
    /// handlers and loads the images and the tree's type set from the form's resources.
    /// </summary>
    private void InitializeComponent()
    {
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(FormExportValbelorV2));
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.button_close = new System.Windows.Forms.Button();
            this.button_export = new System.Windows.Forms.Button();
            this.btnChoosePath = new System.Windows.Forms.Button();
            this.label6 = new System.Windows.Forms.Label();
            this.textBoxExportFolder = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.entitiesTreeControl1 = new TachoPlus.SharedControls.TreeControls.EntitiesTreeControl();
            this.SuspendLayout();
            
            // progressBar
            //
            this.progressBar.Location = new System.Drawing.Point(12, 477);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(554, 28);
            this.progressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar.TabIndex = 1;
            this.progressBar.Visible = false;
            
            // button_close
            //
            this.button_close.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button_close.AutoEllipsis = true;
            this.button_close.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_close.Image = (System.Drawing.Image)componentResourceManager.GetObject("button_close.Image");
            this.button_close.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button_close.Location = new System.Drawing.Point(680, 477);
            this.button_close.Name = "button_close";
            this.button_close.Size = new System.Drawing.Size(102, 28);
            this.button_close.TabIndex = 89;
            this.button_close.Text = "&Schliessen";
            this.button_close.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_close.Click += new System.EventHandler(this.button_close_Click);
            
            // button_export
            //
            this.button_export.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button_export.AutoEllipsis = true;
            this.button_export.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.button_export.Image = (System.Drawing.Image)componentResourceManager.GetObject("button_export.Image");
            this.button_export.ImageAlign = System.Drawing.ContentAlignment.BottomLeft;
            this.button_export.Location = new System.Drawing.Point(572, 477);
            this.button_export.Name = "button_export";
            this.button_export.Size = new System.Drawing.Size(102, 28);
            this.button_export.TabIndex = 88;
            this.button_export.Text = "&Exportieren";
            this.button_export.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.button_export.Click += new System.EventHandler(this.exportControl1_ExportClick);
            
            // btnChoosePath
            //
            this.btnChoosePath.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnChoosePath.Image = (System.Drawing.Image)componentResourceManager.GetObject("btnChoosePath.Image");
            this.btnChoosePath.Location = new System.Drawing.Point(727, 429);
            this.btnChoosePath.Name = "btnChoosePath";
            this.btnChoosePath.Size = new System.Drawing.Size(55, 31);
            this.btnChoosePath.TabIndex = 87;
            this.btnChoosePath.UseVisualStyleBackColor = true;
            this.btnChoosePath.Click += new System.EventHandler(this.BtnChoosePath_Click);
            
            // label6
            //
            this.label6.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(241, 416);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(58, 13);
            this.label6.TabIndex = 86;
            this.label6.Text = "Exportpfad";
            
            // textBoxExportFolder
            //
            this.textBoxExportFolder.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.textBoxExportFolder.Location = new System.Drawing.Point(244, 435);
            this.textBoxExportFolder.Name = "textBoxExportFolder";
            this.textBoxExportFolder.ReadOnly = true;
            this.textBoxExportFolder.Size = new System.Drawing.Size(477, 20);
            this.textBoxExportFolder.TabIndex = 85;
            
            // label2
            //
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(129, 416);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 84;
            this.label2.Text = "Ende";
            
            // label1
            //
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 416);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 83;
            this.label1.Text = "Beginn";
            
            // dateTimePicker2
            //
            this.dateTimePicker2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker2.Location = new System.Drawing.Point(129, 435);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(109, 20);
            this.dateTimePicker2.TabIndex = 82;
            
            // dateTimePicker1
            //
            this.dateTimePicker1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePicker1.Location = new System.Drawing.Point(14, 435);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(109, 20);
            this.dateTimePicker1.TabIndex = 81;
            
            // entitiesTreeControl1
            //
            this.entitiesTreeControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.entitiesTreeControl1.CanObjectBeSelectedFunc = null;
            this.entitiesTreeControl1.CheckChildrenWhenParentIsChecked = true;
            this.entitiesTreeControl1.EntitiesTypesToShow = ((System.Collections.Generic.HashSet<GaltaFen.DataContract.EntityType>)(componentResourceManager.GetObject("entitiesTreeControl1.EntitiesTypesToShow")));
            this.entitiesTreeControl1.FullRowSelect = false;
            this.entitiesTreeControl1.Location = new System.Drawing.Point(2, 6);
            this.entitiesTreeControl1.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.entitiesTreeControl1.MaxNumberOfSelectedItems = null;
            this.entitiesTreeControl1.Name = "entitiesTreeControl1";
            this.entitiesTreeControl1.SearchResultsView = DradeVik.Windows.Forms.Controls.DataSearchTreeView.SearchResultsViewType.SearchResultsList;
            this.entitiesTreeControl1.SelectedItems = null;
            this.entitiesTreeControl1.ShowGroupsSelectionPanel = true;
            this.entitiesTreeControl1.ShowSelectControls = false;
            this.entitiesTreeControl1.Size = new System.Drawing.Size(780, 400);
            this.entitiesTreeControl1.TabIndex = 80;
            
            // FormExportValbelor
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 511);
            this.Controls.Add(this.button_close);
            this.Controls.Add(this.button_export);
            this.Controls.Add(this.btnChoosePath);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxExportFolder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateTimePicker2);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.entitiesTreeControl1);
            this.Controls.Add(this.progressBar);
            this.Icon = ((System.Drawing.Icon)(componentResourceManager.GetObject("$this.Icon")));
            this.Name = "FormExportValbelor";
            this.Text = "Export Valbelor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
}
