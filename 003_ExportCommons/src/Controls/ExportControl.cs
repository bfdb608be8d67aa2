/*
 * A WinForms user control that collects export parameters and hands the actual export to its host
 * through events: a date range bound to the saved settings, a vehicle group and a driver. On load,
 * groups are read from the database. Choosing a group raises its selection handler, which rebuilds
 * the driver list with a filter that merges the group's SQL condition with the optional property
 * filter. Toggling the filter checkbox either opens the property-filter popup or switches the
 * filter off, then reloads the groups, so the drivers are rebuilt too. Settings are migrated once
 * at construction and saved on dispose.
 */
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Data;
using DradeVik.Tplus.Entities;
using DradeVik.Tplus.Queries;
using DradeVik.Tplus.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using TachoPlus.Fleet;
using TachoPlus.Properties;

namespace ExportCommons.Controls
{
    public class ExportControl : UserControl
    {
        #region Fields

        private readonly PropFilter _propFilter;

        private IContainer components;
        private Button buttonConfig;
        private Label labelDrivers;
        private Label labelGroups;
        private ComboBox comboBoxDrivers;
        private ComboBox comboBoxGroups;
        private Button buttonExport;
        private DateTimePicker dateTimePickerFrom;
        private Label labelDateFrom;
        private Label labelDateTo;
        private DateTimePicker dateTimePickerTo;
        private CheckBox checkBox_filter;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Can be null; GetFilter reads it through ?. and treats null the same as an empty
        /// condition.
        /// </summary>
        public FilterCondition CurrentFilterCondition => _propFilter.ActiveCondition;

        private bool PropFilterActivated { get; set; }

        #endregion Properties

        public ExportControl()
        {
            // Runs before InitializeComponent, which reads Properties.Settings.Default to bind and
            // seed both date pickers.
            CustomSettingsProvider.InitializeSettings();

            InitializeComponent();

            // Clearing the flag and saving right away keeps this migration from repeating on later
            // constructions.
            if (Properties.Settings.Default.UpgradeRequired)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpgradeRequired = false;
                Properties.Settings.Default.Save();
            }

            _propFilter = new PropFilter();
        }

        [Description("DateTimePicker From")]
        public DateTimePicker DateTimerPickerFrom => dateTimePickerFrom;

        [Description("DateTimePicker To")]
        public DateTimePicker DateTimerPickerTo => dateTimePickerTo;

        [Description("Hide DateTime selector")]
        [DefaultValue(false)]
        public bool HideDateSelector { get; set; } = false;

        [Description("Hide Group Selector")]
        [DefaultValue(false)]
        public bool HideGroupSelector { get; set; } = false;

        [Description("Selected DateTime Start")]
        public DateTime SelectedDateTimeFrom => dateTimePickerFrom.Value;

        [Description("Selected DateTime End")]
        public DateTime SelectedDateTimeTo => dateTimePickerTo.Value;

        /// <summary>
        /// Null when nothing is selected; an item that is not a DriverItem throws on the cast.
        /// </summary>
        [Description("Selected Driver")]
        public DriverItem SelectedDriver => (DriverItem)comboBoxDrivers.SelectedItem;

        [Description("Drivers")]
        public List<DriverItem> Drivers => comboBoxDrivers.Items.Cast<DriverItem>().ToList();

        [Description("Selected Group")]
        public GroupItem SelectedGroup => (GroupItem)comboBoxGroups.SelectedItem;

        [Description("Export button clicked")]
        public event EventHandler ExportClicked;

        [Description("Configuration button clicked")]
        public event EventHandler ConfigurationClicked;

        [Description("Hide Filter Button")]
        [DefaultValue(false)]
        public bool HideFilterButton { get; set; }

        /// <summary>
        /// ConfigureAwait(true) resumes on the UI thread, which is needed because the continuation
        /// touches the comboboxes.
        /// </summary>
        private async void InitForm()
        {
            dateTimePickerFrom.Text = dateTimePickerFrom.Value.ToShortDateString();
            dateTimePickerTo.Text = dateTimePickerTo.Value.ToShortDateString();
            // Fill group combobox
            await FillComboBoxGroups().ConfigureAwait(true);
        }

