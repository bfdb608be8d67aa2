/*
 * A user control that gathers an export request (one export configuration, a date range, a list of
 * drivers and groups, and a target file path) and runs it on a background worker. The entity list
 * lives in one shared list that the add and delete buttons change in place, and SetEntities
 * rebinds the grid after each change. On load, dates, the entry-date flag and a path are read from
 * per-user registry values, then the configurations are loaded and the path is chosen for the
 * selected one. Clicking export validates, snapshots the inputs into _exportParameters on the UI
 * thread, opens an abortable wait dialog and starts the worker, which blocks on AdvancedExport;
 * the completion handler reports the outcome and saves the settings. Typing in the path box is
 * debounced by a one-second timer that stores the path under a registry key per configuration
 * name.
 */
using DradeVik.Resources;
using DradeVik.Tplus.Factories;
using DradeVik.Tplus.Fleet.Export;
using DradeVik.Tplus.Utils;
using DradeVik.Windows.Forms;
using DradeVik.Windows.Forms.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using TachoPlus.Properties;
using TachoPlus.SharedControls;
using TachoPlus.SharedControls.TreeControls;
using GaltaFen.DataContract;
using GaltaFen.DataContract.Export;

namespace ExportCommons.Controls {
    public partial class AdvancedExportMainControl : UserControl {
        /// <summary>
        /// Passed to EntitiesControlsUtils.SelectNewEntities whenever drivers or groups are picked,
        /// so it limits what the picker offers.
        /// </summary>
        public DradeVik.Tplus.Entities.FilterCondition CurrentFilterCondition {
            get;
            set;
        }

        /// <summary>
        /// Invoked at the start of Export, which runs on the worker thread, not the UI thread. A
        /// non-null result wins over DriverTimeActivitiesListSettings; if both are null, Export
        /// throws.
        /// </summary>
        public Func<DriverTimeActivitiesListSettings> SetSettingsBeforeExportAction {
            get; 
            set;
        }

        /// <summary>
        /// Created only outside design mode; LoadExportConfigurations reads all configurations
        /// through it.
        /// </summary>
        private ExportConfigurationLoader _exportConfigurationLoader;
        /// <summary>
        /// Single worker for all exports: DoWork runs ExportProcess and RunWorkerCompleted runs
        /// ExportProcessCompleted on the thread that started it.
        /// </summary>
        private BackgroundWorker _worker;
        /// <summary>
        /// Debounce timer for path edits; each keystroke restarts it and the tick saves the path
        /// once.
        /// </summary>
        private System.Windows.Forms.Timer _exportPathChangedTimer;
        /// <summary>
        /// Created empty in the constructor; Entities returns this same instance, and add and
        /// delete mutate it rather than replace it.
        /// </summary>
        private List<EntityFilter> _entities = null;
        private OLVColumn _nameColumn;
        private const string AdvancedExportRegistryName = "AdvancedExportControl";
        /// <summary>
        /// A new dialog is created for each export click and closed in ExportProcessCompleted.
        /// </summary>
        private PrinterStatusDialog2 _waitDialog;
        /// <summary>
        /// Replaced on each export click; the dialog's abort action cancels it and its token is
        /// handed to AdvancedExport.Export.
        /// </summary>
        private CancellationTokenSource _cancellationToken;
        /// <summary>
        /// Filled on the UI thread before the worker starts, then read and completed by Export on
        /// the worker thread.
        /// </summary>
        private AdvancedExportParameters _exportParameters;
        /// <summary>
        /// Base registry name for export paths; with a configuration named "Monat", the key becomes
        /// "AdvancedExportControl_Path_Monat".
        /// </summary>
        private string SettingsPathPrefix = "AdvancedExportControl_Path";
        public List<EntityFilter> Entities {
            get {
                return _entities;
            }

            private set {
                _entities = value;
            }
        }

        /// <summary>
        /// Fallback settings used by Export when SetSettingsBeforeExportAction is null or returns
        /// null.
        /// </summary>
        public DriverTimeActivitiesListSettings DriverTimeActivitiesListSettings {
            get; set;
        }

