/*
 * Edits one or several schedule items in one dialog, with the controls showing one item at a time.
 * OnLoad turns a lone or newly created item into a one-entry ListScheduleItem, so the list box,
 * Delete and OK all work on that list. ShowItem first writes the controls back into the item shown
 * so far through ApplyShown, then loads the next; _shown marks which item the controls belong to.
 * Removed stored items wait in _deleted, and OK writes them and the remaining items unless
 * HasTempSchedules is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DradeVik.Resources;
using DradeVik.Tplus.Factories;
using DradeVik.Windows.Forms.Controls;
using TachoPlus.Properties;
using TachoPlus.SharedControls.TreeControls;
using TPlus.Wrapper.Schedule;
using GaltaFen.DataContract;

namespace TachoPlus.SchedulerLib
{
    /// <summary>
    /// Edits a task or appointment (CurrentScheduleItem; none: a new task), or the items of ListScheduleItem one
    /// after another, of which Delete drops the picked one. OK writes them through ScheduleItemLoader, unless
    /// HasTempSchedules: then the caller keeps them until it saves. The categories are read when their list opens.
    /// </summary>
    public class FormEditSchedule : Form
    {
        private readonly ScheduleItemLoader _itemLoader = new ScheduleItemLoader(MainProperties.ConnectionString);
        /// <summary>
        /// Only items that are not IsNew are kept here; a new item removed in the dialog is simply
        /// dropped.
        /// </summary>
        private readonly List<ScheduleItem> _deleted = new List<ScheduleItem>();
        /// <summary>
        /// The item the controls currently show; while it is null, ApplyShown changes no item.
        /// </summary>
        private ScheduleItem _shown;

        private ListBox listBoxItems;
        private TextBox textBoxTitle;
        private TextBox textBoxDescription;
        private RadioButton radioButtonAppointment;
        private RadioButton radioButtonTask;
        private ImageComboBox comboBoxCategory;
        private DateTimePicker dateTimePickerStart;
        private DateTimePicker dateTimePickerStop;
        private CheckBox checkBoxActive;
        private CheckBox checkBoxComplete;
        private LinkLabel linkLabelEntities;
        private Label labelEntities;
        private Button btnDelete;
        private Button btnOk;
        private Button btnCancel;

        public ScheduleItem CurrentScheduleItem { get; set; }

        /// <summary>
        /// Only Item2 of each pair is read in this form; OnLoad gives its own single entry a null
        /// date.
        /// </summary>
        public List<Tuple<DateTime?, ScheduleItem>> ListScheduleItem { get; set; }

        /// <summary> The group the entity picker offers.</summary>
        public EntityFilter Group { get; set; }

        public bool EnableEntitiesSelection { get; set; } = true;

        /// <summary>
        /// When set, OK writes nothing to the database, neither saves nor deletions, and the edits
        /// stay only in the item objects.
        /// </summary>
        public bool HasTempSchedules { get; set; }

        public FormEditSchedule()
        {
            InitializeComponent();
            Icon = ResourceTPlusV3.symb_tachoplusv3;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (ListScheduleItem == null)
            {
                if (CurrentScheduleItem == null)
                {
                    CurrentScheduleItem = new ScheduleItem { IsNew = true };
                    ScheduleItemRules.SetAuditFields(CurrentScheduleItem, MainProperties.UserId);
                }
                ListScheduleItem = new List<Tuple<DateTime?, ScheduleItem>> { new Tuple<DateTime?, ScheduleItem>(null, CurrentScheduleItem) };
            }
            // The list box is shown only when there is more than one item to choose between.
            listBoxItems.Visible = ListScheduleItem.Count > 1;
            listBoxItems.DataSource = ListScheduleItem.Select(x => x.Item2).ToList();
            listBoxItems.DisplayMember = "Title";
            linkLabelEntities.Visible = EnableEntitiesSelection;
            ShowItem(ListScheduleItem.FirstOrDefault()?.Item2);
        }

        private void ShowItem(ScheduleItem item)
        {
            // The controls still hold the previous item's values here, so they are written into it
            // before _shown moves on; swapping the two steps would copy those values into the new
            // item.
            ApplyShown();
            _shown = item;
            // When item is null, as after the last delete, CurrentScheduleItem keeps the item it
            // had.
            CurrentScheduleItem = item ?? CurrentScheduleItem;
            btnDelete.Enabled = item != null && !item.IsSystem;
            if (item == null)
                return;
            textBoxTitle.Text = item.Title;
            textBoxDescription.Text = item.Description;
            radioButtonAppointment.Checked = item.Type == ScheduleItemType.Appointment;
            radioButtonTask.Checked = !radioButtonAppointment.Checked;
            comboBoxCategory.Items.Clear();
            // Only the item's own category goes into the box; the drop-down handler reads the full
            // list when it opens. That handler treats entry 0 as no category and category i as
            // entry i+1, so selecting the last entry picks the item's category, or entry 0 when it
            // has none.
            comboBoxCategory.Items.AddRange(Utils.GetCategoriesBoxItems(item.Category == null ? new List<ScheduleCategory>() : new List<ScheduleCategory> { item.Category }));
            comboBoxCategory.SelectedIndex = comboBoxCategory.Items.Count - 1;
            dateTimePickerStart.Value = item.StartDateTime;
            dateTimePickerStop.Value = item.StopDateTime;
            checkBoxActive.Checked = item.IsActive;
            checkBoxComplete.Checked = item.IsComplete;
            ShowEntities();
        }

        /// <summary> The fields into the item shown.</summary>
        private void ApplyShown()
        {
            if (_shown == null)
                return;
            _shown.Title = textBoxTitle.Text;
            _shown.Description = textBoxDescription.Text;
            _shown.Type = radioButtonAppointment.Checked ? ScheduleItemType.Appointment : ScheduleItemType.Task;
            _shown.Category = (comboBoxCategory.SelectedItem as ImageComboBoxItem)?.Item as ScheduleCategory;
            _shown.StartDateTime = dateTimePickerStart.Value;
            // A stop before the start is stored as the start: start 10:00 with stop 09:30 saves
            // both as 10:00.
            _shown.StopDateTime = dateTimePickerStop.Value < dateTimePickerStart.Value ? dateTimePickerStart.Value : dateTimePickerStop.Value;
            _shown.IsActive = checkBoxActive.Checked;
            _shown.IsComplete = checkBoxComplete.Checked;
            // The modified user and time are set each time the item is applied, also on a switch
            // to another item with nothing changed.
            _shown.ModifiedUserId = MainProperties.UserId;
            _shown.ModifiedDate = DateTime.Now;
        }

        private void ShowEntities()
        {
            // Reads the lists of _shown, so it may only run after _shown has been set to an item.
            labelEntities.Text = Utils.GetScheduleItemEntitiesDescription(_shown.DriverList, _shown.VehicleList, _shown.UserList, 10);
        }

        private void comboBoxCategory_DropDown(object sender, EventArgs e)
        {
            var selected = (comboBoxCategory.SelectedItem as ImageComboBoxItem)?.Item as ScheduleCategory;
            // The categories are read again on every opening of the list.
            var categories = new ScheduleCategoryLoader(MainProperties.ConnectionString).GetAll();
            comboBoxCategory.Items.Clear();
            comboBoxCategory.Items.AddRange(Utils.GetCategoriesBoxItems(categories));
            // The previous choice is found again by Id; a category no longer in the list gives
            // FindIndex -1, and +1 lands on entry 0, the no-category entry.
            comboBoxCategory.SelectedIndex = selected == null ? 0 : categories.FindIndex(x => x.Id == selected.Id) + 1;
        }

        private void listBoxItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebinding DataSource raises this event as well; the check against _shown keeps the
            // item already shown from being applied and reloaded.
            if (listBoxItems.SelectedItem is ScheduleItem item && item != _shown)
                ShowItem(item);
        }

        private void linkLabelEntities_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var form = new EntitiesTreeForm { Group = Group, StartPosition = FormStartPosition.CenterParent };
            form.SetEntityTabVisible(EntityType.User, true);
            form.SetEntityTabVisible(EntityType.Driver, true);
            form.SetEntityTabVisible(EntityType.Vehicle, true);
            form.SetEntitiesSelectedForType(EntityType.User, _shown.UserList);
            form.SetEntitiesSelectedForType(EntityType.Driver, _shown.DriverList);
            form.SetEntitiesSelectedForType(EntityType.Vehicle, _shown.VehicleList);
            // Cancelling the picker keeps the old lists; OK replaces all three.
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                _shown.UserList = form.GetEntitiesSelectedForType(EntityType.User);
                _shown.DriverList = form.GetEntitiesSelectedForType(EntityType.Driver);
                _shown.VehicleList = form.GetEntitiesSelectedForType(EntityType.Vehicle);
                ShowEntities();
            }
        }

        private void btnDelete_Click(object sender, EventArgs e)
        {
            var item = _shown;
            // Clearing _shown first keeps ApplyShown in the following ShowItem from writing the
            // controls into the item being removed.
            _shown = null;
            ListScheduleItem.RemoveAll(x => x.Item2 == item);
            if (!item.IsNew)
                _deleted.Add(item);
            listBoxItems.DataSource = ListScheduleItem.Select(x => x.Item2).ToList();
            ShowItem(ListScheduleItem.FirstOrDefault()?.Item2);
            // With no item left, OK runs at once: the deletions are written, unless
            // HasTempSchedules, and the dialog closes.
            if (ListScheduleItem.Count == 0)
                btnOk.PerformClick();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The shown item's fields are committed here. Items shown earlier got theirs when the
            // selection moved on, so those objects are already changed, even when the dialog is
            // later cancelled.
            ApplyShown();
            if (!HasTempSchedules)
            {
                // Deletions go first, then each remaining item is saved: tasks through
                // ScheduleItemRules.SaveTask, appointments through the loader itself.
                if (_deleted.Count > 0)
                    _itemLoader.Delete(_deleted, false);
                foreach (var item in ListScheduleItem.Select(x => x.Item2))
                {
                    if (item.Type == ScheduleItemType.Task)
                        ScheduleItemRules.SaveTask(_itemLoader, item, ScheduleItemEffect.OnlyCurrent, MainProperties.UserId);
                    else
                        _itemLoader.Save(item);
                }
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            listBoxItems = new ListBox { Location = new Point(12, 12), Size = new Size(160, 290) };
            var labelTitle = new Label { Text = TextResources.GetText(7565, "Titel / Beschreibung"), Location = new Point(184, 12), AutoSize = true };
            textBoxTitle = new TextBox { Location = new Point(184, 30), Size = new Size(330, 20) };
            textBoxDescription = new TextBox { Location = new Point(184, 56), Size = new Size(330, 60), Multiline = true };
            radioButtonAppointment = new RadioButton { Text = TextResources.GetText(7364, "Termin"), Location = new Point(184, 122), AutoSize = true };
            radioButtonTask = new RadioButton { Text = TextResources.GetText(7363, "Aufgabe"), Location = new Point(280, 122), AutoSize = true };
            var labelCategory = new Label { Text = TextResources.GetText(4929, "Kategorie"), Location = new Point(184, 152), AutoSize = true };
            comboBoxCategory = new ImageComboBox { Location = new Point(280, 148), Size = new Size(234, 21), DropDownStyle = ComboBoxStyle.DropDownList };
            var labelFrom = new Label { Text = TextResources.GetText(77, "Anfang"), Location = new Point(184, 180), AutoSize = true };
            dateTimePickerStart = new DateTimePicker { Location = new Point(280, 176), Size = new Size(234, 20), Format = DateTimePickerFormat.Custom, CustomFormat = "dd.MM.yyyy HH:mm" };
            var labelTo = new Label { Text = TextResources.GetText(2434, "Bis"), Location = new Point(184, 206), AutoSize = true };
            dateTimePickerStop = new DateTimePicker { Location = new Point(280, 202), Size = new Size(234, 20), Format = DateTimePickerFormat.Custom, CustomFormat = "dd.MM.yyyy HH:mm" };
            checkBoxActive = new CheckBox { Text = TextResources.GetText(1204, "Aktiv"), Location = new Point(184, 230), AutoSize = true };
            checkBoxComplete = new CheckBox { Text = TextResources.GetText(6807, "Erledigt"), Location = new Point(280, 230), AutoSize = true };
            linkLabelEntities = new LinkLabel { Text = TextResources.GetText(7571, "Fahrer / Fahrzeug /Benutzer"), Location = new Point(184, 258), AutoSize = true };
            labelEntities = new Label { Location = new Point(184, 276), Size = new Size(330, 26), AutoEllipsis = true };
            btnDelete = new Button { Text = TextResources.GetText(2066, "Entfernen"), Location = new Point(12, 316), Size = new Size(110, 28), FlatStyle = FlatStyle.Popup };
            btnOk = new Button { Text = TextResources.GetText(175, "OK"), Location = new Point(288, 316), Size = new Size(110, 28), FlatStyle = FlatStyle.Popup };
            btnCancel = new Button { Text = TextResources.GetText(176, "Abbrechen"), Location = new Point(404, 316), Size = new Size(110, 28), FlatStyle = FlatStyle.Popup, DialogResult = DialogResult.Cancel };

            listBoxItems.SelectedIndexChanged += listBoxItems_SelectedIndexChanged;
            comboBoxCategory.DropDown += comboBoxCategory_DropDown;
            linkLabelEntities.LinkClicked += linkLabelEntities_LinkClicked;
            btnDelete.Click += btnDelete_Click;
            btnOk.Click += btnOk_Click;

            Controls.AddRange(new Control[] { listBoxItems, labelTitle, textBoxTitle, textBoxDescription, radioButtonAppointment, radioButtonTask, labelCategory, comboBoxCategory,
                labelFrom, dateTimePickerStart, labelTo, dateTimePickerStop, checkBoxActive, checkBoxComplete, linkLabelEntities, labelEntities, btnDelete, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(526, 356);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            Name = "FormEditSchedule";
            Text = TextResources.GetText(7572, "Termine und Aufgaben");
        }
    }
}