        private async Task FillComboBoxGroups()
        {
            using (var connection = new SqlConnectionWrapper(MainProperties.ConnectionString).Connection)
            {
                // Index 0 must exist, because SelectedIndex is set to 0 below, and selecting it
                // triggers the driver refill.
                var groups = await GroupItemSet.GetGroupFilterAsync(0, "Alle Gruppen", connection);
                comboBoxGroups.DataSource = groups;
                comboBoxGroups.DisplayMember = "Value";
                comboBoxGroups.SelectedIndex = 0;
            }
        }

        private async Task FillComboBoxDrivers()
        {
            // Clear all driver items
            comboBoxDrivers.DataSource = null;

            // Fill drivers combobox
            var filter = GetFilter();
            using (var connection = new SqlConnectionWrapper(MainProperties.ConnectionString).Connection)
            {
                var driverItems = new DriverItemSet(0, filter, connection);
                // insert 'alle Fahrer' in 1. Zeile von filtered driveritems
                driverItems.DriversItems.Insert(0, new DriverItem { IxDriver = 0, SurName = "Alle Fahrer" });

                comboBoxDrivers.DataSource = driverItems.DriversItems;
                comboBoxDrivers.DisplayMember = "Longname";
                comboBoxDrivers.ValueMember = "IxDriver";
            }
        }

        /// <summary>
        /// Example: group condition A and active property condition B give GetInclusiveCondition(A,
        /// B) plus B's vehicle IDs; an empty group condition with B gives B alone; a null or empty
        /// property condition leaves the group condition unchanged. SelectedItem must be an
        /// EntityFilter or the cast throws.
        /// </summary>
        private FilterCondition GetFilter()
        {
            var filter = new FilterCondition(true)
            {
                SqlCondition = ((GaltaFen.DataContract.EntityFilter)comboBoxGroups.SelectedItem).SqlCondition
            };

            // The property filter is merged with a non-empty group condition; with an empty group
            // condition the property filter is used on its own.
            if (filter.IsFilterEmpty == false)
            {
                if (CurrentFilterCondition?.IsFilterEmpty == false)
                {
                    filter.SqlCondition = StringUtils.GetInclusiveCondition(filter.SqlCondition, CurrentFilterCondition.SqlCondition);
                    filter.VehiclesIds = CurrentFilterCondition.VehiclesIds;
                }
            }
            else if (CurrentFilterCondition?.IsFilterEmpty == false)
            {
                filter.SqlCondition = CurrentFilterCondition.SqlCondition;
                filter.VehiclesIds = CurrentFilterCondition.VehiclesIds;
            }
            return filter;
        }

