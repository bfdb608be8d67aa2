/*
 * A Windows Forms dialog that writes or deletes work and absence supplements for many drivers at
 * once over the range DateFrom..DateTo. The constructor localizes the texts, fills the type combo
 * from DriverSupplementTyps, loads the groups, sets up the property filter and then loads the
 * driver list. Changing the group or the property filter rebuilds the checked driver list through
 * LoadDrivers, which merges both into one SQL condition. On apply, the checked driver keys are
 * collected and ApplySupplements runs a DriverSupplements delete and/or set for each driver, after
 * which the form disposes itself.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using System.Collections.Generic;
using DradeVik.Resources;
using DradeVik.Tplus;
using DradeVik.Tplus.Queries;
using GaltaFen.DataContract.Calendar;
using GaltaFen.DataContract.TachoGroups;
using TachoPlus.Licensing;
using TachoPlus.Properties;
using TachoPlus.SharedControls.TreeControls;
using EntityFilter = GaltaFen.DataContract.EntityFilter;

namespace TachoPlus.Fleet
{
	public class GlobalSupplements : System.Windows.Forms.Form
	{
		
		
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ComboBox comboBox_groups;
		private System.Windows.Forms.Label label_groups;
		private System.Windows.Forms.Label label_driver;
		private System.Windows.Forms.CheckBox checkBox_onlyEmpty;
		private System.Windows.Forms.CheckBox checkBox_overwrite;
		private System.Windows.Forms.RadioButton radioButton_work;
		private System.Windows.Forms.RadioButton radioButton_absence;
		private System.Windows.Forms.ComboBox combo_types;
		private System.Windows.Forms.GroupBox groupBox_settings;
		private System.Windows.Forms.GroupBox groupBox_duration;
		private System.Windows.Forms.TextBox textBox_duration;
		private System.Windows.Forms.RadioButton radioButton_FillCustom;
		private System.Windows.Forms.RadioButton radioButton_FillFull;
		private System.Windows.Forms.RadioButton radioButton_FillHalf;
		private System.Windows.Forms.Label label_remark;
		private System.Windows.Forms.TextBox textBox_remark;
		private System.Windows.Forms.GroupBox groupBox_options;
		private System.Windows.Forms.Button button_abort;
		private System.Windows.Forms.Button button_apply;
		private System.Windows.Forms.Label label_types;
		private System.Windows.Forms.CheckBox checkBox_PropFilter;
		private System.Windows.Forms.Button button_PropFilter;
		private System.Windows.Forms.ImageList imageList_Filter;
		private System.Windows.Forms.CheckedListBox checkedLB_drivers;

        /// <summary>
        /// Created once in InitControls; GetComboList reads it every time the work/absence choice
        /// rebinds the type combo, so it must exist before the first binding.
        /// </summary>
        private DriverSupplementTyps _sTypes;

        /// <summary>
        /// Data source of the group combo; LoadDrivers loads it itself if it is still null.
        /// </summary>
        private List<EntityFilter> _groupFilter;
        /// <summary>
        /// Data source of the checked driver list, replaced on every LoadDrivers call.
        /// </summary>
        private List<EntityFilter> _driversFilter;
        /// <summary>
        /// Supplies the SQL condition that narrows the driver list; without an enterprise licence
        /// it is switched off.
        /// </summary>
        private PropFilter _propFilter;
        /// <summary>
        /// Until set through DateFrom and DateTo, the range spans every representable date; every
        /// delete, set and existence check reads these two values.
        /// </summary>
        private DateTime _dateFrom = DateTime.MinValue;
        private DateTime _dateTo = DateTime.MaxValue;

		/// <summary>
		/// InitTexts and InitControls both work on the controls that InitializeComponent creates,
		/// so they must run after it.
		/// </summary>
		public GlobalSupplements()
		{
            InitializeComponent();
            InitTexts();

            InitControls();
		}

        private void InitTexts()
        {
            this.Text = TextResources.GetText(2336, "Gruppen-Absenzen");
            groupBox_settings.Text = TextResources.GetText(54, "Einstellungen");
            groupBox_duration.Text = TextResources.GetText(165, "Dauer");
            groupBox_options.Text = TextResources.GetText(2337, "Optionen");
            
            radioButton_absence.Text = TextResources.GetText(2338, "Abwesenheit");
            radioButton_work.Text = TextResources.GetText(80, "Arbeit");
            
            label_types.Text = TextResources.GetText(2028, "Typ");
            label_remark.Text = TextResources.GetText(2339, "Bemerkung");
            radioButton_FillHalf.Text = TextResources.GetText(2340, "halber Tag");
            radioButton_FillFull.Text = TextResources.GetText(2341, "ganzer Tag");
            radioButton_FillCustom.Text = TextResources.GetText(847, "Stunden");
            
            checkBox_onlyEmpty.Text = TextResources.GetText(2342, "nur wenn leer");
            checkBox_overwrite.Text = TextResources.GetText(2343, "überschreiben");
            
            label_driver.Text = TextResources.GetText(879, "Fahrer");
            label_groups.Text = TextResources.GetText(737, "Gruppen");
            
            button_abort.Text = TextResources.GetText(176, "Abbrechen");
            button_apply.Text = TextResources.GetText(1354, "Übernehmen");
        }

        /// <summary>
        /// _sTypes is created before the first DataSource assignment because GetComboList reads it.
        /// The designer leaves the filter toggle unchecked, so setting it to an active state fires
        /// its CheckedChanged handler and reloads the drivers before the final LoadDrivers.
        /// </summary>
        private void InitControls()
        {
            combo_types.DisplayMember = "Value";
            _sTypes = new DriverSupplementTyps(MainProperties.ToConnectionAndLangAndUser());
            combo_types.DataSource = GetComboList(SupplementsCategory.SupplementAbcence);

            LoadGroups();

            _propFilter = new PropFilter();

            checkBox_PropFilter.Checked = _propFilter.PropFilterActive;

            // Without an enterprise licence the property filter is forced off and its toggle and
            // edit button are hidden, so the driver list is narrowed by group only.
            if (!LicenceFlags.IsEnterprise)
            {
                _propFilter.SetState(false);
                checkBox_PropFilter.Visible = false;
                button_PropFilter.Visible = false;
            }

            LoadDrivers();
        }

        public DateTime DateFrom
        {
            get
            {
                return _dateFrom;
            }
            set
            {
                _dateFrom = value;
            }
        }

        public DateTime DateTo
        {
            get
            {
                return _dateTo;
            }
            set
            {
                _dateTo = value;
            }
        }

        /// <summary>
        /// Disposing closes the form without writing anything.
        /// </summary>
        private void button_abort_Click(object sender, System.EventArgs e)
        {
            this.Dispose();
        }

        /// <summary>
        /// The duration box is editable only while the custom-hours option is selected; the half-
        /// and full-day options leave it disabled.
        /// </summary>
        private void radioButton_FillCustom_CheckedChanged(object sender, System.EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                textBox_duration.Enabled = true;
            }
            else
            {
                textBox_duration.Enabled = false;
            }
        }

        /// <summary>
        /// Only the work button is wired to this handler; the two buttons share one group, so an
        /// unchecked work button means absence is selected and the absence types are bound again.
        /// </summary>
        private void radioButton_work_CheckedChanged(object sender, System.EventArgs e)
        {
            if (((RadioButton)sender).Checked)
            {
                combo_types.DataSource = GetComboList(SupplementsCategory.SupplementWork);
            }
            else
            {
                combo_types.DataSource = GetComboList(SupplementsCategory.SupplementAbcence);
            }
        }

        /// <summary>
        /// Accepts at most five characters with a colon, minutes of one or two digits up to 59 and
        /// hours not above 24, so '24:59' passes while '8:75' and '830' are rejected. Each failed
        /// check shows the message and resets the text to '0:00'.
        /// </summary>
        private void textBox_duration_Leave(object sender, System.EventArgs e)
        {
            string msg = TextResources.GetText(2344, "Ungültige Zeitangabe");

            // Without a colon the split below would give a single part, so the text is reset to
            // '0:00' before splitting.
            if (textBox_duration.Text.IndexOf(':') == -1 || textBox_duration.Text.Length > 5)
            {
                MessageBox.Show(msg);
                textBox_duration.Text = "0:00";
            }
            string[] timeSplit;
            timeSplit = textBox_duration.Text.Split(':');
            
            int minutes;
            if (timeSplit[1].Length > 2 || !int.TryParse(timeSplit[1], out minutes) || minutes > 59)
            {
                MessageBox.Show(msg);
                textBox_duration.Text = "0:00";
            }
            int hours;
            if (!int.TryParse(timeSplit[0], out hours) || hours > 24)
            {
                MessageBox.Show(msg);
                textBox_duration.Text = "0:00";
            }
        }

        /// <summary>
        /// Validation runs while typing once the text reaches four characters, e.g. '8:30' is
        /// checked when the zero is typed while '8:3' waits. A reset to '0:00' fires this handler
        /// again with a valid value.
        /// </summary>
        private void textBox_duration_TextChanged(object sender, System.EventArgs e)
        {
            if (textBox_duration.Text.Length >= 4)
            {
                textBox_duration_Leave(sender, e);
            }
        }

        /// <summary>
        /// LoadDrivers treats no selection, or a selected group key of 0 or less, as no group
        /// restriction.
        /// </summary>
        private void LoadGroups()
        {
            _groupFilter = GroupFilter.GetGroupFilter(TextResources.GetText(827, "Alle Gruppen"));
            comboBox_groups.DataSource = _groupFilter;
            comboBox_groups.DisplayMember = "Value";
        }

        /// <summary>
        /// Runs during construction and on every group or filter change; it can be reached before
        /// InitControls has created the property filter, hence the null checks.
        /// </summary>
        private void LoadDrivers()
        {
            if (_groupFilter == null)
            {
                LoadGroups();
            }

            if (_propFilter == null)
            {
                _propFilter = new PropFilter();
            }

            // The group's drivers (all groups: key 0) that pass the property filter.
            EntityFilter group = (EntityFilter)comboBox_groups.SelectedItem;
            // Example: a property condition 'a = 1' and group 7 give 'a = 1 AND groupid = 7'; an
            // empty property condition with group 7 gives 'groupid = 7'; with both empty, null is
            // passed instead of an empty string.
            string cond = _propFilter.ActiveCondition.SqlCondition;
            if (group != null && group.Key > 0)
                cond = (cond.Length > 0 ? cond + " AND " : "") + "groupid = " + group.Key;
            // The connection lives only for the GetFilter call and is disposed by the using block.
            using (SqlConnectionWrapper wrapper = new SqlConnectionWrapper(MainProperties.ConnectionString))
                _driversFilter = DriverItemSet.GetFilter(MainProperties.UserId, cond.Length > 0 ? cond : null, TextResources.GetText(1817, "Alle"),
                                                    EntityFilter.FilterOptions.None, wrapper.Connection);

            checkedLB_drivers.DataSource = _driversFilter;
            checkedLB_drivers.DisplayMember = "Value";
        }

        private void comboBox_groups_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            LoadDrivers();
        }

        /// <summary>
        /// Index 0 is treated as the 'Alle' entry that toggles every other driver; the
        /// SetItemChecked calls raise ItemCheck again for indices 1 and up, which this handler
        /// ignores. Checking a single driver leaves index 0 as it is.
        /// </summary>
        private void checkedLB_drivers_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (e.Index == 0)
            {
                if (e.NewValue == CheckState.Checked)
                {
                    CheckAll(checkedLB_drivers);
                }
                if (e.NewValue == CheckState.Unchecked)
                {
                    CheckNone(checkedLB_drivers);
                }
            }
        }

        /// <summary>
        /// Starts at 1 so the 'Alle' entry is not set again from inside its own ItemCheck event.
        /// </summary>
        private void CheckAll(CheckedListBox lBox)
        {
            for (int i = 1; i < lBox.Items.Count; i++)
            {
                lBox.SetItemChecked(i, true);
            }
        }

        private void CheckNone(CheckedListBox lBox)
        {
            for (int i = 1; i < lBox.Items.Count; i++)
            {
                lBox.SetItemChecked(i, false);
            }
        }

        /// <summary>
        /// EditPopup returns whether the filter is active afterwards. If the toggle already shows
        /// that state no CheckedChanged event will fire, so the drivers are reloaded here;
        /// otherwise setting Checked triggers the reload through its handler.
        /// </summary>
        private void button_PropFilter_Click(object sender, EventArgs e)
        {
            bool bAcitve = _propFilter.EditPopup();
            if (checkBox_PropFilter.Checked == bAcitve)
            {
                UpdatePropFilterChanges();
            }
            else
            {
                checkBox_PropFilter.Checked = bAcitve;
            }
        }

        private void UpdatePropFilterChanges()
        {
            // Image 1 is the active-filter icon and image 0 the inactive one, matching the image
            // list keys.
            checkBox_PropFilter.ImageIndex = (checkBox_PropFilter.Checked) ? 1 : 0;

            _driversFilter = null; // Filterung zurücksetzen

            LoadDrivers();
        }

        private void checkBox_PropFilter_CheckedChanged(object sender, EventArgs e)
        {
            // The toggle shows whatever state SetState returns; if that differs from the clicked
            // state, the assignment re-enters this handler before the reload below.
            checkBox_PropFilter.Checked = _propFilter.SetState(checkBox_PropFilter.Checked);

            UpdatePropFilterChanges();
        }

        /// <summary>
        /// Uses the keys from GetSelectedDriverIndexes with a fresh DriverSupplements per driver.
        /// Type index 0 ('&lt; keine &gt;') only deletes in the range; any other type deletes first
        /// when overwrite is checked, then sets the chosen category and type. Returns true in every
        /// case.
        /// </summary>
        private bool ApplySupplements()
        {
            long[] driverIndexes; 
            long di;
            DriverSupplements tripSups;

            driverIndexes = GetSelectedDriverIndexes();

            for (int i = 0; i < driverIndexes.Length; i++) 
            {
                di = driverIndexes[i];
                tripSups = new DriverSupplements(MainProperties.ToConnectionAndLangAndUser());
                if (combo_types.SelectedIndex == 0)
                {
                    if (checkBox_overwrite.Checked)
                    {
                        //Überschreiben -> alles löschen im Bereich
                        tripSups.deleteWorkAbsenceCommentFromTo(di, this.DateFrom, this.DateTo);
                    }
                    else
                    {
                        //nicht überschreiben -> nur löschen, wenn nichts vorhanden ist
                        if (!ExistsSupplement(tripSups, di))
                        {
                            tripSups.deleteWorkAbsenceCommentFromTo(di, this.DateFrom, this.DateTo);
                        }
                    }
                }
                else
                {
                    //Hinzufügenvorgang, löschen nur wenn überschreiben gewählt
                    if (checkBox_overwrite.Checked)
                    {
                        tripSups.deleteWorkAbsenceCommentFromTo(di, this.DateFrom, this.DateTo);
                    }

                    // ValueSet stays the mode when custom hours are selected, since neither half
                    // nor full day is checked; the duration text is passed in every mode.
                    if (radioButton_absence.Checked)
                    {
                        // Absenz hinzufügen
                        SupplementModes mode = SupplementModes.ValueSet;

                        if (radioButton_FillHalf.Checked)
                            mode = SupplementModes.FillHalf;
                        if (radioButton_FillFull.Checked)
                            mode = SupplementModes.FillFull;

                        // The type code is the EntityFilter key that GetComboList took from the
                        // supplement type's CodeId.
                        tripSups.setFromTo(di, this.DateFrom, this.DateTo, SupplementsCategory.SupplementAbcence, (int)((EntityFilter)combo_types.SelectedItem).Key, mode, textBox_duration.Text, textBox_remark.Text, MainProperties.UserId);
                    }
                    else
                    {
                        // Zuschlag hinzufügen
                        SupplementModes mode = SupplementModes.ValueSet;

                        if (radioButton_FillHalf.Checked)
                            mode = SupplementModes.FillHalf;
                        if (radioButton_FillFull.Checked)
                            mode = SupplementModes.FillFull;

                        tripSups.setFromTo(di, this.DateFrom, this.DateTo, SupplementsCategory.SupplementWork, (int)((EntityFilter)combo_types.SelectedItem).Key, mode, textBox_duration.Text, textBox_remark.Text, MainProperties.UserId);
                    }
                }
            }
            
            return true;
        }

        /// <summary>
        /// Requires at least one checked item, which GetSelectedDriverIndexes relies on. With no
        /// type chosen the action is a pure delete, so it runs only with overwrite checked and
        /// after a Yes confirmation; the form is disposed after the apply.
        /// </summary>
        private void button_apply_Click(object sender, System.EventArgs e)
        {
            if (checkedLB_drivers.CheckedItems.Count == 0)
            {
                MessageBox.Show(TextResources.GetText(2502, "Bitte wählen Sie mindesten einen Fahrer aus!"), "TachoPlus");
            }
            else
            {
                if (combo_types.SelectedIndex == 0)
                {
                    if (checkBox_overwrite.Checked)
                    {
                        DialogResult dr = MessageBox.Show(TextResources.GetText(2499, "Da keine Absenzart gewählt wurde werden alle Absenzen an diesem Tag für die gewählten Fahrer gelöscht.") + System.Environment.NewLine + TextResources.GetText(2500, "Möchten Sie fortfahren?"), 
                            "TachoPlus", 
                            MessageBoxButtons.YesNo, 
                            MessageBoxIcon.Exclamation);

                        if (dr == DialogResult.Yes)
                            if (this.ApplySupplements())
                                this.Dispose();
                    }
                    else
                    {
                        MessageBox.Show(TextResources.GetText(2501, "Die Absenzen werden nur gelöscht, wenn die Option 'überschreiben' aktiviert ist."), "TachoPlus", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    if (this.ApplySupplements())
                        this.Dispose();
                }
            }
        }

        /// <summary>
        /// The supplement types of a category for the type combo: "< keine >" (code 0) first, then
        /// each type with a position, its long text and short name, keyed by its code.
        /// </summary>
        private List<EntityFilter> GetComboList(SupplementsCategory category)
        {
            // Types with Position 0 are left out. Example: a type with code 12, text 'Leave' and
            // short name 'L' shows as 'Leave  (L)' with key 12.
            List<EntityFilter> list = new List<EntityFilter>();
            list.Add(new EntityFilter(0, "< " + TextResources.GetText(186, "keine") + " >"));
            foreach (SupplementTyp type in _sTypes.GetSupplementByType(category))
                if (type.Position != 0)
                    list.Add(new EntityFilter(type.CodeId, type.Text + "  (" + type.ShortName + ")"));
            return list;
        }

        /// <summary>
        /// Whether the driver has a supplement on a day of DateFrom..DateTo; in a range of more than
        /// one day the weekends are not looked at.
        /// </summary>
        private bool ExistsSupplement(DriverSupplements supplements, long driver)
        {
            // All days of the range are loaded in one call and then looked up per calendar day.
            supplements.DaysSuppl.Load(driver, this.DateFrom, this.DateTo, null);
            for (DateTime day = this.DateFrom.Date; day <= this.DateTo; day = day.AddDays(1))
            {
                // The test compares full DateTime values. Example: Friday to Monday checks Friday
                // and Monday only, while a range whose DateFrom equals DateTo checks that day even
                // on a weekend.
                if (this.DateFrom != this.DateTo && (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday))
                    continue;
                if (supplements.DaysSuppl[day] != null && supplements.DaysSuppl[day].Count > 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Precondition: at least one item is checked, because the do-while reads the first item
        /// without testing it; button_apply_Click ensures this.
        /// </summary>
        private long[] GetSelectedDriverIndexes()
        {
            long[] driverIndexes;

            CheckedListBox.CheckedItemCollection items = checkedLB_drivers.CheckedItems;
            IEnumerator enu = items.GetEnumerator();
            enu.Reset();
            enu.MoveNext();

            // Only the first checked item is compared with the localized 'Alle' text, and if it
            // matches it is skipped. Example: 'Alle', A (key 5) and B (key 9) checked give {5, 9};
            // 'Alle' alone gives an empty array, so nothing is applied.
            if(enu.Current != null && ((EntityFilter)enu.Current).Value == TextResources.GetText(1817, "Alle")) {
                driverIndexes = new long[items.Count-1];

                int i = 1;

                while (enu.MoveNext() && enu.Current != null)
                {
                    driverIndexes[i - 1] = ((EntityFilter)enu.Current).Key;
                    i++;
                }
            }
            else 
            {
                driverIndexes = new long[items.Count];

                int i = 0;
                do
                {
                    driverIndexes[i] = ((EntityFilter)enu.Current).Key;
                    i++;
                }
                while (enu.MoveNext() && enu.Current != null);
            }

            return driverIndexes;
        }

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The components container owns the filter image list, so disposing it releases that
			// list before the base form cleanup.
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GlobalSupplements));
            this.comboBox_groups = new System.Windows.Forms.ComboBox();
            this.label_groups = new System.Windows.Forms.Label();
            this.label_driver = new System.Windows.Forms.Label();
            this.checkBox_onlyEmpty = new System.Windows.Forms.CheckBox();
            this.checkBox_overwrite = new System.Windows.Forms.CheckBox();
            this.radioButton_work = new System.Windows.Forms.RadioButton();
            this.radioButton_absence = new System.Windows.Forms.RadioButton();
            this.combo_types = new System.Windows.Forms.ComboBox();
            this.groupBox_settings = new System.Windows.Forms.GroupBox();
            this.textBox_remark = new System.Windows.Forms.TextBox();
            this.groupBox_duration = new System.Windows.Forms.GroupBox();
            this.textBox_duration = new System.Windows.Forms.TextBox();
            this.radioButton_FillCustom = new System.Windows.Forms.RadioButton();
            this.radioButton_FillFull = new System.Windows.Forms.RadioButton();
            this.radioButton_FillHalf = new System.Windows.Forms.RadioButton();
            this.label_types = new System.Windows.Forms.Label();
            this.label_remark = new System.Windows.Forms.Label();
            this.groupBox_options = new System.Windows.Forms.GroupBox();
            this.button_abort = new System.Windows.Forms.Button();
            this.button_apply = new System.Windows.Forms.Button();
            this.checkBox_PropFilter = new System.Windows.Forms.CheckBox();
            this.imageList_Filter = new System.Windows.Forms.ImageList(this.components);
            this.button_PropFilter = new System.Windows.Forms.Button();
            this.checkedLB_drivers = new System.Windows.Forms.CheckedListBox();
            this.groupBox_settings.SuspendLayout();
            this.groupBox_duration.SuspendLayout();
            this.groupBox_options.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboBox_groups
            // 
            this.comboBox_groups.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox_groups.FormattingEnabled = true;
            this.comboBox_groups.Location = new System.Drawing.Point(305, 35);
            this.comboBox_groups.Name = "comboBox_groups";
            this.comboBox_groups.Size = new System.Drawing.Size(197, 21);
            this.comboBox_groups.TabIndex = 0;
            this.comboBox_groups.SelectedIndexChanged += new System.EventHandler(this.comboBox_groups_SelectedIndexChanged);
            // 
            // label_groups
            // 
            this.label_groups.AutoSize = true;
            this.label_groups.BackColor = System.Drawing.Color.Transparent;
            this.label_groups.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label_groups.Location = new System.Drawing.Point(302, 19);
            this.label_groups.Name = "label_groups";
            this.label_groups.Size = new System.Drawing.Size(55, 13);
            this.label_groups.TabIndex = 2;
            this.label_groups.Text = TextResources.GetText(737, "Gruppen");
            // 
            // label_driver
            // 
            this.label_driver.AutoSize = true;
            this.label_driver.BackColor = System.Drawing.Color.Transparent;
            this.label_driver.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.label_driver.Location = new System.Drawing.Point(302, 62);
            this.label_driver.Name = "label_driver";
            this.label_driver.Size = new System.Drawing.Size(43, 13);
            this.label_driver.TabIndex = 3;
            this.label_driver.Text = TextResources.GetText(879, "Fahrer");
            // 
            // checkBox_onlyEmpty
            // 
            this.checkBox_onlyEmpty.AutoSize = true;
            this.checkBox_onlyEmpty.Enabled = false;
            this.checkBox_onlyEmpty.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.checkBox_onlyEmpty.Location = new System.Drawing.Point(11, 19);
            this.checkBox_onlyEmpty.Name = "checkBox_onlyEmpty";
            this.checkBox_onlyEmpty.Size = new System.Drawing.Size(90, 17);
            this.checkBox_onlyEmpty.TabIndex = 4;
            this.checkBox_onlyEmpty.Text = TextResources.GetText(2342, "nur wenn leer");
            this.checkBox_onlyEmpty.UseVisualStyleBackColor = true;
            // 
            // checkBox_overwrite
            // 
            this.checkBox_overwrite.AutoSize = true;
            this.checkBox_overwrite.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.checkBox_overwrite.Location = new System.Drawing.Point(11, 42);
            this.checkBox_overwrite.Name = "checkBox_overwrite";
            this.checkBox_overwrite.Size = new System.Drawing.Size(93, 17);
            this.checkBox_overwrite.TabIndex = 5;
            this.checkBox_overwrite.Text = TextResources.GetText(2343, "überschreiben");
            this.checkBox_overwrite.UseVisualStyleBackColor = true;
            // 
            // radioButton_work
            // 
            this.radioButton_work.AutoSize = true;
            this.radioButton_work.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.radioButton_work.Location = new System.Drawing.Point(10, 18);
            this.radioButton_work.Name = "radioButton_work";
            this.radioButton_work.Size = new System.Drawing.Size(52, 17);
            this.radioButton_work.TabIndex = 6;
            this.radioButton_work.Text = TextResources.GetText(80, "Arbeit");
            this.radioButton_work.UseVisualStyleBackColor = true;
            this.radioButton_work.CheckedChanged += new System.EventHandler(this.radioButton_work_CheckedChanged);
            // 
            // radioButton_absence
            // 
            this.radioButton_absence.AutoSize = true;
            this.radioButton_absence.Checked = true;
            this.radioButton_absence.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.radioButton_absence.Location = new System.Drawing.Point(10, 37);
            this.radioButton_absence.Name = "radioButton_absence";
            this.radioButton_absence.Size = new System.Drawing.Size(86, 17);
            this.radioButton_absence.TabIndex = 7;
            this.radioButton_absence.TabStop = true;
            this.radioButton_absence.Text = TextResources.GetText(2338, "Abwesenheit");
            this.radioButton_absence.UseVisualStyleBackColor = true;
            // 
            // combo_types
            // 
            this.combo_types.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_types.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.combo_types.FormattingEnabled = true;
            this.combo_types.Location = new System.Drawing.Point(7, 71);
            this.combo_types.Name = "combo_types";
            this.combo_types.Size = new System.Drawing.Size(261, 21);
            this.combo_types.TabIndex = 8;
            // 
            // groupBox_settings
            // 
            this.groupBox_settings.Controls.Add(this.textBox_remark);
            this.groupBox_settings.Controls.Add(this.groupBox_duration);
            this.groupBox_settings.Controls.Add(this.radioButton_absence);
            this.groupBox_settings.Controls.Add(this.combo_types);
            this.groupBox_settings.Controls.Add(this.radioButton_work);
            this.groupBox_settings.Controls.Add(this.label_types);
            this.groupBox_settings.Controls.Add(this.label_remark);
            this.groupBox_settings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox_settings.Location = new System.Drawing.Point(12, 12);
            this.groupBox_settings.Name = "groupBox_settings";
            this.groupBox_settings.Size = new System.Drawing.Size(274, 251);
            this.groupBox_settings.TabIndex = 9;
            this.groupBox_settings.TabStop = false;
            this.groupBox_settings.Text = TextResources.GetText(54, "Einstellungen");
            // 
            // textBox_remark
            // 
            this.textBox_remark.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.textBox_remark.Location = new System.Drawing.Point(6, 113);
            this.textBox_remark.Name = "textBox_remark";
            this.textBox_remark.Size = new System.Drawing.Size(262, 20);
            this.textBox_remark.TabIndex = 10;
            // 
            // groupBox_duration
            // 
            this.groupBox_duration.Controls.Add(this.textBox_duration);
            this.groupBox_duration.Controls.Add(this.radioButton_FillCustom);
            this.groupBox_duration.Controls.Add(this.radioButton_FillFull);
            this.groupBox_duration.Controls.Add(this.radioButton_FillHalf);
            this.groupBox_duration.Location = new System.Drawing.Point(6, 140);
            this.groupBox_duration.Name = "groupBox_duration";
            this.groupBox_duration.Size = new System.Drawing.Size(262, 105);
            this.groupBox_duration.TabIndex = 9;
            this.groupBox_duration.TabStop = false;
            this.groupBox_duration.Text = TextResources.GetText(165, "Dauer");
            // 
            // textBox_duration
            // 
            this.textBox_duration.Enabled = false;
            this.textBox_duration.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.textBox_duration.Location = new System.Drawing.Point(6, 78);
            this.textBox_duration.Name = "textBox_duration";
            this.textBox_duration.Size = new System.Drawing.Size(41, 20);
            this.textBox_duration.TabIndex = 3;
            this.textBox_duration.Text = "0:00";
            this.textBox_duration.Leave += new System.EventHandler(this.textBox_duration_Leave);
            this.textBox_duration.TextChanged += new System.EventHandler(this.textBox_duration_TextChanged);
            // 
            // radioButton_FillCustom
            // 
            this.radioButton_FillCustom.AutoSize = true;
            this.radioButton_FillCustom.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.radioButton_FillCustom.Location = new System.Drawing.Point(6, 58);
            this.radioButton_FillCustom.Name = "radioButton_FillCustom";
            this.radioButton_FillCustom.Size = new System.Drawing.Size(65, 17);
            this.radioButton_FillCustom.TabIndex = 2;
            this.radioButton_FillCustom.Text = TextResources.GetText(847, "Stunden");
            this.radioButton_FillCustom.UseVisualStyleBackColor = true;
            this.radioButton_FillCustom.CheckedChanged += new System.EventHandler(this.radioButton_FillCustom_CheckedChanged);
            // 
            // radioButton_FillFull
            // 
            this.radioButton_FillFull.AutoSize = true;
            this.radioButton_FillFull.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.radioButton_FillFull.Location = new System.Drawing.Point(6, 38);
            this.radioButton_FillFull.Name = "radioButton_FillFull";
            this.radioButton_FillFull.Size = new System.Drawing.Size(79, 17);
            this.radioButton_FillFull.TabIndex = 1;
            this.radioButton_FillFull.Text = TextResources.GetText(2341, "ganzer Tag");
            this.radioButton_FillFull.UseVisualStyleBackColor = true;
            // 
            // radioButton_FillHalf
            // 
            this.radioButton_FillHalf.AutoSize = true;
            this.radioButton_FillHalf.Checked = true;
            this.radioButton_FillHalf.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.radioButton_FillHalf.Location = new System.Drawing.Point(6, 19);
            this.radioButton_FillHalf.Name = "radioButton_FillHalf";
            this.radioButton_FillHalf.Size = new System.Drawing.Size(76, 17);
            this.radioButton_FillHalf.TabIndex = 0;
            this.radioButton_FillHalf.TabStop = true;
            this.radioButton_FillHalf.Text = TextResources.GetText(2340, "halber Tag");
            this.radioButton_FillHalf.UseVisualStyleBackColor = true;
            // 
            // label_types
            // 
            this.label_types.AutoSize = true;
            this.label_types.BackColor = System.Drawing.Color.Transparent;
            this.label_types.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label_types.Location = new System.Drawing.Point(7, 56);
            this.label_types.Name = "label_types";
            this.label_types.Size = new System.Drawing.Size(25, 13);
            this.label_types.TabIndex = 12;
            this.label_types.Text = TextResources.GetText(2028, "Typ");
            // 
            // label_remark
            // 
            this.label_remark.AutoSize = true;
            this.label_remark.BackColor = System.Drawing.Color.Transparent;
            this.label_remark.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.label_remark.Location = new System.Drawing.Point(6, 97);
            this.label_remark.Name = "label_remark";
            this.label_remark.Size = new System.Drawing.Size(61, 13);
            this.label_remark.TabIndex = 11;
            this.label_remark.Text = TextResources.GetText(2339, "Bemerkung");
            // 
            // groupBox_options
            // 
            this.groupBox_options.Controls.Add(this.checkBox_onlyEmpty);
            this.groupBox_options.Controls.Add(this.checkBox_overwrite);
            this.groupBox_options.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.groupBox_options.Location = new System.Drawing.Point(12, 269);
            this.groupBox_options.Name = "groupBox_options";
            this.groupBox_options.Size = new System.Drawing.Size(274, 69);
            this.groupBox_options.TabIndex = 10;
            this.groupBox_options.TabStop = false;
            this.groupBox_options.Text = TextResources.GetText(2337, "Optionen");
            // 
            // button_abort
            // 
            this.button_abort.Location = new System.Drawing.Point(305, 312);
            this.button_abort.Name = "button_abort";
            this.button_abort.Size = new System.Drawing.Size(89, 26);
            this.button_abort.TabIndex = 11;
            this.button_abort.Text = TextResources.GetText(176, "Abbrechen");
            this.button_abort.UseVisualStyleBackColor = true;
            this.button_abort.Click += new System.EventHandler(this.button_abort_Click);
            // 
            // button_apply
            // 
            this.button_apply.Location = new System.Drawing.Point(413, 312);
            this.button_apply.Name = "button_apply";
            this.button_apply.Size = new System.Drawing.Size(89, 26);
            this.button_apply.TabIndex = 12;
            this.button_apply.Text = TextResources.GetText(1354, "Übernehmen");
            this.button_apply.UseVisualStyleBackColor = true;
            this.button_apply.Click += new System.EventHandler(this.button_apply_Click);
            // 
            // checkBox_PropFilter
            // 
            this.checkBox_PropFilter.Appearance = System.Windows.Forms.Appearance.Button;
            this.checkBox_PropFilter.ImageIndex = 0;
            this.checkBox_PropFilter.ImageList = this.imageList_Filter;
            this.checkBox_PropFilter.Location = new System.Drawing.Point(446, 5);
            this.checkBox_PropFilter.Name = "checkBox_PropFilter";
            this.checkBox_PropFilter.Size = new System.Drawing.Size(32, 24);
            this.checkBox_PropFilter.TabIndex = 59;
            this.checkBox_PropFilter.UseVisualStyleBackColor = true;
            this.checkBox_PropFilter.CheckedChanged += new System.EventHandler(this.checkBox_PropFilter_CheckedChanged);
            // 
            // imageList_Filter
            // 
            this.imageList_Filter.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList_Filter.ImageStream")));
            this.imageList_Filter.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList_Filter.Images.SetKeyName(0, "filter_inaktiv.gif");
            this.imageList_Filter.Images.SetKeyName(1, "filter_aktiv.gif");
            // 
            // button_PropFilter
            // 
            this.button_PropFilter.Location = new System.Drawing.Point(478, 5);
            this.button_PropFilter.Name = "button_PropFilter";
            this.button_PropFilter.Size = new System.Drawing.Size(24, 24);
            this.button_PropFilter.TabIndex = 60;
            this.button_PropFilter.Text = "...";
            this.button_PropFilter.UseVisualStyleBackColor = true;
            this.button_PropFilter.Click += new System.EventHandler(this.button_PropFilter_Click);
            // 
            // checkedLB_drivers
            // 
            this.checkedLB_drivers.FormattingEnabled = true;
            this.checkedLB_drivers.Location = new System.Drawing.Point(305, 83);
            this.checkedLB_drivers.Name = "checkedLB_drivers";
            this.checkedLB_drivers.Size = new System.Drawing.Size(196, 214);
            this.checkedLB_drivers.TabIndex = 61;
            this.checkedLB_drivers.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.checkedLB_drivers_ItemCheck);
            // 
            // GlobalSupplements
            // 
            this.ClientSize = new System.Drawing.Size(521, 352);
            this.Controls.Add(this.checkedLB_drivers);
            this.Controls.Add(this.checkBox_PropFilter);
            this.Controls.Add(this.button_PropFilter);
            this.Controls.Add(this.button_apply);
            this.Controls.Add(this.button_abort);
            this.Controls.Add(this.groupBox_options);
            this.Controls.Add(this.groupBox_settings);
            this.Controls.Add(this.comboBox_groups);
            this.Controls.Add(this.label_driver);
            this.Controls.Add(this.label_groups);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GlobalSupplements";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Globale Absenzen";
            this.groupBox_settings.ResumeLayout(false);
            this.groupBox_settings.PerformLayout();
            this.groupBox_duration.ResumeLayout(false);
            this.groupBox_duration.PerformLayout();
            this.groupBox_options.ResumeLayout(false);
            this.groupBox_options.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
