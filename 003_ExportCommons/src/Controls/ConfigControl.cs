/*
 * A WinForms user control for editing export settings: the export path, the time of day to run the
 * export, a number of days, and a start date. The constructor takes the default settings object
 * and calls CustomSettingsProvider.InitializeSettings. It then builds the child controls and binds
 * each editor to a settings property, in that order. Because the bindings update on every property
 * change, edits reach the settings object at once. Save persists them and raises SaveClicked,
 * while Cancel only raises CancelClicked and leaves any edited values in the settings object. The
 * Hide flags are applied to the child controls each time the control paints.
 */
namespace ExportCommons.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    public class ConfigControl : UserControl
    {
        /// <summary>
        /// When true, the browse button opens a FolderBrowserDialog and the path box receives a
        /// folder. When false, it opens the file dialog with "Export.csv" proposed as the file
        /// name.
        /// </summary>
        [Description("Use FolderDialog instead of FileDialog")]
        public bool useFolderDialog { get; set; }

        [Description("Cancel button clicked")]
        public event EventHandler CancelClicked;

        [Description("Save button clicked")]
        public event EventHandler SaveClicked;

        /// <summary>
        /// The four Hide flags are read only in OnPaint, and their setters do not repaint. A change
        /// made at run time shows once the control next paints.
        /// </summary>
        [Description("Hide Export Time")]
        [DefaultValue(false)]
        public bool HideExportTimeLabel { get; set; }

        [Description("Hide Export Time Picker")]
        [DefaultValue(false)]
        public bool HideExportTimePicker { get; set; }

        [Description("Hide Nuber of days to Export")]
        [DefaultValue(false)]
        public bool HideDaysToExportPicker { get; set; }

        [Description("Hide Label of days to Export")]
        [DefaultValue(false)]
        public bool HideDaysToExportLabel { get; set; }


        /// <summary>
        /// This is the same instance as Settings.Default, so the bindings, GetSettings and Save all
        /// work on one object.
        /// </summary>
        public ExportCommons.Properties.Settings CurrentSettings { get; private set; }

        public ConfigControl()
        {
            CurrentSettings = ExportCommons.Properties.Settings.Default;


            // This runs before InitializeComponent and FillControl, so the bindings are created
            // only after this initialization has finished.
            CustomSettingsProvider.InitializeSettings();

            InitializeComponent();
            FillControl();
        }

        /// <summary>
        /// Each binding uses formatting and DataSourceUpdateMode.OnPropertyChanged. Every change in
        /// a control is written straight into CurrentSettings, not only when Save is clicked.
        /// </summary>
        private void FillControl()
        {
            dateTimePickerExecuteExport.Value = ExportCommons.Properties.Settings.Default.ExportDateTime;
            dateTimePickerExecuteExport.DataBindings.Add(new Binding(nameof(dateTimePickerExecuteExport.Value), CurrentSettings, nameof(CurrentSettings.ExportDateTime), true, DataSourceUpdateMode.OnPropertyChanged));
            numDaysToExport.DataBindings.Add(new Binding(nameof(numDaysToExport.Value), CurrentSettings, nameof(CurrentSettings.daysToExport), true, DataSourceUpdateMode.OnPropertyChanged));
            textBoxExportPath.DataBindings.Add(new Binding(nameof(textBoxExportPath.Text), CurrentSettings, nameof(CurrentSettings.ExportPath), true, DataSourceUpdateMode.OnPropertyChanged));
            dateTimePickerdateTimeFrom.DataBindings.Add(new Binding(nameof(dateTimePickerdateTimeFrom.Value), CurrentSettings, nameof(CurrentSettings.dateTimeFrom), true, DataSourceUpdateMode.OnPropertyChanged));
        }

        /// <summary>
        /// Builds a multi-line text of the current settings values. If reading them throws, it
        /// returns the exception message and stack trace instead of throwing.
        /// </summary>
        private string GetSettings()
        {
            var ret = new StringBuilder();
            try
            {
                // The verbatim interpolated string keeps its line breaks and the leading spaces of
                // each continuation line in the returned text.
                ret.AppendLine($@"setings key {ExportCommons.Properties.Settings.Default.SettingsKey}
                ExportDateTime {ExportCommons.Properties.Settings.Default.ExportDateTime}
                ExportPath {ExportCommons.Properties.Settings.Default.ExportPath}
                dateTimeFrom {ExportCommons.Properties.Settings.Default.dateTimeFrom}
                dateTimeTo {ExportCommons.Properties.Settings.Default.dateTimeTo}
                daysToExport {ExportCommons.Properties.Settings.Default.daysToExport} ");

            }
            catch (System.Exception ex)
            {

                ret.AppendLine($"{ex.Message} {ex.StackTrace}");

            }
            return ret.ToString();
        }
        #region << Buttons >>

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // Save only persists what the bindings have already written. SaveClicked is raised
            // after it, so handlers see the values already stored.
            ExportCommons.Properties.Settings.Default.Save();
            SaveClicked?.Invoke(this, e);
        }

        private void buttonBrowsePathExport_Click(object sender, EventArgs e)
        {
            if (!useFolderDialog)
            {
                // configure OpenFileDialog and show it to the user
                openFileDialog.InitialDirectory = Application.StartupPath;
                // The proposed file name replaces the designer default "openFileDialog1".
                openFileDialog.FileName = "Export.csv";
                openFileDialog.Filter = "All files (*.*)|*.*";
                // RestoreDirectory puts the process's current directory back after the dialog
                // closes. CheckFileExists set to false allows a new file name that does not exist
                // yet.
                openFileDialog.RestoreDirectory = true;
                openFileDialog.CheckFileExists = false;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // Assigning Text fires the OnPropertyChanged binding, so ExportPath in the
                    // settings updates right away.
                    textBoxExportPath.Text = openFileDialog.FileName;                    
                }
            }
            else
            {
                var dialog = new FolderBrowserDialog();
                // The folder dialog opens at the application's startup folder, not at the path
                // currently in the text box.
                dialog.SelectedPath = Application.StartupPath;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    textBoxExportPath.Text = dialog.SelectedPath;                    
                }
            }            
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Only the event is raised. Values already pushed into the settings by the bindings
            // stay in memory unsaved.
            CancelClicked?.Invoke(this, e);
        }
        #endregion

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // Each flag is inverted because a true Hide flag means the control is not visible.
            labelExportTime.Visible = !HideExportTimeLabel;
            dateTimePickerExecuteExport.Visible = !HideExportTimePicker;
            numDaysToExport.Visible = !HideDaysToExportPicker;
            labelDaysToExport.Visible = !HideDaysToExportLabel;
        }
        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only components created in the designer container are disposed here; the base class
            // handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxPaths;
        private System.Windows.Forms.Button buttonBrowsePathExport;
        private System.Windows.Forms.Label labelExportPath;
        private System.Windows.Forms.TextBox textBoxExportPath;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.DateTimePicker dateTimePickerExecuteExport;
        private System.Windows.Forms.Label labelExportTime;
        private System.Windows.Forms.NumericUpDown numDaysToExport;
        private System.Windows.Forms.Label labelDaysToExport;
        private System.Windows.Forms.DateTimePicker dateTimePickerdateTimeFrom;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigControl));
            this.groupBoxPaths = new System.Windows.Forms.GroupBox();
            this.buttonBrowsePathExport = new System.Windows.Forms.Button();
            this.labelExportPath = new System.Windows.Forms.Label();
            this.textBoxExportPath = new System.Windows.Forms.TextBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.buttonSave = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.dateTimePickerExecuteExport = new System.Windows.Forms.DateTimePicker();
            this.labelExportTime = new System.Windows.Forms.Label();
            this.numDaysToExport = new System.Windows.Forms.NumericUpDown();
            this.labelDaysToExport = new System.Windows.Forms.Label();
            this.dateTimePickerdateTimeFrom = new System.Windows.Forms.DateTimePicker();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBoxPaths.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDaysToExport)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxPaths
            // 
            this.groupBoxPaths.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.groupBoxPaths.Controls.Add(this.buttonBrowsePathExport);
            this.groupBoxPaths.Controls.Add(this.labelExportPath);
            this.groupBoxPaths.Controls.Add(this.textBoxExportPath);
            this.groupBoxPaths.Location = new System.Drawing.Point(3, 3);
            this.groupBoxPaths.Name = "groupBoxPaths";
            this.groupBoxPaths.Size = new System.Drawing.Size(575, 101);
            this.groupBoxPaths.TabIndex = 0;
            this.groupBoxPaths.TabStop = false;
            this.groupBoxPaths.Text = "Pfade";
            // 
            // buttonBrowsePathExport
            // 
            this.buttonBrowsePathExport.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right);
            this.buttonBrowsePathExport.Location = new System.Drawing.Point(530, 43);
            this.buttonBrowsePathExport.Name = "buttonBrowsePathExport";
            this.buttonBrowsePathExport.Size = new System.Drawing.Size(39, 23);
            this.buttonBrowsePathExport.TabIndex = 2;
            this.buttonBrowsePathExport.Text = "...";
            this.buttonBrowsePathExport.UseVisualStyleBackColor = true;
            this.buttonBrowsePathExport.Click += new System.EventHandler(this.buttonBrowsePathExport_Click);
            // 
            // labelExportPath
            // 
            this.labelExportPath.AutoSize = true;
            this.labelExportPath.Location = new System.Drawing.Point(18, 24);
            this.labelExportPath.Name = "labelExportPath";
            this.labelExportPath.Size = new System.Drawing.Size(58, 13);
            this.labelExportPath.TabIndex = 1;
            this.labelExportPath.Text = "Exportpfad";
            // 
            // textBoxExportPath
            // 
            this.textBoxExportPath.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
            this.textBoxExportPath.Location = new System.Drawing.Point(18, 43);
            this.textBoxExportPath.Name = "textBoxExportPath";
            this.textBoxExportPath.Size = new System.Drawing.Size(506, 20);
            this.textBoxExportPath.TabIndex = 0;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.buttonSave.Image = ((System.Drawing.Image)(resources.GetObject("buttonSave.Image")));
            this.buttonSave.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSave.Location = new System.Drawing.Point(306, 222);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(130, 34);
            this.buttonSave.TabIndex = 7;
            this.buttonSave.Text = "&Speichern";
            this.buttonSave.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
            this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonCancel.Location = new System.Drawing.Point(442, 222);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(130, 34);
            this.buttonCancel.TabIndex = 8;
            this.buttonCancel.Text = "&Abbrechen";
            this.buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // dateTimePickerExecuteExport
            // 
            this.dateTimePickerExecuteExport.CustomFormat = "HH:mm";
            this.dateTimePickerExecuteExport.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerExecuteExport.Location = new System.Drawing.Point(21, 134);
            this.dateTimePickerExecuteExport.Name = "dateTimePickerExecuteExport";
            this.dateTimePickerExecuteExport.ShowUpDown = true;
            this.dateTimePickerExecuteExport.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerExecuteExport.TabIndex = 9;
            // 
            // labelExportTime
            // 
            this.labelExportTime.AutoSize = true;
            this.labelExportTime.Location = new System.Drawing.Point(21, 118);
            this.labelExportTime.Name = "labelExportTime";
            this.labelExportTime.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.labelExportTime.Size = new System.Drawing.Size(92, 13);
            this.labelExportTime.TabIndex = 10;
            this.labelExportTime.Text = "Export Ausführzeit";
            // 
            // numDaysToExport
            // 
            this.numDaysToExport.Location = new System.Drawing.Point(306, 134);
            this.numDaysToExport.Name = "numDaysToExport";
            this.numDaysToExport.Size = new System.Drawing.Size(120, 20);
            this.numDaysToExport.TabIndex = 11;
            // 
            // labelDaysToExport
            // 
            this.labelDaysToExport.AutoSize = true;
            this.labelDaysToExport.Location = new System.Drawing.Point(306, 118);
            this.labelDaysToExport.Name = "labelDaysToExport";
            this.labelDaysToExport.Size = new System.Drawing.Size(67, 13);
            this.labelDaysToExport.TabIndex = 12;
            this.labelDaysToExport.Text = "Anzahl Tage";
            // 
            // dateTimePickerdateTimeFrom
            // 
            this.dateTimePickerdateTimeFrom.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimePickerdateTimeFrom.Location = new System.Drawing.Point(24, 194);
            this.dateTimePickerdateTimeFrom.Name = "dateTimePickerDateFrom";
            this.dateTimePickerdateTimeFrom.Size = new System.Drawing.Size(197, 20);
            this.dateTimePickerdateTimeFrom.TabIndex = 13;
            this.dateTimePickerdateTimeFrom.Value = new System.DateTime(2020, 1, 1, 0, 0, 0, 0);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 169);
            this.label1.Name = "label1";
            this.label1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.label1.Size = new System.Drawing.Size(58, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Export von";
            // 
            // ConfigControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.dateTimePickerdateTimeFrom);
            this.Controls.Add(this.labelDaysToExport);
            this.Controls.Add(this.numDaysToExport);
            this.Controls.Add(this.labelExportTime);
            this.Controls.Add(this.dateTimePickerExecuteExport);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.groupBoxPaths);
            this.Name = "ConfigControl";
            this.Size = new System.Drawing.Size(581, 275);
            this.groupBoxPaths.ResumeLayout(false);
            this.groupBoxPaths.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numDaysToExport)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