        public AdvancedExportMainControl() {
            InitializeComponent();
            toolStripButtonAddDriver.Image = DradeVik.Resources.ResourceTPlusV3.fahrer_20;
            toolStripButtonAddGroup.Image = DradeVik.Resources.ResourceTPlusV3.gruppe_20;
            buttonManageConfigurations.Image = DradeVik.Resources.ResourceTPlusV3.notizen_16;

            calendarTodate.CalendarParentControl = this;
            calendarFromdate.CalendarParentControl = this;

            buttonManageConfigurations.Visible = false;
            SetupGrid(objectListViewEntities);

            _entities = new List<EntityFilter>();
            _worker = new BackgroundWorker();
            _worker.DoWork += ExportProcess;
            _worker.RunWorkerCompleted += ExportProcessCompleted;
            // The configuration loader and the path timer below are only created when not in
            // design mode.
            if (DesignMode) {
                return;
            }
            _exportConfigurationLoader = new ExportConfigurationLoader(MainProperties.ConnectionString);

            _exportPathChangedTimer = new System.Windows.Forms.Timer();
            // One second, so a path is saved one second after the last change in the text box.
            _exportPathChangedTimer.Interval = 1000;
            _exportPathChangedTimer.Tick += _exportPathChangedTimer_Tick;
        }

        /// <summary>
        /// Anstatt dass der Liste einfach entityListToAdd hinzugefügt wird, diese Methode nutzen damit die Tabelle
        /// neu geladen und richtig dargestellt wird.
        /// </summary>
        /// <param name="entities"></param>
        public void SetEntities(List<EntityFilter> entities) {
            Entities = entities;
            ReloadEntities();
        }

        private void ReloadEntities() {
            this.objectListViewEntities.SetObjects(Entities, true);
        }

        /// <summary>
        /// Builds the grid's only column; its minimum width is the measured pixel width of the
        /// localized header, so the header text is never clipped.
        /// </summary>
        private void SetupGrid(ObjectListView olvList) {
            olvList.ShowGroups = false;
            olvList.FullRowSelect = true;
            olvList.ShowImagesOnSubItems = true;

            string entityColumnName = TextResources.GetText( 1812, "Name");
            Size size = TextRenderer.MeasureText(entityColumnName, Font);
            _nameColumn = new OLVColumn {
                Name = "Name",
                AspectName = "Value",
                Text = entityColumnName,
                FillsFreeSpace = true,
                UseFiltering = false,
                MinimumWidth = size.Width
            };
            // Groups show their GroupName and every other entity type shows Value; rows that are
            // not EntityFilter show an empty string.
            _nameColumn.AspectGetter = delegate (object rowObject) {
                EntityFilter entityFilter = rowObject as EntityFilter;
                if (entityFilter != null) {
                    if (entityFilter.Type == GaltaFen.DataContract.EntityType.Group) {
                        return entityFilter.GroupName;
                    } else return entityFilter.Value;
                } else return "";
            };
            _nameColumn.ImageGetter = EntitiesTreeControl.ImageGetter;

            olvList.Columns.Add(_nameColumn);
            // Cell editing is turned off; entities can only be added or removed through the tool
            // strip.
            olvList.CellEditActivation = ObjectListView.CellEditActivateMode.None;
        }

        private void LoadExportConfigurations() {
            List<ExportConfiguration> ecList = _exportConfigurationLoader.GetAll(true);

            // The handler for SelectedIndexChanged is not yet attached here, so the load handler
            // calls it once by hand afterwards.
            comboBoxExportConfigurations.DataSource = ecList;
            comboBoxExportConfigurations.DisplayMember = "Name"; 
        }

        private void AddNewEntities(EntityType entityType, bool selectItemInList = true) {
            using (new WaitCursor()) {
                var list = new List<EntityFilter>();
                // The picker is seeded with an empty list, so it does not know which entities are
                // already present; duplicates are dropped below instead.
                var newItems = EntitiesControlsUtils.SelectNewEntities(entityType, list,
                  this, CurrentFilterCondition);

                if (newItems != null) {
                    foreach (var item in newItems) {
                        // Duplicates are matched by Key, so picking a driver already in the list
                        // adds nothing; each new item costs a scan of the whole list.
                        if (!Entities.Exists(x => x.Key == item.Key)) {
                            Entities.Add(item);
                        }
                    }
                    // Rebinds the grid to the same list so the added rows appear.
                    SetEntities(Entities);

                    if (selectItemInList) {
                        // Selects the first item the picker returned, which is null when the
                        // picker returned an empty list.
                        var newEntity = newItems.FirstOrDefault();
                        SelectItemInList(newEntity);
                    }
                }
            }
        }