        /// <summary>
        /// The hide flags are applied on every paint, so setting them takes effect at the next
        /// repaint; the labels stay visible either way.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            dateTimePickerFrom.Visible = !HideDateSelector;
            dateTimePickerTo.Visible = !HideDateSelector;
            comboBoxGroups.Visible = !HideGroupSelector;
        }

        private void buttonExport_Click(object sender, EventArgs e)
        {
            // Only an empty path stops the export, and the host's ExportClicked handler never runs
            // in that case.
            if (Properties.Settings.Default.ExportPath == "")
            {
                MessageBox.Show(TextResources.GetText(0, "Der Exportpfad wurde nicht konfiguriert. Der Export wurde abgebrochen."));
                return;
            }
            ExportClicked?.Invoke(this, e);
        }

        private void buttonConfig_Click(object sender, EventArgs e)
        {
            ConfigurationClicked?.Invoke(this, e);
        }

        private void ExportControl_Load(object sender, EventArgs e)
        {
            // Skipped in the designer, so design-time rendering never opens a database connection.
            if (DesignMode == false)
                InitForm();
        }

        private async void comboBoxGroups_SelectedIndexChanged(object sender, EventArgs e)
        {
            await FillComboBoxDrivers();
        }

        private async void checkBox_filter_CheckedChanged(object sender, EventArgs e)
        {
            // When the filter is inactive, the popup result decides whether it turns on; when it
            // is active, the click switches it off without a popup.
            if (!_propFilter.PropFilterActive)
            {
                var edit = _propFilter.EditPopup();
                PropFilterActivated = _propFilter.SetState(edit);
            }
            else
            {
                PropFilterActivated = _propFilter.SetState(!_propFilter.PropFilterActive);
            }

            await SetFilter();
        }

        private async Task SetFilter()
        {
            PropFilterActivated = _propFilter.PropFilterActive;

            // The handler is detached while Checked is set from code so that this assignment does
            // not re-enter checkbox_filter_CheckedChanged and open the popup again.
            checkBox_filter.CheckedChanged -= new EventHandler(checkBox_filter_CheckedChanged);
            checkBox_filter.Checked = PropFilterActivated;
            checkBox_filter.CheckedChanged += new EventHandler(checkBox_filter_CheckedChanged);

            // Plum marks an active property filter.
            var newColor = PropFilterActivated ? System.Drawing.Color.Plum : System.Drawing.Color.Transparent;
            checkBox_filter.BackColor = newColor;

            // Reloading the groups resets the selection to index 0, which in turn rebuilds the
            // drivers with the new filter.
            await FillComboBoxGroups().ConfigureAwait(true);
        }

        protected override void Dispose(bool disposing)
        {
            // Persists the date range, which the bindings write into the settings on every change.
            Properties.Settings.Default.Save();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(ExportControl));
            buttonConfig = new Button();
            labelDrivers = new Label();
            labelGroups = new Label();
            comboBoxDrivers = new ComboBox();
            comboBoxGroups = new ComboBox();
            buttonExport = new Button();
            labelDateFrom = new Label();
            labelDateTo = new Label();
            dateTimePickerTo = new DateTimePicker();
            dateTimePickerFrom = new DateTimePicker();
            checkBox_filter = new CheckBox();
            SuspendLayout();
            //
            // buttonConfig
            //
            buttonConfig.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonConfig.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            buttonConfig.BackgroundImageLayout = ImageLayout.Stretch;
            buttonConfig.Image = (System.Drawing.Image)resources.GetObject("buttonConfig.Image");
            buttonConfig.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonConfig.Location = new System.Drawing.Point(340, 251);
            buttonConfig.MinimumSize = new System.Drawing.Size(130, 30);
            buttonConfig.Name = "buttonConfig";
            buttonConfig.Size = new System.Drawing.Size(130, 34);
            buttonConfig.TabIndex = 11;
            buttonConfig.Text = "Konfiguration";
            buttonConfig.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            buttonConfig.UseVisualStyleBackColor = true;
            buttonConfig.Click += new EventHandler(buttonConfig_Click);
            //
            // labelDrivers
            //
            labelDrivers.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelDrivers.Image = (System.Drawing.Image)resources.GetObject("labelDrivers.Image");
            labelDrivers.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            labelDrivers.Location = new System.Drawing.Point(12, 152);
            labelDrivers.Name = "labelDrivers";
            labelDrivers.Size = new System.Drawing.Size(196, 40);
            labelDrivers.TabIndex = 10;
            labelDrivers.Text = "Fahrer";
            labelDrivers.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            //
            // labelGroups
            //
            labelGroups.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelGroups.FlatStyle = FlatStyle.Flat;
            labelGroups.Image = (System.Drawing.Image)resources.GetObject("labelGroups.Image");
            labelGroups.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            labelGroups.Location = new System.Drawing.Point(12, 85);
            labelGroups.Name = "labelGroups";
            labelGroups.Size = new System.Drawing.Size(196, 40);
            labelGroups.TabIndex = 9;
            labelGroups.Text = "Gruppen";
            labelGroups.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            //
            // comboBoxDrivers
            //
            comboBoxDrivers.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxDrivers.FormattingEnabled = true;
            comboBoxDrivers.Location = new System.Drawing.Point(11, 195);
            comboBoxDrivers.Name = "comboBoxDrivers";
            comboBoxDrivers.Size = new System.Drawing.Size(459, 21);
            comboBoxDrivers.TabIndex = 8;
            comboBoxDrivers.Text = "Alle";
            //
            // comboBoxGroups
            //
            comboBoxGroups.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            comboBoxGroups.FormattingEnabled = true;
            comboBoxGroups.Location = new System.Drawing.Point(11, 128);
            comboBoxGroups.Name = "comboBoxGroups";
            comboBoxGroups.Size = new System.Drawing.Size(459, 21);
            comboBoxGroups.TabIndex = 7;
            comboBoxGroups.SelectedIndexChanged += new EventHandler(comboBoxGroups_SelectedIndexChanged);
            //
            // buttonExport
            //
            buttonExport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            buttonExport.Image = (System.Drawing.Image)resources.GetObject("buttonExport.Image");
            buttonExport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            buttonExport.Location = new System.Drawing.Point(204, 251);
            buttonExport.Name = "buttonExport";
            buttonExport.Size = new System.Drawing.Size(130, 34);
            buttonExport.TabIndex = 6;
            buttonExport.Text = "&Export";
            buttonExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            buttonExport.UseVisualStyleBackColor = true;
            buttonExport.Click += new EventHandler(buttonExport_Click);
            //
            // labelDateFrom
            //
            labelDateFrom.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelDateFrom.FlatStyle = FlatStyle.Flat;
            labelDateFrom.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labelDateFrom.Location = new System.Drawing.Point(12, 12);
            labelDateFrom.Name = "labelDateFrom";
            labelDateFrom.Size = new System.Drawing.Size(133, 23);
            labelDateFrom.TabIndex = 13;
            labelDateFrom.Text = "Beginn";
            labelDateFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // labelDateTo
            //
            labelDateTo.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            labelDateTo.FlatStyle = FlatStyle.Flat;
            labelDateTo.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            labelDateTo.Location = new System.Drawing.Point(201, 12);
            labelDateTo.Name = "labelDateTo";
            labelDateTo.Size = new System.Drawing.Size(133, 23);
            labelDateTo.TabIndex = 15;
            labelDateTo.Text = "Ende";
            labelDateTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            //
            // dateTimePickerTo
            //
            dateTimePickerTo.DataBindings.Add(new Binding("Value", Properties.Settings.Default, "dateTimeTo", true, DataSourceUpdateMode.OnPropertyChanged));
            dateTimePickerTo.Format = DateTimePickerFormat.Short;
            dateTimePickerTo.Location = new System.Drawing.Point(204, 38);
            dateTimePickerTo.Name = "dateTimePickerTo";
            dateTimePickerTo.Size = new System.Drawing.Size(130, 20);
            dateTimePickerTo.TabIndex = 14;
            dateTimePickerTo.Value = Properties.Settings.Default.dateTimeTo;
            //
            // dateTimePickerFrom
            //
            dateTimePickerFrom.DataBindings.Add(new Binding("Value", Properties.Settings.Default, "dateTimeFrom", true, DataSourceUpdateMode.OnPropertyChanged));
            dateTimePickerFrom.Format = DateTimePickerFormat.Short;
            dateTimePickerFrom.Location = new System.Drawing.Point(11, 38);
            dateTimePickerFrom.Name = "dateTimePickerFrom";
            dateTimePickerFrom.Size = new System.Drawing.Size(130, 20);
            dateTimePickerFrom.TabIndex = 12;
            dateTimePickerFrom.Value = Properties.Settings.Default.dateTimeFrom;
            //
            // checkBox_filter
            //
            checkBox_filter.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            checkBox_filter.Appearance = Appearance.Button;
            checkBox_filter.FlatAppearance.BorderSize = 0;
            checkBox_filter.FlatStyle = FlatStyle.Popup;
            checkBox_filter.Image = Properties.Resources.filter_20;
            checkBox_filter.Location = new System.Drawing.Point(447, 35);
            checkBox_filter.Name = "checkBox_filter";
            checkBox_filter.Size = new System.Drawing.Size(23, 23);
            checkBox_filter.TabIndex = 16;
            checkBox_filter.UseVisualStyleBackColor = true;
            checkBox_filter.CheckedChanged += new EventHandler(checkBox_filter_CheckedChanged);
            //
            // ExportControl
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(checkBox_filter);
            Controls.Add(labelDateTo);
            Controls.Add(dateTimePickerTo);
            Controls.Add(labelDateFrom);
            Controls.Add(dateTimePickerFrom);
            Controls.Add(buttonConfig);
            Controls.Add(labelDrivers);
            Controls.Add(labelGroups);
            Controls.Add(comboBoxDrivers);
            Controls.Add(comboBoxGroups);
            Controls.Add(buttonExport);
            MinimumSize = new System.Drawing.Size(490, 300);
            Name = "ExportControl";
            Size = new System.Drawing.Size(490, 307);
            Load += new EventHandler(ExportControl_Load);
            ResumeLayout(false);
        }
    }
}