        private void SelectItemInList(EntityFilter item) {
            // Scrolls the row into view before selecting it, so the selection is visible.
            objectListViewEntities.EnsureModelVisible(item);
            objectListViewEntities.SelectObject(item);
        }

        private void AdvancedExportMainControl_Load(object sender, EventArgs e) {
            if (DesignMode) {
                return;
            }
            // LoadSettings fills the path from the unnamed key first; the handler call below may
            // then replace it with the selected configuration's path.
            LoadSettings();
            LoadExportConfigurations();
            comboBoxExportConfigurations.SelectedIndexChanged += comboBoxExportConfigurations_SelectedIndexChanged;
            comboBoxExportConfigurations_SelectedIndexChanged(null, null);

            SetEntities(Entities);

            // Attached last so none of the text changes made during load start the save timer;
            // removing first keeps a repeated Load from attaching it twice.
            textBoxExportPath.TextChanged -= textBoxExportPath_TextChanged;
            textBoxExportPath.TextChanged += textBoxExportPath_TextChanged;
        }

        protected override void OnCreateControl() {
            base.OnCreateControl();
            if (DesignMode) {
                return;
            }
        }

        #region Speichern und Laden von Zeitraum


        /// <summary>
        /// Both dates default to the previous calendar month when no value is stored in the
        /// registry.
        /// </summary>
        private void LoadSettings() {

            GetLastMonthDates(out DateTime fromDate, out DateTime toDate);
            FormUniversalExporter.SetDateFromRegistry(calendarFromdate, "AdvancedExportControl_FromDate", fromDate);
            FormUniversalExporter.SetDateFromRegistry(calendarTodate, "AdvancedExportControl_ToDate", toDate);
            checkBoxFilterDriversByEntryDates.Checked = RegistryUtils.ReadBoolTachoUser("AdvancedExportControl_FilterDriversByEntryDates", true);

            textBoxExportPath.Text = LoadRegistryPathFromConfiguration();

        }

        public void SaveSettings() {
            // Dates are stored as OLE Automation doubles; the time of day is kept as well.
            RegistryUtils.WriteValueTachoUser("AdvancedExportControl_FromDate", calendarFromdate.DateTime.ToOADate());
            RegistryUtils.WriteValueTachoUser("AdvancedExportControl_ToDate", calendarTodate.DateTime.ToOADate());
            // The path is written under the key of the selected configuration, not the unnamed key
            // LoadSettings reads at start.
            SaveCurrentConfigurationPath(textBoxExportPath.Text);
            RegistryUtils.WriteValueTachoUser("AdvancedExportControl_FilterDriversByEntryDates", checkBoxFilterDriversByEntryDates.Checked);
        }

        /// <summary>
        /// Without a name the unnamed key is read; a missing value yields an empty string.
        /// </summary>
        private string LoadRegistryPathFromConfiguration(string configurationName = null) {
            string settingsPath = SettingsPathPrefix;
            if (!String.IsNullOrEmpty(configurationName)) {
                settingsPath = SettingsPathPrefix + "_" + configurationName;
            }
            return RegistryUtils.ReadValueTachoUser(settingsPath, "").ToString();
        }

        /// <summary>
        /// Does nothing when no configuration is selected, so a path typed before configurations
        /// load is not stored.
        /// </summary>
        public void SaveCurrentConfigurationPath(string path) {
            if (comboBoxExportConfigurations.SelectedItem == null) {
                return;
            }
            ExportConfiguration ec = comboBoxExportConfigurations.SelectedItem as ExportConfiguration;
            RegistryUtils.WriteValueTachoUser(SettingsPathPrefix + "_" + ec.Name, path);
        }

        /// <summary>
        /// The previous month is taken from today, so the year rolls back too: on 10.01.2017 it
        /// gives 01.12.2016 to 31.12.2016.
        /// </summary>
        private void GetLastMonthDates(out DateTime from, out DateTime to) {
            //Start FromDate bei datum aktuell 16.02.2017, dann Jahr des Vormonats "2017" 
            //und der vorherige Monat "1" , in variabeln "year" und "month" speichern.

            int year = DateTime.Now.AddMonths(-1).Year, month = DateTime.Now.AddMonths(-1).Month;

            //Aus den variabeln year und month ein neues Datum bauen, month=1, also 01.01.2017
            //aktueller Monat ist 16.02.2017, deswegen vor Monat nehmen "1" 
            from = new DateTime(year, month, 1);
            // DaysInMonth handles short months and leap years, e.g. 29 for February 2016.
            to = new DateTime(year, month, DateTime.DaysInMonth(year, month));
        }
        #endregion

        #region Events

        private void toolStripButtonAddGroup_Click(object sender, EventArgs e) {
            AddNewEntities(EntityType.Group, selectItemInList: true);
        }

        private void toolStripButtonAddDriver_Click(object sender, EventArgs e) {
            AddNewEntities(EntityType.Driver, selectItemInList: true);
        }

        private void toolStripButtonDeleteEntity_Click(object sender, EventArgs e) {
            // All selected rows are removed in one pass; null entries are skipped, then the grid
            // is rebound.
            foreach (EntityFilter filter in objectListViewEntities.SelectedObjects) {
                if (filter != null) {
                    Entities.Remove(filter);
                }
            }
            SetEntities(Entities);
        }

        /// <summary>
        /// Opens a save dialog at the file or folder already in the path box when they exist, else
        /// in the user's Documents folder.
        /// </summary>
        private void btnChoosePath_Click(object sender, EventArgs e) {
            String dir = null;
            String filename = null;

            if (!String.IsNullOrEmpty(textBoxExportPath.Text)) {
                // check for valid exportpath
                try {
                    String fn = Path.GetFileName(textBoxExportPath.Text);
                    if (File.Exists(textBoxExportPath.Text)) {
                        filename = fn;
                    }
                    String d = Path.GetDirectoryName(textBoxExportPath.Text);
                    if (Directory.Exists(d)) {
                        dir = d;
                    }
                } catch {
                    // invalid file or folder name
                    dir = null;
                    filename = null;
                }
            }

            if (dir == null) {
                dir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            saveFileDialog1.DefaultExt = "*.csv";
            saveFileDialog1.Filter = TextResources.GetText(0, "CSV-Dateien (*.csv)|*.csv");
            // An existing file preselects the full path; otherwise only the start folder is set.
            // E.g. "C:\exp\a.csv" with the file absent but C:\exp present opens in C:\exp with no
            // file name.
            if (!String.IsNullOrEmpty(filename)) {
                saveFileDialog1.FileName = Path.Combine(dir, filename);
            } else {
                saveFileDialog1.InitialDirectory = dir;
            }
            saveFileDialog1.AddExtension = true;

            if (saveFileDialog1.ShowDialog() == DialogResult.OK) {
                textBoxExportPath.Text = saveFileDialog1.FileName;
            }
        }

        /// <summary>
        /// The order matters: the cancellation source and parameters must exist before
        /// RunWorkerAsync, and the button is disabled because RunWorkerAsync throws while the
        /// worker is busy.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e) {
            if (!ValidateForm()) {
                return;
            }

            _waitDialog = new PrinterStatusDialog2(100);

            _waitDialog.AllowAbort = true;
            _cancellationToken = new CancellationTokenSource();
            _waitDialog.IsAbortedAction = () => {
                _cancellationToken.Cancel();
            };
            _waitDialog.LabelInfo = TextResources.GetText(0, "Export");
            _waitDialog.ProgressStyle = ProgressBarStyle.Marquee;
            _waitDialog.Show(this);

            btnExport.Enabled = false;
            Cursor.Current = Cursors.WaitCursor;
            // Pumps pending messages so the wait dialog and the disabled button are drawn before
            // the long work starts.
            Application.DoEvents();

            // The result is ignored because ValidateForm ran the same parse just before.
            ParseExportPathText(out string path, out string fileName);

            // Control values and the entity lists are read here on the UI thread; the worker only
            // uses these copies. Dates are cut to midnight, so any time part in the calendars is
            // dropped. Entities of any other type end up in neither list.
            _exportParameters = new AdvancedExportParameters {
                FromDate = calendarFromdate.DateTime.Date,
                ToDate = calendarTodate.DateTime.Date,
                DriverList = Entities.Where(x => x.Type == EntityType.Driver).ToList(),
                GroupList = Entities.Where(x => x.Type == EntityType.Group).ToList(),
                DriverTimeListMode = DriverTimeActivitiesList.ListMode.DriverDayActivityExtended,
                ExportFileName = fileName,
                ExportPath = path
            };
            _exportParameters.FilterDriversByEntryDates = checkBoxFilterDriversByEntryDates.Checked;

            ExportConfiguration ec = comboBoxExportConfigurations.SelectedItem as ExportConfiguration;
            // ValidateForm has ensured a configuration is selected, so the worker gets a non-null
            // configuration.
            _worker.RunWorkerAsync(ec);
        }

        /// <summary>
        /// Runs on a pool thread and blocks until the async export finishes. Setting Cancel makes
        /// RunWorkerCompleted report Cancelled; any other exception reaches the completion handler
        /// as e.Error.
        /// </summary>
        private void ExportProcess(object sender, DoWorkEventArgs e) {
            ExportConfiguration ec = (ExportConfiguration)e.Argument;

            try {
                Task task = Export(ec);
                task.GetAwaiter().GetResult();

            } catch (OperationCanceledException) {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Runs on the UI thread. Errors are written with every inner exception's message and stack
        /// trace to a temp file named by the current time to the second, and the user is told its
        /// path.
        /// </summary>
        private void ExportProcessCompleted(object sender, RunWorkerCompletedEventArgs e) {
            _waitDialog.Close();
            if (e.Error != null) {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(e.Error.Message);
                sb.AppendLine(e.Error.StackTrace);
                for (Exception ex = e.Error.InnerException; ex != null; ex = ex.InnerException) {
                    sb.AppendLine(ex.Message);
                    sb.AppendLine(ex.StackTrace);
                }
                string aeLikFile = Path.Combine(Path.GetTempPath(), string.Format("advancedExportErrorLog{0:yyyyMMdd_HHmmss}.txt ", DateTime.Now));
                File.WriteAllText(aeLikFile, sb.ToString());

                MessageBox.Show(this, TextResources.GetText(0, "Die Ausnahme wurde in die Datei {0} geschrieben", aeLikFile),
                     TextResources.GetText(0, "Fehler beim Export"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            } else if (e.Cancelled) {
                MessageBox.Show(this, TextResources.GetText(0, "Vorgang abgebrochen"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            } else {
                MessageBox.Show(this, TextResources.GetText(3774, "Export erfolgreich"), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Settings are saved after every outcome, including errors and aborts, and the button
            // is enabled again.
            SaveSettings();
            btnExport.Enabled = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Settings are resolved here on the worker thread; an ArgumentException thrown for missing
        /// settings reaches the completion handler as an error, not as a cancellation.
        /// </summary>
        private async Task Export(ExportConfiguration exportConfiguration) {

            var settingsCallback = SetSettingsBeforeExportAction?.Invoke();
            settingsCallback = settingsCallback ?? DriverTimeActivitiesListSettings;

            if(settingsCallback == null) {
                throw new ArgumentException("DriverTimeActivitiesListSettings needs to be set");
            }

            // The parameters were captured on the UI thread in btnExport_Click.
            var parameters = _exportParameters;
            parameters.DriverTimeListSettings = settingsCallback;

            AdvancedExport advancedExport = new AdvancedExport(exportConfiguration: exportConfiguration, MainProperties.ConnectionString);

            // Progress reports may arrive off the UI thread, so ExportProgress marshals itself. A
            // null cancellation source falls back to a default token that cannot be cancelled.
            await advancedExport.Export(parameters, new Progress<ProgressInfo>(ExportProgress), _cancellationToken?.Token ?? default);
        }

        /// <summary>
        /// Invoke blocks the reporting thread until the label is updated. The status text is
        /// "driver - group", e.g. "Meyer - Nord".
        /// </summary>
        private void ExportProgress(ProgressInfo obj) {
            if (InvokeRequired) {
                Invoke(new Action(() => ExportProgress(obj)));
                return;
            }
            if (_waitDialog != null) {
                _waitDialog.LabelStatus = obj.DriverName + " - " + obj.GroupName;
            }
        }

        #endregion

        /// <summary>
        /// Collects every failed check before showing a single message box, so the user sees all
        /// problems at once.
        /// </summary>
        private bool ValidateForm(bool showError = true) {
            bool result = true;
            StringBuilder sb = new StringBuilder();

            ExportConfiguration ec = null;
            if (comboBoxExportConfigurations.SelectedIndex >= 0) {
                ec = comboBoxExportConfigurations.SelectedItem as ExportConfiguration;
            }
            if (ec == null) {
                sb.AppendLine(TextResources.GetText(0, "Wählen Sie bitte ein Konfiguration."));
                result = false;
            }
            // Fails only when the Path calls throw; a path that parses but names a missing folder
            // still passes.
            if (!ParseExportPathText(out string path, out string fileName)) {
                sb.AppendLine(TextResources.GetText(0, "Wählen Sie bitte ein Export Pfad."));
                result = false;
            }

            // An empty entity list blocks the export even when configuration and path are valid.
            if (Entities.Count == 0) {
                sb.AppendLine(TextResources.GetText(0, "Bitte zuerst Fahrer oder Gruppe auswählen für den Export."));
                result = false;
            }

            if (!result && showError) {
                MessageBox.Show(this, sb.ToString(), TextResources.GetText(0, "Fehler"),
                      MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return result;
        }

        /// <summary>
        /// Splits the box text with Path methods: "C:\exp\a.csv" gives path "C:\exp" and fileName
        /// "a.csv". Returns false only if one of them throws.
        /// </summary>
        private bool ParseExportPathText(out string path, out string fileName) {
            path = null;
            fileName = null;
            try {
                path = Path.GetDirectoryName(textBoxExportPath.Text);
                fileName = Path.GetFileName(textBoxExportPath.Text);
            } catch {
                return false;
            }

            return true;
        }

        private void comboBoxExportConfigurations_SelectedIndexChanged(object sender, EventArgs e) {
            // Detached during the change so setting the text here does not start the debounced
            // save.
            textBoxExportPath.TextChanged -= textBoxExportPath_TextChanged;
            if (comboBoxExportConfigurations.SelectedItem != null) {
                ExportConfiguration ec = comboBoxExportConfigurations.SelectedItem as ExportConfiguration;

                // The configuration's own folder is used only while the box is empty; a missing
                // file name template becomes "export_[datetime].csv", e.g. "D:\out" gives
                // "D:\out\export_[datetime].csv".
                if (!String.IsNullOrEmpty(ec.ExportPath) && String.IsNullOrEmpty(textBoxExportPath.Text)) {
                    string filename = ec.FileNameTemplate;
                    if (String.IsNullOrEmpty(filename)) {
                        filename = "export_[datetime].csv";
                    }
                    textBoxExportPath.Text = Path.Combine(ec.ExportPath, filename);
                } else {
                    // Otherwise the saved path for this configuration name replaces the text,
                    // which becomes empty when none was saved.
                    textBoxExportPath.Text = LoadRegistryPathFromConfiguration(ec.Name);
                }
            }
            textBoxExportPath.TextChanged += textBoxExportPath_TextChanged;
        }

        private void buttonManageConfigurations_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Stopping first makes each burst of edits produce exactly one save.
        /// </summary>
        private void _exportPathChangedTimer_Tick(object sender, EventArgs e) {
            _exportPathChangedTimer.Stop();
            if (comboBoxExportConfigurations.SelectedItem != null) {
                SaveCurrentConfigurationPath(textBoxExportPath.Text);
            }
        }

        /// <summary>
        /// Restarting on every change debounces: five keystrokes within a second lead to one save
        /// one second after the last.
        /// </summary>
        private void textBoxExportPath_TextChanged(object sender, EventArgs e) {
            _exportPathChangedTimer.Stop();
            _exportPathChangedTimer.Start();
        }

  
    }
}
